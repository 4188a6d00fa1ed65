/*
 * Each button handler stores a step size in RadioPage's static RotaryStep and then pops this page
 * off the navigation stack, returning to the page beneath it. The steps are powers of ten from 1
 * to 100,000,000. RotaryStep is a static member, so the value set here stays in place after this
 * page is gone, for whatever code on RadioPage reads it.
 */
using System;
using Xamarin.Forms;

namespace q900.Views
{
    public partial class SetPage : ContentPage
    {
        public SetPage()
        {
            InitializeComponent();
        }

        void btn_1_Clicked(object sender, EventArgs e)
        {
            RadioPage.RotaryStep = 1;
            // The step is assigned before PopAsync is called, so it is already set when the page
            // beneath comes back. The pop is not awaited, so the handler returns while the pop is
            // still running.
            Navigation.PopAsync();
        }

        void btn_10_Clicked(object sender, EventArgs e)
        {
            RadioPage.RotaryStep = 10;
            Navigation.PopAsync();
        }

        void btn_100_Clicked(object sender, EventArgs e)
        {
            RadioPage.RotaryStep = 100;
            Navigation.PopAsync();
        }

        void btn_1k_Clicked(object sender, EventArgs e)
        {
            RadioPage.RotaryStep = 1000;
            Navigation.PopAsync();
        }

        void btn_10k_Clicked(object sender, EventArgs e)
        {
            RadioPage.RotaryStep = 10000;
            Navigation.PopAsync();
        }

        void btn_100k_Clicked(object sender, EventArgs e)
        {
            RadioPage.RotaryStep = 100000;
            Navigation.PopAsync();
        }

        void btn_1m_Clicked(object sender, EventArgs e)
        {
            RadioPage.RotaryStep = 1000000;
            Navigation.PopAsync();
        }

        void btn_10m_Clicked(object sender, EventArgs e)
        {
            RadioPage.RotaryStep = 10000000;
            Navigation.PopAsync();
        }

        void btn_100m_Clicked(object sender, EventArgs e)
        {
            RadioPage.RotaryStep = 100000000;
            Navigation.PopAsync();
        }

    }
}

