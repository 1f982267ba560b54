// Starts the portable views as a host would: sets up the Forms platform stand-in, then runs each job
// on the input given and prints what it did.
using System;
using System.IO;

namespace PriroRel.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Xamarin.Forms.PlatformServices.PlatformServices.Init();
            string input = args.Length > 0 ? args[0] : null;
            string outDir = args.Length > 1 ? args[1] : "out";
            Directory.CreateDirectory(outDir);

            Console.WriteLine($"Version: {ThisAssembly.Git.SemVer.Major}.{ThisAssembly.Git.SemVer.Minor}.{ThisAssembly.Git.SemVer.Patch}"
                + $" (base {ThisAssembly.Git.BaseVersion.Major}.{ThisAssembly.Git.BaseVersion.Minor}.{ThisAssembly.Git.BaseVersion.Patch},"
                + $" tag {ThisAssembly.Git.Tag}, branch {ThisAssembly.Git.Branch}, commit {ThisAssembly.Git.Commit}, dirty {ThisAssembly.Git.IsDirtyString})");
            return 0;
        }
    }
}
