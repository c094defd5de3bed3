/*
 * Implements a type-ahead search bar for a DataGridView, which can also sit over a TreeGridView.
 * It finds cells whose text in the bound DataTable starts with the typed characters, or contains
 * them in context mode, ignoring case. The host forwards key presses to KeyPressAnalizer and key
 * downs to KeyDownAnalizer. Each printable key extends the search text and starts a
 * ClassQuickSearch on a new thread, whose succeeded event reaches SearchPauce, which runs
 * searchForQuickSearch on the UI thread through the grid's Invoke. F3, Shift+F3 and the arrow
 * buttons repeat the search from the last hit. Ctrl+Q or the first button toggle context mode and
 * save it per style, and showing or hiding the bar shrinks or restores the grid height.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using System.Resources;
using TreeGridViewLib;
using System.Threading;
using OA_InterfaceTools;

namespace VELVETRO
{
    /// <summary>
    /// All state sits in instance fields shared by the key handlers, the buttons and the search
    /// callback. The grid, table and tree references are replaced on every KeyPressAnalizer or
    /// KeyDownAnalizer call, so the buttons search whichever grid was passed last.
    /// </summary>
    public class OUQuickSearch : UserControl
    {

        /// <summary>
        /// Raised for each hit with the grid row, column, search text and context flag. button1
        /// also raises it with -1, -1 and an empty text after toggling the mode.
        /// </summary>
        public event QuickSearchSucceedEventHandler QuickSearchSucceeded;
        /// <summary>
        /// Invokes the event without a null check; every caller in this class tests
        /// QuickSearchSucceeded for null first.
        /// </summary>
        protected virtual void OnQuickSearchSucceeded(QuickSearchSucceededArgs e)
        {
            QuickSearchSucceeded(this, e);
        }

        /// <summary>
        /// Regular-style copy of the search box font, rebuilt on each key press and applied to the
        /// red, unmatched tail of the search text.
        /// </summary>
        private System.Drawing.Font fnt;
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Full grid height before the bar took space from it; growWidth puts the grid back to this
        /// when the bar hides. Example: a 400-pixel grid shrunk for a 23-pixel bar becomes 375, and
        /// 400 is restored on hide.
        /// </summary>
        private int saveGridHeight;
        private string StyleName = "";
        /// <summary>
        /// Current search text; null until the first key or clear, after that an empty string when
        /// nothing is typed.
        /// </summary>
        private string QuickSearch;
        /// <summary>
        /// One entry per reported hit, as {grid row, column, search text} strings. Backspace pops
        /// it only when its count equals the text length, that is when every typed character
        /// produced a hit.
        /// </summary>
        private Stack<string[]> PreviousLocation = new Stack<string[]>();
        /// <summary>
        /// Row where the next search starts; searchForQuickSearch changes it while wrapping, so
        /// callers set it before each call.
        /// </summary>
        public int QuickSearchStartRow;
        /// <summary>
        /// Grid row of the last hit, in tree order when a tree column exists; later searches start
        /// from it.
        /// </summary>
        public int QuickSearchedRow;
        /// <summary>
        /// MinValue means no key-triggered search is pending; set by the first key of a burst and
        /// reset once the UI-thread search ends or Invoke fails.
        /// </summary>
        private DateTime QuickSearchStart = DateTime.MinValue;
        private ClassQuickSearch MyClassQuickSearch;
        private Thread QuickSearchThread;
        /// <summary>
        /// Lets only one SearchPauce call pass per pending period: cleared when QuickSearchStart is
        /// armed, set by the first handler that gets through.
        /// </summary>
        private bool QuickSearchStarted;
        /// <summary>
        /// Text that last produced a hit; characters typed beyond it are painted red.
        /// </summary>
        private string QuickSearchPreviousFind = "";
        /// <summary>
        /// When true, searches scan only the given column row by row; otherwise they scan every
        /// cell row by row, left to right, with wrap-around.
        /// </summary>
        public bool QuickSearchInSelectedColumn;
        /// <summary>
        /// Cleared while resizeGridHeight changes the grid height, so ParentResize ignores that
        /// change and keeps the saved full height.
        /// </summary>
        private bool SavesaveGridHeightIsResizeEvent = true;
        private DORVOTRO_Interface MyORIS_Interface;
        public System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Holds "True" for contains matching; any other value, null included, means prefix
        /// matching.
        /// </summary>
        private string QuickSuearchIsContext;

        /// <summary>
        /// The bar stays hidden until there is search text to show.
        /// </summary>
        public OUQuickSearch()
        {
            InitializeComponent();
            this.Visible = false;
        }

        /// <summary>
        /// References from the latest KeyPressAnalizer or KeyDownAnalizer call, used by the buttons
        /// and by searchForQuickSearch; ClearQuickSearch drops the table.
        /// </summary>
        private TreeGridViewLib.TreeGridView _treeGridView;
        private System.Data.DataTable _SourceDataTable;
        private bool _ExistsTreeColumn;
        private DataGridView dataGridView;
        private DataGridView dataGridViewStat;


        /// <summary>
        /// Quick search
        /// </summary>
        public void KeyPressAnalizer(char KeyChar, TreeGridViewLib.TreeGridView treeGridView, DataGridView dataGridView1, ref System.Data.DataTable SourceDataTable, int CellIndex, DORVOTRO_Interface pORIS_Interface, string pStyleName, DataGridView pdataGridViewStat = null, bool ExistsTreeColumn = false)
        {
            _treeGridView = treeGridView;
            _SourceDataTable = null;
            _SourceDataTable = SourceDataTable;
            _ExistsTreeColumn = ExistsTreeColumn;
            dataGridView = dataGridView1;
            dataGridViewStat = pdataGridViewStat;

            // Record the full grid height only while the bar is hidden, because once it is shown
            // the grid is already shrunk.
            if (!this.Visible)
            {
                saveGridHeight = dataGridView1.Height;
            }
            StyleName = pStyleName;
            // The mode is read per style name with "False" as default; without an interface the
            // previous value is kept.
            if (pORIS_Interface != null)
            {
                QuickSuearchIsContext = MyVELVETRO_Tools.GetSetting("CurrentSettings", "QuickSuearchIsContext/" + StyleName, "False", pORIS_Interface, true);
            }
            MyORIS_Interface = pORIS_Interface;
            // Tooltips and icons are refreshed on every key press, so they follow the current
            // language and context mode.
            TranslateToolTip();
            SetPicture();

            fnt = new Font(richTextBoxSearch.Font.Name, richTextBoxSearch.Font.Size, FontStyle.Regular, GraphicsUnit.Point);
            // Backspace (char 8) shortens the text and steps back to the previous hit; it never
            // starts a new search.
            if (KeyChar == 8)
            {
                if (QuickSearch != null && QuickSearch.Length > 0)
                {
                    // The text is still non-empty here, so this only keeps the bar visible.
                    growWidth(false);
                    // With more than one recorded hit the cell can step back; with one or none the
                    // text is simply cleared.
                    if (PreviousLocation.Count > 1)
                    {
                        // Equal counts mean the last character had its own hit, which is dropped
                        // so the cell returns to the hit before it. Example: typing "ab" with hits
                        // for "a" and "ab" gives 2 entries for length 2; Backspace pops the "ab"
                        // hit and selects the "a" cell.
                        if (PreviousLocation.Count == QuickSearch.Length)
                        {
                            PreviousLocation.Pop();
                            var o = PreviousLocation.Peek();
                            if (treeGridView == null)
                            {
                                // Stored entries are {row, column}; without a tree the row indexes
                                // the grid directly.
                                dataGridView1.CurrentCell = dataGridView1[int.Parse(o[1].ToString()), int.Parse(o[0].ToString())];
                            }
                            else
                            {
                                int RowIndex = int.Parse(o[0].ToString());
                                if (_ExistsTreeColumn && treeGridView != null)
                                {
                                    // Rows were stored in tree order, so they go through
                                    // GetTableIndex, as searchForQuickSearch does before setting a
                                    // cell.
                                    RowIndex = treeGridView.GetTableIndex(int.Parse(o[0].ToString()));
                                }
                                dataGridView1.CurrentCell = dataGridView1[int.Parse(o[1].ToString()), RowIndex];
                            }
                        }
                        QuickSearch = QuickSearch.Substring(0, QuickSearch.Length - 1);
                        richTextBoxSearch.Text = QuickSearch;
                        // Characters left beyond the last successful text are marked red again as
                        // unmatched. Example: last hit "ab", text now "abc" gives selection start
                        // 2, length 1.
                        if (QuickSearchPreviousFind.Length < QuickSearch.Length)
                        {
                            richTextBoxSearch.SelectionStart = QuickSearchPreviousFind.Length;
                            richTextBoxSearch.SelectionLength = QuickSearch.Length - QuickSearchPreviousFind.Length;
                            richTextBoxSearch.SelectionFont = fnt;
                            richTextBoxSearch.SelectionColor = Color.Red;
                        }
                    }
                    else
                    {
                        // Only one recorded hit: the whole text is dropped and the next search
                        // starts at row 0.
                        QuickSearchStartRow = 0;
                        QuickSearch = "";
                        richTextBoxSearch.Text = QuickSearch;
                    }
                }
                else
                {
                    // Backspace on empty text hides the bar, restores the grid height and forgets
                    // all recorded hits.
                    QuickSearchStartRow = 0;
                    QuickSearch = "";
                    richTextBoxSearch.Text = QuickSearch;
                    growWidth(false);
                    PreviousLocation.Clear();
                }
                return;
            }

            // Letters, digits and the punctuation accepted by IsCharSpecSimbol extend the search;
            // other keys are ignored here.
            if (Char.IsLetterOrDigit(KeyChar) || IsCharSpecSimbol(KeyChar))
            {
                // Each new character searches again from the last hit's row, so a longer text that
                // still matches there keeps the same cell.
                QuickSearchStartRow = QuickSearchedRow;
                // A new burst is armed only after the previous search has finished and reset
                // QuickSearchStart.
                if (QuickSearchStart == DateTime.MinValue)
                {
                    QuickSearchStarted = false;
                    QuickSearchStart = DateTime.Now;
                }

                QuickSearch = QuickSearch + KeyChar;
                // Created and subscribed once, then reused for every key.
                if (MyClassQuickSearch == null)
                {
                    MyClassQuickSearch = new ClassQuickSearch();
                    MyClassQuickSearch.ClassQuickSearchSucceeded += new ClassQuickSearchSucceedEventHandler(SearchPauce);
                }


                // The search object gets the text typed so far; SearchPauce compares it with
                // QuickSearch and drops events for text that has since changed.
                MyClassQuickSearch.FinedWhat = QuickSearch;
                MyClassQuickSearch.dataGridView1 = dataGridView1;
                MyClassQuickSearch.CellIndex = CellIndex;
                // Each key starts a new thread on the same ClassQuickSearch instance, whose fields
                // were just overwritten with the newest values.
                QuickSearchThread = new Thread(MyClassQuickSearch.QuickSearchPause);
                QuickSearchThread.Start();
            }
        }

        /// <summary>
        /// Handler for ClassQuickSearchSucceeded, called off the UI thread. It passes at most once
        /// per pending period and only for the current text, then searches from e.CellIndex. On a
        /// hit the text turns gray and becomes the last successful text; on a miss it beeps, forces
        /// the bar visible and paints the unmatched tail red.
        /// </summary>
        public void SearchPauce(Object Caller, ClassQuickSearchSucceededArgs e)
        {
            System.Windows.Forms.MethodInvoker m = null;

            if (QuickSearchStarted) return;
            if (QuickSearch != e.FinedWhat) return;

            QuickSearchStarted = true;
            try
            {
                if (m == null)
                {
                    // The delegate touches controls and the grid, so it has to run through Invoke
                    // on the UI thread, not on the search thread: through the grid searched, as
                    // Mono runs no Invoke on the bar once it has been hidden.
                    m = delegate()
                    {
                        // searchForQuickSearch reads the QuickSearch field, which holds the latest
                        // text when the delegate actually runs.
                        if (searchForQuickSearch(e.dataGridView1, e.CellIndex, true))
                        {
                            richTextBoxSearch.SelectionStart = 0;
                            richTextBoxSearch.SelectionLength = QuickSearch.Length;
                            richTextBoxSearch.SelectionColor = Color.Gray;
                            richTextBoxSearch.Text = QuickSearch;
                            growWidth(false);
                            // Resetting the start time lets the next key arm a new search.
                            QuickSearchStart = DateTime.MinValue;
                            QuickSearchPreviousFind = QuickSearch;
                        }
                        else
                        {
                            System.Console.Beep();
                            richTextBoxSearch.Text = QuickSearch;
                            richTextBoxSearch.SelectionStart = QuickSearchPreviousFind.Length;
                            richTextBoxSearch.SelectionLength = QuickSearch.Length - QuickSearchPreviousFind.Length;
                            richTextBoxSearch.SelectionFont = fnt;
                            richTextBoxSearch.SelectionColor = Color.Red;
                            growWidth(true);
                            QuickSearchStart = DateTime.MinValue;
                        }

                    };

                }
                e.dataGridView1.Invoke(m);
            }
            catch
            {
                // If Invoke throws, the pending state is reset so the next key can search again.
                QuickSearchStart = DateTime.MinValue;
            }
        }


        /// <summary>
        /// Called with the grid to track its full height. While the bar is visible the grid is
        /// short by the bar's height plus 2, so that is added back. Example: a grid of 375 with a
        /// 23-pixel bar gives 400.
        /// </summary>
        public void ParentResize(DataGridView dataGridView1)
        {
            // Ignores the height change that resizeGridHeight itself makes.
            if (!SavesaveGridHeightIsResizeEvent) return;
            if (!this.Visible)
            {
                saveGridHeight = dataGridView1.Height;
            }
            else
            {
                saveGridHeight = dataGridView1.Height + this.Height + 2;
            }

        }
        /// <summary>
        /// Accepts space and the listed ASCII punctuation as search characters; '@', '{', '|', '}',
        /// '~' and every other non-alphanumeric char return false.
        /// </summary>
        private bool IsCharSpecSimbol(Char Pchar)
        {
            if (Pchar == ' ') return true;
            if (Pchar == '!') return true;
            if (Pchar == '"') return true;
            if (Pchar == '#') return true;
            if (Pchar == '$') return true;
            if (Pchar == '%') return true;
            if (Pchar == '&') return true;
            if (Pchar == '\'') return true;
            if (Pchar == '(') return true;
            if (Pchar == ')') return true;
            if (Pchar == '*') return true;
            if (Pchar == '+') return true;
            if (Pchar == ',') return true;
            if (Pchar == '-') return true;
            if (Pchar == '.') return true;
            if (Pchar == '/') return true;
            if (Pchar == ':') return true;
            if (Pchar == ';') return true;
            if (Pchar == '<') return true;
            if (Pchar == '=') return true;
            if (Pchar == '>') return true;
            if (Pchar == '?') return true;
            if (Pchar == '[') return true;
            if (Pchar == '\\') return true;
            if (Pchar == ']') return true;
            if (Pchar == '^') return true;
            if (Pchar == '_') return true;
            if (Pchar == '`') return true;
            return false;
        }

        /// <summary>
        /// Only sets visibility. Forced or non-empty text shows the bar. Empty text hides it, first
        /// restoring the grid height if the bar was showing and no statistics grid is visible. Null
        /// text changes nothing.
        /// </summary>
        private void growWidth(bool ForceVisible)
        {
            if (ForceVisible)
            {
                this.Visible = true;
                return;
            }
            if (QuickSearch == null)
            {
                return;
            }

            if (QuickSearch.Length == 0)
            {
                if (this.Visible && dataGridView != null && !StartistiqIsVisible())
                {
                    dataGridView.Height = saveGridHeight;
                }
                this.Visible = false;
            }
            else
            {
                this.Visible = true;
            }
            
        }
        /// <summary>
        /// Scans the DataTable for QuickSearch from QuickSearchStartRow and column CellIndex,
        /// forward or backward, and returns true on the first match. A match sets QuickSearchedRow.
        /// It then either raises QuickSearchSucceeded and records the hit, or moves the grid's
        /// current cell. Shows the wait cursor while scanning.
        /// </summary>
        private bool searchForQuickSearch(DataGridView dataGridView1, int CellIndex, bool IsForward)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // i is the start column, j the exclusive row limit for forward scans, at first the
            // whole table.
            int i = CellIndex;
            int j = _SourceDataTable.Rows.Count;
            if (!QuickSearchInSelectedColumn)
            {
                if (IsForward)
                {
                    // Callers pass CellIndex + 1 to start after the current cell; a value past the
                    // last column starts from column 0 of the next row.
                    if (i >= dataGridView1.Columns.Count)
                    {
                        i = 0;
                        QuickSearchStartRow++;
                    }
                }
                else
                {
                    // Callers pass the current column plus one for backward searches too, so minus
                    // two is the column before the current one. Example: current column 3, passed
                    // 4, start at 2.
                    i = CellIndex - 2;
                    if (i < 0)
                    {
                        i = (dataGridView1.Columns.Count - 1);
                        j--;
                        if (j < 0) j = _SourceDataTable.Rows.Count;
                    }
                }
            }

            // Column mode walks rows in column i only and does not wrap; callers retry from the
            // other end on a miss.
            if (QuickSearchInSelectedColumn)
            {
                int k = QuickSearchStartRow;
                bool InLoop = true;
                while (InLoop)
                {
                    // Hidden, image and checkbox columns are never matched, so in column mode such
                    // a column finds nothing.
                    if (dataGridView1.Columns[i].Visible && dataGridView1.Columns[i].GetType() != typeof(DataGridViewImageColumn) && dataGridView1.Columns[i].GetType() != typeof(DataGridViewCheckBoxColumn))
                    {
                        int TableRowIndex = k;
                        // k is the grid row; with a tree column it is mapped to the DataTable row
                        // that holds its data.
                        if (_ExistsTreeColumn && _treeGridView != null)
                        {
                            TableRowIndex = _treeGridView.GetTableIndex(k);
                        }
                        try
                        {
                            // Context mode is a case-insensitive contains. Example: "mar" matches
                            // "Summary".
                            if (QuickSuearchIsContext == "True")
                            {
                                if (_SourceDataTable.Rows[TableRowIndex][i].ToString().ToUpper().IndexOf(QuickSearch.ToUpper())>=0)
                                {
                                    QuickSearchedRow = k;
                                    resizeGridHeight(k);
                                    // With subscribers the hit is reported and pushed for
                                    // Backspace; without them the current cell moves directly and
                                    // nothing is recorded.
                                    if (QuickSearchSucceeded != null)
                                    {
                                        PreviousLocation.Push(new string[3] { k.ToString(), i.ToString(),QuickSearch});
                                        QuickSearchSucceededArgs ex = new QuickSearchSucceededArgs(k, i, QuickSearch, true);
                                        OnQuickSearchSucceeded(ex);
                                    }
                                    else
                                    {
                                        dataGridView1.CurrentCell = dataGridView1[i, TableRowIndex];
                                    }

                                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                    return true;
                                }
                            }
                            else
                            {
                                // Prefix mode: the cell text must be at least as long as the
                                // search text and start with it, ignoring case. Example: "mar"
                                // matches "Mars" but not "Summary" or "ma".
                                if (QuickSearch != null && _SourceDataTable.Rows[TableRowIndex][i].ToString().Length >= QuickSearch.Length && _SourceDataTable.Rows[TableRowIndex][i].ToString().ToUpper().Substring(0, QuickSearch.Length) == QuickSearch.ToUpper())
                                {
                                    QuickSearchedRow = k;
                                    resizeGridHeight(k);
                                    if (QuickSearchSucceeded != null)
                                    {
                                        PreviousLocation.Push(new string[3] { k.ToString(), i.ToString(), QuickSearch });
                                        QuickSearchSucceededArgs ex = new QuickSearchSucceededArgs(k, i, QuickSearch, false);
                                        OnQuickSearchSucceeded(ex);
                                    }
                                    else
                                    {
                                        dataGridView1.CurrentCell = dataGridView1[i, TableRowIndex];
                                    }

                                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                    return true;
                                }
                            }
                        }
                        catch { }
                    }

                    // Forward scans stop at row j, backward scans below row 0.
                    if (IsForward)
                    {
                        k = k + 1; //повышаем счетчик
                        if (k >= j) InLoop = false;
                    }
                    else
                    {
                        k = k - 1;
                        if (k < 0) InLoop = false;
                    }
                }
            }
            else
            {
                // Two passes give wrap-around: the first scans from the start cell to the end, the
                // second from the top back through the start row. Example with 10 rows, start row
                // 6, column 2: pass one checks row 6 from column 2 and rows 7 to 9; pass two
                // checks rows 0 to 6 in full.
                for (int l = 0; l < 2; l++)
                {
                    int k = QuickSearchStartRow;
                    bool InLoop1 = true;
                    bool InLoop2 = true;
                    while (InLoop1)
                    {
                        if (InLoop2)
                        {
                            if (dataGridView1.Columns[i].Visible && dataGridView1.Columns[i].GetType() != typeof(DataGridViewImageColumn) && dataGridView1.Columns[i].GetType() != typeof(DataGridViewCheckBoxColumn))
                            {
                                //get Table index
                                int TableRowIndex = k;
                                if (_ExistsTreeColumn && _treeGridView != null)
                                {
                                    TableRowIndex = _treeGridView.GetTableIndex(k);
                                }

                                try
                                {
                                    if (QuickSuearchIsContext == "True")
                                    {
                                        if (_SourceDataTable.Rows[TableRowIndex][i].ToString().ToUpper().IndexOf(QuickSearch.ToUpper())>=0)
                                        {
                                            QuickSearchedRow = k;
                                            resizeGridHeight(k);
                                            if (QuickSearchSucceeded != null)
                                            {
                                                PreviousLocation.Push(new string[3] { k.ToString(), i.ToString(), QuickSearch });
                                                QuickSearchSucceededArgs ex = new QuickSearchSucceededArgs(k, i, QuickSearch, true);
                                                OnQuickSearchSucceeded(ex);
                                            }
                                            else
                                            {
                                                dataGridView1.CurrentCell = dataGridView1[i, TableRowIndex];
                                            }

                                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                            return true;
                                        }
                                    }
                                    else
                                    {
                                        if (QuickSearch != null && _SourceDataTable.Rows[TableRowIndex][i].ToString().Length >= QuickSearch.Length && _SourceDataTable.Rows[TableRowIndex][i].ToString().ToUpper().Substring(0, QuickSearch.Length) == QuickSearch.ToUpper())
                                        {
                                            QuickSearchedRow = k;
                                            resizeGridHeight(k);
                                            if (QuickSearchSucceeded != null)
                                            {
                                                PreviousLocation.Push(new string[3] { k.ToString(), i.ToString(), QuickSearch });
                                                QuickSearchSucceededArgs ex = new QuickSearchSucceededArgs(k, i, QuickSearch, false);
                                                OnQuickSearchSucceeded(ex);
                                            }
                                            else
                                            {
                                                dataGridView1.CurrentCell = dataGridView1[i, TableRowIndex];
                                            }
                                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                            return true;
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                        // Step to the next cell in the row; leaving the row resets the column to
                        // the row's first or last one and then advances the row.
                        if (IsForward)
                        {
                            i = i + 1;//переходим по ячейкам
                            if (i >= dataGridView1.Columns.Count) InLoop2 = false;
                        }
                        else
                        {
                            i = i - 1;//переходим по ячейкам
                            if (i < 0) InLoop2 = false;
                        }
                        if (InLoop2) continue;
                        InLoop2 = true;
                        {
                            if (IsForward)
                            {
                                i = 0;
                            }
                            else
                            {
                                i = dataGridView1.Columns.Count - 1;
                            }
                        }
                        if (IsForward)
                        {
                            k = k + 1; //повышаем счетчик
                            if (k >= j) InLoop1 = false;
                        }
                        else
                        {
                            k = k - 1;
                            if (k < 0) InLoop1 = false;
                        }
                    }
                    // Prepare the second pass; forward it ends after the original start row and
                    // restarts at row 0, column 0.
                    if (IsForward)
                    {
                        j = QuickSearchStartRow + 1;
                        QuickSearchStartRow = 0;
                        i = 0;
                    }
                    else
                    {
                        j = 1;
                        QuickSearchStartRow = dataGridView1.Columns.Count - 1;
                        i = dataGridView1.Columns.Count - 1;
                    }
                }
            }
            // No hit in either pass. The grid is still shrunk for the bar when the bar and
            // statistics grid are both hidden.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            resizeGridHeight(0);
            return false;
        }
        /// <summary>
        /// Shrinks the grid by the bar's height plus 2 when neither the bar nor the statistics grid
        /// is showing, the same amount ParentResize adds back.
        /// </summary>
        private void resizeGridHeight(int RowIndex)
        {

            if (!StartistiqIsVisible() && !this.Visible)
            {
                try
                {
                    // Cleared around the height change so ParentResize does not overwrite the
                    // saved full height.
                    SavesaveGridHeightIsResizeEvent = false;
                    dataGridView.Height = saveGridHeight - this.Height - 2;
                    SavesaveGridHeightIsResizeEvent = true;
                }
                catch { }
            }
        }
        /// <summary>
        /// True only when a statistics grid was passed and is visible; then the grid height is left
        /// alone on show and hide.
        /// </summary>
        private bool StartistiqIsVisible()
        {
            if (dataGridViewStat != null)
            {
                if (dataGridViewStat.Visible) return true;
            }
            return false;
        }

        /// <summary>
        /// Handles keys that KeyPressAnalizer never sees. Navigation keys end the search, F3
        /// repeats it from the last hit, and Ctrl+Q toggles context mode. CellIndex is the column
        /// the repeat starts from.
        /// </summary>
        public void KeyDownAnalizer(Keys KeyCode, TreeGridViewLib.TreeGridView treeGridView, DataGridView dataGridView1, ref System.Data.DataTable SourceDataTable, int CellIndex, bool KeyControl, bool ExistsTreeColumn = false)
        {
        
            _treeGridView = treeGridView;
            _SourceDataTable = null;
           _SourceDataTable = SourceDataTable;
            _ExistsTreeColumn = ExistsTreeColumn;

        
            // Navigation keys clear the text, hide the bar and restore the grid height.
            if (KeyCode == Keys.Left |
                KeyCode == Keys.Right |
                KeyCode == Keys.Up |
                KeyCode == Keys.Down |
                KeyCode == Keys.Escape |
                KeyCode == Keys.Enter)
            {
                ClearQuickSearch();
            }
            else if (KeyCode == Keys.F3)
            {
                // ModifierKeys must equal exactly Shift to search backwards, so Ctrl+Shift+F3
                // searches forward.
                bool Forward = true;
                if (Control.ModifierKeys == Keys.Shift)
                {
                    Forward = false;
                }

                if (QuickSearch != "")
                {
                    // Column mode starts one row past the last hit; on a miss it retries once from
                    // the last or first row.
                    if (QuickSearchInSelectedColumn)
                    {
                        if (Control.ModifierKeys == Keys.Shift)
                        {
                            QuickSearchStartRow = QuickSearchedRow - 1;
                        }
                        else
                        {
                            QuickSearchStartRow = QuickSearchedRow + 1;
                        }

                        if (!searchForQuickSearch(dataGridView1, CellIndex, Forward))
                        {
                            if (Control.ModifierKeys == Keys.Shift)
                            {
                                QuickSearchStartRow = dataGridView1.Rows.Count - 1;
                            }
                            else
                            {
                                QuickSearchStartRow = 0;
                            }
                            searchForQuickSearch(dataGridView1, CellIndex, Forward);
                        }
                    }
                    else
                    {
                        // Starts at the hit's row and column CellIndex + 1; backward searches turn
                        // that into the column before CellIndex. On a miss it retries once from
                        // the bottom-right or top-left.
                        QuickSearchStartRow = QuickSearchedRow;
                        if (!searchForQuickSearch(dataGridView1, CellIndex + 1, Forward))
                        {
                            if (Control.ModifierKeys == Keys.Shift)
                            {
                                QuickSearchStartRow = dataGridView1.Rows.Count - 1;
                                CellIndex = dataGridView1.Columns.Count - 1;
                            }
                            else
                            {
                                QuickSearchStartRow = 0;
                                CellIndex = 0;
                            }
                            searchForQuickSearch(dataGridView1, CellIndex, Forward);
                        }
                    }
                }
            }
            // Ctrl+Q toggles context mode, whatever else the key did above.
            if (KeyControl)
            {
                if (KeyCode == Keys.Q)
                {
                    ChangeContxtSearch();
                }
            }
        }
        /// <summary>
        /// Clear QuickSearch
        /// </summary>
        public void ClearQuickSearch()
        {
            // Resets all search state, hides the bar through growWidth and drops the table. The
            // buttons' empty-text checks then keep them from searching until a key handler passes
            // a table again.
            QuickSearchedRow = 0;
            QuickSearch = "";
            QuickSearchPreviousFind = "";
            richTextBoxSearch.Text = QuickSearch;
            growWidth(false);
            _SourceDataTable = null;
            PreviousLocation.Clear();
        }


        private void richTextBoxSearch_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            // The bar grows with the typed text: text width plus the first button's width plus 70.
            // Example: 50-pixel text and a 22-pixel button give 142.
            this.Width = e.NewRectangle.Width + button1.Width + 70;
        }
        /// <summary>
        /// Toggles the mode, tells subscribers, and puts focus back on the grid.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            ChangeContxtSearch();
            if (QuickSearchSucceeded != null)
            {
                // -1, -1 and an empty text mark a mode change rather than a hit.
                QuickSearchSucceededArgs ex2 = new QuickSearchSucceededArgs(-1, -1, "", (QuickSuearchIsContext == "True"));
                OnQuickSearchSucceeded(ex2);
            }
            dataGridView.Focus();
        }
        /// <summary>
        /// Flips the mode string, so null becomes "True", saves it per style and swaps the button
        /// icon.
        /// </summary>
        private void ChangeContxtSearch()
        {
            if (QuickSuearchIsContext == "True")
            {
                QuickSuearchIsContext = "False";
            }
            else
            {
                QuickSuearchIsContext = "True";
            }
            MyVELVETRO_Tools.SetSetting("CurrentSettings", "QuickSuearchIsContext/" + StyleName, QuickSuearchIsContext, MyORIS_Interface);
            SetPicture();
        }
        /// <summary>
        /// With a language set, it switches the thread's UI culture and loads the
        /// "VELVETRO.Dictionary" resources from the assembly holding DataTreeGridView. It then
        /// translates the three tooltips.
        /// </summary>
        private void TranslateToolTip()
        {
            if (MyORIS_Interface != null)
            {
                if (MyORIS_Interface.LanguageAbreviation != null)
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(MyORIS_Interface.LanguageAbreviation);
                    LocRM = new System.Resources.ResourceManager("VELVETRO.Dictionary", typeof(DataTreeGridView).Assembly);
                }
            }
            // Each tooltip's current text is the lookup key, so after a translation the key is the
            // translated text; TextTranslate keeps it when the lookup yields nothing.
            toolTip1.SetToolTip(button1, TextTranslate(toolTip1.GetToolTip(button1), LocRM));
            toolTip1.SetToolTip(button2, TextTranslate(toolTip1.GetToolTip(button2), LocRM));
            toolTip1.SetToolTip(button3, TextTranslate(toolTip1.GetToolTip(button3), LocRM));
        }

        /// <summary>
        /// Returns the resource string for the text. The text itself is returned when the lookup
        /// throws, including when LocRM is still null, or gives null or empty.
        /// </summary>
        private string TextTranslate(string TextForTranslate, ResourceManager LocRM)
        {
            string LocalizedText = "";
            try
            {
                LocalizedText = LocRM.GetString(TextForTranslate);
            }
            catch
            {
            }

            if (LocalizedText == "" | LocalizedText == null)
            {
                return TextForTranslate;
            }
            else
            {
                return LocalizedText;
            }
        }

        /// <summary>
        /// imageList2 gives the down arrow to button2 (next) and the up arrow to button3
        /// (previous). imageList1 index 1 is the context icon and 0 the plain one, as keyed in
        /// InitializeComponent.
        /// </summary>
        private void SetPicture()
        {
            button2.Image = imageList2.Images[0];
            button3.Image = imageList2.Images[1];
            if (QuickSuearchIsContext == "True")
            {
                button1.Image = imageList1.Images[1];
            }
            else
            {
                button1.Image = imageList1.Images[0];
            }

        }

        /// <summary>
        /// Same as F3: next hit from the current cell, wrapping once to the top on a miss.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (QuickSearch != "")
            {
                if (QuickSearchInSelectedColumn)
                {
                    QuickSearchStartRow = QuickSearchedRow + 1;
                    int ColumnIndex = dataGridView.CurrentCell.ColumnIndex;
                    if (!searchForQuickSearch(dataGridView, ColumnIndex, true))
                    {
                        QuickSearchStartRow = 0;
                        searchForQuickSearch(dataGridView, ColumnIndex, true);
                    }
                }
                else
                {
                    QuickSearchStartRow = QuickSearchedRow;
                    int ColumnIndex = dataGridView.CurrentCell.ColumnIndex;
                    if (!searchForQuickSearch(dataGridView, ColumnIndex + 1, true))
                    {
                        QuickSearchStartRow = 0;
                        ColumnIndex = 0;
                        searchForQuickSearch(dataGridView, ColumnIndex, true);
                    }
                }

            }
            dataGridView.Focus();
        }

        /// <summary>
        /// Same as Shift+F3: previous hit, wrapping once to the bottom on a miss.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (QuickSearch != "")
            {
                if (QuickSearchInSelectedColumn)
                {
                    QuickSearchStartRow = QuickSearchedRow - 1;
                    int ColumnIndex = dataGridView.CurrentCell.ColumnIndex;
                    if (!searchForQuickSearch(dataGridView, ColumnIndex, false))
                    {
                        QuickSearchStartRow = dataGridView.Rows.Count - 1;
                        searchForQuickSearch(dataGridView, ColumnIndex, false);
                    }
                }
                else
                {
                    QuickSearchStartRow = QuickSearchedRow;
                    int ColumnIndex = dataGridView.CurrentCell.ColumnIndex;
                    if (!searchForQuickSearch(dataGridView, ColumnIndex + 1, false))
                    {
                        QuickSearchStartRow = dataGridView.Rows.Count - 1;
                        ColumnIndex = dataGridView.Columns.Count - 1;
                        searchForQuickSearch(dataGridView, ColumnIndex, false);
                    }
                }

            }
            dataGridView.Focus();
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container, which owns the tooltip and image lists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Lays out three 22-pixel buttons at x 0, 23 and 47, then the disabled single-line search
        /// box at x 73, which only shows text set in code. The bar's 23-pixel height is the
        /// this.Height used in grid resizing.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OUQuickSearch));
            this.richTextBoxSearch = new System.Windows.Forms.RichTextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.button2 = new System.Windows.Forms.Button();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.button3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // richTextBoxSearch
            // 
            this.richTextBoxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxSearch.BackColor = System.Drawing.Color.White;
            this.richTextBoxSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxSearch.Enabled = false;
            this.richTextBoxSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxSearch.Location = new System.Drawing.Point(73, 1);
            this.richTextBoxSearch.Margin = new System.Windows.Forms.Padding(0);
            this.richTextBoxSearch.Multiline = false;
            this.richTextBoxSearch.Name = "richTextBoxSearch";
            this.richTextBoxSearch.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.richTextBoxSearch.Size = new System.Drawing.Size(78, 22);
            this.richTextBoxSearch.TabIndex = 3;
            this.richTextBoxSearch.Text = "";
            this.richTextBoxSearch.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.richTextBoxSearch_ContentsResized);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.White;
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.button1.ImageIndex = 0;
            this.button1.ImageList = this.imageList1;
            this.button1.Location = new System.Drawing.Point(0, 0);
            this.button1.Margin = new System.Windows.Forms.Padding(0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(22, 22);
            this.button1.TabIndex = 0;
            this.toolTip1.SetToolTip(this.button1, "Context search - Ctrl+Q");
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "QuickSearc.gif");
            this.imageList1.Images.SetKeyName(1, "ContextQuickSearc.gif");
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.White;
            this.button2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.button2.ImageIndex = 0;
            this.button2.ImageList = this.imageList2;
            this.button2.Location = new System.Drawing.Point(23, 0);
            this.button2.Margin = new System.Windows.Forms.Padding(0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(22, 22);
            this.button2.TabIndex = 1;
            this.toolTip1.SetToolTip(this.button2, "Next search - F3");
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "MoveDown.gif");
            this.imageList2.Images.SetKeyName(1, "MoveUp.gif");
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.White;
            this.button3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.button3.FlatAppearance.BorderSize = 0;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.button3.ImageIndex = 1;
            this.button3.ImageList = this.imageList2;
            this.button3.Location = new System.Drawing.Point(47, 0);
            this.button3.Margin = new System.Windows.Forms.Padding(0);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(22, 22);
            this.button3.TabIndex = 2;
            this.toolTip1.SetToolTip(this.button3, "Previous search - Shift+F3");
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // OUQuickSearch
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.button3);
            this.Controls.Add(this.richTextBoxSearch);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Name = "OUQuickSearch";
            this.Size = new System.Drawing.Size(152, 23);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RichTextBox richTextBoxSearch;
        public System.Windows.Forms.Button button1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ImageList imageList1;
        public System.Windows.Forms.Button button2;
        public System.Windows.Forms.Button button3;
        private System.Windows.Forms.ImageList imageList2;
    }



}
