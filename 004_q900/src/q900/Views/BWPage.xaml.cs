/*
 * Lets the user adjust a radio's spectrum display over Bluetooth: bandwidth buttons, reference and
 * speed sliders, and mode radio buttons each build a command with Q900Protocol and send it through
 * BLE.TXSend. The constructor fills the sliders and labels from a Q900Protocol_EXT snapshot.
 * RadioPage.EnableUpdate is cleared for as long as the page is open and set back when it
 * disappears.
 */
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace q900.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BWPage : ContentPage
    {
        public BWPage(Q900Protocol_EXT data)
        {
            RadioPage.EnableUpdate = false;
            InitializeComponent();
            S_REF.Value = data.REF;
            TXT_REF.Text = '(' + S_REF.Value.ToString() + ')';
            S_SPEED.Value = data.SPEED;
            TXT_SPEED.Text = '(' + S_SPEED.Value.ToString() + ')';
            R2.IsChecked = true;

            this.Disappearing += BWPage_Disappearing;
        }

        private void BWPage_Disappearing(object sender, EventArgs e)
        {
            RadioPage.EnableUpdate = true;
        }

        /// <summary>
        /// Each bandwidth button sends the matching ESPECBW member cast to a byte, so the enum's
        /// numeric values become the command's values.
        /// </summary>
        private async void btn_1_5_Clicked(object sender, EventArgs e)
        {
            await BLE.TXSend(Q900Protocol.SpecBW((byte)ESPECBW.K1_5));
        }

        private async void btn_3_Clicked(object sender, EventArgs e)
        {
            await BLE.TXSend(Q900Protocol.SpecBW((byte)ESPECBW.K3));
        }

        private async void btn_6_Clicked(object sender, EventArgs e)
        {
            await BLE.TXSend(Q900Protocol.SpecBW((byte)ESPECBW.K6));
        }

        private async void btn_12_Clicked(object sender, EventArgs e)
        {
            await BLE.TXSend(Q900Protocol.SpecBW((byte)ESPECBW.K12));
        }

        private async void btn_24_Clicked(object sender, EventArgs e)
        {
            await BLE.TXSend(Q900Protocol.SpecBW((byte)ESPECBW.K24));
        }

        private async void btn_48_Clicked(object sender, EventArgs e)
        {
            await BLE.TXSend(Q900Protocol.SpecBW((byte)ESPECBW.K48));
        }

        private async void S_REF_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Dividing and multiplying by 1 gives a step size of one, so the slider snaps to whole
            // numbers, for example 12.6 becomes 13.
            double newStep = Math.Round(e.NewValue / 1);
            Slider slider = (Slider)sender;
            slider.Value = newStep * 1;
            TXT_REF.Text = '(' + slider.Value.ToString() + ')';
            // The snapped value is cast to a byte before it is sent.
            await BLE.TXSend(Q900Protocol.SpecVol((byte)slider.Value));
        }

        private async void S_SPEED_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            double newStep = Math.Round(e.NewValue / 1);
            Slider slider = (Slider)sender;
            slider.Value = newStep * 1;
            TXT_SPEED.Text = '(' + slider.Value.ToString() + ')';
            await BLE.TXSend(Q900Protocol.SpecSpeed((byte)slider.Value));
        }

        private async void CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            var rb = sender as RadioButton;
            // This guard makes sure that only the button becoming checked sends a command.
            if (rb.IsChecked)
            {
                // The button's Value holds the mode number as text; byte.Parse throws if it is not
                // a number from 0 to 255.
                await BLE.TXSend(Q900Protocol.SpecMode(byte.Parse(rb.Value.ToString())));
            }
        }
    }
}
