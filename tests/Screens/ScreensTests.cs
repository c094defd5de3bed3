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
            typeof(HASP_Tools).GetProperty("HaspExists").SetValue(null, true);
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

        // As FormGender.CallFormUpdate opens its editor and then shows the saved row (the list itself
        // cannot be built while VELVETRO's DataTreeGridView lacks its resources).
        [Fact]
        public void GenderEditor_SavesTheRecord_ThatTheListThenShows()
        {
            Gender MyGender = new Gender();
            DataTable List = new DataTable();
            Assert.True(MyGender.ListFillData(ActiveDatabase, ref List), Errors());

            FormGenderUpdate Editor = new FormGenderUpdate(0, 0, ActiveDatabase, null);
            WhenShown<FormGenderUpdate>(f =>
            {
                Member<TextBox>(f, "textBoxName").Text = "Neutral";
                Member<TextBox>(f, "textBoxCode").Text = "7";
                Member<Button>(f, "buttonOK").PerformClick();
            });
            Assert.Equal(DialogResult.OK, Editor.ShowDialog());

            DataRow NewRow = List.NewRow();
            NewRow[MyGender.IDFieldName] = Editor.ID;
            List.Rows.Add(NewRow);
            MyGender.ListSynchronizeOneRecord(ActiveDatabase, List, MyGender.ViewName, MyGender.IDFieldName, Editor.ID);
            Assert.Equal("Neutral", List.Rows[List.Rows.Count - 1]["Name"].ToString());
            Assert.True(MyGender.Get(Editor.ID, ActiveDatabase), Errors());
            Assert.Equal(7, MyGender.Code);
        }

        // The documents save without entries on No and stop the save on Cancel, which the lists' paste does not offer.
        [Fact]
        public void ManagerialEntryQuestion_AnswerNo_ReachesTheCaller()
        {
            FormManagerialEntryQuestion Question = new FormManagerialEntryQuestion("FormSupplyOperationUpdate", ActiveDatabase, null, false);
            Assert.False(Member<Button>(Question, "buttonClose").Visible);
            WhenShown<FormManagerialEntryQuestion>(f => Member<Button>(f, "buttonNo").PerformClick());
            Assert.Equal(DialogResult.No, Question.ShowDialog());
        }
    }
}
