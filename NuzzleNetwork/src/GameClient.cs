/*
 * Runs one game-server connection from greeting to in-world play. The constructor greets the
 * socket, OnPacket reads each incoming message by ID and passes it to a handler, and the handlers
 * reply through Send. The handlers expect an order of calls: an authentication ticket sets
 * Account, character selection sets Character, and the client key message then builds the game
 * context and places the character on its map. Movement takes two steps: a request stores
 * NextDestination and broadcasts the path, and a confirm commits the cell. On close the client
 * leaves its map and is removed from GameServer.Clients while holding a lock on that list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;

using Nuzzle.Utilities;
using Nuzzle.Utilities.Settings;

using Nuzzle.Managers;
using Nuzzle.Database;
using Nuzzle.Database.Models;

using SilverSock;

using Nuzzle.Protocol;
using Nuzzle.Protocol.Enums;
using Nuzzle.Protocol.Messages;
using Nuzzle.Protocol.Types;

using Nuzzle.Protocol.Messages.Game.Basic;
using Nuzzle.Protocol.Messages.Game.Context;
using Nuzzle.Protocol.Messages.Game.Context.Roleplay;
using Nuzzle.Protocol.Messages.Game.Approach;
using Nuzzle.Protocol.Messages.Game.Character.Stats;
using Nuzzle.Protocol.Messages.Security;
using Nuzzle.Protocol.Messages.Game.Character.Creation;
using Nuzzle.Protocol.Messages.Game.Character.Choice;
using Nuzzle.Protocol.Messages.Game.Character.Deletion;
using Nuzzle.Protocol.Messages.Authorized;
using Nuzzle.Protocol.Messages.Game.Chat;

using Nuzzle.Protocol.Types.Game.Character.Choice;
using Nuzzle.Protocol.Types.Game.Character.Characteristic;

namespace Nuzzle.Network
{
	public class GameClient : BaseClient
	{
		public AccountModel Account { get; set; }
		public CharacterModel Character { get; set; }

		/// <summary>
		/// Pending target cell of a movement, with -1 meaning none is pending;
		/// HandleGameMapMovementRequestMessage sets it and HandleGameMapMovementConfirmMessage
		/// commits it and resets it to -1.
		/// </summary>
		public short NextDestination = -1;

		public GameClient(SilverSocket socket) : base(socket)
		{
			// The greeting is queued as soon as the connection is built, before any packet from
			// the client is handled.
			this.Send(new HelloGameMessage());
		}

		public override void OnClose()
		{
			// Locking the shared client list makes this removal wait for any other code that holds
			// a lock on GameServer.Clients.
			lock (GameServer.Clients)
			{
				try
				{
					// Map removal and Character.Update run only once a character has been selected
					// and is on a map, so a client that closes during login is just logged and
					// removed.
					if (this.Character != null)
					{
						if (this.Character.Map != null)
						{
							this.Character.Map.Engine.RemovePlayer(this);
							this.Character.Update();
						}
					}
					Logger.Basic("GameClient disconnected !");
					GameServer.Clients.Remove(this);
				}
				catch (Exception e)
				{
					// The exception is logged and not rethrown, so the Remove call above is
					// skipped when an earlier step throws.
					Logger.Error("Can't disconnect player : " + e.ToString());
				}
			}
		}

		public override void OnPacket(NetworkMessageReader message)
		{
			Logger.Debug("Received packet : " + message.ID.ToString());
			// Exceptions from message parsing or from a handler are logged here and do not reach
			// the caller; message IDs with no case are ignored without a reply.
			try
			{
				switch (message.ID)
				{
					case NetworkMessageID.AuthenticationTicketMessage:
						this.HandleAuthenticationTicketMessage(new AuthenticationTicketMessage(message));
						break;
					case NetworkMessageID.CharactersListRequestMessage:
						this.HandleCharactersListRequestMessage();
						break;
					case NetworkMessageID.CharacterNameSuggestionRequestMessage:
						this.HandleCharacterNameSuggestionRequestMessage();
						break;
					case NetworkMessageID.CharacterCreationRequestMessage:
						this.HandleCharacterCreationRequestMessage(new CharacterCreationRequestMessage(message));
						break;
					case NetworkMessageID.CharacterDeletionRequestMessage:
						this.HandleCharacterDeletionRequestMessage(new CharacterDeletionRequestMessage(message));
						break;
					case NetworkMessageID.CharacterSelectionMessage:
						this.HandleCharacterSelectionMessage(new CharacterSelectionMessage(message));
						break;
					case NetworkMessageID.ClientKeyMessage:
						this.HandleClientKeyMessage(new ClientKeyMessage(message));
						break;
					case NetworkMessageID.MapInformationsRequestMessage:
						this.HandleMapInformationsRequestMessage();
						break;
					case NetworkMessageID.GameMapMovementRequestMessage:
						this.HandleGameMapMovementRequestMessage(new GameMapMovementRequestMessage(message));
						break;
					case NetworkMessageID.GameMapMovementConfirmMessage:
						this.HandleGameMapMovementConfirmMessage();
						break;
					case NetworkMessageID.ChangeMapMessage:
						this.HandleChangeMapMessage(new ChangeMapMessage(message));
						break;
					case NetworkMessageID.AdminCommandMessage:
						this.HandleAdminCommandMessage(new AdminCommandMessage(message));
						break;
					case NetworkMessageID.ChatClientMultiMessage:
						this.HandleChatClientMultiMessage(new ChatClientMultiMessage(message));
						break;
				}
			}
			catch (Exception e)
			{
				Logger.Error("Can't handle packet : " + e.ToString());
			}
		}

		/// <summary>
		/// Logs each outgoing protocol ID, then hands the message to BaseClient.Send.
		/// </summary>
		public override void Send(NetworkMessage message)
		{
			Logger.Debug("Send packet : " + message.ProtocolID.ToString());
			base.Send(message);
		}

		public void SendCharactersListMessage()
		{
			List<CharacterBaseInformations> characters = new List<CharacterBaseInformations>();
			foreach (var character in this.Account.Characters)
			{
				characters.Add(character.ToCharacterBaseInformations());
			}
			this.Send(new CharactersListMessage(false, characters));
			characters.Clear();
		}

		public void SendCharacterCreationResultMessage(CharacterCreationResultEnum result)
		{
			this.Send(new CharacterCreationResultMessage((byte)result));
		}

		public void SendGameContext(byte context)
		{
			// The old context is destroyed before the new one is created; HandleClientKeyMessage
			// passes context 1.
			this.Send(new GameContextDestroyMessage());
			this.Send(new GameContextCreateMessage(context));
		}

		public void SendCharacterStatsListMessage()
		{
			this.Send(new CharacterStatsListMessage(this.Character.ToCharacterCharacteristicsInformations()));
		}

		public void HandleAuthenticationTicketMessage(AuthenticationTicketMessage message)
		{
			// An unknown ticket disconnects the client. A valid ticket binds its account to this
			// connection, and the later handlers check that account.
			var ticket = TicketManager.GetAndDestroy(message.Ticket);
			if(ticket != null)
			{
				this.Account = ticket.Account;
				Logger.Basic("Player '" + this.Account.Username + "' connected on gameserver");
				this.Send(new AuthenticationTicketAcceptedMessage());
			}
			else
			{
				this.Disconnect();
			}
		}

		public void HandleCharactersListRequestMessage()
		{
			if(this.Account != null)
			{

				this.Send(new AccountCapabilitiesMessage(this.Account.ID, false, 0x3FFF, 0x3FFF));
				this.Send(new ServerOptionalFeaturesMessage(new List<int> { 1, 2 }));

				this.SendCharactersListMessage();
			}
			else
			{
				this.Disconnect();
			}
		}

		public void HandleCharacterNameSuggestionRequestMessage()
		{
			if (this.Account != null)
			{
				this.Send(new CharacterNameSuggestionSuccessMessage(CharacterManager.GetRandomName()));
			}
			else
			{
				this.Disconnect();
			}
		}

		public void HandleCharacterCreationRequestMessage(CharacterCreationRequestMessage message)
		{
			if (this.Account != null)
			{
				// The name check runs before the limit of five characters per account, so a
				// duplicate name is reported even on a full account; a null Account gets no reply
				// at all.
				if (CharacterManager.ExistName(message.Name) == false)
				{
					if (this.Account.Characters.Count < 5)
					{
						var newChar = new CharacterModel();
						// Interlocked.Increment returns the new value, and subtracting 1 gives the
						// value before the increment. With CHARACTER_NEXT_ID at 10, the counter
						// becomes 11 and this character gets ID 10, so concurrent creations still
						// get distinct IDs.
						newChar.ID = Interlocked.Increment(ref DatabaseCache.CHARACTER_NEXT_ID) - 1;
						newChar.Nickname = message.Name;
						newChar.Owner = this.Account.ID;
						newChar.Breed = message.Breed;
						newChar.Gender = message.Sex ? 1 : 0;

						// A color of -1 means the breed's default for the chosen gender. Every
						// color then gets its slot number (index + 1) in the top byte, so 0x00FF00
						// at index 2 becomes 0x0300FF00.
						for (int i = 0; i <= message.Colors.Count - 1; i++)
						{
							if (message.Colors[i] == -1)
							{
								if (newChar.Gender == 0)
								{
									message.Colors[i] = newChar.BreedData.MaleColors[i] | ((1 + i) << 24);
								}
								else
								{
									message.Colors[i] = newChar.BreedData.FemaleColors[i] | ((1 + i) << 24);
								}
							}
							else
							{
								if (newChar.Gender == 0)
								{
									message.Colors[i] = message.Colors[i] | ((1 + i) << 24);
								}
								else
								{
									message.Colors[i] = message.Colors[i] | ((1 + i) << 24);
								}
							}
						}
						// The tagged colors are stored as one comma-separated string.
						newChar.Colors = string.Join(",", message.Colors);
						// Skin joins the decimal digits of breed and gender, so breed 8 with
						// gender 1 parses "81" to 81, and breed 12 with gender 0 gives 120.
						newChar.Skin = int.Parse(newChar.Breed.ToString() + newChar.Gender.ToString());
						newChar.Scal = AppSettings.GetIntElement("Gameplay.StartScal");
						newChar.Level = AppSettings.GetIntElement("Gameplay.StartLevel");
						// A StartMap setting of -1 makes the breed's own start map and cell apply,
						// with direction 3; any other value takes map, cell and direction from
						// settings.
						if (AppSettings.GetIntElement("Gameplay.StartMap") != -1)
						{
							newChar.MapID = AppSettings.GetIntElement("Gameplay.StartMap");
							newChar.CellID = AppSettings.GetIntElement("Gameplay.StartCell");
							newChar.Direction = AppSettings.GetIntElement("Gameplay.StartDir");
						}
						else
						{
							newChar.MapID = newChar.BreedData.StartMap;
							newChar.CellID = newChar.BreedData.StartCell;
							newChar.Direction = 3;
						}
						// The character is added to the account and to the cache before Insert,
						// and the client then gets the OK result followed by a refreshed list.
						this.Account.Characters.Add(newChar);
						DatabaseCache.CharactersCache.Add(newChar);
						newChar.Insert();
						this.SendCharacterCreationResultMessage(CharacterCreationResultEnum.OK);
						this.SendCharactersListMessage();
					}
					else
					{
						this.SendCharacterCreationResultMessage(CharacterCreationResultEnum.ERR_TOO_MANY_CHARACTERS);
					}
				}
				else
				{
					this.SendCharacterCreationResultMessage(CharacterCreationResultEnum.ERR_NAME_ALREADY_EXISTS);
				}
			}
		}

		public void HandleCharacterDeletionRequestMessage(CharacterDeletionRequestMessage message)
		{
			// Only characters owned by this account are found, so an ID from another account
			// disconnects the client. A null Account throws here, and OnPacket logs the error.
			var character = this.Account.GetCharacter(message.CharacterID);
			if(character != null)
			{
				this.Account.Characters.Remove(character);
				DatabaseCache.CharactersCache.Remove(character);
				character.Delete();
				this.SendCharactersListMessage();
			}
			else
			{
				this.Disconnect();
			}
		}

		public void HandleCharacterSelectionMessage(CharacterSelectionMessage message)
		{
			var character = this.Account.GetCharacter(message.ID);
			if(character != null)
			{
				Logger.Basic("Player '" + this.Account.Username + "' select the character '" + character.Nickname + "'");
				// Setting Character here enables the client key, admin command and chat handlers
				// that follow.
				this.Character = character;
				this.Send(new CharacterSelectedSuccessMessage(character.ToCharacterBaseInformations()));
			}
			else
			{
				this.Disconnect();
			}
		}

		public void HandleClientKeyMessage(ClientKeyMessage message)
		{
			if(this.Character != null)
			{
				// The context is built first, then the message of the day is sent, then the
				// character is placed on its stored map and cell, and the stats are sent last.
				this.SendGameContext(1);
				this.SystemMessage(Nuzzle.Utilities.Basic.ReplaceBySettingsVar(AppSettings.GetStringElement("General.MOTD")), AppSettings.GetStringElement("Colors.MOTD"));
				this.Teleport(this.Character.MapID, this.Character.CellID);
				this.SendCharacterStatsListMessage();
			}
		}

		public void HandleMapInformationsRequestMessage()
		{
			if(this.Character.Map != null)
			{
				this.Character.Map.Engine.SendComplementaryInformations(this);
			}
		}

		public void HandleGameMapMovementRequestMessage(GameMapMovementRequestMessage message)
		{
			if(this.Character.Map != null)
			{
				// An empty path is ignored. Otherwise the path is broadcast on the current map
				// with this character's ID, while CellID stays unchanged until the client confirms
				// the move.
				var pathfinding = new MapManager.Pathfinding(message.KeyMovements);
				if(pathfinding.IsEmpty == false)
				{
					this.NextDestination = pathfinding.Destination;
					Logger.Debug("Move on cell : " + this.NextDestination);
					this.Character.Map.Engine.Send(new GameMapMovementMessage(pathfinding.Movements, this.Character.ID));
				}
			}
		}

		public void HandleGameMapMovementConfirmMessage()
		{
			// A confirm with no pending request changes nothing.
			if (this.NextDestination != -1)
			{
				this.Character.CellID = this.NextDestination;
				this.NextDestination = -1;
			}
		}

		public void HandleChangeMapMessage(ChangeMapMessage message)
		{
			if (this.Character.Map != null)
			{
				// Only map IDs known to MapManager are accepted, and the switch itself is handled
				// by the engine of the map the character is on now.
				if(MapManager.GetMap(message.MapID) != null)
				{
					this.Character.Map.Engine.SwitchMap(this, message.MapID);
				}
			}
		}

		public void HandleAdminCommandMessage(AdminCommandMessage message)
		{
			if(this.Character != null)
			{
				AdminManager.ClientCommand(this, message.Content);
			}
		}

		public void HandleChatClientMultiMessage(ChatClientMultiMessage message)
		{
			if(this.Character != null)
			{
				ChatManager.ChatMessage(this, message.Content, message.Channel);
			}
		}

		public void Teleport(int mapid, int cellid)
		{
			// The player is removed before MapID and CellID change and added after, so the removal
			// uses the Map read before the change and the add uses the one read after it.
			if(this.Character.Map != null)
			{
				this.Character.Map.Engine.RemovePlayer(this);
			}
			this.Character.MapID = mapid;
			this.Character.CellID = cellid;
			if(this.Character.Map != null)
			{
				this.Character.Map.Engine.AddPlayer(this);
			}
		}

		public void ConsoleMessage(string message, ConsoleMessageTypeEnum type)
		{
			this.Send(new Nuzzle.Protocol.Messages.Authorized.ConsoleMessage(message, (byte)type));
		}

		public void SystemMessage(string message, string color = "")
		{
			// An empty color leaves the text as it is; any other value wraps it in a font tag, so
			// "red" gives <font color="red">text</font>.
			if(color != "")
			{
				message = "<font color=\"" + color + "\">" + message + "</font>";
			}
			this.Send(new TextInformationMessage(0, 0, new string[] { message }));
		}
	}
}
