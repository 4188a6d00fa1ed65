/*
 * A page with no code of its own beyond loading its XAML.
 */
using Xamarin.Forms;

namespace q900.Views
{
    public partial class SplitPage : ContentPage
    {
        public SplitPage()
        {
            InitializeComponent();
        }
    }
}
