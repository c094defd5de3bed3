/*
 * Builds a two-sided trial balance table, with accounts whose rows come from the first view on the
 * left (Account1/Comment1/Balance1) and those from the second view on the right
 * (Account2/Comment2/Balance2), out of per-account balances loaded through Balances. ListFillData
 * sets up four view descriptors and ActiveDatabase, then ListRefresh does the rest: it loads
 * balances, reports breaching balances through an event that may stop the run, reads the four
 * views, adjusts the balances through account relations and category coverings, and lays out both
 * columns row by row. The balances table, the descriptor array and the working tables are shared
 * by all the private helpers, which change the balances in place. ListRefresh and the PageCount
 * and RowCount properties all need ListFillData to have run first.
 */
using System;
using GalmeBex;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using ET=OA_BusinessObject.ErrorTypeENUM;
using LC=GalmeBex.LicenseTypeENUM;
using System.Collections.Generic;

namespace OA_BusinessObject
{
	/// <summary>
	/// Class to fill data for TrialBalance
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(true)]
	public class TrialBalance : IDisposable
	{
		/// <summary>
		/// Four read descriptors for the views, all indexed alike: 0 and 1 are the two sides of the
		/// table, 2 the account relations and 3 the categories. The array is null until
		/// ListFillData runs, so PageCount and RowCount must not be read before it.
		/// </summary>
		private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList = null;
		/// <summary>
		/// Tables read for the descriptors, at the same indexes, and filled by ReadDataFromDatabase
		/// in ListRefresh.
		/// </summary>
		private DataTable[] WorkingDataTableForList = null;
		/// <summary>
		/// Shared helper for database reads, error details and the number parsing used by every
		/// calculation here. It is disposed with this object.
		/// </summary>
		private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools=new DORVOTRO_Tools();
		public void Dispose()
		{
			// Disposes the managed members, then stops any finalization.
			this.Dispose(true);

			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			// Only a call with true releases anything, and nothing here touches unmanaged
			// resources.
			if (disposing == true)
			{
				WorkingDataTableForList = null;
				this.Balances = null;
				this.NegativeBalances = null;
				this.MyDORVOTRO_Tools.Dispose();
				this.MyBalances.Dispose();
			};
		}
		/// <summary>
		/// Taken from descriptor 0 only, because only the first view is read with paging.
		/// Descriptor 1 is always read whole.
		/// </summary>
		public int PageCount
		{
			get
			{
				if (this.MySaveDataToDatabaseForList.Length > 0)
				{
					return this.MySaveDataToDatabaseForList[0].PageCount;
				}
				else
				{
					return 0;
				}
			}
		}
		/// <summary>
		/// Row count of the first view as the read reports it. Per the GetDataTable notes, it comes
		/// from a call made without paging arguments.
		/// </summary>
		public int RowCount
		{
			get
			{
				if (this.MySaveDataToDatabaseForList.Length > 0)
				{
					return this.MySaveDataToDatabaseForList[0].RowCount;
				}
				else
				{
					return 0;
				}
			}
		}
		
		/// <summary>
		/// A NegativeBalanceDetected handler sets this to true to make ListRefresh stop once
		/// NegativeBalances is filled. ListRefresh resets it to false just before raising the
		/// event.
		/// </summary>
		public bool CancelFurtherCalculations = false;
		/// <summary>
		/// Passed unchanged as the event's second argument. No code shown here assigns it.
		/// </summary>
		public System.EventArgs e;
		public delegate void NegativeBalanceDetectedHandler(TrialBalance m, System.EventArgs e);
		/// <summary>
		/// Raised at most once per ListRefresh, and only when NegativeBalances has rows. The sender
		/// is this object, so a handler can read NegativeBalances and set
		/// CancelFurtherCalculations.
		/// </summary>
		public event NegativeBalanceDetectedHandler NegativeBalanceDetected;
		/// <summary>
		/// Loader that fills the Balances table. It is disposed with this object.
		/// </summary>
		private Balances MyBalances = new Balances();
		/// <summary>
		/// Working copy of per-account balances, keyed by OA_AccountsID with ParentID links.
		/// Relations, coverings and SumUp overwrite its debit and credit columns in place. Type 0
		/// rows are measured as debit minus credit and Type 1 rows as credit minus debit.
		/// </summary>
		private System.Data.DataTable Balances = new System.Data.DataTable();
		/// <summary>
		/// Leaf accounts whose balance lies on the wrong side for their Type. A new table is built
		/// on every ListRefresh.
		/// </summary>
		public System.Data.DataTable NegativeBalances;
		/// <summary>
		/// Passed by reference to ReadDataFromDatabase, next to the SQL Server CE adapter below.
		/// Which connection type gets used depends on that call.
		/// </summary>
		private System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;
		private System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter;
		/// <summary>
		/// Set by ListFillData and read by ListRefresh for connections, transactions, permissions
		/// and error logging.
		/// </summary>
		private DataBase ActiveDatabase;
		/// <summary>	
		/// List Fill Data table
		/// Returns false if not success
		/// To calculate the page count and rows count you should: 
		/// first calculate the rows count by execution this function without specifing the SELECT_TOP_RecordsCount and PageNumber arguments
		/// Second Calculate the page count by using thisClass.PageCount
		/// </summary>
		/// <param name="ListDataTable"></param>
		/// <param name="pDPCCstruct"></param>
		/// <param name="SELECT_TOP_RecordsCount">Argument is rercords per page</param>
		/// <param name="PageNumber">is to show from which page </param>

		public System.Data.DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, int PageNumber = 0)
		{
			// NegTmpLDT is not used beyond this line. The caller's DPCC is passed as its
			// Structure.
			System.Data.DataTable TmpLDT = new System.Data.DataTable();
			System.Data.DataTable NegTmpLDT = new System.Data.DataTable();
			// The boolean result is dropped. Every exit of ListRefresh, failed or not, has already
			// replaced TmpLDT with a fresh table that has the full column set, so a failure shows
			// up as a table with no rows.
			this.ListFillData(pActiveDataBase, ref TmpLDT, pDPCC.Structure, SELECT_TOP_RecordsCount, PageNumber);
			return TmpLDT;
		}
		/// <summary>
		/// Sets up the four view reads, then runs ListRefresh. Only the first view is paged. For
		/// example, SELECT_TOP_RecordsCount 50 with PageNumber 2 limits the left side to that page,
		/// while the second view is still read whole and placed beside it.
		/// </summary>
		public bool ListFillData(DataBase pActiveDataBase, ref System.Data.DataTable ListDataTable, GalmeBex.DPCCstruct pDPCCstruct, int SELECT_TOP_RecordsCount = 0, int PageNumber = 0)
		{
			ActiveDatabase = pActiveDataBase;
			// New arrays on every call, so descriptors and tables from an earlier run are never
			// reused.
			this.MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[4];
			this.WorkingDataTableForList = new System.Data.DataTable[4];
			 this.MySaveDataToDatabaseForList[0].TableName="ViewOA_ActiveTrialBalanceAccounts";
			 this.MySaveDataToDatabaseForList[0].ID_FieldName="OA_TrialBalanceAccountsID";
			 this.MySaveDataToDatabaseForList[0].ORDERBY_String="[SequenceNumber]";
			 // Left empty here. ListRefresh replaces every WHERE_String with a permission filter
			 // before reading.
			 this.MySaveDataToDatabaseForList[0].WHERE_String="";
			this.MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
			this.MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
			this.MySaveDataToDatabaseForList[1].TableName="ViewOA_PassiveTrialBalanceAccounts";
			 this.MySaveDataToDatabaseForList[1].ID_FieldName="OA_TrialBalanceAccountsID";
			 this.MySaveDataToDatabaseForList[1].ORDERBY_String="[SequenceNumber]";
			 this.MySaveDataToDatabaseForList[1].WHERE_String="";
			// Zero here leaves this view unpaged.
			this.MySaveDataToDatabaseForList[1].SELECT_TOP_RecordsCount = 0;
			this.MySaveDataToDatabaseForList[2].TableName="ViewOA_TrialBalanceAccountsRelations";
			 this.MySaveDataToDatabaseForList[2].ID_FieldName="OA_TrialBalanceAccountsRelationsID";
			 this.MySaveDataToDatabaseForList[2].ORDERBY_String="";
			 this.MySaveDataToDatabaseForList[2].WHERE_String="";
			 this.MySaveDataToDatabaseForList[2].SELECT_TOP_RecordsCount=0;
			 this.MySaveDataToDatabaseForList[3].TableName="ViewOA_TrialBalanceCategories";
			 this.MySaveDataToDatabaseForList[3].ID_FieldName="OA_TrialBalanceCategoriesID";
			 this.MySaveDataToDatabaseForList[3].ORDERBY_String="";
			 this.MySaveDataToDatabaseForList[3].WHERE_String="";
			 this.MySaveDataToDatabaseForList[3].SELECT_TOP_RecordsCount=0;
			// Runs with the descriptors just set, so the table the caller passes in is replaced,
			// not filled.
			return ListRefresh(ref ListDataTable, pDPCCstruct);
		}

		/// <summary>
		/// Needs ListFillData to have set ActiveDatabase and both arrays. It returns false only
		/// when the balance load or the view read fails. An empty balance set, or a handler that
		/// cancels, still returns true.
		/// </summary>
		public bool ListRefresh(ref System.Data.DataTable ListDataTable, GalmeBex.DPCCstruct pDPCCstruct)
		{
			
			// Fills the connection, transaction, license and timeout settings into pDPCCstruct,
			// passed by reference. The later calls and CurrenciesIDs checks all use this
			// parameter.
			this.MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct,true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
			// Default group label, used whenever a header row has a blank Comment1 and for entries
			// that come before any header.
			string CurentGroup="(No group name)";
			int AccountID=0;
			Boolean passgroup;
			double CurentSum=0 , TotalSum=0;
			System.Data.DataRow NewRow;
			// One-based cursor for the right side. It counts which row the next second-view entry
			// writes into.
			int NewRowCount=0;
			 
			// Assigns a new table through the ref parameter, so the caller's earlier table object
			// is dropped from here on.
			ListDataTable = new System.Data.DataTable();
			ListDataTable.Columns.Add("ID",typeof(int));
			 
			ListDataTable.Columns.Add("Account1",typeof(string));
			ListDataTable.Columns.Add("Comment1",typeof(string));
			ListDataTable.Columns.Add("Balance1",typeof(double));
			// Always an empty string. It only separates the two sides in the output.
			ListDataTable.Columns.Add("Separator",typeof(string));
			 
			ListDataTable.Columns.Add("Account2",typeof(string));
			ListDataTable.Columns.Add("Comment2",typeof(string));
			ListDataTable.Columns.Add("Balance2",typeof(double));
			
			// Rebuilt on every call, so rows from an earlier run never carry over.
			this.NegativeBalances = new System.Data.DataTable();
			NegativeBalances.Columns.Add("Account", typeof(string));
			NegativeBalances.Columns.Add("Name", typeof(string));
			NegativeBalances.Columns.Add("Balance", typeof(double));

			//'Prepare view on balances
			string DebitFieldName="", CreditFieldName="";
			GalmeBex.DPCCstruct MyDPCCstruct = pDPCCstruct;
			// Zero balances are requested too, so every account has a row for the lookups and
			// parent roll-ups below.
			MyDPCCstruct.ShowZeroResults = true;
			// On failure this returns false without logging anything itself.
			if (!this.MyBalances.ListFillData(ActiveDatabase,ref this.Balances, MyDPCCstruct,0,"","",false,0))
				return false;
			 
			// No balances means a true result with a column-only table, an empty NegativeBalances,
			// and no event. Otherwise the debit/credit column pair is chosen from CurrenciesIDs:
			// "0" selects the equivalent columns, "-1" the equivalent2 columns, and any other
			// value the plain balance columns. getActiveBalance and getPassiveBalance repeat the
			// same choice.
			if (this.Balances.Rows.Count==0)
			   return true;
			//'Name fields with active balance 
			if (pDPCCstruct.CurrenciesIDs=="0")
				{DebitFieldName="Debit equivalent"; CreditFieldName="Credit equivalent";}
			else if (pDPCCstruct.CurrenciesIDs=="-1")
				{DebitFieldName="Debit equivalent2"; CreditFieldName="Credit equivalent2";}
			else
				{DebitFieldName="Debit balance"; CreditFieldName="Credit balance";}

			//'Fill in table of the breaching negative balances
			FillNegativeBalanceTable(this.Balances, ref this.NegativeBalances, DebitFieldName, CreditFieldName);
			//'Events NegativeBalanceDetected
			if (this.NegativeBalances.Rows.Count>0)
			{
				// The flag is cleared, the event is raised only if a handler is attached, and the
				// flag is read back. A cancel returns true with NegativeBalances filled,
				// ListDataTable holding columns but no rows, and Balances as loaded, before any
				// relation or category adjustment.
				CancelFurtherCalculations = false;
				if (this.NegativeBalanceDetected!=null)//' Event is raised on server side
					this.NegativeBalanceDetected(this,e);
				if (CancelFurtherCalculations)
					return true;
			}

			//'Trial balance table
			for (int i=0;i<4;i++)
			{
				//fill structures
				if (!ActiveDatabase.IsTableReadable(this.MySaveDataToDatabaseForList[i].TableName, this.MySaveDataToDatabaseForList[i].ViewForPermission))
				{
					// A view the user may not read gets a condition that is never true. The read
					// then returns no rows while all four slots keep their places.
					this.MySaveDataToDatabaseForList[i].WHERE_String = "1=2";
				}
				else
				{
					// A readable view gets its current WHERE_String combined with the user's
					// permission filter by GetViewPermission.
					this.MySaveDataToDatabaseForList[i].WHERE_String = ActiveDatabase.GetViewPermission(this.MySaveDataToDatabaseForList[i].TableName, this.MySaveDataToDatabaseForList[i].WHERE_String, -1);
				}
			}
			//fill datatables
			if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
			{
				// Logs the tool's error number, description and command on ActiveDatabase before
				// failing. By then Balances is loaded but not yet adjusted.
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription,MyDORVOTRO_Tools.ErrorCommand, ET.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
				return false;
			}

			//'Put before close balances into Balances
			FillBeforeValues(ref this.Balances, DebitFieldName, CreditFieldName);

			//'Recalculate AccountRelations
			ProcessAccountRelations(ref this.Balances, DebitFieldName, CreditFieldName, this.WorkingDataTableForList[2]);

			//'Process categories
			ProcessAccountCategories(ref this.Balances, DebitFieldName, CreditFieldName, this.WorkingDataTableForList[3]);

			//'Active balances
			for (int i = 0; i < this.WorkingDataTableForList[0].Rows.Count; i++) 
			{		
				// A row with OA_AccountsID 0 is a group header, and its Comment1 is the group
				// name. If the first row is an account and not a header, its entries sit under
				// "(No group name)" with no subheader row.
				AccountID = MyDORVOTRO_Tools.GetIntValue(this.WorkingDataTableForList[0].Rows[i]["OA_AccountsID"].ToString());
				if (AccountID==0)
				{
					// The first header only opens a group. Every later header first closes the
					// previous group with its Sum row, then opens the new one. Example: header A,
					// accounts 100 and 50, header B, account 30 gives header A, 100, 50, Sum A
					// 150, header B, 30, Sum B 30, Total 180.
					if (i==0)
					{	
						CurentGroup = this.WorkingDataTableForList[0].Rows[i]["Comment1"].ToString();
						if (CurentGroup.Trim() == "")
							CurentGroup = "(No group name)";
						//'SubHeader
						NewRow=ListDataTable.NewRow();
						NewRow["Account1"]="";
						NewRow["Comment1"]=CurentGroup;
						NewRow["Balance1"]=System.DBNull.Value;
						NewRow["Separator"]="";
						NewRow["Account2"]="";
						NewRow["Comment2"]="";
						NewRow["Balance2"]=System.DBNull.Value;
						ListDataTable.Rows.Add(NewRow);
					}
					else
					{
						//'Sum
						NewRow = ListDataTable.NewRow();
						NewRow["Account1"]="Sum";
						NewRow["Comment1"]=CurentGroup;
						NewRow["Balance1"]=CurentSum;
						NewRow["Separator"]="";
						NewRow["Account2"]="";
						NewRow["Comment2"]="";
						NewRow["Balance2"]=System.DBNull.Value;
						ListDataTable.Rows.Add(NewRow);	
						//'SubHeader
						CurentGroup=this.WorkingDataTableForList[0].Rows[i]["Comment1"].ToString();
						if (CurentGroup.Trim()=="")
							CurentGroup="(No group name)";
						NewRow=ListDataTable.NewRow();
						NewRow["Account1"]="";
						NewRow["Comment1"]=CurentGroup;
						NewRow["Balance1"]=System.DBNull.Value;
						NewRow["Separator"]="";											
						NewRow["Account2"]="";
						NewRow["Comment2"]="";
						NewRow["Balance2"]=System.DBNull.Value;
						ListDataTable.Rows.Add(NewRow);
						CurentSum=0;
					}
				}
				else
				{
					//'lines
					NewRow = ListDataTable.NewRow() ;
					NewRow["Account1"] = this.WorkingDataTableForList[0].Rows[i]["Account"];
					NewRow["Comment1"] = this.WorkingDataTableForList[0].Rows[i]["Comment1"];
					// Reads the adjusted balance from Balances as debit minus credit. An account
					// that has no balance row shows 0.
					NewRow["Balance1"] = getActiveBalance(MyDORVOTRO_Tools.GetIntValue(this.WorkingDataTableForList[0].Rows[i]["OA_AccountsID"].ToString()),pDPCCstruct);
					NewRow["Separator"] = "";
					NewRow["Account2"] = "";												
					NewRow["Comment2"] = "";
					NewRow["Balance2"] = System.DBNull.Value;
					ListDataTable.Rows.Add(NewRow);	
					// CurentSum restarts at every header, while TotalSum runs over the whole left
					// side.
					CurentSum+=System.Convert.ToDouble(NewRow["Balance1"]);
					TotalSum+=System.Convert.ToDouble(NewRow["Balance1"]);
				}
			   
			}
			// The closing Sum and Total rows appear only when the left side produced at least one
			// row. Balance2 is 0 here, not DBNull, until the right side writes over it.
			if (ListDataTable.Rows.Count>0)
			{
				//'sum
				NewRow=ListDataTable.NewRow();
				NewRow["Account1"]="Sum";
				NewRow["Comment1"]=CurentGroup;
				NewRow["Balance1"]=CurentSum;
				NewRow["Separator"]="";											
				NewRow["Account2"]="";
				NewRow["Comment2"]="";
				NewRow["Balance2"]=0;
				ListDataTable.Rows.Add(NewRow);	
				//'total
				NewRow=ListDataTable.NewRow();
				NewRow["Account1"]="Total";
				NewRow["Comment1"]="Actives";
				NewRow["Balance1"]=TotalSum;
				NewRow["Separator"]="";											
				NewRow["Account2"]="";
				NewRow["Comment2"]="";
				NewRow["Balance2"]=0;
				ListDataTable.Rows.Add(NewRow);
			}
			//'PASSIVE***********
			CurentGroup="(No group name)";
			CurentSum=0;
			TotalSum=0;
			passgroup=false;
			for (int i=0;i< this.WorkingDataTableForList[1].Rows.Count; i++)
			{
				//' passgroup tells whether a new row must be added instead of filling an existing one
				passgroup=false;
				// Example: the left side built 5 rows and the second view has 7 entries. Entries 1
				// to 5 write into rows 1 to 5, and entries 6 and 7 append rows whose left cells
				// are blank.
				NewRowCount+=1;
				if (NewRowCount>  ListDataTable.Rows.Count)
					passgroup=true;//'no free row left, a new one is added
				AccountID=MyDORVOTRO_Tools.GetIntValue(this.WorkingDataTableForList[1].Rows[i]["OA_AccountsID"].ToString());
				if (AccountID==0)
				{					
					// Same header rule as the left side, except that each output row is reused
					// when available and appended otherwise.
					if (i==0)
					{
						CurentGroup = this.WorkingDataTableForList[1].Rows[i]["Comment1"].ToString();
						if (CurentGroup.Trim() == "")
							CurentGroup = "(No group name)";
						//'SubHeader
						if (passgroup==true)
							{
							NewRow=ListDataTable.NewRow();
							NewRow["Account1"]="";									
							NewRow["Comment1"]="";
							NewRow["Balance1"]=System.DBNull.Value;
							NewRow["Separator"]="";						
							}
						else 
							NewRow=ListDataTable.Rows[NewRowCount-1];
						NewRow["Account2"]="";
						NewRow["Comment2"]=CurentGroup;
						NewRow["Balance2"]=System.DBNull.Value;
						if (passgroup==true)
							ListDataTable.Rows.Add(NewRow);											
					}
					else
					{
						//'Sum
						if (passgroup==true)
							{
							NewRow=ListDataTable.NewRow();
							NewRow["Separator"]="";
							NewRow["Account1"]="";
							NewRow["Comment1"]="";
							NewRow["Balance1"]=System.DBNull.Value;
							}
						else 
							NewRow=ListDataTable.Rows[NewRowCount-1];
						NewRow["Account2"]="Sum";
						NewRow["Comment2"]=CurentGroup;
						NewRow["Balance2"]=CurentSum;
						if (passgroup==true)
							ListDataTable.Rows.Add(NewRow);
						passgroup=false;
						// A closing Sum and the next subheader take two rows, so the cursor moves
						// again and the free-row check is repeated.
						NewRowCount+=1;
						if (NewRowCount>ListDataTable.Rows.Count)
							passgroup = true;//'no free row left, a new one is added
						//'SubHeader	
						CurentGroup=this.WorkingDataTableForList[1].Rows[i]["Comment1"].ToString();
						if (CurentGroup.Trim()=="")
							CurentGroup="(No group name)";
						if (passgroup==true)
							{
							NewRow=ListDataTable.NewRow();
							NewRow["Separator"]="";
							NewRow["Account1"]="";
							NewRow["Comment1"]="";
							NewRow["Balance1"]=System.DBNull.Value;
							}
						else 
							NewRow=ListDataTable.Rows[NewRowCount-1];
						NewRow["Account2"]="";
						NewRow["Comment2"]=CurentGroup;
						NewRow["Balance2"]=System.DBNull.Value;
						if (passgroup==true)
							ListDataTable.Rows.Add(NewRow);											
						CurentSum=0;
					}
				}
				else
				{
					//'line
					if (passgroup==true)
						{
						NewRow=ListDataTable.NewRow();
						NewRow["Separator"]="";
						NewRow["Account1"]="";
						NewRow["Comment1"]="";
						NewRow["Balance1"]=System.DBNull.Value;
						}
					else 
						NewRow=ListDataTable.Rows[NewRowCount-1];
					NewRow["Account2"]=this.WorkingDataTableForList[1].Rows[i]["Account"];
					NewRow["Comment2"]=this.WorkingDataTableForList[1].Rows[i]["Comment1"];
					// Balance here is credit minus debit, so entries and sums are positive when
					// the credit side is larger.
					NewRow["Balance2"]=getPassiveBalance(MyDORVOTRO_Tools.GetIntValue(this.WorkingDataTableForList[1].Rows[i]["OA_AccountsID"].ToString()), pDPCCstruct);
					if (passgroup==true)
						ListDataTable.Rows.Add(NewRow);
					CurentSum+=System.Convert.ToDouble(NewRow["Balance2"]);
					TotalSum+=System.Convert.ToDouble(NewRow["Balance2"]);
				}
			}
			// NewRowCount is non-zero only if the second view had at least one entry. The closing
			// Sum and Total then take the next two rows, reusing or appending as needed.
			if (NewRowCount>0)
			{
				//' Sum
				passgroup=false;
				NewRowCount+=1;
				if (NewRowCount>ListDataTable.Rows.Count)
					passgroup=true;//'no free row left, a new one is added
				if (passgroup==true)
					{
					NewRow=ListDataTable.NewRow();
					NewRow["Separator"]="";
					NewRow["Account1"]="";
					NewRow["Comment1"]="";
					NewRow["Balance1"]=System.DBNull.Value;
					}
				else 
					NewRow=ListDataTable.Rows[NewRowCount-1];
				NewRow["Account2"]="Sum";
				NewRow["Comment2"]=CurentGroup;
				NewRow["Balance2"]=CurentSum;
				if (passgroup==true)
					ListDataTable.Rows.Add(NewRow);
				passgroup=false;
				NewRowCount+=1;
				if (NewRowCount>ListDataTable.Rows.Count)
					passgroup=true;//'no free row left, a new one is added
				// ' total
				if (passgroup==true)
					{
					NewRow=ListDataTable.NewRow();
					NewRow["Separator"]="";
					NewRow["Account1"]="";
					NewRow["Comment1"]="";
					NewRow["Balance1"]=System.DBNull.Value;
					}
				else
					NewRow=ListDataTable.Rows[NewRowCount-1];
				NewRow["Account2"]="Total";
				NewRow["Comment2"]="Passives";
				NewRow["Balance2"]=TotalSum;
				if (passgroup==true)
					ListDataTable.Rows.Add(NewRow);
			}
			// IDs are assigned as 1 to n only after both sides are placed, because rows may still
			// be appended up to this point.
			if (ListDataTable.Rows.Count>0)
				{
				for (int i=0; i< ListDataTable.Rows.Count; i++) 
				{
					ListDataTable.Rows[i]["ID"]=i+1;
				}
			}
			// Compaction uses the caller's own ShowZeroResults. The balance load above always asks
			// for zero results.
			if (pDPCCstruct.ShowZeroResults==false)
				RemoveZeroResults(ref ListDataTable);
			return true;
		}
		/// <summary>
		/// Must run before the relation and category steps, because SetBalanceChanged compares the
		/// adjusted values against the copies made here. Adding a column name that already exists
		/// throws DuplicateNameException, so this relies on Balances not yet having these columns.
		/// "Balance changed" starts as DBNull on every row.
		/// </summary>
		private void FillBeforeValues (ref System.Data.DataTable Balances, string DebitFieldName, string CreditFieldName)
		{
			Balances.Columns.Add("Debit before close balance",typeof(double));
			Balances.Columns.Add("Credit before close balance",typeof(double));
			Balances.Columns.Add("Balance changed",typeof(bool));
			foreach (DataRow DR in Balances.Rows)
			{			
				DR["Debit before close balance"]=DR[DebitFieldName];
				DR["Credit before close balance"]=DR[CreditFieldName];
			}
		}
		public System.Data.DataTable GetDataTableRecoveredBalances(DataBase pActiveDataBase, DPCC pDPCC)
		{
			// The copy is passed by reference, but ListRefresh assigns a new table to that
			// parameter before building anything.
			System.Data.DataTable TmpLDT = this.Balances.Copy();
			// Runs the full refresh. Only its effect on this.Balances is used: the adjusted debit
			// and credit values, the before-close copies and the change flags.
			ListFillData(pActiveDataBase, ref TmpLDT, pDPCC.Structure, 0, 0);
			// With a single-currency license the plain balance columns are copied into the
			// equivalent columns.
			if (pActiveDataBase.LicenseType == LC.LicenseTypeENUM_SingleCurrency)
			{
				foreach (DataRow DR in this.Balances.Rows)
				{
					DR["Debit equivalent"] = DR["Debit balance"];
					DR["Credit equivalent"] = DR["Credit balance"];
				}
				// Accepts the copied values, so those rows no longer show as modified.
				this.Balances.AcceptChanges();
			}
			TmpLDT = null;
			return this.Balances;
		}
		/// <summary>
		/// Get active account balance from balances
		/// </summary>
		/// <param name="OA_AccountsID"></param>
		/// <returns></returns>
		private double getActiveBalance(int OA_AccountsID, GalmeBex.DPCCstruct pDPCCstruct)
		{
			// Debit minus credit from the first matching row, rounded to 8 places. Example: debit
			// 120.5 and credit 20 give 100.5. No match gives 0.
			double Result = 0;
			 
			DataRow[] DR = this.Balances.Select("[OA_AccountsID]='"+OA_AccountsID.ToString()+"'");
			if (DR.Length > 0)
			{
				if (pDPCCstruct.CurrenciesIDs=="0")
					Result = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR[0]["Debit equivalent"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR[0]["Credit equivalent"].ToString(),8), 8);
				else if (pDPCCstruct.CurrenciesIDs=="-1")
					Result = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR[0]["Debit equivalent2"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR[0]["Credit equivalent2"].ToString(),8), 8);
				else
					Result = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR[0]["Debit balance"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR[0]["Credit balance"].ToString(),8), 8);
			}
			return Result;
		}
		/// <summary>
		/// Get passive account balance from balances
		/// </summary>
		/// <param name="OA_AccountsID"></param>
		/// <returns></returns>
		private double getPassiveBalance(int OA_AccountsID, GalmeBex.DPCCstruct pDPCCstruct)
		{
			// Credit minus debit from the first matching row, rounded to 8 places. Example: credit
			// 300 and debit 100 give 200, and debit 400 with credit 100 gives -300. No match gives
			// 0.
			double Result = 0;
			DataRow[] DR = this.Balances.Select("[OA_AccountsID]='"+OA_AccountsID.ToString()+"'");
			if (DR.Length > 0)
			{
				if (pDPCCstruct.CurrenciesIDs=="0")
					Result=Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR[0]["Credit equivalent"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR[0]["Debit equivalent"].ToString(),8), 8);
				else if (pDPCCstruct.CurrenciesIDs=="-1")
					Result = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR[0]["Credit equivalent2"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR[0]["Debit equivalent2"].ToString(),8), 8);
				else
					Result = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR[0]["Credit balance"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR[0]["Debit balance"].ToString(),8), 8);
			}
			return Result;
		}
		/// <summary>
		/// Sum up subaccount valus into parent account
		/// </summary>
		/// <param name="ParentID"></param>
		/// <param name="Balances"></param>
		private void SumUp(int ParentID, ref System.Data.DataTable Balances, string DebitFieldName, string CreditFieldName)
		{
			// Walks up the parent chain starting at ParentID. At each level it adds up every
			// child's debit and credit, nets them to one side and writes the result over the
			// parent's own values. Example: children with debit 70 and credit 30 make the parent
			// debit 40, credit 0. The walk stops at a ParentID of 0 or below, at a parent with no
			// children, or at an ID with no balance row.
			DataRow[] ChildRows, ParentRows;
			double DebitBalance = 0, CreditBalance = 0;
			while (ParentID > 0)
			{
				ChildRows = Balances.Select("[ParentID]='"+ ParentID.ToString() +"'");
				if (ChildRows.Length > 0)
				{
					for (int i = 0; i < ChildRows.Length; i++)
					{
						DebitBalance += MyDORVOTRO_Tools.GetDoubleValue(ChildRows[i][DebitFieldName].ToString(),8);
						CreditBalance += MyDORVOTRO_Tools.GetDoubleValue(ChildRows[i][CreditFieldName].ToString(),8);
					}
					ParentRows = Balances.Select("[OA_AccountsID]='"+ ParentID.ToString() +"'");
					if (ParentRows.Length > 0)
					{
						// balance should be positive
						if (DebitBalance > CreditBalance)
						{
							DebitBalance -= CreditBalance;
							CreditBalance = 0;
						}
						else
						{
							CreditBalance -= DebitBalance;
							DebitBalance = 0;
						}
						ParentRows[0][DebitFieldName] = DebitBalance;
						ParentRows[0][CreditFieldName] = CreditBalance;
						SetBalanceChanged(ParentRows[0], DebitFieldName, CreditFieldName);
						ParentID = MyDORVOTRO_Tools.GetIntValue(ParentRows[0]["ParentID"].ToString());
						// The totals restart for the next level up, because that level adds up the
						// children of the parent just written.
						DebitBalance = 0;
						CreditBalance = 0;
					}
					else              
						break;
				}
				else
					break;
			}
		}
		private void FillNegativeBalanceTable (System.Data.DataTable Balances, ref System.Data.DataTable NegativeBalances, string DebitFieldName, string CreditFieldName)
		{
			// Only leaf rows are checked, and a null amount counts as 0. A Type 0 row is listed
			// when credit exceeds debit, stored as debit minus credit, so debit 10 and credit 25
			// are listed as -15.
			DataRow[] DR = Balances.Select("[Type]=0 AND [Leaf]=True AND (Isnull(["+ CreditFieldName +"],0)>Isnull(["+ DebitFieldName +"],0))");
			DataRow NewRow;
			if (DR.Length > 0)
			{
				for (int i=0;i<DR.Length; i++)
				{
					NewRow = NegativeBalances.NewRow();
					NewRow["Account"] = DR[i]["Account"];
					NewRow["Name"] = DR[i]["Name"];
					NewRow["Balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR[i][DebitFieldName].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR[i][CreditFieldName].ToString(),8), 8);
					NegativeBalances.Rows.Add(NewRow);
				}
			}
			// Type 1 rows are the mirror case: listed when debit exceeds credit, stored as credit
			// minus debit, which is also negative.
			DR = Balances.Select("[Type]=1 AND [Leaf]=True AND (Isnull(["+ DebitFieldName +"],0)>Isnull(["+ CreditFieldName +"],0))");
			if (DR.Length > 0)
			{
				for (int i = 0; i < DR.Length; i++)
				{
					NewRow = NegativeBalances.NewRow();
					NewRow["Account"] = DR[i]["Account"];
					NewRow["Name"] = DR[i]["Name"];
					NewRow["Balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR[i][CreditFieldName].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR[i][DebitFieldName].ToString(),8), 8);
					NegativeBalances.Rows.Add(NewRow);
				}
			}      
		}
		/// <summary>
		/// The table passed in is WorkingDataTableForList[2], which the loop bound and the Debit
		/// flag also read directly. Relations apply in row order, so each one sees the results of
		/// the ones before it. This step runs before the category coverings.
		/// </summary>
		private void ProcessAccountRelations(ref System.Data.DataTable Balances, string DebitFieldName, string CreditFieldName, DataTable TrialBalanceAccountsRelations)
		{
			if (Balances.Rows.Count == 0)
				 return;
			if (this.WorkingDataTableForList[2].Rows.Count == 0)
				 return;
			DataRow[] Rows1, Rows2;
			for (int i=0; i<this.WorkingDataTableForList[2].Rows.Count; i++)
			{
				if (MyDORVOTRO_Tools.GetIntValue(TrialBalanceAccountsRelations.Rows[i]["MainAccountID"].ToString()) != 0 && MyDORVOTRO_Tools.GetIntValue(TrialBalanceAccountsRelations.Rows[i]["CorrAccountID"].ToString()) != 0)
				{
					Rows1 = Balances.Select("[OA_AccountsID] ='"+ TrialBalanceAccountsRelations.Rows[i]["MainAccountID"].ToString() +"'");
					Rows2 = Balances.Select("[OA_AccountsID] ='" + TrialBalanceAccountsRelations.Rows[i]["CorrAccountID"].ToString() +"'");
					if (Rows1.Length > 0 && Rows2.Length > 0)
					{
						// Debit "1" moves the main account's debit onto the corresponding account
						// and zeroes it on the main account. Any other value moves the credit side
						// instead.
						if (this.WorkingDataTableForList[2].Rows[i]["Debit"].ToString() == "1")
						{
							Rows2[0][DebitFieldName] = MyDORVOTRO_Tools.GetDoubleValue(Rows2[0][DebitFieldName].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(Rows1[0][DebitFieldName].ToString(),8);
							Rows1[0][DebitFieldName] = 0;
						}
						else
						{
							Rows2[0][CreditFieldName] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Rows2[0][CreditFieldName].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(Rows1[0][CreditFieldName].ToString(),8), 8);
							Rows1[0][CreditFieldName] = 0;
						}
						// Each account is then netted to one side by its own Type, and that side
						// can go negative. Example: main debit 50 and credit 10, with a Type 1
						// corresponding account at credit 100, moving the debit: the corresponding
						// account ends at credit 50, and a Type 0 main account ends at debit -10.
						if (MyDORVOTRO_Tools.GetIntValue(Rows2[0]["Type"].ToString()) == 0)
						{
							Rows2[0][DebitFieldName] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Rows2[0][DebitFieldName].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(Rows2[0][CreditFieldName].ToString(),8), 8);
							Rows2[0][CreditFieldName] = 0;
						}
						else
						{
							Rows2[0][CreditFieldName] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Rows2[0][CreditFieldName].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(Rows2[0][DebitFieldName].ToString(),8), 8);
							Rows2[0][DebitFieldName] = 0;
						}
						if (MyDORVOTRO_Tools.GetIntValue(Rows1[0]["Type"].ToString()) == 0)
						{
							Rows1[0][DebitFieldName] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Rows1[0][DebitFieldName].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(Rows1[0][CreditFieldName].ToString(),8), 8);
							Rows1[0][CreditFieldName] = 0;
						}
						else
						{
							Rows1[0][CreditFieldName] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Rows1[0][CreditFieldName].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(Rows1[0][DebitFieldName].ToString(),8), 8);
							Rows1[0][DebitFieldName] = 0;
						}
						SetBalanceChanged(Rows1[0], DebitFieldName, CreditFieldName);
						SetBalanceChanged(Rows2[0], DebitFieldName, CreditFieldName);
						// Both parent chains are rolled up again, because the two accounts' values
						// have changed.
						SumUp(MyDORVOTRO_Tools.GetIntValue(Rows1[0]["ParentID"].ToString()), ref Balances, DebitFieldName, CreditFieldName);
						SumUp(MyDORVOTRO_Tools.GetIntValue(Rows2[0]["ParentID"].ToString()), ref Balances, DebitFieldName, CreditFieldName);
					}
				}
			}
		}
		/// <summary>
		/// Only ever sets the flag to true, when either side differs from its before-close copy. A
		/// row whose values never change keeps DBNull.
		/// </summary>
		private void SetBalanceChanged(DataRow DR, string DebitFieldName, string CreditFieldName)
		{
			if (MyDORVOTRO_Tools.GetDoubleValue(DR[DebitFieldName].ToString(),8) != MyDORVOTRO_Tools.GetDoubleValue(DR["Debit before close balance"].ToString(),8))
				DR["Balance changed"] = true;
			if (MyDORVOTRO_Tools.GetDoubleValue(DR[CreditFieldName].ToString(),8) != MyDORVOTRO_Tools.GetDoubleValue(DR["Credit before close balance"].ToString(),8))
				DR["Balance changed"] = true;
		}
		/// <summary>
		/// Each category row names two parent accounts, and both must be positive. Their children
		/// are offset against each other, then both chains are rolled up again.
		/// </summary>
		private void ProcessAccountCategories(ref System.Data.DataTable Balances, string DebitFieldName, string CreditFieldName, DataTable TrialBalanceCategories)
		{
			if (Balances.Rows.Count == 0)
				return;
			if (WorkingDataTableForList[3].Rows.Count == 0)
				return;
			int ParentID1, ParentID2;
			for (int i = 0; i < this.WorkingDataTableForList[3].Rows.Count; i++)
			{
				ParentID1 = MyDORVOTRO_Tools.GetIntValue(TrialBalanceCategories.Rows[i]["AccountsID1"].ToString());
				ParentID2 = MyDORVOTRO_Tools.GetIntValue(TrialBalanceCategories.Rows[i]["AccountsID2"].ToString());
				if (ParentID1 > 0 && ParentID2 > 0)
				{
					AccountForCovering(ParentID1, ParentID2, DebitFieldName, CreditFieldName);
					SumUp(ParentID1, ref Balances, DebitFieldName, CreditFieldName);
					SumUp(ParentID2, ref Balances, DebitFieldName, CreditFieldName);
				}
			}
		}
		/// <summary>
		/// Only children of ParentID1 with a positive OA_DebitorCreditorID take part in covering.
		/// </summary>
		private void AccountForCovering(int ParentID1, int ParentID2, string DebitFieldName, string CreditFieldName)
		{
			System.Data.DataRow[] MainRows = this.Balances.Select("[ParentID]='"+ ParentID1.ToString() +"'");
			int MainOA_DebitorCreditorID;
			for (int i = 0; i < MainRows.Length; i++)
			{
				MainOA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(MainRows[i]["OA_DebitorCreditorID"].ToString());
				if (MainOA_DebitorCreditorID > 0)
					FindCorrAccountsForCovering(MainRows[i], MainOA_DebitorCreditorID, ParentID2, DebitFieldName, CreditFieldName);
			}
		}
		private void FindCorrAccountsForCovering(DataRow MainRows, int MainOA_DebitorCreditorID, int ParentID2, string DebitFieldName, string CreditFieldName)
		{
			int CorrOA_DebitorCreditorID;
			// Looks for children of ParentID2 that carry the same OA_DebitorCreditorID as the main
			// child.
			System.Data.DataRow[] CorrRows = this.Balances.Select("[ParentID]='"+ ParentID2.ToString() +"' AND [OA_DebitorCreditorID]='"+ MainOA_DebitorCreditorID.ToString() +"'");
			for (int i = 0; i < CorrRows.Length; i++)
			{
				CorrOA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(CorrRows[i]["OA_DebitorCreditorID"].ToString());
				if (CorrOA_DebitorCreditorID > 0)
					MakeCovering(MainRows, CorrRows[i], DebitFieldName, CreditFieldName);
			}
		}
		/// <summary>
		/// Offsets the balances of two accounts of the same debtor or creditor. Each balance is
		/// measured in its own Type's direction, the smaller amount is taken off the larger, and
		/// only the larger account keeps the remainder. A pair with any other Type combination is
		/// left as it is.
		/// </summary>
		private void MakeCovering(DataRow MainRows, DataRow CorrRows, string DebitFieldName, string CreditFieldName)
		{
			double MainBalance=0, CorrBalance=0;
			if (MainRows["Type"].ToString() == "0" && CorrRows["Type"].ToString() == "1")
			{
				MainBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MainRows[DebitFieldName].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(MainRows[CreditFieldName].ToString(),8), 8);
				CorrBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CorrRows[CreditFieldName].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(CorrRows[DebitFieldName].ToString(),8), 8);
				// If both balances are zero, nothing is written and no change flag is updated.
				if (MainBalance == 0 && CorrBalance == 0)
					return;
				// Example: main Type 0 at debit 100, corresponding Type 1 at credit 30. The main
				// account keeps 70 as debit and the other ends at 0. With main 20 and
				// corresponding 30 instead, the corresponding account keeps credit 10.
				if (MainBalance > CorrBalance)
				{
					MainBalance -= CorrBalance;
					CorrBalance = 0;
				}
				else
				{
					CorrBalance -= MainBalance;
					MainBalance = 0;
				}
				// All four cells are cleared first, so the single remaining amount ends up on
				// exactly one side of one account.
				MainRows[DebitFieldName] = 0;
				MainRows[CreditFieldName] = 0;
				CorrRows[DebitFieldName] = 0;
				CorrRows[CreditFieldName] = 0;
				if (MainBalance > 0)
					MainRows[DebitFieldName] = MainBalance;
				else if (MainBalance < 0)
					MainRows[CreditFieldName] = MainBalance * -1;
				else if (CorrBalance > 0)
					CorrRows[CreditFieldName] = CorrBalance;
				else if (CorrBalance < 0)
					CorrRows[DebitFieldName] = CorrBalance * -1;
			}
			else if (MainRows["Type"].ToString() == "1" && CorrRows["Type"].ToString() == "0")
			{
				MainBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MainRows[CreditFieldName].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(MainRows[DebitFieldName].ToString(),8), 8);
				CorrBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CorrRows[DebitFieldName].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(CorrRows[CreditFieldName].ToString(),8), 8);
				if (MainBalance == 0 && CorrBalance == 0)
					return;
				if (MainBalance > CorrBalance)
				{
					MainBalance -= CorrBalance;
					CorrBalance = 0;
				}
				else
				{
					CorrBalance -= MainBalance;
					MainBalance = 0;
				}
				MainRows[DebitFieldName] = 0;
				MainRows[CreditFieldName] = 0;
				CorrRows[DebitFieldName] = 0;
				CorrRows[CreditFieldName] = 0;
				if (MainBalance > 0)
					MainRows[CreditFieldName] = MainBalance;
				else if (MainBalance < 0)
					MainRows[DebitFieldName] = MainBalance * -1;
				else if (CorrBalance > 0)
					CorrRows[DebitFieldName] = CorrBalance;
				else if (CorrBalance < 0)
					CorrRows[CreditFieldName] = CorrBalance * -1;
			}
			else if (MainRows["Type"].ToString() == "0" && CorrRows["Type"].ToString() == "0")
			{
				// Both are Type 0, so both are measured as debit minus credit and the remainder
				// stays a debit.
				MainBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MainRows[DebitFieldName].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(MainRows[CreditFieldName].ToString(),8), 8);
				CorrBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CorrRows[DebitFieldName].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(CorrRows[CreditFieldName].ToString(),8), 8);
				if (MainBalance == 0 && CorrBalance == 0)
					return;
				if (MainBalance > CorrBalance)
				{
					MainBalance -= CorrBalance;
					CorrBalance = 0;
				}
				else
				{
					CorrBalance -= MainBalance;
					MainBalance = 0;
				}
				MainRows[DebitFieldName] = 0;
				MainRows[CreditFieldName] = 0;
				CorrRows[DebitFieldName] = 0;
				CorrRows[CreditFieldName] = 0;
				if (MainBalance > 0)
					MainRows[DebitFieldName] = MainBalance;
				else if (MainBalance < 0)
					MainRows[CreditFieldName] = MainBalance * -1;
				else if (CorrBalance > 0)
					CorrRows[DebitFieldName] = CorrBalance;
				else if (CorrBalance < 0)
					CorrRows[CreditFieldName] = CorrBalance * -1;
			}
			else if (MainRows["Type"].ToString() == "1" && CorrRows["Type"].ToString() == "1")
			{
				// Both are Type 1, so both are measured as credit minus debit and the remainder
				// stays a credit.
				MainBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MainRows[CreditFieldName].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(MainRows[DebitFieldName].ToString(),8), 8);
				CorrBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CorrRows[CreditFieldName].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(CorrRows[DebitFieldName].ToString(),8), 8);
				if (MainBalance == 0 && CorrBalance == 0)
					return;
				if (MainBalance > CorrBalance)
				{
					MainBalance -= CorrBalance;
					CorrBalance = 0;
				}
				else
				{
					CorrBalance -= MainBalance;
					MainBalance = 0;
				}
				MainRows[DebitFieldName] = 0;
				MainRows[CreditFieldName] = 0;
				CorrRows[DebitFieldName] = 0;
				CorrRows[CreditFieldName] = 0;
				if (MainBalance > 0)
					MainRows[CreditFieldName] = MainBalance;
				else if (MainBalance < 0)
					MainRows[DebitFieldName] = MainBalance * -1;
				else if (CorrBalance > 0)
					CorrRows[CreditFieldName] = CorrBalance;
				else if (CorrBalance < 0)
					CorrRows[DebitFieldName] = CorrBalance * -1;
			}
			SetBalanceChanged(MainRows, DebitFieldName, CreditFieldName);
			SetBalanceChanged(CorrRows, DebitFieldName, CreditFieldName);
		}
		/// <summary>
		/// Compacts the left and then the right cells upward, independently, with j as the write
		/// position. It keeps Total rows, nonzero Sum and account rows, and blank-account rows
		/// unless a zero-balance Sum row has the same comment, which drops that group's subheader.
		/// It then deletes spare rows from the bottom.
		/// </summary>
		private void RemoveZeroResults(ref System.Data.DataTable ListDatatable)
		{
			DataRow[] DataRows;
			int j=0;
			if (ListDatatable.Rows.Count == 0)
				return;
			//'Left columns
			for (int i=0;i< ListDatatable.Rows.Count;i++)
			{
				bool dp=false;
				if (ListDatatable.Rows[i]["Account1"].ToString() == "")
				{
					// Single quotes in the group name are doubled so the name stays a valid
					// literal in the filter.
					DataRows = ListDatatable.Select("[Account1]='Sum' AND [Balance1]=0 AND [Comment1]='"+ ListDatatable.Rows[i]["Comment1"].ToString().Replace("'", "''") +"'");
					if (DataRows.Length==0)
						 dp=true;
				}
				else if (ListDatatable.Rows[i]["Account1"].ToString() == "Sum" && MyDORVOTRO_Tools.GetDoubleValue(ListDatatable.Rows[i]["Balance1"].ToString(),8) != 0)
					 dp = true;
				else if (ListDatatable.Rows[i]["Account1"].ToString() == "Total")
					 dp = true;
				else if (MyDORVOTRO_Tools.GetDoubleValue(ListDatatable.Rows[i]["Balance1"].ToString(),8) != 0)
					 dp = true;
				if (dp)
				{
					if (i>j)
					{
						ListDatatable.Rows[j]["Account1"] = ListDatatable.Rows[i]["Account1"];
						ListDatatable.Rows[j]["Comment1"] = ListDatatable.Rows[i]["Comment1"];
						ListDatatable.Rows[j]["Balance1"] = ListDatatable.Rows[i]["Balance1"];
					}
					j++;
				}
				// a row moved up to j-1 is cleared in its old place too
				if (i >= j)
				{
					// Example: row 0 kept, row 1 dropped, row 2 kept. Row 2 is copied into row 1,
					// and then, because i 2 is not below j 2, row 2's cells are blanked.
					ListDatatable.Rows[i]["Account1"] = "";
					ListDatatable.Rows[i]["Comment1"] = "";
					ListDatatable.Rows[i]["Balance1"] = System.DBNull.Value;
				}
			}
			//'Right columns
			j=0;
			for (int i=0;i< ListDatatable.Rows.Count;i++)
			{
				bool dp=false;
				if (ListDatatable.Rows[i]["Account2"].ToString() == "")
				{
					DataRows = ListDatatable.Select("[Account2]='Sum' AND [Balance2]=0 AND [Comment2]='" + ListDatatable.Rows[i]["Comment2"].ToString().Replace("'", "''") +"'");
					if (DataRows.Length == 0)
						 dp = true;
				}
				else if (ListDatatable.Rows[i]["Account2"].ToString() == "Sum" && MyDORVOTRO_Tools.GetDoubleValue(ListDatatable.Rows[i]["Balance2"].ToString(),8) != 0)
					 dp = true;
				else if (ListDatatable.Rows[i]["Account2"].ToString() == "Total")
					 dp = true;
				else if (MyDORVOTRO_Tools.GetDoubleValue(ListDatatable.Rows[i]["Balance2"].ToString(),8) != 0)
					 dp = true;
				if (dp)
				{
					if (i > j)
					{
						ListDatatable.Rows[j]["Account2"] = ListDatatable.Rows[i]["Account2"];
						ListDatatable.Rows[j]["Comment2"] = ListDatatable.Rows[i]["Comment2"];
						ListDatatable.Rows[j]["Balance2"] = ListDatatable.Rows[i]["Balance2"];
					}
					j++;
				}
				// a row moved up to j-1 is cleared in its old place too
				if (i >= j)
				{
					ListDatatable.Rows[i]["Account2"] = "";
					ListDatatable.Rows[i]["Comment2"] = "";
					ListDatatable.Rows[i]["Balance2"] = System.DBNull.Value;
				}
			}
			//'Delete rows 
			int loop1 = ListDatatable.Rows.Count;
			// Deletes rows from the bottom until a row holds Total on either side. These rows were
			// added and never accepted, so Delete removes them at once, and walking backward keeps
			// the remaining indexes valid.
			for (int i = loop1 - 1; i >= 0; i--)
			{
				if (ListDatatable.Rows[i]["Account1"].ToString() == "Total")
					break;			
				if (ListDatatable.Rows[i]["Account2"].ToString() == "Total")
				    return;
				ListDatatable.Rows[i].Delete();
			}
		}
		public void ListSynchronizeOneRecord(DataBase ActiveDatabase, System.Data.DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
		{
			// The key column passed on is the IDFieldName field, "ID" by default, which matches
			// the ID column that ListRefresh numbers.
			MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
		}
		/// <summary>
		/// Key column name used by ListSynchronizeOneRecord.
		/// </summary>
		public string IDFieldName="ID";
	}
}
