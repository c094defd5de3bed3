using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // The grid tools of a screen opened in the main window through its own task menu call.
    [Collection("HASP_Tools")]
    public class ToolsTests
    {
        // Cost Unit's list holds one row; the group tool's dialog comes up on it.
        [Fact]
        public void TheGroupToolOpensOnAOneRowList()
        {
            using (MainWindow Window = new MainWindow())
            {
                VELVETRO.DataTreeGridView Grid = Window.Open("FormCostUnit").Controls.OfType<VELVETRO.DataTreeGridView>().First();
                Assert.Equal(1, Grid.SourceDataTable.Rows.Count);
                Grid.ShowFormGroup();
                Assert.Contains(Window.Messages, Message => Message.StartsWith("FormGroupTool"));
            }
        }

        // Cash Income Orders grouped by payer with the sum of Amount: the group tool's "Show result" reads the view, which
        // a local database holds as an OA_Views declaration, through the SELECT it builds.
        [Fact]
        public void TheGroupToolShowsEachPayersTotalOfCashIncomeOrders()
        {
            using (MainWindow Window = new MainWindow())
            {
                foreach (var (Payer, Amount) in new[] { ("Ann", 40.0), ("Bob", 25.0), ("Ann", 15.5) })
                {
                    OA_BusinessObject.CashIncomeOrder Order = new OA_BusinessObject.CashIncomeOrder();
                    Assert.True(Order.AddNew(Window.ActiveDatabase));
                    Order.Payer = Payer;
                    Order.Amount = Amount;
                    Assert.True(Order.Update());
                }
                VELVETRO.DataTreeGridView Grid = Window.Open("FormCashIncomeOrders").Controls.OfType<VELVETRO.DataTreeGridView>().First();
                Form Result = null;
                Window.Answer = Dialog =>
                {
                    if (!(Dialog is VELVETRO.FormGroupTool)) return false;
                    System.Data.DataTable Rows = ((VELVETRO.FormGroupTool)Dialog)._DataTable;
                    Rows.Select("[Field] = 'Payer'")[0]["GroupTypeIndex"] = 1;
                    Rows.Select("[Field] = 'Amount'")[0]["FunctionIndex"] = 1;
                    // clicked from the dialog's own loop, where the messages it brings up are closed
                    Dialog.BeginInvoke((Action)delegate
                    {
                        ((Button)MainWindow.Field(Dialog, "buttonFilter")).PerformClick();
                        Result = Application.OpenForms.OfType<VELVETRO.FormGroupBrows>().LastOrDefault();
                        Dialog.Close();
                    });
                    return true;
                };
                Grid.ShowFormGroup();
                Assert.True(Result != null, String.Join("\n", Window.Messages));
                System.Data.DataTable Totals = (System.Data.DataTable)MainWindow.Field(Result, "DataTable");
                Result.Close();
                Assert.Equal(55.5, System.Convert.ToDouble(Totals.Select("[Payer] = 'Ann'")[0]["Amount"]));
                Assert.Equal(25.0, System.Convert.ToDouble(Totals.Select("[Payer] = 'Bob'")[0]["Amount"]));
            }
        }

        // A user toolbar made as View > User tools makes it (FormUserTools.SetToolStrip) opens a second row of the
        // main window's top panel, below its four strips, and the panel takes that row's height.
        [Fact]
        public void AUserToolbarStandsOnItsOwnRowOfTheTopPanel()
        {
            using (MainWindow Window = new MainWindow())
            {
                ToolStripPanel Top = (ToolStripPanel)Window.Field("toolStripPanel1");
                List<ToolStrip> Strips = (List<ToolStrip>)Window.Field("CustomToolStrip");
                new VELVETRO.VELVETRO_Tools().SetToolStripByName(Window.Form, "ToolStrip1", "toolStripPanel1", Strips, (List<ToolStripButton>)Window.Field("CustomButtoms"),
                    Top, (ToolStripPanel)Window.Field("toolStripPanel2"), (ToolStripPanel)Window.Field("toolStripPanel3"), (ToolStripPanel)Window.Field("toolStripPanel4"), null, -1, -1, false);
                Strips.Last().Items.Add(new ToolStripButton("Banks"));
                Window.Form.PerformLayout();
                Application.DoEvents();
                Assert.Equal(Top.Rows[1].Bounds.Top, Strips.Last().Top);
                Assert.True(Top.Height >= Strips.Last().Bottom, "the panel is " + Top.Height + " high");
            }
        }
    }
}
