using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorvaNex.Tests
{
    /// <summary>
    /// Runs the stand-in host with the plug-in in a child process (this exe again) whose user
    /// folder and registry are a folder of its own. In the child, an optional setup runs first and
    /// an optional driver acts on each form that is shown; both may print what a test checks.
    /// </summary>
    public static class Session
    {
        public static readonly string Bin = Path.GetDirectoryName(new Uri(typeof(Session).Assembly.CodeBase).LocalPath);
        public static readonly string Root = FindRoot(Bin);
        public static readonly string Sample = Path.Combine(Root, "stubs", "AutoCAD", "sample.dxf");

        private static string FindRoot(string dir) => Directory.Exists(Path.Combine(dir, "stubs")) ? dir : FindRoot(Path.GetDirectoryName(dir));

        public static string NewHome()
        {
            string home = Path.Combine(Path.GetTempPath(), "torvanex-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            return home;
        }

        public static string Run(string input, Action setup = null, Func<Form, Task> drive = null, string drawing = null)
        {
            string home = NewHome();
            string args = string.Join(" ", new[] { Ref("--setup", setup), Ref("--drive", drive), Quote(Path.Combine(Bin, "TorvaNex.dll")), Quote(drawing ?? Sample) });
            ProcessStartInfo info = new ProcessStartInfo("mono", Quote(Path.Combine(Bin, "TorvaNex.Tests.exe")) + " " + args) {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            info.EnvironmentVariables["HOME"] = home;
            info.EnvironmentVariables["USERPROFILE"] = home;
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(home, "machine");
            using (Process child = Process.Start(info)) {
                Task<string> output = child.StandardOutput.ReadToEndAsync(), errors = child.StandardError.ReadToEndAsync();
                child.StandardInput.Write(input);
                child.StandardInput.Close();
                if (!child.WaitForExit(60000)) {
                    child.Kill();
                    throw new TimeoutException("the host did not end; it printed:\n" + output.Result + errors.Result);
                }
                // What the child wrote to standard error follows, so that a failed check shows it.
                return output.Result + errors.Result;
            }
        }

        private static string Quote(string s) => "\"" + s + "\"";

        private static string Ref(string option, Delegate d) =>
            d == null ? "" : option + " " + Quote(d.Method.DeclaringType.AssemblyQualifiedName + "|" + d.Method.Name);

        private static T Resolve<T>(string reference) where T : class
        {
            string[] parts = reference.Split('|');
            Type type = Type.GetType(parts[0], true);
            MethodInfo method = type.GetMethod(parts[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
            return (method.IsStatic ? Delegate.CreateDelegate(typeof(T), method) : Delegate.CreateDelegate(typeof(T), Activator.CreateInstance(type, true), method)) as T;
        }

        /// <summary>The child: setup, a timer that hands each newly shown form to the driver, then the host.</summary>
        [STAThread]
        public static int Main(string[] args)
        {
            int i = 0;
            Action setup = null;
            Func<Form, Task> drive = null;
            for (; args[i].StartsWith("--"); i += 2) {
                if (args[i] == "--setup") setup = Resolve<Action>(args[i + 1]);
                else drive = Resolve<Func<Form, Task>>(args[i + 1]);
            }
            setup?.Invoke();
            Application.ThreadException += (s, e) => {
                Console.WriteLine("unhandled: " + e.Exception);
                Environment.Exit(1);
            };
            if (drive != null) {
                var seen = new System.Collections.Generic.HashSet<Form>();
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) => {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && seen.Add(f)).ToList()) {
                        // Begun from the message loop, not inside Tick, so that the timer goes on
                        // while a driver waits in a dialog that it opened.
                        form.BeginInvoke(new Action(() => drive(form).ContinueWith(t => Console.WriteLine("driver error: " + t.Exception), TaskContinuationOptions.OnlyOnFaulted)));
                    }
                };
                timer.Start();
            }
            Console.Out.Flush();
            return Autodesk.AutoCAD.Host.Main(args.Skip(i).ToArray());
        }
    }
}
