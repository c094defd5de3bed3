/*
 * Edits a date period as two date pickers plus an optional split criterion, and reports it as one
 * string, "start - end", optionally followed by " ]criterion[". GetResultString builds that string
 * and PreparePeriodString parses it back. The criterion lives in SplitCriteria.Tag, and its
 * translated text is shown on the split button. The period can also be chosen in a Period popup
 * and the criterion in a PeriodSplit popup; each copies its result back through a close event.
 * Escape, Enter, Ctrl+Enter, Tab off either end, and leaving the control each raise
 * PeriodPickerChanged with the string and the key. TabPress and ShiftPress carry a Tab seen in a
 * PreviewKeyDown handler to the matching Leave handler.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using OA_BusinessObject;
#endregion

namespace VELVETRO
{
    public partial class OUCPeriodPicker : UserControl
    {
        #region Variables

        public OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Format handed to the Period popup. SetDateFormat replaces it and also applies it to both
        /// pickers.
        /// </summary>
        private String DateTimeFormat = "dd.MM.yyyy HH:mm:ss";

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Set by a PreviewKeyDown handler when Tab is pressed. The matching Leave handler consumes
        /// it, raises PeriodPickerChanged once, and clears it.
        /// </summary>
        bool TabPress = false;
        bool ShiftPress = false;
        
        #endregion

        #region Events
        //
        // Summary:
        //     Occurs when the PeriodPicker value is changed.

        public event PeriodPickerEventHandler PeriodPickerChanged;

        protected virtual void OnPeriodPickerChanged(PeriodPickerEventArgs e)
        {
            // Raises only when a handler is attached. Every call in this class passes
            // ButtonClicked as false.
            if (PeriodPickerChanged != null) PeriodPickerChanged(this, e);
        }
        #endregion

        /// <summary>
        /// Handed to both popups, and to TranslateString for the split criterion text.
        /// </summary>
        public System.Resources.ResourceManager LocRM;
        #region ExtendedProperties
        private String PeriodString;

       #endregion

        #region Designer Droped objects


        public OUCPeriodPicker()
        {
            InitializeComponent();
        }

        private void dateTimePicker2_KeyDown(object sender, KeyEventArgs e)
        {
            TabPress = false;
            if (e.KeyCode == Keys.Escape)
            {
                OnPeriodPickerChanged(new PeriodPickerEventArgs(GetResultString(), false, e.KeyCode, e.Shift));
            }

        }

        private String GetResultString()
        {
            // Drops the time of day so only the calendar date is formatted.
            DateTime _DateTime1 = new DateTime(this.dateTimePicker1.Value.Year, this.dateTimePicker1.Value.Month, this.dateTimePicker1.Value.Day);
            DateTime _DateTime2 = new DateTime(this.dateTimePicker2.Value.Year, this.dateTimePicker2.Value.Month, this.dateTimePicker2.Value.Day);

            string _String1 = _DateTime1.ToShortDateString();
            
            // Pads a short date with trailing spaces toward 10 characters; an 8-character date
            // gets two spaces. The end date then starts at index 13, after " - ", which is where
            // PreparePeriodString reads it.
            if (_String1.Length < 10) for (int i = 0; i <= (10 - _String1.Length); i++, _String1 = _String1 + " ") ;
            // A short date longer than 10 characters is replaced by zero-padded year-month-day,
            // which is exactly 10 characters.
            if (_String1.Length > 10)
            {   //2009-12-11
                _String1 = this.dateTimePicker1.Value.Year.ToString("0000") + "-" + this.dateTimePicker1.Value.Month.ToString("00") + "-" + this.dateTimePicker1.Value.Day.ToString("00");

            }


            string _String2 = _DateTime2.ToShortDateString();

            if (_String2.Length < 10) for (int i = 0; i <= (10 - _String2.Length); i++, _String2 = _String2 + " ") ;
            if (_String2.Length > 10)
            {
                _String2 = this.dateTimePicker2.Value.Year.ToString("0000") + "-" + this.dateTimePicker2.Value.Month.ToString("00") + "-" + this.dateTimePicker2.Value.Day.ToString("00");

            }

            // A Tag that is blank after trimming adds no suffix.
            if (SplitCriteria.Tag != null)
            {
                return _String1 + " - " + _String2 + ((SplitCriteria.Tag.ToString().Trim() != "") ? " ]" + SplitCriteria.Tag.ToString() + "[" : "");
            }
            else
            {
                return _String1 + " - " + _String2;
            }
        }

        private void PeriodPicker_Leave(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            ShowPeriod();
        }

        private void ShowPeriod()
        {

            System.Drawing.Point _ScreenPoint = this.PointToScreen(System.Drawing.Point.Empty);
            // The popup starts from both current dates and reports its choice through PeriodClose.
            // Show opens it modeless, owned by the parent form.
            Period fPeriod = new Period(ActiveDatabase, this.dateTimePicker1.Value, this.dateTimePicker2.Value, LocRM, this.Font, DateTimeFormat);
            fPeriod.PeriodClose += new PeriodCloseEventHandler(PeriodCloseHendler);
            fPeriod.Owner = MyVELVETRO_Tools.GetParentForm(this);
            fPeriod.Left = _ScreenPoint.X;
            int _TopTemp = _ScreenPoint.Y;
            //Обрпботать когда у экрана обрезана высота
            if (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height > (_TopTemp + fPeriod.Height))
            {
                // If the popup fits, it opens 25 pixels under the control's top edge. Otherwise
                // its bottom ends 25 pixels below that edge, so it opens upward.
                fPeriod.Top = _TopTemp + 25;
            }
            else
            {
                fPeriod.Top = _TopTemp - fPeriod.Height + 25;
            }
            fPeriod.Show();

        }

        private void PeriodCloseHendler(System.Object sender, PeriodCloseArgs e)
        {
            // Only the pickers change here; no PeriodPickerChanged is raised.
            this.dateTimePicker1.Value = e.dateTimePicker1Value;
            this.dateTimePicker2.Value = e.dateTimePicker2Value;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            ShowPeriodSplit();
        }

        private void ShowPeriodSplit()
        {
            System.Drawing.Point _ScreenPoint = this.PointToScreen(System.Drawing.Point.Empty);
            PeriodSplit fPeriodSplit;
            if (SplitCriteria.Tag != null)
            {
                // The popup starts from the current criterion, or from an empty one when none is
                // set.
                fPeriodSplit = new PeriodSplit(SplitCriteria.Tag.ToString(), LocRM, this.Font);
            }
            else
            {
                fPeriodSplit = new PeriodSplit("", LocRM, this.Font);
            }
            fPeriodSplit.PeriodSplitClose += new PeriodSplitCloseEventHandler(PeriodSplitCloseHandler);
            fPeriodSplit.Owner = MyVELVETRO_Tools.GetParentForm(this);
            fPeriodSplit.Left = _ScreenPoint.X + this.Parent.Location.X + 300;
            int _TopTemp = _ScreenPoint.Y;
            //Обработать когда у экрана обрезана высота
            Rectangle ScreenArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            // Screen bottom of the split button. The popup opens under it if it fits within the
            // primary working area height; otherwise it is lifted by its own height less 12
            // pixels.
            int _TopTempBottom = _TopTemp + this.buttonSplit.Height;
            if (ScreenArea.Height > (_TopTempBottom + fPeriodSplit.Height))
            {
                fPeriodSplit.Top = _TopTempBottom;
            }
            else
            {
                fPeriodSplit.Top = _TopTempBottom - fPeriodSplit.Height + 12;
            }
            fPeriodSplit.Show();            
        }

        private void PeriodSplitCloseHandler(System.Object sender, PeriodSplitCloseArgs e)
        {
            this.SplitCriteria.Tag = e.ResultSplitCriteria;


            // An empty choice is stored as "Do not split". That is not blank, so GetResultString
            // then appends " ]Do not split[".
            if (e.ResultSplitCriteria == "") this.SplitCriteria.Tag = "Do not split";
            
            // The button shows the translated text, while Tag keeps the untranslated criterion
            // that goes into the result string.
            this.SplitCriteria.Text = MyVELVETRO_Tools.TranslateString(SplitCriteria.Tag.ToString(), LocRM);
            this.buttonSplit.Text = this.SplitCriteria.Text;

        }
        
        #endregion

        #region Keys

        private void button1_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape and Ctrl+Enter both report the current period, and Alt+Down opens the period
            // popup.
            if (e.KeyCode == Keys.Escape)
            {
                OnPeriodPickerChanged(new PeriodPickerEventArgs(GetResultString(), false, e.KeyCode, e.Shift));
            }
            
            if (e.KeyCode == Keys.Down && e.Alt == true)
            {   //вызвать справочник
                ShowPeriod();
            }

            if (e.KeyCode == Keys.Enter && e.Control == true)
            {   //Вызвать событие для отчета
                OnPeriodPickerChanged(new PeriodPickerEventArgs(GetResultString(), false, e.KeyCode, e.Shift));
            }


        }
        private void button2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                OnPeriodPickerChanged(new PeriodPickerEventArgs(GetResultString(), false, e.KeyCode, e.Shift));
            }
            
            if (e.KeyCode == Keys.Down && e.Alt == true)
            {   //вызвать справочник
                // Here Alt+Down opens the split popup instead.
                ShowPeriodSplit();
            }

            if (e.KeyCode == Keys.Enter && e.Control == true)
            {   //Вызвать событие для отчета
                OnPeriodPickerChanged(new PeriodPickerEventArgs(GetResultString(), false, e.KeyCode, e.Shift));
            }

        }

        private void dateTimePicker2_KeyDown_1(object sender, KeyEventArgs e)
        {
            // Escape and plain Enter on either picker report the period with that key.
            if (e.KeyCode == Keys.Escape)
            {
                OnPeriodPickerChanged(new PeriodPickerEventArgs(GetResultString(), false, e.KeyCode, e.Shift));
            }
            if (e.KeyCode == Keys.Enter)
            {
                OnPeriodPickerChanged(new PeriodPickerEventArgs(GetResultString(), false, e.KeyCode, e.Shift));
            }
        }

        private void dateTimePicker1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                OnPeriodPickerChanged(new PeriodPickerEventArgs(GetResultString(), false, e.KeyCode, e.Shift));
            }
            if (e.KeyCode == Keys.Enter)
            {
                OnPeriodPickerChanged(new PeriodPickerEventArgs(GetResultString(), false, e.KeyCode, e.Shift));
            }
        }

        private void dateTimePicker1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Both flags reset on every key, so only a Shift+Tab pressed last makes the next Leave
            // report.
            TabPress = false;
            ShiftPress = false;
            //Переход на последний подстроенный срез
            if (e.KeyCode == Keys.Tab && e.Shift == true)
            {
                TabPress = true;
                ShiftPress = true;
            }
            dateTimePicker1.Focus();
        }

        private void dateTimePicker1_Leave(object sender, EventArgs e)
        {
            //Переход на последний подстроенный срез
            if (TabPress == true && ShiftPress == true)
            {
                TabPress = false;
                // Shift+Tab out of the start picker reports Keys.Tab with Shift true.
                OnPeriodPickerChanged(new PeriodPickerEventArgs(GetResultString(), false, Keys.Tab, ShiftPress));
            }
        }

        private void button2_Leave(object sender, EventArgs e)
        {
            //Переход на первый срез
            if (TabPress == true)
            {
                TabPress = false;
                // ShiftPress is always false after button2_PreviewKeyDown, so forward Tab out of
                // the split button reports Keys.Tab without Shift.
                OnPeriodPickerChanged(new PeriodPickerEventArgs(GetResultString(), false, Keys.Tab, ShiftPress));
            }
        }

        private void button2_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            TabPress = false;
            ShiftPress = false;
            // Plain Tab arms the flag. Shift+Tab clears it, so leaving the button backwards raises
            // nothing here.
            if (e.KeyCode == Keys.Tab)
            {
                TabPress = true;
                ShiftPress = false;

                if (e.Shift == true)
                {
                    TabPress = false;
                }
                ShiftPress = false;

            }
        }

        #endregion

        public string PreparePeriodString
        {
            set
            {
                // The old criterion is cleared first, so a string without a ]…[ part leaves none
                // behind. An empty string only does this reset.
                this.SplitCriteria.Text = "";
                this.SplitCriteria.Tag = "";
                PeriodString = value;
                if (PeriodString != "")
                {
                    // The criterion is the text between the first "]" and the first "[". A "]" at
                    // index 0, or a "[" missing or placed before it, leaves the criterion empty.
                    int _LastIndexOf = PeriodString.IndexOf("]");
                    if (_LastIndexOf > 0)
                    {
                        int _LastIndexOf2 = PeriodString.IndexOf("[");
                        if (_LastIndexOf2 > _LastIndexOf)
                        {
                            this.SplitCriteria.Tag = PeriodString.Substring(_LastIndexOf + 1, _LastIndexOf2 - _LastIndexOf - 1);
                            this.SplitCriteria.Text = MyVELVETRO_Tools.TranslateString(SplitCriteria.Tag.ToString(), LocRM);
                        }
                    }
                    // With no criterion, the button text becomes empty.
                    this.buttonSplit.Text = this.SplitCriteria.Text;
                    try
                    {
                        DateTime result;
                        // Reads characters 0–9 as the start date and 13–22 as the end date,
                        // matching GetResultString. A failed TryParse yields DateTime.MinValue,
                        // which the picker rejects. That exception, or a string under 23
                        // characters, skips the remaining assignments.
                        DateTime.TryParse(PeriodString.Substring(0, 10) + " 00:00:00", out result);
                        this.dateTimePicker1.Value = result;
                        DateTime.TryParse(PeriodString.Substring(13, 10) + " 00:00:00", out result);
                        this.dateTimePicker2.Value = result;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void PeriodPicker_Leave_1(object sender, EventArgs e)
        {   //Ентер если уходим
            // Leaving the whole control reports the period as if Enter were pressed. This is in
            // addition to any Tab report from a child's Leave handler.
            OnPeriodPickerChanged(new PeriodPickerEventArgs(GetResultString(), false, Keys.Enter, false));
        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {

        }

        public void SetDateFormat(string pDateTimePickerDate)
        {
            DateTimeFormat = pDateTimePickerDate;
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.CustomFormat = DateTimeFormat;
            this.dateTimePicker2.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker2.CustomFormat = DateTimeFormat;
        }
    }

    /// <summary>
    /// Carries the period string, a button flag, the key that ended editing, and whether Shift was
    /// held; it is set once in the constructor.
    /// </summary>
    public class PeriodPickerEventArgs : EventArgs
    {
        private String PeriodValue;
        private bool _ButtonClicked;
        private Keys _PressedKey;
        private bool _Shift;

        public PeriodPickerEventArgs(String PeriodValue, bool _ButtonClicked, Keys _PressedKey, bool _Shift)
        {
            this.PeriodValue = PeriodValue;
            this._ButtonClicked = _ButtonClicked;
            this._PressedKey = _PressedKey;
            this._Shift = _Shift;
        }

        public String ResultPeriodValue
        {
            get { return PeriodValue; }
        }

        public bool ButtonClicked
        {
            get { return _ButtonClicked; }
        }

        public Keys PressedKey
        {
            get { return _PressedKey; }
        }

        public bool Shift
        {
            get { return _Shift; }
        }
    }

}
