/*
 * Wraps one peer's socket. Arriving bytes are collected and cut into whole frames, and each frame
 * goes to the subclass's OnPacket as a NetworkMessageReader. Send packs a message and writes it to
 * the same socket. Listen starts a server for one settings section. For each accepted socket it
 * makes a client, adds it to the caller's list under a lock, and only then starts receiving, so
 * the handlers are in place before any data comes in.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nuzzle.Protocol;
using Nuzzle.Utilities;
using Nuzzle.Utilities.Settings;
using SilverSock;

namespace Nuzzle.Network
{
    public abstract class BaseClient
    {
        private SilverSocket _socket;
        public SilverSocket Socket { get => _socket; set => _socket = value; }

        private List<byte> _buffer = new List<byte>();

        public BaseClient(SilverSocket socket)
        {
            Socket = socket;
            Socket.OnDataArrivalEvent += OnDataArrival;
            Socket.OnSocketClosedEvent += OnClose;
        }

        public abstract void OnPacket(NetworkMessageReader message);

        public abstract void OnClose();

        public virtual void Send(NetworkMessage message)
        {
            Socket.Send(message.Pack());
        }

        public void Disconnect()
        {
            Socket.CloseSocket();
        }

        public void DisconnectLater(int milliseconds)
        {
            Task.Delay(milliseconds).ContinueWith(task => Disconnect());
        }

        /// <summary>
        /// Keeps what arrives until it holds a whole frame, then hands each whole frame to OnPacket.
        /// </summary>
        private void OnDataArrival(byte[] data)
        {
            _buffer.AddRange(data);
            // A frame can be measured only once the two header bytes are present, plus as many
            // more as the low two bits of the second byte give: a second byte of 0x06 asks for 2 +
            // 2 = 4 bytes.
            while (_buffer.Count >= 2 && _buffer.Count >= 2 + (_buffer[1] & 3))
            {
                var message = new NetworkMessageReader(new BigEndianReader(_buffer.ToArray()));
                // The reader was built over a copy of everything buffered, so its total length may
                // run past what has arrived; the loop then waits for the next arrival.
                if (_buffer.Count < message.PacketTotalLenght)
                    break;
                // The frame is cut from the front before OnPacket runs, so the next pass starts at
                // the following frame even though the reader still holds its own copy.
                _buffer.RemoveRange(0, message.PacketTotalLenght);
                OnPacket(message);
            }
        }

        /// <summary>
        /// Listens on the host and port of the settings' section, and keeps a client made by
        /// create for each connection in clients until it closes.
        /// </summary>
        public static void Listen<T>(string section, List<T> clients, Func<SilverSocket, T> create)
        {
            var server = new SilverServer(AppSettings.GetStringElement(section + ".Host"), AppSettings.GetIntElement(section + ".Port"));
            server.OnAcceptSocketEvent += socket =>
            {
                var client = create(socket);
                lock (clients)
                    clients.Add(client);
                // Receiving starts only after the client exists and is listed, so the first
                // arriving bytes already have OnDataArrival attached.
                socket.BeginReceive();
            };
            server.WaitConnection();
            Logger.Basic(section + " server listening on port " + AppSettings.GetIntElement(section + ".Port"));
        }
    }
}
