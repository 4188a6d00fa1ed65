/*
 * Application entry point that loads its XAML resources and makes MainPage the root page; the
 * start, sleep and resume overrides do nothing.
 */
using Xamarin.Forms;

namespace q900
{
    public partial class App : Application
    {

        public App()
        {
            InitializeComponent();

            MainPage = new MainPage();
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
