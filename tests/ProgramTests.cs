/*
 * Drives the forms through their non-public event handlers by reflection and checks the files they
 * leave in the output folder: the encrypted user file, pinpad.inf, the daily log and the installer
 * under Driver. A timer finds each modal dialog a handler opens and answers it, so a test can
 * script a password or a form's fields. Helpers reset the stored user to the default and decrypt
 * it for checks. Tests run one at a time because they share these files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace qpos_KIT.Tests
{
    // The tests share the output folder's files, as the program does; they need an X display,
    // and the pinpad stand-in at /dev/ttyUSB0 (stubs/start.sh starts both).
    public class ProgramTests
    {
        static readonly string Dir;

        static ProgramTests()
        {
            // Under Mono, xunit's AppDomain has its base without the trailing separator that the program's paths expect
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            // Trimming first and then appending one slash leaves exactly one trailing separator,
            // whether or not one was there. Dir is read afterwards, so Dir + "name" is a path
            // inside the folder.
            setup.ApplicationBase = setup.ApplicationBase.TrimEnd('/') + "/";
            Dir = AppDomain.CurrentDomain.BaseDirectory;
        }
        const string Key = "0123456789ABCDEFFEDCBA9876543210";

        /// <summary>
        /// Invokes a handler by name with a null sender and empty arguments, as a click would,
        /// without showing the form.
        /// </summary>
        static void Click(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        // Runs act; every dialog it opens is handed to answer, which closes it. Returns the dialogs' messages or form names.
        static List<string> Dialogs(Action act, Action<Form> answer)
        {
            // The Windows Forms timer ticks on the UI thread, which keeps pumping while act sits
            // in a modal ShowDialog, so a tick every 200 ms sees each dialog act opens. The
            // handled list keeps a dialog from being reported twice. BeginInvoke lets the tick
            // return before answer closes the form.
            var seen = new List<string>();
            var handled = new List<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !handled.Contains(f)).ToList())
                {
                    handled.Add(f);
                    // A form with a msgbox_text field is recorded by that text, and any other form
                    // by its Name, such as "InputBox".
                    seen.Add(f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string ?? f.Name);
                    f.BeginInvoke((Action)(() => answer(f)));
                }
            };
            timer.Start();
            try { act(); } finally { timer.Dispose(); }
            return seen;
        }

        static Action<Form> Password(string password)
        {
            // Fills the password only into an InputBox. Any other dialog, such as KeySelect or a
            // message box, is just closed.
            return f => { if (f is InputBox) ((InputBox)f).Txt_TextEntry.Text = password; f.Close(); };
        }

        /// <summary>
        /// Deleting UserDetails.dat and running Main_Load makes the program store the default user
        /// again, as the first test checks.
        /// </summary>
        static void DefaultUser()
        {
            File.Delete(Dir + "UserDetails.dat");
            Click(new Main(), "Main_Load");
        }

        static string StoredUser()
        {
            // The plain copy is deleted right after reading, so later tests start without it.
            Assert.Equal("1", new EncryptDecrypt().Decrypt_File());
            string text = File.ReadAllText(Dir + "UserDetails_dec.dat").Trim();
            File.Delete(Dir + "UserDetails_dec.dat");
            return text;
        }

        static string TodaysLog()
        {
            return File.ReadAllText(Dir + "OBDAVIOPinpad_Logs/OBDAVIOPinpad_Logs_" + DateTime.Now.ToString("dd-MM-yyyy") + ".txt");
        }

        [Fact]
        public void FirstStartStoresTheDefaultUserEncrypted()
        {
            // A pinpad.inf written before start must be gone afterwards, and the user file must
            // not contain the password as plain text.
            File.WriteAllText(Dir + "pinpad.inf", "/dev/ttyUSB0");
            DefaultUser();
            Assert.False(File.Exists(Dir + "pinpad.inf"));
            Assert.False(File.Exists(Dir + "UD.dat"));
            Assert.DoesNotContain("admin123", File.ReadAllText(Dir + "UserDetails.dat"));
            Assert.Equal("admin,admin123", StoredUser());
        }

        [Fact]
        public void KeyManagementOpensOnlyForThePassword()
        {
            DefaultUser();
            Assert.Equal(new[] { "InputBox", "KeySelect" }, Dialogs(() => Click(new Main(), "Keybtn_Click"), Password("admin123")));
            Assert.Equal(new[] { "InputBox", "Wrong password" }, Dialogs(() => Click(new Main(), "Keybtn_Click"), Password("admin999")));
            // After a second user line is added, admin123 still opens key management, so the
            // password comes from the first line.
            File.WriteAllText(Dir + "UD.dat", "admin,admin123\r\nold,oldpass99\r\n");
            new EncryptDecrypt().Encrypt_File();
            Assert.Equal(new[] { "InputBox", "KeySelect" }, Dialogs(() => Click(new Main(), "Keybtn_Click"), Password("admin123")));
        }

        [Fact]
        public void SettingsAreReadFromTheShippedFile()
        {
            // Both flags come from the shipped settings, and no decrypted settings.xml may be left
            // in the folder.
            Main main = new Main();
            Assert.Equal("1", main.ReadSettingsXml("kcv"));
            Assert.Equal("1", main.ReadSettingsXml("log"));
            Assert.False(File.Exists(Dir + "settings.xml"));
        }

        [Fact]
        public void UserManagementChangesThePassword()
        {
            DefaultUser();
            UserMgmnt usermgmnt = new UserMgmnt();
            Click(usermgmnt, "UserMgmnt_Load");
            Assert.Contains("admin", usermgmnt.Usernamelbl.Text);
            var seen = Dialogs(() => Click(usermgmnt, "ChangePasswordbtn_Click"), f =>
            {
                ModifyUser m = f as ModifyUser;
                if (m == null) { f.Close(); return; }
                m.Usernametxt.Text = "admin";
                m.oldpasswordtxt.Text = "admin123";
                m.newpasswordtxt.Text = m.conpasswordtxt.Text = "new_pass-9";
                Click(m, "Okbtn_Click");
            });
            // ModifyUser appears first, then the success message its OK raises. After that, the
            // new password must open key management.
            Assert.Equal(new[] { "ModifyUser", "User Details modified Successfully" }, seen);
            Assert.Equal("admin,new_pass-9", StoredUser());
            Assert.Equal(new[] { "InputBox", "KeySelect" }, Dialogs(() => Click(new Main(), "Keybtn_Click"), Password("new_pass-9")));
            // A save that can't write keeps the stored user
            Directory.CreateDirectory(Dir + "UD.dat");
            ModifyUser failed = new ModifyUser("admin", "new_pass-9");
            failed.Usernametxt.Text = "admin";
            failed.oldpasswordtxt.Text = "new_pass-9";
            failed.newpasswordtxt.Text = failed.conpasswordtxt.Text = "newpass99";
            Dialogs(() => Click(failed, "Okbtn_Click"), f => f.Close());
            Directory.Delete(Dir + "UD.dat");
            Assert.Equal("admin,new_pass-9", StoredUser());
        }

        /// <summary>
        /// Each row stops at a different check. For example, "admin12" has 7 characters and fails
        /// on length before "admin124" would reach the old-password comparison.
        /// </summary>
        [Theory]
        [InlineData("", "", "", "oldpassworderrorlbl", "Enter the Old Password!")]
        [InlineData("admin12", "", "", "oldpassworderrorlbl", "Enter Minimum Password Length!")]
        [InlineData("admin124", "", "", "oldpassworderrorlbl", "Old Password not match!")]
        [InlineData("admin123", "", "", "newpassworderrorlbl", "Enter The New Password!")]
        [InlineData("admin123", "new pass!", "", "newpassworderrorlbl", "Please Enter Alphanumeric Characters,Length should be min 8,max 10!")]
        [InlineData("admin123", "newpass99", "", "conpassworderrorlbl", "Please Enter Confirm Password!")]
        [InlineData("admin123", "newpass99", "newpass98", "conpassworderrorlbl", "Confirm Password does not match")]
        public void ModifyUserNamesTheFailedCheck(string old, string password, string confirm, string label, string message)
        {
            ModifyUser m = new ModifyUser("admin", "admin123");
            m.oldpasswordtxt.Text = old;
            m.newpasswordtxt.Text = password;
            m.conpasswordtxt.Text = confirm;
            Click(m, "Okbtn_Click");
            Assert.Equal(message, ((Label)typeof(ModifyUser).GetField(label, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m)).Text);
        }

        [Fact]
        public void ViewLogShowsTodaysLog()
        {
            // A GUID makes the line unique, so finding it proves that this run's entry was read.
            string line = "view log test " + Guid.NewGuid();
            new Logger().Createlogfile("Test", line);
            ViewLog viewlog = new ViewLog();
            Click(viewlog, "ViewLog_Load");
            // Today's file was written last, so it sorts first and is the one shown on load.
            Assert.Equal("OBDAVIOPinpad_Logs_" + DateTime.Now.ToString("dd-MM-yyyy") + ".txt", viewlog.Loglst.Items[0]);
            Assert.Contains(line, viewlog.Logtxt.Text);
        }

        [Fact]
        public void DetectWritesTheSelectedPort()
        {
            File.Delete(Dir + "pinpad.inf");
            USBDevice usbdev = new USBDevice();
            Click(usbdev, "USBDevice_Load");
            Click(usbdev, "Selectbtn_Click");
            Assert.Equal("Select the pinpad's port", usbdev.Messagelbl.Text);
            Assert.False(File.Exists(Dir + "pinpad.inf"));
            // This selection takes effect only if /dev/ttyUSB0 is among the listed ports.
            usbdev.Portlst.SelectedItem = "/dev/ttyUSB0";
            Click(usbdev, "Selectbtn_Click");
            Assert.Equal("/dev/ttyUSB0", File.ReadAllText(Dir + "pinpad.inf"));
        }

        static string Inject(string key)
        {
            KeySelect keyselect = new KeySelect();
            keyselect.KeyNamecmb.SelectedItem = "PIN Key";
            keyselect.Keytxt.Text = key;
            Click(keyselect, "Injectbtn_Click");
            return keyselect.Resultlbl.Text;
        }

        [Fact]
        public void InjectSendsTheKeyToThePinpad()
        {
            File.WriteAllText(Dir + "pinpad.inf", "/dev/ttyUSB0");
            // With both settings on, the result shows the test key's KCV. The log gets a line with
            // the KCV but not the key.
            Assert.Equal("PIN Key injected\nKCV: 08D7B4", Inject(Key));
            Assert.Contains("PIN Key injected, KCV 08D7B4", TodaysLog());
            Assert.DoesNotContain(Key, TodaysLog());
        }

        [Fact]
        public void InjectRefusesWithoutKeyOrPinpad()
        {
            File.WriteAllText(Dir + "pinpad.inf", "/dev/ttyUSB9");
            // 31 digits fail the format check before any port is tried. With a valid key,
            // /dev/ttyUSB9 fails to open and gives the failure message. With no pinpad.inf, the
            // file check answers.
            Assert.Equal("Enter the key as 32 or 48 hex digits", Inject(Key.Substring(1)));
            Assert.StartsWith("PIN Key injection failed", Inject(Key));
            File.Delete(Dir + "pinpad.inf");
            Assert.Equal("Detect the pinpad first", Inject(Key));
        }

        [Fact]
        public void DriverSetupRunsTheInstaller()
        {
            Directory.CreateDirectory(Dir + "Driver");
            // The installer is copied from four levels above the output folder, and the next
            // assert needs it to exit with 0.
            File.Copy(Dir + "../../../../stubs/DriverSetup.exe", Dir + "Driver/DriverSetup.exe", true);
            DriverInstall driverinstall = new DriverInstall();
            Click(driverinstall, "Installbtn_Click");
            Assert.Equal("Driver installed successfully", driverinstall.Resultlbl.Text);
            Assert.Contains("Driver installed successfully", TodaysLog());
            File.Delete(Dir + "Driver/DriverSetup.exe");
            Click(driverinstall, "Installbtn_Click");
            Assert.StartsWith("Driver installer not found", driverinstall.Resultlbl.Text);
        }
    }
}
