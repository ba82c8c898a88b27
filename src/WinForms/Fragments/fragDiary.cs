using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;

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
        /// <summary>
        /// The DiaryTab shown, or -1 before the screen is first shown.
        /// </summary>
        private int _activeTab;

        public fragDiary(List<Control> views) : base(views)
        {
            InitializeComponent();

            _calendar = new fragWeeklyCalendar();
            _planLeft = new fragDiaryLessonPlanLeft(ParentViews);
            _planRight = new fragDiaryLessonPlanRight(ParentViews);
            _assignmentsLeft = new fragDiaryAssignmentsLeft(ParentViews);
            _assignmentsRight = new fragDiaryAssignmentsRight(ParentViews);

            _planLeft.DateChanged += _planRight.DateHasChanged;
            _planLeft.LessonPlanChanged += _planRight.LessonPlanChanged;
            _planRight.LessonPlanUpdated += _planLeft.RefreshDataSet;
            _planRight.LessonPlanDeleted += _planLeft.LessonPlanDeleted;

            _assignmentsLeft.AssignmentChanged += _assignmentsRight.AssignmentHasChanged;
            _assignmentsRight.TaskUpdated += assignments_TaskUpdated;
            _assignmentsRight.TaskDeleted += _assignmentsLeft.AssignmentDeleted;

            AddPanel(_calendar.pnl, 20);
            AddPanel(_planLeft.pnl, 20);
            AddPanel(_planRight.pnl, 524);
            AddPanel(_assignmentsLeft.pnl, 20);
            AddPanel(_assignmentsRight.pnl, 524);

            _activeTab = -1;
            pnlBooks.Hide();
            Localize();
        }

        public override void SwitchingIn()
        {
            // Checking the button runs opt_TabChanged, which shows the tab.
            if (_activeTab == -1)
                optLessonPlan.Checked = true;
        }

        /// <summary>
        /// After a sync: the right panel first, then the lists whose rows came down.
        /// </summary>
        public void RefreshDataSet(SyncFlags flags)
        {
            _planRight.RefreshDataSet(flags);

            if ((flags & (SyncFlags.LessonPlan | SyncFlags.Timetable)) != 0)
                _planLeft.RefreshDataSet();
            if ((flags & SyncFlags.Assignments) != 0)
                _assignmentsLeft.RefreshDataSet();
        }

        private void Localize()
        {
            optLessonPlan.Text = MessageBoard.School.LessonPlanTerminology;
            optAssignments.Text = MessageBoard.School.AssignmentTerminology;
        }

        /// <summary>
        /// A panel's pnl moves into this screen, under the tab buttons, hidden until its tab shows.
        /// </summary>
        private void AddPanel(Panel panel, int left)
        {
            panel.Visible = false;
            panel.Dock = DockStyle.None;
            panel.Bounds = new Rectangle(left, 60, 480, 578);
            panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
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
            foreach (Panel p in TabPanels(_activeTab))
                p.Visible = false;

            _activeTab = tab;

            foreach (Panel p in TabPanels(_activeTab))
                p.Visible = true;
        }

        private void assignments_TaskUpdated(string ID, bool isNew)
        {
            _assignmentsLeft.RefreshDataSet(ID);
        }

        private void opt_TabChanged(object sender, EventArgs e)
        {
            // The button being unchecked raises this too.
            if (!((RadioButton)sender).Checked)
                return;

            if (sender == optCalendar)
                ShowTab(DiaryTab.Calendar);
            else if (sender == optLessonPlan)
                ShowTab(DiaryTab.LessonPlan);
            else
                ShowTab(DiaryTab.Assignments);
        }

        #region Designer support

        private IContainer components;
        private RadioButton optCalendar;
        private RadioButton optLessonPlan;
        private RadioButton optAssignments;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            optCalendar = new RadioButton();
            optLessonPlan = new RadioButton();
            optAssignments = new RadioButton();
            pnl.SuspendLayout();
            SuspendLayout();
            // 
            // pnl
            // 
            pnl.Controls.Add(optCalendar);
            pnl.Controls.Add(optLessonPlan);
            pnl.Controls.Add(optAssignments);
            // 
            // optCalendar
            // 
            optCalendar.Appearance = Appearance.Button;
            optCalendar.BackColor = Color.LightGray;
            optCalendar.FlatAppearance.CheckedBackColor = Color.LightSteelBlue;
            optCalendar.FlatStyle = FlatStyle.Flat;
            optCalendar.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            optCalendar.Location = new Point(20, 10);
            optCalendar.Name = "optCalendar";
            optCalendar.Size = new Size(145, 44);
            optCalendar.TabIndex = 1;
            optCalendar.TabStop = false;
            optCalendar.Text = "Calendar";
            optCalendar.TextAlign = ContentAlignment.MiddleCenter;
            optCalendar.UseVisualStyleBackColor = false;
            optCalendar.CheckedChanged += new EventHandler(opt_TabChanged);
            // 
            // optLessonPlan
            // 
            optLessonPlan.Appearance = Appearance.Button;
            optLessonPlan.BackColor = Color.LightGray;
            optLessonPlan.FlatAppearance.CheckedBackColor = Color.LightSteelBlue;
            optLessonPlan.FlatStyle = FlatStyle.Flat;
            optLessonPlan.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            optLessonPlan.Location = new Point(164, 10);
            optLessonPlan.Name = "optLessonPlan";
            optLessonPlan.Size = new Size(145, 44);
            optLessonPlan.TabIndex = 2;
            optLessonPlan.TabStop = false;
            optLessonPlan.Text = "{Lesson plans}";
            optLessonPlan.TextAlign = ContentAlignment.MiddleCenter;
            optLessonPlan.UseVisualStyleBackColor = false;
            optLessonPlan.CheckedChanged += new EventHandler(opt_TabChanged);
            // 
            // optAssignments
            // 
            optAssignments.Appearance = Appearance.Button;
            optAssignments.BackColor = Color.LightGray;
            optAssignments.FlatAppearance.CheckedBackColor = Color.LightSteelBlue;
            optAssignments.FlatStyle = FlatStyle.Flat;
            optAssignments.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            optAssignments.Location = new Point(308, 10);
            optAssignments.Name = "optAssignments";
            optAssignments.Size = new Size(145, 44);
            optAssignments.TabIndex = 3;
            optAssignments.TabStop = false;
            optAssignments.Text = "{Assignments}";
            optAssignments.TextAlign = ContentAlignment.MiddleCenter;
            optAssignments.UseVisualStyleBackColor = false;
            optAssignments.CheckedChanged += new EventHandler(opt_TabChanged);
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
