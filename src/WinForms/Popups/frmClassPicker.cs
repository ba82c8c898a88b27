/*
 * Lets the user pick a class, and then students within that class, through two list panels that
 * slide sideways inside one popup. On load the comma-separated ForStudents IDs are split into
 * _students and the class list is built. If ClassID is already set, the form jumps straight to the
 * student panel. A class click marks that row, reloads students when the class changed, and starts
 * tmr to slide the panels left; Back slides them right again. Done writes the chosen student IDs
 * back into ForStudents and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Lanvoza.Core;
using Lanvoza.WinForms.Controls;
using Control = System.Windows.Forms.Control;
using ListBox = System.Windows.Forms.ListBox;

namespace Lanvoza.WinForms.Popups
{
    public partial class frmClassPicker : Form
    {
        /// <summary>
        /// Caps how many rows ResizePopupHeight counts, so long lists scroll instead of growing the
        /// popup past 10 rows.
        /// </summary>
        private const int MAX_ITEMS = 10;

        public int    ClassID          { get; set; }
        public string ForStudents      { get; set; }
        public bool   IncludingMyself  { get; set; }

        /// <summary>
        /// Direction for tmr_Tick: true slides toward the student panel, false slides back toward
        /// the class panel.
        /// </summary>
        private bool _isSlidingIn;
        private bool _inClassPicker;
        private bool IsLoading { get; set; }
        /// <summary>
        /// Row in lvuClasses that currently carries the chosen mark, or -1 if none.
        /// lvuClasses_ItemClicked uses it to clear the old mark.
        /// </summary>
        private int  _lastClassIndex;
        /// <summary>
        /// Fixed at load from ClassID == 0. When true, every student starts chosen for whatever
        /// class is loaded later, instead of being checked against _students.
        /// </summary>
        private bool _isNewSelector;
        private int[] _students;

        #region Constructors

        // default constructor required for C# designer

        private ILocalize Localized => MessageBoard.Localized;

        public frmClassPicker()
        {
            InitializeComponent();
            // The form opens on the class list, matching the designer positions of pnlClasses at
            // x=0 and pnlStudents at x=350.
            _inClassPicker  = true;
            _lastClassIndex = -1;
        }

        #endregion

        #region Form Events

        private void frm_Load(object sender, EventArgs e)
        {
            // Must be captured before any class click changes ClassID.
            _isNewSelector = ClassID == 0;
            Localize();
            // Must run before LoadStudentList, which reads _students through IsStudentInClass.
            ExplodeStudentList();
            LoadClassList();
            // Called by hand so both panels fill the client area below the nav bar before the
            // first layout.
            frmClassPicker_Resize(this, null);
            if (ClassID > 0)        // then we must go into student selector mode
            {
                // LoadClassList calls WipeAll first, so reloading does not duplicate rows.
                LoadClassList();    // reload list as we must show the class list in this case, to highlight the currect class            
                LoadStudentList();  // then go to student list

                pnlClasses.Enabled = true;
                pnlStudents.Enabled = true;
                _inClassPicker = false;

                // Places the panels directly at the slide end state (the same -350/0 that tmr_Tick
                // stops at), skipping the animation.
                pnlClasses.Left = -350;
                pnlStudents.Left = 0;
            }
            ShowNavButtons();
        }


        /// <summary>
        /// Stores the window bounds on every close, whether the user pressed Cancel or Done.
        /// </summary>
        private void frm_Closing(object sender, FormClosingEventArgs e) { SystemSettings.SaveBounds(this); }

        #endregion

        #region Private Helper Methods

        /// <summary>
        /// Turns ForStudents such as "1,5,9" into _students = [1, 5, 9]. An empty value gives a
        /// zero-length array, so later lookups find nothing and never see null.
        /// </summary>
        private void ExplodeStudentList()
        {
            //     Slit students into array of ID's
            if (ForStudents.IsSomething())
            {
                string[] parts = ForStudents.Split(',');
                _students = new int[parts.Length];
                int index = 0;
                foreach (string id in parts)
                {
                    _students[index] = Utils.ToInt(id);
                    index ++;
                }
            }
            else
            {
                _students = new int[0];
            }
        }

        /// <summary>
        /// Linear search of _students. The check is exact, and an empty array gives false.
        /// </summary>
        public bool IsStudentInClass(int studentID)
        {
            bool isInClass = false;
            foreach (int id in _students)
            {
                if (id == studentID)
                {
                    isInClass = true;
                    break;
                }
            }

            return isInClass;
        }

        private void Localize()
        {
            btnBack    .Text = $"< {Localized.Item("Classes")}";
            btnCancel  .Text = Localized.Item("Cancel");
            btnDone    .Text = Localized.Item("Done");
            // The initial text matches SetAllButtonText(false), the state LoadStudentList leaves
            // the button in.
            btnAll     .Text = Localized.Item("CalendarPopup.ClearAll");
        }

        private void ShowNavButtons()
        {
            if (_inClassPicker)
            {
                btnBack  .Visible   = false;
                btnCancel.Visible   = true;
                lblTitle .Text      = $"{Localized.Item("Select")} {Localized.Item("Biz.Class")}";
            }
            else
            {
                btnBack  .Visible   = true;
                btnCancel.Visible   = false;
                lblTitle .Text      = $"{Localized.Item("Select")} {Localized.Item("Student")}";
            }
            // The window caption mirrors the panel title, and the Done state is refreshed each
            // time the panels settle.
            Text = lblTitle.Text;
            EnableDoneButton();
        }

        /// <summary>
        /// The Myself row at class index 0 counts as a selection when ClassID is 0. Otherwise at
        /// least one student cell must be chosen. Returns false before any student list has been
        /// loaded.
        /// </summary>
        private bool HasSomeoneSelected()
        {
            bool hasSomeone = false;
            if (IncludingMyself && ClassID == 0)
            {
                hasSomeone = true;
            }
            else if (_studentList != null)
            {
                cellClass cell;
                for (int row = 0; row < _studentList.Count; row ++)
                {
                    cell =  (cellClass)lvuStudents.Cell(0, row);
                    if (cell.IsChosen)
                    {
                        hasSomeone = true;
                        break;
                    }
                }
            }

            return hasSomeone;
        }

        private bool HasNobodySelected()
        {
            return SelectedCount() == 0;
        }

        /// <summary>
        /// Assumes _studentList is loaded. It is only reached from student clicks, which happen
        /// after LoadStudentList.
        /// </summary>
        private bool HasEverySelected()
        {
            return SelectedCount() == _studentList.Count;
        }

        /// <summary>
        /// Counts the cells in column 0 that are chosen, relying on cell rows matching _studentList
        /// order. Returns 0 when no list is loaded.
        /// </summary>
        private int SelectedCount()
        {
            int count = 0;
            if (_studentList != null)
            {
                cellClass cell;
                for (int row = 0; row < _studentList.Count; row++)
                {
                    cell = (cellClass)lvuStudents.Cell(0, row);
                    if (cell.IsChosen)
                    {
                        count ++;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Rebuilds the class rows. When IncludingMyself is set, a "Myself" item with ID 0 is
        /// inserted at row 0. The row matching ClassID is marked chosen, and every other row gets a
        /// chevron.
        /// </summary>
        private void LoadClassList()
        {
            _classList = Class.AllSubjects();
            lvuClasses.WipeAll();

            if (IncludingMyself)
            {
                ListItem Myself = new ListItem(0, Localized.Item("Myself"), false);
                _classList.Insert(0, Myself);
                // Default mark position is the Myself row. A later row matching ClassID overrides
                // it in the loop.
                _lastClassIndex = 0;
            }

            // Add data source so that the List Control will know what you mean when you say datasetIndex 1
            lvuClasses.DataSets.Add(_classList);

            cellClass cell;
            int       index = 0;
            foreach (ListItem item in _classList)
            {
                cell      = new cellClass();
                cell.ID   = item.ID;
                cell.Text = item.Text;
                cell.Row  = index;
                // The Myself row is chosen only when ClassID is 0, and it never shows a chevron
                // because it leads to no student panel.
                if (index == 0 && IncludingMyself)
                {
                    cell.IsChosen   = ClassID == 0;
                    cell.HasChevron = false;
                }
                else if (item.ID == ClassID)
                {
                    _lastClassIndex = index;
                    cell.IsChosen   = true;
                    cell.HasChevron = false;
                }
                else
                {
                    cell.IsChosen   = false;
                    cell.HasChevron = true;
                }
                lvuClasses.AddCell(cell);
                index ++;
            }
            lvuClasses.ConfigureForDisplay();
            // false leaves pnlButton's height out of the calculation because the class panel has
            // no Select All bar.
            ResizePopupHeight(_classList.Count, false);
        }


        List<ListItem> _studentList;
        List<ListItem> _classList;

        /// <summary>
        /// Lists the students of ClassID. Each one is pre-chosen either because this is a new
        /// selector or because its ID appears in the original ForStudents.
        /// </summary>
        private void LoadStudentList()
        {
            _studentList = StudentClasses.ListOfStudentsInClass(ClassID);
            lvuStudents.WipeAll();

            // Add data source so that the List Control will know what you mean when you say datasetIndex 1
            lvuStudents.DataSets.Add(_studentList);

            cellClass cell;
            int       index = 0;
            foreach (ListItem item in _studentList)
            {
                cell      = new cellClass();
                cell.ID   = item.ID;
                cell.Text = item.Text;
                cell.Row  = index;
                if (_isNewSelector)
                {
                    cell.IsChosen = true;
                }
                else
                {
                    cell.IsChosen = IsStudentInClass(item.ID);
                }
                lvuStudents.AddCell(cell);
                index ++;
            }
            lvuStudents.ConfigureForDisplay();
            // Leaves the button in Clear All mode, which fits the common case of all students
            // pre-chosen.
            SetAllButtonText(false);
            ResizePopupHeight(_studentList.Count, true);
        }

        /// <summary>
        /// Sets the text and sets a flag so that we know what should
        /// happen when a user clicks the Select All / Clear All button.
        /// </summary>
        /// <param name="isSelectAll"></param>
        private void SetAllButtonText(bool isSelectAll)
        {
            // Tag holds the action the next btnAll click performs. true selects everyone; false
            // clears everyone.
            btnAll.Tag = isSelectAll;
            if (isSelectAll)
            {
                btnAll.Text = Localized.Item("CalendarPopup.SelectAll");
            }
            else
            {
                btnAll.Text = Localized.Item("CalendarPopup.ClearAll");
            }
        }

        /// <summary>
        /// Only grows the window, never shrinks it. Example with 15 students: capped at 10, giving
        /// 10*40 + 49 nav + 54 button = 503.
        /// </summary>
        private void ResizePopupHeight(int items, bool isStudentList)
        {
            if (items > MAX_ITEMS)
            {
                items = MAX_ITEMS;
            }

            int pageHeight = (items * 40) + pnlNavBar.Height;
            if (isStudentList)
            {
                pageHeight += pnlButton.Height;
            }
            Size size = ClientSize;
            if (pageHeight > size.Height)
            {
                size.Height = pageHeight;
                ClientSize = size;
            }
        }

        /// <summary>
        /// Enable Done button if someone is selected
        /// </summary>
        private void EnableDoneButton()
        {
            btnDone.Enabled = HasSomeoneSelected();
        }

        /// <summary>
        /// Joins the chosen students' IDs in row order with commas, such as "3,8". If none are
        /// chosen the result is an empty string.
        /// </summary>
        private void BuildStudentList()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(300);
            cellClass cell;
            ListItem  item;
            for (int row = 0; row < _studentList.Count; row ++)
            {
                cell = (cellClass)lvuStudents.Cell(0, row);
                if (cell.IsChosen)
                {
                    item = _studentList[row];
                    if (sb.Length > 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append(item.ID.ToString());
                }
            }
            ForStudents = sb.ToString();
        }
        #endregion

        #region Control Events

        /// <summary>
        /// Moves the chosen mark to the clicked class and updates ClassID. Clicking the Myself row
        /// stays on this panel. Any other row loads students (only when the class changed, so
        /// earlier ticks survive) and slides in.
        /// </summary>
        private void lvuClasses_ItemClicked(int section, int row)
        {
            if (IsLoading)
            {
                return;
            }

            cellClass cell;
            ListItem item = _classList[row];
            bool changed = (item.ID != ClassID);
            ClassID = item.ID;

            if (_lastClassIndex >= 0)
            {
                cell = (cellClass)lvuClasses.Cell(0, _lastClassIndex);
                cell.IsChosen   = false;
                // The previous row gets its chevron back, except the Myself row, which never has
                // one.
                cell.HasChevron = (_lastClassIndex == 0 && IncludingMyself) ? false : true;
            }


            cell            = (cellClass)lvuClasses.Cell(0, row);
            cell.IsChosen   = true;
            cell.HasChevron = false;
            cell.IsSelected = false;
            _lastClassIndex = row;

            if (row == 0 && IncludingMyself)
            {
                EnableDoneButton();
                return;   //  nothing more to do
            }

            if (changed)
            {
                //  load student list
                LoadStudentList();
            }

            _isSlidingIn = true;
            tmr.Start();
        }

        /// <summary>
        /// Toggles the clicked student. The all button flips to Select All when none are chosen and
        /// to Clear All when all are; mixed states leave it as it was.
        /// </summary>
        private void lvuStudents_ItemClicked(int section, int row)
        {
            if (IsLoading)
            {
                return;
            }

            cellClass cell = (cellClass)lvuStudents.Cell(0, row);
            bool chosen    = cell.IsChosen;
            chosen         = !chosen;
            cell.IsChosen  = chosen;
            cell.IsSelected= false;
            EnableDoneButton();

            if (HasNobodySelected())
            {
                SetAllButtonText(true);
            }
            else if (HasEverySelected())
            {
                SetAllButtonText(false);
            }
        }

        private void frmClassPicker_Resize(object sender, EventArgs e)
        {
            pnlClasses .Size = new Size(ClientSize.Width, ClientSize.Height - pnlNavBar.Size.Height);
            pnlStudents.Size = new Size(ClientSize.Width, ClientSize.Height - pnlNavBar.Size.Height);
        }

        /// <summary>
        /// The slide back ends with ShowNavButtons restoring the class-panel buttons.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            _isSlidingIn = false;
            tmr.Start();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// ClassID 0 means the Myself row was chosen, so ForStudents is cleared to null rather than
        /// built from a student list.
        /// </summary>
        private void btnDone_Click(object sender, EventArgs e)
        {
            if (ClassID == 0)
            {
                ForStudents = null;
            }
            else
            {
                BuildStudentList();
            }

            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Applies the action stored in Tag to every student cell, then flips the button to the
        /// opposite action. Example: Tag false clears all cells and the button becomes Select All.
        /// </summary>
        private void btnAll_Click(object sender, EventArgs e)
        {
            bool isSelectAll = Utils.ToBool(btnAll.Tag);

            IsLoading        = true;
            cellClass c;
            for (int row = 0; row < _studentList.Count; row ++)
            {
                c = (cellClass)lvuStudents.Cell(0, row);
                c.IsChosen = isSelectAll;
            }

            IsLoading = false;   //  must set this before we update the text so that the IsChosen events don't also change the text
            isSelectAll = !isSelectAll;

            SetAllButtonText(isSelectAll);
            EnableDoneButton();
        }

        /// <summary>
        /// Moves both panels 25 px per tick. The stop tests use exact equality, so start and end
        /// positions must differ by a multiple of 25; the 350 px gap takes 14 ticks.
        /// </summary>
        private void tmr_Tick(object sender, EventArgs e)
        {

            if (_isSlidingIn)
            {
                if (pnlClasses.Left == -350)
                {
                    tmr.Stop();
                    pnlStudents.Enabled = true;
                    _inClassPicker = false;
                    ShowNavButtons();
                }
                else
                {
                    pnlClasses.Left  -= 25;
                    pnlStudents.Left -= 25;
                }
            }
            else
            {
                if (pnlClasses.Left == 0)
                {
                    tmr.Stop();
                    pnlClasses.Enabled = true;
                    _inClassPicker = true;
                    ShowNavButtons();
                }
                else
                {
                    pnlClasses.Left  += 25;
                    pnlStudents.Left += 25;
                }
            }
        }

        #endregion
    }
}
