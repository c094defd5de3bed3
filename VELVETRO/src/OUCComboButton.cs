/*
 * Combines a text box and a button into a lookup field whose candidate rows come from outside
 * through a single event. Typing raises OUCComboButtonChanged and asks handlers to fill the shared
 * Combolist table. When rows come back and the text is not empty, a FormComboButtonList window is
 * shown under the control, and picking a row writes its text and IDValue into the text box and its
 * Tag. Enter, Escape, the button, a choice in the window and, in some cases, leaving the control
 * raise the same event with different keys and flags. The key handlers, the button handler and
 * Leave share press flags and RaiseTextChanged, so the order in which Windows Forms fires them
 * matters.
 */
using VELVETRO.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace VELVETRO
{
    public class OUCComboButton : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Backing delegate for OUCComboButtonChanged; it is null while no handler is attached.
        /// </summary>
        private OUCComboButtonEventHandler oucComboButtonChanged;
        /// <summary>
        /// When true, Enter and Tab replace the typed text with the first row of the visible list
        /// (see GetValueFromList); when false, the typed text is kept.
        /// </summary>
        public bool ForceToChooseFromComboList = true;
        /// <summary>
        /// Passed unchanged into every event argument as WizardID and WizardObjectID; this class
        /// does not otherwise read either value.
        /// </summary>
        public int WizardDTID = 0;
        public int WizardObjectID = 0;
        /// <summary>
        /// True when the next TextChanged comes from the user and should start a lookup. KeyPress
        /// and Delete set it. Code that writes the text itself clears it first, so its own write
        /// raises no fill request.
        /// </summary>
        public bool RaiseTextChanged = false;
        /// <summary>
        /// The drop-down window. It is built hidden during Load, reused afterwards, and rebuilt by
        /// NewComboButtonList once disposed. It gets Combolist by ref, so it reads the same table
        /// the event handlers fill.
        /// </summary>
        public FormComboButtonList MyFormComboButtonList;
        /// <summary>
        /// The form found at Load; it becomes the list window's Owner and supplies the Resize and
        /// Move events.
        /// </summary>
        private Form ParentForm;
        /// <summary>
        /// Caret position saved just before line breaks are stripped in TextChanged.
        /// </summary>
        private int CursorPosition = 0;
        /// <summary>
        /// The last committed text, updated after Enter, after commits on Leave and whenever code
        /// writes the text; Escape puts it back.
        /// </summary>
        private string SaveTextForRestor = "";

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ToolTip toolTip1;
        public System.Windows.Forms.Button button1;

        /// <summary>
        /// Column order matters here: GetValueFromList reads TextValue and IDValue by index 1 and
        /// 2, so a column inserted before them would change what Enter and Tab pick.
        /// </summary>
        public OUCComboButton()
        {
            InitializeComponent();
            Combolist.Columns.Add("ItemVelue", typeof(string));
            Combolist.Columns.Add("TextValue", typeof(string));
            Combolist.Columns.Add("IDValue", typeof(int));
            Combolist.Columns.Add("ForeColor", typeof(int));
            Combolist.Columns.Add("BackColor", typeof(int));
        }

        /// <summary>
        /// The flag stops a second Load from attaching the parent and deactivation handlers twice.
        /// Deactivation is hooked on the application's first open form, not on ParentForm. The list
        /// window is built here but stays hidden.
        /// </summary>
        private void OUCComboButton_Load(object sender, System.EventArgs e)
        {
            if (FormAlrearyLoaded)
                return;

            ParentForm = this.FindForm();
            if (ParentForm != null)
            {
                ParentForm.Resize += new System.EventHandler(this.OnParentResize);
                ParentForm.Move += new System.EventHandler(this.OnParentLocationChanged);
                Application.OpenForms[0].Deactivate += new System.EventHandler(this.ApplicationLostFocus);
            }

            NewComboButtonList(false);
            FormAlrearyLoaded = true;
        }


        /// <summary>
        /// Determines the parent of a control.
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        private Control GetParentFoem(Control parent)
        {
            if (parent is Form)
                return (Form)parent;

            if (parent != null)
                return GetParentFoem(parent.Parent);

            return null;
        }

        /// <summary>
        /// Buffer shared by this control, its event handlers and the list window. Handlers fill it
        /// when FillComboListValueNeeded is true. This class clears it after commits, Escape,
        /// button clicks and leaves, so old rows are not picked up by a later Enter.
        /// </summary>
        public DataTable Combolist = new DataTable();

        /// <summary>
        /// Change form size.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnParentResize(object sender, System.EventArgs e)
        {
            ResizeNadMoveList();
        }

        /// <summary>
        /// Change location to a form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnParentLocationChanged(object sender, System.EventArgs e)
        {
            ResizeNadMoveList();
        }

        /// <summary>
        /// Keeps a visible list docked under the control. Its top-left goes to the control's screen
        /// origin moved down by the button height, and its width matches the control. For example,
        /// a control at screen (300, 200) with a 19-pixel button puts the list at (300, 219). A
        /// hidden list is left alone, because NewComboButtonList places it again when it is shown.
        /// </summary>
        private void ResizeNadMoveList()
        {
            if (MyFormComboButtonList == null)
                return;
            if (MyFormComboButtonList.Visible)
            {
                System.Drawing.Point p2 = this.PointToScreen(Point.Empty);
                MyFormComboButtonList.Left = p2.X;
                MyFormComboButtonList.Top = p2.Y + button1.Height;
                MyFormComboButtonList.Width = this.Width;
            }
        }

        /// <summary>
        /// The first call only creates the list window and returns without showing it. Every later
        /// call places and shows the existing window. A disposed window is recreated and shown
        /// straight away. The parameter has no effect.
        /// </summary>
        private void NewComboButtonList(bool SelectotSecondRow = false)
        {
            Boolean NewCombo = false;
            if (MyFormComboButtonList == null)
                NewCombo = true;
            else
            {
                if (MyFormComboButtonList.IsDisposed)
                    NewCombo = true;
            }

            if (NewCombo)
            {
                // Recreated is true only when an old window existed and was disposed. In that case
                // the method calls itself once, and that call takes the else branch to place and
                // show the new window.
                bool Recreated = MyFormComboButtonList != null;
                MyFormComboButtonList = new FormComboButtonList(ref Combolist, textBox1);
                try
                {
                    if (ParentForm != null)
                    {
                        MyFormComboButtonList.Owner = ParentForm;
                    }
                }
                catch
                { }
                // The handler is attached only where a window is created, so each new window gets
                // exactly one subscription.
                MyFormComboButtonList.ComboButtonListChoose += new ComboButtonListChooseEventHandler(ChoooseFromList);
                MyFormComboButtonList.dataGridView1.ClearSelection();
                if (Recreated)
                    NewComboButtonList(SelectotSecondRow);
                return;
            }
            else
            {
                // ComboListWasActivate stays true while the window is being shown. This stops the
                // Deactivate that showing it can cause from hiding it again in
                // ApplicationLostFocus.
                ComboListWasActivate = true;
                try
                {
                    Point p2 = this.PointToScreen(Point.Empty);
                    MyFormComboButtonList.Left = p2.X;
                    MyFormComboButtonList.Top = p2.Y + button1.Height;
                    MyFormComboButtonList.Width = this.Width;
                    MyFormComboButtonList.Visible = true;
                    MyFormComboButtonList.TopMost = true;
                    // No row is preselected, so Down in KeyDown has to select row 0 explicitly.
                    MyFormComboButtonList.dataGridView1.ClearSelection();
                }
                catch
                { }
                ComboListWasActivate = false;
            }
        }

        /// <summary>
        /// Runs when the list window reports a choice. Escape in the window changes nothing here,
        /// and Alt+B acts like the button. Otherwise the chosen text and tag go into the text box,
        /// and one event follows with Leave false: Tab (with Shift when held) or Return.
        /// </summary>
        private void ChoooseFromList(object sender, ComboButtonListChooseEventArgs e)
        {
            if (e.PressEsc)
                return;

            if (e.PressAlrB)
            {
                button1_Click(sender, e);
                return;
            }
            // Writing the text fires TextChanged. RaiseTextChanged is cleared before the write,
            // so the chosen text does not start a new lookup.
            RaiseTextChanged = false;
            textBox1.Text = e.textValue;

            textBox1.Tag = e.textTag;
            textBox1.Focus();
            if (e.PressTab)
            {

                if (e.Shift)
                    OnOUCComboButtonChanged(new OUCComboButtonEventArgs(textBox1.Text, false, false, Combolist, System.Windows.Forms.Keys.Tab, true, false, WizardDTID, WizardObjectID));
                else
                    OnOUCComboButtonChanged(new OUCComboButtonEventArgs(textBox1.Text, false, false, Combolist, System.Windows.Forms.Keys.Tab, false, false, WizardDTID, WizardObjectID));
            }
            else
                OnOUCComboButtonChanged(new OUCComboButtonEventArgs(textBox1.Text, false, false, Combolist, System.Windows.Forms.Keys.Return, false, false, WizardDTID, WizardObjectID));
        }


        /// <summary>
        /// Hides the list when the first open form deactivates, unless the control is at that
        /// moment showing the list or moving focus into it.
        /// </summary>
        private void ApplicationLostFocus(object sender, EventArgs e)
        {
            if (ComboListWasActivate)
                return;

            if (MyFormComboButtonList.Visible)
                MyFormComboButtonList.Visible = false;
        }


        public event OUCComboButtonEventHandler OUCComboButtonChanged
        {
            // Lock-free add and remove: the delegate is combined or removed, then swapped in with
            // CompareExchange, and the loop retries if another thread changed oucComboButtonChanged in between.
            add
            {
                OUCComboButtonEventHandler expected;
                OUCComboButtonEventHandler current = oucComboButtonChanged;
                do
                {
                    expected = current;
                    OUCComboButtonEventHandler updated = (OUCComboButtonEventHandler)Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref oucComboButtonChanged, updated, expected);
                }
                while (current != expected);
            }
            remove
            {
                OUCComboButtonEventHandler expected;
                OUCComboButtonEventHandler current = oucComboButtonChanged;
                do
                {
                    expected = current;
                    OUCComboButtonEventHandler updated = (OUCComboButtonEventHandler)Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref oucComboButtonChanged, updated, expected);
                }
                while (current != expected);
            }
        }

        protected virtual void OnOUCComboButtonChanged(OUCComboButtonEventArgs e)
        {
            // oucComboButtonChanged is read twice here without a local copy, so a concurrent remove between the check
            // and the call could leave it null.
            if (oucComboButtonChanged != null)   
                oucComboButtonChanged(this, e);                
        }

        /// <summary>
        /// Decides whether leaving commits the text. After a button click it only clears the rows.
        /// When the text box accepts Tab and no Tab, Enter or Escape was seen, it either commits
        /// through the list (forced choosing on and text typed) or commits the typed text with
        /// Leave true. Any visible list is hidden at the end.
        /// </summary>
        public void OUCComboButton_Leave(object sender, System.EventArgs e)
        {
            if (ButtonPress)
            {
                // A Leave during the button's event only drops the rows. ButtonPress is cleared
                // here as well, since the focus change can happen inside the handler.
                Combolist.Clear();
                ButtonPress = false;
            }
            else
            {
                if ((!TabPress && !EnterPress && !EscapePress) && textBox1.AcceptsTab)
                {
                    // A hidden editor has finished its edit: Mono leaves the focus in it after
                    // Enter hides it, and this Leave, at the next click, committed its emptied text.
                    if (((ForceToChooseFromComboList && RaiseTextChanged && this.Visible)))
                    {
                        GetValueFromList();
                        EscapePress = true;
                        if (MyFormComboButtonList.Visible)
                            MyFormComboButtonList.Visible = false;
                        OnOUCComboButtonChanged(new OUCComboButtonEventArgs(textBox1.Text, false, false, Combolist, System.Windows.Forms.Keys.Return, false, false, WizardDTID, WizardObjectID));
                        // The text and Tag are emptied only after the commit event has carried the
                        // text to the handlers.
                        textBox1.Text = "";
                        textBox1.Tag = "";
                    }
                    else
                    {
                        Combolist.Clear();
                        if (this.Visible)
                        {
                            OnOUCComboButtonChanged(new OUCComboButtonEventArgs(textBox1.Text, false, false, Combolist, System.Windows.Forms.Keys.Return, ShiftPress, true, WizardDTID, WizardObjectID));
                            SaveTextForRestor = textBox1.Text;
                        }
                    }

                }
                else
                {
                    // With AcceptsTab off, leaving commits only when the user has typed since the
                    // last commit, and not while Enter's own event runs. EnterPress is true then,
                    // so a handler that moves focus during Enter does not cause a second commit.
                    if (!textBox1.AcceptsTab && this.RaiseTextChanged && !EnterPress)
                    {   
                        Combolist.Clear();
                        if (this.Visible)
                        {
                            RaiseTextChanged = false;
                            OnOUCComboButtonChanged(new OUCComboButtonEventArgs(textBox1.Text, false, false, Combolist, System.Windows.Forms.Keys.Return, ShiftPress, true, WizardDTID, WizardObjectID));
                            // The committed text becomes what Escape restores.
                            SaveTextForRestor = textBox1.Text;
                        }
                    }
                }
                // Reset after every Leave that is not part of a button click, so flags from this
                // visit cannot affect the next one.
                RaiseTextChanged = false;
                EnterPress = false;
                TabPress = false;
                EscapePress = false;
            }
            if (MyFormComboButtonList == null)
                return;
            if (MyFormComboButtonList.Visible)
                MyFormComboButtonList.Visible = false;
        }

        /// <summary>
        /// ButtonPress stays true for the whole event. TextChanged therefore ignores text the
        /// handler writes, and a Leave caused by the handler only clears rows. The event carries
        /// ButtonClicked true with Keys.Escape. If the handler changed the text, RaiseTextChanged
        /// is cleared, so that change is not treated as typing at the next Leave.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            Combolist.Clear();
            textBox1.Focus();
            ButtonPress = true;
            if (MyFormComboButtonList.Visible)
                MyFormComboButtonList.Visible = false;
            var textBuffer = textBox1.Text;
            OnOUCComboButtonChanged(new OUCComboButtonEventArgs( textBox1.Text, true, false, Combolist, System.Windows.Forms.Keys.Escape, false, false, WizardDTID, WizardObjectID));
            if (textBuffer != textBox1.Text)
            {
                this.RaiseTextChanged = false;
            }
            ButtonPress = false;
        }

        /// <summary>
        /// Drops the rows, hides the list and puts back the last committed text with
        /// RaiseTextChanged off, so the restore itself starts no lookup. RaiseTextChanged is set
        /// true afterwards. Unless something clears it first, a later Leave with AcceptsTab off
        /// commits the restored text.
        /// </summary>
        private void EscAction()
        {
            Combolist.Clear();
            EscapePress = true;
            if (MyFormComboButtonList.Visible)
                MyFormComboButtonList.Visible = false;
            RaiseTextChanged = false;
            textBox1.Text = SaveTextForRestor;
            OnOUCComboButtonChanged(new OUCComboButtonEventArgs(textBox1.Text, false, false, Combolist, System.Windows.Forms.Keys.Escape, false, false, WizardDTID, WizardObjectID));
            RaiseTextChanged = true;
            return;
        }

        /// <summary>
        /// Alt+B acts like the button and the key is swallowed; any other Alt combination is
        /// ignored. Escape passes through the later checks without matching them.
        /// </summary>
        private void textBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Alt)
            {
                if ((e.KeyCode == Keys.B))
                {
                   button1_Click(sender, (EventArgs)e);
                   e.Handled = true;
                   e.SuppressKeyPress = true;
                }
                return;
            }

            if (e.KeyCode == Keys.Escape)
                EscAction();

            // Enter commits only when the control has a parent. With forced choosing on, the first
            // visible row replaces the text. EnterPress is true while the event runs, so a Leave
            // raised by the handler skips its own commit. Afterwards the text becomes the Escape
            // restore point.
            if (e.KeyCode == System.Windows.Forms.Keys.Return && this.Parent != null)
            {
                if (ForceToChooseFromComboList)
                    GetValueFromList();
                EnterPress = true;
                if (MyFormComboButtonList.Visible)
                    MyFormComboButtonList.Visible = false;
                OnOUCComboButtonChanged(new OUCComboButtonEventArgs(textBox1.Text, false, false, Combolist, e.KeyCode, e.Shift, false, WizardDTID, WizardObjectID));
                SaveTextForRestor = textBox1.Text;
                EnterPress = false;
                return;
            }


            // With the list visible, Down selects its first row and moves focus into the grid.
            // ComboListWasActivate is set so that focus change does not hide the list. With the
            // list hidden, Down asks handlers to fill the rows for the current text (even an empty
            // one), shows the list and returns focus to the text box.
            if (e.KeyCode == System.Windows.Forms.Keys.Down)
            {
                if (MyFormComboButtonList.Visible)
                {
                    ComboListWasActivate = true;
                    e.Handled = true;
                    if (MyFormComboButtonList.dataGridView1.RowCount != 0)
                    {
                        MyFormComboButtonList.dataGridView1.Rows[0].Selected = true;
                        MyFormComboButtonList.dataGridView1.Focus();
                    }
                    ComboListWasActivate = false;
                }
                else
                {
                    Combolist.Clear();
                    OnOUCComboButtonChanged(new OUCComboButtonEventArgs(textBox1.Text, false, true, Combolist, System.Windows.Forms.Keys.Space, false, false, WizardDTID, WizardObjectID));
                    NewComboButtonList(true);
                    textBox1.Focus();
                }
                return;
            }
        }

        /// <summary>
        /// Any character key marks the next text change as typing. When the text box accepts Tab,
        /// Tab arrives here as a character. It is then kept out of the text and commits with
        /// Keys.Tab and the Shift state recorded in PreviewKeyDown.
        /// </summary>
        private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            RaiseTextChanged = true;

            if (e.KeyChar == '\t')
            {
                e.Handled = true;

                if (ForceToChooseFromComboList)
                    GetValueFromList();
                OnOUCComboButtonChanged(new OUCComboButtonEventArgs(textBox1.Text, false, false, Combolist, System.Windows.Forms.Keys.Tab, ShiftPress, false, WizardDTID, WizardObjectID));

            }
            // Filter the Escape and Enter key inputs because they already
            // processed and they SHOULD NOT be added to the text buffer
            if (e.KeyChar == (char)System.Windows.Forms.Keys.Escape | e.KeyChar == '\r')
                e.Handled = true;
        }

        /// <summary>
        /// Stands for the text box's Tag, which holds the chosen row's IDValue as text and is empty
        /// while the text is only typed; a null Tag reads as an empty string.
        /// </summary>
        public string Tag
        {
            get { return (textBox1.Tag == null ? "" : textBox1.Tag.ToString()) ; }
            set { textBox1.Tag = value; }
        }

        /// <summary>
        /// Walks up the Parent chain recursively and returns the first Form it meets, or null if it
        /// reaches the top without finding one.
        /// </summary>
        private Form GetParentForm(Control parent)
        {
            if (parent is Form)
                return (Form)parent;

            if (parent != null)
                return GetParentForm(parent.Parent);

            return null;
        }

        /// <summary>
        /// Processes the hotkeys.
        /// </summary>
        /// <param name="e"></param>
        private void textBox1_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            if (e.Alt)
            {
                return;
            }

            // Delete changes the text without a KeyPress, so it marks the change as typing here.
            // Delete and Insert both leave the press flags untouched.
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Insert)
            {
                if (e.KeyCode == Keys.Delete)
                    RaiseTextChanged = true;
                textBox1.Focus();
                return;
            }
            // Every other key clears the press flags first, so Leave sees only the latest key. Tab
            // is handled here, ahead of the focus move it causes, so TabPress is set and the row
            // is applied before Leave runs.
            TabPress = false;
            ShiftPress = false;
            EnterPress = false;
            EscapePress = false;
            if (e.KeyCode == Keys.Tab & e.Shift)
            {
                TabPress = true;
                ShiftPress = true;
                if (ForceToChooseFromComboList)
                    GetValueFromList();
            }

            if (e.KeyCode == Keys.Tab & !e.Shift)
            {
                TabPress = true;
                ShiftPress = false;
                if (ForceToChooseFromComboList)
                    GetValueFromList();
            }
        }

        /// <summary>
        /// Applies the top row of the visible list: column 1 (TextValue) becomes the text and
        /// column 2 (IDValue) the Tag. For a first row ("k", "North", 4, ...) the text becomes
        /// "North" and the Tag "4". With no window, a hidden window or no rows, the text is left
        /// alone. The rows are cleared on every path, so a second call for the same keystroke finds
        /// nothing.
        /// </summary>
        private void GetValueFromList()
        {
            if (MyFormComboButtonList == null)
            {
                Combolist.Clear();
                return;
            }
            if (!MyFormComboButtonList.Visible)
            {
                Combolist.Clear();
                return;
            }


            if (Combolist.Rows.Count > 0)
            {
                textBox1.Text = Combolist.Rows[0][1].ToString();
                textBox1.Tag = "";
                try
                {
                    // The Tag starts empty so that a row without a usable IDValue leaves no old id
                    // behind.
                    if (Combolist.Rows[0][2] != null)
                        textBox1.Tag = Combolist.Rows[0][2].ToString();
                }
                catch { }
            }

            Combolist.Clear();
        }

        private void textBox1_TextChanged(object sender, System.EventArgs e)
        {
            // An emptied text loses its id.
            if (textBox1.Text == "")
                textBox1.Tag = "";

            // Text written by a button handler is neither stripped nor looked up.
            if (ButtonPress)
                return;
            // When Multiline is off, line breaks are removed and the caret moves back by the two
            // removed characters: "ab\r\n" with the caret at 4 becomes "ab" with the caret at 2.
            // The Replace re-enters this handler with RaiseTextChanged off, so that pass only
            // saves the text.
            if (!this.TextBoxMultiline)
                if (textBox1.Text.IndexOf("\r\n") != -1)
                {
                    CursorPosition = textBox1.SelectionStart;
                    this.RaiseTextChanged = false;
                    textBox1.Text = textBox1.Text.Replace("\r\n", "");

                    this.RaiseTextChanged = true;
                    try
                    {
                        if (CursorPosition > 2)
                            textBox1.SelectionStart = CursorPosition - 2;
                    }
                    catch { }
                }

            // Text written by code rather than typed becomes the Escape restore point and starts
            // no lookup.
            if (!RaiseTextChanged)
            {
                SaveTextForRestor = textBox1.Text;
                return;
            }



            // From here on the change counts as typed. Handlers are asked to fill Combolist for
            // the current text, with Keys.Space and FillComboListValueNeeded true.
            _TextHasChanged = true;
            OnOUCComboButtonChanged(new OUCComboButtonEventArgs(textBox1.Text, false, true, Combolist, System.Windows.Forms.Keys.Space, ShiftPress, false, WizardDTID, WizardObjectID));

            if (Combolist == null)
            {
                textBox1.Tag = "";
                if (MyFormComboButtonList != null)
                    MyFormComboButtonList.Visible = false;
                return;
            }
            // No rows means nothing to choose from, so the id is dropped and the list hidden.
            if (Combolist.Rows.Count == 0)
            {
                textBox1.Tag = "";
                if (MyFormComboButtonList != null)
                    MyFormComboButtonList.Visible = false;
                return;
            }
            // With rows but an empty text the list is not shown, though a list that is already
            // visible stays up.
            if (textBox1.Text != "")
            {
                NewComboButtonList(false);
            }

            // Focus returns to the text box with the caret at the end. The Tag is cleared because
            // typed text has no chosen id until a row is picked.
            textBox1.Focus();
            textBox1.Select(textBox1.Text.Length, 0);
            textBox1.Tag = "";
        }

        /// <summary>
        /// Press flags set by PreviewKeyDown, KeyDown and the button handler, and read by Leave and
        /// TextChanged to tell how focus is leaving.
        /// </summary>
        private bool TabPress = false;
        private bool EnterPress = false;
        private bool ShiftPress = false;
        private bool EscapePress = false;
        private bool ButtonPress = false;

        private bool _TextHasChanged = false;
        /// <summary>
        /// Becomes true at the first typed change. Nothing in this class resets it, so it stays
        /// true for the control's lifetime.
        /// </summary>
        public bool TextHasChanged
        {
            get { return _TextHasChanged; }
        }


        /// <summary>
        /// Follows the control's own moves; unlike ResizeNadMoveList, it leaves the list width as
        /// it is.
        /// </summary>
        private void OUCComboButton_LocationChanged(object sender, EventArgs e)
        {
            if (MyFormComboButtonList == null)
                return;
            if (MyFormComboButtonList.Visible)
            {
                Point p2 = this.PointToScreen(Point.Empty);
                MyFormComboButtonList.Left = p2.X;
                MyFormComboButtonList.Top = p2.Y + button1.Height;
            }
        }



        /// <summary>
        /// Set at the end of the first Load.
        /// </summary>
        private bool FormAlrearyLoaded = false;

        /// <summary>
        /// Controls only whether TextChanged strips line breaks; it does not change
        /// textBox1.Multiline, which stays true.
        /// </summary>
        public bool Multiline
        {
            get { return TextBoxMultiline; }
            set { TextBoxMultiline = value; }
        }


        /// <summary>
        /// True while the control itself is showing the list or moving focus into it;
        /// ApplicationLostFocus does nothing during that time.
        /// </summary>
        private bool ComboListWasActivate = false;

        private bool TextBoxMultiline = false;

        /// <summary>
        /// Flashes red and white three times at 100 ms each, blocking the UI thread for about 600
        /// ms. Refresh repaints each color because no messages are processed during the sleeps.
        /// BackColor ends White instead of returning to its earlier value.
        /// </summary>
        public void AlarmIsReaqired(bool SetFocus = true)
        {
            if (SetFocus)
                textBox1.Focus();
            RealAlarm(Color.Red);
            RealAlarm(Color.White);
            RealAlarm(Color.Red);
            RealAlarm(Color.White);
            RealAlarm(Color.Red);
            RealAlarm(Color.White);
        }

        private void RealAlarm(Color _Color)
        {
            this.BackColor = _Color;
            this.Refresh();
            System.Threading.Thread.Sleep(100);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text box is multiline and accepts Return, so Enter reaches KeyDown and KeyPress
        /// rather than a form's accept button, and KeyPress keeps the '\r' out of the text. The
        /// button has no tab stop, so Tab moves past it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.AcceptsReturn = true;
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(2, 2);
            this.textBox1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.textBox1.MinimumSize = new System.Drawing.Size(0, 20);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(152, 20);
            this.textBox1.TabIndex = 4;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            this.textBox1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button1.Image = Resources.ThreePoints;
            this.button1.Location = new System.Drawing.Point(158, 1);
            this.button1.Margin = new System.Windows.Forms.Padding(0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(20, 19);
            this.button1.TabIndex = 3;
            this.button1.TabStop = false;
            this.button1.Tag = "Show list (10 possible rows)- Down arrow, Button click - Alt+B";
            this.toolTip1.SetToolTip(this.button1, "Show list - Down arrow, Button click - Alt+B");
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // OUCComboButton
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "OUCComboButton";
            this.Size = new System.Drawing.Size(180, 23);
            this.Load += new System.EventHandler(this.OUCComboButton_Load);
            this.LocationChanged += new System.EventHandler(this.OUCComboButton_LocationChanged);
            this.Leave += new System.EventHandler(this.OUCComboButton_Leave);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
