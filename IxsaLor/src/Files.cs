/*
 * Gives a host script COM-visible file operations: exporting and importing tables or data sets
 * through the VELVETRO export and import objects, staging single cell values for a later
 * spreadsheet write, and thin wrappers over System.IO. The export methods find a table by name in
 * MyTables.DS or a data set in MyDataSets.LocalDS and hand it, with ORIS_Interface, to the
 * exporter, returning its result. The import methods turn a numeric type code into the same export
 * enum, fill a new container and log failures through ActiveDatabase.ErrorAdd. SaveExcelCellValue
 * and ExportToExcellCell share a staging table named "TableForSaveExcelCellValues" inside
 * MyTables.DS, so values must be saved before the export call that writes them. The file wrappers
 * catch exceptions, log them and return false or an empty string instead.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;

using OA_BusinessObject;
using VELVETRO;

namespace IxsaLor
{
    /// <summary>
    /// Script-facing file helpers. ActiveDatabase, MyTables, MyDataSets and ORIS_Interface must be
    /// assigned by the host before use.
    /// </summary>
    [ComVisible(true)]
    public class Files
    {
        /// <summary>
        /// Used only to log errors through ErrorAdd, in the failure paths of import, parent path,
        /// copy and delete.
        /// </summary>
        public DataBase ActiveDatabase;
        /// <summary>
        /// Its DS is searched by table name for table export, and it also holds the cell staging
        /// table.
        /// </summary>
        public Tables MyTables;
        /// <summary>
        /// Its LocalDS array is searched by DataSetName for data set export.
        /// </summary>
        public DataSets MyDataSets;
        /// <summary>
        /// Passed to every exporter, importer and translation call.
        /// </summary>
        public OA_InterfaceOptions.ORIS_Interface ORIS_Interface;

        /// <summary>
        /// These helpers are created once per Files instance and reused, so ErrorDescription read
        /// after an import belongs to that most recent call.
        /// </summary>
        VELVETRO.ExportData MyExportData = new VELVETRO.ExportData();
        VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        DataTable ExcelCells;

        /// <summary>
        /// exportType 0 Excel, 1 XML, 2 CSV, 3 text; any other value falls back to Excel.
        /// </summary>
        public bool ExportDataTable(string TableName, int exportType, string FilePathAndName,
                        bool ExportColumnNames = true,
                        bool OverwriteExistingFile = false,
                        bool ShowProgress = true,
                        string ExcelSheetName = "")
        {
            // Maps the script's numeric code to the exporter enum, so for example 2 selects CSV
            // and 9 selects Excel.
            VELVETRO.ExportTypeENUM enExportType;
            switch (exportType)
            {
                case 0:
                {
                    enExportType = VELVETRO.ExportTypeENUM.ExportTypeToExcell;
                    break;
                }
                case 1:
                {
                    enExportType = VELVETRO.ExportTypeENUM.ExportTypeToXML;
                    break;
                }
                case 2:
                {
                    enExportType = VELVETRO.ExportTypeENUM.ExportTypeToCSV;
                    break;
                }
                case 3:
                {
                    enExportType = VELVETRO.ExportTypeENUM.ExportTypeToTxt;
                    break;
                }
                default:
                {
                    enExportType = VELVETRO.ExportTypeENUM.ExportTypeToExcell;
                    break;
                }
            }

            // A null MyTables and a name that matches no table both return false, the same value
            // as a failed export, so a caller cannot tell these cases apart.
            if (MyTables == null) return false;
            // The == comparison is case-sensitive, and the first table with a matching name is
            // exported.
            for (int i = 0; i <= MyTables.DS.Tables.Count - 1; i++)
            {
                if (MyTables.DS.Tables[i].TableName == TableName)
                {
                    // This stays empty; the caller's sheet name reaches the exporter only through
                    // ExcelSheetName.
                    string SheetNames = "";

                    bool MyResult = MyExportData.ExportDataTable(ORIS_Interface, MyTables.DS.Tables[i], enExportType, 
                                                                   FilePathAndName, SheetNames,
                                                                   ExportColumnNames,
                                                                   OverwriteExistingFile,
                                                                   ShowProgress,
                                                                   ExcelSheetName,
                                                                   "");

                   
                    return MyResult;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the exporter's result for the first data set whose name matches, or false when
        /// none matches.
        /// </summary>
        public bool ExportDataSet(string DatasetName, int exportType, string FilePathAndName,
                        bool ExportColumnNames = true,
                        bool OverwriteExistingFile = false,
                        bool ShowProgress = true,
                        string ExcelSheetNames = "")
        {
            // Unlike table export, 3 is not mapped here, so text falls through to Excel.
            VELVETRO.ExportTypeENUM enExportType;
            switch (exportType)
            {
                case 0:
                    {
                        enExportType = VELVETRO.ExportTypeENUM.ExportTypeToExcell;
                        break;
                    }
                case 1:
                    {
                        enExportType = VELVETRO.ExportTypeENUM.ExportTypeToXML;
                        break;
                    }
                case 2:
                    {
                        enExportType = VELVETRO.ExportTypeENUM.ExportTypeToCSV;
                        break;
                    }
                default:
                    {
                        enExportType = VELVETRO.ExportTypeENUM.ExportTypeToExcell;
                        break;
                    }
            }

            // MyTables is checked but the loop uses MyDataSets, so a missing data set list still
            // throws.
            if (MyTables == null) return false;
            // Data sets are matched by DataSetName with a case-sensitive comparison, and the
            // search stops at the first match.
            for (int i = 0; i <= MyDataSets.LocalDS.Length - 1; i++)
            {
                if (MyDataSets.LocalDS[i].DataSetName == DatasetName)
                {
                    // One slot per registered data set, not per table in the chosen set.
                    string[] SheetNamesForExcelExport = new string[MyDataSets.LocalDS.Length];
 
                    // The caller's ExcelSheetNames string goes after the fixed false and
                    // empty-string options, separate from the array above.
                    bool MyResult = MyExportData.ExportDataSet(ORIS_Interface, MyDataSets.LocalDS[i], enExportType, 
                                                                FilePathAndName, SheetNamesForExcelExport,
                                                                ExportColumnNames,
                                                                OverwriteExistingFile,
                                                                ShowProgress,
                                                                false,
                                                                "",
                                                                ExcelSheetNames,
                                                                "");
                        
                    return MyResult;
                }
            }
            return false;
        }

        public void Separator0()
        {
        }

        /// <summary>
        /// ImportType follows the export numbering. On failure an error is logged and the possibly
        /// empty table is still returned, so callers cannot rely on null to detect failure.
        /// </summary>
        public DataTable GetDataTable(int ImportType, string FilePathAndName, string ExcellSheetName = "", bool UseFirstRowAsTableHeader = true)
        {
            // The label starts as the Excel text, so code 0 and any unmapped code such as 7 both
            // appear as "Excell - 0" in a logged error.
            string MyTypeName = "Excell - 0";
            VELVETRO.ExportTypeENUM enExportType;
            switch (ImportType)
            {
                case 0://EXCELL
                    {
                        enExportType = VELVETRO.ExportTypeENUM.ExportTypeToExcell;
                        break;
                    }
                case 1://XML
                    {
                        enExportType = VELVETRO.ExportTypeENUM.ExportTypeToXML;
                        MyTypeName = "XML - 1";
                        break;
                    }
                case 2://CSV
                    {
                        enExportType = VELVETRO.ExportTypeENUM.ExportTypeToCSV;
                        MyTypeName = "CSV - 2";
                        break;
                    }
                 case 3://TXT
                    {
                        enExportType = VELVETRO.ExportTypeENUM.ExportTypeToTxt;
                        MyTypeName = "TXT - 3";
                        break;
                    }
                default:
                    {
                        enExportType = VELVETRO.ExportTypeENUM.ExportTypeToExcell;
                        break;
                    }
            }

            // The new table is passed by ref, so what is returned is whatever table the importer
            // leaves in this variable.
            DataTable MyImportTable = new DataTable();
 
            // A false result logs error 51171 with the type label, the importer's
            // ErrorDescription, this assembly's file name, the class name and the method name.
            if (MyImportData.ImportDataTable(ORIS_Interface, ref MyImportTable, enExportType, FilePathAndName, ExcellSheetName, UseFirstRowAsTableHeader) == false)
            {
                ActiveDatabase.ErrorAdd(51171, "", "<T>Import type</T> [" + MyTypeName + "].\r\n" + MyImportData.ErrorDescription, "",
                   ErrorTypeENUM.ErrorType_Error,
                   Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                  this.GetType().Name, "GetDataTable", "VELVETRO", 0);
                return MyImportTable;
            }

            
            return MyImportTable;
        }

        /// <summary>
        /// Text import (3) is not mapped here and falls back to Excel.
        /// </summary>
        public DataSet GetDataSet(int ImportType, string FilePathAndName, bool UseFirstRowAsTableHeader = true, bool SetSheetNamesToTables = false)
        {
            // Because 3 falls into the default case, a failed text import is logged as "Excell -
            // 0".
            string MyTypeName = "Excell - 0";
            VELVETRO.ExportTypeENUM enExportType;
            switch (ImportType)
            {
                case 0://EXCELL
                    {
                        enExportType = VELVETRO.ExportTypeENUM.ExportTypeToExcell;
                        break;
                    }
                case 1://XML
                    {
                        enExportType = VELVETRO.ExportTypeENUM.ExportTypeToXML;
                        MyTypeName = "XML - 1";
                        break;
                    }
                case 2://CSV
                    {
                        enExportType = VELVETRO.ExportTypeENUM.ExportTypeToCSV;
                        MyTypeName = "CSV - 2";
                        break;
                    }
                default:
                    {
                        enExportType = VELVETRO.ExportTypeENUM.ExportTypeToExcell;
                        break;
                    }
            }
            // Passed by ref like the table import, so the importer may replace this instance.
            DataSet MyImportDataSet = new DataSet();

            // SetSheetNamesToTables is passed straight through to the importer.
            if (MyImportData.ImportDataSet(ORIS_Interface, ref MyImportDataSet, enExportType, FilePathAndName, UseFirstRowAsTableHeader, SetSheetNamesToTables) == false)
            {
                ActiveDatabase.ErrorAdd(51171, "", "<T>Import type</T> [" + MyTypeName + "].\r\n" + MyImportData.ErrorDescription, "",
                   ErrorTypeENUM.ErrorType_Error,
                   Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                  this.GetType().Name, "GetDataSet", "VELVETRO", 0);
                return MyImportDataSet;
            }

            return MyImportDataSet;
        }

        public void Separator1()
        {
        }

        /// <summary>
        /// Appends one cell value to a shared staging table that ExportToExcellCell later writes
        /// out; the table and its columns are created on first call.
        /// </summary>
        public void SaveExcelCellValue(string SheetName, int ColumnIndex, string ColumnName, int RowIndex, string Value)
        {
            
            // Without MyTables, the value is dropped without any message or return code.
            if (MyTables == null) return;

            int TableIndex = -1;
            // The scan only decides whether the staging table exists; the lines after it address
            // the table by name.
            for (int i = 0; i <= MyTables.DS.Tables.Count - 1; i++)
            {
                if (MyTables.DS.Tables[i].TableName == "TableForSaveExcelCellValues")
                {
                    TableIndex = i;
                }
            }
            if (TableIndex == -1)
            {
                // The lines below look the table up by this exact name, so AddTable must add it to
                // DS under that name.
                MyTables.AddTable("TableForSaveExcelCellValues");

                // The column order set here must match the positional row array built below.
                MyTables.DS.Tables["TableForSaveExcelCellValues"].Columns.Add("SheetName", typeof(string));
                MyTables.DS.Tables["TableForSaveExcelCellValues"].Columns.Add("ColumnIndex", typeof(int));
                MyTables.DS.Tables["TableForSaveExcelCellValues"].Columns.Add("ColumnName", typeof(string));
                MyTables.DS.Tables["TableForSaveExcelCellValues"].Columns.Add("RowIndex", typeof(int));
                MyTables.DS.Tables["TableForSaveExcelCellValues"].Columns.Add("Value", typeof(string));
                TableIndex = MyTables.DS.Tables.Count - 1;
            }

                // With ColumnIndex 3 and ColumnName "Price", "C" is stored; with ColumnIndex 0,
                // "Price" is stored.
                string MyColumnName = ColumnName;
                // A nonzero ColumnIndex overrides ColumnName with the letter form; pass 0 to keep
                // the given name.
                if (ColumnIndex != 0)
                {
                    MyColumnName = GetColumn(ColumnIndex);
                }
                // Every call adds a new row, even for the same sheet, row and column, so an
                // earlier value for that cell is never overwritten.
                MyTables.DS.Tables["TableForSaveExcelCellValues"].Rows.Add(new object[] { SheetName, ColumnIndex, MyColumnName, RowIndex, Value });
        }

        /// <summary>
        /// Converts a one-based column number to Excel letters: 28 gives mod 1 then "B", colnum 1,
        /// then "A", result "AB". Zero or negative gives an empty string.
        /// </summary>
        string GetColumn(int colIndex)
        {
            // A copy of the input is counted down so that each pass peels off one letter, starting
            // from the rightmost.
            int colnum = colIndex;
            string columnName = string.Empty;
            int mod = 0;

            while (colnum > 0)
            {
                // Subtracting 1 gives a base-26 system with no zero digit: 26 gives mod 25 and
                // "Z", and then (26 - 25) / 26 is 0, so the result is "Z" and not two letters; 27
                // gives "AA".
                mod = (colnum - 1) % 26;
                // Each new letter is put in front, because the loop produces the least significant
                // letter first.
                columnName = (char)(65 + mod) + columnName;
                colnum = (colnum - mod) / 26;
            }

            return (columnName);
        }

        /// <summary>
        /// Writes the staged cell values to the file. Returns true without writing when no staging
        /// table exists.
        /// </summary>
        public bool ExportToExcellCell(string FilePathAndName)
        {
            // The lock check runs first, so a locked file returns false before the staging table
            // is read.
            if (MyORIS_Tools.IsFileLocked(FilePathAndName))
            {
                MessageBox.Show(MyVELVETRO_Tools.TranslateString("File is lockecd!", ORIS_Interface, "VELVETRO") + "\n\n" + FilePathAndName, MyVELVETRO_Tools.TranslateString("Attention!", ORIS_Interface, "VELVETRO"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // A fresh cell exporter is created on every call, so its ErrorDescription reflects
            // only this export.
            ExportToExcelCell MyExportToExcelCell = new ExportToExcelCell();


            if (MyTables != null)
            {
                // Only the first table with the staging name is exported, and the method returns
                // from inside the loop.
                for (int i = 0; i <= MyTables.DS.Tables.Count - 1; i++)
                {
                    if (MyTables.DS.Tables[i].TableName == "TableForSaveExcelCellValues")
                    {
                        string MissingColumnName = "";
                        // Only the last missing column in this order is reported if several are
                        // absent.
                        if (!(MyORIS_Tools.CheckColumnExistanceInDataTable(MyTables.DS.Tables[i], "SheetName")))
                            MissingColumnName = "[SheetName]";
                        if (!(MyORIS_Tools.CheckColumnExistanceInDataTable(MyTables.DS.Tables[i], "ColumnIndex")))
                            MissingColumnName = "[ColumnIndex]";
                        if (!(MyORIS_Tools.CheckColumnExistanceInDataTable(MyTables.DS.Tables[i], "ColumnName")))
                            MissingColumnName = "[ColumnName]";
                        if (!(MyORIS_Tools.CheckColumnExistanceInDataTable(MyTables.DS.Tables[i], "RowIndex")))
                            MissingColumnName = "[RowIndex]";
                        if (!(MyORIS_Tools.CheckColumnExistanceInDataTable(MyTables.DS.Tables[i], "Value")))
                            MissingColumnName = "[Value]";

                        // With a required column missing, the export is not attempted and false is
                        // returned.
                        if (MissingColumnName != "")
                        {
                            MessageBox.Show(MissingColumnName + " Column does not exists in ExportToExcelCell DataTable!", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        // The whole staging table is passed to the cell exporter along with the
                        // target file.
                        bool MyResult = MyExportToExcelCell.ExportToExcelCells(ORIS_Interface, MyTables.DS.Tables[i], FilePathAndName);
                        // A nonempty error text is treated as failure even when the export call
                        // returned true.
                        if (MyExportToExcelCell.ErrorDescription != "")
                        {
                            MessageBox.Show(MyVELVETRO_Tools.TranslateString(MyExportToExcelCell.ErrorDescription, ORIS_Interface, "VELVETRO") + "\n\n" + FilePathAndName, MyVELVETRO_Tools.TranslateString("Attention!", ORIS_Interface, "VELVETRO"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        return MyResult;
                    }
                }
            }

            // Reached only when MyTables is null or holds no staging table; both cases return
            // true.
            MyExportToExcelCell = null;
            return true;
        }

        public void Separator2()
        {
        }

        public bool FileExists(string FileSpec)
        {
            // File.Exists returns false for a null, empty or invalid path, or when the file cannot
            // be accessed, so this wrapper does not throw.
            return File.Exists(FileSpec);
        }

        public bool FolderExists(string FolderSpec)
        {
            // Directory.Exists behaves the same way, returning false for null, empty or
            // inaccessible paths.
            return Directory.Exists(FolderSpec);
        }

        /// <summary>
        /// Returns the process working directory, which can differ from the executable folder.
        /// </summary>
        public string GetAppPath()
        {
            return Directory.GetCurrentDirectory();
        }

        /// <summary>
        /// A root path has no parent and throws inside the try, giving an empty string after
        /// logging.
        /// </summary>
        public string GetParentPath(string SourcePath)
        {
            try
            {
                // For example, "C:\data\in.csv" gives "C:\data", while "C:\data\" gives "C:\data",
                // because a trailing separator counts as an empty last segment.
                return Directory.GetParent(SourcePath).ToString();
            }
            catch(Exception ex)
            {
                // Error code 51172 is shared with the copy and delete wrappers, and the message
                // carries the path followed by the exception text.
                ActiveDatabase.ErrorAdd(51172, "", SourcePath + "\r\n" + ex.Message, "",
                    ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                   this.GetType().Name, "GetDataSet", "VELVETRO", 0);

                        return "";
            }
        }

        /// <summary>
        /// With overwrite false an existing destination fails and is logged; returns false rather
        /// than throwing.
        /// </summary>
        public bool CopyFile(string SourcePathAndName, string DestinationPathAndName, bool OverwriteExistingFile = false)
        {
            try
            {
                // With overwrite true, an existing destination is replaced; a missing source, a
                // missing target folder or a locked file throws and ends in the catch below.
                System.IO.File.Copy(SourcePathAndName, DestinationPathAndName, OverwriteExistingFile);
            }
            catch (Exception ex)
            {
                // The log entry carries both paths, each on its own line, followed by the
                // exception message.
                ActiveDatabase.ErrorAdd(51172, "", SourcePathAndName + "\r\n" + DestinationPathAndName + "\r\n" + ex.Message, "",
                    ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                   this.GetType().Name, "GetDataSet", "VELVETRO", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deleting a file that does not exist does not throw, so this returns true for it.
        /// </summary>
        public bool DeleteFile(string FilePathAndName)
        {
            try
            {
                // A missing folder in the path or a file in use still throws, so those cases are
                // logged and return false.
                System.IO.File.Delete(FilePathAndName);
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(51172, "", FilePathAndName + "\r\n" + ex.Message, "",
                    ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                   this.GetType().Name, "GetDataSet", "VELVETRO", 0);
                return false;
            }
            return true;
        }
    }
}
