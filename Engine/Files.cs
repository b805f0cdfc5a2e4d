using System;
using System.IO;
using System.IO.Compression;

namespace BirtusEngine
{
    public static class Files
    {
        /// <summary>
        /// Writes the files into a new archive, each under its file name; false when a file can't be read or written.
        /// </summary>
        public static bool Zip(string pstrArchive, string[] pstrFiles)
        {
            try
            {
                using (ZipArchive lobjZip = new ZipArchive(File.Create(pstrArchive), ZipArchiveMode.Create))
                {
                    foreach (string lstrFile in pstrFiles)
                        lobjZip.CreateEntryFromFile(lstrFile, Path.GetFileName(lstrFile));
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool UnZip(string pstrArchive, string pstrFolder)
        {
            try
            {
                ZipFile.ExtractToDirectory(pstrArchive, pstrFolder, true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
