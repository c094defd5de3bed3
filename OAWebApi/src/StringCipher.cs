/*
 * Encrypts and decrypts strings with AES, using the UTF-8 bytes of the static key and a 16-byte IV
 * of zeros, and exchanges Base64 text. DecryptString can only reverse output made while key held
 * the same value.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace OAWebAPI
{
    public class StringCipher
    {
        /// <summary>
        /// Its UTF-8 byte count sets the AES key size: 32 bytes select AES-256, and a count other
        /// than 16, 24 or 32 makes the Key setter throw.
        /// </summary>
        public static string key = "REPLACE_WITH_32_CHARACTER_KEY___"; // Must be 32 chars


        public static string EncryptString( string  plainText )
        {
            var iv = new byte[16];
            byte[] array;

            using (var aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                aes.IV = iv;

                var encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (var memoryStream = new MemoryStream())
                {
                    using (var cryptoStream = new CryptoStream((Stream)memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        using (var streamWriter = new StreamWriter((Stream)cryptoStream))
                        {
                            streamWriter.Write(plainText);
                        }

                        
                        // Read only after the writer's using block, whose disposal closes the
                        // CryptoStream and writes the final padded block; ToArray still works on
                        // the closed MemoryStream.
                        array = memoryStream.ToArray();
                    }
                }
                return Convert.ToBase64String(array);

            }
        }

        public static string DecryptString(string cipherText)
        {
            var iv = new byte[16];
            var buffer = Convert.FromBase64String(cipherText);

            using (var aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                aes.IV = iv;
                var decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                using (var memoryStream = new MemoryStream(buffer))
                {
                    using (var cryptoStream = new CryptoStream((Stream)memoryStream, decryptor, CryptoStreamMode.Read))
                    {
                        using (var streamReader = new StreamReader((Stream)cryptoStream))
                        {
                            // A wrong key or damaged data surfaces as a CryptographicException
                            // while reading.
                            return streamReader.ReadToEnd();
                        }
                    }
                }
            }
        }
    }
}
