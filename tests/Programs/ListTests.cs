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
            using (MainWindow Window = new MainWindow())
            {
                foreach (string Insert in new[] { "INSERT INTO [OA_City] ([OA_CityID],[Name]) VALUES (1,N'Kutaisi')", "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[OA_CityID]) VALUES (N'C1',N'Client',0,1)" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open("FormDebitorCreditors"), "dataTreeGridView1");
                Grid.treeGridView1.CurrentCell = Grid.treeGridView1[1, 0];
                Grid.GetType().GetMethod("treeGridView1_CellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Grid, new object[] { Grid.treeGridView1, new DataGridViewCellEventArgs(1, 0) });
                Assert.Contains(Window.Messages, Message => Message.StartsWith("FormOrganizationsUpdate") && Message.Contains("Kutaisi"));
            }
        }

        [Fact]
        public void TheAcceptOperationScreenSavesANewDocumentWithItsDate()
        {
            using (MainWindow Window = new MainWindow())
            {
                ((ToolStripMenuItem)MainWindow.Field(Window.Open("FormAcceptOperations"), "addRecordToolStripMenuItem")).PerformClick();
                Form Screen = Application.OpenForms.Cast<Form>().Single(Form => Form.Name == "FormAcceptOperationUpdate");
                ((DateTimePicker)MainWindow.Field(Screen, "dateTimePickerTransactionDate")).Value = new DateTime(2024, 5, 1);
                ((Button)MainWindow.Field(Screen, "buttonOK")).PerformClick();
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [DocumentDate] FROM [OA_Transactions]", Window.ActiveDatabase.DBCeConnection))
                    Assert.Equal(new DateTime(2024, 5, 1), Command.ExecuteScalar());
            }
        }

        // Currency Rates (its chart held by the chart stand-in; in the task menu under a multi-currency licence) saves a rate
        // entered in its update dialog and lists it under its currency's code.
        [Fact]
        public void CurrencyRatesSavesAndListsARate()
        {
            typeof(GalmeBex.HASP_Tools).GetProperty("LicenseType").SetValue(null, GalmeBex.LicenseTypeENUM.LicenseTypeENUM_MultyCurrency);
            using (MainWindow Window = new MainWindow())
            {
                new SqlCeCommand("INSERT INTO [OA_Currencies] ([Currency],[Name]) VALUES (N'USD',N'US Dollar')", Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                Window.Answer = Dialog =>
                {
                    if (Dialog.Name != "FormCurrencyRatesUpdate") return false;
                    ComboBox Currency = (ComboBox)MainWindow.Field(Dialog, "comboBoxOA_CurrenciesID");
                    Currency.SelectedIndex = Currency.FindStringExact("USD");
                    ((TextBox)MainWindow.Field(Dialog, "textBoxRate")).Text = "2.7";
                    ((Button)MainWindow.Field(Dialog, "buttonOK")).PerformClick();
                    return true;
                };
                Form Screen = Window.Open("FormCurrencyRates");
                ((ToolStripMenuItem)MainWindow.Field(Screen, "addRecordToolStripMenuItem")).PerformClick();
                System.Data.DataRow Rate = ((VELVETRO.DataTreeGridView)MainWindow.Field(Screen, "dataTreeGridView1")).SourceDataTable.Select("[Currency] = 'USD'").Single();
                Assert.Equal(2.7, Convert.ToDouble(Rate["Rate"]));
            }
        }

        // The supplier, its parent account, the paid VAT account and the cost centre chosen in their drop-down lists on
        // the accept operation screen; the purchase of two items posts its stock, VAT and supplier entries.
        [Fact]
        public void TheAcceptOperationScreenPostsAPurchaseFromTheSupplierChosenInItsList()
        {
            using (MainWindow Window = new MainWindow())
            {
                foreach (string Insert in new[] { "INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'1610',N'Goods',0,0,1,0),(N'3110',N'Suppliers',0,0,1,0),(N'3340',N'VAT paid',0,0,1,0)",
                    "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')", "INSERT INTO [OA_CostCentre] ([Name]) VALUES (N'Shop')",
                    "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'S1',N'Supplier',0,0)",
                    "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[OA_AccountsID]) VALUES (N'I1',N'Chair',0,0,1,1),(N'I2',N'Table',0,0,1,1)" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                ((ToolStripMenuItem)MainWindow.Field(Window.Open("FormAcceptOperations"), "addRecordToolStripMenuItem")).PerformClick();
                Form Screen = Application.OpenForms.Cast<Form>().Single(Form => Form.Name == "FormAcceptOperationUpdate");
                foreach (string[] Choice in new[] { new[] { "oucComboButtonSellerCode", "S1" }, new[] { "oucComboButtonParentAccountForSeller", "3110" }, new[] { "oucComboButtonPayedVATAccount", "3340" }, new[] { "oucComboButtonCostCentre", "Shop" } })
                    ChooseFromList((VELVETRO.OUCComboButton)MainWindow.Field(Screen, Choice[0]), Choice[1]);
                System.Data.DataTable Items = ((OA_BusinessObject.AcceptOperation)MainWindow.Field(Screen, "MyAcceptOperation")).ItemsView;
                foreach (int Item in new[] { 1, 2 })
                {
                    System.Data.DataRow Row = Items.NewRow();
                    Items.Rows.Add(Row);
                    Row["OA_ItemsID"] = Item;
                    Row["Quantity"] = 2;
                    Row["Price"] = 59;
                }
                ((Button)MainWindow.Field(Screen, "buttonCreateTransaction")).PerformClick();
                Form Entries = Application.OpenForms.Cast<Form>().SingleOrDefault(Form => Form.Name == "FormTransactionsUpdate");
                Assert.True(Entries != null, string.Join("\n", Window.Messages));
                Click(Entries);
                ((Button)MainWindow.Field(Screen, "buttonOK")).PerformClick();
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [OA_Accounts].[Account] FROM [OA_Entries] JOIN [OA_Accounts] ON [OA_Accounts].[OA_AccountsID]=[OA_Entries].[OA_AccountsID] ORDER BY [OA_Accounts].[Account]", Window.ActiveDatabase.DBCeConnection))
                using (SqlCeDataReader Reader = Command.ExecuteReader())
                {
                    string Accounts = "";
                    while (Reader.Read())
                        Accounts += Reader.GetString(0) + ";";
                    Assert.True(Accounts == "1610 1;1610 2;3110 1;3340;", Accounts + string.Join("\n", Window.Messages));
                }
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [OA_CostCentre].[Name] FROM [OA_Transactions] JOIN [OA_CostCentre] ON [OA_CostCentre].[OA_CostCentreID]=[OA_Transactions].[OA_CostCentreID]", Window.ActiveDatabase.DBCeConnection))
                    Assert.Equal("Shop", Command.ExecuteScalar());
            }
        }

        // A saved purchase opened again from the list shows its currency, so Create transaction on its changed quantity is
        // taken and the purchase's entries are rebuilt: 3 chairs at 59 instead of 2.
        [Fact]
        public void TheAcceptOperationScreenRebuildsTheEntriesOfAnEditedPurchase()
        {
            using (MainWindow Window = new MainWindow())
            {
                foreach (string Insert in new[] { "INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'1610',N'Goods',0,0,1,0),(N'3110',N'Suppliers',0,0,1,0),(N'3340',N'VAT paid',0,0,1,0)",
                    "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')", "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'S1',N'Supplier',0,0)",
                    "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[OA_AccountsID]) VALUES (N'I1',N'Chair',0,0,1,1)" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open("FormAcceptOperations"), "dataTreeGridView1");
                foreach (int Quantity in new[] { 2, 3 })
                {
                    if (Quantity == 2)
                        Grid.InsertNewRecord();
                    else
                    {
                        Grid.SetCursor(1, 0);
                        Grid.StartEditing();
                    }
                    Form Screen = Application.OpenForms.Cast<Form>().Single(Form => Form.Name == "FormAcceptOperationUpdate");
                    System.Data.DataTable Items = ((OA_BusinessObject.AcceptOperation)MainWindow.Field(Screen, "MyAcceptOperation")).ItemsView;
                    if (Quantity == 2)
                    {
                        foreach (string[] Choice in new[] { new[] { "oucComboButtonSellerCode", "S1" }, new[] { "oucComboButtonParentAccountForSeller", "3110" }, new[] { "oucComboButtonPayedVATAccount", "3340" } })
                            ChooseFromList((VELVETRO.OUCComboButton)MainWindow.Field(Screen, Choice[0]), Choice[1]);
                        Items.Rows.Add(Items.NewRow());
                        Items.Rows[0]["OA_ItemsID"] = 1;
                        Items.Rows[0]["Price"] = 59;
                    }
                    Items.Rows[0]["Quantity"] = Quantity;
                    if (Quantity == 3)
                    {
                        // the entries of the saved purchase are erased on the screen's question answered Yes
                        Window.Answer = Dialog => Dialog.Text == "Attention!" && (Dialog.DialogResult = DialogResult.Yes) == DialogResult.Yes;
                        ((Button)MainWindow.Field(Screen, "buttonDeleteTransaction")).PerformClick();
                    }
                    ((Button)MainWindow.Field(Screen, "buttonCreateTransaction")).PerformClick();
                    Form Entries = Application.OpenForms.Cast<Form>().SingleOrDefault(Form => Form.Name == "FormTransactionsUpdate");
                    Assert.True(Entries != null, Quantity + " " + string.Join("\n", Window.Messages));
                    Click(Entries);
                    ((Button)MainWindow.Field(Screen, "buttonOK")).PerformClick();
                    Application.DoEvents();
                }
                using (SqlCeCommand Command = new SqlCeCommand("SELECT SUM([OA_Entries].[Quantity]) FROM [OA_Entries] JOIN [OA_Accounts] ON [OA_Accounts].[OA_AccountsID]=[OA_Entries].[OA_AccountsID] WHERE [OA_Accounts].[Account]=N'1610 1'", Window.ActiveDatabase.DBCeConnection))
                    Assert.True(3.0 == Convert.ToDouble(Command.ExecuteScalar()), Command.ExecuteScalar() + string.Join("\n", Window.Messages));
            }
        }

        // A saved fixed asset with the date it began functioning, opened again from the Fixed Assets list: its editor shows
        // the balance cost and the date, and OK saves the balance cost changed in it with the date kept.
        [Fact]
        public void TheFixedAssetEditorOpensASavedAssetAndSavesIt()
        {
            using (MainWindow Window = new MainWindow())
            {
                foreach (string Insert in new[] { "INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'2110',N'Fixed assets',0,0,1,0)", "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                OA_BusinessObject.FixedAssets Asset = new OA_BusinessObject.FixedAssets();
                Asset.AddNew(Window.ActiveDatabase);
                Asset.Code = "F1";
                Asset.Name = "Lathe";
                Asset.Unit = "pcs";
                Asset.CostCentre = "Head office";
                Asset.BalanceCostParentAccount = "2110";
                Asset.BalanceCost = 1000;
                Asset.DateFunctioningBegan = new DateTime(2024, 5, 1);
                Assert.True(Asset.Update(), string.Join("\n", Window.Messages));
                string Shown = null;
                Window.Answer = Dialog =>
                {
                    if (Dialog.Name != "FormFixedAssetsUpdate") return false;
                    Shown = ((VELVETRO.OUCNumericTextBox)MainWindow.Field(Dialog, "oucNumericTextBoxBalanceCost")).numericTextBox1.Text + " " +
                        ((DateTimePicker)MainWindow.Field(Dialog, "dateTimePickerDateFunctioninigBegan")).Value.ToString("yyyy-MM-dd");
                    ((VELVETRO.OUCNumericTextBox)MainWindow.Field(Dialog, "oucNumericTextBoxBalanceCost")).numericTextBox1.Text = "1200";
                    Click(Dialog);
                    Shown += " " + Dialog.DialogResult;
                    if (Dialog.DialogResult != DialogResult.OK) Dialog.Close(); // a refused save leaves the editor open
                    return true;
                };
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open("FormFixedAssets"), "dataTreeGridView1");
                Grid.SetCursor(1, 0);
                Grid.StartEditing();
                Assert.True(Shown == "1000 2024-05-01 OK", Shown + " " + string.Join("\n", Window.Messages));
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [BalanceCost],[DateFunctioningBegan] FROM [OA_Items] WHERE [Code]=N'F1'", Window.ActiveDatabase.DBCeConnection))
                using (SqlCeDataReader Reader = Command.ExecuteReader())
                {
                    Assert.True(Reader.Read());
                    Assert.Equal(1200.0, Convert.ToDouble(Reader[0]));
                    Assert.Equal(new DateTime(2024, 5, 1), Reader[1]);
                }
            }
        }

        // Bank transfers to one partner: the first makes the partner's sub-account "3110 1", and the parent account 3110
        // stays offered as the receiver's parent, so a second transfer under it and an edit of the first post.
        [Fact]
        public void BankTransfersToOnePartnerPostUnderOneParentAccount()
        {
            using (MainWindow Window = new MainWindow())
            {
                foreach (string Insert in new[] { "INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'1210',N'Bank',0,0,1,0),(N'3110',N'Suppliers',0,0,1,0)",
                    "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'P1',N'Partner',0,0)" })
                    new SqlCeCommand(Insert, Window.ActiveDatabase.DBCeConnection).ExecuteNonQuery();
                Window.Answer = Dialog => Dialog.Name == "FormTransactionsUpdate" && Click(Dialog);
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Window.Open("FormBankTransfers"), "dataTreeGridView1");
                foreach (string Amount in new[] { "100", "200", "150" })
                {
                    if (Amount == "150")
                    {
                        Grid.SetCursor(1, Grid.SourceDataTable.Rows.IndexOf(Grid.SourceDataTable.Select("[Amount] = 100")[0]));
                        Grid.StartEditing();
                    }
                    else
                        Grid.InsertNewRecord();
                    Form Screen = Application.OpenForms.Cast<Form>().Single(Form => Form.Name == "FormBankTransfersUpdate");
                    ((ComboBox)MainWindow.Field(Screen, "comboBoxBankAccountsID")).SelectedValue = 1;
                    ((ComboBox)MainWindow.Field(Screen, "comboBoxReceiverID")).SelectedValue = 1;
                    ((ComboBox)MainWindow.Field(Screen, "comboBoxReceiverParentAccountsID")).SelectedValue = 2;
                    ((TextBox)MainWindow.Field(Screen, "textBoxAmount")).Text = Amount;
                    ((Button)MainWindow.Field(Screen, "buttonEntries")).PerformClick();
                    ((Button)MainWindow.Field(Screen, "buttonOK")).PerformClick();
                    Application.DoEvents();
                }
                using (SqlCeCommand Command = new SqlCeCommand("SELECT SUM(ABS([OA_Entries].[Equivalent])) FROM [OA_Entries] JOIN [OA_Accounts] ON [OA_Accounts].[OA_AccountsID]=[OA_Entries].[OA_AccountsID] WHERE [OA_Accounts].[Account]=N'3110 1'", Window.ActiveDatabase.DBCeConnection))
                    Assert.True(350.0 == Convert.ToDouble(Command.ExecuteScalar()), Command.ExecuteScalar() + string.Join("\n", Window.Messages));
            }
        }

        static bool Click(Form Dialog)
        {
            ((Button)MainWindow.Field(Dialog, "buttonOK")).PerformClick();
            return true;
        }

        // A drop-down list as the user uses it: the typed text makes the screen fill the list, and its first row is chosen.
        static void ChooseFromList(VELVETRO.OUCComboButton Combo, string Typed)
        {
            Combo.RaiseTextChanged = true;
            Combo.textBox1.Text = Typed;
            typeof(VELVETRO.OUCComboButton).GetMethod("ChoooseFromList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Combo, new object[] { Combo, new VELVETRO.ComboButtonListChooseEventArgs(Combo.Combolist.Rows[0][1].ToString(), Combo.Combolist.Rows[0][2].ToString(), false, false, false, false) });
        }
    }
}
