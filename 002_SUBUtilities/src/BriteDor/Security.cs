/*
 * Converts between plain strings and SecureString. SecureStringToString copies the contents into
 * an unmanaged BSTR and reads it back as a managed string. Its finally block zeroes and frees the
 * BSTR even when reading throws.
 */
using System;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Security;

namespace BriteDor
{
    class Security
       
    {
        public static string SecureStringToString(SecureString password)
        {
            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                unmanagedString = Marshal.SecureStringToBSTR(password);
                return Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                if (unmanagedString != IntPtr.Zero)
                {
                    Marshal.ZeroFreeBSTR(unmanagedString);
                }
            }
        }
        public static SecureString writeInSecureString(string value)
        {
            SecureString sec = new SecureString();
            // A null or empty value yields an empty SecureString instead of throwing.
            if(value != null && value.Length >0 ){
                for(int i = 0; i < value.Length; i++){
                    sec.AppendChar(value[i]);
                }
            }
            return sec;           
        }
    }
}
