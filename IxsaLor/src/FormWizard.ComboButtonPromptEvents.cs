/*
 * Serves every combo-button prompt of the wizard. Its settings come from the
 * WizardVariablesAndTablesForShow row at e.WizardID, and that row's Objectype picks the record
 * kind. A fill request turns the typed text into LIKE conditions, joins them with AND onto the
 * row's Filter, and copies the first matches into e.ComboList. A button click opens a modal browse
 * form and passes the choice to a Receive method. Return or Tab marks the wizard dirty and
 * resolves the entry again through the same Receive methods. Business objects such as MyAccount
 * are form fields, created on first use and shared by all three modes.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;
using JaldaDor;
using MelroRo;


namespace IxsaLor
{
    public partial class FormWizard : Form
    {
        #region User controls

        /// <summary>
        /// Handles the event flags in priority order: FillComboListValueNeeded first, then
        /// ButtonClicked, then the pressed key. An event with several flags set is handled only by
        /// the first one. e.WizardID indexes the configuration rows and e.WizardObjectID indexes
        /// oucComboButtonPrompt, so both must point at the same prompt. The click and key branches
        /// read that prompt's textBox1 but take every other setting from the configuration row.
        /// </summary>
        private void OUCComboButtonEventHandler1(Object sender, OUCComboButtonEventArgs e)
        {
            // Read once and used by all three switches. A value that matches no case empties the
            // list in fill mode, does nothing on a click, and only sets the dirty flag on Return
            // or Tab.
            string objectType = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString();

            // Fill mode: the control asks for the drop-down entries that match e.ComboBoxValue.
            // Each row added to e.ComboList holds the display text first and the value for the
            // text box second. Kinds that also expose a numeric key add it as a third value.
            if (e.FillComboListValueNeeded)
            {
                #region Fill combo list

                // Raised for the whole fill and lowered again just before this branch ends, so
                // every query below runs with it set. Any new early return inside the branch would
                // skip that reset.
                ActiveDatabase.IgnoreError = true;
                // Cleared first so rows from the previous keystroke do not remain; when no case
                // matches, the list stays empty.
                e.ComboList.Clear();

                // Starts as an empty table because the ComboButton case fills this same instance
                // in place. The business-object cases replace it with the table that GetDataTable
                // returns.
                DataTable dt = new DataTable();
                // A null value counts as empty, and single quotes are doubled so the text stays
                // inside the N'...' literals built below. For example, typed a'b becomes a''b,
                // which gives [Code] LIKE N'a''b%'. With empty text the patterns become '%' and
                // '%%', which match any non-null value, so the list shows the first rows the
                // filter allows.
                string searchValue = (e.ComboBoxValue ?? "").Replace("'", "''");
                // The configured restriction for this prompt, trimmed before conversion so that a
                // value made only of spaces is not passed on as content.
                string whereSQLstQuery = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString().Trim();
                // The converted text is used as a bare WHERE fragment. When it is empty, the
                // search condition appended below stands alone with no leading AND.
                whereSQLstQuery = MyVELVETRO_Tools.GetWHERE_From_FilterXML(whereSQLstQuery);

                // Each business-object case follows one pattern: create the object on first use,
                // append its search condition, fetch through GetDataTable with
                // ComboButtonListItemsCount (the same count the ComboButton case puts in TOP (n)),
                // and copy the rows into e.ComboList. Code-like columns are matched as a prefix
                // (value%) and descriptive columns anywhere (%value%).
                switch (objectType)
                {
                    // Balances prompts select accounts, so they share the Account search and
                    // display here and the ReceiveAccount call in the Return or Tab branch.
                    case "Account":
                    case "Balances":
                        {
                            // Kept on the form after creation. The click branch reuses it and
                            // loads a record into it through Get, so its current record depends on
                            // the last click.
                            if (MyAccount == null)
                                MyAccount = new OA_BusinessObject.Account();

                            // The search alternatives are wrapped in parentheses because SQL binds
                            // AND more tightly than OR; without them the configured filter would
                            // apply only to the first alternative. For example, a filter [Type] =
                            // 1 and the text 12 give [Type] = 1 AND  ([Account] LIKE N'12%' OR
                            // [Name] LIKE N'%12%'). That matches account 1200, or any name
                            // containing 12, but not account 3120 unless its name matches.
                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Account] LIKE N'" + searchValue + "%' OR [Name] LIKE N'%" + searchValue + "%')";
                            dt = MyAccount.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            // Each entry shows Account - Name and stores the trimmed account code
                            // as its value. For example, account 1200 named Cash becomes {"1200 -
                            // Cash", "1200"}. No ID is added, so later lookups for this kind go
                            // through the code text.
                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Account"].ToString().Trim() + " - " + dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["Account"].ToString().Trim() });
                        }
                        break;
                    // Banks are searched by code prefix or name content, and listed as Code - Name
                    // with the code as the value.
                    case "Banks":
                        {
                            if (MyBanks == null)
                                MyBanks = new OA_BusinessObject.Banks();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Code] LIKE '" + searchValue + "%' OR [Name] LIKE N'%" + searchValue + "%')";
                            dt = MyBanks.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            // Same two-value layout as accounts. The trimmed bank code ends up in
                            // the text box, and both the click and key branches later look the
                            // bank up by that text.
                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Code"].ToString().Trim() + " - " + dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["Code"].ToString().Trim() });
                        }
                        break;
                    // Cashflow categories use Abridgment as their code. It is matched as a prefix
                    // and Comment anywhere, and each entry shows Abridgment - Comment with the
                    // abridgment as the value.
                    case "CashflowCategories":
                        {
                            if (MyCashflowCategories == null)
                                MyCashflowCategories = new OA_BusinessObject.CashflowCategories();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Abridgment] LIKE N'" + searchValue + "%' OR [Comment] LIKE N'%" + searchValue + "%')";
                            dt = MyCashflowCategories.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Abridgment"].ToString().Trim() + " - " + dt.Rows[i]["Comment"].ToString().Trim(), dt.Rows[i]["Abridgment"].ToString().Trim() });
                        }
                        break;
                    // Cashflow accounts have a column named [Account name], with a space. Both the
                    // bracketed condition and the indexer string in the loop must keep that exact
                    // spelling.
                    case "CashFlowAccounts":
                        {
                            if (MyCashflowAccounts == null)
                                MyCashflowAccounts = new OA_BusinessObject.CashflowAccounts();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Account] LIKE N'" + searchValue + "%' OR [Account name] LIKE N'%" + searchValue + "%')";
                            dt = MyCashflowAccounts.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Account"].ToString().Trim() + " - " + dt.Rows[i]["Account name"].ToString().Trim(), dt.Rows[i]["Account"].ToString().Trim() });
                        }
                        break;
                    // Comments are searched only on [Name] but listed from the Comment column.
                    // That column is both the display text and the value, so the returned table
                    // must carry both columns.
                    case "Comments":
                        {
                            if (MyComments == null)
                                MyComments = new OA_BusinessObject.Comments();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Name] LIKE N'%" + searchValue + "%') ";
                            dt = MyComments.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Comment"].ToString().Trim(), dt.Rows[i]["Comment"].ToString().Trim() });
                        }
                        break;
                    // City and Country entries are just the Name, used for display and value
                    // alike, so choosing one puts the plain name in the text box.
                    case "City":
                        {
                            if (MyCity == null)
                                MyCity = new OA_BusinessObject.City();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Name] LIKE N'%" + searchValue + "%') ";
                            dt = MyCity.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["Name"].ToString().Trim() });
                        }
                        break;
                    // Same shape as City, against the Country object.
                    case "Country":
                        {
                            if (MyCountry == null)
                                MyCountry = new OA_BusinessObject.Country();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Name] LIKE N'%" + searchValue + "%') ";
                            dt = MyCountry.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["Name"].ToString().Trim() });
                        }
                        break;
                    // Cost centres match Name or Comment anywhere. Each entry reads Name - Comment
                    // and its value is the name, which the click branch later passes to Get.
                    case "CostCentre":
                        {
                            if (MyCostCentre == null)
                                MyCostCentre = new OA_BusinessObject.CostCentre();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Name] LIKE N'%" + searchValue + "%' OR [Comment] LIKE N'%" + searchValue + "%')";
                            dt = MyCostCentre.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Name"].ToString().Trim() + " - " + dt.Rows[i]["Comment"].ToString().Trim(), dt.Rows[i]["Name"].ToString().Trim() });
                        }
                        break;
                    // Cost units match Code as a prefix and Comment or Name anywhere. The entry
                    // carries a third value, OA_CostUnitID, converted without trimming. The click
                    // and key branches for this kind still resolve by text.
                    case "CostUnit":
                        {
                            if (MyCostUnit == null)
                                MyCostUnit = new OA_BusinessObject.CostUnit();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Code] LIKE N'" + searchValue + "%' OR [Comment] LIKE N'%" + searchValue + "%' OR [Name] LIKE N'%" + searchValue + "%')";
                            dt = MyCostUnit.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Code"].ToString().Trim() + " - " + dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["Code"].ToString().Trim(), dt.Rows[i]["OA_CostUnitID"].ToString() });
                        }
                        break;
                    // Currencies are keyed by the [Currency] column: the stored value is the
                    // currency code, shown as Code - Name.
                    case "Currency":
                        {
                            if (MyCurrency == null)
                                MyCurrency = new OA_BusinessObject.Currency();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Currency] LIKE N'" + searchValue + "%' OR [Name] LIKE N'%" + searchValue + "%')";
                            dt = MyCurrency.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Currency"].ToString().Trim() + " - " + dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["Currency"].ToString().Trim() });
                        }
                        break;
                    // Departments follow the cost-centre layout: Name - Comment is shown and Name
                    // is stored.
                    case "Departments":
                        {
                            if (MyDepartments == null)
                                MyDepartments = new OA_BusinessObject.Departments();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Name] LIKE N'%" + searchValue + "%' OR [Comment] LIKE N'%" + searchValue + "%')";
                            dt = MyDepartments.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Name"].ToString().Trim() + " - " + dt.Rows[i]["Comment"].ToString().Trim(), dt.Rows[i]["Name"].ToString().Trim() });
                        }
                        break;
                    // This kind and those after it, through DebitorCreditorGroup, add the row's ID
                    // as a third value. Their click and key branches resolve by a numeric Tag
                    // rather than by the text.
                    case "EmployeeDepartment":
                        {
                            if (MyEmployeeDepartment == null)
                                MyEmployeeDepartment = new OA_BusinessObject.EmployeeDepartment();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Name] LIKE N'%" + searchValue + "%')";
                            dt = MyEmployeeDepartment.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            // Name serves as both display text and value, so two departments with
                            // the same name differ only in the third value,
                            // OA_EmployeeDepartmentID.
                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["OA_EmployeeDepartmentID"].ToString() });
                        }
                        break;
                    // Genders follow the same layout as employee departments, with OA_GenderID as
                    // the third value.
                    case "Gender":
                        {
                            if (MyGender == null)
                                MyGender = new OA_BusinessObject.Gender();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Name] LIKE N'%" + searchValue + "%')";
                            dt = MyGender.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["OA_GenderID"].ToString() });
                        }
                        break;
                    // Employees are matched anywhere in [Identity number] or [Legal name], so a
                    // fragment from the middle of an identity number also finds the record.
                    case "Employee":
                        {
                            if (MyEmployee == null)
                                MyEmployee = new OA_BusinessObject.Employee();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Identity number] LIKE N'%" + searchValue + "%' OR [Legal name] LIKE N'%" + searchValue + "%')";
                            dt = MyEmployee.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            // Shows three parts. For example, identity 123, legal name A and
                            // department S give "123 - A - S", with 123 as the value and
                            // OA_EmployeeID as the key. The Department column must be present in
                            // the returned table.
                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Identity number"].ToString().Trim() + " - " + dt.Rows[i]["Legal name"].ToString().Trim() + " - " + dt.Rows[i]["Department"].ToString().Trim(), dt.Rows[i]["Identity number"].ToString().Trim(), dt.Rows[i]["OA_EmployeeID"].ToString() });
                        }
                        break;
                    // Items and item balances share this lookup against the Item object. Only the
                    // click branch opens different dialogs for the two kinds.
                    case "Item":
                    case "ItemsBalances":
                        {
                            if (MyItem == null)
                                MyItem = new OA_BusinessObject.Item();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Code] LIKE N'" + searchValue + "%' OR [Name] LIKE N'%" + searchValue + "%')";
                            dt = MyItem.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            // Re-sorts the fetched rows by [Code] in memory. The guard is needed
                            // because CopyToDataTable throws InvalidOperationException when the
                            // selected row set is empty; with no rows, the empty table is kept as
                            // it is.
                            if (dt.Rows.Count > 0)
                                dt = dt.Select("", "[Code]").CopyToDataTable();

                            // The value is the code and the third value is OA_ItemsID. The click
                            // and key branches for items resolve through the text box's Tag, not
                            // through the code.
                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Code"].ToString().Trim() + " - " + dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["Code"].ToString().Trim(), dt.Rows[i]["OA_ItemsID"].ToString() });
                        }
                        break;
                    // Item groups use [CPV code] as their code. It is matched as a prefix and
                    // shown as CPV code - Name.
                    case "ItemGroup":
                        {
                            if (MyItemGroup == null)
                                MyItemGroup = new OA_BusinessObject.ItemGroup();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([CPV code] LIKE N'" + searchValue + "%' OR [Name] LIKE N'%" + searchValue + "%')";
                            dt = MyItemGroup.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            // Sorted by Name even though the display starts with the CPV code. The
                            // empty-table guard works the same way as for items.
                            if (dt.Rows.Count > 0)
                                dt = dt.Select("", "[Name]").CopyToDataTable();

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["CPV code"].ToString().Trim() + " - " + dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["CPV code"].ToString().Trim(), dt.Rows[i]["OA_ItemGroupID"].ToString() });
                        }
                        break;
                    // Manufacturing execution orders have a single search condition, so it needs
                    // no parentheses.
                    case "ManufacturingExecutionOrder":
                        {
                            if (MyManufacturingExecutionOrder == null)
                                MyManufacturingExecutionOrder = new OA_BusinessObject.ManufacturingExecutionOrder();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " [Document number] LIKE N'%" + searchValue + "%'";
                            dt = MyManufacturingExecutionOrder.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            // Sorted by [Document number] after the fetch, with the same
                            // empty-table guard.
                            if (dt.Rows.Count > 0)
                                dt = dt.Select("", "[Document number]").CopyToDataTable();

                            // Builds "number [date] [account]". For example, document 15 with
                            // work-in-process account 2110 gives "15 [date] [2110]", with the date
                            // formatted by DateFormat. The cast needs a non-null DateTime in every
                            // Date cell, and unlike the other kinds these values are not trimmed.
                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Document number"].ToString() + " [" + ((DateTime)dt.Rows[i]["Date"]).ToString(DateFormat) + "] [" + dt.Rows[i]["Work in process account"].ToString() + "]", dt.Rows[i]["Document number"].ToString(), dt.Rows[i]["OA_ManufacturingExecutionOrderID"].ToString() });
                        }
                        break;
                    // Manufacturers and debitor/creditor groups are matched only on Name, sorted
                    // by Name in memory, and listed by name with their ID as the third value.
                    case "Manufacturers":
                        {
                            if (MyManufacturers == null)
                                MyManufacturers = new OA_BusinessObject.Manufacturers();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " [Name] LIKE N'%" + searchValue + "%'";
                            dt = MyManufacturers.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            if (dt.Rows.Count > 0)
                                dt = dt.Select("", "[Name]").CopyToDataTable();

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["OA_ManufacturersID"].ToString() });
                        }
                        break;
                    case "DebitorCreditorGroup":
                        {
                            if (MyDebitorCreditorGroup == null)
                                MyDebitorCreditorGroup = new OA_BusinessObject.DebitorCreditorGroup();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " [Name] LIKE N'%" + searchValue + "%'";
                            dt = MyDebitorCreditorGroup.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            if (dt.Rows.Count > 0)
                                dt = dt.Select("", "[Name]").CopyToDataTable();

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["OA_DebitorCreditorGroupID"].ToString() });
                        }
                        break;
                    // Debitors/creditors and organizations both match Code as a prefix and Name
                    // anywhere. They list Code - Name with the code as the value and no ID.
                    case "DebitorCreditor":
                        {
                            if (MyDebitorCreditor == null)
                                MyDebitorCreditor = new OA_BusinessObject.DebitorCreditor();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Code] LIKE N'" + searchValue + "%' OR [Name] LIKE N'%" + searchValue + "%')";
                            dt = MyDebitorCreditor.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Code"].ToString().Trim() + " - " + dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["Code"].ToString().Trim() });
                        }
                        break;
                    case "Organization":
                        {
                            if (MyOrganization == null)
                                MyOrganization = new OA_BusinessObject.Organization();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Code] LIKE N'" + searchValue + "%' OR [Name] LIKE N'%" + searchValue + "%')";
                            dt = MyOrganization.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Code"].ToString().Trim() + " - " + dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["Code"].ToString().Trim() });
                        }
                        break;
                    // Persons match [Identity number] as a prefix, unlike employees, whose
                    // identity number is matched anywhere.
                    case "Person":
                        {
                            if (MyPerson == null)
                                MyPerson = new OA_BusinessObject.Person();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Identity number] LIKE N'" + searchValue + "%' OR [Name] LIKE N'%" + searchValue + "%')";
                            dt = MyPerson.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Identity number"].ToString().Trim() + " - " + dt.Rows[i]["Name"].ToString().Trim(), dt.Rows[i]["Identity number"].ToString().Trim() });
                        }
                        break;
                    // Stock units are keyed by [Unit], and each entry shows Unit - Comment.
                    case "StockUnits":
                        {
                            if (MyStockUnits == null)
                                MyStockUnits = new OA_BusinessObject.StockUnits();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Unit] LIKE N'" + searchValue + "%' OR [Comment] LIKE N'%" + searchValue + "%')";
                            dt = MyStockUnits.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Unit"].ToString().Trim() + " - " + dt.Rows[i]["Comment"].ToString().Trim(), dt.Rows[i]["Unit"].ToString().Trim() });
                        }
                        break;
                    // Transaction types, users and cost-centre groups each match their key column
                    // as a prefix and Comment anywhere. They show Key - Comment with the key as
                    // the value.
                    case "TransactionTypes":
                        {
                            if (MyTransactionTypes == null)
                                MyTransactionTypes = new OA_BusinessObject.TransactionTypes();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Name] LIKE N'" + searchValue + "%' OR [Comment] LIKE N'%" + searchValue + "%')";
                            dt = MyTransactionTypes.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Name"].ToString().Trim() + " - " + dt.Rows[i]["Comment"].ToString().Trim(), dt.Rows[i]["Name"].ToString().Trim() });
                        }
                        break;
                    // [UserName] is the key column for users.
                    case "Users":
                        {
                            if (MyUsers == null)
                                MyUsers = new OA_BusinessObject.Users();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([UserName] LIKE N'" + searchValue + "%' OR [Comment] LIKE N'%" + searchValue + "%')";
                            dt = MyUsers.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["UserName"].ToString().Trim() + " - " + dt.Rows[i]["Comment"].ToString().Trim(), dt.Rows[i]["UserName"].ToString().Trim() });
                        }
                        break;
                    // Vehicles match Number as a prefix and Comment, Mark or Trailer anywhere.
                    case "Vehicles":
                        {
                            if (MyVehicles == null)
                                MyVehicles = new OA_BusinessObject.Vehicles();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Number] LIKE N'" + searchValue + "%' OR [Comment] LIKE N'%" + searchValue + "%' OR [Mark] LIKE N'%" + searchValue + "%' OR [Trailer] LIKE N'%" + searchValue + "%')";
                            dt = MyVehicles.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            // The trailer is appended after a slash only when it is non-empty, and
                            // it is not trimmed. Number AB1, mark M and trailer T9 give "AB1 -
                            // M/T9", while an empty trailer gives "AB1 - M". OA_VehiclesID is the
                            // third value.
                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Number"].ToString().Trim() + " - " + dt.Rows[i]["Mark"].ToString().Trim() + (dt.Rows[i]["Trailer"].ToString() == "" ? "" : "/" + dt.Rows[i]["Trailer"].ToString()), dt.Rows[i]["Number"].ToString().Trim(), dt.Rows[i]["OA_VehiclesID"].ToString() });
                        }
                        break;
                    case "CostCentreGroup":
                        {
                            if (MyCostCentreGroup == null)
                                MyCostCentreGroup = new OA_BusinessObject.CostCentreGroup();

                            whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "") + " ([Name] LIKE N'" + searchValue + "%' OR [Comment] LIKE N'%" + searchValue + "%')";
                            dt = MyCostCentreGroup.GetDataTable(ActiveDatabase, ActiveDatabase.ComboButtonListItemsCount, whereSQLstQuery);

                            for (int i = 0; i < dt.Rows.Count; i++)
                                e.ComboList.Rows.Add(new object[] { dt.Rows[i]["Name"].ToString().Trim() + " - " + dt.Rows[i]["Comment"].ToString().Trim(), dt.Rows[i]["Name"].ToString().Trim() });
                        }
                        break;
                    // Generic kind, configured entirely from the wizard row: the view to query,
                    // its key column, the quick-search columns and the display columns. The SQL is
                    // assembled here as text rather than through a business object.
                    case "ComboButton":
                        // Any exception in this case is discarded, for example one from a
                        // configured column missing from the result. e.ComboList then keeps the
                        // rows added before the failure, and IgnoreError is still lowered after
                        // the switch.
                        try
                        {
                            // Used verbatim after FROM, and as the alias of the inlined
                            // declaration in the compact-edition path.
                            string viewName = WizardVariablesAndTablesForShow.Rows[e.WizardID]["ViewName"].ToString().Trim();
                            // Appended unbracketed to the select list, and read from each result
                            // row as the third value.
                            string keyFieldName = WizardVariablesAndTablesForShow.Rows[e.WizardID]["IDFieldName"].ToString().Trim();
                            // The columns the typed text is searched in.
                            string firstFieldNames = WizardVariablesAndTablesForShow.Rows[e.WizardID]["QuickSearchFieldNames"].ToString().Trim();
                            // The columns that are selected and joined into the display text; the
                            // first one also supplies the value.
                            string otherFieldNames = WizardVariablesAndTablesForShow.Rows[e.WizardID]["TextBoxFieldNames"].ToString().Trim();

                            // When no quick-search columns are configured, the display columns are
                            // searched instead, so the search covers what the user sees.
                            if (firstFieldNames.Trim() == "") firstFieldNames = otherFieldNames;

                            // Split on commas only, so entries keep surrounding spaces and may be
                            // empty. For example, "Code,,Name" yields three entries, the middle
                            // one empty.
                            string[] fields = otherFieldNames.Split(',');
                            string[] QSfields = firstFieldNames.Split(',');
                            string tempFields = "";
                            // Builds the bracketed select list. Blank entries are skipped, and
                            // brackets already present in the configuration are stripped before
                            // new ones are added.
                            for (int i = 0; i < fields.Length; i++)
                            {
                                if (fields[i].Trim() != "")
                                {
                                    // For example, "[Code],Name" becomes "[Code],[Name]"; a name
                                    // that was already bracketed is not bracketed twice.
                                    tempFields = tempFields + (tempFields == "" ? "" : ",") + "[" + fields[i].Replace("[", "").Replace("]", "") + "]";
                                }
                            }

                            // Quick-search columns are inserted without brackets, so a column name
                            // containing spaces must be bracketed in the configuration itself.
                            if (QSfields.Length > 0)
                            {
                                // Joins the search group to any configured filter with AND, as in
                                // the business-object cases.
                                whereSQLstQuery = whereSQLstQuery + (whereSQLstQuery != "" ? " AND " : "");
                                // Only records whether an entry has been written yet. While it is
                                // empty, the next entry opens the parenthesis; after that, each
                                // entry is joined with OR.
                                string lastInsertedFieldName = "";

                                for (int i = 0; i < QSfields.Length; i++)
                                {
                                    // For example, quick-search columns Code,Name and the text ab
                                    // give (Code LIKE N'%ab%'  OR Name LIKE N'%ab%' ). Unlike the
                                    // business-object cases, every column here is matched
                                    // anywhere, not as a prefix.
                                    whereSQLstQuery = whereSQLstQuery + (lastInsertedFieldName == "" ? "(" : " OR ") + QSfields[i] + " LIKE N'%" + searchValue + "%' ";
                                    lastInsertedFieldName = QSfields[i];
                                }

                                // Closes the group opened by the first entry. The parentheses keep
                                // the OR alternatives together under the filter's AND.
                                whereSQLstQuery = whereSQLstQuery + ")";
                            }

                            // The compact edition uses its own connection and transaction objects,
                            // DBCeConnection and oCeTrans, in place of DBConnection and oTrans.
                            if (ActiveDatabase.isDBCompactEdition)
                            {
                                // Reads the view's stored [ViewDeclaration] from [OA_Views] by
                                // view name, with any quotes in the name doubled. The declaration
                                // then stands in for the view as a subquery.
                                string viewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]",
                                                                "[OA_Views]",
                                                                " [ViewName] =N'" + viewName.Replace("'", "''") + "'",
                                                                ActiveDatabase.DBCeConnection,
                                                                ActiveDatabase.CommandTimeout,
                                                                ActiveDatabase.oCeTrans);

                                // Wraps the declaration as a derived table aliased with the view
                                // name, so the column references in the select list and filter
                                // resolve as if the view were queried directly. For example, count
                                // 20, list [Code],[Name], key OA_XID and view V give SELECT TOP
                                // (20)[Code],[Name],OA_XID FROM (declaration) AS V WHERE ... .
                                // ORDER BY is added only when FieldsForORDER_BY is not DBNull.
                                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT TOP (" + ActiveDatabase.ComboButtonListItemsCount + ")" + tempFields + "," + keyFieldName + " FROM (" + viewDeclaration + ") AS " + viewName + " WHERE " + whereSQLstQuery + (!DBNull.Value.Equals(WizardVariablesAndTablesForShow.Rows[e.WizardID]["FieldsForORDER_BY"]) ? " ORDER BY " + WizardVariablesAndTablesForShow.Rows[e.WizardID]["FieldsForORDER_BY"].ToString().Trim() : ""), dt, ActiveDatabase.DBCeConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans);
                            }
                            else
                            {
                                // Queries the view by name, with the same select list, WHERE and
                                // optional ORDER BY as the compact path, but on DBConnection and
                                // oTrans.
                                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT TOP (" + ActiveDatabase.ComboButtonListItemsCount + ")" + tempFields + "," + keyFieldName + " FROM " + viewName + " WHERE " + whereSQLstQuery + (!DBNull.Value.Equals(WizardVariablesAndTablesForShow.Rows[e.WizardID]["FieldsForORDER_BY"]) ? " ORDER BY " + WizardVariablesAndTablesForShow.Rows[e.WizardID]["FieldsForORDER_BY"].ToString().Trim() : ""), dt, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oTrans);
                            }

                            // Each result row becomes one entry, built from the configured display
                            // columns.
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                string textBoxText = "";
                                for (int j = 0; j < fields.Length; j++)
                                {
                                    // Joins the values of every TextBoxFieldNames entry with " -
                                    // ", in configured order, after removing bracket characters
                                    // from the column names. For example, Code A1 and Name Alpha
                                    // give "A1 - Alpha".
                                    textBoxText = textBoxText + (textBoxText == "" ? "" : " - ") + dt.Rows[i][fields[j].Replace("[", "").Replace("]", "")].ToString().Trim();
                                }
                                // The value is the first display column and the key is the
                                // IDFieldName column, which gives for instance {"A1 - Alpha",
                                // "A1", "7"}.
                                e.ComboList.Rows.Add(new object[] { textBoxText, dt.Rows[i][fields[0].Replace("[", "").Replace("]", "")].ToString().Trim(), dt.Rows[i][keyFieldName].ToString().Trim() });
                            }
                        }
                        catch { }
                        break;
                }

                // Reached on every normal path through the fill branch, including the generic case
                // whose exceptions are caught.
                ActiveDatabase.IgnoreError = false;
                #endregion
            }
            else if (e.ButtonClicked)
            {
                #region Button click

                // Click mode: each case preselects the current entry when it can be resolved, then
                // opens the kind's browse form modally with the prompt's Filter. On OK it hands
                // the selection to the matching Receive method, usually followed by RaiseEvent.
                ActiveDatabase.IgnoreError = true;
                // Stays empty when the text box is empty or the lookup fails, and the dialog then
                // opens with no record preselected.
                string selectedID = "";
                switch (objectType)
                {
                    case "Account":
                        {
                            if (MyAccount == null)
                                MyAccount = new OA_BusinessObject.Account();

                            // The && short-circuits, so Get is not called for an empty text box. A
                            // successful Get loads the account into MyAccount, and its ID becomes
                            // the preselection.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyAccount.Get(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text, ActiveDatabase, true))
                                selectedID = MyAccount.ID.ToString();

                            // Passes the prompt's Filter string as configured, not the WHERE text
                            // that fill mode derives from it.
                            FormAccounts formAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true, true);
                            if (formAccounts.ShowDialog() == DialogResult.OK)
                            {
                                // Receives SelectedIDs rather than a single SelectedID. The key
                                // branch calls ReceiveAccount with the ID string "0" and the typed
                                // text instead.
                                ReceiveAccount(e.WizardID, e.WizardObjectID, formAccounts.SelectedIDs);
                                // Runs only after an OK result, so a cancelled dialog raises
                                // nothing.
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    // Balances get their own dialog but select accounts. MyBalances is created,
                    // yet the preselection comes from MyAccount and the result goes to
                    // ReceiveAccount.
                    case "Balances":
                        {
                            if (MyBalances == null)
                                MyBalances = new OA_BusinessObject.Balances();

                            if (MyAccount == null)
                                MyAccount = new OA_BusinessObject.Account();

                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyAccount.Get(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text, ActiveDatabase, true))
                                selectedID = MyAccount.ID.ToString();

                            // Unlike the accounts form, this one also receives BO_DPCC.Structure.
                            FormBalances formBalances = new FormBalances(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, BO_DPCC.Structure, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true, true);
                            if (formBalances.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveAccount(e.WizardID, e.WizardObjectID, formBalances.SelectedIDs);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "Banks":
                        {
                            if (MyBanks == null)
                                MyBanks = new OA_BusinessObject.Banks();

                            // Banks resolve the typed code through Get and return a single
                            // SelectedID to ReceiveBank.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyBanks.Get(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text, ActiveDatabase, true))
                                selectedID = MyBanks.ID.ToString();

                            FormBanks formBanks = new FormBanks(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formBanks.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveBank(e.WizardID, e.WizardObjectID, formBanks.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "CashflowCategories":
                        {
                            if (MyCashflowCategories == null)
                                MyCashflowCategories = new OA_BusinessObject.CashflowCategories();

                            // Cashflow categories follow the same text-lookup pattern, keyed by
                            // the abridgment that fill mode stores.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyCashflowCategories.Get(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text, ActiveDatabase, true))
                                selectedID = MyCashflowCategories.ID.ToString();

                            FormCashflowCategories formCashflowCategories = new FormCashflowCategories(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true, true);
                            if (formCashflowCategories.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveCashflowCategories(e.WizardID, e.WizardObjectID, formCashflowCategories.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "CashFlowAccounts":
                        {
                            if (MyCashflowAccounts == null)
                                MyCashflowAccounts = new OA_BusinessObject.CashflowAccounts();

                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyCashflowAccounts.Get(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text, ActiveDatabase, true))
                                selectedID = MyCashflowAccounts.ID.ToString();

                            FormCashFlowAccounts formCashFlowAccounts = new FormCashFlowAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            // On OK only ReceiveCashFlowAccounts runs; this case does not call
                            // RaiseEvent afterwards.
                            if (formCashFlowAccounts.ShowDialog() == DialogResult.OK)
                                ReceiveCashFlowAccounts(e.WizardID, e.WizardObjectID, formCashFlowAccounts.SelectedID);
                        }
                        break;
                    case "Comments":
                        {
                            if (MyComments == null)
                                MyComments = new OA_BusinessObject.Comments();

                            // Comments, cities, countries and transaction types skip the lookup:
                            // selectedID stays empty and the dialog opens without a preselected
                            // record.
                            FormComments formComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formComments.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveComments(e.WizardID, e.WizardObjectID, formComments.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "City":
                        {
                            if (MyCity == null)
                                MyCity = new OA_BusinessObject.City();

                            FormCity formCity = new FormCity(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formCity.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveCity(e.WizardID, e.WizardObjectID, formCity.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "Country":
                        {
                            if (MyCountry == null)
                                MyCountry = new OA_BusinessObject.Country();

                            FormCountry formCountry = new FormCountry(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formCountry.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveCountry(e.WizardID, e.WizardObjectID, formCountry.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "CostCentre":
                        {
                            if (MyCostCentre == null)
                                MyCostCentre = new OA_BusinessObject.CostCentre();

                            // Cost centres are looked up by the stored name, which matches the
                            // value written by fill mode.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyCostCentre.Get(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text, ActiveDatabase, true))
                                selectedID = MyCostCentre.ID.ToString();

                            FormCostCentre formCostCentre = new FormCostCentre(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true, true);
                            if (formCostCentre.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveCostCentre(e.WizardID, e.WizardObjectID, formCostCentre.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "CostUnit":
                        {
                            if (MyCostUnit == null)
                                MyCostUnit = new OA_BusinessObject.CostUnit();

                            // Cost units are looked up by text, even though fill mode also
                            // supplies OA_CostUnitID.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyCostUnit.Get(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text, ActiveDatabase, true))
                                selectedID = MyCostUnit.ID.ToString();

                            FormCostUnit formCostUnit = new FormCostUnit(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formCostUnit.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveCostUnit(e.WizardID, e.WizardObjectID, formCostUnit.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "Currency":
                        {
                            if (MyCurrency == null)
                                MyCurrency = new OA_BusinessObject.Currency();

                            // Currencies resolve the stored currency code through Get.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyCurrency.Get(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text, ActiveDatabase, true))
                                selectedID = MyCurrency.ID.ToString();

                            // A fresh DPCC dated at the moment of the click is passed to
                            // FormCurrencies, instead of the shared BO_DPCC that the balances form
                            // receives.
                            OA_BusinessObject.DPCC newStructure = new OA_BusinessObject.DPCC();
                            newStructure.Date = DateTime.Now;

                            FormCurrencies formCurrencies = new FormCurrencies(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, newStructure.Structure, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formCurrencies.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveCurrency(e.WizardID, e.WizardObjectID, formCurrencies.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "Departments":
                        {
                            if (MyDepartments == null)
                                MyDepartments = new OA_BusinessObject.Departments();

                            // Departments look up by the stored name, as cost centres do.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyDepartments.Get(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text, ActiveDatabase, true))
                                selectedID = MyDepartments.ID.ToString();

                            FormDepartments formDepartments = new FormDepartments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formDepartments.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveDepartments(e.WizardID, e.WizardObjectID, formDepartments.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "EmployeeDepartment":
                        {
                            if (MyEmployeeDepartment == null)
                                MyEmployeeDepartment = new OA_BusinessObject.EmployeeDepartment();

                            // From here through DebitorCreditorGroup, the lookup uses an ID taken
                            // from the text box's Tag and converted with GetIntValue; the text is
                            // only checked for being non-empty. Because of the short-circuit, Tag
                            // is read only when there is text, and then it must be non-null or
                            // ToString throws before Get runs.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyEmployeeDepartment.Get(MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString()), ActiveDatabase, true))
                                selectedID = MyEmployeeDepartment.ID.ToString();

                            FormEmployeeDepartment formEmployeeDepartment = new FormEmployeeDepartment(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formEmployeeDepartment.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveEmployeeDepartment(e.WizardID, e.WizardObjectID, formEmployeeDepartment.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "Gender":
                        {
                            if (MyGender == null)
                                MyGender = new OA_BusinessObject.Gender();

                            // Same Tag-based preselection as employee departments.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyGender.Get(MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString()), ActiveDatabase, true))
                                selectedID = MyGender.ID.ToString();

                            FormGender formGender = new FormGender(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formGender.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveGender(e.WizardID, e.WizardObjectID, formGender.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "Employee":
                        {
                            if (MyEmployee == null)
                                MyEmployee = new OA_BusinessObject.Employee();

                            // Employees preselect by Tag ID as well, even though fill mode stores
                            // the identity number as the text.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyEmployee.Get(MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString()), ActiveDatabase, true))
                                selectedID = MyEmployee.ID.ToString();

                            FormEmployee formEmployee = new FormEmployee(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formEmployee.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveEmployee(e.WizardID, e.WizardObjectID, formEmployee.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "Item":
                        {
                            if (MyItem == null)
                                MyItem = new OA_BusinessObject.Item();

                            // Items preselect by Tag ID and open FormItems; item balances are
                            // handled by the separate case below.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyItem.Get(MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString()), ActiveDatabase, true))
                                selectedID = MyItem.ID.ToString();

                            FormItems formItems = new FormItems(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formItems.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveItem(e.WizardID, e.WizardObjectID, formItems.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "ItemsBalances":
                        {
                            if (MyItemsBalances == null)
                                MyItemsBalances = new OA_BusinessObject.ItemsBalances();

                            // Item balances skip the preselection: selectedID stays empty, and the
                            // typed text goes to the dialog as a prebuilt filter. The text comes
                            // from the event rather than the text box, and unlike fill mode there
                            // is no null fallback, so ComboBoxValue must be non-null here. The
                            // filter keeps items whose name contains the text and that have no
                            // close date, and the form gets the columns
                            // [Name],[Manufacturer],[Date of expiration].
                            string itemFilterValue = e.ComboBoxValue.Trim();
                            // The value is escaped twice for the SQL attribute: quotes are doubled
                            // for SQL, then the result is XML-escaped for the attribute. FieldTag
                            // is only XML-escaped. &#xA; keeps a line break inside the attribute.
                            FormItemsBalances formItemsBalances = new FormItemsBalances(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, BO_DPCC.Structure, selectedID, "<MainInfo SQL_WHERESring=\"UPPER([ViewOA_Items].[Name]) LIKE N'%" + System.Security.SecurityElement.Escape(itemFilterValue.Replace("'", "''")) + "%' &#xA; AND [ViewOA_Items].[Close date] Is null \" SQL_WHEREManual=\"False\" AdditionalFilter=\"\">  <Fields>    <Field FieldName=\"Name\">      <CriteriaPart Criteria=\"Contains\" FieldValue=\"F\" FieldTag=\"" + System.Security.SecurityElement.Escape(itemFilterValue) + "\" OrAnd=\"\" />    </Field>    <Field FieldName=\"Close date\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>", "[Name],[Manufacturer],[Date of expiration]", true, false, false);
                            if (formItemsBalances.ShowDialog() == DialogResult.OK)
                            {
                                // The chosen row is received through ReceiveItem, the method the
                                // plain item case uses. The key branch for this kind calls
                                // ReceiveItemsBalances instead.
                                ReceiveItem(e.WizardID, e.WizardObjectID, formItemsBalances.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "ItemGroup":
                        {
                            if (MyItemGroup == null)
                                MyItemGroup = new OA_BusinessObject.ItemGroup();

                            // Item groups preselect by Tag ID.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyItemGroup.Get(MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString()), ActiveDatabase, true))
                                selectedID = MyItemGroup.ID.ToString();

                            FormItemGroup formItemGroup = new FormItemGroup(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formItemGroup.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveItemGroup(e.WizardID, e.WizardObjectID, formItemGroup.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "ManufacturingExecutionOrder":
                        {
                            if (MyManufacturingExecutionOrder == null)
                                MyManufacturingExecutionOrder = new OA_BusinessObject.ManufacturingExecutionOrder();

                            // Manufacturing execution orders preselect by Tag ID.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyManufacturingExecutionOrder.Get(MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString()), ActiveDatabase, true))
                                selectedID = MyManufacturingExecutionOrder.ID.ToString();

                            FormManufacturingExecutionOrder formManufacturingExecutionOrder = new FormManufacturingExecutionOrder(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formManufacturingExecutionOrder.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveManufacturingExecutionOrder(e.WizardID, e.WizardObjectID, formManufacturingExecutionOrder.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "Manufacturers":
                        {
                            if (MyManufacturers == null)
                                MyManufacturers = new OA_BusinessObject.Manufacturers();

                            // Manufacturers preselect by Tag ID.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyManufacturers.Get(MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString()), ActiveDatabase, true))
                                selectedID = MyManufacturers.ID.ToString();

                            FormManufacturers formManufacturers = new FormManufacturers(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formManufacturers.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveManufacturers(e.WizardID, e.WizardObjectID, formManufacturers.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "DebitorCreditorGroup":
                        {
                            if (MyDebitorCreditorGroup == null)
                                MyDebitorCreditorGroup = new OA_BusinessObject.DebitorCreditorGroup();

                            // Debitor/creditor groups preselect by Tag ID; this is the last kind
                            // in the Tag-based run.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyDebitorCreditorGroup.Get(MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString()), ActiveDatabase, true))
                                selectedID = MyDebitorCreditorGroup.ID.ToString();

                            FormDebitorCreditorGroup formDebitorCreditorGroup = new FormDebitorCreditorGroup(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formDebitorCreditorGroup.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveDebitorCreditorGroup(e.WizardID, e.WizardObjectID, formDebitorCreditorGroup.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "DebitorCreditor":
                        {
                            if (MyDebitorCreditor == null)
                                MyDebitorCreditor = new OA_BusinessObject.DebitorCreditor();

                            // Debitors/creditors are looked up by the code text, but the chosen ID
                            // is also written to a Tag below.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyDebitorCreditor.Get(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text, ActiveDatabase, true))
                                selectedID = MyDebitorCreditor.ID.ToString();

                            FormDebitorCreditors formDebitorCreditors = new FormDebitorCreditors(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formDebitorCreditors.ShowDialog() == DialogResult.OK)
                            {
                                int id = formDebitorCreditors.SelectedID;
                                // Stores the ID as a string on oucComboButton1.Tag, the outer
                                // control, not on the textBox1.Tag that the Tag-based kinds read.
                                // It is set before ReceiveDebitorCreditor runs.
                                oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.Tag = id.ToString();
                                ReceiveDebitorCreditor(e.WizardID, e.WizardObjectID, formDebitorCreditors.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "Organization":
                        {
                            if (MyOrganization == null)
                                MyOrganization = new OA_BusinessObject.Organization();

                            // Organizations resolve the stored code text through Get.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyOrganization.Get(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text, ActiveDatabase, true))
                                selectedID = MyOrganization.ID.ToString();

                            FormOrganizations formPerson = new FormOrganizations(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formPerson.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveOrganization(e.WizardID, e.WizardObjectID, formPerson.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "Person":
                        {
                            if (MyPerson == null)
                                MyPerson = new OA_BusinessObject.Person();

                            // Persons resolve by the identity number text, the value fill mode
                            // stores.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyPerson.Get(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text, ActiveDatabase, true))
                                selectedID = MyPerson.ID.ToString();

                            FormPerson formPerson = new FormPerson(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formPerson.ShowDialog() == DialogResult.OK)
                            {
                                ReceivePerson(e.WizardID, e.WizardObjectID, formPerson.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "StockUnits":
                        {
                            if (MyStockUnits == null)
                                MyStockUnits = new OA_BusinessObject.StockUnits();

                            // Stock units resolve the stored unit text.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyStockUnits.Get(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text, ActiveDatabase, true))
                                selectedID = MyStockUnits.ID.ToString();

                            FormStockUnits formStockUnits = new FormStockUnits(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formStockUnits.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveStockUnits(e.WizardID, e.WizardObjectID, formStockUnits.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "TransactionTypes":
                        {
                            if (MyTransactionTypes == null)
                                MyTransactionTypes = new OA_BusinessObject.TransactionTypes();

                            FormTransactionTypes formTransactionTypes = new FormTransactionTypes(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formTransactionTypes.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveTransactionTypes(e.WizardID, e.WizardObjectID, formTransactionTypes.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "Users":
                        {
                            if (MyUsers == null)
                                MyUsers = new OA_BusinessObject.Users();

                            // Users resolve the stored user name.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyUsers.Get(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text, ActiveDatabase, true))
                                selectedID = MyUsers.ID.ToString();

                            FormUsers formUsers = new FormUsers(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formUsers.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveUsers(e.WizardID, e.WizardObjectID, formUsers.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "Vehicles":
                        {
                            if (MyVehicles == null)
                                MyVehicles = new OA_BusinessObject.Vehicles();

                            // Vehicles look up by the Tag ID through GetByID rather than Get.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyVehicles.GetByID(MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString()), ActiveDatabase, true))
                                selectedID = MyVehicles.ID.ToString();

                            FormVehicles formVehicles = new FormVehicles(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formVehicles.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveVehicles(e.WizardID, e.WizardObjectID, formVehicles.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "CostCentreGroup":
                        {
                            if (MyCostCentreGroup == null)
                                MyCostCentreGroup = new OA_BusinessObject.CostCentreGroup();

                            // Cost-centre groups resolve the stored name text.
                            if (oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text != "" && MyCostCentreGroup.Get(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text, ActiveDatabase, true))
                                selectedID = MyCostCentreGroup.ID.ToString();

                            FormCostCentreGroup formCostCentreGroup = new FormCostCentreGroup(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, selectedID, WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), "", true);
                            if (formCostCentreGroup.ShowDialog() == DialogResult.OK)
                            {
                                ReceiveCostCentreGroup(e.WizardID, e.WizardObjectID, formCostCentreGroup.SelectedID);
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                    case "ComboButton":
                        {
                            // The browse form gets the view, the literal "JaldaDor", and the
                            // Propmpt, Filter, FieldsForORDER_BY, IDFieldName and MacroForUpdate
                            // columns of the wizard row; no preselection is passed.
                            FormViewBrows formViewBrows = new FormViewBrows(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, true,
                                                        WizardVariablesAndTablesForShow.Rows[e.WizardID]["ViewName"].ToString(), "JaldaDor", WizardVariablesAndTablesForShow.Rows[e.WizardID]["Propmpt"].ToString(),
                                                        "", WizardVariablesAndTablesForShow.Rows[e.WizardID]["Filter"].ToString(), WizardVariablesAndTablesForShow.Rows[e.WizardID]["FieldsForORDER_BY"].ToString(),
                                                        WizardVariablesAndTablesForShow.Rows[e.WizardID]["IDFieldName"].ToString(), WizardVariablesAndTablesForShow.Rows[e.WizardID]["MacroForUpdate"].ToString());

                            // Needs both an OK result and a positive SelectedID, so an OK with a
                            // SelectedID of 0 or below changes nothing.
                            if (formViewBrows.ShowDialog() == DialogResult.OK && formViewBrows.SelectedID > 0)
                            {
                                // Passes the ID as a string with empty text and true, plus the
                                // display columns, the LableFieldNames columns, the view name and
                                // the key column.
                                ReceivComboButton(e.WizardID, e.WizardObjectID, formViewBrows.SelectedID.ToString(), "", true, WizardVariablesAndTablesForShow.Rows[e.WizardID]["TextBoxFieldNames"].ToString(), WizardVariablesAndTablesForShow.Rows[e.WizardID]["LableFieldNames"].ToString(), WizardVariablesAndTablesForShow.Rows[e.WizardID]["ViewName"].ToString(), WizardVariablesAndTablesForShow.Rows[e.WizardID]["IDFieldName"].ToString());
                                RaiseEvent(e.WizardID);
                            }
                        }
                        break;
                }

                // Lowered once after the switch; all the dialogs above run while it is still
                // raised.
                ActiveDatabase.IgnoreError = false;
                #endregion
            }
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                #region Text changed

                // Key mode: Return or Tab commits what was typed, resolving it through the kind's
                // Receive method.
                ActiveDatabase.IgnoreError = true;
                // Set on every Return or Tab, before it is known whether the Receive call reports
                // a change.
                _dirtyTracker.IsDirty = true;
                // Set from the Receive call's result; a false result means no RaiseEvent.
                bool thereIsChanges = false;

                // Text-keyed kinds pass 0 as the ID together with the text box contents. ID-keyed
                // kinds pass the Tag's number with empty text, so each call carries either an ID
                // or text to resolve.
                switch (objectType)
                {
                    case "Account":
                    case "Balances":
                        // The ID is the string "0" here, a different ReceiveAccount overload from
                        // the SelectedIDs call in the click branch.
                        thereIsChanges = ReceiveAccount(e.WizardID, e.WizardObjectID, "0", oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "Banks":
                        thereIsChanges = ReceiveBank(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "CashflowCategories":
                        thereIsChanges = ReceiveCashflowCategories(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "CashFlowAccounts":
                        thereIsChanges = ReceiveCashFlowAccounts(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "Comments":
                        thereIsChanges = ReceiveComments(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "City":
                        thereIsChanges = ReceiveCity(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "Country":
                        thereIsChanges = ReceiveCountry(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "CostCentre":
                        thereIsChanges = ReceiveCostCentre(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "CostUnit":
                        thereIsChanges = ReceiveCostUnit(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "Currency":
                        thereIsChanges = ReceiveCurrency(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "Departments":
                        thereIsChanges = ReceiveDepartments(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "EmployeeDepartment":
                        // These three read oucComboButton1.Tag, the outer control's Tag, whereas
                        // their click cases read textBox1.Tag. For the two paths to agree, both
                        // Tags must hold the ID.
                        thereIsChanges = ReceiveEmployeeDepartment(e.WizardID, e.WizardObjectID, MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.Tag.ToString()), "");
                        break;
                    case "Gender":
                        thereIsChanges = ReceiveGender(e.WizardID, e.WizardObjectID, MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.Tag.ToString()), "");
                        break;
                    case "Employee":
                        thereIsChanges = ReceiveEmployee(e.WizardID, e.WizardObjectID, MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.Tag.ToString()), "");
                        break;
                    case "DebitorCreditor":
                        thereIsChanges = ReceiveDebitorCreditor(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "Organization":
                        thereIsChanges = ReceiveOrganization(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "StockUnits":
                        thereIsChanges = ReceiveStockUnits(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "TransactionTypes":
                        thereIsChanges = ReceiveTransactionTypes(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "Users":
                        thereIsChanges = ReceiveUsers(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "Person":
                        thereIsChanges = ReceivePerson(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "Vehicles":
                        // Vehicles and the ID-keyed kinds below read textBox1.Tag, the same Tag
                        // their click cases use.
                        thereIsChanges = ReceiveVehicles(e.WizardID, e.WizardObjectID, MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString()), "");
                        break;
                    case "CostCentreGroup":
                        thereIsChanges = ReceiveCostCentreGroup(e.WizardID, e.WizardObjectID, 0, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Text);
                        break;
                    case "Item":
                        thereIsChanges = ReceiveItem(e.WizardID, e.WizardObjectID, MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString()), "");
                        break;
                    case "ItemsBalances":
                        // Item balances are received here through ReceiveItemsBalances, not
                        // through ReceiveItem as after their dialog.
                        thereIsChanges = ReceiveItemsBalances(e.WizardID, e.WizardObjectID, MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString()), "");
                        break;
                    case "ItemGroup":
                        thereIsChanges = ReceiveItemGroup(e.WizardID, e.WizardObjectID, MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString()), "");
                        break;
                    case "ManufacturingExecutionOrder":
                        thereIsChanges = ReceiveManufacturingExecutionOrder(e.WizardID, e.WizardObjectID, MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString()), "");
                        break;
                    case "Manufacturers":
                        thereIsChanges = ReceiveManufacturers(e.WizardID, e.WizardObjectID, MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString()), "");
                        break;
                    case "DebitorCreditorGroup":
                        thereIsChanges = ReceiveDebitorCreditorGroup(e.WizardID, e.WizardObjectID, MyDORVOTRO_Tools.GetIntValue(oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString()), "");
                        break;
                    case "ComboButton":
                        // The generic kind passes the Tag's text unconverted as the ID, with the
                        // same column settings used after its dialog.
                        thereIsChanges = ReceivComboButton(e.WizardID, e.WizardObjectID, oucComboButtonPrompt[e.WizardObjectID].oucComboButton1.textBox1.Tag.ToString(), "", true, WizardVariablesAndTablesForShow.Rows[e.WizardID]["TextBoxFieldNames"].ToString(), WizardVariablesAndTablesForShow.Rows[e.WizardID]["LableFieldNames"].ToString(), WizardVariablesAndTablesForShow.Rows[e.WizardID]["ViewName"].ToString(), WizardVariablesAndTablesForShow.Rows[e.WizardID]["IDFieldName"].ToString());
                        break;
                }

                // Skipped when the Receive call reports no change.
                if (thereIsChanges)
                    RaiseEvent(e.WizardID);

                // Lowered after the switch, which ends the key branch.
                ActiveDatabase.IgnoreError = false;
                #endregion
            }
        }

        #endregion
    }
}
