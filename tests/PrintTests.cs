/*
 * Drives the window's print-page handler and the update item directly, with no printer or updater
 * present. The page is a bitmap, and the PrintPageEventArgs is built by hand. OnPrintPage is
 * protected, so reflection calls it on the window's thread. The test then reads the print.jpg
 * snapshot left in the working folder and checks where the window landed on the page.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using Xunit;

namespace Tests
{
    public class PrintTests
    {
        [Fact]
        public void PrintPageDrawsTheWindowOverTheMarginBounds()
        {
            var form = Ui.Open();
            try
            {
                // A page of 300×250 whose margin bounds are 200×150 at (50, 40), filled with a
                // colour the window has not.
                var page = new Bitmap(300, 250);
                var margins = new Rectangle(50, 40, 200, 150);
                Ui.Run(() =>
                {
                    var pd = Ui.Get<PrintDocument>(form, "pd");
                    using (var g = Graphics.FromImage(page))
                    {
                        g.Clear(Color.Magenta);
                        // Margin bounds come second and page bounds third, with the document's
                        // default page settings.
                        var args = new PrintPageEventArgs(g, margins, new Rectangle(0, 0, 300, 250), pd.DefaultPageSettings);
                        typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pd, new object[] { args });
                    }
                });
                Assert.Empty(Ui.Messages);
                string file = Path.Combine(Environment.CurrentDirectory, "print.jpg");
                Assert.True(File.Exists(file));
                float w, h;
                using (var saved = new Bitmap(file))
                {
                    // The saved snapshot has the window's client size.
                    Assert.Equal(Ui.Run(() => form.ClientSize), saved.Size);
                    // Pixels divided by resolution, times 100, give the size in hundredths of an
                    // inch, the page's units.
                    w = saved.Width * 100 / saved.HorizontalResolution;
                    h = saved.Height * 100 / saved.VerticalResolution;
                }
                // Fitted into the margins with its own proportions, from their corner.
                float k = Math.Max(1, Math.Max(w / 200, h / 150));
                w /= k;
                h /= k;
                int magenta = Color.Magenta.ToArgb();
                // Points 3 px inside the fitted image's corners, and its centre, must be covered.
                // The points in the next loop lie outside the image and must keep the magenta.
                foreach (var p in new[] { new Point(53, 43), new Point(50 + (int)w / 2, 40 + (int)h / 2), new Point(47 + (int)w, 37 + (int)h) })
                    Assert.NotEqual(magenta, page.GetPixel(p.X, p.Y).ToArgb());
                foreach (var p in new[] { new Point(45, 35), new Point(53 + (int)w, 43), new Point(53, 43 + (int)h), new Point(290, 240) })
                    Assert.Equal(magenta, page.GetPixel(p.X, p.Y).ToArgb());
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void UpdateWithoutTheUpdaterShowsItsMessage()
        {
            var form = Ui.Open();
            try
            {
                Ui.Click(form, "проверитьОбновлениеToolStripMenuItem");
                // With no updater beside the program, the item shows only this message.
                Assert.Equal(new[] { "Ошибка запуска программы обновления. Возможно отсутствует файл DownloadFile.exe" }, Ui.Messages);
            }
            finally
            {
                Ui.Close(form);
            }
        }
    }
}
