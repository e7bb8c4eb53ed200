using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using NightWolf.Sonar;
using Nuzzle;
using Nuzzle.Database.Models;
using Nuzzle.Managers;
using Nuzzle.Protocol;
using Nuzzle.Utilities;
using Nuzzle.Utilities.Settings;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Nuzzle.Tests
{
    /// <summary>
    /// A client of the started program, on the host and port of a settings section.
    /// </summary>
    public class TestClient : IDisposable
    {
        private readonly TcpClient _tcp;
        private readonly NetworkStream _stream;

        static TestClient()
        {
            Program.Start();
        }

        public TestClient(string section)
        {
            _tcp = new TcpClient(AppSettings.GetStringElement(section + ".Host"), AppSettings.GetIntElement(section + ".Port"));
            _stream = _tcp.GetStream();
            _stream.ReadTimeout = 5000;
        }

        public static byte[] Frame(NetworkMessageID id, Action<BigEndianWriter> write = null)
        {
            var writer = new BigEndianWriter();
            write?.Invoke(writer);
            return new Formatter((int)id).Pack(writer.Data).Data;
        }

        public void SendBytes(byte[] bytes) => _stream.Write(bytes);

        public void Send(NetworkMessageID id, Action<BigEndianWriter> write = null) => SendBytes(Frame(id, write));

        private byte[] Read(int count)
        {
            var bytes = new byte[count];
            _stream.ReadExactly(bytes);
            return bytes;
        }

        /// <summary>
        /// The next message, which must be of this id; its reader stands at the payload.
        /// </summary>
        public BigEndianReader Expect(NetworkMessageID id)
        {
            var head = Read(2);
            var lengthBytes = Read(head[1] & 3);
            var reader = new NetworkMessageReader(new BigEndianReader([.. head, .. lengthBytes]));
            var frame = new NetworkMessageReader(new BigEndianReader([.. head, .. lengthBytes, .. Read(reader.PacketLenght)]));
            Assert.Equal(id, frame.ID);
            return frame.Reader;
        }

        /// <summary>
        /// Whether the server closes the connection within the read timeout.
        /// </summary>
        public bool Closed()
        {
            try { return _stream.Read(new byte[1]) == 0; }
            catch (IOException) { return false; }
        }

        public static void WaitUntil(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(50);
            Assert.True(condition());
        }

        public void Dispose() => _tcp.Dispose();

        public record Character(int ID, byte Level, string Name, int Skin, string Colors, int Scale, byte Breed, bool Sex);

        /// <summary>
        /// A CharacterBaseInformations block: the minimal fields, the look, breed and sex.
        /// </summary>
        public static Character ReadCharacter(BigEndianReader r)
        {
            int id = r.readInt(); byte level = r.readByte(); string name = r.readUTF();
            var (skin, colors, scale) = ReadLook(r);
            return new Character(id, level, name, skin, colors, scale, r.readByte(), r.readBoolean());
        }

        /// <summary>
        /// An EntityLook with one skin and one scale: the skin, the colours joined by commas, the scale.
        /// </summary>
        public static (int, string, int) ReadLook(BigEndianReader r)
        {
            r.readShort();
            Assert.Equal(1, r.readShort());
            int skin = r.readShort();
            var colors = new int[r.readShort()];
            for (int i = 0; i < colors.Length; i++) colors[i] = r.readInt();
            Assert.Equal(1, r.readShort());
            int scale = r.readShort();
            Assert.Equal(0, r.readShort());
            return (skin, string.Join(",", colors), scale);
        }

        public List<Character> ExpectCharactersList()
        {
            var r = Expect(NetworkMessageID.CharactersListMessage);
            r.readBoolean();
            var characters = new List<Character>();
            for (int count = r.readShort(); count > 0; count--)
            {
                Assert.Equal(45, r.readShort());
                characters.Add(ReadCharacter(r));
            }
            return characters;
        }

        /// <summary>
        /// Asks for a character with the breed's colours; returns the creation result.
        /// </summary>
        public byte Create(string name, byte breed = 1, bool female = false)
        {
            SendBytes(CreationFrame(name, breed, female));
            return Expect(NetworkMessageID.CharacterCreationResultMessage).readByte();
        }

        public static byte[] CreationFrame(string name, byte breed = 1, bool female = false)
        {
            return Frame(NetworkMessageID.CharacterCreationRequestMessage, w =>
            {
                w.writeUTF(name); w.writeByte(breed); w.writeBoolean(female);
                w.writeShort(5);
                for (int i = 0; i < 5; i++) w.writeInt(-1);
            });
        }

        public static string NewName() => "Test" + CharacterManager.GetRandomName().ToLower();

        public static AccountModel NewAccount(string password = "secret", int opLevel = 0, int banned = 0, string name = "user")
        {
            var id = Random.Shared.Next(1000000, int.MaxValue);
            var account = new AccountModel { ID = id, Username = name + id, Password = password, Pseudo = "Pseudo" + id, OpLevel = opLevel, Banned = banned };
            account.Insert();
            return account;
        }

        /// <summary>
        /// Connects to the login server and identifies; returns the reader of the answer after the
        /// ProtocolRequired and HelloConnect messages.
        /// </summary>
        public static TestClient Login(string username, string password)
        {
            var client = new TestClient("Login");
            client.Expect(NetworkMessageID.ProtocolRequired);
            var hello = client.Expect(NetworkMessageID.HelloConnectMessage);
            hello.readByte();
            var key = hello.readUTF();
            client.Send(NetworkMessageID.IdentificationMessage, w => { w.writeUTF(username); w.writeUTF(Basic.MD5EncodePassword(Basic.MD5EncodePassword(password) + key)); });
            return client;
        }

        /// <summary>
        /// Logs the account in, selects server 1 and returns the ticket.
        /// </summary>
        public static string Ticket(AccountModel account)
        {
            using var login = Login(account.Username, account.Password);
            login.Expect(NetworkMessageID.IdentificationSuccessMessage);
            login.Expect(NetworkMessageID.ServersListMessage);
            login.Send(NetworkMessageID.ServerSelectionMessage, w => w.writeShort(1));
            var data = login.Expect(NetworkMessageID.SelectedServerDataMessage);
            data.readShort(); data.readUTF(); data.readShort(); data.readBoolean();
            return data.readUTF();
        }

        /// <summary>
        /// A game connection, greeted by the server, on which this ticket was presented.
        /// </summary>
        public static TestClient PresentTicket(string ticket)
        {
            var game = new TestClient("Game");
            game.Expect(NetworkMessageID.HelloGameMessage);
            game.Send(NetworkMessageID.AuthenticationTicketMessage, w => { w.writeUTF("fr"); w.writeUTF(ticket); });
            return game;
        }

        /// <summary>
        /// A game connection on which the account's ticket was accepted.
        /// </summary>
        public static TestClient Game(AccountModel account)
        {
            var game = PresentTicket(Ticket(account));
            game.Expect(NetworkMessageID.AuthenticationTicketAcceptedMessage);
            return game;
        }
    }
}
