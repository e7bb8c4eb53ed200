/*
 * Runs the login side of one client connection. On connect it makes a random 32-character key and
 * sends the protocol version and a hello that carries the key. Incoming packets are routed by ID
 * to the identification or server-selection handler. Identification looks up the account by
 * username and checks a salted double MD5 hash. On success it stores the account and sends a
 * success message and a one-entry server list. Selecting server 1 registers a ticket and sends the
 * game host, port and ticket key. Every failure or selection ends with DisconnectLater(500).
 */
using System;
using System.Collections.Generic;
using Nuzzle.Database.Models;
using Nuzzle.Managers;
using Nuzzle.Protocol;
using Nuzzle.Protocol.Enums;
using Nuzzle.Protocol.Messages.Connection;
using Nuzzle.Protocol.Messages.Handshake;
using Nuzzle.Protocol.Types.Connection;
using Nuzzle.Utilities;
using Nuzzle.Utilities.Settings;
using NightWolf.Sonar;
using SilverSock;

namespace Nuzzle.Network
{
    public class LoginClient : BaseClient
    {
        #region Properties
        /// <summary>
        /// Made once per connection in the constructor and also used as the salt in
        /// HandleIdentificationMessage, so it must stay the same between the hello and the
        /// identification reply.
        /// </summary>
        private string _encryptKey;
        public string EncryptKey
        {
            get
            {
                return _encryptKey;
            }

            set
            {
                _encryptKey = value;
            }
        }

        /// <summary>
        /// Stays null until an identification succeeds; AcceptIdentificationSuccess and
        /// HandleServerSelectionMessage do nothing while it is null.
        /// </summary>
        private AccountModel _account;
        public AccountModel Account
        {
            get
            {
                return _account;
            }

            set
            {
                _account = value;
            }
        }
        #endregion

        public LoginClient(SilverSocket socket) : base(socket)
        {
            // Has to be set before the hello below, which sends this key to the client.
            EncryptKey = Basic.RandomString(32);

            Send(new ProtocolRequired(1412, 1412));
            Send(new HelloConnectMessage(1, EncryptKey));
        }

        public override void OnClose()
        {
            // LoginServer.Clients is static and shared by all connections, so removal happens
            // under a lock on that list.
            lock (LoginServer.Clients)
            {
                Logger.Basic("Client disconnected !");
                LoginServer.Clients.Remove(this);
            }
        }

        public override void OnPacket(NetworkMessageReader message)
        {
            Logger.Debug("Received packet : " + message.ID);

            try
            {
                // Unknown IDs are ignored. Exceptions from parsing or handling are only logged,
                // and the connection stays open.
                switch (message.ID)
                {
                    case NetworkMessageID.IdentificationMessage: HandleIdentificationMessage(new IdentificationMessage(message)); break;
                    case NetworkMessageID.ServerSelectionMessage: HandleServerSelectionMessage(new ServerSelectionMessage(message)); break;
                }
            }
            catch (Exception e)
            {
                Logger.Error("Can't handle packet : " + e.ToString());
            }
        }

        public override void Send(NetworkMessage message)
        {
            Logger.Debug("Send packet : " + message.ProtocolID);
            base.Send(message);
        }

        public void HandleIdentificationMessage(IdentificationMessage message)
        {
            Logger.Basic("Client try to connect with login '" + message.Login + "'");

            // A null login is replaced with an empty string before it is used as the query
            // parameter.
            var account = SonarRecord.FindFirst<AccountModel>("Username=@0", message.Login ?? string.Empty);
            if (account != null)
            {
                // The expected value is MD5(MD5(stored password) + EncryptKey), compared by exact
                // string equality with the submitted password.
                var hash = Basic.MD5EncodePassword(Basic.MD5EncodePassword(account.Password) + this.EncryptKey);
                if (hash == message.Password)
                {
                    // Any nonzero Banned value refuses the login.
                    if (account.Banned == 0)
                    {
                        this.Account = account;
                        AcceptIdentificationSuccess();
                    }
                    else
                    {
                        Logger.Error("Can't connect account '" + account.Username + "' because is banned !");
                        SendIdentificationFailedMessage(IdentificationFailureReasonEnum.BANNED);
                        DisconnectLater(500);
                    }
                }
                else
                {
                    Logger.Error("Wrong password for account '" + account.Username + "' !");
                    // A wrong password and an unknown account both report WRONG_CREDENTIALS.
                    SendIdentificationFailedMessage(IdentificationFailureReasonEnum.WRONG_CREDENTIALS);
                    DisconnectLater(500);
                }
            }
            else
            {
                Logger.Error("Account '" + message.Login + "' not found !");
                SendIdentificationFailedMessage(IdentificationFailureReasonEnum.WRONG_CREDENTIALS);
                DisconnectLater(500);
            }
        }

        public void HandleServerSelectionMessage(ServerSelectionMessage message)
        {
            if (this.Account != null)
            {
                Logger.Basic("Player '" + Account.Username + "' want to switch on gameserver " + message.ServerID);

                // Only server ID 1 is answered. Any other ID gets no reply and no disconnect.
                if (message.ServerID == 1)
                {
                    // The ticket gets a fresh random 32-character key and is registered with
                    // TicketManager before the client is sent that key.
                    var ticket = new TicketManager.Ticket(Basic.RandomString(32), Account);

                    TicketManager.AddTicket(ticket);
                    SendSelectedServerDataMessage(ticket);
                    DisconnectLater(500);
                }
            }
        }

        public void SendIdentificationFailedMessage(IdentificationFailureReasonEnum reason)
        {
            this.Send(new IdentificationFailedMessage((byte)reason));
        }

        public void SendIdentificationSuccessMessage()
        {
            // An OpLevel above zero is sent as the true flag.
            this.Send(new IdentificationSuccessMessage(Account.Pseudo, Account.OpLevel > 0, false, Account.ID, 0, "delete?", 1000000));
        }

        public void SendServerListMessage()
        {
            // The single entry has ID 1, the only ID that HandleServerSelectionMessage accepts.
            // The character count is cast to byte, so 256 characters would send 0.
            this.Send(new ServersListMessage(new List<GameServerInformations>()
            {
                new GameServerInformations(1, 3, 0, true, (byte)Account.Characters.Count, 0)
            }));
        }

        public void SendSelectedServerDataMessage(TicketManager.Ticket ticket)
        {
            // The port is read as an int and cast to short, so a value such as 40000 would become
            // negative.
            this.Send(new SelectedServerDataMessage(1, AppSettings.GetStringElement("Game.Host"), (short)AppSettings.GetIntElement("Game.Port"), true, ticket.Key));
        }

        public void AcceptIdentificationSuccess()
        {
            if (this.Account != null)
            {
                SendIdentificationSuccessMessage();

                // Characters are loaded before SendServerListMessage, because that method reads
                // Account.Characters.Count.
                this.Account.Characters = AccountManager.GetCharactersForAccount(Account.ID);
                SendServerListMessage();
            }
        }
    }
}
