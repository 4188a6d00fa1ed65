using System;
using Xamarin.Forms;

using Plugin.BLE.Abstractions.Contracts;

using Plugin.BLE;
using Plugin.BLE.Abstractions;

using PCLStorage;

using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;

namespace q900
{
    public static class Util
    {
        public static string ToHexString(this byte[] bytes)
        {
            string hexString = string.Empty;

            if (bytes == null || bytes.Length == 0)
            {
                return hexString;
            }

            foreach (byte b in bytes)
            {
                hexString += string.Format("{0:X2}", b);
            }

            return hexString;
        }
    }
    public class BLE_RXEventArgs : EventArgs
    {
        public byte[] buff;
    }
    /// <summary>
    /// This class wraps plugin.ble
    /// </summary>
    public class BLE
    {
        /// <summary>
        /// global objects
        /// </summary>
        public static IBluetoothLE ble = Plugin.BLE.CrossBluetoothLE.Current;
        public static IAdapter adapter = ble.Adapter;
        public static IDevice device = null;
        public static IService defaultService = null;
        public static ICharacteristic RXChar = null;
        public static ICharacteristic TXChar = null;

        // TX send queue
        public static object locker = new object();

        public static Queue<byte[]> sendList = new Queue<byte[]>();

        public BLE() { }

        /// <summary>
        /// key event 
        /// </summary>
        public static event EventHandler<BLE_RXEventArgs> OnRX;
        public static event EventHandler OnDisconnected;
        public static event EventHandler OnLosted;

        public static void Init()
        {

            //so far no action, all functions are called by functinon
            ble.StateChanged += (s, e) => {
            };

            //found a device, no action now
            adapter.DeviceDiscovered += (s, a) => { };

            // connect lost
            adapter.DeviceConnectionLost += Adapter_DeviceConnectionLost;

            // disconnected
            adapter.DeviceDisconnected += Adapter_DeviceDisconnected;
        }

        public static async Task<IReadOnlyList<IDevice>>  Scan()
        {
            // Start Scanning
            await adapter.StartScanningForDevicesAsync();

            // Stop Scanning
            await adapter.StopScanningForDevicesAsync();

            return adapter.DiscoveredDevices;
        }

        private static void Adapter_DeviceConnectionLost(object sender, Plugin.BLE.Abstractions.EventArgs.DeviceErrorEventArgs e)
        {
            OnLosted(null, new EventArgs());
        }
        private static void Adapter_DeviceDisconnected(object sender, Plugin.BLE.Abstractions.EventArgs.DeviceEventArgs e)
        {
            OnDisconnected(null, new EventArgs());
        }

        /// <summary> 
        /// Connect the device and save the device' ID
        /// </summary>
        /// <param name="d">device</param>
        /// <returns></returns>
        public static async Task Connect(IDevice d)
        {
            // if device is already open, close it
            if (device != null)
            {
                await adapter.DisconnectDeviceAsync(device);
            }
            // save the device
            device = d;

            // Connect to device uuid
            await adapter.ConnectToDeviceAsync(device);
            device.UpdateConnectionInterval(Plugin.BLE.Abstractions.ConnectionInterval.High);


            // save device in last_ble file
            var folder = await FileSystem.Current.LocalStorage.CreateFolderAsync("setting", CreationCollisionOption.OpenIfExists);
            var file = await folder.CreateFileAsync("ble_uuid", CreationCollisionOption.ReplaceExisting);

            await file.WriteAllTextAsync(device.Id.ToString());
        }

        public static async Task<bool> ConnectToLast()
        {
            // if device is already open, close it
            if (device != null)
            {
                await adapter.DisconnectDeviceAsync(device);
                device = null;
            }
            // load the saved device
            var folder = await FileSystem.Current.LocalStorage.CreateFolderAsync("setting", CreationCollisionOption.OpenIfExists);
            try
            {
                var file = await folder.GetFileAsync("ble_uuid");

                var UUID = await file.ReadAllTextAsync();

                // Connect to device uuid
                device = await adapter.ConnectToKnownDeviceAsync(Guid.Parse(UUID));

                if (device == null)
                {
                    return false;
                }
                device.UpdateConnectionInterval(Plugin.BLE.Abstractions.ConnectionInterval.High);

                // read services
                await device.GetServicesAsync();

                return true;

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Close the connect
        /// </summary>
        /// <returns></returns>
        public static async Task Close()
        {
            if(device != null)
            {
                await adapter.DisconnectDeviceAsync(device);
                device = null;
            }
        }

        /// <summary>
        /// Set the service
        /// </summary>
        /// <param name="uuid">the uuid of the service</param>
        /// <returns></returns>
        public static async Task SetDefaultServiceByUUID(string uuid)
        {
            defaultService = await device.GetServiceAsync(Guid.Parse(uuid));

            var list = await defaultService.GetCharacteristicsAsync();

            foreach(var i in list)
            {
                Console.WriteLine("--------");
                Console.WriteLine(i.Name);
                Console.WriteLine(i.Id);
            }
        }
        /// <summary>
        /// Set the RX TX ICharacteristic
        /// </summary>
        /// <param name="rx">rx uuid string</param>
        /// <param name="tx">tx uuid string</param>
        /// <returns></returns>
        public static async Task SetRXTXByUUID(string rx, string tx)
        {
            RXChar = await defaultService.GetCharacteristicAsync(Guid.Parse(rx));
            TXChar = await defaultService.GetCharacteristicAsync(Guid.Parse(tx));


            RXChar.ValueUpdated += RXChar_ValueUpdated;
            await RXChar.StartUpdatesAsync();
        }

        private static void RXChar_ValueUpdated(object sender, Plugin.BLE.Abstractions.EventArgs.CharacteristicUpdatedEventArgs e)
        {
            OnRX(null, new BLE_RXEventArgs() { buff = e.Characteristic.Value });
        }

        /// <summary>
        /// Send the ble buff
        /// </summary>
        /// <param name="buff">ble buff to send</param>
        /// <returns></returns>
        public static async Task TXSend(byte[] buff)
        {
            Monitor.Enter(locker);
            sendList.Enqueue(buff);
            Monitor.Exit(locker);
        }

        /// <summary>
        /// send one packet from send list, the main thread is polling this function
        /// </summary>
        /// <returns></returns>
        public static async Task DoSend()
        {
            // if the queue is empty, just return
            // it will waste cpu
            if (sendList.Count == 0)
            {
                return;
            }

            Monitor.Enter(locker);

            try
            {
                // get one packet and send out
                byte[] buff = sendList.Dequeue();
                await TXChar.WriteAsync(buff);
                Monitor.Exit(locker);
            }
            catch
            {
                Monitor.Exit(locker);
            }
        }

        public static async Task DoSendAll()
        {
            while (sendList.Count != 0)
            {
                // get one packet and send out
                await DoSend();
            }
        }

    }
}
