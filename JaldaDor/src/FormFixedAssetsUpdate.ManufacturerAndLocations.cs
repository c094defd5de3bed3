using System;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;

using System.Data.SqlClient;

using System.Data.SqlServerCe;

using OA_InterfaceOptions;
using GalmeBex;
using OA_BusinessObject;
using VELVETRO;

namespace JaldaDor
{
    /// <summary>
    /// A form for entering a fixed asset
    /// </summary>
    public partial class FormFixedAssetsUpdate : Form
    {
        /// <summary>
        /// Handles the overall events when the user changes the manufacturer
        /// </summary>
        /// <param name="e">Event arguments</param>
        private void oucComboButtonManufacturers_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded == true)
            {  // we need new values for the combobutton to display in the comboboxlist
                e.ComboList.Clear();
                OA_BusinessObject.Manufacturers ManufacturersObject = new OA_BusinessObject.Manufacturers();
                // The list is capped at ComboButtonListItemsCount rows and sorted by name. The
                // typed text is matched anywhere in the name, case-insensitively, because both
                // sides are upper-cased.
                if (ManufacturersObject.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonManufacturers.textBox1.Text.ToUpper()) + "%' ESCAPE '" + '╚' + "'", "[Name]") == false)
                {    // get the data into the List
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int tt = 0; tt < ListForBrows.Rows.Count; tt++)
                {
                    // Combo rows are display text, the value placed in the text box, and the ID.
                    // For manufacturers the name serves as both display text and value.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[tt]["Name"].ToString(),
                                                        ListForBrows.Rows[tt]["Name"].ToString(),
                                                        ListForBrows.Rows[tt]["OA_ManufacturersID"].ToString() });
                } // for (tt=0; tt<ListForBrows.Rows.Count;tt++)
                return;
            } // if (e.FillComboListValueNeeded == true)

            if (e.ButtonClicked == true)
            { // the button is clicked
                FormManufacturers MyFormManufacturers = new FormManufacturers(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, ManufacturersID.ToString());
                if (MyFormManufacturers.ShowDialog() == DialogResult.OK)
                {
                    // SelectedIDs is comma separated; only the first ID is used.
                    string[] GetSelectedID = MyFormManufacturers.SelectedIDs.Split(',');
                    if (GetSelectedID.Length >= 0)
                    {
                        MyFixedAssets.OA_ManufacturersID = MyDORVOTRO_Tools.GetIntValue(GetSelectedID[0]);
                        // Kept equal to the asset's value because it is passed to the dialog on
                        // the next button click.
                        ManufacturersID = MyFixedAssets.OA_ManufacturersID;
                        oucComboButtonManufacturers.Tag = MyFixedAssets.OA_ManufacturersID.ToString();
                        // The displayed name is read back from the database by ID instead of being
                        // taken from the dialog.
                        oucComboButtonManufacturers.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_Manufacturers", "OA_ManufacturersID=" + MyFixedAssets.OA_ManufacturersID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    }
                }
                return;
            } // if (e.ButtonClicked == true)

            if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
            {
                if (oucComboButtonManufacturers.textBox1.Text != "")
                {  // if the text is non empty se have to test, if ther is element of this name existing
                    OA_BusinessObject.Manufacturers MyManufacturer = new OA_BusinessObject.Manufacturers();
                    // Validation looks up the ID stored in Tag, not the typed text, so the text
                    // only decides whether a manufacturer is set at all.
                    MyManufacturer.Get(MyDORVOTRO_Tools.GetIntValue(oucComboButtonManufacturers.Tag), ActiveDatabase);
                    if (ActiveDatabase.IsError())
                    { // if error (element not exist)
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);
                        // On a failed lookup the text is cleared and the asset's manufacturer
                        // stays as it was.
                        oucComboButtonManufacturers.textBox1.Text = "";
                        return;
                    }
                    else
                    {
                        MyFixedAssets.OA_ManufacturersID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonManufacturers.Tag);
                    } // if (ActiveDatabase.IsError())
                }
                else
                {
                    // Empty text removes the manufacturer; 0 stands for none.
                    MyFixedAssets.OA_ManufacturersID = 0;
                } // if (oucComboButtonManufacturers.textBox1.Text!="")
                return;
            } // if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
        } // oucComboButtonManufacturers_OUCComboButtonChanged

        /// <summary>
        /// Handles the changes in the DateTimePicker which is used to enter the expiration date
        /// </summary>
        /// <param name="sender">The sender of this event</param>
        /// <param name="e">Event arguments</param>
        private void dateTimePickerDateOfExpiration_ValueChanged(object sender, EventArgs e)
        {
            SetDateTimePickerFormat(sender);
        } // dateTimePickerDateOfExpiration_ValueChanged

        /// <summary>
        /// Handles the overall events when the user changes the expense account
        /// </summary>
        /// <param name="e">Event arguments</param>
        private void oucComboButtonExpenseAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // ChooseAccount takes the ID by ref, so it goes through a local and is always written
            // back afterwards, even when unchanged.
            int LocAccountID = MyFixedAssets.OA_AccountsIDExpenseAccount;
            ChooseAccount(sender, e, ref LocAccountID);
            MyFixedAssets.OA_AccountsIDExpenseAccount = LocAccountID;
        } // oucComboButtonExpenseAccount_OUCComboButtonChanged

        /// <summary>
        /// If the form is closed
        /// </summary>
        /// <param name="sender">The sender of this event</param>
        /// <param name="e">Event arguments</param>
        private void FormFixedAssetsUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            // destroys all localy created objects
            ListForBrows = null;
            // Only local helpers and business objects are disposed; the list is dropped by setting
            // it to null.
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            // A business object handed in from outside is left for its owner to dispose; only one
            // created by this form is disposed here.
            if (BOFixedAssetsIsExternal == false) MyFixedAssets.Dispose();
            MyComments.Dispose();
            MyCostCentreLocations.Dispose();
            MyAccount.Dispose();
            MyCostCentre.Dispose();
            MyCostUnit.Dispose();
            MyDebitorCreditor.Dispose();
            MyPerson.Dispose();
            MyFixedAssetsFormula.Dispose();
            MyTools.Dispose();
            // A forced garbage collection runs only when the database setting is exactly "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        } // FormFixedAssetsUpdate_FormClosed

        /// <summary>
        /// Handles the overall events when the user changes the cost unit
        /// </summary>
        /// <param name="e">Event arguments</param>
        private void oucComboButtonCostUnit_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded == true)
            {  // we need new values for the combobutton to display in the comboboxlist
                e.ComboList.Clear();
                OA_BusinessObject.CostUnit CostUnitObject = new OA_BusinessObject.CostUnit();
                // The typed text is matched anywhere in either the name or the code, and results
                // are ordered by code, then name.
                if (CostUnitObject.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCostUnitCode.textBox1.Text.ToUpper()) + "%' ESCAPE '" + '╚' + "' OR UPPER([Code]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCostUnitCode.textBox1.Text.ToUpper()) + "%' ESCAPE '" + '╚' + "'", "[Code],[Name]") == false)
                {    // get the data into the List
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int tt = 0; tt < ListForBrows.Rows.Count; tt++)
                {
                    // Display text joins code and name, for example code "K10" and name "Tools"
                    // give "K10 - Tools"; only the code goes into the text box.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[tt]["Code"].ToString() + " - " + ListForBrows.Rows[tt]["Name"].ToString(),
                                                        ListForBrows.Rows[tt]["Code"].ToString(),
                                                        ListForBrows.Rows[tt]["OA_CostUnitID"].ToString() });
                } // for (tt=0; tt<ListForBrows.Rows.Count;tt++)
                return;
            } // if (e.FillComboListValueNeeded == true)

            if (e.ButtonClicked == true)
            { // the button is clicked
                FormCostUnit MyFormCostUnit = new FormCostUnit(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, CostUnitID.ToString());
                if (MyFormCostUnit.ShowDialog() == DialogResult.OK)
                {
                    string[] GetSelectedID = MyFormCostUnit.SelectedIDs.Split(',');
                    if (GetSelectedID.Length >= 0)
                    {
                        MyFixedAssets.OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(GetSelectedID[0]);
                        oucComboButtonCostUnitCode.Tag = MyFixedAssets.OA_CostUnitID.ToString();
                        // These are read only after OA_CostUnitID has been assigned.
                        oucComboButtonCostUnitCode.textBox1.Text = MyFixedAssets.CostUnitCode;
                        textBoxCostUnit.Text = MyFixedAssets.CostUnit;
                    }
                }
                return;
            } // if (e.ButtonClicked == true)

            if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
            {
                if (oucComboButtonCostUnitCode.Tag != "")
                {  // if the text is non empty se have to test, if there is element of this name existing
                    OA_BusinessObject.CostUnit MyCostUnit = new OA_BusinessObject.CostUnit();
                    MyCostUnit.Get(MyDORVOTRO_Tools.GetIntValue(oucComboButtonCostUnitCode.Tag), ActiveDatabase);
                    if (ActiveDatabase.IsError())
                    { // if error (element not exist)
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);
                    }
                    else
                    {
                        MyFixedAssets.OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonCostUnitCode.Tag);
                    } // if (ActiveDatabase.IsError())
                }
                else
                {
                    // 0 stands for no cost unit.
                    MyFixedAssets.OA_CostUnitID = 0;
                } // if (oucComboButtonCostUnitCode.Tag!="")
                // Runs on every Enter/Tab path, error included, so both boxes show what
                // MyFixedAssets holds rather than what was typed.
                oucComboButtonCostUnitCode.textBox1.Text = MyFixedAssets.CostUnitCode;
                textBoxCostUnit.Text = MyFixedAssets.CostUnit;
                return;
            } // if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
        } // oucComboButtonCostUnit_OUCComboButtonChanged

        /// <summary>
        /// Handles adding new locations in the cost centre to the fixed asets
        /// </summary>
        /// <param name="sender">The sender of this event</param>
        /// <param name="e">Event arguments</param>
        private void toolStripButtonAddNewLocation_Click(object sender, EventArgs e)
        {
            dataTreeGridViewLocations.InsertNewRecord();
        } // toolStripButtonAddNewLocation_Click

        /// <summary>
        /// Handles deleting locations in the cost centre from the fixed assets
        /// </summary>
        /// <param name="sender">The sender of this event</param>
        /// <param name="e">Event arguments</param>
        private void toolStripButtonDeleteLocation_Click(object sender, EventArgs e)
        {
            dataTreeGridViewLocations.DeleteMarkedRecords();
        } // toolStripButtonDeleteLocation_Click

        /// <summary>
        /// Handles updating locations in the cost centre of the fixed assets
        /// </summary>
        /// <param name="sender">The sender of this event</param>
        /// <param name="e">Event arguments</param>
        private void toolStripButtonUpdateLocation_Click(object sender, EventArgs e)
        {
            dataTreeGridViewLocations.StartEditing();
        } // toolStripButtonUpdateLocation_Click



        /// <summary>
        /// Handles the event to give the dataTreeView in the formula adding dialog the data for the combobutton
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event parameters</param>
        private void dataTreeGridViewLocations_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Location":   // locations in the cost centre are displayed here

                    e.ComboList.Clear();
                    DataTable LocationsData = new DataTable();
                    // Unlike the manufacturer and cost unit lists, locations are matched by prefix
                    // only: there is no leading %. Empty or blank text passes only the exclusion of locations already in the list.
                    MyCostCentreLocations.ListFillData(ActiveDatabase, ref LocationsData, ActiveDatabase.ComboButtonListItemsCount,
                        (e.ComboTextboxValue.ToUpper().Trim() == "") ? GetExistingLocationWhereStr() :
                            " UPPER([Location]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '" + '╚' + "'  " + GetExistingLocationWhereStr("AND"),
                        "");

                    // Failure is detected through the database error count here, not through the
                    // return value of ListFillData.
                    if (ActiveDatabase.ErrorsCount() != 0)
                    {    // get the data into the List
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }

                    for (int i1 = 0; i1 < LocationsData.Rows.Count; i1++)
                    {
                        e.ComboList.Rows.Add(new object[] {LocationsData.Rows[i1]["Location"].ToString() + " - "  + 
                                                               LocationsData.Rows[i1]["Cost centre"].ToString(),
                                                           LocationsData.Rows[i1]["Location"].ToString(),
                                                           LocationsData.Rows[i1]["OA_CostCentreLocationsID"].ToString() });   //  put all data in to combolist grid
                    }
                    break;
            } // switch (e.ColumnName)
        } // dataTreeGridViewLocations_ComboButtonListNeeded

        /// <summary>
        /// Provides the part of the SQL server select statement which excludes locations which are already inserted into the list
        /// </summary>
        /// <param name="ANDStr">To be put before the string (for example AND, WHERE ...)</param>
        /// <returns>The resulting string</returns>
        private string GetExistingLocationWhereStr(string ANDStr = "")
        {
            string Ret = "";
            foreach (DataRow SingleInsertedRow in MyFixedAssets.DataTableLocationsView.Rows)
            {
                // Each ID goes through GetIntValue, so the list holds only integers. Rows with IDs
                // 4 and 9 give "AND [OA_CostCentreLocationsID] NOT IN (4,9)"; with no rows the
                // result is "" and no keyword is added.
                Ret += (Ret == "" ? "" : ",") + MyDORVOTRO_Tools.GetIntValue(SingleInsertedRow["OA_CostCentreLocationsID"].ToString());
            }
            if (Ret != "") Ret = ANDStr + " [OA_CostCentreLocationsID] NOT IN (" + Ret + ")";
            return Ret;
        } // GetExistingLocationWhereStr

        /// <summary>
        /// Handles the click event on the button for expanding the combobox options
        /// </summary>
        /// <param name="sender">The sender of this event</param>
        /// <param name="e">Event arguments</param>
        private void dataTreeGridViewLocations_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Location":   // locations in the cost centre are entered here

                    // Called without a keyword, so the dialog receives a bare
                    // "[OA_CostCentreLocationsID] NOT IN (...)" clause or an empty string.
                    string LocationID = GetExistingLocationWhereStr();
                    FormCostCentreLocations MyFormCostCentreLocations = new FormCostCentreLocations(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                        dataTreeGridViewLocations.SourceDataTable.Rows[e.GridRowIndex]["OA_CostCentreLocationsID"].ToString(), LocationID);
                    if (MyFormCostCentreLocations.ShowDialog() == DialogResult.OK)
                    {
                        string[] Ids = MyFormCostCentreLocations.SelectedIDs.Split(',');
                        for (int i = 1; i < Ids.Length; i++)
                        {  // if we inserted more than one value we need to insert additional new lines
                            DataRow MyNewRow1 = MyFixedAssets.DataTableLocationsView.NewRow();
                            MyFixedAssets.DataTableLocationsView.Rows.Add(MyNewRow1);
                            // The row just added is always the last one, so Count - 1 addresses
                            // it. Appending does not move the row at e.RowIndex that is written
                            // afterwards.
                            MyFixedAssets.DataTableLocationsView.Rows[MyFixedAssets.DataTableLocationsView.Rows.Count - 1]["OA_CostCentreLocationsID"] = Ids[i];
                        }
                        // The edited row is addressed by e.RowIndex in DataTableLocationsView,
                        // while the current ID for the dialog was read by e.GridRowIndex from
                        // SourceDataTable.
                        MyFixedAssets.DataTableLocationsView.Rows[e.RowIndex]["OA_CostCentreLocationsID"] = Ids[0];
                        dataTreeGridViewLocations.Refresh();
                        dataTreeGridViewLocations.CurrentColumnIndex = e.ColumnIndex;
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                        // Marks the combo edit as finished after a confirmed selection; on cancel
                        // it stays unset.
                        e.Finish = true;
                    } // if state ok
                    break;
            } // switch (e.ColumnName)
        } // dataTreeGridViewLocations_ComboButtonButtonClick

        /// <summary>
        /// Handles the event which is issued after the update of the value in one of the cells in the DataTreeDrigView
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event parameters</param>
        private void dataTreeGridViewLocations_AfterUpdate(object sender, VELVETRO.AfterUpdateArgs e)
        {
            // A tag that GetIntValue turns into 0 leaves the row unchanged.
            if (MyDORVOTRO_Tools.GetIntValue(e.TagValue) == 0) return;
            // The ID is written into the bound table and the grid is refreshed so the row shows
            // the new location.
            MyFixedAssets.DataTableLocationsView.Rows[e.RowIndex]["OA_CostCentreLocationsID"] = e.TagValue;
            dataTreeGridViewLocations.Refresh();
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        } // dataTreeGridViewLocations_AfterUpdate

        protected override void Dispose(bool disposing)
        {
            // Only designer components are released here; the business objects are released in
            // FormClosed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    } // class FormFixedAssetsUpdate
} // JaldaDor
