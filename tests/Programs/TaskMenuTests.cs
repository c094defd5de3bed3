using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // The main window's task menu, through its own handlers (MainWindow), behind the licence check.
    [Collection("HASP_Tools")]
    public class TaskMenuTests
    {
        // Each Administration item opens its own screen from the Tasks menu (ChildClick), and a toolbar button
        // (tsb_Click) by its task's GUID: the row found in the task menu is the row the screen is read from.
        [Fact]
        public void AnAdministrationItemOpensItsOwnScreen()
        {
            using (MainWindow Window = new MainWindow())
            {
                DataTable Tasks = Window.ActiveDatabase.TaskMenu;
                foreach (DataRow Row in Tasks.Select("ParentID = 119"))
                {
                    Window.Call("ChildClick", new ToolStripMenuItem() { Tag = "0," + Row["OA_TaskMenuID"] + "," }, EventArgs.Empty);
                    Assert.Equal(Row["FormName"], Window.Form.ActiveMdiChild.GetType().Name);
                }
                DataRow Log = Tasks.Select("FormName = 'FormLog'")[0];
                foreach (Form Screen in Window.Form.MdiChildren) Screen.Close();
                Window.Call("tsb_Click", new ToolStripButton() { Tag = Log["GUID"] }, EventArgs.Empty);
                Assert.Equal("FormLog", Window.Form.ActiveMdiChild.GetType().Name);
            }
        }

        // The grid's Form options button on a list reads the task menu's view with the columns it names.
        [Fact]
        public void FormOptionsOpensOnAListWithNoError()
        {
            using (MainWindow Window = new MainWindow())
            {
                DataRow Banks = Window.ActiveDatabase.TaskMenu.Select("FormName = 'FormBanks'")[0];
                Window.Call("ChildClick", new ToolStripMenuItem() { Tag = "0," + Banks["OA_TaskMenuID"] + "," }, EventArgs.Empty);
                Window.Messages.Clear();
                VELVETRO.DataTreeGridView Grid = Window.Form.ActiveMdiChild.Controls.Find("dataTreeGridView1", true).OfType<VELVETRO.DataTreeGridView>().First();
                Grid.ShowFormOptions();
                for (int i = 0; i < 5; i++) { System.Threading.Thread.Sleep(100); Application.DoEvents(); }
                Form Options = Application.OpenForms.OfType<VELVETRO.FormOptions>().FirstOrDefault();
                Options?.Close();
                Assert.Empty(Window.Messages);
                Assert.NotNull(Options);
            }
        }

        // Tasks > Administration > Task Menu: after Collapse all (the list stays as it is), the Edit menu's Add child
        // and Update open FormTaskMenuUpdate on the current row, the cursor in the grid's first column (the template
        // has no grid style for the editor, so every column shows, OA_TaskMenuID first); OA_TaskMenu holds the child
        // under it, renamed.
        [Fact]
        public void TheTaskMenuEditorAddsAndRenamesAChild()
        {
            using (MainWindow Window = new MainWindow())
            {
                Form Editor = Window.Open("FormTaskMenu");
                VELVETRO.DataTreeGridView Grid = Editor.Controls.Find("dataTreeGridView1", true).OfType<VELVETRO.DataTreeGridView>().First();
                Grid.CollapsAll();
                string MenuText = "Added";
                Window.Answer = Dialog =>
                {
                    if (Dialog.GetType().Name != "FormTaskMenuUpdate") return false;
                    Dialog.Controls.Find("textBoxName", true)[0].Text = MenuText;
                    Dialog.BeginInvoke((Action)(() => ((Button)Dialog.Controls.Find("buttonOK", true)[0]).PerformClick()));
                    return true;
                };
                Grid.SetCurrentCell(0, Grid.FindInTreeGridView("OA_TaskMenuID", "119", -1, false));
                MainWindow.KeyLoggedIn(); // a database the screen left to the collector may have logged the key out
                ((ToolStripMenuItem)MainWindow.Field(Editor, "addChildToolStripMenuItem")).PerformClick();
                MenuText = "Renamed";
                ((ToolStripMenuItem)MainWindow.Field(Editor, "updateToolStripMenuItem")).PerformClick();
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [MenuText] FROM [OA_TaskMenu] WHERE [ParentID] = 119 AND [MenuText] IN ('Added', 'Renamed')", Window.ActiveDatabase.DBCeConnection))
                    Assert.True("Renamed" == (string)Command.ExecuteScalar(), string.Join("\n", Window.Messages));
            }
        }

        // The task menu editor's Update on Log (under Administration, 119): in FormTaskMenuUpdate the macro list drops
        // down on a database with no macros, and the parent's pick list (FormTaskMenu as chooser) opens on the current
        // parent's row, found by its ID.
        [Fact]
        public void TheTaskMenuUpdatesMacroListAndParentPickListOpenOnTheTemplate()
        {
            using (MainWindow Window = new MainWindow())
            {
                Form Editor = Window.Open("FormTaskMenu");
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Editor, "dataTreeGridView1");
                object Picked = null;
                Window.Answer = Dialog =>
                {
                    if (Dialog.GetType().Name == "FormTaskMenu")
                    {
                        VELVETRO.DataTreeGridView Choice = (VELVETRO.DataTreeGridView)MainWindow.Field(Dialog, "dataTreeGridView1");
                        Picked = Choice.SourceDataTable.Rows[Choice.CurrentRowIndex]["OA_TaskMenuID"];
                        Dialog.BeginInvoke((Action)Dialog.Close);
                        return true;
                    }
                    if (Dialog.GetType().Name != "FormTaskMenuUpdate") return false;
                    try { typeof(ComboBox).GetMethod("OnDropDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(MainWindow.Field(Dialog, "comboBoxMacro"), new object[] { EventArgs.Empty }); }
                    catch (TargetInvocationException Failure) { Window.Messages.Add(Failure.InnerException.ToString()); }
                    Button Pick = ((VELVETRO.OUCComboButton)MainWindow.Field(Dialog, "oucComboButton1")).button1;
                    Dialog.BeginInvoke((Action)(() => { Pick.PerformClick(); Dialog.Close(); }));
                    return true;
                };
                Grid.SetCurrentCell(0, Grid.FindInTreeGridView("OA_TaskMenuID", "121", -1, false));
                MainWindow.KeyLoggedIn();
                ((ToolStripMenuItem)MainWindow.Field(Editor, "updateToolStripMenuItem")).PerformClick();
                Assert.Empty(Window.Messages);
                Assert.Equal(119, Convert.ToInt32(Picked));
            }
        }

        // The task menu editor's Paste (Edit menu) puts the clipboard's rows under the current row: a row that fails (here
        // one with no ID) is shown at the end and the rows after it are still pasted.
        [Fact]
        public void ARowThatFailsToPasteLeavesTheNextRowsPasted()
        {
            using (MainWindow Window = new MainWindow())
            {
                Form Editor = Window.Open("FormTaskMenu");
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Editor, "dataTreeGridView1");
                DataTable Rows = new DataTable();
                Rows.Columns.Add("OA_TaskMenuID");
                Rows.Columns.Add("Menu text");
                Rows.Rows.Add("", "No ID");
                Rows.Rows.Add("121", "Pasted");
                DataSet Copied = new DataSet();
                Copied.Tables.Add(Rows);
                Clipboard.SetDataObject(new DataObject("System.Data.DataSet", Copied));
                Grid.SetCurrentCell(0, Grid.FindInTreeGridView("OA_TaskMenuID", "119", -1, false));
                MainWindow.KeyLoggedIn();
                ((ToolStripMenuItem)MainWindow.Field(Editor, "pasteToolStripMenuItem")).PerformClick();
                Assert.Single(Window.Messages);
                using (SqlCeCommand Command = new SqlCeCommand("SELECT COUNT(*) FROM [OA_TaskMenu] WHERE [ParentID] = 119 AND [MenuText] = 'Pasted'", Window.ActiveDatabase.DBCeConnection))
                    Assert.True(1 == (int)Command.ExecuteScalar(), string.Join("\n", Window.Messages));
            }
        }

        // Tasks > Administration > Parameters: the system options stand in the grid after its Collapse all, and a value
        // changed in the grid's source is written to OA_SystemOptions by OK (SaveSystemParameters).
        [Fact]
        public void TheSystemParametersShowTheirOptionsAndSaveAChangedValue()
        {
            using (MainWindow Window = new MainWindow())
            {
                Form Parameters = Window.Open("FormParameters");
                VELVETRO.DataTreeGridView Grid = (VELVETRO.DataTreeGridView)MainWindow.Field(Parameters, "dataTreeGridView1");
                Assert.Equal(Grid.SourceDataTable.Rows.Count, Grid.Controls.Find("treeGridView1", true).OfType<DataGridView>().Single().RowCount);
                DataRow Option = Grid.SourceDataTable.Select("[ParentID] > 0")[0];
                Option["ValueString"] = "8192";
                MainWindow.KeyLoggedIn();
                ((Button)MainWindow.Field(Parameters, "buttonOK")).PerformClick();
                using (SqlCeCommand Command = new SqlCeCommand("SELECT [ValueString] FROM [OA_SystemOptions] WHERE [OA_SystemOptionsID] = " + Option["OA_SystemOptionsID"], Window.ActiveDatabase.DBCeConnection))
                    Assert.True("8192" == (string)Command.ExecuteScalar(), string.Join("\n", Window.Messages));
            }
        }
    }
}
