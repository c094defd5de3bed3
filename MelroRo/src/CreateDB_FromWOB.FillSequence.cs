/*
 * Drives the final load of a new database from the tables in WOB_DataSet. FillDataCEDatabase calls
 * a long fixed chain of Fill_ and corrector steps, each reading one or more WOB_DataSet tables,
 * and stops at the first step that returns false. Between most steps ReopernDatabase closes and
 * reopens the SQL Server Compact connection; against a full SQL Server it does nothing. Every SQL
 * command goes through MyORIS_Tools, and ErrorAnalizer turns the tools' last error number into an
 * entry in NewDataBase's error list and a false result that callers pass upward. A temporary
 * WOB_RelatedDocNumber column on OA_Entries exists from the start of the load until
 * Relate_FIFOLIFO has used it, and WOBConvertorStatus in OA_Parameters is set to 'TRUE' only after
 * every step has succeeded.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace MelroRo
{
    public partial class CreateDB_FromWOB : IDisposable
    {
        #region Prologue

        /// <summary>
        /// Returns true only when every step has succeeded and the statistics dialog has been
        /// shown. Any false step ends the method at once, so later tables are never filled after a
        /// failed one and the converter status stays 'FALSE'.
        /// </summary>
        private bool FillDataCEDatabase()
        {
            // Starts the progress display that each successful Fill_ or corrector step below
            // advances with Progress(); the failure branches close it with ProgressFinish and
            // clear the status bar label.
            MyDORVOTRO_Interface.ProgressStart(47, "");
            // NewDataBase's action-log flag is switched off for the whole bulk load; nothing in
            // this method switches it back on.
            NewDataBase.MakeActionLog = false;

            // Relate_FIFOLIFO selects OA_Entries.WOB_RelatedDocNumber, so this column has to exist
            // until that step has finished; it is dropped again right after it. The result of this
            // command is not checked with ErrorAnalizer.
            MyORIS_Tools.RunSQLCommand("ALTER TABLE [OA_Entries] ADD [WOB_RelatedDocNumber] nvarchar(255)",
                                     NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);

            // Marks the conversion as unfinished; only the call near the end writes 'TRUE', so any
            // early return leaves 'FALSE' in OA_Parameters.
            SetWOBConvertorStatus(false);

            // Default second register currency handed to Fill_CRT; it is replaced only when the
            // license is the dual-currency type and the user confirms a choice.
            string DEFAULTRegisterCurrency = "2";
            // HaspDetect is called before LicenseType is tested on the next line.
            HaspDetect();

            if (LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
            {
                // Base currency shown in the selection form; it stays "GEL" unless the first DTD
                // row supplies a MON_TYPE.
                string cBase = "GEL";
                System.Data.DataTable cTable = new System.Data.DataTable();
                // The DataTableCollection string indexer returns null for a missing table, so a
                // missing CRT or DTD table throws here and the empty catch keeps the default
                // "GEL".
                try { if (WOB_DataSet.Tables["CRT"].Rows.Count != 0) cBase = WOB_DataSet.Tables["DTD"].Rows[0]["MON_TYPE"].ToString(); }
                catch { }
                // When CURRENCY is missing or empty the form receives an empty DataTable instead.
                try { if (WOB_DataSet.Tables["CURRENCY"].Rows.Count != 0) cTable = WOB_DataSet.Tables["CURRENCY"]; }
                catch { }
                FormSelectSecondRegisterCurrency CurrencyForm = new FormSelectSecondRegisterCurrency(MyDORVOTRO_Interface, cBase, cTable);
                // Cancelling the currency form aborts the whole conversion before any table has
                // been filled.
                if (CurrencyForm.ShowDialog() != DialogResult.OK)
                    return false;
                DEFAULTRegisterCurrency = CurrencyForm.RegisterCurrency2;
            }

            // Every step uses the same pattern: on false, close the progress display, clear the
            // status bar label and return false; on true, advance the progress display by one.
            if (!Fill_BANK("BANK", "OA_Banks"))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            // The source and target column lists are written in the same order, CODE beside Code
            // and NAME beside Name.
            if (!Fill_TABLE("TaxDepCodes", "OA_BankTransfersTaxDepartCodes", "CODE,NAME", "Code,Name"))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!Fill_TABLE("TransitCodes", "OA_BankTransfersTransitCodes", "CODE,NAME", "Code,Name"))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!Fill_TABLE("TreasuryCodes", "OA_BankTransfersTreasuryCodes", "CODE,NAME", "Code,Name"))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!Fill_CashFlowCategories(WOB_DataSet.Tables["Category"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!Fill_Department())
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!Fill_Users(WOB_DataSet.Tables["USERS"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!Fill_Comment(WOB_DataSet.Tables["TASKS"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!Fill_CostCentre(WOB_DataSet.Tables["PRJ_NAME"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            // Currency rows come from CURRENCY, with MON_TYPE written beside Currency and NAME
            // beside Name.
            if (!Fill_TABLE("CURRENCY", "OA_Currencies", "MON_TYPE,NAME", "Currency,Name"))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();

            // Fill_CRT receives both CRT and DTD plus the register currency chosen above (or the
            // default "2").
            if (!Fill_CRT(WOB_DataSet.Tables["CRT"], WOB_DataSet.Tables["DTD"], DEFAULTRegisterCurrency))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            // ReopernDatabase recycles the Compact Edition connection between heavy steps; when it
            // fails it logs the SqlCeException itself and the method returns without the
            // ProgressFinish call the other failure branches make.
            if (!ReopernDatabase()) return false;
            if (!Fill_RATE(WOB_DataSet.Tables["RATE"], WOB_DataSet.Tables["DTD"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            // STOCK is read by three separate steps: units here, stock items next, and fixed-asset
            // accounts later.
            if (!Fill_UNITS(WOB_DataSet.Tables["STOCK"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!Fill_FORMULAS(WOB_DataSet.Tables["WOB_INI"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_STOCK(WOB_DataSet.Tables["STOCK"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_ORGANIZATION(WOB_DataSet.Tables["TOO"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_ORGANIZATION_BANKE(WOB_DataSet.Tables["TOOACC"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            // TOO feeds both the organizations step and this phone step, which runs after the
            // organization bank step.
            if (!Fill_ORGANIZATION_PHONES(WOB_DataSet.Tables["TOO"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!Fill_EMPLOYEE_DEPARTMENT(WOB_DataSet.Tables["SECTIONS"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_EMPLOYEE_POSITION_TITLE(WOB_DataSet.Tables["KDR"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_PERSON(WOB_DataSet.Tables["KDR"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_SALARY(WOB_DataSet.Tables["SALPAR"], WOB_DataSet.Tables["KDR_SAL"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_SALARYARCHIVEHEAD(WOB_DataSet.Tables["SALPAR"], WOB_DataSet.Tables["ARC_HED"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_SALARYARCHIVE(WOB_DataSet.Tables["ARC_SAL"], WOB_DataSet.Tables["ARC_HED"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_ITEMSADDITIONS(WOB_DataSet.Tables["LSTO"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_BANKS(WOB_DataSet.Tables["TOOACC"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_ACCOUNTS(WOB_DataSet.Tables["ACC_NAME"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_FixedAssetsAccounts(WOB_DataSet.Tables["STOCK"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_PROFITLOSS(WOB_DataSet.Tables["MOGACC"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!Fill_TRIALBALANCEACCOUNTS(WOB_DataSet.Tables["BALACC"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!Fill_TRIALBALANCECATEGORIES(WOB_DataSet.Tables["BALSAXE"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!Fill_TRIALBALANCERELATIONS(WOB_DataSet.Tables["BALOPER"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!Fill_CASHFLOWACCOUNTS(WOB_DataSet.Tables["CASHACC"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!Fill_OPERATIONALPERIOD(WOB_DataSet.Tables["DTD"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_STARTBALANCES(WOB_DataSet.Tables["ACC_YEAR"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_MANAGERIALENTRIES(WOB_DataSet.Tables["SUPPLGOODS"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            // DOCUMENTS is read by six steps in a row, each presumably picking its own document
            // kind: two bank-transfer steps, cash outlay, cash income, supply operations and,
            // later, proforma invoices.
            if (!Fill_BANK_TRANSFERS(WOB_DataSet.Tables["DOCUMENTS"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_BANK_TRANSFERS_FOREIGN(WOB_DataSet.Tables["DOCUMENTS"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_CASH_OUTLAY(WOB_DataSet.Tables["DOCUMENTS"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_CASH_INCOME(WOB_DataSet.Tables["DOCUMENTS"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_SUPPLYOPERATIONS(WOB_DataSet.Tables["DOCUMENTS"], WOB_DataSet.Tables["INVOICEADDITION"], WOB_DataSet.Tables["LSTO"], WOB_DataSet.Tables["STOCK"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            // Entries are built from WIRING together with TRE_WIR.
            if (!Fill_ENTRIES(WOB_DataSet.Tables["WIRING"], WOB_DataSet.Tables["TRE_WIR"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_PRODUCTS(WOB_DataSet.Tables["DBMProducts"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_MATERIALS(WOB_DataSet.Tables["DBMDesign"], WOB_DataSet.Tables["DBMMaterials"], WOB_DataSet.Tables["DBMProducts"], WOB_DataSet.Tables["DBMUnitRelations"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            // The three corrector steps take no WOB_DataSet table and run only after products and
            // materials are loaded.
            if (!Fill_AccountsCorrector())
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ParentWriteOffMethodCorrector())
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!Fill_ItemsCorrector())
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            if (!Fill_PROFORMAINVOICE(WOB_DataSet.Tables["DOCUMENTS"], WOB_DataSet.Tables["LSTO"]))
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();
            if (!ReopernDatabase()) return false;
            // Runs after every entry-producing step, because it matches entries across all of
            // OA_Entries by document number and account.
            if (!Relate_FIFOLIFO())
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; } else MyDORVOTRO_Interface.Progress();

            // The temporary column is removed once Relate_FIFOLIFO is done; this command's result
            // is not checked either.
            MyORIS_Tools.RunSQLCommand("ALTER TABLE [OA_Entries] DROP COLUMN [WOB_RelatedDocNumber]",
                                      NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);

            // The steps from here on do not advance the progress display; they only close it on
            // failure.
            if (!SetHasEntries())
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }

            // Salary accounts are restored after Fill_ACCOUNTS, because each row is resolved to an
            // OA_AccountsID from the accounts now in the database.
            if (!RestoreSalaryAccounts())
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }

            if (!RestoreSystemOptions())
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }

            if (!RestoreManufacturingAccounts())
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }

            if (!TrimCostCentreTableNameField())
            { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }

            MyDORVOTRO_Interface.ProgressFinish();

            MyDORVOTRO_Interface.SetStatusBarLabel("");

            SetWOBConvertorStatus(true);

            // Stats entries are comma-joined strings of label, value and unit, read by
            // FormConverterStats. For a run of 1 h 5 min 3 s the entry is "Time,1 h. 5 min. 3
            // sec."; TimeSpan.Hours drops whole days.
            ProcessSW.Stop();
            TimeSpan ts = ProcessSW.Elapsed;
            Stats.Add("Time," + ts.Hours + " h. " + ts.Minutes + " min. " + ts.Seconds + " sec.");
            // Sums the byte sizes of every *.TPS file in WOB_Folder and converts to MB, e.g. files
            // of 1,048,576 and 524,288 bytes give 1.5, shown as "1.50".
            double DbLength = ((double)Directory.GetFiles(WOB_Folder, "*.TPS").Sum(t => (new FileInfo(t).Length))) / (1024.0 * 1024.0);
            Stats.Add("WOB_length," + DbLength.ToString("0.00") + ",MB.");

            DbLength = 0;
            // For Compact Edition the size is that of the .sdf file under the application's Data
            // folder.
            if (NewDataBase.isDBCompactEdition)
                DbLength = new FileInfo(Application.StartupPath + "\\Data\\" + NewDatabaseName + ".sdf").Length / (1024.0 * 1024.0);
            else
            {
                // sys.master_files.size counts 8 KB pages, so SUM(size)*8/1024 gives MB: 1280
                // pages become 10 MB. Single quotes in the database name are doubled before it is
                // placed in the literal.
                string GetValueCommand = "SELECT CONVERT(VARCHAR,SUM(CONVERT(float,size))*8/1024) AS [Total disk space] FROM sys.databases JOIN " +
                                      "sys.master_files ON sys.databases.database_id=sys.master_files.database_id WHERE sys.databases.name = '" + NewDatabaseName.Replace("'", "''") + "' GROUP BY sys.databases.name";
                string Value = MyORIS_Tools.GetValue(GetValueCommand, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                DbLength = MyORIS_Tools.GetDoubleValue(Value,8);
            }

            Stats.Add("OA_length," + DbLength.ToString("0.00") + ", MB.");

            FormConverterStats StatsForm = new FormConverterStats(Stats, MyDORVOTRO_Interface);
            StatsForm.ShowDialog();

            // Even on the success path, NewDataBase is passed to ShowErrorMessage last, after the
            // statistics dialog has closed.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, NewDataBase, "MelroRo", true);
            return true;
        }
        /// <summary>
        /// Strips leading and trailing spaces from every OA_CostCentre name, e.g. "  Main  "
        /// becomes "Main", and reports failure through ErrorAnalizer.
        /// </summary>
        private bool TrimCostCentreTableNameField()
        {
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_CostCentre] SET [Name] = LTRIM(RTRIM([Name]))",
                                         NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
            if (!ErrorAnalizer())
                return false;
            return true;
        }
        /// <summary>
        /// Writes the literal string 'TRUE' or 'FALSE' into WOBConvertorStatus. The UPDATE has no
        /// WHERE clause, so every OA_Parameters row is changed, and the result is not checked.
        /// </summary>
        private void SetWOBConvertorStatus(bool status)
        {
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Parameters] SET [WOBConvertorStatus] = '" + (status ? "TRUE" : "FALSE") + "'",
                                         NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
        }

        #endregion Prologue

        #region SQLServerCe tables etc

        /// <summary>
        /// Only acts for Compact Edition; otherwise it returns true at once. Only a SqlCeException
        /// gives false, and other exception types are not caught here.
        /// </summary>
        private bool ReopernDatabase()
        {
            if (NewDataBase.isDBCompactEdition)
            {
                string DATASOURCE = "";
                string ERROR = "";
                try
                {
                    // The database path is read before Close, and the connection string is then
                    // reduced to just that Data Source.
                    DATASOURCE = NewDataBase.DBCeConnection.Database;
                    NewDataBase.DBCeConnection.Close();
                    NewDataBase.DBCeConnection.ConnectionString = "Data Source = " + DATASOURCE;
                    // The reconnect target is the data source with OwnerApp upper-cased and
                    // appended, limited by MaxCEDatabaseSize. When DatabaseConnection returns
                    // false and error 51108 is on NewDataBase's list (the lookup gives -1 when
                    // absent), ErrorClear is called; in either case the method goes on to return
                    // true.
                    if (!MyORIS_Tools.DatabaseConnection(ref NewDataBase.DBCeConnection, DATASOURCE + OwnerApp.ToUpper(), MaxCEDatabaseSize))
                        if (NewDataBase.Error_IsErrorNumberExists(51108) != -1)
                            NewDataBase.ErrorClear();
                }
                catch (SqlCeException ex)
                {
                    // Only the first error in ex.Errors is used. A size-limit message gets an
                    // extra hint naming the [CurrentDB] section and [MaxDatabaseSize] key, and
                    // every message ends with the data source.
                    if (ex.Errors[0].Message.IndexOf("maximum database size") != -1)
                        ERROR = "<T>Increase maximum database size in system temporary options</T> <T>section</T> [CurrentDB], <T>key</T> [MaxDatabaseSize].\n" + ex.Errors[0].Message + "\r\nData Source = " + DATASOURCE;
                    else
                        ERROR = ex.Errors[0].Message + "\r\nData Source = " + DATASOURCE;

                    // Logged with error number -1, because this error comes from the exception and
                    // not from MyORIS_Tools.ErrorNumber.
                    NewDataBase.ErrorAdd(-1, "", ERROR, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                       "MelroRo", "CreateDB_FromWOB", "ErrorAnalizer", "MelroRo", 0);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Inserts every row of the OA_SystemOptions DataTable back into the database table of that
        /// name, one INSERT per row, stopping at the first failed insert.
        /// </summary>
        private bool RestoreSystemOptions()
        {
            string Columns = "";
            int i = 0;

            // The first column is skipped here and its value is skipped in each row below, so the
            // column list and the value list stay aligned.
            foreach (System.Data.DataColumn DC in OA_SystemOptions.Columns)
                if (i == 0)
                    i++;
                else
                    Columns += Columns == "" ? DC.ColumnName : "," + DC.ColumnName;

            foreach (System.Data.DataRow DR in OA_SystemOptions.Rows)
            {
                string Values = "";

                i = 0;
                // i tracks the column position: 0 is skipped, 1 is the first inserted value, 2 the
                // second, and so on.
                foreach (object Value in DR.ItemArray)
                    if (i == 0)
                        i++;
                    else
                    {
                        // A blank or DBNull value becomes NULL, except at position 2, which
                        // becomes an empty string. For ItemArray {5, "", " "} the values are
                        // "NULL,''". Non-blank values are quoted, with inner quotes doubled.
                        string ValueStr = string.IsNullOrWhiteSpace(Value.ToString()) ? (i == 2 ? "''" : "NULL") : "'" + Value.ToString().Replace("'", "''") + "'";
                        Values += Values == "" ? ValueStr : "," + ValueStr;
                        i++;
                    }

                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SystemOptions] (" + Columns + ") VALUES (" + Values + ")",
                                        NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                if (!ErrorAnalizer())
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Re-creates OA_ManufacturingAccounts from the ManufacturingAccounts DataTable, pointing
        /// each row at the matching OA_AccountsID, or NULL when its account code is not found.
        /// </summary>
        private bool RestoreManufacturingAccounts()
        {
            // Accounts is emptied and reloaded so lookups see the accounts just written by the
            // fill steps.
            Accounts.Clear();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID], [Account] FROM [OA_Accounts]", Accounts,
                                        NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            foreach (System.Data.DataRow DR in ManufacturingAccounts.Rows)
            {
                string OA_AccountsID = "NULL";
                System.Data.DataRow AccountRow;

                // Rows.Find searches by the primary key of Accounts, which is set outside this
                // code; it throws if no key is defined.
                AccountRow = Accounts.Rows.Find(DR["Account"]);
                if (AccountRow != null)
                    OA_AccountsID = AccountRow["OA_AccountsID"].ToString();

                // Name and Description are taken from ItemArray positions 1 and 2 and sent as N''
                // Unicode literals; OA_AccountsID is unquoted, so it is either a number or NULL.
                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_ManufacturingAccounts] (Name,Description,OA_AccountsID) VALUES (N'" +
                                        DR.ItemArray.GetValue(1).ToString().Replace("'", "''") + "',N'" +
                                        DR.ItemArray.GetValue(2).ToString().Replace("'", "''") + "'," + OA_AccountsID + ")",
                                        NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                if (!ErrorAnalizer())
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Same pattern as RestoreManufacturingAccounts, for OA_SalaryAccounts, with
        /// CreateSubAccounts taken from ItemArray position 5.
        /// </summary>
        private bool RestoreSalaryAccounts()
        {
            Accounts.Clear();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID], [Account], [Name] FROM [OA_Accounts]", Accounts,
                                        NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            foreach (System.Data.DataRow DR in SalaryAccounts.Rows)
            {
                string OA_AccountsID = "NULL";
                System.Data.DataRow AccountRow;

                // Account "3320" is first looked up as "3320 1" and only falls back to "3320"
                // itself when that code is absent; every other code is looked up as it stands.
                if (DR["Account"].ToString() == "3320")
                {
                    AccountRow = Accounts.Rows.Find("3320 1");
                    if (AccountRow == null)
                        AccountRow = Accounts.Rows.Find(DR["Account"]);
                }
                else
                    AccountRow = Accounts.Rows.Find(DR["Account"]);

                if (AccountRow != null)
                    OA_AccountsID = AccountRow["OA_AccountsID"].ToString();

                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,OA_AccountsID,CreateSubAccounts) VALUES (N'" +
                                        DR.ItemArray.GetValue(1).ToString().Replace("'", "''") + "',N'" +
                                        DR.ItemArray.GetValue(2).ToString().Replace("'", "''") + "'," + OA_AccountsID + ",N'" +
                                        DR.ItemArray.GetValue(5).ToString().Replace("'", "''") + "')",
                                        NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);

                if (!ErrorAnalizer())
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Turns a nonzero MyORIS_Tools.ErrorNumber from the last command into a logged error
        /// and returns false. This depends on the tools resetting ErrorNumber on each call.
        /// </summary>
        private bool ErrorAnalizer()
        {
            if (MyORIS_Tools.ErrorNumber != 0)
            {
                // The error number, description and failing command from MyORIS_Tools are copied
                // into NewDataBase's error list; callers then return false up the chain, which
                // stops FillDataCEDatabase.
                NewDataBase.ErrorAdd(MyORIS_Tools.ErrorNumber, "", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    "MelroRo", "CreateDB_FromWOB", "ErrorAnalizer", "MelroRo", 0);
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Links each positive-amount, zero-quantity entry on an item-linked account to another
        /// entry on the same account in the related document, by setting RelatedOA_EntriesID. The
        /// document is WOB_RelatedDocNumber when filled, otherwise the entry's own DocumentNumber.
        /// Example: entry 10 on account 7 in document "A-5" with no related number looks for
        /// another entry on account 7 in "A-5"; finding entry 12 sets entry 10's
        /// RelatedOA_EntriesID to 12.
        /// </summary>
        private bool Relate_FIFOLIFO()
        {
            int RecordIndex = 1;

            System.Data.DataTable OA_Entries = new System.Data.DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT  OA_Entries.OA_EntriesID,OA_Transactions.DocumentNumber,OA_Entries.OA_AccountsID,OA_Entries.WOB_RelatedDocNumber"
                                                    + " FROM OA_Accounts RIGHT JOIN (OA_Transactions RIGHT JOIN OA_Entries ON OA_Transactions.OA_TransactionsID=OA_Entries.OA_TransactionsID)"
                                                    + " ON OA_Accounts.OA_AccountsID=OA_Entries.OA_AccountsID"
                                                    + " WHERE OA_Entries.Amount>0 AND OA_Entries.Quantity=0 AND OA_Accounts.OA_ItemsID>0", OA_Entries,
                                                    NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            if (!ErrorAnalizer())
                return false;

            // The status label is refreshed every 1% of the rows: 2500 rows give a step of 25, so
            // it is updated at rows 25, 50, ... Below 100 rows the step is 0 and the label is
            // never updated.
            long ProgressStep = OA_Entries.Rows.Count / 100;
            int ProgressMax = OA_Entries.Rows.Count;

            foreach (System.Data.DataRow DR in OA_Entries.Rows)
            {
                // RecordIndex starts at 1 and is tested before it is incremented; the label shows
                // the total first and the current index second.
                if (ProgressStep != 0 && RecordIndex % ProgressStep == 0)
                    MyDORVOTRO_Interface.SetStatusBarLabel("Relate FIFO/LIFO. " + MyDORVOTRO_Interface.TextualProgress(ProgressMax, RecordIndex, 20, ".", "|") + " " + ProgressMax + "/" + RecordIndex.ToString());
                RecordIndex++;

                string _DocumentNumber = DR["WOB_RelatedDocNumber"].ToString() == "" ? DR["DocumentNumber"].ToString() : DR["WOB_RelatedDocNumber"].ToString();
                // The entry's own ID is excluded so an entry is never related to itself. If
                // several entries match, whichever ID GetValue returns is used; an empty result
                // means no partner, and the row is left unchanged.
                string _OA_RelatedEntriesID =
                        MyORIS_Tools.GetValue("SELECT OA_Entries.OA_EntriesID FROM OA_Transactions RIGHT JOIN OA_Entries ON OA_Transactions.OA_TransactionsID=OA_Entries.OA_TransactionsID"
                                            + " WHERE OA_Transactions.DocumentNumber = N'" + _DocumentNumber.Replace("'", "''") + "' AND OA_Entries.OA_AccountsID = " + DR["OA_AccountsID"].ToString()
                                            + " AND OA_Entries.OA_EntriesID <> " + DR["OA_EntriesID"].ToString(),
                                            NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);

                if (_OA_RelatedEntriesID == "")
                    continue;

                MyORIS_Tools.RunSQLCommand("UPDATE [OA_Entries] SET [RelatedOA_EntriesID] = " + _OA_RelatedEntriesID + " WHERE OA_EntriesID = " + DR["OA_EntriesID"].ToString(),
                                        NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                if (!ErrorAnalizer())
                    return false;
            }

            return true;
        }
        #endregion SQLServerCe tables etc
    }
}
