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
    /// Budget entries: the list that the callers open as a chooser; SelectedIDs (comma separated) and
    /// SelectedID hold the rows chosen with OK.
    /// </summary>
    public partial class FormBudgetEntries : Form
    {
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private OA_BusinessObject.BudgetEntries MyBudgetEntries = new OA_BusinessObject.BudgetEntries();
        private DataTable ListDataTable = new DataTable();
        private DataBase ActiveDatabase;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private OAFormShowModeENUM OAFormShowMode;
        private DPCCstruct MyDPCCstruct;
        private string Filter;
        private string SORT_String;

        public int SelectedID;
        public string SelectedIDs = "";

        public FormBudgetEntries(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, DPCCstruct pDPCC, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", string pSelectedColumnName = "", bool pShowChooseButton = true)
        {
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            MyDPCCstruct = pDPCC;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;

            InitializeComponent();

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

        private void Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            if (!MyBudgetEntries.ListFillData(ActiveDatabase, ref ListDataTable, MyDPCCstruct, 0, Filter, SORT_String))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.DLL_NameForTranslate = GetType().Namespace;
            dataTreeGridView1.SetDataSourse(ListDataTable, ActiveDatabase, null, MyBudgetEntries.ViewName, Name, MyDORVOTRO_Interface, "", SORT_String);

            // The rows the caller passed in are the ones marked when the list opens.
            if (SelectedIDs != "")
            {
                MyVELVETRO_Tools.SelectMultipleCellsByID(SelectedIDs, dataTreeGridView1, MyBudgetEntries.IDFieldName);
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

            SelectedIDs = "";
            for (int i = 0; i < RowIndexes.Length; i++)
            {
                if (SelectedIDs != "")
                    SelectedIDs += ",";
                SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyBudgetEntries.IDFieldName];
            }
            SelectedID = MyDORVOTRO_Tools.GetIntValue(SelectedIDs.Split(',')[0]);

            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormBudgetEntries_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
        }

        private void FormBudgetEntries_FormClosing(object sender, FormClosingEventArgs e)
        {
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);
        }

        private void FormBudgetEntries_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyBudgetEntries.Dispose();
        }

        private void FormBudgetEntries_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { return; }
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
        }
    }
}
