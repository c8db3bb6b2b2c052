using System;
using System.IO;
using System.Threading.Tasks;
using JALRIFEN.Interface;
using JALRIFEN.Linux;
using Xamarin.Forms;

[assembly: Dependency(typeof(PicturePickerLinux))]
namespace JALRIFEN.Linux
{
    /// <summary>
    /// The picture "chosen" is the file named by JALRIFEN_PICTURE; with none set the user picked nothing.
    /// </summary>
    public class PicturePickerLinux : IPicturePicker
    {
        public Task<Stream> GetImageStreamAsync()
        {
            var path = Environment.GetEnvironmentVariable("JALRIFEN_PICTURE");
            return Task.FromResult(path == null ? null : (Stream)File.OpenRead(path));
        }
    }
}
