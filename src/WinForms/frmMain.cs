using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Fragments;
using Lanvoza.WinForms.Popups;

namespace Lanvoza.WinForms
{
    /// <summary>
    /// The main window (Common.MainForm): a bar of buttons over the screens. Each screen's pnl is
    /// put into pnlContent, and the screen shown is the one whose pnl is visible.
    /// </summary>
    public partial class frmMain : Form
    {
        private List<Control> _views;
        private fragDiary _diary;
        private fragStudents _students;
        private fragmentMaster _activeScreen;

        /// <summary>
        /// Set off while a dialog is open, so that no sync runs behind it.
        /// </summary>
        public bool SyncingActive { get; set; }

        public frmMain()
        {
            InitializeComponent();

            Common.MainForm = this;
            SyncingActive = true;

            // the screens and their dialogs are placed over this window
            _views = new List<Control>(1);
            _views.Add(this);

            _diary = new fragDiary(_views);
            _students = new fragStudents(_views);
            pnlContent.Controls.Add(_diary.pnl);
            pnlContent.Controls.Add(_students.pnl);

            Localize();
        }

        private void frm_Load(object sender, EventArgs e)
        {
            // Checking the button runs opt_ScreenChanged, which shows the Diary screen.
            optDiary.Checked = true;
        }

        private void Localize()
        {
            Text = String.Format("Lanvoza - {0}", MessageBoard.CurrentTeacher.FullName);
            optStudents.Text = Localized.Item("Students");
            btnMessage.Text = Localized.Item("Message");
        }

        #region sync

        public void PerformSyncData()
        {
            PerformSyncData(true);
        }

        /// <summary>
        /// Runs the sync with the school's server; refreshViews hands its flags to the screens,
        /// for callers that do not redraw themselves. (The sync engine is issue 5.)
        /// </summary>
        public void PerformSyncData(bool refreshViews)
        {
        }

        private void RefreshViews(SyncFlags flags)
        {
            _diary.RefreshDataSet(flags);
            _students.RefreshDataSet(flags);
        }

        #endregion

        #region buttons

        private void opt_ScreenChanged(object sender, EventArgs e)
        {
            // The button being unchecked raises this too.
            if (!((RadioButton)sender).Checked)
                return;

            // The screen left is hidden first, so it switches out before the new one switches in.
            if (_activeScreen != null)
                _activeScreen.pnl.Visible = false;

            if (sender == optDiary)
                _activeScreen = _diary;
            else
                _activeScreen = _students;

            _activeScreen.pnl.Visible = true;
        }

        private void btnInfo_Click(object sender, EventArgs e)
        {
            ShowInfoList(WebType.Info, btnInfo);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowInfoList(WebType.Help, btnHelp);
        }

        /// <summary>
        /// The list opens to the left of the button's bottom right corner; the item picked is
        /// opened by the system: a link, or a document from its downloaded file.
        /// </summary>
        private void ShowInfoList(WebType infoType, Control button)
        {
            var frm = new frmInfoList();
            frm.InfoType = infoType;
            frm.AnchorPoint = button.PointToScreen(new Point(button.Width, button.Height));

            SyncingActive = false;
            frm.ShowDialog(this);
            SyncingActive = true;

            if (frm.DialogResult != DialogResult.OK)
                return;

            InfoContent contentType;
            string url;
            if (infoType == WebType.Info)
            {
                var item = new InfoList();
                item.LoadData(frm.ID);
                contentType = item.ContentType;
                url = item.URL;
                if (contentType == InfoContent.Document)
                    url = MessageBoard.FileManager.InfoPath() + url;
            }
            else
            {
                var item = new HelpList();
                item.LoadData(frm.ID);
                contentType = item.ContentType;
                url = item.URL;
                if (contentType == InfoContent.Document)
                    url = MessageBoard.FileManager.HelpPath() + url;
            }

            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                var f = new frmMessageBox();
                f.Show(String.Format("{0} cannot be opened here: {1}", frm.Title, ex.Message), frm.Title, new Size(350, 117));
            }
        }

        /// <summary>
        /// A new message to others, saved for the next upload.
        /// </summary>
        private void btnMessage_Click(object sender, EventArgs e)
        {
            var note = new Note();
            note.LoadNew();

            var frm = new frmMessageToOthers(_views);
            frm.Name = "frmMessageToOthers";
            frm.Title = Localized.Item("Message");
            frm.Note = note;
            frm.Bounds = SystemSettings.Bounds(frm, this);

            SyncingActive = false;
            frm.ShowDialog();
            if (frm.DialogResult == DialogResult.OK)
            {
                note.SaveData();
                PerformSyncData(false);
            }
            SyncingActive = true;
        }

        #endregion
    }
}
