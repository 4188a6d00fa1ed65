/*
 * A page that seeds five sliders from a Q900Protocol_EXT snapshot and lets the user adjust them.
 * While a slider moves, its value is snapped to a step and echoed in its label. When a drag ends,
 * the snapped value is turned into a command by Q900Protocol and sent through BLE.
 * RadioPage.EnableUpdate is false from construction until the page disappears.
 */
using System;

using Xamarin.Forms;

namespace q900.Views
{
    /// <summary>
	/// RF Page:RFG/IFG/SQL/AGC/AMP
	/// </summary>
    public partial class RFPage : ContentPage
    {
        /// <summary>
        /// Snaps to the nearest even value, e.g. 7.3/2=3.65 rounds to 4, giving 8. Math.Round
        /// rounds midpoints to even, so 5/2=2.5 gives 2, then 4. Setting s.Value here raises this
        /// event again, but 8 snaps to 8, so it stops after one extra pass.
        /// </summary>
        private async void S_RFG_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            double d = Math.Round(e.NewValue / 2); // Multiples of 2
            Slider s = (Slider)sender;
            s.Value = d * 2.0;
            TXT_RFG.Text = "("+s.Value.ToString()+")";
        }

        /// <summary>
        /// Multiples of 5: 12.5/5=2.5 rounds to 2, giving 10, while 17.5/5=3.5 rounds to 4, giving
        /// 20.
        /// </summary>
        private async void S_IFG_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            double d = Math.Round(e.NewValue / 5); // Multiples of 5
            Slider s = (Slider)sender;
            s.Value = d * 5.0;
            TXT_IFG.Text = "(" + s.Value.ToString() + ")";
        }

        /// <summary>
        /// Dividing and multiplying by 1 just rounds to the nearest whole number, with midpoints
        /// going to even.
        /// </summary>
        private async void S_SQL_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            double d = Math.Round(e.NewValue / 1);
            Slider s = (Slider)sender;
            s.Value = d * 1.0;
            TXT_SQL.Text = "(" + s.Value.ToString() + ")";
        }

        private async void S_AGC_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            double d = Math.Round(e.NewValue / 1);
            Slider s = (Slider)sender;
            s.Value = d * 1.0;
            TXT_AGC.Text = "(" + s.Value.ToString() + ")";
        }

        private async void S_AMP_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            double d = Math.Round(e.NewValue / 1);
            Slider s = (Slider)sender;
            s.Value = d * 1.0;
            TXT_AMP.Text = "(" + s.Value.ToString() + ")";
        }

        /// <summary>
        /// Snaps again before sending so the byte sent matches the step shown. Only this handler
        /// talks to the radio; ValueChanged updates only the screen.
        /// </summary>
        private async void S_RFG_DragCompleted(object sender, EventArgs e)
        {
            Slider s = (Slider)sender;
            double d = Math.Round(s.Value / 2); // Multiples of 2
            s.Value = d * 2.0;
            TXT_RFG.Text = "(" + s.Value.ToString() + ")";
            // TXSend is given the frame first, then DoSendAll is awaited after it.
            await BLE.TXSend(Q900Protocol.RFG((byte)s.Value));
            await BLE.DoSendAll();
        }

        private async void S_IFG_DragCompleted(object sender, EventArgs e)
        {
            Slider s = (Slider)sender;
            double d = Math.Round(s.Value / 5); // Multiples of 5
            s.Value = d * 5.0;
            TXT_IFG.Text = "(" + s.Value.ToString() + ")";
            await BLE.TXSend(Q900Protocol.IFG((byte)s.Value));
            await BLE.DoSendAll();
        }

        private async void S_SQL_DragCompleted(object sender, EventArgs e)
        {
            Slider s = (Slider)sender;
            double d = Math.Round(s.Value / 1);
            s.Value = d * 1.0;
            TXT_SQL.Text = "(" + s.Value.ToString() + ")";
            await BLE.TXSend(Q900Protocol.SQL((byte)s.Value));
            await BLE.DoSendAll();
        }

        private async void S_AGC_DragCompleted(object sender, EventArgs e)
        {
            Slider s = (Slider)sender;
            double d = Math.Round(s.Value / 1);
            s.Value = d * 1.0;
            TXT_AGC.Text = "(" + s.Value.ToString() + ")";
            await BLE.TXSend(Q900Protocol.AGC((byte)s.Value));
            await BLE.DoSendAll();
        }

        private async void S_AMP_DragCompleted(object sender, EventArgs e)
        {
            Slider s = (Slider)sender;
            double d = Math.Round(s.Value / 1);
            s.Value = d * 1.0;
            TXT_AMP.Text = "(" + s.Value.ToString() + ")";
            await BLE.TXSend(Q900Protocol.AMP((byte)s.Value));
            await BLE.DoSendAll();
        }

        /// <summary>
        /// Setting each slider's Value here also fires its ValueChanged handler, which snaps the
        /// value and sets the label. The labels are then set again from the resulting value.
        /// </summary>
        public RFPage(Q900Protocol_EXT data)
        {
            // Cleared before the sliders are loaded. It is set back to true only by
            // RFPage_Disappearing.
            RadioPage.EnableUpdate = false;
            InitializeComponent();

            S_RFG.Value = data.RFG;
            TXT_RFG.Text = "(" + S_RFG.Value.ToString() + ")";
            S_IFG.Value = data.IFG;
            TXT_IFG.Text = "(" + S_IFG.Value.ToString() + ")";

            S_SQL.Value = data.SQL;
            TXT_SQL.Text = "(" + S_SQL.Value.ToString() + ")";
            S_AGC.Value = data.AGC;
            TXT_AGC.Text = "(" + S_AGC.Value.ToString() + ")";

            S_AMP.Value = data.AMP;
            TXT_AMP.Text = "(" + S_AMP.Value.ToString() + ")";

            this.Disappearing += RFPage_Disappearing;
        }

        /// <summary>
        /// Restores RadioPage updates once this page is no longer shown.
        /// </summary>
        private void RFPage_Disappearing(object sender, EventArgs e)
        {
            RadioPage.EnableUpdate = true;
        }
    }
}
