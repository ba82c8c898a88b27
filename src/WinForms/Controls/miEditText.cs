using System;
using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;

namespace Lanvoza.WinForms.Controls
{
    /// <summary>
    /// A framed text box. The frame is BackColor, red while IsValid is false; a read-only box shows
    /// DisabledColor; the Placeholder shows while the box is empty. Every text change raises
    /// TextChanged and MiTextChanged with this box as sender.
    /// </summary>
    public class miEditText : UserControl
    {
        public event MiTextChangedDelegate MiTextChanged;

        private readonly Panel _field;
        private readonly TextBox _txt;
        private readonly Label _hint;
        private Color _disabledColor;
        private bool _isValid = true;

        public miEditText()
        {
            _txt = new TextBox { BorderStyle = BorderStyle.None, Dock = DockStyle.Fill, ForeColor = SystemColors.WindowText };
            _hint = new Label { ForeColor = Color.Gray, Location = new Point(4, 2), AutoSize = true, UseMnemonic = false, Visible = false };
            _field = new Panel { Dock = DockStyle.Fill, Padding = new Padding(4, 2, 2, 2) };
            _field.Controls.Add(_hint);
            _field.Controls.Add(_txt);
            Controls.Add(_field);
            Padding = new Padding(1);
            BackColor = Color.DarkGray;
            ApplyColors();
            _txt.TextChanged += txt_TextChanged;
            _hint.Click += (sender, e) => _txt.Focus();
        }

        #region properties
        public DataItem DataItem { get; set; }
        public string Error { get; set; }
        public Form OwnerForm { get; set; }

        public Color DisabledColor
        {
            get { return _disabledColor; }
            set
            {
                _disabledColor = value;
                ApplyColors();
            }
        }

        public bool IsValid
        {
            get { return _isValid; }
            set
            {
                _isValid = value;
                BackColor = value ? Color.DarkGray : Color.Red;
            }
        }

        public string Placeholder
        {
            get { return _hint.Text; }
            set
            {
                _hint.Text = value;
                ShowHint();
            }
        }

        public override string Text
        {
            get { return _txt.Text; }
            set { _txt.Text = value; }
        }

        public bool Multiline
        {
            get { return _txt.Multiline; }
            set
            {
                _txt.Multiline = value;
                ShowScrollBar();
            }
        }

        public bool ReadOnly
        {
            get { return _txt.ReadOnly; }
            set
            {
                _txt.ReadOnly = value;
                ApplyColors();
            }
        }

        public int SelectionStart
        {
            get { return _txt.SelectionStart; }
            set { _txt.SelectionStart = value; }
        }

        public int SelectionLength
        {
            get { return _txt.SelectionLength; }
            set { _txt.SelectionLength = value; }
        }

        public bool UseSystemPasswordChar
        {
            get { return _txt.UseSystemPasswordChar; }
            set { _txt.UseSystemPasswordChar = value; }
        }
        #endregion

        /// <summary>
        /// Puts the caret into the box.
        /// </summary>
        public new bool Focus()
        {
            return _txt.Focus();
        }

        private void ApplyColors()
        {
            Color color = (ReadOnly && !DisabledColor.IsEmpty) ? DisabledColor : Color.White;
            _field.BackColor = color;
            _txt.BackColor = color;
            _hint.BackColor = color;
        }

        private void ShowHint()
        {
            _hint.Visible = (_txt.TextLength == 0) && !string.IsNullOrEmpty(_hint.Text);
        }

        /// <summary>
        /// A multiline box shows its scroll bar only while the text is taller than the box.
        /// </summary>
        private void ShowScrollBar()
        {
            bool isTall = _txt.Multiline && TextRenderer.MeasureText(_txt.Text, _txt.Font, new Size(Math.Max(_txt.ClientSize.Width, 1), 0), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl).Height > _txt.ClientSize.Height;
            ScrollBars bars = isTall ? ScrollBars.Vertical : ScrollBars.None;
            if (_txt.ScrollBars != bars)
                _txt.ScrollBars = bars;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ShowScrollBar();
        }

        private void txt_TextChanged(object sender, EventArgs e)
        {
            ShowHint();
            ShowScrollBar();
            OnTextChanged(e);
            MiTextChanged?.Invoke(this, e);
        }
    }
}
