using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Fragments
{
    /// <summary>
    /// Base of every screen. The form itself is never shown: the main window takes the screen's
    /// pnl. ParentViews are the main window's views, handed on to the dialogs a screen opens.
    /// </summary>
    public class fragmentBase : miForm
    {
        protected List<Control> ParentViews { get; private set; }

        public fragmentBase()
        {
            InitializeComponent();
        }

        public fragmentBase(List<Control> views) : this()
        {
            ParentViews = views;
        }

        /// <summary>
        /// The top left corner of the control in screen coordinates, where a popup opens.
        /// </summary>
        protected Point PopupPoint(Control control)
        {
            return control.PointToScreen(Point.Empty);
        }

        /// <summary>
        /// The control's popup point moved by the offset.
        /// </summary>
        protected Point PopupPoint(Control control, Point offset)
        {
            Point point = PopupPoint(control);
            point.Offset(offset);
            return point;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // fragmentBase
            // 
            AutoScaleDimensions = new SizeF(9F, 21F);
            AutoScaleMode = AutoScaleMode.Font;
            Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.None;
            Name = "fragmentBase";
            ShowInTaskbar = false;
            ResumeLayout(false);
        }
    }
}
