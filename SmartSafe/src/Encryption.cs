/*
 * Wraps one AES instance with key and IV fixed by the constructor, encrypting or decrypting whole
 * byte arrays or UTF-8 strings in one TransformFinalBlock call; MatchKey compares a candidate key
 * with the held one byte by byte.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SmartSafe
{
    public class Encryption
    {
        private Aes aes = Aes.Create();

        public Encryption(byte[] key, byte[] iv)
        {
            aes.Key = key;
            aes.IV = iv;
        }

        /// <summary>
        /// MD5 yields 16 bytes, a valid 128-bit AES key.
        /// </summary>
        public static byte[] MakeKey(string password)
        {
            return MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(password));
        }

        public bool MatchKey(byte[] key)
        {
            return key.SequenceEqual(aes.Key);
        }

        public byte[] Encrypt(byte[] data)
        {
            return aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
        }

        public byte[] Encrypt(string data)
        {
            return Encrypt(Encoding.UTF8.GetBytes(data));
        }

        public byte[] DecryptToByteArray(byte[] data)
        {
            try
            {
                return aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length);
            }
            catch (CryptographicException)
            {
                // Any decryption failure, such as bad padding from a wrong key, is reported as a
                // wrong password.
                throw new WrongPasswordException();
            }
        }

        public string Decrypt(byte[] data)
        {
            return Encoding.UTF8.GetString(DecryptToByteArray(data));
        }
    }
}
