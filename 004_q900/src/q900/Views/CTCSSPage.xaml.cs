/*
 * Fills two pickers with one tone list, selects the transmit and receive tones from the given
 * data, and sends both choices over BLE when either changes. RadioPage updates are off while this
 * page is shown and come back on when it disappears.
 */
using Xamarin.Forms;
using System;
using Xamarin.Forms.Xaml;

namespace q900.Views
{
	public partial class CTCSSPage : ContentPage
	{
		public CTCSSPage(Q900Protocol_EXT data)
		{
			InitializeComponent();

			for (int i = 0; i < Q900Protocol.CTSS.Length; i++)
			{
				CTCSS.Items.Add(Q900Protocol.CTSS[i]);
				RTCSS.Items.Add(Q900Protocol.CTSS[i]);
			}

			CTCSS.SelectedIndex = data.TCTSS;
			RTCSS.SelectedIndex = data.RCTSS;

			//常に更新されてしまうので、イベントを発生させるとき以外はFalse
			RadioPage.EnableUpdate = false;
			Disappearing += CTCSSPage_Disappearing;
		}

		private void CTCSSPage_Disappearing(object sender, EventArgs e)
		{
			RadioPage.EnableUpdate = true;
		}

		async void CTCSS_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Both indices are sent, so changing one picker resends the other's current value too.
			await BLE.TXSend(Q900Protocol.CTCSS((byte)CTCSS.SelectedIndex, (byte)RTCSS.SelectedIndex, 0));
		}

		async void RTCSS_SelectedIndexChanged(object sender, EventArgs e)
		{
			await BLE.TXSend(Q900Protocol.CTCSS((byte)CTCSS.SelectedIndex, (byte)RTCSS.SelectedIndex, 0));
		}

    }
}
