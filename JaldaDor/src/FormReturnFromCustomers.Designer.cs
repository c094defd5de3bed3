using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormReturnFromCustomers : Form, VELVETRO.TranslateMDI
    {
        private string TaskMenuGUID = "22113f15-5366-4abf-968a-27240d18b7e4";

        private string[] ColumnNamesForImport = new string[]
			{ 
				//Table0
				"OA_TransactionsID,Document date,Due date,Receiver code,Receiver address,Buyer code,Supplier address,Cost centre,Comment,Document number,Parent account for a buyer,Income account for equalize,Incomes account for zero VAT return,Incomes account for untaxed return,Payed VAT account,Payed excise account,Currency,Rate,Is rate fixed,RS_Waybill_ID,RS_VAT_ID,RS_TaxDocument_ID,RS Waybill number,RS VAT number,RS Tax document number,Has entries,Status",
				//Table1
				"OA_TransactionsID,OA_ManagerialEntriesID,OA_TransactionsID,OA_ItemsID,VATRate,ExciseRate,Quantity,Unit,Price,VAT,Excise,Amount,Item type,Register parent account,Quantity in register unit,Cost centre,Comment,Cost unit"
			};

        //Tools
        private string FilterXML = "";
        private string SORT_String = "";
        private string Filter = "";
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        private OA_BusinessObject.ReturnFromCustomer MyReturnFromCustomer = new OA_BusinessObject.ReturnFromCustomer();

        private DataTable DataTable = new DataTable();
        private string[] VATTypes = new string[4];
        public string SelectedIDs = "";

        //-\Constructors\-
        //--------------------------------------------------
        //Constructor for MDI form
        public FormReturnFromCustomers(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            //Modified for Compact Edition
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            //Modified for Compact Edition
            if (isDBCompactEdition == true)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "",
                            OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        //Constructor for external versions of form
        public FormReturnFromCustomers(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,
                                OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface,
                                string pSelectedIDs = "",
                                string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            //Modified for Compact Edition
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;

            //Modified for Compact Edition
            if (isDBCompactEdition == true)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            if (this.Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "",
                            OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        private void Init()
        {
            //Initialization must go first!!!
            //----------------------------------------------------------
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;

                //Make data view to resize when parent is Changed
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;
                //Activate panels
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                //Placement of DataTreeGridView
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                if (ShowChooseButton == false)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    //Placement of DataTreeGridView
                    dataTreeGridView1.Height = (buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height) - 2;
                }
                else
                {
                    //Placement of DataTreeGridView
                    dataTreeGridView1.Height = (buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height) - 2;
                }
            }

            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableDuplicate = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableAttach = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableGroup = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;

            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;

            dataTreeGridView1.ForceRefrerGridAfterSort = true;

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
                }
            }

            //Datatable \ SourceDataTable
            //-------------------------
            if (MyReturnFromCustomer.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, false, 0) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            //Setup dataTreeGridView
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            //Modified for Compact Edition
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyReturnFromCustomer.ViewName,
                                            this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String,
                                            toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            TranslateMDIForm();
            //----------------------------------------------------------
            for (int i = 0; i < 4; i++)
            {
                VATTypes[i] = MyVELVETRO_Tools.TranslateString(((OA_BusinessObject.VATTypeENUM)(i - 1)).ToString(), LocRM, "", "");
            }

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        private void RefreshGrid()
        {
            DataTable = null; //!!!For disposing
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            MyReturnFromCustomer.ListRefresh(ref DataTable, Filter, SORT_String, false);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }
        //=================================================

        //-\TranslateForm\-
        //--------------------------------------------------
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }

        private void FormReturnFromCustomers_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.treeGridView1.Select();

            //Select button(s) in SelectedIDs
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyReturnFromCustomer.IDFieldName);
        }

        #region DataTreeGridView events
        //-\dataTreeGridView1_AfterConstructFilter\-
        //--------------------------------------------------
        //When Filter is Constructed
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            FilterXML = e.FilterXML;

            //Get WHERE from FilterXML in case of Filtrage cancel
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        //-\dataTreeGridView1_BeforeRefreshGrid\-
        //--------------------------------------------------
        //When Grid is refreshing
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        //-\dataTreeGridView1_BeforeStartDelete\-
        //-------------------------------------------------
        //Before start to delete process
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart == true)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            if (MyReturnFromCustomer.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyReturnFromCustomer.IDFieldName].ToString()), ActiveDatabase, true) == false)
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            MyDORVOTRO_Interface.Progress(-1);
        }

        //-\dataTreeGridView1_BeforeUpdate\-
        //--------------------------------------------------
        //Call for Update to define in modal window
        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false, false);
        }
        //=================================================                
        #endregion

        #region Buttons & Menus events
        //-\buttonOK_Click\-
        //--------------------------------------------------
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedRowIndexes != null && SelectedRowIndexes.Length > 0)
            {
                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs = SelectedIDs + ",";
                    }
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyReturnFromCustomer.IDFieldName];

                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyReturnFromCustomer.IDFieldName].ToString());
                }
            }

            if (SelectedRowIndexes == null || SelectedRowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            OKClicked = true;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
        //=================================================        

        //-\buttonClose_Click\-
        //--------------------------------------------------
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        //-\CallFormUpdate\-
        //--------------------------------------------------
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            if (pUpdateAction == 2)
            {
                return;
            }

            //Get current column and row index before form refresh
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            int CurrentRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int CurrentRow_ID = 0;
            if (pUpdateAction > 0 || Duplicate == true)
            {
                if (dataTreeGridView1.CurrentRowIndex == -1)
                {
                    return;
                }
                CurrentRow_ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyReturnFromCustomer.IDFieldName].ToString());
            }

            FormReturnFromCustomerOperationUpdate MyForm = new FormReturnFromCustomerOperationUpdate(pUpdateAction, CurrentRow_ID,
                                                                    ActiveDatabase, MyDORVOTRO_Interface, null, 0, 0);
            MyForm.GetReturnFromCustomerOperationUpdateID += new GetReturnFromCustomerOperationUpdateIDEventHandler(GetUpdateID);
            MyForm.Owner = this;
            MyForm.Show();
        }

        private void GetUpdateID(object selder, GetReturnFromCustomerOperationUpdateIDEventArgs e)
        {
            if (e.OKClicked == true)
            {
                //Get current column and row index before form refresh
                int ColIndex = dataTreeGridView1.GetGridViewColIndex();

                if (e.UpdateAction == 0)
                {
                    System.Data.DataRow DuplicatedRow = dataTreeGridView1.SourceDataTable.NewRow();
                    DuplicatedRow[MyReturnFromCustomer.IDFieldName] = MyDORVOTRO_Tools.GetIntValue(e.IDValue);
                    dataTreeGridView1.SourceDataTable.Rows.Add(DuplicatedRow);
                }

                MyReturnFromCustomer.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyReturnFromCustomer.ViewName,
                                                           MyReturnFromCustomer.IDFieldName, MyDORVOTRO_Tools.GetIntValue(e.IDValue));

                Int32 RowIndexOfID = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyReturnFromCustomer.IDFieldName, e.IDValue,
                                                             0, false, false);

                dataTreeGridView1.RefreshStatistics();

                dataTreeGridView1.SetCursor(ColIndex, RowIndexOfID);
                dataTreeGridView1.Focus();
            }
        }

        #region Buttons & Menus events (continue)
        //-\addRecordToolStripMenuItem_Click\-
        //--------------------------------------------------
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        //-\updateToolStripMenuItem_Click\-
        //--------------------------------------------------
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        //-\deleteToolStripMenuItem_Click\-
        //--------------------------------------------------
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        //-\printToolStripMenuItem_Click\-
        //--------------------------------------------------
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        //-\finedToolStripMenuItem_Click\-
        //--------------------------------------------------
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        //-\sortToolStripMenuItem_Click\-
        //--------------------------------------------------
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        //-\filterToolStripMenuItem_Click\-
        //--------------------------------------------------
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        //-\styleToolStripMenuItem_Click\-
        //--------------------------------------------------
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        //-\exportToolStripMenuItem_Click\-
        //--------------------------------------------------
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        //-\refreshToolStripMenuItem_Click\-
        //--------------------------------------------------
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        //-\toolStripButtonAddNewRecord_Click\-
        //--------------------------------------------------
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        //-\toolStripButtonUpdate_Click\-
        //--------------------------------------------------
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        //-\toolStripButtonDeleteRecord_Click\-
        //--------------------------------------------------
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        //-\toolStripButtonPrint_ButtonClick\-
        //--------------------------------------------------
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        //-\toolStripButtonFined_Click\-
        //--------------------------------------------------
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        //-\toolStripButtonSort_ButtonClick\-
        //--------------------------------------------------
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        //-\toolStripButtonFilter_ButtonClick\-
        //--------------------------------------------------
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        //-\toolStripButtonStyle_ButtonClick\-
        //--------------------------------------------------
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        //-\toolStripButtonExport_Click\-
        //--------------------------------------------------
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        //-\toolStripButtonRefresh_Click\-
        //--------------------------------------------------
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        //-\toolStripButtonRecordLog_Click\-
        //--------------------------------------------------
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        //-\toolStripButtonImport_Click\-
        //--------------------------------------------------
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            IsExportImport = true;
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
            IsExportImport = false;
        }

        //-\importToolStripMenuItem_Click\-
        //--------------------------------------------------
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IsExportImport = true;
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
            IsExportImport = false;
        }

        //-\dataTreeGridView1_ImporFormOKClick\-
        //--------------------------------------------------
        private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            DataSet ImportedResultsDataSet = new DataSet();
            VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
            OA_BusinessObject.ReturnFromCustomer MyImportObject = new OA_BusinessObject.ReturnFromCustomer(); ;

            Boolean ImportDataSetResult = true;
            Boolean ListImportDataResult = true;
            Boolean InsertImportedRecords = e.InsertImportedRecords;

            //Open import Excel file
            ImportDataSetResult = MyImportData.ImportDataSet(MyDORVOTRO_Interface, ref ImportedResultsDataSet, dataTreeGridView1.ImportType,
                                                             dataTreeGridView1.ImportFilePathAndName, true, false);

            if (ImportDataSetResult == true)
            {
                ListImportDataResult = ListImportData(ActiveDatabase, ImportedResultsDataSet, InsertImportedRecords, MyImportObject);
            }

            Cursor.Current = System.Windows.Forms.Cursors.Default;

            //Show error if any error
            if (ImportDataSetResult == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription,
                                    MyDORVOTRO_Tools.ErrorCommand, 0,
                                    "ImportData", "", "Import", "VELVETRO");

                return;
            }

            if (ListImportDataResult == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            //Get table with all added ID
            DataTable AddedDataGridViewDatatable = MyImportObject.GetDataTable(ActiveDatabase, 0, MyImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataSet.Tables[0], MyImportObject.IDFieldName, "OA_ImportSucceeded", "0") + ")", "", 0);

            //Synchronize
            int NewRowIndex = 0;
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(AddedDataGridViewDatatable, ref dataTreeGridView1, MyImportObject.IDFieldName) == true)
            {
                VELVETRO.FormFormImportResult frm = new VELVETRO.FormFormImportResult(ImportedResultsDataSet, MyDORVOTRO_Interface, dataTreeGridView1,
                                                                          MyReturnFromCustomer.IDFieldName, InsertImportedRecords, ColumnNamesForImport, "");
                frm.Owner = MyVELVETRO_Tools.GetParentForm(this);
                frm.Show();

                //Set focus on first successfull created row
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyImportObject.IDFieldName, AddedDataGridViewDatatable.Rows[0][MyImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch { }
            }
        }

        //-\ListImportData\-
        //--------------------------------------------------                            
        private Boolean ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataSet ImportedDataSet, Boolean InsertImportedRecords, OA_BusinessObject.ReturnFromCustomer ImportObject)
        {
            if (ColumnNamesForImport.Length != ImportedDataSet.Tables.Count) return CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords);
            //Backtranslate using ImportColumnNames columns
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[0]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[1]);

            //Check import data column names
            if (CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords) == false)
            {
                return false;
            }

            int RowsCount = ImportedDataSet.Tables[0].Rows.Count;

            if (RowsCount == 0)
            {
                return true;
            }

            MyDORVOTRO_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");

            Boolean ListImportDataResult = true;
            int sss = 0;

            //Add result columns
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(Boolean));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                row["OA_ImportSucceeded"] = false;

                MyDORVOTRO_Interface.Progress(sss);
                sss++;

                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) == true
                        && fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, InsertImportedRecords) == true
                        && ImportObject.Update() == true)
                {
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    int ErrorRowCount = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ErrorRowCount > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorRowCount);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorRowCount);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorRowCount);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();

            return ListImportDataResult;
        }

        private Boolean DetectCodeAndParent(DataRow row, Boolean InsertImportedRecords, OA_BusinessObject.ReturnFromCustomer ImportObject)
        {
            if (InsertImportedRecords == true)
            {
                if (ImportObject.AddNew(ActiveDatabase) == false)
                {
                    return false;
                }
            }
            else
            {
                if (ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true) == false)
                {
                    return false;
                }
            }

            return true;
        }

        //-\CheckImportDataSetColumns\-
        //--------------------------------------------------
        private Boolean CheckImportDataSetColumns(DataSet ImportedResultsDataSet, Boolean InsertImportedRecords)
        {
            //Check number of tables
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                ActiveDatabase.ErrorAdd(0, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count + "]. <T>Must be</T> [" + ColumnNamesForImport.Length + "].",
                                                    MyDORVOTRO_Interface.GetInterfaceErrorDescription(1), "",
                                                    OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            //Check data tables
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], InsertImportedRecords, i, ColumnNamesForImport) == false)
                {
                    return false;
                }
            }

            return true;
        }

        //-\CheckImportDataTableColumns\-
        //--------------------------------------------------
        private Boolean CheckImportDataTableColumns(DataTable ImportedResultsDataTable, Boolean InsertImportedRecords, int pTableNumber, string[] ColumnNamesForImport)
        {
            for (int sss = 0; sss < ColumnNamesForImport.Length; sss++)
            {
                if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "OA_TransactionsID") == false)
                {
                    ActiveDatabase.ErrorAdd(51003, "","<T>Following columns have to be in import file:</T> OA_TransactionsID",
                                        "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }
        //=================================================

        //-\FormReturnFromCustomers_KeyDown\-
        //--------------------------------------------------
        private void FormReturnFromCustomers_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                return;
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }

            if (e.KeyCode == Keys.Return && ShowChooseButton == true && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }
        //=================================================

        //-\dataTreeGridView1_AfterConstructSort\-
        //--------------------------------------------------
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        //-\dataTreeGridView1_AfterSetStyle\-
        //--------------------------------------------------
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            if (e.IsStyleNew == true)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }
        //
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        //-\dataTreeGridView1_AdditionalButtonReturnsValue\-
        //--------------------------------------------------
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke((MethodInvoker)delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    });
                }
                return;
            }
            //Synchronize(After attach or drilldown)
            //-------------------------------------------
            OA_BusinessObject.ReturnFromCustomer ForSyncronization = new OA_BusinessObject.ReturnFromCustomer();

            DataTable TMPDataTable = new DataTable();
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", false, 0);
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true) == true)
            {
                return;
            }

            string[] ReturnValues = e.ReturnValue.Split(',');

            if (ReturnValues.Length == 0)
            {
                return;
            }

            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    DataTable ForSyncronizationSourceDataTable = dataTreeGridView1.SourceDataTable;

                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref ForSyncronizationSourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }

                    dataTreeGridView1.Refresh();

                    //Set cursor on first record
                    dataTreeGridView1.SetCurrentCellByID(MyDORVOTRO_Tools.GetIntValue(ReturnValues[0]), ForSyncronization.IDFieldName);
                });
            }
            //=====================================
        }

        //-\toolStripButtonDrillDown_ButtonClick\-
        //--------------------------------------------------
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        //-\dataTreeGridView1_BeforeStartExport\-
        //--------------------------------------------------
        private void dataTreeGridView1_BeforeStartExport(object sender, VELVETRO.BeforeStartExportArgs e)
        {
            e.Cancel = true;
            OA_BusinessObject.ReturnFromCustomer MyExportObject = new OA_BusinessObject.ReturnFromCustomer();

            string WHERE = Filter;
            if (e.ExportSelectedRecords == true)
            {
                WHERE = MyExportObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, MyExportObject.IDFieldName, true) + ")";
            }

            //!!!Fill dataset
            DataTable FormExportDataTable = new DataTable();
            if (MyExportObject.ListFillData(ActiveDatabase, ref FormExportDataTable, 0, WHERE, SORT_String, true, 0) == false)
            {
                //Show error if filed
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            //Export
            VELVETRO.ExportData MyExport = new VELVETRO.ExportData();
            if (e.ExportVisibleColumns == true)
            {
                //Layouts
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyExportObject.ListDataSet.Tables[0], MyExportObject.IDFieldName,
                                                                            dataTreeGridView1.treeGridView1);

                string TMPRowStyleXML = dataTreeGridView1.GetGridStyleXML("FormReturnFromCustomerOperationUpdate/ReturnFromCustomer/MDI", MyDORVOTRO_Interface,
                                                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                string[] ColumnsOrder = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(TMPRowStyleXML);
                string[] ColumnsNotVisible = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(TMPRowStyleXML);

                //Notes
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyExportObject.ListDataSet.Tables[1], MyExportObject.IDFieldName
                                                                    + ",OA_ManagerialEntriesID,OA_ItemsID",
                                                                    null, ColumnsOrder, ColumnsNotVisible);
            }
            if (MyExport.ExportDataSet(MyDORVOTRO_Interface, MyExportObject.ListDataSet, e.ExportType, e.ExportFilePathAndName,
                                            ColumnNamesForImport, true, false, true, e.AdddRelationHyperlins,
                                            MyExportObject.IDFieldName, "", this.GetType().Namespace) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
        }

        #endregion

        #region Copypaste
        //-\toolStripButtonCopy_Click\-
        //--------------------------------------------------
        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        //-\copyToolStripMenuItem_Click\-
        //--------------------------------------------------
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        //-\toolStripButtonPaste_Click\-
        //--------------------------------------------------
        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        //-\pasteToolStripMenuItem_Click\-
        //--------------------------------------------------
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        //-\CopyToClipboard\-
        //--------------------------------------------------
        private void CopyToClipboard()
        {
            //Copy into Datatable
            DataTable MyForCopyDataTable = new DataTable();
            MyForCopyDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            OA_BusinessObject.ReturnFromCustomer MyCopyObject = new OA_BusinessObject.ReturnFromCustomer();

            string WHERE = Filter;
            WHERE = MyCopyObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(MyForCopyDataTable, MyCopyObject.IDFieldName, true) + ")";

            //!!!Fill dataset
            DataTable FormExportDataTable = new DataTable();
            if (MyCopyObject.ListFillData(ActiveDatabase, ref FormExportDataTable, 0, WHERE, SORT_String, true, 0) == false)
            {
                //Show error if filed
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            DataSet ForCopyDataSet = MyCopyObject.ListDataSet;

            //Copy to Clipboard
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", ForCopyDataSet));
        }

        //-\PasteFromClipboard\-
        //--------------------------------------------------
        private void PasteFromClipboard()
        {
            IDataObject iData = Clipboard.GetDataObject() ?? new DataObject();

            DataSet MyDataSet;
            if (iData.GetDataPresent("System.Data.DataSet"))
            {
                MyDataSet = (DataSet)iData.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }

            ListPasteData(ActiveDatabase, MyDataSet);
        }

        //-\ListPasteData\-
        //--------------------------------------------------
        private void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase, DataSet PastedDataSet)
        {
            if (PastedDataSet.Tables.Count == 0)
            {
                return;
            }

            int RowsCount = PastedDataSet.Tables[0].Rows.Count;

            if (RowsCount == 0)
            {
                return;
            }

            MyDORVOTRO_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");
            int sss = 0;
            OA_BusinessObject.ReturnFromCustomer MyImportObject = new OA_BusinessObject.ReturnFromCustomer();
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();

            int ColIndex = dataTreeGridView1.CurrentColumnIndex;
            int RowsCountWithoutAdded = dataTreeGridView1.SourceDataTable.Rows.Count;

            FistrQuesTionInPaste = true;

            foreach (DataRow row in PastedDataSet.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(sss);
                sss++;
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                if (DetectCodeAndParent(row, true, MyImportObject) == true
                        && fillPropertiesFromImportRow(row, PastedDataSet, MyImportObject, true, false) == true
                        && MyImportObject.Update() == true)
                {
                    System.Data.DataRow NewParentRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewParentRow[MyImportObject.IDFieldName] = MyImportObject.ID;
                    NewParentRow["Document number"] = MyImportObject.DocumentNumber;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewParentRow);

                    MyImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyImportObject.ViewName,
                                                           MyImportObject.IDFieldName, MyImportObject.ID);
                }
            }
            dataTreeGridView1.SetCurrentCell(ColIndex, RowsCountWithoutAdded);

            MyDORVOTRO_Interface.ProgressFinish();

            CreateEntriesInCasePaste = false;
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        private Boolean fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, OA_BusinessObject.ReturnFromCustomer ImportObject, Boolean InsertImportedRecords, Boolean IsImport = true)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> "+"[" + (row.Table.Rows.IndexOf(row)+1).ToString() + "]",
                                                    "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            ImportObject.BuyerID = 0;
            ImportObject.ReceiverID = 0;

            int ItemsIndexInItemsView;
            DateTime tmpDateTime;

            //Filla properties from datarow
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document date") == true)
            {
                if (DateTime.TryParse(row["Document date"].ToString(), out tmpDateTime) == true)
                {
                    ImportObject.DocumentDate = tmpDateTime;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "", "Document date" + "<T>Row number</T> "+"[" + (row.Table.Rows.IndexOf(row) +1).ToString() + "]",
                                                    "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document number") == true)
            {
                ImportObject.TransactionDocumentNumber = row["Document number"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Due date") == true)
            {
                try
                {
                    ImportObject.IsDueDateNULL = true;
                    if (DateTime.TryParse(row["Due date"].ToString(), out tmpDateTime) == true)
                    {
                        ImportObject.DueDate = tmpDateTime;
                    }
                }
                catch { }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Buyer code") == true)
            {
                ImportObject.BuyerCode = row["Buyer code"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver code") == true)
            {
                ImportObject.ReceiverCode = row["Receiver code"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver address") == true)
            {
                ImportObject.ReceiverAddress = row["Receiver address"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Supplier address") == true)
            {
                ImportObject.SupplierAddress = row["Supplier address"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre") == true)
            {
                ImportObject.CostCentreName = row["Cost centre"].ToString();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Parent account for a buyer") == true)
            {
                ImportObject.ParentAccountForBuyer = row["Parent account for a buyer"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Income account for equalize") == true)
            {
                ImportObject.IncomeAccountForEqualize = row["Income account for equalize"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Incomes account for zero VAT return") == true)
            {
                ImportObject.IncomeAccountForZeroVAT = row["Incomes account for zero VAT return"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Incomes account for untaxed return") == true)
            {
                ImportObject.IncomeAccountForUntaxed = row["Incomes account for untaxed return"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Payed VAT account") == true)
            {
                ImportObject.PayedVATAccount = row["Payed VAT account"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Payed excise account") == true)
            {
                ImportObject.PayedExciseAccount = row["Payed excise account"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Currency") == true)
            {
                ImportObject.Currency = row["Currency"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Rate") == true)
            {
                ImportObject.Rate = MyDORVOTRO_Tools.GetDoubleValue(row["Rate"].ToString(), 8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Is rate fixed") == true)
            {
                ImportObject.IsRateFixed = MyDORVOTRO_Tools.GetBooleanValue(row["Is rate fixed"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment") == true)
            {
                ImportObject.DocumentComment = row["Comment"].ToString();
            }

            if (IsExportImport == true)
            {
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS_Waybill_ID") == true)
                {
                    ImportObject.RS_Waybill_ID = MyDORVOTRO_Tools.GetIntValue(row["RS_Waybill_ID"].ToString());
                }

                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS_VAT_ID") == true)
                {
                    ImportObject.RS_VAT_ID = MyDORVOTRO_Tools.GetIntValue(row["RS_VAT_ID"].ToString());
                }

                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS Waybill number") == true)
                {
                    ImportObject.RS_Waybill_Number = row["RS Waybill number"].ToString();
                }

                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS VAT number") == true)
                {
                    ImportObject.RS_VAT_Number = row["RS VAT number"].ToString();
                }

                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS Tax document number") == true)
                {
                    ImportObject.RS_TaxDocument_Number = row["RS Tax document number"].ToString();
                }

                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS_TaxDocument_ID") == true)
                {
                    ImportObject.RS_TaxDocument_ID = MyDORVOTRO_Tools.GetIntValue(row["RS_TaxDocument_ID"].ToString());
                }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Status") == true)
                {
                    ImportObject.Status = MyDORVOTRO_Tools.GetStringValue(row["Status"].ToString());
                }
            }

            //Do not work without it (error: column not exists) !Add again!
            if (MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(ImportObject.ItemsView, "Checked") == false)
            {
                ImportObject.ItemsView.Columns.Add("Checked", typeof(Boolean));
            }

            Boolean CreateEntries = MyDORVOTRO_Tools.GetBooleanValue(row["Has entries"].ToString());

            for (int i = 0; i < ImportObject.ItemsView.Rows.Count; i++)
            {
                ImportObject.ItemsView.Rows[i]["Checked"] = false;
            }
            if (InsertImportedRecords == true)
            {
                DataRow[] ItemsView2Row = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + row["OA_TransactionsID"].ToString().Replace("'", "''") + "'");
                if (ItemsView2Row.Length == 0)
                {
                    if (IsImport == true)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.",
                                            MyDORVOTRO_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Warning, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                        //Add information about errors on row & clear errors
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
                //1
                for (int i = 0; i < ItemsView2Row.Length; i++)
                {
                    ImportObject.ItemsView.Rows.Add();
                    ItemsIndexInItemsView = ImportObject.ItemsView.Rows.Count - 1;
                    ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Checked"] = true;

                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["OA_ItemsID"] = ItemsView2Row[i]["OA_ItemsID"]; } catch { }

                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["VATRate"] = ItemsView2Row[i]["VATRate"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["ExciseRate"] = ItemsView2Row[i]["ExciseRate"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Quantity"] = ItemsView2Row[i]["Quantity"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Unit"] = ItemsView2Row[i]["Unit"]; } catch { }

                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Price"] = ItemsView2Row[i]["Price"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["VAT"] = ItemsView2Row[i]["VAT"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Excise"] = ItemsView2Row[i]["Excise"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Amount"] = ItemsView2Row[i]["Amount"]; } catch { }

                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Item type"] = ItemsView2Row[i]["Item type"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Register parent account"] = ItemsView2Row[i]["Register parent account"]; } catch { }
                    try { if (MyDORVOTRO_Tools.GetDoubleValue(ItemsView2Row[i]["Quantity in register unit"].ToString(), 8) != 0) { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Quantity in register unit"] = ItemsView2Row[i]["Quantity in register unit"]; } } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Cost centre"] = ItemsView2Row[i]["Cost centre"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Comment"] = ItemsView2Row[i]["Comment"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Cost unit"] = ItemsView2Row[i]["Cost unit"]; } catch { }
                }
                if (ItemsView2Row.Length == 0)
                {
                    if (IsImport == true)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table2.",
                                            MyDORVOTRO_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Warning, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                        //Add information about errors on row & clear errors
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            else
            {
                DataRow[] ItemsView2Row = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + ImportObject.ID.ToString() + "'");
                if (ItemsView2Row.Length == 0)
                {
                    if (IsImport == true)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.",
                                            MyDORVOTRO_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Warning, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                        //Add information about errors on row & clear errors
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
                //2
                int ManagerialEntriesID;
                for (int i = 0; i < ItemsView2Row.Length; i++)
                {
                    ManagerialEntriesID = MyDORVOTRO_Tools.GetIntValue(ItemsView2Row[i]["OA_ManagerialEntriesID"].ToString());
                    ItemsIndexInItemsView = MyDORVOTRO_Tools.FindInDataTable(ImportObject.ItemsView, "OA_ManagerialEntriesID", ManagerialEntriesID.ToString());
                    if (ItemsIndexInItemsView == -1)
                    {
                        ImportObject.ItemsView.Rows.Add();
                        ItemsIndexInItemsView = ImportObject.ItemsView.Rows.Count - 1;
                    }

                    ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Checked"] = true;

                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["OA_TransactionsID"] = ItemsView2Row[i]["OA_TransactionsID"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["OA_ItemsID"] = ItemsView2Row[i]["OA_ItemsID"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["OA_StockUnitsID"] = ItemsView2Row[i]["OA_StockUnitsID"]; } catch { }

                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["VATRate"] = ItemsView2Row[i]["VATRate"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["ExciseRate"] = ItemsView2Row[i]["ExciseRate"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Quantity"] = ItemsView2Row[i]["Quantity"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Unit"] = ItemsView2Row[i]["Unit"]; } catch { }

                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Price"] = ItemsView2Row[i]["Price"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["VAT"] = ItemsView2Row[i]["VAT"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Excise"] = ItemsView2Row[i]["Excise"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Amount"] = ItemsView2Row[i]["Amount"]; } catch { }

                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Item type"] = ItemsView2Row[i]["Item type"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Register parent account"] = ItemsView2Row[i]["Register parent account"]; } catch { }
                    try { if (MyDORVOTRO_Tools.GetDoubleValue(ItemsView2Row[i]["Quantity in register unit"].ToString(), 8) != 0) { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Quantity in register unit"] = ItemsView2Row[i]["Quantity in register unit"]; } } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Cost centre"] = ItemsView2Row[i]["Cost centre"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Comment"] = ItemsView2Row[i]["Comment"]; } catch { }
                    try { ImportObject.ItemsView.Rows[ItemsIndexInItemsView]["Cost unit"] = ItemsView2Row[i]["Cost unit"]; } catch { }
                }
                if (ItemsView2Row.Length == 0)
                {
                    if (IsImport == true)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table2.",
                                            MyDORVOTRO_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Warning, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                        //Add information about errors on row & clear errors
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            //Delete missing rows
            for (int i = 0; i < ImportObject.ItemsView.Rows.Count; i++)
            {
                if (MyDORVOTRO_Tools.GetBooleanValue(ImportObject.ItemsView.Rows[i]["Checked"].ToString()) == false)
                {
                    ImportObject.ItemsView.Rows[i].Delete();
                }
            }

            if (ActiveDatabase.IsError() == true)
            {
                return false;
            }

            #region Optional entries
            if (IsImport == true)
            {
                if (CreateEntries == true)
                {
                    ImportObject.CreateTransactionEntries();
                }
                else
                {
                    ImportObject.ClearTransactionEntries();
                }
            }
            else
            {
                if (ImportObject.ReflectInformationInEntries == false)
                {
                    //Show question only one time
                    if (FistrQuesTionInPaste == true)
                    {
                        Boolean DoNotShowThisMessage = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormReturnFromCustomerUpdate-CreateEntries", "False", MyDORVOTRO_Interface /*Windows registration not mandatory*/, true));
                        if (DoNotShowThisMessage == false)
                        {
                            FormManagerialEntryQuestion MyQuestion = new FormManagerialEntryQuestion("FormReturnFromCustomerUpdate", ActiveDatabase, MyDORVOTRO_Interface, false /*Windows registration not mandatory*/);
                            System.Windows.Forms.DialogResult Result_DialogResult = MyQuestion.ShowDialog();

                            if (Result_DialogResult == System.Windows.Forms.DialogResult.OK)
                            {
                                CreateEntriesInCasePaste = true;
                            }
                        }
                        else //Read from windows
                        {
                            CreateEntriesInCasePaste = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormReturnFromCustomerUpdate-CreateEntries. Always create accounting entries.", "False", MyDORVOTRO_Interface /*Windows registration not mandatory*/, true));
                        }
                    }
                    FistrQuesTionInPaste = false;
                }

                //Create
                if (ImportObject.ReflectInformationInEntries == true || CreateEntriesInCasePaste == true)
                {
                    ImportObject.CreateTransactionEntries();
                }
            }
            #endregion

            ImportObject.ItemsView.AcceptChanges();
            if (ActiveDatabase.IsError() == true)
            {
                return false;
            }

            return true;
        }
        //=================================================
        #endregion




        //-\dataTreeGridView1_BeforeCopy\-
        //--------------------------------------------------
        private void dataTreeGridView1_BeforeCopy(object sender, VELVETRO.BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        //-\dataTreeGridView1_BeforePaste\-
        //--------------------------------------------------
        private void dataTreeGridView1_BeforePaste(object sender, VELVETRO.BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        //-\duplicateToolStripMenuItem_Click\-
        //--------------------------------------------------
        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        //-\dataTreeGridView1_AfterEndDelete\-
        //--------------------------------------------------
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        //-\toolStripButtonDuplicate_Click\-
        //--------------------------------------------------        
        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        //-\toolStripButtonFormOptions_Click\-
        //--------------------------------------------------        
        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        //-\recordLogToolStripMenuItem_Click\-
        //--------------------------------------------------
        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        //-\dataTreeGridView1_BeforeInsert\-
        //--------------------------------------------------
        //Call for Insert to define in modal window
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }
        //

        //-\FormReturnFromCustomers_FormClosing\-
        //--------------------------------------------------
        //Saving-Closing
        private void FormReturnFromCustomers_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Tools
            //---------------------------------
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            dataTreeGridView1.SaveGridStyle();

            //Save form options
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            //Form close event
            OnGetReturnFromCustomerOperationsID(new GetReturnFromCustomerOperationsIDEventArgs(SelectedIDs, OKClicked));
        }


        #region Attach
        //-\AttachtoolStripMenuItem_Click\-
        //--------------------------------------------------
        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        //-\toolStripButtonAttach_Click\-
        //--------------------------------------------------
        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        //-\ShowAttach\-
        //--------------------------------------------------
        private void ShowAttach()
        {
            int CurrentRow_ID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }
            CurrentRow_ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyReturnFromCustomer.IDFieldName].ToString());

            FormBinaryDocuments MyForm = new FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, CurrentRow_ID, 0, 0);
            MyForm.ShowDialog();

            MyReturnFromCustomer.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyReturnFromCustomer.ViewName,
                                                            MyReturnFromCustomer.IDFieldName, CurrentRow_ID);
        }

        //-\dataTreeGridView1_BeforeShowAttach\-
        //--------------------------------------------------
        private void dataTreeGridView1_BeforeShowAttach(object sender, VELVETRO.BeforeShowAttachArgs e)
        {
            ShowAttach();
        }
        #endregion

        //-\dataTreeGridView1_CellFormatting\-
        //--------------------------------------------------
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int TMPVATTypeInt = 0;
            try
            {
                System.Windows.Forms.DataGridViewRow TMPTGVRow = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Owner VAT type":
                        TMPVATTypeInt = MyDORVOTRO_Tools.GetIntValue(TMPTGVRow.Cells["Owner VAT type"].Value.ToString());
                        if (TMPVATTypeInt >= -1 && TMPVATTypeInt <= 2)
                        {
                            e.Value = VATTypes[TMPVATTypeInt + 1];
                        }
                        break;
                    case "DebitorCreditor VAT type":
                        TMPVATTypeInt = MyDORVOTRO_Tools.GetIntValue(TMPTGVRow.Cells["DebitorCreditor VAT type"].Value.ToString());
                        if (TMPVATTypeInt >= -1 && TMPVATTypeInt <= 2)
                        {
                            e.Value = VATTypes[TMPVATTypeInt + 1];
                        }
                        break;
                }
            }
            catch { }
        }

        //-\groupToolStripMenuItem_Click\-
        //--------------------------------------------------
        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        //-\toolStripButtonGroup_ButtonClick\-
        //--------------------------------------------------
        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        //-\dataTreeGridView1_BeforeShowLog\-
        //--------------------------------------------------
        //Before form shows log    
        private void dataTreeGridView1_BeforeShowLog(object sender, VELVETRO.BeforeShowLogArgs e)
        {
            e.Cancel = true;

            int CurrentID = 0;
            if (e.RowIndex >= 0)
            {
                CurrentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }

            VELVETRO.FormRecordLog MyLogDoc = new VELVETRO.FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", CurrentID, true, "");
            MyLogDoc.BeforeFormRestoreLog += new VELVETRO.BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);

            MyLogDoc.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyLogDoc.Show();
        }

        //-\EventMaintRestoreLog\-
        //--------------------------------------------------
        private void EventMaintRestoreLog(object selder, VELVETRO.BeforeFormRestoreLogArgs e)
        {
            //Restore Log
            //------------------------------------------------
            JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
            MyJaldaDorTools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyJaldaDorTools.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs, "ReturnFromCustomer");
        }


        //-\GetRestoredRecord\-
        //--------------------------------------------------
        private void GetRestoredRecord( object selder, AfterRestoreLogArgs e)
        {
            //Get current column and row index before form refresh
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            //

            System.Data.DataRow RestoredRow = dataTreeGridView1.SourceDataTable.NewRow();
            RestoredRow[MyReturnFromCustomer.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(RestoredRow);

            MyReturnFromCustomer.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyReturnFromCustomer.ViewName,
                                                        MyReturnFromCustomer.IDFieldName, e.IDValue);

            Int32 RowIndexOfID = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyReturnFromCustomer.IDFieldName, e.IDValue.ToString(),
                                                         0, false, false);

            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(ColIndex, RowIndexOfID);
            dataTreeGridView1.Focus();               
        }   


        //-\FormReturnFromCustomers_FormClosed\-
        //--------------------------------------------------
        //Disposing routine
        private void FormReturnFromCustomers_FormClosed(object sender, FormClosedEventArgs e)
        {
            //Dataset
            DataTable = null;

            //Tools
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();

            //Business object
            MyReturnFromCustomer.Dispose();

            //Controlls
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormReturnFromCustomers));
            this.toolStripAction = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddChild = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDuplicate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripTools = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFined = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonSort = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonGroup = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonStyle = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRecordLog = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAttach = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDrillDown = new System.Windows.Forms.ToolStripSplitButton();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addChildToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.finedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.styleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recordLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AttachtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.drillDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMiscellaneous = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFormOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.toolStripAction.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripAction
            // 
            this.toolStripAction.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewRecord,
            this.toolStripButtonAddChild,
            this.toolStripButtonDuplicate,
            this.toolStripButtonUpdate,
            this.toolStripButtonDeleteRecord,
            this.toolStripSeparator11,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste});
            this.toolStripAction.Location = new System.Drawing.Point(0, 0);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(179, 25);
            this.toolStripAction.TabIndex = 38;
            this.toolStripAction.Text = "Action";
            this.toolStripAction.Visible = false;
            // 
            // toolStripButtonAddNewRecord
            // 
            this.toolStripButtonAddNewRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewRecord.Enabled = false;
            this.toolStripButtonAddNewRecord.Image = global::JaldaDor.Properties.Resources.New;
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
            this.toolStripButtonAddChild.Enabled = false;
            this.toolStripButtonAddChild.Image = global::JaldaDor.Properties.Resources.AddChiled;
            this.toolStripButtonAddChild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddChild.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddChild.Name = "toolStripButtonAddChild";
            this.toolStripButtonAddChild.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddChild.Text = "Add child - Ctrl+Ins";
            // 
            // toolStripButtonDuplicate
            // 
            this.toolStripButtonDuplicate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDuplicate.Enabled = false;
            this.toolStripButtonDuplicate.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDuplicate.Image")));
            this.toolStripButtonDuplicate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDuplicate.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDuplicate.Name = "toolStripButtonDuplicate";
            this.toolStripButtonDuplicate.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDuplicate.Text = "Duplicate record - Ctrl+F2";
            this.toolStripButtonDuplicate.Click += new System.EventHandler(this.toolStripButtonDuplicate_Click);
            // 
            // toolStripButtonUpdate
            // 
            this.toolStripButtonUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdate.Enabled = false;
            this.toolStripButtonUpdate.Image = global::JaldaDor.Properties.Resources.Open;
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
            this.toolStripButtonDeleteRecord.Enabled = false;
            this.toolStripButtonDeleteRecord.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
            this.toolStripButtonDeleteRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteRecord.Text = "Delete record - Del";
            this.toolStripButtonDeleteRecord.Click += new System.EventHandler(this.toolStripButtonDeleteRecord_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Enabled = false;
            this.toolStripButtonCopy.Image = global::JaldaDor.Properties.Resources.Copy;
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopy.Text = "Copy - (Ctrl+Shift+C) Ctrl+C";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.toolStripButtonCopy_Click);
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Enabled = false;
            this.toolStripButtonPaste.Image = global::JaldaDor.Properties.Resources.Paste;
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPaste.Text = "Paste - Ctrl+V";
            this.toolStripButtonPaste.Click += new System.EventHandler(this.toolStripButtonPaste_Click);
            // 
            // toolStripTools
            // 
            this.toolStripTools.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPrint,
            this.toolStripButtonFined,
            this.toolStripButtonFilter,
            this.toolStripButtonSort,
            this.toolStripButtonGroup,
            this.toolStripButtonStyle,
            this.toolStripButtonExport,
            this.toolStripButtonImport,
            this.toolStripButtonRecordLog,
            this.toolStripButtonAttach,
            this.toolStripSeparator5,
            this.toolStripButtonRefresh,
            this.toolStripSeparator6,
            this.toolStripButtonDrillDown});
            this.toolStripTools.Location = new System.Drawing.Point(0, 0);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(354, 25);
            this.toolStripTools.TabIndex = 39;
            this.toolStripTools.Text = "Tools";
            this.toolStripTools.Visible = false;
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Enabled = false;
            this.toolStripButtonPrint.Image = global::JaldaDor.Properties.Resources.Print;
            this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrint.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonPrint.Text = "Print - Ctrl+P";
            this.toolStripButtonPrint.ButtonClick += new System.EventHandler(this.toolStripButtonPrint_ButtonClick);
            // 
            // toolStripButtonFined
            // 
            this.toolStripButtonFined.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFined.Enabled = false;
            this.toolStripButtonFined.Image = global::JaldaDor.Properties.Resources.Fined;
            this.toolStripButtonFined.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFined.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFined.Text = "Find - Ctrl+F";
            this.toolStripButtonFined.Click += new System.EventHandler(this.toolStripButtonFined_Click);
            // 
            // toolStripButtonFilter
            // 
            this.toolStripButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Enabled = false;
            this.toolStripButtonFilter.Image = global::JaldaDor.Properties.Resources.Filter;
            this.toolStripButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilter.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonFilter.Text = "Filter - Ctrl+T";
            this.toolStripButtonFilter.ButtonClick += new System.EventHandler(this.toolStripButtonFilter_ButtonClick);
            // 
            // toolStripButtonSort
            // 
            this.toolStripButtonSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonSort.Image = global::JaldaDor.Properties.Resources.SortAsc;
            this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSort.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonSort.Text = "Sort";
            this.toolStripButtonSort.ButtonClick += new System.EventHandler(this.toolStripButtonSort_ButtonClick);
            // 
            // toolStripButtonGroup
            // 
            this.toolStripButtonGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGroup.Enabled = false;
            this.toolStripButtonGroup.Image = global::JaldaDor.Properties.Resources.Group;
            this.toolStripButtonGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonGroup.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonGroup.Name = "toolStripButtonGroup";
            this.toolStripButtonGroup.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonGroup.Text = "Grouping";
            this.toolStripButtonGroup.ButtonClick += new System.EventHandler(this.toolStripButtonGroup_ButtonClick);
            // 
            // toolStripButtonStyle
            // 
            this.toolStripButtonStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStyle.Enabled = false;
            this.toolStripButtonStyle.Image = global::JaldaDor.Properties.Resources.Style;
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
            this.toolStripButtonExport.Enabled = false;
            this.toolStripButtonExport.Image = global::JaldaDor.Properties.Resources.Export;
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
            this.toolStripButtonImport.Image = global::JaldaDor.Properties.Resources.Import;
            this.toolStripButtonImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonImport.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonImport.Text = "Import";
            this.toolStripButtonImport.Click += new System.EventHandler(this.toolStripButtonImport_Click);
            // 
            // toolStripButtonRecordLog
            // 
            this.toolStripButtonRecordLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRecordLog.Enabled = false;
            this.toolStripButtonRecordLog.Image = global::JaldaDor.Properties.Resources.Log;
            this.toolStripButtonRecordLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRecordLog.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonRecordLog.Name = "toolStripButtonRecordLog";
            this.toolStripButtonRecordLog.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRecordLog.Text = "Record log";
            this.toolStripButtonRecordLog.Click += new System.EventHandler(this.toolStripButtonRecordLog_Click);
            // 
            // toolStripButtonAttach
            // 
            this.toolStripButtonAttach.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAttach.Enabled = false;
            this.toolStripButtonAttach.Image = global::JaldaDor.Properties.Resources.Attach;
            this.toolStripButtonAttach.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAttach.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAttach.Name = "toolStripButtonAttach";
            this.toolStripButtonAttach.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAttach.Text = "Record related binary documents";
            this.toolStripButtonAttach.Click += new System.EventHandler(this.toolStripButtonAttach_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Enabled = false;
            this.toolStripButtonRefresh.Image = global::JaldaDor.Properties.Resources.Refresh;
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefresh.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRefresh.Text = "Refresh - F5";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonDrillDown
            // 
            this.toolStripButtonDrillDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDrillDown.Enabled = false;
            this.toolStripButtonDrillDown.Image = global::JaldaDor.Properties.Resources.DrillDown;
            this.toolStripButtonDrillDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDrillDown.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
            this.toolStripButtonDrillDown.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonDrillDown.Text = "Drill down";
            this.toolStripButtonDrillDown.ButtonClick += new System.EventHandler(this.toolStripButtonDrillDown_ButtonClick);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(484, 24);
            this.menuStrip1.TabIndex = 37;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addRecordToolStripMenuItem,
            this.addChildToolStripMenuItem,
            this.duplicateToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator12,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.editToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // addRecordToolStripMenuItem
            // 
            this.addRecordToolStripMenuItem.Enabled = false;
            this.addRecordToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.New;
            this.addRecordToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
            this.addRecordToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.addRecordToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addRecordToolStripMenuItem.Text = "Add record";
            this.addRecordToolStripMenuItem.Click += new System.EventHandler(this.addRecordToolStripMenuItem_Click);
            // 
            // addChildToolStripMenuItem
            // 
            this.addChildToolStripMenuItem.Enabled = false;
            this.addChildToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.AddChiled;
            this.addChildToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
            this.addChildToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Insert | System.Windows.Forms.Keys.Control)));
            this.addChildToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addChildToolStripMenuItem.Text = "Add child";
            // 
            // duplicateToolStripMenuItem
            // 
            this.duplicateToolStripMenuItem.Enabled = false;
            this.duplicateToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("duplicateToolStripMenuItem.Image")));
            this.duplicateToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
            this.duplicateToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Control)));
            this.duplicateToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.duplicateToolStripMenuItem.Text = "Duplicate record";
            this.duplicateToolStripMenuItem.Click += new System.EventHandler(this.duplicateToolStripMenuItem_Click);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Enabled = false;
            this.updateToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Open;
            this.updateToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.deleteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.deleteToolStripMenuItem.Text = "Delete record";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(219, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Copy;
            this.copyToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.copyToolStripMenuItem.Text = "Copy (Ctrl+Shift+C)";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Paste;
            this.pasteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem,
            this.finedToolStripMenuItem,
            this.sortToolStripMenuItem,
            this.groupToolStripMenuItem,
            this.filterToolStripMenuItem,
            this.styleToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.importToolStripMenuItem,
            this.recordLogToolStripMenuItem,
            this.AttachtoolStripMenuItem,
            this.toolStripSeparator1,
            this.refreshToolStripMenuItem,
            this.toolStripSeparator4,
            this.drillDownToolStripMenuItem,
            this.formOptionsToolStripMenuItem});
            this.toolsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Print;
            this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // finedToolStripMenuItem
            // 
            this.finedToolStripMenuItem.Enabled = false;
            this.finedToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Fined;
            this.finedToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
            this.finedToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
            this.finedToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.finedToolStripMenuItem.Text = "Find";
            this.finedToolStripMenuItem.Click += new System.EventHandler(this.finedToolStripMenuItem_Click);
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.SortAsc;
            this.sortToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.sortToolStripMenuItem.Text = "Sort";
            this.sortToolStripMenuItem.Click += new System.EventHandler(this.sortToolStripMenuItem_Click);
            // 
            // groupToolStripMenuItem
            // 
            this.groupToolStripMenuItem.Enabled = false;
            this.groupToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Group;
            this.groupToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.groupToolStripMenuItem.Name = "groupToolStripMenuItem";
            this.groupToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.groupToolStripMenuItem.Text = "Grouping";
            this.groupToolStripMenuItem.Click += new System.EventHandler(this.groupToolStripMenuItem_Click);
            // 
            // filterToolStripMenuItem
            // 
            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Filter;
            this.filterToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control)));
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            this.filterToolStripMenuItem.Click += new System.EventHandler(this.filterToolStripMenuItem_Click);
            // 
            // styleToolStripMenuItem
            // 
            this.styleToolStripMenuItem.Enabled = false;
            this.styleToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Style;
            this.styleToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.styleToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.styleToolStripMenuItem.Text = "Style";
            this.styleToolStripMenuItem.Click += new System.EventHandler(this.styleToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Export;
            this.exportToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Enabled = false;
            this.importToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Import;
            this.importToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // recordLogToolStripMenuItem
            // 
            this.recordLogToolStripMenuItem.Enabled = false;
            this.recordLogToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Log;
            this.recordLogToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.recordLogToolStripMenuItem.Name = "recordLogToolStripMenuItem";
            this.recordLogToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.recordLogToolStripMenuItem.Text = "Record log";
            this.recordLogToolStripMenuItem.Click += new System.EventHandler(this.recordLogToolStripMenuItem_Click);
            // 
            // AttachtoolStripMenuItem
            // 
            this.AttachtoolStripMenuItem.Enabled = false;
            this.AttachtoolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Attach;
            this.AttachtoolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.AttachtoolStripMenuItem.Name = "AttachtoolStripMenuItem";
            this.AttachtoolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.AttachtoolStripMenuItem.Text = "Record related binary documents";
            this.AttachtoolStripMenuItem.Click += new System.EventHandler(this.AttachtoolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(246, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Refresh;
            this.refreshToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(246, 6);
            // 
            // drillDownToolStripMenuItem
            // 
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Alt)));
            this.drillDownToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.drillDownToolStripMenuItem.Text = "Drill down";
            // 
            // formOptionsToolStripMenuItem
            // 
            this.formOptionsToolStripMenuItem.Enabled = false;
            this.formOptionsToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.FormOptions;
            this.formOptionsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            this.formOptionsToolStripMenuItem.Click += new System.EventHandler(this.formOptionsToolStripMenuItem_Click);
            // 
            // toolStripMiscellaneous
            // 
            this.toolStripMiscellaneous.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStripMiscellaneous.AutoSize = false;
            this.toolStripMiscellaneous.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFormOptions,
            this.toolStripSeparator9});
            this.toolStripMiscellaneous.Location = new System.Drawing.Point(400, 0);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new System.Drawing.Size(66, 25);
            this.toolStripMiscellaneous.TabIndex = 40;
            this.toolStripMiscellaneous.Text = "Miscellaneous";
            this.toolStripMiscellaneous.Visible = false;
            // 
            // toolStripButtonFormOptions
            // 
            this.toolStripButtonFormOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFormOptions.Enabled = false;
            this.toolStripButtonFormOptions.Image = global::JaldaDor.Properties.Resources.FormOptions;
            this.toolStripButtonFormOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFormOptions.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
            this.toolStripButtonFormOptions.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFormOptions.Text = "Form options - F12";
            this.toolStripButtonFormOptions.Click += new System.EventHandler(this.toolStripButtonFormOptions_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(390, 389);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 24);
            this.buttonClose.TabIndex = 42;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Image = global::JaldaDor.Properties.Resources.Choose;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(288, 389);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(101, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Choose";
            this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(0, 43);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(481, 343);
            this.dataTreeGridView1.TabIndex = 43;
            this.dataTreeGridView1.AfterEndDelete += new System.EventHandler(this.dataTreeGridView1_AfterEndDelete);
            this.dataTreeGridView1.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
            this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.BeforeStartExport += new VELVETRO.BeforeStartExportEventHandler(this.dataTreeGridView1_BeforeStartExport);
            this.dataTreeGridView1.ImporFormOKClick += new VELVETRO.ImporFormOKClickEventHandler(this.dataTreeGridView1_ImporFormOKClick);
            this.dataTreeGridView1.BeforeCopy += new VELVETRO.BeforeCopyEventHandler(this.dataTreeGridView1_BeforeCopy);
            this.dataTreeGridView1.BeforePaste += new VELVETRO.BeforePasteEventHandler(this.dataTreeGridView1_BeforePaste);
            this.dataTreeGridView1.BeforeShowLog += new VELVETRO.BeforeShowLogEventHandler(this.dataTreeGridView1_BeforeShowLog);
            this.dataTreeGridView1.BeforeShowAttach += new VELVETRO.BeforeShowAttachEventHandler(this.dataTreeGridView1_BeforeShowAttach);
            this.dataTreeGridView1.AfterSetStyle += new VELVETRO.AfterSetStyleEventHandler(this.dataTreeGridView1_AfterSetStyle);
            this.dataTreeGridView1.AfterConstructFilter += new VELVETRO.AfterConstructFilterEventHandler(this.dataTreeGridView1_AfterConstructFilter);
            this.dataTreeGridView1.AfterConstructSort += new VELVETRO.AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
            this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.AdditionalButtonReturnsValue += new VELVETRO.AdditionalButtonReturnsValueEventHandler(this.dataTreeGridView1_AdditionalButtonReturnsValue);
            this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
            // 
            // FormReturnFromCustomers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 414);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(500, 452);
            this.Name = "FormReturnFromCustomers";
            this.Text = "Return from customer operations";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormReturnFromCustomers_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormReturnFromCustomers_FormClosed);
            this.Load += new System.EventHandler(this.FormReturnFromCustomers_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormReturnFromCustomers_KeyDown);
            this.toolStripAction.ResumeLayout(false);
            this.toolStripAction.PerformLayout();
            this.toolStripTools.ResumeLayout(false);
            this.toolStripTools.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStripMiscellaneous.ResumeLayout(false);
            this.toolStripMiscellaneous.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private IContainer components;
        private ToolStrip toolStripAction;
        private ToolStripButton toolStripButtonAddNewRecord;
        private ToolStripButton toolStripButtonAddChild;
        private ToolStripButton toolStripButtonDuplicate;
        private ToolStripButton toolStripButtonUpdate;
        private ToolStripButton toolStripButtonDeleteRecord;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton toolStripButtonCopy;
        private ToolStripButton toolStripButtonPaste;
        private ToolStrip toolStripTools;
        private ToolStripSplitButton toolStripButtonPrint;
        private ToolStripButton toolStripButtonFined;
        private ToolStripSplitButton toolStripButtonFilter;
        private ToolStripSplitButton toolStripButtonSort;
        private ToolStripSplitButton toolStripButtonStyle;
        private ToolStripButton toolStripButtonExport;
        private ToolStripButton toolStripButtonImport;
        private ToolStripButton toolStripButtonRecordLog;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButtonRefresh;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSplitButton toolStripButtonDrillDown;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem addRecordToolStripMenuItem;
        private ToolStripMenuItem addChildToolStripMenuItem;
        private ToolStripMenuItem duplicateToolStripMenuItem;
        private ToolStripMenuItem updateToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem finedToolStripMenuItem;
        private ToolStripMenuItem sortToolStripMenuItem;
        private ToolStripMenuItem filterToolStripMenuItem;
        private ToolStripMenuItem styleToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripMenuItem recordLogToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem drillDownToolStripMenuItem;
        private ToolStripMenuItem formOptionsToolStripMenuItem;
        private ToolStrip toolStripMiscellaneous;
        private ToolStripButton toolStripButtonFormOptions;
        private ToolStripSeparator toolStripSeparator9;
        private DataTreeGridView dataTreeGridView1;
        private Button buttonClose;
        private Button buttonOK;
        private ToolStripButton toolStripButtonAttach;
        private ToolStripMenuItem AttachtoolStripMenuItem;
        private ToolStripSplitButton toolStripButtonGroup;
        private ToolStripMenuItem groupToolStripMenuItem;
    }
}
