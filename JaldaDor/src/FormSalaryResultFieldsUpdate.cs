/*
 * The form edits one salary result field record and, on save, makes sure the OA_SalaryResults
 * table has a matching column and that the ViewOA_SalaryResults view lists it. The constructor
 * picks the connection for the database edition, builds the controls and runs Init, which loads or
 * creates the record and fills the controls. Load then starts the dirty tracker, and FormClosing
 * uses it to ask before unsaved changes are lost. Saving first checks the required fields, then
 * writes the record, then calls AddFields or AddViewFields. AddViewFields inserts a view field
 * row, rebuilds the stored declaration and, on the server edition, recreates the view.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;
using VELVETRO;

namespace JaldaDor
{
    /// <summary>
    /// Two public fields carry state in and out of the form: UpdateAction selects a new record (0)
    /// or an edit (1), and ID holds the record key, which is passed in for an edit and replaced
    /// after a successful save.
    /// </summary>
    public class FormSalaryResultFieldsUpdate : Form
    {
        #region
        //
        public int ID = 0;
        /// <summary>
        /// Any other value matches neither case in Init, so no record is loaded or created.
        /// </summary>
        public int UpdateAction = 0;   //0-new, 1-edit
            //
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Set in Init from TranslateForm; its BaseName is passed to ShowErrorMessage when a save
        /// step fails.
        /// </summary>
        ResourceManager LocRM;
        /// <summary>
        /// Supplies both connections, the command timeout, the action-log flag and the error list
        /// used by every database step here.
        /// </summary>
        OA_BusinessObject.DataBase ActiveDatabase = null;
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Stays null until Load creates it; Save and FormClosing both read IsDirty from it.
        /// </summary>
        VELVETRO.ClassFormDirtyTracker _dirtyTracker = null;

        //Database
        private bool isDBCompactEdition = false;
        /// <summary>
        /// Only one of these two connections is set by the constructor, depending on
        /// isDBCompactEdition. AddViewFields uses them directly, while the other database calls
        /// pass both connections from ActiveDatabase.
        /// </summary>
        private SqlConnection DBConnection = null;
        private SqlCeConnection DBCeConnection = null;
            //Interface
        OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface = null;
            //Local
        SalaryResultFields MySalaryResultFields = new OA_BusinessObject.SalaryResultFields();
        #endregion

        #region Load and init

        public FormSalaryResultFieldsUpdate(int pUpdateAction, int pID, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            //Databese
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
            if (isDBCompactEdition)
            { DBCeConnection = pActiveDatabase.DBCeConnection; }
            else
            { DBConnection = pActiveDatabase.DBConnection; }
            //
            MyORIS_Interface = pORIS_Interface;

            // Controls must exist before Init runs, because Init writes the record's values into
            // them.
            InitializeComponent();
            this.ShowInTaskbar = false;
            // Owner is read while the form is being constructed, so the taskbar setting depends on
            // whether an owner was already assigned at that point.
            if (this.Owner == null) { this.ShowInTaskbar = true; }
            else { this.ShowInTaskbar = false; }
            #region: Init
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                // Errors from Init are logged to the database error list, and Load shows them.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
            #endregion
        }

        private bool Init()
        {
            // The cursor goes back to Default at the end of the path that fills the controls.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The title is set before TranslateForm runs, and TranslateForm receives the form
            // itself.
            if (UpdateAction == 0)
            {
                this.Text = "New salary result fields";
            }

            #region RB, Conf, Stat
            // TranslateForm receives the form and toolTip1, and the ResourceManager it returns is
            // kept in LocRM.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1, false);
            #endregion
            #region: MySalaryResultFields
            switch (UpdateAction)
            {
                case 0: 
                    // If AddNew returns false, Init ends before any control is filled.
                    if (!MySalaryResultFields.AddNew(ActiveDatabase))
                    { return false; }
                    break;
                    //
                case 1:
                    // Get loads the record with key ID; if it returns false, Init ends here as
                    // well.
                    if (!MySalaryResultFields.Get(ID, ActiveDatabase, true))
                    { return false; }

                    // On edit, name and type are locked because they describe a column that
                    // already exists.
                    textBoxName.Enabled = false;
                    comboBoxFieldtype.Enabled = false;

                    break;
            }

            // The controls are filled in both cases, so a new record shows whatever values AddNew
            // left in it.
            textBoxName.Text = MySalaryResultFields.Name;
            textBoxDeclaration.Text = MySalaryResultFields.Declaration;
            // The type comes from the existing column in OA_SalaryResults. For a name with no
            // column, "" gives index -1 and the selection is cleared.
            comboBoxFieldtype.SelectedIndex = comboBoxFieldtype.Items.IndexOf(GetFieldType(textBoxName.Text));
            checkBoxPrint.Checked = MySalaryResultFields.EnablePrint;
            // NumericUpDown.Value throws when the value lies outside 0 to 2,000,000,000; the
            // constructor's catch then logs the exception.
            textBoxPrintSequenceNumber.Value = MySalaryResultFields.PrintSequenceNumber;
            #endregion: MySalaryResultFields

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Reads every column name of OA_SalaryResults on each call and returns the DATA_TYPE text
        /// of the matching row, or "" when no row matches. Init uses it to show the type, and Save
        /// uses it to choose between AddFields and AddViewFields.
        /// </summary>
        private string GetFieldType(string FieldName)
        {
            OA_BusinessObject.DatabaseTools MyDatabaseTools = new OA_BusinessObject.DatabaseTools();
            System.Data.DataTable pDataTable = MyDatabaseTools.DBTableColumnNames("OA_SalaryResults", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);

            // A result of -1 means the column was not found.
            int rez = MyORIS_Tools.FindInDataTable(pDataTable, "COLUMN_NAME", FieldName, 0, false);
            if (rez != -1)
            { return pDataTable.Rows[rez]["DATA_TYPE"].ToString(); }
            return "";
        }

        #endregion

        #region Button Save
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            #region required
            // The combo is a drop-down list, so its Text is "" while nothing is selected, which is
            // the state of a new field whose name has no column yet.
            if (textBoxName.Text == "")
            { MyVELVETRO_Tools.AlarmIsReaqired(textBoxName, true); return; }
            if (comboBoxFieldtype.Text == "")
            { MyVELVETRO_Tools.AlarmIsReaqired(comboBoxFieldtype, true); return; }
            #endregion

            // This is shown before saving because forms that are already open keep their old set
            // of columns.
            MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", "Reopen [Salary results] and Archive [Salary results] forms in case they was opened.", "JaldaDor", "SalaryResultFieldsUpdate", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            #region values
            // Name is locked on edit, so for an edit it still equals the loaded name when it is
            // copied back here.
            MySalaryResultFields.Name = textBoxName.Text;
            MySalaryResultFields.Declaration = textBoxDeclaration.Text;
            MySalaryResultFields.EnablePrint = checkBoxPrint.Checked;
            // The control's maximum is 2,000,000,000, which fits in an int.
            MySalaryResultFields.PrintSequenceNumber = MyORIS_Tools.GetIntValue(textBoxPrintSequenceNumber.Value.ToString());
            #endregion

            #region MySalaryResultFields.Update
            // A new record is always written. An edited record is written only when the dirty
            // tracker saw a change.
            if ((MySalaryResultFields.UpdateAction != ActionTypeENUM.ActionType_Update) ||
                ((MySalaryResultFields.UpdateAction == ActionTypeENUM.ActionType_Update) && (_dirtyTracker.IsDirty)))
            {
                // If Update fails, the error is shown and the method returns before any schema
                // change is made.
                if (!MySalaryResultFields.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }
            #endregion MySalaryResultFields.Update
            // This runs after the record is stored, for edits as well as new fields, using the
            // name and type on the form. When the column already exists only the view field is added.
            bool FieldsAdded = (GetFieldType(textBoxName.Text) != "") ? AddViewFields(textBoxName.Text) : AddFields(textBoxName.Text, comboBoxFieldtype.Text);
            if (!FieldsAdded)
            {
                // MyORIS_Tools holds the number, description and command of its last failed call;
                // these are logged together with the assembly file name and the class name.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "AddFields", "JaldaDor");
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                Cursor.Current = Cursors.Default;
                return;
            }

            #region Defoult
            // The ID is read back after Update so the caller gets the key of a newly added record.
            ID = MySalaryResultFields.ID;
            // The dirty flag is cleared before Close so FormClosing does not ask for confirmation
            // after a save.
            _dirtyTracker.IsDirty = false;
            this.DialogResult = DialogResult.OK;
            // Close raises FormClosing, which saves the form options because the dirty flag is
            // already clear.
            this.Close();
            #endregion
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// AddViewFields is called only after the ALTER TABLE succeeds, and it gets the name
        /// without ] doubled because it applies its own quoting.
        /// </summary>
        private bool AddFields(string FieldName, string FiledType)
        {
            // Doubling ] keeps the name inside one bracketed identifier, so a name like a]b
            // becomes [a]]b].
            string SafeFieldName = FieldName.Replace("]", "]]");
            string sSQL = "";
            // The combo offers int, bit, nvarchar, numeric and datetime. int, bit and datetime
            // reach the default case, which gives, for example, "[int] NULL".
            switch (FiledType)
            {
                case "nvarchar":
                    // nvarchar and numeric get a fixed size here. Every other type from the list
                    // is used as the column type with no size.
                    sSQL = "ALTER TABLE [OA_SalaryResults] ADD [" + SafeFieldName + "] [nvarchar] (255) NULL";
                    break;
                case "numeric":
                    sSQL = "ALTER TABLE [OA_SalaryResults] ADD [" + SafeFieldName + "] [numeric] (38,8) NULL";
                    break;
                default:
                    sSQL = "ALTER TABLE [OA_SalaryResults] ADD [" + SafeFieldName + "] [" + FiledType + "] NULL";
                    break;
            }

            // A failure here returns false before OA_ViewFields is touched, so the caller logs
            // MyORIS_Tools' error.
            if (!MyORIS_Tools.RunSQLCommand(sSQL, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog))
            { return false; }

            return AddViewFields(FieldName);
        }

        /// <summary>
        /// The steps run in this order: find the view key, check for an existing row, compute the
        /// next ID and SequenceNumber, insert the row, reload the view's fields, build the
        /// declaration, store it, and recreate the view.
        /// </summary>
        private bool AddViewFields(string FieldName)
        {
            // Doubling single quotes keeps the name inside the N'...' literals below, so O'Neil
            // becomes O''Neil.
            string SqlFieldName = FieldName.Replace("'", "''");
            //[OA_Views] and [OA_ViewFields]
            #region //ViewOA_SalaryResults
            string OA_ViewsID = MyORIS_Tools.GetValue("SELECT [OA_ViewsID] FROM [OA_Views] WHERE ViewName = 'ViewOA_SalaryResults'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);

            // If the view already lists this field, stop here with success. No second row is
            // inserted and the view is not rebuilt.
            if (MyORIS_Tools.GetValue("SELECT [Field] FROM [OA_ViewFields] WHERE Field = '" + SqlFieldName + "' AND OA_ViewsID = " + OA_ViewsID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null) != "")
            { return true; }

            //[OA_ViewFields]
            string ID = (MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT MAX(ID) FROM [OA_ViewFields]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null)) + 1).ToString();
            // The sequence number is taken across all views, not only this one, so the new field
            // sorts after every existing row.
            string SequenceNumber = (MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT MAX(SequenceNumber) FROM [OA_ViewFields]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null)) + 1).ToString();
            // The field name is written as both Description and Field, with a fixed GUID text,
            // IsAutoIncrement and Hide set to 'False', and ParentID and Level set to 0.
            if (!MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_ViewFields] (Description,Field,GUID,ID,IsAutoIncrement,OA_ViewsID,SequenceNumber,ParentID,Level,Hide)  VALUES (N'"+SqlFieldName+"',N'"+SqlFieldName+"','C706FDB3-4C09-4BF5-AC39-F22FBD165C48','" + ID + "','False','" + OA_ViewsID + "','" + SequenceNumber + "',0,0,'False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, null, null))
            { return false; }

            //[ViewDeclaration] on table [ViewOA_SalaryResults] to use on forms and archive all forms should be re-lunch after
            DataTable ViewFieldsDataTable = new DataTable();
            // The rows are read in SequenceNumber order, so that order becomes the column order of
            // the rebuilt view.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_ViewFields] WHERE OA_ViewsID = '" + OA_ViewsID + "' ORDER BY [SequenceNumber]", ViewFieldsDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
            // The declaration is built from every row of ViewFieldsDataTable, which now includes
            // the row just inserted.
            string SQL_SQLForView = "";

            // Only the connection for the current edition is passed, and the two overloads take
            // different arguments.
            if (isDBCompactEdition) { SQL_SQLForView = MyORIS_Tools.ConstructSQLForView("OA_SalaryResults", "OA_SalaryResultsID", ViewFieldsDataTable, DBCeConnection, null, ""); }
            else { SQL_SQLForView = MyORIS_Tools.ConstructSQLForView("OA_SalaryResults", "OA_SalaryResultsID", ViewFieldsDataTable, DBConnection, 0, null, ""); }

            // The stored declaration is itself a quoted literal, so its quotes are doubled before
            // it is written.
            if (!MyORIS_Tools.RunSQLCommand("UPDATE [OA_Views] SET [ViewDeclaration] = '" + SQL_SQLForView.Replace("'", "''") + "' WHERE OA_ViewsID = " + OA_ViewsID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog))
            { return false; }

            // SQL Server Compact has no views, so there only the stored declaration is kept. The
            // real view is rebuilt on the server edition only.
            if (!isDBCompactEdition)
            {
                // The old view is dropped first because CREATE VIEW fails when the name already
                // exists.
                MyORIS_Tools.RunSQLCommand("IF EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_NAME = 'ViewOA_SalaryResults') DROP VIEW [ViewOA_SalaryResults]", DBConnection, 0);
                // Newlines are removed from the declaration before it is sent.
                if (!MyORIS_Tools.RunSQLCommand("CREATE VIEW [ViewOA_SalaryResults] AS " + SQL_SQLForView.Replace("\n", ""), DBConnection, 0))
                { return false; }
            }


            #endregion
            return true;
        }
        #endregion

        #region Other buttons
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which asks for confirmation when the dirty tracker has
            // seen a change.
            this.Close();
        }
        #endregion

        #region Close and dispose
        private void FormSalaryResultFieldsUpdate_Load(object sender, EventArgs e)
        {
            // Form options are restored by form name here and saved back in FormClosing.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            // This shows errors logged while the constructor ran.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            // The tracker is created in Load, after Init has filled the controls in the
            // constructor, so those first values do not count as changes.
            _dirtyTracker = new VELVETRO.ClassFormDirtyTracker(this, "");
        }

        private void FormSalaryResultFieldsUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty)
            {
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text, false))
                { e.Cancel = true; return; }
            }
            // Options are saved only when the close goes ahead, because a cancel returns before
            // this line.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            // Clearing the flag means a later FormClosing on the same form does not ask again.
            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// KeyPreview is true, so the form sees these keys before its controls do. Enter calls
        /// buttonOK_Click with null arguments, which that method never reads, and both keys act
        /// only when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormSalaryResultFieldsUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            #region Esc button close
            if (e.KeyCode == Keys.Escape)
            { if (MyVELVETRO_Tools.DetectFocusOnFormControll(this)) { this.Close(); } }
            #endregion
            #region Enter button press
            if (e.KeyCode == Keys.Return)
            { if (MyVELVETRO_Tools.DetectFocusOnFormControll(this)) { buttonOK_Click(null, null); } }
            #endregion
        }
        #endregion

        private void textBoxDeclaration_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The three helper objects are disposed here, so no handler may use them after FormClosed.
        /// </summary>
        private void FormSalaryResultFieldsUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MySalaryResultFields.Dispose();

            // A full collection runs only when the database option is set to "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            { GC.Collect(); }
        }

        #region InitializeComponent
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// components holds toolTip1 and is disposed only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The type combo is a DropDownList, so only the five listed types can be chosen. The print
        /// sequence control keeps its default minimum of 0 and has a maximum of 2,000,000,000.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSalaryResultFieldsUpdate));
            this.textBoxDeclaration = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxFieldtype = new System.Windows.Forms.ComboBox();
            this.checkBoxPrint = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxPrintSequenceNumber = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPrintSequenceNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxDeclaration
            // 
            this.textBoxDeclaration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDeclaration.Location = new System.Drawing.Point(120, 36);
            this.textBoxDeclaration.Name = "textBoxDeclaration";
            this.textBoxDeclaration.Size = new System.Drawing.Size(365, 20);
            this.textBoxDeclaration.TabIndex = 2;
            this.textBoxDeclaration.TextChanged += new System.EventHandler(this.textBoxDeclaration_TextChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 39);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(111, 23);
            this.label3.TabIndex = 33;
            this.label3.Text = "Declaration";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(401, 123);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(300, 123);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(102, 27);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(120, 9);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(365, 20);
            this.textBoxName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 23);
            this.label1.TabIndex = 35;
            this.label1.Text = "Name";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(111, 23);
            this.label2.TabIndex = 39;
            this.label2.Text = "Type";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxFieldtype
            // 
            this.comboBoxFieldtype.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxFieldtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFieldtype.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxFieldtype.FormattingEnabled = true;
            this.comboBoxFieldtype.Items.AddRange(new object[] {
            "int",
            "bit",
            "nvarchar",
            "numeric",
            "datetime"});
            this.comboBoxFieldtype.Location = new System.Drawing.Point(120, 69);
            this.comboBoxFieldtype.Name = "comboBoxFieldtype";
            this.comboBoxFieldtype.Size = new System.Drawing.Size(365, 24);
            this.comboBoxFieldtype.TabIndex = 3;
            // 
            // checkBoxPrint
            // 
            this.checkBoxPrint.Location = new System.Drawing.Point(120, 99);
            this.checkBoxPrint.Name = "checkBoxPrint";
            this.checkBoxPrint.Size = new System.Drawing.Size(364, 23);
            this.checkBoxPrint.TabIndex = 4;
            this.checkBoxPrint.Text = "Print";
            this.checkBoxPrint.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 117);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(111, 36);
            this.label4.TabIndex = 41;
            this.label4.Text = "Print sequence number";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxPrintSequenceNumber
            // 
            this.textBoxPrintSequenceNumber.Location = new System.Drawing.Point(120, 125);
            this.textBoxPrintSequenceNumber.Maximum = new decimal(new int[] {
            2000000000,
            0,
            0,
            0});
            this.textBoxPrintSequenceNumber.Name = "textBoxPrintSequenceNumber";
            this.textBoxPrintSequenceNumber.Size = new System.Drawing.Size(67, 20);
            this.textBoxPrintSequenceNumber.TabIndex = 5;
            // 
            // FormSalaryResultFieldsUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(501, 156);
            this.Controls.Add(this.textBoxPrintSequenceNumber);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.checkBoxPrint);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxFieldtype);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxDeclaration);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(517, 194);
            this.Name = "FormSalaryResultFieldsUpdate";
            this.Text = "Salary result fields update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSalaryResultFieldsUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormSalaryResultFieldsUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormSalaryResultFieldsUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSalaryResultFieldsUpdate_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPrintSequenceNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox textBoxDeclaration;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxFieldtype;
        private System.Windows.Forms.CheckBox checkBoxPrint;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown textBoxPrintSequenceNumber;
        #endregion
    }
}
