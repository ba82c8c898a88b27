namespace Lanvoza.WinForms.Popups
{
    partial class frmCommentsList
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Lanvoza.WinForms.Controls.miList lvu;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvu = new Lanvoza.WinForms.Controls.miList();
            this.SuspendLayout();
            // 
            // lvu
            // 
            this.lvu.AllowSectionCollapsing = false;
            this.lvu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvu.BackColor = System.Drawing.Color.Cornsilk;
            this.lvu.CellColor = System.Drawing.Color.Empty;
            this.lvu.CellHighlightColor = System.Drawing.Color.Empty;
            this.lvu.DatasetType = typeof(System.Collections.Generic.List<Lanvoza.Core.ListItem>);
            this.lvu.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lvu.HeaderHighlightColor = System.Drawing.Color.Empty;
            this.lvu.Location = new System.Drawing.Point(0, 0);
            this.lvu.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.lvu.Name = "lvu";
            this.lvu.SelectedColor = System.Drawing.Color.Empty;
            this.lvu.SelectedIndex = -1;
            this.lvu.ShowRowsCount = false;
            this.lvu.Size = new System.Drawing.Size(300, 320);
            this.lvu.TabIndex = 0;
            this.lvu.ItemClicked += new Lanvoza.Core.ItemClickDelegate(this.item_clicked);
            // 
            // frmCommentsList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.ClientSize = new System.Drawing.Size(300, 320);
            this.Controls.Add(this.lvu);
            this.Name = "frmCommentsList";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_Closing);
            this.Load += new System.EventHandler(this.frm_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
