/*
 * Wraps a WinForms DateTimePicker in a user control and reports value edits and navigation keys
 * through one event carrying an OUCDateTimePickerEventArgs. PreviewKeyDown records which key was
 * pressed in private flags. KeyDown, ProcessCmdKey and the Leave handler then read and clear those
 * flags to decide which key to report and whether the event marks focus leaving the control. Every
 * event also carries WizardDTID and WizardObjectID, so one listener can tell which picker raised
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVETRO
{
   public class OUCDateTimePicker : UserControl
    {
        /// <summary>
        /// Copied unchanged into every event raised here; OUCDateTimePickerPrompt sets them from
        /// its constructor arguments.
        /// </summary>
        public int WizardDTID = 0;
        public int WizardObjectID = 0;

        /// <summary>
        /// These flags persist between events, so a key seen in PreviewKeyDown can still shape what
        /// the later Leave handler reports.
        /// </summary>
        private bool TabPress = false;
        private bool EnterPress = false;
        private bool EscapePress = false;
        private bool ShiftPress = false;

        private System.ComponentModel.IContainer components = null;
        public DateTimePicker dateTimePicker1;

        public event OUCDateTimePickerEventHandler OUCDateTimePickerChanged;
        /// <summary>
        /// Every notification from this control goes through here; with no subscribers nothing
        /// happens.
        /// </summary>
        protected virtual void OnOUCDateTimePickerChanged(OUCDateTimePickerEventArgs e)
        {
            if (OUCDateTimePickerChanged != null)
                OUCDateTimePickerChanged(this, e);
        }

        public OUCDateTimePicker()
        {
            InitializeComponent();
        }

        private void dateTimePicker1_KeyDown(object sender, KeyEventArgs e)
        {
            // Handled plus SuppressKeyPress stops the picker from acting on the key and skips
            // KeyPress; the flags are left as they were.
            if (e.Alt)  // Prevent Alt + Key combinations, not DLS standard
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }

            TabPress = false;
            if (e.KeyCode == Keys.Escape)
            {
                // EscapePress stays true, so if focus is then lost, Leave reports Keys.Escape with
                // Leave set instead of Keys.Return.
                EscapePress = true;
                // Send mesazhin mbi kthim pas prane tek OrisGrid
                OnOUCDateTimePickerChanged(new OUCDateTimePickerEventArgs(dateTimePicker1.Value, false, e.KeyCode, e.Shift, false, WizardDTID, WizardObjectID) );
            }
            if (e.KeyCode == Keys.Return)
            {
                // EnterPress is true only while the event is being raised; if a handler moves
                // focus during that call, Leave sees it and only clears it instead of raising a
                // second Return event.
                EnterPress = true;
                // Send mesazhin mbi Enter OrisGrid
                OnOUCDateTimePickerChanged(new OUCDateTimePickerEventArgs(dateTimePicker1.Value, false, e.KeyCode, e.Shift, false, WizardDTID, WizardObjectID));
                EnterPress = false;
          }
        }

        private void dateTimePicker1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Returning before the reset keeps flags from an earlier key, such as a pending
            // Escape, in effect.
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Insert)
                return;

            // Reset on every other key so a stale Tab or Escape cannot change what a later Leave
            // reports.
            TabPress = false; ShiftPress = false; EnterPress = false; EscapePress = false;

            if (e.KeyCode == Keys.Tab)
            {
                TabPress = true;
                if (e.Shift) // combinimi i Shift dhe Tab
                    ShiftPress = true;
            }
        }

        private void OUCDateTimePicker_Leave(object sender, EventArgs e)
        {
            // Focus left by Tab: report Keys.Tab with Leave false, and Shift taken from the flag
            // set in PreviewKeyDown.
            if (TabPress)
            {
                TabPress = false;
                OnOUCDateTimePickerChanged(new OUCDateTimePickerEventArgs(dateTimePicker1.Value, false, Keys.Tab, ShiftPress, false, WizardDTID, WizardObjectID));
                return;
            }

            // Eleminim rastesh durimi ne dateTimePicker1 tani te premet Enter, dhe kontrollin 
            // nuk e humb
            if ((EnterPress == false) && (Visible == true))
            {
                // me mgjith kur klikon X ------ nji event ktu
                if (EscapePress == false)
                    OnOUCDateTimePickerChanged(new OUCDateTimePickerEventArgs(dateTimePicker1.Value, false, Keys.Return, false, true, WizardDTID, WizardObjectID));
                else  // Call by Escape key
                    OnOUCDateTimePickerChanged(new OUCDateTimePickerEventArgs(dateTimePicker1.Value, false, Keys.Escape, false, true, WizardDTID, WizardObjectID));
            }
            else
                EnterPress = false;
        }

        public OUCDateTimePickerEventHandler DateTimePickerChanged { get; set; }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            // Value edits report Keys.None with Leave false, so listeners tell them apart from key
            // events by PressedKey.
            OnOUCDateTimePickerChanged(new OUCDateTimePickerEventArgs(dateTimePicker1.Value, false, Keys.None, false, false, WizardDTID, WizardObjectID));
        }
 
        protected override Boolean ProcessCmdKey( ref Message msg, Keys keyData)
        {
            // Equality matches exactly Shift+Tab; Ctrl+Shift+Tab and other combinations fall
            // through to the base class.
            if (keyData == (Keys.Tab | Keys.Shift)) // DateTimePickerin e lesh ne OrisGrid
            {
                // Clearing TabPress keeps a later Leave from reporting the same Shift+Tab a second
                // time.
                TabPress = false;
                ShiftPress = true;
                OnOUCDateTimePickerChanged(new OUCDateTimePickerEventArgs(dateTimePicker1.Value, false, Keys.Tab, ShiftPress, false, WizardDTID, WizardObjectID));
                // Returning true consumes the key, so the form does not also process it as
                // Shift+Tab.
                return true;
            }
            // lejojn key-at tjer
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dateTimePicker1 = new DateTimePicker();
            this.SuspendLayout();
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CalendarFont = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePicker1.CustomFormat = "";
            this.dateTimePicker1.Dock = DockStyle.Fill;
            this.dateTimePicker1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new Point(0, 0);
            this.dateTimePicker1.MinimumSize = new Size(0, 20);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new Size(134, 21);
            this.dateTimePicker1.TabIndex = 1;
            this.dateTimePicker1.ValueChanged += new EventHandler(this.dateTimePicker1_ValueChanged);
            this.dateTimePicker1.KeyDown += new KeyEventHandler(this.dateTimePicker1_KeyDown);
            this.dateTimePicker1.PreviewKeyDown += new PreviewKeyDownEventHandler(this.dateTimePicker1_PreviewKeyDown);
            // 
            // OUCDateTimePicker
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.dateTimePicker1);
            this.Name = "OUCDateTimePicker";
            this.Size = new Size(134, 21);
            this.Leave += new EventHandler(this.OUCDateTimePicker_Leave);
            this.ResumeLayout(false);
        }
   }

    // The class is inherited from System.EventArgs so that
    // it can be passed using the event mechanism.
    public class OUCDateTimePickerEventArgs : System.EventArgs
    {
        /// <summary>
        /// All values are fixed by the constructor; only the date has a setter, and setting it
        /// changes just this object, not the picker.
        /// </summary>
        private DateTime DateTimeValue;
        private bool _ButtonClicked;
        private Keys _PressedKey;
        private bool _Shift;
        private bool _Leave;
        private int _WizardID;
        private int _WizardObjectID;

        /// <summary>
        /// Parameter order matches the calls above: date, button flag, key, Shift, Leave, then the
        /// two IDs.
        /// </summary>
        public OUCDateTimePickerEventArgs(DateTime DateTimeValue, bool _ButtonClicked, Keys _PressedKey, bool _Shift, bool _Leave, int _WizardID, int _WizardObjectID)
        {
            this.DateTimeValue = DateTimeValue;
            this._ButtonClicked = _ButtonClicked;
            this._PressedKey = _PressedKey;
            this._Shift = _Shift;
            this._Leave = _Leave;

            this._WizardID = _WizardID;
            this._WizardObjectID = _WizardObjectID;
        }

        public DateTime DateTimePickerValue
        {
            get { return this.DateTimeValue; }
            set { this.DateTimeValue = value; }
        }

        public bool ButtonClicked
        {
            get { return this._ButtonClicked; }
        }

        public Keys PressedKey
        {
            get { return this._PressedKey; }
        }

        public bool Shift
        {
            get { return this._Shift; }
        }

        public bool Leave
        {
            get { return this._Leave; }
        }

        public int WizardID
        {
            get { return this._WizardID; }
        }

        public int WizardObjectID
        {
            get { return this._WizardObjectID; }
        }
    }
}
