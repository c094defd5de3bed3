/*
 * Wraps a SOAP client (ntosservice.NtosServiceSoapClient) and several modal forms to list, fetch,
 * create, correct and display VAT invoices, exchanging data with callers only through DataSets
 * whose table and column names act as the contract. Every public method rebuilds the shared
 * OutDataSet field, directly or through another method, so the field holds only the result of the
 * latest call. The fetch and upload methods first put an ErrorMessages table into that result.
 * They then take credentials from their input, or from a login dialog when those are blank or
 * rejected, call the service, and add either result tables or error rows. The upload and
 * correction methods also return an RSLoginData row whose columns match those they read from
 * Table1, so a caller can feed it back and skip the dialog on the next call.
 */
using System;
using System.Data;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace PRILEVIA
{
	public class VATInvoice
    {
        /// <summary>
        /// Used only by DownloadVATInvoice and ShowVATInvoice to turn the invois_id text into a
        /// number; the two upload methods create their own GalmeBex.ORIS_Tools instance instead.
        /// </summary>
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();

        //The dataset where the list is being stored
        private System.Data.DataSet OutDataSet;

        //The method for the Download VATInvoice list (Common one)
        public System.Data.DataSet DownloadVATInvoicesList(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, System.Data.DataSet InDataset)
        {
            System.Data.DataSet TempDataSet;

            // Passes OwnList false and leaves OnlyAdvanced at its default of false, so the form is
            // opened for the unrestricted list; the result is whatever the private overload
            // builds.
            TempDataSet = this.DownloadVATInvoicesList(ActiveDatabase, pORIS_Interface, InDataset, false);

            return TempDataSet;
        }

        //The method for the Download VATInvoice list (All Advanced ones)
        public System.Data.DataSet DownloadAdvancedVATInvoicesList(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, System.Data.DataSet InDataset)
        {
            System.Data.DataSet TempDataSet;

            // Passes OwnList false and OnlyAdvanced true; the two flags go unchanged into the
            // FormDownloadVATInvoices constructor, which decides what they filter.
            TempDataSet = this.DownloadVATInvoicesList(ActiveDatabase, pORIS_Interface, InDataset, false, true);

            return TempDataSet;
        }

        //The method for the Download VATInvoice list (only ownn ones)
        public System.Data.DataSet DownloadOwnVATInvoicesList(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, System.Data.DataSet InDataset)
        {
            System.Data.DataSet TempDataSet;

            // Passes OwnList true with OnlyAdvanced left false.
            TempDataSet = this.DownloadVATInvoicesList(ActiveDatabase, pORIS_Interface, InDataset, true);

            return TempDataSet;
        }
        
        //The method for the Download VATInvoice list (Only own and Advanced ones)
        public System.Data.DataSet DownloadAdvancedOwnVATInvoicesList(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, System.Data.DataSet InDataset)
        {
            System.Data.DataSet TempDataSet;

            // The only wrapper that sets both flags true.
            TempDataSet = this.DownloadVATInvoicesList(ActiveDatabase, pORIS_Interface, InDataset, true, true);

            return TempDataSet;
        }

        /// <summary>
        /// Shows the selection form modally and, when the user confirms a non-empty selection,
        /// returns a DataSet with two tables: a copy of the chosen rows and a one-row "Table2"
        /// holding the form's login fields. In every other case, including any exception, which the
        /// bare catch swallows, the result holds no tables or only those added before the failure.
        /// </summary>
        private System.Data.DataSet DownloadVATInvoicesList(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, System.Data.DataSet InDataset, bool OwnList, bool OnlyAdvanced = false)
        {
            // Replaced at the start of each call, so a DataSet returned by an earlier call is no
            // longer the one the field points to.
            this.OutDataSet = new System.Data.DataSet();

            System.Data.DataTable TempTable;
            // This login table uses the columns UserName, UserPassword and SavePassword, unlike
            // the ServiceUser and Password columns that the download and upload methods read and
            // write.
            System.Data.DataTable RSLoginDataTable = new System.Data.DataTable("Table2");

            RSLoginDataTable.Columns.Add(new System.Data.DataColumn("UserName", typeof(string)));
            RSLoginDataTable.Columns.Add(new System.Data.DataColumn("UserPassword", typeof(string)));
            RSLoginDataTable.Columns.Add(new System.Data.DataColumn("SavePassword", typeof(bool)));

            System.Data.DataRow[] SelectedRows;
            System.Data.DataRow TempRow;
            string Filter = "";

            try
            {
                FormDownloadVATInvoices frmDownloadVATInvoices = new FormDownloadVATInvoices(ActiveDatabase, pORIS_Interface, OwnList, OnlyAdvanced);
                // ShowDialog blocks until the form closes; everything below reads the form's
                // properties after that point.
                frmDownloadVATInvoices.ShowDialog();

                // All three must hold: a cancelled dialog, a missing table or an empty SelectedIDs
                // string each skip straight to the return with an empty DataSet.
                if (
                        frmDownloadVATInvoices.DialogResult == DialogResult.OK &&
                        frmDownloadVATInvoices.VATInvoicesDataTable != null &&
                        frmDownloadVATInvoices.SelectedIDs != ""
                    )
                {
                    // Clone copies only the schema (columns, name, constraints), so the rows below
                    // are added one at a time from the selection.
                    TempTable = frmDownloadVATInvoices.VATInvoicesDataTable.Clone();

                    // SelectedIDs is a comma-separated list; for "12,15,20" the filter becomes
                    // "[ID] = '12' OR [ID] = '15' OR [ID] = '20'". Only bare commas are split, so
                    // a space after a comma stays inside the quoted value and that value then has
                    // to match an ID with a leading space.
                    Filter = "[ID] = '" + frmDownloadVATInvoices.SelectedIDs.Replace(",", "' OR [ID] = '") + "'";

                    // IDs in the list that match no row are simply absent from the result; no
                    // error is raised for them.
                    SelectedRows = frmDownloadVATInvoices.VATInvoicesDataTable.Select(Filter);

                    if (SelectedRows.Length > 0)
                    {
                        // Rows are copied in the order Select returns them, one new row per
                        // selected row.
                        for (int i = 0; i < SelectedRows.Length; i++)
                        {
                            TempRow = TempTable.NewRow();

                            for (int j = 0; j < TempTable.Columns.Count; j++)
                            {
                                // Copies each value by column name; because TempTable is a clone
                                // of the source table, every name is present in both.
                                TempRow[TempTable.Columns[j].ColumnName] = SelectedRows[i][TempTable.Columns[j].ColumnName];
                            }

                            TempTable.Rows.Add(TempRow);
                        }
                    }

                    // The table is added even when no row matched, so the caller can receive an
                    // empty table that still has the full schema.
                    OutDataSet.Tables.Add(TempTable);

                    // A single login row is filled from the form whether or not any invoice row
                    // was copied.
                    TempRow = RSLoginDataTable.NewRow();
                    TempRow["UserName"] = frmDownloadVATInvoices.ServiceUserName;
                    TempRow["UserPassword"] = frmDownloadVATInvoices.Password;
                    TempRow["SavePassword"] = frmDownloadVATInvoices.SavePassword;
                    RSLoginDataTable.Rows.Add(TempRow);
                    OutDataSet.Tables.Add(RSLoginDataTable);
                }
            }
            catch { }

            // Returns the field rather than a local, which is the same object this call created at
            // the top.
            return this.OutDataSet;
        }

        //The method for the Download one VATInvoice by internal ID
        public System.Data.DataSet DownloadVATInvoice(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, System.Data.DataSet InDataset)
        {
            // Reads invois_id, ServiceUser and Password from the first row of InDataset's Table1
            // and returns ErrorMessages plus, on success, Table1 with the invoice header and the
            // two tables the service returns for its lines and linked numbers. ErrorMessages goes
            // in first, so it is present on every return path.
            OutDataSet = new System.Data.DataSet();

            System.Data.DataTable DownloadedVATInvoice = new System.Data.DataTable("Table1");
            System.Data.DataTable ErrorMessages = new System.Data.DataTable("ErrorMessages");

            System.Data.DataTable VATInvoiceDescriptions;
            System.Data.DataTable NTOSInvoicesInvNos;
            System.Data.DataRow TempRow;

            long InvoiceID;
            string ServiceUserName = "";
            string ServiceUserPassword = "";

            bool bLoginAgain = false;
            int user_id = 0;

            int sua = 0;

            ErrorMessages.Columns.Add(new System.Data.DataColumn("ErrorDescription", typeof(string)));
            OutDataSet.Tables.Add(ErrorMessages);

            // A null input yields just the empty ErrorMessages table, with no error row to explain
            // it.
            if (InDataset == null) return OutDataSet;

            try
            {
                // If InDataset has no table named Table1, the indexer gives null and the
                // NullReferenceException is caught below and reported as a download error.
                if (InDataset.Tables["Table1"].Rows.Count == 0)
                {
                    TempRow = ErrorMessages.NewRow();
                    TempRow["ErrorDescription"] = "InDataset- Table1 ცხრილი ცარიელია !";
                    ErrorMessages.Rows.Add(TempRow);
                    return OutDataSet;
                }

                // Parsed with GetIntValue and then widened to long; only the first row of Table1
                // is used, and any further rows are ignored.
                InvoiceID = MyORIS_Tools.GetIntValue(InDataset.Tables["Table1"].Rows[0]["invois_id"].ToString());
                ServiceUserName = InDataset.Tables["Table1"].Rows[0]["ServiceUser"].ToString();
                ServiceUserPassword = InDataset.Tables["Table1"].Rows[0]["Password"].ToString();

                string f_series;
                int f_number;
                System.DateTime operation_dt;
                System.DateTime reg_dt;
                int seller_un_id;
                int buyer_un_id;
                string overhead_no;
                System.DateTime overhead_dt;
                int status;
                string seq_num_s;
                string seq_num_b;
                long k_id;
                int r_un_id;
                int k_type;
                int b_s_user_id;
                int dec_status;

                // A new client is created for each call, using the parameterless constructor and
                // therefore the endpoint from configuration.
                ntosservice.NtosServiceSoapClient client = new ntosservice.NtosServiceSoapClient();

                // Blank credentials skip the chek call entirely and go straight to the dialog.
                if (ServiceUserName == "" || ServiceUserPassword == "")
                {
                    bLoginAgain = true;
                }
                else
                {
                    try
                    {
                        // chek fills user_id and sua; a false result or any exception from it
                        // (caught just below) both route to the dialog instead of failing the
                        // download.
                        if (!client.chek(ServiceUserName, ServiceUserPassword, ref user_id, out sua))
                        {
                            bLoginAgain = true;
                        }
                    }
                    catch (Exception)
                    {
                        bLoginAgain = true;
                    }
                }

                if (bLoginAgain)
                {
                    //If the user is not window service user then login into the service on the user behalf
                    FormGetServiceUserData frmGetServiceUserData = new FormGetServiceUserData(ActiveDatabase, pORIS_Interface, ServiceUserName, ServiceUserPassword);

                    frmGetServiceUserData.ShowDialog();

                    // Cancel produces a single error row and returns before any service call that
                    // reads invoice data.
                    if (frmGetServiceUserData.DialogResult == DialogResult.OK)
                    {
                        ServiceUserName = frmGetServiceUserData.su;
                        ServiceUserPassword = frmGetServiceUserData.sp;
                        user_id = frmGetServiceUserData.user_id;
                        sua = frmGetServiceUserData.sua;
                    }
                    else
                    {
                        TempRow = ErrorMessages.NewRow();
                        TempRow["ErrorDescription"] = "მომხმარებელმა შეწყვიტა ოპერაცია !";
                        ErrorMessages.Rows.Add(TempRow);
                        return OutDataSet;
                    }
                }

                // get_invoice returns the header through sixteen out parameters; a false result
                // adds an error row that quotes InvoiceID and returns with no Table1.
                if (!client.get_invoice(user_id, InvoiceID, ServiceUserName, ServiceUserPassword, out f_series, out f_number, out operation_dt, out reg_dt, out seller_un_id, out buyer_un_id, out overhead_no, out overhead_dt, out status, out seq_num_s, out seq_num_b, out k_id, out r_un_id, out k_type, out b_s_user_id, out dec_status))
                {
                    TempRow = ErrorMessages.NewRow();
                    TempRow["ErrorDescription"] = "ანგარიშ-ფაქტურა (ID=" + InvoiceID.ToString() + ") არ მოიძებნა შემოსავლების სამსახურის მონაცემთა ბაზაში !";
                    ErrorMessages.Rows.Add(TempRow);
                    return OutDataSet;
                }

                // Table1 has 20 columns: the four credential and id columns ServiceUser, Password,
                // user_id and invois_id, followed by the sixteen header fields in the order
                // get_invoice outputs them.
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("ServiceUser", typeof(string)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("Password", typeof(string)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("user_id", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("invois_id", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("f_series", typeof(string)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("f_number", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("operation_dt", typeof(DateTime)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("reg_dt", typeof(DateTime)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("seller_un_id", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("buyer_un_id", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("overhead_no", typeof(string)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("overhead_dt", typeof(DateTime)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("status", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("seq_num_s", typeof(string)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("seq_num_b", typeof(string)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("k_id", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("r_un_id", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("k_type", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("b_s_user_id", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("dec_status", typeof(int)));

                TempRow = DownloadedVATInvoice.NewRow();
                // The credentials written here are the ones that actually reached get_invoice, so
                // after a dialog login the caller receives the new values in the same row shape
                // that this method and ShowVATInvoice read from their input Table1.
                TempRow["ServiceUser"] = ServiceUserName;
                TempRow["Password"] = ServiceUserPassword;
                TempRow["user_id"] = user_id;
                // InvoiceID is a long stored in an int column; the DataRow conversion throws for a
                // value outside the int range, and that exception ends in the catch below. k_id at
                // 265 goes through the same conversion.
                TempRow["invois_id"] = InvoiceID;
                TempRow["f_series"] = f_series;
                TempRow["f_number"] = f_number;
                TempRow["operation_dt"] = operation_dt;
                TempRow["reg_dt"] = reg_dt;
                TempRow["seller_un_id"] = seller_un_id;
                TempRow["buyer_un_id"] = buyer_un_id;
                TempRow["overhead_no"] = overhead_no;
                TempRow["overhead_dt"] = overhead_dt;
                TempRow["status"] = status;
                TempRow["seq_num_s"] = seq_num_s;
                TempRow["seq_num_b"] = seq_num_b;
                TempRow["k_id"] = k_id;
                TempRow["r_un_id"] = r_un_id;
                TempRow["k_type"] = k_type;
                TempRow["b_s_user_id"] = b_s_user_id;
                TempRow["dec_status"] = dec_status;
                DownloadedVATInvoice.Rows.Add(TempRow);

                // Both tables come back from the service as they are. If either call returns null,
                // Tables.Add throws, and the whole result is reduced to an error row.
                VATInvoiceDescriptions = client.get_invoice_desc(user_id, InvoiceID, ServiceUserName, ServiceUserPassword);
                NTOSInvoicesInvNos = client.get_ntos_invoices_inv_nos(user_id, InvoiceID, ServiceUserName, ServiceUserPassword);

                // Tables are added only after all three service calls have succeeded, so on any
                // exception the output keeps ErrorMessages alone and never a partial Table1.
                OutDataSet.Tables.Add(DownloadedVATInvoice);
                OutDataSet.Tables.Add(VATInvoiceDescriptions);
                OutDataSet.Tables.Add(NTOSInvoicesInvNos);

            }
            catch (Exception ex)
            {
                TempRow = ErrorMessages.NewRow();
                // The exception text is appended to the fixed prefix, so the caller sees the
                // underlying message from the service or from ADO.NET.
                TempRow["ErrorDescription"] = "ანგარიშ-ფაქტურის ჩამოტვირთვის დროს მოხდა შეცდომა: " + ex.Message;
                ErrorMessages.Rows.Add(TempRow);
            }
            return OutDataSet;
        }

        //The method for the Download notpresent in InterfaceDataBase one VATInvoice by internal ID
        public System.Data.DataSet DownloadVATInvoiceByID(DataBase ActiveDatabase, DORVOTRO_Interface pORIS_Interface, long invois_id, string su, string sp)
        {
            // Same flow and output shape as DownloadVATInvoice, but the invoice id and credentials
            // come in as parameters instead of an input DataSet; ShowVATInvoice relies on this
            // method for its data.
            OutDataSet = new System.Data.DataSet();

            System.Data.DataTable DownloadedVATInvoice = new System.Data.DataTable("Table1");
            System.Data.DataTable ErrorMessages = new System.Data.DataTable("ErrorMessages");

            System.Data.DataTable VATInvoiceDescriptions;
            System.Data.DataTable NTOSInvoicesInvNos;
            System.Data.DataRow TempRow;

            bool bLoginAgain = false;

            int user_id = 0;
            int sua = 0;

            //Erorrebis gamosatani cxrili
            ErrorMessages.Columns.Add(new System.Data.DataColumn("ErrorDescription", typeof(string)));
            OutDataSet.Tables.Add(ErrorMessages);

            // An id of 0 returns only the empty ErrorMessages table, without calling the service.
            if (invois_id == 0) return OutDataSet;

            try
            {
                string f_series;
                int f_number;
                System.DateTime operation_dt;
                System.DateTime reg_dt;
                int seller_un_id;
                int buyer_un_id;
                string overhead_no;
                System.DateTime overhead_dt;
                int status;
                string seq_num_s;
                string seq_num_b;
                long k_id;
                int r_un_id;
                int k_type;
                int b_s_user_id;
                int dec_status;


                // As in DownloadVATInvoice: blank su or sp, a false chek or an exception from chek
                // all lead to the dialog.
                ntosservice.NtosServiceSoapClient client = new ntosservice.NtosServiceSoapClient();

                if (su == "" || sp == "")
                {
                    bLoginAgain = true;
                }
                else
                {
                    try
                    {
                        if (!client.chek(su, sp, ref user_id, out sua))
                        {
                            bLoginAgain = true;
                        }
                    }
                    catch (Exception)
                    {
                        bLoginAgain = true;
                    }
                }

                if (bLoginAgain)
                {
                    //If the user is not window service user then login into the service on the user behalf
                    FormGetServiceUserData frmGetServiceUserData = new FormGetServiceUserData(ActiveDatabase, pORIS_Interface, su, sp);

                    frmGetServiceUserData.ShowDialog();

                    if (frmGetServiceUserData.DialogResult == DialogResult.OK)
                    {
                        // Reassigning the parameters changes only this method's copies; the caller
                        // learns the dialog values only through the ServiceUser and Password
                        // columns written at 406.
                        su = frmGetServiceUserData.su;
                        sp = frmGetServiceUserData.sp;
                        user_id = frmGetServiceUserData.user_id;
                        sua = frmGetServiceUserData.sua;
                    }
                    else
                    {
                        TempRow = ErrorMessages.NewRow();
                        TempRow["ErrorDescription"] = "მომხმარებელმა შეწყვიტა ოპერაცია !";
                        ErrorMessages.Rows.Add(TempRow);
                        return OutDataSet;
                    }
                }

                // The not-found error quotes the invois_id parameter, and the method returns with
                // no Table1, which is the case ShowVATInvoice treats as nothing to show.
                if (!client.get_invoice(user_id, invois_id, su, sp, out f_series, out f_number, out operation_dt, out reg_dt, out seller_un_id, out buyer_un_id, out overhead_no, out overhead_dt, out status, out seq_num_s, out seq_num_b, out k_id, out r_un_id, out k_type, out b_s_user_id, out dec_status))
                {
                    TempRow = ErrorMessages.NewRow();
                    TempRow["ErrorDescription"] = "ანგარიშ-ფაქტურა (ID=" + invois_id.ToString() + ") არ მოიძებნა შემოსავლების სამსახურის მონაცემთა ბაზაში !";
                    ErrorMessages.Rows.Add(TempRow);
                    return OutDataSet;
                }

                // The column list is identical to DownloadVATInvoice's Table1, so consumers can
                // treat both results alike.
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("ServiceUser", typeof(string)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("Password", typeof(string)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("user_id", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("invois_id", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("f_series", typeof(string)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("f_number", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("operation_dt", typeof(DateTime)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("reg_dt", typeof(DateTime)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("seller_un_id", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("buyer_un_id", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("overhead_no", typeof(string)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("overhead_dt", typeof(DateTime)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("status", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("seq_num_s", typeof(string)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("seq_num_b", typeof(string)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("k_id", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("r_un_id", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("k_type", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("b_s_user_id", typeof(int)));
                DownloadedVATInvoice.Columns.Add(new System.Data.DataColumn("dec_status", typeof(int)));

                TempRow = DownloadedVATInvoice.NewRow();
                TempRow["ServiceUser"] = su;
                TempRow["Password"] = sp;
                TempRow["user_id"] = user_id;
                TempRow["invois_id"] = invois_id;
                TempRow["f_series"] = f_series;
                TempRow["f_number"] = f_number;
                TempRow["operation_dt"] = operation_dt;
                TempRow["reg_dt"] = reg_dt;
                TempRow["seller_un_id"] = seller_un_id;
                TempRow["buyer_un_id"] = buyer_un_id;
                TempRow["overhead_no"] = overhead_no;
                TempRow["overhead_dt"] = overhead_dt;
                TempRow["status"] = status;
                TempRow["seq_num_s"] = seq_num_s;
                TempRow["seq_num_b"] = seq_num_b;
                TempRow["k_id"] = k_id;
                TempRow["r_un_id"] = r_un_id;
                TempRow["k_type"] = k_type;
                TempRow["b_s_user_id"] = b_s_user_id;
                TempRow["dec_status"] = dec_status;
                DownloadedVATInvoice.Rows.Add(TempRow);

                // The two extra tables are fetched with the same user_id and credentials that
                // get_invoice accepted just above.
                VATInvoiceDescriptions = client.get_invoice_desc(user_id, invois_id, su, sp);
                NTOSInvoicesInvNos = client.get_ntos_invoices_inv_nos(user_id, invois_id, su, sp);

                // As in DownloadVATInvoice, all three tables are added together only after every
                // call has returned.
                OutDataSet.Tables.Add(DownloadedVATInvoice);
                OutDataSet.Tables.Add(VATInvoiceDescriptions);
                OutDataSet.Tables.Add(NTOSInvoicesInvNos);

            }
            catch (Exception ex)
            {
                TempRow = ErrorMessages.NewRow();
                TempRow["ErrorDescription"] = "ანგარიშ-ფაქტურის ჩამოტვირთვის დროს მოხდა შეცდომა: " + ex.Message;
                ErrorMessages.Rows.Add(TempRow);
            }

            // On every path the DataSet contains ErrorMessages; Table1 and the two service tables
            // appear only on full success.
            return OutDataSet;
        }

        //The method for the Upload new VATInvoice in RS service DataBase
        public System.Data.DataSet UploadNewVATInvoice(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, System.Data.DataSet InDataset)
        {
            // Creates an invoice on the service when Table1's RS_VAT_ID is 0, sending the lines in
            // Table2 and the optional waybill numbers in Table3. For a non-zero RS_VAT_ID,
            // creation is skipped and only the status step and the re-read run. The result always
            // carries ErrorMessages, Result and RSLoginData, and Result gets its single row only
            // when the final get_invoice succeeds.
            string ServiceUserName = "";
            string ServiceUserPassword = "";
            int user_id = 0;
            int sua = 0;

            long InvoiceID = 0;
            long InvoiceDescriptionID = 0;
            long RS_VAT_ID = 0;

            int buyer_un_id;
            int seller_un_id;

            string Seq_num_buyer = "";
            string BuyerName;
            // Taken once at the start of the call and sent to save_invoice or save_invoice_a as
            // reg_dt; the Result row holds the reg_dt the service reports, not this value.
            System.DateTime reg_dt = System.DateTime.Now;

            bool UseAdvanceMethod = false;
            bool SendVATInvoice = false;
            // Starts true and is cleared only when all four stored credential values are present
            // and valid, so any gap or read error in Table1 leads to the dialog.
            bool bLoginAgain = true;
            // True while a new invoice is on the service without all its lines and waybills.
            bool bRollBackNewInvoice = false;
            // Declared outside the try so the finally block can reach it; it is still null only on
            // paths that return before 564, and on those paths bRollBackNewInvoice is still false.
            ntosservice.NtosServiceSoapClient client = null;
            System.Data.DataRow SourceRow;

            System.Data.DataTable ErrorMessages = new System.Data.DataTable("ErrorMessages");
            System.Data.DataTable Result = new System.Data.DataTable("Result");
            Result.Columns.Add(new System.Data.DataColumn("invois_id", typeof(long)));
            Result.Columns.Add(new System.Data.DataColumn("f_series", typeof(string)));
            Result.Columns.Add(new System.Data.DataColumn("f_number", typeof(int)));
            Result.Columns.Add(new System.Data.DataColumn("operation_dt", typeof(DateTime)));
            Result.Columns.Add(new System.Data.DataColumn("reg_dt", typeof(DateTime)));
            Result.Columns.Add(new System.Data.DataColumn("seller_un_id", typeof(int)));
            Result.Columns.Add(new System.Data.DataColumn("buyer_un_id", typeof(int)));
            Result.Columns.Add(new System.Data.DataColumn("overhead_no", typeof(string)));
            Result.Columns.Add(new System.Data.DataColumn("overhead_dt", typeof(DateTime)));
            Result.Columns.Add(new System.Data.DataColumn("status", typeof(int)));
            Result.Columns.Add(new System.Data.DataColumn("seq_num_s", typeof(string)));
            Result.Columns.Add(new System.Data.DataColumn("seq_num_b", typeof(string)));
            Result.Columns.Add(new System.Data.DataColumn("k_id", typeof(int)));
            Result.Columns.Add(new System.Data.DataColumn("r_un_id", typeof(int)));
            Result.Columns.Add(new System.Data.DataColumn("k_type", typeof(int)));
            Result.Columns.Add(new System.Data.DataColumn("b_s_user_id", typeof(int)));
            Result.Columns.Add(new System.Data.DataColumn("dec_status", typeof(int)));

            System.Data.DataTable RSLoginDataTable = new System.Data.DataTable("RSLoginData");
            RSLoginDataTable.Columns.Add(new System.Data.DataColumn("ServiceUser", typeof(string)));
            RSLoginDataTable.Columns.Add(new System.Data.DataColumn("Password", typeof(string)));
            RSLoginDataTable.Columns.Add(new System.Data.DataColumn("user_id", typeof(int)));
            RSLoginDataTable.Columns.Add(new System.Data.DataColumn("sua", typeof(int)));
            RSLoginDataTable.Columns.Add(new System.Data.DataColumn("SendVATInvoice", typeof(bool)));
            // RSLoginData starts with one blank row so the caller always finds Rows[0], even after
            // an early return.
            System.Data.DataRow TempRow = RSLoginDataTable.NewRow();
            TempRow["ServiceUser"] = "";
            TempRow["Password"] = "";
            TempRow["user_id"] = 0;
            TempRow["sua"] = 0;
            TempRow["SendVATInvoice"] = false;
            RSLoginDataTable.Rows.Add(TempRow);

            OutDataSet = new System.Data.DataSet();
            ErrorMessages.Columns.Add(new System.Data.DataColumn("ErrorDescription", typeof(string)));
            OutDataSet.Tables.Add(ErrorMessages);
            OutDataSet.Tables.Add(Result);
            OutDataSet.Tables.Add(RSLoginDataTable);

            // A null input returns the three tables empty except for the blank login row, with no
            // error row.
            if (InDataset == null)
            {
                return OutDataSet;
            }

            try
            {

                // Both Table1 (header) and Table2 (lines) must have rows; either check fails with
                // an error row before any credential handling or service call.
                if (InDataset.Tables["Table1"].Rows.Count == 0)
                {
                    TempRow = ErrorMessages.NewRow();
                    TempRow["ErrorDescription"] = "InDataset- Table1 ცხრილი ცარიელია !";
                    ErrorMessages.Rows.Add(TempRow);
                    return OutDataSet;
                }

                if (InDataset.Tables["Table2"].Rows.Count == 0)
                {
                    TempRow = ErrorMessages.NewRow();
                    TempRow["ErrorDescription"] = "InDataset- Table2 ცხრილი ცარიელია !";
                    ErrorMessages.Rows.Add(TempRow);
                    return OutDataSet;
                }

                GalmeBex.ORIS_Tools MyTools = new GalmeBex.ORIS_Tools();


                string BuyerCode = InDataset.Tables["Table1"].Rows[0]["PayerCode"].ToString();
                // The parsed value passes through TimeZone.ToLocalTime, which leaves a Local-kind
                // value unchanged and otherwise treats it as UTC, so in a zone four hours ahead of
                // UTC a parsed 10:00 becomes 14:00. The same shift is applied to Table3 dates.
                System.DateTime operation_date = TimeZone.CurrentTimeZone.ToLocalTime(System.Convert.ToDateTime(InDataset.Tables["Table1"].Rows[0]["operation_date"].ToString()));
                // Convert.ToBoolean accepts only "True" or "False" text (any case); an empty or
                // other value throws here, before any service call, and is reported by the outer
                // catch.
                UseAdvanceMethod = System.Convert.ToBoolean(InDataset.Tables["Table1"].Rows[0]["UseAdvanceMethod"].ToString());

                // RS_VAT_ID keeps the value from the input, while InvoiceID is later filled by
                // reference when a new invoice is created; the branch at 610 tests RS_VAT_ID, not
                // InvoiceID.
                InvoiceID = MyTools.GetLongValue(InDataset.Tables["Table1"].Rows[0]["RS_VAT_ID"].ToString());
                RS_VAT_ID = InvoiceID;

                // A missing credential column throws and is swallowed here, which leaves
                // bLoginAgain true; any values read before the throw are cleared at 568.
                try
                {
                    ServiceUserName = InDataset.Tables["Table1"].Rows[0]["ServiceUser"].ToString();
                    ServiceUserPassword = InDataset.Tables["Table1"].Rows[0]["Password"].ToString();
                    user_id = MyTools.GetIntValue(InDataset.Tables["Table1"].Rows[0]["user_id"].ToString());
                    sua = MyTools.GetIntValue(InDataset.Tables["Table1"].Rows[0]["sua"].ToString());
                    SendVATInvoice = MyTools.GetBooleanValue(InDataset.Tables["Table1"].Rows[0]["SendVATInvoice"].ToString());

                    // Trim makes whitespace-only name or password count as missing, and user_id
                    // and sua must both be above 0 for the stored login to be reused.
                    if (ServiceUserName.Trim() != "" && ServiceUserPassword.Trim() != "" && user_id > 0 && sua > 0)
                    {
                        bLoginAgain = false;
                    }
                }
                catch (Exception)
                {
                }

                client = new ntosservice.NtosServiceSoapClient();

                if (bLoginAgain)
                {
                    // Clears every stored credential value before the dialog, so only the form's
                    // values or the cancel path follow.
                    ServiceUserName = "";
                    ServiceUserPassword = "";
                    user_id = 0;
                    sua = 0;
                    SendVATInvoice = false;

                    //If the user is not window service user then login into the service on the user behalf
                    FormGetServiceUserDataForUpload frmGetServiceUserData = new FormGetServiceUserDataForUpload(ActiveDatabase, pORIS_Interface, InDataset.Tables["Table1"].Rows[0]["RS_VAT_ID"].ToString(), InDataset.Tables["Table1"].Rows[0]["RS_VAT_Number"].ToString());

                    frmGetServiceUserData.ShowDialog();

                    if (frmGetServiceUserData.DialogResult == DialogResult.OK)
                    {
                        ServiceUserName = frmGetServiceUserData.su;
                        ServiceUserPassword = frmGetServiceUserData.sp;
                        user_id = frmGetServiceUserData.user_id;
                        sua = frmGetServiceUserData.sua;
                        SendVATInvoice = frmGetServiceUserData.SendVATInvoice;
                    }
                    else
                    {
                        TempRow = ErrorMessages.NewRow();
                        TempRow["ErrorDescription"] = "მომხმარებელმა შეწყვიტა ოპერაცია !";
                        ErrorMessages.Rows.Add(TempRow);
                        return OutDataSet;
                    }
                }


                // RSLoginData is written only once login has succeeded, and its columns match what
                // 549 to 553 read, so the caller can copy this row into the next call's Table1 and
                // skip the dialog.
                RSLoginDataTable.Rows[0]["ServiceUser"] = ServiceUserName;
                RSLoginDataTable.Rows[0]["Password"] = ServiceUserPassword;
                RSLoginDataTable.Rows[0]["user_id"] = user_id;
                RSLoginDataTable.Rows[0]["sua"] = sua;

                RSLoginDataTable.Rows[0]["ServiceUser"] = ServiceUserName;
                RSLoginDataTable.Rows[0]["SendVATInvoice"] = SendVATInvoice;

                // Both ids are fetched from the service before any write; BuyerCode is the
                // PayerCode text taken from Table1.
                seller_un_id = client.get_un_id_from_user_id(user_id, ServiceUserName, ServiceUserPassword);
                buyer_un_id = client.get_un_id_from_tin(user_id, BuyerCode, ServiceUserName, ServiceUserPassword, out BuyerName);

                // Lines and waybills are only sent when creating a new invoice. If one of them
                // fails, the new invoice is set to status -1, as a failed correction is.
                if (RS_VAT_ID == 0)
                {
                    // UseAdvanceMethod alone picks save_invoice or save_invoice_a; both receive
                    // InvoiceID by reference as 0 and return with the id the service assigned.
                    if (UseAdvanceMethod == false)
                    {
                        if (!client.save_invoice(user_id, ref InvoiceID, operation_date, seller_un_id, buyer_un_id, Seq_num_buyer, reg_dt, 0, ServiceUserName, ServiceUserPassword))
                        {
                            TempRow = ErrorMessages.NewRow();
                            TempRow["ErrorDescription"] = "save_invoice მეთოდი წარუმატებლად დამთავრდა !";
                            ErrorMessages.Rows.Add(TempRow);
                            return OutDataSet;
                        }
                    }
                    else
                    {
                        if (!client.save_invoice_a(user_id, ref InvoiceID, operation_date, seller_un_id, buyer_un_id, Seq_num_buyer, reg_dt, 0, ServiceUserName, ServiceUserPassword))
                        {
                            TempRow = ErrorMessages.NewRow();
                            TempRow["ErrorDescription"] = "save_invoice_a მეთოდი წარუმატებლად დამთავრდა !";
                            ErrorMessages.Rows.Add(TempRow);
                            return OutDataSet;
                        }
                    }
                    // Set only after creation succeeds, so every return or exception from here to
                    // 674 passes through the finally block with the flag still true and triggers
                    // the status -1 call there.
                    bRollBackNewInvoice = true;
                    // Lines are sent from the last Table2 row to the first, so the service
                    // receives them in reverse table order.
                    for (int i = InDataset.Tables["Table2"].Rows.Count - 1; i >= 0; i--)
                    {
                        SourceRow = InDataset.Tables["Table2"].Rows[i];

                        // Reset to 0 before each call so every line goes to save_invoice_desc as a
                        // new entry.
                        InvoiceDescriptionID = 0;

                        if (!client.save_invoice_desc(user_id, ref InvoiceDescriptionID, ServiceUserName, ServiceUserPassword, InvoiceID,
                            SourceRow["Name"].ToString(), SourceRow["Unit"].ToString(),
                            System.Convert.ToDecimal(SourceRow["Quantity"]),
                            System.Convert.ToDecimal(SourceRow["Amount"]),
                            System.Convert.ToDecimal(SourceRow["VAT"]),
                            System.Convert.ToDecimal(SourceRow["Excise"]),
                            MyTools.GetIntValue(SourceRow["ExciseID"].ToString())))
                        {
                            TempRow = ErrorMessages.NewRow();
                            TempRow["ErrorDescription"] = "save_invoice_desc მეთოდი წარუმატებლად დამთავრდა ! (საქონლის/მომსახურების დასახელება: [" + SourceRow["Name"].ToString() + "])";
                            ErrorMessages.Rows.Add(TempRow);
                            return OutDataSet;
                        }
                    }


                    // The guard makes waybill numbers optional: with only two input tables, no
                    // save_ntos_invoices_inv_nos call is made.
                    if (InDataset.Tables.Count > 2)
                    {
                        if (InDataset.Tables["Table3"].Rows.Count > 0)
                        {
                            // Invoices (Table3)
                            for (int i = InDataset.Tables["Table3"].Rows.Count - 1; i >= 0; i--)
                            {
                                SourceRow = InDataset.Tables["Table3"].Rows[i];

                                // Each waybill number is tied to InvoiceID together with its Date
                                // converted with ToLocalTime, as described at 541.
                                if (!client.save_ntos_invoices_inv_nos(InvoiceID, user_id, SourceRow["Number"].ToString(), TimeZone.CurrentTimeZone.ToLocalTime(System.Convert.ToDateTime(SourceRow["Date"])), ServiceUserName, ServiceUserPassword))
                                {
                                    TempRow = ErrorMessages.NewRow();
                                    TempRow["ErrorDescription"] = "save_ntos_invoices_inv_nos მეთოდი წარუმატებლად დამთავრდა ! (ზედნადების ნომერი: [" + SourceRow["Number"].ToString() + "])";
                                    ErrorMessages.Rows.Add(TempRow);
                                    return OutDataSet;
                                }
                            }
                        }
                    }
                    // Cleared once every line and waybill is saved; failures in the later status
                    // change or re-read do not set the new invoice to -1.
                    bRollBackNewInvoice = false;
                }

                //Set the document status to production Status (1)
                if (SendVATInvoice)
                {
                    // Runs for both new and existing invoices when SendVATInvoice is true; a
                    // refusal adds an error row and returns with Result empty.
                    if (!client.change_invoice_status(user_id, InvoiceID, 1, ServiceUserName, ServiceUserPassword))
                    {
                        TempRow = ErrorMessages.NewRow();
                        TempRow["ErrorDescription"] = "change_invoice_status მეთოდი წარუმატებლად დამთავრდა !";
                        ErrorMessages.Rows.Add(TempRow);
                        return OutDataSet;
                    }
                }

                string f_series;
                int f_number;
                System.DateTime operation_dt_result;
                System.DateTime reg_dt_result;
                int seller_un_id_result;
                int buyer_un_id_result;
                string overhead_no;
                System.DateTime overhead_dt;
                int status;
                string seq_num_s;
                string seq_num_b;
                long k_id;
                int r_un_id;
                int k_type;
                int b_s_user_id;
                int dec_status;

                // The invoice is read back so Result carries the series, number and other fields
                // the service assigned, not the values sent.
                if (!client.get_invoice(user_id, InvoiceID, ServiceUserName, ServiceUserPassword, out f_series,
                    out f_number, out operation_dt_result, out reg_dt_result, out seller_un_id_result,
                    out buyer_un_id_result, out overhead_no, out overhead_dt, out status,
                    out seq_num_s, out seq_num_b, out k_id, out r_un_id, out k_type,
                    out b_s_user_id, out dec_status))
                {
                    TempRow = ErrorMessages.NewRow();
                    TempRow["ErrorDescription"] = "ანგარიშ-ფაქტურა (ID=" + InvoiceID.ToString() + ") არ მოიძებნა შემოსავლების სამსახურის მონაცემთა ბაზაში !";
                    ErrorMessages.Rows.Add(TempRow);
                    return OutDataSet;
                }

                // Result gets exactly one row, written only after get_invoice succeeds; its
                // invois_id column is a long, so no narrowing takes place here.
                TempRow = Result.NewRow();
                TempRow["invois_id"] = InvoiceID;
                TempRow["f_series"] = f_series;
                TempRow["f_number"] = f_number;
                TempRow["operation_dt"] = operation_dt_result;
                TempRow["reg_dt"] = reg_dt_result;
                TempRow["seller_un_id"] = seller_un_id_result;
                TempRow["buyer_un_id"] = buyer_un_id_result;
                TempRow["overhead_no"] = overhead_no;
                TempRow["overhead_dt"] = overhead_dt;
                TempRow["status"] = status;
                TempRow["seq_num_s"] = seq_num_s;
                TempRow["seq_num_b"] = seq_num_b;
                TempRow["k_id"] = k_id;
                TempRow["r_un_id"] = r_un_id;
                TempRow["k_type"] = k_type;
                TempRow["b_s_user_id"] = b_s_user_id;
                TempRow["dec_status"] = dec_status;
                Result.Rows.Add(TempRow);
            }
            catch (Exception ex)
            {
                // Result stays empty, so the caller does not get the new id.
                TempRow = ErrorMessages.NewRow();
                // The message prefix differs from the download methods, and ex.Message is appended
                // the same way.
                TempRow["ErrorDescription"] = "ანგარიშ-ფაქტურის ატვირთვის დროს მოხდა შეცდომა: " + ex.Message;
                ErrorMessages.Rows.Add(TempRow);
            }
            finally
            {
                // A new invoice that failed on a line or waybill, refused or thrown, is set to
                // status -1; if that fails too, the error names its id.
                if (bRollBackNewInvoice)
                {
                    // Starts false, so an exception from change_invoice_status counts the same as
                    // a false return and produces the error row below.
                    bool bRolledBack = false;
                    try
                    {
                        // The -1 status call reuses the credentials and user_id that created the
                        // invoice; client is not null here because the flag is set only after
                        // client exists.
                        bRolledBack = client.change_invoice_status(user_id, InvoiceID, -1, ServiceUserName, ServiceUserPassword);
                    }
                    catch (Exception) { }

                    if (!bRolledBack)
                    {
                        TempRow = ErrorMessages.NewRow();
                        TempRow["ErrorDescription"] = "ანგარიშ ფაქტურის (ID=" + InvoiceID.ToString() + ") სტატუსის შეცვლა არ შესრულდა !";
                        ErrorMessages.Rows.Add(TempRow);
                    }
                }
            }

            // The caller has to check ErrorMessages; Result and RSLoginData are present even on
            // failure, with Result empty.
            return OutDataSet;
        }

        //The method for the Upload correct VATInvoice in RS service DataBase
        public System.Data.DataSet UploadCorrectVATInvoice(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, System.Data.DataSet InDataset)
        {
            // Asks the service, through k_invoice, to create a correction of the invoice in
            // Correction_VatID, clears whatever lines the new invoice starts with, then writes
            // Table2's lines and the Invoices table's waybill numbers to it. Each failure after
            // k_invoice adds an error row, tries to set the new invoice to status -1 and returns.
            // Output tables match UploadNewVATInvoice.
            string ServiceUserName = "";
            string ServiceUserPassword = "";
            int user_id = 0;
            int sua = 0;

            long RS_VAT_ID = 0;

            // This starting value is always replaced at 857 before use; if that read throws, the
            // outer catch ends the call first.
            int correct_type = 4;
            long inv_id = 0;

            System.DateTime reg_dt = System.DateTime.Now;

            bool SendVATInvoice = false;
            bool bLoginAgain = true;

            System.Data.DataTable ErrorMessages = new System.Data.DataTable("ErrorMessages");
            System.Data.DataTable Result = new System.Data.DataTable("Result");
            Result.Columns.Add(new System.Data.DataColumn("invois_id", typeof(long)));
            Result.Columns.Add(new System.Data.DataColumn("f_series", typeof(string)));
            Result.Columns.Add(new System.Data.DataColumn("f_number", typeof(int)));
            Result.Columns.Add(new System.Data.DataColumn("operation_dt", typeof(DateTime)));
            Result.Columns.Add(new System.Data.DataColumn("reg_dt", typeof(DateTime)));
            Result.Columns.Add(new System.Data.DataColumn("seller_un_id", typeof(int)));
            Result.Columns.Add(new System.Data.DataColumn("buyer_un_id", typeof(int)));
            Result.Columns.Add(new System.Data.DataColumn("overhead_no", typeof(string)));
            Result.Columns.Add(new System.Data.DataColumn("overhead_dt", typeof(DateTime)));
            Result.Columns.Add(new System.Data.DataColumn("status", typeof(int)));
            Result.Columns.Add(new System.Data.DataColumn("seq_num_s", typeof(string)));
            Result.Columns.Add(new System.Data.DataColumn("seq_num_b", typeof(string)));
            Result.Columns.Add(new System.Data.DataColumn("k_id", typeof(int)));
            Result.Columns.Add(new System.Data.DataColumn("r_un_id", typeof(int)));
            Result.Columns.Add(new System.Data.DataColumn("k_type", typeof(int)));
            Result.Columns.Add(new System.Data.DataColumn("b_s_user_id", typeof(int)));
            Result.Columns.Add(new System.Data.DataColumn("dec_status", typeof(int)));

            System.Data.DataTable RSLoginDataTable = new System.Data.DataTable("RSLoginData");
            RSLoginDataTable.Columns.Add(new System.Data.DataColumn("ServiceUser", typeof(string)));
            RSLoginDataTable.Columns.Add(new System.Data.DataColumn("Password", typeof(string)));
            RSLoginDataTable.Columns.Add(new System.Data.DataColumn("user_id", typeof(int)));
            RSLoginDataTable.Columns.Add(new System.Data.DataColumn("sua", typeof(int)));
            RSLoginDataTable.Columns.Add(new System.Data.DataColumn("SendVATInvoice", typeof(bool)));
            System.Data.DataRow TempRow = RSLoginDataTable.NewRow();
            TempRow["ServiceUser"] = "";
            TempRow["Password"] = "";
            TempRow["user_id"] = 0;
            TempRow["sua"] = 0;
            TempRow["SendVATInvoice"] = false;
            RSLoginDataTable.Rows.Add(TempRow);

            OutDataSet = new System.Data.DataSet();
            ErrorMessages.Columns.Add(new System.Data.DataColumn("ErrorDescription", typeof(string)));
            OutDataSet.Tables.Add(ErrorMessages);
            OutDataSet.Tables.Add(Result);
            OutDataSet.Tables.Add(RSLoginDataTable);

            if (InDataset == null)
            {
                return OutDataSet;
            }

            try
            {

                if (InDataset.Tables["Table1"].Rows.Count == 0)
                {
                    TempRow = ErrorMessages.NewRow();
                    TempRow["ErrorDescription"] = "InDataset- Table1 ცხრილი ცარიელია !";
                    ErrorMessages.Rows.Add(TempRow);
                    return OutDataSet;
                }

                if (InDataset.Tables["Table2"].Rows.Count == 0)
                {
                    TempRow = ErrorMessages.NewRow();
                    TempRow["ErrorDescription"] = "InDataset- Table2 ცხრილი ცარიელია !";
                    ErrorMessages.Rows.Add(TempRow);
                    return OutDataSet;
                }

                GalmeBex.ORIS_Tools MyTools = new GalmeBex.ORIS_Tools();


                // inv_id is the invoice being corrected; RS_VAT_ID keeps a copy that is quoted
                // only by the not-found error at 1110.
                inv_id = MyTools.GetLongValue(InDataset.Tables["Table1"].Rows[0]["Correction_VatID"].ToString());

                correct_type = MyTools.GetIntValue(InDataset.Tables["Table1"].Rows[0]["Correction_Type"].ToString());

                RS_VAT_ID = inv_id;

                // Credential handling matches UploadNewVATInvoice: all four values must be valid
                // or the dialog is shown, and a cancel ends the call with one error row.
                try
                {
                    ServiceUserName = InDataset.Tables["Table1"].Rows[0]["ServiceUser"].ToString();
                    ServiceUserPassword = InDataset.Tables["Table1"].Rows[0]["Password"].ToString();
                    user_id = MyTools.GetIntValue(InDataset.Tables["Table1"].Rows[0]["user_id"].ToString());
                    sua = MyTools.GetIntValue(InDataset.Tables["Table1"].Rows[0]["sua"].ToString());
                    SendVATInvoice = MyTools.GetBooleanValue(InDataset.Tables["Table1"].Rows[0]["SendVATInvoice"].ToString());

                    if (ServiceUserName.Trim() != "" && ServiceUserPassword.Trim() != "" && user_id > 0 && sua > 0)
                    {
                        bLoginAgain = false;
                    }
                }
                catch (Exception)
                {
                }

                ntosservice.NtosServiceSoapClient client = new ntosservice.NtosServiceSoapClient();

                if (bLoginAgain)
                {
                    ServiceUserName = "";
                    ServiceUserPassword = "";
                    user_id = 0;
                    sua = 0;
                    SendVATInvoice = false;

                    //If the user is not window service user then login into the service on the user behalf
                    FormGetServiceUserDataForUpload frmGetServiceUserData = new FormGetServiceUserDataForUpload(ActiveDatabase, pORIS_Interface, InDataset.Tables["Table1"].Rows[0]["Correction_VatID"].ToString(), InDataset.Tables["Table1"].Rows[0]["Correction_VatNumber"].ToString());

                    frmGetServiceUserData.ShowDialog();

                    if (frmGetServiceUserData.DialogResult == DialogResult.OK)
                    {
                        ServiceUserName = frmGetServiceUserData.su;
                        ServiceUserPassword = frmGetServiceUserData.sp;
                        user_id = frmGetServiceUserData.user_id;
                        sua = frmGetServiceUserData.sua;
                        SendVATInvoice = frmGetServiceUserData.SendVATInvoice;
                    }
                    else
                    {
                        TempRow = ErrorMessages.NewRow();
                        TempRow["ErrorDescription"] = "მომხმარებელმა შეწყვიტა ოპერაცია !";
                        ErrorMessages.Rows.Add(TempRow);
                        return OutDataSet;
                    }
                }


                RSLoginDataTable.Rows[0]["ServiceUser"] = ServiceUserName;
                RSLoginDataTable.Rows[0]["Password"] = ServiceUserPassword;
                RSLoginDataTable.Rows[0]["user_id"] = user_id;
                RSLoginDataTable.Rows[0]["sua"] = sua;

                RSLoginDataTable.Rows[0]["ServiceUser"] = ServiceUserName;
                RSLoginDataTable.Rows[0]["SendVATInvoice"] = SendVATInvoice;
                long new_invoice_id;

                // Both a true return and a positive new_invoice_id are required; otherwise only
                // the error row at 1138, which quotes inv_id, is added and Result stays empty.
                if (client.k_invoice(user_id, inv_id, correct_type, ServiceUserName, ServiceUserPassword, out new_invoice_id) && new_invoice_id > 0)
                {
                    // The lines the service attached to the new correction invoice are read so
                    // they can be removed before Table2's lines are written.
                    System.Data.DataTable invoice_desc = client.get_invoice_desc(user_id, new_invoice_id, ServiceUserName, ServiceUserPassword);

                    long inv_desc_id;
                    long inv_id2;

                    //სანამ არ იქნება ახალი არცერთი ჩანაწერი იქმნება არანაირი კორექტირება. ამიტომ მოვძებნოთ და წავშალოთ ძველი 
                    if (invoice_desc.Rows.Count > 0)
                    {
                        //ვშლით არსებულ ჩანაწერებს 
                        for (int i = 0; i < invoice_desc.Rows.Count; i++)
                        {
                            // The service table's id and inv_id columns are passed back to
                            // delete_invoice_desc for each row in turn.
                            inv_desc_id = MyTools.GetLongValue(invoice_desc.Rows[i]["id"].ToString());
                            inv_id2 = MyTools.GetLongValue(invoice_desc.Rows[i]["inv_id"].ToString());

                            // The first refused delete stops the loop: error row, status -1
                            // attempt, return. Lines deleted before it stay deleted.
                            if (!client.delete_invoice_desc(user_id, inv_desc_id, inv_id2, ServiceUserName, ServiceUserPassword))
                            {
                                TempRow = ErrorMessages.NewRow();

                                TempRow["ErrorDescription"] = "ანგარიშ ფაქტურის (ID=" + new_invoice_id.ToString() + ") საქონლის (ID=" + inv_desc_id.ToString() + ") მონაცემების წაშლა არ შესრულდა !";
                                ErrorMessages.Rows.Add(TempRow);

                                if (!client.change_invoice_status(user_id, new_invoice_id, -1, ServiceUserName, ServiceUserPassword))
                                {
                                    TempRow = ErrorMessages.NewRow();
                                    TempRow["ErrorDescription"] = "ანგარიშ ფაქტურის (ID=" + new_invoice_id.ToString() + ") სტატუსის შეცვლა არ შესრულდა !";
                                    ErrorMessages.Rows.Add(TempRow);
                                }

                                return OutDataSet;
                            }
                        }
                    }

                    // These values are declared outside the loop and refilled for every row.
                    decimal Quantity = 0;
                    decimal Amount = 0;
                    decimal VAT = 0;
                    decimal Excise = 0;
                    int ExciseID = 0;

                    //ვამატებთ ახალ ჩანაწერებს
                    inv_desc_id = 0;
                    // Unlike UploadNewVATInvoice, lines go in forward table order, and each row
                    // has its own try so a conversion error can still set the new invoice to -1.
                    for (int i = 0; i < InDataset.Tables["Table2"].Rows.Count; i++)
                    {
                        try
                        {
                            inv_desc_id = 0;
                            // Each value is converted to text and back with the current culture; a
                            // DBNull cell becomes an empty string, which throws FormatException
                            // and takes the catch path.
                            Quantity = System.Convert.ToDecimal(InDataset.Tables["Table2"].Rows[i]["Quantity"].ToString());
                            Amount = System.Convert.ToDecimal(InDataset.Tables["Table2"].Rows[i]["Amount"].ToString());
                            VAT = System.Convert.ToDecimal(InDataset.Tables["Table2"].Rows[i]["VAT"].ToString());
                            Excise = System.Convert.ToDecimal(InDataset.Tables["Table2"].Rows[i]["Excise"].ToString());
                            ExciseID = MyTools.GetIntValue(InDataset.Tables["Table2"].Rows[i]["ExciseID"].ToString());

                            if (!client.save_invoice_desc(user_id,
                                                            ref inv_desc_id,
                                                            ServiceUserName,
                                                            ServiceUserPassword,
                                                            new_invoice_id,
                                                            InDataset.Tables["Table2"].Rows[i]["Name"].ToString(),
                                                            InDataset.Tables["Table2"].Rows[i]["Unit"].ToString(),
                                                            Quantity, Amount, VAT, Excise, ExciseID))
                            {
                                TempRow = ErrorMessages.NewRow();

                                TempRow["ErrorDescription"] = "ანგარიშ ფაქტურის (ID=" + new_invoice_id.ToString() + ") საქონლის: \"" + InDataset.Tables["Table2"].Rows[i]["Name"].ToString() + "\" მონაცემების შენახვა არ შესრულდა !";
                                ErrorMessages.Rows.Add(TempRow);

                                if (!client.change_invoice_status(user_id, new_invoice_id, -1, ServiceUserName, ServiceUserPassword))
                                {
                                    TempRow = ErrorMessages.NewRow();
                                    TempRow["ErrorDescription"] = "ანგარიშ ფაქტურის (ID=" + new_invoice_id.ToString() + ") სტატუსის შეცვლა არ შესრულდა !";
                                    ErrorMessages.Rows.Add(TempRow);
                                }

                                return OutDataSet;
                            }
                        }
                        catch (Exception ex)
                        {
                            // The nested try keeps an exception from the status -1 call itself
                            // from escaping, so the method still returns OutDataSet with the error
                            // row already added.
                            try
                            {
                                TempRow = ErrorMessages.NewRow();
                                TempRow["ErrorDescription"] = "ანგარიშ ფაქტურის (ID=" + new_invoice_id.ToString() + ") საქონლის მონაცემების შენახვისას აღიძვრა შეცდომა:\n" + ex.Message;
                                ErrorMessages.Rows.Add(TempRow);

                                if (!client.change_invoice_status(user_id, new_invoice_id, -1, ServiceUserName, ServiceUserPassword))
                                {
                                    TempRow = ErrorMessages.NewRow();
                                    TempRow["ErrorDescription"] = "ანგარიშ ფაქტურის (ID=" + new_invoice_id.ToString() + ") სტატუსის შეცვლა არ შესრულდა !";
                                    ErrorMessages.Rows.Add(TempRow);
                                }
                            }
                            catch (Exception) { }

                            return OutDataSet;
                        }
                    }

                    System.DateTime Operation_Date;

                    //Invoices Content
                    for (int i = 0; i < InDataset.Tables["Invoices"].Rows.Count; i++)
                    {
                        try
                        {
                            // The value is converted from the cell object directly, then shifted
                            // with ToLocalTime as at 541 before it is sent.
                            Operation_Date = System.Convert.ToDateTime(InDataset.Tables["Invoices"].Rows[i]["Date"]);

                            if (!client.save_ntos_invoices_inv_nos(new_invoice_id, user_id, InDataset.Tables["Invoices"].Rows[i]["Number"].ToString(), TimeZone.CurrentTimeZone.ToLocalTime(Operation_Date), ServiceUserName, ServiceUserPassword))
                            {
                                TempRow = ErrorMessages.NewRow();

                                TempRow["ErrorDescription"] = "ანგარიშ ფაქტურაზე (ID=" + new_invoice_id.ToString() + ") ზედნადების (ნომერი: ~" + InDataset.Tables["Invoices"].Rows[i]["Number"].ToString() + ")  მიბმა არ შესრულდა !";
                                ErrorMessages.Rows.Add(TempRow);

                                if (!client.change_invoice_status(user_id, new_invoice_id, -1, ServiceUserName, ServiceUserPassword))
                                {
                                    TempRow = ErrorMessages.NewRow();
                                    TempRow["ErrorDescription"] = "ანგარიშ ფაქტურის (ID=" + new_invoice_id.ToString() + ") სტატუსის შეცვლა არ შესრულდა !";
                                    ErrorMessages.Rows.Add(TempRow);
                                }

                                return OutDataSet;
                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                TempRow = ErrorMessages.NewRow();
                                TempRow["ErrorDescription"] = "ანგარიშ ფაქტურაზე (ID=" + new_invoice_id.ToString() + ") ზედნადების მიბმა არ შესრულდა. აღიძვრა შეცდომა:\n" + ex.Message;
                                ErrorMessages.Rows.Add(TempRow);

                                if (!client.change_invoice_status(user_id, new_invoice_id, -1, ServiceUserName, ServiceUserPassword))
                                {
                                    TempRow = ErrorMessages.NewRow();
                                    TempRow["ErrorDescription"] = "ანგარიშ ფაქტურის (ID=" + new_invoice_id.ToString() + ") სტატუსის შეცვლა არ შესრულდა !";
                                    ErrorMessages.Rows.Add(TempRow);
                                }
                            }
                            catch (Exception) { }

                            return OutDataSet;
                        }
                    }

                    //ვცვლით ცელილების სტატუსს თუ ორი ეტაპის გამოყენებაზეა აქტივობა 
                    if (SendVATInvoice)
                    {
                        // Corrections are moved to status 5, whereas new invoices go to status 1;
                        // a refusal here still tries -1 on the correction invoice.
                        if (!client.change_invoice_status(user_id, new_invoice_id, 5, ServiceUserName, ServiceUserPassword))
                        {
                            TempRow = ErrorMessages.NewRow();
                            TempRow["ErrorDescription"] = "change_invoice_status მეთოდი წარუმატებლად დამთავრდა !";
                            ErrorMessages.Rows.Add(TempRow);

                            if (!client.change_invoice_status(user_id, new_invoice_id, -1, ServiceUserName, ServiceUserPassword))
                            {
                                TempRow = ErrorMessages.NewRow();
                                TempRow["ErrorDescription"] = "ანგარიშ ფაქტურის (ID=" + new_invoice_id.ToString() + ") სტატუსის შეცვლა არ შესრულდა !";
                                ErrorMessages.Rows.Add(TempRow);
                            }

                            return OutDataSet;
                        }
                    }

                    string f_series;
                    int f_number;
                    System.DateTime operation_dt;
                    System.DateTime reg_dt_result;
                    int seller_un_id_result;
                    int buyer_un_id_result;
                    string overhead_no;
                    System.DateTime overhead_dt;
                    int status;
                    string seq_num_s;
                    string seq_num_b;
                    long k_id;
                    int r_un_id;
                    int k_type;
                    int b_s_user_id;
                    int dec_status;

                    // Reads back the correction invoice, not the original, so Result describes
                    // new_invoice_id.
                    if (!client.get_invoice(user_id, new_invoice_id, ServiceUserName, ServiceUserPassword, out f_series,
                        out f_number, out operation_dt, out reg_dt_result, out seller_un_id_result,
                        out buyer_un_id_result, out overhead_no, out overhead_dt, out status,
                        out seq_num_s, out seq_num_b, out k_id, out r_un_id, out k_type,
                        out b_s_user_id, out dec_status))
                    {
                        TempRow = ErrorMessages.NewRow();
                        // This not-found message quotes RS_VAT_ID, the corrected invoice, even
                        // though the lookup was for new_invoice_id.
                        TempRow["ErrorDescription"] = "ანგარიშ-ფაქტურა (ID=" + RS_VAT_ID.ToString() + ") არ მოიძებნა შემოსავლების სამსახურის მონაცემთა ბაზაში !";
                        ErrorMessages.Rows.Add(TempRow);
                        return OutDataSet;
                    }

                    TempRow = Result.NewRow();
                    // invois_id in Result is the new correction invoice id, which the caller needs
                    // for any later call on that invoice.
                    TempRow["invois_id"] = new_invoice_id;
                    TempRow["f_series"] = f_series;
                    TempRow["f_number"] = f_number;
                    TempRow["operation_dt"] = operation_dt;
                    TempRow["reg_dt"] = reg_dt_result;
                    TempRow["seller_un_id"] = seller_un_id_result;
                    TempRow["buyer_un_id"] = buyer_un_id_result;
                    TempRow["overhead_no"] = overhead_no;
                    TempRow["overhead_dt"] = overhead_dt;
                    TempRow["status"] = status;
                    TempRow["seq_num_s"] = seq_num_s;
                    TempRow["seq_num_b"] = seq_num_b;
                    TempRow["k_id"] = k_id;
                    TempRow["r_un_id"] = r_un_id;
                    TempRow["k_type"] = k_type;
                    TempRow["b_s_user_id"] = b_s_user_id;
                    TempRow["dec_status"] = dec_status;
                    Result.Rows.Add(TempRow);
                }
                else
                {
                    TempRow = ErrorMessages.NewRow();
                    TempRow["ErrorDescription"] = "ანგარიშ ფაქტურის (ID=" + inv_id.ToString() + ") სტატუსის კორექტირება არ შესრულდა !";
                    ErrorMessages.Rows.Add(TempRow);
                }

            }
            catch (Exception ex)
            {
                // An exception anywhere outside the per-row try blocks lands here without a status
                // -1 call on the correction invoice.
                TempRow = ErrorMessages.NewRow();
                TempRow["ErrorDescription"] = "ანგარიშ-ფაქტურის ატვირთვის დროს მოხდა შეცდომა: " + ex.Message;
                ErrorMessages.Rows.Add(TempRow);
            }

            // As with UploadNewVATInvoice, an empty Result with rows in ErrorMessages marks
            // failure.
            return OutDataSet;
        }

        //The method for showing the VATInvoice
        public void ShowVATInvoice(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, System.Data.DataSet InDataset)
        {
            // Fetches an invoice through DownloadVATInvoiceByID using the id and credentials in
            // Table1, then opens FormVATInvoiceDetails with its header text, two of the downloaded
            // tables and a TIN looked up from the service. Nothing is returned, and every failure
            // after the download ends silently.
            if (InDataset == null) return;

            // This check runs outside the try, so a missing Table1 in the input is not caught by
            // this method.
            if (InDataset.Tables["Table1"].Rows.Count == 0) return;

            System.Data.DataSet TempDataSet = new System.Data.DataSet();

            // GetIntValue reads the id, and it is widened to long for DownloadVATInvoiceByID,
            // where an id of 0 yields no Table1 and so an early return below.
            long InvoiceID = MyORIS_Tools.GetIntValue(InDataset.Tables["Table1"].Rows[0]["invois_id"].ToString());

            string ServiceUserName = InDataset.Tables["Table1"].Rows[0]["ServiceUser"].ToString();
            string ServiceUserPassword = InDataset.Tables["Table1"].Rows[0]["Password"].ToString();

            // The download can itself open the login dialog; the credentials it ends up using are
            // in the returned Table1, while the calls below keep using the ones read from the
            // input.
            TempDataSet = this.DownloadVATInvoiceByID(ActiveDatabase, pORIS_Interface, InvoiceID, ServiceUserName, ServiceUserPassword);

            if (TempDataSet == null) return;

            // DownloadVATInvoiceByID adds ErrorMessages on every path, so for its results the
            // Table1 test below is the check that decides.
            if (TempDataSet.Tables.Count == 0) return;

            // A missing or empty Table1 returns quietly.
            if (TempDataSet.Tables["Table1"] == null || TempDataSet.Tables["Table1"].Rows.Count == 0) return;

            string OperationDate = "";
            string VatNumber = "";

            try
            {

                // The date is parsed and reformatted with the current culture's default format for
                // display.
                OperationDate = System.Convert.ToDateTime(TempDataSet.Tables["Table1"].Rows[0]["OPERATION_DT"].ToString()).ToString();
                // Joins series and number with one space, so series "AB" and number 123 give "AB
                // 123".
                VatNumber = TempDataSet.Tables["Table1"].Rows[0]["F_SERIES"].ToString() + " " + TempDataSet.Tables["Table1"].Rows[0]["F_NUMBER"].ToString();

                ntosservice.NtosServiceSoapClient client = new ntosservice.NtosServiceSoapClient();

                int user_id = 0;
                int sua;

                // chek's return value is ignored; the call fills user_id for the lookups that
                // follow.
                client.chek(ServiceUserName, ServiceUserPassword, ref user_id, out sua);

                int UserUNID = client.get_un_id_from_user_id(user_id, ServiceUserName, ServiceUserPassword);

                string TIN = "";

                // The TIN belongs to the unit of the user whose credentials came in through the
                // input, not the buyer or seller of the invoice.
                client.get_tin_from_un_id(user_id, UserUNID, ServiceUserName, ServiceUserPassword, out TIN);

                // The detail tables are looked up by the names "invoices_descs" and
                // "ntos_invoices_inv_nos", so they must match the names of the tables the service
                // returned; a name that is not found passes null to the form.
                FormVATInvoiceDetails frmDisplayVATInvoice = new FormVATInvoiceDetails(ActiveDatabase, pORIS_Interface, TempDataSet.Tables["invoices_descs"], TempDataSet.Tables["ntos_invoices_inv_nos"], OperationDate, VatNumber, TIN);

                // Runs modally; any exception from the form, the service or the parsing above is
                // swallowed by the empty catch.
                frmDisplayVATInvoice.ShowDialog();
            }
            catch { }
        }

    }
}
