/*
 * End-to-end xUnit tests of the game server's character screen, driven through TestClient. Each
 * test makes a fresh account and connection, sends requests and checks the replies, DatabaseCache,
 * and the stored rows read back through SonarRecord. A successful creation is answered by a result
 * code and then a fresh characters list, so tests read that list after each Create. A request
 * about another account's character must close the connection.
 */
using System.Linq;
using NightWolf.Sonar;
using Nuzzle.Database;
using Nuzzle.Database.Models;
using Nuzzle.Protocol;
using Nuzzle.Protocol.Enums;
using Xunit;

namespace Nuzzle.Tests
{
    public class CharacterTests
    {
        [Fact]
        public void ListRequestSendsCapabilitiesThenTheAccountsCharacters()
        {
            var account = TestClient.NewAccount();
            using var game = TestClient.Game(account);
            var name = TestClient.NewName();
            // Create returns the result byte, where 0 means success. The list that follows holds
            // exactly the new character, kept for comparison later.
            Assert.Equal(0, game.Create(name));
            var created = game.ExpectCharactersList().Single();

            // This request has no payload. The replies must come in this order: capabilities
            // starting with the account ID, then the optional features, then the same
            // single-character list.
            game.Send(NetworkMessageID.CharactersListRequestMessage);

            var capabilities = game.Expect(NetworkMessageID.AccountCapabilitiesMessage);
            Assert.Equal(account.ID, capabilities.readInt());
            game.Expect(NetworkMessageID.ServerOptionalFeaturesMessage);
            Assert.Equal(created, game.ExpectCharactersList().Single());
        }

        [Fact]
        public void NameSuggestionsAreFreeAndDiffer()
        {
            using var game = TestClient.Game(TestClient.NewAccount());
            // Sends two suggestion requests in a row and reads each suggestion as a UTF string
            // from its success reply.
            var names = Enumerable.Range(0, 2).Select(i =>
            {
                game.Send(NetworkMessageID.CharacterNameSuggestionRequestMessage);
                return game.Expect(NetworkMessageID.CharacterNameSuggestionSuccessMessage).readUTF();
            }).ToList();

            Assert.NotEqual(names[0], names[1]);
            // A suggestion is one capital letter followed by four to seven lower-case letters,
            // five to eight letters in all, and must not already be a cached character's nickname.
            Assert.All(names, name => Assert.Matches("^[A-Z][a-z]{4,7}$", name));
            Assert.All(names, name => Assert.DoesNotContain(DatabaseCache.CharactersCache, x => x.Nickname == name));
        }

        [Fact]
        public void CreationStoresTheCharacterAtItsBreedsStart()
        {
            var account = TestClient.NewAccount();
            using var game = TestClient.Game(account);
            var name = TestClient.NewName();

            Assert.Equal((byte)CharacterCreationResultEnum.OK, game.Create(name, 2, true));

            var character = game.ExpectCharactersList().Single();
            var breed = DatabaseCache.BreedsCache.Single(x => x.ID == 2);
            // A new character is expected at level 1, with skin 21, scale 100, breed 2 and sex
            // true.
            Assert.Equal((name, (byte)1, 21, 100, (byte)2, true), (character.Name, character.Level, character.Skin, character.Scale, character.Breed, character.Sex));
            // Each of the breed's female colors carries its 1-based slot in the top byte, and the
            // results are joined with commas. For example, a first color 0xABCDEF becomes
            // 0x01ABCDEF, and the second color is ORed with 2 << 24.
            Assert.Equal(string.Join(",", breed.FemaleColors.Select((color, i) => color | ((i + 1) << 24))), character.Colors);
            var row = SonarRecord.FindAll<CharacterModel>().Single(x => x.ID == character.ID);
            // The stored row must belong to the account, sit on the breed's start map and cell,
            // and face direction 3.
            Assert.Equal((account.ID, breed.StartMap, breed.StartCell, 3), (row.Owner, row.MapID, row.CellID, row.Direction));
        }

        [Fact]
        public void CreationRefusesATakenNameAndASixthCharacter()
        {
            using var game = TestClient.Game(TestClient.NewAccount());
            var taken = TestClient.NewName();
            Assert.Equal(0, game.Create(taken));
            game.ExpectCharactersList();

            // The name check ignores case: the taken name in upper case is refused.
            Assert.Equal((byte)CharacterCreationResultEnum.ERR_NAME_ALREADY_EXISTS, game.Create(taken.ToUpper()));
            // Four more creations bring the account to five characters, each answered by a list
            // one entry longer. The sixth creation is refused as too many.
            for (int i = 2; i <= 5; i++)
            {
                Assert.Equal(0, game.Create(TestClient.NewName()));
                Assert.Equal(i, game.ExpectCharactersList().Count);
            }
            Assert.Equal((byte)CharacterCreationResultEnum.ERR_TOO_MANY_CHARACTERS, game.Create(TestClient.NewName()));
        }

        [Fact]
        public void DeletionRemovesTheCharacterAndItsRow()
        {
            using var game = TestClient.Game(TestClient.NewAccount());
            game.Create(TestClient.NewName());
            game.ExpectCharactersList();
            game.Create(TestClient.NewName());
            var characters = game.ExpectCharactersList();

            // Deletes the first of the two characters by its int ID. The reply must list only the
            // second character, and the first character's row must be gone from the table.
            game.Send(NetworkMessageID.CharacterDeletionRequestMessage, w => w.writeInt(characters[0].ID));

            Assert.Equal(characters[1].ID, game.ExpectCharactersList().Single().ID);
            Assert.DoesNotContain(SonarRecord.FindAll<CharacterModel>(), x => x.ID == characters[0].ID);
        }

        [Theory]
        [InlineData(NetworkMessageID.CharacterDeletionRequestMessage)]
        [InlineData(NetworkMessageID.CharacterSelectionMessage)]
        public void AnotherAccountsCharacterClosesTheConnection(NetworkMessageID request)
        {
            using var owner = TestClient.Game(TestClient.NewAccount());
            owner.Create(TestClient.NewName());
            var id = owner.ExpectCharactersList().Single().ID;
            using var game = TestClient.Game(TestClient.NewAccount());

            // Whichever request is used, naming a character owned by the other account must end
            // this connection.
            game.Send(request, w => w.writeInt(id));

            Assert.True(game.Closed());
        }

        [Fact]
        public void SelectionAnswersWithTheCharacter()
        {
            using var game = TestClient.Game(TestClient.NewAccount());
            game.Create(TestClient.NewName());
            var character = game.ExpectCharactersList().Single();

            game.Send(NetworkMessageID.CharacterSelectionMessage, w => w.writeInt(character.ID));

            // The selected-success payload must decode to the same character the list showed.
            Assert.Equal(character, TestClient.ReadCharacter(game.Expect(NetworkMessageID.CharacterSelectedSuccessMessage)));
        }

        [Fact]
        public void LoginCountsTheAccountsCharacters()
        {
            var account = TestClient.NewAccount();
            // The character is created and listed on a game connection that is disposed before the
            // login starts.
            using (var game = TestClient.Game(account))
            {
                game.Create(TestClient.NewName());
                game.ExpectCharactersList();
            }
            using var login = TestClient.Login(account.Username, account.Password);
            login.Expect(NetworkMessageID.IdentificationSuccessMessage);
            var servers = login.Expect(NetworkMessageID.ServersListMessage);
            // Skips the list's leading short and the entry's ID, status, completion and selectable
            // flag, which leaves the characters-count byte next.
            servers.readShort(); servers.readShort(); servers.readByte(); servers.readByte(); servers.readBoolean();

            Assert.Equal(1, servers.readByte());
        }
    }
}
