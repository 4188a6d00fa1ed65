/*
 * Runs the page's endless loop about 24 times a second. Each pass redraws the three canvases,
 * shows the tuning step on the settings button and refreshes the readouts. While updates are
 * enabled and nothing is queued, it also queues status, EXT and FFT requests, and then it flushes
 * the BLE send queue. Any exception is printed and the loop goes on with the next pass.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace q900.Views
{
    public partial class RadioPage : ContentPage
    {
        /// <summary>
        /// Tuning step in hertz. Only powers of ten from 1 to 100000000 get a label in ActionLoop;
        /// any other value leaves the button text as it was.
        /// </summary>
        public static uint RotaryStep = 1000;
        public static bool _EnableUpdate = false;
        public static bool split = false;
        public static EMODE currentMode = EMODE.USB;

        /// <summary>
        /// Receive buffer in which BLE_OnRX joins BLE chunks into frames; because it is static,
        /// every RadioPage shares this one buffer.
        /// </summary>
        static List<byte> buff = new List<byte>();
        static List<byte> buff2 = new List<byte>();

        async Task ActionLoop()
        {
            while (true)
            {
                try
                {
                    Canvas1.InvalidateSurface();
                    Canvas2.InvalidateSurface();
                    Canvas3.InvalidateSurface();

                    switch (RotaryStep)
                    {
                        case 1:
                            BTN_SETTING.Text = "1 Hz"; break;
                        case 10:
                            BTN_SETTING.Text = "10 Hz"; break;
                        case 100:
                            BTN_SETTING.Text = "100 Hz"; break;
                        case 1000:
                            BTN_SETTING.Text = "1k Hz"; break;
                        case 10000:
                            BTN_SETTING.Text = "10k Hz"; break;
                        case 100000:
                            BTN_SETTING.Text = "100k Hz"; break;
                        case 1000000:
                            BTN_SETTING.Text = "1m Hz"; break;
                        case 10000000:
                            BTN_SETTING.Text = "10m Hz"; break;
                        case 100000000:
                            BTN_SETTING.Text = "100m Hz"; break;
                    }
                    UpdateView();

                    // Requests are only queued when the send list is empty, so a slow link does
                    // not pile up repeated polls.
                    if (EnableUpdate && BLE.sendList.Count == 0)
                    {

                        if (Q900Protocol.ble_service != "0000ffe0-0000-1000-8000-00805f9b34fb")
                        {
                            await BLE.TXSend(Q900Protocol.STATUS());
                            await BLE.TXSend(Q900Protocol.EXT());
                            await BLE.TXSend(Q900Protocol.FFT());
                        }
                        else
                        {

                            // For this service the FFT request goes out on every third pass. When
                            // fftDelay is 0 or 1, the pass sends STATUS and EXT and counts up;
                            // when it is 2, the pass sends only FFT and resets it to 0.
                            if (fftDelay < 2)
                            {
                                fftDelay++;
                                await BLE.TXSend(Q900Protocol.STATUS());
                                await BLE.TXSend(Q900Protocol.EXT());
                            }
                            else
                            {
                                fftDelay = 0;
                                await BLE.TXSend(Q900Protocol.FFT());
                            }

                        }

                    }
                    // DoSend is called on every pass, including passes where polling is disabled.
                    await BLE.DoSend();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }
                await Task.Delay(TimeSpan.FromSeconds(1.0 / 24));
            }
        }
    }
}
