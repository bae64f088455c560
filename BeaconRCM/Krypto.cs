using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace BeaconRCM
{
    /// <summary>
    /// Krypto Ryptto!
    /// </summary>
    public class Krypto
    {
        public static string sIV = "1234567890123456";
        public static string sKey = "12345678901234561234567890123456";

        private Krypto()
        {
            ;
        }

        private static void DefaultKey(ref string initializationvector, ref string key)
        {
            if (string.IsNullOrEmpty(initializationvector))
            {
                initializationvector = sIV;
            }
            if (string.IsNullOrEmpty(key))
            {
                key = sKey;
            }
        }

        public static string EncryptQueryAsText(string query)
        {
            return EncryptText(query, sIV, sKey);
        }

        public static string EncryptQueryAsText(string query, string initializationvector, string key)
        {
            return EncryptText(query, initializationvector, key);
        }

        public static string EncryptText(string sQuery, string initializationvector, string key)
        {
            DefaultKey(ref initializationvector, ref key);

            ASCIIEncoding ascii = new ASCIIEncoding();
            byte[] plainbytes;
            byte[] iv = ascii.GetBytes(initializationvector);
            byte[] k = ascii.GetBytes(key);
            byte[] sbytes = ascii.GetBytes(sQuery);
            RijndaelManaged rjndl = new RijndaelManaged();
            rjndl.BlockSize = nBlockSize;
            rjndl.Key = k;
            rjndl.IV = iv;

            MemoryStream mStream = new MemoryStream();// create a memorystream as a buffer for the cryptostream
            CryptoStream encStream = new CryptoStream(mStream, rjndl.CreateEncryptor(rjndl.Key, rjndl.IV), CryptoStreamMode.Write);// send the encrypted output to the memory stream

            encStream.Write(sbytes, 0, sbytes.Length);// encrypt
            encStream.FlushFinalBlock();
            plainbytes = mStream.ToArray();

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < plainbytes.Length; i++)
            {
                sb.Append(plainbytes[i].ToString("X2"));// convert it back to a string of hex bytes (text)
            }

            return sb.ToString();
        }

        public static int HexTextToInt(byte byteHexAscii)
        {
            if (byteHexAscii < 65)// 65 has the ascii code for 'A'
            {
                return byteHexAscii - 48;// 48 has 'zero'
            }
            else
            {
                return 10 + byteHexAscii - 65; // shift by 10, because 'A' starts at 10 and add the difference between the 'A' and the input byte.
            }
        }

        /// <summary>
        /// Decrypts the text using the default initialization vector and key.
        /// </summary>
        /// <param name="text">text. Should not be null</param>
        /// <returns>The decrypted text. Will return the encrypted text if there is an error which usually means it is not encrypted.</returns>
        public static string DecryptText(string text)
        {
            return DecryptText(text, null, null);
        }

        public static string DecryptText(string sEncrypted, string initializationvector, string key)
        {
            bool error = false;
            DefaultKey(ref initializationvector, ref key);
            try
            {
                ASCIIEncoding ascii = new ASCIIEncoding();
                byte[] sbytes = new byte[sEncrypted.Length / 2];
                byte[] plainbytes = new byte[sbytes.Length];// decrypted bytes, any unused bytes stay zero and are removed from the result
                byte[] encbytes = ascii.GetBytes(sEncrypted);
                byte[] iv = ascii.GetBytes(initializationvector);
                byte[] k = ascii.GetBytes(key);
                RijndaelManaged rjndl = new RijndaelManaged();

                //convert the string of ascii hex digits into a series of bytes, each pair represented by one byte.
                //so a string like "10" becomes converted to {16} and "13DF" = {19, 223}
                for (int i = 0; i < sEncrypted.Length; i += 2)
                {
                    sbytes[i / 2] = (byte)((HexTextToInt(encbytes[i]) * 16) + (HexTextToInt(encbytes[i + 1])));// each pair of ascii text is converted into one byte, so the result is half the size of the input.
                }
                rjndl.BlockSize = nBlockSize;
                rjndl.Key = k;
                rjndl.IV = iv;

                MemoryStream mStream = new MemoryStream(sbytes);
                CryptoStream decStream = new CryptoStream(mStream, rjndl.CreateDecryptor(rjndl.Key, rjndl.IV), CryptoStreamMode.Read);

                decStream.Read(plainbytes, 0, plainbytes.Length);// the length of the string decrypted;
                string te = ascii.GetString(plainbytes);// conver the result back into a string
                return te.Replace("\0", "");
            }
            catch
            {
                error = true;
            }
            if (error)
            {
                return sEncrypted;
            }
            return sEncrypted;
        }

        public static string DecryptFile(string path, string initializationvector, string key)
        {
            return DecryptFile(path, null, initializationvector, key);
        }

        public static string DecryptFile(string path, System.Text.Encoding encoding, string initializationvector, string key)
        {
            if (string.IsNullOrEmpty(path) || !System.IO.File.Exists(path))
            {
                return null;
            }
            string te = "";
            if (encoding == null)
            {
                te = File.ReadAllText(path);
            }
            else
            {
                te = File.ReadAllText(path, encoding);
            }
            string result = DecryptText(te, initializationvector, key);
            return result;
        }

        public static void EncryptToFile(string text, string path, string initializationvector, string key)
        {
            EncryptToFile(text, path, null, initializationvector, key);
        }

        public static void EncryptToFile(string text, string path, System.Text.Encoding encoding, string initializationvector, string key)
        {
            string encrypted = EncryptText(text, initializationvector, key);
            if (encoding == null)
            {
                File.WriteAllText(path, encrypted);
            }
            else
            {
                File.WriteAllText(path, encrypted, encoding);
            }

        }

        /// <summary>
        /// how many bits are in each block for Rijndael.
        /// </summary>
        public const int nBlockSize = 128;

        /// <summary>
        /// the size of the Key used for Rijndael
        /// </summary>
        public const int nKeySize = 256;

    }
}
