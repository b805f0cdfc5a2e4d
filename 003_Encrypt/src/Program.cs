/*
 * Runs one AES object through a string round trip, printing the ciphertext and then the recovered
 * text or a failure message, and then encrypts a file and decrypts it into a third file.
 */
using System;
using BirtusEngine.Encryption;

namespace Encrypt {
    class Program {
        static void Main(string[] args) {
            AES objAES = new AES("ourpassphrase", "oursaltvalue", BirtusEngine.Encryption.HashFunction.SHA1, 2, "2hs@3TY9F4fz5%tv", BirtusEngine.Encryption.KeySize.Size128);

            string sEncryptedText = objAES.StringEncrypt("Test of Encryption");
            Console.WriteLine("Encrypted Text: " + sEncryptedText);
            string sDecryptedText = "";
            // Success comes back as the return value and the plaintext comes back through the ref
            // argument, which is why sDecryptedText must be assigned first.
            bool blnResults = objAES.StringDecrypt(sEncryptedText, ref sDecryptedText);
            if (blnResults) {
                Console.WriteLine("Decrypted Text: " + sDecryptedText);
            } else {
                Console.WriteLine("Decryption failed");
            }

            blnResults = objAES.FileEncrypt("FileToEncrypt.txt", "", "FileEncrypted.txt", "", true);
            // Reads the file that the previous call wrote.
            blnResults = objAES.FileDecrypt("FileEncrypted.txt", "", "FileDecrypted.txt", "", true);
        }
    }
}
