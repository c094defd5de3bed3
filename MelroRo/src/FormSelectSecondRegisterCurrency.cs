/*
 * Fills a drop-down list with each CURRENCY row's code and name, preselects a currency other than
 * the base one and, on OK, returns the chosen position counted from one, as text.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using OA_InterfaceOptions;

namespace MelroRo
{
    /// <summary>
    /// Picks the second register currency of a converted database from the source CURRENCY table
    /// (MON_TYPE, NAME). The currencies are written to OA_Currencies in the table's order, so the
    /// chosen row's position + 1 is its OA_CurrenciesID, returned in RegisterCurrency2.
    /// </summary>
    public class FormSelectSecondRegisterCurrency : Form
    {
        /// <summary>
        /// Stays "2" when the dialog is cancelled or closed without OK.
        /// </summary>
        public string RegisterCurrency2 = "2";

        ComboBox comboBoxCurrency;
        Button buttonOK;
        Button buttonClose;
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

        public FormSelectSecondRegisterCurrency(DORVOTRO_Interface pDORVOTRO_Interface, string BaseCurrency, DataTable CurrencyTable)
        {
            InitializeComponent();
            this.ShowInTaskbar = false;
            foreach (DataRow Row in CurrencyTable.Rows)
            {
                comboBoxCurrency.Items.Add(Row["MON_TYPE"].ToString().Trim() + " " + Row["NAME"].ToString().Trim());
                // The first currency other than the base one is offered.
                if (comboBoxCurrency.SelectedIndex < 0 && Row["MON_TYPE"].ToString().Trim() != BaseCurrency)
                {
                    // This points at the item just added, and the SelectedIndex < 0 test keeps
                    // later rows from moving the choice; if every row is the base currency,
                    // nothing is preselected and OK does nothing until the user picks one.
                    comboBoxCurrency.SelectedIndex = comboBoxCurrency.Items.Count - 1;
                }
            }
            // An empty table leaves OK disabled, so the dialog can only be cancelled.
            buttonOK.Enabled = comboBoxCurrency.Items.Count > 0;
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, pDORVOTRO_Interface, null, false);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (comboBoxCurrency.SelectedIndex < 0) return;
            // The result counts from one, so the third item, at index 2, gives "3".
            RegisterCurrency2 = (comboBoxCurrency.SelectedIndex + 1).ToString();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.comboBoxCurrency = new ComboBox();
            this.buttonOK = new Button();
            this.buttonClose = new Button();
            this.SuspendLayout();
            this.comboBoxCurrency.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.Location = new Point(12, 12);
            this.comboBoxCurrency.Size = new Size(300, 21);
            this.buttonOK.Location = new Point(136, 44);
            this.buttonOK.Size = new Size(86, 26);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new Point(226, 44);
            this.buttonClose.Size = new Size(86, 26);
            this.buttonClose.Text = "Cancel";
            this.ClientSize = new Size(324, 80);
            this.Controls.AddRange(new Control[] { comboBoxCurrency, buttonOK, buttonClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectSecondRegisterCurrency";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Second register currency";
            this.ResumeLayout(false);
        }
    }
}
