/*
 * Wraps two SOAP clients for a tax service's special invoices and drives the download form that
 * collects invoices into DataSets. One client handles login and organization lookups and the other
 * handles the invoice queries. A session starts with GetUserID, which stores user_id, su and sp.
 * GetUN_IDFromUserID then stores un_id. Every query method checks those fields first and reports
 * failure through ErrorMessage and a false or zero result instead of throwing. The three download
 * methods open FormDownloadOilsVATInvoices with this instance. FillTables then works on the shared
 * Frm, OutDataSet, MainTable, GoodsTable and InitializingFlag fields, appending each chosen
 * invoice to the tables the bulk and buyer downloads return.
 */
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using PRILEVIA.SpecInvoicesServiceReference;
using PRILEVIA.ntosservice;
using System;
using System.Data;
using System.Windows.Forms;

namespace PRILEVIA
{
    /// <summary>
    ///საქართველოს ფისკალური სისტემა
    ///სპეციალური ნაშრომები (Special Invoice Management)
    ///მეთოდის დოკუმენტაცია
    ///სანაქონომრო-შემაჯამებელი ანგარიშ-ფაქტურების მენეჯმენტი
    /// </summary> 
    public class SpecVATInvoice
    {
        /// <summary>
        /// Each service method below clears this on entry and sets it when a check or service call
        /// fails, so it describes only the most recent call.
        /// </summary>
        public string ErrorMessage = string.Empty;

        /// <summary>
        /// Client for the login and organization calls (chek, get_un_id_from_user_id,
        /// get_tin_from_un_id, get_un_id_from_tin), created in the constructor.
        /// </summary>
        NtosServiceSoapClient clntos;
        /// <summary>
        /// Client for the invoice queries in the last region, created in the constructor.
        /// </summary>
        SpecInvoicesServiceSoapClient clsspec;
        public string su = string.Empty; // ==> სერვისის მომხმარებლის სახელი
        public string sp = string.Empty; // სერვისის მომხმარებლის  პაროლი
        private int user_id; // მომხმარებლის უნიკალური კოდი სისტემაში. მიიღება user.svc.GetUserId მეთოდიდან.
        private int sui; // უსაფრთხოების იდენტიფიკატორი. მიიღება user.svc.GetUserId მეთოდიდან.
        /// <summary>
        /// Organization id stored by GetUN_IDFromUserID. While it is zero, the seller, buyer and
        /// TIN-and-name methods stop with an error message.
        /// </summary>
        private int un_id;

        /// <summary>
        /// This is a field. The seller and bulk downloads each start it as a new table. FillTables
        /// also writes into it through OutDataSet.
        /// </summary>
        private DataTable Result = new DataTable("Result");
        /// <summary>
        /// Each download method creates this anew, and FillTables reads its Result table by name,
        /// so FillTables depends on a download method having created it first.
        /// </summary>
        private DataSet OutDataSet;
        /// <summary>
        /// Accumulated invoice header rows, with a schema cloned from the form's VatInvoice table;
        /// the download methods return it when the dialog ends with OK.
        /// </summary>
        private DataTable MainTable;
        /// <summary>
        /// Same as MainTable, for the goods rows taken from the form's VatInvoiceGoods table.
        /// </summary>
        private DataTable GoodsTable;
        /// <summary>
        /// True until FillTables handles the first invoice of a download. Each download method sets
        /// it back to true, so the first invoice reuses the placeholder Result row and gets fresh
        /// table schemas.
        /// </summary>
        private bool InitializingFlag = true;
        /// <summary>
        /// The open download form, kept so FillTables can read the current invoice id and tables
        /// from it.
        /// </summary>
        private FormDownloadOilsVATInvoices Frm;

        /// <summary>
        /// Both clients are built with their parameterless constructors, so their endpoints come
        /// from configuration.
        /// </summary>
        public SpecVATInvoice()
        {
            clsspec = new SpecInvoicesServiceSoapClient();
            clntos = new NtosServiceSoapClient();
        }

        ~SpecVATInvoice()
        {
            clsspec = null;
            clntos = null;
        }

        public DataSet DownloadVATInvoicesList(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, DataSet InDataset)
        {
            OutDataSet = new DataSet();

            // Result gets one row holding 0 before the dialog opens, so a cancelled dialog still
            // returns a Result table, with 0 and no invoice tables.
            InitializingFlag = true;
            Result = new DataTable("Result");
            Result.Columns.Add(new DataColumn("VATInvoiceID", typeof(int)));
            DataRow NewRow1 = Result.NewRow();
            NewRow1["VATInvoiceID"] = 0;
            Result.Rows.Add(NewRow1);
            OutDataSet.Tables.Add(Result);

            // Only the two trailing flags differ among the three download methods; this is the
            // false, false combination. ShowDialog blocks until the form closes.
            Frm = new FormDownloadOilsVATInvoices(this, ActiveDatabase, pORIS_Interface, false, false);
            Frm.ShowDialog();

            if (Frm.DialogResult == DialogResult.OK)
            {
                // On OK this method copies the invoice from the form itself rather than through
                // FillTables. Clone copies only the schema, so the loops below copy the rows value
                // by value, matching columns by name.
                OutDataSet.Tables["Result"].Rows[0]["VATInvoiceID"] = Frm.VATInvoiceID;
                MainTable = Frm.VatInvoice.Clone();
                int i;
                int j;
                for (i = 0; i < Frm.VatInvoice.Rows.Count; i++)
                {
                    NewRow1 = MainTable.NewRow();
                    for (j = 0; j < MainTable.Columns.Count; j++)
                    {
                        NewRow1[MainTable.Columns[j].ColumnName] = Frm.VatInvoice.Rows[i][MainTable.Columns[j].ColumnName];
                    }
                    MainTable.Rows.Add(NewRow1);
                }

                GoodsTable = Frm.VatInvoiceGoods.Clone();
                for (i = 0; i < Frm.VatInvoiceGoods.Rows.Count; i++)
                {
                    NewRow1 = GoodsTable.NewRow();
                    for (j = 0; j < GoodsTable.Columns.Count; j++)
                    {
                        NewRow1[GoodsTable.Columns[j].ColumnName] = Frm.VatInvoiceGoods.Rows[i][GoodsTable.Columns[j].ColumnName];
                    }
                    GoodsTable.Rows.Add(NewRow1);
                }

                // The output then holds three tables: Result, the header table and the goods
                // table.
                OutDataSet.Tables.Add(MainTable);
                OutDataSet.Tables.Add(GoodsTable);
            }
            return OutDataSet;
        }

        public DataSet BulkDownloadVATInvoicesList(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, DataSet InDataset)
        {
            // Unlike DownloadVATInvoicesList, this method copies nothing itself after the dialog;
            // MainTable and GoodsTable hold whatever FillTables gathered while the form was open.
            OutDataSet = new DataSet();

            InitializingFlag = true;
            Result = new DataTable("Result");
            Result.Columns.Add(new DataColumn("VATInvoiceID", typeof(int)));
            DataRow NewRow1 = Result.NewRow();
            NewRow1["VATInvoiceID"] = 0;
            Result.Rows.Add(NewRow1);
            OutDataSet.Tables.Add(Result);

            // Same form as the single download but with the second flag set to true.
            Frm = new FormDownloadOilsVATInvoices(this, ActiveDatabase, pORIS_Interface, false, true);
            Frm.ShowDialog();

            if (Frm.DialogResult == DialogResult.OK)
            {
                OutDataSet.Tables.Add(MainTable);
                OutDataSet.Tables.Add(GoodsTable);
            }
            else
            {
                // On cancel, the Result rows FillTables appended are discarded and replaced by a
                // single 0 row, and the collected tables are dropped. The caller therefore gets
                // the same shape as a cancelled single download.
                OutDataSet.Tables["Result"].Clear();
                NewRow1 = OutDataSet.Tables["Result"].NewRow();
                NewRow1["VATInvoiceID"] = 0;
                OutDataSet.Tables["Result"].Rows.Add(NewRow1);
                MainTable = null;
                GoodsTable = null;
            }
            return OutDataSet;
        }

        /// <summary>
        /// Merges the form's current invoice into the shared tables. Example: called for invoices
        /// 10, 20 and 30 in one download, Result ends with rows 10, 20 and 30, and MainTable and
        /// GoodsTable hold the rows of all three in that order.
        /// </summary>
        public void FillTables()
        {
            DataRow NewRow1;
            // The first call overwrites the placeholder 0 row and replaces both tables with fresh
            // clones of the form's schemas; later calls only add a Result row.
            if (InitializingFlag == true)
            {
                OutDataSet.Tables["Result"].Rows[0]["VATInvoiceID"] = Frm.VATInvoiceID;
                MainTable = Frm.VatInvoice.Clone();
                GoodsTable = Frm.VatInvoiceGoods.Clone();
                InitializingFlag = false;
            }
            else
            {
                NewRow1 = OutDataSet.Tables["Result"].NewRow();
                NewRow1["VATInvoiceID"] = Frm.VATInvoiceID;
                OutDataSet.Tables["Result"].Rows.Add(NewRow1);
            }

            int i;
            int j;
            // Rows are copied field by field because a DataRow that belongs to one DataTable
            // cannot be added to another; the column names come from the schema cloned on the
            // first call.
            for (i = 0; i < Frm.VatInvoice.Rows.Count; i++)
            {
                NewRow1 = MainTable.NewRow();
                for (j = 0; j < MainTable.Columns.Count; j++)
                {
                    NewRow1[MainTable.Columns[j].ColumnName] = Frm.VatInvoice.Rows[i][MainTable.Columns[j].ColumnName];
                }
                MainTable.Rows.Add(NewRow1);
            }

            for (i = 0; i < Frm.VatInvoiceGoods.Rows.Count; i++)
            {
                NewRow1 = GoodsTable.NewRow();
                for (j = 0; j < GoodsTable.Columns.Count; j++)
                {
                    NewRow1[GoodsTable.Columns[j].ColumnName] = Frm.VatInvoiceGoods.Rows[i][GoodsTable.Columns[j].ColumnName];
                }
                GoodsTable.Rows.Add(NewRow1);
            }
        }

        /// <summary>
        /// Same flow as the bulk download but with the first flag set. ResultTable is a local
        /// rather than the Result field, and FillTables reaches it through OutDataSet by the name
        /// Result.
        /// </summary>
        public DataSet DownloadBuyerVATInvoicesList(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, DataSet InDataset)
        {
            OutDataSet = new DataSet();
            DataTable ResultTable = new DataTable("Result");
            InitializingFlag = true;

            ResultTable.Columns.Add(new DataColumn("VATInvoiceID", typeof(int)));
            DataRow NewRow1 = ResultTable.NewRow();
            NewRow1["VATInvoiceID"] = 0;
            ResultTable.Rows.Add(NewRow1);
            OutDataSet.Tables.Add(ResultTable);

            Frm = new FormDownloadOilsVATInvoices(this, ActiveDatabase, pORIS_Interface, true, false);
            Frm.ShowDialog();

            if (Frm.DialogResult == DialogResult.OK)
            {
                OutDataSet.Tables.Add(MainTable);
                OutDataSet.Tables.Add(GoodsTable);
            }
            else
            {
                OutDataSet.Tables["Result"].Clear();
                NewRow1 = OutDataSet.Tables["Result"].NewRow();
                NewRow1["VATInvoiceID"] = 0;
                OutDataSet.Tables["Result"].Rows.Add(NewRow1);
                MainTable = null;
                GoodsTable = null;
            }
            return OutDataSet;
        }

        /// <summary>
        /// Runs the whole call sequence in order: login, organization id, a seller search, then the
        /// header and goods of one fixed invoice id.
        /// </summary>
        public void TestSpecVATInvoice()
        {
            DataTable ResultT = new DataTable();
            DateTime sdt, edt, opsdt, opedt;
            string invoice_no = "";
            string sa_ident_no = "";
            string desc = "";
            string doc_mos_nom = "";
            DateTime MinDate = new DateTime(1900, 1, 1, 0, 0, 0);
            DateTime MaxDate = new DateTime(2099, 1, 1, 23, 59, 59);

            // GetUN_IDFromUserID needs the user_id this login stores, and the seller search needs
            // both ids, so these calls must come first.
            GetUserID("demo_user:00000000000", "<PASSWORD>");
            GetUN_IDFromUserID();

            sdt = new DateTime(2021, 6, 1);
            edt = new DateTime(2021, 7, 16);
            // The operation-date filter gets the widest range defined above.
            opsdt = MinDate;
            opedt = MaxDate;

            // ResultT is replaced by each query in turn, so only the goods table remains at the
            // end.
            GetSellerSpecVatInvoices(sdt, edt, opsdt, opedt, invoice_no, sa_ident_no, desc, doc_mos_nom, ref ResultT);
            GetSpecVatInvoiceByID(6576785, ref ResultT);
            GetSpecVatInvoiceByIDGoods(6576785, ref ResultT);
        }

        #region კლსოპანაბის ავთენტიფიცირების მეთოდები
        /// <summary>
        /// user.svc.GetUserId - სერვისის მომხმარებლის სახელისა და პაროლის პროვერისა და  user_id, sui პარამეტრების მისაღები მეთოდი
        ///სერვისის მომხმარებლის სახელი (su) და პაროლი (sp) გადაეცემა კლასის თვისებად და უნდა მოიძებნოს სამსახურის სისტემაში.
        ///სისტემა ამ სერვისის მომხმარებლისთვის  აბრუნებს user_id-ს და უნიკალური ტრანზაქციის იდენტიფიკატორს (sui). 
        /// </summary>
        /// <param name="psu">სერვისის მომხმარებლის სახელი.</param>
        /// <param name="psp">სერვისის მომხმარებლის პაროლი.</param>
        /// <returns>წარემატებულად დასრულებისას უბრუნებს True-ს, წარუმატებლობისას კი აბრუნებს False-ს.</returns>    
        public bool GetUserID(string psu, string psp)
        {
            bool functionReturnValue = false;
            ErrorMessage = "";

            // State is cleared before validation, so input that fails the checks below leaves
            // user_id at 0 and stops every later method at its GetUserID check.
            user_id = 0;
            sui = 0;
            su = "";
            sp = "";
            // Null or empty inputs stay empty and the rest are trimmed, so a name made only of
            // spaces fails the check below.
            if (!string.IsNullOrEmpty(psu))
            {
                su = psu.Trim();
            }
            if (!string.IsNullOrEmpty(psp))
            {
                sp = psp.Trim();
            }
            if (string.IsNullOrEmpty(su))
            {
                ErrorMessage = "არ არის მითითებული სერვისის მომხმარებლის სახელი (su) !";
                return functionReturnValue;
            }
            if (sp.Trim() == "")
            {
                ErrorMessage = "არ არის მითითებული სერვისის მომხმარებლის პაროლი (sp) !";
                return functionReturnValue;
            }
            try
            {
                // The result is whatever chek returns; user_id goes in by ref and sui is filled as
                // out. Any exception becomes ErrorMessage with a false result.
                functionReturnValue = clntos.chek(su, sp, ref user_id, out sui);
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// სერვისის მომხმარებლის უნიკალური იდენტიფიკატორის მიხედვით ორგანიზაციის უნიკალური იდენტიფიკატორის (un_id) ამოღების მეთოდი
        /// </summary>   
        /// <returns>
        /// წარემატებულად დასრულებისას უბრუნებს True-ს, წარუმატებლობისას კი აბრუნებს False-ს.
        /// </returns>
        public bool GetUN_IDFromUserID()
        {
            bool functionReturnValue = false;
            ErrorMessage = "";

            // Needs user_id from GetUserID. The su and sp checks that follow repeat in every
            // method below.
            if (user_id == 0)
            {
                ErrorMessage = "ამ მეთოდის გამოძახებამდე უნდა მოხდეს GetUserID მეთოდის გამოძახება !";
                return functionReturnValue;
            }
            if (string.IsNullOrEmpty(su))
            {
                ErrorMessage = "არ არის მითითებული სერვისის მომხმარებლის სახელი (su) !";
                return functionReturnValue;
            }
            if (sp.Trim() == "")
            {
                ErrorMessage = "არ არის მითითებული სერვისის მომხმარებლის პაროლი (sp) !";
                return functionReturnValue;
            }
            try
            {
                // un_id is stored whatever the service returns, but success is reported only for a
                // positive id.
                un_id = clntos.get_un_id_from_user_id(user_id, su, sp);
                if (un_id > 0)
                {
                    functionReturnValue = true;
                }
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
            return functionReturnValue;
        }
        #endregion



        #region ორგანიზაციის ინფორმაცია
        /// <summary>
        /// get_tin_from_un_id - ორგანიზაციის ID-დან მისი საიდენტიფიკაციო ნომრისა და სახელწოდების მოძიების მეთოდი
        /// </summary>
        /// <param name="TIN"></param>
        /// <param name="OrgName"></param>
        /// <returns>
        /// წარემატებულად დასრულებისას უბრუნებს True-ს, წარუმატებლობისას კი აბრუნებს False-ს.
        /// </returns>
        public bool GetOrganizationTINAndName(out string TIN, out string OrgName)
        {
            bool functionReturnValue = false;
            ErrorMessage = "";

            // Out parameters are assigned up front because every early return must leave them set.
            TIN = "";
            OrgName = "";

            if (user_id == 0)
            {
                ErrorMessage = "ამ მეთოდის გამოძახებამდე უნდა მოხდეს GetUserID მეთოდის გამოძახება !";
                return functionReturnValue;
            }
            if (un_id == 0)
            {
                ErrorMessage = "ამ მეთოდის გამოძახებამდე უნდა მოხდეს GetUN_IDFromUserID მეთოდის გამოძახება !";
                return functionReturnValue;
            }
            if (string.IsNullOrEmpty(su))
            {
                ErrorMessage = "არ არის მითითებული სერვისის მომხმარებლის სახელი (su) !";
                return functionReturnValue;
            }
            if (sp.Trim() == "")
            {
                ErrorMessage = "არ არის მითითებული სერვისის მომხმარებლის პაროლი (sp) !";
                return functionReturnValue;
            }
            try
            {
                TIN = clntos.get_tin_from_un_id(user_id, un_id, su, sp, out OrgName);
                // True means only that the call returned without an exception; the contents of TIN
                // are not checked.
                functionReturnValue = true;
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// get_un_id_from_tin - საიდენტიფიკაციო ნომრით (TIN) ორგანიზაციის უნიკალური კოდის (un_id) მოძიების მეთოდი
        /// </summary>
        /// <param name="tin"></param>
        /// <param name="orgname"></param>
        /// <returns>
        /// ორგანიზაციის უნიკალური კოდი, წარუმატებლობისას კი 0.
        /// </returns>
        public int GetOrganizationUn_IDFromTIN(string tin, out string orgname)
        {
            int functionReturnValue = 0;
            ErrorMessage = "";

            orgname = "";

            // Needs only user_id, not un_id, so this can run before GetUN_IDFromUserID.
            if (user_id == 0)
            {
                ErrorMessage = "ამ მეთოდის გამოძახებამდე უნდა მოხდეს GetUserID მეთოდის გამოძახება !";
                return functionReturnValue;
            }
            if (su.Trim() == "")
            {
                ErrorMessage = "არ არის მითითებული სერვისის მომხმარებლის სახელი (su) !";
                return functionReturnValue;
            }
            if (sp.Trim() == "")
            {
                ErrorMessage = "არ არის მითითებული სერვისის მომხმარებლის პაროლი (sp) !";
                return functionReturnValue;
            }
            try
            {

                // A 0 result with an empty ErrorMessage came from the service itself; a 0 with a
                // message came from a check or an exception.
                functionReturnValue = clntos.get_un_id_from_tin(user_id, tin, su, sp, out orgname);
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
            return functionReturnValue;
        }
        #endregion



        #region კლსოპანას სპეც ინვოისების მეთოდები
        /// <summary>
        ///Method: get_invoice_n
        ///დაბრუნება: DataTable
        ///შეტყობინება: დოკუმენტის დეტალური ინფორმაცია
        /// </summary>
        /// <param name="invois_id"></param>
        /// <param name="Result"></param>
        /// <returns>
        /// true - წარმატებული მოთხოვნისას, ამ შემთხვევაში Result-ში ინფორმაცია ემატება DataTable ცხრილის ტიპში.
        /// false - წარუმატებელი მოთხოვნისას, შეცდომის აღწერა ინახება ErrorMessage-ში.
        /// </returns>
        public bool GetSpecVatInvoiceByID(int invois_id, ref DataTable Result)
        {
            bool functionReturnValue = false;
            ErrorMessage = "";

            if (user_id == 0)
            {
                ErrorMessage = "ამ მეთოდის გამოძახებამდე უნდა მოხდეს GetUserID მეთოდის გამოძახება !";
                return functionReturnValue;
            }
            if (su.Trim() == "")
            {
                ErrorMessage = "არ არის მითითებული სერვისის მომხმარებლის სახელი (su) !";
                return functionReturnValue;
            }
            if (sp.Trim() == "")
            {
                ErrorMessage = "არ არის მითითებული სერვისის მომხმარებლის პაროლი (sp) !";
                return functionReturnValue;
            }
            try
            {
                // The parameter named Result hides the Result field, so only the caller's variable
                // is replaced; on failure it keeps its previous table.
                Result = clsspec.get_invoice_n(user_id, invois_id, su, sp);
                functionReturnValue = true;
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
            return functionReturnValue;
        }

        /// <summary>
        ///Method: get_invoice_desc_n
        ///დაბრუნება: DataTable
        ///შეტყობინება: განსაზღვრული ინვოისის საქონლის მონაცემები
        /// </summary>
        /// <param name="invois_id"></param>
        /// <param name="Result"></param>
        /// <returns>
        /// true - წარმატებული მოთხოვნისას, ამ შემთხვევაში Result-ში ინფორმაცია ემატება DataTable ცხრილის ტიპში.
        /// false - წარუმატებელი მოთხოვნისას, შეცდომის აღწერა ინახება ErrorMessage-ში.
        /// </returns>
        public bool GetSpecVatInvoiceByIDGoods(int invois_id, ref DataTable Result)
        {
            bool functionReturnValue = false;
            ErrorMessage = "";

            if (user_id == 0)
            {
                ErrorMessage = "ამ მეთოდის გამოძახებამდე უნდა მოხდეს GetUserID მეთოდის გამოძახება !";
                return functionReturnValue;
            }
            if (su.Trim() == "")
            {
                ErrorMessage = "არ არის მითითებული სერვისის მომხმარებლის სახელი (su) !";
                return functionReturnValue;
            }
            if (sp.Trim() == "")
            {
                ErrorMessage = "არ არის მითითებული სერვისის მომხმარებლის პაროლი (sp) !";
                return functionReturnValue;
            }
            try
            {
                // Same contract as GetSpecVatInvoiceByID, applied to the goods lines of the
                // invoice.
                Result = clsspec.get_invoice_desc_n(user_id, invois_id, su, sp);
                functionReturnValue = true;
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
            return functionReturnValue;
        }





        /// <summary>
        ///Method: get_seller_invoices_n
        ///დაბრუნება: DataTable
        ///შეტყობინება: გამყიდველის სპეც ინვოისების შესახებ ინფორმაციის ჩამოტვირთვა
        /// </summary>
        /// <param name="s_dt">ინვოისის სისტემაში რეგისტრაციის თარიღი - საწყისი.</param>
        /// <param name="e_dt">ინვოისის სისტემაში რეგისტრაციის თარიღი - საბოლოო.</param>
        /// <param name="op_s_dt">ოპერაციის განხორციელების თარიღი - საწყისი.</param>
        /// <param name="op_e_dt">ოპერაციის განხორციელების თარიღი - საბოლოო.</param>
        /// <param name="invoice_no">ინვოისის ნომერი</param>
        /// <param name="sa_ident_no">საიდენტიფიკაციო ნომერი</param>
        /// <param name="desc">ოპერაციის აღწერა</param>
        /// <param name="doc_mos_nom">დოკუმენტის მოძრაობის N</param>
        /// <param name="Result"></param>
        /// <returns>
        /// true - წარმატებული მოთხოვნისას, ამ შემთხვევაში Result-ში ინფორმაცია ემატება DataTable ცხრილის ტიპში.
        /// false - წარუმატებელი მოთხოვნისას, შეცდომის აღწერა ინახება ErrorMessage-ში.
        /// </returns>
        public bool GetSellerSpecVatInvoices(DateTime s_dt, DateTime e_dt, DateTime op_s_dt, DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, ref DataTable Result)
        {
            bool functionReturnValue = false;
            ErrorMessage = "";

            if (user_id == 0)
            {
                ErrorMessage = "ამ მეთოდის გამოძახებამდე უნდა მოხდეს GetUserID მეთოდის გამოძახება !";
                return functionReturnValue;
            }
            if (un_id == 0)
            {
                ErrorMessage = "ამ მეთოდის გამოძახებამდე უნდა მოხდეს GetUN_IDFromUserID მეთოდის გამოძახება !";
                return functionReturnValue;
            }
            if (su.Trim() == "")
            {
                ErrorMessage = "არ არის მითითებული სერვისის მომხმარებლის სახელი (su) !";
                return functionReturnValue;
            }
            if (sp.Trim() == "")
            {
                ErrorMessage = "არ არის მითითებული სერვისის მომხმარებლის პაროლი (sp) !";
                return functionReturnValue;
            }
            try
            {
                // All filters go to the service unchanged, together with user_id, un_id and the
                // credentials.
                Result = clsspec.get_seller_invoices_n(user_id, un_id, s_dt, e_dt, op_s_dt, op_e_dt, invoice_no, sa_ident_no, desc, doc_mos_nom, su, sp);
                functionReturnValue = true;
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Mirrors GetSellerSpecVatInvoices against get_buyer_invoices_n, with the same
        /// preconditions, filters and ref Result contract.
        /// </summary>
        public bool GetBuyerSpecVatInvoices(DateTime s_dt, DateTime e_dt, DateTime op_s_dt, DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, ref DataTable Result)
        {
            bool functionReturnValue = false;
            ErrorMessage = "";

            if (user_id == 0)
            {
                ErrorMessage = "ამ მეთოდის გამოძახებამდე უნდა მოხდეს GetUserID მეთოდის გამოძახება !";
                return functionReturnValue;
            }
            if (un_id == 0)
            {
                ErrorMessage = "ამ მეთოდის გამოძახებამდე უნდა მოხდეს GetUN_IDFromUserID მეთოდის გამოძახება !";
                return functionReturnValue;
            }
            if (su.Trim() == "")
            {
                ErrorMessage = "არ არის მითითებული სერვისის მომხმარებლის სახელი (su) !";
                return functionReturnValue;
            }
            if (sp.Trim() == "")
            {
                ErrorMessage = "არ არის მითითებული სერვისის მომხმარებლის პაროლი (sp) !";
                return functionReturnValue;
            }
            try
            {
                Result = clsspec.get_buyer_invoices_n(user_id, un_id, s_dt, e_dt, op_s_dt, op_e_dt, invoice_no, sa_ident_no, desc, doc_mos_nom, su, sp);
                functionReturnValue = true;
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
            return functionReturnValue;
        }



        #endregion
    }
}
