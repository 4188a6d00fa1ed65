/*
 * Drives a radio control page: it draws two meter bars and a spectrum with a waterfall on Skia
 * canvases from the latest status and fft data, and it turns touches on a rotary image and on the
 * spectrum into frequency commands sent over BLE. Buttons are timed from Pressed to Released with
 * their own Stopwatch; a hold under 500 ms counts as a tap and usually opens another page.
 * Handlers read the shared fields status and ext and do nothing while these are null. The BLE lost
 * and disconnected handlers clear status. User actions set the static EnableUpdate to false first
 * and back to true when done.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Plugin.BLE.Abstractions.Contracts;
using PCLStorage;
using System.Diagnostics;

namespace q900.Views
{
    public partial class RadioPage : ContentPage
    {
        /// <summary>
        /// Static, so one flag is shared by every page instance. Every assignment clears buff,
        /// whether the value changes or not, so turning updates on or off also discards whatever
        /// buff holds.
        /// </summary>
        public static bool EnableUpdate
        {
            get { return _EnableUpdate; }
            set
            {
                _EnableUpdate = value;
                buff.Clear();
            }
        }

        public string look_at_this = "我和你们说，q900的固件超级多bug。接他们接口还要帮他们找bug。。。心累";

        public bool rotary_lock = false;
        /// <summary>
        /// Read by the drawing methods and by every command handler, which check it for null first.
        /// The BLE lost and disconnected handlers reset it to null.
        /// </summary>
        private Q900ProtocolStatus status = null;
        private Q900Protocol_EXT ext = null;
        private byte[] status_log = null;
        private byte[] ext_log = null;
        /// <summary>
        /// Holds 60 rows of bins. OnDrawTable3 draws row 0 as the live spectrum line and draws each
        /// non-null row from index 0 up as one waterfall line.
        /// </summary>
        private byte[][] fft = new byte[60][];

        private byte send_state = 0;
        /// <summary>
        /// lastD is the finger's last angle around the rotary centre, in degrees. totalD adds up
        /// turning since the last frequency step and goes back to 0 after each ±30° step or on
        /// release.
        /// </summary>
        private double lastD = 0, totalD = 0;
        /// <summary>
        /// These are working copies of both VFO frequencies, taken from status on press and stepped
        /// by RotaryStep. Both values are always sent together, because Q900Protocol.Freq takes
        /// both.
        /// </summary>
        private uint lastFreqA = 0, lastFreqB = 0;
        /// <summary>
        /// Incremented on each Pressed event of the rotary gesture, so a two-finger touch reaches
        /// 2. The Released handler reads it to choose the step direction for a tap and then resets
        /// it.
        /// </summary>
        private byte fingerCount = 0;
        /// <summary>
        /// Set once a frequency command has gone out in the current gesture. The tap-to-step logic
        /// on release is skipped after real turning.
        /// </summary>
        private bool rotary_hasSend = false;

        //=FFT=
        double touch_fft_x = 0;
        //=================BLE=========================
        bool IsBLEConnecting = false;
        int fftDelay = 0;

        /// <summary>
        /// Each Stopwatch pairs with one button's Pressed/Released handlers. Pressed resets and
        /// starts it, and Released compares ElapsedMilliseconds against 500 to tell a tap from a
        /// hold.
        /// </summary>
        Stopwatch SW_BAND = new Stopwatch();
        Stopwatch SW_SPLIT = new Stopwatch();
        Stopwatch SW_AF = new Stopwatch();
        Stopwatch SW_RF = new Stopwatch();
        Stopwatch SW_CH = new Stopwatch();
        Stopwatch SW_TURN = new Stopwatch();
        Stopwatch SW_AB = new Stopwatch();
        Stopwatch SW_NR = new Stopwatch();
        Stopwatch SW_DSP = new Stopwatch();
        Stopwatch SW_PA = new Stopwatch();
        Stopwatch SW_BW = new Stopwatch();
        Stopwatch SW_PTT = new Stopwatch();
        Stopwatch SW_USB = new Stopwatch();
        Stopwatch SW_LSB = new Stopwatch();
        Stopwatch SW_CWR = new Stopwatch();
        Stopwatch SW_CWL = new Stopwatch();
        Stopwatch SW_AM = new Stopwatch();
        Stopwatch SW_WFM = new Stopwatch();
        Stopwatch SW_NFM = new Stopwatch();
        Stopwatch SW_DIGI = new Stopwatch();
        Stopwatch SW_BLE = new Stopwatch();
        Stopwatch SW_SETTING = new Stopwatch();
        Stopwatch SW_ABOUT = new Stopwatch();

        public RadioPage()
        {
            InitializeComponent();

            //一定要记得设备真实像素为缩放前，不然得到的坐标和你自己设计的对应不起来捏
            Canvas1.IgnorePixelScaling = true;
            Canvas2.IgnorePixelScaling = true;
            Canvas3.IgnorePixelScaling = true;

            SizeChanged += RadioPage_SizeChanged;

            // BLE is initialised before the RX, disconnect and lost handlers are attached.
            BLE.Init();
            BLE.OnRX += BLE_OnRX;
            BLE.OnDisconnected += BLE_OnDisconnected;
            BLE.OnLosted += BLE_OnLosted;

            // .Result blocks the constructor until the folder call finishes. OpenIfExists reuses
            // an existing "setting" folder instead of failing.
            var folder = FileSystem.Current.LocalStorage.CreateFolderAsync("setting", CreationCollisionOption.OpenIfExists).Result;
            try
            {
                // Any failure here, such as a missing or unreadable file, lands in the empty catch
                // below. In that case the Q900Protocol BLE identifiers keep whatever values they
                // already had.
                var file = folder.GetFileAsync("ble_info").Result;
                var text = file.ReadAllTextAsync().Result;
                if (text != null)
                {
                    // The file text is expected to hold three space-separated tokens: service, rx
                    // and tx. With fewer tokens the indexing throws and is caught, so none of the
                    // later assignments happen; extra tokens are ignored.
                    var bleInfo = text.Split(new char[] { ' ' });
                    Q900Protocol.ble_service = bleInfo[0];
                    Q900Protocol.ble_rx = bleInfo[1];
                    Q900Protocol.ble_tx = bleInfo[2];
                }
            }
            catch
            {
                ;
            }

            // Both loops start only after the handlers are wired and the saved BLE identifiers are
            // loaded.
            AnimationLoop();
            ActionLoop();
        }

        /// <summary>
        /// Unlike BLE_OnDisconnected, this handler also sets the BLE button back to dark grey
        /// (34,34,34) before showing the alert.
        /// </summary>
        private void BLE_OnLosted(object sender, EventArgs e)
        {
            status = null;
            EnableUpdate = false;
            BTN_BLE.BackgroundColor = Color.FromRgb(34, 34, 34);
            DisplayAlert("BLE", "Connection Lost", "OK");
        }

        private void BLE_OnDisconnected(object sender, EventArgs e)
        {
            status = null;
            EnableUpdate = false;
            DisplayAlert("BLE", "Disconnected", "OK");
        }

        private void RadioPage_SizeChanged(object sender, EventArgs e)
        {
            
            // Scales the rotary image to its height relative to 160 units; for example, a height
            // of 240 gives a scale of 1.5. Scale is set only when it exceeds 1, so the image is
            // never shrunk.
            var scale = img_rotary.Height / 160.0f;
            if (scale > 1.0f)
            {
                img_rotary.Scale = scale;
            }

            // On widths of 360 or less, both meter layouts are narrowed to 120.
            if ( this.Width <= 360 )
            {
                Layout_canvas1.WidthRequest = 120;
                Layout_canvas2.WidthRequest = 120;
            }
        }

        //====Power1===
         void OnDrawTable1(object sender, SKPaintSurfaceEventArgs args)
        {
            // Draws one red bar, 30 high, from the left edge. Its width is the S meter reading or
            // the power output reading times 3, chosen by SPO_TYPE; for example, S_TABLE 40 gives
            // 120 px. With no status the width stays 0 and only the grey background shows.
            SKCanvas canvas = args.Surface.Canvas;

            SKPaint p = new SKPaint();
            p.Color = Color.FromRgb(0xC4, 0x20, 0x20).ToSKColor();
            p.StrokeWidth = 2f;

            canvas.Clear(Color.Gray.ToSKColor());

            int barWidth = 0;
            if (status != null)
            {
                if ((ESPO_TYPE)status.SPO_TYPE == ESPO_TYPE.S)
                {
                    barWidth = status.S_TABLE * 3;
                }
                else
                {
                    barWidth = status.PO_TABLE * 3;
                }
            }
            canvas.DrawRect(0, 0, barWidth, 30, p);
        }

        //====Power2==
        void OnDrawTable2(object sender, SKPaintSurfaceEventArgs args)
        {
            // Works like OnDrawTable1, but the bar shows SWR, ALC, or AUD for any other SAA_TYPE,
            // each times 3 pixels.
            SKCanvas canvas = args.Surface.Canvas;

            SKPaint p = new SKPaint();
            p.Color = Color.FromRgb(0xC4, 0x20, 0x20).ToSKColor();
            p.StrokeWidth = 2f;

            canvas.Clear(Color.Gray.ToSKColor());

            int barWidth = 0;
            if (status != null)
            {
                if ((ESAA_TYPE)status.SAA_TYPE == ESAA_TYPE.SWR)
                {
                    barWidth = status.SWR * 3;
                }
                else if ((ESAA_TYPE)status.SAA_TYPE == ESAA_TYPE.ALC)
                {
                    barWidth = status.ALC * 3;
                }
                else
                {
                    barWidth = status.AUD * 3;
                }
            }
            canvas.DrawRect(0, 0, barWidth, 30, p);
        }


        //====FFT=======
        void OnDrawTable3(object sender, SKPaintSurfaceEventArgs args)
        {
            // The top half of the canvas shows the live spectrum above midY, and the bottom half
            // shows the waterfall below it. Everything except the black clear and the white border
            // is skipped until fft[0] exists.
            SKImageInfo info = args.Info;
            SKCanvas canvas = args.Surface.Canvas;

            SKPaint p = new SKPaint();
            p.Color = Color.White.ToSKColor();
            p.StrokeWidth = 2f;
            p.Style = SKPaintStyle.Stroke;

            canvas.Clear(Color.Black.ToSKColor());
            if (fft[0] != null)
            {
                
                var midY = info.Height / 2;
                // The width is split into 161 steps because the polygon has 162 points: two end
                // points on midY and 160 bins between them. For example, a width of 322 gives
                // stepX = 2.
                var stepX = (float)(info.Width / 161.0);
                var scaleY = (float)(info.Height / 255.0);

                SKPoint[] points = new SKPoint[162];
                points[0] = new SKPoint(0, midY);
                points[161] = new SKPoint(info.Width, midY);
                for (int i = 1; i <= 160; i++)
                {
                    // Each bin byte is scaled by Height/255 × 1.6 upward from midY. Since midY is
                    // half the height, a value of about 80 already reaches the top edge, and
                    // larger values draw beyond it.
                    points[i] = new SKPoint(i * stepX, (float)(midY - fft[0][i - 1] * scaleY * 1.6));
                }

                SKPath path = new SKPath();
                // The polygon is closed back along midY, so filling it shades the area under the
                // spectrum curve.
                path.AddPoly(points, true);

                SKPaint p2 = new SKPaint();
                p2.Color = Color.Pink.ToSKColor();                
                p2.StrokeWidth = stepX * 2f;
                p2.Style = SKPaintStyle.Fill;

                canvas.DrawPath(path, p2);

                //====bar=fft========
                SKPaint p2_line = new SKPaint();
                p2_line.Color = Color.SkyBlue.ToSKColor();
                p2_line.StrokeWidth = stepX * 2f;
                p2_line.Style = SKPaintStyle.Stroke;

                // Counts the non-null rows and caps the count at half the height, because each row
                // takes one pixel line below midY.
                int fftMax = 0;
                for (int h = 0; h < fft.Length; h++)
                {
                    if (fft[h] != null)
                    {
                        fftMax++;
                    }
                }
                if( fftMax > (info.Height / 2) )
                {
                    fftMax = info.Height / 2;
                }

                // Row r is drawn at y = midY + r + 2, so row 0 sits just under the spectrum and
                // higher rows go further down.
                for (int row = 0; row < fftMax; row++ )
                {
                    for (int i = 0; i < 159; i++)
                    {
                        SKPoint pt = new SKPoint((i + 1) * stepX, midY + row + 2f);

                        // Maps a bin value to 0..1 as log10(value)/2.5, clamped. A value of 0
                        // gives negative infinity and clamps to 0; 10 gives 0.4; the byte maximum
                        // 255 gives about 0.96.
                        double level = Math.Log10(fft[row][i]) / 2.5;
                        if (level > 1.0)
                        {
                            level = 1.0;
                        }
                        if (level < 0.0)
                        {
                            level = 0.0;
                        }

                        // Hue 213 with saturation 100−100L and lightness 100L. A level of 0 draws
                        // black, 0.4 draws saturation 60 at lightness 40, and levels near 1 come
                        // out almost white.
                        p2_line.Color = SKColor.FromHsl(213, (float)(100.0 - (100.0 * level)), (float)(100.0 * level), 255);
                        canvas.DrawPoint(pt, p2_line);
                    }
                }


                SKPaint p3 = new SKPaint();
                p3.Color = Color.Pink.ToSKColor();
                p3.StrokeWidth = 1f;
                p3.Style = SKPaintStyle.Stroke;

                // The pink marker sits at three quarters of the width, using integer division; a
                // width of 400 gives x = 300. TouchEffect_TouchAction treats this point as zero
                // offset, since 0.75 × 48000 = 36000.
                var fft_x = info.Width / 4 * 3;
                canvas.DrawLine(fft_x, 0, fft_x, info.Height / 2, p3);

                SKPaint p4 = new SKPaint();
                p4.Color = Color.FromRgba(1, 1, 1, 0.3).ToSKColor();
                p4.StrokeWidth = 1f;
                p4.Style = SKPaintStyle.Fill;

                if (status != null)
                {
                    // The canvas spans 48000 Hz, so one Hz is Width/48000 px. The translucent
                    // passband starts FilterBW_L to the left of the marker and is FilterBW_L +
                    // FilterBW_H wide. For example, with width 480, BW_L 300 and BW_H 2700, the
                    // box runs from x 357 for 30 px.
                    canvas.DrawRect(fft_x - (float)(info.Width / 48000.0 * status.FilterBW_L), 0, (float)(info.Width / 48000.0 * (status.FilterBW_L + status.FilterBW_H)), info.Height / 2, p4);
                }
            }
            // The white stroke border is drawn last, over everything, and also when there is no
            // fft data.
            canvas.DrawRect(0, 0, info.Width, info.Height, p);
        }
        //=================旋转==========================
        double CalD(double x, double y)
        {
            // Returns the touch point's angle around the centre of ctn_rotary, in degrees from
            // −180 to 180. Y is flipped so that up counts as positive: acos gives 0..180, and the
            // sign comes from y. A point straight above the centre gives 90, and one to the left
            // gives 180.
            Point p = new Point();
            p.X = ctn_rotary.Width / 2; p.Y = ctn_rotary.Height / 2;
            double x0 = x - p.X;
            double y0 = y - p.Y;
            y0 = y0 * (-1.0);

            double d = Math.Acos(x0 / Math.Sqrt(x0 * x0 + y0 * y0)) / Math.PI * 180.0;
            if (y0 < 0) { d = -1.0 * d; }
            return d;
        }
        /// <summary>
        /// Turns the rotary image into frequency steps. Each 30° of turning sends one step for the
        /// active VFO, and a tap with no turning sends a single step: up for one finger, down for
        /// two or more.
        /// </summary>
        private async void OnRotary(object sender, TouchTracking.TouchActionEventArgs args)
        {
            switch (args.Type)
            {
                case TouchTracking.TouchActionType.Pressed:
                    ((TouchTracking.TouchEffect)((View)sender).Effects.FirstOrDefault(e => e is TouchTracking.TouchEffect)).Capture = true;
                    // Capture is set on the TouchEffect so Moved and Released events keep arriving
                    // after the finger leaves the control.
                    lastD = CalD(args.Location.X, args.Location.Y);
                    //获得初始频率
                    if (status != null)
                    {
                        lastFreqA = status.VFOA_FREQ;
                        lastFreqB = status.VFOB_FREQ;
                    }
                    // Updates stay off for the whole gesture and are turned back on in Released.
                    EnableUpdate = false;
                    rotary_hasSend = false;
                    fingerCount++;
                    break;
                case TouchTracking.TouchActionType.Moved:
                    double d = CalD(args.Location.X, args.Location.Y);
                    double changeD = d - lastD;
                    // Corrects for crossing the ±180° seam. For example, lastD 170 and d −170 give
                    // a raw −340, which becomes +20.
                    if (d < -90 && lastD > 90)
                    {
                        changeD = 360 + changeD;
                    }
                    if (d > 90 && lastD < -90)
                    {
                        changeD = changeD - 360;
                    }
                    totalD += changeD;
                    lastD = d;
                    // CalD angles grow counterclockwise while Rotation is clockwise, so
                    // subtracting keeps the image under the finger.
                    img_rotary.Rotation -= changeD;

                    //超过角度值就上下调频
                    if (totalD > 30)
                    {
                        // More than 30° counterclockwise lowers the active VFO by RotaryStep.
                        // Resetting totalD means each further 30° gives another step.
                        totalD = 0;
                        if (status != null)
                        {
                            if (status.Channel == EChannel.VFO_A)
                            {
                                lastFreqA -= RotaryStep;
                            }
                            else
                            {
                                lastFreqB -= RotaryStep;
                            }
                            try
                            {
                                // Send errors are swallowed, but lastFreqA/B have already changed,
                                // so the next step builds on the new value.
                                await BLE.TXSend(Q900Protocol.Freq(lastFreqA, lastFreqB));
                            }
                            catch
                            {
                                ;
                            }
                            rotary_hasSend = true;
                        }
                    }

                    // More than 30° clockwise raises the active VFO by one RotaryStep in the same
                    // way.
                    if (totalD < -30)
                    {
                        totalD = 0;
                        if (status != null)
                        {
                            if (status.Channel == EChannel.VFO_A)
                            {
                                lastFreqA += RotaryStep;
                            }
                            else
                            {
                                lastFreqB += RotaryStep;
                            }
                            try
                            {
                                await BLE.TXSend(Q900Protocol.Freq(lastFreqA, lastFreqB));
                            }
                            catch
                            {
                                ;
                            }
                            rotary_hasSend = true;
                        }
                    }
                    break;
                case TouchTracking.TouchActionType.Released:
                    lastD = 0;
                    totalD = 0;
                    // Re-enabling updates here clears buff again through the setter.
                    EnableUpdate = true;

                    //没有旋转时，双指点击减一步，单指点击加一步
                    if (fingerCount >= 2 && rotary_hasSend == false)
                    {
                        // A touch of two or more fingers with no turning lowers the active VFO by
                        // one step, starting from the frequency captured on press.
                        if (status != null)
                        {
                            if (status.Channel == EChannel.VFO_A)
                            {
                                lastFreqA -= RotaryStep;
                            }
                            else
                            {
                                lastFreqB -= RotaryStep;
                            }
                            try
                            {
                                await BLE.TXSend(Q900Protocol.Freq(lastFreqA, lastFreqB));
                            }
                            catch
                            {
                                ;
                            }
                            rotary_hasSend = true;
                        }
                        Console.WriteLine("- " + RotaryStep);
                    }

                    // A single-finger touch with no turning raises the active VFO by one step.
                    if (fingerCount == 1 && rotary_hasSend == false)
                    {
                        if (status != null)
                        {
                            if (status.Channel == EChannel.VFO_A)
                            {
                                lastFreqA += RotaryStep;
                            }
                            else
                            {
                                lastFreqB += RotaryStep;
                            }
                            try
                            {
                                await BLE.TXSend(Q900Protocol.Freq(lastFreqA, lastFreqB));
                            }
                            catch
                            {
                                ;
                            }
                            rotary_hasSend = true;
                        }
                        Console.WriteLine("+ " + RotaryStep);
                    }

                    // Reset so the next gesture counts its fingers from zero.
                    fingerCount = 0;
                    break;
            }
        }
        //=====tuning=====
        public async void TouchEffect_TouchAction(object sender, TouchTracking.TouchActionEventArgs args)
        {
            switch (args.Type)
            {
                case TouchTracking.TouchActionType.Pressed:
                    touch_fft_x = args.Location.X;
                    break;
                case TouchTracking.TouchActionType.Moved:
                    touch_fft_x = args.Location.X;
                    break;
                case TouchTracking.TouchActionType.Released:
                    // The release position becomes a fraction of the canvas width, from 0 at the
                    // left edge to 1 at the right edge.
                    double touch_fft_p = touch_fft_x / Canvas3.Width;
                    Console.WriteLine(touch_fft_x + " " + Canvas3.Width);

                    EnableUpdate = false;
                    await Task.Delay(100);
                    if (status != null)
                    {
                        // The offset is 48000 × fraction − 36000, rounded to whole kHz. A touch at
                        // 0.75 gives 0, at 0.5 gives −12000, and at 0.9 gives 7200, which rounds
                        // to 7000. The full range runs from −36000 to +12000.
                        double delta_p = 48000.0 * touch_fft_p - 36000;
                        delta_p = Math.Round(delta_p / 1000.0) * 1000.0;

                        if (status.Channel == EChannel.VFO_A)
                        {
                            // The offset is added to the active VFO only, cast to uint, and the
                            // other VFO is sent unchanged.
                            await BLE.TXSend(Q900Protocol.Freq((uint)(status.VFOA_FREQ + delta_p), status.VFOB_FREQ));
                        }
                        else
                        {
                            await BLE.TXSend(Q900Protocol.Freq(status.VFOA_FREQ, (uint)(status.VFOB_FREQ + delta_p)));
                        }
                    }
                    EnableUpdate = true;
                    break;
            }
        }
        //=================VFO, VFOA,VFOB======================
        public async void TXT_A_Clicked(object sender, EventArgs e)
        {
            Console.WriteLine("a");
            // Prompts for the frequency of whichever VFO is active, up to 9 digits. If the prompt
            // is cancelled or the text does not parse as a uint, updates are restored and nothing
            // is sent.
            EnableUpdate = false;
            if (status != null)
            {
                if (status.Channel == EChannel.VFO_A)
                {
                    string ret = await DisplayPromptAsync("Freq A", "", keyboard: Keyboard.Numeric, maxLength: 9);
                    Console.WriteLine(ret);
                    if (!uint.TryParse(ret, out uint freq))
                    {
                        EnableUpdate = true;
                        return;
                    }
                    await BLE.TXSend(Q900Protocol.Freq(freq, status.VFOB_FREQ));
                }
                else
                {
                    string ret = await DisplayPromptAsync("Freq B", "", keyboard: Keyboard.Numeric, maxLength: 9);
                    Console.WriteLine(ret);
                    if (!uint.TryParse(ret, out uint freq))
                    {
                        EnableUpdate = true;
                        return;
                    }
                    await BLE.TXSend(Q900Protocol.Freq(status.VFOA_FREQ, freq));
                }
            }

            EnableUpdate = true;
            return;
        }

        public async void TXT_B_Clicked(object sender, EventArgs e)
        {
            Console.WriteLine("b");
            // The mirror of TXT_A_Clicked: it prompts for the VFO that is not active and sends
            // that one, keeping the active VFO as it is.
            EnableUpdate = false;
            if (status != null) {
                if (status.Channel == EChannel.VFO_A)
                {
                    string ret = await DisplayPromptAsync("Freq B", "", keyboard: Keyboard.Numeric, maxLength: 9);
                    Console.WriteLine(ret);
                    if (!uint.TryParse(ret, out uint freq))
                    {
                        EnableUpdate = true;
                        return;
                    }
                    await BLE.TXSend(Q900Protocol.Freq(status.VFOA_FREQ, freq));
                }
                else
                {
                    string ret = await DisplayPromptAsync("Freq A", "", keyboard: Keyboard.Numeric, maxLength: 9);
                    Console.WriteLine(ret);
                    if (!uint.TryParse(ret, out uint freq))
                    {
                        EnableUpdate = true;
                        return;
                    }
                    await BLE.TXSend(Q900Protocol.Freq(freq, status.VFOB_FREQ));
                }
            }
            EnableUpdate = true;
            return;
        }
        private void BTN_BAND_Pressed(object sender, EventArgs e)
        {
            SW_BAND.Reset();
            SW_BAND.Start();
        }

        private void BTN_BAND_Released(object sender, EventArgs e)
        {
            SW_BAND.Stop();
            if (SW_BAND.ElapsedMilliseconds < 500)
            {
                if (status != null)
                {
                    // Only a tap opens BandPage, and only once status exists; a hold does nothing.
                    Navigation.PushAsync(new BandPage());
                }
            }
        }

        private void BTN_SPLIT_Pressed(object sender, EventArgs e)
        {
            SW_SPLIT.Reset();
            SW_SPLIT.Start();
        }

        private async void BTN_SPLIT_Released(object sender, EventArgs e)
        {
            if (SW_SPLIT.ElapsedMilliseconds < 500)
            {
                if (status != null)
                {
                    // A tap flips split. SPLIT(0) or SPLIT(1) is sent first, and the local split
                    // flag changes only after the send completes; if the send throws, the flag
                    // stays as it was.
                    EnableUpdate = false;
                    await Task.Delay(100);
                    if (split == true)
                    {
                        await BLE.TXSend(Q900Protocol.SPLIT(0));
                        split = false;
                    }
                    else
                    {
                        await BLE.TXSend(Q900Protocol.SPLIT(1));
                        split = true;
                    }
                    EnableUpdate = true;
                }
            }
            else
            {
                // A hold of 500 ms or more opens CTCSSPage with the current ext data instead.
                if (ext != null)
                {
                    await Navigation.PushAsync(new CTCSSPage(ext));
                }
            }
        }

        private void BTN_AF_Pressed(object sender, EventArgs e)
        {
            SW_AF.Reset();
            SW_AF.Start();
        }

        private void BTN_AF_Released(object sender, EventArgs e)
        {
            if (SW_AF.ElapsedMilliseconds < 500)
            {
                // Only a tap opens AFPage, and only when ext has been received.
                if (ext != null)
                {
                    Navigation.PushAsync(new AFPage(ext));
                }
            }
        }

        private void BTN_RF_Pressed(object sender, EventArgs e)
        {
            SW_RF.Reset();
            SW_RF.Start();
        }

        private void BTN_RF_Released(object sender, EventArgs e)
        {
            if (SW_RF.ElapsedMilliseconds < 500)
            {
                // Only a tap opens RFPage, and only when ext has been received.
                if (ext != null)
                {
                    Navigation.PushAsync(new RFPage(ext));
                }
            }
        }

        private void BTN_CH_Pressed(object sender, EventArgs e)
        {
            SW_CH.Reset();
            SW_CH.Start();
        }

        private void BTN_CH_Released(object sender, EventArgs e)
        {
            if (SW_CH.ElapsedMilliseconds < 500)
            {
                if (status != null)
                {
                    // A tap opens the channel list and needs only status.
                    Navigation.PushAsync(new CHPage());
                }
            }
            else
            {
                if (status != null && ext != null)
                {
                    // A hold saves a snapshot of the current channel: both frequencies and modes,
                    // the transmit and receive tones, and the filter. It needs both status and ext
                    // before opening CHSavePage.
                    CHItem ch = new CHItem()
                    {
                        VFOA = status.VFOA_FREQ,
                        VFOB = status.VFOB_FREQ,
                        VFOA_Mode = status.VFOA_MODE,
                        VFOB_Mode = status.VFOB_MODE,
                        CTCSS = ext.TCTSS,
                        RTCSS = ext.RCTSS,
                        Filter = status.FilterBW
                    };
                    Navigation.PushAsync(new CHSavePage(ch));
                }
            }
        }

        private void BTN_TURN_Pressed(object sender, EventArgs e)
        {
            // Resets and starts SW_TURN so the time until release can be measured.
            SW_TURN.Reset();
            SW_TURN.Start();
        }
    }
}
