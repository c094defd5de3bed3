/*
 * Dialog that adjusts the tile layout of the owning FormCashDeskOperationWithImages while both
 * forms stay open. It covers picture height, label height and tile width for two panels, a
 * standard button height, the panel background colour and the label text colour. The constructor
 * copies the owner's current values into the value labels. Each change is written straight back to
 * the owner and followed by the matching SetNew... call, so the owner updates at once with no
 * confirm step. The selected value lives only in label colours: white on blue marks it, and the
 * increase and decrease buttons move that value by 5 within the owner's Min and Max limits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JaldaDor
{
    public partial class FormCashDeskOperationWithImagesParameters : Form
    {
        /// <summary>
        /// Owner form whose settings are shown and changed; the constructor and every handler
        /// dereference it, so it must not be null.
        /// </summary>
        FormCashDeskOperationWithImages frm;
        private bool InitializingFlag;
        /// <summary>
        /// Panel background colour last applied, used to seed the colour dialog; as a field it is
        /// separate from this dialog's own Form.BackColor, so assigning it does not recolour this
        /// window.
        /// </summary>
        public Color BackColor;
        /// <summary>
        /// Label text colour last applied, used to seed its colour dialog and pushed to the owner
        /// on each change.
        /// </summary>
        public Color LabelForeColor;

        /// <summary>
        /// Copies the owner's current numbers and colours before the dialog is shown, so the labels
        /// start in step with what the owner displays.
        /// </summary>
        public FormCashDeskOperationWithImagesParameters(FormCashDeskOperationWithImages pFrm)
        {
            InitializeComponent();
            frm = pFrm;
            InitializingFlag = true;
            // Value labels hold plain integer text; the step handlers parse it back with
            // Convert.ToInt32, so anything written here must stay numeric.
            labelPictureHeight1.Text = frm.PictureHeight.ToString();
            labelLabelHeight1.Text = frm.LabelHeight.ToString();
            labelTileWidth1.Text = frm.TileWidth.ToString();
            labelPictureHeight2.Text = frm.PictureHeight2.ToString();
            labelLabelHeight2.Text = frm.LabelHeight2.ToString();
            labelTileWidth2.Text = frm.TileWidth2.ToString();
            labelStandardButtonHeight.Text = frm.ButtonHeight.ToString();
            BackColor = frm.BackColor;
            LabelForeColor = frm.LabelForeColor;
            InitializingFlag = false;
            // Opens the dialog over the owner's top-left corner.
            this.Top = frm.Top;
            this.Left = frm.Left;
        }

        /// <summary>
        /// Lets the user pick the panel background colour, starting from the current one.
        /// </summary>
        private void buttonBackgroundColor_Click(object sender, EventArgs e)
        {
            ColorDialog MyDialog = new ColorDialog();
            MyDialog.Color = BackColor;
            // Cancelling the dialog leaves both this field and the owner unchanged.
            if (MyDialog.ShowDialog() == DialogResult.OK)
            {
                BackColor = MyDialog.Color;
                // The owner's field is set first because SetNewBackColor applies the value already
                // stored on the owner.
                frm.BackColor = BackColor;
                frm.SetNewBackColor();
            }
        }

        /// <summary>
        /// Resets the first panel through the owner, then reads the resulting values back, so the
        /// labels show whatever defaults the owner chose rather than values assumed here.
        /// </summary>
        private void buttonStandard_Click(object sender, EventArgs e)
        {
            frm.SetStandardImagesSettings();
            InitializingFlag = true;
            labelPictureHeight1.Text = frm.PictureHeight.ToString();
            labelLabelHeight1.Text = frm.LabelHeight.ToString();
            labelTileWidth1.Text = frm.TileWidth.ToString();
            BackColor = frm.BackColor;
            LabelForeColor = frm.LabelForeColor;
            InitializingFlag = false;
        }

        /// <summary>
        /// Returns the selected value label to black on white. It checks labels in a fixed order
        /// and stops at the first white one, so it relies on at most one label being selected. Each
        /// select handler keeps that rule by calling this before marking its own label. If nothing
        /// is selected, nothing changes.
        /// </summary>
        private void ClearSelection()
        {
            if (labelPictureHeight1.ForeColor == Color.White)
            {
                labelPictureHeight1.ForeColor = Color.Black;
                labelPictureHeight1.BackColor = Color.White;
                return;
            }
            if (labelLabelHeight1.ForeColor == Color.White)
            {
                labelLabelHeight1.ForeColor = Color.Black;
                labelLabelHeight1.BackColor = Color.White;
                return;
            }
            if (labelTileWidth1.ForeColor == Color.White)
            {
                labelTileWidth1.ForeColor = Color.Black;
                labelTileWidth1.BackColor = Color.White;
                return;
            }
            if (labelPictureHeight2.ForeColor == Color.White)
            {
                labelPictureHeight2.ForeColor = Color.Black;
                labelPictureHeight2.BackColor = Color.White;
                return;
            }
            if (labelLabelHeight2.ForeColor == Color.White)
            {
                labelLabelHeight2.ForeColor = Color.Black;
                labelLabelHeight2.BackColor = Color.White;
                return;
            }
            if (labelTileWidth2.ForeColor == Color.White)
            {
                labelTileWidth2.ForeColor = Color.Black;
                labelTileWidth2.BackColor = Color.White;
                return;
            }
            if (labelStandardButtonHeight.ForeColor == Color.White)
            {
                labelStandardButtonHeight.ForeColor = Color.Black;
                labelStandardButtonHeight.BackColor = Color.White;
                return;
            }
        }

        /// <summary>
        /// Clicking a setting's caption or its value label has the same effect: the value label
        /// becomes the selected one. The designer starts labelPictureHeight1 as white on blue, so
        /// picture height of the first panel is selected when the dialog opens.
        /// </summary>
        private void labelPictureHeight1Text_Click(object sender, EventArgs e)
        {
            ClearSelection();
            labelPictureHeight1.ForeColor = Color.White;
            labelPictureHeight1.BackColor = Color.Blue;
        }

        /// <summary>
        /// Same selection as clicking the caption, so either target works on a touch screen.
        /// </summary>
        private void labelPictureHeight1_Click(object sender, EventArgs e)
        {
            ClearSelection();
            labelPictureHeight1.ForeColor = Color.White;
            labelPictureHeight1.BackColor = Color.Blue;
        }

        /// <summary>
        /// Selects the first panel's label height for the step buttons.
        /// </summary>
        private void labelLabelHeight1Text_Click(object sender, EventArgs e)
        {
            ClearSelection();
            labelLabelHeight1.ForeColor = Color.White;
            labelLabelHeight1.BackColor = Color.Blue;
        }

        private void labelLabelHeight1_Click(object sender, EventArgs e)
        {
            ClearSelection();
            labelLabelHeight1.ForeColor = Color.White;
            labelLabelHeight1.BackColor = Color.Blue;
        }

        /// <summary>
        /// Selects the first panel's tile width for the step buttons.
        /// </summary>
        private void labelTileWidth1Text_Click(object sender, EventArgs e)
        {
            ClearSelection();
            labelTileWidth1.ForeColor = Color.White;
            labelTileWidth1.BackColor = Color.Blue;
        }

        private void labelTileWidth1_Click(object sender, EventArgs e)
        {
            ClearSelection();
            labelTileWidth1.ForeColor = Color.White;
            labelTileWidth1.BackColor = Color.Blue;
        }

        /// <summary>
        /// Handlers from here on select the second panel's values; they follow the same pattern as
        /// the first panel's.
        /// </summary>
        private void labelPictureHeight2Text_Click(object sender, EventArgs e)
        {
            ClearSelection();
            labelPictureHeight2.ForeColor = Color.White;
            labelPictureHeight2.BackColor = Color.Blue;
        }

        private void labelPictureHeight2_Click(object sender, EventArgs e)
        {
            ClearSelection();
            labelPictureHeight2.ForeColor = Color.White;
            labelPictureHeight2.BackColor = Color.Blue;
        }

        private void labelLabelHeight2Text_Click(object sender, EventArgs e)
        {
            ClearSelection();
            labelLabelHeight2.ForeColor = Color.White;
            labelLabelHeight2.BackColor = Color.Blue;
        }

        private void labelLabelHeight2_Click(object sender, EventArgs e)
        {
            ClearSelection();
            labelLabelHeight2.ForeColor = Color.White;
            labelLabelHeight2.BackColor = Color.Blue;
        }

        private void labelTileWidth2Text_Click(object sender, EventArgs e)
        {
            ClearSelection();
            labelTileWidth2.ForeColor = Color.White;
            labelTileWidth2.BackColor = Color.Blue;
        }

        private void labelTileWidth2_Click(object sender, EventArgs e)
        {
            ClearSelection();
            labelTileWidth2.ForeColor = Color.White;
            labelTileWidth2.BackColor = Color.Blue;
        }

        /// <summary>
        /// Resets the second panel through the owner and refreshes its three labels and both colour
        /// fields from the owner's resulting values.
        /// </summary>
        private void buttonStandard2_Click(object sender, EventArgs e)
        {
            frm.SetStandardImagesSettings2();
            InitializingFlag = true;
            labelPictureHeight2.Text = frm.PictureHeight2.ToString();
            labelLabelHeight2.Text = frm.LabelHeight2.ToString();
            labelTileWidth2.Text = frm.TileWidth2.ToString();
            BackColor = frm.BackColor;
            LabelForeColor = frm.LabelForeColor;
            InitializingFlag = false;
        }

        /// <summary>
        /// Selects the standard button height, which sits outside both panel groups.
        /// </summary>
        private void labelStandardButtonHeightText_Click(object sender, EventArgs e)
        {
            ClearSelection();
            labelStandardButtonHeight.ForeColor = Color.White;
            labelStandardButtonHeight.BackColor = Color.Blue;
        }

        /// <summary>
        /// Changes only the selected value, found with the same ordered white-foreground test as
        /// ClearSelection. Each branch adds 5 to the shown number and caps it at the owner's
        /// maximum. It then updates the label, the owner's field and the owner's layout, in that
        /// order. For example, 60 becomes 65, or 62 if the maximum is 62. With nothing selected,
        /// the click does nothing.
        /// </summary>
        private void buttonIncrease_Click(object sender, EventArgs e)
        {
            int newNumber;
            if (labelPictureHeight1.ForeColor == Color.White)
            {
                newNumber = Convert.ToInt32(labelPictureHeight1.Text) + 5;
                // Capping keeps repeated clicks at the top resting on the maximum instead of
                // overshooting it.
                if (newNumber > frm.PictureHeightMax)
                {
                    newNumber = frm.PictureHeightMax;
                }
                labelPictureHeight1.Text = newNumber.ToString();
                // The owner's field is set before SetNewPictureHeight because that call applies
                // the value the owner has stored.
                frm.PictureHeight = newNumber;
                frm.SetNewPictureHeight();
                return;
            }
            if (labelLabelHeight1.ForeColor == Color.White)
            {
                newNumber = Convert.ToInt32(labelLabelHeight1.Text) + 5;
                if (newNumber > frm.LabelHeightMax)
                {
                    newNumber = frm.LabelHeightMax;
                }
                labelLabelHeight1.Text = newNumber.ToString();
                frm.LabelHeight = newNumber;
                frm.SetNewLabelHeight();
                return;
            }
            if (labelTileWidth1.ForeColor == Color.White)
            {
                newNumber = Convert.ToInt32(labelTileWidth1.Text) + 5;
                if (newNumber > frm.TileWidthMax)
                {
                    newNumber = frm.TileWidthMax;
                }
                labelTileWidth1.Text = newNumber.ToString();
                frm.TileWidth = newNumber;
                frm.SetNewTileWidth();
                return;
            }
            // The second panel shares the picture, label and tile limits of the first panel but
            // writes its own ...2 fields and calls the ...2 apply methods.
            if (labelPictureHeight2.ForeColor == Color.White)
            {
                newNumber = Convert.ToInt32(labelPictureHeight2.Text) + 5;
                if (newNumber > frm.PictureHeightMax)
                {
                    newNumber = frm.PictureHeightMax;
                }
                labelPictureHeight2.Text = newNumber.ToString();
                frm.PictureHeight2 = newNumber;
                frm.SetNewPictureHeight2();
                return;
            }
            if (labelLabelHeight2.ForeColor == Color.White)
            {
                newNumber = Convert.ToInt32(labelLabelHeight2.Text) + 5;
                if (newNumber > frm.LabelHeightMax)
                {
                    newNumber = frm.LabelHeightMax;
                }
                labelLabelHeight2.Text = newNumber.ToString();
                frm.LabelHeight2 = newNumber;
                frm.SetNewLabelHeight2();
                return;
            }
            if (labelTileWidth2.ForeColor == Color.White)
            {
                newNumber = Convert.ToInt32(labelTileWidth2.Text) + 5;
                if (newNumber > frm.TileWidthMax)
                {
                    newNumber = frm.TileWidthMax;
                }
                labelTileWidth2.Text = newNumber.ToString();
                frm.TileWidth2 = newNumber;
                frm.SetNewTileWidth2();
                return;
            }
            if (labelStandardButtonHeight.ForeColor == Color.White)
            {
                newNumber = Convert.ToInt32(labelStandardButtonHeight.Text) + 5;
                // Button height uses its own ButtonHeightMax limit rather than any panel limit.
                if (newNumber > frm.ButtonHeightMax)
                {
                    newNumber = frm.ButtonHeightMax;
                }
                labelStandardButtonHeight.Text = newNumber.ToString();
                frm.ButtonHeight = newNumber;
                frm.SetNewButtonHeight();
                return;
            }
        }

        /// <summary>
        /// Mirror of buttonIncrease_Click: subtracts 5 and raises the result to the owner's
        /// minimum. For example, 60 with a minimum of 58 becomes 58 rather than 55. The same
        /// ordered check means only the one selected value moves.
        /// </summary>
        private void buttonDecrease_Click(object sender, EventArgs e)
        {
            int newNumber;
            if (labelPictureHeight1.ForeColor == Color.White)
            {
                newNumber = Convert.ToInt32(labelPictureHeight1.Text) - 5;
                // The lower bound stops repeated clicks from taking a size below what the owner
                // allows.
                if (newNumber < frm.PictureHeightMin)
                {
                    newNumber = frm.PictureHeightMin;
                }
                labelPictureHeight1.Text = newNumber.ToString();
                frm.PictureHeight = newNumber;
                frm.SetNewPictureHeight();
                return;
            }
            if (labelLabelHeight1.ForeColor == Color.White)
            {
                newNumber = Convert.ToInt32(labelLabelHeight1.Text) - 5;
                if (newNumber < frm.LabelHeightMin)
                {
                    newNumber = frm.LabelHeightMin;
                }
                labelLabelHeight1.Text = newNumber.ToString();
                frm.LabelHeight = newNumber;
                frm.SetNewLabelHeight();
                return;
            }
            if (labelTileWidth1.ForeColor == Color.White)
            {
                newNumber = Convert.ToInt32(labelTileWidth1.Text) - 5;
                if (newNumber < frm.TileWidthMin)
                {
                    newNumber = frm.TileWidthMin;
                }
                labelTileWidth1.Text = newNumber.ToString();
                frm.TileWidth = newNumber;
                frm.SetNewTileWidth();
                return;
            }
            if (labelPictureHeight2.ForeColor == Color.White)
            {
                newNumber = Convert.ToInt32(labelPictureHeight2.Text) - 5;
                if (newNumber < frm.PictureHeightMin)
                {
                    newNumber = frm.PictureHeightMin;
                }
                labelPictureHeight2.Text = newNumber.ToString();
                frm.PictureHeight2 = newNumber;
                frm.SetNewPictureHeight2();
                return;
            }
            if (labelLabelHeight2.ForeColor == Color.White)
            {
                newNumber = Convert.ToInt32(labelLabelHeight2.Text) - 5;
                if (newNumber < frm.LabelHeightMin)
                {
                    newNumber = frm.LabelHeightMin;
                }
                labelLabelHeight2.Text = newNumber.ToString();
                frm.LabelHeight2 = newNumber;
                frm.SetNewLabelHeight2();
                return;
            }
            if (labelTileWidth2.ForeColor == Color.White)
            {
                newNumber = Convert.ToInt32(labelTileWidth2.Text) - 5;
                if (newNumber < frm.TileWidthMin)
                {
                    newNumber = frm.TileWidthMin;
                }
                labelTileWidth2.Text = newNumber.ToString();
                frm.TileWidth2 = newNumber;
                frm.SetNewTileWidth2();
                return;
            }
            if (labelStandardButtonHeight.ForeColor == Color.White)
            {
                newNumber = Convert.ToInt32(labelStandardButtonHeight.Text) - 5;
                // Button height is bounded below by its own ButtonHeightMin.
                if (newNumber < frm.ButtonHeightMin)
                {
                    newNumber = frm.ButtonHeightMin;
                }
                labelStandardButtonHeight.Text = newNumber.ToString();
                frm.ButtonHeight = newNumber;
                frm.SetNewButtonHeight();
                return;
            }
        }

        /// <summary>
        /// Second click target for the button height value, matching its caption handler.
        /// </summary>
        private void labelStandardButtonHeight_Click(object sender, EventArgs e)
        {
            ClearSelection();
            labelStandardButtonHeight.ForeColor = Color.White;
            labelStandardButtonHeight.BackColor = Color.Blue;
        }

        /// <summary>
        /// Lets the user pick the tile label text colour, starting from the current one; cancelling
        /// changes nothing.
        /// </summary>
        private void buttonLabelForeColor_Click(object sender, EventArgs e)
        {
            ColorDialog MyDialog = new ColorDialog();
            MyDialog.Color = LabelForeColor;
            if (MyDialog.ShowDialog() == DialogResult.OK)
            {
                LabelForeColor = MyDialog.Color;
                // Stored on the owner before SetNewLabelForeColor so that call applies the newly
                // chosen colour.
                frm.LabelForeColor = LabelForeColor;
                frm.SetNewLabelForeColor();
            }
        }
    }
}
