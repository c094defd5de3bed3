using System;
using System.Data;
using System.IO;
using GalmeBex;
using OA_BusinessObject;
using Xunit;

namespace Tests
{
    // The new-database templates install/InitDatabase<Type><Language>.sdf that Database/Database.csproj makes, copied
    // as CopyInitDBToDataFolder copies them and opened as the program opens a local database (DataBase.DatabaseConnection).
    [Collection("HASP_Tools")]
    public class TemplateTests : IDisposable
    {
        static readonly string[] Types = { "Entrepreneurial", "Public", "Microfinance" };
        static readonly string[] Languages = { "Ge", "En", "Ru" };
        // ReadTaskMenuAndPermissions leaves read entry 6 empty on a local database; GalmeBex's ReadDataFromDatabase reads it as "SELECT * FROM []"
        readonly string Folder = Path.Combine(Path.GetTempPath(), "TemplateTests_" + Guid.NewGuid().ToString("N"));

        public TemplateTests()
        {
            Directory.CreateDirectory(Folder);
        }

        // the state a successful key login leaves (a DataBase that goes away logs the key out)
        static void KeyLoggedIn()
        {
            KeyState.LoggedIn();
            typeof(HASP_Tools).GetProperty("LicenseProgramming").SetValue(null, 1);
        }

        public void Dispose()
        {
            HASP_Tools.HASP_LogOut();
            try { Directory.Delete(Folder, true); } catch { }
        }

        string Copy(string type, string language)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "install", "InitDatabaseEntrepreneurialGe.sdf")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            string copy = Path.Combine(Folder, type + language + ".sdf");
            File.Copy(Path.Combine(dir, "install", "InitDatabase" + type + language + ".sdf"), copy, false);
            KeyLoggedIn();
            return copy;
        }

        static string Errors(DataBase db)
        {
            string text = "";
            foreach (DataRow row in db.ErrorDataTable.Rows) text += row["ErrorNumber"] + " " + row["Description"] + " " + row["Comment"] + "\n";
            return text;
        }

        [Fact]
        public void EachTemplateOpensAsSaAndReadsItsParameters()
        {
            for (int t = 0; t < Types.Length; t++)
                for (int l = 0; l < Languages.Length; l++)
                {
                    var db = new DataBase();
                    Assert.True(db.DatabaseConnection(Copy(Types[t], Languages[l]), "sa", "", false, true, 4091, 0, true), Errors(db));
                    Assert.Equal(1, db.OA_UsersID);
                    Assert.Equal(t.ToString(), db.DatabaseType);
                    Assert.Equal(l.ToString(), db.DatabaseLanguage);
                    Assert.Equal(db.SystemVersion, db.DataBaseVersion);
                    Assert.Equal("GEL", db.RegisterCurrency);
                    Assert.NotEqual("", db.RegisterCostCentre);
                    db.CloseDatabase();
                }
        }

        [Fact]
        public void TheTaskMenuOpensTheScreens()
        {
            var db = new DataBase();
            Assert.True(db.DatabaseConnection(Copy("Entrepreneurial", "En"), "sa", "", true), Errors(db));
            DataRow[] accounts = db.TaskMenu.Select("[FormName] = 'FormAccounts'");
            Assert.True(accounts.Length == 1, Errors(db));
            Assert.Equal("JaldaDor", accounts[0]["DLL"].ToString());
            Assert.Equal("fca7e6f8-e42a-4238-af77-bf5d003fd876", accounts[0]["GUID"].ToString());
        }

        [Fact]
        public void SaRefusesAnotherPassword()
        {
            var db = new DataBase();
            Assert.False(db.DatabaseConnection(Copy("Public", "En"), "sa", "x"));
            Assert.Contains("51017", Errors(db));
        }

        [Fact]
        public void EveryViewReadsAsTheBrowseScreensReadIt()
        {
            var db = new DataBase();
            Assert.True(db.DatabaseConnection(Copy("Entrepreneurial", "Ge"), "sa", ""), Errors(db));
            var tools = new Tools();
            var views = new DataTable();
            new ORIS_Tools().FillDataTableFromDatabase("SELECT [OA_ViewsID],[ViewName] FROM [OA_Views]", views, db.DBCeConnection, 0, null);
            Assert.NotEqual(0, views.Rows.Count);
            foreach (DataRow view in views.Rows)
            {
                DataTable rows = tools.GetDataTable(db, view["ViewName"].ToString());
                var fields = new DataTable();
                new ORIS_Tools().FillDataTableFromDatabase("SELECT [ID] FROM [OA_ViewFields] WHERE [OA_ViewsID]=" + view["OA_ViewsID"], fields, db.DBCeConnection, 0, null);
                Assert.True(rows.Columns.Count == fields.Rows.Count, view["ViewName"] + ": " + Errors(db));
            }
        }
    }
}
