/*
 * A numeric entry control made of a borderless multiline TextBox and a button that opens a
 * Calculator dialog. Key handlers let through digits, the culture's group and negative signs and
 * one decimal separator, and they record Tab, Enter, Escape and Shift in flags. TextChanged strips
 * line breaks and other characters, then raises OUCNumericTextBoxChanged with the cleaned text.
 * Enter, Escape, Tab and leaving the control raise the same event, carrying the key that ended the
 * edit. The RaiseTextChanged flag is shared by these handlers: key presses and calculator results
 * set it, and TextChanged clears it while it rewrites the text.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

namespace VELVETRO
{
    public partial class OUCNumericTextBox : UserControl
    {
        #region ==================         Events         =======================
        /// <summary>
        /// Both IDs are passed unchanged into every OUCNumericTextBoxEventArgs this control raises.
        /// </summary>
        public int WizardDTID;
        public int WizardObjectID;

        //Textbox
        bool TabPress;
        /// <summary>
        /// EnterPress, EscapePress and TabPress tell the Leave handler whether the edit already
        /// ended by a key. PreviewKeyDown and the end of Leave reset them.
        /// </summary>
        bool EnterPress;
        bool EscapePress;
        bool ShiftPress;
        /// <summary>
        /// Set by KeyDown for Ctrl+X, Ctrl+C or Ctrl+V, so that KeyPress lets the resulting control
        /// character through instead of swallowing it.
        /// </summary>
        bool ContrillPress;
        /// <summary>
        /// In grid mode, focus does not select all the text, and the control's Leave handler takes
        /// its grid branch.
        /// </summary>
        public bool CallFromGrid = false;
        public bool RaiseTextChanged = false;
        public event OUCNumericTextBoxEventHandler OUCNumericTextBoxChanged;
        protected virtual void OnOUCNumericTextBoxChanged(OUCNumericTextBoxEventArgs e)
        {
            if (OUCNumericTextBoxChanged != null)
                OUCNumericTextBoxChanged(this, e);
        }
        #endregion =================     Events     ===========================

        #region ==================    Properties     =======================
        DataTable DTFordecimalSeparator = new DataTable();
        public string DecimalSeparator = "";
        string groupSeparator = "";
        string negativeSign = "";
        public OUCNumericTextBoxEventHandler NumericTextBoxChanged { get; set; }
        #endregion =================  Properties     ========================
        public OUCNumericTextBox()
        {
            // Must run first, because it creates numericTextBox1, which the next line subscribes
            // to.
            InitializeComponent();
            numericTextBox1.GotFocus += OnFocus;
            DTFordecimalSeparator.Columns.Add("DoubleField", typeof(double));
            DTFordecimalSeparator.Rows.Add(1.2);

            // The decimal separator is read by formatting 1.2 through a DataTable cell, so
            // character 1 of "1.2" or "1,2" is the separator of the current culture, and the
            // group and negative signs come from the same culture.
            DecimalSeparator = DTFordecimalSeparator.Rows[0][0].ToString().Substring(1, 1);
            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
            groupSeparator = nfi.NumberGroupSeparator;
            negativeSign = nfi.NegativeSign;
        }



        #region ==================    Textbox Control     =======================
        /// <summary>
        /// Selecting everything on focus makes the first typed digit replace the old value. In grid
        /// mode the selection is left as it is.
        /// </summary>
        private void OnFocus(object sender, System.EventArgs e)
        {
            if (!CallFromGrid)
                numericTextBox1.SelectAll();
        }

        /// <summary>
        /// Any Alt combination is swallowed: Alt+B and Alt+Down open the calculator, and the others
        /// do nothing. Escape and Enter are not marked handled, so the TextBox still receives them
        /// after the event is raised with leave set to false.
        /// </summary>
        private void numericTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            //ALT-B or ALT-DOWN ARROW for calling calculator
            if (e.Alt)
            {
                if (e.KeyCode == Keys.B && e.Alt)
                    ShowCalculator();
                if (e.KeyCode == Keys.Down && e.Alt)
                    ShowCalculator();
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }

            // EscapePress stays true until the next PreviewKeyDown or Leave. Outside a grid, it
            // makes Leave send Escape instead of Return.
            if (e.KeyCode == Keys.Escape)
            {
                EscapePress = true;
                OnOUCNumericTextBoxChanged(new OUCNumericTextBoxEventArgs(numericTextBox1.Text, false, e.KeyCode, e.Shift, false, WizardDTID, WizardObjectID));
            }

            // EnterPress is true only while the event is raised. If a handler moves the focus
            // during that call, the resulting Leave sees it and skips the grid commit.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                EnterPress = true;
                OnOUCNumericTextBoxChanged(new OUCNumericTextBoxEventArgs(numericTextBox1.Text, false, e.KeyCode, e.Shift, false, WizardDTID, WizardObjectID));
                EnterPress = false;
            }

            if (e.KeyCode == Keys.Down)
            {
                ShowCalculator();
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }


            // Reset on every key, so only the key immediately before this KeyPress can unlock a
            // clipboard character.
            ContrillPress = false;

            if (e.Control)
            {
                if (e.KeyCode == Keys.V)
                    ContrillPress = true;

                if (e.KeyCode == Keys.X || e.KeyCode == Keys.C || e.KeyCode == Keys.V)
                    ContrillPress = true;
            }
        }

        /// <summary>
        /// Digits, the group separator, the negative sign and Backspace pass unchanged. A '.', a
        /// ',' or the culture separator is always swallowed. If the text does not yet contain the
        /// culture separator, that separator is inserted at the caret instead. Example with a ","
        /// separator: text "12" with the caret at 2, then pressing '.', gives "12," with the caret
        /// at 3.
        /// </summary>
        private void numericTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Set before filtering, so the TextChanged caused by this key, including the separator
            // insertion below, is cleaned and raised.
            RaiseTextChanged = true;
            bool allowDecimalSeparator = false;
            String c = e.KeyChar.ToString();
            // only allow one decimal point
            if (Char.IsDigit(e.KeyChar))
                return;

            if (c.Equals(groupSeparator))
                return;

            if (c.Equals(negativeSign))
                return;

            if (c.Equals(DecimalSeparator) || e.KeyChar == '.' || e.KeyChar == ',')
            {
                if (numericTextBox1.Text.ToString().Contains(DecimalSeparator))
                {
                    e.Handled = true;
                    return;
                }
                else
                {
                    e.Handled = true;
                    var ix = numericTextBox1.SelectionStart;
                    // Assigning Text fires TextChanged at once, while the flag is still true, so
                    // the cleaned value is raised before the caret is moved.
                    numericTextBox1.Text = numericTextBox1.Text.Substring(0, ix) + DecimalSeparator + numericTextBox1.Text.Substring(ix);
                    numericTextBox1.SelectionStart = ix + 1;
                }
                return;
            }

            if (e.KeyChar == (char)Keys.Back)       // allow delete key
                return;

            if (allowDecimalSeparator && (e.KeyChar == ' ')) //allow space
                return;

            // Raised with the Shift state that PreviewKeyDown recorded for this Tab.
            if (e.KeyChar == (char)Keys.Tab)
            {
                e.Handled = true;
                OnOUCNumericTextBoxChanged(new OUCNumericTextBoxEventArgs(numericTextBox1.Text, false, Keys.Tab, this.ShiftPress, false, WizardDTID, WizardObjectID));
                return;
            }

            // Every other character is dropped, unless it follows Ctrl+X, Ctrl+C or Ctrl+V.
            if (!ContrillPress)
                e.Handled = true;


        }

        private void numericTextBox1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {

            // Delete produces no KeyPress, so the flag is set here. Returning early leaves the
            // previous Tab, Enter and Escape flags as they were.
            if (e.KeyCode == Keys.Delete)
            {
                RaiseTextChanged = true;
                numericTextBox1.Focus();
                return;
            }

            // Each other key clears all four flags first, so a Tab is recorded only for the
            // keystroke that is actually a Tab.
            TabPress = false;
            ShiftPress = false;
            EnterPress = false;
            EscapePress = false;

            if (e.KeyCode == Keys.Tab)
            {
                TabPress = true;
                if (e.Shift)
                    ShiftPress = true;
            }

        }

        #endregion ================  Textbox Control     =======================

        private void button1_Click(object sender, EventArgs e)
        {
            ShowCalculator();
        }

        private void numericTextBox1_Leave(object sender, EventArgs e)
        {
            button1_Leave(sender, e);
        }

        private void button1_Leave(object sender, EventArgs e)
        {
        }
        private void OUCNumericTextBox_Leave_1(object sender, EventArgs e)
        {
            // In a grid, leaving by mouse commits an edited value as Return, or cancels an
            // unedited one as Escape, and both are sent with the leave flag set. A hidden editor
            // has finished its edit: Mono leaves the focus in it after Enter hides it, and this
            // Leave, at the next click, committed its text again into the cell then current.
            if (!TabPress && !EnterPress && !EscapePress && CallFromGrid)
            {
                if (RaiseTextChanged && this.Visible)
                {
                    TabPress = false;
                    EscapePress = true;
                    OnOUCNumericTextBoxChanged(new OUCNumericTextBoxEventArgs(numericTextBox1.Text, false, Keys.Return, false, true, WizardDTID, WizardObjectID));
                }
                else
                    if (this.Visible)
                    {
                        OnOUCNumericTextBoxChanged(new OUCNumericTextBoxEventArgs(numericTextBox1.Text, false, Keys.Escape, false, true, WizardDTID, WizardObjectID));
                    }
            }


            // Outside a grid, Leave commits only when there was a key press, Delete or calculator
            // result since the last Leave. It sends Return, or Escape if Escape was the last key,
            // and the leave flag is true in both cases.
            if ((!CallFromGrid) && (RaiseTextChanged))
                if (!EscapePress)
                    OnOUCNumericTextBoxChanged(new OUCNumericTextBoxEventArgs(numericTextBox1.Text, false, Keys.Return, false, true, WizardDTID, WizardObjectID));
                else
                    OnOUCNumericTextBoxChanged(new OUCNumericTextBoxEventArgs(numericTextBox1.Text, false, Keys.Escape, false, true, WizardDTID, WizardObjectID));

            // Cleared so the next focus starts with no pending edit and no ending key.
            RaiseTextChanged = false;
            EnterPress = false;
            TabPress = false;
            EscapePress = false;
        }
        /// <summary>
        /// The dialog is placed with its left edge at the control's screen X plus Width minus 165.
        /// Example: a control at screen X 400 with width 180 gives Left 415.
        /// </summary>
        private void ShowCalculator()
        {
            //Get the coordinates of the TextBox
            System.Drawing.Point p = this.PointToScreen(System.Drawing.Point.Empty);

            //Create an instance of the Calculator
            Calculator calc = new Calculator(numericTextBox1.Text);

            calc.decimalSeparator = DecimalSeparator;
            calc.CalculatorClose += new CalculatorCloseEventHandler(calculatorClosed);
            calc.Left = p.X + this.Width - 165;

            int bottomSpace = p.Y + numericTextBox1.Height;
            //Check if the screen can accomodate the calculator below the TextBox
            //If not, place it above the TextBox
            if (Screen.PrimaryScreen.WorkingArea.Height > bottomSpace + calc.Height)
                calc.Top = bottomSpace;
            else calc.Top = bottomSpace - calc.Height;

            calc.TopMost = true;

            // The dialog is modal. An OK result sets RaiseTextChanged before writing the text, so
            // TextChanged cleans and raises it, and the caret goes to the end.
            if (calc.ShowDialog() == DialogResult.OK)
            {
                RaiseTextChanged = true;
                numericTextBox1.Text = calc.ResultNumber;
                numericTextBox1.Select(numericTextBox1.Text.Length, 0);
            }

            numericTextBox1.Focus();
        }

        //This method will be called when Calculator is closed
        private void calculatorClosed(Object sender, CalculatorCloseArgs e)
        {
            // When FormClose is false, CallerNumber goes into the text the same way as the OK
            // result of ShowCalculator. Focus returns to the text box either way.
            if (!e.FormClose)
            {
                RaiseTextChanged = true;
                numericTextBox1.Text = e.CallerNumber;
                numericTextBox1.Select(numericTextBox1.Text.Length, 0);
            }
            numericTextBox1.Focus();
        }

        private void numericTextBox1_TextChanged(object sender, EventArgs e)
        {

            // Calls made while the flag is false return at once, including the ones caused by the
            // Text assignments below.
            if (!RaiseTextChanged)
                return;

            RaiseTextChanged = false;
            int caretPosition = -1;

            // Each CR LF pair is removed, and the caret is remembered first so it can be restored
            // afterwards.
            if (numericTextBox1.Text.IndexOf("\r\n") != -1)
            {
                caretPosition = numericTextBox1.SelectionStart;
                numericTextBox1.Text = numericTextBox1.Text.Replace("\r\n", "");

            }

            numericTextBox1.Text = RemoveRedundentChars();

            // Moves the caret back two places, one for each of the two removed characters.
            // Example: "12\r\n" with the caret at 4 gives "12" with the caret at 2.
            if (caretPosition != -1)
                numericTextBox1.SelectionStart = caretPosition - 2;

            // Raised with Keys.None and leave set to false, as a live notification on every
            // processed edit.
            OnOUCNumericTextBoxChanged(new OUCNumericTextBoxEventArgs(numericTextBox1.Text, false, Keys.None, false, false, WizardDTID, WizardObjectID));

            // Set back to true, so the next edit is processed and a later Leave still commits.
            RaiseTextChanged = true;
        }

        /// <summary>
        /// Scans from right to left. It keeps every Char.IsNumber character and every '-' wherever
        /// they stand. Only the rightmost '.' or culture separator is kept, written as the culture
        /// separator, and everything else is dropped, group separators included. Example with a ","
        /// separator: "1.234,5" gives "1234,5".
        /// </summary>
        private string RemoveRedundentChars()
        {
            string finalSctring = "";
            bool decimalFirst = false;

            for (int i = numericTextBox1.Text.Length - 1; i >= 0; i--)
            {
                char thisChar = numericTextBox1.Text[i];

                if (Char.IsNumber(thisChar) || thisChar == '-')
                {
                    finalSctring = thisChar + finalSctring;
                }
                else
                {
                    if ((!decimalFirst) &&
                       ((numericTextBox1.Text[i].ToString() == ".") || (numericTextBox1.Text[i].ToString() == DecimalSeparator)))
                    {
                        finalSctring = DecimalSeparator + finalSctring;
                        decimalFirst = true;
                        continue;
                    }
                }


            }

            return finalSctring;
        }

        // ===================================================================
        // if required textbox is not filled with data, do AlarmIsReaqired
        // ===================================================================

        public void AlarmIsReaqired(bool SetFocus = true)
        {

            // Flashes red and white three times, holding each colour for 100 ms on the UI thread,
            // so the call blocks for about 600 ms. It leaves BackColor White, not the designer's
            // Transparent.
            RealAlarm(System.Drawing.Color.Red);
            RealAlarm(System.Drawing.Color.White);
            RealAlarm(System.Drawing.Color.Red);
            RealAlarm(System.Drawing.Color.White);
            RealAlarm(System.Drawing.Color.Red);
            RealAlarm(System.Drawing.Color.White);

            if (SetFocus) 
                numericTextBox1.Focus();
        }

        private void RealAlarm(System.Drawing.Color _Color)
        {
            this.BackColor = _Color;
            // Refresh repaints at once, because the Sleep that follows blocks the message loop
            // that would otherwise paint.
            this.Refresh();
            System.Threading.Thread.Sleep(100);
        }
    }
}
