using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Popups
{
    /// <summary>
    /// Base of the small pick-one popups: a tool window with a caption and no buttons; the popup
    /// closes itself when an item is picked.
    /// </summary>
    public class frmBasePopup : miForm
    {
        protected ILocalize Localized { get { return MessageBoard.Localized; } }

        public frmBasePopup()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // frmBasePopup
            // 
            AutoScaleDimensions = new SizeF(9F, 21F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(300, 320);
            Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmBasePopup";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ResumeLayout(false);
        }
    }
}
