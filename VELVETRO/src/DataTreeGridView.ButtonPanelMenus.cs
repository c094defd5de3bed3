/*
 * Builds the grid control's toolbar buttons, drop-down menus and context-menu entries from its
 * DataTables of toolbar buttons, drill-downs, reports, styles, sorts, filters and groups. Each
 * generated item gets a Tag of "[" plus a letter plus an index, and its click goes to ButtonClick
 * or ChildClick, which pass that Tag and the checked state to AnalizeDropDowns. Most builders
 * first empty three parallel parents (a split button, a main menu item and a popup menu item) with
 * RemoveItems, then add a matching item to each non-null parent through AddButton.
 * AddMiscellaneousButtons instead records how many items existed before its first run, so a
 * rebuild removes only what it appended.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace VELVETRO
{
    public partial class DataTreeGridView : UserControl
    {
        #region  ----------------------   B.BUTTON PANEL   ----------------------

        /// <summary>
        /// Rebuilds the row-driven part of three places at once: the toolStripMiscellaneous
        /// toolbar, the toolStripMenu drop-down and contextMenuStrip1. A value of -1 in
        /// NumbersOfpMiscellaneous, NumbersOftoolStripMenu or NumbersOfcontextMenuStrip1 means no
        /// baseline is recorded yet, and the run that finds -1 stores the current item count. Later
        /// runs delete only items past those counts. Toolbar buttons are created only while
        /// IsFirstEnter is true; on later runs, extra rows still reach both menus but not the
        /// toolbar.
        /// </summary>
        private void AddMiscellaneousButtons()
        {
            // Both objects are needed: when toolStripMiscellaneous has no items, it is replaced
            // just below by the strip that owns FormOptionButton, and every count below then
            // refers to that strip.
            if (toolStripMiscellaneous == null) return;
            if (FormOptionButton == null) return;
            //=============================================================================================

            if (toolStripMiscellaneous.Items.Count == 0) toolStripMiscellaneous = FormOptionButton.Owner;

            // pQtyButtons is the number of buttons wanted. QtyExistingButtons is how many row
            // buttons the strip holds now, past the baseline. For example, a baseline of 3 and 8
            // items gives 5. On the first run it is 0, because nothing has been appended yet.
            int pQtyButtons = ToolBarButtonsDataTable.Rows.Count;
            if (IsFirstEnter)
                QtyExistingButtons = 0;
            else QtyExistingButtons = toolStripMiscellaneous.Items.Count - NumbersOfpMiscellaneous;

            //Remove old buttons
            if (NumbersOfpMiscellaneous != -1)
            {
                // Keeps the baseline plus one item per current row and deletes the rest from the
                // end. For example, a baseline of 3, 5 rows and 10 items removes indexes 9 and 8,
                // leaving 8. Counting down keeps each remaining index valid while items are
                // removed.
                for (int i = toolStripMiscellaneous.Items.Count - 1; i >= NumbersOfpMiscellaneous + pQtyButtons; i--)
                {
                    toolStripMiscellaneous.Items.Remove(toolStripMiscellaneous.Items[i]);
                }

                toolStripMiscellaneous.Refresh();
            }
            else NumbersOfpMiscellaneous = toolStripMiscellaneous.Items.Count;

            // Unlike the toolbar, the main menu loses every item past its baseline, because the
            // row loop below re-creates a menu item for each row.
            if (NumbersOftoolStripMenu != -1)
            {
                for (int i = toolStripMenu.DropDown.Items.Count - 1; i >= NumbersOftoolStripMenu; i--)
                {
                    toolStripMenu.DropDown.Items.Remove(toolStripMenu.DropDown.Items[i]);
                }
            }
            else NumbersOftoolStripMenu = toolStripMenu.DropDownItems.Count;

            // contextMenuStrip1 is cut back to its baseline in the same way, since its row items
            // are also all re-created below.
            if (NumbersOfcontextMenuStrip1 != -1)
            {
                for (int i = contextMenuStrip1.Items.Count - 1; i >= NumbersOfcontextMenuStrip1; i--)
                {
                    contextMenuStrip1.Items.Remove(contextMenuStrip1.Items[i]);
                }
            }
            else NumbersOfcontextMenuStrip1 = contextMenuStrip1.Items.Count;
            //=============================================================================
            if (ToolBarButtonsDataTable.Rows.Count > 0)
            {
                // One separator divides the row items from the baseline items in each menu. It is
                // added only when there are rows, and the toolbar gets none.
                toolStripMenu.DropDownItems.Add(new ToolStripSeparator());

                contextMenuStrip1.Items.Add(new ToolStripSeparator());
            }

            //========================================================================

            bool pMessage = false;
            for (int i = 0; i < ToolBarButtonsDataTable.Rows.Count; i++)
            {
                // The text is translated using the row's own DLL value. A text of "-" marks a
                // separator row in all three places.
                string pMenuText = MyVELVETRO_Tools.TranslateString(ToolBarButtonsDataTable.Rows[i]["MenuText"].ToString(), MyDORVOTRO_Interface, ToolBarButtonsDataTable.Rows[i]["DLL"].ToString());

                //-----------------------    TOOLBAR BUTTONS   -----------------------------
                ToolStripButton tempItem;
                // A new toolbar button is needed when the table has more rows than the strip has
                // row buttons and this row is one of the extra ones. For example, 5 existing
                // buttons and 7 rows make rows 5 and 6 new.
                if (pQtyButtons > QtyExistingButtons && i >= QtyExistingButtons)
                {
                    // Only the first run creates buttons. On later runs pMessage is set instead,
                    // and a single message after the loop asks the user to reopen the form.
                    if (IsFirstEnter)
                    {
                        if (!DBNull.Value.Equals(ToolBarButtonsDataTable.Rows[i]["Image"]))
                        {
                            // A row whose Image is DBNull gets the EmptyImage resource instead.
                            tempItem = new ToolStripButton("[M" + i.ToString(), MyGalmeBex.byteArrayToImage((byte[])ToolBarButtonsDataTable.Rows[i]["Image"]), ButtonClick);
                        }
                        else
                            tempItem = new ToolStripButton("[M" + i.ToString(), global::VELVETRO.Properties.Resources.EmptyImage, ButtonClick);

                        // Image-only display hides the "[M" + i text, so the translated text is
                        // shown only as the tooltip.
                        tempItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
                        tempItem.ToolTipText = pMenuText;
                        // ButtonClick passes this Tag to AnalizeDropDowns. For example, row 2
                        // gives "[M2", the same Tag its menu items get below.
                        tempItem.Tag = "[M" + i.ToString();
                        //========================================================================
                        if (pQtyButtons > QtyExistingButtons && i >= QtyExistingButtons && IsFirstEnter)
                        {
                            // A "-" row adds a separator at this position instead, so the prepared
                            // tempItem is not used.
                            if (pMenuText == "-")
                                toolStripMiscellaneous.Items.Add(new ToolStripSeparator());
                            else
                                toolStripMiscellaneous.Items.Add(tempItem);
                        }
                    }
                    else
                        pMessage = true;
                }
                else
                {
                    try
                    {
                        // Row buttons sit after the baseline, so row i is at index i +
                        // NumbersOfpMiscellaneous. For example, a baseline of 3 puts row 0 at
                        // index 3. The image is replaced only when the row has one.
                        int MyIndex = i + NumbersOfpMiscellaneous;
                        // The cast fails where a "-" row put a separator on the first run, and the
                        // empty catch then leaves that position unchanged.
                        tempItem = (ToolStripButton)toolStripMiscellaneous.Items[MyIndex];
                        if (!DBNull.Value.Equals(ToolBarButtonsDataTable.Rows[i]["Image"]))
                        {
                            tempItem.Image = MyGalmeBex.byteArrayToImage((byte[])ToolBarButtonsDataTable.Rows[i]["Image"]);
                        }

                        tempItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
                        tempItem.ToolTipText = pMenuText;
                        tempItem.Tag = "[M" + i.ToString();
                    }
                    catch
                    {
                    }
                }

                //--------------------   MAIN MENU    --------------------------   
                if (pMenuText == "-")
                    toolStripMenu.DropDownItems.Add(new ToolStripSeparator());
                else
                {
                    // A missing image is written into the DataTable row itself as EmptyImage
                    // bytes. This lets the byte[] casts here and in the context-menu step succeed,
                    // and later runs then find an image for this row.
                    if (ToolBarButtonsDataTable.Rows[i]["Image"] == DBNull.Value)
                    {
                        ImageConverter converter = new ImageConverter();
                        ToolBarButtonsDataTable.Rows[i]["Image"] = (byte[])converter.ConvertTo(global::VELVETRO.Properties.Resources.EmptyImage, typeof(byte[]));
                    }
                    // Main menu items go through ChildClick with the same "[M" + i Tag as the
                    // toolbar button, so either one reaches AnalizeDropDowns with the same key.
                    ToolStripMenuItem dd = new ToolStripMenuItem(pMenuText, MyGalmeBex.byteArrayToImage((byte[])ToolBarButtonsDataTable.Rows[i]["Image"]), ChildClick);
                    dd.Tag = "[M" + i.ToString();
                    toolStripMenu.DropDownItems.Add(dd);
                }
                //-------------------   CONTEXTMENUSTRIP1 ----------------------------

                if (pMenuText == "-")
                    contextMenuStrip1.Items.Add(new ToolStripSeparator());
                else
                {
                    // For non-separator rows, the main-menu step above has already made sure Image
                    // is not DBNull, so this cast has bytes to read.
                    ToolStripMenuItem item = new ToolStripMenuItem(pMenuText, MyGalmeBex.byteArrayToImage((byte[])ToolBarButtonsDataTable.Rows[i]["Image"]), ChildClick);
                    item.Tag = "[M" + i.ToString();
                    contextMenuStrip1.Items.Add(item);
                }

            }
            // Clearing the flag here sends every later call down the rebuild path, where no
            // toolbar buttons are created.
            IsFirstEnter = false;

            if (pMessage)
                MessageBox.Show(MyVELVETRO_Tools.TranslateString("For showing additional buttons reopening the form.", MyDORVOTRO_Interface, "VELVETRO"), MyVELVETRO_Tools.TranslateString("Attention!", MyDORVOTRO_Interface, "VELVETRO"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
      
        #endregion

        #region  ---------------------- PRINT MENU -----------------------------------
        //___________________________________________________________________________

        private void AddDrillDownButtons()
        {
            // Drill-downs are rebuilt from scratch: the three parents and the right-click
            // contextMenuStrip2 are fully emptied before any row is added.
            RemoveItems(DrillDownButton, DrillDownMenu, drillDownToolStripMenuItem);

            // Removing from the last index down keeps each index valid as the collection shrinks.
            for (int i = contextMenuStrip2.Items.Count - 1; i >= 0; i--)
            {
                contextMenuStrip2.Items.Remove(contextMenuStrip2.Items[i]);
            }

            // Resets the parents' label and Tag, including the shortcut hint shown in the text.
            if (DrillDownMenu != null) DrillDownMenu.Text = "Drill down (Ctrl+D)";
            if (drillDownToolStripMenuItem != null) drillDownToolStripMenuItem.Tag = "Drill down (Ctrl+D)";
            //-------------------------------------------------------------------------------
            for (int i = 0; i < DrillDownsDataTable.Rows.Count; i++)
            {
                // Each drill-down row produces a plain, non-check item tagged "[D" + i in each
                // parent, plus a contextMenuStrip2 item with the same Tag. That second item is
                // built from the row's stored MenuText rather than the translated mText.
                string mText = MyVELVETRO_Tools.TranslateString(DrillDownsDataTable.Rows[i]["MenuText"].ToString(), MyDORVOTRO_Interface, DrillDownsDataTable.Rows[i]["DLL"].ToString());
                //-------------------------------------------------------------------------------
                if (!DBNull.Value.Equals(DrillDownsDataTable.Rows[i]["Image"]))
                    AddButton(mText, MyGalmeBex.byteArrayToImage((byte[])DrillDownsDataTable.Rows[i]["Image"]), "D", i, DrillDownButton, DrillDownMenu, drillDownToolStripMenuItem, false, false);
                else
                    AddButton(mText, null, "D", i, DrillDownButton, DrillDownMenu, drillDownToolStripMenuItem, false, false);

                //-------------------------------------------------------------------------------
                if (!DBNull.Value.Equals(DrillDownsDataTable.Rows[i]["Image"]))
                    AddDrillDownMenu(DrillDownsDataTable.Rows[i]["MenuText"].ToString(), MyGalmeBex.byteArrayToImage((byte[])DrillDownsDataTable.Rows[i]["Image"]), i);
                else
                    AddDrillDownMenu(DrillDownsDataTable.Rows[i]["MenuText"].ToString(), null, i);

            }
            // The three parents are enabled only when at least one drill-down exists. Each
            // assignment has its own try block, so a failure on one parent, such as a null one,
            // does not stop the others from being set.
            if (DrillDownsDataTable.Rows.Count != 0)
            {
                try
                {
                    DrillDownButton.Enabled = true;
                }
                catch { }
                try
                {
                    DrillDownMenu.Enabled = true;
                }
                catch { }
                try
                {
                    drillDownToolStripMenuItem.Enabled = true;
                }
                catch { }
            }
            else
            {
                try
                {
                    DrillDownButton.Enabled = false;
                }
                catch { }
                try
                {
                    DrillDownMenu.Enabled = false;
                }
                catch { }
                try
                {
                    drillDownToolStripMenuItem.Enabled = false;
                }
                catch { }
            }
        }

        /// <summary>
        /// Closes the three report drop-downs in code. Close raises Closing with reason
        /// CloseCalled, which the handlers below do not cancel, while AddReportButtons has turned
        /// off AutoClose on the split button.
        /// </summary>
        private void CloseReportDropdownMenus()
        {
            if (ReportButton != null) ReportButton.DropDown.Close();
            if (ReportMenu != null) ReportMenu.DropDown.Close();
            if (printToolStripMenuItem != null) printToolStripMenuItem.DropDown.Close();
        }

        //==========================================
        private void ReportMenuDropDownClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Keeps the report list open when an item is clicked or the application loses focus,
            // so several reports can be checked in one visit. A closing for any other reason, such
            // as a Close call or a keyboard close, goes ahead.
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked
                || e.CloseReason == ToolStripDropDownCloseReason.AppFocusChange)
            {
                e.Cancel = true;
            }
        }
        //==========================================
        private void printToolStripMenuItemDropDownClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Applies the same rule as ReportMenuDropDownClosing, for the printToolStripMenuItem
            // drop-down.
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked
                || e.CloseReason == ToolStripDropDownCloseReason.AppFocusChange)
            {
                e.Cancel = true;
            }
        }
        //==========================================
        private void AddReportButtons()
        {
            // With AutoClose off, the split button's list no longer closes by itself and stays
            // open until it is closed in code, for example by CloseReportDropdownMenus.
            if (ReportButton != null) ReportButton.DropDown.AutoClose = false;
            if (ReportMenu != null) ReportMenu.DropDown.Closing += ReportMenuDropDownClosing;
            if (printToolStripMenuItem != null) printToolStripMenuItem.DropDown.Closing += printToolStripMenuItemDropDownClosing;

            //===============================================
            RemoveItems(ReportButton, ReportMenu, printToolStripMenuItem);
            // RemoveItems has already run, so the menu parents stay empty when the split button is
            // missing.
            if (ReportButton == null) return;  //May happen after Compile!
            //===============================================
            if (ReportMenu != null) ReportMenu.Text = "Print (Ctrl+P)";
            if (printToolStripMenuItem != null) printToolStripMenuItem.Tag = "Print (Ctrl+P)";
            //===========================================================
            string line = MyVELVETRO_Tools.GetSetting("CurrentPrint", _TableName + "/" + (ActiveDatabase == null ? "" : ActiveDatabase.DatabaseName), "", MyDORVOTRO_Interface, false);
            // The saved selection is read under the table name + "/" + the database name, using an
            // empty name when there is no active database. With nothing saved, the defaults apply:
            // the grid is unchecked and each report's Checked is copied from IsDefault.
            // PrintDataGridSelectedRows keeps its current value in this case.
            if (line == "")
            {
                PrintDataGrid = false;
                foreach (DataRow row in ReportsDataTable.Rows)
                {
                    row["Checked"] = row["IsDefault"];
                }
                ChekAllItemsOnUnmark();
            }
            else
            {
                // Saved format: the first token holds the grid flag, optionally followed by "/"
                // and the selected-rows flag, and each further token is "F" plus a form name or
                // "M" plus a macro name. For example, "True/False,FInvoice,MTotals" feeds "True"
                // and "False" to GetBooleanValue and checks the rows whose FormName is Invoice and
                // whose Macro is Totals.
                string[] tokens = line.Split(',');

                string[] tokens0 = tokens[0].Split('/');
                // A first token with more than one "/" matches neither branch, so both grid flags
                // keep their previous values.
                if (tokens0.Length == 1)
                {
                    PrintDataGrid = MyGalmeBex.GetBooleanValue(tokens[0]);
                    PrintDataGridSelectedRows = false;
                }
                else if (tokens0.Length == 2)
                {
                    PrintDataGrid = MyGalmeBex.GetBooleanValue(tokens0[0]);
                    PrintDataGridSelectedRows = MyGalmeBex.GetBooleanValue(tokens0[1]);
                }

                // Rows not named in the setting are not cleared here, so they keep their current
                // Checked value. A token starting with neither F nor M is ignored, and a name that
                // is not found (-1) checks nothing.
                for (int i = 1; i < tokens.Length; i++)
                {
                    int tRowPos = -1;
                    if (tokens[i].Substring(0, 1) == "F")
                    {
                        tRowPos = MyGalmeBex.FindInDataTable(ReportsDataTable, "FormName", tokens[i].Substring(1), 0, false);
                        if (tRowPos != -1) ReportsDataTable.Rows[tRowPos]["Checked"] = true;
                    }
                    if (tokens[i].Substring(0, 1) == "M")
                    {
                        tRowPos = MyGalmeBex.FindInDataTable(ReportsDataTable, "Macro", tokens[i].Substring(1), 0, false);
                        if (tRowPos != -1) ReportsDataTable.Rows[tRowPos]["Checked"] = true;
                    }
                }
            }

            //Add Data Grid into the button and menu
            AddButton(MyVELVETRO_Tools.TranslateString("Data grid", MyDORVOTRO_Interface, "VELVETRO"), global::VELVETRO.Properties.Resources.Table, "R", -1, ReportButton, ReportMenu, printToolStripMenuItem, true, PrintDataGrid);
            //Add Data Grid into the button and menu
            AddButton(MyVELVETRO_Tools.TranslateString("Data grid (Selected records)", MyDORVOTRO_Interface, "VELVETRO"), global::VELVETRO.Properties.Resources.TableSelRows, "R", -2, ReportButton, ReportMenu, printToolStripMenuItem, true, PrintDataGridSelectedRows);
            //===============================================
            if (ReportButton != null) ReportButton.DropDownItems.Add(new ToolStripSeparator());
            if (ReportMenu != null) ReportMenu.DropDownItems.Add(new ToolStripSeparator());
            if (printToolStripMenuItem != null) printToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());

            // Report rows come after the fixed check items "[R-1" (data grid) and "[R-2" (selected
            // records) and a separator. Each row becomes a check item "[R" + i whose initial state
            // is parsed from the row's Checked column.
            for (int i = 0; i < ReportsDataTable.Rows.Count; i++)
            {
                string mText = MyVELVETRO_Tools.TranslateString(ReportsDataTable.Rows[i]["MenuText"].ToString(), MyDORVOTRO_Interface, ReportsDataTable.Rows[i]["DLL"].ToString());
                //-------------------------------------------------------------------------------
                {
                    if (!DBNull.Value.Equals(ReportsDataTable.Rows[i]["Image"]))
                        AddButton(mText, MyGalmeBex.byteArrayToImage((byte[])ReportsDataTable.Rows[i]["Image"]), "R", i, ReportButton, ReportMenu, printToolStripMenuItem, true, MyGalmeBex.GetBooleanValue(ReportsDataTable.Rows[i]["Checked"].ToString()));
                    else
                        AddButton(mText, null, "R", i, ReportButton, ReportMenu, printToolStripMenuItem, true, MyGalmeBex.GetBooleanValue(ReportsDataTable.Rows[i]["Checked"].ToString()));
                }
            }

            //If there are any Reports Add separator before Close command.
            if (ReportsDataTable.Rows.Count != 0)
            {
                // A separator appears only when there are reports. It is followed by the non-check
                // "Close this menu" item tagged "[C-1", which is always last.
                if (ReportButton != null) ReportButton.DropDownItems.Add(new ToolStripSeparator());
                if (ReportMenu != null) ReportMenu.DropDownItems.Add(new ToolStripSeparator());
                if (printToolStripMenuItem != null) printToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
            }

            //Add Close button allways on the bottom of report menu
            AddButton(MyVELVETRO_Tools.TranslateString("Close this menu", MyDORVOTRO_Interface, "VELVETRO"), null, "C", -1, ReportButton, ReportMenu, printToolStripMenuItem, false, false);
        }

        /// <summary>
        /// Handles clicks on toolbar buttons and split-button list items. With CheckOnClick set,
        /// the button toggles Checked before raising Click, so AnalizeDropDowns receives the new
        /// state.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            CloseAllVELVETRO();
            ToolStripButton temp = sender as ToolStripButton;
            bool Checked = temp.Checked;

            AnalizeDropDowns(temp.Tag.ToString(), Checked);

            // Blocks the UI thread for one second after the click has been handled, so the form
            // does not respond during that time.
            System.Threading.Thread.Sleep(1000);
        }

        /// <summary>
        /// Handles clicks on menu and context-menu items the same way as ButtonClick, but without
        /// the one-second pause.
        /// </summary>
        public void ChildClick(object sender, EventArgs e)
        {
            CloseAllVELVETRO();
            ToolStripMenuItem temp = sender as ToolStripMenuItem;
            bool Checked = temp.Checked;
            AnalizeDropDowns(temp.Tag.ToString(), Checked);
        }

        #region  ---------------------- STYLE MENU -----------------------------------
        /// <summary>
        /// The style list holds an optional "[T-1" default-grid-style item, then the rows flagged
        /// IsDefaultStyle, a separator, and then the remaining rows. Both passes tag each item with
        /// its row index, so list position and index can differ. For example, if only row 2 is a
        /// default style, it appears first with Tag "[T2".
        /// </summary>
        private void AddStyleButtons()
        {
            RemoveItems(StyleButton, StyleMenu, styleToolStripMenuItem);

            // The default item is added only when both DefaultGriStyle and DefaultGriStyleName are
            // non-empty.
            if (DefaultGriStyle != "" && DefaultGriStyleName != "")
            {
                AddButton(DefaultGriStyleName, null, "T", -1, StyleButton, StyleMenu, styleToolStripMenuItem, false, false);
            }

            //=================================================

            if (StyleMenu != null) StyleMenu.Text = "Style (F10)";
            if (styleToolStripMenuItem != null) styleToolStripMenuItem.Tag = "Style (F10)";
            for (int i = 0; i < StyleDataTable.Rows.Count; i++)
            {
                // The test compares the string form of the value. A boolean true gives "True",
                // while DBNull or any other value counts as not default and is handled by the
                // second pass.
                if (StyleDataTable.Rows[i]["IsDefaultStyle"].ToString() == "True")
                {
                    AddButton(StyleDataTable.Rows[i]["Description"].ToString(), null, "T", i, StyleButton, StyleMenu, styleToolStripMenuItem, false, false);
                }
            }

            // The separator is added even when one or both sides of it are empty.
            if (StyleButton != null) StyleButton.DropDownItems.Add(new ToolStripSeparator());
            if (StyleMenu != null) StyleMenu.DropDownItems.Add(new ToolStripSeparator());
            if (styleToolStripMenuItem != null) styleToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator()); //STYLE MENU
            for (int i = 0; i < StyleDataTable.Rows.Count; i++)
            {
                if (StyleDataTable.Rows[i]["IsDefaultStyle"].ToString() != "True")
                {
                    AddButton(StyleDataTable.Rows[i]["Description"].ToString(), null, "T", i, StyleButton, StyleMenu, styleToolStripMenuItem, false, false);
                }
            }
        }
        #endregion ---------------------- STYLE MENU ----
        #region  ---------------------- SORTS MENU -----------------------------------
        /// <summary>
        /// "[S-1" removes the sort, and saved sorts follow as "[S" + row index. Descriptions are
        /// translated against "JaldaDor", not a per-row DLL.
        /// </summary>
        private void AddSortButtons()
        {
            RemoveItems(SortButton, SortMenu, sortToolStripMenuItem);

            AddButton(MyVELVETRO_Tools.TranslateString("Remove sort", MyDORVOTRO_Interface, "VELVETRO"), global::VELVETRO.Properties.Resources.SortRemove, "S", -1, SortButton, SortMenu, sortToolStripMenuItem, false, false);

            // A separator always follows "Remove sort", even when there are no saved sorts. For
            // example, the saved sort at row 2 then appears below it with Tag "[S2".
            if (SortButton != null) SortButton.DropDownItems.Add(new ToolStripSeparator());
            if (SortMenu != null) SortMenu.DropDownItems.Add(new ToolStripSeparator());
            if (sortToolStripMenuItem != null) sortToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());

            for (int i = 0; i < SortsDataTable.Rows.Count; i++)
            {
                string mText = MyVELVETRO_Tools.TranslateString(SortsDataTable.Rows[i]["Description"].ToString(), MyDORVOTRO_Interface, "JaldaDor");
                //===================================
                AddButton(mText, null, "S", i, SortButton, SortMenu, sortToolStripMenuItem, false, false);
            }
        }
        #endregion ---------------------- SORTS MENU ---
        #region  ---------------------- FILTER MENU -----------------------------------
        private void AddFilterButtons()
        {
            // The filter list starts with two fixed items, "[F-1" to clear the filter and "[F-2"
            // to filter by the selected cells, then a separator, then one "[F" + i item per saved
            // filter.
            RemoveItems(FilterButton, FilterMenu, filterToolStripMenuItem);

            if (FilterMenu != null) FilterMenu.Text = "Filter (Ctrl+T)";
            if (filterToolStripMenuItem != null) filterToolStripMenuItem.Tag = "Filter (Ctrl+T)";

            AddButton(MyVELVETRO_Tools.TranslateString("Clear filter", MyDORVOTRO_Interface, "VELVETRO"), global::VELVETRO.Properties.Resources.FilterRemove, "F", -1, FilterButton, FilterMenu, filterToolStripMenuItem, false, false);
            AddButton(MyVELVETRO_Tools.TranslateString("Set filter by selected cells", MyDORVOTRO_Interface, "VELVETRO"), global::VELVETRO.Properties.Resources.TableFieldsFilter, "F", -2, FilterButton, FilterMenu, filterToolStripMenuItem, false, false);

            if (FilterButton != null) FilterButton.DropDownItems.Add(new ToolStripSeparator());
            if (FilterMenu != null) FilterMenu.DropDownItems.Add(new ToolStripSeparator());
            if (filterToolStripMenuItem != null) filterToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());

            for (int i = 0; i < FiltrsDataTable.Rows.Count; i++)
            {
                string mText = MyVELVETRO_Tools.TranslateString(FiltrsDataTable.Rows[i]["Description"].ToString(), MyDORVOTRO_Interface, "JaldaDor");
                //===================================

                AddButton(mText, null, "F", i, FilterButton, FilterMenu, filterToolStripMenuItem, false, false);
            }
        }
        #endregion ---------------------- FILTER MENU --
        #region  ---------------------- DATA MENU -----------------------------------
        /// <summary>
        /// Groups have no fixed items: each row becomes "[G" + i, and an empty table leaves the
        /// three parents empty.
        /// </summary>
        private void AddGroupButtons()
        {
            RemoveItems(GroupButton, GroupMenu, grouptoolStripMenuItem);

            for (int i = 0; i < GroupDataTable.Rows.Count; i++)
            {
                string mText = MyVELVETRO_Tools.TranslateString(GroupDataTable.Rows[i]["Description"].ToString(), MyDORVOTRO_Interface, "JaldaDor");
                //===================================

                AddButton(mText, null, "G", i, GroupButton, GroupMenu, grouptoolStripMenuItem, false, false);
            }
        }
        #endregion ---------------------- DATA MENU --
        #region  ------------------------ COMMON -------------------------------------

        /// <summary>
        /// Empties every non-null parent, counting from the last index so removals do not shift the
        /// items still to be visited.
        /// </summary>
        void RemoveItems(ToolStripSplitButton ParentButton, ToolStripMenuItem ParentMenu, ToolStripMenuItem ParentPopupMenu)
        {
            if (ParentButton != null)
                for (int i = ParentButton.DropDown.Items.Count - 1; i >= 0; i--)
                {
                    ParentButton.DropDown.Items.Remove(ParentButton.DropDown.Items[i]);
                }
            //--------------------------------------------------------------
            if (ParentMenu != null)
                for (int i = ParentMenu.DropDown.Items.Count - 1; i >= 0; i--)
                {
                    ParentMenu.DropDown.Items.Remove(ParentMenu.DropDown.Items[i]);
                }
            //---------------------------------------------------------------
            if (ParentPopupMenu != null)
                for (int i = ParentPopupMenu.DropDown.Items.Count - 1; i >= 0; i--)
                {
                    ParentPopupMenu.DropDown.Items.Remove(ParentPopupMenu.DropDown.Items[i]);
                }
        }
        /// <summary>
        /// Adds one item to each non-null parent, all sharing the Tag "[" + Prefix + FilterIndex.
        /// For example, Prefix "R" with index -2 gives "[R-2". A Text of "-" adds a separator to
        /// each parent instead. The split button gets a ToolStripButton handled by ButtonClick, and
        /// the menus get ToolStripMenuItems handled by ChildClick.
        /// </summary>
        private void AddButton(string Text, Image pImage, string Prefix, int FilterIndex, ToolStripSplitButton ParentButton, ToolStripMenuItem ParentMenu, ToolStripMenuItem ParentPopupMenu, bool IsCheckBox = false, bool Checked = false)
        {
            // In check-box mode, every item toggles on click and starts in the Checked state
            // passed in. The menu items here are created without the image, so only the split
            // button's list shows pImage.
            if (IsCheckBox)
            {
                if (ParentButton != null)
                {
                    if (Text == "-")
                        ParentButton.DropDownItems.Add(new ToolStripSeparator());
                    else
                    {
                        ToolStripButton tbutton;
                        tbutton = new ToolStripButton(Text, pImage, ButtonClick);
                        if (pImage == null)
                        {
                            // The list button is widened beyond its width at creation: by 250
                            // without an image and by 100 with one.
                            tbutton.Width = tbutton.Width + 250;
                        }
                        else
                        {
                            tbutton.Width = tbutton.Width + 100;
                        }

                        tbutton.Tag = "[" + Prefix + FilterIndex.ToString();
                        tbutton.CheckOnClick = true;
                        tbutton.Checked = Checked;
                        ParentButton.DropDownItems.Add(tbutton);
                    }
                }
                if (ParentMenu != null)
                {
                    if (Text == "-")
                        ParentMenu.DropDownItems.Add(new ToolStripSeparator());
                    else
                    {
                        ToolStripMenuItem tmenu;
                        tmenu = new ToolStripMenuItem(Text, null, ChildClick);
                        tmenu.CheckOnClick = true;
                        if (Checked)
                            tmenu.CheckState = CheckState.Checked;
                        else
                            tmenu.CheckState = CheckState.Unchecked;
                        tmenu.Tag = "[" + Prefix + FilterIndex.ToString();
                        ParentMenu.DropDownItems.Add(tmenu);
                    }
                }
                if (ParentPopupMenu != null)
                {
                    if (Text == "-")
                        ParentPopupMenu.DropDownItems.Add(new ToolStripSeparator());
                    else
                    {
                        ToolStripMenuItem tmenu;
                        tmenu = new ToolStripMenuItem(Text, null, ChildClick);
                        tmenu.CheckOnClick = true;
                        if (Checked)
                            tmenu.CheckState = CheckState.Checked;
                        else
                            tmenu.CheckState = CheckState.Unchecked;
                        tmenu.Tag = "[" + Prefix + FilterIndex.ToString();
                        ParentPopupMenu.DropDownItems.Add(tmenu);
                    }
                }
            }
            else  //Not CheckBox
            {
                // In plain mode, the items do not toggle, and pImage is shown in all three
                // parents.
                if (ParentButton != null)
                {
                    if (Text == "-")
                        ParentButton.DropDownItems.Add(new ToolStripSeparator());
                    else
                    {
                        ToolStripButton tbutton;
                        tbutton = new ToolStripButton(Text, pImage, ButtonClick);
                        if (pImage == null)
                        {
                            tbutton.Width = tbutton.Width + 250;
                        }
                        else
                        {
                            tbutton.Width = tbutton.Width + 100;
                        }
                        tbutton.Tag = "[" + Prefix + FilterIndex.ToString();
                        ParentButton.DropDownItems.Add(tbutton);
                    }
                }
                if (ParentMenu != null)
                {
                    if (Text == "-")
                        ParentMenu.DropDownItems.Add(new ToolStripSeparator());
                    else
                    {
                        ToolStripMenuItem tmenu = new ToolStripMenuItem(Text, pImage, ChildClick);
                        tmenu.Checked = false;
                        tmenu.Tag = "[" + Prefix + FilterIndex.ToString();
                        ParentMenu.DropDownItems.Add(tmenu);
                    }
                }
                if (ParentPopupMenu != null)
                {
                    if (Text == "-")
                        ParentPopupMenu.DropDownItems.Add(new ToolStripSeparator());
                    else
                    {
                        ToolStripMenuItem tmenu = new ToolStripMenuItem(Text, pImage, ChildClick);
                        tmenu.Checked = false;
                        tmenu.Tag = "[" + Prefix + FilterIndex.ToString();
                        ParentPopupMenu.DropDownItems.Add(tmenu);
                    }
                }
            }
        }

        #region  ----------------------------- RIGHT_CLICK_DRILLDOWN --------------------------------
        /// <summary>
        /// Adds one entry to the right-click contextMenuStrip2. A Text of "-" gives a separator,
        /// and any other text gives an unchecked item handled by ChildClick.
        /// </summary>
        private void AddDrillDownMenu(string Text, Image pImage, int FilterIndex)  //Right Click Menu
        {
            if (Text == "-")
                contextMenuStrip2.Items.Add(new ToolStripSeparator());
            else
            {
                ToolStripMenuItem tmenu = new ToolStripMenuItem(Text, pImage, ChildClick);
                tmenu.Checked = false;
                // The "[D" + index Tag matches the drill-down item that AddButton adds for the
                // same row, so both lead to the same AnalizeDropDowns call.
                tmenu.Tag = "[" + "D" + FilterIndex.ToString();
                contextMenuStrip2.Items.Add(tmenu);
            }
        }
        #endregion ------------- RIGHT_CLICK_DRILLDOWN -----------------------------
        #endregion ------------ COMMON -----
        #endregion ---------------------- PRINT MENU -------------------
    }
}
