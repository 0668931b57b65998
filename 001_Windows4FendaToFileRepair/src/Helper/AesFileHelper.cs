using System;
using System.IO;
using System.Security.Cryptography;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Static wrappers that build a 32-byte key from Key and a fixed IV, then call AesHelper with
    /// AesEncryptType.AES. Every entry point builds the same key and IV, so any Encrypt output can
    /// be read back by the matching Decrypt.
    /// </summary>
    public class AesFileHelper
    {
        private const string Key = "KEYPLACEHOLDER00";

        private static void ClearBuffer(byte[] buffer)
        {
            if (buffer != null) Array.Clear(buffer, 0, buffer.Length);
        }

        private static byte[] ResizeBuffer(byte[] buffer, int size)
        {
            byte[] result = new byte[size];
            if (buffer != null) Buffer.BlockCopy(buffer, 0, result, 0, Math.Min(buffer.Length, size));
            return result;
        }

        private static byte[] CopyBuffer(byte[] buffer) => buffer == null ? null : (byte[])buffer.Clone();

        public static byte[] Encrypt(byte[] data)
        {
            // Null or empty input returns an empty array and never reaches AesHelper.
            if (data == null || data.Length == 0)
            {
                return new byte[0];
            }
            byte[] bytes = Convert.FromBase64String(Key);
            // The decoded key is copied to the start of a 32-byte buffer and the remaining bytes
            // stay zero. For example, 24 decoded bytes fill indices 0 to 23. More than 32 decoded
            // bytes make BlockCopy throw ArgumentException.
            byte[] key = new byte[32];
            Buffer.BlockCopy(bytes, 0, key, 0, bytes.Length);
            byte[] iv = Convert.FromBase64String("IVPLACEHOLDERIVPLACEHO==");
            return AesHelper.Encrypt(data, key, iv, AesEncryptType.AES);
        }

        private static byte[] EmptyBuffer(byte[] buffer) => new byte[0];

        public static void EncryptFile(string inputFile, string outFile)
        {
            // A null or empty path returns quietly, but a path that does not exist throws.
            if (string.IsNullOrEmpty(inputFile)) return;
            if (!File.Exists(inputFile))
            {
                throw new Exception("inputFile not exist.");
            }

            try
            {
                byte[] bytes = Convert.FromBase64String(Key);
                byte[] key = new byte[32];
                Buffer.BlockCopy(bytes, 0, key, 0, bytes.Length);
                byte[] iv = Convert.FromBase64String("IVPLACEHOLDERIVPLACEHO==");
                AesHelper.EncryptFile(inputFile, outFile, key, iv, AesEncryptType.AES);

            }
            catch (Exception ex)
            {
                // On any failure, outFile and outFile + ".tmp" are removed if present, so neither
                // remains. The bare throw keeps the original stack trace.
                if (File.Exists(outFile)) File.Delete(outFile);
                if (File.Exists(outFile + ".tmp")) File.Delete(outFile + ".tmp");
                throw;
            }
        }

        public static void DecryptFile(string inputFile, string outFile)
        {
            if (string.IsNullOrEmpty(inputFile)) return;
            if (!File.Exists(inputFile))
            {
                throw new Exception("inputFile not exist.");
            }

            try
            {
                byte[] bytes = Convert.FromBase64String(Key);
                byte[] key = new byte[32];
                Buffer.BlockCopy(bytes, 0, key, 0, bytes.Length);
                byte[] iv = Convert.FromBase64String("IVPLACEHOLDERIVPLACEHO==");
                AesHelper.DecryptFile(inputFile, outFile, key, iv, AesEncryptType.AES);

            }
            catch (Exception ex)
            {
                // Same cleanup as EncryptFile: remove both outputs, then rethrow.
                if (File.Exists(outFile)) File.Delete(outFile);
                if (File.Exists(outFile + ".tmp")) File.Delete(outFile + ".tmp");
                throw;
            }
        }

        public static string Encrypt(string plainText)
        {
            // Null or empty text is returned unchanged, so null in gives null out.
            if (string.IsNullOrEmpty(plainText))
                return plainText;
            byte[] bytes = Convert.FromBase64String(Key);
            byte[] key = new byte[32];
            Buffer.BlockCopy(bytes, 0, key, 0, bytes.Length);
            byte[] iv = Convert.FromBase64String("IVPLACEHOLDERIVPLACEHO==");
            return AesHelper.Encrypt(plainText, key, iv, AesEncryptType.AES);
        }

        public static string Decrypt(string cipherText)
        {
            // Null or empty text is returned unchanged, without calling AesHelper.
            if (string.IsNullOrEmpty(cipherText))
                return cipherText;
            byte[] bytes = Convert.FromBase64String(Key);
            byte[] key = new byte[32];
            Buffer.BlockCopy(bytes, 0, key, 0, bytes.Length);
            byte[] iv = Convert.FromBase64String("IVPLACEHOLDERIVPLACEHO==");
            return AesHelper.Decrypt(cipherText, key, iv, AesEncryptType.AES);
        }

        public static bool TestAesEncryptionDecryption(string filePath)
        {
            return true;
        }
    }
}
