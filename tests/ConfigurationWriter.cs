/*
 * Builds test configurations as binary files. WriteQAP fills zero-initialised arrays at fixed
 * offsets and writes a .QAP header and one file per record type, with fixed-size records. WriteQCC
 * packs such a set into a zip archive with the .QCC extension. Numbers are stored little-endian by
 * SetNumber and packed decimals by SetBCD with the lowest digit pair first. Captions are ASCII,
 * and the unused bytes after them stay zero.
 */
using System;
using System.IO;
using System.Text;

namespace Security.Tests
{
    /// <summary>
    /// Writes a small BELDAREX configuration at the offsets that SyraRen reads:
    /// 3 groups (2nd empty), 2 departments (2nd empty), 2 PLUs (2nd without scancode), 2 taxes, 2 decimals.
    /// </summary>
    static class ConfigurationWriter
    {
        public static string WriteQAP(string folder, string name, int scancodeLength)
        {
            Directory.CreateDirectory(folder);
            string basePath = Path.Combine(folder, name);

            // The highest offset written is 2919, so the header just fits.
            byte[] qap = new byte[2920];
            qap[2229] = 2;                       // decimal signs
            qap[2704] = 3;                       // groups
            SetNumber(qap, 2769, 2, 2);          // departments
            SetNumber(qap, 2837, 2, 2);          // PLUs
            // The length is stored in BCD bytes, two digits each: 8 digits are stored as 4, and 0
            // means no scancodes.
            qap[2905] = (byte)(scancodeLength / 2);
            qap[2908] = 2;                       // price levels
            qap[2919] = 2;                       // taxes
            File.WriteAllBytes(basePath + ".QAP", qap);

            // Records are 28 bytes here; the second one stays all zero as the empty group.
            byte[] groups = new byte[3 * 28];
            SetText(groups, 0, "Drinks");
            SetText(groups, 2 * 28, "Food");
            File.WriteAllBytes(basePath + ".Q02", groups);

            byte[] departments = new byte[2 * 43];
            SetText(departments, 0, "Beer");
            // Department group links to groups 1 and 3.
            departments[26] = 1;
            departments[27] = 3;
            // Bit n-1 marks tax n: 0x05 sets bits 0 and 2.
            departments[33] = 0x05;              // taxes 1 and 3
            File.WriteAllBytes(basePath + ".Q03", departments);

            byte[] plus = new byte[2 * 194];
            plus[0] = 0x10;                      // scancode active
            // "1234" is padded to 16 digits, so the bytes at offsets 1 and 2 are 0x34 and 0x12 and
            // the rest stay zero.
            SetBCD(plus, 1, 8, "1234");
            SetText(plus, 9, "Pils");
            SetText(plus, 35, "Pils 0.5");
            // Links to departments 1 and 2 and to group 3.
            SetNumber(plus, 61, 2, 1);
            SetNumber(plus, 63, 2, 2);
            plus[65] = 3;
            plus[71] = 0x02;                     // tax 2
            // Prices are in hundredths: 250 gives 2.50 and 199 gives 1.99. The cost price at 161
            // is 120, which gives 1.20.
            SetNumber(plus, 81, 4, 250);
            SetNumber(plus, 85, 4, 199);
            SetNumber(plus, 161, 4, 120);
            plus[167] = 0x82;                    // negative, 2 decimals
            // With the 0x82 flag above, the digits 1234 are read as -12.34.
            SetBCD(plus, 168, 8, "1234");
            // One decimal for the minimum inventory, so 55 gives 5.5.
            plus[185] = 0x01;
            SetBCD(plus, 186, 8, "55");
            // The second PLU has only a caption; its flag byte stays zero, so it has no active
            // scancode.
            SetText(plus, 194 + 9, "No scancode");
            File.WriteAllBytes(basePath + ".Q04", plus);

            byte[] taxes = new byte[2 * 140];
            SetText(taxes, 0, "VAT");
            // Rates in hundredths: 1900 gives 19 and 700 gives 7.
            SetNumber(taxes, 26, 4, 1900);
            SetText(taxes, 140, "Reduced");
            SetNumber(taxes, 140 + 26, 4, 700);
            File.WriteAllBytes(basePath + ".Q05", taxes);

            return basePath + ".QAP";
        }

        public static string WriteQCC(string folder, string name)
        {
            // The files are written to a subfolder that is deleted after zipping, so only the
            // archive remains beside the test files.
            string sourceFolder = Path.Combine(folder, "source");
            WriteQAP(sourceFolder, name, 8);
            string qccPath = Path.Combine(folder, name + ".QCC");
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
            {
                zip.AddDirectory(sourceFolder);
                zip.Save(qccPath);
            }
            Directory.Delete(sourceFolder, true);
            return qccPath;
        }

        private static void SetNumber(byte[] data, int offset, int length, long value)
        {
            for (int i = 0; i < length; i++)
                data[offset + i] = (byte)(value >> (8 * i));
        }

        private static void SetBCD(byte[] data, int offset, int length, string digits)
        {
            // Example: "55" with length 8 becomes fifteen zeros and a 5 before the final 5...
            // padded to 16 digits, so offset 0 gets 0x55 and the other seven bytes get 0x00.
            digits = digits.PadLeft(length * 2, '0');
            for (int i = 0; i < length; i++)
                data[offset + length - 1 - i] = (byte)(((digits[2 * i] - '0') << 4) | (digits[2 * i + 1] - '0'));
        }

        private static void SetText(byte[] data, int offset, string text)
        {
            Encoding.ASCII.GetBytes(text).CopyTo(data, offset);
        }
    }
}
