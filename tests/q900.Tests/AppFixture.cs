// One q900 app for all tests of its jobs, run by the host example in this process (the app's
// statics allow one), with its files in a temporary folder and connected to a simulated radio.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Plugin.BLE;
using q900Host;
using Xunit;

namespace q900.Tests
{
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }

    public sealed class AppFixture : IDisposable
    {
        public readonly string Storage = Directory.CreateTempSubdirectory("q900-").FullName;
        public readonly Host Host = new Host();
        public SimulatedRadio Radio;

        public AppFixture()
        {
            Environment.SetEnvironmentVariable("PCLSTORAGE_ROOT", Storage);
            Host.Settle = TimeSpan.FromSeconds(0.3);
            Host.Start();
        }

        public void Dispose()
        {
            Directory.Delete(Storage, true);
        }

        public string Run(string command)
        {
            return Host.Run(command);
        }

        // The `show` line of the element with that name or text, null when there is none.
        public string Line(string name)
        {
            return Run("show").Split('\n').FirstOrDefault(l => l.Contains(" " + name + " ") || l.Contains("\"" + name + "\""));
        }

        public string Text(string name)
        {
            string line = Line(name);
            int start = line.IndexOf('"') + 1;
            return line.Substring(start, line.LastIndexOf('"') - start);
        }

        public string Page => Run("show").Split(' ')[0];

        // Runs the UI until done holds (at most 5 s).
        public void Until(Func<bool> done, [CallerArgumentExpression("done")] string what = null)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed.TotalSeconds < 5, "timed out waiting for " + what);
                Run("wait 0.1");
            }
        }

        // The frames, polls left out, that the radio took from act on (once it has count of them).
        public List<byte[]> Sent(Action act, int count)
        {
            var before = Radio.Frames.LastOrDefault();
            act();
            List<byte[]> sent = null;
            Until(() =>
            {
                var frames = Radio.Frames;
                sent = frames.Skip(Array.IndexOf(frames, before) + 1).Where(f => f[5] != 0x0B && f[5] != 46 && f[5] != 57).ToList();
                return sent.Count >= count;
            });
            return sent;
        }

        public bool Polled()
        {
            var last = Radio?.Frames.LastOrDefault();
            Run("wait 0.2");
            return Radio?.Frames.LastOrDefault() != last;
        }

        // Back on RadioPage, connected and polling (else connected anew to the new-layout radio).
        public void Ready()
        {
            while (Page != "[RadioPage]")
            {
                Run("back");
            }
            for (int i = 0; i < 10 && Radio != null; i++)
            {
                if (Polled())
                {
                    return;
                }
            }
            foreach (var radio in SimulatedRadio.All)
            {
                radio.SwitchOn();
            }
            Connect(true);
        }

        // P2's way: a long press on BLE, the module layout, then the radio in the scan.
        public void Connect(bool newLayout)
        {
            Radio = SimulatedRadio.All.First(r => r.NewLayout == newLayout);
            Run("hold BLE");
            Run(newLayout ? "tap new" : "tap old");
            Until(() => Run("show").Contains("\"" + Radio.Name + "\""));
            Run("tap " + Radio.Name);
            Until(Polled);
        }

        public static byte[] Frame(byte cmd, params byte[] data)
        {
            return Q900Protocol.GenBuff(cmd, data);
        }
    }
}
