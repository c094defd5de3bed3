/*
 * Drives the main window's list screens from start to end. Each test builds a MainWindow and seeds
 * its ActiveDatabase with SqlCeCommand on DBCeConnection. It then opens a list with Window.Open,
 * reaches private controls through MainWindow.Field and private handlers through reflection, and
 * checks rows read back from the database. Dialogs the program shows go to the Window.Answer
 * callback, which fills or confirms them, and Window.Messages collects the texts that failure
 * messages print. Click and ChooseFromList at the end are helpers shared by many tests. The xUnit
 * collection keeps these tests from running in parallel with others of it, which matters because
 * two tests set the static licence type.
 */
using System;
using System.Data.SqlServerCe;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // Lists opened in the main window through its task menu, and the update screens they open, under Mono.
    [Collection("HASP_Tools")]
    public class ListTests
    {
        // The grid's double-click handler with the cell that Mono's HitTest gives (its HitTestInfo has no typeInternal);
        // the Debitor/Creditors list opens an organisation's screen by the row's "Is person", which shows its city.
        [Fact]
        public void ADoubleClickOnAListRowOpensItsUpdateScreen()
        {
            // The window lives for this using block only, and the seeded rows, the opened list and
            // the database read-backs all go through its ActiveDatabase connection.
            using (MainWindow Window = new MainWindow())
            {
                // The city row is inserted before the debitor/creditor row that points at it
                // through OA_CityID 1. IsPerson 0 is what steers the double-click to the
                // organisation screen checked below.
                foreach (string Insert in new[] { "INSERT INTO [OA_City] ([OA_CityID],[Name]) VALUES (1,N'Kutaisi')", "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[OA_CityID]) VALUES (N'C1',N'Client',0,1)" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // Window.Open returns the opened list form, and MainWindow.Field reads its private
                // dataTreeGridView1, the wrapper whose inner treeGridView1 holds the visible rows.
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open("FormDebitorCreditors"), "dataTreeGridView1");
                // Column 1 of row 0 is a cell of the only seeded row. Setting CurrentCell gives
                // the handler a current row, as a user's click on the cell would.
                Grid.treeGridView1.CurrentCell = Grid.treeGridView1[1, 0];
                // The private double-click handler is invoked directly with the same column and
                // row as the current cell, so no mouse position or HitTest result is needed to
                // reach it.
                Grid.GetType().GetMethod("treeGridView1_CellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Grid, new object[] { Grid.treeGridView1, new DataGridViewCellEventArgs(1, 0) });
                // Passes when some collected message starts with FormOrganizationsUpdate and
                // contains Kutaisi, the city seeded for the row, so the screen opened with that
                // row's own data.
                Assert.Contains(Window.Messages, Message => Message.StartsWith("FormOrganizationsUpdate") && Message.Contains("Kutaisi"));
            }
        }

        /// <summary>
        /// A new accept operation added through the list's Add record menu must be saved with the
        /// transaction date set on its update screen.
        /// </summary>
        [Fact]
        public void TheAcceptOperationScreenSavesANewDocumentWithItsDate()
        {
            using (MainWindow Window = new MainWindow())
            {
                ((ToolStripMenuItem)MainWindow.Field(Window.Open("FormAcceptOperations"), "addRecordToolStripMenuItem")).PerformClick();
                // Single fails the test unless the Add record click left exactly one form of that
                // name open, so this line also checks that the screen opened.
                Form Screen = Application.OpenForms.Cast<Form>().Single(Form => Form.Name == "FormAcceptOperationUpdate");
                ((DateTimePicker)MainWindow.Field(Screen, "dateTimePickerTransactionDate")).Value = new DateTime(2024, 5, 1);
                ((Button)MainWindow.Field(Screen, "buttonOK")).PerformClick();
                // ExecuteScalar returns the DocumentDate of the first row read, and the check
                // expects it to be the document just saved with the date set on the picker.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [DocumentDate] FROM [OA_Transactions]", Window.ActiveDatabase.DBCeConnection))
                    Assert.Equal(new DateTime(2024, 5, 1), Command.ExecuteScalar());
            }
        }

        // The purchase plan picker of a new purchase plan transaction lists the open plan (Close = 0, which the code's
        // [Close]=N'' matches on SQL Server) and not the closed one.
        [Fact]
        public void ThePurchasePlanPickerListsTheOpenPlan()
        {
            using (MainWindow Window = new MainWindow())
            {
                // Both plans share one year and start with the word Plan, so the text typed below
                // matches either name and only the Close filter can keep the closed plan out.
                new SqlCeCommand("INSERT INTO [OA_PurchasePlan] ([Year],[Name],[Close]) VALUES (2024,N'Plan open',0),(2024,N'Plan closed',1)", Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // Answers the transaction type chooser with its OK button. For any other dialog
                // the && short-circuits, Click is not called and the callback returns false.
                Window.Answer = Dialog => Dialog.Name == "FormChoosePurchasePlanTransactionType" && Click(Dialog);
                ((ToolStripMenuItem)MainWindow.Field(Window.Open("FormPurchasePlanTransactions"), "addRecordToolStripMenuItem")).PerformClick();
                // The update screen opens only after the type chooser is answered. Single also
                // proves that exactly one such screen is open.
                Form Screen = Application.OpenForms.Cast<Form>().Single(Form => Form.Name == "FormPurchasePlanTransactionUpdate");
                // The purchase plan picker is a private OUCComboButton of the update screen, read
                // by its field name.
                VELVETRO.OUCComboButton Picker = (VELVETRO.OUCComboButton)MainWindow.Field(Screen, "oucComboButtonPurchasePlan");
                // With RaiseTextChanged on, setting the inner text box raises the change that
                // makes the screen fill Combolist. ChooseFromList at the end of the class sets it
                // the same way before typing.
                Picker.RaiseTextChanged = true;
                // The word Plan is a prefix of both plan names, so which plans get listed depends
                // on the Close filter and not on the typed text.
                Picker.textBox1.Text = "Plan";
                // Column 1 of each Combolist row is read as the listed name. ChooseFromList reads
                // columns 1 and 2 of the same table.
                string[] Listed = Picker.Combolist.Rows.Cast<System.Data.DataRow>().Select(Row => Row[1].ToString()).ToArray();
                // Exactly one name must be listed, the open plan. The closed plan with Close 1
                // must not appear, and a second copy of the open one would fail too.
                Assert.Equal(new[] { "Plan open" }, Listed);
            }
        }

        // The record log of a budget transaction and of a purchase plan transaction, asked for on the list's row, opens
        // on that transaction's record.
        [Fact]
        public void TheBudgetAndPurchasePlanTransactionListsShowTheLogOfTheirRow()
        {
            // Each pass below opens a list, moves to its row 0 and asks the grid for the record
            // log of that row.
            using (MainWindow Window = new MainWindow())
            {
                // start balances of 2000, so the period of this year is after the start date, which the lists check
                new SqlCeCommand("INSERT INTO [OA_Transactions] ([TransactionDate],[IsStartBalance]) VALUES ('2000-01-01',1)", Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // Each pair is a list form and a GUID. The insert below looks up the transaction
                // type by that GUID, so each list gets one transaction of its own type, dated
                // today.
                foreach (string[] List in new[] { new[] { "FormBudgetTransactions", "58840F4F-1719-423E-927E-2B4983ADE94C" }, new[] { "FormPurchasePlanTransactions", "001A7FFF-755E-4408-84ED-6B4B94ED0AE2" } })
                {
                    // One command inserts the transaction with its type found by subquery and then
                    // selects last_insert_rowid(), so the ID read back belongs to this very
                    // insert.
                    SqlCeCommand Insert = new SqlCeCommand("INSERT INTO [OA_Transactions] ([OA_TransactionTypesID],[TransactionDate],[DocumentDate],[DocumentNumber]) " +
                        "VALUES ((SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE [GUID]=@Type),@Date,@Date,'1'); SELECT last_insert_rowid()", Window.ActiveDatabase.DBCeConnection);
                    // The GUID goes in as a parameter and is compared to the GUID column of
                    // OA_TransactionTypes inside the subquery.
                    Insert.Parameters.AddWithValue("@Type", List[1]);
                    // @Date fills both TransactionDate and DocumentDate. Today keeps the
                    // transaction inside the current period, which lies after the start balance
                    // date seeded above.
                    Insert.Parameters.AddWithValue("@Date", DateTime.Today);
                    // ExecuteScalar returns the result of the second statement, the new ID. It is
                    // turned into text so it can be joined with the table name for the comparison
                    // below.
                    string ID = Insert.ExecuteScalar().ToString();
                    // The list is opened after the insert, so its row 0 is expected to be the
                    // transaction just inserted.
                    VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open(List[0]), "dataTreeGridView1");
                    Grid.treeGridView1.CurrentCell = Grid.treeGridView1[1, 0]; // a click on the row
                    // ShowRecordLog works on the grid's current row and opens a FormRecordLog,
                    // which the next line finds among the open forms.
                    Grid.ShowRecordLog();
                    // Single fails if no record log or more than one is open. Because each log is
                    // disposed right after, the second list's pass again finds only its own log.
                    VELVETRO.FormRecordLog Log = Application.OpenForms.OfType<VELVETRO.FormRecordLog>().Single();
                    // The log is disposed before the assertion, so it does not stay open when the
                    // check fails. Its private fields are read after disposal.
                    Log.Dispose();
                    // The table name and the IDs are joined with a space. For example, if
                    // last_insert_rowid() gave 5, the expected text is "OA_Transactions 5".
                    Assert.Equal("OA_Transactions " + ID, MainWindow.Field(Log, "TableName") + " " + MainWindow.Field(Log, "IDs"));
                }
            }
        }

        // A budget copied with the grid menu's Copy and pasted with the toolbar's Paste comes back as a new budget with its dates
        // (through the clipboard, which under Mono gives a bare DataSet no format).
        [Fact]
        public void ABudgetCopiedAndPastedInItsListComesBackWithItsDates()
        {
            using (MainWindow Window = new MainWindow())
            {
                // OA_SourceOfFinancingID 1 points at the source just inserted, and OA_CurrenciesID
                // 1 at the currency row with ID 1. The two period dates are what the copy must
                // bring back.
                foreach (string Insert in new[] { "INSERT INTO [OA_SourceOfFinancing] ([Name]) VALUES (N'State')",
                    "INSERT INTO [OA_Budget] ([OA_SourceOfFinancingID],[OA_CurrenciesID],[Name],[Close],[PeriodStartDate],[PeriodEndDate]) VALUES (1,1,N'Budget',0,'2024-03-15','2024-11-20')" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // The form is kept because the Paste button sits on the form's toolbar, while Copy
                // sits on the grid's context menu.
                Form Screen = Window.Open("FormBudget");
                // The grid wrapper owns the copy menu item read two lines below.
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Screen, "dataTreeGridView1");
                // The cursor goes to column 1 of row 0, the only budget, which is the row the grid
                // menu's Copy takes.
                Grid.SetCursor(1, 0);
                ((ToolStripMenuItem)MainWindow.Field(Grid, "copyToolStripMenuItem")).PerformClick();
                ((ToolStripButton)MainWindow.Field(Screen, "toolStripButtonPaste")).PerformClick();
                // ID 2 is the pasted copy, because the seeded budget was the table's first row and
                // got ID 1.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [PeriodStartDate],[PeriodEndDate] FROM [OA_Budget] WHERE [OA_BudgetID]=2", Window.ActiveDatabase.DBCeConnection))
                using (SqlCeDataReader Reader = Command.ExecuteReader())
                {
                    // Read returns false when the paste added nothing. The messages the window
                    // collected are then shown with the failure.
                    Assert.True(Reader.Read(), string.Join("\n", Window.Messages));
                    // The start date must come back unchanged through the clipboard round trip.
                    Assert.Equal(new DateTime(2024, 3, 15), Reader[0]);
                    // The end date must come back unchanged as well, so the check covers both date
                    // columns of the budget.
                    Assert.Equal(new DateTime(2024, 11, 20), Reader[1]);
                }
            }
        }

        // Banks: a row selected by its header is copied with the grid menu's Copy, pasted back as a second bank, and the
        // copy, selected by its header, deleted with the grid menu's Delete.
        [Fact]
        public void ABankSelectedByItsRowHeaderIsCopiedPastedAndDeleted()
        {
            using (MainWindow Window = new MainWindow())
            {
                // Every count below looks only at code TBC, so the pasted copy has to keep the
                // original's code to be counted.
                new SqlCeCommand("INSERT INTO [OA_Banks] ([Code],[Name]) VALUES (N'TBC',N'Bank')", Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // Answers only the delete question. The assignment sets the dialog's result to
                // Yes, and comparing it with Yes then always gives true. Every other dialog gets
                // false.
                Window.Answer = Dialog => Dialog.Text == "Delete selected row(s)." && (Dialog.DialogResult = DialogResult.Yes) == DialogResult.Yes;
                // Copy, Paste and Delete are items of the grid's own context menu, so they are
                // read from the grid and not from the list form.
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open("FormBanks"), "dataTreeGridView1");
                // The order matters: Paste needs what Copy put on the clipboard, and Delete then
                // removes the row that Paste added.
                foreach (string Item in new[] { "copyToolStripMenuItem", "pasteToolStripMenuItem", "deleteToolStripMenuItem" })
                {
                    // Clearing first leaves only one selected row, so each menu item acts on
                    // exactly one row.
                    Grid.treeGridView1.ClearSelection();
                    // Before Paste the last row is the original bank. After Paste the last row is
                    // expected to be the new copy, which Delete then removes.
                    Grid.treeGridView1.Rows[Grid.treeGridView1.RowCount - 1].Selected = true; // a click on the row's header
                    ((ToolStripMenuItem)MainWindow.Field(Grid, Item)).PerformClick();
                    // The expected counts by step are 1 after Copy, 2 after Paste and 1 after
                    // Delete. The item name in the failure message tells which step broke.
                    using (SqlCeCommand Command = new SqlCeCommand("SELECT COUNT(*) FROM [OA_Banks] WHERE [Code]=N'TBC'", Window.ActiveDatabase.DBCeConnection))
                        Assert.True((Item == "pasteToolStripMenuItem" ? 2 : 1) == Convert.ToInt32(Command.ExecuteScalar()), Item + " " + string.Join("\n", Window.Messages));
                }
            }
        }

        // Accounts: Add with the cursor in the first column of a sub-account offers the new account under that
        // sub-account's parent, as from any other column, not at the root.
        [Fact]
        public void AnAccountAddedFromTheFirstColumnOfASubAccountGetsItsParent()
        {
            // The window's database starts with no accounts of codes 9000 or 9010, so each query
            // below finds the rows inserted here.
            using (MainWindow Window = new MainWindow())
            {
                // A root account with ParentID 0, Level 0 and Leaf 0, which is the parent that the
                // new account must be offered under.
                new SqlCeCommand("INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'9000',N'Parent',0,0,0,0)", Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // The parent's ID is read back instead of assumed. It is used both as the child's
                // ParentID and as the value the final check expects.
                int Parent = Convert.ToInt32(new SqlCeCommand("SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account]=N'9000'", Window.ActiveDatabase.DBCeConnection).ExecuteScalar());
                // The child account at Level 1 and Leaf 1 under the parent. The parent's ID is
                // concatenated into the SQL as a plain integer.
                new SqlCeCommand("INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'9010',N'Child'," + Parent + ",1,1,0)", Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // Stays 0 if the update dialog never opens, and the final check then reports 0 as
                // the offered parent.
                int Offered = 0;
                // Catches the account update dialog to read the parent it was opened with, and
                // closes it without saving.
                Window.Answer = Dialog =>
                {
                    // Every other dialog gets false, as in the other Answer callbacks of this
                    // class.
                    if (Dialog.Name != "FormAccountsUpdate") return false;
                    // ParentID is a private field of the update dialog, read while the dialog is
                    // still open. The cast expects a boxed int.
                    Offered = (int)MainWindow.Field(Dialog, "ParentID");
                    // The close is queued with BeginInvoke, so it runs after this callback returns
                    // and the dialog has been shown. Nothing is saved.
                    Dialog.BeginInvoke((Action)Dialog.Close);
                    // True marks the account dialog as handled by this callback.
                    return true;
                };
                // The accounts list is opened only after both accounts are inserted, so it loads
                // them.
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open("FormAccounts"), "dataTreeGridView1");
                // FindInTreeGridView returns the grid row of account 9010, and SetCursor puts the
                // cursor in column 0 of that row. This is the first-column case that the test is
                // about.
                Grid.SetCursor(0, Grid.FindInTreeGridView("Account", "9010", 0, false));
                // InsertNewRecord opens the update dialog that the Answer callback reads and then
                // closes.
                Grid.InsertNewRecord();
                // The offered parent must be the child's own parent and not 0, the root. The
                // failure message shows the offered value first.
                Assert.True(Parent == Offered, Offered + " " + string.Join("\n", Window.Messages));
            }
        }

        // Banks: of two pasted rows, the first without its ID (rejected with a message), the second is still added.
        [Fact]
        public void ABankPastedAfterARejectedRowIsStillAdded()
        {
            // This test builds the pasted rows by hand and puts them on the clipboard itself, so
            // no Copy step is involved.
            using (MainWindow Window = new MainWindow())
            {
                // A table in the shape the paste reads: an ID column named OA_BanksID followed by
                // Code and Name, all as text.
                System.Data.DataTable Pasted = new System.Data.DataTable();
                foreach (string Column in new[] { "OA_BanksID", "Code", "Name" })
                    Pasted.Columns.Add(Column);
                // The first row has an empty OA_BanksID, which makes it the row that gets
                // rejected.
                Pasted.Rows.Add("", "TB1", "First");
                // The second row has ID 7 and code TB2, and is the row that must still be added.
                Pasted.Rows.Add("7", "TB2", "Second");
                // The table is wrapped in a DataSet, because the clipboard format used below
                // carries a DataSet.
                System.Data.DataSet Copied = new System.Data.DataSet();
                Copied.Tables.Add(Pasted);
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open("FormBanks"), "dataTreeGridView1");
                // Puts the DataSet on the clipboard under the format name System.Data.DataSet,
                // where the grid's Paste reads it.
                Clipboard.SetDataObject(new DataObject("System.Data.DataSet", Copied));
                ((ToolStripMenuItem)MainWindow.Field(Grid, "pasteToolStripMenuItem")).PerformClick();
                // Only TB2 is counted. The check passes when the second row was added after the
                // first one failed, whatever happened to TB1.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT COUNT(*) FROM [OA_Banks] WHERE [Code]=N'TB2'", Window.ActiveDatabase.DBCeConnection))
                    Assert.True(1 == Convert.ToInt32(Command.ExecuteScalar()), string.Join("\n", Window.Messages));
            }
        }

        // With nothing copied, Paste from the grid menu (Banks) and from the main toolbar (Country) adds nothing and
        // leaves the program running.
        [Fact]
        public void PasteWithAnEmptyClipboardAddsNothing()
        {
            // The window starts with whatever banks and countries its database already holds. Only
            // the change in their number is checked.
            using (MainWindow Window = new MainWindow())
            {
                // One scalar adds the row counts of both tables, so a row added by either paste
                // changes the total.
                SqlCeCommand Count = new SqlCeCommand("SELECT (SELECT COUNT(*) FROM [OA_Banks]) + (SELECT COUNT(*) FROM [OA_Country])", Window.ActiveDatabase.DBCeConnection);
                // Kept as object and compared with Assert.Equal, so the values and their types
                // must match. Both come from the same command, so the types do.
                object Before = Count.ExecuteScalar();
                // Clipboard.Clear leaves nothing to paste, which is the case under test.
                Clipboard.Clear();
                ((ToolStripMenuItem)MainWindow.Field(MainWindow.Field(Window.Open("FormBanks"), "dataTreeGridView1"), "pasteToolStripMenuItem")).PerformClick();
                // Country is opened after Banks, and the main toolbar's Paste below is expected to
                // act on it.
                Window.Open("FormCountry");
                ((ToolStrip)Window.Field("toolStripAction")).Items["toolStripButtonPaste"].PerformClick();
                // An equal total shows that neither paste added a bank or a country, and that the
                // program kept running to this line.
                Assert.Equal(Before, Count.ExecuteScalar());
            }
        }

        // With nothing copied, the period control of Transactions (which pastes its icons through the clipboard and puts it back)
        // leaves no empty DataSet there: Currencies (under a multi-currency licence) adds nothing on the toolbar's Paste.
        [Fact]
        public void PasteAfterTheTransactionsPeriodControlWithAnEmptyClipboardAddsNothing()
        {
            // LicenseType is static and set by reflection before the window is built, so the
            // window starts under the multi-currency licence. The setting stays for later tests in
            // the same process.
            typeof(GalmeBex.HASP_Tools).GetProperty("LicenseType").SetValue(null, GalmeBex.LicenseTypeENUM.LicenseTypeENUM_MultyCurrency);
            using (MainWindow Window = new MainWindow())
            {
                // Currencies is the table that the toolbar Paste would add to.
                SqlCeCommand Count = new SqlCeCommand("SELECT COUNT(*) FROM [OA_Currencies]", Window.ActiveDatabase.DBCeConnection);
                // The count before the steps, compared with the count after them.
                object Before = Count.ExecuteScalar();
                // The clipboard is emptied before Transactions opens, because the test follows
                // what that screen's period control does to the clipboard.
                Clipboard.Clear();
                // Transactions is opened only for what its period control does to the clipboard.
                // No data of it is read.
                Window.Open("FormTransactions");
                // Currencies is opened after Transactions, so it is the list that the toolbar
                // Paste below acts on.
                Window.Open("FormCurrencies");
                ((ToolStrip)Window.Field("toolStripAction")).Items["toolStripButtonPaste"].PerformClick();
                // An unchanged count shows that no empty DataSet was left on the clipboard to be
                // pasted as currencies.
                Assert.Equal(Before, Count.ExecuteScalar());
            }
        }

        // Rows pasted in a list (its ListPasteData) after a row that fails: a row without its ID (Gender, City, Stock Units, Macros,
        // Document Types), a manufacturing execution order's date that does not parse, a purchase plan whose purchase mean no
        // longer exists; the rows after them are still added, the order with its document number.
        [Fact]
        public void RowsPastedAfterAFailedRowAreStillAdded()
        {
            // Each case below opens its list in this same window and checks only its own table, so
            // the cases do not affect each other.
            using (MainWindow Window = new MainWindow())
            {
                // Each entry holds the list form, its column names, the failing row, the good row,
                // a query for the good row and the text the query must return. Rows are split on
                // commas, so no value holds a comma. The failures are an empty ID, the date text
                // Failed, and a purchase mean named Deleted mean that is not in the database. The
                // expected results are code 2, document number 7, the single plan name Plan 2024,
                // and counts of 1.
                foreach (string[] Paste in new[] { new[] { "FormGender", "OA_GenderID,Code,Name", ",1,Failed", "7,2,Pasted",
                        "SELECT [Code] FROM [OA_Gender] WHERE [Name]=N'Pasted'", "2" },
                    new[] { "FormManufacturingExecutionOrder", "OA_ManufacturingExecutionOrderID,Date,Document number,Comment", "1,Failed,5,Failed", "2,2026-01-02,7,Pasted",
                        "SELECT [NumericDocumentNumber] FROM [OA_ManufacturingExecutionOrder] WHERE [Comment]=N'Pasted'", "7" },
                    new[] { "FormCity", "OA_CityID,Name", ",Gori", "1,Kutaisi", "SELECT COUNT(*) FROM [OA_City] WHERE [Name]=N'Kutaisi'", "1" },
                    new[] { "FormStockUnits", "OA_StockUnitsID,Unit", ",box", "1,crate", "SELECT COUNT(*) FROM [OA_StockUnits] WHERE [Unit]=N'crate'", "1" },
                    new[] { "FormDocumentTypes", "OA_DocumentTypesID,Name", ",Broken", "3,Licence", "SELECT COUNT(*) FROM [OA_DocumentTypes] WHERE [Name]=N'Licence'", "1" },
                    new[] { "FormPurchasePlan", "OA_PurchasePlanID,Name,Year,Close,Purchase mean", "1,Plan of a deleted mean,2024,False,Deleted mean", "2,Plan 2024,2024,False,",
                        "SELECT [Name] FROM [OA_PurchasePlan]", "Plan 2024" },
                    new[] { "FormMacros", "OA_MacrosID,Name,Parent Macros,Comment,Macro type,Hide,Run at system startup", ",Failed,,,0,False,False",
                        "7,Pasted,,,0,False,False", "SELECT COUNT(*) FROM [OA_Macros] WHERE [Name]=N'Pasted'", "1" } })
                {
                    // Opening the form is enough to call its paste method, because the rows go in
                    // as a table and not through the clipboard.
                    Form Screen = Window.Open(Paste[0]);
                    // The columns come from the comma list of the entry, each as a text column.
                    System.Data.DataTable Pasted = new System.Data.DataTable();
                    foreach (string Column in Paste[1].Split(','))
                        Pasted.Columns.Add(Column);
                    // Split gives one string per column in column order. The failing row goes in
                    // first, so the good row comes after it.
                    Pasted.Rows.Add(Paste[2].Split(','));
                    // The good row, which the form must still add after the failure above.
                    Pasted.Rows.Add(Paste[3].Split(','));
                    MainWindow.KeyLoggedIn(); // as a present key leaves it (a finalized DataBase logs the stand-in out)
                    // ListPasteData is private to each list form and takes the database and the
                    // table. It is looked up on the form's own type, so each list runs its own
                    // version.
                    Screen.GetType().GetMethod("ListPasteData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Screen, new object[] { Window.ActiveDatabase, Pasted });
                    // The query of the entry reads the good row's value, or counts the rows with
                    // its name.
                    using (SqlCeCommand Command = new SqlCeCommand(Paste[4], Window.ActiveDatabase.DBCeConnection))
                        Assert.True(Paste[5] == Convert.ToString(Command.ExecuteScalar()), Paste[0] + " " + string.Join("\n", Window.Messages));
                }
            }
        }

        // Macros imported from a file with just the columns the import asks for (no Macro type, Hide, Run at system startup).
        [Fact]
        public void MacrosImportedWithOnlyTheAskedColumnsAreSaved()
        {
            // The macro is saved through the import only, so a count of 1 can come from nothing
            // else.
            using (MainWindow Window = new MainWindow())
            {
                // The import runs on the Macros list form, which holds the private ListImportData.
                Form Screen = Window.Open("FormMacros");
                System.Data.DataTable File = new System.Data.DataTable();
                // The columns the import asks for, plus ParentID for a root macro. Macro type,
                // Hide and Run at system startup are left out on purpose.
                foreach (string Column in new[] { "OA_MacrosID", "Name", "Parent Macros", "Comment", "ParentID" })
                    File.Columns.Add(Column);
                // One macro with ID 1, name Imported, an empty parent and comment, and ParentID 0.
                File.Rows.Add("1", "Imported", "", "", "0");
                MainWindow.KeyLoggedIn(); // as a present key leaves it (a finalized DataBase logs the stand-in out)
                // ListImportData gets the database, the table, true and a new Macros object that
                // does the saving.
                Screen.GetType().GetMethod("ListImportData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Screen, new object[] { Window.ActiveDatabase, File, true, new OA_BusinessObject.Macros() });
                // Exactly one saved macro named Imported shows that the import filled the missing
                // columns itself.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT COUNT(*) FROM [OA_Macros] WHERE [Name]=N'Imported'", Window.ActiveDatabase.DBCeConnection))
                    Assert.Equal(1, Convert.ToInt32(Command.ExecuteScalar()));
            }
        }

        // Budget entries that a macro opens (IxsaLor's Interface.BudgetEntries) with a period and a budget list the
        // commitments saved under that budget in the period, not another budget's nor those of another day.
        [Fact]
        public void BudgetEntriesListTheCommitmentsOfTheBudgetInThePeriod()
        {
            // Today's date decides which lines fall in the period, so every date below is an
            // offset from today.
            using (MainWindow Window = new MainWindow())
            {
                // A start balance row dated before everything else, a source of financing, and two
                // open budgets B1 and B2 (IDs 1 and 2) whose periods hold today. The cost unit
                // with ID 1 is used by every line.
                foreach (string Insert in new[] { "INSERT INTO [OA_Transactions] ([TransactionDate],[IsStartBalance]) VALUES ('2000-01-01',1)",
                    "INSERT INTO [OA_SourceOfFinancing] ([Name]) VALUES (N'State')", "INSERT INTO [OA_Budget] ([OA_SourceOfFinancingID],[OA_CurrenciesID],[Name],[Close],[PeriodStartDate],[PeriodEndDate]) VALUES (1,1,N'B1',0,'2000-01-01','2100-01-01'),(1,1,N'B2',0,'2000-01-01','2100-01-01')",
                    "INSERT INTO [OA_CostUnit] ([Code],[Name],[ParentID],[Level],[Leaf]) VALUES (N'C1',N'Works',0,0,1)" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // the approved budgets of 1000 ten days before, then the commitments: budget, type, day, amount
                foreach (int[] Saved in new[] { new[] { 1, 0, -10, 1000 }, new[] { 2, 0, -10, 1000 }, new[] { 1, 2, 0, 100 }, new[] { 2, 2, 0, 200 }, new[] { 1, 2, -5, 300 } })
                {
                    // Each line is saved through the BudgetTransaction object, so its own checks
                    // and saving run.
                    OA_BusinessObject.BudgetTransaction Transaction = new OA_BusinessObject.BudgetTransaction();
                    // AddNew takes the database and the type number taken from the array.
                    Transaction.AddNew(Window.ActiveDatabase, Saved[1]);
                    Transaction.OA_BudgetID = Saved[0];
                    // TransactionDate is today moved by the offset, for example today minus 10
                    // days for the approved budgets.
                    Transaction.TransactionDate = DateTime.Today.AddDays(Saved[2]);
                    // NewRow gives a row with EntriesView's columns. It is filled before Rows.Add,
                    // with cost unit 1 as both the unit and its commitment.
                    System.Data.DataRow Line = Transaction.EntriesView.NewRow();
                    Line["OA_CostUnitID"] = 1;
                    Line["OA_CostUnitIDCommitment"] = 1;
                    Line["Amount"] = Saved[3];
                    Transaction.EntriesView.Rows.Add(Line);
                    // If Update returns false, the test fails and prints the number and comment of
                    // each row of the database's ErrorDataTable.
                    Assert.True(Transaction.Update(), string.Join("\n", Window.ActiveDatabase.ErrorDataTable.Rows.Cast<System.Data.DataRow>().Select(R => R["ErrorNumber"] + " " + R["Comment"])));
                }
                // Stays null if FormBudgetEntries never opens, and the final check then shows
                // null.
                string Listed = null;
                // Reads the amounts of the entries form, then closes it.
                Window.Answer = Dialog =>
                {
                    if (Dialog.Name != "FormBudgetEntries") return false;
                    // The amounts are read from the grid's SourceDataTable, converted to double
                    // and joined with commas. One line gives "100", and "100,300" would mean the
                    // older line got through.
                    Listed = string.Join(",", ((VELVETRO.DataTreeGridView)MainWindow.Field(Dialog, "dataTreeGridView1")).SourceDataTable.Rows.Cast<System.Data.DataRow>().Select(Row => Convert.ToDouble(Row["Amount"])));
                    // The close is queued, so it runs after the callback returns and the form has
                    // been shown.
                    Dialog.BeginInvoke((Action)Dialog.Close);
                    return true;
                };
                // The DPCC carries a period from today to tomorrow and the budget filter "1", the
                // text form of budget B1's ID.
                OA_BusinessObject.DPCC Period = new OA_BusinessObject.DPCC { ShowDiapazon = true, DiapazonStartDate = DateTime.Today, DiapazonEndDate = DateTime.Today.AddDays(1), BudgetIDs = "1" };
                // The Interface gets the window's MyORIS_Interface before BudgetEntries runs, and
                // BudgetEntries opens the form that the callback reads.
                new IxsaLor.Interface { MyDORVOTRO_Interface = (OA_InterfaceOptions.ORIS_Interface)Window.Field("MyORIS_Interface") }.BudgetEntries(Window.ActiveDatabase, Period);
                // Only 100 must be listed: budget 1, a commitment, dated today.
                Assert.True("100" == Listed, Listed + string.Join("\n", Window.Messages));
            }
        }

        // Currency Rates (its chart held by the chart stand-in; in the task menu under a multi-currency licence) saves a rate
        // entered in its update dialog and lists it under its currency's code.
        [Fact]
        public void CurrencyRatesSavesAndListsARate()
        {
            // LicenseType is set as in the earlier test, so the window is built under the
            // multi-currency licence, which lists Currency Rates in its task menu.
            typeof(GalmeBex.HASP_Tools).GetProperty("LicenseType").SetValue(null, GalmeBex.LicenseTypeENUM.LicenseTypeENUM_MultyCurrency);
            using (MainWindow Window = new MainWindow())
            {
                // USD is added next to the existing currencies, so the dialog's combo box is
                // searched by its text and not by an ID.
                new SqlCeCommand("INSERT INTO [OA_Currencies] ([Currency],[Name]) VALUES (N'USD',N'US Dollar')", Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // Fills the rate dialog and confirms it, and leaves every other dialog alone.
                Window.Answer = Dialog =>
                {
                    if (Dialog.Name != "FormCurrencyRatesUpdate") return false;
                    ComboBox Currency = (ComboBox)MainWindow.Field(Dialog, "comboBoxOA_CurrenciesID");
                    // FindStringExact returns -1 when USD is missing, and a SelectedIndex of -1
                    // leaves nothing selected.
                    Currency.SelectedIndex = Currency.FindStringExact("USD");
                    ((TextBox)MainWindow.Field(Dialog, "textBoxRate")).Text = "2.7";
                    ((Button)MainWindow.Field(Dialog, "buttonOK")).PerformClick();
                    // True marks the rate dialog as handled by this callback.
                    return true;
                };
                // The form is kept because both the Add record menu item and the grid are its
                // fields.
                Form Screen = Window.Open("FormCurrencyRates");
                ((ToolStripMenuItem)MainWindow.Field(Screen, "addRecordToolStripMenuItem")).PerformClick();
                // Select with the currency filter and then Single: exactly one USD rate must be
                // listed after the dialog's OK.
                System.Data.DataRow Rate = ((VELVETRO.DataTreeGridView)MainWindow.Field(Screen, "dataTreeGridView1")).SourceDataTable.Select("[Currency] = 'USD'").Single();
                // The text "2.7" typed in the dialog must come back as the number 2.7 in the
                // list's Rate column.
                Assert.Equal(2.7, Convert.ToDouble(Rate["Rate"]));
            }
        }

        // Macros > Add: the dialog names its boxes; OK with an empty name and with another macro's name is refused with
        // the error form and saves nothing, OK with a free name saves the macro.
        [Fact]
        public void TheMacroDialogRefusesAnEmptyAndATakenName()
        {
            using (MainWindow Window = new MainWindow())
            {
                // The taken name, saved straight in SQL with MacroType 0 and ParentID 0.
                new SqlCeCommand("INSERT INTO [OA_Macros] ([Name],[MacroType],[ParentID]) VALUES (N'Taken',0,0)", Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // Stays null if the macro dialog never opens.
                string[] Labels = null;
                // The error numbers of the refusals, in the order the error forms appear.
                var Refusals = new System.Collections.Generic.List<object>();
                // Records the error forms and drives the macro dialog through three names.
                Window.Answer = Dialog =>
                {
                    // Each error form shown adds the ErrorNumber of its first error row. The
                    // callback then goes on and returns false for that form.
                    if (Dialog.Name == "FormErrorMessage")
                        Refusals.Add(((System.Data.DataTable)MainWindow.Field(Dialog, "ErrorDataTable")).Rows[0]["ErrorNumber"]);
                    if (Dialog.Name != "FormMacrosUpdate") return false;
                    // The steps are queued with BeginInvoke, so they run once the dialog is shown
                    // with its labels and its name box in place.
                    Dialog.BeginInvoke((Action)delegate
                    {
                        // The texts of the labels that are direct children of the dialog, in the
                        // order of its Controls collection.
                        Labels = Dialog.Controls.OfType<Label>().Select(Label => Label.Text).ToArray();
                        MainWindow.KeyLoggedIn(); // as a present key leaves it (a finalized DataBase logs the stand-in out)
                        // Three tries in one dialog: a blank name, the taken name and a free one.
                        // The first two must be refused while the dialog stays open for the next
                        // try.
                        foreach (string Name in new[] { " ", "Taken", "Free" })
                        {
                            ((TextBox)MainWindow.Field(Dialog, "textBoxName")).Text = Name;
                            // OK is pressed for each name in turn. Each refusal shows an error
                            // form, which the callback records.
                            Click(Dialog);
                        }
                    });
                    // True marks the macro dialog as handled by this callback.
                    return true;
                };
                ((ToolStripMenuItem)MainWindow.Field(Window.Open("FormMacros"), "addRecordToolStripMenuItem")).PerformClick();
                // The dialog's three labels in Controls order, each naming its box.
                Assert.Equal(new[] { "Name", "Comment", "Macro type" }, Labels);
                // Two refusals, one for each rejected name in order: 51137 for the blank name and
                // 51056 for the taken one.
                Assert.Equal(new object[] { 51137, 51056 }, Refusals);
                // GROUP_CONCAT joins the names of all macros, and "Taken,Free" means only the free
                // name was added.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT GROUP_CONCAT([Name]) FROM [OA_Macros]", Window.ActiveDatabase.DBCeConnection))
                    Assert.Equal("Taken,Free", Command.ExecuteScalar());
            }
        }

        // The supplier, its parent account, the paid VAT account and the cost centre chosen in their drop-down lists on
        // the accept operation screen; the purchase of two items posts its stock, VAT and supplier entries.
        [Fact]
        public void TheAcceptOperationScreenPostsAPurchaseFromTheSupplierChosenInItsList()
        {
            // The purchase is built on the screen itself, and the saved entries and the
            // transaction are then read back from the database.
            using (MainWindow Window = new MainWindow())
            {
                // Three root leaf accounts (IDs 1 to 3 in insert order), one unit, the cost centre
                // Shop, one supplier and two goods items booked to account ID 1, which is 1610.
                foreach (string Insert in new[] { "INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'1610',N'Goods',0,0,1,0),(N'3110',N'Suppliers',0,0,1,0),(N'3340',N'VAT paid',0,0,1,0)",
                    "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')", "INSERT INTO [OA_CostCentre] ([Name]) VALUES (N'Shop')",
                    "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'S1',N'Supplier',0,0)",
                    "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[OA_AccountsID]) VALUES (N'I1',N'Chair',0,0,1,1),(N'I2',N'Table',0,0,1,1)" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                ((ToolStripMenuItem)MainWindow.Field(Window.Open("FormAcceptOperations"), "addRecordToolStripMenuItem")).PerformClick();
                // The update screen that Add record opened, found by name. Single also proves that
                // only one is open.
                Form Screen = Application.OpenForms.Cast<Form>().Single(Form => Form.Name == "FormAcceptOperationUpdate");
                // Each pair names an OUCComboButton field and the text typed to find the choice.
                // ChooseFromList then takes the first row the list offers.
                foreach (string[] Choice in new[] { new[] { "oucComboButtonSellerCode", "S1" }, new[] { "oucComboButtonParentAccountForSeller", "3110" }, new[] { "oucComboButtonPayedVATAccount", "3340" }, new[] { "oucComboButtonCostCentre", "Shop" } })
                    ChooseFromList((VELVETRO.OUCComboButton)MainWindow.Field(Screen, Choice[0]), Choice[1]);
                // ItemsView is the purchase's table of item lines. Rows are added to it directly
                // instead of through its grid.
                System.Data.DataTable Items = ((OA_BusinessObject.AcceptOperation)MainWindow.Field(Screen, "MyAcceptOperation")).ItemsView;
                // Items 1 and 2, each with 2 pieces at 59.
                foreach (int Item in new[] { 1, 2 })
                {
                    // Each row is added to the table first and its fields are set afterwards.
                    System.Data.DataRow Row = Items.NewRow();
                    Items.Rows.Add(Row);
                    Row["OA_ItemsID"] = Item;
                    Row["Quantity"] = 2;
                    Row["Price"] = 59;
                }
                ((Button)MainWindow.Field(Screen, "buttonCreateTransaction")).PerformClick();
                // SingleOrDefault gives null when Create transaction opened no entries form, and
                // the assertion then prints the messages.
                Form Entries = Application.OpenForms.Cast<Form>().SingleOrDefault(Form => Form.Name == "FormTransactionsUpdate");
                Assert.True(Entries != null, string.Join("\n", Window.Messages));
                // OK on the entries form accepts the entries before the purchase is saved with its
                // own OK on the next line.
                Click(Entries);
                ((Button)MainWindow.Field(Screen, "buttonOK")).PerformClick();
                // Every entry's account code, in sorted order, through a join on OA_AccountsID.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [OA_Accounts].[Account] FROM [OA_Entries] JOIN [OA_Accounts] ON [OA_Accounts].[OA_AccountsID]=[OA_Entries].[OA_AccountsID] ORDER BY [OA_Accounts].[Account]", Window.ActiveDatabase.DBCeConnection))
                using (SqlCeDataReader Reader = Command.ExecuteReader())
                {
                    // The codes are collected into one text, each followed by a semicolon.
                    string Accounts = "";
                    while (Reader.Read())
                        Accounts += Reader.GetString(0) + ";";
                    // The expected text holds one sub-account per item under 1610, the supplier's
                    // sub-account under 3110, and the VAT account 3340.
                    Assert.True(Accounts == "1610 1;1610 2;3110 1;3340;", Accounts + string.Join("\n", Window.Messages));
                }
                // The transaction must carry Shop, the cost centre chosen from its list.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [OA_CostCentre].[Name] FROM [OA_Transactions] JOIN [OA_CostCentre] ON [OA_CostCentre].[OA_CostCentreID]=[OA_Transactions].[OA_CostCentreID]", Window.ActiveDatabase.DBCeConnection))
                    Assert.Equal("Shop", Command.ExecuteScalar());
            }
        }

        // A saved purchase opened again from the list shows its currency, so Create transaction on its changed quantity is
        // taken and the purchase's entries are rebuilt: 3 chairs at 59 instead of 2.
        [Fact]
        public void TheAcceptOperationScreenRebuildsTheEntriesOfAnEditedPurchase()
        {
            // The same purchase is saved twice: first with 2 chairs, then reopened with 3.
            using (MainWindow Window = new MainWindow())
            {
                // The same accounts, unit and supplier as the previous test, with a single item,
                // the chair, booked to account 1610.
                foreach (string Insert in new[] { "INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'1610',N'Goods',0,0,1,0),(N'3110',N'Suppliers',0,0,1,0),(N'3340',N'VAT paid',0,0,1,0)",
                    "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')", "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'S1',N'Supplier',0,0)",
                    "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[OA_AccountsID]) VALUES (N'I1',N'Chair',0,0,1,1)" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // The list grid is kept so that the second pass can reopen the saved purchase from
                // it.
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open("FormAcceptOperations"), "dataTreeGridView1");
                // Two passes over one purchase: quantity 2 creates it, and quantity 3 reopens it
                // from the list and changes its line.
                foreach (int Quantity in new[] { 2, 3 })
                {
                    // The first pass adds a new record. The second puts the cursor on row 0 and
                    // starts editing it, which opens the same update screen.
                    if (Quantity == 2)
                        Grid.InsertNewRecord();
                    else
                    {
                        Grid.SetCursor(1, 0);
                        Grid.StartEditing();
                    }
                    // Each pass finds the single open update screen. This needs the previous
                    // pass's screen to have closed.
                    Form Screen = Application.OpenForms.Cast<Form>().Single(Form => Form.Name == "FormAcceptOperationUpdate");
                    // The items table is read anew on each pass, because each pass has its own
                    // screen.
                    System.Data.DataTable Items = ((OA_BusinessObject.AcceptOperation)MainWindow.Field(Screen, "MyAcceptOperation")).ItemsView;
                    // Only the first pass chooses the supplier accounts and makes the single line.
                    // The second pass keeps what was saved.
                    if (Quantity == 2)
                    {
                        foreach (string[] Choice in new[] { new[] { "oucComboButtonSellerCode", "S1" }, new[] { "oucComboButtonParentAccountForSeller", "3110" }, new[] { "oucComboButtonPayedVATAccount", "3340" } })
                            ChooseFromList((VELVETRO.OUCComboButton)MainWindow.Field(Screen, Choice[0]), Choice[1]);
                        // The line is added empty and then filled: item 1 at price 59.
                        Items.Rows.Add(Items.NewRow());
                        Items.Rows[0]["OA_ItemsID"] = 1;
                        Items.Rows[0]["Price"] = 59;
                    }
                    // The quantity is set on both passes, 2 and then 3.
                    Items.Rows[0]["Quantity"] = Quantity;
                    // Before the entries are built again, the saved ones are removed with Delete
                    // transaction. The Answer set here answers its question with Yes.
                    if (Quantity == 3)
                    {
                        // the entries of the saved purchase are erased on the screen's question answered Yes
                        Window.Answer = Dialog => Dialog.Text == "Attention!" && (Dialog.DialogResult = DialogResult.Yes) == DialogResult.Yes;
                        ((Button)MainWindow.Field(Screen, "buttonDeleteTransaction")).PerformClick();
                    }
                    ((Button)MainWindow.Field(Screen, "buttonCreateTransaction")).PerformClick();
                    // The entries form that Create transaction opens, or null if it did not open.
                    // The quantity in the failure message tells which pass failed.
                    Form Entries = Application.OpenForms.Cast<Form>().SingleOrDefault(Form => Form.Name == "FormTransactionsUpdate");
                    Assert.True(Entries != null, Quantity + " " + string.Join("\n", Window.Messages));
                    Click(Entries);
                    ((Button)MainWindow.Field(Screen, "buttonOK")).PerformClick();
                    // DoEvents runs the queued window messages, so the screen can close before the
                    // next pass looks for a single update screen.
                    Application.DoEvents();
                }
                // Sums the quantity posted on the item's sub-account 1610 1. A value of 3.0 means
                // the old entries of 2 were replaced, while keeping them would give 5.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT SUM([OA_Entries].[Quantity]) FROM [OA_Entries] JOIN [OA_Accounts] ON [OA_Accounts].[OA_AccountsID]=[OA_Entries].[OA_AccountsID] WHERE [OA_Accounts].[Account]=N'1610 1'", Window.ActiveDatabase.DBCeConnection))
                    Assert.True(3.0 == Convert.ToDouble(Command.ExecuteScalar()), Command.ExecuteScalar() + string.Join("\n", Window.Messages));
            }
        }

        // A saved fixed asset with the date it began functioning, opened again from the Fixed Assets list: its editor shows
        // the balance cost and the date, and OK saves the balance cost changed in it with the date kept.
        [Fact]
        public void TheFixedAssetEditorOpensASavedAssetAndSavesIt()
        {
            // The asset is saved through its business object first, and then edited through the
            // list's editor.
            using (MainWindow Window = new MainWindow())
            {
                // The account 2110 under which the balance cost is posted, and the unit pcs named
                // on the asset.
                foreach (string Insert in new[] { "INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'2110',N'Fixed assets',0,0,1,0)", "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // The asset is built through the FixedAssets object and saved with Update before
                // the list is opened.
                OA_BusinessObject.FixedAssets Asset = new OA_BusinessObject.FixedAssets();
                Asset.AddNew(Window.ActiveDatabase);
                Asset.Code = "F1";
                Asset.Name = "Lathe";
                Asset.Unit = "pcs";
                Asset.CostCentre = "Head office";
                Asset.BalanceCostParentAccount = "2110";
                Asset.BalanceCost = 1000;
                Asset.DateFunctioningBegan = new DateTime(2024, 5, 1);
                // If Update returns false, the test fails and shows the window's messages.
                Assert.True(Asset.Update(), string.Join("\n", Window.Messages));
                // Collects the shown cost, the shown date and the dialog's result, separated by
                // spaces.
                string Shown = null;
                // Reads what the editor shows, changes the cost to 1200 and presses OK.
                Window.Answer = Dialog =>
                {
                    if (Dialog.Name != "FormFixedAssetsUpdate") return false;
                    // The balance cost as the numeric box's text, and the date from the picker
                    // written as year-month-day.
                    Shown = ((VELVETRO.OUCNumericTextBox)MainWindow.Field(Dialog, "oucNumericTextBoxBalanceCost")).numericTextBox1.Text + " " +
                        ((DateTimePicker)MainWindow.Field(Dialog, "dateTimePickerDateFunctioninigBegan")).Value.ToString("yyyy-MM-dd");
                    ((VELVETRO.OUCNumericTextBox)MainWindow.Field(Dialog, "oucNumericTextBoxBalanceCost")).numericTextBox1.Text = "1200";
                    // OK is pressed after the cost is changed to 1200. The dialog's result is
                    // added to the text next, so a refused save shows up in the check.
                    Click(Dialog);
                    Shown += " " + Dialog.DialogResult;
                    // A result other than OK leaves the editor open, so it is closed here to let
                    // the test go on.
                    if (Dialog.DialogResult != DialogResult.OK) Dialog.Close(); // a refused save leaves the editor open
                    return true;
                };
                // The list loads the saved asset as row 0.
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open("FormFixedAssets"), "dataTreeGridView1");
                Grid.SetCursor(1, 0);
                // StartEditing on row 0 opens the editor that the callback handles.
                Grid.StartEditing();
                // The editor must have shown cost 1000 and the saved date, and OK must have closed
                // it with the result OK.
                Assert.True(Shown == "1000 2024-05-01 OK", Shown + " " + string.Join("\n", Window.Messages));
                // The asset is read back from OA_Items by its code F1.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [BalanceCost],[DateFunctioningBegan] FROM [OA_Items] WHERE [Code]=N'F1'", Window.ActiveDatabase.DBCeConnection))
                using (SqlCeDataReader Reader = Command.ExecuteReader())
                {
                    // Read is false if no item has code F1.
                    Assert.True(Reader.Read());
                    // 1200 is the cost typed in the editor.
                    Assert.Equal(1200.0, Convert.ToDouble(Reader[0]));
                    // The date must be unchanged from the one set on the object, so the save kept
                    // it.
                    Assert.Equal(new DateTime(2024, 5, 1), Reader[1]);
                }
            }
        }

        // A purchase of two items with an invoice-expense service of 20 (16.95 without its VAT): the items copied to the invoice
        // expense list with the screen's button share it by their amounts (10.17, 6.78), the purchase is saved with them and posts
        // each share against its item's entry, as Invoice Items And Expenses shows
        [Fact]
        public void APurchasesInvoiceExpenseIsSharedOverItsItemsAndShownWithThem()
        {
            // A purchase of two goods and a delivery service, whose cost is then shared over the
            // goods.
            using (MainWindow Window = new MainWindow())
            {
                // Item 3 is D1 Delivery, with ItemType 2 and no account. It is the purchase's
                // invoice-expense service.
                foreach (string Insert in new[] { "INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'1610',N'Goods',0,0,1,0),(N'3110',N'Suppliers',0,0,1,0),(N'3340',N'VAT paid',0,0,1,0)",
                    "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')", "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'S1',N'Supplier',0,0)",
                    "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[OA_AccountsID]) VALUES (N'I1',N'Chair',0,0,1,1),(N'I2',N'Table',0,0,1,1),(N'D1',N'Delivery',2,0,1,NULL)" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                ((ToolStripMenuItem)MainWindow.Field(Window.Open("FormAcceptOperations"), "addRecordToolStripMenuItem")).PerformClick();
                // The update screen that Add record opened, found by name.
                Form Screen = Application.OpenForms.Cast<Form>().Single(Form => Form.Name == "FormAcceptOperationUpdate");
                // The cost centre is chosen by typing Head and taking the first row offered.
                foreach (string[] Choice in new[] { new[] { "oucComboButtonSellerCode", "S1" }, new[] { "oucComboButtonParentAccountForSeller", "3110" }, new[] { "oucComboButtonPayedVATAccount", "3340" }, new[] { "oucComboButtonCostCentre", "Head" } })
                    ChooseFromList((VELVETRO.OUCComboButton)MainWindow.Field(Screen, Choice[0]), Choice[1]);
                // The screen's AcceptOperation object. Its ID is used at the end to list the
                // purchase.
                OA_BusinessObject.AcceptOperation Purchase = (OA_BusinessObject.AcceptOperation)MainWindow.Field(Screen, "MyAcceptOperation");
                // Each line is item ID, quantity and price: Chair 2 × 60 = 120, Table 1 × 80 = 80,
                // Delivery 1 × 20 = 20.
                foreach (object[] Line in new[] { new object[] { 1, 2, 60 }, new object[] { 2, 1, 80 }, new object[] { 3, 1, 20 } })
                {
                    System.Data.DataRow Row = Purchase.ItemsView.NewRow();
                    Purchase.ItemsView.Rows.Add(Row);
                    Row["OA_ItemsID"] = Line[0];
                    Row["Quantity"] = Line[1];
                    Row["Price"] = Line[2];
                    // Only item 3, the delivery, is marked as an invoice expense.
                    Row["Is invoice expense"] = (int)Line[0] == 3;
                }
                ((Button)MainWindow.Field(Screen, "buttonCopyItemsToInvoiceExpensesItemsTable")).PerformClick();
                ((ToolStripButton)MainWindow.Field(Screen, "toolStripButton2")).PerformClick();
                ((Button)MainWindow.Field(Screen, "buttonCreateTransaction")).PerformClick();
                // SingleOrDefault gives null when Create transaction opened no entries form.
                Form Entries = Application.OpenForms.Cast<Form>().SingleOrDefault(Form => Form.Name == "FormTransactionsUpdate");
                Assert.True(Entries != null, string.Join("\n", Window.Messages));
                // OK on the entries form accepts them before the purchase's own OK.
                Click(Entries);
                ((Button)MainWindow.Field(Screen, "buttonOK")).PerformClick();
                // The shares are read in the order of their managerial entry sequence numbers, so
                // the chair's share comes first.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [ExpenseAmount] FROM [OA_InvoiceExpensesItems] ORDER BY [ManagerialEntrySequenceNumber]", Window.ActiveDatabase.DBCeConnection))
                using (SqlCeDataReader Reader = Command.ExecuteReader())
                {
                    // Each share is turned into a double and followed by a semicolon.
                    string Shares = "";
                    while (Reader.Read())
                        Shares += Convert.ToDouble(Reader[0]) + ";";
                    // 16.95 shared by the amounts 120 and 80 of the total 200 gives 16.95 × 0.6 =
                    // 10.17 and 16.95 × 0.4 = 6.78.
                    Assert.True(Shares == "10.17;6.78;", Shares + string.Join("\n", Window.Messages));
                }
                // ListFillData fills the table passed by ref for the purchase's ID and returns a
                // success flag, which is asserted.
                System.Data.DataTable Shown = new System.Data.DataTable();
                Assert.True(new OA_BusinessObject.InvoiceItemsAndExpenses().ListFillData(Window.ActiveDatabase, ref Shown, Purchase.ID));
                // The rows are sorted by Code and each is written as code, space, expense and
                // semicolon: I1 with 10.17 and I2 with 6.78.
                Assert.Equal("I1 10.17;I2 6.78;", string.Concat(Shown.Rows.Cast<System.Data.DataRow>().OrderBy(r => r["Code"]).Select(r => r["Code"] + " " + r["Expense"] + ";")));
            }
        }

        // Orders From Byuers and Pro-forma Invoices > Add record: a buyer, the currency USD and the price type Wholesale chosen
        // in their lists and a line of an item priced in the register currency typed with its price; opened again from the
        // list, the line's price typed anew. OK saves each time the typed price, not one the choices made again.
        [Theory]
        [InlineData("FormOrdersFromByuers", "FormOrdersFromByuerUpdate", "comboBoxBuyerID", "MyOrdersFromByuers")]
        [InlineData("FormProformaInvoices", "FormProformaInvoicesUpdate", "comboBoxReceiverID", "MyProformaInvoices")]
        public void TheOrderFromBuyerAndProformaInvoiceScreensSaveTheTypedPrices(string List, string Update, string Buyer, string Document)
        {
            // The theory runs once for orders from buyers and once for pro-forma invoices. Each
            // parameter names that screen's forms or fields.
            using (MainWindow Window = new MainWindow())
            {
                // USD is the second currency row, ID 2 after the first one, with a rate of 2.5.
                // The item's own sale price is 25, and the one sale price type gets ID 1.
                foreach (string Insert in new[] { "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')", "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'B1',N'Buyer',0,0)",
                    "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[SalePrice]) VALUES (N'I1',N'Chair',0,0,1,25)", "INSERT INTO [OA_Currencies] ([Currency]) VALUES (N'USD')",
                    "INSERT INTO [OA_Rates] ([OA_CurrenciesID],[Date],[NumberOfUnits],[Rate]) VALUES (2,'2000-01-01',1,2.5)", "INSERT INTO [OA_SalePriceTypes] ([Description]) VALUES (N'Wholesale')" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // The grid of the list named by the List parameter. The second pass reopens its
                // row 0.
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open(List), "dataTreeGridView1");
                // Two passes: 23.6 on the new document, then 9.44 typed on its line after the
                // document is reopened from the list.
                foreach (double Price in new[] { 23.6, 9.44 })
                {
                    if (Price == 23.6)
                        Grid.InsertNewRecord();
                    else
                    {
                        Grid.SetCursor(1, 0);
                        Grid.StartEditing();
                    }
                    // The update screen named by the Update parameter, found by name.
                    Form Screen = Application.OpenForms.Cast<Form>().Single(Form => Form.Name == Update);
                    // ItemsView is read from the screen's document object, named by the Document
                    // parameter, through two Field reads.
                    System.Data.DataTable Items = (System.Data.DataTable)MainWindow.Field(MainWindow.Field(Screen, Document), "ItemsView");
                    // Only the new document gets its choices and its line. The reopened one keeps
                    // them from the save.
                    if (Price == 23.6)
                    {
                        // The currency combo gets 2, which is USD. The buyer and price type combos
                        // get 1.
                        foreach (string Choice in new[] { Buyer, "comboBoxOA_CurrenciesID", "comboBoxOA_SalePriceTypesID" })
                            ((ComboBox)MainWindow.Field(Screen, Choice)).SelectedValue = Choice == "comboBoxOA_CurrenciesID" ? 2 : 1;
                        // One line of item I1 with quantity 2. The price is set below on both
                        // passes.
                        Items.Rows.Add(Items.NewRow());
                        Items.Rows[0]["Code"] = "I1";
                        Items.Rows[0]["Quantity"] = 2;
                    }
                    // The typed price, which the saved amount must follow and not a price the
                    // screen works out from its choices.
                    Items.Rows[0]["Price"] = Price;
                    ((VELVETRO.ClassFormDirtyTracker)MainWindow.Field(Screen, "_dirtyTracker")).IsDirty = true; // as the grid's edit of a line does
                    ((Button)MainWindow.Field(Screen, "buttonOK")).PerformClick();
                    // DoEvents lets the screen close before the read-back and the next pass.
                    Application.DoEvents();
                    // The amount of the managerial entry of item 1 must be 2 × Price rounded to
                    // two places: 47.2 on the first pass and 18.88 on the second.
                    using (SqlCeCommand Command = new SqlCeCommand("SELECT [Amount] FROM [OA_ManagerialEntries] WHERE [OA_ItemsID]=1", Window.ActiveDatabase.DBCeConnection))
                        Assert.True(Math.Round(2 * Price, 2) == Convert.ToDouble(Command.ExecuteScalar()), Price + ": " + Command.ExecuteScalar() + string.Join("\n", Window.Messages));
                }
            }
        }

        // Orders From Byuers > Add record: a line's price typed in the grid and taken with Enter, then the lines' Add: the hidden
        // numeric editor's Leave (Mono's, at that click) commits nothing into the new line, and OK saves the typed price
        [Fact]
        public void AnOrderFromBuyerKeepsAPriceTypedBeforeTheNextLineIsAdded()
        {
            // Two lines are typed one after the other in the order's item grid.
            using (MainWindow Window = new MainWindow())
            {
                // One unit, the buyer B1 and the chair with a sale price of 25, which is different
                // from the price typed below.
                foreach (string Insert in new[] { "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')", "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'B1',N'Buyer',0,0)",
                    "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[SalePrice]) VALUES (N'I1',N'Chair',0,0,1,25)" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                ((VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open("FormOrdersFromByuers"), "dataTreeGridView1")).InsertNewRecord();
                // The update screen that Add record opened, found by name.
                Form Screen = Application.OpenForms.Cast<Form>().Single(Form => Form.Name == "FormOrdersFromByuerUpdate");
                ((ComboBox)MainWindow.Field(Screen, "comboBoxBuyerID")).SelectedValue = 1;
                // The item grid of the screen. Its numeric editor is read as oucNumericTextBox1.
                VELVETRO.DataTreeGridView Lines = (VELVETRO.DataTreeGridView)MainWindow.Field(Screen, "dataTreeGridViewItems");
                // The document's items table, filled by row index next to the typed prices.
                System.Data.DataTable Items = (System.Data.DataTable)MainWindow.Field(MainWindow.Field(Screen, "MyOrdersFromByuers"), "ItemsView");
                // Two lines in turn, each with item I1, quantity 2 and a typed price of 3.5.
                for (int Line = 0; Line < 2; Line++)
                {
                    Lines.InsertNewRecord(); // the lines' Add, at whose click Mono brings the Leave of the editor used before
                    // On the second line the editor's private Leave handler is called by hand
                    // right after the Add, as Mono raises it at that click.
                    if (Line == 1)
                        typeof(VELVETRO.OUCNumericTextBox).GetMethod("OUCNumericTextBox_Leave_1", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(MainWindow.Field(Lines, "oucNumericTextBox1"), new object[] { null, EventArgs.Empty });
                    // The line's code and quantity are written straight into its row of the items
                    // table.
                    Items.Rows[Line]["Code"] = "I1";
                    Items.Rows[Line]["Quantity"] = 2;
                    Lines.treeGridView1.CurrentCell = Lines.treeGridView1[Lines.treeGridView1.Columns["Price"].Index, Line]; // a click on the cell
                    // StartEditing on the Price cell. The editor read next is the grid's private
                    // oucNumericTextBox1.
                    Lines.StartEditing();
                    VELVETRO.OUCNumericTextBox Editor = (VELVETRO.OUCNumericTextBox)MainWindow.Field(Lines, "oucNumericTextBox1");
                    // RaiseTextChanged makes the typed text raise its change event.
                    Editor.RaiseTextChanged = true;
                    Editor.numericTextBox1.Text = "3.5";
                    // Return is sent to the private KeyDown handler, as the Enter that takes the
                    // typed price.
                    typeof(VELVETRO.OUCNumericTextBox).GetMethod("numericTextBox1_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Editor, new object[] { Editor.numericTextBox1, new KeyEventArgs(Keys.Return) });
                }
                ((Button)MainWindow.Field(Screen, "buttonOK")).PerformClick();
                // The sum of all managerial amounts, or 0 when there are none. Two lines of 2 ×
                // 3.5 give 14, so a price lost on one line shows as 7.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT ISNULL(SUM([Amount]),0) FROM [OA_ManagerialEntries]", Window.ActiveDatabase.DBCeConnection))
                    Assert.True(14 == Convert.ToDouble(Command.ExecuteScalar()), Command.ExecuteScalar() + string.Join("\n", Window.Messages));
            }
        }

        // Orders Of Transfers > Add record, OK: the list shows the new order in the register currency, in which its lines are
        // priced.
        [Fact]
        public void TheOrdersOfTransfersListShowsTheRegisterCurrency()
        {
            // The list grid shows the saved order after OK.
            using (MainWindow Window = new MainWindow())
            {
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open("FormOrdersOfTransfers"), "dataTreeGridView1");
                // Add record on the list opens the update screen, which is closed with OK
                // unchanged.
                Grid.InsertNewRecord();
                ((Button)MainWindow.Field(Application.OpenForms.Cast<Form>().Single(Form => Form.Name == "FormOrdersOfTransfersUpdate"), "buttonOK")).PerformClick();
                // Row 0 of the list after OK must show GEL in its Currency column. The failure
                // message starts with the row count.
                Assert.True("GEL" == Grid.SourceDataTable.Rows[0]["Currency"].ToString(), Grid.SourceDataTable.Rows.Count + string.Join("\n", Window.Messages));
            }
        }

        // A saved order from a buyer opened again from its list: unchanged it is not taken as changed, and OK saves only its
        // cost centre chosen in the drop-down list (Mono's list in DropDownList style raises no TextChanged on a selection).
        [Fact]
        public void TheOrderFromBuyerScreenSavesACostCentreChangedInItsList()
        {
            // The same order is saved twice: with cost centre 1 when created, and with 2 when
            // reopened.
            using (MainWindow Window = new MainWindow())
            {
                // The buyer B1 and the cost centre Shop, added next to the cost centre with ID 1.
                foreach (string Insert in new[] { "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'B1',N'Buyer',0,0)", "INSERT INTO [OA_CostCentre] ([Name]) VALUES (N'Shop')" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open("FormOrdersFromByuers"), "dataTreeGridView1");
                // The loop variable is the cost centre ID: 1 when the order is created, 2 when the
                // reopened order is changed.
                foreach (int CostCentre in new[] { 1, 2 })
                {
                    if (CostCentre == 1)
                        Grid.InsertNewRecord();
                    else
                    {
                        // The cursor goes to row 0 of the list, and StartEditing reopens the saved
                        // order.
                        Grid.SetCursor(1, 0);
                        Grid.StartEditing();
                    }
                    // The update screen, found by name on each pass.
                    Form Screen = Application.OpenForms.Cast<Form>().Single(Form => Form.Name == "FormOrdersFromByuerUpdate");
                    // DoEvents lets the screen finish loading before its dirty state is read.
                    Application.DoEvents();
                    // A reopened order that nobody has changed must not be marked dirty.
                    if (CostCentre == 2)
                        Assert.False(((VELVETRO.ClassFormDirtyTracker)MainWindow.Field(Screen, "_dirtyTracker")).IsDirty);
                    ((ComboBox)MainWindow.Field(Screen, "comboBoxBuyerID")).SelectedValue = 1;
                    ((ComboBox)MainWindow.Field(Screen, "comboBoxOA_CostCentreID")).SelectedValue = CostCentre;
                    ((Button)MainWindow.Field(Screen, "buttonOK")).PerformClick();
                    // DoEvents lets the screen close before the next pass or the read-back.
                    Application.DoEvents();
                }
                // The value 2 means the second OK saved the cost centre chosen in the list.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [OA_CostCentreID] FROM [OA_Transactions]", Window.ActiveDatabase.DBCeConnection))
                    Assert.True(2 == Convert.ToInt32(Command.ExecuteScalar()), Command.ExecuteScalar() + string.Join("\n", Window.Messages));
            }
        }

        // Sale Prices shows an item's own sale price of 25, and Sale price formulas > Change sale prices keeps it (the default
        // "Sale price" formula gives an item without prime cost its sale price).
        [Fact]
        public void ChangeSalePricesKeepsTheSalePriceThatSalePricesShows()
        {
            // The item's sale price must survive the formulas' Change sale prices.
            using (MainWindow Window = new MainWindow())
            {
                // One item with its own SalePrice of 25 and no prime cost.
                new SqlCeCommand("INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[SalePrice]) VALUES (N'I1',N'Chair',0,25)", Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // The Sale Prices list, kept to read its grid and its toolbar button.
                Form List = Window.Open("FormSalePrices");
                // Row 0 of the list must show 25 in its Sale price column.
                Assert.Equal(25.0, Convert.ToDouble(((VELVETRO.DataTreeGridView)MainWindow.Field(List, "dataTreeGridView1")).SourceDataTable.Rows[0]["Sale price"]));
                // Presses Change sale prices in the formulas dialog as soon as it opens.
                Window.Answer = Dialog =>
                {
                    if (Dialog.Name != "FormSalePriceFormulas") return false;
                    ((Button)MainWindow.Field(Dialog, "button2")).PerformClick(); // Change sale prices
                    // True marks the formulas dialog as handled by this callback.
                    return true;
                };
                ((ToolStripButton)MainWindow.Field(List, "toolStripButtonSalePriceFormulas")).PerformClick();
                // SalePrice must still be 25 after Change sale prices has run.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [SalePrice] FROM [OA_Items]", Window.ActiveDatabase.DBCeConnection))
                    Assert.True(25.0 == Convert.ToDouble(Command.ExecuteScalar()), Command.ExecuteScalar() + string.Join("\n", Window.Messages));
            }
        }

        // Employee Accrueds > Add record: a person chosen in its list and the department typed in full and confirmed with
        // Return (which fills its first position title); OK saves the employee in that department.
        [Fact]
        public void TheEmployeeScreenSavesADepartmentTypedByName()
        {
            // The employee screen is driven from inside its own dialog callback.
            using (MainWindow Window = new MainWindow())
            {
                // A person with IsPerson 1 and code 01001, the root department Sales with ID 1,
                // and its position title Clerk with sequence number 1.
                foreach (string Insert in new[] { "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson]) VALUES (N'01001',N'Nino',1)",
                    "INSERT INTO [OA_EmployeeDepartment] ([Name],[ParentID],[Level],[Leaf]) VALUES (N'Sales',0,0,1)",
                    "INSERT INTO [OA_EmployeePositionTitle] ([OA_EmployeeDepartmentID],[Name],[NominalWage],[SequenceNumber]) VALUES (1,N'Clerk',800,1)" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // Stays null if the employee screen never opens.
                string Title = null;
                Window.Answer = Dialog =>
                {
                    // Every other dialog gets false.
                    if (Dialog.Name != "FormEmployeeUpdate") return false;
                    // The steps are queued with BeginInvoke, so they run once the screen is shown.
                    Dialog.BeginInvoke((Action)delegate
                    {
                        // The person is chosen by code from its drop-down list.
                        ChooseFromList((VELVETRO.OUCComboButton)MainWindow.Field(Dialog, "oucComboButtonPersonCode"), "01001");
                        VELVETRO.OUCComboButton Department = (VELVETRO.OUCComboButton)MainWindow.Field(Dialog, "oucComboButtonDepartment");
                        // The department is typed in full and confirmed with Return through the
                        // private KeyDown handler, as a user would.
                        Department.textBox1.Text = "Sales";
                        typeof(VELVETRO.OUCComboButton).GetMethod("textBox1_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Department, new object[] { Department.textBox1, new KeyEventArgs(Keys.Return) });
                        // The position title box is read right after Return, to check that Return
                        // filled it with the department's title.
                        Title = ((VELVETRO.OUCComboButton)MainWindow.Field(Dialog, "oucComboButtonPositionTitle")).textBox1.Text;
                        ((Button)MainWindow.Field(Dialog, "buttonOK")).PerformClick();
                        if (Dialog.Visible) // the save was refused: the screen is left unsaved
                        {
                            ((VELVETRO.ClassFormDirtyTracker)MainWindow.Field(Dialog, "_dirtyTracker")).IsDirty = false;
                            // The dirty flag is cleared first on the line above, so this Close
                            // does not stop at an unsaved-changes question.
                            Dialog.Close();
                        }
                    });
                    // True marks the employee screen as handled by this callback.
                    return true;
                };
                ((ToolStripMenuItem)MainWindow.Field(Window.Open("FormEmployeeAccrueds"), "addRecordToolStripMenuItem")).PerformClick();
                // Clerk is the position title of Sales, filled in by the Return.
                Assert.Equal("Clerk", Title);
                // The value 1 is the ID of Sales, so the employee was saved in that department.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [OA_EmployeeDepartmentID] FROM [OA_Employee]", Window.ActiveDatabase.DBCeConnection))
                    Assert.True(1 == Convert.ToInt32(Command.ExecuteScalar()), Command.ExecuteScalar() + string.Join("\n", Window.Messages));
            }
        }

        // Organization Structure lists the departments with their employees under them, and with zero results shown the
        // employee of no department under an empty root.
        [Fact]
        public void OrganizationStructureListsTheEmployeesUnderTheirDepartments()
        {
            // The structure is checked twice: with its default filter and with zero results shown.
            using (MainWindow Window = new MainWindow())
            {
                // Office (ID 1) is a root with Sales (2) and Finance (3) under it. Nino works in
                // Sales and Giorgi has no department.
                foreach (string Insert in new[] { "INSERT INTO [OA_EmployeeDepartment] ([Name],[ParentID],[Level],[Leaf]) VALUES (N'Office',0,0,0),(N'Sales',1,1,1),(N'Finance',1,1,1)",
                    "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson]) VALUES (N'01001',N'Nino',1),(N'01002',N'Giorgi',1)",
                    "INSERT INTO [OA_Employee] ([OA_DebitorCreditorID],[OA_EmployeeDepartmentID]) VALUES (1,2),(2,NULL)" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // The organisation structure screen, kept to reach its grid and its period
                // control.
                Form Screen = Window.Open("FormOrganizationStructure");
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Screen, "dataTreeGridView1");
                // Finds the single row whose Employee or Department/Position column equals the
                // name. Single fails if none match or several do. Names go into the filter text as
                // they stand.
                Func<string, System.Data.DataRow> Row = Name => Grid.SourceDataTable.Select("[Employee]='" + Name + "' OR [Department/Position]='" + Name + "'").Single();
                // Four rows: the three departments and Nino. Giorgi, who has no department, is not
                // listed yet.
                Assert.True(Grid.SourceDataTable.Rows.Count == 4, string.Join("\n", Window.Messages));
                // Nino's row hangs under Sales, because its ParentID equals the department ID of
                // Sales.
                Assert.Equal(Row("Sales")["OA_EmployeeDepartmentID"], Row("Nino")["ParentID"]);
                ((VELVETRO.OUCDPCC)MainWindow.Field(Screen, "oucdpcc1")).MyDPCCstruct.ShowZeroResults = true;
                // RefreshGrid reloads the grid after ShowZeroResults was turned on in the period
                // control's struct.
                Grid.RefreshGrid();
                // Giorgi's parent row has an empty Department/Position, which makes it the empty
                // root.
                Assert.Equal("", Grid.SourceDataTable.Select("[OA_EmployeeDepartmentID]=" + Row("Giorgi")["ParentID"]).Single()["Department/Position"]);
            }
        }

        // Bank transfers to one partner: the first makes the partner's sub-account "3110 1", and the parent account 3110
        // stays offered as the receiver's parent, so a second transfer under it and an edit of the first post.
        [Fact]
        public void BankTransfersToOnePartnerPostUnderOneParentAccount()
        {
            // Two transfers to one partner are posted, and then the first one is edited.
            using (MainWindow Window = new MainWindow())
            {
                // The bank account 1210 (ID 1), the suppliers account 3110 (ID 2) and the partner
                // P1.
                foreach (string Insert in new[] { "INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'1210',N'Bank',0,0,1,0),(N'3110',N'Suppliers',0,0,1,0)",
                    "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'P1',N'Partner',0,0)" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // Every entries form that opens is accepted with OK.
                Window.Answer = Dialog => Dialog.Name == "FormTransactionsUpdate" && Click(Dialog);
                // The list grid, used to add transfers and to reopen the first one.
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open("FormBankTransfers"), "dataTreeGridView1");
                // 100 and 200 create two transfers, and 150 then edits the first one.
                foreach (string Amount in new[] { "100", "200", "150" })
                {
                    if (Amount == "150")
                    {
                        // Finds the table row with amount 100 and uses its index as the grid row.
                        // This expects the grid to show the rows in table order.
                        Grid.SetCursor(1, Grid.SourceDataTable.Rows.IndexOf(Grid.SourceDataTable.Select("[Amount] = 100")[0]));
                        Grid.StartEditing();
                    }
                    else
                        Grid.InsertNewRecord();
                    // On every pass the screen gets bank account 1, receiver 1 and receiver parent
                    // account 2 (3110), and Entries builds the entries before OK.
                    Form Screen = Application.OpenForms.Cast<Form>().Single(Form => Form.Name == "FormBankTransfersUpdate");
                    ((ComboBox)MainWindow.Field(Screen, "comboBoxBankAccountsID")).SelectedValue = 1;
                    ((ComboBox)MainWindow.Field(Screen, "comboBoxReceiverID")).SelectedValue = 1;
                    ((ComboBox)MainWindow.Field(Screen, "comboBoxReceiverParentAccountsID")).SelectedValue = 2;
                    ((TextBox)MainWindow.Field(Screen, "textBoxAmount")).Text = Amount;
                    ((Button)MainWindow.Field(Screen, "buttonEntries")).PerformClick();
                    ((Button)MainWindow.Field(Screen, "buttonOK")).PerformClick();
                    // DoEvents lets the screen close before the next pass finds a single screen.
                    Application.DoEvents();
                }
                // The sum of absolute equivalents on 3110 1 is 200 plus the edited 150, which is
                // 350. A 100 left in place would give 450.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT SUM(ABS([OA_Entries].[Equivalent])) FROM [OA_Entries] JOIN [OA_Accounts] ON [OA_Accounts].[OA_AccountsID]=[OA_Entries].[OA_AccountsID] WHERE [OA_Accounts].[Account]=N'3110 1'", Window.ActiveDatabase.DBCeConnection))
                    Assert.True(350.0 == Convert.ToDouble(Command.ExecuteScalar()), Command.ExecuteScalar() + string.Join("\n", Window.Messages));
            }
        }

        // The manufacturing executions screen, opened from its task menu row, lists an execution of 3 boxes with its product and
        // shows the two materials of the execution chosen (its materials grid stayed empty: bound to a table without columns, never refreshed).
        [Fact]
        public void TheManufacturingExecutionsScreenShowsTheChosenExecutionWithItsMaterials()
        {
            // The execution and its materials are inserted straight in SQL, and the screen only
            // shows them.
            using (MainWindow Window = new MainWindow())
            {
                // Three items on account 1610: the materials Board and Nail box and the product
                // Box (ID 3). The execution is a transaction of the type found by its GUID for 3
                // of item 3, and its two managerial lines use 6 of item 1 and 3 of item 2.
                foreach (string Insert in new[] { "INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'1610',N'Materials',0,0,1,0)",
                    "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')",
                    "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[OA_AccountsID]) VALUES (N'M1',N'Board',0,0,1,1),(N'M2',N'Nail box',0,0,1,1),(N'P1',N'Box',0,0,1,1)",
                    "INSERT INTO [OA_ManufacturingExecutionOrder] ([NumericDocumentNumber],[Date]) VALUES (1,'2026-01-02')",
                    "INSERT INTO [OA_Transactions] ([OA_TransactionTypesID],[TransactionDate],[OA_ItemsID],[OA_StockUnitsID],[Quantity],[OA_ManufacturingExecutionOrderID],[OA_CostCentreID],[HasEntries],[IsStartBalance],[Delay]) " +
                        "SELECT [OA_TransactionTypesID],'2026-01-02',3,1,3,1,1,0,0,0 FROM [OA_TransactionTypes] WHERE [GUID]=N'B5D522B1-79EE-432C-BAB3-FA42A677128E'",
                    "INSERT INTO [OA_ManagerialEntries] ([OA_TransactionsID],[OA_ItemsID],[OA_StockUnitsID],[Quantity],[QuantityForOneProduct],[SequenceNumber]) VALUES (1,1,1,6,2,1),(1,2,1,3,1,2)" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // The executions screen, with its list of executions and its grid of materials.
                Form Screen = Window.Open("FormManufacturingExecutions");
                // Single requires exactly one execution in the list.
                System.Data.DataRow Execution = ((VELVETRO.DataTreeGridView)MainWindow.Field(Screen, "dataTreeGridView1")).SourceDataTable.Rows.Cast<System.Data.DataRow>().Single();
                // The product name, unit and produced quantity joined with spaces: Box, pcs and 3.
                Assert.Equal("Box pcs 3", Execution["Product name"] + " " + Execution["Unit"] + " " + Convert.ToDouble(Execution["Produced quantity"]));
                // The second grid's table, which holds the materials of the chosen execution.
                System.Data.DataTable Materials = ((VELVETRO.DataTreeGridView)MainWindow.Field(Screen, "dataTreeGridView2")).SourceDataTable;
                // Two material rows. An empty grid shows as 0 in the failure message.
                Assert.True(Materials.Rows.Count == 2, Materials.Rows.Count + string.Join("\n", Window.Messages));
                // Material names with used quantities, in row order: Board 6 and Nail box 3.
                Assert.Equal("Board 6;Nail box 3", string.Join(";", Materials.Rows.Cast<System.Data.DataRow>().Select(Row => Row["Material name"] + " " + Convert.ToDouble(Row["Used quantity"]))));
            }
        }

        // Employee Departments: the first department added to the empty list through its menu is saved, and a department
        // edited with the cursor in the list's first column keeps its parent
        [Fact]
        public void AnEmployeeDepartmentEditedInTheFirstColumnKeepsItsParent()
        {
            // The first department is added through the dialog, and the second one is added in SQL
            // and then edited.
            using (MainWindow Window = new MainWindow())
            {
                // The name the callback types. It is changed before the second dialog opens.
                string Name = "Office";
                Window.Answer = Dialog =>
                {
                    // Every other dialog gets false.
                    if (Dialog.Name != "FormEmployeeDepartmentUpdate") return false;
                    ((TextBox)MainWindow.Field(Dialog, "textBoxName")).Text = Name;
                    ((Button)MainWindow.Field(Dialog, "buttonOK")).PerformClick();
                    if (Dialog.Visible) Dialog.Close(); // a refused save leaves the editor open
                    // True marks the department dialog as handled by this callback.
                    return true;
                };
                // The departments list, empty at first.
                Form Screen = Window.Open("FormEmployeeDepartment");
                ((ToolStripMenuItem)MainWindow.Field(Screen, "addRecordToolStripMenuItem")).PerformClick();
                // Sales is inserted under Office straight in SQL, with Office's ID taken by a
                // SELECT.
                new SqlCeCommand("INSERT INTO [OA_EmployeeDepartment] ([Name],[ParentID],[Level],[Leaf]) SELECT N'Sales',[OA_EmployeeDepartmentID],1,1 FROM [OA_EmployeeDepartment] WHERE [Name]=N'Office'", Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Screen, "dataTreeGridView1");
                // RefreshGrid loads the new row.
                Grid.RefreshGrid();
                // ExpandAll shows Sales under Office, so the last grid row is Sales.
                Grid.ExpandAll();
                // The cursor goes to column 0 of the last row, which is the first-column case.
                Grid.SetCursor(0, Grid.treeGridView1.RowCount - 1);
                // The name the edit dialog types over Sales.
                Name = "Sales team";
                // StartEditing opens the dialog that the callback fills and confirms.
                Grid.StartEditing();
                // The edited department's parent name through a self-join. Office means the parent
                // was kept.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [Parent].[Name] FROM [OA_EmployeeDepartment] JOIN [OA_EmployeeDepartment] AS [Parent] ON [Parent].[OA_EmployeeDepartmentID]=[OA_EmployeeDepartment].[ParentID] WHERE [OA_EmployeeDepartment].[Name]=N'Sales team'", Window.ActiveDatabase.DBCeConnection))
                    Assert.True("Office".Equals(Command.ExecuteScalar()), Command.ExecuteScalar() + " " + string.Join("\n", Window.Messages));
            }
        }

        // Salary Accounts: the account typed in a grid's Account column and taken with Enter stays when the hidden editor is left
        // (Mono's Leave at the next click), on the salary account and on its department's row, which is inserted with the table's
        // default columns
        [Fact]
        public void SalaryAccountsKeepTheAccountsEnteredInTheirGrids()
        {
            // Both grids of the screen are filled the same way, one after the other.
            using (MainWindow Window = new MainWindow())
            {
                // The payable account 3130 and the expense account 7410, both root leaf accounts.
                new SqlCeCommand("INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'3130',N'Salary payable',0,0,1,0),(N'7410',N'Salary expense',0,0,1,0)", Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // The salary accounts screen with its two grids.
                Form Screen = Window.Open("FormSalaryAccounts");
                // The salary accounts grid first, with 7410, then the departments grid with 3130.
                // The department row belongs to the salary account added in the first pass.
                foreach (string[] Grid in new[] { new[] { "dataTreeGridView1", "7410" }, new[] { "dataTreeGridView2", "3130" } })
                {
                    VELVETRO.DataTreeGridView List = (VELVETRO.DataTreeGridView)MainWindow.Field(Screen, Grid[0]);
                    if (Grid[0] == "dataTreeGridView2")
                        List.RefreshGrid(); // the departments of the salary account just added, as the list's Refresh button reads them
                    // InsertNewRecord adds an empty row to the grid.
                    List.InsertNewRecord();
                    // Up to 100 rounds of DoEvents until the grid shows a row. The limit keeps a
                    // grid that never fills from looping for ever, and the later steps then fail.
                    for (int Wait = 0; List.treeGridView1.RowCount == 0 && Wait < 100; Wait++)
                        Application.DoEvents(); // the grid shows the new row
                    List.treeGridView1.CurrentCell = List.treeGridView1[List.treeGridView1.Columns["Account"].Index, 0]; // a click on the cell
                    // StartEditing on the Account cell. The editor read next is the grid's private
                    // oucComboButton1.
                    List.StartEditing();
                    VELVETRO.OUCComboButton Editor = (VELVETRO.OUCComboButton)MainWindow.Field(List, "oucComboButton1");
                    // RaiseTextChanged makes the typed text raise its change event.
                    Editor.RaiseTextChanged = true;
                    // The account code typed into the editor.
                    Editor.textBox1.Text = Grid[1];
                    // Return is sent to the private KeyDown handler, which takes the typed
                    // account.
                    typeof(VELVETRO.OUCComboButton).GetMethod("textBox1_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Editor, new object[] { Editor.textBox1, new KeyEventArgs(Keys.Return) });
                    // Leave is called right after, as Mono raises it at the next click. The
                    // account must survive it.
                    Editor.OUCComboButton_Leave(Editor, EventArgs.Empty);
                }
                // Each table is joined to the accounts by OA_AccountsID: 7410 on the salary
                // account and 3130 on the department row.
                foreach (string Table in new[] { "OA_SalaryAccounts", "OA_SalaryDepartmentAccounts" })
                    using (SqlCeCommand Command = new SqlCeCommand("SELECT [OA_Accounts].[Account] FROM [" + Table + "] JOIN [OA_Accounts] ON [OA_Accounts].[OA_AccountsID]=[" + Table + "].[OA_AccountsID]", Window.ActiveDatabase.DBCeConnection))
                        Assert.True((Table == "OA_SalaryAccounts" ? "7410" : "3130").Equals(Command.ExecuteScalar()), Table + " " + string.Join("\n", Window.Messages));
            }
        }

        // Cost Centres with the cursor in the list's first column: a sub-centre edited and saved keeps its parent, and a
        // centre added beside it goes under the same parent.
        [Fact]
        public void ACostCentreEditedOrAddedInTheFirstColumnKeepsTheParentOfItsRow()
        {
            // An edit and an add, both started with the cursor on the sub-centre's first cell.
            using (MainWindow Window = new MainWindow())
            {
                // Branch goes under the cost centre with ID 1, and is found below by ID 2, the ID
                // it is expected to get.
                new SqlCeCommand("INSERT INTO [OA_CostCentre] ([Name],[ParentID],[Level],[Leaf]) VALUES (N'Branch',1,1,1)", Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                // Confirms the cost centre dialog from inside it.
                Window.Answer = Dialog =>
                {
                    if (Dialog.Name != "FormCostCentreUpdate") return false;
                    // The steps are queued with BeginInvoke, so they run once the dialog is shown.
                    Dialog.BeginInvoke((Action)delegate
                    {
                        // The dialog's private name box.
                        TextBox Name = (TextBox)MainWindow.Field(Dialog, "textBoxCostCentre");
                        // The edit keeps Branch's name. Only the add, whose name box is empty,
                        // gets the name Shop.
                        if (Name.Text == "") Name.Text = "Shop";
                        ((Button)MainWindow.Field(Dialog, "buttonOK")).PerformClick();
                    });
                    // True marks the cost centre dialog as handled by this callback.
                    return true;
                };
                // The cost centres list, whose menu items are read from the form.
                Form Screen = Window.Open("FormCostCentre");
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Screen, "dataTreeGridView1");
                // Update first, then Add record, both from Branch's row.
                foreach (string Item in new[] { "updateToolStripMenuItem", "addRecordToolStripMenuItem" })
                {
                    // Column 0 of the row found by ID 2 is set as the current cell before each
                    // menu item.
                    Grid.treeGridView1.CurrentCell = Grid.treeGridView1[0, Grid.FindInTreeGridView("OA_CostCentreID", "2", 0, false)]; // a click on the row's first cell
                    ((ToolStripMenuItem)MainWindow.Field(Screen, Item)).PerformClick();
                }
                // Both Branch and Shop must have ParentID 1, so the count is 2.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT COUNT(*) FROM [OA_CostCentre] WHERE [Name] IN (N'Branch',N'Shop') AND [ParentID]=1", Window.ActiveDatabase.DBCeConnection))
                    Assert.True(2 == Convert.ToInt32(Command.ExecuteScalar()), string.Join("\n", Window.Messages));
            }
        }

        // Cashflow Categories: the first category is added to the empty list.
        [Fact]
        public void TheFirstCashflowCategoryIsAddedToTheEmptyList()
        {
            // The cashflow categories list starts empty in this test.
            using (MainWindow Window = new MainWindow())
            {
                // The categories dialog is confirmed with OK as soon as it opens.
                Window.Answer = Dialog => Dialog.Name == "FormCashflowCategoriesUpdate" && Click(Dialog);
                ((ToolStripMenuItem)MainWindow.Field(Window.Open("FormCashflowCategories"), "addRecordToolStripMenuItem")).PerformClick();
                // One category after the Add on the empty list.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT COUNT(*) FROM [OA_CashflowCategories]", Window.ActiveDatabase.DBCeConnection))
                    Assert.True(1 == Convert.ToInt32(Command.ExecuteScalar()), string.Join("\n", Window.Messages));
            }
        }

        // Salary Accounts with no salary account: an Insert in the departments' grid adds nothing and raises no error.
        [Fact]
        public void ADepartmentIsNotInsertedWithoutASalaryAccount()
        {
            // No salary account exists, so the departments grid has nothing to hang a row on.
            using (MainWindow Window = new MainWindow())
            {
                // The departments grid is the second grid of the screen.
                VELVETRO.DataTreeGridView Departments = (VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open("FormSalaryAccounts"), "dataTreeGridView2");
                // The insert is asked for with no salary account present.
                Departments.InsertNewRecord();
                // No department row is saved.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT COUNT(*) FROM [OA_SalaryDepartmentAccounts]", Window.ActiveDatabase.DBCeConnection))
                    Assert.Equal(0, Convert.ToInt32(Command.ExecuteScalar()));
                // No message at all, so the insert was skipped without any error.
                Assert.Empty(Window.Messages);
            }
        }

        // An import file of transfer operations with only the documents' table is refused for its table count, not by a crash.
        [Fact]
        public void ATransferOperationsImportFileWithOneTableIsRefusedForItsTableCount()
        {
            // The import method is called directly, without the import form.
            using (MainWindow Window = new MainWindow())
            {
                // The transfer operations list, which holds the private ListImportData.
                Form Screen = Window.Open("FormTransferOperations");
                // The import file as a DataSet, which is not written to disk.
                System.Data.DataSet File = new System.Data.DataSet();
                // One table with one column, OA_TransactionsID. The import checks the number of
                // tables first.
                File.Tables.Add().Columns.Add("OA_TransactionsID");
                // Invoke returns the method's bool result boxed as an object.
                object Imported = Screen.GetType().GetMethod("ListImportData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Screen, new object[] { Window.ActiveDatabase, File, true, new OA_BusinessObject.TransferOperation() });
                // False means the file was refused.
                Assert.False((bool)Imported);
                // The refusal is recorded in the database's ErrorDataTable with the table count in
                // its description.
                Assert.Contains(Window.ActiveDatabase.ErrorDataTable.Rows.Cast<System.Data.DataRow>(), Row => Row["Description"].ToString().Contains("Wrong number of tables"));
            }
        }

        // A returns-to-supplier import file with only the documents' table, imported through the screen's import, stops at
        // its table count error: no crash and no import result window.
        [Fact]
        public void AReturnsToSupplierImportFileWithOneTableStopsAtItsTableCountError()
        {
            // This import goes through the screen's handler of the import form's OK, which reads a
            // file from disk.
            using (MainWindow Window = new MainWindow())
            {
                // The returns to supplier list, which holds the handler.
                Form Screen = Window.Open("FormReturnToSupplierOperations");
                // The error descriptions collected from the error forms.
                string Errors = "";
                Window.Answer = Dialog =>
                {
                    // Collects the Description of every error row in each error form.
                    if (Dialog is VELVETRO.FormErrorMessage)
                        foreach (System.Data.DataRow Row in ((System.Data.DataTable)MainWindow.Field(Dialog, "ErrorDataTable")).Rows)
                            Errors += Row["Description"] + "\n";
                    // Every dialog gets false.
                    return false;
                };
                // The list grid, which carries the import type and file path.
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Screen, "dataTreeGridView1");
                // A DataSet with one table, Documents, that holds a single row with transaction ID
                // 1.
                System.Data.DataSet File = new System.Data.DataSet("Import");
                File.Tables.Add("Documents").Columns.Add("OA_TransactionsID");
                File.Tables[0].Rows.Add("1");
                // The import type is XML, matching the WriteXml below.
                Grid.ImportType = VELVETRO.ExportTypeENUM.ExportTypeToXML;
                // A unique file name in the temp folder, so parallel runs do not share a file.
                Grid.ImportFilePathAndName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
                // The DataSet is written as XML to the path set on the grid.
                File.WriteXml(Grid.ImportFilePathAndName);
                // The screen's private handler is called with the grid as sender, and with
                // arguments built from the same type and path.
                Screen.GetType().GetMethod("dataTreeGridView1_ImporFormOKClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Screen, new object[] { Grid, new VELVETRO.ImporFormOKClickArgs(true, Grid.ImportType, Grid.ImportFilePathAndName, 0, 0) });
                // The temp file is deleted after the call.
                System.IO.File.Delete(Grid.ImportFilePathAndName);
                // The table count error must have been shown in an error form.
                Assert.Contains("Wrong number of tables", Errors);
                // No import result window is open, so the import stopped at the error.
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), Open => Open is VELVETRO.FormFormImportResult);
            }
        }

        // Imported services keep a VAT type that the service screen offers (2, untaxed), and one out of range (5) is refused.
        [Fact]
        public void ImportedServicesKeepAnOfferedVATTypeAndRefuseOneOutOfRange()
        {
            // Two services are imported, one with an offered VAT type and one with a type out of
            // range.
            using (MainWindow Window = new MainWindow())
            {
                // The services list, which holds the private ListImportData.
                Form Screen = Window.Open("FormService");
                // The Service object does the import and gives the name of the ID column.
                OA_BusinessObject.Service Importing = new OA_BusinessObject.Service();
                System.Data.DataTable File = new System.Data.DataTable();
                // The ID column takes the name that the Service object reports in IDFieldName.
                foreach (string Column in new[] { Importing.IDFieldName, "Code", "Name", "VAT type" })
                    File.Columns.Add(Column);
                // S2 with VAT type 2, which the service screen offers.
                File.Rows.Add("1", "S2", "Untaxed service", "2");
                // S5 with VAT type 5, which is out of range.
                File.Rows.Add("2", "S5", "Wrong service", "5");
                // ListImportData gets the database, the table, true and the Service object.
                Screen.GetType().GetMethod("ListImportData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Screen, new object[] { Window.ActiveDatabase, File, true, Importing });
                // Reads both codes back with their VAT types.
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [Code],[VATType] FROM [OA_Items] WHERE [Code] IN (N'S2',N'S5')", Window.ActiveDatabase.DBCeConnection))
                using (SqlCeDataReader Saved = Command.ExecuteReader())
                {
                    // If nothing was saved, the failure message shows the error description
                    // written to each file row.
                    Assert.True(Saved.Read(), string.Join("\n", File.Rows.Cast<System.Data.DataRow>().Select(Row => Row["OA_ImportErrorDescriprion"])));
                    // The one saved service is S2.
                    Assert.Equal("S2", Saved[0]);
                    // Its VAT type is 2, as imported.
                    Assert.Equal(2, Convert.ToInt32(Saved[1]));
                    // A second row would be S5, which must have been refused.
                    Assert.False(Saved.Read());
                }
            }
        }

        // Payment Analize of a buyer with two sales and two cash income orders, in its lists as they load (no tree): a payment
        // dragged from the second row of the payments onto the second operation is linked to that operation.
        [Fact]
        public void APaymentDraggedOntoTheSecondOperationIsLinkedToIt()
        {
            // Two sales and two payments of one buyer, linked with a drag and drop between the
            // screen's two grids.
            using (MainWindow Window = new MainWindow())
            {
                // Runs one SQL statement on the window's connection and returns its first value.
                Func<string, object> Scalar = SQL => new SqlCeCommand(SQL, Window.ActiveDatabase.DBCeConnection).ExecuteScalar();
                // The buyer's new ID comes from last_insert_rowid() in the same command.
                int Buyer = Convert.ToInt32(Scalar("INSERT INTO [OA_DebitorCreditor] ([Code],[Name]) VALUES ('B1','Buyer'); SELECT last_insert_rowid()"));
                // Accounts 1410 and 1210 are made through the Account object, with AddNew at 0 and
                // Update.
                foreach (string Number in new[] { "1410", "1210" })
                {
                    OA_BusinessObject.Account Account = new OA_BusinessObject.Account();
                    Assert.True(Account.AddNew(0, Window.ActiveDatabase));
                    Account.AccountNumber = Number;
                    Assert.True(Account.Update());
                }
                // Links account 1410 to the buyer through its OA_DebitorCreditorID.
                Scalar("UPDATE [OA_Accounts] SET [OA_DebitorCreditorID]=" + Buyer + " WHERE [Account]='1410'");
                // two sales on the buyer's account
                foreach (string Amount in new[] { "129.8", "70" })
                    using (SqlCeCommand Sale = new SqlCeCommand("INSERT INTO [OA_Transactions] ([OA_TransactionTypesID],[TransactionDate],[DocumentNumber],[Delay],[IsStartBalance]) VALUES ((SELECT " +
                        "[OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE [GUID]='51FB3A8D-1B84-4668-B7F9-1F69D269E9B6'),@Date,'1',0,0); INSERT INTO [OA_Entries] ([OA_TransactionsID],[SequenceNumber]," +
                        "[OA_AccountsID],[OA_CurrenciesID],[Amount],[Equivalent]) VALUES (last_insert_rowid(),1,(SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account]='1410')," +
                        Window.ActiveDatabase.RegisterCurrenciesID + "," + Amount + "," + Amount + ")", Window.ActiveDatabase.DBCeConnection))
                    {
                        // Each sale is a transaction of the type found by its GUID, with one entry
                        // of the amount on 1410 in the register currency, dated today.
                        Sale.Parameters.AddWithValue("@Date", DateTime.Today);
                        // Two sales, of 129.8 and 70.
                        Sale.ExecuteNonQuery();
                    }
                // Two cash income orders of 50 and 20.
                foreach (double Amount in new[] { 50.0, 20.0 })
                {
                    // Each order is built through its business object.
                    OA_BusinessObject.CashIncomeOrder Order = new OA_BusinessObject.CashIncomeOrder();
                    Assert.True(Order.AddNew(Window.ActiveDatabase));
                    Order.DocumentDate = DateTime.Today;
                    Order.Amount = Amount;
                    // GEL, with cash on 1210 and the buyer's account 1410 on the other side.
                    Order.Currency = "GEL";
                    Order.CashAccountInRegisterCurrency = "1210";
                    Order.CorrAccount = "1410";
                    // The entries are made before Update saves the order.
                    Assert.True(Order.CreateTransactionEntries());
                    Assert.True(Order.Update());
                }
                // The payment analysis screen with its operations grid and its payments grid.
                Form Screen = Window.Open("FormPaymentAnalize");
                VELVETRO.DataTreeGridView Operations = (VELVETRO.DataTreeGridView)MainWindow.Field(Screen, "dataTreeGridView1");
                VELVETRO.DataTreeGridView Payments = (VELVETRO.DataTreeGridView)MainWindow.Field(Screen, "dataTreeGridView2");
                // The ID in row 1 of each grid, the second payment and the second operation, read
                // before the drop.
                object Payment = Payments.treeGridView1.Rows[1].Cells["OA_TransactionsID"].Value;
                object Operation = Operations.treeGridView1.Rows[1].Cells["OA_TransactionsID"].Value;
                // the events as the grids raise them: the drag's start in the payments, its drop in the operations
                typeof(VELVETRO.DataTreeGridView).GetMethod("OnBeforeDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Payments, new object[] { new VELVETRO.BeforeDragDropArgs(false, Payments.GetTableIndex(1), 1) });
                // AfterDragDrop on the operations grid, with the table index of its row 1 as the
                // target.
                typeof(VELVETRO.DataTreeGridView).GetMethod("OnAfterDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Operations, new object[] { new VELVETRO.AfterDragDropArgs(false, -1, Operations.GetTableIndex(1), -1, 1) });
                // Exactly one link in the table.
                Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [OA_TransactionLinks]")));
                // The link ties the payment to the operation in that direction.
                Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [OA_TransactionLinks] WHERE [OA_TransactionsIDLink]=" + Payment + " AND [OA_TransactionsID]=" + Operation)));
            }
        }

        // F11 in the options of a list whose tool bar has no macros (Cost Unit's) opens no macro.
        [Fact]
        public void F11InTheOptionsOfAListWithoutMacros()
        {
            // Opens the options of the Cost Unit list and presses F11 in them.
            using (MainWindow Window = new MainWindow())
            {
                // ShowFormOptions on the first DataTreeGridView of the Cost Unit form opens a
                // FormOptions.
                Window.Open("FormCostUnit").Controls.OfType<VELVETRO.DataTreeGridView>().First().ShowFormOptions();
                // Single requires exactly one open options form.
                VELVETRO.FormOptions Options = Application.OpenForms.OfType<VELVETRO.FormOptions>().Single();
                // Its grid lists no macros.
                Assert.Equal(0, ((VELVETRO.DataTreeGridView)MainWindow.Field(Options, "dataTreeGridView1")).SourceDataTable.Rows.Count);
                // F11 is sent to the options form's private KeyDown handler.
                typeof(VELVETRO.FormOptions).GetMethod("FormFormOptionsUpdate_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Options, new object[] { Options, new KeyEventArgs(Keys.F11) });
                // No message at all, so no macro was opened.
                Assert.Empty(Window.Messages);
            }
        }

        /// <summary>
        /// Presses the dialog's buttonOK and returns true. That lets Answer callbacks write Name ==
        /// X &amp;&amp; Click(Dialog), so the click happens only for the matching dialog and the
        /// callback returns true only then.
        /// </summary>
        static bool Click(Form Dialog)
        {
            ((Button)MainWindow.Field(Dialog, "buttonOK")).PerformClick();
            // True, so the call can stand at the end of an && in an Answer callback.
            return true;
        }

        // A drop-down list as the user uses it: the typed text makes the screen fill the list, and its first row is chosen.
        static void ChooseFromList(VELVETRO.OUCComboButton Combo, string Typed)
        {
            // With RaiseTextChanged on, the text set next raises its change event, and the screen
            // fills Combolist.
            Combo.RaiseTextChanged = true;
            Combo.textBox1.Text = Typed;
            // Passes columns 1 and 2 of Combolist's first row, with four false flags, to the
            // private ChoooseFromList. An empty list throws at Rows[0] and fails the test.
            typeof(VELVETRO.OUCComboButton).GetMethod("ChoooseFromList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Combo, new object[] { Combo, new VELVETRO.ComboButtonListChooseEventArgs(Combo.Combolist.Rows[0][1].ToString(), Combo.Combolist.Rows[0][2].ToString(), false, false, false, false) });
        }
    }
}
