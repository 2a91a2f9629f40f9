/*
 * Lists the daily log files, newest first by last write time, and shows the text of the selected
 * file. Setting the selection to index 0 on load raises SelectedIndexChanged, which loads the
 * newest file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace qpos_KIT
{
    public class ViewLog : Form
    {
        private IContainer components = null;
        internal ListBox Loglst;
        internal TextBox Logtxt;

        private string logpath = AppDomain.CurrentDomain.BaseDirectory + "OBDAVIOPinpad_Logs\\";

        public ViewLog()
        {
            InitializeComponent();
        }

        private void ViewLog_Load(object sender, EventArgs e)
        {
            if (Directory.Exists(logpath))
            {
                // Only files named OBDAVIOPinpad_Logs_*.txt are listed. A missing folder leaves
                // the list empty, and the no-files message is shown.
                Loglst.Items.AddRange(Directory.GetFiles(logpath, "OBDAVIOPinpad_Logs_*.txt")
                    .OrderByDescending(f => File.GetLastWriteTime(f)).Select(f => (object)Path.GetFileName(f)).ToArray());
            }
            if (Loglst.Items.Count == 0)
            {
                Logtxt.Text = "No log files found";
            }
            else
            {
                Loglst.SelectedIndex = 0;
            }
        }

        private void Loglst_SelectedIndexChanged(object sender, EventArgs e)
        {
            // FileShare.ReadWrite lets the file open even while another handle has it open for
            // writing. The whole file is read into the text box at once.
            using (StreamReader sr = new StreamReader(new FileStream(logpath + Loglst.SelectedItem, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                Logtxt.Text = sr.ReadToEnd();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Loglst = new ListBox();
            this.Logtxt = new TextBox();
            this.SuspendLayout();
            // 
            // Loglst
            // 
            this.Loglst.Location = new Point(12, 12);
            this.Loglst.Name = "Loglst";
            this.Loglst.Size = new Size(220, 420);
            this.Loglst.TabIndex = 0;
            this.Loglst.SelectedIndexChanged += new EventHandler(this.Loglst_SelectedIndexChanged);
            // 
            // Logtxt
            // 
            this.Logtxt.Location = new Point(245, 12);
            this.Logtxt.Multiline = true;
            this.Logtxt.Name = "Logtxt";
            this.Logtxt.ReadOnly = true;
            this.Logtxt.ScrollBars = ScrollBars.Both;
            this.Logtxt.Size = new Size(540, 420);
            this.Logtxt.TabIndex = 1;
            this.Logtxt.WordWrap = false;
            // 
            // ViewLog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.PeachPuff;
            this.ClientSize = new Size(800, 450);
            this.Controls.Add(this.Loglst);
            this.Controls.Add(this.Logtxt);
            this.Name = "ViewLog";
            this.Text = "View History of logs";
            this.Load += new EventHandler(this.ViewLog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
