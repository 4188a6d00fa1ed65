// The phone app's jobs P1-P23, each run as a user runs it through the host example,
// and read back from what the page shows or what the simulated radio received.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Plugin.BLE;
using SkiaSharp;
using TouchTracking;
using Xamarin.Forms;
using Xunit;
using P = q900.Q900Protocol;

namespace q900.Tests
{
    /// <summary>
    /// Sharing the "app" collection gives these tests the one AppFixture, and xUnit runs the tests
    /// of one collection one at a time, so they never drive the app together.
    /// </summary>
    [Collection("app")]
    public class JobTests
    {
        readonly AppFixture app;

        public JobTests(AppFixture app)
        {
            this.app = app;
            // xUnit builds a new instance for each test, so Ready runs before every test and puts
            // the app back on RadioPage with a polling connection, whatever the last test left
            // behind.
            app.Ready();
        }

        /// <summary>
        /// This is read through app.Radio each time, because Connect and P2 replace the radio the
        /// fixture points at.
        /// </summary>
        SimulatedRadio Radio => app.Radio;

        static string Shown(uint hz)
        {
            // "N0" in the invariant culture groups digits with commas, which are then swapped for
            // dots as the page shows them: 7123456 gives "7,123,456" and then "7.123.456".
            return hz.ToString("N0", CultureInfo.InvariantCulture).Replace(',', '.');
        }

        // Two runs of the host program on one folder: the second finds the module and radio chosen in the first.
        [Fact]
        public void P1_StartShowsRadioPageAndLoadsTheSavedChoiceInTheNextRun()
        {
            // The folder belongs to this test alone, so the runs read and write only each other's
            // files and not the fixture's storage.
            string storage = Directory.CreateTempSubdirectory("q900-runs-").FullName;
            string first = RunProgram(storage, "show", "tap BLE", "hold BLE", "tap old", "wait 2.5", "tap Radio FFF0", "quit");
            Assert.StartsWith("[RadioPage]", first.Split('\n')[2]);
            Assert.Contains("Button BTN_SETTING \"1k Hz\"", first);
            Assert.Contains("alert BLE CONNECT: FAILD", first);
            string second = RunProgram(storage, "tap BLE", "wait 1.5", "show", "quit");
            // The folder is deleted before the asserts, so a failing assert doesn't leave it
            // behind.
            Directory.Delete(storage, true);
            Assert.Contains("alert BLE CONNECT: SUCCESS", second);
            Assert.Contains("Button TXT_A \"7.095.000\"", second);
        }

        static string RunProgram(string storage, params string[] lines)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "q900Host.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            // The child host finds its files through the same variable the fixture sets for
            // itself.
            start.Environment["PCLSTORAGE_ROOT"] = storage;
            using (var program = Process.Start(start))
            {
                // All commands are written at once and then input is closed, so the host reaches
                // end of input after "quit".
                program.StandardInput.Write(string.Join("\n", lines) + "\n");
                program.StandardInput.Close();
                // Output is read to the end before WaitForExit, so a full output pipe can't leave
                // both processes waiting on each other.
                string output = program.StandardOutput.ReadToEnd();
                program.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void P2_LongPressOnBleChoosesTheModuleAndConnectsToAScannedRadio()
        {
            Assert.Contains("[BTModelSelect]", app.Run("hold BLE"));
            Assert.Contains("[BLEScan]", app.Run("tap new"));
            string setting = Path.Combine(app.Storage, "setting");
            // Choosing the layout writes ble_info at once, before any radio is picked.
            Assert.StartsWith("0000ffe0-0000-1000-8000-00805f9b34fb 0000ffe1", File.ReadAllText(Path.Combine(setting, "ble_info")));
            app.Until(() => app.Run("show").Contains("Button \"Radio FFE0\""));
            Assert.NotNull(app.Line("Radio FFF0"));
            // Both radios appear in the scan, but with the new layout chosen only Radio FFE0
            // connects, and Radio FFF0 gives the failure alert.
            Assert.Contains("alert BLE CONNECT: FAILD", app.Run("tap Radio FFF0"));
            Assert.Contains("[RadioPage]", app.Run("tap Radio FFE0"));
            // From here on the fixture and later tests address the new-layout radio, whose Id is
            // what ble_uuid now holds.
            app.Radio = SimulatedRadio.All.First(r => r.NewLayout);
            Assert.Equal(Radio.Id.ToString(), File.ReadAllText(Path.Combine(setting, "ble_uuid")));
            app.Until(() => app.Text("TXT_A") == Shown(Radio.FreqA));
        }

        [Fact]
        public void P3_ShortPressOnBleDisconnectsThenReconnectsToTheSavedRadio()
        {
            // A short press while connected disconnects, and the radio then gets no more polls.
            Assert.Contains("alert BLE: Disconnected", app.Run("tap BLE"));
            Assert.False(app.Polled());
            Assert.Contains("alert BLE CONNECT: SUCCESS", app.Run("tap BLE"));
            // The BLE button turns LightSkyBlue while connected.
            Assert.Contains("background=LightSkyBlue", app.Line("BTN_BLE"));
            Assert.True(app.Polled());
        }

        [Fact]
        public void P4_PageShowsTheRadioStatus()
        {
            (Radio.FreqA, Radio.FreqB, Radio.ModeA, Radio.Vfo, Radio.Rit, Radio.Xit, Radio.Filter) = (7123456, 21250000, 4, 0, 3, 12, 70);
            (Radio.Ext[14], Radio.Ext[11], Radio.T, Radio.HighPower) = (3, 5, true, true);
            // Waiting for the new frequency first means the single show below reflects the radio
            // state set above.
            app.Until(() => app.Text("TXT_A") == "7.123.456");
            string show = app.Run("show");
            // 13.8 is concatenated in the current culture, so the expected voltage text uses the
            // same decimal mark as the page.
            foreach (string line in new[]
            {
                "Button TXT_B \"21.250.000\" text=White background=#FF222222\n", "Label TXT_AB \"V-A\"", "Label TXT_MODE \"AM\"",
                "Label TXT_FILTER \"[2.3k]\"", "Label TXT_BW \"6k\"", "Label TXT_RIT_VALUE \"03\"", "Label TXT_XIT_VALUE \"12\"",
                "Label TXT_SPO_TYPE \"S\"", "Label TXT_SAA_TYPE \"AUD\"", "Label TXT_VOL \"" + 13.8 + "V\"",
                "Label TXT_POWER \"H\" text=Red", "Label TXT_TT \"T\" text=LightSkyBlue", "Label TXT_NR \"NR\" text=LightSkyBlue",
                "Frame FRAME_NB border=Gray", "Label TXT_TIME \"" + DateTime.Now.ToShortTimeString().Substring(0, 3),
            })
            {
                // The time check takes only the first three characters of the short time, so a
                // minute passing between page and assert doesn't break it.
                Assert.Contains(line, show);
            }
            // S/PO and SWR/ALC/AUD readings change while the test runs, so only their two-digit
            // form is checked.
            Assert.Matches("Label TXT_SPO \"\\d\\d\"", show);
            Assert.Matches("Label TXT_SAA \"\\d\\d\"", show);
            (Radio.Ext[11], Radio.T, Radio.HighPower, Radio.Filter, Radio.ModeA) = (0, false, false, 40, 1);
        }

        // Transmitting, the radio reports PO and ALC from its settings, so the bars have known lengths.
        [Fact]
        public void P5_CanvasesDrawTheMetersAndTheSpectrum()
        {
            (Radio.Transmitting, Radio.Power, Radio.HighPower) = (true, 100, false);
            // The finally stops transmitting even when an assert fails, so later tests see a
            // receiving radio.
            try
            {
                app.Until(() => app.Text("TXT_SPO_TYPE") == "PO" && app.Text("TXT_SAA_TYPE") == "ALC");
                app.Run("wait 0.2");
                string dir = Directory.CreateTempSubdirectory("q900-snap-").FullName;
                app.Run("snap " + dir);
                foreach (var (canvas, label) in new[] { ("Canvas1", "TXT_SPO"), ("Canvas2", "TXT_SAA") })
                {
                    using var bar = SKBitmap.Decode(Path.Combine(dir, canvas + ".png"));
                    // Each unit of the meter value is 3 pixels of bar. For a value of 50, pixel
                    // 149 must be bar red and pixel 151 background gray.
                    int end = int.Parse(app.Text(label)) * 3;
                    Assert.Equal(new SKColor(0xC4, 0x20, 0x20), bar.GetPixel(end - 1, 10));
                    Assert.Equal(new SKColor(0x80, 0x80, 0x80), bar.GetPixel(end + 1, 10));
                }
                using var spectrum = SKBitmap.Decode(Path.Combine(dir, "Canvas3.png"));
                int middle = spectrum.Height / 2;
                // Across the middle row of the spectrum there must be pink just above it and a
                // bluish fill just below it.
                Assert.Contains(Enumerable.Range(0, spectrum.Width), x => spectrum.GetPixel(x, middle - 2) == SKColors.Pink);
                Assert.Contains(Enumerable.Range(0, spectrum.Width), x => spectrum.GetPixel(x, middle + 2).Blue > 0x40);
                Assert.True(spectrum.GetPixel(spectrum.Width * 3 / 4 + 4, 5).Red > 0x30, "passband");
                Directory.Delete(dir, true);
            }
            finally
            {
                Radio.Transmitting = false;
            }
        }

        [Fact]
        public void P6_DialStepsTheActiveVfoBySetPageStep()
        {
            Assert.Contains("[SetPage]", app.Run("tap BTN_SETTING"));
            app.Run("tap 10k HZ");
            // The SetPage choice shows on the setting button once it is applied.
            app.Until(() => app.Text("BTN_SETTING") == "10k Hz");
            uint start = Radio.FreqA;
            // At the 10k step, dial 40 moves the frequency one step up and dial -70 two steps
            // down, ending 10 kHz below the start.
            app.Run("dial 40");
            app.Until(() => Radio.FreqA == start + 10000);
            app.Run("dial -70");
            app.Until(() => Radio.FreqA == start - 10000);
            // Dial tap 1 steps up once and dial tap 2 steps down once.
            app.Run("dial tap 1");
            app.Until(() => Radio.FreqA == start);
            app.Run("dial tap 2");
            app.Until(() => Radio.FreqA == start - 10000);
            // Clockwise across the dial's left side, 15 degrees and then 35 more: one step.
            var dial = ((NavigationPage)Application.Current.MainPage).CurrentPage.FindByName<View>("ctn_rotary");
            // At turns an angle in degrees into a point 50 units from the dial's centre, with y
            // subtracted because screen y grows downward.
            Point At(double a) => new Point(dial.Width / 2 + 50 * Math.Cos(a * Math.PI / 180), dial.Height / 2 - 50 * Math.Sin(a * Math.PI / 180));
            // The touch events are raised on the main thread, where the dial's effect expects
            // them.
            Device.BeginInvokeOnMainThread(() =>
            {
                // -170 and 175 lie on either side of the ±180 seam, so the dial must count the
                // move across it as short, not as nearly a full turn.
                foreach (var (type, a) in new[] { (TouchActionType.Pressed, -170.0), (TouchActionType.Moved, 175.0), (TouchActionType.Moved, 140.0), (TouchActionType.Released, 140.0) })
                {
                    dial.Effects.OfType<TouchEffect>().Single().OnTouchAction(dial, new TouchActionEventArgs(0, type, At(a), type != TouchActionType.Released));
                }
            });
            app.Until(() => Radio.FreqA == start);
            // After half a second the frequency is still back at the start, so the drag made
            // exactly one step.
            app.Run("wait 0.5");
            Assert.Equal(start, Radio.FreqA);
            // The step goes back to 1k Hz, where the other tests expect it.
            app.Run("tap BTN_SETTING");
            app.Run("tap 1k HZ");
        }

        [Fact]
        public void P7_TouchingTheSpectrumTunesToThatPoint()
        {
            string dir = Directory.CreateTempSubdirectory("q900-snap-").FullName;
            // snap prints each image's size after its name, and the width of Canvas3 is the number
            // before the "x".
            double width = double.Parse(app.Run("snap " + dir).Split("Canvas3.png ")[1].Split('x')[0]);
            Directory.Delete(dir, true);
            uint start = Radio.FreqA;
            // Touching at 7/8 of the width tunes 6000 Hz above the current frequency. Invariant
            // formatting keeps the decimal point a dot in the command.
            app.Run(FormattableString.Invariant($"spectrum {width * 7 / 8}"));
            app.Until(() => Radio.FreqA == start + 6000);
        }

        [Fact]
        public void P8_TypedFrequencyIsSentAndAnEmptyAnswerSendsNothing()
        {
            Assert.Contains("prompt Freq A", app.Run("tap TXT_A"));
            app.Run("7074000");
            app.Until(() => Radio.FreqA == 7074000);
            Assert.Contains("prompt Freq B", app.Run("tap TXT_B"));
            app.Run("14200000");
            app.Until(() => Radio.FreqB == 14200000);
            app.Run("tap TXT_A");
            // An empty answer to the prompt must add no non-poll frame.
            Assert.Empty(app.Sent(() => app.Run(""), 0));
            // Nor does a frequency that is no whole number of hertz, and the page goes on.
            app.Run("tap TXT_A");
            // A fractional answer is refused in the same way, and polling continues afterwards.
            Assert.Empty(app.Sent(() => app.Run("7.074"), 0));
            app.Until(app.Polled);
        }

        [Fact]
        public void P9_ModeButtonsSetTheActiveVfoMode()
        {
            string[] modes = { "USB", "LSB", "CWR", "CWL", "AM", "WFM", "NFM", "DIGI" };
            // Each mode's index in this array is the value the radio stores for that mode, and the
            // loop runs from DIGI down to USB.
            for (int i = modes.Length - 1; i >= 0; i--)
            {
                app.Run("tap " + modes[i]);
                app.Until(() => app.Line("BTN_" + modes[i]).Contains("background=Green") && app.Text("TXT_MODE") == modes[i]);
                Assert.Equal(i, Radio.ModeA);
            }
            // LSB is left active for the tests that follow.
            app.Run("tap LSB");
        }

        [Fact]
        public void P10_PttTransmitsWhileHeld()
        {
            // Holding PTT sends command 7 with 1 and then with 0, and the radio ends in receive.
            var sent = app.Sent(() => app.Run("hold PTT"), 2);
            Assert.Equal(new[] { AppFixture.Frame(7, 1), AppFixture.Frame(7, 0) }, sent);
            Assert.False(Radio.Transmitting);
            // A tap shorter than the press's wait still ends in receive.
            Assert.Equal(sent, app.Sent(() => app.Run("tap PTT"), 2));
            Assert.False(Radio.Transmitting);
        }

        [Fact]
        public void P11_ABTapSwitchesVfoAndHoldSendsAB2()
        {
            app.Run("tap A/B");
            // After the switch, the top frequency shows VFO B's frequency and the label reads V-B.
            app.Until(() => app.Text("TXT_AB") == "V-B" && app.Text("TXT_A") == Shown(Radio.FreqB));
            Assert.Equal(1, Radio.Vfo);
            app.Run("tap A/B");
            app.Until(() => app.Text("TXT_AB") == "V-A");
            // A hold doesn't switch the VFO: it sends only the AB frame with 2.
            Assert.Equal(new[] { P.AB(2) }, app.Sent(() => app.Run("hold A/B"), 1));
        }

        [Fact]
        public void P12_NrNbTapSwapsThemAndHoldSwitchesOffOrOn()
        {
            (Radio.Ext[11], Radio.Ext[12]) = (0, 0);
            // Both indicators start gray once the radio reports zero.
            app.Until(() => app.Line("TXT_NR").Contains("Gray") && app.Line("TXT_NB").Contains("Gray"));
            // A hold turns NR on, a tap swaps NR for NB, and a second hold turns both off again.
            app.Run("hold NR/NB");
            app.Until(() => app.Line("TXT_NR").Contains("LightSkyBlue") && app.Line("FRAME_NR").Contains("border=LightSkyBlue"));
            app.Run("tap NR/NB");
            app.Until(() => app.Line("TXT_NB").Contains("LightSkyBlue") && app.Line("TXT_NR").Contains("Gray"));
            app.Run("hold NR/NB");
            app.Until(() => app.Line("TXT_NR").Contains("Gray") && app.Line("TXT_NB").Contains("Gray"));
        }

        [Fact]
        public void P13_TTapTogglesAndHoldSendsTT2()
        {
            Radio.T = false;
            app.Until(() => app.Line("TXT_TT").Contains("text=Gray"));
            app.Run("tap T");
            app.Until(() => app.Line("TXT_TT").Contains("text=LightSkyBlue"));
            app.Run("tap T");
            app.Until(() => app.Line("TXT_TT").Contains("text=Gray"));
            // A hold sends one TT frame with 2 rather than toggling.
            Assert.Equal(new[] { P.TT(2) }, app.Sent(() => app.Run("hold T"), 1));
        }

        [Fact]
        public void P14_PaTapSetsThePowerAndHoldTogglesHighPower()
        {
            Assert.Contains("[PAPage]", app.Run("tap PA"));
            app.Run("slide S_power 47");
            // A slider value of 47 arrives at the radio as 50, and the page shows that value in
            // brackets.
            app.Until(() => Radio.Power == 50);
            Assert.Equal("(50)", app.Text("TXT_power"));
            app.Run("back");
            Radio.HighPower = false;
            app.Until(() => app.Line("TXT_POWER").Contains("\"L\" text=Green"));
            app.Run("hold PA");
            app.Until(() => app.Line("TXT_POWER").Contains("\"H\" text=Red"));
            app.Run("hold PA");
            app.Until(() => !Radio.HighPower);
            // The power goes back to 100 for P5's meter lengths.
            Radio.Power = 100;
        }

        [Fact]
        public void P15_BwTapChoosesAFilterAndHoldSetsTheSpectrum()
        {
            // LSB is set first because FilterPage lists the filters of the current mode.
            app.Run("tap LSB");
            app.Until(() => app.Text("TXT_MODE") == "LSB");
            Assert.Contains("[FilterPage]", app.Run("tap BW"));
            Assert.Contains("[RadioPage]", app.Run("tap 500_2.6k"));
            // Choosing 500_2.6k sets filter 30 on the radio and returns to RadioPage.
            app.Until(() => Radio.Filter == 30);
            app.Until(() => app.Text("TXT_FILTER") == "[500_2.6k]");
            Assert.Contains("[BWPage]", app.Run("hold BW"));
            app.Run("slide S_REF 12");
            // The S_REF slider value lands in Ext[15].
            app.Until(() => Radio.Ext[15] == 12);
            // Checking R3 sends SpecMode with 2.
            Assert.Equal(new[] { P.SpecMode(2) }, app.Sent(() => app.Run("check R3"), 1));
            app.Run("tap 6k");
            app.Run("back");
            app.Until(() => app.Text("TXT_BW") == "6k");
        }

        [Fact]
        public void P16_DspPageSetsNoiseReduction()
        {
            Assert.Contains("[DSPPage]", app.Run("tap DSP"));
            app.Run("slide S_NR 150");
            app.Until(() => Radio.Ext[11] == 150);
            Assert.Equal("(150)", app.Text("TXT_NR"));
            // NR goes back to 0 so P12 and P4 don't see it set.
            app.Run("slide S_NR 0");
        }

        [Fact]
        public void P17_AfPageSetsTheSpeakerVolume()
        {
            Assert.Contains("[AFPage]", app.Run("tap AF"));
            app.Run("slide S_SVOL 20");
            // The speaker volume slider sets Ext[0], and the RF gain slider in P18 sets Ext[6].
            app.Until(() => Radio.Ext[0] == 20);
            Assert.Equal("(20)", app.Text("TXT_SVOL"));
        }

        [Fact]
        public void P18_RfPageSetsTheRfGain()
        {
            Assert.Contains("[RFPage]", app.Run("tap RF"));
            app.Run("slide S_RFG 50");
            app.Until(() => Radio.Ext[6] == 50);
            Assert.Equal("(50)", app.Text("TXT_RFG"));
        }

        [Fact]
        public void P19_SplitTapTogglesVfoBAndHoldSetsTheTones()
        {
            // Split counts as on while TXT_B is visible. The tap must send the opposite state: 0
            // when on and 1 when off.
            bool split = !app.Line("TXT_B").Contains("opacity=0");
            Assert.Equal(new[] { P.SPLIT(split ? (byte)0 : (byte)1) }, app.Sent(() => app.Run("tap SPLIT"), 1));
            app.Until(() => app.Line("TXT_B").Contains("opacity=0") == split);
            app.Run("tap SPLIT");
            app.Until(() => app.Line("TXT_B").Contains("opacity=0") != split);
            Assert.Contains("[CTCSSPage]", app.Run("hold SPLIT"));
            app.Run("pick CTCSS 5");
            app.Run("pick RTCSS 7");
            // The two tone pickers set Ext[17] and Ext[18].
            app.Until(() => Radio.Ext[17] == 5 && Radio.Ext[18] == 7);
        }

        [Fact]
        public void P20_ChannelsAreSavedTunedDeletedAndEdited()
        {
            Assert.Contains("[CHSavePage]", app.Run("hold CH"));
            // Saving without a name raises an error and stays on the page.
            Assert.Contains("alert ERROR", app.Run("tap Save"));
            app.Run("type name HOME,40m");
            app.Run("pick P_CHS 7");
            Assert.Contains("[RadioPage]", app.Run("tap Save"));
            uint saved = Radio.FreqA;
            Radio.FreqA = 14074000;
            Assert.Contains("[CHPage]", app.Run("tap CH"));
            // The comma typed in the name shows as a space, and the channel lists the frequency
            // held when it was saved.
            Assert.Contains("Label \"07\"\nLabel \"HOME 40m\"\nLabel \"" + saved + "\"", app.Run("show"));
            // Tuning away first means only the channel tap can bring the radio back to the saved
            // frequency.
            app.Run("tap 07");
            app.Until(() => app.Page == "[RadioPage]");
            app.Until(() => Radio.FreqA == saved);
            app.Run("tap CH");
            // Editing channel 07 to number 08 keeps its frequency, as the tap on 08 shows.
            Assert.Contains("[CHSavePage]", app.Run("swipe 07 Edit"));
            app.Run("pick P_CHS 8");
            Assert.Contains("[CHPage]", app.Run("tap Save"));
            Radio.FreqA = 14074000;
            app.Run("tap 08");
            app.Until(() => app.Page == "[RadioPage]");
            app.Until(() => Radio.FreqA == saved);
            app.Run("tap CH");
            app.Run("swipe 07 Delete");
            // After deletion, 07 shows the None entry rather than disappearing from the list.
            Assert.Contains("Label \"07\"\nLabel \"None\"\nLabel \"438500000\"", app.Run("show"));
        }

        [Fact]
        public void P21_BandPageTunesToTheBand()
        {
            Assert.Contains("[BandPage]", app.Run("tap BAND"));
            // The 14M button sends band 6, the same number ChSavePage gives 14 MHz.
            Assert.Equal(new[] { P.BAND(6) }, app.Sent(() => app.Run("tap 14M"), 1));
            app.Until(() => app.Text("TXT_A") == "14.000.000");
        }

        [Fact]
        public void P22_AboutTapShowsTheVersionAndHoldTheLastFrames()
        {
            Assert.Contains("[AboutPage]", app.Run("tap ABOUT"));
            Assert.NotNull(app.Line("Version 0.8"));
            app.Run("back");
            Assert.Contains("[LogPage]", app.Run("hold ABOUT"));
            // The log shows a literal backslash-n pair between frames, so the pattern escapes it
            // twice. The first frame listed is the status answer and the second is the 2E frame.
            Assert.Matches("^ A5 A5 A5 A5 1B 0B .*\\\\n\\\\n A5 A5 A5 A5 1D 2E ", app.Text("TXT_LOG"));
            // The radio answers in notifications of at most 20 bytes; LogPage shows the frames BLE_OnRX made of them.
            string[] frames = app.Text("TXT_LOG").Split("\\n\\n");
            byte[] status = Bytes(frames[0]), ext = Bytes(frames[1]);
            // With the four A5 bytes and the length byte counting command, data and CRC, a length
            // of 27 makes 32 bytes in all.
            Assert.Equal((32, 34), (status.Length, ext.Length));
            Assert.True(P.CheckBuff(status) && P.CheckBuff(ext));
            // The radio's 138 is what P4 shows as 13.8V.
            Assert.Equal((Radio.FreqA, (byte)138), (P.STATUS_RES(status).VFOA_FREQ, P.STATUS_RES(status).Vol));
            // In the 34-byte frame, 6 header bytes come before the 26 Ext bytes and the CRC
            // follows them.
            Assert.Equal(Radio.Ext, ext.Skip(6).Take(26));
        }

        static byte[] Bytes(string hex)
        {
            // Bytes splits on spaces and reads each part as a hex byte.
            return hex.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(b => Convert.ToByte(b, 16)).ToArray();
        }

        [Fact]
        public void P23_LostLinkAlertsAndStopsUpdates()
        {
            // If the link is down, two short presses leave it connected whatever the starting
            // state.
            if (!app.Line("BTN_BLE").Contains("LightSkyBlue"))
            {
                app.Run("tap BLE");
                app.Run("tap BLE");
            }
            try
            {
                Assert.Contains("alert BLE: Connection Lost", app.Run("radio off"));
                // The BLE button goes back to its dark background when the link is lost.
                Assert.Contains("background=#FF222222", app.Line("BTN_BLE"));
                Radio.SwitchOn();
                // the status is dropped, so a short press connects again rather than disconnecting
                Assert.Contains("alert BLE CONNECT: SUCCESS", app.Run("tap BLE"));
            }
            finally
            {
                // The finally switches the radio on even when an assert fails, so the next Ready
                // finds it.
                Radio.SwitchOn();
            }
        }
    }
}
