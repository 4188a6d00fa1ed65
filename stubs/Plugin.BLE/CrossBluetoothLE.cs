// Stand-in for the Plugin.BLE package: CrossBluetoothLE.Current and its adapter, devices,
// services and characteristics, over the simulated radios of SimulatedRadio.cs (no Bluetooth).
// Each connection gets new service and characteristic objects. Notifications and the
// link-lost/disconnected events are raised directly when no SynchronizationContext was current
// at StartUpdatesAsync/connect time (or when already on it), else posted to it.
// The async members finish their work before returning.
#pragma warning disable CS1998
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;

namespace Plugin.BLE
{
    public static class CrossBluetoothLE
    {
        public static IBluetoothLE Current { get; } = new BluetoothLE();

        internal static void Raise(SynchronizationContext context, Action action)
        {
            if (context == null || context == SynchronizationContext.Current)
            {
                action();
            }
            else
            {
                context.Post(_ => action(), null);
            }
        }
    }

    class BluetoothLE : IBluetoothLE
    {
        public IAdapter Adapter { get; } = new Adapter();

        // The simulated adapter is always on, so its state never changes.
        public event EventHandler StateChanged
        {
            add { }
            remove { }
        }
    }

    class Adapter : IAdapter
    {
        readonly List<Device> devices = new List<Device>();
        readonly List<IDevice> discovered = new List<IDevice>();

        public Adapter()
        {
            foreach (var radio in SimulatedRadio.All)
            {
                var device = new Device(radio);
                radio.SwitchedOff += () => Lost(device);
                devices.Add(device);
            }
        }

        public event EventHandler<DeviceEventArgs> DeviceDiscovered;
        public event EventHandler<DeviceErrorEventArgs> DeviceConnectionLost;
        public event EventHandler<DeviceEventArgs> DeviceDisconnected;

        public IReadOnlyList<IDevice> DiscoveredDevices
        {
            get
            {
                lock (discovered)
                {
                    return discovered.ToArray();
                }
            }
        }

        // A scan takes 1.5 s; each radio that is on answers after its share of it.
        public async Task StartScanningForDevicesAsync()
        {
            lock (discovered)
            {
                discovered.Clear();
            }
            foreach (var device in devices)
            {
                await Task.Delay(1500 / devices.Count);
                if (device.Radio.IsOn)
                {
                    lock (discovered)
                    {
                        discovered.Add(device);
                    }
                    DeviceDiscovered?.Invoke(this, new DeviceEventArgs { Device = device });
                }
            }
        }

        /// <summary>
        /// Does nothing here, so a scan already running keeps its delays and still adds and reports
        /// devices until it ends. In Plugin.BLE this call stops the scan.
        /// </summary>
        public async Task StopScanningForDevicesAsync()
        {
        }

        public async Task ConnectToDeviceAsync(IDevice device)
        {
            ((Device)device).Connect();
        }

        public async Task<IDevice> ConnectToKnownDeviceAsync(Guid deviceGuid)
        {
            var device = devices.FirstOrDefault(d => d.Id == deviceGuid);
            if (device == null)
            {
                throw new InvalidOperationException("No device " + deviceGuid + " in range");
            }
            device.Connect();
            return device;
        }

        public async Task DisconnectDeviceAsync(IDevice device)
        {
            var d = (Device)device;
            var context = d.Context;
            if (d.Drop())
            {
                CrossBluetoothLE.Raise(context, () => DeviceDisconnected?.Invoke(this, new DeviceEventArgs { Device = d }));
            }
        }

        void Lost(Device device)
        {
            var context = device.Context;
            if (device.Drop())
            {
                CrossBluetoothLE.Raise(context, () => DeviceConnectionLost?.Invoke(this, new DeviceErrorEventArgs { Device = device }));
            }
        }
    }

    class Device : IDevice
    {
        internal readonly SimulatedRadio Radio;
        internal volatile Service Link;
        internal SynchronizationContext Context;

        public Device(SimulatedRadio radio)
        {
            Radio = radio;
        }

        public Guid Id => Radio.Id;
        public string Name => Radio.Name;

        public bool UpdateConnectionInterval(ConnectionInterval interval)
        {
            return Link != null;
        }

        public async Task<IReadOnlyList<IService>> GetServicesAsync()
        {
            return new IService[] { Connected() };
        }

        public async Task<IService> GetServiceAsync(Guid id)
        {
            var service = Connected();
            return service.Id == id ? service : null;
        }

        Service Connected()
        {
            return Link ?? throw new InvalidOperationException(Name + " is not connected");
        }

        internal void Connect()
        {
            if (!Radio.IsOn)
            {
                throw new InvalidOperationException(Name + " does not answer");
            }
            if (Link == null)
            {
                Context = SynchronizationContext.Current;
                Link = new Service(this);
            }
        }

        // Ends the connection; true when there was one.
        internal bool Drop()
        {
            lock (this)
            {
                bool was = Link != null;
                Link = null;
                return was;
            }
        }
    }

    class Service : IService
    {
        readonly Characteristic[] characteristics;

        public Service(Device device)
        {
            if (device.Radio.NewLayout)
            {
                Id = Uuid(0xffe0);
                characteristics = new[] { new Characteristic(device, this, Uuid(0xffe1), true, true) };
            }
            else
            {
                Id = Uuid(0xfff0);
                characteristics = new[] { new Characteristic(device, this, Uuid(0xfff1), true, false), new Characteristic(device, this, Uuid(0xfff2), false, true) };
            }
        }

        public Guid Id { get; }

        internal Characteristic Notifier => characteristics.First(c => c.CanNotify);

        static Guid Uuid(int shortId)
        {
            return new Guid(shortId.ToString("x8") + "-0000-1000-8000-00805f9b34fb");
        }

        public async Task<IReadOnlyList<ICharacteristic>> GetCharacteristicsAsync()
        {
            return characteristics;
        }

        public async Task<ICharacteristic> GetCharacteristicAsync(Guid id)
        {
            return characteristics.FirstOrDefault(c => c.Id == id);
        }
    }

    class Characteristic : ICharacteristic
    {
        readonly Device device;
        readonly Service service;
        readonly bool canWrite;
        SynchronizationContext context;
        bool updating;

        public Characteristic(Device device, Service service, Guid id, bool canNotify, bool canWrite)
        {
            this.device = device;
            this.service = service;
            this.canWrite = canWrite;
            Id = id;
            CanNotify = canNotify;
        }

        internal bool CanNotify { get; }

        public Guid Id { get; }
        /// <summary>
        /// Lists the characteristic's properties, such as "Notify, Write". Plugin.BLE gives the
        /// known name of the UUID instead, or a generic name for an unknown one.
        /// </summary>
        public string Name => (CanNotify ? "Notify" : "") + (CanNotify && canWrite ? ", " : "") + (canWrite ? "Write" : "");
        public byte[] Value { get; private set; } = new byte[0];

        public event EventHandler<CharacteristicUpdatedEventArgs> ValueUpdated;

        public async Task StartUpdatesAsync()
        {
            if (!CanNotify)
            {
                throw new InvalidOperationException("Characteristic " + Id + " does not notify");
            }
            context = SynchronizationContext.Current;
            updating = true;
        }

        // Hands the bytes to the radio and sends its answer back as notifications of at most 20 bytes.
        public async Task<bool> WriteAsync(byte[] data)
        {
            if (!canWrite)
            {
                throw new InvalidOperationException("Characteristic " + Id + " is not writable");
            }
            if (device.Link != service)
            {
                throw new InvalidOperationException(device.Name + " is not connected");
            }
            byte[] answer = device.Radio.Receive(data);
            var notifier = service.Notifier;
            for (int i = 0; i < answer.Length && device.Link == service; i += 20)
            {
                notifier.Notify(answer.Skip(i).Take(20).ToArray());
            }
            return true;
        }

        void Notify(byte[] chunk)
        {
            if (updating)
            {
                CrossBluetoothLE.Raise(context, () =>
                {
                    Value = chunk;
                    ValueUpdated?.Invoke(this, new CharacteristicUpdatedEventArgs(this));
                });
            }
        }
    }
}
