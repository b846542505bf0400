using System;
using System.Text;

namespace BaseUtils
{
    /// <summary>
    /// Byte-array comparisons and hex conversions shared by the forms.
    /// </summary>
    public class GUtils
    {
        public enum ByteArrayComparableCriteria
        {
            STARTWITH,
            ENDWITH,
            CONTAIN,
            EQUALS
        }

        /// <summary>
        /// Whether data starts with, ends with, contains or equals pattern; a missing data array matches nothing.
        /// </summary>
        public static bool CompareByteArray(byte[] data, byte[] pattern, ByteArrayComparableCriteria criterion)
        {
            if (data == null || pattern.Length > data.Length)
                return false;
            switch (criterion)
            {
                case ByteArrayComparableCriteria.STARTWITH:
                    return MatchAt(data, pattern, 0);
                case ByteArrayComparableCriteria.ENDWITH:
                    return MatchAt(data, pattern, data.Length - pattern.Length);
                case ByteArrayComparableCriteria.CONTAIN:
                    for (int i = 0; i + pattern.Length <= data.Length; i++)
                        if (MatchAt(data, pattern, i))
                            return true;
                    return false;
                default:
                    return data.Length == pattern.Length && MatchAt(data, pattern, 0);
            }
        }

        private static bool MatchAt(byte[] data, byte[] pattern, int at)
        {
            for (int i = 0; i < pattern.Length; i++)
                if (data[at + i] != pattern[i])
                    return false;
            return true;
        }

        /// <summary>
        /// Two hex digits a byte, e.g. "0AFF" gives {0x0A, 0xFF}; throws FormatException on text that
        /// is not hex or has an odd number of digits.
        /// </summary>
        public static byte[] HexStringToByteArray(string text)
        {
            if (text.Length % 2 != 0)
                throw new FormatException("Odd number of hex digits: " + text);
            byte[] bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(text.Substring(2 * i, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            return bytes;
        }

        /// <summary>
        /// Two uppercase hex digits a byte, without separators.
        /// </summary>
        public static string RegroupByte(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        public static string Int2Hex(int n)
        {
            return n.ToString("X");
        }
    }
}
