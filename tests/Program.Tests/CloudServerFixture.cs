using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Windows4FendaToFileRepair.Helper;
using Xunit;

namespace Program.Tests
{
    // Runs the cloud stand-in (stubs/CloudServer) on a free 127.0.0.1 port and points the program's settings at it.
    public sealed class CloudServerFixture : IDisposable
    {
        private readonly Process _server;

        public CloudServerFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Folder = Directory.CreateTempSubdirectory("cloud").FullName;
            var config = Path.Combine(Folder, "questionnaire.json");
            File.WriteAllText(config, "{ \"Switch\": { \"Enable\": true, \"PhotoRepair\": true, \"VideoRepair\": false }, \"International\": [ { \"Lang\": \"en\", \"Country\": \"US\" } ] }");

            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Program.sln")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            var configuration = AppContext.BaseDirectory.Contains("Release") ? "Release" : "Debug";
            var server = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet");
            server.ArgumentList.Add(Path.Combine(root, "stubs", "CloudServer", "bin", configuration, "net10.0", "CloudServer.dll"));
            server.ArgumentList.Add("--urls=" + Url);
            server.ArgumentList.Add("--Questionnaire:Config=" + config);
            server.ArgumentList.Add("--Logging:LogLevel:Default=Warning");
            _server = Process.Start(server);

            using var http = new HttpClient();
            for (var i = 0; ; i++)
            {
                try
                {
                    http.GetAsync(Url + "/ai/themes").Result.EnsureSuccessStatusCode();
                    break;
                }
                catch (Exception) when (i < 100)
                {
                    Thread.Sleep(100);
                }
            }
            AppConfigHelper.Instance.SetAppSettingValue("CloudServerUrl", Url);
        }

        public string Url { get; }

        public string Folder { get; }

        public void Dispose()
        {
            _server.Kill();
            _server.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    [CollectionDefinition("CloudServer")]
    public class CloudServerCollection : ICollectionFixture<CloudServerFixture>
    {
    }
}
