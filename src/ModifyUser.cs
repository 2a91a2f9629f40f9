/*
 * A change-password dialog. The constructor stores the current username and password. The Save
 * handler checks the old password against that stored value, then validates the new password and
 * its confirmation. It rewrites UD.dat in the application folder as "username,newpassword" and
 * calls Encrypt_File. Each failed check writes a message into the matching error label, and any
 * exception is shown in a message box.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace qpos_KIT {
 public partial class ModifyUser {
  public ModifyUser(string username, string password) {
   InitializeComponent();
   us = username;
   pwd = password;
  }

  private Regex UserRegex = new Regex("^[a-zA-Z0-9_-]{8,10}$");

  /// <summary>
  /// Accepts 8 to 10 letters, digits, underscores or hyphens: "abc_12345" (9 chars) matches, while
  /// "abc1234" (7) and "abc 12345" (space) fail.
  /// </summary>
  private Regex PwdRegex = new Regex("^[a-zA-Z0-9_-]{8,10}$");
  private string us = "";
  private string pwd = "";
  private Logger log = new Logger();

  private void Okbtn_Click(object sender, EventArgs e) {
   UserMgmnt u = new UserMgmnt();
   EncryptDecrypt ed = new EncryptDecrypt();

   string userPath = "";
   try {
    userPath = AppDomain.CurrentDomain.BaseDirectory + "UD.dat";
    if (!String.IsNullOrEmpty(oldpasswordtxt.Text)) {
     // Rejects 7 or fewer characters before the exact comparison with the stored password.
     if (oldpasswordtxt.Text.Length > 7) {
      if (oldpasswordtxt.Text == pwd) {
       if (!String.IsNullOrEmpty(newpasswordtxt.Text)) {
        if (PwdRegex.IsMatch(newpasswordtxt.Text)) {
         if (!String.IsNullOrEmpty(conpasswordtxt.Text)) {
          if (PwdRegex.IsMatch(newpasswordtxt.Text)) {
           if (newpasswordtxt.Text == conpasswordtxt.Text) {
            Okbtn.Focus();

            // Deleting first makes the write start from an empty file, since OpenOrCreate alone
            // would leave any trailing bytes of longer old content.
            if (File.Exists(userPath)) {
             File.Delete(userPath);
            }

            using (StreamWriter sw = new StreamWriter(new FileStream(userPath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))) {
             // The username box text is written as typed, with no check against UserRegex or the
             // stored username.
             sw.Write(Usernametxt.Text + "," + newpasswordtxt.Text);
            }

            string status = ed.Encrypt_File();
            // Only status "1" shows success, logs and closes the form; any other value leaves the
            // dialog open with no message.
            if (status == "1") {
             MessageBox.Show("User Details modified Successfully", "Info");
             log.Createlogfile("Modify User ", ": INFO : and User Details modified Successfully");
             this.Close();
             u.Dispose();
            }
           } else {
            conpassworderrorlbl.Text = "Confirm Password does not match";
           }
          } else {
           conpassworderrorlbl.Text = "Please Enter Alphanumeric Characters Only!";
          }
         } else {
          conpassworderrorlbl.Text = "Please Enter Confirm Password!";
         }
        } else {
         newpassworderrorlbl.Text = "Please Enter Alphanumeric Characters,Length should be min 8,max 10!";
        }
       } else {
        newpassworderrorlbl.Text = "Enter The New Password!";
       }
      } else {
       oldpassworderrorlbl.Text = "Old Password not match!";
      }
     } else {
      oldpassworderrorlbl.Text = "Enter Minimum Password Length!";
     }
    } else {
     oldpassworderrorlbl.Text = "Enter the Old Password!";
    }

   } catch (Exception Ex) {
    MessageBox.Show(Ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
   }
  }

  private void closebtn_Click(object sender, EventArgs e) {
   this.Dispose();
  }
 }
}
