/*
 * Lets the user build custom tool strips for the main form from the task menu, and applies each
 * change to the live strips right away. The form keeps three tables: ToolStripDT lists the strips,
 * AllButtonsDT holds the buttons of every strip, and ButtonsDT is a working copy of the selected
 * strip's buttons shown in the buttons grid. When the strip selection changes, ButtonsDT is
 * written back into AllButtonsDT and then refilled for the new strip. SetToolStrip pushes
 * ButtonsDT onto the main form after each add, move, delete or panel edit. A snapshot of the main
 * form's layout taken at construction is compared again on close, so that leaving without OK can
 * roll every change back.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Principal;
using OA_InterfaceOptions;
using OA_BusinessObject;
using VELVETRO;
using GalmeBex;

namespace BralaDex
{
    public partial class FormUserTools : Form, TranslateMDI
    {
        /// <summary>
        /// Helper used for grid setup, translation, form options and for reading or applying the
        /// main form's strip layout as XML.
        /// </summary>
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        /// <summary>
        /// Helper for row lookups, row copying, integer parsing and byte-to-image conversion.
        /// </summary>
        GalmeBex.ORIS_Tools MyGalmeBex = new GalmeBex.ORIS_Tools();

        OA_InterfaceOptions.ORIS_Interface MyORIS_Interface;
        OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Copy of the database's task menu, so that grid edits here never reach the source table;
        /// it also serves as the lookup table for button GUIDs.
        /// </summary>
        DataTable TaskMenu;
        

        /// <summary>
        /// Field description rows for the task grid, laid out by CreateFieldDescriptionTable.
        /// </summary>
        DataTable TaskDTDescription     = new DataTable();

        /// <summary>
        /// One row per strip with columns Name, Panel, X and Y; these columns are built in
        /// ToolStripInit.
        /// </summary>
        DataTable ToolStripDT           = new DataTable();
        DataTable ToolStripDTFields     = new DataTable();

        /// <summary>
        /// Buttons of all strips, tagged by the ToolStrip column; its schema is cloned from
        /// ButtonsDT in ButtonsInit.
        /// </summary>
        DataTable AllButtonsDT          = new DataTable();
        /// <summary>
        /// Buttons of the strip currently selected in the strip grid, and the data source of
        /// dataTreeGridViewToolButton.
        /// </summary>
        DataTable ButtonsDT             = new DataTable();
        DataTable ButtonsDTFields       = new DataTable();

        DataTable ToolButtonsDT         = new DataTable();

        /// <summary>
        /// Lists and panels are the main form's own objects, held by reference, so every change
        /// made here acts on the live strips.
        /// </summary>
        List<ToolStrip> CustomToolStrip = new List<ToolStrip>();
        List<ToolStripButton> CustomButtoms = new List<ToolStripButton>();

        ToolStripPanel ToolStripPanel1;
        ToolStripPanel ToolStripPanel2;
        ToolStripPanel ToolStripPanel3;
        ToolStripPanel ToolStripPanel4;
        Form MainForm;

        /// <summary>
        /// Name of the strip row about to be deleted, captured before the delete because the row
        /// can no longer be read afterwards.
        /// </summary>
        string ToolStripNameForDelete;
        /// <summary>
        /// While false, the strip grid's SelectionChanged handler does nothing; it stays false (its
        /// default) through construction and is cleared during bulk changes to the tables.
        /// </summary>
        bool SelectionChangeEnable;
        /// <summary>
        /// Main form layout captured when this form opens; EnablCloseForm compares against it and
        /// restores it on discard.
        /// </summary>
        string SourceXML = "";

        public FormUserTools(Form pMainForm , ORIS_Interface pORIS_Interface, OA_BusinessObject.DataBase pActiveDataBase, 
                             List<ToolStrip> pCustomToolStrip, List<ToolStripButton> pCustomButtoms, 
                             ToolStripPanel pToolStripPanel1, ToolStripPanel pToolStripPanel2, 
                             ToolStripPanel pToolStripPanel3, ToolStripPanel pToolStripPanel4) 
        {
            // Fields are assigned before InitializeComponent, and the Init methods run before
            // FillExistingToolStrips, which writes into the columns those methods create.
            Cursor.Current = Cursors.WaitCursor;            

            MainForm = pMainForm;
            // DataTable.Copy copies both the schema and the rows, so the task grid works on its
            // own table.
            TaskMenu = pActiveDataBase.TaskMenu.Copy();
            MyORIS_Interface = pORIS_Interface;
            ActiveDatabase = pActiveDataBase;
            
            CustomToolStrip = pCustomToolStrip;
            CustomButtoms = pCustomButtoms;

            ToolStripPanel1 = pToolStripPanel1;
            ToolStripPanel2 = pToolStripPanel2;
            ToolStripPanel3 = pToolStripPanel3;
            ToolStripPanel4 = pToolStripPanel4;

            InitializeComponent();
                        
            MyVELVETRO_Tools.InitializeMenuAndTools(0, this, null);
            
            // ButtonsInit must run before FillExistingToolStrips because it creates AllButtonsDT
            // by cloning the ButtonsDT schema.
            ToolStripInit();
            ButtonsInit();

            TaskBrowsInit();

            FillExistingToolStrips();
            
            TranslateMDIForm();

            // Selection handling is switched on only after the tables are filled, so selection
            // events raised during setup do not save or reload buttons.
            SelectionChangeEnable = true;
            bool pReturnCurrentTools = false;
            // Captured after the form is set up and before any user edit; this is the state that a
            // discarded close restores.
            SourceXML = MyVELVETRO_Tools.GetFormDockObjects(MainForm, pReturnCurrentTools);

            Cursor.Current = Cursors.Default;
        }

        #region Fill existing tool strip

        /// <summary>
        /// Finds which of the four panels holds the named strip, checking Up, Left, Right and Down
        /// in that order and returning the first match. A strip found in no panel is reported as
        /// "Up".
        /// </summary>
        private string GetPanelNameByToolStrip(string ToolStripName)
        {
            string VariableRet = "";

            VariableRet = GetPanelOrientation(ToolStripPanel1, ToolStripName, "Up");
            if (VariableRet != "") { return VariableRet; }

            VariableRet = GetPanelOrientation(ToolStripPanel2, ToolStripName, "Left");
            if (VariableRet != "") { return VariableRet; }

            VariableRet = GetPanelOrientation(ToolStripPanel3, ToolStripName, "Right");
            if (VariableRet != "") { return VariableRet; }

            VariableRet = GetPanelOrientation(ToolStripPanel4, ToolStripName, "Down");
            if (VariableRet != "") { return VariableRet; }

            return "Up";
        }

        /// <summary>
        /// Returns retValue if a ToolStrip child of the panel has the given name, otherwise an
        /// empty string, which the caller reads as "not here".
        /// </summary>
        private string GetPanelOrientation(ToolStripPanel pToolStripPanel, string ToolStripName, string retValue)
        {
            foreach (Control aControl in pToolStripPanel.Controls)
            {
                if (aControl is ToolStrip)
                {
                    if (aControl.Name == ToolStripName) { return retValue; }
                }
            }

            return "";
        }

        /// <summary>
        /// Builds ToolStripDT and AllButtonsDT from the main form's custom strips. Strips with no
        /// items are skipped. A strip's row is added only if its name is not already in
        /// ToolStripDT.
        /// </summary>
        private void FillExistingToolStrips()
        {
            foreach (ToolStrip aToolStrip in CustomToolStrip)
            {
                // An empty strip gets no row, so it never appears in the strip grid.
                if (aToolStrip.Items.Count > 0)                
                {
                    string ToolStripName = aToolStrip.Name;
                    int RecordIndex = MyGalmeBex.FindInDataTable(ToolStripDT, "Name", ToolStripName, 0);
                    if (RecordIndex == -1)
                    {
                        ToolStripDT.Rows.Add(new object[] 
                        {ToolStripName,
                        GetPanelNameByToolStrip(aToolStrip.Name),
                        aToolStrip.Location.X,
                        aToolStrip.Location.Y });
                    }

                    // SequenceNumber here is the item's index in the strip, starting at 0. For
                    // example, a separator in third place gets 2.
                    for (int i = 0; i < aToolStrip.Items.Count; i++)
                    {
                        if (aToolStrip.Items[i] is ToolStripSeparator)
                        {
                            // A separator has no task behind it, so its row gets only a dash text,
                            // a position and the owning strip.
                            AllButtonsDT.Rows.Add(new object[0]);
                            int NewRowIndex = AllButtonsDT.Rows.Count - 1;
                            AllButtonsDT.Rows[NewRowIndex]["Text"] = new string('-',20);
                            AllButtonsDT.Rows[NewRowIndex]["SequenceNumber"] = i;
                            AllButtonsDT.Rows[NewRowIndex]["ToolStrip"] = ToolStripName;
                            AllButtonsDT.AcceptChanges();
                        }
                        else
                        {
                            // The item Tag is matched to a task GUID. An item whose GUID is not in
                            // TaskMenu adds no row, so it drops out of the lists.
                            int TaskMenuIndex = MyGalmeBex.FindInDataTable(TaskMenu, "GUID", aToolStrip.Items[i].Tag.ToString(), 0);

                            if (TaskMenuIndex > -1)
                            {
                                AllButtonsDT.Rows.Add(new object[0]);
                                int NewRowIndex = AllButtonsDT.Rows.Count - 1;

                                if (!DBNull.Value.Equals(TaskMenu.Rows[TaskMenuIndex]["Image"]))
                                {
                                    AllButtonsDT.Rows[NewRowIndex]["Image"] = MyGalmeBex.byteArrayToImage((byte[])TaskMenu.Rows[TaskMenuIndex]["Image"]);
                                }
                                AllButtonsDT.Rows[NewRowIndex]["Text"] = TaskMenu.Rows[TaskMenuIndex]["MenuText_Translated"];
                                AllButtonsDT.Rows[NewRowIndex]["GUID"] = TaskMenu.Rows[TaskMenuIndex]["GUID"];
                                AllButtonsDT.Rows[NewRowIndex]["ToolStrip"] = ToolStripName;
                                AllButtonsDT.Rows[NewRowIndex]["SequenceNumber"] = i;

                                // ShowText is set only for ImageAndText items; for other styles
                                // the cell is left DBNull.
                                if (aToolStrip.Items[i].DisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
                                {
                                    AllButtonsDT.Rows[NewRowIndex]["ShowText"] = true;
                                }
                                AllButtonsDT.AcceptChanges();
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region ToolStrip init

        /// <summary>
        /// Defines the strip table, its grid style and field descriptions, and binds it to the
        /// strip grid with insert, update and delete enabled.
        /// </summary>
        void ToolStripInit()
        {
            ToolStripDT.Columns.Add("Name", typeof(string));
            ToolStripDT.Columns.Add("Panel", typeof(string));

            ToolStripDT.Columns.Add("X", typeof(int));
            ToolStripDT.Columns.Add("Y", typeof(int));
            
            // The X and Y columns are hidden in this style, so only Name and Panel are shown.
            dataTreeGridViewToolStrip.DefaultGriStyle = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Style><GridStyle><ColumnHeader HeadersVisible=\"False\" Alignment=\"MiddleLeft\" Height=\"18\" BorderStyle=\"Raised\" /><RowHeader Visible=\"False\" ShowRowHeadeNumber=\"False\" Width=\"41\" BorderStyle=\"Raised\" /><Row AutoSizeRowsMode=\"None\" Height=\"22\" EvenRowBackColor=\"-657931\" /></GridStyle><Grid BorderStyle=\"Single\" /><GridColor ForeColor=\"0\" BackColor=\"0\" SelectionForeColor=\"0\" SelectionBackColor=\"0\" GridColor=\"-4144960\" BackgroundColor=\"-1\" /><ColumnStyle><AutoSizeColumnsMode AutoSizeColumnsMode=\"Fill\" /><Column Name=\"Name\" Visible=\"True\" Frozen=\"False\" DisplayIndex=\"0\" Width=\"60\"></Column><Column Name=\"Panel\" Visible=\"True\" Frozen=\"False\" DisplayIndex=\"0\" Width=\"30\"></Column><Column Name=\"X\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"1\" Width=\"30\"></Column><Column Name=\"Y\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"2\" Width=\"30\"></Column></ColumnStyle></Style>";

            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref ToolStripDTFields);

            // Each row follows the column layout that CreateFieldDescriptionTable builds just
            // above.
            ToolStripDTFields.Rows.Add(new object[] { "Name", "Name", "Name", "", "", "", false, false, false, false, false, 0 });
            ToolStripDTFields.Rows.Add(new object[] { "Panel", "Panel", "Panel", "", "", "", false, false, false, false, false, 20 });
            ToolStripDTFields.Rows.Add(new object[] { "X", "X", "X", "", "", "", false, false, false, false, false, 1 });
            ToolStripDTFields.Rows.Add(new object[] { "Y", "Y", "Y", "", "", "", false, false, false, false, false, 1 });

            dataTreeGridViewToolStrip.EnableInsert = true;
            dataTreeGridViewToolStrip.EnableUpdate = true;
            dataTreeGridViewToolStrip.EnableDelete = true;

            dataTreeGridViewToolStrip.SetDataSourse(ToolStripDT, ToolStripDTFields, MyORIS_Interface);

        }

        /// <summary>
        /// Defines the button schema, clones it into AllButtonsDT, and binds ButtonsDT to the
        /// buttons grid with update, delete and row moves.
        /// </summary>
        void ButtonsInit()
        {
            ButtonsDT.Columns.Add("Image", typeof(System.Drawing.Image));
            ButtonsDT.Columns.Add("Text", typeof(string));
            ButtonsDT.Columns.Add("ShowText", typeof(bool));
            ButtonsDT.Columns.Add("GUID", typeof(string));
            ButtonsDT.Columns.Add("ToolStrip", typeof(string));
            // SequenceNumber is a string column, so CopyTask parses it with GetIntValue before
            // adding 1.
            ButtonsDT.Columns.Add("SequenceNumber", typeof(string));

            // DataTable.Clone copies only the schema, so AllButtonsDT starts empty but keeps the
            // same columns for row copies.
            AllButtonsDT = ButtonsDT.Clone();

            dataTreeGridViewToolButton.DefaultGriStyle = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Style><GridStyle><ColumnHeader HeadersVisible=\"False\" Alignment=\"MiddleLeft\" Height=\"18\" BorderStyle=\"Raised\" /><RowHeader Visible=\"False\" ShowRowHeadeNumber=\"False\" Width=\"41\" BorderStyle=\"Raised\" /><Row AutoSizeRowsMode=\"None\" Height=\"22\" EvenRowBackColor=\"-657931\" /></GridStyle><Grid BorderStyle=\"Single\" /><GridColor ForeColor=\"0\" BackColor=\"0\" SelectionForeColor=\"0\" SelectionBackColor=\"0\" GridColor=\"-4144960\" BackgroundColor=\"-1\" /><ColumnStyle><AutoSizeColumnsMode AutoSizeColumnsMode=\"Fill\" /><Column Name=\"Image\" Visible=\"True\" Frozen=\"True\" DisplayIndex=\"0\" Width=\"30\"></Column><Column Name=\"Text\" Visible=\"True\" Frozen=\"False\" DisplayIndex=\"1\" Width=\"120\"></Column><Column Name=\"ShowText\" Visible=\"True\" Frozen=\"False\" DisplayIndex=\"2\" Width=\"30\"></Column><Column Name=\"GUID\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"3\" Width=\"30\"></Column><Column Name=\"ToolStrip\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"4\" Width=\"30\"></Column><Column Name=\"SequenceNumber\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"5\" Width=\"30\"></Column></ColumnStyle></Style>";

            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref ButtonsDTFields);

            ButtonsDTFields.Rows.Add(new object[] { "Image", "Image", "Image", "", "", "", false, false, false, false, false, 70 });
            ButtonsDTFields.Rows.Add(new object[] { "Panel", "Panel", "Panel", "", "", "", false, false, false, false, false, 10 });
            ButtonsDTFields.Rows.Add(new object[] { "ShowText", "ShowText", "ShowText", "", "", "", false, false, false, false, false, 60 });

            dataTreeGridViewToolButton.EnableDelete = true;
            dataTreeGridViewToolButton.EnableUpdate = true;

            dataTreeGridViewToolButton.EnableTreeMoveUp = true;
            dataTreeGridViewToolButton.EnableTreeMoveDown = true;

            dataTreeGridViewToolButton.SetDataSourse(ButtonsDT, ButtonsDTFields, MyORIS_Interface);
        }

        /// <summary>
        /// Binds the task menu copy to the task grid as a tree keyed on MenuText_Translated with
        /// its image. Editing is enabled only so that BeforeUpdate can turn an edit into a task
        /// pick.
        /// </summary>
        void TaskBrowsInit()
        {
            dataTreeGridViewTasks.DefaultGriStyle = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Style><GridStyle><TreeColumnName TreeColumnName=\"MenuText_Translated\" ImageColumnNameForTreeColumn=\"Image\" /><ColumnHeader HeadersVisible=\"False\" Alignment=\"MiddleLeft\" Height=\"18\" BorderStyle=\"Raised\" /><RowHeader Visible=\"False\" ShowRowHeadeNumber=\"False\" Width=\"41\" BorderStyle=\"Raised\" /><Row AutoSizeRowsMode=\"None\" Height=\"22\" EvenRowBackColor=\"-657931\" /></GridStyle><Grid BorderStyle=\"SingleHorizontal\" /><GridColor ForeColor=\"0\" BackColor=\"0\" SelectionForeColor=\"0\" SelectionBackColor=\"0\" GridColor=\"-4144960\" BackgroundColor=\"-1\" /><ColumnStyle><AutoSizeColumnsMode AutoSizeColumnsMode=\"Fill\" /><Column Name=\"MenuText_Translated\" Visible=\"True\" Frozen=\"False\" DisplayIndex=\"0\" Width=\"300\"></Column><Column Name=\"Image\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"1\" Width=\"20\"></Column><Column Name=\"MenuText\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"2\" Width=\"300\"></Column><Column Name=\"OA_TaskMenuID\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"3\" Width=\"80\"></Column><Column Name=\"ParentID\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"4\" Width=\"100\"></Column><Column Name=\"Level\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"5\" Width=\"100\"></Column><Column Name=\"GUID\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"6\" Width=\"380\"></Column><Column Name=\"DLL\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"7\" Width=\"380\"></Column><Column Name=\"FormName\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"8\" Width=\"380\"></Column><Column Name=\"SequenceNumber\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"9\" Width=\"380\"></Column><Column Name=\"Macro\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"10\" Width=\"380\"></Column><Column Name=\"MacroType\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"11\" Width=\"380\"></Column></ColumnStyle></Style>";

            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref TaskDTDescription);

            TaskDTDescription.Rows.Add(new object[] { "OA_TaskMenuID", "OA_TaskMenuID", "OA_TaskMenuID", "", "", "", false, true, false, false, false, 0 });
            TaskDTDescription.Rows.Add(new object[] { "Image", "Image", "Image", "", "", "", false, false, false, false, false, 70 });

            dataTreeGridViewTasks.EnableExpandAll = true;
            dataTreeGridViewTasks.EnableUpdate = true;
            dataTreeGridViewTasks.EnableCollapsAll = true;
            dataTreeGridViewTasks.EnableFined = true;

            dataTreeGridViewTasks.SetDataSourse(TaskMenu, TaskDTDescription, MyORIS_Interface);

            // The tree is collapsed only when there are rows to collapse.
            if (TaskMenu.Rows.Count > 0)
            {
                dataTreeGridViewTasks.CollapsAll();
            }
        }
        #endregion

        private void FormUserTools_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
        }

        /// <summary>
        /// The close is cancelled when EnablCloseForm refuses; form options are saved only for a
        /// close that goes ahead.
        /// </summary>
        private void FormUserTools_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!EnablCloseForm())
            {
                e.Cancel = true;
                return;
            }

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
        }

        /// <summary>
        /// Decides whether the form may close. An OK result always may. Otherwise the current
        /// layout is compared with SourceXML: an equal layout closes without asking, and a changed
        /// one asks the user. Yes restores SourceXML onto the main form and closes, while No keeps
        /// the form open.
        /// </summary>
        private bool EnablCloseForm()
        {
            if (DialogResult == DialogResult.OK)
            {
                return true;
            }
            
            bool ForSave = false;

            string NewXML = MyVELVETRO_Tools.GetFormDockObjects(MainForm, ForSave);

            if (NewXML == SourceXML)
            {
                return true;
            }

            // The default button is No, so pressing Enter does not throw the changes away.
            DialogResult UserResult = MessageBox.Show(MyVELVETRO_Tools.TranslateString("Are you sure?", typeof(VELVETRO.DataTreeGridView).Assembly, "VELVETRO", MyORIS_Interface),
                                                      MyVELVETRO_Tools.TranslateString("All changes will be lost.", typeof(VELVETRO.DataTreeGridView).Assembly, "VELVETRO", MyORIS_Interface),
                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (UserResult == DialogResult.Yes)
            {
                // Re-applying the snapshot rebuilds the main form's strips as they were when this
                // form opened.
                MyVELVETRO_Tools.MenuAndToolStrip(MainForm, SourceXML, ref ForSave, CustomToolStrip, CustomButtoms, TaskMenu,
                                 ToolStripPanel1, ToolStripPanel2, ToolStripPanel3, ToolStripPanel4);
                return true;
            }

            return false;
        }

        # region Common

        public void TranslateMDIForm()
        {
            MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface);
        }

        #endregion

        /// <summary>
        /// Fills the Panel cell's drop-down with the four names that SetToolStrip and
        /// GetPanelNameByToolStrip understand.
        /// </summary>
        private void dataTreeGridViewToolStrip_ComboBoxButtonClick(object sender, VELVETRO.ComboBoxButtonEventArgs e)
        {
            e.CellComboBox.Items.Clear();

            e.CellComboBox.Items.Add("Up");
            e.CellComboBox.Items.Add("Left");
            e.CellComboBox.Items.Add("Right");
            e.CellComboBox.Items.Add("Down");
        }

        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridViewToolStrip.InsertNewRecord();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridViewToolStrip.StartEditing();
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridViewToolStrip.DeleteMarkedRecords();
        }

        /// <summary>
        /// The row index still points to the live row at this stage, so the name is read here for
        /// use in AfterDelete.
        /// </summary>
        private void dataTreeGridViewToolStrip_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            ToolStripNameForDelete = ToolStripDT.Rows[e.RowIndex]["Name"].ToString();
        }

        /// <summary>
        /// After a strip row is deleted, each custom strip with that name is emptied and hidden,
        /// its buttons are dropped from AllButtonsDT, and the buttons grid is refilled for whatever
        /// row is then current, unless that row is itself deleted.
        /// </summary>
        private void dataTreeGridViewToolStrip_AfterDelete(object sender, VELVETRO.AfterDeleteArgs e)
        {
            foreach (ToolStrip aToolStrip in CustomToolStrip)
            {
                if(aToolStrip.Name == ToolStripNameForDelete)
                {
                    aToolStrip.Items.Clear();
                    aToolStrip.Hide();
                }
            }

            RemovePrevButtons(ToolStripNameForDelete);

            ButtonsDT.Clear();
            ButtonsDT.AcceptChanges();

            // Selection handling is turned back on in case a delete happened while it was off.
            SelectionChangeEnable = true;
            if (ToolStripDT.Rows.Count > 0)
            {
                if(dataTreeGridViewToolStrip.CurrentRowIndex > -1)
                {
                    if (ToolStripDT.Rows[dataTreeGridViewToolStrip.CurrentRowIndex].RowState != DataRowState.Deleted)
                    {
                        GetSelectedButtons(ToolStripDT.Rows[dataTreeGridViewToolStrip.CurrentRowIndex]["Name"].ToString());
                    }
                }
            }            
        }

        /// <summary>
        /// Gives a new strip row the first free name "ToolStrip" + n, counting from 1, and sets its
        /// panel to Up. For example, if ToolStrip1 and ToolStrip3 exist, the new row gets
        /// ToolStrip2. If all 100000 names are taken, the row is left as it is.
        /// </summary>
        private void dataTreeGridViewToolStrip_AfterInsert(object sender, VELVETRO.AfterInsertArgs e)
        {
            for (int i = 1; i <= 100000; i++)
            {
                bool IsFind = false;
                string ToolStripName = "ToolStrip" + i;
                for (int j = 0; j < ToolStripDT.Rows.Count; j++)
                {
                    if (ToolStripDT.Rows[j]["Name"].ToString() == ToolStripName)
                    {
                        IsFind = true;
                        break;
                    }
                }
                if (IsFind == false)
                {
                    ToolStripDT.Rows[e.RowIndex]["Name"] = ToolStripName;
                    ToolStripDT.Rows[e.RowIndex]["Panel"] = "Up";
                    ToolStripDT.AcceptChanges();
                    return;
                }
            }
        }        

        private void button1_Click(object sender, EventArgs e)
        {
            ChooseTask();
        }

        /// <summary>
        /// Copies each selected task into the current strip's buttons, then applies the strip to
        /// the main form. With one selection, a duplicate or a non-leaf task shows a warning. With
        /// several, such tasks are skipped silently.
        /// </summary>
        private void ChooseTask()
        {
            // Turned off so that a strip row inserted by CopyTask does not trigger a save or
            // reload of ButtonsDT in the middle of the copy.
            SelectionChangeEnable = false;

            // The current strip index is read once, before CopyTask may insert the first strip
            // row.
            int ToolStripDTIndex = dataTreeGridViewToolStrip.CurrentRowIndex;
            int[] TaskMenuIndex = dataTreeGridViewTasks.GetSelectedRowIndexes();
            for (int i = 0; i < TaskMenuIndex.Length; i++)
            {
                if (TaskMenuIndex.Length > 1)
                {
                    CopyTask(TaskMenuIndex[i], ToolStripDTIndex, false);
                }
                else 
                {
                    CopyTask(TaskMenuIndex[i], ToolStripDTIndex, true);
                }
            }

            SelectionChangeEnable = true;
            SetToolStrip();
        }

        /// <summary>
        /// Adds one task as a button row in ButtonsDT. It returns early for index -1, for a GUID
        /// already in ButtonsDT, and for a task that has children.
        /// </summary>
        private void CopyTask(int TaskIndex, int ToolStripIndex, bool ShowMessage)
        {         
            if(TaskIndex == -1)
            {
                return;
            }

            // Duplicates are checked only against ButtonsDT, meaning the strip now being edited;
            // the same task may still sit on another strip.
            int RowIndex = MyGalmeBex.FindInDataTable(ButtonsDT, "GUID", TaskMenu.Rows[TaskIndex]["GUID"].ToString(), 0);
            if (RowIndex > -1)
            {
                if (ShowMessage)
                {
                    ActiveDatabase.ErrorAdd(-1, "Item already exists in buttons list.", "", "", ErrorTypeENUM.ErrorType_Warning, Name, "CopyTask", "CopyTask");
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                }

                return;
            }

            // Any TaskMenu row whose ParentID equals this task's OA_TaskMenuID means this task is
            // a branch, not a leaf.
            RowIndex = MyGalmeBex.FindInDataTable(TaskMenu, "ParentID", TaskMenu.Rows[TaskIndex]["OA_TaskMenuID"].ToString(), 0);
            if (RowIndex > -1)
            {
                if (ShowMessage)
                {
                    ActiveDatabase.ErrorAdd(51069, "", "Choose one or more leaf items.", "" , ErrorTypeENUM.ErrorType_Warning, Name, "CopyTask", "CopyTask");
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                }
                
                return;
            }

            ButtonsDT.Rows.Add(new object[0]);
            int NewRowIndex = ButtonsDT.Rows.Count - 1;

            if (!DBNull.Value.Equals(TaskMenu.Rows[TaskIndex]["Image"]))
            {
                ButtonsDT.Rows[NewRowIndex]["Image"] = MyGalmeBex.byteArrayToImage((byte[])TaskMenu.Rows[TaskIndex]["Image"]);
            }
            ButtonsDT.Rows[NewRowIndex]["Text"] = TaskMenu.Rows[TaskIndex]["MenuText_Translated"];
            ButtonsDT.Rows[NewRowIndex]["GUID"] = TaskMenu.Rows[TaskIndex]["GUID"];

            // With no strips yet, one is inserted, and its AfterInsert handler names it before it
            // is read below.
            if (ToolStripDT.Rows.Count == 0)
            {
                dataTreeGridViewToolStrip.InsertNewRecord();
            }
            // Without a current strip row, the button goes to the last strip in the table, which
            // is also the one just inserted in the empty case.
            if (ToolStripIndex == -1)
            {
                ButtonsDT.Rows[NewRowIndex]["ToolStrip"] = ToolStripDT.Rows[ToolStripDT.Rows.Count - 1]["Name"].ToString();
            }
            else
            {
                ButtonsDT.Rows[NewRowIndex]["ToolStrip"] = ToolStripDT.Rows[ToolStripIndex]["Name"].ToString();
            }

            // The new button numbers on from the row above it. For example, a previous
            // SequenceNumber of "3" gives 4, and the first row gets 1.
            int SequenceLastIndex = 1;
            if (NewRowIndex > 0)
            {
                SequenceLastIndex = MyGalmeBex.GetIntValue(ButtonsDT.Rows[NewRowIndex - 1]["SequenceNumber"].ToString()) + 1;
            }
            ButtonsDT.Rows[NewRowIndex]["SequenceNumber"] = SequenceLastIndex;

            ButtonsDT.AcceptChanges();
        }       

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            dataTreeGridViewToolButton.DeleteMarkedRecords();
        }    

        /// <summary>
        /// Each move is pushed to the main form at once, so the live strip follows the grid order.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {            
            dataTreeGridViewToolButton.MoveRowUp();
            SetToolStrip();
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {            
            dataTreeGridViewToolButton.MoveRowDown();
            SetToolStrip();
        }

        /// <summary>
        /// Before switching strips, the current buttons are written back into AllButtonsDT under
        /// the strip named in their first row, and then the new strip's buttons are loaded. An
        /// empty ButtonsDT saves nothing.
        /// </summary>
        private void dataTreeGridViewToolStrip_SelectionChanged(object sender, EventArgs e)
        {
            if (!SelectionChangeEnable)
            {
                return;
            }

            if (dataTreeGridViewToolStrip.CurrentRowIndex == -1)
            {
                return;
            }

            if (ButtonsDT.Rows.Count > 0)
            {
                SavePrevButtons(ButtonsDT.Rows[0]["ToolStrip"].ToString());
            }
            
            // Deleted or detached rows cannot give a name, so the buttons grid is not refilled for
            // them.
            if (ToolStripDT.Rows[dataTreeGridViewToolStrip.CurrentRowIndex].RowState != DataRowState.Deleted)
            {
                if (ToolStripDT.Rows[dataTreeGridViewToolStrip.CurrentRowIndex].RowState != DataRowState.Detached)
                {
                    GetSelectedButtons(ToolStripDT.Rows[dataTreeGridViewToolStrip.CurrentRowIndex]["Name"].ToString());
                }
            }
        }

        /// <summary>
        /// Refills ButtonsDT with copies of the AllButtonsDT rows for the given strip, keeping
        /// their order in AllButtonsDT.
        /// </summary>
        private void GetSelectedButtons(string ToolStripName)
        {
            ButtonsDT.Rows.Clear();
            for (int i = 0; i < AllButtonsDT.Rows.Count; i++)
            {
                if (AllButtonsDT.Rows[i]["ToolStrip"].ToString() == ToolStripName)
                {
                    ButtonsDT.Rows.Add(new object[0]);
                    MyGalmeBex.CopyDataTableRow(AllButtonsDT, i, ref ButtonsDT, ButtonsDT.Rows.Count - 1);
                }
            }
            ButtonsDT.AcceptChanges();
        }

        /// <summary>
        /// Replaces the strip's rows in AllButtonsDT with the current contents of ButtonsDT: first
        /// remove, then append.
        /// </summary>
        private void SavePrevButtons(string ToolStripName)
        {
            RemovePrevButtons(ToolStripName);
            SaveButtons();
            AllButtonsDT.AcceptChanges();
        }

        /// <summary>
        /// The loop runs from the end so that rows removed at once, such as rows still in the Added
        /// state, do not shift the indexes still to be visited.
        /// </summary>
        private void RemovePrevButtons(string ToolStripName)
        {
            for (int i = AllButtonsDT.Rows.Count - 1; i >= 0; i--)
            {
                if (AllButtonsDT.Rows[i]["ToolStrip"].ToString() == ToolStripName)
                {
                    DataRow aDataRow = AllButtonsDT.Rows[i];
                    aDataRow.Delete();
                }
            }
            // Accepting changes turns rows marked Deleted into real removals.
            AllButtonsDT.AcceptChanges();
        }

        /// <summary>
        /// Appends a copy of each ButtonsDT row to the end of AllButtonsDT, tagged with whatever
        /// strip name the row carries.
        /// </summary>
        private void SaveButtons()
        {
            if (ButtonsDT.Rows.Count > 0)
            {
                for (int i = 0; i < ButtonsDT.Rows.Count; i++)
                {
                    AllButtonsDT.Rows.Add(new object[0]);
                    ButtonsDT.AcceptChanges();
                    MyGalmeBex.CopyDataTableRow(ButtonsDT, i, ref AllButtonsDT, AllButtonsDT.Rows.Count - 1);
                }
            }
            AllButtonsDT.AcceptChanges();
        }

        /// <summary>
        /// A strip row edit, such as a new Panel value, is applied with ChangePanel set to true.
        /// </summary>
        private void dataTreeGridViewToolStrip_AfterUpdate(object sender, VELVETRO.AfterUpdateArgs e)
        {            
            SetToolStrip(true);
        }

        /// <summary>
        /// When a strip's name changes, its buttons in AllButtonsDT are moved from the old name to
        /// the new one. For example, a rename from ToolStrip1 to ToolStrip2 deletes the ToolStrip1
        /// rows and re-adds the current buttons tagged ToolStrip2.
        /// </summary>
        private void dataTreeGridViewToolStrip_BeforeStartUpdate(object sender, VELVETRO.BeforeStartUpdateArgs e)
        {
            if (e.ColumnName == "Name")
            {
                RemovePrevButtons(e.OldValue);
                for (int i = 0; i < ButtonsDT.Rows.Count; i++)
                {
                    ButtonsDT.Rows[i]["ToolStrip"] = e.NewValue;
                }
                ButtonsDT.AcceptChanges();
                SaveButtons();
            }
        }

        /// <summary>
        /// Any edit of the Name column in the strip grid is cancelled.
        /// </summary>
        private void dataTreeGridViewToolStrip_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            if (e.ColumnName == "Name")
            {
                e.Cancel = true;
            }

        }

        /// <summary>
        /// Applies the selected strip to the main form, using ButtonsDT as its button list and the
        /// panel chosen in its Panel cell. It returns early with no current row or no strips.
        /// </summary>
        void SetToolStrip(bool ChangePanel = false)
        {
            int SelectedToolTipRow = dataTreeGridViewToolStrip.CurrentRowIndex;
            if (SelectedToolTipRow == -1)
            {
                return;
            }
            if (ToolStripDT.Rows.Count == 0)
            {
                return;
            }

            string ToolStripName = ToolStripDT.Rows[SelectedToolTipRow]["Name"].ToString();

            string ToolStripPanelName = "toolStripPanel1";
            // An unknown or empty Panel value keeps the default toolStripPanel1, the same panel as
            // "Up".
            switch (ToolStripDT.Rows[SelectedToolTipRow]["Panel"].ToString())            
            {
                case "Up":
                    ToolStripPanelName = "toolStripPanel1";
                    break;
                case "Left":
                    ToolStripPanelName = "toolStripPanel2";
                    break;
                case "Right":
                    ToolStripPanelName = "toolStripPanel3";
                    break;
                case "Down":
                    ToolStripPanelName = "toolStripPanel4";
                    break;                
            }

            // Both positions are -1; the values are passed through to SetToolStripByName as they
            // are.
            int ToolStripPosition1 = -1;
            int ToolStripPosition2 = -1;
            
            MyVELVETRO_Tools.SetToolStripByName(MainForm, ToolStripName, ToolStripPanelName, CustomToolStrip, CustomButtoms, ToolStripPanel1, ToolStripPanel2, ToolStripPanel3, ToolStripPanel4, ButtonsDT, ToolStripPosition1, ToolStripPosition2, false);
        }

        private void dataTreeGridViewToolButton_AfterUpdate(object sender, VELVETRO.AfterUpdateArgs e)
        {
            SetToolStrip();
        }

        private void dataTreeGridViewToolButton_AfterDelete(object sender, VELVETRO.AfterDeleteArgs e)
        {
            SetToolStrip();
            // An emptied strip is also emptied in AllButtonsDT, so its buttons are not reloaded. The
            // deleted rows are still in ButtonsDT here (accepted after this event), so only the
            // current rows are counted.
            int SelectedToolStripRow = dataTreeGridViewToolStrip.CurrentRowIndex;
            if (ButtonsDT.Select().Length == 0 && SelectedToolStripRow > -1 && SelectedToolStripRow < ToolStripDT.Rows.Count)
            {
                RemovePrevButtons(ToolStripDT.Rows[SelectedToolStripRow]["Name"].ToString());
            }
        }

        
        private void dataTreeGridViewTasks_DoubleClick(object sender, EventArgs e)
        {
            ChooseTask();
        }
        /// <summary>
        /// Writes the main form's current strip layout as XML to the chosen file; the suggested
        /// file name is the form's Tag text.
        /// </summary>
        private void saveGridStyleToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            saveFileDialog1.InitialDirectory = "C:";
            saveFileDialog1.Title = "Save JaldaDor user tools";
            saveFileDialog1.FileName = Tag.ToString();
            saveFileDialog1.Filter = "MenuAndTools|*.OAMenuAndTools";

            if (saveFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                using (System.IO.StreamWriter wFile = new System.IO.StreamWriter(saveFileDialog1.FileName))
                {
                    bool ForSave = false;
                    string XMLText = MyVELVETRO_Tools.GetFormDockObjects(MainForm, ForSave);
                    wFile.Write(XMLText);
                }
            }
        }

        /// <summary>
        /// Applies a layout read from a file to the main form, then rebuilds this form's tables
        /// from the result.
        /// </summary>
        private void openGridStyleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog1.InitialDirectory = "C:";
            openFileDialog1.Title = "Open JaldaDor user tools";
            openFileDialog1.FileName = Tag.ToString();
            openFileDialog1.Filter = "MenuAndTools|*.OAMenuAndTools";

            if (openFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                string XMLText = File.ReadAllText(openFileDialog1.FileName);
                bool ForSave = false;

                MyVELVETRO_Tools.MenuAndToolStrip(MainForm, XMLText, ref ForSave, CustomToolStrip, CustomButtoms, TaskMenu,
                                 ToolStripPanel1, ToolStripPanel2, ToolStripPanel3, ToolStripPanel4);
                ReloadToolStrips();
            }
        }

        /// <summary>
        /// Offers the current layout for saving in the database under "MenuAndTools/" plus the user
        /// id, through the compact-edition connection or the normal one. The first argument is true
        /// on this save path and false on the load path below.
        /// </summary>
        private void updateDatabaseStyleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveDatabase == null) { return; }

            bool ForSave = false;
            string XMLText = MyVELVETRO_Tools.GetFormDockObjects(MainForm, ForSave);

            FormLoadSaveStyle MyFormLoadSaveStyle;
            if (ActiveDatabase.isDBCompactEdition)
            {
                MyFormLoadSaveStyle = new VELVETRO.FormLoadSaveStyle(true, VELVETRO.StyleTypeENUM.MenuAndTools, "MenuAndTools/" + ActiveDatabase.OA_UsersID, XMLText, ActiveDatabase.DBCeConnection, MyORIS_Interface);
            }
            else
            {
                MyFormLoadSaveStyle = new VELVETRO.FormLoadSaveStyle(true, VELVETRO.StyleTypeENUM.MenuAndTools, "MenuAndTools/" + ActiveDatabase.OA_UsersID, XMLText, ActiveDatabase.DBConnection, MyORIS_Interface);
            }

            MyFormLoadSaveStyle.ShowDialog();
        }

        /// <summary>
        /// Lets the user pick a stored layout; only an OK result applies it to the main form and
        /// reloads the tables.
        /// </summary>
        private void loadFromDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveDatabase == null) { return; }
            string SelectedXML = "";

            FormLoadSaveStyle MyFormLoadSaveStyle;
            if (ActiveDatabase.isDBCompactEdition)
            {
                MyFormLoadSaveStyle = new VELVETRO.FormLoadSaveStyle(false, VELVETRO.StyleTypeENUM.MenuAndTools, "MenuAndTools/" + ActiveDatabase.OA_UsersID, SelectedXML, ActiveDatabase.DBCeConnection, MyORIS_Interface);
            }
            else
            {
                MyFormLoadSaveStyle = new VELVETRO.FormLoadSaveStyle(false, VELVETRO.StyleTypeENUM.MenuAndTools, "MenuAndTools/" + ActiveDatabase.OA_UsersID, SelectedXML, ActiveDatabase.DBConnection, MyORIS_Interface);
            }

            if (MyFormLoadSaveStyle.ShowDialog() == DialogResult.OK)
            {
                SelectedXML = MyFormLoadSaveStyle.StyleForLoad;
                bool ForSave = false;
                MyVELVETRO_Tools.MenuAndToolStrip(MainForm, SelectedXML, ref ForSave, CustomToolStrip, CustomButtoms, TaskMenu,
                                 ToolStripPanel1, ToolStripPanel2, ToolStripPanel3, ToolStripPanel4);
                ReloadToolStrips();
            }
        }

        /// <summary>
        /// Clears all three tables and rebuilds them from the live strips. Selection handling is
        /// off during the rebuild so the cleared ButtonsDT is not saved over AllButtonsDT.
        /// Afterwards the buttons grid is refilled for the current row if that row is still in
        /// range.
        /// </summary>
        private void ReloadToolStrips()
        {
            SelectionChangeEnable = false;
            ButtonsDT.Clear();
            ButtonsDT.AcceptChanges();
            AllButtonsDT.Clear();
            AllButtonsDT.AcceptChanges();
            ToolStripDT.Clear();
            ToolStripDT.AcceptChanges();
            FillExistingToolStrips();
            SelectionChangeEnable = true;
            int CurrentRow = dataTreeGridViewToolStrip.CurrentRowIndex;
            if (CurrentRow > -1 && CurrentRow < ToolStripDT.Rows.Count)
            {
                GetSelectedButtons(ToolStripDT.Rows[CurrentRow]["Name"].ToString());
            }
        }

        /// <summary>
        /// Setting OK first lets EnablCloseForm allow the close without comparing layouts, so the
        /// changes stay.
        /// </summary>
        private void buttonSort_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void dataTreeGridViewTasks_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ChooseTask();
        }

        /// <summary>
        /// An edit in the task grid is cancelled and treated as a request to add the selected
        /// tasks.
        /// </summary>
        private void dataTreeGridViewTasks_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            e.Cancel = true;
            ChooseTask();
        }

        private void dataTreeGridViewToolButton_AfterMoveRow(object sender, AfterMoveRowArgs e)
        {
            // The field is pointed at the table passed by the event, so later code that reads
            // ButtonsDT uses the table as it stands after the move.
            ButtonsDT = e.pDatatable;
        }        
    }
}
