using System.Drawing;
using System.Windows.Forms;

namespace Lanvoza.WinForms.Popups
{
    partial class frmConfirmation
    {
        private System.ComponentModel.IContainer components;
        private Label lblQuestion;
        private Label lblItem;
        private Button btnYes;
        private Button btnNo;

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
            this.lblQuestion = new Label();
            this.lblItem = new Label();
            this.btnYes = new Button();
            this.btnNo = new Button();
            this.SuspendLayout();
            // 
            // lblQuestion
            // 
            this.lblQuestion.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblQuestion.Location = new Point(10, 10);
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.Size = new Size(340, 26);
            this.lblQuestion.TabIndex = 0;
            this.lblQuestion.Text = "{delete this item?}";
            this.lblQuestion.UseMnemonic = false;
            // 
            // lblItem
            // 
            this.lblItem.AutoEllipsis = true;
            this.lblItem.Location = new Point(10, 40);
            this.lblItem.Name = "lblItem";
            this.lblItem.Size = new Size(340, 48);
            this.lblItem.TabIndex = 1;
            this.lblItem.Text = "{item}";
            this.lblItem.UseMnemonic = false;
            // 
            // btnYes
            // 
            this.btnYes.BackColor = Color.DodgerBlue;
            this.btnYes.DialogResult = DialogResult.OK;
            this.btnYes.FlatStyle = FlatStyle.Flat;
            this.btnYes.ForeColor = Color.White;
            this.btnYes.Location = new Point(180, 96);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(80, 36);
            this.btnYes.TabIndex = 3;
            this.btnYes.Text = "{yes}";
            this.btnYes.UseVisualStyleBackColor = false;
            // 
            // btnNo
            // 
            this.btnNo.BackColor = Color.White;
            this.btnNo.DialogResult = DialogResult.Cancel;
            this.btnNo.FlatStyle = FlatStyle.Flat;
            this.btnNo.Location = new Point(270, 96);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(80, 36);
            this.btnNo.TabIndex = 2;
            this.btnNo.Text = "{no}";
            this.btnNo.UseVisualStyleBackColor = false;
            // 
            // frmConfirmation
            // 
            this.AutoScaleDimensions = new SizeF(9F, 21F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            this.CancelButton = this.btnNo;
            this.ClientSize = new Size(360, 142);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.lblItem);
            this.Controls.Add(this.lblQuestion);
            this.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfirmation";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.frm_Load);
            this.ResumeLayout(false);
        }
    }
}
