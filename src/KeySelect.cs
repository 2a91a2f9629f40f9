/*
 * Sends a chosen key to the pinpad over the serial port named in pinpad.inf and shows the outcome.
 * A click checks, in this order, the key selection, the key text and the port file. It then
 * computes the key's check value, writes one line to the device and reads one line back; only the
 * reply OK counts as success. Two settings read through Main decide whether the check value is
 * shown and whether the outcome is logged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace qpos_KIT
{
    public class KeySelect : Form
    {
        private IContainer components = null;
        internal ComboBox KeyNamecmb;
        internal TextBox Keytxt;
        internal Button Injectbtn;
        internal Label Resultlbl;

        Logger log = new Logger();
        /// <summary>
        /// Accepts only upper-case hex of 32 or 48 digits, that is, 16- or 24-byte TDES keys. The
        /// handler upper-cases the input before matching.
        /// </summary>
        private Regex KeyRegex = new Regex("^([0-9A-F]{32}|[0-9A-F]{48})$");

        public KeySelect()
        {
            InitializeComponent();
        }

        private void Injectbtn_Click(object sender, EventArgs e)
        {
            string pinpadfile = AppDomain.CurrentDomain.BaseDirectory + "pinpad.inf";
            string key = Keytxt.Text.Trim().ToUpper();
            if (KeyNamecmb.SelectedIndex < 0)
            {
                Resultlbl.Text = "Select the key to inject";
                return;
            }
            if (!KeyRegex.IsMatch(key))
            {
                Resultlbl.Text = "Enter the key as 32 or 48 hex digits";
                return;
            }
            if (!File.Exists(pinpadfile))
            {
                Resultlbl.Text = "Detect the pinpad first";
                return;
            }
            string kcv = "";
            string answer = "";
            try
            {
                kcv = CheckValue(key);
                // Any failure in this block lands in answer as the exception's message and is then
                // shown after "injection failed:". Examples are a key TripleDES rejects in
                // CheckValue, a port that won't open, or no reply within the 5000 ms read timeout.
                using (SerialPort port = new SerialPort(File.ReadAllText(pinpadfile).Trim()))
                {
                    port.ReadTimeout = 5000;
                    port.NewLine = "\n";
                    port.Open();
                    // The device receives the item text and the key as one line, for example "PIN
                    // Key,0123…", ended by "\n".
                    port.WriteLine(KeyNamecmb.Text + "," + key);
                    answer = port.ReadLine().Trim();
                }
            }
            catch (Exception ex)
            {
                answer = ex.Message;
            }
            bool injected = answer == "OK";
            Main mn = new Main();
            string result = injected ? KeyNamecmb.Text + " injected" : KeyNamecmb.Text + " injection failed: " + answer;
            if (mn.ReadSettingsXml("kcv") == "1")
            {
                result += "\nKCV: " + kcv;
            }
            if (mn.ReadSettingsXml("log") == "1")
            {
                // The log line holds the key name, the outcome and the KCV, but not the key
                // itself.
                log.Createlogfile("KeySelect       : INFO  :", "  " + KeyNamecmb.Text + (injected ? " injected" : " not injected") + ", KCV " + kcv);
            }
            Resultlbl.Text = result;
        }

        // Key check value: the key's TDES encryption of eight zero bytes, first three bytes in hex
        private string CheckValue(string key)
        {
            // Each hex pair becomes one byte, so "0123…" gives 0x01, 0x23 and so on. The 32-digit
            // test key gives 16 bytes and the check value 08D7B4.
            byte[] keybytes = new byte[key.Length / 2];
            for (int i = 0; i < keybytes.Length; i++)
            {
                keybytes[i] = Convert.ToByte(key.Substring(i * 2, 2), 16);
            }
            using (TripleDES tdes = TripleDES.Create())
            {
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.None;
                byte[] block = tdes.CreateEncryptor(keybytes, new byte[8]).TransformFinalBlock(new byte[8], 0, 8);
                return BitConverter.ToString(block, 0, 3).Replace("-", "");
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
            this.KeyNamecmb = new ComboBox();
            this.Keytxt = new TextBox();
            this.Injectbtn = new Button();
            this.Resultlbl = new Label();
            this.SuspendLayout();
            // 
            // KeyNamecmb
            // 
            this.KeyNamecmb.DropDownStyle = ComboBoxStyle.DropDownList;
            this.KeyNamecmb.Items.AddRange(new object[] { "Master Key", "PIN Key", "MAC Key" });
            this.KeyNamecmb.Location = new Point(20, 20);
            this.KeyNamecmb.Name = "KeyNamecmb";
            this.KeyNamecmb.Size = new Size(150, 21);
            this.KeyNamecmb.TabIndex = 0;
            // 
            // Keytxt
            // 
            this.Keytxt.Location = new Point(20, 55);
            this.Keytxt.MaxLength = 48;
            this.Keytxt.Name = "Keytxt";
            this.Keytxt.Size = new Size(340, 20);
            this.Keytxt.TabIndex = 1;
            // 
            // Injectbtn
            // 
            this.Injectbtn.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Injectbtn.Location = new Point(140, 90);
            this.Injectbtn.Name = "Injectbtn";
            this.Injectbtn.Size = new Size(100, 28);
            this.Injectbtn.TabIndex = 2;
            this.Injectbtn.Text = "&Inject";
            this.Injectbtn.Click += new EventHandler(this.Injectbtn_Click);
            // 
            // Resultlbl
            // 
            this.Resultlbl.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Resultlbl.Location = new Point(20, 130);
            this.Resultlbl.Name = "Resultlbl";
            this.Resultlbl.Size = new Size(340, 70);
            // 
            // KeySelect
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.PeachPuff;
            this.ClientSize = new Size(380, 210);
            this.Controls.Add(this.KeyNamecmb);
            this.Controls.Add(this.Keytxt);
            this.Controls.Add(this.Injectbtn);
            this.Controls.Add(this.Resultlbl);
            this.Name = "KeySelect";
            this.Text = "Key Management";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
