// Stand-in for the SilverSock socket library, which no package registry serves: a TCP listener
// over System.Net.Sockets with only the members that the program calls.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace SilverSock
{
    public class SilverServer
    {
        private readonly TcpListener _listener;

        public event Action<SilverSocket> OnAcceptSocketEvent;

        public SilverServer(string host, int port)
        {
            _listener = new TcpListener(IPAddress.Parse(host), port);
        }

        /// <summary>
        /// Starts listening and raises OnAcceptSocketEvent for each connection, in the background.
        /// </summary>
        public void WaitConnection()
        {
            _listener.Start();
            Task.Run(AcceptConnections);
        }

        private async Task AcceptConnections()
        {
            while (true)
            {
                var socket = await _listener.AcceptSocketAsync();
                OnAcceptSocketEvent?.Invoke(new SilverSocket(socket));
            }
        }
    }
}
