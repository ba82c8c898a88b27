using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Fragments {
    /// <summary>
    /// The teacher's assignments, one section per due date. A click announces the assignment
    /// through AssignmentChanged; adding and editing are done by fragDiaryAssignmentsRight.
    /// </summary>
    public partial class fragDiaryAssignmentsLeft : fragmentPanel {
        public fragDiaryAssignmentsLeft() {
            InitializeComponent();
        }

        public fragDiaryAssignmentsLeft(List<Control> views) : base(views) {
            InitializeComponent();

            LoadAssignments();
        }

        private Assignment _assignment;
        private List<GroupAssignments> _list;

        public event AssignmentChangedDelegate AssignmentChanged;

        public override void SwitchingIn() {
            if (NeedsRefreshing) {
                LoadAssignments();
                NeedsRefreshing = false;
            }

            IsLoaded = true;

            btnDummy.Focus();
        }

        public void RefreshDataSet() {
            LoadAssignments();
        }

        /// <summary>
        /// Reloads the list and selects and announces the assignment with this ID.
        /// </summary>
        public void RefreshDataSet(string assignmentID) {
            LoadAssignments(assignmentID);
        }

        public void AssignmentDeleted() {
            _assignment.Delete();
            _assignment = null;
            AssignmentChanged(null);
            LoadAssignments();
        }

        #region UI

        private void LoadAssignments(string assignmentID = null) {
            Assignment selectedAssignment = null;
            int sectionSelect = -1;
            int rowSelect = -1;

            _list = Assignment.DueAssignments();

            lvu.WipeAll();

            cellPlain item;

            // One dataset per header, so section N of the list is group N of _list.
            for (int section = 0; section < _list.Count; section++) {
                GroupAssignments grp = _list[section];
                lvu.DataSets.Add(grp.Items);
                lvu.AddHeader(grp.Key);

                foreach (Assignment a in grp.Items) {
                    item = new cellPlain();
                    item.Text = String.Format("{0} - {1}", a.SubjectName, a.Task);

                    lvu.AddCell(item);

                    if (assignmentID != null)
                        if (a.ID == assignmentID) {
                            sectionSelect = section;
                            rowSelect = item.Row;
                            selectedAssignment = a;
                        }
                }
            }

            if (rowSelect >= 0) {
                lvu.SelectCell(sectionSelect, rowSelect);
            }

            lvu.ConfigureForDisplay();

            if (assignmentID != null)
                lvu.EnsureVisible();

            // Announced once the list is drawn, and kept for a later delete.
            if (selectedAssignment != null) {
                _assignment = selectedAssignment;
                AssignmentChanged(selectedAssignment);
            }
        }

        private void item_clicked(int section, int row) {
            _assignment = _list[section].Items[row];

            AssignmentChanged(_assignment);
        }

        #endregion

    }
}
