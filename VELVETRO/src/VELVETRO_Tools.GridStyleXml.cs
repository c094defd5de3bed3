/*
 * Serializes a TreeGridView's layout and appearance into an XML string, and reads parts of such
 * XML back. GetGridStyle builds a Style root whose attributes hold the flags passed in. It can add
 * a GridStyle section for grid-wide fonts, colors and headers, and a ColumnStyle section with one
 * Column element per grid column. GetNotVisibleColumnFromStyle and
 * GetColumnsByDisplayIndexFromStyle read those Column elements back into name arrays, the same
 * shape ReorderAndRemoveTableColumns takes for its optional arrays when no grid is passed.
 * SetChartDescription flags rows of a description table from chart XML, and ExistInArrey is the
 * membership test used when removing columns.
 */
using System;
using System.Collections.Generic;
using OA_BusinessObject;
using GalmeBex;
using DevExpress.XtraReports.UI;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using DevExpress.Data.Filtering;
using DevExpress.XtraPrinting;
using System.Globalization;
using TreeGridViewLib;

namespace VELVETRO
{
    public partial class VELVETRO_Tools
    {
               
        /// <summary>
        /// Builds the style XML in one pass over the grid and returns it as a string. The root
        /// always carries ShowStatistic, ShowCollapsedTree, ShowCheckBoxInGridPreview,
        /// ShowCollapsLevel and FullRowSelect. _GetGridStyle and _GetColumnStyle each decide
        /// whether their whole section is written, so a call with both false returns only the
        /// declaration and an empty Style element with attributes. Booleans are written with
        /// bool.ToString, giving "True" or "False", which is the form bool.Parse expects in the
        /// reader methods below.
        /// </summary>
        public string GetGridStyle(TreeGridViewLib.TreeGridView _dataGridView, 
                                            DataTable _StatisticFunctions,
                                            bool _ShowRowHeadeNumber, int _EvenRowBackColor,
                                            string _TreeColumnName, 
                                            string _ImageColumnNameForTreeColumn, 
                                            bool _ShowSataistic, bool _GetGridStyle, bool _GetColumnStyle, bool _GetSortSQL_WhereFilterStat,
                                            bool _ShowCollapsedTree, bool _ShowCheckBoxInGridPreview, decimal _CollapsLevel)
        {            
         
            System.Globalization.NumberFormatInfo numberFormatInfo = CultureInfo.CurrentUICulture.NumberFormat;
            string decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
            
            // Reused for every column in the column loop and reset to empty at the start of each
            // column, so one column's null text cannot carry over to the next.
            string sNull = "";

            XmlDocument doc = new XmlDocument();
            XmlDeclaration xmldecl;
            // Declares version 1.0 only; passing null for encoding and standalone leaves both
            // attributes out of the declaration that OuterXml returns.
            xmldecl = doc.CreateXmlDeclaration("1.0", null, null);
            doc.AppendChild(xmldecl);


            XmlElement XmlRoot = doc.CreateElement("Style");
            
           
            XmlRoot.SetAttribute("ShowStatistic", _ShowSataistic.ToString());
            XmlRoot.SetAttribute("ShowCollapsedTree", _ShowCollapsedTree.ToString());
            XmlRoot.SetAttribute("ShowCheckBoxInGridPreview", _ShowCheckBoxInGridPreview.ToString());

            // The decimal is written with its default ToString, so a level of 2 is stored as "2".
            XmlRoot.SetAttribute("ShowCollapsLevel", _CollapsLevel.ToString());
            
            // Only FullRowSelect mode maps to True; every other selection mode, such as CellSelect
            // or RowHeaderSelect, is stored as False, so the specific non-full mode is not kept.
            if (_dataGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
            {
                XmlRoot.SetAttribute("FullRowSelect", (true).ToString());
            }
            else
            {
                XmlRoot.SetAttribute("FullRowSelect", (false).ToString());
            }


            // The root is attached to the document here, before any section is built; child
            // sections are appended to XmlRoot afterwards and still end up inside the document.
            doc.AppendChild(XmlRoot);

            if (_GetGridStyle)
            {
                   //************  Store Grid style ************
              
                XmlElement XmlGridStyle = doc.CreateElement("GridStyle");
                XmlRoot.AppendChild(XmlGridStyle);

                XmlElement XmlGridFont = doc.CreateElement("Font");
                XmlElement XmlColumnHeader;
                XmlElement XmlColumnHeaderFont;
                XmlElement XmlColumnHeaderColor;
                XmlElement XmlGrid;
                XmlElement XmlGridFontStyle;
                XmlElement XmlGridColorStyle;
                XmlElement XmlRow;
                XmlElement XmlRowHeader;
                XmlElement XmlRowHeaderFont;
                XmlElement XmlRowHeaderColor;

                // When the grid has no font, an empty Font element is still appended below, so a
                // reader finds the element but none of its attributes.
                if (_dataGridView.Font != null)
                {
                    XmlGridFont.SetAttribute("Name", _dataGridView.Font.Name);
                    // Replacing a comma with a dot turns a culture-formatted size such as "8,25"
                    // into "8.25", so the stored size does not depend on the culture's decimal
                    // separator.
                    XmlGridFont.SetAttribute("Size", _dataGridView.Font.Size.ToString().Replace(",", "."));
                    XmlGridFont.SetAttribute("Strikeout", _dataGridView.Font.Strikeout.ToString());
                    XmlGridFont.SetAttribute("Underline", _dataGridView.Font.Underline.ToString());
                    XmlGridFont.SetAttribute("Bold", _dataGridView.Font.Bold.ToString());
                    XmlGridFont.SetAttribute("Italic", _dataGridView.Font.Italic.ToString());                    
                }
                XmlGridStyle.AppendChild(XmlGridFont);
                XmlElement XmlTreeColumn = doc.CreateElement("TreeColumnName");

                // Null names are turned into empty strings so both tree attributes are always
                // present and SetAttribute always receives a string.
                if (_TreeColumnName == null)
                {
                    _TreeColumnName = "";
                }

                XmlTreeColumn.SetAttribute("TreeColumnName", _TreeColumnName.ToString());

                if (_ImageColumnNameForTreeColumn == null)
                {
                    _ImageColumnNameForTreeColumn = "";
                }
                XmlTreeColumn.SetAttribute("ImageColumnNameForTreeColumn", _ImageColumnNameForTreeColumn.ToString());
                XmlGridStyle.AppendChild(XmlTreeColumn);

                XmlColumnHeader = doc.CreateElement("ColumnHeader");
                XmlColumnHeader.SetAttribute("HeadersVisible", _dataGridView.ColumnHeadersVisible.ToString());
                XmlColumnHeader.SetAttribute("Alignment", _dataGridView.ColumnHeadersDefaultCellStyle.Alignment.ToString());
                XmlColumnHeader.SetAttribute("Height", _dataGridView.ColumnHeadersHeight.ToString());
                XmlColumnHeader.SetAttribute("BorderStyle", _dataGridView.ColumnHeadersBorderStyle.ToString());
                XmlColumnHeader.SetAttribute("ColumnHeadersHeightSizeMode", _dataGridView.ColumnHeadersHeightSizeMode.ToString());

                // Only EnableAlwaysIncludeHeaderText counts as including headers; other copy
                // modes, including EnableWithAutoHeaderText, are stored as False.
                if (_dataGridView.ClipboardCopyMode == DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText)
                {
                    XmlColumnHeader.SetAttribute("ClipboardCopyIncludeHeader", (true).ToString());
                }
                else
                {
                    XmlColumnHeader.SetAttribute("ClipboardCopyIncludeHeader", (false).ToString());
                }

                XmlGridStyle.AppendChild(XmlColumnHeader);

                XmlColumnHeaderFont = doc.CreateElement("ColumnHeaderFont");
                if (_dataGridView.ColumnHeadersDefaultCellStyle.Font != null)
                {
                    XmlColumnHeaderFont.SetAttribute("Name", _dataGridView.ColumnHeadersDefaultCellStyle.Font.Name);
                    XmlColumnHeaderFont.SetAttribute("Size", _dataGridView.ColumnHeadersDefaultCellStyle.Font.Size.ToString().Replace(",", "."));
                    XmlColumnHeaderFont.SetAttribute("Strikeout", _dataGridView.ColumnHeadersDefaultCellStyle.Font.Strikeout.ToString());
                    XmlColumnHeaderFont.SetAttribute("Underline", _dataGridView.ColumnHeadersDefaultCellStyle.Font.Underline.ToString());
                    XmlColumnHeaderFont.SetAttribute("Bold", _dataGridView.ColumnHeadersDefaultCellStyle.Font.Bold.ToString());
                    XmlColumnHeaderFont.SetAttribute("Italic", _dataGridView.ColumnHeadersDefaultCellStyle.Font.Italic.ToString());
                }
                XmlGridStyle.AppendChild(XmlColumnHeaderFont);

                XmlColumnHeaderColor = doc.CreateElement("ColumnHeaderColor");
                Color forecolor1 = _dataGridView.ColumnHeadersDefaultCellStyle.ForeColor;
                // Colors are stored as the signed 32-bit ARGB integer in decimal text; for
                // example, opaque white (0xFFFFFFFF) is written as "-1", and Color.FromArgb can
                // turn it back into a Color.
                XmlColumnHeaderColor.SetAttribute("ForeColor", _dataGridView.ColumnHeadersDefaultCellStyle.ForeColor.ToArgb().ToString());
                Color backcolor1 = _dataGridView.ColumnHeadersDefaultCellStyle.BackColor;
                XmlColumnHeaderColor.SetAttribute("BackColor", _dataGridView.ColumnHeadersDefaultCellStyle.BackColor.ToArgb().ToString());
                XmlGridStyle.AppendChild(XmlColumnHeaderColor);

                XmlGrid = doc.CreateElement("Grid");
                XmlGrid.SetAttribute("BorderStyle", _dataGridView.CellBorderStyle.ToString());
                XmlGridStyle.AppendChild(XmlGrid);

                XmlGridFontStyle = doc.CreateElement("GridFont");
                if (_dataGridView.RowsDefaultCellStyle.Font != null)
                {
                    XmlGridFontStyle.SetAttribute("Name", _dataGridView.RowsDefaultCellStyle.Font.Name);
                    XmlGridFontStyle.SetAttribute("Size", _dataGridView.RowsDefaultCellStyle.Font.Size.ToString().Replace(",", "."));
                    XmlGridFontStyle.SetAttribute("Strikeout", _dataGridView.RowsDefaultCellStyle.Font.Strikeout.ToString());
                    XmlGridFontStyle.SetAttribute("Underline", _dataGridView.RowsDefaultCellStyle.Font.Underline.ToString());
                    XmlGridFontStyle.SetAttribute("Bold", _dataGridView.RowsDefaultCellStyle.Font.Bold.ToString());
                    XmlGridFontStyle.SetAttribute("Italic", _dataGridView.RowsDefaultCellStyle.Font.Italic.ToString());
                }
                XmlGridStyle.AppendChild(XmlGridFontStyle);

                XmlGridColorStyle = doc.CreateElement("GridColor");

                Color forecolor = _dataGridView.RowsDefaultCellStyle.ForeColor;
                XmlGridColorStyle.SetAttribute("ForeColor", _dataGridView.RowsDefaultCellStyle.ForeColor.ToArgb().ToString());
                Color backcolor = _dataGridView.RowsDefaultCellStyle.BackColor;
                XmlGridColorStyle.SetAttribute("BackColor", _dataGridView.RowsDefaultCellStyle.BackColor.ToArgb().ToString());

                Color selectionforecolor = _dataGridView.RowsDefaultCellStyle.SelectionForeColor;
                XmlGridColorStyle.SetAttribute("SelectionForeColor", _dataGridView.RowsDefaultCellStyle.SelectionForeColor.ToArgb().ToString());
                Color selectionbackcolor = _dataGridView.RowsDefaultCellStyle.SelectionBackColor;
                XmlGridColorStyle.SetAttribute("SelectionBackColor", _dataGridView.RowsDefaultCellStyle.SelectionBackColor.ToArgb().ToString());
                // Reading GridColor and BackgroundColor is wrapped separately, so if either
                // throws, only that attribute is left out and the rest of the GridColor element is
                // still written.
                try
                {
                    Color colorGrid = _dataGridView.GridColor;
                    XmlGridColorStyle.SetAttribute("GridColor", _dataGridView.GridColor.ToArgb().ToString());
                }
                catch { }
                try
                {
                    Color colorgridbackground = _dataGridView.BackgroundColor;
                    
                    XmlGridColorStyle.SetAttribute("BackgroundColor", _dataGridView.BackgroundColor.ToArgb().ToString());
                }
                catch { }
                XmlGridStyle.AppendChild(XmlGridColorStyle);

                XmlRow = doc.CreateElement("Row");
                XmlRow.SetAttribute("AutoSizeRowsMode", _dataGridView.AutoSizeRowsMode.ToString());
                // The row height comes from the current row. With no current row, the first row
                // with Index 0 is used instead. When the grid has no rows at all, the Height
                // attribute is omitted.
                if (_dataGridView.CurrentRow != null)
                {
                    XmlRow.SetAttribute("Height", _dataGridView.CurrentRow.Height.ToString());
                }
                else
                {
                    try
                    {
                        foreach (DataGridViewRow dr in _dataGridView.Rows)
                        {
                            if (dr.Index == 0)
                            {
                                XmlRow.SetAttribute("Height", dr.Height.ToString());
                                break;
                            }
                        }
                    }
                    catch { }
                }
                // This value comes from the parameter and is not read from the grid, so it is
                // stored exactly as the caller passed it.
                XmlRow.SetAttribute("EvenRowBackColor", _EvenRowBackColor.ToString());
                XmlGridStyle.AppendChild(XmlRow);

                XmlRowHeader = doc.CreateElement("RowHeader");
                XmlRowHeader.SetAttribute("Visible", _dataGridView.RowHeadersVisible.ToString());
                // Row numbering is read from the grid's own EnableRowNumbering property.
                XmlRowHeader.SetAttribute("ShowRowHeadeNumber", _dataGridView.EnableRowNumbering.ToString());
                XmlRowHeader.SetAttribute("Width", _dataGridView.RowHeadersWidth.ToString());
                XmlRowHeader.SetAttribute("BorderStyle", _dataGridView.RowHeadersBorderStyle.ToString());
                XmlGridStyle.AppendChild(XmlRowHeader);

                XmlRowHeaderFont = doc.CreateElement("RowHeaderFont");
                if (_dataGridView.RowHeadersDefaultCellStyle.Font != null)
                {
                    XmlRowHeaderFont.SetAttribute("Name", _dataGridView.RowHeadersDefaultCellStyle.Font.Name);
                    XmlRowHeaderFont.SetAttribute("Size", _dataGridView.RowHeadersDefaultCellStyle.Font.Size.ToString().Replace(",", "."));
                    XmlRowHeaderFont.SetAttribute("Strikeout", _dataGridView.RowHeadersDefaultCellStyle.Font.Strikeout.ToString());
                    XmlRowHeaderFont.SetAttribute("Underline", _dataGridView.RowHeadersDefaultCellStyle.Font.Underline.ToString());
                    XmlRowHeaderFont.SetAttribute("Bold", _dataGridView.RowHeadersDefaultCellStyle.Font.Bold.ToString());
                    XmlRowHeaderFont.SetAttribute("Italic", _dataGridView.RowHeadersDefaultCellStyle.Font.Italic.ToString());
                }
                XmlGridStyle.AppendChild(XmlRowHeaderFont);
                XmlRowHeaderColor = doc.CreateElement("RowHeaderColor");

                XmlRowHeaderColor.SetAttribute("ForeColor", _dataGridView.RowHeadersDefaultCellStyle.ForeColor.ToArgb().ToString());
                XmlRowHeaderColor.SetAttribute("BackColor", _dataGridView.RowHeadersDefaultCellStyle.BackColor.ToArgb().ToString());
                XmlRowHeaderColor.SetAttribute("SelectionForeColor", _dataGridView.RowHeadersDefaultCellStyle.SelectionForeColor.ToArgb().ToString());
                XmlRowHeaderColor.SetAttribute("SelectionBackColor", _dataGridView.RowHeadersDefaultCellStyle.SelectionBackColor.ToArgb().ToString());
                XmlGridStyle.AppendChild(XmlRowHeaderColor);
            }
            if (_GetColumnStyle)
            {

                XmlElement XmlColumnStyle = doc.CreateElement("ColumnStyle");
                XmlRoot.AppendChild(XmlColumnStyle);
                XmlElement XmlAutoSizeColumns = doc.CreateElement("AutoSizeColumnsMode");
                XmlAutoSizeColumns.SetAttribute("AutoSizeColumnsMode", _dataGridView.AutoSizeColumnsMode.ToString());
                XmlColumnStyle.AppendChild(XmlAutoSizeColumns);
                //************  Store Columns style ************ 

                XmlElement XmlColumn ;
                XmlElement XmlColumnHeaderStyle ; //Header
                XmlElement XmlColumnHeaderFont ;
                XmlElement XmlColumnHeaderColor ;
                XmlElement XmlColumnStyleAlignment ; //Grid
                XmlElement XmlColumnStyleFont ;
                XmlElement XmlColumnStyleColor ;   

                // Columns are written in their collection order, not their on-screen order;
                // on-screen order is kept only in each column's DisplayIndex attribute, which
                // GetColumnsByDisplayIndexFromStyle later uses to rebuild it.
                for (int i = 0; i < _dataGridView.Columns.Count; i++)
                {                    
                    XmlColumn = doc.CreateElement("Column");
                    
                    // The Name and Visible attributes written here are the ones both reader
                    // methods below require on every Column element; DisplayIndex is also required
                    // by GetColumnsByDisplayIndexFromStyle.
                    XmlColumn.SetAttribute("Name", _dataGridView.Columns[i].Name.ToString());
                    XmlColumn.SetAttribute("Visible", _dataGridView.Columns[i].Visible.ToString());
                    XmlColumn.SetAttribute("Frozen", _dataGridView.Columns[i].Frozen.ToString());  
                    XmlColumn.SetAttribute("DisplayIndex", _dataGridView.Columns[i].DisplayIndex.ToString());
                    XmlColumn.SetAttribute("Width", _dataGridView.Columns[i].Width.ToString());


                    // ImageLayout is written only for image columns, so it is absent from every
                    // other Column element.
                    if (_dataGridView.Columns[i] is DataGridViewImageColumn)
                    {
                        XmlColumn.SetAttribute("ImageLayout", ((DataGridViewImageColumn)_dataGridView.Columns[i]).ImageLayout.ToString());  
                    }


                    //*********************** Header ***********************
                    XmlColumnHeaderStyle = doc.CreateElement("Header");
                    XmlColumnHeaderStyle.SetAttribute("Alignment", _dataGridView.Columns[i].HeaderCell.Style.Alignment.ToString());
                    XmlColumn.AppendChild(XmlColumnHeaderStyle);

                    XmlColumnHeaderFont = doc.CreateElement("HeaderFont");
                    if (_dataGridView.Columns[i].HeaderCell.Style.Font != null)
                    {
                        XmlColumnHeaderFont.SetAttribute("Name", _dataGridView.Columns[i].HeaderCell.Style.Font.Name);
                        XmlColumnHeaderFont.SetAttribute("Size", _dataGridView.Columns[i].HeaderCell.Style.Font.Size.ToString().Replace(",", "."));
                        XmlColumnHeaderFont.SetAttribute("Strikeout", _dataGridView.Columns[i].HeaderCell.Style.Font.Strikeout.ToString());
                        XmlColumnHeaderFont.SetAttribute("Underline", _dataGridView.Columns[i].HeaderCell.Style.Font.Underline.ToString());
                        XmlColumnHeaderFont.SetAttribute("Bold", _dataGridView.Columns[i].HeaderCell.Style.Font.Bold.ToString());
                        XmlColumnHeaderFont.SetAttribute("Italic", _dataGridView.Columns[i].HeaderCell.Style.Font.Italic.ToString());
                    }
                    XmlColumn.AppendChild(XmlColumnHeaderFont);

                    XmlColumnHeaderColor = doc.CreateElement("HeaderColor");
                    XmlColumnHeaderColor.SetAttribute("ForeColor", _dataGridView.Columns[i].HeaderCell.Style.ForeColor.ToArgb().ToString());
                    XmlColumnHeaderColor.SetAttribute("BackColor", _dataGridView.Columns[i].HeaderCell.Style.BackColor.ToArgb().ToString());
                    XmlColumn.AppendChild(XmlColumnHeaderColor);


                    //*********************** Grid ***********************
                    XmlColumnStyleAlignment = doc.CreateElement("Grid");
                    XmlColumnStyleAlignment.SetAttribute("Alignment", _dataGridView.Columns[i].DefaultCellStyle.Alignment.ToString());
                    XmlColumnStyleAlignment.SetAttribute("WrapMode", _dataGridView.Columns[i].DefaultCellStyle.WrapMode.ToString());
                    XmlColumnStyleAlignment.SetAttribute("Format", _dataGridView.Columns[i].DefaultCellStyle.Format.ToString());
                    // The statistic function text comes from GetStatFuncForField, looked up by
                    // this column's name in the _StatisticFunctions table.
                    XmlColumnStyleAlignment.SetAttribute("StatisticFunction", GetStatFuncForField(_StatisticFunctions, _dataGridView.Columns[i].Name.ToString()));
                    
                    sNull = "";
                    // A null NullValue and one whose text is empty both end up as an empty
                    // NullValue attribute, so the two cases cannot be told apart in the XML.
                    if ((_dataGridView.Columns[i].DefaultCellStyle.NullValue != null) && (_dataGridView.Columns[i].DefaultCellStyle.NullValue.ToString() != "")) 
                    {
                        sNull = _dataGridView.Columns[i].DefaultCellStyle.NullValue.ToString();
                    }
                    
                    XmlColumnStyleAlignment.SetAttribute("NullValue", sNull);
                    XmlColumn.AppendChild(XmlColumnStyleAlignment);                    

                    XmlColumnStyleFont = doc.CreateElement("GridFont");
                    if (_dataGridView.Columns[i].DefaultCellStyle.Font != null)
                    {
                        XmlColumnStyleFont.SetAttribute("Name", _dataGridView.Columns[i].DefaultCellStyle.Font.Name);
                        XmlColumnStyleFont.SetAttribute("Size", _dataGridView.Columns[i].DefaultCellStyle.Font.Size.ToString().Replace(",", "."));
                        XmlColumnStyleFont.SetAttribute("Strikeout", _dataGridView.Columns[i].DefaultCellStyle.Font.Strikeout.ToString());
                        XmlColumnStyleFont.SetAttribute("Underline", _dataGridView.Columns[i].DefaultCellStyle.Font.Underline.ToString());
                        XmlColumnStyleFont.SetAttribute("Bold", _dataGridView.Columns[i].DefaultCellStyle.Font.Bold.ToString());
                        XmlColumnStyleFont.SetAttribute("Italic", _dataGridView.Columns[i].DefaultCellStyle.Font.Italic.ToString());
                    }
                    XmlColumn.AppendChild(XmlColumnStyleFont);

                    XmlColumnStyleColor = doc.CreateElement("GridColor");
                    XmlColumnStyleColor.SetAttribute("ForeColor", _dataGridView.Columns[i].DefaultCellStyle.ForeColor.ToArgb().ToString());
                    XmlColumnStyleColor.SetAttribute("BackColor", _dataGridView.Columns[i].DefaultCellStyle.BackColor.ToArgb().ToString());
                    XmlColumnStyleColor.SetAttribute("SelectionForeColor", _dataGridView.Columns[i].DefaultCellStyle.SelectionForeColor.ToArgb().ToString());
                    XmlColumnStyleColor.SetAttribute("SelectionBackColor", _dataGridView.Columns[i].DefaultCellStyle.SelectionBackColor.ToArgb().ToString());
                    XmlColumn.AppendChild(XmlColumnStyleColor);    

                    XmlColumnStyle.AppendChild(XmlColumn);
                }
            }

            //************ Return XML style ************
            string _style = doc.OuterXml.ToString();
            return _style;           
        }

        

        /// <summary>
        /// Marks rows of _ChartDescriptionTable from chart XML by matching each row's Field column
        /// text exactly. A null or empty ChartXML returns without changing the table. Malformed XML
        /// makes LoadXml throw out of this method, because it is not inside a try block. The table
        /// must have Field, AxisX, AxisY and ChartType columns.
        /// </summary>
        public void SetChartDescription(System.Data.DataTable _ChartDescriptionTable, string ChartXML)
        {
            if (ChartXML == null)
            {
                return;
            }
            if (ChartXML == "")
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            // With no resolver, the parser does not fetch external DTDs or entities that the chart
            // XML might refer to.
            doc.XmlResolver = null;
            doc.LoadXml(ChartXML);
           

             XmlNodeList xn;
             string ret;
             int j;
            try
            {
                  // Only the first AxisX element counts. If there is none, or it has no Field
                  // attribute, the access throws and the empty catch leaves the table unchanged
                  // for the X axis.
                  xn = doc.GetElementsByTagName("AxisX");
                  ret = xn.Item(0).Attributes["Field"].Value.ToString();

                 
                if (ret != "")
                {
                    for (j = 0; j < _ChartDescriptionTable.Rows.Count; j++)
                    {
                        // Only the first row whose Field text matches gets AxisX set; the break
                        // stops the search there.
                        if (_ChartDescriptionTable.Rows[j]["Field"].ToString() == ret)
                        {
                            _ChartDescriptionTable.Rows[j]["AxisX"] = true;
                            break;
                        }
                    }
                }
            }
            catch { }

            
                string ret2 = "";
                string chartType = "";

                 // Every AxisYField element is handled, so several series can be marked. This loop
                 // is outside any try, so an element without FieldName or ChartType throws out of
                 // the method, after any earlier rows were already updated.
                 xn = doc.GetElementsByTagName("AxisYField");
                for (int i = 0; i < xn.Count; i++)
                {
                    ret2 = xn.Item(i).Attributes["FieldName"].Value.ToString();
                    chartType = xn.Item(i).Attributes["ChartType"].Value.ToString(); 

                    if (ret2 != "")
                    {
                        for (j = 0; j < _ChartDescriptionTable.Rows.Count; j++)
                        {
                            if (_ChartDescriptionTable.Rows[j]["Field"].ToString() == ret2)
                            {
                                _ChartDescriptionTable.Rows[j]["AxisY"] = true;
                                // If two AxisYField elements name the same field, the later one
                                // overwrites the ChartType set by the earlier one.
                                _ChartDescriptionTable.Rows[j]["ChartType"] = chartType;


                                break;
                            }
                        }
                    }
                }
            
             
        }

          
        
        


        /// <summary>
        /// Linear search using string ==, so the match is ordinal and case-sensitive; "id" does not
        /// match "ID". A null array throws, while a null FindWhat matches only a null entry.
        /// </summary>
        private bool ExistInArrey(string[] ArreyDim, string FindWhat)
        {
            for (int i = 0; i < ArreyDim.Length; i++)
            {
                if (ArreyDim[i] == FindWhat)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reorders and trims DT's columns in place. With a grid, order and visibility come from
        /// the grid's columns. Without one, they come from the two optional name arrays. In both
        /// cases the columns named in NecessaryFields end up first, in their listed order, and are
        /// never removed. Errors for names missing from DT or indexes beyond the grid are
        /// swallowed, so such entries are skipped.
        /// </summary>
        public void ReorderAndRemoveTableColumns(DataTable DT, string NecessaryFields, TreeGridViewLib.TreeGridView _dataGridView = null, string[] ColumnsByDislayIndex = null, string[] NotVisibleColumns = null)
        {
            // Splitting on commas does no trimming, so "A, B" yields "A" and " B", and " B"
            // matches no column. An empty NecessaryFields yields one empty name, which matches
            // nothing.
            string[] ArreyOfNecessaryFields = NecessaryFields.Split(new char[] { ',' });
            int ColumnStartIndex = 0;
            if (_dataGridView != null)
            {
                // For each display position i, starting at 0, finds the grid column shown there
                // and moves the DT column of the same name to the next ordinal. For example, with
                // DT columns A,B,C and grid display order C,A,B, DT becomes C,A,B. Both loops are
                // bounded by DT's column count, not the grid's.
                for (int i = 0; i < DT.Columns.Count; i++ )
                {                       
                    for (int j = 0; j < DT.Columns.Count; j++)
                    {
                        try
                        {
                            // When j passes the grid's column count, or DT has no column with that
                            // name, the exception is caught and the search moves on to the next j.
                            if (_dataGridView.Columns[j].DisplayIndex == i )
                            {
                                DT.Columns[_dataGridView.Columns[j].Name].SetOrdinal(ColumnStartIndex++);
                                break;
                            }                                
                        }
                        catch
                        { 
                            continue; 
                        }
                    }                                          
                }

                // The count is fixed before removal starts, because removing columns shrinks DT
                // while j keeps indexing grid columns.
                int TableStart = DT.Columns.Count;
                for (int j = 0; j < TableStart; j++)
                {
                    try
                    {
                        // Hidden grid columns are dropped from DT unless listed as necessary. For
                        // example, with B hidden and NecessaryFields "A", B is removed. Removing a
                        // name that DT lacks throws and is ignored.
                        if (! _dataGridView.Columns[_dataGridView.Columns[j].Name].Visible)
                        {

                            if (ExistInArrey(ArreyOfNecessaryFields, _dataGridView.Columns[j].Name))
                            {
                                
                            }
                            else
                            {
                                DT.Columns.Remove(_dataGridView.Columns[j].Name);
                            }
                        }                    
                    }
                    catch { }

                }

            }
            else
            {
                // The names are applied in array order, each to the next ordinal, so
                // GetColumnsByDisplayIndexFromStyle output puts the visible columns first in
                // on-screen order; names DT lacks are skipped.
                if (ColumnsByDislayIndex != null)
                {
                    for (int i = 0; i < ColumnsByDislayIndex.Length; i++)
                    {
                        try
                        {
                            DT.Columns[ColumnsByDislayIndex[i]].SetOrdinal(ColumnStartIndex++);
                        }
                        catch  { }
                    }
                }
                // Each name from GetNotVisibleColumnFromStyle output is removed unless it is also
                // a necessary field.
                if (NotVisibleColumns != null)
                {
                    for (int i = 0; i < NotVisibleColumns.Length; i++)
                    {
                        try
                        {
                            if (ExistInArrey(ArreyOfNecessaryFields, NotVisibleColumns[i]))
                            {
                                
                            }
                            else
                            {
                                DT.Columns.Remove(NotVisibleColumns[i]);
                            }

                        }
                        catch{}
                         
                    }
                }
            }

            // Necessary fields are then moved to the front in listed order. The counter rises only
            // after a successful SetOrdinal, so a missing name takes no slot. For example,
            // "ID,X,Name" with no X puts ID at 0 and Name at 1.
            ColumnStartIndex = 0;
            for (int i = 0; i < ArreyOfNecessaryFields.Length; i++)
            {
                try 
                {
                    DT.Columns[ArreyOfNecessaryFields[i]].SetOrdinal(ColumnStartIndex);
                    ColumnStartIndex++;
                }
                catch { }

            }

        }

        //*********************************
        //      Column visible 
        //*********************************
        public string[] GetNotVisibleColumnFromStyle(string GriStyleXML)
        {
            // Returns the names of the Column elements whose Visible attribute parses as false, in
            // document order. Null, empty or unparsable XML gives an empty array. A Column element
            // without a Visible attribute, or with text bool.Parse rejects, throws out of the
            // method, because only LoadXml is guarded.
            string[] ArreyColumn = new string[0];

            if (GriStyleXML == null)
            {
                return ArreyColumn;
            }
            if (GriStyleXML == "")
            {
                return ArreyColumn;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            try
            {
                doc.LoadXml(GriStyleXML);
            }
            catch
            {
                return ArreyColumn;
            }
            XmlNodeList xn;
            // GetElementsByTagName matches every descendant named exactly Column at any depth. In
            // GetGridStyle output these are only the per-column entries under ColumnStyle;
            // ColumnHeader is a different name and does not match.
            xn = doc.GetElementsByTagName("Column");

            xn = doc.GetElementsByTagName("Column");


            int iCount = 0;
            int i;
            // The first pass only counts the hidden columns so the array can be given its exact
            // size; the second pass fills it with the same test, so both passes must stay in step.
            for (i = 0; i < xn.Count; i++)
            {
                if (!bool.Parse(xn.Item(i).Attributes["Visible"].Value.ToString()))
                {
                    iCount++;
                }

            }

            ArreyColumn = new string[iCount];
            int j = 0;
            for (i = 0; i < xn.Count; i++)
            {
                if (!bool.Parse(xn.Item(i).Attributes["Visible"].Value.ToString()))
                {
                    ArreyColumn[j++] = xn.Item(i).Attributes["Name"].Value.ToString();
                }

            }
            return ArreyColumn;

        }

        /// <summary>
        /// Returns the names of visible columns ordered by their DisplayIndex attribute. Null,
        /// empty or unparsable XML gives an empty array. Each Column needs Visible, DisplayIndex
        /// and Name attributes, or the parse throws out of the method.
        /// </summary>
        public string[] GetColumnsByDisplayIndexFromStyle(string GriStyleXML)
        {
            string[] ArreyColumn = new string[0];

            if (GriStyleXML == null)
            {
                return ArreyColumn;
            }
            if (GriStyleXML == "")
            {
                return ArreyColumn;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            try
            {
                doc.LoadXml(GriStyleXML);                 
            }
            catch
            {
                return ArreyColumn;
            }
            XmlNodeList xn;
            xn = doc.GetElementsByTagName("Column");

            xn = doc.GetElementsByTagName("Column");


            int iCount = 0;
            int i;
            for (i = 0; i < xn.Count; i++)
            {
                if (bool.Parse(xn.Item(i).Attributes["Visible"].Value.ToString()))
                {
                    iCount++;
                }

            }

            // The array holds one slot per visible column, as counted by the first pass.
            ArreyColumn = new string[iCount];
            int j = 0;

            // Each display index from 0 up to the Column count minus 1 is tried in turn, and the
            // first visible column holding it is taken. For example, with A visible at 2, B hidden
            // at 0 and C visible at 1: index 0 finds nothing, 1 gives C, 2 gives A, so the result
            // is [C, A]. Hidden columns use up display indexes, so the outer bound must cover all
            // columns, not only visible ones.
            for (int LastFilledIndex = 0; LastFilledIndex < xn.Count; LastFilledIndex++)
            {
                for (int i1 = 0; i1 < xn.Count; i1++)  //Atjauno DisplayIndex augoshaa seciba
                {
                    if ((bool.Parse(xn.Item(i1).Attributes["Visible"].Value.ToString())))
                    {
                        if ((int.Parse(xn.Item(i1).Attributes["DisplayIndex"].Value.ToString()) == LastFilledIndex))
                        {
                            ArreyColumn[j++] = xn.Item(i1).Attributes["Name"].Value.ToString();
                            break;
                        }
                    }
                }
            }

            // If two visible columns share a DisplayIndex, only the first is taken, so the
            // unfilled slots at the end of the array stay null.
            return ArreyColumn;
        }
    }
}
