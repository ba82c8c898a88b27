/*
 * Lists the dated notes of one student and returns the ID of the note the user clicks. The list is
 * filled on load from StudentNotes.listOfDatesForStudent. A click stores that note's ID in
 * CommentID and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Lanvoza.WinForms.Controls;
using Lanvoza.Core;

namespace Lanvoza.WinForms.Popups
{
    public partial class frmCommentsList : frmBasePopup
    {
        #region Constructors

        public frmCommentsList()
        {
            InitializeComponent();
        }

        #endregion

        #region Form Events

        private void frm_Load(object sender, EventArgs e)
        {
            Text = Localized.Item("StudentNotesPopupVC.title");
            LoadList();
        }

        private void frm_Closing(object sender, FormClosingEventArgs e)
        {
            SystemSettings.SaveBounds(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Must be set before the form loads, because frm_Load reads it to fill the list.
        /// </summary>
        public int    StudentID { private get; set; }
        public string CommentID { get; private set; }

        #endregion

        #region Private Helpers

        private void LoadList()
        {
            _list = StudentNotes.listOfDatesForStudent(StudentID);
            lvu.DataSets.Add(_list);
            // With no notes, no cells are added and ConfigureForDisplay is skipped.
            if (_list.Count > 0)
            {
                cellStudentNote cell;
                foreach(StudentNotes item in _list)
                {
                    cell = new cellStudentNote();
                    cell.Comment = item;
                    lvu.AddCell(cell);
                }
                lvu.ConfigureForDisplay();                
            }
        }

        private List<StudentNotes> _list;

        #endregion

        #region Control Events

        /// <summary>
        /// The row indexes _list directly because cells were added in the same order as the list.
        /// </summary>
        private void item_clicked(int section, int row)
        {
            CommentID        = _list[row].ID;
            DialogResult     = DialogResult.OK;
            Close();
        }

        #endregion
    }
}
