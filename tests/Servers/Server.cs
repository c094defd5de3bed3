using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A replacement server of stubs/ (net10.0) started on a free loopback port over its data file,
    /// for the net48 tests and the Web API tests alike.
    /// </summary>
    sealed class Server : IDisposable
    {
        private readonly Process Process;
        public readonly string Url;

        public Server(string Name, string DataFile)
        {
            TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
            Probe.Start();
            int Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
            Probe.Stop();
            Url = "http://127.0.0.1:" + Port + "/";
            string Dll = Path.Combine(Root, "stubs", Name, "bin", "Debug", "net10.0", Name + ".dll");
            Process = Process.Start(new ProcessStartInfo("dotnet", "\"" + Dll + "\" " + Port + " \"" + DataFile + "\"") { UseShellExecute = false });
            for (int I = 0; I < 100; I++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) return; }
                catch (SocketException) { Thread.Sleep(200); }
            }
        }

        public void Dispose()
        {
            Process.Kill();
            Process.WaitForExit();
        }

        // The repository's root folder, above the tests' output folder
        public static string Root
        {
            get
            {
                string Folder = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(Folder, "JaldaDor.slnx"))) Folder = Path.GetDirectoryName(Folder.TrimEnd(Path.DirectorySeparatorChar));
                return Folder;
            }
        }

        public static string DataFile(params string[] Lines)
        {
            string File = Path.GetTempFileName();
            System.IO.File.WriteAllLines(File, Lines);
            return File;
        }
    }
}
