using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;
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
        private fragmentMaster[] _screens;
        private miSwitchButton[] _buttons;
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
            // each button's Index is its screen's
            _screens = new fragmentMaster[2] { _diary, _students };
            _buttons = new miSwitchButton[2] { chkDiary, chkStudents };
            foreach (fragmentMaster screen in _screens)
                pnlContent.Controls.Add(screen.pnl);

            Localize();
        }

        private void frm_Load(object sender, EventArgs e)
        {
            // Checking the button runs chk_ScreenChanged, which shows the Diary screen.
            chkDiary.Checked = true;

            PerformSyncData();
            tmrSync.Start();
        }

        private void Localize()
        {
            Text = String.Format("Lanvoza - {0}", MessageBoard.CurrentTeacher.FullName);
            chkStudents.Text = Localized.Item("Students");
            btnMessage.Text = Localized.Item("Message");
        }

        #region sync

        /// <summary>
        /// The exporters, by the table their rows go up as.
        /// </summary>
        private static readonly KeyValuePair<string, Func<List<IExportData>>>[] Exporters =
        {
            Exporter("tblStaff", Staff.AllDataForUpload),
            Exporter("tblStudentNotes", StudentNotes.AllDataForUpload),
            Exporter("tblLessonPlan", LessonPlan.AllDataForUpload),
            Exporter("tblHomework", Homework.AllDataForUpload),
            Exporter("tblAssignment", Assignment.AllDataForUpload),
            Exporter("tblAppointment", Appointment.AllDataForUpload),
            Exporter("tblNotebook", Notebook.AllDataForUpload),
            Exporter("tblCalendarType", CalendarType.AllDataForUpload),
            Exporter("tblBehaviour", Behaviour.AllDataForUpload),
            Exporter("tblBehaviourComments", BehaviourComments.AllDataForUpload),
            Exporter("tblAnnouncement", Announcement.AllDataForUpload),
            Exporter("tblNote", Note.AllDataForUpload),
            Exporter("tblRollAttendance", RollAttendance.AllDataForUpload),
            Exporter("tblRollAttendee", RollAttendee.AllDataForUpload)
        };

        private static KeyValuePair<string, Func<List<IExportData>>> Exporter(string tableName, Func<List<IExportData>> allDataForUpload)
        {
            return new KeyValuePair<string, Func<List<IExportData>>>(tableName, allDataForUpload);
        }

        private bool _isSyncing;
        private bool _isSyncPending;
        // what came down in syncs that refreshed no screen, handed on at the next that does
        private SyncFlags _unshownFlags;

        public void PerformSyncData()
        {
            PerformSyncData(true);
        }

        /// <summary>
        /// Sends the rows not yet in sync (action SYNC) and imports the answer: a results row marks
        /// each sent row synced, the school's rows changed since the last sync come down; then the
        /// queued files are downloaded. refreshViews hands the flags of both to the screens, for
        /// callers that do not redraw themselves. A call during a sync runs once that sync is over.
        /// </summary>
        public async void PerformSyncData(bool refreshViews)
        {
            if (_isSyncing)
            {
                _isSyncPending = true;
                return;
            }
            _isSyncing = true;

            var tables = new Dictionary<string, List<Dictionary<string, object>>>();
            foreach (KeyValuePair<string, Func<List<IExportData>>> exporter in Exporters)
            {
                var rows = new List<Dictionary<string, object>>();
                foreach (IExportData item in exporter.Value())
                    rows.Add(item.JSONRow());
                if (rows.Count > 0)
                    tables.Add(exporter.Key, rows);
            }

            UserLogin user = MessageBoard.CurrentUser;
            var content = new Dictionary<string, object>(4)
            {
                { "userKey", user.UserKey },
                { "passwordHash", user.Password },
                { "lastSync", user.LastSyncDate.IsSomething() ? user.LastSyncDate.formatAnsiDateTime() : "" },
                { "tables", tables }
            };
            var parameters = new List<KeyValuePair<string, string>>(2)
            {
                new KeyValuePair<string, string>("action", "SYNC"),
                new KeyValuePair<string, string>("content", JsonConvert.SerializeObject(content))
            };

            // the rows are imported off the UI thread; the screens are refreshed back on it
            SyncFlags flags = await new WebService(MessageBoard.Settings.LastSchoolIdentifier).Execute(parameters, null, true);
            if (flags != SyncFlags.Failed && flags != SyncFlags.WrongUserType)
            {
                _unshownFlags |= flags | await FileTransferItem.DownloadQueued();
                if (refreshViews)
                {
                    RefreshViews(_unshownFlags);
                    _unshownFlags = SyncFlags.None;
                }
            }

            _isSyncing = false;
            if (_isSyncPending)
            {
                _isSyncPending = false;
                PerformSyncData(refreshViews);
            }
        }

        /// <summary>
        /// The sync in the background, held off while a dialog is open.
        /// </summary>
        private void tmrSync_Tick(object sender, EventArgs e)
        {
            if (SyncingActive)
                PerformSyncData();
        }

        private void RefreshViews(SyncFlags flags)
        {
            _diary.RefreshDataSet(flags);
            _students.RefreshDataSet(flags);
        }

        #endregion

        #region buttons

        private void chk_ScreenChanged(object sender, EventArgs e)
        {
            miSwitchButton chooser = (miSwitchButton)sender;
            // Unchecking the other buttons raises this too.
            if (!chooser.Checked)
                return;

            Common.SwitchTo(_buttons, chooser);

            // The screen left is hidden first, so it switches out before the new one switches in.
            if (_activeScreen != null)
                _activeScreen.pnl.Visible = false;
            _activeScreen = _screens[chooser.Index];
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
            frm.Text = button.Text;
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
                // Mono's shell execute does not hand a link or document to the desktop's opener
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    Process.Start("xdg-open", "\"" + url + "\"");
                else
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
