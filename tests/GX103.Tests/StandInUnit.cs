using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using GX103.ViewModels;
using Xunit;

namespace GX103.Tests
{
    /// <summary>
    /// Starts the unit's stand-in (stubs/device, built by test.sh) behind a pseudo-terminal, as
    /// README.md tells a user to, and stops it again.
    /// </summary>
    internal sealed class StandInUnit : IDisposable
    {
        private readonly Process socat;
        private readonly StringBuilder errors = new StringBuilder();

        public string Port { get; }

        public StandInUnit()
        {
            Port = Path.Combine(Path.GetTempPath(), "gx103-unit-" + Guid.NewGuid().ToString("N"));
            string unit = Path.Combine(Repo.Root, "stubs", "bin", "unit.exe");
            socat = new Process
            {
                StartInfo = new ProcessStartInfo("socat", "PTY,link=" + Port + ",raw,echo=0 \"EXEC:mono " + unit + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardError = true
                }
            };
            // The handler runs on another thread, hence the lock it shares with Errors.
            socat.ErrorDataReceived += (o, e) => { lock (errors) errors.AppendLine(e.Data); };
            socat.Start();
            socat.BeginErrorReadLine();
            // The link appears only once socat has set up the pseudo-terminal, so the constructor
            // returns after the port exists.
            Wait.Until(() => File.Exists(Port), "the stand-in's port");
        }

        /// <summary>What the stand-in wrote on standard error.</summary>
        public string Errors
        {
            get { lock (errors) return errors.ToString(); }
        }

        /// <summary>A fresh view model, as the window makes it, that has read this unit.</summary>
        public MainViewModel ReadInto(string pin = "1513")
        {
            var vm = new MainViewModel { SelectedPort = Port, DevPIN = pin };
            vm.ReadFromDevice();
            Wait.Until(() => vm.OkIsVisibleRead || vm.ErrorIsVisibleRead, "the read");
            return vm;
        }

        public void Dispose()
        {
            if (!socat.HasExited)
            {
                socat.Kill();
                socat.WaitForExit();
            }
        }
    }

    internal static class Wait
    {
        public static void Until(Func<bool> done, string what)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                // Fails the test after 60 seconds, checking every 50 ms.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "timed out waiting for " + what);
                Thread.Sleep(50);
            }
        }
    }
}
