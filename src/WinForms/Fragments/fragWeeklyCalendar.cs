/*
 * Sets up an empty, scrollable 460 by 520 inner panel on the fragmentPanel base and adds no
 * controls or behavior of its own.
 */
using Lanvoza.Core;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvoza.WinForms.Fragments
{
    public class fragWeeklyCalendar : fragmentPanel
    {
        private IContainer components;

        public fragWeeklyCalendar() : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pnl.SuspendLayout();
            SuspendLayout();
            // 
            // pnl
            // 
            pnl.AutoScroll = true;
            pnl.Size = new Size(460, 520);
            // 
            // fragWeeklyCalendar
            // 
            AutoScaleDimensions = new SizeF(9F, 21F);
            ClientSize = new Size(460, 520);
            Name = "fragWeeklyCalendar";
            pnl.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
