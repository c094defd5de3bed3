/*
 * Drives the organisation and person editors through a MainWindow started behind the licence
 * check, and a card payment void on the cash desk as JaldaDorTests opens it. The screens come from
 * the library the main window loads, so Get and Invoke reach their fields, properties and methods
 * by name through reflection, and Scalar queries the window's active database. The dialog tests
 * set Window.Answer before calling the list's CallFormUpdate; the answer inspects each shown
 * dialog, queues its clicks with BeginInvoke, and returns true once it has queued an answer. The
 * card test points the terminal's registry value at a local Server for the test and removes it in
 * finally.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // The organisation editor on the main window started behind the licence check (its screens come from the library
    // the main window loads, so they are reached by name), and the cash desk's card void as JaldaDorTests opens the cash desk.
    [Collection("HASP_Tools")]
    public class OrganizationAndCardTests
    {
        /// <summary>
        /// Tries a field of that name first, then a property; if neither exists GetProperty returns
        /// null and the GetValue call throws. Private members declared only on a base type are not
        /// found through GetType().
        /// </summary>
        static object Get(object o, string Name)
        {
            const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            FieldInfo Field = o.GetType().GetField(Name, All);
            return Field != null ? Field.GetValue(o) : o.GetType().GetProperty(Name, All).GetValue(o);
        }

        /// <summary>
        /// GetMethod by name alone throws AmbiguousMatchException when the type has overloads of
        /// that name, so Arguments must fit the single method.
        /// </summary>
        internal static object Invoke(object o, string Name, params object[] Arguments) => o.GetType().GetMethod(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, Arguments);

        /// <summary>
        /// Uses the window's own connection, so the query sees what the screens have just saved.
        /// </summary>
        static object Scalar(MainWindow Window, string SQL) => new System.Data.SqlServerCe.SqlCeCommand(SQL, Window.ActiveDatabase.DBCeConnection).ExecuteScalar();

        // Opens a task menu screen as the main window does.
        static Form Open(MainWindow Window, string FormName)
        {
            // The form is then found among the open forms by its type name; Single throws unless
            // exactly one is open.
            Window.Call("ActivateMDIChildForm", "JaldaDor", FormName, "", "", "", "");
            return Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == FormName);
        }

        // Debitor/Creditors > Add > Organization: OK with a blank code is refused with the organisation's own error,
        // OK with a code and a name saves it and the list shows it. The dialogs are answered after the timer's tick.
        [Fact]
        public void OrganizationAddedFromTheDebitorCreditorsListIsSavedAndListed()
        {
            // Disposing the window at the end of the block takes it down with the test.
            using (MainWindow Window = new MainWindow())
            {
                Form List = Open(Window, "FormDebitorCreditors");
                string Refusal = null;
                // Starts at -1 so that the later assertion of 0 also proves the count was taken
                // between the two OK clicks.
                int SavedWithBlankCode = -1;
                Window.Answer = Dialog =>
                {
                    switch (Dialog.GetType().Name)
                    {
                        case "FormChooseOrganizationOrPerson":
                            // BeginInvoke queues the click so it runs after the dialog has
                            // finished showing, inside its modal loop.
                            Dialog.BeginInvoke((Action)(() => ((Button)Get(Dialog, "buttonOK")).PerformClick()));
                            return true;
                        case "FormOrganizationsUpdate":
                            Dialog.BeginInvoke((Action)delegate
                            {
                                ((TextBox)Get(Dialog, "textBoxName")).Text = "First organisation";
                                ((TextBox)Get(Dialog, "textBoxCode")).Text = " ";
                                ((Button)Get(Dialog, "buttonOK")).PerformClick();
                                // Counted between the two OKs: 0 rows means OK with a one-space
                                // code saved nothing.
                                SavedWithBlankCode = Convert.ToInt32(Scalar(Window, "SELECT COUNT(*) FROM [OA_DebitorCreditor]"));
                                ((TextBox)Get(Dialog, "textBoxCode")).Text = "ORG1";
                                ((Button)Get(Dialog, "buttonOK")).PerformClick();
                            });
                            return true;
                        case "FormErrorMessage":
                            // The error screen is not answered (it falls through to false); only
                            // the number of its first error row is kept, expected to be 51137.
                            Refusal = ((DataTable)Get(Dialog, "ErrorDataTable")).Rows[0]["ErrorNumber"].ToString();
                            break;
                    }
                    return false;
                };
                // Returns only after the modal dialogs it opened have closed, so the assertions
                // below see their results.
                Invoke(List, "CallFormUpdate", 0, false);

                Assert.Equal("51137", Refusal);
                Assert.Equal(0, SavedWithBlankCode);
                Assert.Equal("First organisation", Scalar(Window, "SELECT [Name] FROM [OA_DebitorCreditor] WHERE [Code] = 'ORG1'"));
                Assert.Contains(((DataTable)Get(Get(List, "dataTreeGridView1"), "SourceDataTable")).Rows.Cast<DataRow>(), r => r["Name"].ToString() == "First organisation");
            }
        }

        // Debitor/Creditors > Add > Person, then the person edited: the VAT type list is Undefined..Untaxed as the
        // organisation's; Undefined enables income tax, which is stored with it, a person stored as Standard opens showing
        // Standard, and Untaxed picked there is stored as Untaxed.
        [Fact]
        public void PersonsVATTypeIsSavedAndShownAsPicked()
        {
            using (MainWindow Window = new MainWindow())
            {
                Form List = Open(Window, "FormDebitorCreditors");
                string[] Types = null;
                string Shown = null;
                bool Taxable = false;
                Window.Answer = Dialog =>
                {
                    // The chooser gets its second option checked before the shared OK below, which
                    // takes the Person path.
                    if (Dialog.GetType().Name == "FormChooseOrganizationOrPerson")
                        ((RadioButton)Get(Dialog, "radioButton2")).Checked = true;
                    else if (Dialog.GetType().Name != "FormPersonUpdate")
                        return false;
                    Dialog.BeginInvoke((Action)delegate
                    {
                        // Types is still null only on the first FormPersonUpdate (the new person);
                        // the second one is the edit opened at the later CallFormUpdate.
                        if (Dialog.GetType().Name == "FormPersonUpdate" && Types == null)
                        {
                            Types = ((ComboBox)Get(Dialog, "comboBoxVATType")).Items.Cast<string>().ToArray();
                            ((TextBox)Get(Dialog, "textBoxCode")).Text = "P1";
                            ((ComboBox)Get(Dialog, "comboBoxVATType")).SelectedIndex = 0;
                            // Read after picking index 0, so it records whether Undefined enables
                            // income tax.
                            Taxable = ((CheckBox)Get(Dialog, "checkBoxIncomeTax")).Enabled;
                            ((CheckBox)Get(Dialog, "checkBoxIncomeTax")).Checked = true;
                        }
                        else if (Dialog.GetType().Name == "FormPersonUpdate")
                        {
                            // The edit's combo text is captured before index 3 is picked.
                            Shown = ((ComboBox)Get(Dialog, "comboBoxVATType")).Text;
                            ((ComboBox)Get(Dialog, "comboBoxVATType")).SelectedIndex = 3;
                        }
                        ((Button)Get(Dialog, "buttonOK")).PerformClick();
                    });
                    return true;
                };
                Invoke(List, "CallFormUpdate", 0, false);
                Assert.Equal(new[] { "Undefined", "Standard", "ZeroRate", "Untaxed" }, Types);
                Assert.True(Taxable);
                // Index 0 (Undefined) is stored as -1 and the checked income tax as 1; the stored
                // value is the combo index minus one.
                Assert.Equal("-1 1", Scalar(Window, "SELECT [VATType] || ' ' || [IncomeTax] FROM [OA_DebitorCreditor] WHERE [Code] = 'P1'"));

                // Stored value 0 is index 1, Standard, which the edit must show.
                Scalar(Window, "UPDATE [OA_DebitorCreditor] SET [VATType] = 0 WHERE [Code] = 'P1'");
                Invoke(List, "CallFormUpdate", 1, false);
                Assert.Equal("Standard", Shown);
                // Index 3 (Untaxed) minus one gives the stored 2.
                Assert.Equal(2, Convert.ToInt32(Scalar(Window, "SELECT [VATType] FROM [OA_DebitorCreditor] WHERE [Code] = 'P1'")));
            }
        }

        /// <summary>
        /// The one-row table the terminal calls take: the bank code and an operation ID.
        /// </summary>
        static DataSet Request(string OperationID)
        {
            DataSet Set = new DataSet();
            DataTable Table = Set.Tables.Add();
            Table.Columns.Add("BankName"); Table.Columns.Add("OperationID");
            Table.Rows.Add("BAGAGE22", OperationID);
            return Set;
        }

        // A sale paid by card on the Bank of Georgia terminal (the stand-in), then voided by the payment screen, on the
        // cash desk as JaldaDorTests opens it: the terminal approves the void and refuses a second one; the day closed
        // on the screen's terminal session reports no payment.
        [Fact]
        public void CardPaymentVoidedByTheCashDeskIsRefusedASecondTimeAndLeftOutOfTheDaysReport()
        {
            // A JaldaDorTests built directly brings its own temporary database and licence state
            // and is disposed at the end of the block.
            using (Server Terminal = new Server("POSTerminal", ""))
            using (JaldaDorTests Desk = new JaldaDorTests())
            {
                // The value named by the bank code holds the terminal URL the client uses: the
                // local server's Url followed by v103/.
                Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\JaldaDor", "BAGAGE22", Terminal.Url + "v103/");
                try
                {
                    Desk.RetailSale();
                    Desk.Scalar("INSERT INTO [OA_Banks] ([OA_BanksID],[Name],[Code]) VALUES (1,'Bank of Georgia','BAGAGE22')");
                    // The terminal is tied to account 1210, the card account RetailSale sets for
                    // user 1.
                    Desk.Scalar("INSERT INTO [OA_POSTerminals] ([OA_BanksID],[OA_AccountsID]) SELECT 1,[OA_AccountsID] FROM [OA_Accounts] WHERE [Account]='1210'");
                    // The _1 suffix matches RetailSale's per-user settings for user 1.
                    new OA_BusinessObject.Tools().SetSetting("RetailSaleEasy", "EnableBOGPosterminal_1", "True", Desk.db, false);
                    Form Sale = Desk.OpenFromTaskMenu("FormCashDeskOperationWithImages");
                    Sale.Show();
                    Application.DoEvents();
                    JaldaDorTests.Field<TextBox>(Sale, "textBoxBarCode").Text = "S1";
                    Invoke(Sale, "AddItemByBarCode");

                    object Paid = null;
                    string Operation = null;
                    SolteLix.POSTerminal PaymentTerminal = null;
                    // Registered before the forward click, so the timer finds the payment screen
                    // inside its modal loop.
                    JaldaDorTests.WhenShown<JaldaDor.FormCashDeskOperationPayment>(Payment =>
                    {
                        JaldaDorTests.Field<RadioButton>(Payment, "radioButtonByCard").Checked = true;
                        Paid = Invoke(Payment, "RunPosTerminal");
                        // The first terminal row's operation ID is kept to try a second void after
                        // the screen closes.
                        Operation = JaldaDorTests.Field<DataTable>(Payment, "TableTerminals").Rows[0]["PosTerminalOperationID"].ToString();
                        Invoke(Payment, "CancelPosTerminalTransaction");
                        // Kept so the day is closed on the same terminal session the screen used.
                        PaymentTerminal = JaldaDorTests.Field<SolteLix.POSTerminal>(Payment, "MyPosTerminal");
                        JaldaDorTests.Field<Button>(Payment, "buttonCancel").PerformClick();
                    });
                    JaldaDorTests.Field<Button>(Sale, "buttonForward").PerformClick();

                    Assert.Equal(true, Paid);
                    // A new POSTerminal repeats the void with the same operation ID, and the
                    // terminal reports Status false.
                    Assert.False((bool)new SolteLix.POSTerminal().CancelTransaction(null, null, Request(Operation)).Tables["ResultTable"].Rows[0]["Status"]);
                    // Zero payments and a total of 0.00 show that the voided payment is left out
                    // of the day's report.
                    Assert.Equal(@"CLOSE DAY\pPAYMENTS 0\pTOTAL 0.00", PaymentTerminal.CloseDayAndConnection(null, null, Request("")).Tables["ResultTable"].Rows[0]["Print"]);
                    Sale.Dispose();
                }
                finally
                {
                    // With false, DeleteValue does not throw when the value is already gone.
                    Microsoft.Win32.Registry.CurrentUser.OpenSubKey("JaldaDor", true).DeleteValue("BAGAGE22", false);
                }
            }
        }
    }
}
