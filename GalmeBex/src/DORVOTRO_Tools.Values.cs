using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace GalmeBex
{
    public partial class DORVOTRO_Tools
    {
        /// <summary>
        /// Describes one table of a read or a save: DataStruct[0] is the main table, the others
        /// its children (linked by DataStruct[0].ID_FieldName). A read fills RowCount and
        /// PageCount when it pages (SELECT_TOP_RecordsCount rows per page, SELECT_PageNumber from 1).
        /// </summary>
        public struct SaveDataToDatabasestruct
        {
            public string TableName;
            public string ID_FieldName;
            public string SQL_SELECT_String;
            public string WHERE_String;
            public string ORDERBY_String;
            public string GROUPBY_String;
            public int SELECT_TOP_RecordsCount;
            public int SELECT_PageNumber;
            public int RowCount;
            public int PageCount;
            public bool TableIsNotForUpdate;
            public bool SaveRecordLog;
            public bool OnlyCheckPermissions;
            public string ViewForPermission;
            public string PermissionWHERE_String;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct OSVERSIONINFOEX
        {
            internal int OSVersionInfoSize;
            internal int MajorVersion;
            internal int MinorVersion;
            internal int BuildNumber;
            internal int PlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            internal string CSDVersion;
            internal ushort ServicePackMajor;
            internal ushort ServicePackMinor;
            internal short SuiteMask;
            internal byte ProductType;
            internal byte Reserved;
        }

        #region Values

        /// <summary>
        /// Reads a number written with either separator; "" or text that is no number gives 0.
        /// A Decimals of 0 or more rounds the result (away from zero).
        /// </summary>
        public double GetDoubleValue(string Value, int Decimals = -1)
        {
            if (Value == null) return 0;
            string s = Value.Trim().Replace(" ", "").Replace("\u00A0", "");
            if (s == "") return 0;
            // A group separator that is also one of the decimal characters is not stripped.
            if (groupSeparator != "" && groupSeparator != "." && groupSeparator != "," && groupSeparator.Trim() != "")
                s = s.Replace(groupSeparator, "");
            // With both characters present ("1,234.56" or "1.234,56") the last one is the
            // decimal separator and the other groups digits.
            if (s.IndexOf(',') != -1 && s.IndexOf('.') != -1)
                s = s.LastIndexOf(',') > s.LastIndexOf('.') ? s.Replace(".", "") : s.Replace(",", "");
            s = s.Replace(",", ".");
            double Result;
            if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out Result))
                return 0;
            if (Decimals >= 0)
                Result = Math.Round(Result, Decimals, MidpointRounding.AwayFromZero);
            return Result;
        }

        public double GetDoubleValue(object Value, int Decimals = -1)
        {
            if (Value == null || Value == DBNull.Value) return 0;
            if (Value is double || Value is decimal || Value is float || Value is int || Value is long || Value is short || Value is byte)
            {
                double d = Convert.ToDouble(Value, CultureInfo.InvariantCulture);
                return Decimals >= 0 ? Math.Round(d, Decimals, MidpointRounding.AwayFromZero) : d;
            }
            return GetDoubleValue(Value.ToString(), Decimals);
        }

        public float GetFloatValue(string Value)
        {
            return (float)GetDoubleValue(Value);
        }

        /// <summary>
        /// "12", " 12 ", "12.0" and "True" give 12, 12, 12 and 1; anything else gives 0.
        /// </summary>
        public int GetIntValue(string Value)
        {
            if (Value == null) return 0;
            string s = Value.Trim();
            if (s == "") return 0;
            int Result;
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out Result))
                return Result;
            if (string.Equals(s, "True", StringComparison.OrdinalIgnoreCase)) return 1;
            double d = GetDoubleValue(s);
            if (d > int.MaxValue || d < int.MinValue) return 0;
            return (int)d;
        }

        /// <summary>
        /// As GetIntValue, for IDs beyond the int range.
        /// </summary>
        public long GetLongValue(string Value)
        {
            long Result;
            if (Value != null && long.TryParse(Value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out Result))
                return Result;
            return GetIntValue(Value);
        }

        public int GetIntValue(object Value)
        {
            if (Value == null || Value == DBNull.Value) return 0;
            return GetIntValue(Value.ToString());
        }

        /// <summary>
        /// null reads as "".
        /// </summary>
        public string GetStringValue(string Value)
        {
            return Value ?? "";
        }

        /// <summary>
        /// "True", "1" and "-1" (any case, trimmed) are true; everything else is false.
        /// </summary>
        public bool GetBooleanValue(string Value)
        {
            if (Value == null) return false;
            string s = Value.Trim();
            if (string.Equals(s, "True", StringComparison.OrdinalIgnoreCase)) return true;
            if (s == "") return false;
            return GetDoubleValue(s) != 0;
        }

        /// <summary>
        /// With OnlyDate the time of day is dropped.
        /// </summary>
        public DateTime GetDateTimeValue(DateTime Value, bool OnlyDate = false)
        {
            return OnlyDate ? Value.Date : Value;
        }

        /// <summary>
        /// Text that is no date gives DateTime.MinValue.
        /// </summary>
        public DateTime GetDateTimeValue(string Value, bool OnlyDate = false)
        {
            DateTime Result;
            if (Value == null || !DateTime.TryParse(Value, out Result))
            {
                if (Value == null || !DateTime.TryParse(Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out Result))
                    return DateTime.MinValue;
            }
            return GetDateTimeValue(Result, OnlyDate);
        }

        /// <summary>
        /// Reads a local date and time and gives it as UTC; text that is no date gives MinValue.
        /// </summary>
        public DateTime GetUTCDateTimeValue(string Value)
        {
            DateTime Result = GetDateTimeValue(Value);
            if (Result == DateTime.MinValue) return Result;
            return Result.ToUniversalTime();
        }

        /// <summary>
        /// Rounds half away from zero: Round(2.345m, 2) is 2.35.
        /// </summary>
        public decimal Round(decimal Value, int Decimals)
        {
            return Math.Round(Value, Decimals, MidpointRounding.AwayFromZero);
        }

        public double Round(double Value, int Decimals)
        {
            return (double)Round((decimal)Value, Decimals);
        }

        public bool IsStringNumber(string Value)
        {
            double d;
            return Value != null && double.TryParse(Value.Trim().Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }

        public bool IsStringAnInteger(string Value)
        {
            long l;
            return Value != null && long.TryParse(Value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out l);
        }

        #endregion

        #region SQL text

        /// <summary>
        /// A date and time literal for the SQL text: 'yyyy-MM-dd HH:mm:ss' for a local database,
        /// ISO 'yyyy-MM-ddTHH:mm:ss' (language independent) for SQL Server.
        /// </summary>
        public string SQLDateTime(DateTime Value, bool isDBCompactEdition = false)
        {
            if (isDBCompactEdition)
                return "'" + Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            return "'" + Value.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "'";
        }

        /// <summary>
        /// As above; no date gives NULL.
        /// </summary>
        public string SQLDateTime(DateTime? Value, bool isDBCompactEdition = false)
        {
            return Value.HasValue ? SQLDateTime(Value.Value, isDBCompactEdition) : "NULL";
        }

        /// <summary>
        /// A date literal 'yyyy-MM-dd' (the time of day is dropped).
        /// </summary>
        public string SQLDate(DateTime Value)
        {
            return "'" + Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "'";
        }

        /// <summary>
        /// A number for the SQL text, with "." as decimal separator; "" gives 0.
        /// </summary>
        public string SQLNumber(string Value)
        {
            return GetDoubleValue(Value).ToString("0.##########", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Escapes text for a LIKE pattern written as N'...' ESCAPE '╚': the escape character,
        /// %, _ and [ are escaped and quotes doubled.
        /// </summary>
        public string CorrectForTSQLLike(string Value)
        {
            if (Value == null) return "";
            return Value.Replace("╚", "╚╚").Replace("%", "╚%").Replace("_", "╚_").Replace("[", "╚[").Replace("'", "''");
        }

        /// <summary>
        /// " ORDER BY " + the list, or "" for an empty list; a list that already starts with
        /// ORDER BY is kept.
        /// </summary>
        public string GlueORDERBY(string ORDERBY_String)
        {
            string s = GetStringValue(ORDERBY_String).Trim();
            if (s == "") return "";
            if (s.ToUpper().StartsWith("ORDER BY")) return " " + s;
            return " ORDER BY " + s;
        }

        /// <summary>
        /// " WHERE " + the condition, or "" for an empty one; a condition that already starts
        /// with WHERE is kept.
        /// </summary>
        public string GlueWHERE(string WHERE_String)
        {
            string s = GetStringValue(WHERE_String).Trim();
            if (s == "") return "";
            if (s.ToUpper().StartsWith("WHERE ") || s.ToUpper().StartsWith("WHERE(")) return " " + s;
            return " WHERE " + s;
        }

        /// <summary>
        /// The condition without a leading WHERE.
        /// </summary>
        public string RemoveWHERE(string WHERE_String)
        {
            string s = GetStringValue(WHERE_String).Trim();
            if (s.ToUpper().StartsWith("WHERE ") || s.ToUpper().StartsWith("WHERE("))
                s = s.Substring(5).Trim();
            return s;
        }

        /// <summary>
        /// The major version of a SQL Server product version such as "12.0.2000.8" (12).
        /// </summary>
        public int GetSQLVersion(string MSSQLProductVersion)
        {
            string s = GetStringValue(MSSQLProductVersion).Trim();
            int i = s.IndexOf('.');
            return GetIntValue(i == -1 ? s : s.Substring(0, i));
        }

        /// <summary>
        /// "Major.Minor.Build" of the operating system; RtlGetVersion gives the true Windows
        /// version, elsewhere the runtime's OS version is used.
        /// </summary>
        public string GetWIndowsOSVersion()
        {
            try
            {
                OSVERSIONINFOEX info = new OSVERSIONINFOEX();
                info.OSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
                if (RtlGetVersion(ref info) == 0)
                    return info.MajorVersion + "." + info.MinorVersion + "." + info.BuildNumber;
            }
            catch
            {
            }
            return Environment.OSVersion.Version.ToString(3);
        }

        #endregion

        #region DataTable

        public bool CheckColumnExistanceInDataTable(DataTable pDataTable, string ColumnName)
        {
            if (pDataTable == null) return false;
            return pDataTable.Columns.Contains(ColumnName);
        }

        /// <summary>
        /// Copies the values of one row into another by column position; values the target
        /// column does not take are skipped.
        /// </summary>
        public void CopyDataTableRow(DataTable FromDataTable, DataRow FromRow, DataRow ToRow)
        {
            int Count = Math.Min(FromDataTable.Columns.Count, ToRow.Table.Columns.Count);
            for (int i = 0; i < Count; i++)
            {
                try
                {
                    ToRow[i] = FromRow[i];
                }
                catch { }
            }
        }

        public void CopyDataTableRow(DataTable FromDataTable, int FromRowIndex, DataRow ToRow)
        {
            CopyDataTableRow(FromDataTable, FromDataTable.Rows[FromRowIndex], ToRow);
        }

        public void CopyDataTableRow(DataTable FromDataTable, int FromRowIndex, ref DataTable ToDataTable, int ToRowIndex)
        {
            CopyDataTableRow(FromDataTable, FromDataTable.Rows[FromRowIndex], ToDataTable.Rows[ToRowIndex]);
        }

        public void CopyDataTableRow(ref DataTable FromDataTable, int FromRowIndex, DataTable ToDataTable, int ToRowIndex)
        {
            CopyDataTableRow(FromDataTable, FromDataTable.Rows[FromRowIndex], ToDataTable.Rows[ToRowIndex]);
        }

        /// <summary>
        /// Copies the values of the columns both tables have, matched by name.
        /// </summary>
        public void CopyDataTableRowByColumnName(DataTable FromDataTable, DataRow FromRow, DataRow ToRow)
        {
            foreach (DataColumn Column in FromDataTable.Columns)
            {
                if (!ToRow.Table.Columns.Contains(Column.ColumnName)) continue;
                try
                {
                    ToRow[Column.ColumnName] = FromRow[Column.ColumnName];
                }
                catch { }
            }
        }

        /// <summary>
        /// Brings imported rows into a table. InsertImportedRecords adds every row; otherwise a
        /// row whose ID_FieldName matches an existing row updates it and the others are added.
        /// Only the columns in the comma separated list are copied.
        /// </summary>
        public bool ImportDataTable(DataRow[] SourceRows, DataTable DestinationDataTable, string ID_FieldName, bool InsertImportedRecords, string CommaSeparatedColumns)
        {
            cleareErrorProps();
            string[] Columns = GetStringValue(CommaSeparatedColumns).Split(',');
            try
            {
                foreach (DataRow SourceRow in SourceRows)
                {
                    DataRow Target = null;
                    if (!InsertImportedRecords && SourceRow.Table.Columns.Contains(ID_FieldName))
                    {
                        int Index = FindInDataTable(DestinationDataTable, ID_FieldName, SourceRow[ID_FieldName].ToString());
                        if (Index != -1) Target = DestinationDataTable.Rows[Index];
                    }
                    bool IsNew = Target == null;
                    if (IsNew) Target = DestinationDataTable.NewRow();
                    foreach (string Col in Columns)
                    {
                        string Name = Col.Trim();
                        if (Name == "" || !SourceRow.Table.Columns.Contains(Name) || !DestinationDataTable.Columns.Contains(Name)) continue;
                        object Value = SourceRow[Name];
                        Target[Name] = (Value == null || Value.ToString() == "") && DestinationDataTable.Columns[Name].DataType != typeof(string) ? DBNull.Value : Value;
                    }
                    if (IsNew) DestinationDataTable.Rows.Add(Target);
                }
            }
            catch (Exception ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = ex.Message;
                return false;
            }
            return true;
        }

        public bool ImportDataTable(DataTable SourceDataTable, DataTable DestinationDataTable, string ID_FieldName, bool InsertImportedRecords, string CommaSeparatedColumns)
        {
            DataRow[] Rows = new DataRow[SourceDataTable.Rows.Count];
            SourceDataTable.Rows.CopyTo(Rows, 0);
            return ImportDataTable(Rows, DestinationDataTable, ID_FieldName, InsertImportedRecords, CommaSeparatedColumns);
        }

        public bool ImportDataTable(DataRow SourceRow, DataTable DestinationDataTable, string ID_FieldName, bool InsertImportedRecords, string CommaSeparatedColumns)
        {
            return ImportDataTable(new DataRow[] { SourceRow }, DestinationDataTable, ID_FieldName, InsertImportedRecords, CommaSeparatedColumns);
        }

        #endregion

        #region Images

        /// <summary>
        /// The stream stays open for the image's life, as GDI+ needs it.
        /// </summary>
        public Image byteArrayToImage(byte[] byteArrayIn)
        {
            if (byteArrayIn == null || byteArrayIn.Length == 0) return null;
            MemoryStream ms = new MemoryStream(byteArrayIn);
            return Image.FromStream(ms);
        }

        /// <summary>
        /// Saves the image in the format named by its file type ("png", "jpg", "gif", ...; bmp
        /// otherwise).
        /// </summary>
        public byte[] imageToByteArray(Image imageIn, string FileType = "")
        {
            if (imageIn == null) return null;
            using (MemoryStream ms = new MemoryStream())
            {
                imageIn.Save(ms, GetImageFormat(FileType));
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The file type ("png", "jpeg", "gif", "bmp", "tiff", "ico") of an image's bytes, read
        /// from their signature; "" when unknown.
        /// </summary>
        public string byteArrayImageFormat(byte[] byteArrayIn)
        {
            if (byteArrayIn == null || byteArrayIn.Length < 4) return "";
            byte[] b = byteArrayIn;
            if (b[0] == 0x89 && b[1] == 0x50 && b[2] == 0x4E && b[3] == 0x47) return "png";
            if (b[0] == 0xFF && b[1] == 0xD8) return "jpeg";
            if (b[0] == 0x47 && b[1] == 0x49 && b[2] == 0x46) return "gif";
            if (b[0] == 0x42 && b[1] == 0x4D) return "bmp";
            if ((b[0] == 0x49 && b[1] == 0x49 && b[2] == 0x2A) || (b[0] == 0x4D && b[1] == 0x4D && b[3] == 0x2A)) return "tiff";
            if (b[0] == 0 && b[1] == 0 && b[2] == 1 && b[3] == 0) return "ico";
            return "";
        }

        private ImageFormat GetImageFormat(string FileType)
        {
            switch (GetStringValue(FileType).Trim().TrimStart('.').ToLower())
            {
                case "png": return ImageFormat.Png;
                case "jpg":
                case "jpeg": return ImageFormat.Jpeg;
                case "gif": return ImageFormat.Gif;
                case "tif":
                case "tiff": return ImageFormat.Tiff;
                case "ico": return ImageFormat.Icon;
                default: return ImageFormat.Bmp;
            }
        }

        #endregion

        #region Registry

        /// <summary>
        /// Reads a string value under KeyName (e.g. "HKEY_CURRENT_USER\\JaldaDor"). A missing or
        /// empty value, or a system without a registry, gives DefaultValue, written back when
        /// CreateIfNotExists.
        /// </summary>
        public string GetRegistry(string ValueName, string DefaultValue = "", bool CreateIfNotExists = false, string KeyName = "HKEY_CURRENT_USER\\JaldaDor")
        {
            if (GetStringValue(KeyName).Trim() == "") KeyName = "HKEY_CURRENT_USER\\JaldaDor";
            string value = "";
            try
            {
                value = Microsoft.Win32.Registry.GetValue(KeyName, ValueName, null) as string;
            }
            catch
            {
            }
            if (GetStringValue(value) == "")
            {
                value = DefaultValue;
                if (CreateIfNotExists)
                    SetRegistry(ValueName, DefaultValue, KeyName);
            }
            return value;
        }

        public bool SetRegistry(string ValueName, string Value, string KeyName = "HKEY_CURRENT_USER\\JaldaDor")
        {
            cleareErrorProps();
            if (GetStringValue(KeyName).Trim() == "") KeyName = "HKEY_CURRENT_USER\\JaldaDor";
            try
            {
                Microsoft.Win32.Registry.SetValue(KeyName, ValueName, Value ?? "");
            }
            catch (Exception ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = "Windows registry error:" + ex.Message;
                return false;
            }
            return true;
        }

        #endregion
    }
}
