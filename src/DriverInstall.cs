/*
 * Runs a driver installer kept in a Driver folder under the program's base directory and reports
 * the result on the form's label and in the shared log. Each click checks that the file exists,
 * starts it directly rather than through the shell, waits for it to end and turns its exit code
 * into a message. Nothing is kept between clicks.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace qpos_KIT
{
    public class DriverInstall : Form
    {
        private IContainer components = null;
        internal Button Installbtn;
        internal Label Resultlbl;

        Logger log = new Logger();

        public DriverInstall()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The path is built by plain concatenation, so it relies on BaseDirectory ending in a
        /// separator. If the installer is missing, no process is started. WaitForExit holds the UI
        /// thread, so the form does not respond until the installer ends.
        /// </summary>
        private void Installbtn_Click(object sender, EventArgs e)
        {
            string setup = AppDomain.CurrentDomain.BaseDirectory + "Driver\\DriverSetup.exe";
            if (!File.Exists(setup))
            {
                Resultlbl.Text = "Driver installer not found: " + setup;
                log.Createlogfile("DriverInstall   : ERR   :", "  Driver installer not found");
                return;
            }
            using (Process process = Process.Start(new ProcessStartInfo(setup) { UseShellExecute = false }))
            {
                process.WaitForExit();
                // Only exit code 0 counts as success. Any other code, for example 1, is shown and
                // logged with its number.
                if (process.ExitCode == 0)
                {
                    Resultlbl.Text = "Driver installed successfully";
                    log.Createlogfile("DriverInstall   : INFO  :", "  Driver installed successfully");
                }
                else
                {
                    Resultlbl.Text = "Driver installation failed, exit code " + process.ExitCode;
                    log.Createlogfile("DriverInstall   : ERR   :", "  Driver installation failed, exit code " + process.ExitCode);
                }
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
            this.Installbtn = new Button();
            this.Resultlbl = new Label();
            this.SuspendLayout();
            // 
            // Installbtn
            // 
            this.Installbtn.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Installbtn.Location = new Point(110, 20);
            this.Installbtn.Name = "Installbtn";
            this.Installbtn.Size = new Size(100, 28);
            this.Installbtn.TabIndex = 0;
            this.Installbtn.Text = "&Install";
            this.Installbtn.Click += new EventHandler(this.Installbtn_Click);
            // 
            // Resultlbl
            // 
            this.Resultlbl.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Resultlbl.Location = new Point(20, 60);
            this.Resultlbl.Name = "Resultlbl";
            this.Resultlbl.Size = new Size(280, 70);
            // 
            // DriverInstall
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.PeachPuff;
            this.ClientSize = new Size(320, 140);
            this.Controls.Add(this.Installbtn);
            this.Controls.Add(this.Resultlbl);
            this.Name = "DriverInstall";
            this.Text = "Driver Setup";
            this.ResumeLayout(false);
        }
    }
}
