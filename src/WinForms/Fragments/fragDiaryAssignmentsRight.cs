/*
 * Shows the details of one selected assignment in a right-hand pane and lets the user add, edit or
 * delete assignments. A caller passes the current selection to AssignmentHasChanged, which either
 * fills the labels, body text and progress panel from it or clears them; the _assignment field
 * keeps that selection for the button handlers. Add and Edit both go through EditTask, which opens
 * a modal editor, saves on OK or restores on cancel, and reports back through TaskUpdated. Trash
 * asks for confirmation and raises TaskDeleted, and clicking the progress panel opens a modal
 * stats view for the current assignment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;
using Lanvoza.WinForms.Popups;

namespace Lanvoza.WinForms.Fragments {

    public class fragDiaryAssignmentsRight : fragmentPanel {

        /// <summary>
        /// Raised after a saved edit with the task's ID and a flag that is true when the task is
        /// new or its due date changed.
        /// </summary>
        public event TaskUpdatedDelegate TaskUpdated;
        /// <summary>
        /// Raised with no arguments once deletion is confirmed; this class deletes nothing itself.
        /// </summary>
        public event TaskDeletedDelegate TaskDeleted;
        /// <summary>
        /// Assignment on display, or null when nothing is selected; the edit and trash buttons are
        /// shown only when it is non-null and editable.
        /// </summary>
        Assignment _assignment;
        
        public fragDiaryAssignmentsRight(List<Control> views) : base (views) {
            InitializeComponent();

            btnAdd.Click += btnAdd_Click;
            btnEdit.Click += btnEdit_Click;
            btnTrash.Click += btnTrash_Click;

            // Shrinks the body by the progress panel's height plus a 6-pixel gap; with the
            // designer sizes, 335 - (51 + 6) = 278, so the body ends at y 378 and the panel starts
            // at 384.
            txtBody.Height -= (pnlProgress.Height + 6);
            pnlProgress.Visible = true;

            Localize();
        }

        public void AssignmentHasChanged(Assignment assignment) {
            _assignment = assignment;
            if (_assignment == null) {
                WipeControls();
                return;
            }
            PopulateControls();
        }

        void Localize() {
            lblProgress.Text = Localized.Item("ProgressDetails");
            lblProgressStarted.Text = Localized.Item("Started");
            lblProgressDone.Text = Localized.Item("Done");
        }

        void PopulateControls() {
            lblDue.Text = _assignment.DueText;
            lblSubject.Text = _assignment.SubjectName;
            lblTask.Text = _assignment.Task;
            txtBody.Text = Localized.ToCrLf(_assignment.FullDescription);
            lblAuthor.Text = Localized.ToCrLf(_assignment.Author);
            // Stats are recalculated here so the started and completed percentages read next
            // reflect current data, e.g. StartedPct 40 shows "40%".
            _assignment.CalculateAssignmentStats();
            lblStartedPct.Text = (string.Format("{0}%", _assignment.StartedPct));
            lblDonePct.Text = (string.Format("{0}%", _assignment.CompletedPct));
            pnlProgress.Visible = true;
            btnEdit.Visible = _assignment.CanEdit;
            EnableTrashCan();
        }
        
        void WipeControls() {
            lblDue.Text = null;
            lblSubject.Text = null;
            lblTask.Text = null;
            txtBody.Text = null;
            lblAuthor.Text = null;
            lblStartedPct.Text = "";
            lblDonePct.Text = "";
            pnlProgress.Visible = false;
            btnEdit.Visible = false;
            EnableTrashCan();
        }

        void EnableTrashCan() {
            // The task label narrows from 460 to 430 when the trash button shows, so it ends at x
            // 440, before the button at x 444.
            bool enabled = (_assignment != null) && (_assignment.CanEdit);
            btnTrash.Visible = enabled;
            lblTask.Width = enabled ? 430 : 460;
            btnDummy.Focus();
        }

        void EditTask(Assignment task) {
            // Due date is kept so a change can be detected after the dialog closes.
            DateTime oldDue = task.Due;
            var frm = new frmTaskEdit(ParentViews) {
                Name = "frmAssignmentEdit",
                Entry = task,
                ItemName = MessageBoard.School.AssignmentTerminology
            };
            frm.Bounds = SystemSettings.Bounds(frm, Common.MainForm);
            // Syncing is paused while the modal editor is open and turned back on afterwards,
            // whichever button closed it.
            Common.MainForm.SyncingActive = false;
            frm.ShowDialog();
            if (frm.DialogResult == DialogResult.OK) {
                // IsNew is captured before SaveData runs; only a new task also gets SaveStats.
                bool isNew = task.IsNew;
                task.SaveData();
                if (isNew) {
                    task.SaveStats();
                }
                Common.MainForm.PerformSyncData(false);
                // An existing task with an unchanged due date is refreshed in place; a changed due
                // date is reported to TaskUpdated as if new.
                if (!isNew) {
                    if (task.Due == oldDue) {
                        PopulateControls();
                    } else {
                        isNew = true;
                    }
                }
                TaskUpdated(task.ID, isNew);
            } else {
                // On cancel an existing task gets its data restored; a new one is simply dropped.
                if (!task.IsNew) {
                    task.Restore();       // undo changed data change
                }
            }
            Common.MainForm.SyncingActive = true;
            frm.Dispose();
        }

        private void btnTrash_Click(object sender, EventArgs e) {
            // Confirmation popup is placed 150 pixels left and 3 up from the point PopupPoint
            // gives for the body.
            var pt = PopupPoint(txtBody);
            pt.X -= 150;
            pt.Y -= 3;
            var frm = new frmConfirmation(MessageBoard.School.AssignmentTerminology, _assignment.Task) { Location = pt };
            frm.ShowDialog();
            if (frm.DialogResult == DialogResult.OK) {
                TaskDeleted();
            }
            frm.Dispose();
        }

        private void btnAdd_Click(object sender, EventArgs e) {
            var newAssignment = new Assignment();
            newAssignment.LoadNew();
            EditTask(newAssignment);
        }

        private void btnEdit_Click(object sender, EventArgs e) {
            EditTask(_assignment);
        }

        /// <summary>
        /// The designer also wires imgProgress's click here, so the icon opens the same stats,
        /// loaded by the assignment's ID.
        /// </summary>
        private void pnlProgress_Click(object sender, EventArgs e) {
            var frm = new frmTaskStats(TaskType.Assignment) {
                Name = "frmAssignmentStats",
                StatsList = Assignment.DetailedStats(_assignment.ID)
            };
            frm.Bounds = SystemSettings.Bounds(frm, Common.MainForm);
            frm.ShowDialog();
            frm.Dispose();
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnAction;
        private System.Windows.Forms.Button btnTrash;
        private System.Windows.Forms.Label lblTask;
        private System.Windows.Forms.Label lblAuthor;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnEdit;
        private miEditText txtBody;
        private System.Windows.Forms.Label lblSubject;
        private System.Windows.Forms.Label lblDue;
        private System.Windows.Forms.Panel pnlProgress;
        private System.Windows.Forms.PictureBox imgProgress;
        private miTapThroughLabel lblDonePct;
        private miTapThroughLabel lblStartedPct;
        private miTapThroughLabel lblProgressDone;
        private miTapThroughLabel lblProgressStarted;
        private miTapThroughLabel lblProgress;

        /// <summary>
        /// Lays out the pane; btnAction, btnEdit and pnlProgress start hidden, and the constructor
        /// then shows pnlProgress.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fragDiaryAssignmentsRight));
            this.btnAction = new System.Windows.Forms.Button();
            this.btnTrash = new System.Windows.Forms.Button();
            this.lblTask = new System.Windows.Forms.Label();
            this.lblAuthor = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.txtBody = new Lanvoza.WinForms.Controls.miEditText();
            this.lblSubject = new System.Windows.Forms.Label();
            this.lblDue = new System.Windows.Forms.Label();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.imgProgress = new System.Windows.Forms.PictureBox();
            this.lblDonePct = new Lanvoza.WinForms.Controls.miTapThroughLabel();
            this.lblStartedPct = new Lanvoza.WinForms.Controls.miTapThroughLabel();
            this.lblProgressDone = new Lanvoza.WinForms.Controls.miTapThroughLabel();
            this.lblProgressStarted = new Lanvoza.WinForms.Controls.miTapThroughLabel();
            this.lblProgress = new Lanvoza.WinForms.Controls.miTapThroughLabel();
            this.pnl.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgProgress)).BeginInit();
            this.SuspendLayout();
            // 
            // pnl
            // 
            this.pnl.Controls.Add(this.pnlProgress);
            this.pnl.Controls.Add(this.btnAction);
            this.pnl.Controls.Add(this.btnTrash);
            this.pnl.Controls.Add(this.lblTask);
            this.pnl.Controls.Add(this.lblAuthor);
            this.pnl.Controls.Add(this.btnAdd);
            this.pnl.Controls.Add(this.btnEdit);
            this.pnl.Controls.Add(this.txtBody);
            this.pnl.Controls.Add(this.lblSubject);
            this.pnl.Controls.Add(this.lblDue);
            this.pnl.Size = new System.Drawing.Size(480, 486);
            this.pnl.Controls.SetChildIndex(this.lblDue, 0);
            this.pnl.Controls.SetChildIndex(this.lblSubject, 0);
            this.pnl.Controls.SetChildIndex(this.txtBody, 0);
            this.pnl.Controls.SetChildIndex(this.btnEdit, 0);
            this.pnl.Controls.SetChildIndex(this.btnAdd, 0);
            this.pnl.Controls.SetChildIndex(this.lblAuthor, 0);
            this.pnl.Controls.SetChildIndex(this.lblTask, 0);
            this.pnl.Controls.SetChildIndex(this.btnTrash, 0);
            this.pnl.Controls.SetChildIndex(this.btnAction, 0);
            this.pnl.Controls.SetChildIndex(this.btnDummy, 0);
            this.pnl.Controls.SetChildIndex(this.pnlProgress, 0);
            // 
            // btnAction
            // 
            this.btnAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAction.BackColor = System.Drawing.Color.LightGray;
            this.btnAction.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAction.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnAction.Location = new System.Drawing.Point(326, 443);
            this.btnAction.Name = "btnAction";
            this.btnAction.Size = new System.Drawing.Size(144, 33);
            this.btnAction.TabIndex = 29;
            this.btnAction.Text = "{Start}";
            this.btnAction.UseVisualStyleBackColor = false;
            this.btnAction.Visible = false;
            // 
            // btnTrash
            // 
            this.btnTrash.FlatAppearance.BorderSize = 0;
            this.btnTrash.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTrash.Image = global::Lanvoza.WinForms.Properties.Resources.trash_blue;
            this.btnTrash.Location = new System.Drawing.Point(444, 62);
            this.btnTrash.Name = "btnTrash";
            this.btnTrash.Size = new System.Drawing.Size(32, 32);
            this.btnTrash.TabIndex = 28;
            this.btnTrash.UseVisualStyleBackColor = true;
            // 
            // lblTask
            // 
            this.lblTask.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTask.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(183)))), ((int)(((byte)(164)))));
            this.lblTask.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTask.ForeColor = System.Drawing.Color.Black;
            this.lblTask.Location = new System.Drawing.Point(10, 62);
            this.lblTask.Name = "lblTask";
            this.lblTask.Size = new System.Drawing.Size(430, 32);
            this.lblTask.TabIndex = 27;
            this.lblTask.Text = "{title}";
            this.lblTask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAuthor
            // 
            this.lblAuthor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAuthor.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAuthor.Location = new System.Drawing.Point(10, 437);
            this.lblAuthor.Name = "lblAuthor";
            this.lblAuthor.Size = new System.Drawing.Size(310, 47);
            this.lblAuthor.TabIndex = 26;
            this.lblAuthor.Text = "{Author}";
            this.lblAuthor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAdd
            // 
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.Location = new System.Drawing.Point(433, 21);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(38, 38);
            this.btnAdd.TabIndex = 25;
            this.btnAdd.UseVisualStyleBackColor = true;
            // 
            // btnEdit
            // 
            this.btnEdit.FlatAppearance.BorderSize = 0;
            this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.Image")));
            this.btnEdit.Location = new System.Drawing.Point(380, 21);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(38, 38);
            this.btnEdit.TabIndex = 24;
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Visible = false;
            // 
            // txtBody
            // 
            this.txtBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBody.BackColor = System.Drawing.Color.DarkGray;
            this.txtBody.DataItem = Lanvoza.Core.DataItem.Notebook_Body;
            this.txtBody.DisabledColor = System.Drawing.Color.WhiteSmoke;
            this.txtBody.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBody.ForeColor = System.Drawing.Color.Black;
            this.txtBody.Location = new System.Drawing.Point(10, 100);
            this.txtBody.Margin = new System.Windows.Forms.Padding(0);
            this.txtBody.Multiline = true;
            this.txtBody.Name = "txtBody";
            this.txtBody.OwnerForm = null;
            this.txtBody.Placeholder = "";
            this.txtBody.ReadOnly = true;
            this.txtBody.SelectionLength = 0;
            this.txtBody.SelectionStart = 0;
            this.txtBody.Size = new System.Drawing.Size(460, 335);
            this.txtBody.TabIndex = 23;
            this.txtBody.UseSystemPasswordChar = false;
            // 
            // lblSubject
            // 
            this.lblSubject.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubject.ForeColor = System.Drawing.Color.Black;
            this.lblSubject.Location = new System.Drawing.Point(10, 32);
            this.lblSubject.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(366, 25);
            this.lblSubject.TabIndex = 22;
            this.lblSubject.Text = "{Subject}";
            this.lblSubject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDue
            // 
            this.lblDue.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDue.ForeColor = System.Drawing.Color.DimGray;
            this.lblDue.Location = new System.Drawing.Point(10, 10);
            this.lblDue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDue.Name = "lblDue";
            this.lblDue.Size = new System.Drawing.Size(366, 22);
            this.lblDue.TabIndex = 21;
            this.lblDue.Text = "{Due Wednesday}";
            this.lblDue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlProgress
            // 
            this.pnlProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProgress.Controls.Add(this.imgProgress);
            this.pnlProgress.Controls.Add(this.lblDonePct);
            this.pnlProgress.Controls.Add(this.lblStartedPct);
            this.pnlProgress.Controls.Add(this.lblProgressDone);
            this.pnlProgress.Controls.Add(this.lblProgressStarted);
            this.pnlProgress.Controls.Add(this.lblProgress);
            this.pnlProgress.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.pnlProgress.Location = new System.Drawing.Point(10, 384);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(461, 51);
            this.pnlProgress.TabIndex = 30;
            this.pnlProgress.Visible = false;
            this.pnlProgress.Click += new System.EventHandler(this.pnlProgress_Click);
            // 
            // imgProgress
            // 
            this.imgProgress.Image = global::Lanvoza.WinForms.Properties.Resources.search;
            this.imgProgress.Location = new System.Drawing.Point(20, 12);
            this.imgProgress.Name = "imgProgress";
            this.imgProgress.Size = new System.Drawing.Size(32, 32);
            this.imgProgress.TabIndex = 8;
            this.imgProgress.TabStop = false;
            this.imgProgress.Click += new System.EventHandler(this.pnlProgress_Click);
            // 
            // lblDonePct
            // 
            this.lblDonePct.Location = new System.Drawing.Point(318, 25);
            this.lblDonePct.Name = "lblDonePct";
            this.lblDonePct.Size = new System.Drawing.Size(80, 24);
            this.lblDonePct.TabIndex = 6;
            this.lblDonePct.Text = "99%";
            this.lblDonePct.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblStartedPct
            // 
            this.lblStartedPct.Location = new System.Drawing.Point(190, 25);
            this.lblStartedPct.Name = "lblStartedPct";
            this.lblStartedPct.Size = new System.Drawing.Size(86, 24);
            this.lblStartedPct.TabIndex = 5;
            this.lblStartedPct.Text = "99%";
            this.lblStartedPct.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblProgressDone
            // 
            this.lblProgressDone.Location = new System.Drawing.Point(318, 1);
            this.lblProgressDone.Name = "lblProgressDone";
            this.lblProgressDone.Size = new System.Drawing.Size(80, 24);
            this.lblProgressDone.TabIndex = 3;
            this.lblProgressDone.Text = "{done}";
            this.lblProgressDone.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblProgressStarted
            // 
            this.lblProgressStarted.Location = new System.Drawing.Point(190, 1);
            this.lblProgressStarted.Name = "lblProgressStarted";
            this.lblProgressStarted.Size = new System.Drawing.Size(86, 24);
            this.lblProgressStarted.TabIndex = 2;
            this.lblProgressStarted.Text = "{started}";
            this.lblProgressStarted.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblProgress
            // 
            this.lblProgress.Location = new System.Drawing.Point(70, 1);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(84, 47);
            this.lblProgress.TabIndex = 0;
            this.lblProgress.Text = "{progress}";
            // 
            // fragDiaryAssignmentsRight
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.ClientSize = new System.Drawing.Size(480, 486);
            this.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.Name = "fragDiaryAssignmentsRight";
            this.pnl.ResumeLayout(false);
            this.pnlProgress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgProgress)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
