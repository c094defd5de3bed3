using System;
using System.Data;
using System.Data.SqlServerCe;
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
        // GetParameters reads [OA_Parameters].[OA_CostCentreID] through a parenthesised join, which SQLite names
        // "OA_CostCentreID:1" (stand-in: name such columns as SQL Server does); ReadTaskMenuAndPermissions leaves entry 6
        // empty on a local database (GalmeBex ReadDataFromDatabase: skip it)
        const string Pending = "pending: result column names of nested joins (SqlServerCe stand-in), empty read entries (GalmeBex)";
        readonly string Folder = Path.Combine(Path.GetTempPath(), "TemplateTests_" + Guid.NewGuid().ToString("N"));

        public TemplateTests()
        {
            Directory.CreateDirectory(Folder);
        }

        // the state a successful key login leaves (a DataBase that goes away logs the key out)
        static void KeyLoggedIn()
        {
            typeof(HASP_Tools).GetProperty("HaspExists").SetValue(null, true);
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

        [Fact(Skip = Pending)]
        public void EachTemplateOpensAsSaAndReadsItsParameters()
        {
            for (int t = 0; t < Types.Length; t++)
                for (int l = 0; l < Languages.Length; l++)
                {
                    var db = new DataBase();
                    Assert.True(db.DatabaseConnection(Copy(Types[t], Languages[l]), "sa", "", true, true, 4091, 0, true), Errors(db));
                    Assert.Equal(1, db.OA_UsersID);
                    Assert.Equal(t.ToString(), db.DatabaseType);
                    Assert.Equal(l.ToString(), db.DatabaseLanguage);
                    Assert.Equal(db.SystemVersion, db.DataBaseVersion);
                    Assert.Equal("GEL", db.RegisterCurrency);
                    Assert.NotEqual("", db.RegisterCostCentre);
                    Assert.True(db.TaskMenu.Rows.Count != 0, Errors(db));
                    db.CloseDatabase();
                }
        }

        // Until the two pending tests run: each template read through the stand-in as GalmeBex reads it
        // (GetParameters' own fallback query, the view declarations as GetDataTable reads them).
        [Fact]
        public void EachTemplateKeepsItsTypeLanguageAndVersion()
        {
            var tools = new ORIS_Tools();
            for (int t = 0; t < Types.Length; t++)
                for (int l = 0; l < Languages.Length; l++)
                    using (var connection = new SqlCeConnection("Data Source = " + Copy(Types[t], Languages[l])))
                    {
                        connection.Open();
                        var parameters = new DataTable();
                        Assert.True(tools.FillDataTableFromDatabase("SELECT * FROM [OA_Parameters]", parameters, connection, 0, null), tools.ErrorDescription);
                        DataRow p = parameters.Rows[0];
                        Assert.Equal(t.ToString(), p["DatabaseType"].ToString());
                        Assert.Equal(l.ToString(), p["DatabaseLanguage"].ToString());
                        Assert.Equal(new DataBase().SystemVersion, p["Major"] + "." + p["Minor"] + "." + p["Revision"] + "." + p["BuildNumber"]);
                    }
        }

        [Fact]
        public void EveryViewDeclarationReads()
        {
            var tools = new ORIS_Tools();
            using (var connection = new SqlCeConnection("Data Source = " + Copy("Entrepreneurial", "Ge")))
            {
                connection.Open();
                var views = new DataTable();
                tools.FillDataTableFromDatabase("SELECT [OA_ViewsID],[ViewName],[ViewDeclaration] FROM [OA_Views]", views, connection, 0, null);
                Assert.NotEqual(0, views.Rows.Count);
                foreach (DataRow view in views.Rows)
                {
                    var rows = new DataTable();
                    Assert.True(tools.FillDataTableFromDatabase("SELECT  * FROM (" + view["ViewDeclaration"] + " ) AS " + view["ViewName"] + " ", rows, connection, 0, null), view["ViewName"] + ": " + tools.ErrorDescription);
                    var fields = new DataTable();
                    tools.FillDataTableFromDatabase("SELECT [ID] FROM [OA_ViewFields] WHERE [OA_ViewsID]=" + view["OA_ViewsID"], fields, connection, 0, null);
                    Assert.Equal(fields.Rows.Count, rows.Columns.Count);
                }
            }
        }

        [Fact]
        public void SaRefusesAnotherPassword()
        {
            var db = new DataBase();
            Assert.False(db.DatabaseConnection(Copy("Public", "En"), "sa", "x"));
            Assert.Contains("51017", Errors(db));
        }

        [Fact(Skip = Pending)]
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
