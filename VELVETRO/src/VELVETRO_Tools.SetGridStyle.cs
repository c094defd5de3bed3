/*
 * Applies a grid layout saved as XML to a TreeGridView: fonts, colours, borders, header and row
 * settings, then per-column width, styles, display order, visibility and freezing. SetGridStyle
 * reads each section with GetElementsByTagName and takes the first element found, except for
 * Column, where every element is used. Several settings go back to the caller through ref
 * parameters instead of being applied: the statistic and tree flags, the collapse level, the tree
 * column names and the even-row colour. Per-column statistic settings go into the caller's
 * DataTable. Order matters: column auto-sizing is switched off before widths are set, display
 * order is applied after every column is styled, and visibility, freezing and the saved auto-size
 * mode come last.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using TreeGridViewLib;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceTools;

namespace VELVETRO
{
    public partial class VELVETRO_Tools
    {
        /// <summary>
        /// Most sections are optional, and an absent element leaves that part of the grid as it
        /// was. Inside a present section some attributes are read outside any try block. A missing
        /// or malformed one of those ends the method with an exception partway through, and the
        /// settings made before it stay applied; a try-wrapped read just skips its setting.
        /// Booleans go through bool.Parse, so "True" or "False" in any letter case. Colours are
        /// signed 32-bit ARGB integers passed to Color.FromArgb; for example, -16777216 gives
        /// opaque black.
        /// </summary>
        public void SetGridStyle(TreeGridViewLib.TreeGridView _dataGridView, DataTable _StatisticFunctions, ref bool _ShowRowHeadeNumber, ref int _EvenRowBackColor, ref string _TreeColumnName, ref string _ImageColumnNameForTreeColumn, ref bool _ShowStatistic, string GriStyleXML,
            bool HideNewColumnList, ref string NewColumnsList, 
            ref bool _ShowCollapsedTree, ref bool _ShowCheckBoxInGridPreview, ref decimal _CollapsLevel)
        {
            int i;
            XmlDocument xmlGridList;
            XmlNodeList nl, nlFont, nlColor, nlRow, nlRowHeader, nlRowHeaderFont, nlRowHeaderColor, nlColumn;

            XmlNodeList nlColumnHeaderFont, nlColumnHeaderColor;

            int j, columnHeadersHeight = 23, color, SortOrder, defaultRowHeight;
            int CurentDisplayIndex, MinFrozenIndex;
            string ColumnDisplayIndexes = "", ColumnNames = "", CurentName;
            int x, y;
            bool visible;

            // Null or empty XML returns before anything is touched, including the unfreezing
            // below.
            if (GriStyleXML == null) return;
            if (GriStyleXML == "") return;

            // Every column is unfrozen first, so a frozen column from an earlier layout does not
            // survive; only the column chosen by this XML is frozen again near the end. This runs
            // before parsing, so XML that fails to load still leaves all columns unfrozen.
            for (x = 0; x < _dataGridView.Columns.Count; x++)
                _dataGridView.Columns[x].Frozen = false;

            xmlGridList = new XmlDocument();
            // Unparsable XML returns silently, and every ref parameter keeps the caller's value.
            try { xmlGridList.LoadXml(GriStyleXML); }
            catch { return; }


            // The five Style attributes are read in order inside one try block, so the first
            // missing or unparsable one stops the rest. For example, a missing ShowCollapsedTree
            // also leaves the checkbox flag, the collapse level and the selection mode untouched.
            try
            {
                nl = xmlGridList.GetElementsByTagName("Style");
                _ShowStatistic = bool.Parse(nl.Item(0).Attributes["ShowStatistic"].Value.ToString());
                _ShowCollapsedTree = bool.Parse(nl.Item(0).Attributes["ShowCollapsedTree"].Value.ToString());
                _ShowCheckBoxInGridPreview = bool.Parse(nl.Item(0).Attributes["ShowCheckBoxInGridPreview"].Value.ToString());
                // The collapse level is parsed as a decimal using the current culture.
                _CollapsLevel = decimal.Parse(nl.Item(0).Attributes["ShowCollapsLevel"].Value.ToString());

                if (bool.Parse(nl.Item(0).Attributes["FullRowSelect"].Value.ToString()))
                    _dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                else
                    _dataGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;

            }
            catch { }

            nl = xmlGridList.GetElementsByTagName("GridStyle");

            //*********
            // GRID
            //*********
            nl = xmlGridList.GetElementsByTagName("Font");
            // GetElementsByTagName matches the exact tag, so this finds only elements named Font,
            // not ColumnHeaderFont, GridFont or RowHeaderFont. The grid-wide font is applied only
            // when a Name attribute exists; a missing size or style attribute throws inside the
            // try, and the font stays as it was.
            if (nl.Item(0) != null)
                if (nl.Item(0).Attributes["Name"] != null)
                {
                    // A comma in Size is turned into a dot first, so a value saved as "8,25"
                    // reaches MyORIS_Tools.GetFloatValue as "8.25".
                    try{ _dataGridView.Font = SetFontToGridElement(nl.Item(0).Attributes["Name"].Value, MyORIS_Tools.GetFloatValue(nl.Item(0).Attributes["Size"].Value.ToString().Replace(",", ".")),
                      nl.Item(0).Attributes["Strikeout"].Value.ToString(), nl.Item(0).Attributes["Underline"].Value.ToString(),
                        nl.Item(0).Attributes["Bold"].Value.ToString(), nl.Item(0).Attributes["Italic"].Value.ToString()); }
                    catch {}
                }

            // Both tree names are cleared first, so a layout without a TreeColumnName element
            // returns empty names rather than the caller's old ones. If only the image attribute
            // is missing, the tree column name is still returned.
            _TreeColumnName = "";
            _ImageColumnNameForTreeColumn = "";
            try
            {
                nl = xmlGridList.GetElementsByTagName("TreeColumnName");
                _TreeColumnName = nl.Item(0).Attributes["TreeColumnName"].Value.ToString();
                _ImageColumnNameForTreeColumn = nl.Item(0).Attributes["ImageColumnNameForTreeColumn"].Value.ToString();
            }
            catch { }

            //*************
            // ColumnHeader
            //*************
            nl = xmlGridList.GetElementsByTagName("ColumnHeader");
            if (nl.Item(0) != null)
            {
                // Height, HeadersVisible and Alignment are required once a ColumnHeader element
                // exists, because they are parsed outside any try block.
                columnHeadersHeight = int.Parse(nl.Item(0).Attributes["Height"].Value.ToString());
                _dataGridView.ColumnHeadersVisible = bool.Parse(nl.Item(0).Attributes["HeadersVisible"].Value.ToString());
                SetAlignmentTo_dataGridView(_dataGridView.ColumnHeadersDefaultCellStyle, nl.Item(0).Attributes["Alignment"].Value.ToString());

                // A missing or unrecognised size mode falls back to EnableResizing.
                if (nl.Item(0).Attributes["ColumnHeadersHeightSizeMode"] != null)
                    switch (nl.Item(0).Attributes["ColumnHeadersHeightSizeMode"].Value.ToString())
                    {
                        case "AutoSize": _dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; break;
                        case "DisableResizing": _dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing; break;
                        case "EnableResizing": _dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing; break;
                        default: _dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing; break;
                    }
                else
                    _dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;

                // The saved height is applied only when headers are visible. Any exception from
                // the setter, such as one for a value the grid refuses, is swallowed and the
                // current height is kept.
                try
                {
                    if (_dataGridView.ColumnHeadersVisible)
                        _dataGridView.ColumnHeadersHeight = columnHeadersHeight;
                }
                catch { }

                try
                {
                    switch(nl.Item(0).Attributes["BorderStyle"].Value.ToString())
                    {
                        // "Custom" becomes None for column headers here and for cell borders
                        // and row headers below. Unknown values leave the style
                        // unchanged.
                        case "Custom": _dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None; break;
                        case "Single": _dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single; break;
                        case "Raised": _dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Raised; break;
                        case "Sunken": _dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Sunken; break;
                        case "None": _dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None; break;
                    }
                }
                catch { }

                try
                {
                    // True always includes header text when copying; False selects automatic
                    // header text. A missing or non-boolean value leaves the copy mode unchanged.
                    if (bool.Parse(nl.Item(0).Attributes["ClipboardCopyIncludeHeader"].Value.ToString()))
                        _dataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
                    else
                        _dataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithAutoHeaderText;
                }
                catch { }
            }

            nlColumnHeaderFont = xmlGridList.GetElementsByTagName("ColumnHeaderFont");
            // The column header font is applied only when all six of its attributes can be read;
            // otherwise the earlier font stays.
            if (nlColumnHeaderFont.Item(0) != null)
                try
                {
                    _dataGridView.ColumnHeadersDefaultCellStyle.Font = SetFontToGridElement(nlColumnHeaderFont.Item(0).Attributes["Name"].Value, MyORIS_Tools.GetFloatValue(nlColumnHeaderFont.Item(0).Attributes["Size"].Value.ToString().Replace(",", ".")),
                        nlColumnHeaderFont.Item(0).Attributes["Strikeout"].Value.ToString(), nlColumnHeaderFont.Item(0).Attributes["Underline"].Value.ToString(),
                        nlColumnHeaderFont.Item(0).Attributes["Bold"].Value.ToString(), nlColumnHeaderFont.Item(0).Attributes["Italic"].Value.ToString());

                }
                catch { }

            nlColumnHeaderColor = xmlGridList.GetElementsByTagName("ColumnHeaderColor");
            // Both colours are required here and are applied as given, with no check for 0, which
            // Color.FromArgb turns into fully transparent black.
            if (nlColumnHeaderColor.Item(0) != null)
            {
                color = int.Parse(nlColumnHeaderColor.Item(0).Attributes["ForeColor"].Value.ToString());
                _dataGridView.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(color);
                color = int.Parse(nlColumnHeaderColor.Item(0).Attributes["BackColor"].Value.ToString());
                _dataGridView.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(color);
            }

            //********
            //Grid
            //********
            nl = xmlGridList.GetElementsByTagName("Grid");
            if (nl.Item(0) != null)
            {
                try
                {
                    switch (nl.Item(0).Attributes["BorderStyle"].Value.ToString())
                    {
                        case "Custom": _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None; break;
                        case "None": _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None; break;
                        case "Raised": _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.Raised; break;
                        case "RaisedHorizontal": _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.RaisedHorizontal; break;
                        case "RaisedVertical": _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.RaisedVertical; break;
                        case "Single": _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.Single; break;
                        case "SingleHorizontal": _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal; break;
                        case "SingleVertical": _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical; break;
                        case "Sunken": _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.Sunken; break;
                        case "SunkenHorizontal": _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.SunkenHorizontal; break;
                        case "SunkenVertical": _dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.SunkenVertical; break;
                    }
                }
                catch { }
            }
            nlFont = xmlGridList.GetElementsByTagName("GridFont");
            // Size, Strikeout, Underline, Bold and Italic are checked for presence, but Name is
            // not. A missing Name throws inside the try, and the row font is left unchanged.
            if (nlFont.Item(0) != null)
                if ((nlFont.Item(0).Attributes["Size"] != null) && (nlFont.Item(0).Attributes["Strikeout"] != null) && (nlFont.Item(0).Attributes["Underline"] != null) && (nlFont.Item(0).Attributes["Bold"] != null) && (nlFont.Item(0).Attributes["Italic"] != null))
                {
                    try
                    {
                        _dataGridView.RowsDefaultCellStyle.Font = SetFontToGridElement(nlFont.Item(0).Attributes["Name"].Value, MyORIS_Tools.GetFloatValue(nlFont.Item(0).Attributes["Size"].Value.ToString().Replace(",", ".")),
                        nlFont.Item(0).Attributes["Strikeout"].Value.ToString(), nlFont.Item(0).Attributes["Underline"].Value.ToString(),
                        nlFont.Item(0).Attributes["Bold"].Value.ToString(), nlFont.Item(0).Attributes["Italic"].Value.ToString());
                    }
                    catch { }
                }

            nlColor = xmlGridList.GetElementsByTagName("GridColor");
            if (nlColor.Item(0) != null)
            {
                // Each colour is reset to 0 before parsing, so a missing or unparsable attribute
                // reads as 0, and 0 means the colour is left unchanged. As a result, a real ARGB
                // value of 0 cannot be stored for these four row colours.
                color = 0;
                try
                {
                    color = int.Parse(nlColor.Item(0).Attributes["ForeColor"].Value.ToString());
                }
                catch { }

                if (color != 0)
                    _dataGridView.RowsDefaultCellStyle.ForeColor = Color.FromArgb(color);
                color = 0;
                try
                {
                    color = int.Parse(nlColor.Item(0).Attributes["BackColor"].Value.ToString());
                }
                catch { }

                if (color != 0)
                _dataGridView.RowsDefaultCellStyle.BackColor = Color.FromArgb(color);

                color = 0;
                try
                {
                    color = int.Parse(nlColor.Item(0).Attributes["SelectionForeColor"].Value.ToString());
                }
                catch { }

                if (color != 0)
                _dataGridView.RowsDefaultCellStyle.SelectionForeColor = Color.FromArgb(color);
                color = 0;
                try
                {
                    color = int.Parse(nlColor.Item(0).Attributes["SelectionBackColor"].Value.ToString());
                }
                catch { }

                if (color != 0)
                _dataGridView.RowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(color);
                color = 0;
                try
                {
                    color = int.Parse(nlColor.Item(0).Attributes["GridColor"].Value.ToString());
                }
                catch { }

                // Unlike the four row colours, GridColor and BackgroundColor are assigned even
                // when color stays 0. Any exception from these setters is ignored.
                try { _dataGridView.GridColor = Color.FromArgb(color); }
                catch { }

                color = 0;
                try
                {
                    color = int.Parse(nlColor.Item(0).Attributes["BackgroundColor"].Value.ToString());
                }
                catch { }

                try { _dataGridView.BackgroundColor = Color.FromArgb(color); }
                catch { }
            }

            nlRow = xmlGridList.GetElementsByTagName("Row");
            if (nlRow.Item(0) != null)
            {
                // 22 is the template height when the Row element has no Height attribute. A Height
                // attribute also turns on user row resizing.
                defaultRowHeight = 22;
                if (nlRow.Item(0).Attributes["Height"] != null)
                {
                    _dataGridView.AllowUserToResizeRows = true;
                    defaultRowHeight = int.Parse(nlRow.Item(0).Attributes["Height"].Value.ToString());
                }
                // RowTemplate only shapes rows created later, so the current row, if there is one,
                // is resized directly. Without a Height attribute that read throws and is
                // swallowed, and the current row keeps its height.
                _dataGridView.RowTemplate.Height = defaultRowHeight;
                if (_dataGridView.CurrentRow != null)
                {
                    try
                    {
                        _dataGridView.CurrentRow.Height = int.Parse(nlRow.Item(0).Attributes["Height"].Value.ToString());
                    }
                    catch { }
                }
                
                // AutoSizeRowsMode and EvenRowBackColor are required in a Row element. A mode name
                // not listed leaves the auto-size mode unchanged.
                switch (nlRow.Item(0).Attributes["AutoSizeRowsMode"].Value.ToString())
                {
                    case "AllCells" : _dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells; break;
                    case "AllCellsExceptHeaders" : _dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders; break;
                    case "AllHeaders" : _dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllHeaders; break;
                    case "DisplayedCells" : _dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells; break;
                    case "DisplayedCellsExceptHeaders" : _dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders; break;
                    case "DisplayedHeaders" : _dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedHeaders; break;
                    case "None" : _dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None; break;
                }
                // The even-row colour is not applied to the grid here; it is returned to the
                // caller as the raw integer.
                _EvenRowBackColor = int.Parse(nlRow.Item(0).Attributes["EvenRowBackColor"].Value.ToString());
            }

            //*********
            // RowHeader
            //*********
            nlRowHeader = xmlGridList.GetElementsByTagName("RowHeader");
            if (nlRowHeader.Item(0) != null)
            {
                // Row numbering follows ShowRowHeadeNumber only when row headers are visible.
                // Hidden headers force numbering off, and the ref flag keeps the caller's value
                // because the attribute is not read.
                _dataGridView.RowHeadersVisible = bool.Parse(nlRowHeader.Item(0).Attributes["Visible"].Value.ToString());
                if (_dataGridView.RowHeadersVisible)
                {
                    _ShowRowHeadeNumber = bool.Parse(nlRowHeader.Item(0).Attributes["ShowRowHeadeNumber"].Value.ToString());
                    _dataGridView.EnableRowNumbering = _ShowRowHeadeNumber;
                }
                else
                {
                    _dataGridView.EnableRowNumbering = false;
                }
                // Width and BorderStyle are required whenever a RowHeader element exists, and a
                // border name not listed leaves the style unchanged.
                _dataGridView.RowHeadersWidth = int.Parse(nlRowHeader.Item(0).Attributes["Width"].Value.ToString());
                
                switch (nlRowHeader.Item(0).Attributes["BorderStyle"].Value.ToString())
                {
                    case "Custom" : _dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None; break;
                    case "None" : _dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None; break;
                    case "Single" : _dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single; break;
                    case "Sunken" : _dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Sunken; break;
                    case "Raised" : _dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Raised; break;
                }
            }

            nlRowHeaderFont = xmlGridList.GetElementsByTagName("RowHeaderFont");
            if (nlRowHeaderFont.Item(0) != null)
                try{ _dataGridView.RowHeadersDefaultCellStyle.Font = SetFontToGridElement(nlRowHeaderFont.Item(0).Attributes["Name"].Value, MyORIS_Tools.GetFloatValue(nlRowHeaderFont.Item(0).Attributes["Size"].Value.ToString().Replace(",", ".")),
                    nlRowHeaderFont.Item(0).Attributes["Strikeout"].Value.ToString(), nlRowHeaderFont.Item(0).Attributes["Underline"].Value.ToString(),
                    nlRowHeaderFont.Item(0).Attributes["Bold"].Value.ToString(), nlRowHeaderFont.Item(0).Attributes["Italic"].Value.ToString()); }
                catch {}

            nlRowHeaderColor = xmlGridList.GetElementsByTagName("RowHeaderColor");
            // All four row-header colours are required and are applied as given, with no check for
            // 0.
            if (nlRowHeaderColor.Item(0) != null)
            {
                color = int.Parse(nlRowHeaderColor.Item(0).Attributes["ForeColor"].Value.ToString());
                _dataGridView.RowHeadersDefaultCellStyle.ForeColor = Color.FromArgb(color);
                color = int.Parse(nlRowHeaderColor.Item(0).Attributes["BackColor"].Value.ToString());
                _dataGridView.RowHeadersDefaultCellStyle.BackColor = Color.FromArgb(color);
                color = int.Parse(nlRowHeaderColor.Item(0).Attributes["SelectionForeColor"].Value.ToString());
                _dataGridView.RowHeadersDefaultCellStyle.SelectionForeColor = Color.FromArgb(color);
                color = int.Parse(nlRowHeaderColor.Item(0).Attributes["SelectionBackColor"].Value.ToString());
                _dataGridView.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(color);
            }

            // SetColumnAutoSize is called with "None" before the per-column widths are written.
            // The mode saved in the XML goes to the same helper only after widths, order and
            // visibility are done.
            nl = xmlGridList.GetElementsByTagName("AutoSizeColumnsMode");
            try
            {
                SetColumnAutoSize(_dataGridView, "None");
            }
            catch { }

            // ColumnDisplayIndexes and ColumnNames grow as two parallel comma-separated lists, one
            // entry per Column element that matches a grid column, each entry ending in a comma.
            // Column A at index 1 and column B at index 0 give "1,0," and "A,B,".
            ColumnDisplayIndexes = "";
            ColumnNames = "";

            // MinFrozenIndex holds the grid index of the column to freeze, or -1 for none.
            // CurentDisplayIndex holds the saved display index of that candidate.
            MinFrozenIndex = -1;
            CurentDisplayIndex = -1;
            nlColumn = xmlGridList.GetElementsByTagName("Column");
            for (i = 0; i < nlColumn.Count; i++)
            {
                // Name is required on every Column element. An element naming no grid column is
                // skipped entirely: it gets no style, no display position and no statistic row.
                CurentName = nlColumn.Item(i).Attributes["Name"].Value.ToString();

                    {
                        j = GetColumnIndexByName(_dataGridView, CurentName);
                        if (j >= 0)
                        {
                        visible = bool.Parse(nlColumn.Item(i).Attributes["Visible"].Value.ToString());

                        // The DisplayIndex text is stored unparsed here and parsed in the ordering
                        // loop below, where a non-numeric value throws.
                        ColumnDisplayIndexes += nlColumn.Item(i).Attributes["DisplayIndex"].Value.ToString() + ",";
                        ColumnNames += CurentName + ",";

                                if (nlColumn.Item(i).Attributes["Width"] != null)
                                    _dataGridView.Columns[j].Width = int.Parse(nlColumn.Item(i).Attributes["Width"].Value.ToString());

                                // ImageLayout is parsed by enum member name, such as Zoom, and is
                                // applied only to image columns.
                                if ((nlColumn.Item(i).Attributes["ImageLayout"] != null) && (_dataGridView.Columns[j] is DataGridViewImageColumn))
                                    ((DataGridViewImageColumn)_dataGridView.Columns[j]).ImageLayout = (DataGridViewImageCellLayout)Enum.Parse(typeof(DataGridViewImageCellLayout), nlColumn.Item(i).Attributes["ImageLayout"].Value.ToString());

                                // The frozen column is chosen by the saved DisplayIndex, which
                                // the order applied further down follows. The largest
                                // such index wins and its column is kept in MinFrozenIndex.
                                if ((nlColumn.Item(i).Attributes["Frozen"] != null) && bool.Parse(nlColumn.Item(i).Attributes["Frozen"].Value.ToString()))
                                    if (CurentDisplayIndex < int.Parse(nlColumn.Item(i).Attributes["DisplayIndex"].Value.ToString()))
                                    {
                                        CurentDisplayIndex = int.Parse(nlColumn.Item(i).Attributes["DisplayIndex"].Value.ToString());
                                        MinFrozenIndex = j;
                                    }

                            // Clearing the header style drops anything an earlier layout set, so
                            // only this element's Header, HeaderFont and HeaderColor values apply.
                            _dataGridView.Columns[j].HeaderCell.Style = null;
                                if (nlColumn.Item(i).SelectSingleNode("Header") != null)
                                    SetAlignmentTo_dataGridView(_dataGridView.Columns[j].HeaderCell.Style, nlColumn.Item(i).SelectSingleNode("Header").Attributes["Alignment"].Value.ToString());

                                if ((nlColumn.Item(i).SelectSingleNode("HeaderFont") != null) && (nlColumn.Item(i).SelectSingleNode("HeaderFont").Attributes["Name"] != null))
                                    try
                                    {
                                        _dataGridView.Columns[j].HeaderCell.Style.Font = SetFontToGridElement(nlColumn.Item(i).SelectSingleNode("HeaderFont").Attributes["Name"].Value, MyORIS_Tools.GetFloatValue(nlColumn.Item(i).SelectSingleNode("HeaderFont").Attributes["Size"].Value.ToString().Replace(",", ".")),
                                        nlColumn.Item(i).SelectSingleNode("HeaderFont").Attributes["Strikeout"].Value.ToString(), nlColumn.Item(i).SelectSingleNode("HeaderFont").Attributes["Underline"].Value.ToString(),
                                        nlColumn.Item(i).SelectSingleNode("HeaderFont").Attributes["Bold"].Value.ToString(), nlColumn.Item(i).SelectSingleNode("HeaderFont").Attributes["Italic"].Value.ToString());
                                    }
                                    catch { }

                                // Both HeaderColor attributes are required. A value of 0 leaves
                                // that header colour unset.
                                if (nlColumn.Item(i).SelectSingleNode("HeaderColor") != null)
                                {
                                    color = int.Parse(nlColumn.Item(i).SelectSingleNode("HeaderColor").Attributes["ForeColor"].Value);
                                    if (color != 0)
                                        _dataGridView.Columns[j].HeaderCell.Style.ForeColor = Color.FromArgb(color);
                                    color = int.Parse(nlColumn.Item(i).SelectSingleNode("HeaderColor").Attributes["BackColor"].Value);
                                    if (color != 0)
                                        _dataGridView.Columns[j].HeaderCell.Style.BackColor = Color.FromArgb(color);
                                }

                                // Cell styles of other column types are cleared for the same
                                // reason, while image and checkbox columns keep theirs. The check
                                // compares exact types, so subclasses of those two column types
                                // are cleared as well.
                                if ((_dataGridView.Columns[j].GetType() != typeof(DataGridViewImageColumn)) && (_dataGridView.Columns[j].GetType() != typeof(DataGridViewCheckBoxColumn)))
                                    _dataGridView.Columns[j].DefaultCellStyle = null;

                                // A missing Grid child throws inside the try and leaves the cell
                                // alignment unset.
                                try{ SetAlignmentTo_dataGridView(_dataGridView.Columns[j].DefaultCellStyle, nlColumn.Item(i).SelectSingleNode("Grid").Attributes["Alignment"].Value.ToString()); } catch{}

                                if ((nlColumn.Item(i).SelectSingleNode("GridFont") != null) && (nlColumn.Item(i).SelectSingleNode("GridFont").Attributes["Name"] != null))
                                    try
                                    {
                                        _dataGridView.Columns[j].DefaultCellStyle.Font = SetFontToGridElement(nlColumn.Item(i).SelectSingleNode("GridFont").Attributes["Name"].Value, MyORIS_Tools.GetFloatValue(nlColumn.Item(i).SelectSingleNode("GridFont").Attributes["Size"].Value.ToString().Replace(",", ".")),
                                        nlColumn.Item(i).SelectSingleNode("GridFont").Attributes["Strikeout"].Value.ToString(), nlColumn.Item(i).SelectSingleNode("GridFont").Attributes["Underline"].Value.ToString(),
                                        nlColumn.Item(i).SelectSingleNode("GridFont").Attributes["Bold"].Value.ToString(), nlColumn.Item(i).SelectSingleNode("GridFont").Attributes["Italic"].Value.ToString());
                                    }
                                    catch { }

                                // SortOrder only carries the parsed ARGB value here. All four
                                // attributes are required once GridColor exists, and 0 leaves that
                                // colour unset.
                                if (nlColumn.Item(i).SelectSingleNode("GridColor") != null)
                                {
                                    SortOrder = int.Parse(nlColumn.Item(i).SelectSingleNode("GridColor").Attributes["ForeColor"].Value);
                                    if (SortOrder != 0)
                                        _dataGridView.Columns[j].DefaultCellStyle.ForeColor = Color.FromArgb(SortOrder);
                                    SortOrder = int.Parse(nlColumn.Item(i).SelectSingleNode("GridColor").Attributes["BackColor"].Value);
                                    if (SortOrder != 0)
                                        _dataGridView.Columns[j].DefaultCellStyle.BackColor = Color.FromArgb(SortOrder);
                                    SortOrder = int.Parse(nlColumn.Item(i).SelectSingleNode("GridColor").Attributes["SelectionForeColor"].Value);
                                    if (SortOrder != 0)
                                        _dataGridView.Columns[j].DefaultCellStyle.SelectionForeColor = Color.FromArgb(SortOrder);
                                    SortOrder = int.Parse(nlColumn.Item(i).SelectSingleNode("GridColor").Attributes["SelectionBackColor"].Value);
                                    if (SortOrder != 0)
                                        _dataGridView.Columns[j].DefaultCellStyle.SelectionBackColor = Color.FromArgb(SortOrder);
                                }

                                if (nlColumn.Item(i).SelectSingleNode("Grid") != null)
                                {
                                    // WrapMode matches the exact text "True"; "true" or any other
                                    // value gives NotSet. The attribute is required whenever a
                                    // Grid child exists.
                                    if (nlColumn.Item(i).SelectSingleNode("Grid").Attributes["WrapMode"].Value.ToString() == "True") _dataGridView.Columns[j].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                                    else _dataGridView.Columns[j].DefaultCellStyle.WrapMode = DataGridViewTriState.NotSet;
                                    if ((nlColumn.Item(i).SelectSingleNode("Grid").Attributes["Format"] != null) && (nlColumn.Item(i).SelectSingleNode("Grid").Attributes["Format"].Value.ToString() != "")) _dataGridView.Columns[j].DefaultCellStyle.Format = nlColumn.Item(i).SelectSingleNode("Grid").Attributes["Format"].Value.ToString();
                                    // Every matched column with a Grid child adds to
                                    // _StatisticFunctions. It goes through SaveStatFuncForField
                                    // when StatisticFunction is given; otherwise a row of the name
                                    // and an empty string is added, so the table needs at least
                                    // two columns with the name first. Columns without a Grid
                                    // child add nothing.
                                    if (nlColumn.Item(i).SelectSingleNode("Grid").Attributes["StatisticFunction"] != null)
                                        SaveStatFuncForField(_StatisticFunctions, CurentName, nlColumn.Item(i).SelectSingleNode("Grid").Attributes["StatisticFunction"].Value.ToString());
                                    else _StatisticFunctions.Rows.Add(new object[] { CurentName, "" });

                                    // NullValue is skipped for checkbox and image cells. For other
                                    // cells, a missing attribute throws inside the try and an
                                    // empty one is ignored.
                                    switch (_dataGridView.Columns[j].CellType.Name)
                                    {
                                        case "DataGridViewCheckBoxCell": break;
                                        case "DataGridViewImageCell": break;
                                        default:
                                            {
                                                try
                                                {
                                                    if ((nlColumn.Item(i).SelectSingleNode("Grid").Attributes["NullValue"].Value != null) && (nlColumn.Item(i).SelectSingleNode("Grid").Attributes["NullValue"].Value.ToString() != ""))
                                                        _dataGridView.Columns[j].DefaultCellStyle.NullValue = nlColumn.Item(i).SelectSingleNode("Grid").Attributes["NullValue"].Value.ToString();
                                                }
                                                catch { }

                                                break;
                                            }
                                    }
                                }
                        }
                        }
                    }

            // Splitting "1,0," gives "1", "0" and a trailing empty string, which is why the inner
            // loop stops one short of the array length.
            string[] ColumnDisplayIndexesArray = ColumnDisplayIndexes.Split(',');
            string[] ColumnNamesArray = ColumnNames.Split(',');
            // Target positions are filled from 0 upward: for each position i, the first list entry
            // whose saved index equals i moves its column there. Positions at or beyond the number
            // of Column elements are never filled, and a position with no entry is skipped. In the
            // example above, i = 0 moves B to 0 and i = 1 moves A to 1. When the saved indexes
            // have no gaps, each column moved to i comes from position i or beyond, so columns
            // already placed stay put.
            for (i = 0; i < nlColumn.Count; i++)
                for (j = 0; j < ColumnDisplayIndexesArray.Length-1; j++)
                    if (i == int.Parse(ColumnDisplayIndexesArray[j].ToString()))
                    {
                        x = GetColumnIndexByName(_dataGridView, ColumnNamesArray[j]);
                        if (x < 0) break;

                        try
                        {
                            // A display index the grid rejects, such as one past its column count,
                            // is ignored, and the column keeps its place.
                            _dataGridView.Columns[x].DisplayIndex = i;
                        }
                        catch { }
                        break;
                    }

            // Visibility is set in a second pass, after ordering, from each matched column's saved
            // Visible attribute. A missing or non-boolean value leaves that column's visibility
            // unchanged.
            nlColumn = xmlGridList.GetElementsByTagName("Column");
            for (i = 0; i < nlColumn.Count; i++)
            {
                    CurentName = nlColumn.Item(i).Attributes["Name"].Value.ToString();

                    x = GetColumnIndexByName(_dataGridView, CurentName);
                    if (x >= 0)
                    {
                        try
                        {
                            _dataGridView.Columns[x].Visible = bool.Parse(nlColumn.Item(i).Attributes["Visible"].Value.ToString());
                        }
                        catch { }
                    }
            }

            // Freezing comes after order and visibility. Only one column is marked; the
            // DataGridView also freezes the columns before it in display order.
            if (MinFrozenIndex >= 0) _dataGridView.Columns[MinFrozenIndex].Frozen = true;

            // A missing AutoSizeColumnsMode element or attribute throws inside the try, so column
            // auto-sizing stays at the "None" set earlier.
            nl = xmlGridList.GetElementsByTagName("AutoSizeColumnsMode");
            try
            {
                SetColumnAutoSize(_dataGridView, nl.Item(0).Attributes["AutoSizeColumnsMode"].Value.ToString());
            }
            catch { }

            // With HideNewColumnList set, NewColumnsList is rebuilt from the grid columns that no
            // Column element names, joined by commas with none at the end. Grid columns A, B and C
            // checked against Column elements A and C give "B". Visibility is not changed here,
            // and without the flag NewColumnsList keeps the caller's value.
            if (HideNewColumnList)
            {
                NewColumnsList = "";
                for (x = 0; x < _dataGridView.Columns.Count; x++)
                {
                    ColumnNames = _dataGridView.Columns[x].Name;
                    // Here visible serves as a found flag and ColumnNames holds the current column
                    // name. The match uses an exact, case-sensitive string comparison.
                    visible = false;

                    for (y = 0; y < nlColumn.Count; y++)
                    {
                        if (_dataGridView.Columns[x].Name == nlColumn.Item(y).Attributes["Name"].Value.ToString())
                        {
                            visible = true;
                            break;
                        }
                    }

                    if (!visible)
                        NewColumnsList += (NewColumnsList == "" ? "" : ",") + ColumnNames;
                }
            }


        }
    }
}
