using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalmeBex;
using MelroRo;
using OA_BusinessObject;
using OA_InterfaceOptions;
using Xunit;

namespace Tests
{
    // The accounting screens as the task menu opens them, over a local database made from the template, behind the licence check.
    [Collection("HASP_Tools")]
    public class JaldaDorTests : IDisposable
    {
        const string Template = "InitDatabaseEntrepreneurialEn.sdf";
        readonly string DatabaseName = "JaldaDorTests_" + Guid.NewGuid().ToString("N");
        readonly DataBase db;
        readonly ORIS_Interface Interface = new ORIS_Interface();

        public JaldaDorTests()
        {
            Directory.SetCurrentDirectory(Application.StartupPath);
            // the template of this build, in the program's folder
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "install", Template)))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            File.Copy(Path.Combine(dir, "install", Template), Path.Combine(Application.StartupPath, Template), true);
            Assert.True(new MelroRo_Tools().CopyInitDBToDataFolder(DatabaseName, Interface, (int)OrganizationTypeENUM.Entrepreneurial, (int)LanguageENUM.English));
            // the state a successful key login leaves
            typeof(HASP_Tools).GetProperty("HaspExists").SetValue(null, true);
            typeof(HASP_Tools).GetProperty("LicenseProgramming").SetValue(null, 1);
            typeof(HASP_Tools).GetProperty("LicenseType").SetValue(null, LicenseTypeENUM.LicenseTypeENUM_MultyCurrency);
            db = new DataBase();
            Assert.True(db.DatabaseConnection(DatabaseName, "sa", "", true));
        }

        public void Dispose()
        {
            db.CloseDatabase();
            HASP_Tools.HASP_LogOut();
            try { File.Delete(Path.Combine(Application.StartupPath, "Data", DatabaseName + ".sdf")); } catch { }
        }

        // As the main program does: the task menu row names the DLL and the form, constructed as an MDI child.
        Form OpenFromTaskMenu(string FormName)
        {
            DataRow row = db.TaskMenu.Rows.Cast<DataRow>().First(r => r["FormName"].ToString() == FormName);
            Assembly assembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(JaldaDor.FormCurrencies).Assembly.Location), row["DLL"] + ".dll"));
            Type type = assembly.GetType(row["DLL"].ToString().Trim() + "." + FormName);
            Form form = (Form)Activator.CreateInstance(type, new object[] { OAFormShowModeENUM.MDIChildForm, db, Interface });
            form.Show();
            Application.DoEvents();
            return form;
        }

        static DataTable Rows(Form form)
        {
            var grid = (VELVETRO.DataTreeGridView)form.GetType().GetField("dataTreeGridView1", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
            return grid.SourceDataTable;
        }

        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        [Fact]
        public void CurrenciesOpenFromTheTaskMenuWithTheirRows()
        {
            Form form = OpenFromTaskMenu("FormCurrencies");
            Assert.Contains(Rows(form).Rows.Cast<DataRow>(), r => r["Currency"].ToString() == "GEL");
            form.Close();
        }

        [Fact]
        public void CurrencySavedInItsUpdateScreenIsInTheList()
        {
            var update = new JaldaDor.FormCurrenciesUpdate((int)ActionTypeENUM.ActionType_Insert, 0, db, Interface, DateTime.Today);
            update.Show();
            Application.DoEvents();
            Field<TextBox>(update, "textBoxCode").Text = "TST";
            Field<TextBox>(update, "textBoxName").Text = "Test currency";
            update.GetType().GetMethod("buttonOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(update, new object[] { null, EventArgs.Empty });
            Assert.Equal(DialogResult.OK, update.DialogResult);

            Form list = OpenFromTaskMenu("FormCurrencies");
            Assert.Contains(Rows(list).Rows.Cast<DataRow>(), r => r["Currency"].ToString() == "TST");
            list.Close();
        }
    }
}
