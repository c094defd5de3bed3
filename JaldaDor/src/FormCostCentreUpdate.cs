/*
 * Edits or creates one cost centre record in a dialog. The constructor stores the database
 * connection and either loads or creates the record through Init, or takes a record the caller
 * already prepared. Load fills the sale price type list and then creates the dirty tracker that
 * FormClosing and buttonOK_Click both read, so neither can run before Load. The combo-button
 * handlers for parent, group, city and comment turn a typed or picked value into the fields
 * ParentID, OA_CostCentreGroupID and CityID. buttonOK_Click copies those fields and the text boxes
 * into MyCostCentre and saves it, and FormClosed disposes the helper objects.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;
using VELVETRO;
using System.Windows.Forms.VisualStyles;

namespace JaldaDor
{
    public partial class FormCostCentreUpdate : Form
    {
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// The record being edited. When the constructor receives one from the caller it replaces
        /// this new instance, and FormClosed then leaves it undisposed.
        /// </summary>
        private CostCentre MyCostCentre = new CostCentre();
        private Comments MyComments = new Comments();
        /// <summary>
        /// Scratch object for parent lookups and the parent search list; only its ID and name are
        /// copied into MyCostCentre.
        /// </summary>
        private CostCentre MyParentCostCentre = new CostCentre();
        private City MyCity = new City();
        /// <summary>
        /// Result table shared by the parent, comment and city search lists; each fill reuses it by
        /// ref, so only the latest list's rows are in it.
        /// </summary>
        private DataTable ListForBrows = new DataTable();
        /// <summary>
        /// Record ID passed in by the caller; after OK it holds MyCostCentre.ID, so the caller can
        /// read the ID of a newly created record.
        /// </summary>
        public int ID;
        /// <summary>
        /// 0 creates a new record and 1 loads an existing one, as the switch in Init shows;
        /// overwritten from the record's own action when a record was passed in.
        /// </summary>
        public int UpdateAction;
        /// <summary>
        /// Current parent selection, written to CostCentreParentID on save; 0 after the parent text
        /// is cleared.
        /// </summary>
        public int ParentID = -1;
        /// <summary>
        /// City selection, written to OA_CityID on save and reset to the stored city on Escape.
        /// </summary>
        public int CityID;
        /// <summary>
        /// Set in Init after the record is loaded, so it stays null when Init returns early; its
        /// BaseName is passed to error messages.
        /// </summary>
        System.Resources.ResourceManager LocRM;
        private DataBase ActiveDatabase = null;

        /// <summary>
        /// Created in Load; IsDirty decides whether a new record is saved and whether closing asks
        /// for confirmation.
        /// </summary>
        private ClassFormDirtyTracker _dirtyTracker = null; 
        private SalePriceTypes MySalePriceTypes = new SalePriceTypes();

        /// <summary>
        /// Chooses which one of the two connections below the constructor copies; the other stays
        /// null.
        /// </summary>
        private bool isDBCompactEdition;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        private DORVOTRO_Interface MyORIS_Interface;
        /// <summary>
        /// True when the caller supplied the record: Init skips loading, Load marks the form dirty
        /// and FormClosed does not dispose the record.
        /// </summary>
        private bool BOCostCentreIsExternal = false;
        /// <summary>
        /// False until Load has filled the sale price list, so selection events raised by that
        /// binding are ignored.
        /// </summary>
        private bool FormAlreadyActivated;



        /// <summary>
        /// Separate result table for the cost centre group search, so group lists never overwrite
        /// the shared table above.
        /// </summary>
        private DataTable ListForBrows2 = new DataTable();

        private CostCentreGroup MyCostCentreGroup = new CostCentreGroup();

        /// <summary>
        /// Group selection, written to CostCentreGroupID on save; 0 when the group text is cleared.
        /// </summary>
        public int OA_CostCentreGroupID;




        /// <summary>
        /// pUpdateAction is 0 for a new record or 1 to load pID; pParentID is the parent for a new
        /// record; pCostCentre, when given, is edited as is.
        /// </summary>
        public FormCostCentreUpdate(int pUpdateAction,
                                    int pID, int pParentID,
                                    DataBase pActiveDatabase,
                                    DORVOTRO_Interface pORIS_Interface,
                                    CostCentre pCostCentre = null)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.ActiveDatabase = pActiveDatabase;

            this.ParentID = pParentID;
            this.UpdateAction = pUpdateAction;

            this.ID = pID;

            if (isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyORIS_Interface = pORIS_Interface;

            if(pCostCentre != null)
            {
                BOCostCentreIsExternal = true;
                MyCostCentre = pCostCentre;
            }

            // Must run before Init, because Init writes the record's values into these controls.
            InitializeComponent();
            this.ShowInTaskbar = false;
            // The form shows in the taskbar only when it has no owner at this point.
            if (this.Owner != null)
            {
                this.ShowInTaskbar = false;
            }
            else
            {
                this.ShowInTaskbar = true;
            }
            // Exceptions from Init are logged to ActiveDatabase rather than thrown, so the
            // constructor still returns a form; Load displays any logged errors.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                // Последняя ошибка
                this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Loads or creates the record and copies it into the controls. It returns false when
        /// AddNew or Get fails, leaving the controls empty; the constructor does not check the
        /// result.
        /// </summary>
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            if (!BOCostCentreIsExternal)
            {
                // Any action other than 0 or 1 neither creates nor loads, so the fresh
                // MyCostCentre instance is shown.
                switch (UpdateAction)
                {
                    case 0:
                        if (!MyCostCentre.AddNew(ParentID, ActiveDatabase))
                        {
                            return false;
                        }
                        break;
                    case 1:
                        if (!MyCostCentre.Get(ID, ActiveDatabase))
                        {
                            return false;
                        }
                        break;
                }
            }
            else
            {
                // Takes the numeric action code from the supplied record's enum, so the title
                // check below still works without the switch.
                UpdateAction = MyCostCentre.UpdateAction.GetHashCode();
            }


            if (UpdateAction == 0)
            {
                this.Text = "New Cost Centre";
            }

            // The returned resource manager is kept for error messages in buttonOK_Click and
            // GetAccountByParent.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1);

            // Parent
            oucComboButton1.textBox1.Text = MyCostCentre.ParentCostCentre;
            // The Tag holds the parent ID, which the parent key handler reads on Return or Tab
            // before falling back to the typed name.
            oucComboButton1.textBox1.Tag = MyCostCentre.CostCentreParentID;
            ParentID = MyCostCentre.CostCentreParentID;

            // Name
            textBoxCostCentre.Text = MyCostCentre.CostCentreName;

            // Comment
            oucComboButtonComment.textBox1.Text = MyCostCentre.CostCentreComment;

            // Adddress
            textBoxAddress.Text = MyCostCentre.Address;

            //City
            oucComboButtonCity.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + MyCostCentre.OA_CityID, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
            // The city name is looked up from the OA_City table by ID; CityID and the Tag mirror
            // that ID for the save and the Escape restore.
            CityID = MyCostCentre.OA_CityID;
            oucComboButtonCity.textBox1.Tag = MyCostCentre.OA_CityID;

            // Zip
            textBoxZip.Text = MyCostCentre.Zip;

            //Cost center group
            oucComboButton2.textBox1.Text = MyCostCentre.CostCentreGroup;
            // Tag and OA_CostCentreGroupID keep the group ID that the group handler and
            // buttonOK_Click read.
            oucComboButton2.textBox1.Tag = MyCostCentre.CostCentreGroupID;
            this.OA_CostCentreGroupID = MyCostCentre.CostCentreGroupID;


            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Copies the edited values into MyCostCentre, saves it and closes with OK. The sale price
        /// type is not copied here because its selection handler writes it straight into the
        /// record.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Name
            MyCostCentre.CostCentreName = textBoxCostCentre.Text;

            // Comment
            MyCostCentre.CostCentreComment = oucComboButtonComment.textBox1.Text;

            //Address
           MyCostCentre.Address = textBoxAddress.Text;

            // OA_CityID
            MyCostCentre.OA_CityID = CityID;

            // Zip
            MyCostCentre.Zip = textBoxZip.Text;

            // ParentID and the group ID below come from the lookup handlers, not from the text, so
            // typed but unresolved text does not change them.
            MyCostCentre.CostCentreParentID = ParentID;

            MyCostCentre.CostCentreGroupID = OA_CostCentreGroupID;



            // An existing record is always saved; a new record is saved only when the tracker
            // reports a change. An untouched new record closes with OK without calling Update, and
            // ID still takes MyCostCentre.ID.
            if ((MyCostCentre.UpdateAction != ActionTypeENUM.ActionType_Insert)
                || ((MyCostCentre.UpdateAction == ActionTypeENUM.ActionType_Insert) && this._dirtyTracker.IsDirty)
                )

            {
                // On a failed save the error is shown and the form stays open with the user's
                // input intact.
                if (!MyCostCentre.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            this.ID = MyCostCentre.ID;

            // Cleared so the Close below does not trigger the unsaved-changes prompt in
            // FormClosing.
            _dirtyTracker.IsDirty = false;

            this.DialogResult = DialogResult.OK;
            this.Close();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Goes through FormClosing, so unsaved changes still prompt for confirmation.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Restores the saved form options, builds the sale price list, shows any errors logged so
        /// far, then enables change tracking.
        /// </summary>
        private void FormCostCentreUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI((Form)this, this.Name, MyORIS_Interface);

            // Подготовка меню  SalePriceType
            FillItemsSalePticeTypes();

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Set only after the sale price combo is bound, so its binding-time selection events
            // do not overwrite the record.
            FormAlreadyActivated = true;
            // Created after every control has been filled by Init and by the sale price list
            // above.
            _dirtyTracker = new ClassFormDirtyTracker(this);

            // A supplied record counts as changed from the start, so OK saves it even as an insert
            // and closing asks for confirmation.
            if(BOCostCentreIsExternal)
            {
                _dirtyTracker.IsDirty = true;
            }
        }


        /// <summary>
        /// Hides the sale price label and combo unless the list loads with at least one row.
        /// Otherwise it binds a table with a blank first row, value 0, then one row per type, so
        /// two types give three choices, and selects the record's current type.
        /// </summary>
        private void FillItemsSalePticeTypes()
        {
            comboBoxSalePriceType.Visible = false;
            label15.Visible = false;

            DataTable _ListForBrowse = new DataTable();
            if (!MySalePriceTypes.ListFillData(this.ActiveDatabase, ref _ListForBrowse, 0, "", "", 0))
            {
                return;
            }

            if (_ListForBrowse.Rows.Count == 0)
            {
                return;
            }

            comboBoxSalePriceType.Visible = true;
            label15.Visible = true;
            
            comboBoxSalePriceType.Items.Clear();

            DataTable ListForView = new DataTable();
            ListForView.Columns.Add("Description", typeof(string));
            ListForView.Columns.Add("OA_SalePriceTypesID", typeof(int));

            // The blank row gives the value 0 a visible entry, meaning no sale price type.
            ListForView.Rows.Add("", 0);
            foreach (DataRow Row in _ListForBrowse.Rows)
            {

                // GetIntValue turns the ID column's text into an int for the typed column.
                ListForView.Rows.Add(Row["Description"].ToString(), this.MyORIS_Tools.GetIntValue(Row["OA_SalePriceTypesID"].ToString()));
            }
            comboBoxSalePriceType.DataSource = ListForView;
            comboBoxSalePriceType.DisplayMember = "Description";
            comboBoxSalePriceType.ValueMember = "OA_SalePriceTypesID";

            comboBoxSalePriceType.SelectedValue = MyCostCentre.OA_SalePriceTypesID;
        }

        /// <summary>
        /// When there are unsaved changes and the user declines the prompt, closing is cancelled
        /// and the form stays open.
        /// </summary>
        private void FormCostCentreUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text, false))
            {
                e.Cancel = true;
                return;
            }

            // Reached only when closing goes ahead, so layout options are saved once per actual
            // close.
            MyVELVETRO_Tools.SaveFormOptionsInToUI((Form)this, this.Name, MyORIS_Interface);

            // Stops the sale price handler from reacting to any selection change during teardown.
            FormAlreadyActivated = false;

            _dirtyTracker.IsDirty = false;// для выключения тригера формы
            
        }


        //parent cost centre
        private void oucComboButton1_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // Search list for the parent: it excludes the record itself by ID and matches names
            // starting with the typed text or comments containing it, comparing upper case. Typing
            // "sa" gives the patterns 'SA%' on Name and '%SA%' on Comment.
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!MyParentCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " " + MyCostCentre.IDFieldName + " <>" + MyCostCentre.ID + " AND (UPPER([Name]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚')", "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each row is the display text "Name - Comment", the name put into the box,
                    // and the cost centre ID.
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString() + " - " + ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_CostCentreID"]);
                }
                return;
            }
            if (e.ButtonClicked)
            {
                // The browse dialog opens with the current parent ID passed in; on OK only the
                // first of its comma-separated IDs is used.
                FormCostCentre frmCostCentre = new FormCostCentre(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyCostCentre.CostCentreParentID.ToString());
                if (frmCostCentre.ShowDialog() == DialogResult.OK)
                {
                    string[] Result = frmCostCentre.SelectedIDs.Split(new Char[] { ',' });
                    if (Result.Length >= 0)
                    {
                        // An empty name with a positive ID makes GetAccountByParent load by ID.
                        if(GetAccountByParent("", Int32.Parse(Result[0])))
                        {
                            textBoxCostCentre.Focus();
                        }
                    }
                }
                return;
            }

            // Return and Tab resolve by the Tag ID when it is positive, otherwise by the typed
            // name; an empty name clears the parent.
            if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                int CostCentreID = MyORIS_Tools.GetIntValue(oucComboButton1.textBox1.Tag.ToString());
                if(GetAccountByParent(oucComboButton1.textBox1.Text, CostCentreID))
                {
                    textBoxCostCentre.Focus();
                }
                return;
            }

            // Escape restores only the shown text; ParentID keeps whatever was last resolved.
            if (e.PressedKey == Keys.Escape)
            {
                oucComboButton1.textBox1.Text = MyCostCentre.ParentCostCentre;
                return;
            }
        }


        /// <summary>
        /// Resolves a parent by ID when ByID is positive, otherwise by name; an empty name clears
        /// the parent to 0. On a database error it shows the message and returns false, leaving the
        /// previous parent in place; on success it copies the parent's ID and name into
        /// MyCostCentre, ParentID and the box.
        /// </summary>
        private bool GetAccountByParent(string ByString, int ByID)
        {
            if (ByID > 0)
            {
                MyParentCostCentre.Get(ByID, ActiveDatabase);
            }
            else
            {
                if (ByString == "")
                {
                    MyCostCentre.CostCentreParentID = 0;
                    MyCostCentre.ParentCostCentre = "";
                    ParentID = 0;
                    oucComboButton1.textBox1.Text = "";
                    // Keeps the record's name in step with the text box, since clearing returns
                    // before the usual copy of parent fields.
                    MyCostCentre.CostCentreName = textBoxCostCentre.Text;
                    textBoxCostCentre.Focus();
                    return (true);
                }
                MyParentCostCentre.Get(ByString, ActiveDatabase);
            }
            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                return (false);
            }
            MyCostCentre.CostCentreParentID = MyParentCostCentre.ID;
            MyCostCentre.ParentCostCentre = MyParentCostCentre.CostCentreName;
            ParentID = MyParentCostCentre.ID;
            oucComboButton1.textBox1.Text = MyParentCostCentre.CostCentreName;
            textBoxCostCentre.Focus();
            return (true);
        }

        //for search cost center group
        private void oucComboButton2_Load(object sender, EventArgs e)
        {
        }


        // searchControl cost center group
        private void oucComboButton2_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // Same search pattern as the parent list but with no self-exclusion, filling
            // ListForBrows2 and putting the group ID in each row.
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!MyCostCentreGroup.ListFillData(ActiveDatabase, ref ListForBrows2, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton2.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton2.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows2.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(ListForBrows2.Rows[i]["Name"].ToString() + " - " + ListForBrows2.Rows[i]["Comment"].ToString(), ListForBrows2.Rows[i]["Name"].ToString(), ListForBrows2.Rows[i]["OA_CostCentreGroupID"]);
                }
                return;
            }
            if (e.ButtonClicked)
            {
                // The group browser opens with the current group ID; only the first selected ID is
                // resolved.
                FormCostCentreGroup frmCostCentreGroup = new FormCostCentreGroup(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, OA_CostCentreGroupID.ToString());
                if (frmCostCentreGroup.ShowDialog() == DialogResult.OK)
                {
                    string[] Result = frmCostCentreGroup.SelectedIDs.Split(new Char[] { ',' });
                    if (Result.Length >= 0)
                    {
                        getCostCentreGroupInfo(Int32.Parse(Result[0]), ""); 
                    }
                }
                return;
            }

            // Return and Tab resolve by Tag ID or typed name and then move focus to the address
            // box whatever the result.
            if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                int CostCentreGroupID = MyORIS_Tools.GetIntValue(oucComboButton2.textBox1.Tag.ToString());
                getCostCentreGroupInfo(CostCentreGroupID, oucComboButton2.textBox1.Text);            
                textBoxAddress.Focus();              
                return;
            }

            if (e.PressedKey == Keys.Escape)
            {
                // Escape shows the name of the group last looked up through MyCostCentreGroup.
                oucComboButton2.textBox1.Text = MyCostCentreGroup.Name;
                return;
            }
        } // событие вибора группы затрат



        //номер группы, по номеру или имени
        // кост ценре група
        private void getCostCentreGroupInfo(int IDvalue, string GroupName)
        {
            // Looks up a group by ID when IDvalue is positive, otherwise by name; an empty name
            // clears the selection to 0. On a database error the box and OA_CostCentreGroupID go
            // back to the group stored on MyCostCentre.
            if (IDvalue > 0)
            {
                MyCostCentreGroup.Get(IDvalue, ActiveDatabase);

            }
            else
            {
                if (GroupName == "")
                {
                    oucComboButton2.textBox1.Text = "";

                    oucComboButton2.textBox1.Tag = 0;
                    this.OA_CostCentreGroupID = 0;
                    return;
                }

                MyCostCentreGroup.Get(GroupName, ActiveDatabase);
            }
            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                oucComboButton2.textBox1.Text = MyCostCentre.CostCentreGroup;
                oucComboButton2.textBox1.Tag = MyCostCentre.CostCentreGroupID;
                this.OA_CostCentreGroupID = MyCostCentre.CostCentreGroupID;
                return;
            }

            oucComboButton2.textBox1.Text = MyCostCentreGroup.Name;
            oucComboButton2.textBox1.Tag = MyCostCentreGroup.ID;
            this.OA_CostCentreGroupID = MyCostCentreGroup.ID;
        }
        // кост ценре група



        //comments
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // Suggests existing comments that contain the typed text anywhere; the display and
            // value of each row are both the comment text.
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonComment.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString());
                }
                return;
            }
            if (e.ButtonClicked)
            {
                // The comment browser can return several IDs; each comment is read from
                // OA_Comments and appended with a space, so IDs "3,7" on an empty box give "first
                // second".
                FormComments frmComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface);
                if (frmComments.ShowDialog() == DialogResult.OK)
                {
                    string[] Result = frmComments.SelectedIDs.Split(new Char[] { ',' });
                    for (int i = 0; i < Result.Length; i++)
                    {
                        if (oucComboButtonComment.textBox1.Text == "")
                        {
                            oucComboButtonComment.textBox1.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + Result[i], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
                        }
                        else
                        {
                            oucComboButtonComment.textBox1.Text = oucComboButtonComment.textBox1.Text + " " + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + Result[i], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
                        }
                    }
                    // Moves the caret to the end so further typing continues after the appended
                    // text.
                    oucComboButtonComment.textBox1.SelectionStart = oucComboButtonComment.textBox1.Text.Length;
                }
                return;
            }
            // Return, Tab and Escape change nothing; the comment box keeps its free text, which
            // buttonOK_Click saves.
            if (e.PressedKey == Keys.Return)
            {
                return;
            }
            if (e.PressedKey == Keys.Tab)
            {
                return;
            }
            if (e.PressedKey == Keys.Escape)
            {
                return;
            }
        }

        //city
        private void oucComboButtonCity_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // City suggestions match names starting with the typed text, upper case, with no
            // explicit order.
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!MyCity.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCity.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_CityID"].ToString());
                }
                return;
            }
            if (e.ButtonClicked)
            {
                // The city browser opens with the current CityID; the first selected ID sets
                // CityID and Tag, and the name is read from OA_City.
                FormCity frmCity = new FormCity(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, CityID.ToString());
                if (frmCity.ShowDialog() == DialogResult.OK)
                {
                    string[] Result = frmCity.SelectedIDs.Split(new Char[] { ',' });
                    if (Result.Length >= 0)
                    {                        
                        CityID = MyORIS_Tools.GetIntValue(Result[0]);
                        oucComboButtonCity.textBox1.Tag = CityID;
                        oucComboButtonCity.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + Result[0], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
                    }
                }
                return;
            }
            if (e.PressedKey == Keys.Return)
            {
                // Return and Tab take CityID from the control's Tag through GetIntValue; the typed
                // text is not looked up.
                int CityIDValue = MyORIS_Tools.GetIntValue(oucComboButtonCity.Tag.ToString());
                {
                    CityID = MyORIS_Tools.GetIntValue(oucComboButtonCity.Tag.ToString());
                }
                return;
            }
            if (e.PressedKey == Keys.Tab)
            {
                int CityIDValue = MyORIS_Tools.GetIntValue(oucComboButtonCity.Tag.ToString());
                {
                    CityID = MyORIS_Tools.GetIntValue(oucComboButtonCity.Tag.ToString());
                }
                return;
            }

            // Escape restores name, CityID and Tag from the record's OA_CityID, which changes only
            // when OK saves.
            if (e.PressedKey == Keys.Escape)
            {
                oucComboButtonCity.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + MyCostCentre.OA_CityID, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
                CityID = MyCostCentre.OA_CityID;
                oucComboButtonCity.textBox1.Tag = MyCostCentre.OA_CityID;
                return;
            }
        }


        /// <summary>
        /// Writes the chosen type straight into MyCostCentre once Load has finished; the blank row
        /// yields 0.
        /// </summary>
        private void comboBoxSalePriceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated)
            {
                return;
            }
            this.MyCostCentre.OA_SalePriceTypesID = MyORIS_Tools.GetIntValue(comboBoxSalePriceType.SelectedValue.ToString());
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, this.ActiveDatabase, "", true);
        }

        /// <summary>
        /// KeyPreview lets the form see keys first: Escape closes and Return saves only when
        /// DetectFocusOnFormControll returns true for the focused control.
        /// </summary>
        private void FormCostCentreUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                this.Close();
            }

            if ((e.KeyCode == Keys.Return) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                // Null sender and arguments are fine because buttonOK_Click uses neither.
                this.buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Drops the result tables and disposes every helper object; MyCostCentre is disposed only
        /// when this form created it, since the caller owns a supplied record.
        /// </summary>
        private void FormCostCentreUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            ListForBrows = null;
            ListForBrows2 = null;

            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            if (!BOCostCentreIsExternal)
            {
                MyCostCentre.Dispose();
            }
            MyComments.Dispose();
            MyParentCostCentre.Dispose();
            MyCity.Dispose();
            MySalePriceTypes.Dispose();
            MyCostCentreGroup.Dispose();
            // A forced collection runs only when the database's EnableLaunchGCC setting is "1".
            if (this.ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }

    }

}
