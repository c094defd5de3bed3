/*
 * Finds a stored report layout by name in the source code table, binds it to the shared data set,
 * and then either previews or prints it. Variable rows from the data set's first table become
 * hidden report parameters with string values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;

using DevExpress.Data;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace IxsaLor
{
    public class PrintPreview
    {
        public Tables MyTables;

        public void Show(string ReportName, bool IsPrevie)
        {
            // Only the first row whose Variable equals ReportName is used, because the break ends
            // the scan; with no match nothing is shown.
            foreach (DataRow MyDataRow in MyTables.SourceCodeDT.Rows)
            {
                if (MyDataRow["Variable"].ToString() == ReportName)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    XtraReport MyXtraRepor = new XtraReport();

                    MemoryStream sourceStream = new MemoryStream();
                    // A DBNull Stream leaves a blank report with no data source, which still gets
                    // parameters and is shown.
                    if (!DBNull.Value.Equals(MyDataRow["Stream"]))
                    {
                        byte[] SourceByte = (byte[])MyDataRow["Stream"];
                        sourceStream = new MemoryStream(SourceByte);
                        MyXtraRepor.LoadLayout(sourceStream);

                        MyXtraRepor.DataMember = "JaldaDor";
                        // This renames the shared data set itself, so other users of MyTables.DS
                        // see the name "JaldaDor" afterwards.
                        MyTables.DS.DataSetName = "JaldaDor";
                        MyXtraRepor.DataSource = MyTables.DS;
                    }

                    // Rows are counted first so the parameter array is sized exactly; both passes
                    // skip rows whose Name is empty.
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
                                // Values are stored as text, and a DBNull value becomes an empty
                                // string through DBNull.ToString.
                                parameters[ParamIndex].Value = DT.Rows[ii]["Value"].ToString();
                                parameters[ParamIndex].Visible = false;
                                ParamIndex++;
                            }
                        }

                        MyXtraRepor.Parameters.AddRange(parameters);
                    }

                    // The normal cursor is restored before the modal preview or the print begins.
                    Cursor.Current = Cursors.Default;
                    ReportPrintTool PrintedXtraReport = new DevExpress.XtraReports.UI.ReportPrintTool(MyXtraRepor);

                    if (IsPrevie)
                    {
                        PrintedXtraReport.ShowPreviewDialog();
                    }
                    else
                    {
                        // Autonomously print the report 
                        PrintedXtraReport.Print();
                    }

                    break;
                }
            }
        }

    }
}
