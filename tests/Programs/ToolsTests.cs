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

        // View > User tools on two user toolbars with a button each (ToolStrip1, ToolStrip2): ToolStrip1 chosen, Use run on
        // the screen, then the toolbars of the rows Chosen; returns the buttons the screen shows for the last one.
        static System.Data.DataTable UserToolsShowAfter(MainWindow Window, Action<Form> Use, params int[] Chosen)
        {
            List<ToolStrip> Strips = (List<ToolStrip>)Window.Field("CustomToolStrip");
            string Task = Window.ActiveDatabase.TaskMenu.Select("[FormName] = 'FormCostUnit'")[0]["GUID"].ToString();
            foreach (string Name in new[] { "ToolStrip1", "ToolStrip2" })
            {
                new VELVETRO.VELVETRO_Tools().SetToolStripByName(Window.Form, Name, "toolStripPanel1", Strips, (List<ToolStripButton>)Window.Field("CustomButtoms"),
                    (ToolStripPanel)Window.Field("toolStripPanel1"), (ToolStripPanel)Window.Field("toolStripPanel2"), (ToolStripPanel)Window.Field("toolStripPanel3"), (ToolStripPanel)Window.Field("toolStripPanel4"), null, -1, -1, false);
                Strips.Last().Items.Add(new ToolStripButton("Cost Unit") { Tag = Task });
            }
            System.Data.DataTable Shown = null;
            Func<Form, bool> Dialogs = Window.Answer;
            Window.Answer = Dialog =>
            {
                if (!(Dialog is BralaDex.FormUserTools)) return Dialogs(Dialog);
                Dialog.BeginInvoke((Action)delegate
                {
                    ((VELVETRO.DataTreeGridView)MainWindow.Field(Dialog, "dataTreeGridViewToolStrip")).CurrentRowIndex = 0;
                    Use(Dialog);
                    foreach (int Row in Chosen)
                        ((VELVETRO.DataTreeGridView)MainWindow.Field(Dialog, "dataTreeGridViewToolStrip")).CurrentRowIndex = Row;
                    Shown = ((System.Data.DataTable)MainWindow.Field(Dialog, "ButtonsDT")).Copy();
                    ((Button)MainWindow.Field(Dialog, "buttonSort")).PerformClick();
                });
                return true;
            };
            Window.Call("userToolsToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.True(Shown != null, String.Join("\n", Window.Messages));
            return Shown;
        }

        // The button of ToolStrip1 deleted: it stays deleted when ToolStrip1 is chosen again (it came back).
        [Fact]
        public void AButtonDeletedInUserToolsStaysDeletedWhenItsToolbarIsChosenAgain()
        {
            using (MainWindow Window = new MainWindow())
            {
                Window.Answer = Dialog => Dialog.Text == "Delete selected row(s)." && (Dialog.DialogResult = DialogResult.Yes) == DialogResult.Yes;
                Assert.Empty(UserToolsShowAfter(Window, Tools => ((VELVETRO.DataTreeGridView)MainWindow.Field(Tools, "dataTreeGridViewToolButton")).DeleteMarkedRecords(), 1, 0).Rows);
            }
        }

        // The same layout loaded from the database (Load from database, saved as the user's MenuAndTools style): ToolStrip2
        // shows its one button (every button was listed again on each load).
        [Fact]
        public void ALayoutLoadedInUserToolsListsEachButtonOnce()
        {
            using (MainWindow Window = new MainWindow())
            {
                Window.Answer = Dialog =>
                {
                    if (!(Dialog is VELVETRO.FormLoadSaveStyle)) return false;
                    Dialog.BeginInvoke((Action)(() => ((Button)MainWindow.Field(Dialog, "buttonLoad")).PerformClick()));
                    return true;
                };
                System.Data.DataTable Shown = UserToolsShowAfter(Window, Tools =>
                {
                    var Save = new System.Data.SqlServerCe.SqlCeCommand("INSERT INTO [OA_Styles] ([TableName],[StyleType],[Style]) VALUES (@Name,4,@Style)", Window.ActiveDatabase.DBCeConnection);
                    Save.Parameters.AddWithValue("@Name", "MenuAndTools/" + Window.ActiveDatabase.OA_UsersID);
                    Save.Parameters.AddWithValue("@Style", new VELVETRO.VELVETRO_Tools().GetFormDockObjects(Window.Form, false));
                    Save.ExecuteNonQuery();
                    Tools.GetType().GetMethod("loadFromDatabaseToolStripMenuItem_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Tools, new object[] { null, EventArgs.Empty });
                }, 1);
                Assert.Single(Shown.Rows);
            }
        }
    }
}
