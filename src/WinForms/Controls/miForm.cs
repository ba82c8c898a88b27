using System.Drawing;
using System.Windows.Forms;

namespace Lanvoza.WinForms.Controls
{
    /// <summary>
    /// Base of the screens' and dialogs' bases: keeps the designer's pixel layout. Under Mono a
    /// stand-in for Segoe UI has other metrics, and autoscaling to them would stretch the screen
    /// past its host.
    /// </summary>
    public class miForm : Form
    {
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
        }

        protected override bool ScaleChildren { get { return false; } }
    }
}
