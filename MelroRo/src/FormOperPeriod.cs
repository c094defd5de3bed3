/*
 * Shows operation periods from OA_BusinessObject.OperPeriods in a tree grid, either as an MDI
 * child or as a selection dialog. Both constructors store the database, the matching connection
 * and the interface, then call Init. Init lays the form out for its mode, loads the saved filter
 * and sort, fills DataTableList, computes the "Operation period" column and binds the grid. When
 * the grid asks for a refresh, RefreshGrid rebuilds the table and the column. Edits open
 * FormOperPeriodUpdate through CallFormUpdate. On closing the form saves its settings and raises
 * GetOperPeriodID with SelectedIDs and the OKClicked flag.
 */
using OA_InterfaceOptions;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Resources;

namespace MelroRo
{
    public partial class FormOperPeriod : Form, VELVETRO.TranslateMDI
    {
        /// <summary>
        /// Passed as the last argument of SetDataSourse, together with the tool strips and the
        /// Tools menu that the grid drives.
        /// </summary>
        string TaskMenuGUID = "eca5f7b5-bc83-4d12-a3d0-066b9b7cd040";

        /// <summary>
        /// Raised once, from FormClosing through OnGetOperPeriodtID, to return SelectedIDs and
        /// OKClicked to the caller.
        /// </summary>
        public event GetOperPeriodIDEventHandler GetOperPeriodID; // Event for return value

        protected virtual void OnGetOperPeriodtID(GetOperPeriodIDEventArgs e)
        {
            // Raising only when a handler is attached avoids a NullReferenceException when no
            // caller has subscribed.
            if (GetOperPeriodID != null)
            {
                GetOperPeriodID(this, e);
            }
        }

        /// <summary>
        /// FilterXML holds the filter as XML and is what the grid and the saved setting receive.
        /// Filter holds the WHERE clause that GetWHERE_From_FilterXML derives from it. In selection
        /// mode the caller's filter string first lands in Filter, and Init then moves it into
        /// FilterXML.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";
        string Filter = "";

        /// <summary>
        /// These helpers live as long as the form and are disposed in FormOperPeriod_FormClosed.
        /// </summary>
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        OA_BusinessObject.OperPeriods MyOperPeriods = new OA_BusinessObject.OperPeriods();

        /// <summary>
        /// Forms part of every settings key, so filters and sorts are stored separately for each
        /// database.
        /// </summary>
        string DBName;
        OA_BusinessObject.DataBase ActiveDatabase;
        ResourceManager LocRM;

        /// <summary>
        /// Decides which of the two connection fields a constructor fills; the other one stays
        /// null.
        /// </summary>
        bool isDBCompactEdition;

        System.Data.SqlClient.SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;

        /// <summary>
        /// The grid's data source. RefreshGrid replaces it, and FormClosed sets it to null.
        /// FieldDescription holds the column metadata returned by ListFillData, plus the ID entry
        /// that Init appends.
        /// </summary>
        DataTable DataTableList = new DataTable();
        DataTable FieldDescription = new DataTable();

        OA_InterfaceOptions.ORIS_Interface MyORIS_Interface;
        
        /// <summary>
        /// Comma-style list of IDs that the caller passes in. Load uses it to preselect rows, and
        /// it is returned through GetOperPeriodID.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Only the second constructor sets this. The first leaves it false, so a selection-mode
        /// form built that way hides both buttons and ignores Enter.
        /// </summary>
        bool ShowChooseButton;
        OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Sent back in GetOperPeriodIDEventArgs when the form closes.
        /// </summary>
        bool OKClicked; // The user has clicked the Choose button

        // Translated period descriptions
        string UL;
        /// <summary>
        /// Filled by TranslatePeriods and returned by GetPeriodDescription for the type codes U, D,
        /// W, M, Q, Y and P.
        /// </summary>
        string CD;
        string CW;
        string CM;
        string CQ;
        string CY;
        string PP;

        /// <summary>
        /// Default used until TranslatePeriods and TranslateMDIForm replace it with the user's
        /// DateFormat setting.
        /// </summary>
        string DateFormat = "dd.MM.yyyy";

        /// <summary>
        /// Created at the end of Init from the grid font. CellFormatting assigns them to cells in
        /// columns 0 and 1.
        /// </summary>
        System.Drawing.Font BoldFont;
        System.Drawing.Font RegularFont;

        /// <summary>
        /// Constructor for Selection form mode
        /// </summary>
        /// <param name="pOAFormShowMode"></param>
        /// <param name="pActiveDatabase"></param>
        /// <param name="pORIS_Interface"></param>
        public FormOperPeriod(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.ORIS_Interface pORIS_Interface)
        {
            //For Compact or MSSQL version of database
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            //*********************************************************************************

            OAFormShowMode = pOAFormShowMode;
            // This overload leaves SelectedIDs, Filter and SORT_String at their empty defaults, so
            // Init uses only saved settings.
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            //For Compact or MSSQL version
            if (isDBCompactEdition)
            {
                // Only the connection that matches the database edition is kept.
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            //*********************************************************************************
            MyORIS_Interface = pORIS_Interface;

            // Init loads data, so the wait cursor is set before the controls are built; Init sets
            // it back to Default when it ends.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // Must run before Init, because Init moves, resizes and configures the designer
            // controls.
            InitializeComponent();

            this.ShowInTaskbar = false;

            // Initialization
            try { Init(); }
            catch (Exception e)
            {
                // Init failures are logged into the database's error list instead of being thrown,
                // so the form is still created. Load shows these errors when ErrorsCount is above
                // zero.
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        /// <summary>
        /// Constructor for Selection form mode
        /// </summary>
        /// <param name="pOAFormShowMode"></param>
        /// <param name="pActiveDatabase"></param>
        /// <param name="pORIS_Interface"></param>
        /// <param name="pSelectedIDs"></param>
        /// <param name="pFilter_String"></param>
        /// <param name="pSORT_String"></param>
        /// <param name="pShowChooseButton"></param>
        public FormOperPeriod(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.ORIS_Interface pORIS_Interface,
            string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            //For Compact or MSSQL version of database
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            //*********************************************************************************

            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            MyORIS_Interface = pORIS_Interface;

            // A call with exactly three arguments binds to the first constructor, because C#
            // prefers the overload that needs no default arguments.
            ShowChooseButton = pShowChooseButton;
            // Null arguments become empty strings, so the later SORT_String.Equals("") check and
            // the settings calls never get null.
            SelectedIDs = pSelectedIDs ?? "";
            Filter = pFilter_String ?? "";
            SORT_String = pSORT_String ?? "";

            //For Compact or MSSQL version
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            //*********************************************************************************

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // Same order as the first constructor: controls first, then Init.
            InitializeComponent();
            this.ShowInTaskbar = false;


            // Initialization
            try { Init(); }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Sets the layout for the mode, enables the grid features, picks the filter and sort,
        /// loads and labels the rows, and binds the grid. TranslatePeriods must run before
        /// FillOperPeriodField, because the labels come from UL to PP and DateFormat.
        /// </summary>
        private void Init()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // ************  Set form display mode ************************************
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // As an MDI child the form has no Choose or Close button, and the grid fills the
                // whole client area.
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            // ************  Use Selection Mode ********************************************
            {
                this.MinimizeBox = false;

                toolStripAction.Visible = true;
                toolStripTools.Visible = true;
                toolStripMiscellaneous.Visible = true;

                // With AutoSize off, each strip keeps its designer width (156, 276 and 66 pixels),
                // so the positions computed next stay fixed.
                toolStripAction.AutoSize = false;
                toolStripTools.AutoSize = false;
                toolStripMiscellaneous.AutoSize = false;

                // With the designer sizes, Action sits at X 4, Tools at 4+156=160, Miscellaneous
                // at 160+276=436, and the grid top is 9+25=34.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // Without buttons the grid also takes the button row. With the designer sizes
                    // the height is 344-9-25+24-2=332, so the grid reaches 366, which is 2 pixels
                    // above where the buttons ended.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    // With the buttons shown, the height is 344-9-25-2=308, so the grid, starting
                    // at 34, ends at 342, just above buttonOK at 344.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }
            // ************ End Selection Mode ********************************************
            // ************ End Set form display mode ************************************

            // Initialise UserControl DataTreeGridView w/Events and Properties
            //-----------------------------------------------------------------
            dataTreeGridView1.EnableUpdate = true;
            // These flags are set before SetDataSourse, which receives the tool strips and the
            // menu these features use.
            dataTreeGridView1.EnableQuickSearch = true;

            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;

            dataTreeGridView1.EnableDrillDown = true;

            dataTreeGridView1.EnableCollapsAll = true;
            dataTreeGridView1.EnableExpandAll = true;
            //-----------------------------------------------------------------
            // END Initialise UserControl DataTreeGridView w/Events and Properties

            //Load Filter and sort information
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // An MDI child drops the designer minimum size so that the parent can size it
                // freely.
                this.MinimumSize = new Size(0, 0);
                // The MDI filter and sort are read from keys "FormOperPeriod/<database>", the same
                // keys FormClosing writes.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);

                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // In selection mode the caller's filter string is taken as filter XML. The saved
                // sort, under a separate "/Selection" key, is used only when the caller gave none.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String.Equals(""))
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }
            }
            //*****************************************

            // Fill table with operation periods
            if (!MyOperPeriods.ListFillData(ActiveDatabase, ref DataTableList, ref FieldDescription, 0, 0))
            {
                // If loading fails, the errors are shown and Init goes on with whatever the table
                // holds.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            TranslatePeriods();
            FillOperPeriodField();

            // Appends an ID column entry whose twelve values follow the column layout that
            // CreateFieldDescriptionTable prepares.
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref FieldDescription);
            FieldDescription.Rows.Add(new object[] { "ID", "ID", "ID", "", "", "", false, true, false, false, false, 0 });

            // Gives the grid the namespace "MelroRo", the same resource name that TranslatePeriods
            // uses.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            dataTreeGridView1.SetDataSourse(DataTableList, ActiveDatabase, FieldDescription, MyOperPeriods.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String,
                toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            TranslateMDIForm();

            SetFontToGrid();

            // Derived from the grid font so that bold and regular cells differ only in weight.
            BoldFont = new System.Drawing.Font(dataTreeGridView1.Font, FontStyle.Bold);
            RegularFont = new System.Drawing.Font(dataTreeGridView1.Font, FontStyle.Regular);

            System.Windows.Forms.Cursor.Current = Cursors.Default;
            // Shows any errors collected while Init ran.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// RefreshGrid - Refresh The Grid (and DataTable that the grid is bound to)
        /// </summary>
        private void RefreshGrid()
        {
            // remove reference to DataTableList here       
            DataTableList = null;

            // Refresh garbage collection
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                // A forced collection runs only when the database setting EnableLaunchGCC is "1".
                GC.Collect();
            }

            // Re-create DataTable
            DataTableList = new DataTable();

            // Re-populate the DataTable
            MyOperPeriods.ListRefresh(ref DataTableList, ref FieldDescription);

            // Errors from ListRefresh are shown before the derived column is filled in again.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            SetFontToGrid();

            // The new table comes without computed period labels, so every row is labelled again.
            FillOperPeriodField();
        }
        private void FillOperPeriodField()
        {
            // A row with a non-blank Type gets its own label. A row with a blank Type takes the
            // label of its nearest ancestor whose Type is set.
            foreach (DataRow dRow in DataTableList.Rows)
            {
                string PeriodID = dRow["ID"].ToString();

                if (dRow["Type"].ToString().Trim() != "")
                {
                    dRow["Operation period"] = GetPeriodDescription(dRow["Type"].ToString(), dRow);
                }
                else
                {
                    dRow["Operation period"] = getPeriodFromHigtLevel(dRow["ParentID"].ToString());
                }
            }

            // Marks the computed labels as unchanged, so they do not count as pending edits to the
            // rows.
            DataTableList.AcceptChanges();
        }
        private string GetPeriodDescription(string Type, DataRow RowForInf)
        {
            // Type is matched exactly and not trimmed, so a code with surrounding spaces falls to
            // default and gives an empty string.
            switch (Type)
            {
                case "F":
                    // A fixed period needs both dates; if either is DBNull the switch breaks and
                    // the method returns an empty string.
                    if (!System.DBNull.Value.Equals(RowForInf["DateFrom"]) && !System.DBNull.Value.Equals(RowForInf["DateTo"]))
                    {
                        DateTime dFrom;
                        DateTime dTo;

                        // The dates are parsed from their string form with the current culture and
                        // then written in DateFormat. With "dd.MM.yyyy" the result is two such
                        // dates joined by " - ".
                        dFrom = DateTime.Parse( RowForInf["DateFrom"].ToString());
                        dTo = DateTime.Parse(RowForInf["DateTo"].ToString());

                        return dFrom.ToString(DateFormat) + " - " + dTo.ToString(DateFormat);
                    }
                    else
                    {
                        break;
                    }
                case "U":
                    return UL;
                case "D":
                    return CD;
                case  "W":
                    return CW;
                case  "M":
                    return CM;
                case  "Q":
                    return CQ;
                case  "Y":
                    return CY;
                case  "P":
                    return PP;
                default:
                    return "";
            }

            return "";
        }
        /// <summary>
        /// Looks up the parent row by ID and recurses upward. The recursion ends only at a row with
        /// a non-blank Type or at a ParentID that is not in the table, such as a blank root parent.
        /// </summary>
        private string getPeriodFromHigtLevel(string ParentID)
        {
            int i = MyORIS_Tools.FindInDataTable(DataTableList, "ID", ParentID, 0, false);
            // FindInDataTable gives -1 when no row has that ID, and the label is then empty.
            if (i == -1)
            {
                return "";
            }

            if (DataTableList.Rows[i]["Type"].ToString().Trim() != "")
            {
                return GetPeriodDescription(DataTableList.Rows[i]["Type"].ToString(), DataTableList.Rows[i]);
            }
            else
            {
                string ParrentID = DataTableList.Rows[i]["ID"].ToString();
                return getPeriodFromHigtLevel(DataTableList.Rows[i]["ParentID"].ToString());
            }
        }

        private void SetFontToGrid()
        {
            DataGridViewCellStyle newCellStyle = new DataGridViewCellStyle();
            newCellStyle.Font = new Font(dataTreeGridView1.treeGridView1.Font.FontFamily, dataTreeGridView1.treeGridView1.Font.Size, FontStyle.Bold);
        }

        /// <summary>
        /// Translates the form's controls and keeps the returned ResourceManager in LocRM. It also
        /// reloads DateFormat from the user settings.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
            DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyORIS_Interface, true);
        }

        /// <summary>
        /// Translates the period labels once per Init. The "MelroRo" resource name matches
        /// DLL_NameForTranslate.
        /// </summary>
        public void TranslatePeriods()
        {
            UL = MyVELVETRO_Tools.TranslateString("Unlimited", MyORIS_Interface, "MelroRo");
            CD = MyVELVETRO_Tools.TranslateString("Current day", MyORIS_Interface, "MelroRo");
            CW = MyVELVETRO_Tools.TranslateString("Current week", MyORIS_Interface, "MelroRo");
            CM = MyVELVETRO_Tools.TranslateString("Current month", MyORIS_Interface, "MelroRo");
            CQ = MyVELVETRO_Tools.TranslateString("Current quarter", MyORIS_Interface, "MelroRo");
            CY = MyVELVETRO_Tools.TranslateString("Current year", MyORIS_Interface, "MelroRo");
            PP = MyVELVETRO_Tools.TranslateString("Programable period", MyORIS_Interface, "MelroRo");

            DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyORIS_Interface, true);
        }


        #region FormEvents

        private void FormOperPeriod_Load(object sender, EventArgs e)
        {
            // Restores the form options saved by SaveFormOptionsInToUI in FormClosing.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // Shows the errors logged while the constructor ran, including an exception caught
            // from Init.
            if (ActiveDatabase.ErrorsCount() > 0) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true); }

            // Restore Selected ID's if there are any
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(this.SelectedIDs), dataTreeGridView1, this.MyOperPeriods.IDFieldName);
        }

        /// <summary>
        /// MDI mode saves both filter and sort. Selection mode saves only the sort, under its
        /// "/Selection" key, so the caller's filter never overwrites the MDI filter. The event is
        /// raised last, after all settings are saved.
        /// </summary>
        private void FormOperPeriod_FormClosing(object sender, FormClosingEventArgs e)
        {
            // ***************  Set last filter options ***************
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + this.DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + this.DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }

            // ***************  Save grid styles ***************
            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            OnGetOperPeriodtID(new GetOperPeriodIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// The grid requests fresh data. The form rebuilds DataTableList with its labels and hands
        /// the new table back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            this.RefreshGrid();

            e.pDatatable = this.DataTableList;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        
        private void dataTreeGridView1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
        }

        private string FillOperPerodField(int DestIndex)
        {

            switch (dataTreeGridView1.SourceDataTable.Rows[DestIndex]["Type"].ToString())
            {

                case "F":

                    return dataTreeGridView1.SourceDataTable.Rows[DestIndex]["DateFrom"].ToString();

                case "U":
                    return UL;
                case "":
                    return "";
                case "D":
                    return CD;
                case "W":
                    return CW;
                case "M":
                    return CM;
                case "Q":
                    return CQ;
                case "Y":
                    return CY;
                case "P":
                    return PP;
                default:
                    return "";
            }
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu starts grid editing, while the toolbar button goes straight to
            // CallFormUpdate.
            dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            CallFormUpdate(1);
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }
        
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void collapsAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CollapsAll();
        }

        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ExpandAll();
        }


        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            // Cancels the grid's own update, so all editing goes through FormOperPeriodUpdate.
            e.Cancel = true;

            CallFormUpdate(1);
        }

        /// <summary>
        /// Opens the period editor for the current row and, after OK, refreshes the grid and
        /// returns to the cell that was current. An action of 2 returns at once; any other value
        /// goes on.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction)
        {
            if (pUpdateAction == 2) { return; }         // NEW

            // The cell position is captured before the dialog, because the refresh rebuilds the
            // grid rows.
            int CallerColIndex = dataTreeGridView1.GetGridViewColIndex();
            int CallerRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int OperPeriodID = 0;
            int DepartmentID = -1;
            int OI_UsersID = -1;

            // With no valid current row, the defaults stay at ID 0 and department and user -1.
            // CurrentRowIndex is used directly as a row index into SourceDataTable.
            if (dataTreeGridView1.CurrentRowIndex >= 0 && dataTreeGridView1.CurrentRowIndex < dataTreeGridView1.SourceDataTable.Rows.Count)
            {
                OperPeriodID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyOperPeriods.IDFieldName].ToString());
                DepartmentID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_DepartmentsID"].ToString());
                OI_UsersID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_UsersID"].ToString());
            }

            int FormMode = 0; // 0-New, 1 - Open/Update
            // Example: a current row with ID 7 opens in update mode 1, while no selection gives ID
            // 0 and opens mode 0 for a new period.
            if (OperPeriodID > 0)
            {
                FormMode = 1;   // Open/Update form
            }

            FormOperPeriodUpdate fOperPeriodUpdate = new FormOperPeriodUpdate(FormMode, OperPeriodID, DepartmentID, OI_UsersID ,
                this.ActiveDatabase, this.MyORIS_Interface, false);

            if (fOperPeriodUpdate.ShowDialog() == DialogResult.OK)
            {
                // Only an OK result triggers the refresh and restores the cursor; a cancelled
                // dialog leaves the grid as it is.
                dataTreeGridView1.RefreshGrid();

                dataTreeGridView1.SetCursor(CallerColIndex, CallerRowIndex);
                dataTreeGridView1.Focus();
            }
        }


        /// <summary>
        /// Column 0 is bold for rows with a department ID above zero. Column 1 is bold when the row
        /// has its own Type, not one inherited from a parent.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0)
                {
                    int DataTableIndex;

                    // Maps the visible grid row to its index in SourceDataTable; -1 means there is
                    // no data row.
                    DataTableIndex = dataTreeGridView1.GetTableIndex(e.RowIndex);

                    if (DataTableIndex != -1)
                    {
                        if (MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[DataTableIndex]["OA_DepartmentsID"].ToString()) > 0)
                        {
                            e.CellStyle.Font = BoldFont;
                        }
                        else
                            e.CellStyle.Font = RegularFont;
                    }
                }

                if (e.ColumnIndex == 1)
                {
                    int DataTableIndex2;
                    DataTableIndex2 = dataTreeGridView1.GetTableIndex(e.RowIndex);
                    if (DataTableIndex2 != -1)
                    {
                        if (dataTreeGridView1.SourceDataTable.Rows[DataTableIndex2]["Type"].ToString().Trim() != "")
                        {
                            e.CellStyle.Font = BoldFont;
                        }
                        else
                            e.CellStyle.Font = RegularFont;
                    }
                }
            }
            catch { }
        }

        #endregion
        
        /// <summary>
        /// The designer sets KeyPreview, so the form sees these keys before the focused control.
        /// MDI children ignore them.
        /// </summary>
        private void FormOperPeriod_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { return; }

            // ********************************************************
            // Listen to key for Esc
            if (e.KeyCode == Keys.Escape)
            {
                // Esc closes the dialog only when DetectFocusOnFormControll agrees for the current
                // focus.
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    this.Close();
                }
            }

            // Listen to key for Enter
            if (e.KeyCode == Keys.Return)
            {
                // Enter acts as Choose only when the Choose button is shown, calling its handler
                // with null arguments.
                if (ShowChooseButton)
                {
                    if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    {
                        buttonOK_Click(null, null);
                    }
                }
                
            }
            // ********************************************************
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            // Only a newly created style is saved straight away; FormClosing saves the style in
            // every case.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        /// <summary>
        /// Shared by the menu item and the toolbar button so that both open the same options
        /// dialog.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
        }

        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
        }

        private void FormOperPeriod_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after FormClosing, so the settings and grid style are already saved before the
            // table, the helpers and the grid are released.
            DataTableList = null;
            FieldDescription = null;

            // Clean UserControl Resources
            MyVELVETRO_Tools.Dispose(); MyORIS_Tools.Dispose();
            MyOperPeriods.Dispose(); dataTreeGridView1.Dispose();
            // END Clean UserControl Resources

            // Force garbage cleanup
            if (ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); }
        }
    }
}
