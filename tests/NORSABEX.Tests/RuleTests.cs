/*
 * Checks the rules that NORSABEX's log cache, serial port control and saved form mark keep. The
 * log test runs in place. Every other test hands Child.Run its class and the name of an internal
 * static method, so the asserts sit in that method. The port tests that need a device wrap the run
 * in the object Child.Device returns. The last test drives the main window through Child's
 * helpers: it starts the program, fills in the controls on the UI thread, waits for log lines, and
 * then checks the port state and the saved config.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NORSABEX.Cache;
using NORSABEX.Radio;
using Xunit;

namespace NORSABEX.Tests
{
    /// <summary>The rules the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void LogQueueKeepsOnlyTheNewestEntriesUpToItsBound()
        {
            // With a bound of 3, five single-byte buffers holding 0 to 4 leave only the entries
            // for 2, 3 and 4. Each entry reads as the name, the byte in two digits and a dash, as
            // in b02-.
            LogCache.Ini(3);
            try
            {
                for (byte i = 0; i < 5; i++)
                {
                    LogCache.AddBuffer("b", new[] { i });
                }
                // Asking for 10 entries when only three are held returns exactly those three,
                // oldest first.
                Assert.Equal(new[] { "b02-", "b03-", "b04-" }, LogCache.Get(10).Select(log => log.log));
            }
            finally
            {
                // The finally restores a bound of 100 even when the assert fails, so later tests
                // in this process don't run with a bound of 3.
                LogCache.Ini(100);
            }
        }

        [Fact]
        public void SendBufferWithNoPortGivesOneZeroByte()
        {
            Child.Run(typeof(RuleTests), nameof(SendWithNoPort));
        }

        internal static void SendWithNoPort()
        {
            // new byte[1] is a one-element array holding zero: with no port open, SendBuffer
            // returns that rather than an answer.
            Assert.Equal(new byte[1], SerialPortControl.SendBuffer(new byte[] { 0xFE }, 0, true));
        }

        [Fact]
        public void CloseAndReopenBeforeAnyOpenFail()
        {
            Child.Run(typeof(RuleTests), nameof(CloseAndReopenFirst));
        }

        internal static void CloseAndReopenFirst()
        {
            // Before any OpenCom, both close and reopen return false, and the port still reports
            // as not open.
            Assert.False(SerialPortControl.CloseCom());
            Assert.False(SerialPortControl.ReOpenCom());
            Assert.False(SerialPortControl.GetSeriaState());
        }

        [Fact]
        public void FormMarkIsNeverStoredTwice()
        {
            Child.Reset();
            Child.Run(typeof(RuleTests), nameof(MarkTwiceThenClear));
        }

        internal static void MarkTwiceThenClear()
        {
            // Marking the same form twice must store its name with a trailing bar once, not twice.
            Program.SetOpenOrCloseForm("Frm_Test", true);
            Program.SetOpenOrCloseForm("Frm_Test", true);
            Assert.Equal("Frm_Test|", Utils.GetStringSetting("LastForm", ""));
            // Clearing the mark removes the name and its bar, leaving the setting empty.
            Program.SetOpenOrCloseForm("Frm_Test", false);
            Assert.Equal("", Utils.GetStringSetting("LastForm", ""));
        }

        [Fact]
        public void OpenAndReopenCloseThePortTheyReplace()
        {
            using (Child.Device())
            {
                Child.Run(typeof(RuleTests), nameof(OpenTwiceReopenThenClose));
            }
        }

        internal static void OpenTwiceReopenThenClose()
        {
            SerialPortControl.OpenCom(Child.Port, 9600, "1", 8, 0);
            SerialPortControl.OpenCom(Child.Port, 9600, "1", 8, 0);
            SerialPortControl.ReOpenCom();
            SerialPortControl.CloseCom();
            // find -L with -samefile lists each descriptor of this process that resolves to the
            // port device. Empty output means the two opens and the reopen left no handle behind
            // once CloseCom ran.
            var find = new ProcessStartInfo("find", "-L /proc/" + Process.GetCurrentProcess().Id + "/fd -samefile " + Child.Port) { UseShellExecute = false, RedirectStandardOutput = true };
            Assert.Equal("", Process.Start(find).StandardOutput.ReadToEnd());
            // The port can still be opened after all that, so no stale handle holds it.
            Assert.True(SerialPortControl.OpenCom(Child.Port, 9600, "1", 8, 0));
        }

        [Fact]
        public void MistypedCommandOrBaudRateIsLoggedAndTheProgramGoesOn()
        {
            Child.Reset();
            using (Child.Device())
            {
                Child.Run(typeof(RuleTests), nameof(MistypeInTheWindow));
            }
        }

        internal static void MistypeInTheWindow()
        {
            // The program runs on its own thread, and its window is found by name once it shows.
            Thread main = Child.StartProgram();
            Form frame = Child.WaitForm("Frm_Frame");
            // Control changes and clicks go through OnUi so they run on the form's thread.
            Child.OnUi(frame, () =>
            {
                Child.Find<ComboBox>(frame, "cmb_port").Text = Child.Port;
                Child.Find<TextBox>(frame, "txt_command").Text = "ZZ 01";
                Child.Find<Button>(frame, "btn_send").PerformClick();
                Child.Find<ComboBox>(frame, "cmb_baud").Text = "abc";
                Child.Find<Button>(frame, "btn_open").PerformClick();
            });
            // Both error lines must reach the window's log, which shows that the program kept
            // running after the first error.
            Child.WaitFor(() => Child.Logged(frame, "Send Error:") && Child.Logged(frame, "Open Error:"));
            Assert.False(SerialPortControl.GetSeriaState());
            Child.Close(frame, main);
            // The bad baud text is never saved: after the program closes, the config file still
            // holds 9600.
            Assert.Contains("\"BaudRate\":9600,", File.ReadAllText(Path.Combine(Child.Dir, "userConfig.ini")));
        }
    }
}
