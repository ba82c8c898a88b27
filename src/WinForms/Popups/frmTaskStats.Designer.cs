using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Popups
{
    partial class frmTaskStats
    {
        private System.ComponentModel.IContainer components;
        private miList lvu;
        private Label lblStarted;
        private Label lblSignedOff;
        private Label lblCompleted;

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
            this.lvu = new miList();
            this.lblStarted = new Label();
            this.lblSignedOff = new Label();
            this.lblCompleted = new Label();
            this.SuspendLayout();
            // 
            // lvu
            // 
            this.lvu.AllowSectionCollapsing = false;
            this.lvu.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvu.BackColor = Color.WhiteSmoke;
            this.lvu.CellColor = Color.Empty;
            this.lvu.CellHighlightColor = Color.Empty;
            this.lvu.DatasetType = typeof(List<ListItem>);
            this.lvu.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lvu.HeaderHighlightColor = Color.Empty;
            this.lvu.Location = new Point(0, 24);
            this.lvu.Margin = new Padding(4, 5, 4, 5);
            this.lvu.Name = "lvu";
            this.lvu.SelectedColor = Color.Empty;
            this.lvu.SelectedIndex = -1;
            this.lvu.ShowRowsCount = false;
            this.lvu.Size = new Size(500, 376);
            this.lvu.TabIndex = 0;
            // 
            // lblStarted
            // 
            this.lblStarted.BackColor = Color.Transparent;
            this.lblStarted.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblStarted.ForeColor = Color.Black;
            this.lblStarted.Location = new Point(255, 2);
            this.lblStarted.Margin = new Padding(4, 0, 4, 0);
            this.lblStarted.Name = "lblStarted";
            this.lblStarted.Size = new Size(70, 20);
            this.lblStarted.TabIndex = 13;
            this.lblStarted.Text = "{started}";
            this.lblStarted.TextAlign = ContentAlignment.TopCenter;
            this.lblStarted.UseMnemonic = false;
            // 
            // lblSignedOff
            // 
            this.lblSignedOff.BackColor = Color.Transparent;
            this.lblSignedOff.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSignedOff.ForeColor = Color.Black;
            this.lblSignedOff.Location = new Point(405, 2);
            this.lblSignedOff.Margin = new Padding(4, 0, 4, 0);
            this.lblSignedOff.Name = "lblSignedOff";
            this.lblSignedOff.Size = new Size(75, 20);
            this.lblSignedOff.TabIndex = 12;
            this.lblSignedOff.Text = "Signed Off";
            this.lblSignedOff.TextAlign = ContentAlignment.TopCenter;
            this.lblSignedOff.UseMnemonic = false;
            // 
            // lblCompleted
            // 
            this.lblCompleted.BackColor = Color.Transparent;
            this.lblCompleted.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCompleted.ForeColor = Color.Black;
            this.lblCompleted.Location = new Point(330, 2);
            this.lblCompleted.Margin = new Padding(4, 0, 4, 0);
            this.lblCompleted.Name = "lblCompleted";
            this.lblCompleted.Size = new Size(75, 20);
            this.lblCompleted.TabIndex = 11;
            this.lblCompleted.Text = "{started}";
            this.lblCompleted.TextAlign = ContentAlignment.TopCenter;
            this.lblCompleted.UseMnemonic = false;
            // 
            // frmTaskStats
            // 
            this.AutoScaleDimensions = new SizeF(9F, 21F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(500, 400);
            this.Controls.Add(this.lblStarted);
            this.Controls.Add(this.lblSignedOff);
            this.Controls.Add(this.lblCompleted);
            this.Controls.Add(this.lvu);
            this.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(516, 1200);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(516, 250);
            this.Name = "frmTaskStats";
            this.StartPosition = FormStartPosition.Manual;
            this.FormClosing += new FormClosingEventHandler(this.frm_Closing);
            this.Load += new System.EventHandler(this.frm_Load);
            this.ResumeLayout(false);
        }
    }
}
