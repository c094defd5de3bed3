using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;

namespace JaldaDor
{
    /// <summary>
    /// Shows the accounts with a negative balance that the trial balance found; OK goes on with the
    /// calculation, Cancel stops it.
    /// </summary>
    public partial class FormTrialBalanceNegativeBalances : Form
    {
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DataBase ActiveDatabase;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;

        public FormTrialBalanceNegativeBalances(DataTable pNegativeBalances, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            ActiveDatabase = pActiveDatabase;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();

            MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
            dataGridViewNegativeBalances.DataSource = pNegativeBalances;
        }

        private void FormTrialBalanceNegativeBalances_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);
        }

        private void FormTrialBalanceNegativeBalances_FormClosing(object sender, FormClosingEventArgs e)
        {
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);
        }
    }
}
