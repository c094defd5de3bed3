/*
 * Gathers stock, cost, write-off and return data for a FIFO-style costing of account entries, and
 * exposes the transaction's header properties. In-memory helpers read the current transaction's
 * entry grid (EntriesListView) and append rows to tables the caller passes in. Only the first
 * helper also scans the whole grid; otherwise they look only at the rows above a given index. The
 * SQL-string builders produce SELECT text for the same kinds of movement from earlier stored
 * transactions, and GetTransactionJoin limits all of them to transactions that come before this
 * one. Both paths filter by a cost-centre group when its ID is above zero, otherwise by a single
 * cost centre. The property setters keep dependent state in step: the date triggers recalculation,
 * the transaction type is reloaded from OA_TransactionTypes, and the typed getters read row
 * _EntryIndex, reporting failures through ActiveDatabase.ErrorAdd and returning a default.
 */
using GalmeBex;
using System;
using System.Data;
using System.Linq;
using System.Reflection;

namespace OA_BusinessObject
{
    public partial class Transaction : IDisposable
    {
        #region FIFO

        //Pridobivanje vseh stroškov iz preteklih transakcij
        private void FIFO_ExpensesFromCurrentTransaction(ref DataTable Expences, Int32 OA_AccountsID, Int32 OA_CostCentreID, Int32 OA_CostCentreGroupID, Int32 IndexInEntriesList)
        {
            // Filled twice with different filters: first from the whole grid, then only from the
            // rows above IndexInEntriesList.
            DataRow[] PreviousTrnsactionEntries;
            // Matches rows that move no stock (both stock columns 0), carry a positive Related
            // OA_EntriesID and have no related sequence number, i.e. costs tied to an entry by its
            // ID. This first pass scans every row of EntriesListView, not only the rows above
            // IndexInEntriesList.
            String sFilter = "[Debit stock]=0 AND [Credit stock]=0 AND ([Related sequence number]=0 OR [Related sequence number] IS NULL)  AND [Related OA_EntriesID] IS NOT NULL AND [Related OA_EntriesID]>0 AND [OA_AccountsID]=" + OA_AccountsID.ToString() + " AND ";
            // A positive cost-centre group ID takes precedence, so the cost-centre ID is ignored
            // whenever a group is given.
            if (OA_CostCentreGroupID > 0)
            {
                PreviousTrnsactionEntries = EntriesListView.Select(sFilter + " [OA_CostCentreGroupID]='" + OA_CostCentreGroupID + "'");
            }
            else
            {
                PreviousTrnsactionEntries = EntriesListView.Select(sFilter + " [OA_CostCentreID]='" + OA_CostCentreID + "'");
            }
            foreach (DataRow PreviousTrnsactionEntry in PreviousTrnsactionEntries)
            {
                // Each matching row becomes one new expense row. Equivalent is debit minus credit,
                // so debit 120 and credit 20 give 100; Equivalent2 is derived the same way.
                Expences.Rows.Add();
                int iR = Expences.Rows.Count - 1;
                Expences.Rows[iR]["RelatedOA_EntriesID"] = MyDORVOTRO_Tools.GetIntValue(PreviousTrnsactionEntry["Related OA_EntriesID"].ToString());
                Expences.Rows[iR]["Equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(PreviousTrnsactionEntry["Debit equivalent"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(PreviousTrnsactionEntry["Credit equivalent"].ToString(), 8), 8);
                Expences.Rows[iR]["Equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(PreviousTrnsactionEntry["Debit equivalent2"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(PreviousTrnsactionEntry["Credit equivalent2"].ToString(), 8), 8);
            }

            // DataColumnCollection.Add throws when the name already exists, so the table passed in
            // must not carry this column yet. It is added before the early returns, so it exists
            // even when the second pass is skipped.
            Expences.Columns.Add("RelatedSequenceNumber", typeof(Int32));
            // Index 0 has no rows above it, and an index at or past the row count is out of range.
            // Both cases return after only the first pass.
            if (IndexInEntriesList >= EntriesListView.Rows.Count
            || IndexInEntriesList <= 0) return;

            // Take copies rows 0 to IndexInEntriesList-1 in grid order, so positions in this copy
            // match positions in EntriesListView. The guard above keeps the sequence non-empty,
            // which CopyToDataTable requires.
            DataTable dtFromActualTransactionList = EntriesListView.AsEnumerable().Take(IndexInEntriesList).CopyToDataTable();
            if (dtFromActualTransactionList.Rows.Count == 0) return;

            // Second pass: no-stock rows linked by a positive Related sequence number, the 1-based
            // row position that the write-off and return helpers record for rows of this
            // transaction.
            sFilter = "[Debit stock]=0 AND [Credit stock]=0 AND [Related sequence number]>0 AND [OA_AccountsID]=" + OA_AccountsID.ToString() + " AND ";
            if (OA_CostCentreGroupID > 0)
            {
                PreviousTrnsactionEntries = dtFromActualTransactionList.Select(sFilter + " [OA_CostCentreGroupID]='" + OA_CostCentreGroupID + "'");
            }
            else
            {
                PreviousTrnsactionEntries = dtFromActualTransactionList.Select(sFilter + " [OA_CostCentreID]='" + OA_CostCentreID + "'");
            }
            foreach (DataRow PreviousTrnsactionEntry in PreviousTrnsactionEntries)
            {
                Expences.Rows.Add();
                int iR = Expences.Rows.Count - 1;
                // Date and document number are written only when the caller's table defines these
                // columns; both come from this transaction, because the linked rows belong to it.
                if (Expences.Columns.Contains("TransactionDate")) Expences.Rows[iR]["TransactionDate"] = this.TransactionDate;
                if (Expences.Columns.Contains("DocumentNumber")) Expences.Rows[iR]["DocumentNumber"] = this._TransactionDocumentNumber;
                // Only this pass fills RelatedSequenceNumber, while the first pass fills only
                // RelatedOA_EntriesID, so each expense row carries exactly one kind of link.
                Expences.Rows[iR]["RelatedSequenceNumber"] = MyDORVOTRO_Tools.GetIntValue(PreviousTrnsactionEntry["Related sequence number"].ToString());
                Expences.Rows[iR]["Equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(PreviousTrnsactionEntry["Debit equivalent"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(PreviousTrnsactionEntry["Credit equivalent"].ToString(), 8), 8);
                Expences.Rows[iR]["Equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(PreviousTrnsactionEntry["Debit equivalent2"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(PreviousTrnsactionEntry["Credit equivalent2"].ToString(), 8), 8);
            }

        }
        //Pridobivanje vseh odpisov iz preteklih transakcij
        private void FIFO_WriteOfFromCurrentTransaction(ref DataTable WriteOf, Int32 OA_AccountsID, Int32 OA_CostCentreID, Int32 OA_CostCentreGroupID, Int32 IndexInEntriesList, AccountWriteOffMethodENUM Metod, Boolean GetInfoForReturnTheGoods = false)
        {
            // Same guard as the expense helper: nothing above row 0, and no out-of-range index.
            if (IndexInEntriesList >= EntriesListView.Rows.Count
            || IndexInEntriesList <= 0) return;

            DataTable dtFromActualTransactionList = EntriesListView.AsEnumerable().Take(IndexInEntriesList).CopyToDataTable();
            if (dtFromActualTransactionList.Rows.Count == 0) return;

            // Rows with positive credit stock are quantities leaving stock earlier in this
            // transaction.
            String sFilter = "[Credit stock]>0 AND [OA_AccountsID]=" + OA_AccountsID.ToString() + " AND ";
            DataRow[] FifoTrnsactionEntries;
            if (OA_CostCentreGroupID > 0)
            {
                FifoTrnsactionEntries = dtFromActualTransactionList.Select(sFilter + " [OA_CostCentreGroupID]='" + OA_CostCentreGroupID + "'");
            }
            else
            {
                FifoTrnsactionEntries = dtFromActualTransactionList.Select(sFilter + " [OA_CostCentreID]='" + OA_CostCentreID + "'");
            }
            // In FIFO mode every outgoing quantity is folded into the last row of WriteOf. That
            // row matches the single summed row produced by the FIFO branch of the write-off SQL.
            if (Metod == AccountWriteOffMethodENUM.FIFO)
            {
                // An empty table gets one blank row so the loop below has a row to accumulate
                // into.
                if (WriteOf.Rows.Count == 0) WriteOf.Rows.Add();
                foreach (DataRow FifoTrnsactionEntry in FifoTrnsactionEntries)
                {
                    int iR = WriteOf.Rows.Count - 1;
                    // Credits are subtracted because stored outgoing stock is negative. A stored
                    // sum of -10 followed by credits of 3 and 2 gives -15.
                    WriteOf.Rows[iR]["Stock"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(WriteOf.Rows[iR]["Stock"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(FifoTrnsactionEntry["Credit stock"].ToString(), 8), 8);
                }
            }
            else
            {
                // For other methods each outgoing row becomes a separate row. Columns are added
                // only when missing, so calling this again on the same table does not fail.
                if (!WriteOf.Columns.Contains("InvoiceSequenceNumber")) WriteOf.Columns.Add("InvoiceSequenceNumber", typeof(Int32));
                if (GetInfoForReturnTheGoods && !WriteOf.Columns.Contains("DocumentNumber")) WriteOf.Columns.Add("DocumentNumber", typeof(String));

                foreach (DataRow FifoTrnsactionEntry in FifoTrnsactionEntries)
                {
                    WriteOf.Rows.Add();
                    int iR = WriteOf.Rows.Count - 1;
                    // Credit stock is negated to match the negative sign of stored outgoing
                    // entries, so a credit of 4 becomes -4.
                    WriteOf.Rows[iR]["Stock"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(FifoTrnsactionEntry["Credit stock"].ToString(), 8) * -1, 8);
                    // IndexOf on the copied table equals the grid position, and +1 makes it
                    // 1-based, so the third grid row gets 3.
                    WriteOf.Rows[iR]["InvoiceSequenceNumber"] = (FifoTrnsactionEntry.Table.Rows.IndexOf(FifoTrnsactionEntry) + 1);
                    // WriteOf must already have TransactionDate. In return-goods mode it must also
                    // have InvoiceQuantity, ActualAmount and ActualAmount2, as the return-goods
                    // select of the write-off SQL provides; only DocumentNumber is added here.
                    WriteOf.Rows[iR]["TransactionDate"] = this.TransactionDate;
                    if (GetInfoForReturnTheGoods)
                    {
                        WriteOf.Rows[iR]["DocumentNumber"] = this._TransactionDocumentNumber;
                        WriteOf.Rows[iR]["InvoiceQuantity"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(FifoTrnsactionEntry["Credit stock"].ToString(), 8) * -1, 8);
                        WriteOf.Rows[iR]["ActualAmount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(FifoTrnsactionEntry["Credit equivalent"].ToString(), 8) * -1, 8);
                        WriteOf.Rows[iR]["ActualAmount2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(FifoTrnsactionEntry["Credit equivalent2"].ToString(), 8) * -1, 8);
                    }
                }
            }
        }
        //Vraćanje artikalov od prejšnjih transakcij
        private void FIFO_ReturnFromCurrentTransaction(ref DataTable WriteOf, Int32 OA_AccountsID, Int32 OA_CostCentreID, Int32 OA_CostCentreGroupID, Int32 IndexInEntriesList, AccountWriteOffMethodENUM Metod)
        {
            // Same bounds guard and copy as the other helpers: only rows above IndexInEntriesList
            // are considered.
            if (IndexInEntriesList >= EntriesListView.Rows.Count || IndexInEntriesList <= 0) return;
            DataTable dtFromActualTransactionList = EntriesListView.AsEnumerable().Take(IndexInEntriesList).CopyToDataTable();
            if (dtFromActualTransactionList.Rows.Count == 0) return;
            //Vrni leve vnose, ki zmanjšajo količino in so bili vnešeni ne kot vnos poprave
            String sFilter = "(([Debit stock]>0 AND [Is reverse entry]=0) OR ([Credit stock]<0 AND [Is reverse entry]<>0)) AND [Amount calculation type]=1 AND [OA_AccountsID]=" + OA_AccountsID.ToString() + " AND ";
            DataRow[] FifoTrnsactionEntries;
            if (OA_CostCentreGroupID > 0)
            {
                FifoTrnsactionEntries = dtFromActualTransactionList.Select(sFilter + " [OA_CostCentreGroupID]='" + OA_CostCentreGroupID + "'");
            }
            else
            {
                FifoTrnsactionEntries = dtFromActualTransactionList.Select(sFilter + " [OA_CostCentreID]='" + OA_CostCentreID + "'");
            }
            // Added only if missing, so repeated calls on the same table are allowed.
            if (!WriteOf.Columns.Contains("CurrentSequenceNumber")) WriteOf.Columns.Add("CurrentSequenceNumber", typeof(Int32));
            foreach (DataRow FifoTrnsactionEntry in FifoTrnsactionEntries)
            {
                WriteOf.Rows.Add();
                int iR = WriteOf.Rows.Count - 1;
                // Stock is debit stock minus credit stock, so a reversal with credit stock -4 gives 4
                // and a plain return with debit stock 5 gives 5.
                WriteOf.Rows[iR]["Stock"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(FifoTrnsactionEntry["Debit stock"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(FifoTrnsactionEntry["Credit stock"].ToString(), 8), 8);
                // The 1-based grid position of the returning row, taken from the copy that keeps
                // grid order.
                WriteOf.Rows[iR]["CurrentSequenceNumber"] = (FifoTrnsactionEntry.Table.Rows.IndexOf(FifoTrnsactionEntry) + 1);
                // Every in-memory return is dated with this transaction's date, because it belongs
                // to this transaction.
                WriteOf.Rows[iR]["TransactionDate"] = TransactionDate;
            }
        }
        //Akumulacija količin in stroškov iz preteklih dokumentov
        private String FIFO_SQLCommand_InvoicesFromPrevTrnsactionString(Int32 OA_AccountsID, Int32 OA_CostCentreID, Int32 OA_CostCentreGroupID, Boolean FillAdditionalFields)
        {
            // Receipts are entries with positive stock. Stock is selected twice, as
            // InvoiceQuantity and as Stock, which gives two columns starting at the same value.
            String sWhereClause;
            sWhereClause = "SELECT [T].[TransactionDate],[T].[OA_TransactionsID],[E].[OA_EntriesID],[E].[Stock] AS [InvoiceQuantity],[E].[Stock] AS [Stock],[E].[Equivalent] AS [ActualAmount],[E].[Equivalent2] AS [ActualAmount2],[RelatedOA_EntriesID]"
                         + (FillAdditionalFields ? ",[T].[DocumentNumber] " : " ");
            // With a group, OA_CostCentre is joined to reach every cost centre in the group.
            // Entries flagged TransferWithinCostCentreGroup (non-zero) are left out, so moves
            // between centres of one group are not counted as receipts.
            if (OA_CostCentreGroupID > 0)
            {
                return sWhereClause + "FROM [OA_CostCentre] AS [W] INNER JOIN ([OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + " ) ON [W].[OA_CostCentreID]=[E].[OA_CostCentreID] AND [W].[OA_CostCentreGroupID]=" + OA_CostCentreGroupID + " WHERE [E].[Stock]>0 AND ([E].[TransferWithinCostCentreGroup]=0 OR [E].[TransferWithinCostCentreGroup] IS NULL) AND [E].[OA_AccountsID]=" + OA_AccountsID.ToString() + " ";
            }
            else
            {
                // Single cost-centre form: no OA_CostCentre join, and the transfer flag is not
                // checked.
                return sWhereClause + "FROM [OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + "WHERE [E].[Stock]>0 AND [E].[OA_AccountsID]=" + OA_AccountsID.ToString() + " AND [E].[OA_CostCentreID]=" + OA_CostCentreID + " ";
            }
        }
        //Akumulacija neraporejenih stroškov iz preteklih dokumentov  
        private String FIFO_SQLCommand_ExpensesFromPrevTrnsactionString(Int32 OA_AccountsID, Int32 OA_CostCentreID, Int32 OA_CostCentreGroupID, Boolean FillAdditionalFields)
        {
            String sWhereClause;
            // Costs are stored as zero-stock entries. Without additional fields, the totals are
            // summed per RelatedOA_EntriesID, giving one row per receipt the costs attach to. With
            // them, each entry is returned on its own row with its date and document number, and
            // the GROUP BY is omitted.
            sWhereClause = !FillAdditionalFields ?
                               "SELECT SUM([E].[Stock]) AS [Stock],SUM([E].[Equivalent]) as [Equivalent],SUM([E].[Equivalent2]) as [Equivalent2],[E].[RelatedOA_EntriesID] AS [RelatedOA_EntriesID]"
                                   : "SELECT [T].[TransactionDate],[T].[DocumentNumber],[E].[Stock] AS [Stock],[E].[Equivalent] as [Equivalent],[E].[Equivalent2] as [Equivalent2],[E].[RelatedOA_EntriesID] AS [RelatedOA_EntriesID],[E].[OA_EntriesID]";

            if (OA_CostCentreGroupID > 0)
            {
                // The GROUP BY must be appended only for the summed select, because the detailed
                // select lists ungrouped columns.
                return sWhereClause + "FROM [OA_CostCentre] AS [W] INNER JOIN ([OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + " ) ON [W].[OA_CostCentreID]=[E].[OA_CostCentreID] AND [W].[OA_CostCentreGroupID]=" + OA_CostCentreGroupID + " WHERE [E].[Stock]=0 AND ([E].[TransferWithinCostCentreGroup]=0 OR [E].[TransferWithinCostCentreGroup] IS NULL) AND [E].[OA_AccountsID]=" + OA_AccountsID.ToString() + " " + (!FillAdditionalFields ? "GROUP BY [RelatedOA_EntriesID] " : "");
            }
            else
            {
                return sWhereClause + "FROM [OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + "WHERE [E].[Stock]=0 AND [E].[OA_AccountsID]=" + OA_AccountsID.ToString() + " AND [E].[OA_CostCentreID]=" + OA_CostCentreID + " " + (!FillAdditionalFields ? "GROUP BY [RelatedOA_EntriesID] " : "");
            }
        }
        //Akumulacija vnesenih popravkov iz preteklih dokumentov  
        private String FIFO_SQLCommand_ReverceIncomeFromPrevTrnsactionString(Int32 OA_AccountsID, Int32 OA_CostCentreID, Int32 OA_CostCentreGroupID, Boolean FillAdditionalFields)
        {
            // Selects reversal entries: negative stock with IsReverseEntry non-zero, in the same
            // column layout as the receipts query.
            String sWhereClause;
            sWhereClause = "SELECT [T].[TransactionDate],[T].[OA_TransactionsID],[E].[OA_EntriesID],[E].[Stock] AS [InvoiceQuantity],[E].[Stock] AS [Stock],[E].[Equivalent] AS [ActualAmount],[E].[Equivalent2] AS [ActualAmount2],[RelatedOA_EntriesID]"
                         + (FillAdditionalFields ? ",[T].[DocumentNumber] " : " ");

            if (OA_CostCentreGroupID > 0)
            {
                return sWhereClause + "FROM [OA_CostCentre] AS [W] INNER JOIN ([OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + " ) ON [W].[OA_CostCentreID]=[E].[OA_CostCentreID] AND [W].[OA_CostCentreGroupID]=" + OA_CostCentreGroupID + " " +
                       "WHERE [E].[Stock]<0 AND [E].[IsReverseEntry]<>0 AND ([E].[TransferWithinCostCentreGroup]=0 OR [E].[TransferWithinCostCentreGroup] IS NULL) AND [E].[OA_AccountsID]=" + OA_AccountsID.ToString() + "";
            }
            else
            {
                return sWhereClause + "FROM [OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + "WHERE [E].[Stock]<0 AND [E].[IsReverseEntry]<>0 AND [E].[OA_AccountsID]=" + OA_AccountsID.ToString() + " AND [E].[OA_CostCentreID]=" + OA_CostCentreID + "";
            }
        }
        //Akumulacija odpisov in vraćanj iz preteklih dokumentov
        private String FIFO_SQLCommand_WriteOfFromPrevTrnsactionString(Int32 OA_AccountsID, Int32 OA_CostCentreID, Int32 OA_CostCentreGroupID, AccountWriteOffMethodENUM Metod, Boolean FillAdditionalFields = false, Boolean GetInfoForReturnTheGoods = false)
        {
            // Write-offs are negative-stock entries that are not reversals (IsReverseEntry = 0),
            // the complement of the reversal query above.
            String sSelectColumns;
            if (!GetInfoForReturnTheGoods)
            {
                // FIFO mode returns one summed row, with no GROUP BY, for the in-memory FIFO
                // branch to keep subtracting from. Other methods return one row per entry with its
                // date.
                sSelectColumns = (Metod == AccountWriteOffMethodENUM.FIFO ? "SELECT SUM([E].[Stock]) as [Stock],SUM([E].[Equivalent]) as [Equivalent],SUM([E].[Equivalent2]) as [Equivalent2] "
                                     : "SELECT [T].[TransactionDate],[E].[Stock] as [Stock],[E].[OA_EntriesID] ");
            }
            else
            {
                // The return-goods form adds per-entry quantities and amounts under the same
                // aliases as the receipts query.
                sSelectColumns = "SELECT [T].[TransactionDate],[T].[OA_TransactionsID],[E].[OA_EntriesID],[E].[Stock] AS [InvoiceQuantity],[E].[Stock] AS [Stock],[E].[Equivalent] AS [ActualAmount],[E].[Equivalent2] AS [ActualAmount2]"
                         + (FillAdditionalFields ? ",[T].[DocumentNumber] " : " ");
            }
            if (OA_CostCentreGroupID > 0)
            {
                return sSelectColumns + "FROM [OA_CostCentre] AS [W] INNER JOIN ([OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + " ) ON [W].[OA_CostCentreID]=[E].[OA_CostCentreID] AND [W].[OA_CostCentreGroupID]=" + OA_CostCentreGroupID + " " +
                                          "WHERE [E].[Stock]<0 AND [E].[IsReverseEntry]=0 AND ([E].[TransferWithinCostCentreGroup]=0 OR [E].[TransferWithinCostCentreGroup] IS NULL) AND [E].[OA_AccountsID]=" + OA_AccountsID.ToString() + "";
            }
            else
            {
                return sSelectColumns + "FROM [OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + "WHERE [E].[Stock]<0 AND [E].[IsReverseEntry]=0 AND [E].[OA_AccountsID]=" + OA_AccountsID.ToString() + " AND [E].[OA_CostCentreID]=" + OA_CostCentreID + "";
            }
        }
        //Akumulacija vračil iz preteklih dokumentov  
        private String FIFO_SQLCommand_ReturnFromPrevTrnsactionString(Int32 OA_AccountsID, Int32 OA_CostCentreID, Int32 OA_CostCentreGroupID, AccountWriteOffMethodENUM Metod, Boolean FillAdditionalFields = false, Boolean GetInfoForReturnTheGoods = false)
        {
            // Returns mirror the in-memory filter: positive stock, not a reversal, and
            // AmountCalculationType 1.
            String sSelectColumns = "SELECT [T].[TransactionDate],[E].[Stock] as [Stock],[E].[OA_EntriesID] ";
            if (OA_CostCentreGroupID > 0)
            {
                return sSelectColumns + "FROM [OA_CostCentre] AS [W] INNER JOIN ([OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + " ) ON [W].[OA_CostCentreID]=[E].[OA_CostCentreID] AND [W].[OA_CostCentreGroupID]=" + OA_CostCentreGroupID + " " +
                                          "WHERE [E].[Stock]>0 AND [E].[IsReverseEntry]=0 AND [E].[AmountCalculationType]=1 AND ([E].[TransferWithinCostCentreGroup]=0 OR [E].[TransferWithinCostCentreGroup] IS NULL) AND [E].[OA_AccountsID]=" + OA_AccountsID.ToString();
            }
            else
            {
                return sSelectColumns + "FROM [OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + "WHERE [E].[Stock]>0 AND [E].[IsReverseEntry]=0 AND [E].[AmountCalculationType]=1 AND [E].[OA_AccountsID]=" + OA_AccountsID.ToString() + " AND [E].[OA_CostCentreID]=" + OA_CostCentreID + "";
            }
        }

        /// <summary>
        /// The join text used by every builder. It drops delayed transactions (Delay must be 0) and
        /// keeps only those ordered before this one.
        /// </summary>
        private String GetTransactionJoin()
        {
            // For a stored transaction, earlier dates count with any other ID, and the same date
            // counts only with a smaller ID. For ID 50 on date D, ID 49 on D is included, ID 51 on
            // D is excluded, and ID 70 on an earlier date is included. An unsaved transaction (ID
            // 0) takes everything dated up to and including its own date. The date literal format
            // follows ActiveDatabase.isDBCompactEdition.
            return " ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID] AND [T].[Delay]=0 " +
                    (ID > 0 ? " AND (([T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(TransactionDate, ActiveDatabase.isDBCompactEdition) + " AND [T].[OA_TransactionsID]<>" + _ID + ") OR ([T].[TransactionDate]=" + MyDORVOTRO_Tools.SQLDateTime(TransactionDate, ActiveDatabase.isDBCompactEdition) + " AND [T].[OA_TransactionsID]<" + _ID + " )) "
                                    : " AND [T].[TransactionDate]<=" + MyDORVOTRO_Tools.SQLDateTime(TransactionDate, ActiveDatabase.isDBCompactEdition));
        }

        /// <summary>
        /// Walks upward from the given row to the nearest row whose Main entry reads "True". The
        /// index must be below the row count. When no row matches, it returns 0, the same result as
        /// when row 0 is the main entry.
        /// </summary>
        private Int32 GetMainEntruIndex(Int32 IndexInEntriesList)
        {
            for (int i = IndexInEntriesList; i >= 0; i--)
            {
                if (EntriesListView.Rows[i]["Main entry"].ToString() == "True") return i;
            }
            return 0;
        }


        /// <summary>
        /// Returns the latest TransactionDate among all transactions on pDate's calendar day, using
        /// the half-open range from that day's midnight to the next midnight. If the query returns
        /// an empty string, that day's midnight is used.
        /// </summary>
        public DateTime GetMaxTransactionDate(DateTime pDate)
        {
            String sDate, eDate, sResult;
            DateTime dResult;
            sDate = pDate.Date.ToString("yyyy-MM-dd HH:mm:ss");
            eDate = pDate.Date.AddDays(1).Date.ToString("yyyy-MM-dd HH:mm:ss");

            sResult = MyDORVOTRO_Tools.GetValue("SELECT MAX(TransactionDate) AS MaxDateTime From [OA_Transactions] WHERE [TransactionDate]>='" + sDate + "' AND [TransactionDate]<'" + eDate + "'",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // The empty-result fallback keeps DateTime.Parse from receiving an empty string.
            if (sResult == "") sResult = sDate;

            dResult = DateTime.Parse(sResult);
            return dResult;
        }

        #endregion

        public DateTime TransactionDate
        {
            get { return _TransactionDate; }
            set
            {
                _TransactionDate = value;
                // Subtracting the millisecond part stores whole seconds, so 12:00:05.250 becomes
                // 12:00:05.000.
                _TransactionDate = _TransactionDate.AddMilliseconds(-_TransactionDate.Millisecond);
                // Currency list, equivalents and write-offs are refreshed in this order, after the
                // new date is stored, so each of them sees it.
                FillCurrencyList();
                RecalculateEquivalents();
                RecalculateItemWriteOff();
                this.TransactionLinks.TransactionDate = value;
            }
        }
        public String TransactionComment
        {
            get { return _TransactionComment; }
            set
            {
                _TransactionComment = value;
                // The comment is mirrored into TransactionLinks so both objects keep the same
                // text.
                this.TransactionLinks.TransactionComment = value;
            }
        }
        public String TransactionDocumentNumber
        {
            get { return _TransactionDocumentNumber; }
            set
            {
                // Environment.NewLine sequences are removed, not replaced, so a number split over
                // two lines becomes one run of text. TransactionLinks gets the same cleaned value.
                _TransactionDocumentNumber = value.Replace(Environment.NewLine, "");
                this.TransactionLinks.TransactionDocumentNumber = value.Replace(Environment.NewLine, "");
            }
        }
        public Boolean TransactionDelay
        {
            get { return _TransactionDelay; }
            set { _TransactionDelay = value; }
        }
        public Boolean TransactionDocumentalConfirm
        {
            get { return _TransactionDocumentalConfirm; }
            set { _TransactionDocumentalConfirm = value; }
        }
        /// <summary>
        /// Blocks a change only when the transaction was confirmed before and is still confirmed
        /// now. Clearing TransactionDocumentalConfirm first lets the check pass.
        /// </summary>
        private Boolean CheckDocumentalConfirm()
        {
            if (PreviousTransactionDocumentalConfirm && TransactionDocumentalConfirm)
            {
                ActiveDatabase.ErrorAdd(51067, "", "<T>For change/delete data first remove documental confirm.</T>\nOA_TransactionsID= " + _ID,
                    "", ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "CheckDocumentalConfirm", "JaldaDor", 0);
                return false;
            }
            return true;
        }
        /// <summary>
        /// This getter and the three typed getters below share one pattern: validate _EntryIndex,
        /// read the named column of that row, and convert it. A bad index or an unknown column name
        /// yields a default ("", 0 or false) after the error is reported, never an exception.
        /// </summary>
        private string GetStringValue(string FieldName)
        {
            if (!CheckIndex()) return "";

            try
            {
                return MyDORVOTRO_Tools.GetStringValue(EntriesListView.Rows[_EntryIndex][FieldName].ToString());
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(51090, "", ex.Message + "\nIndex=" + _EntryIndex + " FieldName=" + FieldName + TransactionMessage(), "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "GetStringValue", "JaldaDor", 0);
                return "";
            }
        }
        private int GetIntValue(string FieldName)
        {
            if (!CheckIndex()) return 0;

            try
            {
                return MyDORVOTRO_Tools.GetIntValue(EntriesListView.Rows[_EntryIndex][FieldName].ToString());
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(51090, "", ex.Message + "\nIndex=" + _EntryIndex + " FieldName=" + FieldName + TransactionMessage(), "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "GetIntValue", "JaldaDor", 0);
                return 0;
            }
        }
        private bool GetBooleanValue(string FieldName)
        {
            if (!CheckIndex()) return false;

            try
            {
                return MyDORVOTRO_Tools.GetBooleanValue(EntriesListView.Rows[_EntryIndex][FieldName].ToString());
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(51090, "", ex.Message + "\nIndex=" + _EntryIndex + " FieldName=" + FieldName + TransactionMessage(), "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "GetBooleanValue", "JaldaDor", 0);
                return false;
            }
        }
        /// <summary>
        /// The error text here names the transaction ID directly, where the other getters append
        /// TransactionMessage().
        /// </summary>
        private double GetDoubleValue(string FieldName)
        {
            if (!CheckIndex()) return 0;

            try
            {
                return MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[_EntryIndex][FieldName].ToString(), 8);
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(51090, "", ex.Message + "\nIndex=" + _EntryIndex + " FieldName=" + FieldName + " OA_TransactionID=" + _ID, "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "GetDoubleValue", "JaldaDor", 0);
                return 0;
            }
        }

        /// <summary>
        /// -1 means "use _EntryIndex", so an explicit -1 cannot be checked as itself. Valid indexes
        /// run from 0 to Rows.Count-1.
        /// </summary>
        private Boolean CheckIndex(int PEntryIndex = -1)
        {
            int FindIndex = _EntryIndex;
            if (PEntryIndex != -1) FindIndex = PEntryIndex;
            if (FindIndex >= 0 && FindIndex < EntriesListView.Rows.Count) return true;

            ActiveDatabase.ErrorAdd(51089, "", "Index=" + FindIndex + TransactionMessage() + TransactionMessage(), "", ErrorTypeENUM.ErrorType_Error,
                System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckIndex", "JaldaDor", 0);
            return false;
        }

        public Int32 ID
        {
            get { return _ID; }
        }
        /// <summary>
        /// Resetting to 0 makes GetTransactionJoin treat the transaction as unsaved, so later
        /// queries include everything dated up to and including its date.
        /// </summary>
        public void ClearID()
        {
            this._ID = 0;
        }
        /// <summary>
        /// Returns the stored flag as it is; the current rows of EntriesListView are not counted.
        /// </summary>
        public Boolean HasEntries
        {
            get
            {
                return _PreviouseTransactionHasEntries;
            }
        }

        /// <summary>
        /// All three type fields are cleared first, so a blank value or a failed lookup leaves the
        /// ID at 0 and the name and GUID empty.
        /// </summary>
        public String TransactionType
        {
            get { return _TransactionType; }
            set
            {
                _OA_TransactionTypesID = 0;
                _TransactionType = "";
                _TransactionTypeGUID = "";
                if (value.Trim() != "")
                {
                    DataTable dt = new DataTable();
                    // The name is trimmed and single quotes are doubled for the N'...' literal.
                    // When several types share a name, the first returned row wins.
                    if (MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT OA_TransactionTypesID,GUID FROM OA_TransactionTypes WHERE Name =N'" + value.Trim().Replace("'", "''") + "'",
                        dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)
                        && dt.Rows.Count > 0)
                    {
                        _OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(dt.Rows[0]["OA_TransactionTypesID"].ToString());
                        _TransactionTypeGUID = dt.Rows[0]["GUID"].ToString();
                        _TransactionType = value.Trim();
                    }
                    else
                    {
                        ActiveDatabase.ErrorAdd(51113, "", "[" + value.Trim() + "] <T>Record is not in table.</T>" + TransactionMessage(), "",
                            ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                            this.GetType().Name, "TransactionType", "JaldaDor", 0);
                        return;
                    }
                    dt = null;
                }
            }
        }
        /// <summary>
        /// Same reset-then-lookup scheme as TransactionType, keyed on the trimmed GUID; the stored
        /// name comes from the database.
        /// </summary>
        public String TransactionTypeGUID
        {
            get { return _TransactionTypeGUID; }
            set
            {
                _OA_TransactionTypesID = 0;
                _TransactionType = "";
                _TransactionTypeGUID = "";
                if (value.Trim() != "")
                {
                    DataTable dt = new DataTable();
                    Boolean rc = MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT OA_TransactionTypesID,Name FROM OA_TransactionTypes WHERE GUID=N'" + value.Trim().Replace("'", "''") + "'",
                        dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // A successful query with no rows counts as a failure, so the error branch is
                    // taken.
                    if (rc && dt.Rows.Count == 0) rc = false;
                    if (rc)
                    {
                        _OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(dt.Rows[0]["OA_TransactionTypesID"].ToString());
                        _TransactionType = dt.Rows[0]["Name"].ToString();
                        _TransactionTypeGUID = value.Trim();
                    }
                    else
                    {
                        ActiveDatabase.ErrorAdd(51113, "", "[" + value.Trim() + "] <T>Record is not in table.</T>" + TransactionMessage(), "",
                            ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                            this.GetType().Name, "TransactionTypeGUID", "JaldaDor", 0);
                        dt = null;
                        return;
                    }
                    dt = null;
                }
            }
        }
        /// <summary>
        /// Setting 0 simply clears the three fields. Only a successful lookup reaches the
        /// TransactionLinks update below; after a failed one, TransactionLinks keeps its previous
        /// type.
        /// </summary>
        public Int32 OA_TransactionTypesID
        {
            get { return _OA_TransactionTypesID; }
            set
            {
                _OA_TransactionTypesID = 0;
                _TransactionType = "";
                _TransactionTypeGUID = "";
                if (value != 0)
                {
                    DataTable dt = new DataTable();
                    if (MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT GUID,Name FROM OA_TransactionTypes WHERE OA_TransactionTypesID=" + value,
                        dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)
                        && dt.Rows.Count > 0)
                    {
                        _TransactionType = dt.Rows[0]["Name"].ToString();
                        _OA_TransactionTypesID = value;
                        _TransactionTypeGUID = dt.Rows[0]["GUID"].ToString();
                    }
                    else
                    {
                        ActiveDatabase.ErrorAdd(51113, "", "[" + value + "] <T>Record is not in table.</T>" + TransactionMessage(), "",
                            ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                            this.GetType().Name, "OA_TransactionTypesID", "JaldaDor", 0);
                        dt = null;
                        return;
                    }
                    this.TransactionLinks._OA_TransactionTypesID = value;
                    this.TransactionLinks.TransactionType = _TransactionType;
                    dt = null;
                }
            }
        }
    }
}
