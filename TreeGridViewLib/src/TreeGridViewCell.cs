/*
 * Text cell for the tree column. Before drawing the text, it shifts the text right to make room
 * for indentation, tree lines, an optional image and a plus/minus glyph. Each glyph column is 16
 * pixels wide and the node's Level sets how many columns come first. Clicks on the glyph toggle
 * the node through the owning TreeGridViewColumn, which passes the call to the grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TreeGridViewLib
{
    public class TreeGridViewCell : DataGridViewTextBoxCell
    {
        // Width of glyph
        private const int m_GlyphWidth = 16;

        // Constructor of TreeGridViewCell
        public TreeGridViewCell()
        {
        }

        // Clone
        public override object Clone()
        {
            // Cell has no own state to copy, so the base clone is enough.
            TreeGridViewCell c = base.Clone() as TreeGridViewCell;

            return c;
        }

        // Called when a node is clicked
        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Check column
            TreeGridViewColumn column = this.OwningColumn as TreeGridViewColumn;
            // Cells outside a TreeGridViewColumn, rows with no node, and leaves ignore clicks.
            if (column == null)
            {
                return;
            }

            // Check node
            TreeNode node = column.GetTreeNode(e.RowIndex);
            if (node == null)
            {
                return;
            }

            // Check children
            if (node.Children.Count == 0)
            {
                return;
            }

            // Check click position
            if (Math.Abs(e.X - node.Level * m_GlyphWidth - 8) < 8)
            {
                // Node will collapse or expand
                column.ToggleRow(e.RowIndex);
            }
        }

        // Called when the cell is painted
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Check column
            TreeGridViewColumn column = this.OwningColumn as TreeGridViewColumn;
            // Without a tree column or node, nothing is painted, not even the background.
            if (column == null)
            {
                return;
            }

            // Check node
            TreeNode node = column.GetTreeNode(rowIndex);
            if (node == null)
            {
                return;
            }

            Rectangle glyphRect = new Rectangle(cellBounds.X, cellBounds.Y, m_GlyphWidth, cellBounds.Height);
            int parentLevel = node.Level;
            // Level 0 puts the glyph at the cell's left edge, and each deeper level moves it 16
            // pixels right.
            glyphRect.Offset(parentLevel * m_GlyphWidth, 0);
            
            // Images
            Size imgSZ = new Size(0, 0);
            if (node.Image != null)
            {
                // The image is capped at the cell height in each direction. The text is pushed a
                // further image width plus 3 pixels.
                imgSZ = new Size(Math.Min(cellBounds.Height, node.Image.Size.Width), Math.Min(cellBounds.Height, node.Image.Size.Height));
            }

            int imgOffsetX = 0;
            if (node.Image != null)
            {
                imgOffsetX = imgSZ.Width + 3;
            }

            // Hack: adjust the padding for drawing
            Padding oldPadding = cellStyle.Padding;
            // The left padding equals the glyph column's right edge plus the image offset.
            // Example: Level 1 with no image gives 16 + 16 = 32 pixels. The old padding is put
            // back right after, because cellStyle is shared with other cells.
            cellStyle.Padding = new Padding(glyphRect.Right + imgOffsetX - cellBounds.Left, 0, 0, 0);

            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

            // Unhack: recover the padding
            cellStyle.Padding = oldPadding;

            // Draw image
            if (node.Image != null)
            {
                Rectangle imgRect = new Rectangle(glyphRect.Right + 3, glyphRect.Top, imgSZ.Width, imgSZ.Height);
                imgRect.Offset(0, cellBounds.Height / 2 - imgSZ.Height / 2);
                graphics.DrawImage(node.Image, imgRect);
            }

            TreeGridView treeGrid = this.DataGridView as TreeGridView;
            if (treeGrid != null && treeGrid.DrawLines)
            {
                // A horizontal stub runs from the glyph centre to the right edge, joining the
                // vertical line to the text.
                graphics.DrawLine(SystemPens.ControlDark, glyphRect.Left + glyphRect.Width / 2, glyphRect.Top + glyphRect.Height / 2, glyphRect.Right, glyphRect.Top + glyphRect.Height / 2);

                bool firstSibling = TreeNode.IsFirstSibling(node);
                bool lastSibling = TreeNode.IsLastSibling(node);

                // For top-level nodes, a vertical line is drawn only when there is more than one
                // of them. The first node runs from the centre down, the last from the top to the
                // centre, and the others span the full height.
                if (parentLevel == 0)
                {
                    if (!firstSibling || !lastSibling)
                    {
                        if (firstSibling)
                        {
                            graphics.DrawLine(SystemPens.ControlDark, glyphRect.Left + glyphRect.Width / 2, glyphRect.Top + glyphRect.Height / 2, glyphRect.Left + glyphRect.Width / 2, glyphRect.Bottom);
                        }
                        else if (lastSibling)
                        {
                            graphics.DrawLine(SystemPens.ControlDark, glyphRect.Left + glyphRect.Width / 2, glyphRect.Top, glyphRect.Left + glyphRect.Width / 2, glyphRect.Top + glyphRect.Height / 2);
                        }
                        else
                        {
                            graphics.DrawLine(SystemPens.ControlDark, glyphRect.Left + glyphRect.Width / 2, glyphRect.Top, glyphRect.Left + glyphRect.Width / 2, glyphRect.Bottom);
                        }
                    }
                }
                else
                {
                    // A last sibling ends its vertical line at the centre, forming an elbow. Other
                    // siblings continue to the bottom to reach the next sibling.
                    if (lastSibling)
                    {
                        graphics.DrawLine(SystemPens.ControlDark, glyphRect.Left + glyphRect.Width / 2, glyphRect.Top, glyphRect.Left + glyphRect.Width / 2, glyphRect.Top + glyphRect.Height / 2);
                    }
                    else
                    {
                        graphics.DrawLine(SystemPens.ControlDark, glyphRect.Left + glyphRect.Width / 2, glyphRect.Top, glyphRect.Left + glyphRect.Width / 2, glyphRect.Bottom);
                    }

                    Rectangle plRect = glyphRect;
                    plRect.Offset(-16, 0);
                    // Walks up the ancestors, moving left 16 pixels per level, and stops at the
                    // root. A full-height line is drawn in an ancestor's column when that ancestor
                    // has later siblings, so their branch continues past this row.
                    for (TreeNode pNode = node.Parent; pNode.Parent != null; pNode = pNode.Parent)
                    {
                        if (pNode.Children.Count > 0 && !TreeNode.IsLastSibling(pNode))
                        {
                            graphics.DrawLine(SystemPens.ControlDark, plRect.Left + plRect.Width / 2, plRect.Top, plRect.Left + plRect.Width / 2, plRect.Bottom);
                        }

                        plRect.Offset(-16, 0);
                    }
                }
            }

            // Draw glyph
            if (TreeNode.HasChildren(node))
            {
                // Drawn after the lines so the box covers where they meet. The glyph shows minus
                // when expanded and plus when collapsed.
                column.DrawGlyph(graphics, glyphRect, node.Expanded);
            }
        }
    }
}
