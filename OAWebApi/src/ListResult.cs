/*
 * Wraps a query's DataTable in a DataSet together with a one-row "Info" table of counts or totals,
 * and returns both as indented JSON through Newtonsoft.Json. The JSON is an object with one array
 * per table, as {"Info":[{...}],"Result":[...]}. Every method fills the shared Info and RetDS
 * fields, so an instance serves exactly one call, and Dispose then empties and releases the set.
 * The caller's table is moved into RetDS, not copied, and is renamed "Result". The totals variants
 * also sum named result columns into Info.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.Json;
using System.Text.Json.Nodes;



namespace OAWebAPI
{
    public class ListResult
    {

        DataSet RetDS = new DataSet();
        /// <summary>
        /// Built fresh by each method, with Info added to RetDS before the result table; the totals
        /// methods rely on that order when they read Tables[0] and Tables[1]. A second call on the
        /// same instance adds RowCount again and throws DuplicateNameException.
        /// </summary>
        DataTable Info = new DataTable();

        #region Constructors
        /// <summary>
        /// Paged form: Info records total rows, page count, rows per page and current page.
        /// </summary>
        public string GetListResult(int RowCount, int PageCount, int PageRowCount, int PageNumber, DataTable ResultTable)
        {

            Info.Columns.Add("RowCount", typeof(int));
            Info.Columns.Add("PageCount", typeof(int));
            Info.Columns.Add("PageRowCount", typeof(int));
            Info.Columns.Add("PageNumber", typeof(int));

            DataRow dw = Info.NewRow();
            dw["RowCount"] = RowCount;
            dw["PageCount"] = PageCount;
            dw["PageRowCount"] = PageRowCount;
            dw["PageNumber"] = PageNumber;
            Info.Rows.Add(dw);
            Info.TableName = "Info";
            RetDS.Tables.Add(Info);

            // A DataTable can belong to only one DataSet, so a table held by another set is
            // removed from it first, and the caller's set loses that table.
            if (ResultTable.DataSet != null)
            {
                DataTable cloneReturnTable = ResultTable;
                ResultTable.DataSet.Tables.Remove(ResultTable);
                RetDS.Tables.Add(cloneReturnTable);
            }
            else 
            { 
                RetDS.Tables.Add(ResultTable);
            }
            // The last table is always the one just added, so this renames the caller's own table
            // to "Result", which becomes its JSON property name.
            RetDS.Tables[RetDS.Tables.Count - 1].TableName = "Result";




            // Example: PageRowCount 20 uses NullValueHandling.Ignore, so null and DBNull cells are
            // left out of each row object; PageRowCount 1 keeps every column, writing null for
            // DBNull.
            if (PageRowCount != 1)
            {
                return JsonConvert.SerializeObject(RetDS, Formatting.Indented, new Newtonsoft.Json.JsonSerializerSettings { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore }); ;
            }
            else
            {
                return JsonConvert.SerializeObject(RetDS, Formatting.Indented); ;
            }

        }

        /// <summary>
        /// Info carries the row count the caller passes, which need not equal
        /// ResultTable.Rows.Count; null cells are omitted from the JSON.
        /// </summary>
        public string GetListResult(int RowCount, DataTable ResultTable)
        {




            Info.Columns.Add("RowCount", typeof(int));

            DataRow dw = Info.NewRow();
            dw["RowCount"] = RowCount;

            Info.Rows.Add(dw);
            Info.TableName = "Info";
            RetDS.Tables.Add(Info);
            if (ResultTable.DataSet != null)
            {
                DataTable cloneReturnTable = ResultTable;
                ResultTable.DataSet.Tables.Remove(ResultTable);
                RetDS.Tables.Add(cloneReturnTable);
            }
            else
            {
                RetDS.Tables.Add(ResultTable);
            }
            RetDS.Tables[RetDS.Tables.Count - 1].TableName = "Result";

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                IgnoreNullValues = true,
                IgnoreReadOnlyProperties = true
            };

            return JsonConvert.SerializeObject(RetDS, Formatting.Indented, new Newtonsoft.Json.JsonSerializerSettings { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore }); ;
        }


        /// <summary>
        /// The row count comes from the table itself, so 3 rows give RowCount 3; default settings
        /// keep null cells in the output.
        /// </summary>
        public string GetListResult(DataTable ResultTable)
        {




            Info.Columns.Add("RowCount", typeof(int));

            DataRow dw = Info.NewRow();
            dw["RowCount"] = ResultTable.Rows.Count;

            Info.Rows.Add(dw);
            Info.TableName = "Info";
            RetDS.Tables.Add(Info);
            if (ResultTable.DataSet != null)
                ResultTable.DataSet.Tables.Remove(ResultTable);
            RetDS.Tables.Add(ResultTable);
            RetDS.Tables[RetDS.Tables.Count - 1].TableName = "Result";

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                IgnoreNullValues = false,
                IgnoreReadOnlyProperties = true
            };

            return JsonConvert.SerializeObject(RetDS, Formatting.Indented, new Newtonsoft.Json.JsonSerializerSettings()); ;
        }

        /// <summary>
        /// Info gains an Amount column that ends up holding the sum of the result's Amount column,
        /// or 0 when there are no rows or no such column.
        /// </summary>
        public string GetListResultWithTotalAmount(int RowCount, DataTable ResultTable)
        {




            Info.Columns.Add("RowCount", typeof(int));
            Info.Columns.Add("Amount", typeof(decimal));

            DataRow dw = Info.NewRow();
            dw["RowCount"] = RowCount;
            // Preset to 0 so Info still reports a number when nothing is summed; the int is
            // converted to the column's decimal type.
            dw["Amount"] = 0;

            Info.Rows.Add(dw);
            Info.TableName = "Info";
            RetDS.Tables.Add(Info);







            if (ResultTable.DataSet != null)
            {
                DataTable cloneReturnTable = ResultTable;
                ResultTable.DataSet.Tables.Remove(ResultTable);
                RetDS.Tables.Add(cloneReturnTable);
            }
            else
            {
                RetDS.Tables.Add(ResultTable);
            }
            RetDS.Tables[RetDS.Tables.Count - 1].TableName = "Result";

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                IgnoreNullValues = true,
                IgnoreReadOnlyProperties = true
            };

            int AmountColumnIndex = -1;
            decimal TotalSum = 0;
            // The search runs only when there are rows; with zero rows AmountColumnIndex stays -1
            // and summing is skipped.
            if (RetDS.Tables[1].Rows.Count > 0)
            {
                for (int i = 0; i < RetDS.Tables[1].Columns.Count; i++)
                {
                    // Case-insensitive, so amount or AMOUNT also match; the first match wins.
                    if (string.Compare(RetDS.Tables[1].Columns[i].ColumnName, "Amount", true) == 0)
                    {
                        AmountColumnIndex = i;
                        break;
                    }

                }



            }


            if (AmountColumnIndex > -1)
            {
                for (int ii = 0; ii < RetDS.Tables[1].Rows.Count; ii++)
                {
                    // DBNull cells are skipped; the unboxing cast needs boxed decimal values, so a
                    // double or int column throws InvalidCastException.
                    if (RetDS.Tables[1].Rows[ii][AmountColumnIndex] != DBNull.Value)
                        TotalSum = TotalSum + ((decimal)RetDS.Tables[1].Rows[ii][AmountColumnIndex]);

                }
                // Index 1 is Info's Amount column. Example: cells 10.50, DBNull and 4.25 give
                // TotalSum 14.75.
                RetDS.Tables[0].Rows[0][1] = TotalSum;
            }


            return JsonConvert.SerializeObject(RetDS, Formatting.Indented, new Newtonsoft.Json.JsonSerializerSettings { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore }); ;


        }

      
        /// <summary>
        /// Sums VAT, Excise and Amount, each column found on its own; a missing column leaves its
        /// Info total at 0 while the others are still summed.
        /// </summary>
        public string GetListResultWithTotalVATExciseAmount(int RowCount, DataTable ResultTable)
        {

            Info.Columns.Add("RowCount", typeof(int));
            Info.Columns.Add("VAT", typeof(decimal));
            Info.Columns.Add("Excise", typeof(decimal));
            // The add order fixes the indices written below: 0 RowCount, 1 VAT, 2 Excise, 3
            // Amount. Reordering these lines would send the totals to the wrong fields.
            Info.Columns.Add("Amount", typeof(decimal));

            DataRow dw = Info.NewRow();
            dw["RowCount"] = RowCount;
            dw["VAT"] = 0;
            dw["Excise"] = 0;
            dw["Amount"] = 0;

            Info.Rows.Add(dw);
            Info.TableName = "Info";
            RetDS.Tables.Add(Info);


            if (ResultTable.DataSet != null)
            {
                DataTable cloneReturnTable = ResultTable;
                ResultTable.DataSet.Tables.Remove(ResultTable);
                RetDS.Tables.Add(cloneReturnTable);
            }
            else
            {
                RetDS.Tables.Add(ResultTable);
            }
            RetDS.Tables[RetDS.Tables.Count - 1].TableName = "Result";

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                IgnoreNullValues = true,
                IgnoreReadOnlyProperties = true
            };

            int VATColumnIndex = -1;
            int ExciseColumnIndex = -1;
            int AmountColumnIndex = -1;
            decimal TotalSumVAT = 0;
            decimal TotalSumExcise = 0;
            decimal TotalSumAmount = 0;
            if (RetDS.Tables[1].Rows.Count > 0)
            {
                for (int i = 0; i < RetDS.Tables[1].Columns.Count; i++)
                {
                    if (string.Compare(RetDS.Tables[1].Columns[i].ColumnName, "VAT", true) == 0)
                    {
                        VATColumnIndex = i;
                        break;
                    }

                }

                for (int i = 0; i < RetDS.Tables[1].Columns.Count; i++)
                {
                    if (string.Compare(RetDS.Tables[1].Columns[i].ColumnName, "Excise", true) == 0)
                    {
                        ExciseColumnIndex = i;
                        break;
                    }

                }

                for (int i = 0; i < RetDS.Tables[1].Columns.Count; i++)
                {
                    if (string.Compare(RetDS.Tables[1].Columns[i].ColumnName, "Amount", true) == 0)
                    {
                        AmountColumnIndex = i;
                        break;
                    }

                }


            }


            if (VATColumnIndex > -1)
            {
                for (int ii = 0; ii < RetDS.Tables[1].Rows.Count; ii++)
                {
                    if (RetDS.Tables[1].Rows[ii][VATColumnIndex] != DBNull.Value)
                        TotalSumVAT = TotalSumVAT + ((decimal)RetDS.Tables[1].Rows[ii][VATColumnIndex]);

                }
                RetDS.Tables[0].Rows[0][1] = TotalSumVAT;
            }
            if (ExciseColumnIndex > -1)
            {
                for (int ii = 0; ii < RetDS.Tables[1].Rows.Count; ii++)
                {
                    if (RetDS.Tables[1].Rows[ii][ExciseColumnIndex] != DBNull.Value)
                        TotalSumExcise = TotalSumExcise + ((decimal)RetDS.Tables[1].Rows[ii][ExciseColumnIndex]);

                }
                RetDS.Tables[0].Rows[0][2] = TotalSumExcise;
            }
            if (AmountColumnIndex > -1)
            {
                for (int ii = 0; ii < RetDS.Tables[1].Rows.Count; ii++)
                {
                    if (RetDS.Tables[1].Rows[ii][AmountColumnIndex] != DBNull.Value)
                        TotalSumAmount = TotalSumAmount + ((decimal)RetDS.Tables[1].Rows[ii][AmountColumnIndex]);

                }



                RetDS.Tables[0].Rows[0][3] = TotalSumAmount;
            }


            return JsonConvert.SerializeObject(RetDS, Formatting.Indented, new Newtonsoft.Json.JsonSerializerSettings { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore }); ;


        }



        #endregion


        /// <summary>
        /// Call only after the JSON string is produced: Result is the caller's own DataTable, so
        /// its rows are cleared here too.
        /// </summary>
        public void Dispose()
        {
            if (RetDS != null)
            {
                for (int i = RetDS.Tables.Count - 1; i >= 0; i--)
                {
                    RetDS.Tables[i].Clear();


                }
                // Removing in reverse keeps the indices still to be visited from shifting.
                for (int j = RetDS.Tables.Count - 1; j >= 0; j--)
                {
                    string tablename = RetDS.Tables[j].TableName;
                    RetDS.Tables.Remove(tablename);
                }

                RetDS.Dispose();
                // Any later GetListResult call on this instance then throws
                // NullReferenceException, while a second Dispose is skipped by the null check.
                RetDS = null;

            }
        }


    }


}
