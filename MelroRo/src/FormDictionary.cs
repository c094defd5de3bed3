/*
 * Loads the entries of a chosen resx file into a two-column Key/Value table, shows them in an
 * editable grid, and writes them back merged with what the target resx file already holds. Init
 * builds the table, binds it to the grid and turns on the grid's features. The grid's import and
 * export events are intercepted: BeforeImport reads the resx file itself, and BeforeExport picks a
 * time-stamped target name and calls UpdateResourceFile. Insert, update and delete events mark the
 * dirty tracker, which import, save and closing check or clear. The tracker is created only in the
 * Load handler, so every handler that touches it depends on Load having run first.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace MelroRo
{
    /// <summary>
    /// Edits translation key/value pairs loaded from resx files and saves them back, merged into a
    /// chosen resx file.
    /// </summary>
    public class FormDictionary : Form
    {
        /// <summary>
        /// Comes from the constructor and is passed to the grid binding and to ShowErrorMessage.
        /// Its EnableLaunchGCC setting decides whether a collection is forced when the form closes.
        /// </summary>
        private DataBase ActiveDatabase;//Активная база данных
        // Class to host the ORIS interface
        private ORIS_Interface MyORIS_Interface;
        // Application resource
        private ResourceManager LocRM;
        /// <summary>
        /// Read only in Init, to decide whether the saved sort is loaded.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Owned by this form and disposed in FormClosed, after FormClosing has used it to save
        /// settings.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Filled only by the resx import. Edits and saves work on the grid's SourceDataTable.
        /// </summary>
        private DataTable Dictiona = new DataTable();
        /// <summary>
        /// Starts empty. Import sets it to the chosen file's name without extension, and every
        /// export rewrites it with a time stamp. Both dialogs use it as their default file name.
        /// </summary>
        private String MacroName = "";
        /// <summary>
        /// Null until FormResource_Load runs. AfterInsert, AfterUpdate and AfterDelete are the only
        /// handlers that set it dirty.
        /// </summary>
        private ClassFormDirtyTracker _dirtyTracker;
        //Переменная определения источника данных для рефреш грида
        private bool SetRefresh;

        /// <summary>
        /// Sort expression of the grid. It is updated by AfterConstructSort and saved on closing in
        /// every mode, but it is read back only in MDI document mode.
        /// </summary>
        private String SORT_String = "";

        private IContainer components;
        private DataTreeGridView dataTreeGridView1;
        private OpenFileDialog openFileDialog1;
        /// <summary>
        /// SaveTempFile uses this dialog's FileName as its target path. The export handler builds
        /// its own local dialog instead.
        /// </summary>
        private SaveFileDialog saveFileDialog1;
        private ToolStrip toolStripTools;
        private ToolStripSplitButton toolStripButtonPrint;
        private ToolStripButton toolStripButtonFined;
        private ToolStripSplitButton toolStripButtonSort;
        private ToolStripSplitButton toolStripButtonFilter;
        private ToolStripSplitButton toolStripButtonStyle;
        private ToolStripButton toolStripButtonExport;
        private ToolStripButton toolStripButtonRecordLog;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButtonRefresh;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSplitButton toolStripButtonDrillDown;
        private ToolStrip toolStripAction;
        private ToolStripButton toolStripButtonAddNewRecord;
        private ToolStripButton toolStripButtonAddChild;
        private ToolStripButton toolStripButtonUpdate;
        private ToolStripButton toolStripButtonDeleteRecord;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton toolStripButtonCopy;
        private ToolStripButton toolStripButtonPaste;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem addRecordToolStripMenuItem;
        private ToolStripMenuItem addChildToolStripMenuItem;
        private ToolStripMenuItem updateToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem finedToolStripMenuItem;
        private ToolStripMenuItem filterToolStripMenuItem;
        private ToolStripMenuItem sortToolStripMenuItem;
        private ToolStripMenuItem styleToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem recordLogToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator51;
        private ToolStripMenuItem drillDownToolStripMenuItem;
        private ToolStripMenuItem formOptionsToolStripMenuItem;
        private ToolStripButton toolStripButtonImport;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem parametersToolStripMenuItem;

        /// <summary>
        /// The collaborators are stored before Init runs, because Init reads the show mode, the
        /// interface and the database.
        /// </summary>
        public FormDictionary(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, ORIS_Interface pORIS_Interface)
        {
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            MyORIS_Interface = pORIS_Interface;
            // Must come before Init, which configures dataTreeGridView1 and passes it the two
            // toolbars created here.
            InitializeComponent();
            Init();
        }

        private void Init()
        {
            // Other show modes start with no saved sort.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Reads the same "CurrentSort" key, under the form's Name, that FormClosing
                // writes. The default is an empty sort.
                this.SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name, "", MyORIS_Interface, true);
            }

            // Create the DataTable that holds the data.
            Dictiona.Columns.Add("Key", typeof(string));
            // The names "Key" and "Value" must match the field description rows, the import loop,
            // converToUpper and UpdateResourceFile.
            Dictiona.Columns.Add("Value", typeof(string));

            // These flags turn on the grid's editing, styling, sorting, finding, import, export
            // and refresh features. Import and export are then taken over by the BeforeImport and
            // BeforeExport handlers.
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableRefresh = true;

            DataTable FieldDescriptionTable = new DataTable();
            // The table's columns are filled in through the ref argument. Each row added below
            // supplies 12 values in that column order, and Rows.Add throws if a row has more
            // values than the table has columns.
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref FieldDescriptionTable);

            //In field description table I fill
            FieldDescriptionTable.Rows.Add(new object[] { "Key", "Key", "Original", "", "", "", false, false, false, false, false, 10 });
            // The first row labels Key as "Original" and this row labels Value as "Translated".
            // The remaining values are the same in both rows.
            FieldDescriptionTable.Rows.Add(new object[] { "Value", "Value", "Translated", "", "", "", false, false, false, false, false, 10 });

            // Must follow the column and field description setup, since the grid binds to both
            // here.
            dataTreeGridView1.SetDataSourse(Dictiona, ActiveDatabase, FieldDescriptionTable, Name, Name, MyORIS_Interface,
                "", SORT_String, toolStripAction, toolStripTools, null, "");

            // The returned ResourceManager is kept in LocRM. The form instance and this assembly's
            // full name are passed in.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);

            Cursor.Current = Cursors.Default;
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Reads every entry already at path, adds the grid rows, then rewrites the whole file from
        /// that map. When a key is already in the map, Hashtable.Add throws and the empty catch
        /// drops the grid's value, so the file's value is kept. Among duplicate grid keys the first
        /// one wins.
        /// </summary>
        public void UpdateResourceFile(DataTable data, String path)
        {
            // The progress bar is sized to a single step. The ProgressFinish call below ends it.
            MyORIS_Interface.ProgressStart(1, "");
            // Keys are strings compared with the default case-sensitive comparer, so "Title" and
            // "title" are kept as two entries.
            Hashtable MyDictionary = new Hashtable();

            ResXResourceReader reader = new ResXResourceReader(path);

            //  Получаем все ключи и значения из выбраного ресурсного файла 
            if (reader != null)
            {
                // A missing or unreadable file throws during enumeration and is ignored. Entries
                // read before the failure stay, and the file is then written from those plus the
                // grid rows.
                try
                {
                    reader.GetEnumerator();

                    foreach (DictionaryEntry d in reader)
                    {
                        // Every value is stored as a string, so a non-string resource is written
                        // back as its ToString text. A null value becomes an empty string.
                        if (d.Value == null)
                        {
                            MyDictionary.Add(d.Key.ToString(), "");
                        }
                        else
                        {
                            MyDictionary.Add(d.Key.ToString(), d.Value.ToString());
                        }
                    }
                }
                catch
                {
                }

                // Reached whether or not enumeration threw, because the catch above swallows the
                // exception.
                reader.Close();
            }

            //  Проверяем на наличие ключей из дата тейбл в выбраном словаре 
            foreach (DataRow row in data.Rows)
            {
                if (!MyDictionary.ContainsKey(row))
                {
                    try
                    {
                        // Column lookup by name falls back to a case-insensitive match, so "key"
                        // finds the Key column. DBNull cells give "" through ToString, so a new
                        // row left blank is written under the empty key.
                        MyDictionary.Add(row["key"].ToString(), row["Value"].ToString());
                    }
                    catch
                    {
                    }
                }
            }

            // И наконец записываем все в словарь

            ResXResourceWriter resx = new ResXResourceWriter(path);
            // Hashtable order is unspecified, so the entry order of the written file does not
            // follow the source file or the grid.
            foreach (string item in MyDictionary.Keys)
            {
                // Each value in the map is a string, so each entry is written as a string
                // resource.
                resx.AddResource(item, MyDictionary[item]);
            }
            // Generate writes every added entry to path and replaces the previous file. The reader
            // was already closed above, so the same path can be read and then rewritten.
            resx.Generate();
            resx.Close();
            MyORIS_Interface.ProgressFinish();
            // Reached only if writing succeeded; an exception from Generate or Close leaves the
            // form marked dirty and the progress bar started.
            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// Restores the saved size and options before creating the dirty tracker. The tracker is
        /// built only here, not in the constructor.
        /// </summary>
        private void FormResource_Load(object sender, EventArgs e)
        {
            //Work to get the size form
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyORIS_Interface);
            _dirtyTracker = new ClassFormDirtyTracker(this, "");
        }

        private void FormResource_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing stops if the user declines to lose unsaved changes. Sort, grid style and
            // form options are saved only when closing goes ahead.
            if ((_dirtyTracker.IsDirty))
            {
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, Text, false))
                {
                    e.Cancel = true;
                    return;
                }
            }

            //Work to memory form style
            MyVELVETRO_Tools.SetSetting("CurrentSort", Name, SORT_String, MyORIS_Interface);
            // Saves the grid's style before FormClosed disposes the grid.
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyORIS_Interface);
            // Reached only when nothing was dirty or the user agreed to discard the changes.
            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// Supplies the table the grid shows on a refresh. Any refresh outside the import, such as
        /// the Refresh button, gets the grid's current SourceDataTable, so edits are kept rather
        /// than reloaded.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            if ((SetRefresh))
            {
                e.pDatatable = Dictiona;
            }
            else
            {
                e.pDatatable = dataTreeGridView1.SourceDataTable;
            }
        }

        /// <summary>
        /// Together with AfterInsert and AfterDelete, this is what makes closing and importing ask
        /// before losing changes.
        /// </summary>
        private void dataTreeGridView1_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            _dirtyTracker.SetAsDirty();
        }

        //Function to import resource dictionary
        private void dataTreeGridView1_BeforeImport(object sender, BeforeImportArgs e)
        {
            // Always cancels the grid's built-in import; this handler does the loading itself,
            // including when the user declines or closes the dialog.
            e.Cancel = true;
            // When there are unsaved edits and the user declines, the handler returns and the grid
            // keeps its current rows.
            if ((_dirtyTracker.IsDirty))
            {
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, Text, false))
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Cleared before the dialog opens, so cancelling the dialog still leaves the current
            // rows marked as not dirty.
            _dirtyTracker.IsDirty = false;
            OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
            // Empty on the first import. Later it holds the last imported or exported name.
            OpenFileDialog1.FileName = MacroName;
            OpenFileDialog1.Title = "Import resx file.";
            OpenFileDialog1.Filter = "resx|*.resx";
            // The chosen name must already exist, so the reader below is always given an existing
            // path.
            OpenFileDialog1.CheckFileExists = true;

            // Any result other than Cancel goes ahead with loading.
            if (OpenFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                //возможно уже идет список
                if ((Text.IndexOf("- ") != -1))
                {
                    // A title that already holds a path keeps only the part before the first "- ".
                    // For example, "Dictionary- C:\a.resx" becomes "Dictionary- C:\b.resx" after
                    // importing C:\b.resx.
                    Text = Text.Substring(0, Text.IndexOf("- ")) + "- " + OpenFileDialog1.FileName;
                }
                else
                {
                    // On the first import, "Dictionary" becomes "Dictionary- " followed by the
                    // full path.
                    Text = Text + "- " + OpenFileDialog1.FileName;
                }

                // The name without extension, so "C:\x\Strings.ru.resx" gives "Strings.ru". It
                // also seeds the next import and export dialogs.
                MacroName = Path.GetFileNameWithoutExtension(OpenFileDialog1.FileName);

                // Clearing first makes an import replace the loaded rows instead of adding to
                // them.
                Dictiona.Clear();
                // The same reader is enumerated twice below: once to count the entries and once to
                // load them.
                ResXResourceReader reader = new ResXResourceReader(OpenFileDialog1.FileName);
                int count = 0;


                // This first pass only counts entries so the progress bar can be sized.
                foreach (DictionaryEntry item in reader)
                {
                    count++;
                }
                MyORIS_Interface.ProgressStart(count, "");


                foreach (DictionaryEntry item in reader)
                {
                    MyORIS_Interface.Progress(-1);
                    DataRow newRow = Dictiona.NewRow();
                    newRow["Key"] = item.Key.ToString();
                    // Unlike UpdateResourceFile, a null resource value is not mapped to "", so
                    // ToString throws here. A non-string value is stored as its ToString text.
                    newRow["Value"] = item.Value.ToString();
                    Dictiona.Rows.Add(newRow);
                    // Shows each key in the status bar as it is loaded. The label is cleared after
                    // the loop.
                    MyORIS_Interface.SetStatusBarLabel(newRow["Key"].ToString());
                }
                MyORIS_Interface.ProgressFinish();
                MyORIS_Interface.SetStatusBarLabel("");
                // The flag is true only for this refresh, so BeforeRefreshGrid hands the grid the
                // freshly loaded table. Every other refresh keeps the grid's own source.
                SetRefresh = true;
                dataTreeGridView1.RefreshGrid();
                SetRefresh = false;
            }
        }

        /// <summary>
        /// Replaces the grid's own export, because Cancel is set. The default file name is the stem
        /// of MacroName plus day-month-year-hour-minute with no zero padding. The stem is cut at
        /// the first "_", else at the first ".". For example, "Strings.ru" and "Strings_&lt;old
        /// stamp&gt;" both give "Strings_&lt;new stamp&gt;", so repeated exports do not pile up
        /// stamps.
        /// </summary>
        private void dataTreeGridView1_BeforeExport(object sender, BeforeExportArgs e)
        {
            e.Cancel = true;
            SaveFileDialog SaveFileDialog1 = new SaveFileDialog();

            // The "_" test comes first, so "a.b_c" is cut at index 3 and gives "a.b_" plus the
            // stamp, even though it also contains a ".".
            if ((MacroName.IndexOf("_") != -1))
            {
                // The stamp uses the 24-hour clock without padding, so 9:05 ends in "-9-5".
                MacroName = MacroName.Substring(0, MacroName.IndexOf("_")) + "_" + DateTime.Now.Day + "-" + DateTime.Now.Month + "-" + DateTime.Now.Year + "-" + DateTime.Now.Hour + "-" + DateTime.Now.Minute;
            }
            else if ((MacroName.IndexOf(".") != -1))
            {
                MacroName = MacroName.Substring(0, MacroName.IndexOf(".")) + "_" + DateTime.Now.Day + "-" + DateTime.Now.Month + "-" + DateTime.Now.Year + "-" + DateTime.Now.Hour + "-" + DateTime.Now.Minute;
            }
            else
            {
                // With no import yet, MacroName is empty and the name is just "_" plus the stamp.
                MacroName = MacroName + "_" + DateTime.Now.Day + "-" + DateTime.Now.Month + "-" + DateTime.Now.Year + "-" + DateTime.Now.Hour + "-" + DateTime.Now.Minute;
            }

            // MacroName itself keeps the stamped name, so it also seeds the next import and export
            // dialogs.
            SaveFileDialog1.FileName = MacroName;
            SaveFileDialog1.Title = "Export resx.";
            SaveFileDialog1.Filter = "resx|*.resx";
            // A new file name can be given. UpdateResourceFile then finds nothing to read there
            // and writes the grid rows alone.
            SaveFileDialog1.CheckFileExists = false;

            if (SaveFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                // A case-sensitive match anywhere in the chosen path turns on capitalisation. It
                // edits the grid's source table in place, so the grid keeps the changed values
                // after saving.
                if (SaveFileDialog1.FileName.IndexOf("RU_ToUpper") != -1)
                {
                    converToUpper(dataTreeGridView1.SourceDataTable);
                }

                // Saves the grid's SourceDataTable, which holds the user's edits. On success,
                // UpdateResourceFile clears the dirty flag.
                UpdateResourceFile(dataTreeGridView1.SourceDataTable, SaveFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Upper-cases only the first character of each Value, using ru-RU casing, and leaves the
        /// rest as is. For example, "привет мир" becomes "Привет мир". Empty and DBNull values give
        /// a length of 0 and are skipped.
        /// </summary>
        private void converToUpper(DataTable ResultDT)
        {
            // The culture is fixed, so the result does not depend on the user's regional settings.
            System.Globalization.CultureInfo ci_mi = System.Globalization.CultureInfo.GetCultureInfo("ru-RU");
            string Temp1;
            string Temp2;
            foreach (DataRow row in ResultDT.Rows)
            {
                if (row["Value"].ToString().Length > 0)
                {
                    Temp1 = row["Value"].ToString().Substring(0, 1);
                    Temp2 = Temp1.ToUpper(ci_mi);
                    // Assigning a value while iterating Rows is allowed, because no row is added
                    // or removed.
                    row["Value"] = Temp2 + row["Value"].ToString().Substring(1);
                }
            }
        }

        #region Discipline form tools

        /// <summary>
        /// Each toolbar button and its matching menu item below call the same grid method, so the
        /// two entry points behave the same way.
        /// </summary>
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        //Кнопка импорт
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            // The four true flags are passed unchanged to the grid's import form, as in the menu
            // handler below.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        //Пункт меню импрот
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        #endregion

        #region Menu Action

        /// <summary>
        /// Bound to F2 in the menu. The Update toolbar button below starts the same editing.
        /// </summary>
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        #endregion

        #region Tool Action

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        #endregion

        /// <summary>
        /// This button and the Parameters menu item both save through SaveTempFile, and both start
        /// hidden.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            SaveTempFile();
        }

        private void parametersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveTempFile();
        }

        /// <summary>
        /// Ensures a Temp folder under the startup path. If it cannot be created, the error is
        /// shown and nothing is written.
        /// </summary>
        private void SaveTempFile()
        {
            // The folder is built by appending "\Temp" to the startup path.
            String StartPach = Application.StartupPath;
            if (!Directory.Exists(StartPach + "\\Temp"))
            {
                try
                {
                    Directory.CreateDirectory(StartPach + "\\Temp");
                }
                catch (Exception ex)
                {
                    // Shows the full exception text, then returns before any file is written.
                    MessageBox.Show(ex.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }

            // Merges the grid's SourceDataTable into the dialog's file, as export does, but
            // without the capitalisation step.
            UpdateResourceFile(dataTreeGridView1.SourceDataTable, saveFileDialog1.FileName);
        }

        /// <summary>
        /// Stores the grid's latest sort expression. FormClosing saves it under "CurrentSort".
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            this.SORT_String = e.SortResult;
        }

        /// <summary>
        /// The toolbar button and the Insert-key menu item below both add a row through the grid.
        /// The AfterInsert event then marks the form dirty.
        /// </summary>
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// Removes the rows marked in the grid. AfterDelete then marks the form dirty.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void dataTreeGridView1_AfterInsert(object sender, AfterInsertArgs e)
        {
            _dirtyTracker.SetAsDirty();
        }

        private void dataTreeGridView1_AfterDelete(object sender, AfterDeleteArgs e)
        {
            _dirtyTracker.SetAsDirty();
        }

        /// <summary>
        /// Runs after FormClosing has saved sort, style and options, so disposing the tools and the
        /// grid here does not interfere with those saves.
        /// </summary>
        private void FormDictionary_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            dataTreeGridView1.Dispose();

            // A full collection is forced only when the database setting is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Disposes the components container when it is set, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Most toolbar and menu items start disabled, and both toolbars and the menu strip start
        /// hidden. Init hands the two toolbars to the grid in SetDataSourse. The grid's event
        /// subscriptions made here connect the import, export, refresh, sort and dirty-tracking
        /// handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.openFileDialog1 = new OpenFileDialog();
            this.saveFileDialog1 = new SaveFileDialog();
            this.dataTreeGridView1 = new DataTreeGridView();
            this.toolStripTools = new ToolStrip();
            this.toolStripButtonPrint = new ToolStripSplitButton();
            this.toolStripButtonFined = new ToolStripButton();
            this.toolStripButtonSort = new ToolStripSplitButton();
            this.toolStripButtonFilter = new ToolStripSplitButton();
            this.toolStripButtonStyle = new ToolStripSplitButton();
            this.toolStripButtonExport = new ToolStripButton();
            this.toolStripButtonImport = new ToolStripButton();
            this.toolStripButtonRecordLog = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.toolStripButtonRefresh = new ToolStripButton();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.toolStripButtonDrillDown = new ToolStripSplitButton();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripAction = new ToolStrip();
            this.toolStripButtonAddNewRecord = new ToolStripButton();
            this.toolStripButtonAddChild = new ToolStripButton();
            this.toolStripButtonUpdate = new ToolStripButton();
            this.toolStripButtonDeleteRecord = new ToolStripButton();
            this.toolStripSeparator11 = new ToolStripSeparator();
            this.toolStripButtonCopy = new ToolStripButton();
            this.toolStripButtonPaste = new ToolStripButton();
            this.menuStrip1 = new MenuStrip();
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.addRecordToolStripMenuItem = new ToolStripMenuItem();
            this.addChildToolStripMenuItem = new ToolStripMenuItem();
            this.updateToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator12 = new ToolStripSeparator();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this.toolsToolStripMenuItem = new ToolStripMenuItem();
            this.printToolStripMenuItem = new ToolStripMenuItem();
            this.finedToolStripMenuItem = new ToolStripMenuItem();
            this.filterToolStripMenuItem = new ToolStripMenuItem();
            this.sortToolStripMenuItem = new ToolStripMenuItem();
            this.styleToolStripMenuItem = new ToolStripMenuItem();
            this.exportToolStripMenuItem = new ToolStripMenuItem();
            this.importToolStripMenuItem = new ToolStripMenuItem();
            this.recordLogToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator51 = new ToolStripSeparator();
            this.drillDownToolStripMenuItem = new ToolStripMenuItem();
            this.formOptionsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.parametersToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripTools.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.BackColor = Color.Transparent;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = Cursors.Default;
            this.dataTreeGridView1.Dock = DockStyle.Fill;
            this.dataTreeGridView1.Location = new Point(0, 0);
            this.dataTreeGridView1.Margin = new Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new Size(487, 262);
            this.dataTreeGridView1.TabIndex = 0;
            this.dataTreeGridView1.BeforeExport += new BeforeExportEventHandler(this.dataTreeGridView1_BeforeExport);
            this.dataTreeGridView1.BeforeImport += new BeforeImportEventHandler(this.dataTreeGridView1_BeforeImport);
            this.dataTreeGridView1.AfterUpdate += new AfterUpdateEventHandler(this.dataTreeGridView1_AfterUpdate);
            this.dataTreeGridView1.AfterInsert += new AfterInsertEventHandler(this.dataTreeGridView1_AfterInsert);
            this.dataTreeGridView1.AfterDelete += new AfterDeleteEventHandler(this.dataTreeGridView1_AfterDelete);
            this.dataTreeGridView1.AfterConstructSort += new AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
            this.dataTreeGridView1.BeforeRefreshGrid += new BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            // 
            // toolStripTools
            // 
            this.toolStripTools.Dock = DockStyle.None;
            this.toolStripTools.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonPrint,
                this.toolStripButtonFined,
                this.toolStripButtonSort,
                this.toolStripButtonFilter,
                this.toolStripButtonStyle,
                this.toolStripButtonExport,
                this.toolStripButtonImport,
                this.toolStripButtonRecordLog,
                this.toolStripSeparator5,
                this.toolStripButtonRefresh,
                this.toolStripSeparator6,
                this.toolStripButtonDrillDown,
                this.toolStripButton1});
            this.toolStripTools.Location = new Point(171, 3);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new Size(299, 25);
            this.toolStripTools.TabIndex = 25;
            this.toolStripTools.Text = "Tools";
            this.toolStripTools.Visible = false;
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Enabled = false;
            this.toolStripButtonPrint.Image = MelroRo.Properties.Resources.Print;
            this.toolStripButtonPrint.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonPrint.MergeAction = MergeAction.Replace;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new Size(32, 22);
            this.toolStripButtonPrint.Text = "Print - Ctrl+P";
            // 
            // toolStripButtonFined
            // 
            this.toolStripButtonFined.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFined.Enabled = false;
            this.toolStripButtonFined.Image = MelroRo.Properties.Resources.Fined;
            this.toolStripButtonFined.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFined.MergeAction = MergeAction.Replace;
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Size = new Size(23, 22);
            this.toolStripButtonFined.Text = "Find - Ctrl+F";
            this.toolStripButtonFined.Click += new EventHandler(this.toolStripButtonFined_Click);
            // 
            // toolStripButtonSort
            // 
            this.toolStripButtonSort.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonSort.Image = MelroRo.Properties.Resources.SortAsc;
            this.toolStripButtonSort.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonSort.MergeAction = MergeAction.Replace;
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new Size(32, 22);
            this.toolStripButtonSort.Text = "Sort";
            this.toolStripButtonSort.ButtonClick += new EventHandler(this.toolStripButtonSort_ButtonClick);
            // 
            // toolStripButtonFilter
            // 
            this.toolStripButtonFilter.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Enabled = false;
            this.toolStripButtonFilter.Image = MelroRo.Properties.Resources.Filter;
            this.toolStripButtonFilter.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFilter.MergeAction = MergeAction.Replace;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new Size(32, 22);
            this.toolStripButtonFilter.Text = "Filter - Ctrl+T";
            // 
            // toolStripButtonStyle
            // 
            this.toolStripButtonStyle.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStyle.Enabled = false;
            this.toolStripButtonStyle.Image = MelroRo.Properties.Resources.Style;
            this.toolStripButtonStyle.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonStyle.MergeAction = MergeAction.Replace;
            this.toolStripButtonStyle.Name = "toolStripButtonStyle";
            this.toolStripButtonStyle.Size = new Size(32, 22);
            this.toolStripButtonStyle.Text = "Style - F10";
            this.toolStripButtonStyle.ButtonClick += new EventHandler(this.toolStripButtonStyle_ButtonClick);
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Enabled = false;
            this.toolStripButtonExport.Image = MelroRo.Properties.Resources.Export2;
            this.toolStripButtonExport.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonExport.MergeAction = MergeAction.Replace;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new Size(23, 22);
            this.toolStripButtonExport.Text = "Export";
            this.toolStripButtonExport.Click += new EventHandler(this.toolStripButtonExport_Click);
            // 
            // toolStripButtonImport
            // 
            this.toolStripButtonImport.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonImport.Enabled = false;
            this.toolStripButtonImport.Image = MelroRo.Properties.Resources.Import;
            this.toolStripButtonImport.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonImport.MergeAction = MergeAction.Replace;
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Size = new Size(23, 22);
            this.toolStripButtonImport.Text = "Import";
            this.toolStripButtonImport.Click += new EventHandler(this.toolStripButtonImport_Click);
            // 
            // toolStripButtonRecordLog
            // 
            this.toolStripButtonRecordLog.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRecordLog.Enabled = false;
            this.toolStripButtonRecordLog.Image = MelroRo.Properties.Resources.Log;
            this.toolStripButtonRecordLog.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonRecordLog.MergeAction = MergeAction.Replace;
            this.toolStripButtonRecordLog.Name = "toolStripButtonRecordLog";
            this.toolStripButtonRecordLog.Size = new Size(23, 22);
            this.toolStripButtonRecordLog.Text = "Record log";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.MergeAction = MergeAction.Replace;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(6, 25);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Image = MelroRo.Properties.Resources.Refresh;
            this.toolStripButtonRefresh.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonRefresh.MergeAction = MergeAction.Replace;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new Size(23, 22);
            this.toolStripButtonRefresh.Text = "Refresh - F5";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.MergeAction = MergeAction.Replace;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(6, 25);
            // 
            // toolStripButtonDrillDown
            // 
            this.toolStripButtonDrillDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDrillDown.Enabled = false;
            this.toolStripButtonDrillDown.Image = MelroRo.Properties.Resources.DrillDown;
            this.toolStripButtonDrillDown.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDrillDown.MergeAction = MergeAction.Replace;
            this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
            this.toolStripButtonDrillDown.Size = new Size(32, 22);
            this.toolStripButtonDrillDown.Text = "Drill down";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = MelroRo.Properties.Resources.SaveToDataBases;
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(23, 22);
            this.toolStripButton1.Text = "toolStripButton1";
            this.toolStripButton1.Visible = false;
            this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripAction
            // 
            this.toolStripAction.Dock = DockStyle.None;
            this.toolStripAction.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonAddNewRecord,
                this.toolStripButtonAddChild,
                this.toolStripButtonUpdate,
                this.toolStripButtonDeleteRecord,
                this.toolStripSeparator11,
                this.toolStripButtonCopy,
                this.toolStripButtonPaste});
            this.toolStripAction.Location = new Point(0, 2);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new Size(156, 25);
            this.toolStripAction.TabIndex = 24;
            this.toolStripAction.Text = "Action";
            this.toolStripAction.Visible = false;
            // 
            // toolStripButtonAddNewRecord
            // 
            this.toolStripButtonAddNewRecord.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewRecord.Enabled = false;
            this.toolStripButtonAddNewRecord.Image = MelroRo.Properties.Resources.New;
            this.toolStripButtonAddNewRecord.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAddNewRecord.MergeAction = MergeAction.Replace;
            this.toolStripButtonAddNewRecord.Name = "toolStripButtonAddNewRecord";
            this.toolStripButtonAddNewRecord.Size = new Size(23, 22);
            this.toolStripButtonAddNewRecord.Text = "Add record - Ins";
            this.toolStripButtonAddNewRecord.Click += new EventHandler(this.toolStripButtonAddNewRecord_Click);
            // 
            // toolStripButtonAddChild
            // 
            this.toolStripButtonAddChild.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddChild.Enabled = false;
            this.toolStripButtonAddChild.Image = MelroRo.Properties.Resources.AddChiled;
            this.toolStripButtonAddChild.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAddChild.MergeAction = MergeAction.Replace;
            this.toolStripButtonAddChild.Name = "toolStripButtonAddChild";
            this.toolStripButtonAddChild.Size = new Size(23, 22);
            this.toolStripButtonAddChild.Text = "Add child - Ctrl+Ins";
            // 
            // toolStripButtonUpdate
            // 
            this.toolStripButtonUpdate.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdate.Enabled = false;
            this.toolStripButtonUpdate.Image = MelroRo.Properties.Resources.Open;
            this.toolStripButtonUpdate.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonUpdate.MergeAction = MergeAction.Replace;
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Size = new Size(23, 22);
            this.toolStripButtonUpdate.Text = "Update - F2";
            this.toolStripButtonUpdate.Click += new EventHandler(this.toolStripButtonUpdate_Click);
            // 
            // toolStripButtonDeleteRecord
            // 
            this.toolStripButtonDeleteRecord.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteRecord.Enabled = false;
            this.toolStripButtonDeleteRecord.Image = MelroRo.Properties.Resources.x_transp;
            this.toolStripButtonDeleteRecord.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDeleteRecord.MergeAction = MergeAction.Replace;
            this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
            this.toolStripButtonDeleteRecord.Size = new Size(23, 22);
            this.toolStripButtonDeleteRecord.Text = "Delete record - Del";
            this.toolStripButtonDeleteRecord.Click += new EventHandler(this.toolStripButtonDeleteRecord_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.MergeAction = MergeAction.Replace;
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new Size(6, 25);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Enabled = false;
            this.toolStripButtonCopy.Image = MelroRo.Properties.Resources.Copy;
            this.toolStripButtonCopy.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonCopy.MergeAction = MergeAction.Replace;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new Size(23, 22);
            this.toolStripButtonCopy.Text = "Copy - (Ctrl+Shift+C) Ctrl+C";
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Enabled = false;
            this.toolStripButtonPaste.Image = MelroRo.Properties.Resources.Paste;
            this.toolStripButtonPaste.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonPaste.MergeAction = MergeAction.Replace;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new Size(23, 22);
            this.toolStripButtonPaste.Text = "Paste - Ctrl+V";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.editToolStripMenuItem,
                this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(487, 24);
            this.menuStrip1.TabIndex = 23;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.addRecordToolStripMenuItem,
                this.addChildToolStripMenuItem,
                this.updateToolStripMenuItem,
                this.deleteToolStripMenuItem,
                this.toolStripSeparator12,
                this.copyToolStripMenuItem,
                this.pasteToolStripMenuItem});
            this.editToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // addRecordToolStripMenuItem
            // 
            this.addRecordToolStripMenuItem.Enabled = false;
            this.addRecordToolStripMenuItem.Image = MelroRo.Properties.Resources.New;
            this.addRecordToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
            this.addRecordToolStripMenuItem.ShortcutKeys = Keys.Insert;
            this.addRecordToolStripMenuItem.Size = new Size(222, 22);
            this.addRecordToolStripMenuItem.Text = "Add record";
            this.addRecordToolStripMenuItem.Click += new EventHandler(this.addRecordToolStripMenuItem_Click);
            // 
            // addChildToolStripMenuItem
            // 
            this.addChildToolStripMenuItem.Enabled = false;
            this.addChildToolStripMenuItem.Image = MelroRo.Properties.Resources.AddChiled;
            this.addChildToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
            this.addChildToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.Insert)));
            this.addChildToolStripMenuItem.Size = new Size(222, 22);
            this.addChildToolStripMenuItem.Text = "Add child";
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Enabled = false;
            this.updateToolStripMenuItem.Image = MelroRo.Properties.Resources.Open;
            this.updateToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.ShortcutKeys = Keys.F2;
            this.updateToolStripMenuItem.Size = new Size(222, 22);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.Click += new EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Image = MelroRo.Properties.Resources.x_transp;
            this.deleteToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShortcutKeys = Keys.Delete;
            this.deleteToolStripMenuItem.Size = new Size(222, 22);
            this.deleteToolStripMenuItem.Text = "Delete record";
            this.deleteToolStripMenuItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new Size(219, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Image = MelroRo.Properties.Resources.Copy;
            this.copyToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.C)));
            this.copyToolStripMenuItem.Size = new Size(222, 22);
            this.copyToolStripMenuItem.Text = "Copy (Ctrl+Shift+C)";
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Image = MelroRo.Properties.Resources.Paste;
            this.pasteToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.V)));
            this.pasteToolStripMenuItem.Size = new Size(222, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.printToolStripMenuItem,
                this.finedToolStripMenuItem,
                this.filterToolStripMenuItem,
                this.sortToolStripMenuItem,
                this.styleToolStripMenuItem,
                this.exportToolStripMenuItem,
                this.importToolStripMenuItem,
                this.recordLogToolStripMenuItem,
                this.toolStripSeparator51,
                this.drillDownToolStripMenuItem,
                this.formOptionsToolStripMenuItem,
                this.toolStripSeparator1,
                this.parametersToolStripMenuItem});
            this.toolsToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new Size(48, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = MelroRo.Properties.Resources.Print;
            this.printToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.P)));
            this.printToolStripMenuItem.Size = new Size(170, 22);
            this.printToolStripMenuItem.Text = "Print";
            // 
            // finedToolStripMenuItem
            // 
            this.finedToolStripMenuItem.Enabled = false;
            this.finedToolStripMenuItem.Image = MelroRo.Properties.Resources.Fined;
            this.finedToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
            this.finedToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.F)));
            this.finedToolStripMenuItem.Size = new Size(170, 22);
            this.finedToolStripMenuItem.Text = "Find";
            this.finedToolStripMenuItem.Click += new EventHandler(this.finedToolStripMenuItem_Click);
            // 
            // filterToolStripMenuItem
            // 
            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = MelroRo.Properties.Resources.Filter;
            this.filterToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.T)));
            this.filterToolStripMenuItem.Size = new Size(170, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = MelroRo.Properties.Resources.SortAsc;
            this.sortToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new Size(170, 22);
            this.sortToolStripMenuItem.Text = "Sort";
            this.sortToolStripMenuItem.Click += new EventHandler(this.sortToolStripMenuItem_Click);
            // 
            // styleToolStripMenuItem
            // 
            this.styleToolStripMenuItem.Enabled = false;
            this.styleToolStripMenuItem.Image = MelroRo.Properties.Resources.Style;
            this.styleToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.ShortcutKeys = Keys.F10;
            this.styleToolStripMenuItem.Size = new Size(170, 22);
            this.styleToolStripMenuItem.Text = "Style";
            this.styleToolStripMenuItem.Click += new EventHandler(this.styleToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Image = MelroRo.Properties.Resources.Export2;
            this.exportToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new Size(170, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Enabled = false;
            this.importToolStripMenuItem.Image = MelroRo.Properties.Resources.Import1;
            this.importToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new Size(170, 22);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new EventHandler(this.importToolStripMenuItem_Click);
            // 
            // recordLogToolStripMenuItem
            // 
            this.recordLogToolStripMenuItem.Enabled = false;
            this.recordLogToolStripMenuItem.Image = MelroRo.Properties.Resources.Log;
            this.recordLogToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.recordLogToolStripMenuItem.Name = "recordLogToolStripMenuItem";
            this.recordLogToolStripMenuItem.Size = new Size(170, 22);
            this.recordLogToolStripMenuItem.Text = "Record log";
            // 
            // toolStripSeparator51
            // 
            this.toolStripSeparator51.Name = "toolStripSeparator51";
            this.toolStripSeparator51.Size = new Size(167, 6);
            // 
            // drillDownToolStripMenuItem
            // 
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = MelroRo.Properties.Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Alt | Keys.X)));
            this.drillDownToolStripMenuItem.Size = new Size(170, 22);
            this.drillDownToolStripMenuItem.Text = "Drill down";
            // 
            // formOptionsToolStripMenuItem
            // 
            this.formOptionsToolStripMenuItem.Image = MelroRo.Properties.Resources.FormOptions;
            this.formOptionsToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new Size(170, 22);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(167, 6);
            // 
            // parametersToolStripMenuItem
            // 
            this.parametersToolStripMenuItem.Image = MelroRo.Properties.Resources.SaveToDataBases;
            this.parametersToolStripMenuItem.Name = "parametersToolStripMenuItem";
            this.parametersToolStripMenuItem.Size = new Size(170, 22);
            this.parametersToolStripMenuItem.Text = "Parameters";
            this.parametersToolStripMenuItem.Visible = false;
            this.parametersToolStripMenuItem.Click += new EventHandler(this.parametersToolStripMenuItem_Click);
            // 
            // FormDictionary
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(487, 262);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.dataTreeGridView1);
            this.Name = "FormDictionary";
            this.Text = "Dictionary";
            this.FormClosing += new FormClosingEventHandler(this.FormResource_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.FormDictionary_FormClosed);
            this.Load += new EventHandler(this.FormResource_Load);
            this.toolStripTools.ResumeLayout(false);
            this.toolStripTools.PerformLayout();
            this.toolStripAction.ResumeLayout(false);
            this.toolStripAction.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
