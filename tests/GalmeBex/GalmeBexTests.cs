/*
 * Tests the tool class against a new SQL Server Compact database file, made in a unique temp
 * folder for each test instance, with a header table and a child rows table joined on OA_TestID.
 * xUnit builds a new instance for each test. The constructor makes the database, opens the one
 * connection the tests share and logs the process-wide key out, and Dispose undoes all of this.
 * NewRecord builds the working tables and Structure gives their table and ID names in the same
 * order, index 0 for the header and 1 for the rows. Save tests call SetKeyLoggedIn first, and the
 * no-key test relies on the constructor's logout.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using GalmeBex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The tool class over a local database made for the test. HASP_Tools state is process
    /// wide, so these tests share one collection.
    /// </summary>
    [Collection("HASP_Tools")]
    public class GalmeBexTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each instance gets its own folder
        /// even if an earlier folder could not be deleted.
        /// </summary>
        private readonly string Folder = Path.Combine(Path.GetTempPath(), "GalmeBexTests_" + Guid.NewGuid().ToString("N"));
        private readonly string DatabaseFile;
        private readonly SqlCeConnection Connection;
        /// <summary>
        /// Declared as DORVOTRO_Tools but built as ORIS_Tools, so every call here goes through the
        /// base type.
        /// </summary>
        private readonly DORVOTRO_Tools Tools = new ORIS_Tools();

        public GalmeBexTests()
        {
            Directory.CreateDirectory(Folder);
            DatabaseFile = Path.Combine(Folder, "Test.sdf");
            // CreateDatabase throws if the file already exists, which the fresh folder rules out.
            new SqlCeEngine("Data Source = " + DatabaseFile).CreateDatabase();
            Connection = new SqlCeConnection("Data Source = " + DatabaseFile);
            Connection.Open();
            Run("CREATE TABLE [OA_Test] ([OA_TestID] int IDENTITY(1,1) PRIMARY KEY, [Name] nvarchar(50) NOT NULL, [Amount] money, [Closed] bit, [DocDate] datetime)");
            // The NOT NULL on Item is what makes a null item fail its insert in the rollback test.
            // OA_TestID is never set by NewRecord, so the save must fill it.
            Run("CREATE TABLE [OA_TestRows] ([OA_TestRowsID] int IDENTITY(1,1) PRIMARY KEY, [OA_TestID] int NOT NULL, [Item] nvarchar(50) NOT NULL, [Quantity] money)");
            // Each test starts with no key login, whatever an earlier test in the collection left.
            HASP_Tools.HASP_LogOut();
        }

        public void Dispose()
        {
            // Logs out again so the process-wide key state does not carry over to the next test in
            // the collection.
            HASP_Tools.HASP_LogOut();
            Connection.Close();
            // A failed delete, for example of a file still locked, is ignored and leaves the
            // folder in the temp path.
            try { Directory.Delete(Folder, true); } catch { }
        }

        private void Run(string SQL)
        {
            using (SqlCeCommand Command = new SqlCeCommand(SQL, Connection))
                Command.ExecuteNonQuery();
        }

        // The state a successful key login leaves.
        private static void SetKeyLoggedIn()
        {
            KeyState.LoggedIn();
        }

        private DataTable[] NewRecord(string Name, params string[] Items)
        {
            DataTable Main = new DataTable();
            // WHERE 1=2 returns no rows but still brings the table's columns, so NewRow has the
            // full schema.
            Tools.FillDataTableFromDatabase("SELECT * FROM [OA_Test] WHERE 1=2", Main, Connection);
            DataRow Row = Main.NewRow();
            Row["Name"] = Name;
            Row["Amount"] = 12.5m;
            Main.Rows.Add(Row);
            DataTable Children = new DataTable();
            Tools.FillDataTableFromDatabase("SELECT * FROM [OA_TestRows] WHERE 1=2", Children, Connection);
            foreach (string Item in Items)
            {
                DataRow Child = Children.NewRow();
                // A null item is kept as a row with DBNull, which breaks the NOT NULL rule only
                // when the save inserts it.
                Child["Item"] = (object)Item ?? DBNull.Value;
                Child["Quantity"] = 2m;
                Children.Rows.Add(Child);
            }
            return new DataTable[] { Main, Children };
        }

        private DORVOTRO_Tools.SaveDataToDatabasestruct[] Structure()
        {
            // Only the names are set. ViewForPermission and PermissionWHERE_String keep their
            // defaults unless a test sets them.
            DORVOTRO_Tools.SaveDataToDatabasestruct[] DataStruct = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            DataStruct[0].TableName = "OA_Test";
            DataStruct[0].ID_FieldName = "OA_TestID";
            DataStruct[1].TableName = "OA_TestRows";
            DataStruct[1].ID_FieldName = "OA_TestRowsID";
            return DataStruct;
        }

        [Fact]
        public void FillDataTable_ReadsTypedValues()
        {
            // The inserted row has a time of 10:05, so the date-only filter below must still match
            // it through >=.
            Run("INSERT INTO [OA_Test] ([Name],[Amount],[Closed],[DocDate]) VALUES (N'Bank', 1234.56, 1, " + Tools.SQLDateTime(new DateTime(2024, 3, 31, 10, 5, 0), true) + ")");
            DataTable Table = new DataTable();

            Assert.True(Tools.FillDataTableFromDatabase("SELECT * FROM [OA_Test] WHERE [DocDate]>=" + Tools.SQLDate(new DateTime(2024, 3, 31)), Table, Connection, null, 0, null, null));

            DataRow Row = Table.Rows[0];
            Assert.Equal(1, Tools.GetIntValue(Row["OA_TestID"].ToString()));
            Assert.Equal("Bank", Tools.GetStringValue(Row["Name"].ToString()));
            Assert.Equal(1234.56, Tools.GetDoubleValue(Row["Amount"].ToString(), 2));
            Assert.True(Tools.GetBooleanValue(Row["Closed"].ToString()));
            // The expected value drops the 10:05 time, so GetDateTimeValue with true is checked to
            // return the date part only.
            Assert.Equal(new DateTime(2024, 3, 31), Tools.GetDateTimeValue((DateTime)Row["DocDate"], true));
            // The error number must still be 0 after all the reads above.
            Assert.Equal(0, Tools.ErrorNumber);
        }

        [Fact]
        public void SaveOneToMany_InsertsRecordWithChildRows()
        {
            SetKeyLoggedIn();
            DataTable[] Working = NewRecord("Order 1", "Nails", "Screws");
            int ID = 0;

            // ID goes in as 0 and is used in the query below, so the save must write the new
            // header's ID into it. ErrorDescription is shown if the save fails.
            Assert.True(Tools.SaveOneToManyDataToDatabase(0, ref ID, -1, "Name,Amount", Structure(), Working, Connection, null, null, null, 0, false, 1, "Test"), Tools.ErrorDescription);

            DataTable Rows = new DataTable();
            // The inner join finds rows only if each child row got the header's new ID. Ordering
            // by Item puts Nails before Screws.
            Tools.FillDataTableFromDatabase("SELECT [T].[Name],[T].[Amount],[R].[Item] FROM [OA_Test] AS [T] INNER JOIN [OA_TestRows] AS [R] ON [R].[OA_TestID]=[T].[OA_TestID] WHERE [T].[OA_TestID]=" + ID + " ORDER BY [R].[Item]", Rows, Connection);
            Assert.Equal(2, Rows.Rows.Count);
            Assert.Equal("Order 1", Rows.Rows[0]["Name"]);
            Assert.Equal(12.5, Tools.GetDoubleValue(Rows.Rows[0]["Amount"].ToString()));
            Assert.Equal("Nails", Rows.Rows[0]["Item"]);
            Assert.Equal("Screws", Rows.Rows[1]["Item"]);
        }

        [Fact]
        public void SaveOneToMany_FailingChildRollsBackAndReportsError()
        {
            SetKeyLoggedIn();
            DataTable[] Working = NewRecord("Order 2", "Nails", null);
            int ID = 0;

            Assert.False(Tools.SaveOneToManyDataToDatabase(0, ref ID, -1, "Name,Amount", Structure(), Working, Connection, null, null, null, 0, false, 1, "Test"));

            // The failing child row must also undo the header insert: both counts below are 0, not
            // 1 and 1.
            Assert.Equal(51109, Tools.ErrorNumber);
            Assert.NotEqual("", Tools.ErrorDescription);
            Assert.Equal("0", Tools.GetValue("SELECT COUNT(*) FROM [OA_Test]", Connection, null));
            Assert.Equal("0", Tools.GetValue("SELECT COUNT(*) FROM [OA_TestRows]", Connection, null));
        }

        [Fact]
        public void NoKey_ConnectionAndSaveFailWithKeyError()
        {
            // The key is logged out by the constructor, so the connection is refused and Other
            // must not end up open.
            SqlCeConnection Other = new SqlCeConnection();
            Assert.False(Tools.DatabaseConnection(ref Other, DatabaseFile));
            Assert.Equal(51108, Tools.ErrorNumber);
            Assert.NotEqual(ConnectionState.Open, Other.State);

            int ID = 0;
            // The save is refused for the missing key even on an already open connection, and no
            // header is written.
            Assert.False(Tools.SaveOneToManyDataToDatabase(0, ref ID, -1, "Name,Amount", Structure(), NewRecord("Order 3", "Nails"), Connection, null, null, null, 0, false, 1, "Test"));
            Assert.Equal(51108, Tools.ErrorNumber);
            Assert.Equal("0", Tools.GetValue("SELECT COUNT(*) FROM [OA_Test]", Connection, null));
        }

        [Fact]
        public void SynchronizeTwoDataTable_DeleteRemovesEveryAddedRow()
        {
            DataTable Target = new DataTable();
            Target.Columns.Add("ID", typeof(int));
            for (int i = 1; i <= 3; i++)
                Target.Rows.Add(i);

            // With an empty source table and mode 2, all three target rows must go, not just the
            // first.
            Assert.True(Tools.SynchronizeTwoDataTable(2, new DataTable(), Target, "ID"));

            Assert.Equal(0, Target.Rows.Count);
        }

        // The record's last table has a permission view that hides one of its rows, so the delete is denied and
        // nothing is deleted.
        [Fact]
        public void SaveOneToMany_DeleteIsDeniedByTheLastTablesPermissionView()
        {
            SetKeyLoggedIn();
            int ID = 0;
            DataTable[] Working = NewRecord("Order 5", "Nails", "Secret");
            // This save inserts one header and two rows: Nails and Secret.
            Assert.True(Tools.SaveOneToManyDataToDatabase(0, ref ID, -1, "Name,Amount", Structure(), Working, Connection, null, null, null, 0, false, 1, "Test"), Tools.ErrorDescription);
            Run("CREATE TABLE [OA_Views] ([ViewName] nvarchar(255), [ViewDeclaration] ntext)");
            Run("INSERT INTO [OA_Views] ([ViewName],[ViewDeclaration]) VALUES (N'ViewOA_TestRows', N'SELECT * FROM [OA_TestRows]')");
            DORVOTRO_Tools.SaveDataToDatabasestruct[] DataStruct = Structure();
            DataStruct[1].ViewForPermission = "ViewOA_TestRows";
            // This WHERE hides the Secret row from the view, so the view shows fewer rows than the
            // table holds.
            DataStruct[1].PermissionWHERE_String = "WHERE [Item] <> N'Secret'";

            // The delete of the same ID is refused, and the counts stay at 1 header and 2 rows.
            Assert.False(Tools.SaveOneToManyDataToDatabase(2, ref ID, -1, "Name,Amount", DataStruct, Working, Connection, null, null, null, 0, false, 1, "Test"));

            Assert.Equal(51018, Tools.ErrorNumber);
            Assert.Equal("1", Tools.GetValue("SELECT COUNT(*) FROM [OA_Test]", Connection, null));
            Assert.Equal("2", Tools.GetValue("SELECT COUNT(*) FROM [OA_TestRows]", Connection, null));
        }

        [Fact]
        public void SaveOneToMany_LogDateIsGregorianInAnyCulture()
        {
            SetKeyLoggedIn();
            // This is the only test that creates OA_Log and passes true where the others pass
            // false, and it then expects an Insert row in the log.
            Run("CREATE TABLE [OA_Log] ([OA_LogID] int IDENTITY(1,1) PRIMARY KEY, [Action] nvarchar(255), [Comment] ntext, [ActionSource] nvarchar(255), [RecordID] int, [Date] datetime, [TableName] nvarchar(255), [OA_UsersID] int)");
            int ID = 0;
            System.Globalization.CultureInfo Culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // th-TH uses the Thai Buddhist calendar by default, 543 years ahead, so 2024 would
                // be written as 2567 if the log date were formatted in this culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
                Assert.True(Tools.SaveOneToManyDataToDatabase(0, ref ID, -1, "Name,Amount", Structure(), NewRecord("Order 4", "Nails"), Connection, null, null, null, 0, true, 1, "Test"), Tools.ErrorDescription);
            }
            finally
            {
                // Restored in finally so a failing save does not leave the Thai culture on the
                // thread for later tests.
                System.Threading.Thread.CurrentThread.CurrentCulture = Culture;
            }

            DataTable Log = new DataTable();
            Assert.True(Tools.FillDataTableFromDatabase("SELECT [Action],[Date] FROM [OA_Log]", Log, Connection, null, 0, null, null));
            Assert.Equal("Insert", Log.Rows[0]["Action"]);
            // Only the year is compared, so the check does not depend on the exact time the save
            // ran.
            Assert.Equal(DateTime.Now.Year, ((DateTime)Log.Rows[0]["Date"]).Year);
        }
    }
}
