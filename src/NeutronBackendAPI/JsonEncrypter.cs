using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace NeutronBackendAPI
{
    /// <summary>
    /// Encrypts the json sent to and read from the server (RSA, XML keys) and the credentials kept in PlayerPrefs (AES)
    /// </summary>
    public static class JsonEncrypter
    {
        // Fixed key of the PlayerPrefs strings.
        static readonly byte[] playerPrefsKey = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("NeutronBackend.PlayerPrefs.Key"));

        /// <summary>
        /// Encrypts the json with the public key, in chunks that fit the key, and returns them in Base64
        /// </summary>
        public static string EncryptJson(string json, string publicXml)
        {
            using (RSA rsa = RSA.Create())
            {
                rsa.FromXmlString(publicXml);
                byte[] data = Encoding.UTF8.GetBytes(json);
                int chunk = rsa.KeySize / 8 - 11;
                MemoryStream output = new MemoryStream();

                for (int i = 0; i < data.Length; i += chunk)
                {
                    byte[] block = rsa.Encrypt(data.Skip(i).Take(chunk).ToArray(), RSAEncryptionPadding.Pkcs1);
                    output.Write(block, 0, block.Length);
                }

                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>
        /// Decrypts json made by EncryptJson with the private key
        /// </summary>
        public static string DecryptJson(string json, string privateXml)
        {
            using (RSA rsa = RSA.Create())
            {
                rsa.FromXmlString(privateXml);
                byte[] data = Convert.FromBase64String(json);
                int block = rsa.KeySize / 8;
                MemoryStream output = new MemoryStream();

                for (int i = 0; i < data.Length; i += block)
                {
                    byte[] chunk = rsa.Decrypt(data.Skip(i).Take(block).ToArray(), RSAEncryptionPadding.Pkcs1);
                    output.Write(chunk, 0, chunk.Length);
                }

                return Encoding.UTF8.GetString(output.ToArray());
            }
        }

        /// <summary>
        /// Encrypts a string to be stored in PlayerPrefs (Base64 of the IV and the cipher text)
        /// </summary>
        public static string EncryptPlayerPrefsString(string value)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = playerPrefsKey;
                byte[] plain = Encoding.UTF8.GetBytes(value);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
            }
        }

        /// <summary>
        /// Decrypts a string made by EncryptPlayerPrefsString
        /// </summary>
        public static string DecryptPlayerPrefsString(string value)
        {
            byte[] stored = Convert.FromBase64String(value);
            using (Aes aes = Aes.Create())
            {
                byte[] plain = aes.CreateDecryptor(playerPrefsKey, stored.Take(16).ToArray()).TransformFinalBlock(stored, 16, stored.Length - 16);
                return Encoding.UTF8.GetString(plain);
            }
        }
    }
}
