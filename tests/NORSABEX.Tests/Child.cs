using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share the serial device link, userConfig.ini and the LastForm setting.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NORSABEX.Tests
{
    /// <summary>
    /// Runs a test's steps in a new mono process, as a start of the program would be: the static
    /// state is fresh, Application.StartupPath is this folder (userConfig.ini, the settings), the
    /// working directory is the folder run/ here, emptied for each child (crash.txt, the daily
    /// log), and LD_PRELOAD brings the serial stand-in's modem-line answers.
    /// </summary>
    public static class Child
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        public const string Port = "/dev/ttyS91";

        public static void Main(string[] args)
        {
            try
            {
                typeof(Child).Assembly.GetType(args[0]).GetMethod(args[1], BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                Environment.Exit(0);
            }
            catch (Exception e)
            {
                Console.WriteLine((e.InnerException ?? e).ToString());
                Environment.Exit(1);
            }
        }

        /// <summary>Runs type.method in a child and returns its working directory.</summary>
        public static string Run(Type type, string method, bool mustPass = true)
        {
            string cwd = Path.Combine(Dir, "run");
            if (Directory.Exists(cwd))
            {
                Directory.Delete(cwd, true);
            }
            Directory.CreateDirectory(cwd);
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "NORSABEX.Tests.exe") + "\" " + type.FullName + " " + method)
            {
                WorkingDirectory = cwd,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(Dir, "libmodemlines.so");
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process child = Process.Start(info))
            {
                var output = child.StandardOutput.ReadToEndAsync();
                var errors = child.StandardError.ReadToEndAsync();
                if (!child.WaitForExit(60000))
                {
                    child.Kill();
                }
                child.WaitForExit();
                if (mustPass)
                {
                    Assert.True(child.ExitCode == 0, method + " failed:\n" + output.Result + errors.Result);
                }
            }
            return cwd;
        }

        /// <summary>Deletes what a former run left beside the program.</summary>
        public static void Reset()
        {
            File.Delete(Path.Combine(Dir, "userConfig.ini"));
            File.Delete(Path.Combine(Dir, "LastForm.setting"));
        }

        /// <summary>Starts the serial device stand-in at Port; Dispose stops it.</summary>
        public static IDisposable Device()
        {
            File.Delete(Port);
            Process socat = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(Dir, "serial-device.sh") + "\" " + Port) { UseShellExecute = false });
            WaitFor(() => File.Exists(Port));
            return new Stop(() => { socat.Kill(); socat.WaitForExit(); File.Delete(Port); });
        }

        class Stop : IDisposable
        {
            readonly Action stop;
            public Stop(Action stop) { this.stop = stop; }
            public void Dispose() { stop(); }
        }

        public static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(done());
        }

        /// <summary>Runs Program.Main, as a user's start does, on a thread of its own.</summary>
        public static Thread StartProgram()
        {
            var main = new Thread(() => typeof(Program).Assembly.EntryPoint.Invoke(null, null)) { IsBackground = true };
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
            return main;
        }

        public static Form WaitForm(string name)
        {
            Form form = null;
            WaitFor(() =>
            {
                try
                {
                    form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == name && f.IsHandleCreated);
                }
                catch (InvalidOperationException)
                {
                    // The program opened a form while the list was read.
                }
                return form != null;
            });
            return form;
        }

        /// <summary>
        /// Closes the main window and waits for Program.Main to return: a child that ends with a
        /// window still open can crash in Mono's finalizers.
        /// </summary>
        public static void Close(Form frame, Thread main)
        {
            OnUi(frame, frame.Close);
            Assert.True(main.Join(10000));
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>Whether a line of the main window's log holds the text.</summary>
        public static bool Logged(Form frame, string text)
        {
            return (bool)frame.Invoke(new Func<bool>(() => Find<ListBox>(frame, "lst_log").Items.Cast<string>().Any(line => line.Contains(text))));
        }

        public static void OnUi(Control control, Action action)
        {
            control.Invoke(action);
        }
    }
}
