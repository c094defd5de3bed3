/*
 * Opens the report designer on a stored layout or on a new report and returns the layout the user
 * saves. RunDesigner loads the report and checks that its detail bands name tables present in the
 * data set. It then aligns the report parameters with the variable rows of the first table and
 * shows the designer modally. SaveCommandHandler is installed on each loaded design panel and
 * intercepts saves in the designer. It writes the layout into the static stream and byte array,
 * which RunDesigner returns once the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;

using DevExpress.Data;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;

using DevExpress.XtraReports.UserDesigner.Native;
using DevExpress.XtraReports.Native;

using System.IO;

namespace IxsaLor
{
    public class ReportDesigner
    {
        /// <summary>
        /// Shared by all instances; SaveCommandHandler overwrites it on every save.
        /// </summary>
        public static MemoryStream stream = new MemoryStream();
        private XRDesignMdiController mdiController;

        /// <summary>
        /// Holds the last saved layout and is static so the nested handler can set it; null means
        /// nothing was saved during the current RunDesigner call.
        /// </summary>
        private static byte[] Mybyte;
        /// <summary>
        /// Kept so the warning texts can be passed to TranslateString together with it.
        /// </summary>
        private OA_InterfaceOptions.ORIS_Interface MyORIS_Interface;

        /// <summary>
        /// Returns null if the designer cannot be created or the user stops at a warning. Otherwise
        /// it returns the saved layout bytes, which stay null if the user never saved.
        /// </summary>
        public byte[] RunDesigner(MemoryStream SourceStream, DataSet dataSource, OA_InterfaceOptions.ORIS_Interface pORIS_Interface)
        {
            Cursor.Current = Cursors.WaitCursor;
            MyORIS_Interface = pORIS_Interface;
            // Reset first because Mybyte is static and could still hold a layout saved during an
            // earlier call.
            Mybyte = null;
            XRDesignForm MyDesigner;

            try
            {
                MyDesigner = new XRDesignForm();
                mdiController = MyDesigner.DesignMdiController;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
                return null;
            }

            // Subscribed before OpenReport, so each panel loaded for this report gets a
            // SaveCommandHandler.
            mdiController.DesignPanelLoaded += new DevExpress.XtraReports.UserDesigner.DesignerLoadedEventHandler(mdiController_DesignPanelLoaded);

            XtraReport zaneo;
            // An empty source stream starts an XtraReport1; otherwise the layout is read from the
            // stream.
            if (SourceStream.Length == 0)
            {
                zaneo = new XtraReport1();

            }
            else
            {
                zaneo = XtraReport.FromStream(SourceStream, true);
            }

            zaneo.DataSource = dataSource;

            // A detail report band whose DataMember is empty or names no table in dataSource
            // raises a Yes/No warning. No is the default button, and answering No returns null. An
            // exception while checking a band skips that band.
            for (int Index = 0; Index < zaneo.Bands.Count; Index++)
            {
                try
                {
                    DetailReportBand MyDetailReportBand = zaneo.Bands[Index] as DetailReportBand;
                    if (MyDetailReportBand != null)
                    {
                        bool TableNameExists = CheckTableNameExistance(MyDetailReportBand.DataMember, dataSource);
                        if (!TableNameExists)
                        {
                            if (MyDetailReportBand.DataMember == "")
                            {
                                if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("Detail [" + zaneo.Bands[Index].Name + "]" + "\n\n" +
                                    "<T>In the report structure detected empty detail data member!</T>\n" +
                                    "<T>This may be damaging the report!</T>\n" +
                                    "<T>Check all necessary table existsnace in macro variable array.</T>\n" + "\n" +
                                    "<T>Continue launche previewer?</T>", MyORIS_Interface, "IxsaLor"),
                                                MyVELVETRO_Tools.TranslateString("Attantion!", MyORIS_Interface, "IxsaLor"),
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                {
                                    return null;
                                }
                            }
                            else
                            {
                                if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>In the report structure detected detail data member, which does exist in passed table list!</T>\n" +
                                    "Detail [" + zaneo.Bands[Index].Name + "]" + "\n\n" +
                                    "Data member [" + MyDetailReportBand.DataMember + "]" +
                                    "<T>This may be damaging the report!</T>\n" +
                                    "<T>Check existsnace of this table in macro variable array.</T>\n" + "\n" +
                                    "<T>Continue launche previewer?</T>", MyORIS_Interface, "IxsaLor"),
                                                MyVELVETRO_Tools.TranslateString("Attantion!", MyORIS_Interface, "IxsaLor"),
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                {
                                    return null;
                                }
                            }
                        }
                    }
                }
                catch { }
            }

            // A report without parameters gets one hidden parameter for each named row of the
            // first table; a row named "Name" shows a message and returns null.
            if (zaneo.Parameters.Count == 0)
            {
                // if there is no valiable,
                // we can assign assign all active variable array table to report's variable
                int numOfParams = 0;
                zaneo.Parameters.Clear();


                DataTable DT = dataSource.Tables[0];
                foreach (DataRow DR in DT.Rows)
                {
                    if (DR["Name"].ToString() == "Name")
                    {
                        MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Variable named [Name] detected!</T>\n" +
                                            "<T>Plese change variable name.</T>\n" + "\n", MyORIS_Interface, "IxsaLor"),
                                        MyVELVETRO_Tools.TranslateString("Attantion!", MyORIS_Interface, "IxsaLor"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                        return null;
                    }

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
                    zaneo.Parameters.AddRange(parameters);
                }
            }
            else
            {
                DataTable DT = dataSource.Tables[0];
                // Removes report parameters that have no matching row, walking backwards so a
                // removal does not shift indices still to be visited.
                for (int ii = zaneo.Parameters.Count - 1; ii >= 0; ii--)
                {
                    Boolean ParameNameExists = false;
                    string ParameName = zaneo.Parameters[ii].Name;
                    for (int jj = 0; jj < DT.Rows.Count; jj++)
                    {
                        if (ParameName == DT.Rows[jj]["Name"].ToString())
                            { ParameNameExists = true; break; }
                    }

                    if (!ParameNameExists) { zaneo.Parameters.Remove(zaneo.Parameters[ii]); }
                }

                // AddNew is set when a parameter of the same name exists, so only unmatched rows
                // get a new hidden parameter. Example: parameters A and B with rows B and C leave
                // B and add C.
                for (int ii = 0; ii < DT.Rows.Count; ii++)
                {
                    Boolean AddNew = false;
                    for (int jj = zaneo.Parameters.Count - 1; jj >= 0; jj--)
                    {
                        if (zaneo.Parameters[jj].Name == DT.Rows[ii]["Name"].ToString())
                        { AddNew = true; break; }
                    }

                    if (AddNew == false)
                    {
                        Parameter MyParameter = new Parameter();
                        MyParameter.Name = DT.Rows[ii]["Name"].ToString();
                        MyParameter.Value = DT.Rows[ii]["Value"].ToString();
                        MyParameter.Visible = false;
                        zaneo.Parameters.Add(MyParameter);
                    }
                }

            }

            Cursor.Current = Cursors.Default;
            mdiController.OpenReport(zaneo);
            // ShowDialog blocks until the designer closes, and saves made in the meantime have
            // already set Mybyte.
            MyDesigner.ShowDialog();

            // After the dialog returns, the report left in the active panel is closed.
            if (mdiController.ActiveDesignPanel != null)
                mdiController.ActiveDesignPanel.CloseReport();

            return Mybyte;
        }

        /// <summary>
        /// Compares table names exactly and returns true at the first match.
        /// </summary>
        private bool CheckTableNameExistance(string DataMemberName, DataSet dataSource)
        {
            for (int ii = 0; ii < dataSource.Tables.Count; ii++)
            {
                if (DataMemberName == dataSource.Tables[ii].TableName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Intercepts the designer's save commands and keeps the layout in memory for RunDesigner
        /// instead of passing the command on.
        /// </summary>
        public class SaveCommandHandler : ICommandHandler
        {
            XRDesignPanel panel;
            public SaveCommandHandler(XRDesignPanel panel)
            {
                this.panel = panel;
            }
            public void HandleCommand(ReportCommand command, object[] args)
            {
                Save();
            }
            public bool CanHandleCommand(ReportCommand command, ref bool useNextHandler)
            {
                // Claims only SaveFile and SaveFileAs; every other command passes to the next
                // handler.
                useNextHandler = !(command == ReportCommand.SaveFile || command == ReportCommand.SaveFileAs);
                return !useNextHandler;
            }

            private void Save()
            {
                // Skipped while the report is closing, so closing does not overwrite the saved
                // bytes.
                if (panel.ReportState != ReportState.Closing)
                {
                    // Truncating first keeps a shorter layout from carrying trailing bytes of a
                    // longer earlier one into ToArray.
                    stream.SetLength(0);
                    stream.Position = 0;
                    panel.Report.SaveLayout(stream);
                    Mybyte = stream.ToArray();
                    // Marking the state Saved clears the panel's modified status after the
                    // in-memory save.
                    panel.ReportState = ReportState.Saved;
                }
            }
        }


        void mdiController_DesignPanelLoaded(object sender, DevExpress.XtraReports.UserDesigner.DesignerLoadedEventArgs e)
        {
            XRDesignPanel panel = (XRDesignPanel)sender;
            // Each loaded panel gets its own handler, bound to that panel.
            mdiController.AddCommandHandler(new SaveCommandHandler(panel));

        }

        /// <summary>
        /// Used only to translate the warning texts shown by RunDesigner.
        /// </summary>
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

    }
}
