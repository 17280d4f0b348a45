/*
 * Stand-in for the instrument: listens on a loopback port, as the instrument on its Bluetooth
 * serial port, and serves the .TSR files of a folder, sorted by name.
 *   mono Instrument.exe PORT FOLDER SERIAL [VERSION]
 * SERIAL is 10 characters, VERSION 4 (default 1.00). Whatever bytes arrive at once are one
 * command, each reply goes out in one write:
 *   CONNECT  -> CONNECTING
 *   INFO     -> SERIAL, VERSION and the number of files in 5 digits
 *   FILE,n   -> the n-th file (from 1) in 65-byte packets: 64 payload bytes, then the count of
 *               valid ones; a count below 64 ends the file. A file that can't be sent is one
 *               packet starting ERROR!.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Instrument
{
    static class Program
    {
        static string folder, serial, version;

        static int Main(string[] args)
        {
            int port;
            if (args.Length < 3 || args.Length > 4 || !int.TryParse(args[0], out port) || args[2].Length != 10
                || (args.Length == 4 && args[3].Length != 4))
            {
                Console.Error.WriteLine("Запуск: mono Instrument.exe ПОРТ ПАПКА СЕРИЙНЫЙ_НОМЕР(10 символов) [ВЕРСИЯ(4 символа)]");
                return 1;
            }
            folder = Path.GetFullPath(args[1]);
            serial = args[2];
            version = args.Length == 4 ? args[3] : "1.00";
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Прибор " + serial + " ждёт на " + listener.LocalEndpoint + ", файлы из " + folder);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            var buf = new byte[64];
            using (client)
            {
                try
                {
                    var stream = client.GetStream();
                    int n;
                    while ((n = stream.Read(buf, 0, buf.Length)) > 0)
                    {
                        string command = Encoding.ASCII.GetString(buf, 0, n);
                        Console.WriteLine(command);
                        byte[] reply = Answer(command);
                        if (reply != null) stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (IOException)
                {
                    // The program dropped the connection.
                }
            }
        }

        static byte[] Answer(string command)
        {
            if (command == "CONNECT") return Encoding.ASCII.GetBytes("CONNECTING");
            if (command == "INFO") return Encoding.ASCII.GetBytes(serial + version + Files().Length.ToString("D5"));
            if (command.StartsWith("FILE,")) return Packets(command.Substring(5));
            return null;
        }

        static string[] Files()
        {
            return Directory.GetFiles(folder)
                .Where(f => string.Equals(Path.GetExtension(f), ".TSR", StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        static byte[] Packets(string number)
        {
            byte[] data;
            try
            {
                data = File.ReadAllBytes(Files()[int.Parse(number) - 1]);
            }
            catch (Exception)
            {
                // No such file, or it can't be read.
                var error = new byte[65];
                Encoding.ASCII.GetBytes("ERROR!", 0, 6, error, 0);
                error[64] = 6;
                return error;
            }
            // One packet per full 64 bytes and a last one with the rest, 0 to 63 bytes.
            var packets = new byte[(data.Length / 64 + 1) * 65];
            for (int k = 0; k * 64 <= data.Length; k++)
            {
                int count = Math.Min(64, data.Length - k * 64);
                Buffer.BlockCopy(data, k * 64, packets, k * 65, count);
                packets[k * 65 + 64] = (byte)count;
            }
            return packets;
        }
    }
}
