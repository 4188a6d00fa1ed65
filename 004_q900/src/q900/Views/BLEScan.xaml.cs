/*
 * Scans for Bluetooth LE devices and lists each one as a button. Tapping a button connects to that
 * device, selects the service and RX/TX characteristics named by Q900Protocol's UUID fields, flags
 * RadioPage for updates and returns to the root page.
 */
namespace q900.Views
{
	using System;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	public partial class BLEScan : ContentPage
	{
		public BLEScan ()
		{
			this.InitializeComponent ();
			Scan();
		}

		public async void Scan()
		{
			var bu1 = new Label{Text="Scanning Devices ...",TextColor=Color.Black,FontSize=30};
			this.CTN.Children.Add(bu1);
			await BLE.Scan();
			// Removes the scanning label once the scan has finished, so only device buttons
			// remain.
			this.CTN.Children.Clear();

			foreach (var d in BLE.adapter.DiscoveredDevices) {
				Button bu = new Button();
				bu.Text = (d.Name == "" || d.Name == null) ? "None" : d.Name;
				bu.BorderWidth = 1;
				bu.BackgroundColor = Color.LightSkyBlue;
				bu.Clicked += async(sender, e)=>{

					try {
						Console.WriteLine("select "+d.Id);
						await BLE.Connect(d);
						// The UUIDs read here are the ones BTModelSelect stored before it opened
						// this page.
						await BLE.SetDefaultServiceByUUID(Q900Protocol.ble_service);
						await BLE.SetRXTXByUUID(Q900Protocol.ble_rx,Q900Protocol.ble_tx);
						RadioPage.split = true;
						RadioPage.EnableUpdate = true;
						await this.Navigation.PopToRootAsync();
					} catch(Exception ex){
						Console.WriteLine(ex.ToString());
						await this.DisplayAlert("BLE CONNECT","FAILD","Cancel");
					}
				};
				this.CTN.Children.Add(bu);
			}
		}
	}
}
