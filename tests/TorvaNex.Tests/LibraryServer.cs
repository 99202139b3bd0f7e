using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using TorvaNex.AuthPlgs;

namespace TorvaNex.Tests
{
    /// <summary>
    /// The library server replacement (stubs/server) on a free port with new accounts, for one
    /// test; the host's child processes find it through TORVANEX_SERVER.
    /// </summary>
    public sealed class LibraryServer : IDisposable
    {
        private readonly Process process;

        public LibraryServer()
        {
            int port = FreePort();
            string script = Path.Combine(Session.Root, "stubs", "server", "server.py");
            process = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" {port} \"{Session.NewHome()}\"") {
                UseShellExecute = false, RedirectStandardOutput = true
            });
            process.StandardOutput.ReadLine();
            Environment.SetEnvironmentVariable("TORVANEX_SERVER", $"http://127.0.0.1:{port}/");
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            process.Kill();
            process.Dispose();
        }

        /// <summary>A setup: imports the sample account's library as Sync Web does.</summary>
        public static void Import() => Console.WriteLine("import " + new AC900("localkey155454", 915).ImportUserLibrary(915, new Progress<AC900.ReportFormat>()).Result);
    }

    /// <summary>What drivers do on forms in the child: find controls, click, wait, call handlers.</summary>
    public static class Ui
    {
        public static T Get<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        public static void Click(Form form, string name) => Get<Button>(form, name).PerformClick();

        public static string Items(Form form, string list) => string.Join(",", Get<ListBox>(form, list).Items.Cast<object>());

        public static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);

        public static async Task Until(Func<bool> condition)
        {
            for (int i = 0; !condition(); i++) {
                if (i > 400) throw new TimeoutException("waited in vain");
                await Task.Delay(50);
            }
        }

        /// <summary>The text of a message box (Mono's own form for it).</summary>
        public static string Message(Form box) => box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) as string;
    }
}
