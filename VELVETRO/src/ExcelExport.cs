/*
 * Exports a DataSet or a single DataTable to an Excel workbook file by driving Excel through COM
 * interop. Each public SaveToExcelFile checks that Excel is registered and creates an Excel
 * instance and workbook. It writes an optional header row, with names from a comma list in bold,
 * and sets text or date formats per column. It then converts every cell value to a string in an
 * object array and hands it to FillWorksheetData, which writes it in blocks that SplitExportData
 * cuts smaller whenever a write fails. The DataSet version can then add hyperlinks between the
 * first sheet and each other sheet on a shared ID column. Progress and cancellation pass through
 * ExportToExcellEvent subscribers, failures leave text in ErrorDescription, and both paths save,
 * close and quit Excel, release COM objects and force garbage collection before the final event.
 */
using OA_BusinessObject;
using OA_InterfaceTools;
using GalmeBex;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Excel=Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

namespace VELVETRO
{
    /// <summary>
    /// Keeps ErrorDescription and QtyProgress as instance state shared by every export call on the
    /// object; ErrorDescription is never cleared here, so after a successful call it can still hold
    /// an earlier failure's text.
    /// </summary>
    public class ExcelExport
    {

        /// <summary>
        /// Supplies the date format setting and the column check used before linking.
        /// </summary>
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Set when a method returns false for a known reason: Excel not registered, too many rows,
        /// or a save exception; releaseObject also writes a COM release error here. A cancel from a
        /// progress subscriber returns false without touching it.
        /// </summary>
        public string ErrorDescription = "";
        /// <summary>
        /// Backing delegate for the event; null while nobody subscribes, which every caller of
        /// OnExportToExcell tests first.
        /// </summary>
        private ExportToExcellEventHandler exportToExcellEvent;
        /// <summary>
        /// Running position reported during the DataSet export and its hyperlink passes; reset to
        /// zero at the start of that export and advanced once per reported row. The single-table
        /// export does not use it.
        /// </summary>
        private int QtyProgress;
        /// <summary>
        /// Handlers are combined into and removed from exportToExcellEvent, the field the export
        /// methods test and invoke directly.
        /// </summary>
        public event ExportToExcellEventHandler ExportToExcellEvent
        {
            add { exportToExcellEvent = (ExportToExcellEventHandler)Delegate.Combine(exportToExcellEvent, value); }
            remove { exportToExcellEvent = (ExportToExcellEventHandler)Delegate.Remove(exportToExcellEvent, value); }
        }

        /// <summary>
        /// Invokes the handlers synchronously; a handler cancels by setting Cancel on the same args
        /// object, which the caller reads right after this returns. There is no null check here, so
        /// callers test exportToExcellEvent first.
        /// </summary>
        protected virtual void OnExportToExcell(ExportToExcellArgs e)
        {
            exportToExcellEvent(this, e);
        }


        /// <summary>
        /// Writes each table of ds to its own sheet, table 0 on the first sheet, and returns true
        /// on success or when there is nothing to write. pColumnNamesForImport and ExcelSheetNames
        /// are matched to tables by index; ExcelSheetNames is a comma list. Returns false when
        /// Excel is not registered, a table is too large, the save throws or a progress subscriber
        /// cancels.
        /// </summary>
        public bool SaveToExcelFile(DataSet ds, string filename, string[] pColumnNamesForImport, bool ExportColumnNames = true, bool ShowProgress = true, bool AdddRelationHyperlins = false, string IDFieldNameForHyperlins = "", string ExcelSheetNames = "", OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface = null)
        {
            // Applied as the NumberFormat of every DateTime column; the section, key and fallback
            // text are all handed to the tools helper.
            string DateTimeFormat = MyVELVETRO_Tools.GetSetting("CurrentExportImport", "Datetime format for export to excell", "dd/mm/yyyy hh:mm:ss", MyORIS_Interface, true);

            // Taken from the UI culture; decides below whether decimal values need their separator
            // changed to a period before they reach Excel.
            NumberFormatInfo currentNumberFormat = System.Globalization.CultureInfo.CurrentUICulture.NumberFormat;
            String DecimalSeparator = currentNumberFormat.NumberDecimalSeparator;

            // A null DataSet counts as a finished export: true is returned and no file is created.
            if (ds == null)
                return true;


            // A null type means no Excel.Application ProgID is registered, so the COM instance
            // below could not be created.
            Type officeType = Type.GetTypeFromProgID("Excel.Application");

            if (officeType == null)
            {
                ErrorDescription = "<T>Excel does not installed on this computer!</T>";
                return false;
            }

            // Progress total: the rows of every table, plus for each table after the first its
            // rows again and one more. For tables of 10 and 5 rows this is 10, then 5 + 6, giving
            // 21.
            int QtyProgressBar = 0;
            for (int i = 0; i < ds.Tables.Count; i++)
            {
                QtyProgressBar += ds.Tables[i].Rows.Count;
                if (i > 0)
                    QtyProgressBar += ds.Tables[i].Rows.Count + 1;
            }

            // No rows in any table, or no tables at all, returns true without starting Excel or
            // writing a file.
            if (QtyProgressBar == 0)
                return true;

            if (ShowProgress && exportToExcellEvent != null)
            {
                // Start event carrying the total and a caption; a cancel here returns before Excel
                // is started.
                ExportToExcellArgs e = new ExportToExcellArgs(false, true, QtyProgressBar, 0, false, "Export to excell");
                OnExportToExcell(e);
                if (e.Cancel) { return false; }
            }

            // Reset so the row events of this export count from zero.
            QtyProgress = 0;
            bool OK = true;
            //Exporting to Excel 
            Excel.Application oXL = (Excel.Application)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            // The loop below reuses the workbook's first worksheet for the last table and adds a
            // sheet for every other table.
            Excel._Workbook oWB = oXL.Workbooks.Add(1);


            // Split on commas without trimming, so "A, B" names the second sheet " B".
            string[] ArrExcelSheetNames = ExcelSheetNames.Split(',');

            // Tables are walked from last to first. Worksheets.Add with no position inserts the
            // new sheet before the active one and activates it, so each earlier table lands in
            // front and table 0 ends on the first sheet, the order the hyperlink code relies on.
            for (int iSheetCount = ds.Tables.Count - 1; iSheetCount >= 0; iSheetCount--)
            {
                DataTable dat = ds.Tables[iSheetCount];

                Excel.Worksheet oSheet;
                // The first pass, for the last table, reuses the workbook's existing first sheet
                // instead of adding one.
                if (iSheetCount == ds.Tables.Count - 1)
                    oSheet = (Excel.Worksheet)oWB.Worksheets[1];
                else
                    oSheet = (Excel.Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                // Default names count from 1: the table at index 2 becomes "Sheet3".
                string ExcelSheetName = "Sheet" + (iSheetCount + 1);
                // A missing or empty name in the comma-separated list falls back to "Sheet" plus
                // the table's position. The hyperlink code finds the sheets by position and reads
                // back the names set here.
                if (ArrExcelSheetNames.Length > iSheetCount && ArrExcelSheetNames[iSheetCount] != "")
                    ExcelSheetName = ArrExcelSheetNames[iSheetCount];

                // A name Excel rejects, such as a duplicate, raises a COM exception out of this
                // method.
                oSheet.Name = ExcelSheetName;

                // begin and end are the first and last worksheet rows of the data; without a
                // header they are 1 and the row count.
                int begin = 1;
                int end = dat.Rows.Count;

                // The limit is checked with one row kept for a header whether or not one is
                // written: 1 048 575 rows pass, 1 048 576 fail.
                if (end + 1 > 1048576)
                {
                    ErrorDescription = "<T>Excel has a limit of 1 048 576 rows per worksheet.</T>";
                    // The failing sheet stays empty, later tables are still processed, and the
                    // save is skipped because OK is false; the workbook is still closed and Excel
                    // quit.
                    OK = false;
                }
                else
                {

                    if (ExportColumnNames)
                    {
                        // Header cells take the column names; a name is bolded when this table's
                        // entry in pColumnNamesForImport lists it exactly.
                        for (int k = 0; k < dat.Columns.Count; k++)
                        {
                            oSheet.Cells[1, k + 1] = dat.Columns[k].ColumnName;
                            if (iSheetCount < pColumnNamesForImport.Length && pColumnNamesForImport[iSheetCount] != "" && IsFieldForImport(dat.Columns[k].ColumnName, pColumnNamesForImport[iSheetCount]))
                            {
                                oSheet.Cells[1, k + 1].Font.Bold = true;
                            }

                        }
                        // Data now starts under the header, so both bounds move down one row: 10
                        // rows become rows 2 to 11.
                        begin = 2;
                        end = dat.Rows.Count + 1;
                    }


                    // Formats are set on whole column ranges before values are written. String and
                    // byte-array columns get the text format "@" so Excel keeps values such as
                    // leading zeros as typed; DateTime columns get the configured format, and a
                    // format Excel refuses is dropped by the empty catch.
                    for (int n = 0; n < dat.Columns.Count; n++)
                    {
                        if (dat.Columns[n].DataType == typeof(System.String))
                        {
                            //set cell format for explicity regional settings - as string
                            Excel.Range range = oXL.get_Range(oSheet.Cells[begin, n + 1], oSheet.Cells[end, n + 1]);
                            range.NumberFormat = "@";
                        }
                        else if (dat.Columns[n].DataType == typeof(System.DateTime))
                        {
                            //set cell format for explicity regional settings - as datetime
                            try
                            {
                                Excel.Range range = oXL.get_Range(oSheet.Cells[begin, n + 1], oSheet.Cells[end, n + 1]);
                                range.NumberFormat = DateTimeFormat;
                            }
                            catch { }
                        }
                        else if (dat.Columns[n].DataType == typeof(Byte[]))
                        {
                            //set cell format for explicity regional settings - as string
                            Excel.Range range = oXL.get_Range(oSheet.Cells[begin, n + 1], oSheet.Cells[end, n + 1]);
                            range.NumberFormat = "@";
                        }
                    }

                    // Every cell becomes a string in a two-dimensional array, which is later
                    // written with one range assignment per block instead of one COM call per
                    // cell.
                    int r = dat.Rows.Count;
                    int col = dat.Columns.Count;
                    object[,] values = new object[dat.Rows.Count, dat.Columns.Count];


                    for (int i = 0; i < r; i++)
                    {
                        // One event per data row reports QtyProgress and then advances it; a
                        // cancel returns false at once.
                        if (ShowProgress && exportToExcellEvent != null)
                        {
                            ExportToExcellArgs e = new ExportToExcellArgs(false, false, 0, QtyProgress, false, "");
                            OnExportToExcell(e);
                            if (e.Cancel) { return false; }
                            QtyProgress++;
                        }

                        for (int j = 0; j < col; j++)
                        {
                            // When the culture's decimal separator is not a period, decimal values
                            // are turned into text and that separator replaced: 12,5 becomes
                            // "12.5". Other types keep their ToString text.
                            if (DecimalSeparator != ".")
                            {
                                if (dat.Columns[j].DataType == typeof(decimal))
                                    values[i, j] = GetString(dat.Rows[i][j].ToString().Replace(DecimalSeparator, "."));
                                else
                                    values[i, j] = GetString(dat.Rows[i][j]);
                            }
                            else
                                values[i, j] = GetString(dat.Rows[i][j]);

                        }
                    }

                    // Writes the array starting at row begin; the sheet's COM reference is
                    // released right after, since nothing later in this method uses it.
                    FillWorksheetData(oSheet, values, begin);
                    releaseObject(oSheet);
                }
            }

            // Links are added only after every sheet holds its data and name, since the link code
            // reads sheet names by position.
            if (AdddRelationHyperlins)
            {
                MakeHiperlinks(ds, oWB, ShowProgress, IDFieldNameForHyperlins);
            }


            // Reports the full total once writing and linking are done, before the save.
            if (ShowProgress && exportToExcellEvent != null)
            {
                ExportToExcellArgs e = new ExportToExcellArgs(false, false, 0, QtyProgressBar, false, "");
                OnExportToExcell(e);
                if (e.Cancel) { return false; }
            }

            // The save runs only when every sheet passed the row limit; a failure in SaveAs is
            // recorded by its message and the method returns false.
            try
            {
                if (OK)
                    oWB.SaveAs(filename, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            catch (Exception ex)
            {
                ErrorDescription = ex.Message;
                OK = false;
            }
            finally
            {

                // The workbook is closed without saving changes and Excel is quit on every path
                // that reaches this block, and each COM object is released so the Excel process
                // does not stay open.
                if (oWB != null)
                {
                    oWB.Close(false, filename, Missing.Value);
                    Marshal.ReleaseComObject(oWB);
                    oWB = null;
                }

                if (oXL != null)
                {
                    oXL.Quit();
                    Marshal.ReleaseComObject(oXL);
                    oXL = null;
                }
            }



            // Two collect-and-wait rounds let the runtime finalize COM wrappers still held, such
            // as the Range objects made for column formats and links, so they do not keep Excel
            // running.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (ShowProgress && exportToExcellEvent != null)
            {
                // Final event with the completion flag set; the file is already saved by now, yet
                // a cancel here still makes the method return false.
                ExportToExcellArgs e = new ExportToExcellArgs(false, false, 0, 0, true, "");
                OnExportToExcell(e);
                if (e.Cancel) { return false; }
            }

            return OK;
        }



        /// <summary>
        /// Links rows on the first sheet to rows with the same ID on each other sheet, in both
        /// directions. It expects the sheets in the same order as ds.Tables, whatever their names.
        /// </summary>
        private void MakeHiperlinks(DataSet ds, _Workbook wb, bool ShowProgress = true, string IDFieldNameForHyperlins = "")
        {
            Sheets worksheets = wb.Worksheets;
            string sheetName = ((Excel.Worksheet)worksheets[1]).Name;

            Excel.Worksheet Sheet1 = (Excel.Worksheet)worksheets[sheetName];
            DataTable Sheet1dt = ds.Tables[0];

            Excel.Range range = Sheet1.UsedRange;
            Excel.Range rows = range.Rows;

            // Both ID column letters come from each table's column position, which equals the
            // sheet column because every table is written from column A onward.
            string MainExcelColumnName = GetExcelColumnName(Sheet1dt, IDFieldNameForHyperlins);


            // Table 0 is linked against every other table in turn: first-sheet rows to the
            // matching rows on sheet i + 1, then those rows back.
            for (int i = 1; i < ds.Tables.Count; i++)
            {
                DataTable SheetNextdt = ds.Tables[i];
                // The table at index i is exported to the sheet at position i + 1.
                int Sheetindex = i + 1;
                string SheetNextColumnName = GetExcelColumnName(SheetNextdt, IDFieldNameForHyperlins);


                LinkFromSheet1(Sheet1dt, SheetNextdt, wb, Sheetindex, ShowProgress, IDFieldNameForHyperlins, MainExcelColumnName, SheetNextColumnName);
                LinkToSheet1(Sheet1dt, SheetNextdt, wb, Sheetindex, ShowProgress, IDFieldNameForHyperlins, MainExcelColumnName, SheetNextColumnName);
            }
        }

        /// <summary>
        /// For each row of the first table, finds the first row of the other table whose ID text
        /// matches after trimming and puts a hyperlink on the first sheet's ID cell pointing to
        /// that row's ID cell. Rows add 2, one for the zero-based index and one for the header, so
        /// table row 0 is worksheet row 2. Rows with no match get no link.
        /// </summary>
        private void LinkFromSheet1(DataTable Sheet1dt, DataTable SheetNextdt, _Workbook wb, int Sheetindex, bool ShowProgress = true, string IDFieldNameForHyperlins = "", string MainExcelColumnName = "", string SheetNextColumnName = "")
        {

            // This direction is skipped when the first table lacks the ID column.
            if (!MyVELVETRO_Tools.IsColumnExists(Sheet1dt, IDFieldNameForHyperlins))
                return;

            Sheets worksheets = wb.Worksheets;
            string sheetName = ((Excel.Worksheet)worksheets[1]).Name;

            Excel.Worksheet Sheet1 = (Excel.Worksheet)worksheets[sheetName];
            // The other sheet's name is read by position, so the link target follows whatever name
            // the export gave it.
            string SheetNextName = ((Excel.Worksheet)worksheets[Sheetindex]).Name;


            for (int i = 0; i < Sheet1dt.Rows.Count; i++)
            {
                // Each scanned row advances the shared QtyProgress; a cancel ends only this pass,
                // and MakeHiperlinks goes on to the next one.
                if (ShowProgress && exportToExcellEvent != null)
                {
                    ExportToExcellArgs e = new ExportToExcellArgs(false, false, 0, QtyProgress, false, "");
                    OnExportToExcell(e);
                    if (e.Cancel) { return; }
                    QtyProgress++;
                }

                // A linear search per row: 1 000 rows against 1 000 rows can take up to a million
                // comparisons.
                int indx = FindInDataTable(SheetNextdt, IDFieldNameForHyperlins, Sheet1dt.Rows[i][IDFieldNameForHyperlins].ToString());
                if (indx != -1)
                {
                    int rowInexc = i + 2;

                    Range cell = Sheet1.get_Range(MainExcelColumnName + rowInexc, MainExcelColumnName + rowInexc);
                    indx = indx + 2;
                    // The link goes to the ID cell of the matching row on the other sheet, for
                    // example 'Sheet2'!A5; the quotes let a name hold spaces or apostrophes.
                    Sheet1.Hyperlinks.Add(cell, "", "'" + SheetNextName.Replace("'", "''") + "'!" + SheetNextColumnName + indx, Missing.Value, Missing.Value);
                }
            }
        }

        /// <summary>
        /// Makes the reverse links, from each row on the other sheet back to the matching row on
        /// the first sheet. Any error stops the rest of this pass, and nothing is reported.
        /// </summary>
        private void LinkToSheet1(DataTable Sheet1dt, DataTable SheetNextdt, _Workbook wb, int Sheetindex, bool ShowProgress = true, string IDFieldNameForHyperlins = "", string MainExcelColumnName = "", string SheetNextColumnName = "")
        {
            try
            {
                Sheets worksheets = wb.Worksheets;

                int index = Sheetindex;
                // Sheetindex is the 1-based position of the other sheet, i + 1 for table i.
                string sheetName = ((Excel.Worksheet)worksheets[index]).Name;

                Excel.Worksheet SheetNext = (Excel.Worksheet)worksheets[sheetName];
                string Sheet1Name = ((Excel.Worksheet)worksheets[1]).Name;

                for (int i = 0; i < SheetNextdt.Rows.Count; i++)
                {
                    if (ShowProgress && exportToExcellEvent != null)
                    {
                        ExportToExcellArgs e = new ExportToExcellArgs(false, false, 0, QtyProgress, false, "");
                        OnExportToExcell(e);
                        if (e.Cancel) { return; }
                        QtyProgress++;
                    }

                    // Matches the other table's ID against the first table; the link lands on the
                    // first sheet's ID column at the found row plus 2.
                    int indx = FindInDataTable(Sheet1dt, IDFieldNameForHyperlins, SheetNextdt.Rows[i][IDFieldNameForHyperlins].ToString());
                    if (indx != -1)
                    {
                        int rowInexc = i + 2;

                        Range cell = SheetNext.get_Range(SheetNextColumnName + rowInexc, SheetNextColumnName + rowInexc);
                        indx = indx + 2;
                        // Same quoted sheet reference as the forward link, here pointing into the
                        // first sheet.
                        SheetNext.Hyperlinks.Add(cell, "", "'" + Sheet1Name.Replace("'", "''") + "'!" + MainExcelColumnName + indx, Missing.Value, Missing.Value);
                    }
                }
            }
            catch { }
        }


        /// <summary>
        /// Turns the ID column's zero-based position into a letter by adding it to 65, the code of
        /// 'A': position 0 gives "A", 2 gives "C". An empty name or one not found gives "A"; the
        /// comparison is exact and case-sensitive.
        /// </summary>
        private String GetExcelColumnName(DataTable Sheet1dt, string IDFieldNameForHyperlins = "")
        { 
            string value = ("A");
            if (IDFieldNameForHyperlins != "")
            {
                for (int i = 0; i < Sheet1dt.Columns.Count; i++)
                {
                    if (IDFieldNameForHyperlins == Sheet1dt.Columns[i].ColumnName)
                    {
                        int letterCode = (65) + i;
                        char ch = System.Convert.ToChar(letterCode);
                        return ch.ToString();
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Returns the zero-based index of the first row that is not deleted and whose field text
        /// equals FindWhat after both are trimmed, or -1. A null table gives -1, and any exception,
        /// such as a missing column, ends the search with -1 instead of skipping that row.
        /// </summary>
        private int FindInDataTable(DataTable pDataTable, String FieldForFind, String FindWhat)
        {
            if (pDataTable == null)
                return -1;

            for (int i = 0; i < pDataTable.Rows.Count; i++)
            {
                try
                {
                    if (pDataTable.Rows[i].RowState != DataRowState.Deleted)
                        if (pDataTable.Rows[i][FieldForFind].ToString().Trim() == FindWhat.Trim())
                            return i;
                }
                catch { return -1;}
            }
            return -1;
        }
        /// <summary>
        /// Same search, with the column given by zero-based position.
        /// </summary>
        private int FindInDataTable(DataTable pDataTable, int FieldForFind, String FindWhat)
        {
            if (pDataTable == null)
                return -1;

            for (int i = 0; i < pDataTable.Rows.Count; i++)
            {
                try
                {
                    if (pDataTable.Rows[i].RowState != DataRowState.Deleted)
                        if (pDataTable.Rows[i][FieldForFind].ToString().Trim() == FindWhat.Trim())
                            return i;
                }
                catch { return -1; }
            }
            return -1;
        }

        /// <summary>
        /// Single-table export to the workbook's first sheet, with the same header, format, string
        /// conversion and block-writing steps as the DataSet version but no hyperlinks.
        /// pColumnNamesForImport is one comma list, and the sheet is renamed only when
        /// ExcelSheetName is not empty. Progress here counts rows by loop index instead of
        /// QtyProgress.
        /// </summary>
        public bool SaveToExcelFile(DataTable dt, string filename, string pColumnNamesForImport = "", bool ExportColumnNames = true, bool ShowProgress = true, string ExcelSheetName = "", OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface = null)
        {
            string DateTimeFormat = MyVELVETRO_Tools.GetSetting("CurrentExportImport", "Datetime format for export to excell", "dd/mm/yyyy hh:mm:ss", MyORIS_Interface, true);

            NumberFormatInfo currentNumberFormat = System.Globalization.CultureInfo.CurrentUICulture.NumberFormat;
            String DecimalSeparator = currentNumberFormat.NumberDecimalSeparator;
            // Unlike the DataSet version, a null dt is not checked and an empty table does not
            // return early.
            int rowCount = dt.Rows.Count;


            Type officeType = Type.GetTypeFromProgID("Excel.Application");

            if (officeType == null)
            {
                ErrorDescription = "<T>Excel does not installed on this computer!</T>";
                return false;
            }

            if (ShowProgress && exportToExcellEvent != null)
            {
                ExportToExcellArgs e = new ExportToExcellArgs(false, true, rowCount, 0, false, "Export to excell");
                OnExportToExcell(e);
                if (e.Cancel) { return false; }
            }

            bool OK = true;
            //Exporting to Excel 
            Excel.Application oXL = (Excel.Application)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            Excel._Workbook oWB = oXL.Workbooks.Add(1);

            Excel.Worksheet oSheet;

            // The data goes to the workbook's first sheet, which keeps Excel's default name when
            // no name is given.
            oSheet = (Excel.Worksheet)oWB.Worksheets[1];

            if (ExcelSheetName != "")
                oSheet.Name = ExcelSheetName;


            int begin = 1;
            int end = rowCount;

            // Same limit as the DataSet version: when it is hit nothing is written and the save is
            // skipped.
            if (end + 1 > 1048576)
            {
                ErrorDescription = "<T>Excel has a limit of 1 048 576 rows per worksheet.</T>";
                OK = false;
            }
            else
            {
                if (ExportColumnNames)
                {
                    for (int k = 0; k < dt.Columns.Count; k++)
                    {
                        oSheet.Cells[1, k + 1] = dt.Columns[k].ColumnName;
                        if (pColumnNamesForImport != "" && IsFieldForImport(dt.Columns[k].ColumnName, pColumnNamesForImport))
                        {
                            oSheet.Cells[1, k + 1].Font.Bold = true;
                        }

                    }
                    begin = 2;
                    end = rowCount + 1;
                }


                for (int n = 0; n < dt.Columns.Count; n++)
                {
                    if (dt.Columns[n].DataType == typeof(System.String))
                    {
                        //set cell format for explicity regional settings - as string
                        Excel.Range range = oXL.get_Range(oSheet.Cells[begin, n + 1], oSheet.Cells[end, n + 1]);
                        range.NumberFormat = "@";

                    }
                    else if (dt.Columns[n].DataType == typeof(System.DateTime))
                    {
                        //set cell format for explicity regional settings - as datetime
                        try
                        {
                            Excel.Range range = oXL.get_Range(oSheet.Cells[begin, n + 1], oSheet.Cells[end, n + 1]);
                            range.NumberFormat = DateTimeFormat;
                        }
                        catch { }
                    }
                    else if (dt.Columns[n].DataType == typeof(Byte[]))
                    {
                        //set cell format for explicity regional settings - as string
                        Excel.Range range = oXL.get_Range(oSheet.Cells[begin, n + 1], oSheet.Cells[end, n + 1]);
                        range.NumberFormat = "@";
                    }
                }

                int r = dt.Rows.Count;
                int col = dt.Columns.Count;
                object[,] values = new object[dt.Rows.Count, dt.Columns.Count];

                for (int i = 0; i < r; i++)
                {

                    if (ShowProgress && exportToExcellEvent != null)
                    {
                        // Reports i + 1 rows done before row i is converted; a cancel returns
                        // false at once.
                        ExportToExcellArgs e = new ExportToExcellArgs(false, false, 0, i + 1, false, "");
                        OnExportToExcell(e);
                        if (e.Cancel) { return false; }
                    }

                    for (int j = 0; j < col; j++)
                    {
                        // Here the comma itself is replaced in decimal text whenever the culture's
                        // separator is not a period.
                        if (DecimalSeparator != ".")
                        {
                            if (dt.Columns[j].DataType == typeof(decimal))
                                values[i, j] = GetString(dt.Rows[i][j].ToString().Replace(",", "."));
                            else
                                values[i, j] = GetString(dt.Rows[i][j]);
                        }
                        else
                            values[i, j] = GetString(dt.Rows[i][j]);
                    }
                }

                // Reports the full row count once conversion is done, before the sheet is written.
                if (ShowProgress && exportToExcellEvent != null)
                {
                    ExportToExcellArgs e = new ExportToExcellArgs(false, false, 0, rowCount, false, "");
                    OnExportToExcell(e);
                    if (e.Cancel) { return false; }
                }

                FillWorksheetData(oSheet, values, begin);

            }

            try
            {
                if (OK)
                    oWB.SaveAs(filename, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            catch (Exception ex)
            {
                // Records the full exception text, stack trace included, where the DataSet version
                // keeps only the message.
                ErrorDescription = ex.ToString();
                OK = false;
            }
            finally
            {


                // The sheet is released before its workbook is closed.
                if (oSheet != null)
                {
                    Marshal.ReleaseComObject(oSheet);
                    oSheet = null;
                }

                if (oWB != null)
                {
                    oWB.Close(false, filename, Missing.Value);
                    Marshal.ReleaseComObject(oWB);
                    oWB = null;
                }

                if (oXL != null)
                {
                    oXL.Quit();
                    Marshal.ReleaseComObject(oXL);
                    oXL = null;
                }

            }



            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (ShowProgress && exportToExcellEvent != null)
            {
                ExportToExcellArgs e = new ExportToExcellArgs(false, false, 0, 0, true, "");
                OnExportToExcell(e);
                if (e.Cancel) { return false; }
            }

            return OK;
        }



        /// <summary>
        /// Writes the array from column A, rows from firstRow on, in blocks. It starts with one
        /// block for the whole array; if a write throws, the array is split into one more part and
        /// all blocks are written again from the top, so earlier blocks are rewritten with the same
        /// values.
        /// </summary>
        private void FillWorksheetData(Excel.Worksheet ws, object[,] data, long firstRow)
        {
            int noOfColumns = data.GetLength(1);
            List<object[,]> exportDataList = new List<object[,]>();
            // Part count for the first split; raised by one after each failed write.
            int splitCount = 1;
            // Data rows start at the caller's first data row: row 2 under a header row, row 1
            // when no column names were written.
            long startCellY = firstRow;
            // The last row of the first block is its height plus firstRow less one. With 10 rows
            // in one block under a header row this is 11.
            long endCellY = data.GetLength(0) + firstRow - 1;
            SplitExportData(data, splitCount, exportDataList);
            for (int i = 0; i < exportDataList.Count; i++)
            {
                Excel.Range startCell = (Excel.Range)ws.Cells[startCellY, 1];
                Excel.Range endCell = (Excel.Range)ws.Cells[endCellY, noOfColumns];
                Excel.Range writeRange = ws.get_Range(startCell, endCell);
                try
                {
                    writeRange.Value2 = exportDataList[i];
                    ReleaseComObjects(endCell, startCell, writeRange);
                    // Moves the target rows past the block just written: blocks of 3 from row 2
                    // cover rows 2 to 4, then 5 to 7.
                    if (i + 1 < exportDataList.Count)
                    {
                        startCellY = endCellY + 1;
                        endCellY += exportDataList[i + 1].GetLength(0);
                    }
                }
                catch
                {
                    ReleaseComObjects(endCell, startCell, writeRange);
                    // Each failure raises the part count by one and restarts at the first block; i
                    // = -1 becomes 0 after the loop increment.
                    SplitExportData(data, ++splitCount, exportDataList);
                    i = -1;
                    startCellY = firstRow;
                    endCellY = exportDataList[0].GetLength(0) + firstRow - 1;
                }
            }
        }


        /// <summary>
        /// Releases the three range wrappers made for one block write.
        /// </summary>
        private void ReleaseComObjects(Excel.Range endCell, Excel.Range startCell, Excel.Range writeRange)
        {
            Marshal.ReleaseComObject(endCell);
            Marshal.ReleaseComObject(startCell);
            Marshal.ReleaseComObject(writeRange);
            endCell = null;
            startCell = null;
            writeRange = null;
        }


        /// <summary>
        /// Fills exportDataList with consecutive row blocks of data after clearing it. Each block
        /// has row / splitCount rows and the remainder forms one smaller extra block: 10 rows with
        /// splitCount 3 give blocks of 3, 3, 3 and 1. When the block size comes to 1, every row is
        /// its own block, so 3 rows with splitCount 2 give three blocks of 1.
        /// </summary>
        private void SplitExportData(object[,] data, int splitCount, List<object[,]> exportDataList)
        {
            int row = data.GetLength(0);
            int colum = data.GetLength(1);
            exportDataList.Clear();
            int normalSplitRows = row / splitCount;
            int indexStep = normalSplitRows;
            // Effective block count: splitCount when it divides row evenly, otherwise one more for
            // the remainder, or row blocks when each holds a single row.
            splitCount = row % splitCount == 0 ? splitCount : normalSplitRows == 1 ? row : (splitCount + 1);
            int counter = 0;
            while (counter < splitCount)
            {
                object[,] exportData = new object[normalSplitRows, colum];
                for (int j = 0; j < normalSplitRows; j++)
                {
                    for (int n = 0; n < colum; n++)
                    {
                        // indexStep keeps the full block size, so block k starts at k times it
                        // even when the last block is shorter: with 10 rows in blocks of 3, the
                        // last block starts at row 9.
                        exportData[j, n] = data[indexStep * counter + j, n];
                    }
                }
                exportDataList.Add(exportData);
                // Shrinks the size for the final block to the rows that remain: after three blocks
                // of 3 from 10 rows, 1 is left.
                if ((row - (normalSplitRows * (++counter))) < normalSplitRows)
                {
                    normalSplitRows = row - normalSplitRows * counter;
                }
            }
        }

        /// <summary>
        /// Releases one COM wrapper; a release error is kept in ErrorDescription instead of being
        /// thrown, and a garbage collection runs either way. Used for each sheet right after it is
        /// filled.
        /// </summary>
        private void releaseObject(object obj)
        {
            try
            {
                Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                obj = null;
                ErrorDescription = ex.ToString();
            }
            finally
            {
                GC.Collect();
            }
        }


        /// <summary>
        /// True when FieldName equals one entry of the comma list exactly; case and spaces count,
        /// so "Name, Code" does not match "Code". Null gives false, and an empty list matches only
        /// an empty field name.
        /// </summary>
        private bool IsFieldForImport(string FieldName, string pColumnNamesForImport="")
        {
            if (pColumnNamesForImport == null)
                return false;

            string[] str = pColumnNamesForImport.Split(',');
            for (int i = 0; i < str.Length; i++)
            {
                if (FieldName == str[i])
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Turns a cell value into its ToString text; null becomes an empty string, and
        /// DBNull.Value also gives an empty string through its own ToString.
        /// </summary>
        private string GetString(object o)
        {
            if (o == null) { return ""; }
            return o.ToString();
        }
    }




}
