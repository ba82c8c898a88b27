/*
 * Gives edit sheets a shared frame: a top bar with Cancel, the title and Done, and pnl filling the
 * rest for each sheet's own controls. The base constructor builds these controls first, so a
 * derived InitializeComponent can resize and fill them afterwards. On load, the button captions
 * are localized before the sheet's own Load handlers run. Done closes with OK, and Cancel or
 * Escape closes without it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Popups
{
    /// <summary>
    /// Base of the edit sheets: a top bar with Cancel on the left, the title and Done on the right,
    /// and pnl holding the sheet's own controls under it. The controls are built here, before the
    /// derived InitializeComponent adjusts and fills them.
    /// </summary>
    public class frmBaseEdit : miForm
    {
        protected Panel pnlNavBar;
        protected Label lblTitle;
        protected Button btnDone;
        protected Button btnCancel;
        protected Panel pnl;
        private Panel line;

        /// <summary>
        /// Set while the sheet fills its own controls, so their change handlers can stand aside.
        /// </summary>
        protected bool IsLoading { get; set; }
        protected ILocalize Localized { get { return MessageBoard.Localized; } }

        public frmBaseEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The views of the screen that opens the sheet; a modal sheet needs nothing more of them.
        /// </summary>
        public frmBaseEdit(List<Control> views) : this()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            btnCancel.Text = Localized.Item("Cancel");
            btnDone.Text = Localized.Item("Done");
            base.OnLoad(e);
            // the title the sheet's Load set is the window's caption too (Mono shows "Unnamed Window")
            Text = lblTitle.Text;
        }

        protected virtual void btnDone_Click(object sender, EventArgs e)
        {
            // Set before Close so that ShowDialog returns OK to the caller.
            DialogResult = DialogResult.OK;
            Close();
        }

        protected virtual void btnCancel_Click(object sender, EventArgs e)
        {
            // No result is set, so a modal sheet closed here reports Cancel.
            Close();
        }

        /// <summary>
        /// pnl is added before pnlNavBar; this order lets the top-docked bar take its 49 pixels and
        /// pnl fill the rest.
        /// </summary>
        private void InitializeComponent()
        {
            pnlNavBar = new Panel();
            btnCancel = new Button();
            lblTitle = new Label();
            btnDone = new Button();
            line = new Panel();
            pnl = new Panel();
            pnlNavBar.SuspendLayout();
            SuspendLayout();
            // 
            // pnlNavBar
            // 
            pnlNavBar.BackColor = Color.WhiteSmoke;
            pnlNavBar.Controls.Add(btnCancel);
            pnlNavBar.Controls.Add(btnDone);
            pnlNavBar.Controls.Add(lblTitle);
            pnlNavBar.Controls.Add(line);
            pnlNavBar.Dock = DockStyle.Top;
            pnlNavBar.Location = new Point(0, 0);
            pnlNavBar.Name = "pnlNavBar";
            pnlNavBar.Size = new Size(700, 49);
            pnlNavBar.TabIndex = 0;
            // 
            // btnCancel
            // 
            btnCancel.BackColor = Color.White;
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.ForeColor = Color.Black;
            btnCancel.Location = new Point(4, 4);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(80, 40);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "{Cancel}";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // lblTitle
            // 
            lblTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblTitle.Font = new Font("Segoe UI", 12.75F, FontStyle.Bold);
            lblTitle.ForeColor = Color.FromArgb(54, 121, 179);
            lblTitle.Location = new Point(90, 4);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(514, 40);
            lblTitle.TabIndex = 0;
            lblTitle.Text = "{title}";
            lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            lblTitle.UseMnemonic = false;
            // 
            // btnDone
            // 
            btnDone.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnDone.BackColor = Color.DodgerBlue;
            btnDone.FlatStyle = FlatStyle.Flat;
            btnDone.ForeColor = Color.White;
            btnDone.Location = new Point(606, 4);
            btnDone.Name = "btnDone";
            btnDone.Size = new Size(90, 40);
            btnDone.TabIndex = 2;
            btnDone.Text = "{Done}";
            btnDone.UseVisualStyleBackColor = false;
            btnDone.Click += new EventHandler(btnDone_Click);
            // 
            // line
            // 
            line.BackColor = Color.Gray;
            line.Dock = DockStyle.Bottom;
            line.Name = "line";
            line.Size = new Size(700, 1);
            // 
            // pnl
            // 
            pnl.BackColor = Color.White;
            pnl.Dock = DockStyle.Fill;
            pnl.Location = new Point(0, 49);
            pnl.Name = "pnl";
            pnl.Size = new Size(700, 351);
            pnl.TabIndex = 1;
            // 
            // frmBaseEdit
            // 
            AutoScaleDimensions = new SizeF(9F, 21F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(700, 400);
            Controls.Add(pnl);
            Controls.Add(pnlNavBar);
            Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmBaseEdit";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            pnlNavBar.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
