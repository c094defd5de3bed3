/*
 * Builds and shows a DevExpress print preview of a tree grid's data. The outer class copies the
 * source table, or only the selected rows, and recomputes statistics for a selection. When the
 * grid has a tree column it also adds a sort column so rows print in the grid's tree order. It
 * then puts the rows and the statistics into a dataset as "Table1" and "Table2". The nested report
 * class lays out the report in code: header text and comment, page header labels for visible grid
 * columns in display order, detail controls bound to Table1, statistic labels bound to Table2, and
 * a page footer. When a style name is given, page settings, watermark and auto-fit width are
 * restored before the preview opens and written back when the preview form closes, so the two
 * methods share the tool, style name and interface fields.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace VELVETRO
{
    /// <summary>
    /// Holds state that one preview call sets up and that the form-closed handler later reads: the
    /// print tool, the settings key prefix and the settings interface. A later call overwrites
    /// these, so the handler works with the most recently created tool.
    /// </summary>
    public class ORIS_XtraReport
    {
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();

        /// <summary>
        /// Passed to every settings read and write; assigned in XtraReportPrintPreview before the
        /// close handler can use it.
        /// </summary>
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;

        /// <summary>
        /// When true, the report gets a gray bold "Evaluation copy" watermark, and any saved
        /// watermark is not restored over it.
        /// </summary>
        public bool EvaluationCopy;
        private string PrintHeaderComment;
        private string PrintFooterText;

        /// <summary>
        /// Created for each preview; the close handler reads its PrintingSystem to save the current
        /// page settings, watermark and auto-fit value.
        /// </summary>
        private ReportPrintTool tool;
        /// <summary>
        /// An empty string turns off both loading and saving of settings. A non-empty value is
        /// trimmed and used as a key prefix, e.g. "Orders" gives keys "Orders/PageSettings",
        /// "Orders/Watermark" and "Orders/AutoFit" under the section "Report options".
        /// </summary>
        private string StyleNameForSaveSettings;
        
        /// <summary>
        /// SelectedRowsIndex holds row positions in SourceDataTable. AutoIncrementField is the
        /// column index holding the node id and is only read when a selection is given and the grid
        /// has a tree column. The report is built from copies of the source and statistics tables,
        /// so columns and sort order added here stay out of the caller's tables.
        /// </summary>
        public void XtraReportPrintPreview(DataTable SourceDataTable, DataTable FieldTable, DataTable Statistics, TreeGridViewLib.TreeGridView pDataTreeGridView, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, string pPrintHeaderText, string pPrintHeaderComment, string pPrintFooterText, bool ShowStatistic, string pStyleNameForSaveSettings = "", bool ShowCheckBoxInGridPreview = false, int[] SelectedRowsIndex = null, int AutoIncrementField = -1, DataTable StatisticFuncionts = null)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The statistics table is copied so that recomputing it for a selection writes into
            // the copy, not into the caller's table.
            DataTable pStatistics = Statistics.Copy();
            DataSet ds = new DataSet();
            DataTable pSourceDataTable = SourceDataTable.Copy();

            if (SelectedRowsIndex != null)
            {
                // Clone copies only the schema; rows are then added in the order of
                // SelectedRowsIndex. For example {4, 1} gives a table holding source row 4 and
                // then source row 1.
                pSourceDataTable = SourceDataTable.Clone();
                for (int x = 0; x < SelectedRowsIndex.Length; x++)
                {
                    DataRow r = pSourceDataTable.NewRow();
                    r.ItemArray = SourceDataTable.Rows[SelectedRowsIndex[x]].ItemArray;
                    pSourceDataTable.Rows.Add(r);
                }
                if (ShowStatistic)
                {
                    // Statistics are recomputed from the selected rows only, into pStatistics. A
                    // full copy of the source and the StatisticFuncionts table are also passed to
                    // FillStatistics. Without a selection, the statistics table is used as passed
                    // in.
                    DataTable ForStatisticsTable = SourceDataTable.Copy();
                    MyVELVETRO_Tools.FillStatistics(pSourceDataTable, pStatistics, StatisticFuncionts, ForStatisticsTable);
                }
            }
            else
            {
                pSourceDataTable = SourceDataTable.Copy();
            }

            StyleNameForSaveSettings = pStyleNameForSaveSettings;
            MyORIS_Interface = pORIS_Interface;
            PrintHeaderComment = pPrintHeaderComment;
            PrintFooterText = pPrintFooterText;



            // With a tree column, the table's row order does not match what the grid shows. Each
            // row therefore gets a position in "ForXtraReportSort", and the table is re-sorted by
            // it.
            if (pDataTreeGridView.TreeColumnIndex != -1)
            {
                // The sort column is added only if it is not already the last column; any existing
                // values are overwritten in the next loop.
                if (pSourceDataTable.Columns[pSourceDataTable.Columns.Count - 1].ColumnName != "ForXtraReportSort")
                {
                    pSourceDataTable.Columns.Add("ForXtraReportSort", typeof(int));
                }
                foreach (DataRow r in pSourceDataTable.Rows)
                {
                    // -1 marks a row with no tree position. DetailBeforePrintEventHandler cancels
                    // printing of any row still holding -1.
                    r["ForXtraReportSort"] = -1;
                }

                if (SelectedRowsIndex != null)
                {
                    for (int x = 0; x < pSourceDataTable.Rows.Count; x++)
                    {
                        // For a selection, the node id is read from the AutoIncrementField column,
                        // converted with GetIntValue and mapped to its tree index. That index
                        // becomes the row's sort key.
                        var index = pDataTreeGridView.GetTreeIndexByNodeID(MyORIS_Tools.GetIntValue(pSourceDataTable.Rows[x][AutoIncrementField].ToString()));
                        pSourceDataTable.Rows[x]["ForXtraReportSort"] = index;
                    }
                }
                else
                {
                    for (int x = 0; x < pSourceDataTable.Rows.Count; x++)
                    {
                        // Without a selection, x walks grid positions and GetTableIndex maps each
                        // to a table row, which receives x as its sort key. For example, if grid
                        // position 0 shows table row 3, row 3 gets 0. Positions that map to -1 are
                        // skipped, and rows never reached keep -1.
                        var index = pDataTreeGridView.GetTableIndex(x);
                        if (index != -1)
                        {
                            pSourceDataTable.Rows[index]["ForXtraReportSort"] = x;
                        }
                    }
                }
                // The sort is ascending, so rows marked -1 come first. ToTable builds a new table
                // in the sorted order, and that new table replaces pSourceDataTable.
                pSourceDataTable.DefaultView.Sort = "[ForXtraReportSort]";
                pSourceDataTable = pSourceDataTable.DefaultView.ToTable();
            }

            // The report's bindings refer to "Table1" and "Table2", so the two tables must be
            // added in this order. If adding throws, the exception is ignored and the report is
            // still built from the dataset as it stands.
            try
            {
                ds.Tables.Add(pSourceDataTable);
                ds.Tables[0].TableName = "Table1";
                ds.Tables.Add(pStatistics);
                ds.Tables[1].TableName = "Table2";
            }
            catch
            {
            }

            // The report binds to ds. SourceDataTable, FieldTable and pStatistics are passed along
            // as well; the constructor reads column types from FieldTable through GetColumnType.
            MyReport myrep = new MyReport(ds, SourceDataTable, FieldTable, pStatistics, pDataTreeGridView, pPrintHeaderText, pPrintHeaderComment, pPrintFooterText, ShowStatistic, ShowCheckBoxInGridPreview);

            if (EvaluationCopy)
            {
                // This sets the report's own watermark; a watermark restored later is applied to
                // the tool's printing system instead.
                myrep.Watermark.Text = "Evaluation copy";
                myrep.Watermark.ForeColor = Color.Gray;
                myrep.Watermark.Font = new Font(myrep.Watermark.Font.Name, 54, FontStyle.Bold);
            }
            // The tool wraps the report; its PreviewForm and PrintingSystem are what the settings
            // below restore and what the close handler saves.
            tool = new ReportPrintTool(myrep);

            if (StyleNameForSaveSettings != "")
            {
                // The close handler is attached only when a style name is set, so settings are
                // saved only for previews that also load them.
                tool.PreviewForm.FormClosed += PreviewForm_FormClosed;
                // A null result means no page settings have been stored for this style, and the
                // printing system keeps its defaults.
                byte[] PageSettings = MyVELVETRO_Tools.GetSettingBinary("Report options", StyleNameForSaveSettings.Trim() + "/PageSettings", MyORIS_Interface);
                if (PageSettings != null)
                {
                    System.IO.MemoryStream ms_pagesettings = new System.IO.MemoryStream(PageSettings);
                    tool.PrintingSystem.PageSettings.RestoreFromStream(ms_pagesettings);
                }

                // In an evaluation copy the stored watermark is not restored, so the evaluation
                // text set above is kept.
                if (EvaluationCopy == false)
                {
                    byte[] Watermark = MyVELVETRO_Tools.GetSettingBinary("Report options", StyleNameForSaveSettings.Trim() + "/Watermark", MyORIS_Interface);
                    if (Watermark != null)
                    {
                        System.IO.MemoryStream ms_watermark = new System.IO.MemoryStream(Watermark);
                        tool.PrintingSystem.Watermark.RestoreFromStream(ms_watermark);
                    }
                }
                try
                {
                    // The auto-fit page count is stored as text with default "0". If the text does
                    // not parse, the exception is ignored and the document's own value stays.
                    tool.PrintingSystem.Document.AutoFitToPagesWidth = int.Parse(MyVELVETRO_Tools.GetSetting("Report options", StyleNameForSaveSettings.Trim() + "/AutoFit", "0", MyORIS_Interface, true));
                }
                catch
                {
                }
            }
            // The preview is shown only after all settings have been applied. The wait cursor is
            // reset once ShowPreview returns.
            tool.ShowPreview();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Writes the auto-fit count, page settings and watermark back under the same keys that
        /// XtraReportPrintPreview reads, so the next preview with this style name starts from the
        /// current state. The watermark is saved whether or not EvaluationCopy is set.
        /// </summary>
        void PreviewForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (StyleNameForSaveSettings != "")
            {
                // The auto-fit count is stored as a string; the loader parses it back with
                // int.Parse.
                MyVELVETRO_Tools.SetSetting("Report options", StyleNameForSaveSettings.Trim() + "/AutoFit", tool.PrintingSystem.Document.AutoFitToPagesWidth.ToString(), MyORIS_Interface);

                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                tool.PrintingSystem.PageSettings.SaveToStream(ms);
                // Page settings are serialised to a memory stream, and its bytes are stored as a
                // binary setting.
                MyVELVETRO_Tools.SetSettingBinary("Report options", StyleNameForSaveSettings.Trim() + "/PageSettings", ms.ToArray(), MyORIS_Interface);

                System.IO.MemoryStream msWatermark = new System.IO.MemoryStream();
                tool.PrintingSystem.Watermark.SaveToStream(msWatermark);
                MyVELVETRO_Tools.SetSettingBinary("Report options", StyleNameForSaveSettings.Trim() + "/Watermark", msWatermark.ToArray(), MyORIS_Interface);
            }
        }

        /// <summary>
        /// Builds the whole report layout in its constructor from the grid's columns, fonts, widths
        /// and alignments. The detail band repeats once per row of "Table1".
        /// </summary>
        public class MyReport : XtraReport
        {
            private DetailBand Detail;
            private ReportHeaderBand ReportHeader;
            private PageHeaderBand PageHeader;
            private PageFooterBand PageFooter;
            private ReportFooterBand ReportFooter;

            //Подвал и хедер
            private XRLabel XRHeaderComment;
            /// <summary>
            /// This label is separate from the outer class's field of the same name; it is created
            /// only when footer text is given.
            /// </summary>
            private XRLabel PrintFooterText;
            private XRPageInfo PageInfo;

            //Поля строк
            private XRLabel[] Label;
            /// <summary>
            /// Label holds the page header cells, Label2 the detail text cells and Label3 the
            /// statistic cells. Each array is sized by LabelCount, which counts every visible
            /// column, including checkbox and image columns.
            /// </summary>
            private XRLabel[] Label2;
            /// <summary>
            /// Label3 is created only when statistics are shown.
            /// </summary>
            private XRLabel[] Label3;
            private int LabelCount = 0;
            private int LabelIndex = 0;

            //CheckBox
            private XRCheckBox[] checkBox;
            private int CheckBoxCount = 0;
            private int CheckBoxIndex = 0;

            //Image
            private XRPictureBox[] pictureBox;
            private int PictureBoxCount = 0;
            private int PictureBoxIndex = 0;

            /// <summary>
            /// Both arrays are indexed by display position. ColumnTypes is "Lable", "CheckBox" or
            /// "Image", and null where no visible grid column has that display index; such slots
            /// are skipped everywhere. ColumnSequence maps a display position to the grid column
            /// index.
            /// </summary>
            private string[] ColumnTypes;
            private int[] ColumnSequence;
            
            VELVETRO_Tools MyVELVETRO_Tools;

            public MyReport(DataSet SourceTS, DataTable SourceDataTable, DataTable FieldTable, DataTable Statistics, TreeGridViewLib.TreeGridView dataTreeGridView, string HeaderText, string pPrintHeaderComment, string pPrintFooterText, bool ShowStatistic, bool ShowCheckBoxInGridPreview)
            {
                MyVELVETRO_Tools = new VELVETRO_Tools();

                // With DataSource set to the dataset and DataMember set to "Table1", the detail
                // band repeats once per row of Table1.
                DataSource = SourceTS;

                Detail = new DetailBand();
                DataMember = "Table1";
                Detail.HeightF = 10;

                ReportHeader = new ReportHeaderBand();
                PageHeader = new PageHeaderBand();
                PageFooter = new PageFooterBand();
                ReportFooter = new ReportFooterBand();
                ReportHeader.Height = 30;
                PageFooter.Height = 30;
                PageHeader.Height = 30;
                ReportFooter.HeightF = 30;
                ReportFooter.Name = "ReportFooter";

                // The grid's font is copied into every band. Controls without their own font take
                // the font of their band.
                string FontName = dataTreeGridView.Font.Name;
                float FontSize = dataTreeGridView.Font.Size;
                FontStyle qw = dataTreeGridView.Font.Style;

                                
                Detail.Font = new Font(FontName, FontSize, qw);
                ReportHeader.Font = new Font(FontName, FontSize, qw);
                PageHeader.Font = new Font(FontName, FontSize, qw);
                PageFooter.Font = new Font(FontName, FontSize, qw);
                ReportFooter.Font = new Font(FontName, FontSize, qw);
               
                // All five bands are added at once; their heights were set above.
                Bands.AddRange(new Band[] { Detail, ReportHeader, PageHeader, ReportFooter, PageFooter });

         
                // Holds the height of the header label so the header comment can be placed just
                // below it. It stays 0 when there is no header text.
                float ForFirstLabelLocate = 0;
                //Заголовок отчета
                if (HeaderText != "")
                {
                    XRLabel LabelReportHeader = new XRLabel();
                    LabelReportHeader.Text = HeaderText;
                    if (dataTreeGridView.Font != null)
                    {
                        string MyFontName = dataTreeGridView.Font.Name;
                        float MyFontSize = dataTreeGridView.Font.Size;
                        FontStyle MyFontStyle = dataTreeGridView.Font.Style;
                        LabelReportHeader.Font = new Font(MyFontName, MyFontSize, FontStyle.Bold);
                    }

                    // PageWidth is the report's page width, so the header spans the full page.
                    LabelReportHeader.WidthF = PageWidth;

                    ReportHeader.Controls.Add(LabelReportHeader);
                    ForFirstLabelLocate = LabelReportHeader.HeightF;
                }

                //Комментарий заголовка
                if (pPrintHeaderComment != null && pPrintHeaderComment != "")
                {
                    XRHeaderComment = new XRLabel();
                    XRHeaderComment.CanGrow = true;
                    XRHeaderComment.Multiline = true;
                    if (HeaderText != "")
                    {
                        // The comment starts 1 unit below the header label when a header exists;
                        // otherwise it sits at the top of the band.
                        XRHeaderComment.TopF = ForFirstLabelLocate + 1;
                    }
                    XRHeaderComment.WidthF = PageWidth;
                    XRHeaderComment.Text = pPrintHeaderComment;
                    ReportHeader.Controls.Add(XRHeaderComment);
                }

                // Sized by the Table1 column count. A column the grid does not show, such as the
                // added "ForXtraReportSort", leaves a null slot.
                ColumnTypes = new string[SourceTS.Tables[0].Columns.Count];
                ColumnSequence = new int[SourceTS.Tables[0].Columns.Count];

                //Тут мы проходим по всем DisplayIndex
                for (int x = SourceTS.Tables[0].Columns.Count, y = 0; y < x; y++)
                {
                    //Тут мы проходим по всем ColumnIndex
                    for (int i = 0; i < dataTreeGridView.ColumnCount; i++)
                    {
                        //Если DisplayIndex равен y то мы берем ColumnIndex = i
                        if (dataTreeGridView.Columns[i].DisplayIndex == y && dataTreeGridView.Columns[i].Visible)
                        {
                            #region Подсчет общего кол-ва Label и т.д.
                            // For each display position y, this finds the visible grid column i
                            // with that DisplayIndex. Grid column index i is used directly as the
                            // Table1 column index. Every visible column counts toward LabelCount;
                            // the switch only adjusts its type.
                            ColumnTypes[y] = "Lable";
                            LabelCount++;
                            ColumnSequence[y] = i;
                            // Column types other than CheckBox and ImagePicker keep "Lable" and
                            // are printed as text.
                            switch (MyVELVETRO_Tools.GetColumnType(SourceTS.Tables[0], FieldTable, SourceTS.Tables[0].Columns[i].ColumnName, false))
                            {
                                case ColumnEditTypeENUM.CheckBox:
                                    ColumnTypes[y] = "CheckBox";
                                    CheckBoxCount++;

                                    // Null values in a checkbox column are replaced with false
                                    // before binding, so the Checked property receives a boolean.
                                    SetZeroInsteadOfNull(SourceTS, SourceTS.Tables[0].Columns[i].ColumnName);
                                    break;
                                case ColumnEditTypeENUM.ImagePicker:
                                    ColumnTypes[y] = "Image";
                                    PictureBoxCount++;
                                    break;
                            }
                            #endregion
                        }
                    }
                }

                // This is the running x offset: each cell's left edge is the sum of the widths of
                // the visible columns before it. For example, widths 80 and 120 give lefts 0 and
                // 80, and a third column starts at 200.
                float ForLabelHeaderLocate = 0;
                //Рисуем хедер таблицы если он есть
                if (dataTreeGridView.ColumnHeadersVisible)
                {

                    // Header cells are created only when the grid shows column headers; otherwise
                    // the page header band stays empty.
                    Label = new XRLabel[LabelCount];
                    LabelIndex = 0;
                    for (int i = 0; i < ColumnSequence.Length; i++)
                    {
                        if (ColumnTypes[i] != null)
                        {
                            int MyIndex = ColumnSequence[i];
                            Label[LabelIndex] = new XRLabel();
                            Label[LabelIndex].Text = dataTreeGridView.Columns[MyIndex].HeaderText;
                            Label[LabelIndex].WidthF = dataTreeGridView.Columns[MyIndex].Width;
                            Label[LabelIndex].HeightF = dataTreeGridView.ColumnHeadersHeight;
                            Label[LabelIndex].LeftF = ForLabelHeaderLocate;
                            ForLabelHeaderLocate += dataTreeGridView.Columns[MyIndex].Width;
                            Label[LabelIndex].BorderDashStyle = BorderDashStyle.Solid;
                            Label[LabelIndex].Borders = (DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Top);

                            Label[LabelIndex].BackColor = Color.WhiteSmoke;
                            // If the header cell style has no font of its own, the label keeps the
                            // page header band's font.
                            if (dataTreeGridView.Columns[MyIndex].HeaderCell.Style.Font != null)
                            {
                                string MyFontName = dataTreeGridView.Columns[MyIndex].HeaderCell.Style.Font.Name;
                                float MyFontSize = dataTreeGridView.Columns[MyIndex].HeaderCell.Style.Font.Size;
                                FontStyle MyFontStyle = dataTreeGridView.Columns[MyIndex].HeaderCell.Style.Font.Style;
                                Label[LabelIndex].Font = new Font(MyFontName, MyFontSize, MyFontStyle);
                            }

                            Label[LabelIndex].CanGrow = false;

                            // The nine grid alignments map to the matching report alignments. Any
                            // other value, such as NotSet, leaves the label's default alignment.
                            switch (dataTreeGridView.Columns[MyIndex].HeaderCell.Style.Alignment)
                            {
                                case DataGridViewContentAlignment.BottomCenter:
                                    Label[LabelIndex].TextAlignment = TextAlignment.BottomCenter;
                                    break;
                                case DataGridViewContentAlignment.MiddleCenter:
                                    Label[LabelIndex].TextAlignment = TextAlignment.MiddleCenter;
                                    break;
                                case DataGridViewContentAlignment.TopCenter:
                                    Label[LabelIndex].TextAlignment = TextAlignment.TopCenter;
                                    break;
                                case DataGridViewContentAlignment.BottomLeft:
                                    Label[LabelIndex].TextAlignment = TextAlignment.BottomLeft;
                                    break;
                                case DataGridViewContentAlignment.MiddleLeft:
                                    Label[LabelIndex].TextAlignment = TextAlignment.MiddleLeft;
                                    break;
                                case DataGridViewContentAlignment.TopLeft:
                                    Label[LabelIndex].TextAlignment = TextAlignment.TopLeft;
                                    break;
                                case DataGridViewContentAlignment.BottomRight:
                                    Label[LabelIndex].TextAlignment = TextAlignment.BottomRight;
                                    break;
                                case DataGridViewContentAlignment.MiddleRight:
                                    Label[LabelIndex].TextAlignment = TextAlignment.MiddleRight;
                                    break;
                                case DataGridViewContentAlignment.TopRight:
                                    Label[LabelIndex].TextAlignment = TextAlignment.TopRight;
                                    break;
                            }

                            PageHeader.Controls.Add(Label[LabelIndex]);
                            LabelIndex++;
                        }
                    }
                }

                // Only tree reports carry the sort column that the handler reads, so the handler
                // is attached only in that case.
                if (dataTreeGridView.TreeColumnIndex != -1)
                {
                    Detail.BeforePrint += DetailBeforePrintEventHandler;
                }
                
                // Label2 is indexed by LabelIndex, which advances for every visible column. Slots
                // for checkbox and image columns shown as controls therefore stay null.
                Label2 = new XRLabel[LabelCount];

                checkBox = new XRCheckBox[CheckBoxCount];
                pictureBox = new XRPictureBox[PictureBoxCount]; 
                // The x offset is reset so the detail cells line up under the header cells.
                ForLabelHeaderLocate = 0;
                //Чистим оба выших индекса
                LabelIndex = 0;
                CheckBoxIndex = 0;
                for (int i = 0; i < ColumnSequence.Length; i++)
                {
                    if (ColumnTypes[i] != null)
                    {
                        int MyIndex = ColumnSequence[i];
                        // Checkbox controls are created only when ShowCheckBoxInGridPreview is
                        // true. Otherwise a checkbox column falls through to the text label branch
                        // and prints its bound value as text.
                        if (ColumnTypes[i] == "CheckBox" && ShowCheckBoxInGridPreview != false)
                        {
                            checkBox[CheckBoxIndex] = new XRCheckBox();
                            checkBox[CheckBoxIndex].WidthF = dataTreeGridView.Columns[MyIndex].Width;
                            checkBox[CheckBoxIndex].LeftF = ForLabelHeaderLocate;
                            // Left padding of half the width minus 8 roughly centres the box. For
                            // example, a column 100 wide gives 100 / 2 - 8 = 42 (integer
                            // division).
                            int padWidth = dataTreeGridView.Columns[MyIndex].Width / 2 - 8;
                            checkBox[CheckBoxIndex].Padding = new PaddingInfo(padWidth, 0, 0, 0);
                            checkBox[CheckBoxIndex].BorderDashStyle = BorderDashStyle.Solid;
                            checkBox[CheckBoxIndex].Borders = (DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Top);
                            checkBox[CheckBoxIndex].BorderColor = Color.Gainsboro;
                            checkBox[CheckBoxIndex].BorderWidth = 1;
                            
                            // The binding path "Table1.<column name>" must match the dataset table
                            // name set in XtraReportPrintPreview.
                            checkBox[CheckBoxIndex].DataBindings.Add("Checked", null, "Table1." + SourceTS.Tables[0].Columns[MyIndex].ColumnName);
                            Detail.Controls.Add(checkBox[CheckBoxIndex]);
                            CheckBoxIndex++;

                            // The column is searched for null values, and any found are set to
                            // false before the report prints.
                            DataRow[] drs = SourceTS.Tables[0].Select("[" + SourceTS.Tables[0].Columns[MyIndex].ColumnName + "] IS NULL");

                            if (drs.Length > 0)
                            {
                                for (int j = 0; j < drs.Length; j++)
                                {
                                    drs[j][SourceTS.Tables[0].Columns[MyIndex].ColumnName] = false;
                                }
                            }

                        }
                        else if (ColumnTypes[i] == "Image")
                        {
                            // Image columns are always shown as a picture box bound to the Image
                            // property, whatever ShowCheckBoxInGridPreview is.
                            pictureBox[PictureBoxIndex] = new XRPictureBox();
                            pictureBox[PictureBoxIndex].WidthF = dataTreeGridView.Columns[MyIndex].Width;
                            pictureBox[PictureBoxIndex].LeftF = ForLabelHeaderLocate;
                            pictureBox[PictureBoxIndex].ImageAlignment = ImageAlignment.MiddleCenter;
                            pictureBox[PictureBoxIndex].BorderDashStyle = BorderDashStyle.Solid;
                            pictureBox[PictureBoxIndex].Borders = (DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Top);
                            pictureBox[PictureBoxIndex].BorderColor = Color.Gainsboro;
                            pictureBox[PictureBoxIndex].BorderWidth = 1;
                            pictureBox[PictureBoxIndex].DataBindings.Add("Image", null, "Table1." + SourceTS.Tables[0].Columns[MyIndex].ColumnName);
                            Detail.Controls.Add(pictureBox[PictureBoxIndex]);
                            PictureBoxIndex++;
                        }
                        else
                        {
                            Label2[LabelIndex] = new XRLabel();
                            Label2[LabelIndex].WidthF = dataTreeGridView.Columns[MyIndex].Width;
                            Label2[LabelIndex].LeftF = ForLabelHeaderLocate;
                            Label2[LabelIndex].BorderDashStyle = BorderDashStyle.Solid;
                            Label2[LabelIndex].Borders = (DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Top);
                            Label2[LabelIndex].BorderColor = Color.Gainsboro;
                            Label2[LabelIndex].BorderWidth = 1;
                            //Если тип текущей колонки является деревом
                            if (dataTreeGridView.TreeColumnIndex == MyIndex && MyVELVETRO_Tools.IsColumnExists(SourceTS.Tables[0], "Level"))
                            {
                                Label2[LabelIndex].Name = SourceTS.Tables[0].Columns[MyIndex].ColumnName;
                                Label2[LabelIndex].BeforePrint += LabelPrintEventHandler;
                            }
                            
                            // Without a column font, the label keeps the detail band's font copied
                            // from the grid.
                            if (dataTreeGridView.Columns[MyIndex].DefaultCellStyle.Font != null)
                            {

                                string MyFontName = dataTreeGridView.Columns[MyIndex].DefaultCellStyle.Font.Name;
                                float MyFontSize = dataTreeGridView.Columns[MyIndex].DefaultCellStyle.Font.Size;
                                FontStyle MyFontStyle = dataTreeGridView.Columns[MyIndex].DefaultCellStyle.Font.Style;
                                Label2[LabelIndex].Font = new Font(MyFontName, MyFontSize, MyFontStyle);

                            }


                            // The grid's format string is wrapped as a composite format; for
                            // example "N2" becomes "{0:N2}". An empty format binds the raw value.
                            String Format = dataTreeGridView.Columns[MyIndex].DefaultCellStyle.Format;
                            if (Format == "")
                            {
                                Label2[LabelIndex].DataBindings.Add("Text", null, "Table1." + SourceTS.Tables[0].Columns[MyIndex].ColumnName);
                            }
                            else
                            {
                                Format = "{0:" + Format.Trim() + "}";
                                Label2[LabelIndex].DataBindings.Add("Text", null, "Table1." + SourceTS.Tables[0].Columns[MyIndex].ColumnName, Format);
                            }

                            // Wrapping cells may grow taller. Other cells keep a fixed height and
                            // are anchored top and bottom, so they stretch with the band and their
                            // borders stay aligned.
                            if (dataTreeGridView.Columns[MyIndex].DefaultCellStyle.WrapMode == DataGridViewTriState.True)
                            {
                                Label2[LabelIndex].CanGrow = true;
                            }
                            else
                            {
                                Label2[LabelIndex].CanGrow = false;
                                Label2[LabelIndex].AnchorVertical = VerticalAnchorStyles.Both;
                            }

                            switch (dataTreeGridView.Columns[MyIndex].DefaultCellStyle.Alignment)
                            {
                                case DataGridViewContentAlignment.BottomCenter:
                                    Label2[LabelIndex].TextAlignment = TextAlignment.BottomCenter;
                                    break;
                                case DataGridViewContentAlignment.MiddleCenter:
                                    Label2[LabelIndex].TextAlignment = TextAlignment.MiddleCenter;
                                    break;
                                case DataGridViewContentAlignment.TopCenter:
                                    Label2[LabelIndex].TextAlignment = TextAlignment.TopCenter;
                                    break;
                                case DataGridViewContentAlignment.BottomLeft:
                                    Label2[LabelIndex].TextAlignment = TextAlignment.BottomLeft;
                                    break;
                                case DataGridViewContentAlignment.MiddleLeft:
                                    Label2[LabelIndex].TextAlignment = TextAlignment.MiddleLeft;
                                    break;
                                case DataGridViewContentAlignment.TopLeft:
                                    Label2[LabelIndex].TextAlignment = TextAlignment.TopLeft;
                                    break;
                                case DataGridViewContentAlignment.BottomRight:
                                    Label2[LabelIndex].TextAlignment = TextAlignment.BottomRight;
                                    break;
                                case DataGridViewContentAlignment.MiddleRight:
                                    Label2[LabelIndex].TextAlignment = TextAlignment.MiddleRight;
                                    break;
                                case DataGridViewContentAlignment.TopRight:
                                    Label2[LabelIndex].TextAlignment = TextAlignment.TopRight;
                                    break;
                            }
                            Detail.Controls.Add(Label2[LabelIndex]);
                        }

                        // The offset and index advance for every visible column, whatever control
                        // was created, keeping detail cells aligned with the header cells.
                        ForLabelHeaderLocate += dataTreeGridView.Columns[MyIndex].Width;
                        LabelIndex++;
                    }
                }


                // Statistics print once in the report footer as a row of cells aligned with the
                // columns above.
                if (ShowStatistic)
                {
                    Label3 = new XRLabel[LabelCount];
                    ForLabelHeaderLocate = 0;
                    LabelIndex = 0;
                    for (int i = 0; i < ColumnSequence.Length; i++)
                    {
                        if (ColumnTypes[i] != null)
                        {
                            //Статистика
                            int MyIndex = ColumnSequence[i];
                            Label3[LabelIndex] = new XRLabel();
                            Label3[LabelIndex].WidthF = dataTreeGridView.Columns[MyIndex].Width;
                            Label3[LabelIndex].LeftF = ForLabelHeaderLocate;
                            ForLabelHeaderLocate += dataTreeGridView.Columns[MyIndex].Width;
                            Label3[LabelIndex].BorderDashStyle = BorderDashStyle.Solid;
                            Label3[LabelIndex].Borders = (DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Top);
                            Label3[LabelIndex].BorderWidth = 1;

                            Label3[LabelIndex].BackColor = Color.WhiteSmoke;
                            if (dataTreeGridView.Columns[MyIndex].DefaultCellStyle.Font != null)
                            {
                                string MyFontName = dataTreeGridView.Columns[MyIndex].DefaultCellStyle.Font.Name;
                                float MyFontSize = dataTreeGridView.Columns[MyIndex].DefaultCellStyle.Font.Size;
                                FontStyle MyFontStyle = dataTreeGridView.Columns[MyIndex].DefaultCellStyle.Font.Style;
                                Label3[LabelIndex].Font = new Font(MyFontName, MyFontSize, MyFontStyle);

                            }

                            String Format = dataTreeGridView.Columns[MyIndex].DefaultCellStyle.Format;
                            if (Format == "")
                            {
                                // Statistic cells bind to the Table2 column at the same index
                                // MyIndex, so the statistics table must have its columns in the
                                // same positions as the source table.
                                Label3[LabelIndex].DataBindings.Add("Text", null, "Table2." + SourceTS.Tables[1].Columns[MyIndex].ColumnName);
                            }
                            else
                            {
                                Format = "{0:" + Format.Trim() + "}";
                                Label3[LabelIndex].DataBindings.Add("Text", null, "Table2." + SourceTS.Tables[1].Columns[MyIndex].ColumnName, Format);
                            }

                            switch (dataTreeGridView.Columns[MyIndex].DefaultCellStyle.Alignment)
                            {
                                case DataGridViewContentAlignment.BottomCenter:
                                    Label3[LabelIndex].TextAlignment = TextAlignment.BottomCenter;
                                    break;
                                case DataGridViewContentAlignment.MiddleCenter:
                                    Label3[LabelIndex].TextAlignment = TextAlignment.MiddleCenter;
                                    break;
                                case DataGridViewContentAlignment.TopCenter:
                                    Label3[LabelIndex].TextAlignment = TextAlignment.TopCenter;
                                    break;
                                case DataGridViewContentAlignment.BottomLeft:
                                    Label3[LabelIndex].TextAlignment = TextAlignment.BottomLeft;
                                    break;
                                case DataGridViewContentAlignment.MiddleLeft:
                                    Label3[LabelIndex].TextAlignment = TextAlignment.MiddleLeft;
                                    break;
                                case DataGridViewContentAlignment.TopLeft:
                                    Label3[LabelIndex].TextAlignment = TextAlignment.TopLeft;
                                    break;
                                case DataGridViewContentAlignment.BottomRight:
                                    Label3[LabelIndex].TextAlignment = TextAlignment.BottomRight;
                                    break;
                                case DataGridViewContentAlignment.MiddleRight:
                                    Label3[LabelIndex].TextAlignment = TextAlignment.MiddleRight;
                                    break;
                                case DataGridViewContentAlignment.TopRight:
                                    Label3[LabelIndex].TextAlignment = TextAlignment.TopRight;
                                    break;
                            }
                            // Each statistic cell has a WhiteSmoke background, matching the header
                            // cells.
                            ReportFooter.Controls.Add(Label3[LabelIndex]);
                            LabelIndex++;
                        }
                    }
                }

                //Футер
                PageInfo = new XRPageInfo();
                // The page info goes at the left of the page footer; the footer text is placed to
                // its right.
                PageInfo.AnchorHorizontal = HorizontalAnchorStyles.Left;
                PageFooter.Controls.Add(PageInfo);
                
                if (pPrintFooterText != "")
                {
                    PrintFooterText = new XRLabel();

                    // The footer text starts 2 units after the page info's right edge.
                    PrintFooterText.LeftF = PageInfo.WidthF + 2;
                    PrintFooterText.Text = pPrintFooterText;
                    PrintFooterText.WidthF = PageWidth - 10;
                    if (dataTreeGridView.Font != null)
                    {
                        string MyFontName = dataTreeGridView.Font.Name;
                        FontStyle MyFontStyle = dataTreeGridView.Font.Style;
                        // Only the grid font's name is used; size is fixed at 7 and the style is
                        // always Regular. Tahoma is used when the grid has no font.
                        PrintFooterText.Font = new Font(MyFontName, 7F, FontStyle.Regular);
                    }
                    else
                    {
                        PrintFooterText.Font = new Font("Tahoma", 7F, FontStyle.Regular);
                    }
                    PageFooter.Controls.Add(PrintFooterText);
                }
            }

            /// <summary>
            /// Writes false, not zero, into each DBNull cell of the named column in the dataset's
            /// first table, so a checkbox binding always receives a boolean.
            /// </summary>
            private void SetZeroInsteadOfNull(DataSet SoutTS, string ColName)
            {
                for (int x = 0; x < SoutTS.Tables[0].Rows.Count; x++)
                {
                    if (SoutTS.Tables[0].Rows[x][ColName] == DBNull.Value)
                    {
                        SoutTS.Tables[0].Rows[x][ColName] = false;
                    }
                }
            }

            /// <summary>
            /// Prefixes the tree column's text with 4 spaces per level of the current row. For
            /// example, Level 2 gives 8 spaces. If Level is missing or not a number, the exception
            /// is ignored and the text prints unindented.
            /// </summary>
            private void LabelPrintEventHandler(object sender, System.Drawing.Printing.PrintEventArgs e)
            {
                try
                {
                    var pLabel = ((DevExpress.XtraReports.UI.XRLabel)(sender));
                    //Задаем отступ
                    string forCounter = new string(' ', 4 * int.Parse(GetCurrentColumnValue("Level").ToString()));
                    pLabel.Text = forCounter + pLabel.Text;
                }
                catch { }
            }

            void DetailBeforePrintEventHandler(object sender, System.Drawing.Printing.PrintEventArgs e)
            {
                // Reads the current row's sort key. Rows left at -1 had no tree position, and
                // cancelling BeforePrint keeps them out of the printout; the ascending sort places
                // them first.
                var oCurIndex = int.Parse(GetCurrentColumnValue("ForXtraReportSort").ToString());

                if (oCurIndex == -1)
                {
                    e.Cancel = true;
                }
            }
        }
    }
}
