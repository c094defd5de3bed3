/*
 * Loads translation dictionaries from libraries beside the executable and uses them to translate
 * the main window's title, menus and toolbars. It also runs the task panel, a tree grid over a
 * copy of ActiveDatabase.TaskMenu whose rows open forms, views or macros. InitInterface must run
 * before any translation method, because they all read MyORIS_Interface.GlobalRM, whose slot 0 is
 * this program's own dictionary and whose other slots follow the library files found. The task
 * panel's width and its open or wrapped state live in Y_PozForTaskPanel and TaskPanelIsClosed,
 * which the mouse handlers, the wrap button and the resize handler share and SaveInterfaceSettings
 * stores. The rest shows the operation period and date range on two toolbar buttons, keeps bar
 * visibility in the "Main form" settings, lets a right click on the title bar bring back a hidden
 * menu bar, and creates a new local database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BralaDex;
using System.Resources;
using System.Globalization;
using VELVETRO;
using MelroRo;
using System.Diagnostics;

namespace JaldaDor
{
    public partial class ForMain : Form
    {
        #region Initalise Interface
        /// <summary>
        /// Initalise Interface Dictionary
        /// </summary>
        /// <param name="LanguageAbreviation"></param>
        private void InitInterface(string LanguageAbreviation)
        {
            // The main form's progress bar, status label and status strip are stored on
            // MyORIS_Interface, so code that holds only that object can reach them.
            MyORIS_Interface.ProgressBar = this.toolStripProgressBar1;
            MyORIS_Interface.StatusBarLabel = this.toolStripStatusLabelProgressText;
            MyORIS_Interface.MainFormStatusBar = this.statusStrip1;

            string startupPath = Application.StartupPath;
            // GetFiles with a pattern searches only the startup folder itself, not its subfolders.
            string[] DllFiles = System.IO.Directory.GetFiles(startupPath + @"\", "*.dll");
            //load all DLL for language
            System.Reflection.Assembly loadedAssembly;
            // The first pass only counts which matching libraries load; the assemblies found here
            // are not kept.
            int CountDLLToLoad = 1;
            for (int i = 0; i < DllFiles.Length; i++)
            {
                // A file that fails to load is skipped silently and not counted, and the loop goes
                // on with the next file.
                try
                {
                    string DLLName = System.IO.Path.GetFileNameWithoutExtension(DllFiles[i]);
                    // A library qualifies when its name without extension is longer than nine
                    // characters and its first nine, compared in upper case, are "DORVOTRO_"; a
                    // file named only "DORVOTRO_.dll" does not qualify.
                    if (DLLName.Length > 9 && DLLName.Substring(0, 9).ToUpper() == "DORVOTRO_")
                    {
                        loadedAssembly = System.Reflection.Assembly.LoadFrom(DLLName + ".dll");
                        // The count rises only after LoadFrom has returned without throwing.
                        CountDLLToLoad++;
                    }
                }
                catch { }
            }

            // The language is stored on every call, but the dictionary array below is built only
            // on the first call. A later call with another language keeps the same ResourceManager
            // set, and the new language takes effect through the UI culture that
            // TranslateInterface sets.
            MyORIS_Interface.LanguageAbreviation = LanguageAbreviation;
            if (MyORIS_Interface.GlobalRM == null)
            {
                // The array is sized from the count found in the first pass. Slot 0 always holds
                // this program's own "JaldaDor.Dictionary", which is why the counter starts at 1.
                // Library dictionaries then fill slots from 1 upward in the order GetFiles
                // returned them, and only libraries that loaded without an exception get a slot.
                MyORIS_Interface.GlobalRM = new System.Resources.ResourceManager[CountDLLToLoad];
                MyORIS_Interface.GlobalRM[0] = new System.Resources.ResourceManager("JaldaDor.Dictionary", typeof(ForMain).Assembly);
                // Reset so the counter now gives the next free slot instead of a total.
                CountDLLToLoad = 1;
                for (int i = 0; i < DllFiles.Length; i++)
                {
                    try
                    {
                        // The second pass repeats the same name test, so a library gets a slot
                        // when it loads again here.
                        string DLLName = System.IO.Path.GetFileNameWithoutExtension(DllFiles[i]);
                        if (DLLName.Length > 9 && DLLName.Substring(0, 9).ToUpper() == "DORVOTRO_")
                        {
                            loadedAssembly = System.Reflection.Assembly.LoadFrom(DLLName + ".dll");
                            // Each library's dictionary is looked up under "<name>.Dictionary"
                            // inside that library, so DORVOTRO_Abc.dll must embed resources with
                            // base name DORVOTRO_Abc.Dictionary.
                            // TranslateUserToolstripButoonTiphelp later finds slots by this same
                            // base name.
                            MyORIS_Interface.GlobalRM[CountDLLToLoad] = new System.Resources.ResourceManager(DLLName + ".Dictionary", loadedAssembly);
                            CountDLLToLoad++;
                        }
                    }
                    catch { }
                }
            }

        }
        #endregion

        #region Translation
        /// <summary>
        /// Translate interface
        /// </summary>
        /// <param name="AllMenuItems"></param>
        private void TranslateInterface(bool AllMenuItems)
        {
            // Without a language from InitInterface, nothing is translated and the culture is left
            // as it is.
            if (MyORIS_Interface.LanguageAbreviation == null) return;
            // ResourceManager.GetString without a culture argument uses the current UI culture, so
            // this has to be set before any lookup below.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(MyORIS_Interface.LanguageAbreviation);
            // The culture is set before this check, so it still applies when no dictionaries
            // exist.
            if (MyORIS_Interface.GlobalRM == null) return;

            //Localisation of main window
            var LocalisationMainWindow = this.Tag.ToString();
            // The form's Tag holds the resource key for the title; a failing lookup keeps the Tag
            // text itself as the title.
            try
            {
                // A missing translation (null) keeps the untranslated title.
                LocalisationMainWindow = MyORIS_Interface.GlobalRM[0].GetString(this.Tag.ToString()) ?? LocalisationMainWindow;
            }
            catch { }

            // DateTime.MinValue stands for no HASPDate, and then the title gets no date.
            if (this.ActiveDatabase.HASPDate != DateTime.MinValue)
            {
                DateTime dt = DateTime.Now;
                // The date is added only once at least one full year has passed, as YearsDiff
                // counts it.
                if (this.YearsDiff(this.ActiveDatabase.HASPDate, dt) >= 1)
                {
                    string Format1 = "";
                    if (MyORIS_Interface != null)
                    {
                        // If the setting is absent, the default "dd.MM.yyyy" is used; an empty
                        // Format1 would make DateTime.ToString fall back to the general format.
                        Format1 = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyORIS_Interface);
                    }
                    // The title gains a space, the date and square brackets at its end.
                    LocalisationMainWindow += " [" + this.ActiveDatabase.HASPDate.ToString(Format1) + "]";
                }
            }

            // The title is assigned once, after all its parts are joined, so the window shows no
            // partial text.
            this.Text = LocalisationMainWindow;

            // Task names are translated after the title, still under the UI culture set above.
            TranslateTaskNames();
        }


        /// <summary>
        /// Calculated difference in years
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private int YearsDiff(DateTime start, DateTime end)
        {
            // Starts one below the plain year difference and adds one back only if the anniversary
            // in the end year has been reached. Example: a start of month 5 day 10 in year Y and
            // an end of month 5 day 9 in Y+1 give 1-1 = 0 and stay 0; an end of month 5 day 10
            // gives 1. An end before the start gives a negative result.
            int diff = end.Year - start.Year - 1;
            // A start of month 2 day 29 counts its anniversary from 1 March in years without that
            // day, since month 3 is greater than month 2.
            if (end.Month > start.Month || (end.Month == start.Month && end.Day >= start.Day))
            {
                diff += 1;
            }
            else
            {
                diff += 0;
            }
            return diff;
        }
        /// <summary>
        /// Translate interface of all MDI Chiles/Childs
        /// </summary>
        private void TranslateAllMDIChiled()
        {
            // Only children that implement TranslateMDI are translated; any other MDI child keeps
            // its current text.
            foreach (Form item in this.MdiChildren)
            {
                TranslateMDI frmMdiChild = item as TranslateMDI;
                if (frmMdiChild != null)
                {
                    frmMdiChild.TranslateMDIForm();
                }
            }
        }
        /// <summary>
        /// set Active Form from activeMDIForm
        /// </summary>
        private void ActivateAllMDIChiled()
        {
            // With no active child, nothing is reactivated.
            if (this.ActiveMdiChild != null)
            {
                // The reference is kept because ActiveMdiChild changes once activation is cleared.
                Form CurFrm = this.ActiveMdiChild;
                // Setting the active child to null and back re-runs MDI activation for the same
                // form, so its merged menus and toolbars are merged again. Mono's MdiClient takes no null child (NullReferenceException).
                try { this.ActivateMdiChild(null); } catch (NullReferenceException) { }
                this.ActivateMdiChild(CurFrm);
            }
        }
        /// <summary>
        /// Translate all buttons on actionBar, toolbar, miscellaneous bar
        /// </summary>
        private void TranslateToolstripTools()
        {
            // The three fixed strips use comma-separated Tags that name a dictionary slot and a
            // key. Buttons on CustomToolStrip strips carry a task GUID instead and are translated
            // through TaskMenu.
            this.TranslateToolstripButoonTiphelp(toolStripAction);
            this.TranslateToolstripButoonTiphelp(toolStripTools);
            this.TranslateToolstripButoonTiphelp(toolStripMiscellaneous);
            // The operation-period buttons use a different Tag format and have their own method.
            this.TranslateOperPeriodButton();

            foreach (var item in this.CustomToolStrip)
            {
                this.TranslateUserToolstripButoonTiphelp(item);
            }
        }
        /// <summary>
        /// Translate buttons, which parents stays in MenuStrip.
        /// </summary>
        /// <param name="toolStripBut"></param>
        private void TranslateUserToolstripButoonTiphelp(ToolStrip toolStripBut)
        {
            //make button translatable through Task Menu system

            for (int i = 0; i <= toolStripBut.Items.Count - 1; i++)
            {
                // Items with a null or empty Tag are left alone, as are items whose GUID is not in
                // ActiveDatabase.TaskMenu (index -1).
                if ((toolStripBut.Items[i].Tag != null) && (toolStripBut.Items[i].Tag.ToString() != ""))
                {
                    var index = MyGalmeBex.FindInDataTable(ActiveDatabase.TaskMenu, "GUID", toolStripBut.Items[i].Tag.ToString(), 0);
                    if (index > -1)
                    {
                        // Finds the dictionary whose base name is the task row's DLL value plus
                        // ".Dictionary", the name given at load time, so a DLL value of "JaldaDor"
                        // matches slot 0. If no slot matches, the button keeps its current text.
                        for (int ii = 0; ii < MyORIS_Interface.GlobalRM.Length; ii++)
                        {
                            if (MyORIS_Interface.GlobalRM[ii].BaseName == ActiveDatabase.TaskMenu.Rows[index]["DLL"].ToString() + ".Dictionary")
                            {
                                // The untranslated MenuText is written first, so a failed or empty
                                // lookup still leaves the task's own caption and not an older one.
                                toolStripBut.Items[i].Text = ActiveDatabase.TaskMenu.Rows[index]["MenuText"].ToString();
                                string TranslatedText = toolStripBut.Items[i].Text;
                                try
                                {
                                    TranslatedText = MyORIS_Interface.GlobalRM[ii].GetString(TranslatedText);
                                }
                                catch { }
                                if (TranslatedText != null && TranslatedText != "")
                                    toolStripBut.Items[i].Text = TranslatedText;

                                // Only the first dictionary with a matching name is used.
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Translate buttons, which parents stay in MainMenu.
        /// </summary>
        /// <param name="toolStripBut"></param>
        private void TranslateToolstripButoonTiphelp(ToolStrip toolStripBut)
        {
            //Process translated text for Tooltip
            for (int i = 0; i <= toolStripBut.Items.Count - 1; i++)
            {
                // Items without a comma in their Tag are skipped, so plain buttons keep the text
                // set in the designer.
                if ((toolStripBut.Items[i].Tag != null) && (toolStripBut.Items[i].Tag.ToString() != "") && (toolStripBut.Items[i].Tag.ToString().IndexOf(",") != -1))
                {
                    String strText;
                    int iDLL = 0;
                    //разделители для макросов избранного
                    string[] masText = toolStripBut.Items[i].Tag.ToString().Split(new char[] {','});
                    // The Tag must have at least three comma-separated parts, the first an
                    // integer. The first part picks the GlobalRM slot, and the third is both the
                    // key and the fallback text; for example "0,,New" looks up "New" in slot 0.
                    strText = masText[2];
                    iDLL = int.Parse(masText[0]);
                    var CaptionTranslated = strText;
                    try
                    {
                        // Items with MergeAction.Replace always use slot 0, whatever slot the Tag
                        // names.
                        if (toolStripBut.Items[i].MergeAction != MergeAction.Replace)
                        {
                            CaptionTranslated = MyORIS_Interface.GlobalRM[iDLL].GetString(masText[2].ToString());
                        }
                        else
                        {
                            CaptionTranslated = MyORIS_Interface.GlobalRM[0].GetString(masText[2].ToString());
                        }
                    }
                    catch { }
                    // A thrown lookup leaves CaptionTranslated equal to the key, and a null result
                    // goes to the else branch, so in both cases the key shows as text and tooltip.
                    if (CaptionTranslated != null)
                    {
                        toolStripBut.Items[i].Text = CaptionTranslated;
                        // The tooltip copies the caption, so the two always change together.
                        toolStripBut.Items[i].ToolTipText = toolStripBut.Items[i].Text;
                    }
                    else //*if not found - assign nontranslated text of button
                    {
                        toolStripBut.Items[i].Text = strText;
                        toolStripBut.Items[i].ToolTipText = strText;
                    }

                }
            }
        }
        /// <summary>
        /// Translated menu
        /// </summary>
        private void TranslateMenu()
        {
            // Text from the first " (" onward is set aside before translation, so a suffix such as
            // " (3)" on the messages item survives the translation.
            string cur = "";
            int iSpace = messagesToolStripMenuItem.Text.IndexOf(" (");
            if (iSpace != -1)
            {
                cur = messagesToolStripMenuItem.Text.Substring(iSpace);
            }

            // Each top-level item is translated first, then its whole drop-down tree.
            foreach (ToolStripMenuItem item in this.menuStrip1.Items)
            {
                this.SetTextToMenuText(item);
                this.TranslateSubMenu(item);
            }

            // The saved suffix is appended to whatever text the item has after translation.
            messagesToolStripMenuItem.Text = messagesToolStripMenuItem.Text + cur;
        }
        /// <summary>
        /// Translated submenu
        /// </summary>
        /// <param name="MnuItems"></param>
        private void TranslateSubMenu(ToolStripMenuItem MnuItems)
        {
            // OfType skips separators and other non-menu entries, and the recursion reaches every
            // depth of submenu.
            foreach (ToolStripMenuItem contextMenu in MnuItems.DropDownItems.OfType<ToolStripMenuItem>())
            {
                if (contextMenu.Text != null)
                {
                    this.SetTextToMenuText(contextMenu);
                    this.TranslateSubMenu(contextMenu);
                }
            }
        }

        /// <summary>
        /// Translate control in ToolstripMenuItem
        /// </summary>
        /// <param name="cntrl"></param>
        private void SetTextToMenuText(ToolStripMenuItem cntrl)
        {
            String strText;
            int iDLL = 0;
            if (cntrl.Tag == null)
            {
                if (cntrl.Text != "")
                {
                    //*using global resource manager
                    strText = cntrl.Text;
                    try
                    {
                        strText = MyORIS_Interface.GlobalRM[0].GetString(cntrl.Text);
                    }
                    catch { }
                }
            }
            else
            {
                //*using not global resource manager
                if (cntrl.Tag.ToString().IndexOf(",") != -1)
                {
                    //разделители для макросов избранного
                    string[] masText = cntrl.Tag.ToString().Split(new char[] {','});
                    //0 - GlobalRM. 1 - OA_TaskMenuID. Если 1 != "", то будет найдена строка в таблице ActiveDataBase.TaskMenu.
                    //2 - Если предыдущее поле указывал на ячейку, то сохраняется сюда перевод, рассчитанный в BeforeRefreshGrid()
                    strText = masText[2];
                    // As in TranslateToolstripButoonTiphelp, the Tag needs three comma-separated
                    // parts with an integer first part; a Tag without a comma leaves the item
                    // unchanged.
                    iDLL = int.Parse(masText[0]);

                    if (masText[1].ToString() != "")
                    {
                        // A non-empty second part takes the text from the MenuText_Translated
                        // column of the TaskMenu row with that OA_TaskMenuID. If no row has that
                        // ID, the third part stays as text and no dictionary is consulted.
                        int iRow = MyGalmeBex.FindInDataTable(ActiveDatabase.TaskMenu, "OA_TaskMenuID", masText[1].ToString(), 0);
                        if (iRow > -1)
                        {
                            strText = ActiveDatabase.TaskMenu.Rows[iRow]["MenuText_Translated"].ToString();
                        }
                    }
                    else
                    {
                        try
                        {
                            // Items with MergeAction.Replace read slot 0; all others read the slot
                            // the Tag names.
                            if (cntrl.MergeAction != MergeAction.Replace)
                            {
                                strText = MyORIS_Interface.GlobalRM[iDLL].GetString(masText[2].ToString());
                            }
                            else
                            {
                                strText = MyORIS_Interface.GlobalRM[0].GetString(masText[2].ToString());
                            }
                            // A missing key returns null, and an exception such as a slot out of
                            // range lands in the catch; both fall back to the third part.
                            if(strText == null)
                            {
                                strText = masText[2];
                            }
                        }
                        catch
                        {
                            strText = masText[2].ToString();
                        }
                    }

                    // Text is assigned only on this comma-Tag path.
                    cntrl.Text = strText;
                }
            }
        }
        #endregion

        #region Task panel functions
        /// <summary>
        /// Set Visability to TaskPanel and show data
        /// </summary>
        private void ShowTaskPanel()
        {
            // The flag stays false while the grid loads, and after the early return, so
            // callingForm ignores clicks and Enter on a grid that is not fully built.
            dataTreeGridViewTasksAlreadyLoaded = false;
            // With no task rows the grid is not built, and the panel shows nothing.
            if (ActiveDatabase.TaskMenu.Rows.Count == 0)
            {
                return;
            }

            // An empty description table marks the first call. Later calls only refresh the grid,
            // and dataTreeGridViewTasks_BeforeRefreshGrid supplies a fresh copy of TaskMenu for
            // that.
            if (TaskDTDescription.Columns.Count == 0)
            {
                // The style XML makes MenuText_Translated the tree column, with the Image column
                // as its icon, and hides the row and column headers.
                string sStyle = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Style>
    <GridStyle>
        <TreeColumnName TreeColumnName=""MenuText_Translated"" ImageColumnNameForTreeColumn=""Image"" />
        <ColumnHeader HeadersVisible=""False"" Alignment=""MiddleLeft"" Height=""18"" BorderStyle=""Raised"" />
        <RowHeader Visible=""False"" ShowRowHeadeNumber=""False"" Width=""41"" BorderStyle=""Raised"" />
        <Row AutoSizeRowsMode=""None"" Height=""22"" EvenRowBackColor=""-657931"" />
    </GridStyle>
    <Grid BorderStyle=""SingleHorizontal"" />
    <GridColor ForeColor=""0"" BackColor=""0"" SelectionForeColor=""0"" SelectionBackColor=""0"" GridColor=""-4144960"" BackgroundColor=""-1"" />
    <ColumnStyle>
        <AutoSizeColumnsMode AutoSizeColumnsMode=""Fill"" />";
                //Field, HeaderText, ToolTipText, OA_DimensionsID, View, Format, ReadOnly, Visible, AllowEdit, AllowEmpty, AllowSum, Width,

                for (int i = 0; i < ActiveDatabase.TaskMenu.Columns.Count; i++)
                {
                    // Every TaskMenu column gets a Column entry: MenuText_Translated is visible at
                    // display position 0 and 300 wide, and each other column is hidden, 20 wide,
                    // with its column index as display position.
                    if (ActiveDatabase.TaskMenu.Columns[i].ColumnName == "MenuText_Translated")
                    {
                        sStyle += @"<Column Name=""MenuText_Translated"" Visible=""True"" Frozen=""False"" DisplayIndex=""0"" Width=""300""></Column>";
                    }
                    else
                    {
                        sStyle += @"<Column Name=""" + ActiveDatabase.TaskMenu.Columns[i].ColumnName + @""" Visible=""False"" Frozen=""False"" DisplayIndex=""" + i.ToString() + @""" Width=""20""></Column>";
                    }
                }
                // Closes the ColumnStyle and Style elements opened in the header text.
                sStyle += @"</ColumnStyle></Style>";

                dataTreeGridViewTasks.DefaultGriStyle = sStyle;

                // Each added row holds twelve values, in the order the list above the loop names.
                MyVELVETRO_Tools.CreateFieldDescriptionTable(ref TaskDTDescription);
                TaskDTDescription.Rows.Add(new object[] { "OA_TaskMenuID", "OA_TaskMenuID", "OA_TaskMenuID", "", "", "", false, true, false, false, false, 0 });
                TaskDTDescription.Rows.Add(new object[] { "Image", "Image", "Image", "", "", "", false, false, false, false, false, 70 });
                dataTreeGridViewTasks.EnableQuickSearch = true;
                dataTreeGridViewTasks.EnableExpandAll = true;
                dataTreeGridViewTasks.EnableCollapsAll = true;
                dataTreeGridViewTasks.EnableFined = true;
                dataTreeGridViewTasks.EnableRefresh = true;

                // The grid is given a copy, so changes made in the grid stay out of
                // ActiveDatabase.TaskMenu; RealLaunchForm reads rows back through the grid's
                // SourceDataTable.
                this.TaskMenuForPanel = ActiveDatabase.TaskMenu.Copy();
                dataTreeGridViewTasks.SetDataSourse(this.TaskMenuForPanel, TaskDTDescription, MyORIS_Interface);
            }
            else
            {
                dataTreeGridViewTasks.RefreshGrid();
            }

            // The tree is collapsed so that only top-level tasks show after each load or refresh.
            if (this.TaskMenuForPanel.Rows.Count > 0)
            {
                dataTreeGridViewTasks.CollapsAll();
            }

            dataTreeGridViewTasksAlreadyLoaded = true;
        }
        /// <summary>
        /// Mouse down for dragging TaskPanel bolder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel2_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores where inside the grip the press happened; the drag flag makes MouseMove
            // resize the panel.
            Y_PozForTaskPanel = e.X;
            StartResizeTaskPanel = true;
        }
        /// <summary>
        /// Mouse Move function for dragging TaskPanel bolder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel2_MouseMove(object sender, MouseEventArgs e)
        {
            if (StartResizeTaskPanel)
            {
                // The grip's left edge plus the pointer's X inside the grip gives the pointer's X
                // in the task panel. Example: with the grip at X 200 and the pointer 5 inside it,
                // the value is 205; SetTaskPanelPosition then makes the panel 217 wide and the
                // grid 200 wide, and puts the grip at 205.
                Y_PozForTaskPanel = this.panelTaskPanelResize.Location.X + e.X;
                SetTaskPanelPosition();
            }
        }
        /// <summary>
        /// Mouse Up function for dragging TaskPanel bolder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel2_MouseUp(object sender, MouseEventArgs e)
        {
            // Settings are saved once, on release, not on every move.
            StartResizeTaskPanel = false;
            SaveInterfaceSettings();
        }

        /// <summary>
        /// Wrap to small TaskPanel
        /// </summary>
        private void WrapTaskPanelPosition()
        {
            // When wrapped, the panel is 12 pixels wide, the grip and grid are hidden, and the
            // button is centred vertically and shows ">".
            this.panelTaskPanel.Width = 12;
            this.panelTaskPanelResize.Location = new Point(1, 0);
            this.buttonTaskPanelWrop.Location = new Point(0, this.panelTaskPanel.Height / 2 - this.buttonTaskPanelWrop.Height / 2);
            this.buttonTaskPanelWrop.Text = ">";
            this.dataTreeGridViewTasks.Visible = false;
            this.panelTaskPanelResize.Visible = false;
            panelTaskPanel.Focus();
        }

        /// <summary>
        /// Draw TaskPanel in opened position
        /// </summary>
        private void SetTaskPanelPosition()
        {
            // Positions under 12 are ignored, so dragging the grip to the far left leaves the
            // panel as it was instead of shrinking it below the button width.
            if (Y_PozForTaskPanel >= 12)
            {
                // The panel is 12 pixels wider than the position, which leaves room for the
                // 12-pixel grip at its right.
                this.panelTaskPanel.Width = Y_PozForTaskPanel + 12;
                this.panelTaskPanelResize.Location = new Point(Y_PozForTaskPanel, 0);
                this.panelTaskPanelResize.Width = 12;
                this.panelTaskPanelResize.Visible = true;
                this.dataTreeGridViewTasks.Width = Y_PozForTaskPanel - 5;
                this.buttonTaskPanelWrop.Location = new Point(Y_PozForTaskPanel, this.panelTaskPanel.Height / 2 - this.buttonTaskPanelWrop.Height / 2);
                this.buttonTaskPanelWrop.Text = "<";
                this.dataTreeGridViewTasks.Visible = true;
                menuStrip1.Focus();
            }
        }
        /// <summary>
        /// Event: Wrap button for TaskPanel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            SetPanelPositionOrWrapIt();
        }

        /// <summary>
        /// Invert status for TaskPanel.
        /// If TaskPanel is closed - set opened position. If TaskPanel is opened - worap TaskPanel
        /// </summary>
        private void SetPanelPositionOrWrapIt()
        {
            // Opening from the wrapped state raises the position to at least 12, so
            // SetTaskPanelPosition does not ignore it.
            if (TaskPanelIsClosed)
            {
                if (Y_PozForTaskPanel < 12) { Y_PozForTaskPanel = 12; }
                TaskPanelIsClosed = false;
                SetTaskPanelPosition();
            }
            else
            {
                TaskPanelIsClosed = true;
                WrapTaskPanelPosition();
            }
            // The new state is saved after either change.
            SaveInterfaceSettings();
        }

        /// <summary>
        /// Set TaskPanel start position
        /// </summary>
        private void TaskSetPanelStartPosition()
        {
            // Applies the saved state. If the panel is open but the saved position is below 12,
            // SetTaskPanelPosition changes nothing.
            if (TaskPanelIsClosed == false)
            {
                SetTaskPanelPosition();
            }
            else
            {
                WrapTaskPanelPosition();
            }
        }
        #endregion

        #region TaskPanelSettings
        /// <summary>
        /// Event: Form Resize (set Wrap TaskPanel here)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ForMain_Resize(object sender, EventArgs e)
        {
            // Only the open panel needs its button recentred here, since the button's vertical
            // centre depends on the panel height.
            if (!TaskPanelIsClosed)
            {
                this.buttonTaskPanelWrop.Location = new Point(Y_PozForTaskPanel, this.panelTaskPanel.Height / 2 - this.buttonTaskPanelWrop.Height / 2);
            }
        }
        /// <summary>
        /// Event: SelectionChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridViewTasks_SelectionChanged(object sender, EventArgs e)
        {
        }
        #endregion
        #region TaskPanel CallingForm actions
        /// <summary>
        /// Event: Calling form by Enter key 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridViewTasks_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter launches the selected task the same way a cell click does.
            if (e.KeyCode == Keys.Return)
            {
                this.callingForm();
            }
        }

        /// <summary>
        /// Call form from TaskPanel
        /// </summary>
        private void callingForm()
        {
            // Launches are ignored until ShowTaskPanel has finished loading.
            if (!(dataTreeGridViewTasksAlreadyLoaded))
            {
                return;
            }

            // A negative CurrentRowIndex means no row is current.
            if (dataTreeGridViewTasks.CurrentRowIndex < 0) return;

            // The grid's current row index is also used as the row index into its SourceDataTable.
            RealLaunchForm(dataTreeGridViewTasks.CurrentRowIndex);
        }
        #endregion

        #region Buttons Calling Form

        /// <summary>
        /// initialise buttoms
        /// </summary>
        private void SetButtonCatcher()
        {
            // Each call adds another handler, so calling this twice for the same button makes one
            // click launch the task twice.
            foreach (ToolStripButton item in this.CustomButtoms)
            {
                item.Click += new System.EventHandler(this.tsb_Click);
            }
        }

        /// <summary>
        /// send request for call form, when clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsb_Click(object sender, EventArgs e)
        {
            ToolStripButton iToolStripButton = sender as ToolStripButton;
            if (iToolStripButton == null) return;
            // The Tag holds a task GUID; an empty Tag, or a GUID missing from TaskMenu, launches
            // nothing.
            if (iToolStripButton.Tag.ToString() == "") return;
            int index = MyGalmeBex.FindInDataTable(ActiveDatabase.TaskMenu, "GUID", iToolStripButton.Tag.ToString(), 0);
            if (index == -1) return;
            // The index is found in ActiveDatabase.TaskMenu, but RealLaunchForm reads the grid's
            // SourceDataTable, so both tables need the same row order.
            RealLaunchForm(index);
        }
        #endregion
        #region Call Form in MainWindow
        /// <summary>
        /// Launch Form for Selected Task
        /// </summary>
        private void RealLaunchForm(int Index)
        {
            string DLLName = "";
            string FormName = "";
            string MacroNameXML = "";
            string ViewName = "";
            string menuText = "";
            string OA_StylesID = "";
            string GUID = "";

            // If a column is missing, the values read before it are kept and the rest stay empty.
            try
            {
                DLLName = dataTreeGridViewTasks.SourceDataTable.Rows[Index]["DLL"].ToString();
                FormName = dataTreeGridViewTasks.SourceDataTable.Rows[Index]["FormName"].ToString();
                MacroNameXML = dataTreeGridViewTasks.SourceDataTable.Rows[Index]["Macro"].ToString();
                ViewName = dataTreeGridViewTasks.SourceDataTable.Rows[Index]["ViewName"].ToString();
                menuText = dataTreeGridViewTasks.SourceDataTable.Rows[Index]["MenuText"].ToString();
                OA_StylesID = dataTreeGridViewTasks.SourceDataTable.Rows[Index]["OA_StylesID"].ToString();
                GUID = dataTreeGridViewTasks.SourceDataTable.Rows[Index]["GUID"].ToString();
            }
            catch { }
            // A style ID takes precedence: the row opens as an MDI child even without a form or
            // view name.
            if (OA_StylesID != "")
            {
                ActivateMDIChildForm(DLLName, FormName, ViewName, menuText, OA_StylesID, GUID); ;
                return;
            }

            // Next, a DLL with a form name opens that form; otherwise a DLL with a view name opens
            // the view. Only when neither pair is complete is the macro considered, and a row with
            // none of these does nothing.
            if((DLLName != "") && (FormName != "") )
            {
                if (FormName != "")
                {
                    ActivateMDIChildForm(DLLName, FormName, ViewName, menuText, OA_StylesID, GUID); ;
                    return;
                }
            }
            else if((DLLName != "") && (ViewName != ""))
            {
                if (ViewName != "")
                {
                    //Открывает основной вид
                    ActivateMDIChildForm(DLLName, FormName, ViewName, menuText, OA_StylesID, GUID); ;
                    return;
                }
            }
            else if (MacroNameXML != "")
            {
                // Queries OA_MacroDesable for a row that names this macro and either the current
                // user or one of the departments in DepartmentAncestryIDs. Single quotes in the
                // macro name are doubled so the name stays inside the N'...' literal, and an empty
                // result means no such row exists.
                string sMacroDenyID = MyGalmeBex.GetValue("Select [OA_MacroDesableID]  FROM [OA_MacroDesable]  WHERE ([OA_UsersID]=" + ActiveDatabase.OA_UsersID + " OR [OA_DepartmentsID] IN(" + ActiveDatabase.DepartmentAncestryIDs + ")) AND [Name]=N'" + MacroNameXML.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout);
                if (sMacroDenyID == "")
                {
                    MyClassRunMacro.RunMacroByName(ActiveDatabase, MyORIS_Interface, MacroNameXML, false);
                }
                else
                {
                    // A matching row adds warning 51051 naming the macro to the database's error
                    // list, and ShowErrorMessage then displays it.
                    this.ActiveDatabase.ErrorAdd(51051, "", "<T>Macro</T> [" + MacroNameXML + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Warning, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase);
                }
            }
        }
        #endregion


        #region event: toolbar click
        /// <summary>
        /// Event - TipHelp for Toolbuttons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Both period buttons open the same dialog.
            SetOperPeriodToButton(true);
        }

        /// <summary>
        /// Event - TipHelp for Toolbuttons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            SetOperPeriodToButton(true);
        }
        #endregion event: toolbar click

        #region toolbar Oper period
        /// <summary>
        /// Set Operation period to toolbar
        /// </summary>
        /// <param name="ShowOPerperiod"></param>
        private void SetOperPeriodToButton(bool ShowOPerperiod = false)
        {
            // Before any database is open, the buttons are left untouched.
            if (this.ActiveDatabase == null)
            {
                return;
            }
            // An empty DataBaseVersion disables both buttons and skips the period texts.
            if (this.ActiveDatabase.DataBaseVersion == "")
            {
                this.toolStripButton1.Enabled = false;
                this.toolStripButton2.Enabled = false;
                return;
            }
            this.toolStripButton1.Enabled = true;
            this.toolStripButton2.Enabled = true;
            bool RefreshOpenedForms = false;
            if (ShowOPerperiod)
            {
                // The dialog is modal. Only OK with ReflectPeriodInOpenedForms set makes the open
                // forms reload, at the end, after both button texts are updated.
                FormOperPeriodUpdate frmOperPeriodUpdate = new FormOperPeriodUpdate(0, 0, 0, this.ActiveDatabase.OA_UsersID, this.ActiveDatabase, MyORIS_Interface);
                if (frmOperPeriodUpdate.ShowDialog() == DialogResult.OK)
                {
                    if (frmOperPeriodUpdate.ReflectPeriodInOpenedForms)
                    {
                        RefreshOpenedForms = true;
                    }
                }
            }
            string Format1 = "";
            if (MyORIS_Interface != null)
            {
                Format1 = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyORIS_Interface);
            }
            MyCheckOperationPeriod.Get(this.ActiveDatabase);

            // Period type "" or "U" shows "Unlimited"; any other type shows DateFrom-DateTo in the
            // date format setting.
            if ((MyCheckOperationPeriod.OperationPeriodType == "") || (MyCheckOperationPeriod.OperationPeriodType == "U"))
            {
                //отображаем неограничено
                toolStripButton1.Text = "Unlimited";
            }
            else
            {
                toolStripButton1.Text = MyCheckOperationPeriod.DateFrom.ToString(Format1) + "-" + MyCheckOperationPeriod.DateTo.ToString(Format1);
            }

            // The range is stored per database under "GlobalPeriod/" plus DBName and parsed into
            // TMP_DPCC.
            string DiapazonSetting = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + this.DBName, "", MyORIS_Interface);
            this.TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(DiapazonSetting);

            // Translation runs after the "Unlimited" text is set, so it can replace that word with
            // its translation; a date range is left as it is.
            TranslateOperPeriodButton();

            //По умолчанию берем полный период
            DateTime StartDiapazonDate = DateTime.Now;
            DateTime EndDiapazonDate = StartDiapazonDate;
            // The full period is fetched only when the stored range lacks a start or an end, and
            // only the missing side is filled. Example: a stored start with no end keeps the start
            // and takes the end of the full period.
            if (this.TMP_DPCC.DiapazonStartDate == DateTime.MinValue || this.TMP_DPCC.DiapazonEndDate == DateTime.MinValue)
            {
                MyBoTools.GetFullPeriod(ref StartDiapazonDate, ref EndDiapazonDate, this.ActiveDatabase);
            }
            if (this.TMP_DPCC.DiapazonStartDate == DateTime.MinValue)
            {
                this.TMP_DPCC.DiapazonStartDate = StartDiapazonDate;
            }
            if (this.TMP_DPCC.DiapazonEndDate == DateTime.MinValue)
            {
                this.TMP_DPCC.DiapazonEndDate = EndDiapazonDate;
            }

            toolStripButton2.Text = this.TMP_DPCC.DiapazonStartDate.ToString(Format1) + "-" + this.TMP_DPCC.DiapazonEndDate.ToString(Format1);

            if (RefreshOpenedForms)
                this.RefreshGridAllMDIChiled();
        }

        /// <summary>
        /// Update grid for all forms mdi chiled
        /// </summary>
        public void RefreshGridAllMDIChiled()
        {
            // Only children that implement RefreshGridMDIForm reload; all others are unchanged.
            foreach(Form frm in this.MdiChildren)
            {
                VELVETRO.RefreshGridMDIForm rgfrm = frm as VELVETRO.RefreshGridMDIForm;
                if (rgfrm != null)
                {
                    rgfrm.RefreshGridMDIForm();
                }
            }
        }

        /// <summary>
        /// translate toolbar operation period button
        /// </summary>
        private void TranslateOperPeriodButton()
        {
            // A negative index means no dictionary named for JaldaDor is loaded, and the captions
            // are left untranslated.
            int i = MyORIS_Interface.GetGlobalRM_IndexByName("JaldaDor");
            if (i >= 0)
            {
                // The tooltips come from each button's Tag, translated through the JaldaDor
                // dictionary.
                toolStripButton1.ToolTipText = MyVELVETRO_Tools.TranslateBySecondDimmentionValue(toolStripButton1.Tag.ToString(), MyORIS_Interface.GlobalRM[i]);
                toolStripButton2.ToolTipText = MyVELVETRO_Tools.TranslateBySecondDimmentionValue(toolStripButton2.Tag.ToString(), MyORIS_Interface.GlobalRM[i]);
                // Without a database version, the buttons show their tooltip text as caption,
                // matching the disabled state that SetOperPeriodToButton sets.
                if (this.ActiveDatabase.DataBaseVersion == "")
                {
                    toolStripButton1.Text = toolStripButton1.ToolTipText;
                    toolStripButton2.Text = toolStripButton2.ToolTipText;
                    return;
                }
                // Only the "Unlimited" caption is translated; date captions stay as they are.
                if ((MyCheckOperationPeriod.OperationPeriodType == "") || (MyCheckOperationPeriod.OperationPeriodType == "U"))
                {
                    toolStripButton1.Text = MyVELVETRO_Tools.TranslateBySecondDimmentionValue("Unlimited", MyORIS_Interface.GlobalRM[i]);
                }
            }
        }
        #endregion

        #region toolbar character setting
        /// <summary>
        /// Event: Before Data Refresh and translated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridViewTasks_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            // Each refresh replaces TaskMenuForPanel with a fresh copy, so the grid shows the
            // current contents of TaskMenu.
            this.TaskMenuForPanel = this.ActiveDatabase.TaskMenu.Copy();

            e.pDatatable = this.TaskMenuForPanel;
        }
        #endregion

        #region fined
        /// <summary>
        /// Information window for fined field
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridViewTasks.ShowFormFind();
        }
        #endregion

        #region About
        /// <summary>
        /// Information about
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void aboutJaldaDorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The registry value is read again each time the window opens and is kept in
            // HASPIPAddress.
            HASPIPAddress = MyVELVETRO_Tools.GetRegistry("HASP_IP_Address", "");
            FormAbout frmAbout = new FormAbout(MyORIS_Interface, this.ActiveDatabase, HASPIPAddress, this.ActiveDatabase.EvaluationCopy);

            // Show is non-modal, so each click opens another About window.
            frmAbout.Show();
        }
        #endregion

        #region Label MouseDown for open form
        /// <summary>
        /// click for call form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridViewTasks_MouseDown_1(object sender, MouseEventArgs e)
        {

        }
        #endregion

        #region Call from
        /// <summary>
        /// Any cell click launches the grid's current row through callingForm.
        /// </summary>
        private void dataTreeGridViewTasks_CellMouseClick(object sender, MouseEventArgs e)
        {
            callingForm();
        }
        #endregion

        #region dataTreeGridViewTasks_MouseClick
        private void dataTreeGridViewTasks_MouseClick(object sender, MouseEventArgs e)
        {

        }
        #endregion

        private void dataTreeGridViewTasks_MouseDown(object sender, MouseEventArgs e)
        {
        }

        #region Task Panel Resize
        private void panelTaskPanel_Resize(object sender, EventArgs e)
        {
            // The grid is kept 2 pixels shorter than the panel.
            this.dataTreeGridViewTasks.Height = panelTaskPanel.Height - 2;
        }
        #endregion

        #region Show bars
        private void acctionToolBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowBars();
        }
        /// <summary>
        /// Checked already shows the new state here, so false means the user is hiding the menu
        /// bar. Answering No restores the check and returns without ShowBars, so nothing is hidden
        /// or saved.
        /// </summary>
        private void menuBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Объясняем пользователю способ отображения меню.
            if (menuBarToolStripMenuItem.Checked == false)
            {
                //Пользователь хочет скрыть меню. Удостоверимся, что он понимает, как его вернуть.
                if (MessageBox.Show(
                        MyVELVETRO_Tools.TranslateString("<T>To make visible maneu bar after it hidden, right click on 'JaldaDor' application title.</T>\r\n\r\n<T>Would you like to hide menu bar?</T>", MyORIS_Interface, "JaldaDor"),
                        MyVELVETRO_Tools.TranslateString("Hide manue bar.", MyORIS_Interface, "JaldaDor"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    //Передумал скрывать меню. Восстанавливаю чекбокс в положение "чек!".
                    menuBarToolStripMenuItem.Checked = true;
                    return;
                }
            }
            ShowBars();
        }
        
        /// <summary>
        /// Applies every check mark to its bar and saves all seven as "True" or "False" strings
        /// under "Main form". GetBarsView reads the same seven keys back, so a new bar needs
        /// entries in both methods.
        /// </summary>
        private void ShowBars()
        {
            //Показываем или скрываем компоненты
            menuStrip1.Visible = menuBarToolStripMenuItem.Checked;
            toolStripAction.Visible = actionBarToolStripMenuItem.Checked;
            statusStrip1.Visible = statusBarToolStripMenuItem.Checked;
            toolStripTools.Visible = toolBarToolStripMenuItem.Checked;
            toolStripOperPeriod.Visible = operationPeriodBarToolStripMenuItem.Checked;
            toolStripMiscellaneous.Visible = additionalBarToolStripMenuItem.Checked;
            panelTaskPanel.Visible = taskPanelToolStripMenuItem.Checked;

            //Сохраняем состояние в настройках
            MyVELVETRO_Tools.SetSetting("Main form", "View menu bar", menuStrip1.Visible.ToString(), this.MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("Main form", "View action bar", toolStripAction.Visible.ToString(), this.MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("Main form", "View status bar", statusStrip1.Visible.ToString(), this.MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("Main form", "View toolbar", toolStripTools.Visible.ToString(), this.MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("Main form", "View operation period bar", toolStripOperPeriod.Visible.ToString(), this.MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("Main form", "View additional bar", toolStripMiscellaneous.Visible.ToString(), this.MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("Main form", "View task panel", panelTaskPanel.Visible.ToString(), this.MyORIS_Interface);

            menuStrip1.Focus();
        }
        /// <summary>
        /// Missing settings default to "True", so every bar shows when nothing is stored; the check
        /// marks are then set from the visibility, so the menu and the bars agree.
        /// </summary>
        private void GetBarsView()
        {
            menuStrip1.Visible = MyGalmeBex.GetBooleanValue(MyVELVETRO_Tools.GetSetting("Main form", "View menu bar", "True", MyORIS_Interface));
            toolStripAction.Visible = MyGalmeBex.GetBooleanValue(MyVELVETRO_Tools.GetSetting("Main form", "View action bar", "True", MyORIS_Interface));
            statusStrip1.Visible = MyGalmeBex.GetBooleanValue(MyVELVETRO_Tools.GetSetting("Main form", "View status bar", "True", MyORIS_Interface));
            toolStripTools.Visible = MyGalmeBex.GetBooleanValue(MyVELVETRO_Tools.GetSetting("Main form", "View toolbar", "True", MyORIS_Interface));
            toolStripOperPeriod.Visible = MyGalmeBex.GetBooleanValue(MyVELVETRO_Tools.GetSetting("Main form", "View operation period bar", "True", MyORIS_Interface));
            toolStripMiscellaneous.Visible = MyGalmeBex.GetBooleanValue(MyVELVETRO_Tools.GetSetting("Main form", "View additional bar", "True", MyORIS_Interface));
            panelTaskPanel.Visible = MyGalmeBex.GetBooleanValue(MyVELVETRO_Tools.GetSetting("Main form", "View task panel", "True", MyORIS_Interface));

            menuBarToolStripMenuItem.Checked = menuStrip1.Visible;
            actionBarToolStripMenuItem.Checked = toolStripAction.Visible;
            statusBarToolStripMenuItem.Checked = statusStrip1.Visible;
            toolBarToolStripMenuItem.Checked = toolStripTools.Visible;
            operationPeriodBarToolStripMenuItem.Checked = toolStripOperPeriod.Visible;
            additionalBarToolStripMenuItem.Checked = toolStripMiscellaneous.Visible;
            taskPanelToolStripMenuItem.Checked = panelTaskPanel.Visible;
        }
        private void toolBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowBars();
        }
        private void operationPeriodBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowBars();
        }
        private void additionalBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowBars();
        }
        private void statusBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowBars();
        }
        private void taskPanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowBars();
        }

        protected override void WndProc(ref Message m)
        {
            // WM_NCRBUTTONDOWN is the Win32 message for a right button press in the non-client
            // area, such as the title bar.
            const int WM_NCRBUTTONDOWN = 0x00A4;
            //Если пользователь нажал правой кнопкой на заголовке окна и меню скрыто, то спросим и покажем меню.
            if ((m.Msg == WM_NCRBUTTONDOWN) && (!menuStrip1.Visible))
            {
            //Пользователь восстанавливает видимость меню.
            if (MessageBox.Show(
                    MyVELVETRO_Tools.TranslateString("Would you like to show menu bar?", MyORIS_Interface, "JaldaDor"),
                    MyVELVETRO_Tools.TranslateString("Manue bar is hidden.", MyORIS_Interface, "JaldaDor"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    // Only the menu bar is shown and saved here; ShowBars is not run.
                    this.menuBarToolStripMenuItem.Checked = true;
                    menuStrip1.Visible = menuBarToolStripMenuItem.Checked;
                    //Сохраняем состояние в настройках
                    MyVELVETRO_Tools.SetSetting("Main form", "View menu bar", menuStrip1.Visible.ToString(), this.MyORIS_Interface);
                    // Returning without base.WndProc consumes the click, so the window's own
                    // right-click handling does not follow; after a No, the message goes on to the
                    // base.
                    return;
                }
            }

            // All other messages get the default handling.
            base.WndProc(ref m);
        }
        #endregion

        private void localToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormCreateDataBase frmCreateDataBase = new FormCreateDataBase(MyORIS_Interface, ActiveDatabase.EvaluationCopy);

            // The handler is attached before ShowDialog, so it can run while the dialog is open.
            frmCreateDataBase.RaiseCreateDatabase += new RaiseCreateDatabaseEventHandler(BeforeCreateDatabase);

            if (frmCreateDataBase.ShowDialog() == DialogResult.OK)
            {
                // On OK the new database becomes the current local one: not networked, network row
                // 0, user "sa". DBREconection(true) then reconnects with these values.
                MyVELVETRO_Tools.SetSetting("CurrentDB", "DatabaseName", frmCreateDataBase.DatabaseName,  MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "IsNetworkDatabase", "False",  MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "CurrentRowInNetworkDB", "0", MyORIS_Interface);
                this.IsNetworkDatabase = false;
                this.DBName = frmCreateDataBase.DatabaseName;
                this.User = "sa";
                DBREconection(true);
            }
        }
    }
}
