using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvoza.WinForms.Controls
{
    /// <summary>
    /// A toggle button of a group: Index tells the group's handler which one changed. A checked
    /// button is blue, an unchecked one light grey.
    /// </summary>
    public class miSwitchButton : CheckBox
    {
        public int Index { get; set; }

        protected override void OnCheckedChanged(EventArgs e)
        {
            BackColor = Checked ? Color.DodgerBlue : Color.LightGray;
            base.OnCheckedChanged(e);
        }
    }
}
