using System.Drawing;
using System.Windows.Forms;

namespace Lanvoza.WinForms
{
    partial class frmLogin
    {
        private System.ComponentModel.IContainer components;
        private Label lblTitle;
        private Panel pnlFields;
        private Label lblSchool;
        private TextBox txtSchool;
        private Label lblUserKey;
        private TextBox txtUserKey;
        private Label lblPassword;
        private TextBox txtPassword;
        private Label lblMessage;
        private Button btnSignIn;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.pnlFields = new Panel();
            this.lblSchool = new Label();
            this.txtSchool = new TextBox();
            this.lblUserKey = new Label();
            this.txtUserKey = new TextBox();
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.lblMessage = new Label();
            this.btnSignIn = new Button();
            this.pnlFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = Color.FromArgb(0, 64, 128);
            this.lblTitle.Dock = DockStyle.Top;
            this.lblTitle.Font = new Font("Segoe UI Semibold", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new Padding(16, 0, 0, 0);
            this.lblTitle.Size = new Size(440, 50);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Lanvoza - sign in";
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlFields
            // 
            this.pnlFields.Controls.Add(this.lblSchool);
            this.pnlFields.Controls.Add(this.txtSchool);
            this.pnlFields.Controls.Add(this.lblUserKey);
            this.pnlFields.Controls.Add(this.txtUserKey);
            this.pnlFields.Controls.Add(this.lblPassword);
            this.pnlFields.Controls.Add(this.txtPassword);
            this.pnlFields.Location = new Point(0, 60);
            this.pnlFields.Name = "pnlFields";
            this.pnlFields.Size = new Size(440, 130);
            this.pnlFields.TabIndex = 1;
            // 
            // lblSchool
            // 
            this.lblSchool.Location = new Point(16, 8);
            this.lblSchool.Name = "lblSchool";
            this.lblSchool.Size = new Size(140, 30);
            this.lblSchool.TabIndex = 0;
            this.lblSchool.Text = "School";
            this.lblSchool.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtSchool
            // 
            this.txtSchool.Location = new Point(160, 8);
            this.txtSchool.Name = "txtSchool";
            this.txtSchool.Size = new Size(260, 29);
            this.txtSchool.TabIndex = 1;
            this.txtSchool.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // lblUserKey
            // 
            this.lblUserKey.Location = new Point(16, 48);
            this.lblUserKey.Name = "lblUserKey";
            this.lblUserKey.Size = new Size(140, 30);
            this.lblUserKey.TabIndex = 2;
            this.lblUserKey.Text = "User key";
            this.lblUserKey.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtUserKey
            // 
            this.txtUserKey.Location = new Point(160, 48);
            this.txtUserKey.Name = "txtUserKey";
            this.txtUserKey.Size = new Size(260, 29);
            this.txtUserKey.TabIndex = 3;
            this.txtUserKey.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new Point(16, 88);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(140, 30);
            this.lblPassword.TabIndex = 4;
            this.lblPassword.Text = "Password";
            this.lblPassword.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(160, 88);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(260, 29);
            this.txtPassword.TabIndex = 5;
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.ForeColor = Color.Firebrick;
            this.lblMessage.Location = new Point(16, 195);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(404, 46);
            this.lblMessage.TabIndex = 2;
            this.lblMessage.Text = "{message}";
            // 
            // btnSignIn
            // 
            this.btnSignIn.BackColor = Color.LightGray;
            this.btnSignIn.FlatStyle = FlatStyle.Flat;
            this.btnSignIn.Location = new Point(300, 248);
            this.btnSignIn.Name = "btnSignIn";
            this.btnSignIn.Size = new Size(120, 36);
            this.btnSignIn.TabIndex = 3;
            this.btnSignIn.Text = "Sign in";
            this.btnSignIn.UseVisualStyleBackColor = false;
            this.btnSignIn.Click += new System.EventHandler(this.btnSignIn_Click);
            // 
            // frmLogin
            // 
            this.AcceptButton = this.btnSignIn;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.WhiteSmoke;
            this.ClientSize = new Size(440, 300);
            this.Controls.Add(this.btnSignIn);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.pnlFields);
            this.Controls.Add(this.lblTitle);
            this.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Lanvoza";
            this.Shown += new System.EventHandler(this.frm_Shown);
            this.pnlFields.ResumeLayout(false);
            this.pnlFields.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
