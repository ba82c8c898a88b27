/*
 * Shows a pop-up tree of Info or Help references, chosen by InfoType, and hands back the ID and
 * text of the item the user clicks. On Load a Graphics object measures every caption while the
 * tree is built recursively from the top group, and the widest caption fixes the form width. The
 * form then opens with its right edge at AnchorPoint.X. Clicking a leaf closes with OK and fills
 * ID and Title, clicking a group toggles it, and Escape closes through a hidden cancel button.
 * InfoType and AnchorPoint must be set before the form loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Lanvoza.Core;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms.Popups
{
    /// <summary>
    /// A form to handle live/local help information
    /// Live consists of a nested tree
    /// Local is the standard list of help
    /// </summary>
    public class frmInfoList : Form
    {
        #region properties
        /// <summary>
        /// Get the native reference ID of whichever item the user clicks
        /// </summary>
        public int ID
        {
            // Holds -1 if the last leaf clicked was a document that cannot be opened, so read it
            // only after an OK result.
            get
            {
                return _ID;
            }
        }

        /// <summary>
        /// Get the title of whichever item the user clicks
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
        }

        /// <summary>
        /// Get/set the anchor position externally
        /// </summary>
        public Point AnchorPoint { get; set; }

        /// <summary>
        /// Get/set the handling type - External or Inbuilt
        /// </summary>
        public WebType InfoType { get; set; }
        #endregion
        #region fields
        private int _ID;
        private string _title;
        private TreeNode _rootNode;
        /// <summary>
        /// Widest caption in pixels plus its indent allowance, raised by each measured node from a
        /// start of 0.
        /// </summary>
        private int _maxWidth;
        /// <summary>
        /// Valid only during Load, where it is created and then disposed once measuring is done.
        /// </summary>
        private Graphics _graphics;
        #endregion
        #region component designer
        private IContainer components;
        private TreeView tvu;
        /// <summary>
        /// Placed off screen at x -55 and registered as CancelButton, so its only use is closing
        /// the form with Escape.
        /// </summary>
        private Button btnCancel;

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
            this.tvu = new System.Windows.Forms.TreeView();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tvu
            // 
            this.tvu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvu.FullRowSelect = true;
            this.tvu.Location = new System.Drawing.Point(0, 0);
            this.tvu.Name = "tvu";
            this.tvu.ShowRootLines = false;
            this.tvu.Size = new System.Drawing.Size(284, 262);
            this.tvu.TabIndex = 1;
            this.tvu.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvu_NodeMouseClick);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(-55, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(40, 34);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmInfoList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tvu);
            this.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInfoList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.frmInfoList_Load);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
        #region constructor
        public frmInfoList()
        {
            InitializeComponent();
        }
        #endregion
        #region form events
        private void frmInfoList_Load(object sender, EventArgs e)
        {
            _graphics = this.CreateGraphics();
            int parentID = LoadParentNode();
            // The root's own children pass isRootNode as true and get the smaller indent.
            LoadNodes(parentID, _rootNode, true);
            // Adds a few pixels of margin; for example, a widest caption measured at 120.3 px is
            // rounded up to 121, plus a 30 indent gives 151, and the form becomes 157 wide.
            _maxWidth += 6;
            _rootNode.Expand();
            // The form sits to the left of AnchorPoint, so its right edge lands on AnchorPoint.X.
            // Min and max widths both equal _maxWidth, so only the height, from 300 to 2000, can
            // change.
            this.Location = new Point(this.AnchorPoint.X - _maxWidth, this.AnchorPoint.Y);
            this.Size = new Size(_maxWidth, 300);
            this.MaximumSize = new Size(_maxWidth, 2000);
            this.MinimumSize = new Size(_maxWidth, 300);
            _graphics.Dispose();
        }
        #endregion
        #region private methods
        private int LoadParentNode()
        {
            int result;
            string title;
            switch (this.InfoType)
            {
                case WebType.Info:
                    result = InfoGroup.TopGroupID();
                    InfoGroup group = new InfoGroup();
                    group.LoadData(result);
                    title = group.GroupName;
                    break;
                case WebType.Help:
                    result = HelpGroup.TopGroupID();
                    HelpGroup helpGroup = new HelpGroup();
                    helpGroup.LoadData(result);
                    title = helpGroup.GroupName;
                    break;
                default:
                    // Any InfoType other than Info or Help throws, so the property must be set
                    // before the form is shown.
                    throw new InvalidOperationException("Unknown WebType parameter");
            }

            _rootNode = new TreeNode(title);
            // The root's Tag is never read as an ID, because clicks on a node without a parent
            // only expand it.
            _rootNode.Tag = -1;
            tvu.Nodes.Add(_rootNode);
            SizeF sz = _graphics.MeasureString(title, this.Font);
            // The root title gets 10 pixels of slack.
            int testWidth = (int)Math.Ceiling(sz.Width) + 10;
            if (testWidth > _maxWidth)
            {
                _maxWidth = testWidth;
            }
            return result;
        }

        private void LoadNodes(int groupID, TreeNode parentNode, bool isRootNode)
        {
            TreeNode node;
            List<Core.WebReference> list;
            // Indent allowance is 30 for items directly under the root and 60 for every deeper
            // level.
            int offset = (isRootNode) ? 30 : 60;
            switch (this.InfoType)
            {
                case WebType.Info:
                    list = InfoList.Items(groupID);
                    break;
                case WebType.Help:
                    list = HelpList.Items(groupID);
                    break;
                default:
                    throw new InvalidOperationException("InfoType should be Info or Help");
            }
            bool hasReader = Common.HasPDFViewer;
            foreach (Core.WebReference reference in list)
            {
                node = new TreeNode(reference.Caption);
                node.Tag = reference.ID;
                if (reference.ContentType == InfoContent.Document)
                {
                    if (!hasReader)
                    {
                        node.ForeColor = Color.Silver;
                        // A document is greyed and tagged -1 when no PDF viewer exists, and the
                        // click handler turns -1 into a message instead of a result.
                        node.Tag = -1;
                    }
                }
                parentNode.Nodes.Add(node);
                // Width is measured before " >" is appended to group headers, so that suffix is
                // not counted.
                SizeF sz = _graphics.MeasureString(reference.Caption, this.Font);
                int testWidth = (int)Math.Ceiling(sz.Width) + offset;
                if (testWidth > _maxWidth)
                {
                    _maxWidth = testWidth;
                }
                if (reference.IsGroupHeader)
                {
                    node.ForeColor = Color.Blue;
                    node.Text = reference.Caption + "  >";
                    // Recurses with the header's ID as the group, and every nested level uses the
                    // 60 offset.
                    LoadNodes(reference.ID, node, false);
                }
            }
        }
        #endregion
        #region control events
        private void tvu_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only the root has no parent, and clicking it just expands it.
            if (e.Node.Parent == null)
            {
                e.Node.Expand();
                return;
            }
            // A node with no children counts as a leaf, and that includes a group header whose
            // group is empty.
            if (e.Node.GetNodeCount(false) == 0)
            {
                // Tags hold int IDs or -1, so parsing the tag's text recovers the ID.
                _ID = int.Parse(e.Node.Tag.ToString());
                if (_ID == -1)
                {
                    // No PDF viewer
                    frmMessageBox f = new frmMessageBox();
                    f.Show("No PDF Reader installed. Please install one.", "PDF Reader",
                        new Size(350, 117));
                    return;
                }
                // Title takes the node text as shown in the tree.
                _title = e.Node.Text;
                DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else if (tvu.HitTest(e.Location).Location != TreeViewHitTestLocations.PlusMinus)   // the tree toggles its own sign
            {
                // Group nodes toggle on a click anywhere except the plus/minus sign, which the
                // tree already toggles itself.
                if (e.Node.IsExpanded)
                {
                    e.Node.Collapse();
                }
                else
                {
                    e.Node.Expand();
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
