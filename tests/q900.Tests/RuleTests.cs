// The rules the jobs rest on: frames and their CRC, the status parser, FFT frames joined from
// 20-byte notifications, FilterPage's filters per mode and the band CHSavePage gives a frequency.
using System;
using System.IO;
using System.Linq;
using System.Text;
using Plugin.BLE;
using q900.Views;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;
using P = q900.Q900Protocol;

namespace q900.Tests
{
    /// <summary>
    /// FrameTests checks GenBuff's frame layout and CRC without the app.
    /// </summary>
    public class FrameTests
    {
        [Fact]
        public void GenBuffFramesLengthCommandDataAndTheirCrc()
        {
            // 0x29B1 is the known CRC-16/CCITT-FALSE check value for the input "123456789".
            Assert.Equal(0x29B1, P.CRC16Check(Encoding.ASCII.GetBytes("123456789"), 9));
            byte[] frame = P.GenBuff(9, new byte[] { 1, 2, 3 });
            // The length byte 6 counts the command, the three data bytes and the two CRC bytes.
            Assert.Equal(new byte[] { 0xA5, 0xA5, 0xA5, 0xA5, 6, 9, 1, 2, 3 }, frame.Take(9));
            ushort crc = P.CRC16Check(new byte[] { 6, 9, 1, 2, 3 }, 5);
            // The CRC covers the length byte through the data and is appended high byte first.
            Assert.Equal(new[] { (byte)(crc >> 8), (byte)crc }, frame.Skip(9));
            // A STATUS request has no data, so its length byte is 3.
            Assert.Equal(new byte[] { 0xA5, 0xA5, 0xA5, 0xA5, 3, 0x0B }, P.STATUS().Take(6));
        }

        [Fact]
        public void CheckBuffTakesAWholeFrameAndRefusesAnyCorruptedByte()
        {
            byte[] frame = P.Freq(7074000, 14074000);
            Assert.True(P.CheckBuff(frame));
            // The four A5 header bytes are not tested. Flipping one bit in any later byte must
            // make CheckBuff refuse the frame.
            for (int i = 4; i < frame.Length; i++)
            {
                // ToArray makes a fresh copy, so each flip starts from the valid frame.
                byte[] bad = frame.ToArray();
                bad[i] ^= 0x10;
                Assert.False(P.CheckBuff(bad), "byte " + i);
            }
        }
    }

    public class StatusParserTests
    {
        // A status frame: VFO B active, filter 30, S/PO byte spo and SWR/ALC/AUD byte saa.
        static Q900ProtocolStatus Parse(byte vfo, byte filter, byte spo, byte saa)
        {
            return P.STATUS_RES(P.GenBuff(0x0B, new byte[] { 1, 7, 2, 0, 0x6B, 0xF0, 0xD0, 0, 0xD6, 0xC0, 0x90, vfo, 1, 0, 0, filter, 3, 138, 12, 34, 56, 0x31, spo, saa }));
        }

        [Fact]
        public void VfosModesAndFilterEdges()
        {
            var s = Parse(1, 30, 5, 0);
            Assert.True(s.check);
            Assert.Equal((true, EMODE.DIGI, EMODE.CWR, 7074000u, 14074000u, EChannel.VFO_B), (s.IsPTT, s.VFOA_MODE, s.VFOB_MODE, s.VFOA_FREQ, s.VFOB_FREQ, s.Channel));
            Assert.Equal((500u, 2600u, ESPECBW.K6, (byte)138), (s.FilterBW_L, s.FilterBW_H, s.SpecBW, s.Vol));
            Assert.Equal((true, false, true, true), (s.EN_BT, s.EN_GPS, s.EN_T, s.EN_HP));
            Assert.Equal(EChannel.VFO_A, Parse(0, 30, 5, 0).Channel);
            // Filter 0 in an otherwise valid status makes check false.
            Assert.False(Parse(0, 0, 5, 0).check);
        }

        [Theory]
        [InlineData(0x05, 0, 5, 0)]
        [InlineData(0x94, 1, 0, 20)]
        public void SOrPo(byte spo, byte type, byte s, byte po)
        {
            // The top bit of the S/PO byte picks PO and the rest is the value, so 0x94 gives type
            // 1 with PO 20.
            var status = Parse(0, 30, spo, 0);
            Assert.Equal((type, s, po), (status.SPO_TYPE, status.S_TABLE, status.PO_TABLE));
        }

        [Theory]
        [InlineData(0x07, 0, 7, 0, 0)]
        [InlineData(0x47, 1, 0, 7, 0)]
        [InlineData(0x87, 2, 0, 0, 7)]
        public void SwrAlcOrAud(byte saa, byte type, byte swr, byte alc, byte aud)
        {
            // The top two bits of this byte pick SWR, ALC or AUD: for example, 0x47 gives type 1
            // with ALC 7.
            var status = Parse(0, 30, 5, saa);
            Assert.Equal((type, swr, alc, aud), (status.SAA_TYPE, status.SWR, status.ALC, status.AUD));
        }
    }

    /// <summary>
    /// PageRuleTests shares the one AppFixture with JobTests through the "app" collection.
    /// </summary>
    [Collection("app")]
    public class PageRuleTests
    {
        readonly AppFixture app;

        public PageRuleTests(AppFixture app)
        {
            this.app = app;
        }

        // The carrier, 12 kHz below the tuned frequency, is drawn at the middle of the spectrum.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FftIsJoinedFromItsPieces(bool newLayout)
        {
            app.Ready();
            if (app.Radio.NewLayout != newLayout)
            {
                // Connect is used only when the current radio has the other layout.
                app.Connect(newLayout);
            }
            try
            {
                (app.Radio.Vfo, app.Radio.FreqA) = (0, SimulatedRadio.CarrierFreq + 12000);
                // The wait lets joined FFT frames reach the canvas before the snapshot.
                app.Run("wait 1");
                string dir = Directory.CreateTempSubdirectory("q900-snap-").FullName;
                app.Run("snap " + dir);
                using var spectrum = SKBitmap.Decode(Path.Combine(dir, "Canvas3.png"));
                Directory.Delete(dir, true);
                // Top finds the first pink row from the top, so a smaller value means a higher
                // trace.
                int Top(int x) => Enumerable.Range(0, spectrum.Height).First(y => spectrum.GetPixel(x, y) == SKColors.Pink);
                // The peak is the column with the highest trace among columns 2 to 2/3 of the
                // width plus one, and it must be within 6 pixels of the middle.
                int peak = Enumerable.Range(2, spectrum.Width * 2 / 3).OrderBy(Top).First();
                Assert.InRange(peak, spectrum.Width / 2 - 6, spectrum.Width / 2 + 6);
                Assert.True(Top(peak) < spectrum.Height / 4 && Top(spectrum.Width / 4) > spectrum.Height / 3);
            }
            finally
            {
                // The finally reconnects to the new layout, which JobTests and Ready expect.
                if (!app.Radio.NewLayout)
                {
                    app.Connect(true);
                }
            }
        }

        [Theory]
        [InlineData(EMODE.AM, 21, "1.4k", "10.0k")]
        [InlineData(EMODE.CWL, 33, "250_550", "0_2.5k")]
        [InlineData(EMODE.USB, 62, "250_550", "0_10.0k")]
        [InlineData(EMODE.NFM, 3, "7.2k", "12.0k")]
        public void FilterPageListsTheFiltersOfTheMode(EMODE mode, int count, string first, string last)
        {
            // FilterPage reads the static currentMode when it is built, so the mode is set first.
            RadioPage.currentMode = mode;
            var buttons = new FilterPage().Descendants().OfType<Button>().Select(b => b.Text).ToList();
            Assert.Equal((count, first, last), (buttons.Count, buttons[0], buttons[count - 1]));
        }

        [Fact]
        public void ChSavePageGivesAFrequencyTheBandWhoseLowerEdgeItReaches()
        {
            uint[] edges = { 1800000, 3500000, 5000000, 7000000, 10000000, 14000000, 18000000, 21000000, 24000000, 28000000, 50000000, 100000000, 400000000 };
            byte BandOf(uint hz)
            {
                var ch = new CHItem { VFOA = hz };
                new CHSavePage(ch);
                return ch.Band;
            }
            for (int band = 1; band <= edges.Length; band++)
            {
                // Each edge gives its band and one hertz below gives the band before. For example,
                // 14000000 gives 6, 13999999 gives 5, and 1799999 gives 0.
                Assert.Equal((band, band - 1), (BandOf(edges[band - 1]), BandOf(edges[band - 1] - 1)));
            }
            // The test leaves RadioPage.EnableUpdate true for the tests that share the app.
            RadioPage.EnableUpdate = true;
        }
    }
}
