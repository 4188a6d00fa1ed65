using System.Linq;
using NORSABEX.Cache;
using NORSABEX.Model;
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
            LogCache.Ini(3);
            try
            {
                for (byte i = 0; i < 5; i++)
                {
                    LogCache.AddBuffer("b", new[] { i });
                }
                Assert.Equal(new[] { "b02-", "b03-", "b04-" }, LogCache.Get(10).Select(log => log.log));
            }
            finally
            {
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
            Assert.Equal(new byte[1], SerialPortControl.SendBuffer(new byte[] { 0xFE }, 0, true));
        }

        [Fact]
        public void CloseAndReopenBeforeAnyOpenFail()
        {
            Child.Run(typeof(RuleTests), nameof(CloseAndReopenFirst));
        }

        internal static void CloseAndReopenFirst()
        {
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
            Program.SetOpenOrCloseForm("Frm_Test", true);
            Program.SetOpenOrCloseForm("Frm_Test", true);
            Assert.Equal("Frm_Test|", Utils.GetStringSetting("LastForm", ""));
            Program.SetOpenOrCloseForm("Frm_Test", false);
            Assert.Equal("", Utils.GetStringSetting("LastForm", ""));
        }

        [Fact]
        public void UserConfigSurvivesASaveAndALoad()
        {
            Child.Reset();
            Child.Run(typeof(RuleTests), nameof(SaveThenLoad));
        }

        internal static void SaveThenLoad()
        {
            Program.userConfig = new UserConfig { PortName = "/dev/ttyUSB7", BaudRate = 19200, StopBits = "1.5", DataBits = 7, Parity = 1 };
            Program.SaveUserConfig();
            Program.userConfig = new UserConfig();
            Program.LoadUserConfig();
            UserConfig loaded = Program.userConfig;
            Assert.Equal(new object[] { "/dev/ttyUSB7", 19200, "1.5", 7, 1 }, new object[] { loaded.PortName, loaded.BaudRate, loaded.StopBits, loaded.DataBits, loaded.Parity });
        }
    }
}
