using System;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;
using System.Security;
using System.Management;

namespace BriteDor
{
    /// <summary>
    /// Writes a .ord file of six lines: the program name, a separator, the RSA-encrypted key and IV
    /// in Base64, a separator, the symmetrically encrypted order data in Base64, and a separator.
    /// </summary>
    public class OderFile
    {
        public enum UserSign
        {
            isEndUser,
            isDistributor
        }

        private SecureString _consumer_name;
        private SecureString _consumer_email;
        private SecureString _consumer_telephone;
        private SecureString _consumer_street;
        private SecureString _consumer_city;
        private SecureString _consumer_country;
        private SecureString _consumer_zip;
        private SecureString _consumer_firma;
        private SecureString _consumer_tax;
        private SecureString _info;
        private SecureString _distributor_name;
        private SecureString _programName;
        private SecureString _programVersion;
        private SecureString _programShortID;

        private SecureString _consumer_street_2nd;
        /// <summary>
        /// Holds "Distributor", "Enduser" or "Unknown". The first constructor leaves it empty.
        /// </summary>
        private SecureString _user_Status;
        /// <summary>
        /// "1.0" comes from the constructor without street 2nd and user status, and "1.1" from the
        /// other. The receiver can tell the two field sets apart by this value.
        /// </summary>
        private SecureString _orderFileVersion;   

        private RSACryptoServiceProvider _rsa;

        /// <summary>
        /// Sets the Consumername of the order file.
        /// </summary>
        public string ConsumerName { set { _consumer_name = Security.writeInSecureString(value); } }
        /// <summary>
        /// Sets the Consumer Email of the order file.
        /// </summary>
        public string ConsumerEmail { set { _consumer_email = Security.writeInSecureString(value); } }
        /// <summary>
        /// Sets the Consumer Telephone number of the order file.
        /// </summary>
        public string ConsumerTelephone { set { _consumer_telephone = Security.writeInSecureString(value); } }
        /// <summary>
        /// Sets the Consumer street of the order file.
        /// </summary>
        public string ConsumerSteet { set { _consumer_street = Security.writeInSecureString(value); } }
        /// <summary>
        /// Sets the Consumer street 2nd of the order file.
        /// </summary>
        public string ConsumerStreet2nd { set { _consumer_street_2nd = Security.writeInSecureString(value); } }
        /// <summary>
        /// Sets the Consumer city of the order file.
        /// </summary>
        public string ConsumerCity { set { _consumer_city = Security.writeInSecureString(value); } }
        /// <summary>
        /// Sets the Consumer country of the order file.
        /// </summary>
        public string ConsumerCountry { set { _consumer_country = Security.writeInSecureString(value); } }
        /// <summary>
        /// Sets the Consumer ZIP Code of the order file.
        /// </summary>
        public string ConsumerZIPCode { set { _consumer_zip = Security.writeInSecureString(value); } }
        /// <summary>
        /// Sets the Consumer company name of the order file.
        /// </summary>
        public string ConsumerCompanyName { set { _consumer_firma = Security.writeInSecureString(value); } }
        /// <summary>
        /// Sets the Consumer TAX ID of the order file.
        /// </summary>
        public string ConsumerTAXID { set { _consumer_tax = Security.writeInSecureString(value); } }

        /// <summary>
        /// Sets the info text of the order file.
        /// </summary>
        public string Info { set { _info = Security.writeInSecureString(value); } }

        /// <summary>
        /// Sets the user status. is the Consumer a enduser or distributor?
        /// </summary>
        public UserSign UserStatus
        {
            set { 
                switch (value)
                {
                    // This text, not the enum value, ends up in the encrypted data.
                    case UserSign.isDistributor: _user_Status = Security.writeInSecureString("Distributor"); break;
                    case UserSign.isEndUser: _user_Status = Security.writeInSecureString("Enduser"); break;
                    // Only reached by values cast from outside the enum.
                    default: _user_Status = Security.writeInSecureString("Unknown"); break;
                }
            }
        }
        /// <summary>
        /// Sets the distributors name of the order file.
        /// </summary>
        public string DistributorName { set { _distributor_name = Security.writeInSecureString(value); } }
        /// <summary>
        /// Sets the program name of the order file.
        /// </summary>
        public string ProgramName { set { _programName = Security.writeInSecureString(value); } }
        /// <summary>
        /// Sets the program version of the order file.
        /// </summary>
        public string ProgramVersion { set { _programVersion = Security.writeInSecureString(value); } }
        /// <summary>
        /// Sets the programs short id (16 characters) of the order file.
        /// </summary>
        public string ProgramShortID { set { _programShortID = Security.writeInSecureString(value); } }

        /// <summary>
        /// Gets the Consumer ID that was assigned when the order file was saved.
        /// </summary>
        public string ConsumterID { get { return _consumerID; } }


        /// <summary>
        /// Stays empty until saveOrderFile succeeds. The ID includes the current time, so every
        /// successful save replaces it.
        /// </summary>
        string _consumerID = string.Empty;

        /// <summary>
        /// Creates an OderFile Object.
        /// </summary>
        public OderFile(string consumer_name,string consumer_email,string consumer_firma,string consumer_telephone,string consumer_street,string consumer_city,string consumer_country,string consumer_zip,string consumer_tax,string info,string distributor_name,string programName,string programVersion,string programShortID)
        {
            _consumer_name = Security.writeInSecureString(consumer_name);
            _consumer_email=Security.writeInSecureString(consumer_email);
            _consumer_firma=Security.writeInSecureString(consumer_firma);
            _consumer_telephone=Security.writeInSecureString(consumer_telephone) ;
            _consumer_street=Security.writeInSecureString(consumer_street);
            // Fields this constructor doesn't take are set to empty, so each one still gets its
            // own line in the encrypted data.
            _consumer_street_2nd = Security.writeInSecureString("");
            _consumer_city=Security.writeInSecureString(consumer_city);
            _consumer_country=Security.writeInSecureString(consumer_country);
            _consumer_zip=Security.writeInSecureString(consumer_zip);
            _consumer_tax=Security.writeInSecureString(consumer_tax);           
            _info=Security.writeInSecureString(info);
            _user_Status = Security.writeInSecureString("");
            _distributor_name=Security.writeInSecureString(distributor_name);
            _programName=Security.writeInSecureString(programName);
            _programVersion=Security.writeInSecureString(programVersion);
            _programShortID=Security.writeInSecureString(programShortID);
            _orderFileVersion = Security.writeInSecureString("1.0");
        }
        /// <summary>
        /// Unlike the first constructor, this one takes street 2nd after street and user status
        /// after info.
        /// </summary>
        public OderFile(string consumer_name, string consumer_email, string consumer_firma, string consumer_telephone, string consumer_street, string consumer_street_2nd, string consumer_city, string consumer_country, string consumer_zip, string consumer_tax,string info,UserSign user_Status, string distributor_name, string programName, string programVersion, string programShortID)
        {
            this.ConsumerName = consumer_name;
            this.ConsumerEmail = consumer_email;
            this.ConsumerCompanyName = consumer_firma;
            this.ConsumerTelephone = consumer_telephone;
            this.ConsumerSteet = consumer_street;
            this.ConsumerStreet2nd = consumer_street_2nd ;
            this.ConsumerCity = consumer_city;
            this.ConsumerCountry = consumer_country;
            this.ConsumerZIPCode = consumer_zip;
            this.ConsumerTAXID = consumer_tax;
           
            this.Info = info;
            this.UserStatus = user_Status;
            this.DistributorName = distributor_name;
            this.ProgramName = programName;
            this.ProgramVersion = programVersion;
            this.ProgramShortID = programShortID;
            _orderFileVersion = Security.writeInSecureString("1.1");
        }

        /// <summary>
        /// Saves the orderfile with the specified path.
        /// </summary>
        /// <param name="path">The folder the order file is written to.</param>
        /// <param name="publicKey">A stream holding the RSA public key as XML.</param>
        /// <param name="ass">The assembly passed on to the encryption of the order data.</param>
        /// <returns>true if the order file was written.</returns>
        public bool saveOrderFile(string path, Stream publicKey, Assembly ass)
        {
            // The RSA object is created for every save, in a key container named after the
            // program. The public key is then loaded into it from the stream.
            AssignParameter(Security.SecureStringToString(this._programName));

            StreamReader re=new StreamReader(publicKey);
            string publicKeyString = re.ReadToEnd();
            _rsa.FromXmlString(publicKeyString);
            // The caller's stream is closed here, so it can't be read again.
            publicKey.Close();

            SecretFile file = new SecretFile(new RijndaelManaged());
            // A new key and IV are made on every save.
            file.generateKeyAndIV();
            // Key and IV must come from the same SecretFile that encrypts the data below, or the
            // receiver can't decrypt it.
            byte[] toPack = this.addingKeyInformations(file.Key, file.IV);
            // false selects PKCS#1 v1.5 padding, so the receiver must decrypt with the same
            // setting. The 48 bytes of key and IV fit well within one block of a 2048-bit key.
            byte[] passwordEncrypted = _rsa.Encrypt(toPack, false);
            string encryptedPassword = Convert.ToBase64String(passwordEncrypted);
            string EncryptedData = string.Empty;
            if (file.SaveSensitiveOrderDataInString(ref EncryptedData,_consumer_name, _consumer_email, _consumer_firma, _consumer_telephone, _consumer_street, _consumer_street_2nd, _consumer_city, _consumer_zip, _consumer_country, _consumer_tax, _info, _user_Status,_distributor_name, _programName, _programVersion, _programShortID,_orderFileVersion,ass))
            {                    
                // The ID exists only after SecretFile has built the data, so it is read here.
                _consumerID = file.getLicenceInformations().Consumer_ID;
                // The file name is "<ID>_<ConsumerName>.ord". The name is used as it stands, so
                // characters that aren't allowed in a file name can make the write throw.
                string pathString = Path.Combine(path, file.getLicenceInformations().Consumer_ID + "_" + file.getLicenceInformations().Consumer_Name + ".ord");
                // An existing file of the same name is overwritten.
                StreamWriter writer = new StreamWriter(pathString);
                writer.WriteLine(Security.SecureStringToString(this._programName));
                writer.WriteLine("----------");
                writer.WriteLine(encryptedPassword);
                writer.WriteLine("----------");
                writer.WriteLine(EncryptedData);
                writer.WriteLine("----------");
                writer.Close();
                writer.Dispose();
                return true;
            }
            // Nothing is written when encryption fails, and ConsumterID keeps its earlier value.
            return false;
        }


        private void AssignParameter(string containerName)
        {
            // Provider type 1 is PROV_RSA_FULL.
            CspParameters cspParams = new CspParameters(1);
            cspParams.KeyContainerName = containerName;
            cspParams.Flags = CspProviderFlags.UseDefaultKeyContainer;
            cspParams.ProviderName = "Microsoft Strong Cryptographic Provider";

            _rsa = new RSACryptoServiceProvider(cspParams);
        }

        /// <summary>
        /// Returns key followed by IV. With Rijndael's default 32-byte key and 16-byte IV, bytes
        /// 0-31 are the key and 32-47 the IV.
        /// </summary>
        private byte[] addingKeyInformations(byte[] key, byte[] IV)
        {
            int length = key.Length + IV.Length;
            byte[] toEncrypt = new byte[length];
            int a = 0;
            for (; a < key.Length; a++)
            {
                toEncrypt[a] = key[a];
            }
            int b = 0;
            while (b < IV.Length)
            {
                toEncrypt[a] = IV[b];
                ++b; ++a;
            }
            return toEncrypt;
        }

    }
}
