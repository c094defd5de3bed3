/*
 * Edits one record that defines an extra salary accrued field, and for a new record also adds a
 * matching column to the OA_SalaryAccrueds table and registers it in the ViewOA_SalaryAccrueds
 * view. The constructor stores the database and action, then Init loads or creates the record and
 * fills the controls, and Load later sets up the dirty tracker. Saving in buttonOK_Click writes
 * the record, then for a non-update action runs AddFields, which alters the table and then calls
 * AddViewFields to add a view field row and rebuild the view SQL. The closing handlers ask before
 * discarding unsaved edits and dispose the helper objects.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

using VELVETRO;
using GalmeBex;
using OA_BusinessObject;

using OA_InterfaceOptions;
using System.Resources;

namespace JaldaDor
{
    public delegate void GetSalaryAccruedFieldsIDEventHandler(object sender, GetSalaryAccruedFieldsIDEventArgs e);
    /// <summary>
    /// Carries a record ID as a string together with whether OK was clicked; both values are fixed
    /// at construction and exposed read-only.
    /// </summary>
    public class GetSalaryAccruedFieldsIDEventArgs : EventArgs { private string _ID; private bool _OKClicked; public GetSalaryAccruedFieldsIDEventArgs(string ID, bool OKClicked) { _ID = ID; _OKClicked = OKClicked; } public string IDValue { get { return _ID; } } public bool OKClicked { get { return _OKClicked; } } }
    public partial class FormSalaryAccruedFieldsUpdate : Form
    {
        /// <summary>
        /// Record key; after a successful save it is overwritten with the saved record's ID so the
        /// caller can read it.
        /// </summary>
        public int ID;
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private SalaryAccruedFields MySalaryAccruedFields = new SalaryAccruedFields();
        /// <summary>
        /// Compared against ActionTypeENUM values cast to int; Init only handles Insert and Update.
        /// </summary>
        public int UpdateAction;
        private ResourceManager LocRM;
        private DataBase ActiveDatabase;
        private ClassFormDirtyTracker _dirtyTracker;

        /// <summary>
        /// Chooses which of the two connection fields below is filled; only one of them is set.
        /// </summary>
        bool isDBCompactEdition;
        System.Data.SqlClient.SqlConnection DBConnection;
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;

        public FormSalaryAccruedFieldsUpdate(int pUpdateAction, int pID, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;

            if (isDBCompactEdition) { DBCeConnection = pActiveDatabase.DBCeConnection; }
            else { DBConnection = pActiveDatabase.DBConnection; }

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            ShowInTaskbar = false;

            // Ends true when no owner is assigned at this point in construction.
            if (Owner == null) { ShowInTaskbar = true; }
            else { ShowInTaskbar = false; }

            // Any exception from Init is recorded in the database error list rather than thrown,
            // and Load shows recorded errors once the form loads.
            try { Init(); }
            catch (Exception Error) { ActiveDatabase.ErrorAdd(-1, "Error!", Error.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name, "", "", 0); }
        }

        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;
            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert) { this.Text = "New salary accrued fields"; }
            // LocRM is kept for its BaseName, which buttonOK_Click passes when reporting save
            // errors.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1, false);

            switch (UpdateAction)
            {
                case (int)ActionTypeENUM.ActionType_Insert:
                    if (!MySalaryAccruedFields.AddNew(ActiveDatabase)) { return false; }
                    break;

                case (int)ActionTypeENUM.ActionType_Update:
                    // Name and type are locked on update because they define a table column, and
                    // AddFields runs only for non-update saves.
                    if (!MySalaryAccruedFields.Get(ID, ActiveDatabase, true)) { return false; }
                    textBoxName.Enabled = false;
                    comboBoxFieldtype.Enabled = false;
                    break;
            }

            textBoxName.Text = MySalaryAccruedFields.Name;
            textBoxDeclaration.Text = MySalaryAccruedFields.Declaration;
            checkBoxRepeatableField.Checked = MySalaryAccruedFields.RepeatableField;
            // Reads the column's real type from the table schema, e.g. a column stored as nvarchar
            // gives IndexOf 2 in the int/bit/nvarchar/numeric/datetime list; an empty name or a
            // type outside that list gives -1 and leaves nothing selected.
            comboBoxFieldtype.SelectedIndex = comboBoxFieldtype.Items.IndexOf(GetFieldType(textBoxName.Text));

            Cursor.Current = Cursors.Default;
            return true;
        }

        private string GetFieldType(string FieldName)
        {
            DatabaseTools MyDatabaseTools = new DatabaseTools();
            // Lists the table's columns; FindInDataTable returns the matching row index or -1 when
            // the name is absent.
            DataTable MyDataTable = MyDatabaseTools.DBTableColumnNames("OA_SalaryAccrueds", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
            int RowNumber = MyDORVOTRO_Tools.FindInDataTable(MyDataTable, "COLUMN_NAME", FieldName, 0, false);

            if (RowNumber != -1) { return MyDataTable.Rows[RowNumber]["DATA_TYPE"].ToString(); }
            else { return ""; }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Each check returns early with the wait cursor still set and nothing saved.
            if (textBoxName.Text == "") { MyVELVETRO_Tools.AlarmIsReaqired(textBoxName, true); return;}
            if (comboBoxFieldtype.Text == "") { MyVELVETRO_Tools.AlarmIsReaqired(comboBoxFieldtype, true); return; }

            MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", "Reopen [Employee and salary accrueds] and Archive [Salary accrueds] forms in case they was opened.", Assembly.GetExecutingAssembly().FullName.Split(',')[0], "SalaryAccruedFieldsUpdate", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            
            MySalaryAccruedFields.Name = textBoxName.Text;
            MySalaryAccruedFields.Declaration = textBoxDeclaration.Text;
            MySalaryAccruedFields.RepeatableField = checkBoxRepeatableField.Checked;

            // A new record is always written; an existing one only when the dirty tracker reports
            // changes.
            if ((MySalaryAccruedFields.UpdateAction != ActionTypeENUM.ActionType_Update) || 
                ((MySalaryAccruedFields.UpdateAction == ActionTypeENUM.ActionType_Update) && 
                 (_dirtyTracker.IsDirty))){ if (!MySalaryAccruedFields.Update()) { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true); Cursor.Current = Cursors.Default; return; } }


            // The column and view field are added only for a record that was not loaded for
            // update.
            if (MySalaryAccruedFields.UpdateAction != ActionTypeENUM.ActionType_Update)
            {
                if (!AddFields(textBoxName.Text, comboBoxFieldtype.Text)) { ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "AddFields", "JaldaDor"); MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true); Cursor.Current = Cursors.Default; return; }
            }
            ID = MySalaryAccruedFields.ID;
            
            // Cleared before Close so FormClosing does not ask about discarding changes that were
            // just saved.
            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;
            Close();

            Cursor.Current = Cursors.Default;
        }

        private static string QuoteSQLString(string Value)
        {
            // Doubles single quotes for use inside a '...' SQL literal, e.g. a'b becomes a''b;
            // null becomes an empty string.
            return Value == null ? "" : Value.Replace("'", "''");
        }

        private static string QuoteSQLName(string Value)
        {
            // Doubles closing brackets so a name stays one [ ] identifier, e.g. x]y becomes
            // [x]]y].
            return Value == null ? "" : Value.Replace("]", "]]");
        }

        private bool AddFields(string FieldName, string FiledType)
        {
            string SQLText = "";

            switch(FiledType)
            {
                case "nvarchar":
                    // Text fields get a fixed length of 255; every added column is NULL so
                    // existing rows need no value.
                    SQLText = "ALTER TABLE [OA_SalaryAccrueds] ADD [" + QuoteSQLName(FieldName) + "] [nvarchar] (255) NULL";
                    break;

                case "numeric":
                    // Numeric fields get precision 38 with 8 decimal places.
                    SQLText = "ALTER TABLE [OA_SalaryAccrueds] ADD [" + QuoteSQLName(FieldName) + "] [numeric] (38,8) NULL";
                    break;

                default:
                    // int, bit and datetime need no size, so the chosen type name is used as
                    // given, e.g. ADD [Bonus] [int] NULL.
                    SQLText = "ALTER TABLE [OA_SalaryAccrueds] ADD [" + QuoteSQLName(FieldName) + "] [" + QuoteSQLName(FiledType) + "] NULL";
                    break;
            }

            // On failure the view is left untouched and false goes back to buttonOK_Click, which
            // logs MyDORVOTRO_Tools' error details.
            if (!MyDORVOTRO_Tools.RunSQLCommand(SQLText, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, null, null)) { return false; }            

            return AddViewFields(FieldName);
        }

        private bool AddViewFields(string FieldName)
        {
            // A field already registered for this view counts as success, so a repeated save does
            // not insert a duplicate row.
            if (MyDORVOTRO_Tools.GetValue("SELECT [Field] FROM [OA_ViewFields] WHERE Field = '" + QuoteSQLString(FieldName) + "' AND OA_ViewsID IN (SELECT OA_ViewsID FROM OA_Views WHERE ViewName =N'ViewOA_SalaryAccrueds')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null) != "") { return true; }

            string OA_ViewsID = MyDORVOTRO_Tools.GetValue("SELECT [OA_ViewsID] FROM [OA_Views] WHERE ViewName = 'ViewOA_SalaryAccrueds'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
            
            string ID;
            // Next ID is one past the largest ID in the whole OA_ViewFields table, e.g. 57 gives
            // "58".
            ID = (MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT MAX(ID) FROM [OA_ViewFields]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null)) + 1).ToString();

            string SequenceNumber;
            // Taken across all views, so the new field sorts after every existing field.
            SequenceNumber = (MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT MAX(SequenceNumber) FROM [OA_ViewFields]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null)) + 1).ToString();

            // Description and Field both take the column name; the row starts at ParentID 0, Level
            // 0 and not hidden.
            if (!MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_ViewFields] (Description,Field,GUID,ID,IsAutoIncrement,OA_ViewsID,SequenceNumber,ParentID,Level,Hide)  VALUES (N'" + QuoteSQLString(FieldName) + "',N'" + QuoteSQLString(FieldName) + "','C805223B-BA2D-49BA-B202-63BF832285A4','" + ID + "','False','" + OA_ViewsID + "','" + SequenceNumber + "',0,0,'False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, null, null)) { return false; }

            DataTable ViewFieldsTable = new DataTable();
            // Reloads every field of this view in sequence order, including the row just inserted,
            // as input for building the view SQL.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_ViewFields] WHERE OA_ViewsID = '" + OA_ViewsID + "' ORDER BY [SequenceNumber]", ViewFieldsTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
            string SQLText = "";

            // ConstructSQLForView takes a different argument list for each connection type.
            if (isDBCompactEdition) { SQLText = MyDORVOTRO_Tools.ConstructSQLForView("OA_SalaryAccrueds", "OA_SalaryAccruedsID", ViewFieldsTable, DBCeConnection, null, ""); }
            else { SQLText = MyDORVOTRO_Tools.ConstructSQLForView("OA_SalaryAccrueds", "OA_SalaryAccruedsID", ViewFieldsTable, DBConnection, 0, null, ""); }

            // The generated SQL is stored as the view declaration, with quotes doubled for the
            // string literal.
            if (!MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Views] SET [ViewDeclaration] = '" + QuoteSQLString(SQLText) + "' WHERE OA_ViewsID = " + OA_ViewsID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, null, null)) { return false; }

            // Only on the non-compact database is the actual view dropped and recreated; the
            // return values of these two calls do not affect the result.
            if (!isDBCompactEdition)
            { 
                MyDORVOTRO_Tools.RunSQLCommand("IF EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_NAME = 'ViewOA_SalaryAccrueds') DROP VIEW [ViewOA_SalaryAccrueds]", DBConnection, 0, false, null); 
                // Newlines are removed from the generated SQL before it is used in CREATE VIEW.
                MyDORVOTRO_Tools.RunSQLCommand("CREATE VIEW [ViewOA_SalaryAccrueds] AS " + SQLText.Replace("\n", ""), DBConnection, 0, false, null); 
            }
            

            return true;
        }

        private void buttonClose_Click(object sender, EventArgs e) { Close(); }

        private void FormSalaryAccruedFieldsUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            // Shows errors recorded earlier, including any caught from Init in the constructor.
            if (ActiveDatabase.ErrorsCount() > 0) { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true); }

            // Created after Init has already filled the controls in the constructor.
            _dirtyTracker = new ClassFormDirtyTracker(this, "");
        }

        private void FormSalaryAccruedFieldsUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Declining the prompt cancels the close, so form options are not saved and the dirty
            // flag stays set.
            if (_dirtyTracker.IsDirty) { if (!MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, this.Text, false)) { e.Cancel = true; return; } }        

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            _dirtyTracker.IsDirty = false;
        }

        private void FormSalaryAccruedFieldsUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees Escape and Return first; each acts only when
            // DetectFocusOnFormControll returns true.
            if (e.KeyCode == Keys.Escape) { if (MyVELVETRO_Tools.DetectFocusOnFormControll(this)) { Close(); } }
            if (e.KeyCode == Keys.Return) { if (MyVELVETRO_Tools.DetectFocusOnFormControll(this)) { buttonOK_Click(null, null); } }
        }

        private void FormSalaryAccruedFieldsUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MySalaryAccruedFields.Dispose();

            // A forced collection runs only when the database setting is the string "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); }
        }       
    }
}
