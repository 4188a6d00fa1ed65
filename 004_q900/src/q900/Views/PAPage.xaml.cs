/*
 * Lets the user set power with a slider snapped to steps of SV_power and sends the value over BLE
 * when a drag ends. RadioPage.EnableUpdate stays off from construction until the page disappears.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace q900.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PAPage : ContentPage
    {
        public PAPage(Q900Protocol_EXT data)
        {
            InitializeComponent();
            S_power.Value = 100;
            TXT_power.Text = "(" + S_power.Value.ToString() + ")";
            
            RadioPage.EnableUpdate = false;
            this.Disappearing += PAPage_Disappearing;
        }

        private void PAPage_Disappearing(object sender, EventArgs e)
        {
            RadioPage.EnableUpdate = true;
        }

        public int SV_power = 10;
        private async void S_power_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Snaps to the nearest multiple of SV_power: 47 gives Math.Round(4.7) = 5, so 50. A
            // value already snapped maps to itself.
            var val = Math.Round(e.NewValue / SV_power);
            Slider sd = (Slider)sender;
            sd.Value = val * SV_power;
            TXT_power.Text = "(" + sd.Value.ToString() + ")";
        }

        private async void S_power_DragCompleted(object sender, EventArgs e)
        {
            Slider sd = (Slider)sender;
            // Snapping is repeated here so the value sent is a multiple of SV_power.
            var val = Math.Round(sd.Value / SV_power);
            sd.Value = val * SV_power;
            TXT_power.Text = "(" + sd.Value.ToString() + ")";
            // The snapped value goes out as one byte in the Power command, and BLE.DoSendAll
            // follows it.
            await BLE.TXSend( Q900Protocol.Power((byte)sd.Value));
            await BLE.DoSendAll();
        }
    }
}
