/*
 * Runs stubs/ApiServer as a child dotnet process on a free loopback port with a fresh temporary
 * storage folder, and xUnit shares one instance across the test classes of the ApiServer
 * collection. The constructor returns only once the server answers, and Dispose kills the process
 * tree and deletes that storage.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace TORRELIN.Tests
{
    /// <summary>
    /// Starts stubs/ApiServer on a free loopback port, with its own storage folder.
    /// </summary>
    public sealed class ApiServer : IDisposable
    {
        readonly Process process;

        public string BaseUrl { get; }

        /// <summary>
        /// The folder where the server keeps what it receives.
        /// </summary>
        public string Storage { get; }

        public ApiServer()
        {
            BaseUrl = "http://127.0.0.1:" + FreePort() + "/";

            // Finds the server's built dll by swapping tests/TORRELIN.Tests for stubs/ApiServer in
            // this assembly's output path, so both projects must build into matching subfolders.
            string dll = Path.Combine(AppContext.BaseDirectory.Replace(Path.Combine("tests", "TORRELIN.Tests"), Path.Combine("stubs", "ApiServer")), "ApiServer.dll");
            Storage = Path.Combine(Path.GetTempPath(), "torrelin-api-" + Guid.NewGuid().ToString("N"));
            process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls {BaseUrl} --storage \"{Storage}\"")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false
            });
            // The server writes a line per request; draining the redirected output keeps a full
            // pipe from blocking it.
            process.OutputDataReceived += (sender, e) => { };
            process.BeginOutputReadLine();

            using var client = new HttpClient();
            // Any reply, even 404, shows the server listens; a refused connection surfaces from
            // Wait as AggregateException and is retried every 200 ms, 100 times, about 20 seconds,
            // after which it escapes.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    client.GetAsync(BaseUrl + "files/").Wait();
                    return;
                }
                catch (AggregateException) when (attempt < 100)
                {
                    Thread.Sleep(200);
                }
            }
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            process.Kill(true);
            if (Directory.Exists(Storage))
                Directory.Delete(Storage, true);
        }
    }

    [CollectionDefinition("ApiServer")]
    public class ApiServerCollection : ICollectionFixture<ApiServer>
    {
    }
}
