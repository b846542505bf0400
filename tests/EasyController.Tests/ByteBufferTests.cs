/*
 * Tests ByteBuffer: big-endian order by default, the byte swap under LITTLE_ENDIAN, and how wrap
 * and position behave.
 */
using com.renvolor.RFIDLibrary.Data;
using Xunit;

namespace EasyController.Tests
{
    public class ByteBufferTests
    {
        [Fact]
        public void WritesAndReadsBigEndianByDefault()
        {
            ByteBuffer b = ByteBuffer.allocate(10);
            // -32767 is 0x8001 in two's complement. The chained puts advance the position by 2,
            // then 4 bytes, and leave the last four bytes zero.
            b.putShort(-32767).putInt(0x5358);
            Assert.Equal(new byte[] { 0x80, 0x01, 0x00, 0x00, 0x53, 0x58, 0, 0, 0, 0 }, b.array());
            b.rewind();
            Assert.Equal(-32767, b.getShort());
            Assert.Equal(0x5358, b.getInt());
            Assert.Equal(6, b.position());
        }

        [Fact]
        public void LittleEndianOrderSwapsTheBytes()
        {
            ByteBuffer b = ByteBuffer.allocate(4).order(ByteBuffer.ByteOrder.LITTLE_ENDIAN);
            b.putInt(0x11223344);
            Assert.Equal(new byte[] { 0x44, 0x33, 0x22, 0x11 }, b.array());
        }

        [Fact]
        public void WrapCopiesAndPositionIsBounded()
        {
            byte[] data = { 0x12, 0x34, 0x56, 0x78, 0x9A, 0xBC, 0xDE, 0xF0 };
            ByteBuffer b = ByteBuffer.wrap(data);
            // Changing the source array after wrap does not change what is read, so the buffer
            // holds its own copy.
            data[0] = 0;
            Assert.Equal(0x12345678, b.getInt());
            Assert.Equal(unchecked((long)0x123456789ABCDEF0), b.rewind().getLong());
            // Position may equal the capacity, 8, but not go past it.
            b.position(8);
            Assert.Throws<System.Exception>(() => b.position(9));
        }
    }
}
