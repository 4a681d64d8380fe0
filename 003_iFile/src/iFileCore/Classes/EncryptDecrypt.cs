/*
 * Encrypts and decrypts with Triple DES, either on byte arrays with a given key and IV or on
 * strings. The string overloads encode text as UTF-16, derive a 24-byte key and an 8-byte IV from
 * a built-in password and a fixed salt, call the byte overloads, and carry the ciphertext as
 * Base64. The password can be extended by a caller pass, and decrypting needs the same pass that
 * was used to encrypt.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Reflection;

namespace iFile.iFileCore.Classes
{
    public class EncryptDecrypt
    {
        public static Byte[] Encrypt(Byte[] clearData, Byte[] Key, Byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            TripleDES alg = TripleDES.Create();
            alg.Key = Key;
            alg.IV = IV;
            // Close flushes the final padded block into ms, so ToArray must come after it. With
            // the default PKCS7 padding, 6 plaintext bytes become 8 cipher bytes and 8 become 16.
            CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            cs.Close();
            Byte[] encryptedData = ms.ToArray();

            return encryptedData;
        }


        public static string Encrypt(string clearText)
        {
            if (clearText == "" || clearText == null)
                return "";
            Byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
            // The second GetBytes continues the derived stream, so the key is bytes 0–23 and the
            // IV bytes 24–31; Decrypt must ask for them in the same order. "abc" gives 6 UTF-16
            // bytes, which pad to one 8-byte block and encode to 12 Base64 characters.
            Byte[] encryptedData = Encrypt(clearBytes, pdb.GetBytes(24), pdb.GetBytes(8));

            return Convert.ToBase64String(encryptedData);
        }

        public static string Encrypt(string clearText, string pass)
        {
            if ((clearText == "") || (clearText == null))
                return "";
            Byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);
            // Appending pass to the built-in password changes both the derived key and the IV.
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(password + pass, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
            Byte[] encryptedData = Encrypt(clearBytes, pdb.GetBytes(24), pdb.GetBytes(8));

            return Convert.ToBase64String(encryptedData);
        }

        public static Byte[] Decrypt(Byte[] cipherData, Byte[] Key, Byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            TripleDES alg = TripleDES.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(cipherData, 0, cipherData.Length);
            cs.Close();
            Byte[] decryptedData = ms.ToArray();
            return decryptedData;
        }

        public static string Decrypt(string cipherText)
        {
            if (cipherText == "")
                return "";
            Byte[] cipherBytes = Convert.FromBase64String(cipherText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
            Byte[] decryptedData = Decrypt(cipherBytes, pdb.GetBytes(24), pdb.GetBytes(8));

            return Encoding.Unicode.GetString(decryptedData);
        }

        public static string Decrypt(string cipherText, string pass)
        {
            if (cipherText == "")
                return "";
            Byte[] cipherBytes = Convert.FromBase64String(cipherText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(password + pass, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
            Byte[] decryptedData = Decrypt(cipherBytes, pdb.GetBytes(24), pdb.GetBytes(8));

            return Encoding.Unicode.GetString(decryptedData);
        }

        /// <summary>
        /// Static initializers run in textual order on first use of the class. The assembly folder
        /// comes from its code base URI with the file: prefix removed, then the key file under it
        /// is read. If that read fails, every member throws a TypeInitializationException.
        /// </summary>
        private static string filePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).Replace(@"file:\", "").Replace("file:", "");
        private static string KeyPath = filePath+ @"\iFile\Conf\Excel.txt";
        private static string keyString = System.IO.File.ReadAllText(KeyPath);
        private static string password = "PASSWORD_PLACEHOLDER";

    }
}
