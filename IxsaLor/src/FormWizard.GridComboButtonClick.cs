/*
 * Handles a click on the combo button of a wizard grid cell. It finds the column's settings and
 * combo settings for the current wizard table, page and column, records which cell was edited, and
 * works out a type value to pass on to pickers. Then it either raises a status event that names
 * the button click, or opens the picker form chosen by WizardObjectName. The choice is written
 * back into the cell text and tag, or spread over several grid rows through SetFiledValues. If the
 * click is marked finished and the column asks for it, a last status event moves the wizard on to
 * the next page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;

using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using JaldaDor;
using MelroRo;
using VELVETRO;

namespace IxsaLor
{
  public partial class FormWizard : Form
  {
    
    /// <summary>
    /// Runs once per combo-button click. e.WizardID is used as a row index into
    /// WizardVariablesAndTablesForShow, so that table must already hold the wizard's rows.
    /// e.WizardTableID indexes oucTablePrompt, which owns the grid being edited. Results go back to
    /// the caller through e.CellTextBox.Text, e.TagValue and e.Finish, or straight into grid rows
    /// through SetFiledValues. The shared business-object fields (MyAccount, MyCity and the rest)
    /// are created only when first needed and are reused on later clicks.
    /// </summary>
    private void dataTreeGridComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
    {
      // Column-level settings rows for this table, page and column. Only the first match is read,
      // for RaiseEnterEvent and header text.
      DataRow[] _RowsWithColumnProperties;
      // Combo settings rows for the same key. The first match supplies the picker name, filter,
      // save column and flags.
      DataRow[] _RowsWithComboButtonValues;
      // IDs chosen in a picker, split from its comma-separated SelectedIDs string.
      string[] _IDs;
      string _FilterValue = "";
      string _ColumnNameForSaveValue = "";
      // Passed to every picker constructor except the generic view browser. It stays "" when
      // neither lookup below gives a value or when the lookup throws.
      string _MyType = "";
      // When true and the picker returns more than one ID, each ID is written to its own grid row
      // instead of into the clicked cell.
      bool _MultySelectionAddsNewRows = false;

      // Builds a DataTable.Select filter from the wizard row's VariableName and PageNumber and the
      // clicked column. For VariableName "Lines", PageNumber 2 and column "Account" the filter is
      // [TableName]='Lines' AND [PageNumber]=2 AND [ColumnName]='Account'. PageNumber is inserted
      // without quotes, so it must hold a number for the filter to parse.
      _RowsWithColumnProperties = WizardTableColumnProperties.Select("[TableName]='" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString().Trim()
                                                                    + "' AND [PageNumber]=" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString().Trim()
                                                                    + " AND [ColumnName]='" + e.ColumnName + "'");
      // A column with no settings row gets no handling at all, and the last-update position is not
      // recorded either.
      if (_RowsWithColumnProperties.Length == 0)
      {
        return;
      }

      // The cell position is stored before the combo settings are checked, so it is kept even when
      // the method returns at the next check. Three indexes are saved: the source-table row, the
      // column and the visible grid row.
      WizardVariablesAndTablesForShow.Rows[e.WizardID]["LastUpdateRowIndex"] = e.RowIndex;
      WizardVariablesAndTablesForShow.Rows[e.WizardID]["LastUpdateColIndex"] = e.ColumnIndex;
      WizardVariablesAndTablesForShow.Rows[e.WizardID]["LastUpdateGridRowIndex"] = e.GridRowIndex;

      // Same key as the column-settings lookup, run against the combo-values table.
      _RowsWithComboButtonValues = WizardTableComboValues.Select("[TableName]='" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString().Trim()
                                                                    + "' AND [PageNumber]=" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString().Trim()
                                                                    + " AND [ColumnName]='" + e.ColumnName + "'");
      // A column with settings but no combo configuration stops here, after its position has been
      // saved.
      if (_RowsWithComboButtonValues.Length == 0)
      {
        return;
      }
      // The filter text is handed to the picker forms unchanged. The generic view branch reads the
      // same column again on its own.
      _FilterValue = _RowsWithComboButtonValues[0]["FilterForWizardObject"].ToString();
      _ColumnNameForSaveValue = _RowsWithComboButtonValues[0]["ColumnNameForSaveIDValue"].ToString();
      // The stored flag is text. GetBooleanValue turns it into a bool before the multi-row
      // branches test it.
      _MultySelectionAddsNewRows = MyORIS_Tools.GetBooleanValue(_RowsWithComboButtonValues[0]["MultySelectionAddsNewRows"].ToString());
      // If either lookup below throws, the empty catch lets the method go on with _MyType still
      // "".
      try 
      {
        // A configured save column means the type comes from the grid's own data. Otherwise it is
        // looked up by the cell text.
        if (_ColumnNameForSaveValue != "")
        {
          // Uses e.RowIndex as an index into the grid's SourceDataTable rows, not e.GridRowIndex.
          // It reads whatever the save column currently holds for the clicked row.
          _MyType = this.oucTablePrompt[e.WizardTableID].dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][_ColumnNameForSaveValue].ToString();
        }
        else
        {
         // Looks up the OA_AccountsID whose Account equals the trimmed cell text. Single quotes
         // are doubled and the literal is N-prefixed, so the text A'1 becomes N'A''1'. Both the CE
         // and the server connection are passed along with the timeout, and GetValue decides which
         // one to use.
         _MyType = MyORIS_Tools.GetValue("[OA_AccountsID]"
                            , "[OA_Accounts]"
                            , "WHERE [Account]=N'" + e.CellTextBox.Text.Trim().Replace("'", "''") + "'"
                            , this.ActiveDatabase.DBCeConnection
                            , this.ActiveDatabase.DBConnection
                            , this.ActiveDatabase.CommandTimeout
                            , null, null);
        }
      }      
      catch {}
      
      //-------------Raise Buton Clic
      if (_RowsWithComboButtonValues[0]["RaiseButtonClickEvent"].ToString() == "True")
      {
        // Reached when RaiseButtonClickEvent is exactly the text "True". No picker opens in this
        // case. The grid is refreshed and focus is kept on the clicked column, then a status event
        // names the button click.
        this.oucTablePrompt[e.WizardTableID].dataTreeGridView1.Refresh();
        this.oucTablePrompt[e.WizardTableID].dataTreeGridView1.CurrentColumnIndex = e.ColumnIndex;
        // Parses the stored page number and adds one, so page 2 reports 3. A non-numeric value
        // makes int.Parse throw here, outside the try block.
        int _WizardPageNumber = int.Parse(WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()) + 1;
        // Joins Objectype, VariableName, column, the literal ButtonClick and the next page number
        // with colons. For Objectype "Table", VariableName "Lines", column "Account" and page 2
        // this gives Table:Lines:Account:ButtonClick:3.
        string _WizardObjectID =  WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString()
                                + ":" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString()
                                + ":" + e.ColumnName
                                + ":ButtonClick:"
                                + _WizardPageNumber.ToString();
        ProgressEventArgs evt = new ProgressEventArgs(_WizardObjectID);
        // Listeners of OnUpdateStatus receive the form as sender and the object ID inside
        // ProgressEventArgs.
        OnUpdateStatus(this, evt);
        // Finish is set for the caller. The early return below skips the page-advance block at the
        // end, which would otherwise send a second ID without the ButtonClick segment.
        e.Finish = true;

        return;

      }

      //-------------Accounts----------------------------
      switch (_RowsWithComboButtonValues[0]["WizardObjectName"].ToString().Trim()) 
      {
        // Every picker case below follows one pattern. Show the form modally, act only on OK, then
        // either fill several rows (flag set and more than one ID) or put one record's display
        // value and ID into the clicked cell. The cases differ only in the form, the business
        // object, how it loads a record and the property shown.
        case "Account":
          // The form opens in wizard mode with the type and filter worked out above. The two
          // trailing true arguments are passed as they are.
          FormAccounts _FormAccounts = new FormAccounts(OAFormShowModeENUM.Wizard, ActiveDatabase, this.MyORIS_Interface, _MyType, _FilterValue, "", true, true);
          // Cancelling or closing the dialog leaves the cell unchanged and Finish untouched.
          if (_FormAccounts.ShowDialog() == DialogResult.OK)
          {   
            // MyAccount is shared with the Balances case. Whichever runs first creates it.
            if (MyAccount == null) MyAccount = new Account();            
            // Split always returns at least one element. An empty SelectedIDs gives one empty
            // entry, and "12,15,20" gives three.
            _IDs = _FormAccounts.SelectedIDs.Split(new char[] { ',' });
            // Both conditions are needed. With the flag off, or with a single ID, the else branch
            // uses SelectedID, even if several IDs were ticked.
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              // i is passed as a row offset from e.GridRowIndex, so three IDs fill offsets 0, 1
              // and 2. The one MyAccount instance is reloaded on each pass, so its values must be
              // read before the next GetByID.
              for (int i = 0; i < _IDs.Length; i++)
	             {
		              MyAccount.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                  // Passes the account number as the display value and the raw ID string as the
                  // value for the save column.
                  SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyAccount.AccountNumber, _IDs[i]);
	             }
              // Finish lets the block after the switch advance the page when RaiseEnterEvent is
              // "True".
              e.Finish = true;
            }
            else
            {
              // Only a positive ID is applied, so zero or a negative value leaves the cell as it
              // was.
              if (_FormAccounts.SelectedID > 0) 
              {
                MyAccount.GetByID(_FormAccounts.SelectedID, ActiveDatabase);
                // Writes the cell only when the database object reports no errors after the load.
                // Account and Balances are the only cases with this check.
                if (ActiveDatabase.ErrorsCount() == 0)
                {
                  // The text shows the account number, while the tag carries the numeric ID for
                  // saving.
                  e.CellTextBox.Text = MyAccount.AccountNumber;
                  // Takes the ID from the loaded account rather than from the picker. When the
                  // load succeeds both hold the same value.
                  e.TagValue = MyAccount.ID.ToString();
                }
              }
            }
          }
          break;

        //-------------Banks----------------------------
        case "Banks":
          // This form takes a single trailing true, unlike the Account form's two. No business
          // object is kept for banks.
          FormBanks _FormBanks = new FormBanks(OAFormShowModeENUM.Wizard, ActiveDatabase, this.MyORIS_Interface, _MyType, _FilterValue, "", true);
          if (_FormBanks.ShowDialog() == DialogResult.OK)
          {
            // Same comma split as above. Each entry is later put straight into the lookup
            // condition text.
            _IDs = _FormBanks.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                // The bank Code is read with a direct GetValue query on OA_Banks by ID. Here the
                // six-argument overload is used, without the two trailing nulls of the account
                // lookup.
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyORIS_Tools.GetValue("Code", "OA_Banks", "OA_BanksID=" + _IDs[i], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout), _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormBanks.SelectedID > 0)
              {
                // Single selection reads the Code the same way, using SelectedID in place of a
                // split entry.
                e.CellTextBox.Text = MyORIS_Tools.GetValue("Code", "OA_Banks", "OA_BanksID=" + _FormBanks.SelectedID, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
                e.TagValue = _FormBanks.SelectedID.ToString();
              }
            }
          }
          break;

        //-------------CashFlowAccounts----------------------------
        case "CashFlowAccounts":
          // Cash-flow accounts show their Account property in the cell.
          FormCashFlowAccounts _FormCashFlowAccounts = new FormCashFlowAccounts(OAFormShowModeENUM.Wizard, ActiveDatabase, this.MyORIS_Interface, _MyType, _FilterValue, "");
          if (_FormCashFlowAccounts.ShowDialog() == DialogResult.OK)
          {
            // Created on first use and kept for later clicks.
            if (MyCashflowAccounts == null) MyCashflowAccounts = new CashflowAccounts();
            _IDs = _FormCashFlowAccounts.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                // IDs are converted with GetIntValue before loading. The shared instance is
                // overwritten on each pass.
                MyCashflowAccounts.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyCashflowAccounts.Account, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormCashFlowAccounts.SelectedID > 0)
              {
                MyCashflowAccounts.GetByID(_FormCashFlowAccounts.SelectedID, ActiveDatabase);
                // The cell shows the Account value of the loaded record, and the tag below keeps
                // the picker's ID.
                e.CellTextBox.Text = MyCashflowAccounts.Account;
                e.TagValue = _FormCashFlowAccounts.SelectedID.ToString();
              }
            }
          }
          break;

               

        //-------------Cashflow Categories----------------------------
        case "CashflowCategories":
          // Cash-flow categories display their CashflowAbridgment.
          FormCashflowCategories _FormCashflowCategories = new FormCashflowCategories(OAFormShowModeENUM.Wizard, ActiveDatabase, this.MyORIS_Interface, _MyType, _FilterValue, "", true, true);
          if (_FormCashflowCategories.ShowDialog() == DialogResult.OK)
          {
            if (MyCashflowCategories == null) MyCashflowCategories = new CashflowCategories();
            _IDs = _FormCashflowCategories.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                // Loads each category in turn and writes its abridgment to successive rows.
                MyCashflowCategories.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyCashflowCategories.CashflowAbridgment, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormCashflowCategories.SelectedID > 0)
              {
                // The instance was already created when the dialog returned OK, so this second
                // check finds it set.
                if (MyCashflowCategories == null) MyCashflowCategories = new CashflowCategories();
                MyCashflowCategories.GetByID(_FormCashflowCategories.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyCashflowCategories.CashflowAbridgment;
                e.TagValue = _FormCashflowCategories.SelectedID.ToString();
              }
            }
          }
          break;

          //-------------Comments---------------------------------
        case "Comments":
          // Comment records show their Comment text.
          FormComments _FormComments = new FormComments(OAFormShowModeENUM.Wizard, ActiveDatabase, this.MyORIS_Interface, _MyType, _FilterValue, "");
          if (_FormComments.ShowDialog() == DialogResult.OK)
          {
            if (MyComments == null) MyComments = new Comments();
            _IDs = _FormComments.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                // Each pass replaces the loaded comment before SetFiledValues reads its text.
                MyComments.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyComments.Comment, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormComments.SelectedID > 0)
              {
                MyComments.GetByID(_FormComments.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyComments.Comment;
                e.TagValue = _FormComments.SelectedID.ToString();
              }
            }
          }
          break;          
        //----------------City-------------------------
        case "City":
          // Cities show their Name.
          FormCity _FormCity = new FormCity(OAFormShowModeENUM.Wizard, ActiveDatabase, this.MyORIS_Interface, _MyType, _FilterValue, "");
          if (_FormCity.ShowDialog() == DialogResult.OK)
          {
            if (MyCity == null) MyCity = new City();
            _IDs = _FormCity.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                // Loads each selected city by ID and writes its name to the row at offset i.
                MyCity.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyCity.Name, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormCity.SelectedID > 0)
              {
                MyCity.GetByID(_FormCity.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyCity.Name;
                e.TagValue = _FormCity.SelectedID.ToString();
              }
            }
          }
          break;
          //-------------CostCentre----------------------
        case "CostCentre":
          // Cost centres pass two trailing true arguments and show CostCentreName.
          FormCostCentre _FormCostCentre = new FormCostCentre(OAFormShowModeENUM.Wizard, ActiveDatabase, this.MyORIS_Interface, _MyType, _FilterValue, "", true, true);
          if (_FormCostCentre.ShowDialog() == DialogResult.OK)
          {
            if (MyCostCentre == null) MyCostCentre = new CostCentre();
            _IDs = _FormCostCentre.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                // Same multi-row fill, using CostCentreName as the display value.
                MyCostCentre.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyCostCentre.CostCentreName, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormCostCentre.SelectedID > 0)
              {
                MyCostCentre.GetByID(_FormCostCentre.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyCostCentre.CostCentreName;
                e.TagValue = _FormCostCentre.SelectedID.ToString();
              }
            }
          }
          break;
          //-------------CostCentreGroup----------------------
        case "CostCentreGroup":
          // Cost centre groups show their Name.
          FormCostCentreGroup _FormCostCentreGroup = new FormCostCentreGroup(OAFormShowModeENUM.Wizard, ActiveDatabase, this.MyORIS_Interface, _MyType, _FilterValue, "");
          if (_FormCostCentreGroup.ShowDialog() == DialogResult.OK)
          {
            if (MyCostCentreGroup == null) MyCostCentreGroup = new CostCentreGroup();
            _IDs = _FormCostCentreGroup.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                MyCostCentreGroup.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyCostCentreGroup.Name, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormCostCentreGroup.SelectedID > 0)
              {
                MyCostCentreGroup.GetByID(_FormCostCentreGroup.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyCostCentreGroup.Name;
                e.TagValue = _FormCostCentreGroup.SelectedID.ToString();
              }
            }
          }
          break;
          //-----------CostUnit--------------------
        case "CostUnit":
          // Cost units show their CostUnitCode.
          FormCostUnit _FormCostUnit = new FormCostUnit(OAFormShowModeENUM.Wizard, ActiveDatabase, this.MyORIS_Interface, _MyType, _FilterValue, "");
          if (_FormCostUnit.ShowDialog() == DialogResult.OK)
          {
            if (MyCostUnit == null) MyCostUnit = new CostUnit();
            _IDs = _FormCostUnit.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                MyCostUnit.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyCostUnit.CostUnitCode, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormCostUnit.SelectedID > 0)
              {
                MyCostUnit.GetByID(_FormCostUnit.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyCostUnit.CostUnitCode;
                e.TagValue = _FormCostUnit.SelectedID.ToString();
              }
            }
          }
          break;
          //------------- Country ----------------------
        case "Country":
          // Countries show their Name.
          FormCountry _FormCountry = new FormCountry(OAFormShowModeENUM.Wizard, ActiveDatabase, this.MyORIS_Interface, _MyType, _FilterValue, "");
          if (_FormCountry.ShowDialog() == DialogResult.OK)
          {
            if (MyCountry == null) MyCountry = new Country();
            _IDs = _FormCountry.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                MyCountry.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyCountry.Name, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormCountry.SelectedID > 0)
              {
                MyCountry.GetByID(_FormCountry.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyCountry.Name;
                e.TagValue = _FormCountry.SelectedID.ToString();
              }
            }
          }
          break;
          //------------- Currency ---------------------------------
        case "Currency":
          // A new DPCCstruct dated now is handed to the currency picker. Its Date is reused for
          // the single-selection load.
          GalmeBex.DPCCstruct _Structure = new GalmeBex.DPCCstruct();
          _Structure.Date = DateTime.Now;
          FormCurrencies _FormCurrencies = new FormCurrencies(OAFormShowModeENUM.Wizard, ActiveDatabase, this.MyORIS_Interface, _Structure, _MyType, _FilterValue, "");
          if (_FormCurrencies.ShowDialog() == DialogResult.OK)
          {
            // Currency loads take a date as well as an ID.
            if (MyCurrency == null) MyCurrency = new Currency();
            _IDs = _FormCurrencies.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                // The multi-row path reads DateTime.Now for every record. The single path instead
                // uses the date fixed before the dialog opened.
                MyCurrency.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), DateTime.Now, ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyCurrency.Currency_, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormCurrencies.SelectedID > 0)
              {
                // Loads using the date captured in _Structure, so the record is read as of the
                // moment the picker was opened.
                MyCurrency.GetByID(_FormCurrencies.SelectedID, _Structure.Date, ActiveDatabase);
                // Currency_ is the displayed property.
                e.CellTextBox.Text = MyCurrency.Currency_;
                e.TagValue = _FormCurrencies.SelectedID.ToString();
              }
            }
          }
          break;

          //----------------------- DebitorCreditor ----------------------------
        case "DebitorCreditor":
          // Debtor/creditor records show their Code.
          FormDebitorCreditors _FormDebitorCreditos = new FormDebitorCreditors(OAFormShowModeENUM.Wizard
                          , ActiveDatabase
                          , this.MyORIS_Interface
                          , _MyType
                          , _FilterValue
                          , ""); 
          if (_FormDebitorCreditos.ShowDialog() == DialogResult.OK)
          {
            if (MyDebitorCreditor == null) MyDebitorCreditor = new DebitorCreditor();
            _IDs = _FormDebitorCreditos.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                // Each selected partner is loaded and its Code written to the next row.
                MyDebitorCreditor.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyDebitorCreditor.Code, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormDebitorCreditos.SelectedID > 0)
              {
                MyDebitorCreditor.GetByID(_FormDebitorCreditos.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyDebitorCreditor.Code;
                e.TagValue = _FormDebitorCreditos.SelectedID.ToString();
              }
            }
          }
          break;

        //--------------- Departments ------------------------
        case "Departments":
          // Departments show DepartmentName.
          FormDepartments _FormDepartments = new FormDepartments(OAFormShowModeENUM.Wizard
                                                                , ActiveDatabase
                                                                , this.MyORIS_Interface
                                                                , _MyType
                                                                , _FilterValue
                                                                , ""); 
          if (_FormDepartments.ShowDialog() == DialogResult.OK)
          {
            if (MyDepartments == null) MyDepartments = new Departments();
            _IDs = _FormDepartments.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                MyDepartments.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyDepartments.DepartmentName, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormDepartments.SelectedID > 0)
              {
                MyDepartments.GetByID(_FormDepartments.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyDepartments.DepartmentName;
                e.TagValue = _FormDepartments.SelectedID.ToString();
              }
            }
          }
          break;
          //--------------- EmployeeDepartment ------------------------
        case "EmployeeDepartment":
          // Employee departments load through Get rather than GetByID.
          FormEmployeeDepartment _FormEmployeeDepartment = new FormEmployeeDepartment(OAFormShowModeENUM.Wizard
                                                                , ActiveDatabase
                                                                , this.MyORIS_Interface
                                                                , _MyType
                                                                , _FilterValue
                                                                , ""); 
          if (_FormEmployeeDepartment.ShowDialog() == DialogResult.OK)
          {
            if (MyEmployeeDepartment == null) MyEmployeeDepartment = new EmployeeDepartment();
            _IDs = _FormEmployeeDepartment.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                // Get is called with the converted ID, and Name becomes the row's display value.
                MyEmployeeDepartment.Get(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyEmployeeDepartment.Name, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormEmployeeDepartment.SelectedID > 0)
              {
                MyEmployeeDepartment.Get(_FormEmployeeDepartment.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyEmployeeDepartment.Name;
                e.TagValue = _FormEmployeeDepartment.SelectedID.ToString();
              }
            }
          }
          break;
          //--------------- Gender ------------------------
        case "Gender":
          // Genders also load through Get and show their Name.
          FormGender _FormGender = new FormGender(OAFormShowModeENUM.Wizard
                                                                , ActiveDatabase
                                                                , this.MyORIS_Interface
                                                                , _MyType
                                                                , _FilterValue
                                                                , ""); 
          if (_FormGender.ShowDialog() == DialogResult.OK)
          {
            if (MyGender == null) MyGender = new Gender();
            _IDs = _FormGender.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                MyGender.Get(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyGender.Name, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormGender.SelectedID > 0)
              {
                MyGender.Get(_FormGender.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyGender.Name;
                e.TagValue = _FormGender.SelectedID.ToString();
              }
            }
          }
          break;
          //--------------- Employee ------------------------
        case "Employee":
          // Employees show IdentityNumber.
          FormEmployee _FormEmployee = new FormEmployee(OAFormShowModeENUM.Wizard
                                                                , ActiveDatabase
                                                                , this.MyORIS_Interface
                                                                , _MyType
                                                                , _FilterValue
                                                                , ""); 
          if (_FormEmployee.ShowDialog() == DialogResult.OK)
          {
            if (MyEmployee == null) MyEmployee = new Employee();
            _IDs = _FormEmployee.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                // The multi-row path loads with GetByID.
                MyEmployee.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyEmployee.IdentityNumber, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormEmployee.SelectedID > 0)
              {
                // The single path loads with Get, not the GetByID used in the loop above.
                MyEmployee.Get(_FormEmployee.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyEmployee.IdentityNumber;
                e.TagValue = _FormEmployee.SelectedID.ToString();
              }
            }
          }
          break;
          //--------------- Items ------------------------
        case "Item":
          // Items show their Code. MyItem is shared with the ItemsBalances case.
          FormItems _FormItems = new FormItems(OAFormShowModeENUM.Wizard
                                                                , ActiveDatabase
                                                                , this.MyORIS_Interface
                                                                , _MyType
                                                                , _FilterValue
                                                                , ""); 
          if (_FormItems.ShowDialog() == DialogResult.OK)
          {
            if (MyItem == null) MyItem = new Item();
            _IDs = _FormItems.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                MyItem.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyItem.Code, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormItems.SelectedID > 0)
              {
                MyItem.GetByID(_FormItems.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyItem.Code;
                e.TagValue = _FormItems.SelectedID.ToString();
              }
            }
          }
          break;        
          //--------------- Items balances ------------------------
        case "ItemsBalances":
          // Unlike the other pickers, this one gets no _FilterValue. Its filter is an XML block
          // built from the cell text, which searches item names containing that text with no close
          // date. For the SQL condition, single quotes are doubled before SecurityElement.Escape
          // makes the text fit inside an XML attribute. FieldTag gets the escaped text without
          // quote doubling. The next argument lists the columns the form shows.
          FormItemsBalances _FormItemBalances = new FormItemsBalances(OAFormShowModeENUM.Wizard
                                                                , ActiveDatabase
                                                                , this.MyORIS_Interface
                                                                , this.BO_DPCC.Structure
                                                                , _MyType
                                                                , @"<MainInfo SQL_WHERESring=""UPPER([ViewOA_Items].[Name]) LIKE N'%" + System.Security.SecurityElement.Escape(e.CellTextBox.Text.Trim().Replace("'", "''")) + @"%' &#xA; AND [ViewOA_Items].[Close date] Is null "" SQL_WHEREManual=""False"" AdditionalFilter="""">  <Fields>    <Field FieldName=""Name"">      <CriteriaPart Criteria=""Contains"" FieldValue=""F"" FieldTag=""" + System.Security.SecurityElement.Escape(e.CellTextBox.Text.Trim()) + @""" OrAnd="""" />    </Field>    <Field FieldName=""Close date"">      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />    </Field>  </Fields></MainInfo>", "[Name],[Manufacturer],[Date of expiration]"
                                                                , true
                                                                , false
                                                                , false);
          // The result is read like a plain item pick, into the shared MyItem.
          if (_FormItemBalances.ShowDialog() == DialogResult.OK)
          {
            if (MyItem == null) MyItem = new Item();
            _IDs = _FormItemBalances.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                // Each ID from the balances picker is loaded as an Item, and its Code is written
                // to the row.
                MyItem.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyItem.Code, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormItemBalances.SelectedID > 0)
              {
                MyItem.GetByID(_FormItemBalances.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyItem.Code;
                e.TagValue = _FormItemBalances.SelectedID.ToString();
              }
            }
          }
          break;          
          //---------------Account Balances------------------ 
        case "Balances":
          // Account balances use BO_DPCC.Structure and the shared MyAccount, so the cell gets an
          // account number as in the Account case.
          FormBalances _FormBalances = new FormBalances(OAFormShowModeENUM.Wizard
                                                                , ActiveDatabase
                                                                , this.MyORIS_Interface
                                                                , this.BO_DPCC.Structure
                                                                , _MyType
                                                                , _FilterValue
                                                                , ""
                                                                , true, true); 
          if (_FormBalances.ShowDialog() == DialogResult.OK)
          {
            if (MyAccount == null) MyAccount = new Account();
            _IDs = _FormBalances.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                // Same multi-row fill as the Account case, with AccountNumber per row.
                MyAccount.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyAccount.AccountNumber, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              // Single selection reads the first split entry instead of SelectedID. Split always
              // yields at least one entry, so this check always passes.
              if (_IDs.Length > 0)
              {
                // GetIntValue converts the first entry, which may be an empty string when nothing
                // was returned.
                MyAccount.GetByID(MyORIS_Tools.GetIntValue(_IDs[0]), ActiveDatabase);
                // As in the Account case, the cell is written only when the load reported no
                // errors.
                if (ActiveDatabase.ErrorsCount() == 0)
                {
                  e.CellTextBox.Text = MyAccount.AccountNumber;
                  e.TagValue = MyAccount.ID.ToString();
                }
              }
            }
          }
          break;          
          //-------------- ItemGroup -----------------
        case "ItemGroup":
          // Item groups display ItemCPVCode.
          FormItemGroup _FormItemGroup = new FormItemGroup(OAFormShowModeENUM.Wizard
                                                                , ActiveDatabase
                                                                , this.MyORIS_Interface
                                                                , _MyType
                                                                , _FilterValue
                                                                , ""); 
          if (_FormItemGroup.ShowDialog() == DialogResult.OK)
          {
            if (MyItemGroup == null) MyItemGroup = new ItemGroup();
            _IDs = _FormItemGroup.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                MyItemGroup.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyItemGroup.ItemCPVCode, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormItemGroup.SelectedID > 0)
              {
                MyItemGroup.GetByID(_FormItemGroup.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyItemGroup.ItemCPVCode;
                e.TagValue = _FormItemGroup.SelectedID.ToString();
              }
            }
          }
          break;
          //---------------ManufuctiringExecutionOrder------------------ 
        case "ManufacturingExecutionOrder":
          // Manufacturing execution orders display their DocumentNumber, turned into text.
          FormManufacturingExecutionOrder _FormManufacturingExecutionOrder = new FormManufacturingExecutionOrder(OAFormShowModeENUM.Wizard
                                                                , ActiveDatabase
                                                                , this.MyORIS_Interface
                                                                , _MyType
                                                                , _FilterValue
                                                                , ""); 
          if (_FormManufacturingExecutionOrder.ShowDialog() == DialogResult.OK)
          {
            if (MyManufacturingExecutionOrder == null) MyManufacturingExecutionOrder = new ManufacturingExecutionOrder();
            _IDs = _FormManufacturingExecutionOrder.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                MyManufacturingExecutionOrder.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                // DocumentNumber is converted with ToString before it is handed to SetFiledValues.
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyManufacturingExecutionOrder.DocumentNumber.ToString(), _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormManufacturingExecutionOrder.SelectedID > 0)
              {
                MyManufacturingExecutionOrder.GetByID(_FormManufacturingExecutionOrder.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyManufacturingExecutionOrder.DocumentNumber.ToString();
                e.TagValue = _FormManufacturingExecutionOrder.SelectedID.ToString();
              }
            }
          }
          break;
          //---------------Manufacturers------------------ 
        case "Manufacturers":
          // Manufacturers show their Name.
          FormManufacturers _FormManufacturers = new FormManufacturers(OAFormShowModeENUM.Wizard
                                                                , ActiveDatabase
                                                                , this.MyORIS_Interface
                                                                , _MyType
                                                                , _FilterValue
                                                                , ""); 
          if (_FormManufacturers.ShowDialog() == DialogResult.OK)
          {
            if (MyManufacturers == null) MyManufacturers = new Manufacturers();
            _IDs = _FormManufacturers.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                MyManufacturers.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyManufacturers.Name, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormManufacturers.SelectedID > 0)
              {
                MyManufacturers.GetByID(_FormManufacturers.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyManufacturers.Name;
                e.TagValue = _FormManufacturers.SelectedID.ToString();
              }
            }
          }
          break;          
        //---------------------DebitorCreditorGroup ----------------------------
        case "DebitorCreditorGroup":
          // Debtor/creditor groups show their Name.
          FormDebitorCreditorGroup _FormDebitorCreditGroup = new FormDebitorCreditorGroup(OAFormShowModeENUM.Wizard
                                                    , ActiveDatabase
                                                    , this.MyORIS_Interface
                                                    , _MyType
                                                    , _FilterValue
                                                    , ""); 
          if (_FormDebitorCreditGroup.ShowDialog() == DialogResult.OK)
          {
            if (MyDebitorCreditorGroup == null) MyDebitorCreditorGroup = new DebitorCreditorGroup();
            _IDs = _FormDebitorCreditGroup.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++) 
              {
                MyDebitorCreditorGroup.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyDebitorCreditorGroup.Name, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormDebitorCreditGroup.SelectedID > 0)
              {
                MyDebitorCreditorGroup.GetByID(_FormDebitorCreditGroup.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyDebitorCreditorGroup.Name;
                e.TagValue = _FormDebitorCreditGroup.SelectedID.ToString();
              }
            }
          }
          break;
          //----------- Organization -------------------- 
      case "Organization":
          // Organizations show their Code.
          FormOrganizations _FormOrganization = new FormOrganizations(OAFormShowModeENUM.Wizard
                                                                , ActiveDatabase
                                                                , this.MyORIS_Interface
                                                                , _MyType
                                                                , _FilterValue
                                                                , ""); 
          if (_FormOrganization.ShowDialog() == DialogResult.OK)
          {
            if (MyOrganization == null) MyOrganization = new Organization();
            _IDs = _FormOrganization.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++) 
              {
                MyOrganization.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyOrganization.Code, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormOrganization.SelectedID > 0)
              {
                MyOrganization.GetByID(_FormOrganization.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyOrganization.Code;
                e.TagValue = _FormOrganization.SelectedID.ToString();
              }
            }
          }
          break;
          //-------------------Person------------------------------
        case "Person":
          // Persons show their Code.
          FormPerson _FormPerson = new FormPerson(OAFormShowModeENUM.Wizard
                                                  , ActiveDatabase
                                                  , this.MyORIS_Interface
                                                  , _MyType
                                                  , _FilterValue
                                                  , ""); 
          if (_FormPerson.ShowDialog() == DialogResult.OK)
          {
            if (MyPerson == null) MyPerson = new Person();
            _IDs = _FormPerson.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++) 
              {
                MyPerson.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyPerson.Code, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormPerson.SelectedID > 0)
              {
                MyPerson.GetByID(_FormPerson.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyPerson.Code;
                e.TagValue = _FormPerson.SelectedID.ToString();
              }
            }
          }
          break;
          //------------------- Stock units ---------------------------
      case "StockUnits":
          // Stock units show their Unit.
          FormStockUnits _FormStockUnits = new FormStockUnits(OAFormShowModeENUM.Wizard
                                                  , ActiveDatabase
                                                  , this.MyORIS_Interface
                                                  , _MyType
                                                  , _FilterValue
                                                  , ""); 
          if (_FormStockUnits.ShowDialog() == DialogResult.OK)
          {
            if (MyStockUnits == null) MyStockUnits = new StockUnits();
            _IDs = _FormStockUnits.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++) 
              {
                MyStockUnits.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyStockUnits.Unit, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormStockUnits.SelectedID > 0)
              {
                MyStockUnits.GetByID(_FormStockUnits.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyStockUnits.Unit;
                e.TagValue = _FormStockUnits.SelectedID.ToString();
              }
            }
          }
          break;
          //--------------- TransactionTypes ------------------------
        case "TransactionTypes":
          // Transaction types load through Get and show their GUID property.
          FormTransactionTypes _FormTransactionTypes = new FormTransactionTypes(OAFormShowModeENUM.Wizard
                                                                , ActiveDatabase
                                                                , this.MyORIS_Interface
                                                                , _MyType
                                                                , _FilterValue
                                                                , ""); 
          if (_FormTransactionTypes.ShowDialog() == DialogResult.OK)
          {
            if (MyTransactionTypes == null) MyTransactionTypes = new TransactionTypes();
            _IDs = _FormTransactionTypes.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                // Each row receives the type's GUID as its display text and the raw ID for the
                // save column.
                MyTransactionTypes.Get(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyTransactionTypes.GUID, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormTransactionTypes.SelectedID > 0)
              {
                MyTransactionTypes.Get(_FormTransactionTypes.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyTransactionTypes.GUID;
                e.TagValue = _FormTransactionTypes.SelectedID.ToString();
              }
            }
          }
          break;
          //-------------Users----------------------------
        case "Users":
          // Users show their UserName.
          FormUsers _FormUsers = new FormUsers(OAFormShowModeENUM.Wizard
                                                                , ActiveDatabase
                                                                , this.MyORIS_Interface
                                                                , _MyType
                                                                , _FilterValue
                                                                , ""); 
          if (_FormUsers.ShowDialog() == DialogResult.OK)
          {
            if (MyUsers == null) MyUsers = new Users();
            _IDs = _FormUsers.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                MyUsers.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyUsers.UserName, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormUsers.SelectedID > 0)
              {
                MyUsers.GetByID(_FormUsers.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyUsers.UserName;
                e.TagValue = _FormUsers.SelectedID.ToString();
              }
            }
          }
          break;
          //-------------Vehicles----------------------
        case "Vehicles":
          // The vehicles form takes one trailing true argument. Vehicles show their Number.
          FormVehicles _FormVehicles = new FormVehicles(OAFormShowModeENUM.Wizard
                                                                , ActiveDatabase
                                                                , this.MyORIS_Interface
                                                                , _MyType
                                                                , _FilterValue
                                                                , ""
                                                                , true);
          if (_FormVehicles.ShowDialog() == DialogResult.OK)
          {
            if (MyVehicles == null) MyVehicles = new Vehicles();
            _IDs = _FormVehicles.SelectedIDs.Split(new char[] { ',' });
            if ((_MultySelectionAddsNewRows) && (_IDs.Length > 1))
            {
              for (int i = 0; i < _IDs.Length; i++)
              {
                MyVehicles.GetByID(MyORIS_Tools.GetIntValue(_IDs[i]), ActiveDatabase);
                SetFiledValues(i, e.WizardTableID, e.GridRowIndex, e.ColumnName, _ColumnNameForSaveValue, MyVehicles.Number, _IDs[i]);
              }
              e.Finish = true;
            }
            else
            {
              if (_FormVehicles.SelectedID > 0)
              {
                MyVehicles.GetByID(_FormVehicles.SelectedID, ActiveDatabase);
                e.CellTextBox.Text = MyVehicles.Number;
                e.TagValue = _FormVehicles.SelectedID.ToString();
              }
            }
          }
          break;

          //----------------Starting the Form for View Select -------------
        case "ComboButton":
          // The generic branch shows any configured view instead of a fixed entity form. The combo
          // settings supply the view name, ID field name, filter and update macro. The caption is
          // the column header text, or the column name when the header is blank. _MyType is not
          // passed here.
          FormViewBrows _FormViewBrows = new FormViewBrows(OAFormShowModeENUM.Wizard
                      , ActiveDatabase
                      , MyORIS_Interface
                      , true
                      , _RowsWithComboButtonValues[0]["ViewName"].ToString()
                      , "JaldaDor"
                      , _RowsWithColumnProperties[0]["ColumnHeaderText"].ToString().Trim() == "" ? _RowsWithColumnProperties[0]["ColumnName"].ToString() : _RowsWithColumnProperties[0]["ColumnHeaderText"].ToString()
                      , ""
                      , _RowsWithComboButtonValues[0]["FilterForWizardObject"].ToString()
                      , ""
                      , _RowsWithComboButtonValues[0]["IDFieldName"].ToString()
                      , _RowsWithComboButtonValues[0]["MacroForUpdate"].ToString());
          if (_FormViewBrows.ShowDialog() == DialogResult.OK)
          {
            // There is no multi-row path here, so only the single SelectedID is used, and only
            // when it is positive.
            if (_FormViewBrows.SelectedID > 0)
            {
                // Filled by GetComboButtonValues through ref parameters.
                string _CurrentTextValue = "";
                string _CurrentTagValue = "";
                // Reads the fields listed in TextBoxFieldNames from the configured view for the
                // selected ID, and the text to show comes back in _CurrentTextValue.
                GetComboButtonValues( _RowsWithComboButtonValues[0]["ViewName"].ToString()
                       , _RowsWithComboButtonValues[0]["IDFieldName"].ToString()
                       , _FormViewBrows.SelectedID.ToString()
                       , _RowsWithComboButtonValues[0]["TextBoxFieldNames"].ToString()
                       ,""
                       , ref _CurrentTextValue
                       , ref _CurrentTagValue);
                // The cell shows the text assembled from the view's fields.
                e.CellTextBox.Text = _CurrentTextValue;
                // The tag is set from SelectedID, so the tag value returned by
                // GetComboButtonValues is not used.
                e.TagValue = _FormViewBrows.SelectedID.ToString();
            }
          }
          break;

        // Any WizardObjectName not matched above opens no picker.
        default:
          // Even with nothing selected, a RaiseEnterEvent of "True" marks the click finished, so
          // the block below moves the wizard on.
          if (_RowsWithColumnProperties[0]["RaiseEnterEvent"].ToString() == "True")
          {
            e.Finish = true;
          }
          break;
       }
      
      
      // Both conditions must hold. None of the single-selection branches set Finish, so they
      // advance the page here only if the caller already set it. The multi-row branches and the
      // default case do set it.
      if ((e.Finish) && (_RowsWithColumnProperties[0]["RaiseEnterEvent"].ToString() == "True")) 
      {
        // report that the current page is complete and jump to the next page.
        this.oucTablePrompt[e.WizardTableID].dataTreeGridView1.Refresh();
        // Focus returns to the clicked column after the refresh, as in the button-click path
        // above.
        this.oucTablePrompt[e.WizardTableID].dataTreeGridView1.CurrentColumnIndex = e.ColumnIndex;
        // Same page arithmetic as above: the stored page plus one.
        int _WizardPageNumber = int.Parse(WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()) + 1;
        // Same colon-joined ID as the button-click path but without the ButtonClick segment. For
        // the values used there this gives Table:Lines:Account:3.
        string _WizardObjectID =  WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString()
                                + ":" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString()
                                + ":" + e.ColumnName
                                + ":"
                                + _WizardPageNumber.ToString();
        // The object ID travels in ProgressEventArgs to the OnUpdateStatus listeners.
        ProgressEventArgs evt = new ProgressEventArgs(_WizardObjectID);
        // Listeners of OnUpdateStatus receive this ID as the signal that the current page is done.
        OnUpdateStatus(this, evt);
      }
  }  
}
}
