using System.Drawing;
using System.Windows.Forms;

namespace VELVETRO
{
    /// <summary>
    /// A text column whose cells draw an image left of the text, like CheckBoxAndImageColumn.
    /// </summary>
    public class TextBoxAndImageColumn : DataGridViewTextBoxColumn
    {
        private Image imageValue;
        private Size imageSize;
        public TextBoxAndImageColumn() : base()
        {
            this.CellTemplate = new TextBoxAndImageCell();
        }
        public override object Clone()
        {
            TextBoxAndImageColumn c = base.Clone() as TextBoxAndImageColumn;
            c.imageValue = this.imageValue;
            c.imageSize = this.imageSize;
            return c;
        }
        public Image Image
        {
            get { return imageValue; }
            set
            {
                if (this.Image != value)
                {
                    this.imageValue = value;
                    this.imageSize = (value != null) ? value.Size : Size.Empty;
                    if (this.InheritedStyle != null)
                    {
                        Padding inheritedPadding = this.InheritedStyle.Padding;
                        this.DefaultCellStyle.Padding = new Padding(imageSize.Width, inheritedPadding.Top, inheritedPadding.Right, inheritedPadding.Bottom);
                    }
                }
            }
        }
    }

    public class TextBoxAndImageCell : DataGridViewTextBoxCell
    {
        private Image imageValue;
        private Size imageSize;
        public override object Clone()
        {
            TextBoxAndImageCell cell = base.Clone() as TextBoxAndImageCell;
            cell.imageValue = this.imageValue;
            cell.imageSize = this.imageSize;
            return cell;
        }
        public Image Image
        {
            get
            {
                TextBoxAndImageColumn column = this.OwningColumn as TextBoxAndImageColumn;
                return (this.imageValue != null || column == null) ? this.imageValue : column.Image;
            }
            set
            {
                if (this.imageValue != value)
                {
                    this.imageValue = value;
                    this.imageSize = (value != null) ? value.Size : Size.Empty;
                    Padding inheritedPadding = this.InheritedStyle.Padding;
                    this.Style.Padding = new Padding(imageSize.Width, inheritedPadding.Top, inheritedPadding.Right, inheritedPadding.Bottom);
                }
            }
        }
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            Image image = Image;
            if (image != null)
            {
                System.Drawing.Drawing2D.GraphicsContainer container = graphics.BeginContainer();
                graphics.SetClip(cellBounds);
                Rectangle imageBounds = new Rectangle(cellBounds.X, cellBounds.Y, image.Width, image.Height);
                imageBounds.Offset(2, cellBounds.Height / 2 - image.Height / 2);
                graphics.DrawImageUnscaled(image, imageBounds);
                graphics.EndContainer(container);
            }
        }
    }
}
