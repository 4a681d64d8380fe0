using System;
using System.Security.Cryptography;
using System.Text;
using CoreEncryptDecrypt = iFile.iFileCore.Classes.EncryptDecrypt;

namespace iFile.Classes
{
    /// <summary>
    /// Encryption of the older layer: the string forms are those of
    /// iFile.iFileCore.Classes.EncryptDecrypt; the byte form encrypts a file's bytes with a key
    /// text (the instance generation key).
    /// </summary>
    public class EncryptDecrypt
    {
        public static string Encrypt(string clearText)
        {
            return CoreEncryptDecrypt.Encrypt(clearText);
        }

        public static string Decrypt(string cipherText)
        {
            return CoreEncryptDecrypt.Decrypt(cipherText);
        }

        /// <summary>
        /// Triple-DES encryption of the bytes with key and IV derived from the key text.
        /// </summary>
        public static Byte[] Encrypt(Byte[] clearData, string pass)
        {
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(pass, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
            return CoreEncryptDecrypt.Encrypt(clearData, pdb.GetBytes(24), pdb.GetBytes(8));
        }
    }
}
