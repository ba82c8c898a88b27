using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Popups
{
    /// <summary>
    /// Edit sheet of a lesson plan: the plan, and the homework it may generate. When adding, the
    /// class is picked from the classes without a plan that day. LessonPlan is changed in place
    /// and restored on Cancel; the caller saves it on OK.
    /// </summary>
    public partial class frmLessonPlan : frmBaseEdit
    {
        public LessonPlan LessonPlan { get; set; }
        public bool IsAdding { get; set; }

        public frmLessonPlan(List<Control> views)
            : base(views)
        {
            InitializeComponent();
        }

        private void frm_Load(object sender, EventArgs e)
        {
            lblTitle.Text = MessageBoard.School.LessonPlanTerminology;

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
            datClass.Placeholder = Localized.Item("Select");

            txtPlan.Placeholder = MessageBoard.School.LessonPlanTerminology;
            txtHomeworkTitle.Placeholder = Localized.Item("Title");
            txtHomework.Placeholder = MessageBoard.School.HomeworkTerminology;
        }

        private void PopulateControls()
        {
            // While IsLoading is set, the text handlers return early.
            IsLoading = true;

            // only a plan being added may choose its class
            datClass.ReadOnly = !IsAdding;
            ShowClass();
            txtPlan.Text = Localized.ToCrLf(LessonPlan.Plan);
            txtHomeworkTitle.Text = LessonPlan.HomeworkTitle;
            txtHomework.Text = Localized.ToCrLf(LessonPlan.Homework);

            IsLoading = false;

            txtPlan.IsValid = LessonPlan.IsValid(DataItem.LessonPlan_Plan);
            txtHomeworkTitle.IsValid = LessonPlan.IsValid(DataItem.LessonPlan_HomeworkTitle);
        }

        private void ShowClass()
        {
            // no class shows the placeholder
            datClass.Text = (LessonPlan.ClassID > 0) ? LessonPlan.DisplayText : null;
            datClass.IsValid = LessonPlan.IsValid(DataItem.LessonPlan_ClassID);
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            LessonPlan.Restore();
            Close();
        }

        /// <summary>
        /// Pick the class (and its start time) of a plan being added (datClass is read-only
        /// otherwise)
        /// </summary>
        private void datClass_Click(object sender, EventArgs e)
        {
            var p = new frmListPicker();
            p.Location = datClass.Parent.PointToScreen(new Point(datClass.Left, datClass.Bottom));
            p.Items = LessonPlan.listOfOutstandingLessonPlans(LessonPlan.ForDate);
            p.MaxItems = 10;
            p.TextAlign = ContentAlignment.MiddleLeft;
            p.Caption = Localized.Item("Biz.Class");

            p.ShowDialog(this);

            if (p.HasNewItem)
            {
                LessonPlan.ClassID = p.NewItem.ID;
                LessonPlan.StartTime = p.NewItem.Value;

                ShowClass();
                EnableDoneButton();
            }
        }

        /// <summary>
        /// Handle plan and homework text changes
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
                case DataItem.LessonPlan_Plan:
                    LessonPlan.Plan = Localized.ToLf(txtPlan.Text.Trim());
                    break;

                case DataItem.LessonPlan_HomeworkTitle:
                    LessonPlan.HomeworkTitle = txtHomeworkTitle.Text.Trim();
                    break;

                case DataItem.LessonPlan_HomeworkBody:
                    LessonPlan.Homework = Localized.ToLf(txtHomework.Text.Trim());
                    break;
            }

            miTxt.IsValid = LessonPlan.IsValid(miTxt.DataItem);
            // the homework title is required only once there is homework
            txtHomeworkTitle.IsValid = LessonPlan.IsValid(DataItem.LessonPlan_HomeworkTitle);
            EnableDoneButton();
        }

        /// <summary>
        /// Enable the Done-button if all is OK
        /// </summary>
        private void EnableDoneButton()
        {
            btnDone.Enabled = LessonPlan.IsComplete && LessonPlan.IsValid(DataItem.LessonPlan_HomeworkTitle);
        }
    }
}
