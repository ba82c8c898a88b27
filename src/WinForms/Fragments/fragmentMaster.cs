/*
 * Base for full-size fragments: a filled panel pnl, hidden at first, with a books picture anchored
 * bottom right. Showing or hiding pnl calls SwitchingIn or SwitchingOut. Subclasses may override
 * these and RefreshDataSet; here all three do nothing. The views constructor replaces the student
 * books image set in InitializeComponent with teacher wallpaper and teacher books.
 */
using Lanvoza.Core;
using Lanvoza.WinForms.Popups;
using Lanvoza.WinForms.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvoza.WinForms.Fragments
{
    public class fragmentMaster : fragmentBase
    {
        private IContainer components;
        public Panel pnl;
        protected Panel pnlBooks;

        public fragmentMaster(): base()
        {
            InitializeComponent();
        }
        public fragmentMaster(List<Control> views) : base(views)
        {
            InitializeComponent();
            pnl.BackgroundImage = Resources.teacherWallpaper;
            pnlBooks.BackgroundImage = Resources.teacherBooks;
        }

        public virtual void RefreshDataSet() { }

        public virtual void SwitchingIn()
        {
        }
        public virtual void SwitchingOut()
        { }

        /// <summary>
        /// Runs on every change of pnl's visibility, so each show calls SwitchingIn and each hide
        /// calls SwitchingOut.
        /// </summary>
        private void pnl_VisibleChanged(object sender, EventArgs e)
        {
            if (pnl.Visible)
                SwitchingIn();
            else
                SwitchingOut();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pnl = new Panel();
            pnlBooks = new Panel();
            pnl.SuspendLayout();
            SuspendLayout();
            // 
            // pnl
            // 
            pnl.BackColor = SystemColors.ControlDarkDark;
            pnl.Controls.Add(pnlBooks);
            pnl.Dock = DockStyle.Fill;
            pnl.Location = new Point(0, 0);
            pnl.Margin = new Padding(4, 5, 4, 5);
            pnl.Name = "pnl";
            pnl.Size = new Size(1024, 648);
            pnl.TabIndex = 0;
            pnl.Visible = false;
            pnl.VisibleChanged += new EventHandler(pnl_VisibleChanged);
            // 
            // pnlBooks
            // 
            pnlBooks.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pnlBooks.BackColor = Color.Transparent;
            pnlBooks.BackgroundImage = Resources.studentBooks;
            pnlBooks.Location = new Point(707, 194);
            pnlBooks.Margin = new Padding(4, 5, 4, 5);
            pnlBooks.Name = "pnlBooks";
            pnlBooks.Size = new Size(318, 455);
            pnlBooks.TabIndex = 3;
            // 
            // fragmentMaster
            // 
            AutoScaleDimensions = new SizeF(9F, 21F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1024, 648);
            Controls.Add(pnl);
            Margin = new Padding(6, 8, 6, 8);
            Name = "fragmentMaster";
            pnl.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
