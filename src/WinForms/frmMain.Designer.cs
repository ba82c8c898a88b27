using System.Drawing;
using System.Windows.Forms;

namespace Lanvoza.WinForms
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components;
        private Panel pnlBar;
        private Panel pnlContent;
        private RadioButton optDiary;
        private RadioButton optStudents;
        private Button btnMessage;
        private Button btnInfo;
        private Button btnHelp;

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
            this.pnlBar = new Panel();
            this.pnlContent = new Panel();
            this.optDiary = new RadioButton();
            this.optStudents = new RadioButton();
            this.btnMessage = new Button();
            this.btnInfo = new Button();
            this.btnHelp = new Button();
            this.pnlBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBar
            // 
            this.pnlBar.BackColor = Color.FromArgb(0, 64, 128);
            this.pnlBar.Controls.Add(this.optDiary);
            this.pnlBar.Controls.Add(this.optStudents);
            this.pnlBar.Controls.Add(this.btnMessage);
            this.pnlBar.Controls.Add(this.btnInfo);
            this.pnlBar.Controls.Add(this.btnHelp);
            this.pnlBar.Dock = DockStyle.Top;
            this.pnlBar.Name = "pnlBar";
            this.pnlBar.Size = new Size(1024, 56);
            this.pnlBar.TabIndex = 0;
            // 
            // optDiary
            // 
            this.optDiary.Appearance = Appearance.Button;
            this.optDiary.BackColor = Color.LightGray;
            this.optDiary.FlatAppearance.CheckedBackColor = Color.White;
            this.optDiary.FlatStyle = FlatStyle.Flat;
            this.optDiary.Location = new Point(10, 6);
            this.optDiary.Name = "optDiary";
            this.optDiary.Size = new Size(140, 44);
            this.optDiary.TabIndex = 0;
            this.optDiary.TabStop = false;
            this.optDiary.Text = "Diary";
            this.optDiary.TextAlign = ContentAlignment.MiddleCenter;
            this.optDiary.UseVisualStyleBackColor = false;
            this.optDiary.CheckedChanged += new System.EventHandler(this.opt_ScreenChanged);
            // 
            // optStudents
            // 
            this.optStudents.Appearance = Appearance.Button;
            this.optStudents.BackColor = Color.LightGray;
            this.optStudents.FlatAppearance.CheckedBackColor = Color.White;
            this.optStudents.FlatStyle = FlatStyle.Flat;
            this.optStudents.Location = new Point(154, 6);
            this.optStudents.Name = "optStudents";
            this.optStudents.Size = new Size(140, 44);
            this.optStudents.TabIndex = 1;
            this.optStudents.TabStop = false;
            this.optStudents.Text = "{Students}";
            this.optStudents.TextAlign = ContentAlignment.MiddleCenter;
            this.optStudents.UseVisualStyleBackColor = false;
            this.optStudents.CheckedChanged += new System.EventHandler(this.opt_ScreenChanged);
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
            // frmMain
            // 
            this.AutoScaleDimensions = new SizeF(9F, 21F);
            this.AutoScaleMode = AutoScaleMode.Font;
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
