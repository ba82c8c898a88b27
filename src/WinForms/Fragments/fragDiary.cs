/*
 * Builds the Diary screen out of five panel forms: each panel's pnl is moved into this screen's
 * pnl, and three switch buttons choose which tab's panels are visible. The constructor wires each
 * left list to its right editor, so a pick on the left loads the right panel and a save or delete
 * on the right reaches the left list again. The first SwitchingIn checks the lesson plan button,
 * whose CheckedChanged handler calls ShowTab. RefreshDataSet lets a sync reload only the lists
 * whose data came down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Fragments
{
    /// <summary>
    /// The Diary screen: the tabs of DiaryTab that have panels (Calendar, lesson plans,
    /// assignments), each tab a left and a right panel joined by their events.
    /// </summary>
    public class fragDiary : fragmentMaster
    {
        private fragWeeklyCalendar _calendar;
        private fragDiaryLessonPlanLeft _planLeft;
        private fragDiaryLessonPlanRight _planRight;
        private fragDiaryAssignmentsLeft _assignmentsLeft;
        private fragDiaryAssignmentsRight _assignmentsRight;
        private miSwitchButton[] _tabs;
        /// <summary>
        /// The DiaryTab shown, or -1 before the screen is first shown.
        /// </summary>
        private int _activeTab;

        public fragDiary(List<Control> views) : base(views)
        {
            // This runs first because the tab button fields it creates are read further down, and
            // Localize later replaces their placeholder texts.
            InitializeComponent();

            _calendar = new fragWeeklyCalendar();
            _planLeft = new fragDiaryLessonPlanLeft(ParentViews);
            _planRight = new fragDiaryLessonPlanRight(ParentViews);
            _assignmentsLeft = new fragDiaryAssignmentsLeft(ParentViews);
            _assignmentsRight = new fragDiaryAssignmentsRight(ParentViews);

            // A date or plan picked on the left drives the right panel; an update on the right
            // reloads the left list, and a delete there is passed back to it.
            _planLeft.DateChanged += _planRight.DateHasChanged;
            _planLeft.LessonPlanChanged += _planRight.LessonPlanChanged;
            _planRight.LessonPlanUpdated += _planLeft.RefreshDataSet;
            _planRight.LessonPlanDeleted += _planLeft.LessonPlanDeleted;

            _assignmentsLeft.AssignmentChanged += _assignmentsRight.AssignmentHasChanged;
            _assignmentsRight.TaskUpdated += assignments_TaskUpdated;
            // The left list keeps the last clicked assignment, so a delete on the right acts
            // there: it deletes that assignment, announces null to the right panel and reloads the
            // list.
            _assignmentsRight.TaskDeleted += _assignmentsLeft.AssignmentDeleted;

            // The lists take the screen's height. The right panels keep the height they were
            // drawn for: under Mono a resize leaves their hidden anchored controls where they were.
            AddPanel(_calendar.pnl, 20, 578);
            AddPanel(_planLeft.pnl, 20, 578);
            AddPanel(_planRight.pnl, 524, _planRight.pnl.Height);
            AddPanel(_assignmentsLeft.pnl, 20, 578);
            AddPanel(_assignmentsRight.pnl, 524, _assignmentsRight.pnl.Height);
            // nothing is shown until an assignment is picked
            _assignmentsRight.AssignmentHasChanged(null);

            _tabs = new miSwitchButton[3] { chkCalendar, chkLessonPlan, chkAssignments };
            // With -1, only the first SwitchingIn checks a button; later returns keep the tab that
            // was last shown.
            _activeTab = -1;
            pnlBooks.Hide();
            Localize();
        }

        public override void SwitchingIn()
        {
            // Checking the button runs chk_TabChanged, which shows the tab.
            if (_activeTab == -1)
                chkLessonPlan.Checked = true;
        }

        /// <summary>
        /// After a sync: the right panel first, then the lists whose rows came down.
        /// </summary>
        public void RefreshDataSet(SyncFlags flags)
        {
            _planRight.RefreshDataSet(flags);

            // A sync with only Timetable set, for example, reloads the plan list but leaves the
            // assignments list alone.
            if ((flags & (SyncFlags.LessonPlan | SyncFlags.Timetable)) != 0)
                _planLeft.RefreshDataSet();
            if ((flags & SyncFlags.Assignments) != 0)
                _assignmentsLeft.RefreshDataSet();
        }

        private void Localize()
        {
            chkLessonPlan.Text = MessageBoard.School.LessonPlanTerminology;
            chkAssignments.Text = MessageBoard.School.AssignmentTerminology;
        }

        /// <summary>
        /// A panel's pnl moves into this screen, under the tab buttons, hidden until its tab shows.
        /// </summary>
        private void AddPanel(Panel panel, int left, int height)
        {
            panel.Visible = false;
            panel.Dock = DockStyle.None;
            // A top of 60 puts the panel under the buttons, which end at 10 + 44 = 54; a left
            // panel placed at 20 ends at 500, and the right one starts at 524.
            panel.Bounds = new Rectangle(left, 60, 480, height);
            pnl.Controls.Add(panel);
        }

        private Panel[] TabPanels(int tab)
        {
            switch (tab)
            {
                case DiaryTab.Calendar:
                    return new Panel[] { _calendar.pnl };
                case DiaryTab.LessonPlan:
                    return new Panel[] { _planLeft.pnl, _planRight.pnl };
                case DiaryTab.Assignments:
                    return new Panel[] { _assignmentsLeft.pnl, _assignmentsRight.pnl };
                default:
                    return new Panel[0];
            }
        }

        /// <summary>
        /// The tab left is hidden first, so its panels switch out before the new ones switch in.
        /// </summary>
        private void ShowTab(int tab)
        {
            // On the first call _activeTab is -1, so TabPanels returns an empty array and nothing
            // is hidden.
            foreach (Panel p in TabPanels(_activeTab))
                p.Visible = false;

            _activeTab = tab;

            foreach (Panel p in TabPanels(_activeTab))
                p.Visible = true;
        }

        private void assignments_TaskUpdated(string ID, bool isNew)
        {
            // isNew is not used here: the list reloads, selects the row with this ID and announces
            // that assignment back to the right panel.
            _assignmentsLeft.RefreshDataSet(ID);
        }

        /// <summary>
        /// Each tab button's Index is its DiaryTab.
        /// </summary>
        private void chk_TabChanged(object sender, EventArgs e)
        {
            miSwitchButton chooser = (miSwitchButton)sender;
            // Unchecking the other buttons raises this too.
            if (!chooser.Checked)
                return;

            Common.SwitchTo(_tabs, chooser);
            ShowTab(chooser.Index);
        }

        #region Designer support

        private IContainer components;
        private miSwitchButton chkCalendar;
        private miSwitchButton chkLessonPlan;
        private miSwitchButton chkAssignments;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each button is 145 wide and the next starts 144 to its right (20, 164, 308), so
        /// neighbouring borders overlap by one pixel.
        /// </summary>
        private void InitializeComponent()
        {
            chkCalendar = new miSwitchButton();
            chkLessonPlan = new miSwitchButton();
            chkAssignments = new miSwitchButton();
            pnl.SuspendLayout();
            SuspendLayout();
            // 
            // pnl
            // 
            pnl.Controls.Add(chkCalendar);
            pnl.Controls.Add(chkLessonPlan);
            pnl.Controls.Add(chkAssignments);
            // 
            // chkCalendar
            // 
            chkCalendar.Appearance = Appearance.Button;
            chkCalendar.BackColor = Color.LightGray;
            chkCalendar.FlatStyle = FlatStyle.Flat;
            chkCalendar.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            chkCalendar.Index = DiaryTab.Calendar;
            chkCalendar.Location = new Point(20, 10);
            chkCalendar.Name = "chkCalendar";
            chkCalendar.Size = new Size(145, 44);
            chkCalendar.TabIndex = 1;
            chkCalendar.TabStop = false;
            chkCalendar.Text = "Calendar";
            chkCalendar.TextAlign = ContentAlignment.MiddleCenter;
            chkCalendar.UseVisualStyleBackColor = false;
            chkCalendar.CheckedChanged += new EventHandler(chk_TabChanged);
            // 
            // chkLessonPlan
            // 
            chkLessonPlan.Appearance = Appearance.Button;
            chkLessonPlan.BackColor = Color.LightGray;
            chkLessonPlan.FlatStyle = FlatStyle.Flat;
            chkLessonPlan.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            chkLessonPlan.Index = DiaryTab.LessonPlan;
            chkLessonPlan.Location = new Point(164, 10);
            chkLessonPlan.Name = "chkLessonPlan";
            chkLessonPlan.Size = new Size(145, 44);
            chkLessonPlan.TabIndex = 2;
            chkLessonPlan.TabStop = false;
            chkLessonPlan.Text = "{Lesson plans}";
            chkLessonPlan.TextAlign = ContentAlignment.MiddleCenter;
            chkLessonPlan.UseVisualStyleBackColor = false;
            chkLessonPlan.CheckedChanged += new EventHandler(chk_TabChanged);
            // 
            // chkAssignments
            // 
            chkAssignments.Appearance = Appearance.Button;
            chkAssignments.BackColor = Color.LightGray;
            chkAssignments.FlatStyle = FlatStyle.Flat;
            chkAssignments.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            chkAssignments.Index = DiaryTab.Assignments;
            chkAssignments.Location = new Point(308, 10);
            chkAssignments.Name = "chkAssignments";
            chkAssignments.Size = new Size(145, 44);
            chkAssignments.TabIndex = 3;
            chkAssignments.TabStop = false;
            chkAssignments.Text = "{Assignments}";
            chkAssignments.TextAlign = ContentAlignment.MiddleCenter;
            chkAssignments.UseVisualStyleBackColor = false;
            chkAssignments.CheckedChanged += new EventHandler(chk_TabChanged);
            // 
            // fragDiary
            // 
            AutoScaleDimensions = new SizeF(9F, 21F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1024, 648);
            Name = "fragDiary";
            pnl.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
