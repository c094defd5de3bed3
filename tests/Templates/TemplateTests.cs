using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using GalmeBex;
using Xunit;

namespace Tests
{
    // The new-database templates install/InitDatabase<Type><Language>.sdf that Database/Database.csproj makes,
    // opened as a copy the way CopyInitDBToDataFolder and LocalDatabaseConnection (GalmeBex) do.
    public class TemplateTests
    {
        static readonly string[] Types = { "Entrepreneurial", "Public", "Microfinance" };
        static readonly string[] Languages = { "Ge", "En", "Ru" };

        static SqlCeConnection OpenCopy(string type, string language)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "install", "InitDatabaseEntrepreneurialGe.sdf")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf");
            File.Copy(Path.Combine(dir, "install", "InitDatabase" + type + language + ".sdf"), copy, false);
            var connection = new SqlCeConnection("Data Source = " + copy + "; Max Database Size = 4091");
            connection.Open();
            return connection;
        }

        static DataTable Fill(ORIS_Tools tools, string sql, SqlCeConnection connection)
        {
            var table = new DataTable();
            Assert.True(tools.FillDataTableFromDatabase(sql, table, connection, 0, null), tools.ErrorDescription + "\n" + sql);
            return table;
        }

        [Fact]
        public void EachTemplateKeepsItsTypeLanguageVersionAndRegisterCurrency()
        {
            var tools = new ORIS_Tools();
            for (int t = 0; t < Types.Length; t++)
                for (int l = 0; l < Languages.Length; l++)
                    using (var connection = OpenCopy(Types[t], Languages[l]))
                    {
                        // the register-currency columns and the parameter query as DataBase.GetRegisterCurrecnies/GetParameters build them
                        DataTable columns = Fill(tools, "SELECT [COLUMN_NAME] FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'OA_Parameters' AND [COLUMN_NAME] LIKE N'RegisterCurrenciesID%' ORDER BY [COLUMN_NAME]", connection);
                        string fields = "", join = "", on = "";
                        foreach (DataRow row in columns.Rows)
                        {
                            string id = row["COLUMN_NAME"].ToString().Replace("RegisterCurrenciesID", "");
                            fields += "[OA_Parameters].[" + row["COLUMN_NAME"] + "],[OA_Currencies" + id + "].[Currency] AS [Register currency" + id + "],[OA_Currencies" + id + "].[Name] AS [Register currency name" + id + "],";
                            join += "([OA_Currencies] AS [OA_Currencies" + id + "] RIGHT JOIN  ";
                            on = "ON [OA_Currencies" + id + "].[OA_CurrenciesID]=[OA_Parameters].[RegisterCurrenciesID" + id + "]) " + on;
                        }
                        DataTable parameters = Fill(tools, "SELECT " + fields + "[OA_Parameters].[OA_CostCentreID],[OA_Parameters].[OA_CostUnitID],[OA_Parameters].[MakeActionLog],[OA_Parameters].[SetTransactionCreateAndLastUpdateDateTime],[OA_Parameters].[ComboButtonListItemsCount],[OA_Parameters].[ComboButtonListEnableItemCodeContecstSearch],[OA_CostUnit].[Name] AS [CostUnit],[OA_CostUnit].[Code] AS [CostUnitCode],[OA_CostCentre].[Name] AS [CostCentre],[OA_Parameters].[Major],[OA_Parameters].[Minor],[OA_Parameters].[Revision],[OA_Parameters].[BuildNumber],[OA_Parameters].[DatabaseType],[OA_Parameters].[DatabaseLanguage],[OA_Parameters].[WOBConvertorStatus] FROM [OA_CostUnit] RIGHT JOIN ([OA_CostCentre] RIGHT JOIN  " + join + "[OA_Parameters]" + on + "ON [OA_CostCentre].[OA_CostCentreID]=[OA_Parameters].[OA_CostCentreID])ON [OA_CostUnit].[OA_CostUnitID]=[OA_Parameters].[OA_CostUnitID]", connection);
                        Assert.Equal(2, columns.Rows.Count);
                        Assert.Equal(1, parameters.Rows.Count);
                        DataRow p = parameters.Rows[0];
                        Assert.Equal(t.ToString(), p["DatabaseType"].ToString());
                        Assert.Equal(l.ToString(), p["DatabaseLanguage"].ToString());
                        // DataBase.SystemVersion: a new database needs no upgrade
                        Assert.Equal("7.0.0.10173", p["Major"] + "." + p["Minor"] + "." + p["Revision"] + "." + p["BuildNumber"]);
                        Assert.Equal("GEL", p["Register currency"].ToString());
                        Assert.NotEqual("", p["CostCentre"].ToString());
                        Assert.True(DBNull.Value.Equals(p["WOBConvertorStatus"]));
                    }
        }

        [Fact]
        public void AdministratorSaLogsInWithTheEmptyPassword()
        {
            var tools = new ORIS_Tools();
            using (var connection = OpenCopy("Public", "En"))
            {
                // DataBase.DatabaseConnection (local): the user row, then CheckUserAndPassword
                DataTable user = Fill(tools, "SELECT [OA_UsersID],[Password],[OA_Users].[OA_DepartmentsID],[OA_Users].[Question],[OA_Users].[Answer],[OA_Departments].[ParentID] FROM [OA_Departments] RIGHT JOIN [OA_Users] ON [OA_Departments].[OA_DepartmentsID]=[OA_Users].[OA_DepartmentsID] WHERE [UserName]=N'" + "SA" + "' AND ([Disable] IS NULL OR [Disable]=0)", connection);
                Assert.Equal(1, user.Rows.Count);
                Assert.Equal("1", user.Rows[0]["OA_UsersID"].ToString());
                Assert.Equal("0", user.Rows[0]["ParentID"].ToString());
                Assert.Equal("", tools.DecreptPassword((byte[])user.Rows[0]["Password"]));
                Assert.NotEqual("", tools.DecreptPassword(tools.EncreptPassword("x")));
            }
        }

        [Fact]
        public void EveryViewDeclarationReadsAsGetDataTableReadsIt()
        {
            var tools = new ORIS_Tools();
            using (var connection = OpenCopy("Entrepreneurial", "Ge"))
            {
                DataTable views = Fill(tools, "SELECT [ViewName],[ViewDeclaration] FROM [OA_Views]", connection);
                Assert.NotEqual(0, views.Rows.Count);
                foreach (DataRow view in views.Rows)
                {
                    string name = view["ViewName"].ToString();
                    DataTable rows = Fill(tools, "SELECT  * FROM (" + view["ViewDeclaration"] + " ) AS " + name + " ", connection);
                    DataTable fields = Fill(tools, "SELECT * FROM [OA_ViewFields] WHERE [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName]=N'" + name + "')", connection);
                    Assert.Equal(fields.Rows.Count, rows.Columns.Count);
                }
            }
        }
    }
}
