using System;
using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;

namespace Lanvoza.WinForms.Popups
{
    /// <summary>
    /// A short message with one button, shown modal by Show(message, caption, size).
    /// </summary>
    public partial class frmMessageBox : Form
    {
        private ILocalize Localized { get { return MessageBoard.Localized; } }

        public frmMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// size is the client area: the message fills it above the button.
        /// </summary>
        public void Show(string message, string caption, Size size)
        {
            Text = caption;
            lblMessage.Text = message;
            btnOK.Text = Localized.Item("Done");
            ClientSize = size;

            ShowDialog();
        }
    }
}
