/*
 * A Xamarin.Forms page for six radio audio settings, each shown as a slider with a label in
 * parentheses. It is filled from a Q900Protocol_EXT snapshot and clears RadioPage.EnableUpdate
 * until the page disappears. While a slider moves, its ValueChanged handler snaps it to its step
 * and refreshes the label. When a drag ends, the matching DragCompleted handler rounds the value,
 * refreshes the label, queues one command with BLE.TXSend and flushes the queue with
 * BLE.DoSendAll.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace q900.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AFPage : ContentPage
	{
		public AFPage(Q900Protocol_EXT data)
		{
            // RadioPage updates stay off for as long as this page is open. Only
            // AFPage_Disappearing turns them back on.
            RadioPage.EnableUpdate = false;

            InitializeComponent();

            // Sliders get the raw snapshot values. Each label text is built separately, because
            // some labels show the value with an offset.
            S_SVOL.Value = data.SVOL;
            TXT_SVOL.Text = "(" +  S_SVOL.Value.ToString() + ")";

            S_HVOL.Value = data.HVOL;
            // The label shows the raw value plus 50, so a raw value of 10 appears as (60).
            TXT_HVOL.Text = "(" + (S_HVOL.Value + 50).ToString() + ")";

            S_MIC.Value = data.MIC;
            TXT_MIC.Text = "(" + S_MIC.Value.ToString() + ")";

            S_CMP.Value = data.CMP;
            TXT_CMP.Text = "(" + S_CMP.Value.ToString() + ")";

            S_BAS.Value = data.BAS;
            // Bass and treble labels show the raw value minus 20, so a raw value of 26 appears as
            // (6) and 0 appears as (-20).
            TXT_BAS.Text = "(" + (S_BAS.Value - 20).ToString() + ")";

            S_TRB.Value = data.TRB;
            TXT_TRB.Text = "(" + (S_TRB.Value - 20).ToString() + ")";
            
            // This is the only place the handler is attached that restores RadioPage.EnableUpdate.
            this.Disappearing += AFPage_Disappearing;
		}
        private void AFPage_Disappearing(object sender, EventArgs e)
        {
            RadioPage.EnableUpdate = true;
        }
        private async void S_SVOL_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // A step of 1 rounds to the nearest whole number. Writing the snapped value back
            // leaves it unchanged on the next pass, so the event settles.
            double newStep1 = Math.Round(e.NewValue / 1);
            var sliderTmp = (Slider)sender;
            sliderTmp.Value = newStep1 * 1;

            TXT_SVOL.Text = "(" + sliderTmp.Value.ToString() + ")";
        }
        private async void S_HVOL_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // This snaps to even values. For example, 7.4 gives Math.Round(3.7) = 4, then 8.
            // Math.Round uses banker's rounding, so 5 gives 2.5, which rounds to 2, giving 4.
            double newStep1 = Math.Round(e.NewValue / 2);
            var sliderTmp = (Slider)sender;
            sliderTmp.Value = newStep1 * 2;

            TXT_HVOL.Text = "(" + (sliderTmp.Value + 50).ToString() + ")";
        }

        private async void S_MIC_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // This snaps to 2, 5, 8 and so on, in steps of 3 offset by 2. For example, 6 gives
            // Math.Round(4/3) = 1, then 1*3+2 = 5.
            double newStep1 = Math.Round((e.NewValue - 2) / 3);
            var sliderTmp = (Slider)sender;
            sliderTmp.Value = newStep1 * 3 + 2;

            TXT_MIC.Text = "(" + sliderTmp.Value.ToString() + ")";
        }

        private async void S_CMP_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            double newStep1 = Math.Round(e.NewValue / 1);
            var sliderTmp = (Slider)sender;
            sliderTmp.Value = newStep1 * 1;

            TXT_CMP.Text = "(" + sliderTmp.Value.ToString() + ")";
        }

        private async void S_BAS_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            double newStep1 = Math.Round(e.NewValue / 2);
            var sliderTmp = (Slider)sender;
            sliderTmp.Value = newStep1 * 2;

            TXT_BAS.Text = "(" + (sliderTmp.Value - 20).ToString() + ")";
        }

        private async void S_TRB_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            double newStep1 = Math.Round(e.NewValue / 2);
            var sliderTmp = (Slider)sender;
            sliderTmp.Value = newStep1 * 2;

            TXT_TRB.Text = "(" + (sliderTmp.Value - 20).ToString() + ")";
        }

        private async void S_SVOL_DragCompleted(object sender, EventArgs e)
        {
            // On drag end the value is only rounded to a whole number, not to the step used in the
            // ValueChanged handlers.
            var newStep1 = Math.Round(((Slider)sender).Value / 1);
            var sliderTmp = (Slider)sender;
            sliderTmp.Value = newStep1 * 1;
            
            TXT_SVOL.Text = "(" +  sliderTmp.Value.ToString() + ")";
            
            // The command carries the raw slider value as a byte, not the offset value shown in
            // the label. TXSend queues it and DoSendAll transmits the queue.
            await BLE.TXSend(Q900Protocol.SVOL((byte)sliderTmp.Value));
            await BLE.DoSendAll();
        }

        private async void S_HVOL_DragCompleted(object sender, EventArgs e)
        {
            var newStep1 = Math.Round(((Slider)sender).Value / 1);
            var sliderTmp = (Slider)sender;
            sliderTmp.Value = newStep1 * 1;

            TXT_HVOL.Text = "(" + (sliderTmp.Value + 50).ToString() + ")";

            await BLE.TXSend(Q900Protocol.HVOL((byte)sliderTmp.Value));
            await BLE.DoSendAll();
        }

        private async void S_MIC_DragCompleted(object sender, EventArgs e)
        {
            var newStep1 = Math.Round(((Slider)sender).Value / 1);
            var sliderTmp = (Slider)sender;
            sliderTmp.Value = newStep1 * 1;

            TXT_MIC.Text = "(" + sliderTmp.Value.ToString() + ")";

            await BLE.TXSend(Q900Protocol.MIC((byte)sliderTmp.Value));
            await BLE.DoSendAll();
        }

        private async void S_CMP_DragCompleted(object sender, EventArgs e)
        {
            var newStep1 = Math.Round(((Slider)sender).Value / 1);
            var sliderTmp = (Slider)sender;
            sliderTmp.Value = newStep1 * 1;

            TXT_CMP.Text = "(" + sliderTmp.Value.ToString() + ")";

            await BLE.TXSend(Q900Protocol.CMP((byte)sliderTmp.Value));
            await BLE.DoSendAll();
        }

        private async void S_BAS_DragCompleted(object sender, EventArgs e)
        {
            var newStep1 = Math.Round(((Slider)sender).Value / 1);
            var sliderTmp = (Slider)sender;
            sliderTmp.Value = newStep1 * 1;

            TXT_BAS.Text = "(" + (sliderTmp.Value - 20).ToString() + ")";

            // Bass is sent with Q900Protocol.EQL using the raw value, without the -20 shown in the
            // label.
            await BLE.TXSend(Q900Protocol.EQL((byte)sliderTmp.Value));
            await BLE.DoSendAll();
        }

        private async void S_TRB_DragCompleted(object sender, EventArgs e)
        {
            var newStep1 = Math.Round(((Slider)sender).Value / 1);
            var sliderTmp = (Slider)sender;
            sliderTmp.Value = newStep1 * 1;

            TXT_TRB.Text = "(" + (sliderTmp.Value - 20).ToString() + ")";
            
            // Treble is sent with Q900Protocol.EQH, again using the raw value.
            await BLE.TXSend(Q900Protocol.EQH((byte)sliderTmp.Value));
            await BLE.DoSendAll();
        }
    }
}
