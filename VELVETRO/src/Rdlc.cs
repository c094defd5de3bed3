/*
 * Builds report definitions (RDLC XML) for a table over the first DataTable of a DataSet, either
 * as a file on disk or as an in-memory string or stream. GenerateRdlcFile writes a Table-based
 * layout under the 2005 report-definition namespace to a Reports folder beside the application; it
 * colors the header, detail and footer rows from this class's color properties and emits each cell
 * through the static AddCell helper. GetRdlcString writes a Tablix-based layout under the 2008
 * namespace, taking column widths, captions and wrapping from a TreeGridView paired with a second
 * DataTable and adding page header and footer text. Those grid inputs are stored in fields that
 * only the five-argument GetRdlcStream assigns, so that overload has to run before the string can
 * be built. Both generators stream elements through an XmlTextWriter, so every WriteStartElement
 * must be matched, in nesting order, by a WriteEndElement.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;
using System.IO;
using System.Data;
using System.Text;
using TreeGridViewLib;

namespace VELVETRO
{
    public class Rdlc : IDisposable
    {
        /// <summary>
        /// Default header colors, used by GenerateRdlcFile for every header cell; an opaque ARGB
        /// value such as (238, 238, 238) is rendered by ColorTranslator.ToHtml as #EEEEEE.
        /// </summary>
        private Color _backgroundColorHeader = Color.FromArgb(238, 238, 238);
        private Color _textColorHeader = Color.FromArgb(0, 0, 0);
        private int _fontWeightHeader = 100;
        private FontStyle _fontStyleHeader;
        /// <summary>
        /// Each FontFamily created here is disposed in Dispose(bool). So is any family assigned
        /// through the matching property, because the property replaces this field.
        /// </summary>
        private FontFamily _fontFamilyHeader = new FontFamily("Microsoft Sans Serif");
        private string _fontSizeHeader = "8pt";
        private string _textAlignHeader = "Left";

        //Body
        private Color _backgroundColorBody = Color.FromArgb(255, 255, 255);
        /// <summary>
        /// Body colors are the odd-row half of the detail-row iif expressions in GenerateRdlcFile;
        /// the alternate colors below supply the even rows.
        /// </summary>
        private Color _textColorHeaderBody = Color.FromArgb(0, 0, 0);
        private int _fontWeightBody = 100;
        private FontStyle _fontStyleBody;
        private FontFamily _fontFamilyBody = new FontFamily("Microsoft Sans Serif");
        private string _fontSizeBody = "8pt";
        private string _textAlignBody = "Left";

        //Body Alternate
        private Color _backgroundColorAltBody = Color.FromArgb(238, 238, 238);
        private Color _textColorHeaderAltBody = Color.FromArgb(0, 0, 0);

        //Footer
        private Color _backgroundColorFooter = Color.FromArgb(255, 255, 255);
        private Color _textColorHeaderFooter = Color.FromArgb(0, 0, 0);
        private int _fontWeightFooter = 100; 
        private FontStyle _fontStyleFooter;
        private FontFamily _fontFamilyFooter = new FontFamily("Microsoft Sans Serif");
        private string _fontSizeFooter = "8pt";
        /// <summary>
        /// GenerateRdlcFile passes this footer alignment to the header, detail and footer cells
        /// alike, and AddCell writes the string verbatim into TextAlign, so it must be a value the
        /// report schema accepts, such as Left.
        /// </summary>
        private string _textAlignFooter = "Left";

        /// <summary>
        /// Replaced by the DataSet passed to either constructor, which rejects null. This is the
        /// object that Data returns and that Dispose releases.
        /// </summary>
        private DataSet _data = new DataSet("Default");
        /// <summary>
        /// GenerateRdlcFile overwrites this with the path it writes to, so after that call
        /// ReportPath reports the file just produced.
        /// </summary>
        private string _reportPath = @"C:\Reports\";
        private string _reportName = @"Default.rdlc";
        /// <summary>
        /// Optional captions for the header row of GenerateRdlcFile, matched to data columns by
        /// position. The constructor guarantees this is never null; an empty array means every
        /// caption falls back to its column name.
        /// </summary>
        private string[] _headers;

        // Grid View Pass
        TreeGridViewLib.TreeGridView dataTreeGridView = null;
        /// <summary>
        /// These fields, together with the grid field just above, are the inputs for GetRdlcString
        /// and are assigned only by the five-argument GetRdlcStream. GetRdlcString dereferences the
        /// grid, the paired table, HeaderText and HeaderComment without checks, so those must be
        /// set first.
        /// </summary>
        DataTable DataTableForGridView = null;
        string HeaderText = null;
        string HeaderComment = null;
        string FooterText = null;

        /// <summary>
        /// Set by Dispose(bool) so that repeated disposal releases the fonts and the DataSet only
        /// once.
        /// </summary>
        private bool disposed;

        public Color BackgroundColorHeader
        {
            get
            {
                return _backgroundColorHeader;
            }
            set
            {
                // Rebuilding the color from its ARGB value yields an unnamed Color, so
                // ColorTranslator.ToHtml later renders it as a #RRGGBB string even when a named
                // color such as Color.White was assigned.
                _backgroundColorHeader = System.Drawing.Color.FromArgb(value.ToArgb());
            }
        }

        public Color TextColorHeader
        {
            get
            {
                return _textColorHeader;
            }
            set
            {
                // Same ARGB rebuild as the background setter, so the header text color is also
                // written as a hex string.
                _textColorHeader = System.Drawing.Color.FromArgb(value.ToArgb());
            }
        }

        public int FontWeightHeader
        {
            get
            {
                return _fontWeightHeader;
            }
            set
            {
                _fontWeightHeader = value;
            }
        }

        public FontStyle FontStyleHeader
        {
            get
            {
                return _fontStyleHeader;
            }
            set
            {
                _fontStyleHeader = value;
            }
        }

        public FontFamily FontFamilyHeader
        {
            get
            {
                return _fontFamilyHeader;
            }
            set
            {
                // The assigned family becomes owned by this instance: Dispose(bool) disposes
                // whatever header family is held at that time, even one shared with other code.
                _fontFamilyHeader = value;
            }
        }

        public string FontSizeHeader
        {
            get
            {
                return _fontSizeHeader;
            }
            set
            {
                _fontSizeHeader = value;
            }
        }

        //Body
        public Color BackgroundColorBody
        {
            get
            {
                return _backgroundColorBody;
            }
            set
            {
                // ARGB rebuild as for the header colors; this value becomes the odd-row background
                // in the detail expression.
                _backgroundColorBody = System.Drawing.Color.FromArgb(value.ToArgb());
            }
        }

        public Color TextColorBody
        {
            get
            {
                return _textColorHeaderBody;
            }
            set
            {
                // Odd-row text color in the detail expression, also stored as an unnamed color so
                // it renders as hex.
                _textColorHeaderBody = System.Drawing.Color.FromArgb(value.ToArgb());
            }
        }

        public int FontWeightBody
        {
            get
            {
                return _fontWeightBody;
            }
            set
            {
                _fontWeightBody = value;
            }
        }

        public FontStyle FontStyleBody
        {
            get
            {
                return _fontStyleBody;
            }
            set
            {
                _fontStyleBody = value;
            }
        }

        public FontFamily FontFamilyBody
        {
            get
            {
                return _fontFamilyBody;
            }
            set
            {
                // Like the header family, a body family assigned here is disposed along with this
                // object.
                _fontFamilyBody = value;
            }
        }

        public string FontSizeBody
        {
            get
            {
                return _fontSizeBody;
            }
            set
            {
                _fontSizeBody = value;
            }
        }

        //Footer
        public Color BackgroundColorFooter
        {
            get
            {
                return _backgroundColorFooter;
            }
            set
            {
                // Footer cells in GenerateRdlcFile use this background with an empty value, so it
                // shows as a colored band.
                _backgroundColorFooter = System.Drawing.Color.FromArgb(value.ToArgb());
            }
        }

        public Color TextColorFooter
        {
            get
            {
                return _textColorHeaderFooter;
            }
            set
            {
                // ARGB rebuild so the footer text color is written in #RRGGBB form.
                _textColorHeaderFooter = System.Drawing.Color.FromArgb(value.ToArgb());
            }
        }

        public int FontWeightFooter
        {
            get
            {
                return _fontWeightFooter;
            }
            set
            {
                _fontWeightFooter = value;
            }
        }

        public FontStyle FontStyleFooter
        {
            get
            {
                return _fontStyleFooter;
            }
            set
            {
                _fontStyleFooter = value;
            }
        }

        public FontFamily FontFamilyFooter
        {
            get
            {
                return _fontFamilyFooter;
            }
            set
            {
                // A footer family assigned here is disposed along with this object.
                _fontFamilyFooter = value;
            }
        }

        public string FontSizeFooter
        {
            get
            {
                return _fontSizeFooter;
            }
            set
            {
                _fontSizeFooter = value;
            }
        }

        public string ReportName
        {
            get
            {
                return _reportName;
            }
            set
            {
                _reportName = value;
            }
        }

        /// <summary>
        /// GenerateRdlcFile sets this to the file it created; a value assigned beforehand is not
        /// used as the write target.
        /// </summary>
        public string ReportPath
        {
            get
            {
                return _reportPath;
            }
            set
            {
                _reportPath = value;
            }
        }

        /// <summary>
        /// Returns the same DataSet instance given to the constructor. Its first table drives both
        /// generators, and it is disposed with this object.
        /// </summary>
        public DataSet Data
        {
            get
            {
                return _data;
            }
        }

        public string TextAlignHeader
        {
            get
            {
                return _textAlignHeader;
            }
            set
            {
                _textAlignHeader = value;
            }
        }

        public string TextAlignBody
        {
            get
            {
                return _textAlignBody;
            }
            set
            {
                _textAlignBody = value;
            }
        }

        public string TextAlignFooter
        {
            get
            {
                return _textAlignFooter;
            }
            set
            {
                _textAlignFooter = value;
            }
        }

        // Body Alternate
        public Color BackgroundColorBodyAlternate
        {
            get
            {
                return _backgroundColorAltBody;
            }
            set
            {
                // Even-row background in the detail expression, rebuilt from ARGB so it renders as
                // hex.
                _backgroundColorAltBody = System.Drawing.Color.FromArgb(value.ToArgb());
            }
        }

        public Color TextColorBodyAlternate
        {
            get
            {
                return _textColorHeaderAltBody;
            }
            set
            {
                // Even-row text color in the detail expression.
                _textColorHeaderAltBody = System.Drawing.Color.FromArgb(value.ToArgb());
            }
        }

        /// <summary>
        /// Chains to the params overload with a null header array, which that overload turns into
        /// an empty array, so every header falls back to its column name.
        /// </summary>
        public Rdlc(DataSet dataSet)
            : this(dataSet, null)
        {
        }

        /// <summary>
        /// Rejects a null DataSet, adopts it as the report data and switches its Locale to the
        /// invariant culture; this changes the caller's object as well, since no copy is made.
        /// </summary>
        public Rdlc(DataSet dataSet, params string[] headers)
        {
            if (dataSet == null)
            {
                throw new System.ArgumentNullException("dataSet", "dataSet cannot be null.");
            }
            _data = dataSet;
            _data.Locale = CultureInfo.InvariantCulture;

            // A null headers array is replaced by an empty one, so the header loop can test
            // _headers.Length without a null check.
            if (headers == null)
            {
                _headers = new string[0];
            }
            else
            {
                _headers = headers;
            }
        }
        /// <summary>
        /// Writes a Table-based report definition for the first table of Data to &lt;application
        /// folder&gt;\Reports\&lt;DataSetName&gt;.rdlc, creating the folder if needed and replacing
        /// any existing file of that name.
        /// </summary>
        public void GenerateRdlcFile()
        {
            string pCurrDir = AppDomain.CurrentDomain.BaseDirectory;
            // BaseDirectory normally ends with a backslash, so cutting at the last one strips only
            // that separator: C:\App\bin\ becomes C:\App\bin and the folder C:\App\bin\Reports\.
            // Without a trailing separator, the last folder name would be cut instead.
            pCurrDir = pCurrDir.Substring(0, pCurrDir.LastIndexOf(@"\"));
            string pAppPath = pCurrDir + @"\Reports\";

            if (!Directory.Exists(pAppPath))
            {
                Directory.CreateDirectory(pAppPath);
            }

            // The file is named after the DataSet, so two data sets sharing a DataSetName write to
            // the same file.
            ReportPath = pAppPath + _data.DataSetName + ".rdlc";
            
            XmlTextWriter _writer = new XmlTextWriter(ReportPath, null);

            // Only the first table is described; any other tables in Data are ignored.
            DataTable _dataTable = _data.Tables[0];

            _writer.Formatting = Formatting.Indented;
            _writer.Indentation = 3;
            _writer.Namespaces = true;

            // The column count drives every per-column loop below, so the Fields list, each of the
            // three rows of cells and TableColumns all get exactly this many entries.
            int _columnCount = _dataTable.Columns.Count;

            try
            {
                // The xml element is created.
                _writer.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\"");

                // An Element for the Report is made and stored into document using the WriteElementString method
                // WriteStartElement writes the actual start tag
                _writer.WriteStartElement("", "Report", "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition");

                // Page geometry is fixed: half-inch margins and an 8.5in interactive width,
                // regardless of the column count.
                _writer.WriteStartElement("", "BottomMargin", null);
                _writer.WriteString("0.5in");
                _writer.WriteEndElement();
                // End BottomMargin

                _writer.WriteStartElement("", "RightMargin", null);
                _writer.WriteString("0.5in");
                _writer.WriteEndElement();

                _writer.WriteStartElement("", "InteractiveWidth", null);
                _writer.WriteString("8.5in");
                _writer.WriteEndElement();


                // Data Sources
                _writer.WriteStartElement("DataSources");

                // The data source, the data set and the Query's DataSourceName all use
                // DataSetName; that shared name is what ties the data set to this source.
                _writer.WriteStartElement("DataSource");
                _writer.WriteAttributeString("Name", null, _dataTable.DataSet.DataSetName);

                _writer.WriteStartElement("ConnectionProperties");
                _writer.WriteElementString("DataProvider", "Oracle");
                _writer.WriteElementString("ConnectString", "ItsaSecret");
                _writer.WriteElementString("IntegratedSecurity", "true");
                _writer.WriteEndElement();

                _writer.WriteEndElement();

                _writer.WriteEndElement();


                // DataSets
                _writer.WriteStartElement("DataSets");

                _writer.WriteStartElement("DataSet");
                _writer.WriteAttributeString("Name", null, _dataTable.DataSet.DataSetName);

                _writer.WriteStartElement("Query");
                _writer.WriteElementString("DataSourceName", _dataTable.DataSet.DataSetName);
                _writer.WriteElementString("CommandType", "Text");
                _writer.WriteElementString("CommandText", "wouldntyouliketoknow");
                _writer.WriteElementString("Timeout", "30");
                _writer.WriteEndElement();

                _writer.WriteStartElement("Fields");

                Int32 i;

                // One Field per column, with both Name and DataField set to the column name. The
                // =Fields!Name.Value expressions in the detail row refer to these names.
                for (i = 0; i < _columnCount; i++)
                {
                    _writer.WriteStartElement("Field");
                    _writer.WriteAttributeString("Name", null, _dataTable.Columns[i].ColumnName);
                    _writer.WriteElementString("DataField", null, _dataTable.Columns[i].ColumnName);
                    _writer.WriteEndElement();
                }

                // These three closes end Fields, DataSet and DataSets, in that order.
                _writer.WriteEndElement();

                _writer.WriteEndElement();

                _writer.WriteEndElement();

                // Body > ReportItems > Table named table1 holds the Footer, Details and Header row
                // groups, followed by TableColumns. All of these stay open until the matching end
                // calls further down.
                _writer.WriteStartElement("", "Body", null);
                _writer.WriteStartElement("", "ReportItems", null);
                _writer.WriteStartElement("", "Table", null);
                _writer.WriteAttributeString("Name", "table1");


                // Footer

                _writer.WriteStartElement("", "Footer", null);
                _writer.WriteStartElement("", "TableRows", null);
                _writer.WriteStartElement("", "TableRow", null);
                _writer.WriteStartElement("", "TableCells", null);

                // Textbox names are a per-row offset plus the column index: header cells use 1..n,
                // detail cells 2n..3n-1 and footer cells 3n..4n-1. With 3 columns the footer gets
                // textbox9, textbox10 and textbox11, and no name repeats; the same number is also
                // written as the ZIndex.
                Int32 zindex = _columnCount * 3;

                Int32 j;
                for (j = 0; j < _columnCount; j++)
                {
                    Int32 xindex = zindex + j;
                    string name = "textbox" + xindex;
                    string backgroundColor = ColorTranslator.ToHtml(this.BackgroundColorFooter);
                    string textColor = ColorTranslator.ToHtml(this.TextColorFooter);

                    // Footer cells get an empty Value and weight 0, which AddCell writes as 100.
                    AddCell(_writer, name, backgroundColor, textColor, this.TextAlignFooter, 0, xindex, "");
                }


                // Closes TableCells; the Height that follows belongs to the TableRow.
                _writer.WriteEndElement();

                _writer.WriteStartElement("", "Height", null);
                _writer.WriteString("0.25in");
                _writer.WriteEndElement();

                // These closes end TableRow, TableRows and Footer.
                _writer.WriteEndElement();

                _writer.WriteEndElement();

                _writer.WriteEndElement();
                // End Footer


                // Top
                _writer.WriteStartElement("", "Top", null);
                // Top places the table 0.625in below the top of the body.
                _writer.WriteString("0.625in");
                _writer.WriteEndElement();
                // End Top


                //
                // Details
                //
                _writer.WriteStartElement("", "Details", null);
                _writer.WriteStartElement("", "TableRows", null);
                _writer.WriteStartElement("", "TableRow", null);
                _writer.WriteStartElement("", "TableCells", null);


                // Detail names start at 2n: with 3 columns they are textbox6, textbox7 and
                // textbox8.
                int index = _columnCount * 2;
                for (int x = 0; x < _columnCount; x++)
                {
                    int zN = index + x;

                    string name = "textbox" + zN;
                    // Each detail cell shows its field through an expression; for example, a
                    // column named Amount gives =Fields!Amount.Value.
                    string value = @"=Fields!" + _dataTable.Columns[x].ColumnName + ".Value";

                    // RowNumber(Nothing) Mod 2 is 1 on odd rows and 0 on even rows, so with the
                    // defaults the expression is =iif(RowNumber(Nothing) Mod 2, "#FFFFFF",
                    // "#EEEEEE"): white for row 1 and gray for row 2.
                    string backgroundColorBody = @"=iif(RowNumber(Nothing) Mod 2, """ + ColorTranslator.ToHtml(this.BackgroundColorBody) + @""", """ + ColorTranslator.ToHtml(this.BackgroundColorBodyAlternate) + @""")";
                    string textColorBody = @"=iif(RowNumber(Nothing) Mod 2, """ + ColorTranslator.ToHtml(this.TextColorBody) + @""", """ + ColorTranslator.ToHtml(this.TextColorBodyAlternate) + @""")";

                    // Detail cells pass weight 0, which AddCell turns into 100.
                    AddCell(_writer, name, backgroundColorBody, textColorBody, this.TextAlignFooter, 0, zN, value);

                }

                _writer.WriteEndElement();

                _writer.WriteStartElement("", "Height", null);
                _writer.WriteString("0.25in");
                _writer.WriteEndElement();

                // End TableRow
                _writer.WriteEndElement();
                // End TableRows
                _writer.WriteEndElement();
                // End Details
                _writer.WriteEndElement();

                // 
                // Header

                _writer.WriteStartElement("", "Header", null);
                _writer.WriteStartElement("", "TableRows", null);
                _writer.WriteStartElement("", "TableRow", null);
                _writer.WriteStartElement("", "TableCells", null);


                // Header cells start at 1, giving textbox1..textboxn below the detail and footer
                // ranges.
                int zIndex = 1;
                for (int x = 0; x < _columnCount; x++)
                {
                    int zN = zIndex + x;
                    string name = "textbox" + zN;
                    string value = _dataTable.Columns[x].ColumnName;
                    // A caption replaces the column name only when the headers array reaches this
                    // position and the entry is non-empty. With headers {"Code"} and columns Id
                    // and Name, the row reads Code, Name.
                    if (x < _headers.Length && !String.IsNullOrEmpty(_headers[x]))
                    {
                        value = _headers[x];
                    }

                    string backgroundColor = ColorTranslator.ToHtml(this.BackgroundColorHeader);
                    string textColor = ColorTranslator.ToHtml(this.TextColorHeader);


                    // Header cells pass 700 as the weight, which AddCell writes verbatim.
                    AddCell(_writer, name, backgroundColor, textColor, this.TextAlignFooter, 700, zN, value);
                }

                _writer.WriteEndElement();

                _writer.WriteStartElement("", "Height", null);
                _writer.WriteString("0.25in");
                _writer.WriteEndElement();

                // End TableRow
                _writer.WriteEndElement();
                // End TableRows
                _writer.WriteEndElement();
                // End Header
                _writer.WriteEndElement();


                // Every column gets the same 2.16667in width, so n columns make the table n times
                // that wide.
                _writer.WriteStartElement("", "TableColumns", null);

                for (int z = 0; z < _columnCount; z++)
                {
                    _writer.WriteStartElement("", "TableColumn", null);
                    _writer.WriteStartElement("", "Width", null);
                    _writer.WriteString("2.16667in");
                    _writer.WriteEndElement();

                    _writer.WriteEndElement();

                }

                _writer.WriteEndElement();
                // After TableColumns closes, the table's own Height is written; then Table and
                // ReportItems close and Body gets its 2in height.
                _writer.WriteStartElement("", "Height", null);
                _writer.WriteString("0.75in");
                _writer.WriteEndElement();

                _writer.WriteEndElement();
                _writer.WriteEndElement();

                _writer.WriteStartElement("", "Height", null);
                _writer.WriteString("2in");
                _writer.WriteEndElement();

                // Closes Body; the remaining report-level properties follow as siblings of Body.
                _writer.WriteEndElement();


                // Left margin and report width complete the fixed page layout, and the report
                // language is fixed to en-US.
                _writer.WriteStartElement("", "LeftMargin", null);
                _writer.WriteString("0.5in");
                _writer.WriteEndElement();


                _writer.WriteStartElement("", "Width", null);
                _writer.WriteString("8.66667in");
                _writer.WriteEndElement();

                _writer.WriteStartElement("", "InteractiveHeight", null);
                _writer.WriteString("11in");
                _writer.WriteEndElement();


                _writer.WriteStartElement("", "Language", null);
                _writer.WriteString("en-US");
                _writer.WriteEndElement();

                _writer.WriteStartElement("", "TopMargin", null);
                _writer.WriteString("0.5in");
                _writer.WriteEndElement();

                // End Report
                _writer.WriteEndElement();

                // Flushes before the finally block closes the writer. An exception from any write
                // is rethrown unchanged after Close runs, leaving the file as far as it was
                // written.
                _writer.Flush();

            }
            catch
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
            finally
            {
                _writer.Close();
            }
        }

        /// <summary>
        /// Encodes GetRdlcString's text as UTF-8, matching the encoding named in its XML
        /// declaration, and returns a stream positioned at 0 over those bytes. This overload sets
        /// no grid inputs, so it depends on an earlier call of the five-argument overload.
        /// </summary>
        public MemoryStream GetRdlcStream()
        {
            byte[] _bytes = Encoding.UTF8.GetBytes(GetRdlcString());
            return new MemoryStream(_bytes);
        }

        /// <summary>
        /// Stores the grid, the paired table and the header, comment and footer texts in fields,
        /// then builds the definition. The stored values stay in place for later calls of the
        /// parameterless overload or of GetRdlcString.
        /// </summary>
        public MemoryStream GetRdlcStream(TreeGridViewLib.TreeGridView pDataTreeGridView, DataTable pDataTableForGridView, string pHeaderText, string pHeaderComment, string pFooterHeaderText)
        {
            dataTreeGridView = pDataTreeGridView;
            DataTableForGridView = pDataTableForGridView;
            HeaderText = pHeaderText;
            HeaderComment = pHeaderComment;
            FooterText = pFooterHeaderText;
            byte[] _bytes = Encoding.UTF8.GetBytes(GetRdlcString());
            return new MemoryStream(_bytes);
        }

        /// <summary>
        /// Builds a Tablix-based report definition as a string, with a header row and a detail row
        /// per column, an optional page header and a page-number footer. The grid fields must
        /// already be set by the five-argument GetRdlcStream.
        /// </summary>
        public string GetRdlcString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            StringWriter stringWriter = new StringWriter(stringBuilder);
            // The writer targets a StringWriter over stringBuilder, so the finished XML is read
            // back from the builder after Flush.
            XmlTextWriter _writer = new XmlTextWriter(stringWriter);
            // Columns of this table and of DataTableForGridView are read with the same index i, so
            // the paired table needs at least as many columns, in the same order.
            DataTable _dataTable = _data.Tables[0];

            _writer.Formatting = Formatting.Indented;
            _writer.Indentation = 3;
            _writer.Namespaces = true;

            int _columnCount = _dataTable.Columns.Count;
            
            try
            {
                // The xml element is created.
                _writer.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\"");

                // An Element for the Report is made and stored into document using the WriteElementString method
                // WriteStartElement writes the actual start tag
                _writer.WriteStartElement("Report");
                // The rd prefix declared here is the one used by the rd:TypeName, rd:DefaultName,
                // rd:ReportID and rd:ReportUnitType elements. The second attribute sets the
                // default report-definition namespace. The XML declaration above is written by
                // hand as a processing instruction, and its utf-8 matches the Encoding.UTF8 used
                // by GetRdlcStream.
                _writer.WriteAttributeString("xmlns:rd", null, "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
                _writer.WriteAttributeString("xmlns", null, "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition");


                //DataSources 
                _writer.WriteStartElement("DataSources");
                _writer.WriteStartElement("DataSource");

                // The DataSource name, the DataSet name and the Tablix DataSetName all use
                // DataSetName, so they stay linked only while those three agree.
                _writer.WriteAttributeString("Name", null, _dataTable.DataSet.DataSetName); /* Local Report DataSource */

                _writer.WriteStartElement("ConnectionProperties");
                _writer.WriteElementString("DataProvider", "System.Data.DataSet");
                _writer.WriteElementString("ConnectString", "/* Local Connection */");
                _writer.WriteEndElement();
                _writer.WriteEndElement();
                _writer.WriteEndElement();

                //DataSets
                _writer.WriteStartElement("DataSets");
                _writer.WriteStartElement("DataSet");

                _writer.WriteAttributeString("Name", null, _dataTable.DataSet.DataSetName); /* Local Report DataSet Name */

                _writer.WriteStartElement("Fields");

                // One Field per column. rd:TypeName receives the full .NET type name, such as
                // System.String or System.Int32.
                for (int i  = 0; i < _columnCount; i++)
                {
                    _writer.WriteStartElement("Field");
                    _writer.WriteAttributeString("Name", null, _dataTable.Columns[i].ColumnName);       /* Local Report DataSet Field Name */
                    _writer.WriteElementString("DataField", _dataTable.Columns[i].ColumnName);          /* Local Report DataSet Field Value */ 
                    _writer.WriteElementString("rd:TypeName", _dataTable.Columns[i].DataType.ToString()); /* Local Report DataSet Field Type */
                    _writer.WriteEndElement();
                }

                _writer.WriteEndElement();          // End Of Fields

                _writer.WriteStartElement("Query");
                _writer.WriteElementString("DataSourceName", _dataTable.DataSet.DataSetName);
                _writer.WriteElementString("CommandText", "/* Local Query */");
                _writer.WriteEndElement();          // End Of Query

                _writer.WriteEndElement();          // End Of DataSet
                _writer.WriteEndElement();          // End Of DataSets

                // End of Header

                //
                // Body
                //
                _writer.WriteStartElement("", "Body", null);
                _writer.WriteStartElement("", "ReportItems", null);

                // The Tablix holds TablixBody (columns plus two rows of cells), then the column
                // and row hierarchies. Their member counts must match the body: one column member
                // per TablixColumn and one row member per TablixRow.
                _writer.WriteStartElement("", "Tablix", null); /* Grid View Table Name */
                _writer.WriteAttributeString("Name", "Tablix1");

                _writer.WriteStartElement("", "TablixBody", null);
                _writer.WriteStartElement("", "TablixColumns", null);

                float pWidth = 1;
                for (int i = 0; i < _columnCount; i++)
                {                                               
                    _writer.WriteStartElement("", "TablixColumn", null);
                    // Widths come from the grid column whose name matches the paired table's
                    // column at this index, at 100 units per inch: a grid column 216 wide becomes
                    // 2.16in. The invariant culture keeps the decimal point a dot.
                    pWidth = dataTreeGridView.Columns[DataTableForGridView.Columns[i].ColumnName].Width / 100f;
                    _writer.WriteElementString("Width", pWidth.ToString(CultureInfo.InvariantCulture) + "in");
                    _writer.WriteEndElement();
                }

                _writer.WriteEndElement();
                _writer.WriteStartElement("", "TablixRows", null);
                _writer.WriteStartElement("", "TablixRow", null);
                _writer.WriteElementString("Height", "0.25in");
                _writer.WriteStartElement("", "TablixCells", null);

                /* Column Header Cell Start here */
                string pFontFamily = "Sylfaen";
                // Header font size copies the grid's default cell font size, e.g. 9 becomes 9pt
                // and 8.25 becomes 8.25pt. Detail cells use a fixed 8pt instead.
                string pFontSize = dataTreeGridView.DefaultCellStyle.Font.Size.ToString(CultureInfo.InvariantCulture);

                for (int i = 0; i < _columnCount; i++)
                {
                    _writer.WriteStartElement("", "TablixCell", null);
                    _writer.WriteStartElement("", "CellContents", null);
                    _writer.WriteStartElement("", "Textbox", null);
                    // Header textboxes are named TextBox0..TextBox(n-1); detail textboxes below
                    // are named after their data columns.
                    _writer.WriteAttributeString("Name", null, "TextBox"+i);
                    _writer.WriteElementString("CanGrow", "true");
                    _writer.WriteElementString("KeepTogether", "true");

                    _writer.WriteStartElement("", "Paragraphs", null);
                    _writer.WriteStartElement("", "Paragraph", null);
                    _writer.WriteStartElement("", "TextRuns", null);
                    _writer.WriteStartElement("", "TextRun", null);

                    string pRowHeaderValue = DataTableForGridView.Columns[i].ColumnName;

                    // Falls back to the data column name when the grid lookup or its HeaderText
                    // access throws, e.g. when the grid has no column with that name. Any
                    // exception is swallowed here.
                    try
                    {
                        pRowHeaderValue = dataTreeGridView.Columns[pRowHeaderValue].HeaderText;
                    }
                    catch { }

                    _writer.WriteElementString("Value", pRowHeaderValue);
                    _writer.WriteStartElement("", "Style", null);
                    _writer.WriteElementString("FontFamily", pFontFamily);
                    _writer.WriteElementString("FontSize",   pFontSize + "pt");
                    _writer.WriteElementString("FontWeight", "Bold");
                    _writer.WriteElementString("Color", "White");
                    _writer.WriteEndElement();
                    // These closes end TextRun and TextRuns; an empty Style is then written for
                    // the Paragraph before Paragraph and Paragraphs close.
                    _writer.WriteEndElement();
                    _writer.WriteEndElement();
                    _writer.WriteElementString("Style", null);
                    _writer.WriteEndElement();
                    _writer.WriteEndElement();

                    _writer.WriteElementString("rd:DefaultName", "TextBox" + i);

                    _writer.WriteStartElement("", "Style", null);
                    _writer.WriteStartElement("", "Border", null);
                    _writer.WriteElementString("Color", "#7292cc");
                    _writer.WriteElementString("Style", "Solid");
                    _writer.WriteEndElement();

                    // Header cell colors are fixed here: white bold text on a #4c68a2 background
                    // with solid #7292cc borders and 1pt padding.
                    _writer.WriteElementString("BackgroundColor", "#4c68a2");
                    _writer.WriteElementString("PaddingLeft", "1pt");
                    _writer.WriteElementString("PaddingRight", "1pt");
                    _writer.WriteElementString("PaddingTop", "1pt");
                    _writer.WriteElementString("PaddingBottom", "1pt");
                    _writer.WriteEndElement();
                    _writer.WriteEndElement();
                    _writer.WriteEndElement();
                    _writer.WriteEndElement();
                }

                // Closes TablixCells and the header TablixRow; the detail row follows as its
                // sibling.
                _writer.WriteEndElement();
                _writer.WriteEndElement();
                /* Row Cell Header End here*/

                /* Cell Details Start here */
                _writer.WriteStartElement("", "TablixRow", null);
                _writer.WriteElementString("Height", "0.25in");
                _writer.WriteStartElement("", "TablixCells", null);

                for (int i = 0; i < _columnCount; i++)
                {
                    _writer.WriteStartElement("", "TablixCell", null);
                    _writer.WriteStartElement("", "CellContents", null);
                    _writer.WriteStartElement("", "Textbox", null);
                    // Detail textboxes are named after their data column, and rd:DefaultName below
                    // repeats that name.
                    _writer.WriteAttributeString("Name", null, _dataTable.Columns[i].ColumnName);

                    string pDataColumnName = DataTableForGridView.Columns[i].ColumnName;

                    // CanGrow follows the grid column's wrap mode: it is true only when the mode's
                    // string form is exactly True, and any other value gives a fixed-height cell.
                    if (dataTreeGridView.Columns[pDataColumnName].DefaultCellStyle.WrapMode.ToString() == "True")
                    {
                        _writer.WriteElementString("CanGrow", "true");
                    }
                    else
                    {
                        _writer.WriteElementString("CanGrow", "false");
                    }

                    _writer.WriteElementString("KeepTogether", "true");

                    _writer.WriteStartElement("", "Paragraphs", null);
                    _writer.WriteStartElement("", "Paragraph", null);
                    _writer.WriteStartElement("", "TextRuns", null);
                    _writer.WriteStartElement("", "TextRun", null);

                    // Integer-typed columns are wrapped in Sum. For System.Int32 the upper-cased
                    // name SYSTEM.INT32 has INT at index 7, giving =Sum(Fields!Qty.Value); for
                    // System.String IndexOf returns -1 and the plain field expression is used.
                    // Because the test is a substring match, any type name containing INT after
                    // its first character qualifies.
                    if (_dataTable.Columns[i].DataType.ToString().ToUpper().IndexOf("INT") > 0)
                    {                               
                        _writer.WriteElementString("Value", @"=Sum(Fields!" + _dataTable.Columns[i].ColumnName + @".Value)");
                    }
                    else
                    {                               
                        _writer.WriteElementString("Value", @"=Fields!" + _dataTable.Columns[i].ColumnName + @".Value");
                    }

                    _writer.WriteStartElement("", "Style", null);
                    _writer.WriteElementString("FontFamily", pFontFamily);
                    _writer.WriteElementString("FontSize", "8pt");
                    // Detail text is a fixed dark gray (#4d4d4d) at 8pt, with light solid borders
                    // and 2pt padding.
                    _writer.WriteElementString("Color", "#4d4d4d");
                    
                    _writer.WriteEndElement();
                    _writer.WriteEndElement();
                    _writer.WriteEndElement();
                    _writer.WriteElementString("Style", null);
                    _writer.WriteEndElement();
                    _writer.WriteEndElement();

                    _writer.WriteElementString("rd:DefaultName", _dataTable.Columns[i].ColumnName);

                    _writer.WriteStartElement("", "Style", null);
                    _writer.WriteStartElement("", "Border", null);
                    _writer.WriteElementString("Color", "#e5e5e5");
                    _writer.WriteElementString("Style", "Solid");
                    _writer.WriteEndElement();

                    _writer.WriteElementString("PaddingLeft", "2pt");
                    _writer.WriteElementString("PaddingRight", "2pt");
                    _writer.WriteElementString("PaddingTop", "2pt");
                    _writer.WriteElementString("PaddingBottom", "2pt");
                    _writer.WriteEndElement();
                    _writer.WriteEndElement();
                    _writer.WriteEndElement();
                    _writer.WriteEndElement();
                }

                // These four closes end TablixCells, the detail TablixRow, TablixRows and
                // TablixBody.
                _writer.WriteEndElement();
                _writer.WriteEndElement();
                _writer.WriteEndElement();
                _writer.WriteEndElement();

                /* Cell Details End of here */
                _writer.WriteStartElement("", "TablixColumnHierarchy", null);
                _writer.WriteStartElement("", "TablixMembers", null);

                // One empty TablixMember per column, matching the TablixColumns count.
                for (int i = 0; i < _columnCount; i++)
                {
                    _writer.WriteElementString("TablixMember", null);
                }

                _writer.WriteEndElement();
                _writer.WriteEndElement();
                // Two row members pair with the two TablixRows. The first is a static member kept
                // with the following group, which is the header row; the second is the Details
                // group, which repeats the detail row for each data row.
                _writer.WriteStartElement("", "TablixRowHierarchy", null);
                _writer.WriteStartElement("", "TablixMembers", null);
                _writer.WriteStartElement("", "TablixMember", null);
                _writer.WriteElementString("KeepWithGroup", "After");
                _writer.WriteEndElement();
                _writer.WriteStartElement("", "TablixMember", null);
                _writer.WriteStartElement("", "Group", null);
                _writer.WriteAttributeString("Name", null, "Details");
                _writer.WriteEndElement();
                _writer.WriteEndElement();
                _writer.WriteEndElement();
                _writer.WriteEndElement();
                // Binds the Tablix to the data set by DataSetName, then fixes its position and
                // size and gives it no border.
                _writer.WriteElementString("DataSetName", _dataTable.DataSet.DataSetName);
                _writer.WriteElementString("Top", "0.1in");
                _writer.WriteElementString("Left", "0.10417in");
                _writer.WriteElementString("Height", "0.5in");
                _writer.WriteElementString("Width", "8in");
                _writer.WriteStartElement("", "Style", null);
                _writer.WriteStartElement("", "Border", null);
                _writer.WriteElementString("Style", "None");
                _writer.WriteEndElement();
                _writer.WriteEndElement();
                _writer.WriteEndElement();

                _writer.WriteEndElement();                      // End Of ReportItems
                // Body height is 2in, and the report width written after Body closes is 8.10417in.
                _writer.WriteElementString("Height", "2in");
                _writer.WriteElementString("Style", null);

                _writer.WriteEndElement();                      // End Of Body
                _writer.WriteElementString("Width", "8.10417in");


                // <Page> start here ...
                _writer.WriteStartElement("", "Page", null);

                // The page header is emitted only when at least one of HeaderText and
                // HeaderComment is non-empty. Both must be non-null, since ToString is called on
                // them.
                if (HeaderText.ToString() != "" || HeaderComment.ToString() != "")
                {
                    /* <PageHeader> start here */
                    _writer.WriteStartElement("", "PageHeader", null);

                    // Check Condition For Page Header Height
                    if (HeaderText != "" && HeaderComment.ToString() != "")
                    {
                        // Header height grows with content: 0.4in for a title plus a comment,
                        // 0.3in for the title alone and 0.2in for the comment alone.
                        _writer.WriteElementString("Height", "0.4in");
                    }
                    else if (HeaderText != "" && HeaderComment.ToString() == "")
                    {
                        _writer.WriteElementString("Height", "0.3in");
                    }
                    else if (HeaderText == "" && HeaderComment.ToString() != "")
                    {
                        _writer.WriteElementString("Height", "0.2in");
                    }
                    else 
                    {
                        _writer.WriteElementString("Height", "0.01in");
                    }

                    _writer.WriteElementString("PrintOnFirstPage", "true");
                    _writer.WriteElementString("PrintOnLastPage", "true");
                    _writer.WriteStartElement("ReportItems");

                    if (HeaderText != "")
                    {
                        _writer.WriteStartElement("Textbox");
                        _writer.WriteAttributeString("Name", null, "HeaderTextBox1");
                        _writer.WriteElementString("CanGrow", "true");
                        _writer.WriteElementString("KeepTogether", "true");

                        _writer.WriteStartElement("", "Paragraphs", null);
                        _writer.WriteStartElement("", "Paragraph", null);
                        _writer.WriteStartElement("", "TextRuns", null);
                        _writer.WriteStartElement("", "TextRun", null);
                        _writer.WriteElementString("Value", HeaderText);
                        _writer.WriteStartElement("", "Style", null);
                        _writer.WriteElementString("FontFamily",  pFontFamily);
                        // The title text is 12pt in the same font family as the table.
                        _writer.WriteElementString("FontSize", "12pt");     // Specified font size for header
                        _writer.WriteEndElement();
                        _writer.WriteEndElement();
                        _writer.WriteEndElement();
                        _writer.WriteElementString("Style", "");
                        _writer.WriteEndElement();
                        _writer.WriteEndElement();
                        _writer.WriteElementString("rd:DefaultName", "HeaderTextBox1");
                        // The title sits 0.02in from the top of the page header, in a 6in-wide
                        // box.
                        _writer.WriteElementString("Top", "0.02in");
                        _writer.WriteElementString("Left", "0.28833in");
                        _writer.WriteElementString("Height", "0.3in");
                        _writer.WriteElementString("Width", "6.0in");
                        _writer.WriteStartElement("", "Style", null);
                        _writer.WriteStartElement("", "Border", null);
                        _writer.WriteElementString("Style", "None");
                        _writer.WriteEndElement();
                        _writer.WriteElementString("PaddingLeft", "2pt");
                        _writer.WriteElementString("PaddingRight", "2pt");
                        _writer.WriteElementString("PaddingTop", "2pt");
                        _writer.WriteElementString("PaddingBottom", "2pt");
                        _writer.WriteEndElement();
                        _writer.WriteEndElement();
                    }

                    if (HeaderComment != "")
                    {
                        _writer.WriteStartElement("Textbox");
                        _writer.WriteAttributeString("Name", null, "HeaderTextBox2");
                        _writer.WriteElementString("CanGrow", "true");
                        _writer.WriteElementString("KeepTogether", "true");

                        _writer.WriteStartElement("", "Paragraphs", null);
                        _writer.WriteStartElement("", "Paragraph", null);
                        _writer.WriteStartElement("", "TextRuns", null);
                        _writer.WriteStartElement("", "TextRun", null);
                        _writer.WriteElementString("Value", HeaderComment);
                        _writer.WriteStartElement("", "Style", null);
                        _writer.WriteElementString("FontFamily", pFontFamily);
                        _writer.WriteElementString("FontSize", "8pt");            // Specified font size for header comment
                        _writer.WriteElementString("FontWeight", "Normal");
                        _writer.WriteEndElement();
                        _writer.WriteEndElement();
                        _writer.WriteEndElement();
                        _writer.WriteElementString("Style", "");
                        _writer.WriteEndElement();
                        _writer.WriteEndElement();
                        _writer.WriteElementString("rd:DefaultName", "HeaderTextBox2");

                        // The comment sits at 0.25in when a title occupies the top and at 0.02in
                        // otherwise, so a lone comment moves up into the title's place.
                        if (HeaderText != "")
                        {
                            _writer.WriteElementString("Top", "0.25in");
                        }
                        else
                        {
                            _writer.WriteElementString("Top", "0.02in");
                        }
                        _writer.WriteElementString("Left", "0.28833in");
                        _writer.WriteElementString("Height", "0.2in");
                        _writer.WriteElementString("Width", "6.0in");
                        _writer.WriteElementString("ZIndex", "2");
                        _writer.WriteStartElement("", "Style", null);
                        _writer.WriteStartElement("", "Border", null);
                        _writer.WriteElementString("Style", "None");
                        _writer.WriteEndElement();
                        _writer.WriteElementString("PaddingLeft", "2pt");
                        _writer.WriteElementString("PaddingRight", "2pt");
                        _writer.WriteElementString("PaddingTop", "2pt");
                        _writer.WriteElementString("PaddingBottom", "2pt");
                        _writer.WriteEndElement();
                        _writer.WriteEndElement();
                    }

                    // Closes the header ReportItems, adds a borderless Style and then closes
                    // PageHeader.
                    _writer.WriteEndElement();
                    _writer.WriteStartElement("Style");
                    _writer.WriteStartElement("Border");
                    _writer.WriteElementString("Style", "None");
                    _writer.WriteEndElement();
                    _writer.WriteEndElement();
                    _writer.WriteEndElement();
                    /* </PageHeader> end here */
                }

                // <PageFooter> start here ...

                _writer.WriteStartElement("", "PageFooter", null);
                // The page footer is always written, whatever the header texts are.
                _writer.WriteElementString("Height", "0.33333in");
                _writer.WriteElementString("PrintOnFirstPage", "true");
                _writer.WriteElementString("PrintOnLastPage", "true");
                _writer.WriteStartElement("ReportItems");
                _writer.WriteStartElement("Textbox");
                _writer.WriteAttributeString("Name", null, "FooterTextBox1");
                _writer.WriteElementString("CanGrow", "true");
                _writer.WriteElementString("KeepTogether", "true");

                _writer.WriteStartElement("", "Paragraphs", null);
                _writer.WriteStartElement("", "Paragraph", null);
                _writer.WriteStartElement("", "TextRuns", null);
                _writer.WriteStartElement("", "TextRun", null);
                // Renders as page/total, e.g. 3/10 on the third of ten pages; this box is 1in wide
                // at the footer's left.
                _writer.WriteElementString("Value", "=Globals!PageNumber.ToString() + \"/\" +  Globals!TotalPages.ToString()");
                _writer.WriteElementString("Style", "");
                _writer.WriteEndElement();
                _writer.WriteEndElement();
                _writer.WriteElementString("Style", "");
                _writer.WriteEndElement();
                _writer.WriteEndElement();
                _writer.WriteElementString("rd:DefaultName", "FooterTextBox1");
                _writer.WriteElementString("Top", "0.01in");
                _writer.WriteElementString("Left", "0.28833in");
                _writer.WriteElementString("Height", "0.25in");
                _writer.WriteElementString("Width", "1in");
                _writer.WriteStartElement("", "Style", null);
                _writer.WriteStartElement("", "Border", null);
                _writer.WriteElementString("Style", "None");
                _writer.WriteEndElement();
                _writer.WriteElementString("PaddingLeft", "2pt");
                _writer.WriteElementString("PaddingRight", "2pt");
                _writer.WriteElementString("PaddingTop", "2pt");
                _writer.WriteElementString("PaddingBottom", "2pt");
                _writer.WriteEndElement();
                _writer.WriteEndElement();

                // New added for footer 2 column
                _writer.WriteStartElement("Textbox");
                _writer.WriteAttributeString("Name", null, "FooterTextBox2");
                _writer.WriteElementString("CanGrow", "true");
                _writer.WriteElementString("KeepTogether", "true");

                _writer.WriteStartElement("", "Paragraphs", null);
                _writer.WriteStartElement("", "Paragraph", null);
                _writer.WriteStartElement("", "TextRuns", null);
                _writer.WriteStartElement("", "TextRun", null);
                // FooterText is shown at 6pt to the right of the page number, starting 1.5in from
                // the left.
                _writer.WriteElementString("Value", FooterText);
                _writer.WriteStartElement("", "Style", null);
                _writer.WriteElementString("FontFamily", pFontFamily);
                _writer.WriteElementString("FontSize", "6pt");
                _writer.WriteElementString("FontWeight", "Normal");
                _writer.WriteEndElement();
                _writer.WriteEndElement();
                _writer.WriteEndElement();
                _writer.WriteElementString("Style", "");
                _writer.WriteEndElement();
                _writer.WriteEndElement();
                _writer.WriteElementString("rd:DefaultName", "FooterTextBox2");
                _writer.WriteElementString("Top", "0.01in");
                _writer.WriteElementString("Left", "1.5in");
                _writer.WriteElementString("Height", "0.25in");
                _writer.WriteElementString("Width", "6in");
                _writer.WriteElementString("ZIndex", "1");
                _writer.WriteStartElement("", "Style", null);
                _writer.WriteStartElement("", "Border", null);
                _writer.WriteElementString("Style", "None");
                _writer.WriteEndElement();
                _writer.WriteElementString("PaddingLeft", "2pt");
                _writer.WriteElementString("PaddingRight", "2pt");
                _writer.WriteElementString("PaddingTop", "2pt");
                _writer.WriteElementString("PaddingBottom", "2pt");
                _writer.WriteEndElement();
                _writer.WriteEndElement();
                // End of New added for footer 2 column


                _writer.WriteEndElement();

                // After the footer ReportItems closes, a borderless Style is added and PageFooter
                // is closed.
                _writer.WriteStartElement("Style");
                _writer.WriteStartElement("Border");
                _writer.WriteElementString("Style", "None");
                _writer.WriteEndElement();
                _writer.WriteEndElement();
                _writer.WriteEndElement();

                // Closing <PageFooter> here ...


                // <LeftMargin> start here ...
                _writer.WriteStartElement("", "LeftMargin", null);
                // The page margins are 0.1in on every side, narrower than the half-inch margins
                // used by GenerateRdlcFile.
                _writer.WriteString("0.1in");
                _writer.WriteEndElement();                      // Closing <LeftMargin> here ...

                // <RightMargin> start here ...
                _writer.WriteStartElement("", "RightMargin", null);
                _writer.WriteString("0.1in");
                _writer.WriteEndElement();                      // Closing <RightMargin> here ...

                // <TopMargin> start here ...
                _writer.WriteStartElement("", "TopMargin", null);
                _writer.WriteString("0.1in");
                _writer.WriteEndElement();                      // Closing <TopMargin> here ...

                // <BottomMargin> start here ...
                _writer.WriteStartElement("", "BottomMargin", null);
                _writer.WriteString("0.1in");
                _writer.WriteEndElement();                      // Closing <BottomMargin> here ...

                // An empty Style element closes out Page before Page itself ends.
                _writer.WriteStartElement("", "Style", null);
                _writer.WriteEndElement();

                // Closing <Page> here ...
                _writer.WriteEndElement();

                // <ReportID> start here ...
                _writer.WriteStartElement("", "rd:ReportID", null);
                // Every generated definition carries this same fixed report ID.
                _writer.WriteString("2346d7a8-6dde-4ef3-b2dc-bec16946e9ff");
                _writer.WriteEndElement();

                // <ReportUnitType> start here ...
                _writer.WriteStartElement("", "rd:ReportUnitType", null);
                // Inch units match the in-suffixed measurements written throughout.
                _writer.WriteString("Inch");
                _writer.WriteEndElement();


                // End Report <Report>
                _writer.WriteEndElement();
                _writer.Flush();

                // The string is taken before the finally block closes the writer, so closing
                // afterwards does not change the returned text.
                return stringBuilder.ToString();

            }
            catch
            {
                // A bare throw keeps the original stack trace; Close still runs in the finally
                // block.
                throw;
            }
            finally
            {
                _writer.Close();
            }
        }

        /// <summary>
        /// Writes one TableCell holding a single Textbox for the Table layout of GenerateRdlcFile.
        /// The caller must have a TableCells element open and builds the textbox name itself, and
        /// the cell is fully closed before returning.
        /// </summary>
        private static void AddCell(XmlTextWriter _writer, string name, string backgroundColor, string textColor,
            string textAlign, Int32 fontWeight, Int32 ZIndex, string value)
        {
            _writer.WriteStartElement("", "TableCell", null);
            _writer.WriteStartElement("", "ReportItems", null);
            _writer.WriteStartElement("", "Textbox", null);
            _writer.WriteAttributeString("Name", name);

            _writer.WriteStartElement("", "ZIndex", null);
            _writer.WriteString(ZIndex.ToString(CultureInfo.InvariantCulture));
            _writer.WriteEndElement(); // End ZIndex

            _writer.WriteStartElement("", "Style", null);

            _writer.WriteStartElement("", "TextAlign", null);
            _writer.WriteString(textAlign);
            _writer.WriteEndElement();

            _writer.WriteStartElement("", "Color", null);
            _writer.WriteString(textColor);
            _writer.WriteEndElement();

            _writer.WriteStartElement("", "BackgroundColor", null);
            _writer.WriteString(backgroundColor);
            _writer.WriteEndElement();

            _writer.WriteStartElement("", "FontWeight", null);

            // A weight of 0 is written as 100, matching the default of the weight fields. Detail
            // and footer cells pass 0 and header cells pass 700.
            if (fontWeight == 0)
            {
                _writer.WriteString("100");
            }
            else
            {
                _writer.WriteString(fontWeight.ToString(CultureInfo.InvariantCulture));
            }
            _writer.WriteEndElement();

            _writer.WriteStartElement("", "PaddingLeft", null);
            _writer.WriteString("2pt");
            _writer.WriteEndElement();

            _writer.WriteStartElement("", "PaddingBottom", null);
            _writer.WriteString("2pt");
            _writer.WriteEndElement();

            _writer.WriteStartElement("", "PaddingRight", null);
            _writer.WriteString("2pt");
            _writer.WriteEndElement();

            _writer.WriteStartElement("", "PaddingTop", null);
            _writer.WriteString("2pt");
            _writer.WriteEndElement();

            _writer.WriteEndElement();  // End Style


            // Every Table cell may grow vertically to fit its content.
            _writer.WriteStartElement("", "CanGrow", null);
            _writer.WriteString("true");
            _writer.WriteEndElement();

            _writer.WriteStartElement("", "Value", null);
            // The value is written as escaped text, so a header caption and an = expression are
            // stored the same way.
            _writer.WriteString(value);
            _writer.WriteEndElement();  // End Value

            _writer.WriteEndElement();  // End Textbox
            _writer.WriteEndElement();  // End ReportItems
            _writer.WriteEndElement();  // End TableCell
        }

        /// <summary>
        /// Releases the three font families and the DataSet handed to the constructor. Callers that
        /// still need that DataSet must not dispose this object first.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes any later call do nothing. It is set even when disposing is false, so
            // managed objects are released only if the first call passes true.
            if (!disposed)
            {
                if (disposing)
                {
                    _fontFamilyHeader.Dispose();
                    _fontFamilyBody.Dispose();
                    _fontFamilyFooter.Dispose();
                    _data.Dispose();
                }
            }

            disposed = true;
        }
    }
}
