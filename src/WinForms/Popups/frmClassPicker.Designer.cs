using System.Drawing;
using System.Windows.Forms;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Popups
{
    partial class frmClassPicker {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private miList lvuClasses;
        protected System.Windows.Forms.Panel pnlNavBar;
        protected System.Windows.Forms.Button btnCancel;
        protected System.Windows.Forms.Button btnDone;
        protected System.Windows.Forms.Label lblTitle;
        private Panel line;
        private Panel pnlStudents;
        private miList lvuStudents;
        protected Button btnAll;
        protected Panel pnlButton;
        private System.Windows.Forms.Timer tmr;
        private Panel pnlClasses;
        protected Button btnBack;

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
            this.lvuClasses = new miList();
            this.pnlNavBar = new System.Windows.Forms.Panel();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.line = new System.Windows.Forms.Panel();
            this.pnlStudents = new System.Windows.Forms.Panel();
            this.lvuStudents = new miList();
            this.pnlButton = new System.Windows.Forms.Panel();
            this.btnAll = new System.Windows.Forms.Button();
            this.tmr = new System.Windows.Forms.Timer(this.components);
            this.pnlClasses = new System.Windows.Forms.Panel();
            this.pnlNavBar.SuspendLayout();
            this.pnlStudents.SuspendLayout();
            this.pnlButton.SuspendLayout();
            this.pnlClasses.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvuClasses
            // 
            this.lvuClasses.AllowSectionCollapsing = false;
            this.lvuClasses.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lvuClasses.CellColor = System.Drawing.Color.Empty;
            this.lvuClasses.CellHighlightColor = System.Drawing.Color.Empty;
            this.lvuClasses.DatasetType = typeof(System.Collections.Generic.List<Lanvoza.Core.ListItem>);
            this.lvuClasses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvuClasses.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lvuClasses.HeaderHighlightColor = System.Drawing.Color.Empty;
            this.lvuClasses.Location = new System.Drawing.Point(0, 0);
            this.lvuClasses.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.lvuClasses.Name = "lvuClasses";
            this.lvuClasses.SelectedColor = System.Drawing.Color.Empty;
            this.lvuClasses.SelectedIndex = -1;
            this.lvuClasses.ShowRowsCount = false;
            this.lvuClasses.Size = new System.Drawing.Size(222, 251);
            this.lvuClasses.TabIndex = 0;
            this.lvuClasses.ItemClicked += new Lanvoza.Core.ItemClickDelegate(this.lvuClasses_ItemClicked);
            // 
            // pnlNavBar
            // 
            this.pnlNavBar.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlNavBar.Controls.Add(this.btnBack);
            this.pnlNavBar.Controls.Add(this.btnCancel);
            this.pnlNavBar.Controls.Add(this.btnDone);
            this.pnlNavBar.Controls.Add(this.lblTitle);
            this.pnlNavBar.Controls.Add(this.line);
            this.pnlNavBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlNavBar.Location = new System.Drawing.Point(0, 0);
            this.pnlNavBar.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.pnlNavBar.Name = "pnlNavBar";
            this.pnlNavBar.Size = new System.Drawing.Size(330, 49);
            this.pnlNavBar.TabIndex = 2;
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.White;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.ForeColor = System.Drawing.Color.Black;
            this.btnBack.Location = new System.Drawing.Point(4, 4);
            this.btnBack.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(90, 40);
            this.btnBack.TabIndex = 5;
            this.btnBack.Text = "<";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Visible = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.Location = new System.Drawing.Point(4, 4);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 40);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDone
            // 
            this.btnDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDone.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnDone.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btnDone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDone.ForeColor = System.Drawing.Color.White;
            this.btnDone.Location = new System.Drawing.Point(236, 4);
            this.btnDone.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(90, 40);
            this.btnDone.TabIndex = 3;
            this.btnDone.UseVisualStyleBackColor = false;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 12.75F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(121)))), ((int)(((byte)(179)))));
            this.lblTitle.Location = new System.Drawing.Point(86, 3);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(158, 40);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "Select Student";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // line
            // 
            this.line.BackColor = System.Drawing.Color.Gray;
            this.line.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.line.Location = new System.Drawing.Point(0, 48);
            this.line.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.line.Name = "line";
            this.line.Size = new System.Drawing.Size(330, 1);
            this.line.TabIndex = 1;
            // 
            // pnlStudents
            // 
            this.pnlStudents.BackColor = System.Drawing.Color.White;
            this.pnlStudents.Controls.Add(this.lvuStudents);
            this.pnlStudents.Controls.Add(this.pnlButton);
            this.pnlStudents.Location = new System.Drawing.Point(350, 49);
            this.pnlStudents.Name = "pnlStudents";
            this.pnlStudents.Size = new System.Drawing.Size(330, 216);
            this.pnlStudents.TabIndex = 3;
            // 
            // lvuStudents
            // 
            this.lvuStudents.AllowSectionCollapsing = false;
            this.lvuStudents.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lvuStudents.CellColor = System.Drawing.Color.Empty;
            this.lvuStudents.CellHighlightColor = System.Drawing.Color.Empty;
            this.lvuStudents.DatasetType = typeof(System.Collections.Generic.List<Lanvoza.Core.ListItem>);
            this.lvuStudents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvuStudents.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lvuStudents.HeaderHighlightColor = System.Drawing.Color.Empty;
            this.lvuStudents.Location = new System.Drawing.Point(0, 54);
            this.lvuStudents.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.lvuStudents.Name = "lvuStudents";
            this.lvuStudents.SelectedColor = System.Drawing.Color.Empty;
            this.lvuStudents.SelectedIndex = -1;
            this.lvuStudents.ShowRowsCount = false;
            this.lvuStudents.Size = new System.Drawing.Size(330, 162);
            this.lvuStudents.TabIndex = 8;
            this.lvuStudents.ItemClicked += new Lanvoza.Core.ItemClickDelegate(this.lvuStudents_ItemClicked);
            // 
            // pnlButton
            // 
            this.pnlButton.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlButton.Controls.Add(this.btnAll);
            this.pnlButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlButton.Location = new System.Drawing.Point(0, 0);
            this.pnlButton.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(330, 54);
            this.pnlButton.TabIndex = 7;
            // 
            // btnAll
            // 
            this.btnAll.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnAll.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btnAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAll.ForeColor = System.Drawing.Color.White;
            this.btnAll.Location = new System.Drawing.Point(24, 7);
            this.btnAll.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(282, 40);
            this.btnAll.TabIndex = 0;
            this.btnAll.Tag = "false";
            this.btnAll.Text = "Select All";
            this.btnAll.UseVisualStyleBackColor = false;
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // tmr
            // 
            this.tmr.Interval = 1;
            this.tmr.Tick += new System.EventHandler(this.tmr_Tick);
            // 
            // pnlClasses
            // 
            this.pnlClasses.Controls.Add(this.lvuClasses);
            this.pnlClasses.Location = new System.Drawing.Point(0, 49);
            this.pnlClasses.Name = "pnlClasses";
            this.pnlClasses.Size = new System.Drawing.Size(222, 251);
            this.pnlClasses.TabIndex = 4;
            // 
            // frmClassPicker
            // 
            this.ClientSize = new System.Drawing.Size(330, 162);
            this.Controls.Add(this.pnlClasses);
            this.Controls.Add(this.pnlStudents);
            this.Controls.Add(this.pnlNavBar);
            this.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(346, 2000);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(346, 200);
            this.Name = "frmClassPicker";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_Closing);
            this.Load += new System.EventHandler(this.frm_Load);
            this.Resize += new System.EventHandler(this.frmClassPicker_Resize);
            this.pnlNavBar.ResumeLayout(false);
            this.pnlStudents.ResumeLayout(false);
            this.pnlButton.ResumeLayout(false);
            this.pnlClasses.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
