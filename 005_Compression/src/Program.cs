using System.Linq;

namespace Compression
{
    class Program
    {
        static void Main(string[] args)
        {
            // Array size must match the number of paths assigned below.
            string[] d = new string[2];
            d[0] = @"C:\Test\File1.txt";
            d[1] = @"C:\Test\File2.txt";
            // Unzip only runs after Zip returns; its result is not checked before extracting the
            // same archive.
            bool bRetorno = BirtusEngine.Files.Zip(@"C:\Zip\Prueba.zip", d);
            bool bRetornoB = BirtusEngine.Files.UnZip(@"C:\Zip\Prueba.zip", @"C:\Unzip");
        }
    }
}
