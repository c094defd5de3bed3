using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalmeBex;
using JaldaDor;
using OA_BusinessObject;
using OA_InterfaceOptions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The screens that the lists and documents of JaldaDor open, driven as a user drives them (under
    /// Xvfb), on a copy of the database template opened as the program opens it, behind the licence check.
    /// </summary>
    [Collection("HASP_Tools")]
    public class ScreensTests : IDisposable
    {
        private readonly string DatabaseFile = Path.Combine(Path.GetTempPath(), "ScreensTests_" + Guid.NewGuid().ToString("N") + ".sdf");
        private readonly DataBase ActiveDatabase = new DataBase();

        public ScreensTests()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "install", "InitDatabaseEntrepreneurialEn.sdf")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            File.Copy(Path.Combine(dir, "install", "InitDatabaseEntrepreneurialEn.sdf"), DatabaseFile);
            // The state a successful key login leaves.
            KeyState.LoggedIn();
            typeof(HASP_Tools).GetProperty("LicenseProgramming").SetValue(null, 1);
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", ""), Errors());
        }

        public void Dispose()
        {
            foreach (Form Open in Application.OpenForms.Cast<Form>().ToArray()) Open.Dispose();
            ActiveDatabase.CloseDatabase();
            ActiveDatabase.Dispose();
            HASP_Tools.HASP_LogOut();
            try { File.Delete(DatabaseFile); } catch { }
        }

        private string Errors()
        {
            string Text = "";
            for (int i = 0; i < ActiveDatabase.ErrorsCount(); i++)
                Text += ActiveDatabase.ErrorNumber(i) + " " + ActiveDatabase.ErrorDescription(i) + " " + ActiveDatabase.ErrorComment(i) + "\n";
            return Text;
        }

        private static T Member<T>(object Owner, string Name)
        {
            return (T)Owner.GetType().GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Owner);
        }

        // Answers the next screen of type T once it is shown (inside the modal loop that opened it).
        private static void WhenShown<T>(Action<T> Answer) where T : Form
        {
            Timer MyTimer = new Timer { Interval = 50 };
            MyTimer.Tick += (s, e) =>
            {
                T Shown = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (Shown == null) return;
                MyTimer.Stop();
                Answer(Shown);
            };
            MyTimer.Start();
        }

        private static void Call(object Owner, string Name, params object[] Args)
        {
            Owner.GetType().GetMethod(Name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Owner, Args);
        }

        // The list's add action opens the editor, which saves through Gender; the list then shows the row.
        [Fact]
        public void GenderList_AddsThroughItsEditor_AndShowsTheNewRecord()
        {
            FormGender List = new FormGender(OAFormShowModeENUM.MDIChildForm, ActiveDatabase, null);
            WhenShown<FormGenderUpdate>(f =>
            {
                Member<TextBox>(f, "textBoxName").Text = "Neutral";
                Member<TextBox>(f, "textBoxCode").Text = "7";
                Member<Button>(f, "buttonOK").PerformClick();
            });

            Call(List, "CallFormUpdate", 0, false);

            DataTable Shown = Member<VELVETRO.DataTreeGridView>(List, "dataTreeGridView1").SourceDataTable;
            DataRow Row = Shown.Rows.Cast<DataRow>().Single(r => r["Name"].ToString() == "Neutral");
            Gender Saved = new Gender();
            Assert.True(Saved.Get(Convert.ToInt32(Row["OA_GenderID"]), ActiveDatabase), Errors());
            Assert.Equal(7, Saved.Code);
            List.Dispose();
        }

        // OK lets the trial balance go on past negative balances; Cancel stops it.
        [Fact]
        public void TrialBalance_NegativeBalancesAnswer_ReachesTheCalculation()
        {
            FormTrialBalance Screen = new FormTrialBalance(OAFormShowModeENUM.MDIChildForm, ActiveDatabase, null);
            TrialBalance Calculation = new TrialBalance();

            WhenShown<FormTrialBalanceNegativeBalances>(f => Member<Button>(f, "buttonClose").PerformClick());
            Call(Screen, "CheckNegativeBalanceReaction", Calculation, EventArgs.Empty);
            Assert.True(Calculation.CancelFurtherCalculations);

            WhenShown<FormTrialBalanceNegativeBalances>(f => Member<Button>(f, "buttonOK").PerformClick());
            Call(Screen, "CheckNegativeBalanceReaction", Calculation, EventArgs.Empty);
            Assert.False(Calculation.CancelFurtherCalculations);
            Screen.Dispose();
        }
    }
}
