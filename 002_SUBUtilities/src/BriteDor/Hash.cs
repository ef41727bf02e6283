/*
 * Computes a hash of a UTF-8 encoded string or of a file's bytes with the algorithm picked by
 * HashType, and returns it as Base64 or as text built by StringTools.byteArrayToString. Both
 * public methods get a new algorithm object from getHashAlgorithm and store it in the shared hash
 * field. Each disposes that object right after ComputeHash.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.IO;

namespace BriteDor
{
    class Hash
    {
        public enum HashType
        {
            MD5,
            SHA1,
            SHA256,
            SHA384,
            SHA512
        }

        /// <summary>
        /// Reassigned at the start of each hashing call, so it holds whichever algorithm object was
        /// created last.
        /// </summary>
        HashAlgorithm hash;

        public Hash(){

		}

        public string getHashValue(string value,HashType hashType, Boolean returnAsBase64){

            hash = getHashAlgorithm(hashType);

		    UTF8Encoding encoder= new UTF8Encoding();

		    byte[] hashValue = hash.ComputeHash(encoder.GetBytes(value));
		    hash.Dispose();

		    if(returnAsBase64){
                return Convert.ToBase64String(hashValue);
		    } else {
			    return StringTools.byteArrayToString(hashValue);
		    }

		}

		public string getHashValueFromFile(string file, HashType hashType, Boolean returnAsBase64){

			// When the file is missing, the caller gets String.Empty rather than an exception.
			if(File.Exists(file)){

				hash=getHashAlgorithm(hashType);

				using (FileStream stream = getFilestream(file)){

                    byte[] hashValue = hash.ComputeHash(stream);
                    hash.Dispose();

					if(returnAsBase64){
                        return Convert.ToBase64String(hashValue);
					} else {
						return StringTools.byteArrayToString(hashValue);
					}

				}

			} else {
				return String.Empty;
			}

		} 

		private FileStream getFilestream(string file){
			
			try{
				if(File.Exists(file)){
                    FileStream fstream = new FileStream(file, FileMode.Open, FileAccess.Read);
					return fstream;
				} else {
                    throw new FileNotFoundException("File not found!", file);
				}
			} catch(Exception e){
				// Any failure to open the file surfaces as a plain Exception, with the original,
				// such as the FileNotFoundException above, as its InnerException.
				throw new Exception("Error by creating a Filestream",e);
			}

		}

        private HashAlgorithm getHashAlgorithm(HashType hashType)
        {
            switch (hashType)
            {
                case HashType.MD5:
                    return new MD5CryptoServiceProvider();
                case HashType.SHA1:
                    return new SHA1Managed();
                case HashType.SHA256:
                    return new SHA256Managed();
                case HashType.SHA384:
                    return new SHA384Managed();
                case HashType.SHA512:
                    return new SHA512Managed();
                // A value outside the enum, such as (HashType)7, falls back to SHA-512.
                default:
                    return new SHA512Managed();
            }
        }
    }
}
