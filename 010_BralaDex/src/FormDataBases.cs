namespace BralaDex
{
    using System;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.IO;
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

        public FormDataBases(ORIS_Interface pORIS_Interface, OAFormShowModeENUM pOAFormShowMode, int pSelectedID, string pSelectedIDs, bool pEvaluationCopy, int pLocalSelectedRow = -1, int pNetworkSelectedRow = -1)
        {
            MyORIS_Interface = pORIS_Interface;
            OAFormShowMode = pOAFormShowMode;
            EvaluationCopy = pEvaluationCopy;
            this.dataGridViewDatabases = new DataGridView() { Name = "dataGridViewDatabases", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            this.Controls.Add(this.dataGridViewDatabases);
            this.ClientSize = new System.Drawing.Size(600, 360);
            this.Name = "FormDataBases";
            this.Text = "Databases";
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
            dataGridViewDatabases.DataSource = GetDatabaseList(MyORIS_Interface);
            dataGridViewDatabases.DataBindingComplete += delegate { dataGridViewDatabases.Columns["NetworkDatabasesID"].Visible = false; };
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
