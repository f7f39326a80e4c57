// Stand-in for the standalone file-panel library (SFB): a panel prints its title and reads the path as
// the next line of standard input; an empty line is a cancelled panel, which gives no path.
using System;
using System.IO;

namespace SFB
{
    // The panel reads a typed path, so the filter is not used.
    public struct ExtensionFilter
    {
        public ExtensionFilter(string filterName, params string[] filterExtensions)
        {
        }
    }

    public static class StandaloneFileBrowser
    {
        public static string SaveFilePanel(string title, string directory, string defaultName, ExtensionFilter[] extensions)
        {
            Console.WriteLine(title);
            return Console.ReadLine()?.Trim() ?? "";
        }

        // Gives no path for a file that does not exist.
        public static string[] OpenFilePanel(string title, string directory, ExtensionFilter[] extensions, bool multiselect)
        {
            string ruta = SaveFilePanel(title, directory, "", extensions);
            return File.Exists(ruta) ? new[] { ruta } : new string[0];
        }
    }
}
