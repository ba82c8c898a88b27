using System;
using System.Windows.Forms;

namespace Lanvoza.WinForms.Controls
{
    /// <summary>
    /// A label whose clicks are the click of its parent, so a panel of labels clicks as one.
    /// </summary>
    public class miTapThroughLabel : Label
    {
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Parent != null)
                InvokeOnClick(Parent, e);
        }
    }
}
