/*
 * Grid column type that marks which column shows the tree. Its cells are TreeGridViewCell, and
 * OnDataGridViewChanged caches the owning TreeGridView. Cells reach node lookup and toggling
 * through the column, which also draws the expand/collapse glyph. Sorting is turned off.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TreeGridViewLib
{
    // Type of the column used by TreeGrid
    public class TreeGridViewColumn : DataGridViewColumn
    {
        // Gets or sets the template for cells created by this column
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }

            set
            {
                // Null is allowed, and any other template type that fails the TreeGridViewCell
                // check throws.
                if (value != null && !value.GetType().IsAssignableFrom(typeof(TreeGridViewCell)))
                {
                    throw new InvalidCastException("Must be TreeGridViewCell");
                }
                base.CellTemplate = value;
            }
        }

        // TreeGrid parent
        private TreeGridView m_GridView;

        // Constructor of TreeGridViewColumn
        public TreeGridViewColumn() : base(new TreeGridViewCell())
        {
            SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        // Clone
        public override object Clone()
        {
            TreeGridViewColumn c = base.Clone() as TreeGridViewColumn;

            return c;
        }

        // Returns node reference by index
        public TreeNode GetTreeNode(int RowIndex)
        {
            // The cached grid is only set once the column has been added to a TreeGridView.
            return m_GridView.GetTreeNode(RowIndex);
        }

        // Calls TreeGridView.ToggleRow for specified row
        public void ToggleRow(int RowIndex)
        {
            m_GridView.ToggleRow(RowIndex);
        }

        // Called by cell when tree glyph draws
        public void DrawGlyph(Graphics graphics, Rectangle rect, bool expanded)
        {
            int height = 8;
            int width = 8;
            // The box is 8 by 8, centred in rect. A horizontal bar makes a minus sign, and a
            // vertical bar is added when the node is collapsed to make a plus.
            int x = rect.X + rect.Width / 2 - 4;
            int y = rect.Y + rect.Height / 2 - 4;

            graphics.DrawRectangle(new Pen(SystemBrushes.ControlDark), x, y, width, height);
            graphics.FillRectangle(new SolidBrush(Color.White), x + 1, y + 1, width - 1, height - 1);

            graphics.DrawLine(new Pen(new SolidBrush(Color.Black)), x + 2, y + 4, x + width - 2, y + 4);
            if (!expanded)
            {
                graphics.DrawLine(new Pen(new SolidBrush(Color.Black)), x + 4, y + 2, x + 4, y + height - 2);
            }
        }

        protected override void OnDataGridViewChanged()
        {
            // Runs when the column joins or leaves a grid. Grid types rejected by the check throw
            // InvalidCastException. On removal, m_GridView becomes null.
            if (this.DataGridView != null && !this.DataGridView.GetType().IsAssignableFrom(typeof(TreeGridView)))
            {
                throw new InvalidCastException("Must be TreeGridView");
            }

            m_GridView = this.DataGridView as TreeGridView;
        }
    }
}
