using System;
using System.Windows.Forms;
using Lanvoza.Core;

namespace Lanvoza.WinForms.Popups
{
    /// <summary>
    /// Asks whether to delete an item: Yes closes with DialogResult.OK, No with Cancel.
    /// </summary>
    public partial class frmConfirmation : Form
    {
        private string _kind;
        private string _itemText;

        private ILocalize Localized { get { return MessageBoard.Localized; } }

        /// <summary>
        /// kind names the sort of item (the school's terminology), itemText the item itself.
        /// </summary>
        public frmConfirmation(string kind, string itemText)
        {
            InitializeComponent();

            _kind = kind;
            _itemText = itemText;
        }

        private void frm_Load(object sender, EventArgs e)
        {
            Text = _kind;
            lblQuestion.Text = Localized.Item("Confirm.Delete");
            lblItem.Text = _itemText;
            btnYes.Text = Localized.Item("Yes");
            btnNo.Text = Localized.Item("No");
        }
    }
}
