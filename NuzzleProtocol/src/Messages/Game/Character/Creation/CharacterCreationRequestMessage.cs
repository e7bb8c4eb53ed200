/*
 * Reads a character creation request: name, breed byte, sex flag, then a two-byte count of colours
 * followed by that many four-byte ints.
 */
using System.Collections.Generic;

namespace Nuzzle.Protocol.Messages.Game.Character.Creation
{
    public class CharacterCreationRequestMessage : NetworkMessage
    {
        private string _name;
        public string Name { get => _name; set => _name = value; }

        private byte _breed;
        public byte Breed { get => _breed; set => _breed = value; }

        private bool _sex;
        public bool Sex { get => _sex; set => _sex = value; }

        public List<int> Colors = new List<int>();

        public CharacterCreationRequestMessage(NetworkMessageReader reader) : base(reader)
        {
            Name = reader.Reader.readUTF();
            Breed = reader.Reader.readByte();
            Sex = reader.Reader.readBoolean();
            short count = reader.Reader.readShort();
            // A count of 5 reads five ints; a count of 0 or a negative count reads none.
            for (int i = 0; i <= count - 1; i++)
            {
                Colors.Add(reader.Reader.readInt());
            }
        }
    }
}
