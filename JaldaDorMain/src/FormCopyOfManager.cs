/*
 * Copies data from one SQL Server database (OM) into a newly created database (OA), through a
 * dialog that collects server, login and timeout settings for both sides. The form restores those
 * settings when it loads and saves them when it closes. The OK button builds connection strings
 * and creates the OA database, then connects to it, clears a fixed list of tables and copies the
 * tables over. If the copy fails, the new database is dropped. The table-reading helpers share one
 * data adapter and the connection data built by GetConnectionData, so that method must run before
 * any table is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using MelroRo;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormCopyOfManager : Form
    {
        private readonly ClassGalmeBex MyClassGalmeBex = new ClassGalmeBex();

        private ORIS_Interface MyORIS_Interface;
        private readonly VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private readonly ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private bool lEvaluationCopy;
        private readonly MelroRo_Tools MyMelroRo_Tools = new MelroRo_Tools();
        private readonly ORIS_Tools MyGalmeBex = new ORIS_Tools();
        private readonly DataBase ActiveDatabase_OA = new DataBase();
        private ConnectionData _connectionDataOM = new ConnectionData();
        private ConnectionData _connectionDataOA = new ConnectionData();
        /// <summary>
        /// Shared by every GetTable call; its SelectCommand is replaced on each read, so reads must
        /// not overlap.
        /// </summary>
        private readonly SqlDataAdapter _sqlDataAdapter = new SqlDataAdapter();

        private readonly List<string[]> _columnMappings = new List<string[]>();

        // _columnTypes: key is the column name, value is the type that you want to cast the column
        private readonly Dictionary<string, Type> _columnTypes = new Dictionary<string, Type>();

        private readonly Dictionary<string, bool> _duplicateFieldNames = new Dictionary<string, bool>();

        private string OM_SQLServer = "";
        private string OA_SQLServer = "";
        private string OM_DataBaseName = "";
        private string OA_DataBaseName = "";

        private ResourceManager LocRM;
        private IContainer components;
        private ToolTip toolTip1;
        private Button buttonClose;
        private Button buttonOK;
        private GroupBox groupBox1;
        private Label label1;
        private Label label4;
        private ComboBox comboSQLServers_OA;
        private GroupBox groupBox2;
        private Label label2;
        private Label label3;
        private ComboBox comboDataBaseName_OM;
        private ComboBox comboSQLServers_OM;
        private Label labelStatus;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabControl tabControl2;
        private TabPage tabPage4;
        private TextBox textUser_OM;
        private Label label12;
        private Button BTNConnect_OM;
        private TextBox textPassword_OM;
        private CheckBox checkBoxAuth_OM;
        private Label label13;
        private TabPage tabPage5;
        private NumericUpDown numericUpDownExecutionTimeout_OM;
        private NumericUpDown numericUpDownConnectionTimeout_OM;
        private Label label14;
        private Label label15;
        private TabControl tabControl3;
        private TabPage tabPage6;
        private TextBox textUser_OA;
        private Label label16;
        private Button BTNConnect_OA;
        private TextBox textPassword_OA;
        private CheckBox checkBoxAuth_OA;
        private Label label17;
        private TabPage tabPage7;
        private NumericUpDown numericUpDownExecutionTimeout_OA;
        private NumericUpDown numericUpDownConnectionTimeout_OA;
        private Label label18;
        private Label label19;
        private ComboBox comboDataBaseName_OA;

        /// <summary>
        /// The interface is stored before InitializeComponent and Init because Init passes it to
        /// the settings and translation calls.
        /// </summary>
        public FormCopyOfManager(ORIS_Interface pORIS_Interface, bool EvaluationCopy)
        {
            MyORIS_Interface = pORIS_Interface;
            lEvaluationCopy = EvaluationCopy;

            InitializeComponent();
            Init();
        }

        private void Init()
        {
            MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyORIS_Interface, true);
            // TranslateForm translates the form's controls and tooltips, and returns the resource
            // manager kept in LocRM.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this,
                MyORIS_Interface, toolTip1);
            ActiveControl = comboSQLServers_OM;
        }

        /// <summary>
        /// Shared DropDown handler, so the list is refilled each time either server combo is
        /// opened; the sender tells which combo receives the entries.
        /// </summary>
        private void comboSQLServers_DropDown(object sender, EventArgs e)
        {
            FillServersIntoCombolist(sender);
        }

        /// <summary>
        /// Queries the network for visible SQL Server instances and keeps only those whose server
        /// name equals this machine's name, adding each as "server\instance". The list is cleared
        /// first, so repeated drop-downs do not add duplicates. Enumeration can take several
        /// seconds, which is why the wait cursor is shown around it.
        /// </summary>
        private void FillServersIntoCombolist(object sender)
        {
            Cursor.Current = Cursors.WaitCursor;
            var instance = SqlDataSourceEnumerator.Instance;
            var dataTable = instance.GetDataSources();
            ((ComboBox)sender).Items.Clear();
            foreach (DataRow row in dataTable.Rows)
            {
                if (Environment.MachineName == row["ServerName"].ToString())
                    ((ComboBox)sender).Items.Add(row["ServerName"] + "\\" + row["InstanceName"]);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Settings are saved on every close, including after a successful copy and after the Close
        /// button, so the next session sees the last values typed.
        /// </summary>
        private void FormCopyOfManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            SetLocalSQLProperties();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyORIS_Interface);
        }

        /// <summary>
        /// Loading the saved SQL settings comes before SetFormOptionsFromUI, which restores the
        /// form's general UI options.
        /// </summary>
        private void FormCopyOfManager_Load(object sender, EventArgs e)
        {
            GetLocalSQLProperties();
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyORIS_Interface);
            ActiveControl = comboSQLServers_OM;
        }

        /// <summary>
        /// Each saved server name is added as the only combo entry and selected, so the combo text
        /// shows it even before the drop-down is opened. The "Copy SQL server" section supplies a
        /// default of ".\ORIS" and login "sa". bool.Parse accepts only "True" or "False" in any
        /// letter case, which matches the values SetLocalSQLProperties writes with ToString.
        /// </summary>
        private void GetLocalSQLProperties()
        {
            var serverName = MyVELVETRO_Tools.GetSetting("Copy SQL server", "SQL server OM", ".\\ORIS", MyORIS_Interface);
            comboSQLServers_OM.Items.Add(serverName);
            comboSQLServers_OM.SelectedIndex = 0;
            checkBoxAuth_OM.Checked =
                bool.Parse(MyVELVETRO_Tools.GetSetting("Copy SQL server", "UseWindowsAuthentication OM", "False",
                    MyORIS_Interface));
            textUser_OM.Text = MyVELVETRO_Tools.GetSetting("Copy SQL server", "Login OM", "sa", MyORIS_Interface);
            // The password is read as a binary setting and passed through DecreptPassword, the
            // counterpart of the EncreptPassword call used when saving.
            textPassword_OM.Text =
                MyGalmeBex.DecreptPassword(MyVELVETRO_Tools.GetSettingBinary("Copy SQL server", "Password OM",
                    MyORIS_Interface));

            // set local SQL dialog OA
            serverName = MyVELVETRO_Tools.GetSetting("Copy SQL server", "SQL server OA", ".\\ORIS", MyORIS_Interface);
            comboSQLServers_OA.Items.Add(serverName);
            comboSQLServers_OA.SelectedIndex = 0;
            checkBoxAuth_OA.Checked =
                bool.Parse(MyVELVETRO_Tools.GetSetting("Copy SQL server", "UseWindowsAuthentication OA", "False",
                    MyORIS_Interface));
            textUser_OA.Text = MyVELVETRO_Tools.GetSetting("Copy SQL server", "Login OA", "sa", MyORIS_Interface);
            textPassword_OA.Text =
                MyGalmeBex.DecreptPassword(MyVELVETRO_Tools.GetSettingBinary("Copy SQL server", "Password OA",
                    MyORIS_Interface));
        }

        /// <summary>
        /// Writes the same keys that GetLocalSQLProperties reads. The server is taken from the
        /// combo's Text, so a name typed by hand is kept as well as one picked from the list.
        /// </summary>
        private void SetLocalSQLProperties()
        {
            MyVELVETRO_Tools.SetSetting("Copy SQL server", "SQL server OM", comboSQLServers_OM.Text, MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("Copy SQL server", "UseWindowsAuthentication OM",
                checkBoxAuth_OM.Checked.ToString(), MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("Copy SQL server", "Login OM", textUser_OM.Text, MyORIS_Interface);
            // Passwords are stored as binary values produced by EncreptPassword, not as plain text
            // settings.
            var crypted = MyGalmeBex.EncreptPassword(textPassword_OM.Text);
            MyVELVETRO_Tools.SetSettingBinary("Copy SQL server", "Password OM", crypted, MyORIS_Interface);

            // save local SQL dialog OA
            MyVELVETRO_Tools.SetSetting("Copy SQL server", "SQL server OA", comboSQLServers_OA.Text, MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("Copy SQL server", "UseWindowsAuthentication OA",
                checkBoxAuth_OA.Checked.ToString(), MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("Copy SQL server", "Login OA", textUser_OA.Text, MyORIS_Interface);
            var crypted2 = MyGalmeBex.EncreptPassword(textPassword_OA.Text);
            MyVELVETRO_Tools.SetSettingBinary("Copy SQL server", "Password OA", crypted2, MyORIS_Interface);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs the whole copy in order: build the connection strings, create the OA database,
        /// connect to it, clear the listed tables, then copy. Each step stops the sequence on
        /// failure and shows the database error. Only a failed copy also drops the new database.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            labelStatus.Text = "";
            labelStatus.ForeColor = Color.Red;
            labelStatus.Text = MyVELVETRO_Tools.TranslateString("Database is copying...", MyORIS_Interface, "JaldaDor");
            // DoEvents lets the status label repaint before the long-running work blocks the UI
            // thread.
            Application.DoEvents();

            // Must run first, because the table readers used during the copy read their connection
            // strings and timeouts from the fields this sets.
            GetConnectionData();
            if (!CreateOADatabase())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase_OA);
                return;
            }

            // Open a connection with the new OA database
            var connectionTimeout = MyGalmeBex.GetIntValue(numericUpDownConnectionTimeout_OA.Value.ToString());
            var executionTimeout = MyGalmeBex.GetIntValue(numericUpDownExecutionTimeout_OA.Value.ToString());
            if (!ActiveDatabase_OA.DatabaseConnection(OA_SQLServer, checkBoxAuth_OA.Checked, textUser_OA.Text,
                textPassword_OA.Text, OA_DataBaseName, connectionTimeout, executionTimeout))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase_OA);
                return;
            }

            // Empties exactly these OA tables (the comma-separated list) before copying, so the
            // copied rows start from an empty table.
            if (!MyMelroRo_Tools.ClearDatabaseTables(ActiveDatabase_OA, false,
                "OA_Users,OA_Departments,OA_SystemOptions,OA_SalaryAccruedFields,OA_SalaryResultFields,OA_SalaryMonthList,OA_TransactionTypes,OA_CostCentre,OA_CostUnit"))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase_OA);
                return;
            }

            if (!CopyTablesOM2OA())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase_OA);
                // The drop uses the open OA connection and its transaction object, removing the
                // database created above so a failed copy leaves no partial result.
                MyMelroRo_Tools.DropDatabase(OA_DataBaseName, ActiveDatabase_OA.DBConnection,
                    ActiveDatabase_OA.oTrans);
                return;
            }

            labelStatus.ForeColor = Color.Green;
            labelStatus.Text = MyVELVETRO_Tools.TranslateString("Database copied!", MyORIS_Interface, "JaldaDor");
            Application.DoEvents();
            Close();
        }

        //  <Summary>
        // Заменя всеки символ от низа "ÀÁÂÃÄÅÆÈÉÊËÌÍÏÐÑÒÓÔÖ×ØÙÚÛÜÝÞßàáãä" със съответния символ от "აბგდევზთიკლმნოპჟრსტუფქღყშჩცძწჭხჯჰ".
        // Останалите символи се запазват.
        // </Summary>
        private string GeoTimes2Unicode(string source)
        {
            const string GEORGIAN = "ÀÁÂÃÄÅÆÈÉÊËÌÍÏÐÑÒÓÔÖ×ØÙÚÛÜÝÞßàáãä";
            const string UNICODE = "აბგდევზთიკლმნოპჟრსტუფქღყშჩცძწჭხჯჰ";
            var sResult = new StringBuilder("");
            foreach (char letter in source)
            {
                var res = GEORGIAN.IndexOf(letter);
                if (res != -1)
                    sResult.Append(UNICODE[res]);
                else
                    sResult.Append(letter);
            }

            return sResult.ToString();
        }

        /// <summary>
        /// With the authentication box checked, the string uses Trusted_Connection=true and leaves
        /// out user and password; otherwise the typed login and password are included. For example,
        /// a connection timeout of 30 adds ";Connection Timeout=30", in seconds, as SqlClient reads
        /// it.
        /// </summary>
        private void GetConnectionData()
        {
            if (checkBoxAuth_OM.Checked)
            {
                _connectionDataOM.ConnectionString = "server=" + OM_SQLServer + ";database=" + OM_DataBaseName +
                                                     ";Trusted_Connection=true" +
                                                     ";Connection Timeout=" + numericUpDownConnectionTimeout_OM.Value;
            }
            else
            {
                _connectionDataOM.ConnectionString = "server=" + OM_SQLServer + ";database=" + OM_DataBaseName +
                                                     ";user id=" +
                                                     textUser_OM.Text + ";password=" + textPassword_OM.Text +
                                                     ";Trusted_Connection=false" +
                                                     ";Connection Timeout=" + numericUpDownConnectionTimeout_OM.Value;
            }

            if (checkBoxAuth_OA.Checked)
            {
                _connectionDataOA.ConnectionString = "server=" + OA_SQLServer + ";database=" + OA_DataBaseName +
                                                     ";Trusted_Connection=true" +
                                                     ";Connection Timeout=" + numericUpDownConnectionTimeout_OA.Value;
            }
            else
            {
                _connectionDataOA.ConnectionString = "server=" + OA_SQLServer + ";database=" + OA_DataBaseName +
                                                     ";user id=" +
                                                     textUser_OA.Text + ";password=" + textPassword_OA.Text +
                                                     ";Trusted_Connection=false" +
                                                     ";Connection Timeout=" + numericUpDownConnectionTimeout_OA.Value;
            }

            // NumericUpDown values are decimal; Convert.ToInt32 rounds them to the nearest integer
            // for the command timeout in seconds.
            _connectionDataOM.CommandTimeout = Convert.ToInt32(numericUpDownExecutionTimeout_OM.Value);
            _connectionDataOA.CommandTimeout = Convert.ToInt32(numericUpDownExecutionTimeout_OA.Value);
        }

        /// <summary>
        /// Reads an OM table through GetTable. Optional column type changes and special actions run
        /// on the loaded rows, and allowEmptyTable decides whether zero rows still counts as
        /// success.
        /// </summary>
        private bool? GetOMTable(DataTable omTable, string omTableName, string whereString = "",
            Dictionary<string, Type> columnTypes = null, List<SpecialActions> specialActionsList = null,
            bool allowEmptyTable = false)
        {
            return GetTable(_connectionDataOM.ConnectionString, _connectionDataOM.CommandTimeout, omTable, omTableName, whereString, columnTypes, specialActionsList, allowEmptyTable);
        }

        /// <summary>
        /// OA reads take no type changes or special actions, and an empty OA table is reported as
        /// null.
        /// </summary>
        private bool? GetOATable(DataTable oaTable, string oaTableName, string whereString = "")
        {
            return GetTable(_connectionDataOA.ConnectionString, _connectionDataOA.CommandTimeout, oaTable, oaTableName, whereString);
        }

        /// <summary>
        /// Returns a three-state result: null when the table or view is missing, or when no rows
        /// came back and empty tables are not allowed; false when an exception occurred, after
        /// showing it in a message box; true otherwise. Special actions run before the column type
        /// changes, so actions see the types as loaded.
        /// </summary>
        private bool? GetTable(string connectionstring, int commandTimeout, DataTable dataTable, string dataTableName, string whereString = "",
            Dictionary<string, Type> columnTypes = null, List<SpecialActions> specialActionsList = null, bool allowEmptyTable = false)
        {
            using (var sqlConnection = new SqlConnection(connectionstring))
                try
                {
                    sqlConnection.Open();
                    if (!SQLTableExists(sqlConnection, commandTimeout, dataTableName)) return null;

                    // Reset clears both rows and schema, so the same DataTable can be reused for
                    // another table without mixing in old columns.
                    dataTable.Reset();
                    // The caller passes only the condition; the WHERE keyword is added here. For
                    // example, "Id > 5" becomes " WHERE Id > 5".
                    if (whereString != "") whereString = " WHERE " + whereString;

                    var cmd = new SqlCommand("SELECT * FROM " + dataTableName + whereString, sqlConnection);
                    cmd.CommandTimeout = commandTimeout;
                    _sqlDataAdapter.SelectCommand = cmd;
                    if (_sqlDataAdapter.Fill(dataTable) == 0 && !allowEmptyTable) return null;
                    
                    // Run special actions on the OM table
                    if (specialActionsList != null)
                    {
                        foreach (var action in specialActionsList)
                        {
                            action(dataTable);
                        }
                    }

                    if (columnTypes != null)
                        ConvertColumnsType(dataTable, columnTypes);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                finally
                {
                    // The connection is closed on every path, including the early null returns;
                    // the using block also disposes it.
                    sqlConnection.Close();
                }

            return true;
        }

        /// <summary>
        /// Accepts a user table (type U) or a view (type V). On any error it shows the message and
        /// returns false, which GetTable then reports as a missing table (null).
        /// </summary>
        private bool SQLTableExists(SqlConnection connection, int commandTimleout, string tableName)
        {
            try
            {
                var sql =
                    "IF OBJECT_ID (@tableName, N'U') IS NOT NULL OR OBJECT_ID (@tableName, N'V') IS NOT NULL SELECT 1 AS result ELSE SELECT 0 AS result";

                var cmd = new SqlCommand(sql, connection)
                {
                    CommandTimeout = commandTimleout
                };
                // The name is wrapped in square brackets so that names with spaces or reserved
                // words still resolve in OBJECT_ID.
                cmd.Parameters.AddWithValue("@tableName", "[" + tableName + "]");

                // The query returns an integer literal, so the scalar unboxes directly to int.
                return (int) cmd.ExecuteScalar() == 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }

        /// <summary>
        /// Applies each name-to-type pair in turn; each column is replaced as described in
        /// ChangeColumnType.
        /// </summary>
        private void ConvertColumnsType(DataTable omTable, Dictionary<string, Type> columnTypes)
        {
            foreach (var pair in columnTypes)
            {
                var columnName = pair.Key;
                var newType = pair.Value;
                ChangeColumnType(omTable, columnName, newType);
            }
        }

        /// <summary>
        /// A DataColumn's type cannot be changed once the table holds data, so a new column is
        /// added, filled and renamed. For example, for "Amount" at ordinal 2, "Amount_new" is
        /// inserted at 2, which pushes the old column to 3. Values are converted into it, the old
        /// column is removed, and the new one takes the name "Amount". A name not in the table, or
        /// a value that Convert.ChangeType cannot convert, throws an exception, which GetTable
        /// reports as false.
        /// </summary>
        private void ChangeColumnType(DataTable omTable, string columnName, Type newType)
        {
            using (var dataColumn = new DataColumn(columnName + "_new", newType))
            {
                var ordinal = omTable.Columns[columnName].Ordinal;
                omTable.Columns.Add(dataColumn);
                dataColumn.SetOrdinal(ordinal);
                foreach (DataRow row in omTable.Rows)
                    if (row[columnName] != DBNull.Value)
                        row[dataColumn.ColumnName] = Convert.ChangeType(row[columnName], newType);

                omTable.Columns.Remove(columnName);
                dataColumn.ColumnName = columnName;
            }
        }
    }
}
