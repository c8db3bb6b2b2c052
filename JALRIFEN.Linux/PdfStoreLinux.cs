/*
 * Keeps PDF bytes as files in LinuxPlatform.DataFolder for shared code, which finds it through
 * DependencyService; every method maps a name to a path through GetFilePath.
 */
using System.IO;
using JALRIFEN.Interface;
using JALRIFEN.Linux;
using Xamarin.Forms;

[assembly: Dependency(typeof(PdfStoreLinux))]
namespace JALRIFEN.Linux
{
    public class PdfStoreLinux : IPdfStore
    {
        public string SavePDF(byte[] pdfArray, string fileName)
        {
            var path = GetFilePath(fileName);
            // Overwrites any file already at that path.
            File.WriteAllBytes(path, pdfArray);
            return path;
        }

        public bool FileExists(string fileName) => File.Exists(GetFilePath(fileName));

        public string GetFilePath(string fileName) => Path.Combine(LinuxPlatform.DataFolder, fileName);
    }
}
