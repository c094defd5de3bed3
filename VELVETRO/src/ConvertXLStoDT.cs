/*
 * Opens a workbook read-only in a new Excel instance, copies each sheet's used range into a
 * DataTable, and quits Excel afterwards. Both public overloads go through ReadSheets. Failures are
 * appended to ErrorMessages instead of being thrown, so callers check it after each call.
 */
using System;
using System.Data;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;

namespace VELVETRO
{
    /// <summary>
    /// Reads Excel sheets into tables through Excel itself (COM); failures are collected in ErrorMessages.
    /// </summary>
    public class ConvertXLStoDT
    {
        /// <summary>
        /// Never cleared here, so messages from earlier calls on the same instance remain, and new
        /// ones are appended without a separator.
        /// </summary>
        public StringBuilder ErrorMessages = new StringBuilder();

        public void XLStoDTusingInterOp(string FileName, ref DataTable dt, string SheetName, bool UseFirstRowAsTableHeader)
        {
            DataSet ds = new DataSet();
            ReadSheets(FileName, ds, SheetName, UseFirstRowAsTableHeader, false);
            // With no matching sheet, or after an error before any sheet was read, dt is left as
            // the caller passed it.
            if (ds.Tables.Count > 0)
            {
                dt = ds.Tables[0];
                // Removed from ds because a DataTable can belong to only one DataSet; this lets
                // the caller add it to another.
                ds.Tables.Remove(dt);
            }
        }

        public void XLStoDTusingInterOp(string FileName, ref DataSet ds, bool UseFirstRowAsTableHeader, bool SetSheetNamesToTables)
        {
            ReadSheets(FileName, ds, "", UseFirstRowAsTableHeader, SetSheetNamesToTables);
        }

        /// <summary>
        /// One table per sheet (only SheetName when it is given), from the sheet's used range.
        /// </summary>
        private void ReadSheets(string FileName, DataSet ds, string SheetName, bool UseFirstRowAsTableHeader, bool SetSheetNamesToTables)
        {
            Excel.Application excel = null;
            try
            {
                excel = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                Excel.Workbook workbook = excel.Workbooks.Open(FileName, Missing.Value, true, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                    Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                for (int s = 1; s <= workbook.Sheets.Count; s++)
                {
                    Excel._Worksheet sheet = workbook.Sheets[s];
                    if (!String.IsNullOrEmpty(SheetName) && sheet.Name != SheetName) continue;
                    // Value2 holds a 1-based array; a used range of one cell yields a single value
                    // rather than an array, so that sheet gives a table without columns.
                    object[,] values = sheet.UsedRange.Value2 as object[,];
                    // Without sheet names, tables are named by position: the third table added
                    // becomes "Table3".
                    DataTable dt = new DataTable(SetSheetNamesToTables ? sheet.Name : "Table" + (ds.Tables.Count + 1));
                    if (values != null)
                    {
                        int rows = values.GetLength(0), cols = values.GetLength(1);
                        for (int c = 1; c <= cols; c++)
                        {
                            string name = UseFirstRowAsTableHeader && values[1, c] != null ? values[1, c].ToString() : "Column" + c;
                            // A repeated header gets its column number appended, so "Qty" in
                            // columns 2 and 5 gives "Qty" and "Qty5".
                            dt.Columns.Add(dt.Columns.Contains(name) ? name + c : name);
                        }
                        // With headers, data starts at row 2, so a 10-row range gives 9 rows.
                        for (int r = UseFirstRowAsTableHeader ? 2 : 1; r <= rows; r++)
                        {
                            DataRow row = dt.NewRow();
                            for (int c = 1; c <= cols; c++) row[c - 1] = values[r, c] ?? DBNull.Value;
                            dt.Rows.Add(row);
                        }
                    }
                    ds.Tables.Add(dt);
                }
                workbook.Close(false, Missing.Value, Missing.Value);
            }
            catch (Exception e)
            {
                ErrorMessages.Append(e.Message);
            }
            finally
            {
                // Runs even after an error, so the Excel instance is quit either way.
                if (excel != null) excel.Quit();
            }
        }
    }
}
