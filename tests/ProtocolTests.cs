/*
 * Tests the frame codec and one message layout without a server. A frame packed by Formatter must
 * read back through NetworkMessageReader with the same ID, length and payload, and a characters
 * list must write its fields in a fixed order.
 */
using System.Collections.Generic;
using System.Linq;
using Nuzzle.Protocol;
using Nuzzle.Protocol.Messages.Game.Character.Choice;
using Nuzzle.Protocol.Types.Game.Character.Choice;
using Nuzzle.Protocol.Types.Game.Look;
using Xunit;

namespace Nuzzle.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// The size of the length field grows with the payload: 0 bytes when empty, 1 byte for
        /// length 1, 2 bytes for 300, which does not fit in one byte, and 3 bytes for 70000, which
        /// does not fit in two. The frame is the 2-byte header, then the length field, then the
        /// payload.
        /// </summary>
        [Theory]
        [InlineData(0, 0)]
        [InlineData(1, 1)]
        [InlineData(300, 2)]
        [InlineData(70000, 3)]
        public void FrameRoundTrip(int length, int lengthBytes)
        {
            // The bytes cycle through 0 to 255, so the payload can be compared byte by byte after
            // reading.
            var payload = Enumerable.Range(0, length).Select(i => (byte)i).ToArray();
            var frame = new Formatter((int)NetworkMessageID.ConsoleMessage).Pack(payload).Data;

            var reader = new NetworkMessageReader(new BigEndianReader(frame));

            Assert.Equal(NetworkMessageID.ConsoleMessage, reader.ID);
            Assert.Equal((uint)lengthBytes, reader.TypeLen);
            Assert.Equal(length, reader.PacketLenght);
            Assert.Equal(2 + lengthBytes + length, frame.Length);
            Assert.Equal(frame.Length, reader.PacketTotalLenght);
            Assert.Equal(payload, Enumerable.Range(0, length).Select(i => reader.Reader.readByte()));
        }

        [Fact]
        public void CharactersListWritesEachCharacterBehindItsTypeId()
        {
            var look = new EntityLook(1, new List<int> { 10 }, new List<int> { (1 << 24) | 0xABCDEF }, new List<int> { 125 });
            var message = new CharactersListMessage(true, new List<CharacterBaseInformations> { new CharacterBaseInformations(7, true, 42, 3, "Héla", look) });

            var reader = new NetworkMessageReader(new BigEndianReader(message.Pack()));
            var read = reader.Reader;

            Assert.Equal(NetworkMessageID.CharactersListMessage, reader.ID);
            // The leading boolean is the first constructor argument. It is followed by the list
            // count as a short.
            Assert.True(read.readBoolean());
            Assert.Equal(1, read.readShort());
            // 45 is the type ID written before each character. After it come the ID 42 as an int,
            // the level 3 as a byte, and the name.
            Assert.Equal(45, read.readShort());
            Assert.Equal(42, read.readInt());
            Assert.Equal(3, read.readByte());
            Assert.Equal("Héla", read.readUTF());
            // The look starts with a short 1. Each list then follows as a short count and its
            // items: skin 10, one color carrying slot 1 in its top byte, scale 125, and a final
            // empty list. Breed 7 and sex come after the look.
            Assert.Equal(1, read.readShort());
            Assert.Equal(new[] { 1, 10 }, new[] { read.readShort(), read.readShort() }.Select(x => (int)x));
            Assert.Equal(new[] { 1, (1 << 24) | 0xABCDEF }, new[] { read.readShort(), read.readInt() });
            Assert.Equal(new[] { 1, 125, 0 }, new[] { read.readShort(), read.readShort(), read.readShort() }.Select(x => (int)x));
            Assert.Equal(7, read.readByte());
            Assert.True(read.readBoolean());
        }
    }
}
