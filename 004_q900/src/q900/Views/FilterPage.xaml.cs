/*
 * Builds a page of filter buttons chosen by the radio's current mode, which is read from
 * RadioPage.currentMode once, when the page is constructed. Each button shows one entry of
 * Q900Protocol.Filters. When tapped, it sends that entry's one-based number over BLE and then
 * closes the page. A mode that matches none of the branches gets an empty page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace q900.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterPage : ContentPage
    {
        public FilterPage()
        {
            InitializeComponent();
            // Each branch adds one contiguous slice of Filters to ctn, so the buttons appear in
            // table order.
            if (RadioPage.currentMode == EMODE.AM)
            {
                //AM模式显示带宽
                for (int i = 65; i < 86; i++) //65-85
                {
                    // The id is the table index plus one: the first AM button shows Filters[65]
                    // and sends 66.
                    var bt = genButton(Q900Protocol.Filters[i], i + 1);
                    ctn.Children.Add(bt);
                }
            }
            else if (RadioPage.currentMode == EMODE.CWL || RadioPage.currentMode == EMODE.CWR)
            {
                //CW模式
                for (int i = 3; i < (3 + 33); i++) //3-35
                {
                    var bt = genButton(Q900Protocol.Filters[i], i + 1);
                    ctn.Children.Add(bt);
                }
            }
            else if (RadioPage.currentMode == EMODE.LSB || RadioPage.currentMode == EMODE.USB)
            {
                //SSB模式
                for (int i = 3; i < 3 + 62; i++) //3-64
                {
                    var bt = genButton(Q900Protocol.Filters[i], i + 1);
                    ctn.Children.Add(bt);
                }
            }
            else if (RadioPage.currentMode == EMODE.WFM || RadioPage.currentMode == EMODE.NFM)
            {
                //FM模式
                for (int i = 0; i < 3; i++) //0-2
                {
                    var bt = genButton(Q900Protocol.Filters[i], i + 1);
                    ctn.Children.Add(bt);
                }
            }
        }

        public Button genButton(string text, int id)
        {
            var button = new Button
            {
                BorderWidth = 1,
                BackgroundColor = Color.LightSkyBlue,
                FontSize = 18,
                Margin = 5,
                WidthRequest = 100
            };
            button.Text = text;
            button.Clicked += async (sender, e) =>
            {
                // EnableUpdate is off only for the awaited send and is set back on before the page
                // is popped.
                RadioPage.EnableUpdate = false;
                await BLE.TXSend(Q900Protocol.FilterBW((byte)id));
                RadioPage.EnableUpdate = true;
                await Navigation.PopAsync();
            };
            return button;
        }
    }

}
