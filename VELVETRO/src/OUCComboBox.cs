/*
 * Wraps a drop-down-list ComboBox and turns its keyboard, selection and focus events into one
 * OUCComboBoxChanged event. The event's arguments say which key ended the action, whether Shift
 * was held and whether focus left. Private flags carry state from one handler to the next:
 * PreviewKeyDown resets them and records Tab and Shift, KeyDown marks Escape and Enter, and
 * SelectionChangeCommitted marks a committed pick. The Leave handler reads these flags to decide
 * whether to raise on exit and how. ProcessCmdKey consumes Tab and Shift+Tab, and multi-line
 * clipboard text is made into one comma-separated line before the next text change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace VELVETRO
{
    public partial class OUCComboBox : UserControl
    {
        public int WizardDTID = 0, WizardObjectID = 0;    
        private string PreviuosText;
        /// <summary>
        /// Key and action flags shared across handlers; they stay set until PreviewKeyDown resets
        /// them on the next key, unless a handler clears one itself.
        /// </summary>
        private bool UsePasteString, TabPress, EnterPress, ShiftPress, EscapePress, ButtonPress;
        private string PasteString = "";

        public event OUCComboBoxEventHandler OUCComboBoxChanged;
        /// <summary>
        /// Subscribers run first and the list is closed afterwards. Text is saved and restored
        /// around the close because closing the list can change the displayed text. With no
        /// subscribers nothing happens, and the list is not closed either.
        /// </summary>
        protected virtual void OnOUCComboBoxChanged(OUCComboBoxEventArgs e)
        {            
            if (OUCComboBoxChanged != null)
            {                
                OUCComboBoxChanged(this, e);
                string tempString = comboBox1.Text;
                comboBox1.DroppedDown = false;
                comboBox1.Text = tempString;
            }
        }

        public OUCComboBox()
        {
            InitializeComponent();
        }

        private void comboBox1_DropDown(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;

            // The text from before the list opened is kept so the matching item can be re-selected
            // after the event; with items A, B, C and text "B", index 1 is selected. If no item
            // matches, the selection is left as it is.
            PreviuosText = comboBox1.Text;
            // ButtonClicked true, Escape and Leave false mark this as a list opening rather than a
            // committed value.
            OnOUCComboBoxChanged(new OUCComboBoxEventArgs(comboBox1.Text, true, Keys.Escape, false, false, comboBox1.SelectedIndex));
            if(comboBox1.Items.IndexOf(PreviuosText) != -1)
            {
                comboBox1.SelectedIndex = comboBox1.Items.IndexOf(PreviuosText);
            }        
        }

        private void comboBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key pressed together with Alt is swallowed and raises nothing.
            if (e.Alt)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                // EscapePress stays set after the event so that a following Leave reports Escape
                // instead of Return.
                EscapePress = true;
                OnOUCComboBoxChanged(new OUCComboBoxEventArgs(comboBox1.Text, false, e.KeyCode, e.Shift, false, comboBox1.SelectedIndex));
            }

            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                // EnterPress is true only while subscribers run; if a handler moves focus during
                // the event, Leave sees the flag and raises nothing.
                EnterPress = true;
                OnOUCComboBoxChanged(new OUCComboBoxEventArgs(comboBox1.Text, false, e.KeyCode, e.Shift, false, comboBox1.SelectedIndex));
                EnterPress = false;
            }
        }

        private void comboBox1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Control == true && e.KeyCode == Keys.V)
            {
                // This runs before KeyDown. Multi-line clipboard text becomes one comma-separated
                // line: line breaks turn into commas, repeated commas collapse until the length
                // stops changing, and the outer commas are trimmed. "A\r\n\r\nB\r\n" gives
                // "A,,B,", then "A,B,", then "A,B".
                PasteString = Clipboard.GetText(TextDataFormat.UnicodeText);
                if (PasteString.IndexOf("\r\n") != -1)
                {
                    UsePasteString = true;
                    PasteString = PasteString.Replace("\r\n", ",");
                    int Counter = PasteString.Length;
                    while (Counter > 0)
                    {
                        PasteString = PasteString.Replace(",,", ",");
                        if (Counter == PasteString.Length)
                        {
                            break;
                        }
                        Counter = PasteString.Length;
                    }
                    PasteString = PasteString.Trim(new Char[] { ',' });
                    // Returning here skips the flag reset below. TextChanged then replaces the
                    // pasted text with PasteString once.
                    return;
                }
            }

            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Insert) { return; } //Undtag for Paste, da denne hæmmer brugen fra CTRL+V.

            // Every key that gets this far starts with cleared flags, so state from an earlier key
            // does not reach Leave.
            TabPress = false;
            ShiftPress = false;
            EnterPress = false;
            EscapePress = false;

            if (e.KeyCode == Keys.Tab) //Tab muliggør at skritte ud af kaldende kontrol.
            {
                TabPress = true;
                if (e.Shift) { ShiftPress = true; }
            }

            if (e.KeyCode == Keys.Down && !e.Alt)
            {
                // Down opens the list; Down with Alt is left alone.
                comboBox1.DroppedDown = true;
            }
        }

        private void OUCComboBox_Leave(object sender, EventArgs e)//Klassernes Events og procedurer samges.
        {
            // Tab recorded in PreviewKeyDown is reported as Tab. A list pick that was just
            // committed raises nothing. Otherwise, if the control is visible and Enter is not in
            // progress, Return or Escape is raised with Leave true.
            if (TabPress) //Dette event skal ikke ske, hvis Tab ikke er aktiveret, derfor skal ovenstående IF sætning bruges.
            {
                TabPress = false;
                OnOUCComboBoxChanged(new OUCComboBoxEventArgs(comboBox1.Text, false, Keys.Tab, ShiftPress, false, comboBox1.SelectedIndex));
            }
            else
            {

                if (ButtonPress) //Button sender event med en Leave event, derfor badges denne.
                {
                    ButtonPress = false;
                    return;
                }
                else if (!EnterPress && this.Visible) //Denne skal kun startes, hvis der er tale om andre end Enter, Return og Button. Flag nulstilles.
                {
                    // Escape recorded by KeyDown turns the exit into an Escape; any other exit
                    // counts as Return.
                    if (!EscapePress)
                    {
                        OnOUCComboBoxChanged(new OUCComboBoxEventArgs(comboBox1.Text, false, Keys.Return, ShiftPress, true, comboBox1.SelectedIndex));
                    }
                    else
                    {
                        OnOUCComboBoxChanged(new OUCComboBoxEventArgs(comboBox1.Text, false, Keys.Escape, ShiftPress, true, comboBox1.SelectedIndex));
                    }
                }
                else
                {
                    EnterPress = false;
                }
            }
        }

        private void comboBox1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                // The item's string goes to Text and the item itself goes to Tag. A SelectedIndex
                // of -1 throws here, and the catch leaves both unchanged.
                comboBox1.Text = comboBox1.Items[comboBox1.SelectedIndex].ToString();
                comboBox1.Tag = comboBox1.Items[comboBox1.SelectedIndex];
            }
            catch { }
            try
            {
                TabPress = false;
                // ButtonPress makes the next Leave return without raising, because this pick has
                // already been reported. TabPress is cleared so that the same Leave is not treated
                // as a Tab.
                ButtonPress = true;
                OnOUCComboBoxChanged(new OUCComboBoxEventArgs(comboBox1.Text, false, Keys.Return, false, false, comboBox1.SelectedIndex));
            }
            catch { }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Tab and Shift+Tab are consumed here. The event is raised with Leave true, and
            // returning true stops further processing of the key. TabPress is cleared so that a
            // later Leave does not raise a second Tab event.
            if (keyData == (Keys.Tab | Keys.Shift) || keyData == Keys.Tab)
            {
                ShiftPress = false;
                if (keyData == (Keys.Tab | Keys.Shift))
                {
                    ShiftPress = true;
                }
                TabPress = false;
                OnOUCComboBoxChanged(new OUCComboBoxEventArgs(comboBox1.Text, false, Keys.Tab, ShiftPress, true, comboBox1.SelectedIndex));
                return true;
            }
            return base.ProcessCmdKey (ref msg, keyData);
        }

        private void comboBox1_TextChanged(object sender, EventArgs e)
        {
            // The paste string is applied on the first text change after Ctrl+V, and the flag is
            // then cleared so later changes pass through.
            if(UsePasteString)
            {
                comboBox1.Text = PasteString;
            }
            UsePasteString = false;
        }

        public void AlarmIsReauired()
        {
            // Flashes the border white and red with four 100 ms pauses, about 400 ms in all,
            // blocking the calling thread. The lines are drawn directly, so the next repaint of
            // the control clears them.
            PaintRegtangle(Color.White, 1);
            Thread.Sleep(100);
            PaintRegtangle(Color.Red, 3);
            Thread.Sleep(100);
            PaintRegtangle(Color.White, 3);
            Thread.Sleep(100);
            PaintRegtangle(Color.Red, 1);
            Thread.Sleep(100);
            PaintRegtangle(Color.White, 3);
        }   
        
        private void PaintRegtangle(Color _Color, int PenWidth = 1)
        {
            Graphics g = this.CreateGraphics();
            // Subtracting one pixel keeps the right and bottom edges inside the control; at the
            // 180x24 default the rectangle runs to pixel 179,23. Wider pens are centred on that
            // line, so part of a 3-pixel border falls outside and is clipped.
            Rectangle rectangle = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            Pen pen = new Pen(_Color, (float)PenWidth);
            g.DrawRectangle(pen, rectangle);
            pen.Dispose();
            g.Dispose();
        }

        private void comboBox1_MouseDown(object sender, MouseEventArgs e)
        {
        }

    }
}
