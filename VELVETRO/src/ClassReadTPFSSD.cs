/*
 * Loads eight lookup tables for one task-menu item and one style table name in a single batch
 * read. ReadTPFSSD first checks its inputs and that a connection is open. It then builds eight
 * SELECT strings: four for task-menu entries backed by macros of types 1, 2, 3 and 6, and four for
 * OA_Styles rows of types 2, 3, 1 and 6. It passes these, with a matching DataTable array, to
 * ORIS_Tools.ReadDataFromDatabase and returns the filled tables through its ref parameters. The
 * ORIS_Tools instance lives as long as this object and is released in Dispose.
 */
using System;
using System.Data;
using OA_BusinessObject;
using GalmeBex;
using System.IO;
using System.Reflection;

namespace VELVETRO
{
    public class ClassReadTPFSSD : IDisposable
    {
        #region Variables

        /// <summary>
        /// Runs the batch read and, on failure, exposes the error number, description and command
        /// that are copied into the database error list.
        /// </summary>
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Each slot n holds one SELECT whose result lands in WorkingDataTableForList[n]; the two
        /// arrays are rebuilt on every call that passes validation.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;

        #endregion



        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                MyORIS_Tools.Dispose();
                // Only the array reference is dropped; tables already assigned to the caller's ref
                // arguments stay reachable through them.
                WorkingDataTableForList = null;
            }
        }
        #endregion



        #region ReadTPFSSD
        /// <summary>
        /// Returns true only when all eight tables were read, and on any false return the ref
        /// arguments keep their incoming values. A null StyleName throws at the Trim below, because
        /// the empty-string check does not catch it.
        /// </summary>
        public bool ReadTPFSSD(ref DataTable ToolBarButtonsDataTable, ref DataTable ReportsDataTable, ref DataTable FiltrsDataTable, ref DataTable SortsDataTable, ref DataTable StyleDataTable, ref DataTable DrillDownsDataTable, ref DataTable GroupDataTable, ref DataTable ImportMacrosDataTable, DataBase ActiveDatabase = null, string TaskMenuGUID = "", string StyleName = "")
        {

            // A whitespace-only style name passes this check and becomes empty after Trim further
            // down.
            if (StyleName == "")
            {
                return false;
            }


            if (ActiveDatabase == null)
            {
                return false;
            }


            Boolean IsConnectionValid = false;

            // A Compact Edition connection counts only when isDBCompactEdition is set, while the
            // regular connection counts whenever it is open; either one is enough.
            if (ActiveDatabase.DBCeConnection != null && ActiveDatabase.DBCeConnection.State == ConnectionState.Open && ActiveDatabase.isDBCompactEdition)
            {
                IsConnectionValid = true;
            }

            if (ActiveDatabase.DBConnection != null && ActiveDatabase.DBConnection.State == ConnectionState.Open)
            {
                IsConnectionValid = true;
            }

            if (IsConnectionValid == false)
            {
                return false;
            }

            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[8];
            WorkingDataTableForList = new DataTable[8];



            String MHide = "";

            // For non-administrators, macro names listed in OA_MacroDesable for the user or for
            // any department in DepartmentAncestryIDs are excluded. DepartmentAncestryIDs is
            // placed inside IN(...), so it is expected to be a comma-separated ID list, and this
            // text is appended to all four task-menu queries.
            if (ActiveDatabase.UserIsAdministrator == false)
            {
                MHide = " AND [M].[Name] NOT IN (SELECT [Name] FROM [OA_MacroDesable] WHERE [OA_UsersID]=" + ActiveDatabase.OA_UsersID + " OR [OA_DepartmentsID] IN(" + ActiveDatabase.DepartmentAncestryIDs  + "))";

            }

            // Trims the value and doubles each single quote so it fits inside a quoted SQL
            // literal, so a'b becomes a''b.
            String SafeTaskMenuGUID = TaskMenuGUID.Trim().Replace("'", "''");
            String SafeStyleName = StyleName.Trim().Replace("'", "''");



            // Slot 0 selects the children of the task-menu item with this GUID whose macro has
            // MacroType 1 and is not hidden, ordered by SequenceNumber. Because the WHERE clause
            // tests [M] columns, menu rows without a macro are dropped despite the RIGHT JOIN.
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT [T].[Image],[T].[MenuText],[T].[DLL],[T].[FormName],[M].[Name] AS [Macro] " +
                                                               "FROM [OA_Macros] AS [M] " +
                                                               "RIGHT JOIN [OA_TaskMenu] AS [T] ON [M].[OA_MacrosID]=[T].[OA_MacrosID] " +
                                                               "WHERE [M].[MacroType]=1 " +
                                                               "AND ([M].[Hide]=0 OR [M].[Hide] IS NULL) " +
                                                               "AND [T].[ParentID] IN (SELECT [OA_TaskMenuID] FROM [OA_TaskMenu] WHERE [GUID]='" + SafeTaskMenuGUID + "')" +
                                                                MHide +
                                                               " ORDER BY [T].[SequenceNumber]";



            // Slot 1 is the same query for MacroType 2 and also returns the macro's IsDefault
            // flag.
            MySaveDataToDatabaseForList[1].SQL_SELECT_String = "SELECT [T].[Image],[T].[MenuText],[T].[DLL],[T].[FormName],[M].[IsDefault],[M].[Name] AS [Macro] " +
                                                               "FROM [OA_Macros] AS [M] " +
                                                               "RIGHT JOIN [OA_TaskMenu] AS [T] ON [M].[OA_MacrosID]=[T].[OA_MacrosID] " +
                                                               "WHERE [M].[MacroType]=2 " +
                                                               "AND ([M].[Hide]=0 OR [M].[Hide] IS NULL) " +
                                                               "AND [T].[ParentID] IN (SELECT [OA_TaskMenuID] FROM [OA_TaskMenu] WHERE [GUID]='" + SafeTaskMenuGUID + "')" +
                                                               MHide + 
                                                               " ORDER BY [T].[SequenceNumber]";


            // Slots 2, 3, 4 and 6 read OA_Styles for this table name with StyleType 2, 3, 1 and 6
            // respectively.
            MySaveDataToDatabaseForList[2].SQL_SELECT_String = "SELECT [Style],[Description],[IsDefaultStyle] FROM [OA_Styles] WHERE [StyleType]=2 AND [TableName]='" + SafeStyleName + "'";

            MySaveDataToDatabaseForList[3].SQL_SELECT_String = "SELECT [Style],[Description],[IsDefaultStyle] FROM [OA_Styles] WHERE [StyleType]=3 AND [TableName]='" + SafeStyleName + "'";


            MySaveDataToDatabaseForList[4].SQL_SELECT_String = "SELECT [Style],[Description],[IsDefaultStyle] FROM [OA_Styles] WHERE [StyleType]=1 AND [TableName]='" + SafeStyleName + "'";

            MySaveDataToDatabaseForList[5].SQL_SELECT_String = "SELECT [T].[Image],[T].[MenuText],[T].[DLL],[T].[FormName],[M].[Name] AS [Macro] " +
                                                               "FROM [OA_Macros] AS [M] " +
                                                               "RIGHT JOIN [OA_TaskMenu] AS [T] ON [M].[OA_MacrosID]=[T].[OA_MacrosID] " +
                                                               "WHERE [M].[MacroType]=3 " +
                                                               "AND ([M].[Hide]=0 OR [M].[Hide] IS NULL) " +
                                                               "AND [T].[ParentID] IN (SELECT [OA_TaskMenuID] FROM [OA_TaskMenu] WHERE [GUID]='" + SafeTaskMenuGUID + "')" +
                                                               MHide +
                                                               " ORDER BY [T].[SequenceNumber]";

            MySaveDataToDatabaseForList[6].SQL_SELECT_String = "SELECT [Style],[Description],[IsDefaultStyle] FROM [OA_Styles] WHERE [StyleType]=6 AND [TableName]='" + SafeStyleName + "'";


            MySaveDataToDatabaseForList[7].SQL_SELECT_String = "SELECT [T].[Image],[T].[MenuText],[T].[DLL],[T].[FormName],[M].[Name] AS [Macro] " +
                                                               "FROM [OA_Macros] AS [M] " +
                                                               "RIGHT JOIN [OA_TaskMenu] AS [T] ON [M].[OA_MacrosID]=[T].[OA_MacrosID] " +
                                                               "WHERE [M].[MacroType]=6 " +
                                                               "AND ([M].[Hide]=0 OR [M].[Hide] IS NULL) " +
                                                               "AND [T].[ParentID] IN (SELECT [OA_TaskMenuID] FROM [OA_TaskMenu] WHERE [GUID]='" + SafeTaskMenuGUID + "')" +
                                                               MHide +
                                                               " ORDER BY [T].[SequenceNumber]";


            // Both connection and transaction pairs are passed along with the command timeout. On
            // failure the error is logged with the assembly file name, the class name and
            // "ListRefresh", and no output is assigned.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "", 0);
                return false;
            }


            // The slot index fixes each output: for example, the StyleType 1 query in slot 4 goes
            // to StyleDataTable, and the StyleType 6 query in slot 6 goes to GroupDataTable.
            ToolBarButtonsDataTable = WorkingDataTableForList[0];
            ReportsDataTable = WorkingDataTableForList[1];
            FiltrsDataTable = WorkingDataTableForList[2];
            SortsDataTable = WorkingDataTableForList[3];
            StyleDataTable = WorkingDataTableForList[4];
            DrillDownsDataTable = WorkingDataTableForList[5];
            GroupDataTable = WorkingDataTableForList[6];
            ImportMacrosDataTable = WorkingDataTableForList[7];

            return true;
        }
        #endregion
    }
}
