// Stand-in for the SilverSock socket library, which no package registry serves: a TCP connection
// over System.Net.Sockets with only the members that the program calls.
using System;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace SilverSock
{
    public class SilverSocket
    {
        private readonly Socket _socket;
        private int _closed;

        public event Action<byte[]> OnDataArrivalEvent;
        public event Action OnSocketClosedEvent;

        public SilverSocket(Socket socket)
        {
            _socket = socket;
        }

        /// <summary>
        /// Reads until the peer or CloseSocket ends the connection, raising OnDataArrivalEvent for
        /// each read, then OnSocketClosedEvent once.
        /// </summary>
        public void BeginReceive()
        {
            Task.Run(Receive);
        }

        private async Task Receive()
        {
            var buffer = new byte[8192];
            try
            {
                int count;
                while ((count = await _socket.ReceiveAsync(buffer, SocketFlags.None)) > 0)
                {
                    OnDataArrivalEvent?.Invoke(buffer.AsSpan(0, count).ToArray());
                }
            }
            catch (Exception) { }
            CloseSocket();
        }

        public void Send(byte[] data)
        {
            try
            {
                lock (_socket)
                    _socket.Send(data);
            }
            catch (Exception)
            {
                CloseSocket();
            }
        }

        public void CloseSocket()
        {
            if (Interlocked.Exchange(ref _closed, 1) == 1)
                return;
            try { _socket.Shutdown(SocketShutdown.Both); } catch (Exception) { }
            _socket.Close();
            OnSocketClosedEvent?.Invoke();
        }
    }
}
