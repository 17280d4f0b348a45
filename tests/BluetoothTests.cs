/*
 * Соединение → Bluetooth and the read item, against the instrument stand-in serving a folder on a
 * loopback port, which K3_BLUETOOTH puts in range of the Bluetooth stand-in.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    public class BluetoothTests : IDisposable
    {
        const string Serial = "K300012345";
        readonly string folder = Path.Combine(Path.GetTempPath(), "k3instr-" + Guid.NewGuid().ToString("N"));
        readonly int port = FreePort();
        readonly Process instrument;
        readonly byte[][] files = new byte[2][];
        frmMain form;
        int pairingShown;

        public BluetoothTests()
        {
            // Two tracks; the second padded to 256 bytes, a multiple of 64.
            Directory.CreateDirectory(folder);
            files[0] = Tsr.Bytes("TRACK_0001_ABCDEF", Tsr.Line(3));
            files[1] = Tsr.Bytes("TRACK_0002_ABCDEF", Tsr.Line(3));
            Array.Resize(ref files[1], 256);
            File.WriteAllBytes(Path.Combine(folder, "a.TSR"), files[0]);
            File.WriteAllBytes(Path.Combine(folder, "b.TSR"), files[1]);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Instrument.exe");
            instrument = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {port} \"{folder}\" {Serial} 2.05")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            instrument.StandardOutput.ReadLine(); // listening
        }

        public void Dispose()
        {
            if (form != null) Ui.Close(form);
            Environment.SetEnvironmentVariable("K3_BLUETOOTH", null);
            if (!instrument.HasExited) instrument.Kill();
            instrument.WaitForExit();
            Directory.Delete(folder, true);
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int free = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return free;
        }

        /// <summary>Puts the instrument's name on a new, unpaired address listening on the port.</summary>
        static void InRange(int listening)
        {
            string address = Guid.NewGuid().ToString("N").Substring(0, 12);
            Environment.SetEnvironmentVariable("K3_BLUETOOTH", $"ODO ZALBEBEX={address}@127.0.0.1:{listening}");
        }

        void Open()
        {
            form = Ui.Open();
            Ui.Answer = f =>
            {
                if (f is frBLE) pairingShown++;
                f.AcceptButton.PerformClick();
            };
        }

        T Field<T>(string name)
        {
            return Ui.Run(() => Ui.Get<T>(form, name));
        }

        string Label(string name)
        {
            return Ui.Run(() => Ui.Get<ToolStripStatusLabel>(form, name).Text);
        }

        void Connect()
        {
            InRange(port);
            Open();
            Ui.Click(form, "newBluetoothToolStripMenuItem");
        }

        [Fact]
        public void ConnectShowsInstrumentInStatusStrip()
        {
            Connect();
            Assert.Equal(1, pairingShown);
            Assert.Equal("Версия прибора: 2.05", Label("toolVPO"));
            Assert.Equal("Номер прибора: " + Serial, Label("toolSerNumber"));
            Assert.Equal("Количество файлов: 00002", Label("toolCountFile"));
            Assert.True(Field<bool>("Connect"));
            Assert.Equal(Color.LightGreen, Field<StatusStrip>("statusStrip1").BackColor);
            Assert.Empty(Ui.Messages);
        }

        [Fact]
        public void ReadSavesEachFileUnderSerialThenNeedsNewConnection()
        {
            Connect();
            Ui.Click(form, "ReadToPCToolStripMenuItem");
            string dir = Path.Combine(Environment.CurrentDirectory, "Trases", Serial);
            Assert.Equal(2, Directory.GetFiles(dir).Length);
            Assert.Equal(files[0], File.ReadAllBytes(Path.Combine(dir, "TRACK_0001_ABCDEF.TSR")));
            Assert.Equal(files[1], File.ReadAllBytes(Path.Combine(dir, "TRACK_0002_ABCDEF.TSR")));
            Assert.Equal(new[] { "Все файлы считаны в папку " + Serial }, Ui.Messages);
            Assert.False(Field<bool>("Connect"));
            Assert.Equal(Color.Red, Field<StatusStrip>("statusStrip1").BackColor);

            // Now paired: connecting again asks nothing.
            Ui.Click(form, "newBluetoothToolStripMenuItem");
            Assert.Equal(1, pairingShown);
            Assert.True(Field<bool>("Connect"));
        }

        [Fact]
        public void FileAnsweredWithErrorIsSkipped()
        {
            Connect();
            File.Delete(Path.Combine(folder, "b.TSR"));
            Ui.Click(form, "ReadToPCToolStripMenuItem");
            string dir = Path.Combine(Environment.CurrentDirectory, "Trases", Serial);
            Assert.Equal(new[] { Path.Combine(dir, "TRACK_0001_ABCDEF.TSR") }, Directory.GetFiles(dir));
            Assert.Equal(new[] { "Ошибка чтения файла №2", "Все файлы считаны в папку " + Serial }, Ui.Messages);
        }

        [Fact]
        public void LinkLostDuringReadEndsTheConnection()
        {
            Connect();
            instrument.Kill();
            instrument.WaitForExit();
            Ui.Click(form, "ReadToPCToolStripMenuItem");
            Assert.Equal(new[] { "Связь с прибором потеряна! Подключите прибор заново." }, Ui.Messages);
            Assert.False(Field<bool>("Connect"));
            Assert.Equal(Color.Red, Field<StatusStrip>("statusStrip1").BackColor);
        }

        [Fact]
        public void WithoutInstrumentNothingConnects()
        {
            Environment.SetEnvironmentVariable("K3_BLUETOOTH", null);
            Open();
            Ui.Click(form, "ReadToPCToolStripMenuItem");
            Ui.Click(form, "newBluetoothToolStripMenuItem");
            // In range and paired, but nothing answers at its endpoint.
            InRange(FreePort());
            Ui.Click(form, "newBluetoothToolStripMenuItem");
            Assert.Equal(new[]
            {
                "Прибор не подключен!",
                "Повторите подключение заново.",
                "Ошибка подключения. Повторите попытку подключения."
            }, Ui.Messages);
            Assert.Equal(1, pairingShown);
            Assert.False(Field<bool>("Connect"));
            Assert.False(Directory.Exists(Path.Combine(Environment.CurrentDirectory, "Trases")));

            // The background search with the radio off tells so instead of failing its thread.
            Environment.SetEnvironmentVariable("K3_BLUETOOTH", "off");
            Ui.Run(() => form.Connection());
            Assert.Equal("Включите Bluetooth!", Ui.Messages[Ui.Messages.Count - 1]);
        }
    }
}
