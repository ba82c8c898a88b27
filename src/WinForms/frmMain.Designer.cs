using System.Drawing;
using System.Windows.Forms;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components;
        private Panel pnlBar;
        private Panel pnlContent;
        private miSwitchButton chkDiary;
        private miSwitchButton chkStudents;
        private Button btnMessage;
        private Button btnInfo;
        private Button btnHelp;
        private Timer tmrSync;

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
            this.components = new System.ComponentModel.Container();
            this.pnlBar = new Panel();
            this.pnlContent = new Panel();
            this.chkDiary = new miSwitchButton();
            this.chkStudents = new miSwitchButton();
            this.btnMessage = new Button();
            this.btnInfo = new Button();
            this.btnHelp = new Button();
            this.tmrSync = new Timer(this.components);
            this.pnlBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBar
            // 
            this.pnlBar.BackColor = Color.FromArgb(0, 64, 128);
            this.pnlBar.Controls.Add(this.chkDiary);
            this.pnlBar.Controls.Add(this.chkStudents);
            this.pnlBar.Controls.Add(this.btnMessage);
            this.pnlBar.Controls.Add(this.btnInfo);
            this.pnlBar.Controls.Add(this.btnHelp);
            this.pnlBar.Dock = DockStyle.Top;
            this.pnlBar.Name = "pnlBar";
            this.pnlBar.Size = new Size(1024, 56);
            this.pnlBar.TabIndex = 0;
            // 
            // chkDiary
            // 
            this.chkDiary.Appearance = Appearance.Button;
            this.chkDiary.BackColor = Color.LightGray;
            this.chkDiary.FlatStyle = FlatStyle.Flat;
            this.chkDiary.Index = 0;
            this.chkDiary.Location = new Point(10, 6);
            this.chkDiary.Name = "chkDiary";
            this.chkDiary.Size = new Size(140, 44);
            this.chkDiary.TabIndex = 0;
            this.chkDiary.TabStop = false;
            this.chkDiary.Text = "Diary";
            this.chkDiary.TextAlign = ContentAlignment.MiddleCenter;
            this.chkDiary.UseVisualStyleBackColor = false;
            this.chkDiary.CheckedChanged += new System.EventHandler(this.chk_ScreenChanged);
            // 
            // chkStudents
            // 
            this.chkStudents.Appearance = Appearance.Button;
            this.chkStudents.BackColor = Color.LightGray;
            this.chkStudents.FlatStyle = FlatStyle.Flat;
            this.chkStudents.Index = 1;
            this.chkStudents.Location = new Point(154, 6);
            this.chkStudents.Name = "chkStudents";
            this.chkStudents.Size = new Size(140, 44);
            this.chkStudents.TabIndex = 1;
            this.chkStudents.TabStop = false;
            this.chkStudents.Text = "{Students}";
            this.chkStudents.TextAlign = ContentAlignment.MiddleCenter;
            this.chkStudents.UseVisualStyleBackColor = false;
            this.chkStudents.CheckedChanged += new System.EventHandler(this.chk_ScreenChanged);
            // 
            // btnMessage
            // 
            this.btnMessage.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnMessage.BackColor = Color.LightGray;
            this.btnMessage.FlatStyle = FlatStyle.Flat;
            this.btnMessage.Location = new Point(664, 6);
            this.btnMessage.Name = "btnMessage";
            this.btnMessage.Size = new Size(140, 44);
            this.btnMessage.TabIndex = 2;
            this.btnMessage.TabStop = false;
            this.btnMessage.Text = "{New message}";
            this.btnMessage.UseVisualStyleBackColor = false;
            this.btnMessage.Click += new System.EventHandler(this.btnMessage_Click);
            // 
            // btnInfo
            // 
            this.btnInfo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnInfo.BackColor = Color.LightGray;
            this.btnInfo.FlatStyle = FlatStyle.Flat;
            this.btnInfo.Location = new Point(810, 6);
            this.btnInfo.Name = "btnInfo";
            this.btnInfo.Size = new Size(100, 44);
            this.btnInfo.TabIndex = 3;
            this.btnInfo.TabStop = false;
            this.btnInfo.Text = "Info";
            this.btnInfo.UseVisualStyleBackColor = false;
            this.btnInfo.Click += new System.EventHandler(this.btnInfo_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnHelp.BackColor = Color.LightGray;
            this.btnHelp.FlatStyle = FlatStyle.Flat;
            this.btnHelp.Location = new Point(914, 6);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(100, 44);
            this.btnHelp.TabIndex = 4;
            this.btnHelp.TabStop = false;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = false;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // pnlContent
            // 
            this.pnlContent.Dock = DockStyle.Fill;
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.TabIndex = 1;
            // 
            // tmrSync
            // 
            this.tmrSync.Interval = 300000;
            this.tmrSync.Tick += new System.EventHandler(this.tmrSync_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(1024, 704);
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.pnlBar);
            this.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new Size(1040, 740);
            this.Name = "frmMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Lanvoza";
            this.Load += new System.EventHandler(this.frm_Load);
            this.pnlBar.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
