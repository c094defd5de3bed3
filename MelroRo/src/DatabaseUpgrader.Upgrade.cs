/*
 * Brings an existing database up to the running system's version by running, oldest first, every
 * upgrade step whose target version is newer than the version stored in the database. Upgrade
 * first connects to an initial database and, if that fails, copies the connection errors into the
 * active database's error table. It then stops if another user is already running the upgrader.
 * Otherwise it opens one transaction, marks the current user as upgrader, runs the pending steps,
 * refreshes views, upgrades macros and records the new version. Only when all of these succeed
 * does it clear the marker, commit and finish the progress display; any failure returns false at
 * once.
 */
using System;
using System.Windows.Forms;
using System.Data;

using GalmeBex;
using OA_BusinessObject;

using OA_InterfaceTools;
using OA_InterfaceOptions;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Returns true only when every pending step, the view refresh, the macro upgrade, the
        /// version update and the commit have all been reached; every other path returns false. The
        /// order of work inside is fixed: connect, clear News, check for another upgrader, begin
        /// the transaction, set the marker, read the starting version, start progress, run the
        /// steps, then finish. The starting version is built with the Version(string) constructor,
        /// which takes two to four dot-separated numbers such as "7.0.0.9966".
        /// </summary>
        public Boolean Upgrade(DataBase pActiveDatabase, DORVOTRO_Interface pMyORIS_Interface)
        {
            // Both references are kept in fields so the step methods and helpers can reach the
            // database and the interface without parameters.
            ActiveDatabase = pActiveDatabase;
            // Kept in a field because the progress and status bar calls further down,
            // ProgressStart, ProgressFinish and SetStatusBarLabel, reach the interface through
            // this field rather than through the parameter.
            MyORIS_Interface = pMyORIS_Interface;

            // Please notice that we need sa!
            String initDBName = GenerateInitDBName();

            // The owner application is copied before connecting, so the connection attempt runs
            // with the same owner as the active database.
            InitDatabase.OwnerApp = pActiveDatabase.OwnerApp;
            // Connects to the initial database under the account the comment above names. On
            // failure the errors are copied across and the method returns before any transaction
            // or upgrader marker exists.
            if (InitDatabase.DatabaseConnection(initDBName, "sa", "", false, true, 128, 256, false, false, "", "") == false)
            {
                // InitDatabase keeps its own error table. Each row is copied into ActiveDatabase
                // so the caller finds connection errors where it looks for all other upgrade
                // errors. Numeric fields are parsed from their string form.
                foreach (DataRow mRow in InitDatabase.ErrorDataTable.Rows)
                {
                    // ErrorAdd is called once per row, in the row order of
                    // InitDatabase.ErrorDataTable. An empty table adds nothing, and the method
                    // still returns false below. Every column is read by name, so the table must
                    // carry all nine named columns; a missing column makes the DataRow indexer
                    // throw. The ErrorType integer is cast straight to ErrorTypeENUM. C# accepts
                    // any integer in such a cast, so a number with no named member is passed
                    // through unchanged. The last argument is always 0 here.
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.GetIntValue(mRow["ErrorNumber"].ToString()), mRow["Description"].ToString(),
                                            mRow["Comment"].ToString(), mRow["Command"].ToString(), (ErrorTypeENUM)MyORIS_Tools.GetIntValue(mRow["ErrorType"].ToString()),
                                            mRow["Source"].ToString(), mRow["Class"].ToString(), mRow["EntryPoint"].ToString(), mRow["ResourceDLL_ForTranslation"].ToString(), 0);
                }
                // When this returns, the caller has only the copied errors to go on. News, the
                // upgrader marker, the transaction and the progress display have not been touched
                // yet.
                return false;
            }

            // Cleared only after a successful connection. A failed connection returns earlier and
            // leaves News as it was.
            News.Clear();

            // This check runs before any transaction is begun. Returning here leaves nothing to
            // roll back and shows no progress.
            if (CheckOtherUserLoanchsUpgrader()) return false;

            // The transaction is opened before this user is marked as upgrader and before any step
            // runs, so the marker and all step changes share one transaction. Compact Edition and
            // full server connections each keep their own transaction reference, passed by ref.
            MyORIS_Tools.DB_BeginTransaction(ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                             ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // Marks this user only after the check above has found no other upgrader.
            SetCurrenctUserAsUpgrader();

            // Read once, before any step runs, and never reassigned in this method. Every check
            // below compares against this starting version, so one call runs all steps newer than
            // it in a single pass, oldest first.
            DataBaseVersion = new Version(ActiveDatabase.DataBaseVersion);
            // The progress display starts only after the transaction is open and the marker is
            // set. BreakProgress is called on every failure from here on.
            MyORIS_Interface.ProgressStart(45,"");


            // Steps must stay in ascending version order, because each step expects the schema the
            // earlier ones leave. A new step goes after the last check and before ViewFinalUpdate.
            // Example: starting at 6.0.0.5000, every step from 6.0.0.5128 onward runs, and the
            // 6.0.0.3080 to 6.0.0.4997 steps are skipped.
            if (DataBaseVersion.CompareTo(new Version("6.0.0.3080")) < 0)
            {
                // If any step reports failure, BreakProgress runs and the method returns false at
                // once. No later step runs, and the commit and ClearCurrenctUserAsUpgrader at the
                // end are not reached on this path.
                if (UpgradeTo_6_0_0_3080() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // CompareTo returns 0 for equal versions and the test is strictly less than, so a
            // database already at exactly 6.0.0.3304 skips this step. A database at 6.0.0.3080
            // skips the previous step for the same reason and runs this one.
            if (DataBaseVersion.CompareTo(new Version("6.0.0.3304")) < 0)
            {
                // Each step method is called at most once per Upgrade call, and only after every
                // earlier pending step has returned true. It therefore sees the schema as the
                // previous steps left it inside the still open transaction.
                if (UpgradeTo_6_0_0_3304() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // DataBaseVersion is not updated after a step, so every check compares against the
            // same starting value. Example: starting at 6.0.0.3400, this check passes because 3400
            // < 3418. Every later check passes too, so 3418, 3433 and all newer steps run in
            // order.
            if (DataBaseVersion.CompareTo(new Version("6.0.0.3418")) < 0)
            {
                if (UpgradeTo_6_0_0_3418() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // A start between two targets runs only the later one. Example: at 6.0.0.3420 the 3418
            // check fails because 3420 > 3418, and this check passes because 3420 < 3433.
            if (DataBaseVersion.CompareTo(new Version("6.0.0.3433")) < 0)
            {
                if (UpgradeTo_6_0_0_3433() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // A stored version does not need a matching step. A database at 6.0.0.3500 lies
            // between the 3433 and 3738 targets. It skips 3433 and runs this step and everything
            // after it.
            if (DataBaseVersion.CompareTo(new Version("6.0.0.3738")) < 0)
            {
                if (UpgradeTo_6_0_0_3738() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // Version compares component by component: major, minor, build, then revision. Here
            // the first three are equal at 6, 0 and 0, so only the revision decides the outcome,
            // 3807 against the stored revision.
            if (DataBaseVersion.CompareTo(new Version("6.0.0.3807")) < 0)
            {
                if (UpgradeTo_6_0_0_3807() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // This check is evaluated only if the 3807 step succeeded or was skipped. A false from
            // that step has already returned from the method before this line.
            if (DataBaseVersion.CompareTo(new Version("6.0.0.3907")) < 0)
            {
                if (UpgradeTo_6_0_0_3907() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // Close targets still each get their own check. A start of exactly 6.0.0.3913 skips
            // this step because CompareTo gives 0, while the 3918 check below passes because 3913
            // < 3918.
            if (DataBaseVersion.CompareTo(new Version("6.0.0.3913")) < 0)
            {
                if (UpgradeTo_6_0_0_3913() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // For any start from 6.0.0.3913 through 6.0.0.3917, this is the first step that runs.
            // For any start below 3913, both this step and the one above run.
            if (DataBaseVersion.CompareTo(new Version("6.0.0.3918")) < 0)
            {
                if (UpgradeTo_6_0_0_3918() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.3939")) < 0)
            {
                if (UpgradeTo_6_0_0_3939() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // Each check builds a new Version from a literal string. The literal must parse as
            // numeric components, or the constructor throws at this point whatever the stored
            // version is.
            if (DataBaseVersion.CompareTo(new Version("6.0.0.4028")) < 0)
            {
                if (UpgradeTo_6_0_0_4028() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // For a start below 6.0.0.3080 every check in this method passes. The number of step
            // calls then equals the number of checks, and each is made in the order written.
            if (DataBaseVersion.CompareTo(new Version("6.0.0.4094")) < 0)
            {
                if (UpgradeTo_6_0_0_4094() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.4151")) < 0)
            {
                if (UpgradeTo_6_0_0_4151() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.4212")) < 0)
            {
                if (UpgradeTo_6_0_0_4212() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.4217")) < 0)
            {
                if (UpgradeTo_6_0_0_4217() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.4273")) < 0)
            {
                if (UpgradeTo_6_0_0_4273() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.4305")) < 0)
            {
                if (UpgradeTo_6_0_0_4305() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.4488")) < 0)
            {
                if (UpgradeTo_6_0_0_4488() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.4680")) < 0)
            {
                if (UpgradeTo_6_0_0_4680() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // With the example start of 6.0.0.5000, this check fails because 5000 > 4997, so
            // CompareTo is positive. The 5128 check below is the first to pass for that start.
            if (DataBaseVersion.CompareTo(new Version("6.0.0.4997")) < 0)
            {
                if (UpgradeTo_6_0_0_4997() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // A start of exactly 6.0.0.5128 skips this step. From the pair of neighbouring targets
            // 5128 and 5129, only the 5129 step then runs.
            if (DataBaseVersion.CompareTo(new Version("6.0.0.5128")) < 0)
            {
                if (UpgradeTo_6_0_0_5128() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // A target one revision above the previous one still needs its own check. Folding it
            // into the step above would run it for a start of exactly 6.0.0.5128, where this check
            // passes but the one above does not.
            if (DataBaseVersion.CompareTo(new Version("6.0.0.5129")) < 0)
            {
                if (UpgradeTo_6_0_0_5129() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.5205")) < 0)
            {
                if (UpgradeTo_6_0_0_5205() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.5252")) < 0)
            {
                if (UpgradeTo_6_0_0_5252() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.5277")) < 0)
            {
                if (UpgradeTo_6_0_0_5277() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.5278")) < 0)
            {
                if (UpgradeTo_6_0_0_5278() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.5313")) < 0)
            {
                if (UpgradeTo_6_0_0_5313() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.5335")) < 0)
            {
                if (UpgradeTo_6_0_0_5335() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.5478")) < 0)
            {
                if (UpgradeTo_6_0_0_5478() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.5631")) < 0)
            {
                if (UpgradeTo_6_0_0_5631() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // Like 5128 and 5129, the targets 5631 and 5632 differ by one revision. A start of
            // 6.0.0.5631 runs only this one of the two.
            if (DataBaseVersion.CompareTo(new Version("6.0.0.5632")) < 0)
            {
                if (UpgradeTo_6_0_0_5632() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.5775")) < 0)
            {
                if (UpgradeTo_6_0_0_5775() == false)
                {
                    BreakProgress();
                    return false;
                }
            }
            
            if (DataBaseVersion.CompareTo(new Version("6.0.0.5936")) < 0)
            {
                if (UpgradeTo_6_0_0_5936() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.6037")) < 0)
            {
                if (UpgradeTo_6_0_0_6037() == false)
                {
                    BreakProgress();
                    return false;
                }
            }
            
            if (DataBaseVersion.CompareTo(new Version("6.0.0.6038")) < 0)
            {
                if (UpgradeTo_6_0_0_6038() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.6176")) < 0)
            {
                if (UpgradeTo_6_0_0_6176() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.6214")) < 0)
            {
                if (UpgradeTo_6_0_0_6214() == false)
                {
                    BreakProgress();
                    return false;
                }
            }
            
            if (DataBaseVersion.CompareTo(new Version("6.0.0.6280")) < 0)
            {
                if (UpgradeTo_6_0_0_6280() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.6348")) < 0)
            {
                if (UpgradeTo_6_0_0_6348() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.6472")) < 0)
            {
                if (UpgradeTo_6_0_0_6472() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.6553")) < 0)
            {
                if (UpgradeTo_6_0_0_6553() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.6591")) < 0)
            {
                if (UpgradeTo_6_0_0_6591() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.6612")) < 0)
            {
                if (UpgradeTo_6_0_0_6612() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.6674")) < 0)
            {
                if (UpgradeTo_6_0_0_6674() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // The gap between targets has no meaning for the checks. A start anywhere from
            // 6.0.0.6674 to 6.0.0.6991 runs this step and every later one, and skips all earlier
            // ones.
            if (DataBaseVersion.CompareTo(new Version("6.0.0.6992")) < 0)
            {
                if (UpgradeTo_6_0_0_6992() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.7046")) < 0)
            {
                if (UpgradeTo_6_0_0_7046() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.7328")) < 0)
            {
                if (UpgradeTo_6_0_0_7328() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.7761")) < 0)
            {
                if (UpgradeTo_6_0_0_7761() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.7965")) < 0)
            {
                if (UpgradeTo_6_0_0_7965() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.8078")) < 0)
            {
                if (UpgradeTo_6_0_0_8078() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.8151")) < 0)
            {
                if (UpgradeTo_6_0_0_8151() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("6.0.0.8383")) < 0)
            {
                if (UpgradeTo_6_0_0_8383() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.0")) < 0)
            {
                if (UpgradeTo_7_0_0_0() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.650")) < 0)
            {
                if (UpgradeTo_7_0_0_650() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.744")) < 0)
            {
                if (UpgradeTo_7_0_0_744() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.800")) < 0)
            {
                if (UpgradeTo_7_0_0_800() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.878")) < 0)
            {
                if (UpgradeTo_7_0_0_878() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.930")) < 0)
            {
                if (UpgradeTo_7_0_0_930() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.1076")) < 0)
            {
                if (UpgradeTo_7_0_0_1076() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.1640")) < 0)
            {
                if (UpgradeTo_7_0_0_1640() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // Targets 1977 and 1986 are nine revisions apart. A start of 7.0.0.1980 skips this
            // step and runs the 1986 step below.
            if (DataBaseVersion.CompareTo(new Version("7.0.0.1977")) < 0)
            {
                if (UpgradeTo_7_0_0_1977() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.1986")) < 0)
            {
                if (UpgradeTo_7_0_0_1986() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.2150")) < 0)
            {
                if (UpgradeTo_7_0_0_2150() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.2301")) < 0)
            {
                if (UpgradeTo_7_0_0_2301() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.2755")) < 0)
            {
                if (UpgradeTo_7_0_0_2755() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.3211")) < 0)
            {
                if (UpgradeTo_7_0_0_3211() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.3531")) < 0)
            {
                if (UpgradeTo_7_0_0_3531() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.4130")) < 0)
            {
                if (UpgradeTo_7_0_0_4130() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.4191")) < 0)
            {
                if (UpgradeTo_7_0_0_4191() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // The three targets 4336, 4345 and 4357 form a close run. A start of 7.0.0.4340 skips
            // only the first of them.
            if (DataBaseVersion.CompareTo(new Version("7.0.0.4336")) < 0)
            {
                if (UpgradeTo_7_0_0_4336() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.4345")) < 0)
            {
                if (UpgradeTo_7_0_0_4345() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.4357")) < 0)
            {
                if (UpgradeTo_7_0_0_4357() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.4417")) < 0)
            {
                if (UpgradeTo_7_0_0_4417() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.4470")) < 0)
            {
                if (UpgradeTo_7_0_0_4470() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.4576")) < 0)
            {
                if (UpgradeTo_7_0_0_4576() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.4747")) < 0)
            {
                if (UpgradeTo_7_0_0_4747() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.4796")) < 0)
            {
                if (UpgradeTo_7_0_0_4796() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.4875")) < 0)
            {
                if (UpgradeTo_7_0_0_4875() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.4966")) < 0)
            {
                if (UpgradeTo_7_0_0_4966() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.5190")) < 0)
            {
                if (UpgradeTo_7_0_0_5190() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.5313")) < 0)
            {
                if (UpgradeTo_7_0_0_5313() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.5654")) < 0)
            {
                if (UpgradeTo_7_0_0_5654() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.5953")) < 0)
            {
                if (UpgradeTo_7_0_0_5953() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.6058")) < 0)
            {
                if (UpgradeTo_7_0_0_6058() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.6272")) < 0)
            {
                if (UpgradeTo_7_0_0_6272() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.6603")) < 0)
            {
                if (UpgradeTo_7_0_0_6603() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // The 6819 and 6820 targets are adjacent. A start of exactly 7.0.0.6819 runs only the
            // 6820 step of the pair.
            if (DataBaseVersion.CompareTo(new Version("7.0.0.6819")) < 0)
            {
                if (UpgradeTo_7_0_0_6819() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.6820")) < 0)
            {
                if (UpgradeTo_7_0_0_6820() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.6835")) < 0)
            {
                if (UpgradeTo_7_0_0_6835() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.6856")) < 0)
            {
                if (UpgradeTo_7_0_0_6856() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.6905")) < 0)
            {
                if (UpgradeTo_7_0_0_6905() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.6971")) < 0)
            {
                if (UpgradeTo_7_0_0_6971() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.6991")) < 0)
            {
                if (UpgradeTo_7_0_0_6991() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.7080")) < 0)
            {
                if (UpgradeTo_7_0_0_7080() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.7092")) < 0)
            {
                if (UpgradeTo_7_0_0_7092() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.7103")) < 0)
            {
                if (UpgradeTo_7_0_0_7103() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.7171")) < 0)
            {
                if (UpgradeTo_7_0_0_7171() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // All steps from here on run inside the same transaction that was opened before the
            // first check. Their changes are committed together with those of the earlier steps,
            // or not committed by this method at all.
            if (DataBaseVersion.CompareTo(new Version("7.0.0.7366")) < 0)
            {
                if (UpgradeTo_7_0_0_7366() == false)
                {
                    BreakProgress();
                    return false;
                }
            }


            // Two targets, 7366 and 7379, lie close together. A start of 7.0.0.7370 runs this one,
            // then every later step.
            if (DataBaseVersion.CompareTo(new Version("7.0.0.7379")) < 0)
            {
                if (UpgradeTo_7_0_0_7379() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.7528")) < 0)
            {
                if (UpgradeTo_7_0_0_7528() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.7544")) < 0)
            {
                if (UpgradeTo_7_0_0_7544() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.7653")) < 0)
            {
                if (UpgradeTo_7_0_0_7653() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.7755")) < 0)
            {
                if (UpgradeTo_7_0_0_7755() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.7864")) < 0)
            {
                if (UpgradeTo_7_0_0_7864() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.7893")) < 0)
            {
                if (UpgradeTo_7_0_0_7893() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.7926")) < 0)
            {
                if (UpgradeTo_7_0_0_7926() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8073")) < 0)
            {
                if (UpgradeTo_7_0_0_8073() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8081")) < 0)
            {
                if (UpgradeTo_7_0_0_8081() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8095")) < 0)
            {
                if (UpgradeTo_7_0_0_8095() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8160")) < 0)
            {
                if (UpgradeTo_7_0_0_8160() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8260")) < 0)
            {
                if (UpgradeTo_7_0_0_8260() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8330")) < 0)
            {
                if (UpgradeTo_7_0_0_8330() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8393")) < 0)
            {
                if (UpgradeTo_7_0_0_8393() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8444")) < 0)
            {
                if (UpgradeTo_7_0_0_8444() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8495")) < 0)
            {
                if (UpgradeTo_7_0_0_8495() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8534")) < 0)
            {
                if (UpgradeTo_7_0_0_8534() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8614")) < 0)
            {
                if (UpgradeTo_7_0_0_8614() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // The targets 8734, 8745, 8751 and 8760 are close together. A start of 7.0.0.8750
            // skips the first two and runs 8751, 8760 and all later steps.
            if (DataBaseVersion.CompareTo(new Version("7.0.0.8734")) < 0)
            {
                if (UpgradeTo_7_0_0_8734() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8745")) < 0)
            {
                if (UpgradeTo_7_0_0_8745() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8751")) < 0)
            {
                if (UpgradeTo_7_0_0_8751() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8760")) < 0)
            {
                if (UpgradeTo_7_0_0_8760() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8808")) < 0)
            {
                if (UpgradeTo_7_0_0_8808() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8812")) < 0)
            {
                if (UpgradeTo_7_0_0_8812() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8850")) < 0)
            {
                if (UpgradeTo_7_0_0_8850() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8953")) < 0)
            {
                if (UpgradeTo_7_0_0_8953() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.8964")) < 0)
            {
                if (UpgradeTo_7_0_0_8964() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9040")) < 0)
            {
                if (UpgradeTo_7_0_0_9040() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9062")) < 0)
            {
                if (UpgradeTo_7_0_0_9062() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9099")) < 0)
            {
                if (UpgradeTo_7_0_0_9099() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9168")) < 0)
            {
                if (UpgradeTo_7_0_0_9168() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9204")) < 0)
            {
                if (UpgradeTo_7_0_0_9204() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9221")) < 0)
            {
                if (UpgradeTo_7_0_0_9221() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9267")) < 0)
            {
                if (UpgradeTo_7_0_0_9267() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // A start of 7.0.0.9267 skips the 9267 step because CompareTo gives 0. It runs this
            // one because 9267 < 9271.
            if (DataBaseVersion.CompareTo(new Version("7.0.0.9271")) < 0)
            {
                if (UpgradeTo_7_0_0_9271() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9292")) < 0)
            {
                if (UpgradeTo_7_0_0_9292() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9349")) < 0)
            {
                if (UpgradeTo_7_0_0_9349() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9358")) < 0)
            {
                if (UpgradeTo_7_0_0_9358() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9395")) < 0)
            {
                if (UpgradeTo_7_0_0_9395() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9471")) < 0)
            {
                if (UpgradeTo_7_0_0_9471() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9540")) < 0)
            {
                if (UpgradeTo_7_0_0_9540() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9544")) < 0)
            {
                if (UpgradeTo_7_0_0_9544() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9637")) < 0)
            {
                if (UpgradeTo_7_0_0_9637() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9651")) < 0)
            {
                if (UpgradeTo_7_0_0_9651() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9666")) < 0)
            {
                if (UpgradeTo_7_0_0_9666() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9682")) < 0)
            {
                if (UpgradeTo_7_0_0_9682() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9724")) < 0)
            {
                if (UpgradeTo_7_0_0_9724() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9779")) < 0)
            {
                if (UpgradeTo_7_0_0_9779() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // Targets 9788 and 9791 differ by three. A start of 7.0.0.9789 or 7.0.0.9790 runs only
            // the 9791 step of the two.
            if (DataBaseVersion.CompareTo(new Version("7.0.0.9788")) < 0)
            {
                if (UpgradeTo_7_0_0_9788() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9791")) < 0)
            {
                if (UpgradeTo_7_0_0_9791() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9863")) < 0)
            {
                if (UpgradeTo_7_0_0_9863() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9904")) < 0)
            {
                if (UpgradeTo_7_0_0_9904() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9943")) < 0)
            {
                if (UpgradeTo_7_0_0_9943() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.9966")) < 0)
            {
                if (UpgradeTo_7_0_0_9966() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // Version compares each component as a number, not as text. 7.0.0.10037 is newer than
            // 7.0.0.9966 because 10037 > 9966, even though "1" sorts before "9" as a string.
            if (DataBaseVersion.CompareTo(new Version("7.0.0.10037")) < 0)
            {
                // The revisions now have five digits. A stored value such as 7.0.0.9999 passes
                // this check because 9999 < 10037, and it passes every later one too.
                if (UpgradeTo_7_0_0_10037() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // A start of exactly 7.0.0.10037 skips the step above, since CompareTo gives 0. It
            // runs this one because 10037 < 10065.
            if (DataBaseVersion.CompareTo(new Version("7.0.0.10065")) < 0)
            {
                if (UpgradeTo_7_0_0_10065() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.10101")) < 0)
            {
                if (UpgradeTo_7_0_0_10101() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // Targets 10127 and 10133 differ by six. A start of 7.0.0.10130 runs this step's
            // neighbour at 10133 but not this one.
            if (DataBaseVersion.CompareTo(new Version("7.0.0.10127")) < 0)
            {
                if (UpgradeTo_7_0_0_10127() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.10133")) < 0)
            {
                if (UpgradeTo_7_0_0_10133() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.10156")) < 0)
            {
                if (UpgradeTo_7_0_0_10156() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            if (DataBaseVersion.CompareTo(new Version("7.0.0.10173")) < 0)
            {
                // This is the last step check. A database already at 7.0.0.10173 or higher skips
                // every step and goes straight to the view refresh, macro upgrade and version
                // update below.
                if (UpgradeTo_7_0_0_10173() == false)
                {
                    BreakProgress();
                    return false;
                }
            }

            // Views are refreshed after all schema steps, so they are built against the final
            // table layout. This runs even when no version step was pending.
            if (ViewFinalUpdate() == false)
            {
                // A view refresh failure is handled like a step failure, so the macro upgrade, the
                // version update and the commit are not reached.
                BreakProgress();
                return false;
            }

            // Macros are upgraded after the views are refreshed, and on every call, whatever the
            // starting version.
            if (ForceAllMacroUpgrade() == false)
            {
                // ForceAllMacroUpgrade runs inside the same open transaction as the steps and the
                // view refresh. On success its changes are committed together with theirs below.
                BreakProgress();
                return false;
            }
            
            // The stored version is set to the running system's version only after every step, the
            // view refresh and the macro upgrade have succeeded. A failed run therefore does not
            // record the new version in this method.
            if (Upgrade_DatabaseVersion(ActiveDatabase.SystemVersion) == false)
            {
                // The value written is ActiveDatabase.SystemVersion rather than any of the step
                // targets above. The recorded version therefore follows the running system even
                // when no step was pending.
                BreakProgress();
                // Like every other failure after ProgressStart, this one calls BreakProgress
                // before returning false. ProgressFinish is only reached on the success path.
                return false;
            }
            
            // The upgrader marker is cleared before the commit, inside the same transaction, so
            // the committed state does not keep this user marked.
            ClearCurrenctUserAsUpgrader();

            // This is the only commit in the method. Everything from BeginTransaction above up to
            // here, including the upgrader marker, becomes durable together.
            MyORIS_Tools.DB_CommitTransaction(false, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            
            // Reached only when every step has succeeded and the commit has run. The status bar
            // label is then emptied.
            MyORIS_Interface.ProgressFinish();
            // The status bar text is emptied only here, after ProgressFinish, at the end of the
            // success path. The failure paths above return before this call.
            MyORIS_Interface.SetStatusBarLabel("");
            // True means every stage succeeded, the upgrader marker was cleared and the commit
            // call was made.
            return true;
        }
    }
}
