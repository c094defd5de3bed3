/*
 * Loads, edits and saves the permission limits of one department or one user. These are disabled
 * tasks and macros, view and table deny flags, filters and conditions, markings over a fixed set
 * of transaction types, and a database read-only mode. ListFillData builds a department-and-user
 * tree and prepares the grid tables. Get resets each grid, applies the target's own stored rows
 * and then those of its ancestor departments, marking the latter as inherited. Set methods toggle
 * grid cells, cascade along the task and macro hierarchies and refuse locked cases. Update methods
 * replace the target's stored rows with the grid state, Restore methods only delete them, and both
 * commit or roll back through the helper.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using GalmeBex;
using System.IO;
using System.Reflection;
using System.Collections.Generic;

namespace OA_BusinessObject
{   
    /// <summary>
    /// Exposed to COM by the attribute. One instance edits one target at a time, chosen through
    /// OA_DepartmentsID or OA_UsersID. Every database step picks the SQL Server Compact or the SQL
    /// Server connection by ActiveDatabase.isDBCompactEdition. The grids are only meaningful after
    /// ListFillData has built them and Get has loaded a target. The helper objects are released
    /// through IDisposable, so the instance should be disposed when the editing session ends.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
	public class Permissions : IDisposable
	{	
		#region Variables

		/// <summary>
		/// Helper behind every query, value lookup, row search and transaction call in this class.
		/// After a failed list read, its ErrorNumber, ErrorDescription and ErrorCommand are copied
		/// into the database error log.
		/// </summary>
		DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
		/// <summary>
		/// List object that ListRefresh uses to load all departments into DepartmentsDT, ordered by
		/// [Level].
		/// </summary>
		Departments MyDepartments = new Departments();
		/// <summary>
		/// List object that ListRefresh uses to load all users into UsersDT, which are then grouped
		/// under their department rows.
		/// </summary>
		Users MyUsers = new Users();
		/// <summary>
		/// Connection bundle for the session, set by ListFillData and by Get. Every other member
		/// dereferences it, so one of those two must run first. The overloads that take a
		/// transaction write it into oTrans or oCeTrans here before the shared worker runs.
		/// </summary>
		DataBase ActiveDatabase;

		DataTable DataTable_ = new DataTable();
		/// <summary>
		/// Source tables for the tree built in ListRefresh. DepartmentsDT is checked for null or
		/// zero rows before use, and UsersDT is filtered per department with Select.
		/// </summary>
		DataTable DepartmentsDT = new DataTable();
		DataTable UsersDT = new DataTable();
		DataTable ListDataTable = new DataTable();
		/// <summary>
		/// Receives the rows of the successful read of ViewName in ListRefresh. The tree itself is
		/// built from the department and user lists, not from this table.
		/// </summary>
		DataTable MenuDesableListDataTable = new DataTable();
		/// <summary>
		/// Source named in the list read that ListFillData sets up.
		/// </summary>
		public  string ViewName = "OA_MenuDesable";
		public  string TableName = "OA_MenuDesable";
		/// <summary>
		/// Key column of that read. It is also added as a column of the caller's tree table, where
		/// it is left DBNull.
		/// </summary>
		public  string IDFieldName = "OA_MenuDesableID";
		
		/// <summary>
		/// Adapters passed by reference to ReadDataFromDatabase, one for the Compact connection and
		/// one for the SQL Server connection, and kept between refreshes.
		/// </summary>
		SqlDataAdapter DBSqlDataAdapter;
		SqlCeDataAdapter DBCeSqlCeDataAdapter;
		/// <summary>
		/// One-element arrays made by ListFillData. The struct says which view to read and with
		/// what WHERE and ORDER BY, and the matching DataTable slot receives the result.
		/// ListRefresh indexes both, so it cannot run before ListFillData.
		/// </summary>
		DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
		DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Passed to the begin, commit and rollback helpers. The public Update overloads set it
        /// before calling their worker: false when the worker should begin its own transaction,
        /// true when the caller supplied one. The Restore methods use whatever value it currently
        /// holds.
        /// </summary>
        bool IsExternalDBTransaction;
		
		/// <summary>
		/// Target of the loaded and saved permissions, copied here by each Get step. The WHERE
		/// clauses for own rows use the department when OA_DepartmentsID is above zero and the user
		/// otherwise. The ancestry and same-department checks look at OA_UsersID first, so the two
		/// paths only agree when one of the IDs is zero.
		/// </summary>
		public int OA_DepartmentsID = 0;
		public int OA_UsersID = 0;
		
		/// <summary>
		/// Task grid: a copy of ActiveDatabase.TaskMenu with Enable and
		/// DisableMenuFromParentDepartmentsID added. Enable false marks a task as disabled for the
		/// target. A department ID in the second column marks it as disabled by an ancestor, which
		/// the setters refuse to change.
		/// </summary>
		public DataTable TaskListDataTable = new DataTable();
		/// <summary>
		/// Macro grid with the same two working columns and the same meaning as the task grid. It
		/// is keyed by OA_MacrosID in the hierarchy and stored in the database by Name.
		/// </summary>
		public DataTable MacroListDataTable = new DataTable();
        /// <summary>
        /// Grid of transaction types, limited by a fixed GUID filter. Unlike the task and macro
        /// grids, Enable true here means a row is stored in OA_TransactionUpdateDisable for the
        /// target, and the reset value is false.
        /// </summary>
        public DataTable AccTransUpdateDataTable = new DataTable();
		/// <summary>
		/// View grid: one row per entry in OA_Views. Each row has allow flags for Read, Insert,
		/// Update and Delete, a filter and three action conditions held as XML text, and parent
		/// columns naming the ancestor department that set a filter, a deny or a condition.
		/// </summary>
		public DataTable ViewListDataTable = new DataTable();
		/// <summary>
		/// Table grid built from DBTableNames, keeping only rows whose TABLE_TYPE contains TABLE.
		/// It has the same allow, condition and parent columns as the view grid, but no filter.
		/// </summary>
		public DataTable TableListDataTable = new DataTable();
		
		public DateTime? DateFrom;
		public DateTime? DateTo;
		public string Type;
		public string ProgPeriodSQLStart;
		public string ProgPeriodSQLEnd;
		public string Comment;
		public bool CanChangeOperationPeriod;
		public string DepartmentName;
		public int UserDepartmentsID;
		public string UserName;

		/// <summary>
		/// _DatabaseReadOnly is true when the target or one of its ancestor departments has a row
		/// in OA_DatabaseReadOnlyMode. _DatabaseReadOnlyFromParentDepartmentsID holds the
		/// department of the first inherited row and stays 0 when there is none.
		/// GetDatabaseReadOnly resets both.
		/// </summary>
		bool _DatabaseReadOnly;
		int _DatabaseReadOnlyFromParentDepartmentsID;

		#endregion
		
		#region Dispose

        /// <summary>
        /// Public end of the dispose pattern. It runs the managed cleanup and tells the runtime
        /// that no finalizer call is needed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed cleanup only, done when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
			 	// Only references are dropped here; the DataTables themselves are not disposed. A
			 	// caller still holding a grid keeps its rows, but any member of this instance that
			 	// touches a grid afterwards meets a null reference.
			 	WorkingDataTableForList = null;
				DataTable_ = null;
				DepartmentsDT = null;
				UsersDT = null;
				ListDataTable = null;
				MenuDesableListDataTable = null;
				TaskListDataTable = null;
				MacroListDataTable = null;
				ViewListDataTable = null;
				TableListDataTable = null;
				
				// The three helper objects are disposed, so no query or lookup works after this
				// point.
				MyDORVOTRO_Tools.Dispose();
				MyDepartments.Dispose();
				MyUsers.Dispose();
            }
        }

        #endregion

		#region List

        /// <summary>
        /// Stores the database, describes an unfiltered read of ViewName keyed by IDFieldName, and
        /// returns the result of ListRefresh. ListRefresh does not read or write FieldDescription.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable,ref DataTable FieldDescription)
        {
			ActiveDatabase = pActiveDataBase;
			
			// Each call makes new arrays, so a later ListFillData replaces the read set up by an
			// earlier one.
			MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
			WorkingDataTableForList = new DataTable[1];
			MySaveDataToDatabaseForList[0].TableName = ViewName;
			MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
			// WHERE and ORDER BY start empty. ListRefresh sets WHERE to 1=2 after a failure, and
			// only the next ListFillData clears it again, so calling ListRefresh alone after a
			// failure keeps reading no rows.
			MySaveDataToDatabaseForList[0].ORDERBY_String = "";
			MySaveDataToDatabaseForList[0].WHERE_String = "";

			return ListRefresh(ref ListDataTable, ref FieldDescription);
		}
	
        /// <summary>
        /// Rebuilds the permission grids and the caller's department-and-user tree. The ref
        /// parameter ListDataTable hides the field of the same name, so every use below is the
        /// caller's table. It returns false when the view read fails or no department is visible,
        /// and true once the tree is built and every grid is back at its defaults.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable,ref DataTable FieldDescription)
        {
			// Columns are added only the first time, so refreshing a table that already has them
			// keeps its layout. ID and ParentID form the tree the caller shows; the other ID
			// columns tie each row back to a department or user.
			if(ListDataTable.Columns.Count == 0) 
			{
				ListDataTable.Columns.Add("Department or user",typeof(string));
				ListDataTable.Columns.Add("ID",typeof(int));
				ListDataTable.Columns.Add("ParentID",typeof(int));
				ListDataTable.Columns.Add(IDFieldName,typeof(int));
				ListDataTable.Columns.Add("OA_DepartmentsID",typeof(int));
				ListDataTable.Columns.Add("OA_DepartmentParentID",typeof(int));
                ListDataTable.Columns.Add("OA_UsersID", typeof(int));
				ListDataTable.Columns.Add("Level",typeof(int));
			}

			// The grids are rebuilt from the database before the view is read, so they reflect the
			// current task menu, macros, views, tables and transaction types even when the read
			// below fails.
			ReadTaskPermissions();
			ReadMacroPermissions();
			ReadViewPermissions();
			ReadTablePermissions();
            ReadAccTransUpdatePermissions();
			
			// Reads ViewName into WorkingDataTableForList[0], handing over both connections, both
			// adapters and both transactions. A false result means failure, with the details left
			// in the helper's error properties.
			if(!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList
											, ActiveDatabase.DBCeConnection
											, ref DBCeSqlCeDataAdapter
											, ActiveDatabase.oCeTrans
											, ActiveDatabase.DBConnection
											, ref DBSqlDataAdapter
											, ActiveDatabase.oTrans
											, ActiveDatabase.CommandTimeout
											, ActiveDatabase.MSSQLProductVersion))
			{
				// Logs the failure with the helper's error number, description and command, plus
				// the assembly file, class and method names.
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, MethodBase.GetCurrentMethod().Name, "JaldaDor",0);
				
				// A WHERE of 1=2 matches no row, so this second read returns no data from the same
				// view. Its own outcome is not checked: whatever table sits in the slot is handed
				// to the caller, and false is returned.
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
				MySaveDataToDatabaseForList[0].ORDERBY_String = "";
				MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList
											, ActiveDatabase.DBCeConnection
											, ref DBCeSqlCeDataAdapter
											, ActiveDatabase.oCeTrans
											, ActiveDatabase.DBConnection
											, ref DBSqlDataAdapter
											, ActiveDatabase.oTrans
											, ActiveDatabase.CommandTimeout
											, ActiveDatabase.MSSQLProductVersion);
				// Any exception from this hand-over is ignored; the method returns false either
				// way.
				try
				{
					ListDataTable = WorkingDataTableForList[0];
				}
				catch
				{//No problem so do nothing
				}
				return false;
			}
			
			// Keeps the raw rows of the successful read.
			MenuDesableListDataTable = WorkingDataTableForList[0];

			// Departments arrive ordered by [Level]. The parent lookup below only searches rows
			// already added, so a department must come after its parent to be nested. A department
			// that comes first ends up at the root with ParentID 0.
			MyDepartments.ListFillData(ActiveDatabase, ref DepartmentsDT, 0, "", "[Level]", 0);
            // A null or empty department list is logged as a permission problem, not a database
            // error, and stops the refresh before any tree row is built.
            if (DepartmentsDT == null || DepartmentsDT.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Department list is empty!", "Check user permissions.", "", ErrorTypeENUM.ErrorType_Permission, "OA_BusinessObject", "Permissions", "ListRefresh", "JaldaDor",0);

                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                // The same 1=2 read as above, giving the caller a table with no rows.
                if(MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection
											, ref DBCeSqlCeDataAdapter
											, ActiveDatabase.oCeTrans
											, ActiveDatabase.DBConnection
											, ref DBSqlDataAdapter
											, ActiveDatabase.oTrans
											, ActiveDatabase.CommandTimeout
                                            , ActiveDatabase.MSSQLProductVersion))
				{
					// The hand-over happens only when that read succeeds; otherwise the caller's
					// table keeps whatever it held. False is returned in both cases.
					ListDataTable = WorkingDataTableForList[0];
				}
				return false;
			}

			// Loads every user with no filter; they are matched to departments by OA_DepartmentsID
			// below.
			MyUsers.ListFillData(ActiveDatabase, ref UsersDT, 0, "", "" ,0);
			
			// i is the running tree ID shared by department and user rows. Example: root
			// department A (OA_DepartmentsID 5) has users U1 and U2, and department B (7, ParentID
			// 5) has none. The tree is A=1, U1=2 and U2=3 (both ParentID 1), then B=4 with
			// ParentID 1, found by looking up OA_DepartmentsID 5.
			int i= 0;
			// Clear removes the old rows but keeps the columns, so IDs restart at 1 on every
			// refresh.
			ListDataTable.Clear();
			for(int j = 0; j < DepartmentsDT.Rows.Count ; j++)
			{
				i++;
				// Adds a row with every column at its default, then fills it through the last
				// index. Cells not set below, such as Level and the IDFieldName column, stay
				// DBNull.
				ListDataTable.Rows.Add(new object[] {});

				ListDataTable.Rows[ListDataTable.Rows.Count-1]["ID"] = i ;
                ListDataTable.Rows[ListDataTable.Rows.Count - 1]["Department or user"] = DepartmentsDT.Rows[j]["Name"];
                ListDataTable.Rows[ListDataTable.Rows.Count - 1]["OA_DepartmentsID"] = DepartmentsDT.Rows[j]["OA_DepartmentsID"];
                // Department rows carry OA_UsersID 0 and user rows carry OA_DepartmentsID 0, which
                // is how callers can tell the two kinds of row apart.
                ListDataTable.Rows[ListDataTable.Rows.Count - 1]["OA_UsersID"] = 0;
				
				int tmpParentID = 0;
				// Only departments with a positive ParentID are nested. FindInDataTable returns
				// the row index of the parent's row, or -1 when that row is not in the tree yet,
				// in which case the department goes to the root.
				if(MyDORVOTRO_Tools.GetIntValue(DepartmentsDT.Rows[j]["ParentID"].ToString())>0) 
				{
					// The lookup runs on the caller's table, whose OA_DepartmentsID cells were
					// filled for the department rows added before this one. User rows hold 0 there
					// and never match.
					tmpParentID = MyDORVOTRO_Tools.FindInDataTable(ListDataTable, "OA_DepartmentsID", DepartmentsDT.Rows[j]["ParentID"].ToString(), 0);
					if(tmpParentID==-1)
					{
						tmpParentID = 0;
					}
					else
					{
						// Turns the found row index into that row's tree ID, which is what
						// ParentID must hold.
						tmpParentID = MyDORVOTRO_Tools.GetIntValue(ListDataTable.Rows[tmpParentID]["ID"].ToString());
					}
				}
				// ParentID holds the tree ID of the parent row, while OA_DepartmentParentID keeps
				// the database ParentID exactly as read.
				ListDataTable.Rows[ListDataTable.Rows.Count - 1]["ParentID"] = tmpParentID;
				ListDataTable.Rows[ListDataTable.Rows.Count - 1]["OA_DepartmentParentID"] = DepartmentsDT.Rows[j]["ParentID"];
				// Remembers this department's tree ID, because i keeps growing with each user
				// added under it.
				int tmpDepartmentID = i;
				// Selects this department's users sorted by UserName. The filter compares
				// OA_DepartmentsID with the ID written as a quoted string.
				DataRow[] Rows = UsersDT.Select("OA_DepartmentsID='" + DepartmentsDT.Rows[j]["OA_DepartmentsID"] +"'","UserName");
				for(int ii=0; ii < Rows.Length; ii++)
				{
					i++;
					ListDataTable.Rows.Add(new object[] {});

					ListDataTable.Rows[ListDataTable.Rows.Count-1]["ID"] = i ;
					ListDataTable.Rows[ListDataTable.Rows.Count-1]["Department or user"] = Rows[ii]["UserName"];
					ListDataTable.Rows[ListDataTable.Rows.Count-1]["OA_DepartmentsID"] = 0;
                    ListDataTable.Rows[ListDataTable.Rows.Count - 1]["OA_UsersID"] = Rows[ii]["OA_UsersID"];
					// A user row always hangs directly under its department row;
					// OA_DepartmentParentID stays DBNull for users.
					ListDataTable.Rows[ListDataTable.Rows.Count-1]["ParentID"] = tmpDepartmentID ;
				}
			}

			// Marks the rebuilt rows as unchanged, so the caller starts from a clean row state.
			ListDataTable.AcceptChanges();
			
			// Puts every grid back to its defaults: tasks and macros enabled, views and tables
			// fully allowed with no conditions or parent marks, and transaction types unmarked.
			// Get repeats these resets for a chosen target before applying the stored rows.
			SetCheckBoxesForMenuPermissions();
			SetCheckBoxesForMacroPermissions();
			SetCheckBoxesForViewPermissions();
			SetCheckBoxesForTablePermissions();
            SetCheckBoxesForAccTransUpdatePermissions();

			return true;
		}

		/// <summary>
		/// Builds the task grid from the session's task menu and adds the two working columns if
		/// they are missing. Their values are set later by SetCheckBoxesForMenuPermissions and
		/// GetTasks.
		/// </summary>
		void ReadTaskPermissions()
		{
			// Copy makes an independent table with the same schema and rows, so toggling Enable in
			// the grid leaves ActiveDatabase.TaskMenu unchanged.
			TaskListDataTable = ActiveDatabase.TaskMenu.Copy();

			int ColIndex = MyDORVOTRO_Tools.GetColumnIndexInDatatable(TaskListDataTable,"Enable");
			if(ColIndex == -1)
			{
				TaskListDataTable.Columns.Add("Enable",typeof(bool));
			}
			ColIndex = MyDORVOTRO_Tools.GetColumnIndexInDatatable(TaskListDataTable,"DisableMenuFromParentDepartmentsID");
			if(ColIndex == -1)
			{
				TaskListDataTable.Columns.Add("DisableMenuFromParentDepartmentsID",typeof(string));
			}
		}
		
		/// <summary>
		/// Fills the macro grid ordered by [Level] and [SequenceNumber], and adds the same two
		/// working columns as the task grid when they are missing.
		/// </summary>
		void ReadMacroPermissions()
		{
			Macros MyMacros = new Macros();
			MyMacros.ListFillData(ActiveDatabase, ref MacroListDataTable, 0, "", "[Level],[SequenceNumber]", 0);
			int ColIndex = MyDORVOTRO_Tools.GetColumnIndexInDatatable(MacroListDataTable,"Enable");
			if(ColIndex == -1)
			{
				MacroListDataTable.Columns.Add("Enable",typeof(bool));
			}
			ColIndex = MyDORVOTRO_Tools.GetColumnIndexInDatatable(MacroListDataTable,"DisableMenuFromParentDepartmentsID");
			if(ColIndex == -1)
			{
				MacroListDataTable.Columns.Add("DisableMenuFromParentDepartmentsID",typeof(string));
			}
		}

        /// <summary>
        /// Fills the transaction type grid and adds the two working columns. GetAccTransUpdate and
        /// DBUpdateAccTransUpdatePermission match grid rows to stored data by GUID.
        /// </summary>
        void ReadAccTransUpdatePermissions()
        {
            TransactionTypes MyAccountTransType = new TransactionTypes();

            // The fixed GUID list, passed as the WHERE text and ordered by [Name], decides which
            // transaction types can be marked at all. Adding or removing a type means changing
            // this list.
            MyAccountTransType.ListFillData(ActiveDatabase, ref AccTransUpdateDataTable, 0
                , "GUID IN ('1C4345B5-D0C3-448C-BF64-CA76E5E124EE','229D16CA-96C9-4AB2-8BE9-C61FA8B724E6','FB8EB091-B40A-459E-986B-336C4EEC0E48','E37A63A5-4A78-4A8A-870F-1D59AC9DC0AD','51FB3A8D-1B84-4668-B7F9-1F69D269E9B6','0E534767-98E6-452E-A872-406F2114FE0A','FD27857F-2AA4-45E6-9C51-C6DF6284D0B9','DBE6D069-453E-4DB5-A010-D528DD66227D','D8EBEA85-FF7A-4459-8293-6F280D17A818','BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8','D535E216-9A2E-4049-AF77-70B03859F948','B5D522B1-79EE-432C-BAB3-FA42A677128E')"
                , "[Name]"
                , 0);
            
            // Enable field

            int ColIndex = MyDORVOTRO_Tools.GetColumnIndexInDatatable(AccTransUpdateDataTable, "Enable");
            if (ColIndex == -1)
            {
                AccTransUpdateDataTable.Columns.Add("Enable", typeof(bool));
            }

            // DisableParent field
            ColIndex = MyDORVOTRO_Tools.GetColumnIndexInDatatable(AccTransUpdateDataTable, "DisableMenuFromParentDepartmentsID");

            if (ColIndex == -1)
            {
                AccTransUpdateDataTable.Columns.Add("DisableMenuFromParentDepartmentsID", typeof(string));
            }
        }
        
        /// <summary>
        /// Reads the description, view name, DLL and table name of every row in OA_Views, then adds
        /// the working columns. GetViewFilters matches stored permissions to these rows by
        /// ViewName.
        /// </summary>
        void ReadViewPermissions()
		{
			// The query, both connections and both transactions go to the helper in one call. The
			// Get steps, by contrast, pick the connection themselves.
			MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Description],[ViewName],[DLL],[TableName] FROM [OA_Views]", ViewListDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
			
			// These five checks do the same as AddFieldToDatatable: each column is added only when
			// missing, so a second refresh of the same table does not fail on a duplicate name.
			if(MyDORVOTRO_Tools.GetColumnIndexInDatatable(ViewListDataTable,"View name") == -1)
			{
				ViewListDataTable.Columns.Add("View name",typeof(string));
			}
			if(MyDORVOTRO_Tools.GetColumnIndexInDatatable(ViewListDataTable,"XML_WHERE") == -1)
			{
				ViewListDataTable.Columns.Add("XML_WHERE",typeof(string));
			}
			if(MyDORVOTRO_Tools.GetColumnIndexInDatatable(ViewListDataTable,"Filter exists") == -1)
			{
				ViewListDataTable.Columns.Add("Filter exists",typeof(bool));
			}
			if(MyDORVOTRO_Tools.GetColumnIndexInDatatable(ViewListDataTable,"Parent department filter exists") == -1)
			{
				ViewListDataTable.Columns.Add("Parent department filter exists",typeof(bool));
			}
			if(MyDORVOTRO_Tools.GetColumnIndexInDatatable(ViewListDataTable,"ParentOA_DepartmentsID") == -1)
			{
				ViewListDataTable.Columns.Add("ParentOA_DepartmentsID",typeof(int));
			}
			// SetCheckBoxesForViewPermissions starts the allow flags at true and the condition
			// flags at false. The int parent columns take the ID of the ancestor department whose
			// stored row denies an action or sets a condition.
			AddFieldToDatatable(ViewListDataTable,"Read",typeof(bool));
			AddFieldToDatatable(ViewListDataTable,"Insert",typeof(bool));
			AddFieldToDatatable(ViewListDataTable,"Update",typeof(bool));
			AddFieldToDatatable(ViewListDataTable,"Delete",typeof(bool));
			AddFieldToDatatable(ViewListDataTable,"Insert condition",typeof(bool));
			AddFieldToDatatable(ViewListDataTable,"Update condition",typeof(bool));
			AddFieldToDatatable(ViewListDataTable,"Delete condition",typeof(bool));
			AddFieldToDatatable(ViewListDataTable,"Insert condition XML_WHERE",typeof(string));
			AddFieldToDatatable(ViewListDataTable,"Update condition XML_WHERE",typeof(string));
			AddFieldToDatatable(ViewListDataTable,"Delete condition XML_WHERE",typeof(string));
			AddFieldToDatatable(ViewListDataTable,"Parent read exists departmentsID",typeof(int));
			AddFieldToDatatable(ViewListDataTable,"Parent insert exists departmentsID",typeof(int));
			AddFieldToDatatable(ViewListDataTable,"Parent update exists departmentsID",typeof(int));
			AddFieldToDatatable(ViewListDataTable,"Parent delete exists departmentsID",typeof(int));
			AddFieldToDatatable(ViewListDataTable,"Parent insert condition departmentsID",typeof(int));
			AddFieldToDatatable(ViewListDataTable,"Parent update condition departmentsID",typeof(int));
			AddFieldToDatatable(ViewListDataTable,"Parent delete condition departmentsID",typeof(int));
			AddFieldToDatatable(ViewListDataTable,"Parent insert condition exists",typeof(bool));
			AddFieldToDatatable(ViewListDataTable,"Parent update condition exists",typeof(bool));
			AddFieldToDatatable(ViewListDataTable,"Parent delete condition exists",typeof(bool));
		}
		
		/// <summary>
		/// Takes the table list from DBTableNames, whose rows must carry the TABLE_NAME and
		/// TABLE_TYPE columns read later. The working columns are then added, and the reset call
		/// removes every row whose type does not contain TABLE.
		/// </summary>
		void ReadTablePermissions()
		{
            TableListDataTable = MyDORVOTRO_Tools.DBTableNames(ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
			
			AddFieldToDatatable(TableListDataTable,"Table name",typeof(string));
			AddFieldToDatatable(TableListDataTable,"Read",typeof(bool));
			AddFieldToDatatable(TableListDataTable,"Insert",typeof(bool));
			AddFieldToDatatable(TableListDataTable,"Update",typeof(bool));
			AddFieldToDatatable(TableListDataTable,"Delete",typeof(bool));
			AddFieldToDatatable(TableListDataTable,"Insert condition",typeof(bool));
			AddFieldToDatatable(TableListDataTable,"Update condition",typeof(bool));
			AddFieldToDatatable(TableListDataTable,"Delete condition",typeof(bool));
			AddFieldToDatatable(TableListDataTable,"Insert condition XML_WHERE",typeof(string));
			AddFieldToDatatable(TableListDataTable,"Update condition XML_WHERE",typeof(string));
			AddFieldToDatatable(TableListDataTable,"Delete condition XML_WHERE",typeof(string));
			AddFieldToDatatable(TableListDataTable,"Parent read exists departmentsID",typeof(int));
			AddFieldToDatatable(TableListDataTable,"Parent insert exists departmentsID",typeof(int));
			AddFieldToDatatable(TableListDataTable,"Parent update exists departmentsID",typeof(int));
			AddFieldToDatatable(TableListDataTable,"Parent delete exists departmentsID",typeof(int));
			AddFieldToDatatable(TableListDataTable,"Parent insert condition departmentsID",typeof(int));
			AddFieldToDatatable(TableListDataTable,"Parent update condition departmentsID",typeof(int));
			AddFieldToDatatable(TableListDataTable,"Parent delete condition departmentsID",typeof(int));
			AddFieldToDatatable(TableListDataTable,"Parent insert condition exists",typeof(bool));
			AddFieldToDatatable(TableListDataTable,"Parent update condition exists",typeof(bool));
			AddFieldToDatatable(TableListDataTable,"Parent delete condition exists",typeof(bool));
			
			// Because of this call the grid holds only tables from the start. The later call in
			// ListRefresh finds nothing more to remove and only resets values.
			SetCheckBoxesForTablePermissions();
		}

		/// <summary>
		/// Adds a column only when the table has none of that name. DataColumnCollection.Add would
		/// throw on a duplicate, so repeated refreshes keep the existing column and its type.
		/// </summary>
		void AddFieldToDatatable(DataTable WorkDataTable, string FieldName, Type FieldType)
		{
			int ColIndex = MyDORVOTRO_Tools.GetColumnIndexInDatatable(WorkDataTable,FieldName);
			if(ColIndex == -1)
			{
				WorkDataTable.Columns.Add(FieldName,FieldType);
			}
		}

		#endregion

		#region CheckParentDepartmentDisable

		/// <summary>
		/// Blocks a change to a task row that an ancestor department disabled. If
		/// DisableMenuFromParentDepartmentsID parses to a positive number, for example 12, the name
		/// of department 12 is looked up. Information message 51077, naming the task and the
		/// department, is logged and false is returned.
		/// </summary>
		public bool CheckTaskDisablesForParentDepartment(int RowIndex)
		{
			if(MyDORVOTRO_Tools.GetIntValue(TaskListDataTable.Rows[RowIndex]["DisableMenuFromParentDepartmentsID"].ToString())>0)
			{
				string myDepartmentName = "";
				// The name is fetched only for the message; whether the row is blocked depends
				// only on the stored ID.
				myDepartmentName = MyDORVOTRO_Tools.GetValue("Name", "OA_Departments", "OA_DepartmentsID=" + TaskListDataTable.Rows[RowIndex]["DisableMenuFromParentDepartmentsID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(51077, "", "[" + TaskListDataTable.Rows[RowIndex]["MenuText_Translated"].ToString() + "]"+
				"\n<T>First mark this records (or its parent) for mentioned department!</T>"+
				"\n<T>Department</T> [" + myDepartmentName + "]", "", ErrorTypeENUM.ErrorType_Information, "OA_BusinessObject", "Permissions", "CheckTaskDisablesForParentDepartment", "MelroRo",0);
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Same rule for a macro row, with the same message number but without the macro's text.
		/// The macro ancestry and progeny checks also use it.
		/// </summary>
		public bool CheckMacrosDisablesForParentDepartment(int RowIndex)
		{
			if(MyDORVOTRO_Tools.GetIntValue(MacroListDataTable.Rows[RowIndex]["DisableMenuFromParentDepartmentsID"].ToString())>0)
			{
				string myDepartmentName = "";
				myDepartmentName = MyDORVOTRO_Tools.GetValue("Name", "OA_Departments", "OA_DepartmentsID=" + MacroListDataTable.Rows[RowIndex]["DisableMenuFromParentDepartmentsID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(51077, "", "<T>First mark this records (or its parent) for mentioned department!</T>"+
				"\n<T>Department</T> [" + myDepartmentName + "]", "", ErrorTypeENUM.ErrorType_Information, "OA_BusinessObject", "Permissions", "CheckMacrosDisablesForParentDepartment", "MelroRo",0);
				return false;
			}
			return true;
		}
		
		#endregion

		#region Set special permission

		/// <summary>
		/// Toggles one task for the target and keeps the hierarchy consistent: disabling also
		/// disables every descendant, and enabling also enables every descendant and every ancestor
		/// so the task can be reached. Only the grid changes; UpdateTaskPermission writes it.
		/// RowIndex must be a valid row of TaskListDataTable.
		/// </summary>
		public bool SetTaskPemission(int RowIndex)
		{
			// The checks run in this order, and each one that fails logs its own message:
			// administrator target, caller's own department, this row, any ancestor and any
			// descendant disabled by an ancestor department. One blocked relative blocks the whole
			// toggle.
			if(IsUserAdministrator()) return false;
			if(!CheckSameDeparmtment()) return false;
			
			if(!CheckTaskDisablesForParentDepartment(RowIndex)) return false;
			
			if(!CheckTaskAncestry(TaskListDataTable.Rows[RowIndex]["ParentID"].ToString())) return false;
			// Descendants are checked as well, because enabling or disabling this row changes them
			// too.
			if(!CheckProgenyDisables(TaskListDataTable.Rows[RowIndex]["OA_TaskMenuID"].ToString())) return false;

			// Example with Root(1) > Child(2) > Leaf(3), all enabled. Toggling Child disables
			// Child and Leaf and leaves Root enabled. Toggling Child again enables Child and Leaf
			// and sets Root enabled as well.
			if(MyDORVOTRO_Tools.GetBooleanValue(TaskListDataTable.Rows[RowIndex]["Enable"].ToString())) 
			{
				// Disable task
				// Also disable all it's children
				TaskListDataTable.Rows[RowIndex]["Enable"] = false;
				// The cascade follows ParentID links down from this row's OA_TaskMenuID.
				SetProgenyDisables(TaskListDataTable.Rows[RowIndex]["OA_TaskMenuID"].ToString(),false);
			}
			else
			{
				// Enable
				// Also need to enable parents so that we could see task
				//Enable all child tasks
				TaskListDataTable.Rows[RowIndex]["Enable"] = true;
				// Enabling cascades down first and then up through SetAncestryDisables from this
				// row's ParentID.
				SetProgenyDisables(TaskListDataTable.Rows[RowIndex]["OA_TaskMenuID"].ToString(),true);
				//Enable ancestry
				SetAncestryDisables(TaskListDataTable.Rows[RowIndex]["ParentID"].ToString(),true);
			}
			// Accepts the edits so the rows are back to unchanged; nothing is written to the
			// database here.
			TaskListDataTable.AcceptChanges();
			return true;
		}
		
		/// <summary>
		/// Walks up from ParentIDValue. Every row whose OA_TaskMenuID equals it must pass the
		/// parent-department check, and the walk continues with that row's own ParentID. A ParentID
		/// that matches no row ends the walk with true.
		/// </summary>
		bool CheckTaskAncestry(string ParentIDValue)
		{//Parents must not be already marked for department
			int RowCount = TaskListDataTable.Rows.Count;
			// RowCount is read once, which holds because these walks never add or remove rows. IDs
			// are compared as strings, and every level scans the whole grid.
			for(int i = 0; i < RowCount ; i++)
			{
				if(TaskListDataTable.Rows[i]["OA_TaskMenuID"].ToString() == ParentIDValue)
				{
					if(!CheckTaskDisablesForParentDepartment(i)) return false;
					if(!CheckTaskAncestry(TaskListDataTable.Rows[i]["ParentID"].ToString())) return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Walks down: every row whose ParentID equals IDValue must pass the parent-department
		/// check, and its children are checked depth-first. The first failure stops the walk and
		/// returns false.
		/// </summary>
		bool CheckProgenyDisables(string IDValue)
		{
			int RowCount = TaskListDataTable.Rows.Count;
			for(int i = 0; i < RowCount ; i++)
			{
				if(TaskListDataTable.Rows[i]["ParentID"].ToString() == IDValue)
				{
					if(!CheckTaskDisablesForParentDepartment(i)) return false;
					if(!CheckProgenyDisables(TaskListDataTable.Rows[i]["OA_TaskMenuID"].ToString())) return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Sets Enable to SetValue on every descendant of IDValue, depth-first. The ParentID links
		/// must form a tree; a cycle would recurse without end.
		/// </summary>
		void SetProgenyDisables(string IDValue,bool SetValue)
		{
			int RowCount = TaskListDataTable.Rows.Count;
			for(int i = 0; i < RowCount ; i++)
			{
				if(TaskListDataTable.Rows[i]["ParentID"].ToString() == IDValue)
				{
					TaskListDataTable.Rows[i]["Enable"] = SetValue;
					SetProgenyDisables(TaskListDataTable.Rows[i]["OA_TaskMenuID"].ToString(), SetValue);
				}
			}
		}

		/// <summary>
		/// Sets Enable to SetValue on the row whose OA_TaskMenuID equals ParentIDValue and on each
		/// ancestor above it, stopping where no row matches.
		/// </summary>
		void SetAncestryDisables(string ParentIDValue,bool SetValue)
		{
			int RowCount = TaskListDataTable.Rows.Count;
			for(int i = 0; i < RowCount ; i++)
			{
				if(TaskListDataTable.Rows[i]["OA_TaskMenuID"].ToString() == ParentIDValue)
				{
					TaskListDataTable.Rows[i]["Enable"] = SetValue;
					SetAncestryDisables(TaskListDataTable.Rows[i]["ParentID"].ToString(), SetValue);
				}
			}
		}

		/// <summary>
		/// Default for tasks: every task enabled and none inherited. GetTasks then disables the
		/// target's own entries and the inherited ones.
		/// </summary>
		void SetCheckBoxesForMenuPermissions()
		{
			for(int i = 0; i < TaskListDataTable.Rows.Count ; i++)
			{
				TaskListDataTable.Rows[i]["Enable"] = true;
				TaskListDataTable.Rows[i]["DisableMenuFromParentDepartmentsID"] = DBNull.Value;
			}
			TaskListDataTable.AcceptChanges();
		}

        /// <summary>
        /// Default for transaction types: none marked and none inherited. This is the reverse of
        /// tasks, because here a stored row means a marked type.
        /// </summary>
        void SetCheckBoxesForAccTransUpdatePermissions()
        {
            for (int i = 0; i < AccTransUpdateDataTable.Rows.Count; i++)
            {
                AccTransUpdateDataTable.Rows[i]["Enable"] = false;
                AccTransUpdateDataTable.Rows[i]["DisableMenuFromParentDepartmentsID"] = DBNull.Value;
            }
            AccTransUpdateDataTable.AcceptChanges();
        }
        
        /// <summary>
        /// Default for macros, the same as for tasks.
        /// </summary>
        void SetCheckBoxesForMacroPermissions()
		{
			for(int i = 0; i < MacroListDataTable.Rows.Count ; i++)
			{
				MacroListDataTable.Rows[i]["Enable"] = true;
				MacroListDataTable.Rows[i]["DisableMenuFromParentDepartmentsID"] = DBNull.Value;
			}
			MacroListDataTable.AcceptChanges();
		}
		
		/// <summary>
		/// Default for views: no filter, every action allowed, no action conditions and no
		/// parent-department marks. GetViewFilters applies the stored rows afterwards.
		/// </summary>
		void SetCheckBoxesForViewPermissions()
		{
			for(int i = 0; i < ViewListDataTable.Rows.Count ; i++)
			{
				ViewListDataTable.Rows[i]["Filter exists"] = false;
				ViewListDataTable.Rows[i]["Parent department filter exists"] = false;
				ViewListDataTable.Rows[i]["ParentOA_DepartmentsID"] = DBNull.Value;
				ViewListDataTable.Rows[i]["XML_WHERE"] = DBNull.Value;
				
				ViewListDataTable.Rows[i]["Read"] = true;
				ViewListDataTable.Rows[i]["Insert"] = true;
				ViewListDataTable.Rows[i]["Update"] = true;
				ViewListDataTable.Rows[i]["Delete"] = true;
				
				ViewListDataTable.Rows[i]["Insert condition"] = false;
				ViewListDataTable.Rows[i]["Update condition"] = false;
				ViewListDataTable.Rows[i]["Delete condition"] = false;
				
				ViewListDataTable.Rows[i]["Insert condition XML_WHERE"] = DBNull.Value;
				ViewListDataTable.Rows[i]["Update condition XML_WHERE"] = DBNull.Value;
				ViewListDataTable.Rows[i]["Delete condition XML_WHERE"] = DBNull.Value;

				ViewListDataTable.Rows[i]["Parent read exists departmentsID"] = DBNull.Value;
				ViewListDataTable.Rows[i]["Parent insert exists departmentsID"] = DBNull.Value;
				ViewListDataTable.Rows[i]["Parent update exists departmentsID"] = DBNull.Value;
				ViewListDataTable.Rows[i]["Parent delete exists departmentsID"] = DBNull.Value;

				ViewListDataTable.Rows[i]["Parent insert condition departmentsID"] = DBNull.Value;
				ViewListDataTable.Rows[i]["Parent update condition departmentsID"] = DBNull.Value;
				ViewListDataTable.Rows[i]["Parent delete condition departmentsID"] = DBNull.Value;

				ViewListDataTable.Rows[i]["Parent insert condition exists"] = false;
				ViewListDataTable.Rows[i]["Parent update condition exists"] = false;
				ViewListDataTable.Rows[i]["Parent delete condition exists"] = false;
			}
			ViewListDataTable.AcceptChanges();
		}
		
		/// <summary>
		/// Tells the caller whether the read-only mode may be changed for the target. It returns
		/// false for an administrator target, for the caller's own department, and when an ancestor
		/// department set the mode; in that last case message 51253 names the department.
		/// </summary>
		public bool CheckDatabaseReadOnlyModeForParentDepartment()
		{
			if(IsUserAdministrator()) return false;
			if(!CheckSameDeparmtment()) return false;
				
			// The ID was left by GetDatabaseReadOnly during the last Get, so Get must run before
			// this check. It is 0 when no ancestor sets the mode.
			if(_DatabaseReadOnlyFromParentDepartmentsID>0)
			{
				string myDepartmentName = "";
				myDepartmentName = MyDORVOTRO_Tools.GetValue("Name", "OA_Departments", "OA_DepartmentsID=" + _DatabaseReadOnlyFromParentDepartmentsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(51253, "", "<T>First unmark this records for mentioned department!</T>"+
				"\n<T>Department</T> [" + myDepartmentName + "]", "", ErrorTypeENUM.ErrorType_Information, "OA_BusinessObject", "Permissions", "CheckAccTransUpdateForParentDepartment", "MelroRo",0);
				return false;
			}
			return true;
		}

        /// <summary>
        /// Flips Enable of one transaction type after the administrator, same-department and
        /// inherited checks; there is no hierarchy to cascade. The change stays in the grid until
        /// UpdateAccTransUpdatePermission stores it.
        /// </summary>
        public bool SetAccTransUpdatePemission(int RowIndex)
        {
            if (IsUserAdministrator()) return false;
            if (!CheckSameDeparmtment()) return false;

            if (!CheckAccTransUpdateForParentDepartment(RowIndex)) return false;

            if (MyDORVOTRO_Tools.GetBooleanValue(AccTransUpdateDataTable.Rows[RowIndex]["Enable"].ToString()))
            {
                // Disable 
                AccTransUpdateDataTable.Rows[RowIndex]["Enable"] = false;
            }
            else
            {
                // Enable 
                AccTransUpdateDataTable.Rows[RowIndex]["Enable"] = true;
            }
            AccTransUpdateDataTable.AcceptChanges();
            return true;
        }
        
        /// <summary>
        /// Blocks a change to a transaction type row that an ancestor department marked, logging
        /// message 51253 with that department's name.
        /// </summary>
        public bool CheckAccTransUpdateForParentDepartment(int RowIndex)
		{
			if(MyDORVOTRO_Tools.GetIntValue(AccTransUpdateDataTable.Rows[RowIndex]["DisableMenuFromParentDepartmentsID"].ToString())>0)
			{
				string myDepartmentName = "";
				myDepartmentName = MyDORVOTRO_Tools.GetValue("Name", "OA_Departments", "OA_DepartmentsID=" + AccTransUpdateDataTable.Rows[RowIndex]["DisableMenuFromParentDepartmentsID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(51253, "", "<T>First unmark this records for mentioned department!</T>"+
				"\n<T>Department</T> [" + myDepartmentName + "]", "", ErrorTypeENUM.ErrorType_Information, "OA_BusinessObject", "Permissions", "CheckAccTransUpdateForParentDepartment", "MelroRo",0);
				return false;
			}
			return true;
		}
		
		bool CheckAccTransUpdateAncestry(string ParentIDValue)
		{//Parents must not be already marked for department
			int RowCount = AccTransUpdateDataTable.Rows.Count;
			for(int i = 0; i < RowCount ; i++)
			{
                if (AccTransUpdateDataTable.Rows[i]["OA_TransactionTypesID"].ToString() == ParentIDValue)
				{
					if(!CheckMacrosDisablesForParentDepartment(i)) return false;
					if(!CheckMacroAncestry(AccTransUpdateDataTable.Rows[i]["ParentID"].ToString())) return false;
				}
			}
			return true;
		}
		
		bool CheckAccTransUpdateProgenyDisables(string IDValue)
		{
			int RowCount = AccTransUpdateDataTable.Rows.Count;
			for(int i = 0; i < RowCount ; i++)
			{
				if(AccTransUpdateDataTable.Rows[i]["ParentID"].ToString() == IDValue)
				{
					if(!CheckMacrosDisablesForParentDepartment(i)) return false;
                    if (!CheckMacroProgenyDisables(AccTransUpdateDataTable.Rows[i]["OA_TransactionTypesID"].ToString())) return false;
				}
			}
			return true;
		}

		void SetAccTransUpdateProgenyDisables(string IDValue,bool SetValue)
		{
			int RowCount = AccTransUpdateDataTable.Rows.Count;
			for(int i = 0; i < RowCount ; i++)
			{
				if(AccTransUpdateDataTable.Rows[i]["ParentID"].ToString() == IDValue)
				{
					AccTransUpdateDataTable.Rows[i]["Enable"] = SetValue;
                    SetMacroProgenyDisables(AccTransUpdateDataTable.Rows[i]["OA_TransactionTypesID"].ToString(), SetValue);
				}
			}
		}

		/// <summary>
		/// Macro version of SetTaskPemission, with the same checks and cascades, keyed by
		/// OA_MacrosID. UpdateMacroPermission stores the result.
		/// </summary>
		public bool SetMacrosPemission(int RowIndex)
		{
			if(IsUserAdministrator()) return false;
			if(!CheckSameDeparmtment()) return false;
				
			if(!CheckMacrosDisablesForParentDepartment(RowIndex)) return false;
			
			if(!CheckMacroAncestry(MacroListDataTable.Rows[RowIndex]["ParentID"].ToString())) return false;
			if(!CheckMacroProgenyDisables(MacroListDataTable.Rows[RowIndex]["OA_MacrosID"].ToString())) return false;

			if(MyDORVOTRO_Tools.GetBooleanValue(MacroListDataTable.Rows[RowIndex]["Enable"].ToString())) 
			{
				// Disable 
				// Also disable all it's children
				MacroListDataTable.Rows[RowIndex]["Enable"] = false;
				SetMacroProgenyDisables(MacroListDataTable.Rows[RowIndex]["OA_MacrosID"].ToString(),false);
			}
			else
			{
				// Enable
				// Also need to enable parents so that we could see task
				//Enable all child tasks
				MacroListDataTable.Rows[RowIndex]["Enable"] = true;
				SetMacroProgenyDisables(MacroListDataTable.Rows[RowIndex]["OA_MacrosID"].ToString(),true);
				//Enable ancestry
				SetMacroAncestryDisables(MacroListDataTable.Rows[RowIndex]["ParentID"].ToString(),true);
			}
			MacroListDataTable.AcceptChanges();
			return true;
		}
		
		/// <summary>
		/// Macro version of CheckTaskAncestry, walking up by OA_MacrosID.
		/// </summary>
		bool CheckMacroAncestry(string ParentIDValue)
		{//Parents must not be already marked for department
			int RowCount = MacroListDataTable.Rows.Count;
			for(int i = 0; i < RowCount ; i++)
			{
				if(MacroListDataTable.Rows[i]["OA_MacrosID"].ToString() == ParentIDValue)
				{
					if(!CheckMacrosDisablesForParentDepartment(i)) return false;
					if(!CheckMacroAncestry(MacroListDataTable.Rows[i]["ParentID"].ToString())) return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Macro version of CheckProgenyDisables, walking down by ParentID.
		/// </summary>
		bool CheckMacroProgenyDisables(string IDValue)
		{
			int RowCount = MacroListDataTable.Rows.Count;
			for(int i = 0; i < RowCount ; i++)
			{
				if(MacroListDataTable.Rows[i]["ParentID"].ToString() == IDValue)
				{
					if(!CheckMacrosDisablesForParentDepartment(i)) return false;
					if(!CheckMacroProgenyDisables(MacroListDataTable.Rows[i]["OA_MacrosID"].ToString())) return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Macro version of SetProgenyDisables.
		/// </summary>
		void SetMacroProgenyDisables(string IDValue,bool SetValue)
		{
			int RowCount = MacroListDataTable.Rows.Count;
			for(int i = 0; i < RowCount ; i++)
			{
				if(MacroListDataTable.Rows[i]["ParentID"].ToString() == IDValue)
				{
					MacroListDataTable.Rows[i]["Enable"] = SetValue;
					SetMacroProgenyDisables(MacroListDataTable.Rows[i]["OA_MacrosID"].ToString(), SetValue);
				}
			}
		}

		/// <summary>
		/// Macro version of SetAncestryDisables.
		/// </summary>
		void SetMacroAncestryDisables(string ParentIDValue,bool SetValue)
		{
			int RowCount = MacroListDataTable.Rows.Count;
			for(int i = 0; i < RowCount ; i++)
			{
				if(MacroListDataTable.Rows[i]["OA_MacrosID"].ToString() == ParentIDValue)
				{
					MacroListDataTable.Rows[i]["Enable"] = SetValue;
					SetMacroAncestryDisables(MacroListDataTable.Rows[i]["ParentID"].ToString(), SetValue);
				}
			}
		}
		#endregion

		#region Get
		/// <summary>
		/// Loads every kind of permission for one department or one user into the grids and fields.
		/// Each step sets OA_DepartmentsID and OA_UsersID again, resets its grid, applies the
		/// target's own stored rows and then those of its ancestor departments. The grid rows come
		/// from the last ListRefresh; Get does not rebuild them.
		/// </summary>
		public void Get(int pOA_DepartmentsID, int pOA_UsersID, DataBase pActiveDataBase)
		{
			ActiveDatabase = pActiveDataBase;
			
			// Each step reads and writes only its own grid or field and sets the same target
			// fields, so the order of the steps does not change their results.
			GetTasks( pOA_DepartmentsID,  pOA_UsersID,  pActiveDataBase);
			GetMacro( pOA_DepartmentsID,  pOA_UsersID,  pActiveDataBase);
			GetViewFilters( pOA_DepartmentsID,  pOA_UsersID,  pActiveDataBase);
			GetTables( pOA_DepartmentsID,  pOA_UsersID,  pActiveDataBase);
			GetAccTransUpdate(pOA_DepartmentsID, pOA_UsersID, pActiveDataBase);
			GetDatabaseReadOnly(pOA_DepartmentsID, pOA_UsersID, pActiveDataBase);
		}

		/// <summary>
		/// True when the target or one of its ancestor departments has the read-only mode set, as
		/// loaded by the last Get.
		/// </summary>
		public bool DatabaseReadOnly{get {return _DatabaseReadOnly;}}

		/// <summary>
		/// Sets _DatabaseReadOnly from the target's own row in OA_DatabaseReadOnlyMode and from the
		/// rows of its ancestor departments. Only the inherited case fills
		/// _DatabaseReadOnlyFromParentDepartmentsID.
		/// </summary>
		void GetDatabaseReadOnly(int pOA_DepartmentsID, int pOA_UsersID, DataBase pActiveDataBase)
		{
			OA_DepartmentsID = pOA_DepartmentsID;
			OA_UsersID = pOA_UsersID;
			
			_DatabaseReadOnlyFromParentDepartmentsID = 0;
            _DatabaseReadOnly = false;
			DataTable WorkingDataTable = new DataTable();
			
			// The department is used when its ID is above zero, and the user otherwise. Example:
			// OA_DepartmentsID 4 gives WHERE OA_DepartmentsID = 4; OA_DepartmentsID 0 with
			// OA_UsersID 9 gives WHERE OA_UsersID = 9.
			string TmpSQLString = "SELECT * FROM OA_DatabaseReadOnlyMode WHERE ";
			if(OA_DepartmentsID > 0)
			{
				TmpSQLString = TmpSQLString + " OA_DepartmentsID = " + OA_DepartmentsID;
			}
			else
			{
				TmpSQLString = TmpSQLString + " OA_UsersID = " + OA_UsersID;
			}
			
			// Like every Get step, this picks the Compact or the SQL Server connection by
			// isDBCompactEdition and passes the matching transaction.
			if(ActiveDatabase.isDBCompactEdition)
			{
				MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
			}
			else
			{
				MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
			}
			// Any own row makes the target read-only; the row's content is not looked at.
			if(WorkingDataTable.Rows.Count !=0) 
			{
				_DatabaseReadOnly = true;
			}
			
				string TmpIDs = "";
				string DepartmentsID = OA_DepartmentsID.ToString();
				// For a user target, the user's department is looked up and also seeds TmpIDs, so
				// that department's rows count as inherited. For a department target, TmpIDs
				// starts empty and only what GetAncestryIDs adds is queried.
				if(OA_UsersID > 0)
				{//Get ancestry IDs
					//[[ **** Getting information from database about user department ID **** ]]
					if(ActiveDatabase.isDBCompactEdition)
					{
						DepartmentsID = MyDORVOTRO_Tools.GetValue("OA_DepartmentsID", "OA_Users", "OA_UsersID="+OA_UsersID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
					}
					else
					{
						DepartmentsID = MyDORVOTRO_Tools.GetValue("OA_DepartmentsID", "OA_Users", "OA_UsersID="+OA_UsersID.ToString(), ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
					}
					
					TmpIDs = DepartmentsID;

				}

				if(MyDORVOTRO_Tools.GetIntValue(DepartmentsID) == 0) // This should not happen except user is administrator and this is 0
				{
					WorkingDataTable = null;
					return;
				}
				
				if(ActiveDatabase.isDBCompactEdition)
				{
					// GetAncestryIDs extends TmpIDs, passed by reference, with the ancestry of
					// DepartmentsID. The result is the comma-separated list used in the IN clause
					// below.
					MyDORVOTRO_Tools.GetAncestryIDs(ref TmpIDs, "OA_Departments", "OA_DepartmentsID", DepartmentsID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.CommandTimeout, false);
				}
				else
				{
					MyDORVOTRO_Tools.GetAncestryIDs(ref TmpIDs, "OA_Departments", "OA_DepartmentsID", DepartmentsID, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, false);
				}
				// Example: TmpIDs 3,8,1 gives WHERE OA_DepartmentsID in(3,8,1).
				TmpSQLString = "SELECT OA_DepartmentsID FROM OA_DatabaseReadOnlyMode WHERE OA_DepartmentsID in(" + TmpIDs + ")";
				if(ActiveDatabase.isDBCompactEdition)
				{
					MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
				}
				else
				{
					MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
				}
				// Any inherited row makes the database read-only. The department of the first row
				// returned is the one reported by CheckDatabaseReadOnlyModeForParentDepartment.
				if(WorkingDataTable.Rows.Count !=0)
                {
					_DatabaseReadOnly = true;
					_DatabaseReadOnlyFromParentDepartmentsID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable.Rows[0]["OA_DepartmentsID"].ToString());
				}
			WorkingDataTable = null;
		}

        /// <summary>
        /// Loads the marked transaction types for the target. Own rows from
        /// OA_TransactionUpdateDisable set Enable. Rows of ancestor departments also set Enable and
        /// record the department in DisableMenuFromParentDepartmentsID, so the setters refuse to
        /// change them.
        /// </summary>
        void GetAccTransUpdate(int pOA_DepartmentsID, int pOA_UsersID, DataBase pActiveDataBase)
        {
            OA_DepartmentsID = pOA_DepartmentsID;
            OA_UsersID = pOA_UsersID;

            DataTable WorkingDataTable = new DataTable();

            string TmpSQLString = "SELECT GUID FROM OA_TransactionUpdateDisable WHERE ";
            if (OA_DepartmentsID > 0)
            {
                TmpSQLString = TmpSQLString + " OA_DepartmentsID = " + OA_DepartmentsID;
            }
            else
            {
                TmpSQLString = TmpSQLString + " OA_UsersID = " + OA_UsersID;
            }

            if (ActiveDatabase.isDBCompactEdition)
            {
                MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            }
            else
            {
                MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
            }
            // The reset runs after the own rows are read and before they are applied, so a marking
            // from an earlier target never carries over into this one.
            SetCheckBoxesForAccTransUpdatePermissions();
            if (WorkingDataTable.Rows.Count > 0)
            {
                for (int i = 0; i < WorkingDataTable.Rows.Count; i++)
                {
                    // Rows are matched by GUID; a stored GUID that is not in the grid's fixed list
                    // is skipped.
                    int RowIndex = MyDORVOTRO_Tools.FindInDataTable(AccTransUpdateDataTable, "GUID", WorkingDataTable.Rows[i]["GUID"].ToString(), 0);
                    if (RowIndex != -1)
                    {
                        AccTransUpdateDataTable.Rows[RowIndex]["Enable"] = true;
                    }
                }
                AccTransUpdateDataTable.AcceptChanges();
            }

            string TmpIDs = "";
            // User targets are resolved to their department, which also starts TmpIDs. For a
            // department target, the list holds only the ancestry that the helper adds.
            string DepartmentsID = OA_DepartmentsID.ToString();
            if (OA_UsersID > 0)
            {//Get ancestry IDs
                //[[ **** Getting information from database about user department ID **** ]]
                if (ActiveDatabase.isDBCompactEdition)
                {
                    DepartmentsID = MyDORVOTRO_Tools.GetValue("OA_DepartmentsID", "OA_Users", "OA_UsersID=" + OA_UsersID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                }
                else
                {
                    DepartmentsID = MyDORVOTRO_Tools.GetValue("OA_DepartmentsID", "OA_Users", "OA_UsersID=" + OA_UsersID.ToString(), ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
                }

                TmpIDs = DepartmentsID;

            }

            if (MyDORVOTRO_Tools.GetIntValue(DepartmentsID) == 0) // This should not happen except user is administrator and this is 0
            {
                WorkingDataTable = null;
                return;
            }

            if (ActiveDatabase.isDBCompactEdition)
            {
                MyDORVOTRO_Tools.GetAncestryIDs(ref TmpIDs, "OA_Departments", "OA_DepartmentsID", DepartmentsID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.CommandTimeout, false);
            }
            else
            {
                MyDORVOTRO_Tools.GetAncestryIDs(ref TmpIDs, "OA_Departments", "OA_DepartmentsID", DepartmentsID, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, false);
            }

            // Reads the GUID and owning department of every marking held by the departments in
            // TmpIDs.
            TmpSQLString = "SELECT GUID,OA_DepartmentsID FROM OA_TransactionUpdateDisable WHERE OA_DepartmentsID in(" + TmpIDs + ")";
            if (ActiveDatabase.isDBCompactEdition)
            {
                MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            }
            else
            {
                MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
            }
            if (WorkingDataTable.Rows.Count > 0)
            {
                for (int i = 0; i < WorkingDataTable.Rows.Count; i++)
                {
                    // An inherited row on a GUID the target also marks keeps Enable true and adds
                    // the department, which locks it in the grid.
                    int RowIndex = MyDORVOTRO_Tools.FindInDataTable(AccTransUpdateDataTable, "GUID", WorkingDataTable.Rows[i]["GUID"].ToString(), 0);
                    if (RowIndex != -1)
                    {
                        AccTransUpdateDataTable.Rows[RowIndex]["Enable"] = true;
                        // The owning department ID is stored as text;
                        // CheckAccTransUpdateForParentDepartment parses it back with GetIntValue.
                        AccTransUpdateDataTable.Rows[RowIndex]["DisableMenuFromParentDepartmentsID"] = WorkingDataTable.Rows[i]["OA_DepartmentsID"].ToString();
                    }
                }
                WorkingDataTable.AcceptChanges();
            }
            WorkingDataTable = null;
        }

		/// <summary>
		/// Loads table permissions for the target. Own rows of OA_TablePermissions set the allow
		/// flags and conditions. Rows of ancestor departments only turn flags off and record which
		/// department did it, so those cells cannot be toggled.
		/// </summary>
		void GetTables(int pOA_DepartmentsID, int pOA_UsersID, DataBase pActiveDataBase)
		{
			OA_DepartmentsID = pOA_DepartmentsID;
			OA_UsersID = pOA_UsersID;
			
			DataTable WorkingDataTable = new DataTable();

			string TmpSQLString = "SELECT * FROM OA_TablePermissions WHERE ";
			if(OA_DepartmentsID > 0)
			{
				TmpSQLString = TmpSQLString + " OA_DepartmentsID = " + OA_DepartmentsID;
			}
			else
			{
				TmpSQLString = TmpSQLString + " OA_UsersID = " + OA_UsersID;
			}

			if(ActiveDatabase.isDBCompactEdition)
			{
				MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
			}
			else
			{
				MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
			}
			// The reset runs after the own rows are fetched and before they are applied. It also
			// removes any non-table rows again.
			SetCheckBoxesForTablePermissions();
			if(WorkingDataTable.Rows.Count > 0) 
			{
				for(int i=0; i < WorkingDataTable.Rows.Count; i++)
				{
					// The stored TableName is matched to the grid's TABLE_NAME column; names not
					// in the grid are skipped.
					int RowIndex = MyDORVOTRO_Tools.FindInDataTable(TableListDataTable, "TABLE_NAME", WorkingDataTable.Rows[i]["TableName"].ToString(), 0);
					if(RowIndex != -1)
					{
						// The database stores deny flags and the grid holds allow flags, so each
						// value is inverted: DenyRead true gives Read false.
						TableListDataTable.Rows[RowIndex]["Read"] = !MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable.Rows[i]["DenyRead"].ToString());
						TableListDataTable.Rows[RowIndex]["Insert"] = !MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable.Rows[i]["DenyInsert"].ToString());
						TableListDataTable.Rows[RowIndex]["Update"] = !MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable.Rows[i]["DenyUpdate"].ToString());
						TableListDataTable.Rows[RowIndex]["Delete"] = !MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable.Rows[i]["DenyDelete"].ToString());
						// An empty stored condition becomes DBNull in the grid, so the save and
						// the skip test later treat it as no condition.
						TableListDataTable.Rows[RowIndex]["Insert condition XML_WHERE"] = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable.Rows[i]["XML_InsertCondition"].ToString()) == "" ? (object)DBNull.Value : MyDORVOTRO_Tools.GetStringValue(WorkingDataTable.Rows[i]["XML_InsertCondition"].ToString());
						TableListDataTable.Rows[RowIndex]["Update condition XML_WHERE"] = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable.Rows[i]["XML_UpdateCondition"].ToString()) == "" ? (object)DBNull.Value : MyDORVOTRO_Tools.GetStringValue(WorkingDataTable.Rows[i]["XML_UpdateCondition"].ToString());
						TableListDataTable.Rows[RowIndex]["Delete condition XML_WHERE"] = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable.Rows[i]["XML_DeleteCondition"].ToString()) == "" ? (object)DBNull.Value : MyDORVOTRO_Tools.GetStringValue(WorkingDataTable.Rows[i]["XML_DeleteCondition"].ToString());
						// Each condition flag follows its XML: a non-empty text turns the flag on,
						// otherwise the reset value false stays.
						if(MyDORVOTRO_Tools.GetStringValue(TableListDataTable.Rows[RowIndex]["Insert condition XML_WHERE"].ToString()) != "") 
						{
							TableListDataTable.Rows[RowIndex]["Insert condition"] = true;
						}
						if(MyDORVOTRO_Tools.GetStringValue(TableListDataTable.Rows[RowIndex]["Update condition XML_WHERE"].ToString()) != "") 
						{
							TableListDataTable.Rows[RowIndex]["Update condition"] = true;
						}
						if(MyDORVOTRO_Tools.GetStringValue(TableListDataTable.Rows[RowIndex]["Delete condition XML_WHERE"].ToString()) != "") 
						{
							TableListDataTable.Rows[RowIndex]["Delete condition"] = true;
						}
					}
				}
				TableListDataTable.AcceptChanges();
			}

				string TmpIDs = "";
				string DepartmentsID = OA_DepartmentsID.ToString();
				if(OA_UsersID > 0)
				{//Get ancestry IDs
					//[[ **** Getting information from database about user department ID **** ]]
					if(ActiveDatabase.isDBCompactEdition)
					{
						DepartmentsID = MyDORVOTRO_Tools.GetValue("OA_DepartmentsID", "OA_Users", "OA_UsersID="+OA_UsersID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
					}
					else
					{
						DepartmentsID = MyDORVOTRO_Tools.GetValue("OA_DepartmentsID", "OA_Users", "OA_UsersID="+OA_UsersID.ToString(), ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
					}
					
					TmpIDs = DepartmentsID;

				}

				if(MyDORVOTRO_Tools.GetIntValue(DepartmentsID) == 0) // This should not happen except user is administrator and this is 0
				{
					WorkingDataTable = null;
					return;
				}
				
				if(ActiveDatabase.isDBCompactEdition)
				{
					MyDORVOTRO_Tools.GetAncestryIDs(ref TmpIDs, "OA_Departments", "OA_DepartmentsID", DepartmentsID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.CommandTimeout, false);
				}
				else
				{
					MyDORVOTRO_Tools.GetAncestryIDs(ref TmpIDs, "OA_Departments", "OA_DepartmentsID", DepartmentsID, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, false);
				}
				// With no ancestor departments there are no inherited rows, so the step ends with
				// only the own rows applied.
				if(TmpIDs == "")
				{
					WorkingDataTable = null;
					return;
				}
				TmpSQLString = "SELECT * FROM OA_TablePermissions WHERE OA_DepartmentsID in(" + TmpIDs + ")";
				if(ActiveDatabase.isDBCompactEdition)
				{
					MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
				}
				else
				{
					MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
				}
				if(WorkingDataTable.Rows.Count > 0)
				{
					for(int i=0; i < WorkingDataTable.Rows.Count; i++)
					{
						int RowIndex = MyDORVOTRO_Tools.FindInDataTable(TableListDataTable, "TABLE_NAME", WorkingDataTable.Rows[i]["TableName"].ToString(), 0);
						if(RowIndex != -1)
						{
							// Inherited rows only ever deny. A deny from any ancestor turns the
							// flag off and stores that department's ID; when several ancestors
							// deny the same action, the last row read wins.
							if(MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable.Rows[i]["DenyRead"].ToString()))
							{
								TableListDataTable.Rows[RowIndex]["Read"] = false;
								TableListDataTable.Rows[RowIndex]["Parent read exists departmentsID"] = WorkingDataTable.Rows[i]["OA_DepartmentsID"];
							}
							if(MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable.Rows[i]["DenyInsert"].ToString()))
							{
								// The lowercase names still reach the Insert, Update and Delete
								// columns, because DataColumnCollection falls back to a
								// case-insensitive match when no column has the exact name.
								TableListDataTable.Rows[RowIndex]["insert"] = false;
								TableListDataTable.Rows[RowIndex]["Parent insert exists departmentsID"] = WorkingDataTable.Rows[i]["OA_DepartmentsID"];
							}
							if(MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable.Rows[i]["DenyUpdate"].ToString()))
							{
								TableListDataTable.Rows[RowIndex]["update"] = false;
								TableListDataTable.Rows[RowIndex]["Parent update exists departmentsID"] = WorkingDataTable.Rows[i]["OA_DepartmentsID"];
							}
							if(MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable.Rows[i]["DenyDelete"].ToString()))
							{
								TableListDataTable.Rows[RowIndex]["delete"] = false;
								TableListDataTable.Rows[RowIndex]["Parent delete exists departmentsID"] = WorkingDataTable.Rows[i]["OA_DepartmentsID"];
							}
							// An inherited condition counts whenever the stored value is not NULL,
							// even if the text is empty. Only the department and an exists flag
							// are kept, not the XML itself.
							if(!DBNull.Value.Equals(WorkingDataTable.Rows[i]["XML_InsertCondition"]))
							{
								TableListDataTable.Rows[RowIndex]["Parent insert condition departmentsID"] = WorkingDataTable.Rows[i]["OA_DepartmentsID"];
								TableListDataTable.Rows[RowIndex]["Parent insert condition exists"] = true;
							}
							if(!DBNull.Value.Equals(WorkingDataTable.Rows[i]["XML_UpdateCondition"]))
							{
								TableListDataTable.Rows[RowIndex]["Parent update condition departmentsID"] = WorkingDataTable.Rows[i]["OA_DepartmentsID"];
								TableListDataTable.Rows[RowIndex]["Parent update condition exists"] = true;
							}
							if(!DBNull.Value.Equals(WorkingDataTable.Rows[i]["XML_DeleteCondition"]))
							{
								TableListDataTable.Rows[RowIndex]["Parent delete condition departmentsID"] = WorkingDataTable.Rows[i]["OA_DepartmentsID"];
								TableListDataTable.Rows[RowIndex]["Parent delete condition exists"] = true;
							}
						}
					}
					TableListDataTable.AcceptChanges();
				}
			WorkingDataTable = null;
		}

		/// <summary>
		/// Resets the table grid and drops every row whose TABLE_TYPE does not contain TABLE. The
		/// loop runs from the last row back, so removing a row does not shift the rows still to be
		/// visited.
		/// </summary>
		void SetCheckBoxesForTablePermissions()
		{
			for(int i = TableListDataTable.Rows.Count - 1; i >= 0 ; i--)
			{
				// The test is a case-sensitive substring search, so any type containing TABLE
				// keeps its row and a type such as VIEW removes it.
				if(TableListDataTable.Rows[i]["TABLE_TYPE"].ToString().IndexOf("TABLE") != -1)
				{
					TableListDataTable.Rows[i]["Read"] = true;
					TableListDataTable.Rows[i]["Insert"] = true;
					TableListDataTable.Rows[i]["Update"] = true;
					TableListDataTable.Rows[i]["Delete"] = true;
					TableListDataTable.Rows[i]["Insert condition"] = false;
					TableListDataTable.Rows[i]["Update condition"] = false;
					TableListDataTable.Rows[i]["Delete condition"] = false;
					TableListDataTable.Rows[i]["Insert condition XML_WHERE"] = DBNull.Value;
					TableListDataTable.Rows[i]["Update condition XML_WHERE"] = DBNull.Value;
					TableListDataTable.Rows[i]["Delete condition XML_WHERE"] = DBNull.Value;

					TableListDataTable.Rows[i]["Parent read exists departmentsID"] = DBNull.Value;
					TableListDataTable.Rows[i]["Parent insert exists departmentsID"] = DBNull.Value;
					TableListDataTable.Rows[i]["Parent update exists departmentsID"] = DBNull.Value;
					TableListDataTable.Rows[i]["Parent delete exists departmentsID"] = DBNull.Value;

					TableListDataTable.Rows[i]["Parent insert condition departmentsID"] = DBNull.Value;
					TableListDataTable.Rows[i]["Parent update condition departmentsID"] = DBNull.Value;
					TableListDataTable.Rows[i]["Parent delete condition departmentsID"] = DBNull.Value;

					TableListDataTable.Rows[i]["Parent insert condition departmentsID"] = DBNull.Value;
					TableListDataTable.Rows[i]["Parent update condition departmentsID"] = DBNull.Value;
					TableListDataTable.Rows[i]["Parent delete condition departmentsID"] = DBNull.Value;

					TableListDataTable.Rows[i]["Parent insert condition exists"] = false;
					TableListDataTable.Rows[i]["Parent update condition exists"] = false;
					TableListDataTable.Rows[i]["Parent delete condition exists"] = false;
				}
				else
				{//Remove views
					TableListDataTable.Rows[i].Delete();
				}
			}
			// Accepting the changes completes the deletions and leaves the kept rows unchanged.
			TableListDataTable.AcceptChanges();
		}
				
		/// <summary>
		/// Loads view permissions for the target. Own rows of OA_ViewPermissions set the filter,
		/// deny flags and action conditions with their XML. Rows of ancestor departments turn
		/// actions off and record which department set a filter, a deny or a condition.
		/// </summary>
		void GetViewFilters(int pOA_DepartmentsID, int pOA_UsersID, DataBase pActiveDataBase)
		{
			OA_DepartmentsID = pOA_DepartmentsID;
			OA_UsersID = pOA_UsersID;

			DataTable WorkingDataTable = new DataTable();

			// Only the columns the loop uses are read; the inherited query below also adds
			// OA_DepartmentsID.
			string TmpSQLString = "SELECT XML_WHERE,ViewName,DenyRead,DenyInsert,DenyUpdate,DenyDelete,XML_InsertCondition,XML_UpdateCondition,XML_DeleteCondition FROM OA_ViewPermissions WHERE ";
			if(OA_DepartmentsID > 0)
			{
				TmpSQLString = TmpSQLString + " OA_DepartmentsID = " + OA_DepartmentsID;
			}
			else
			{
				TmpSQLString = TmpSQLString + " OA_UsersID = " + OA_UsersID;
			}

			if(ActiveDatabase.isDBCompactEdition)
			{
				MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
			}
			else
			{
				MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
			}
			// Resetting here clears whatever a previous target left in the grid before the own
			// rows are applied.
			SetCheckBoxesForViewPermissions();
			if(WorkingDataTable.Rows.Count > 0) 
			{
				for(int i=0; i < WorkingDataTable.Rows.Count; i++)
				{
					// Stored rows are matched to the grid by ViewName; unknown names are skipped.
					int RowIndex = MyDORVOTRO_Tools.FindInDataTable(ViewListDataTable, "ViewName", WorkingDataTable.Rows[i]["ViewName"].ToString(), 0);
					if(RowIndex != -1)
					{
						// The filter flag and its XML are set only when the stored filter text is
						// non-empty; otherwise they keep the reset values false and DBNull.
						if(MyDORVOTRO_Tools.GetStringValue(WorkingDataTable.Rows[i]["XML_WHERE"].ToString()) != "")
						{
							ViewListDataTable.Rows[RowIndex]["Filter exists"] = true;
							ViewListDataTable.Rows[RowIndex]["XML_WHERE"] = WorkingDataTable.Rows[i]["XML_WHERE"].ToString();
						}
						// Deny flags from a stored row only turn allow flags off, starting from
						// the reset value true.
						if(MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable.Rows[i]["DenyRead"].ToString()))
						{
							ViewListDataTable.Rows[RowIndex]["Read"] = false;
						}
						if(MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable.Rows[i]["DenyInsert"].ToString()))
						{
							ViewListDataTable.Rows[RowIndex]["Insert"] = false;
						}
						if(MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable.Rows[i]["DenyUpdate"].ToString()))
						{
							ViewListDataTable.Rows[RowIndex]["Update"] = false;
						}
						if(MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable.Rows[i]["DenyDelete"].ToString()))
						{
							ViewListDataTable.Rows[RowIndex]["Delete"] = false;
						}
						if(MyDORVOTRO_Tools.GetStringValue(WorkingDataTable.Rows[i]["XML_InsertCondition"].ToString()) != "")
						{
							ViewListDataTable.Rows[RowIndex]["Insert condition"] = true;
							ViewListDataTable.Rows[RowIndex]["Insert condition XML_WHERE"] = WorkingDataTable.Rows[i]["XML_InsertCondition"].ToString();
						}
						if(MyDORVOTRO_Tools.GetStringValue(WorkingDataTable.Rows[i]["XML_UpdateCondition"].ToString()) != "")
						{
							ViewListDataTable.Rows[RowIndex]["Update condition"] = true;
							ViewListDataTable.Rows[RowIndex]["Update condition XML_WHERE"] = WorkingDataTable.Rows[i]["XML_UpdateCondition"].ToString();
						}
						if(MyDORVOTRO_Tools.GetStringValue(WorkingDataTable.Rows[i]["XML_DeleteCondition"].ToString()) != "")
						{
							ViewListDataTable.Rows[RowIndex]["Delete condition"] = true;
							ViewListDataTable.Rows[RowIndex]["Delete condition XML_WHERE"] = WorkingDataTable.Rows[i]["XML_DeleteCondition"].ToString();
						}
					}
				}
				ViewListDataTable.AcceptChanges();
			}

				// Inherited rows go into a separate table, so the own rows read above stay in
				// WorkingDataTable.
				DataTable TmpDataTable = new DataTable();
				string TmpIDs = "";
				string DepartmentsID = OA_DepartmentsID.ToString();
				if(OA_UsersID > 0)
				{//Get ancestry IDs
					//[[ **** Getting information from database about user department ID **** ]]
					if(ActiveDatabase.isDBCompactEdition)
					{
						DepartmentsID = MyDORVOTRO_Tools.GetValue("OA_DepartmentsID", "OA_Users", "OA_UsersID="+OA_UsersID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
					}
					else
					{
						DepartmentsID = MyDORVOTRO_Tools.GetValue("OA_DepartmentsID", "OA_Users", "OA_UsersID="+OA_UsersID.ToString(), ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
					}
					
					TmpIDs = DepartmentsID;

				}

				if(MyDORVOTRO_Tools.GetIntValue(DepartmentsID) == 0) // This should not happen except user is administrator and this is 0
				{
					TmpDataTable = null;
					return;
				}
				
				if(ActiveDatabase.isDBCompactEdition)
				{
					MyDORVOTRO_Tools.GetAncestryIDs(ref TmpIDs, "OA_Departments", "OA_DepartmentsID", DepartmentsID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.CommandTimeout, false);
				}
				else
				{
					MyDORVOTRO_Tools.GetAncestryIDs(ref TmpIDs, "OA_Departments", "OA_DepartmentsID", DepartmentsID, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, false);
				}
				if(TmpIDs == "")
				{
					TmpDataTable = null;
					return;
				}
				TmpSQLString = "SELECT XML_WHERE,ViewName,OA_DepartmentsID,DenyRead,DenyInsert,DenyUpdate,DenyDelete,XML_InsertCondition,XML_UpdateCondition,XML_DeleteCondition FROM OA_ViewPermissions WHERE OA_DepartmentsID in(" + TmpIDs + ")";
				if(ActiveDatabase.isDBCompactEdition)
				{
					MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, TmpDataTable , ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
				}
				else
				{
					MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, TmpDataTable , ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
				}
				if(TmpDataTable.Rows.Count > 0)
				{
					for(int i=0; i < TmpDataTable.Rows.Count; i++)
					{
						int RowIndex = MyDORVOTRO_Tools.FindInDataTable(ViewListDataTable, "ViewName", TmpDataTable.Rows[i]["ViewName"].ToString(), 0);
						if(RowIndex != -1)
						{
							// An inherited filter marks that a parent department filter exists and
							// which department holds it. The target's own XML_WHERE is left as it
							// is.
							if(MyDORVOTRO_Tools.GetStringValue(TmpDataTable.Rows[i]["XML_WHERE"].ToString()) != "")
							{
								ViewListDataTable.Rows[RowIndex]["Parent department filter exists"] = true;
								ViewListDataTable.Rows[RowIndex]["ParentOA_DepartmentsID"] = TmpDataTable.Rows[i]["OA_DepartmentsID"];
							}
							if(MyDORVOTRO_Tools.GetBooleanValue(TmpDataTable.Rows[i]["DenyRead"].ToString()))
							{
								ViewListDataTable.Rows[RowIndex]["Read"] = false;
								ViewListDataTable.Rows[RowIndex]["Parent read exists departmentsID"] = TmpDataTable.Rows[i]["OA_DepartmentsID"];
							}
							if(MyDORVOTRO_Tools.GetBooleanValue(TmpDataTable.Rows[i]["DenyInsert"].ToString()))
							{
								ViewListDataTable.Rows[RowIndex]["Insert"] = false;
								ViewListDataTable.Rows[RowIndex]["Parent insert exists departmentsID"] = TmpDataTable.Rows[i]["OA_DepartmentsID"];
							}
							if(MyDORVOTRO_Tools.GetBooleanValue(TmpDataTable.Rows[i]["DenyUpdate"].ToString()))
							{
								ViewListDataTable.Rows[RowIndex]["Update"] = false;
								ViewListDataTable.Rows[RowIndex]["Parent update exists departmentsID"] = TmpDataTable.Rows[i]["OA_DepartmentsID"];
							}
							if(MyDORVOTRO_Tools.GetBooleanValue(TmpDataTable.Rows[i]["DenyDelete"].ToString()))
							{
								ViewListDataTable.Rows[RowIndex]["Delete"] = false;
								ViewListDataTable.Rows[RowIndex]["Parent delete exists departmentsID"] = TmpDataTable.Rows[i]["OA_DepartmentsID"];
							}
							if(MyDORVOTRO_Tools.GetStringValue(TmpDataTable.Rows[i]["XML_InsertCondition"].ToString()) != "")
							{
								ViewListDataTable.Rows[RowIndex]["Parent insert condition exists"] = true;
								ViewListDataTable.Rows[RowIndex]["Parent insert condition departmentsID"] = TmpDataTable.Rows[i]["OA_DepartmentsID"];
							}
							if(MyDORVOTRO_Tools.GetStringValue(TmpDataTable.Rows[i]["XML_UpdateCondition"].ToString()) != "")
							{
								ViewListDataTable.Rows[RowIndex]["Parent update condition exists"] = true;
								ViewListDataTable.Rows[RowIndex]["Parent update condition departmentsID"] = TmpDataTable.Rows[i]["OA_DepartmentsID"];
							}
							if(MyDORVOTRO_Tools.GetStringValue(TmpDataTable.Rows[i]["XML_DeleteCondition"].ToString()) != "")
							{
								ViewListDataTable.Rows[RowIndex]["Parent delete condition exists"] = true;
								ViewListDataTable.Rows[RowIndex]["Parent delete condition departmentsID"] = TmpDataTable.Rows[i]["OA_DepartmentsID"];
							}
						}
					}
					ViewListDataTable.AcceptChanges();
				}
			TmpDataTable = null;
		}
		
		/// <summary>
		/// Loads disabled tasks for the target. Own rows of OA_MenuDesable turn Enable off. Rows of
		/// ancestor departments also record the department and pass it to every sub-menu through
		/// DisableSubMenus, so the whole branch is locked.
		/// </summary>
		void GetTasks(int pOA_DepartmentsID, int pOA_UsersID, DataBase pActiveDataBase)
		{
			OA_DepartmentsID = pOA_DepartmentsID;
			OA_UsersID = pOA_UsersID;

			DataTable WorkingDataTable = new DataTable();

			// Only GUIDs are read, since a task is identified between the grid and the database by
			// its GUID.
			string TmpSQLString = "SELECT GUID FROM OA_MenuDesable WHERE ";
			if(OA_DepartmentsID > 0)
			{
				TmpSQLString = TmpSQLString + " OA_DepartmentsID = " + OA_DepartmentsID;
			}
			else
			{
				TmpSQLString = TmpSQLString + " OA_UsersID = " + OA_UsersID;
			}

			if(ActiveDatabase.isDBCompactEdition)
			{
				MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
			}
			else
			{
				MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
			}
			// Every task is enabled again before the stored disables are applied.
			SetCheckBoxesForMenuPermissions();
			if(WorkingDataTable.Rows.Count > 0) 
			{
				for(int i=0; i < WorkingDataTable.Rows.Count; i++)
				{
					// Stored rows are matched by GUID, because DBUpdateTaskPermission stores the
					// GUID rather than OA_TaskMenuID.
					int RowIndex = MyDORVOTRO_Tools.FindInDataTable(TaskListDataTable, "GUID", WorkingDataTable.Rows[i]["GUID"].ToString(), 0);
					if(RowIndex != -1)
					{
						TaskListDataTable.Rows[RowIndex]["Enable"] = false;
					}
				}
				TaskListDataTable.AcceptChanges();
			}

				string TmpIDs = "";
				string DepartmentsID = OA_DepartmentsID.ToString();
				if(OA_UsersID > 0)
				{//Get ancestry IDs
					//[[ **** Getting information from database about user department ID **** ]]
					if(ActiveDatabase.isDBCompactEdition)
					{
						DepartmentsID = MyDORVOTRO_Tools.GetValue("OA_DepartmentsID", "OA_Users", "OA_UsersID="+OA_UsersID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
					}
					else
					{
						DepartmentsID = MyDORVOTRO_Tools.GetValue("OA_DepartmentsID", "OA_Users", "OA_UsersID="+OA_UsersID.ToString(), ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
					}
					
					TmpIDs = DepartmentsID;

				}

				if(MyDORVOTRO_Tools.GetIntValue(DepartmentsID) == 0) // This should not happen except user is administrator and this is 0
				{
					WorkingDataTable = null;
					return;
				}
				
				if(ActiveDatabase.isDBCompactEdition)
				{
					MyDORVOTRO_Tools.GetAncestryIDs(ref TmpIDs, "OA_Departments", "OA_DepartmentsID", DepartmentsID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.CommandTimeout, false);
				}
				else
				{
					MyDORVOTRO_Tools.GetAncestryIDs(ref TmpIDs, "OA_Departments", "OA_DepartmentsID", DepartmentsID, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, false);
				}
				if(TmpIDs == "")
				{
					WorkingDataTable = null;
					return;
				}
				TmpSQLString = "SELECT GUID,OA_DepartmentsID FROM OA_MenuDesable WHERE OA_DepartmentsID in(" + TmpIDs + ")";
				if(ActiveDatabase.isDBCompactEdition)
				{
					MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
				}
				else
				{
					MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
				}
				if(WorkingDataTable.Rows.Count > 0)
				{
					for(int i=0; i < WorkingDataTable.Rows.Count; i++)
					{
						int RowIndex = MyDORVOTRO_Tools.FindInDataTable(TaskListDataTable, "GUID", WorkingDataTable.Rows[i]["GUID"].ToString(), 0);
						if(RowIndex != -1)
						{
							TaskListDataTable.Rows[RowIndex]["Enable"] = false;
							TaskListDataTable.Rows[RowIndex]["DisableMenuFromParentDepartmentsID"] = WorkingDataTable.Rows[i]["OA_DepartmentsID"].ToString();
							// Example: ancestor department 6 disables menu 10, which has children
							// 11 and 12. All three rows get Enable false and
							// DisableMenuFromParentDepartmentsID 6.
							DisableSubMenus(TaskListDataTable.Rows[RowIndex]["OA_TaskMenuID"].ToString(), WorkingDataTable.Rows[i]["OA_DepartmentsID"].ToString() );


						}
					}
					TaskListDataTable.AcceptChanges();
				}
			WorkingDataTable = null;
		}

		/// <summary>
		/// Recursively marks every descendant of OA_TaskMenuID as disabled by pOA_DepartmentsID,
		/// accepting the changes after each child.
		/// </summary>
		void DisableSubMenus(string OA_TaskMenuID, string pOA_DepartmentsID)
		{
			// The ParentID filter compares against the ID written as quoted text. Select returns a
			// fixed array, so marking rows inside the loop does not disturb the iteration.
			DataRow[] Rows = TaskListDataTable.Select("ParentID='" + OA_TaskMenuID +"'");

			for(int i=0; i < Rows.Length; i++)
			{
				Rows[i]["Enable"] = false;
				Rows[i]["DisableMenuFromParentDepartmentsID"] = pOA_DepartmentsID;
				DisableSubMenus(Rows[i]["OA_TaskMenuID"].ToString(), pOA_DepartmentsID );
				TaskListDataTable.AcceptChanges();
			}

		}

		/// <summary>
		/// Loads disabled macros for the target the same way GetTasks does for tasks. Stored rows
		/// are matched by macro Name, and inherited ones cascade through DisableSubMacro.
		/// </summary>
		void GetMacro(int pOA_DepartmentsID, int pOA_UsersID, DataBase pActiveDataBase)
		{
			OA_DepartmentsID = pOA_DepartmentsID;
			OA_UsersID = pOA_UsersID;

			DataTable WorkingDataTable = new DataTable();

			string TmpSQLString = "SELECT Name FROM OA_MacroDesable WHERE ";
			if(OA_DepartmentsID > 0)
			{
				TmpSQLString = TmpSQLString + " OA_DepartmentsID = " + OA_DepartmentsID;
			}
			else
			{
				TmpSQLString = TmpSQLString + " OA_UsersID = " + OA_UsersID;
			}

			if(ActiveDatabase.isDBCompactEdition)
			{
				MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
			}
			else
			{
				MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
			}
			SetCheckBoxesForMacroPermissions();
			if(WorkingDataTable.Rows.Count > 0) 
			{
				for(int i=0; i < WorkingDataTable.Rows.Count; i++)
				{
					// Macros are matched by Name, the value DBUpdateMacroPermission stores.
					int RowIndex = MyDORVOTRO_Tools.FindInDataTable(MacroListDataTable, "Name", WorkingDataTable.Rows[i]["Name"].ToString(), 0);
					if(RowIndex != -1)
					{
						MacroListDataTable.Rows[RowIndex]["Enable"] = false;
					}
				}
				MacroListDataTable.AcceptChanges();
			}

				string TmpIDs = "";
				string DepartmentsID = OA_DepartmentsID.ToString();
				if(OA_UsersID > 0)
				{//Get ancestry IDs
					//[[ **** Getting information from database about user department ID **** ]]
					if(ActiveDatabase.isDBCompactEdition)
					{
						DepartmentsID = MyDORVOTRO_Tools.GetValue("OA_DepartmentsID", "OA_Users", "OA_UsersID="+OA_UsersID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
					}
					else
					{
						DepartmentsID = MyDORVOTRO_Tools.GetValue("OA_DepartmentsID", "OA_Users", "OA_UsersID="+OA_UsersID.ToString(), ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
					}
					
					TmpIDs = DepartmentsID;

				}

				if(MyDORVOTRO_Tools.GetIntValue(DepartmentsID) == 0) // This should not happen except user is administrator and this is 0
				{
					WorkingDataTable = null;
					return;
				}
				
				if(ActiveDatabase.isDBCompactEdition)
				{
					MyDORVOTRO_Tools.GetAncestryIDs(ref TmpIDs, "OA_Departments", "OA_DepartmentsID", DepartmentsID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.CommandTimeout, false);
				}
				else
				{
					MyDORVOTRO_Tools.GetAncestryIDs(ref TmpIDs, "OA_Departments", "OA_DepartmentsID", DepartmentsID, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, false);
				}
				if(TmpIDs == "")
				{
					WorkingDataTable = null;
					return;
				}
				TmpSQLString = "SELECT Name,OA_DepartmentsID FROM OA_MacroDesable WHERE OA_DepartmentsID in(" + TmpIDs + ")";
				if(ActiveDatabase.isDBCompactEdition)
				{
					MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
				}
				else
				{
					MyDORVOTRO_Tools.FillDataTableFromDatabase(TmpSQLString, WorkingDataTable , ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
				}
				if(WorkingDataTable.Rows.Count > 0)
				{
					for(int i=0; i < WorkingDataTable.Rows.Count; i++)
					{
						int RowIndex = MyDORVOTRO_Tools.FindInDataTable(MacroListDataTable, "Name", WorkingDataTable.Rows[i]["Name"].ToString(), 0);
						if(RowIndex != -1)
						{
							MacroListDataTable.Rows[RowIndex]["Enable"] = false;
							MacroListDataTable.Rows[RowIndex]["DisableMenuFromParentDepartmentsID"] = WorkingDataTable.Rows[i]["OA_DepartmentsID"].ToString();
							DisableSubMacro(MacroListDataTable.Rows[RowIndex]["OA_MacrosID"].ToString(), WorkingDataTable.Rows[i]["OA_DepartmentsID"].ToString() );
						}
					}
					MacroListDataTable.AcceptChanges();
				}
			WorkingDataTable = null;
		}

		/// <summary>
		/// Macro version of DisableSubMenus, keyed by OA_MacrosID.
		/// </summary>
		void DisableSubMacro(string OA_MacrosID, string pOA_DepartmentsID)
		{
			DataRow[] Rows = MacroListDataTable.Select("ParentID='" + OA_MacrosID + "'");

			for(int i=0; i < Rows.Length; i++)
			{
				Rows[i]["Enable"] = false;
				Rows[i]["DisableMenuFromParentDepartmentsID"] = pOA_DepartmentsID;
				DisableSubMacro(Rows[i]["OA_MacrosID"].ToString(), pOA_DepartmentsID );
				MacroListDataTable.AcceptChanges();
			}
		}

		#endregion
		
		#region Update
        /// <summary>
        /// Saves the task grid in a transaction that the worker begins itself.
        /// </summary>
        public bool UpdateTaskPermission()
        {
            IsExternalDBTransaction = false;
            return DBUpdateTaskPermission();
		}

        /// <summary>
        /// Saves the task grid inside the caller's SQL Server transaction, which is stored on
        /// ActiveDatabase before the worker runs.
        /// </summary>
        public bool UpdateTaskPermission(SqlTransaction Trans)
        {
            ActiveDatabase.oTrans = Trans;
            IsExternalDBTransaction = true;
            return DBUpdateTaskPermission();
        }

        /// <summary>
        /// Same as above, for a SQL Server Compact transaction.
        /// </summary>
        public bool UpdateTaskPermission(SqlCeTransaction CeTrans)
        {
            ActiveDatabase.oCeTrans = CeTrans;
            IsExternalDBTransaction = true;
            return DBUpdateTaskPermission();
		}

		/// <summary>
		/// Removes every disabled-task row stored for the target, giving it back all tasks except
		/// those disabled by ancestor departments. It is refused for administrator targets and for
		/// the caller's own department. The grid is not touched, so Get must run again to show the
		/// result.
		/// </summary>
		public bool RestoreTaskPermissions()
		{
			if(!CheckPropertiesUpdate()) return false;
			if(!CheckSameDeparmtment()) return false;

			bool isSuccesful = true;
			string TmpSQLString = "";
			string TmpID = "";
			string TmpIDName = "";
			// The target ID goes straight into the SQL text. Every write method makes the same
			// department-or-user choice.
			if(OA_DepartmentsID > 0)
			{
				TmpIDName = "OA_DepartmentsID";
				TmpID = OA_DepartmentsID.ToString();
			}
			else
			{
				TmpIDName = "OA_UsersID";
				TmpID = OA_UsersID.ToString();
			}

		    // Begins the transaction through the helper, which receives the external flag by
		    // reference together with both connections and both transaction slots.
		    MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

			// Delete all current entries for this user or department
			TmpSQLString = "DELETE [OA_MenuDesable] WHERE " + TmpIDName + " = " + TmpID;
			if(ActiveDatabase.isDBCompactEdition)
			{
				isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, 0, "", "", 0,false);
			}
			else
			{
				isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oTrans, 0, "", "", 0,false);
			}

			// A failed delete is rolled back through the helper and false is returned; otherwise
			// the helper commits.
			if(!isSuccesful) 
			{
			 	MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
				return false;
			}

			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
			return true;			
		}

        /// <summary>
        /// Writes the task grid for the target. It collects the tasks disabled here and not by an
        /// ancestor, deletes the target's stored rows, and inserts one row per collected task.
        /// After a failed command the helper rolls back; otherwise it commits.
        /// </summary>
        bool DBUpdateTaskPermission()
        {
			string IDString = "";
			for(int i = 0; i < TaskListDataTable.Rows.Count ; i++)
			{
                // Only own disables are stored. Enable is compared as text: a false cell gives
                // False, while a DBNull cell gives an empty string and is not collected. Inherited
                // rows are skipped because their ancestor already stores them.
                if (TaskListDataTable.Rows[i]["Enable"].ToString() == "False"
                    && DBNull.Value.Equals(TaskListDataTable.Rows[i]["DisableMenuFromParentDepartmentsID"]))
                {
                    // Builds the comma-separated ID list used in the IN clause, for example 4,9
                    // for two disabled tasks.
                    IDString = IDString + (IDString == "" ? "" : ",") + TaskListDataTable.Rows[i]["OA_TaskMenuID"].ToString();
                }
            }

			// The guard runs after the list is built and before any transaction begins, so a
			// refused target leaves the database untouched.
			if(!CheckPropertiesUpdate()) return false;
			
		    MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
		    
			bool isSuccesful = true;
			string TmpSQLString = "";
			string TmpID = "";
			string TmpIDName = "";
			if(OA_DepartmentsID > 0)
			{
				TmpIDName = "OA_DepartmentsID";
				TmpID = OA_DepartmentsID.ToString();
			}
			else
			{
				TmpIDName = "OA_UsersID";
				TmpID = OA_UsersID.ToString();
			}
			
			if(isSuccesful) 
			{
				// Delete all current entries for this user or department
				TmpSQLString = "DELETE [OA_MenuDesable] WHERE " + TmpIDName + " = " + TmpID;
				if(ActiveDatabase.isDBCompactEdition)
				{
					isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, 0, "", "", 0,false);
				}
				else
				{
					isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oTrans, 0, "", "", 0,false);
				}

				// Set new entries for this user or department
				if(IDString != "")
				{
					// Example with IDString 4,9 and department 3: INSERT INTO [OA_MenuDesable]
					// (OA_DepartmentsID,[GUID]) SELECT 3,[GUID] FROM [OA_TaskMenu] WHERE
					// [OA_TaskMenuID] IN (4,9). With no disabled task the insert is skipped, and
					// the delete leaves the target with no rows.
					TmpSQLString = "INSERT INTO [OA_MenuDesable] (" + TmpIDName + ",[GUID]) SELECT " + TmpID + ",[GUID] FROM [OA_TaskMenu] WHERE [OA_TaskMenuID] IN (" + IDString + ")";
					if(ActiveDatabase.isDBCompactEdition)
					{
						isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, 0, "", "", 0,false);
					}
					else
					{
						isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oTrans, 0, "", "", 0,false);
					}
				}
			}

			// The helper rolls back with the same external flag that the begin call received.
			if(!isSuccesful) 
			{
			 	MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
				return false;
			}

			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
			return true;
		}

        /// <summary>
        /// Saves the transaction type grid in a transaction that the worker begins itself.
        /// </summary>
        public bool UpdateAccTransUpdatePermission()
        {
            IsExternalDBTransaction = false;
            return DBUpdateAccTransUpdatePermission();
        }

        /// <summary>
        /// Stores the caller's SQL Server transaction on ActiveDatabase and runs the worker in it.
        /// </summary>
        bool DBUpdateAccTransUpdatePermission(SqlTransaction Trans)
        {
            ActiveDatabase.oTrans = Trans;
            IsExternalDBTransaction = true;
            return DBUpdateAccTransUpdatePermission();
        }

        /// <summary>
        /// Same as above, for a SQL Server Compact transaction.
        /// </summary>
        bool DBUpdateAccTransUpdatePermission(SqlCeTransaction CeTrans)
        {
            ActiveDatabase.oCeTrans = CeTrans;
            IsExternalDBTransaction = true;
            return DBUpdateAccTransUpdatePermission();
        }

        /// <summary>
        /// Writes the transaction type grid for the target. The GUIDs of rows marked here, and not
        /// by an ancestor, replace the target's rows in OA_TransactionUpdateDisable.
        /// </summary>
        bool DBUpdateAccTransUpdatePermission()
        {
            string IDString = "";
            for (int i = 0; i < AccTransUpdateDataTable.Rows.Count; i++)
            {
                // The stored rows are the marked ones here, so the test is for True instead of
                // False.
                if (AccTransUpdateDataTable.Rows[i]["Enable"].ToString() == "True"
                    && DBNull.Value.Equals(AccTransUpdateDataTable.Rows[i]["DisableMenuFromParentDepartmentsID"]))
                {
                    // GUIDs are quoted for the IN list, for example 'A','B'.
                    IDString = IDString + (IDString == "" ? "" : ",") + "'" + AccTransUpdateDataTable.Rows[i]["GUID"].ToString() + "'";
                }
            }

            if (!CheckPropertiesUpdate()) return false;

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            bool isSuccesful = true;
            string TmpSQLString = "";
            string TmpID = "";
            string TmpIDName = "";
            if (OA_DepartmentsID > 0)
            {
                TmpIDName = "OA_DepartmentsID";
                TmpID = OA_DepartmentsID.ToString();
            }
            else
            {
                TmpIDName = "OA_UsersID";
                TmpID = OA_UsersID.ToString();
            }

            if (isSuccesful)
            {
                // Delete all current entries for this user or department
                TmpSQLString = "DELETE [OA_TransactionUpdateDisable] WHERE " + TmpIDName + " = " + TmpID;
                if (ActiveDatabase.isDBCompactEdition)
                {
                    isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, 0, "", "", 0, false);
                }
                else
                {
                    isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oTrans, 0, "", "", 0, false);
                }

                // Set new entries for this user or department
                if (IDString != "")
                {
                    // Each selected GUID is copied from OA_TransactionTypes, so a GUID no longer
                    // present there is not stored.
                    TmpSQLString = "INSERT INTO [OA_TransactionUpdateDisable] (" + TmpIDName + ",[GUID]) SELECT " + TmpID + ",[GUID] FROM [OA_TransactionTypes] WHERE [GUID] IN (" + IDString + ")";
                    if (ActiveDatabase.isDBCompactEdition)
                    {
                        isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, 0, "", "", 0, false);
                    }
                    else
                    {
                        isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oTrans, 0, "", "", 0, false);
                    }
                }
            }

            if (!isSuccesful)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

		/// <summary>
		/// Stores the read-only mode for the target in a transaction that the worker begins itself.
		/// </summary>
		public bool UpdateDatabaseReadOnlyModePermission(bool pDatabaseReadOnly)
		{
            IsExternalDBTransaction = false;
            return DBDatabaseReadOnlyModePermission(pDatabaseReadOnly);
		}
        
        /// <summary>
        /// Deletes the target's row in OA_DatabaseReadOnlyMode and, when pDatabaseReadOnly is true,
        /// inserts a single row holding only the target's ID. GetDatabaseReadOnly reads the
        /// presence of that row as read-only.
        /// </summary>
        bool DBDatabaseReadOnlyModePermission(bool pDatabaseReadOnly)
        {
			if(!CheckPropertiesUpdate()) return false;
			
		    MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
		    
			bool isSuccesful = true;
			string TmpSQLString = "";
			string TmpID = "";
			string TmpIDName = "";
			if(OA_DepartmentsID > 0)
			{
				TmpIDName = "OA_DepartmentsID";
				TmpID = OA_DepartmentsID.ToString();
			}
			else
			{
				TmpIDName = "OA_UsersID";
				TmpID = OA_UsersID.ToString();
			}
			
			if(isSuccesful) 
			{
				// Delete all current entries for this user or department
				TmpSQLString = "DELETE [OA_DatabaseReadOnlyMode] WHERE " + TmpIDName + " = " + TmpID;
				if(ActiveDatabase.isDBCompactEdition)
				{
					isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, 0, "", "", 0, false);
				}
				else
				{
					isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oTrans, 0, "", "", 0, false);
				}
				if(pDatabaseReadOnly)
				{
					// Example: department 3 gives INSERT INTO [OA_DatabaseReadOnlyMode]
					// (OA_DepartmentsID) VALUES( 3).
					TmpSQLString = "INSERT INTO [OA_DatabaseReadOnlyMode] (" + TmpIDName + ") VALUES( " + TmpID + ")";
					if(ActiveDatabase.isDBCompactEdition)
					{
						isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, 0, "", "", 0, false);
					}
					else
					{
						isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oTrans, 0, "", "", 0, false);
					}
				}
			}

			if(!isSuccesful) 
			{
			 	MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
				return false;
			}

			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
			return true;
		}

        /// <summary>
        /// Deletes every transaction type marking stored for the target. The grid stays as it is
        /// until Get runs again.
        /// </summary>
        public bool RestoreAccTransUpdatePermissions()
        {
            if (!CheckPropertiesUpdate()) return false;
            if (!CheckSameDeparmtment()) return false;

            bool isSuccesful = true;
            string TmpSQLString = "";
            string TmpID = "";
            string TmpIDName = "";
            if (OA_DepartmentsID > 0)
            {
                TmpIDName = "OA_DepartmentsID";
                TmpID = OA_DepartmentsID.ToString();
            }
            else
            {
                TmpIDName = "OA_UsersID";
                TmpID = OA_UsersID.ToString();
            }

            if (isSuccesful)
            {
                // Delete all current entries for this user or department
                TmpSQLString = "DELETE [OA_TransactionUpdateDisable] WHERE " + TmpIDName + " = " + TmpID;
                if (ActiveDatabase.isDBCompactEdition)
                {
                    isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, 0, "", "", 0, false);
                }
                else
                {
                    isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oTrans, 0, "", "", 0, false);
                }
            }

            if (!isSuccesful)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        /// <summary>
        /// Saves the macro grid in a transaction that the worker begins itself.
        /// </summary>
        public bool UpdateMacroPermission()
        {
            IsExternalDBTransaction = false;
            return DBUpdateMacroPermission();
		}

        /// <summary>
        /// The two overloads below store the caller's SQL Server or Compact transaction on
        /// ActiveDatabase and run the worker in it.
        /// </summary>
        public bool UpdateMacroPermission(SqlTransaction Trans)
        {
            ActiveDatabase.oTrans = Trans;
            IsExternalDBTransaction = true;
            return DBUpdateMacroPermission();
        }

        public bool UpdateMacroPermission(SqlCeTransaction CeTrans)
        {
            ActiveDatabase.oCeTrans = CeTrans;
            IsExternalDBTransaction = true;
            return DBUpdateMacroPermission();
		}

		/// <summary>
		/// Deletes every disabled-macro row stored for the target, giving back all macros except
		/// inherited ones.
		/// </summary>
		public bool RestoreMacroPermissions()
		{
			if(!CheckPropertiesUpdate()) return false;
			if(!CheckSameDeparmtment()) return false;

			bool isSuccesful = true;
			string TmpSQLString = "";
			string TmpID = "";
			string TmpIDName = "";
			if(OA_DepartmentsID > 0)
			{
				TmpIDName = "OA_DepartmentsID";
				TmpID = OA_DepartmentsID.ToString();
			}
			else
			{
				TmpIDName = "OA_UsersID";
				TmpID = OA_UsersID.ToString();
			}

			if(isSuccesful) 
			{
				// Delete all current entries for this user or department
				TmpSQLString = "DELETE [OA_MacroDesable] WHERE " + TmpIDName + " = " + TmpID;
				if(ActiveDatabase.isDBCompactEdition)
				{
					isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, 0, "", "", 0,false);
				}
				else
				{
					isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oTrans, 0, "", "", 0,false);
				}
			}

			if(!isSuccesful) 
			{
			 	MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
				return false;
			}

			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
			return true;			
		}

        /// <summary>
        /// Macro version of DBUpdateTaskPermission. Rows disabled here and not by an ancestor are
        /// collected by OA_MacrosID and stored by Name in OA_MacroDesable.
        /// </summary>
        bool DBUpdateMacroPermission()
        {

			string IDString = "";
			for(int i = 0; i < MacroListDataTable.Rows.Count ; i++)
			{
				if(MacroListDataTable.Rows[i]["Enable"].ToString() == "False"
                    && DBNull.Value.Equals(MacroListDataTable.Rows[i]["DisableMenuFromParentDepartmentsID"]))
				{
					IDString = IDString + (IDString == "" ? "" : ",") + MacroListDataTable.Rows[i]["OA_MacrosID"].ToString();
				}
			}

			if(!CheckPropertiesUpdate()) return false;
			
		    MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
		    
			bool isSuccesful = true;
			string TmpSQLString = "";
			string TmpID = "";
			string TmpIDName = "";
			if(OA_DepartmentsID > 0)
			{
				TmpIDName = "OA_DepartmentsID";
				TmpID = OA_DepartmentsID.ToString();
			}
			else
			{
				TmpIDName = "OA_UsersID";
				TmpID = OA_UsersID.ToString();
			}
			
			if(isSuccesful) 
			{
				// Delete all current entries for this user or department
				TmpSQLString = "DELETE [OA_MacroDesable] WHERE " + TmpIDName + " = " + TmpID;
				if(ActiveDatabase.isDBCompactEdition)
				{
					isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, 0, "", "", 0,false);
				}
				else
				{
					isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oTrans, 0, "", "", 0,false);
				}
				// Set new entries for this user or department

				if(IDString != "")
				{
					// The macro Name is copied from OA_Macros, because GetMacro matches stored
					// rows by Name.
					TmpSQLString = "INSERT INTO [OA_MacroDesable] (" + TmpIDName + ",[Name]) SELECT " + TmpID + ",[Name] FROM [OA_Macros] WHERE [OA_MacrosID] IN (" + IDString + ")";
					if(ActiveDatabase.isDBCompactEdition)
					{
						isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, 0, "", "", 0,false);
					}
					else
					{
						isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oTrans, 0, "", "", 0,false);
					}
				}
			}

			if(!isSuccesful) 
			{
			 	MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
				return false;
			}

			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
			return true;
		}

        /// <summary>
        /// Saves the view grid in a transaction that the worker begins itself.
        /// </summary>
        public bool UpdateViewPermission()
        {
            IsExternalDBTransaction = false;
            return DBUpdateViewPermission();
		}

        public bool UpdateViewPermission(SqlTransaction Trans)
        {
            ActiveDatabase.oTrans = Trans;
            IsExternalDBTransaction = true;
            return DBUpdateViewPermission();
        }

        public bool UpdateViewPermission(SqlCeTransaction CeTrans)
        {
            ActiveDatabase.oCeTrans = CeTrans;
            IsExternalDBTransaction = true;
            return DBUpdateViewPermission();
		}

		/// <summary>
		/// Deletes every view permission row stored for the target.
		/// </summary>
		public bool RestoreViewPermissions()
		{
			if(!CheckPropertiesUpdate()) return false;
			if(!CheckSameDeparmtment()) return false;

		    MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
		    
			bool isSuccesful = true;
			string TmpSQLString = "";
			string TmpID = "";
			string TmpIDName = "";
			if(OA_DepartmentsID > 0)
			{
				TmpIDName = "OA_DepartmentsID";
				TmpID = OA_DepartmentsID.ToString();
			}
			else
			{
				TmpIDName = "OA_UsersID";
				TmpID = OA_UsersID.ToString();
			}

			if(isSuccesful) 
			{
				// Delete all current entries for this user or department
				TmpSQLString = "DELETE [OA_ViewPermissions] WHERE " + TmpIDName + " = " + TmpID;
				if(ActiveDatabase.isDBCompactEdition)
				{
					isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, 0, "", "", 0,false);
				}
				else
				{
					isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oTrans, 0, "", "", 0,false);
				}
			}

			if(!isSuccesful) 
			{
			 	MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
				return false;
			}

			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
			return true;			
		}

        /// <summary>
        /// Replaces the target's rows in OA_ViewPermissions, refusing administrator targets and the
        /// caller's own department. Each view with a filter, an action condition or a denied action
        /// gets one row; a fully allowed view without conditions gets none. A failing insert is
        /// logged, the remaining views are still tried, and the transaction is then rolled back.
        /// </summary>
        bool DBUpdateViewPermission()
        {
			if(!CheckPropertiesUpdate()) return false;
			if(!CheckSameDeparmtment()) return false;
			
		    MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
		    
			bool isSuccesful = true;
			string TmpSQLString = "";
			string TmpID = "";
			string TmpIDName = "";
			if(OA_DepartmentsID > 0)
			{
				TmpIDName = "OA_DepartmentsID";
				TmpID = OA_DepartmentsID.ToString();
			}
			else
			{
				TmpIDName = "OA_UsersID";
				TmpID = OA_UsersID.ToString();
			}

			if(isSuccesful) 
			{
				// Delete all current entries for this user or department
				TmpSQLString = "DELETE [OA_ViewPermissions] WHERE " + TmpIDName + " = " + TmpID;
				if(ActiveDatabase.isDBCompactEdition)
				{
					isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, 0, "", "", 0,false);
				}
				else
				{
					isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oTrans, 0, "", "", 0,false);
				}

				// One statement text serves every view, with only the parameters changing. The
				// target ID is part of the text.
				TmpSQLString = "INSERT INTO [OA_ViewPermissions] (" + TmpIDName + ",[ViewName],[XML_WHERE],[DenyRead],[DenyInsert],[DenyUpdate],[DenyDelete],[XML_InsertCondition],[XML_UpdateCondition],[XML_DeleteCondition])  VALUES (" + TmpID + ",@ViewName,@Wherestring,@DenyRead,@DenyInsert,@DenyUpdate,@DenyDelete,@XML_InsertCondition,@XML_UpdateCondition,@XML_DeleteCondition)";

				// Views are written in grid order, and an error on one view does not stop the
				// loop.
				for(int j = 0; j < ViewListDataTable.Rows.Count ; j++)
				{
					// Example: a view with Read allowed, Update denied and no XML gets a row with
					// DenyUpdate true, the other deny flags false, and empty condition texts.
					if(MyDORVOTRO_Tools.GetStringValue(ViewListDataTable.Rows[j]["XML_WHERE"].ToString()) != ""
					|| MyDORVOTRO_Tools.GetStringValue(ViewListDataTable.Rows[j]["Insert condition XML_WHERE"].ToString()) != ""
					|| MyDORVOTRO_Tools.GetStringValue(ViewListDataTable.Rows[j]["Update condition XML_WHERE"].ToString()) != ""
					|| MyDORVOTRO_Tools.GetStringValue(ViewListDataTable.Rows[j]["Delete condition XML_WHERE"].ToString()) != ""
					|| !MyDORVOTRO_Tools.GetBooleanValue(ViewListDataTable.Rows[j]["Read"].ToString())
					|| !MyDORVOTRO_Tools.GetBooleanValue(ViewListDataTable.Rows[j]["Insert"].ToString())
					|| !MyDORVOTRO_Tools.GetBooleanValue(ViewListDataTable.Rows[j]["Update"].ToString())
					|| !MyDORVOTRO_Tools.GetBooleanValue(ViewListDataTable.Rows[j]["Delete"].ToString()))
					{
						if(ActiveDatabase.isDBCompactEdition)
						{
							// On Compact the insert runs through ExecuteReader, whose reader is
							// closed at once; on SQL Server it runs through ExecuteScalar. In both
							// cases the command is bound to the transaction on ActiveDatabase
							// first.
							SqlCeCommand TmpSqlCeCommand = new SqlCeCommand(TmpSQLString, ActiveDatabase.DBCeConnection);
							TmpSqlCeCommand.Parameters.Add("@ViewName", SqlDbType.NText).Value = MyDORVOTRO_Tools.GetStringValue(ViewListDataTable.Rows[j]["ViewName"].ToString());
							TmpSqlCeCommand.Parameters.Add("@Wherestring", SqlDbType.NText).Value = MyDORVOTRO_Tools.GetStringValue(ViewListDataTable.Rows[j]["XML_WHERE"].ToString());
							// The grid's allow flags are inverted into deny bits. The XML fields
							// are passed as text after GetStringValue.
							TmpSqlCeCommand.Parameters.Add("@DenyRead", SqlDbType.Bit).Value = !MyDORVOTRO_Tools.GetBooleanValue(ViewListDataTable.Rows[j]["Read"].ToString());
							TmpSqlCeCommand.Parameters.Add("@DenyInsert", SqlDbType.Bit).Value = !MyDORVOTRO_Tools.GetBooleanValue(ViewListDataTable.Rows[j]["Insert"].ToString());
							TmpSqlCeCommand.Parameters.Add("@DenyUpdate", SqlDbType.Bit).Value = !MyDORVOTRO_Tools.GetBooleanValue(ViewListDataTable.Rows[j]["Update"].ToString());
							TmpSqlCeCommand.Parameters.Add("@DenyDelete", SqlDbType.Bit).Value = !MyDORVOTRO_Tools.GetBooleanValue(ViewListDataTable.Rows[j]["Delete"].ToString());
							TmpSqlCeCommand.Parameters.Add("@XML_InsertCondition", SqlDbType.NText).Value = MyDORVOTRO_Tools.GetStringValue(ViewListDataTable.Rows[j]["Insert condition XML_WHERE"].ToString());
							TmpSqlCeCommand.Parameters.Add("@XML_UpdateCondition", SqlDbType.NText).Value = MyDORVOTRO_Tools.GetStringValue(ViewListDataTable.Rows[j]["Update condition XML_WHERE"].ToString());
							TmpSqlCeCommand.Parameters.Add("@XML_DeleteCondition", SqlDbType.NText).Value = MyDORVOTRO_Tools.GetStringValue(ViewListDataTable.Rows[j]["Delete condition XML_WHERE"].ToString());
							
							try
							{
                                TmpSqlCeCommand.Transaction = ActiveDatabase.oCeTrans;
                                SqlCeDataReader myReader = TmpSqlCeCommand.ExecuteReader();
								myReader.Close();
							}
							catch(SqlCeException e)
							{
								// Logs the provider's message as a permission error and marks the
								// save as failed, which leads to the rollback after the loop.
								ActiveDatabase.ErrorAdd(51078, "", e.Message, "", ErrorTypeENUM.ErrorType_Permission, "OA_BusinessObject", "Permissions", "CheckProperties","JaldaDor",0);
								isSuccesful = false;
							}
						}
						else
						{
							SqlCommand TmpSqlCommand = new SqlCommand(TmpSQLString, ActiveDatabase.DBConnection);
							TmpSqlCommand.Parameters.Add("@ViewName", SqlDbType.NText).Value = MyDORVOTRO_Tools.GetStringValue(ViewListDataTable.Rows[j]["ViewName"].ToString());
							TmpSqlCommand.Parameters.Add("@Wherestring", SqlDbType.NText).Value = MyDORVOTRO_Tools.GetStringValue(ViewListDataTable.Rows[j]["XML_WHERE"].ToString());
							TmpSqlCommand.Parameters.Add("@DenyRead", SqlDbType.Bit).Value = !MyDORVOTRO_Tools.GetBooleanValue(ViewListDataTable.Rows[j]["Read"].ToString());
							TmpSqlCommand.Parameters.Add("@DenyInsert", SqlDbType.Bit).Value = !MyDORVOTRO_Tools.GetBooleanValue(ViewListDataTable.Rows[j]["Insert"].ToString());
							TmpSqlCommand.Parameters.Add("@DenyUpdate", SqlDbType.Bit).Value = !MyDORVOTRO_Tools.GetBooleanValue(ViewListDataTable.Rows[j]["Update"].ToString());
							TmpSqlCommand.Parameters.Add("@DenyDelete", SqlDbType.Bit).Value = !MyDORVOTRO_Tools.GetBooleanValue(ViewListDataTable.Rows[j]["Delete"].ToString());
							TmpSqlCommand.Parameters.Add("@XML_InsertCondition", SqlDbType.NText).Value = MyDORVOTRO_Tools.GetStringValue(ViewListDataTable.Rows[j]["Insert condition XML_WHERE"].ToString());
							TmpSqlCommand.Parameters.Add("@XML_UpdateCondition", SqlDbType.NText).Value = MyDORVOTRO_Tools.GetStringValue(ViewListDataTable.Rows[j]["Update condition XML_WHERE"].ToString());
							TmpSqlCommand.Parameters.Add("@XML_DeleteCondition", SqlDbType.NText).Value = MyDORVOTRO_Tools.GetStringValue(ViewListDataTable.Rows[j]["Delete condition XML_WHERE"].ToString());

							try
							{
                                TmpSqlCommand.Transaction = ActiveDatabase.oTrans;
                                TmpSqlCommand.ExecuteScalar();
							}
							catch(SqlException e)
							{
								ActiveDatabase.ErrorAdd(51078, "", e.Message, "", ErrorTypeENUM.ErrorType_Permission, "OA_BusinessObject", "Permissions", "CheckProperties","JaldaDor",0);
								isSuccesful = false;
							}
						}
					}
				}
			}

			if(!isSuccesful) 
			{
			 	MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
				return false;
			}

			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
			return true;
		}
		
		/// <summary>
		/// Each of these four toggles one allow flag of a table row and saves the whole grid at
		/// once.
		/// </summary>
		public bool SetTabelReadPermission(int RowIndex)
		{
			return SetReadInserUpdateDeletePermission(RowIndex, "Read");
		}
		
		public bool SetTabelInsertPermission(int RowIndex)
		{
			return SetReadInserUpdateDeletePermission(RowIndex, "Insert");
		}
		
		public bool SetTabelUpdatePermission(int RowIndex)
		{
			return SetReadInserUpdateDeletePermission(RowIndex, "Update");
		}
		
		public bool SetTabelDeletePermission(int RowIndex)
		{
			return SetReadInserUpdateDeletePermission(RowIndex, "Delete");
		}
		
		/// <summary>
		/// Turns the insert condition of one table on with the given XML, or off with the XML
		/// cleared to DBNull, then saves the whole table grid. It is refused for administrator
		/// targets and for the caller's own department.
		/// </summary>
		public bool SetTabelInsertCondition(int RowIndex, string _FilterXML, bool FilterExists = true)
		{
			if(!CheckPropertiesUpdate()) return false;
			if(!CheckSameDeparmtment()) return false;
			
			// Insert condition
			TableListDataTable.Rows[RowIndex]["Insert condition"] = FilterExists;
			// With FilterExists false the XML becomes DBNull, so the save can drop the table's row
			// if nothing else limits it.
			if(FilterExists)
			{
				TableListDataTable.Rows[RowIndex]["Insert condition XML_WHERE"] = _FilterXML;
			}
			else
			{
				TableListDataTable.Rows[RowIndex]["Insert condition XML_WHERE"] = DBNull.Value;
			}
			TableListDataTable.AcceptChanges();

			// The whole table grid is written, not only this row, because the worker replaces all
			// of the target's rows.
			return UpdateTablePermission();
		}

		/// <summary>
		/// Same pattern as SetTabelInsertCondition, for the update condition.
		/// </summary>
		public bool SetTabelUpdateCondition(int RowIndex, string _FilterXML, bool FilterExists = true)
		{
			if(!CheckPropertiesUpdate()) return false;
			if(!CheckSameDeparmtment()) return false;
			
			// Update condition
			TableListDataTable.Rows[RowIndex]["Update condition"] = FilterExists;
			if(FilterExists)
			{
				TableListDataTable.Rows[RowIndex]["Update condition XML_WHERE"] = _FilterXML;
			}
			else
			{
				TableListDataTable.Rows[RowIndex]["Update condition XML_WHERE"] = DBNull.Value;
			}
			TableListDataTable.AcceptChanges();

			return UpdateTablePermission();
		}
		
		/// <summary>
		/// Same pattern as SetTabelInsertCondition, for the delete condition.
		/// </summary>
		public bool SetTabelDeleteCondition(int RowIndex, string _FilterXML, bool FilterExists = true)
		{
			if(!CheckPropertiesUpdate()) return false;
			if(!CheckSameDeparmtment()) return false;
			
			// Delete condition
			TableListDataTable.Rows[RowIndex]["Delete condition"] = FilterExists;
			if(FilterExists)
			{
				TableListDataTable.Rows[RowIndex]["Delete condition XML_WHERE"] = _FilterXML;
			}
			else
			{
				TableListDataTable.Rows[RowIndex]["Delete condition XML_WHERE"] = DBNull.Value;
			}
			TableListDataTable.AcceptChanges();

			return UpdateTablePermission();
		}
		
		/// <summary>
		/// Saves the table grid in a transaction that the worker begins itself.
		/// </summary>
		public bool UpdateTablePermission()
        {
            IsExternalDBTransaction = false;
            return DBUpdateTablePermission();
		}

        public bool UpdateTablePermission(SqlTransaction Trans)
        {
            ActiveDatabase.oTrans = Trans;
            IsExternalDBTransaction = true;
            return DBUpdateTablePermission();
        }

        public bool UpdateTablePermission(SqlCeTransaction CeTrans)
        {
            ActiveDatabase.oCeTrans = CeTrans;
            IsExternalDBTransaction = true;
            return DBUpdateTablePermission();
		}

		/// <summary>
		/// Deletes every table permission row stored for the target.
		/// </summary>
		public bool RestoreTablePermissions()
		{
			if(!CheckPropertiesUpdate()) return false;
			if(!CheckSameDeparmtment()) return false;

		    MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
		    
			bool isSuccesful = true;
			string TmpSQLString = "";
			string TmpID = "";
			string TmpIDName = "";
			if(OA_DepartmentsID > 0)
			{
				TmpIDName = "OA_DepartmentsID";
				TmpID = OA_DepartmentsID.ToString();
			}
			else
			{
				TmpIDName = "OA_UsersID";
				TmpID = OA_UsersID.ToString();
			}

			if(isSuccesful) 
			{
				// Delete all current entries for this user or department
				TmpSQLString = "DELETE [OA_TablePermissions] WHERE " + TmpIDName + " = " + TmpID;
				if(ActiveDatabase.isDBCompactEdition)
				{
					isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, 0, "", "", 0,false);
				}
				else
				{
					isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oTrans, 0, "", "", 0,false);
				}
			}

			if(!isSuccesful) 
			{
			 	MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
				return false;
			}

			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
			return true;			
		}

        /// <summary>
        /// Replaces the target's rows in OA_TablePermissions, refusing administrator targets and
        /// the caller's own department. A table gets one row when this target denies an action that
        /// no ancestor already denies, or sets any action condition. A failed insert is logged, the
        /// loop continues, and the transaction is rolled back.
        /// </summary>
        bool DBUpdateTablePermission()
        {
			if(!CheckPropertiesUpdate()) return false;
			if(!CheckSameDeparmtment()) return false;
			
		    MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
		    
			bool isSuccesful = true;
			string TmpSQLString = "";
			string TmpID = "";
			string TmpIDName = "";
			if(OA_DepartmentsID > 0)
			{
				TmpIDName = "OA_DepartmentsID";
				TmpID = OA_DepartmentsID.ToString();
			}
			else
			{
				TmpIDName = "OA_UsersID";
				TmpID = OA_UsersID.ToString();
			}

			if(isSuccesful) 
			{
				// Delete all current entries for this user or department
				TmpSQLString = "DELETE [OA_TablePermissions] WHERE " + TmpIDName + " = " + TmpID;
				if(ActiveDatabase.isDBCompactEdition)
				{
					isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, 0, "", "", 0,false);
				}
				else
				{
					isSuccesful = MyDORVOTRO_Tools.RunSQLCommand(TmpSQLString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oTrans, 0, "", "", 0,false);
				}

				// The target ID is part of the statement text; everything else is a parameter.
				TmpSQLString = "INSERT INTO [OA_TablePermissions] (" + TmpIDName + ",[TableName],[DenyRead],[DenyInsert],[DenyUpdate],[DenyDelete],[XML_InsertCondition],[XML_UpdateCondition],[XML_DeleteCondition])  VALUES (" + TmpID + ",@TableName,@DenyRead,@DenyInsert,@DenyUpdate,@DenyDelete,@InsertCondition,@UpdateCondition,@DeleteCondition)";

				for(int j = 0; j < TableListDataTable.Rows.Count ; j++)
				{
					// Skips a table when each action is either allowed or already denied by an
					// ancestor and no condition XML is set, because its row would store nothing
					// new. Example: Read false with Parent read exists departmentsID 12, all else
					// allowed and no conditions, is skipped.
					if((MyDORVOTRO_Tools.GetBooleanValue(TableListDataTable.Rows[j]["Read"].ToString())
						|| !System.DBNull.Value.Equals(TableListDataTable.Rows[j]["Parent read exists departmentsID"]))
					&& (MyDORVOTRO_Tools.GetBooleanValue(TableListDataTable.Rows[j]["Insert"].ToString())
						|| !System.DBNull.Value.Equals(TableListDataTable.Rows[j]["Parent insert exists departmentsID"]))
					&& (MyDORVOTRO_Tools.GetBooleanValue(TableListDataTable.Rows[j]["Update"].ToString())
						|| !System.DBNull.Value.Equals(TableListDataTable.Rows[j]["Parent update exists departmentsID"]))
					&& (MyDORVOTRO_Tools.GetBooleanValue(TableListDataTable.Rows[j]["Delete"].ToString())
						|| !System.DBNull.Value.Equals(TableListDataTable.Rows[j]["Parent delete exists departmentsID"]))
					&& MyDORVOTRO_Tools.GetStringValue(TableListDataTable.Rows[j]["Insert condition XML_WHERE"].ToString()) == ""
					&& MyDORVOTRO_Tools.GetStringValue(TableListDataTable.Rows[j]["Update condition XML_WHERE"].ToString()) == ""
					&& MyDORVOTRO_Tools.GetStringValue(TableListDataTable.Rows[j]["Delete condition XML_WHERE"].ToString()) == "")
					{
						continue;
					}
					
					// A deny bit is stored only when the action is off and no ancestor denies it.
					// Example: Read false with no parent gives DenyRead true; Read false with
					// parent 12 gives false.
					bool TmpDenyRead = System.DBNull.Value.Equals(TableListDataTable.Rows[j]["Parent read exists departmentsID"])
						&& !MyDORVOTRO_Tools.GetBooleanValue(TableListDataTable.Rows[j]["Read"].ToString());
					bool TmpDenyInsert = System.DBNull.Value.Equals(TableListDataTable.Rows[j]["Parent insert exists departmentsID"])
						&& !MyDORVOTRO_Tools.GetBooleanValue(TableListDataTable.Rows[j]["Insert"].ToString());
					bool TmpDenyUpdate = System.DBNull.Value.Equals(TableListDataTable.Rows[j]["Parent update exists departmentsID"])
						&& !MyDORVOTRO_Tools.GetBooleanValue(TableListDataTable.Rows[j]["Update"].ToString());
					bool TmpDenyDelete = System.DBNull.Value.Equals(TableListDataTable.Rows[j]["Parent delete exists departmentsID"])
						&& !MyDORVOTRO_Tools.GetBooleanValue(TableListDataTable.Rows[j]["Delete"].ToString());

					if(ActiveDatabase.isDBCompactEdition)
					{
						SqlCeCommand TmpSqlCeCommand = new SqlCeCommand(TmpSQLString, ActiveDatabase.DBCeConnection);
						TmpSqlCeCommand.Parameters.Add("@TableName", SqlDbType.NText).Value = MyDORVOTRO_Tools.GetStringValue(TableListDataTable.Rows[j]["TABLE_NAME"].ToString());
						TmpSqlCeCommand.Parameters.Add("@DenyRead", SqlDbType.Bit).Value = TmpDenyRead;
						TmpSqlCeCommand.Parameters.Add("@DenyInsert", SqlDbType.Bit).Value = TmpDenyInsert;
						TmpSqlCeCommand.Parameters.Add("@DenyUpdate", SqlDbType.Bit).Value = TmpDenyUpdate;
						TmpSqlCeCommand.Parameters.Add("@DenyDelete", SqlDbType.Bit).Value = TmpDenyDelete;
						// The condition cells are passed as they are, so DBNull becomes NULL in
						// the stored row.
						TmpSqlCeCommand.Parameters.Add("@InsertCondition", SqlDbType.NText).Value = TableListDataTable.Rows[j]["Insert condition XML_WHERE"];
						TmpSqlCeCommand.Parameters.Add("@UpdateCondition", SqlDbType.NText).Value = TableListDataTable.Rows[j]["Update condition XML_WHERE"];
						TmpSqlCeCommand.Parameters.Add("@DeleteCondition", SqlDbType.NText).Value = TableListDataTable.Rows[j]["Delete condition XML_WHERE"];
						
						try
						{
							TmpSqlCeCommand.Transaction = ActiveDatabase.oCeTrans;
							SqlCeDataReader myReader = TmpSqlCeCommand.ExecuteReader();
							myReader.Close();
						}
						catch(SqlCeException e)
						{
							ActiveDatabase.ErrorAdd(51078, "", e.Message, "", ErrorTypeENUM.ErrorType_Permission, "OA_BusinessObject", "Permissions", "CheckProperties","JaldaDor",0);
							isSuccesful = false;
						}
					}
					else
					{
						SqlCommand TmpSqlCommand = new SqlCommand(TmpSQLString, ActiveDatabase.DBConnection);
						TmpSqlCommand.Parameters.Add("@TableName", SqlDbType.NText).Value = MyDORVOTRO_Tools.GetStringValue(TableListDataTable.Rows[j]["TABLE_NAME"].ToString());
						TmpSqlCommand.Parameters.Add("@DenyRead", SqlDbType.Bit).Value = TmpDenyRead;
						TmpSqlCommand.Parameters.Add("@DenyInsert", SqlDbType.Bit).Value = TmpDenyInsert;
						TmpSqlCommand.Parameters.Add("@DenyUpdate", SqlDbType.Bit).Value = TmpDenyUpdate;
						TmpSqlCommand.Parameters.Add("@DenyDelete", SqlDbType.Bit).Value = TmpDenyDelete;
						TmpSqlCommand.Parameters.Add("@InsertCondition", SqlDbType.NText).Value = TableListDataTable.Rows[j]["Insert condition XML_WHERE"];
						TmpSqlCommand.Parameters.Add("@UpdateCondition", SqlDbType.NText).Value = TableListDataTable.Rows[j]["Update condition XML_WHERE"];
						TmpSqlCommand.Parameters.Add("@DeleteCondition", SqlDbType.NText).Value = TableListDataTable.Rows[j]["Delete condition XML_WHERE"];

						try
						{
							TmpSqlCommand.Transaction = ActiveDatabase.oTrans;
                            TmpSqlCommand.ExecuteScalar();
						}
						catch(SqlException e)
						{
							ActiveDatabase.ErrorAdd(51078, "", e.Message, "", ErrorTypeENUM.ErrorType_Permission, "OA_BusinessObject", "Permissions", "CheckProperties","JaldaDor",0);
							isSuccesful = false;
						}
					}
				}
			}

			if(!isSuccesful) 
			{
			 	MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
				return false;
			}

			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans); 
			return true;
		}
	
		/// <summary>
		/// Toggles one allow flag of a table row and saves at once. Flags denied by an ancestor
		/// department cannot be toggled. The save's own result is not passed on: true is returned
		/// whenever the guards pass.
		/// </summary>
		bool SetReadInserUpdateDeletePermission(int RowIndex, string FieldName)
		{
			if(!CheckPropertiesUpdate()) return false;
			if(!CheckSameDeparmtment()) return false;
			
			if(!CheckReadInserUpdateDeleteForParentDpartment(RowIndex, FieldName))	return false;
			
			if(MyDORVOTRO_Tools.GetBooleanValue(TableListDataTable.Rows[RowIndex][FieldName].ToString())) 
			{
				// Turning Read off also turns Insert, Update and Delete off, while turning a flag
				// on affects only that flag. Example: toggling Read on a fully allowed row gives
				// all four off; toggling Read again turns only Read back on.
				if(FieldName == "Read")
				{// If deny read then deny all
					TableListDataTable.Rows[RowIndex]["Insert"] = false;
					TableListDataTable.Rows[RowIndex]["Update"] = false;
					TableListDataTable.Rows[RowIndex]["Delete"] = false;
				}
				TableListDataTable.Rows[RowIndex][FieldName] = false;
			}
			else
			{
				TableListDataTable.Rows[RowIndex][FieldName] = true;
			}
			UpdateTablePermission();
			return true;			
		}
		
		/// <summary>
		/// Maps the action name to its parent column and blocks the toggle when that column holds a
		/// department above zero, logging message 51079 with the department's name. The callers
		/// above pass only Read, Insert, Update and Delete.
		/// </summary>
		bool CheckReadInserUpdateDeleteForParentDpartment(int RowIndex, string FieldName)
		{
			string tmpFieldName = "";
			switch(FieldName) 
			{
				case "Read" : tmpFieldName = "Parent read exists departmentsID"; break;
				case "Insert" : tmpFieldName = "Parent insert exists departmentsID"; break;
				case "Update" : tmpFieldName = "Parent update exists departmentsID"; break;
				case "Delete" : tmpFieldName = "Parent delete exists departmentsID"; break;
			}

			// GetIntValue turns the stored department into a number; a value above zero means an
			// ancestor set this deny.
			if(MyDORVOTRO_Tools.GetIntValue(TableListDataTable.Rows[RowIndex][tmpFieldName].ToString())>0)
			{
				string myDepartmentName = "";
				myDepartmentName = MyDORVOTRO_Tools.GetValue("Name", "OA_Departments", "OA_DepartmentsID=" + TableListDataTable.Rows[RowIndex][tmpFieldName].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(51079, "", "<T>First mark this action for mentioned department.</T>"+
				"\n<T>Department</T> [" + myDepartmentName + "]", "", ErrorTypeENUM.ErrorType_Information, "OA_BusinessObject", "Permissions", "dataTreeGridView2_BeforeUpdate", "MelroRo",0);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns false, refusing the change, when IsUserAdministrator reports an administrator
		/// target; that call logs the reason.
		/// </summary>
		bool CheckPropertiesUpdate()
		{// This is called in every update and delete situation
			if(IsUserAdministrator()) return false;
			
			return true;
		}

		/// <summary>
		/// Refuses a change to the caller's own department or to a user in it, by comparing the
		/// target's department with ActiveDatabase.OA_DepartmentsID. The user with ID 1 may still
		/// limit a user of its own department, but not the department itself. Example: a caller in
		/// department 3 targeting department 3 is refused; user 1 targeting user 9 in department 3
		/// is allowed.
		/// </summary>
		public bool CheckSameDeparmtment()
		{
			int TmpSameDepartmentID = OA_DepartmentsID;
			// For a user target the department is read from OA_Users; for a department target the
			// ID is used as it is.
			if(OA_UsersID>0)
			{
				if(ActiveDatabase.isDBCompactEdition)
				{
					TmpSameDepartmentID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_DepartmentsID","OA_Users","OA_UsersID=" + OA_UsersID, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans));
				}
				else
				{
					TmpSameDepartmentID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_DepartmentsID","OA_Users","OA_UsersID=" + OA_UsersID, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans));
				}
			}
			

			if(TmpSameDepartmentID == ActiveDatabase.OA_DepartmentsID)
			{//Must not update users own department
				if(ActiveDatabase.OA_UsersID != 1 
				|| OA_UsersID == 0)
				{
					ActiveDatabase.ErrorAdd(51080, "", "Cannot set permission limitation for your department.", "", ErrorTypeENUM.ErrorType_Permission, "OA_BusinessObject", "Permissions", "CheckProperties","MelroRo",0);
					return false;
				}
			}
			return true;
		}
			 
		/// <summary>
		/// Reports whether the target counts as an administrator that may not be limited; true
		/// means refuse, and message 51080 is logged. Target user ID 1 is always refused. Otherwise
		/// the ParentID of the target department, or of the user's department, is read, and a value
		/// that GetIntValue turns into 0 is refused unless the caller is user 1.
		/// </summary>
		public bool IsUserAdministrator()
		{
			if(OA_UsersID==1) 
			{
				ActiveDatabase.ErrorAdd(51080, "", "Cannot set permission limitation for administrator, which ID is 1.", "", ErrorTypeENUM.ErrorType_Permission, "OA_BusinessObject", "Permissions", "CheckProperties", "MelroRo",0);
				return true;
			}
			
			string TmpString ="";
			// For a department target, the department's own ParentID is read.
			string TmpWhereString = "OA_DepartmentsID=" + OA_DepartmentsID.ToString();
			if(OA_DepartmentsID>0)
			{

				if(ActiveDatabase.isDBCompactEdition)
				{
					TmpString = 
						MyDORVOTRO_Tools.GetValue("ParentID","OA_Departments", TmpWhereString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
				}
				else
				{
					TmpString = 
						MyDORVOTRO_Tools.GetValue("ParentID","OA_Departments", TmpWhereString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
				}
			}
			else
			{
				// For a user target, the department is found through a subquery on OA_Users inside
				// the WHERE clause.
				TmpWhereString = "OA_DepartmentsID IN (SELECT [OA_DepartmentsID] FROM [OA_Users] WHERE [OA_UsersID]=" + OA_UsersID.ToString() +")";
				
				if(ActiveDatabase.isDBCompactEdition)
				{
					TmpString = 
						MyDORVOTRO_Tools.GetValue("ParentID","OA_Departments", TmpWhereString, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
				}
				else
				{
					TmpString = 
						MyDORVOTRO_Tools.GetValue("ParentID","OA_Departments", TmpWhereString, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
				}
			}
			
			// Example: caller user 5 and target department 2 with ParentID 0 gives a refusal. The
			// same target with caller user 1 is allowed, and false is returned.
			if(MyDORVOTRO_Tools.GetIntValue(TmpString)==0 && ActiveDatabase.OA_UsersID != 1) 
			{
				ActiveDatabase.ErrorAdd(51080, "", "Cannot set permission limitation for administrator or administrators department.", "", ErrorTypeENUM.ErrorType_Permission, "OA_BusinessObject", "Permissions", "CheckProperties","MelroRo",0);
				return true;
			}
			
			return false;
		}
		#endregion
	} 
}
