using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvoza.WinForms.Fragments
{
    /// <summary>
    /// Base of a side panel (460 to 480 wide). pnl fills the form and starts hidden; each change in
    /// its visibility calls SwitchingIn or SwitchingOut. btnDummy sits off screen inside pnl and
    /// takes the focus that no visible control should keep.
    /// </summary>
    public class fragmentPanel : fragmentBase
    {
        public Panel pnl;
        protected Button btnDummy;

        /// <summary>
        /// Set while the panel fills its own controls, so their change handlers can stand aside.
        /// </summary>
        protected bool IsLoading { get; set; }
        public bool IsLoaded { get; set; }
        /// <summary>
        /// Set by the host when the panel's data changed while it was hidden.
        /// </summary>
        public bool NeedsRefreshing { get; set; }

        public fragmentPanel() : base()
        {
            InitializeComponent();
        }

        public fragmentPanel(List<Control> views) : base(views)
        {
            InitializeComponent();
        }

        public virtual void SwitchingIn()
        {
        }

        public virtual void SwitchingOut()
        {
        }

        private void pnl_VisibleChanged(object sender, EventArgs e)
        {
            if (pnl.Visible)
                SwitchingIn();
            else
                SwitchingOut();
        }

        private void InitializeComponent()
        {
            pnl = new Panel();
            btnDummy = new Button();
            pnl.SuspendLayout();
            SuspendLayout();
            // 
            // pnl
            // 
            pnl.BackColor = Color.White;
            pnl.Controls.Add(btnDummy);
            pnl.Dock = DockStyle.Fill;
            pnl.Location = new Point(0, 0);
            pnl.Name = "pnl";
            pnl.Size = new Size(480, 628);
            pnl.TabIndex = 0;
            pnl.Visible = false;
            pnl.VisibleChanged += new EventHandler(pnl_VisibleChanged);
            // 
            // btnDummy
            // 
            btnDummy.Location = new Point(-65, 0);
            btnDummy.Name = "btnDummy";
            btnDummy.Size = new Size(50, 35);
            btnDummy.TabIndex = 99;
            btnDummy.TabStop = false;
            btnDummy.UseVisualStyleBackColor = true;
            // 
            // fragmentPanel
            // 
            ClientSize = new Size(480, 628);
            Controls.Add(pnl);
            Name = "fragmentPanel";
            pnl.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
