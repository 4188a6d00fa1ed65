/*
 * Shows three sliders that start from the values in the passed Q900Protocol_EXT. Each slider
 * change is rounded to a whole number, shown in its label and sent over BLE as the matching
 * Q900Protocol command. RadioPage.EnableUpdate stays false while the page is open and is set back
 * to true when it disappears.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace q900.Views
{
    public partial class DSPPage : ContentPage
    {
        public DSPPage(Q900Protocol_EXT data)
        {
            InitializeComponent();
            // Pauses updates while this page is open; DSPPage_Disappearing turns them back on.
            RadioPage.EnableUpdate = false;

            S_NR.Value = data.NR;
            TXT_NR.Text = "(" + S_NR.Value.ToString() + ")";

            S_NB.Value = data.NB;
            TXT_NB.Text = "(" + S_NB.Value.ToString() + ")";

            S_PEAK.Value = data.PEAK;
            TXT_PEAK.Text = "(" + S_PEAK.Value.ToString() + ")";

            this.Disappearing += DSPPage_Disappearing;
        }

        private void DSPPage_Disappearing(object sender, EventArgs e)
        {
            RadioPage.EnableUpdate = true;
        }

        async void S_NR_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Snaps the slider to whole steps, so 3.6 becomes 4. Math.Round rounds halves to even,
            // so 2.5 becomes 2.
            double value = Math.Round(e.NewValue / 1);
            Slider s = (Slider)sender;
            s.Value = value * 1;
            TXT_NR.Text = "(" + s.Value.ToString() + ")";

            // The whole-number value is cast to a byte and used as the command argument.
            await BLE.TXSend(Q900Protocol.NR((byte)s.Value));
        }

        async void S_NB_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            double value = Math.Round(e.NewValue / 1);
            Slider s = (Slider)sender;
            s.Value = value * 1;
            TXT_NB.Text = "(" + s.Value.ToString() + ")";

            await BLE.TXSend(Q900Protocol.NB((byte)s.Value));

        }

        async void S_PEAK_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            double value = Math.Round(e.NewValue / 1);
            Slider s = (Slider)sender;
            s.Value = value * 1;
            TXT_PEAK.Text = "(" + s.Value.ToString() + ")";

            await BLE.TXSend(Q900Protocol.PEAK((byte)s.Value));
        }
    }
}
