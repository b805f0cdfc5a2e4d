/*
 * Passes two fixed file paths and an archive path to BirtusEngine.Files.Zip, then gives the same
 * archive path and a target folder to UnZip.
 */
using System.Linq;

namespace Compression
{
    class Program
    {
        static void Main(string[] args)
        {
            // The array length must match the two paths assigned below, or an unassigned slot
            // stays null.
            string[] sFiles = new string[2];
            sFiles[0] = @"C:\Test\File1.txt";
            sFiles[1] = @"C:\Test\File2.txt";
            bool bRetorno = BirtusEngine.Files.Zip(@"C:\Zip\Prueba.zip", sFiles);
            bool bRetornoB = BirtusEngine.Files.UnZip(@"C:\Zip\Prueba.zip", @"C:\Unzip");
        }
    }
}
