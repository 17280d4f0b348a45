/*
 * Stand-in for the Bluetooth library (32feet.NET 3.x API) and the radio it drives, with only the
 * members the program calls. The devices in range are set by the environment variable
 * K3_BLUETOOTH, entries separated by ';', each NAME=ADDRESS@IP:PORT, for example
 *   K3_BLUETOOTH="ODO ZALBEBEX=00:80:25:00:00:01@127.0.0.1:5000"
 * where IP:PORT is the loopback endpoint the device (such as the instrument stand-in) listens on.
 * Unset or empty, discovery finds nothing. A device counts as paired once PairRequest was made for
 * it in this process. Connect opens a TCP connection to the device's endpoint.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using InTheHand.Net.Bluetooth;

namespace InTheHand.Net
{
    /// <summary>
    /// A 48-bit device address. Parse takes twelve hex digits, with or without ':' between the
    /// bytes; ToString gives the twelve digits without separators.
    /// </summary>
    public class BluetoothAddress
    {
        readonly ulong value;

        BluetoothAddress(ulong value)
        {
            this.value = value;
        }

        public static BluetoothAddress Parse(string s)
        {
            string hex = s.Trim().Replace(":", "");
            ulong value;
            if (hex.Length != 12 || !ulong.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
                throw new FormatException("Неверный адрес Bluetooth: " + s);
            return new BluetoothAddress(value);
        }

        public override string ToString()
        {
            return value.ToString("X12", CultureInfo.InvariantCulture);
        }

        public override bool Equals(object obj)
        {
            var other = obj as BluetoothAddress;
            return other != null && other.value == value;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }
    }

    /// <summary>
    /// A service on a device.
    /// </summary>
    public class BluetoothEndPoint
    {
        internal readonly BluetoothAddress Address;
        internal readonly Guid Service;

        public BluetoothEndPoint(BluetoothAddress address, Guid service)
        {
            Address = address;
            Service = service;
        }
    }

    /// <summary>
    /// The radio: the devices in range, read from K3_BLUETOOTH, and the devices paired so far.
    /// </summary>
    internal static class Radio
    {
        internal class Device
        {
            public string Name;
            public BluetoothAddress Address;
            public IPEndPoint EndPoint;
        }

        static readonly HashSet<BluetoothAddress> paired = new HashSet<BluetoothAddress>();

        internal static List<Device> InRange()
        {
            var list = new List<Device>();
            string setting = Environment.GetEnvironmentVariable("K3_BLUETOOTH") ?? "";
            foreach (string entry in setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = entry.IndexOf('=');
                int at = entry.LastIndexOf('@');
                int colon = entry.LastIndexOf(':');
                if (eq < 0 || at < eq || colon < at)
                    throw new FormatException("K3_BLUETOOTH: ожидается ИМЯ=АДРЕС@IP:ПОРТ, а не " + entry);
                list.Add(new Device
                {
                    Name = entry.Substring(0, eq).Trim(),
                    Address = BluetoothAddress.Parse(entry.Substring(eq + 1, at - eq - 1)),
                    EndPoint = new IPEndPoint(IPAddress.Parse(entry.Substring(at + 1, colon - at - 1)),
                        int.Parse(entry.Substring(colon + 1), CultureInfo.InvariantCulture))
                });
            }
            return list;
        }

        internal static Device Find(BluetoothAddress address)
        {
            return InRange().Find(d => d.Address.Equals(address));
        }

        internal static bool IsPaired(BluetoothAddress address)
        {
            lock (paired) return paired.Contains(address);
        }

        internal static void Pair(BluetoothAddress address)
        {
            lock (paired) paired.Add(address);
        }
    }
}

namespace InTheHand.Net.Bluetooth
{
    public static class BluetoothService
    {
        /// <summary>The Serial Port Profile service class.</summary>
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }

    public static class BluetoothSecurity
    {
        /// <summary>
        /// Pairs with a device in range; the device is then paired for the rest of the process.
        /// False when no such device is in range.
        /// </summary>
        public static bool PairRequest(BluetoothAddress device, string pin)
        {
            if (Radio.Find(device) == null) return false;
            Radio.Pair(device);
            return true;
        }
    }
}

namespace InTheHand.Net.Sockets
{
    /// <summary>
    /// What the radio knows of a device: its name and whether it is paired, as read at creation
    /// and on Refresh.
    /// </summary>
    public class BluetoothDeviceInfo
    {
        public BluetoothDeviceInfo(BluetoothAddress address)
        {
            DeviceAddress = address;
            Refresh();
        }

        public BluetoothAddress DeviceAddress { get; private set; }

        public string DeviceName { get; private set; }

        public bool Authenticated { get; private set; }

        public void Refresh()
        {
            var found = Radio.Find(DeviceAddress);
            if (found != null) DeviceName = found.Name;
            Authenticated = Radio.IsPaired(DeviceAddress);
        }
    }

    /// <summary>
    /// A connection to a device's service, carried over TCP to the device's loopback endpoint.
    /// </summary>
    public class BluetoothClient
    {
        TcpClient tcp;

        public BluetoothDeviceInfo[] DiscoverDevices()
        {
            return Radio.InRange().ConvertAll(d => new BluetoothDeviceInfo(d.Address)).ToArray();
        }

        public void Connect(BluetoothEndPoint remoteEP)
        {
            var found = Radio.Find(remoteEP.Address);
            if (found == null) throw new SocketException((int)SocketError.HostNotFound);
            var client = new TcpClient();
            try
            {
                client.Connect(found.EndPoint);
            }
            catch
            {
                client.Close();
                throw;
            }
            tcp = client;
        }

        /// <summary>The connected socket, null until Connect succeeds.</summary>
        public Socket Client
        {
            get { return tcp == null ? null : tcp.Client; }
        }

        public NetworkStream GetStream()
        {
            if (tcp == null) throw new InvalidOperationException("Нет соединения");
            return tcp.GetStream();
        }

        public void Close()
        {
            if (tcp != null) tcp.Close();
        }
    }
}
