using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalmeBex;

namespace Tests
{
    // A program's main window (install/JaldaDor.exe or BralaDex.exe, ForMain) started as its users start it, behind the
    // licence check: the libraries of the install folder lie beside the test host, where the program loads them from
    // (Application.StartupPath), and Data/ holds one database made from a template, which the start opens by itself.
    // Every modal window that comes up (a message, an error, a dialog) is closed and its text kept in Messages,
    // unless the test's Answer handles it.
    sealed class MainWindow : IDisposable
    {
        public static readonly string InstallFolder = FindInstallFolder();
        public readonly Form Form;
        public readonly List<string> Messages = new List<string>();
        // A test's own answer to a dialog: true when it handled the dialog, which is then neither closed nor kept.
        public Func<Form, bool> Answer;
        public readonly string DatabaseName = "MainWindow_" + Guid.NewGuid().ToString("N");
        readonly Timer CloseDialogs = new Timer() { Interval = 300 };
        readonly HashSet<Form> Closed = new HashSet<Form>();

        static string FindInstallFolder()
        {
            string Folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(Folder, "install", "InitDatabaseEntrepreneurialGe.sdf")))
                Folder = Path.GetDirectoryName(Folder.TrimEnd(Path.DirectorySeparatorChar));
            return Path.Combine(Folder, "install");
        }

        // The file of a database of Data/ beside the program.
        public static string DataFile(string Name)
        {
            return Path.Combine(Application.StartupPath, "Data", Name + ".sdf");
        }

        // The state a successful key login with every module leaves.
        public static void KeyLoggedIn()
        {
            KeyState.LoggedIn();
            foreach (string Module in new[] { "LicenseProgramming", "LicenseManufacturing", "LicenseManagerialAccounting", "LicenseCreateTablesAndViews", "LicenseBudgetAccounting" })
                typeof(HASP_Tools).GetProperty(Module).SetValue(null, 1);
        }

        public MainWindow(string Program = "JaldaDor.exe", string Template = "InitDatabaseEntrepreneurialEn.sdf")
        {
            // a library that differs is replaced by a new file: the old one may be mapped by this process
            foreach (string File_ in Directory.GetFiles(InstallFolder))
            {
                string Beside = Path.Combine(Application.StartupPath, Path.GetFileName(File_));
                if (File.Exists(Beside) && File.ReadAllBytes(Beside).SequenceEqual(File.ReadAllBytes(File_)))
                    continue;
                File.Copy(File_, Beside + ".new", true);
                File.Delete(Beside);
                File.Move(Beside + ".new", Beside);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(DataFile(DatabaseName)));
            foreach (string Old in Directory.GetFiles(Path.GetDirectoryName(DataFile(DatabaseName)), "*.sdf"))
                File.Delete(Old);
            File.Copy(Path.Combine(InstallFolder, Template), DataFile(DatabaseName));
            File.Delete(Path.Combine(Application.StartupPath, "JaldaDorInterface_" + Environment.UserName + ".sdf"));
            Directory.SetCurrentDirectory(Application.StartupPath);
            CloseDialogs.Tick += delegate
            {
                Form Dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && !Closed.Contains(f));
                if (Dialog == null) return;
                Closed.Add(Dialog);
                if (Answer != null && Answer(Dialog)) return;
                Messages.Add(Text(Dialog));
                Dialog.BeginInvoke((Action)Dialog.Close);
            };
            CloseDialogs.Start();
            KeyLoggedIn();
            Form = (Form)Activator.CreateInstance(Assembly.LoadFrom(Path.Combine(InstallFolder, Program)).GetType(Path.GetFileNameWithoutExtension(Program) + ".ForMain", true));
            Form.Show();
            Application.DoEvents();
        }

        // A window's title and the texts it shows.
        static string Text(Form Dialog)
        {
            FieldInfo Message = Dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            string Texts = Message != null ? (string)Message.GetValue(Dialog) : "";
            foreach (Control Control in Controls(Dialog))
                if (Control is Label || Control is TextBoxBase)
                    Texts += " " + Control.Text;
            return Dialog.GetType().Name + ": " + Dialog.Text + ": " + Texts;
        }

        static IEnumerable<Control> Controls(Control Parent)
        {
            foreach (Control Child in Parent.Controls)
            {
                yield return Child;
                foreach (Control Inner in Controls(Child))
                    yield return Inner;
            }
        }

        public object Field(string Name)
        {
            return Field(Form, Name);
        }

        // A field of a screen or of the main window, by name.
        public static object Field(object Of, string Name)
        {
            return Of.GetType().GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Of);
        }

        // Calls a method of the main window as its own menus and task menu do.
        public object Call(string Method, params object[] Arguments)
        {
            KeyLoggedIn();
            object Result = Form.GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Form, Arguments);
            Application.DoEvents();
            return Result;
        }

        // Opens a screen through its task menu row, as a click on the row does; returns the screen.
        public Form Open(string FormName)
        {
            System.Data.DataTable Tasks = ((VELVETRO.DataTreeGridView)Field("dataTreeGridViewTasks")).SourceDataTable;
            Call("RealLaunchForm", Tasks.Rows.IndexOf(Tasks.Select("FormName = '" + FormName + "'")[0]));
            return Form.ActiveMdiChild;
        }

        public OA_BusinessObject.DataBase ActiveDatabase
        {
            get { return (OA_BusinessObject.DataBase)Field("ActiveDatabase"); }
        }

        public void Dispose()
        {
            CloseDialogs.Stop();
            // its screens and the pick lists or dialogs they left open go with it (a later test looks for shown windows)
            foreach (Form Child in Application.OpenForms.Cast<Form>().Where(Open => Open != Form).ToArray())
                Child.Dispose();
            ActiveDatabase.CloseDatabase();
            ActiveDatabase.Dispose();
            Form.Dispose();
            ((OA_InterfaceOptions.ORIS_Interface)Field(Form.GetType().Namespace == "BralaDex" ? "MyDORVOTRO_Interface" : "MyORIS_Interface")).InterfaceDBConnection.Close();
            HASP_Tools.HASP_LogOut();
            try { File.Delete(DataFile(DatabaseName)); } catch { }
        }
    }
}
