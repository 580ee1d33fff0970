using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CleanCash.Tests
{
    /// <summary>
    /// Runs stubs/unit_standin.py on its own link path for one test. The test process needs
    /// stubs/ptyioctl.so in LD_PRELOAD (see the README's test command).
    /// </summary>
    internal sealed class UnitStandIn : IDisposable
    {
        private readonly Process _process;
        public string Port { get; private set; }
        /// <summary>
        /// The same port in the "port:speed,flag" form that Communication.Open takes.
        /// </summary>
        public string ConnectionString { get { return Port + ":9600,N"; } }

        public UnitStandIn(string link, string arguments)
        {
            Port = link;
            string script = Path.Combine(RepositoryRoot(), "stubs", "unit_standin.py");
            _process = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" --link " + link + " " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Blocks until the script prints its first line, so the caller cannot open the port
            // earlier.
            _process.StandardOutput.ReadLine();
        }

        public void Signal(string signal)
        {
            // Waits for kill to exit, so the signal has been sent when this returns.
            Process.Start("kill", "-" + signal + " " + _process.Id).WaitForExit();
        }

        public void Dispose()
        {
            Signal("TERM");
            _process.WaitForExit(5000);
            Thread.Sleep(100);
        }

        private static string RepositoryRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' directory until a folder holding
            // stubs/unit_standin.py is found. The trailing separator is trimmed so
            // GetDirectoryName returns the parent folder.
            while (!File.Exists(Path.Combine(dir, "stubs", "unit_standin.py")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return dir;
        }
    }
}
