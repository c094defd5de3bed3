/*
 * Shows a fixed-size About dialog with one label that fills the form. The label text is built once
 * in the constructor from the database object, the key address and the evaluation flag passed in,
 * and is not refreshed afterwards.
 */
namespace BralaDex
{
    using System;
    using System.Windows.Forms;
    using OA_InterfaceOptions;

    /// <summary>
    /// The program's version, the open database and user, and where the licence key is looked for.
    /// </summary>
    public class FormAbout : Form
    {
        private ORIS_Interface MyORIS_Interface;
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private Label labelAbout;

        public FormAbout(ORIS_Interface pORIS_Interface, OA_BusinessObject.DataBase ActiveDatabase, string HASPIPAddress, bool EvaluationCopy)
        {
            MyORIS_Interface = pORIS_Interface;
            this.labelAbout = new Label() { Name = "labelAbout", Dock = DockStyle.Fill, Padding = new Padding(12) };
            this.Controls.Add(this.labelAbout);
            this.ClientSize = new System.Drawing.Size(360, 160);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "About";
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
            // An empty HASPIPAddress prints "this computer", and a HASPDate of DateTime.MinValue
            // drops the key date line. So an evaluation copy with an address and a real date gets
            // five lines: version with " (Evaluation copy)", then database, user, key address and
            // key date.
            labelAbout.Text = "Version: " + ActiveDatabase.SystemVersion + (EvaluationCopy ? " (Evaluation copy)" : "")
                + "\nDatabase: " + ActiveDatabase.DatabaseName + "\nUser: " + ActiveDatabase.OA_UserName
                + "\nKey: " + (HASPIPAddress == "" ? "this computer" : HASPIPAddress)
                + (ActiveDatabase.HASPDate == DateTime.MinValue ? "" : "\nKey date: " + ActiveDatabase.HASPDate.ToShortDateString());
        }
    }
}
