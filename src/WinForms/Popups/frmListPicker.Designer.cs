using System.Drawing;
using System.Windows.Forms;

namespace Lanvoza.WinForms.Popups
{
    partial class frmListPicker
    {
        private System.ComponentModel.IContainer components;
        private Panel pnl;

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
            this.pnl = new Panel();
            this.SuspendLayout();
            // 
            // pnl
            // 
            this.pnl.AutoScroll = true;
            this.pnl.BackColor = Color.WhiteSmoke;
            this.pnl.Dock = DockStyle.Fill;
            this.pnl.Location = new Point(0, 0);
            this.pnl.Name = "pnl";
            this.pnl.Size = new Size(200, 320);
            this.pnl.TabIndex = 0;
            // 
            // frmListPicker
            // 
            this.AutoScaleDimensions = new SizeF(9F, 21F);
            this.ClientSize = new Size(200, 320);
            this.Controls.Add(this.pnl);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmListPicker";
            this.Load += new System.EventHandler(this.frm_Load);
            this.ResumeLayout(false);
        }
    }
}
