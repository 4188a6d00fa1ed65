/*
 * Lets the user pick one of two device models by button. Each handler sets Q900Protocol's BLE
 * service, RX and TX UUIDs, saves the same three values to setting/ble_info, then opens BLEScan,
 * which reads those fields when it connects.
 */
namespace q900.Views
{
	using System;
	using PCLStorage;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	public partial class BTModelSelect : ContentPage
	{
		public BTModelSelect ()
		{
			this.InitializeComponent ();
		}

		private async void btn_old_Clicked(object sender, EventArgs e)
		{
			Q900Protocol.ble_service = "0000fff0-0000-1000-8000-00805f9b34fb";
			Q900Protocol.ble_rx = "0000fff1-0000-1000-8000-00805f9b34fb";
			Q900Protocol.ble_tx = "0000fff2-0000-1000-8000-00805f9b34fb";

			IFolder folder = await FileSystem.Current.LocalStorage.CreateFolderAsync("setting",CreationCollisionOption.OpenIfExists);
			// ReplaceExisting overwrites any earlier choice, so the file holds only the latest
			// selection, written as service, rx and tx separated by single spaces.
			IFile file = await folder.CreateFileAsync("ble_info",CreationCollisionOption.ReplaceExisting);
			await file.WriteAllTextAsync("0000fff0-0000-1000-8000-00805f9b34fb 0000fff1-0000-1000-8000-00805f9b34fb 0000fff2-0000-1000-8000-00805f9b34fb");

			this.Navigation.PushAsync (new BLEScan());
		}

		private async void btn_new_Clicked(object sender, EventArgs e)
		{
			Q900Protocol.ble_service = "0000ffe0-0000-1000-8000-00805f9b34fb";
			Q900Protocol.ble_rx = "0000ffe1-0000-1000-8000-00805f9b34fb";
			// This model uses one characteristic UUID for both rx and tx.
			Q900Protocol.ble_tx = "0000ffe1-0000-1000-8000-00805f9b34fb";

			IFolder folder = await FileSystem.Current.LocalStorage.CreateFolderAsync("setting",CreationCollisionOption.OpenIfExists);
			IFile file = await folder.CreateFileAsync("ble_info",CreationCollisionOption.ReplaceExisting);
			await file.WriteAllTextAsync("0000ffe0-0000-1000-8000-00805f9b34fb 0000ffe1-0000-1000-8000-00805f9b34fb 0000ffe1-0000-1000-8000-00805f9b34fb");

			this.Navigation.PushAsync (new BLEScan());
		}

	}
}
