namespace IxsaLor
{
    //------------------------------------------------------------*
    // Version .Net : C#.Net
    //------------------------------------------------------------*

    #region  – USING –
    using System;
    using System.Data;
    using System.Windows.Forms;
    using TreeGridViewLib;
    using GalmeBex;
    using OA_BusinessObject;
    #endregion

    //------------------------------------------------*
    public partial class FormWizard : Form
    {
        #region  - VARIABLES -

        /// <summary>
        /// Helper used by these methods for every database read and for turning ID strings into
        /// integers; one instance lives as long as the form.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();

        #endregion

        /// <summary>
        /// Returns true only when the query ran without throwing and gave back at least one row,
        /// and only the first row is read. textBoxValue and lableValue are overwritten only on
        /// success and only when their field list is not blank; otherwise they keep what the caller
        /// passed in. Example: TextBoxFieldNames "[Code],Name" and LableFieldNames "Title" give the
        /// select list "[Code],[Name],[Title]", and a row with Code "A1", Name "Box" and Title
        /// "Small" yields textBoxValue "A1 Box" and lableValue "Small".
        /// </summary>
        private bool GetComboButtonValues(string ViewName, string IDFieldName, string SelecteID, string TextBoxFieldNames, string LableFieldNames, ref string textBoxValue, ref string lableValue)
        {
            // Success is set only after the query, so any exception in building or running it
            // leaves the method returning false.
            Boolean Success = false;
            DataTable ViewDataTable = new DataTable();
            string sql = "";
            try
            {
                sql = "";
                // Both lists are split on commas so a caller may pass one name or several; the two
                // arrays feed one shared select list.
                string[] SplitfldName1 = TextBoxFieldNames.Split(',');
                string[] SplitfldName2 = LableFieldNames.Split(',');

                for (int i = 0; i < SplitfldName1.Length; i++)
                {
                    // Blank entries such as the one after a trailing comma are skipped here.
                    // Brackets already in a name are removed and one pair is put back, so "Code"
                    // and "[Code]" both become "[Code]".
                    if (SplitfldName1[i].Trim() != "")
                        sql += (sql == "" ? "" : ",") + "[" + SplitfldName1[i].Replace("[", "").Replace("]", "") + "]";
                }
                // Label columns are appended after the text box columns in the same SELECT, so one
                // query serves both outputs.
                for (int i = 0; i < SplitfldName2.Length; i++)
                {
                    if (SplitfldName2[i].Trim() != "")
                        sql += (sql == "" ? "" : ",") + "[" + SplitfldName2[i].Replace("[", "").Replace("]", "") + "]";
                }

                // On the compact edition the view is not queried by name; its SQL text is read
                // from the ViewDeclaration column of OA_Views, with single quotes in ViewName
                // doubled for the string literal.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    string viewSqlCommand = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    // The stored view SQL is wrapped as a derived table aliased with ViewName, and
                    // the ID goes through GetIntValue so an integer is placed in the WHERE clause
                    // rather than the raw SelecteID text.
                    MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT " + sql + " FROM (" + viewSqlCommand + ") AS " + ViewName + " WHERE " + IDFieldName + " =" + MyDORVOTRO_Tools.GetIntValue(SelecteID), ViewDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans);
                }
                else
                {
                    // Other databases query the view directly by name on the main connection and
                    // its transaction.
                    MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT " + sql + " FROM " + ViewName + " WHERE " + IDFieldName + " =" + MyDORVOTRO_Tools.GetIntValue(SelecteID), ViewDataTable, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oTrans);
                }
                // An empty result counts as failure, so an ID with no matching row clears the
                // control in ReceivComboButton.
                if (ViewDataTable != null && ViewDataTable.Rows.Count != 0)
                    Success = true;
            }
            catch
            {
            }
            if (Success)
            {
                // A blank text box list skips this block, leaving textBoxValue as the caller
                // passed it.
                if (TextBoxFieldNames.Trim() != "")
                {
                    try
                    {
                        // Reset before joining, because the separator test below depends on the
                        // string starting empty.
                        textBoxValue = "";
                        string[] SplitfldName = TextBoxFieldNames.Split(',');
                        for (int i = 0; i < SplitfldName.Length; i++)
                        {
                            // Values come from the first row by bare column name and are joined
                            // with a single space. Blank entries are not skipped here, so if a
                            // name cannot be found the catch below leaves textBoxValue holding
                            // only the values joined before it.
                            textBoxValue += (textBoxValue == "" ? "" : " ") + ViewDataTable.Rows[0][SplitfldName[i].Replace("[", "").Replace("]", "")].ToString();
                        }
                    }
                    catch
                    {
                    }
                }

                // Same joining as above for the label, done in its own try so a failure in one
                // list does not stop the other.
                if (LableFieldNames.Trim() != "")
                {
                    try
                    {
                        lableValue = "";
                        string[] SplitfldName = LableFieldNames.Split(',');
                        for (int i = 0; i < SplitfldName.Length; i++)
                        {
                            // Column values are read from the same first row and joined with
                            // single spaces, in the order the names were listed.
                            lableValue += (lableValue == "" ? "" : " ") + ViewDataTable.Rows[0][SplitfldName[i].Replace("[", "").Replace("]", "")].ToString();
                        }
                    }
                    catch
                    {
                    }
                }
                ViewDataTable = null;
                // A found row makes the result true even if one of the joins above threw.
                return true;
            }
            ViewDataTable = null;
            // Success is false on this path, so the method returns false.
            return Success;
        }

        /// <summary>
        /// Shows the values from GetComboButtonValues on the prompt at WizardObjectID. TextValue is
        /// not used. On success the text box tag and the stored row value are both SelecteID, so
        /// the table keeps the ID rather than the displayed text. On failure the text and label are
        /// cleared, and the tag and stored value become "0". Example: SelecteID "42" with a
        /// matching row gives tag "42" and stores "42"; an unmatched ID gives tag "0" and stores
        /// "0".
        /// </summary>
        private bool ReceivComboButton(int WizardID, int WizardObjectID, string SelecteID = "0", string TextValue = "", bool SaveInTable = true, string TextBoxFieldNames = "", string LableFieldNames = "", string ViewName = "", string IDFieldName = "")
        {
            // Start empty so a blank field list shows nothing rather than stale text.
            string textBoxValue = "";
            string lableValue = "";
            if (GetComboButtonValues(ViewName, IDFieldName, SelecteID, TextBoxFieldNames, LableFieldNames, ref textBoxValue, ref lableValue))
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = textBoxValue;
                oucComboButtonPrompt[WizardObjectID].labelName.Text = lableValue;
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = SelecteID;
                // When SaveInTable is false only the control changes, which lets a caller refresh
                // the display without touching the wizard's values.
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = SelecteID;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = "";
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = "0";
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = "0";
                }
                return false;
            }
        }

        /// <summary>
        /// SelecteID is a string because it may hold one account ID or a comma-separated list. "0"
        /// means nothing is selected, and the lookup then uses TextValue. On a single match the
        /// text box shows AccountNumber, the label shows AccountName and AccountNumber is stored.
        /// On no match the typed text is shown and stored and the label is cleared.
        /// </summary>
        private bool ReceiveAccount(int WizardID, int WizardObjectID, string SelecteID = "0", string TextValue = "",
            bool SaveInTable = true)
        {

            Boolean Success = false;
            // Created on first use and reused afterwards; ReceiveBalances uses the same field.
            if (MyAccount == null)
                MyAccount = new OA_BusinessObject.Account();

            if (SelecteID != "0")
            {
                #region เพิ่มการตรวจสอบว่าเป็น multi select บัญชี ในกรณีนี้จะเอา , มาต่อท้าย Value ของ WizardVariablesAndTablesForShow
                // Cleared for every non-zero SelecteID and regardless of SaveInTable, because the
                // list branch below builds the value by appending.
                WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = "";
                // A comma means several accounts were picked. Example: "12,15,20" sets the label
                // to "... (3)", and the value and text box become the three Account values joined
                // with commas in the order given.
                if (SelecteID.IndexOf(',') != -1)
                {
                    string[] strIDList = (SelecteID.Split(','));

                    #region ใส่จำนวนไอดีแต่ละรายการ
                    // The label shows only the count of IDs, not their names.
                    oucComboButtonPrompt[WizardObjectID].labelName.Text = "... (" + strIDList.Length + ")";
                    for (int i = 0; i < strIDList.Length; i++)
                    {
                        // Each ID is converted with GetIntValue and its Account column read from
                        // OA_Accounts. This GetValue overload receives both the compact and the
                        // main connection and transaction.
                        WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = WizardVariablesAndTablesForShow.Rows[WizardID]["Value"]
                        + (i == 0 ? "" : ",") + MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "WHERE OA_AccountsID=" + MyDORVOTRO_Tools.GetIntValue(strIDList[i]), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    }
                    oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = WizardVariablesAndTablesForShow.Rows[WizardID]["Value"].ToString();
                    // The list branch returns true without checking the lookups and does not look
                    // at SaveInTable.
                    return true;
                    #endregion
                }
                #endregion
                // A single ID is loaded through the Account business object, with GetIntValue
                // turning the string into the integer key.
                Success = MyAccount.Get(MyDORVOTRO_Tools.GetIntValue(SelecteID), ActiveDatabase, true);
            }
            else if (TextValue != "")
                Success = MyAccount.Get(TextValue, ActiveDatabase, true);
            // With SelecteID "0" and TextValue empty no lookup runs, so this takes the failure
            // branch and blanks the text box.
            if (Success)
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
                oucComboButtonPrompt[WizardObjectID].labelName.Text = MyAccount.AccountName;
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyAccount.AccountNumber;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
                }
                return false;
            }
        }

        /// <summary>
        /// Bank lookup by numeric ID, with 0 meaning a lookup by the typed code instead. On success
        /// the bank Code is both shown and stored, and Name goes to the label. On failure TextValue
        /// is shown and stored.
        /// </summary>
        bool ReceiveBank(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "",
            bool SaveInTable = true)
        {

            Boolean Success = false;
            if (MyBanks == null)
                MyBanks = new OA_BusinessObject.Banks();

            // An ID wins over text; TextValue is tried only when SelecteID is 0, and an empty
            // TextValue skips the lookup and leaves Success false.
            if (SelecteID != 0)
                Success = MyBanks.Get(SelecteID, ActiveDatabase, true);
            else if (TextValue != "")
                Success = MyBanks.Get(TextValue, ActiveDatabase, true);
            if (Success)
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyBanks.Code;
                oucComboButtonPrompt[WizardObjectID].labelName.Text = MyBanks.Name;
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyBanks.Code;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
                }
                return false;
            }
        }

        /// <summary>
        /// Cash-flow category lookup following the same ID-then-text order as ReceiveBank. The
        /// abbreviation is shown and stored, and the comment goes to the label.
        /// </summary>
        private bool ReceiveCashflowCategories(int WizardID, int WizardObjectID, int SelecteID = 0,
            string TextValue = "",
            bool SaveInTable = true)
        {
            // The label is cleared before the lookup, so no stale comment stays visible while the
            // result is pending.
            oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
            Boolean Success = false;
            if (MyCashflowCategories == null)
                MyCashflowCategories = new OA_BusinessObject.CashflowCategories();
            if (SelecteID != 0)
                Success = MyCashflowCategories.Get(SelecteID, ActiveDatabase, true);
            else if (TextValue != "")
                Success = MyCashflowCategories.Get(TextValue, ActiveDatabase, true);
            if (Success)
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyCashflowCategories.CashflowAbridgment;
                oucComboButtonPrompt[WizardObjectID].labelName.Text = MyCashflowCategories.CashflowComment;
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyCashflowCategories.CashflowAbridgment;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
                }
                return false;
            }
        }
        /// <summary>
        /// Cash-flow account lookup. A numeric ID uses GetByID while text uses Get, and the Account
        /// code is what gets stored.
        /// </summary>
        private bool ReceiveCashFlowAccounts(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "",
             bool SaveInTable = true)
        {
            // The label is cleared first, as in ReceiveCashflowCategories.
            oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
            Boolean Success = false;
            if (MyCashflowAccounts == null)
                MyCashflowAccounts = new OA_BusinessObject.CashflowAccounts();
            if (SelecteID != 0)
                Success = MyCashflowAccounts.GetByID(SelecteID, ActiveDatabase, true);
            else if (TextValue != "")
                Success = MyCashflowAccounts.Get(TextValue, ActiveDatabase, true);
            if (Success)
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyCashflowAccounts.Account;
                oucComboButtonPrompt[WizardObjectID].labelName.Text = MyCashflowAccounts.AccountName;
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyCashflowAccounts.Account;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
                }
                return false;
            }
        }

        /// <summary>
        /// Comment lookup that touches only the text box and never the label. With ID 0 the typed
        /// text is accepted as it is, shown and stored, and the method returns true. With a
        /// non-zero ID the Comment text is shown and stored only when Get succeeds; a failed lookup
        /// leaves the control and table unchanged.
        /// </summary>
        private bool ReceiveComments(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "",
            bool SaveInTable = true)
        {

            Boolean Success = false;
            if (SelecteID != 0)
            {
                // The business object is created only when an ID has to be looked up.
                if (MyComments == null)
                    MyComments = new OA_BusinessObject.Comments();
                Success = MyComments.Get(SelecteID, ActiveDatabase, true);
                if (Success)
                {
                    oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyComments.Comment;
                    if (SaveInTable)
                    {
                        WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyComments.Comment;
                    }
                }
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same pattern as ReceiveComments for cities. A found city's Name is shown and stored, and
        /// ID 0 accepts TextValue directly.
        /// </summary>
        private bool ReceiveCity(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "",
            bool SaveInTable = true)
        {

            Boolean Success = false;
            if (SelecteID != 0)
            {
                if (MyCity == null)
                    MyCity = new OA_BusinessObject.City();
                Success = MyCity.Get(SelecteID, ActiveDatabase, true);
                if (Success)
                {
                    oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyCity.Name;
                    if (SaveInTable)
                    {
                        WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyCity.Name;
                    }
                }
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same pattern as ReceiveComments for countries. A found country's Name is shown and
        /// stored, and ID 0 accepts TextValue directly.
        /// </summary>
        private bool ReceiveCountry(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "",
            bool SaveInTable = true)
        {

            Boolean Success = false;
            if (SelecteID != 0)
            {
                if (MyCountry == null)
                    MyCountry = new OA_BusinessObject.Country();
                Success = MyCountry.Get(SelecteID, ActiveDatabase, true);
                if (Success)
                {
                    oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyCountry.Name;
                    if (SaveInTable)
                    {
                        WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyCountry.Name;
                    }
                }
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cost centre lookup by ID or by text. CostCentreName is shown and stored and
        /// CostCentreComment goes to the label; on failure the typed text is shown and stored.
        /// </summary>
        private bool ReceiveCostCentre(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "",
            bool SaveInTable = true)
        {

            Boolean Success = false;
            if (MyCostCentre == null)
                MyCostCentre = new OA_BusinessObject.CostCentre();
            if (SelecteID != 0)
                Success = MyCostCentre.Get(SelecteID, ActiveDatabase, true);
            else if (TextValue != "")
                Success = MyCostCentre.Get(TextValue, ActiveDatabase, true);
            if (Success)
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyCostCentre.CostCentreName;
                oucComboButtonPrompt[WizardObjectID].labelName.Text = MyCostCentre.CostCentreComment;
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyCostCentre.CostCentreName;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
                }
                return false;
            }
        }

        /// <summary>
        /// Cost unit lookup by ID or by text. On success the display shows CostUnitCode, but the
        /// tag and stored value hold the numeric ID. Example: a match with ID 7 and code "CU-A"
        /// shows "CU-A", tags "7" and stores 7. On failure the typed text is stored while the tag
        /// falls back to "0".
        /// </summary>
        private bool ReceiveCostUnit(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "",
            bool SaveInTable = true)
        {
            Boolean Success = false;
            if (MyCostUnit == null)
                MyCostUnit = new OA_BusinessObject.CostUnit();
            if (SelecteID != 0)
                Success = MyCostUnit.Get(SelecteID, ActiveDatabase, true);
            else if (TextValue != "")
                Success = MyCostUnit.Get(TextValue, ActiveDatabase, true, "");
            if (Success)
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyCostUnit.CostUnitCode;
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = MyCostUnit.ID.ToString();
                oucComboButtonPrompt[WizardObjectID].labelName.Text = MyCostUnit.CostUnitName;
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyCostUnit.ID;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = "0";
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
                }
                return false;
            }
        }

        /// <summary>
        /// Currency lookup by ID or by text. The Currency_ code is shown and stored, and Name goes
        /// to the label.
        /// </summary>
        private bool ReceiveCurrency(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "",
            bool SaveInTable = true)
        {

            Boolean Success = false;
            if (MyCurrency == null)
                MyCurrency = new OA_BusinessObject.Currency();
            if (SelecteID != 0)
                Success = MyCurrency.Get(SelecteID, ActiveDatabase, true);
            else if (TextValue != "")
                Success = MyCurrency.Get(TextValue, ActiveDatabase, true);
            if (Success)
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyCurrency.Currency_;
                oucComboButtonPrompt[WizardObjectID].labelName.Text = MyCurrency.Name;
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyCurrency.Currency_;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
                }
                return false;
            }
        }
        /// <summary>
        /// Department lookup by ID or by text. DepartmentName is shown and stored, and
        /// DepartmentComment goes to the label.
        /// </summary>
        private bool ReceiveDepartments(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "",
            bool SaveInTable = true)
        {

            Boolean Success = false;
            if (MyDepartments == null)
                MyDepartments = new OA_BusinessObject.Departments();
            if (SelecteID != 0)
                Success = MyDepartments.Get(SelecteID, ActiveDatabase, true);
            else if (TextValue != "")
                Success = MyDepartments.Get(TextValue, ActiveDatabase, true);
            if (Success)
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyDepartments.DepartmentName;
                oucComboButtonPrompt[WizardObjectID].labelName.Text = MyDepartments.DepartmentComment;
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyDepartments.DepartmentName;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = TextValue;
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = TextValue;
                }
                return false;
            }
        }

        /// <summary>
        /// Employee department lookup by ID only, so TextValue is ignored. On success Name is
        /// shown, and the tag and stored value hold the ID. With ID 0 or no match the text is
        /// cleared, the tag and stored value become "0", and the label is always left empty.
        /// </summary>
        private bool ReceiveEmployeeDepartment(int WizardID, int WizardObjectID, int SelecteID = 0,
            string TextValue = "", bool SaveInTable = true)
        {

            Boolean Success = false;
            if (MyEmployeeDepartment == null)
                MyEmployeeDepartment = new OA_BusinessObject.EmployeeDepartment();
            if (SelecteID != 0)
                Success = MyEmployeeDepartment.Get(SelecteID, ActiveDatabase, true);
            if (Success)
            {
                //ใส่ text ให้เป็นชื่อของหน่วยงานของพนักงาน
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyEmployeeDepartment.Name;
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = MyEmployeeDepartment.ID.ToString();
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyEmployeeDepartment.ID;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = "";
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = "0";
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = "0";
                }
                return false;
            }
        }

        /// <summary>
        /// Gender lookup by ID only, with the same display and storage rules as
        /// ReceiveEmployeeDepartment.
        /// </summary>
        private bool ReceiveGender(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "",
            bool SaveInTable = true)
        {

            Boolean Success = false;
            if (MyGender == null)
                MyGender = new OA_BusinessObject.Gender();
            if (SelecteID != 0)
                Success = MyGender.Get(SelecteID, ActiveDatabase, true);
            if (Success)
            {
                //ใส่ text ให้เป็นชื่อการรายการ
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyGender.Name;
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = MyGender.ID.ToString();
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyGender.ID;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = "";
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = "0";
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = "0";
                }
                return false;
            }
        }

        /// <summary>
        /// Employee lookup by ID only. IdentityNumber is shown, the ID is tagged and stored, and
        /// the label combines the legal name and department with " - " between them. ID 0 or no
        /// match resets everything to empty and "0".
        /// </summary>
        private bool ReceiveEmployee(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "",
            bool SaveInTable = true)
        {

            Boolean Success = false;
            if (MyEmployee == null)
                MyEmployee = new OA_BusinessObject.Employee();
            if (SelecteID != 0)
                Success = MyEmployee.Get(SelecteID, ActiveDatabase, true);
            if (Success)
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyEmployee.IdentityNumber;
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = MyEmployee.ID.ToString();
                oucComboButtonPrompt[WizardObjectID].labelName.Text = MyEmployee.LegalName + " - " + MyEmployee.Department;
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyEmployee.ID;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = "";
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = "0";
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = "0";
                }
                return false;
            }
        }

        /// <summary>
        /// Item lookup by ID only. The extra 0 argument is passed to Get by this method and by
        /// ReceiveItemsBalances alike. Code is shown, Name goes to the label, and the ID is tagged
        /// and stored.
        /// </summary>
        private bool ReceiveItem(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "",
            bool SaveInTable = true)
        {

            Boolean Success = false;
            if (MyItem == null)
                MyItem = new OA_BusinessObject.Item();
            if (SelecteID != 0)
                Success = MyItem.Get(SelecteID, ActiveDatabase, true, 0);
            if (Success)
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyItem.Code;
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = MyItem.ID.ToString();
                oucComboButtonPrompt[WizardObjectID].labelName.Text = MyItem.Name;
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyItem.ID;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = "";
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = "0";
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = "0";
                }
                return false;
            }
        }

        /// <summary>
        /// Same lookup and display as ReceiveItem on the same MyItem field, so a call to either
        /// replaces the item loaded by the other.
        /// </summary>
        private bool ReceiveItemsBalances(int WizardID, int WizardObjectID, int SelecteID = 0,
            string TextValue = "", bool SaveInTable = true)
        {

            Boolean Success = false;
            if (MyItem == null)
                MyItem = new OA_BusinessObject.Item();
            if (SelecteID != 0)
            {
                Success = MyItem.Get(SelecteID, ActiveDatabase, true, 0);
            }
            if (Success)
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyItem.Code;
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = MyItem.ID.ToString();
                oucComboButtonPrompt[WizardObjectID].labelName.Text = MyItem.Name;
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyItem.ID;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = "";
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = "0";
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = "0";
                }
                return false;
            }
        }

        /// <summary>
        /// Account lookup by numeric ID only, on the MyAccount field shared with ReceiveAccount.
        /// Unlike ReceiveAccount, this method tags and stores the account ID rather than
        /// AccountNumber, while the text box still shows AccountNumber.
        /// </summary>
        private bool ReceiveBalances(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "",
           bool SaveInTable = true)
        {

            Boolean Success = false;
            if (MyAccount == null)
                MyAccount = new OA_BusinessObject.Account();
            if (SelecteID != 0)
                Success = MyAccount.Get(SelecteID, ActiveDatabase, true);
            if (Success)
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = MyAccount.ID.ToString();
                oucComboButtonPrompt[WizardObjectID].labelName.Text = MyAccount.AccountName;
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyAccount.ID;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = "";
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = "0";
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = "0";
                }
                return false;
            }
        }

        /// <summary>
        /// Item group lookup by ID only. ItemCPVCode is shown, Name goes to the label, and the ID
        /// is tagged and stored.
        /// </summary>
        private bool ReceiveItemGroup(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "",
            bool SaveInTable = true)
        {

            Boolean Success = false;
            if (MyItemGroup == null)
                MyItemGroup = new OA_BusinessObject.ItemGroup();
            if (SelecteID != 0)
                Success = MyItemGroup.Get(SelecteID, ActiveDatabase, true);
            if (Success)
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyItemGroup.ItemCPVCode;
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = MyItemGroup.ID.ToString();
                oucComboButtonPrompt[WizardObjectID].labelName.Text = MyItemGroup.Name;
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyItemGroup.ID;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = "";
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = "0";
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = "0";
                }
                return false;
            }
        }

        /// <summary>
        /// Manufacturing execution order lookup by ID only. The document number is shown and the ID
        /// is tagged and stored.
        /// </summary>
        private bool ReceiveManufacturingExecutionOrder(int WizardID, int WizardObjectID, int SelecteID = 0,
            string TextValue = "", bool SaveInTable = true)
        {

            Boolean Success = false;
            if (MyManufacturingExecutionOrder == null)
                MyManufacturingExecutionOrder = new OA_BusinessObject.ManufacturingExecutionOrder();
            if (SelecteID != 0)
                Success = MyManufacturingExecutionOrder.Get(SelecteID, ActiveDatabase, true);
            if (Success)
            {
                //ใส่ text ให้เป็น number ของ DocumentNumber
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyManufacturingExecutionOrder.DocumentNumber.ToString();
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = MyManufacturingExecutionOrder.ID.ToString();
                // The label reads "[date] [account]", with the date formatted by the form's
                // DateFormat and followed by the work-in-process account.
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "[" + MyManufacturingExecutionOrder.Date.ToString(DateFormat) + "] [" + MyManufacturingExecutionOrder.WorkInProcess_Account + "]";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyManufacturingExecutionOrder.ID;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = "";
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = "0";
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = "0";
                }
                return false;
            }
        }

        /// <summary>
        /// Manufacturer lookup by ID only. Name is shown and the ID is tagged and stored. A
        /// successful lookup does not write the label, so whatever it held before stays; only the
        /// failure branch clears it.
        /// </summary>
        private bool ReceiveManufacturers(int WizardID, int WizardObjectID, int SelecteID = 0, string TextValue = "",
            bool SaveInTable = true)
        {

            Boolean Success = false;
            if (MyManufacturers == null)
                MyManufacturers = new OA_BusinessObject.Manufacturers();
            if (SelecteID != 0)
                Success = MyManufacturers.Get(SelecteID, ActiveDatabase, true);
            if (Success)
            {
                //ใส่ text ให้เป็นชื่อการรายการ
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = MyManufacturers.Name;
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = MyManufacturers.ID.ToString();
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = MyManufacturers.ID;
                }
                return true;
            }
            else
            {
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Text = "";
                oucComboButtonPrompt[WizardObjectID].oucComboButton1.textBox1.Tag = "0";
                oucComboButtonPrompt[WizardObjectID].labelName.Text = "";
                if (SaveInTable)
                {
                    WizardVariablesAndTablesForShow.Rows[WizardID]["Value"] = "0";
                }
                return false;
            }
        }


    }
}
