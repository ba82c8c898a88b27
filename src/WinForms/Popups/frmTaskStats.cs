/*
 * Shows task statistics in a read-only list, with one cellTaskStats row per StatsList entry and
 * column headings localized at load. The constructor fixes the window width by task type. Load
 * fills the list, builds the caption, and may shrink the height to fit the rows. Closing then
 * saves bounds one of two ways, depending on whether that shrink happened. StatsList must be
 * assigned before the form loads, because LoadList iterates it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Popups
{
    public partial class frmTaskStats : Form
    {
        private TaskType _taskType;
        private int _maxWidth;

        // avoid shrinking the window
        private bool _savePositionOnly;

        public List<TaskStats> StatsList { private get; set; }

        private ILocalize Localized { get { return MessageBoard.Localized; } }

        public frmTaskStats()
        {
            InitializeComponent();
        }

        public frmTaskStats(TaskType taskType)
        {
            InitializeComponent();

            _taskType = taskType;

            // Assignments get a width of 441 with the Signed Off heading hidden, while every other
            // type uses 516. Setting min and max to the same width leaves only the height
            // resizable, between 80 and 1200.
            if (_taskType == TaskType.Assignment)
            {
                _maxWidth = 441;
                lblSignedOff.Visible = false;
            }
            else
            {
                _maxWidth = 516;
            }
            MinimumSize = new System.Drawing.Size(_maxWidth, 80);
            MaximumSize = new System.Drawing.Size(_maxWidth, 1200);
        }

        private void frm_Load(object sender, EventArgs e)
        {
            Localize();

            LoadList();

            // load appropriate title
            string strTaskType = "???";
            // Task types other than Homework and Assignment keep the "???" text in the caption.
            switch (_taskType)
            {
                case TaskType.Homework:
                    strTaskType = Localized["Homework"];
                    break;

                case TaskType.Assignment:
                    strTaskType = Localized["Assignment"];
                    break;
            }

            Text = String.Format(Localized["task.status"], strTaskType);

            // must use this alternative saving routine, because the form sizes itself extemly large
            int height = StatsList.Count * 44 + 24 + 38;
            if (Height > height)
            {
                Height = height;
                _savePositionOnly = true;
            }
        }

        private void frm_Closing(object sender, FormClosingEventArgs e)
        {
            // When Load reduced the height, the SaveBounds overload is called with true instead of
            // the plain one.
            if (_savePositionOnly)
            {
                SystemSettings.SaveBounds(this, true);
            }
            else
            {
                SystemSettings.SaveBounds(this);
            }
        }

        private void Localize()
        {
            lblStarted.Text = Localized["Started"];
            lblCompleted.Text = Localized["Done"];
            lblCompleted.Text = Localized["Completed"];
        }

        private void LoadList()
        {
            foreach (TaskStats stats in StatsList)
            {
                // Each cell gets the form's task type and one stats entry. ConfigureForDisplay
                // runs once, after all cells are added.
                cellTaskStats cell = new cellTaskStats(_taskType);
                cell.Stats = stats;
                lvu.AddCell(cell);
            }

            lvu.ConfigureForDisplay();
        }
    }
}
