/*
 * Test helper: runs the program's windows on one thread of their own, as the program runs them on
 * its one UI thread, and answers their modal dialogs as a user would. Also writes .TSR track files
 * in the instrument's layout.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using WindowsFormsApplication1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Ui
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static System.Windows.Forms.Timer timer;
        static readonly System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;

        /// <summary>Texts of the message boxes shown, in order, since the last Open.</summary>
        public static readonly List<string> Messages = new List<string>();

        /// <summary>Answers a modal form other than a message box; null closes it as Cancel.</summary>
        public static Action<Form> Answer;

        static Ui()
        {
            var thread = new Thread(() =>
            {
                timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => AnswerDialogs();
                timer.Start();
                foreach (var action in work.GetConsumingEnumerable()) action();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        static void AnswerDialogs()
        {
            var open = new List<Form>();
            foreach (Form f in Application.OpenForms) open.Add(f);
            foreach (var f in open)
            {
                if (!f.Modal || !f.Visible) continue;
                var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                {
                    Messages.Add((string)text.GetValue(f));
                    f.DialogResult = DialogResult.OK;
                }
                else if (Answer != null) Answer(f);
                else f.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>Runs the action on the UI thread and waits for it, rethrowing what it threw.</summary>
        public static void Run(Action action)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
                finally { done.Set(); }
            });
            if (!done.Wait(TimeSpan.FromMinutes(2))) throw new TimeoutException("UI thread did not finish");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static T Run<T>(Func<T> func)
        {
            T result = default(T);
            Run(() => { result = func(); });
            return result;
        }

        /// <summary>
        /// Makes a new working folder with the Marker images beside it, as the program's own folder
        /// has them, and starts the main window there as Program does: created, then shown.
        /// </summary>
        public static frmMain Open()
        {
            string dir = Path.Combine(Path.GetTempPath(), "k3test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Marker"));
            foreach (var png in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Marker")))
                File.Copy(png, Path.Combine(dir, "Marker", Path.GetFileName(png)));
            Messages.Clear();
            Answer = null;
            return Run(() =>
            {
                // The KML export leaves en-US on the thread; each start is a new program.
                Thread.CurrentThread.CurrentCulture = culture;
                Environment.CurrentDirectory = dir;
                var form = new frmMain();
                form.Show();
                Application.DoEvents();
                return form;
            });
        }

        public static void Close(frmMain form)
        {
            Answer = null;
            Run(() => form.Dispose());
        }

        /// <summary>A private field of the form, such as a control the designer made.</summary>
        public static T Get<T>(object owner, string name)
        {
            var field = owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            return (T)field.GetValue(owner);
        }

        /// <summary>Clicks a menu item of the form, as a user picks it.</summary>
        public static void Click(frmMain form, string item)
        {
            Run(() => Get<ToolStripMenuItem>(form, item).PerformClick());
        }

        /// <summary>
        /// Picks the track (a path relative to the working folder, as Tsr.Write gives it) in the
        /// file dialog that the menu item opens, and presses OK; null presses Cancel.
        /// </summary>
        public static void Pick(frmMain form, string item, string track, bool updateSketch = false)
        {
            Answer = f =>
            {
                if (!(f is FormLoadFile)) { f.DialogResult = DialogResult.Cancel; return; }
                var list = Get<ListBox>(f, "lstFiles");
                list.SelectedItem = track;
                Get<CheckBox>(f, "chkUpdateSketch").Checked = updateSketch;
                Get<Button>(f, track == null ? "btnCancel" : "btnOK").PerformClick();
            };
            Click(form, item);
            Answer = null;
        }

        /// <summary>Clicks the marker of the overlay with the given point number, as a user does once the map shows it.</summary>
        public static void ClickMarker(frmMain form, string overlay, int tag)
        {
            var map = Get<GMap.NET.WindowsForms.GMapControl>(form, "gMapControl1");
            var marker = Run(() => map.Overlays.Where(o => o.Id == overlay).SelectMany(o => o.Markers).Single(m => (int)m.Tag == tag));
            Run(() => map.Position = marker.Position);
            Raise(map, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, map.Width / 2, map.Height / 2 - 4, 0));
        }

        /// <summary>Raises a control's event through its protected On... method, as the control does.</summary>
        public static void Raise(Control control, string method, EventArgs args)
        {
            Run(() => control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args }));
        }
    }

    /// <summary>One record of a .TSR file, in the units the instrument logs.</summary>
    public class TsrPoint
    {
        public int LatDDMM, LatFrac, LonDDMM, LonFrac, E, DepthWhole, DepthFrac, CurrentWhole, CurrentFrac, Frequency, H;
        public bool Industrial;
    }

    public static class Tsr
    {
        /// <summary>Writes a 17-byte header and one 70-byte record per point.</summary>
        public static byte[] Bytes(string header, IList<TsrPoint> points)
        {
            var bytes = new byte[17 + 70 * points.Count];
            for (int i = 0; i < 17 && i < header.Length; i++) bytes[i] = (byte)header[i];
            for (int n = 0; n < points.Count; n++)
            {
                var p = points[n];
                int r = 17 + 70 * n;
                Word(bytes, r + 6, p.LatDDMM); Word(bytes, r + 8, p.LatFrac);
                Word(bytes, r + 10, p.LonDDMM); Word(bytes, r + 12, p.LonFrac);
                Word(bytes, r + 14, p.E);
                Word(bytes, r + 16, p.DepthWhole); Word(bytes, r + 18, p.DepthFrac);
                Word(bytes, r + 20, p.CurrentWhole); Word(bytes, r + 22, p.CurrentFrac);
                bytes[r + 26] = (byte)p.Frequency;
                bytes[r + 28] = (byte)(p.Industrial ? 0x20 : 0);
                Word(bytes, r + 33, p.H);
            }
            return bytes;
        }

        static void Word(byte[] b, int at, int value)
        {
            b[at] = (byte)(value >> 8);
            b[at + 1] = (byte)value;
        }

        /// <summary>Writes the track under Trases/&lt;folder&gt;/ of the current working folder, where the dialog lists it.</summary>
        public static string Write(string folder, string name, IList<TsrPoint> points)
        {
            string rel = Path.Combine("Trases", folder, name + ".TSR");
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Environment.CurrentDirectory, rel)));
            File.WriteAllBytes(Path.Combine(Environment.CurrentDirectory, rel), Bytes(name, points));
            return rel;
        }

        /// <summary>n points along a line north of 55°45', depth n/100 m, current 10.n mA, H 100+n.</summary>
        public static List<TsrPoint> Line(int count)
        {
            var list = new List<TsrPoint>();
            for (int n = 0; n < count; n++)
                list.Add(new TsrPoint { LatDDMM = 5545, LatFrac = 1000 + 10 * n, LonDDMM = 3736, LonFrac = 2000 + 10 * n, DepthWhole = 1, DepthFrac = 10 + n, CurrentWhole = 10, CurrentFrac = n + 1, H = 100 + n, E = 7 });
            return list;
        }
    }
}
