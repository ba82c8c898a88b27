using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Lanvoza.Core;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Tests
{
    /// <summary>
    /// The school server stand-in (stubs/SchoolServer, built and copied beside the tests by the
    /// test project) run with mono on a free loopback port, on a temp copy of its school.json and
    /// files/. WebService.ServerUrl points at it until Dispose, which stops it and deletes the copy.
    /// </summary>
    public sealed class SchoolServerProcess : IDisposable
    {
        private readonly Process _process;
        private readonly string _serverUrl;

        public string DataFolder { get; private set; }
        public string Url { get; private set; }

        public SchoolServerProcess()
        {
            string bin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SchoolServer");
            DataFolder = Path.Combine(Path.GetTempPath(), "lanvoza-server-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(Path.Combine(bin, "files"), "*", SearchOption.AllDirectories))
            {
                string copy = DataFolder + file.Substring(bin.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            File.Copy(Path.Combine(bin, "school.json"), Path.Combine(DataFolder, "school.json"));

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = string.Format("http://127.0.0.1:{0}/", port);

            var info = new ProcessStartInfo("mono", string.Format("\"{0}\" --port {1} --data \"{2}\"",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SchoolServer.exe"), port, DataFolder))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            var listening = new ManualResetEventSlim();
            _process = new Process { StartInfo = info };
            _process.OutputDataReceived += (sender, e) => listening.Set();
            _process.Start();
            _process.BeginOutputReadLine();
            AppDomain.CurrentDomain.ProcessExit += ProcessExit;
            if (!listening.Wait(30000))
            {
                Dispose();
                throw new TimeoutException("The school server stand-in did not start.");
            }

            _serverUrl = WebService.ServerUrl;
            WebService.ServerUrl = Url;
        }

        /// <summary>
        /// The rows the stand-in keeps of a table that came up by sync (its store), by ID.
        /// </summary>
        public JObject Stored(string tableName)
        {
            string store = Path.Combine(DataFolder, "store", "DEMO.json");
            return (JObject)JObject.Parse(File.ReadAllText(store))["tables"][tableName];
        }

        // Stops the server; the folder may be deleted only once it has exited.
        public void Stop()
        {
            if (!_process.HasExited)
            {
                _process.Kill();
                _process.WaitForExit();
            }
        }

        private void ProcessExit(object sender, EventArgs e)
        {
            Stop();
        }

        public void Dispose()
        {
            AppDomain.CurrentDomain.ProcessExit -= ProcessExit;
            Stop();
            _process.Dispose();
            if (_serverUrl != null)
                WebService.ServerUrl = _serverUrl;
            try { Directory.Delete(DataFolder, true); } catch (IOException) { }
        }
    }
}
