namespace Lanvoza.WinForms.Fragments {
    partial class fragDiaryAssignmentsLeft {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.lvu = new Lanvoza.WinForms.Controls.miList();
            this.pnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl
            // 
            this.pnl.Controls.Add(this.lvu);
            this.pnl.Controls.SetChildIndex(this.btnDummy, 0);
            this.pnl.Controls.SetChildIndex(this.lvu, 0);
            // 
            // btnDummy
            // 
            this.btnDummy.Location = new System.Drawing.Point(-62, 0);
            // 
            // lvu
            // 
            this.lvu.AllowSectionCollapsing = false;
            this.lvu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvu.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lvu.CellColor = System.Drawing.Color.Empty;
            this.lvu.CellHighlightColor = System.Drawing.Color.AliceBlue;
            this.lvu.DatasetType = typeof(System.Collections.Generic.List<Lanvoza.Core.Assignment>);
            this.lvu.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvu.HeaderHighlightColor = System.Drawing.Color.Empty;
            this.lvu.Location = new System.Drawing.Point(10, 10);
            this.lvu.Margin = new System.Windows.Forms.Padding(0);
            this.lvu.Name = "lvu";
            this.lvu.SelectedColor = System.Drawing.Color.LightSteelBlue;
            this.lvu.SelectedIndex = -1;
            this.lvu.ShowRowsCount = false;
            this.lvu.Size = new System.Drawing.Size(460, 608);
            this.lvu.TabIndex = 39;
            this.lvu.TabStop = false;
            this.lvu.ItemClicked += new Lanvoza.Core.ItemClickDelegate(this.item_clicked);
            // 
            // fragDiaryAssignmentsLeft
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 628);
            this.Name = "fragDiaryAssignmentsLeft";
            this.Text = "fragDiaryAssignmentsLeft";
            this.pnl.ResumeLayout(false);
            this.pnl.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Lanvoza.WinForms.Controls.miList lvu;
    }
}
