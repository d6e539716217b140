using System.Diagnostics;
using System.Threading;

namespace GX103.Tests
{
    /// <summary>
    /// Answers the next WinForms file dialog as a user would, by typing a path and Return into it
    /// with xdotool (the tests run under Xvfb).
    /// </summary>
    internal static class FileDialog
    {
        public static void WillAnswer(string path)
        {
            new Thread(() =>
            {
                string window = Xdotool("search --sync --onlyvisible --name \"^(Open|Save As)$\"").Split('\n')[0];
                Thread.Sleep(500);
                Xdotool("windowfocus --sync " + window);
                Xdotool("type --delay 20 \"" + path + "\"");
                Xdotool("key Return");
            }) { IsBackground = true }.Start();
        }

        private static string Xdotool(string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output.Trim();
            }
        }
    }
}
