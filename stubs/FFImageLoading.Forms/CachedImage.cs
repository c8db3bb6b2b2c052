// Stand-in for FFImageLoading's CachedImage: an Image with the settings XAML gives it.
using System.Collections.Generic;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public bool DownsampleToViewSize { get; set; }

        public List<object> Transformations { get; } = new List<object>();
    }
}
