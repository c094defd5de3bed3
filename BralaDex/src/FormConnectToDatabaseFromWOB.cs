/*
 * Reuses the base form's OK path but replaces its two steps. RaiseBefore raises
 * RaiseConnectDatabaseFromWOB instead of RaiseConnectDatabase, and Prepare runs the version 5
 * conversion instead of the template copy. The template controls are hidden with a folder box in
 * their place, and the base class still records the row.
 */
namespace BralaDex
{
    using System;
    using System.Windows.Forms;
    using OA_InterfaceOptions;

    public delegate void RaiseConnectDatabaseFromWOBEventHandler(object sender, RaiseConnectDatabaseFromWOBEventArgs e);

    /// <summary>
    /// A new SQL Server database made from the data of version 5 (the folder chosen here), recorded
    /// as FormConnectToDatabase records a database; UserName is the user the conversion made.
    /// </summary>
    public class FormConnectToDatabaseFromWOB : FormConnectToDatabase
    {
        public event RaiseConnectDatabaseFromWOBEventHandler RaiseConnectDatabaseFromWOB;

        public string UserName = "";

        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Placed at the same point as the hidden template combo box, so the form keeps its height.
        /// </summary>
        private TextBox textBoxWOB_Folder = new TextBox() { Name = "textBoxWOB_Folder", Location = new System.Drawing.Point(130, 150), Width = 220 };

        public FormConnectToDatabaseFromWOB(OA_BusinessObject.DataBase pActiveDatabase, ORIS_Interface pORIS_Interface)
            : base(-1, null, null, pORIS_Interface)
        {
            ActiveDatabase = pActiveDatabase;
            // The conversion makes its database from its own template.
            this.Controls["labelTemplate"].Visible = comboBoxTemplate.Visible = false;
            this.Controls.Add(new Label() { Text = "Version 5 data folder", Location = new System.Drawing.Point(12, 153), AutoSize = true });
            this.Controls.Add(textBoxWOB_Folder);
            this.Name = "FormConnectToDatabaseFromWOB";
        }

        protected override bool RaiseBefore()
        {
            RaiseConnectDatabaseFromWOBEventArgs Args = new RaiseConnectDatabaseFromWOBEventArgs(false);
            if (RaiseConnectDatabaseFromWOB != null)
            {
                RaiseConnectDatabaseFromWOB(this, Args);
            }
            return !Args.Cancel;
        }

        protected override bool Prepare()
        {
            MelroRo.CreateDB_FromWOB MyCreateDB_FromWOB = new MelroRo.CreateDB_FromWOB();
            if (!MyCreateDB_FromWOB.CreateDataBaseFromWOB(SQLServer, UseWindowsAuthentication, DatabaseUserName, DatabaseUserPassword, DatabaseName, ConnectionTimeout, CommandTimeout, textBoxWOB_Folder.Text, MyORIS_Interface))
            {
                // An empty ErrorDescription means there is no message to show, so the dialog just
                // stays open.
                if (MyCreateDB_FromWOB.ErrorDescription != "")
                {
                    MessageBox.Show(MyCreateDB_FromWOB.ErrorDescription, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            // Read only after a successful conversion; on failure UserName keeps its previous
            // value.
            UserName = MyCreateDB_FromWOB.GetUserName();
            return true;
        }
    }
}
