/*
 * Shows diary tasks in a tree grid beside a month calendar: tasks can be added, edited, deleted,
 * copied and pasted, and dedicated days are bolded every year on the calendar. The constructor
 * stores the database, builds the controls, applies an optional filter date, and calls Init, which
 * loads DiaryTable and the dedicated days and binds the grid. The grid's BeforeRefreshGrid handler
 * reloads DiaryTable, rebuilds a filter from the two check boxes, and passes FilterTable or
 * DiaryTable to the grid, with the RequestFiltering flag choosing between them. Load restores the
 * check box, calendar size and panel state from settings, and FormClosing writes them back.
 * MyDiary is one shared business object, so its current record changes with each insert, update or
 * dedicated-day call.
 */
using System.Data.SqlClient;
using System;
using System.Resources;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.Data.SqlServerCe;

using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using SolteLix;
using VELVETRO;
using System.IO;

namespace JaldaDor
{
    ///<summary>
    ///<T>Task edit form</T> <br></br>
    ///    <T>Created</T> 22.11.2016 <br></br>
    ///    <T>Modified</T> 22.11.2016 
    ///</summary>
    public partial class FormDiary : Form
    {
        /// <summary>
        /// Decides whether Escape may close the form: in FormDiary_KeyDown an MDI child form
        /// ignores the key.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Used for every business-object call and for error collection, and its DatabaseName is
        /// part of the settings keys, so each database keeps its own filter and calendar state.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Set in the constructor and decides which of the two connection fields below is filled;
        /// the other stays null.
        /// </summary>
        private bool isDBCompactEdition;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        /// <summary>
        /// Shared by the grid events and the dedicated-days code, and it also holds
        /// DiaryDedicatedDaysDataTable. AddNew, Get and the *_DiaryDedicatedDays calls each change
        /// which record it currently holds.
        /// </summary>
        private OA_BusinessObject.Diary MyDiary = new OA_BusinessObject.Diary();
        /// <summary>
        /// Assigned in Init by TranslateForm. Its BaseName is passed to error messages, and it is
        /// used again to translate the grid's buttons.
        /// </summary>
        private ResourceManager LocRM;
        /// <summary>
        /// The full, unfiltered task list. The private RefreshGrid reloads it, and SetGridFilter
        /// copies rows out of it.
        /// </summary>
        private DataTable DiaryTable = new DataTable();
        //Datatable filtered table
        private DataTable FilterTable = new DataTable();
        //Use filtered datatable used in filter datatreegridview operations
        private bool RequestFiltering;
        private bool ResizeAllowed;
        //Variable for DiaryDedicatedDays date
        private DateTime DiaryDedicatedDays_Date;
        //Catch active database name
        private string DBName;
        //Decide wich filter should be used
        private bool DateForFilterWasPassed;
        //Pass filter date
        private DateTime DateForFilter;
        //Tracking if task panel state
        private bool TaskPanelIsClosed;
        #region //ToolStrip buttons, DataTreeGridView

        /// <summary>
        /// The grid creates the record through its insert path, which runs
        /// dataTreeGridViewTasks_BeforeInsert. The refresh afterwards re-applies the current
        /// filter.
        /// </summary>
        private void toolStriputtonAddNewTask_Click(object sender, EventArgs e)
        {
            dataTreeGridViewTasks.InsertNewRecord();
            dataTreeGridViewTasks.RefreshGrid();
        }

        private void toolStripButtonUpdateTask_Click(object sender, EventArgs e)
        {
            dataTreeGridViewTasks.StartEditing();
        }

        private void toolStripButtonDeleteTask_Click(object sender, EventArgs e)
        {
            dataTreeGridViewTasks.DeleteMarkedRecords();
        }
        #endregion

        #region //Calendars and events
        
        /// <summary>
        /// Order matters here. DiaryTable must be filled before SetTasks binds it, and the
        /// dedicated days must be loaded before SetAnnuallyDates reads them. It always returns
        /// true, and any exception reaches the catch in the constructor.
        /// </summary>
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;
            //Fill in the diary table
            MyDiary.ListFillData(
                ActiveDatabase, 
                ref DiaryTable, 
                0, 
                "", 
                "");
            //Fill in the table of department dates
            MyDiary.Get_DiaryDedicatedDays(ActiveDatabase);
            //Set grid settings and source
            SetTasks();
            //Set special dates in the calendar
            SetAnnuallyDates();
            // Translates the form's controls and tooltips. The returned resource manager is kept
            // because the error and grid-translation paths need it later.
            LocRM = MyVELVETRO_Tools.TranslateForm(
                System.Reflection.Assembly.GetExecutingAssembly().FullName,
                this,
                MyORIS_Interface,
                toolTip1,
                false);
            //Display text in the check box for set filter before specific date
            checkBoxBeforeDate.Text = MyVELVETRO_Tools.TranslateString(
                "Before date",
                MyORIS_Interface,
                System.Reflection.Assembly.GetExecutingAssembly().GetName()
                .Name) + monthCalendar1.SelectionStart.ToString(" dd.MM.yyyy");
            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Purpose: Set diary grid settings and source
        /// </summary>
        private void SetTasks()
        {
            // Each grid feature is switched on before the data source is set.
            dataTreeGridViewTasks.EnableInsert = true;
            dataTreeGridViewTasks.EnableUpdate = true;
            dataTreeGridViewTasks.EnableDelete = true;
            dataTreeGridViewTasks.EnableFined = true;
            dataTreeGridViewTasks.EnableStyle = true;
            dataTreeGridViewTasks.EnableSort = true;
            dataTreeGridViewTasks.EnableRefresh = true;
            dataTreeGridViewTasks.EnableRecordLog = true;
            dataTreeGridViewTasks.EnableCopy = true;
            dataTreeGridViewTasks.EnablePaste = true;
            dataTreeGridViewTasks.DLL_NameForTranslate = GetType().Namespace;
            // Binds DiaryTable with the diary view name. After this, each grid refresh gets its
            // rows from dataTreeGridViewTasks_BeforeRefreshGrid.
            dataTreeGridViewTasks.SetDataSourse(
                DiaryTable,
                ActiveDatabase,
                null,
                MyDiary.ViewName,
                this.Name + "/Diary",
                MyORIS_Interface,
                "",
                "",
                null,
                null,
                null,
                "");
        }

        /// <summary>
        /// Purpose: Set special dates in the calendar
        /// </summary>
        private void SetAnnuallyDates()
        {

            // Each stored date is added as an annually bolded date, so only the month and day
            // count: a row stored for 8 March of any year bolds 8 March in every year. The Date
            // cell must not be null, or the cast fails.
            for (int i = 0; i < MyDiary.DiaryDedicatedDaysDataTable.Rows.Count; i++)
            {
                monthCalendar1.AddAnnuallyBoldedDate(
                    (DateTime)MyDiary.DiaryDedicatedDaysDataTable.Rows[i]["Date"]);
            }
            //Necessary to update the calendar
            monthCalendar1.UpdateBoldedDates();
        }

        /// <summary>
        /// Purpose: Set or remove special date from annuallyBoldedDate property 
        /// </summary>
        private void ChangeAnnuallyDates()
        {
            // MaxSelectionCount is 1, so SelectionStart is the single selected day.
            DateTime dateToProcess = monthCalendar1.SelectionStart;
            // Acts as a toggle. If a bolded annual date already has this month and day it is
            // removed, otherwise it is added. The lookup below uses First, which throws when no
            // table row has the same month and day, so the calendar and
            // DiaryDedicatedDaysDataTable have to stay in step.
            if (AnnuallyDateExists(monthCalendar1.AnnuallyBoldedDates, dateToProcess))
            {
                //If you press the button, and there is a special date the selected day - delete it
                monthCalendar1.RemoveAnnuallyBoldedDate(dateToProcess);
                
                //Remove selected dates from the database
                if (!MyDiary.Delete_DiaryDedicatedDays(
                    int.Parse(MyDiary.DiaryDedicatedDaysDataTable.Rows.Cast<DataRow>().First(r =>
                        ((DateTime)r["Date"]).Month == dateToProcess.Month && ((DateTime)r["Date"]).Day == dateToProcess.Day)["OA_DiaryDedicatedDaysID"].ToString()),
                    ActiveDatabase))
                {
                    // The bold mark is already gone from the calendar at this point, even though
                    // the database delete failed.
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                    return;
                }
            }
            else
            {
                //If you press the button, and no special date the selected day - add it
                monthCalendar1.AddAnnuallyBoldedDate(dateToProcess);
                
                //Attach the selected date to the appropriate table
                DataRow newrow = MyDiary.DiaryDedicatedDaysDataTable.NewRow();

                // ID 0 marks the row as unsaved. SaveAnnuallyDates selects rows with
                // OA_DiaryDedicatedDaysID = 0 and inserts them, and buttonHoliday_Click then
                // reloads the table so the rows get their real IDs.
                newrow["OA_DiaryDedicatedDaysID"] = 0;
                newrow["Date"] = dateToProcess;
                MyDiary.DiaryDedicatedDaysDataTable.Rows.Add(newrow);
            }
        }

        /// <summary>
        /// Purpose: Event triggered by a click button to set special date
        /// </summary>
        private void buttonHoliday_Click(object sender, EventArgs e)
        {
            //Add special date button [Special date]
            ChangeAnnuallyDates();
            //Set date to calendar [Monthcalendar]
            monthCalendar1.UpdateBoldedDates();
            //Save data [Table.Rows.Add || Delete record]
            SaveAnnuallyDates();
            //Update department data table
            MyDiary.Get_DiaryDedicatedDays(ActiveDatabase);
        }
        
        /// <summary>
        /// Purpose: special date check [True - yes, False - no]
        /// </summary>
        /// <param name="AnnuallyDates">Input check data from calendar</param>
        /// <param name="CheckDate">Input active date</param>
        private bool AnnuallyDateExists(DateTime[] AnnuallyDates, DateTime CheckDate)
        {
            // Linear scan that compares month and day only; an empty array gives false.
            for (int i = 0; i < AnnuallyDates.Length; i++)
            {
                // Annual dates match on month and day only, whatever year they were stored with.
                if (AnnuallyDates[i].Month == CheckDate.Month && AnnuallyDates[i].Day == CheckDate.Day)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Purpose: calendar display settings
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {
            // Passes the button itself on, because SetMonthCalendarDimension reads and rewrites
            // that button's Tag.
            SetMonthCalendarDimension(sender);
        }

        /// <summary>
        /// Purpose: automatic size change
        /// </summary>
        private int SetMonthCalendarDimension(object sender)
        {
            //Definition of Tag: if button tag [ CalendarDimensions = (1 x 3) ] -> CalendarDimensions = (1 x 1); 
            if (int.Parse(((Button)sender).Tag.ToString()) == 3)
            {
                // Tag holds the layout to apply next, and it must parse as an int. The designer
                // leaves it empty, so FormDiary_Load sets it before the first call. Tag 3 shows
                // three stacked months and stores 1 for the next click.
                monthCalendar1.CalendarDimensions = new Size(1, 3);
                ((Button)sender).Tag = 1;
                // This value equals the Tag just stored; button13_Click does not use it.
                return 1;
            }
            else
            {
                // Any Tag other than 3 shows a single month and stores 3, so each click flips
                // between the two layouts.
                monthCalendar1.CalendarDimensions = new Size(1, 1);
                ((Button)sender).Tag = 3;
                return 3;
            }
        }

        /// <summary>
        /// Only the Before date filter depends on the selected day, so the grid reloads only while
        /// that box is checked.
        /// </summary>
        private void monthCalendar1_DateChanged(object sender, DateRangeEventArgs e)
        {
            if (checkBoxBeforeDate.Checked == true)
            {
                dataTreeGridViewTasks.RefreshGrid();
            }
        }
        #endregion

        #region //Calendar Filters
        
        /// <summary>
        /// The Checked state has already flipped when Click runs. The refresh rebuilds the filter
        /// and the date text, and Refresh repaints the box with its new text.
        /// </summary>
        private void checkBoxBeforeDate_Click(object sender, EventArgs e)
        {
            dataTreeGridViewTasks.RefreshGrid();
            checkBoxBeforeDate.Refresh();
        }

        /// <summary>
        /// Purpose: Display active specific date text to [check box Before date]
        /// </summary>
        private void SetCheckBoxBeforeDateText()
        {
            // The translated label is followed by the selected day in " dd.MM.yyyy" form. This
            // runs on every grid refresh through ChangeFilterState.
            checkBoxBeforeDate.Text = MyVELVETRO_Tools.TranslateString(
                "Before date",
                MyORIS_Interface,
                System.Reflection.Assembly.GetExecutingAssembly().GetName()
                .Name) + monthCalendar1.SelectionStart.ToString(" dd.MM.yyyy");
        }

        /// <summary>
        /// Purpose: Display filtered table data
        /// </summary>
        private void SetGridFilter(object sender)
        {
            //Set grid filter
            if (DiaryTable.Select(GenerateFilterString()).Length > 0)
                FilterTable = DiaryTable.Select(GenerateFilterString()).CopyToDataTable();
            else
                FilterTable = DiaryTable.Clone();
            // When Select finds no rows, Clone is used because CopyToDataTable throws on an empty
            // row set; Clone keeps the columns with no rows. The flag is set on every pass, and
            // dataTreeGridViewTasks_BeforeRefreshGrid reads it and clears it.
            RequestFiltering = true;
        }

        /// <summary>
        /// Purpose: remember what is being filtered by
        /// </summary>
        /// <returns></returns>
        private string GenerateFilterString()
        {
            // Builds a DataTable.Select expression. With Before date on and Done checked it yields
            // "Date <= 'yyyy-MM-dd' AND Done = 'True'". When the Done box is Indeterminate nothing
            // is added, and with both boxes off the result is "", which Select treats as every
            // row.
            string FilterStr = "";
            if (checkBoxBeforeDate.Checked == true)
                FilterStr = "Date <= '" + monthCalendar1.SelectionStart.ToString("yyyy-MM-dd") + "'";

            //Setting the filter for the statement of tasksidatabase
            if (checkBoxDoneTasks.CheckState == CheckState.Checked)
            {
                // " AND " is only added when the date clause already exists, so the expression
                // never starts with an operator.
                if (FilterStr == "")
                    FilterStr = "Done = 'True'";
                else
                    FilterStr += " AND Done = 'True'";
            }
            else if (checkBoxDoneTasks.CheckState == CheckState.Unchecked)
            {
                // The Unchecked state limits the list to undone tasks.
                if (FilterStr == "")
                    FilterStr = "Done = 'False'";
                else
                    FilterStr += " AND Done = 'False'";
            }
            // An empty string here means no filter at all.
            return FilterStr;
        }
        #endregion

        #region //Set checkbox text section
        
        /// <summary>
        /// ThreeState is on, so clicks cycle through the three states. The refresh then rebuilds
        /// both the filter and the label for the new state.
        /// </summary>
        private void checkBoxDoneTasks_Click(object sender, EventArgs e)
        {
            dataTreeGridViewTasks.RefreshGrid();
        }

        /// <summary>
        /// Purpose: Display text in form check box [Done tasks]
        /// </summary>
        private void SetCheckBoxDoneTasksText()
        {
            // Maps each state to its label: Checked gives Done tasks, Unchecked gives Undone
            // tasks, and Indeterminate gives All tasks. These match the three branches of
            // GenerateFilterString.
            if (checkBoxDoneTasks.CheckState == CheckState.Checked)
            {
                checkBoxDoneTasks.Text = MyVELVETRO_Tools.TranslateString(
                    "Done tasks",
                    MyORIS_Interface,
                    System.Reflection.Assembly.GetExecutingAssembly().GetName()
                    .Name);
            }
            else if (checkBoxDoneTasks.CheckState == CheckState.Unchecked)
            {
                checkBoxDoneTasks.Text = MyVELVETRO_Tools.TranslateString(
                    "Undone tasks",
                    MyORIS_Interface,
                    System.Reflection.Assembly.GetExecutingAssembly().GetName()
                    .Name);
            }
            else
            {
                checkBoxDoneTasks.Text = MyVELVETRO_Tools.TranslateString(
                    "All tasks",
                    MyORIS_Interface,
                    System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
            }
        }

        /// <summary>
        /// Purpose: Change indicators by filter
        /// </summary>
        private void ChangeFilterState(object sender)
        {
            // Runs on each grid refresh. Labels are updated first, then FilterTable is rebuilt
            // from the current check box states, and then the grid buttons are translated again.
            SetCheckBoxBeforeDateText();
            SetCheckBoxDoneTasksText();
            SetGridFilter(sender);
            //Translate buttons under the tasks
            MyVELVETRO_Tools.TranslateDataTreeGridView(
                dataTreeGridViewTasks,
                LocRM);
        }
        #endregion

        #region //Event change data

        /// <summary>
        /// Inserts each row still marked with ID 0. On the first failed save it shows the error and
        /// stops, so later rows stay unsaved until the next Get_DiaryDedicatedDays reload replaces
        /// the table.
        /// </summary>
        private void SaveAnnuallyDates()
        {
            //Datatable data saved to the database

            //NEW entries
            DataRow[] NewRows = MyDiary.DiaryDedicatedDaysDataTable.Select(
                "OA_DiaryDedicatedDaysID = 0"
                );
            for (int i = 0; i < NewRows.Length; i++)
            {
                // The date is taken from the row into a field first, then assigned to MyDiary
                // after AddNew_DiaryDedicatedDays has started the new record.
                DiaryDedicatedDays_Date = (DateTime)NewRows[i]["Date"];
                MyDiary.AddNew_DiaryDedicatedDays(ActiveDatabase);
                MyDiary.DiaryDedicatedDaysDate = DiaryDedicatedDays_Date;
                if (!MyDiary.Update_DiaryDedicatedDays())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                    // Puts the cursor back before leaving early.
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }
        }
        #endregion

        #region //DataTreeGridView events
        
        /// <summary>
        /// e.RowIndex indexes SourceDataTable, and the row's ID field picks the record to delete.
        /// The empty success branch lets the grid go on removing the row.
        /// </summary>
        private void dataTreeGridViewTasks_BeforeStartDelete(
            object sender,
            VELVETRO.BeforeStartDeleteArgs e)
        {
            if (MyDiary.Delete(int.Parse(dataTreeGridViewTasks.SourceDataTable.
                Rows[e.RowIndex][MyDiary.IDFieldName].ToString()),
                ActiveDatabase))
            { }
            else
            {
                // Cancelling keeps the row in the grid, because the database delete did not
                // happen.
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
        }

        private void dataTreeGridViewTasks_BeforeInsert(
            object sender,
            VELVETRO.BeforeInsertArgs e)
        {
            // Cancels the grid's own insert. The record is created through MyDiary instead, and
            // the new row is placed in the grid by hand below.
            e.Cancel = true;
            int NewRecordRow = dataTreeGridViewTasks.GetGridViewRowIndex();
            int NewColIndex = dataTreeGridViewTasks.GetGridViewColIndex();

            // A new task starts on the day selected in the calendar.
            MyDiary.AddNew(ActiveDatabase);
            MyDiary.DiaryDate = monthCalendar1.SelectionStart;
            // Nothing is added to the grid if the save fails.
            if (!MyDiary.Update())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                Cursor.Current = Cursors.Default;
                return;
            }

            // A row with only its ID is added; ListSynchronizeOneRecord then fills the other
            // columns from the view for that ID.
            DataRow NewRow = dataTreeGridViewTasks.SourceDataTable.NewRow();
            NewRow[MyDiary.IDFieldName] = MyDiary.ID;
            dataTreeGridViewTasks.SourceDataTable.Rows.Add(NewRow);

            MyDiary.ListSynchronizeOneRecord(
                dataTreeGridViewTasks.SourceDataTable,
                MyDiary.ViewName,
                MyDiary.IDFieldName,
                MyDiary.ID);

            // Finds the new row's position in the displayed tree by its ID, starting from row 0,
            // because sorting may place it anywhere. The column captured before the insert is
            // kept.
            NewRecordRow = MyVELVETRO_Tools.FindInDataGridView(
                dataTreeGridViewTasks.treeGridView1,
                MyDiary.IDFieldName,
                MyDiary.ID.ToString(),
                0,
                false,
                false);
            // Moves the cursor to the new task.
            dataTreeGridViewTasks.SetCursor(NewColIndex, NewRecordRow);
        }

        /// <summary>
        /// Reloads the record by ID into MyDiary, copies the edited Date, Done and Task from the
        /// grid row, and saves. The Date cell must hold a DateTime, or the cast throws.
        /// </summary>
        private void dataTreeGridViewTasks_AfterUpdate(
            object sender,
            VELVETRO.AfterUpdateArgs e)
        {
            MyDiary.Get(
                MyORIS_Tools.GetIntValue(dataTreeGridViewTasks.SourceDataTable.
                Rows[e.RowIndex][MyDiary.IDFieldName].ToString()),
                ActiveDatabase);

            MyDiary.DiaryDate = MyORIS_Tools.GetDateTimeValue(
                (DateTime)dataTreeGridViewTasks.SourceDataTable.
                Rows[e.RowIndex]["Date"], true);

            // Done is passed as text, so the cell's string form ("True" or "False") is converted
            // back to a boolean.
            MyDiary.Done = MyORIS_Tools.GetBooleanValue(
                dataTreeGridViewTasks.SourceDataTable.
                Rows[e.RowIndex]["Done"].ToString());

            MyDiary.Task = dataTreeGridViewTasks.SourceDataTable.
                Rows[e.RowIndex]["Task"].ToString();

            // On failure the row is reloaded from the view, so the grid shows the stored values
            // again instead of the rejected edit.
            if (!MyDiary.Update())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);

                MyDiary.ListSynchronizeOneRecord(
                    dataTreeGridViewTasks.SourceDataTable,
                    MyDiary.ViewName,
                    MyDiary.IDFieldName,
                    MyDiary.ID);
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region //Refresh data in datatreegridview

        /// <summary>
        /// Purpose: Find data from selected database to the table
        /// </summary>
        private void RefreshGrid()
        {
            //Free up a place
            DiaryTable = null;
            //Launch GC
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();

            //Find data from selected database to the table
            MyDiary.ListRefresh(
                ref DiaryTable,
                "",
                "");

            // Reports any errors the database object collected while the list was reloaded.
            MyVELVETRO_Tools.ShowErrorMessage(
                MyORIS_Interface,
                ActiveDatabase,
                System.Reflection.Assembly.GetExecutingAssembly().FullName,
                true);
        }

        /// <summary>
        /// Purpose: Refreshing data in a datatreegridview
        /// </summary>
        private void dataTreeGridViewTasks_BeforeRefreshGrid(
            object sender,
            VELVETRO.BeforeRefreshGridArgs e)
        {
            // Reloads DiaryTable, rebuilds the labels and FilterTable, and then chooses the table
            // the grid will show.
            Cursor.Current = Cursors.WaitCursor;
            //Update list
            RefreshGrid();
            //Change filter status
            ChangeFilterState(sender);
            //Data display action
            if (RequestFiltering == true)
            {
                // FilterTable holds rows copied out of DiaryTable, so the grid works on that copy.
                // The flag is cleared so the next pass must ask for filtering again.
                e.pDatatable = FilterTable;
                RequestFiltering = false;
            }
            else
                e.pDatatable = DiaryTable;
            Cursor.Current = Cursors.Default;
        }
        #endregion

        #region //Form behaverior events
        
        /// <summary>
        /// A filter date passed to the constructor forces Unchecked, which shows undone tasks only,
        /// and skips the saved state. Otherwise the stored int is cast back to CheckState (0
        /// Unchecked, 1 Checked, 2 Indeterminate), with Indeterminate (All tasks) as the default.
        /// The Click handler is then called to refresh the grid.
        /// </summary>
        private void FormDiary_Load(object sender, EventArgs e)
        {
            //Datatreegrdview, get check box state
            if (DateForFilterWasPassed == true)
                checkBoxDoneTasks.CheckState = CheckState.Unchecked;
            else
                checkBoxDoneTasks.CheckState = (CheckState)int.Parse(MyVELVETRO_Tools.GetSetting(
                    "DiarySettings",
                    this.Name + "/" + ActiveDatabase.DatabaseName + "/DoneTasks",
                    ((int)CheckState.Indeterminate).ToString(),
                    MyORIS_Interface,
                    true).ToString());
            //Changein datatreegridview
            checkBoxDoneTasks_Click(checkBoxDoneTasks, e);

            //Calendar state setter
            int State_calendar = int.Parse(
                MyVELVETRO_Tools.GetSetting(
                    "DiarySettings",
                    this.Name + "/" + ActiveDatabase.DatabaseName + "/button13",
                    "1",
                    MyORIS_Interface,
                    true)
                    .ToString());

            //Task panel tracking
            TaskPanelIsClosed = bool.Parse(MyVELVETRO_Tools.GetSetting(
                    "DiarySettings",
                    "Task panel is closed",
                    "false",
                    MyORIS_Interface,
                    true));
            
            // The saved value is the Tag from closing time, which is the layout still to come. For
            // example, closing with three months showing saves Tag 1. On load this sets Tag 3, and
            // the click then shows three months again and stores 1. The default "1" opens with
            // three months.
            button13.Tag = State_calendar == 1 ? 3 : 1;
            //Auto dimension
            button13_Click(button13, null);
            //Restore task panel by state
            TaskSetPanelStartPosition();

            // Restores the form options that FormDiary_FormClosing saved with
            // SaveFormOptionsInToUI under the same form name.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
        }

        /// <summary>
        /// Saves the settings that FormDiary_Load reads. The DoneTasks state is skipped when a
        /// filter date was passed, so the forced Unchecked state does not replace the user's own
        /// choice. The task panel key has no database name, so that state is shared across
        /// databases.
        /// </summary>
        private void FormDiary_FormClosing(object sender, FormClosingEventArgs e)
        {
            //DataTreeGridView event
            dataTreeGridViewTasks.CloseAllVELVETRO();

            //Data state validation
            if (DateForFilterWasPassed == false)
                MyVELVETRO_Tools.SetSetting(
                    "DiarySettings",
                    this.Name + "/" + ActiveDatabase.DatabaseName + "/DoneTasks",
                    ((int)checkBoxDoneTasks.CheckState).ToString(),
                    MyORIS_Interface);

            //Set and Save calendar state
            MyVELVETRO_Tools.SetSetting(
                "DiarySettings",
                this.Name + "/" + ActiveDatabase.DatabaseName + "/button13",
                button13.Tag.ToString(),
                MyORIS_Interface);

            //Save task panel state
            MyVELVETRO_Tools.SetSetting(
                "DiarySettings",
                "Task panel is closed",
                TaskPanelIsClosed.ToString(),
                MyORIS_Interface);

            //Save Datatreegridview data by active database name
            dataTreeGridViewTasks.SaveGridStyle();

            // Counterpart of SetFormOptionsFromUI in FormDiary_Load.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
        }

        /// <summary>
        /// Purpose: Change task panel button position on form resize
        /// </summary>
        private void FormDiary_Resize(object sender, EventArgs e)
        {
            // Keeps the wrap button vertically centred on the form's outer Height, using integer
            // division. With Height 248 and the button's 61 px height, y = 124 - 30 = 94. The x
            // position depends on whether the panel is closed.
            if (TaskPanelIsClosed == true)
            {
                buttonCalendarPanelWrop.Location = new Point(
                    2,
                    (this.Height / 2) - (buttonCalendarPanelWrop.Height / 2));
            }
            else
            {
                buttonCalendarPanelWrop.Location = new Point(
                    monthCalendar1.Left + monthCalendar1.Width + 2,
                    (this.Height / 2) - (buttonCalendarPanelWrop.Height / 2));
            }
        }

        /// <summary>
        /// Handler for the Copy toolbar button.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        /// <summary>
        /// Handler for the Paste toolbar button.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        /// <summary>
        /// The selected rows give only their IDs. Full records are reloaded from the database with
        /// a filter of the form &lt;IDFieldName&gt; IN (&lt;ids&gt;), and the result is placed on
        /// the clipboard.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable CopyFromUI = new DataTable();
            CopyFromUI = dataTreeGridViewTasks.GetDataTableBySelectedRows();
            Diary CopyDiary = new Diary();
            string FilterStr = "";
            FilterStr = CopyDiary.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(CopyFromUI, CopyDiary.IDFieldName, true) + ")";
            DataTable CopyresultUI = new DataTable();
            // If the reload fails, the error is shown and the clipboard is left as it was.
            if (!CopyDiary.ListFillData(
                ActiveDatabase,
                ref CopyresultUI,
                0,
                FilterStr,
                ""))
            {
                MyVELVETRO_Tools.ShowErrorMessage(
                    MyORIS_Interface,
                    ActiveDatabase,
                    System.Reflection.Assembly.GetExecutingAssembly().FullName,
                    true);
                return;
            }

            // The table is wrapped in a DataSet under the format name "System.Data.DataSet", which
            // PasteFromClipboard looks for. Copy() gives the DataSet its own table.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", new DataSet { Tables = { CopyresultUI.Copy() } }));
        }

        private void PasteFromClipboard()
        {
            DataSet ds;
            // A null clipboard object becomes an empty DataObject, so the format check below
            // returns false and nothing is pasted.
            IDataObject d = Clipboard.GetDataObject() ?? new DataObject();
            if (d.GetDataPresent("System.Data.DataSet"))
            {
                ds = (DataSet)d.GetData("System.Data.DataSet");
            }
            else
                return;

            // The first table is the one CopyToClipboard stored.
            DataTable dt = ds.Tables[0];
            ListPasteData(ActiveDatabase, dt);
        }

        /// <summary>
        /// Procedure: Uploading imported data to the active table
        /// </summary>
        /// <param name="pActiveDatabase">Connecting to the database</param>
        /// <param name="PastedDataTable">Table that contains the file data to be imported</param>
        private void ListPasteData(
            DataBase pActiveDatabase,
            DataTable PastedDataTable)
        {
            // Each pasted row becomes a new record with a new ID. saveRow is the row count before
            // pasting, which is the index of the first pasted row, and the cursor goes there
            // afterwards.
            Diary PasteObject = new Diary();
            int saveColm = dataTreeGridViewTasks.CurrentColumnIndex;
            int saveRow = dataTreeGridViewTasks.SourceDataTable.Rows.Count;
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataTable.Rows)
            {
                // Errors are moved into PasteErrors and cleared before each row.
                // fillPropertiesFromImportRow rejects a row whenever ErrorsCount() > 0, so an
                // error left over from one row would otherwise reject every row after it.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                //Inserting a new rege in the event does not cause problems
                if (PasteObject.AddNew(ActiveDatabase))
                {
                    //Fill the fields with data
                    if (fillPropertiesFromImportRow(PastedDataTable, row, PasteObject) == false)
                    {
                        // The row is skipped; its error stays in ErrorDataTable and is moved into
                        // PasteErrors on the next pass or after the loop.
                        continue;
                    }

                    // Only saved records are added to the grid, and each one is filled from the
                    // view the same way as in dataTreeGridViewTasks_BeforeInsert.
                    if (PasteObject.Update())
                    {
                        DataRow NewRow = dataTreeGridViewTasks.SourceDataTable.NewRow();
                        NewRow[PasteObject.IDFieldName] = PasteObject.ID;
                        dataTreeGridViewTasks.SourceDataTable.Rows.Add(NewRow);
                        PasteObject.ListSynchronizeOneRecord(
                            dataTreeGridViewTasks.SourceDataTable,
                            PasteObject.ViewName,
                            PasteObject.IDFieldName,
                            PasteObject.ID);
                    }
                }
            }
            // Points the cursor at the first pasted row.
            dataTreeGridViewTasks.SetCurrentCell(saveColm, saveRow);
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            // Puts every row's errors back together, so the single message below lists them all.
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Copies the columns that are present in the pasted table onto the new record and returns
        /// false on errors. The pasted ID must be non-empty, but it is not copied, because the
        /// record already has its new ID.
        /// </summary>
        private bool fillPropertiesFromImportRow(
            DataTable PastedDataTable, 
            DataRow row, 
            Diary ImportObject)
        {
            //ID Field
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // The row number is 1-based: the third pasted row is reported as [3].
                ActiveDatabase.ErrorAdd(0,
                    "",
                    "[" + ImportObject.IDFieldName + "] " + "<T>Field value required!</T>" + " " + "<T>Row number</T>" + " " +
                    "[" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]",
                    "",
                    ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name,
                    "CheckImportDataSetColumns",
                    System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                    0);
                return false;
            }
            //OA_UsersID
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_UsersID"))
            {
                // OA_UsersID, Task, Date and Done are each copied only when their column exists;
                // otherwise the object keeps whatever value it already has.
                ImportObject.OA_UsersID = MyORIS_Tools.GetIntValue(row["OA_UsersID"].ToString());
            }
            //Task
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Task"))
            {
                // Task text is trimmed before it is stored.
                ImportObject.Task = row["Task"].ToString().Trim();
            }
            //Date
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Date"))
            {
                try
                {
                    // A Date that does not parse is ignored, and no error is recorded for it.
                    ImportObject.DiaryDate = MyORIS_Tools.GetDateTimeValue(DateTime.Parse(row["Date"].ToString()), true);
                }
                catch { }
            }
            //Done
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Done"))
            {
                // Done is trimmed before it is converted to a boolean.
                ImportObject.Done = MyORIS_Tools.GetBooleanValue(row["Done"].ToString().Trim());
            }

            // This depends on ListPasteData clearing ErrorDataTable before each row, so only this
            // row's errors are counted.
            if (ActiveDatabase.ErrorsCount() > 0)
                return false;

            return true;
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys before its controls. Escape closes the form only
        /// when it is not an MDI child and DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormDiary_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;
            if (e.KeyCode == Keys.Escape
                && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                //Escape from form
                Close();
            }
        }

        /// <summary>
        /// Handler for the wrap button; it toggles the calendar panel.
        /// </summary>
        private void buttonTaskPanelWrop_Click(object sender, EventArgs e)
        {
            SetPanelPositionOrWrapIt();
        }

        /// <summary>
        /// Flips TaskPanelIsClosed and lays out the form for the new state. The flag is saved on
        /// closing.
        /// </summary>
        private void SetPanelPositionOrWrapIt()
        {
            if (TaskPanelIsClosed == true)
            {
                TaskPanelIsClosed = false;
                SetCalendarPanelPosition();
            }
            else
            {
                TaskPanelIsClosed = true;
                WrapCalendarPanelPosition();
            }
        }

        /// <summary>
        /// Applies the state loaded from settings without flipping it.
        /// </summary>
        private void TaskSetPanelStartPosition()
        {
            if (TaskPanelIsClosed == false)
            {
                SetCalendarPanelPosition();
            }
            else
            {
                WrapCalendarPanelPosition();
            }
        }

        /// <summary>
        /// Hides the calendar and its two buttons, puts the wrap button at the left edge showing
        /// "&gt;", and moves the toolbar and grid to x = 17.
        /// </summary>
        private void WrapCalendarPanelPosition()
        {
            //Hide uic
            monthCalendar1.Visible = false;
            buttonHoliday.Visible = false;
            button13.Visible = false;

            //Move button [buttonCalendarPanelWrop] to panel start position region
            buttonCalendarPanelWrop.Location = new Point(
                    2,
                    (this.Height / 2) - (buttonCalendarPanelWrop.Height / 2));
            //Change title button for reverse action
            buttonCalendarPanelWrop.Text = ">";

            //Move toolStrip
            toolStrip1.Left = 17;
            //Resize grid
            dataTreeGridViewTasks.Left = 17;
            // The grid width follows the form width: a 656 px wide form gives 656 - 17 - 20 = 619.
            dataTreeGridViewTasks.Width = this.Width - toolStrip1.Left - 20;
        }

        /// <summary>
        /// Shows the calendar panel again, puts the wrap button just right of the calendar with the
        /// "&lt;" label, and places the toolbar and grid after the button.
        /// </summary>
        private void SetCalendarPanelPosition()
        {
            //Show uic
            monthCalendar1.Visible = true;
            buttonHoliday.Visible = true;
            button13.Visible = true;
            monthCalendar1.Visible = true;

            //Move button [buttonCalendarPanelWrop] to panel button position region
            buttonCalendarPanelWrop.Location = new Point(
                monthCalendar1.Left + monthCalendar1.Width + 2,
                (this.Height / 2) - (buttonCalendarPanelWrop.Height / 2));
            //Change title button for reverse action
            buttonCalendarPanelWrop.Text = "<";

            //Move toolStrip
            toolStrip1.Left = monthCalendar1.Left + monthCalendar1.Width + buttonCalendarPanelWrop.Width + 5;
            //Resize grid
            dataTreeGridViewTasks.Left = toolStrip1.Left;
            // Same width rule as in the wrapped layout, now measured from the toolbar's new left
            // edge.
            dataTreeGridViewTasks.Width = this.Width - toolStrip1.Left - 20;
        }

        /// <summary>
        /// Releases the tables, the tool objects, the business object and the grid after the form
        /// has closed. A GC collection is forced only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormDiary_FormClosed(object sender, FormClosedEventArgs e)
        {
            //DataTable and Tools
            DiaryTable = null;
            FilterTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyDiary.Dispose();
            dataTreeGridViewTasks.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
        }

        /// <summary>
        /// Fields are stored before InitializeComponent, so the controls can be set up with them.
        /// pDateForFilter, when given, is applied after the controls exist but before Init, so
        /// Init's Before date text shows that day.
        /// </summary>
        public FormDiary(
            OAFormShowModeENUM pOAFormShowMode,
            DataBase pActiveDatabase,
            OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface,
            DateTime? pDateForFilter = null)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only the connection that matches the database edition is kept.
            if (isDBCompactEdition == true)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }

            MyORIS_Interface = pORIS_Interface;
            InitializeComponent();

            //Set filter by calendar date
            if (pDateForFilter != null)
            {
                // The Before date box is checked and the calendar moves to the passed day.
                // FormDiary_Load also sees this flag and forces the undone-tasks view.
                DateForFilterWasPassed = true;
                DateForFilter = DateTime.Parse(pDateForFilter.ToString());
                checkBoxBeforeDate.Checked = true;
                monthCalendar1.SelectionStart
                    = DateTime.Parse(pDateForFilter.ToString());
            }

            // An exception from Init is added to the database's error table instead of being
            // thrown, so the form is still created.
            try
            {
                Init();
            }
            catch (System.Exception ex)
            {
                ActiveDatabase.ErrorAdd(
                    -1,
                    "Error!",
                    ex.ToString(),
                    "",
                    ErrorTypeENUM.ErrorType_Error,
                    this.Name,
                    this.Name,
                    "",
                    "",
                    0);
            }
        }
        #endregion
    }
}
