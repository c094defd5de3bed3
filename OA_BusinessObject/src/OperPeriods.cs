/*
 * Builds the operation periods list as one flat table that mixes departments and users, each
 * joined to its period row when it has one. ListFillData only stores the database handle and hands
 * over to ListRefresh, so ListRefresh relies on ActiveDatabase having been set first. A failed
 * read is logged on the database's error list and reported as false rather than thrown.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// The operation periods list of FormOperPeriod: one row per department (ID = OA_DepartmentsID,
    /// ParentID = the department above) and one per user (ID = -OA_UsersID, ParentID = the user's
    /// department), each with its OA_OperPeriods row (Type, DateFrom, DateTo) when it has one.
    /// </summary>
    public class OperPeriods : IDisposable
    {
        /// <summary>
        /// Helper instance kept for the object's whole lifetime; Dispose releases it.
        /// </summary>
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private DataBase ActiveDatabase;
        public string ViewName = "ViewOA_OperPeriods";
        public string TableName = "OA_OperPeriods";
        public string IDFieldName = "OA_OperPeriodsID";

        public void Dispose()
        {
            MyDORVOTRO_Tools.Dispose();
        }

        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, ref DataTable FieldDescription, int SELECT_TOP_RecordsCount = 0, int PageNumber = 0)
        {
            ActiveDatabase = pActiveDatabase;
            return ListRefresh(ref ListDataTable, ref FieldDescription);
        }

        public bool ListRefresh(ref DataTable ListDataTable, ref DataTable FieldDescription)
        {
            // The same period column list goes into both halves of the UNION ALL, so both halves
            // keep the same column order and types.
            string Periods = "[OA_OperPeriods].[OA_OperPeriodsID],[OA_OperPeriods].[Type],[OA_OperPeriods].[DateFrom],[OA_OperPeriods].[DateTo]";
            // Users get a negated ID so they cannot clash with department IDs in the shared ID
            // column (department 5 stays 5, user 5 becomes -5). The LEFT JOINs keep rows without a
            // period, with NULL Type and dates. A department or user with several period rows
            // appears once per row.
            string SQL = "SELECT [OA_Departments].[OA_DepartmentsID] AS [ID],[OA_Departments].[ParentID],[OA_Departments].[Name]," + Periods +
                ",[OA_Departments].[OA_DepartmentsID],NULL AS [OA_UsersID],N'' AS [Operation period] FROM [OA_Departments] LEFT JOIN [OA_OperPeriods] ON [OA_OperPeriods].[OA_DepartmentsID]=[OA_Departments].[OA_DepartmentsID]" +
                " UNION ALL SELECT -[OA_Users].[OA_UsersID] AS [ID],[OA_Users].[OA_DepartmentsID] AS [ParentID],[OA_Users].[UserName] AS [Name]," + Periods +
                ",NULL AS [OA_DepartmentsID],[OA_Users].[OA_UsersID],N'' AS [Operation period] FROM [OA_Users] LEFT JOIN [OA_OperPeriods] ON [OA_OperPeriods].[OA_UsersID]=[OA_Users].[OA_UsersID]";
            // Fills the caller's table through the current connections and transactions of
            // ActiveDatabase.
            if (!MyDORVOTRO_Tools.FillDataTableFromDatabase(SQL, ListDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
            {
                // Logs the helper's error number, description and failing command.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "MelroRo");
                return false;
            }
            return true;
        }
    }
}
