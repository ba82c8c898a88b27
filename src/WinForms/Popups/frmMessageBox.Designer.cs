using System.Drawing;
using System.Windows.Forms;

namespace Lanvoza.WinForms.Popups
{
    partial class frmMessageBox
    {
        private System.ComponentModel.IContainer components;
        private Label lblMessage;
        private Button btnOK;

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
            this.lblMessage = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMessage.Location = new Point(10, 10);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(330, 52);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "{message}";
            this.lblMessage.UseMnemonic = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.BackColor = Color.DodgerBlue;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.ForeColor = Color.White;
            this.btnOK.Location = new Point(260, 70);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(80, 36);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "{done}";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // frmMessageBox
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(9F, 21F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(350, 116);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblMessage);
            this.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
