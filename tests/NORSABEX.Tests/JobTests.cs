/*
 * Each test D1 to D7 runs its steps in a fresh mono child through Child.Run: the public Fact
 * method is the parent side, and the internal static method it names with nameof is found again by
 * reflection in the child. Tests that open the serial port keep Child.Device alive around the
 * whole child run. Tests that read or write settings call Child.Reset first, so no earlier run's
 * userConfig.ini or LastForm.setting leaks in. D6 and D7 run two children in order: the first
 * changes state and exits, and the second checks what the next start sees. D8 needs no child and
 * checks the control in this process.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NORSABEX.myControl;
using NORSABEX.Radio;
using Xunit;

namespace NORSABEX.Tests
{
    /// <summary>One test a job, D1-D8.</summary>
    public class JobTests
    {
        [Fact]
        public void D1_StartRunsThePoolWhileTheWindowIsOpenAndWritesCrashes()
        {
            Child.Reset();
            // The child is expected to end through the exception thrown on its worker thread, not
            // by exiting with 0, so its exit code is not checked; only crash.txt in its working
            // directory is.
            string cwd = Child.Run(typeof(JobTests), nameof(StartCloseAndCrash), false);
            Assert.Contains("thrown on a worker", File.ReadAllText(Path.Combine(cwd, "crash.txt")));
        }

        internal static void StartCloseAndCrash()
        {
            Thread main = Child.StartProgram();
            Form frame = Child.WaitForm("Frm_Frame");
            // Pool threads are counted by thread name, one expected per processor while the main
            // window is open.
            Assert.Equal(Environment.ProcessorCount, PoolThreads());
            Child.Close(frame, main);
            // After Program.Main has returned, no pool thread may remain.
            Assert.Equal(0, PoolThreads());
            new Thread(() => { throw new InvalidOperationException("thrown on a worker"); }).Start();
            // The sleep keeps Child.Main from reaching Environment.Exit(0) before the worker's
            // unhandled exception has ended the process.
            Thread.Sleep(10000);
        }

        static int PoolThreads()
        {
            // On Linux, /proc/self/task holds one folder per thread of this process, and its comm
            // file holds the thread name with a trailing newline, hence the Trim.
            return Directory.GetDirectories("/proc/self/task").Count(t => File.ReadAllText(t + "/comm").Trim() == "DSPThreadPool");
        }

        [Fact]
        public void D2_ListOpenShowStateAndClose()
        {
            using (Child.Device())
            {
                Child.Run(typeof(JobTests), nameof(ListOpenShowStateAndClose));
            }
        }

        internal static void ListOpenShowStateAndClose()
        {
            Assert.Contains(Child.Port, SerialPortControl.GetAllCom());
            Assert.True(SerialPortControl.OpenCom(Child.Port, 19200, "2", 7, 2));
            Assert.True(SerialPortControl.GetSeriaState());
            // The device's line took the settings (a pseudo-terminal keeps its speed and stop
            // bits, and always shows cs8 without parity).
            string stty = Process.Start(new ProcessStartInfo("stty", "-a -F " + Child.Port) { UseShellExecute = false, RedirectStandardOutput = true }).StandardOutput.ReadToEnd();
            Assert.Contains("speed 19200 baud", stty);
            // The leading space keeps "-cstopb", which stty prints for one stop bit, from
            // matching.
            Assert.Contains(" cstopb", stty);
            Assert.True(SerialPortControl.CloseCom());
            Assert.False(SerialPortControl.GetSeriaState());
        }

        [Fact]
        public void D3_SendACommandAndReadTheReply()
        {
            using (Child.Device())
            {
                Child.Run(typeof(JobTests), nameof(SendAndReadReply));
            }
        }

        internal static void SendAndReadReply()
        {
            SerialPortControl.OpenCom(Child.Port, 9600, "1", 8, 0);
            byte[] command = { 0xFE, 0x94, 0x03, 0xFD };
            // The test expects the reply to be the same four bytes that were sent.
            Assert.Equal(command, SerialPortControl.SendBuffer(command, 100, true));
        }

        [Fact]
        public void D4_ReadUnaskedBytesAndReopenAfterAReadError()
        {
            using (Child.Device())
            {
                Child.Run(typeof(JobTests), nameof(ReadUnaskedAndReopen));
            }
        }

        internal static void ReadUnaskedAndReopen()
        {
            SerialPortControl.OpenCom(Child.Port, 9600, "1", 8, 0);
            RadioSends(0x01, 0x02);
            Assert.Equal(new byte[] { 0x01, 0x02 }, SerialPortControl.GetBuffer());
            // Reading a port closed underneath is a read error: the port is opened again.
            SerialPortControl.CloseCom();
            // Null is how GetBuffer reports the read error on the port closed just above.
            Assert.Null(SerialPortControl.GetBuffer());
            Assert.True(SerialPortControl.GetSeriaState());
        }

        /// <summary>Bytes written to the device come back to the port unasked.</summary>
        static void RadioSends(params byte[] bytes)
        {
            // Opening Port by its path and writing to it puts bytes on the device side, which the
            // program's open port then reads without having asked.
            using (var radio = new FileStream(Child.Port, FileMode.Open, FileAccess.Write))
            {
                radio.Write(bytes, 0, bytes.Length);
            }
            // The wait gives the bytes time to reach the program's port before the caller reads
            // it.
            Thread.Sleep(200);
        }

        [Fact]
        public void D5_SerialEventsShowInTheWindowLogAndTheDailyLogFile()
        {
            Child.Reset();
            using (Child.Device())
            {
                Child.Run(typeof(JobTests), nameof(LogFromTheWindow));
            }
        }

        internal static void LogFromTheWindow()
        {
            Thread main = Child.StartProgram();
            Form frame = Child.WaitForm("Frm_Frame");
            // The controls belong to the program's UI thread, so they are changed only through
            // Invoke.
            Child.OnUi(frame, () =>
            {
                Child.Find<ComboBox>(frame, "cmb_port").Text = Child.Port;
                Child.Find<Button>(frame, "btn_open").PerformClick();
                Child.Find<TextBox>(frame, "txt_command").Text = "FE 94 03 FD";
                Child.Find<Button>(frame, "btn_send").PerformClick();
            });
            RadioSends(0x11, 0x22);
            // The window log must show both the echo of the sent command and the unasked bytes,
            // each as hex pairs with a trailing dash, and the state label must read Open.
            Child.WaitFor(() => Child.Logged(frame, "reciveBuffer\tFE-94-03-FD-") && Child.Logged(frame, "reciveBuffer\t11-22-") && Child.Find<Label>(frame, "lab_state").Text == "Open");
            // All plc*.log files in any subfolder are joined, so the check does not depend on the
            // daily file's exact name or folder.
            string daily = string.Concat(Directory.GetFiles("C:/CNSDRLOG", "plc*.log", SearchOption.AllDirectories).Select(File.ReadAllText));
            Assert.Contains(Child.Port + "串口打开成功", daily);
            Assert.Contains("FE-94-03-FD--SendBuffer", daily);
            Assert.Contains("FE-94-03-FD--ReadBuffer", daily);
            Assert.Contains("11-22--reciveBuffer", daily);
            Child.Close(frame, main);
        }

        [Fact]
        public void D6_TestWindowIsRecordedAndReopensAtTheNextStart()
        {
            Child.Reset();
            Child.Run(typeof(JobTests), nameof(OpenTestWindowAndExit));
            Child.Run(typeof(JobTests), nameof(TestWindowOpensAtStart));
        }

        internal static void OpenTestWindowAndExit()
        {
            Thread main = Child.StartProgram();
            Form frame = Child.WaitForm("Frm_Frame");
            Child.OnUi(frame, Child.Find<Button>(frame, "btn_test").PerformClick);
            Child.WaitForm("Frm_Test");
            // Opening the test window records its name followed by a bar.
            Assert.Equal("Frm_Test|", Utils.GetStringSetting("LastForm", ""));
            Child.Close(frame, main);
        }

        internal static void TestWindowOpensAtStart()
        {
            Thread main = Child.StartProgram();
            Form test = Child.WaitForm("Frm_Test");
            Child.OnUi(test, test.Close);
            // Closing the test window empties the setting; the default "?" keeps a missing setting
            // from passing.
            Child.WaitFor(() => Utils.GetStringSetting("LastForm", "?") == "");
            Child.Close(Child.WaitForm("Frm_Frame"), main);
        }

        [Fact]
        public void D7_SettingsAreSavedOnExitAndLoadedAtStart()
        {
            Child.Reset();
            Child.Run(typeof(JobTests), nameof(ChangeSettingsAndExit));
            Child.Run(typeof(JobTests), nameof(SettingsShownAtStart));
        }

        static readonly string[] settingBoxes = { "cmb_port", "cmb_baud", "cmb_stopBits", "cmb_dataBits", "cmb_parity" };

        internal static void ChangeSettingsAndExit()
        {
            Thread main = Child.StartProgram();
            Form frame = Child.WaitForm("Frm_Frame");
            // After Child.Reset the boxes show the defaults, with the port empty.
            Assert.Equal(new[] { "", "9600", "1", "8", "None" }, settingBoxes.Select(name => Child.Find<ComboBox>(frame, name).Text));
            Child.OnUi(frame, () =>
            {
                Child.Find<ComboBox>(frame, "cmb_port").Text = "/dev/ttyUSB7";
                Child.Find<ComboBox>(frame, "cmb_baud").Text = "19200";
                // Stop bits are picked as an item and parity by index, so index 1 must read back
                // as "Odd" at the next start.
                Child.Find<ComboBox>(frame, "cmb_stopBits").SelectedItem = "1.5";
                Child.Find<ComboBox>(frame, "cmb_dataBits").Text = "7";
                Child.Find<ComboBox>(frame, "cmb_parity").SelectedIndex = 1;
            });
            Child.Close(frame, main);
        }

        internal static void SettingsShownAtStart()
        {
            Thread main = Child.StartProgram();
            Form frame = Child.WaitForm("Frm_Frame");
            Assert.Equal(new[] { "/dev/ttyUSB7", "19200", "1.5", "7", "Odd" }, settingBoxes.Select(name => Child.Find<ComboBox>(frame, name).Text));
            Child.Close(frame, main);
        }

        [Fact]
        public void D8_TrackBarZonesLevelAndTicksFollowTheSize()
        {
            var bar = new DataTrackBar { Width = 400 };
            bar.SetLeft(0.25, Color.Green, Color.Red);
            bar.SetValue(10);
            // pal_left takes a quarter of 374 px, 93.5 cut to 93, and pal_right takes the
            // remaining 281; pb_value is the value 10 times 11 px, giving 110.
            Func<string, Control> part = name => bar.Controls.Find(name, false)[0];
            // 400 px snaps to 34 units of 11 px, 374 px, with 18 ticks 20 px apart.
            Assert.Equal(new[] { 93, 281, 110 }, new[] { part("pal_left").Width, part("pal_right").Width, part("pb_value").Width });
            Assert.Equal(new[] { Color.Green, Color.Red }, new[] { part("pal_left").BackColor, part("pal_right").BackColor });
            Assert.Equal(new[] { "5", "30" }, new[] { part("sLab4").Text, part("sLab18").Text });
            // The test expects tick labels to take the colour of the zone they sit in, so the zone
            // boundary near 93 px falls between sLab5 and sLab6.
            Assert.Equal(new[] { Color.Green, Color.Red }, new[] { part("sLab5").ForeColor, part("sLab6").ForeColor });
        }
    }
}
