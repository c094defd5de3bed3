using System;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;

namespace JaldaDor
{
    /// <summary>
    /// Sets the salary period (year and month) that the salary calculation works in, through Salary.SetSalaryPeriod.
    /// </summary>
    public partial class FormSalaryPeriod : Form
    {
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private OA_BusinessObject.Salary MySalary = new OA_BusinessObject.Salary();
        private DataBase ActiveDatabase;
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;

        public FormSalaryPeriod(DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            ActiveDatabase = pActiveDatabase;
            MyORIS_Interface = pORIS_Interface;
            InitializeComponent();

            try
            {
                MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);

                // Months are listed 1 to 12 in order, so SelectedIndex + 1 is the month number.
                for (int i = 1; i <= 12; i++)
                {
                    comboBoxMonth.Items.Add(i.ToString("00"));
                }

                if (MySalary.GetSalaryPeriod(ActiveDatabase) && MySalary.Year > 0)
                {
                    numericUpDownYear.Value = MySalary.Year;
                    comboBoxMonth.SelectedIndex = Math.Max(0, Math.Min(11, MySalary.Month - 1));
                }
                else
                {
                    numericUpDownYear.Value = DateTime.Today.Year;
                    comboBoxMonth.SelectedIndex = DateTime.Today.Month - 1;
                }
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name, "", "", 0);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            MySalary.Year = (int)numericUpDownYear.Value;
            MySalary.Month = comboBoxMonth.SelectedIndex + 1;
            MySalary.MonthWorkDays = MySalary.GetMotnWorkDays(ActiveDatabase, MySalary.Year, MySalary.Month);

            if (!MySalary.SetSalaryPeriod(checkBoxFillWorkedDays.Checked))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                Cursor.Current = Cursors.Default;
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
            Cursor.Current = Cursors.Default;
        }

        private void FormSalaryPeriod_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyORIS_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
        }

        private void FormSalaryPeriod_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyORIS_Interface);
            MyVELVETRO_Tools.Dispose();
            MySalary.Dispose();
        }
    }
}
