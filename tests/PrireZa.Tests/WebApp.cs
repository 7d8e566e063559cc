using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;

// Every test project links this file. Their tests share one database and some read or rewrite
// whole tables (the password encrypter re-encrypts every employee), and the web controllers keep page state in
// statics (tab index, report name), so each assembly runs its
// tests one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PrireZa.Tests
{
    /// <summary>
    /// Starts one web app of the repository through stubs/WebHost on 127.0.0.1, as the README's
    /// start command does, and stops it on Dispose.
    /// </summary>
    public sealed class WebApp : IDisposable
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(
            Path.GetDirectoryName(typeof(WebApp).Assembly.Location), "..", "..", "..", "..", ".."));

        private readonly Process _process;
        public readonly HttpClient Client;

        public WebApp(string folder, int port)
        {
            var start = new ProcessStartInfo("mono",
                $"\"{Path.Combine(Root, "stubs", "WebHost", "bin", "WebHost.exe")}\" \"{Path.Combine(Root, folder)}\" {port}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            _process = Process.Start(start);
            var ready = _process.StandardOutput.ReadLineAsync();
            if (!ready.Wait(TimeSpan.FromSeconds(60)) || ready.Result == null || !ready.Result.StartsWith("WebHost: serving"))
            {
                Dispose();
                throw new InvalidOperationException("WebHost did not start " + folder);
            }
            Client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}/"), Timeout = TimeSpan.FromSeconds(120) };
        }

        public void Dispose()
        {
            Client?.Dispose();
            if (!_process.HasExited) _process.Kill();
            _process.Dispose();
        }
    }
}
