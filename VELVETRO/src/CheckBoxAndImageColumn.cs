/*
 * A DataGridView check-box column and cell that also draw an image at the left edge of each cell.
 * Setting the column's image pads its default cell style on the left by the image width. A cell
 * may hold its own image, which takes precedence over the column's and pads that cell's style
 * instead. Painting lets the base class draw the check box first, then draws the chosen image over
 * it.
 */
using System.Windows.Forms;
using System.Drawing;


namespace VELVETRO
{
    public class CheckBoxAndImageColumn : DataGridViewCheckBoxColumn
    {
        private Image imageValue;
        private Size imageSize;
        public CheckBoxAndImageColumn() : base()
        {
            // Set the Celltemplate to a CheckboxAndImageCell
            this.CellTemplate = new VELVETRO.CheckBoxAndImageCell();
        }
        /// <summary>
        /// The base Clone knows nothing of the image fields declared here, so they are copied by
        /// hand to keep the image on a cloned column.
        /// </summary>
        public override object Clone()
        {
            CheckBoxAndImageColumn c = base.Clone() as CheckBoxAndImageColumn;
            c.imageValue = this.imageValue;
            c.imageSize = this.imageSize;
            return c;
        }
        public Image Image
        {
            get
            {
                return imageValue;
            }
            set
            {
                if (this.Image != value)
                {
                    this.imageValue = value;
                    this.imageSize = (value != null) ? value.Size : Size.Empty;
                    if (this.InheritedStyle != null)
                    {
                        Padding inheritedPadding = this.InheritedStyle.Padding;
                        // Only the left padding changes, to the image width (a 16-pixel-wide image
                        // gives 16); top, right and bottom are inherited. A null image sets the
                        // left padding to zero.
                        this.DefaultCellStyle.Padding = new Padding(imageSize.Width, inheritedPadding.Top, inheritedPadding.Right, inheritedPadding.Bottom);
                    }
                }
            }
        }
        private CheckBoxAndImageCell CheckBoxAndImageCellTemplate
        {
            get
            {
                return this.CellTemplate as CheckBoxAndImageCell;
            }
        }
        internal Size ImageSize
        {
            get { return imageSize; }
        }
    }
    public class CheckBoxAndImageCell : DataGridViewCheckBoxCell
    {
        private Image imageValue;
        private Size imageSize;
        /// <summary>
        /// Copies the cell's own image fields, which the base Clone does not handle, so clones of
        /// the template carry its image.
        /// </summary>
        public override object Clone()
        {
            CheckBoxAndImageCell cell = base.Clone() as CheckBoxAndImageCell;
            cell.imageValue = this.imageValue;
            cell.imageSize = this.imageSize;
            return cell;
        }
        public Image Image
        {
            get
            {
                // A cell with no column, or in a column of another type, reports only its own
                // image; otherwise its own image is used if set, else the column's.
                if (this.OwningColumn == null || this.OwningCheckBoxAndImageColumn == null)
                {
                    return this.imageValue;
                }
                else
                {
                    return (this.imageValue != null) ? this.imageValue : OwningCheckBoxAndImageColumn.Image;
                }
            }
            set
            {
                if (this.imageValue != value)
                {
                    this.imageValue = value;
                    this.imageSize = (value != null) ? value.Size : Size.Empty;
                    Padding inheritedPadding = this.InheritedStyle.Padding;
                    // The left padding on the cell's own style is set to its image width,
                    // overriding the column default for this cell only.
                    this.Style.Padding = new Padding(imageSize.Width, inheritedPadding.Top, inheritedPadding.Right, inheritedPadding.Bottom);
                }
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorCheckBox, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The check box is painted first so the image ends up drawn over it.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorCheckBox, cellStyle, advancedBorderStyle, paintParts);
            if (Image != null)
            {
                // The container saves the graphics state, so EndContainer undoes the clip to this
                // cell before later painting.
                System.Drawing.Drawing2D.GraphicsContainer container = graphics.BeginContainer();
                graphics.SetClip(cellBounds);
                Size drawSize = this.Image.Size;
                Rectangle imageBounds = new Rectangle(cellBounds.X, cellBounds.Y, drawSize.Width, drawSize.Height);
                // The image sits 2 pixels in from the left edge and is centred vertically with
                // integer division. A 22-pixel cell and a 16-pixel image give 11 − 8 = 3. It is
                // drawn at its own size, without scaling.
                imageBounds.Offset(2, cellBounds.Height / 2 - drawSize.Height / 2);
                graphics.DrawImageUnscaled(this.Image, imageBounds);
                graphics.EndContainer(container);
            }
        }

        private CheckBoxAndImageColumn OwningCheckBoxAndImageColumn
        {
            get
            {
                return this.OwningColumn as CheckBoxAndImageColumn;
            }
        }
    }
}
