/*
 * Entry points that take a DataSet, open the matching revenue-service form or call
 * TaxDocumentTools, and return a new DataSet of named tables, most of them with an ErrorMessages
 * table first. The customer, units and document methods read credentials from row 0 of the input's
 * Table1. Blank credentials are filled from settings stored per user and database, and then either
 * a direct login or a credential dialog comes before the service call. OutDataSet is a field that
 * each method replaces, and ShowDocument reads it right after DownloadDocument has filled it.
 */
using OA_BusinessObject;
using OA_InterfaceOptions;
using System;
using System.Data;
using System.Windows.Forms;
using GalmeBex;
using VELVETRO;

namespace PRILEVIA
{
    public class TaxDocument
    {
        /// <summary>
        /// Used only to turn the ID text from the input into an int.
        /// </summary>
        GalmeBex.ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Replaced by every method that returns a DataSet; ShowDocument relies on DownloadDocument
        /// leaving its result here.
        /// </summary>
        private DataSet OutDataSet;

        public DataSet DownloadAcceptedList(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, DataSet InDataset)
        {
            // The two list downloads differ only in this flag, which is passed on to the download
            // form.
            const Boolean IsSendDownload = false;

            return DownloadList(ActiveDatabase, pORIS_Interface, InDataset, IsSendDownload);
        }

        public DataSet DownloadOwnList(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, DataSet InDataset)
        {
            const Boolean IsSendDownload = true;

            return DownloadList(ActiveDatabase, pORIS_Interface, InDataset, IsSendDownload);
        }

        private DataSet DownloadList(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, DataSet InDataset, Boolean IsSendDownload)
        {
            OutDataSet = new DataSet();
            DataTable Table1 = new DataTable("Table1");
            DataTable UserDataTable = new DataTable("Table2");

            DataRow[] Rows;
            DataRow NewRow1;

            string FilterString = "";
            int i, j;

            // On any dialog result other than OK, the returned DataSet has no tables.
            FormTaxDocumentDownload Frm = new FormTaxDocumentDownload(ActiveDatabase, pORIS_Interface, InDataset, IsSendDownload);
            Frm.ShowDialog();

            if (Frm.DialogResult == DialogResult.OK)
            {
                // Rows are copied only when the form has a list and at least one selected id; the
                // credential table below is added either way.
                if (Frm.DocumentListDatatable != null && Frm.SelectedIDs != "")
                {
                    // Clone keeps the form table's name as well as its schema, so the output table
                    // is named after the form's list table rather than Table1.
                    Table1 = Frm.DocumentListDatatable.Clone();

                    // Turns a comma list into an OR filter: SelectedIDs 12,34 becomes [ID] = '12'
                    // OR [ID] = '34'. The table is still added when nothing matches, and then it
                    // has no rows.
                    FilterString = "[ID] = '" + Frm.SelectedIDs.Replace(",", "' OR [ID] = '") + "'";
                    Rows = Frm.DocumentListDatatable.Select(FilterString);
                    if (Rows.Length > 0)
                    {
                        for (i = 0; i < Rows.Length; i++)
                        {
                            NewRow1 = Table1.NewRow();
                            for (j = 0; j < Table1.Columns.Count; j++)
                            {
                                NewRow1[Table1.Columns[j].ColumnName] = Rows[i][Table1.Columns[j].ColumnName];
                            }
                            Table1.Rows.Add(NewRow1);
                        }
                    }
                    OutDataSet.Tables.Add(Table1);
                }

                // One row carrying the credentials and save choice from the form. The cloned table
                // keeps the form table's name and must have UserName, UserPassword and
                // SavePassword columns.
                UserDataTable = Frm.UserData.Clone();
                NewRow1 = UserDataTable.NewRow();
                NewRow1["UserName"] = Frm.ServiceUserName;
                NewRow1["UserPassword"] = Frm.Password;
                NewRow1["SavePassword"] = Frm.SavePassword;
                UserDataTable.Rows.Add(NewRow1);
                OutDataSet.Tables.Add(UserDataTable);
            }
            return OutDataSet;
        }

        public DataSet GetCustomerByCode(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, DataSet InDataset)
        {
            ORIS_Interface PORIS = pORIS_Interface;
            string UserName = "";
            string Password = "";
            string CustomerCode = "";

            const string RegKeymain = "RevenueService";
            // Settings suffix per user and database: user 5 with database Main gives /5/DB_Main,
            // read as UserName/5/DB_Main under RevenueService.
            string RegKeydb = "/" + ActiveDatabase.OA_UsersID.ToString() + "/DB_" + ActiveDatabase.DatabaseName;

            OutDataSet = new DataSet();
            DataTable Table1 = new DataTable("Table1");
            // ErrorMessages is always returned, but this method adds no rows to it.
            DataTable ErrorTableCustomerCode = new DataTable("ErrorMessages");
            DataTable CustomerInfo = new DataTable("CustomerInfo");
            DataRow NewRow1;
            Boolean Status;

            VELVETRO_Tools UC = new VELVETRO_Tools();

            ErrorTableCustomerCode.Columns.Add(new DataColumn("ErrorDescription", typeof(string)));
            OutDataSet.Tables.Add(ErrorTableCustomerCode);

            // CustomerInfo was just created, so this branch always runs.
            if (CustomerInfo.Columns.Count == 0)
            {
                CustomerInfo.Columns.Add("CustomerCode", typeof(string));
                CustomerInfo.Columns.Add("Address", typeof(string));
                CustomerInfo.Columns.Add("VATPayer", typeof(string));
                CustomerInfo.Columns.Add("Diplomat", typeof(string));
                CustomerInfo.Columns.Add("UnID", typeof(string));
                CustomerInfo.Columns.Add("CustomerName", typeof(string));
            }
            OutDataSet.Tables.Add(CustomerInfo);

            // A null input or an empty Table1 returns only the two empty tables.
            if (InDataset == null)
            {
                return OutDataSet;
            }

            if (InDataset.Tables["Table1"].Rows.Count == 0)
            {
                return OutDataSet;
            }
            TaxDocumentTools CurTaxDocumentTools = new TaxDocumentTools();
            // This method reads the ServiceUser and Password columns, while the units and document
            // methods read UserName and UserPassword.
            UserName = InDataset.Tables["Table1"].Rows[0]["ServiceUser"].ToString();
            Password = InDataset.Tables["Table1"].Rows[0]["Password"].ToString();
            CustomerCode = InDataset.Tables["Table1"].Rows[0]["CustomerCode"].ToString();

            // Blank values fall back to stored settings; unlike the units and document methods, no
            // credential dialog is shown here.
            if (UserName == "" || Password == "")
            {
                if (UserName == "")
                {
                    UserName = UC.GetSetting(RegKeymain, "UserName" + RegKeydb, "", PORIS, true);
                }
                if (Password == "")
                {
                    byte[] passwordBytes = UC.GetSettingBinary(RegKeymain, "Password" + RegKeydb, PORIS);
                    if (passwordBytes != null)
                    {
                        // The stored password bytes are decoded as UTF-8, as the screens write them.
                        Password = System.Text.Encoding.UTF8.GetString(passwordBytes);
                    }
                }
            }

            // A failed login leaves CustomerInfo without rows; after a lookup, the session is
            // closed with RSLogOut.
            Status = CurTaxDocumentTools.RSLogIn(UserName, Password);
            if (Status)
            {
                string CustomerCodeOUT = "";
                string AddressOUT = "";
                string VATPayerOUT = "";
                string DiplomatOUT = "";
                string UnIDOUT = "";
                string CustomerNameOUT = "";

                CurTaxDocumentTools.GetCustomerByCode(CustomerCode, ref CustomerCodeOUT, ref AddressOUT, ref VATPayerOUT, ref DiplomatOUT, ref UnIDOUT, ref CustomerNameOUT);

                NewRow1 = CustomerInfo.NewRow();
                NewRow1["CustomerCode"] = CustomerCodeOUT;
                NewRow1["Address"] = AddressOUT;
                NewRow1["VATPayer"] = VATPayerOUT;
                NewRow1["Diplomat"] = DiplomatOUT;
                NewRow1["UnID"] = UnIDOUT;
                NewRow1["CustomerName"] = CustomerNameOUT;
                CustomerInfo.Rows.Add(NewRow1);

                CurTaxDocumentTools.RSLogOut();
            }
            // Only the local reference is dropped; the table stays in OutDataSet.
            CustomerInfo = null;
            return OutDataSet;
        }

        public DataSet DownloadUnits(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, DataSet InDataset)
        {
            ORIS_Interface PORIS = pORIS_Interface;
            string UserName = "";
            string Password = "";

            const string RegKeymain = "RevenueService";
            string RegKeydb = "/" + ActiveDatabase.OA_UsersID.ToString() + "/DB_" + ActiveDatabase.DatabaseName;

            OutDataSet = new DataSet();
            DataTable Table1 = new DataTable("Table1");
            DataTable ErrorTableInvoice = new DataTable("ErrorMessages");
            DataRow NewRow1;
            Boolean Status;

            VELVETRO_Tools UC = new VELVETRO_Tools();

            ErrorTableInvoice.Columns.Add(new DataColumn("ErrorDescription", typeof(string)));
            OutDataSet.Tables.Add(ErrorTableInvoice);

            if (InDataset == null)
            {
                return OutDataSet;
            }

            if (InDataset.Tables["Table1"].Rows.Count == 0)
            {
                return OutDataSet;
            }

            TaxDocumentTools CurTaxDocumentTools = new TaxDocumentTools();
            UserName = InDataset.Tables["Table1"].Rows[0]["UserName"].ToString();
            Password = InDataset.Tables["Table1"].Rows[0]["UserPassword"].ToString();

            // If either credential is blank, stored settings fill the gaps and the credential form
            // opens prefilled and holding this tools instance. RSLogIn is not called here on that
            // path, and GetUnits later runs on the same instance.
            if (UserName == "" || Password == "")
            {
                if (UserName == "")
                {
                    UserName = UC.GetSetting(RegKeymain, "UserName" + RegKeydb, "", PORIS, true);
                }

                if (Password == "")
                {
                    byte[] passwordBytes = UC.GetSettingBinary(RegKeymain, "Password" + RegKeydb, PORIS);
                    if (passwordBytes != null)
                    {
                        Password = System.Text.Encoding.UTF8.GetString(passwordBytes);
                    }
                }

                FormTaxDocumentUserAndPassword CurFormTaxDocumentUserAndPassword;
                CurFormTaxDocumentUserAndPassword = new FormTaxDocumentUserAndPassword(pORIS_Interface);
                CurFormTaxDocumentUserAndPassword.ServiceUserName = UserName;
                CurFormTaxDocumentUserAndPassword.Password = Password;
                CurFormTaxDocumentUserAndPassword.MyTaxDocumentTools = CurTaxDocumentTools;
                CurFormTaxDocumentUserAndPassword.ShowDialog();
                if (CurFormTaxDocumentUserAndPassword.DialogResult == DialogResult.OK)
                {
                    UserName = CurFormTaxDocumentUserAndPassword.ServiceUserName;
                    Password = CurFormTaxDocumentUserAndPassword.Password;
                }
                else
                {
                    // A cancelled credential form returns one error row and no units table.
                    NewRow1 = ErrorTableInvoice.NewRow();
                    NewRow1["ErrorDescription"] = "მომხმარებელმა შეწყვიტა ოპერაცია !";
                    ErrorTableInvoice.Rows.Add(NewRow1);
                    return OutDataSet;
                }
            }
            else
            {
                // With both credentials given, a failed login returns without an error row.
                Status = CurTaxDocumentTools.RSLogIn(UserName, Password);
                if (Status == false)
                {
                    return OutDataSet;
                }
            }

            DataTable UnitsDataTable = new DataTable("UnitsDataTable");

            // UnitsDataTable is added only on success; a failure adds no error row, and no logout
            // follows.
            Status = CurTaxDocumentTools.GetUnits(ref UnitsDataTable);
            if (Status)
            {
                OutDataSet.Tables.Add(UnitsDataTable);
            }
            return OutDataSet;
        }

        public DataSet DownloadDocument(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, DataSet InDataset)
        {
            ORIS_Interface PORIS = pORIS_Interface;
            int ID;
            string UserName = "";
            string Password = "";

            const string RegKeymain = "RevenueService";
            string RegKeydb = "/" + ActiveDatabase.OA_UsersID.ToString() + "/DB_" + ActiveDatabase.DatabaseName;

            OutDataSet = new DataSet();
            DataTable Table1 = new DataTable("Table1");
            DataTable ErrorTableInvoice = new DataTable("ErrorMessages");
            DataRow NewRow1;
            Boolean Status;

            VELVETRO_Tools UC = new VELVETRO_Tools();

            ErrorTableInvoice.Columns.Add(new DataColumn("ErrorDescription", typeof(string)));
            OutDataSet.Tables.Add(ErrorTableInvoice);

            if (InDataset == null)
            {
                return OutDataSet;
            }

            if (InDataset.Tables["Table1"].Rows.Count == 0)
            {
                return OutDataSet;
            }

            TaxDocumentTools TaxDocumentTool = new TaxDocumentTools();


            // GetIntValue parses the ID text from the input row.
            ID = MyORIS_Tools.GetIntValue(InDataset.Tables["Table1"].Rows[0]["ID"].ToString());
            UserName = InDataset.Tables["Table1"].Rows[0]["UserName"].ToString();
            Password = InDataset.Tables["Table1"].Rows[0]["UserPassword"].ToString();

            // Credential handling matches DownloadUnits, with this tools instance handed to the
            // form.
            if (UserName == "" || Password == "")
            {
                if (UserName == "")
                {
                    UserName = UC.GetSetting(RegKeymain, "UserName" + RegKeydb, "", PORIS, true);
                }

                if (Password == "")
                {
                    byte[] passwordBytes = UC.GetSettingBinary(RegKeymain, "Password" + RegKeydb, PORIS);
                    if (passwordBytes != null)
                    {
                        Password = System.Text.Encoding.UTF8.GetString(passwordBytes);
                    }
                }

                FormTaxDocumentUserAndPassword CurFormTaxDocumentUserAndPassword;
                CurFormTaxDocumentUserAndPassword = new FormTaxDocumentUserAndPassword(pORIS_Interface);
                CurFormTaxDocumentUserAndPassword.ServiceUserName = UserName;
                CurFormTaxDocumentUserAndPassword.Password = Password;
                CurFormTaxDocumentUserAndPassword.MyTaxDocumentTools = TaxDocumentTool;
                CurFormTaxDocumentUserAndPassword.ShowDialog();
                if (CurFormTaxDocumentUserAndPassword.DialogResult == DialogResult.OK)
                {
                    UserName = CurFormTaxDocumentUserAndPassword.ServiceUserName;
                    Password = CurFormTaxDocumentUserAndPassword.Password;
                }
                else
                {
                    NewRow1 = ErrorTableInvoice.NewRow();
                    NewRow1["ErrorDescription"] = "მომხმარებელმა შეწყვიტა ოპერაცია !";
                    ErrorTableInvoice.Rows.Add(NewRow1);
                    return OutDataSet;
                }
            }
            else
            {
                Status = TaxDocumentTool.RSLogIn(UserName, Password);
                if (Status == false)
                {
                    return OutDataSet;
                }
            }

            DataTable WaybillDataTable = new DataTable("WaybillDataTable");
            DataTable DetailsTable = new DataTable("WaybillGoodsDataTable");
            DataTable UnitsDataTable = new DataTable("UnitsDataTable");

            // One call fills the header, goods and units tables. On success all three are added
            // under the names given above, which ShowDocument looks up.
            Status = TaxDocumentTool.GetDocument(ID, ref WaybillDataTable, ref DetailsTable, ref UnitsDataTable);
            if (Status)
            {
                OutDataSet.Tables.Add(WaybillDataTable);
                OutDataSet.Tables.Add(DetailsTable);
                OutDataSet.Tables.Add(UnitsDataTable);
            }
            else
            {
                // On failure, the tools' StatusText becomes the error description.
                NewRow1 = ErrorTableInvoice.NewRow();
                NewRow1["ErrorDescription"] = TaxDocumentTool.StatusText;
                ErrorTableInvoice.Rows.Add(NewRow1);
            }
            return OutDataSet;
        }

        public DataSet UploadNewDocument(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, DataSet InDataset)
        {
            DataRow NewRow1;
            TaxDocumentTools CurTaxDocumentTools = new TaxDocumentTools();

            OutDataSet = new DataSet();
            DataTable ErrorTableInvoice = new DataTable("ErrorMessages");
            DataTable ResultsDataTable = new DataTable("Results");

            ErrorTableInvoice.Columns.Add(new DataColumn("ErrorDescription", typeof(string)));
            OutDataSet.Tables.Add(ErrorTableInvoice);

            ResultsDataTable.Columns.Add(new DataColumn("INVOICE_ID", typeof(string)));
            ResultsDataTable.Columns.Add(new DataColumn("INVOICE_NUMBER", typeof(string)));
            ResultsDataTable.Columns.Add(new DataColumn("Status", typeof(string)));
            // Placeholder row with INVOICE_ID 0, so the caller always finds one Results row, even
            // after a cancel.
            NewRow1 = ResultsDataTable.NewRow();
            NewRow1["INVOICE_ID"] = "0";
            NewRow1["INVOICE_NUMBER"] = "";
            NewRow1["Status"] = "";
            ResultsDataTable.Rows.Add(NewRow1);

            OutDataSet.Tables.Add(ResultsDataTable);

            FormTaxDocumentUpload CurFormTaxDocumentUpload = new FormTaxDocumentUpload(ActiveDatabase, pORIS_Interface, InDataset);
            // The form gets this tools instance, so the id, number and status read after it closes
            // come from the upload it ran.
            CurFormTaxDocumentUpload.MyTaxDocumentTools = CurTaxDocumentTools;
            CurFormTaxDocumentUpload.ShowDialog();
            if (CurFormTaxDocumentUpload.DialogResult == DialogResult.OK)
            {
                OutDataSet.Tables["Results"].Rows[0]["INVOICE_ID"] = CurTaxDocumentTools.INVOICE_ID;
                OutDataSet.Tables["Results"].Rows[0]["INVOICE_NUMBER"] = CurTaxDocumentTools.INVOICE_NUMBER;
                OutDataSet.Tables["Results"].Rows[0]["Status"] = CurTaxDocumentTools.StatusText;
            }

            // Checked whatever the dialog result. Any status other than "0" adds an error row made
            // of a fixed prefix, the status code and StatusText.
            if (CurTaxDocumentTools.Status != "0")
            {
                NewRow1 = OutDataSet.Tables["ErrorMessages"].NewRow();
                NewRow1["ErrorDescription"] = "შეტყობინება შემოსავლების სამსახურიდან:\n\n" + CurTaxDocumentTools.Status + ": " + CurTaxDocumentTools.StatusText;
                OutDataSet.Tables["ErrorMessages"].Rows.Add(NewRow1);
            }
            return OutDataSet;
        }

        public void ShowDocument(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, DataSet InDataset)
        {
            if (InDataset == null)
            {
                return;
            }

            if (InDataset.Tables["Table1"].Rows.Count == 0)
            {
                return;
            }

            // The ID is parsed here for the details form; DownloadDocument parses the same row
            // again.
            int ID = MyORIS_Tools.GetIntValue(InDataset.Tables["Table1"].Rows[0]["ID"].ToString());

            System.Data.DataSet CurDataset = new DataSet();

            // DownloadDocument returns its OutDataSet, so CurDataset and the field refer to the
            // same set.
            CurDataset = DownloadDocument(ActiveDatabase, pORIS_Interface, InDataset);

            if (CurDataset == null)
            {
                return;
            }

            // A missing or empty header table means the download failed, was cancelled or found
            // nothing, and no form opens.
            if (OutDataSet.Tables["WaybillDataTable"] == null || OutDataSet.Tables["WaybillDataTable"].Rows.Count == 0)
            {
                return;
            }

            // The goods table is looked up by name and passed along with the header table.
            FormTaxDocumentDetails MyFormTaxDocumentDetails = new FormTaxDocumentDetails(ID, ActiveDatabase, pORIS_Interface, OutDataSet.Tables["WaybillDataTable"], OutDataSet.Tables["WaybillGoodsDataTable"], true);

            MyFormTaxDocumentDetails.ShowDialog();
        }
    }
}
