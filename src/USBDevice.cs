/*
 * Lets the user pick the pinpad's serial port from the ports the system reports. The chosen name
 * is stored in pinpad.inf in the base directory, where key injection reads it. Loading the form
 * fills the list. Select writes the file, replacing any earlier choice, logs the choice and shows
 * it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace qpos_KIT
{
    public class USBDevice : Form
    {
        private IContainer components = null;
        internal ListBox Portlst;
        internal Button Selectbtn;
        internal Label Messagelbl;

        Logger log = new Logger();

        public USBDevice()
        {
            InitializeComponent();
        }

        private void USBDevice_Load(object sender, EventArgs e)
        {
            // The list is filled only on load, so ports attached later appear only after the form
            // is opened again.
            Portlst.Items.AddRange(SerialPort.GetPortNames());
            if (Portlst.Items.Count == 0)
            {
                Messagelbl.Text = "No pinpad port found";
            }
        }

        private void Selectbtn_Click(object sender, EventArgs e)
        {
            // Without a selection nothing is written, and an existing pinpad.inf stays as it was.
            if (Portlst.SelectedItem == null)
            {
                Messagelbl.Text = "Select the pinpad's port";
                return;
            }
            string port = Portlst.SelectedItem.ToString();
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "pinpad.inf", port);
            log.Createlogfile("USBDevice       : INFO  :", "  Pinpad selected on " + port);
            Messagelbl.Text = "Pinpad selected on " + port;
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
            this.Portlst = new ListBox();
            this.Selectbtn = new Button();
            this.Messagelbl = new Label();
            this.SuspendLayout();
            // 
            // Portlst
            // 
            this.Portlst.Location = new Point(20, 20);
            this.Portlst.Name = "Portlst";
            this.Portlst.Size = new Size(260, 120);
            this.Portlst.TabIndex = 0;
            // 
            // Selectbtn
            // 
            this.Selectbtn.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Selectbtn.Location = new Point(100, 150);
            this.Selectbtn.Name = "Selectbtn";
            this.Selectbtn.Size = new Size(100, 28);
            this.Selectbtn.TabIndex = 1;
            this.Selectbtn.Text = "&Select";
            this.Selectbtn.Click += new EventHandler(this.Selectbtn_Click);
            // 
            // Messagelbl
            // 
            this.Messagelbl.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Messagelbl.Location = new Point(20, 190);
            this.Messagelbl.Name = "Messagelbl";
            this.Messagelbl.Size = new Size(260, 45);
            // 
            // USBDevice
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.PeachPuff;
            this.ClientSize = new Size(300, 245);
            this.Controls.Add(this.Portlst);
            this.Controls.Add(this.Selectbtn);
            this.Controls.Add(this.Messagelbl);
            this.Name = "USBDevice";
            this.Text = "Detect Pinpad Devices";
            this.Load += new EventHandler(this.USBDevice_Load);
            this.ResumeLayout(false);
        }
    }
}
