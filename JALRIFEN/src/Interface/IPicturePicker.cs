/*
 * A platform service that asynchronously supplies an image as a stream.
 */
using System.IO;
using System.Threading.Tasks;

namespace JALRIFEN.Interface
{
    public interface IPicturePicker
    {
        Task<Stream> GetImageStreamAsync();
    }
}
