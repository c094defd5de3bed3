/*
 * Computes the cost equivalent of an outgoing stock quantity for one account and cost centre (or
 * cost centre group) by FIFO or LIFO. GetFIFO_LIFO reads four tables in one call (purchases,
 * expenses, earlier write-offs and reverse incomes), merges reverse incomes into the purchase
 * rows, sorts them, and then appends the unsaved purchases, expenses and write-offs of the current
 * transaction. CalculateFIFO or CalculateLIFO first consumes the earlier write-offs from the
 * purchase Stock column, then allocates the requested quantity. Each allocation adds the
 * purchase's expense-loaded unit cost times the quantity taken into Equivalent and Equivalent2.
 * With FillAdditionalFields false, each allocation is recorded in the shared FIFOLIFODataTable
 * after the entry's old rows are removed; with it true, the purchase rows get extra price and cost
 * columns and can be handed back to the caller.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
namespace OA_BusinessObject
{
    /// <summary>
    /// Propiedades y métodos para una transacción
    /// </summary>
    public partial class Transaction : IDisposable
    {
        /// <summary>
        /// Calcula el equivalente de un descargo por el metodo FIFO o LIFO
        /// </summary>
        /// <param name="OA_AccountsID"></param>
        /// <param name="OA_CostCentreID"></param>
        /// <param name="OA_CostCentreGroupID"></param>
        /// <param name="OA_EntriesID"></param>
        /// <param name="IndexInEntriesList"></param>
        /// <param name="Stock"></param>
        /// <param name="Method"></param>
        /// <param name="Equivalent"></param>
        /// <param name="Equivalent2"></param>
        /// <param name="CalculateSucceed"></param>
        /// <param name="Invoises"></param>
        /// <param name="Expenses"></param>
        /// <param name="FillAdditionalFields"></param>
        /// <returns></returns>
        public bool GetFIFO_LIFO(int OA_AccountsID, int OA_CostCentreID, int OA_CostCentreGroupID, int OA_EntriesID, int IndexInEntriesList, double Stock, AccountWriteOffMethodENUM Method, ref double Equivalent, ref double Equivalent2, ref bool CalculateSucceed, ref DataTable Invoises, ref DataTable Expenses, bool FillAdditionalFields = false)
        {
            // Zero account or cost centre IDs are rejected before anything is read. Each logs its
            // own error code and returns false, leaving every ref output untouched.
            if (OA_AccountsID == 0)
            {
                ActiveDatabase.ErrorAdd(51110, "", "OA_AccountsID=0", TransactionMessage() ?? "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetFIFO_LIFO", "JaldaDor", 0);
                return false;
            }
            if (OA_CostCentreID == 0)
            {
                ActiveDatabase.ErrorAdd(51030, "", "OA_CostCentreID=0" + TransactionMessage(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetFIFO_LIFO", "JaldaDor", 0);
                return false;
            }

            // CalculateSucceed starts true and is set false only by the calculation, when the
            // available stock cannot cover the earlier write-offs or the requested quantity. A
            // true return value therefore does not by itself mean the quantity was covered.
            CalculateSucceed = true;

            // Leer informacion
            GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] mSaveDataToDatabasestruct = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[4];
            // Slot order matters: 0 purchases, 1 expenses, 2 earlier write-offs, 3 reverse
            // incomes. Each query fills the DataTable at the same index, and every later step
            // addresses the tables by these positions.
            DataTable[] resultDT = new DataTable[4];

            mSaveDataToDatabasestruct[0].SQL_SELECT_String = FIFO_SQLCommand_InvoicesFromPrevTrnsactionString(OA_AccountsID, OA_CostCentreID, OA_CostCentreGroupID, FillAdditionalFields);
            mSaveDataToDatabasestruct[1].SQL_SELECT_String = FIFO_SQLCommand_ExpensesFromPrevTrnsactionString(OA_AccountsID, OA_CostCentreID, OA_CostCentreGroupID, FillAdditionalFields);
            // The write-off query is the only one that depends on Method. CalculateFIFO reads only
            // the first row's Stock, while CalculateLIFO replays every row.
            mSaveDataToDatabasestruct[2].SQL_SELECT_String = FIFO_SQLCommand_WriteOfFromPrevTrnsactionString(OA_AccountsID, OA_CostCentreID, OA_CostCentreGroupID, Method, false, false);
            mSaveDataToDatabasestruct[3].SQL_SELECT_String = FIFO_SQLCommand_ReverceIncomeFromPrevTrnsactionString(OA_AccountsID, OA_CostCentreID, OA_CostCentreGroupID, FillAdditionalFields);

            // A read failure logs the tools' error number, description and command, and returns
            // false before any table is processed.
            if (MyDORVOTRO_Tools.ReadDataFromDatabase(-1, mSaveDataToDatabasestruct, resultDT, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription + TransactionMessage(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "FIFO_Calc", "JaldaDor", 0);
                return false;
            }

            // Agregar las entradas de devoluciones a la tabla de entradas
            GetReverseIncome(ref resultDT[0], resultDT[3], FillAdditionalFields);

            // Ordenar
            SortTables(ref resultDT[0], ref resultDT[2], Method);

            // Agregar informacion de la transaccion acutal (Todavia no esta guardada en la base de datos)
            FIFO_InvoicesFromCurrentTransaction(ref resultDT[0], OA_AccountsID, OA_CostCentreID, OA_CostCentreGroupID, IndexInEntriesList, FillAdditionalFields);
            // These appends run after SortTables, so the unsaved transaction's rows sit after all
            // stored rows whatever their date. The purchase rows added just above carry
            // OA_EntriesID 0 and a 1-based InvoiceSequenceNumber, which GetExpenses uses to find
            // their expenses.
            FIFO_ExpensesFromCurrentTransaction(ref resultDT[1], OA_AccountsID, OA_CostCentreID, OA_CostCentreGroupID, IndexInEntriesList);
            FIFO_WriteOfFromCurrentTransaction(ref resultDT[2], OA_AccountsID, OA_CostCentreID, OA_CostCentreGroupID, IndexInEntriesList, Method, false);

            // rellenar campos adicionales
            if (FillAdditionalFields)
            {
                // The price and cost columns are added before the calculation because
                // ReflectExpences and FillCalculatedValues write into them during CalculateFIFO or
                // CalculateLIFO.
                AddAdditionalFields(ref resultDT[0], false);
            }
            // Realizar calculos FIFO/LIFO
            if (Method == AccountWriteOffMethodENUM.FIFO)
            {
                // Equivalent and Equivalent2 are not reset here, so the calculation adds onto
                // whatever values the caller passed in.
                CalculateFIFO(ref resultDT[0], resultDT[1], resultDT[2], Stock, ref Equivalent, ref Equivalent2, ref CalculateSucceed, OA_EntriesID, IndexInEntriesList, FillAdditionalFields);
            }
            else if (Method == AccountWriteOffMethodENUM.LIFO)
            {
                CalculateLIFO(ref resultDT[0], resultDT[1], resultDT[2], Stock, ref Equivalent, ref Equivalent2, ref CalculateSucceed, OA_EntriesID, IndexInEntriesList, FillAdditionalFields);
            }
            else
            {
                // Any other write-off method logs an error and returns false without calculating
                // anything.
                ActiveDatabase.ErrorAdd(51066, "", "FIFO/LIFO datatable can construct for item related active account, with FIFO or LIFO writeoff method.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetFIFO_LIFO", "JaldaDor", 0);
                return false;
            }

            // The totals are rounded to 8 decimals, the same precision used for the stock and
            // amount running values inside the calculation.
            Equivalent = Math.Round(Equivalent, 8);
            Equivalent2 = Math.Round(Equivalent2, 8);

            if (FillAdditionalFields)
            {
                // Tables are handed back only on the FillAdditionalFields path, and only to a
                // caller that passed a non-null table. The caller's table is replaced by the
                // calculation table, not filled.
                if (Invoises != null)
                {
                    Invoises = resultDT[0];
                }
                if (Expenses != null)
                {
                    Expenses = resultDT[1];
                }
            }
            return true;
        }

        /// <summary>
        /// Agregar campos adicionales a la tabla de calculo FIFO/LIFO
        /// </summary>
        /// <param name="Invoices"></param>
        /// <param name="GetInfoForReturnTheGoods"></param>
        private void AddAdditionalFields(ref DataTable Invoices, bool GetInfoForReturnTheGoods = false)
        {
            // Agregar campos adicionales
            if (GetInfoForReturnTheGoods == false)
            {
                // Adding a column whose name already exists throws, so this must run once per
                // freshly read table. GetFIFO_LIFO calls it only with GetInfoForReturnTheGoods
                // false.
                Invoices.Columns.Add("InvoiceAmount", typeof(double));
                Invoices.Columns.Add("InvoiceUnitPrice", typeof(double));
                Invoices.Columns.Add("InvoiceAmount2", typeof(double));
                Invoices.Columns.Add("InvoiceUnitPrice2", typeof(double));
                Invoices.Columns.Add("ActualUnitPrice", typeof(double));
                Invoices.Columns.Add("ActualUnitPrice2", typeof(double));
                Invoices.Columns.Add("TransactionQuantity", typeof(double));
                Invoices.Columns.Add("CalculatedCost", typeof(double));
                Invoices.Columns.Add("CalculatedCost2", typeof(double));

                // Each row gets its prices from ActualAmount before any expense is added.
                // ReflectExpences later raises ActualUnitPrice and ActualUnitPrice2 on rows that
                // have expenses.
                for (int i = 0; i < Invoices.Rows.Count; i++)
                {
                    DataRow InvoicesDR = Invoices.Rows[i];
                    FillInvoiceAdditionalFields(ref InvoicesDR);
                }
                return;
            }
            // The write-off variant fills the same price logic under WriteOff column names,
            // through FillWriteOffAdditionalFields.
            Invoices.Columns.Add("WriteOffAmount", typeof(double));
            Invoices.Columns.Add("WriteOffUnitPrice", typeof(double));
            Invoices.Columns.Add("WriteOffAmount2", typeof(double));
            Invoices.Columns.Add("WriteOffUnitPrice2", typeof(double));
            Invoices.Columns.Add("ActualUnitPrice", typeof(double));
            Invoices.Columns.Add("ActualUnitPrice2", typeof(double));
            Invoices.Columns.Add("TransactionQuantity", typeof(double));
            Invoices.Columns.Add("CalculatedCost", typeof(double));
            Invoices.Columns.Add("CalculatedCost2", typeof(double));

            for (int i = 0; i < Invoices.Rows.Count; i++)
            {
                DataRow InvoicesDR = Invoices.Rows[i];
                FillWriteOffAdditionalFields(ref InvoicesDR);
            }
            return;
        }

        /// <summary>
        /// Ordena las compras por fecha y transaccion, y en LIFO los descargos por fecha
        /// </summary>
        /// <param name="Invoices"></param>
        /// <param name="WriteOf"></param>
        /// <param name="Metod"></param>
        private void SortTables(ref DataTable Invoices, ref DataTable WriteOf, AccountWriteOffMethodENUM Metod)
        {
            // Oldest purchases come first, with ties on date broken by transaction ID, so
            // CalculateFIFO walks the table forward and CalculateLIFO walks backward from the
            // newest. ToTable builds a new table in view order, which is why both tables are
            // passed by ref and replaced.
            Invoices.DefaultView.Sort = "TransactionDate,OA_TransactionsID";
            Invoices = Invoices.DefaultView.ToTable();
            // Only LIFO needs the write-offs in date order, because it replays them one at a time
            // against the purchases that existed at each date.
            if (Metod == AccountWriteOffMethodENUM.LIFO)
            {
                WriteOf.DefaultView.Sort = "TransactionDate";
                WriteOf = WriteOf.DefaultView.ToTable();
            }
        }

        /// <summary>
        /// Calcula de forma FIFO el total de la merca y su equivalente
        /// </summary>
        /// <param name="Invoices"></param>
        /// <param name="Expences"></param>
        /// <param name="WriteOf"></param>
        /// <param name="StockValue"></param>
        /// <param name="Equivalent"></param>
        /// <param name="Equivalent2"></param>
        /// <param name="CalculateSucceed"></param>
        /// <param name="OA_EntriesID"></param>
        /// <param name="IndexInEntriesList"></param>
        /// <param name="FillAdditionalFields"></param>
        private void CalculateFIFO(ref DataTable Invoices, DataTable Expences, DataTable WriteOf, double StockValue, ref double Equivalent, ref double Equivalent2, ref bool CalculateSucceed, int OA_EntriesID, int IndexInEntriesList, bool FillAdditionalFields = false)
        {
            // With no purchase rows nothing is calculated. CalculateSucceed stays as it was, the
            // outputs keep their incoming values, and the saved allocation rows are not removed.
            if (Invoices.Rows.Count == 0)
            {
                return;
            }
            // Earlier write-offs are stored as negative Stock, so negating the first write-off row
            // gives the quantity already taken. That quantity is removed from the oldest purchases
            // before the new quantity is allocated.
            double TotalInvoicesStock = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(WriteOf.Rows[0]["Stock"].ToString()) * -1, 8);
            if (FillAdditionalFields == false)
            {
                // Old allocation rows for this entry are cleared first, so a recalculation
                // replaces them instead of adding duplicates.
                RemoveSavedFIFOLIFO(OA_EntriesID, IndexInEntriesList);
            }

            double EntryStockWriteOff = 0;
            double EntryEquivalentWriteOff = 0;
            double EntryEquivalent2WriteOff = 0;
            // Example: purchases with Stock 10, 5 and 8, and 12 already written off. Row 0 is
            // emptied, leaving 2 to cover, and row 1 drops to 3. A new quantity of 4 then takes 3
            // from row 1 and 1 from row 2.
            for (int i = 0; i < Invoices.Rows.Count; i++)
            {
                DataRow InvoicesDR = Invoices.Rows[i];
                // Expenses are added into this row's ActualAmount before its unit cost is used.
                // Each row is visited once per call, so its expenses are added only once.
                GetExpenses(ref InvoicesDR, Expences, FillAdditionalFields);
                if (TotalInvoicesStock > 0)
                {
                    // A purchase smaller than what remains of the earlier write-offs is emptied
                    // and skipped. Otherwise the purchase keeps the difference, and the earlier
                    // write-offs are fully covered.
                    if (MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString()) < TotalInvoicesStock)
                    {
                        TotalInvoicesStock = TotalInvoicesStock - MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString());
                        TotalInvoicesStock = Math.Round(TotalInvoicesStock, 8);
                        InvoicesDR["Stock"] = 0;
                        continue;
                    }
                    InvoicesDR["Stock"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString()) - TotalInvoicesStock, 8);
                    TotalInvoicesStock = 0;
                }
                if (TotalInvoicesStock > 0)
                {
                    CalculateSucceed = false;
                    Equivalent = 0;
                    Equivalent2 = 0;
                }

                // Rows emptied by earlier write-offs are skipped, as are rows reached after the
                // new quantity is fully covered.
                if ((StockValue > 0) && (MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString()) > 0))
                {
                    if (StockValue >= MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString()))
                    {
                        EntryStockWriteOff = MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString());
                        StockValue = StockValue - EntryStockWriteOff;
                        StockValue = Math.Round(StockValue, 8);
                    }
                    else
                    {
                        EntryStockWriteOff = StockValue;
                        StockValue = 0;
                    }
                    // Unit cost is ActualAmount divided by the original InvoiceQuantity, not by
                    // the remaining Stock. Example: ActualAmount 100 (80 plus 20 of expenses) and
                    // InvoiceQuantity 10 give 10 per unit, so taking 3 units adds 30.
                    EntryEquivalentWriteOff = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["ActualAmount"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["InvoiceQuantity"].ToString()) * EntryStockWriteOff, 8);
                    EntryEquivalent2WriteOff = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["ActualAmount2"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["InvoiceQuantity"].ToString()) * EntryStockWriteOff, 8);
                    Equivalent = Equivalent + EntryEquivalentWriteOff;
                    Equivalent2 = Equivalent2 + EntryEquivalent2WriteOff;
                    // The FillAdditionalFields path writes the cost into the purchase row. The
                    // other path records the allocation in FIFOLIFODataTable instead.
                    if (FillAdditionalFields)
                    {
                        FillCalculatedValues(ref InvoicesDR, EntryStockWriteOff);
                    }
                    else
                    {
                        SaveFIFOLIFO(ref InvoicesDR, OA_EntriesID, IndexInEntriesList, EntryStockWriteOff, EntryEquivalentWriteOff, EntryEquivalent2WriteOff);
                    }
                }
            }
            // Any quantity left after the last purchase means stock ran short. Both results are
            // set to zero and CalculateSucceed is set false.
            if (StockValue > 0)
            {
                CalculateSucceed = false;
                Equivalent = 0;
                Equivalent2 = 0;
            }
        }

        /// <summary>
        /// Calcula de forma LIFO el total de la merca y su equivalente
        /// </summary>
        /// <param name="Invoices"></param>
        /// <param name="Expences"></param>
        /// <param name="WriteOf"></param>
        /// <param name="StockValue"></param>
        /// <param name="Equivalent"></param>
        /// <param name="Equivalent2"></param>
        /// <param name="CalculateSucceed"></param>
        /// <param name="OA_EntriesID"></param>
        /// <param name="IndexInEntriesList"></param>
        /// <param name="FillAdditionalFields"></param>
        private void CalculateLIFO(ref DataTable Invoices, DataTable Expences, DataTable WriteOf, double StockValue, ref double Equivalent, ref double Equivalent2, ref bool CalculateSucceed, int OA_EntriesID, int IndexInEntriesList, bool FillAdditionalFields = false)
        {
            // With no purchase rows this returns with nothing changed, as in CalculateFIFO.
            if (Invoices.Rows.Count == 0)
            {
                return;
            }
            if (FillAdditionalFields == false)
            {
                RemoveSavedFIFOLIFO(OA_EntriesID, IndexInEntriesList);
            }

            double TotalInvoicesStock;

            // Agregar los gastos
            if (Expences.Rows.Count > 0)
            {
                // Expenses are added up front because the loops below visit rows in several passes
                // and in reverse order. With no expense rows this step is skipped.
                for (int i = 0; i < Invoices.Rows.Count; i++)
                {
                    DataRow InvoicesDR = Invoices.Rows[i];
                    GetExpenses(ref InvoicesDR, Expences, FillAdditionalFields);
                }
            }

            // Descargos y devoluciones
            for (int i = 0; i < WriteOf.Rows.Count; i++)
            {
                // Each earlier write-off is replayed in date order and consumes the newest
                // purchases that already existed at its date.
                DateTime TransactionDate = DateTime.Parse(WriteOf.Rows[i]["TransactionDate"].ToString());
                int OA_EntriesID2 = MyDORVOTRO_Tools.GetIntValue(WriteOf.Rows[i]["OA_EntriesID"].ToString());
                // A write-off's Stock is negative, so negating it gives the quantity it took.
                TotalInvoicesStock = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(WriteOf.Rows[i]["Stock"].ToString()) * -1, 8);

                // Descargos a compras anteriores
                for (int h = Invoices.Rows.Count - 1; h >= 0; h--)
                {
                    // The walk goes from the newest row backward and passes over rows that are
                    // already emptied.
                    DataRow InvoicesDR = Invoices.Rows[h];
                    if (MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString()) > 0)
                    {
                        // A purchase dated after the write-off fails every branch below and is
                        // skipped. Its stock stays available for later write-offs and for the new
                        // quantity.
                        int CompareResult = DateTime.Compare(DateTime.Parse(InvoicesDR["TransactionDate"].ToString()), TransactionDate);
                        if ((CompareResult < 0)	// Base de datos Invoices con fecha anterior a la fecha del descargo
                            || ((CompareResult == 0)	// Las fechas de las transacciones coinciden
                                && (OA_EntriesID2 > 0)	// El descargo esta guardado en la base de datos
                                && (MyDORVOTRO_Tools.GetIntValue(InvoicesDR["OA_EntriesID"].ToString()) > 0)	// Esta compra esta guardada en la base de datos
                                && (MyDORVOTRO_Tools.GetIntValue(InvoicesDR["OA_EntriesID"].ToString()) < OA_EntriesID2)) // OA_EntriesID del key de la compra es menor que OA_EntriesID del key del descargo => La comra es anterior a el descargo
                            || ((CompareResult == 0)	// Las fechas de las transacciones coinciden
                                && (OA_EntriesID2 == 0))	// En esta transaccion (nueva o editada) el descargo esta mas abajo en la tabla de entries => es posterior al la compra
                            )
                        {
                            // Example: a purchase on Jan 1 with 10, one on Feb 1 with 5, and a
                            // write-off of 8 dated Jan 15. Feb 1 is skipped because of its date,
                            // Jan 1 drops to 2, and the walk breaks.
                            if (TotalInvoicesStock > 0)
                            {
                                // A purchase smaller than the remainder is emptied, and the walk
                                // goes on to older rows. Otherwise the purchase keeps the
                                // difference and the walk stops.
                                if (MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString()) < TotalInvoicesStock)
                                {
                                    TotalInvoicesStock = TotalInvoicesStock - MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString());
                                    TotalInvoicesStock = Math.Round(TotalInvoicesStock, 8);
                                    InvoicesDR["Stock"] = 0;
                                    continue;
                                }
                                InvoicesDR["Stock"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString()) - TotalInvoicesStock, 8);
                                TotalInvoicesStock = 0;
                                break;
                            }
                            // A write-off with no positive quantity consumes nothing; the walk
                            // stops at the first eligible purchase.
                            break;
                        }
                    }
                }
                // If older purchases could not cover an earlier write-off, the calculation fails
                // at once with zero results, before the new quantity is allocated.
                if (TotalInvoicesStock > 0)
                {
                    CalculateSucceed = false;
                    Equivalent = 0;
                    Equivalent2 = 0;
                    return;
                }
            }

            // Descargos de esta transaccion
            // Agregar el Nuevo descargo
            double EntryStockWriteOff = 0;
            double EntryEquivalentWriteOff = 0;
            double EntryEquivalent2WriteOff = 0;
            // The new quantity is taken from the newest row backward, with no date check.
            // Continuing the example, a new quantity of 6 takes 5 from Feb 1 and 1 of the 2 left
            // on Jan 1.
            for (int i = Invoices.Rows.Count - 1; i >= 0; i--)
            {
                DataRow InvoicesDR = Invoices.Rows[i];
                if ((MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString()) > 0) && (StockValue > 0))
                {
                    if (StockValue >= MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString()))
                    {
                        EntryStockWriteOff = MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString());
                        StockValue = StockValue - EntryStockWriteOff;
                        StockValue = Math.Round(StockValue, 8);
                    }
                    else
                    {
                        EntryStockWriteOff = StockValue;
                        StockValue = 0;
                    }
                    // The unit cost follows the same rule as FIFO: ActualAmount divided by the
                    // original InvoiceQuantity, times the quantity taken.
                    EntryEquivalentWriteOff = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["ActualAmount"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["InvoiceQuantity"].ToString()) * EntryStockWriteOff, 8);
                    EntryEquivalent2WriteOff = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["ActualAmount2"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["InvoiceQuantity"].ToString()) * EntryStockWriteOff, 8);
                    Equivalent = Equivalent + EntryEquivalentWriteOff;
                    Equivalent2 = Equivalent2 + EntryEquivalent2WriteOff;
                    if (FillAdditionalFields)
                    {
                        FillCalculatedValues(ref InvoicesDR, EntryStockWriteOff);
                    }
                    else
                    {
                        SaveFIFOLIFO(ref InvoicesDR, OA_EntriesID, IndexInEntriesList, EntryStockWriteOff, EntryEquivalentWriteOff, EntryEquivalent2WriteOff);
                    }
                    // The method returns as soon as the quantity is covered, leaving older rows
                    // untouched and CalculateSucceed as it was.
                    if (StockValue == 0)
                    {
                        return;
                    }
                }
            }
            // This point is reached only when the rows ran out before the quantity did, so the
            // results are zeroed and marked as failed.
            if (StockValue > 0)
            {
                CalculateSucceed = false;
                Equivalent = 0;
                Equivalent2 = 0;
            }
        }

        /// <summary>
        /// Agrega los campos adicionales a un rgistro de FIFO/LIFO, utilizado en facturas
        /// </summary>
        /// <param name="InvoicesDR"></param>
        private void FillInvoiceAdditionalFields(ref DataRow InvoicesDR)
        {
            // Unit prices are divided by the row's Stock at the time the columns are added: after
            // reverse incomes are merged and before any write-off is consumed. A zero Stock gives
            // a price of 0 instead of a division.
            InvoicesDR["InvoiceAmount"] = InvoicesDR["ActualAmount"];
            if (MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString()) != 0)
            {
                InvoicesDR["InvoiceUnitPrice"] = MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["ActualAmount"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString());
            }
            else
            {
                InvoicesDR["InvoiceUnitPrice"] = 0;
            }
            InvoicesDR["InvoiceAmount2"] = InvoicesDR["ActualAmount2"];
            if (MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString()) != 0)
            {
                InvoicesDR["InvoiceUnitPrice2"] = MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["ActualAmount2"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString());
            }
            else
            {
                InvoicesDR["InvoiceUnitPrice2"] = 0;
            }
            // ActualUnitPrice starts equal to the invoice price and is raised by ReflectExpences
            // when expenses belong to the row.
            InvoicesDR["ActualUnitPrice"] = InvoicesDR["InvoiceUnitPrice"];
            InvoicesDR["ActualUnitPrice2"] = InvoicesDR["InvoiceUnitPrice2"];
        }

        /// <summary>
        /// Agrega los campos adicionales a un rgistro de FIFO/LIFO, utilizado en descargos
        /// </summary>
        /// <param name="InvoicesDR"></param>
        private void FillWriteOffAdditionalFields(ref DataRow InvoicesDR)
        {
            // This applies the same rule as FillInvoiceAdditionalFields under the WriteOff column
            // names.
            InvoicesDR["WriteOffAmount"] = InvoicesDR["ActualAmount"];
            if (MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString()) != 0)
            {
                InvoicesDR["WriteOffUnitPrice"] = MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["ActualAmount"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString());
            }
            else
            {
                InvoicesDR["WriteOffUnitPrice"] = 0;
            }
            InvoicesDR["WriteOffAmount2"] = InvoicesDR["ActualAmount2"];
            if (MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString()) != 0)
            {
                InvoicesDR["WriteOffUnitPrice2"] = MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["ActualAmount2"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString());
            }
            else
            {
                InvoicesDR["WriteOffUnitPrice2"] = 0;
            }
            InvoicesDR["ActualUnitPrice"] = InvoicesDR["WriteOffUnitPrice"];
            InvoicesDR["ActualUnitPrice2"] = InvoicesDR["WriteOffUnitPrice2"];
        }

        /// <summary>
        /// Calcular costo del producto descargado
        /// </summary>
        /// <param name="InvoicesDR"></param>
        /// <param name="Quantity"></param>
        private void FillCalculatedValues(ref DataRow InvoicesDR, double Quantity)
        {
            // Example: ActualUnitPrice 10 and Quantity 3 give a CalculatedCost of 30. The columns
            // must already exist, added by AddAdditionalFields.
            InvoicesDR["TransactionQuantity"] = Quantity;
            InvoicesDR["CalculatedCost"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["ActualUnitPrice"].ToString()) * Quantity, 8);
            InvoicesDR["CalculatedCost2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["ActualUnitPrice2"].ToString()) * Quantity, 8);
        }

        /// <summary>
        /// Guardar valores de descargo en FIFOLIFODataTable para ser guardados en la base de datos
        /// </summary>
        /// <param name="InvoicesDR"></param>
        /// <param name="OA_EntriesID"></param>
        /// <param name="IndexInEntriesList"></param>
        /// <param name="Quantity"></param>
        /// <param name="Equivalent"></param>
        /// <param name="Equivalent2"></param>
        private void SaveFIFOLIFO(ref DataRow InvoicesDR, int OA_EntriesID, int IndexInEntriesList, double Quantity, double Equivalent, double Equivalent2)
        {
            // IndexInEntriesList is zero-based, while the stored SequenceNumber is one-based. This
            // matches RemoveSavedFIFOLIFO and the InvoiceSequenceNumber given to
            // current-transaction purchases.
            IndexInEntriesList++;
            FIFOLIFODataTable.Rows.Add();
            int NewRowIndex = FIFOLIFODataTable.Rows.Count - 1;
            FIFOLIFODataTable.Rows[NewRowIndex]["SequenceNumber"] = IndexInEntriesList;
            // Purchases of the unsaved transaction carry OA_EntriesID 0, so for them only
            // InvoiceSequenceNumber identifies the source row. That column exists only after
            // FIFO_InvoicesFromCurrentTransaction has added it.
            FIFOLIFODataTable.Rows[NewRowIndex]["InvoiceOA_EntriesID"] = InvoicesDR["OA_EntriesID"];
            if (InvoicesDR.Table.Columns.Contains("InvoiceSequenceNumber"))
            {
                FIFOLIFODataTable.Rows[NewRowIndex]["InvoiceSequenceNumber"] = InvoicesDR["InvoiceSequenceNumber"];
            }
            FIFOLIFODataTable.Rows[NewRowIndex]["Stock"] = Quantity;
            FIFOLIFODataTable.Rows[NewRowIndex]["Equivalent"] = Equivalent;
            FIFOLIFODataTable.Rows[NewRowIndex]["Equivalent2"] = Equivalent2;
        }

        /// <summary>
        /// Eliminar valores aguardados en FIFOLIFODataTable en la edicion de una transaccion
        /// </summary>
        /// <param name="OA_EntriesID"></param>
        /// <param name="IndexInEntriesList"></param>
        public void RemoveSavedFIFOLIFO(int OA_EntriesID, int IndexInEntriesList)
        {
            // Converts to the one-based SequenceNumber written by SaveFIFOLIFO.
            IndexInEntriesList++;
            // Rows matching either the stored entry ID or the sequence number are removed, so both
            // saved and unsaved entries lose their earlier allocation.
            DataRow[] result = FIFOLIFODataTable.Select("OA_EntriesID='" + OA_EntriesID.ToString() + "' OR SequenceNumber='" + IndexInEntriesList + "'");
            if (result.Length > 0)
            {
                for (int i = 0; i < result.Length; i++)
                {
                    result[i].Delete();
                }
                // AcceptChanges removes the deleted rows from Rows entirely, so later counts and
                // row indexes do not include them.
                FIFOLIFODataTable.AcceptChanges();
            }
        }

        /// <summary>
        /// Adds to a purchase row every expense tied to it. Stored purchases match on
        /// RelatedOA_EntriesID; unsaved ones (OA_EntriesID 0) match RelatedSequenceNumber against
        /// their InvoiceSequenceNumber. Calling this twice on the same row adds the expenses twice.
        /// </summary>
        private void GetExpenses(ref DataRow InvoicesDR, DataTable Expences, bool FillAdditionalFields)
        {
            if (MyDORVOTRO_Tools.GetIntValue(InvoicesDR["OA_EntriesID"].ToString()) > 0)
            {
                DataRow[] result = Expences.Select("RelatedOA_EntriesID='" + InvoicesDR["OA_EntriesID"].ToString() + "'");
                if (result.Length > 0)
                {
                    for (int i = 0; i < result.Length; i++)
                    {
                        ReflectExpences(ref InvoicesDR, result[i], FillAdditionalFields);
                    }
                }
                // A stored purchase does not go on to the sequence-number match, even when no
                // expense row matched.
                return;
            }
            // The sequence-number lookup runs only when the row's number does not exceed the
            // number of expense rows.
            if (MyDORVOTRO_Tools.GetIntValue(InvoicesDR["InvoiceSequenceNumber"].ToString()) <= Expences.Rows.Count)
            {
                DataRow[] result = Expences.Select("RelatedSequenceNumber='" + InvoicesDR["InvoiceSequenceNumber"].ToString() + "'");
                if (result.Length > 0)
                {
                    for (int i = 0; i < result.Length; i++)
                    {
                        ReflectExpences(ref InvoicesDR, result[i], FillAdditionalFields);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the expense's Equivalent and Equivalent2 into the purchase amounts. Example:
        /// ActualAmount 80, an expense of 20 and Stock 10 give ActualAmount 100 and, on the
        /// FillAdditionalFields path, an ActualUnitPrice of 10. A zero Stock sets both unit prices
        /// to 0.
        /// </summary>
        private void ReflectExpences(ref DataRow InvoicesDR, DataRow Ex, bool FillAdditionalFields)
        {
            InvoicesDR["ActualAmount"] = MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["ActualAmount"].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(Ex["Equivalent"].ToString());
            InvoicesDR["ActualAmount2"] = MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["ActualAmount2"].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(Ex["Equivalent2"].ToString());
            if (FillAdditionalFields)
            {
                if (MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString()) != 0)
                {
                    InvoicesDR["ActualUnitPrice"] = MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["ActualAmount"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString());
                    InvoicesDR["ActualUnitPrice2"] = MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["ActualAmount2"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(InvoicesDR["Stock"].ToString());
                    return;
                }
                InvoicesDR["ActualUnitPrice"] = 0;
                InvoicesDR["ActualUnitPrice2"] = 0;
            }
        }

        /// <summary>
        /// Pasar todas las transacciones de entrada de mercancia (devoluciones de clientes) a las entradas para calcular el FIFO/LIFO
        /// </summary>
        /// <param name="Invoices"></param>
        /// <param name="ReverseIncomes"></param>
        /// <param name="FillAdditionalFields"></param>
        private void GetReverseIncome(ref DataTable Invoices, DataTable ReverseIncomes, bool FillAdditionalFields)
        {
            if (ReverseIncomes.Rows.Count == 0)
            {
                return;
            }
            for (int i = 0; i < ReverseIncomes.Rows.Count; i++)
            {
                // Looks for a purchase row whose OA_EntriesID equals the return's
                // RelatedOA_EntriesID; -1 means none was found.
                int Result = MyDORVOTRO_Tools.FindInDataTable(Invoices, "OA_EntriesID", ReverseIncomes.Rows[i]["RelatedOA_EntriesID"].ToString(), 0, false);
                if (Result == -1)
                {
                    // Without a matching purchase, the return becomes a purchase row of its own,
                    // carrying its own date, amounts and stock.
                    DataRow NewRow = Invoices.NewRow();
                    NewRow["TransactionDate"] = ReverseIncomes.Rows[i]["TransactionDate"];
                    NewRow["OA_TransactionsID"] = ReverseIncomes.Rows[i]["OA_TransactionsID"];
                    NewRow["OA_EntriesID"] = ReverseIncomes.Rows[i]["OA_EntriesID"];
                    NewRow["InvoiceQuantity"] = ReverseIncomes.Rows[i]["InvoiceQuantity"];
                    NewRow["Stock"] = ReverseIncomes.Rows[i]["Stock"];
                    NewRow["ActualAmount"] = ReverseIncomes.Rows[i]["ActualAmount"];
                    NewRow["ActualAmount2"] = ReverseIncomes.Rows[i]["ActualAmount2"];
                    NewRow["RelatedOA_EntriesID"] = ReverseIncomes.Rows[i]["RelatedOA_EntriesID"];
                    if (FillAdditionalFields)
                    {
                        NewRow["DocumentNumber"] = ReverseIncomes.Rows[i]["DocumentNumber"];
                    }
                    Invoices.Rows.Add(NewRow);
                    continue;
                }
                // With a match, the return is merged into that purchase. Example: Stock 4,
                // InvoiceQuantity 10 and ActualAmount 100, plus a return of 2 units worth 20, give
                // Stock 6, InvoiceQuantity 12 and ActualAmount 120, so the unit cost stays at 10.
                DataRow row = Invoices.Rows[Result];
                row["ActualAmount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(row["ActualAmount"].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(ReverseIncomes.Rows[i]["ActualAmount"].ToString()), 8);
                row["ActualAmount2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(row["ActualAmount2"].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(ReverseIncomes.Rows[i]["ActualAmount2"].ToString()), 8);
                row["Stock"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(row["Stock"].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(ReverseIncomes.Rows[i]["Stock"].ToString()), 8);
                row["InvoiceQuantity"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(row["InvoiceQuantity"].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(ReverseIncomes.Rows[i]["InvoiceQuantity"].ToString()), 8);
            }
            // Commits the added and changed rows before SortTables copies the table.
            Invoices.AcceptChanges();
        }

        /// <summary>
        /// Agreagar en las compras del FIFO/LIFO la informacion de la transaccion actual, se llama antes de guardar, los datos de las transacciones del objeto transaccion a la tabla
        /// </summary>
        /// <param name="Invoices"></param>
        /// <param name="OA_AccountsID"></param>
        /// <param name="OA_CostCentreID"></param>
        /// <param name="OA_CostCentreGroupID"></param>
        /// <param name="IndexInEntriesList"></param>
        /// <param name="FillAdditionalFields"></param>
        private void FIFO_InvoicesFromCurrentTransaction(ref DataTable Invoices, int OA_AccountsID, int OA_CostCentreID, int OA_CostCentreGroupID, int IndexInEntriesList, bool FillAdditionalFields)
        {
            // Index 0 has no earlier entries to take, and an index at or past the row count adds
            // nothing. Only indexes from 1 to Count - 1 go on.
            if (IndexInEntriesList >= EntriesListView.Rows.Count || IndexInEntriesList <= 0)
            {
                return;
            }
            // Obtener las transacciones con indice igual o menor que IndexInEntriesList que no esten guardadas en la base de datos dejando afuera transacciones futuras si las hay
            DataTable DT = EntriesListView.AsEnumerable().Take(IndexInEntriesList).CopyToDataTable();
            // Take keeps rows 0 to IndexInEntriesList - 1 in list order, so a row's position in DT
            // equals its position in EntriesListView.
            if (DT.Rows.Count == 0)
            {
                return;
            }

            DataRow[] InvoicesFromThisTransaction;
            // Only debit entries that add stock to the same account count as purchases. A positive
            // group ID filters on the group; otherwise the filter uses the cost centre.
            string ff = "[Debit stock]>0 AND [OA_AccountsID]=" + OA_AccountsID.ToString() + " AND ";
            if (OA_CostCentreGroupID > 0)
            {
                InvoicesFromThisTransaction = DT.Select(ff + " [OA_CostCentreGroupID]='" + OA_CostCentreGroupID + "'");
            }
            else
            {
                InvoicesFromThisTransaction = DT.Select(ff + " [OA_CostCentreID]='" + OA_CostCentreID + "'");
            }

            if (Invoices.Columns.Contains("InvoiceSequenceNumber") == false)
            {
                // The column is added even when no row matches, so later lookups of
                // InvoiceSequenceNumber by column name find it.
                Invoices.Columns.Add("InvoiceSequenceNumber", typeof(Int32));
            }

            foreach (DataRow InvoicesDR in InvoicesFromThisTransaction)
            {
                Invoices.Rows.Add();
                int NewRowIndex = Invoices.Rows.Count - 1;
                // Unsaved purchases take the transaction's own date, OA_EntriesID 0 to mark them
                // as not yet stored, and their full debit stock, since nothing has been written
                // off from them yet.
                Invoices.Rows[NewRowIndex]["TransactionDate"] = TransactionDate;
                Invoices.Rows[NewRowIndex]["OA_EntriesID"] = 0;
                // This is the one-based position in the entries list. GetExpenses matches it
                // against RelatedSequenceNumber, and SaveFIFOLIFO copies it into the allocation
                // row.
                Invoices.Rows[NewRowIndex]["InvoiceSequenceNumber"] = InvoicesDR.Table.Rows.IndexOf(InvoicesDR) + 1;
                Invoices.Rows[NewRowIndex]["InvoiceQuantity"] = InvoicesDR["Debit stock"];
                Invoices.Rows[NewRowIndex]["Stock"] = InvoicesDR["Debit stock"];
                Invoices.Rows[NewRowIndex]["ActualAmount"] = InvoicesDR["Debit equivalent"];
                Invoices.Rows[NewRowIndex]["ActualAmount2"] = InvoicesDR["Debit equivalent2"];
                if (FillAdditionalFields)
                {
                    Invoices.Rows[NewRowIndex]["DocumentNumber"] = _TransactionDocumentNumber;
                }
            }
        }
    }
}
