using System.Windows.Forms;

namespace qpos_KIT {
 public partial class ModifyUser : Form {
  private System.ComponentModel.IContainer components = null;
  internal Label Usernamelbl;
  internal Label Label1;
  internal Label passwordlbl;
  internal Label conpasswordlbl;
  internal TextBox Usernametxt;
  internal TextBox oldpasswordtxt;
  internal TextBox newpasswordtxt;
  internal TextBox conpasswordtxt;
  internal Button closebtn;
  internal Button Okbtn;
  internal Label usernameerrorlbl;
  internal Label oldpassworderrorlbl;
  internal Label newpassworderrorlbl;
  internal Label conpassworderrorlbl;

  protected override void Dispose(bool disposing) {
   if (disposing && (components != null)) {
    components.Dispose();
   }
   base.Dispose(disposing);
  }

  private void InitializeComponent() {
   System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModifyUser));
   this.Usernamelbl = new Label();
   this.Label1 = new Label();
   this.passwordlbl = new Label();
   this.conpasswordlbl = new Label();
   this.Usernametxt = new TextBox();
   this.oldpasswordtxt = new TextBox();
   this.newpasswordtxt = new TextBox();
   this.conpasswordtxt = new TextBox();
   this.closebtn = new Button();
   this.Okbtn = new Button();
   this.usernameerrorlbl = new Label();
   this.oldpassworderrorlbl = new Label();
   this.newpassworderrorlbl = new Label();
   this.conpassworderrorlbl = new Label();
   this.SuspendLayout();
   // 
   // Usernamelbl
   // 
   this.Usernamelbl.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
   this.Usernamelbl.Location = new System.Drawing.Point(45, 41);
   this.Usernamelbl.Name = "Usernamelbl";
   this.Usernamelbl.Size = new System.Drawing.Size(103, 64);
   this.Usernamelbl.TabIndex = 11;
   this.Usernamelbl.Text = "Username";
   this.Usernamelbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
   // 
   // Label1
   // 
   this.Label1.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
   this.Label1.Location = new System.Drawing.Point(45, 106);
   this.Label1.Name = "Label1";
   this.Label1.Size = new System.Drawing.Size(107, 72);
   this.Label1.TabIndex = 31;
   this.Label1.Text = "Old Password";
   this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
   // 
   // passwordlbl
   // 
   this.passwordlbl.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
   this.passwordlbl.Location = new System.Drawing.Point(45, 187);
   this.passwordlbl.Name = "passwordlbl";
   this.passwordlbl.Size = new System.Drawing.Size(119, 61);
   this.passwordlbl.TabIndex = 29;
   this.passwordlbl.Text = "New Password";
   this.passwordlbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
   // 
   // conpasswordlbl
   // 
   this.conpasswordlbl.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
   this.conpasswordlbl.Location = new System.Drawing.Point(45, 256);
   this.conpasswordlbl.Name = "conpasswordlbl";
   this.conpasswordlbl.Size = new System.Drawing.Size(138, 74);
   this.conpasswordlbl.TabIndex = 30;
   this.conpasswordlbl.Text = "Confirm Password";
   this.conpasswordlbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
   // 
   // Usernametxt
   // 
   this.Usernametxt.Anchor = AnchorStyles.None;
   this.Usernametxt.Location = new System.Drawing.Point(218, 65);
   this.Usernametxt.MaxLength = 10;
   this.Usernametxt.Name = "Usernametxt";
   this.Usernametxt.Size = new System.Drawing.Size(107, 20);
   this.Usernametxt.TabIndex = 35;
   // 
   // oldpasswordtxt
   // 
   this.oldpasswordtxt.Anchor = AnchorStyles.None;
   this.oldpasswordtxt.Location = new System.Drawing.Point(218, 134);
   this.oldpasswordtxt.MaxLength = 10;
   this.oldpasswordtxt.Name = "oldpasswordtxt";
   this.oldpasswordtxt.PasswordChar = '*';
   this.oldpasswordtxt.Size = new System.Drawing.Size(107, 20);
   this.oldpasswordtxt.TabIndex = 34;
   // 
   // newpasswordtxt
   // 
   this.newpasswordtxt.Anchor = AnchorStyles.None;
   this.newpasswordtxt.Location = new System.Drawing.Point(218, 209);
   this.newpasswordtxt.MaxLength = 10;
   this.newpasswordtxt.Name = "newpasswordtxt";
   this.newpasswordtxt.PasswordChar = '*';
   this.newpasswordtxt.Size = new System.Drawing.Size(107, 20);
   this.newpasswordtxt.TabIndex = 32;
   // 
   // conpasswordtxt
   // 
   this.conpasswordtxt.Anchor = AnchorStyles.None;
   this.conpasswordtxt.Location = new System.Drawing.Point(218, 285);
   this.conpasswordtxt.MaxLength = 10;
   this.conpasswordtxt.Name = "conpasswordtxt";
   this.conpasswordtxt.PasswordChar = '*';
   this.conpasswordtxt.Size = new System.Drawing.Size(107, 20);
   this.conpasswordtxt.TabIndex = 33;
   // 
   // closebtn
   // 
   this.closebtn.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
   this.closebtn.Location = new System.Drawing.Point(250, 362);
   this.closebtn.Margin = new Padding(4);
   this.closebtn.Name = "closebtn";
   this.closebtn.Size = new System.Drawing.Size(100, 28);
   this.closebtn.TabIndex = 37;
   this.closebtn.Text = "&Close";
   this.closebtn.UseVisualStyleBackColor = true;
   this.closebtn.Click += new System.EventHandler(this.closebtn_Click);
   // 
   // Okbtn
   // 
   this.Okbtn.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
   this.Okbtn.Location = new System.Drawing.Point(74, 362);
   this.Okbtn.Margin = new Padding(4);
   this.Okbtn.Name = "Okbtn";
   this.Okbtn.Size = new System.Drawing.Size(100, 28);
   this.Okbtn.TabIndex = 36;
   this.Okbtn.Text = "&Save";
   this.Okbtn.UseVisualStyleBackColor = true;
   this.Okbtn.Click += new System.EventHandler(this.Okbtn_Click);
   // 
   // usernameerrorlbl
   // 
   this.usernameerrorlbl.Location = new System.Drawing.Point(356, 42);
   this.usernameerrorlbl.Name = "usernameerrorlbl";
   this.usernameerrorlbl.Size = new System.Drawing.Size(103, 64);
   this.usernameerrorlbl.TabIndex = 38;
   this.usernameerrorlbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
   // 
   // oldpassworderrorlbl
   // 
   this.oldpassworderrorlbl.Location = new System.Drawing.Point(356, 117);
   this.oldpassworderrorlbl.Name = "oldpassworderrorlbl";
   this.oldpassworderrorlbl.Size = new System.Drawing.Size(103, 45);
   this.oldpassworderrorlbl.TabIndex = 39;
   this.oldpassworderrorlbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
   // 
   // newpassworderrorlbl
   // 
   this.newpassworderrorlbl.Location = new System.Drawing.Point(356, 192);
   this.newpassworderrorlbl.Name = "newpassworderrorlbl";
   this.newpassworderrorlbl.Size = new System.Drawing.Size(113, 61);
   this.newpassworderrorlbl.TabIndex = 40;
   this.newpassworderrorlbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
   // 
   // conpassworderrorlbl
   // 
   this.conpassworderrorlbl.Location = new System.Drawing.Point(356, 267);
   this.conpassworderrorlbl.Name = "conpassworderrorlbl";
   this.conpassworderrorlbl.Size = new System.Drawing.Size(103, 45);
   this.conpassworderrorlbl.TabIndex = 41;
   this.conpassworderrorlbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
   // 
   // ModifyUser
   // 
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = AutoScaleMode.Font;
   this.BackColor = System.Drawing.Color.PeachPuff;
   this.ClientSize = new System.Drawing.Size(476, 414);
   this.Controls.Add(this.usernameerrorlbl);
   this.Controls.Add(this.oldpassworderrorlbl);
   this.Controls.Add(this.newpassworderrorlbl);
   this.Controls.Add(this.conpassworderrorlbl);
   this.Controls.Add(this.closebtn);
   this.Controls.Add(this.Okbtn);
   this.Controls.Add(this.Usernametxt);
   this.Controls.Add(this.oldpasswordtxt);
   this.Controls.Add(this.newpasswordtxt);
   this.Controls.Add(this.conpasswordtxt);
   this.Controls.Add(this.Label1);
   this.Controls.Add(this.passwordlbl);
   this.Controls.Add(this.conpasswordlbl);
   this.Controls.Add(this.Usernamelbl);
   this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
   this.Name = "ModifyUser";
   this.Text = "ChangePassword";
   this.ResumeLayout(false);
   this.PerformLayout();
  }
 }
}
