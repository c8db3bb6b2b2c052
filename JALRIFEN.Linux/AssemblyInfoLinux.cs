/*
 * Registers AssemblyInfoLinux with Xamarin.Forms' DependencyService so shared code can read the
 * app assembly's three-part version.
 */
using JALRIFEN.Interface;
using JALRIFEN.Linux;
using Xamarin.Forms;

[assembly: Dependency(typeof(AssemblyInfoLinux))]
namespace JALRIFEN.Linux
{
    public class AssemblyInfoLinux : IAssemblyInfo
    {
        // The app assembly's version, e.g. "1.0.0".
        public string GetVersion() => typeof(App).Assembly.GetName().Version.ToString(3);
    }
}
