/*
 * Lets the user edit a block of text in a frmBaseEdit popup and returns the trimmed result. The
 * caller sets InitialText and Caption before showing it, then reads NewText after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lanvoza.Core;

namespace Lanvoza.WinForms.Popups
{
    public partial class frmTextEdit : frmBaseEdit
    {
        private string _initialText;
        private string _newText;

        public string InitialText
        {
            set
            {
                // Line endings are converted with ToCrLf for the multiline TextBox; Done compares
                // against this converted text.
                _initialText = Localized.ToCrLf(value);
            }
        }

        /// <summary>
        /// Set by txt_TextChanged, including the change raised when PopulateControls loads
        /// non-empty initial text. It stays null if the box never changed.
        /// </summary>
        public string NewText { get { return _newText; } }

        public string Caption { get; set; }

        public frmTextEdit(List<Control> views)
            : base(views)
        {
            InitializeComponent();
        }

        private void frm_Load(object sender, EventArgs e)
        {
            lblTitle.Text = Caption;

            PopulateControls();
        }

        private void frm_Closing(object sender, FormClosingEventArgs e)
        {
            SystemSettings.SaveBounds(this);
        }

        private void PopulateControls()
        {
            txt.Text = _initialText;

            EnableDoneButton();
        }

        /// <summary>
        /// Enable the Done-button if all is OK
        /// </summary>
        protected void EnableDoneButton()
        {
            // Compares the untrimmed text, so initial "abc" edited to "abc " enables Done even
            // though NewText is still "abc".
            btnDone.Enabled = (_initialText != txt.Text);
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void btnDone_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void txt_TextChanged(object sender, EventArgs e)
        {
            _newText = txt.Text.Trim();
            EnableDoneButton();
        }
    }
}
