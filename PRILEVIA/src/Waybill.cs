/*
 * Fetches one waybill with get_waybill, passing su and sp as given, and flattens its XML into
 * tables. The waybill's leaf fields become a single row, and every GOODS element becomes one row
 * of a second table. Failures never escape; they become rows of ErrorMessages.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace PRILEVIA
{
    /// <summary>
    /// One waybill from the revenue service, for the details of the waybill download screens.
    /// </summary>
    public class Waybill
    {
        /// <summary>
        /// Always returns ErrorMessages (ErrorDescription); WaybillDataTable (the waybill's own fields)
        /// and WaybillGoodsDataTable (one row per GOODS element) only when the service gave the waybill.
        /// </summary>
        public DataSet DownloadWaybillByID(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, int WaybillID, string su, string sp)
        {
            // ErrorMessages is added first, so it is table 0 and is present in every result,
            // including after a failure.
            DataSet OutDataSet = new DataSet();
            DataTable ErrorMessages = new DataTable("ErrorMessages");
            ErrorMessages.Columns.Add(new DataColumn("ErrorDescription", typeof(string)));
            OutDataSet.Tables.Add(ErrorMessages);

            try
            {
                RevenueServiceReference.WayBillsSoapClient Client = new RevenueServiceReference.WayBillsSoapClient();
                XElement WaybillXML = Client.get_waybill(su, sp, WaybillID);
                // DescendantsAndSelf finds WAYBILL whether it is the returned root or is nested
                // inside it.
                XElement WaybillElement = WaybillXML == null ? null : WaybillXML.DescendantsAndSelf("WAYBILL").FirstOrDefault();
                if (WaybillElement == null)
                {
                    ErrorMessages.Rows.Add("Waybill (ID=" + WaybillID.ToString() + ") was not found in the revenue service!");
                    return OutDataSet;
                }

                DataTable WaybillDataTable = new DataTable("WaybillDataTable");
                DataRow WaybillRow = WaybillDataTable.NewRow();
                // Only childless elements become columns, so nested lists such as the goods stay
                // out of this row; a repeated leaf name makes Columns.Add throw, which is handled
                // by the catch.
                foreach (XElement Field in WaybillElement.Elements().Where(f => !f.HasElements))
                {
                    WaybillDataTable.Columns.Add(Field.Name.LocalName, typeof(string));
                    WaybillRow[Field.Name.LocalName] = Field.Value;
                }
                WaybillDataTable.Rows.Add(WaybillRow);

                DataTable WaybillGoodsDataTable = new DataTable("WaybillGoodsDataTable");
                // Columns are added as new field names appear, so a goods row that lacks a field
                // added by a later row holds DBNull there.
                foreach (XElement Goods in WaybillElement.Descendants("GOODS"))
                {
                    DataRow GoodsRow = WaybillGoodsDataTable.NewRow();
                    foreach (XElement Field in Goods.Elements())
                    {
                        if (!WaybillGoodsDataTable.Columns.Contains(Field.Name.LocalName))
                            WaybillGoodsDataTable.Columns.Add(Field.Name.LocalName, typeof(string));
                        GoodsRow[Field.Name.LocalName] = Field.Value;
                    }
                    WaybillGoodsDataTable.Rows.Add(GoodsRow);
                }

                // Both tables are added only after both are built, so on any exception the result
                // holds ErrorMessages alone.
                OutDataSet.Tables.Add(WaybillDataTable);
                OutDataSet.Tables.Add(WaybillGoodsDataTable);
            }
            catch (Exception ex)
            {
                ErrorMessages.Rows.Add("Waybill download error: " + ex.Message);
            }
            return OutDataSet;
        }
    }
}
