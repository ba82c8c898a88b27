using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Popups
{
    partial class frmBehaviourEdit
    {
        private System.ComponentModel.IContainer components;
        private miEditText txtComment;
        private ListBox lstComments;
        private Label lblIcon;
        private FlowLayoutPanel pnlIcons;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtComment = new miEditText();
            this.lstComments = new ListBox();
            this.lblIcon = new Label();
            this.pnlIcons = new FlowLayoutPanel();
            this.pnlNavBar.SuspendLayout();
            this.pnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDone
            // 
            this.btnDone.FlatAppearance.BorderColor = Color.Gray;
            // 
            // pnl
            // 
            this.pnl.Size = new Size(500, 401);
            this.pnl.Controls.Add(this.pnlIcons);
            this.pnl.Controls.Add(this.lblIcon);
            this.pnl.Controls.Add(this.lstComments);
            this.pnl.Controls.Add(this.txtComment);
            // 
            // txtComment
            // 
            this.txtComment.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtComment.BackColor = Color.DarkGray;
            this.txtComment.DataItem = DataItem.None;
            this.txtComment.DisabledColor = Color.Empty;
            this.txtComment.Error = null;
            this.txtComment.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtComment.Location = new Point(10, 10);
            this.txtComment.Margin = new Padding(4, 5, 4, 5);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.OwnerForm = null;
            this.txtComment.Placeholder = "{Comment}";
            this.txtComment.ReadOnly = false;
            this.txtComment.SelectionLength = 0;
            this.txtComment.SelectionStart = 0;
            this.txtComment.Size = new Size(480, 70);
            this.txtComment.TabIndex = 10;
            this.txtComment.Text = "{Comment}";
            this.txtComment.UseSystemPasswordChar = false;
            this.txtComment.MiTextChanged += new MiTextChangedDelegate(this.txt_TextChanged);
            this.txtComment.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // lstComments
            // 
            this.lstComments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstComments.BackColor = Color.WhiteSmoke;
            this.lstComments.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lstComments.IntegralHeight = false;
            this.lstComments.Location = new Point(10, 90);
            this.lstComments.Name = "lstComments";
            this.lstComments.Size = new Size(480, 186);
            this.lstComments.TabIndex = 11;
            this.lstComments.SelectedIndexChanged += new System.EventHandler(this.lstComments_SelectedIndexChanged);
            // 
            // lblIcon
            // 
            this.lblIcon.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblIcon.ForeColor = Color.FromArgb(54, 121, 179);
            this.lblIcon.Location = new Point(10, 282);
            this.lblIcon.Name = "lblIcon";
            this.lblIcon.Size = new Size(200, 22);
            this.lblIcon.TabIndex = 20;
            this.lblIcon.Text = "{icon}";
            // 
            // pnlIcons
            // 
            this.pnlIcons.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlIcons.AutoScroll = true;
            this.pnlIcons.BackColor = Color.WhiteSmoke;
            this.pnlIcons.Location = new Point(10, 308);
            this.pnlIcons.Name = "pnlIcons";
            this.pnlIcons.Size = new Size(480, 84);
            this.pnlIcons.TabIndex = 12;
            // 
            // frmBehaviourEdit
            // 
            this.AutoScaleDimensions = new SizeF(9F, 21F);
            this.ClientSize = new Size(500, 450);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MaximumSize = new Size(1024, 768);
            this.MinimumSize = new Size(400, 400);
            this.Name = "frmBehaviourEdit";
            this.FormClosing += new FormClosingEventHandler(this.frm_Closing);
            this.Load += new System.EventHandler(this.frm_Load);
            this.pnlNavBar.ResumeLayout(false);
            this.pnl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
