using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Windows4FendaToFileRepair.Helper
{
    public enum AesEncryptType
    {
        AES
    }

    /// <summary>
    /// AES (CBC, PKCS7) over bytes, Base64 strings and files.
    /// </summary>
    public static class AesHelper
    {
        public static byte[] Encrypt(byte[] data, byte[] key, byte[] iv, AesEncryptType type)
        {
            using var aes = Create(key);
            return aes.EncryptCbc(data, iv);
        }

        public static string Encrypt(string plainText, byte[] key, byte[] iv, AesEncryptType type)
        {
            return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(plainText), key, iv, type));
        }

        public static string Decrypt(string cipherText, byte[] key, byte[] iv, AesEncryptType type)
        {
            using var aes = Create(key);
            return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipherText), iv));
        }

        public static void EncryptFile(string inputFile, string outFile, byte[] key, byte[] iv, AesEncryptType type)
        {
            TransformFile(inputFile, outFile, key, iv, true);
        }

        public static void DecryptFile(string inputFile, string outFile, byte[] key, byte[] iv, AesEncryptType type)
        {
            TransformFile(inputFile, outFile, key, iv, false);
        }

        private static Aes Create(byte[] key)
        {
            var aes = Aes.Create();
            aes.Key = key;
            return aes;
        }

        // Writes outFile.tmp first and moves it into place when done.
        private static void TransformFile(string inputFile, string outFile, byte[] key, byte[] iv, bool encrypt)
        {
            using (var aes = Create(key))
            using (var input = File.OpenRead(inputFile))
            using (var output = new CryptoStream(File.Create(outFile + ".tmp"), encrypt ? aes.CreateEncryptor(key, iv) : aes.CreateDecryptor(key, iv), CryptoStreamMode.Write))
            {
                input.CopyTo(output);
            }
            File.Move(outFile + ".tmp", outFile, true);
        }
    }
}
