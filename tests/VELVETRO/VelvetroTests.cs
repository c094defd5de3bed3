/*
 * These tests run the generic grid screens on a private copy of a database template. xUnit makes a
 * new instance for each test, so the constructor copies the template, sets the licence state,
 * connects, adds three countries and builds the interface object; Dispose undoes all of it. Tests
 * open views as the task menu does and reach private fields and handlers by reflection through
 * Field and Call. Modal dialogs are answered by WhenShown, which must be armed before the call
 * that opens the dialog, since that call blocks until the dialog closes. Some tests pump messages
 * until the grid catches up, for at most five seconds.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;
using VELVETRO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// VELVETRO's generic screens on a copy of a database template, opened as the program opens a
    /// local database behind the licence check, with the interface object the main program builds.
    /// </summary>
    [Collection("HASP_Tools")]
    public class VelvetroTests : IDisposable
    {
        /// <summary>
        /// Each instance uses its own GUID-named files, so tests never share a database file.
        /// </summary>
        private readonly string DatabaseFile = Path.Combine(Path.GetTempPath(), "VelvetroTests_" + Guid.NewGuid().ToString("N") + ".sdf");
        private readonly string InterfaceFile = Path.Combine(Path.GetTempPath(), "VelvetroInterface_" + Guid.NewGuid().ToString("N") + ".sdf");
        private readonly DataBase ActiveDatabase = new DataBase();
        private readonly ORIS_Interface MyORIS_Interface = new ORIS_Interface();

        /// <summary>
        /// The order matters: the licence state is set before DatabaseConnection, and the country
        /// rows are inserted only after the connection succeeds, because they go through
        /// DBCeConnection.
        /// </summary>
        public VelvetroTests()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The walk climbs parent folders until install/InitDatabaseEntrepreneurialEn.sdf is
            // found. BaseDirectory ends with a separator and GetDirectoryName only strips that
            // separator, so TrimEnd is what makes each step go one level up. If the template is
            // nowhere above, GetDirectoryName eventually returns null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "install", "InitDatabaseEntrepreneurialEn.sdf")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            File.Copy(Path.Combine(dir, "install", "InitDatabaseEntrepreneurialEn.sdf"), DatabaseFile);
            // The state a successful key login leaves.
            KeyState.LoggedIn();
            // LicenseProgramming is set through reflection, with null as the target, so it is
            // static.
            typeof(HASP_Tools).GetProperty("LicenseProgramming").SetValue(null, 1);
            // If this call fails, the whole test fails here, before any screen opens.
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", "", true));
            // The main program shows what the connection left in the error list before it opens screens.
            ActiveDatabase.ErrorClear();
            // These three rows are the view's whole content: the tests count them, search them and
            // sort them. Their numeric codes are 268, 276 and 250.
            foreach (string[] country in new[] { new[] { "GE", "268", "Georgia" }, new[] { "DE", "276", "Germany" }, new[] { "FR", "250", "France" } })
            {
                // Values go in as parameters, so names and codes are never spliced into the SQL
                // text.
                SqlCeCommand cmd = new SqlCeCommand("INSERT INTO [OA_Country] ([CountryCode],[NumericCode],[Name]) VALUES (@Code,@Numeric,@Name)", ActiveDatabase.DBCeConnection);
                cmd.Parameters.AddWithValue("@Code", country[0]);
                cmd.Parameters.AddWithValue("@Numeric", country[1]);
                cmd.Parameters.AddWithValue("@Name", country[2]);
                cmd.ExecuteNonQuery();
            }

            // The interface object as the main program fills it: the interface database with the
            // settings table its ClassInterfaceDB creates, and the dictionaries.
            new SqlCeEngine("Data Source = " + InterfaceFile).CreateDatabase();
            MyORIS_Interface.InterfaceDBConnection = new SqlCeConnection("Data Source = " + InterfaceFile);
            MyORIS_Interface.InterfaceDBConnection.Open();
            new SqlCeCommand("CREATE TABLE [SystemOptions]([SystemOptionsID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,[ParentID] [int],[Level] [int],[SectionName] [nvarchar](1000) NULL" +
                ",[KeyName] [nvarchar](1000) NULL,[ValueString] [ntext] NULL,[ValueBinary] [image] NULL)", MyORIS_Interface.InterfaceDBConnection).ExecuteNonQuery();
            MyORIS_Interface.LanguageAbreviation = "en-US";
            // The three dictionaries are loaded from the assembly that holds DataTreeGridView, and
            // the screens look up their English texts in them.
            MyORIS_Interface.GlobalRM = new[] { new ResourceManager("JaldaDor.Dictionary", typeof(DataTreeGridView).Assembly),
                new ResourceManager("VELVETRO.Dictionary", typeof(DataTreeGridView).Assembly), new ResourceManager("MelroRo.Dictionary", typeof(DataTreeGridView).Assembly) };
        }

        /// <summary>
        /// Connections are closed before the files are deleted. A delete that still fails is
        /// ignored, so one locked file cannot fail the test.
        /// </summary>
        public void Dispose()
        {
            MyORIS_Interface.InterfaceDBConnection.Close();
            ActiveDatabase.CloseDatabase();
            ActiveDatabase.Dispose();
            HASP_Tools.HASP_LogOut();
            try { File.Delete(DatabaseFile); File.Delete(InterfaceFile); } catch { }
        }

        /// <summary>The screen as the main program opens a view from the task menu.</summary>
        private Form OpenView(string ViewName)
        {
            // FormViewBrows is built as an MDI child on the test's database and interface object.
            // The view name is passed both as the view and as its title argument.
            return (Form)Activator.CreateInstance(typeof(FormViewBrows), new object[] { OAFormShowModeENUM.MDIChildForm, ActiveDatabase, MyORIS_Interface, ViewName, "JaldaDor", ViewName, "", "", "" });
        }

        private static DataTreeGridView Grid(Form form)
        {
            // Only the private field dataTreeGridView1 of FormViewBrows is read, so this works on
            // forms of that type alone.
            return (DataTreeGridView)typeof(FormViewBrows).GetField("dataTreeGridView1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        [Fact]
        public void FormViewBrows_ShowsTheViewsRows()
        {
            using (Form form = OpenView("ViewOA_Country"))
            {
                DataTreeGridView grid = Grid(form);
                // The source table and the displayed tree must both hold the three inserted
                // countries.
                Assert.Equal(3, grid.SourceDataTable.Rows.Count);
                Assert.Equal(3, grid.treeGridView1.Rows.Count);
                Assert.Contains("Germany", grid.SourceDataTable.Select("", "[Name]").Select(r => r["Name"].ToString()));
            }
        }

        [Fact]
        public void QuickSearch_MovesToTheRowOfEachSearchInTurn()
        {
            using (Form form = OpenView("ViewOA_Country"))
            {
                // The form is shown so the grid has a current cell and handles its keys.
                form.Show();
                DataTreeGridView grid = Grid(form);
                // Three letters are typed for each name because "Ger" and "Geo" first differ at
                // the third letter, which is what tells Germany from Georgia.
                foreach (string name in new[] { "Germany", "France", "Georgia" })
                {
                    // Typed into the grid, then Escape, as the user does between searches.
                    foreach (char c in name.Substring(0, 3))
                        Call(grid, "treeGridView1_KeyPress_1", grid.treeGridView1, new KeyPressEventArgs(c));
                    // Messages are pumped until the current row is the one searched for, for at
                    // most five seconds, so a search that finishes on a later message still
                    // counts.
                    for (DateTime until = DateTime.Now.AddSeconds(5); !Equals(grid.SourceDataTable.Rows[grid.treeGridView1.CurrentCell.RowIndex]["Name"], name) && DateTime.Now < until; )
                        Application.DoEvents();
                    Assert.Equal(name, grid.SourceDataTable.Rows[grid.treeGridView1.CurrentCell.RowIndex]["Name"]);
                    Call(grid, "treeGridView1_KeyDown_1", grid.treeGridView1, new KeyEventArgs(Keys.Escape));
                }
            }
        }

        [Fact]
        public void QuickSearch_F3InTheLastColumnGoesOnToTheNextRow()
        {
            using (Form form = OpenView("ViewOA_Country"))
            {
                form.Show();
                DataTreeGridView grid = Grid(form);
                // "2" starts Georgia's numeric code (columns 2 and 5, the last) and Germany's ID (column 0).
                Call(grid, "treeGridView1_KeyPress_1", grid.treeGridView1, new KeyPressEventArgs('2'));
                for (DateTime until = DateTime.Now.AddSeconds(5); grid.treeGridView1.CurrentCell.ColumnIndex != 2 && DateTime.Now < until; )
                    Application.DoEvents();
                // The first F3 stays on Georgia's row and moves to column 5. The second finds
                // nothing further on that row and goes on to Germany.
                Call(grid, "treeGridView1_KeyDown_1", grid.treeGridView1, new KeyEventArgs(Keys.F3));
                Assert.Equal(5, grid.treeGridView1.CurrentCell.ColumnIndex);
                Call(grid, "treeGridView1_KeyDown_1", grid.treeGridView1, new KeyEventArgs(Keys.F3));
                Assert.Equal("Germany", grid.SourceDataTable.Rows[grid.treeGridView1.CurrentCell.RowIndex]["Name"]);
            }
        }

        [Fact]
        public void TreeGridView_RefusesAParentFromTheRowsOwnSubtree()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("ParentID", typeof(int));
            table.Rows.Add(1, 0);
            table.Rows.Add(2, 1);
            table.Rows.Add(3, 2);
            // ItemID and ItemParentID are the column indexes of the ID and ParentID columns. The
            // rows form the chain 3 → 2 → 1 → 0.
            TreeGridViewLib.TreeGridView tree = new TreeGridViewLib.TreeGridView { ItemID = 0, ItemParentID = 1 };
            tree.DataTable = table;
            // Row 1 moved under its grandchild 3.
            Assert.ThrowsAny<Exception>(() => table.Rows[0]["ParentID"] = 3);
            Assert.Equal(0, (int)table.Rows[0]["ParentID"]);
        }

        [Fact]
        public void ImportData_KeepsAQuotedValueWithACommaInOneCell()
        {
            string file = Path.Combine(Path.GetTempPath(), "VelvetroImport_" + Guid.NewGuid().ToString("N") + ".csv");
            // The header marks both columns as strings. The first value holds a comma inside
            // quotes, and the quotes must not remain in the cell.
            File.WriteAllLines(file, new[] { "Name[*String*],Code[*String*]", "\"Tbilisi, Georgia\",\"GE\"" });
            try
            {
                DataTable table = new DataTable();
                DataSet set = new DataSet();
                Assert.True(new ImportData().ImportDataTable(MyORIS_Interface, ref table, ExportTypeENUM.ExportTypeToCSV, file));
                Assert.True(new ImportData().ImportDataSet(MyORIS_Interface, ref set, ExportTypeENUM.ExportTypeToCSV, file));
                // Both import paths, to a table and to a data set, must give the same two-cell
                // row.
                foreach (DataTable imported in new[] { table, set.Tables[0] })
                    Assert.Equal(new object[] { "Tbilisi, Georgia", "GE" }, imported.Rows[0].ItemArray);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ComboButton_ShowsItsListAgainAfterTheListWindowWasClosed()
        {
            using (Form form = new Form())
            {
                form.Show();
                OUCComboButton combo = new OUCComboButton();
                form.Controls.Add(combo);
                // Down opens the list, the user closes its window, then Down again.
                Call(combo, "textBox1_KeyDown", combo.textBox1, new KeyEventArgs(Keys.Down));
                combo.MyFormComboButtonList.Close();
                Call(combo, "textBox1_KeyDown", combo.textBox1, new KeyEventArgs(Keys.Down));
                // The list the combo holds after the second Down must be a live form that is on
                // screen.
                Assert.False(combo.MyFormComboButtonList.IsDisposed);
                Assert.True(combo.MyFormComboButtonList.Visible);
            }
        }

        /// <summary>
        /// Answers the dialog the grid opens (run while its modal loop runs): finds it among the open
        /// forms and hands it to Answer.
        /// </summary>
        private static void WhenShown<T>(Action<T> Answer) where T : Form
        {
            // A WinForms Timer ticks on the UI thread through the message loop, so it also ticks
            // while a modal dialog's own loop runs. It polls every 100 ms.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open is T)
                    {
                        // The timer is stopped before Answer runs, so each dialog is answered
                        // once, even if Answer opens further forms.
                        timer.Stop();
                        Answer((T)open);
                        return;
                    }
                }
            };
            timer.Start();
        }

        private static object Field(object owner, string name)
        {
            // The type actually passed is searched, so a private field declared only on a base
            // class is not found; GetValue then fails on null.
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static void Call(object owner, string name, params object[] args)
        {
            // Exceptions thrown by the handler reach the test wrapped in
            // TargetInvocationException.
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        [Fact]
        public void FormFilter_NarrowsTheViewsRows()
        {
            using (Form form = OpenView("ViewOA_Country"))
            {
                DataTreeGridView grid = Grid(form);
                WhenShown<FormFilter>(filter =>
                {
                    DataGridView conditions = filter.dataGridView1;
                    // The filter grid's column 1 Tag names the field. On the Name row: column 0
                    // turns the condition on, column 2's Tag sets the operator, and column 3 holds
                    // the value.
                    DataGridViewRow row = conditions.Rows.Cast<DataGridViewRow>().First(r => r.Cells[1].Tag.ToString() == "Name");
                    row.Cells[0].Value = true;
                    row.Cells[2].Tag = "Equal";
                    row.Cells[3].Value = "Germany";
                    // The SQL is built from the conditions before the Filter button applies it.
                    Call(filter, "CreateFilterSQL");
                    Call(filter, "buttonFilter_Click", null, EventArgs.Empty);
                });
                // This call returns only after the filter dialog has closed, so the source table
                // is checked after the filter is applied.
                grid.ShowFormFilter();
                Assert.Equal(new[] { "Germany" }, grid.SourceDataTable.Rows.Cast<DataRow>().Select(r => r["Name"].ToString()));
            }
        }

        [Fact]
        public void FormFilter_FiltersBySelectedCellsADecimalAmountUnderACommaCulture()
        {
            // The values 40.0 and 5.0 sit next to 40.5, so only an exact reading of 40.5 leaves a
            // single row.
            foreach (double amount in new[] { 40.5, 5.0, 40.0 })
            {
                CashIncomeOrder order = new CashIncomeOrder();
                Assert.True(order.AddNew(ActiveDatabase));
                order.Amount = amount;
                Assert.True(order.Update());
            }
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE writes 40.5 as "40,5", so the filter text is built under a comma separator.
            // The finally block restores the original culture even if an assertion fails.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                using (Form form = OpenView("ViewOA_CashIncomeOrders"))
                {
                    form.Show();
                    DataTreeGridView grid = Grid(form);
                    // Grid rows are matched to source rows by the same index, which picks the row
                    // holding 40.5.
                    DataGridViewRow row = grid.treeGridView1.Rows.Cast<DataGridViewRow>().First(r => Convert.ToDouble(grid.SourceDataTable.Rows[r.Index]["Amount"]) == 40.5);
                    grid.treeGridView1.CurrentCell = row.Cells["Amount"];
                    // the filter drop-down's "filter by the selected cells"
                    Call(grid, "AnalizeDropDowns", "[F-2", false);
                    Assert.Equal(new[] { 40.5 }, grid.SourceDataTable.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["Amount"])));
                }
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void FormStyle_DiscardedChangeRestoresTheGridsLook()
        {
            using (Form form = OpenView("ViewOA_Country"))
            {
                form.Show();
                DataTreeGridView grid = Grid(form);
                // The column width and the header colour are recorded before the dialog opens, so
                // they can be compared once the change is discarded.
                int width = grid.treeGridView1.Columns["Name"].Width;
                int header = grid.treeGridView1.ColumnHeadersDefaultCellStyle.BackColor.ToArgb();
                WhenShown<FormStyle>(style =>
                {
                    // A column's width changed in the dialog, then Close, "Are you sure?" Yes.
                    DataGridView columns = (DataGridView)Field(style, "treeGridView1");
                    // The style dialog's column list shows the column name in cell 3, so selecting
                    // that cell picks the Name column for the width control.
                    columns.CurrentCell = columns.Rows.Cast<DataGridViewRow>().First(r => Equals(r.Cells[3].Value, "Name")).Cells[3];
                    ((NumericUpDown)Field(style, "numericUpDown4")).Value -= 3;
                    // Closing the dialog after a change asks for confirmation in a message box.
                    // This second timer answers Yes once a form nested in MessageBox is open.
                    Timer yes = new Timer { Interval = 100 };
                    yes.Tick += delegate
                    {
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().DeclaringType == typeof(MessageBox));
                        if (box != null) { yes.Stop(); box.DialogResult = DialogResult.Yes; }
                    };
                    yes.Start();
                    // The Close call sits after the timer is started, because the question it
                    // raises blocks until it is answered.
                    style.Close();
                });
                grid.ShowFormStyle();
                // The grid is drawn once into a bitmap, so the checks run after a paint pass.
                grid.treeGridView1.DrawToBitmap(new Bitmap(400, 200), new Rectangle(0, 0, 400, 200));
                Assert.Equal(width, grid.treeGridView1.Columns["Name"].Width);
                Assert.Equal(header, grid.treeGridView1.ColumnHeadersDefaultCellStyle.BackColor.ToArgb());
            }
        }

        [Fact]
        public void FormStyle_ShowsAndSetsAColumnWidthAboveAHundred()
        {
            using (Form form = OpenView("ViewOA_Country"))
            {
                form.Show();
                DataTreeGridView grid = Grid(form);
                // The width 160 is above NumericUpDown's default Maximum of 100, so it shows
                // whether the dialog raises the limit.
                grid.treeGridView1.Columns["Name"].Width = 160;
                decimal shown = 0;
                int set = 0;
                int before = grid.treeGridView1.Columns["Numeric code"].Width;
                WhenShown<FormStyle>(style =>
                {
                    DataGridView columns = (DataGridView)Field(style, "treeGridView1");
                    NumericUpDown width = (NumericUpDown)Field(style, "numericUpDown4");
                    columns.CurrentCell = columns.Rows.Cast<DataGridViewRow>().First(r => Equals(r.Cells[3].Value, "Name")).Cells[3];
                    shown = width.Value;
                    columns.CurrentCell = columns.Rows.Cast<DataGridViewRow>().First(r => Equals(r.Cells[3].Value, "Numeric code")).Cells[3];
                    // A NumericUpDown throws ArgumentOutOfRangeException for a value above its
                    // Maximum. That case is caught here, and the grid's width then shows the value
                    // was refused.
                    try { width.Value = 160; } catch (ArgumentOutOfRangeException) { }
                    // The grid column's width is read straight after the control changes, so a
                    // change made live appears here.
                    set = grid.treeGridView1.Columns["Numeric code"].Width;
                    // Restoring the original width leaves nothing changed, so Close asks no
                    // question and needs no answer.
                    width.Value = before; // unchanged, so Close asks nothing
                    style.Close();
                });
                grid.ShowFormStyle();
                Assert.Equal(160, shown);
                Assert.Equal(160, set);
            }
        }

        [Fact]
        public void FormExport_WritesTheGridsValues()
        {
            string file = Path.Combine(Path.GetTempPath(), "VelvetroExport_" + Guid.NewGuid().ToString("N") + ".csv");
            using (Form form = OpenView("ViewOA_Country"))
            {
                DataTreeGridView grid = Grid(form);
                // Both export options are cleared, so the export neither opens the written file
                // nor limits itself to selected rows.
                grid.exportCheckBoxShowExportFileValue = false;
                grid.exportCheckBoxExportSelectedRecordsValue = false;
                WhenShown<FormExport>(export =>
                {
                    ((RadioButton[])Field(export, "radioButtons"))[2].Checked = true;
                    ((TextBox)Field(export, "textBoxFile")).Text = file;
                    Call(export, "buttonOK_Click", null, EventArgs.Empty);
                });
                grid.ShowFormExport();
            }
            try
            {
                string[] lines = File.ReadAllLines(file);
                // Three countries must give four lines, and each country's name must appear in one
                // of them.
                Assert.Equal(4, lines.Length);
                foreach (string name in new[] { "Georgia", "Germany", "France" })
                    Assert.Contains(lines, l => l.Contains(name));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ReorderAndRemoveTableColumns_PutsTheTablesColumnsInTheGridsDisplayOrder()
        {
            using (Form form = OpenView("ViewOA_Country"))
            {
                form.Show();
                TreeGridViewLib.TreeGridView rows = Grid(form).treeGridView1;
                // the user drags the Name column forward; printing the list reads the grid's order
                rows.Columns["Name"].DisplayIndex = 0;
                DataTable table = Grid(form).SourceDataTable.Copy();
                new VELVETRO_Tools().ReorderAndRemoveTableColumns(table, "", rows);
                // The expected order is the grid's display order, restricted to columns the table
                // still holds after the call.
                Assert.Equal(rows.Columns.Cast<DataGridViewColumn>().Where(c => table.Columns.Contains(c.Name)).OrderBy(c => c.DisplayIndex).Select(c => c.Name),
                    table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            }
        }

        [Fact]
        public void FormExport_ToTheClipboardOfAnEmptyList()
        {
            // The rows are deleted before the view opens, so the grid loads an empty list.
            new SqlCeCommand("DELETE FROM [OA_Country]", ActiveDatabase.DBCeConnection).ExecuteNonQuery();
            using (Form form = OpenView("ViewOA_Country"))
            {
                DataTreeGridView grid = Grid(form);
                grid.exportCheckBoxShowExportFileValue = false;
                grid.exportCheckBoxExportSelectedRecordsValue = false;
                WhenShown<FormExport>(export =>
                {
                    ((RadioButton[])Field(export, "radioButtons"))[3].Checked = true;
                    Call(export, "buttonOK_Click", null, EventArgs.Empty);
                });
                grid.ShowFormExport();
                Assert.Equal(0, grid.SourceDataTable.Rows.Count);
            }
        }

        [Fact]
        public void FormFind_MovesOnFromTheLastColumnAndBackFromTheFirst()
        {
            using (Form form = OpenView("ViewOA_Country"))
            {
                form.Show();
                DataGridView rows = Grid(form).treeGridView1;
                // All columns are made visible, so the search covers the last column, which may
                // start out hidden.
                foreach (DataGridViewColumn column in rows.Columns)
                    column.Visible = true;
                string what = "";
                DataTable source = Grid(form).SourceDataTable;
                // FormFind works on the shown grid and its source table, passed by reference.
                FormFind find = new FormFind(null, rows, new DataTable { Columns = { "FinedWhat" } }, MyORIS_Interface, ref what, ref source);
                find.Show();
                // all columns, any part of a value: each row's codes hold a 2
                ComboBox columns = (ComboBox)Field(find, "comboBoxColumns");
                // Index 0 of the column list stands for all columns. The commit handler is called
                // directly, since setting SelectedIndex in code does not raise
                // SelectionChangeCommitted.
                columns.SelectedIndex = 0;
                Call(find, "comboBoxColumns_SelectionChangeCommitted", null, EventArgs.Empty);
                ((CheckBox)Field(find, "checkBoxContextSearch")).Checked = true;
                ((ComboBox)Field(find, "comboBoxFinedWhat")).Text = "2";
                int last = rows.ColumnCount - 1;
                // The search starts at row 0's last column: the next match must be found on row 1,
                // not past the end.
                rows.CurrentCell = rows[last, 0];
                Call(find, "buttonOK_Click_1", null, EventArgs.Empty);
                Assert.Equal(1, rows.CurrentCell.RowIndex);
                // Searching back from row 1's first column must land on row 0.
                rows.CurrentCell = rows[0, 1];
                Call(find, "buttonPrevious_Click", null, EventArgs.Empty);
                Assert.Equal(0, rows.CurrentCell.RowIndex);
                // on a list with no rows
                source.Rows.Clear();
                rows.Rows.Clear();
                Call(find, "buttonOK_Click_1", null, EventArgs.Empty);
                Assert.True(((Label)Field(find, "labelNoMoreResult")).Visible);
                find.Dispose();
            }
        }

        [Fact]
        public void FormFind_MarksATextFoundAtTheStart()
        {
            using (RichTextBox text = new RichTextBox { Text = "SELECT [Name] FROM [OA_Country]" })
            {
                string what = "SELECT";
                // The search text starts at position 0, the edge case of a match at the very
                // start.
                FormFind find = new FormFind(text, 0, new DataTable { Columns = { "FinedWhat" } }, MyORIS_Interface, ref what);
                find.Show();
                Call(find, "buttonOK_Click_1", null, EventArgs.Empty);
                // "SELECT" is six characters, so selecting 0 to 6 reads the back colour the search
                // gave the match.
                text.Select(0, 6);
                Assert.Equal(Color.FromArgb(246, 185, 77).ToArgb(), text.SelectionBackColor.ToArgb());
                find.Dispose();
            }
        }

        [Fact]
        public void FormStyle_ShowsABoldFontAsBold()
        {
            using (Form form = OpenView("ViewOA_Country"))
            {
                form.Show();
                DataTreeGridView grid = Grid(form);
                // Both the grid font and the Name column's header font are made bold before the
                // style dialog opens.
                grid.treeGridView1.Font = new Font(grid.treeGridView1.Font, FontStyle.Bold);
                grid.treeGridView1.Columns["Name"].HeaderCell.Style.Font = new Font(grid.treeGridView1.Font, FontStyle.Bold);
                string gridFont = "", headerFont = "";
                WhenShown<FormStyle>(style =>
                {
                    gridFont = ((TextBox)Field(style, "textBoxFontType0")).Text;
                    DataGridView columns = (DataGridView)Field(style, "treeGridView1");
                    columns.CurrentCell = columns.Rows.Cast<DataGridViewRow>().First(r => Equals(r.Cells[3].Value, "Name")).Cells[3];
                    headerFont = ((TextBox)Field(style, "textBoxFontType4")).Text;
                    style.Close();
                });
                grid.ShowFormStyle();
                // Each text box shows the style followed by its own number: box 0 for the grid
                // font, box 4 for the selected column's header.
                Assert.Equal("Font bold 0", gridFont);
                Assert.Equal("Font bold 4", headerFont);
            }
        }

        [Fact]
        public void FormLoadSaveStyle_KeepsOneRecordOfAnAddedRow()
        {
            using (FormLoadSaveStyle form = new FormLoadSaveStyle(false, StyleTypeENUM.Sort, "ViewOA_Country", "", ActiveDatabase.DBCeConnection, MyORIS_Interface))
            {
                // The BeforeInsert handler is called once, as one added row.
                Call(form, "dataTreeGridView1_BeforeInsert", null, new BeforeInsertArgs(false, false, 0, 0, "", 0, 0, false));
                DataTable stored = new DataTable();
                new SqlCeDataAdapter("SELECT [StyleType] FROM [OA_Styles] WHERE [TableName]='ViewOA_Country'", ActiveDatabase.DBCeConnection).Fill(stored);
                // The table must hold exactly one record for the view, with StyleType "3"; a
                // second record would show the row stored twice.
                Assert.Equal(new[] { "3" }, stored.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            }
        }

        [Fact]
        public void FormGroupTool_KeepsTheGivenGroupHidesTheListedFieldAndClears()
        {
            using (Form form = OpenView("ViewOA_Country"))
            {
                DataTreeGridView grid = Grid(form);
                DataTable given = new DataTable();
                VELVETRO_Tools tools = new VELVETRO_Tools();
                tools.CreateGroupDataField(ref given);
                // The added row groups by the Name field, with group type 1.
                given.Rows.Add("", "Name", "", "Name", 1, DBNull.Value);
                string groupXML = tools.ConstructGroupXML(given, false, "", new DPCCstruct(), "Countries", "ViewOA_Country");
                // "Numeric code" is passed as the field to hide, and groupXML is the grouping
                // built above.
                using (FormGroupTool tool = new FormGroupTool(ActiveDatabase, "ViewOA_Country", grid.SourceDataTable, null, grid.treeGridView1, groupXML, "", "Countries", ActiveDatabase.DBCeConnection, MyORIS_Interface, "Numeric code", "", new DPCCstruct()))
                {
                    tool.Show();
                    DataRow name = tool._DataTable.Select("[Field] = 'Name'")[0];
                    Assert.Equal("1", name["GroupTypeIndex"].ToString());
                    DataGridView rows = (DataGridView)Field(tool, "dataGridView1");
                    // The tool's grid rows follow _DataTable's order, so the Numeric code row's
                    // index there finds its grid row.
                    Assert.False(rows.Rows[tool._DataTable.Rows.IndexOf(tool._DataTable.Select("[Field] = 'Numeric code'")[0])].Visible);
                    Call(tool, "toolStripButton1_Click", null, EventArgs.Empty);
                    // The toolbar button clears the grouping, so no Field element may remain in
                    // the XML.
                    Assert.DoesNotContain("<Field ", tool._GroupXML);
                }
            }
        }

        [Fact]
        public void FormGroupBrows_SortsTheGroupedRows()
        {
            DataTable group = new DataTable();
            VELVETRO_Tools tools = new VELVETRO_Tools();
            tools.CreateGroupDataField(ref group);
            group.Rows.Add("", "Name", "", "Name", 1, DBNull.Value);
            using (FormGroupBrows form = new FormGroupBrows(ActiveDatabase, "ViewOA_Country", MyORIS_Interface, group, false, "", new DPCCstruct(), "", "Countries"))
            {
                // No table is passed in: the handler must fill pDatatable itself, sorted by the
                // given expression.
                AfterConstructSortArgs sort = new AfterConstructSortArgs("[Name] DESC", null);
                Call(form, "dataTreeGridView1_AfterConstructSort", null, sort);
                // Sorted descending by name: "Ger" comes before "Geo" because r follows o, and
                // France comes last.
                Assert.Equal(new[] { "Germany", "Georgia", "France" }, sort.pDatatable.Rows.Cast<DataRow>().Select(r => r["Name"].ToString()));
            }
        }

        // A grid on the form listing Georgia, Germany and France numbered by sequence, its features enabled before the data.
        static DataTreeGridView ShowThreeCountries(Form form, Action<DataTreeGridView> Enable)
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("SequenceNumber", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add(1, 1, "Georgia");
            table.Rows.Add(2, 2, "Germany");
            table.Rows.Add(3, 3, "France");
            // The grid is added and its form shown before the flags and the data are set. The
            // AutoIncrementFieldName, the Enable callback's flags and SetDataSourse are applied in
            // that order.
            DataTreeGridView grid = new DataTreeGridView { Dock = DockStyle.Fill };
            form.Controls.Add(grid);
            form.Show();
            grid.AutoIncrementFieldName = "ID";
            Enable(grid);
            grid.SetDataSourse(table);
            return grid;
        }

        [Fact]
        public void DragDrop_MovesARowOfAListNumberedBySequence()
        {
            using (Form form = new Form { Width = 600, Height = 400 })
            {
                DataTreeGridView grid = ShowThreeCountries(form, g => g.EnableDragDrop = true);
                // Pumping messages lets the grid lay out its rows before their display rectangles
                // are read.
                Application.DoEvents();
                // France, the last row, dragged onto Georgia, the first.
                typeof(DataTreeGridView).GetField("rowIndexFromMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(grid, 2);
                Rectangle first = grid.treeGridView1.GetRowDisplayRectangle(0, true);
                // DragEventArgs carries screen coordinates, so the middle of row 0 is converted
                // from the grid's client area.
                Point drop = grid.treeGridView1.PointToScreen(new Point(first.X + 5, first.Y + first.Height / 2));
                Call(grid, "treeGridView1_DragDrop", grid.treeGridView1, new DragEventArgs(null, 0, drop.X, drop.Y, DragDropEffects.Move, DragDropEffects.Move));
                // Dropping on row 0 must renumber the sequence: France first, then Georgia and
                // Germany.
                Assert.Equal(new[] { "France", "Georgia", "Germany" }, grid.SourceDataTable.Select("", "[SequenceNumber]").Select(r => r["Name"].ToString()));
            }
        }

        [Fact]
        public void ShowDataSet_ReloadedWithoutDeleteNoLongerDeletes()
        {
            DataSet set = new DataSet();
            set.Tables.Add(new DataTable { Columns = { "Name", "Value" } });
            using (OUCShowDataSet control = new OUCShowDataSet())
            {
                control.ShowDataSet(set, 0, "EnableDelete,EnableLastCellEndEditOnTabKeyPress");
                // The second call's options must replace those of the first, not add to them.
                control.ShowDataSet(set, 0, "EnableCopy");
                DataTreeGridView grid = (DataTreeGridView)Field(control, "dataTreeGridView3");
                // Delete and the Tab option from the first call must be off, and only Copy on.
                Assert.Equal(new[] { false, false, true }, new[] { grid.EnableDelete, grid.EnableLastCellEndEditOnTabKeyPress, grid.EnableCopy });
            }
        }

        [Theory]
        [InlineData(true, new[] { "Georgia", "Germany", "France" })]
        [InlineData(false, new[] { "Germany", "Georgia", "France" })]
        public void CtrlD_OpensTheDrillDownsOfAGridWithThemAndMovesTheRowDownOnAnother(bool drillDown, string[] order)
        {
            using (Form form = new Form { Width = 600, Height = 400 })
            {
                DataTreeGridView grid = ShowThreeCountries(form, g => { g.EnableDrillDown = drillDown; g.EnableTreeMoveDown = true; });
                grid.treeGridView1.CurrentCell = grid.treeGridView1.Rows[0].Cells["Name"];
                // Ctrl+D is sent on Georgia's row. With drill-downs enabled the key opens them and
                // the order stays as it is. Without them Georgia moves down one place, giving
                // Germany, Georgia, France.
                Call(grid, "treeGridView1_KeyDown_1", grid.treeGridView1, new KeyEventArgs(Keys.Control | Keys.D));
                Assert.Equal(order, grid.SourceDataTable.Select("", "[SequenceNumber]").Select(r => r["Name"].ToString()));
            }
        }
    }
}
