// Stand-in for FFImageLoading's corners transformation: holds the corner settings that XAML gives;
// nothing renders pixels here.
namespace FFImageLoading.Transformations
{
    public enum CornerTransformType
    {
        AllRounded
    }

    public class CornersTransformation
    {
        public CornerTransformType CornersTransformType { get; set; }

        public double TopLeftCornerSize { get; set; }

        public double TopRightCornerSize { get; set; }

        public double BottomLeftCornerSize { get; set; }

        public double BottomRightCornerSize { get; set; }
    }
}
