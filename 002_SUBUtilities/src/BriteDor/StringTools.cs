using System;
using System.Text;

namespace BriteDor
{
    class StringTools
    {
        /// <summary>
        /// Returns the bytes as a hex string, two digits a byte.
        /// </summary>
        public static string byteArrayToString(byte[] value)
        {
            // Two lowercase hex digits per byte: {0x0A, 0xFF} gives "0aff". An empty array gives
            // "".
            StringBuilder builder = new StringBuilder(value.Length * 2);
            foreach (byte eachByte in value)
            {
                builder.Append(eachByte.ToString("x2"));
            }
            return builder.ToString();
        }
    }
}
