namespace BralaDex
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlServerCe;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Windows.Forms;
    using OA_InterfaceOptions;

    /// <summary>
    /// The list of databases: the local ones (the .sdf files of the Data folder), then the network ones
    /// (the rows of NetworkDatabases in the interface database).
    /// </summary>
    public class FormDataBases : Form
    {
        private ORIS_Interface MyORIS_Interface;
        private OAFormShowModeENUM OAFormShowMode;
        private bool EvaluationCopy;
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private DataGridView dataGridViewDatabases;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStrip toolStripAction;

        public FormDataBases(ORIS_Interface pORIS_Interface, OAFormShowModeENUM pOAFormShowMode, int pSelectedID, string pSelectedIDs, bool pEvaluationCopy, int pLocalSelectedRow = -1, int pNetworkSelectedRow = -1)
        {
            MyORIS_Interface = pORIS_Interface;
            OAFormShowMode = pOAFormShowMode;
            EvaluationCopy = pEvaluationCopy;
            this.dataGridViewDatabases = new DataGridView() { Name = "dataGridViewDatabases", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            this.Controls.Add(this.dataGridViewDatabases);
            // Edit > Delete record, merged into the main window's menu as the other list screens do.
            this.deleteToolStripMenuItem = new ToolStripMenuItem() { Name = "deleteToolStripMenuItem", Text = "Delete record", MergeAction = MergeAction.Replace };
            this.deleteToolStripMenuItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
            this.editToolStripMenuItem = new ToolStripMenuItem("Edit", null, this.deleteToolStripMenuItem) { Name = "editToolStripMenuItem", MergeAction = MergeAction.Replace };
            this.menuStrip1 = new MenuStrip() { Name = "menuStrip1", Visible = false };
            this.menuStrip1.Items.Add(this.editToolStripMenuItem);
            this.Controls.Add(this.menuStrip1);
            // and the Action toolstrip's Delete record, merged into the main window's as the other list screens' are
            // (Mono merges no MDI child's MenuStrip); added through Items, as Mono's ToolStrip(items) gives the button no owner,
            // and a merged button without one stays on the main window's strip after the revert, so the next opening's revert fails
            this.toolStripAction = new ToolStrip() { Name = "toolStripAction", Visible = false };
            this.toolStripAction.Items.Add(new ToolStripButton("Delete record - Del", Properties.Resources.x, this.deleteToolStripMenuItem_Click, "toolStripButtonDeleteRecord") { DisplayStyle = ToolStripItemDisplayStyle.Image, MergeAction = MergeAction.Replace });
            this.Controls.Add(this.toolStripAction);
            this.ClientSize = new System.Drawing.Size(600, 360);
            this.Name = "FormDataBases";
            this.Text = "Databases";
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
            dataGridViewDatabases.DataSource = GetDatabaseList(MyORIS_Interface);
            dataGridViewDatabases.DataBindingComplete += delegate { dataGridViewDatabases.Columns["NetworkDatabasesID"].Visible = false; };
        }

        /// <summary>
        /// The chosen rows go to FormDeleteDatabases by kind, the local ones and then the network ones, as [name, server]
        /// rows (FormBackUp takes them so); what it lets delete is deleted, and the list is read again.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (bool IsSQLCEDatabase in new bool[] { true, false })
            {
                DataRowView[] Rows = dataGridViewDatabases.SelectedRows.Cast<DataGridViewRow>().Select(Row => (DataRowView)Row.DataBoundItem).Where(Row => ((int)Row["NetworkDatabasesID"] == -1) == IsSQLCEDatabase).ToArray();
                if (Rows.Length == 0)
                {
                    continue;
                }
                string[,] SelectedDatabaseNames = new string[Rows.Length, 2];
                for (int i = 0; i < Rows.Length; i++)
                {
                    SelectedDatabaseNames[i, 0] = Rows[i]["Database name"].ToString();
                    SelectedDatabaseNames[i, 1] = Rows[i]["SQL Server"].ToString();
                }
                if (new FormDeleteDatabases(SelectedDatabaseNames, IsSQLCEDatabase, MyORIS_Interface, EvaluationCopy).ShowDialog() != DialogResult.OK)
                {
                    continue;
                }
                foreach (DataRowView Row in Rows)
                {
                    try
                    {
                        if (IsSQLCEDatabase)
                        {
                            File.Delete(Application.StartupPath + "\\Data\\" + Row["Database name"].ToString() + ".sdf");
                        }
                        else
                        {
                            DeleteNetworkDatabase((int)Row["NetworkDatabasesID"]);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            dataGridViewDatabases.DataSource = GetDatabaseList(MyORIS_Interface);
        }

        /// <summary>
        /// A database on a server of this computer (named by the computer's name, ".", "(local)", "localhost" or a loopback
        /// address) is dropped, with the log-in of its row; of any other only the link, the row of NetworkDatabases, is deleted.
        /// </summary>
        private void DeleteNetworkDatabase(int NetworkDatabasesID)
        {
            string DatabaseName = "", User = "", SQLServer = "", DatabaseUserName = "", DatabaseUserPassword = "", ConnectionString = "";
            bool UseWindowsAuthentication = false;
            int ConnectionTimeout = 30, CommandTimeout = 0;
            new JaldaDor.ClassInterfaceDB().GetDatabasePropertiesFromUI(NetworkDatabasesID, ref DatabaseName, ref User, ref SQLServer, ref UseWindowsAuthentication,
                ref DatabaseUserName, ref DatabaseUserPassword, ref ConnectionTimeout, ref CommandTimeout, MyORIS_Interface, ref ConnectionString);
            string Host = SQLServer.Split('\\', ',')[0].Trim();
            IPAddress Address;
            if (Host == "." || Host == "(local)" || string.Equals(Host, "localhost", StringComparison.OrdinalIgnoreCase) || string.Equals(Host, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || (IPAddress.TryParse(Host, out Address) && IPAddress.IsLoopback(Address)))
            {
                using (SqlConnection Connection = new SqlConnection("server=" + SQLServer + "; " + (UseWindowsAuthentication ? "Trusted_Connection=yes;" : "user id=" + DatabaseUserName + "; password=" + DatabaseUserPassword + ";")))
                {
                    MelroRo.MelroRo_Tools MyMelroRo_Tools = new MelroRo.MelroRo_Tools();
                    Connection.Open();
                    if (!MyMelroRo_Tools.DropDatabase(DatabaseName, Connection))
                    {
                        throw new Exception(MyMelroRo_Tools.ErrorDescription);
                    }
                }
            }
            SqlCeCommand Command = new SqlCeCommand("DELETE FROM [NetworkDatabases] WHERE [NetworkDatabasesID]=@ID", MyORIS_Interface.InterfaceDBConnection);
            Command.Parameters.AddWithValue("@ID", NetworkDatabasesID);
            Command.ExecuteNonQuery();
        }

        /// <summary>
        /// One row a database: its text in lists, its NetworkDatabases row (-1 for a local one), its name and server.
        /// </summary>
        public static DataTable GetDatabaseList(ORIS_Interface pORIS_Interface)
        {
            DataTable DatabaseList = new DataTable();
            DatabaseList.Columns.Add("Text");
            DatabaseList.Columns.Add("NetworkDatabasesID", typeof(int));
            DatabaseList.Columns.Add("Database name");
            DatabaseList.Columns.Add("SQL Server");
            if (Directory.Exists(Application.StartupPath + "\\Data"))
            {
                foreach (string FileName in Directory.GetFiles(Application.StartupPath + "\\Data", "*.sdf"))
                {
                    DatabaseList.Rows.Add(Path.GetFileNameWithoutExtension(FileName), -1, Path.GetFileNameWithoutExtension(FileName), "");
                }
            }
            DataTable NetworkDatabases = new DataTable();
            try
            {
                new SqlCeDataAdapter("SELECT * FROM NetworkDatabases", pORIS_Interface.InterfaceDBConnection).Fill(NetworkDatabases);
            }
            catch
            {
            }
            foreach (DataRow Row in NetworkDatabases.Rows)
            {
                DatabaseList.Rows.Add("(" + Row["SQL Server"].ToString() + ") " + Row["Database name"].ToString(), Row["NetworkDatabasesID"], Row["Database name"], Row["SQL Server"]);
            }
            return DatabaseList;
        }
    }
}
