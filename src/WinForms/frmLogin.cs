/*
 * Collects a school, user key and password into a LoginController, and keeps the sign-in button
 * enabled only while the controller reports them complete. A click locks the fields and starts a
 * LOGINCHECK attempt. The controller's completion event is passed to the UI thread, where a Local
 * or Online result closes the form with OK and any other result shows a message and unlocks the
 * fields.
 */
using System;
using System.Windows.Forms;
using Lanvoza.Core;

namespace Lanvoza.WinForms
{
    /// <summary>
    /// The sign-in window over LoginController. A local or online sign-in closes it with OK.
    /// </summary>
    public partial class frmLogin : Form
    {
        private LoginController _controller;

        public frmLogin()
        {
            InitializeComponent();

            // This must exist before txtSchool.Text is set below, because that assignment runs
            // txt_TextChanged, which writes to the controller.
            _controller = new LoginController();
            _controller.LoginAttemptCompleted += controller_LoginAttemptCompleted;

            // Filling the box runs txt_TextChanged, which hands the text to the controller.
            txtSchool.Text = MessageBoard.Settings.LastSchoolIdentifier;
            lblMessage.Text = null;

            EnableSignInButton();
        }

        private void frm_Shown(object sender, EventArgs e)
        {
            if (txtSchool.Text.HasContent())
                txtUserKey.Focus();
        }

        private void txt_TextChanged(object sender, EventArgs e)
        {
            _controller.SchoolIdentifier = txtSchool.Text.Trim();
            _controller.UserKey = txtUserKey.Text.Trim();
            // The school and user key are trimmed, but the password is passed on exactly as typed.
            _controller.Password = txtPassword.Text;

            EnableSignInButton();
        }

        private void EnableSignInButton()
        {
            btnSignIn.Enabled = _controller.IsComplete;
        }

        private void btnSignIn_Click(object sender, EventArgs e)
        {
            pnlFields.Enabled = false;
            btnSignIn.Enabled = false;
            lblMessage.Text = "Signing in...";

            // The fields stay locked until LoginCompleted runs, so a second attempt cannot start
            // during this one.
            _controller.PerformLogin("LOGINCHECK", true);
        }

        /// <summary>
        /// Raised on the controller's worker thread: the answer is handed to the UI thread.
        /// </summary>
        private void controller_LoginAttemptCompleted(LoginMode mode)
        {
            BeginInvoke(new Action<LoginMode>(LoginCompleted), mode);
        }

        private void LoginCompleted(LoginMode mode)
        {
            switch (mode)
            {
                case LoginMode.Local:
                case LoginMode.Online:
                    DialogResult = DialogResult.OK;
                    Close();
                    // This returns without unlocking the fields, because the form is closing.
                    return;
                case LoginMode.WrongUserType:
                    lblMessage.Text = "This is not a teacher's user key.";
                    break;
                default:
                    lblMessage.Text = "Sign-in failed: check the school, user key and password.";
                    break;
            }

            pnlFields.Enabled = true;
            EnableSignInButton();
            txtPassword.Focus();
            txtPassword.SelectAll();
        }
    }
}
