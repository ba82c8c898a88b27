namespace Lanvoza.WinForms.Fragments {
    partial class fragDiaryLessonPlanLeft {
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnToday = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnYear = new System.Windows.Forms.Button();
            this.btnMonth = new System.Windows.Forms.Button();
            this.btnDayOfMonth = new System.Windows.Forms.Button();
            this.lblDayOfWeek = new System.Windows.Forms.Label();
            this.lvu = new Lanvoza.WinForms.Controls.miList();
            this.pnlOverlayRight = new System.Windows.Forms.Panel();
            this.pnlOverlayLeft = new System.Windows.Forms.Panel();
            this.pnlOverlayBottom = new System.Windows.Forms.Panel();
            this.pnlOverlayTop = new System.Windows.Forms.Panel();
            this.cal = new System.Windows.Forms.MonthCalendar();
            this.pnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl
            // 
            this.pnl.Controls.Add(this.lvu);
            this.pnl.Controls.Add(this.btnPrev);
            this.pnl.Controls.Add(this.btnToday);
            this.pnl.Controls.Add(this.btnNext);
            this.pnl.Controls.Add(this.pnlOverlayRight);
            this.pnl.Controls.Add(this.pnlOverlayLeft);
            this.pnl.Controls.Add(this.pnlOverlayBottom);
            this.pnl.Controls.Add(this.pnlOverlayTop);
            this.pnl.Controls.Add(this.cal);
            this.pnl.Controls.Add(this.btnYear);
            this.pnl.Controls.Add(this.btnMonth);
            this.pnl.Controls.Add(this.btnDayOfMonth);
            this.pnl.Controls.Add(this.lblDayOfWeek);
            this.pnl.Controls.SetChildIndex(this.btnDummy, 0);
            this.pnl.Controls.SetChildIndex(this.lblDayOfWeek, 0);
            this.pnl.Controls.SetChildIndex(this.btnDayOfMonth, 0);
            this.pnl.Controls.SetChildIndex(this.btnMonth, 0);
            this.pnl.Controls.SetChildIndex(this.btnYear, 0);
            this.pnl.Controls.SetChildIndex(this.cal, 0);
            this.pnl.Controls.SetChildIndex(this.pnlOverlayTop, 0);
            this.pnl.Controls.SetChildIndex(this.pnlOverlayBottom, 0);
            this.pnl.Controls.SetChildIndex(this.pnlOverlayLeft, 0);
            this.pnl.Controls.SetChildIndex(this.pnlOverlayRight, 0);
            this.pnl.Controls.SetChildIndex(this.btnNext, 0);
            this.pnl.Controls.SetChildIndex(this.btnToday, 0);
            this.pnl.Controls.SetChildIndex(this.btnPrev, 0);
            this.pnl.Controls.SetChildIndex(this.lvu, 0);
            // 
            // btnDummy
            // 
            this.btnDummy.Location = new System.Drawing.Point(-62, 0);
            // 
            // btnPrev
            // 
            this.btnPrev.BackColor = System.Drawing.Color.LightGray;
            this.btnPrev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrev.Location = new System.Drawing.Point(248, 6);
            this.btnPrev.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(35, 35);
            this.btnPrev.TabIndex = 28;
            this.btnPrev.Text = "<";
            this.btnPrev.UseVisualStyleBackColor = false;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnToday
            // 
            this.btnToday.BackColor = System.Drawing.Color.LightGray;
            this.btnToday.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnToday.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnToday.ForeColor = System.Drawing.Color.Black;
            this.btnToday.Location = new System.Drawing.Point(322, 6);
            this.btnToday.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnToday.Name = "btnToday";
            this.btnToday.Size = new System.Drawing.Size(70, 35);
            this.btnToday.TabIndex = 38;
            this.btnToday.Text = "today";
            this.btnToday.UseVisualStyleBackColor = false;
            this.btnToday.Click += new System.EventHandler(this.btnToday_Click);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.LightGray;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNext.Location = new System.Drawing.Point(434, 6);
            this.btnNext.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(35, 35);
            this.btnNext.TabIndex = 29;
            this.btnNext.Text = ">";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnYear
            // 
            this.btnYear.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnYear.FlatAppearance.BorderSize = 0;
            this.btnYear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnYear.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnYear.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(128)))));
            this.btnYear.Location = new System.Drawing.Point(12, 120);
            this.btnYear.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnYear.Name = "btnYear";
            this.btnYear.Size = new System.Drawing.Size(70, 35);
            this.btnYear.TabIndex = 36;
            this.btnYear.Text = "2015";
            this.btnYear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnYear.UseVisualStyleBackColor = true;
            this.btnYear.Click += new System.EventHandler(this.btnYear_Click);
            // 
            // btnMonth
            // 
            this.btnMonth.AutoSize = true;
            this.btnMonth.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnMonth.FlatAppearance.BorderSize = 0;
            this.btnMonth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMonth.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMonth.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(128)))));
            this.btnMonth.Location = new System.Drawing.Point(12, 85);
            this.btnMonth.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnMonth.Name = "btnMonth";
            this.btnMonth.Size = new System.Drawing.Size(100, 35);
            this.btnMonth.TabIndex = 35;
            this.btnMonth.Text = "{August}";
            this.btnMonth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMonth.UseVisualStyleBackColor = true;
            this.btnMonth.Click += new System.EventHandler(this.btnMonth_Click);
            // 
            // btnDayOfMonth
            // 
            this.btnDayOfMonth.FlatAppearance.BorderSize = 0;
            this.btnDayOfMonth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDayOfMonth.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDayOfMonth.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(128)))));
            this.btnDayOfMonth.Location = new System.Drawing.Point(12, 50);
            this.btnDayOfMonth.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnDayOfMonth.Name = "btnDayOfMonth";
            this.btnDayOfMonth.Size = new System.Drawing.Size(64, 35);
            this.btnDayOfMonth.TabIndex = 34;
            this.btnDayOfMonth.Text = "25th";
            this.btnDayOfMonth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDayOfMonth.UseVisualStyleBackColor = true;
            this.btnDayOfMonth.Click += new System.EventHandler(this.btnDay_Click);
            // 
            // lblDayOfWeek
            // 
            this.lblDayOfWeek.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDayOfWeek.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(128)))));
            this.lblDayOfWeek.Location = new System.Drawing.Point(15, 15);
            this.lblDayOfWeek.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDayOfWeek.Name = "lblDayOfWeek";
            this.lblDayOfWeek.Size = new System.Drawing.Size(150, 35);
            this.lblDayOfWeek.TabIndex = 33;
            this.lblDayOfWeek.Text = "{Wednesday}";
            this.lblDayOfWeek.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.lvu.DatasetType = typeof(System.Collections.Generic.List<Lanvoza.Core.ListItem>);
            this.lvu.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvu.HeaderHighlightColor = System.Drawing.Color.Empty;
            this.lvu.Location = new System.Drawing.Point(10, 170);
            this.lvu.Margin = new System.Windows.Forms.Padding(0);
            this.lvu.Name = "lvu";
            this.lvu.SelectedColor = System.Drawing.Color.LightSteelBlue;
            this.lvu.SelectedIndex = -1;
            this.lvu.ShowRowsCount = false;
            this.lvu.Size = new System.Drawing.Size(460, 448);
            this.lvu.TabIndex = 39;
            this.lvu.TabStop = false;
            this.lvu.ItemClicked += new Lanvoza.Core.ItemClickDelegate(this.item_clicked);
            // 
            // pnlOverlayRight
            // 
            this.pnlOverlayRight.Location = new System.Drawing.Point(468, 49);
            this.pnlOverlayRight.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlOverlayRight.Name = "pnlOverlayRight";
            this.pnlOverlayRight.Size = new System.Drawing.Size(7, 115);
            this.pnlOverlayRight.TabIndex = 44;
            // 
            // pnlOverlayLeft
            // 
            this.pnlOverlayLeft.Location = new System.Drawing.Point(241, 49);
            this.pnlOverlayLeft.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlOverlayLeft.Name = "pnlOverlayLeft";
            this.pnlOverlayLeft.Size = new System.Drawing.Size(7, 115);
            this.pnlOverlayLeft.TabIndex = 43;
            // 
            // pnlOverlayBottom
            // 
            this.pnlOverlayBottom.Location = new System.Drawing.Point(244, 161);
            this.pnlOverlayBottom.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlOverlayBottom.Name = "pnlOverlayBottom";
            this.pnlOverlayBottom.Size = new System.Drawing.Size(229, 10);
            this.pnlOverlayBottom.TabIndex = 42;
            // 
            // pnlOverlayTop
            // 
            this.pnlOverlayTop.Location = new System.Drawing.Point(244, 10);
            this.pnlOverlayTop.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlOverlayTop.Name = "pnlOverlayTop";
            this.pnlOverlayTop.Size = new System.Drawing.Size(229, 40);
            this.pnlOverlayTop.TabIndex = 41;
            // 
            // cal
            // 
            this.cal.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cal.FirstDayOfWeek = System.Windows.Forms.Day.Monday;
            this.cal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cal.Location = new System.Drawing.Point(246, 10);
            this.cal.Margin = new System.Windows.Forms.Padding(14, 15, 14, 15);
            this.cal.MaxSelectionCount = 1;
            this.cal.Name = "cal";
            this.cal.ShowToday = false;
            this.cal.TabIndex = 40;
            this.cal.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.cal_DateChanged);
            // 
            // fragDiaryLessonPlanLeft
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 628);
            this.Name = "fragDiaryLessonPlanLeft";
            this.Text = "fragDiaryLessonPlanLeft";
            this.pnl.ResumeLayout(false);
            this.pnl.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnToday;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnYear;
        private System.Windows.Forms.Button btnMonth;
        private System.Windows.Forms.Button btnDayOfMonth;
        private System.Windows.Forms.Label lblDayOfWeek;
        private Lanvoza.WinForms.Controls.miList lvu;
        private System.Windows.Forms.Panel pnlOverlayRight;
        private System.Windows.Forms.Panel pnlOverlayLeft;
        private System.Windows.Forms.Panel pnlOverlayBottom;
        private System.Windows.Forms.Panel pnlOverlayTop;
        private System.Windows.Forms.MonthCalendar cal;
    }
}
