/*
 * Main window of the tool. At load it records a startup banner, ends any other running copy of the
 * same executable and, if no user file exists, writes a default account line and encrypts it. Its
 * picture boxes open the pinpad detection, log viewer, driver setup, key selection and user
 * management dialogs. The key dialog opens only when the typed password matches a field read from
 * the decrypted user file, whose plaintext copy is deleted right after reading. ReadSettingsXml
 * decrypts the settings file, reads one flag and deletes the plaintext copy again, returning "0"
 * on any failure.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace qpos_KIT
{
    public class Main : Form
    {
        private IContainer components = null;
        private PictureBox DetectPinpad;
        internal Label Label1;
        internal Label Label6;
        internal Label Label3;
        private PictureBox ViewLog;
        internal Label Label5;
        private PictureBox Keybtn;
        internal Label Label2;
        private PictureBox DriverSetup;
        internal Label Label7;
        internal Label Label4;
        private PictureBox UserManagement;
        private PictureBox OBDAVIOLogo;

        /// <summary>
        /// Shared by every method here, so all messages go to the same daily log file.
        /// </summary>
        Logger log = new Logger();
        public EncryptDecrypt enc = new EncryptDecrypt();

        /// <summary>
        /// Hold the last LOG and KCV values read by ReadSettingsXml; they stay empty until it is
        /// called with "log" or "kcv".
        /// </summary>
        public string logVal = "";
        public string kcvVal = "";
        public Main()
        {
            InitializeComponent();
        }

        private void DetectPinpad_Click(object sender, EventArgs e)
        {
            USBDevice usbdev = new USBDevice();
            usbdev.ShowDialog();
        }

        private void Label1_Click(object sender, EventArgs e)
        {
        }

        private void Label5_Click(object sender, EventArgs e)
        {
        }

        private void Label7_Click(object sender, EventArgs e)
        {
        }

        private void Label4_Click(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Runs once when the form loads, before the user can click anything.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            log.Createlogfile("KEY INJECTION TOOL ", "V1.0.0AF #######################################");
            // A pinpad.inf left over from an earlier run is removed on every start.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "pinpad.inf"))
            {
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + "pinpad.inf");
                log.Createlogfile("Main            : INFO  :", "  Pinpad.inf file deleted");
            }
            // When another copy was ended, the UI thread waits 10 seconds before continuing, so
            // the window appears only after that pause.
            if (CheckInstanceOfApp() == true)
            {
                log.Createlogfile("Main            : ", "INFO  : Restarting...");
                Thread.Sleep(10000);
            }
            string file = AppDomain.CurrentDomain.BaseDirectory + "UserDetails.dat";
             string dat = AppDomain.CurrentDomain.BaseDirectory + "UD.dat";
            // An existing UserDetails.dat is taken to mean users are already set up; otherwise a
            // default user-name and password line is written to UD.dat and Encrypt_File is called,
            // with success logged only when it returns "1".
            if (File.Exists(file))
            {
                Keybtn.Enabled = true;
            }
            else
            {
                  using (StreamWriter sw=new StreamWriter(new FileStream(dat,FileMode.OpenOrCreate,FileAccess.Write,FileShare.ReadWrite)))
                {
                    sw.WriteLine("admin,admin123");

                }
                  if (enc.Encrypt_File() == "1")
                  {
                      log.Createlogfile("Main        : INFO ", ":User added Successfully");
                  }
            }
        }

        /// <summary>
        /// Returns true after ending the first process with the same name but a different Id, so
        /// the newest copy survives and the older one is ended. It returns false when no other copy
        /// is found, or when any step throws (for example reading MainModule or calling Kill), the
        /// error being logged.
        /// </summary>
        private bool CheckInstanceOfApp()
        {
            try
            {
                String strModName = "";
                String strProcName = "";
                Process[] arrProcs;
                long lngProcID = 0;
                long lngProcID1 = 0;

                // get the module name of the executable used 
                // to start this app
                strModName = Process.GetCurrentProcess().MainModule.ModuleName;
                log.Createlogfile("Main: ", "INFO: strModName : " + strModName);
                // strip ".exe" to get
                // the process name
                strProcName = Path.GetFileNameWithoutExtension(strModName);
                log.Createlogfile("Main: ", "INFO: strProcName : " + strProcName);
                // check Process List to see if more than one
                // instance exists.
                arrProcs = Process.GetProcessesByName(strProcName);
                log.Createlogfile("Main            : ", "INFO  : App :" + arrProcs);
                log.Createlogfile("Main            : ", "INFO  : App length:" + Convert.ToString(arrProcs.Length));
                // The count includes this process, so more than one entry means another copy is
                // running.
                if (arrProcs.Length > 1)
                {
                    // There is another instance running
                    log.Createlogfile("Main            : ", "INFO  : There is an instance of this application running.");
                }

                else
                {
                    // This is the only instance of the application
                    log.Createlogfile("Main            : ", "INFO  : There are no other instances running.");


                }

                // loop through all procs found with the same name
                for (int i = 0; i < arrProcs.Length; i++)
                {
                    // check for another instance if the current
                    // Process ID does not match the test process
                    lngProcID = arrProcs[i].Id;
                    log.Createlogfile("Main            : ", "INFO  : ss value : " + lngProcID);
                    lngProcID1 = Process.GetCurrentProcess().Id;
                    log.Createlogfile("Main            : ", "INFO  : ss1 value : " + lngProcID1);

                    // Only the first foreign process found is ended; the early return leaves any
                    // further copies running.
                    if (lngProcID != lngProcID1)
                    {
                        arrProcs[i].Kill();
                        log.Createlogfile("Main            : ", "INFO  : Killing Replica..");
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Createlogfile("Main            : ", "INFO  : CheckInstanceApp error occured : " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Accepts "kcv" or "log" and returns that element's text from settings.xml, which must be
        /// "0" or "1". Other keys, missing files, failed decryption or invalid values show an error
        /// and call Application.Exit, which does not stop this method, so control reaches the final
        /// return "0".
        /// </summary>
        public string ReadSettingsXml(string KeyValue)
        {
            EncryptDecrypt dec = new EncryptDecrypt();
            string xmlpath = "";
            string enxmlpath = "";
            XmlDocument xmldc = new XmlDocument();
            enxmlpath = AppDomain.CurrentDomain.BaseDirectory + "settings.xmlenc";
            xmlpath = AppDomain.CurrentDomain.BaseDirectory + "settings.xml";
            if (File.Exists(enxmlpath))
            {
                // A result of "0" from Decrypt_XMLFile means decryption failed; any partial
                // plaintext file is removed before exiting.
                if (dec.Decrypt_XMLFile(enxmlpath) == "0")
                {
                    if (File.Exists(xmlpath))
                        File.Delete(xmlpath);
                    Application.Exit();
                }
                else
                {
                    try
                    {
                        if (File.Exists(xmlpath))
                        {
                            xmldc.Load(xmlpath);
                            if (KeyValue == "kcv")
                            {
                                // SelectSingleNode yields null when the element is absent, and the
                                // resulting exception is caught below, which deletes the plaintext
                                // file and returns "0".
                                kcvVal = xmldc.SelectSingleNode("//Parameters/KCV").InnerText;
                                // The decrypted file is deleted before validation, so the
                                // plaintext does not stay on disk whether or not the value is
                                // accepted.
                                if (File.Exists(xmlpath))
                                    File.Delete(xmlpath);
                                if (kcvVal != "1" & kcvVal != "0")
                                {
                                    MessageBox.Show("Incorrect XML File ", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                    Application.Exit();
                                    return "0";
                                }
                                return kcvVal;
                            }

                            else if (KeyValue == "log")
                            {
                                // Same sequence as the KCV branch: read, delete the plaintext
                                // file, then accept only "0" or "1".
                                logVal = xmldc.SelectSingleNode("//Parameters/LOG").InnerText;

                                if (File.Exists(xmlpath))
                                    File.Delete(xmlpath);
                                if (logVal != "0" & logVal != "1")
                                {
                                    MessageBox.Show("Incorrect XML File ", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                    Application.Exit();
                                    return "0";
                                }
                                return logVal;
                            }
                            else if (KeyValue != "log" & KeyValue != "kcv")
                            {
                                MessageBox.Show("Incorrect Input", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                Application.Exit();
                            }
                        }
                        else
                        {
                            MessageBox.Show("settings.xml - File Not Found", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                            if (File.Exists(xmlpath))
                                File.Delete(xmlpath);
                            Application.Exit();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any parse or lookup error ends here; the plaintext file is removed and
                        // the method returns "0" without showing a message.
                        log.Createlogfile("ReadSettingsXml  : ", " ERR  : " + ex.Message);
                        if (File.Exists(xmlpath))
                            File.Delete(xmlpath);

                    }
                }
            }
            else
            {
                MessageBox.Show("settings.xmlenc - File Not Found", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                Application.Exit();
            }
            return "0";
        }

        private void ViewLog_Click(object sender, EventArgs e)
        {
            ViewLog viewlog = new ViewLog();
            viewlog.ShowDialog();
        }

        private void DriverSetup_Click(object sender, EventArgs e)
        {
            DriverInstall driverinstall = new DriverInstall();
            driverinstall.ShowDialog();
        }

        /// <summary>
        /// The password prompt is shown before any file check, so the user types a password even
        /// when the user file turns out to be missing.
        /// </summary>
        private void Keybtn_Click(object sender, EventArgs e)
        {
            KeySelect keyselect = new KeySelect();
            InputBox inp = new InputBox();
            inp.ShowDialog();
            // Holds the fields of the rows read so far; index 1 is the value compared with the
            // typed password.
            string[] strval = new string[4];
            string dec = "";
            dec = AppDomain.CurrentDomain.BaseDirectory + "UserDetails_dec.dat";
            string filename = AppDomain.CurrentDomain.BaseDirectory + "UserDetails.dat";
            EncryptDecrypt encrypt = new EncryptDecrypt();
            
            if (File.Exists(filename))
            {
                // Decrypt_File must return "1"; on any other result nothing is shown and the
                // dialog is not opened.
                if (encrypt.Decrypt_File() == "1")
                {
                    if (File.Exists(dec))
                    {

                        using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(dec))
                        {
                            parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                            parser.SetDelimiters(",");
                            // Rows are read until a second field has been filled. Because intcount
                            // restarts at zero for each row, a one-field row fills only index 0
                            // and the next row overwrites it.
                            while (!parser.EndOfData && strval[1] == null)
                            {
                                //Processing row
                                try
                                {
                                    string[] fields = parser.ReadFields();
                                    int intcount = 0;
                                    foreach (string field in fields)
                                    {
                                        // Empty fields are skipped with a message, so later fields
                                        // shift left: a row "admin,,pw" gives strval[0] = "admin"
                                        // and strval[1] = "pw".
                                        if (field != "")
                                        {
                                            strval[intcount] = field;
                                            intcount++;
                                        }
                                        else
                                        {
                                            MessageBox.Show("Could not read file", "Error");
                                        }
                                    }

                                }
                                catch (Microsoft.VisualBasic.FileIO.MalformedLineException ex)
                                {
                                    MessageBox.Show("Details [" + ex.Message + "] not valid ");
                                }
                                
                            }
                        }
                        // The decrypted copy is deleted as soon as parsing finishes, before the
                        // password is compared.
                        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "UserDetails_dec.dat"))
                        {
                            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "UserDetails_dec.dat");
                        }
                        // An empty entry shows nothing and opens nothing.
                        if (inp.Txt_TextEntry.Text != "" && inp.Txt_TextEntry.Text.Length > 0)
                        {
                            // Exact, case-sensitive comparison with the second field of the
                            // decrypted row.
                            if (inp.Txt_TextEntry.Text == strval[1])
                            {
                                keyselect.ShowDialog();
                            }
                            else
                            {
                                MessageBox.Show("Wrong password", "Error");
                            }
                        }
                        
                        
                       
                    }
                    else
                    {
                        MessageBox.Show("File does not exist", "Error");
                    }
                }
            }
            else
                MessageBox.Show("File does not exist", "Error");
        }

        private void UserManagement_Click(object sender, EventArgs e)
        {
            UserMgmnt usermgmnt = new UserMgmnt();
            usermgmnt.ShowDialog();
        }

        /// <summary>
        /// Releases designer components, then lets the base Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed 800x450 layout. The four picture boxes and three of the labels are
        /// wired to click handlers, but the label handlers are empty, so only the pictures open
        /// dialogs.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Main));
            this.Label1 = new Label();
            this.Label6 = new Label();
            this.Label3 = new Label();
            this.Label5 = new Label();
            this.Label2 = new Label();
            this.Label7 = new Label();
            this.Label4 = new Label();
            this.OBDAVIOLogo = new PictureBox();
            this.UserManagement = new PictureBox();
            this.DriverSetup = new PictureBox();
            this.Keybtn = new PictureBox();
            this.ViewLog = new PictureBox();
            this.DetectPinpad = new PictureBox();
            ((ISupportInitialize)(this.OBDAVIOLogo)).BeginInit();
            ((ISupportInitialize)(this.UserManagement)).BeginInit();
            ((ISupportInitialize)(this.DriverSetup)).BeginInit();
            ((ISupportInitialize)(this.Keybtn)).BeginInit();
            ((ISupportInitialize)(this.ViewLog)).BeginInit();
            ((ISupportInitialize)(this.DetectPinpad)).BeginInit();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.Label1.Location = new Point(176, 39);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(143, 71);
            this.Label1.TabIndex = 2;
            this.Label1.Text = "Detect Pinpad Devices";
            this.Label1.Click += new EventHandler(this.Label1_Click);
            // 
            // Label6
            // 
            this.Label6.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.Label6.Location = new Point(176, 172);
            this.Label6.Name = "Label6";
            this.Label6.Size = new Size(76, 25);
            this.Label6.TabIndex = 12;
            this.Label6.Text = "View Log";
            // 
            // Label3
            // 
            this.Label3.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Label3.Location = new Point(176, 197);
            this.Label3.Name = "Label3";
            this.Label3.Size = new Size(127, 46);
            this.Label3.TabIndex = 13;
            this.Label3.Text = "View History of logs";
            // 
            // Label5
            // 
            this.Label5.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.Label5.Location = new Point(160, 314);
            this.Label5.Name = "Label5";
            this.Label5.Size = new Size(143, 71);
            this.Label5.TabIndex = 15;
            this.Label5.Text = "Key Management";
            this.Label5.Click += new EventHandler(this.Label5_Click);
            // 
            // Label2
            // 
            this.Label2.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.Label2.Location = new Point(604, 49);
            this.Label2.Name = "Label2";
            this.Label2.Size = new Size(143, 71);
            this.Label2.TabIndex = 17;
            this.Label2.Text = "Driver Setup";
            // 
            // Label7
            // 
            this.Label7.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.Label7.Location = new Point(604, 177);
            this.Label7.Name = "Label7";
            this.Label7.Size = new Size(143, 20);
            this.Label7.TabIndex = 19;
            this.Label7.Text = "User Management";
            this.Label7.Click += new EventHandler(this.Label7_Click);
            // 
            // Label4
            // 
            this.Label4.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Label4.Location = new Point(604, 208);
            this.Label4.Name = "Label4";
            this.Label4.Size = new Size(168, 41);
            this.Label4.TabIndex = 20;
            this.Label4.Text = "Change Password";
            this.Label4.Click += new EventHandler(this.Label4_Click);
            // 
            // OBDAVIOLogo
            // 
            this.OBDAVIOLogo.Image = qpos_KIT.Properties.Resources.OBDAVIO;
            this.OBDAVIOLogo.Location = new Point(608, 335);
            this.OBDAVIOLogo.Name = "OBDAVIOLogo";
            this.OBDAVIOLogo.Size = new Size(139, 103);
            this.OBDAVIOLogo.TabIndex = 22;
            this.OBDAVIOLogo.TabStop = false;
            // 
            // UserManagement
            // 
            this.UserManagement.Image = qpos_KIT.Properties.Resources.User1;
            this.UserManagement.Location = new Point(481, 172);
            this.UserManagement.Name = "UserManagement";
            this.UserManagement.Size = new Size(117, 77);
            this.UserManagement.TabIndex = 21;
            this.UserManagement.TabStop = false;
            this.UserManagement.Click += new EventHandler(this.UserManagement_Click);
            // 
            // DriverSetup
            // 
            this.DriverSetup.Image = qpos_KIT.Properties.Resources.driver_setup1;
            this.DriverSetup.Location = new Point(481, 30);
            this.DriverSetup.Name = "DriverSetup";
            this.DriverSetup.Size = new Size(117, 90);
            this.DriverSetup.TabIndex = 18;
            this.DriverSetup.TabStop = false;
            this.DriverSetup.Click += new EventHandler(this.DriverSetup_Click);
            // 
            // Keybtn
            // 
            this.Keybtn.Image = qpos_KIT.Properties.Resources.KeyMgmt1;
            this.Keybtn.Location = new Point(32, 300);
            this.Keybtn.Name = "Keybtn";
            this.Keybtn.Size = new Size(122, 85);
            this.Keybtn.TabIndex = 16;
            this.Keybtn.TabStop = false;
            this.Keybtn.Click += new EventHandler(this.Keybtn_Click);
            // 
            // ViewLog
            // 
            this.ViewLog.Image = qpos_KIT.Properties.Resources.log51;
            this.ViewLog.InitialImage = ((Image)(resources.GetObject("ViewLog.InitialImage")));
            this.ViewLog.Location = new Point(32, 172);
            this.ViewLog.Name = "ViewLog";
            this.ViewLog.Size = new Size(122, 77);
            this.ViewLog.TabIndex = 14;
            this.ViewLog.TabStop = false;
            this.ViewLog.Click += new EventHandler(this.ViewLog_Click);
            // 
            // DetectPinpad
            // 
            this.DetectPinpad.Image = ((Image)(resources.GetObject("DetectPinpad.Image")));
            this.DetectPinpad.Location = new Point(32, 30);
            this.DetectPinpad.Name = "DetectPinpad";
            this.DetectPinpad.Size = new Size(122, 90);
            this.DetectPinpad.TabIndex = 1;
            this.DetectPinpad.TabStop = false;
            this.DetectPinpad.Click += new EventHandler(this.DetectPinpad_Click);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.PeachPuff;
            this.ClientSize = new Size(800, 450);
            this.Controls.Add(this.OBDAVIOLogo);
            this.Controls.Add(this.UserManagement);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.Label7);
            this.Controls.Add(this.DriverSetup);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Keybtn);
            this.Controls.Add(this.Label5);
            this.Controls.Add(this.ViewLog);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.Label6);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.DetectPinpad);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Main";
            this.Text = "AF60KIT_V1.0.1";
            this.Load += new EventHandler(this.Main_Load);
            ((ISupportInitialize)(this.OBDAVIOLogo)).EndInit();
            ((ISupportInitialize)(this.UserManagement)).EndInit();
            ((ISupportInitialize)(this.DriverSetup)).EndInit();
            ((ISupportInitialize)(this.Keybtn)).EndInit();
            ((ISupportInitialize)(this.ViewLog)).EndInit();
            ((ISupportInitialize)(this.DetectPinpad)).EndInit();
            this.ResumeLayout(false);
        }
        
    }
}
