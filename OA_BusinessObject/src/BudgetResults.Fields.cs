namespace OA_BusinessObject
{
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Data.SqlClient;
    using GalmeBex;
    public partial class BudgetResults
    {
        /// <summary>
        /// Passed to the rollback in PreAction to say whether the transaction belongs to the
        /// caller. This object opens none, so an open one always does.
        /// </summary>
        bool IsExternalDBTransaction = true;
        #region public declaration
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        DataTable[] WorkingDataTableForList;
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForPreList;
        DataTable[] WorkingDataTableForPreList;
        #endregion public declaration
        SqlDataAdapter DBSqlDataAdapter = null;
        SqlCeDataAdapter DBCeSqlCeDataAdapter = null;
        DataTable DistinctDates = null;
        private bool DistinctDatesLoaded = false;
        private string AllCombineParenIDs = "";
        /// <summary>
        /// Switches PreAction, the view SQL, the entry filters and the final check into resource
        /// mode. CheckResources sets it only around its own ListFillData call.
        /// </summary>
        bool CalculateResources = false;
        int OA_TransactionsIDForCalculateResources = 0;
        int OA_AgreementsIDForCalculateResources = 0;
        int OA_CurrenciesID = 0;
    }
}
