using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // Screens opened in the main window through its own task menu call, under Mono.
    [Collection("HASP_Tools")]
    public class MdiTests
    {
        // Cost Centre has a sorted tree grid with rows, so its sorted headers are painted with the sort image.
        [Fact]
        public void ATaskMenuRowOpensItsScreenAsAnMdiChildWithItsStripsMerged()
        {
            using (MainWindow Window = new MainWindow())
            {
                Window.Open("FormCostCentre");
                Window.Form.Refresh();
                Assert.Empty(Window.Messages.Where(Message => Message.StartsWith("MessageBoxForm") && !Message.Contains("Hey programmer!")));
                Form Child = Window.Form.ActiveMdiChild;
                Assert.Equal("FormCostCentre", Child.Name);
                object[] ChildItems = Child.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Select(Field => Field.GetValue(Child)).ToArray();
                foreach (string Strip in new[] { "toolStripAction", "toolStripTools", "toolStripMiscellaneous" })
                    Assert.Contains(((ToolStrip)Window.Field(Strip)).Items.Cast<object>(), ChildItems.Contains);
            }
        }

        // BralaDex's Tasks > Tax service rows (127, 128) open their screens (as windows: by the program's second call),
        // whose clients take the endpoints of its own .config, as in the main program.
        [Fact]
        public void TheAdministrationProgramOpensTheTaxServiceRowsOverItsOwnConfig()
        {
            ServersTests.WithProgramConfig("http://127.0.0.1:8733/", OpenTaxServiceRows, System.IO.Path.Combine(MainWindow.InstallFolder, "BralaDex.exe.config"));
        }

        static void OpenTaxServiceRows()
        {
            using (MainWindow Window = new MainWindow("BralaDex.exe"))
            {
                Window.Call("ActivateMDIChildForm", "PRILEVIA", "FormDownloadOwnWaybills");
                Window.Call("ActivateMDIChildForm", "PRILEVIA", "FormDownloadWaybill");
                Assert.DoesNotContain(Window.Messages, Message => Message.Contains("MDI form"));
                Assert.Equal(new[] { "ForMain", "FormDownloadOwnWaybills", "FormDownloadWaybill" }, Application.OpenForms.Cast<Form>().Select(Open => Open.Name));
            }
        }

        // The Database list of both programs, closed as the last child (Mono raises no MdiChildActivate then), takes its
        // merged items back: the main strips hold their own items only.
        [Fact]
        public void TheLastChildClosedLeavesTheMainStripsWithTheirOwnItems()
        {
            foreach (string Program in new[] { "JaldaDor.exe", "BralaDex.exe" })
                using (MainWindow Window = new MainWindow(Program))
                {
                    ToolStrip[] Strips = new[] { "toolStripAction", "toolStripTools", "toolStripMiscellaneous" }.Select(Strip => (ToolStrip)Window.Field(Strip)).ToArray();
                    object[] Own = Strips.SelectMany(Strip => Strip.Items.Cast<object>()).ToArray();
                    Window.Call("toolStripMenuItem1_Click", null, System.EventArgs.Empty);
                    Window.Form.ActiveMdiChild.Close();
                    Assert.Equal(Own, Strips.SelectMany(Strip => Strip.Items.Cast<object>()));
                }
        }

        // Banks, then Currencies (in the task menu under a multi-currency licence), then Banks chosen in the Window menu, which
        // activates it as a click into it does (Mono raises no MdiChildActivate then): the main toolbar's Add opens a new bank.
        [Fact]
        public void TheMainToolbarActsOnTheListChosenInTheWindowMenu()
        {
            foreach (string Program in new[] { "JaldaDor.exe", "BralaDex.exe" })
            {
                // the key logout with which a program closes clears the licence type
                typeof(GalmeBex.HASP_Tools).GetProperty("LicenseType").SetValue(null, GalmeBex.LicenseTypeENUM.LicenseTypeENUM_MultyCurrency);
                using (MainWindow Window = new MainWindow(Program))
                {
                    Window.Open("FormBanks");
                    Window.Open("FormCurrencies");
                    Window.Form.MainMenuStrip.MdiWindowListItem.DropDownItems.Cast<ToolStripItem>().Single(Item => Item.Text.EndsWith("Banks")).PerformClick();
                    Window.Messages.Clear();
                    ((ToolStrip)Window.Field("toolStripAction")).Items["toolStripButtonAddNewRecord"].PerformClick();
                    Assert.StartsWith("FormBanksUpdate", Assert.Single(Window.Messages));
                }
            }
        }

        // Banks, then Currencies: the keys of Currencies' grid act on Currencies, not on the list opened first (Mono fires the
        // first enabled menu item with the key of any window), and once both close Ctrl+F opens the task panel's Find again.
        [Fact]
        public void TheKeysOfTheActiveListActOnIt()
        {
            foreach (string Program in new[] { "JaldaDor.exe", "BralaDex.exe" })
            {
                typeof(GalmeBex.HASP_Tools).GetProperty("LicenseType").SetValue(null, GalmeBex.LicenseTypeENUM.LicenseTypeENUM_MultyCurrency);
                using (MainWindow Window = new MainWindow(Program))
                {
                    Form Banks = Window.Open("FormBanks");
                    Form Currencies = Window.Open("FormCurrencies");
                    Control Grid = (Control)MainWindow.Field(Currencies, "dataTreeGridView1");
                    Window.Messages.Clear();
                    foreach (Keys Key in new[] { Keys.Insert, Keys.F2 })
                        Press(Grid, Key);
                    Assert.All(Window.Messages, Message => Assert.StartsWith("FormCurrenciesUpdate", Message));
                    Assert.Equal(2, Window.Messages.Count);
                    Currencies.Close();
                    Banks.Close();
                    Application.DoEvents();
                    Press((Control)Window.Field("dataTreeGridViewTasks"), Keys.Control | Keys.F);
                    Assert.Contains(Application.OpenForms.Cast<Form>(), Open => Open.Name == "FormFind");
                }
            }
        }

        static void Press(Control Control, Keys Key)
        {
            Message Down = Message.Create(Control.Handle, 0x100, (System.IntPtr)(Key & Keys.KeyCode), System.IntPtr.Zero);
            typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Control, new object[] { Down, Key });
            Application.DoEvents();
        }
    }
}
