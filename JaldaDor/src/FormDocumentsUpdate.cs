/*
 * Edits one document record in a dialog: the constructor takes the action code, record ID,
 * database and interface options, then Init loads or creates the record and copies its fields into
 * the controls. Load translates the form and starts a dirty tracker, and buttonOK_Click copies the
 * controls back and saves the record only when it is new or something changed. FormClosing asks
 * for confirmation while the tracker is dirty and saves the layout, and FormClosed disposes the
 * helpers. The combo handlers fill their lookup lists through the shared ListForBrows table or
 * open selection dialogs, and for the linked-persons grid they write person IDs straight into
 * MyDocuments.PersonsView.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Linq;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

using VELVETRO;

namespace JaldaDor
{
    public partial class FormDocumentsUpdate : Form
    {
        #region Variables

        /// <summary>
        /// Record key. Init reads it when loading an existing record, and buttonOK_Click sets it to
        /// the saved record's ID so the caller can read it after DialogResult.OK.
        /// </summary>
        public int ID = 0;
        /// <summary>
        /// Init uses 0 to create a new record with AddNew and 1 to load ID with Get. Any other
        /// value calls neither, and the controls show whatever MyDocuments holds.
        /// </summary>
        public int UpdateAction = 0; // 0 - Появился новый документ 

        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();

        OA_BusinessObject.Documents MyDocuments = new OA_BusinessObject.Documents();
        OA_BusinessObject.Comments MyComments = new OA_BusinessObject.Comments();
        OA_BusinessObject.Person MyPerson = new OA_BusinessObject.Person();
        OA_BusinessObject.DocumentTypes MyDocumentTypes = new OA_BusinessObject.DocumentTypes();
        /// <summary>
        /// Scratch table shared by every lookup in this form; each ListFillData call receives it by
        /// ref and its rows are read straight after the call.
        /// </summary>
        DataTable ListForBrows = new DataTable();

        /// <summary>
        /// Assigned in FormDocumentsUpdate_Load by TranslateForm; buttonOK_Click uses its BaseName
        /// when reporting a failed save.
        /// </summary>
        ResourceManager LocRM;
        OA_BusinessObject.DataBase ActiveDatabase;
        
        /// <summary>
        /// Created in FormDocumentsUpdate_Load. Save and FormClosing read IsDirty to decide whether
        /// to write and whether to ask before closing.
        /// </summary>
        VELVETRO.ClassFormDirtyTracker _dirtyTracker;
        bool isDBCompactEdition;
        SqlConnection DBConnection;
        /// <summary>
        /// Only one of the two connections is set, chosen by isDBCompactEdition in the constructor.
        /// </summary>
        SqlCeConnection DBCeConnection;

        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;

        #endregion
        #region Constructor

        public FormDocumentsUpdate(int pUpdateAction, int pID, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            // The database settings are captured before InitializeComponent so that Init, called
            // after it, can reach the connection and MyORIS_Interface.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase; 
            UpdateAction = pUpdateAction;
            ID = pID;

            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection; else DBConnection = pActiveDatabase.DBConnection;

            MyORIS_Interface = pORIS_Interface;
            
            InitializeComponent();

            ShowInTaskbar = false;
            // ShowInTaskbar is true when the form has no Owner and false otherwise.
            if (this.Owner == null) ShowInTaskbar = true;
            else ShowInTaskbar = false;

            try
            {
                // An exception from Init is recorded in ActiveDatabase rather than thrown.
                // FormDocumentsUpdate_Load later shows it, because it checks ErrorsCount when the
                // form opens.
                Init();
            }
            catch (Exception Ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }
        /// <summary>
        /// Returns false as soon as AddNew or Get fails. In that case it returns before the
        /// controls are filled, and the constructor ignores the result.
        /// </summary>
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            // The date format comes from the user settings, with dd.MM.yyyy as the default. It is
            // applied to both the document date and the validity period so that all three dates
            // display the same way.
            string sDateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyORIS_Interface, true);
            dateTimePickerDate.CustomFormat = sDateFormat;

            oucPeriodAndDays1.CustomDateFormat = sDateFormat;
            oucPeriodAndDays1.CustomDateFormat = sDateFormat;
            oucPeriodAndDays1.ShowDays = false;


            // Only action 0 renames the window; other actions keep the designer title.
            if (UpdateAction == 0) this.Text = "New document";

            switch (UpdateAction)
            {
                case 0:
                    if (!MyDocuments.AddNew(ActiveDatabase)) return false;
                    break;
                case 1:
                    if (!MyDocuments.Get(ID, ActiveDatabase, true)) return false;
                    break;
            }
            textBoxNumber.Text = MyDocuments.Number;
            textBoxSubject.Text = MyDocuments.Subject;
            oucComboButtonComment.textBox1.Text = MyDocuments.Comment;
            // The type box shows only the type's name. The type itself is held as
            // OA_DocumentTypesID in MyDocuments, and the type combo handler sets it.
            oucComboButtonDocumentType.textBox1.Text = MyDocuments.DocumentType;
            textBoxDescription.Text = MyDocuments.Description;
            dateTimePickerDate.Value = MyDocuments.Date;
            oucPeriodAndDays1.DateFrom = MyDocuments.TermOfValidityFrom;
            oucPeriodAndDays1.DateTo = MyDocuments.TermOfValidityTo;
            
            // The persons grid is bound only after the record exists, because it shows
            // MyDocuments.PersonsView, which AddNew or Get prepares.
            SetPersons();

            Cursor.Current = Cursors.Default;
            return true;
        }
        /// <summary>
        /// Binds the linked persons of the document to the grid and turns on insert, update,
        /// delete, search and style support. The second name passed, form name plus view name, is
        /// the key under which the grid's layout is stored, and SaveGridStyle in FormClosing writes
        /// to it.
        /// </summary>
        private void SetPersons()
        {
            dataTreeGridViewPersons.EnableInsert = true;
            dataTreeGridViewPersons.EnableUpdate = true;
            dataTreeGridViewPersons.EnableDelete = true;
            dataTreeGridViewPersons.EnableFined = true;
            dataTreeGridViewPersons.EnableStyle = true;
            dataTreeGridViewPersons.DLL_NameForTranslate = this.GetType().Namespace;
            dataTreeGridViewPersons.SetDataSourse(MyDocuments.PersonsView, ActiveDatabase, null,
                "ViewOA_DocumentLinkedPersons",
                this.Name + "/ViewOA_DocumentLinkedPersons",
                MyORIS_Interface, "", "");
        }
        #endregion
        #region Base event

        private void buttonOK_Click(object sender, EventArgs e)
        {   
            Cursor.Current = Cursors.WaitCursor;

            // Copies every editable control except the document type back into the business
            // object. The type was already written to OA_DocumentTypesID by the type combo
            // handler.
            MyDocuments.Number = textBoxNumber.Text;
            MyDocuments.Subject = textBoxSubject.Text;
            MyDocuments.Comment = oucComboButtonComment.textBox1.Text;
            MyDocuments.Description = textBoxDescription.Text;
            MyDocuments.Date = dateTimePickerDate.Value;
            MyDocuments.TermOfValidityFrom = oucPeriodAndDays1.dateTimePickerFrom.Value;
            MyDocuments.TermOfValidityTo = oucPeriodAndDays1.dateTimePickerTo.Value;


            // New records are always saved. An existing record is saved only when the tracker
            // reports an edit, so closing an unchanged record with Save runs no update. For
            // example, an update with IsDirty false skips Update() but still returns OK.
            if (MyDocuments.UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Update || (MyDocuments.UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty))
                if (!MyDocuments.Update())
                {
                    // On a failed save the form stays open with its edits intact, and the error is
                    // shown.
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
                    
            ID = MyDocuments.ID;

            // The flag is cleared before Close, because Close raises FormClosing, and that handler
            // would otherwise ask whether to discard changes that were just saved.
            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;
            this.Close();
            Cursor.Current = Cursors.Default;
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Order matters here: saved form options are applied and pending errors from the
        /// constructor are shown first, then translation sets LocRM. The dirty tracker is created
        /// last, so that filling and translating the controls does not count as edits.
        /// </summary>
        private void FormDocumentsUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1, false);

            _dirtyTracker = new VELVETRO.ClassFormDirtyTracker(this);

            this.ActiveControl = dateTimePickerDate;
        }
        /// <summary>
        /// Cancels the close when changes are pending and the user declines the prompt. Otherwise
        /// it stores the grid style and form options and clears the dirty flag.
        /// </summary>
        private void FormDocumentsUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text, false))
            {
                e.Cancel = true;
            }
            else
            {
                dataTreeGridViewPersons.SaveGridStyle();

                MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
                _dirtyTracker.IsDirty = false;
            }
        }
        private void FormDocumentsUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so these keys reach it before the focused control.
            // Escape closes the form and Return saves, but both act only when
            // DetectFocusOnFormControll returns true.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) this.Close();
            // Return is excluded in the multiline description box so that it still starts a new
            // line there instead of saving.
            if (e.KeyCode == Keys.Return && this.ActiveControl != textBoxDescription && MyVELVETRO_Tools.DetectFocusOnFormControll(this))        
                buttonOK_Click(null, null);
        }
        private void FormDocumentsUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            ListForBrows = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyDocuments.Dispose();
            MyComments.Dispose();
            MyDocumentTypes.Dispose();
            MyPerson.Dispose();
            // A forced garbage collection runs only when the database setting EnableLaunchGCC is
            // the string "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }
        #endregion

        /// <summary>
        /// Handles three cases: the control asks for its drop-down list, its button was clicked, or
        /// a key ended typing.
        /// </summary>
        private void oucComboButtonDocumentType_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                // Matches the typed text anywhere in the upper-cased type name, with ╚ declared as
                // the LIKE escape character. The result is capped at ComboButtonListItemsCount
                // rows and ordered by Name. For example, typing "inv" gives a pattern of %INV%.
                if (!MyDocumentTypes.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([ViewOA_DocumentTypes].[Name]) Like N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonDocumentType.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Name]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each list row holds the displayed text, the text put into the box, and the
                    // type ID as its third value.
                    e.ComboList.Rows.Add(new object[] {ListForBrows.Rows[i]["Name"].ToString(),
                                                       ListForBrows.Rows[i]["Name"].ToString(),
                                                       ListForBrows.Rows[i]["OA_DocumentTypesID"].ToString()});
                }
            }            
            else
            {   
                if (e.ButtonClicked)
                {
                    // The selection dialog opens with the current type ID passed to it. On OK the
                    // chosen ID is stored, and the name shown is read back from
                    // MyDocuments.DocumentType rather than from the dialog.
                    FormDocumentTypes MyForm = new FormDocumentTypes(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyDocuments.OA_DocumentTypesID.ToString(), "", "", true);
                    if (MyForm.ShowDialog() == DialogResult.OK)
                    {
                        MyDocuments.OA_DocumentTypesID = MyForm.SelectedID;
                        oucComboButtonDocumentType.textBox1.Text = MyDocuments.DocumentType;
                    }
                } else
                {
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {
                        // On Return or Tab the ID is taken from the control's Tag. Escape writes
                        // the stored type name back into the box, dropping whatever was typed.
                        MyDocuments.OA_DocumentTypesID = MyORIS_Tools.GetIntValue(oucComboButtonDocumentType.Tag);
                        oucComboButtonDocumentType.textBox1.Text = MyDocuments.DocumentType;
                    }
                    else if (e.PressedKey == Keys.Escape)
                    {
                        oucComboButtonDocumentType.textBox1.Text = MyDocuments.DocumentType;
                    }
                }
            }
        }
        
        /// <summary>
        /// Comments are free text. The list only offers earlier texts, and the button appends the
        /// chosen comments to whatever is already typed.
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();    
                // Substring match on the upper-cased Comment column, capped and ordered the same
                // way as the type list. These rows have only two values and no ID.
                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonComment.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    e.ComboList.Rows.Add(new object[] {ListForBrows.Rows[i]["Comment"].ToString(),
                                                       ListForBrows.Rows[i]["Comment"].ToString()});
            }   
            else if (e.ButtonClicked)
            {
                FormComments MyForm = new FormComments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, "", "", "", true);
                if (MyForm.ShowDialog() == DialogResult.OK)
                {
                    // SelectedIDs is a comma-separated list. Each ID is looked up in OA_Comments,
                    // and its text is appended with a single space between entries. For example,
                    // IDs "3,7" picked into an empty box give the text of comment 3, a space, then
                    // the text of comment 7.
                    string[] s = MyForm.SelectedIDs.Split(',');
                    for (int i = 0; i < s.Length; i++)
                    {
                        if (oucComboButtonComment.textBox1.Text == "")
                            oucComboButtonComment.textBox1.Text = MyORIS_Tools.GetValue(
                                "Comment",
                                "OA_Comments",
                                "OA_CommentsID=" + s[i],
                                ActiveDatabase.DBCeConnection,
                                ActiveDatabase.DBConnection,
                                ActiveDatabase.CommandTimeout, 
                                null,
                                null);
                        else
                            oucComboButtonComment.textBox1.Text = oucComboButtonComment.textBox1.Text + @" "
                                + MyORIS_Tools.GetValue(
                                "Comment",
                                "OA_Comments",
                                "OA_CommentsID=" + s[i],
                                ActiveDatabase.DBCeConnection,
                                ActiveDatabase.DBConnection,
                                ActiveDatabase.CommandTimeout,
                                null,
                                null);
                    }
                    // Moves the caret to the end of the combined text.
                    oucComboButtonComment.textBox1.SelectionStart = oucComboButtonComment.textBox1.Text.Length;
                }
            }
        }

        private void toolStripButtonAddNewItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewPersons.InsertNewRecord();
        }

        private void toolStripButtonUpdateItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewPersons.StartEditing();
        }

        private void toolStripButtonDeleteItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewPersons.DeleteMarkedRecords();
        }

        /// <summary>
        /// Builds the drop-down for the three person columns of the grid; any other column gets no
        /// list. ForceToChooseFromComboList limits the cell to values from that list.
        /// </summary>
        private void dataTreeGridViewPersons_ComboButtonListNeeded(object sender, VELVETRO.ComboButtonListNeededEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Identity number":
                case "Name":
                case "Clock number":
                    e.ComboList.Clear();
                    e.ForceToChooseFromComboList = true;

                    // One query matches the typed text against all three fields. Name uses a
                    // contains match and Clock number a prefix match. Identity number is a prefix
                    // match unless ComboButtonListEnableItemCodeContecstSearch adds a leading %.
                    // For example, "12" gives 12% or %12% for the identity number, %12% for the
                    // name and 12% for the clock number.
                    if (!MyPerson.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                        "(" +
                        "UPPER([Identity number]) LIKE N'" + (ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch ? "%" : "") + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" +
                        " OR UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" +
                        " OR UPPER([Clock number]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" +
                        ") ", "[Identity number]", false, 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }

                    // Every row is displayed as "identity - name - clock". The second value is the
                    // field of the column being edited, and the third is OA_DebitorCreditorID.
                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                        switch (e.ColumnName)
                        {
                            case "Identity number":
                                e.ComboList.Rows.Add(new object[] {ListForBrows.Rows[i]["Identity number"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString() + " - " + ListForBrows.Rows[i]["Clock number"].ToString(),
                                                                   ListForBrows.Rows[i]["Identity number"].ToString(),
                                                                   ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString()});
                                break;
                            case "Name":
                                e.ComboList.Rows.Add(new object[] {ListForBrows.Rows[i]["Identity number"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString() + " - " + ListForBrows.Rows[i]["Clock number"].ToString(),
                                                                   ListForBrows.Rows[i]["Name"].ToString(),
                                                                   ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString()});
                                break;
                            case "Clock number":
                                e.ComboList.Rows.Add(new object[] {ListForBrows.Rows[i]["Identity number"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString() + " - " + ListForBrows.Rows[i]["Clock number"].ToString(),
                                                                   ListForBrows.Rows[i]["Clock number"].ToString(),
                                                                   ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString()});
                                break;
                        }
                    break;
                default: break;
            }
        }

        private void dataTreeGridViewPersons_ComboButtonButtonClick(object sender, VELVETRO.ComboButtonButtonEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Identity number":
                case "Name":
                case "Clock number":
                    // Starts the picker from the cell's pending tag if there is one, otherwise
                    // from the person ID already stored in that row. The picker is limited to
                    // persons that appear in OA_Employee.
                    string sID = (e.TagValue != "" ? e.TagValue : MyDocuments.PersonsView.Rows[e.RowIndex]["OA_DebitorCreditorID"].ToString());

                    FormPerson MyForm = new FormPerson(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, sID,
                        " [OA_DebitorCreditorID] IN (SELECT [OA_DebitorCreditorID] FROM [OA_Employee] )","", true);

                    if (MyForm.ShowDialog() == DialogResult.OK && MyForm.SelectedIDs != "")
                    {
                        string[] s = MyForm.SelectedIDs.Split(',');
                        // The first selected ID is applied to the selected grid rows further down.
                        // Each remaining ID becomes a new row. For example, with "5,8,9" the
                        // selected rows get 5, and two rows with IDs 8 and 9 are appended.
                        for (int i = 1; i < s.Length; i++)
                        {
                            DataRow myDataRow = MyDocuments.PersonsView.NewRow();
                            MyDocuments.PersonsView.Rows.Add(myDataRow);
                            MyDocuments.PersonsView.Rows[MyDocuments.PersonsView.Rows.Count - 1]["OA_DebitorCreditorID"] = s[i];
                        }

                        int[] iMarketRowIndexes;
                        // The grid's selected indexes are used directly as row indexes into
                        // PersonsView. They are read after the new rows were appended.
                        iMarketRowIndexes = dataTreeGridViewPersons.GetSelectedRowIndexes();
                        for (int i = 0; i < iMarketRowIndexes.Length; i++)
                            MyDocuments.PersonsView.Rows[iMarketRowIndexes[i]]["OA_DebitorCreditorID"] = s[0];

                        switch (e.ColumnName)
                        {
                            case "Identity number":
                                // The cell's editor text is reloaded from the row's own column, so
                                // it shows the row's stored value instead of the typed text.
                                e.CellTextBox.Text = MyDocuments.PersonsView.Rows[e.RowIndex]["Identity number"].ToString();
                                break;
                            case "Name":
                                e.CellTextBox.Text = MyDocuments.PersonsView.Rows[e.RowIndex]["Name"].ToString();
                                break;
                            case "Clock number":
                                e.CellTextBox.Text = MyDocuments.PersonsView.Rows[e.RowIndex]["Clock number"].ToString();
                                break;
                        }
                        // The tag holds the chosen ID, and Finish ends the cell's button handling.
                        e.TagValue = s[0];

                        dataTreeGridViewPersons.Refresh();
                        dataTreeGridViewPersons.CurrentColumnIndex = e.ColumnIndex;

                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase);

                        e.Finish = true;
                    }
                    break;

                default: break;
            }
        }

        /// <summary>
        /// For the three person columns, the chosen person is written into OA_DebitorCreditorID of
        /// the edited row and the grid is refreshed. The grid's own update is then cancelled, so
        /// the typed text never becomes the cell value. Other columns fall through untouched.
        /// </summary>
        private void dataTreeGridViewPersons_BeforeStartUpdate(object sender, VELVETRO.BeforeStartUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                case "Identity number":
                case "Name":
                case "Clock number":
                    if (e.TagValue != "")
                    {
                        // A non-empty tag means a person was picked from the list or the dialog,
                        // and its ID is stored as an integer.
                        MyDocuments.PersonsView.Rows[e.RowIndex]["OA_DebitorCreditorID"] = MyORIS_Tools.GetIntValue(e.TagValue);
                    }
                    else if (e.TagValue == "" && (MyORIS_Tools.GetStringValue(e.NewValue) != MyORIS_Tools.GetStringValue(e.OldValue)))
                    {
                        MyDocuments.PersonsView.Rows[e.RowIndex]["OA_DebitorCreditorID"] = MyORIS_Tools.GetIntValue(e.TagValue);
                    }

                    dataTreeGridViewPersons.Refresh();

                    e.Cancel = true;
          
                    break;

                default: break;
            }
        }
    }
}
