/*
 * Decides which licence source a session uses, wraps the HASP key calls, and keeps per-user
 * settings and report filters in shape. ElecronicKeyExists logs in to or out of the electronic key
 * server through OLMWA. The HASP wrappers call HASP_Tools and copy its ErrorNumber,
 * ErrorDescription and ErrorCommand onto this object. GetSetting and SetSetting store values in a
 * two-level OA_SystemOptions tree: every read goes through FillSetting and every write through
 * ExecuteSetting. Both run on the local SqlCe connection when it is open and on the server
 * connection otherwise. Failure is a false result plus the error properties, which each call
 * clears first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace GalmeBex
{
    public partial class DORVOTRO_Tools
    {
        #region Licence

        /// <summary>
        /// True when the licence is held by the electronic key (the licence server named by the
        /// user's settings ElectronicKey_URL and ElectronicKey_User), false when the HASP key is
        /// to be used. With LogIn (or no session yet) it logs in to the server, with LogOut it
        /// ends the session; a refusal leaves ErrorNumber and ErrorDescription set.
        /// </summary>
        public bool ElecronicKeyExists(bool LogIn, bool LogOut)
        {
            // Both settings come from GetRegistry with an empty default. If either is blank after
            // trimming, the method returns false at once, before the error properties are cleared,
            // so an earlier error stays in place.
            string Uri = GetRegistry("ElectronicKey_URL", "");
            string User = GetRegistry("ElectronicKey_User", "");
            if (Uri.Trim() == "" || User.Trim() == "")
                return false;

            // Clearing here matters because a refused login still returns true below.
            // SaveLicenceCheck tells success from refusal only by reading ErrorNumber after this
            // call.
            cleareErrorProps();
            OLMWA.UriString = Uri.Trim();
            string Answer = "";
            // The local computer name is sent with every login and logout.
            string MachineID = Environment.MachineName;
            // A log-out passes the same user and password with the final flag set to true. Its
            // answer and result are ignored and the method reports true.
            if (LogOut)
            {
                OLMWA.Login(ref Answer, User, GetRegistry("ElectronicKey_Password", ""), MachineID, true);
                return true;
            }
            // A new login is made when the caller asks for one, or when the session's LogInUser is
            // not the configured user. That also covers a user changed in settings since the last
            // login. Otherwise the existing session is reused without a server call.
            if (LogIn || OLMWA.LogInUser != User)
            {
                if (!OLMWA.Login(ref Answer, User, GetRegistry("ElectronicKey_Password", ""), MachineID, false))
                {
                    // When OLMWA reports no usable number, 51341 takes its place, so a refusal
                    // always leaves a nonzero ErrorNumber. For example, an OLMWA.ErrorNumber read
                    // as 0 becomes 51341, while 12 stays 12.
                    ErrorNumber = GetIntValue(OLMWA.ErrorNumber) == 0 ? 51341 : GetIntValue(OLMWA.ErrorNumber);
                    ErrorDescription = OLMWA.ErrorString;
                    ErrorCommand = "ElecronicKeyExists";
                    // True is still returned: the result says which licence source applies, not
                    // whether the login was accepted.
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// The key allows changing the records marked as default (styles, views, menus).
        /// </summary>
        public bool EnableProgramming
        {
            // Read straight from HASP_Tools on every access; nothing is cached here.
            get { return HASP_Tools.EnableProgramming; }
        }

        /// <summary>
        /// An evaluation copy makes no call to the key at all.
        /// </summary>
        public void HASP_LogOut()
        {
            if (!EvaluationCopy)
                HASP_Tools.HASP_LogOut();
        }

        /// <summary>
        /// Same pattern as the other HASP wrappers: clear the error properties and call HASP_Tools.
        /// On failure its three error properties are copied here, so callers only need to look at
        /// this object.
        /// </summary>
        public bool HASP_Detect(bool HASP_IsLocal, string HASP_IPAddress)
        {
            cleareErrorProps();
            if (!HASP_Tools.HASP_Detect(HASP_IsLocal, HASP_IPAddress))
            {
                ErrorNumber = HASP_Tools.ErrorNumber;
                ErrorDescription = HASP_Tools.ErrorDescription;
                ErrorCommand = HASP_Tools.ErrorCommand;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every ref argument is handed to HASP_Tools.HASP_MEMO unchanged, so the caller's
        /// variables receive whatever it writes. GetFromHASP is passed on as given.
        /// </summary>
        public bool HASP_MEMO(bool HASPIsLocal, string HASP_IPAddress, ref DateTime HASPDate, ref int HASPUsersLimit, ref LicenseTypeENUM LicenseType, ref int Manufacturing, ref int Programming, ref int ManagerialAccounting, ref int CreateTablesAndViews, ref int BudgetAccounting, bool GetFromHASP = false)
        {
            cleareErrorProps();
            if (!HASP_Tools.HASP_MEMO(HASPIsLocal, HASP_IPAddress, ref HASPDate, ref HASPUsersLimit, ref LicenseType, ref Manufacturing, ref Programming, ref ManagerialAccounting, ref CreateTablesAndViews, ref BudgetAccounting, GetFromHASP))
            {
                ErrorNumber = HASP_Tools.ErrorNumber;
                ErrorDescription = HASP_Tools.ErrorDescription;
                ErrorCommand = HASP_Tools.ErrorCommand;
                return false;
            }
            return true;
        }

        /// <summary>
        /// HASP_Users and ActiveUsers are filled by HASP_Tools. On failure its error properties are
        /// copied and false is returned.
        /// </summary>
        public bool HASP_Users(ref DataTable HASP_Users, ref int ActiveUsers)
        {
            cleareErrorProps();
            if (!HASP_Tools.HASP_Users(ref HASP_Users, ref ActiveUsers))
            {
                ErrorNumber = HASP_Tools.ErrorNumber;
                ErrorDescription = HASP_Tools.ErrorDescription;
                ErrorCommand = HASP_Tools.ErrorCommand;
                return false;
            }
            return true;
        }

        #endregion

        #region DPCC and settings

        /// <summary>
        /// Makes a report's DPCC filter usable: empty lists instead of null, the period (IsPeriod)
        /// or the date set, and under a single currency licence the register currency's equivalent
        /// ("0") in place of a currency choice the licence does not cover.
        /// </summary>
        public void InitDPCCstruct(ref DPCCstruct pDPCCstruct, bool IsPeriod, LicenseTypeENUM LicenseType, SqlCeConnection DBCeConnection, SqlConnection DBConnection, SqlCeTransaction oCeTrans, SqlTransaction oTrans, int CommandTimeout)
        {
            // Each ID list is turned from null into an empty string and trimmed, so the
            // comparisons with "" and "0" further down see the bare value.
            pDPCCstruct.CurrenciesIDs = GetStringValue(pDPCCstruct.CurrenciesIDs).Trim();
            pDPCCstruct.CostCentreIDs = GetStringValue(pDPCCstruct.CostCentreIDs).Trim();
            pDPCCstruct.CostUnitIDs = GetStringValue(pDPCCstruct.CostUnitIDs).Trim();
            pDPCCstruct.BudgetIDs = GetStringValue(pDPCCstruct.BudgetIDs).Trim();
            pDPCCstruct.PurchasePlanIDs = GetStringValue(pDPCCstruct.PurchasePlanIDs).Trim();
            // The display texts and the remaining strings only lose null. They are not trimmed, so
            // their spacing is kept as given.
            pDPCCstruct.CurrenciesForShow = GetStringValue(pDPCCstruct.CurrenciesForShow);
            pDPCCstruct.CostCentreForShow = GetStringValue(pDPCCstruct.CostCentreForShow);
            pDPCCstruct.CostUnitForShow = GetStringValue(pDPCCstruct.CostUnitForShow);
            pDPCCstruct.BudgetForShow = GetStringValue(pDPCCstruct.BudgetForShow);
            pDPCCstruct.PurchasePlanForShow = GetStringValue(pDPCCstruct.PurchasePlanForShow);
            pDPCCstruct.CrossRateCurrency = GetStringValue(pDPCCstruct.CrossRateCurrency);
            pDPCCstruct.AdditionalParameters = GetStringValue(pDPCCstruct.AdditionalParameters);
            pDPCCstruct.PeriodDatePrompt = GetStringValue(pDPCCstruct.PeriodDatePrompt);
            pDPCCstruct.PeriodDatePromptDLL_NameForTranslate = GetStringValue(pDPCCstruct.PeriodDatePromptDLL_NameForTranslate);

            // For a period, a missing start becomes 1 January of the current year.
            if (IsPeriod)
            {
                if (pDPCCstruct.DiapazonStartDate == DateTime.MinValue)
                    pDPCCstruct.DiapazonStartDate = new DateTime(DateTime.Now.Year, 1, 1);
                // A missing end, or one before the start, becomes 1 January of the year after the
                // start's year. A start in March of year Y gives an end on 1 January of Y+1, so
                // the period covers at least the rest of that year.
                if (pDPCCstruct.DiapazonEndDate == DateTime.MinValue || pDPCCstruct.DiapazonEndDate < pDPCCstruct.DiapazonStartDate)
                    pDPCCstruct.DiapazonEndDate = new DateTime(pDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }
            else if (pDPCCstruct.Date == DateTime.MinValue)
                pDPCCstruct.Date = DateTime.Now;

            // An empty currency choice means the equivalent, "0", which the single currency test
            // below then leaves alone.
            if (pDPCCstruct.CurrenciesIDs == "")
                pDPCCstruct.CurrenciesIDs = "0";
            // Only a choice other than "0" is checked, so the register lookup is skipped when the
            // equivalent is already chosen.
            if (LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency && pDPCCstruct.CurrenciesIDs != "0")
            {
                // A single currency licence reports the register currency only: its own ID and
                // the equivalent ("0") are the choices left.
                string RegisterCurrenciesID = GetValue("SELECT [RegisterCurrenciesID] FROM [OA_Parameters]", DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans);
                // Anything not exactly the register currency's ID is replaced, lists included.
                // With register ID "3", a choice of "3" stays, while "3,5" or "5" becomes "0".
                if (pDPCCstruct.CurrenciesIDs != RegisterCurrenciesID.Trim())
                    pDPCCstruct.CurrenciesIDs = "0";
                // The lookup may have set error properties. They are cleared because this method
                // returns nothing and the filter is already usable.
                cleareErrorProps();
            }
        }

        /// <summary>
        /// A setting kept in the database's OA_SystemOptions table (a section row, its key rows
        /// below it), per user when OA_UsersID is above 0. DefaultValue when it is missing,
        /// written when CreateSettingIfNotExists.
        /// </summary>
        public string GetSetting(string SectionName, string KeyName, int OA_UsersID, string DefaultValue, SqlCeConnection DBCeConnection, SqlConnection DBConnection, int CommandTimeout, SqlCeTransaction oCeTrans, SqlTransaction oTrans, bool CreateSettingIfNotExists = true)
        {
            // The key is made per user before either lookup, so a user's setting and the shared
            // one sit side by side under the same section.
            string Key = SettingKeyName(KeyName, OA_UsersID);
            // An empty SectionID means the section row is missing or could not be read.
            string SectionID = GetSettingSectionID(SectionName, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans);
            if (SectionID != "")
            {
                DataTable Value = new DataTable();
                // Only the first matching key row is used. A stored NULL reads back as an empty
                // string rather than DefaultValue, because DBNull converts to "".
                if (FillSetting("SELECT [ValueString] FROM [OA_SystemOptions] WHERE [ParentID]=" + SectionID + " AND [KeyName]=@KeyName", Key, Value, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans) && Value.Rows.Count > 0)
                    return Value.Rows[0][0].ToString();
            }
            // Writing the default creates the section and key rows when needed, so the next read
            // finds them. A failed write is not reported, and DefaultValue is still returned.
            if (CreateSettingIfNotExists)
                SetSetting(SectionName, KeyName, DefaultValue, OA_UsersID, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans);
            return DefaultValue;
        }

        /// <summary>
        /// Writes Value under the section and the per-user key. A missing section row is created
        /// first; then the key row is updated if it exists and inserted otherwise. Any failed read
        /// or write returns false with the error properties set.
        /// </summary>
        public bool SetSetting(string SectionName, string KeyName, string Value, int OA_UsersID, SqlCeConnection DBCeConnection, SqlConnection DBConnection, int CommandTimeout, SqlCeTransaction oCeTrans, SqlTransaction oTrans)
        {
            string Key = SettingKeyName(KeyName, OA_UsersID);
            string SectionID = GetSettingSectionID(SectionName, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans);
            if (SectionID == "")
            {
                // A section row has ParentID 0 and Level 0 and carries its name in SectionName. An
                // empty SectionName is stored as "CurrentSettings", the same substitution
                // GetSettingSectionID makes, so the new row is found again. Value is null and the
                // text has no @Value, so only @Name is bound.
                if (!ExecuteSetting("INSERT INTO [OA_SystemOptions] ([SectionName],[ParentID],[Level]) VALUES (@Name,0,0)", SectionName == "" ? "CurrentSettings" : SectionName, null, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans))
                    return false;
                // The new section's ID is read back by name with the same lookup as before.
                SectionID = GetSettingSectionID(SectionName, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans);
                if (SectionID == "")
                    return false;
            }
            DataTable KeyRow = new DataTable();
            // A failed read returns false with the error properties FillSetting set. No row at all
            // means the key is new.
            if (!FillSetting("SELECT [OA_SystemOptionsID] FROM [OA_SystemOptions] WHERE [ParentID]=" + SectionID + " AND [KeyName]=@KeyName", Key, KeyRow, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans))
                return false;
            if (KeyRow.Rows.Count > 0)
                return ExecuteSetting("UPDATE [OA_SystemOptions] SET [ValueString]=@Value WHERE [OA_SystemOptionsID]=" + GetIntValue(KeyRow.Rows[0][0]), null, Value, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans);
            // A key row sits one level below its section: ParentID is the section's ID, Level is
            // 1, and the key name is in KeyName.
            return ExecuteSetting("INSERT INTO [OA_SystemOptions] ([KeyName],[ParentID],[Level],[ValueString]) VALUES (@Name," + SectionID + ",1,@Value)", Key, Value, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans);
        }

        private string SettingKeyName(string KeyName, int OA_UsersID)
        {
            // A positive user ID is appended to the key: "Grid" for user 12 is stored as
            // "Grid/User_12". A user ID of 0 or below keeps the shared "Grid".
            return OA_UsersID > 0 ? KeyName + "/User_" + OA_UsersID : KeyName;
        }

        private string GetSettingSectionID(string SectionName, SqlCeConnection DBCeConnection, SqlConnection DBConnection, int CommandTimeout, SqlCeTransaction oCeTrans, SqlTransaction oTrans)
        {
            DataTable Section = new DataTable();
            // Sections are the rows with ParentID 0. Their name is bound to the @KeyName parameter
            // that FillSetting always adds. A read error and a missing section both give "", so
            // callers cannot tell them apart.
            if (!FillSetting("SELECT [OA_SystemOptionsID] FROM [OA_SystemOptions] WHERE [ParentID]=0 AND [SectionName]=@KeyName", SectionName == "" ? "CurrentSettings" : SectionName, Section, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans) || Section.Rows.Count == 0)
                return "";
            // The ID passes through GetIntValue before it is placed into the callers' SQL text.
            return GetIntValue(Section.Rows[0][0]).ToString();
        }

        private bool FillSetting(string SQLCommand, string KeyName, DataTable Result, SqlCeConnection DBCeConnection, SqlConnection DBConnection, int CommandTimeout, SqlCeTransaction oCeTrans, SqlTransaction oTrans)
        {
            cleareErrorProps();
            try
            {
                // The local SqlCe connection is used only when it is set and open. Otherwise the
                // server connection is used, and a null or closed one ends in the catch below with
                // error 51109.
                if (DBCeConnection != null && DBCeConnection.State == ConnectionState.Open)
                {
                    using (SqlCeDataAdapter Adapter = new SqlCeDataAdapter(SQLCommand, DBCeConnection))
                    {
                        // @KeyName is always bound, whether the text compares it with KeyName or
                        // with SectionName.
                        Adapter.SelectCommand.Parameters.AddWithValue("@KeyName", KeyName);
                        if (oCeTrans != null) Adapter.SelectCommand.Transaction = oCeTrans;
                        Adapter.Fill(Result);
                    }
                }
                else
                {
                    using (SqlDataAdapter Adapter = new SqlDataAdapter(SQLCommand, DBConnection))
                    {
                        Adapter.SelectCommand.Parameters.AddWithValue("@KeyName", KeyName);
                        // The timeout is set only on the server command.
                        Adapter.SelectCommand.CommandTimeout = CommandTimeout;
                        if (oTrans != null) Adapter.SelectCommand.Transaction = oTrans;
                        Adapter.Fill(Result);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes error 51109 with its message and the SQL text, and the
                // method returns false.
                ErrorNumber = 51109;
                ErrorDescription = ex.Message;
                ErrorCommand = SQLCommand;
                return false;
            }
            return true;
        }

        private bool ExecuteSetting(string SQLCommand, string Name, string Value, SqlCeConnection DBCeConnection, SqlConnection DBConnection, int CommandTimeout, SqlCeTransaction oCeTrans, SqlTransaction oTrans)
        {
            cleareErrorProps();
            try
            {
                if (DBCeConnection != null && DBCeConnection.State == ConnectionState.Open)
                {
                    using (SqlCeCommand Command = new SqlCeCommand(SQLCommand, DBCeConnection))
                    {
                        // @Name is bound only when a name is given. The UPDATE passes null because
                        // its text has no @Name.
                        if (Name != null) Command.Parameters.AddWithValue("@Name", Name);
                        // @Value is bound only when the text contains it, and a null value is
                        // written as a database NULL.
                        if (SQLCommand.IndexOf("@Value") != -1) Command.Parameters.AddWithValue("@Value", (object)Value ?? DBNull.Value);
                        if (oCeTrans != null) Command.Transaction = oCeTrans;
                        Command.ExecuteNonQuery();
                    }
                }
                else
                {
                    using (SqlCommand Command = new SqlCommand(SQLCommand, DBConnection))
                    {
                        if (Name != null) Command.Parameters.AddWithValue("@Name", Name);
                        if (SQLCommand.IndexOf("@Value") != -1) Command.Parameters.AddWithValue("@Value", (object)Value ?? DBNull.Value);
                        Command.CommandTimeout = CommandTimeout;
                        if (oTrans != null) Command.Transaction = oTrans;
                        Command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = ex.Message;
                ErrorCommand = SQLCommand;
                return false;
            }
            return true;
        }

        #endregion
    }
}
