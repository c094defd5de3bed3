using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;

namespace VELVETRO
{
    /// <summary>
    /// The popup of OUCPeriodPicker that picks the two dates of a period; OK raises PeriodClose.
    /// </summary>
    public class Period : Form
    {
        public event PeriodCloseEventHandler PeriodClose;
        private DateTimePicker dateTimePicker1;
        private DateTimePicker dateTimePicker2;

        public Period(DataBase pActiveDatabase, DateTime DateFrom, DateTime DateTo, ResourceManager LocRM, Font pFont, string DateTimeFormat)
        {
            Name = "Period";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            if (pFont != null) Font = pFont;
            ClientSize = new Size(300, 70);
            dateTimePicker1 = NewPicker(DateFrom, DateTimeFormat, 8);
            dateTimePicker2 = NewPicker(DateTo, DateTimeFormat, 154);
            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.Location = new Point(217, 38);
            buttonOK.Click += new EventHandler(buttonOK_Click);
            Controls.Add(buttonOK);
            AcceptButton = buttonOK;
            Deactivate += delegate { Close(); };
        }

        private DateTimePicker NewPicker(DateTime value, string format, int left)
        {
            DateTimePicker picker = new DateTimePicker();
            picker.Format = DateTimePickerFormat.Custom;
            picker.CustomFormat = String.IsNullOrEmpty(format) ? "dd.MM.yyyy" : format;
            picker.Location = new Point(left, 8);
            picker.Width = 138;
            picker.Value = value;
            Controls.Add(picker);
            return picker;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (PeriodClose != null)
                PeriodClose(this, new PeriodCloseArgs(dateTimePicker1.Value, dateTimePicker2.Value));
            Close();
        }
    }

    /// <summary>
    /// The popup of OUCPeriodPicker that picks how a period is split; a choice raises PeriodSplitClose.
    /// </summary>
    public class PeriodSplit : Form
    {
        public event PeriodSplitCloseEventHandler PeriodSplitClose;
        private ListBox listBox1;
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private string[] Criteria = { "Do not split", "Year", "Quarter", "Month", "TenDay", "Week", "FiveDay", "Day" };

        public PeriodSplit(string SplitCriteria, ResourceManager LocRM, Font pFont)
        {
            Name = "PeriodSplit";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            if (pFont != null) Font = pFont;
            ClientSize = new Size(160, 140);
            listBox1 = new ListBox();
            listBox1.Dock = DockStyle.Fill;
            foreach (string criteria in Criteria)
                listBox1.Items.Add(LocRM == null ? criteria : MyVELVETRO_Tools.TranslateString(criteria, LocRM));
            listBox1.SelectedIndex = Math.Max(0, Array.IndexOf(Criteria, SplitCriteria));
            listBox1.Click += new EventHandler(listBox1_Click);
            Controls.Add(listBox1);
            Deactivate += delegate { Close(); };
        }

        private void listBox1_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex < 0) return;
            if (PeriodSplitClose != null)
                PeriodSplitClose(this, new PeriodSplitCloseArgs(Criteria[listBox1.SelectedIndex]));
            Close();
        }
    }

    /// <summary>
    /// The calculator of OUCNumericTextBox: an expression of numbers and + - * / ( ); OK gives its
    /// value in ResultNumber (with decimalSeparator).
    /// </summary>
    public class Calculator : Form
    {
        public event CalculatorCloseEventHandler CalculatorClose;
        public string decimalSeparator = ".";
        public string ResultNumber = "";
        private string CallerNumber;
        private TextBox textBox1;

        public Calculator(string pCallerNumber)
        {
            CallerNumber = pCallerNumber ?? "";
            Name = "Calculator";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            ClientSize = new Size(165, 60);
            textBox1 = new TextBox();
            textBox1.Location = new Point(4, 4);
            textBox1.Width = 157;
            textBox1.Text = CallerNumber;
            Button buttonOK = new Button();
            buttonOK.Text = "=";
            buttonOK.Location = new Point(86, 32);
            buttonOK.Click += new EventHandler(buttonOK_Click);
            Controls.AddRange(new Control[] { textBox1, buttonOK });
            AcceptButton = buttonOK;
            FormClosed += new FormClosedEventHandler(Calculator_FormClosed);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                string expression = textBox1.Text.Replace(decimalSeparator, ".").Replace(",", ".");
                object value = new System.Data.DataTable().Compute(expression, "");
                ResultNumber = Convert.ToDecimal(value, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture).Replace(".", decimalSeparator);
                DialogResult = DialogResult.OK;
            }
            catch
            {
                textBox1.SelectAll();
            }
        }

        private void Calculator_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (CalculatorClose != null)
                CalculatorClose(this, new CalculatorCloseArgs(DialogResult != DialogResult.OK, DialogResult == DialogResult.OK ? ResultNumber : CallerNumber));
        }
    }
}
