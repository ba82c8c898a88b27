using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Popups
{
    /// <summary>
    /// Edit sheet of a behaviour award: its comment (typed, or taken from the school's behaviour
    /// comments) and its icon (one of the school's behaviour icons). Behaviour is changed in
    /// place; the caller saves it on OK.
    /// </summary>
    public partial class frmBehaviourEdit : frmBaseEdit
    {
        private const int ICON_SIZE = 32;

        public Behaviour Behaviour { get; set; }

        public frmBehaviourEdit()
        {
            InitializeComponent();
        }

        private void frm_Load(object sender, EventArgs e)
        {
            lblTitle.Text = MessageBoard.School.AwardsTerminology;

            Localize();

            PopulateControls();

            EnableDoneButton();
        }

        private void frm_Closing(object sender, FormClosingEventArgs e)
        {
            SystemSettings.SaveBounds(this);
        }

        private void Localize()
        {
            txtComment.Placeholder = Localized.Item("StudentsVC.Comments");
            lblIcon.Text = Localized.Item("Icon");
        }

        private void PopulateControls()
        {
            IsLoading = true;

            txtComment.Text = Behaviour.Comment;

            var comments = new List<ListItem>();
            new ListManager().FillKeyList(comments, "select ID, Comment from tblBehaviourComments where coalesce(IsDeleted,0) = 0 and coalesce(IsDisabled,0) = 0 order by OrderNo");
            lstComments.DisplayMember = "Text";
            lstComments.Items.AddRange(comments.ToArray());

            var icons = new List<ListItem>();
            new ListManager().FillKeyList(icons, "select ID, IconName from tblBehaviourIcon where coalesce(IsDeleted,0) = 0 and coalesce(IsDisabled,0) = 0 order by OrderNo");
            foreach (ListItem icon in icons)
            {
                AddIconButton(icon.Text);
            }

            IsLoading = false;
        }

        /// <summary>
        /// One toggle per icon: its picture once downloaded into the cache, else its name.
        /// </summary>
        private void AddIconButton(string iconName)
        {
            var opt = new RadioButton();
            opt.Appearance = Appearance.Button;
            opt.FlatStyle = FlatStyle.Flat;
            opt.AutoSize = true;
            opt.MinimumSize = new Size(ICON_SIZE + 8, ICON_SIZE + 8);
            opt.TextAlign = ContentAlignment.MiddleCenter;
            opt.Tag = iconName;

            opt.Image = MiControls.LoadPicture(MessageBoard.FileManager.UserCachePath() + iconName, ICON_SIZE, ICON_SIZE);
            if (opt.Image == null)
                opt.Text = iconName;

            opt.Checked = (iconName == Behaviour.IconName);
            opt.CheckedChanged += new EventHandler(icon_CheckedChanged);
            pnlIcons.Controls.Add(opt);
        }

        private void icon_CheckedChanged(object sender, EventArgs e)
        {
            var opt = (RadioButton)sender;
            if (IsLoading || !opt.Checked)
                return;

            Behaviour.IconName = (string)opt.Tag;
            EnableDoneButton();
        }

        /// <summary>
        /// A school comment picked from the list becomes the award's comment, which may be edited.
        /// </summary>
        private void lstComments_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsLoading || lstComments.SelectedItem == null)
                return;

            txtComment.Text = ((ListItem)lstComments.SelectedItem).Text;
        }

        private void txt_TextChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                // 'PopulateControls'!
                return;
            }

            Behaviour.Comment = txtComment.Text.Trim();
            txtComment.IsValid = (Behaviour.Comment.Length != 0);
            EnableDoneButton();
        }

        /// <summary>
        /// Enable the Done-button if all is OK
        /// </summary>
        private void EnableDoneButton()
        {
            btnDone.Enabled = Behaviour.IsComplete();
        }
    }
}
