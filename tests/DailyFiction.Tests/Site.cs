using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DailyFiction.Tests
{
    /// <summary>
    /// Serves stubs/site on loopback for the tests, as the start command does, with the story
    /// addresses pointed at this server; the app reads its address before any test runs.
    /// </summary>
    public static class Site
    {
        public static bool Down;
        public static int IndexRequests;
        public static string Url;

        [ModuleInitializer]
        internal static void Start()
        {
            // Port 0 makes the system pick a free port. The socket is closed at once, and
            // HttpListener takes over that port number.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var host = "127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Url = "http://" + host + "/";
            Environment.SetEnvironmentVariable("DAILYFICTION_WEBSITE_URL", Url);
            var listener = new HttpListener();
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    var context = await listener.GetContextAsync();
                    var name = context.Request.Url.AbsolutePath.TrimStart('/');
                    if (name == "")
                    {
                        name = "index.html";
                        IndexRequests++;
                    }
                    var path = Path.Combine(AppContext.BaseDirectory, "site", name);
                    // A missing file gives 404. When Down is set, even existing files get 503.
                    context.Response.StatusCode = Down ? 503 : File.Exists(path) ? 200 : 404;
                    if (context.Response.StatusCode == 200)
                    {
                        var page = File.ReadAllText(path).Replace("127.0.0.1:8765", host);
                        var bytes = System.Text.Encoding.UTF8.GetBytes(page);
                        await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                    }
                    context.Response.Close();
                }
            });
        }
    }
}
