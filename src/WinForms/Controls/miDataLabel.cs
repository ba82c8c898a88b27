using System;
using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;

namespace Lanvoza.WinForms.Controls
{
    /// <summary>
    /// A framed read-only field that the user clicks to choose its value (Click is raised unless
    /// ReadOnly). The frame is red while IsValid is false; the Placeholder shows while it is empty.
    /// </summary>
    public class miDataLabel : UserControl
    {
        private readonly miTapThroughLabel _lbl;
        private string _text;
        private string _placeholder;
        private bool _isValid = true;
        private bool _readOnly;

        public miDataLabel()
        {
            _lbl = new miTapThroughLabel { Dock = DockStyle.Fill, BackColor = Color.White, TextAlign = ContentAlignment.MiddleLeft, UseMnemonic = false, AutoEllipsis = true };
            Controls.Add(_lbl);
            Padding = new Padding(1);
            BackColor = Color.DarkGray;
            Cursor = Cursors.Hand;
        }

        #region properties
        public DataItem DataItem { get; set; }
        public Form OwnerForm { get; set; }

        public bool IsValid
        {
            get { return _isValid; }
            set
            {
                _isValid = value;
                BackColor = value ? Color.DarkGray : Color.Red;
            }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                Cursor = value ? Cursors.Default : Cursors.Hand;
            }
        }

        public string Placeholder
        {
            get { return _placeholder; }
            set
            {
                _placeholder = value;
                ShowText();
            }
        }

        public override string Text
        {
            get { return _text ?? ""; }
            set
            {
                _text = value;
                ShowText();
                OnTextChanged(EventArgs.Empty);
            }
        }
        #endregion

        private void ShowText()
        {
            if (string.IsNullOrEmpty(_text))
            {
                _lbl.Text = _placeholder;
                _lbl.ForeColor = Color.Gray;
            }
            else
            {
                _lbl.Text = _text;
                _lbl.ResetForeColor();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (!ReadOnly)
                base.OnClick(e);
        }
    }
}
