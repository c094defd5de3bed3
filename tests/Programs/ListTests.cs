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
    }
}
