using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace IxsaLor
{
    public partial class FormWizard : Form
    {
        private void AddButtonPrompt(int DTIndex, int PageNumber, ref int Index, ref int yPos)
        {
            oucButton[Index] = new OUCButton(DTIndex, Index, WizardFormAutoScaleMode);
            oucButton[Index].button1.Font = new Font(MyFont.Name, MyFont.Size, FontStyle.Bold);

            // Width follows the tab page at build time; the anchor below keeps it tracking later
            // resizes.
            oucButton[Index].Size = new Size(tabControl1.TabPages[PageNumber].Width, 
                                             oucButton[Index].Height);

            oucButton[Index].Location = new Point(0, yPos);
            oucButton[Index].Name = WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();

            oucButton[Index].button1.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString();
            oucButton[Index].Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            oucButton[Index].OUCButtonClick += new OUCButtonEventHandler(this.OUCButtonEventHandler1);

            // If this prompt has a location, size, and anchor, do not use yPos
            // information. Prompts with location information do not get moved.
            if (!SetLocationSizeAnchor(oucButton[Index],
                                        WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(),
                                        PageNumber))
            {
                // One pixel of spacing between stacked prompts; positioned prompts leave yPos
                // unchanged so the following prompts close up.
                yPos = yPos + oucButton[Index].Height + 1;
            }
            else
            {
                oucButton[Index].HasLocationSizeAnchor = true;
            }

            tabControl1.TabPages[PageNumber].Controls.Add(oucButton[Index]);
            // Index is shared across prompt types and advanced once per control, so each prompt
            // array must be at least as long as the total number of prompts built.
            Index = Index + 1;
        }

        private void AddRadioButtonPrompt(int DTIndex, int PageNumber, ref int Index, ref int yPos)
        {
            // After Height is set with a default value the initial display is not visible.
            oucRadioButtonPrompt[Index] = new OUCRadioButtonPrompt(WizardVariablesAndTablesForShow.Rows[DTIndex]["Filter"].ToString(),
                                                                   MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString()),
                                                                   DTIndex, Index, MyORIS_Tools.GetBooleanValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["Required"].ToString()),
                                                                   WizardFormAutoScaleMode);
            oucRadioButtonPrompt[Index].labelPrompt.Font = new Font(MyFont.Name, MyFont.Size, FontStyle.Bold);

            oucRadioButtonPrompt[Index].Size = new Size(tabControl1.TabPages[PageNumber].Width,
                                                        oucRadioButtonPrompt[Index].Height);
            
            oucRadioButtonPrompt[Index].Location = new Point(0, yPos);

            oucRadioButtonPrompt[Index].Name = WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();
            oucRadioButtonPrompt[Index].labelPrompt.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString();
            // The default is written to Value now because the initial selection raises no change
            // event.
            WizardVariablesAndTablesForShow.Rows[DTIndex]["Value"] = MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString());
            oucRadioButtonPrompt[Index].Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            oucRadioButtonPrompt[Index].OUCRadioButtonPromptChanged += new OUCRadioButtonPromptEventHandler(OUCRadioButtonPromptEventHandler1);

            // An empty prompt hides the label and lifts every radio button by the label height,
            // shrinking the control by the same amount so stacking leaves no blank band.
            if (oucRadioButtonPrompt[Index].labelPrompt.Text == "")
            {
                oucRadioButtonPrompt[Index].labelPrompt.Visible = false;
                for(int i = 0; i < oucRadioButtonPrompt[Index].RadioButtons.Length; i ++ )
                {
                    oucRadioButtonPrompt[Index].RadioButtons[i].Top = oucRadioButtonPrompt[Index].RadioButtons[i].Top - oucRadioButtonPrompt[Index].labelPrompt.Height;
                }
                oucRadioButtonPrompt[Index].Height = oucRadioButtonPrompt[Index].Height - oucRadioButtonPrompt[Index].labelPrompt.Height;
            }

            // If this prompt has a location, size, and anchor, do not use yPos
            // information. Prompts with location information do not get moved.
            if (!SetLocationSizeAnchor(oucRadioButtonPrompt[Index], WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(), PageNumber))
            {
                yPos = yPos + oucRadioButtonPrompt[Index].Height + 1;
            }
            else
            {
                oucRadioButtonPrompt[Index].HasLocationSizeAnchor = true;
            }

            tabControl1.TabPages[PageNumber].Controls.Add(oucRadioButtonPrompt[Index]);
            Index = Index + 1;
        }

        private void AddComboBoxPrompt(int DTIndex, int PageNumber, ref int Index, ref int yPos)
        {
            oucComboBoxPrompt[Index] = new OUCComboBoxPrompt(WizardVariablesAndTablesForShow.Rows[DTIndex]["Filter"].ToString(),
                                                             MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString()),
                                                             DTIndex, Index, WizardFormAutoScaleMode);
            oucComboBoxPrompt[Index].labelPrompt.Font = new Font(MyFont.Name, MyFont.Size, FontStyle.Bold);

            oucComboBoxPrompt[Index].Size = new Size(tabControl1.TabPages[PageNumber].Width,
                                                     oucComboBoxPrompt[Index].Height);
            oucComboBoxPrompt[Index].oucComboBox1.comboBox1.Size = new Size(tabControl1.TabPages[PageNumber].Width - 15,
                                                                           oucComboBoxPrompt[Index].Height);
            oucComboBoxPrompt[Index].Location = new Point(0, yPos);

            oucComboBoxPrompt[Index].Name = WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();

            oucComboBoxPrompt[Index].labelPrompt.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString();
            oucComboBoxPrompt[Index].ReturnComboText = MyORIS_Tools.GetBooleanValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["Required"].ToString());

            // The returned value goes into Value in the WizardVariablesAndTablesForShow
            // table that is used for Sql construction and as inputs to functions.
            // It is either the text of the selected item or the selected number.

            // One based number of the default item.
            int x;

            x = MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString());

            if (oucComboBoxPrompt[Index].oucComboBox1.comboBox1.Items.Count != 0)
            {
                // DefaultValue is one based; values above the item count clamp to the last item. A
                // default of 0 gives SelectedIndex -1, meaning no selection.
                if (x > oucComboBoxPrompt[Index].oucComboBox1.comboBox1.Items.Count)
                {
                    x = oucComboBoxPrompt[Index].oucComboBox1.comboBox1.Items.Count;
                }
                oucComboBoxPrompt[Index].oucComboBox1.comboBox1.SelectedIndex = x - 1;
            }

            // Combo Box prompt only returns Combo Text.
            if (oucComboBoxPrompt[Index].ReturnComboText && MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString()) != 0)
            {
                string[] MyCombo = WizardVariablesAndTablesForShow.Rows[DTIndex]["Filter"].ToString().Split('/');

                // One based index must be converted to zero based index.
                string NewValue = MyCombo[x - 1];

                // Should be a combo box returning text.
                WizardVariablesAndTablesForShow.Rows[DTIndex]["Value"] = NewValue;
            }
            else // else means returning a value.
            {
                WizardVariablesAndTablesForShow.Rows[DTIndex]["Value"] = MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString());
            }

            oucComboBoxPrompt[Index].Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            oucComboBoxPrompt[Index].OUCComboBoxPromptChanged += new OUCComboBoxPromptEventHandler(this.OUCComboBoxPromptEventHandler1);

            // With no prompt text the combo moves to the top and the control shrinks to the combo
            // height, so the yPos advance below does not leave a gap.
            if (oucComboBoxPrompt[Index].labelPrompt.Text == "")
            {
                oucComboBoxPrompt[Index].labelPrompt.Visible = false;
                // Must run before SetLocationSizeAnchor and the yPos update, which read the final
                // Height.
                oucComboBoxPrompt[Index].oucComboBox1.Top = 0;
                oucComboBoxPrompt[Index].Height = oucComboBoxPrompt[Index].oucComboBox1.Height;
            }

            // This is optionally a combo box that uses callsbacks to do initial calculations.
            oucComboBoxPrompt[Index].RaiseEventOnComboBoxChanged = true;

            // If this prompt has a location, size, and anchor, do not use yPos
            // information. Prompts with location information do not get moved.
            if (!SetLocationSizeAnchor(oucComboBoxPrompt[Index],
                                        WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(),
                                        PageNumber))
            {
                yPos = yPos + oucComboBoxPrompt[Index].Height + 1;
            }
            else
            {
                oucComboBoxPrompt[Index].HasLocationSizeAnchor = true;
            }

            tabControl1.TabPages[PageNumber].Controls.Add(oucComboBoxPrompt[Index]);
            Index = Index + 1;
        }

        private void AddDPCCPrompt(int DTIndex, int PageNumber, ref int Index, ref int yPos)
        {
            oucDPCCPrompt[Index] = new OUCDPCCPrompt(DTIndex, Index, WizardFormAutoScaleMode);

            oucDPCCPrompt[Index].Size = new Size(tabControl1.TabPages[PageNumber].Width - 15, 
                                                                    oucDPCCPrompt[Index].Height);
            oucDPCCPrompt[Index].labelPrompt.Font = new Font(MyFont.Name, MyFont.Size, FontStyle.Bold);
            oucDPCCPrompt[Index].Location = new Point(0, yPos);
            oucDPCCPrompt[Index].Name = WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();
            oucDPCCPrompt[Index].labelPrompt.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString();
            oucDPCCPrompt[Index].Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

            // The XML in the filter is set to a structure and that structure is fed into the control.
            BO_DPCC.ClearStruc(true);
            BO_DPCC.Structure = BO_DPCC.SetXML_ToDPCCstruct(WizardVariablesAndTablesForShow.Rows[DTIndex]["Filter"].ToString());

            MyDPCCstruct = BO_DPCC.Structure;
            // MyDPCCstruct is a form-level field passed by ref, so each DPCC prompt replaces it
            // and it holds only the last built structure.
            oucDPCCPrompt[Index].oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);

            // Display the structure in the rich text editor.
            oucDPCCPrompt[Index].oucdpcc1.SetStructToRichText();

            // Must do event handlers after set structure to rich text or OUCDPCCChanged will send whole structure
            oucDPCCPrompt[Index].oucdpcc1.OUCCDPCCChanged += new OUCCDPCCEventHandler(this.OUCDPCCEventHandler1);

            // Many time the label will be void. If it is void, get rid of it altogether
            // and tell the arranging code not to use blank space.
            if (oucDPCCPrompt[Index].labelPrompt.Text == "")
            {
                oucDPCCPrompt[Index].labelPrompt.Visible = false;
                oucDPCCPrompt[Index].oucdpcc1.Top = 0;
                // Here the inner control grows to the full height rather than the outer control
                // shrinking, so the yPos step still uses the full height.
                oucDPCCPrompt[Index].oucdpcc1.Height = oucDPCCPrompt[Index].Height;
            }

            // Scroll to the left for DPCC. This is because the syntax of the structure string starts at place 1.
            oucDPCCPrompt[Index].oucdpcc1.DPCCRichText.SelectionStart = 1;

            // If this prompt has a location, size, and anchor, do not use yPos
            // information. Prompts with location information do not get moved.
            if (!SetLocationSizeAnchor(oucDPCCPrompt[Index], 
                                        WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(), 
                                        PageNumber))
            {
                yPos = yPos + oucDPCCPrompt[Index].Height + 1;
            }
            else
            {
                oucDPCCPrompt[Index].HasLocationSizeAnchor = true;
            }

            tabControl1.TabPages[PageNumber].Controls.Add(oucDPCCPrompt[Index]);
            Index = Index + 1;
        }

        public void RefreshChart(int PageNumber, string ChartName)
        {
            // The OUCChartPrompt are not stored in any list, so they would have to be looped until
            // find the proper chart to reflect. Therefore DTIndex and Index need to be reflected back
            // from the ChartWizardForm to the WizardForm. At this point we would know DTIndex, bu not Index,
            // so all of the potential OUCChartPrompts must be checked.
            for (int Index = 0; Index < oucChartPrompt.Length; Index++)
            {
                // Assumes every slot in oucChartPrompt has been filled; an unassigned slot would
                // throw here.
                int DTIndex = oucChartPrompt[Index].WizardDTID;

                // Page number and Chart Name must match.
                if (WizardVariablesAndTablesForShow.Rows[DTIndex]["PageNumber"].ToString() == PageNumber.ToString() &&
                    WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString() == ChartName)
                {
                    string TableName = WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();
                    // Only the first chart matching page and name is refreshed.
                    ReflectChart(DTIndex, PageNumber, Index, TableName);
                    return;
                }
            }
        }
        private void AddChart(int DTIndex, int PageNumber, ref int Index, ref int yPos)
        {
            oucChartPrompt[Index] = new OUCChartPrompt(DTIndex, Index, WizardFormAutoScaleMode);

            // The constructor's default height is kept; only the width is taken from the page.
            int ChartHeight = oucChartPrompt[Index].Height;
            oucChartPrompt[Index].Font = MyFont;
            oucChartPrompt[Index].Size = new Size(tabControl1.TabPages[PageNumber].Width, ChartHeight);
            oucChartPrompt[Index].Location = new Point(0, yPos);

            // Each table in the dataset is refreshed by the chart prompt. The table is the name stored in the VariableName.
            string TableName = WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();

            oucChartPrompt[Index].Name = TableName;
            oucChartPrompt[Index].Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            // The chart is filled before placement so that it already has its data when added to
            // the page.
            ReflectChart(DTIndex, PageNumber, Index, TableName);

            // If this prompt has a location, size, and anchor, do not use yPos
            // information. Prompts with location information do not get moved.
            if (!SetLocationSizeAnchor(oucChartPrompt[Index],
                                        WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(),
                                        PageNumber))
            {
                yPos = yPos + oucChartPrompt[Index].Height + 1;
            }
            else
            {
                oucChartPrompt[Index].HasLocationSizeAnchor = true;
            }

            tabControl1.TabPages[PageNumber].Controls.Add(oucChartPrompt[Index]);
            Index = Index + 1;
        }
        /// <summary>
        /// Many groups of charts have different data set. The table name is supplied with the data set of interest.
        /// </summary>
        /// <param name="DTIndex"></param>
        /// <param name="PageNumber"></param>
        /// <param name="Index"></param>
        /// <param name="TableName"></param>
        private void ReflectChart(int DTIndex, int PageNumber, int Index, string TableName)
        {
            // This may be CY and PY. Or several years, but most cases it will be a Year.
            string XValueYearOrSomething = WizardVariablesAndTablesForShow.Rows[DTIndex]["Value"].ToString();

            string TableFieldNameForXValueDataPoint = WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString();
            string TableFieldNameForYValueDataPoint = WizardVariablesAndTablesForShow.Rows[DTIndex]["Filter"].ToString();

            // Many charts are Dec 31st. So this is done as a format function after the data is already
            // inserted.
            string XValueDataFormat = WizardVariablesAndTablesForShow.Rows[DTIndex]["ViewName"].ToString();

            bool IsValueShownAsLabel = false;

            // A Height of exactly 1 turns on value labels; the column is reused as a flag for
            // charts.
            if (MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["Height"].ToString()) == 1)
            {
                IsValueShownAsLabel = true;
            }

            // Series and titles are cleared first so a refresh replaces the chart content rather
            // than stacking on the previous one.
            oucChartPrompt[Index].chart1.Series.Clear();
            oucChartPrompt[Index].chart1.Titles.Clear();
            oucChartPrompt[Index].chart1.Titles.Add(WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString());

            // Find the table to refresh. If there is not a match, the chart will look blank.
            // There may be charts where the table is not part of the cache - this would typically only
            // be used if there is conditional logic to display a different chart for different 
            // variables.
            for (int ti = 0; ti < DS.Tables.Count; ti++)
            {
                // Tables with no rows are skipped, so an empty or missing table leaves the chart
                // with only its title.
                if (DS.Tables[ti].TableName == TableName && DS.Tables[ti].Rows.Count != 0)
                {
                    // Takes the table field name and tells what type of information.
                    ColumnEditTypeENUM XColumnType = MyVELVETRO_Tools.GetColumnType(DS.Tables[ti], null, TableFieldNameForXValueDataPoint, false);

                    // Pie Charts only have a single X value.               
                    if (XValueYearOrSomething != "")
                    {
                        // ie: if x axis and Y axis values are comma separated - then a multi-series
                        // vertical bar chart should be displayed.
                        if (TableFieldNameForYValueDataPoint.IndexOf(",") >= 0)
                        {
                            string[] MultiSeries_TableFieldNameForXValueDataPoint = XValueYearOrSomething.Split(',');
                            string[] MultiSeries_TableFieldNameForYValueDataPoint = TableFieldNameForYValueDataPoint.Split(',');

                            Series[] seriesvertical = new Series[MultiSeries_TableFieldNameForXValueDataPoint.Length];

                            for (int i = 0; i < MultiSeries_TableFieldNameForXValueDataPoint.Length; i++)
                            {
                                seriesvertical[i] = new Series();

                                // Name is the two value names for the legend.
                                seriesvertical[i].Name = MultiSeries_TableFieldNameForXValueDataPoint[i];
                                seriesvertical[i].IsValueShownAsLabel = IsValueShownAsLabel;
                                string LastUpdate = WizardVariablesAndTablesForShow.Rows[DTIndex]["LastUpdateRowIndex"].ToString();

                                // In the multi-series case Value and Filter are both
                                // comma-separated and paired by position: Value "CY,PY" with
                                // Filter "Amt1,Amt2" gives series "CY" plotting Amt1 and series
                                // "PY" plotting Amt2, each over every row. Filter needs at least
                                // as many entries as Value or the indexing throws.
                                if (MyORIS_Tools.GetIntValue(LastUpdate) < 0 || MyORIS_Tools.GetIntValue(LastUpdate) > 34)
                                {
                                    LastUpdate = "0";
                                }

                                // Chart type comes from LastUpdateRowIndex as a numeric enum
                                // string; values outside 0 to 34 fall back to "0" so Enum.Parse
                                // always receives a defined SeriesChartType value instead of an
                                // arbitrary number.
                                seriesvertical[i].ChartType = (SeriesChartType)System.Enum.Parse(typeof(SeriesChartType), LastUpdate);
                                oucChartPrompt[Index].chart1.Series.Add(seriesvertical[i]);

                                foreach (DataRow DRc in DS.Tables[ti].Rows)
                                {
                                    // There may be iterations over enums or columns depending on the type of column that is to be displayed.
                                    SetChartValue(DRc, XColumnType, seriesvertical[i], TableFieldNameForXValueDataPoint, MultiSeries_TableFieldNameForYValueDataPoint[i], XValueDataFormat);
                                }
                            }

                            // Returning here leaves the axes unscaled, unlike the single-column
                            // branch, which recalculates before returning.
                            return;
                        }
                        else
                        {
                            DataView dv = new DataView(DS.Tables[ti]);
                            // Distinct values of the Value column, each becoming its own series;
                            // for example a table with rows for 2022, 2023, 2023 yields two series
                            // named "2022" and "2023".
                            DataTable TI = dv.ToTable(true, XValueYearOrSomething);

                            Series[] series = new Series[TI.Rows.Count];

                            for (int i = 0; i < TI.Rows.Count; i++)
                            {
                                // A separate series for each data appears to be the easiest way to get separate subcolors
                                // that automatically recalculate.

                                series[i] = new Series();

                                string Name = TI.Rows[i][0].ToString();

                                // Name is the two value names for the legend.
                                series[i].Name = Name;
                                series[i].IsValueShownAsLabel = IsValueShownAsLabel;
                                string LastUpdateIndex = WizardVariablesAndTablesForShow.Rows[DTIndex]["LastUpdateRowIndex"].ToString();

                                if (MyORIS_Tools.GetIntValue(LastUpdateIndex) < 0 || MyORIS_Tools.GetIntValue(LastUpdateIndex) > 34)
                                {
                                    LastUpdateIndex = "0";
                                }

                                series[i].ChartType = (SeriesChartType)System.Enum.Parse(typeof(SeriesChartType), LastUpdateIndex);
                                oucChartPrompt[Index].chart1.Series.Add(series[i]);

                                // Single quotes in the series name are doubled so the
                                // DataTable.Select filter string stays well formed; the column
                                // name is bracketed for names with spaces.
                                DataRow[] FilteredRows = DS.Tables[ti].Select("[" + XValueYearOrSomething + "]='" + Name.Replace("'", "''") + "'");

                                for (int j = 0; j < FilteredRows.Length; j++)
                                {
                                    // There may be iterations over enums or columns depending on the type of column that is to be displayed.
                                    SetChartValue(FilteredRows[j], XColumnType, series[i], TableFieldNameForXValueDataPoint, TableFieldNameForYValueDataPoint, XValueDataFormat);
                                }
                            }

                            // X AXIS: This forces the chart to recalculate after the series have been added.
                            oucChartPrompt[Index].chart1.ChartAreas[0].RecalculateAxesScale();
                            // Only the first matching table is charted.
                            return;
                        }
                    }
                    else
                    {
                        // With an empty Value there is no grouping column, so every row goes into
                        // one series, as a pie chart needs.
                        Series[] series = new Series[1];
                        series[0] = new Series();

                        oucChartPrompt[Index].chart1.Series.Add(series[0]);

                        string LastUpdateIndex = WizardVariablesAndTablesForShow.Rows[DTIndex]["LastUpdateRowIndex"].ToString();

                        // Compensate for possible data entry error.
                        if (MyORIS_Tools.GetIntValue(LastUpdateIndex) < 0 || MyORIS_Tools.GetIntValue(LastUpdateIndex) > 34)
                        {
                            LastUpdateIndex = "0";
                        }

                        series[0].ChartType = (SeriesChartType)System.Enum.Parse(typeof(SeriesChartType), LastUpdateIndex);
                        series[0].IsValueShownAsLabel = IsValueShownAsLabel;

                        // If there is no values for the X axis,only need one series.
                        foreach (DataRow DRc in DS.Tables[ti].Rows)
                        {
                            // Add the points - the update may not refresh with insert, but will definitely do it so with a delete.
                            series[0].Points.AddXY(DRc[TableFieldNameForXValueDataPoint], new object[] { DRc[TableFieldNameForYValueDataPoint] });
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Month-year and year columns are reformatted with ViewName when it is set; if parsing or
        /// formatting fails the raw text is used, so a bad value never drops the point. Other
        /// column types pass the raw value so the chart keeps its native axis type.
        /// </summary>
        private void SetChartValue(DataRow DRc, ColumnEditTypeENUM XColumnType, Series series1, string TableFieldNameForXValueDataPoint, string TableFieldNameForYValueDataPoint, string XValueDataFormat)
        {
            if (XColumnType == ColumnEditTypeENUM.DateTimePicker)
            {
                if (XValueDataFormat != "")
                {
                    try
                    {
                        string SomeData = DRc[TableFieldNameForXValueDataPoint].ToString();
                        // DateTime.Parse uses the current culture, so a date string that parses on
                        // one machine may fall to the catch block on another.
                        DateTime NewDate = DateTime.Parse(SomeData);
                        series1.Points.AddXY(NewDate.ToString(XValueDataFormat), new object[] { DRc[TableFieldNameForYValueDataPoint] });
                    }
                    catch
                    {
                        series1.Points.AddXY(DRc[TableFieldNameForXValueDataPoint].ToString(), new object[]        { DRc[TableFieldNameForYValueDataPoint]});
                    }
                }
                else
                {
                    series1.Points.AddXY(DRc[TableFieldNameForXValueDataPoint].ToString(), new object[] { DRc[TableFieldNameForYValueDataPoint]});
                }
            }
            else if (XColumnType == ColumnEditTypeENUM.NumericBox)
            {
                if (XValueDataFormat != "")
                {
                    try
                    {
                        string SomeData = DRc[TableFieldNameForXValueDataPoint].ToString();
                        double NewDouble = Double.Parse(SomeData);
                        // For example, a year stored as 2023 with format "0" stays "2023"; the
                        // format is a numeric format string, not a date one.
                        series1.Points.AddXY(NewDouble.ToString(XValueDataFormat), new object[] { DRc[TableFieldNameForYValueDataPoint] });
                    }
                    catch
                    {
                        series1.Points.AddXY(DRc[TableFieldNameForXValueDataPoint].ToString(), new object[]        { DRc[TableFieldNameForYValueDataPoint]});
                    }
                }
                else
                {
                    series1.Points.AddXY(DRc[TableFieldNameForXValueDataPoint].ToString(), new object[] { DRc[TableFieldNameForYValueDataPoint]});
                }
            }
            else
            {
                // Add the points - the update may not refresh with insert, but will definitely do it so with a delete.
                series1.Points.AddXY(DRc[TableFieldNameForXValueDataPoint], new object[] { DRc[TableFieldNameForYValueDataPoint]});
            }
        }

        private void AddOpenFileDialogPrompt(int DTIndex, int PageNumber, ref int Index, ref int yPos)
        {
            oucOpenFileDialogPrompt[Index] = new OUCOpenFileDialogPrompt(DTIndex, Index,
                                           MyORIS_Tools.GetBooleanValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["Required"].ToString()),
                                           WizardVariablesAndTablesForShow.Rows[DTIndex]["Filter"].ToString(), 
                                           WizardFormAutoScaleMode);
            oucOpenFileDialogPrompt[Index].Size = new Size(tabControl1.TabPages[PageNumber].Width, oucOpenFileDialogPrompt[Index].Height);
            oucOpenFileDialogPrompt[Index].labelPrompt.Font = new Font(MyFont.Name, MyFont.Size, FontStyle.Bold);
            oucOpenFileDialogPrompt[Index].Location = new Point(0, yPos);
            oucOpenFileDialogPrompt[Index].Name = WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();
            oucOpenFileDialogPrompt[Index].labelPrompt.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString();
            oucOpenFileDialogPrompt[Index].oucTextBoxButton1.textBox1.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString();
            oucOpenFileDialogPrompt[Index].Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

            // The default path is copied into Value up front because assigning the text box above
            // raises no change event for it.
            WizardVariablesAndTablesForShow.Rows[DTIndex]["Value"] = WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString();

            // Initial value does not raise an event - only does from the point onward. 
            // Change of the value raises an event - so there needs to be an initial
            // event - the value const DTIndex will know what control is coming from.
            oucOpenFileDialogPrompt[Index].oucTextBoxButton1.OUCTextBoxChanged += new OUCTextBoxEventHandler(this.OpenFileDialogPromptEventHandler);

            // Many times the label will be void. If it is void, get rid of it altogether.
            if (oucOpenFileDialogPrompt[Index].labelPrompt.Text == "")
            {
                oucOpenFileDialogPrompt[Index].labelPrompt.Visible = false;
                oucOpenFileDialogPrompt[Index].oucTextBoxButton1.Top = 0;
                oucOpenFileDialogPrompt[Index].Height = oucOpenFileDialogPrompt[Index].oucTextBoxButton1.Height;
            }

            // If this prompt has a location, size, and anchor, do not use yPos
            // information. Prompts with location information do not get moved.
            if (!SetLocationSizeAnchor(oucOpenFileDialogPrompt[Index],
                                        WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(),
                                        PageNumber))
            {
                yPos = yPos + oucOpenFileDialogPrompt[Index].Height + 1;
            }
            else
            {
                oucOpenFileDialogPrompt[Index].HasLocationSizeAnchor = true;
            }

            tabControl1.TabPages[PageNumber].Controls.Add(oucOpenFileDialogPrompt[Index]);
            Index = Index + 1;
        }

        private void AddSaveFileDialogPrompt(int DTIndex, int PageNumber, ref int Index, ref int yPos)
        {
            oucSaveFileDialogPrompt[Index] = new OUCSaveFileDialogPrompt(DTIndex, Index,
                                           MyORIS_Tools.GetBooleanValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["Required"].ToString()),
                                           WizardVariablesAndTablesForShow.Rows[DTIndex]["Filter"].ToString(), 
                                           WizardFormAutoScaleMode);
            oucSaveFileDialogPrompt[Index].Size = new Size(tabControl1.TabPages[PageNumber].Width, 
                                oucSaveFileDialogPrompt[Index].Height);
            oucSaveFileDialogPrompt[Index].labelPrompt.Font = new Font(MyFont.Name, MyFont.Size, FontStyle.Bold);
            oucSaveFileDialogPrompt[Index].Location = new Point(0, yPos);
            oucSaveFileDialogPrompt[Index].Name = WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();
            oucSaveFileDialogPrompt[Index].labelPrompt.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString();

            oucSaveFileDialogPrompt[Index].oucTextBoxButton1.textBox1.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString();
            oucSaveFileDialogPrompt[Index].Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

            // Same as the open-file prompt: Value starts as the default because the initial text
            // raises no event.
            WizardVariablesAndTablesForShow.Rows[DTIndex]["Value"] = WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString();

            // Change of the value raises an event - so there needs to be an initial
            // event - the value const DTIndex will know what control is coming from.
            oucSaveFileDialogPrompt[Index].oucTextBoxButton1.OUCTextBoxChanged += new OUCTextBoxEventHandler(this.SaveFileDialogPromptEventHandler);

            // Many times the label will be void. If it is void, get rid of it altogether.
            if (oucSaveFileDialogPrompt[Index].labelPrompt.Text == "")
            {
                oucSaveFileDialogPrompt[Index].labelPrompt.Visible = false;
                oucSaveFileDialogPrompt[Index].oucTextBoxButton1.Top = 0;
                oucSaveFileDialogPrompt[Index].Height = oucSaveFileDialogPrompt[Index].oucTextBoxButton1.Height;
            }

            // If this prompt has a location, size, and anchor, do not use yPos
            // information. Prompts with location information do not get moved.
            if (!SetLocationSizeAnchor(oucSaveFileDialogPrompt[Index],
                                        WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(),
                                        PageNumber))
            {
                yPos = yPos + oucSaveFileDialogPrompt[Index].Height + 1;
            }
            else
            {
                oucSaveFileDialogPrompt[Index].HasLocationSizeAnchor = true;
            }

            tabControl1.TabPages[PageNumber].Controls.Add(oucSaveFileDialogPrompt[Index]);
            Index = Index + 1;
        }
    }
}
