// The host example, standing in for the Xamarin platform: the UI thread and the services that
// Android or iOS give Xamarin.Forms (Device.PlatformServices, Device.Info, system resources).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace q900Host
{
    // One UI thread. It runs the host's jobs one at a time; while a job drains the queue, the
    // posted work runs there: BeginInvokeOnMainThread, timers and the app's awaited continuations.
    public class UiThread : SynchronizationContext
    {
        /// <summary>
        /// Holds the host's jobs, which the UI thread takes and runs one at a time in the order
        /// they were added; Invoke is what adds them.
        /// </summary>
        readonly BlockingCollection<Action> jobs = new BlockingCollection<Action>();
        /// <summary>
        /// Holds the posted callbacks. Only Drain takes items from it, so work posted from any
        /// thread waits until a running job calls Drain.
        /// </summary>
        readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread thread;

        public UiThread()
        {
            thread = new Thread(() =>
            {
                // Makes awaits inside jobs and posted work resume through Post, so their
                // continuations queue up for the next Drain.
                SetSynchronizationContext(this);
                // Blocks while no job is waiting. No code here calls CompleteAdding, so the loop
                // runs for the life of the process.
                foreach (var job in jobs.GetConsumingEnumerable())
                {
                    job();
                }
            });
            // A background thread, so the blocked loop does not keep the process from exiting.
            thread.IsBackground = true;
            thread.Name = "UI";
            thread.Start();
        }

        /// <summary>
        /// Receives exceptions thrown by posted work while Drain runs it; when this is null they
        /// are dropped. Exceptions from a job itself go to the caller of Invoke instead.
        /// </summary>
        public Action<Exception> Unhandled;

        public bool IsCurrent => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state)
        {
            queue.Add((d, state));
        }

        /// <summary>
        /// On the UI thread the callback runs inline. From any other thread it is queued, and the
        /// caller blocks until some Drain on the UI thread reaches it.
        /// </summary>
        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
            {
                d(state);
                return;
            }
            var done = new ManualResetEventSlim();
            Post(s =>
            {
                try
                {
                    d(s);
                }
                finally
                {
                    // Set in finally, so the waiting caller wakes even when the callback throws.
                    // That exception goes to Unhandled inside Drain, not to the caller of Send.
                    done.Set();
                }
            }, state);
            done.Wait();
        }

        public override SynchronizationContext CreateCopy()
        {
            // Every copy is the same instance. This keeps one shared queue, and reference
            // comparisons against SynchronizationContext.Current still match.
            return this;
        }

        // Runs job on the UI thread and waits for its result.
        public T Invoke<T>(Func<T> job)
        {
            // Call this only from another thread: the job is queued behind the current one, and
            // the caller blocks until it finishes.
            T result = default;
            ExceptionDispatchInfo error = null;
            var done = new ManualResetEventSlim();
            jobs.Add(() =>
            {
                try
                {
                    result = job();
                }
                catch (Exception e)
                {
                    // Captured rather than rethrown here, so done is always set. Throw then raises
                    // it on the caller's thread with its original stack trace.
                    error = ExceptionDispatchInfo.Capture(e);
                }
                done.Set();
            });
            done.Wait();
            error?.Throw();
            return result;
        }

        // Runs the posted work for that long (on the UI thread); after each item, then.
        public void Drain(TimeSpan span, Action then)
        {
            var watch = Stopwatch.StartNew();
            do
            {
                // Recomputed before each take, so the wait shrinks as items run. With a 100 ms
                // span and an item that arrives at 30 ms, the next wait is about 70 ms less that
                // item's run time.
                var left = span - watch.Elapsed;
                // The do-while runs at least once. With a zero or negative span it takes at most
                // one item that is already queued and does not wait.
                if (queue.TryTake(out var item, left > TimeSpan.Zero ? left : TimeSpan.Zero))
                {
                    try
                    {
                        item.Item1(item.Item2);
                        // Runs only after an item that did not throw. An exception from then
                        // itself also goes to Unhandled. An item that runs past the span is not
                        // cut short; the loop ends after it.
                        then();
                    }
                    catch (Exception e)
                    {
                        Unhandled?.Invoke(e);
                    }
                }
            }
            while (watch.Elapsed < span);
        }
    }

    class PlatformServices : IPlatformServices
    {
        readonly UiThread ui;

        public PlatformServices(UiThread ui)
        {
            this.ui = ui;
        }

        /// <summary>
        /// True on any thread other than the UI thread.
        /// </summary>
        public bool IsInvokeRequired => !ui.IsCurrent;

        public string RuntimePlatform => "q900Host";

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            // Only queues the action. It runs during the next Drain.
            ui.Post(_ => action(), null);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            // The callback runs on the UI thread during a Drain. When it returns true, the next
            // delay starts from that moment, so with a 1 s interval and a Drain 0.3 s after the
            // delay ends, the second call comes no sooner than 2.3 s after the first StartTimer.
            Task.Delay(interval).ContinueWith(_ => ui.Post(__ =>
            {
                if (callback())
                {
                    StartTimer(interval, callback);
                }
            }, null));
        }

        public Ticker CreateTicker()
        {
            return new UiTicker(ui);
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            // The MD5 of the UTF-8 bytes as 32 uppercase hex digits.
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        }

        public string GetMD5Hash(string input)
        {
            return GetHash(input);
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            // Fixed sizes that ignore the element type and useOldSizes. Default and Body fall
            // through to 14.
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: case NamedSize.Caption: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: return 20;
                case NamedSize.Title: case NamedSize.Header: return 24;
                case NamedSize.Subtitle: return 18;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            // No named colors: every name gives Color.Default.
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            throw new NotSupportedException("no network here");
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            throw new NotSupportedException("no isolated storage here");
        }

        public void OpenUriAction(Uri uri)
        {
        }

        public void QuitApplication()
        {
        }

        // What a native control would ask for: its text at about 0.6 of the font size a character.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Stays null for views not listed below; these get a fixed box instead.
            string text = null;
            double font = 14;
            switch (view)
            {
                case Label l:
                    (text, font) = (l.Text ?? "", l.FontSize);
                    break;
                case Button b:
                    (text, font) = ((b.Text ?? "") + "    ", b.FontSize);
                    break;
                case Entry e:
                    (text, font) = ((e.Text ?? e.Placeholder ?? "").PadRight(8), e.FontSize);
                    break;
                case Picker p:
                    (text, font) = ((p.SelectedItem?.ToString() ?? p.Title ?? "").PadRight(8), p.FontSize);
                    break;
                case RadioButton r:
                    (text, font) = ("    " + r.Content, r.FontSize);
                    break;
            }
            if (text == null)
            {
                // A Slider asks for 200 wide and anything else for 40, both capped by the width
                // constraint, always 40 high.
                return new SizeRequest(new Size(Math.Min(widthConstraint, view is Slider ? 200 : 40), 40));
            }
            // For example, Label "Hello" at 14 gives 5 × 14 × 0.6 = 42 wide and 14 × 1.4 = 19.6
            // high. Button "OK" becomes 6 characters: 50.4 wide and 39.6 high, since every
            // non-label adds 20.
            double width = text.Length * font * 0.6, height = font * 1.4 + (view is Label ? 0 : 20);
            if (width > widthConstraint)
            {
                // Text wider than the constraint wraps into whole lines. A width of 300 against
                // 200 gives Ceiling(1.5) = 2 lines, so the height doubles and the width becomes
                // 200. An infinite constraint never wraps.
                height *= Math.Ceiling(width / widthConstraint);
                width = widthConstraint;
            }
            return new SizeRequest(new Size(width, height));
        }
    }

    class UiTicker : Ticker
    {
        readonly UiThread ui;
        Timer timer;
        int pending;

        public UiTicker(UiThread ui)
        {
            this.ui = ui;
        }

        protected override void EnableTimer()
        {
            // Ticks every 16 ms on pool threads, but SendSignals runs only on the UI thread during
            // a Drain.
            timer = new Timer(_ =>
            {
                // Only one signal waits in the queue at a time. Ticks that come while it waits are
                // dropped, not stacked.
                if (Interlocked.Exchange(ref pending, 1) == 0)
                {
                    ui.Post(__ =>
                    {
                        // Cleared before SendSignals, so a tick during the signal can already
                        // queue the next one.
                        pending = 0;
                        SendSignals();
                    }, null);
                }
            }, null, 16, 16);
        }

        protected override void DisableTimer()
        {
            // Stops new ticks. A signal already posted still runs at the next Drain.
            timer?.Dispose();
        }
    }

    // A phone screen of 360 x 640 units at one pixel a unit.
    class Screen : DeviceInfo
    {
        /// <summary>
        /// The size comes from Host's screen constants. Since the scaling factor is 1, the scaled
        /// size equals it.
        /// </summary>
        public override Size PixelScreenSize => new Size(Host.ScreenWidth, Host.ScreenHeight);
        public override Size ScaledScreenSize => PixelScreenSize;
        public override double ScalingFactor => 1;
    }

    class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            // Gives a new empty dictionary each call, so no system styles or resources are
            // defined.
            return new ResourceDictionary();
        }
    }
}
