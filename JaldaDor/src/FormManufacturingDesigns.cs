/*
 * Shows manufacturing designs in a DataTreeGridView and lets the user choose rows from it. The
 * constructor stores the mode, filter and sort, sets the title and buttons, and runs Init, which
 * fills ListDataTable through the virtual List members, binds it to the grid and marks the rows
 * from the incoming SelectedIDs. A subclass overrides ListFillData, ListViewName, ListIDFieldName,
 * ListDispose and ListTitle to run the same flow over another business object. OK turns the
 * selected rows into IDs and closes with DialogResult.OK; closing saves grid and form settings,
 * and FormClosed disposes the tools and the list's object.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;

namespace JaldaDor
{
    /// <summary>
    /// Manufacturing designs: the list that the macros' Interface opens as a chooser; SelectedIDs (comma
    /// separated) and SelectedID hold the rows chosen with OK. The list has no BOM grid, so the BOM
    /// row given for the cursor has nowhere to stand. FormManufacturingPlannings shows the plannings
    /// the same way, over its own business object.
    /// </summary>
    public partial class FormManufacturingDesigns : Form
    {
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private OA_BusinessObject.ManufacturingDesign MyManufacturingDesign = new OA_BusinessObject.ManufacturingDesign();
        /// <summary>
        /// Filled once in Init and bound to the grid; OK reads IDs back through the grid's
        /// SourceDataTable.
        /// </summary>
        private DataTable ListDataTable = new DataTable();
        protected DataBase ActiveDatabase;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// In MDIChildForm mode the KeyDown handler returns at once, so Escape does not close the
        /// form.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        protected string Filter;
        /// <summary>
        /// Used both by ListFillData and by SetDataSourse.
        /// </summary>
        protected string SORT_String;

        /// <summary>
        /// Set only by OK, from the first entry of SelectedIDs.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// For example, choosing rows whose IDs are 7 and 12 leaves "7,12" here after OK.
        /// </summary>
        public string SelectedIDs = "";

        public FormManufacturingDesigns(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true, int pOA_ManufacturingDesignBOMIDForSetCursor = 0)
        {
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;

            InitializeComponent();
            // Taken from the runtime type, so a subclass saves its form options and grid settings
            // under its own class name.
            Name = GetType().Name;
            // ListTitle and Init's virtual calls run inside the base constructor, so an override
            // runs before the subclass constructor body and can use only fields set by their
            // declarations.
            Text = ListTitle;

            // Both buttons are shown or hidden together by pShowChooseButton.
            buttonOK.Visible = pShowChooseButton;
            buttonClose.Visible = pShowChooseButton;

            // Errors from Init are recorded in ActiveDatabase; Load shows them.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name, "", "", 0);
            }
        }

        // the list's business object
        protected virtual bool ListFillData(ref DataTable List) { return MyManufacturingDesign.ListFillData(ActiveDatabase, ref List, 0, Filter, SORT_String); }
        /// <summary>
        /// The view name goes to the grid; the ID field names the column read on OK and matched
        /// when marking SelectedIDs.
        /// </summary>
        protected virtual string ListViewName { get { return MyManufacturingDesign.ViewName; } }
        protected virtual string ListIDFieldName { get { return MyManufacturingDesign.IDFieldName; } }
        /// <summary>
        /// Called from FormClosed, so an override disposes the subclass's own business object.
        /// </summary>
        protected virtual void ListDispose() { MyManufacturingDesign.Dispose(); }
        // the title, translated with the form
        protected virtual string ListTitle { get { return Text; } }

        private void Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            // On failure the error is shown at once, and the grid is still bound to whatever
            // ListDataTable holds.
            if (!ListFillData(ref ListDataTable))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.DLL_NameForTranslate = GetType().Namespace;
            dataTreeGridView1.SetDataSourse(ListDataTable, ActiveDatabase, null, ListViewName, Name, MyDORVOTRO_Interface, "", SORT_String);

            // The rows the caller passed in are the ones marked when the list opens.
            if (SelectedIDs != "")
            {
                // Marks each row whose ListIDFieldName value appears in the comma separated
                // SelectedIDs.
                MyVELVETRO_Tools.SelectMultipleCellsByID(SelectedIDs, dataTreeGridView1, ListIDFieldName);
            }

            MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
            Cursor.Current = Cursors.Default;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            int[] RowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            // With no selected row the grid signals a required value and the list stays open.
            if (RowIndexes == null || RowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // Reset so the chosen IDs replace the ones passed in rather than adding to them.
            SelectedIDs = "";
            for (int i = 0; i < RowIndexes.Length; i++)
            {
                // A comma goes before every ID but the first: rows with IDs 7, 12 and 30 build
                // "7", then "7,12", then "7,12,30".
                if (SelectedIDs != "")
                    SelectedIDs += ",";
                // The indexes are used against SourceDataTable, so they refer to the bound table's
                // rows.
                SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][ListIDFieldName];
            }
            // Taken from the first selected index, not the smallest ID; for "12,7" SelectedID is
            // 12.
            SelectedID = MyDORVOTRO_Tools.GetIntValue(SelectedIDs.Split(',')[0]);

            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Under ShowDialog, closing without setting DialogResult returns Cancel, and
            // SelectedIDs keeps the value passed in.
            Close();
        }

        private void FormManufacturingDesigns_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
        }

        private void FormManufacturingDesigns_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Grid settings and form options are saved on every close, whether or not a row was
            // chosen.
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);
        }

        private void FormManufacturingDesigns_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            ListDispose();
        }

        private void FormManufacturingDesigns_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { return; }
            // Escape closes only when DetectFocusOnFormControll returns true; KeyPreview lets the
            // form see the key first.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
        }
    }
}
