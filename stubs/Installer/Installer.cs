// Stand-in for the installers that AutoInstaller downloads and runs, and for msiexec: the download server's stand-in
// serves it under each installer's name, and it lies in the working folder as msiexec.exe. When run, it appends one
// line, its own file name and its arguments, to installers.log in the working folder, and exits 0.
using System;
using System.IO;
using System.Linq;

static class Installer
{
    static void Main(string[] args)
    {
        string self = Environment.GetCommandLineArgs()[0];
        string name = self.Substring(self.LastIndexOfAny(new[] { '\\', '/' }) + 1);
        File.AppendAllText("installers.log", string.Join(" ", new[] { name }.Concat(args)) + Environment.NewLine);
    }
}
