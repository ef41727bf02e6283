using System;
using System.Text;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;

namespace BriteDor
{
    /// <summary>
    /// Encrypts the sensitive data of an order with a symmetric algorithm.
    /// </summary>
    class SecretFile
    {
        /// <summary>
        /// Key and IV expose this algorithm's values. saveOrderFile sends them to the receiver.
        /// </summary>
        private SymmetricAlgorithm _algorithm;
        private LicenceInformation _licenceInformation;

        /// <summary>
        /// Gets the key of the algorithm.
        /// </summary>
        public byte[] Key { get { return _algorithm.Key; } }
        /// <summary>
        /// Gets the initialization vector of the algorithm.
        /// </summary>
        public byte[] IV { get { return _algorithm.IV; } }

        public SecretFile(SymmetricAlgorithm algorithm)
        {
            _algorithm = algorithm;
        }

        /// <summary>
        /// Generates a new key and IV for the algorithm.
        /// </summary>
        public void generateKeyAndIV()
        {
            _algorithm.GenerateKey();
            _algorithm.GenerateIV();
        }

        /// <summary>
        /// Gives the order a new consumer ID and writes its data, one field a line, with the program's assembly encrypted as Base64 in the string.
        /// </summary>
        /// <returns>true if the data was encrypted.</returns>
        public bool SaveSensitiveOrderDataInString(ref string encryptedData, SecureString consumer_name, SecureString consumer_email, SecureString consumer_firma, SecureString consumer_telephone, SecureString consumer_street, SecureString consumer_street_2nd, SecureString consumer_city, SecureString consumer_zip, SecureString consumer_country, SecureString consumer_tax, SecureString info, SecureString user_Status, SecureString distributor_name, SecureString programName, SecureString programVersion, SecureString programShortID, SecureString orderFileVersion, Assembly ass)
        {
            // Any failure is written to the console and returned as false, so the caller sees only
            // the bool.
            try
            {
                Hash hash = new Hash();
                _licenceInformation.Consumer_Name = Security.SecureStringToString(consumer_name);
                // The ID is the MD5 hex of name + email + a round-trip timestamp, 32 lowercase
                // characters. It differs on every call.
                _licenceInformation.Consumer_ID = hash.getHashValue(_licenceInformation.Consumer_Name + Security.SecureStringToString(consumer_email) + DateTime.Now.ToString("o"), Hash.HashType.MD5, false);

                StringBuilder orderData = new StringBuilder();
                // The receiver reads fields by position: the ID, then the 17 fields in this
                // array's order (zip before country), then the assembly name and its file hash.
                orderData.AppendLine(_licenceInformation.Consumer_ID);
                foreach (SecureString field in new SecureString[] { consumer_name, consumer_email, consumer_firma, consumer_telephone, consumer_street, consumer_street_2nd, consumer_city, consumer_zip, consumer_country, consumer_tax, info, user_Status, distributor_name, programName, programVersion, programShortID, orderFileVersion })
                {
                    orderData.AppendLine(Security.SecureStringToString(field));
                }
                orderData.AppendLine(ass.FullName);
                // An assembly without a file location gives an empty line here, because
                // getHashValueFromFile returns "" for a missing file.
                orderData.AppendLine(hash.getHashValueFromFile(ass.Location, Hash.HashType.SHA256, false));

                // AppendLine uses Environment.NewLine, so the receiver must split on the same
                // separator.
                byte[] plainData = Encoding.UTF8.GetBytes(orderData.ToString());
                using (ICryptoTransform encryptor = _algorithm.CreateEncryptor(_algorithm.Key, _algorithm.IV))
                {
                    // TransformFinalBlock pads the last block with the algorithm's padding.
                    encryptedData = Convert.ToBase64String(encryptor.TransformFinalBlock(plainData, 0, plainData.Length));
                }
                return true;
            }
            catch (Exception exp)
            {
                Console.WriteLine("SaveSensitiveOrderDataInString Error: {0}", exp.Message);
                return false;
            }
        }

        /// <summary>
        /// Gets the licence information of the last saved order.
        /// </summary>
        public LicenceInformation getLicenceInformations()
        {
            // Returns a copy of the struct.
            return _licenceInformation;
        }
    }
}
