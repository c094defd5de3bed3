/*
 * Exposes report preview and printing to COM clients, working on the tables held in MyTables.
 * Preview and Print both go through PreviePrint. PreviePrint finds the named layout in the source
 * code table, loads it and binds it to the shared data set. It turns named variable rows into
 * hidden parameters and, when EvaluationCopy is set, adds a watermark. showForm repeats the same
 * steps for the name held in the ReportName field. It always opens a preview and catches errors
 * raised while loading.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

using DevExpress.Data;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace IxsaLor
{
    /// <summary>
    /// ComVisible makes the public members of this class reachable from COM.
    /// </summary>
    [ComVisible(true)]
    public class Report
    {
        public Tables MyTables;
        /// <summary>
        /// When true, PreviePrint adds a gray watermark and hides the file export command.
        /// </summary>
        public bool EvaluationCopy ;

        /// <summary>
        /// Only Preview sets this field; showForm reads it.
        /// </summary>
        private string ReportName = "";

        public string ShowDesigner()
        {
            return "";
        }

        /// <summary>
        /// Stores the name in the ReportName field before previewing, so a later showForm call
        /// works on the same report.
        /// </summary>
        public void Preview(string pReportName)
        {
            ReportName = pReportName;
            PreviePrint(ReportName, true);
        }

        private void showForm()
        {
            // The first row whose Variable equals ReportName is used; without a match the method
            // returns without showing anything.
            foreach (DataRow MyDataRow in MyTables.SourceCodeDT.Rows)
            {
                if (MyDataRow["Variable"].ToString() == ReportName)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    XtraReport MyXtraRepor = new XtraReport();
                    try
                    {
                        MemoryStream sourceStream = new MemoryStream();
                        // A DBNull Stream skips layout loading and data binding and leaves an
                        // empty report.
                        if (!DBNull.Value.Equals(MyDataRow["Stream"]))
                        {
                            byte[] SourceByte = (byte[])MyDataRow["Stream"];
                            sourceStream = new MemoryStream(SourceByte);
                            MyXtraRepor.LoadLayout(sourceStream);

                            MyXtraRepor.DataMember = "JaldaDor";
                            MyTables.DS.DataSetName = "JaldaDor";
                            MyXtraRepor.DataSource = MyTables.DS;
                        }

                        int numOfParams = 0;
                        MyXtraRepor.Parameters.Clear();

                        DataTable DT = MyTables.DS.Tables[0];
                        foreach (DataRow DR in DT.Rows)
                        {
                            if (DR["Name"].ToString() != "")
                            {
                                numOfParams++;
                            }
                        }

                        if (numOfParams != 0)
                        {
                            Parameter[] parameters = new Parameter[numOfParams];
                            int ParamIndex = 0;
                            for (int ii = 0; ii < DT.Rows.Count; ii++)
                            {
                                if (DT.Rows[ii]["Name"].ToString() != "")
                                {
                                    parameters[ParamIndex] = new Parameter();
                                    parameters[ParamIndex].Name = DT.Rows[ii]["Name"].ToString();
                                    // This path checks for DBNull explicitly and maps it to an
                                    // empty string.
                                    if (DBNull.Value.Equals(DT.Rows[ii]["Value"]))
                                    {
                                        parameters[ParamIndex].Value = "";
                                    }
                                    else
                                    {
                                        parameters[ParamIndex].Value = DT.Rows[ii]["Value"].ToString();
                                    }
                                    parameters[ParamIndex].Visible = false;
                                    ParamIndex++;
                                }
                            }

                            MyXtraRepor.Parameters.AddRange(parameters);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message is read into a local and otherwise dropped, so the preview
                        // still opens with whatever state the report reached before the exception.
                        String UE = ex.Message;
                    }

                    Cursor.Current = Cursors.Default;
                    ReportPrintTool PrintedXtraReport = new DevExpress.XtraReports.UI.ReportPrintTool(MyXtraRepor);
                    PrintedXtraReport.ShowPreviewDialog();
                    break;
                }
            }


        }

        /// <summary>
        /// Passes its argument straight through and leaves the ReportName field unchanged.
        /// </summary>
        public void Print(string ReportName)
        {
            PreviePrint(ReportName, false);
        }

        private void PreviePrint(string ReportName, bool IsPrview)
        {
            foreach (DataRow MyDataRow in MyTables.SourceCodeDT.Rows)
            {
                if (MyDataRow["Variable"].ToString() == ReportName)
                {
                    // Application.UseWaitCursor covers all open forms, unlike the Cursor.Current
                    // used in showForm; it is cleared again before the dialog or the print.
                    Application.UseWaitCursor = true;
                    XtraReport MyXtraRepor = new XtraReport();

                    MemoryStream sourceStream = new MemoryStream();
                    if (!DBNull.Value.Equals(MyDataRow["Stream"]))
                    {
                        byte[] SourceByte = (byte[])MyDataRow["Stream"];
                        sourceStream = new MemoryStream(SourceByte);
                        MyXtraRepor.LoadLayout(sourceStream);

                        MyXtraRepor.DataMember = "JaldaDor";
                        // Renames the shared data set, which other users of MyTables.DS will also
                        // see.
                        MyTables.DS.DataSetName = "JaldaDor";
                        MyXtraRepor.DataSource = MyTables.DS;
                    }

                    int numOfParams = 0;
                    MyXtraRepor.Parameters.Clear();

                    // Each row of the first table with a non-empty Name becomes a hidden parameter
                    // whose value is the row's Value as text; counting first sizes the array
                    // exactly.
                    DataTable DT = MyTables.DS.Tables[0];
                    foreach (DataRow DR in DT.Rows)
                    {
                        if (DR["Name"].ToString() != "")
                        {
                            numOfParams++;
                        }
                    }

                    if (numOfParams != 0)
                    {
                        Parameter[] parameters = new Parameter[numOfParams];
                        int ParamIndex = 0;
                        for (int ii = 0; ii < DT.Rows.Count; ii++)
                        {
                            if (DT.Rows[ii]["Name"].ToString() != "")
                            {
                                parameters[ParamIndex] = new Parameter();
                                parameters[ParamIndex].Name = DT.Rows[ii]["Name"].ToString();
                                parameters[ParamIndex].Value = DT.Rows[ii]["Value"].ToString();
                                parameters[ParamIndex].Visible = false;
                                ParamIndex++;
                            }
                        }
                        MyXtraRepor.Parameters.AddRange(parameters);
                    }

                    if (EvaluationCopy)
                    {
                        MyXtraRepor.Watermark.Text = "Evaluation copy";
                        MyXtraRepor.Watermark.ForeColor = System.Drawing.Color.Gray;
                        // The watermark keeps its current font family; only the size changes, to
                        // 54 points, and the style, to bold.
                        MyXtraRepor.Watermark.Font = new System.Drawing.Font(MyXtraRepor.Watermark.Font.Name, 54, System.Drawing.FontStyle.Bold);
                    }
                    ReportPrintTool PrintedXtraReport = new DevExpress.XtraReports.UI.ReportPrintTool(MyXtraRepor);
                    if (EvaluationCopy)
                    {
                        // For evaluation copies the file export command is hidden in the print
                        // tool's preview.
                        PrintedXtraReport.PrintingSystem.SetCommandVisibility(DevExpress.XtraPrinting.PrintingSystemCommand.ExportFile, DevExpress.XtraPrinting.CommandVisibility.None);
                    }

                    Cursor.Current = Cursors.Default;
                    Application.UseWaitCursor = false;

                    if (IsPrview)
                    {
                        PrintedXtraReport.ShowPreviewDialog();
                    }
                    else
                    {
                        // Autonomously print the report 
                        PrintedXtraReport.Print();
                    }
                    // Stops after the first matching row, so duplicate names never produce a
                    // second report.
                    break;
                }
            }
        }
    }
}
