using System;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceTools;
using OA_InterfaceOptions;
using GalmeBex;

namespace MelroRo
{
    /// <summary>
    /// The form is opened with an action code, a view key and a parent key; callers learn the
    /// outcome through GetFormViewUpdate, which FormClosing raises whether or not the user saved.
    /// </summary>
    public class FormViewUpdate : System.Windows.Forms.Form
    {
        public event GetFormViewUpdateEventHandler GetFormViewUpdate;

        /// <summary>
        /// Being protected virtual, it can be overridden by a derived form; the null test skips the
        /// call when no handler is attached.
        /// </summary>
        protected virtual void OnGetFormViewUpdate(GetFormViewUpdateEventArgs e)
        {
            if (GetFormViewUpdate != null)
            {
                GetFormViewUpdate(this, e); // Notice that we pass the this to the event
            }
        }

        /// <summary>
        /// Set only at the end of a completed save path in buttonOK_Click and handed to
        /// GetFormViewUpdate subscribers, so they can tell a save from a cancel.
        /// </summary>
        private bool OKClicked = false;
        /// <summary>
        /// Filled by TranslateForm at the end of the constructor; buttonOK_Click reads its BaseName
        /// when it reports a refused action.
        /// </summary>
        private System.Resources.ResourceManager LocRM; //Localization
        /// <summary>
        /// Key of the OA_Views row. It is built into every WHERE clause in Init and passed by ref
        /// to the save helper, which can replace it.
        /// </summary>
        private int _OA_ViewsID;
        /// <summary>
        /// 0 means a new view, and the title becomes "New view"; a value above 0 also focuses the
        /// grid in Load. The same number is cast to ActionTypeENUM for the permission check and
        /// passed to the read and save helpers.
        /// </summary>
        public int UpdateAction;
        public int ParentID;
        /// <summary>
        /// Two comma-separated column lists: slot 0 for the header table, slot 1 for the field
        /// table. fillColumnNamesForImport fills them once, and both import checks and export use
        /// them.
        /// </summary>
        private string[] ColumnNamesForImport = new string[2];
        /// <summary>
        /// Default file name for the field export and import dialogs, taken from the view name as
        /// loaded in Init; later renames of the view do not change it.
        /// </summary>
        private string ExportFileName = "";
        public string Description = "";
        public string ViewName = "";

        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Helper objects from the supporting libraries; FormViewUpdate_FormClosed disposes all
        /// three, so they must not be used after the form has closed.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private VELVETRO.ClassFormDirtyTracker _dirtyTracker;
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        private MelroRo_Tools MyMelroRo_Tools = new MelroRo_Tools();

        private SqlConnection DBConnection;
        private OA_InterfaceOptions.ORIS_Interface MyORIS_Interface;
        private SqlDataAdapter DBDataAdapter;
        /// <summary>
        /// Scratch holder for the SQL text of the parameterised lookups; each lookup overwrites it
        /// just before creating its SqlDataAdapter.
        /// </summary>
        private string DString = "";

        /// <summary>
        /// List of database tables. GetTableAndViewName reloads it on every drop-down, while the
        /// combo and insert handlers load it only when it is still empty and otherwise reuse it.
        /// </summary>
        private DataTable DBF_DataTable = new DataTable();
        private DataTable RelatedViews = new DataTable();
        private DataTable DBViewNames = new DataTable();
        private DataTable ViewRelated = new DataTable();
        /// <summary>
        /// Names of views already registered for the chosen table, which SetNewViewName searches to
        /// find an unused default name.
        /// </summary>
        private DataTable DBViewNamesForCombo = new DataTable();
        private DataTable DBViewNamesForRelations = new DataTable();
        private DataSet ViewDesc = new DataSet();
        /// <summary>
        /// Column list of whichever table FillColumnNames or the last Field or RelatedField
        /// drop-down asked for; each use reloads it, so its rows are valid only right after that
        /// load.
        /// </summary>
        private DataTable DBDataTable = new DataTable();
        /// <summary>
        /// The field tree itself. After CreateTableForFieldDescr it is the same instance as
        /// dataTreeGridView1.SourceDataTable and WorkingDataTable[1]; code that replaces it must
        /// repoint save slot 1 as well, as SaveInfo does.
        /// </summary>
        private DataTable FieldDescription = new DataTable();
        /// <summary>
        /// Column metadata for dataTreeGridView1 (names, captions, flags and editor type per
        /// column), built in CreateTableForFieldDescr.
        /// </summary>
        private DataTable FieldDescriptionFieldDescription = new DataTable();
        /// <summary>
        /// Column metadata for the relations grid, built in CreateTableForRelations.
        /// </summary>
        private DataTable FieldDescriptionRelation = new DataTable();

        /// <summary>
        /// Constraint rows of the selected table; DetectPrimaryKey reads them through COLUMN_NAME
        /// and CONSTRAINT_TYPE.
        /// </summary>
        private DataTable DBF_PK = new DataTable();
        /// <summary>
        /// Foreign-key rows (ColumnName, ReferenceTableName) for the table named in
        /// PrevTableNameForRelation; ReferTable reloads it only when that name changes.
        /// </summary>
        private DataTable DBF_References = new DataTable();
        private DataTable DBF_ReferencesForHilevelTables = new DataTable();
        /// <summary>
        /// Loaded at most once by FillTable_Dependences; once it has rows it is reused, even if the
        /// table name changes afterwards.
        /// </summary>
        private DataTable TableAllDependences = new System.Data.DataTable();

        /// <summary>
        /// Table name saved when the drop-down opens, so SetNewViewName can put it back if the
        /// combo text becomes empty.
        /// </summary>
        private string PrevTableNameForComboEmpty = "";
        /// <summary>
        /// Name of the table whose references are now in DBF_References; an empty value forces the
        /// next ReferTable call to reload them.
        /// </summary>
        private string PrevTableNameForRelation = "";
        private string CustomFieldNewValue = "";
        private string FinedWhat = "";
        /// <summary>
        /// Filter definition kept as XML; SQL_WHERESring is set together with it in Init,
        /// ListImportData and toolStripButtonAddFilterToView_Click.
        /// </summary>
        private string FilterXML = "";

        /// <summary>
        /// Shared by ConstrucrSQL and buttonOK_Click. A SqlConnection allows only one local
        /// transaction at a time, so ConstrucrSQL commits and nulls its own transaction before
        /// buttonOK_Click opens the save transaction on the same connection.
        /// </summary>
        private SqlTransaction oTrans;
        /// <summary>
        /// False until the end of the constructor, so the TextChanged raised when Init fills the
        /// table combo does not rebuild the field rows. SetNewViewName also clears it briefly while
        /// it restores the text.
        /// </summary>
        private bool formAlreadyAcivated;
        /// <summary>
        /// True when FillTableForFieldDescr found at least one top-level, non-custom field that is
        /// missing from the table; Load then makes saving possible.
        /// </summary>
        private bool NoField;

        /// <summary>
        /// Three descriptors (view, its fields, its relations) whose positions must match
        /// WorkingDataTable, because the read and save helpers take both arrays together.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// WHERE text that ConstrucrSQL appends to the generated view text when it is not empty.
        /// </summary>
        private string SQL_WHERESring = "";

        /// <summary>
        /// Order matters here. The arguments are stored before InitializeComponent and Init, the
        /// grids are bound only after Init has loaded FieldDescription and ViewRelated, and
        /// formAlreadyAcivated is set last, so loading does not count as a table change.
        /// </summary>
        public FormViewUpdate(int pUpdateAction, int pOA_ViewsID, int pParentID, DataBase pActiveDatabase, ORIS_Interface pORIS_Interface)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            UpdateAction = pUpdateAction;
            ParentID = pParentID;
            _OA_ViewsID = pOA_ViewsID;
            ActiveDatabase = pActiveDatabase;
            DBConnection = pActiveDatabase.DBConnection;
            MyORIS_Interface = pORIS_Interface;
            InitializeComponent();
            ShowInTaskbar = true;

            // When Init fails the form is closed; the remaining statements of the constructor
            // still run.
            if (!Init())
            {
                Close();
            }
            if (UpdateAction == 0)//if new view
            {
                this.Text = "New view";
            }

            CreateTableForFieldDescr();
            CreateTableForRelations();

            // Save and import start disabled and are enabled only for the create-tables licence or
            // programming mode; FormViewUpdate_Load can still enable Save when the view or a field
            // is missing.
            buttonOK.Enabled = false;
            toolStripButtonImport.Enabled = false;
            if (ActiveDatabase.LicenseCreateTablesAndViews == 1 || MyORIS_Tools.EnableProgramming)
            {
                buttonOK.Enabled = true;
                toolStripButtonImport.Enabled = true;
            }

            formAlreadyAcivated = true;

            // Translation runs last, after every text (including the "New view" title) has been
            // set, and returns the resource manager kept in LocRM.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reads the three rowsets for _OA_ViewsID, copies the header row into the controls and
        /// flags missing fields; it returns false only when the read fails.
        /// </summary>
        private bool Init()
        {
            // The relations tab is taken out of the tab control here, so tabPage3 and
            // dataTreeGridView3 are not shown, although the constructor still sets up that grid.
            tabControl1.TabPages.Remove(tabPage3);

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[3];
            WorkingDataTable = new DataTable[3];

            // Each descriptor names a table, its key column and a WHERE on the view key; slot 1
            // also orders field rows by SequenceNumber, so the tree loads in its saved order.
            MySaveDataToDatabase[0].TableName = "OA_Views";
            MySaveDataToDatabase[0].ID_FieldName = "OA_ViewsID";
            MySaveDataToDatabase[0].WHERE_String = " WHERE OA_ViewsID = " + _OA_ViewsID.ToString();

            MySaveDataToDatabase[1].TableName = "OA_ViewFields";
            MySaveDataToDatabase[1].WHERE_String = " WHERE OA_ViewsID = " + _OA_ViewsID.ToString();
            MySaveDataToDatabase[1].ID_FieldName = "OA_ViewFieldsID";
            MySaveDataToDatabase[1].ORDERBY_String = "[SequenceNumber]";

            MySaveDataToDatabase[2].TableName = "OA_ViewRelated";
            MySaveDataToDatabase[2].WHERE_String = " WHERE OA_ViewsID = " + _OA_ViewsID.ToString();
            MySaveDataToDatabase[2].ID_FieldName = "OA_ViewRelatedID";

            // After a successful read, WorkingDataTable holds the three tables in descriptor
            // order, and the lines below take them over by index.
            if(!MyORIS_Tools.ReadDataFromDatabase(UpdateAction, DBConnection, MySaveDataToDatabase, WorkingDataTable, null, 0))
            {
                return false;
            }

            DBViewNames = WorkingDataTable[0];
            FieldDescription = WorkingDataTable[1];
            ViewRelated = WorkingDataTable[2];

            // Row 0 of the header table must exist, because Rows[0] throws
            // IndexOutOfRangeException on an empty table. The combo is a DropDownList, so the name
            // is added to Items before Text is set. The TextChanged this raises is ignored,
            // because formAlreadyAcivated is still false.
            textBoxDescription.Text = DBViewNames.Rows[0]["Description"].ToString().Trim();
            textBoxDLL.Text = DBViewNames.Rows[0]["DLL"].ToString().Trim();
            textBoxTableName.Items.Add(DBViewNames.Rows[0]["TableName"].ToString().Trim());
            textBoxTableName.Text = DBViewNames.Rows[0]["TableName"].ToString().Trim();
            textBoxViewName.Text = DBViewNames.Rows[0]["ViewName"].ToString().Trim();

            SQLViewDeclaration.Text = DBViewNames.Rows[0]["ViewDeclaration"].ToString().Trim();
            FilterXML = DBViewNames.Rows[0]["Filter"].ToString().Trim();
            // ConstrucrSQL takes its WHERE text from the stored filter XML, not from the stored
            // declaration.
            SQL_WHERESring = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            ExportFileName = textBoxViewName.Text;

            // DBNull turns into an empty string and leaves the button unchecked; any other text
            // goes to bool.Parse, which accepts True or False in any letter case and throws on
            // anything else.
            if(DBViewNames.Rows[0]["AllowManualChange"].ToString() != "")
            {
                toolStripEnableSQLUpdate.Checked = bool.Parse(DBViewNames.Rows[0]["AllowManualChange"].ToString());
            }

            FillTableForFieldDescr();

            return true;
        }

        /// <summary>
        /// Flags with NoField each top-level (ParentID 0), non-custom row whose Field is not a
        /// column of the selected table, and sets the form-level NoField when it finds one. Child
        /// rows are skipped, because their fields belong to related tables. Example: with table
        /// columns Id and Name, a top-level row with Field Code gets NoField true and later a red
        /// Field cell.
        /// </summary>
        private void FillTableForFieldDescr()
        {
            NoField = false;
            DataTable DTAllFields = MyMelroRo_Tools.DBTableColumnNames(textBoxTableName.Text, ActiveDatabase.DBConnection);

            // The flag column is added only once, so repeated calls, such as the one after an
            // import, reuse it.
            if (!MyORIS_Tools.CheckColumnExistanceInDataTable(FieldDescription, "NoField"))
            {
                FieldDescription.Columns.Add("NoField", typeof(System.Boolean));
            }

            foreach (DataRow Row1 in FieldDescription.Rows)
            {
                // Each row is reset first, so a field that was missing before and now exists loses
                // its mark.
                Row1["NoField"] = false;

                if (MyORIS_Tools.GetIntValue(Row1["ParentID"].ToString()) == 0 && !MyORIS_Tools.GetBooleanValue(Row1["IsCustom"].ToString()))
                {
                    if (MyORIS_Tools.FindInDataTable(DTAllFields, "COLUMN_NAME", Row1["Field"].ToString(), 0, false) == -1)
                    {
                        Row1["NoField"] = true;
                        NoField = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the text after the first WHERE found in any letter case, or empty text. The
        /// match must start after position 0, and it can also hit WHERE inside a longer word.
        /// Example: "SELECT A FROM T where A&gt;1" gives " A&gt;1", leading space included.
        /// </summary>
        private string getFilterFromViewDescription(string ViewDescr)
        {
            int ind = ViewDescr.ToUpper().IndexOf("WHERE");
            if (ind > 0)
            {
                return ViewDescr.Substring(ind + 5);
            }
            return "";
        }

        /// <summary>
        /// Checks description, table name and view name in that order and stops at the first blank
        /// one (spaces alone count as blank), flagging it through AlarmIsReaqired. BeforeInsert
        /// also calls it, so rows cannot be added before the header is filled.
        /// </summary>
        private bool CheckFields()
        {
            if (textBoxDescription.Text.Trim() == "")
            {
                MyVELVETRO_Tools.AlarmIsReaqired(textBoxDescription, true);
                return false;
            }

            if (textBoxTableName.Text.Trim() == "")
            {
                MyVELVETRO_Tools.AlarmIsReaqired(textBoxTableName, true);
                return false;
            }

            if (textBoxViewName.Text.Trim() == "")
            {
                MyVELVETRO_Tools.AlarmIsReaqired(textBoxViewName, true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The save path: a permission check, the required fields, and then, only when something
        /// changed, SQL regeneration and one transaction that writes the metadata rows, drops the
        /// old view and creates the new one. FormViewUpdate_KeyDown also calls it on Enter, with
        /// null arguments.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            if (!ActiveDatabase.IsActionEnable((GalmeBex.ActionTypeENUM)UpdateAction, "", "OA_Views", null))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                return;
            }
                    
            if (!CheckFields())
            {
                return;
            }

            // When nothing is dirty nothing is written, yet the form still closes with
            // DialogResult.OK.
            if (_dirtyTracker.IsDirty)
            {
                Cursor.Current = Cursors.WaitCursor;

                // In manual SQL mode the typed declaration is used as it stands. Otherwise it is
                // regenerated from the field rows, and a refusal (duplicate descriptions or a
                // declined warning) stops the save before anything is written.
                if (!toolStripEnableSQLUpdate.Checked)
                {
                    if (!construvtSQL())
                    {
                        return;
                    }
                }

                // The transaction starts only after construvtSQL, because that call opens and
                // commits its own transaction on this connection and only one can be active at a
                // time.
                oTrans = DBConnection.BeginTransaction();
                // SaveInfo copies the header controls into row 0 and repoints WorkingDataTable[1]
                // before the helper reads the tables.
                SaveInfo();
                // _OA_ViewsID goes by ref, so after this call it holds whatever key the helper
                // hands back.
                if (!MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction, ref _OA_ViewsID, ParentID, "", DBConnection, oTrans, 0, MySaveDataToDatabase, WorkingDataTable, false, ActiveDatabase.OA_UsersID, this.GetType().Name))
                {
                    oTrans.Rollback();
                    tabControl1.SelectedIndex = 0;
                    Cursor.Current = Cursors.Default;
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "DBUpdateAction", "", 0);
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                    return;
                }

                // The view name is quoted two ways: single quotes are doubled inside the string
                // literal, and closing brackets are doubled inside the bracketed identifier, so a
                // name A]B becomes [A]]B]. Dropping first lets CREATE VIEW succeed when the view
                // already exists.
                if (!MyORIS_Tools.RunSQLCommand("IF EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_NAME = '" + textBoxViewName.Text.Trim().Replace("'", "''") + "') DROP VIEW [" + textBoxViewName.Text.Trim().Replace("]", "]]") + "]", DBConnection, 0, false, oTrans, 0, "", "", 0, false))
                {
                    oTrans.Rollback();
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "DBUpdateAction", "", 0);
                    tabControl1.SelectedIndex = 0;
                    Cursor.Current = Cursors.Default;
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                    return;
                }

                // Line breaks in the declaration become spaces before it is placed after AS. A
                // rollback here also undoes the metadata rows written above.
                if (!MyORIS_Tools.RunSQLCommand("CREATE VIEW [" + textBoxViewName.Text.Trim().Replace("]", "]]") + "] AS " + SQLViewDeclaration.Text.Replace("\n", " "), DBConnection, 0, false, oTrans, 0, "", "", 0, false))
                {
                    oTrans.Rollback();
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "DBUpdateAction", "", 0);
                    tabControl1.SelectedIndex = 0;
                    Cursor.Current = Cursors.Default;
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                    return;
                }

                oTrans.Commit();
            }

            // Clearing the dirty flag before Close keeps FormViewUpdate_FormClosing from asking
            // for confirmation, and OKClicked tells subscribers that the save path finished.
            OKClicked = true;
            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;

            Close();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Copies the header controls into the single OA_Views row; it also runs before export, so
        /// the exported header matches the screen.
        /// </summary>
        private void SaveInfo()
        {
            DBViewNames.Rows[0]["ParentID"] = ParentID;
            DBViewNames.Rows[0]["Description"] = textBoxDescription.Text;
            DBViewNames.Rows[0]["DLL"] = textBoxDLL.Text;
            DBViewNames.Rows[0]["TableName"] = textBoxTableName.Text;
            DBViewNames.Rows[0]["ViewName"] = textBoxViewName.Text;
            DBViewNames.Rows[0]["ViewDeclaration"] = SQLViewDeclaration.Text;
            DBViewNames.Rows[0]["AllowManualChange"] = toolStripEnableSQLUpdate.Checked;

            // The filter XML is stored only when it yields a non-empty WHERE; otherwise the column
            // is set to DBNull.
            if(MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML) != "")
            {
                DBViewNames.Rows[0]["Filter"] = FilterXML;
            }
            else
            {
                DBViewNames.Rows[0]["Filter"] = System.DBNull.Value;
            }

            // FieldDescription can be a different instance from the one Init put in slot 1,
            // because CreateTableForFieldDescr swaps in the grid's table, so the slot is refreshed
            // here.
            WorkingDataTable[1] = FieldDescription;
        }

        private bool SaveViewInfo()
        {
            return true;
        }

        private bool SaveViewDescripion()
        {
            return true;
        }

        private bool SaveRelatedTables()
        {
            return true;
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs on every close, whether from Cancel, Escape or Save. With unsaved changes the user
        /// is asked first; refusing sets e.Cancel and skips the rest, so grid styles and form
        /// options are saved and GetFormViewUpdate is raised only when the close goes ahead.
        /// </summary>
        private void FormViewUpdate_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty)
			{
                if(!MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text, false))
				{
					e.Cancel = true;
					return;
				}
			}

            dataTreeGridView1.SaveGridStyle();
            dataTreeGridView3.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            // Subscribers receive the current view name and whether the save path finished.
            OnGetFormViewUpdate(new GetFormViewUpdateEventArgs(textBoxViewName.Text, OKClicked));
            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// Runs after the constructor. It restores the saved form layout, shows errors left from
        /// loading and sets up the SQL editor, then creates the dirty tracker last, so values
        /// loaded so far do not count as changes. _dirtyTracker is null before this point, so every
        /// handler that reads it depends on Load having run.
        /// </summary>
        private void FormViewUpdate_Load(object sender, System.EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            EnableSQLEnable();
            ColoringSQL_String();

            // For an existing view, the Description cell of the first row becomes current.
            if (UpdateAction > 0)
            { 
                setInDatatreeGridView();
            }

            _dirtyTracker = new VELVETRO.ClassFormDirtyTracker(this, "");
            this.ActiveControl = textBoxDescription;

            // A view missing from the database, or a field missing from the table, marks the form
            // dirty and enables Save even without the licence the constructor checks, so the user
            // can recreate the view.
            if(!CheckViewExistance() || NoField)
            {
                buttonOK.Enabled = true;
                _dirtyTracker.IsDirty = true;
            }
        }

        /// <summary>
        /// Asks INFORMATION_SCHEMA.VIEWS for the name and compares the answer with the trimmed text
        /// using case-sensitive string equality. Only an exact match returns true; any other
        /// answer, including a name that differs only in letter case, returns false.
        /// </summary>
        private bool CheckViewExistance()
        {
            if (MyORIS_Tools.GetValue("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_NAME = '" + textBoxViewName.Text.Trim().Replace("'", "''") +"'", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans) == textBoxViewName.Text.Trim())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Focuses dataTreeGridView1 and makes row 0 current in the Description column, using that
        /// column's ordinal in FieldDescription as the grid column index.
        /// </summary>
        private void setInDatatreeGridView()
        {
            dataTreeGridView1.Focus();
            dataTreeGridView1.SetCurrentCell(FieldDescription.Columns["Description"].Ordinal, 0);
            dataTreeGridView1.treeGridView1.Select();
        }

        /// <summary>
        /// KeyPreview is true, so this form sees keys before its child controls. Escape closes the
        /// form, which goes through FormClosing, and Enter runs the full save path. Both act only
        /// when DetectFocusOnFormControll returns true for this form.
        /// </summary>
        private void FormViewUpdate_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            if (e.KeyCode == Keys.Enter && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Refreshes the table list each time the combo opens; the current name is saved first
        /// because refilling the list can empty the combo text.
        /// </summary>
        private void textBoxTableName_DropDown(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            PrevTableNameForComboEmpty = textBoxTableName.Text;

            GetTableAndViewName();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reloads DBF_DataTable and refills the combo from column index 2 of each row. Clearing
        /// the items of a DropDownList combo can empty its text and raise TextChanged;
        /// SetNewViewName then restores the name saved by the caller.
        /// </summary>
        private void GetTableAndViewName()
        {
            DBF_DataTable = MyMelroRo_Tools.DBTableNames(DBConnection);

            textBoxTableName.Items.Clear();
            for (int i = 0; i < DBF_DataTable.Rows.Count; i++)
            {
                textBoxTableName.Items.Add(DBF_DataTable.Rows[i][2].ToString());
            }
        }

        /// <summary>
        /// Describes every editable column of the field grid and binds FieldDescription to
        /// dataTreeGridView1. Each row gives the column name twice, its caption, three empty texts,
        /// five flags and an editor type. The ComboBox columns get their lists from
        /// dataTreeGridView1_ComboBoxButtonClick, and -1 is passed where no editor type is set.
        /// </summary>
        private void CreateTableForFieldDescr()
        {
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref FieldDescriptionFieldDescription);

            FieldDescriptionFieldDescription.Rows.Add(new object[] { "ID", "ID", "ID", "", "", "", false, true, false, false, false, ColumnEditTypeENUM.TextBoxButton });
            FieldDescriptionFieldDescription.Rows.Add(new object[] { "Field", "Field", "Field", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.ComboBox });
            FieldDescriptionFieldDescription.Rows.Add(new object[] { "RelatedField", "RelatedField", "Related field", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.ComboBox });
            FieldDescriptionFieldDescription.Rows.Add(new object[] { "RelatedTable", "RelatedTable", "Related table", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.ComboBox });
            FieldDescriptionFieldDescription.Rows.Add(new object[] { "RelatedView", "RelatedView", "Related view", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.ComboBox });
            FieldDescriptionFieldDescription.Rows.Add(new object[] { "FieldUpdateType", "FieldUpdateType", "Edit type", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.ComboBox });
            FieldDescriptionFieldDescription.Rows.Add(new object[] { "ShowCheckBox", "ShowCheckBox", "Show check box", "", "", "", false, false, false, false, false, -1 });
            FieldDescriptionFieldDescription.Rows.Add(new object[] { "IsAutoIncrement", "IsAutoIncrement", "Is auto increment", "", "", "", false, false, false, false, false, -1 });
            FieldDescriptionFieldDescription.Rows.Add(new object[] { "FieldWithImage", "FieldWithImage", "Field with image", "", "", "", false, false, false, false, false, -1 });
            FieldDescriptionFieldDescription.Rows.Add(new object[] { "IsPicture", "IsPicture", "Is picture", "", "", "", false, false, false, false, false, -1 });
            FieldDescriptionFieldDescription.Rows.Add(new object[] { "IsAttachedDocument", "IsAttachedDocument", "Is attached document", "", "", "", false, false, false, false, false, -1 });
            FieldDescriptionFieldDescription.Rows.Add(new object[] { "Hide", "Hide", "Hide", "", "", "", false, false, false, false, false, -1 });
            FieldDescriptionFieldDescription.Rows.Add(new object[] { "RelationCriteria", "RelationCriteria", "Relation criteria", "", "", "", false, false, false, false, false, -1 });
            FieldDescriptionFieldDescription.Rows.Add(new object[] { "IsCustom", "IsCustom", "Is custom", "", "", "", false, false, false, false, false, -1 });
            FieldDescriptionFieldDescription.Rows.Add(new object[] { "SequenceNumber", "SequenceNumber", "Sequence number", "", "", "", false, false, false, false, false, -1 });

            // Default layout used until a saved style replaces it. Row headers are hidden, the
            // description, field, relation and flag columns are visible with fixed widths, and the
            // key, ID, ParentID, SequenceNumber, GUID, Caption and IsCustom columns are hidden.
            dataTreeGridView1.DefaultGriStyle = @"<?xml version=""1.0"" encoding=""utf-8""?><Style><GridStyle><RowHeader Visible=""False"" ShowRowHeadeNumber=""False"" Width=""41"" BorderStyle=""Raised"" /><ColumnHeader HeadersVisible=""True"" Alignment=""MiddleLeft"" Height=""55"" BorderStyle=""Raised"" /></GridStyle><ColumnStyle><AutoSizeColumnsMode AutoSizeColumnsMode=""None"" /><Column Name=""Description"" Visible=""True"" DisplayIndex=""0"" Width=""200""></Column><Column Name=""Field"" Visible=""True"" DisplayIndex=""1"" Width=""100""></Column><Column Name=""RelatedTable"" Visible=""True"" DisplayIndex=""2"" Width=""100""></Column><Column Name=""RelatedField"" Visible=""True"" DisplayIndex=""3"" Width=""100""></Column><Column Name=""RelatedView"" Visible=""True"" DisplayIndex=""4"" Width=""100""></Column><Column Name=""FieldUpdateType"" Visible=""True"" DisplayIndex=""5"" Width=""100""></Column><Column Name=""ShowCheckBox"" Visible=""True"" DisplayIndex=""6"" Width=""40""></Column><Column Name=""IsAutoIncrement"" Visible=""True"" DisplayIndex=""7"" Width=""40""></Column><Column Name=""FieldWithImage"" Visible=""True"" DisplayIndex=""8"" Width=""40""></Column><Column Name=""IsPicture"" Visible=""True"" DisplayIndex=""9"" Width=""40""></Column><Column Name=""IsAttachedDocument"" Visible=""True"" DisplayIndex=""10"" Width=""40""></Column><Column Name=""Hide"" Visible=""True"" DisplayIndex=""11"" Width=""40""></Column><Column Name=""RelationCriteria"" Visible=""True"" DisplayIndex=""12"" Width=""200""></Column><Column Name=""IsCustom"" Visible=""False"" DisplayIndex=""12"" Width=""40""></Column><Column Name=""OA_ViewsID"" Visible=""False"" DisplayIndex=""13"" Width=""100""></Column><Column Name=""OA_ViewFieldsID"" Visible=""False"" DisplayIndex=""14"" Width=""100""></Column><Column Name=""ID"" Visible=""False"" DisplayIndex=""15"" Width=""100""></Column><Column Name=""ParentID"" Visible=""False"" DisplayIndex=""16"" Width=""100""></Column><Column Name=""SequenceNumber"" Visible=""False"" DisplayIndex=""17"" Width=""100""></Column><Column Name=""GUID"" Visible=""False"" DisplayIndex=""17"" Width=""150""></Column><Column Name=""Caption"" Visible=""False"" DisplayIndex=""18"" Width=""150""></Column></ColumnStyle></Style>";

            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableInsertChild = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = false;
            dataTreeGridView1.exportCheckBoxExportSelectedRecordsIsVisible = false;
            dataTreeGridView1.ExportCheckBoxExportVisibleColumnsIsVisible = false;
            dataTreeGridView1.ExportCheckBoxExportVisibleColumnsValue = false;
            dataTreeGridView1.exportType = ExportTypeENUM.ExportTypeToXML;
            dataTreeGridView1.ImportType = ExportTypeENUM.ExportTypeToXML;
            dataTreeGridView1.AfterUpdateMoveCursorOnNextRow = false;
            // The grid hands back its own table as SourceDataTable, so FieldDescription and save
            // slot 1 are repointed to it; edits in the grid and the rows that get saved then share
            // one instance.
            dataTreeGridView1.SetDataSourse(FieldDescription, ActiveDatabase, FieldDescriptionFieldDescription, "", this.Name + "/FieldDescriptions", MyORIS_Interface, "", "", null, null, null, "");
            FieldDescription = dataTreeGridView1.SourceDataTable;
            WorkingDataTable[1] = dataTreeGridView1.SourceDataTable;
        }

        /// <summary>
        /// Sets up the relations grid on ViewRelated, the table held in save slot 2, with drop-down
        /// editors for related field and view that dataTreeGridView3_ComboBoxButtonClick fills.
        /// </summary>
        private void CreateTableForRelations()
        {
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref FieldDescriptionRelation);

            FieldDescriptionRelation.Rows.Add(new object[] { "OA_ViewRelatedID", "OA_ViewRelatedID", "OA_ViewRelatedID", "", "", "", false, true, false, false, ColumnEditTypeENUM.TextBoxButton });
            FieldDescriptionRelation.Rows.Add(new object[] { "OA_ViewsID", "OA_ViewsID", "OA_ViewsID", "", "", "", false, false, false, false, ColumnEditTypeENUM.TextBoxButton });
            FieldDescriptionRelation.Rows.Add(new object[] { "RelatedField", "RelatedField", "Related field", "", "", "", false, false, false, false, ColumnEditTypeENUM.ComboBox });
            FieldDescriptionRelation.Rows.Add(new object[] { "RelatedView", "RelatedView", "Related view", "", "", "", false, false, false, false, ColumnEditTypeENUM.ComboBox });
            FieldDescriptionRelation.Rows.Add(new object[] { "GUID", "GUID", "GUID", "", "", "", false, false, false, false, ColumnEditTypeENUM.CheckBox });

            dataTreeGridView3.EnableInsert = true;
            dataTreeGridView3.EnableUpdate = true;
            dataTreeGridView3.EnableDelete = true;
            dataTreeGridView3.SetDataSourse(ViewRelated, ActiveDatabase, FieldDescriptionRelation, "", this.Name + "/Relation", MyORIS_Interface, "", "", null, null, null, "");
        }

        /// <summary>
        /// Choosing another table rebuilds all field rows from that table's columns and drops the
        /// previous field list. During construction formAlreadyAcivated makes this a no-op.
        /// </summary>
        private void textBoxTableName_TextChanged(object sender, EventArgs e)
        {
            if (!formAlreadyAcivated)
            {
                return;
            }

            if (SetNewViewName())
            {
                FillColumnNames();
                setInDatatreeGridView();
                tabControl1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// For an empty table name it restores the previous name and returns false. Otherwise it
        /// picks a view name not yet used for this table, writes it into view name and description
        /// only where they are blank, and returns true.
        /// </summary>
        private bool SetNewViewName() //when table was new, if view name doesn't exist overwrite information
        {
            Cursor.Current = Cursors.WaitCursor;

            if(textBoxTableName.Text == "")
            {
                // The flag is cleared while the text is restored, so the TextChanged this raises
                // returns at once instead of running this method again.
                formAlreadyAcivated = false;
                textBoxTableName.Text = PrevTableNameForComboEmpty;
                formAlreadyAcivated = true;
                return false;
            }

            // Fill appends to rows already present, so the previous result is cleared first.
            if (DBViewNamesForCombo != null)
            {
                if (DBViewNamesForCombo.Rows.Count > 0)
                {
                    DBViewNamesForCombo.Clear();
                }
            }           

            DString = "SELECT [ViewName] FROM OA_Views WHERE [TableName]=@TableName";
            DBDataAdapter = new SqlDataAdapter(DString, DBConnection);
            DBDataAdapter.SelectCommand.Parameters.AddWithValue("@TableName", textBoxTableName.Text);
            DBDataAdapter.Fill(DBViewNamesForCombo);

            // Candidate names are View plus the table name, then the same with 1, 2 and so on
            // added. Example: for table Orders with ViewOrders and ViewOrders1 registered,
            // ViewOrders is taken, ViewOrders1 is taken (k becomes 2), and ViewOrders2 is free and
            // chosen.
            int k = 1;
            String strTmp;
            bool NotFinded = true;

            strTmp = "View" + textBoxTableName.Text.Trim();

            while (NotFinded)
            {
                int index = MyORIS_Tools.FindInDataTable(DBViewNamesForCombo, "ViewName", strTmp, 0, false);
                if (index != -1) 
                {
                    strTmp = "View" + textBoxTableName.Text.Trim() + Convert.ToString(k);
                    k++;
                }
                else 
                {
                    NotFinded = false;
                }
            }

            // Existing texts are kept, so changing the table of an existing view does not rename
            // it.
            if (textBoxViewName.Text == "")
            {
                textBoxViewName.Text = strTmp;
            }
            if (textBoxDescription.Text == "")
            {
                textBoxDescription.Text = strTmp;
            }

            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Replaces all field rows with one top-level row per column of the selected table.
        /// Example: a primary key OrderID and a bit column Paid give ID 1, SequenceNumber 0 with
        /// IsAutoIncrement true, and ID 2, SequenceNumber 1 with ShowCheckBox true; both get the
        /// column name as Description and Field, ParentID 0, this view's key and a new GUID.
        /// </summary>
        private void FillColumnNames()
        {
            Cursor.Current = Cursors.WaitCursor;

            // Emptying the cached name forces ReferTable to load the references of the new table
            // for the first row.
            PrevTableNameForRelation = "";

            // Rows are removed and the change accepted before refilling, so loop index i is also
            // the new row's position, which ReferTable(i) relies on.
            FieldDescription.Clear();
            FieldDescription.AcceptChanges();

            try
            {
                // Any exception from the metadata calls or from filling rows is caught below and
                // ignored; rows added before it stay in place.
                DBDataTable.Clear();
                DBF_PK.Clear();
                DBF_References.Clear();

                DBDataTable = MyMelroRo_Tools.DBTableColumnNames(textBoxTableName.Text, DBConnection);
                DBF_PK = MyMelroRo_Tools.DBTablePK(textBoxTableName.Text, DBConnection);
                DBF_References = MyMelroRo_Tools.DBTableReferences(textBoxTableName.Text, DBConnection);

                string strColumn, strType;
                bool PK;
                for (int i = 0; i < DBDataTable.Rows.Count; i++)
                {
                    PK = false;
                    strType = DBDataTable.Rows[i]["DATA_TYPE"].ToString();
                    strColumn = DBDataTable.Rows[i]["COLUMN_NAME"].ToString();

                    if (DetectPrimaryKey(strColumn)) 
                        PK = true;
                    else 
                        PK = false;

                    DataRow NewRow = FieldDescription.NewRow();

                    NewRow["Description"] = strColumn;
                    NewRow["Field"] = strColumn;
                    // ID counts from 1, SequenceNumber from 0.
                    NewRow["ID"] = int.Parse((i + 1).ToString());
                    NewRow["ParentID"] = 0;
                    NewRow["SequenceNumber"] = int.Parse(i.ToString());
                    NewRow["IsAutoIncrement"] = PK;
                    NewRow["OA_ViewsID"] = _OA_ViewsID;
                    NewRow["GUID"] = Guid.NewGuid();

                    if (strType == "bit")
                    {
                        NewRow["ShowCheckBox"] = true;
                    }

                    FieldDescription.Rows.Add(NewRow);
                    // Sets RelatedTable when the column is a foreign key.
                    ReferTable(i);
                }
            }
            catch
            {
            }

            dataTreeGridView1.Focus();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Fills RelatedTable of one row from the foreign keys of the table its Field belongs to:
        /// the selected table for top-level rows, or the parent row's RelatedTable for child rows.
        /// References are reloaded only when that table differs from PrevTableNameForRelation. If
        /// the parent is not found, the last loaded references are used; if the field references
        /// nothing, RelatedTable stays as it was.
        /// </summary>
        private void ReferTable(int RowInt) //if it is external table determine original name
        {
            int index = 0;
            // ParentID must hold a number; int.Parse throws on an empty or DBNull value.
            int PrentID = int.Parse(FieldDescription.Rows[RowInt]["ParentID"].ToString());

            if (PrentID == 0)
            {
                if (PrevTableNameForRelation != textBoxTableName.Text)
                {
                    DBF_References = MyMelroRo_Tools.DBTableReferences(textBoxTableName.Text, DBConnection);
                }
                PrevTableNameForRelation = textBoxTableName.Text;
            }
            else
            { 
                index = MyORIS_Tools.FindInDataTable(FieldDescription, "ID", PrentID.ToString(), 0, false);
                if (index > -1)
                {
                    string originalTableName = FieldDescription.Rows[index]["RelatedTable"].ToString();
                    if (PrevTableNameForRelation != originalTableName)
                    {
                        DBF_References = MyMelroRo_Tools.DBTableReferences(originalTableName, DBConnection);
                    }
                    PrevTableNameForRelation = originalTableName;
                }
            }

            index = MyORIS_Tools.FindInDataTable(DBF_References, "ColumnName", FieldDescription.Rows[RowInt]["Field"].ToString(), 0, false);
            if(index > -1)
            { 
                FieldDescription.Rows[RowInt]["RelatedTable"] = DBF_References.Rows[index]["ReferenceTableName"].ToString();
            }
        }

        /// <summary>
        /// Looks up one constraint row for the column and returns true only when that row's
        /// CONSTRAINT_TYPE is PRIMARY KEY. A column with no constraint row, or whose found row has
        /// another constraint type, gives false.
        /// </summary>
        private bool DetectPrimaryKey(string COLUMN_NAME) //it is used to locate the mark identifying is it primary key
        {
            int index = MyORIS_Tools.FindInDataTable(DBF_PK, "COLUMN_NAME", COLUMN_NAME, 0, false);
            if (index > -1)
            {
                if (DBF_PK.Rows[index]["CONSTRAINT_TYPE"].ToString() == "PRIMARY KEY") 
                    return true;
                else 
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Fills the drop-down of the cell being edited on demand, after emptying it. Field offers
        /// the selected table's columns for top-level rows, or the parent's related table columns
        /// for children, plus &lt;Custom...&gt;. RelatedTable offers every table plus &lt;None&gt;,
        /// RelatedField the related table's columns, RelatedView the registered views of that table
        /// plus &lt;None&gt;, and FieldUpdateType the editor type names. Other columns get an empty
        /// list.
        /// </summary>
        private void dataTreeGridView1_ComboBoxButtonClick(object sender, ComboBoxButtonEventArgs e)
        {
            e.CellComboBox.Items.Clear();

            switch (e.ColumnName)
            {
                case "Field":
                    DBDataTable.Clear();
                    // ParentID is read with int.Parse, so an empty value throws here.
                    if (int.Parse(FieldDescription.Rows[e.RowIndex]["ParentID"].ToString()) == 0) //fields of source table(1st)
                    {
                        DBDataTable = MyMelroRo_Tools.DBTableColumnNames(textBoxTableName.Text, DBConnection);

                        Fill_Field_Combobox(e.CellComboBox, true);
                    }
                    else //if it is not source table(1st)
                    {
                        int index = MyORIS_Tools.FindInDataTable(FieldDescription, "ID", FieldDescription.Rows[e.RowIndex]["ParentID"].ToString(), 0, false);
                        if (index > -1)
                        {
                            string tableName = FieldDescription.Rows[index]["RelatedTable"].ToString();

                            DBDataTable = MyMelroRo_Tools.DBTableColumnNames(tableName, DBConnection); 
                            Fill_Field_Combobox(e.CellComboBox, true);
                        }
                    }
                    break;

                case "RelatedTable":
                    // The table list is loaded only when it is empty and is reused after that.
                    if (DBF_DataTable.Rows.Count == 0)
                    {
                        DBF_DataTable = MyMelroRo_Tools.DBTableNames(DBConnection); 
                    }

                    for (int i = 0; i < DBF_DataTable.Rows.Count; i++)
                    {
                        e.CellComboBox.Items.Add(DBF_DataTable.Rows[i][2].ToString());
                    }

                    // <None> is a marker that AfterUpdate and BeforeStartUpdate turn into an empty
                    // value.
                    e.CellComboBox.Items.Add("<None>");
                    break;

                case "RelatedField":
                    // Only DBNull is filtered out; an empty related table name still reaches
                    // DBTableColumnNames.
                    if (!System.DBNull.Value.Equals(FieldDescription.Rows[e.RowIndex]["RelatedTable"]))
                    {
                        DBDataTable.Clear();

                        DBDataTable = MyMelroRo_Tools.DBTableColumnNames(FieldDescription.Rows[e.RowIndex]["RelatedTable"].ToString(), DBConnection);
                        Fill_Field_Combobox(e.CellComboBox, false);
                    }
                    break;

                case "RelatedView":
                    if (FieldDescription.Rows[e.RowIndex]["RelatedTable"].ToString() != "")
                    {
                        RelatedViews.Clear();

                        // Views with a blank name are left out.
                        DString = "SELECT [ViewName] FROM [OA_Views] WHERE [TableName]=@TableName AND ISNULL([ViewName],'') <> '' ";
                        DBDataAdapter = new SqlDataAdapter(DString, DBConnection);
                        DBDataAdapter.SelectCommand.Parameters.AddWithValue("@TableName", FieldDescription.Rows[e.RowIndex]["RelatedTable"].ToString());
                        DBDataAdapter.Fill(RelatedViews);

                        for (int i = 0; i < RelatedViews.Rows.Count; i++)
                        {
                            e.CellComboBox.Items.Add(RelatedViews.Rows[i][0].ToString());
                        }

                        e.CellComboBox.Items.Add("<None>");
                    }
                    break;

                // Names are shown here, but BeforeStartUpdate stores the enum's integer value.
                case "FieldUpdateType":
                    string[] Names = Enum.GetNames(typeof(ColumnEditTypeENUM));

                    foreach (string N in Names)
                    {
                        e.CellComboBox.Items.Add(N);
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds every column of DBDataTable in name order (Select with an empty filter returns all
        /// rows sorted by COLUMN_NAME), then &lt;Custom...&gt; when asked. BeforeStartUpdate treats
        /// that item as a request for the custom field dialog.
        /// </summary>
        private void Fill_Field_Combobox(ComboBox pComboBox, bool AddCustomItem)
        {
            DataRow[] DR = DBDataTable.Select("", "COLUMN_NAME");

            for (int i = 0; i < DR.Length; i++)
            {
                pComboBox.Items.Add(DR[i]["COLUMN_NAME"].ToString());
            }

            if (AddCustomItem)
            {
                pComboBox.Items.Add("<Custom...>");
            }
        }

        /// <summary>
        /// Fix-ups after a cell edit, chosen by column. Several cases end with AcceptChanges, which
        /// commits the row and returns its state to Unchanged.
        /// </summary>
        private void dataTreeGridView1_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            string ss;

            switch (e.ColumnName)
            {
                case "Description":
                    FieldDescription.Rows[e.RowIndex]["Description"] = FieldDescription.Rows[e.RowIndex]["Description"].ToString().Trim();
                    break;

                case "Field":
                    // Re-derives RelatedTable from foreign keys for the new field, then tries a
                    // match by name.
                    ReferTable(e.RowIndex);

                    if (FieldDescription.Rows[e.RowIndex]["Description"].ToString() == "")
                    {
                        FieldDescription.Rows[e.RowIndex]["Description"] = FieldDescription.Rows[e.RowIndex]["Field"];
                    }

                    if (DBF_DataTable.Rows.Count == 0)
                    {
                        DBF_DataTable = MyMelroRo_Tools.DBTableNames(DBConnection);
                    }

                    // Every capital ID substring is removed and what is left is tried as a table
                    // name, so CustomerID gives Customer. An ID in the middle of a name is removed
                    // too, so IDCardID gives Card.
                    ss = FieldDescription.Rows[e.RowIndex]["Field"].ToString().Replace("ID", "");

                    if (MyORIS_Tools.FindInDataTable(DBF_DataTable, "TABLE_NAME", ss, 0, false) != -1)
                    {
                        FieldDescription.Rows[e.RowIndex]["RelatedTable"] = ss;
                    }

                    FieldDescription.AcceptChanges();

                    break;

                case "RelatedField":
                    // For a real related field with no view chosen yet, the first registered view
                    // of the related table that has a non-blank name is filled in.
                    if(FieldDescription.Rows[e.RowIndex]["RelatedField"].ToString() != "<None>" && FieldDescription.Rows[e.RowIndex]["RelatedField"].ToString() != "")
                    {
                        if(FieldDescription.Rows[e.RowIndex]["RelatedView"].ToString() == "")
                        {
                            FieldDescription.Rows[e.RowIndex]["RelatedView"] = "";
                            RelatedViews.Clear();

                            DString = "SELECT TOP (1) [ViewName] FROM [OA_Views] WHERE [TableName]=@TableName AND ISNULL([ViewName],'') <> '' ";
                            DBDataAdapter = new SqlDataAdapter(DString, DBConnection);
                            DBDataAdapter.SelectCommand.Parameters.AddWithValue("@TableName", FieldDescription.Rows[e.RowIndex]["RelatedTable"].ToString());
                            DBDataAdapter.Fill(RelatedViews);

                            if (RelatedViews.Rows.Count > 0)
                            {
                                FieldDescription.Rows[e.RowIndex]["RelatedView"] = RelatedViews.Rows[0][0].ToString();
                            }
                        }
                    }                
                    // Description is always rebuilt from table and field (Customers and Name give
                    // "Customers Name"), replacing any earlier text.
                    FieldDescription.Rows[e.RowIndex]["Description"] = FieldDescription.Rows[e.RowIndex]["RelatedTable"].ToString().Trim() + " " + FieldDescription.Rows[e.RowIndex]["RelatedField"].ToString().Trim();

                    FieldDescription.AcceptChanges();

                    break;

                case "RelatedTable":
                    if (FieldDescription.Rows[e.RowIndex]["RelatedTable"].ToString() == "<None>")
                    {
                        FieldDescription.Rows[e.RowIndex]["RelatedTable"] = "";
                        FieldDescription.AcceptChanges();
                    }
                    break;

                case "RelatedView":
                    if (FieldDescription.Rows[e.RowIndex]["RelatedView"].ToString() == "<None>")
                    {
                        FieldDescription.Rows[e.RowIndex]["RelatedView"] = "";
                        FieldDescription.AcceptChanges();
                    }
                    break;
            }
        }

        /// <summary>
        /// Scans rows in order. At the first description that another row also uses, it shows a
        /// message and returns the index of that other row, not of the scanned one, so rows 0 and 3
        /// both named Name return 3. It returns -1 when all descriptions differ.
        /// </summary>
        private int FindNonUniqueDescription()
        {
            int Index = -1;

            for (int i = 0; i < FieldDescription.Rows.Count; i++)
            {
                // Deleted rows are skipped, because reading their values throws
                // DeletedRowInaccessibleException.
                if (FieldDescription.Rows[i].RowState != DataRowState.Deleted)
                {
                    Index = MyORIS_Tools.FindInDataTableExceptOne(FieldDescription, "Description", FieldDescription.Rows[i]["Description"].ToString(), i);

                    if (Index > -1)
                    {
                        MessageBox.Show("Field description is not unique.\n Field: " + FieldDescription.Rows[i]["Description"].ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return Index;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Vetoes edits by setting e.Cancel. Under the create-tables licence without programming
        /// mode, only rows with IsUserField may change. Then per column: related view and related
        /// field need a related table, IsCustom is never edited here (ConstructCustomField sets
        /// it), and IsUserField itself is locked under that licence.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            if (!MyORIS_Tools.EnableProgramming && ActiveDatabase.LicenseCreateTablesAndViews == 1 && !MyORIS_Tools.GetBooleanValue(FieldDescription.Rows[e.RowIndex]["IsUserField"].ToString()))
            {
                MessageBox.Show("Only fields marked [IsUserField] can be updated!\n\nField: [" + FieldDescription.Rows[e.RowIndex]["Description"].ToString() + "]", "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }

            switch (e.ColumnName)
            {
                case "RelatedView":
                    if (FieldDescription.Rows[e.RowIndex]["RelatedTable"].ToString() == "")
                    {
                        e.Cancel = true;
                        return;
                    }
                    break;

                case "RelatedField":
                    if (FieldDescription.Rows[e.RowIndex]["RelatedTable"].ToString() == "")
                    {
                        e.Cancel = true;
                        return;
                    }
                    break;

                case "IsCustom":
                    e.Cancel = true;
                    return;

                case "IsUserField":
                    if (!MyORIS_Tools.EnableProgramming && ActiveDatabase.LicenseCreateTablesAndViews == 1)
                    {
                        e.Cancel = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Always cancels the grid's own insert and adds the row itself, so IDs, parent links and
        /// related tables are set here. A sibling shares the current row's ParentID; a child takes
        /// the current row's ID as ParentID and its RelatedField as Field. Example: current row ID
        /// 4, RelatedField CustomerID, highest ID 9 gives a child with ID 10, ParentID 4, Field
        /// CustomerID, and RelatedTable Customer if that table exists.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // The form is marked dirty even when the insert is refused below.
            _dirtyTracker.IsDirty = true;
            e.Cancel = true;

            if (!CheckFields())
            {
                return;
            }

            if (e.AddChild)
            {
                // A child needs both values, because its Field comes from RelatedField and its
                // column list from RelatedTable.
                if (FieldDescription.Rows[e.RowIndex]["RelatedTable"].ToString() == "" || FieldDescription.Rows[e.RowIndex]["RelatedField"].ToString() == "")
                {
                    MessageBox.Show("Fields [RelatedTable] and [RelatedField] are necessary for inserting child.", "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }

            int ID = int.Parse(FieldDescription.Rows[e.RowIndex]["ID"].ToString());
            // This local ParentID hides the public ParentID field inside this method; the field is
            // left unchanged.
            int ParentID = int.Parse(FieldDescription.Rows[e.RowIndex]["ParentID"].ToString());

            // A new ID is one above the highest ID that parses, so IDs stay unique after deletions
            // too.
            int MaxID = GetMaxID() + 1;

            DataRow NewRow = FieldDescription.NewRow();
            NewRow["ID"] = MaxID;

            string ss;
            if (e.AddChild)
            {
                NewRow["ParentID"] = ID;
                NewRow["Field"] = FieldDescription.Rows[e.RowIndex]["RelatedField"].ToString();

                if (DBF_DataTable.Rows.Count == 0)
                {
                    DBF_DataTable = MyMelroRo_Tools.DBTableNames(DBConnection);
                }

                ss = NewRow["Field"].ToString().Replace("ID", "");

                if (MyORIS_Tools.FindInDataTable(DBF_DataTable, "TABLE_NAME", ss, 0, false) != -1)
                {
                    NewRow["RelatedTable"] = ss;
                }
            }
            else
            {
                NewRow["ParentID"] = ParentID;

                // A sibling under a related table copies the current Field; otherwise Field stays
                // empty.
                if (FieldDescription.Rows[e.RowIndex]["RelatedTable"].ToString() != "")
                {
                    NewRow["Field"] = FieldDescription.Rows[e.RowIndex]["Field"].ToString();
                }

                NewRow["RelatedTable"] = FieldDescription.Rows[e.RowIndex]["RelatedTable"].ToString();
            }
            NewRow["Description"] = NewRow["Field"];
            NewRow["GUID"] = Guid.NewGuid();
            // Under the create-tables licence new rows are user fields, so BeforeUpdate,
            // BeforeDelete and BeforeMoveRow let the user change them.
            if (ActiveDatabase.LicenseCreateTablesAndViews == 1)
            {
                NewRow["IsUserField"] = true;
            }

            FieldDescription.Rows.Add(NewRow);

            // Rows under a parent look up their foreign keys in the parent's related table.
            if (e.AddChild || int.Parse(FieldDescription.Rows[e.RowIndex]["ParentID"].ToString()) > 0)
            { 
                ReferTable(FieldDescription.Rows.Count - 1);
            }

            // Renumbering runs before the row is located, so SequenceNumber and Level match the
            // grid order.
            RenumerateDataTable();

            // The new row is found in the grid by its ID. Editing starts in Field, or in
            // RelatedField when a related table is already known.
            int nRow = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, "ID", MaxID.ToString(), -1, true, false);
            int nColumn = MyVELVETRO_Tools.GetColumnIndexByName(dataTreeGridView1.treeGridView1, "Field");

            if (NewRow["RelatedTable"].ToString() != "")
            {
                nColumn = MyVELVETRO_Tools.GetColumnIndexByName(dataTreeGridView1.treeGridView1, "RelatedField");
            }

            dataTreeGridView1.SetCurrentCell(nColumn, nRow);
            dataTreeGridView1.StartEditing();
        }

        /// <summary>
        /// Returns the largest ID that parses as an integer. Rows whose ID is empty, non-numeric or
        /// deleted throw inside the try and are skipped. An empty table gives 0, so the first new
        /// row gets ID 1.
        /// </summary>
        private int GetMaxID()
        {
            int MaxID = 0;

            for (int i = 0; i < FieldDescription.Rows.Count; i++)
            {
                try
                {
                    if (int.Parse(FieldDescription.Rows[i]["ID"].ToString()) > MaxID)
                    {
                        MaxID = int.Parse(FieldDescription.Rows[i]["ID"].ToString());
                    }
                }
                catch 
                { 
                    //just don't add to MaxID
                }
            }

            return MaxID;
        }

        private void toolStripButtonAddNewRecord_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord(false);
        }

        private void toolStripButtonAddChild_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord(true);
        }

        private void toolStripButtonUpdate_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonDeleteRecord_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();            
        }

        private void toolStripButtonFined_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, System.EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        /// <summary>
        /// When an interface language abbreviation is set, the user is warned before the export
        /// dialog opens; the dialog proposes ExportFileName.
        /// </summary>
        private void toolStripButtonExport_Click(object sender, System.EventArgs e)
        {
            if (MyORIS_Interface.LanguageAbreviation != "")
            {
                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", "In case using exported data for further import, set interface language as Original!", "MelroRo", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
            dataTreeGridView1.ShowFormExport(ExportFileName);
        }

        /// <summary>
        /// Makes RelatedTable the grid's tree column after a style loads.
        /// </summary>
        private void dataTreeGridView1_AfterLoadStyle(object sender, AfterLoadStyleArgs e)
        {
            e.TreeColumnName = "RelatedTable";
        }

        /// <summary>
        /// After a deletion the remaining rows are renumbered, so SequenceNumber runs on from 0 in
        /// display order, and the form is marked dirty.
        /// </summary>
        private void dataTreeGridView1_AfterDelete(object sender, AfterDeleteArgs e)
        {
            _dirtyTracker.IsDirty = true;
            RenumerateDataTable();
        }

        /// <summary>
        /// Runs when an edited value is about to be committed. For the &lt;Custom...&gt; choice and
        /// for FieldUpdateType it sets both e.Cancel and e.FinishEditing and writes the row itself;
        /// the other cases adjust dependent columns and let the value through.
        /// </summary>
        private void dataTreeGridView1_BeforeStartUpdate(object sender, VELVETRO.BeforeStartUpdateArgs e)
        {
            int EditTypeInt;

            switch (e.ColumnName)
            {
                case "Field":
                    if(e.NewValue == "<Custom...>")
                    {
                        ConstructCustomField(e.RowIndex, e.OldValue);
                        e.Cancel = true; 
                        e.FinishEditing = true;
                        return;
                    }
                    else
                    {
                        // Picking a real column clears IsCustom, so FillTableForFieldDescr checks
                        // the row against the table again.
                        FieldDescription.Rows[e.RowIndex]["IsCustom"] = false;
                        FieldDescription.AcceptChanges();
                    }
                    break;

                case "RelatedTable":
                    // A new related table invalidates the related field and view chosen for the
                    // old one, so both are cleared.
                    if (e.NewValue != e.OldValue) 
                    {
                        if(FieldDescription.Rows[e.RowIndex]["RelatedTable"].ToString() == "<None>")
                        {
                            FieldDescription.Rows[e.RowIndex]["RelatedTable"] = "";
                        }
                        
                        FieldDescription.Rows[e.RowIndex]["RelatedField"] = "";
                        FieldDescription.Rows[e.RowIndex]["RelatedView"] = "";
                        FieldDescription.AcceptChanges();    
                    }
                    break;

                case "FieldUpdateType":
                    e.Cancel = true;
                    e.FinishEditing = true;
                    // An empty choice stores DBNull; a name is stored as its integer enum value,
                    // so ComboBox is stored as (int)ColumnEditTypeENUM.ComboBox. Enum.Parse is
                    // case-sensitive here and throws on an unknown name.
                    if (e.NewValue == null || e.NewValue == "")
                    {
                        FieldDescription.Rows[e.RowIndex]["FieldUpdateType"] = DBNull.Value;
                    }
                    else
                    {
                        EditTypeInt = (int)(Enum.Parse(typeof(ColumnEditTypeENUM), e.NewValue));
                        FieldDescription.Rows[e.RowIndex]["FieldUpdateType"] = EditTypeInt;
                    }
                    FieldDescription.AcceptChanges();
                    break;
            }
        }

        /// <summary>
        /// Opens the custom field dialog with the current Field text. On OK the row gets the typed
        /// value as Field and IsCustom true, and, if Description is blank, "Field" plus the row
        /// index (row 3 gives Field3). Cancel leaves the row as it was.
        /// </summary>
        private void ConstructCustomField(int rowindex, string OldValue)
        {
            FormViewCustomField F = new FormViewCustomField(OldValue, MyORIS_Interface);
            if (F.ShowDialog() == DialogResult.OK)
            {
                CustomFieldNewValue = F.NewCustomFieldValue;
                FieldDescription.Rows[rowindex]["Field"] = F.NewCustomFieldValue;
                FieldDescription.Rows[rowindex]["IsCustom"] = true;

                if (FieldDescription.Rows[rowindex]["Description"].ToString() == "")
                {
                   FieldDescription.Rows[rowindex]["Description"] = "Field" + rowindex.ToString();
                }
                FieldDescription.AcceptChanges();
            }
        }

        /// <summary>
        /// Walks the grid in display order, maps each position to its table row, and writes
        /// SequenceNumber as the display position and Level as 0 for top-level rows or the parent's
        /// Level plus 1. The parent's Level is read as it stands, so it is current only when the
        /// parent is displayed before its children. Example: parent, child and grandchild at
        /// positions 0, 1, 2 get Level 0, 1, 2.
        /// </summary>
        private void RenumerateDataTable()
        {
            int ind = 0;

            for (int i = 0; i < FieldDescription.Rows.Count; i++)
            {
                ind = dataTreeGridView1.GetTableIndex(i);
                // Positions the grid cannot map return -1 and are skipped.
                if (ind != -1)
                {
                    FieldDescription.Rows[ind]["SequenceNumber"] = i;

                    if (MyORIS_Tools.GetIntValue(FieldDescription.Rows[ind]["ParentID"].ToString()) != 0)
                    {
                        int index2 = MyORIS_Tools.FindInDataTable(FieldDescription, "ID", FieldDescription.Rows[ind]["ParentID"].ToString(), 0, false);
                        if (index2 != -1)
                        {
                            int intLevel = MyORIS_Tools.GetIntValue(FieldDescription.Rows[index2]["Level"].ToString());
                            intLevel = intLevel + 1;
                            FieldDescription.Rows[ind]["Level"] = intLevel;
                        }
                    }
                    else
                    {
                        FieldDescription.Rows[ind]["Level"] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Regeneration goes through construvtSQL, so leaving the tab and coming back without edits
        /// keeps the current text.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 2)//when tab "SQL command" is selected construct view's SQL command
            {
                construvtSQL(); 
                SQLViewDeclaration.Focus();
            }
            else if (tabControl1.SelectedIndex == 0)
            {
                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// Regenerates the declaration only when the form is dirty. It returns false both when
        /// nothing is dirty and when ConstrucrSQL refuses; buttonOK_Click calls it inside its own
        /// dirty check, so there false means a refusal.
        /// </summary>
        private bool construvtSQL()
        {
            if (_dirtyTracker.IsDirty)
            {
                if (!ConstrucrSQL())
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds SQLViewDeclaration from the field rows. Duplicate descriptions stop it and
        /// select the Description cell of the row found. The first row flagged IsAutoIncrement
        /// supplies the key column; without one the user must confirm, and the text is built with
        /// an empty key name. Each build runs inside a transaction opened and committed here, after
        /// which oTrans is reset to null.
        /// </summary>
        private bool ConstrucrSQL()
        {
            int ind2 = FindNonUniqueDescription();
            if (ind2 > -1)
            {
                tabControl1.SelectedIndex = 0;
                dataTreeGridView1.CurrentRowIndex = ind2;
                dataTreeGridView1.CurrentColumnIndex = FieldDescription.Columns["Description"].Ordinal;
                return false;
            }

            // The flag is searched for as the text True.
            int PrimaryKeyIndex = MyORIS_Tools.FindInDataTable(FieldDescription, "IsAutoIncrement", "True", 0, false);
            if (PrimaryKeyIndex == -1)
            {
                if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Can not find Autoincrement field!</T>\n<T>This view should be used for brows only, not for add, update or delete actions.</T>\n\n<T>Create view anyway?</T>", Assembly.GetExecutingAssembly(), "MelroRo", MyORIS_Interface), MyVELVETRO_Tools.TranslateString("Attention!", typeof(DataTreeGridView).Assembly, "VELVETRO", MyORIS_Interface), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // The transaction opens only after the user agrees; declining returns false
                    // and keeps the old text.
                    oTrans = DBConnection.BeginTransaction();
                }
                else
                {
                    return false;
                }

                // A filter, when set, is appended on a new line. If its trimmed text already
                // starts with "WHERE " in any letter case, only a newline and a space go before
                // it; otherwise "\n WHERE " is inserted. For example, "Amount > 0" gives "...\n
                // WHERE Amount > 0", and "where Amount > 0" gives "...\n where Amount > 0". A
                // filter shorter than six characters after trimming always gets "\n WHERE ".
                SQLViewDeclaration.Text = MyORIS_Tools.ConstructSQLForView(textBoxTableName.Text, "", FieldDescription, DBConnection, 0, oTrans, "") + (SQL_WHERESring == "" ? "" : (SQL_WHERESring.Trim().ToUpper().StartsWith("WHERE ", StringComparison.Ordinal) ? "\n " : "\n WHERE ") + SQL_WHERESring);

                oTrans.Commit();
                oTrans = null;
            }
            else
            {
                string PK_COLUMN_NAME = FieldDescription.Rows[PrimaryKeyIndex]["Field"].ToString();
                oTrans = DBConnection.BeginTransaction();
                // Same build as the branch above, but passing the key column's Field name.
                SQLViewDeclaration.Text = MyORIS_Tools.ConstructSQLForView(textBoxTableName.Text, PK_COLUMN_NAME, FieldDescription, DBConnection, 0, oTrans, "") + (SQL_WHERESring == "" ? "" : (SQL_WHERESring.Trim().ToUpper().StartsWith("WHERE ", StringComparison.Ordinal) ? "\n " : "\n WHERE ") + SQL_WHERESring);
                oTrans.Commit();
                oTrans = null;
            }

            // Highlighting is applied again to the new text.
            ColoringSQL_String();
            return true;
        }

        private void ColoringSQL_String()
        {
            MyVELVETRO_Tools.ColoringSQL_String(SQLViewDeclaration);
        }

        private void SQLViewDeclaration_TextChanged(object sender, System.EventArgs e)
        {
           
        }

        /// <summary>
        /// Switching the mode counts as a change, so the next save writes AllowManualChange.
        /// </summary>
        private void toolStripEnableSQLUpdate_Click(object sender, EventArgs e)
        {
            _dirtyTracker.IsDirty = true;
            EnableSQLEnable();
        }

        /// <summary>
        /// Switches the SQL tab between generated and manual mode. Manual mode makes the text
        /// editable and enables Find, and disables the filter and regenerate buttons, since both
        /// overwrite the text through ConstrucrSQL.
        /// </summary>
        private void EnableSQLEnable()
        {
            SQLViewDeclaration.ReadOnly = !toolStripEnableSQLUpdate.Checked;
            SQLViewDeclaration.Enabled = true;

            toolStripButtonFind.Enabled = toolStripEnableSQLUpdate.Checked;
            toolStripButtonAddFilterToView.Enabled = !toolStripEnableSQLUpdate.Checked;
            toolStripButtonGenerateSQLCode.Enabled = !toolStripEnableSQLUpdate.Checked;
        }

        /// <summary>
        /// Regenerates even when nothing is dirty, unlike construvtSQL.
        /// </summary>
        private void toolStripButtonGenerateSQLCode_Click(object sender, EventArgs e)
        {
            ConstrucrSQL();
        }

        /// <summary>
        /// Wraps the declaration as a derived table aliased with the bracketed view name and asks
        /// GetValue for COUNT(*) over it; SELECT A FROM T with view V gives " (SELECT A FROM T) AS
        /// [V]". A non-empty result is shown as the record count; otherwise the helper's error
        /// text, if there is one.
        /// </summary>
        private void toolStripButtonCheckSQLCommand_Click(object sender, EventArgs e)
        {
            string MyTables = " (" + SQLViewDeclaration.Text.Replace("\n", " ") + ") AS [" + textBoxViewName.Text.Trim().Replace("]", "]]") + "]";
            string Result = MyORIS_Tools.GetValue("COUNT(*)", MyTables, "", DBConnection, ActiveDatabase.CommandTimeout, null);
            if (Result != "")
            {
                MessageBox.Show("Record count is: " + Result, "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (MyORIS_Tools.ErrorDescription != "")
            {
                MessageBox.Show(MyORIS_Tools.ErrorDescription);
            }
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            ShowFormFind();
        }

        /// <summary>
        /// FinedWhat goes in by ref and is read back after the dialog, so the last search text is
        /// offered next time.
        /// </summary>
        private void ShowFormFind()
        {
            VELVETRO.FormFind F = new VELVETRO.FormFind(SQLViewDeclaration, 0, dataTreeGridView1.TableForFined, MyORIS_Interface, ref FinedWhat, "", false);
            F.ShowDialog();
            FinedWhat = F.FinedWhat;
        }

        /// <summary>
        /// Loads one row of the selected table so the filter dialog knows its columns, and opens
        /// the dialog with the current filter XML. On OK it keeps the new XML and WHERE text and
        /// regenerates the declaration at once.
        /// </summary>
        private void toolStripButtonAddFilterToView_Click(object sender, EventArgs e)
        {
            DataTable DT = new DataTable();

            // The table name is bracket-quoted, with closing brackets doubled.
            if (!MyORIS_Tools.FillDataTableFromDatabase("SELECT TOP 1 * FROM [" + textBoxTableName.Text.Replace("]", "]]") + "]", DT, DBConnection, 0, null))
            {
                MessageBox.Show(MyORIS_Tools.ErrorDescription);
                return;
            }
            VELVETRO.FormFilter FilterF = new VELVETRO.FormFilter(ref DT, DBConnection, textBoxTableName.Text, FilterXML, this.Name, MyORIS_Interface, "");

            if (FilterF.ShowDialog() == DialogResult.OK)
            {
                FilterXML = FilterF._FilterXML;
                SQL_WHERESring = FilterF._SQL_WHERESring;

                ConstrucrSQL();
            }
        }

        /// <summary>
        /// Ctrl+F inside the SQL editor opens the same find dialog as the toolbar button.
        /// </summary>
        private void SQLViewDeclaration_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.F & e.Control)
            {
                ShowFormFind();
            }
        }

        /// <summary>
        /// This button and the ones below act on dataTreeGridView3, the relations grid.
        /// </summary>
        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            dataTreeGridView3.ShowFormFind();
        }

        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            dataTreeGridView3.ShowFormStyle();
        }

        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            dataTreeGridView3.ShowFormExport("");
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            dataTreeGridView3.InsertNewRecord();
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            dataTreeGridView3.StartEditing(); 
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            dataTreeGridView3.DeleteMarkedRecords();
        }

        /// <summary>
        /// Detects relations from tables that depend on the selected table.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            GetTableForegnKeis();
        }

        /// <summary>
        /// Loads dependency rows (TableName, ColumnName) for the selected table only when none are
        /// held yet; later calls reuse them even if another table has been chosen since.
        /// </summary>
        private void FillTable_Dependences()
        {
            if (TableAllDependences.Rows.Count > 0)
            {
                return;
            }

            TableAllDependences = MyMelroRo_Tools.DBTableDependences(textBoxTableName.Text, DBConnection);
        }

        /// <summary>
        /// For each dependent table and column, it finds other views built on that table and adds a
        /// relation row for the view and column to ViewRelated, unless the same pair is already
        /// there. New rows get key 0, view key 0 and a new GUID.
        /// </summary>
        private void GetTableForegnKeis()
        {
            Cursor.Current = Cursors.WaitCursor;

            FillTable_Dependences();

            DBViewNamesForRelations.Clear();
            for (int i = 0; i < TableAllDependences.Rows.Count; i++)
            {
                DString = "SELECT [ViewName] FROM [OA_Views] WHERE [ViewName] <>@ViewName AND [TableName] =@TableName";

                DBDataAdapter = new SqlDataAdapter(DString, DBConnection);
                DBDataAdapter.SelectCommand.Parameters.AddWithValue("@ViewName", textBoxViewName.Text);
                DBDataAdapter.SelectCommand.Parameters.AddWithValue("@TableName", TableAllDependences.Rows[i]["TableName"].ToString());
                DBDataAdapter.Fill(DBViewNamesForRelations);

                for (int j = 0; j < DBViewNamesForRelations.Rows.Count; j++)
                {
                    DataRow[] DR = ViewRelated.Select("[RelatedView]=N'" + DBViewNamesForRelations.Rows[j]["ViewName"].ToString() + "' AND [RelatedField]='" + TableAllDependences.Rows[i]["ColumnName"].ToString() + "'");
                    if (DR.Length == 0)
                    {
                        // An empty value array adds a row of default values, which are then set
                        // one by one on the last row.
                        ViewRelated.Rows.Add(new object[] { });
                        ViewRelated.Rows[ViewRelated.Rows.Count - 1]["OA_ViewRelatedID"] = 0;
                        ViewRelated.Rows[ViewRelated.Rows.Count - 1]["OA_ViewsID"] = 0;
                        ViewRelated.Rows[ViewRelated.Rows.Count - 1]["GUID"] = Guid.NewGuid();
                        ViewRelated.Rows[ViewRelated.Rows.Count - 1]["RelatedField"] = TableAllDependences.Rows[i]["ColumnName"].ToString();
                        ViewRelated.Rows[ViewRelated.Rows.Count - 1]["RelatedView"] = DBViewNamesForRelations.Rows[j]["ViewName"].ToString();
                    }
                }
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Lists for the relation grid. RelatedView offers every other named view in name order;
        /// RelatedField offers the non-empty field descriptions of the view chosen in that row,
        /// excluding this view.
        /// </summary>
        private void dataTreeGridView3_ComboBoxButtonClick(object sender, VELVETRO.ComboBoxButtonEventArgs e)
        {
            if (e.ColumnName == "RelatedView")
            {
                e.CellComboBox.Items.Clear();
                DBViewNamesForRelations.Clear();
                DString = "SELECT [ViewName] FROM [OA_Views] WHERE [OA_Views].[ViewName] <>@ViewName AND [ViewName]<>'' ORDER BY [ViewName]";
                DBDataAdapter = new SqlDataAdapter(DString, DBConnection);
                DBDataAdapter.SelectCommand.Parameters.AddWithValue("@ViewName", textBoxViewName.Text);
                DBDataAdapter.Fill(DBViewNamesForRelations);

                for (int i = 0; i < DBViewNamesForRelations.Rows.Count; i++)
                {
                    e.CellComboBox.Items.Add(DBViewNamesForRelations.Rows[i]["ViewName"].ToString());
                }
            }
            else if (e.ColumnName == "RelatedField")
            {
                e.CellComboBox.Items.Clear();
                DBViewNamesForRelations.Clear();
                DString = "SELECT [OA_ViewFields].[Description] FROM [OA_Views] RIGHT JOIN [OA_ViewFields] ON [OA_Views].[OA_ViewsID] = [OA_ViewFields].[OA_ViewsID] WHERE [OA_Views].[ViewName] =@RelatedView AND [OA_ViewFields].[Description]<>'' AND [OA_Views].[ViewName] <>@ViewName ORDER BY [Description]";
                DBDataAdapter = new SqlDataAdapter(DString, DBConnection);
                DBDataAdapter.SelectCommand.Parameters.AddWithValue("@RelatedView", ViewRelated.Rows[e.RowIndex]["RelatedView"].ToString());
                DBDataAdapter.SelectCommand.Parameters.AddWithValue("@ViewName", textBoxViewName.Text);
                DBDataAdapter.Fill(DBViewNamesForRelations);

                for (int i = 0; i < DBViewNamesForRelations.Rows.Count; i++)
                {
                    e.CellComboBox.Items.Add(DBViewNamesForRelations.Rows[i]["Description"].ToString());
                }
            }
        }

        /// <summary>
        /// Each inserted relation row gets a fresh GUID and is committed with AcceptChanges.
        /// </summary>
        private void dataTreeGridView3_AfterInsert(object sender, AfterInsertArgs e)
        {
            ViewRelated.Rows[e.RowIndex]["GUID"] = Guid.NewGuid();
            ViewRelated.AcceptChanges();
        }

        /// <summary>
        /// FieldUpdateType is stored as an integer but shown as the enum name; other columns pass
        /// through. A stored value equal to (int)ColumnEditTypeENUM.ComboBox shows as ComboBox, and
        /// a value with no matching constant gets null from Enum.GetName.
        /// </summary>
        private void dataTreeGridView1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (FieldDescription.Columns[e.ColumnIndex].ToString() != "FieldUpdateType")
            {
                e.Value = FieldDescription.Rows[e.RowIndex][e.ColumnIndex];            
            }
            else
            {
                e.Value = Enum.GetName(typeof(ColumnEditTypeENUM), MyORIS_Tools.GetIntValue(FieldDescription.Rows[e.RowIndex][e.ColumnIndex].ToString()));
            }         
        }

        private void textBoxTableName_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Gives the grid the current FieldDescription to redraw from, so a replaced table instance
        /// is picked up.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            e.pDatatable = FieldDescription;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reads the chosen file into a DataSet and merges it through ListImportData. A read
        /// failure shows the importer's own error text; a merge failure shows the errors collected
        /// on ActiveDatabase.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick_1(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataSet ImportDataSet = new DataSet();
            ImportData ImData = new ImportData();
            bool ReadRes = true;
            bool InsertRes = true;

            // The expected column lists must exist before ListImportData checks the file.
            fillColumnNamesForImport();        

            ReadRes = ImData.ImportDataSet(MyORIS_Interface, ref ImportDataSet, dataTreeGridView1.ImportType, e.ImportFilePathAndName, true, false);

            if (ReadRes)
            {
                InsertRes = ListImportData(ActiveDatabase, ImportDataSet, e.InsertImportedRecords);
            }

            Cursor.Current = Cursors.Default;

            if (!ReadRes)//import file read results
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", ImData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import" , "VELVETRO");
                return;
            }

            if (!InsertRes)//Insert in database results
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
        }

        /// <summary>
        /// Expects Tables[0] to hold the header row and Tables[1] the field rows, as
        /// dataTreeGridView1_BeforeStartExport writes them, and both must have every expected
        /// column. The header is copied into the controls, then the field rows the licence allows
        /// are appended, with IDs and sequence numbers moved past those already present.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataSet ImportedDataSet, bool InsertImportedRecords)
        {
            if (!CheckImportDataTableColumns(ImportedDataSet.Tables[0], InsertImportedRecords, ColumnNamesForImport[0]))
            {
                return false;
            }

            if (!CheckImportDataTableColumns(ImportedDataSet.Tables[1], InsertImportedRecords, ColumnNamesForImport[1]))
            {
                return false;
            }

            int Maximum_To_Progress = ImportedDataSet.Tables[1].Rows.Count;

            // A file without field rows returns here, before the header controls are touched.
            if (Maximum_To_Progress == 0)
            {
                return true;
            }

            MyORIS_Interface.ProgressStart(ImportedDataSet.Tables[1].Rows.Count, "");

            textBoxDescription.Text = ImportedDataSet.Tables[0].Rows[0]["Description"].ToString().Trim();
            textBoxDLL.Text = ImportedDataSet.Tables[0].Rows[0]["DLL"].ToString().Trim();
            // When the name differs, setting it raises TextChanged, which after construction
            // rebuilds the field rows from that table's columns before the imported rows are
            // added.
            textBoxTableName.Items.Add(ImportedDataSet.Tables[0].Rows[0]["TableName"].ToString().Trim());
            textBoxTableName.Text = ImportedDataSet.Tables[0].Rows[0]["TableName"].ToString().Trim();
            textBoxViewName.Text = ImportedDataSet.Tables[0].Rows[0]["ViewName"].ToString().Trim();
            SQLViewDeclaration.Text = ImportedDataSet.Tables[0].Rows[0]["ViewDeclaration"].ToString().Trim();
            FilterXML = ImportedDataSet.Tables[0].Rows[0]["Filter"].ToString().Trim();
            SQL_WHERESring = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

            // With the programming licence all current rows are removed first, so the file
            // replaces the field list.
            if (ActiveDatabase.LicenseProgramming == 1)
            {
                for (int i = FieldDescription.Rows.Count - 1; i >= 0; i--)
                {
                    FieldDescription.Rows[i].Delete();
                }
                FieldDescription.AcceptChanges();
            }

            bool ReturnStatement = true;

            int j = 0;
            int MaxID = 0;
            int MaxSequenseNumber = -1;
            // MaxID becomes the highest current ID plus 1 and MaxSequenseNumber the highest
            // SequenceNumber plus 1, both read with int.Parse, which throws on empty values.
            // Current IDs 1 to 5 give MaxID 6, so imported ID 1 becomes 7; an empty table gives
            // offsets 1 and 0.
            foreach (DataRow ImportedRow in FieldDescription.Rows)
            {
                if (int.Parse(ImportedRow["ID"].ToString()) > MaxID)
                {
                    MaxID = int.Parse(ImportedRow["ID"].ToString());
                }
                if (int.Parse(ImportedRow["SequenceNumber"].ToString()) > MaxSequenseNumber)
                {
                    MaxSequenseNumber = int.Parse(ImportedRow["SequenceNumber"].ToString());
                }
            }
            MaxID = MaxID + 1;
            MaxSequenseNumber = MaxSequenseNumber + 1;

            // Progress advances for every imported row, including rows the licence check skips.
            foreach (DataRow ImportedRow in ImportedDataSet.Tables[1].Rows)
            { 
                MyORIS_Interface.Progress(j);
                j = j + 1;

                // The programming licence takes every row; the create-tables licence takes only
                // rows marked IsUserField.
                if (ActiveDatabase.LicenseProgramming == 1 || (ActiveDatabase.LicenseCreateTablesAndViews == 1 && MyORIS_Tools.GetBooleanValue(ImportedRow["IsUserField"].ToString())))
                {
                    DataRow NewRow = FieldDescription.NewRow();

                    NewRow["Caption"] = ImportedRow["Caption"];
                    NewRow["Description"] = ImportedRow["Description"];
                    NewRow["Field"] = ImportedRow["Field"];
                    NewRow["GUID"] = ImportedRow["GUID"];
                    NewRow["Hide"] = ImportedRow["Hide"];
                    NewRow["ID"] = int.Parse(ImportedRow["ID"].ToString()) + MaxID;
                    NewRow["IsAttachedDocument"] = ImportedRow["IsAttachedDocument"];
                    NewRow["IsAutoIncrement"] = ImportedRow["IsAutoIncrement"];
                    NewRow["IsCustom"] = ImportedRow["IsCustom"];
                    NewRow["IsPicture"] = ImportedRow["IsPicture"];
                    NewRow["OA_ViewsID"] = ImportedRow["OA_ViewsID"];
                    NewRow["RelatedField"] = ImportedRow["RelatedField"];
                    NewRow["RelatedTable"] = ImportedRow["RelatedTable"];
                    NewRow["RelatedView"] = ImportedRow["RelatedView"];
                    NewRow["RelationCriteria"] = ImportedRow["RelationCriteria"];
                    NewRow["SequenceNumber"] = int.Parse(ImportedRow["SequenceNumber"].ToString()) + MaxSequenseNumber;
                    NewRow["ShowCheckBox"] = ImportedRow["ShowCheckBox"];

                    NewRow["ParentID"] = 0;
                    // With the programming licence, parents are moved by the same offset as IDs,
                    // so the imported tree stays intact. Otherwise the imported parent is matched
                    // by Description against current rows and takes that row's ID, or the row
                    // stays top-level when nothing matches.
                    if (ActiveDatabase.LicenseProgramming == 1)
                    {
                        if (int.Parse(ImportedRow["ParentID"].ToString()) > 0)
                        {
                            NewRow["ParentID"] = int.Parse(ImportedRow["ParentID"].ToString()) + MaxID;
                        }
                    }
                    else
                    {
                        int ind = MyORIS_Tools.FindInDataTable(ImportedDataSet.Tables[1], "ID", ImportedRow["ParentID"].ToString(), 0, false);
                        if (ind != -1)
                        {
                            int ind2 = MyORIS_Tools.FindInDataTable(FieldDescription, "Description", ImportedDataSet.Tables[1].Rows[ind]["Description"].ToString(), 0, false);
                            if (ind2 != -1)
                            {
                                NewRow["ParentID"] = FieldDescription.Rows[ind2]["ID"].ToString();
                            }
                        }
                    }
                    NewRow["FieldUpdateType"] = ImportedRow["FieldUpdateType"];
                    NewRow["FieldWithImage"] = ImportedRow["FieldWithImage"];
                    NewRow["Level"] = ImportedRow["Level"];
                    NewRow["IsUserField"] = ImportedRow["IsUserField"];

                    FieldDescription.Rows.Add(NewRow);
                }
            }

            MyORIS_Interface.ProgressFinish();
            // NoField marks are recomputed for the merged rows before the grid is refreshed.
            FillTableForFieldDescr();
            dataTreeGridView1.RefreshGrid();

            return ReturnStatement;
        }

        /// <summary>
        /// Fails with error 51002 on an empty table, or with 51003 naming the first expected column
        /// missing from the file; the errors go to ActiveDatabase for later display. The
        /// ColumnNamesForImport parameter hides the field of that name and holds one
        /// comma-separated list.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, string ColumnNamesForImport)
        {
            if (MyORIS_Tools.IsDataTableEmpty(ImportedResultsDataTable))
            {
                ActiveDatabase.ErrorAdd(51002, "", "Check import file.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataTableColumns", "", 0);
                return false;
            }

            string[] strNeededColumns = ColumnNamesForImport.Split(',');
            for (int i = 0; i < strNeededColumns.Length; i++)
            {
                if (!MyORIS_Tools.CheckColumnExistanceInDataTable(ImportedResultsDataTable, strNeededColumns[i]))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Column</T> :" + strNeededColumns[i] + "\n<T>Following columns have to be in import file:</T> " + ColumnNamesForImport, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataTableColumns", "", 0);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Opens the grid's import dialog; dataTreeGridView1_ImporFormOKClick_1 merges the chosen
        /// file.
        /// </summary>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport(ExportFileName, false, false, true, false);
        }

        /// <summary>
        /// Takes the place of the grid's own export. SaveInfo first pushes the header controls into
        /// DBViewNames; then copies of the header and field tables are written as one DataSet in
        /// that order, which ListImportData reads back.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, VELVETRO.BeforeStartExportArgs e)
        {
            e.Cancel = true;
            SaveInfo();

            DataSet ExportDataSet = new DataSet();
            ExportDataSet.Tables.Add(DBViewNames.Copy());
            ExportDataSet.Tables.Add(FieldDescription.Copy());
            ExportData ExData = new ExportData();

            fillColumnNamesForImport();

            if (!ExData.ExportDataSet(MyORIS_Interface, ExportDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true, false, true, false, "", "", ""))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName,true);
            }
        }

        /// <summary>
        /// Builds both lists once, while slot 0 is still null, by joining column names with commas.
        /// C# treats the null start as empty text, so columns A, B and C give A,B,C. Columns added
        /// to the tables later are not included.
        /// </summary>
        private void fillColumnNamesForImport()
        {
            if (ColumnNamesForImport[0] == null)
            {
                for (int i = 0; i < DBViewNames.Columns.Count; i++)
                {
                    ColumnNamesForImport[0] = ColumnNamesForImport[0] + (i == 0 ? "" : ",") + DBViewNames.Columns[i].ColumnName;
                }

                for (int i = 0; i < FieldDescription.Columns.Count; i++)
                {
                    ColumnNamesForImport[1] = ColumnNamesForImport[1] + (i == 0 ? "" : ",") + FieldDescription.Columns[i].ColumnName;
                }
            }
        }

        /// <summary>
        /// The export dialog proposes the current view name as its file name.
        /// </summary>
        private void dataTreeGridView1_BeforeExport(object sender, BeforeExportArgs e)
        {
            e.ExportFileName = textBoxViewName.Text;
        }

        /// <summary>
        /// Exposes the view key; after a save it holds whatever the save helper handed back through
        /// ref.
        /// </summary>
        public int OA_ViewsID
        {
            get { return _OA_ViewsID; }
            set { _OA_ViewsID = value; }
        }

        /// <summary>
        /// Releases the form's data once it has closed. ViewDesc's tables are cleared and removed
        /// before the DataSet is disposed, the DataTable fields are set to null, and the helper
        /// objects and the field grid are disposed. A forced garbage collection runs only when
        /// EnableLaunchGCC is "1".
        /// </summary>
        private void FormViewUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (ViewDesc != null)
            {
                for (int intDataTableCtr = ViewDesc.Tables.Count - 1; intDataTableCtr >= 0; intDataTableCtr--)
                {
                    ViewDesc.Tables[intDataTableCtr].Clear();
                }

                //ensure that dataset tables are removed
                for (int intDataTableCtr = ViewDesc.Tables.Count - 1; intDataTableCtr >= 0; intDataTableCtr--)
                {
                    string strTableName = ViewDesc.Tables[intDataTableCtr].TableName;
                    ViewDesc.Tables.Remove(strTableName);
                }
                ViewDesc.Dispose();
                ViewDesc = null;
            }

            DBF_DataTable = null;
            RelatedViews  = null;
            DBViewNames = null;
            ViewRelated = null;
            DBViewNamesForCombo = null;
            DBViewNamesForRelations = null;
            DBDataTable = null;
            FieldDescription = null;
            FieldDescriptionFieldDescription = null;
            FieldDescriptionRelation = null;
            DBF_PK = null;
            DBF_References = null;
            DBF_ReferencesForHilevelTables = null;
            TableAllDependences = null;

            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyMelroRo_Tools.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                System.GC.Collect();
            }
        }

        /// <summary>
        /// Maps the grid row to its table row and paints the Field cell red when NoField is set.
        /// Any exception, such as a row that cannot be mapped or a missing flag column, is ignored
        /// and leaves the default style.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                int i = dataTreeGridView1.GetTableIndex(e.RowIndex);

                DataRow Row1 = dataTreeGridView1.SourceDataTable.Rows[i];
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Field":
                        if (MyORIS_Tools.GetBooleanValue(Row1["NoField"].ToString()))
                        {
                            e.CellStyle.SelectionForeColor = Color.Red;
                            e.CellStyle.ForeColor = Color.Red;
                        }
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Under the create-tables licence without programming mode, one protected row among those
        /// marked cancels the whole deletion. The indexes in e.RowsForDelete are used directly as
        /// FieldDescription row indexes.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
        {
            for (int i = 0; i < e.RowsForDelete.Length; i++)
            {
                int ind = e.RowsForDelete[i];
                if (!MyORIS_Tools.EnableProgramming && ActiveDatabase.LicenseCreateTablesAndViews == 1 && !MyORIS_Tools.GetBooleanValue(FieldDescription.Rows[ind]["IsUserField"].ToString()))
                {
                    MessageBox.Show("Only fields marked [IsUserField] can be deleted!\n\nField: [" + FieldDescription.Rows[ind]["Description"].ToString() + "]", "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Moving rows follows the same IsUserField rule; the grid position is mapped to its table
        /// row first.
        /// </summary>
        private void dataTreeGridView1_BeforeMoveRow(object sender, VELVETRO.BeforeMoveRowArgs e)
        {
            int ind = dataTreeGridView1.GetTableIndex(e.SourceRowIndex);
            if (!MyORIS_Tools.EnableProgramming && ActiveDatabase.LicenseCreateTablesAndViews == 1 && !MyORIS_Tools.GetBooleanValue(FieldDescription.Rows[ind]["IsUserField"].ToString()))
            {
                MessageBox.Show("Only fields marked [IsUserField] can be moved!\n\nField: [" + FieldDescription.Rows[ind]["Description"].ToString() + "]", "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }




        #region Windows Form Designer generated code

        /// <summary>
        /// Container for designer components, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ToolStrip toolStripTools;
        private System.Windows.Forms.ToolStripButton toolStripButtonFined;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonStyle;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        /// <summary>
        /// Field tree grid on the first tab; InitializeComponent wires its events to the handlers
        /// above.
        /// </summary>
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.ToolStrip toolStripAction;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewRecord;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdate;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteRecord;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripButton toolStripButton10;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.ToolStripButton toolStripButton12;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        /// <summary>
        /// Relations grid on tabPage3, the tab Init removes from the tab control.
        /// </summary>
        private VELVETRO.DataTreeGridView dataTreeGridView3;
        private System.Windows.Forms.TextBox textBoxViewName;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Despite its name this is a ComboBox in DropDownList style, so only listed table names
        /// can be chosen.
        /// </summary>
        private System.Windows.Forms.ComboBox textBoxTableName;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddChild;
        private System.Windows.Forms.ToolStripButton toolStripButtonCheckSQLCommand;
        /// <summary>
        /// A CheckOnClick toolbar button that works as the manual SQL switch; its Checked state is
        /// saved as AllowManualChange.
        /// </summary>
        private System.Windows.Forms.ToolStripButton toolStripEnableSQLUpdate;
        private System.Windows.Forms.ToolStripButton toolStripButtonGenerateSQLCode;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddFilterToView;
        /// <summary>
        /// Holds the view's SELECT text; line breaks are turned into spaces before the text is run.
        /// </summary>
        private System.Windows.Forms.RichTextBox SQLViewDeclaration;
        private System.Windows.Forms.ToolStripButton toolStripButtonFind;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.TextBox textBoxDLL;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Disabled in the designer; the constructor enables it only for the create-tables licence
        /// or programming mode.
        /// </summary>
        private System.Windows.Forms.ToolStripButton toolStripButtonImport;

        /// <summary>
        /// Disposes the designer components; FormViewUpdate_FormClosed releases the helper objects
        /// and grid data separately.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout and event wiring. KeyPreview, set here, lets FormViewUpdate_KeyDown see
        /// keys first, and Load, FormClosing and FormClosed are hooked here as well.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormViewUpdate));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.toolStripTools = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFined = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonStyle = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.toolStripAction = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddChild = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteRecord = new System.Windows.Forms.ToolStripButton();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton10 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton12 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridView3 = new VELVETRO.DataTreeGridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripEnableSQLUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonGenerateSQLCode = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCheckSQLCommand = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFind = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddFilterToView = new System.Windows.Forms.ToolStripButton();
            this.SQLViewDeclaration = new System.Windows.Forms.RichTextBox();
            this.textBoxViewName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxTableName = new System.Windows.Forms.ComboBox();
            this.textBoxDLL = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(404, 336);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 29);
            this.buttonClose.TabIndex = 5;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(315, 336);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 29);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxDescription.Location = new System.Drawing.Point(228, 5);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(255, 23);
            this.textBoxDescription.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(218, 19);
            this.label1.TabIndex = 11;
            this.label1.Text = "Description";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(4, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(218, 19);
            this.label2.TabIndex = 13;
            this.label2.Text = "Table name";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tabControl1
            // 
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(0, 103);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(488, 252);
            this.tabControl1.TabIndex = 3;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.toolStripTools);
            this.tabPage1.Controls.Add(this.dataTreeGridView1);
            this.tabPage1.Controls.Add(this.toolStripAction);
            this.tabPage1.Location = new System.Drawing.Point(4, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(480, 226);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Field descriptions";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // toolStripTools
            // 
            this.toolStripTools.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripTools.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFined,
            this.toolStripButtonStyle,
            this.toolStripButtonExport,
            this.toolStripButtonImport});
            this.toolStripTools.Location = new System.Drawing.Point(98, 1);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(135, 25);
            this.toolStripTools.TabIndex = 14;
            this.toolStripTools.Text = "Tools";
            // 
            // toolStripButtonFined
            // 
            this.toolStripButtonFined.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFined.Image = global::MelroRo.Properties.Resources.Fined;
            this.toolStripButtonFined.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFined.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFined.Text = "Find - Ctrl+F";
            this.toolStripButtonFined.Click += new System.EventHandler(this.toolStripButtonFined_Click);
            // 
            // toolStripButtonStyle
            // 
            this.toolStripButtonStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStyle.Image = global::MelroRo.Properties.Resources.Style;
            this.toolStripButtonStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStyle.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonStyle.Name = "toolStripButtonStyle";
            this.toolStripButtonStyle.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonStyle.Text = "Style - F10";
            this.toolStripButtonStyle.ButtonClick += new System.EventHandler(this.toolStripButtonStyle_ButtonClick);
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Image = global::MelroRo.Properties.Resources.Export;
            this.toolStripButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExport.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonExport.Text = "Export";
            this.toolStripButtonExport.Click += new System.EventHandler(this.toolStripButtonExport_Click);
            // 
            // toolStripButtonImport
            // 
            this.toolStripButtonImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonImport.Enabled = false;
            this.toolStripButtonImport.Image = global::MelroRo.Properties.Resources.Import;
            this.toolStripButtonImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonImport.Text = "Import";
            this.toolStripButtonImport.Click += new System.EventHandler(this.toolStripButtonImport_Click);
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(0, 26);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(477, 197);
            this.dataTreeGridView1.TabIndex = 0;
            this.dataTreeGridView1.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
            this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.BeforeStartUpdate += new VELVETRO.BeforeStartUpdateEventHandler(this.dataTreeGridView1_BeforeStartUpdate);
            this.dataTreeGridView1.BeforeStartExport += new VELVETRO.BeforeStartExportEventHandler(this.dataTreeGridView1_BeforeStartExport);
            this.dataTreeGridView1.BeforeExport += new VELVETRO.BeforeExportEventHandler(this.dataTreeGridView1_BeforeExport);
            this.dataTreeGridView1.ImporFormOKClick += new VELVETRO.ImporFormOKClickEventHandler(this.dataTreeGridView1_ImporFormOKClick_1);
            this.dataTreeGridView1.BeforeDelete += new VELVETRO.BeforeDeleteEventHandler(this.dataTreeGridView1_BeforeDelete);
            this.dataTreeGridView1.BeforeMoveRow += new VELVETRO.BeforeMoveRowEventHandler(this.dataTreeGridView1_BeforeMoveRow);
            this.dataTreeGridView1.ComboBoxButtonClick += new VELVETRO.ComboBoxButtonEventHandler(this.dataTreeGridView1_ComboBoxButtonClick);
            this.dataTreeGridView1.AfterUpdate += new VELVETRO.AfterUpdateEventHandler(this.dataTreeGridView1_AfterUpdate);
            this.dataTreeGridView1.AfterDelete += new VELVETRO.AfterDeleteEventHandler(this.dataTreeGridView1_AfterDelete);
            this.dataTreeGridView1.AfterLoadStyle += new VELVETRO.AfterLoadStyleEventHandler(this.dataTreeGridView1_AfterLoadStyle);
            this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataTreeGridView1_CellValueNeeded);
            this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
            // 
            // toolStripAction
            // 
            this.toolStripAction.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripAction.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewRecord,
            this.toolStripButtonAddChild,
            this.toolStripButtonUpdate,
            this.toolStripButtonDeleteRecord});
            this.toolStripAction.Location = new System.Drawing.Point(3, 1);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(95, 25);
            this.toolStripAction.TabIndex = 13;
            this.toolStripAction.Text = "Action";
            // 
            // toolStripButtonAddNewRecord
            // 
            this.toolStripButtonAddNewRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewRecord.Image = global::MelroRo.Properties.Resources.New;
            this.toolStripButtonAddNewRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewRecord.Name = "toolStripButtonAddNewRecord";
            this.toolStripButtonAddNewRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewRecord.Text = "Add record - Ins";
            this.toolStripButtonAddNewRecord.Click += new System.EventHandler(this.toolStripButtonAddNewRecord_Click);
            // 
            // toolStripButtonAddChild
            // 
            this.toolStripButtonAddChild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddChild.Image = global::MelroRo.Properties.Resources.AddChiled;
            this.toolStripButtonAddChild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddChild.Name = "toolStripButtonAddChild";
            this.toolStripButtonAddChild.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddChild.Text = "Add new child record";
            this.toolStripButtonAddChild.Click += new System.EventHandler(this.toolStripButtonAddChild_Click);
            // 
            // toolStripButtonUpdate
            // 
            this.toolStripButtonUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdate.Image = global::MelroRo.Properties.Resources.Open;
            this.toolStripButtonUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdate.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdate.Text = "Update - F2";
            this.toolStripButtonUpdate.Click += new System.EventHandler(this.toolStripButtonUpdate_Click);
            // 
            // toolStripButtonDeleteRecord
            // 
            this.toolStripButtonDeleteRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteRecord.Image = global::MelroRo.Properties.Resources.x_transp;
            this.toolStripButtonDeleteRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
            this.toolStripButtonDeleteRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteRecord.Text = "Delete record - Del";
            this.toolStripButtonDeleteRecord.Click += new System.EventHandler(this.toolStripButtonDeleteRecord_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.toolStrip4);
            this.tabPage3.Controls.Add(this.toolStrip2);
            this.tabPage3.Controls.Add(this.dataTreeGridView3);
            this.tabPage3.Location = new System.Drawing.Point(4, 4);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(480, 226);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Relations";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // toolStrip4
            // 
            this.toolStrip4.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip4.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton10,
            this.toolStripButton11,
            this.toolStripButton12,
            this.toolStripButton1});
            this.toolStrip4.Location = new System.Drawing.Point(77, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(95, 25);
            this.toolStrip4.TabIndex = 16;
            this.toolStrip4.Text = "Tools";
            this.toolStrip4.Visible = false;
            // 
            // toolStripButton10
            // 
            this.toolStripButton10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton10.Image = global::MelroRo.Properties.Resources.Fined;
            this.toolStripButton10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton10.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButton10.Name = "toolStripButton10";
            this.toolStripButton10.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton10.Text = "Find";
            this.toolStripButton10.Click += new System.EventHandler(this.toolStripButton10_Click);
            // 
            // toolStripButton11
            // 
            this.toolStripButton11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton11.Image = global::MelroRo.Properties.Resources.Style;
            this.toolStripButton11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton11.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton11.Text = "Style";
            this.toolStripButton11.Click += new System.EventHandler(this.toolStripButton11_Click);
            // 
            // toolStripButton12
            // 
            this.toolStripButton12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton12.Image = global::MelroRo.Properties.Resources.Export1;
            this.toolStripButton12.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton12.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButton12.Name = "toolStripButton12";
            this.toolStripButton12.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton12.Text = "Export";
            this.toolStripButton12.Click += new System.EventHandler(this.toolStripButton12_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::MelroRo.Properties.Resources.RelationsAutoDetect;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton4,
            this.toolStripButton5,
            this.toolStripButton6});
            this.toolStrip2.Location = new System.Drawing.Point(5, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(72, 25);
            this.toolStrip2.TabIndex = 15;
            this.toolStrip2.Text = "Action";
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = global::MelroRo.Properties.Resources.New;
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton4.Text = "Add record";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton5.Image = global::MelroRo.Properties.Resources.Open;
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton5.Text = "Update";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton6.Image = global::MelroRo.Properties.Resources.x_transp;
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton6.Text = "Delete record";
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // dataTreeGridView3
            // 
            this.dataTreeGridView3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView3.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView3.CurrentColumnIndex = -1;
            this.dataTreeGridView3.CurrentRowIndex = -1;
            this.dataTreeGridView3.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView3.Location = new System.Drawing.Point(0, 30);
            this.dataTreeGridView3.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView3.Name = "dataTreeGridView3";
            this.dataTreeGridView3.OUCSetChartXML = null;
            this.dataTreeGridView3.Size = new System.Drawing.Size(492, 215);
            this.dataTreeGridView3.TabIndex = 1;
            this.dataTreeGridView3.ComboBoxButtonClick += new VELVETRO.ComboBoxButtonEventHandler(this.dataTreeGridView3_ComboBoxButtonClick);
            this.dataTreeGridView3.AfterInsert += new VELVETRO.AfterInsertEventHandler(this.dataTreeGridView3_AfterInsert);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.toolStrip1);
            this.tabPage2.Controls.Add(this.SQLViewDeclaration);
            this.tabPage2.Location = new System.Drawing.Point(4, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(480, 226);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "SQL command";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripEnableSQLUpdate,
            this.toolStripButtonGenerateSQLCode,
            this.toolStripButtonCheckSQLCommand,
            this.toolStripButtonFind,
            this.toolStripButtonAddFilterToView});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(118, 25);
            this.toolStrip1.TabIndex = 14;
            this.toolStrip1.Text = "Action";
            // 
            // toolStripEnableSQLUpdate
            // 
            this.toolStripEnableSQLUpdate.AutoSize = false;
            this.toolStripEnableSQLUpdate.CheckOnClick = true;
            this.toolStripEnableSQLUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripEnableSQLUpdate.Image = global::MelroRo.Properties.Resources.SQLWrite;
            this.toolStripEnableSQLUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripEnableSQLUpdate.Name = "toolStripEnableSQLUpdate";
            this.toolStripEnableSQLUpdate.Size = new System.Drawing.Size(23, 22);
            this.toolStripEnableSQLUpdate.Text = "Manually construct SQL ";
            this.toolStripEnableSQLUpdate.Click += new System.EventHandler(this.toolStripEnableSQLUpdate_Click);
            // 
            // toolStripButtonGenerateSQLCode
            // 
            this.toolStripButtonGenerateSQLCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGenerateSQLCode.Image = global::MelroRo.Properties.Resources.ConstructSQL;
            this.toolStripButtonGenerateSQLCode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonGenerateSQLCode.Name = "toolStripButtonGenerateSQLCode";
            this.toolStripButtonGenerateSQLCode.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonGenerateSQLCode.Text = "Generate SQL Code";
            this.toolStripButtonGenerateSQLCode.Click += new System.EventHandler(this.toolStripButtonGenerateSQLCode_Click);
            // 
            // toolStripButtonCheckSQLCommand
            // 
            this.toolStripButtonCheckSQLCommand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCheckSQLCommand.Image = global::MelroRo.Properties.Resources.CheckSQL;
            this.toolStripButtonCheckSQLCommand.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCheckSQLCommand.Name = "toolStripButtonCheckSQLCommand";
            this.toolStripButtonCheckSQLCommand.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCheckSQLCommand.Text = "Check SQL command";
            this.toolStripButtonCheckSQLCommand.Click += new System.EventHandler(this.toolStripButtonCheckSQLCommand_Click);
            // 
            // toolStripButtonFind
            // 
            this.toolStripButtonFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFind.Image = global::MelroRo.Properties.Resources.Fined;
            this.toolStripButtonFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFind.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFind.Name = "toolStripButtonFind";
            this.toolStripButtonFind.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFind.Text = "Find";
            this.toolStripButtonFind.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButtonAddFilterToView
            // 
            this.toolStripButtonAddFilterToView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddFilterToView.Image = global::MelroRo.Properties.Resources.FilterSQL;
            this.toolStripButtonAddFilterToView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddFilterToView.Name = "toolStripButtonAddFilterToView";
            this.toolStripButtonAddFilterToView.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddFilterToView.Text = "Add filter to view";
            this.toolStripButtonAddFilterToView.Click += new System.EventHandler(this.toolStripButtonAddFilterToView_Click);
            // 
            // SQLViewDeclaration
            // 
            this.SQLViewDeclaration.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SQLViewDeclaration.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.SQLViewDeclaration.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SQLViewDeclaration.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SQLViewDeclaration.Location = new System.Drawing.Point(3, 31);
            this.SQLViewDeclaration.Name = "SQLViewDeclaration";
            this.SQLViewDeclaration.Size = new System.Drawing.Size(471, 192);
            this.SQLViewDeclaration.TabIndex = 16;
            this.SQLViewDeclaration.Text = "";
            this.SQLViewDeclaration.TextChanged += new System.EventHandler(this.SQLViewDeclaration_TextChanged);
            this.SQLViewDeclaration.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SQLViewDeclaration_KeyDown);
            // 
            // textBoxViewName
            // 
            this.textBoxViewName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxViewName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxViewName.Location = new System.Drawing.Point(228, 54);
            this.textBoxViewName.Multiline = true;
            this.textBoxViewName.Name = "textBoxViewName";
            this.textBoxViewName.Size = new System.Drawing.Size(255, 23);
            this.textBoxViewName.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(4, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(218, 19);
            this.label3.TabIndex = 16;
            this.label3.Text = "View name";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxTableName
            // 
            this.textBoxTableName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTableName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.textBoxTableName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxTableName.FormattingEnabled = true;
            this.textBoxTableName.Location = new System.Drawing.Point(228, 29);
            this.textBoxTableName.Name = "textBoxTableName";
            this.textBoxTableName.Size = new System.Drawing.Size(255, 24);
            this.textBoxTableName.TabIndex = 1;
            this.textBoxTableName.DropDown += new System.EventHandler(this.textBoxTableName_DropDown);
            this.textBoxTableName.SelectedIndexChanged += new System.EventHandler(this.textBoxTableName_SelectedIndexChanged);
            this.textBoxTableName.TextChanged += new System.EventHandler(this.textBoxTableName_TextChanged);
            // 
            // textBoxDLL
            // 
            this.textBoxDLL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDLL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxDLL.Location = new System.Drawing.Point(228, 77);
            this.textBoxDLL.Multiline = true;
            this.textBoxDLL.Name = "textBoxDLL";
            this.textBoxDLL.Size = new System.Drawing.Size(255, 23);
            this.textBoxDLL.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(4, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(218, 19);
            this.label4.TabIndex = 18;
            this.label4.Text = "DLL";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FormViewUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 366);
            this.Controls.Add(this.textBoxDLL);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxTableName);
            this.Controls.Add(this.textBoxViewName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(506, 404);
            this.Name = "FormViewUpdate";
            this.Text = "View update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormViewUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormViewUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormViewUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormViewUpdate_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.toolStripTools.ResumeLayout(false);
            this.toolStripTools.PerformLayout();
            this.toolStripAction.ResumeLayout(false);
            this.toolStripAction.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
