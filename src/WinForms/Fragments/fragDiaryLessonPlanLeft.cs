/*
 * Shows the shared current date as a weekday label, clickable day, month and year buttons, and a
 * month calendar, with the lesson plans for that date listed below. Every date change the user
 * makes is routed through cal.SelectionStart. The calendar's DateChanged handler then writes
 * MessageBoard.CurrentDate, clears the current appointment, refills the controls and raises
 * DateChanged. IsLoading mutes that handler while the code itself moves the calendar to follow a
 * date changed elsewhere. Clicking a row, or reloading with a plan ID that matches, raises
 * LessonPlanChanged with that plan.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;
using Lanvoza.WinForms.Popups;

namespace Lanvoza.WinForms.Fragments {
    public partial class fragDiaryLessonPlanLeft : fragmentPanel {
        public fragDiaryLessonPlanLeft() {
            InitializeComponent();
        }

        public fragDiaryLessonPlanLeft(List<Control> views) : base(views) {
            InitializeComponent();

            // IsLoading is set so the calendar sync inside DateHasChanged does not raise
            // DateChanged while the panel is still being built.
            IsLoading = true;

            Localize();
            DateHasChanged();
            PopulateControls();

            IsLoading = false;
        }

        /// <summary>
        /// The plan last chosen by a row click or by a matching LoadPlans call; LessonPlanDeleted
        /// deletes this one, so one must have been chosen first.
        /// </summary>
        private LessonPlan _plan;

        public event DateChangedDelegate DateChanged;
        public event LessonPlanChangedDelegate LessonPlanChanged;

        /// <summary>
        /// Called when MessageBoard.CurrentDate was changed elsewhere. The IsLoading guard stops
        /// cal_DateChanged from writing the date back and raising DateChanged again.
        /// </summary>
        public void DateHasChanged() {
            IsLoading = true;

            cal.SelectionStart = MessageBoard.CurrentDate;

            IsLoading = false;

            PopulateControls();
        }

        /// <summary>
        /// Rebuilds only when NeedsRefreshing was flagged while the panel was hidden, then clears
        /// the flag.
        /// </summary>
        public override void SwitchingIn() {
            if (NeedsRefreshing) {
                DateHasChanged();
                NeedsRefreshing = false;
            }

            IsLoaded = true;

            btnDummy.Focus();
        }

        public void RefreshDataSet() {
            LoadPlans();
        }

        public void RefreshDataSet(string planID) {
            LoadPlans(planID);
        }

        /// <summary>
        /// Raising LessonPlanChanged with null lets listeners drop the deleted plan before the list
        /// is rebuilt without it.
        /// </summary>
        public void LessonPlanDeleted() {
            _plan.Delete();
            LessonPlanChanged(null);
            LoadPlans();
        }

        #region UI

        private void Localize() {
            btnToday.Text = Localized.Item("DiaryVC.btnToday");
        }

        public void WipePreviousState() {
        }

        private void PopulateControls() {
            DateTime date = MessageBoard.CurrentDate;

            lblDayOfWeek.Text = date.WeekdayNameLong();
            btnDayOfMonth.Text = date.Day.ToString() + date.daySuffix();
            btnMonth.Text = date.MonthNameLong();
            btnYear.Text = date.Year.ToString();

            LoadPlans();
        }

        /// <summary>
        /// Plans for the current date in display order; item_clicked indexes it by row, so rows
        /// must stay in this order.
        /// </summary>
        private List<LessonPlan> _list;

        /// <summary>
        /// Rebuilds the list from scratch for MessageBoard.CurrentDate. With a planID, the matching
        /// row is selected and scrolled into view. If several plans share the ID, the last one
        /// wins; if none match, nothing is selected and no event is raised.
        /// </summary>
        private void LoadPlans(string planID = null) {
            LessonPlan selectedPlan = null;

            _list = LessonPlan.ListOfLessonPlans(MessageBoard.CurrentDate);

            lvu.WipeAll();

            lvu.DataSets.Add(_list);
            lvu.AddHeader(Localized.Item("Lessons"));

            cellPlain item;
            int rowSelect = -1;

            foreach (LessonPlan p in _list) {
                item = new cellPlain();
                item.Text = p.DisplayText;
                // New plans are drawn in grey to set them apart from saved ones.
                if (p.IsNew)
                    item.TextColor = Color.DarkGray;

                lvu.AddCell(item);

                if (planID != null)
                    if (p.ID == planID) {
                        rowSelect = item.Row;
                        selectedPlan = p;
                        _plan = p;
                    }
            }

            if (rowSelect >= 0) {
                lvu.SelectCell(0, rowSelect);
            }

            lvu.ConfigureForDisplay();

            if (planID != null)
                lvu.EnsureVisible();

            // the drawing is sorted out, so we are ready to inform the caller to look at the chosen lessonplan

            if (selectedPlan != null)
                LessonPlanChanged(selectedPlan);
        }

        private void btnToday_Click(object sender, EventArgs e) {
            if (MessageBoard.CurrentDate != DateTime.Today) {
                cal.SelectionStart = DateTime.Today;
            }

            btnDummy.Focus();
        }

        private void btnDay_Click(object sender, EventArgs e) {
            var days = new List<ListItem>(12);
            ListItem li;

            // Items get IDs 1, 2, 3 and so on, and the preselection indexes by CurrentDate.Day -
            // 1. The list must therefore hold at least as many entries as the current day number.
            string[] values = Utils.ListOfDays();
            int count = 0;

            foreach (string s in values) {
                count++;

                li = new ListItem();
                li.ID = count;
                li.Text = s;
                days.Add(li);
            }

            var p = new frmListPicker();
            p.Location = PopupPoint(btnYear, new Point(btnDayOfMonth.Width + 20, -160));
            p.Items = days;
            p.MaxItems = 14;
            p.SelectedItem = days[MessageBoard.CurrentDate.Day - 1];
            p.TextAlign = ContentAlignment.MiddleCenter;
            p.Caption = Localized.Item("DiaryVC.tabDay");

            p.ShowDialog(this);

            if (p.HasNewItem) {
                int day = p.NewItem.ID;
                var daysInMonth = DateTime.DaysInMonth(MessageBoard.CurrentDate.Year, MessageBoard.CurrentDate.Month);

                // Clamps to the month's length. For example, picking 31 while in February 2015
                // gives the 28th.
                if (day > daysInMonth) day = daysInMonth;

                cal.SelectionStart = new DateTime(MessageBoard.CurrentDate.Year, MessageBoard.CurrentDate.Month, day);
            }

            btnDummy.Focus();
        }

        private void btnMonth_Click(object sender, EventArgs e) {
            int pos = MessageBoard.CurrentDate.Month - 1;
            var months = new List<ListItem>(12);
            // Month names come from the months of a fixed year, formatted with "MMMM" in the
            // current culture, so the year value has no effect.
            var firstOfMonth = new DateTime(2000, 1, 1);

            for (int i = 1; i <= 12; i++) {
                var li = new ListItem();
                li.ID = i;
                li.Text = firstOfMonth.ToString("MMMM");
                months.Add(li);
                firstOfMonth = firstOfMonth.AddMonths(1);

            }

            var p = new frmListPicker();
            p.Location = PopupPoint(btnYear, new Point(btnMonth.Width + 20, -170));
            p.Items = months;
            p.MaxItems = 12;
            p.SelectedItem = months[pos];
            p.TextAlign = ContentAlignment.MiddleCenter;
            p.Caption = Localized.Item("DiaryVC.tabMonth");

            p.ShowDialog(this);

            if (p.HasNewItem) {
                var year = MessageBoard.CurrentDate.Year;
                int month = p.NewItem.ID;
                int day = MessageBoard.CurrentDate.Day;

                var daysInMonth = DateTime.DaysInMonth(year, month);

                // Keeps the day valid in the new month. For example, moving from 31 January to
                // April gives 30 April.
                if (day > daysInMonth) day = daysInMonth;

                cal.SelectionStart = new DateTime(year, month, day);
            }

            btnDummy.Focus();
        }

        private void btnYear_Click(object sender, EventArgs e) {
            var years = new List<ListItem>(5);
            ListItem li;

            int year = DateTime.Today.Year;

            // Offers five years, today's year minus two through plus two; index 2 is always
            // today's year, not the shown date's year.
            for (int i = year - 2; i < year + 3; i++) {
                li = new ListItem();
                li.ID = i;
                li.Text = i.ToString();
                years.Add(li);
            }

            var p = new frmListPicker();
            p.Location = PopupPoint(btnYear, new Point(86, -107));
            p.Items = years;
            p.MaxItems = 5;
            p.SelectedItem = years[2];
            p.TextAlign = ContentAlignment.MiddleCenter;
            p.Caption = Localized.Item("Year");

            p.ShowDialog(this);

            if (p.HasNewItem) {
                year = p.NewItem.ID;

                int month = MessageBoard.CurrentDate.Month;
                int day = MessageBoard.CurrentDate.Day;

                var daysInMonth = DateTime.DaysInMonth(year, month);

                // Handles leap days. For example, 29 February 2016 moved to 2015 becomes 28
                // February.
                if (day > daysInMonth) day = daysInMonth;

                cal.SelectionStart = new DateTime(year, month, day);
            }

            btnDummy.Focus();
        }

        private void btnPrev_Click(object sender, EventArgs e) {
            // AddMonths clamps at month end itself, so 31 March goes back to the last day of
            // February.
            cal.SelectionStart = MessageBoard.CurrentDate.AddMonths(-1);

            btnDummy.Focus();
        }

        private void btnNext_Click(object sender, EventArgs e) {
            cal.SelectionStart = MessageBoard.CurrentDate.AddMonths(1);

            btnDummy.Focus();
        }

        private void cal_DateChanged(object sender, DateRangeEventArgs e) {
            // Skipped while the code itself is syncing the calendar, so the shared date is neither
            // rewritten nor announced again.
            if (IsLoading)
                return;

            Lanvoza.Core.MessageBoard.CurrentDate = cal.SelectionStart;
            // Any appointment belonged to the previous date, so it is cleared before listeners
            // hear of the change.
            Lanvoza.Core.MessageBoard.CurrentAppointment = null;

            PopulateControls();

            DateChanged();

            btnDummy.Focus();
        }

        private void item_clicked(int section, int row) {
            // The row number is used directly as the index into _list; the section argument is
            // ignored because the list has one section.
            _plan = _list[row];

            LessonPlanChanged(_plan);
        }

        #endregion

    }
}
