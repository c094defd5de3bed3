/*
 * Reads one OA_OperPeriods row, shows its type, dates and SQL expressions, and writes the edits
 * back. Init fills the type list, loads the row chosen by KeyCondition through Fill and takes over
 * that row's ID, so Save later runs an UPDATE when a row was found and an INSERT otherwise. Every
 * command is built by NewCommand on ActiveDatabase's connection and transaction and receives its
 * values only through AddParameter. OK saves first and closes only when Save succeeds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;
using OA_InterfaceOptions;

namespace MelroRo
{
    /// <summary>
    /// Edits one operation period row of OA_OperPeriods: the row pOperPeriodID, or (with 0) the row
    /// of the user pUsersID, or of the department pDepartmentID. Type is one of U, D, W, M, Q, Y,
    /// F (DateFrom - DateTo) or P (SQL start and end expressions), as FormOperPeriod shows them.
    /// </summary>
    public class FormOperPeriodUpdate : Form
    {
        /// <summary> The user asked to refresh the opened forms with the new period. </summary>
        public bool ReflectPeriodInOpenedForms;

        int FormMode; // 0-New, 1 - Open/Update
        int OperPeriodID;
        int DepartmentID;
        int UsersID;
        bool ChangeAnalyticPeriod;
        OA_BusinessObject.DataBase ActiveDatabase;
        DORVOTRO_Interface MyORIS_Interface;
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();

        /// <summary>
        /// Kept parallel to TypeNames, so one combo index picks both the name shown and the code
        /// stored in [Type]; the two arrays must keep the same order and length.
        /// </summary>
        static readonly string[] Types = { "U", "D", "W", "M", "Q", "Y", "F", "P" };
        static readonly string[] TypeNames = { "Unlimited", "Current day", "Current week", "Current month", "Current quarter", "Current year", "Fixed period", "Programable period" };

        ComboBox comboBoxType;
        DateTimePicker dateTimePickerFrom;
        DateTimePicker dateTimePickerTo;
        TextBox textBoxSQLStart;
        TextBox textBoxSQLEnd;
        CheckBox checkBoxReflect;
        Button buttonOK;
        Button buttonClose;

        public FormOperPeriodUpdate(int pFormMode, int pOperPeriodID, int pDepartmentID, int pUsersID, OA_BusinessObject.DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, bool pChangeAnalyticPeriod = false)
        {
            FormMode = pFormMode;
            OperPeriodID = pOperPeriodID;
            DepartmentID = pDepartmentID;
            UsersID = pUsersID;
            ActiveDatabase = pActiveDatabase;
            MyORIS_Interface = pORIS_Interface;
            ChangeAnalyticPeriod = pChangeAnalyticPeriod;

            InitializeComponent();
            this.ShowInTaskbar = false;

            try { Init(); }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        private void Init()
        {
            for (int i = 0; i < TypeNames.Length; i++)
            {
                comboBoxType.Items.Add(MyVELVETRO_Tools.TranslateString(TypeNames[i], MyORIS_Interface, "MelroRo"));
            }
            // Setting index 0 raises SelectedIndexChanged, which disables the date pickers and the
            // SQL boxes for U before any row is loaded.
            comboBoxType.SelectedIndex = 0;

            DataTable Row = new DataTable();
            Fill(Row, "SELECT * FROM [OA_OperPeriods] WHERE " + KeyCondition());
            if (Row.Rows.Count > 0)
            {
                DataRow dr = Row.Rows[0];
                // From here on, OperPeriodID is the ID of the row found: opened with ID 0 and user
                // 5, a matching row 12 of that user makes Save update row 12.
                OperPeriodID = MyORIS_Tools.GetIntValue(dr["OA_OperPeriodsID"].ToString());
                int index = Array.IndexOf(Types, dr["Type"].ToString().Trim());
                // A stored code that is not in Types falls back to the first entry, U.
                comboBoxType.SelectedIndex = index < 0 ? 0 : index;
                // A DBNull date is skipped, so that picker keeps its current value.
                if (dr["DateFrom"] is DateTime) dateTimePickerFrom.Value = (DateTime)dr["DateFrom"];
                if (dr["DateTo"] is DateTime) dateTimePickerTo.Value = (DateTime)dr["DateTo"];
                textBoxSQLStart.Text = dr["ProgPeriodSQLStart"].ToString();
                textBoxSQLEnd.Text = dr["ProgPeriodSQLEnd"].ToString();
            }
            else
            {
                // No row matched, so Save inserts a new row owned by the user or by the
                // department.
                OperPeriodID = 0;
            }
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }

        /// <summary> The row of the ID when one is given, else of the user, else of the department. </summary>
        private string KeyCondition()
        {
            // Fill binds all three parameters, so whichever key is returned here has its value;
            // with no ID and no user, the department key is used even when DepartmentID is 0.
            if (OperPeriodID > 0) return "[OA_OperPeriodsID]=@ID";
            if (UsersID > 0) return "[OA_UsersID]=@UsersID";
            return "[OA_DepartmentsID]=@DepartmentsID";
        }

        private IDbCommand NewCommand(string SQL)
        {
            IDbCommand Command;
            // isDBCompactEdition chooses between the SQL Server Compact and the SQL Server command
            // classes; both receive ActiveDatabase's connection and transaction objects.
            if (ActiveDatabase.isDBCompactEdition)
                Command = new SqlCeCommand(SQL, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans);
            else
                Command = new SqlCommand(SQL, ActiveDatabase.DBConnection, ActiveDatabase.oTrans);
            return Command;
        }

        private static void AddParameter(IDbCommand Command, string Name, object Value)
        {
            IDbDataParameter Parameter = Command.CreateParameter();
            Parameter.ParameterName = Name;
            Parameter.Value = Value ?? DBNull.Value;
            Command.Parameters.Add(Parameter);
        }

        private void Fill(DataTable Table, string SQL)
        {
            using (IDbCommand Command = NewCommand(SQL))
            {
                AddParameter(Command, "@ID", OperPeriodID);
                AddParameter(Command, "@UsersID", UsersID);
                AddParameter(Command, "@DepartmentsID", DepartmentID);
                using (IDataReader Reader = Command.ExecuteReader())
                {
                    Table.Load(Reader);
                }
            }
        }

        private bool Save()
        {
            // The combo index maps straight into Types, so index 6 stores F.
            string Type = Types[comboBoxType.SelectedIndex];
            // OperPeriodID chooses the statement: above 0 it updates that row by its ID, otherwise
            // it inserts a new row that also sets the owner columns.
            string SQL = OperPeriodID > 0
                ? "UPDATE [OA_OperPeriods] SET [Type]=@Type,[DateFrom]=@DateFrom,[DateTo]=@DateTo,[ProgPeriodSQLStart]=@SQLStart,[ProgPeriodSQLEnd]=@SQLEnd WHERE [OA_OperPeriodsID]=@ID"
                : "INSERT INTO [OA_OperPeriods] ([Type],[DateFrom],[DateTo],[ProgPeriodSQLStart],[ProgPeriodSQLEnd],[OA_UsersID],[OA_DepartmentsID]) VALUES (@Type,@DateFrom,@DateTo,@SQLStart,@SQLEnd,@Users,@Departments)";
            try
            {
                using (IDbCommand Command = NewCommand(SQL))
                {
                    AddParameter(Command, "@ID", OperPeriodID);
                    AddParameter(Command, "@Type", Type);
                    // Only type F keeps dates, cut to the day by .Date; every other type stores
                    // NULL dates.
                    AddParameter(Command, "@DateFrom", Type == "F" ? (object)dateTimePickerFrom.Value.Date : DBNull.Value);
                    AddParameter(Command, "@DateTo", Type == "F" ? (object)dateTimePickerTo.Value.Date : DBNull.Value);
                    // Only type P keeps the SQL texts; every other type stores empty strings, not
                    // NULL.
                    AddParameter(Command, "@SQLStart", Type == "P" ? textBoxSQLStart.Text : "");
                    AddParameter(Command, "@SQLEnd", Type == "P" ? textBoxSQLEnd.Text : "");
                    if (OperPeriodID == 0)
                    {
                        AddParameter(Command, "@Users", UsersID > 0 ? (object)UsersID : DBNull.Value);
                        // At most one owner is written: a user ID above 0 wins, and the department
                        // is set only when there is no user, so user 0 with department 3 stores
                        // NULL and 3.
                        AddParameter(Command, "@Departments", UsersID <= 0 && DepartmentID > 0 ? (object)DepartmentID : DBNull.Value);
                    }
                    Command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // The message and the SQL text are logged, the error is shown, and returning false
                // keeps the dialog open.
                ActiveDatabase.ErrorAdd(-1, "Error!", e.Message, SQL, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "Save", "MelroRo", 0);
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "MelroRo", true);
                return false;
            }
            return true;
        }

        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string Type = Types[comboBoxType.SelectedIndex];
            // Each type enables only the inputs that Save reads for it: the dates for F and the
            // SQL texts for P.
            dateTimePickerFrom.Enabled = dateTimePickerTo.Enabled = Type == "F";
            textBoxSQLStart.Enabled = textBoxSQLEnd.Enabled = Type == "P";
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!Save()) return;
            // This is set only after a successful save, so a failed save never reports the reflect
            // request.
            ReflectPeriodInOpenedForms = checkBoxReflect.Checked;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.comboBoxType = new ComboBox();
            this.dateTimePickerFrom = new DateTimePicker();
            this.dateTimePickerTo = new DateTimePicker();
            this.textBoxSQLStart = new TextBox();
            this.textBoxSQLEnd = new TextBox();
            this.checkBoxReflect = new CheckBox();
            this.buttonOK = new Button();
            this.buttonClose = new Button();
            this.SuspendLayout();
            this.comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxType.Location = new Point(12, 12);
            this.comboBoxType.Size = new Size(300, 21);
            this.comboBoxType.SelectedIndexChanged += new EventHandler(this.comboBoxType_SelectedIndexChanged);
            this.dateTimePickerFrom.Format = DateTimePickerFormat.Short;
            this.dateTimePickerFrom.Location = new Point(12, 42);
            this.dateTimePickerFrom.Size = new Size(146, 20);
            this.dateTimePickerTo.Format = DateTimePickerFormat.Short;
            this.dateTimePickerTo.Location = new Point(166, 42);
            this.dateTimePickerTo.Size = new Size(146, 20);
            this.textBoxSQLStart.Location = new Point(12, 72);
            this.textBoxSQLStart.Size = new Size(300, 20);
            this.textBoxSQLEnd.Location = new Point(12, 100);
            this.textBoxSQLEnd.Size = new Size(300, 20);
            this.checkBoxReflect.Location = new Point(12, 128);
            this.checkBoxReflect.Size = new Size(300, 20);
            this.checkBoxReflect.Text = "Reflect period in opened forms";
            this.buttonOK.Location = new Point(136, 156);
            this.buttonOK.Size = new Size(86, 26);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonClose.Location = new Point(226, 156);
            this.buttonClose.Size = new Size(86, 26);
            this.buttonClose.Text = "Cancel";
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            this.ClientSize = new Size(324, 192);
            this.Controls.AddRange(new Control[] { comboBoxType, dateTimePickerFrom, dateTimePickerTo, textBoxSQLStart, textBoxSQLEnd, checkBoxReflect, buttonOK, buttonClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOperPeriodUpdate";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Operation period";
            this.ResumeLayout(false);
        }
    }
}
