/*
 * Edits a note's recipient, title, body and parent-only flag in a frmBaseEdit popup, working
 * directly on the Note object the caller supplies. On load it lays out and localizes the controls,
 * then copies Note into them while IsLoading is set, so the change handlers ignore those writes.
 * After that, each text edit, checkbox toggle or recipient pick writes straight back into Note.
 * Each of these changes also re-checks Note.IsComplete to enable Done. Title, Note and IsReply
 * must be set before the form loads. When the school disallows teacher messages, the recipient row
 * is hidden and never filled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Popups
{
    public partial class frmMessageToOthers : frmBaseEdit
    {
        private List<Control> _views;

        /// <summary>
        /// Copied into the title label when the form loads.
        /// </summary>
        public string Title { get; set; }
        public Note Note { get; set; }
        /// <summary>
        /// When true, the recipient is shown read-only, the parent-only toggle starts checked, and
        /// focus goes to the body.
        /// </summary>
        public bool IsReply { get; set; }

        public frmMessageToOthers()
        {
            InitializeComponent();
        }

        public frmMessageToOthers(List<Control> views)
            : base(views)
        {
            InitializeComponent();

            // we need only the 'frmMessageToOthers' for the picker
            _views = new List<Control>(1);
            _views.Add(this);
        }

        private void frm_Load(object sender, EventArgs e)
        {
            lblTitle.Text = Title;

            // Without teacher messages the rows below the recipient move up 34 pixels, which is
            // the gap between the recipient row at y=10 and the subject row at y=44. The body also
            // grows by the same 34, so its bottom edge stays where it was.
            if (!MessageBoard.School.AllowTeacherMessages)
            {
                lblTo.Visible = false;
                datRecipient.Visible = false;
                lblSubject.Top -= 34;
                txtSubject.Top -= 34;
                txtBody.Top -= 34;
                txtBody.Height += 34;
            }

            Localize();

            PopulateControls();

            // EnableDoneButton runs last, so it sees the Note as loaded, including the
            // IsParentOnly flag set for replies.
            EnableDoneButton();
        }

        private void frmMessageToOthers_Activated(object sender, EventArgs e)
        {
            // Picks the initial focus. The subject gets it when there is no recipient row, and the
            // body gets it for replies, whose recipient is fixed. Otherwise focus goes to
            // btnDummy, which sits off-screen at x=-65, so no visible field starts focused.
            if (!MessageBoard.School.AllowTeacherMessages)
            {
                txtSubject.Focus();
                return;
            }

            if (IsReply)
            {
                txtBody.Focus();
                return;
            }

            btnDummy.Focus();
        }

        private void frm_Closing(object sender, FormClosingEventArgs e)
        {
            // Bounds are saved on every close, whether through Done or Cancel.
            SystemSettings.SaveBounds(this);
        }

        private void Localize()
        {
            // lblTo is localized only when teacher messages are allowed, since it stays hidden
            // otherwise.
            if (MessageBoard.School.AllowTeacherMessages)
            {
                lblTo.Text = Localized["To"];
            }

            lblSubject.Text = Localized["Title"];
            lblParentOnly.Text = Localized["ParentOnly"];

            txtSubject.Placeholder = Localized["BizNote.Subject"];
            txtBody.Placeholder = Localized["Message"];
        }

        private void PopulateControls()
        {
            // IsLoading makes txt_TextChanged and chk_CheckedChanged return early, so the writes
            // below neither copy text back into Note nor toggle the checkbox state a second time.
            IsLoading = true;

            if (MessageBoard.School.AllowTeacherMessages)
            {
                // note recipient
                if (IsReply)
                {
                    datRecipient.Text = Note.Recipient;

                    // single recipient only
                    datRecipient.ReadOnly = true;
                }
                else
                {
                    // For a new note the recipient field shows a grey localized prompt until a
                    // recipient is picked.
                    datRecipient.Text = Localized["Recipient"];
                    datRecipient.ForeColor = Color.Gray;
                }
            }

            // title
            txtSubject.Text = Note.Title;

            // body
            txtBody.Text = Localized.ToCrLf(Note.Body);

            // Replies start with the toggle checked, and the note with it. The CheckedChanged
            // handler returns early here, so Note.IsParentOnly is set as well.
            if (IsReply)
            {
                MiControls.SetCheckbuttonState(chk, true);
                Note.IsParentOnly = true;
            }

            IsLoading = false;

            // Validity is set after IsLoading is cleared, and only for recipient and title; the
            // body's flag is first set by txt_TextChanged.
            datRecipient.IsValid = Note.IsValid(DataItem.Note_Recipient);
            txtSubject.IsValid = Note.IsValid(DataItem.Note_Title);
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void btnDone_Click(object sender, EventArgs e)
        {
            // The caller gets an OK result only from Done; Cancel closes without setting
            // DialogResult here.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Launch a new recipient picker form
        /// </summary>
        private void datRecipient_Click(object sender, EventArgs e)
        {
            // launch the recipient picker form
            frmClassPicker frm = new frmClassPicker();
            frm.Name = "frmClassPicker";

            // The picker starts from the note's current class and audience.
            frm.ClassID = Note.ClassID;
            frm.ForStudents = Note.ForStudents;

            // position the form
            Point location;

            // A saved picker location wins. Otherwise the picker is placed relative to this form:
            // with datRecipient at Left 80 and Top 10, it opens 210 pixels right of this form's
            // left edge and 10 plus the nav bar height minus 20 below its top.
            if (SystemSettings.HasSetting(frm, "Location"))
            {
                // restore saved location
                location = SystemSettings.Bounds(frm, this).Location;
            }
            else
            {
                // get the default size
                SystemSettings.Bounds(frm, this);
                location = Location;

                // adjust to the recipient label
                location.X += datRecipient.Left + 130;
                location.Y += datRecipient.Top + pnlNavBar.Height - 20;
            }
            frm.Location = location;

            // show class picker

            frm.ShowDialog();
            // Only an OK result copies the choice back. The recipient text, its validity and the
            // Done button are then refreshed from the updated Note.
            if (frm.DialogResult == DialogResult.OK)
            {
                Note.ClassID = frm.ClassID;
                Note.ForStudents = frm.ForStudents;

                datRecipient.Text = Note.Recipient;
                datRecipient.IsValid = Note.IsValid(DataItem.Note_Recipient);
                EnableDoneButton();
            }
            // Disposed explicitly because a form shown with ShowDialog is not disposed when it
            // closes.
            frm.Dispose();
        }

        /// <summary>
        /// Handle subject or body text changes 
        /// </summary>
        private void txt_TextChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                // 'PopulateControls'!
                return;
            }

            // This handler is wired to both MiTextChanged and TextChanged of the subject and body
            // boxes, so the sender is one of those two miEditText controls.
            miEditText miTxt = (miEditText)sender;

            switch (miTxt.DataItem)
            {
                case DataItem.Note_Title:
                    // Text is trimmed before storing. The body is also passed through ToLf,
                    // undoing the ToCrLf applied when it was loaded.
                    Note.Title = txtSubject.Text.Trim();
                    break;

                case DataItem.Note_Body:
                    Note.Body = Localized.ToLf(txtBody.Text.Trim());
                    break;
            }

            // Only the edited field's validity flag is refreshed; Done still depends on the whole
            // Note.
            miTxt.IsValid = Note.IsValid(miTxt.DataItem);
            EnableDoneButton();
        }

        /// <summary>
        /// Enable the Done-button if all is OK
        /// </summary>
        private void EnableDoneButton()
        {
            btnDone.Enabled = Note.IsComplete();
        }

        private void chk_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                // 'PopulateControls'!
                return;
            }

            // SetCheckbuttonState is called here without an explicit state, unlike the reply path
            // in PopulateControls. The note then takes the checkbox's Checked value.
            MiControls.SetCheckbuttonState(chk);
            Note.IsParentOnly = chk.Checked;
        }
    }
}
