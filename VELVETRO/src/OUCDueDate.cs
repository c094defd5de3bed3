/*
 * Keeps a due date and a day count in step with a document date: choosing a date shows how many
 * days it lies after the document date, and entering days moves the picker to the document date
 * plus that many days. Each handler clears FormAlredyActivated before writing to the other
 * control, so that control's ValueChanged handler returns at once instead of writing back, then
 * sets it again.
 */
using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace VELVETRO
{
    public partial class OUCDueDate : UserControl
    {
        /// <summary>
        /// False while InitializeComponent runs, so early ValueChanged events are ignored.
        /// </summary>
        private bool FormAlredyActivated = false;

        private DateTime _DocumentDate;
        public DateTime DocumentDate
        {
            get { return _DocumentDate; }
            set
            {
                _DocumentDate = value.Date;
                // While a handler is mid-update, only the stored date changes.
                if (!FormAlredyActivated) return;
                FormAlredyActivated = false;
                try
                {
                    dateTimePicker1.MinDate = _DocumentDate;
                    // Adds the current day count to the value passed in. A result outside the
                    // picker's range leaves the picker unchanged.
                    dateTimePicker1.Value = value.AddDays(Double.Parse(this.numericUpDown1.Value.ToString()));
                }
                catch
                { }
                FormAlredyActivated = true;
            }
        }
        public DateTime DueDate
        {
            get { return dateTimePicker1.Value; }
            set
            {
                try
                {
                    // A value outside MinDate/MaxDate is dropped. Otherwise ValueChanged updates
                    // the day count.
                    dateTimePicker1.Value = value;
                }
                catch { }
            }
        }
        public string CustomDateFormat
        {
            get { return dateTimePicker1.CustomFormat; }
            set { dateTimePicker1.CustomFormat = value; }
        }

        public OUCDueDate()
        {
            InitializeComponent();
            FormAlredyActivated = true;
        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            if (!FormAlredyActivated) return;
            FormAlredyActivated = false;
            // A date on or before the document date shows 0 days and the picker is not moved. For
            // example, 3 days earlier gives -3, which becomes 0.
            int _DaysDif = (dateTimePicker1.Value.Date - _DocumentDate).Days;
            if (_DaysDif > 0)
            {
                try
                {
                    this.numericUpDown1.Value = _DaysDif;
                }
                catch { }
            }
            else
            {
                this.numericUpDown1.Value = 0;
            }
            FormAlredyActivated = true;
        }
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            if (!FormAlredyActivated) return;
            FormAlredyActivated = false;
            try
            {
                dateTimePicker1.Value = _DocumentDate.Date.AddDays(Double.Parse(this.numericUpDown1.Value.ToString()));
            }
            catch
            { }
            FormAlredyActivated = true;
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            this.dateTimePicker1.Visible = this.checkBox1.Checked;
            this.numericUpDown1.Visible = this.checkBox1.Checked;
            this.labelDays.Visible = this.checkBox1.Checked;

        }

    }
}
