using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;

namespace Lanvoza.WinForms.Popups
{
    /// <summary>
    /// A small list of choices, one button a row. Picking a row closes the picker with NewItem
    /// set; closing it otherwise leaves HasNewItem false.
    /// </summary>
    public partial class frmListPicker : frmBasePopup
    {
        private const int ROW_HEIGHT = 32;

        public List<ListItem> Items { get; set; }
        /// <summary>
        /// Rows shown before the list scrolls.
        /// </summary>
        public int MaxItems { get; set; }
        public ListItem SelectedItem { get; set; }
        public ContentAlignment TextAlign { get; set; }
        public string Caption { get; set; }

        public ListItem NewItem { get; private set; }
        public bool HasNewItem { get { return NewItem != null; } }

        public frmListPicker()
        {
            InitializeComponent();
        }

        private void frm_Load(object sender, EventArgs e)
        {
            Text = Caption;

            LoadList();
        }

        private void LoadList()
        {
            Button selected = null;
            int top = 0;

            foreach (ListItem item in Items)
            {
                var btn = new Button();
                btn.FlatStyle = FlatStyle.Flat;
                btn.FlatAppearance.BorderSize = 0;
                btn.BackColor = (item == SelectedItem) ? Color.LightSteelBlue : Color.WhiteSmoke;
                btn.Location = new Point(0, top);
                btn.Size = new Size(pnl.ClientSize.Width, ROW_HEIGHT);
                btn.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                btn.Tag = item;
                btn.Text = item.Text;
                btn.TextAlign = TextAlign;
                btn.Click += new EventHandler(item_Click);
                pnl.Controls.Add(btn);

                if (item == SelectedItem)
                    selected = btn;
                top += ROW_HEIGHT;
            }

            // The picker grows to MaxItems rows, and scrolls beyond them (with room for the bar).
            int rows = Math.Min(Items.Count, MaxItems);
            int width = pnl.ClientSize.Width + ((Items.Count > MaxItems) ? SystemInformation.VerticalScrollBarWidth : 0);
            ClientSize = new Size(width, rows * ROW_HEIGHT);

            if (selected != null)
                pnl.ScrollControlIntoView(selected);
        }

        private void item_Click(object sender, EventArgs e)
        {
            NewItem = (ListItem)((Button)sender).Tag;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
