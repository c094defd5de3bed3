using System;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;

namespace JaldaDor
{
    /// <summary>
    /// Asks whether to create the accounting entries of a document: OK creates them, No saves without,
    /// Cancel (shown where the caller can stop the save) stops. The answer is kept under the
    /// "DoNotShowThisMessage" settings that the callers read, keyed by the form name they pass.
    /// </summary>
    public partial class FormManagerialEntryQuestion : Form
    {
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DataBase ActiveDatabase;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        private string FormName;

        public FormManagerialEntryQuestion(string pFormName, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, bool pShowCancel)
        {
            ActiveDatabase = pActiveDatabase;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            FormName = pFormName;

            InitializeComponent();

            MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
            labelQuestion.Text = MyVELVETRO_Tools.TranslateString("Create the accounting entries of this document?", MyDORVOTRO_Interface, "JaldaDor");
            buttonClose.Visible = pShowCancel;
        }

        private void FormManagerialEntryQuestion_FormClosing(object sender, FormClosingEventArgs e)
        {
            // "Do not show this message" keeps the answer given (OK or No) for the next time.
            if (checkBoxDoNotShow.Checked && (DialogResult == DialogResult.OK || DialogResult == DialogResult.No))
            {
                MyVELVETRO_Tools.SetSetting("DoNotShowThisMessage", FormName + "-CreateEntries", Convert.ToString(true), MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("DoNotShowThisMessage", FormName + "-CreateEntries. Always create accounting entries.", Convert.ToString(DialogResult == DialogResult.OK), MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("DoNotShowThisMessage", FormName + "-CreateEntries. You create the entries yourself when you need it.", Convert.ToString(DialogResult == DialogResult.No), MyDORVOTRO_Interface);
            }
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);
        }

        private void FormManagerialEntryQuestion_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);
        }
    }
}
