using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lanvoza.Core;

namespace Lanvoza.WinForms.Controls
{
    /// <summary>
    /// A scrolling list of sections. AddHeader starts a section; cells added before any header go
    /// into a section 0 without one. Rows count from 0 within their section, and DataSets[N] is
    /// the list the caller pairs with section N. ItemClicked gives (section, row) of a clicked
    /// cell, HeaderClicked the section of a clicked header.
    /// </summary>
    public class miList : Panel
    {
        public event ItemClickDelegate ItemClicked;
        public event HeaderClickDelegate HeaderClicked;

        private readonly List<List<cellBase>> _sections = new List<List<cellBase>>();
        private readonly List<cellHeader> _headers = new List<cellHeader>();
        private cellBase _selected;
        private bool _isLayingOut;

        #region properties
        /// <summary>
        /// When set, a header click opens or closes its section.
        /// </summary>
        public bool AllowSectionCollapsing { get; set; }
        public Color CellColor { get; set; }
        public Color CellHighlightColor { get; set; }
        public Color HeaderHighlightColor { get; set; }
        public Color SelectedColor { get; set; }
        public System.Type DatasetType { get; set; }
        /// <summary>
        /// A header shows the number of rows of its section.
        /// </summary>
        public bool ShowRowsCount { get; set; }
        /// <summary>
        /// Any List&lt;T&gt;; the Unpack methods hand back the very list added.
        /// </summary>
        public List<IList> DataSets { get; } = new List<IList>();

        /// <summary>
        /// Row of the selected cell, or -1. Setting -1 clears the selection, a row selects that
        /// row of section 0.
        /// </summary>
        public int SelectedIndex
        {
            get { return (_selected == null) ? -1 : _selected.Row; }
            set
            {
                if (value < 0)
                    Select(null);
                else
                    SelectCell(0, value);
            }
        }
        #endregion

        public miList()
        {
            AutoScroll = true;
            DatasetType = typeof(List<ListItem>);
        }

        #region public methods
        public void WipeAll()
        {
            SuspendLayout();
            foreach (List<cellBase> section in _sections)
                foreach (cellBase cell in section)
                    cell.Dispose();
            foreach (cellHeader header in _headers)
                if (header != null)
                    header.Dispose();
            _sections.Clear();
            _headers.Clear();
            DataSets.Clear();
            _selected = null;
            AutoScrollPosition = Point.Empty;
            AutoScrollMinSize = Size.Empty;
            ResumeLayout();
        }

        public cellHeader AddHeader(string text)
        {
            cellHeader header = new cellHeader { Text = text, Row = -1, Section = _sections.Count, Visible = false };
            _headers.Add(header);
            _sections.Add(new List<cellBase>());
            Controls.Add(header);
            return header;
        }

        /// <summary>
        /// Adds the cell to the last section and sets its Row.
        /// </summary>
        public void AddCell(cellBase cell)
        {
            if (_sections.Count == 0)
            {
                _headers.Add(null);
                _sections.Add(new List<cellBase>());
            }
            List<cellBase> section = _sections[_sections.Count - 1];
            cell.Section = _sections.Count - 1;
            cell.Row = section.Count;
            cell.Visible = false;
            section.Add(cell);
            Controls.Add(cell);
        }

        public cellBase Cell(int section, int row)
        {
            return _sections[section][row];
        }

        public void SelectCell(int section, int row)
        {
            Select(Cell(section, row));
        }

        /// <summary>
        /// Removes a row of section 0 (lists of one section); the rows after it move up.
        /// </summary>
        public void RemoveCell(int row)
        {
            List<cellBase> section = _sections[0];
            cellBase cell = section[row];
            if (cell == _selected)
                _selected = null;
            section.RemoveAt(row);
            cell.Dispose();
            for (int i = row; i < section.Count; i++)
                section[i].Row = i;
        }

        /// <summary>
        /// Lays the headers and cells out top to bottom; cells of a closed section are hidden.
        /// Call it after filling the list and after changing what a cell shows.
        /// </summary>
        public void ConfigureForDisplay()
        {
            if (_isLayingOut)
                return;
            _isLayingOut = true;
            SuspendLayout();
            // The cells fill the width inside the border, less the scroll bar when they overflow.
            int border = (BorderStyle == BorderStyle.None) ? 0 : (BorderStyle == BorderStyle.FixedSingle) ? 2 : 4;
            int width = Width - border;
            if (LayOut(width) > Height - border)
                LayOut(width - SystemInformation.VerticalScrollBarWidth);
            ResumeLayout();
            _isLayingOut = false;
        }

        /// <summary>
        /// Scrolls the selected cell into view.
        /// </summary>
        public void EnsureVisible()
        {
            if (_selected != null && _selected.Visible)
                ScrollControlIntoView(_selected);
        }

        public List<Student> UnpackStudents(int section)
        {
            return (List<Student>)DataSets[section];
        }

        public List<Behaviour> UnpackBehaviours(int section)
        {
            return (List<Behaviour>)DataSets[section];
        }
        #endregion

        #region private methods
        /// <summary>
        /// Places every cell at the given width and returns the height of them all.
        /// </summary>
        private int LayOut(int width)
        {
            Point scroll = AutoScrollPosition;
            int y = 0;
            for (int s = 0; s < _sections.Count; s++)
            {
                cellHeader header = _headers[s];
                bool isOpen = true;
                if (header != null)
                {
                    y += Place(header, y, width, scroll);
                    isOpen = header.IsExpanded || !AllowSectionCollapsing;
                }
                foreach (cellBase cell in _sections[s])
                {
                    if (isOpen)
                        y += Place(cell, y, width, scroll);
                    else
                        cell.Visible = false;
                }
            }
            AutoScrollMinSize = new Size(0, y);
            return y;
        }

        private int Place(cellBase cell, int y, int width, Point scroll)
        {
            int height = cell.CellHeight(width);
            cell.Bounds = new Rectangle(scroll.X, y + scroll.Y, width, height);
            cell.Visible = true;
            return height;
        }

        private void Select(cellBase cell)
        {
            if (_selected != null && _selected != cell && !_selected.IsDisposed)
                _selected.IsSelected = false;
            _selected = cell;
            if (cell != null)
                cell.IsSelected = true;
        }

        internal int RowsCount(int section)
        {
            return _sections[section].Count;
        }

        /// <summary>
        /// Called by a cell on a click: a header opens or closes its section, a cell is selected.
        /// </summary>
        internal void CellClicked(cellBase cell)
        {
            cellHeader header = cell as cellHeader;
            if (header != null)
            {
                if (AllowSectionCollapsing)
                {
                    header.IsExpanded = !header.IsExpanded;
                    ConfigureForDisplay();
                }
                HeaderClicked?.Invoke(header.Section);
                return;
            }
            if (!cell.AllowsClick)
                return;
            Select(cell);
            ItemClicked?.Invoke(cell.Section, cell.Row);
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_sections.Count > 0)
                ConfigureForDisplay();
        }
        #endregion
    }
}
