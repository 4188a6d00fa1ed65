/*
 * Shows the log string passed in by the caller as the text of TXT_LOG.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace q900.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogPage : ContentPage
    {
        public LogPage(string log)
        {
            InitializeComponent();
            TXT_LOG.Text = log;
        }
    }
}
