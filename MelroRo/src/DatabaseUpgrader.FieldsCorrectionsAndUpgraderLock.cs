/*
 * Applies upgrade-time data corrections to the active database and manages a lock that records
 * which user is running the upgrader. Nearly every statement passes ActiveDatabase's connections
 * and its oCeTrans/oTrans transaction handles, so the changes join whatever transaction is open
 * there. The corrections are separate routines: they relink managerial entries, flag reversed
 * entries, rename duplicate department names, renumber view fields depth-first, and import macros
 * from InitDatabase. The lock lives in OA_Parameters row 1, column OA_UsersIDUpgrader.
 * CheckOtherUserLoanchsUpgrader reads it, SetCurrenctUserAsUpgrader writes the current user into
 * it, and ClearCurrenctUserAsUpgrader empties it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Mail;
using System.ServiceProcess;
using System.Windows.Forms;
using VELVETRO;

using GalmeBex;
using OA_InterfaceTools;
using OA_InterfaceOptions;
using OA_BusinessObject;
using TreeGridViewLib;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// A second DataBase instance that serves as the macro source in ForceAllMacroUpgrade; its
        /// queries pass no transaction handles.
        /// </summary>
        DataBase InitDatabase = new DataBase();
        Tools BO_Tools = new Tools();
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        MelroRo_Tools MyMelroRo_Tools = new MelroRo_Tools();
        DataTable DBViewNames=new DataTable();
        /// <summary>
        /// In-memory view-field rows renumbered by CorrectViewFieldsSequenceNumber; it needs the
        /// Level, SequenceNumber, ID, ParentID and OA_ViewFieldsID columns filled before that call.
        /// </summary>
        DataTable FieldDescription = new DataTable();
        DataTable ViewRelated = new DataTable();
        DataTable ViewNamesForFinalUpdate=new DataTable();
        String SQLViewDeclaration = "";
        String FilterXML = "";
        String SQL_WHERESring = "";
        public List<string> News = new List<string>();
        /// <summary>
        /// Doubles single quotes so a value can sit inside an N'...' literal, e.g. O'Neil becomes
        /// O''Neil; null becomes an empty string.
        /// </summary>
        static String SqlText(String Value)
        {
            return Value == null ? "" : Value.Replace("'", "''");
        }
        /// <summary>
        /// CurrentRow must carry OA_TransactionsID, OA_ItemsID and OA_ManagerialEntriesID. The
        /// WHERE test on an OA_Accounts column drops unmatched join rows, so only entries of this
        /// transaction whose account belongs to the item are found.
        /// </summary>
        void CorrectManagerialEntriesLastInTransaction(DataRow CurrentRow)
        {
            DataTable dtForManagerial = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_EntriesID] FROM [OA_Accounts] RIGHT JOIN  [OA_Entries] " +
                "ON [OA_Accounts].[OA_AccountsID]=[OA_Entries].[OA_AccountsID] " +
                "WHERE [OA_Entries].[OA_TransactionsID]=" + CurrentRow["OA_TransactionsID"].ToString() + " AND [OA_Accounts].[OA_ItemsID]=" + CurrentRow["OA_ItemsID"].ToString(),
                dtForManagerial, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // With no matching entry the managerial row is left as it is. Otherwise it takes the
            // last row in the order returned, since the query has no ORDER BY.
            if (dtForManagerial.Rows.Count > 0)
            {
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_ManagerialEntries] SET [OA_EntriesID]=" +
                    dtForManagerial.Rows[dtForManagerial.Rows.Count - 1]["OA_EntriesID"].ToString() +
                    " WHERE [OA_ManagerialEntriesID]= " + CurrentRow["OA_ManagerialEntriesID"].ToString(),
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }
        /// <summary>
        /// Any entry named as MainEntryID by a reverse entry is flagged as reverse too, so both
        /// sides of a reversal carry the flag; running it again changes nothing further.
        /// </summary>
        void CorrectSingleCurrencyRreverceTransaction ()
        {
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Entries] SET [IsReverseEntry]=1 WHERE [OA_EntriesID] IN (SELECT [MainEntryID] FROM [OA_Entries] WHERE [IsReverseEntry]=1)",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        }
        /// <summary>
        /// Renames duplicate department names by appending a counter that starts at 2 for each
        /// group. Three rows named Sales become Sales, Sales2 and Sales3, and each rename is
        /// written to the database at once.
        /// </summary>
        void OA_DepartmentModifications()
        {
            DataTable DepartmentTable = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name],[OA_DepartmentsID] FROM [OA_Departments]", DepartmentTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            for (int i=0; i<DepartmentTable.Rows.Count;i++)
            {
                String Name = MyORIS_Tools.GetStringValue(DepartmentTable.Rows[i]["Name"].ToString());
                int t = 2;
                for (int j = i + 1; j < DepartmentTable.Rows.Count; j++)
                {
                    if (Name == MyORIS_Tools.GetStringValue(DepartmentTable.Rows[j]["Name"].ToString()))
                    {
                        // Updating the in-memory row as well matters. When the outer loop later
                        // reaches that row, it compares the suffixed name and does not start a
                        // second rename run on the same group.
                        DepartmentTable.Rows[j]["Name"] = MyORIS_Tools.GetStringValue(DepartmentTable.Rows[j]["Name"].ToString()) + t.ToString();
                        t++;
                        MyORIS_Tools.RunSQLCommand("UPDATE [OA_Departments] SET [Name]=N'" + SqlText(DepartmentTable.Rows[j]["Name"].ToString())
                            + "' WHERE [OA_DepartmentsID]=" + DepartmentTable.Rows[j]["OA_DepartmentsID"].ToString(),
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    }
                }
            }
            Upgrade_AddRemoveIndexes("OA_Departments", "IndxOA_Departments1", "Name", true, true);
            Upgrade_AddRemoveViewFields("ViewOA_Departments", "", "Parent department", "ParentID", "5d655b48-bca6-4fbb-aa1c-d3b58f8d6f98", false, false, false, false,
                    "Name", "OA_Departments", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_Style("FormDepartments", "StyleOris", StyleTypeENUM.GridStyle);
            // Errors gathered on ActiveDatabase during the index, view-field and style steps are
            // cleared before returning.
            ActiveDatabase.ErrorClear();
        }
        /// <summary>
        /// Renumbers the in-memory FieldDescription depth-first, each top-level field followed by
        /// its descendants. Roots A (ID 1) and B (ID 2), with child C under A, become A=0, C=1,
        /// B=2. Nothing is written to the database here.
        /// </summary>
        void CorrectViewFieldsSequenceNumber()
        {
            int i = 0;
            DataRow[] dr = this.FieldDescription.Select("[Level]=0", "[Level],[SequenceNumber]");
            for (int f = 0; f < dr.Length; f++)
            {
                dr[f]["SequenceNumber"] = i;
                i++;
                CorrectSequenceNumberID(ref i, dr[f]["OA_ViewFieldsID"].ToString(), dr[f]["ID"].ToString(), this.FieldDescription);
            }
        }
        /// <summary>
        /// ParentID holds the parent's ID value, matched against the children's ParentID column.
        /// The ref counter carries on across recursion, so numbering never restarts inside a
        /// subtree.
        /// </summary>
        void CorrectSequenceNumberID(ref int SequnceNumber, String OA_ViewFieldsID, String ParentID, DataTable FieldDescription)
        {
            DataRow[] TMP = FieldDescription.Select("[ParentID]=" + ParentID, "[Level],[SequenceNumber]");
            for (int f = 0; f < TMP.Length; f++)
            {
                TMP[f]["SequenceNumber"] = SequnceNumber;
                SequnceNumber = SequnceNumber + 1;
                CorrectSequenceNumberID(ref SequnceNumber, TMP[f]["OA_ViewFieldsID"].ToString(), TMP[f]["ID"].ToString(), FieldDescription);
            }
        }
        /// <summary>
        /// Sets one named field's SequenceNumber, then reloads the whole view ordered by Level and
        /// SequenceNumber and renumbers it from 0 in the database. The given number therefore works
        /// as a sort key. Roots X=0, Y=1, Z=2 with Z set to -1 end as Z=0, X=1, Y=2.
        /// </summary>
        void CorrectViewFieldsSequenceNumberInDBWitoutViewDescription(string ViewName, string ViewFieldDescriptionName, int SequenceNumber)
        {
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_ViewFields] SET [SequenceNumber]=" + SequenceNumber.ToString() +  
                " WHERE [Description]=N'" + SqlText(ViewFieldDescriptionName) + "' AND [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName]=N'" + SqlText(ViewName) + "')",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            DataTable TMP = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_ViewFieldsID],[Description],[ID],[ParentID],[Level],[SequenceNumber] FROM [OA_ViewFields] " +
                "WHERE [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName]=N'" + SqlText(ViewName) + "') ORDER BY [Level],[SequenceNumber]", TMP, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            int i = 0;
            // Select with no sort order keeps the query's row order, which is already Level then
            // SequenceNumber.
            DataRow[] dr = TMP.Select("[Level]=0");
            for (int f = 0; f < dr.Length; f++)
            {
                CorrectSequenceNumberByIDInDB(ref i, dr[f]["OA_ViewFieldsID"].ToString(), dr[f]["ID"].ToString(), TMP);
            }
        }
        /// <summary>
        /// Writes the field's number before visiting its children, giving a pre-order numbering;
        /// each field costs one UPDATE.
        /// </summary>
        void CorrectSequenceNumberByIDInDB(ref int SequnceNumber, String OA_ViewFieldsID, String ParentID, DataTable TMP)
        {
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_ViewFields] SET [SequenceNumber]=" + SequnceNumber.ToString() + " WHERE [OA_ViewFieldsID]=" + OA_ViewFieldsID,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            SequnceNumber = SequnceNumber + 1;
            DataRow[] dr = TMP.Select("[ParentID]=" + ParentID);
            for (int f = 0; f < dr.Length; f++)
            {
                CorrectSequenceNumberByIDInDB(ref SequnceNumber, dr[f]["OA_ViewFieldsID"].ToString(), dr[f]["ID"].ToString(), TMP);
            }
        }
        /// <summary>
        /// Works only when the "Force update macros" setting is true, and resets it to False before
        /// doing anything, so one request triggers one run. Every path returns true.
        /// </summary>
        Boolean ForceAllMacroUpgrade()
        {
            Boolean ForceUpdate = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("Database upgrade", "Force update macros", "False",
                MyORIS_Interface , true));
            if (!ForceUpdate)
            {
                return true;
            }
            MyVELVETRO_Tools.SetSetting("Database upgrade", "Force update macros", "False", MyORIS_Interface);
            DataTable TMPMacroTable = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name],[OA_MacrosID],[ParentID],[Level],[SequenceNumber] FROM [OA_Macros] ORDER BY [SequenceNumber]", TMPMacroTable,
                    InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout);
            if (TMPMacroTable.Rows.Count == 0)
            {
                return true;
            }
            // Only the first Index slots get filled, with macros whose name was missing from the
            // active database before import.
            String[] MacroNames = new String[TMPMacroTable.Rows.Count];
            String[] MacroIDs = new String[TMPMacroTable.Rows.Count];
            int Index = 0;
            foreach (DataRow dr in TMPMacroTable.Rows)
            {
                int t = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_MacrosID", "OA_Macros", "Name=N'" + SqlText(dr["Name"].ToString())+ "'",
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                // The existence check runs before Upgrade_Macro, so it captures whether the macro
                // is new to the active database.
                if (t == 0)
                    {
                    MacroIDs[Index] = dr["OA_MacrosID"].ToString();
                    MacroNames[Index++] = dr["Name"].ToString();
                    }
                    Upgrade_Macro(dr["Name"].ToString(), "", "", false);
            }
            string TMP = "" ;
            int ParentID = 0;
            foreach (DataRow dr in TMPMacroTable.Rows)
            {
                TMP = "";
                ParentID = 0;
                // A ParentID of 0 marks a top-level macro. Other parents are resolved by name,
                // because IDs differ between the two databases.
                if (MyORIS_Tools.GetIntValue(dr["ParentID"].ToString()) != 0)
                {
                    TMP = MyORIS_Tools.GetValue("Name", "OA_Macros", "OA_MacrosID=" + dr["ParentID"].ToString(),
                    InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout);
                    ParentID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_MacrosID", "OA_Macros", "Name=N'" + SqlText(TMP) + "'",
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                        ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                }
                // Matching on Name means every active macro with that name receives the same
                // parent and sequence number.
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_Macros] SET [ParentID]=" + ParentID.ToString() + ",[SequenceNumber]=" + dr["SequenceNumber"].ToString()  +
                " WHERE  [Name]=N'" + SqlText(dr["Name"].ToString()) + "'",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
            int TMPInt;
            string NewID;
            for (int i = 0; i < TMPMacroTable.Rows.Count; i++)
            {
                TMPInt = MyORIS_Tools.GetIntValue(MacroIDs[i]);
                if (TMPInt > 0)
                {
                    NewID = MyORIS_Tools.GetValue("OA_MacrosID", "OA_Macros", "Name=N'" + SqlText(MacroNames[i]) + "'",
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                        ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // Task-menu rows whose OA_MacrosID equals the macro's ID in the init database
                    // are pointed at the ID it now has in the active database.
                    MyORIS_Tools.RunSQLCommand("UPDATE [OA_TaskMenu] SET [OA_MacrosID]=" + NewID + " WHERE  [OA_MacrosID]=" + TMPInt.ToString(),
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
            }
            MacroNames =null;
            TMPMacroTable = null ;
            return true;
        }
        /// <summary>
        /// Adds the lock column when it is absent, then returns false if no user ID is recorded
        /// (reading 0). Otherwise it replaces the error list with information message 51339 naming
        /// the recorded user and returns true.
        /// </summary>
        Boolean CheckOtherUserLoanchsUpgrader()
        {
            if (! TableFieldExists("OA_Parameters", "OA_UsersIDUpgrader", ActiveDatabase))
                {
                    MyORIS_Tools.RunSQLCommand("ALTER TABLE [OA_Parameters] ADD [OA_UsersIDUpgrader] int NULL ",
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
            int UserID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_UsersIDUpgrader", "OA_Parameters", "OA_ParametersID=1",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            if (UserID == 0)
            {
                return false;
            }
            String UserName = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("UserName", "OA_Users", "OA_UsersID=" + UserID.ToString(),
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            ActiveDatabase.ErrorClear();
            ActiveDatabase.ErrorAdd(51339, "", "<T>User name</T> [" + UserName + "]", "", ErrorTypeENUM.ErrorType_Information, "MelroRo", "DatabaseUpgrader", "Upgrade", "MelroRo", 0);   
            return true;
        }
        /// <summary>
        /// Writes the current OA_UsersID into the lock; CheckOtherUserLoanchsUpgrader then reports
        /// this user until the lock is cleared.
        /// </summary>
        void SetCurrenctUserAsUpgrader ()
        {
          MyORIS_Tools.RunSQLCommand("UPDATE [OA_Parameters] SET [OA_UsersIDUpgrader]=" + ActiveDatabase.OA_UsersID.ToString() +
                       " WHERE  [OA_ParametersID]=1",
                       ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        }
        /// <summary>
        /// Sets the lock column back to NULL, releasing what SetCurrenctUserAsUpgrader wrote.
        /// </summary>
        void ClearCurrenctUserAsUpgrader()
        {
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Parameters] SET [OA_UsersIDUpgrader]=NULL WHERE  [OA_ParametersID]=1",
             ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        }
    }
}
