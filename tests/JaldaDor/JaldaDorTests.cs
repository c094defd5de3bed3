using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;
using Xunit;

namespace Tests
{
    // The accounting screens as the task menu opens them, over a local database made from the template, behind the licence check.
    [Collection("HASP_Tools")]
    public class JaldaDorTests : IDisposable
    {
        readonly string DatabaseFile = Path.Combine(Path.GetTempPath(), "JaldaDorTests_" + Guid.NewGuid().ToString("N") + ".sdf");
        internal readonly DataBase db = new DataBase();

        public JaldaDorTests()
        {
            // a copy of the template of this build
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "install", "InitDatabaseEntrepreneurialEn.sdf")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            File.Copy(Path.Combine(dir, "install", "InitDatabaseEntrepreneurialEn.sdf"), DatabaseFile);
            // the state a successful key login leaves
            KeyState.LoggedIn();
            typeof(HASP_Tools).GetProperty("LicenseProgramming").SetValue(null, 1);
            typeof(HASP_Tools).GetProperty("LicenseType").SetValue(null, LicenseTypeENUM.LicenseTypeENUM_MultyCurrency);
            foreach (string licence in new[] { "LicenseManagerialAccounting", "LicenseBudgetAccounting", "LicenseManufacturing" })
                typeof(HASP_Tools).GetProperty(licence).SetValue(null, 1);
            Assert.True(db.DatabaseConnection(DatabaseFile, "SA", ""));
        }

        public void Dispose()
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToArray()) open.Dispose();
            db.CloseDatabase();
            db.Dispose();
            HASP_Tools.HASP_LogOut();
            try { File.Delete(DatabaseFile); } catch { }
        }

        // As the main program does: the task menu row names the DLL and the form, constructed as an MDI child
        // (without an interface object: a bare one leaves the grid's settings waiting under Mono).
        internal Form OpenFromTaskMenu(string FormName)
        {
            // the row of OA_TaskMenu that opens the screen
            DataTable menu = new DataTable();
            var select = new System.Data.SqlServerCe.SqlCeCommand("SELECT [DLL],[FormName] FROM [OA_TaskMenu] WHERE [FormName] = @FormName", db.DBCeConnection);
            select.Parameters.AddWithValue("@FormName", FormName);
            new System.Data.SqlServerCe.SqlCeDataAdapter(select).Fill(menu);
            DataRow row = menu.Rows[0];
            Assembly assembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(JaldaDor.FormCity).Assembly.Location), row["DLL"] + ".dll"));
            Type type = assembly.GetType(row["DLL"].ToString().Trim() + "." + row["FormName"].ToString().Trim());
            return (Form)Activator.CreateInstance(type, new object[] { OAFormShowModeENUM.MDIChildForm, db, null });
        }

        internal static DataTable Rows(Form form) => Field<VELVETRO.DataTreeGridView>(form, "dataTreeGridView1").SourceDataTable;

        internal static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        // Answers the next screen of type T once it is shown (inside the modal loop that opened it).
        // Answers the form once it shows and Ready says its Load has run to the end.
        internal static void WhenShown<T>(Action<T> Answer, Func<T, bool> Ready = null) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T shown = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (shown == null || (Ready != null && !Ready(shown))) return;
                timer.Stop();
                Answer(shown);
            };
            timer.Start();
        }

        internal object Scalar(string SQL) => new System.Data.SqlServerCe.SqlCeCommand(SQL, db.DBCeConnection).ExecuteScalar();

        [Theory]
        [InlineData("FormCostCentre", "OA_CostCentre")]
        [InlineData("FormCostUnit", "OA_CostUnit")]
        public void ListOpensFromTheTaskMenuWithItsRows(string FormName, string Table)
        {
            Form form = OpenFromTaskMenu(FormName);
            string name = Scalar("SELECT [Name] FROM [" + Table + "]").ToString();
            Assert.Contains(Rows(form).Rows.Cast<DataRow>(), r => r["Name"].ToString() == name);
            form.Dispose();
        }
    
        [Fact]
        public void CityAddedThroughTheCityListEditorIsInTheList()
        {
            Form list = OpenFromTaskMenu("FormCity");
            list.Show();
            Application.DoEvents();
            WhenShown<JaldaDor.FormCityUpdate>(f =>
            {
                Field<TextBox>(f, "textBoxName").Text = "Batumi";
                Field<Button>(f, "buttonOK").PerformClick();
            }, f => Field<object>(f, "_dirtyTracker") != null);
            // the list's add action
            list.GetType().GetMethod("CallFormUpdate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { (int)ActionTypeENUM.ActionType_Insert, false });

            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [OA_City] WHERE [Name] = 'Batumi'")));
            Assert.Contains(Rows(list).Rows.Cast<DataRow>(), r => r["Name"].ToString() == "Batumi");
            list.Dispose();
        }

        [Fact]
        public void DifferentChartOfAccountsTypeAddedThroughItsListIsSaved()
        {
            Form list = OpenFromTaskMenu("FormDifferentChartOfAccountsType");
            list.Show();
            Application.DoEvents();
            WhenShown<JaldaDor.FormDifferentChartOfAccountsTypesUpdate>(f =>
            {
                Field<TextBox>(f, "textBoxName").Text = "IFRS";
                Field<Button>(f, "buttonOK").PerformClick();
            }, f => Field<object>(f, "_dirtyTracker") != null);
            // the list's add action
            list.GetType().GetMethod("CallFormUpdate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { (int)ActionTypeENUM.ActionType_Insert, false });

            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [OA_DifferentChartOfAccountsType] WHERE [Name] = 'IFRS'")));
            Assert.Contains(Rows(list).Rows.Cast<DataRow>(), r => r["Name"].ToString() == "IFRS");
            list.Dispose();
        }

        // What the administrator sets for the cash desk (user 1's retail sale parameters, the supply accounts), a buyer and an item.
        internal void RetailSale()
        {
            foreach (string Number in new[] { "1110", "1210", "1410", "6110", "7110", "7220", "3330" })
            {
                Account MyAccount = new Account();
                MyAccount.AddNew(0, db);
                MyAccount.AccountNumber = Number;
                MyAccount.AccountName = Number;
                Assert.True(MyAccount.Update());
            }
            foreach (string Setting in new[] { "RetailSaleEasy|CashAccountUser_1|1110", "RetailSaleEasy|CardAccountUser_1|1210", "RetailSaleEasy|Debitor/CreditorUser_1|B1",
                "Supply operations|Parent account for buyer|1410", "Supply operations|Incomes account for supply|6110", "Supply operations|Expense account for item write off|7110", "Supply operations|Payable VAT account|3330" })
                new Tools().SetSetting(Setting.Split('|')[0], Setting.Split('|')[1], Setting.Split('|')[2], db, false);
            Scalar("INSERT INTO [OA_DebitorCreditor] ([Code],[Name]) VALUES ('B1','Buyer')");
            Scalar("INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[SalePrice]) VALUES ('S1','Coffee',2,5)");
        }

        // A budget pasted or imported with its range keeps both dates (the end date was written over the start date)
        [Fact]
        public void ABudgetPastedWithItsRangeKeepsItsStartAndEndDates()
        {
            Form form = OpenFromTaskMenu("FormBudget");
            DataTable Pasted = new DataTable();
            foreach (string Column in new[] { "OA_BudgetID", "Diapazon start date", "Diapazon end date" })
                Pasted.Columns.Add(Column);
            DataRow Row = Pasted.Rows.Add("1", "2026-01-01", "2026-12-31");
            Budget Pasting = new Budget();
            Assert.True((bool)form.GetType().GetMethod("fillPropertiesFromImportRow", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { Pasted, Row, Pasting }));
            Assert.Equal(new DateTime(2026, 1, 1), Pasting.PeriodStartDate);
            Assert.Equal(new DateTime(2026, 12, 31), Pasting.PeriodEndDate);
            form.Dispose();
        }

        [Fact]
        public void CashDeskOpensFromTheTaskMenuWithTheUsersParametersAndItems()
        {
            RetailSale();
            Form form = OpenFromTaskMenu("FormCashDeskOperationWithImages");
            Assert.Equal("1110", Field<JaldaDor.RetailSaleParameters>(form, "Parameters").VariableCashAccount);
            Assert.Contains(Field<DataTable>(form, "Items").Rows.Cast<DataRow>(), r => r["Name"].ToString() == "Coffee");
            form.Dispose();
        }

        [Fact]
        public void CashDeskPaymentSavesTheSale()
        {
            RetailSale();
            Form form = OpenFromTaskMenu("FormCashDeskOperationWithImages");
            form.Show();
            Application.DoEvents();
            // the item's code entered on the keypad, then forward to the payment, paid in cash
            Field<TextBox>(form, "textBoxBarCode").Text = "S1";
            form.GetType().GetMethod("AddItemByBarCode", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
            WhenShown<JaldaDor.FormCashDeskOperationPayment>(f => Field<Button>(f, "buttonFinish").PerformClick());
            Field<Button>(form, "buttonForward").PerformClick();

            Assert.Equal(5.0, Convert.ToDouble(Scalar("SELECT [Amount] FROM [OA_Transactions] WHERE [OA_TransactionTypesID]=(SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE [GUID]='51FB3A8D-1B84-4668-B7F9-1F69D269E9B6')")));
            form.Dispose();
        }

        [Fact]
        public void CashFlowShowsAPostedCashEntryUnderItsCategory()
        {
            foreach (string SQL in new[] {
                "INSERT INTO [OA_Accounts] ([OA_AccountsID],[Account],[Name],[ParentID],[Level],[Leaf]) VALUES (900,'1210','Cash',0,0,1)",
                "INSERT INTO [OA_CashFlowAccounts] ([NotMoneyAccount],[OA_AccountsID]) VALUES (0,900)",
                "INSERT INTO [OA_CashflowCategories] ([OA_CashflowCategoriesID],[Comment],[ParentID],[Level],[Leaf]) VALUES (900,'Sales receipts',0,0,1)",
                "INSERT INTO [OA_Transactions] ([OA_TransactionsID],[TransactionDate],[Delay],[IsStartBalance]) VALUES (900,@Date,0,0)",
                "INSERT INTO [OA_Entries] ([OA_TransactionsID],[OA_AccountsID],[Amount],[Equivalent],[OA_CashflowCategoriesID]) VALUES (900,900,250,250,900)" })
            {
                var insert = new System.Data.SqlServerCe.SqlCeCommand(SQL, db.DBCeConnection);
                insert.Parameters.AddWithValue("@Date", DateTime.Today);
                insert.ExecuteNonQuery();
            }
            Form form = OpenFromTaskMenu("FormCashFlow");
            DataRow row = Rows(form).Rows.Cast<DataRow>().Single(r => r["Comment"].ToString() == "Sales receipts");
            Assert.Equal(250, Convert.ToDouble(row["Total"]));
            form.Dispose();
        }

        // An approved purchase plan transaction with one CPV line, saved as FormPurchasePlanTransactionUpdate saves it: Purchase Plan
        // Entries lists the line in the period by its transaction's date and plan (the line itself carries neither)
        [Fact]
        public void PurchasePlanEntriesListTheLineOfAnApprovedPlan()
        {
            Scalar("INSERT INTO [OA_ItemGroup] ([Code],[ParentID],[Level],[Leaf],[Name]) VALUES ('30190000',0,0,1,'Office supplies')");
            Scalar("INSERT INTO [OA_PurchasePlan] ([Year],[Name],[Close]) VALUES (2024,'Plan 2024',0)");
            PurchasePlanTransaction Plan = new PurchasePlanTransaction();
            Assert.True(Plan.AddNew(db, 0), Errors());
            Plan.TransactionDate = new DateTime(2024, 3, 1);
            Plan.OA_PurchasePlanID = 1;
            DataRow Line = Plan.EntriesView.NewRow();
            Plan.EntriesView.Rows.Add(Line);
            Line["OA_ItemGroupID"] = 1;
            Line["Quantity"] = 10;
            Line["Price"] = 25;
            Assert.True(Plan.Update(), Errors());
            Form form = OpenFromTaskMenu("FormPurchasePlanEntries");
            Assert.True(Rows(form).Rows.Cast<DataRow>().Any(r => Convert.ToDouble(r["Amount"]) == 250), Errors());
            form.Dispose();
        }

        // A commitment of 3 x 100 on the CPV group Paper, under Office supplies approved for 10 x 100, saved as
        // FormPurchasePlanTransactionUpdate saves it (type 2): Purchase Plan Results shows it as Paper's agreed amount and
        // leaves 700 of the plan, and a commitment of 800 more is refused as over the plan
        [Fact]
        public void PurchasePlanResultsShowACommitmentAgainstTheApprovedPlan()
        {
            Scalar("INSERT INTO [OA_ItemGroup] ([Code],[ParentID],[Level],[Leaf],[Name]) VALUES ('30190000',0,0,0,'Office supplies'),('30192000',1,1,1,'Paper')");
            Scalar("INSERT INTO [OA_PurchasePlan] ([Year],[Name],[Close]) VALUES (" + DateTime.Today.Year + ",'Plan',0)");
            Func<int, int, bool> Save = (Type, Quantity) =>
            {
                PurchasePlanTransaction Plan = new PurchasePlanTransaction();
                Plan.AddNew(db, Type);
                Plan.TransactionDate = DateTime.Today;
                Plan.OA_PurchasePlanID = 1;
                DataRow Line = Plan.EntriesView.NewRow();
                Plan.EntriesView.Rows.Add(Line);
                Line["OA_ItemGroupID"] = 1;
                Line["OA_ItemGroupIDCommitment"] = 2;
                Line["Quantity"] = Quantity;
                Line["Price"] = 100;
                return Plan.Update();
            };
            Assert.True(Save(0, 10) && Save(2, 3), Errors());
            Form form = OpenFromTaskMenu("FormPurchasePlanResults");
            DataRow[] Results = Rows(form).Select("[Code] IN ('30190000','30192000')", "[Code]");
            Assert.Equal(new[] { 300.0, 700.0, 300.0 }, new[] { Results[0]["Agreement"], Results[0]["Resource"], Results[1]["Agreement"] }.Select(Convert.ToDouble));
            form.Dispose();
            Assert.False(Save(2, 8));
            Assert.StartsWith("51294", Errors());
        }

        // A document screen opened for a new document, as its list's Add opens it (the optional arguments left at their defaults),
        // with a window open before it as the main window is (a combo button of the screen, loading, hooks into the first open form).
        internal Form NewDocument(Type Screen)
        {
            if (Application.OpenForms.Count == 0)
                new Form().Show();
            ConstructorInfo Constructor = Screen.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            object[] Arguments = Constructor.GetParameters().Select(p => p.HasDefaultValue ? p.DefaultValue : null).ToArray();
            Arguments[0] = (int)ActionTypeENUM.ActionType_Insert;
            Arguments[1] = 0;
            Arguments[2] = db;
            return (Form)Constructor.Invoke(Arguments);
        }

        // A mouse click on an item of a tool strip (Mono's PerformClick raises the item's Click only, not the strip's ItemClicked).
        internal static void Click(ToolStripItem Item)
        {
            ToolStrip Strip = Item.Owner;
            MouseEventArgs At = new MouseEventArgs(MouseButtons.Left, 1, Item.Bounds.X + Item.Bounds.Width / 2, Item.Bounds.Y + Item.Bounds.Height / 2, 0);
            foreach (string Event in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
                Strip.GetType().GetMethod(Event, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(MouseEventArgs) }, null).Invoke(Strip, new object[] { At });
        }

        // The characters typed into a text box (or the text box of an up-down box), each as the keyboard gives it
        // (WM_CHAR: KeyPress, then the box's own edit).
        internal static void Type(Control Box, string Keys)
        {
            TextBox Edit = Box as TextBox ?? Box.Controls.OfType<TextBox>().Single();
            MethodInfo WndProc = typeof(TextBox).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Message).MakeByRefType() }, null);
            foreach (char Key in Keys)
                WndProc.Invoke(Edit, new object[] { Message.Create(Edit.Handle, 0x0102, (IntPtr)Key, IntPtr.Zero) });
        }

        // A new document's number typed as 1, 2, 3 and Backspace: the number is 12 (Backspace was swallowed as a non-digit,
        // so a typed digit could not be deleted from the keyboard).
        [Theory]
        [InlineData(typeof(JaldaDor.FormAcceptOperationUpdate))]
        [InlineData(typeof(JaldaDor.FormInventoryOperationUpdate))]
        [InlineData(typeof(JaldaDor.FormReturnFromCustomerOperationUpdate))]
        [InlineData(typeof(JaldaDor.FormSupplyOperationUpdate))]
        public void BackspaceDeletesTheLastDigitOfTheDocumentNumber(Type Screen)
        {
            Form form = NewDocument(Screen);
            form.Show();
            Application.DoEvents();
            NumericUpDown Number = Field<NumericUpDown>(form, "textBoxDocumentNumber");
            Number.Controls.OfType<TextBox>().Single().Text = "";
            Type(Number, "123\b");
            Assert.Equal("12", Number.Text);
            form.Dispose();
        }

        // The template holds no statuses, so the status list stays the designer's, whose entries have no status ID: a status
        // picked there on a new document is passed by (its SelectedValue is null, and the handler threw NullReferenceException).
        [Theory]
        [InlineData(typeof(JaldaDor.FormOrdersOfTransfersUpdate))]
        [InlineData(typeof(JaldaDor.FormReturnToSupplierOperationUpdate))]
        public void AStatusPickedWhenNoStatusIsStoredIsPassedBy(Type Screen)
        {
            Form form = NewDocument(Screen);
            form.Show();
            Application.DoEvents();
            ComboBox Status = Field<ComboBox>(form, "comboBoxStatus");
            Status.SelectedIndex = 2;
            Assert.Equal(2, Status.SelectedIndex);
            form.Dispose();
        }

        // The trial balance categories in their own window (its action strip shown) with a marked row: a click on Add copies
        // nothing (every item of the strip copied the marked rows), a click on Copy copies them.
        [Fact]
        public void OnlyTheCopyItemOfTheTrialBalanceCategoriesStripCopiesTheMarkedRows()
        {
            Scalar("INSERT INTO [OA_TrialBalanceCategories] ([Note]) VALUES ('Current assets')");
            Form form = new JaldaDor.FormTrialBalanceCategories(OAFormShowModeENUM.Show, db, null);
            form.Show();
            Application.DoEvents();
            VELVETRO.DataTreeGridView Grid = Field<VELVETRO.DataTreeGridView>(form, "dataTreeGridView1");
            Grid.treeGridView1.CurrentCell = Grid.treeGridView1[1, 0];
            int Copies = 0;
            Grid.BeforeCopy += (s, e) => Copies++;
            WhenShown<JaldaDor.FormTrialBalanceCategoriesUpdate>(f => f.Close(), f => Field<object>(f, "_dirtyTracker") != null);
            Click(Field<ToolStripButton>(form, "toolStripButtonAddNewRecord"));
            Assert.Equal(0, Copies);
            Click(Field<ToolStripButton>(form, "toolStripButtonCopy"));
            Assert.Equal(1, Copies);
            form.Dispose();
        }

        string Errors() => string.Concat(Enumerable.Range(0, db.ErrorsCount()).Select(i => db.ErrorNumber(i) + " " + db.ErrorDescription(i) + "\n"));

        // As the main program opens the diary (ForMain): a separate window filtered before today.
        JaldaDor.FormDiary OpenDiary() => new JaldaDor.FormDiary(OAFormShowModeENUM.Show, db, null, DateTime.Today);

        [Fact]
        public void DiaryShowsTheTaskStoredForTheUser()
        {
            var insert = new System.Data.SqlServerCe.SqlCeCommand("INSERT INTO [OA_Diary] ([OA_UsersID],[Task],[Date],[Done]) VALUES (@User,'Pay the rent',@Date,0)", db.DBCeConnection);
            insert.Parameters.AddWithValue("@User", db.OA_UsersID);
            insert.Parameters.AddWithValue("@Date", DateTime.Today.AddDays(-1));
            insert.ExecuteNonQuery();
            JaldaDor.FormDiary diary = OpenDiary();
            Assert.Contains(Field<VELVETRO.DataTreeGridView>(diary, "dataTreeGridViewTasks").SourceDataTable.Rows.Cast<DataRow>(), r => r["Task"].ToString() == "Pay the rent");
            diary.Dispose();
        }

        [Fact]
        public void DayMarkedInTheDiaryIsStored()
        {
            JaldaDor.FormDiary diary = OpenDiary();
            diary.Show();
            Field<Button>(diary, "buttonHoliday").PerformClick();
            Assert.Equal(DateTime.Today, Convert.ToDateTime(Scalar("SELECT [Date] FROM [OA_DiaryDedicatedDays]")));
            diary.Dispose();
        }

        // A purchase plan line whose CPV group cell is cleared, then given 10 at 25, as FormPurchasePlanTransactionUpdate's
        // grid sets it: the line's amount is 250
        [Fact]
        public void PurchasePlanLineWithItsGroupClearedStillComputesItsAmount()
        {
            PurchasePlanTransaction Plan = new PurchasePlanTransaction();
            Assert.True(Plan.AddNew(db, 0), Errors());
            DataRow Line = Plan.EntriesView.NewRow();
            Plan.EntriesView.Rows.Add(Line);
            Line["OA_ItemGroupID"] = 0;
            Line["Quantity"] = 10;
            Line["Price"] = 25;
            Assert.Equal(250, Convert.ToDouble(Line["Amount"]));
        }

        // A plan approved only for Paper, under Office supplies, and a commitment for both Paper and Furniture, another
        // root group with nothing approved: the commitment is refused for Furniture as having no approved plan (51294)
        [Fact]
        public void PurchasePlanCommitmentForAGroupWithoutApprovalIsRefusedBesideAnApprovedOne()
        {
            Scalar("INSERT INTO [OA_ItemGroup] ([Code],[ParentID],[Level],[Leaf],[Name]) VALUES ('30190000',0,0,0,'Office supplies'),('30192000',1,1,1,'Paper'),('39100000',0,0,1,'Furniture')");
            Scalar("INSERT INTO [OA_PurchasePlan] ([Year],[Name],[Close]) VALUES (" + DateTime.Today.Year + ",'Plan',0)");
            Func<int, int[], bool> Save = (Type, Groups) =>
            {
                PurchasePlanTransaction Plan = new PurchasePlanTransaction();
                Plan.AddNew(db, Type);
                Plan.TransactionDate = DateTime.Today;
                Plan.OA_PurchasePlanID = 1;
                foreach (int Group in Groups)
                {
                    DataRow Line = Plan.EntriesView.NewRow();
                    Plan.EntriesView.Rows.Add(Line);
                    Line["OA_ItemGroupID"] = Group;
                    Line["OA_ItemGroupIDCommitment"] = Group;
                    Line["Quantity"] = 1;
                    Line["Price"] = 100;
                }
                return Plan.Update();
            };
            Assert.True(Save(0, new[] { 2 }), Errors());
            Assert.False(Save(2, new[] { 2, 3 }));
            Assert.StartsWith("51294", Errors());
            Assert.Contains("[39100000] Furniture", db.ErrorComment(0));
        }
    }
}
