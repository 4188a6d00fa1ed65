// The device behind the Plugin.BLE stand-in: an in-process simulated radio (no hardware).
// Two of them are in range, one per Bluetooth module layout ("old": service fff0, notify fff1,
// write fff2; "new": service ffe0, ffe1 for both), each with a fixed Id. A radio takes the
// frames 004_q900 writes (A5 A5 A5 A5, length, command, data, CRC16 over length..data), drops
// one whose CRC is wrong, keeps its state, and computes its answers from that state: STATUS,
// EXT, FFT (a noise floor and a carrier at CarrierFreq, over 36 kHz below to 12 kHz above the
// tuned frequency) and FREQ. SHUTDOWN switches it off. Tests and hosts reach the radios
// through All: their state, the frames they took (Frames), SwitchOff() and SwitchOn().
using System;
using System.Collections.Generic;
using System.Linq;

namespace Plugin.BLE
{
    public sealed class SimulatedRadio
    {
        public static readonly IReadOnlyList<SimulatedRadio> All = new[]
        {
            new SimulatedRadio(new Guid("00000000-0000-0000-0000-00000000fff0"), "Radio FFF0", false),
            new SimulatedRadio(new Guid("00000000-0000-0000-0000-00000000ffe0"), "Radio FFE0", true),
        };

        public const uint CarrierFreq = 7100000;

        // lower edges of bands 1..13
        static readonly uint[] BandEdges = { 1800000, 3500000, 5000000, 7000000, 10000000, 14000000, 18000000, 21000000, 24000000, 28000000, 50000000, 100000000, 400000000 };

        // setter command -> its byte in Ext
        static readonly Dictionary<byte, int> ExtSetters = new Dictionary<byte, int>
        {
            { 13, 0 }, { 14, 1 }, { 15, 2 }, { 16, 3 }, { 17, 4 }, { 18, 5 }, { 19, 6 }, { 20, 7 }, { 21, 8 },
            { 22, 9 }, { 23, 10 }, { 25, 11 }, { 26, 12 }, { 32, 13 }, { 35, 15 }, { 36, 16 },
        };

        const byte FilterCount = 86;

        public readonly Guid Id;
        public readonly string Name;
        public readonly bool NewLayout;

        public bool IsOn { get; private set; } = true;

        public bool Transmitting;
        public byte ModeA = 1;
        public byte ModeB = 0;
        public uint FreqA = 7095000;
        public uint FreqB = 14074000;
        public byte Vfo;
        public byte Rit;
        public byte Xit;
        public byte Filter = 40;
        public byte Power = 100;
        public bool T;
        public bool HighPower;

        // SVOL HVOL MIC CMP BAS TRB RFG IFG SQL AGC AMP NR NB PEAK SPAN REF SPEED TCTSS RCTSS LVOICE LTIME KEY_MODE TX_RX TRANING STF STG
        public readonly byte[] Ext = { 10, 10, 50, 0, 20, 20, 100, 80, 0, 2, 0, 0, 0, 0, 0, 10, 10, 0, 0, 0, 0, 0, 0, 0, 0, 0 };

        readonly List<byte[]> frames = new List<byte[]>();
        readonly Random noise = new Random();

        internal event Action SwitchedOff;

        SimulatedRadio(Guid id, string name, bool newLayout)
        {
            Id = id;
            Name = name;
            NewLayout = newLayout;
        }

        public uint TunedFreq => Vfo == 0 ? FreqA : FreqB;

        // The frames taken (correct CRC), oldest first; the last 1000.
        public byte[][] Frames
        {
            get
            {
                lock (frames)
                {
                    return frames.ToArray();
                }
            }
        }

        public void SwitchOff()
        {
            if (IsOn)
            {
                IsOn = false;
                SwitchedOff?.Invoke();
            }
        }

        public void SwitchOn()
        {
            IsOn = true;
        }

        // One written frame in, the bytes of the answer out (none for a bad frame or a plain setter).
        internal byte[] Receive(byte[] f)
        {
            var answer = new List<byte>();
            bool shutdown = false;
            lock (frames)
            {
                if (!IsOn || f.Length < 8 || f[0] != 0xA5 || f[1] != 0xA5 || f[2] != 0xA5 || f[3] != 0xA5 || f[4] != f.Length - 5)
                {
                    return new byte[0];
                }
                ushort crc = Crc16(f, 4, f.Length - 6);
                if (f[f.Length - 2] != (byte)(crc >> 8) || f[f.Length - 1] != (byte)crc)
                {
                    return new byte[0];
                }
                frames.Add(f.ToArray());
                if (frames.Count > 1000)
                {
                    frames.RemoveAt(0);
                }
                shutdown = Apply(f[5], f.Skip(6).Take(f.Length - 8).ToArray(), answer);
            }
            if (shutdown)
            {
                SwitchOff();
            }
            return answer.ToArray();
        }

        // Returns true for SHUTDOWN.
        bool Apply(byte cmd, byte[] d, List<byte> answer)
        {
            switch (cmd)
            {
                case 0x0B:
                    AddFrame(answer, cmd, Status());
                    return false;
                case 46:
                    AddFrame(answer, cmd, Ext);
                    return false;
                case 57:
                    answer.AddRange(new byte[] { 0x7E, 0x7E, 0x7E, 0x7E });
                    answer.AddRange(Spectrum(NewLayout ? 80 : 160));
                    return false;
                case 0x0C:
                    return true;
                case 9:
                    if (d.Length >= 8)
                    {
                        FreqA = BigEndian(d, 0);
                        FreqB = BigEndian(d, 4);
                        AddFrame(answer, cmd, d.Take(8).ToArray());
                    }
                    return false;
                case 10:
                    if (d.Length >= 2)
                    {
                        ModeA = d[0];
                        ModeB = d[1];
                    }
                    return false;
                case 38:
                    if (d.Length >= 2)
                    {
                        Ext[17] = d[0];
                        Ext[18] = d[1];
                    }
                    return false;
            }
            if (d.Length == 0)
            {
                return false;
            }
            byte v = d[0];
            switch (cmd)
            {
                case 7:
                    if (v <= 1)
                    {
                        Transmitting = v == 1;
                    }
                    break;
                case 27:
                    if (v <= 1)
                    {
                        Vfo = v;
                    }
                    break;
                case 33:
                    if (v <= 1)
                    {
                        T = v == 1;
                    }
                    break;
                case 44:
                    if (v <= 1)
                    {
                        HighPower = v == 1;
                    }
                    break;
                case 29:
                    if (v >= 1 && v <= BandEdges.Length)
                    {
                        if (Vfo == 0)
                        {
                            FreqA = BandEdges[v - 1];
                        }
                        else
                        {
                            FreqB = BandEdges[v - 1];
                        }
                    }
                    break;
                case 24:
                    if (v >= 1 && v <= FilterCount)
                    {
                        Filter = v;
                    }
                    break;
                case 34:
                    if (v <= 5)
                    {
                        Ext[14] = v;
                    }
                    break;
                case 40:
                    Power = v;
                    break;
                case 41:
                    Rit = v;
                    break;
                case 42:
                    Xit = v;
                    break;
                default:
                    if (ExtSetters.TryGetValue(cmd, out int slot))
                    {
                        Ext[slot] = v;
                    }
                    break;
            }
            return false;
        }

        byte[] Status()
        {
            byte s = (byte)(Level(TunedFreq) / 2);
            byte spo = Transmitting ? (byte)(0x80 | Math.Min(127, Power * (HighPower ? 40 : 20) / 100)) : s;
            byte meter = Transmitting ? (byte)(0x40 | Math.Min(63, Ext[2] * 63 / 99)) : (byte)(0x80 | Math.Min(63, s * Ext[0] / 10));
            byte volts = (byte)(Transmitting ? 138 - Power * (HighPower ? 12 : 6) / 100 : 138);
            byte nrnb = (byte)(Ext[11] != 0 ? 1 : Ext[12] != 0 ? 2 : 0);
            byte flags = (byte)(1 | (T ? 0x10 : 0) | (HighPower ? 0x20 : 0));
            var now = DateTime.Now;
            return new byte[]
            {
                (byte)(Transmitting ? 1 : 0), ModeA, ModeB,
                (byte)(FreqA >> 24), (byte)(FreqA >> 16), (byte)(FreqA >> 8), (byte)FreqA,
                (byte)(FreqB >> 24), (byte)(FreqB >> 16), (byte)(FreqB >> 8), (byte)FreqB,
                Vfo, nrnb, Rit, Xit, Filter, Ext[14], volts,
                (byte)now.Hour, (byte)now.Minute, (byte)now.Second, flags, spo, meter,
            };
        }

        // n levels from 36 kHz below to 12 kHz above the tuned frequency.
        byte[] Spectrum(int n)
        {
            var levels = new byte[n];
            for (int k = 0; k < n; k++)
            {
                levels[k] = (byte)Level(TunedFreq - 36000 + (k + 0.5) * 48000 / n);
            }
            return levels;
        }

        // Received level at a frequency: noise floor 8..11 plus the carrier, 60 at its centre, gone 1.5 kHz away.
        int Level(double freq)
        {
            double carrier = Math.Max(0, 1 - Math.Abs(freq - CarrierFreq) / 1500);
            lock (noise)
            {
                return 8 + noise.Next(4) + (int)(60 * carrier);
            }
        }

        static uint BigEndian(byte[] d, int i)
        {
            return (uint)(d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]);
        }

        static void AddFrame(List<byte> answer, byte cmd, byte[] data)
        {
            var f = new List<byte> { 0xA5, 0xA5, 0xA5, 0xA5, (byte)(3 + data.Length), cmd };
            f.AddRange(data);
            ushort crc = Crc16(f.ToArray(), 4, f.Count - 4);
            f.Add((byte)(crc >> 8));
            f.Add((byte)crc);
            answer.AddRange(f);
        }

        // CRC-16, polynomial 0x1021, start 0xFFFF, most significant bit first.
        static ushort Crc16(byte[] b, int start, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = start; i < start + count; i++)
            {
                crc ^= (ushort)(b[i] << 8);
                for (int j = 0; j < 8; j++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                }
            }
            return crc;
        }
    }
}
