/*
 * Shows the stored user's name and opens ModifyUser to change the password. It reads the user
 * again when that dialog closes, so the label shows what was saved.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace qpos_KIT
{
    public class UserMgmnt : Form
    {
        private IContainer components = null;
        internal Label Usernamelbl;
        internal Button ChangePasswordbtn;

        private string user = "";
        private string password = "";

        public UserMgmnt()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Decrypts to a temporary plain file, takes only the first line, splits it on commas and
        /// deletes the file. For "admin,admin123\r\nold,oldpass99" this gives admin and admin123.
        /// If decryption fails, user and password keep their earlier values, which are empty on the
        /// first read.
        /// </summary>
        private void ReadUser()
        {
            string dec = AppDomain.CurrentDomain.BaseDirectory + "UserDetails_dec.dat";
            if (new EncryptDecrypt().Decrypt_File() == "1")
            {
                string[] fields = File.ReadAllText(dec).Trim().Split('\r', '\n')[0].Split(',');
                File.Delete(dec);
                user = fields[0];
                password = fields.Length > 1 ? fields[1] : "";
            }
            Usernamelbl.Text = "User: " + user;
        }

        private void UserMgmnt_Load(object sender, EventArgs e)
        {
            ReadUser();
        }

        private void ChangePasswordbtn_Click(object sender, EventArgs e)
        {
            ModifyUser modifyuser = new ModifyUser(user, password);
            modifyuser.ShowDialog();
            ReadUser();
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
            this.Usernamelbl = new Label();
            this.ChangePasswordbtn = new Button();
            this.SuspendLayout();
            // 
            // Usernamelbl
            // 
            this.Usernamelbl.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.Usernamelbl.Location = new Point(20, 20);
            this.Usernamelbl.Name = "Usernamelbl";
            this.Usernamelbl.Size = new Size(260, 30);
            // 
            // ChangePasswordbtn
            // 
            this.ChangePasswordbtn.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ChangePasswordbtn.Location = new Point(60, 60);
            this.ChangePasswordbtn.Name = "ChangePasswordbtn";
            this.ChangePasswordbtn.Size = new Size(180, 28);
            this.ChangePasswordbtn.TabIndex = 0;
            this.ChangePasswordbtn.Text = "&Change Password";
            this.ChangePasswordbtn.Click += new EventHandler(this.ChangePasswordbtn_Click);
            // 
            // UserMgmnt
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.PeachPuff;
            this.ClientSize = new Size(300, 105);
            this.Controls.Add(this.Usernamelbl);
            this.Controls.Add(this.ChangePasswordbtn);
            this.Name = "UserMgmnt";
            this.Text = "User Management";
            this.Load += new EventHandler(this.UserMgmnt_Load);
            this.ResumeLayout(false);
        }
    }
}
