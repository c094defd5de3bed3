using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVETRO
{
    /// <summary>
    /// Two dates (from, to) and the number of days between them; changing the days moves the end
    /// date, changing a date recounts the days.
    /// </summary>
    public class OUCPeriodAndDays : UserControl
    {
        public DateTimePicker dateTimePickerFrom;
        public DateTimePicker dateTimePickerTo;
        public NumericUpDown numericUpDown1;
        bool Recounting;

        public OUCPeriodAndDays()
        {
            dateTimePickerFrom = NewPicker("dateTimePickerFrom", "Date from", 0);
            dateTimePickerTo = NewPicker("dateTimePickerTo", "Date to", 130);
            numericUpDown1 = new NumericUpDown();
            numericUpDown1.Name = "numericUpDown1";
            numericUpDown1.Tag = "Days";
            numericUpDown1.Location = new Point(262, 0);
            numericUpDown1.Width = 70;
            numericUpDown1.Maximum = 100000;
            numericUpDown1.ValueChanged += new EventHandler(numericUpDown1_ValueChanged);
            Controls.Add(numericUpDown1);
            Size = new Size(339, 22);
        }

        private DateTimePicker NewPicker(string name, string tag, int left)
        {
            DateTimePicker picker = new DateTimePicker();
            picker.Name = name;
            picker.Tag = tag;
            picker.Format = DateTimePickerFormat.Short;
            picker.Location = new Point(left, 0);
            picker.Width = 126;
            picker.ValueChanged += new EventHandler(dateTimePicker_ValueChanged);
            Controls.Add(picker);
            return picker;
        }

        public DateTime DateFrom
        {
            get { return dateTimePickerFrom.Value; }
            set { dateTimePickerFrom.Value = value; }
        }

        public DateTime DateTo
        {
            get { return dateTimePickerTo.Value; }
            set { dateTimePickerTo.Value = value; }
        }

        public int Days
        {
            get { return (int)numericUpDown1.Value; }
            set { numericUpDown1.Value = Math.Max(value, 0); }
        }

        public bool ShowDays
        {
            get { return numericUpDown1.Visible; }
            set { numericUpDown1.Visible = value; }
        }

        public string CustomDateFormat
        {
            get { return dateTimePickerFrom.CustomFormat ?? ""; }
            set
            {
                DateTimePickerFormat format = String.IsNullOrEmpty(value) ? DateTimePickerFormat.Short : DateTimePickerFormat.Custom;
                dateTimePickerFrom.Format = dateTimePickerTo.Format = format;
                dateTimePickerFrom.CustomFormat = dateTimePickerTo.CustomFormat = value;
            }
        }

        private void dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            if (Recounting || numericUpDown1 == null) return;
            Recounting = true;
            Days = (int)(dateTimePickerTo.Value.Date - dateTimePickerFrom.Value.Date).TotalDays;
            Recounting = false;
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            if (Recounting) return;
            Recounting = true;
            dateTimePickerTo.Value = dateTimePickerFrom.Value.Date.AddDays((double)numericUpDown1.Value);
            Recounting = false;
        }
    }
}
