/*
 * Stand-in for DownloadFile.exe, the program's updater (a separate program that Проверить
 * обновление starts from the working folder). It checks for nothing: no update server can be
 * reached here, and its window says so.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DownloadFile
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            var form = new Form
            {
                Text = "Обновление программы",
                ClientSize = new Size(360, 110),
                FormBorderStyle = FormBorderStyle.FixedDialog,
                MaximizeBox = false,
                MinimizeBox = false,
                StartPosition = FormStartPosition.CenterScreen
            };
            var label = new Label
            {
                Text = "Эта программа заменяет программу обновления.\nСервер обновлений здесь недоступен.",
                Location = new Point(12, 12),
                Size = new Size(336, 50)
            };
            var close = new Button { Text = "Закрыть", Location = new Point(273, 72), DialogResult = DialogResult.OK };
            close.Click += (s, e) => form.Close();
            form.Controls.Add(label);
            form.Controls.Add(close);
            form.AcceptButton = close;
            form.CancelButton = close;
            Application.Run(form);
        }
    }
}
