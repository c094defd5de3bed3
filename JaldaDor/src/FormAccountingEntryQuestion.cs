using System;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;

namespace JaldaDor
{
    /// <summary>
    /// Asks, for a transaction made by a managerial operation, whether to open the operation (OK) or
    /// edit the plain entries (No); Cancel stops. The answer is kept under the "DoNotShowThisMessage"
    /// settings that JaldaDorTools reads.
    /// </summary>
    public partial class FormAccountingEntryQuestion : Form
    {
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DataBase ActiveDatabase;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;

        public FormAccountingEntryQuestion(string pCaption, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pOperationName)
        {
            ActiveDatabase = pActiveDatabase;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();

            MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
            Text = pCaption;
            labelQuestion.Text = MyVELVETRO_Tools.TranslateString("This transaction was made by the operation", MyDORVOTRO_Interface, "JaldaDor") + " \"" + pOperationName + "\". "
                + MyVELVETRO_Tools.TranslateString("Open the operation?", MyDORVOTRO_Interface, "JaldaDor");
        }

        private void FormAccountingEntryQuestion_FormClosing(object sender, FormClosingEventArgs e)
        {
            // "Do not show this message" keeps the answer given (OK or No) for the next time.
            if (checkBoxDoNotShow.Checked && (DialogResult == DialogResult.OK || DialogResult == DialogResult.No))
            {
                MyVELVETRO_Tools.SetSetting("DoNotShowThisMessage", "Open entry question", Convert.ToString(true), MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("DoNotShowThisMessage", "Open entry question. Always open managerial operation.", Convert.ToString(DialogResult == DialogResult.OK), MyDORVOTRO_Interface);
            }
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);
        }

        private void FormAccountingEntryQuestion_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);
        }
    }
}
