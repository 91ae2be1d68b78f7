using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Melleren.Framework
{
    /// <summary>
    /// Reads and writes the data of a DataSet as encrypted XML, keyed by a user name and a serial
    /// (the program's permission files). Only the same user and serial read back what was
    /// written; any other pair, or a changed file, throws a CryptographicException.
    /// </summary>
    /// <remarks>
    /// The scheme is this program's own: from user and serial (joined by a line feed) and a
    /// random 16-byte salt, PBKDF2 (HMAC-SHA1, 10000 rounds) derives 64 bytes, the first 32 an
    /// AES-256 key, the last 32 an HMAC-SHA256 key. The data is the DataSet's XML without its
    /// schema, in UTF-8, encrypted with AES-CBC (PKCS7 padding) under a random IV. Layout:
    /// "MXE1", salt (16), IV (16), cipher text, HMAC-SHA256 (32) over everything before it.
    /// </remarks>
    public class XmlEncryptor
    {
        private static readonly byte[] Magic = Encoding.ASCII.GetBytes("MXE1");
        private const int SaltLength = 16;
        private const int IvLength = 16;
        private const int MacLength = 32;
        private const int Iterations = 10000;

        private readonly string _user;
        private readonly string _serial;

        public XmlEncryptor(string user, string serial)
        {
            _user = user ?? string.Empty;
            _serial = serial ?? string.Empty;
        }

        public void WriteEncryptedXml(DataSet data, string fileName)
        {
            File.WriteAllBytes(fileName, Encrypt(data));
        }

        public void ReadEncryptedXml(DataSet data, string fileName)
        {
            ReadEncryptedXml(data, File.ReadAllBytes(fileName));
        }

        public void ReadEncryptedXml(DataSet data, byte[] encrypted)
        {
            using (MemoryStream xml = new MemoryStream(Decrypt(encrypted)))
            {
                data.ReadXml(xml);
            }
        }

        private byte[] Encrypt(DataSet data)
        {
            byte[] plain;
            using (MemoryStream xml = new MemoryStream())
            {
                data.WriteXml(xml, XmlWriteMode.IgnoreSchema);
                plain = xml.ToArray();
            }

            byte[] salt = new byte[SaltLength];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
            byte[] encKey, macKey;
            DeriveKeys(salt, out encKey, out macKey);

            using (MemoryStream result = new MemoryStream())
            using (Aes aes = Aes.Create())
            {
                aes.Key = encKey;
                aes.GenerateIV();
                result.Write(Magic, 0, Magic.Length);
                result.Write(salt, 0, salt.Length);
                result.Write(aes.IV, 0, aes.IV.Length);
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    result.Write(cipher, 0, cipher.Length);
                }
                byte[] mac = ComputeMac(macKey, result.GetBuffer(), (int)result.Length);
                result.Write(mac, 0, mac.Length);
                return result.ToArray();
            }
        }

        private byte[] Decrypt(byte[] encrypted)
        {
            int headerLength = Magic.Length + SaltLength + IvLength;
            if (encrypted == null || encrypted.Length < headerLength + MacLength)
                throw new CryptographicException("Die verschlüsselten Daten sind unvollständig.");
            for (int i = 0; i < Magic.Length; i++)
            {
                if (encrypted[i] != Magic[i])
                    throw new CryptographicException("Die Daten haben nicht das erwartete Format.");
            }

            byte[] salt = new byte[SaltLength];
            Buffer.BlockCopy(encrypted, Magic.Length, salt, 0, SaltLength);
            byte[] encKey, macKey;
            DeriveKeys(salt, out encKey, out macKey);

            int macOffset = encrypted.Length - MacLength;
            byte[] mac = ComputeMac(macKey, encrypted, macOffset);
            int diff = 0;
            for (int i = 0; i < MacLength; i++)
                diff |= mac[i] ^ encrypted[macOffset + i];
            if (diff != 0)
                throw new CryptographicException("Die Daten können mit diesem Benutzer und dieser Seriennummer nicht gelesen werden.");

            using (Aes aes = Aes.Create())
            {
                byte[] iv = new byte[IvLength];
                Buffer.BlockCopy(encrypted, Magic.Length + SaltLength, iv, 0, IvLength);
                aes.Key = encKey;
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return decryptor.TransformFinalBlock(encrypted, headerLength, macOffset - headerLength);
                }
            }
        }

        private void DeriveKeys(byte[] salt, out byte[] encKey, out byte[] macKey)
        {
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(_user + "\n" + _serial), salt, Iterations))
            {
                encKey = kdf.GetBytes(32);
                macKey = kdf.GetBytes(32);
            }
        }

        private static byte[] ComputeMac(byte[] key, byte[] data, int count)
        {
            using (HMACSHA256 hmac = new HMACSHA256(key))
            {
                return hmac.ComputeHash(data, 0, count);
            }
        }
    }
}
