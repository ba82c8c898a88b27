/*
 * Shows one lesson plan in the right-hand pane (time, class, plan text and homework) and lets the
 * user add, edit, delete or turn it into homework. The owner pushes state in through
 * DateHasChanged, LessonPlanChanged and RefreshDataSet. _lessonPlan holds the plan on show, and
 * PopulateControls or WipeControls redraw the pane from it. Adding and editing go through a modal
 * frmLessonPlan, then save and sync. After that, either LessonPlanUpdated is raised or the pane is
 * redrawn in place. Deleting only raises LessonPlanDeleted after confirmation; this class removes
 * nothing itself.
 */
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;
using Lanvoza.WinForms.Popups;
using Lanvoza.WinForms.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvoza.WinForms.Fragments
{
    public class fragDiaryLessonPlanRight : fragmentPanel
    {
        /// <summary>
        /// Raised with the plan's ID after a new or added plan is saved, or after homework is
        /// generated; edits to an existing plan redraw here instead.
        /// </summary>
        public event LessonPlanUpdatedDelegate LessonPlanUpdated;
        /// <summary>
        /// Raised only when the trash confirmation returns OK.
        /// </summary>
        public event LessonPlanDeletedDelegate LessonPlanDeleted;

        /// <summary>
        /// Set only by LessonPlanChanged; null means no plan is selected.
        /// </summary>
        private LessonPlan _lessonPlan;

        private IContainer components;
        private Button btnHomework;
        private Button btnTrash;
        private Label lblPlanTitle;
        private Button btnAdd;
        private Button btnEdit;
        private SplitContainer splitPanel;
        private Label lblHomeworkTitle;
        private miEditText txtPlan;
        private miEditText txtHomeworkBody;
        private Label lblGenerated;

        public fragDiaryLessonPlanRight() : base()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Unlike the parameterless constructor, this one also localizes the texts and starts with
        /// an empty pane.
        /// </summary>
        public fragDiaryLessonPlanRight(List<Control> views) : base(views)
        {
            InitializeComponent();
            Localize();
            WipeControls();
        }

        private void Localize()
        {
            btnHomework.Text = Localized.Item("PlannerVC.GenerateHomework");
            lblGenerated.Text = Localized.Item("homeworkGenerated");
        }

        public void DateHasChanged()
        {
            // Only the controls are cleared; _lessonPlan keeps its value.
            WipeControls();
        }

        public void LessonPlanChanged(LessonPlan lessonPlan)
        {
            _lessonPlan = lessonPlan;
            if (lessonPlan == null)
                WipeControls();
            else
                PopulateControls();
        }
        public void RefreshDataSet(SyncFlags flags)
        {
            // A saved plan on show is read again when plans came down.
            if (_lessonPlan != null && !_lessonPlan.IsNew && (flags & SyncFlags.LessonPlan) != 0)
            {
                _lessonPlan.LoadData(_lessonPlan.ID);
                PopulateControls();
            }
        }

        private void PopulateControls()
        {
            lblPlanTitle.Text = String.Format("{0} - {1}", _lessonPlan.StartTime.formatTime(true), _lessonPlan.ClassName);
            txtPlan.Text = Localized.ToCrLf(_lessonPlan.Plan);
            lblHomeworkTitle.Text = _lessonPlan.HomeworkTitle;
            txtHomeworkBody.Text = Localized.ToCrLf(_lessonPlan.Homework);

            btnEdit.Visible = true;
            // Adding is allowed only for today or a later date, so viewing yesterday disables it.
            btnAdd.Enabled = (MessageBoard.CurrentDate >= DateTime.Today);
            btnHomework.Visible = _lessonPlan.CanGenerateHomework;
            lblGenerated.Visible = _lessonPlan.HomeworkGenerated;

            ShowTrashCan(!_lessonPlan.IsNew);
            // btnDummy, a control of the base panel, takes focus so neither text box holds it
            // after a redraw.
            btnDummy.Focus();
        }

        private void WipeControls()
        {
            lblPlanTitle.Text = "";
            lblHomeworkTitle.Text = "";
            txtPlan.Text = null;
            txtHomeworkBody.Text = null;
            btnEdit.Visible = false;
            btnAdd.Enabled = (MessageBoard.CurrentDate >= DateTime.Today);
            btnHomework.Visible = false;
            lblGenerated.Visible = false;

            ShowTrashCan(false);
        }

        private void ShowTrashCan(bool showCan)
        {
            // With the trash button shown the title shrinks from 460 to 430 px to leave it room.
            lblPlanTitle.Width = showCan ? 430 : 460;
            btnTrash.Visible = showCan;
        }

        private void EditPlan(LessonPlan plan, bool isAdding)
        {
            var popup = new frmLessonPlan(ParentViews);
            popup.LessonPlan = plan;
            popup.IsAdding = isAdding;
            popup.Bounds = SystemSettings.Bounds(popup, Common.MainForm);
            // Background syncing is off while the dialog is open and is turned back on after it
            // closes, whether the result was OK or not.
            Common.MainForm.SyncingActive = false;
            popup.ShowDialog();
            if (popup.DialogResult == DialogResult.OK)
            {
                // Taken before SaveData so it reflects the plan as the dialog returned it.
                var raiseEvent = plan.IsNew || isAdding;
                plan.SaveData();
                // Sync runs right after the save, while syncing is still switched off for the
                // dialog.
                Common.MainForm.PerformSyncData();
                if (raiseEvent)
                    LessonPlanUpdated(plan.ID);
                else
                    PopulateControls();
            }
            Common.MainForm.SyncingActive = true;
            popup.Dispose();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            EditPlan(_lessonPlan, false);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            var lessonPlan = new LessonPlan();
            // A blank plan dated to the board's current date, which btnAdd only allows for today
            // or later.
            lessonPlan.LoadNew(MessageBoard.CurrentDate);

            EditPlan(lessonPlan, true);
        }

        private void btnTrash_Click(object sender, EventArgs e)
        {
            var pt = PopupPoint(lblPlanTitle);
            // The confirmation sits 100 px left of and 35 px below the title's popup point.
            pt.X -= 100;
            pt.Y += 35;
            var popup = new frmConfirmation(MessageBoard.School.LessonPlanTerminology, String.Format("{0} - {1}",
                _lessonPlan.StartTime.formatTime(true), _lessonPlan.ClassName));
            popup.Location = pt;
            popup.ShowDialog();
            if (popup.DialogResult == DialogResult.OK)
                LessonPlanDeleted();
            popup.Dispose();
        }

        private void btnHomework_Click(object sender, EventArgs e)
        {
            var homework = new Homework();
            // The new homework is prefilled from the plan: its class, that class's students, the
            // homework title as task and the homework text as description.
            homework.LoadNew();
            homework.ClassID = _lessonPlan.ClassID;
            homework.ForStudents = StudentClasses.ForStudentsInClass(_lessonPlan.ClassID);
            homework.Task = _lessonPlan.HomeworkTitle;
            homework.FullDescription = _lessonPlan.Homework;
            var popup = new frmTaskEdit(ParentViews);
            popup.Entry = homework;
            popup.ItemName = MessageBoard.School.HomeworkTerminology;
            popup.Bounds = SystemSettings.Bounds(popup, Common.MainForm);
            popup.ShowDialog();
            if (popup.DialogResult == DialogResult.OK)
            {
                homework.SaveData();
                // Only after the homework is saved is the plan marked as generated; the event then
                // lets the owner reload it, so lblGenerated can show.
                _lessonPlan.HomeworkHasBeenGenerated();
                LessonPlanUpdated(_lessonPlan.ID);
            }
            popup.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Texts in braces are placeholders: Localize replaces the homework button and generated
        /// label, and the redraw methods replace both titles.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(fragDiaryLessonPlanRight));
            btnHomework = new Button();
            btnTrash = new Button();
            lblPlanTitle = new Label();
            btnAdd = new Button();
            btnEdit = new Button();
            splitPanel = new SplitContainer();
            txtPlan = new miEditText();
            txtHomeworkBody = new miEditText();
            lblHomeworkTitle = new Label();
            lblGenerated = new Label();
            pnl.SuspendLayout();
            ((ISupportInitialize)(splitPanel)).BeginInit();
            splitPanel.Panel1.SuspendLayout();
            splitPanel.Panel2.SuspendLayout();
            splitPanel.SuspendLayout();
            SuspendLayout();
            // 
            // pnl
            // 
            pnl.Controls.Add(btnHomework);
            pnl.Controls.Add(lblGenerated);
            pnl.Controls.Add(splitPanel);
            pnl.Controls.Add(btnTrash);
            pnl.Controls.Add(lblPlanTitle);
            pnl.Controls.Add(btnAdd);
            pnl.Controls.Add(btnEdit);
            pnl.Size = new Size(480, 486);
            pnl.Controls.SetChildIndex(btnEdit, 0);
            pnl.Controls.SetChildIndex(btnAdd, 0);
            pnl.Controls.SetChildIndex(lblPlanTitle, 0);
            pnl.Controls.SetChildIndex(btnTrash, 0);
            pnl.Controls.SetChildIndex(btnDummy, 0);
            pnl.Controls.SetChildIndex(splitPanel, 0);
            pnl.Controls.SetChildIndex(lblGenerated, 0);
            pnl.Controls.SetChildIndex(btnHomework, 0);
            // 
            // btnHomework
            // 
            btnHomework.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnHomework.BackColor = Color.LightGray;
            btnHomework.FlatStyle = FlatStyle.Flat;
            btnHomework.Font = new Font("Segoe UI", 12F);
            btnHomework.Location = new Point(319, 445);
            btnHomework.Name = "btnHomework";
            btnHomework.Size = new Size(151, 33);
            btnHomework.TabIndex = 26;
            btnHomework.Text = "{Send Homework}";
            btnHomework.UseVisualStyleBackColor = false;
            btnHomework.Click += new EventHandler(btnHomework_Click);
            // 
            // btnTrash
            // 
            btnTrash.FlatAppearance.BorderSize = 0;
            btnTrash.FlatStyle = FlatStyle.Flat;
            btnTrash.Image = Resources.trash_blue;
            btnTrash.Location = new Point(436, 47);
            btnTrash.Name = "btnTrash";
            btnTrash.Size = new Size(38, 32);
            btnTrash.TabIndex = 25;
            btnTrash.UseVisualStyleBackColor = true;
            btnTrash.Click += new EventHandler(btnTrash_Click);
            // 
            // lblPlanTitle
            // 
            lblPlanTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblPlanTitle.BackColor = Color.LightSteelBlue;
            lblPlanTitle.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblPlanTitle.Location = new Point(10, 47);
            lblPlanTitle.Name = "lblPlanTitle";
            lblPlanTitle.Size = new Size(422, 32);
            lblPlanTitle.TabIndex = 24;
            lblPlanTitle.Text = "{title}";
            lblPlanTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnAdd
            // 
            btnAdd.FlatAppearance.BorderSize = 0;
            btnAdd.FlatStyle = FlatStyle.Flat;
            btnAdd.Image = ((Image)(resources.GetObject("btnAdd.Image")));
            btnAdd.Location = new Point(436, 6);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(38, 38);
            btnAdd.TabIndex = 23;
            btnAdd.UseVisualStyleBackColor = true;
            btnAdd.Click += new EventHandler(btnAdd_Click);
            // 
            // btnEdit
            // 
            btnEdit.FlatAppearance.BorderSize = 0;
            btnEdit.FlatStyle = FlatStyle.Flat;
            btnEdit.Image = ((Image)(resources.GetObject("btnEdit.Image")));
            btnEdit.Location = new Point(397, 6);
            btnEdit.Name = "btnEdit";
            btnEdit.Size = new Size(38, 38);
            btnEdit.TabIndex = 22;
            btnEdit.UseVisualStyleBackColor = true;
            btnEdit.Visible = false;
            btnEdit.Click += new EventHandler(btnEdit_Click);
            // 
            // splitPanel
            // 
            splitPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            splitPanel.BackColor = Color.DarkGray;
            splitPanel.Location = new Point(10, 83);
            splitPanel.Name = "splitPanel";
            splitPanel.Orientation = Orientation.Horizontal;
            splitPanel.Panel1.BackColor = Color.WhiteSmoke;
            splitPanel.Panel1.Controls.Add(txtPlan);
            splitPanel.Panel2.BackColor = Color.WhiteSmoke;
            splitPanel.Panel2.Controls.Add(txtHomeworkBody);
            splitPanel.Panel2.Controls.Add(lblHomeworkTitle);
            splitPanel.Size = new Size(460, 357);
            splitPanel.SplitterDistance = 169;
            splitPanel.SplitterWidth = 6;
            splitPanel.TabIndex = 27;
            // 
            // txtPlan
            // 
            txtPlan.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtPlan.BackColor = Color.DarkGray;
            txtPlan.DataItem = DataItem.Task_FullDescription;
            txtPlan.DisabledColor = Color.FromArgb(240, 240, 240);
            txtPlan.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtPlan.Location = new Point(0, 0);
            txtPlan.Margin = new Padding(4, 5, 4, 5);
            txtPlan.Multiline = true;
            txtPlan.Name = "txtPlan";
            txtPlan.OwnerForm = null;
            txtPlan.Placeholder = "";
            txtPlan.ReadOnly = true;
            txtPlan.SelectionLength = 0;
            txtPlan.SelectionStart = 0;
            txtPlan.Size = new Size(460, 164);
            txtPlan.TabIndex = 19;
            txtPlan.Tag = "";
            txtPlan.UseSystemPasswordChar = false;
            // 
            // txtHomeworkBody
            // 
            txtHomeworkBody.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtHomeworkBody.BackColor = Color.DarkGray;
            txtHomeworkBody.DataItem = DataItem.Task_FullDescription;
            txtHomeworkBody.DisabledColor = Color.FromArgb(240, 240, 240);
            txtHomeworkBody.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtHomeworkBody.Location = new Point(0, 42);
            txtHomeworkBody.Margin = new Padding(4, 5, 4, 5);
            txtHomeworkBody.Multiline = true;
            txtHomeworkBody.Name = "txtHomeworkBody";
            txtHomeworkBody.OwnerForm = null;
            txtHomeworkBody.Placeholder = "";
            txtHomeworkBody.ReadOnly = true;
            txtHomeworkBody.SelectionLength = 0;
            txtHomeworkBody.SelectionStart = 0;
            txtHomeworkBody.Size = new Size(460, 132);
            txtHomeworkBody.TabIndex = 26;
            txtHomeworkBody.Tag = "";
            txtHomeworkBody.UseSystemPasswordChar = false;
            // 
            // lblHomeworkTitle
            // 
            lblHomeworkTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblHomeworkTitle.BackColor = Color.FromArgb(255, 223, 85);
            lblHomeworkTitle.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblHomeworkTitle.Location = new Point(0, 5);
            lblHomeworkTitle.Name = "lblHomeworkTitle";
            lblHomeworkTitle.Size = new Size(460, 32);
            lblHomeworkTitle.TabIndex = 25;
            lblHomeworkTitle.Text = "{title}";
            lblHomeworkTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblGenerated
            // 
            lblGenerated.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblGenerated.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblGenerated.ForeColor = Color.FromArgb(54, 121, 179);
            lblGenerated.Location = new Point(237, 445);
            lblGenerated.Name = "lblGenerated";
            lblGenerated.Size = new Size(233, 33);
            lblGenerated.TabIndex = 28;
            lblGenerated.Text = "{homework has been generated}";
            lblGenerated.TextAlign = ContentAlignment.MiddleRight;
            lblGenerated.Visible = false;
            // 
            // fragDiaryLessonPlanRight
            // 
            AutoScaleDimensions = new SizeF(9F, 21F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(480, 486);
            Name = "fragDiaryLessonPlanRight";
            Text = "fragDiaryLessonPlanRight";
            pnl.ResumeLayout(false);
            splitPanel.Panel1.ResumeLayout(false);
            splitPanel.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(splitPanel)).EndInit();
            splitPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
