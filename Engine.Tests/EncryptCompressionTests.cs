/*
 * These tests run the Encrypt and Compression programs in temp folders and check the files they
 * produce. They also check that AES and Files.Zip return false on bad input instead of throwing.
 */
using System.IO;
using BirtusEngine;
using BirtusEngine.Encryption;
using Xunit;

namespace Engine.Tests
{
    public class EncryptCompressionTests
    {
        [Fact]
        public void EncryptProgramRoundTripsTextAndFile()
        {
            string lstrFolder = ProgramRun.Folder();
            // Seeds the source file. The program must then write FileEncrypted.txt without this
            // text and FileDecrypted.txt equal to it.
            File.WriteAllText(Path.Combine(lstrFolder, "FileToEncrypt.txt"), "Plain text to encrypt");

            string lstrOutput = new ProgramRun("Encrypt", lstrFolder).Exit();

            Assert.Contains("Decrypted Text: Test of Encryption", lstrOutput);
            Assert.DoesNotContain("Plain text", File.ReadAllText(Path.Combine(lstrFolder, "FileEncrypted.txt")));
            Assert.Equal("Plain text to encrypt", File.ReadAllText(Path.Combine(lstrFolder, "FileDecrypted.txt")));
        }

        [Fact]
        public void NonCipherAndKeptTargetReturnFalse()
        {
            // KeySize.Size128 gives a 16-byte key. The IV text must come to 16 UTF-8 bytes, the
            // AES block size.
            AES lobjAES = new AES("ourpassphrase", "oursaltvalue", HashFunction.SHA1, 2, "2hs@3TY9F4fz5%tv", KeySize.Size128);
            string lstrResult = "";
            // This is Base64 that does not decrypt under this key, so DecryptCbc throws, the
            // method returns false, and lstrResult is left as it was.
            Assert.False(lobjAES.StringDecrypt("bm8gY2lwaGVyIGF0IGFsbA==", ref lstrResult));

            string lstrFolder = ProgramRun.Folder();
            File.WriteAllText(Path.Combine(lstrFolder, "source.txt"), "source");
            File.WriteAllText(Path.Combine(lstrFolder, "target.txt"), "kept");
            // The target exists and overwriting is off, so FileTransform returns false before it
            // reads the source.
            Assert.False(lobjAES.FileEncrypt("source.txt", lstrFolder, "target.txt", lstrFolder, false));
            Assert.Equal("kept", File.ReadAllText(Path.Combine(lstrFolder, "target.txt")));
        }

        [Fact]
        public void CompressionProgramZipsAndUnzipsBothFiles()
        {
            string lstrFolder = ProgramRun.Folder();
            File.WriteAllText(Path.Combine(lstrFolder, @"C:\Test\File1.txt"), "first");
            File.WriteAllText(Path.Combine(lstrFolder, @"C:\Test\File2.txt"), "second");

            // Exit waits for the program to finish before the archive and the unzipped files are
            // checked.
            new ProgramRun("Compression", lstrFolder).Exit();

            Assert.True(File.Exists(Path.Combine(lstrFolder, @"C:\Zip\Prueba.zip")));
            Assert.Equal("first", File.ReadAllText(Path.Combine(lstrFolder, @"C:\Unzip", @"C:\Test\File1.txt")));
            Assert.Equal("second", File.ReadAllText(Path.Combine(lstrFolder, @"C:\Unzip", @"C:\Test\File2.txt")));
        }

        [Fact]
        public void ZipOfMissingFileReturnsFalse()
        {
            string lstrFolder = ProgramRun.Folder();
            // The archive is created first, then CreateEntryFromFile throws on the missing file,
            // and the catch turns that into false.
            Assert.False(Files.Zip(Path.Combine(lstrFolder, "a.zip"), new[] { Path.Combine(lstrFolder, "missing.txt") }));
        }
    }
}
