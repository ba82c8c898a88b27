using System.Drawing;
using System.Windows.Forms;

namespace Lanvoza.WinForms.Popups
{
    partial class frmTextEdit
    {
        private System.ComponentModel.IContainer components;
        private TextBox txt;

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
            this.txt = new TextBox();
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
            this.pnl.Controls.Add(this.txt);
            // 
            // txt
            // 
            this.txt.Location = new Point(10, 10);
            this.txt.Multiline = true;
            this.txt.Name = "txt";
            this.txt.Size = new Size(680, 332);
            this.txt.TabIndex = 0;
            this.txt.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // frmTextEdit
            // 
            this.AutoScaleDimensions = new SizeF(9F, 21F);
            this.ClientSize = new Size(700, 400);
            this.Name = "frmTextEdit";
            this.FormClosing += new FormClosingEventHandler(this.frm_Closing);
            this.Load += new System.EventHandler(this.frm_Load);
            this.pnlNavBar.ResumeLayout(false);
            this.pnl.ResumeLayout(false);
            this.pnl.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
