/*
 * Loads, edits, checks and saves purchase-plan transaction documents, and lists them for a
 * date-range filter. Each document is a header row in OA_Transactions plus line rows in
 * OA_ManagerialEntries. A caller first binds a DataBase through ListFillData, Get, AddNew or
 * Duplicate; GetProperties or PrepareNewProperties then fill DataTable_, the editable EntriesView
 * and EntriesDataTable, and hook row events that keep lookup columns, amounts and sequence numbers
 * in step. Update writes the properties into the header and mirrors EntriesView into
 * EntriesDataTable. In one database transaction it then saves, re-checks plan, budget and
 * commitment resources and writes TransactionLinks, rolling back on any failure; errors are
 * collected on ActiveDatabase rather than thrown.
 */
using System;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Reflection;
using System.IO;

using GalmeBex;

namespace OA_BusinessObject {
    /// <summary>
    /// Класс документов по заказам на закупку
    /// </summary>
    [ComVisible(true)]
	public class PurchasePlanTransaction : IDisposable{
		/// <summary>
		/// Helper and lookup objects owned by the instance, created with it and released in
		/// Dispose(bool). MyPurchasePlan, MyBudget, MyItemGroup and MyCostUnit serve as scratch
		/// lookups for the property setters and OnColumnChanging, so their state only reflects the
		/// last lookup made through them.
		/// </summary>
		private ORIS_Tools      MyORIS_Tools = new ORIS_Tools();
		private PurchasePlan    MyPurchasePlan   = new PurchasePlan();
		private Budget          MyBudget = new Budget();
		private ItemGroup       MyItemGroup = new ItemGroup();
		private CostUnit		MyCostUnit = new CostUnit();
		private PurchasePlanResults   MyPurchasePlanResults = new PurchasePlanResults();
		private BudgetResults   MyBudgetResults = new BudgetResults();
		private PurchasePlanTools     MyPurchasePlanTools = new PurchasePlanTools();
		/// <summary>
		/// Checks transaction dates against the operation period in CheckProperties, both the date
		/// as loaded and the new one.
		/// </summary>
		private OperationPeriod MyCheckOperationPeriod = new OperationPeriod();

		/// <summary>
		/// Set by every public entry point (ListFillData, Get, GetByID, AddNew, Duplicate, Delete).
		/// All queries, permission checks and error logging go through it, so lookup setters such
		/// as OA_PurchasePlanID or CostCentreName may only be used after one of those calls.
		/// </summary>
		private DataBase ActiveDatabase;        // Активная база данных
		
		public ActionTypeENUM UpdateAction;
		public SalePriceChangingReasonENUM SalePriceChangingLastReason;
		private DataTable ItemDT;

		/// <summary>
		/// Header table, taken from WorkingDataTable[0] of the last load; SetProperties writes its
		/// first row and Update saves it.
		/// </summary>
		private DataTable DataTable_=new DataTable(); // Рабочая таблица для заголовков документов
		private DataTable DataTableForCheckProps= new DataTable();
		// таблица, описывающеая вид операции
		public TransactionLinks TransactionLinks = new TransactionLinks(); 

		/// <summary>
		/// EntriesView holds the editable lines from the entries view, with display columns such as
		/// names, codes and units, and its events are hooked after each load. EntriesDataTable
		/// holds the matching raw OA_ManagerialEntries rows, which Fill_EntriesDataTable rebuilds
		/// from EntriesView before saving.
		/// </summary>
		public DataTable EntriesView=new DataTable();
		public DataTable EntriesDataTable=new DataTable();
		
		/// <summary>
		/// Key of the OA_TransactionTypes row for this kind of document.
		/// GetTransactionTypeForTransferOperation resolves it to OA_TransactionTypesID before
		/// numbering, duplicate checks and SetProperties.
		/// </summary>
		private string GUID = "001A7FFF-755E-4408-84ED-6B4B94ED0AE2";
		/// <summary>
		/// Comma-separated ID lists of the lines. The BeforeUpdate variants are collected from
		/// EntriesDataTable in GetProperties, giving the state as stored; the others come from
		/// Fill_EntriesDataTable over EntriesView, giving the state being saved. The resource and
		/// commitment checks use both.
		/// </summary>
		private string OA_CostUnitIDsBeforeUpdate = "";
		private string OA_CostUnitIDs="";
		private string OA_ItemGroupIDs = "";
		private string OA_ItemGroupIDsBeforeUpdate = "";
		private string OA_ManagerialEntriesIDBeforeUpdate = "";
		private string OA_ManagerialEntriesIDs = "";

		private DPCCstruct MyDPCCstruct = new DPCCstruct();

		// Переменные, описывающие объект
		public string ViewName="ViewOA_PurchasePlanTransaction";
		public string TableName="OA_Transactions";
		public string IDFieldName="OA_TransactionsID";
		/// <summary>
		/// Column list read for the header row on load and on insert. SetProperties writes these
		/// same columns, so a new header column has to be added here too.
		/// </summary>
		private string SQLSelectForUpdate = "SELECT [OA_TransactionsID],[OA_TransactionTypesID],[Delay],[DocumentDate],[NumericDocumentNumber],[DocumentNumber],[Comment],[BudgetTransactionType],[OA_PurchasePlanID],[OA_BudgetID],[TransactionDate],[CreateDate],[LastUpdateDate],[OA_DepartmentsID],[OA_UsersID],[OA_CostCentreID],[Amount] FROM OA_Transactions"; 

		// Переменные таблицы
		private int			_ID;
		public  int			OA_TransactionTypesID;

		/// <summary>
		/// Per the setter's error text, 0 is approved, 1 modification and 2 commitment. Only type 2
		/// keeps commitment groups, runs the agreement check and is refused on delete.
		/// </summary>
		private int       _PurchasePlanTransactionType;
		private bool      _TransactionDelay;
		/// <summary>
		/// The Previous* values keep the state as loaded from the database. On update the resource
		/// and period checks use them to re-check the old state, because edits only change the
		/// current fields.
		/// </summary>
		private bool      PreviousTransactionDelay;
		public DateTime	  TransactionDate;
		private DateTime  PreviouseTransactionDate;
		private DateTime  _DocumentDate;
		/// <summary>
		/// Date and number captured at load. The DocumentDate setter restores InitDocumentNumber
		/// when the date returns to the original year.
		/// </summary>
		private DateTime  InitDocumentDate;
		private int       InitDocumentNumber;

		public String     Comment;
		private int       _DocumentNumber;
		private String	  _TransactionDocumentNumber;

		private int       _OA_PurchasePlanID=0;
		private string		_PurchasePlan;
		private int       _OA_BudgetID = 0;
		private string		_Budget;
		private int       _OA_CostCentreID = 0;
		private int       PreviousOA_CostCentreID = 0;
		private string    _CostCentreName;

		public string ActionSource="";
		public DataSet ListDataSet=null;

		// Переменные списка и чтения данных
		private int SELECT_TOP_RecordsCount;
		private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
		private DataTable[] WorkingDataTableForList;
		private SqlDataAdapter DBSqlDataAdapter;
		private SqlCeDataAdapter DBCeSqlCeDataAdapter;
		private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
		private DataTable[] WorkingDataTable;
		private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseCheck;
		private DataTable[] WorkingDataTableCheck;
		/// <summary>
		/// Filled by DB_BeginTransaction and passed back to the matching commit or rollback, so
		/// those calls act on the same transaction state of ActiveDatabase.
		/// </summary>
		private bool IsExternalDBTransaction;
		/// <summary>
		/// While true, OnColumnChanging ignores events, so values written by the handlers
		/// themselves do not start another round of lookups.
		/// </summary>
		private bool ResetingFlag;

		Tools MyTools = new Tools();

		/// <summary>
		/// Чистка указателей
		/// </summary>
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing) {
			if (disposing) {
				// Handlers are detached from the current EntriesView before the table references
				// are dropped and every helper object is disposed.
				if(EntriesView!=null){
					EntriesView.TableNewRow -= new DataTableNewRowEventHandler(OnTableNewRow);
					EntriesView.ColumnChanging -= new DataColumnChangeEventHandler(OnColumnChanging);
					EntriesView.RowDeleted -= new DataRowChangeEventHandler(OnRowDelete);
				}
				WorkingDataTable = null; 
	        	DataTableForCheckProps = null;
	        	DataTable_ = null; 
	        	EntriesView = null; 
	        	EntriesDataTable = null;
		        ListDataSet = null;
	        	MyORIS_Tools.Dispose();
				MyPurchasePlan.Dispose();
				MyItemGroup.Dispose();
				MyCostUnit.Dispose();
				MyBudget.Dispose();
				TransactionLinks.Dispose();
				MyCheckOperationPeriod.Dispose();
				MyPurchasePlanResults.Dispose();
				MyBudgetResults.Dispose();
				MyTools.Dispose();
				MyPurchasePlanTools.Dispose();
			}
		}
        /// <summary>
        /// Перед сменой счетов при переносе операции веделяем события, чтобы можно было переписать цены и суммы
        /// </summary>
		public event BeforeOrdersOfTransferResetPricesEventHandler BeforeOrdersOfTransferResetPrices;
		/// <summary>
		/// Raises BeforeOrdersOfTransferResetPrices only when a handler is attached; the null check
		/// guards the invoke.
		/// </summary>
		protected virtual void OnBeforeOrdersOfTransferResetPrices(BeforeOrdersOfTransferResetPricesEventArgs e) {
			// Если обработчик есть - запускаем его
			if (BeforeOrdersOfTransferResetPrices != null){
				BeforeOrdersOfTransferResetPrices(this, e);
			}
		}
        /// <summary>
        /// Тип операции плана закупок
        /// </summary>
		public int PurchasePlanTransactionType { 
			get {return _PurchasePlanTransactionType; } 
		    set{
				// Values outside 0..2 are rejected. Error 51307 is logged on ActiveDatabase and
				// the stored type stays unchanged, so this setter needs ActiveDatabase to be set
				// first.
				if(value<0 || value >2){
		           	ActiveDatabase.ErrorAdd(51307,"",
										"<T>Purchase plan transaction type</T>=["+value+"]. " +
										"<T>Should be: 0-approved, 1-modification, 2-Commitment.</T>" ,
										MyORIS_Tools.ErrorCommand,
										ErrorTypeENUM.ErrorType_Error,
										Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
										GetType().Name,  // Класс
										"GetProperties",  //Метод 
										"JaldaDor",
										0);
           			return;
				}
				_PurchasePlanTransactionType = value;
			}
		}

		public bool TransactionDelay { 
			get {return _TransactionDelay; } 
			set {_TransactionDelay=value; }
		}
		
	  public DateTime DocumentDate { 
		  get {return _DocumentDate; } 
		  set {
				// For a new document the number is recomputed only when the year changes. For an
				// existing document, going back to the year it was loaded with restores
				// InitDocumentNumber, and any other year takes the next free number. Example: a
				// document loaded as number 17 in year Y and moved to Y+1 gets MAX+1 of that year;
				// moved back to Y it gets 17 again. DocumentNumber is set before _DocumentDate
				// changes.
				if(UpdateAction == ActionTypeENUM.ActionType_Insert){
					if(_DocumentDate.Year != value.Year){
						DocumentNumber = GetNewNumericDocumentNumber(value);
					}
		        }
				else{
					if(InitDocumentDate.Year == value.Year){
						DocumentNumber = InitDocumentNumber;
		            }
					else{
						DocumentNumber = GetNewNumericDocumentNumber(value);
					}
				}
				_DocumentDate = value;
			}
		}

		public int DocumentNumber{
				get{return _DocumentNumber;}
				set{
					// The text number follows the numeric one only while the two agree. Example:
					// with numeric 5 and text "5", setting 6 makes the text "6". If the text was
					// edited to "12", it stays "12" and only the numeric value changes.
					if(MyORIS_Tools.GetIntValue(_TransactionDocumentNumber)==_DocumentNumber){
						_TransactionDocumentNumber = value.ToString();
					}
                    _DocumentNumber = value; 
				}
		}

		/// <summary>
		/// Setting null throws, because Replace is called on the value directly.
		/// </summary>
		public string TransactionDocumentNumber{
			get{return _TransactionDocumentNumber;}
			set{
				// NOTE: Всегда защищаемся от ввода возвратов каретки
				_TransactionDocumentNumber = value.Replace(Environment.NewLine, ""); 
			}
		}

		public int OA_PurchasePlanID{
			get{return _OA_PurchasePlanID;}
			set{ 
				// The name is cleared first and filled again only when the lookup succeeds, so an
				// unknown ID is kept with an empty name.
				_PurchasePlan="";
				if(MyPurchasePlan.GetByID(value,ActiveDatabase,true)){
					_PurchasePlan= MyPurchasePlan.Name;
				}
				_OA_PurchasePlanID = value;
			}
		}
		public string PurchasePlan{
			get{return _PurchasePlan;}
			set{
				// Reverse lookup: the ID becomes 0 when the name is not found, while the name is
				// kept as given.
				_OA_PurchasePlanID=0;
				if(MyPurchasePlan.Get(value,ActiveDatabase,true)){
					_OA_PurchasePlanID = MyPurchasePlan.ID;
				}
				_PurchasePlan = value; 
			}
		}
		public int OA_BudgetID{
			get{return _OA_BudgetID;}
			set{
				// Same pairing as OA_PurchasePlanID: an unknown budget ID is kept with an empty
				// Budget name.
				_Budget = "";
				if(MyBudget.GetByID(value,ActiveDatabase,true)){
					_Budget = MyBudget.Name;
				}
				_OA_BudgetID = value;
			}
		}
		public string Budget{
			get{return _Budget;}
			set{
				// An unknown budget name leaves OA_BudgetID at 0 but keeps the text.
				_OA_BudgetID = 0;
				if (MyBudget.Get(value, ActiveDatabase, true)){
					_OA_BudgetID = MyBudget.ID;
				}
                _Budget = value; 
			}
		}

        public int OA_CostCentreID
        {
			get{return _OA_CostCentreID;}
			set{
               	// IDs below 1 clear both ID and name, with no query and no error.
               	if(value<1){
					_OA_CostCentreID = 0;
					_CostCentreName = "";
	               	return;
               	}

				DataTable MyDataTable=new DataTable();
				// Reads the name by ID, passing the active connections and transactions to the
				// query.
				MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] "+
                        	"FROM [OA_CostCentre] WHERE [OA_CostCentreID]="+value.ToString(),
                        	MyDataTable,
														ActiveDatabase.DBCeConnection,
														ActiveDatabase.DBConnection,
								       					ActiveDatabase.CommandTimeout,
														ActiveDatabase.oCeTrans,
														ActiveDatabase.oTrans);

				// When found, ID and name are both kept. When not found, both are reset and error
				// 51190 is logged with the record description and the rejected ID.
				if(MyDataTable.Rows.Count>0){
					_OA_CostCentreID = value;
					_CostCentreName= MyDataTable.Rows[0]["Name"].ToString();
				}else{
					_OA_CostCentreID = 0;
					_CostCentreName = "";
	               	if(value != 0){
				       	ActiveDatabase.ErrorAdd(51190,"",RecordVisualizer() +
                                      	"[OA_CostCentreID]="+value.ToString(),
					                   	MyORIS_Tools.ErrorCommand,
					                   	ErrorTypeENUM.ErrorType_Error,
					                   	Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
					                   	GetType().Name,  // Класс
                                      	"set property",  //Метод 
					                   	"JaldaDor",
					                   	0);
                   	}
				}
				MyDataTable=null;
			}
		}
        public string CostCentreName
        {
			get{return _CostCentreName;}
			set{
               	DataTable MyDataTable=new DataTable();
               	// Quotes in the name are doubled before it is placed inside the N'...' literal.
               	MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID] FROM [OA_CostCentre] "+
                                           	"WHERE [Name]=N'"+value.Replace("'","''")+"'",
                                           	MyDataTable,
																						ActiveDatabase.DBCeConnection,
																						ActiveDatabase.DBConnection,
								       				   	ActiveDatabase.CommandTimeout,
																						ActiveDatabase.oCeTrans,
																						ActiveDatabase.oTrans);
	           	// On a miss the ID property is set to 0, which also clears the name. The error is
	           	// logged only for non-blank input, so clearing the field with an empty string is
	           	// silent.
	           	if(MyDataTable.Rows.Count>0){
                	_OA_CostCentreID= MyORIS_Tools.GetIntValue(MyDataTable.Rows[0]["OA_CostCentreID"].ToString());
                	_CostCentreName = value;
                }else{
					OA_CostCentreID = 0;
					_CostCentreName = "";
	               	if(value.Trim() != ""){
				    	ActiveDatabase.ErrorAdd(51190,"",RecordVisualizer() +
                                      	" <T>Cost centre</T>=["+value+"]",
					                   	MyORIS_Tools.ErrorCommand,
					                   	ErrorTypeENUM.ErrorType_Error,
					                   	Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
										GetType().Name, 
					                   	"set property",  //Метод 
					                   	"JaldaDor",
					                   	0);
	               	}
                } 
				MyDataTable=null;
			}
		}

		// //	//	//  Список документов	//	//	//	//
		/// <summary>
		/// Опрашиваем количество страниц
		/// </summary>
		public int PageCount{
			get{
				// Valid only after ListFillData has created MySaveDataToDatabaseForList, whose
				// first element receives the paging totals from ReadDataFromDatabase. Returns 0
				// when the array is empty.
				if(MySaveDataToDatabaseForList.Length >0){
					return MySaveDataToDatabaseForList[0].PageCount;
				}
               	return 0;
			}
		}
		/// <summary>
		/// Опрашиваем количество строк на страцице
		/// </summary>
		public int RowCount{
			// Same precondition as PageCount.
			get{
				if(MySaveDataToDatabaseForList.Length>0){
					return MySaveDataToDatabaseForList[0].RowCount;
				}
               	return 0;
			}
		}

		/// <summary>
		/// Получить список документов на закупку
		/// </summary>
		public DataTable GetDataTable(DataBase pActiveDataBase,
		                              DPCC pDPCC,
                                      int SELECT_TOP_RecordsCount = 0,
                                      string Filter_String = "",
                                      string SORT_String = "",
			                          int PageNumber=0){

			// Wrapper over ListFillData that does not load related lines. On a failed read the
			// returned table can be empty.
			DataTable ListDataTable=new DataTable();
		    ListFillData(pActiveDataBase,ref ListDataTable,pDPCC.Structure,SELECT_TOP_RecordsCount,Filter_String,SORT_String,false,PageNumber);
			return ListDataTable;
		}

		/// <summary>
		/// Заполняем данными таблицу ListDataTable (FillFlag==true -то заполняются только доп. поля)
		/// </summary>
		public bool ListFillData(DataBase pActiveDataBase,
								 ref DataTable ListDataTable, 
								 DPCCstruct pDPCCstruct,
								 int pSELECT_TOP_RecordsCount=0, 
								 string Filter_String="", 
								 string SORT_String="", 
								 bool GetRelatedTableInfo=false,
								 int PageNumber=0){
			// Binds the database and keeps the TOP count for ListRefresh. Entry [0] always reads
			// the header view. Entry [1] is created only when GetRelatedTableInfo is set; it reads
			// the line view read-only, and ListRefresh fills its WHERE and ORDER BY.
			ActiveDatabase=pActiveDataBase;
			SELECT_TOP_RecordsCount=pSELECT_TOP_RecordsCount;
			if(GetRelatedTableInfo){
				MySaveDataToDatabaseForList=new ORIS_Tools.SaveDataToDatabasestruct[2];
				WorkingDataTableForList= new DataTable[2];
			}else{
				MySaveDataToDatabaseForList=new ORIS_Tools.SaveDataToDatabasestruct[1];
				WorkingDataTableForList= new DataTable[1];
			}

			MySaveDataToDatabaseForList[0].TableName= ViewName;
			MySaveDataToDatabaseForList[0].ID_FieldName=IDFieldName;
			MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
			// Replaced in ListRefresh, which merges the filter into the date-range condition.
			MySaveDataToDatabaseForList[0].WHERE_String=Filter_String;
			MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount=SELECT_TOP_RecordsCount;
			MySaveDataToDatabaseForList[0].SELECT_PageNumber=PageNumber;
			if(GetRelatedTableInfo){
				MySaveDataToDatabaseForList[1].TableName="ViewOA_PurchasePlanTransactionEntries";
				MySaveDataToDatabaseForList[1].ID_FieldName="OA_ManagerialEntriesID";
				MySaveDataToDatabaseForList[1].TableIsNotForUpdate=true;
			}
			return ListRefresh(ref ListDataTable,Filter_String,SORT_String,pDPCCstruct,GetRelatedTableInfo);
		}

		// Обновляем данные в таблице на основании заданных фильтров
		public bool ListRefresh(ref DataTable ListDataTable,string Filter_String, string SORT_String,DPCCstruct pDPCCstruct,bool GetRelatedTableInfo=false){
			// Prepares the DPCC structure through InitDPCCstruct, with the license type and
			// connections, before its dates and ID lists are read below.
			MyORIS_Tools.InitDPCCstruct(ref pDPCCstruct,true,
										ActiveDatabase.LicenseType,
										ActiveDatabase.DBCeConnection,
										ActiveDatabase.DBConnection,
										ActiveDatabase.oCeTrans,
										ActiveDatabase.oTrans,
								       	ActiveDatabase.CommandTimeout);

			// Without a sort string, rows are ordered by transaction ID so the paged reads have a
			// fixed order.
			if(SORT_String.Trim()==""){
				MySaveDataToDatabaseForList[0].ORDERBY_String = "[OA_TransactionsID]";
			}else{
				MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
			}
			// The select text comes from the stored view description, with the TOP count applied.
			MySaveDataToDatabaseForList[0].SQL_SELECT_String = MyORIS_Tools.GetViewDescription(ViewName, SELECT_TOP_RecordsCount,
			                                                                                   ActiveDatabase.DBCeConnection,
			                                                                                   ActiveDatabase.DBConnection,
			                                                       	    					   ActiveDatabase.CommandTimeout);
			// Date range, DPCC lists and caller filter form the base condition. The branches below
			// either narrow it by view permissions or replace it with 1=2, which keeps the column
			// layout but returns no rows.
			MySaveDataToDatabaseForList[0].WHERE_String = ConstrucesEntriesSELECT(pDPCCstruct,Filter_String); 

			// Если у нас нет разрешения на чтение базовой таблицы, то запрещаем чтение представления
			if (!ActiveDatabase.IsTableReadable(TableName,ViewName)){
				MySaveDataToDatabaseForList[0].WHERE_String="1=2";
			}else{
				//  Проверяем дату старта
				var MyTools = new Tools();
				// A period that starts before the accounting start date is rejected with error
				// 51123 and an empty result.
				if(!MyTools.CheckStartDate(ActiveDatabase,pDPCCstruct.DiapazonStartDate)){
					ActiveDatabase.ErrorAdd(51123,"", "<T>Period start date</T> <d>" +
					                                  pDPCCstruct.DiapazonStartDate +
					                                  "</d>\n<T>Start date</T> <d>" +
					                                  MyTools.GetStartDate(ActiveDatabase) +
					                                  "</d>\n\n<T>See [Start date] in menu: [Tasks] - [Accounting] - " +
					                                  "[Parameters] - [Start balances] - [Start balances by chart of accounts]</T>",
					                   	              MyORIS_Tools.ErrorCommand,
					                   	              ErrorTypeENUM.ErrorType_Error,
					                   	              Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
					                   	              GetType().Name, // Класс
					                   	              "ListRefresh", //  Метод 
					                   	              "JaldaDor",
					                   	              0);
					MySaveDataToDatabaseForList[0].WHERE_String="1=2";
				}else{
					// When the table is readable and the start date is valid, the view's
					// permission clause is merged into the condition.
					MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName,
					                                                                               MySaveDataToDatabaseForList[0].WHERE_String,-1);
				}
				MyTools.Dispose();
				MyTools=null;
			}
			if(GetRelatedTableInfo){
				string WorkingViewName="";
				// Compact Edition does not use the stored view by name, so its declaration from
				// OA_Views is inlined as a derived table under the same alias.
				if (ActiveDatabase.isDBCompactEdition) {
					// Если база CE, то заменяем представление на описание
					string MyViewDeclaration = MyORIS_Tools.GetValue("[ViewDeclaration]","[OA_Views]"," [ViewName] =N'"+ViewName+"'",
					                                                 ActiveDatabase.DBCeConnection,
					                                                 ActiveDatabase.CommandTimeout,
					                                                 ActiveDatabase.oCeTrans);
					WorkingViewName=" ("+MyViewDeclaration+") AS "+ViewName;
				}else{
					WorkingViewName=ViewName;
				}
				// Lines are selected by the IDs of headers that match the same filter and date
				// range. The ternary puts WHERE when there is no filter and AND otherwise, so the
				// date range joins the clause GlueWHERE builds from the filter.
				MySaveDataToDatabaseForList[1].WHERE_String="WHERE "+ IDFieldName + " IN (SELECT "+ IDFieldName +
					" FROM "+WorkingViewName+" "+ MyORIS_Tools.GlueWHERE(Filter_String) +
					(Filter_String.Trim() == ""? " WHERE":" AND ")+  
					" [ViewOA_PurchasePlanTransaction].[Transaction date]>="+MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate,ActiveDatabase.isDBCompactEdition)+
					" AND [ViewOA_PurchasePlanTransaction].[Transaction date]<"+MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate,ActiveDatabase.isDBCompactEdition)+
					")";
				MySaveDataToDatabaseForList[1].ORDERBY_String = MyORIS_Tools.GlueORDERBY(IDFieldName+",[Sequence number]");
			}

			// Without the budget-accounting license an error is logged and the list is forced
			// empty; this happens after all other conditions were built.
			if(ActiveDatabase.LicenseBudgetAccounting==0)
			{
				ActiveDatabase.ErrorAdd(51279,"","You can not use this object.","",ErrorTypeENUM.ErrorType_Error,
				                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
				                        GetType().Name, //  Класс
				                        "ListRefresh", //  Метод 
				                        "JaldaDor",0);
				MySaveDataToDatabaseForList[0].WHERE_String="1=2"; 
			}

			// When the read fails the query is retried with 1=2, so the caller still gets an empty
			// table with columns. The method returns false whatever the retry does.
			if (!MyORIS_Tools.ReadDataFromDatabase(-1,
			                                       MySaveDataToDatabaseForList,
			                                       WorkingDataTableForList,
			                                       ActiveDatabase.DBCeConnection,
			                                       ref DBCeSqlCeDataAdapter,
			                                       ActiveDatabase.oCeTrans,
			                                       ActiveDatabase.DBConnection,
			                                       ref DBSqlDataAdapter,
			                                       ActiveDatabase.oTrans,
								       				ActiveDatabase.CommandTimeout,
                                                   ActiveDatabase.MSSQLProductVersion))
            {
				ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber,"Can not get data!",MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
				                        ErrorTypeENUM.ErrorType_Error,
				                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
				                        GetType().Name, //  Класс
				                        "ListRefresh", //  Метод 
				                        "JaldaDor",
				                        0);
				MySaveDataToDatabaseForList[0].WHERE_String="1=2"; 
				MyORIS_Tools.ReadDataFromDatabase(-1,
				                                  MySaveDataToDatabaseForList,
				                                  WorkingDataTableForList,
				                                  ActiveDatabase.DBCeConnection,
				                                  ref DBCeSqlCeDataAdapter,
				                                  ActiveDatabase.oCeTrans,
				                                  ActiveDatabase.DBConnection,
				                                  ref DBSqlDataAdapter,
				                                  ActiveDatabase.oTrans,
								       			   ActiveDatabase.CommandTimeout,
                                                  ActiveDatabase.MSSQLProductVersion);
				try{
				    ListDataTable=WorkingDataTableForList[0];
				}catch{}
               	return false;
			}
			ListDataTable=WorkingDataTableForList[0];
			if(GetRelatedTableInfo){
				// fillAdditionalFields builds ListDataSet from copies; ListDataTable itself stays
				// the header table.
				fillAdditionalFields(ref ListDataTable);
			}
			return true;
		}

		private void fillAdditionalFields(ref DataTable ListDataTable){
			// ListDataSet is replaced on each call and receives copies of the header and line
			// tables, so edits made to it do not reach WorkingDataTableForList.
			ListDataSet=new DataSet();
			// Собираем датасет
			ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy()); // Заголовки документов
			ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy()); // Строки табличной части
		}

       	/// <summary>
       	/// Синхронизировать поля таблицы одной строкой (без обновления набора данных)
       	/// </summary>
       	public void ListSynchronizeOneRecord(DataBase ActiveDatabase, 
                               DataTable ListDataTable,
                               string ViewName,
											  string ID_FieldName,
											  int ID_Values){
			// Re-reads the single row identified by ID_Values from the named view into
			// ListDataTable, using the given database's connections and this object's IDFieldName
			// as the key.
			MyORIS_Tools.SynchronizeDataTableOneRecord(
				ListDataTable, 
				ViewName, 
				IDFieldName, 
				ID_Values,
				ActiveDatabase.DBCeConnection,
				ActiveDatabase.DBConnection,
				ActiveDatabase.oCeTrans,
				ActiveDatabase.oTrans,
	       		ActiveDatabase.CommandTimeout);
		}

		  // Переопределить формирование WHERE и ORDER BY для таблиц EntriesView и EntriesDataTable
		private string ConstrucesEntriesSELECT(DPCCstruct pDPCCstruct, string Filter_String){
			// Builds the list condition. Each ID list becomes an IN clause only when it is not
			// blank or "0"; currencies also need a multi-currency license and are skipped for
			// "-1". The caller filter is appended with AND after a leading "WHERE " is stripped.
			// Example: the filter "WHERE [Delay]=1" gives " WHERE <date range> AND [Delay]=1".
			string RepereString="";
			RepereString= " WHERE [ViewOA_PurchasePlanTransaction].[Transaction date]>="+MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate,ActiveDatabase.isDBCompactEdition)+
				" AND [ViewOA_PurchasePlanTransaction].[Transaction date]<"+MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate,ActiveDatabase.isDBCompactEdition) +
				(ActiveDatabase.LicenseType!=LicenseTypeENUM.LicenseTypeENUM_SingleCurrency && MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs)!="" && MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) !="0" && MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "-1"?
				 " AND [ViewOA_PurchasePlanTransaction].[OA_CurrenciesID] IN ("+ pDPCCstruct.CurrenciesIDs +")":"")+
				(MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs)!="" && MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs)!="0"? 
				 " AND [ViewOA_PurchasePlanTransaction].[OA_CostCentreID] IN ("+ pDPCCstruct.CostCentreIDs +")":"")+
				(MyORIS_Tools.GetStringValue(pDPCCstruct.BudgetIDs)!="" && MyORIS_Tools.GetStringValue(pDPCCstruct.BudgetIDs)!="0" ? 
				 " AND [ViewOA_PurchasePlanTransaction].[OA_BudgetID] IN ("+ pDPCCstruct.BudgetIDs +")":"")+
				(MyORIS_Tools.GetStringValue(pDPCCstruct.PurchasePlanIDs)!="" && MyORIS_Tools.GetStringValue(pDPCCstruct.PurchasePlanIDs)!="0"? 
				 " AND [ViewOA_PurchasePlanTransaction].[OA_PurchasePlanID] IN ("+ pDPCCstruct.PurchasePlanIDs +")":"");

			if(Filter_String.Trim()!=""){
				if(Filter_String.ToUpper().StartsWith("WHERE ")){
					RepereString=RepereString+" AND "+Filter_String.Substring(6);
				}else{
					RepereString=RepereString+" AND "+Filter_String;
				}
			}
			return RepereString; 
		}
        /// <summary>
        /// Получить данные для операции 
        /// </summary>
		public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true){
			// Loads an existing document together with its TransactionLinks. Returns false if the
			// document is missing or unreadable; error 51051 is logged only when pIgnoreError is
			// false.
			_ID=pID;
			ActiveDatabase=pActiveDataBase;
			return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
		}
		/// <summary>
		/// Алиас для получения операции Get
		/// </summary>
		public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true) {
			// Behaves exactly like Get.
			_ID = pID;
			ActiveDatabase = pActiveDataBase;
			return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
		}
        /// <summary>
        ///  Получить код операции закупки из таблицы типов движений
        /// </summary>
		private bool GetTransactionTypeForTransferOperation(){
			// Looks up OA_TransactionTypesID by the GUID constant, where 0 means no row and is
			// reported as an error. Numbering, the duplicate check and SetProperties call this
			// first, so they all fail when the type table lacks this row.
			OA_TransactionTypesID=MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_TransactionTypesID","OA_TransactionTypes","[GUID]=N'"+GUID+"'",
			                                                                     ActiveDatabase.DBCeConnection,
			                                                                     ActiveDatabase.DBConnection,
			                                                                     ActiveDatabase.CommandTimeout,
			                                                                     ActiveDatabase.oCeTrans,
			                                                                     ActiveDatabase.oTrans).ToString());
			if(OA_TransactionTypesID==0){
				ActiveDatabase.ErrorAdd(0,"Can not get data!",
				                        "Unable to define transaction type for PurchasePlan transactions operations ([GUID]='"+GUID+"') !",
				                        MyORIS_Tools.ErrorCommand,
				                        ErrorTypeENUM.ErrorType_Error,
				                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
				                        GetType().Name,  // Класс
				                        "GetProperties",  //Метод 
				                        "JaldaDor",
				                        0);
               	return false;
			}
			return true;
		}

/// <summary>
/// Опрашиваем параметры электронного документа
/// </summary>
private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetTransactionLinks = true, bool pIgnoreError=true){
	// TransactionLinks is loaded first. Duplicate passes false, so links are loaded for ID 0
	// instead of the source document.
	if(!TransactionLinks.GetByID(GetTransactionLinks?_ID:0, ActiveDatabase, true)) return false;

	UpdateAction=pUpdateAction;
	// Resets the fields to defaults before reading. The default TransactionDate depends on
	// PurchasePlanTransactionType, which at this point still holds its value from before this
	// load.
	ClearPublicVariables();

	// Если у нас нет разрешения на чтение базовой таблицы, то выходим
	if (!ActiveDatabase.IsTableReadable(TableName,ViewName)) return false;

	// The request and result arrays are created once and reused by later loads, which overwrite
	// every entry below.
	if(MySaveDataToDatabase==null){
		MySaveDataToDatabase=new ORIS_Tools.SaveDataToDatabasestruct[4];
		WorkingDataTable= new DataTable[4];
	}
	// Заполняем структуру запроса
	MySaveDataToDatabase[0].TableName=TableName;
	// Four reads: [0] is the header row for update, [1] the display lines from the entries view
	// (read-only), [2] the raw OA_ManagerialEntries rows used for saving, and [3] the header view
	// that supplies plan, budget and cost centre names. ViewForPermission lets the permission
	// checks work against the views.
	MySaveDataToDatabase[0].ID_FieldName=IDFieldName;
	MySaveDataToDatabase[0].SQL_SELECT_String= SQLSelectForUpdate;
	MySaveDataToDatabase[0].WHERE_String ="WHERE "+IDFieldName+" = "+_ID;
	MySaveDataToDatabase[0].ViewForPermission=ViewName;
	MySaveDataToDatabase[1].TableName="ViewOA_PurchasePlanTransactionEntries";
	MySaveDataToDatabase[1].ID_FieldName="OA_ManagerialEntriesID";
	MySaveDataToDatabase[1].WHERE_String="WHERE OA_TransactionsID = " + _ID;
	MySaveDataToDatabase[1].ORDERBY_String="[Sequence number]";
	MySaveDataToDatabase[1].TableIsNotForUpdate=true;

	MySaveDataToDatabase[2].TableName="OA_ManagerialEntries";
	MySaveDataToDatabase[2].ID_FieldName="OA_ManagerialEntriesID";
	MySaveDataToDatabase[2].WHERE_String="WHERE OA_TransactionsID = "+ _ID;
	MySaveDataToDatabase[2].ViewForPermission="ViewOA_PurchasePlanTransactionEntries";

	MySaveDataToDatabase[3].TableName=ViewName;
	MySaveDataToDatabase[3].WHERE_String="WHERE "+IDFieldName+" = "+_ID;
	MySaveDataToDatabase[3].TableIsNotForUpdate=true;


	// Загружаем данные из базы
	if (!MyORIS_Tools.ReadDataFromDatabase(1,
	                                       MySaveDataToDatabase,
	                                       WorkingDataTable,
		                                   ActiveDatabase.DBCeConnection,
		                                   ActiveDatabase.oCeTrans, 
	                                       ActiveDatabase.DBConnection,
		                                   ActiveDatabase.oTrans,
					       				   ActiveDatabase.CommandTimeout)){
       	ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber,"Can not get data!",MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
		                        ErrorTypeENUM.ErrorType_Error,
		                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
		                        GetType().Name, //  Класс
		                        "GetProperties", //  Метод 
		                        "JaldaDor",
		                        0);
		return false;
       	}
	// Формируем табличную часть
	DataTable_=WorkingDataTable[0];
    // The newly read line table gets the handlers that fill defaults, cascade lookups and renumber
    // rows. Without them, edits in EntriesView would leave IDs, names and amounts out of step.
    EntriesView=WorkingDataTable[1];
	EntriesDataTable=WorkingDataTable[2];
	// Подходим под события
	EntriesView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
	EntriesView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
	EntriesView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);
	
	// Insert mode allows an empty header; for update and delete a missing row fails the load.
	if(UpdateAction!=ActionTypeENUM.ActionType_Insert){
		if(DataTable_.Rows.Count==0){
           	if(!pIgnoreError){
		       	ActiveDatabase.ErrorAdd(51051,"",IDFieldName+" = "+ _ID,"",
			                            ErrorTypeENUM.ErrorType_Error,
			                            Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
			                            GetType().Name,  // Класс
			                            "GetProperties",  //Метод 
			                            "JaldaDor",
			                            0);
			}
	    	return false;
		}
	}

	// Устанавливаем свойства
	_ID=MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());

    // DocumentDate and TransactionDate keep their defaults when the column is NULL. When a value
    // is present, both the current and the initial copy are set, so later checks compare against
    // the loaded value.
    if(!DBNull.Value.Equals(DataTable_.Rows[0]["DocumentDate"])){
    	_DocumentDate=MyORIS_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["DocumentDate"],true);
    	InitDocumentDate=_DocumentDate;
    }
    OA_TransactionTypesID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_TransactionTypesID"].ToString().Trim());
    if(!DBNull.Value.Equals(DataTable_.Rows[0]["TransactionDate"])){
    	TransactionDate = MyORIS_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["TransactionDate"],true);
        PreviouseTransactionDate = TransactionDate;
    }
    _TransactionDelay = MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["Delay"].ToString().Trim());
	PreviousTransactionDelay = _TransactionDelay;
	Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();
	_DocumentNumber = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["NumericDocumentNumber"].ToString().Trim());
	_TransactionDocumentNumber = DataTable_.Rows[0]["DocumentNumber"].ToString().Trim();
	// InitDocumentNumber is taken after _DocumentNumber is set, which gives the DocumentDate
	// setter the number to restore.
	InitDocumentNumber = DocumentNumber;
	// Goes through the checking setter, so an out-of-range stored value logs error 51307 and the
	// previous type stays.
	PurchasePlanTransactionType = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["BudgetTransactionType"].ToString().Trim());
	_OA_CostCentreID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString().Trim());
    PreviousOA_CostCentreID = _OA_CostCentreID;

    // Берем связанные значения из вьюхи
    if(WorkingDataTable[3].Rows.Count != 0){
		// Names come from the header view and are assigned to the fields directly, so no further
		// lookups run. If the view returns no row, the names keep the values ClearPublicVariables
		// gave them.
		ForceGetProperties(GUID,OA_TransactionTypesID,WorkingDataTable[3],_ID);
		_OA_PurchasePlanID= MyORIS_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_PurchasePlanID"].ToString());
		_PurchasePlan= MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Purchase plan"].ToString());
		_OA_BudgetID= MyORIS_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_BudgetID"].ToString());
		_Budget= MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Budget"].ToString());
		_CostCentreName= MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Cost centre"].ToString().Trim());

    }
	// Сбор информации по таблице
	// Берем связанные значения из вьюхи (ID)
	OA_ItemGroupIDsBeforeUpdate="";
	// Records the stored lines' item-group, entry and cost-unit IDs as comma lists, skipping zero
	// or empty values. Example: rows with item groups 4, empty and 9 give "4,9". These lists are
	// the old-state input for LocalCheckResource, LocalCheckBudgetResource and
	// LocalCheckAgreement.
	OA_ManagerialEntriesIDBeforeUpdate="";
	OA_CostUnitIDsBeforeUpdate="";
	foreach (DataRow MyDataRow in EntriesDataTable.Rows){
		if (MyORIS_Tools.GetIntValue(MyDataRow["OA_ItemGroupID"].ToString())!= 0){
			OA_ItemGroupIDsBeforeUpdate=
				OA_ItemGroupIDsBeforeUpdate+(OA_ItemGroupIDsBeforeUpdate=="" ? "":",")+
				MyDataRow["OA_ItemGroupID"];
		}
		if (MyORIS_Tools.GetIntValue(MyDataRow["OA_ManagerialEntriesID"].ToString())!= 0){
			OA_ManagerialEntriesIDBeforeUpdate= 
				OA_ManagerialEntriesIDBeforeUpdate+(OA_ManagerialEntriesIDBeforeUpdate==""? "":",")+
				MyDataRow["OA_ManagerialEntriesID"];
		}
		if (MyORIS_Tools.GetIntValue(MyDataRow["OA_CostUnitID"].ToString())!= 0){
			OA_CostUnitIDsBeforeUpdate= 
				OA_CostUnitIDsBeforeUpdate+(OA_CostUnitIDsBeforeUpdate==""? "":",")+
				MyDataRow["OA_CostUnitID"];
		}
	}    
	return true;
}

/// <summary>
/// Зафорсить получение данных после выбора операции
/// </summary>
private void ForceGetProperties(string OperationGUID,int OA_TransactionTypeID,DataTable ViewItemsDatatable,int TransactionsID){
	// Берем связанные значения из вьюхи по OA_TransactionsID
	if(ViewItemsDatatable.Rows.Count!=0 || TransactionsID==0) return;
	string MyViewDeclaration = MyORIS_Tools.GetValue("[ViewDeclaration]","[OA_Views]"," [ViewName] =N'"+ViewName+"'",
	                                                 ActiveDatabase.DBCeConnection,
	                                                 ActiveDatabase.CommandTimeout,
	                                                 ActiveDatabase.oCeTrans);
	string GUID=MyORIS_Tools.GetValue("[GUID]","[OA_TransactionTypes]"," [OA_TransactionTypesID] ="+
	                                  OA_TransactionTypeID,
	                                  ActiveDatabase.DBCeConnection,
	                                  ActiveDatabase.CommandTimeout,
	                                  ActiveDatabase.oCeTrans);
	if(GUID.Trim()==""){
		MyViewDeclaration+=" OR [OA_Transactions].[OA_TransactionTypesID] IS NULL";
	}else{
		MyViewDeclaration=MyViewDeclaration.Replace(OperationGUID,GUID);
	}
	MyORIS_Tools.FillDataTableFromDatabase(
		"SELECT * FROM ("+MyViewDeclaration+") AS "+ViewName+" WHERE "+
		ViewName+".OA_TransactionsID="+TransactionsID,
		ViewItemsDatatable,
		ActiveDatabase.DBCeConnection,
		ActiveDatabase.DBConnection,
		ActiveDatabase.CommandTimeout,
		ActiveDatabase.oCeTrans,
		ActiveDatabase.oTrans);
}

		/// <summary>
		/// Добавить операцию по приказу 
		/// </summary>
		public bool AddNew(DataBase pActiveDataBase,int pTransactionType){
			// Starts a new document of the given type. The type is set before PrepareNewProperties
			// so that ClearPublicVariables picks the matching default TransactionDate.
			ActiveDatabase=pActiveDataBase;
			PurchasePlanTransactionType=pTransactionType;
			return PrepareNewProperties(true);
 		}

		/// <summary>
		/// Дублировать операцию с заголовками и строками (только предварительный просмотр - обновление не разрешено)
		/// </summary>
		public bool Duplicate(DataBase pActiveDataBase, int pID){
			ActiveDatabase=pActiveDataBase;
			// Loads the source without its links and then turns it into an insert. The ID becomes
			// 0 and the line IDs are cleared in both line tables, so saving creates new rows and
			// leaves the source untouched.
			_ID=pID;
			// Загружаем набор
			if (!GetProperties(
						ActionTypeENUM.ActionType_Update,
						false, true)) return false;
			_ID=0;
			UpdateAction=ActionTypeENUM.ActionType_Insert;
			ClearIDs(EntriesView,"OA_ManagerialEntriesID");
		    ClearIDs(EntriesDataTable,"OA_ManagerialEntriesID");
			return true;
		}
		/// <summary>
		/// Чистим IDs для связанных таблиц
		/// </summary>
		private void ClearIDs(DataTable RelatedDT,string IDFieldNameInRelatedDT){
			// Удаляем ID связанной таблицы перод обновлением
			foreach (DataRow r in RelatedDT.Rows){
				// AcceptChanges after clearing marks the rows as unchanged, so the cleared IDs do
				// not count as pending edits.
				r[IDFieldNameInRelatedDT]=System.DBNull.Value;
			}
			RelatedDT.AcceptChanges();
		}

		private void ClearPublicVariables(){
			// Only inserts drop the ID. On load, the ID set by Get is kept so the header can be
			// read.
			if(UpdateAction==ActionTypeENUM.ActionType_Insert) _ID=0;
			// DocumentDate defaults to the server time obtained through Tools.
			_DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);  
			InitDocumentDate = _DocumentDate;
			OA_TransactionTypesID=0;
			Comment="";
			_DocumentNumber=0;
			_TransactionDelay = false;
			PreviousTransactionDelay= false;
			_TransactionDocumentNumber="";
			// Type 0 defaults to the first day of the current year. Other types use SQL Server
			// GETDATE(), and fall back to local time on Compact Edition or when the query fails.
			if (PurchasePlanTransactionType == 0){ // Первоначальное утверждение
				TransactionDate = new DateTime(DateTime.Now.Year, 1, 1,0,0,0);
			}
			else{
				if(ActiveDatabase.isDBCompactEdition){
					TransactionDate = DateTime.Now; 
				}else{
					try{
						TransactionDate = MyORIS_Tools.GetDateTimeValue(DateTime.Parse(MyORIS_Tools.GetValue("SELECT GETDATE() AS DateTime ",
																							ActiveDatabase.DBConnection, 
																							ActiveDatabase.CommandTimeout,
																							ActiveDatabase.oTrans)),true);
					}
					catch{
						TransactionDate = DateTime.Now;
					}
				}

			}
			// The cost-centre defaults come from the database settings and are assigned to the
			// fields, so no lookup or error runs.
			_OA_CostCentreID = ActiveDatabase.OA_CostCentreID;
			_CostCentreName = ActiveDatabase.RegisterCostCentre;
		}

		private bool PrepareNewProperties(bool GetByID){
			UpdateAction=ActionTypeENUM.ActionType_Insert;
			ClearPublicVariables();
	        // The number is computed for the default date before the tables are read. This needs
	        // OA_TransactionTypesID and gives 0 if the type cannot be resolved.
	        DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
			// Формируем структуру данных и выводим набор данных
			MySaveDataToDatabase=new ORIS_Tools.SaveDataToDatabasestruct[4];
			WorkingDataTable= new DataTable[4];
			// Новая операция
			MySaveDataToDatabase[0].TableName=TableName;
			MySaveDataToDatabase[0].ID_FieldName=IDFieldName;
			MySaveDataToDatabase[0].SQL_SELECT_String=SQLSelectForUpdate;
			MySaveDataToDatabase[0].WHERE_String="WHERE "+IDFieldName+" = 0";
			MySaveDataToDatabase[0].ViewForPermission=ViewName;

			MySaveDataToDatabase[1].TableName="ViewOA_PurchasePlanTransactionEntries";
			MySaveDataToDatabase[1].ID_FieldName="OA_ManagerialEntriesID";
			MySaveDataToDatabase[1].WHERE_String="WHERE OA_ManagerialEntriesID = 0";
			MySaveDataToDatabase[1].TableIsNotForUpdate=true;

			MySaveDataToDatabase[2].TableName="OA_ManagerialEntries";
			MySaveDataToDatabase[2].ID_FieldName="OA_ManagerialEntriesID";
			MySaveDataToDatabase[2].WHERE_String="WHERE OA_ManagerialEntriesID = 0";
			MySaveDataToDatabase[2].ViewForPermission="ViewOA_PurchasePlanTransactionEntries";

			// Параметры операции 
			MySaveDataToDatabase[3].TableName="ViewOA_ParametersBrief";
			MySaveDataToDatabase[3].ID_FieldName="OA_ParametersID";
			MySaveDataToDatabase[3].WHERE_String="WHERE OA_ParametersID = 1";
			MySaveDataToDatabase[3].TableIsNotForUpdate=true;
			// Считываем данные из базы	
			if (!MyORIS_Tools.ReadDataFromDatabase(0,
			                                       MySaveDataToDatabase,
			                                       WorkingDataTable,
				                                   ActiveDatabase.DBCeConnection,
				                                   ActiveDatabase.oCeTrans,
			                                       ActiveDatabase.DBConnection,
				                                   ActiveDatabase.oTrans,
							       				   ActiveDatabase.CommandTimeout)){
		       	ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber,"Can not get data!",MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
				                        ErrorTypeENUM.ErrorType_Error,
				                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
				                        GetType().Name, //  Класс
				                        "PrepareNewProperties", //  Метод 
				                        "JaldaDor",
				                        0);
		       	return false;
		    }
			// Same table assignment and event hookup as in GetProperties.
			DataTable_=WorkingDataTable[0];
			EntriesView=WorkingDataTable[1];
			EntriesDataTable=WorkingDataTable[2];
			// Подходим под события
			EntriesView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
			EntriesView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
			EntriesView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);
			return true;     
		}
        /// <summary>
        ///  Новый порядковый номер операции
        /// </summary>
		public int GetNewNumericDocumentNumber(DateTime DocumentDate){
			// The next number is MAX(NumericDocumentNumber)+1 over documents of this type whose
			// DocumentDate lies in the year of the given date, from its first day up to the first
			// day of the next year. Example: if the highest number that year is 41, the result is
			// 42. Returns 0 when the type cannot be resolved, and refreshes OA_TransactionTypesID
			// as a side effect.
			int Work_Year=DocumentDate.Year;
			if(!GetTransactionTypeForTransferOperation()){return 0;}
			string sqlstr= "SELECT MAX(NumericDocumentNumber) "+
				"FROM [OA_Transactions] "+
				"WHERE [OA_TransactionTypesID]="+OA_TransactionTypesID.ToString()+
				" AND [DocumentDate]>='"+Work_Year.ToString()+"-1-1'"+
				" AND [DocumentDate]<'"+(Work_Year+1).ToString()+"-1-1'";
			return MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(sqlstr,
			                                                      ActiveDatabase.DBCeConnection,
			                                                      ActiveDatabase.DBConnection,
			                                                      ActiveDatabase.CommandTimeout,
			                                                      ActiveDatabase.oCeTrans,
			                                                      ActiveDatabase.oTrans).ToString())+1;
		}
        /// <summary>
        /// Цифровой номер операции уже есть
        /// </summary>
        public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID,
                                                        DateTime DocumentDate,
                                                         int NumericDocumentNumber){
			// Counts documents of the same type and year whose text DocumentNumber equals the
			// current TransactionDocumentNumber, with quotes doubled and null taken as empty. A
			// non-zero ExcludeOA_TransactionsID leaves that document out, so an edited document
			// does not match itself. Returns false when the type cannot be resolved.
			int Work_Year=DocumentDate.Year;
			if(!GetTransactionTypeForTransferOperation()){return false;}

			string sqlstr = "SELECT COUNT(*) AS CNT "+
				"FROM [OA_Transactions] "+
				"WHERE [DocumentNumber]='"+(TransactionDocumentNumber ?? "").Replace("'","''")+"'"+
				" AND [OA_TransactionTypesID]="+OA_TransactionTypesID.ToString()+
				" AND [DocumentDate]>='"+Work_Year.ToString()+"-1-1'"+
				" AND [DocumentDate]<'"+(Work_Year+1).ToString()+"-1-1'";
			if(ExcludeOA_TransactionsID!=0) sqlstr+="  AND [OA_TransactionsID]<>"+ExcludeOA_TransactionsID.ToString();
			int CNT = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(sqlstr,
			                                                         ActiveDatabase.DBCeConnection,
			                                                         ActiveDatabase.DBConnection, 
			                                                         ActiveDatabase.CommandTimeout,
			                                                         ActiveDatabase.oCeTrans,
			                                                         ActiveDatabase.oTrans).ToString());
			if(CNT>0){
				return true;
			}else{
              return false;
			}
		}
/// <summary>
/// Установить все свойства в таблицу
/// </summary>
private bool SetProperties(){
	// Without a header row nothing can be written, so error 51146 is logged.
	if(DataTable_.Rows.Count==0){
		ActiveDatabase.ErrorAdd(51146,"",RecordVisualizer(),"",
		                        ErrorTypeENUM.ErrorType_Error,
		                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
		                        GetType().Name,  // Класс
		                        "GetProperties",  //Метод 
		                        "JaldaDor",
		                        0);
       	return false;
   	}
	// Resolves OA_TransactionTypesID so that the row carries the type of this kind of document.
	if(!GetTransactionTypeForTransferOperation()){return false;}

   	DataTable_.Rows[0]["TransactionDate"]=TransactionDate;
   	DataTable_.Rows[0]["Delay"]=_TransactionDelay;
   	DataTable_.Rows[0]["DocumentDate"]=_DocumentDate;
   	DataTable_.Rows[0]["Comment"]=Comment;
   	DataTable_.Rows[0]["NumericDocumentNumber"]=_DocumentNumber;
   	DataTable_.Rows[0]["DocumentNumber"]=_TransactionDocumentNumber;
   	DataTable_.Rows[0]["OA_TransactionTypesID"]=OA_TransactionTypesID;
   	DataTable_.Rows[0]["BudgetTransactionType"]=PurchasePlanTransactionType;
	// Zero IDs are stored as NULL rather than 0.
	if(OA_PurchasePlanID==0){
		DataTable_.Rows[0]["OA_PurchasePlanID"]=System.DBNull.Value;
	}else{
   		DataTable_.Rows[0]["OA_PurchasePlanID"]=OA_PurchasePlanID;
	}
	if(OA_BudgetID==0){
		DataTable_.Rows[0]["OA_BudgetID"]=System.DBNull.Value;
	}else{
   		DataTable_.Rows[0]["OA_BudgetID"]=OA_BudgetID;
	}
	if(_OA_CostCentreID==0){
		DataTable_.Rows[0]["OA_CostCentreID"]=System.DBNull.Value;
	}else{
   		DataTable_.Rows[0]["OA_CostCentreID"]=_OA_CostCentreID;
	}

   	// The owner user and department are set on insert only, so editing keeps the creator.
   	if(UpdateAction==ActionTypeENUM.ActionType_Insert){
		DataTable_.Rows[0]["OA_UsersID"]=ActiveDatabase.OA_UsersID;
		DataTable_.Rows[0]["OA_DepartmentsID"]=ActiveDatabase.OA_DepartmentsID;
	}
	// Устанавливаем даты создания и обновления
	if(ActiveDatabase.SetTransactionCreateAndLastUpdateDateTime){
		// With time stamping on, LastUpdateDate gets the server time on SQL Server, and local time
		// on Compact Edition or when GETDATE fails. With stamping off it is set to NULL.
		if(ActiveDatabase.isDBCompactEdition){
			DataTable_.Rows[0]["LastUpdateDate"]=System.DateTime.Now;
		}else{
			try{
				DataTable_.Rows[0]["LastUpdateDate"]=MyORIS_Tools.GetDateTimeValue(DateTime.Parse(MyORIS_Tools.GetValue("SELECT GETDATE() AS DateTime ",
																					  ActiveDatabase.DBConnection, 
																					  ActiveDatabase.CommandTimeout,
																					  ActiveDatabase.oTrans)),true);
			}
			catch{
				DataTable_.Rows[0]["LastUpdateDate"]=System.DateTime.Now;
			}
		}
	}else{
		DataTable_.Rows[0]["LastUpdateDate"]=System.DBNull.Value;
	}
	// CreateDate is only set on insert, copying LastUpdateDate so both match; updates keep the
	// stored value. Amount then becomes the sum of the non-deleted line amounts from
	// CalculateAmoun.
	if(UpdateAction==ActionTypeENUM.ActionType_Insert) {
		if(ActiveDatabase.SetTransactionCreateAndLastUpdateDateTime){
			DataTable_.Rows[0]["CreateDate"]=DataTable_.Rows[0]["LastUpdateDate"];
		}else{
			DataTable_.Rows[0]["CreateDate"]=System.DBNull.Value;
		}
	}

	// Устанавливаем суммы
	DataTable_.Rows[0]["Amount"] = CalculateAmoun();
	return true;
}

/// <summary>
/// Обновить (добавить/редактировать) электронный документ
/// </summary>
public bool Update(){
	// The order matters. Header values go into DataTable_ first because the permission check
	// receives that table, and CheckProperties validates next. Fill_EntriesDataTable must run
	// before the line permission check and the resource checks, since it builds EntriesDataTable
	// and the current ID lists they use.
	if(!SetProperties()){
		return false;
	}
	// Если у нас нет разрешения на действие, то выходим
	if(!ActiveDatabase.IsActionEnable(UpdateAction,ViewName,TableName,ref MySaveDataToDatabase[0].PermissionWHERE_String,DataTable_)) return false;
	if(!CheckProperties(UpdateAction)){return false;} 
	// Заполняем таблицу связанных значений для сохранения её в базе автоматически
	Fill_EntriesDataTable("OA_ManagerialEntriesID");
	// Если у нас нет разрешения на действие, то выходим
	if(!ActiveDatabase.IsActionEnable(UpdateAction,"ViewOA_PurchasePlanTransactionEntries","OA_ManagerialEntries",ref MySaveDataToDatabase[2].PermissionWHERE_String,EntriesDataTable))  return false;

	// Everything from here to the commit runs in one transaction. Every failure path rolls back,
	// so a failed check leaves no saved header, lines or links.
	MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction,
												ActiveDatabase.isDBCompactEdition,
	                                 			ActiveDatabase.DBCeConnection,
	                                 			ActiveDatabase.DBConnection,
	                                 			ref ActiveDatabase.oCeTrans,
	                                 			ref ActiveDatabase.oTrans,
								       			ActiveDatabase.CommandTimeout);

	//
	//  Запись документа
	//
	bool ModifyResults=MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateAction,
	                                                            ref _ID,-1,
	                                                            "Comment,TransactionDate",
	                                                            MySaveDataToDatabase,
	                                                            WorkingDataTable,
	                                                            ActiveDatabase.DBCeConnection,
		                                                        ActiveDatabase.oCeTrans, 
	                                                            ActiveDatabase.DBConnection,
		                                                        ActiveDatabase.oTrans,
					       				                        ActiveDatabase.CommandTimeout,
	                                                            ActiveDatabase.MakeActionLog,
					       				                        ActiveDatabase.OA_UsersID,
					       				                        GetType().Name);

	// A failed save rolls back and logs the tools error together with the record description.
	if(!ModifyResults){
		MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction,
														ActiveDatabase.isDBCompactEdition, 
	                                    				ref ActiveDatabase.oCeTrans,
	                                    				ref ActiveDatabase.oTrans);
        ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber,"Error!",RecordVisualizer()+
                                MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
		                        ErrorTypeENUM.ErrorType_Error,
		                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
		                        GetType().Name, //  Класс
		                        "Update", //  Метод 
		                        "JaldaDor",
		                        0);
		return false;
	}
	// Проверка ресурсов 
	bool CheckResourceResult=LocalCheckResource(UpdateAction,MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString()));
	if(!CheckResourceResult){
									MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction,
															ActiveDatabase.isDBCompactEdition, 
					                                    	ref ActiveDatabase.oCeTrans,
					                                    	ref ActiveDatabase.oTrans);
		return false;
	}
	// Проверка освоения 
	bool CheckAgreementResult=LocalCheckAgreement(UpdateAction);
	if(!CheckAgreementResult){
									MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction,
														ActiveDatabase.isDBCompactEdition, 
					                                    ref ActiveDatabase.oCeTrans,
					                                    ref ActiveDatabase.oTrans);
		return false;
	}

	// Budget resources of the cost units are checked last, using _ID as updated by the save.
	CheckResourceResult=LocalCheckBudgetResource(UpdateAction,_ID);
	if(!CheckResourceResult){
		MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction,
														ActiveDatabase.isDBCompactEdition, 
	                                    				ref ActiveDatabase.oCeTrans,
	                                    				ref ActiveDatabase.oTrans);
		return false;
	}

	//
	// Запись таблицы TransactionLinks
	//
	TransactionLinks.ID=MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
	// Links are saved under the header ID in the same transaction, and a failure there also rolls
	// back the document.
	if(!TransactionLinks.Update()){
		MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction,
												ActiveDatabase.isDBCompactEdition, 
	                                    				ref ActiveDatabase.oCeTrans,
	                                    				ref ActiveDatabase.oTrans);
		return false;
	}

	// Commits only after every check has passed; _ID is then refreshed from the saved row.
	MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction,
													ActiveDatabase.isDBCompactEdition, 
	                                  				ref ActiveDatabase.oCeTrans,
	                                  				ref ActiveDatabase.oTrans);
	// Берем из регистра полные данные операции
	_ID=MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
    return true;
}

        /// <summary>
        /// Удалить запись
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase,bool pIgnoreError = true) {
			_ID = pID;
			ActiveDatabase = pActiveDataBase;
			// Use without the license is refused before anything is loaded.
			if (ActiveDatabase.LicenseBudgetAccounting == 0) {
				ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error,
				                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
				                        GetType().Name, //  Класс
				                        "ListRefresh", //  Метод 
				                        "JaldaDor", 0);
				return false;
			}
			// Loads the document in delete mode and goes on only when it exists and ActiveDatabase
			// has no errors at all, including errors logged before this call.
			return (GetProperties(ActionTypeENUM.ActionType_Delete,
						true, pIgnoreError) &&
						ActiveDatabase.ErrorsCount() == 0? RealDelete(): false);
		}
        /// <summary>
        /// Что делает удаление 
        /// </summary>
		private bool RealDelete(){
			// Both header and line permissions are required. CheckDeletes then refuses commitment
			// documents before any transaction starts.
			UpdateAction=ActionTypeENUM.ActionType_Delete;
			// Если у нас нет разрешения на действие, то выходим
			if(!ActiveDatabase.IsActionEnable(UpdateAction,ViewName,TableName,ref MySaveDataToDatabase[0].PermissionWHERE_String,DataTable_)) return false;
			if(!ActiveDatabase.IsActionEnable(UpdateAction,"ViewOA_PurchasePlanTransactionEntries","OA_ManagerialEntries",ref MySaveDataToDatabase[2].PermissionWHERE_String,EntriesDataTable))  return false;

			// Тут проверку, что не строчек в заказе
			if(!CheckDeletes()) {return false;}
			// Запускаем транзакцию 
			MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction,
															ActiveDatabase.isDBCompactEdition, 
	                             					ActiveDatabase.DBCeConnection,
	                             					ActiveDatabase.DBConnection,
	                             					ref ActiveDatabase.oCeTrans,
	                             					ref ActiveDatabase.oTrans,
						       	 					ActiveDatabase.CommandTimeout);
			//
			//  Запись документа
			//
			bool ModifyResults=MyORIS_Tools.SaveOneToManyDataToDatabase((int)ActionTypeENUM.ActionType_Delete,
		        	                                                    ref _ID,-1,
		                	                                            "Code",
		                        	                                    MySaveDataToDatabase,
		                                	                            WorkingDataTable,
			                                	                        ActiveDatabase.DBCeConnection,
				                                                        ActiveDatabase.oCeTrans, 
			                                	                        ActiveDatabase.DBConnection,
				                                                        ActiveDatabase.oTrans,
								       			                        ActiveDatabase.CommandTimeout,
			                                                            ActiveDatabase.MakeActionLog,
								       			                        ActiveDatabase.OA_UsersID,
								       			                        GetType().Name);

			if(!ModifyResults){
													MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction,
															ActiveDatabase.isDBCompactEdition, 
						                                    ref ActiveDatabase.oCeTrans,
						                                    ref ActiveDatabase.oTrans);
		       	ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber,"Error!",RecordVisualizer()+
			                                    MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
				                                ErrorTypeENUM.ErrorType_Error,
				                                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
				                                GetType().Name, //  Класс
				                                "RealDelete", //  Метод 
				                                "MelroRo",
				                                0);
		    	return false;
			}
			// Проверка ресурсов 
			bool CheckResourceResult=LocalCheckResource(UpdateAction,_ID);
			if(!CheckResourceResult){
											MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction,
															ActiveDatabase.isDBCompactEdition, 
							                                 						ref ActiveDatabase.oCeTrans,
							                                 						ref ActiveDatabase.oTrans);
			    	return false;
			}
			// Проверка освоения 
			bool CheckAgreementResult=LocalCheckAgreement(UpdateAction);
			if(!CheckAgreementResult){
				MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction,
															ActiveDatabase.isDBCompactEdition, 
					                                    				ref ActiveDatabase.oCeTrans,
					                                    				ref ActiveDatabase.oTrans);
			    return false;
			}
			// After the budget check, link rows in which this document appears on either side are
			// removed in the same transaction, and the transaction is then committed.
			CheckResourceResult=LocalCheckBudgetResource(UpdateAction,_ID);
			if(!CheckResourceResult){
													MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction,
															ActiveDatabase.isDBCompactEdition, 
							                                    				ref ActiveDatabase.oCeTrans,
							                                    				ref ActiveDatabase.oTrans);
			    return false;
			}
			// Удаляем записи из таблицы связей 
			MyORIS_Tools.RunSQLCommand("DELETE [OA_TransactionLinks] "+
                                    "WHERE [OA_TransactionsIDLink]="+_ID+
                                    " OR [OA_TransactionsID]="+_ID,
			                                       ActiveDatabase.DBCeConnection, 
			                                       ActiveDatabase.DBConnection, 
			                                       ActiveDatabase.ConnectionTimeout,
			                                       false,
			                                       ActiveDatabase.oCeTrans, 
			                                       ActiveDatabase.oTrans,
			                                       0,
			                                       String.Empty,
			                                       String.Empty,
			                                       0,
			                                       false);
			// Фиксация транзакции
			MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction,
															ActiveDatabase.isDBCompactEdition, 
	                                  					ref ActiveDatabase.oCeTrans,
	                                  					ref ActiveDatabase.oTrans);
			return true;
		}

        /// <summary>
        /// Проверка на удаление заказа
        /// </summary>
		private bool CheckDeletes(){
			// Types 0 and 1 may be deleted. Type 2 (commitment) returns false without adding an
			// error of its own.
			if(PurchasePlanTransactionType!=2){return true;}
			return false;
		}

	/// <summary>
	/// Проверяем ресурсы плана закупок
	/// </summary>
	private bool LocalCheckResource(ActionTypeENUM UpdateAction,int pTransactionsID){
		// Which lines are checked depends on the action. Insert checks the new item groups with
		// the current cost centre, unless delayed. Update first checks the old groups with the
		// previous cost centre unless previously delayed; if that passes it checks the new groups,
		// unless now delayed or the lines have no groups. Delete checks the groups as loaded. A
		// document is not checked for any state in which it is delayed.
		bool Result=true;

		// 
		// Проверяем ресурсы 
		//
		if(UpdateAction==ActionTypeENUM.ActionType_Insert){
			//
			// Проверка ресурсов
			//
			if(!TransactionDelay){
				Result=MyPurchasePlanResults.CheckResources(ActiveDatabase,
				                                            OA_PurchasePlanID, 
				                                            OA_BudgetID, 
				                                            _OA_CostCentreID,
				                                            pTransactionsID,
				                                            OA_ItemGroupIDs);
			}
		}else if(UpdateAction==ActionTypeENUM.ActionType_Update){
			//
			// Редактирование
			//
			// Если остается с предыдущим статусом
			if(!PreviousTransactionDelay){
				Result=MyPurchasePlanResults.CheckResources(ActiveDatabase,OA_PurchasePlanID, 
				                                            OA_BudgetID, 
				                                            PreviousOA_CostCentreID,
				                                            pTransactionsID,
				                                            OA_ItemGroupIDsBeforeUpdate);
			}
			if(!Result) return Result;
				
			// Если остается с текущим статусом 
			if(!TransactionDelay && OA_ItemGroupIDs !=""){
				Result=MyPurchasePlanResults.CheckResources(ActiveDatabase,OA_PurchasePlanID, 
				                                            OA_BudgetID, 
				                                            _OA_CostCentreID,
				                                            pTransactionsID,
				                                            OA_ItemGroupIDs);
			}
		}else{
			// Удаление
			if(!TransactionDelay){
				Result=MyPurchasePlanResults.CheckResources(ActiveDatabase,OA_PurchasePlanID, 
				                                            OA_BudgetID, 
				                                            _OA_CostCentreID,
				                                            pTransactionsID,
				                                            OA_ItemGroupIDsBeforeUpdate);
			}
		}
		return Result;
	}
	/// <summary>
	/// Проверяем ресурсы бюджета закупок
	/// </summary>
	private bool LocalCheckBudgetResource(ActionTypeENUM UpdateAction,int pTransactionsID) {
		// Follows the same insert, update and delete pattern as LocalCheckResource for the budget,
		// passing cost-unit lists to MyBudgetResults instead of item-group lists.
		bool Result = true;

		// 
		// Проверяем ресурсы 
		//
		if (UpdateAction == ActionTypeENUM.ActionType_Insert) {
			//
			// Проверка ресурсов
			//
			if(!TransactionDelay){
				Result=MyBudgetResults.CheckResources(ActiveDatabase,
				                                      OA_BudgetID, 
				                                      _OA_CostCentreID,
				                                      pTransactionsID,
				                                      OA_CostUnitIDs,0);
			}
		}else if(UpdateAction==ActionTypeENUM.ActionType_Update){
			//
			// Редактирование
			//
			// Если остается с предыдущим статусом
			if(!PreviousTransactionDelay){
				Result=MyBudgetResults.CheckResources(ActiveDatabase,OA_BudgetID, 
				                                      PreviousOA_CostCentreID,
				                                      pTransactionsID,
				                                      OA_CostUnitIDsBeforeUpdate,0);
			}
			if(!Result) return Result;
				
			// Если остается с текущим статусом 
			if(!TransactionDelay && OA_ItemGroupIDs !=""){
				Result=MyBudgetResults.CheckResources(ActiveDatabase,OA_BudgetID, 
				                                      _OA_CostCentreID,
				                                      pTransactionsID,
				                                      OA_CostUnitIDs,0);
			}
		}else{
			// Удаление
			if(!TransactionDelay){
				Result=MyBudgetResults.CheckResources(ActiveDatabase,OA_BudgetID, 
				                                      _OA_CostCentreID,
				                                      pTransactionsID,
				                                      OA_CostUnitIDsBeforeUpdate,0);
			}
		}
		return Result;
	}

	/// <summary>
	/// Проверка на освоения закупки
	/// </summary>
	private bool LocalCheckAgreement(ActionTypeENUM UpdateAction){
		// Only commitment documents are checked, and only on update and delete.
		bool Result=true;
		// Это не факт
		if(PurchasePlanTransactionType!=2){return true;}
		// Добавление и обновление дальше не проверяем
		if(UpdateAction==ActionTypeENUM.ActionType_Insert){return true;}
		if(UpdateAction==ActionTypeENUM.ActionType_Update){
			// On update the old and new entry IDs are joined into one list. Example: stored "3,5"
			// and current "5,8" give "3,5,5,8". The field itself is changed, so it holds the
			// merged list until the next load.
			if(OA_ManagerialEntriesIDBeforeUpdate!=""){
				OA_ManagerialEntriesIDBeforeUpdate=OA_ManagerialEntriesIDBeforeUpdate+(OA_ManagerialEntriesIDs==""? "":",")+OA_ManagerialEntriesIDs;
			}else{
				OA_ManagerialEntriesIDBeforeUpdate=OA_ManagerialEntriesIDs;
			}
        }else{
			// A delete with no stored lines has nothing to check.
			if(OA_ManagerialEntriesIDBeforeUpdate==""){return true;}
		}
		DataTable CheckAgreementDataTable=new DataTable();
        MyORIS_Tools.FillDataTableFromDatabase(MyPurchasePlanTools.GetSQLForCheckAgreementActual(OA_ManagerialEntriesIDBeforeUpdate),
                                               CheckAgreementDataTable,
                                               ActiveDatabase.DBCeConnection,
                                               ActiveDatabase.DBConnection,
                                               ActiveDatabase.CommandTimeout,
                                               ActiveDatabase.oCeTrans,
                                               ActiveDatabase.oTrans);
        // Any row returned by the check query fails the save. MinusAgreementActualVisualization
        // receives those rows along with the record description.
        if(CheckAgreementDataTable.Rows.Count > 0){
			MyPurchasePlanTools.MinusAgreementActualVisualization(ActiveDatabase,CheckAgreementDataTable,
			                                                      RecordVisualizer());
			return false;
		}
		return Result;
	}

		
        /// <summary>
        /// Получить таблицу счетов в заказе на закупку
        /// </summary>
		public DataTable GetDataTableItems(){
			// Returns the live EntriesView, so callers edit the same table that the event handlers
			// and Update use.
			return EntriesView;
		}

		// Описание записи
		private string RecordVisualizer(){
			// Prefix for error texts. Example: ID 12 and number "A-7" give "OA_TransactionsID=12
			// <T>Document number</T>[A-7]" followed by a line break.
			return IDFieldName+"="+_ID+" <T>Document number</T>["+_TransactionDocumentNumber+"]\n";
		}

		/// <summary>
		/// Проверить заполнение заголовка и строчек
		/// </summary>
		private bool CheckProperties(ActionTypeENUM UpdateAction){	
			// An error already reported by ActiveDatabase.IsError() stops validation at once.
			if (ActiveDatabase.IsError()){return false;}
			// Проверка лицензии 
			if (ActiveDatabase.LicenseBudgetAccounting == 0) {
				ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error,
				                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
				                        GetType().Name, //  Класс
				                        "ListRefresh", //  Метод 
				                        "JaldaDor", 0);
				return false;
			}
			// Если версия evaluation, проверяем ограничения в ней
			if(ActiveDatabase.EvaluationCopy && UpdateAction!=ActionTypeENUM.ActionType_Delete){
				// Evaluation copies count transactions that are not start balances: an insert
				// fails at 200 or more, an update only above 200. Example: with exactly 200
				// stored, a new document is refused while editing an existing one still passes.
				string StrNumber=MyORIS_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0",
				                                       ActiveDatabase.DBCeConnection,
				                                       ActiveDatabase.DBConnection,
				                                       ActiveDatabase.ConnectionTimeout,
				                                       ActiveDatabase.oCeTrans,
				                                       ActiveDatabase.oTrans);
				if((UpdateAction==ActionTypeENUM.ActionType_Insert            && MyORIS_Tools.GetIntValue(StrNumber)>= 200) || 
				   (UpdateAction==ActionTypeENUM.ActionType_Update && MyORIS_Tools.GetIntValue(StrNumber)> 200)){
					ActiveDatabase.ErrorAdd(51205,"",
					                        "<T>You have reached the maximum number of transactions allowed.</T> (200)",
					                        "",ErrorTypeENUM.ErrorType_Permission,
					                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
					                        GetType().Name, //  Класс
					                        "CheckProperties", //  Метод 
					                        "JaldaDor",
					                        0);
					return false;
				}
			}
			//
			//  Контроль доступа
			//
			if(UpdateAction==ActionTypeENUM.ActionType_Update && TransactionDelay && PreviousTransactionDelay){
				// Нет проверки изменениий если дата осталась как и была в предыдущей
				return true;
			}else if(UpdateAction != ActionTypeENUM.ActionType_Update && TransactionDelay){
				// Нет проверки изменениий если дата новая с признаком отложенной проводки
				return true;
			}else if(UpdateAction==ActionTypeENUM.ActionType_Update && !PreviousTransactionDelay && !MyCheckOperationPeriod.CheckDate(PreviouseTransactionDate,ActiveDatabase)){
					// Reached on update when the document was not delayed before and its loaded
					// date fails the operation-period check; the edit is refused even if the new
					// date is open. Updates delayed both before and after, and delayed inserts or
					// deletes, have already returned without any date check.
					return false;
			}else if(!TransactionDelay && !MyCheckOperationPeriod.CheckDate(TransactionDate,ActiveDatabase)){
				// Any document that is not delayed must have its current TransactionDate in an
				// open period.
				return false;
			}
          	// Приказ на закупку не выбран
          	if(_OA_PurchasePlanID==0){
               	// A purchase plan is required; without one, error 51293 is logged.
               	ActiveDatabase.ErrorAdd(51293,"", RecordVisualizer(),"",
			                            ErrorTypeENUM.ErrorType_Error,
			                            Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
			                            GetType().Name, //  Класс
			                            "ListRefresh", //  Метод 
			                            "JaldaDor",
			                            0);
			    return false;
			}
            if(!CheckPurchasePlan(UpdateAction)){
                return false;
            }
			return true;
		}
		// root item group and progeny item group
		private bool CheckRootAndProgeny(string Root,string Progeny) {
			string ProgenyList = "";
			MyORIS_Tools.GetProgeny(ref ProgenyList, "OA_ItemGroup", "OA_ItemGroupID",
																	Root,
																	ActiveDatabase.DBCeConnection,
																	ActiveDatabase.oCeTrans,
																	ActiveDatabase.DBConnection,
																	ActiveDatabase.oTrans,
																	ActiveDatabase.ConnectionTimeout);
			// Wrapping both the list and the searched ID in commas makes the match exact. Example:
			// the progeny list "4,12,40" becomes ",4,12,40,"; ID 12 matches ",12,", but ID 1 does
			// not match even though 12 contains a 1.
			ProgenyList = "," + ProgenyList + ",";
			if (ProgenyList.IndexOf("," + Progeny + ",") == -1) {
				return false;
			}

			return true;
		}

        private bool CheckPurchasePlan(ActionTypeENUM UpdateAction){
            bool OKFlag = true;
			DataTable MyDataTable;
            int CounterI;
            // Line checks apply to everything except delete. Every line needs an item group
            // (51297), and type 2 lines also need a commitment group (51298). All lines are
            // checked first, so every missing value is logged before the method returns.
            if(UpdateAction != ActionTypeENUM.ActionType_Delete){
            	MySaveDataToDatabaseCheck=new ORIS_Tools.SaveDataToDatabasestruct[2];
            	WorkingDataTableCheck=new DataTable[2];
            	// Проверка на заполненность группы строки таблицы счета и заполнена строка кода таблицы счетов в однострочной операции
            	// Испольузованые в строках группы должны быть ролями и наследниками в справочнке группы ТМЦ
				for(CounterI=0;CounterI<EntriesView.Rows.Count;CounterI++){
					if(MyORIS_Tools.GetIntValue(EntriesView.Rows[CounterI]["OA_ItemGroupID"].ToString())==0){
						ActiveDatabase.ErrorAdd(51297,"","<T>Sequence number</T> [" +
							                                    EntriesView.Rows[CounterI]["Sequence number"]+
							                                    "] "+RecordVisualizer(),"",
							                                    ErrorTypeENUM.ErrorType_Error,
							                                    Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
																		GetType().Name, 
							                                    "ListRefresh", //  Метод 
							                                    "JaldaDor",
							                                    0);
						OKFlag=false;
					}
					if(PurchasePlanTransactionType == 2 && MyORIS_Tools.GetIntValue(EntriesView.Rows[CounterI]["OA_ItemGroupIDCommitment"].ToString())==0){
						ActiveDatabase.ErrorAdd(51298,"","<T>Sequence number</T> [" +
							                                    EntriesView.Rows[CounterI]["Sequence number"]+
							                                    "] "+RecordVisualizer(),"",ErrorTypeENUM.ErrorType_Error,
							                                    Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
							                                    GetType().Name,  // Класс
							                                    "ListRefresh", //  Метод 
							                                    "JaldaDor",
							                                    0);
						OKFlag=false;
					}
				}
				if(!OKFlag){return OKFlag;}

				if(PurchasePlanTransactionType == 2){
					OKFlag = true;
					// Each distinct (item group, commitment group) pair is checked once: the
					// commitment group must be among the progeny of the line's item group as
					// GetProgeny lists them. Example: three lines with the pair (4,12) cause one
					// check.
					var pairs = EntriesView.DefaultView.ToTable(true, new string[]{"OA_ItemGroupID","OA_ItemGroupIDCommitment"});
					foreach (DataRow pair in pairs.Rows){
						if(!CheckRootAndProgeny(pair["OA_ItemGroupID"].ToString(),pair["OA_ItemGroupIDCommitment"].ToString())){
							// Codes and names of both groups are read for the error message. If
							// either group is not found, the message falls back to the raw IDs.
							MySaveDataToDatabaseCheck[0].SQL_SELECT_String = "SELECT [Code],[Name] FROM [OA_ItemGroup] WHERE [OA_ItemGroupID]="+
							pair["OA_ItemGroupID"].ToString();
							MySaveDataToDatabaseCheck[1].SQL_SELECT_String = "SELECT [Code],[Name] FROM [OA_ItemGroup] WHERE [OA_ItemGroupID]="+
							pair["OA_ItemGroupIDCommitment"].ToString();
							if (!MyORIS_Tools.ReadDataFromDatabase(-1,
							                                       MySaveDataToDatabaseCheck,
							                                       WorkingDataTableCheck,
							                                       ActiveDatabase.DBCeConnection,
							                                       ref DBCeSqlCeDataAdapter,
							                                       ActiveDatabase.oCeTrans,
							                                       ActiveDatabase.DBConnection,
							                                       ref DBSqlDataAdapter,
							                                       ActiveDatabase.oTrans,
								       								ActiveDatabase.CommandTimeout,
							                                       ActiveDatabase.MSSQLProductVersion)) {
							       	ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber,
							       	                        "Can not get data!",
							       	                        MyORIS_Tools.ErrorDescription,
							       	                        MyORIS_Tools.ErrorCommand,
								                        		ErrorTypeENUM.ErrorType_Error,
								                        		Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
																		GetType().Name, 
								                        		"ListRefresh", //  Метод 
								                        		"JaldaDor"
																,0);
						       	return false;
						    }
							string Message = "OA_ItemGroupID ["+pair["OA_ItemGroupID"].ToString()+" - OA_ItemGroupIDCommitment ["+pair["OA_ItemGroupIDCommitment"].ToString();
							if(WorkingDataTableCheck[0].Rows.Count != 0 && WorkingDataTableCheck[1].Rows.Count != 0){
                                Message = "<T>Item group</T> [" + WorkingDataTableCheck[0].Rows[0]["Code"].ToString() + " " + WorkingDataTableCheck[0].Rows[0]["Name"].ToString() + "]" +
                                          " - <T>Commitment item group</T> [" + WorkingDataTableCheck[1].Rows[0]["Code"].ToString() + " " + WorkingDataTableCheck[1].Rows[0]["Name"].ToString() + "]";
                            }
							ActiveDatabase.ErrorAdd(51287,"", Message,
							                        "",ErrorTypeENUM.ErrorType_Error,
							                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
							                        GetType().Name, // Класс
													"ListRefresh", //  Метод 
												    "JaldaDor",
												     0);
							OKFlag=false;
						}
					}
					if(!OKFlag){return OKFlag;}
				}
			} // Конец удаленния и обновления
			// По приказу не закрыта закупка
			MySaveDataToDatabaseCheck[0].SQL_SELECT_String = "SELECT [Year],[Close] FROM [OA_PurchasePlan] WHERE [OA_PurchasePlanID]="
				+_OA_PurchasePlanID;
			// The second request is blanked, so only the plan's Year and Close are read.
			MySaveDataToDatabaseCheck[1].SQL_SELECT_String = "";
			if (!MyORIS_Tools.ReadDataFromDatabase(-1,
			                                       MySaveDataToDatabaseCheck,
			                                       WorkingDataTableCheck,
			                                       ActiveDatabase.DBCeConnection,
			                                       ref DBCeSqlCeDataAdapter,
			                                       ActiveDatabase.oCeTrans,
			                                       ActiveDatabase.DBConnection,
			                                       ref DBSqlDataAdapter,
			                                       ActiveDatabase.oTrans,
								       				 ActiveDatabase.CommandTimeout,
			                                       ActiveDatabase.MSSQLProductVersion)) {
		       	ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber,"Can not get data!",MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
			                        	ErrorTypeENUM.ErrorType_Error,
			                        	Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
										GetType().Name, 
					                    "ListRefresh", //  Метод 
					                    "JaldaDor",
					                    0);
		       	return false;
		    }
			MyDataTable=WorkingDataTableCheck[0];
			
			// If no plan row is found, both checks are skipped. A closed plan refuses the document
			// (51296). Otherwise TransactionDate must lie in the plan year, from its first day
			// inclusive to the first day of the next year exclusive (51323).
			if(MyDataTable.Rows.Count!=0){
				// Если согласование закрыто - далее не работаем
				if(MyORIS_Tools.GetBooleanValue(MyDataTable.Rows[0]["Close"].ToString())){
					ActiveDatabase.ErrorAdd(51296,"","<T>Purchase plan</T>["+_PurchasePlan+"]\n"+RecordVisualizer(),"",
				                        	ErrorTypeENUM.ErrorType_Error,
				                        	Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
																GetType().Name, 
				                        	"ListRefresh", //  Метод 
				                        	"JaldaDor",
				                        	0);
			    	return false;
				}
                var WorkYear = MyORIS_Tools.GetIntValue(MyDataTable.Rows[0]["Year"].ToString());
                var FromDate = new DateTime(WorkYear, 1, 1);
                var ToDate = new DateTime(WorkYear + 1, 1, 1);
                if(TransactionDate < FromDate || TransactionDate >= ToDate){
					ActiveDatabase.ErrorAdd(51323,"", "<T>Transaction date</T>[<d>" +
					                                    TransactionDate +
					                                    "</d>]. <T>Purchase plan period</T> [<d>" +
					                                    FromDate +
					                                    "</d>]-[<d>" + ToDate + "</d>]\n" +
					                                    RecordVisualizer(),
					                   	                "",ErrorTypeENUM.ErrorType_Error,
					                   	                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
					                   	                GetType().Name, // Класс 
					                   	                "ListRefresh", //  Метод 
					                   	                "JaldaDor",
					                   	                0);
					return false;
				}
			}

            return true;
        }

		// Добавление строки
		private void OnTableNewRow(object sender,DataTableNewRowEventArgs args) {
			// ResetingFlag keeps OnColumnChanging from reacting to the default values set here.
			ResetingFlag=true;
			// В первой строке ставим номенклатуру последней строки выбора ТМЦ из списка номенклатуры
			//    Это количественный учет
			DataTable MyDataTable;
			// The first line takes the stock unit with the lowest ID; later lines copy the unit of
			// the current last line.
			if(EntriesView.Rows.Count==0){
				MyDataTable= new DataTable();
				MyORIS_Tools.FillDataTableFromDatabase("SELECT TOP (1) [OA_StockUnitsID],[Unit] FROM [OA_StockUnits] ORDER BY [OA_StockUnitsID]",
						  MyDataTable,
														ActiveDatabase.DBCeConnection,
														ActiveDatabase.DBConnection,
								       					ActiveDatabase.ConnectionTimeout,
														ActiveDatabase.oCeTrans,
														ActiveDatabase.oTrans);
				if(MyDataTable.Rows.Count !=0){
					args.Row["OA_StockUnitsID"]=MyORIS_Tools.GetIntValue(MyDataTable.Rows[0]["OA_StockUnitsID"].ToString());
					args.Row["Unit"]=MyORIS_Tools.GetStringValue(MyDataTable.Rows[0]["Unit"].ToString());
				}
				MyDataTable=null;
			}else{
				args.Row["OA_StockUnitsID"]=MyORIS_Tools.GetIntValue(EntriesView.Rows[EntriesView.Rows.Count-1]["OA_StockUnitsID"].ToString());
				args.Row["Unit"]=MyORIS_Tools.GetStringValue(EntriesView.Rows[EntriesView.Rows.Count-1]["Unit"].ToString());
			}
			// Порядковый номер
			int SequenceNumber=EntriesView.Rows.Count+1;
			// The new row is not yet in Rows when this event fires, so Count+1 is its position.
			// Example: with three lines, the new one gets sequence 4.
			args.Row["Sequence number"]=SequenceNumber;
			ResetingFlag=false;
		}

		// Удаление строки
		private void OnRowDelete(object sender,DataRowChangeEventArgs args) {
			// Меняем порядковые номера строк перед удалением
			ReasignSequenceNumberSequenceNumber();
		}

		// Переадресация порядковых номеров
		private void ReasignSequenceNumberSequenceNumber(){
			EntriesView.AcceptChanges();
			for (int Counter=0;Counter< EntriesView.Rows.Count;Counter++){
				int SequenceNumber=Counter+1;
				EntriesView.Rows[Counter]["Sequence number"]= SequenceNumber;
			}
			EntriesView.AcceptChanges();
		}

		// Смена данных 
		private void OnColumnChanging(object sender,DataColumnChangeEventArgs args) {
			// Если это просмотр уходим оттуда 
			if(ResetingFlag){return;}
			// Each lookup column keeps its ID, name and code columns in step. An empty or zero
			// value clears the group and its dependants, and an unknown value reverts
			// ProposedValue to the current one. A found value sets the sibling columns with
			// ResetingFlag raised so those writes are ignored. Changing the item group always
			// clears the commitment group, which must then be chosen again under it. Exceptions
			// are swallowed and the finally block lowers the flag.
			try{
				switch (args.Column.ColumnName) {
					case "OA_ItemGroupID":
						if(MyORIS_Tools.GetIntValue(args.ProposedValue.ToString())==0){
							ClearCPVGroup(args.Row);
							return;
						}
						if(!MyItemGroup.Get(MyORIS_Tools.GetIntValue(args.ProposedValue.ToString()),ActiveDatabase,true)){
		                   	// Не можем установить ошибку – отдыхаем
		                   	args.ProposedValue=args.Row[args.Column.ColumnName];
							ResetingFlag=true;
							return;
		                } 
						ResetingFlag=true;
						args.Row["CPV group"]=MyORIS_Tools.GetStringValue(MyItemGroup.Name);
						args.Row["CPV group code"]=MyORIS_Tools.GetStringValue(MyItemGroup.ItemCPVCode);
						ClearCommitment(args.Row);
			        break;
					case "CPV group":
						if(MyORIS_Tools.GetStringValue(args.ProposedValue.ToString())==""){
							ClearCPVGroup(args.Row);
							return;
						}
						if(!MyItemGroup.Get(MyORIS_Tools.GetStringValue(args.ProposedValue.ToString()),ActiveDatabase,true,"")){
							// Не можем установить ошибку – отдыхаем
							args.ProposedValue=args.Row[args.Column.ColumnName];
							ResetingFlag=true;
							return;
			            }
						ResetingFlag=true;
						args.Row["OA_ItemGroupID"]=MyORIS_Tools.GetIntValue(MyItemGroup.ID.ToString());
						args.Row["CPV group code"]=MyORIS_Tools.GetStringValue(MyItemGroup.ItemCPVCode);
						ClearCommitment(args.Row);
					break;
					case "CPV group code":
						if(MyORIS_Tools.GetStringValue(args.ProposedValue.ToString())==""){
							ClearCPVGroup(args.Row);
							return;
						}
						if(!MyItemGroup.Get("",ActiveDatabase,true,MyORIS_Tools.GetStringValue(args.ProposedValue.ToString()))){
							// Не можем установить ошибку – отдыхаем
							args.ProposedValue=args.Row[args.Column.ColumnName];
							ResetingFlag=true;
							return;
			            }
						ResetingFlag=true;
						args.Row["OA_ItemGroupID"]=MyORIS_Tools.GetIntValue(MyItemGroup.ID.ToString());
						args.Row["CPV group"]=MyORIS_Tools.GetStringValue(MyItemGroup.Name);
						ClearCommitment(args.Row);
					break;
				 	// Commitment columns only update their own name and code and never touch the
				 	// item group.
				 	case "OA_ItemGroupIDCommitment":
						if(MyORIS_Tools.GetIntValue(args.ProposedValue.ToString())==0){
							ClearCommitment(args.Row);
							return;
						}
						if(!MyItemGroup.Get(MyORIS_Tools.GetIntValue(args.ProposedValue.ToString()),ActiveDatabase,true)){
		                   	// Не можем установить ошибку – отдыхаем
		                   	args.ProposedValue=args.Row[args.Column.ColumnName];
							ResetingFlag=true;
							return;
		                } 
						ResetingFlag=true;
						args.Row["CPV"]=MyORIS_Tools.GetStringValue(MyItemGroup.Name);
						args.Row["CPV code"]=MyORIS_Tools.GetStringValue(MyItemGroup.ItemCPVCode);
			        break;
					case "CPV code":
						if(MyORIS_Tools.GetStringValue(args.ProposedValue.ToString())==""){
							ClearCommitment(args.Row);
							return;
						}
						if(!MyItemGroup.Get("",ActiveDatabase,true,MyORIS_Tools.GetStringValue(args.ProposedValue.ToString()))){
							// Не можем установить ошибку – отдыхаем
							args.ProposedValue=args.Row[args.Column.ColumnName];
							ResetingFlag=true;
							return;
			            }
						ResetingFlag=true;
						args.Row["OA_ItemGroupIDCommitment"]=MyORIS_Tools.GetIntValue(MyItemGroup.ID.ToString());
						args.Row["CPV"]=MyORIS_Tools.GetStringValue(MyItemGroup.Name);
					break;
					case "CPV":
						if(MyORIS_Tools.GetStringValue(args.ProposedValue.ToString())==""){
							ClearCommitment(args.Row);
							return;
						}
						if(!MyItemGroup.Get(MyORIS_Tools.GetStringValue(args.ProposedValue.ToString()),ActiveDatabase,true,"")){
							// Не можем установить ошибку – отдыхаем
							args.ProposedValue=args.Row[args.Column.ColumnName];
							ResetingFlag=true;
							return;
			            }
						ResetingFlag=true;
						args.Row["OA_ItemGroupIDCommitment"]=MyORIS_Tools.GetIntValue(MyItemGroup.ID.ToString());
						args.Row["CPV code"]=MyORIS_Tools.GetStringValue(MyItemGroup.ItemCPVCode);
					break;
					// The approved-budget cost unit uses the same ID/code/name cascade through
					// MyCostUnit; clearing it resets all three columns.
					case "OA_CostUnitIDApprovedBudget":
						if(MyORIS_Tools.GetIntValue(args.ProposedValue.ToString())==0){
							CostUnitApproved(args.Row);
							return;
						}
						if(!MyCostUnit.Get(MyORIS_Tools.GetIntValue(args.ProposedValue.ToString()),ActiveDatabase, true)){
							// Не можем установить ошибку – отдыхаем
							args.ProposedValue=args.Row[args.Column.ColumnName];
							ResetingFlag=true;
							return;
						}
						ResetingFlag=true;
						args.Row["Approved budget cost unit"]=MyORIS_Tools.GetStringValue(MyCostUnit.CostUnitName);
						args.Row["Approved budget cost unit code"]=MyORIS_Tools.GetStringValue(MyCostUnit.CostUnitCode);
					break;
					case "Approved budget cost unit code":
						if(MyORIS_Tools.GetStringValue(args.ProposedValue.ToString())==""){
							CostUnitApproved(args.Row);
							return;
						}
						if(!MyCostUnit.Get("",ActiveDatabase, true,MyORIS_Tools.GetStringValue(args.ProposedValue.ToString()))){
							// Не можем установить ошибку – отдыхаем
							args.ProposedValue=args.Row[args.Column.ColumnName];
							ResetingFlag=true;
							return;
						}
						ResetingFlag=true;
						args.Row["OA_CostUnitIDApprovedBudget"]=MyORIS_Tools.GetIntValue(MyCostUnit.ID.ToString());
						args.Row["Approved budget cost unit"]=MyORIS_Tools.GetStringValue(MyCostUnit.CostUnitName);
					break;
					case "Approved budget cost unit":
						if(MyORIS_Tools.GetStringValue(args.ProposedValue.ToString())==""){
							CostUnitApproved(args.Row);
							return;
						}
						if(!MyCostUnit.Get(MyORIS_Tools.GetStringValue(args.ProposedValue.ToString()),ActiveDatabase, true,"")){
							// Не можем установить ошибку – отдыхаем
							args.ProposedValue=args.Row[args.Column.ColumnName];
							ResetingFlag=true;
							return;
						}
						ResetingFlag=true;
						args.Row["OA_CostUnitIDApprovedBudget"]=MyORIS_Tools.GetIntValue(MyCostUnit.ID.ToString());
						args.Row["Approved budget cost unit code"]=MyORIS_Tools.GetStringValue(MyCostUnit.CostUnitCode);
					break;
					case "Unit":
						// SetUnit writes the matching OA_StockUnitsID; if it fails, the unit text
						// reverts.
						if(!SetUnit(args.ProposedValue.ToString(),args.Row)){
							// Не можем установить ошибку – отдыхаем
							args.ProposedValue=args.Row[args.Column.ColumnName];
							ResetingFlag=true;
						}
						ResetingFlag=true;
					break;
					case "OA_StockUnitsID":
						if(!SetOA_StockUnitsID(args.ProposedValue.ToString(),args.Row)){
							// Не можем установить ошибку – отдыхаем
							args.ProposedValue=args.Row[args.Column.ColumnName];
							ResetingFlag=true;
						}
						ResetingFlag=true;
					break;
					case "Quantity":
						// Quantity is rounded to 8 decimals, and Amount is recomputed as that
						// quantity times the current Price, rounded to 2. Example: quantity 3 and
						// price 2.499 give 7.497, stored as amount 7.5.
						ResetingFlag=true;
						args.Row["Quantity"] =  Math.Round(MyORIS_Tools.GetDoubleValue(args.ProposedValue.ToString(),8),8);
						args.Row["Amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(),8)*MyORIS_Tools.GetDoubleValue(args.Row["Price"].ToString(),8),2);					
					break;
					case "Price":
						// A new price recomputes Amount the same way, from the current quantity.
						ResetingFlag=true;
						args.Row["Price"] =  MyORIS_Tools.GetDoubleValue(args.ProposedValue.ToString(),8);
						args.Row["Amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(),8)*MyORIS_Tools.GetDoubleValue(args.Row["Price"].ToString(),8),2);					
					break;
					case "Amount":
						// Entering an amount derives the price as Amount/Quantity, or 0 when the
						// quantity is 0. Example: amount 10 and quantity 4 give price 2.5.
						ResetingFlag=true;
						args.Row["Amount"] =  Math.Round(MyORIS_Tools.GetDoubleValue(args.ProposedValue.ToString(),8),2);					
						args.Row["Price"] = 0;
						if(MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(),8)!=0){
							args.Row["Price"] = MyORIS_Tools.GetDoubleValue(args.Row["Amount"].ToString(),8)/MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(),8);
						}
					break;
					default:
						break;
				}
			} catch {

			} finally {
				ResetingFlag=false;
			}
		}

        /// <summary>
        /// Установить единицу измерения и код единицы измерения
        /// </summary>
        private bool SetUnit(string NewValue, DataRow CurrentRow){
			// Empty input is accepted without a lookup. Otherwise the unit name is looked up with
			// quotes doubled; if nothing matches, error 51159 is logged and false is returned so
			// the caller reverts the value.
			ResetingFlag=true;
			if(NewValue==""){return true;}

			string WorkingValue="";
			WorkingValue = MyORIS_Tools.GetValue("OA_StockUnitsID","OA_StockUnits",
					                                             "Unit ="+
				                         	                    "N'"+NewValue.Replace("'","''")+"'",
	                                       ActiveDatabase.DBCeConnection,
	                                       ActiveDatabase.DBConnection,
	                                       ActiveDatabase.CommandTimeout,
	                                       ActiveDatabase.oCeTrans,
	                                       ActiveDatabase.oTrans);
            if(WorkingValue==""){
		       	ActiveDatabase.ErrorAdd(51159,"", "["+NewValue+
                                	     	"] <T>Record is not in table or user have no permissions to read this record.</T>", "",
		                        	    ErrorTypeENUM.ErrorType_Error,
		                        	    Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
										GetType().Name, 
		                                "SetUnit", //  Метод 
		                                "JaldaDor",0);
				return false;
			}
			CurrentRow["OA_StockUnitsID"]=WorkingValue;
            return true;
		}
		/// <summary>
		/// Установить код по единице измерения и код единицы измерения
		/// </summary>
		private bool SetOA_StockUnitsID(string NewValue, DataRow CurrentRow){
			// Reverse of SetUnit: the ID is normalised through GetIntValue before the lookup, and
			// the found unit name is written to the Unit column.
			ResetingFlag=true;
			if(NewValue==""){return true;}

			string WorkingValue="";
  			WorkingValue = MyORIS_Tools.GetValue("Unit","OA_StockUnits",
		                                             		"OA_StockUnitsID ="+
				                         	                MyORIS_Tools.GetIntValue(NewValue).ToString(),
	                                      							 ActiveDatabase.DBCeConnection,
	                                      							 ActiveDatabase.DBConnection,
	                                      							 ActiveDatabase.CommandTimeout,
		                                      						 ActiveDatabase.oCeTrans,
		                                      						 ActiveDatabase.oTrans);
            if(WorkingValue==""){
		       	ActiveDatabase.ErrorAdd(51159,"", "["+NewValue+
                                	     	"] <T>Record is not in table or user have no permissions to read this record.</T>", "",
		                        	    ErrorTypeENUM.ErrorType_Error,
		                        	    Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
		                        	    GetType().Name, //  Класс
		                                "SetOA_StockUnitsID", //  Метод 
		                                "JaldaDor",0);
				return false;
			}
			CurrentRow["Unit"]=WorkingValue;
            return true;
		}

		/// <summary>
		/// Очистить группу CPV и группу обязательства
		/// </summary>
		private void ClearCPVGroup(DataRow CurrentRow){
			// Clears the item-group ID, name and code, then the commitment group as well, because
			// the commitment must belong to the item group.
			ResetingFlag=true;
	    	CurrentRow["OA_ItemGroupID"] = 0;
            CurrentRow["CPV group"] = "";
            CurrentRow["CPV group code"] = "";
			ClearCommitment(CurrentRow);
		}

		/// <summary>
		/// Очистить группу обязательства
		/// </summary>
		private void ClearCommitment(DataRow CurrentRow){
			// Resets the commitment ID to 0 and its code and name to empty.
			ResetingFlag=true;
	    	CurrentRow["OA_ItemGroupIDCommitment"] = 0;
            CurrentRow["CPV code"] = "";
            CurrentRow["CPV"] = "";
		}

		/// <summary>
		/// Очистить статью утвержденного бюджета
		/// </summary>
		private void CostUnitApproved(DataRow CurrentRow){
			// Resets the approved-budget cost unit ID to 0 and its code and name to empty.
			ResetingFlag=true;
	    	CurrentRow["OA_CostUnitIDApprovedBudget"] = 0;
            CurrentRow["Approved budget cost unit code"] = "";
            CurrentRow["Approved budget cost unit"] = "";
		}

		/// <summary>
		/// Получить ID операции
		/// </summary>
		public int ID{
			get{ return _ID; }
		}

        /// <summary>
        ///  Таблица связанных операций
        /// </summary>
        public void Fill_EntriesDataTable(string RelTableIdFieldName){
			// Rebuilds EntriesDataTable from EntriesView and recomputes the current ID lists. The
			// first pass runs backwards so that deleting by index does not skip rows; it drops
			// stored rows that have no ID or whose ID no longer appears in EntriesView.
			OA_ItemGroupIDs="";
			OA_ManagerialEntriesIDs="";
			OA_CostUnitIDs="";
			DataRow MyDataRow;
            int CounterI;
			for (CounterI=EntriesDataTable.Rows.Count - 1;CounterI>=0;CounterI--){
				// Ошибка прочета
				if(MyORIS_Tools.GetIntValue(EntriesDataTable.Rows[CounterI][RelTableIdFieldName].ToString())==0){
					EntriesDataTable.Rows[CounterI].Delete();
				// Запись присутствует в предыдущей наборе, а в новом её нет = удаляем строку из набора
				}else if(MyORIS_Tools.FindInDataTable(EntriesView,RelTableIdFieldName,
						                               EntriesDataTable.Rows[CounterI][RelTableIdFieldName].ToString(),0,false)==-1){
					EntriesDataTable.Rows[CounterI].Delete();
				}
            }
			EntriesDataTable.AcceptChanges();

			bool  AddNewFlag=false;
			int RowIndex=0;
            // Second pass: a line with a positive ID found in EntriesDataTable updates that row,
            // and any other line gets a new row. Zero IDs become NULL, the approved cost unit is
            // stored as OA_CostUnitID, and the display column Sequence number is stored as
            // SequenceNumber.
            for(CounterI=0;CounterI<EntriesView.Rows.Count;CounterI++){
				AddNewFlag=false;
				RowIndex=-1;
				// Ищем пришедшую запись в табличной части (если это новая запись - она не будет найдена)
				if(MyORIS_Tools.GetIntValue(EntriesView.Rows[CounterI][RelTableIdFieldName].ToString())>0){
                	RowIndex=MyORIS_Tools.FindInDataTable(EntriesDataTable,RelTableIdFieldName,
				                                      EntriesView.Rows[CounterI][RelTableIdFieldName].ToString(),0,false);
				}
				if(RowIndex==-1){
					AddNewFlag=true;
				}
				if(AddNewFlag){
					MyDataRow=EntriesDataTable.NewRow();
				}else{
					MyDataRow=EntriesDataTable.Rows[RowIndex];
				}
				// В БЮДЖЕТИРОВАНИИ также информация по ТМЦ 
				if (MyORIS_Tools.GetIntValue(EntriesView.Rows[CounterI]["OA_TransactionsID"].ToString()) == 0) {
					MyDataRow["OA_TransactionsID"] = System.DBNull.Value;
				}
				else {
					MyDataRow["OA_TransactionsID"] = EntriesView.Rows[CounterI]["OA_TransactionsID"];
				}
				if(MyORIS_Tools.GetIntValue(EntriesView.Rows[CounterI]["OA_ItemGroupID"].ToString())==0){
					MyDataRow["OA_ItemGroupID"] = System.DBNull.Value;
				}else{
					MyDataRow["OA_ItemGroupID"] = EntriesView.Rows[CounterI]["OA_ItemGroupID"];
					// Each non-zero item group and cost unit is appended to OA_ItemGroupIDs and
					// OA_CostUnitIDs. Example: lines with groups 4, 0 and 9 give "4,9".
					OA_ItemGroupIDs=OA_ItemGroupIDs+(OA_ItemGroupIDs==""? "":",")+EntriesView.Rows[CounterI]["OA_ItemGroupID"].ToString();
				}
				// Commitment groups are kept only for type 2 documents; for other types the column
				// is NULL even when EntriesView holds a value.
				if(MyORIS_Tools.GetIntValue(EntriesView.Rows[CounterI]["OA_ItemGroupIDCommitment"].ToString()) == 0 || _PurchasePlanTransactionType != 2){
					MyDataRow["OA_ItemGroupIDCommitment"] = System.DBNull.Value;
				}else{
					MyDataRow["OA_ItemGroupIDCommitment"] = EntriesView.Rows[CounterI]["OA_ItemGroupIDCommitment"];
				}
				if(MyORIS_Tools.GetIntValue(EntriesView.Rows[CounterI]["OA_CostUnitIDApprovedBudget"].ToString())==0){
					MyDataRow["OA_CostUnitID"] = System.DBNull.Value;
				}else{
					MyDataRow["OA_CostUnitID"] = EntriesView.Rows[CounterI]["OA_CostUnitIDApprovedBudget"];
					OA_CostUnitIDs=OA_CostUnitIDs+(OA_CostUnitIDs==""? "":",")+EntriesView.Rows[CounterI]["OA_CostUnitIDApprovedBudget"].ToString();
				}
				if(MyORIS_Tools.GetIntValue(EntriesView.Rows[CounterI]["OA_StockUnitsID"].ToString())==0){
					MyDataRow["OA_StockUnitsID"] = System.DBNull.Value;
				}else{
					MyDataRow["OA_StockUnitsID"] = EntriesView.Rows[CounterI]["OA_StockUnitsID"];
				}
				MyDataRow["Quantity"]=EntriesView.Rows[CounterI]["Quantity"];
				MyDataRow["Price"]=EntriesView.Rows[CounterI]["Price"];
				MyDataRow["Amount"] = EntriesView.Rows[CounterI]["Amount"];
				MyDataRow["SequenceNumber"]=EntriesView.Rows[CounterI]["Sequence number"];

				// Для списка ид обновления бюджетирования
				if(UpdateAction!=ActionTypeENUM.ActionType_Insert && MyORIS_Tools.GetIntValue(EntriesView.Rows[CounterI]["OA_ManagerialEntriesID"].ToString())!=0){
					// On update and delete the existing entry IDs form OA_ManagerialEntriesIDs for
					// LocalCheckAgreement; on insert the list stays empty.
					OA_ManagerialEntriesIDs=OA_ManagerialEntriesIDs+(OA_ManagerialEntriesIDs==""? "":",")+EntriesView.Rows[CounterI]["OA_ManagerialEntriesID"].ToString();
				}

				if(AddNewFlag){
					EntriesDataTable.Rows.Add(MyDataRow);
				}
            }
            EntriesDataTable.AcceptChanges();
		}
        /// <summary>
        /// Сообщение для идентификаторов операций
        /// </summary>
        private string TransactionsIDMessage(string PrefixString = ""){
			// Example: prefix "Save" with ID 12 gives "Save", a line break, then
			// "OA_TransactionsID [12] ". With ID 0 only the prefix part remains.
			return 	(PrefixString==""? "": PrefixString+ "\n")+
					(_ID==0?"":"OA_TransactionsID ["+_ID+"] ");
		}
        /// <summary>
        /// Сообщение для идентификаторов связанных операций
        /// </summary>
        private string TransactionsID_AndManagerialEntryIndexMessage(DataRow CurrentRow, string PrefixString = ""){
			// The row position is 1-based within the row's own table. Example: the third row, with
			// entry 55, in document 12 gives a line break and then "<T>Row number</T> [3]
			// OA_ManagerialEntriesID [55] OA_TransactionsID [12] ".
			int RowIndex=CurrentRow.Table.Rows.IndexOf(CurrentRow)+1;
			return "\n<T>Row number</T> ["+RowIndex+"]"+
					(MyORIS_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString())==0?"":" OA_ManagerialEntriesID ["+CurrentRow["OA_ManagerialEntriesID"]+"]")+
					(_ID==0 ? "":" OA_TransactionsID ["+_ID+"] ");
		}
        /// <summary>
        /// Просчитываем сумму в заголовке
        /// </summary>
        private double CalculateAmoun() {
            // Sums Amount over all lines not marked Deleted, reading values with up to 8 decimals.
            // Example: lines of 7.5 and 2.25 give 9.75.
            double skm = 0.0;
            foreach (DataRow row in EntriesView.Rows)
                {
                if (row.RowState != DataRowState.Deleted)
                    {
                    skm += MyORIS_Tools.GetDoubleValue(row["Amount"].ToString().Trim(), 8);
                    }
                }
            return skm;
        }
    }
}
