using System;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;

namespace JaldaDor
{
    /// <summary>
    /// Asks the user for one choice; the caller reads IsPerson after DialogResult.OK.
    /// </summary>
    public partial class FormChooseOrganizationOrPerson : Form
    {
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;

        public bool IsPerson;

        public FormChooseOrganizationOrPerson(OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
            {
                IsPerson = false;
            }
            else
            {
                IsPerson = true;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void FormChooseOrganizationOrPerson_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);
        }

        private void FormChooseOrganizationOrPerson_FormClosing(object sender, FormClosingEventArgs e)
        {
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);
        }
    }
}
