/*
 * A modal password prompt whose OK button, or Enter through AcceptButton, only closes the form.
 * The caller reads Txt_TextEntry afterwards. Input is masked and limited to 10 characters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace qpos_KIT
{
    public class InputBox : Form
    {
        private IContainer components = null;
        internal Label Label1;
        internal TextBox Txt_TextEntry;
        internal Button Okbtn;

        public InputBox()
        {
            InitializeComponent();
        }

        private void Okbtn_Click(object sender, EventArgs e)
        {
            this.Close();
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
            this.Label1 = new Label();
            this.Txt_TextEntry = new TextBox();
            this.Okbtn = new Button();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Label1.Location = new Point(20, 20);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(150, 25);
            this.Label1.Text = "Enter the Password";
            // 
            // Txt_TextEntry
            // 
            this.Txt_TextEntry.Location = new Point(175, 22);
            this.Txt_TextEntry.MaxLength = 10;
            this.Txt_TextEntry.Name = "Txt_TextEntry";
            this.Txt_TextEntry.PasswordChar = '*';
            this.Txt_TextEntry.Size = new Size(107, 20);
            this.Txt_TextEntry.TabIndex = 0;
            // 
            // Okbtn
            // 
            this.Okbtn.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Okbtn.Location = new Point(110, 60);
            this.Okbtn.Name = "Okbtn";
            this.Okbtn.Size = new Size(100, 28);
            this.Okbtn.TabIndex = 1;
            this.Okbtn.Text = "&OK";
            this.Okbtn.Click += new EventHandler(this.Okbtn_Click);
            // 
            // InputBox
            // 
            this.AcceptButton = this.Okbtn;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.PeachPuff;
            this.ClientSize = new Size(310, 105);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.Txt_TextEntry);
            this.Controls.Add(this.Okbtn);
            this.Name = "InputBox";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Password";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
