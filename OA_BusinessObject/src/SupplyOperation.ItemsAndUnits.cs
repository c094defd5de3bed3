/*
 * Fills the item, unit, price, stock and cost columns of a supply document's entry rows when an
 * item ID, item code, unit name or unit ID is entered. SetItem resolves a code and passes the ID
 * to SetOA_ItemsID, which copies item master data into the row. It converts prices into the
 * document currency with PriceCorrector, then refreshes Stock and Quantity through
 * ChangeFixedAssetQuantityAndCommodityStock and the unit cost through GetUnitCost. SetUnit and
 * SetOA_StockUnitsID send unit changes through RealSetStockUnit, which rescales the price by the
 * item units' stock register rates before the same two refresh steps run. All of these share the
 * MyItem and MyCurrency helpers, ResetingFlag, _Rate, _OA_CurrenciesID, DocumentDate and _ID.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GalmeBex;

namespace OA_BusinessObject
{
    #region SupplyOperation Class

    public partial class SupplyOperation: IDisposable
    {
        /// <summary>
        /// Returns a SELECT that sums Stock and Quantity of the entries on one account. When the
        /// group ID is positive, entries are matched through their cost centre's group and
        /// OA_CostCentreID is ignored. A zero or negative group falls to the single cost centre
        /// filter instead. The IDs are concatenated into the text as integers, and the date window
        /// comes from GetTransactionJoin.
        /// </summary>
        private string AvarageStockSQL_Command_FromPrevTrnsaction(int OA_AccountsID, int OA_CostCentreID, int OA_CostCentreGroupID) 
        {
            //Command calculates unit price on specified account and cost centre based on stock balance and stock value
            if (OA_CostCentreGroupID > 0)
            {//if cost centre group has been specified
                // Group branch: only entries whose TransferWithinCostCentreGroup is 0 or NULL are
                // summed, so moves flagged as transfers inside the group are left out of the
                // group's totals.
                return "SELECT SUM([E].[Stock]) as [Stock],SUM([E].[Quantity]) as [Quantity] FROM [OA_CostCentre] AS [W] INNER JOIN ([OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + ")ON [W].[OA_CostCentreID]=[E].[OA_CostCentreID] AND [W].[OA_CostCentreGroupID]=" + OA_CostCentreGroupID + " WHERE ([E].[TransferWithinCostCentreGroup]=0 OR [E].[TransferWithinCostCentreGroup] IS NULL) AND [E].[OA_AccountsID]=" + OA_AccountsID.ToString();
            }
            else
            {//cost centre group has not been specified
                return "SELECT SUM([E].[Stock]) as [Stock],SUM([E].[Quantity]) as [Quantity] FROM [OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + "WHERE [E].[OA_AccountsID]=" + OA_AccountsID.ToString() + " AND [E].[OA_CostCentreID]=" + OA_CostCentreID;
            }
        }

        private string GetTransactionJoin()
        {
            // Builds the ON clause that links entries to their transaction and keeps only rows
            // with Delay=0, limited to transactions that come before this document. When ID is
            // positive, earlier dates count except this document's own ID, and on the same date
            // only smaller IDs count. For example, with _ID 120 dated D, transaction 118 on D is
            // included, 125 on D is excluded, and 130 dated the day before is included. When ID is
            // not positive, everything up to and including DocumentDate counts. The date literal
            // is formatted with the compact-edition flag of ActiveDatabase.
            return " ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID] AND [T].[Delay]=0 " + (ID > 0 ? " AND (([T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(DocumentDate, ActiveDatabase.isDBCompactEdition) + " AND [T].[OA_TransactionsID]<>" + _ID + ") OR ([T].[TransactionDate]=" + MyDORVOTRO_Tools.SQLDateTime(DocumentDate, ActiveDatabase.isDBCompactEdition) + " AND [T].[OA_TransactionsID]<" + _ID + " )) " : " AND [T].[TransactionDate]<=" + MyDORVOTRO_Tools.SQLDateTime(DocumentDate, ActiveDatabase.isDBCompactEdition));
        }

        /// <summary>
        /// Gets all Goods of given SOI
        /// </summary>
        /// <param name="RSItemCode"></param>                
        /// <param name="pActiveDataBase"></param>
        /// <returns></returns>
        public System.Data.DataTable GetDataTableByRSItemCode(string RSItemCode, DataBase pActiveDataBase)
        {
            // ItemDT is created only on first use. After that, the same field is passed to MyTools
            // together with _ID and returned, so callers receive the ItemDT field itself, not a
            // new table.
            if (ItemDT == null)
            {
                ItemDT = new DataTable();
            }
            MyTools.GetDataTableByRSItemCode(RSItemCode, ItemDT, pActiveDataBase, _ID);
            return ItemDT;
        }

        /// <summary>
        /// Loads the item whose ID is given as text and writes its data into the row. ResetingFlag
        /// is raised first. Input of "0" or "" clears every item-derived column and returns true.
        /// Any other text goes through int.Parse, so non-numeric text throws. An ID that is not
        /// found clears only identity and sale-price columns and returns false, leaving Price, Unit
        /// and the accounts as they were. On success, stock and unit cost are refreshed at the end.
        /// </summary>
        private bool SetOA_ItemsID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue == "0" || NewValue == "")
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                CurrentRow["Price"] = 0;
                CurrentRow["OA_StockUnitsID"] = 0;
                CurrentRow["Unit"] = "";
                CurrentRow["OA_CostUnitID"] = 0;
                CurrentRow["Cost unit"] = "";
                CurrentRow["OA_CostCentreID"] = 0;
                CurrentRow["Cost centre"] = "";
                CurrentRow["OA_AccountsID"] = 0;
                CurrentRow["Item type"] = 0;
                CurrentRow["Register parent account"] = "";
                CurrentRow["Item VAT type"] = 0;
                CurrentRow["ExciseRate"] = 0;

                CurrentRow["OA_AccountsIDExpenseAccount"] = 0;
                CurrentRow["Item write-off expense account"] = "";
                CurrentRow["Item sale price"] = 0;
                CurrentRow["ItemSalePriceOA_CurrenciesID"] = 0;
                CurrentRow["Item sale price currency"] = "";
                CurrentRow["ItemSalePriceOA_StockUnitsID"] = 0;
                CurrentRow["Item sale price unit"] = "";
                CurrentRow["Item sale price in sale currency and unit"] = 0;
                // The double-unit columns are set to DBNull rather than false or 0, matching the
                // not-double branch further down.
                CurrentRow["Has a double registration unit"] = DBNull.Value;
                CurrentRow["Register unit"] = "";
                CurrentRow["OA_StockUnitsIDRegisterUnit"] = DBNull.Value;
                CurrentRow["Quantity in register unit"] = DBNull.Value;
                CurrentRow["Unit cost"] = 0; 
                return true;
            }
            // Set before every GetByID call, the same way RealSetStockUnit does, so the sale unit
            // fields read below are loaded under this setting.
            MyItem.SaleUnitIfIsNullGetUnit = true;
            if (MyItem.GetByID(int.Parse(NewValue), ActiveDatabase, true, 0))
            {
                CurrentRow["OA_ItemsID"] = MyItem.ID;
                CurrentRow["Code"] = MyItem.Code;
                CurrentRow["Item"] = MyItem.Name;
                // The first Price is the item's sale price converted from its own currency (or the
                // register currency when it has none) into the document currency. For example, a
                // sale price of 10 in the register currency on a register-currency document gives
                // a factor of 1 and a Price of 10.
                CurrentRow["Price"] = (MyItem.SalePrice * PriceCorrector((MyItem.OA_CurrenciesID != 0 ? MyItem.OA_CurrenciesID : ActiveDatabase.RegisterCurrenciesID), _OA_CurrenciesID));
                CurrentRow["Item sale price"] = MyItem.SalePrice;
                CurrentRow["ItemSalePriceOA_CurrenciesID"] = (MyItem.OA_CurrenciesID != 0 ? MyItem.OA_CurrenciesID : ActiveDatabase.RegisterCurrenciesID);
                CurrentRow["Item sale price currency"] = MyItem.Currencies;
                CurrentRow["ItemSalePriceOA_StockUnitsID"] = (MyItem.OA_StockUnitsID_SaleUnit != 0 ? MyItem.OA_StockUnitsID_SaleUnit : MyItem.OA_StockUnitsID);
                CurrentRow["Item sale price unit"] = MyItem.SaleUnit;
                // This copies Price before the price-type override further down. As a result, this
                // column keeps the base sale price even when a sale price type later replaces
                // Price.
                CurrentRow["Item sale price in sale currency and unit"] = CurrentRow["Price"];
                // The cost unit is written only when the item has one; otherwise the row keeps its
                // previous cost unit.
                if (MyItem.OA_CostUnitID != 0)
                {//has cost unit
                    CurrentRow["OA_CostUnitID"] = MyItem.OA_CostUnitID;
                    CurrentRow["Cost unit"] = MyItem.CostUnit;
                }

                // For fixed assets, the cost centre is taken from the fixed asset record with the
                // same ID. If that record is not found, the row's cost centre stays unchanged.
                if (MyItem.ItemType == ItemTypeENUM.FixedAsset && MyFixedAssets.GetByID(int.Parse(NewValue), ActiveDatabase, true))
                {//Get cost centre
                    CurrentRow["OA_CostCentreID"] = MyFixedAssets.OA_CostCentreID;
                    CurrentRow["Cost centre"] = MyFixedAssets.CostCentre;
                }

                // For items with a double register unit, the row works in the sale unit, and the
                // item's own unit is stored as the register unit. Otherwise the register-unit
                // columns, including the quantity in that unit, are cleared.
                if (MyItem.HasDoubleRegisterUnit)
                {//has double register unit
                    CurrentRow["Unit"] = MyItem.SaleUnit;
                    CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;

                    CurrentRow["Has a double registration unit"] = MyItem.HasDoubleRegisterUnit;
                    CurrentRow["Register unit"] = MyItem.Unit;
                    CurrentRow["OA_StockUnitsIDRegisterUnit"] = MyItem.OA_StockUnitsID;
                }
                else
                {//doesn`t have double register unit
                    CurrentRow["Has a double registration unit"] = DBNull.Value;
                    CurrentRow["Register unit"] = "";
                    CurrentRow["OA_StockUnitsIDRegisterUnit"] = DBNull.Value;
                    CurrentRow["Quantity in register unit"] = DBNull.Value;
                }

                double tPrice = 0;
                Int32 tOA_CurrenciesID = 0;
                // If the item has a price for the document's _OA_SalePriceTypesID, it replaces
                // Price. A returned currency of 0 falls back to the item's currency, then to the
                // register currency.
                if (MyItem.GetSalePriceBySalePriceTypes(ref tPrice, ref tOA_CurrenciesID, _OA_SalePriceTypesID))
                {
                    CurrentRow["Price"] = tPrice * PriceCorrector(tOA_CurrenciesID == 0 ? (MyItem.OA_CurrenciesID != 0 ? MyItem.OA_CurrenciesID : ActiveDatabase.RegisterCurrenciesID) : tOA_CurrenciesID, _OA_CurrenciesID);
                }

                CurrentRow["Item VAT type"] = MyItem.VATType;

                // The excise rate is moved from the excise unit to the stock register unit and
                // then to the sale unit, and finally divided by _Rate. For example, 5 per excise
                // unit with register rate 1, a sale unit rate of 10 and _Rate 2 gives 5/1*10/2 =
                // 25. When _Rate is 0, the previous ExciseRate is kept.
                if (_Rate != 0)
                {
                    CurrentRow["ExciseRate"] = ((MyItem.ExciseRate / MyItem.StockRegisterRate(MyItem.OA_StockUnitsID_ExciseUnit)) * MyItem.StockRegisterRate(MyItem.OA_StockUnitsID_SaleUnit)) / _Rate;
                }

                // The row unit is always the sale unit here, whichever double-unit branch ran
                // above.
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                CurrentRow["Unit"] = MyItem.SaleUnit;
                CurrentRow["OA_AccountsID"] = MyItem.OA_AccountsID;
                CurrentRow["Item type"] = MyItem.ItemType;
                CurrentRow["Register parent account"] = MyItem.RegisterParentAccount;

                CurrentRow["OA_AccountsIDExpenseAccount"] = MyItem.OA_AccountsIDExpenseAccount;
                CurrentRow["Item write-off expense account"] = MyItem.ItemWriteOffExpenseAccount;
            }
            else
            {//Not found
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";

                CurrentRow["Item sale price"] = 0;
                CurrentRow["ItemSalePriceOA_CurrenciesID"] = 0;
                CurrentRow["Item sale price currency"] = "";
                CurrentRow["ItemSalePriceOA_StockUnitsID"] = 0;
                CurrentRow["Item sale price unit"] = "";
                CurrentRow["Item sale price in sale currency and unit"] = 0;
                return false;
            }
            // Stock is refreshed first, using the unit text now in the row, and then unit cost.
            // Both read the cost centre, account and unit columns written above.
            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));
            GetUnitCost(CurrentRow);
            return true;
        }

        /// <summary>
        /// Fills "Unit cost" only when ShowCostOfGoods is set or supplying below cost is not
        /// allowed; otherwise the column is DBNull. A parameter value of -1 means the row's value
        /// is used. The cost centre is the row's own, or the document's when the row has 0, and a
        /// parameter other than -1 overrides both. The stock unit comes from the row unless
        /// pOA_StockUnitsID is given.
        /// </summary>
        private void GetUnitCost(DataRow CurrentRow, Int32 pOA_CostCentreID = -1, Int32 pOA_StockUnitsID = -1)
        {
            if (ShowCostOfGoods || AllowGoodsToBeSuppliedForLessThanCost == false)
            {
                Int32 tOA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
                if (tOA_ItemsID != 0)
                {
                    Int32 tOA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostCentreID"].ToString());
                    Int32 tOA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_StockUnitsID"].ToString());
                    if (pOA_StockUnitsID != -1)
                    {
                        tOA_StockUnitsID = pOA_StockUnitsID;
                    }
                    if (tOA_CostCentreID == 0)
                    {
                        tOA_CostCentreID = _OA_CostCentreID;
                    }
                    if (pOA_CostCentreID != -1)
                    {
                        tOA_CostCentreID = pOA_CostCentreID;
                    }
                    double tUnitPrice = 0;
                    // Prime cost is taken in the register currency. For the second register
                    // currency under the dual-currency license, the true argument is passed. For
                    // any other currency, the register-currency cost is divided by _Rate; for
                    // example, 300 with _Rate 3 gives 100. With _Rate 0, the column becomes
                    // DBNull.
                    if (OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
                    {
                        tUnitPrice = BOTransaction.GetItemPrimeCost(ActiveDatabase, DocumentDate, tOA_ItemsID, tOA_CostCentreID, false, tOA_StockUnitsID);
                        CurrentRow["Unit cost"] = tUnitPrice;
                    }
                    else if (OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID2 && ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
                    {
                        tUnitPrice = BOTransaction.GetItemPrimeCost(ActiveDatabase, DocumentDate, tOA_ItemsID, tOA_CostCentreID, true, tOA_StockUnitsID);
                        CurrentRow["Unit cost"] = tUnitPrice;
                    }
                    else if (_Rate != 0)
                    {
                        tUnitPrice = BOTransaction.GetItemPrimeCost(ActiveDatabase, DocumentDate, tOA_ItemsID, tOA_CostCentreID, false, tOA_StockUnitsID);
                        CurrentRow["Unit cost"] = tUnitPrice / _Rate;
                    }
                    else
                    {
                        CurrentRow["Unit cost"] = DBNull.Value;
                    }
                }
                else
                {
                    CurrentRow["Unit cost"] = DBNull.Value; 
                }
            }
            else
            {
                CurrentRow["Unit cost"] = DBNull.Value; 
            }
        }

        /// <summary>
        /// Recomputes the row's Stock, and for item type "1" also its Quantity, from account
        /// balances at the document date. Rows with no item or with item type "2" are left
        /// untouched. Stock is reset to 0 before the account check, so a row with no positive
        /// account ends with Stock 0.
        /// </summary>
        private void ChangeFixedAssetQuantityAndCommodityStock(DataRow CurrentRow, string pUnit) 
        {
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()) != 0 && CurrentRow["Item type"].ToString() != "2")
            {
                if (CurrentRow["Item type"].ToString() == "1")
                {
                    CurrentRow["Quantity"] = 0;
                }
                CurrentRow["Stock"] = 0;

                if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()) > 0)
                {
                    // The balance filter uses the document date and the row's cost centre, or the
                    // document's cost centre when the row has none. It sets no currency or
                    // cost-unit filter and asks for stock values.
                    MyDPCCstruct.Date = _DocumentDate;
                    if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostCentreID"].ToString()) != 0)
                    {
                        MyDPCCstruct.CostCentreIDs = CurrentRow["OA_CostCentreID"].ToString();
                    }
                    else
                    {
                        MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
                    }
                    MyDPCCstruct.CurrenciesIDs = "";
                    MyDPCCstruct.CostUnitIDs = "";
                    MyDPCCstruct.ShowStockValues = true;
                    if (pUnit != "")
                    {
                        // SaleUnit is assigned only for non-empty text. An empty pUnit leaves
                        // whatever value an earlier call stored in MyAccountBalances.
                        MyAccountBalances.SaleUnit = pUnit;
                    }
                    if ((ActiveDatabase.LicenseManagerialAccounting == 1 && FillStockOfGoods) || CurrentRow["Item type"].ToString() == "1")
                    {//Relates to ManagerialAccounting and item is not ItemWithoutAnsSerialWarranty
                        // Balances are read from the item's sub-account under the row's account,
                        // found through GetAccountByParent. If ListFillData fails, the method
                        // returns with the zeroed Stock and Quantity.
                        int tOA_AccountsID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()) , ActiveDatabase, true, false);

                        if (MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0, "[OA_AccountsID]=" + tOA_AccountsID, "",false,false,false,0,pUnit)==false)
                        {
                            return;
                        }
                        // Only balance rows of the chosen cost centre are summed. Because the
                        // fields were reset to 0 above, two matching rows with stock balances 4
                        // and 6 give Stock 10.
                        DataRow[] _CostCenters = AccountDatatable.Select("[OA_CostCentreID]=" + MyDPCCstruct.CostCentreIDs);
                        for(int x = 0; x < _CostCenters.Length; x++)
                        {
                            if (CurrentRow["Item type"].ToString() == "1")
                            {
                                CurrentRow["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(_CostCenters[x]["Stock balance"].ToString(), 8);
                            }
                            CurrentRow["Stock"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Stock"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(_CostCenters[x]["Stock balance"].ToString(), 8);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the multiplier that turns an amount in FromCurrencyID into ToCurrencyID. An ID
        /// of 0 on either side means the register currency, and equal currencies give 1.
        /// </summary>
        private double PriceCorrector(Int32 FromCurrencyID, Int32 ToCurrencyID)
        {
            double tRate = 0;
            int tRegisterCurrenciesID = 0;
            tRegisterCurrenciesID = ActiveDatabase.RegisterCurrenciesID;
            if (ToCurrencyID == 0) ToCurrencyID = tRegisterCurrenciesID;
            if (FromCurrencyID == 0) FromCurrencyID = tRegisterCurrenciesID;
            if (FromCurrencyID == ToCurrencyID)
            {
                tRate = 1;
            }
            else if (FromCurrencyID == tRegisterCurrenciesID)
            {
                // From the register currency: with a fixed document rate, the factor is 1/_Rate,
                // or 1 when _Rate is 0. Otherwise it is 1/rate times NumberOfUnits. For example, a
                // rate of 250 per 100 units gives 1/250*100 = 0.4. A rate of 0 leaves the factor
                // at 0.
                if (_IsRateFixed)
                {
                    if (_Rate != 0)
                    {
                        tRate = 1 / _Rate;
                    }
                    else
                    {
                        tRate = 1;
                    }
                }
                else
                {
                    double tToCurrencyRate = MyCurrency.GetRate(ToCurrencyID, DocumentDate, ActiveDatabase);
                    if (tToCurrencyRate != 0)
                    {
                        tRate = 1 / tToCurrencyRate;
                    }
                    if (MyCurrency.NumberOfUnits != 0)
                    {
                        tRate = tRate * MyCurrency.NumberOfUnits;
                    }
                }
            }
            else if (ToCurrencyID == tRegisterCurrenciesID)
            {
                // Into the register currency, the factor is the source rate per single unit. For
                // example, 250 per 100 units gives 2.5.
                tRate = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase);
                if (MyCurrency.NumberOfUnits != 0)
                {
                    tRate = tRate / MyCurrency.NumberOfUnits;
                }
            }
            else
            {
                // Between two foreign currencies, the fixed branch divides the source rate by
                // _Rate. The other branch divides it by the target's per-unit rate. NumberOfUnits
                // is read right after each GetRate call, so each division uses the units value
                // MyCurrency holds at that moment. If _Rate or the target rate is 0, the factor
                // stays 0.
                if (_IsRateFixed)
                {
                    if (_Rate != 0)
                    {
                        tRate = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase) / _Rate;
                    }
                    if (MyCurrency.NumberOfUnits != 0)
                    {
                        tRate = tRate / MyCurrency.NumberOfUnits;
                    }
                }
                else
                {
                    double tToCurrencyRate = MyCurrency.GetRate(ToCurrencyID, DocumentDate, ActiveDatabase);
                    if (MyCurrency.NumberOfUnits != 0)
                    {
                        tToCurrencyRate = tToCurrencyRate / MyCurrency.NumberOfUnits;
                    }
                    if (tToCurrencyRate != 0)
                    {
                        tRate = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase) / tToCurrencyRate;
                    }
                    if (MyCurrency.NumberOfUnits != 0)
                    {
                        tRate = tRate / MyCurrency.NumberOfUnits;
                    }
                }
            }
            return tRate;
        }

        /// <summary>
        /// Resolves an item code into an item and fills the row. Empty text clears a smaller set of
        /// columns than SetOA_ItemsID does and returns true. A weight code is tried first. After
        /// that, an exact Code match is looked up, with apostrophes doubled for the N'' literal. An
        /// unknown code records error 51111 with the row locator and returns false.
        /// </summary>
        private bool SetItem(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue == "")
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                CurrentRow["Price"] = 0;
                CurrentRow["OA_StockUnitsID"] = 0;
                CurrentRow["Unit"] = "";
                CurrentRow["OA_AccountsID"] = 0;
                CurrentRow["Item type"] = 0;
                CurrentRow["Register parent account"] = "";
                CurrentRow["Item VAT type"] = 0;
                return true;
            }
            string tOA_ItemsID = "";
            double tWeight = 0;
            tOA_ItemsID = MyItem.GetIDAndWeightByCode(NewValue, ref tWeight, ActiveDatabase);
            // When the code is a weight code and the item loads, the weight becomes the row
            // Quantity, and the method returns false even though the row has been filled.
            if (tOA_ItemsID != "" && SetOA_ItemsID(tOA_ItemsID, CurrentRow))
            {//Weight type code is Found!
                // ResetingFlag is lowered only for the Quantity write and raised again right
                // after, so that single assignment is the only one made with the flag off.
                ResetingFlag = false;
                CurrentRow["Quantity"] = tWeight;
                ResetingFlag = true;
                return false;
            }
            tOA_ItemsID = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_Items", "Code =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (tOA_ItemsID == "")
            {
                ActiveDatabase.ErrorAdd(51111, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetItem", "JaldaDor", 0);
                return false;
            }
            return SetOA_ItemsID(tOA_ItemsID, CurrentRow);
        }

        /// <summary>
        /// Changes the row's unit by its name. Both rates are reset to 1 first. An item must
        /// already be set (error 51162), the name must be non-empty (51160), and the name must
        /// exist in OA_StockUnits (51159). OA_StockUnitsID is written only after RealSetStockUnit
        /// succeeds, followed by the stock and unit-cost refresh. Any failure returns false and
        /// leaves OA_StockUnitsID unchanged.
        /// </summary>
        private bool SetUnit(string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            PrevRate = 1;
            NewRate = 1;
            ResetingFlag = true;
            int tOA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (tOA_ItemsID == 0)
            {
                ActiveDatabase.ErrorAdd(51162, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }
            if (NewValue == "")
            {
                ActiveDatabase.ErrorAdd(51160, "", TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }

            string tOA_StockUnitsID = "";
            tOA_StockUnitsID = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "Unit =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (tOA_StockUnitsID == "")
            {
                ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }
            if (RealSetStockUnit(tOA_ItemsID, tOA_StockUnitsID, CurrentRow, ref PrevRate, ref NewRate) == false)
            {
                return false;
            }
            CurrentRow["OA_StockUnitsID"] = tOA_StockUnitsID;
            // The unit name is passed with apostrophes doubled, and it becomes the sale unit used
            // when listing balances.
            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, NewValue.Replace("'", "''"));
            GetUnitCost(CurrentRow);
            return true;
        }

        private bool CheckOA_ItemsID(string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            return true;
        }

        /// <summary>
        /// Changes the row's unit by its ID, with the same item and empty-value checks as SetUnit.
        /// Unlike SetUnit, it writes the Unit name before RealSetStockUnit and does not write
        /// OA_StockUnitsID itself. It also runs the stock and cost refresh even when
        /// RealSetStockUnit fails, then returns that method's result.
        /// </summary>
        private bool SetOA_StockUnitsID(string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            PrevRate = 1;
            NewRate = 1;
            ResetingFlag = true;
            int tOA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (tOA_ItemsID == 0)
            {
                ActiveDatabase.ErrorAdd(51162, "", "[" + NewValue + "] <T>Item should be specified before specifying unit !</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }
            if (NewValue == "")
            {
                ActiveDatabase.ErrorAdd(51160, "", TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }

            string tTempStr = "";
            tTempStr = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID =" + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            CurrentRow["Unit"] = tTempStr;
            bool tResult = RealSetStockUnit(tOA_ItemsID, NewValue, CurrentRow, ref PrevRate, ref NewRate);
            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, tTempStr);
            // The new unit ID is passed explicitly because the row's OA_StockUnitsID may not hold
            // it yet.
            GetUnitCost(CurrentRow, -1, MyDORVOTRO_Tools.GetIntValue(NewValue));
            return tResult;
        }

        /// <summary>
        /// Reloads the item and reprices the row for the unit given by ID. For double-register-unit
        /// items, the row's unit is reset to the sale unit and false is returned. A unit other than
        /// the item's principal unit must appear in ItemUnitsView as RelatedOA_StockUnitsID, or
        /// error 51161 is recorded and false returned.
        /// </summary>
        private bool RealSetStockUnit(int OA_ItemsID, string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            MyItem.SaleUnitIfIsNullGetUnit = true;
            if (MyItem.GetByID(OA_ItemsID, ActiveDatabase, true, 0) == false)
            {
                return false;
            }
            if (MyItem.HasDoubleRegisterUnit)
            {
                CurrentRow["Unit"] = MyItem.SaleUnit;
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                return false;
            }
            if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID)
            {//Unit is not item's principal unit (item has units from item units)
                if (MyItem.ItemUnitsView.Rows.Count == 0)
                {
                    ActiveDatabase.ErrorAdd(51161, "", "[" + NewValue + "] <T>Unit does not belong to item units!</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor", 0);
                    return false;
                }
                DataRow[] tItemUnitDataRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                if (tItemUnitDataRow.Length == 0)
                {
                    ActiveDatabase.ErrorAdd(51161, "", "[" + NewValue + "] <T>Unit does not belong to item units!</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor", 0);
                    return false;
                }
            }
            // The starting price is SalePrice, or the price for the document's sale price type,
            // and it is expressed per sale unit.
            double tItemPrice = MyItem.SalePrice;
            Int32 tOA_CurrenciesID = _OA_CurrenciesID;
            MyItem.GetSalePriceBySalePriceTypes(ref tItemPrice, ref tOA_CurrenciesID, _OA_SalePriceTypesID);
            // The price is moved to the chosen unit: dividing by the sale unit's Stock register
            // rate gives the principal unit, and multiplying by the new unit's rate gives the new
            // unit. For example, 24 per box with box rate 12 gives 2 per principal unit, and a
            // pack rate of 6 then gives 12. When the sale unit is the principal unit, only the
            // multiplication applies.
            if (MyItem.OA_StockUnitsID_SaleUnit != MyItem.OA_StockUnitsID)
            {//MyItem has principal unit different with sale unit
                if (MyDORVOTRO_Tools.GetIntValue(NewValue) == MyItem.OA_StockUnitsID)
                {//Unit has been changed to item's principal unit
                    DataRow[] tItemUnitDataRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + MyItem.OA_StockUnitsID_SaleUnit.ToString() + "'");
                    if (tItemUnitDataRow.Length > 0)
                    {//item has a sale unit in item units
                        tItemPrice = tItemPrice / MyDORVOTRO_Tools.GetDoubleValue(tItemUnitDataRow[0]["Stock register rate"].ToString(), 8);
                    }
                }
                else if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID_SaleUnit)
                {//Unit has been changed to item's non principal unit
                    DataRow[] tItemUnitDataRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + MyItem.OA_StockUnitsID_SaleUnit.ToString() + "'");
                    if (tItemUnitDataRow.Length > 0)
                    {//item has a sale unit in item units
                        tItemPrice = tItemPrice / MyDORVOTRO_Tools.GetDoubleValue(tItemUnitDataRow[0]["Stock register rate"].ToString(), 8);
                    }
                    tItemUnitDataRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                    if (tItemUnitDataRow.Length > 0)
                    {//item has a sale unit in item units
                        tItemPrice = tItemPrice * MyDORVOTRO_Tools.GetDoubleValue(tItemUnitDataRow[0]["Stock register rate"].ToString(), 8);
                    }
                }
            }
            else if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID_SaleUnit)
            {//Unit has been changed to item's non principal unit
                DataRow[] tItemUnitDataRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                if (tItemUnitDataRow.Length > 0)
                {//item has a sale unit in item units
                    tItemPrice = tItemPrice * MyDORVOTRO_Tools.GetDoubleValue(tItemUnitDataRow[0]["Stock register rate"].ToString(), 8);
                }
            }
            CurrentRow["Price"] = tItemPrice * PriceCorrector(tOA_CurrenciesID == 0 ? (MyItem.OA_CurrenciesID != 0 ? MyItem.OA_CurrenciesID : ActiveDatabase.RegisterCurrenciesID) : tOA_CurrenciesID, _OA_CurrenciesID);

            // The excise rate is recomputed for the chosen unit, as in SetOA_ItemsID. Excise is
            // recomputed even when _Rate is 0, using the existing ExciseRate. For example,
            // Quantity 4 times 0.333 gives 1.332, which rounds to 1.33.
            if (_Rate != 0)
            {
                CurrentRow["ExciseRate"] = ((MyItem.ExciseRate / MyItem.StockRegisterRate(MyItem.OA_StockUnitsID_ExciseUnit)) * MyItem.StockRegisterRate(MyDORVOTRO_Tools.GetIntValue(NewValue))) / _Rate;
            }
            CurrentRow["Excise"] = (System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["ExciseRate"].ToString(), 8), 2));

            return true;
        }

        private string TransactionsID_AndEntryIndexMessage(DataRow CurrentRow)
        {
            // The entry number is the row's position plus one. A row not found in its table's Rows
            // therefore yields 0.
            int tEntryIndex = CurrentRow.Table.Rows.IndexOf(CurrentRow) + 1;
            // Builds a line-prefixed locator for error messages. The transaction ID appears only
            // when ID is non-zero, and the managerial entry ID only when it is non-zero. For
            // example, ID 57 on the third row gives the transaction part and "[3]".
            return "\n" + MyDORVOTRO_Tools.GetStringValue(ID == 0 ? "" : "OA_TransactionsID [" + ID + "] ") + " " + (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0 ? "" : "OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"].ToString() + "]") + " <T>Entry number</T> [" + tEntryIndex + "]";
        }

        #region Properties

        /// <summary>
        /// Read-only view of _ID. Values of zero or less take the ID-free branches in
        /// GetTransactionJoin and in the error locator.
        /// </summary>
        public int ID
        {
            get
            {
                return _ID;
            }
        }

        public bool DocumentalConfirm
        {
            get
            {
                return _DocumentalConfirm;
            }
        }
        #endregion //Properties
    }

    #endregion
}
