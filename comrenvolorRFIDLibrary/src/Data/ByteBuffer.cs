/*
 * Fixed-size byte array with a read/write position, modelled on a stream-style buffer. Each put
 * and get works at the current position and then moves it forward by the number of bytes handled.
 * Multi-byte values are written and read in the chosen byte order: toBE and toLE swap bytes only
 * when the host order differs from the target. Reads first decode in host order and then apply the
 * same conversion, which undoes the write. There are no bounds checks beyond those of Array.Copy
 * and BitConverter, which throw when the range runs past the end of the array.
 */
using System;

namespace com.renvolor.RFIDLibrary.Data
{
    internal class ByteBuffer
    {
        public enum ByteOrder
        {
            BIG_ENDIAN,
            LITTLE_ENDIAN
        };

        /// <summary>
        /// Never set in a constructor, so it starts at BIG_ENDIAN, the enum's first value, until
        /// order(bo) is called.
        /// </summary>
        private ByteOrder m_byte_order;

        private byte[] m_buffer;
        private int m_position;

        internal ByteBuffer( int capacity)
        {
            m_buffer = new byte[capacity];
        }

        /// <summary>
        /// Clones the input, so writes through this buffer do not reach the caller's array; a null
        /// array throws NullReferenceException.
        /// </summary>
        internal ByteBuffer(byte[] array)
        {
            m_buffer = (byte[])array.Clone();
        }

        private short swap(short value)
        {
            // << binds tighter than &, so this is (value<<8)&0xFF00 | (value>>8)&0x00FF; the
            // second mask strips the sign bits that >> copies in for negative values. Example:
            // 0x1234 becomes 0x3412.
            return (short)((value << 8 & 0xFF00) | (value >> 8 & 0x00FF));
        }

        private int swap(int value)
        {
			short temp1 = swap((short) (value & 0xFFFF));
			short temp2 = swap((short) ((value & 0xFFFF0000) >> 16));

			// The low half, swapped, becomes the high half. The UInt16 cast stops a negative temp2
			// from sign-extending over it. Example: 0x11223344 gives temp1 0x4433 and temp2
			// 0x2211, which combine to 0x44332211.
			return (temp1 << 16 | (UInt16)temp2);
        }

        private Int64 swap(Int64 value)
        {
			int  temp1 = swap((int) (value  & 0xFFFFFFFFL));
			int  temp2 = swap((int)((value & unchecked((Int64)0xFFFFFFFF00000000L)) >> 32));

			// Same scheme at 64 bits: the UInt32 cast keeps a negative temp2 from filling the
			// upper 32 bits with ones.
			return (Int64)((Int64)temp1 << 32 | (UInt32)temp2);
        }

        /// <summary>
        /// Reverses the four bytes of the float's in-memory form, since bit shifts do not apply to
        /// float.
        /// </summary>
        private float swap(float value)
        {
            byte[] temp = new byte[4];
            byte[] array = BitConverter.GetBytes(value);

            temp[0] = array[3];
            temp[1] = array[2];
            temp[2] = array[1];
            temp[3] = array[0];

            return BitConverter.ToSingle(temp,0);
        }

        /// <summary>
        /// On a little-endian host the value is swapped, so BitConverter.GetBytes then yields the
        /// bytes most significant first.
        /// </summary>
        private short toBE(short value)
        {
            if (!BitConverter.IsLittleEndian)
                return value;
            else
                return swap(value);
        }

        private int toBE(int value)
        {
            if (!BitConverter.IsLittleEndian)
                return value;
            else
                return swap(value);
        }

        private Int64 toBE(Int64 value)
        {
            if (!BitConverter.IsLittleEndian)
                return value;
            else
                return swap(value);
        }

        private float toBE(float value)
        {
            if (!BitConverter.IsLittleEndian)
                return value;
            else
                return swap(value);
        }

        /// <summary>
        /// Mirror of toBE: a swap happens only on a big-endian host.
        /// </summary>
        private short toLE(short value)
        {
            if (!BitConverter.IsLittleEndian)
                return swap(value);
            else
                return value;
        }

        private int toLE(int value)
        {
            if (!BitConverter.IsLittleEndian)
                return swap(value);
            else
                return value;
        }

        private Int64 toLE(Int64 value)
        {
            if (!BitConverter.IsLittleEndian)
                return swap(value);
            else
                return value;
        }

        private float toLE(float value)
        {
            if (!BitConverter.IsLittleEndian)
                return swap(value);
            else
                return value;
        }

        /// <summary>
        /// Leaves m_buffer null, so hasArray returns false, array() throws, and any put, get or
        /// capacity call fails until some other constructor is used.
        /// </summary>
        public ByteBuffer() { }

        public ByteBuffer putShort(Int16 value)
        {
			Int16 temp = 0;

            switch (m_byte_order)
			{
                case ByteOrder.BIG_ENDIAN:
                   temp = toBE(value);
                   break;
                case ByteOrder.LITTLE_ENDIAN:
                   temp = toLE(value);
                   break;
            }

            // GetBytes emits host order, so the earlier conversion decides the final order.
            // Example: putShort(0x0102) in BIG_ENDIAN on a little-endian host stores 0x01 then
            // 0x02.
            byte[] array = BitConverter.GetBytes(temp);

            // If fewer than two bytes remain, Array.Copy throws and the position is left
            // unchanged, because the position moves only after the copy.
            System.Array.Copy(array, 0, m_buffer, m_position, array.Length);

            m_position += array.Length;

            return this;
        }

        public ByteBuffer putInt(Int32 value)
        {
			Int32 temp = 0;

            switch (m_byte_order)
			{
                case ByteOrder.BIG_ENDIAN:
                    temp = toBE(value);
                    break;
                case ByteOrder.LITTLE_ENDIAN:
                    temp = toLE(value);
                    break;
            }

            byte[] array = BitConverter.GetBytes(temp);

            System.Array.Copy(array, 0, m_buffer, m_position, array.Length);

            m_position += array.Length;

            return this;
        }

        public ByteOrder order()
        {
            return m_byte_order;
        }

        public ByteBuffer order(ByteOrder bo)
        {
            this.m_byte_order = bo;
            return this;
        }

        public int position()
        {
            return m_position;
        }

        public ByteBuffer position(int newPosition)
        {
            // Accepts any value from 0 up to and including the capacity; a position equal to the
            // capacity makes the next put or get throw.
            if (newPosition < 0 || newPosition > m_buffer.Length)
               throw new System.Exception("ByteBuffer: position must be >= 0 and < buffer capacity");

            m_position = newPosition;

            return this;
        }

        public static ByteBuffer allocate(int capacity)
        {
            return new ByteBuffer(capacity);
        }

        public bool hasArray()
        {
            return(m_buffer != null);
        }

        /// <summary>
        /// Returns the internal array itself, not a copy, so changes by the caller affect later
        /// reads from this buffer.
        /// </summary>
        public byte[] array()
        {
            if (!hasArray())
                throw new System.Exception("ByteBuffer: no valid backs available");

            return m_buffer;
        }

        public static ByteBuffer wrap(byte[] array)
        {
            return new ByteBuffer(array);
        }

        public int capacity()
        {
            return m_buffer.Length;
        }

        public ByteBuffer rewind()
        {
            m_position = 0;
            return this;
        }

        public Int16 getShort()
        {
            // Decodes in host order and then applies the same conversion as putShort, which
            // reverses it. Example: bytes 0x01 0x02 on a little-endian host read as 0x0201 and
            // swap back to 0x0102.
            Int16 temp = BitConverter.ToInt16(m_buffer, m_position);

            m_position += 2;

            switch (m_byte_order)
			{
                case ByteOrder.BIG_ENDIAN:
                    temp = toBE(temp);
                    break;
                case ByteOrder.LITTLE_ENDIAN:
                    temp = toLE(temp);
                    break;
            }

            return temp;
        }

        public Int32 getInt()
        {
            Int32 temp = BitConverter.ToInt32(m_buffer, m_position);

            m_position += 4;

            switch (m_byte_order)
			{
                case ByteOrder.BIG_ENDIAN:
                    temp = toBE(temp);
                    break;
                case ByteOrder.LITTLE_ENDIAN:
                    temp = toLE(temp);
                    break;
            }

            return temp;
        }

        public Int64 getLong()
        {
            Int64 temp = BitConverter.ToInt64(m_buffer, m_position);

            m_position += 8;

            switch (m_byte_order)
			{
                case ByteOrder.BIG_ENDIAN:
                    temp = toBE(temp);
                    break;
                case ByteOrder.LITTLE_ENDIAN:
                    temp = toLE(temp);
                    break;
            }

            return temp;
        }

        public float getFloat()
        {
            float temp = BitConverter.ToSingle(m_buffer, m_position);

            m_position += 4;

            switch (m_byte_order)
			{
                case ByteOrder.BIG_ENDIAN:
                     temp = toBE(temp);
                     break;
                case ByteOrder.LITTLE_ENDIAN:
                     temp = toLE(temp);
                     break;
            }

            return temp;
        }

        public ByteBuffer put(byte b)
        {
            // Writes one byte and then advances the position; writing at the capacity throws
            // IndexOutOfRangeException.
            m_buffer[m_position++] = b;

            return this;
        }

        public ByteBuffer put(byte[] src)
        {
            System.Array.Copy(src, 0, m_buffer, m_position, src.Length);

            m_position += src.Length;

            return this;
        }

        /// <summary>
        /// Copies length bytes from the current position into dst at offset; if either range is out
        /// of bounds, Array.Copy throws before the position moves.
        /// </summary>
        public ByteBuffer get(byte[] dst, int offset, int length)
        {
            System.Array.Copy(m_buffer, m_position, dst, offset, length);

            m_position += length;

            return this;
        }
    }
}
