/*
 * Exercises the BriteDor utilities with xUnit: flag lookup by top-level domain or country name,
 * the flag image list, hash digests of strings and files, text round-tripped through SecureString,
 * and an encrypted order file. The order test makes its own RSA key pair and gives the order only
 * the public key. A shared helper then reads the written file, unwraps the symmetric key with the
 * private key and returns the decrypted fields. Each test that creates temporary files removes
 * them at its end.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;
using BriteDor;

namespace Security.Tests
{
    public class BriteDorTests
    {
        [Fact]
        public void GetFlag_FindsByTLDOrCountryAndFramesUnknownNames()
        {
            Flags flags = new Flags();

            // "de" and "GERMANY" are expected to return the very same Image instance, so lookups
            // ignore case, accept either form and hand out shared images.
            Image germany = flags.getFlag("de");
            Assert.NotNull(germany);
            Assert.Same(germany, flags.getFlag("GERMANY"));
            Assert.NotSame(germany, flags.getFlag("FR"));

            // An unknown name is expected to give a generated bitmap the size of a real flag,
            // black at its edge and white inside, like a framed blank flag.
            Bitmap unknown = (Bitmap)flags.getFlag("Atlantis");
            Assert.Equal(germany.Size, unknown.Size);
            Assert.Equal(Color.Black.ToArgb(), unknown.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), unknown.GetPixel(unknown.Width - 2, 5).ToArgb());
            Assert.Equal(Color.White.ToArgb(), unknown.GetPixel(5, 5).ToArgb());
            // Unlike real flags, the placeholder is expected to be a new instance on every call.
            Assert.NotSame(unknown, flags.getFlag("Atlantis"));
        }

        [Fact]
        public void GetFlagList_HoldsEveryFlagByTLDAndCountry()
        {
            System.Windows.Forms.ImageList list = new Flags().getFlagList();

            // Keys have the form "upper-case TLD - country name".
            Assert.Equal(244, list.Images.Count);
            Assert.Contains("DE - Germany", list.Images.Keys.Cast<string>());
            Assert.Contains("ZW - Zimbabwe", list.Images.Keys.Cast<string>());
        }

        [Fact]
        public void Hash_GivesKnownDigestsOfTextsAndFiles()
        {
            Hash hash = new Hash();
            // The last argument picks the output form: false gives lower-case hex and true gives
            // Base64, as the two expected values show.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", hash.getHashValue("abc", Hash.HashType.MD5, false));
            Assert.Equal("ungWv48Bz+pBQUDeXa4iI7ADYaOWF3qctBD/YfIAFa0=", hash.getHashValue("abc", Hash.HashType.SHA256, true));

            string file = Path.GetTempFileName();
            File.WriteAllText(file, "order data");
            // File.WriteAllText writes UTF-8 without a byte-order mark, so this equality holds
            // only if the string overload hashes the same bytes.
            Assert.Equal(hash.getHashValue("order data", Hash.HashType.SHA512, false), hash.getHashValueFromFile(file, Hash.HashType.SHA512, false));
            File.Delete(file);
            // After the file is deleted, an empty string is expected rather than an exception.
            Assert.Equal(string.Empty, hash.getHashValueFromFile(file, Hash.HashType.SHA1, true));
        }

        [Fact]
        public void Security_KeepsTextInSecureString()
        {
            Assert.Equal("p@ss wörd", BriteDor.Security.SecureStringToString(BriteDor.Security.writeInSecureString("p@ss wörd")));
            // Null input is expected to come back as an empty string.
            Assert.Equal(string.Empty, BriteDor.Security.SecureStringToString(BriteDor.Security.writeInSecureString(null)));
        }

        [Fact]
        public void SaveOrderFile_WritesOrderThatTheReceiverCanDecrypt()
        {
            // A unique folder per run keeps concurrent runs from sharing order files.
            string folder = Path.Combine(Path.GetTempPath(), "OrderTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // Only the receiver holds the private key; the order gets the public half through
                // ToXmlString(false).
                using (RSACryptoServiceProvider receiver = new RSACryptoServiceProvider(2048))
                {
                    OderFile order = new OderFile("Jane Doe", "jane@example.org", "Doe Ltd", "0123", "Main Street 1", "Springfield", "US", "12345", "TAX-1", "info", "Distri", "Register Tool", "2.1", "REGTOOL000000001");
                    string[] fields = saveAndDecrypt(order, receiver, folder, "Jane Doe");
                    // Skip(1) drops the consumer ID. The 17 fields follow SecretFile's order, so
                    // this 14-argument constructor leaves the second street and the user status
                    // empty and gives order file version "1.0". The zip and the country come out
                    // in the opposite order to the constructor arguments.
                    Assert.Equal(new[] { "Jane Doe", "jane@example.org", "Doe Ltd", "0123", "Main Street 1", "", "Springfield", "12345", "US", "TAX-1", "info", "", "Distri", "Register Tool", "2.1", "REGTOOL000000001", "1.0" }, fields.Skip(1).Take(17));
                    // Index 18 follows the consumer ID and the 17 fields.
                    Assert.Equal(typeof(OderFile).Assembly.FullName, fields[18]);

                    OderFile second = new OderFile("John", "john@example.org", "", "", "Main Street 2", "Floor 3", "Paris", "FR", "75000", "", "", OderFile.UserSign.isDistributor, "", "Register Tool", "3.0", "REGTOOL000000001");
                    fields = saveAndDecrypt(second, receiver, folder, "John");
                    // Indices 5 and 6 are the street and the second street.
                    Assert.Equal(new[] { "Main Street 2", "Floor 3" }, fields.Skip(5).Take(2));
                    Assert.Equal("Distributor", fields[12]);
                    // Index 17 is the order file version, which is "1.1" for this constructor
                    // form.
                    Assert.Equal("1.1", fields[17]);
                }
            }
            finally
            {
                // Runs even when an assertion fails, so no order files are left in the temp
                // folder.
                Directory.Delete(folder, true);
            }
        }

        private static string[] saveAndDecrypt(OderFile order, RSACryptoServiceProvider receiver, string folder, string name)
        {
            // The public key reaches the order as a stream of its XML form.
            Assert.True(order.saveOrderFile(folder, new MemoryStream(Encoding.UTF8.GetBytes(receiver.ToXmlString(false))), typeof(OderFile).Assembly));

            string[] lines = File.ReadAllLines(Path.Combine(folder, order.ConsumterID + "_" + name + ".ord"));
            Assert.Equal("Register Tool", lines[0]);
            // false selects PKCS#1 v1.5 padding; the result holds the symmetric key followed by
            // the IV.
            byte[] keyAndIV = receiver.Decrypt(Convert.FromBase64String(lines[2]), false);
            using (RijndaelManaged algorithm = new RijndaelManaged())
            {
                byte[] data = Convert.FromBase64String(lines[4]);
                // The first 32 bytes form a 256-bit key and the rest is the IV. The default CBC
                // mode and PKCS7 padding must match the encrypting side.
                byte[] plain = algorithm.CreateDecryptor(keyAndIV.Take(32).ToArray(), keyAndIV.Skip(32).ToArray()).TransformFinalBlock(data, 0, data.Length);
                // AppendLine ends each field with Environment.NewLine, so the split gives one
                // field per element plus an empty last element.
                string[] fields = Encoding.UTF8.GetString(plain).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Equal(order.ConsumterID, fields[0]);
                return fields;
            }
        }
    }
}
