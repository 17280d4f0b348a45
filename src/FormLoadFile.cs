/*
 * A modal picker whose results live in public fields. The list is refilled each time the dialog
 * becomes visible. The OK handler, shared by the button and a double-click, copies the selection
 * into the fields, which a caller reads after ShowDialog returns.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Выбор файла трассы. Lists the .TSR files under Trases\ of the working folder, where the
    /// download puts them. OK sets pashLoad to the chosen file's path relative to the working folder
    /// and pashSave to its map sketch (.jpg); Cancel, or OK with nothing chosen, leaves pashLoad "".
    /// </summary>
    public class FormLoadFile : Form
    {
        public string pashLoad = "";
        public string pashSave = "";
        public bool UpdateSketch = false;

        private ListBox lstFiles;
        private CheckBox chkUpdateSketch;
        private Button btnOK;
        private Button btnCancel;

        public FormLoadFile()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lstFiles = new ListBox();
            this.chkUpdateSketch = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lstFiles
            // 
            this.lstFiles.Location = new System.Drawing.Point(12, 12);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new System.Drawing.Size(360, 212);
            this.lstFiles.TabIndex = 0;
            this.lstFiles.DoubleClick += new EventHandler(this.btnOK_Click);
            // 
            // chkUpdateSketch
            // 
            this.chkUpdateSketch.AutoSize = true;
            this.chkUpdateSketch.Location = new System.Drawing.Point(12, 234);
            this.chkUpdateSketch.Name = "chkUpdateSketch";
            this.chkUpdateSketch.TabIndex = 1;
            this.chkUpdateSketch.Text = "Обновить эскиз";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(216, 260);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "ОК";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 260);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Отмена";
            // 
            // FormLoadFile
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 295);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(this.chkUpdateSketch);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLoadFile";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Работа с файлом";
            this.VisibleChanged += new EventHandler(this.FormLoadFile_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Each time the dialog opens, the choice is cleared and the list is read anew.
        /// </summary>
        private void FormLoadFile_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible) return;
            // Only pashLoad is cleared, so pashSave keeps the previous run's sketch path until a
            // new file is chosen.
            pashLoad = "";
            lstFiles.Items.Clear();
            string dir = Path.Combine(Environment.CurrentDirectory, "Trases");
            if (Directory.Exists(dir))
            {
                string[] files = Directory.GetFiles(dir, "*.TSR", SearchOption.AllDirectories);
                Array.Sort(files);
                foreach (string f in files)
                {
                    // Strips the working-folder prefix and the leading separator, so
                    // C:\Work\Trases\a.TSR becomes Trases\a.TSR. Every path starts with
                    // CurrentDirectory because dir was built from it.
                    lstFiles.Items.Add(f.Substring(Environment.CurrentDirectory.Length).TrimStart(Path.DirectorySeparatorChar));
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lstFiles.SelectedItem != null)
            {
                pashLoad = lstFiles.SelectedItem.ToString();
                pashSave = Path.ChangeExtension(pashLoad, "jpg");
            }
            // Copied even when no file is chosen.
            UpdateSketch = chkUpdateSketch.Checked;
            DialogResult = DialogResult.OK;
        }
    }
}
