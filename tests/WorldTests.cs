/*
 * End-to-end tests of the game world, driven over real sockets by TestClient. Each test builds
 * players through Select, Enter and Pair, each of which creates a new account and character, then
 * reads the server's messages in strict order, because Expect fails on any message of another id.
 * MapActors and Move are shared helpers that parse the map's actors and make a move that every
 * watcher must see. The constructor first waits until no game client is connected, so that players
 * left over from earlier tests cannot show up in the map's actors or in broadcasts.
 */
using System.Collections.Generic;
using System.Linq;
using NightWolf.Sonar;
using Nuzzle.Database.Models;
using Nuzzle.Network;
using Nuzzle.Protocol;
using Nuzzle.Protocol.Enums;
using Xunit;

namespace Nuzzle.Tests
{
    public class WorldTests
    {
        public WorldTests()
        {
            // Polls every 50 ms for up to 100 tries and then asserts; an earlier test's clients
            // may still be disconnecting when this test starts.
            TestClient.WaitUntil(() => GameServer.Clients.Count == 0);
        }

        /// <summary>
        /// A new account's new character of that breed, selected.
        /// </summary>
        private static (TestClient Client, int ID) Select(byte breed = 1, int opLevel = 0)
        {
            var game = TestClient.Game(TestClient.NewAccount(opLevel: opLevel));
            game.Create(TestClient.NewName(), breed);
            // Single() holds because the account is new, so the list contains only the character
            // just created.
            var id = game.ExpectCharactersList().Single().ID;
            game.Send(NetworkMessageID.CharacterSelectionMessage, w => w.writeInt(id));
            game.Expect(NetworkMessageID.CharacterSelectedSuccessMessage);
            return (game, id);
        }

        private static (TestClient Client, int ID) Enter(byte breed = 1, int opLevel = 0)
        {
            var player = Select(breed, opLevel);
            player.Client.Send(NetworkMessageID.ClientKeyMessage, w => w.writeUTF("key"));
            // These five messages must arrive in exactly this order, because each Expect asserts
            // the id of the next message on the stream.
            foreach (var id in new[] { NetworkMessageID.GameContextDestroyMessage, NetworkMessageID.GameContextCreateMessage, NetworkMessageID.TextInformationMessage,
                NetworkMessageID.CurrentMapMessage, NetworkMessageID.CharacterStatsListMessage })
                player.Client.Expect(id);
            return player;
        }

        /// <summary>
        /// Two players on map 1; the first has seen the second arrive.
        /// </summary>
        private static ((TestClient Client, int ID), (TestClient Client, int ID)) Pair()
        {
            var first = Enter();
            var second = Enter();
            // Only the first client receives the arrival of the second one; the second client's
            // stream is left with nothing pending.
            first.Client.Expect(NetworkMessageID.GameRolePlayShowActorMessage);
            return (first, second);
        }

        /// <summary>
        /// The actors of the map information, character id to cell.
        /// </summary>
        private static Dictionary<int, int> MapActors(TestClient game, int mapId)
        {
            game.Send(NetworkMessageID.MapInformationsRequestMessage, w => w.writeInt(mapId));
            var r = game.Expect(NetworkMessageID.MapComplementaryInformationsDataMessage);
            Assert.Equal(mapId, r.readInt());
            var actors = new Dictionary<int, int>();
            // Each actor must have type 36. Everything after its cell is skipped by fixed widths
            // and strings, so the loop goes wrong if that layout changes. A repeated id keeps the
            // last cell read.
            for (int count = r.readShort(); count > 0; count--)
            {
                Assert.Equal(36, r.readShort());
                int id = r.readInt();
                TestClient.ReadLook(r);
                actors[id] = r.readShort();
                r.readByte(); r.readUTF();
                for (int i = 0; i < 3 + 1 + 8 + 2; i++) r.readByte();
                r.readUTF();
                for (int i = 0; i < 9; i++) r.readByte();
            }
            return actors;
        }

        /// <summary>
        /// Moves the player to the cell: every client on its map sees the movement, then it confirms.
        /// </summary>
        private static void Move((TestClient Client, int ID) mover, int cell, params TestClient[] others)
        {
            // The cell goes in the low 12 bits and 1 in the bits above them; for example cell 301
            // gives 4096 + 301 = 4397. The request sends a path of this one key followed by the
            // int 1.
            short key = (short)((1 << 12) | cell);
            mover.Client.Send(NetworkMessageID.GameMapMovementRequestMessage, w => { w.writeShort(1); w.writeShort(key); w.writeInt(1); });
            // The mover's own stream is checked first. Each client has its own stream, so the
            // order only decides which assertion fails first.
            foreach (var client in others.Prepend(mover.Client))
            {
                var movement = client.Expect(NetworkMessageID.GameMapMovementMessage);
                Assert.Equal(new short[] { 1, key }, new[] { movement.readShort(), movement.readShort() });
                Assert.Equal(mover.ID, movement.readInt());
            }
            // Nothing is awaited after the confirm, so a caller must make a round trip before it
            // depends on the new cell.
            mover.Client.Send(NetworkMessageID.GameMapMovementConfirmMessage);
        }

        [Fact]
        public void ClientKeyEntersTheGame()
        {
            var (game, _) = Select();
            using var _game = game;

            game.Send(NetworkMessageID.ClientKeyMessage, w => w.writeUTF("key"));

            game.Expect(NetworkMessageID.GameContextDestroyMessage);
            Assert.Equal(1, game.Expect(NetworkMessageID.GameContextCreateMessage).readByte());
            var text = game.Expect(NetworkMessageID.TextInformationMessage);
            text.readByte(); text.readShort(); text.readShort();
            Assert.Equal("<font color=\"#FF9900\">Welcome on Nuzzle !</font>", text.readUTF());
            Assert.Equal(1, game.Expect(NetworkMessageID.CurrentMapMessage).readInt());
            var stats = game.Expect(NetworkMessageID.CharacterStatsListMessage);
            // Skips 32 bytes to reach two ints, which must both be 55, and then a short, which
            // must be 6.
            for (int i = 0; i < 8 + 4 + 2 + 2 + 16; i++) stats.readByte();
            Assert.Equal(new[] { 55, 55 }, new[] { stats.readInt(), stats.readInt() });
            Assert.Equal(6, stats.readShort());
        }

        [Fact]
        public void StatsFollowTheLevel()
        {
            // Builds the block straight from a model, with no connection; at level 10 it must give
            // 100/100 life, 45 stat points, 9 spell points, 6 AP and 3 MP.
            var stats = new CharacterModel { Level = 10 }.ToCharacterCharacteristicsInformations();

            Assert.Equal((100, 100, 45, 9, 6, 3), (stats.LifePoints, stats.MaxLifePoints, stats.StatsPoints, stats.SpellsPoints, stats.ActionPoints.Base, stats.MovementPoints.Base));
        }

        [Fact]
        public void MapInformationsListThePlayersAtTheirCells()
        {
            var (first, second) = Pair();
            using var _first = first.Client;
            using var _second = second.Client;

            // Both players start at cell 300 of map 1.
            Assert.Equal(new Dictionary<int, int> { [first.ID] = 300, [second.ID] = 300 }, MapActors(second.Client, 1));
        }

        [Fact]
        public void MovementIsShownToTheMapAndConfirmedOnTheDestination()
        {
            var (mover, watcher) = Pair();
            using var _mover = mover.Client;
            using var _watcher = watcher.Client;

            Move(mover, 301, watcher.Client);
            Assert.Equal(301, MapActors(mover.Client, 1)[mover.ID]);

            // Sends a path with zero keys. The MapActors calls that follow would fail if this
            // request made the server send any message to either client first, because their
            // Expect would see the wrong id.
            mover.Client.Send(NetworkMessageID.GameMapMovementRequestMessage, w => { w.writeShort(0); w.writeInt(1); });
            Assert.Equal(300, MapActors(mover.Client, 1)[watcher.ID]);
            MapActors(watcher.Client, 1);
        }

        [Theory]
        [InlineData(69, 56)]
        [InlineData(70, 83)]
        [InlineData(5, 537)]
        [InlineData(540, 8)]
        public void ChangeMapLandsOnTheFacingCell(int edge, int landing)
        {
            // In each case the landing cell is 13 away from the edge cell (69→56, 70→83) or 532
            // away (5→537, 540→8).
            var (player, (watcher, _)) = Pair();
            using var _player = player.Client;
            using var _watcher = watcher;
            Move(player, edge, watcher);

            // The request for map 999 must produce no message for either client; otherwise the
            // Expects for map 2 below would read it instead.
            player.Client.Send(NetworkMessageID.ChangeMapMessage, w => w.writeInt(999));
            player.Client.Send(NetworkMessageID.ChangeMapMessage, w => w.writeInt(2));

            Assert.Equal(player.ID, watcher.Expect(NetworkMessageID.GameContextRemoveElementMessage).readInt());
            Assert.Equal(2, player.Client.Expect(NetworkMessageID.CurrentMapMessage).readInt());
            // The dictionary must contain only the player, which checks that the watcher stayed
            // behind on map 1.
            Assert.Equal(new Dictionary<int, int> { [player.ID] = landing }, MapActors(player.Client, 2));
        }

        [Theory]
        [InlineData(0, "teleport 2 100", ConsoleMessageTypeEnum.CONSOLE_ERR_MESSAGE)]
        [InlineData(1, "teleport 2 100", ConsoleMessageTypeEnum.CONSOLE_INFO_MESSAGE)]
        [InlineData(1, "teleport 999 100", ConsoleMessageTypeEnum.CONSOLE_ERR_MESSAGE)]
        [InlineData(1, "teleport 2", ConsoleMessageTypeEnum.CONSOLE_ERR_MESSAGE)]
        [InlineData(1, "fly", ConsoleMessageTypeEnum.CONSOLE_ERR_MESSAGE)]
        public void AdminConsoleTeleportsOperatorsOnly(int opLevel, string command, ConsoleMessageTypeEnum answer)
        {
            var (game, id) = Enter(opLevel: opLevel);
            using var _game = game;

            game.Send(NetworkMessageID.AdminCommandMessage, w => w.writeUTF(command));

            // Only a successful teleport sends CurrentMap, and it comes before the console answer.
            if (answer == ConsoleMessageTypeEnum.CONSOLE_INFO_MESSAGE)
                Assert.Equal(2, game.Expect(NetworkMessageID.CurrentMapMessage).readInt());
            var console = game.Expect(NetworkMessageID.ConsoleMessage);
            console.readUTF();
            Assert.Equal((byte)answer, console.readByte());
            var map = answer == ConsoleMessageTypeEnum.CONSOLE_INFO_MESSAGE ? 2 : 1;
            // After a refused or malformed command the player must still be at its starting spot,
            // map 1 cell 300. After a success it must be on map 2 at cell 100.
            Assert.Equal(map == 2 ? 100 : 300, MapActors(game, map)[id]);
        }

        [Fact]
        public void ChatReachesTheMapOnGlobalAndEveryoneElsewhere()
        {
            var ((sender, senderId), (neighbour, _)) = Pair();
            using var _sender = sender;
            using var _neighbour = neighbour;
            // The loop below needs faraway's entry to send nothing to sender or neighbour, and
            // needs faraway to receive only the sales line.
            var (faraway, _) = Enter(breed: 2);
            using var _faraway = faraway;

            sender.Send(NetworkMessageID.ChatClientMultiMessage, w => { w.writeUTF("hello map"); w.writeByte((byte)ChatChannelsMultiEnum.CHANNEL_GLOBAL); });
            sender.Send(NetworkMessageID.ChatClientMultiMessage, w => { w.writeUTF("hello all"); w.writeByte((byte)ChatChannelsMultiEnum.CHANNEL_SALES); });

            // The pairs are read in order for each client: first the global line, which reaches
            // the map, and then the sales line, which reaches everyone. The channel byte is read
            // as 0 for global and 5 for sales.
            foreach (var (client, text) in new[] { (sender, "hello map"), (neighbour, "hello map"), (sender, "hello all"), (neighbour, "hello all"), (faraway, "hello all") })
            {
                var chat = client.Expect(NetworkMessageID.ChatServerMessage);
                Assert.Equal(text == "hello map" ? 0 : 5, chat.readByte());
                Assert.Equal(text, chat.readUTF());
                chat.readInt(); chat.readUTF();
                Assert.Equal(senderId, chat.readInt());
            }
        }

        [Fact]
        public void LeavingRemovesThePlayerAndSavesWhereItStood()
        {
            var (leaver, (watcher, _)) = Pair();
            using var _watcher = watcher;
            Move(leaver, 301, watcher);
            // This round trip on the leaver's connection ensures the move confirm was sent and
            // answered before the disconnect.
            MapActors(leaver.Client, 1);

            // The leaver is disposed here rather than through a using, because the disconnect is
            // what the test is about.
            leaver.Client.Dispose();

            Assert.Equal(leaver.ID, watcher.Expect(NetworkMessageID.GameContextRemoveElementMessage).readInt());
            // The save happens after the disconnect, so the database is polled until the
            // character's record shows map 1 and cell 301.
            TestClient.WaitUntil(() => SonarRecord.FindAll<CharacterModel>().Single(x => x.ID == leaver.ID) is { MapID: 1, CellID: 301 });
        }
    }
}
