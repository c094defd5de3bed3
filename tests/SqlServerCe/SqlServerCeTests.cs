/*
 * Exercises DORVOTRO_Tools through an ORIS_Tools instance on a local .sdf database. xUnit builds a
 * new instance per test, so each test gets a fresh temp file in which OA_Users holds one seeded
 * row (OA_UsersID 1) and OA_Rows is empty, with a unique index on Code. Dispose closes the
 * connection and deletes the file. The key state is logged out after setup and in Dispose, and the
 * two save tests call SetKeyLoggedIn before saving. The tests check column types read back, T-SQL
 * functions, command-builder saves, rollback, duplicate-key errors and dialect behaviours the
 * queries rely on.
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
    /// Local database jobs of the tool class over a .sdf file (SQLite underneath), made with the
    /// program's own SQL Server Compact DDL.
    /// </summary>
    [Collection("HASP_Tools")]
    public class SqlServerCeTests : IDisposable
    {
        /// <summary>
        /// A new Guid per instance gives every test its own file.
        /// </summary>
        private readonly string DatabaseFile = Path.Combine(Path.GetTempPath(), "SqlServerCeTests_" + Guid.NewGuid().ToString("N") + ".sdf");
        private readonly SqlCeConnection Connection;
        /// <summary>
        /// Typed as DORVOTRO_Tools while the instance is an ORIS_Tools; ErrorDescription and
        /// ErrorNumber hold the last failure.
        /// </summary>
        private readonly DORVOTRO_Tools Tools = new ORIS_Tools();

        public SqlServerCeTests()
        {
            // Creates the empty file; only this creation string carries Max Database Size, and the
            // connection below names just the Data Source.
            new SqlCeEngine("Data Source = " + DatabaseFile + "; Max Database Size = 4091").CreateDatabase();
            Connection = new SqlCeConnection("Data Source = " + DatabaseFile);
            Connection.Open();
            // DDL runs through RunSQLCommand with null as its last argument, the transaction slot
            // the rollback test fills. Password (image), Balance (money) and GUID
            // (uniqueidentifier) are the types the first test reads back.
            Assert.True(Tools.RunSQLCommand("CREATE TABLE [OA_Users]([OA_UsersID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,[Name] [nvarchar](50) NOT NULL,[Password] [image] NULL,[Active] [bit] NULL,[Balance] [money] NULL,[Created] [datetime] NULL,[GUID] [uniqueidentifier] NULL)", Connection, 0, false, null), Tools.ErrorDescription);
            Assert.True(Tools.RunSQLCommand("CREATE TABLE [OA_Rows]([OA_RowsID] int IDENTITY (1,1) NOT NULL, [OA_UsersID] int, [Code] nvarchar(10), CONSTRAINT [PK_OA_Rows] PRIMARY KEY ([OA_RowsID]))", Connection, 0, false, null), Tools.ErrorDescription);
            // This unique index is what makes a second 'A1' fail in the duplicate test.
            Assert.True(Tools.RunSQLCommand("CREATE UNIQUE INDEX [IndxOA_Rows1] ON [OA_Rows] ([Code])", Connection, 0, false, null), Tools.ErrorDescription);
            // The identity gives this only row OA_UsersID 1; Password stays NULL until a test sets
            // it, and the GUID is stored as lowercase text.
            Assert.True(Tools.RunSQLCommand("INSERT INTO [OA_Users] ([Name],[Active],[Balance],[Created],[GUID]) VALUES (N'Адміністратор', 1, 10.25, '2024-03-31 10:05:00', 'a57e77e8-23e0-4de5-8d91-1170a749ba04')", Connection, 0, false, null), Tools.ErrorDescription);
            // Setup leaves the key logged out, so each test starts from that state.
            HASP_Tools.HASP_LogOut();
        }

        public void Dispose()
        {
            HASP_Tools.HASP_LogOut();
            Connection.Close();
            // The connection is closed first so the file is no longer held when it is deleted.
            File.Delete(DatabaseFile);
        }

        // The state a successful key login leaves.
        private static void SetKeyLoggedIn()
        {
            KeyState.LoggedIn();
        }

        [Fact]
        public void FillDataTable_GivesColumnsTheTypesOfTheirDeclaredSqlTypes()
        {
            using (SqlCeCommand Command = new SqlCeCommand("UPDATE [OA_Users] SET [Password] = @Password", Connection))
            {
                // The bytes go in through an Image-typed parameter rather than a literal in the
                // seed INSERT.
                Command.Parameters.Add("@Password", SqlDbType.Image).Value = new byte[] { 7, 8, 9 };
                Command.ExecuteNonQuery();
            }
            DataTable Table = new DataTable();

            // Created 2024-03-31 10:05 passes the >= '2024-03-31' (midnight) filter, the bit
            // Active is compared with the text 'True', and the subquery adds a Users column
            // holding the count 1.
            Assert.True(Tools.FillDataTableFromDatabase("SELECT *, (SELECT COUNT(*) FROM [OA_Users]) AS [Users] FROM [OA_Users] WHERE [Created] >= '2024-03-31' AND [Active] = 'True'", Table, Connection), Tools.ErrorDescription);

            DataRow Row = Table.Rows[0];
            // Each column must arrive as the CLR type of its declared SQL type: int, string,
            // byte[], bool, decimal for money, DateTime and Guid.
            Assert.Equal(1, (int)Row["OA_UsersID"]);
            Assert.Equal("Адміністратор", (string)Row["Name"]);
            Assert.Equal(new byte[] { 7, 8, 9 }, (byte[])Row["Password"]);
            Assert.True((bool)Row["Active"]);
            Assert.Equal(10.25m, (decimal)Row["Balance"]);
            Assert.Equal(new DateTime(2024, 3, 31, 10, 5, 0), (DateTime)Row["Created"]);
            // The row holds the lowercase text; Guid parsing ignores case, so the uppercase value
            // compares equal.
            Assert.Equal(new Guid("A57E77E8-23E0-4DE5-8D91-1170A749BA04"), (Guid)Row["GUID"]);
            Assert.Equal(1, (int)Row["Users"]);
        }

        [Fact]
        public void GetValue_RunsTheTSqlDialect()
        {
            // With one row, TOP 1 and ORDER BY DESC pick it; ISNULL, CAST and string + must all
            // run, and the uppercase GUID text must match the lowercase stored value.
            Assert.Equal("Адміністратор #1", Tools.GetValue("SELECT TOP 1 [Name] + N' #' + CAST([OA_UsersID] AS nvarchar(10)) FROM [OA_Users] WHERE ISNULL([Active], 0) = 1 AND [GUID] = 'A57E77E8-23E0-4DE5-8D91-1170A749BA04' ORDER BY [OA_UsersID] DESC", Connection, null));
            // Created is 31 March; one month later is clipped to 30 April, DATEPART(day) gives 30,
            // and 30 + 100 = 130. DATEDIFF against today is positive, so the row is kept.
            Assert.Equal("130", Tools.GetValue("SELECT DATEPART(day, DATEADD(month, 1, [Created])) + CONVERT(int, '100') FROM [OA_Users] WHERE DATEDIFF(dd, [Created], GETDATE()) > 0", Connection, null));
            // nvarchar(50) for Name must appear in INFORMATION_SCHEMA.COLUMNS with that type and
            // length, giving a count of 1; GetValue returns the value as text.
            Assert.Equal("1", Tools.GetValue("SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'OA_Users' AND COLUMN_NAME = 'Name' AND DATA_TYPE = 'nvarchar' AND CHARACTER_MAXIMUM_LENGTH = 50", Connection, null));
        }

        [Fact]
        public void SaveDataToDatabase_InsertsUpdatesAndDeletesThroughTheCommandBuilder()
        {
            SetKeyLoggedIn();
            // Identity gives these rows IDs 1 (A1) and 2 (A2).
            Assert.True(Tools.RunSQLCommand("INSERT INTO [OA_Rows] ([OA_UsersID],[Code]) VALUES (1, 'A1')", Connection, 0, false, null));
            Assert.True(Tools.RunSQLCommand("INSERT INTO [OA_Rows] ([OA_UsersID],[Code]) VALUES (1, 'A2')", Connection, 0, false, null));
            DataTable Working = new DataTable();
            Tools.FillDataTableFromDatabase("SELECT * FROM [OA_Rows] ORDER BY [OA_RowsID]", Working, Connection);
            // The filled rows start unchanged, so these edits become one modified, one deleted and
            // one added row.
            Working.Rows[0]["Code"] = "B1";
            Working.Rows[1].Delete();
            // 0 only fills the key column; the identity gives the added row 3, because 2 was
            // already used.
            Working.Rows.Add(0, 1, "A3");
            DORVOTRO_Tools.SaveDataToDatabasestruct[] DataStruct = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            DataStruct[0].TableName = "OA_Rows";
            DataStruct[0].ID_FieldName = "OA_RowsID";
            // The WHERE_String limits the save to rows of user 1.
            DataStruct[0].WHERE_String = "[OA_UsersID]=1";

            Assert.True(Tools.SaveDataToDatabase(DataStruct, new DataTable[] { Working }, Connection, null, null, null, 0, false, 1, "Test"), Tools.ErrorDescription);

            DataTable Saved = new DataTable();
            Tools.FillDataTableFromDatabase("SELECT [OA_RowsID],[Code] FROM [OA_Rows] ORDER BY [OA_RowsID]", Saved, Connection);
            // Row 1 renamed to B1, row 2 deleted and row 3 added as A3: two rows remain.
            Assert.Equal(2, Saved.Rows.Count);
            Assert.Equal(1, (int)Saved.Rows[0]["OA_RowsID"]);
            Assert.Equal("B1", Saved.Rows[0]["Code"]);
            Assert.Equal(3, (int)Saved.Rows[1]["OA_RowsID"]);
            Assert.Equal("A3", Saved.Rows[1]["Code"]);
        }

        [Fact]
        public void Transaction_RollbackUndoesTheCommandsRunInIt()
        {
            SqlCeTransaction CeTrans = null;
            System.Data.SqlClient.SqlTransaction Trans = null;
            // The first argument true begins a transaction on the local connection; CeTrans
            // receives it and Trans stays null.
            Assert.True(Tools.DB_BeginTransaction(true, Connection, null, ref CeTrans, ref Trans, 0));
            Assert.True(Tools.RunSQLCommand("DELETE [OA_Users]", Connection, 0, false, CeTrans));
            Assert.True(Tools.RunSQLCommand("INSERT INTO [OA_Rows] ([OA_UsersID],[Code]) VALUES (1, 'A1')", Connection, 0, false, CeTrans));
            // Read inside the same transaction, the delete is already visible as a count of 0.
            Assert.Equal("0", Tools.GetValue("SELECT COUNT(*) FROM [OA_Users]", Connection, null, 0, CeTrans));

            Assert.True(Tools.DB_RollbackTransaction(true, ref CeTrans, ref Trans));

            // After rollback the seeded user is back and the inserted row is gone.
            Assert.Equal("1", Tools.GetValue("SELECT COUNT(*) FROM [OA_Users]", Connection, null));
            Assert.Equal("0", Tools.GetValue("SELECT COUNT(*) FROM [OA_Rows]", Connection, null));
        }

        [Fact]
        public void SaveOneToMany_DuplicateValueIsReportedWithItsColumn()
        {
            SetKeyLoggedIn();
            Assert.True(Tools.RunSQLCommand("INSERT INTO [OA_Rows] ([OA_UsersID],[Code]) VALUES (1, 'A1')", Connection, 0, false, null));
            DataTable Main = new DataTable();
            // WHERE 1=2 returns no rows but all the columns, so new rows can be added with the
            // table's shape.
            Tools.FillDataTableFromDatabase("SELECT * FROM [OA_Users] WHERE 1=2", Main, Connection);
            Main.Rows.Add(Main.NewRow());
            Main.Rows[0]["Name"] = "Second";
            DataTable Children = new DataTable();
            Tools.FillDataTableFromDatabase("SELECT * FROM [OA_Rows] WHERE 1=2", Children, Connection);
            // Key placeholder 0, user 0 and Code 'A1', which already exists, so the unique index
            // is broken.
            Children.Rows.Add(0, 0, "A1");
            // Entries follow the order of the data tables: master first, detail second.
            DORVOTRO_Tools.SaveDataToDatabasestruct[] DataStruct = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            DataStruct[0].TableName = "OA_Users";
            DataStruct[0].ID_FieldName = "OA_UsersID";
            DataStruct[1].TableName = "OA_Rows";
            DataStruct[1].ID_FieldName = "OA_RowsID";
            int ID = 0;

            // The save must fail on the child row's duplicate Code.
            Assert.False(Tools.SaveOneToManyDataToDatabase(0, ref ID, -1, "Name", DataStruct, new DataTable[] { Main, Children }, Connection, null, null, null, 0, false, 1, "Test"));

            Assert.Equal(51109, Tools.ErrorNumber);
            // The description carries the message between <T> markers, the column and value in
            // "[<T>Code</T>] = [A1]" form, and 25016 in brackets.
            Assert.Contains("<T>A duplicate value cannot be inserted.</T>", Tools.ErrorDescription);
            Assert.Contains("[<T>Code</T>] = [A1]", Tools.ErrorDescription);
            Assert.Contains("[25016]", Tools.ErrorDescription);
            // The master row "Second" does not remain either: OA_Users still holds only the seeded
            // row.
            Assert.Equal("1", Tools.GetValue("SELECT COUNT(*) FROM [OA_Users]", Connection, null));
        }

        // What SQL Server / SQL CE do that the code's queries rest on: a CAST column has the CAST's type, = on text
        // ignores trailing spaces, and INFORMATION_SCHEMA still reads past a view that no longer compiles.
        [Fact]
        public void FillDataTable_CastColumnsTrailingSpacesAndABrokenView()
        {
            DataTable Table = new DataTable();
            // The stored name has no trailing spaces, but the literal has two, and the row must
            // still be found; CAST of ID 1 as bit must come back as a bool true.
            Assert.True(Tools.FillDataTableFromDatabase("SELECT CAST([OA_UsersID] AS bit) AS [Flag] FROM [OA_Users] WHERE [Name] = N'Адміністратор  '", Table, Connection), Tools.ErrorDescription);
            Assert.True((bool)Table.Rows[0]["Flag"]);
            // One command holds three statements and leaves the view Broken pointing at a dropped
            // table.
            Assert.True(Tools.RunSQLCommand("CREATE TABLE [Gone] ([A] int); CREATE VIEW [Broken] AS SELECT [A] FROM [Gone]; DROP TABLE [Gone]", Connection, 0, false, null), Tools.ErrorDescription);
            // 7 is the number of columns OA_Users was created with, and the query must still
            // succeed with the broken view present.
            Assert.Equal("7", Tools.GetValue("SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'OA_Users'", Connection, null));
        }
    }
}
