/*
 * Encrypts and decrypts strings and files with AES in CBC mode. The key is derived once in the
 * constructor, and the IV is kept fixed from then on. Every public method goes through Transform.
 * String decryption and both file methods report failure as false, while StringEncrypt lets
 * exceptions through.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BirtusEngine.Encryption
{
    /// <summary>
    /// The member's name is passed as a HashAlgorithmName, so it must match a known algorithm name.
    /// </summary>
    public enum HashFunction { SHA1 }

    /// <summary>
    /// The value is in bits, and the constructor divides it by 8 to get the key length.
    /// </summary>
    public enum KeySize { Size128 = 128 }

    /// <summary>
    /// AES-CBC with a key derived by PBKDF2 from the passphrase and salt.
    /// </summary>
    public class AES
    {
        private byte[] mobjKey;
        private byte[] mobjInitVector;

        public AES(string pstrPassphrase, string pstrSalt, HashFunction pobjHashFunction, int pintIterations, string pstrInitVector, KeySize pobjKeySize)
        {
            // For example, Size128 gives 128 / 8 = 16 bytes, which means AES-128.
            mobjKey = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(pstrPassphrase), Encoding.UTF8.GetBytes(pstrSalt),
                pintIterations, new HashAlgorithmName(pobjHashFunction.ToString()), (int)pobjKeySize / 8);
            // The same IV is used for every call, so the same text and key always give the same
            // cipher. Its UTF-8 bytes must number 16, or the CBC calls throw.
            mobjInitVector = Encoding.UTF8.GetBytes(pstrInitVector);
        }

        /// <summary>
        /// Returns the cipher as Base64 text.
        /// </summary>
        public string StringEncrypt(string pstrText)
        {
            // EncryptCbc applies PKCS7 padding by default, so the output length is the input
            // length rounded up to the next multiple of 16.
            return Convert.ToBase64String(Transform(Encoding.UTF8.GetBytes(pstrText), true));
        }

        public bool StringDecrypt(string pstrText, ref string pstrResult)
        {
            try
            {
                // Both a Base64 format error and a padding error end up in the catch below.
                pstrResult = Encoding.UTF8.GetString(Transform(Convert.FromBase64String(pstrText), false));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool FileEncrypt(string pstrSourceFile, string pstrSourceFolder, string pstrTargetFile, string pstrTargetFolder, bool pblnOverwrite)
        {
            return FileTransform(pstrSourceFile, pstrSourceFolder, pstrTargetFile, pstrTargetFolder, pblnOverwrite, true);
        }

        public bool FileDecrypt(string pstrSourceFile, string pstrSourceFolder, string pstrTargetFile, string pstrTargetFolder, bool pblnOverwrite)
        {
            return FileTransform(pstrSourceFile, pstrSourceFolder, pstrTargetFile, pstrTargetFolder, pblnOverwrite, false);
        }

        /// <summary>
        /// Writes the target unless it exists and may not be replaced; false when it is not written.
        /// </summary>
        private bool FileTransform(string pstrSourceFile, string pstrSourceFolder, string pstrTargetFile, string pstrTargetFolder, bool pblnOverwrite, bool pblnEncrypt)
        {
            string lstrTarget = Path.Combine(pstrTargetFolder, pstrTargetFile);
            // This check comes before the source is read, so an existing target that may not be
            // replaced stays untouched.
            if (File.Exists(lstrTarget) && !pblnOverwrite)
                return false;
            try
            {
                // The whole source is held in memory. A missing source or an unwritable target
                // lands in the catch and returns false.
                File.WriteAllBytes(lstrTarget, Transform(File.ReadAllBytes(Path.Combine(pstrSourceFolder, pstrSourceFile)), pblnEncrypt));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private byte[] Transform(byte[] pobjData, bool pblnEncrypt)
        {
            // A new Aes object is made for each call, so an instance holds only its key and IV
            // between calls.
            using (Aes lobjAes = Aes.Create())
            {
                lobjAes.Key = mobjKey;
                return pblnEncrypt ? lobjAes.EncryptCbc(pobjData, mobjInitVector) : lobjAes.DecryptCbc(pobjData, mobjInitVector);
            }
        }
    }
}
