using System;
using JALRIFEN.Interface;
using JALRIFEN.Linux;
using Xamarin.Forms;

[assembly: Dependency(typeof(CopyTextLinux))]
namespace JALRIFEN.Linux
{
    /// <summary>
    /// The clipboard of the console: the last copied text is kept and printed.
    /// </summary>
    public class CopyTextLinux : ICopyText
    {
        public static string Text { get; private set; }

        public void CopyToClipboard(string text)
        {
            Text = text;
            Console.WriteLine("copied: " + text);
        }
    }
}
