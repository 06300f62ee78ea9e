// Stand-in for the maker's programs that the add-in starts from the install folder: fseditor.exe,
// fsAdvEditor.exe, fsTool.exe, fsPreviewer.exe, fsECT.exe, register.exe and registerMp4.exe. The
// real programs can't be had here. Each copy prints its own name and arguments and appends them to
// tools.log in its folder; the two register programs always refuse and register nothing.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace StubTools
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string self = Assembly.GetEntryAssembly().Location;
            string name = Path.GetFileName(self);
            // As a command line: an argument with a space is quoted.
            string line = name + " " + string.Join(" ", args.Select(a => a.Contains(" ") ? "\"" + a + "\"" : a));
            Console.WriteLine(line);
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(self), "tools.log"), line + Environment.NewLine);
            if (name.StartsWith("register", StringComparison.OrdinalIgnoreCase))
            {
                Console.WriteLine("The licence is refused: this stand-in registers nothing.");
                return 1;
            }
            return 0;
        }
    }
}
