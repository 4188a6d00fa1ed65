/*
 * Shows one button per band. A tapped button sends that band's command over BLE and returns to the
 * previous page. RadioPage's status polling is switched off when this page is created and back on
 * when it disappears, so poll requests are not queued alongside the band command.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace q900.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BandPage : ContentPage
    {
        // lower edge of bands 1-13, as CHSavePage numbers them
        static string[] Bands = new string[] { "1.8M", "3.5M", "5M", "7M", "10M", "14M", "18M", "21M", "24M", "28M", "50M", "100M", "400M" };

        public BandPage()
        {
            RadioPage.EnableUpdate = false;
            InitializeComponent();
            for (int i = 0; i < Bands.Length; i++)
            {
                // Bands are numbered from 1, so "1.8M" sends BAND(1) and "400M" sends BAND(13).
                // Copying into band gives each click handler its own number.
                byte band = (byte)(i + 1);
                var button = new Button
                {
                    BorderWidth = 1,
                    BackgroundColor = Color.LightSkyBlue,
                    FontSize = 18,
                    Margin = 5,
                    WidthRequest = 100,
                    Text = Bands[i]
                };
                button.Clicked += async (sender, e) =>
                {
                    await BLE.TXSend(Q900Protocol.BAND(band));
                    await Navigation.PopAsync();
                };
                ctn.Children.Add(button);
            }
            this.Disappearing += BandPage_Disappearing;
        }

        private void BandPage_Disappearing(object sender, EventArgs e)
        {
            RadioPage.EnableUpdate = true;
        }
    }
}
