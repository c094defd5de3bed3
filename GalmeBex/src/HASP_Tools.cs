using System;
using System.Data;
using System.IO;
using Aladdin.HASP;

namespace GalmeBex
{
    /// <summary>
    /// The licence key helper: logs in to the HASP key (on this computer or at the licence
    /// manager the settings name), reads the licence from the key's memory and keeps the session
    /// for the process. Every failure is error 51108.
    /// </summary>
    public static class HASP_Tools
    {
        private const string VendorCode = "<HASP_VENDOR_CODE>";

        public static int ErrorNumber = 0;
        public static string ErrorDescription = "";
        public static string ErrorCommand = "";

        /// <summary>
        /// "1" lets the login look for the key at the licence manager of another computer.
        /// </summary>
        public static string Remote = "";

        /// <summary>
        /// When set (by a host such as the Web API), the key location comes from
        /// ExternalHASP_IsLocal and ExternalHASP_IPAddress instead of the user's settings.
        /// </summary>
        public static bool ExternalHASP_Info = false;
        public static string ExternalHASP_IPAddress = "";
        public static bool ExternalHASP_IsLocal = true;

        private static Hasp HaspSession = null;

        /// <summary>
        /// True while a key login holds its session.
        /// </summary>
        public static bool HaspExists { get; private set; }

        public static DateTime HASPDate { get; private set; } = DateTime.MinValue;
        public static int HASPUsersLimit { get; private set; }
        public static LicenseTypeENUM LicenseType { get; private set; }
        public static int LicenseManufacturing { get; private set; }
        public static int LicenseProgramming { get; private set; }
        public static int LicenseManagerialAccounting { get; private set; }
        public static int LicenseCreateTablesAndViews { get; private set; }
        public static int LicenseBudgetAccounting { get; private set; }
        public static bool EnableProgramming { get; private set; }

        public static void cleareErrorProps()
        {
            ErrorNumber = 0;
            ErrorDescription = "";
            ErrorCommand = "";
        }

        private static void SetError(string Command, string Description)
        {
            ErrorNumber = 51108;
            ErrorDescription = Description;
            ErrorCommand = Command;
        }

        /// <summary>
        /// The search scope of a login: this computer, or the licence manager at the given address.
        /// </summary>
        private static string Scope(bool IsLocal, string IPAddress)
        {
            string Host = IsLocal || (IPAddress ?? "").Trim() == "" ? "localhost" : IPAddress.Trim();
            return "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspscope><license_manager hostname=\"" + System.Security.SecurityElement.Escape(Host) + "\" /></haspscope>";
        }

        /// <summary>
        /// The key location: the host's (ExternalHASP_Info), else the user's registry settings
        /// HASP_IsLocal and HASP_IPAddress; a remote key is searched only when Remote is "1".
        /// </summary>
        private static void KeyLocation(out bool IsLocal, out string IPAddress)
        {
            if (ExternalHASP_Info)
            {
                IsLocal = ExternalHASP_IsLocal;
                IPAddress = ExternalHASP_IPAddress;
            }
            else
            {
                DORVOTRO_Tools Tools = new DORVOTRO_Tools();
                IsLocal = Tools.GetBooleanValue(Tools.GetRegistry("HASP_IsLocal", "true"));
                IPAddress = Tools.GetRegistry("HASP_IPAddress", "");
            }
            if (Remote != "1")
                IsLocal = true;
        }

        /// <summary>
        /// Reads the licence from the key's memory: licence type, module levels, users limit and
        /// the key date.
        /// </summary>
        private static bool ReadLicense(Hasp Key, string Command)
        {
            byte[] Memory = new byte[16];
            HaspStatus Status = Key.GetFile(HaspFileId.Main).Read(Memory, 0, Memory.Length);
            if (Status != HaspStatus.StatusOk)
            {
                SetError(Command, "<T>Can not read HASP memory.</T> [" + (int)Status + "] " + Status);
                return false;
            }
            LicenseType = (LicenseTypeENUM)Memory[0];
            LicenseManufacturing = Memory[1];
            LicenseProgramming = Memory[2];
            LicenseManagerialAccounting = Memory[3];
            LicenseCreateTablesAndViews = Memory[4];
            LicenseBudgetAccounting = Memory[5];
            EnableProgramming = Memory[6] == 1;
            HASPUsersLimit = BitConverter.ToUInt16(Memory, 8);
            try
            {
                HASPDate = new DateTime(BitConverter.ToUInt16(Memory, 10), Memory[12], Memory[13]);
            }
            catch
            {
                HASPDate = DateTime.MinValue;
            }
            return true;
        }

        private static void ClearLicense()
        {
            LicenseType = LicenseTypeENUM.LicenseTypeENUM_SingleCurrency;
            LicenseManufacturing = 0;
            LicenseProgramming = 0;
            LicenseManagerialAccounting = 0;
            LicenseCreateTablesAndViews = 0;
            LicenseBudgetAccounting = 0;
            EnableProgramming = false;
            HASPUsersLimit = 0;
            HASPDate = DateTime.MinValue;
        }

        private static Hasp LogInToKey(bool IsLocal, string IPAddress, string Command)
        {
            Hasp Key = new Hasp(HaspFeature.Default);
            HaspStatus Status = Key.Login(VendorCode, Scope(IsLocal, IPAddress));
            if (Status != HaspStatus.StatusOk)
            {
                Key.Dispose();
                SetError(Command, "<T>HASP key not found.</T> [" + (int)Status + "] " + Status + (IsLocal ? "" : " [" + IPAddress + "]"));
                return null;
            }
            return Key;
        }

        /// <summary>
        /// Logs in to the key and reads its licence; a session already held is kept. SQLServer,
        /// when given, is where the licence manager of an evaluation copy is looked for.
        /// </summary>
        public static bool HASP_LogIn(bool EvaluationCopy, string SQLServer)
        {
            if (HaspExists)
                return true;
            cleareErrorProps();
            bool IsLocal;
            string IPAddress;
            KeyLocation(out IsLocal, out IPAddress);
            if (EvaluationCopy && (SQLServer ?? "").Trim() != "")
            {
                IsLocal = false;
                IPAddress = SQLServer;
            }
            Hasp Key = LogInToKey(IsLocal, IPAddress, "HASP_LogIn");
            if (Key == null)
                return false;
            if (!ReadLicense(Key, "HASP_LogIn"))
            {
                Key.Logout();
                Key.Dispose();
                ClearLicense();
                return false;
            }
            HaspSession = Key;
            HaspExists = true;
            return true;
        }

        /// <summary>
        /// Ends the key session and forgets its licence.
        /// </summary>
        public static void HASP_LogOut()
        {
            if (HaspSession != null)
            {
                try
                {
                    HaspSession.Logout();
                    HaspSession.Dispose();
                }
                catch
                {
                }
                HaspSession = null;
            }
            HaspExists = false;
            ClearLicense();
        }

        /// <summary>
        /// Called by a save when no session is held: the key must be found again.
        /// </summary>
        public static bool HASP_Check()
        {
            if (HaspSession != null && !HaspSession.IsLoggedIn())
                HASP_LogOut();
            return HASP_LogIn(false, "");
        }

        /// <summary>
        /// Looks for a key at the given place without keeping a session.
        /// </summary>
        public static bool HASP_Detect(bool IsLocal, string IPAddress)
        {
            cleareErrorProps();
            Hasp Key = LogInToKey(IsLocal, IPAddress, "HASP_Detect");
            if (Key == null)
                return false;
            Key.Logout();
            Key.Dispose();
            return true;
        }

        /// <summary>
        /// The licence of the key: read from the key at the given place (GetFromHASP), else the
        /// one of the session held.
        /// </summary>
        public static bool HASP_MEMO(bool IsLocal, string IPAddress, ref DateTime pHASPDate, ref int pHASPUsersLimit, ref LicenseTypeENUM pLicenseType, ref int Manufacturing, ref int Programming, ref int ManagerialAccounting, ref int CreateTablesAndViews, ref int BudgetAccounting, bool GetFromHASP)
        {
            cleareErrorProps();
            if (GetFromHASP)
            {
                Hasp Key = LogInToKey(IsLocal, IPAddress, "HASP_MEMO");
                if (Key == null)
                    return false;
                bool Read = ReadLicense(Key, "HASP_MEMO");
                Key.Logout();
                Key.Dispose();
                if (!Read)
                    return false;
            }
            else if (!HaspExists)
            {
                SetError("HASP_MEMO", "<T>HASP key not found.</T>");
                return false;
            }
            pHASPDate = HASPDate;
            pHASPUsersLimit = HASPUsersLimit;
            pLicenseType = LicenseType;
            Manufacturing = LicenseManufacturing;
            Programming = LicenseProgramming;
            ManagerialAccounting = LicenseManagerialAccounting;
            CreateTablesAndViews = LicenseCreateTablesAndViews;
            BudgetAccounting = LicenseBudgetAccounting;
            return true;
        }

        /// <summary>
        /// The sessions open on the key (one row each) and their count.
        /// </summary>
        public static bool HASP_Users(ref DataTable Users, ref int ActiveUsers)
        {
            cleareErrorProps();
            if (HaspSession == null)
            {
                SetError("HASP_Users", "<T>HASP key not found.</T>");
                return false;
            }
            string Info = "";
            HaspStatus Status = HaspSession.GetSessionInfo("<haspformat format=\"sessioninfo\"/>", ref Info);
            if (Status != HaspStatus.StatusOk)
            {
                SetError("HASP_Users", "<T>Can not read HASP sessions.</T> [" + (int)Status + "] " + Status);
                return false;
            }
            try
            {
                DataSet Sessions = new DataSet();
                Sessions.ReadXml(new StringReader(Info));
                Users = Sessions.Tables.Count > 0 ? Sessions.Tables[Sessions.Tables.Count - 1] : new DataTable();
                ActiveUsers = Users.Rows.Count;
            }
            catch (Exception ex)
            {
                SetError("HASP_Users", ex.Message);
                return false;
            }
            return true;
        }
    }
}
