/*
 * Root navigation page that loads its XAML and then pushes RadioPage as the first page.
 */
using Xamarin.Forms;

using q900.Views;

namespace q900
{
    public partial class MainPage : NavigationPage
    {
        public MainPage()
        {
            InitializeComponent();

            Navigation.PushAsync(new RadioPage());
            
        }
    }
}
