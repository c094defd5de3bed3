using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace VELVETRO
{
    /// <summary>
    /// A record's change log: the OA_Log rows written for TableName and the record ID(s). With
    /// restore enabled, Restore raises BeforeFormRestoreLog with the chosen OA_LogID values.
    /// </summary>
    public class FormRecordLog : Form
    {
        public event BeforeFormRestoreLogEventHandler BeforeFormRestoreLog;
        protected virtual void OnBeforeFormRestoreLog(BeforeFormRestoreLogArgs e)
        {
            if (BeforeFormRestoreLog != null)
                BeforeFormRestoreLog(this, e);
        }

        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private DataBase ActiveDatabase;
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private string DLL_Name;
        private string TableName;
        private string IDs;
        public DataTable LogDataTable = new DataTable();

        private DataGridView dataGridView1;
        private Button buttonRestore;
        private Button buttonClose;

        public FormRecordLog(DORVOTRO_Interface pDORVOTRO_Interface, DataBase pActiveDatabase, string pDLL_Name, string pTableName, int pID, bool EnableRestore = false, string pObjectType = "")
            : this(pDORVOTRO_Interface, pActiveDatabase, pDLL_Name, pTableName, pID.ToString(), EnableRestore, pObjectType)
        {
        }

        /// <summary>
        /// pIDs is a comma separated list of record IDs; pObjectType (a kind of the record, e.g.
        /// "Person") is shown in the caption.
        /// </summary>
        public FormRecordLog(DORVOTRO_Interface pDORVOTRO_Interface, DataBase pActiveDatabase, string pDLL_Name, string pTableName, string pIDs, bool EnableRestore = false, string pObjectType = "")
        {
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            ActiveDatabase = pActiveDatabase;
            DLL_Name = pDLL_Name;
            TableName = pTableName ?? "";
            IDs = pIDs ?? "";

            dataGridView1 = new DataGridView();
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.ReadOnly = true;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            buttonRestore = new Button();
            buttonRestore.Text = "Restore";
            buttonRestore.Visible = EnableRestore;
            buttonRestore.Click += new EventHandler(buttonRestore_Click);
            buttonClose = new Button();
            buttonClose.Text = "Close";
            buttonClose.Click += delegate { Close(); };
            FlowLayoutPanel panelButtons = new FlowLayoutPanel();
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Height = 32;
            panelButtons.Controls.Add(buttonClose);
            panelButtons.Controls.Add(buttonRestore);
            Controls.Add(dataGridView1);
            Controls.Add(panelButtons);
            Name = "FormRecordLog";
            Text = "Record log: " + TableName + (String.IsNullOrEmpty(pObjectType) ? "" : " (" + pObjectType + ")");
            Size = new Size(700, 400);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;

            FillLog();
            dataGridView1.DataSource = LogDataTable;
        }

        private void FillLog()
        {
            // the record IDs are numbers, the table name goes as a parameter
            string IDList = "";
            foreach (string id in IDs.Split(','))
            {
                int value;
                if (Int32.TryParse(id.Trim(), out value))
                    IDList += (IDList == "" ? "" : ",") + value.ToString();
            }
            if (IDList == "" || ActiveDatabase == null)
                return;
            string SQL = "SELECT * FROM [OA_Log] WHERE [TableName] = @TableName AND [RecordID] IN (" + IDList + ") ORDER BY [Date]";
            try
            {
                if (ActiveDatabase.isDBCompactEdition)
                {
                    SqlCeCommand cmd = new SqlCeCommand(SQL, ActiveDatabase.DBCeConnection);
                    cmd.Parameters.AddWithValue("@TableName", TableName);
                    new SqlCeDataAdapter(cmd).Fill(LogDataTable);
                }
                else
                {
                    SqlCommand cmd = new SqlCommand(SQL, ActiveDatabase.DBConnection);
                    cmd.CommandTimeout = ActiveDatabase.CommandTimeout;
                    cmd.Parameters.AddWithValue("@TableName", TableName);
                    new SqlDataAdapter(cmd).Fill(LogDataTable);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonRestore_Click(object sender, EventArgs e)
        {
            if (!LogDataTable.Columns.Contains("OA_LogID") || dataGridView1.SelectedRows.Count == 0)
                return;
            string LogIDs = "";
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
                LogIDs += (LogIDs == "" ? "" : ",") + ((DataRowView)row.DataBoundItem)["OA_LogID"].ToString();
            OnBeforeFormRestoreLog(new BeforeFormRestoreLogArgs(LogIDs));
        }
    }
}
