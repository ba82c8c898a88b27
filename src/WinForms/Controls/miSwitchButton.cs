using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvoza.WinForms.Controls
{
    /// <summary>
    /// A toggle button of a group: Index tells the group's handler which one changed. A checked
    /// button is blue with white text (and stays readable while its group disables it), an
    /// unchecked one light grey.
    /// </summary>
    public class miSwitchButton : CheckBox
    {
        public int Index { get; set; }

        protected override void OnCheckedChanged(EventArgs e)
        {
            BackColor = Checked ? Color.DodgerBlue : Color.LightGray;
            base.OnCheckedChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (SolidBrush brush = new SolidBrush(BackColor))
                g.FillRectangle(brush, ClientRectangle);
            g.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
            Color color = Checked ? Color.White : Enabled ? ForeColor : Color.Gray;
            TextRenderer.DrawText(g, Text, Font, ClientRectangle, color, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
        }
    }
}
