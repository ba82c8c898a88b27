/*
 * Lets the teacher pick which students with notes to export and whether the comments go to the
 * pasteboard or to an email, then builds the comment text for the caller. The constructor fills
 * the output drop-down, and Load fills the student list and sets up the select-all button. Each
 * click in the list or change of output re-checks whether Done may be pressed. Done gathers the
 * chosen rows in list order, turns the drop-down index into ExportMode and fills Comments, so a
 * caller reads both properties after an OK result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Lanvoza.Core;
using Lanvoza.WinForms.Controls;
using Lanvoza.WinForms.Properties;

namespace Lanvoza.WinForms.Popups
{
    /// <summary>
    /// This form implements the mechanism for exporting comments about students
    /// </summary>
    public class frmExportComments : frmBaseEdit
    {
        #region properties
        /// <summary>
        /// Get the user wants the comments as pasteboard or email
        /// </summary>
        public ExportCommentsMode ExportMode { get; private set; }
        /// <summary>
        /// Get the comments
        /// </summary>
        public string Comments { get; private set; }
        #endregion
        #region private fields
        /// <summary>
        /// Rows of lvu line up by index with this list, since LoadList gives entry N row N; every
        /// scan reads cell N as the state of student N. It is null until Load runs.
        /// </summary>
        private List<ListItem> _studentList;
        #endregion
        #region component designer
        private System.ComponentModel.IContainer components;
        private Lanvoza.WinForms.Controls.miList lvu;
        private System.Windows.Forms.Button btnTick;
        private System.Windows.Forms.ComboBox dropOutput;
        private ToolTip tipProvider;
        /// <summary>
        /// A red panel slightly larger than dropOutput sits behind it, so it shows as a red frame
        /// until an output is chosen.
        /// </summary>
        private Panel errMode;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lvu = new Lanvoza.WinForms.Controls.miList();
            this.dropOutput = new System.Windows.Forms.ComboBox();
            this.btnTick = new System.Windows.Forms.Button();
            this.tipProvider = new System.Windows.Forms.ToolTip(this.components);
            this.errMode = new System.Windows.Forms.Panel();
            this.pnlNavBar.SuspendLayout();
            this.pnl.SuspendLayout();
            this.errMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlNavBar
            // 
            this.pnlNavBar.Size = new System.Drawing.Size(330, 49);
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new System.Drawing.Point(95, 4);
            this.lblTitle.Size = new System.Drawing.Size(140, 40);
            // 
            // btnDone
            // 
            this.btnDone.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btnDone.Location = new System.Drawing.Point(240, 4);
            // 
            // pnl
            // 
            this.pnl.BackColor = System.Drawing.Color.Gainsboro;
            this.pnl.Controls.Add(this.errMode);
            this.pnl.Controls.Add(this.btnTick);
            this.pnl.Controls.Add(this.lvu);
            this.pnl.Size = new System.Drawing.Size(330, 351);
            // 
            // lvu
            // 
            this.lvu.AllowSectionCollapsing = false;
            this.lvu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvu.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lvu.CellColor = System.Drawing.Color.Empty;
            this.lvu.CellHighlightColor = System.Drawing.Color.AliceBlue;
            this.lvu.DatasetType = typeof(System.Collections.Generic.List<Lanvoza.Core.ListItem>);
            this.lvu.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvu.HeaderHighlightColor = System.Drawing.Color.Empty;
            this.lvu.Location = new System.Drawing.Point(0, 51);
            this.lvu.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.lvu.Name = "lvu";
            this.lvu.SelectedColor = System.Drawing.Color.Empty;
            this.lvu.SelectedIndex = -1;
            this.lvu.ShowRowsCount = false;
            this.lvu.Size = new System.Drawing.Size(330, 298);
            this.lvu.TabIndex = 11;
            this.lvu.ItemClicked += new Lanvoza.Core.ItemClickDelegate(this.lvu_ItemClicked);
            // 
            // dropOutput
            // 
            this.dropOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dropOutput.FormattingEnabled = true;
            this.dropOutput.Location = new System.Drawing.Point(2, 2);
            this.dropOutput.Name = "dropOutput";
            this.dropOutput.Size = new System.Drawing.Size(254, 29);
            this.dropOutput.TabIndex = 12;
            this.dropOutput.SelectedIndexChanged += new System.EventHandler(this.dropOutput_SelectedIndexChanged);
            // 
            // btnTick
            // 
            this.btnTick.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTick.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnTick.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTick.Location = new System.Drawing.Point(296, 12);
            this.btnTick.Name = "btnTick";
            this.btnTick.Size = new System.Drawing.Size(29, 29);
            this.btnTick.TabIndex = 13;
            this.btnTick.Tag = "true";
            this.btnTick.UseVisualStyleBackColor = false;
            this.btnTick.Click += new System.EventHandler(this.btnTick_Click);
            // 
            // errMode
            // 
            this.errMode.BackColor = System.Drawing.Color.Red;
            this.errMode.Controls.Add(this.dropOutput);
            this.errMode.Location = new System.Drawing.Point(10, 10);
            this.errMode.Name = "errMode";
            this.errMode.Size = new System.Drawing.Size(258, 33);
            this.errMode.TabIndex = 14;
            // 
            // frmExportComments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.ClientSize = new System.Drawing.Size(330, 400);
            this.MaximumSize = new System.Drawing.Size(346, 1200);
            this.MinimumSize = new System.Drawing.Size(316, 250);
            this.Name = "frmExportComments";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_Closing);
            this.Load += new System.EventHandler(this.frm_Load);
            this.pnlNavBar.ResumeLayout(false);
            this.pnl.ResumeLayout(false);
            this.errMode.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
        #region constructor
        /// <summary>
        /// Localize runs after InitializeComponent because it fills dropOutput, which the designer
        /// code creates.
        /// </summary>
        public frmExportComments(List<Control> views) : base(views)
        {
            InitializeComponent();
            Localize();
        }
        #endregion
        #region form events
        private void frm_Load(object sender, EventArgs e)
        {
            this.LoadList();
            // LoadList leaves the button offering clear-all, and this call overrides that, so the
            // form opens with nobody chosen and the button offering select-all.
            this.SetAllButtonText(true);
            EnableDoneButton();
        }
        
        private void frm_Closing(object sender, FormClosingEventArgs e)
        {
            SystemSettings.SaveBounds(this);
        }

        #endregion
        #region private methods
        private void Localize()
        {
            // form layout has been done by the designer
            lblTitle.Text = Localized.Item("export.caption");

            // Item order must follow ExportCommentsMode, because btnDone_Click casts the selected
            // index straight to that enum. Index 0 is a prompt, and the email item exists only
            // when the current teacher has an address.
            dropOutput.Items.Add(Localized.Item("SelectOutput"));
            dropOutput.Items.Add(Localized.Item("export.pasteboard"));
            if (MessageBoard.CurrentTeacher.EmailAddress.IsSomething())
            {
                dropOutput.Items.Add(Localized.Item("export.generateEmail"));
                // Setting SelectedIndex raises dropOutput_SelectedIndexChanged before the list
                // exists, which HasSomeoneSelected copes with by returning false. With email
                // available the prompt stays selected, so the teacher must pick an output.
                dropOutput.SelectedIndex = 0;
            }
            else
            {
                // Without email the pasteboard entry is picked by its enum value.
                dropOutput.SelectedIndex = (int)ExportCommentsMode.PastBuffer;
            }
        }

        private void LoadList()
        {
            // load list of students with notes
            _studentList = StudentNotes.ListOfStudentsWithNotes();
            // setup the mini list control
            lvu.WipeAll();
            lvu.DataSets.Add(_studentList);
            cellClass cell;
            int counter = 0;
            // Each student gets a cell whose Row is its list index, which the Cell(0, index)
            // look-ups elsewhere rely on.
            foreach (ListItem li in _studentList)
            {
                cell = new cellClass();
                cell.ID = li.ID;
                cell.Text = li.Text;
                cell.Row = counter;
                lvu.AddCell(cell);
                counter++;
            }

            lvu.ConfigureForDisplay();
            // the toggle select/none button
            SetAllButtonText(false);
        }

        /// <summary>
        /// Tag holds the action the next click will perform. True selects every student and shows
        /// the tick image, and false clears them and shows no image.
        /// </summary>
        private void SetAllButtonText(bool isSelectAll)
        {
            btnTick.Tag = isSelectAll;
            if (isSelectAll)
            {
                tipProvider.SetToolTip(btnTick, Localized.Item("CalendarPopup.SelectAll"));
                btnTick.Image = Resources.tick;
            }
            else
            {
                tipProvider.SetToolTip(btnTick, Localized.Item("CalendarPopup.ClearAll"));
                btnTick.Image = null;
            }
        }

        /// <summary>
        /// Stops at the first chosen cell, so it does less work than SelectedCount. Returns false
        /// while the list is not loaded.
        /// </summary>
        private bool HasSomeoneSelected()
        {
            bool result = false;
            if (_studentList != null)
            {
                cellClass cell;
                for (int index = 0; index < _studentList.Count; index++)
                {
                    cell = (cellClass)lvu.Cell(0, index);
                    if (cell.IsChosen)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        private bool HasNobodySelected()
        {
            return SelectedCount() == 0;
        }

        private bool HasEverySelected()
        {
            // With an empty list this is also true, but lvu_ItemClicked tests HasNobodySelected
            // first.
            return SelectedCount() == _studentList.Count;
        }

        /// <summary>
        /// Counts chosen cells across all rows; for example, three students with the first and
        /// third ticked give 2.
        /// </summary>
        private int SelectedCount()
        {
            int result = 0;
            if (_studentList != null)
            {
                cellClass cell;
                for (int index = 0; index < _studentList.Count; index++)
                {
                    cell = (cellClass)lvu.Cell(0, index);
                    if (cell.IsChosen)
                    {
                        result++;
                    }
                }
            }
            return result;
        }

        private void EnableDoneButton()
        {
            // Done needs both a real output, meaning an index above the prompt at 0, and at least
            // one chosen student.
            btnDone.Enabled = ((dropOutput.SelectedIndex > 0) && HasSomeoneSelected());
        }
        #endregion
        #region control events
        private void dropOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableDoneButton();
            if (dropOutput.SelectedIndex > 0)
            {
                // Gainsboro matches the panel behind, so the red frame disappears once an output
                // is chosen.
                errMode.BackColor = Color.Gainsboro;
            }
            else
            {
                errMode.BackColor = Color.Red;
            }
            btnTick.Focus();
        }

        private void lvu_ItemClicked(int section, int row)
        {
            // btnTick_Click sets IsLoading while it changes every cell, so clicks reported during
            // that time are ignored here.
            if (IsLoading)
            {
                return;
            }
            cellClass cell = (cellClass)lvu.Cell(0, row);
            bool chosen = cell.IsChosen;
            chosen = !chosen;
            cell.IsChosen = chosen;
            // Only the chosen flag records the pick; IsSelected is reset on each click.
            cell.IsSelected = false;
            EnableDoneButton();
            // The toggle button follows the list. With nobody chosen it offers select-all, and
            // with everyone chosen it offers clear-all; a mixed state leaves it as it was.
            if (HasNobodySelected())
            {
                SetAllButtonText(true);
            }
            else
            {
                if (HasEverySelected())
                {
                    SetAllButtonText(false);
                }
            }
        }
        #endregion
        #region overrides
        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void btnDone_Click(object sender, EventArgs e)
        {
            cellClass cell;
            // Chosen students keep list order, and the capacity is the full count, so the list
            // never has to grow.
            List<ListItem> chosenStudents = new List<ListItem>(_studentList.Count);
            for (int index = 0; index < _studentList.Count; index++)
            {
                cell = (cellClass)lvu.Cell(0, index);
                if (cell.IsChosen)
                {
                    chosenStudents.Add(_studentList[index]);
                }
            }
            // Relies on item order matching ExportCommentsMode. Done is only enabled above index
            // 0, so the prompt never reaches this cast.
            ExportMode = (ExportCommentsMode)dropOutput.SelectedIndex;
            Comments = StudentNotes.BuildComments(chosenStudents, ExportMode);
            // OK tells the caller that ExportMode and Comments are set; btnCancel_Click closes
            // without setting them.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        #endregion

        private void btnTick_Click(object sender, EventArgs e)
        {
            cellClass cell;
            // The Tag says which action this click performs, and after the loop the action is
            // flipped so the next click does the opposite.
            bool select = btnTick.Tag.ToBool();
            this.IsLoading = true;
            for (int index = 0; index < _studentList.Count; index++)
            {
                cell = (cellClass)lvu.Cell(0, index);
                cell.IsChosen = select;
            }
            this.IsLoading = false;
            select = !select;
            SetAllButtonText(select);
            EnableDoneButton();
        }
    }
}
