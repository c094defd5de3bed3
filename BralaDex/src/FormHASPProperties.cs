/*
 * Edits the two registry values HASP_IsLocal and HASP_IP_Address. The constructor loads them into
 * the radio buttons and address box, and OK writes them back and closes with OK. Cancel closes
 * without writing, so the stored values change only on OK.
 */
namespace BralaDex
{
    using System;
    using System.Windows.Forms;
    using OA_InterfaceOptions;

    /// <summary>
    /// Where the licence key is looked for: on this computer, or at the address of the computer that
    /// holds it (the HASP_IsLocal and HASP_IP_Address values the main form reads). OK lets the caller try again.
    /// </summary>
    public class FormHASPProperties : Form
    {
        private ORIS_Interface MyORIS_Interface;
        private OA_BusinessObject.DataBase ActiveDatabase;
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyGalmeBex = new GalmeBex.ORIS_Tools();

        private RadioButton radioButtonLocal;
        private RadioButton radioButtonNetwork;
        private TextBox textBoxIPAddress;
        private Button buttonOK;
        private Button buttonCancel;

        public FormHASPProperties(ORIS_Interface pORIS_Interface, OA_BusinessObject.DataBase pActiveDatabase)
        {
            MyORIS_Interface = pORIS_Interface;
            ActiveDatabase = pActiveDatabase;
            InitializeComponent();
            // With no stored value, the default "true" selects the local key. The network button
            // is set to the opposite, so exactly one button is checked.
            radioButtonLocal.Checked = MyGalmeBex.GetBooleanValue(MyVELVETRO_Tools.GetRegistry("HASP_IsLocal", "true", true));
            radioButtonNetwork.Checked = !radioButtonLocal.Checked;
            textBoxIPAddress.Text = MyVELVETRO_Tools.GetRegistry("HASP_IP_Address", "", true);
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Stored as lowercase "true" or "false", the same form as the default read in the
            // constructor.
            MyVELVETRO_Tools.SetRegistry("HASP_IsLocal", radioButtonLocal.Checked.ToString().ToLower());
            // The trimmed address is saved whichever button is chosen, so switching back to
            // network later brings it back.
            MyVELVETRO_Tools.SetRegistry("HASP_IP_Address", textBoxIPAddress.Text.Trim());
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.radioButtonLocal = new RadioButton() { Name = "radioButtonLocal", Text = "Key on this computer", Location = new System.Drawing.Point(12, 12), AutoSize = true };
            this.radioButtonNetwork = new RadioButton() { Name = "radioButtonNetwork", Text = "Key on the network computer", Location = new System.Drawing.Point(12, 38), AutoSize = true };
            this.textBoxIPAddress = new TextBox() { Name = "textBoxIPAddress", Location = new System.Drawing.Point(32, 62), Width = 200 };
            this.buttonOK = new Button() { Name = "buttonOK", Text = "OK", Location = new System.Drawing.Point(76, 96) };
            this.buttonCancel = new Button() { Name = "buttonCancel", Text = "Cancel", Location = new System.Drawing.Point(157, 96), DialogResult = DialogResult.Cancel };
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(244, 131);
            this.Controls.AddRange(new Control[] { this.radioButtonLocal, this.radioButtonNetwork, this.textBoxIPAddress, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormHASPProperties";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Licence key";
        }
    }
}
