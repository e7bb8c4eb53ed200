/*
 * Writes the startup-action flag, then the character count as a short, then each character.
 */
using Nuzzle.Protocol.Types.Game.Character.Choice;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nuzzle.Protocol.Messages.Game.Character.Choice
{
    public class CharactersListMessage : NetworkMessage
    {

        public CharactersListMessage(bool hasStartupAction, List<CharacterBaseInformations> characters) : base(NetworkMessageID.CharactersListMessage)
        {
            WriterBuffer.writeBoolean(hasStartupAction);

            WriterBuffer.writeShort((short)characters.Count);
            foreach (var character in characters)
            {
                // The reader has to consume this fixed two-byte value before each entry's fields,
                // so it cannot be removed on this side alone.
                WriterBuffer.writeShort(45); //serialize id
                character.Serialize(this);
            }
        }

    }
}
