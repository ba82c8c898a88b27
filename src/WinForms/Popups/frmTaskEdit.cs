using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Popups
{
    /// <summary>
    /// Edit sheet of a homework or an assignment: its class and students, due date, task and
    /// description. Entry is changed in place; the caller saves it on OK, or restores it.
    /// </summary>
    public partial class frmTaskEdit : frmBaseEdit
    {
        public _Task Entry { get; set; }
        /// <summary>
        /// The school's name for the task (HomeworkTerminology, AssignmentTerminology): the title.
        /// </summary>
        public string ItemName { get; set; }

        public frmTaskEdit(List<Control> views)
            : base(views)
        {
            InitializeComponent();
        }

        private void frm_Load(object sender, EventArgs e)
        {
            lblTitle.Text = ItemName;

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
            lblClass.Text = Localized.Item("Biz.Class");
            lblDue.Text = Localized.Item("Due");
            datClass.Placeholder = Localized.Item("Recipient");

            txtTask.Placeholder = Localized.Item("Title");
            txtDescription.Placeholder = Localized.Item("Description");
        }

        private void PopulateControls()
        {
            // While IsLoading is set, the change handlers return early.
            IsLoading = true;

            ShowClass();
            dtpDue.Value = Entry.Due;
            txtTask.Text = Entry.Task;
            txtDescription.Text = Localized.ToCrLf(Entry.FullDescription);

            IsLoading = false;

            txtTask.IsValid = Entry.IsValid(DataItem.Task_Task);
        }

        private void ShowClass()
        {
            // no class shows the placeholder
            datClass.Text = (Entry.ClassID > 0) ? Entry.ClassList : null;
            datClass.IsValid = Entry.IsValid(DataItem.Task_Subject) && Entry.IsValid(DataItem.Task_ForStudents);
        }

        /// <summary>
        /// Pick the class, then its students
        /// </summary>
        private void datClass_Click(object sender, EventArgs e)
        {
            var frm = new frmClassPicker();
            frm.Name = "frmClassPicker";
            frm.ClassID = Entry.ClassID;
            frm.ForStudents = Entry.ForStudents;
            SystemSettings.Bounds(frm, this);

            frm.ShowDialog();
            if (frm.DialogResult == DialogResult.OK)
            {
                Entry.ClassID = frm.ClassID;
                Entry.ForStudents = frm.ForStudents;

                ShowClass();
                EnableDoneButton();
            }
        }

        private void dtpDue_ValueChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                // 'PopulateControls'!
                return;
            }

            Entry.Due = dtpDue.Value.Date;
            EnableDoneButton();
        }

        /// <summary>
        /// Handle task or description text changes
        /// </summary>
        private void txt_TextChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                // 'PopulateControls'!
                return;
            }

            miEditText miTxt = (miEditText)sender;

            switch (miTxt.DataItem)
            {
                case DataItem.Task_Task:
                    Entry.Task = txtTask.Text.Trim();
                    break;

                case DataItem.Task_FullDescription:
                    Entry.FullDescription = Localized.ToLf(txtDescription.Text.Trim());
                    break;
            }

            miTxt.IsValid = Entry.IsValid(miTxt.DataItem);
            EnableDoneButton();
        }

        /// <summary>
        /// Enable the Done-button if all is OK
        /// </summary>
        private void EnableDoneButton()
        {
            btnDone.Enabled = Entry.IsComplete();
        }
    }
}
