/*
 * Keeps a 100-slot channel list in a comma-separated text file named "ch" in a "setting"
 * local-storage folder, and shows each slot as a swipeable row. Each time the page appears, initCH
 * creates the file with default lines if it is absent. It then clears the CTN container and
 * rebuilds chList and its rows through loadCH and AddChItem. Tapping a row sends that slot's
 * settings over BLE and leaves the page. Delete resets the slot, saves and reloads, while Edit
 * opens CHSavePage with the same CHItem object. RadioPage.EnableUpdate is switched off while this
 * page is built and back on when it disappears or a channel is picked.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PCLStorage;

namespace q900.Views
{
    /// <summary>
    /// One channel slot; the field order matches the ten comma-separated columns that loadCH reads
    /// and saveCH writes.
    /// </summary>
    public class CHItem
    {
        /// <summary>
        /// Two-digit slot text such as "07"; int.Parse turns it into the chList index used by
        /// SelectCH, EditCH and DelCh.
        /// </summary>
        public string Id;
        public string Name;
        public byte Band;
        public uint VFOA;
        public uint VFOB;
        public EMODE VFOA_Mode;
        public EMODE VFOB_Mode;
        public byte CTCSS;
        public byte RTCSS;
        public byte Filter;
    }
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CHPage : ContentPage
    {
        public List<SwipeView> swipeViews = new List<SwipeView>();
        /// <summary>
        /// Rebuilt from the file by loadCH; position i holds the slot written on line i, so for
        /// seeded files the list index equals the numeric Id.
        /// </summary>
        public List<CHItem> chList = new List<CHItem>();
  
        public CHPage()
        {
            RadioPage.EnableUpdate = false;
            InitializeComponent();
            this.Disappearing += CHPage_Disappearing;
            this.Appearing += CHPage_Appearing;

        }

        /// <summary>
        /// Runs on first show and again after returning from CHSavePage, so anything saved there is
        /// reloaded from the file.
        /// </summary>
        private async void CHPage_Appearing(object sender, EventArgs e)
        {
            await initCH();
        }

        private void CHPage_Disappearing(object sender, EventArgs e)
        {
            RadioPage.EnableUpdate = true;
        }

        /// <summary>
        /// Writes the default file only when none exists, so an existing file is kept as it is.
        /// Clearing CTN first stops rows from piling up when the page appears again.
        /// </summary>
        public async Task<bool> initCH()
        {
            
            IFolder folder = await FileSystem.Current.LocalStorage.CreateFolderAsync("setting", CreationCollisionOption.OpenIfExists);
            if(await folder.CheckExistsAsync("ch") == ExistenceCheckResult.NotFound)
            {

                IFile ch = await folder.CreateFileAsync("ch", CreationCollisionOption.ReplaceExisting);
                string text = "";
                for(int i = 0; i < 100; i++)
                {
                    // Pads single digits so ids run from "00" to "99"; for example, 7 becomes
                    // "07".
                    string no = i.ToString();
                    if (no.Length == 1)
                    {
                        no = "0" + no;
                    }
                    text += no + ",None,13,438500000,438500000,6,6,0,0,40\n";
                }
                await ch.WriteAllTextAsync(text);
            }
            CTN.Children.Clear();
            await loadCH();
            return true;
        }

        public async Task loadCH()
        {
            IFolder folder = await FileSystem.Current.LocalStorage.CreateFolderAsync("setting", CreationCollisionOption.OpenIfExists);
            IFile ch = await folder.GetFileAsync("ch");
            // Splitting on '\n' leaves an empty last entry after the trailing newline, but the
            // loop reads only the first 100 lines and splits each into ten columns.
            string[] list = (await ch.ReadAllTextAsync()).Split('\n');
            chList.Clear();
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
                // The row shows the id, the name and VFOA as plain text.
                AddChItem(item.Id, item.Name, item.VFOA.ToString());  
            }

        }

        /// <summary>
        /// Rewrites the whole file from chList in list order, one line per item, with the columns
        /// in the order loadCH parses them.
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
        /// Builds one row: a horizontal layout of three labels, wrapped in a SwipeView whose
        /// right-side items are Delete and then Edit. Each handler captures this row's id, so its
        /// action targets this slot.
        /// </summary>
        public void AddChItem(string no, string name, string vfoa)
        {
            SwipeItem edit = new SwipeItem
            {
                Text = "Edit",
                BackgroundColor = Color.Yellow
            };
            edit.Invoked += async (sender, e) =>
            {
                await EditCH(no);
            };
            SwipeItem del = new SwipeItem
            {
                Text = "Delete",
                BackgroundColor = Color.Red
            };
            del.Invoked += async (sender, e) =>
            {
                await DelCh(no);
            };
            List<SwipeItem> list = new List<SwipeItem>
                {
                        del,
                        edit
                };

            StackLayout Layout = new StackLayout
            {
                HeightRequest = 50,
                WidthRequest = 300,
                Padding = 10,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                BackgroundColor = Color.LightSkyBlue
            };
            Layout.Children.Add(new Label
            {
                Text = no,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(20, 0, 0, 0)
            });
            Layout.Children.Add(new Label
            {
                Text = name,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(20, 0, 0, 0)
            });
            Layout.Children.Add(new Label
            {
                Text = vfoa,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(20, 0, 0, 0)
            });
            // Tapping anywhere on the row selects the channel.
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += async (sender, e) =>
            {
                await SelectCH(no);
            };
            Layout.GestureRecognizers.Add(tap);
            SwipeView swipeView = new SwipeView
            {
                RightItems = new SwipeItems(list),
                Content = Layout,
                HeightRequest = 50
            };
            swipeViews.Add(swipeView);
            CTN.Children.Add(swipeView);
        }

        /// <summary>
        /// Sends the band, then the frequencies, then the modes, then the CTCSS values as four
        /// separate BLE messages, waiting 10 ms after each. It then re-enables updates and pops the
        /// page.
        /// </summary>
        public async Task SelectCH(string no)
        {
            // For example, no "12" parses to 12, the thirteenth entry.
            CHItem item = chList[int.Parse(no)];
            await BLE.TXSend(Q900Protocol.BAND(item.Band));
            await Task.Delay(10);
            await BLE.TXSend(Q900Protocol.Freq(item.VFOA, item.VFOB));
            await Task.Delay(10);
            await BLE.TXSend(Q900Protocol.Mode((byte)item.VFOA_Mode, (byte)item.VFOB_Mode));
            await Task.Delay(10);
            await BLE.TXSend(Q900Protocol.CTCSS(item.CTCSS, item.RTCSS, 0));
            await Task.Delay(10);
            RadioPage.EnableUpdate = true;
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Passes the live chList object, so the Band change CHSavePage makes in place also shows
        /// up in this list.
        /// </summary>
        public async Task EditCH(string no)
        {
            CHItem item = chList[int.Parse(no)];
            await Navigation.PushAsync(new CHSavePage(item));
        }

        /// <summary>
        /// Resets the slot in place to the default values and keeps its Id. It then saves and
        /// rebuilds every row from the file.
        /// </summary>
        public async Task DelCh(string no)
        {
            CHItem item = chList[int.Parse(no)];
            item.Name = "None";
            item.Band = 13;
            item.VFOA = 438500000;
            item.VFOB = 438500000;
            item.VFOA_Mode = EMODE.NFM;
            item.VFOB_Mode = EMODE.NFM;
            item.CTCSS = 0;
            item.RTCSS = 0;
            item.Filter = 40;
            await saveCH();
            CTN.Children.Clear();
            await loadCH();

        }


    }
}
