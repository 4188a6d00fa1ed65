// The host example, standing in for the Xamarin platform: it starts the q900 app, lays its pages
// out on a 360 x 640 phone screen, raises Appearing and Disappearing, answers alerts and prompts,
// and turns each command line into what a user's finger does, printing what the page then shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Plugin.BLE;
using q900;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using TouchTracking;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace q900Host
{
    /// <summary>
    /// All work runs on one UiThread through ui.Invoke. Run depends on Start having set app and
    /// shown first, because Listing and Find walk the shown page. Printed lines collect in output
    /// until Flush returns them and clears the buffer.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// Start and Track lay out every page at this size, so Width and Height in show always come
        /// out as these values.
        /// </summary>
        public const double ScreenWidth = 360, ScreenHeight = 640;

        public const string Help = "commands: show | tap X | hold X | swipe ROW ITEM | slide NAME VALUE | pick NAME INDEX | type NAME TEXT"
            + " | check NAME | dial DEGREES | dial tap FINGERS | spectrum X | back | wait SECONDS | snap DIR | radio off | quit";

        // Named colours by value, so that `show` says LightSkyBlue rather than #FF87CEFA.
        static readonly Dictionary<Color, string> ColorNames = typeof(Color).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => f.FieldType == typeof(Color)).GroupBy(f => (Color)f.GetValue(null)).ToDictionary(g => g.Key, g => g.First().Name);

        /// <summary>
        /// Drain runs queued UI work for a given time and calls Track, so page changes made by
        /// timers or async code are noticed.
        /// </summary>
        readonly UiThread ui = new UiThread();
        readonly StringBuilder output = new StringBuilder();
        Application app;
        /// <summary>
        /// Listing, Find, show and the change diff in Run all read this page: the top page of the
        /// navigation.
        /// </summary>
        Page shown;
        /// <summary>
        /// While this is set, the next Run line answers the prompt instead of being read as a
        /// command.
        /// </summary>
        PromptArguments prompt;

        // How long the UI queue runs after a command before the page is read.
        public TimeSpan Settle = TimeSpan.FromSeconds(0.5);

        /// <summary>
        /// Only the quit command sets this.
        /// </summary>
        public bool Quit { get; private set; }

        // Does what the platform does at launch: Forms' services, then the app, its first page laid out and shown.
        public string Start()
        {
            return ui.Invoke(() =>
            {
                // Failures reported through Unhandled become output lines starting with
                // "unhandled:" instead of ending the host.
                ui.Unhandled = e => Print("unhandled: " + e);
                // These services are installed before new App() runs, so any element the app
                // builds finds Device and DependencyService already set up.
                Device.PlatformServices = new PlatformServices(ui);
                Device.Info = new Screen();
                Device.SetIdiom(TargetIdiom.Phone);
                DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
                // DisplayAlert and DisplayPromptAsync reach the platform as these MessagingCenter
                // signals, so Alert and Prompt answer them here.
                MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, Alert);
                MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, Prompt);
                app = new App();
                // Elements added later are enabled as they arrive, and the loop below enables the
                // ones that already exist.
                app.DescendantAdded += (s, e) => Enable(e.Element);
                foreach (var e in app.Descendants())
                {
                    Enable(e);
                }
                app.MainPage.Layout(new Rectangle(0, 0, ScreenWidth, ScreenHeight));
                app.SendStart();
                // Track is called once before draining, so shown is set and MainPage gets
                // Appearing before any queued work runs.
                Track();
                ui.Drain(Settle, Track);
                foreach (string line in Listing())
                {
                    Print(line);
                }
                return Flush();
            });
        }

        // One command line (or the answer to a pending prompt); returns what was printed.
        public string Run(string line)
        {
            return ui.Invoke(() =>
            {
                try
                {
                    var page = shown;
                    // The listing from before the command is the baseline, so after the command
                    // only new or changed lines are printed unless the page itself changed.
                    var seen = Listing().ToList();
                    if (Execute(line))
                    {
                        Track();
                        ui.Drain(Settle, Track);
                        // what the page then shows: all of a new page, else what changed
                        foreach (string l in Listing().Where(l => shown != page || !seen.Contains(l)))
                        {
                            Print(l);
                        }
                    }
                }
                catch (UsageException e)
                {
                    // Usage errors print only their message, and the host carries on with the next
                    // line.
                    Print(e.Message);
                }
                catch (Exception e)
                {
                    // Any other exception prints in full, and the host keeps running.
                    Print("unhandled: " + e);
                }
                return Flush();
            });
        }

        // True when the UI queue should then run for Settle.
        bool Execute(string line)
        {
            if (prompt != null)
            {
                var p = prompt;
                prompt = null;
                // The raw line answers the prompt, untrimmed, even if it looks like a command; an
                // empty line gives null, which cancels.
                p.SetResult(line == "" ? null : line);
                return true;
            }
            // A split count of 2 keeps everything after the command as one piece, e.g. "type Name
            // Hello world" gives ["type", "Name Hello world"] and then args ["Name", "Hello
            // world"], so typed text may hold spaces.
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return false;
            }
            // Commands that take arg whole (tap, hold, check, spectrum, wait, snap) can name a
            // label that contains spaces.
            string arg = words.Length > 1 ? words[1].Trim() : "";
            string[] args = arg.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            switch (words[0])
            {
                case "show":
                    Show();
                    return false;
                case "tap":
                    // Tap and hold differ only in how long the button stays pressed while the UI
                    // queue runs: 50 ms against 600 ms.
                    Press(arg, 50);
                    return true;
                case "hold":
                    Press(arg, 600);
                    return true;
                case "swipe":
                    Swipe(Arg(args, 0), Arg(args, 1));
                    return true;
                case "slide":
                    // These three steps copy what a slider renderer does: drag start, the value
                    // pushed as if from the platform, then drag end.
                    var slider = Find<Slider>(Arg(args, 0));
                    ((ISliderController)slider).SendDragStarted();
                    ((IElementController)slider).SetValueFromRenderer(Slider.ValueProperty, Number(Arg(args, 1)));
                    ((ISliderController)slider).SendDragCompleted();
                    return true;
                case "pick":
                    ((IElementController)Find<Picker>(Arg(args, 0))).SetValueFromRenderer(Picker.SelectedIndexProperty, (int)Number(Arg(args, 1)));
                    return true;
                case "type":
                    var entry = Find<Entry>(Arg(args, 0));
                    ((IElementController)entry).SetValueFromRenderer(Entry.TextProperty, args.Length > 1 ? args[1] : "");
                    ((IEntryController)entry).SendCompleted();
                    return true;
                case "check":
                    ((IElementController)Find<RadioButton>(arg)).SetValueFromRenderer(RadioButton.IsCheckedProperty, true);
                    return true;
                case "dial":
                    Dial(args);
                    return true;
                case "spectrum":
                    var canvas = Find<View>("Canvas3");
                    // The touch lands at X across and a quarter of the way down, e.g. y = 50 on a
                    // canvas 200 high.
                    var at = new Point(Number(arg), canvas.Height / 4);
                    Touch(canvas, 0, TouchActionType.Pressed, at);
                    Touch(canvas, 0, TouchActionType.Released, at);
                    return true;
                case "back":
                    app.MainPage.SendBackButtonPressed();
                    return true;
                case "wait":
                    // Returns false so no diff is printed, but Track still prints a page change
                    // while waiting.
                    ui.Drain(TimeSpan.FromSeconds(Number(arg)), Track);
                    return false;
                case "snap":
                    Snap(arg);
                    return false;
                case "radio":
                    // Only "radio off" is accepted, and only when a simulated radio has the
                    // connected device's Id; anything else gives the usage message.
                    var radio = SimulatedRadio.All.FirstOrDefault(r => arg == "off" && r.Id == BLE.device?.Id) ?? throw new UsageException("radio off: switches the connected radio off");
                    radio.SwitchOff();
                    Print(radio.Name + " switched off");
                    return true;
                case "quit":
                    Quit = true;
                    return false;
                default:
                    throw new UsageException(Help);
            }
        }

        // A Button is pressed, held for ms while the UI runs, released and clicked; anything else is tapped.
        void Press(string x, int ms)
        {
            // Find resolves the name first and then the text; see its rules below.
            var target = Find(x);
            if (target is Button button)
            {
                ((IButtonController)button).SendPressed();
                // The button stays pressed while the UI queue runs for ms, so work started on
                // Pressed can run before the release.
                ui.Drain(TimeSpan.FromMilliseconds(ms), Track);
                ((IButtonController)button).SendReleased();
                ((IButtonController)button).SendClicked();
                return;
            }
            // Climbing through the parents means tapping a label inside a tappable frame fires the
            // frame's recognizer.
            for (var e = target; e != null; e = e.Parent)
            {
                var tap = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                {
                    tap.SendTapped((View)e);
                    return;
                }
            }
            throw new UsageException("nothing to tap at " + x);
        }

        // A swipe item of the row holding that label, invoked as when the user swipes the row open and taps it.
        void Swipe(string row, string text)
        {
            var swipe = Find(row);
            // The named element may be any descendant of the row, so the search climbs up to the
            // nearest SwipeView.
            while (swipe != null && !(swipe is SwipeView))
            {
                swipe = swipe.Parent;
            }
            var view = (SwipeView)swipe ?? throw new UsageException("no swipe row at " + row);
            // Sides are searched left, right, top, bottom, and the first item with that text wins.
            var item = new[] { view.LeftItems, view.RightItems, view.TopItems, view.BottomItems }.SelectMany(i => i.OfType<SwipeItem>())
                .FirstOrDefault(i => i.Text == text) ?? throw new UsageException("no swipe item " + text);
            // The item is invoked directly; no swipe gesture is played out.
            item.OnInvoked();
        }

        // dial DEGREES: one finger turns that far (clockwise when positive) around the dial's centre;
        // dial tap FINGERS: that many fingers touch and let go without turning.
        void Dial(string[] args)
        {
            var dial = Find<View>("ctn_rotary");
            // The fingers move on a circle one third of the smaller side, e.g. 80 units on a 300 x
            // 240 dial.
            double radius = Math.Min(dial.Width, dial.Height) / 3;
            Point At(double clockwise)
            {
                // Degrees are measured clockwise from the top. The y term is subtracted because
                // screen y grows downward. With 300 x 240 and r = 80, At(0) = (150, 40) and At(90)
                // = (230, 120).
                double a = (90 - clockwise) * Math.PI / 180;
                return new Point(dial.Width / 2 + radius * Math.Cos(a), dial.Height / 2 - radius * Math.Sin(a));
            }
            if (Arg(args, 0) == "tap")
            {
                int fingers = (int)Number(Arg(args, 1));
                for (int i = 0; i < fingers; i++)
                {
                    // Finger i sits at i*45 degrees with touch id i, and all fingers press before
                    // any release, so every touch is down at the same time.
                    Touch(dial, i, TouchActionType.Pressed, At(i * 45));
                }
                for (int i = 0; i < fingers; i++)
                {
                    Touch(dial, i, TouchActionType.Released, At(i * 45));
                }
                return;
            }
            double degrees = Number(args[0]);
            Touch(dial, 0, TouchActionType.Pressed, At(0));
            // The finger moves in 5-degree steps toward the target and then onto it exactly, e.g.
            // -12 moves to -5, -10, -12 and releases at -12.
            for (double d = 5; d < Math.Abs(degrees); d += 5)
            {
                Touch(dial, 0, TouchActionType.Moved, At(Math.Sign(degrees) * d));
            }
            Touch(dial, 0, TouchActionType.Moved, At(degrees));
            Touch(dial, 0, TouchActionType.Released, At(degrees));
        }

        // What the platform's touch effect does: the element is the sender, the point is in its units.
        static void Touch(View view, long id, TouchActionType type, Point at)
        {
            foreach (var effect in view.Effects.OfType<TouchEffect>())
            {
                // The last argument is false only for Released, so the finger counts as in contact
                // until it lets go.
                effect.OnTouchAction(view, new TouchActionEventArgs(id, type, at, type != TouchActionType.Released));
            }
        }

        void Snap(string dir)
        {
            Directory.CreateDirectory(dir);
            // The whole MainPage tree is searched, not just the shown page. Each canvas with a
            // snapshot is written as StyleId.png, and later files overwrite earlier ones with the
            // same name.
            foreach (var canvas in Tree(app.MainPage).OfType<SKCanvasView>().Where(c => c.Snapshot != null))
            {
                string path = Path.Combine(dir, canvas.StyleId + ".png");
                using (var png = canvas.Snapshot.Encode(SKEncodedImageFormat.Png, 100))
                {
                    File.WriteAllBytes(path, png.ToArray());
                }
                Print("saved " + path + " " + canvas.Snapshot.Width + "x" + canvas.Snapshot.Height);
            }
        }

        void Show()
        {
            Print("[" + shown.GetType().Name + "] " + shown.Width + " x " + shown.Height);
            foreach (string line in Listing())
            {
                Print(line);
            }
        }

        // A line for each Label, Button, Entry, Slider, Picker, RadioButton and Frame on the page.
        IEnumerable<string> Listing()
        {
            foreach (var e in Tree(shown))
            {
                string line;
                switch (e)
                {
                    case Label l:
                        // Newlines are escaped so that each element stays on one output line.
                        line = "Label" + Name(l) + " \"" + l.Text?.Replace("\n", "\\n") + "\"" + Colors(("text", l.TextColor), ("background", l.BackgroundColor));
                        break;
                    case Button b:
                        line = "Button" + Name(b) + " \"" + b.Text + "\"" + Colors(("text", b.TextColor), ("background", b.BackgroundColor), ("border", b.BorderColor));
                        break;
                    case Entry en:
                        line = "Entry" + Name(en) + " \"" + en.Text + "\"";
                        break;
                    case Slider s:
                        // Invariant formatting keeps the decimal separator a dot whatever the
                        // machine's culture.
                        line = FormattableString.Invariant($"Slider{Name(s)} {s.Value} ({s.Minimum}-{s.Maximum})");
                        break;
                    case Picker p:
                        line = "Picker" + Name(p) + " " + p.SelectedIndex + " \"" + p.SelectedItem + "\" of " + p.Items.Count;
                        break;
                    case RadioButton r:
                        line = "RadioButton" + Name(r) + " \"" + r.Content + "\"" + (r.IsChecked ? " checked" : "");
                        break;
                    case Frame f:
                        line = "Frame" + Name(f) + Colors(("border", f.BorderColor), ("background", f.BackgroundColor));
                        break;
                    default:
                        continue;
                }
                var v = (VisualElement)e;
                // Opacity and hidden are added only when they differ from the defaults, so usual
                // lines stay short.
                yield return line + (v.Opacity != 1 ? " opacity=" + v.Opacity.ToString(CultureInfo.InvariantCulture) : "") + (v.IsVisible ? "" : " hidden");
            }
        }

        static string Name(Element e)
        {
            return string.IsNullOrEmpty(e.StyleId) ? "" : " " + e.StyleId;
        }

        static string Colors(params (string, Color)[] colors)
        {
            // Default colours are left out, and named colours print by name, e.g. " text=Red"; any
            // other colour prints as hex.
            return string.Concat(colors.Where(c => !c.Item2.IsDefault).Select(c => " " + c.Item1 + "=" + (ColorNames.TryGetValue(c.Item2, out var n) ? n : c.Item2.ToHex())));
        }

        // The elements in page order; controls are leaves.
        static IEnumerable<Element> Tree(Element e)
        {
            // Containers are yielded too, which is how Frames reach Listing.
            yield return e;
            if (e is Label || e is Button || e is Entry || e is Slider || e is Picker || e is RadioButton)
            {
                yield break;
            }
            foreach (var child in ((IElementController)e).LogicalChildren)
            {
                foreach (var d in Tree(child))
                {
                    yield return d;
                }
            }
        }

        // By x:Name first, then a Button's or a Label's text.
        Element Find(string x)
        {
            var all = Tree(shown).ToList();
            // Precedence is StyleId, then a Button's text, then a Label's text, each taking the
            // first match in page order; e.g. "tap 1k" finds a button showing "1k" if no element
            // is named that.
            return all.FirstOrDefault(e => e.StyleId == x) ?? all.OfType<Button>().FirstOrDefault(b => b.Text == x)
                ?? (Element)all.OfType<Label>().FirstOrDefault(l => l.Text == x) ?? throw new UsageException("no " + x + " on " + shown.GetType().Name);
        }

        T Find<T>(string x) where T : Element
        {
            // A match of the wrong type becomes a usage error rather than a null.
            return Find(x) as T ?? throw new UsageException(x + " is no " + typeof(T).Name);
        }

        static string Arg(string[] args, int i)
        {
            // A missing argument prints the full command list.
            return i < args.Length ? args[i] : throw new UsageException(Help);
        }

        static double Number(string s)
        {
            // Invariant float parsing accepts "0.5" and "1e3" whatever the culture.
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : throw new UsageException("not a number: " + s);
        }

        // As a renderer does when it takes an element on.
        static void Enable(Element e)
        {
            if (e is VisualElement v)
            {
                // The element is marked as having a platform counterpart, as a renderer would mark
                // it.
                v.IsPlatformEnabled = true;
            }
        }

        // When the navigation has changed the page on top: lay it out, raise Disappearing and Appearing.
        void Track()
        {
            // For a navigation container the tracked page is its current page; otherwise it is
            // MainPage itself.
            var page = app.MainPage is IPageContainer<Page> nav ? nav.CurrentPage : app.MainPage;
            if (page == shown)
            {
                return;
            }
            var old = shown;
            shown = page;
            page.Layout(new Rectangle(0, 0, ScreenWidth, ScreenHeight));
            if (old == null)
            {
                // On the first call there is no old page, so only MainPage gets Appearing.
                app.MainPage.SendAppearing();
            }
            else
            {
                old.SendDisappearing();
                page.SendAppearing();
            }
            Print("[" + page.GetType().Name + "]");
        }

        void Alert(Page page, AlertArguments a)
        {
            // Buttons are shown as accept/cancel, e.g. "[OK/Cancel]", or one alone, e.g.
            // "[Cancel]".
            Print("alert " + a.Title + ": " + a.Message + " [" + a.Accept + (a.Accept != null && a.Cancel != null ? "/" : "") + a.Cancel + "]");
            // Alerts are answered at once, with accept whenever an accept button exists.
            a.SetResult(a.Accept != null);
        }

        void Prompt(Page page, PromptArguments p)
        {
            Print("prompt " + p.Title + ": " + p.Message + " (the next line answers, an empty one cancels)");
            // The prompt stays unanswered until the next Run line, which Execute hands to it.
            prompt = p;
        }

        void Print(string line)
        {
            output.AppendLine(line);
        }

        string Flush()
        {
            // Returns everything printed since the last Flush and clears the buffer.
            string s = output.ToString();
            output.Clear();
            return s;
        }

        class UsageException : Exception
        {
            public UsageException(string message) : base(message)
            {
            }
        }
    }
}
