using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Popups
{
    partial class frmTaskEdit
    {
        private System.ComponentModel.IContainer components;
        private Label lblClass;
        private miDataLabel datClass;
        private Label lblDue;
        private DateTimePicker dtpDue;
        private miEditText txtTask;
        private miEditText txtDescription;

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
            this.lblDue = new Label();
            this.dtpDue = new DateTimePicker();
            this.txtTask = new miEditText();
            this.txtDescription = new miEditText();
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
            this.pnl.Size = new Size(700, 351);
            this.pnl.Controls.Add(this.txtDescription);
            this.pnl.Controls.Add(this.txtTask);
            this.pnl.Controls.Add(this.dtpDue);
            this.pnl.Controls.Add(this.lblDue);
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
            this.datClass.DataItem = DataItem.Task_Subject;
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
            // lblDue
            // 
            this.lblDue.ForeColor = Color.FromArgb(54, 121, 179);
            this.lblDue.Location = new Point(10, 46);
            this.lblDue.Name = "lblDue";
            this.lblDue.Size = new Size(80, 22);
            this.lblDue.TabIndex = 21;
            this.lblDue.Text = "{due}";
            this.lblDue.TextAlign = ContentAlignment.MiddleRight;
            // 
            // dtpDue
            // 
            this.dtpDue.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dtpDue.Format = DateTimePickerFormat.Long;
            this.dtpDue.Location = new Point(100, 42);
            this.dtpDue.Name = "dtpDue";
            this.dtpDue.Size = new Size(300, 29);
            this.dtpDue.TabIndex = 11;
            this.dtpDue.ValueChanged += new System.EventHandler(this.dtpDue_ValueChanged);
            // 
            // txtTask
            // 
            this.txtTask.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtTask.BackColor = Color.DarkGray;
            this.txtTask.DataItem = DataItem.Task_Task;
            this.txtTask.DisabledColor = Color.Empty;
            this.txtTask.Error = null;
            this.txtTask.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtTask.Location = new Point(10, 80);
            this.txtTask.Margin = new Padding(4, 5, 4, 5);
            this.txtTask.Multiline = false;
            this.txtTask.Name = "txtTask";
            this.txtTask.OwnerForm = this;
            this.txtTask.Placeholder = "{Title}";
            this.txtTask.ReadOnly = false;
            this.txtTask.SelectionLength = 0;
            this.txtTask.SelectionStart = 0;
            this.txtTask.Size = new Size(680, 24);
            this.txtTask.TabIndex = 12;
            this.txtTask.Text = "{Title}";
            this.txtTask.UseSystemPasswordChar = false;
            this.txtTask.MiTextChanged += new MiTextChangedDelegate(this.txt_TextChanged);
            this.txtTask.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDescription.BackColor = Color.DarkGray;
            this.txtDescription.DataItem = DataItem.Task_FullDescription;
            this.txtDescription.DisabledColor = Color.Empty;
            this.txtDescription.Error = null;
            this.txtDescription.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtDescription.Location = new Point(10, 114);
            this.txtDescription.Margin = new Padding(4, 5, 4, 5);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.OwnerForm = null;
            this.txtDescription.Placeholder = "{Description}";
            this.txtDescription.ReadOnly = false;
            this.txtDescription.SelectionLength = 0;
            this.txtDescription.SelectionStart = 0;
            this.txtDescription.Size = new Size(680, 228);
            this.txtDescription.TabIndex = 13;
            this.txtDescription.Text = "{Description}";
            this.txtDescription.UseSystemPasswordChar = false;
            this.txtDescription.MiTextChanged += new MiTextChangedDelegate(this.txt_TextChanged);
            this.txtDescription.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // frmTaskEdit
            // 
            this.AutoScaleDimensions = new SizeF(9F, 21F);
            this.ClientSize = new Size(700, 400);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MaximumSize = new Size(1024, 768);
            this.MinimumSize = new Size(500, 300);
            this.Name = "frmTaskEdit";
            this.FormClosing += new FormClosingEventHandler(this.frm_Closing);
            this.Load += new System.EventHandler(this.frm_Load);
            this.pnlNavBar.ResumeLayout(false);
            this.pnl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
