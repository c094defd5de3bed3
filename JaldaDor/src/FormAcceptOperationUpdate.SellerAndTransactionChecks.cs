/*
 * Handles the seller, cost centre, supplier address and receiver address pickers on the
 * accept-operation form, and checks and builds the accounting transaction for that operation. Each
 * picker handler follows the same event contract in three branches: fill the auto-complete list
 * from the typed text, open a modal selection form when the button is pressed, or commit or revert
 * on Enter, Tab or Escape. Every branch writes into the shared MyAcceptOperation object and then
 * redraws its fields. CheckInputsForTransaction should pass before CreateTransaction runs.
 * HideEntryObjects sets which transaction buttons and account pickers are enabled from the entry
 * count. ShowReflectionWarning keeps the warning label in step after edits.
 */
using System;
using System.Windows.Forms;
using System.Data;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;
using TreeGridViewLib;
using System.Reflection;
using Microsoft.Win32;
using System.Data.SqlServerCe;
using System.Data.SqlClient;

/////////////////////////////////////////////////////////////////////////////
/////////////               FormAcceptOperation                //////////////////////////
/////////////////////////////////////////////////////////////////////////////
namespace JaldaDor
{
    public partial class FormAcceptOperationUpdate : Form
    {
    /// <summary>
    /// Serves the seller combo: fills suggestions while typing, opens the debitor/creditor browser
    /// on button click, and commits or reverts the seller on Enter/Tab or Escape, offering a price
    /// recalculation when the seller's VAT type changes.
    /// </summary>
    private void oucComboButtonSellerCode_OUCComboButtonChanged(System.Object sender, VELVETRO.OUCComboButtonEventArgs e)
		{	
      int Counter;
      if (e.FillComboListValueNeeded)
      {
          // Starts from an empty list so suggestions from earlier keystrokes don't pile up.
          e.ComboList.Clear();
          // The filter matches codes that begin with the typed text or names that contain it, both
          // in upper case; typing "ab" lists code "AB12" and also any name holding "AB". The
          // result is capped at ComboButtonListItemsCount rows and sorted by [Code].
          if (!MyDebitorCreditor.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                                               "UPPER(" +
                                               "[ViewOA_DebitorCreditors].[Code]" +
                                               ") Like N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonSellerCode.textBox1.Text.ToUpper()) +
                                               "%' ESCAPE '╚'" +
                                               " OR UPPER(" +
                                               "[ViewOA_DebitorCreditors].[Name]" +
                                               ") Like N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonSellerCode.textBox1.Text.ToUpper()) +
                                               "%' ESCAPE '╚'",                  
                                               "[Code]", false))
          {
              // On a failed query the error is shown and the combo list is left empty.
              MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
              return;
          }
          // Each suggestion row holds the display text "Code - Name" (code "S01" and name "Acme"
          // give "S01 - Acme"), then the code, then the debitor/creditor ID as a string.
          for (Counter = 0; Counter < ListForBrows.Rows.Count; Counter++)
          {
              e.ComboList.Rows.Add(new object[] {ListForBrows.Rows[Counter]["Code"].ToString() + " - " + ListForBrows.Rows[Counter]["Name"].ToString(),
                                                 ListForBrows.Rows[Counter]["Code"].ToString(),
                                                 ListForBrows.Rows[Counter]["OA_DebitorCreditorID"].ToString()});
          }
          ShowReflectionWarning();
      }
      else     
      {
          if (e.ButtonClicked)
          {
              // Opens the browser modally with the current SellerID so it can start on the present
              // seller.
              FormDebitorCreditors FormObject = new FormDebitorCreditors(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                                                ActiveDatabase,
                                                MyDORVOTRO_Interface,
                                                MyAcceptOperation.SellerID.ToString(),
                                                "",
                                                "",
                                                true);
            
              if (FormObject.ShowDialog() == DialogResult.OK)
              {
                  // SelectedIDs is a comma-separated list of IDs; only the first one is used.
                  string[] SelectedCreditors = FormObject.SelectedIDs.Split(',');
            
                  if (SelectedCreditors.Length >= 0)
                  {
                      // find selected debitor-creditor 
                      if (MyDebitorCreditor.GetByID(int.Parse(SelectedCreditors[0]), ActiveDatabase, true))
                      {
                         // The VAT type is saved before the seller changes so the new value can be
                         // compared with it afterwards.
                         int OldVATType = MyAcceptOperation.DebitorCreditorVATType;
                         MyAcceptOperation.SellerID = MyDebitorCreditor.ID;
                         // SellerBeTaxedType reads DebitorCreditorVATType and the tax flags from
                         // MyAcceptOperation, so it has to run after SellerID is set.
                         SellerBeTaxedType();
                         // Tag keeps the seller ID as text; the Enter/Tab and Escape branches
                         // below read it and write it back.
                         oucComboButtonSellerCode.Tag = MyDebitorCreditor.ID.ToString();
                         ShowSellerInfo();
                         ShowReflectionWarning();
                         // offer to recalculate the item prices when the seller VAT type changed
                         if ((OldVATType != MyAcceptOperation.DebitorCreditorVATType) && (MyAcceptOperation.ItemsView.Rows.Count > 0))
                         {
                             DialogResult Answer = MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface,
                                "Attention!",
                                "Seller VAT type has been changed. Change the price to the items in the operation?",
                                "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Asterisk,
                                MessageBoxDefaultButton.Button1);
                             // Ignore is treated the same as Yes, so either answer recalculates
                             // the VAT rate.
                             if ((Answer == DialogResult.Yes) || (Answer == DialogResult.Ignore))
                             {
                                 MyAcceptOperation.RecalculateVATRate();
                             }
                         }
                         // Redraws the item grid so any recalculated prices show.
                         dataTreeGridViewItems.treeGridView1.Refresh();
                      }
                  }
              }
          }
          else
          {
              // Enter or Tab commits the seller whose ID is held in Tag; Escape restores the
              // stored seller.
              if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
              {
                  // Saved before the change for the same VAT-type comparison as in the button
                  // branch.
                  int OldVATType = MyAcceptOperation.DebitorCreditorVATType;
                  // get by id
                  if (oucComboButtonSellerCode.Tag != "")
                  {
                      // Tag holds the ID as text, which GetIntValue turns into the integer
                      // SellerID.
                      MyAcceptOperation.SellerID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonSellerCode.Tag);
                      SellerBeTaxedType();
                  }
                  else
                      MyAcceptOperation.SellerID = 0;

                  // Redraws both seller and supplier fields from MyAcceptOperation, replacing
                  // whatever text was typed.
                  ShowSellerInfo();
                  ShowReflectionWarning();
                  // offer to recalculate the item prices when the seller VAT type changed
                  if ((OldVATType != MyAcceptOperation.DebitorCreditorVATType) && (MyAcceptOperation.ItemsView.Rows.Count > 0))
                  {
                      DialogResult Answer = MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface,
                         "Attention!",
                         "Seller VAT type has been changed. Change the price to the items in the operation?",
                         "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName,
                         MessageBoxButtons.YesNo,
                         MessageBoxIcon.Asterisk,
                         MessageBoxDefaultButton.Button1);
                      if ((Answer == DialogResult.Yes) || (Answer == DialogResult.Ignore))
                      {
                          MyAcceptOperation.RecalculateVATRate();
                      }
                  }
                  dataTreeGridViewItems.treeGridView1.Refresh();
              }
              else if (e.PressedKey == Keys.Escape)
              {
                  // Escape discards the pending choice by putting Tag back to the committed
                  // SellerID and redrawing the committed values.
                  oucComboButtonSellerCode.Tag = MyAcceptOperation.SellerID.ToString();
                  ShowSellerInfo();
              }
          }
      }
    }

    /// <summary>
    /// Builds the seller tax text as the VAT type name, followed by "/Income tax" and "/Accumulated
    /// pension" when those flags are set.
    /// </summary>
    private void SellerBeTaxedType()
    {
        // VATTypes is indexed with an offset of one, so VAT type -1 reads entry 0 and type 0 reads
        // entry 1.
        textBoxSellerVATType.Text = VATTypes[MyAcceptOperation.DebitorCreditorVATType+1];
        if (MyAcceptOperation.SellerIncomeTax)
        {
            // Each extra tax part is translated and appended with a "/" separator, for example
            // "<VAT name>/Income tax/Accumulated pension" when both flags are on.
            textBoxSellerVATType.Text = textBoxSellerVATType.Text + "/" + MyVELVETRO_Tools.TranslateString("Income tax", MyDORVOTRO_Interface, "JaldaDor");
        }
        if (MyAcceptOperation.SellerAccumulatedPension)
        {
            textBoxSellerVATType.Text = textBoxSellerVATType.Text + "/" + MyVELVETRO_Tools.TranslateString("Accumulated pension", MyDORVOTRO_Interface, "JaldaDor");
        }
    }

    /// <summary>
    /// Copies the seller, supplier, supplier address and parent account values from
    /// MyAcceptOperation into the controls. Tags get the IDs so the key handlers can read them
    /// back.
    /// </summary>
    private void ShowSellerInfo()
    {
        oucComboButtonSellerCode.textBox1.Text = MyAcceptOperation.SellerCode;
        textBoxSellerName.Text = MyAcceptOperation.SellerName;
        oucComboButtonSupplierCode.textBox1.Text = MyAcceptOperation.SupplierCode;
        textBoxSupplierName.Text = MyAcceptOperation.SupplierName;
        // The supplier and address Tags are reset here as well, keeping them matched to the IDs
        // the Enter/Tab handlers commit.
        oucComboButtonSupplierCode.Tag = MyAcceptOperation.SupplierID.ToString();
        oucComboButtonSupplierAddress.textBox1.Text = MyAcceptOperation.SupplierAddress;
        oucComboButtonSupplierAddress.Tag = MyAcceptOperation.SupplierAddressID.ToString(); 
        oucComboButtonParentAccountForSeller.textBox1.Text = MyAcceptOperation.ParentAccountForSeller;
        // The parent account label takes the account [Name] found by OA_ParentAccountForSellerID
        // in [ViewOA_Accounts]; GetStringValue turns the returned value into the label text.
        LabelParentAccountForSupplier.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyAcceptOperation.OA_ParentAccountForSellerID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                     ActiveDatabase.CommandTimeout, null, null));
    }
        
    /// <summary>
    /// Serves the cost centre combo, which works by name: suggestions are names, the button opens
    /// the cost centre browser, and Enter/Tab looks up a cost centre by the typed name.
    /// </summary>
    private void oucComboButtonCostCentre_OUCComboButtonChanged(System.Object sender, VELVETRO.OUCComboButtonEventArgs e)
    {
        if (e.FillComboListValueNeeded)
        {
            // Counter is declared only in this branch because only the list fill loop uses it.
            int Counter;        
            // create list for auto complete
            e.ComboList.Clear();
            // get data for comboList
            if (!MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                        "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCostCentre.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
                         "[Name]"))
            {
                // A failed query shows the error and returns with an empty list.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            for (Counter = 0; Counter < ListForBrows.Rows.Count; Counter++)
            {                             
                    // Each row holds the name twice, as display text and as value; no ID column is
                    // added.
                    e.ComboList.Rows.Add(new object[] {
                                                        ListForBrows.Rows[Counter]["Name"].ToString(),
                                                        ListForBrows.Rows[Counter]["Name"].ToString()});                   
            }
            ShowReflectionWarning();
        }
        else
        {
            if (e.ButtonClicked) // if the button is clicked
            {
                // Create new form
                FormCostCentre FormObject = new FormCostCentre(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                                                             ActiveDatabase,
                                                             MyDORVOTRO_Interface,
                                                             MyAcceptOperation.OA_CostCentreID.ToString(),
                                                             "", "", true, true);
                // Get cost centre selection
                if (FormObject.ShowDialog() == DialogResult.OK)
                {
                    // get cost centre record 
                    MyAcceptOperation.OA_CostCentreID = FormObject.SelectedID;
                    // The text box is filled from CostCentreName after the ID is set, so it shows
                    // the name MyAcceptOperation holds for that ID.
                    oucComboButtonCostCentre.textBox1.Text = MyAcceptOperation.CostCentreName;
                    // SetCostCentreAddress is called with the new ID on this path and on the
                    // Enter/Tab success path.
                    SetCostCentreAddress(MyAcceptOperation.OA_CostCentreID);
                    ShowReflectionWarning();
                }
            }
            else
            {
                if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                {
                    // by name
                    MyCostCentre.Get(oucComboButtonCostCentre.textBox1.Text, ActiveDatabase, true);
                    if (ActiveDatabase.IsError())
                    {
                        // If no cost centre is found, the ID is set to 0 and the text is cleared,
                        // so no stale cost centre is kept.
                        MyAcceptOperation.OA_CostCentreID = 0;
                        oucComboButtonCostCentre.textBox1.Text = "";
                    }
                    else
                    {
                        MyAcceptOperation.OA_CostCentreID = MyCostCentre.ID;
                        SetCostCentreAddress(MyCostCentre.ID);
                        // After a good match, focus moves to the OK button.
                        buttonOK.Focus();
                    }
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    oucComboButtonCostCentre.textBox1.Text = MyAcceptOperation.CostCentreName;
                }
                // For any key in this branch the text box is set back from CostCentreName, so it
                // always shows the committed name.
                oucComboButtonCostCentre.textBox1.Text = MyAcceptOperation.CostCentreName;
                ShowReflectionWarning();
            }
        }
    }
    /// <summary>
    /// Validates the operation before a transaction is created. It stops at the first missing
    /// input, switches to the tab that holds it and flags that control. The header fields sit on
    /// tab 0 and the account pickers on tab 3.
    /// </summary>
    private bool CheckInputsForTransaction()
    {
        // These flags record whether any item needs VAT, free-accept or excise accounts. Those
        // accounts are only required when the flag is set.
        bool WithVAT = false;
        bool WithFreeAccept = false;
        bool WithExcise = false;
        // validate inputs
        if(MyAcceptOperation.ItemsView.Rows.Count == 0)
        {
            dataTreeGridViewItems.AlarmIsReaqired();
            return false;
        }

        if(oucComboButtonSellerCode.textBox1.Text.Trim() == "")
        {
            // Switches to the tab and refreshes the form before flagging the control, so the alarm
            // is drawn on a visible control.
            tabControl1.SelectedIndex = 0;
            this.Refresh();
            oucComboButtonSellerCode.AlarmIsReaqired(true);
            return false;
        }

        if(oucComboButtonCurrency.textBox1.Text.Trim() == "")
        {
            tabControl1.SelectedIndex = 0;
            this.Refresh();
            oucComboButtonCurrency.AlarmIsReaqired(true);
            return false;
        }

        if(oucComboButtonCostCentre.textBox1.Text.Trim() == "")
        {
            tabControl1.SelectedIndex = 0;
            this.Refresh();
            oucComboButtonCostCentre.AlarmIsReaqired(true);
            return false;
        }

        if (oucComboButtonParentAccountForSeller.textBox1.Text.Trim() == "")
        {
            tabControl1.SelectedIndex = 3;
            this.Refresh();
            oucComboButtonParentAccountForSeller.AlarmIsReaqired(true);
            return false;
        }
        // Scans every item row. VAT counts only for rows with a nonzero OA_ItemsID and a VAT value
        // above 0; free accept and excise count for any row. For example, an item with VAT 18 and
        // Excise 0 sets only WithVAT, so only the paid-VAT account is then required.
        for (int i = 0; i < MyAcceptOperation.ItemsView.Rows.Count; i++)
        {
            if ((MyDORVOTRO_Tools.GetIntValue(MyAcceptOperation.ItemsView.Rows[i]["OA_ItemsID"].ToString())!=0) &&
                (MyDORVOTRO_Tools.GetDoubleValue(MyAcceptOperation.ItemsView.Rows[i]["VAT"].ToString(),8) > 0))
            {
                WithVAT = true;
            }
            if (MyDORVOTRO_Tools.GetBooleanValue(MyAcceptOperation.ItemsView.Rows[i]["Free accept"].ToString()))
            {
                WithFreeAccept = true;
            }
            if(MyDORVOTRO_Tools.GetDoubleValue(MyAcceptOperation.ItemsView.Rows[i]["Excise"].ToString(),8)>0)
            {
                WithExcise = true;
            }
        }
        // The paid-VAT account is checked before the free-accept and excise accounts, so the first
        // missing one in this order is the one flagged.
        if((WithVAT)&&(oucComboButtonPayedVATAccount.textBox1.Text.Trim() == ""))
        {
            tabControl1.SelectedIndex = 3;
            this.Refresh();
            oucComboButtonPayedVATAccount.AlarmIsReaqired(true);
            return false;
        }
        if ((WithFreeAccept) && (oucComboButtonIncomesAccountForFreeAccept.textBox1.Text.Trim() == ""))
        {
            tabControl1.SelectedIndex = 3;
            this.Refresh();
            oucComboButtonIncomesAccountForFreeAccept.AlarmIsReaqired(true);
            return false;
        }
        if ((WithExcise) && (oucComboButtonPayedExciseAccount.textBox1.Text.Trim() == ""))
        {
            tabControl1.SelectedIndex = 3;
            this.Refresh();
            oucComboButtonPayedExciseAccount.AlarmIsReaqired(true);
            return false;
        }
        // The income tax account and its expense account are both required when the seller is
        // flagged for income tax; the accumulated pension pair below follows the same rule.
        if(MyAcceptOperation.SellerIncomeTax)
        {       
            if(!CheckUnregisteredPerson(oucComboButtonIncomeTaxAccount))
            {
                return false;
            }
            if (!CheckUnregisteredPerson(oucComboButtonIncomeTaxExpenseAccount))
            {
                return false;
            }
        }
        if(MyAcceptOperation.SellerAccumulatedPension)
        {       
            if(!CheckUnregisteredPerson(oucComboButtonAccumulatedPensionAccount))
            {
                return false;
            }
            if(!CheckUnregisteredPerson(oucComboButtonAccumulatedPensionExpenseAccount))
            {
                return false;
            }
        }
        
        return true;
    }

    /// <summary>
    /// Fails when the given account combo is empty, switching to tab 3 and flagging it; returns
    /// true when the combo has text.
    /// </summary>
    private bool CheckUnregisteredPerson(VELVETRO.OUCComboButton oucComboButtonObj)
    {
        if (oucComboButtonObj.textBox1.Text.Trim() == "")
        {
            tabControl1.SelectedIndex = 3;
            this.Refresh();
            oucComboButtonObj.AlarmIsReaqired(true);
            return false;
        }     
        return true;
    }

    /// <summary>
    /// Sets which transaction buttons and account pickers are enabled. It uses
    /// ReflectInformationInEntries and whether the transaction already has entries.
    /// </summary>
    private void HideEntryObjects()
    {
        if (MyAcceptOperation.ReflectInformationInEntries)
        {
            // When information is reflected in entries, all three transaction buttons are disabled
            // and the account pickers keep their current enabled state.
            buttonCreateTransaction.Enabled = false;
            buttonUpdateTransaction.Enabled = false;
            buttonDeleteTransaction.Enabled = false;
        }
        else
        {
            // With no entries yet, only Create is possible and every account picker stays editable
            // so the accounts can be chosen before the entries are built.
            if (MyAcceptOperation.BOTransaction.EntriesListView.Rows.Count == 0)
            {
                buttonCreateTransaction.Enabled = true;
                buttonUpdateTransaction.Enabled = false;
                buttonDeleteTransaction.Enabled = false;
                                
                oucComboButtonParentAccountForSeller.Enabled = true;
                oucComboButtonPayedVATAccount.Enabled = true;
                oucComboButtonIncomesAccountForFreeAccept.Enabled = true;
                oucComboButtonPayedExciseAccount.Enabled = true;
                oucComboButtonIncomeTaxAccount.Enabled = true;
                oucComboButtonIncomeTaxExpenseAccount.Enabled = true;
                oucComboButtonAccumulatedPensionAccount.Enabled = true;
                oucComboButtonAccumulatedPensionExpenseAccount.Enabled = true;
            }
            else
            {
                // Once entries exist, Create is blocked, Update and Delete are allowed, and the
                // account pickers are locked so the accounts can't change under the built entries.
                buttonCreateTransaction.Enabled = false;
                buttonUpdateTransaction.Enabled = true;
                buttonDeleteTransaction.Enabled = true;
                
                oucComboButtonParentAccountForSeller.Enabled = false;
                oucComboButtonPayedVATAccount.Enabled = false;
                oucComboButtonIncomesAccountForFreeAccept.Enabled = false;
                oucComboButtonPayedExciseAccount.Enabled = false;
                oucComboButtonIncomeTaxAccount.Enabled = false;
                oucComboButtonIncomeTaxExpenseAccount.Enabled = false;
                oucComboButtonAccumulatedPensionAccount.Enabled = false;
                oucComboButtonAccumulatedPensionExpenseAccount.Enabled = false;

            }
        }

    }

    /// <summary>
    /// Clears the transaction entries on MyAcceptOperation and shows the database error if that
    /// fails; the return value reports success.
    /// </summary>
    private bool ClearTransactionEntries()
    {
        if(MyAcceptOperation.ClearTransactionEntries() == false)
        {
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
            return false;
        }    
        return true;
    }

    /// <summary>
    /// Serves the receiver address combo from the owner's addresses: the main address first, then
    /// each additional owner address. The button path instead opens the owner form to pick one.
    /// </summary>
    private void oucComboButtonReceiverAddress_OUCComboButtonChanged(System.Object sender, VELVETRO.OUCComboButtonEventArgs e)
    {
        if (e.FillComboListValueNeeded)
        {
            // create list for auto complete
            OA_BusinessObject.Owner Receiver_Owner = new OA_BusinessObject.Owner();

            // The owner record is loaded fresh on every fill, so changes to its addresses show up
            // at once.
            e.ComboList.Clear();
            Receiver_Owner.Get(ActiveDatabase, true);
            // CompanyAddress 
            if (Receiver_Owner.Address.Trim() != "")
            {
                // Matching is a case-sensitive substring test on the trimmed typed text; empty
                // text matches every address because IndexOf of an empty string returns 0.
                if (Receiver_Owner.Address.IndexOf(oucComboButtonReceiverAddress.textBox1.Text.Trim()) != -1)
                {
                    // The owner's main address is added with ID 0, and its display text gets a
                    // "City, " prefix only when a city name is present; for example, city "Riga"
                    // gives "Riga, <address>".
                    e.ComboList.Rows.Add(new object[] { 
                                                    (String.IsNullOrWhiteSpace(Receiver_Owner.CityName)? "": Receiver_Owner.CityName + ", ") + Receiver_Owner.Address, 
                                                    (String.IsNullOrWhiteSpace(Receiver_Owner.CityName) ? "" : Receiver_Owner.CityName + ", ") + Receiver_Owner.Address,
                                                    0 });
                }                    
            }
            // other CompanyAddresses
            for (int Counter = 0; Counter < Receiver_Owner.OwnerAddressesDataTable.Rows.Count; Counter++)
            {
                if (Receiver_Owner.OwnerAddressesDataTable.Rows[Counter]["Address"].ToString().Trim() != "")
                {
                    if (Receiver_Owner.OwnerAddressesDataTable.Rows[Counter]["Address"].ToString().IndexOf(oucComboButtonReceiverAddress.textBox1.Text.Trim()) != -1)
                    {
                        e.ComboList.Rows.Add(new object[] { 
                                                        (String.IsNullOrWhiteSpace(Receiver_Owner.OwnerAddressesView.Rows[Counter]["City"].ToString()) ? "" : Receiver_Owner.OwnerAddressesView.Rows[Counter]["City"].ToString() + ", ") + Receiver_Owner.OwnerAddressesDataTable.Rows[Counter]["Address"].ToString(), 
                                                        (String.IsNullOrWhiteSpace(Receiver_Owner.OwnerAddressesView.Rows[Counter]["City"].ToString()) ? "" : Receiver_Owner.OwnerAddressesView.Rows[Counter]["City"].ToString() + ", ") + Receiver_Owner.OwnerAddressesDataTable.Rows[Counter]["Address"].ToString(),
                                                        Receiver_Owner.OwnerAddressesDataTable.Rows[Counter]["OA_OwnerAddressesID"].ToString()
                                                });
                    }
                }
            }
        }
        else
        {
            if (e.ButtonClicked) // if the button is clicked
            {
                // Opens the owner form in dialog mode with the current ReceiverAddressesID so that
                // address can be preselected.
                FormOwner FormObject = new FormOwner(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                                                             ActiveDatabase,
                                                             MyDORVOTRO_Interface,
                                                             (int)GalmeBex.OA_Constants.OwnerTypes.Owner,
                                                             -1,
                                                             MyAcceptOperation.ReceiverAddressesID, -1);
                // Get selected record
                if (FormObject.ShowDialog() == DialogResult.OK)
                {
                    // The chosen address ID is stored. Its city name is read from OA_City by
                    // CityID to build the same "City, address" text the suggestion list uses.
                    MyAcceptOperation.ReceiverAddressesID = FormObject.OA_OwnerAddressesID;
                    String City = "";
                    City = MyDORVOTRO_Tools.GetValue(
                                            "Name",
                                            "OA_City",
                                            "OA_CityID=" + FormObject.CityID.ToString(),
                                            ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.DBConnection,
                                            ActiveDatabase.CommandTimeout,
                                            null, null);
                    oucComboButtonReceiverAddress.textBox1.Text = (String.IsNullOrWhiteSpace(City) ? "" : City + ", ") + FormObject.OwnerSelectedAddress;
                }
            }
            else
            {
                if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                {
                    // by id
                    MyAcceptOperation.ReceiverAddressesID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonReceiverAddress.Tag);
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    oucComboButtonReceiverAddress.Tag = MyAcceptOperation.ReceiverAddressesID.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Serves the supplier address combo from the current supplier's main address and its extra
    /// addresses. The button opens the supplier's edit form to pick or change the address.
    /// </summary>
    private void oucComboButtonSupplierAddress_OUCComboButtonChanged(System.Object sender, VELVETRO.OUCComboButtonEventArgs e)
    {
        if (e.FillComboListValueNeeded)
        {
            e.ComboList.Clear();
            // With no supplier chosen, the list stays empty.
            if (MyAcceptOperation.SupplierID == 0)
            {
                return;
            }
            // The supplier record is loaded into the shared MyDebitorCreditor, replacing whatever
            // record that object held before.
            if (MyDebitorCreditor.GetByID(MyAcceptOperation.SupplierID, ActiveDatabase, true))
            {
                // Address
                if (MyDebitorCreditor.Address.Trim() != "")
                {
                    if (MyDebitorCreditor.Address.IndexOf(oucComboButtonSupplierAddress.textBox1.Text.Trim()) != -1)
                    {
                        // The supplier's main address gets ID 0 in the list. The extra addresses
                        // below use OA_DebitorCreditorAddressesID, so the ID tells the two kinds
                        // apart.
                        e.ComboList.Rows.Add(new object[] { 
                                                    (String.IsNullOrWhiteSpace(MyDebitorCreditor.CityName) ? "": MyDebitorCreditor.CityName + ", ") + MyDebitorCreditor.Address, 
                                                    (String.IsNullOrWhiteSpace(MyDebitorCreditor.CityName) ? "" : MyDebitorCreditor.CityName + ", ") + MyDebitorCreditor.Address,
                                                    0 });
                    }
                }

                // Debitorcreditor Addresses
                for (int Counter = 0; Counter < MyDebitorCreditor.DebitorCreditorAddressesView.Rows.Count; Counter++)
                {
                    if (MyDebitorCreditor.DebitorCreditorAddressesView.Rows[Counter]["Address"].ToString().Trim() != "")
                    {
                        // Like the receiver list, a case-sensitive substring match on the trimmed
                        // typed text decides which addresses are listed.
                        if (MyDebitorCreditor.DebitorCreditorAddressesView.Rows[Counter]["Address"].ToString().IndexOf(oucComboButtonSupplierAddress.textBox1.Text.Trim()) != -1)
                        {
                            e.ComboList.Rows.Add(new object[] { 
                                                        (String.IsNullOrWhiteSpace(MyDebitorCreditor.DebitorCreditorAddressesView.Rows[Counter]["City"].ToString()) ? "" : MyDebitorCreditor.DebitorCreditorAddressesView.Rows[Counter]["City"].ToString() + ", ") + MyDebitorCreditor.DebitorCreditorAddressesView.Rows[Counter]["Address"].ToString(), 
                                                        (String.IsNullOrWhiteSpace(MyDebitorCreditor.DebitorCreditorAddressesView.Rows[Counter]["City"].ToString()) ? "" : MyDebitorCreditor.DebitorCreditorAddressesView.Rows[Counter]["City"].ToString() + ", ") + MyDebitorCreditor.DebitorCreditorAddressesView.Rows[Counter]["Address"].ToString(),
                                                        MyDebitorCreditor.DebitorCreditorAddressesView.Rows[Counter]["OA_DebitorCreditorAddressesID"]
                                                    });
                        }
                    }
                }
            }
        }
        else
        {
            // show select/update form
            if (e.ButtonClicked)
            {
                // The button does nothing until a supplier is chosen; the supplier combo is
                // flagged.
                if (MyAcceptOperation.SupplierID < 1)
                {
                    oucComboButtonSupplierCode.AlarmIsReaqired(true);
                    return;
                }
                // Reads the IsPerson column of the supplier. When it is false, the organization
                // edit form opens; otherwise the person edit form opens.
                bool IsOrganization = MyDORVOTRO_Tools.GetBooleanValue(MyDORVOTRO_Tools.GetValue(
                                           "IsPerson",
                                           "OA_DebitorCreditor",
                                           "OA_DebitorCreditorID=" + MyAcceptOperation.SupplierID.ToString(),
                                           ActiveDatabase.DBCeConnection,
                                           ActiveDatabase.DBConnection,
                                           ActiveDatabase.CommandTimeout,
                                           null, null));
                string City = "";
                if (!IsOrganization)
                {
                    FormOrganizationsUpdate FormObject = new FormOrganizationsUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Update,
                                                       MyAcceptOperation.SupplierID,
                                                       ActiveDatabase,
                                                       MyDORVOTRO_Interface,
                                                       (int)GalmeBex.OA_Constants.DebitorCreditorAddresses_Type.debitor_creditor,
                                                       -1,
                                                       MyAcceptOperation.SupplierAddressID, -1, null);
                   if (FormObject.ShowDialog() == DialogResult.OK)
                   {
                       // The dialog's address ID is stored. The text box is then rebuilt from the
                       // city name read by CityID plus SupplierAddress from MyAcceptOperation.
                       MyAcceptOperation.SupplierAddressID = FormObject.OA_DebitorCreditorAddressesID;
                       City = MyDORVOTRO_Tools.GetValue(
                                               "Name",
                                               "OA_City",
                                               "OA_CityID=" + FormObject.CityID.ToString(),
                                               ActiveDatabase.DBCeConnection,
                                               ActiveDatabase.DBConnection,
                                               ActiveDatabase.CommandTimeout,
                                               null, null);
                       // The ", " separator is added only when the city name is not blank, so an
                       // empty city gives the address alone.
                       oucComboButtonSupplierAddress.textBox1.Text = City + (String.IsNullOrWhiteSpace(City) ? "" : ", ") + MyAcceptOperation.SupplierAddress;
                   }
                }
                else
                {
                    FormPersonUpdate FormObject = new FormPersonUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Update,
                                                           MyAcceptOperation.SupplierID,
                                                           ActiveDatabase,
                                                           MyDORVOTRO_Interface,
                                                           (int)GalmeBex.OA_Constants.DebitorCreditorAddresses_Type.debitor_creditor,
                                                           -1, -1, -1,
                                                           MyAcceptOperation.SupplierAddressID, null, -1);
                   if (FormObject.ShowDialog() == DialogResult.OK)
                   {
                       MyAcceptOperation.SupplierAddressID = FormObject.OA_DebitorCreditorAddressesID;
                       City = MyDORVOTRO_Tools.GetValue(
                                               "Name",
                                               "OA_City",
                                               "OA_CityID=" + FormObject.CityID.ToString(),
                                               ActiveDatabase.DBCeConnection,
                                               ActiveDatabase.DBConnection,
                                               ActiveDatabase.CommandTimeout,
                                               null, null);
                       oucComboButtonSupplierAddress.textBox1.Text = (String.IsNullOrWhiteSpace(City) ? "" : City + ", ") + MyAcceptOperation.SupplierAddress;
                   }
                }
            }
            else
            {
                // Enter or Tab commits the address ID held in Tag; Escape resets Tag to the
                // committed SupplierAddressID.
                if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                {
                    // by id
                    MyAcceptOperation.SupplierAddressID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonSupplierAddress.Tag);                    
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    oucComboButtonSupplierAddress.Tag = MyAcceptOperation.SupplierAddressID.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Copies the header values from the controls into MyAcceptOperation and its BOTransaction,
    /// then builds the transaction entries. These assignments must come first because
    /// CreateTransactionEntries runs on MyAcceptOperation.
    /// </summary>
    private bool CreateTransaction()
    {
        // The transaction date and the document date both come from the same date picker; the
        // comment text likewise fills both the transaction and document comments.
        MyAcceptOperation.BOTransaction.TransactionDate = dateTimePickerTransactionDate.Value;
        MyAcceptOperation.BOTransaction.TransactionComment = oucComboButtonComment.textBox1.Text;
        MyAcceptOperation.DocumentDate = dateTimePickerTransactionDate.Value;
        // Convert.ToInt32 rounds the decimal value of the numeric box to the nearest integer, with
        // halves going to the even number.
        MyAcceptOperation.DocumentNumber = Convert.ToInt32(textBoxDocumentNumber.Value);
        MyAcceptOperation.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
        MyAcceptOperation.SupplierAddress = oucComboButtonSupplierAddress.textBox1.Text;
        MyAcceptOperation.Receiver = oucComboButtonReceiver.textBox1.Text;
        MyAcceptOperation.ReceiverAddress = oucComboButtonReceiverAddress.textBox1.Text;
        MyAcceptOperation.DocumentComment = oucComboButtonComment.textBox1.Text; 
           
        MyAcceptOperation.Rate = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxRate.numericTextBox1.Text, 8);

        // On failure the error is shown first, and then ClearTransactionEntries removes any
        // entries already created.
        if( MyAcceptOperation.CreateTransactionEntries() == false)
        {
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
            ClearTransactionEntries();
            return false;
        }
        
        return true;
    }
    
        /// <summary>
        /// Rebuilds the warning label from the three warning texts. When entries exist that are not
        /// reflected, it first sets the text that asks to reflect the changes or create new
        /// entries.
        /// </summary>
        private void ShowReflectionWarning(bool SetReflectChangesInEntries = true)
        {
            // Does nothing until FormAlreadyActivated is true, so events raised while the form
            // loads don't produce warnings.
            if (!FormAlreadyActivated) return;
            // Callers can pass false to refresh the label without setting the reflect-changes
            // text.
            if (SetReflectChangesInEntries)
            {
                if ((!MyAcceptOperation.ReflectInformationInEntries)&&(MyAcceptOperation.BOTransaction.EntriesListView.Rows.Count != 0))
                {
                  if (!MyAcceptOperation.ReflectInformationInEntries)
                  {
                      // This method only assigns the reflect-changes text and doesn't clear it, so
                      // the label keeps it on later calls.
                      WarningTextReflectChangesInEntries = MyVELVETRO_Tools.TranslateString("Reflect changes in entries or create a new.", MyDORVOTRO_Interface, "JaldaDor");
                  }
                }
            }
            // show entries warning
            labelWarning.Text = WarningTextDocumentalConfirm + " " + WarningTextReflectChangesInEntries + " " + WarningTextGridSelectionChanged;
        }
        
        /// <summary>
        /// Warns once that the invoice expenses items table should be recreated
        /// when it holds rows related to this operation.
        /// </summary>
        private void ShowInvoiceExpensesRecalcMessage()
        {
            // The flag is cleared only after the message has actually been shown, so later calls
            // stay silent once it has appeared.
            if (ShowInvoiceExpensesItemsTableUpdateWarning)
            {
                if (MyAcceptOperation.InvoiceExpensesItemsView.Rows.Count > 0)
                {
                    // Looks for invoice expense rows whose transaction ID and related transaction
                    // ID both equal this operation's ID.
                    DataRow[] FindInvExp = MyAcceptOperation.InvoiceExpensesItemsView.Select("[OA_TransactionsID]='" + MyAcceptOperation.ID + "' AND [Related_OA_TransactionsID]='" + MyAcceptOperation.ID + "'");
                    if (FindInvExp.Length > 0)
                    {
                        MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface,
                           "Attention!",
                           MyVELVETRO_Tools.TranslateString("Invoice expenses items table should be recreated !", LocRM, "", ""),
                           "JaldaDor", "",
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Asterisk,
                           MessageBoxDefaultButton.Button1);
                        ShowInvoiceExpensesItemsTableUpdateWarning = false;
                    }
                }
            }
        }
        
        /// <summary>
        /// After DocumentDate changes, the document number and transaction document number are read
        /// back from MyAcceptOperation, so the fields show whatever values it holds for the new
        /// date.
        /// </summary>
        private void dateTimePickerTransactionDate_ValueChanged(object sender, EventArgs e)
        {
            ShowReflectionWarning();
            MyAcceptOperation.DocumentDate = dateTimePickerTransactionDate.Value;
            textBoxDocumentNumber.Value = (decimal)MyAcceptOperation.DocumentNumber;
            textBoxTransactionDocumentNumber.Text = MyAcceptOperation.TransactionDocumentNumber;            
        }
        /// <summary>
        /// Any change to the document number refreshes the warning label.
        /// </summary>
        private void textBoxDocumentNumber_ValueChanged(object sender, EventArgs e)
        {
            ShowReflectionWarning();
        }
        /// <summary>
        /// fillAccountCombo
        /// find and fill account combo 
        /// </summary>
        private void fillAccountCombo(DataTable ComboList,string TypedText)
        {
            // create list for auto complete
            ComboList.Clear();
            // The first query lists plain accounts, with null OA_ItemsID and null
            // OA_DebitorCreditorID, whose account number begins with the typed text. It is sorted
            // by [Account] and capped at ComboButtonListItemsCount.
            if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                         " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Account]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(TypedText.ToUpper()) + "%' ESCAPE '╚' ",
                         "[Account]"))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            for (int Counter = 0; Counter < ListForBrows.Rows.Count; Counter++)
            {
                // Each row holds "Account - Name", then the account number, then the account ID as
                // text.
                ComboList.Rows.Add(new object[] {ListForBrows.Rows[Counter]["Account"].ToString() + " - " + ListForBrows.Rows[Counter]["Name"].ToString(),
                                                                        ListForBrows.Rows[Counter]["Account"].ToString(),
                                                                        ListForBrows.Rows[Counter]["OA_AccountsID"].ToString()});
            }
            
            // if count < ActiveDatabase.ComboButtonListItemsCount  get other records by description
            if (ListForBrows.Rows.Count < ActiveDatabase.ComboButtonListItemsCount)
            {
                // The remaining count is worked out from the first result before ListForBrows is
                // overwritten by this call.
                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count,
                                        " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Name]) LIKE N'%" +
                                             MyDORVOTRO_Tools.CorrectForTSQLLike(TypedText.ToUpper()) + "%' ESCAPE '╚'",
                                             "[Account]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int Counter = 0; Counter < ListForBrows.Rows.Count; Counter++)
                {
                    ComboList.Rows.Add(new object[] {ListForBrows.Rows[Counter]["Account"].ToString() + " - " + ListForBrows.Rows[Counter]["Name"].ToString(),
                                                                        ListForBrows.Rows[Counter]["Account"].ToString(),
                                                                        ListForBrows.Rows[Counter]["OA_AccountsID"].ToString()});
                }
            }
        }
    }
}
