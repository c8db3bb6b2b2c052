/*
 * A platform PDF store that saves bytes under a file name, checks whether a name exists, and
 * resolves a name to a path.
 */
namespace JALRIFEN.Interface
{
    public interface IPdfStore
    {
        string SavePDF(byte[] pdfArray, string fileName);
        bool FileExists(string fileName);
        string GetFilePath(string fileName);
    }
}
