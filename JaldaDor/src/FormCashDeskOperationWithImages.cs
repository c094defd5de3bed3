/*
 * Runs a touch-screen retail sale. Item tiles and group tiles add lines to SupplyOperationTable,
 * which is shown in the grid, and its Amount column is summed into labelAmount. The pay button
 * hands the lines, total and parameters to FormCashDeskOperationPayment. The main constructor
 * stores the database handles and then calls StartForm, which loads groups and open items, builds
 * both tile lists, starts a supply-operation document and checks the current user's retail
 * parameters. If that check fails, CloseFormFlag is set, so Load does nothing and Shown closes the
 * form. Display sizes and colours are read from settings at start and written back by the public
 * SetNew* methods.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.IO;
using System.Reflection;
using System.Resources;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;

using TreeGridViewLib;
using SolteLix;
using OA_BusinessObject;

namespace JaldaDor
{
    public partial class FormCashDeskOperationWithImages : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used in GetParametersForUser to turn terminal account and bank IDs into integers, where
        /// 0 means missing; disposed in FormClosed.
        /// </summary>
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        OA_BusinessObject.Tools BO_Tools = new OA_BusinessObject.Tools();
        OA_BusinessObject.Parameters BO_Parameters = new OA_BusinessObject.Parameters();

        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        /// <summary>
        /// Filled by GetParametersForUser and passed whole to the payment form. Flag-like members
        /// hold the strings "True" or "False" and are compared as text, so any other spelling
        /// counts as off.
        /// </summary>
        RetailSaleParameters Parameters = new RetailSaleParameters();
        System.Data.DataSet DataSet1 = new System.Data.DataSet();

        /// <summary>
        /// One shared loader for images. GetDataTable finds a default image row, GetByID loads that
        /// document into this object, and its Image bytes are read straight away, so each load
        /// replaces the previous one.
        /// </summary>
        OA_BusinessObject.BinaryDocuments BO_BinaryDocuments = new OA_BusinessObject.BinaryDocuments();

        private System.Drawing.Font fnt = new System.Drawing.Font("Microsoft Sans Serif", 12);
        private System.Drawing.Font fnt2 = new System.Drawing.Font("Microsoft Sans Serif", 6);
        OA_BusinessObject.BinaryDocuments BO_BunaryDocuments = new OA_BusinessObject.BinaryDocuments();
        private Size MinSize = new Size(20, 20);
        /// <summary>
        /// Assigned to both ImageList components each time the tile lists are rebuilt.
        /// </summary>
        private System.Drawing.Size SizeForImage = new Size(60, 100);

        /// <summary>
        /// Builds only the controls. Database fields stay unset and StartForm is not run, so the
        /// sale logic cannot work from an instance made this way.
        /// </summary>
        public FormCashDeskOperationWithImages()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The database handles must be stored before StartForm runs, because StartForm queries
        /// items, groups, terminals and settings through ActiveDatabase.
        /// </summary>
        public FormCashDeskOperationWithImages(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,
                            OA_BusinessObject.DataBase pActiveDatabase,
                            OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;

            // Only the connection that matches the edition is kept. The other connection field
            // stays null.
            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }

            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // InitializeComponent must come first, because StartForm reads and changes controls
            // that it creates, such as the date picker, labels and tile lists.
            this.InitializeComponent();
            this.StartForm();
        }

        /// <summary>
        /// Adjusts the window and the wait cursor for the chosen show mode. An MDI child gets a
        /// wait cursor and no minimum size, and the method returns at once. Any other mode loses
        /// its minimize box, while the application-wide wait cursor is switched on, pending
        /// messages are pumped and the cursor is switched off again.
        /// </summary>
        private void Init()
        {

            // MDI children leave through this early return, so nothing below it runs for them.
            if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                this.MinimumSize = new Size(0, 0);
                return;
            }

            this.MinimizeBox = false;
            System.Windows.Forms.Application.UseWaitCursor = true;
            // DoEvents lets the wait cursor paint before the method goes on.
            System.Windows.Forms.Application.DoEvents();

            if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
            }

            if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return;
            }

            System.Windows.Forms.Application.UseWaitCursor = false;

        }

        /// <summary>
        /// Builds the sale screen in order: date format, texts, tables, tile settings, tile lists,
        /// a new supply document, the grid, and then the user parameters. The parameter check comes
        /// late, so the tiles are already built even when the form will close.
        /// </summary>
        private void StartForm()
        {

            // The format comes from a UI setting and defaults to "dd.MM.yyyy HH:mm:ss". It
            // replaces the custom format set in the designer.
            TransactionDateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings",
                                                               "DateTimeFormat",
                                                               "dd.MM.yyyy HH:mm:ss",
                                                               MyDORVOTRO_Interface,
                                                               true);

            dateTimePickerTransactionDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerTransactionDate.CustomFormat = TransactionDateFormat;
            dateTimePickerTransactionDate.Value = System.DateTime.Now;


            // Translates only these three texts here. The rest of the form is translated in
            // LoadFormAction.
            labelTotalAmount.Text = MyVELVETRO_Tools.TranslateString(labelTotalAmount.Text, MyDORVOTRO_Interface, "JaldaDor");
            buttonForward.Text = MyVELVETRO_Tools.TranslateString(buttonForward.Text, MyDORVOTRO_Interface, "JaldaDor");
            buttonCancel.Text = MyVELVETRO_Tools.TranslateString(buttonCancel.Text, MyDORVOTRO_Interface, "JaldaDor");

            this.BO_ItemGroup = new OA_BusinessObject.ItemGroup();
            // All groups are loaded once. GetItemGroupProgeny reads ParentID from this table, and
            // group tile k+1 maps to row k.
            this.ItemGroups = this.BO_ItemGroup.GetDataTable(this.ActiveDatabase, 0, "", "", 0);

            this.BO_Item = new OA_BusinessObject.Item();
            // Only items with no close date are loaded, ordered by name. Tile order follows row
            // order, and oucImagesList1_TileClicked depends on that.
            this.Items = this.BO_Item.GetDataTable(this.ActiveDatabase, 0, "[Close date] IS NULL", "[Name]", 0, 0);

            // Each setting comes back as a string. Convert.ToInt32 throws on a non-numeric stored
            // value, and nothing in StartForm catches it at this point.
            this.TileWidth = Convert.ToInt32(MyVELVETRO_Tools.GetSetting("ImagesList", "TileWidth", "62", MyDORVOTRO_Interface, true));
            this.PictureHeight = Convert.ToInt32(MyVELVETRO_Tools.GetSetting("ImagesList", "PictureHeight", "60", MyDORVOTRO_Interface, true));
            this.LabelHeight = Convert.ToInt32(MyVELVETRO_Tools.GetSetting("ImagesList", "LabelHeight", "62", MyDORVOTRO_Interface, true));
            // Colours are stored as ARGB integers in text, for example White as "-1" and DimGray
            // as "-9868951". ConvertStringToColor falls back to DimGray when the text does not
            // parse.
            this.BackColor = ConvertStringToColor(MyVELVETRO_Tools.GetSetting("ImagesList", "BackColor", ConvertColorToString(Color.DimGray), MyDORVOTRO_Interface, true));
            this.LabelForeColor = ConvertStringToColor(MyVELVETRO_Tools.GetSetting("ImagesList", "LabelForeColor", ConvertColorToString(Color.White), MyDORVOTRO_Interface, true));

            this.TileWidth2 = Convert.ToInt32(MyVELVETRO_Tools.GetSetting("ImagesList2", "TileWidth", "62", MyDORVOTRO_Interface, true));
            this.PictureHeight2 = Convert.ToInt32(MyVELVETRO_Tools.GetSetting("ImagesList2", "PictureHeight", "60", MyDORVOTRO_Interface, true));
            this.LabelHeight2 = Convert.ToInt32(MyVELVETRO_Tools.GetSetting("ImagesList2", "LabelHeight", "62", MyDORVOTRO_Interface, true));

            // There is one button height for all four main buttons, stored in the "ImagesList"
            // section.
            this.ButtonHeight = Convert.ToInt32(MyVELVETRO_Tools.GetSetting("ImagesList", "ButtonHeight", "44", MyDORVOTRO_Interface, true));

            // Both tile lists use the same BackColor and LabelForeColor, but each list keeps its
            // own tile, picture and label sizes.
            this.oucImagesList1.TileWidth = this.TileWidth;
            this.oucImagesList1.PictureHeight = this.PictureHeight;
            this.oucImagesList1.LabelHeight = this.LabelHeight;
            this.oucImagesList1.BackColor = this.BackColor;
            this.oucImagesList1.LabelForeColor = this.LabelForeColor;

            this.oucImagesList2.TileWidth = this.TileWidth2;
            this.oucImagesList2.PictureHeight = this.PictureHeight2;
            this.oucImagesList2.LabelHeight = this.LabelHeight2;
            this.oucImagesList2.BackColor = this.BackColor;
            this.oucImagesList2.LabelForeColor = this.LabelForeColor;

            this.buttonParameters.Height = this.ButtonHeight;
            this.buttonDelete.Height = this.ButtonHeight;
            this.buttonForward.Height = this.ButtonHeight;
            this.buttonCancel.Height = this.ButtonHeight;

            // The item tiles are built after the size and colour properties are assigned above.
            this.FillImageMergedTextList(this.Items);

            this.BO_SupplyOperation = new OA_BusinessObject.SupplyOperation();
            // Starts a new supply document on the business object. Its item table is fetched from
            // it below and becomes the sale lines bound to the grid.
            this.BO_SupplyOperation.AddNew(ActiveDatabase);
            this.FillImageMergedGroupsList();

            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableQuickSearch = true;
            // Sorting stays off. The click, delete and selection code uses grid row indices
            // directly as SupplyOperationTable indices, and these match only while the grid keeps
            // table order.
            this.dataTreeGridView1.EnableSort = false;
            this.dataTreeGridView1.EnableRefresh = true;
            this.dataTreeGridView1.BackColor = this.oucImagesList1.BackColor;
            this.SupplyOperationTable = this.BO_SupplyOperation.GetDataTableItems();

            // Binds the sale-line table to the grid. Later refreshes get the table again through
            // dataTreeGridView1_BeforeRefreshGrid.
            this.dataTreeGridView1.SetDataSourse(this.SupplyOperationTable,
                                                ActiveDatabase,
                                                null,
                                                "",
                                                this.Name,
                                                this.MyDORVOTRO_Interface,
                                                "",
                                                "");

            this.dataTreeGridView1.Refresh();

            // A failure in Init is only added to the database error list. LoadFormAction shows
            // that list when the form loads.
            try
            {
                Init();
            }
            catch (System.Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1,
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


            // If the user's retail settings are incomplete, the form is marked to close instead of
            // being closed here. The Load handler skips its work and the Shown handler closes the
            // form.
            if (!this.GetParametersForUser())
            {
                this.CloseFormFlag = true;
                return;
            }

            // Loads the retail-product IDs that the payment form receives.
            this.GetProducts();

            // ShowTransactionDate defaults to "False", so the date row is hidden unless the
            // setting is exactly "True". The barcode label and box then move up into the space it
            // leaves.
            if (this.Parameters.ShowTransactionDate == "False")
            {
                this.labelTransactionDate.Visible = false;
                this.dateTimePickerTransactionDate.Visible = false;

                this.labelBarCode.Top = this.buttonParameters.Top;

                // Puts the box one pixel below the label. The delete button moves left to line up
                // with the label.
                this.textBoxBarCode.Top = this.labelBarCode.Top + this.labelBarCode.Height + 1;
                this.buttonDelete.Left = this.labelBarCode.Left;
            }

            // Keeps the keypad button on the same row as the barcode box, one pixel to its right,
            // wherever the box ended up.
            this.buttonNumericKeyboardForBarCode.Top = this.textBoxBarCode.Top;
            this.buttonNumericKeyboardForBarCode.Height = this.buttonNumericKeyboardForBarCode.Height;
            this.buttonNumericKeyboardForBarCode.Left = this.textBoxBarCode.Left + this.textBoxBarCode.Width + 1;
            // Starts with no unsaved change, so Cancel does not ask for confirmation until an item
            // is added by barcode.
            this.ValueChangedFlag = false;
        }

        /// <summary>
        /// Returns the given group ID followed by the IDs of all its descendants, comma-separated
        /// and depth-first. Example: group 3 with children 5 and 8, where 5 has child 9, gives
        /// "3,5,9,8". The ParentID links must form a tree, because the recursion keeps no list of
        /// visited groups. The result goes into an SQL IN list.
        /// </summary>
        private string GetItemGroupProgeny(int OA_ItemGroupID)
        {
            string GroupIds;
            System.Data.DataRow[] ItemGroup;
            GroupIds = OA_ItemGroupID.ToString();
            // The filter is built from an int, so it needs no quoting.
            ItemGroup = this.ItemGroups.Select("ParentID = " + OA_ItemGroupID.ToString());
            if (ItemGroup.Length > 0)
            {
                for (int i = 0; i < ItemGroup.Length; i++)
                {
                    GroupIds = GroupIds + "," + GetItemGroupProgeny(int.Parse(ItemGroup[i]["OA_ItemGroupID"].ToString()));
                }
            }
            return GroupIds;
        }


        /// <summary>
        /// Adds one unit of an item to the sale. If a line for that item exists, its quantity goes
        /// up by one, with an empty quantity counted as 0 so it becomes 1. Otherwise a new line
        /// with quantity 1 is appended. The total is then recalculated and the affected line is
        /// selected in the grid.
        /// </summary>
        private void AddCorrectSupplyOperationItemRecod(int OA_ItemsID)
        {
            int i;
            int CorrectRow = (-1);
            bool Finish = false;

            if (this.SupplyOperationTable.Rows.Count > 0)
            {
                // The scan runs from the last row up, so when an item appears on several lines,
                // the lowest one is incremented.
                for (i = this.SupplyOperationTable.Rows.Count - 1; i >= 0; i--)
                {
                    if (Convert.ToInt32(this.SupplyOperationTable.Rows[i]["OA_ItemsID"]) == OA_ItemsID)
                    {
                        if (string.IsNullOrEmpty(this.SupplyOperationTable.Rows[i]["Quantity"].ToString()))
                        {
                            this.SupplyOperationTable.Rows[i]["Quantity"] = 1;
                        }
                        else
                        {
                            // Example: a quantity of 2 becomes 3. The float literal is widened to
                            // double before the addition.
                            this.SupplyOperationTable.Rows[i]["Quantity"] = Convert.ToDouble(this.SupplyOperationTable.Rows[i]["Quantity"]) + 1f;
                        }
                        CorrectRow = i;
                        Finish = true;
                        break;
                    }
                }
            }

            // The row is first added empty and then filled by index, so the last row is always the
            // new one.
            if (!Finish)
            {
                this.SupplyOperationTable.Rows.Add();
                this.SupplyOperationTable.Rows[this.SupplyOperationTable.Rows.Count - 1]["OA_ItemsID"] = OA_ItemsID;
                this.SupplyOperationTable.Rows[this.SupplyOperationTable.Rows.Count - 1]["Quantity"] = 1;
                CorrectRow = this.SupplyOperationTable.Rows.Count - 1;
            }

            // CalcTotalSum reads the Amount column, so any amount change caused by the quantity
            // update shows up in the label.
            this.CalcTotalSum();

            this.dataTreeGridView1.treeGridView1.Refresh();
            this.dataTreeGridView1.treeGridView1.ClearSelection();
            this.dataTreeGridView1.CurrentRowIndex = CorrectRow;
            // Relies on grid row CorrectRow being the same line as table row CorrectRow.
            this.dataTreeGridView1.treeGridView1.Rows[CorrectRow].Selected = true;

        }

        // Itemis datvla shtrixkodit
        private void AddtSupplyOperationItemRecodByCode(string Code)
        {
            try
            {
                // Remembers the currently selected grid row, so it can be selected again if the
                // code is rejected.
                int CorrectRow = -1;

                if (this.dataTreeGridView1.treeGridView1.Rows.Count > 0)
                {
                    // Throws when the grid has rows but none is selected. The outer catch then
                    // ends the method quietly.
                    CorrectRow = (this.dataTreeGridView1.treeGridView1.SelectedRows[0].Index);
                }

                // A blank row is added and then given the trimmed code, for example "  123 "
                // becomes "123". Whether the line is kept depends on the code still being present
                // afterwards.
                this.SupplyOperationTable.Rows.Add();

                this.SupplyOperationTable.Rows[this.SupplyOperationTable.Rows.Count - 1]["Code"] =
                    Code.Trim();

                // A null Code right after the assignment means the code was not accepted. The row
                // is dropped, and the error list on ActiveDatabase is cleared so
                // LoadFormAction-style error display does not pick it up.
                if (this.SupplyOperationTable.Rows[this.SupplyOperationTable.Rows.Count - 1].IsNull("Code"))
                {
                    // The row was added in this call, so Delete removes it from the table rather
                    // than only marking it.
                    this.SupplyOperationTable.Rows[this.SupplyOperationTable.Rows.Count - 1].Delete();
                    this.ActiveDatabase.ErrorClear();
                    // The previous selection is restored only if there was one. With no earlier
                    // rows, nothing is selected.
                    if (CorrectRow > -1)
                    {
                        this.dataTreeGridView1.treeGridView1.Refresh();
                        this.dataTreeGridView1.treeGridView1.ClearSelection();
                        this.dataTreeGridView1.CurrentRowIndex = CorrectRow;
                        this.dataTreeGridView1.treeGridView1.Rows[CorrectRow].Selected = true;
                    }
                }
                else
                {
                    // Quantity-is null-is shembtxvevashi 1-it yovs rigshi
                    if (this.SupplyOperationTable.Rows[this.SupplyOperationTable.Rows.Count - 1].IsNull("Quantity"))
                    {
                        // Only a still-null quantity is set. A value already placed in Quantity by
                        // the time it is read is left alone.
                        this.SupplyOperationTable.Rows[this.SupplyOperationTable.Rows.Count - 1]["Quantity"] = 1;
                    }
                    // Selects the new last row, using grid index equal to table index.
                    CorrectRow = this.SupplyOperationTable.Rows.Count - 1;

                    this.dataTreeGridView1.treeGridView1.Refresh();
                    this.dataTreeGridView1.treeGridView1.ClearSelection();
                    this.dataTreeGridView1.CurrentRowIndex = CorrectRow;
                    this.dataTreeGridView1.treeGridView1.Rows[CorrectRow].Selected = true;
                }
            }
            catch (System.Exception)
            {
                // Any failure, including a missing selection, is dropped after the database error
                // list is cleared. No message reaches the user.
                this.ActiveDatabase.ErrorClear();
            }

        }

        private void FormCashDeskOperationWithImages_Load(object sender, System.EventArgs e)
        {

            // When StartForm has already asked to close, form options and translation are not
            // loaded. The Shown handler then closes the form.
            if (this.CloseFormFlag) { return; }

            this.LoadFormAction();
        }

        /// <summary>
        /// Applies saved form options, shows any errors collected while the form was built (such as
        /// those logged in StartForm's Init catch), and translates the form. The resource manager
        /// returned by TranslateForm is stored in LocRM, which the delete and cancel dialogs later
        /// use for their texts.
        /// </summary>
        private void LoadFormAction()
        {
            this.MyVELVETRO_Tools.SetFormOptionsFromUI(this,
                                                 this.Name,
                                                 MyDORVOTRO_Interface);

            if (this.ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface,
                                               this.ActiveDatabase,
                                               Assembly.GetExecutingAssembly().FullName,
                                               true);
            }

            this.LocRM =
                this.MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName,
                                                    this,
                                                    MyDORVOTRO_Interface,
                                                    this.toolTip1,
                                                    false);
        }

        /// <summary>
        /// Only Enter triggers the lookup. Marking the key handled stops the text box from
        /// processing the Enter itself.
        /// </summary>
        private void textBoxBarCode_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {

            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;

                this.AddItemByBarCode();
            }

        }

        /// <summary>
        /// Runs for the Enter key and for the on-screen keypad. Blank or whitespace-only input is
        /// cleared and ignored. Otherwise the raw text is passed on, and the callee trims it.
        /// </summary>
        private void AddItemByBarCode()
        {
            if (this.textBoxBarCode.Text.Trim() == "")
            {
                this.textBoxBarCode.Text = "";
                return;
            }

            // The text box is cleared afterwards whether or not the code was accepted.
            AddtSupplyOperationItemRecodByCode(this.textBoxBarCode.Text);

            this.textBoxBarCode.Text = "";
            // The total is recalculated here as well, because the barcode path does not do it.
            this.CalcTotalSum();

            // Any remaining grid row marks the sale as changed, so Cancel asks for confirmation.
            // Only this method sets the flag to true.
            if (this.dataTreeGridView1.treeGridView1.Rows.Count > 0)
            {
                this.ValueChangedFlag = true;
            }
        }

        /// <summary>
        /// Deletes every row that has a selected cell or is fully selected, after a Yes/No
        /// confirmation. Indices from both selections are merged without duplicates, sorted
        /// ascending and deleted from the highest down. The grid is then refreshed and the total
        /// recalculated.
        /// </summary>
        private void buttonDelete_Click(object sender, System.EventArgs e)
        {
            int i;
            int j;
            string Rows = "";
            string iStr;
            string temp;

            // Nothing happens, not even the prompt, when the grid has no current row.
            if (this.dataTreeGridView1.treeGridView1.CurrentRow != null)
            {

                System.Windows.Forms.DialogResult Result = System.Windows.Forms.MessageBox.Show(MyVELVETRO_Tools.TranslateString("Are you sure?",
                                                                                                                                LocRM,
                                                                                                                                "",
                                                                                                                                ""),
                                                                                                    "",
                                                                                                    System.Windows.Forms.MessageBoxButtons.YesNo);
                if (Result == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }

                if (this.dataTreeGridView1.treeGridView1.SelectedCells.Count > 0)
                {
                    for (i = 0; i < this.dataTreeGridView1.treeGridView1.SelectedCells.Count; i++)
                    {
                        // Each index is wrapped as "#n#" so that the duplicate test with Contains
                        // matches whole indices only. For example, "#1#" is not found in "#11#",
                        // while a plain "1" would be found in "11".
                        iStr = "#" + this.dataTreeGridView1.treeGridView1.SelectedCells[i].RowIndex.ToString() + "#";
                        if (Rows == "") { Rows = iStr; }
                        else
                            if (!Rows.Contains(iStr)) { Rows = Rows + "," + iStr; }
                    }
                }


                // Fully selected rows are added to the same list, and the same duplicate rule
                // applies.
                if (this.dataTreeGridView1.treeGridView1.SelectedRows.Count > 0)
                {
                    for (i = 0; i < this.dataTreeGridView1.treeGridView1.SelectedRows.Count; i++)
                    {
                        iStr = "#" + this.dataTreeGridView1.treeGridView1.SelectedRows[i].Index.ToString() + "#";
                        if (Rows == "") { Rows = iStr; }
                        else
                            if (!Rows.Contains(iStr)) { Rows = Rows + "," + iStr; }
                    }
                }

                string[] RowsArray;

                if (Rows != "")
                {
                    // Example: "#3#,#1#" becomes "3,1" and then the array {"3","1"}.
                    Rows = Rows.Replace("#", "");
                    RowsArray = Rows.Split(',');

                    // A simple exchange sort compares the values as integers, so "10" sorts after
                    // "9", which a text sort would not do.
                    if (RowsArray.Length > 1)
                    {
                        for (i = 0; i < RowsArray.Length - 1; i++)
                        {
                            for (j = i + 1; j < RowsArray.Length; j++)
                            {
                                if (Convert.ToInt32(RowsArray[i]) > Convert.ToInt32(RowsArray[j]))
                                {
                                    temp = RowsArray[i];
                                    RowsArray[i] = RowsArray[j];
                                    RowsArray[j] = temp;
                                }
                            }
                        }
                    }

                    // Deleting from the highest index down keeps lower indices valid. Deleting a
                    // row added in this session removes it and shifts later rows up, so with rows
                    // 1 and 3 selected, 3 is removed before 1.
                    for (i = RowsArray.Length - 1; i >= 0; i--)
                    {
                        try
                        {
                            // An index that no longer matches a table row is skipped without a
                            // message.
                            this.SupplyOperationTable.Rows[Convert.ToInt32(RowsArray[i])].Delete();
                        }
                        catch (System.Exception)
                        {

                        }
                    }

                    this.dataTreeGridView1.treeGridView1.Refresh();

                    // Selects the grid's current row again after the refresh. Failures are
                    // ignored, for example when the last row was deleted and there is no current
                    // row.
                    try
                    {
                        this.dataTreeGridView1.treeGridView1.ClearSelection();
                        this.dataTreeGridView1.treeGridView1.CurrentRow.Selected = true;
                    }
                    catch (System.Exception)
                    { }

                    this.CalcTotalSum();

                }


            }
        }

        /// <summary>
        /// Loads POS terminals and every retail and accounting setting the sale needs for the
        /// current user, and copies the account settings onto the supply document. Returns false
        /// after showing a message when the user-level settings or the required accounts are
        /// missing, and StartForm then marks the form to close.
        /// </summary>
        private bool GetParametersForUser()
        {

            // Terminals whose account or bank ID is 0 or missing are removed. The loop runs
            // backwards so that removing a row does not skip the next one.
            this.TableTerminals = this.BO_Tools.GetDataTable(this.ActiveDatabase, "ViewOA_POSTerminals");

            int i;
            for (i = this.TableTerminals.Rows.Count - 1; i >= 0; i--)
            {
                
                if ( MyDORVOTRO_Tools.GetIntValue(this.TableTerminals.Rows[i]["OA_AccountsID"].ToString()) == 0 ||
                     MyDORVOTRO_Tools.GetIntValue(this.TableTerminals.Rows[i]["OA_BanksID"].ToString()) == 0 )
                    {
                    this.TableTerminals.Rows[i].Delete();
                }
            }

            // These working columns start empty. They are added here so that the payment form,
            // which receives this table, can store its per-terminal choice, amount and result.
            this.TableTerminals.Columns.Add("Check", typeof(System.Boolean));
            this.TableTerminals.Columns.Add("Amount", typeof(System.Double));
            this.TableTerminals.Columns.Add("PosTerminalResult", typeof(System.Boolean));
            this.TableTerminals.Columns.Add("PosTerminalOperationID");

            // Loads the current user's parameters. The user ID builds the per-user setting keys,
            // for example user 7 reads "CashAccountUser_7".
            this.BO_Parameters.Get(this.ActiveDatabase, true);
            string IDStr = this.BO_Parameters.OA_UsersID.ToString();

            // The cash, card, buyer-code and cost-centre settings have no usable default apart
            // from cost centre "1". Empty values fail the check at the end.
            this.Parameters.VariableCashAccount =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "CashAccountUser_" + IDStr,
                                                          "",
                                                          this.ActiveDatabase,
                                                          false,
                                                          false);

            this.Parameters.VariableCardAccount =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "CardAccountUser_" + IDStr,
                                                          "",
                                                          this.ActiveDatabase,
                                                          false,
                                                          false);

            this.Parameters.VariableDebitorCreditorCode =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "Debitor/CreditorUser_" + IDStr,
                                                          "",
                                                          this.ActiveDatabase,
                                                          false,
                                                          false);

            this.Parameters.VariableOA_CostCentreID =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "OA_CostCentreIDUser_" + IDStr,
                                                          "1",
                                                          this.ActiveDatabase,
                                                          false,
                                                          false);

            // Behaviour switches are stored per user as "True"/"False" strings and default to
            // "False", except ChooseItemByCode, which defaults to "True".
            this.Parameters.ChooseItemByCode =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "ChooseItemByCode_" + IDStr,
                                                         "True",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);

            this.Parameters.ChooseItemByName =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "ChooseItemByName_" + IDStr,
                                                         "False",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);

            this.Parameters.EnableUpdatePrice =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "EnableUpdatePrice_" + IDStr,
                                                         "False",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);

            this.Parameters.ShowComment =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "ShowComment_" + IDStr,
                                                         "False",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);

            this.Parameters.EnableUploadWaybill =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "EnableUploadWaybill_" + IDStr,
                                                         "False",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);

            this.Parameters.PrintCheck =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "PrintCheck_" + IDStr,
                                                         "False",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);

            this.Parameters.ShowCheck =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "ShowCheck_" + IDStr,
                                                         "False",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);

            this.Parameters.UseCashRegister =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "UseCashRegister_" + IDStr,
                                                         "False",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);

            this.Parameters.ShowTransactionDate =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "ShowTransactionDate_" + IDStr,
                                                         "False",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);

            this.Parameters.MoveCursorOnQuantityField =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "MoveCursorOnQuantityField_" + IDStr,
                                                         "False",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);

            this.Parameters.ShowBuyer =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "ShowBuyer_" + IDStr,
                                                         "False",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);

            this.Parameters.EnableBOGPosterminal =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "EnableBOGPosterminal_" + IDStr,
                                                         "False",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);

            this.Parameters.EnableTBCPosterminal =
                                this.BO_Tools.GetSetting("RetailSaleEasy",
                                                         "EnableTBCPosterminal_" + IDStr,
                                                         "False",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);

            // Account settings are first read from UI settings keyed by database name, for example
            // "PayableVATAccount/" followed by DatabaseName. This lets the same user hold
            // different accounts per database.
            this.Parameters.ParentForBuyerAccount = MyVELVETRO_Tools.GetSetting("SupplyOperation",
                                                                               "ParentForBuyerAccount/" + ActiveDatabase.DatabaseName,
                                                                               "",
                                                                               MyDORVOTRO_Interface,
                                                                               true);

            this.Parameters.IncomesAccountForSupply = MyVELVETRO_Tools.GetSetting("SupplyOperation",
                                                                                "IncomesAccountForSupply/" + ActiveDatabase.DatabaseName,
                                                                                "",
                                                                                MyDORVOTRO_Interface,
                                                                                true);

            this.Parameters.ExpenseForWriteOffAccount = MyVELVETRO_Tools.GetSetting("SupplyOperation",
                                                                                   "ExpenseForWriteOffAccount/" + ActiveDatabase.DatabaseName,
                                                                                   "",
                                                                                   MyDORVOTRO_Interface,
                                                                                   true);

            this.Parameters.PayableVATAccount = MyVELVETRO_Tools.GetSetting("SupplyOperation",
                                                                           "PayableVATAccount/" + ActiveDatabase.DatabaseName,
                                                                           "",
                                                                           MyDORVOTRO_Interface,
                                                                           true);

            this.Parameters.PayableExciseAccount = MyVELVETRO_Tools.GetSetting("SupplyOperation",
                                                                              "PayableExciseAccount/" + ActiveDatabase.DatabaseName,
                                                                              "",
                                                                              MyDORVOTRO_Interface,
                                                                              true);

            this.Parameters.ExpenseAccountForFixedAssetWriteOff = MyVELVETRO_Tools.GetSetting("SupplyOperation",
                                                                                             "ExpenseAccountForFixedAssetWriteOff/" + ActiveDatabase.DatabaseName,
                                                                                             "",
                                                                                             MyDORVOTRO_Interface,
                                                                                             true);

            // Each account left empty by the UI setting falls back to the shared database setting
            // in "Supply operations". A value is still empty only when both sources are empty.
            if (Parameters.ParentForBuyerAccount == "")
            {
                this.Parameters.ParentForBuyerAccount = this.BO_Tools.GetSetting("Supply operations",
                                                                                 "Parent account for buyer",
                                                                                 "",
                                                                                 this.ActiveDatabase,
                                                                                 false,
                                                                                 false);
            }

            if (Parameters.IncomesAccountForSupply == "")
            {
                this.Parameters.IncomesAccountForSupply =
                                this.BO_Tools.GetSetting("Supply operations",
                                                         "Incomes account for supply",
                                                         "",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);
            }

            if (Parameters.ExpenseForWriteOffAccount == "")
            {
                this.Parameters.ExpenseForWriteOffAccount =
                                this.BO_Tools.GetSetting("Supply operations",
                                                         "Expense account for item write off",
                                                         "",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);
            }
            if (Parameters.PayableVATAccount == "")
            {
                this.Parameters.PayableVATAccount =
                                this.BO_Tools.GetSetting("Supply operations",
                                                         "Payable VAT account",
                                                         "",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);
            }
            if (Parameters.PayableExciseAccount == "")
            {
                this.Parameters.PayableExciseAccount =
                                this.BO_Tools.GetSetting("Supply operations",
                                                         "Payable excise account",
                                                         "",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);
            }
            if (Parameters.ExpenseAccountForFixedAssetWriteOff == "")
            {
                this.Parameters.ExpenseAccountForFixedAssetWriteOff =
                                this.BO_Tools.GetSetting("Supply operations",
                                                         "Expense account for fixed asset write off",
                                                         "",
                                                         this.ActiveDatabase,
                                                         false,
                                                         false);
            }

            // Runs before the checks below, so the supply document gets these values even when the
            // method then returns false.
            this.GetSupplyOperPars();

            // A missing cash, card or buyer setting, or cost centre 0, stops the sale.
            // Convert.ToInt32 throws instead if the stored cost centre is not a number.
            if ((this.Parameters.VariableCashAccount == "") ||
                (this.Parameters.VariableCardAccount == "") ||
                (this.Parameters.VariableDebitorCreditorCode == "") ||
                (Convert.ToInt32(this.Parameters.VariableOA_CostCentreID) == 0))
            {
                // Reloads the user's parameters, and the user name from them is put into the
                // message.
                this.BO_Parameters.Get(this.ActiveDatabase, true);

                this.MyVELVETRO_Tools.ShowMessageBox(this.MyDORVOTRO_Interface,
                                                     "ყურადღება!",
                                                     "" + "თქვენთვის [" +
                                                     this.BO_Parameters.UserName + "] არ არის განსაზღვრული პარამეტრები!" +
                                                     "\n\n" +
                                                     "სთხოვეთ ადმინისტრატორს თქვენთვის შეავსოს [მენეჯერული აღრიცხვა]-[პარამეტრები]-[საცალო გაყიდვა]-[საცალო გაყიდვის პარამეტრები]!",
                                                     "",
                                                     "",
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Asterisk,
                                                     System.Windows.Forms.MessageBoxDefaultButton.Button1);

                return false;
            }


            // Excise and fixed-asset write-off accounts are not required here. Only these four
            // accounts block the sale.
            if ((this.Parameters.ParentForBuyerAccount == "") ||
                (this.Parameters.IncomesAccountForSupply == "") ||
                (this.Parameters.ExpenseForWriteOffAccount == "") ||
                (this.Parameters.PayableVATAccount == ""))
            {
                this.MyVELVETRO_Tools.ShowMessageBox(this.MyDORVOTRO_Interface,
                                                     "ყურადღება!",
                                                     "" + "მიწოდების ოპერაციისთვის აუცილებელი ანგარიშები ვერ განიზაზღვრა!" +
                                                     "\n\n" +
                                                     "გადაამოწმეთ  [ბუღალტერია]-[პარამეტრები]-[საცალო გაყიდვის პარამეტრები]!",
                                                     "",
                                                     "",
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Asterisk,
                                                     System.Windows.Forms.MessageBoxDefaultButton.Button1);

                return false;
            }

            return true;

        }

        /// <summary>
        /// Builds the one-row table the payment form fills with a POS terminal amount, bank name,
        /// operation ID and print choice. buttonForward_Click creates it before each payment and
        /// drops it afterwards.
        /// </summary>
        private void CreatePosTerminalDatasetTable()
        {
            this.PosTerminalDatasetTable = new System.Data.DataTable();
            this.PosTerminalDatasetTable.Columns.Add("Amount", typeof(System.Double));
            this.PosTerminalDatasetTable.Columns.Add("BankName");
            this.PosTerminalDatasetTable.Columns.Add("OperationID");
            this.PosTerminalDatasetTable.Columns.Add("PrintOnPOSTerminalPrinter", typeof(System.Boolean));

            System.Data.DataRow DataRow1 = this.PosTerminalDatasetTable.NewRow();

            this.PosTerminalDatasetTable.Rows.Add(DataRow1);

        }

        /// <summary>
        /// Copies the accounts, cost centre and buyer code from Parameters onto the supply
        /// document, and resets the execution-order ID to 0. The cost centre must be numeric, or
        /// Convert.ToInt32 throws.
        /// </summary>
        private void GetSupplyOperPars()
        {
            this.BO_SupplyOperation.ParentForBuyerAccount =
                                     this.Parameters.ParentForBuyerAccount;

            this.BO_SupplyOperation.IncomesAccountForSupply =
                                     this.Parameters.IncomesAccountForSupply;

            this.BO_SupplyOperation.ExpenseForWriteOffAccount =
                                     this.Parameters.ExpenseForWriteOffAccount;

            this.BO_SupplyOperation.PayableVATAccount =
                                     this.Parameters.PayableVATAccount;

            this.BO_SupplyOperation.PayableExciseAccount =
                                     this.Parameters.PayableExciseAccount;

            this.BO_SupplyOperation.ExpenseAccountForFixedAssetWriteOff =
                                     this.Parameters.ExpenseAccountForFixedAssetWriteOff;

            this.BO_SupplyOperation.OA_CostCentreID = Convert.ToInt32(this.Parameters.VariableOA_CostCentreID);
            this.BO_SupplyOperation.BuyerCode = this.Parameters.VariableDebitorCreditorCode;
            this.Parameters.VariableExecutionOrderID = 0;

        }

        /// <summary>
        /// Loads only the IDs of items whose IsProductForRetailSale flag is non-zero and not null.
        /// The payment form receives this table.
        /// </summary>
        private void GetProducts()
        {
            this.TableProductForRetailSale = this.BO_Tools.GetDataTableUsingSQLCommand(ActiveDatabase, "SELECT [OA_ItemsID] FROM [OA_Items] WHERE [IsProductForRetailSale]<>0 AND [IsProductForRetailSale] IS NOT NULL");

        }

        private void FormCashDeskOperation_Shown(object sender, System.EventArgs e)
        {

            if (this.CloseFormFlag)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Rebuilds TotalSum from scratch as the sum of every line's Amount, with null amounts
        /// skipped. Example: amounts 2.5, null and 4 give 6.5, shown as "6.5" using the current
        /// culture's format.
        /// </summary>
        private void CalcTotalSum()
        {
            this.TotalSum = 0.0;
            for (int i = 0; i < this.SupplyOperationTable.Rows.Count; i++)
            {
                if (!this.SupplyOperationTable.Rows[i].IsNull("Amount"))
                {
                    this.TotalSum = this.TotalSum + Convert.ToDouble(this.SupplyOperationTable.Rows[i]["Amount"]);
                }
            }

            this.labelAmount.Text = this.TotalSum.ToString();
        }

        /// <summary>
        /// Uses the picker value as the transaction and document date, then opens the payment form
        /// on the same tables and objects this form holds. After a finished payment, it resets the
        /// form for a new sale.
        /// </summary>
        private void buttonForward_Click(object sender, System.EventArgs e)
        {
            this.Parameters.VarTransactionDate = this.dateTimePickerTransactionDate.Value;
            this.BO_SupplyOperation.DocumentDate = this.dateTimePickerTransactionDate.Value;

            // A fresh POS table is created for each payment, because it is set back to null after
            // every dialog below.
            if (this.PosTerminalDatasetTable == null)
            {
                this.CreatePosTerminalDatasetTable();
            }

            // The payment form receives the live SupplyOperationTable, Parameters and supply
            // document, not copies made here.
            FormCashDeskOperationPayment FormCashDeskOperationPayment =
                        new FormCashDeskOperationPayment(this.TableTerminals,
                                                         this.TotalSum,
                                                         this.MyDORVOTRO_Interface,
                                                         this.ActiveDatabase,
                                                         this.BO_SupplyOperation,
                                                         this.Parameters,
                                                         this.SupplyOperationTable,
                                                         this.TableProductForRetailSale,
                                                         this.PosTerminalDatasetTable,
                                                         true);

            FormCashDeskOperationPayment.ShowDialog();
            // Dropped whether or not the payment finished, so a later attempt starts with an empty
            // POS row.
            this.PosTerminalDatasetTable = null;
            // Only a finished payment clears the sale. A cancelled payment dialog leaves the lines
            // and total as they were.
            if (FormCashDeskOperationPayment.FinishFlag)
            {
                this.dateTimePickerTransactionDate.Value = DateTime.Now;
                this.TotalSum = 0.0;
                // Replaces the sale-line table with a new one from the supply document. The grid
                // only sees it through the BeforeRefreshGrid handler, which RefreshGrid below
                // triggers.
                this.SupplyOperationTable = this.BO_SupplyOperation.GetDataTableItems();
                this.TotalSum = 0.0;
                this.labelAmount.Text = "0";
                this.dataTreeGridView1.RefreshGrid();
                this.ValueChangedFlag = false;
            }

            // Brings this form to the front again after the modal payment dialog closes.
            this.Activate();

        }

        /// <summary>
        /// Asks for confirmation only when the grid has rows and ValueChangedFlag is set. Otherwise
        /// it closes straight away, and the lines are not saved here.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            if ((this.dataTreeGridView1.treeGridView1.Rows.Count > 0) && (this.ValueChangedFlag))
            {
                System.Windows.Forms.DialogResult Result =
                System.Windows.Forms.MessageBox.Show(MyVELVETRO_Tools.TranslateString("Retail sale (touch screen)",
                                                                                   LocRM,
                                                                                   "",
                                                                                   "") +
                                                                                   "\n" + MyVELVETRO_Tools.TranslateString("Are you sure?",
                                                                                   LocRM,
                                                                                   "",
                                                                                   ""),
                                                                                   MyVELVETRO_Tools.TranslateString("Attention!",
                                                                                   LocRM,
                                                                                   "",
                                                                                   ""),
                                                                                   System.Windows.Forms.MessageBoxButtons.YesNo);


                if (Result == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
            }

            this.Close();
        }

        /// <summary>
        /// Rebuilds the item tiles from Items, one tile per row in row order. Tile i therefore
        /// always stands for Items row i, which the tile-click handler relies on. Each item costs
        /// one query for its default image, plus a load if one is found.
        /// </summary>
        private void FillImageMergedTextList(System.Data.DataTable Items)
        {
            imageList1.ImageSize = SizeForImage;
            // Both the image list and the tile control are emptied, so tiles from an earlier group
            // filter do not stay.
            imageList1.Images.Clear();
            this.oucImagesList1.Clear();

            for (int i = 0; i < Items.Rows.Count; i++)
            {
                string Text;
                // Looks for an image document on this item with the default-image flag set. Only
                // the first match is used.
                System.Data.DataTable BinaryDocuments = this.BO_BinaryDocuments.GetDataTable(ActiveDatabase, 0, "[OA_ItemsID] = " + Items.Rows[i]["OA_ItemsID"].ToString() + " AND [Is default image]=1", "", 0);

                if (BinaryDocuments.Rows.Count > 0)
                {
                    // When GetByID fails, the tile is added with a null image, just like an item
                    // that has no image at all.
                    if (this.BO_BinaryDocuments.GetByID(Convert.ToInt32(BinaryDocuments.Rows[0]["OA_BinaryDocumentsID"]), ActiveDatabase, true))
                    {
                        Text = Items.Rows[i]["Name"].ToString();
                        Image iImage;

                        string ImgText;
                        // Builds a three-character label from the name, for example "Bread" gives
                        // "Bre". Shorter names are used whole.
                        if (Text.Length > 3)
                        {
                            ImgText = Text.Substring(0, 3);
                        }
                        else
                        {
                            ImgText = Text;

                        }

                        // byteArrayToImage returns null for bytes it cannot decode, so a tile may
                        // have no picture even when an image record exists.
                        iImage = this.byteArrayToImage(this.BO_BinaryDocuments.Image, ImgText);

                        this.oucImagesList1.AddImageAndText(iImage, Text);
                    }
                    else
                    {
                        Text = Items.Rows[i]["Name"].ToString();
                        Image iImage = null;

                        this.oucImagesList1.AddImageAndText(iImage, Text);
                    }
                }
                else
                {
                    Text = Items.Rows[i]["Name"].ToString();
                    Image iImage = null;

                    this.oucImagesList1.AddImageAndText(iImage, Text);
                }
            }

            // Draws page 1 only when there is something to show. With an empty filter result, the
            // cleared list is not redrawn here.
            if (Items.Rows.Count > 0)
            {
                this.oucImagesList1.DrawImages(1);
            }
        }


        /// <summary>
        /// Rebuilds the group tiles. Tile 0 is a fixed entry with no image that stands for all
        /// groups, and tile k+1 stands for ItemGroups row k. oucImagesList2_TileClicked undoes that
        /// one-place offset.
        /// </summary>
        private void FillImageMergedGroupsList()
        {
            this.imageList2.ImageSize = this.SizeForImage;
            this.imageList2.Images.Clear();
            this.oucImagesList2.Clear();
            int i;
            string Text = "ყველა ჯგუფი";
            string ImgText;
            System.Drawing.Image iImage = null;

            // The all-groups tile is added before the loop, which is what creates the offset of
            // one.
            this.oucImagesList2.AddImageAndText(iImage, Text);

            for (i = 0; i < this.ItemGroups.Rows.Count; i++)
            {
                // Same default-image lookup as for items, but keyed by group ID.
                System.Data.DataTable BinaryDocuments = this.BO_BinaryDocuments.GetDataTable(ActiveDatabase, 0, "[OA_ItemGroupID] = " + this.ItemGroups.Rows[i]["OA_ItemGroupID"].ToString() + " AND [Is default image]=1", "", 0);

                if (BinaryDocuments.Rows.Count > 0)
                {
                    if (this.BO_BinaryDocuments.GetByID(Convert.ToInt32(BinaryDocuments.Rows[0]["OA_BinaryDocumentsID"]), ActiveDatabase, true))
                    {

                        Text = this.ItemGroups.Rows[i]["Name"].ToString();

                        if (Text.Length > 3)
                        {
                            ImgText = Text.Substring(0, 3);
                        }
                        else
                        {
                            ImgText = Text;

                        }

                        iImage = this.byteArrayToImage(this.BO_BinaryDocuments.Image, ImgText);

                        this.oucImagesList2.AddImageAndText(iImage, Text);

                    }
                    else
                    {
                        Text = this.ItemGroups.Rows[i]["Name"].ToString();

                        iImage = null;
                        this.oucImagesList2.AddImageAndText(iImage, Text);
                    }
                }
                else
                {
                    Text = this.ItemGroups.Rows[i]["Name"].ToString();

                    iImage = null;
                    this.oucImagesList2.AddImageAndText(iImage, Text);
                }
            }

            // When there are no groups, the list is not redrawn, even though it holds the
            // all-groups tile.
            if (this.ItemGroups.Rows.Count > 0)
            {
                this.oucImagesList2.DrawImages(1);
            }

        }

        /// <summary>
        /// Decodes image bytes through a memory stream over the same array. Any exception,
        /// including one from a null array or from bytes that are not an image, produces null
        /// instead of an error.
        /// </summary>
        public System.Drawing.Image byteArrayToImage(byte[] byteArrayIn, string str = " X ")
        {
            try
            {
                MemoryStream ms = new MemoryStream(byteArrayIn, 0, byteArrayIn.Length);
                ms.Write(byteArrayIn, 0, byteArrayIn.Length);

                return Image.FromStream(ms, true);
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Renders text onto a new bitmap of just the size it needs. Font, colours and minimum size
        /// are optional and default to the control font, black text, white background and no
        /// minimum. The caller owns the returned bitmap.
        /// </summary>
        public static Image DrawText(String text,
                                     Font fontOptional = null,
                                     Color? textColorOptional = null,
                                     Color? backColorOptional = null,
                                     Size? minSizeOptional = null)
        {

            //measure the string to see how big the image needs to be
            Font font = Control.DefaultFont;
            if (fontOptional != null)
            {
                font = fontOptional;
            }

            Color textColor = Color.Black;
            if (textColorOptional != null)
            {
                textColor = (Color)textColorOptional;
            }

            Color backColor = Color.White;
            if (backColorOptional != null)
            {
                backColor = (Color)backColorOptional;
            }

            Size minSize = Size.Empty;
            if (minSizeOptional != null)
            {
                minSize = (Size)minSizeOptional;
            }

            // A throwaway 1x1 bitmap supplies a Graphics object for measuring. Both are disposed
            // before the real bitmap is made.
            SizeF textSize;

            //free up the dummy image and old graphics object

            using (Image img = new Bitmap(1, 1))
            {
                using (Graphics drawing = Graphics.FromImage(img))
                {
                    textSize = drawing.MeasureString(text, font);
                    // Each dimension is raised to the minimum separately. Example: text measuring
                    // 35.4 x 18.2 with a 20 x 20 minimum gives 35.4 x 20, and the bitmap becomes
                    // 35 x 20 after truncation to int.
                    if (!minSize.IsEmpty)
                    {
                        textSize.Width = textSize.Width > minSize.Width ? textSize.Width : minSize.Width;
                        textSize.Height = textSize.Height > minSize.Height ? textSize.Height : minSize.Height;
                    }
                }
            }

            //create a new image of the right size
            Image img2 = new Bitmap((int)textSize.Width, (int)textSize.Height);

            // The Graphics object is disposed when the using block ends, but the bitmap returned
            // from inside it stays valid.
            using (Graphics drawing = Graphics.FromImage(img2))
            {
                //paint the background
                drawing.Clear(backColor);

                //create a brush for the text
                using (Brush textBrush = new SolidBrush(textColor))
                {

                    drawing.DrawString(text, font, textBrush, 0, 0);
                    drawing.Save();
                }

                return img2;
            }
        }

        private Image ImageHorizontalCombiner(Image OriginalImage, Image ImageToAdd)
        {

            Bitmap Res = new Bitmap(OriginalImage.Width + ImageToAdd.Width,
                                    OriginalImage.Height);

            using (Graphics grD = Graphics.FromImage(Res))
            {
                grD.DrawImage(OriginalImage, 0, 0);
                grD.DrawImage(ImageToAdd, OriginalImage.Width, 0);
            }

            return Res;
        }

        private Image ImageVerticalCombiner(Image OriginalImage, Image ImageToAdd)
        {

            Bitmap Res = new Bitmap(OriginalImage.Width,
                                    OriginalImage.Height + ImageToAdd.Height);

            using (Graphics grD = Graphics.FromImage(Res))
            {
                grD.DrawImage(OriginalImage, 0, 0);
                grD.DrawImage(ImageToAdd, 0, OriginalImage.Height);
            }

            return Res;
        }

        private static Image ResizeImage(Image imgToResize, int newwidth, int newheight)
        {

            //Get the image current width  
            int sourceWidth = imgToResize.Width;
            //Get the image current height  
            int sourceHeight = imgToResize.Height;
            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;
            //Calulate  width with new desired size  
            nPercentW = ((float)newwidth / (float)sourceWidth);
            //Calculate height with new desired size  
            nPercentH = ((float)newheight / (float)sourceHeight);
            nPercent = Math.Min(nPercentW, nPercentH);
            //New Width  
            int destWidth = (int)(sourceWidth * nPercent);
            //New Height  
            int destHeight = (int)(sourceHeight * nPercent);
            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage((Image)b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            // Draw image with new width and height  
            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();
            return (Image)b;
        }

        /// <summary>
        /// Adds one unit of the clicked item. The index check ignores clicks that match no Items
        /// row, for example -1 or a stale index after a filter change.
        /// </summary>
        private void oucImagesList1_TileClicked(object sender, System.EventArgs e)
        {
            if ((this.oucImagesList1.ClickedTileIndex > -1) && (this.Items.Rows.Count > this.oucImagesList1.ClickedTileIndex))
            {
                AddCorrectSupplyOperationItemRecod(Convert.ToInt32(this.Items.Rows[this.oucImagesList1.ClickedTileIndex]["OA_ItemsID"]));
            }

        }

        /// <summary>
        /// Tile 0 shows all open items. Any other tile shows open items of that group and all its
        /// descendants. Either way, the item tiles are rebuilt, so Items and the tile list stay in
        /// step.
        /// </summary>
        private void oucImagesList2_TileClicked(object sender, System.EventArgs e)
        {
            string GroupIds = "";
            if (this.oucImagesList2.ClickedTileIndex > -1)
            {
                if (this.oucImagesList2.ClickedTileIndex > 0)
                {
                    // Subtracts one to skip the all-groups tile. For example, tile 2 is ItemGroups
                    // row 1.
                    GroupIds = GetItemGroupProgeny(Convert.ToInt32(this.ItemGroups.Rows[this.oucImagesList2.ClickedTileIndex - 1]["OA_ItemGroupID"]));
                    // The descendant list goes straight into an IN clause, for example "IN
                    // (3,5,9,8)".
                    this.Items = this.BO_Item.GetDataTable(this.ActiveDatabase, 0, "[Close date] IS NULL AND [OA_ItemGroupID] IN (" + GroupIds + ")", "[Name]", 0, 0);
                }
                else
                {
                    this.Items = this.BO_Item.GetDataTable(this.ActiveDatabase, 0, "[Close date] IS NULL", "[Name]", 0, 0);
                }

                this.FillImageMergedTextList(this.Items);
            }
        }

        /// <summary>
        /// Opens the numeric keypad for the clicked cell and writes the entered value back into the
        /// sale-line table, then recalculates the total. Quantity is always editable this way,
        /// while Price and Amount are editable only when EnableUpdatePrice is exactly "True". Any
        /// failure, such as a click with no current cell, is ignored.
        /// </summary>
        private void dataTreeGridView1_CellMouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // The column is chosen by name, so renaming a grid column turns off its keypad.
                if (this.dataTreeGridView1.treeGridView1.Columns[this.dataTreeGridView1.treeGridView1.CurrentCell.ColumnIndex].Name == "Quantity")
                {

                    try
                    {
                        // The keypad starts with the cell's current value as text. A null quantity
                        // starts it empty.
                        FormNumericKeyBoard FormNumericKeyBoard = new FormNumericKeyBoard(this.SupplyOperationTable.Rows[this.dataTreeGridView1.treeGridView1.CurrentCell.RowIndex]["Quantity"].ToString(),
                                                                                            "რაოდენობა", false);
                        FormNumericKeyBoard.ShowDialog();
                        if (FormNumericKeyBoard.OKClick == true)
                        {
                            // The keypad's Number goes into the table row at the same index as the
                            // grid row. The grid refresh then shows it.
                            this.SupplyOperationTable.Rows[this.dataTreeGridView1.treeGridView1.CurrentCell.RowIndex]["Quantity"] = FormNumericKeyBoard.Number;
                            this.dataTreeGridView1.treeGridView1.Refresh();
                            this.CalcTotalSum();
                        }
                    }
                    catch (Exception)
                    {

                    }

                }
                else
                    if (this.Parameters.EnableUpdatePrice == "True")
                    {

                        // Price and Amount are separate edits, and each only recalculates TotalSum
                        // from the Amount column.
                        if (this.dataTreeGridView1.treeGridView1.Columns[this.dataTreeGridView1.treeGridView1.CurrentCell.ColumnIndex].Name == "Price")
                        {
                            try
                            {
                                FormNumericKeyBoard FormNumericKeyBoard = new FormNumericKeyBoard(this.SupplyOperationTable.Rows[this.dataTreeGridView1.treeGridView1.CurrentCell.RowIndex]["Price"].ToString(),
                                                                                                   "ფასი", false);
                                FormNumericKeyBoard.ShowDialog();
                                if (FormNumericKeyBoard.OKClick == true)
                                {
                                    this.SupplyOperationTable.Rows[this.dataTreeGridView1.treeGridView1.CurrentCell.RowIndex]["Price"] = FormNumericKeyBoard.Number;
                                    this.dataTreeGridView1.treeGridView1.Refresh();
                                    this.CalcTotalSum();
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                        else if (this.dataTreeGridView1.treeGridView1.Columns[this.dataTreeGridView1.treeGridView1.CurrentCell.ColumnIndex].Name == "Amount")
                        {
                            try
                            {
                                FormNumericKeyBoard FormNumericKeyBoard = new FormNumericKeyBoard(this.SupplyOperationTable.Rows[this.dataTreeGridView1.treeGridView1.CurrentCell.RowIndex]["Amount"].ToString(),
                                                                                                   "თანხა", false);
                                FormNumericKeyBoard.ShowDialog();
                                if (FormNumericKeyBoard.OKClick == true)
                                {
                                    this.SupplyOperationTable.Rows[this.dataTreeGridView1.treeGridView1.CurrentCell.RowIndex]["Amount"] = FormNumericKeyBoard.Number;
                                    this.dataTreeGridView1.treeGridView1.Refresh();
                                    this.CalcTotalSum();
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                // Selects the clicked row again after any edit and refresh.
                this.dataTreeGridView1.treeGridView1.Rows[this.dataTreeGridView1.treeGridView1.CurrentCell.RowIndex].Selected = true;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Saves the grid layout and the window options on every close, including an early close
        /// caused by missing parameters.
        /// </summary>
        private void FormCashDeskOperationWithImages_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
        }

        /// <summary>
        /// The parameters dialog gets this form itself, so it can read and change the public size
        /// fields and call the SetNew* methods.
        /// </summary>
        private void buttonParameters_Click(object sender, EventArgs e)
        {
            FormCashDeskOperationWithImagesParameters FormCashDeskOperationWithImagesParameters = new FormCashDeskOperationWithImagesParameters(this);

            FormCashDeskOperationWithImagesParameters.ShowDialog();
        }

        /// <summary>
        /// Applies TileWidth to the item tiles, redraws the current page and saves the value. The
        /// field must be set before the call, and no min/max limits are applied here.
        /// </summary>
        public void SetNewTileWidth()
        {
            this.oucImagesList1.TileWidth = this.TileWidth;
            this.oucImagesList1.DrawImages(this.oucImagesList1.CurrentPage);
            MyVELVETRO_Tools.SetSetting("ImagesList", "TileWidth", this.TileWidth.ToString(), MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Applies TileWidth2 to the group tiles and saves it under the "ImagesList2" section,
        /// which StartForm reads for that list.
        /// </summary>
        public void SetNewTileWidth2()
        {
            this.oucImagesList2.TileWidth = this.TileWidth2;
            this.oucImagesList1.DrawImages(this.oucImagesList1.CurrentPage);
            MyVELVETRO_Tools.SetSetting("ImagesList2", "TileWidth", this.TileWidth2.ToString(), MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Applies PictureHeight to the item tiles, redraws the current page and saves the value.
        /// </summary>
        public void SetNewPictureHeight()
        {
            this.oucImagesList1.PictureHeight = this.PictureHeight;
            this.oucImagesList1.DrawImages(this.oucImagesList1.CurrentPage);
            MyVELVETRO_Tools.SetSetting("ImagesList", "PictureHeight", this.PictureHeight.ToString(), MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Applies PictureHeight2 to the group tiles and saves it under "ImagesList2".
        /// </summary>
        public void SetNewPictureHeight2()
        {
            this.oucImagesList2.PictureHeight = this.PictureHeight2;
            this.oucImagesList1.DrawImages(this.oucImagesList1.CurrentPage);
            MyVELVETRO_Tools.SetSetting("ImagesList2", "PictureHeight", this.PictureHeight2.ToString(), MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Applies LabelHeight to the item tiles, redraws the current page and saves the value.
        /// </summary>
        public void SetNewLabelHeight()
        {
            this.oucImagesList1.LabelHeight = this.LabelHeight;
            this.oucImagesList1.DrawImages(this.oucImagesList1.CurrentPage);
            MyVELVETRO_Tools.SetSetting("ImagesList", "LabelHeight", this.LabelHeight.ToString(), MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Applies LabelHeight2 to the group tiles and saves it under "ImagesList2".
        /// </summary>
        public void SetNewLabelHeight2()
        {
            this.oucImagesList2.LabelHeight = this.LabelHeight2;
            this.oucImagesList1.DrawImages(this.oucImagesList1.CurrentPage);
            MyVELVETRO_Tools.SetSetting("ImagesList2", "LabelHeight", this.LabelHeight2.ToString(), MyDORVOTRO_Interface);
        }

        /// <summary>
        /// The colour is shared by both lists but saved only under "ImagesList", because StartForm
        /// reads that one key for both.
        /// </summary>
        public void SetNewBackColor()
        {
            this.oucImagesList1.BackColor = this.BackColor;
            this.oucImagesList2.BackColor = this.BackColor;
            this.oucImagesList1.DrawImages(this.oucImagesList1.CurrentPage);
            MyVELVETRO_Tools.SetSetting("ImagesList", "BackColor", ConvertColorToString(this.BackColor), MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Like the background, the label colour is shared by both lists and stored once, as an
        /// ARGB string.
        /// </summary>
        public void SetNewLabelForeColor()
        {
            this.oucImagesList1.LabelForeColor = this.LabelForeColor;
            this.oucImagesList2.LabelForeColor = this.LabelForeColor;
            this.oucImagesList1.DrawImages(this.oucImagesList1.CurrentPage);
            MyVELVETRO_Tools.SetSetting("ImagesList", "LabelForeColor", ConvertColorToString(this.LabelForeColor), MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Resizes all four main buttons to ButtonHeight and saves the value. The height is not
        /// checked against ButtonHeightMin or ButtonHeightMax.
        /// </summary>
        public void SetNewButtonHeight()
        {
            this.buttonParameters.Height = this.ButtonHeight;
            this.buttonDelete.Height = this.ButtonHeight;
            this.buttonForward.Height = this.ButtonHeight;
            this.buttonCancel.Height = this.ButtonHeight;
            MyVELVETRO_Tools.SetSetting("ImagesList", "ButtonHeight", this.ButtonHeight.ToString(), MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Resets the item-tile sizes to 62/60/62 and ButtonHeight to 40, and saves them together
        /// with the shared DimGray and White colours. Both lists get the colours right away, the
        /// item tiles get the sizes, and the item list is redrawn.
        /// </summary>
        public void SetStandardImagesSettings()
        {
            this.TileWidth = 62;
            this.PictureHeight = 60;
            this.LabelHeight = 62;
            this.ButtonHeight = 40;

            MyVELVETRO_Tools.SetSetting("ImagesList", "TileWidth", this.TileWidth.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("ImagesList", "PictureHeight", this.PictureHeight.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("ImagesList", "LabelHeight", this.LabelHeight.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("ImagesList", "BackColor", ConvertColorToString(Color.DimGray), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("ImagesList", "LabelForeColor", ConvertColorToString(Color.White), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("ImagesList", "ButtonHeight", this.ButtonHeight.ToString(), MyDORVOTRO_Interface);

            this.oucImagesList1.TileWidth = this.TileWidth;
            this.oucImagesList1.PictureHeight = this.PictureHeight;
            this.oucImagesList1.LabelHeight = this.LabelHeight;
            this.oucImagesList1.BackColor = Color.DimGray;
            this.oucImagesList2.BackColor = Color.DimGray;
            this.oucImagesList1.LabelForeColor = Color.White;
            this.oucImagesList2.LabelForeColor = Color.White;
            this.oucImagesList1.DrawImages(this.oucImagesList1.CurrentPage);



        }

        /// <summary>
        /// Resets the group-tile sizes to 62/60/62 and saves them under "ImagesList2". It also
        /// resets the shared colours, which live under "ImagesList", on both lists.
        /// </summary>
        public void SetStandardImagesSettings2()
        {
            this.TileWidth2 = 62;
            this.PictureHeight2 = 60;
            this.LabelHeight2 = 62;

            MyVELVETRO_Tools.SetSetting("ImagesList2", "TileWidth", this.TileWidth2.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("ImagesList2", "PictureHeight", this.PictureHeight2.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("ImagesList2", "LabelHeight", this.LabelHeight2.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("ImagesList", "BackColor", ConvertColorToString(Color.DimGray), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("ImagesList", "LabelForeColor", ConvertColorToString(Color.White), MyDORVOTRO_Interface);

            this.oucImagesList2.TileWidth = this.TileWidth2;
            this.oucImagesList2.PictureHeight = this.PictureHeight2;
            this.oucImagesList2.LabelHeight = this.LabelHeight2;
            this.oucImagesList1.BackColor = Color.DimGray;
            this.oucImagesList2.BackColor = Color.DimGray;
            this.oucImagesList1.LabelForeColor = Color.White;
            this.oucImagesList2.LabelForeColor = Color.White;
            this.oucImagesList1.DrawImages(this.oucImagesList1.CurrentPage);
        }

        /// <summary>
        /// Stores a colour as its signed ARGB integer in text, for example opaque white as "-1".
        /// </summary>
        private string ConvertColorToString(Color color)
        {
            return Convert.ToString(color.ToArgb());
        }

        /// <summary>
        /// Reverses ConvertColorToString. Any text that is not an integer, including an empty
        /// string, gives DimGray instead of throwing.
        /// </summary>
        private Color ConvertStringToColor(string s)
        {
            try
            {
                return Color.FromArgb(Convert.ToInt32(s));
            }
            catch (Exception)
            {
                return Color.DimGray;
            }
        }

        /// <summary>
        /// Saves the grid layout only when the grid reports a newly created style.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                this.dataTreeGridView1.SaveGridStyle();
            }
        }

        /// <summary>
        /// Keypad entry for touch screens. The entered number goes through the same path as a typed
        /// barcode, and cancelling the keypad changes nothing.
        /// </summary>
        private void buttonNumericKeyboardForBarCode_Click(object sender, EventArgs e)
        {
            FormNumericKeyBoard FormNumericKeyboard = new FormNumericKeyBoard("", "შტრიხკოდი", true);
            FormNumericKeyboard.ShowDialog();
            if (FormNumericKeyboard.OKClick == true)
            {
                this.textBoxBarCode.Text = FormNumericKeyboard.Number;
                this.AddItemByBarCode();
            }
        }

        /// <summary>
        /// Gives the grid the current sale-line table on each refresh. This is how the new table
        /// made after a finished payment reaches the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            e.pDatatable = this.SupplyOperationTable;
        }

        /// <summary>
        /// Disposes the business objects and tools, and drops references to the loaded tables. It
        /// runs after FormClosing has saved layout and options.
        /// </summary>
        private void FormCashDeskOperationWithImages_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.BO_ItemGroup.Dispose();
            this.BO_Item.Dispose();
            this.BO_SupplyOperation.Dispose();

            this.ItemGroups = null;
            this.Items = null;
            this.SupplyOperationTable = null;
            this.TableTerminals = null;
            this.PosTerminalDatasetTable = null;
            this.LocRM = null;
            this.MyDORVOTRO_Tools.Dispose();
            this.BO_Parameters.Dispose();
            this.MyVELVETRO_Tools.Dispose();
            this.Parameters = null;
            this.DataSet1.Dispose();
            this.fnt.Dispose();
            this.fnt2.Dispose();
            this.BO_BunaryDocuments.Dispose();
        }

        /// <summary>
        /// Finishes the close that StartForm requested when the user parameters were missing.
        /// Closing is done here because the form could not close while it was still being built.
        /// </summary>
        private void FormCashDeskOperationWithImages_Shown(object sender, System.EventArgs e)
        {
            if (this.CloseFormFlag)
            {
                this.Close();
            }
        }
    }

}
