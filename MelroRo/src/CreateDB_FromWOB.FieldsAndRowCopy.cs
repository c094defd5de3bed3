/*
 * Copies one source data row into a named table of the new database by building SQL text that
 * pairs a comma-separated list of source column names, by position, with a list of target column
 * names. Each value is sent as an N'...' literal. For OA_CashflowCategories the row is first
 * looked up by the value of its first listed field, and an existing match is updated instead of
 * inserted. A second helper scans a table for its largest level number.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Data;
using OA_BusinessObject;

namespace MelroRo
{
    public partial class CreateDB_FromWOB : IDisposable
    {
        public string ErrorDescription = "";
        private string RegCurrIDs = "1,2";
        private string XML_Path = "";
        private string WOB_Folder = "";
        private string NewDatabaseName = "";
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        MelroRo_Tools MyMelroRo_Tools = new MelroRo_Tools();
        OA_BusinessObject.Users MyUsers = new Users();
        OA_BusinessObject.Currency MyCurrency = new Currency();
        OA_BusinessObject.Person MyPerson = new Person();
        OA_BusinessObject.City MyCity = new City();
        DataTable CityDT = new DataTable();
        string PrevousCity = "";
        OA_BusinessObject.Banks MyBanks = new Banks();
        DataTable BanksDT = new DataTable();
        string PrevousBankCode = "";
        string OwnerAddress = "";
        DataTable ItemUnits = new DataTable();
        DataTable Accounts = new DataTable();
        DataTable DBMAccounts = new DataTable();
        string UserName = "";
        List<string> TreePointTransactionID = new List<string>();
        List<string> OrganizationList = new List<string>();
        List<string> PersonList = new List<string>();
        List<string> EmployeeList = new List<string>();
        List<string> FixedAssetsList = new List<string>();
        List<string> Stats = new List<string>();
        bool MultiCurrency = true;
        DataTable SalaryAccounts = new DataTable();
        DataTable SalaryResultFields = new DataTable();
        DataTable OA_SystemOptions = new DataTable();
        DataTable ManufacturingAccounts = new DataTable();
        string OwnerApp = "";
        System.Diagnostics.Stopwatch ProcessSW = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// Returns false as soon as ErrorAnalizer reports false after a command, and true
        /// otherwise. Each name in WOB_Fields must be a column of DR's table, and OA_Fields must
        /// name the targets in the same order.
        /// </summary>
        private bool LoopByRows(DataRow DR, string OA_TableName, string WOB_Fields, string OA_Fields)
        {
            string FieldValues = "";

            //ساخت رکورد
            foreach (string Field in WOB_Fields.Split(','))
                FieldValues += (FieldValues == "" ? "" : ",") + "N'" + DR[Field].ToString().Replace("'", "''") + "'";

            // Every other table gets a plain INSERT with no duplicate check.
            if (OA_TableName != "OA_CashflowCategories")
            {
                MyORIS_Tools.RunSQLCommand("INSERT INTO [" + OA_TableName + "] (" + OA_Fields + ") VALUES (" + FieldValues + ")", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);

                if (!ErrorAnalizer())
                    return false;
            }
            else
            {
                // The lookup keys only on the first WOB field's value, matched against Abridgment.
                // An empty result means no match, so a new row is inserted.
                string DataID;

                //بررسی وجود رکورد
                DataID = MyORIS_Tools.GetValue("SELECT OA_CashflowCategoriesID FROM [OA_CashflowCategories] WHERE Abridgment = N'" + DR[WOB_Fields.Split(',')[0]].ToString().Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);

                //ثبت رکورد جدید
                if (DataID == "")
                {
                    MyORIS_Tools.RunSQLCommand("INSERT INTO [" + OA_TableName + "] (" + OA_Fields + ") VALUES (" + FieldValues + ")", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);

                    if (!ErrorAnalizer())
                        return false;
                }
                else
                {
                    // The value list is rebuilt as a SET clause. For example, WOB "Code,Title" and
                    // OA "Abridgment,Name" with Code = A'1 give [Abridgment] = N'A''1', followed
                    // by [Name] = N'...'.
                    FieldValues = "";
                    string[] OA_Fields_Array = OA_Fields.Split(',');

                    // The loop runs over the WOB field count, so a shorter OA_Fields list throws
                    // IndexOutOfRangeException.
                    for (int i = 0; i < WOB_Fields.Split(',').Length; i++)
                        FieldValues += (FieldValues == "" ? "" : ",") + "[" + OA_Fields_Array[i] + "] = N'" + DR[WOB_Fields.Split(',')[i]].ToString().Replace("'", "''") + "'";

                    // DataID is placed unquoted because it is the ID value read back by the lookup
                    // above.
                    MyORIS_Tools.RunSQLCommand("UPDATE [OA_CashflowCategories] SET " + FieldValues + " WHERE OA_CashflowCategoriesID = " + DataID, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);

                    if (!ErrorAnalizer())
                        return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns 0 for an empty table and never returns less than 0, since MaxLevel only rises.
        /// Levels 1, 3 and 2 yield 3.
        /// </summary>
        private int DetectMaxLevel(DataTable SourceTD, string LevelFieldName)
        {
            int MaxLevel = 0;
            foreach (DataRow DR in SourceTD.Rows)
                if (MaxLevel < MyORIS_Tools.GetIntValue(DR[LevelFieldName].ToString()))
                    MaxLevel = MyORIS_Tools.GetIntValue(DR[LevelFieldName].ToString());
            return MaxLevel;
        }
    }
}
