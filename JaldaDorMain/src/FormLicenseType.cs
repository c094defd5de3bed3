/*
 * Lets the user pick a licence type by name from GalmeBex.LicenseTypeENUM and, on OK, stores the
 * chosen position under DemoLicense in the registry. The constructor preselects the position
 * passed in; on first start the title bar has no control box.
 */
namespace JaldaDor
{
    using System;
    using System.Windows.Forms;
    using OA_InterfaceOptions;

    /// <summary>
    /// The licence type an evaluation copy is tried with (the DemoLicense value the main form reads back).
    /// </summary>
    public class FormLicenseType : Form
    {
        private ORIS_Interface MyORIS_Interface;
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private ComboBox comboBoxLicenseType;
        private Button buttonOK;

        public FormLicenseType(ORIS_Interface pORIS_Interface, string DemoLicense, bool FirstStart)
        {
            MyORIS_Interface = pORIS_Interface;
            this.comboBoxLicenseType = new ComboBox() { Name = "comboBoxLicenseType", Location = new System.Drawing.Point(12, 12), Width = 260, DropDownStyle = ComboBoxStyle.DropDownList };
            // Enum.GetNames orders names by their underlying values, so the stored number is a
            // position in this list.
            this.comboBoxLicenseType.Items.AddRange(Enum.GetNames(typeof(GalmeBex.LicenseTypeENUM)));
            int Index;
            // A stored "2" selects the third name. Text that is not a number, or one outside the
            // list such as "-1", falls back to the first name.
            this.comboBoxLicenseType.SelectedIndex = int.TryParse(DemoLicense, out Index) && Index >= 0 && Index < comboBoxLicenseType.Items.Count ? Index : 0;
            this.buttonOK = new Button() { Name = "buttonOK", Text = "OK", Location = new System.Drawing.Point(197, 45) };
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(284, 80);
            this.Controls.AddRange(new Control[] { this.comboBoxLicenseType, this.buttonOK });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = !FirstStart;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLicenseType";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Licence type";
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The index is stored as text, in the same form the constructor parses back.
            MyVELVETRO_Tools.SetRegistry("DemoLicense", comboBoxLicenseType.SelectedIndex.ToString());
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
