/*
 * Xamarin.Forms page whose constructor only loads its XAML-generated layout.
 */
using Xamarin.Forms;

namespace q900.Views
{
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            InitializeComponent();
        }
    }
}
