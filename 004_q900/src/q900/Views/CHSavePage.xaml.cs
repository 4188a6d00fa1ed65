/*
 * Stores a channel's settings into a chosen slot of the same "ch" file that CHPage uses. The
 * constructor derives Band from VFOA and keeps the given CHItem. When the page appears, initCH
 * creates the file if it is absent, and loadCH fills chList and the P_CHS picker with the 100 ids.
 * Button_Clicked takes the picked slot and the entered name, replaces that chList entry with the
 * item and saves the whole list. RadioPage.EnableUpdate is off while the page is open and back on
 * once it saves or disappears.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PCLStorage;

namespace q900.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CHSavePage : ContentPage
    {
        /// <summary>
        /// The item being saved; its Band, Name and Id are overwritten by this page.
        /// </summary>
        CHItem CH;
        public List<CHItem> chList = new List<CHItem>();
        public CHSavePage(CHItem ch)
        {
            InitializeComponent();
            RadioPage.EnableUpdate = false;
            this.Disappearing += CHSavePage_Disappearing;
            this.Appearing += CHSavePage_Appearing;

            // Picks Band from the first threshold VFOA reaches, checking from high to low. For
            // example, 14,200,000 is below 18,000,000 but at least 14,000,000, giving 6. Below
            // 1,800,000 the existing Band is left unchanged. The passed object is changed in
            // place.
            if (ch.VFOA >= 400000000)
            {
                ch.Band = 13;
            }
            else if (ch.VFOA >= 100000000)
            {
                ch.Band = 12;
            }
            else if (ch.VFOA >= 50000000)
            {
                ch.Band = 11;
            }
            else if (ch.VFOA >= 28000000)
            {
                ch.Band = 10;
            }
            else if (ch.VFOA >= 24000000)
            {
                ch.Band = 9;
            }
            else if (ch.VFOA >= 21000000)
            {
                ch.Band = 8;
            }
            else if (ch.VFOA >= 18000000)
            {
                ch.Band = 7;
            }
            else if (ch.VFOA >= 14000000)
            {
                ch.Band = 6;
            }
            else if (ch.VFOA >= 10000000)
            {
                ch.Band = 5;
            }
            else if (ch.VFOA >= 7000000)
            {
                ch.Band = 4;
            }
            else if (ch.VFOA >= 5000000)
            {
                ch.Band = 3;
            }
            else if (ch.VFOA >= 3500000)
            {
                ch.Band = 2;
            }
            else if (ch.VFOA >= 1800000)
            {
                ch.Band = 1;
            }
            CH = ch;

        }

        private async void CHSavePage_Appearing(object sender, EventArgs e)
        {
            await initCH();
        }

        private void CHSavePage_Disappearing(object sender, EventArgs e)
        {
            RadioPage.EnableUpdate = true;
        }

        /// <summary>
        /// Creates the file the same way as CHPage.initCH, so either page can be the first to make
        /// it.
        /// </summary>
        public async Task initCH()
        {
            IFolder folder = await FileSystem.Current.LocalStorage.CreateFolderAsync("setting", CreationCollisionOption.OpenIfExists);
            if (await folder.CheckExistsAsync("ch") == ExistenceCheckResult.NotFound)
            {
                IFile chs = await folder.CreateFileAsync("ch", CreationCollisionOption.ReplaceExisting);
                string text = "";
                for (int i = 0; i < 100; i++)
                {
                    string no = i.ToString();
                    if (no.Length == 1)
                    {
                        no = "0" + no;
                    }
                    text += no + ",None,13,438500000,438500000,6,6,0,0,40\n";
                }
                await chs.WriteAllTextAsync(text);
            }
            await loadCH();
        }

        public async Task loadCH()
        {
            IFolder folder = await FileSystem.Current.LocalStorage.CreateFolderAsync("setting", CreationCollisionOption.OpenIfExists);
            IFile ch = await folder.GetFileAsync("ch");
            string[] list = (await ch.ReadAllTextAsync()).Split('\n');
            chList.Clear();
            // Picker entries are the ids in file order, so SelectedIndex matches the chList index.
            P_CHS.Items.Clear();
            for (int i = 0; i < 100; i++)
            {
                string[] items = list[i].Split(',');
                CHItem item = new CHItem
                {
                    Id = items[0],
                    Name = items[1],
                    Band = byte.Parse(items[2]),
                    VFOA = uint.Parse(items[3]),
                    VFOB = uint.Parse(items[4]),
                    VFOA_Mode = (EMODE)byte.Parse(items[5]),
                    VFOB_Mode = (EMODE)byte.Parse(items[6]),
                    CTCSS = byte.Parse(items[7]),
                    RTCSS = byte.Parse(items[8]),
                    Filter = byte.Parse(items[9]),
                };
                chList.Add(item);
                P_CHS.Items.Add(item.Id);
            }
        }
        /// <summary>
        /// Writes chList back in order, with the same column layout that loadCH reads.
        /// </summary>
        public async Task saveCH()
        {
            IFolder folder = await FileSystem.Current.LocalStorage.CreateFolderAsync("setting", CreationCollisionOption.OpenIfExists);
            IFile ch = await folder.CreateFileAsync("ch", CreationCollisionOption.ReplaceExisting);
            string text = "";
            for (int i = 0; i < chList.Count; i++)
            {
                CHItem item = chList[i];
                text += item.Id + "," + item.Name + "," + item.Band.ToString() + "," + item.VFOA.ToString() + "," + item.VFOB.ToString() + "," + ((byte)item.VFOA_Mode).ToString() + "," + ((byte)item.VFOB_Mode).ToString() + "," + item.CTCSS.ToString() + "," + item.RTCSS.ToString() + "," + item.Filter.ToString() + "\n";
            }
            await ch.WriteAllTextAsync(text);
        }

        /// <summary>
        /// Requires a picked slot from 0 to 99; otherwise an alert is shown and nothing is saved.
        /// </summary>
        async void Button_Clicked(object sender, EventArgs e)
        {
            if (P_CHS.SelectedIndex < 0 || P_CHS.SelectedIndex > 99)
            {
                await DisplayAlert("ERROR", "请选择频道号", "Cancel");
                return;
            }
            // A null or empty name is stored as "None".
            if ((name.Text == null) || (name.Text == ""))
            {
                CH.Name = "None";
                    
            }
            else
            {
                // Commas and newlines become spaces because they would break the column and line
                // splitting in loadCH.
                CH.Name = name.Text.Replace(',', ' ').Replace('\n', ' ');
            }
            // The item takes the picked slot's id; for example, "05" makes it replace chList[5].
            CH.Id = P_CHS.SelectedItem.ToString();
            chList[int.Parse(CH.Id)] = CH;
            await saveCH();
            RadioPage.EnableUpdate = true;
            await Navigation.PopAsync();
        }
    }
}
