/*
 * End-to-end xUnit tests of the login and game servers, run over real connections through
 * TestClient. They cover the connection greeting and its key; accepted and refused identification;
 * server selection and its single-use ticket; reassembly of frames joined or split across socket
 * reads; and removal of closed clients from LoginServer.Clients and GameServer.Clients. Replies
 * are expected in the order the server sends them, and each payload is decoded field by field.
 */
using System.Linq;
using System.Threading;
using Nuzzle.Network;
using Nuzzle.Protocol;
using Nuzzle.Protocol.Enums;
using Nuzzle.Utilities.Settings;
using Xunit;

namespace Nuzzle.Tests
{
    public class LoginTests
    {
        [Fact]
        public void ConnectingGivesProtocolAndAFreshKey()
        {
            using var first = new TestClient("Login");
            using var second = new TestClient("Login");
            var keys = new[] { first, second }.Select(client =>
            {
                var protocol = client.Expect(NetworkMessageID.ProtocolRequired);
                // ProtocolRequired carries two ints that must both be 1412. HelloConnect then
                // carries a byte 1 and a UTF key.
                Assert.Equal(new[] { 1412, 1412 }, new[] { protocol.readInt(), protocol.readInt() });
                var hello = client.Expect(NetworkMessageID.HelloConnectMessage);
                Assert.Equal(1, hello.readByte());
                return hello.readUTF();
            }).ToList();

            // Each key must be 32 letters or digits, and the two connections must get different
            // keys.
            Assert.All(keys, key => Assert.Matches("^[A-Za-z0-9]{32}$", key));
            Assert.NotEqual(keys[0], keys[1]);
        }

        [Theory]
        [InlineData("user")]
        [InlineData(@"dom\user")]
        public void RightPasswordIsAccepted(string name)
        {
            // The second case's user name contains a backslash, so login must accept such a name
            // as well.
            var account = TestClient.NewAccount(opLevel: 1, name: name);
            using var login = TestClient.Login(account.Username, account.Password);

            var success = login.Expect(NetworkMessageID.IdentificationSuccessMessage);
            // Success carries a byte 1, the pseudo and the account ID. The server list then shows
            // server ID 1 and, for a new account, 0 characters.
            Assert.Equal(1, success.readByte());
            Assert.Equal(account.Pseudo, success.readUTF());
            Assert.Equal(account.ID, success.readInt());
            var servers = login.Expect(NetworkMessageID.ServersListMessage);
            Assert.Equal(1, servers.readShort());
            Assert.Equal(1, servers.readShort());
            servers.readByte(); servers.readByte(); servers.readBoolean();
            Assert.Equal(0, servers.readByte());
        }

        [Theory]
        [InlineData(false, "wrong", IdentificationFailureReasonEnum.WRONG_CREDENTIALS)]
        [InlineData(true, "secret", IdentificationFailureReasonEnum.WRONG_CREDENTIALS)]
        [InlineData(false, "secret", IdentificationFailureReasonEnum.BANNED)]
        public void RefusedLoginIsToldWhyThenClosed(bool unknown, string password, IdentificationFailureReasonEnum reason)
        {
            // Three refusals are covered: a wrong password, an unknown user name, and a banned
            // account given the password secret. Each must receive its reason byte and then lose
            // the connection.
            var account = TestClient.NewAccount(banned: reason == IdentificationFailureReasonEnum.BANNED ? 1 : 0);
            using var login = TestClient.Login(unknown ? "nobody" + account.Username : account.Username, password);

            Assert.Equal((byte)reason, login.Expect(NetworkMessageID.IdentificationFailedMessage).readByte());
            Assert.True(login.Closed());
        }

        [Fact]
        public void ServerSelectionGivesTheGameServerAndATicket()
        {
            var account = TestClient.NewAccount();
            using var login = TestClient.Login(account.Username, account.Password);
            login.Expect(NetworkMessageID.IdentificationSuccessMessage);
            login.Expect(NetworkMessageID.ServersListMessage);

            // Selects server 1 by a short ID. The reply must give the server ID, the configured
            // game host and port, a true flag and a 32-character ticket, and the login connection
            // then closes.
            login.Send(NetworkMessageID.ServerSelectionMessage, w => w.writeShort(1));

            var data = login.Expect(NetworkMessageID.SelectedServerDataMessage);
            Assert.Equal(1, data.readShort());
            Assert.Equal(AppSettings.GetStringElement("Game.Host"), data.readUTF());
            Assert.Equal(AppSettings.GetIntElement("Game.Port"), data.readShort());
            Assert.True(data.readBoolean());
            Assert.Matches("^[A-Za-z0-9]{32}$", data.readUTF());
            Assert.True(login.Closed());
        }

        [Fact]
        public void GameServerSaysHelloAndTakesATicketOnce()
        {
            var account = TestClient.NewAccount();
            var ticket = TestClient.Ticket(account);
            // A ticket is accepted the first time it is presented. Presenting the same ticket
            // again closes the connection.
            using var game = TestClient.PresentTicket(ticket);
            game.Expect(NetworkMessageID.AuthenticationTicketAcceptedMessage);

            using var again = TestClient.PresentTicket(ticket);
            Assert.True(again.Closed());
        }

        [Fact]
        public void FramesJoinedOrSplitAcrossReadsAreEachHandled()
        {
            using var game = TestClient.Game(TestClient.NewAccount());
            var creation = TestClient.CreationFrame(TestClient.NewName());

            // The first write holds a whole name-suggestion frame plus the first ten bytes of a
            // creation frame, and the rest arrives 200 ms later. The server must therefore handle
            // the first frame at once and hold the partial one until it is complete.
            game.SendBytes([.. TestClient.Frame(NetworkMessageID.CharacterNameSuggestionRequestMessage), .. creation[..10]]);
            Thread.Sleep(200);
            game.SendBytes(creation[10..]);

            game.Expect(NetworkMessageID.CharacterNameSuggestionSuccessMessage);
            Assert.Equal(0, game.Expect(NetworkMessageID.CharacterCreationResultMessage).readByte());
            Assert.Single(game.ExpectCharactersList());
        }

        [Fact]
        public void ClosedConnectionsLeaveTheServers()
        {
            using (var login = new TestClient("Login"))
            using (var game = new TestClient("Game"))
            {
                login.Expect(NetworkMessageID.ProtocolRequired);
                game.Expect(NetworkMessageID.HelloGameMessage);
                // Waits until both servers list at least one client. After both clients are
                // disposed, it waits until both lists are empty.
                TestClient.WaitUntil(() => LoginServer.Clients.Count > 0 && GameServer.Clients.Count > 0);
            }
            TestClient.WaitUntil(() => LoginServer.Clients.Count == 0 && GameServer.Clients.Count == 0);
        }
    }
}
