/*
 * Turns one inventory shortage item row into accounting entry rows, appending each to
 * BOTransaction.EntriesListView. AddShortageEntries reads the row's gross amount, VAT, excise and
 * IDs, and places the net amount into one VAT bucket based on OwnerVATType, the counterparty's VAT
 * type and the item's VAT type. It then builds one of two groups of rows. One charges a
 * balance-sheet debtor/creditor account and credits income, VAT and excise. The other opens an
 * expense row and credits VAT, excise and profit tax. After that it adds a stock quantity credit
 * for item type 0, or fixed-asset value, wear and expense rows for item type 1. Every row is
 * filled through the last index of Rows, so each Add must come before its field assignments.
 * FillExpenAccounts separately collects the distinct expense account ids of item type 0 rows into
 * a table that the caller supplies.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using GalmeBex;

namespace OA_BusinessObject
{
  public partial class InventoryOperation : IDisposable
  {

    //--------------------------------------EAdd------------------------------------------
    private void AddShortageEntries(System.Data.DataRow ItemsViewRow)
    {
      // Every bucket starts at 0, so any VAT class the switch below does not pick stays 0 and its
      // credit branch is skipped.
      int OA_CostCentreIDShortage = 0;
      int OA_CostUnitIDShortage = 0;
      int OA_DebitorCreditorID = 0;
      double AmountShortage = 0;
      int DebitorCreditorVATType = 0;
      int ItemVATType = 0;
      double VATShortage = 0;
      double ExciseShortage = 0;
      double AmountWithNoVATShortage = 0;
      double NotTaxedShortage = 0;
      double TaxedWithOurShortage = 0;
      double VAT0Shortage = 0;
      double ProfitTaxIncrease = 0;
      int OA_AccountsIDResponsiblePerson = 0;

      // When the item row gives 0 for its cost centre, the operation's OA_CostCentreID is used
      // instead.
      OA_CostCentreIDShortage = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_CostCentreID"].ToString());
      if (OA_CostCentreIDShortage == 0)
        OA_CostCentreIDShortage = OA_CostCentreID;
      // When the row's cost unit is 0, ActiveDatabase.OA_CostUnitID is used; later rows use either
      // this value or the database cost unit directly, depending on the row.
      OA_CostUnitIDShortage = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_CostUnitID"].ToString());
      if (OA_CostUnitIDShortage == 0)
        OA_CostUnitIDShortage = ActiveDatabase.OA_CostUnitID;
      // A zero counterparty id later sends the method into the expense branch instead of charging
      // a debtor/creditor account.
      OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_DebitorCreditorID"].ToString());
      // AmountShortage holds the gross Amount, read to 8 decimals; it is the debit on the
      // counterparty rows and is reused further down for the fixed-asset shortage quantity.
      AmountShortage = MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["Amount"].ToString(), 8);
      ItemVATType = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["Item VAT type"].ToString());
      // Both VAT types are used only by the OwnerVATType switch: the counterparty's type 1 or 2
      // outranks the item's type.
      DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["DebitorCreditorVATType"].ToString());
      VATShortage = MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["VAT"].ToString(), 8);
      ExciseShortage = MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["Excise"].ToString(), 8);
      // Net amount is Amount minus VAT minus Excise, each read again to 8 decimals; e.g. Amount
      // 120, VAT 20, Excise 0 gives 100.
      AmountWithNoVATShortage = MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["Amount"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["VAT"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["Excise"].ToString(), 8);
      // When this is 0, the counterparty's analytic account is looked up under
      // _OA_ParentForResponsiblePersonsID instead.
      OA_AccountsIDResponsiblePerson = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_AccountsIDResponsiblePerson"].ToString());

      // Clamped at 0: Amount 10 with VAT 12 gives -2, stored as 0, so only VAT or excise rows can
      // follow for that item. After this line the net amount is never negative.
      if (AmountWithNoVATShortage < 0) AmountWithNoVATShortage = 0;

      // With OwnerVATType 0, the counterparty's VAT type decides first (1 goes to zero-rate, 2 to
      // untaxed), and otherwise the item's VAT type decides (0 taxed, 1 zero-rate, 2 untaxed). Any
      // other owner type puts the whole net amount in the taxed bucket. At most one bucket
      // receives the net amount; an item VAT type outside 0 to 2 leaves all three at 0.
      switch (OwnerVATType)
      {
        case 0:   //ДДС по срока на доставка
          switch (DebitorCreditorVATType)
          {
            case 1:
              VAT0Shortage = AmountWithNoVATShortage;
              break;
            case 2:
              NotTaxedShortage = AmountWithNoVATShortage;
              break;
            default:
              switch (ItemVATType)
              {
                case 0:
                  TaxedWithOurShortage = AmountWithNoVATShortage;
                  break;
                case 1:
                  VAT0Shortage = AmountWithNoVATShortage;
                  break;
                case 2:
                  NotTaxedShortage = AmountWithNoVATShortage;
                  break;
              }
              break;
          }
          break;
        default:
          TaxedWithOurShortage = AmountWithNoVATShortage;
          break;
      }

      // Profit tax is the net amount times ProfitTaxRate percent, rounded to 2 decimals; e.g. net
      // 100 at rate 10 gives 10.00. It is computed for every item but posted only in the expense
      // branch.
      ProfitTaxIncrease = AmountWithNoVATShortage * Convert.ToDouble(ProfitTaxRate) / 100;
      ProfitTaxIncrease = Math.Round(ProfitTaxIncrease, 2);

      bool NonbalanceAccount = false;
      int OA_AccountsIDNonbalance = 0;
      System.Data.DataRow ViewRow;
      // With a counterparty, its analytic account is found under the responsible person's account,
      // or under _OA_ParentForResponsiblePersonsID when the row has none.
      if (OA_DebitorCreditorID != 0)
      {
        //------нов ред----------------------------------
        ViewRow = BOTransaction.EntriesListView.NewRow();
        if (OA_AccountsIDResponsiblePerson == 0)
          OA_AccountsIDNonbalance = MyAccount.GetAccountByParent(_OA_ParentForResponsiblePersonsID, AccountCategoryENUM.DebitorCreditor, OA_DebitorCreditorID, ActiveDatabase);
        else
          OA_AccountsIDNonbalance = MyAccount.GetAccountByParent(OA_AccountsIDResponsiblePerson, AccountCategoryENUM.DebitorCreditor, OA_DebitorCreditorID, ActiveDatabase);
        // AccountNonbalance is read from the same MyAccount object right after the lookup above;
        // this flag decides which branch below runs.
        NonbalanceAccount = MyAccount.AccountNonbalance;
      }
      // A counterparty whose account is not nonbalance gets the charge group. No counterparty, or
      // a nonbalance account, goes to the else branch.
      if (OA_DebitorCreditorID != 0 && !NonbalanceAccount)
      {
        // Nothing is posted for the counterparty when net, VAT and excise are all zero.
        if (AmountWithNoVATShortage != 0 || VATShortage != 0 || ExciseShortage != 0)
        {
          //------нов ред----------------------------------
          ViewRow = BOTransaction.EntriesListView.NewRow();
          
          //------нов ред----------------------------------
          BOTransaction.EntriesListView.Rows.Add(ViewRow);
          // ManagerialSequenceNumber is -1 on every row in this method except the stock credit
          // rows, which take the item's SequenceNumber.
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
          // The counterparty is debited the gross amount, and the credits below split it out; e.g.
          // a 120 debit against a 100 income credit and a 20 VAT credit.
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_AccountsIDNonbalance;
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreIDShortage;
          // Unlike the income row below, this row takes the database cost unit rather than the
          // item's fallback cost unit.
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
          //0ебит ст-ст с безусл ДДС на доставка N0.6 от 24.12.2007г. ОА_ДокументиРедСтокиАвтор стст без ДДС на доставка
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = AmountShortage;
          // This is the main entry of the charge group; the credit rows that follow have Main
          // entry left unset.
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
          // The net credit row is added only for a non-zero net amount. Its income account is
          // chosen by whichever bucket the VAT switch filled, checked in the order taxed,
          // zero-rate, untaxed.
          if (AmountWithNoVATShortage != 0)
          {
            //------нов ред----------------------------------
            ViewRow = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(ViewRow);
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreIDShortage;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = OA_CostUnitIDShortage;
            // Since at most one bucket is non-zero, only one of these three account and amount
            // pairs is written.
            if (TaxedWithOurShortage != 0)
            {
              //------нов ред----------------------------------
              BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = _OA_IncomesAccountForSupplyID;                              //(150) Приходи от обезпечаване          0ебит ст-ст
              BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = TaxedWithOurShortage;
            }
            else if (VAT0Shortage != 0)
            {
              //------нов ред----------------------------------
              BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = _OA_IncomesAccountForZeroVATID;                          //(151) Приходи от осж-не (0%) ддс       0ебит ст-ст
              BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = VAT0Shortage;
            }
            else if (NotTaxedShortage > 0)
            {
              //------нов ред----------------------------------
              BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = _OA_IncomesAccountForUntaxedID;                           //(152) Приходи от осж-на доставка       0ебит ст-ст
              BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = NotTaxedShortage;
            }
          }
          // Only positive VAT is credited to the payable VAT account here, even though the outer
          // test also lets non-zero values through.
          if (VATShortage > 0)
          {
            //------нов ред----------------------------------
            ViewRow = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(ViewRow);
           
            //------нов ред----------------------------------
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
            //0ебит ст-ст без ДДС без спедиц. ОА_ДокументиРедСтокиАвтор стст без ДДС
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreIDShortage;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayableVATAccountsID;                //*(16020)`ДДС* 0ебит ст-ст без ДДС без спедиц. аналит. сметки
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = VATShortage;
          }
          // Excise follows the same rule as VAT: it is credited to the payable excise account only
          // when positive.
          if (ExciseShortage > 0)
          {
            //------нов ред----------------------------------
            ViewRow = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(ViewRow);
            //------нов ред----------------------------------
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
            //0ебит ст-ст без ДДС без спедиц. ОА_ДокументиРедСтокиАвтор стст без ДДС
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreIDShortage;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayableExciseAccountsID;            //*(16021)`АКЦИЗ* 0ебит ст-ст без ДДС без спедиц. АналСметка
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = ExciseShortage;
          }
        }
      }
      else
      {
        //------нов ред----------------------------------
        if (VATShortage != 0 || ExciseShortage != 0 || ProfitTaxIncrease != 0)
        {
          if (OA_DebitorCreditorID != 0)
          {
            // For a nonbalance counterparty account, the gross amount is first debited to that
            // account as a main entry, ahead of the expense row.
            if (NonbalanceAccount)
            {
              ViewRow = BOTransaction.EntriesListView.NewRow();
              BOTransaction.EntriesListView.Rows.Add(ViewRow);
              BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
              BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_AccountsIDNonbalance;            //(469.1) Стойности под отчет    0ебит ст-ст
              BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreIDShortage;
              BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
              BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
              BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = AmountShortage;
              BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
            }
          }
          // The expense row on OA_CorrespondentExpenseAccountID is marked as the main entry, but
          // no amount is set on it in this method.
          ViewRow = BOTransaction.EntriesListView.NewRow();
          BOTransaction.EntriesListView.Rows.Add(ViewRow);
          
          //------нов ред----------------------------------
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;

          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreIDShortage;                 //(793) разходи за неустойки ОА_ДокументиРедСтокиАвтор разходни сметки за неустойки
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = OA_CostUnitIDShortage;
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_CorrespondentExpenseAccountID; //(154) Приходи от липси             0ебит ст-ст
          //*ДДС*  0ебит ст-ст брутно
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
          //-              AnalSmetkiE(16001) ОА_ДокументиРедСтокиАвтор подсметка за НАВ            
        }
        // Here any non-zero VAT is credited, not only positive VAT as in the charge group above.
        if (VATShortage != 0)
        {
          ViewRow = BOTransaction.EntriesListView.NewRow();
          BOTransaction.EntriesListView.Rows.Add(ViewRow);
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;

          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreIDShortage;
          //0ебит ст-ст без ДДС без спедиц. аналит. сметки
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayableVATAccountsID;                //(16020) *ДДС*          0ебит ст-ст без ДДС без спедиц. аналит. сметки
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = VATShortage;
        }
        // Excise is credited only when positive, the same as in the charge group.
        if (ExciseShortage > 0)
        {
          ViewRow = BOTransaction.EntriesListView.NewRow();
          BOTransaction.EntriesListView.Rows.Add(ViewRow);
          
          //------нов ред----------------------------------
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreIDShortage;
          //0ебит ст-ст без ДДС без спедиц. аналит. сметки
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayableExciseAccountsID;            //(16021) `АКЦИЗ`          0ебит ст-ст без ДДС без спедиц. аналит. сметки
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = ExciseShortage;
        }
        // The rounded profit tax is credited to OA_ProfitTaxPayableAccountID using the item's
        // fallback cost unit; with a 0 rate, or a 0 net amount, no row is added.
        if (ProfitTaxIncrease != 0)
        {
          ViewRow = BOTransaction.EntriesListView.NewRow();
          BOTransaction.EntriesListView.Rows.Add(ViewRow);
          //------нов ред--------------------------------------------------------
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreIDShortage;
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = OA_CostUnitIDShortage;
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_ProfitTaxPayableAccountID;            //2390 – 3194 Задължения за данък печалба
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = ProfitTaxIncrease;
        }
      }

      // Item type 0 writes off stock quantity. First comes a main row on
      // OA_ExpenseForWriteOffAccountsID in the register currency, then a quantity credit on the
      // item's analytic stock account. Neither row gets an amount here.
      if (MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["Item type"].ToString()) == 0)
      {
        //------нов ред----------------------------------
        ViewRow = BOTransaction.EntriesListView.NewRow();
        BOTransaction.EntriesListView.Rows.Add(ViewRow);
        //------нов ред----------------------------------
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_ExpenseForWriteOffAccountsID;			//(552) Разходи за бл загуби и брак					0ебит ст-ст
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreIDShortage;
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = OA_CostUnitIDShortage;
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
        //------нов ред----------------------------------
        ViewRow = BOTransaction.EntriesListView.NewRow();
        BOTransaction.EntriesListView.Rows.Add(ViewRow);
        // This is the only row so far that carries the item's own SequenceNumber instead of -1.
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["SequenceNumber"].ToString());
        // The stock account is the item's analytic account, found under the row's OA_AccountsID
        // with category Item and the item id.
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_ItemsID"].ToString()), ActiveDatabase);
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreIDShortage;
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["OA_StockUnitsIDActualStockUnit"].ToString(), 8);
        // Credit quantity is the Shortage column. Credit stock is filled only for items with a
        // double registration unit, and takes the quantity in the register unit.
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit quantity"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["Shortage"].ToString(), 8);
        if (MyDORVOTRO_Tools.GetBooleanValue(ItemsViewRow["Has a double registration unit"].ToString()))
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit stock"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["Quantity in register unit"].ToString(), 8);
      }

      // State for the fixed-asset path: the booked value of the asset account and of its wear
      // account, in both equivalents.
      int OA_AccountsIDFAStock = 0;
      double MaterialShortageAmount = 0;
      double MaterialShortageAmount2 = 0;

      double CommercialSecondPrice = 0;
      double AccountingSecondPrice = 0;
      int OA_AccountsIDWriteOffAccount = 0;
      int OA_StockUnitsID = 0;
      bool NotValuableItem = false;


      // Item type 1 removes the asset at its booked value. The stock account is credited with its
      // debit balance, the wear account is debited with its credit balance, and expense takes the
      // difference. For example, a booked 1000 with 300 of wear gives a 1000 credit, a 300 wear
      // debit and a 700 expense debit.
      if (MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["Item type"].ToString()) == 1)
      {
        OA_AccountsIDFAStock = 0;
        MaterialShortageAmount = 0;
        MaterialShortageAmount2 = 0;

        CommercialSecondPrice = 0;
        AccountingSecondPrice = 0;
        OA_AccountsIDWriteOffAccount = 0;
        OA_StockUnitsID = 0;
        NotValuableItem = false;
        // The asset's analytic account is resolved in the same way as the stock account for item
        // type 0.
        OA_AccountsIDFAStock = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_ItemsID"].ToString()), ActiveDatabase);
        // AmountShortage now holds the Shortage quantity, not money, and becomes the row's Credit
        // quantity.
        AmountShortage = MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["Shortage"].ToString(), 8);
        OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_StockUnitsIDActualStockUnit"].ToString());
        // MyDPCCstruct filters the balance query by document date, the operation's cost centre,
        // the register currency and the database cost unit. The same filter is reused for the wear
        // account query below.
        MyDPCCstruct.Date = _DocumentDate;
        MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
        MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
        MyDPCCstruct.CostUnitIDs = ActiveDatabase.OA_CostUnitID.ToString();
        // If the balance query reports failure, the method returns. Any rows already appended for
        // this item stay in EntriesListView.
        if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0, "[OA_AccountsID]=" + OA_AccountsIDFAStock.ToString(), "", false, false, false, 0, ""))
          return;
        // Only the first result row is read; with no rows, both booked values stay 0 and the rows
        // below carry zero amounts.
        if (AccountDatatable.Rows.Count > 0)
        {
          MaterialShortageAmount = MyDORVOTRO_Tools.GetDoubleValue(AccountDatatable.Rows[0]["Debit equivalent"].ToString(), 8);
          MaterialShortageAmount2 = MyDORVOTRO_Tools.GetDoubleValue(AccountDatatable.Rows[0]["Debit equivalent2"].ToString(), 8);
        }

        //------нов ред----------------------------------
        ViewRow = BOTransaction.EntriesListView.NewRow();
        BOTransaction.EntriesListView.Rows.Add(ViewRow);
        
        //------нов ред----------------------------------
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["SequenceNumber"].ToString());
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_AccountsIDFAStock;                          //(41030), (42030)[91551] 0ебит ст-ст
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
        // The stock credit uses the account's debit balance in both equivalents, with the rate
        // fixed on the row.
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = MaterialShortageAmount;

        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit equivalent2"] = MaterialShortageAmount2;
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit quantity"] = AmountShortage;                   
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = OA_StockUnitsID;
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreIDShortage;
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;

        CommercialSecondPrice = 0;
        AccountingSecondPrice = 0;
        // Two single-field reads from OA_Items by item id, using ActiveDatabase's connections and
        // transactions, give the wear parent account and the NotValuable flag.
        OA_AccountsIDWriteOffAccount = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("TotalWearOA_AccountsID", "OA_Items", "OA_ItemsID=" + ItemsViewRow["OA_ItemsID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
        NotValuableItem = MyDORVOTRO_Tools.GetBooleanValue(MyDORVOTRO_Tools.GetValue("NotValuable", "OA_Items", "OA_ItemsID=" + ItemsViewRow["OA_ItemsID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
        // For a not-valuable item, the whole booked value is debited to expense and the method
        // returns, skipping the wear lookup. Both wear values are still 0 here, so the debits
        // equal MaterialShortageAmount and MaterialShortageAmount2.
        if (NotValuableItem)
        {
          //------нов ред----------------------------------
          ViewRow = BOTransaction.EntriesListView.NewRow();
          BOTransaction.EntriesListView.Rows.Add(ViewRow);
          //------нов ред----------------------------------
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
          //0ебит ст-ст
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = (MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_AccountsIDExpenseAccount"].ToString()) == 0) ? _OA_ExpenseAccountForFixedAssetWriteOffID : MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_AccountsIDExpenseAccount"].ToString());
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreIDShortage;
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = OA_CostUnitIDShortage;
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = false;
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = Math.Round(MaterialShortageAmount - CommercialSecondPrice, 8);
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent2"] = Math.Round(MaterialShortageAmount2 - AccountingSecondPrice, 8);
          BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
          return;
        }

        // The wear account is queried only when the item has a positive wear parent account;
        // otherwise both wear values stay 0 and expense takes the full booked value.
        if (OA_AccountsIDWriteOffAccount > 0)
        {
          // OA_AccountsIDFAStock is reused to hold the wear analytic account; the stock credit row
          // above already holds the asset account.
          OA_AccountsIDFAStock = MyAccount.GetAccountByParent(OA_AccountsIDWriteOffAccount, AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_ItemsID"].ToString()), ActiveDatabase);
          if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0, "[OA_AccountsID]=" + OA_AccountsIDFAStock.ToString(), "", false, false, false, 0, ""))
            return;
          if (AccountDatatable.Rows.Count > 0)
          {
            // The wear balance is read from the credit side, unlike the asset balance, which is
            // read from the debit side.
            CommercialSecondPrice = MyDORVOTRO_Tools.GetDoubleValue(AccountDatatable.Rows[0]["Credit equivalent"].ToString(), 8);
            AccountingSecondPrice = MyDORVOTRO_Tools.GetDoubleValue(AccountDatatable.Rows[0]["Credit equivalent2"].ToString(), 8);
          }
          // The wear account is debited only when either equivalent is non-zero, so no empty wear
          // row is added.
          if (CommercialSecondPrice != 0 || AccountingSecondPrice != 0)
          {
            //------нов ред------------------------------------
            ViewRow = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(ViewRow);
            //------нов ред----------------------------------
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_AccountsIDFAStock;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreIDShortage;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = CommercialSecondPrice;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent2"] = AccountingSecondPrice;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
          }
        }
        //------нов ред----------------------------------
        ViewRow = BOTransaction.EntriesListView.NewRow();
        BOTransaction.EntriesListView.Rows.Add(ViewRow);
        ////------нов ред----------------------------------
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
        //0ебит ст-ст
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = (MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_AccountsIDExpenseAccount"].ToString()) == 0) ? _OA_ExpenseAccountForFixedAssetWriteOffID : MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_AccountsIDExpenseAccount"].ToString());
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreIDShortage;
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = OA_CostUnitIDShortage;
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = false;
        // Expense takes the remainder in each equivalent, rounded to 8 decimals; e.g. a booked
        // 1000 less 300 wear gives 700.
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = Math.Round(MaterialShortageAmount - CommercialSecondPrice, 8);
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent2"] = Math.Round(MaterialShortageAmount2 - AccountingSecondPrice, 8);
        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
      }
    }

    

    private void FillExpenAccounts(System.Data.DataTable DistinctExpenseAcc, int ItemType, int OA_AccountsIDExpenseAccount)
    {
      // Only item type 0 contributes; any other type returns at once and adds nothing.
      if (ItemType != 0) return; // ако е ДМА пропуска

      int Temp = OA_AccountsIDExpenseAccount;
      // The default write-off expense account is stored as 0, so items using the default and items
      // with no expense account (0) end up as one entry.
      if (OA_AccountsIDExpenseAccount == OA_ExpenseForWriteOffAccountsID) Temp = 0; //ако е по подразбиране - записва 0
      // A result of -1 from FindInDataTable is taken to mean not found, and only then is the id
      // added, which keeps the table free of duplicates.
      if (MyDORVOTRO_Tools.FindInDataTable(DistinctExpenseAcc, "OA_AccountsIDExpenseAccount", Temp.ToString(), 0) == -1)
      {
        // The one-element array fills the table's first column, which should be
        // OA_AccountsIDExpenseAccount so that the search above can find the value on the next
        // call.
        DistinctExpenseAcc.Rows.Add(new object[] { Temp }); // записва уникалните анал сметки
      }
    }


    //--------------------------------------EndAdd------------------------------------------
  }
}
