using System;
using System.IO;
using JALRIFEN.Interface;
using JALRIFEN.Linux;
using Xamarin.Forms;

[assembly: Dependency(typeof(ThreeDAnatomyLinux))]
namespace JALRIFEN.Linux
{
    public class ThreeDAnatomyLinux : I3DAnatomy
    {
        // The pages are shipped in Assets beside the program.
        public string GetHtmlPath(bool isArabic)
            => Path.Combine(AppContext.BaseDirectory, "Assets", isArabic ? "ThreeDBody_ar.html" : "ThreeDBody_en.html");
    }
}
