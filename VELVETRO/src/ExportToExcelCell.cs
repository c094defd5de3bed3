/*
 * Writes single values into given cells of an existing Excel workbook through COM automation. Each
 * row of the DataTable names a SheetName, a ColumnName, a RowIndex and a Value. The workbook is
 * opened, and only if every named sheet exists are the rows written sheet by sheet and the
 * workbook saved; when sheets are missing, nothing is written and ErrorDescription lists them.
 * Excel is closed and its COM objects released on every path.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;
using Microsoft.Office.Interop;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.CSharp.RuntimeBinder;
using OA_InterfaceOptions;

namespace VELVETRO
{
    //export data to special cell of excell
    public class ExportToExcelCell
    {
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        public string ErrorDescription = "";
        /// <summary>
        /// filename must point to an existing workbook. dt must have the columns SheetName,
        /// ColumnName, RowIndex and Value, which the helper methods read by name.
        /// </summary>
        public bool ExportToExcelCells(DORVOTRO_Interface pDORVOTRO_Interface, DataTable dt, string filename)
        {
            //filename 
            //SheetName
            //colname
            //rowindex
            //value
            bool result = true;



            // The ProgID lookup only tests whether Excel is registered; the instance itself is
            // created from a CLSID below.
            var excelType = Type.GetTypeFromProgID("Excel.Application");
            if (excelType == null)
            {
                ErrorDescription = "<T>Excel does not installed on this computer!</T>";
                return false;
            }


            //Start Excel and get Application object.
            Excel.Application excel = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));

            //Get a new workbook.
            Excel.Workbook theWorkbook = null;
            try
            {
                // Missing.Value fills each optional parameter of Workbooks.Open. The try has no
                // catch, so an exception from opening or writing passes to the caller once the
                // finally block has cleaned up.
                theWorkbook = excel.Workbooks.Open(filename, Missing.Value, Missing.Value, Missing.Value,
                Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                Missing.Value, Missing.Value, Missing.Value, Missing.Value);

                // start and check first Workbook for sheet names
                if (CheckSheetExistance(dt, theWorkbook))
                {
                    // COM collections are 1-based. WriteValue is called for every sheet in the
                    // workbook, and a sheet with no matching rows is left untouched.
                    for (int i = 1; i <= theWorkbook.Sheets.Count; i++)
                    {
                        WriteValue(dt, theWorkbook.Sheets[i]);
                    }

                    try
                    {
                        // A failed save is recorded in ErrorDescription and makes the method
                        // return false instead of throwing.
                        theWorkbook.Save();
                    }
                    catch (Exception ex)
                    {
                        ErrorDescription = ex.Message;

                        result = false;
                    }
                }

            }
            finally
            {
                // Close and Quit run on every path, so a failed check, a failed save or an exception
                // does not leave Excel running.
                if (theWorkbook != null) theWorkbook.Close();
                excel.Quit();
                if (theWorkbook != null) Marshal.ReleaseComObject(theWorkbook);
                Marshal.ReleaseComObject(excel);
            }
            return result;

        }

        private bool CheckSheetExistance(DataTable dt, Excel.Workbook wb)
        {

            string sheetName = "";
            ErrorDescription = "";
            // An empty filter with a sort on SheetName returns all rows grouped by sheet, so each
            // distinct name is checked once; rows for A, B, A are checked as A, then B.
            DataRow[] dra = dt.Select("", "[SheetName]");
            if (dra.Length > 0)
            {
                for (int i = 0; i < dra.Length; i++)
                {

                    if (sheetName != dra[i]["SheetName"].ToString())
                    {
                        sheetName = dra[i]["SheetName"].ToString();

                        if (!RealCheckSheetName(sheetName, wb))
                        { 
                            // The first missing sheet starts the message and later ones are
                            // appended as ", [name]". ErrorDescription is cleared at the start of
                            // each check.
                            ErrorDescription += ErrorDescription==""?" [" + sheetName + "]\n<T>The sheet does not exist in the Excel file!</T>":", ["+ sheetName+"]";
                        }

                    }




                }

                

            }

            if (ErrorDescription!="")
            {
                return false;
            }
            return true;
        }

        private bool RealCheckSheetName(string SheetName, Excel.Workbook wb)
        {
            for (int i = 1; i <= wb.Sheets.Count; i++)
            {
                Excel._Worksheet workSheet = wb.Sheets[i];

                // The comparison uses string ==, so it is exact and case-sensitive.
                if (workSheet.Name == SheetName)
                {
                    return true;

                }

            }

            return false;
        }
        private void WriteValue(DataTable dt, Excel._Worksheet worksheet)
        {
            // Doubling single quotes escapes them inside the Select filter literal. Rows are
            // sorted by column and then by row index before being written.
            DataRow[] dra = dt.Select("[SheetName]='" + worksheet.Name.Replace("'", "''") + "'", "[ColumnName],[RowIndex]");
            if (dra.Length > 0)
            {
                for (int i = 0; i < dra.Length; i++)
                {
                    try
                    {
                        // The row number comes from RowIndex through GetIntValue and the column is
                        // passed as the ColumnName string. An exception from writing one cell is
                        // ignored and the loop moves on to the next row.
                        worksheet.Cells[MyDORVOTRO_Tools.GetIntValue(dra[i]["RowIndex"].ToString()), dra[i]["ColumnName"].ToString()] = dra[i]["Value"].ToString();
                        
                    }
                    catch
                    {
                        
                    }
                }
            }
        }
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
    }



}
