/*
 * Exports a DataSet or a single DataTable to an Excel file, an XML file, a CSV or plain-text file,
 * or the clipboard. Both public methods follow the same path: refuse a locked target file,
 * translate the column names of every table, ask before replacing an existing file, then write.
 * Progress goes to the DORVOTRO_Interface passed in; it is kept in a field so the Excel exporter's
 * progress event can reach it. Each method returns false when the file is locked, the user
 * declines to replace it, the Excel export fails or there is nothing to copy, and some of these
 * paths also set ErrorDescription.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using OA_InterfaceOptions;

namespace VELVETRO
{
    public class ExportData
    {
        /// <summary>
        /// Assigned by each export call before the switch. MyExcelExport_ExportToExcellEvent reads
        /// it, so it must be set before SaveToExcelFile raises any progress events.
        /// </summary>
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        public string ErrorDescription = "";

        /// <summary>
        /// Writes every table of the DataSet in order to one target. Progress here is shown for
        /// XML, CSV, TXT and clipboard whether or not ShowProgress is set; ShowProgress only
        /// controls the Excel exporter's progress. An export type not handled by the switch writes
        /// nothing and still returns true.
        /// </summary>
        public bool ExportDataSet(DORVOTRO_Interface pDORVOTRO_Interface, DataSet DataSetForExport, ExportTypeENUM exportType, string FilePathAndName, string[] ColumnNamesForImport, bool ExportColumnNames = true, bool OverwriteExistingFile = false, bool ShowProgress = true, bool AdddRelationHyperlins = false, string IDFieldNameForHyperlins = "", string ExcelSheetNames = "",string DLL_NameForTranslate="")
        {
            //delete existing file
            if (OverwriteExistingFile)
                if (File.Exists(FilePathAndName) && !MyGalmeBex.IsFileLocked(FilePathAndName))
                    File.Delete(FilePathAndName);
            //check whetehr file is open or locked
            if (MyGalmeBex.IsFileLocked(FilePathAndName))
            {
                // The hint about closing Excel is added only for an Excel export; for other types
                // that line of the message stays blank.
                MessageBox.Show(MyVELVETRO_Tools.TranslateString("File is lockecd!", pDORVOTRO_Interface, "VELVETRO") + "\n" + (exportType == ExportTypeENUM.ExportTypeToExcell ? MyVELVETRO_Tools.TranslateString("Close Excel and try again!", pDORVOTRO_Interface, "VELVETRO") : "") + "\n\n" + FilePathAndName, MyVELVETRO_Tools.TranslateString("Attention!", pDORVOTRO_Interface, "VELVETRO"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }


            // Column translation runs for every export type, including the clipboard, before any
            // output is built.
            for (int i = 0; i <= DataSetForExport.Tables.Count - 1; i++)
            {
                this.MyVELVETRO_Tools.TranslateDatatableColumns(DataSetForExport.Tables[i], pDORVOTRO_Interface,DLL_NameForTranslate);
            }
            int rowCount = 0;
            int thisRow = 0;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            switch (exportType)
            {
                case ExportTypeENUM.ExportTypeToExcell:
                    {
                        //check file existance
                        if (File.Exists(FilePathAndName))
                        {
                            // Button2 makes No the default, so pressing Enter keeps the existing
                            // file and ends the export.
                            if (MessageBox.Show(FileExistingMessage(FilePathAndName, pDORVOTRO_Interface), "Dorvotro Accounting", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)

                            { return false; }
                        }
                        try
                        {
                            // File.Delete does not throw for a missing file, so this runs whether
                            // or not the file existed; it fails only if the file cannot be
                            // removed, and that message is kept in ErrorDescription.
                            File.Delete(FilePathAndName);
                        }
                        catch (Exception ex)
                        {
                            ErrorDescription = ex.Message;
                            return false;
                        }

                        //break cponcatenated string
                        string[] rGNCN = new string[ColumnNamesForImport.Length];
                        // Each entry of ColumnNamesForImport is a comma-separated list that is
                        // translated on its own; rGNCN stays index-aligned with the input array
                        // when it is passed to SaveToExcelFile.
                        for (int i = 0; i < ColumnNamesForImport.Length; i++)
                        {
                            rGNCN[i] = this.MyVELVETRO_Tools.TranslateCommaSeparatedString(ColumnNamesForImport[i],MyDORVOTRO_Interface,DLL_NameForTranslate);
                        }
                        // export to excel

                        ExcelExport MyExcelExport = new ExcelExport();
                        // Subscribing only when ShowProgress is set means no progress calls reach
                        // the interface during an Excel export otherwise.
                        if (ShowProgress)
                            MyExcelExport.ExportToExcellEvent += MyExcelExport_ExportToExcellEvent;
                        if (MyExcelExport.SaveToExcelFile(DataSetForExport, FilePathAndName, rGNCN, ExportColumnNames, ShowProgress, AdddRelationHyperlins, IDFieldNameForHyperlins, ExcelSheetNames,MyDORVOTRO_Interface))
                        {

                        }
                        else
                        {
                            MessageBox.Show(this.MyVELVETRO_Tools.TranslateString(MyExcelExport.ErrorDescription, pDORVOTRO_Interface, "VELVETRO"), MyVELVETRO_Tools.TranslateString("Attention!", pDORVOTRO_Interface, "VELVETRO"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // The stored error text is the translated form of the exporter's
                            // message.
                            ErrorDescription = MyVELVETRO_Tools.TranslateString(MyExcelExport.ErrorDescription, pDORVOTRO_Interface, "VELVETRO");
                            return false;

                        }




                    }


                    break;
                case ExportTypeENUM.ExportTypeToXML:
                    if (File.Exists(FilePathAndName))
                    {
                        if (MessageBox.Show(FileExistingMessage(FilePathAndName, pDORVOTRO_Interface), "Dorvotro Accounting", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No) { return false; }
                    }
                    // XML output is a single step, so the bar is started with a maximum of 1 and
                    // finished right after the write.
                    MyDORVOTRO_Interface.ProgressStart(1, "");
                    
                    // WriteSchema puts the schema in the file, so column types and table structure
                    // come back when the file is read with ReadXml.
                    DataSetForExport.WriteXml(FilePathAndName, XmlWriteMode.WriteSchema);

                    MyDORVOTRO_Interface.ProgressFinish();
                    break;

                case ExportTypeENUM.ExportTypeToCSV:
                case ExportTypeENUM.ExportTypeToTxt:
                    if (File.Exists(FilePathAndName))
                    {
                        // No default button is given here, so the first button, Yes, is the
                        // default.
                        if (MessageBox.Show(FileExistingMessage(FilePathAndName, pDORVOTRO_Interface), "Dorvotro Accounting", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.No) { return false; }
                    }

                    System.Text.StringBuilder newCSVString = new System.Text.StringBuilder();

                    // The row counts of all tables are summed so one progress bar spans the whole
                    // DataSet; for tables of 3 and 5 rows the maximum is 8 and thisRow runs from 1
                    // to 8.
                    rowCount = 0;
                    for (int i = 0; i <= DataSetForExport.Tables.Count - 1; i++)
                    {
                        rowCount += DataSetForExport.Tables[i].Rows.Count;
                    }

                    MyDORVOTRO_Interface.ProgressStart(rowCount, "");
                    thisRow = 0;
                    for (int i = 0; i <= DataSetForExport.Tables.Count - 1; i++)
                    {
                        DataTable myDataTable = DataSetForExport.Tables[i];
                        if (ExportColumnNames)
                        {
                            //add visible columns names to new line
                            foreach (DataColumn dc in myDataTable.Columns)
                            {
                                // Each header cell carries the column's CLR type name, for example
                                // a Decimal column Amount gives Amount[*Decimal*], and the types
                                // can be read back from the header.
                                newCSVString.Append(dc.ColumnName + "[*" + dc.DataType.Name + "*],");

                            }
                            // Replaces only the last character, turning the trailing comma of the
                            // header into a line break.
                            newCSVString.Replace(",", System.Environment.NewLine, newCSVString.Length - 1, 1);
                        }
                        if (exportType == ExportTypeENUM.ExportTypeToCSV)
                        {
                            foreach (DataRow dr in myDataTable.Rows)
                            {
                                thisRow += 1;
                                MyDORVOTRO_Interface.Progress(thisRow);
                                foreach (object itemArray in dr.ItemArray)
                                {
                                    // Every value is wrapped in double quotes and followed by a
                                    // comma; a row (1, "x") gives "1","x", once the last comma is
                                    // swapped for a newline. DBNull becomes an empty string.
                                    newCSVString.Append("\"" + itemArray.ToString() + "\",");
                                }
                                // The start index and count limit the replace to the final
                                // character, so commas inside values are untouched.
                                newCSVString.Replace(",", System.Environment.NewLine, newCSVString.Length - 1, 1);

                            }
                        }
                        else
                        {
                            foreach (DataRow dr in myDataTable.Rows)
                            {
                                thisRow += 1;
                                MyDORVOTRO_Interface.Progress(thisRow);
                                foreach (object itemArray in dr.ItemArray)
                                {
                                    // Text mode appends the values with no separator, so a row (1,
                                    // "x") becomes 1x.
                                    newCSVString.Append(itemArray.ToString());
                                }
                                newCSVString.Append(Environment.NewLine);

                            }
                        }



                    }
                    // Sets the bar to its maximum after the last table, before the file is
                    // written.
                    MyDORVOTRO_Interface.Progress(rowCount);
                    // The whole output is built in memory and written in one call, which replaces
                    // any existing file and uses UTF-8 without a byte order mark.
                    File.WriteAllText(FilePathAndName, newCSVString.ToString());


                    MyDORVOTRO_Interface.ProgressFinish();
                    break;

                case ExportTypeENUM.ExportTypeToClipboard:
                    string myString = "";

                    rowCount = 0;
                    for (int i = 0; i <= DataSetForExport.Tables.Count - 1; i++)
                    {
                        rowCount += DataSetForExport.Tables[i].Rows.Count; ;
                    }

                    MyDORVOTRO_Interface.ProgressStart(rowCount, "");
                    thisRow = 0;
                    for (int i = 0; i <= DataSetForExport.Tables.Count - 1; i++)
                    {
                        DataTable myDataTable = DataSetForExport.Tables[i];

                        for (int r = 0; r <= myDataTable.Rows.Count - 1; r++)
                        {
                            thisRow += 1;
                            MyDORVOTRO_Interface.Progress(thisRow);
                            for (int c = 0; c <= myDataTable.Columns.Count - 1; c++)
                            {
                                // A tab follows every value, the last one included, and each row
                                // ends with CR LF; a 2×2 table a,b / c,d gives
                                // "a\tb\t\r\nc\td\t\r\n".
                                myString = myString + MyGalmeBex.GetStringValue(myDataTable.Rows[r][c].ToString()) + "\t";

                            }
                            myString += "\r\n";
                        }


                    }

                    // Clipboard.SetText throws on an empty string, so an export with no rows
                    // returns false before it. It also needs an STA thread.
                    if (myString.Length == 0)
                    {
                        // The progress bar is closed before the early return so it does not stay
                        // open.
                        MyDORVOTRO_Interface.ProgressFinish();
                        return false;
                    }
                    Clipboard.SetText(myString);

                    MyDORVOTRO_Interface.ProgressFinish();

                    break;




                // Unhandled types fall through to return true without output.
                default:
                    break;
            }
            return true;

        }

        /// <summary>
        /// Single-table form of ExportDataSet. ColumnNamesForImport is one comma-separated string
        /// rather than an array, and the interface progress calls in the XML, CSV, TXT and
        /// clipboard paths happen only when ShowProgress is set.
        /// </summary>
        public bool ExportDataTable(DORVOTRO_Interface pDORVOTRO_Interface, DataTable DataTableForExport, ExportTypeENUM exportType, string FilePathAndName, string ColumnNamesForImport = "", bool ExportColumnNames = true, bool OverwriteExistingFile = false, bool ShowProgress = true, string ExcelSheetName = "",string DLL_NameForTranslate="")
        {


            //delete existing file
            if (OverwriteExistingFile)
                if (File.Exists(FilePathAndName) && !MyGalmeBex.IsFileLocked(FilePathAndName))
                    File.Delete(FilePathAndName);
            //check whetehr file is open or locked
            if (MyGalmeBex.IsFileLocked(FilePathAndName))
            {
                MessageBox.Show(MyVELVETRO_Tools.TranslateString("File is lockecd!", pDORVOTRO_Interface, "VELVETRO") + "\n" + (exportType == ExportTypeENUM.ExportTypeToExcell ? MyVELVETRO_Tools.TranslateString("Close Excel and try again!", pDORVOTRO_Interface, "VELVETRO") : "") + "\n\n" + FilePathAndName, MyVELVETRO_Tools.TranslateString("Attention!", pDORVOTRO_Interface, "VELVETRO"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //translate datatable columns
            MyVELVETRO_Tools.TranslateDatatableColumns(DataTableForExport, pDORVOTRO_Interface,DLL_NameForTranslate);


            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            switch (exportType)
            {
                case ExportTypeENUM.ExportTypeToExcell:
                    {
                        //check file existance
                        if (File.Exists(FilePathAndName))
                        {
                            if (MessageBox.Show(FileExistingMessage(FilePathAndName, pDORVOTRO_Interface), "Dorvotro Accounting", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)

                            { return false; }
                        }


                        try
                        {
                            File.Delete(FilePathAndName);
                        }
                        catch (Exception ex)
                        {
                            ErrorDescription = ex.Message;
                            return false;
                        }

                        // break cponcatenated string
                        string rGNCN = MyVELVETRO_Tools.TranslateCommaSeparatedString(ColumnNamesForImport, MyDORVOTRO_Interface,DLL_NameForTranslate);

                        // export to excel

                        ExcelExport MyExcelExport = new ExcelExport();
                        if (ShowProgress)
                            MyExcelExport.ExportToExcellEvent += MyExcelExport_ExportToExcellEvent;
                        if (MyExcelExport.SaveToExcelFile(DataTableForExport, FilePathAndName, rGNCN, ExportColumnNames, ShowProgress, ExcelSheetName, MyDORVOTRO_Interface))
                        {

                        }
                        else
                        {
                            MessageBox.Show(MyVELVETRO_Tools.TranslateString(MyExcelExport.ErrorDescription, pDORVOTRO_Interface, "VELVETRO"), MyVELVETRO_Tools.TranslateString("Attention!", pDORVOTRO_Interface, "VELVETRO"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Here the exporter's message is stored as it is, without translation.
                            ErrorDescription = MyExcelExport.ErrorDescription;
                            return false;

                        }




                    }


                    break;
                case ExportTypeENUM.ExportTypeToXML:

                    //check file existance
                    if (File.Exists(FilePathAndName))
                    {
                        if (MessageBox.Show(FileExistingMessage(FilePathAndName, pDORVOTRO_Interface), "Dorvotro Accounting", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)

                        { return false; }
                    }

                    if (ShowProgress) { MyDORVOTRO_Interface.ProgressStart(1, "Export to xml"); }
                    // A DataTable that already belongs to a DataSet cannot be added to another
                    // one, so a copy is put into a new DataSet to let WriteXml write the table
                    // with its schema.
                    DataTable newDt = DataTableForExport.Copy();
                    DataSet newDS = new DataSet();
                    newDS.Tables.Add(newDt);

                    try
                    {
                        newDS.WriteXml(FilePathAndName, XmlWriteMode.WriteSchema);
                    }
                    catch (Exception ex)
                    {

                        // Any exception from the write is shown in a message box, and the method
                        // goes on to finish the progress bar.
                        MessageBox.Show(ex.Message.ToString());
                    }




                    if (ShowProgress) { MyDORVOTRO_Interface.ProgressFinish(); }


                    break;

                case ExportTypeENUM.ExportTypeToCSV:
                case ExportTypeENUM.ExportTypeToTxt:

                    if (File.Exists(FilePathAndName))
                    {
                        if (MessageBox.Show(FileExistingMessage(FilePathAndName, pDORVOTRO_Interface), "Dorvotro Accounting", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)

                        { return false; }
                    }

                    System.Text.StringBuilder newCSVString = new System.Text.StringBuilder();

                    if (ExportColumnNames)
                    {
                        //add visible columns names to new line
                        foreach (DataColumn dc in DataTableForExport.Columns)
                        {
                            // Same header format as ExportDataSet: each column name is followed by
                            // [*TypeName*] and a comma, and the last comma becomes a line break.
                            newCSVString.Append(dc.ColumnName + @"[*" + dc.DataType.Name + "*],");

                        }
                        newCSVString.Replace(",", Environment.NewLine, newCSVString.Length - 1, 1);
                    }
                    if (ShowProgress) { MyDORVOTRO_Interface.ProgressStart(DataTableForExport.Rows.Count, "Export to CSV,TXT"); }
                    int thisRow = 0;
                    if (exportType == ExportTypeENUM.ExportTypeToCSV)
                    {
                        foreach (DataRow dr in DataTableForExport.Rows)
                        {
                            thisRow += 1;
                            if (ShowProgress) { MyDORVOTRO_Interface.Progress(thisRow); }
                            foreach (object itemArray in dr.ItemArray)
                            {
                                // A byte array is written character by character, each byte
                                // becoming the char with the same code from 0 to 255; bytes 65, 66
                                // give "AB" inside the quotes.
                                if (itemArray.GetType() == typeof(System.Byte[]))
                                {
                                    newCSVString.Append("\"");
                                    Byte[] aByte = (Byte[])(itemArray);
                                    for (int i = 0; i < aByte.Length; i++)
                                    {
                                       newCSVString.Append(Convert.ToChar(aByte[i]));
                                    }

                                    newCSVString.Append(@"""" + ",");

                                }
                                else
                                {
                                    newCSVString.Append("\"" + itemArray.ToString() + "\",");
                                }
                            }
                            newCSVString.Replace(",", Environment.NewLine, newCSVString.Length - 1, 1);


                        }

                    }
                    else
                    {
                        foreach (DataRow dr in DataTableForExport.Rows)
                        {
                            thisRow += 1;
                            if (ShowProgress) { MyDORVOTRO_Interface.Progress(thisRow); }
                            foreach (object itemArray in dr.ItemArray)
                            {
                                // Byte arrays get the same byte-to-char conversion in text mode,
                                // without quotes or separators.
                                if (itemArray.GetType() == typeof(System.Byte[]))
                                {
                                    Byte[] aByte = (Byte[])(itemArray);
                                    for (int i = 0; i < aByte.Length; i++)
                                    {
                                       newCSVString.Append(Convert.ToChar(aByte[i]));
                                    }

                                }
                                else
                                {
                                    newCSVString.Append(itemArray.ToString());
                                }
                            }
                            newCSVString.Append(Environment.NewLine);


                        }

                    }

                    // As in ExportDataSet, the text is written in one call that replaces any
                    // existing file.
                    File.WriteAllText(FilePathAndName, newCSVString.ToString());

                    if (ShowProgress) { MyDORVOTRO_Interface.ProgressFinish(); }

                    break;

                case ExportTypeENUM.ExportTypeToClipboard:

                    string myString = "";

                    if (ShowProgress) { MyDORVOTRO_Interface.ProgressStart(DataTableForExport.Rows.Count, "Export to Clipboard"); }
                    for (int r = 0; r <= DataTableForExport.Rows.Count - 1; r++)
                    {
                        // The zero-based row index is reported, so the last value sent is
                        // Rows.Count − 1.
                        if (ShowProgress) { MyDORVOTRO_Interface.Progress(r); }
                        for (int c = 0; c <= DataTableForExport.Columns.Count - 1; c++)
                        {
                            myString = myString + MyGalmeBex.GetStringValue(DataTableForExport.Rows[r][c].ToString()) + "\t";

                        }
                        myString += "\r\n";
                    }

                    // A table with no rows gives an empty string; the guard returns false before
                    // Clipboard.SetText, as in ExportDataSet.
                    if (myString.Length == 0)
                    {
                        if (ShowProgress) { MyDORVOTRO_Interface.ProgressFinish(); }
                        return false;
                    }
                    Clipboard.SetText(myString);

                    if (ShowProgress) { MyDORVOTRO_Interface.ProgressFinish(); }

                    break;




                default:
                    break;
            }
            return true;

        }


        /// <summary>
        /// Maps the exporter's events onto the interface: Start opens the bar with MaxVelue and the
        /// label text, Finish closes it, and any other event sets the current value. It returns at
        /// once if no interface has been set.
        /// </summary>
        private void MyExcelExport_ExportToExcellEvent(object sender, ExportToExcellArgs e)
        {
            if (MyDORVOTRO_Interface == null) { return; }
            if (e.Start) { MyDORVOTRO_Interface.ProgressStart(e.MaxVelue, e.MyFormProgressLabelText); }
            else if (e.Finish) { MyDORVOTRO_Interface.ProgressFinish(); }
            else { MyDORVOTRO_Interface.Progress(e.Value); }


        }
        private string FileExistingMessage(string FilePathAndName, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // Fixed text segments are wrapped in <T> tags and the file path is left outside them,
            // then the whole message is passed to TranslateString.
            return MyVELVETRO_Tools.TranslateString(@"<T>A file named</T>" + " '" + FilePathAndName + "' " + "<T>already exists in this locatoin.</T>" + "\n\n <T>Do you want to replace it?</T>", pDORVOTRO_Interface, "VELVETRO");
        }
        /// <summary>
        /// Helper instances are created with the object and shared by both export methods.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyGalmeBex = new GalmeBex.DORVOTRO_Tools();
    }
}
