/*
 * Builds the controls of the wizard's tab pages from rows of WizardVariablesAndTablesForShow: a
 * table grid, a progress bar or a read-only rich-text message, each placed at a running vertical
 * position yPos and stored at a shared running Index that every Add method raises by one. Table
 * grids are set up from the per-table rows of WizardTableProperties, WizardTableColumnProperties
 * and WizardTableStyles, keyed by table name and zero-based page number, and they are wired to the
 * form's grid event handlers. Message text goes through a small tag parser that writes styled runs
 * into the rich-text box. TableGridSetStyle swaps a grid's style later on, and the after-delete
 * handler reports the delete as a status string.
 */
namespace IxsaLor
{
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using GalmeBex;
    using System.Data.SqlServerCe;
    using System;
    using System.Collections.Generic;
    using OA_BusinessObject;
    using System.Diagnostics.CodeAnalysis;
    using OA_InterfaceOptions;
    using VELVETRO;

    /// <summary>
    /// окно мастера в котором выводятся сообщения.
    /// </summary>
    public partial class FormWizard : Form
    {
        /// <summary>
        /// Добавляет объект типа OUCTablePrompt на страницу.
        /// </summary>
        /// <param name="DTIndex">Индекс объекта в WizardVariablesAndTablesForShow.</param>
        /// <param name="PageNumber">Номер страницы.</param>
        /// <param name="Index">Общий индекс объектов.</param>
        /// <param name="yPos">Y-а позиция.</param>
        private void AddTablePrompt(int DTIndex, int PageNumber, ref int Index, ref int yPos)
        {
            // The same test runs again near the end to pick the layout branch; here the result
            // only goes to the control's constructor.
            bool IsItLastObject = IsObjectLastOnPage(DTIndex, PageNumber);
            this.oucTablePrompt[Index] = new OUCTablePrompt(DTIndex, Index, WizardFormAutoScaleMode, IsItLastObject);
            // The width comes from the tab page so the control spans the page. The height keeps
            // whatever the constructor gave it.
            int wi = this.tabControl1.TabPages[PageNumber].Width;
            int he = this.oucTablePrompt[Index].Height;
            
            this.oucTablePrompt[Index].labelPrompt.Font =
                new System.Drawing.Font(
                this.MyFont.Name,
                this.MyFont.Size,
                System.Drawing.FontStyle.Bold);
            this.oucTablePrompt[Index].Location = new Point(0, yPos);
            // The control's Name is the variable name. SetLocationSizeAnchor later uses that same
            // name to look up an explicit placement.
            this.oucTablePrompt[Index].Name = this.WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();
            this.oucTablePrompt[Index].labelPrompt.Text = this.WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString();
            this.oucTablePrompt[Index].Size = new System.Drawing.Size(wi, he);
            this.oucTablePrompt[Index].Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.oucTablePrompt[Index].MyDORVOTRO_Interface = this.MyORIS_Interface;
            // Scans the DataSet for the table named after the variable. Only the first match is
            // set up, because of the break at the end of the block. If no table matches, the grid
            // still gets its event handlers and a place on the page, but no data source.
            for (int i = 0; i < this.DS.Tables.Count; i++)
            {
                if (this.DS.Tables[i].TableName == this.WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString())
                {
                    // Feature flags used when WizardTableProperties has no row for this table and
                    // page. If a row exists, most of them are overwritten below.
                    this.oucTablePrompt[Index].dataTreeGridView1.EnableQuickSearch = true;
                    this.oucTablePrompt[Index].dataTreeGridView1.EnablePrint = true;
                    this.oucTablePrompt[Index].dataTreeGridView1.EnableFined = true;
                    this.oucTablePrompt[Index].dataTreeGridView1.EnableSort = true;
                    this.oucTablePrompt[Index].dataTreeGridView1.EnableFilter = false;
                    this.oucTablePrompt[Index].dataTreeGridView1.EnableStyle = true;
                    this.oucTablePrompt[Index].dataTreeGridView1.EnableExport = true;
                    this.oucTablePrompt[Index].dataTreeGridView1.EnableImport = false;
                    this.oucTablePrompt[Index].dataTreeGridView1.EnableClearRedundantEvents = true;
                    this.oucTablePrompt[Index].dataTreeGridView1.AfterUpdateMoveCursorOnNextRow = false;
                    this.oucTablePrompt[Index].dataTreeGridView1.EnableRefresh = true;

                    // Each row holds one column's description: field name, a second copy of the
                    // name, caption, three empty strings, five flags and a type code in the
                    // twelfth position. SetDataSourse receives the whole table.
                    DataTable dtDescriptions = new DataTable();
                    this.MyVELVETRO_Tools.CreateFieldDescriptionTable(ref dtDescriptions);
                    int ColType;
                    for (int j = 0; j < this.DS.Tables[i].Columns.Count; j++)
                    {
                        // Each real column first gets a default entry whose caption is its own
                        // name. The last value is the column type as GetColumnType reports it.
                        ColType = (int)this.MyVELVETRO_Tools.GetColumnType(this.DS.Tables[i], null, this.DS.Tables[i].Columns[j].ColumnName, false);
                        dtDescriptions.Rows.Add(new object[]
                            { this.DS.Tables[i].Columns[j].ColumnName, this.DS.Tables[i].Columns[j].ColumnName, this.DS.Tables[i].Columns[j].ColumnName, 
                                "", "", "", false, false, false, false, false, ColType });
                    }

                    // Column settings for this table on this page overlay the defaults. The name
                    // is trimmed here but not in the later lookups, so a name with spaces can
                    // match here and fail there.
                    DataRow[] drCol = this.WizardTableColumnProperties.Select("[TableName]='" + this.WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString().Trim() + "' AND [PageNumber]=" + PageNumber.ToString());
                    for (int j = 0; j < drCol.Length; j++)
                    {
                        // int.Parse throws on an empty or non-numeric FieldUpdateType, so every
                        // matching settings row must carry a number there. The same goes for
                        // IsAutoIncrement, which needs "True" or "False" for bool.Parse.
                        int upeditype = int.Parse(drCol[j]["FieldUpdateType"].ToString());
                        int ind = this.MyORIS_Tools.FindInDataTable(dtDescriptions, "Field", drCol[j]["ColumnName"].ToString());
                        // Configured columns that the DataTable lacks still get a description row.
                        // The caption is ColumnHeaderText when that is non-empty, otherwise the
                        // column name.
                        if (ind == -1)
                        {
                            if (this.MyORIS_Tools.GetStringValue(drCol[j]["ColumnHeaderText"].ToString()) != "")
                            {
                                dtDescriptions.Rows.Add(new object[]
                                    { drCol[j]["ColumnName"].ToString(), drCol[j]["ColumnName"].ToString(), drCol[j]["ColumnHeaderText"].ToString(), 
                                        "", "", "", false, bool.Parse(drCol[j]["IsAutoIncrement"].ToString()), false, false, false, upeditype });
                            }
                            else
                            {
                                dtDescriptions.Rows.Add(new object[]
                            { drCol[j]["ColumnName"].ToString(), drCol[j]["ColumnName"].ToString(), drCol[j]["ColumnName"].ToString(), 
                                "", "", "", false, bool.Parse(drCol[j]["IsAutoIncrement"].ToString()), false, false, false, upeditype });
                            }
                        }
                        else
                        {
                            if (this.MyORIS_Tools.GetStringValue(drCol[j]["ColumnHeaderText"].ToString()) != "")
                            {
                                // For an existing column, a blank header text keeps the default
                                // caption, and an update type of 0 keeps the type code from
                                // GetColumnType. IsAutoIncrement is always overwritten.
                                dtDescriptions.Rows[ind]["Caption"] = drCol[j]["ColumnHeaderText"].ToString();
                            }

                            dtDescriptions.Rows[ind]["IsAutoIncrement"] = bool.Parse(drCol[j]["IsAutoIncrement"].ToString());
                            if (upeditype != 0)
                            {
                                dtDescriptions.Rows[ind]["FieldUpdateType"] = upeditype;
                            }

                            // Each auto-increment column overwrites AutoIncrementFielName. When
                            // several are flagged, the last one in the settings rows wins.
                            if (this.MyORIS_Tools.GetBooleanValue(dtDescriptions.Rows[ind]["IsAutoIncrement"].ToString()))
                            {
                                this.oucTablePrompt[Index].AutoIncrementFielName = this.MyORIS_Tools.GetStringValue(dtDescriptions.Rows[ind]["Field"].ToString());
                            }
                        }
                    }

                    // The mark buttons start disabled or hidden. Only a table row with a check-box
                    // field turns them back on.
                    this.oucTablePrompt[Index].toolStripButtonMarkAll.Enabled = false;
                    this.oucTablePrompt[Index].toolStripButtonUnMarkAll.Enabled = false;
                    this.oucTablePrompt[Index].toolStripButtonMarkSubs.Visible = false;
                    this.oucTablePrompt[Index].toolStripButtonUnMarkSubs.Visible = false;

                    // A result of -1 means no table-level settings exist for this page, and the
                    // defaults set above stay. Otherwise every bool.Parse below needs a true/false
                    // string in its column, EnableUndate included.
                    int rn = this.GetTableProperties(this.WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(), PageNumber);
                    if (rn != -1)
                    {
                        this.oucTablePrompt[Index].dataTreeGridView1.EnableInsert = bool.Parse(this.WizardTableProperties.Rows[rn]["EnableInsert"].ToString());
                        this.oucTablePrompt[Index].dataTreeGridView1.EnableInsertChild = bool.Parse(this.WizardTableProperties.Rows[rn]["EnableInsertChild"].ToString());
                        this.oucTablePrompt[Index].dataTreeGridView1.EnableUpdate = bool.Parse(this.WizardTableProperties.Rows[rn]["EnableUndate"].ToString());
                        this.oucTablePrompt[Index].dataTreeGridView1.EnableDelete = bool.Parse(this.WizardTableProperties.Rows[rn]["EnableDelete"].ToString());
                        this.oucTablePrompt[Index].dataTreeGridView1.EnableQuickSearch = bool.Parse(this.WizardTableProperties.Rows[rn]["EnableQuickSearch"].ToString());
                        this.oucTablePrompt[Index].dataTreeGridView1.EnablePrint = bool.Parse(this.WizardTableProperties.Rows[rn]["EnablePrint"].ToString());
                        this.oucTablePrompt[Index].dataTreeGridView1.EnableFined = bool.Parse(this.WizardTableProperties.Rows[rn]["EnableFined"].ToString());
                        this.oucTablePrompt[Index].dataTreeGridView1.EnableSort = bool.Parse(this.WizardTableProperties.Rows[rn]["EnableSort"].ToString());
                        this.oucTablePrompt[Index].dataTreeGridView1.EnableStyle = bool.Parse(this.WizardTableProperties.Rows[rn]["EnableStyle"].ToString());
                        this.oucTablePrompt[Index].dataTreeGridView1.EnableExport = bool.Parse(this.WizardTableProperties.Rows[rn]["EnableExport"].ToString());
                        this.oucTablePrompt[Index].dataTreeGridView1.EnableImport = bool.Parse(this.WizardTableProperties.Rows[rn]["EnableImport"].ToString());
                        this.oucTablePrompt[Index].dataTreeGridView1.EnableFilter = bool.Parse(this.WizardTableProperties.Rows[rn]["EnableFilter"].ToString());
                        this.oucTablePrompt[Index].dataTreeGridView1.EnableRefresh = true;
                        this.oucTablePrompt[Index].dataTreeGridView1.EnableCollapsAll = true;
                        this.oucTablePrompt[Index].dataTreeGridView1.EnableExpandAll = true;
                        this.oucTablePrompt[Index].ShowToolBar(bool.Parse(this.WizardTableProperties.Rows[rn]["ShowToolBar"].ToString()));
                        // A non-empty CheckBoxFieldName turns on row marking. With CheckOneRecord,
                        // "unmark all" and "unmark subs" stay off and only marking is offered. The
                        // sub-item buttons also need the grid to show a tree.
                        if (this.WizardTableProperties.Rows[rn]["CheckBoxFieldName"].ToString() != "")
                        {
                            this.oucTablePrompt[Index].CheckBoxFieldName = this.WizardTableProperties.Rows[rn]["CheckBoxFieldName"].ToString();
                            this.oucTablePrompt[Index].CheckOneRecord = this.MyORIS_Tools.GetBooleanValue(this.WizardTableProperties.Rows[rn]["CheckOneRecord"].ToString());
                            this.oucTablePrompt[Index].toolStripButtonMarkAll.Enabled = true;
                            if (!this.oucTablePrompt[Index].CheckOneRecord)
                            {
                                this.oucTablePrompt[Index].toolStripButtonUnMarkAll.Enabled = true;
                            }

                            if (this.oucTablePrompt[Index].dataTreeGridView1.ShowTreeStructure)
                            {
                                this.oucTablePrompt[Index].toolStripButtonMarkSubs.Visible = true;
                                if (!this.oucTablePrompt[Index].CheckOneRecord)
                                {
                                    this.oucTablePrompt[Index].toolStripButtonUnMarkSubs.Visible = true;
                                }
                            }
                        }
                    }

                    // The first style row for this table and page becomes the grid's default
                    // style. If there is none, the grid keeps its own default.
                    DataRow[] rs = this.WizardTableStyles.Select("[TableName]='" + this.DS.Tables[i].TableName + "' AND [PageNumber]=" + PageNumber.ToString());
                    if (rs.Length != 0)
                    {
                        this.oucTablePrompt[Index].dataTreeGridView1.DefaultGriStyle = rs[0]["Style"].ToString();
                        this.oucTablePrompt[Index].dataTreeGridView1.DefaultGriStyleName = rs[0]["StyleName"].ToString();
                    }

                    // Builds comma-separated lists of hidden and shown columns, then drops the
                    // trailing comma. For example, hidden flags on A and B give "A,B," and then
                    // "A,B". A list that stays empty is never assigned, so the grid keeps its own
                    // value.
                    DataRow[] drsc = this.WizardTableColumnProperties.Select("[TableName]='" + this.DS.Tables[i].TableName + "' AND [PageNumber]=" + PageNumber.ToString());
                    if (drsc.Length != 0)
                    {
                        string hidecolumns = string.Empty;
                        string showcolumns = string.Empty;
                        int j;
                        for (j = 0; j < drsc.Length; j++)
                        {
                            if (this.MyORIS_Tools.GetBooleanValue(drsc[j]["HideColumn"].ToString()))
                            {
                                hidecolumns += drsc[j]["ColumnName"].ToString() + ",";
                            }

                            if (this.MyORIS_Tools.GetBooleanValue(drsc[j]["ShowColumn"].ToString()))
                            {
                                showcolumns += drsc[j]["ColumnName"].ToString() + ",";
                            }
                        }

                        if (hidecolumns != string.Empty)
                        {
                            this.oucTablePrompt[Index].dataTreeGridView1.FieldsHide = hidecolumns.Substring(0, hidecolumns.Length - 1);
                        }

                        if (showcolumns != string.Empty)
                        {
                            this.oucTablePrompt[Index].dataTreeGridView1.FieldsShow = showcolumns.Substring(0, showcolumns.Length - 1);
                        }
                    }

                    // CalledFromWizard is set before SetDataSourse, so the grid knows its context
                    // when it loads. The key passed is built as macro name, table name and page
                    // number joined by "/".
                    this.oucTablePrompt[Index].dataTreeGridView1.CalledFromWizard = true;
                    this.oucTablePrompt[Index].dataTreeGridView1.SetDataSourse(
                        this.DS.Tables[i],
                        this.ActiveDatabase,
                        dtDescriptions,
                        this.DS.Tables[i].TableName,
                        this.MacroName + "/" + this.DS.Tables[i].TableName + "/" + PageNumber.ToString(),
                        this.MyORIS_Interface,
                        string.Empty,
                        string.Empty,
                        this.oucTablePrompt[Index].toolStripTools);
                    this.MyVELVETRO_Tools.TranslateDataTreeGridView(this.oucTablePrompt[Index].dataTreeGridView1, this.MyORIS_Interface, "JaldaDor");

                    // The DataSet entry is replaced with the grid's SourceDataTable under the
                    // original name. Code that later reads DS by name then sees the table the grid
                    // edits. The inner loop only confirms the name is present before it removes
                    // and re-adds.
                    string rememberName = this.WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();
                    for (int j = 0; j < this.DS.Tables.Count; j++)
                    {
                        if (this.DS.Tables[j].TableName == rememberName)
                        {
                            this.DS.Tables.Remove(rememberName);
                            this.oucTablePrompt[Index].dataTreeGridView1.SourceDataTable.TableName = rememberName;
                            this.DS.Tables.Add(this.oucTablePrompt[Index].dataTreeGridView1.SourceDataTable);
                            break;
                        }
                    }

                    // Stops the outer scan. DS.Tables was just changed, and only one table per
                    // prompt is meant to be bound.
                    this.oucTablePrompt[Index].dataTreeGridView1.Width = this.oucTablePrompt[Index].Width;
                    break;
                }
            }

            // Handlers are attached on every call, whether or not a matching table was found.
            // Calling this twice for the same Index object would attach them twice.
            this.oucTablePrompt[Index].dataTreeGridView1.BeforeRefreshGrid += this.dataTreeGridViewBeforeRefreshGrid;
            this.oucTablePrompt[Index].dataTreeGridView1.BeforeInsert += this.dataTreeGridViewBeforeInsert;
            this.oucTablePrompt[Index].dataTreeGridView1.AfterInsert += this.dataTreeGridViewAfterInsert;
            this.oucTablePrompt[Index].dataTreeGridView1.BeforeDelete += this.dataTreeGridViewBeforeDelete;
            this.oucTablePrompt[Index].dataTreeGridView1.AfterDelete += this.dataTreeGridViewAfterDelete;
            this.oucTablePrompt[Index].dataTreeGridView1.BeforeUpdate += this.dataTreeGridBeforeUpdate;
            this.oucTablePrompt[Index].dataTreeGridView1.AfterUpdate += this.dataTreeGridAfterUpdate;
            this.oucTablePrompt[Index].dataTreeGridView1.BeforeFilterShow += this.dataTreeGridBeforeFilterShow;
            this.oucTablePrompt[Index].dataTreeGridView1.AfterConstructFilter += this.dataTreeGridAfterFilterShow;
            this.oucTablePrompt[Index].dataTreeGridView1.AfterSort += this.dataTreeGridAfterSort;
            this.oucTablePrompt[Index].dataTreeGridView1.ComboButtonListNeeded += this.dataTreeGridComboButtonListNeeded;
            this.oucTablePrompt[Index].dataTreeGridView1.ComboButtonButtonClick += this.dataTreeGridComboButtonButtonClick;
            this.oucTablePrompt[Index].dataTreeGridView1.ComboBoxButtonClick += this.dataTreeGridComboButtonComboButtonButtonClick;
            this.oucTablePrompt[Index].dataTreeGridView1.TextBoxButtonClick += this.dataTreeGridTextBoxButtonButtonClick;
            this.oucTablePrompt[Index].dataTreeGridView1.CellFormatting += this.dataTreeGridCellFormatting;
            this.oucTablePrompt[Index].dataTreeGridView1.BeforeImport += this.dataTreeGridBeforeImport;
            this.oucTablePrompt[Index].dataTreeGridView1.ImporFormOKClick += this.dataTreeGridImporFormOKClick;
            this.oucTablePrompt[Index].dataTreeGridView1.BeforePrint += this.dataTreeGridBeforePrint;
            this.oucTablePrompt[Index].OUCTablePromptMarkUnmarkKeys += this.OUCTablePromptMarkUnmarkKeys;
            // With no prompt text, the label is hidden and the toolbars and panel move up to the
            // top, so no blank band is left above the grid.
            if (this.oucTablePrompt[Index].labelPrompt.Text == string.Empty)
            {
                this.oucTablePrompt[Index].labelPrompt.Visible = false;
                this.oucTablePrompt[Index].toolStripTools.Top = 0;
                this.oucTablePrompt[Index].toolStripAction.Top = 0;
                this.oucTablePrompt[Index].panel1.Top = this.oucTablePrompt[Index].toolStripTools.Height;
                this.oucTablePrompt[Index].panel1.Height = this.oucTablePrompt[Index].Height - this.oucTablePrompt[Index].toolStripTools.Height;
            }

            // The last object on a page may stretch to fill the page. Earlier objects keep their
            // height and push yPos down.
            if (this.IsObjectLastOnPage(DTIndex, PageNumber))
            {
                // Stretches when the page is taller than the control's top plus label plus action
                // toolbar, or when the grid is alone on the page. For example, page height 400,
                // top 120, label 20, toolbar 25: 400 > 165, so the height becomes 400 - 120 = 280
                // unless auto-scale mode is on.
                if ((this.tabControl1.TabPages[PageNumber].Height >
                    (this.oucTablePrompt[Index].Top + this.oucTablePrompt[Index].labelPrompt.Height +
                    this.oucTablePrompt[Index].toolStripAction.Height)) ||
                    this.IsObjectSingleOnPage(DTIndex, PageNumber))
                {
                    this.oucTablePrompt[Index].dataTreeGridView1.treeGridView1.Refresh();
                    if (!this.WizardFormAutoScaleMode)
                    {
                        this.oucTablePrompt[Index].Size = new System.Drawing.Size(this.oucTablePrompt[Index].Width, this.tabControl1.TabPages[PageNumber].Height - this.oucTablePrompt[Index].Top);
                    }

                    // Bottom anchoring makes the stretched grid follow the page when it is
                    // resized.
                    this.oucTablePrompt[Index].Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
                    this.tabControl1.TabPages[PageNumber].Controls.Add(this.oucTablePrompt[Index]);
                }
                else
                {
                    this.tabControl1.TabPages[PageNumber].Controls.Add(this.oucTablePrompt[Index]);
                    this.oucTablePrompt[Index].dataTreeGridView1.Refresh();
                }

                // SetLocationSizeAnchor returns true when it applied an explicit placement for
                // this variable. The flow position yPos then stays unchanged. Otherwise yPos moves
                // past the control, here minus 1 rather than plus 1.
                if (!this.SetLocationSizeAnchor(this.oucTablePrompt[Index], this.WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(), PageNumber))
                {
                    yPos = (yPos + this.oucTablePrompt[Index].Height) - 1;
                }
                else
                {
                    this.oucTablePrompt[Index].HasLocationSizeAnchor = true;
                }

                // A 1x1 label at the final yPos marks the bottom of the laid-out content on the
                // page.
                Label labVirticalSpase = new Label();
                labVirticalSpase.Size = new System.Drawing.Size(1, 1);
                labVirticalSpase.Location = new Point(0, yPos);
                this.tabControl1.TabPages[PageNumber].Controls.Add(labVirticalSpase);
            }
            else
            {
                // Not last on the page: yPos moves past the control plus a 1-pixel gap, unless an
                // explicit placement took the control out of the flow.
                if (!this.SetLocationSizeAnchor(this.oucTablePrompt[Index], this.WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(), PageNumber))
                {
                    yPos = yPos + this.oucTablePrompt[Index].Height + 1;
                }
                else
                {
                    this.oucTablePrompt[Index].HasLocationSizeAnchor = true;
                }

                this.tabControl1.TabPages[PageNumber].Controls.Add(this.oucTablePrompt[Index]);
                this.oucTablePrompt[Index].dataTreeGridView1.RefreshGrid();
            }

            // Index is shared with the progress-bar and message arrays. Each Add method uses the
            // current value as its slot and then moves it on by one.
            Index = Index + 1;
        }

        /// <summary>
        /// Устанавливает стиль для таблицы.
        /// </summary>
        /// <param name="PageNumber">Номер страницы.</param>
        /// <param name="TableName">Имя таблицы</param>
        /// <param name="GridStyleName">Имя стиля.</param>
        public void TableGridSetStyle(int PageNumber, string TableName, string GridStyleName)
        {
            // Callers pass a one-based page number, while the wizard tables store zero-based
            // pages. Page 2 is looked up as 1.
            int tabnumber = PageNumber - 1;

            // Every slot of oucTablePrompt is visited. WizardID on the grid points back to its row
            // in WizardVariablesAndTablesForShow, which gives that grid's page and table name.
            for (int i = 0; i < this.oucTablePrompt.Length; i++)
            {
                int wid = this.oucTablePrompt[i].dataTreeGridView1.WizardID;
                if (this.WizardVariablesAndTablesForShow.Rows[wid]["PageNumber"].ToString() == tabnumber.ToString() &&
                    this.WizardVariablesAndTablesForShow.Rows[wid]["VariableName"].ToString() == TableName)
                {
                    // Only a style row matching table, page and style name is applied, and only
                    // the first such row. If none matches, the grid keeps its current style.
                    DataRow[] rs = this.WizardTableStyles.Select("[TableName]='" + TableName + "' AND [PageNumber]=" + tabnumber.ToString() + " AND [StyleName]='" + GridStyleName + "'");
                    if (rs.Length != 0)
                    {
                        this.oucTablePrompt[i].dataTreeGridView1.ReSetStyle(rs[0]["Style"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Добавляет объект типа OUCProgressBar на страницу.
        /// </summary>
        /// <param name="DTIndex">Индекс объекта в WizardVariablesAndTablesForShow.</param>
        /// <param name="PageNumber">Номер страницы.</param>
        /// <param name="MaxVelueAndStep">Максимальное значение на ProgressBar.</param>
        /// <param name="Index">Общий индекс объектов.</param>
        /// <param name="yPos">Y-а позиция.</param>
        private void AddProgressBar(int DTIndex, int PageNumber, string MaxVelueAndStep, ref int Index, ref int yPos)
        {
            // MaxVelueAndStep is "max,step" or "max,step,flag". With fewer than two parts, s[1]
            // throws. A third part of exactly "0" hides the prompt text. For example, "100,10,0"
            // gives Maximum 100, Step 10 and a bar without a label.
            string[] s = MaxVelueAndStep.Split(',');
            int mv = this.MyORIS_Tools.GetIntValue(s[0]);
            int st = this.MyORIS_Tools.GetIntValue(s[1]);
            bool pbandtext = true;
            if (s.Length == 3 && s[2] == "0")
            {
                pbandtext = false;
            }

            // The bar starts disabled. With the prompt hidden, the bar moves to the top and the
            // control shrinks to the bar's height before yPos is advanced. That order lets the
            // shrunk height count in the flow.
            this.oucProgressBars[Index] = new OUCProgressBar(0, 0, this.WizardFormAutoScaleMode);
            int wi = this.tabControl1.TabPages[PageNumber].Width;
            int he = this.oucProgressBars[Index].Height;
            this.oucProgressBars[Index].labelPrompt.Font =
                new System.Drawing.Font(
                this.MyFont.Name,
                this.MyFont.Size,
                System.Drawing.FontStyle.Bold);
            this.oucProgressBars[Index].Size = new System.Drawing.Size(wi, he);
            this.oucProgressBars[Index].Location = new Point(0, yPos);
            this.oucProgressBars[Index].Enabled = false;
            this.oucProgressBars[Index].progressBar1.Maximum = mv;
            this.oucProgressBars[Index].progressBar1.Step = st;
            this.oucProgressBars[Index].Name = this.WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();
            this.oucProgressBars[Index].labelPrompt.Text = this.WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString();
            this.oucProgressBars[Index].Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.oucProgressBars[Index].BackColor = System.Drawing.SystemColors.ControlLight;
            // Unlike the table grid, the progress bar goes onto the page after placement is
            // decided. yPos grows only when no explicit placement exists.
            if (!this.SetLocationSizeAnchor(this.oucProgressBars[Index], this.WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(), PageNumber))
            {
                if (!pbandtext)
                {
                    this.oucProgressBars[Index].progressBar1.Location = new Point(0, 0);
                    this.oucProgressBars[Index].Height = this.oucProgressBars[Index].progressBar1.Height;
                }

                yPos = (yPos + this.oucProgressBars[Index].Height) + 1;
            }
            else
            {
                if (!pbandtext)
                {
                    this.oucProgressBars[Index].progressBar1.Location = new Point(0, 0);
                    this.oucProgressBars[Index].Height = this.oucProgressBars[Index].progressBar1.Height;
                }

                this.oucProgressBars[Index].HasLocationSizeAnchor = true;
            }

            this.tabControl1.TabPages[PageNumber].Controls.Add(this.oucProgressBars[Index]);
            Index = Index + 1;
        }

        /// <summary>
        /// Добавляет объект типа OUCRichTextBox на страницу.
        /// </summary>
        /// <param name="DTIndex">Индекс объекта в WizardVariablesAndTablesForShow.</param>
        /// <param name="PageNumber">Номер страницы.</param>
        /// <param name="Sizes">Размеры для RichTextBox.</param>
        /// <param name="Index">Общий индекс объектов.</param>
        /// <param name="yPos">Y-а позиция.</param>
        private void AddMessage(int DTIndex, int PageNumber, string Sizes, ref int Index, ref int yPos)
        {
            // Sizes is "rows,fontSize". The height is 23 pixels per row. For example, "3,-10"
            // gives height 69 and font size 10. A negative font size is the flag that leaves the
            // message enabled, and its absolute value is used as the size.
            string[] s = Sizes.Split(',');
            int rows = this.MyORIS_Tools.GetIntValue(s[0]);
            float sfs = this.MyORIS_Tools.GetFloatValue(s[1]);
            this.Labels[Index] = new OUCRichTextBox(this.WizardFormAutoScaleMode);
            int wi = this.tabControl1.TabPages[PageNumber].Width;
            int he = 23 * rows;
            this.Labels[Index].Size = new System.Drawing.Size(wi, he);
            this.Labels[Index].Location = new Point(0, yPos);
            if (sfs < 0)
            {
                this.Labels[Index].Enabled = true;
                sfs = sfs * -1;
            }
            else
            {
                this.Labels[Index].Enabled = false;
            }

            this.Labels[Index].richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Labels[Index].richTextBox1.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.Labels[Index].richTextBox1.Font = this.MyFont;
            // The Tag holds the variable name followed by ",TRUE".
            this.Labels[Index].Tag = this.WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString() + "," + true.ToString().ToUpper();
            // A literal backslash-n in the stored prompt becomes a real line break before the tag
            // parsing runs.
            this.setrichtext(Index, this.WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString().Replace("\\n", "\n"), sfs);

            this.Labels[Index].Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.Labels[Index].richTextBox1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Labels[Index].richTextBox1.ReadOnly = true;
            // Moves the caret to the start so the read-only box opens scrolled to the top.
            this.Labels[Index].richTextBox1.Select(0, 0);
            // A 1-pixel gap follows the message in the flow, unless SetLocationSizeAnchor placed
            // it explicitly.
            if (!this.SetLocationSizeAnchor(this.Labels[Index], this.WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(), PageNumber))
            {
                yPos = yPos + he + 1;
            }
            else
            {
                this.Labels[Index].HasLocationSizeAnchor = true;
            }

            this.tabControl1.TabPages[PageNumber].Controls.Add(this.Labels[Index]);
            Index = Index + 1;
        }

        /// <summary>
        /// Обновляет объект типа OUCRichTextBox.
        /// </summary>
        /// <param name="Index">Индекс объекта.</param>
        /// <param name="MessageForReplace">Новый текст для RichTextBox.</param>
        private void RenewMessage(int Index, string MessageForReplace)
        {
            // The current font size is read before Clear, so the new text is drawn at the size the
            // message already had, not at the configured size.
            float firsritsize = this.Labels[Index].richTextBox1.Font.Size;
            this.Labels[Index].richTextBox1.Clear();
            this.setrichtext(Index, MessageForReplace.Replace("\\n", "\n"), firsritsize);
        }

        /// <summary>
        /// Метод отражает строку в объекте типа OUCRichTextBox.
        /// </summary>
        /// <param name="Index">Индекс объекта.</param>
        /// <param name="TextBoxToObject">Сообщение.</param>
        /// <param name="FontSize">Размер шрифта.</param>
        private void setrichtext(int Index, string TextBoxToObject, float FontSize)
        {
            // Each call handles one tagged segment and moves CurrPoz past it. The loop ends when
            // the call returns false after writing the remaining plain text.
            int CurrPoz = 0;
            while (this.GetTagSubstringCurrPoz(Index, TextBoxToObject, ref CurrPoz, FontSize))
            {
            }
        }

        /// <summary>
        /// Метод производит обработку строки и добавляет ее в объект типа OUCRichTextBox.
        /// </summary>
        /// <param name="Index">Индекс объекта.</param>
        /// <param name="SourceString">Строка в которой необходимо произвести замены.</param>
        /// <param name="CurrPoz">Текущая позиция.</param>
        /// <param name="FontSize">Размер шрифта.</param>
        /// <returns>Возвращает истина если продолжается обработка.</returns>
        private bool GetTagSubstringCurrPoz(int Index, string SourceString, ref int CurrPoz, float FontSize)
        {
            int start = -1;
            int end = -1;
            // Finds the earliest complete opening/closing tag pair at or after CurrPoz. Text
            // before the opening tag is written in regular black. The text between the tags gets
            // the style of that tag pair.
            int FontIndex = this.GetTagForntIndex(SourceString, CurrPoz);
            if (FontIndex != -1)
            {
                start = SourceString.IndexOf(this.RichTextFont[FontIndex, 0], CurrPoz);
                if (start != -1)
                {
                    end = SourceString.IndexOf(this.RichTextFont[FontIndex, 1], start);
                    if (end != -1)
                    {
                        this.Labels[Index].richTextBox1.SelectionColor = Color.Black;
                        this.Labels[Index].richTextBox1.SelectionFont =
                        new System.Drawing.Font(
                                          this.Labels[Index].Font.Name,
                                          FontSize,
                                          FontStyle.Regular);
                        // Plain text from CurrPoz up to the opening tag.
                        this.Labels[Index].richTextBox1.AppendText(SourceString.Substring(CurrPoz, start - CurrPoz));
                        // The tagged content length is the distance from the opening tag to the
                        // closing tag, minus the opening tag's length. For example, "<Bold>" at 2
                        // and a closing tag at 14 give 14 - 2 - 6 = 6.
                        this.Labels[Index].richTextBox1.SelectionLength = (end - start) - this.RichTextFont[FontIndex, 0].Length;
                        // Only these listed opening tags change the font. Any other pair in
                        // RichTextFont keeps the regular font set above.
                        switch (this.RichTextFont[FontIndex, 0])
                        {
                            case "<Bold>":
                                this.Labels[Index].richTextBox1.SelectionFont =
                                new System.Drawing.Font(
                                        this.Labels[Index].Font.Name,
                                        FontSize,
                                        FontStyle.Bold);
                                break;
                            case "<Italic>":
                                this.Labels[Index].richTextBox1.SelectionFont =
                                new System.Drawing.Font(
                                        this.Labels[Index].Font.Name,
                                        FontSize,
                                        FontStyle.Italic);
                                break;
                            case "<BoldItalic>":
                                this.Labels[Index].richTextBox1.SelectionFont =
                                new System.Drawing.Font(
                                        this.Labels[Index].Font.Name,
                                        FontSize,
                                        FontStyle.Bold | FontStyle.Italic);
                                break;
                            case "<BoldItalicUnderline>":
                                this.Labels[Index].richTextBox1.SelectionFont =
                                new System.Drawing.Font(
                                        this.Labels[Index].Font.Name,
                                        FontSize,
                                         FontStyle.Bold | FontStyle.Italic | FontStyle.Underline);
                                break;
                            case "<BoldUnderline>":
                                this.Labels[Index].richTextBox1.SelectionFont =
                                new System.Drawing.Font(
                                        this.Labels[Index].Font.Name,
                                        FontSize,
                                         FontStyle.Bold | FontStyle.Underline);
                                break;
                            case "<ItalicUnderline>":
                                this.Labels[Index].richTextBox1.SelectionFont =
                                new System.Drawing.Font(
                                        this.Labels[Index].Font.Name,
                                        FontSize,
                                         FontStyle.Italic | FontStyle.Underline);
                                break;
                            case "<Regular>":
                                this.Labels[Index].richTextBox1.SelectionFont =
                                new System.Drawing.Font(
                                        this.Labels[Index].Font.Name,
                                        FontSize,
                                        FontStyle.Regular);
                                break;
                            case "<Strikeout>":
                                this.Labels[Index].richTextBox1.SelectionFont =
                                new System.Drawing.Font(
                                        this.Labels[Index].Font.Name,
                                        FontSize,
                                        FontStyle.Strikeout);
                                break;
                            case "<Underline>":
                                this.Labels[Index].richTextBox1.SelectionFont =
                                new System.Drawing.Font(
                                        this.Labels[Index].Font.Name,
                                        FontSize,
                                        FontStyle.Underline);
                                break;
                        }

                        Color ColorTag = new Color();
                        // The inner text is checked for a "<Color=Name>" marker. GetTagColorIndex
                        // strips the marker and returns the color. If no marker is found, ColorTag
                        // keeps its default value and this check leaves the text black.
                        string subsstr = this.GetTagColorIndex(SourceString.Substring(start + this.RichTextFont[FontIndex, 0].Length, (end - start) - this.RichTextFont[FontIndex, 0].Length), ref ColorTag);
                        if (ColorTag.Name != "0")
                        {
                            this.Labels[Index].richTextBox1.SelectionColor = ColorTag;
                        }
                        
                        this.Labels[Index].richTextBox1.AppendText(subsstr);
                        // Parsing resumes just after the closing tag.
                        CurrPoz = end + this.RichTextFont[FontIndex, 1].Length;
                        return true;
                    }
                }
            }

            // No further complete tag pair was found, so the rest of the string is appended in
            // regular black and parsing stops. An opening tag without a closing tag is written out
            // as literal text here.
            this.Labels[Index].richTextBox1.SelectionColor = Color.Black;
            this.Labels[Index].richTextBox1.SelectionFont =
            new System.Drawing.Font(
                              this.Labels[Index].Font.Name,
                              FontSize,
                              FontStyle.Regular);
            this.Labels[Index].richTextBox1.AppendText(SourceString.Substring(CurrPoz));
            return false;
        }

        /// <summary>
        /// Метод возвращает индек тега для шрифта.
        /// </summary>
        /// <param name="SourceString">Строка для анализа.</param>
        /// <param name="CurrPoz">Текущая позиция.</param>
        private int GetTagForntIndex(string SourceString, int CurrPoz)
        {
            // Starting indmin at the string length means any real match position wins. Among all
            // pairs, the one whose opening tag appears first is chosen. The scan stops early at
            // the first opening tag that has no closing tag after it, so pairs later in the table
            // are not checked.
            int indmin = SourceString.Length;
            int start = -1;
            int end = -1;
            int FontIndex = -1;
            for (int i = 0; i < this.RichTextFont.GetLength(0); i++)
            {
                start = SourceString.IndexOf(this.RichTextFont[i, 0], CurrPoz);
                if (start != -1)
                {
                    end = SourceString.IndexOf(this.RichTextFont[i, 1], start);
                    if (end == -1)
                    {
                        break;
                    }

                    if (start < indmin)
                    {
                        indmin = start;
                        FontIndex = i;
                    }
                }
            }

            return FontIndex;
        }

        /// <summary>
        /// Метод возвращает обработанную строку и цвет для тега &lt;Color=...&gt;.
        /// </summary>
        /// <param name="SourceString">Исходная строка.</param>
        /// <param name="ColorTag">Цвет.</param>
        /// <returns>Строка.</returns>
        private string GetTagColorIndex(string SourceString, ref Color ColorTag)
        {
            // Tries the standard named colors in the converter's order and takes the first one
            // whose marker appears. All copies of that marker are removed. For example,
            // "<Color=Red>Warning" returns "Warning" with ColorTag set to Red. An unknown color
            // name is left in the text.
            ColorConverter conv = new System.Drawing.ColorConverter();
            foreach (Color col in conv.GetStandardValues())
            {
                int start = SourceString.IndexOf("<Color=" + col.Name + ">");
                if (start != -1)
                {
                    ColorTag = col;
                    return SourceString.Replace("<Color=" + col.Name + ">", string.Empty);
                }
            }

            return SourceString;
        }

        /// <summary>
        /// Событие генерируемое при вызове метода DELETE.
        /// </summary>
        /// <param name="selder">Отправитель события.</param>
        /// <param name="e">Аргументы.</param>
        private void dataTreeGridViewAfterDelete(object selder, AfterDeleteArgs e)
        {
            // The stored page is zero-based, so one is added here. A row on page 0 reports page 1.
            int dn = int.Parse(this.WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()) + 1;
            // The status string is object type, variable name, "AfterDelete" and page, joined by
            // colons. For example: T:Orders:AfterDelete:2.
            string machine = this.WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString() + ":" + this.WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString() + ":AfterDelete:" + dn.ToString();
            ProgressEventArgs pe = new ProgressEventArgs(machine);
            this.OnUpdateStatus.Invoke(this, pe);
        }
    }
}
