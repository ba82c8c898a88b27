using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Popups
{
    partial class frmMessageToOthers
    {
        private System.ComponentModel.IContainer components;
        private miDataLabel datRecipient;
        private miEditText txtSubject;
        private miEditText txtBody;
        private Label lblTo;
        private Label lblSubject;
        private Button btnDummy;
        private Label lblParentOnly;
        private CheckBox chk;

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
            this.datRecipient = new miDataLabel();
            this.txtSubject = new miEditText();
            this.txtBody = new miEditText();
            this.lblTo = new Label();
            this.lblSubject = new Label();
            this.btnDummy = new Button();
            this.chk = new CheckBox();
            this.lblParentOnly = new Label();
            this.pnlNavBar.SuspendLayout();
            this.pnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDone
            // 
            this.btnDone.FlatAppearance.BorderColor = Color.Gray;
            // 
            // pnl
            // 
            this.pnl.Controls.Add(this.lblParentOnly);
            this.pnl.Controls.Add(this.chk);
            this.pnl.Controls.Add(this.btnDummy);
            this.pnl.Controls.Add(this.lblSubject);
            this.pnl.Controls.Add(this.lblTo);
            this.pnl.Controls.Add(this.txtBody);
            this.pnl.Controls.Add(this.txtSubject);
            this.pnl.Controls.Add(this.datRecipient);
            // 
            // datRecipient
            // 
            this.datRecipient.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.datRecipient.BackColor = Color.Red;
            this.datRecipient.DataItem = DataItem.Note_Recipient;
            this.datRecipient.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.datRecipient.IsValid = false;
            this.datRecipient.Location = new Point(80, 10);
            this.datRecipient.Margin = new Padding(4, 5, 4, 5);
            this.datRecipient.Name = "datRecipient";
            this.datRecipient.OwnerForm = this;
            this.datRecipient.Placeholder = null;
            this.datRecipient.ReadOnly = false;
            this.datRecipient.Size = new Size(453, 24);
            this.datRecipient.TabIndex = 10;
            this.datRecipient.Click += new System.EventHandler(this.datRecipient_Click);
            // 
            // txtSubject
            // 
            this.txtSubject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSubject.BackColor = Color.DarkGray;
            this.txtSubject.DataItem = DataItem.Note_Title;
            this.txtSubject.DisabledColor = Color.Empty;
            this.txtSubject.Error = null;
            this.txtSubject.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtSubject.Location = new Point(80, 44);
            this.txtSubject.Margin = new Padding(4, 5, 4, 5);
            this.txtSubject.Multiline = false;
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.OwnerForm = this;
            this.txtSubject.Placeholder = "{Subject}";
            this.txtSubject.ReadOnly = false;
            this.txtSubject.SelectionLength = 0;
            this.txtSubject.SelectionStart = 0;
            this.txtSubject.Size = new Size(610, 24);
            this.txtSubject.TabIndex = 11;
            this.txtSubject.Text = "{Subject}";
            this.txtSubject.UseSystemPasswordChar = false;
            this.txtSubject.MiTextChanged += new MiTextChangedDelegate(this.txt_TextChanged);
            this.txtSubject.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // txtBody
            // 
            this.txtBody.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtBody.BackColor = Color.DarkGray;
            this.txtBody.DataItem = DataItem.Note_Body;
            this.txtBody.DisabledColor = Color.Empty;
            this.txtBody.Error = null;
            this.txtBody.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtBody.ForeColor = Color.Silver;
            this.txtBody.Location = new Point(10, 78);
            this.txtBody.Margin = new Padding(4, 5, 4, 5);
            this.txtBody.Multiline = true;
            this.txtBody.Name = "txtBody";
            this.txtBody.OwnerForm = null;
            this.txtBody.Placeholder = "{Message}";
            this.txtBody.ReadOnly = false;
            this.txtBody.SelectionLength = 0;
            this.txtBody.SelectionStart = 0;
            this.txtBody.Size = new Size(680, 264);
            this.txtBody.TabIndex = 12;
            this.txtBody.Text = "{Message}";
            this.txtBody.UseSystemPasswordChar = false;
            this.txtBody.MiTextChanged += new MiTextChangedDelegate(this.txt_TextChanged);
            this.txtBody.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // lblTo
            // 
            this.lblTo.ForeColor = Color.FromArgb(54, 121, 179);
            this.lblTo.Location = new Point(13, 10);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new Size(60, 22);
            this.lblTo.TabIndex = 13;
            this.lblTo.Text = "{to}";
            this.lblTo.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblSubject
            // 
            this.lblSubject.ForeColor = Color.FromArgb(54, 121, 179);
            this.lblSubject.Location = new Point(13, 44);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new Size(60, 22);
            this.lblSubject.TabIndex = 14;
            this.lblSubject.Text = "{title}";
            this.lblSubject.TextAlign = ContentAlignment.MiddleRight;
            // 
            // btnDummy
            // 
            this.btnDummy.Location = new Point(-65, 0);
            this.btnDummy.Name = "btnDummy";
            this.btnDummy.Size = new Size(50, 35);
            this.btnDummy.TabIndex = 15;
            this.btnDummy.TabStop = false;
            this.btnDummy.UseVisualStyleBackColor = false;
            // 
            // chk
            // 
            this.chk.Appearance = Appearance.Button;
            this.chk.Font = new Font("Wingdings", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(2)));
            this.chk.ForeColor = Color.Black;
            this.chk.Location = new Point(660, 6);
            this.chk.Margin = new Padding(4, 5, 4, 5);
            this.chk.Name = "chk";
            this.chk.Size = new Size(30, 30);
            this.chk.TabIndex = 26;
            this.chk.Tag = "";
            this.chk.TextAlign = ContentAlignment.MiddleCenter;
            this.chk.UseVisualStyleBackColor = true;
            this.chk.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // lblParentOnly
            // 
            this.lblParentOnly.ForeColor = Color.FromArgb(54, 121, 179);
            this.lblParentOnly.Location = new Point(540, 10);
            this.lblParentOnly.Name = "lblParentOnly";
            this.lblParentOnly.Size = new Size(118, 22);
            this.lblParentOnly.TabIndex = 27;
            this.lblParentOnly.Text = "{parent only}";
            this.lblParentOnly.TextAlign = ContentAlignment.MiddleRight;
            // 
            // frmMessageToOthers
            // 
            this.AutoScaleDimensions = new SizeF(9F, 21F);
            this.ClientSize = new Size(700, 400);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MaximumSize = new Size(1024, 768);
            this.MinimumSize = new Size(500, 300);
            this.Name = "frmMessageToOthers";
            this.Activated += new System.EventHandler(this.frmMessageToOthers_Activated);
            this.FormClosing += new FormClosingEventHandler(this.frm_Closing);
            this.Load += new System.EventHandler(this.frm_Load);
            this.pnlNavBar.ResumeLayout(false);
            this.pnl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
