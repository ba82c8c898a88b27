using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Popups
{
    partial class frmLessonPlan
    {
        private System.ComponentModel.IContainer components;
        private Label lblClass;
        private miDataLabel datClass;
        private miEditText txtPlan;
        private miEditText txtHomeworkTitle;
        private miEditText txtHomework;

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
            this.lblClass = new Label();
            this.datClass = new miDataLabel();
            this.txtPlan = new miEditText();
            this.txtHomeworkTitle = new miEditText();
            this.txtHomework = new miEditText();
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
            this.pnl.Size = new Size(700, 401);
            this.pnl.Controls.Add(this.txtHomework);
            this.pnl.Controls.Add(this.txtHomeworkTitle);
            this.pnl.Controls.Add(this.txtPlan);
            this.pnl.Controls.Add(this.datClass);
            this.pnl.Controls.Add(this.lblClass);
            // 
            // lblClass
            // 
            this.lblClass.ForeColor = Color.FromArgb(54, 121, 179);
            this.lblClass.Location = new Point(10, 10);
            this.lblClass.Name = "lblClass";
            this.lblClass.Size = new Size(80, 22);
            this.lblClass.TabIndex = 20;
            this.lblClass.Text = "{class}";
            this.lblClass.TextAlign = ContentAlignment.MiddleRight;
            // 
            // datClass
            // 
            this.datClass.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.datClass.DataItem = DataItem.LessonPlan_ClassID;
            this.datClass.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.datClass.IsValid = false;
            this.datClass.Location = new Point(100, 10);
            this.datClass.Margin = new Padding(4, 5, 4, 5);
            this.datClass.Name = "datClass";
            this.datClass.OwnerForm = this;
            this.datClass.Placeholder = null;
            this.datClass.ReadOnly = false;
            this.datClass.Size = new Size(590, 24);
            this.datClass.TabIndex = 10;
            this.datClass.Click += new System.EventHandler(this.datClass_Click);
            // 
            // txtPlan
            // 
            this.txtPlan.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPlan.BackColor = Color.DarkGray;
            this.txtPlan.DataItem = DataItem.LessonPlan_Plan;
            this.txtPlan.DisabledColor = Color.Empty;
            this.txtPlan.Error = null;
            this.txtPlan.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtPlan.Location = new Point(10, 44);
            this.txtPlan.Margin = new Padding(4, 5, 4, 5);
            this.txtPlan.Multiline = true;
            this.txtPlan.Name = "txtPlan";
            this.txtPlan.OwnerForm = null;
            this.txtPlan.Placeholder = "{Plan}";
            this.txtPlan.ReadOnly = false;
            this.txtPlan.SelectionLength = 0;
            this.txtPlan.SelectionStart = 0;
            this.txtPlan.Size = new Size(680, 190);
            this.txtPlan.TabIndex = 11;
            this.txtPlan.Text = "{Plan}";
            this.txtPlan.UseSystemPasswordChar = false;
            this.txtPlan.MiTextChanged += new MiTextChangedDelegate(this.txt_TextChanged);
            this.txtPlan.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // txtHomeworkTitle
            // 
            this.txtHomeworkTitle.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtHomeworkTitle.BackColor = Color.DarkGray;
            this.txtHomeworkTitle.DataItem = DataItem.LessonPlan_HomeworkTitle;
            this.txtHomeworkTitle.DisabledColor = Color.Empty;
            this.txtHomeworkTitle.Error = null;
            this.txtHomeworkTitle.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtHomeworkTitle.Location = new Point(10, 244);
            this.txtHomeworkTitle.Margin = new Padding(4, 5, 4, 5);
            this.txtHomeworkTitle.Multiline = false;
            this.txtHomeworkTitle.Name = "txtHomeworkTitle";
            this.txtHomeworkTitle.OwnerForm = this;
            this.txtHomeworkTitle.Placeholder = "{Title}";
            this.txtHomeworkTitle.ReadOnly = false;
            this.txtHomeworkTitle.SelectionLength = 0;
            this.txtHomeworkTitle.SelectionStart = 0;
            this.txtHomeworkTitle.Size = new Size(680, 24);
            this.txtHomeworkTitle.TabIndex = 12;
            this.txtHomeworkTitle.Text = "{Title}";
            this.txtHomeworkTitle.UseSystemPasswordChar = false;
            this.txtHomeworkTitle.MiTextChanged += new MiTextChangedDelegate(this.txt_TextChanged);
            this.txtHomeworkTitle.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // txtHomework
            // 
            this.txtHomework.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtHomework.BackColor = Color.DarkGray;
            this.txtHomework.DataItem = DataItem.LessonPlan_HomeworkBody;
            this.txtHomework.DisabledColor = Color.Empty;
            this.txtHomework.Error = null;
            this.txtHomework.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtHomework.Location = new Point(10, 278);
            this.txtHomework.Margin = new Padding(4, 5, 4, 5);
            this.txtHomework.Multiline = true;
            this.txtHomework.Name = "txtHomework";
            this.txtHomework.OwnerForm = null;
            this.txtHomework.Placeholder = "{Homework}";
            this.txtHomework.ReadOnly = false;
            this.txtHomework.SelectionLength = 0;
            this.txtHomework.SelectionStart = 0;
            this.txtHomework.Size = new Size(680, 114);
            this.txtHomework.TabIndex = 13;
            this.txtHomework.Text = "{Homework}";
            this.txtHomework.UseSystemPasswordChar = false;
            this.txtHomework.MiTextChanged += new MiTextChangedDelegate(this.txt_TextChanged);
            this.txtHomework.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // frmLessonPlan
            // 
            this.AutoScaleDimensions = new SizeF(9F, 21F);
            this.ClientSize = new Size(700, 450);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MaximumSize = new Size(1024, 768);
            this.MinimumSize = new Size(500, 400);
            this.Name = "frmLessonPlan";
            this.FormClosing += new FormClosingEventHandler(this.frm_Closing);
            this.Load += new System.EventHandler(this.frm_Load);
            this.pnlNavBar.ResumeLayout(false);
            this.pnl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
