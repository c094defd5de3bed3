#pragma warning disable 1591

namespace PRILEVIA.ntosservice {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ntosservice.NtosServiceSoap")]
    public interface NtosServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/what_is_my_ip", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string what_is_my_ip();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/what_is_my_ip", ReplyAction="*")]
        System.Threading.Tasks.Task<string> what_is_my_ipAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/create_ser_user", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool create_ser_user(string user_name, string user_password, string ip, string notes, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/create_ser_user", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> create_ser_userAsync(string user_name, string user_password, string ip, string notes, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/update_ser_user", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool update_ser_user(string user_name, string user_password, string ip, string notes, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/update_ser_user", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> update_ser_userAsync(string user_name, string user_password, string ip, string notes, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_ser_users", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        get_ser_usersResponse get_ser_users(get_ser_usersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_ser_users", ReplyAction="*")]
        System.Threading.Tasks.Task<get_ser_usersResponse> get_ser_usersAsync(get_ser_usersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_ser_users_notes", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_ser_users_notes(string tin);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_ser_users_notes", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_ser_users_notesAsync(string tin);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/chek", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        chekResponse chek(chekRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/chek", ReplyAction="*")]
        System.Threading.Tasks.Task<chekResponse> chekAsync(chekRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/save_invoice", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        save_invoiceResponse save_invoice(save_invoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/save_invoice", ReplyAction="*")]
        System.Threading.Tasks.Task<save_invoiceResponse> save_invoiceAsync(save_invoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/save_invoice_a", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        save_invoice_aResponse save_invoice_a(save_invoice_aRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/save_invoice_a", ReplyAction="*")]
        System.Threading.Tasks.Task<save_invoice_aResponse> save_invoice_aAsync(save_invoice_aRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        get_invoiceResponse get_invoice(get_invoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice", ReplyAction="*")]
        System.Threading.Tasks.Task<get_invoiceResponse> get_invoiceAsync(get_invoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_desc", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_invoice_desc(int user_id, long invois_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_desc", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_descAsync(int user_id, long invois_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/save_invoice_desc", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        save_invoice_descResponse save_invoice_desc(save_invoice_descRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/save_invoice_desc", ReplyAction="*")]
        System.Threading.Tasks.Task<save_invoice_descResponse> save_invoice_descAsync(save_invoice_descRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/delete_invoice_desc", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool delete_invoice_desc(int user_id, long id, long inv_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/delete_invoice_desc", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> delete_invoice_descAsync(int user_id, long id, long inv_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_ntos_invoices_inv_nos", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_ntos_invoices_inv_nos(int user_id, long invois_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_ntos_invoices_inv_nos", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_ntos_invoices_inv_nosAsync(int user_id, long invois_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/save_ntos_invoices_inv_nos", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool save_ntos_invoices_inv_nos(long invois_id, int user_id, string overhead_no, System.DateTime overhead_dt, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/save_ntos_invoices_inv_nos", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> save_ntos_invoices_inv_nosAsync(long invois_id, int user_id, string overhead_no, System.DateTime overhead_dt, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/delete_ntos_invoices_inv_nos", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool delete_ntos_invoices_inv_nos(int user_id, long id, long inv_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/delete_ntos_invoices_inv_nos", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> delete_ntos_invoices_inv_nosAsync(int user_id, long id, long inv_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_un_id_from_tin", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        get_un_id_from_tinResponse get_un_id_from_tin(get_un_id_from_tinRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_un_id_from_tin", ReplyAction="*")]
        System.Threading.Tasks.Task<get_un_id_from_tinResponse> get_un_id_from_tinAsync(get_un_id_from_tinRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_tin_from_un_id", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        get_tin_from_un_idResponse get_tin_from_un_id(get_tin_from_un_idRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_tin_from_un_id", ReplyAction="*")]
        System.Threading.Tasks.Task<get_tin_from_un_idResponse> get_tin_from_un_idAsync(get_tin_from_un_idRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_org_name_from_un_id", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string get_org_name_from_un_id(int user_id, int un_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_org_name_from_un_id", ReplyAction="*")]
        System.Threading.Tasks.Task<string> get_org_name_from_un_idAsync(int user_id, int un_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_un_id_from_user_id", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int get_un_id_from_user_id(int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_un_id_from_user_id", ReplyAction="*")]
        System.Threading.Tasks.Task<int> get_un_id_from_user_idAsync(int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/change_invoice_status", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool change_invoice_status(int user_id, long inv_id, int status, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/change_invoice_status", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> change_invoice_statusAsync(int user_id, long inv_id, int status, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/acsept_invoice_status", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool acsept_invoice_status(int user_id, long inv_id, int status, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/acsept_invoice_status", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> acsept_invoice_statusAsync(int user_id, long inv_id, int status, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ref_invoice_status", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool ref_invoice_status(int user_id, long inv_id, string ref_text, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ref_invoice_status", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> ref_invoice_statusAsync(int user_id, long inv_id, string ref_text, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/k_invoice", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        k_invoiceResponse k_invoice(k_invoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/k_invoice", ReplyAction="*")]
        System.Threading.Tasks.Task<k_invoiceResponse> k_invoiceAsync(k_invoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/g_invoice", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        g_invoiceResponse g_invoice(g_invoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/g_invoice", ReplyAction="*")]
        System.Threading.Tasks.Task<g_invoiceResponse> g_invoiceAsync(g_invoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_makoreqtirebeli", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        get_makoreqtirebeliResponse get_makoreqtirebeli(get_makoreqtirebeliRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_makoreqtirebeli", ReplyAction="*")]
        System.Threading.Tasks.Task<get_makoreqtirebeliResponse> get_makoreqtirebeliAsync(get_makoreqtirebeliRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_seller_invoices", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_seller_invoices(int user_id, int un_id, System.DateTime s_dt, System.DateTime e_dt, System.DateTime op_s_dt, System.DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_seller_invoices", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_seller_invoicesAsync(int user_id, int un_id, System.DateTime s_dt, System.DateTime e_dt, System.DateTime op_s_dt, System.DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_buyer_invoices", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_buyer_invoices(int user_id, int un_id, System.DateTime s_dt, System.DateTime e_dt, System.DateTime op_s_dt, System.DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_buyer_invoices", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_buyer_invoicesAsync(int user_id, int un_id, System.DateTime s_dt, System.DateTime e_dt, System.DateTime op_s_dt, System.DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_numbers", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_invoice_numbers(int user_id, int un_id, string v_invoice_n, int v_count, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_numbers", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_numbersAsync(int user_id, int un_id, string v_invoice_n, int v_count, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_tins", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_invoice_tins(int user_id, int un_id, string v_invoice_t, int v_count, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_tins", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_tinsAsync(int user_id, int un_id, string v_invoice_t, int v_count, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_d", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_invoice_d(int user_id, int un_id, string v_invoice_d, int v_count, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_d", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_dAsync(int user_id, int un_id, string v_invoice_d, int v_count, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_seller_invoices_r", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_seller_invoices_r(int user_id, int un_id, int status, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_seller_invoices_r", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_seller_invoices_rAsync(int user_id, int un_id, int status, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_buyer_invoices_r", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_buyer_invoices_r(int user_id, int un_id, int status, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_buyer_invoices_r", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_buyer_invoices_rAsync(int user_id, int un_id, int status, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/print_invoices", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable print_invoices(int user_id, int inv_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/print_invoices", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> print_invoicesAsync(int user_id, int inv_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_akciz", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_akciz(string s_text, int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_akciz", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_akcizAsync(string s_text, int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_seq_nums", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_seq_nums(string sag_periodi, int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_seq_nums", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_seq_numsAsync(string sag_periodi, int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/add_inv_to_decl", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool add_inv_to_decl(int user_id, int seq_num, long inv_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/add_inv_to_decl", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> add_inv_to_declAsync(int user_id, int seq_num, long inv_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/save_invoice_request", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool save_invoice_request(long inv_id, int user_id, int bayer_un_id, int seller_un_id, string overhead_no, System.DateTime dt, string notes, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/save_invoice_request", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> save_invoice_requestAsync(long inv_id, int user_id, int bayer_un_id, int seller_un_id, string overhead_no, System.DateTime dt, string notes, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/del_invoice_request", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool del_invoice_request(long inv_id, int user_id, int bayer_un_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/del_invoice_request", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> del_invoice_requestAsync(long inv_id, int user_id, int bayer_un_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_request", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        get_invoice_requestResponse get_invoice_request(get_invoice_requestRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_request", ReplyAction="*")]
        System.Threading.Tasks.Task<get_invoice_requestResponse> get_invoice_requestAsync(get_invoice_requestRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/acsept_invoice_request_status", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool acsept_invoice_request_status(long id, int user_id, int seller_un_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/acsept_invoice_request_status", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> acsept_invoice_request_statusAsync(long id, int user_id, int seller_un_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_requested_invoices", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_requested_invoices(int user_id, int seller_un_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_requested_invoices", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_requested_invoicesAsync(int user_id, int seller_un_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_requests", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_invoice_requests(int bayer_un_id, int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_requests", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_requestsAsync(int bayer_un_id, int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_seller_filter_count", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        get_seller_filter_countResponse get_seller_filter_count(get_seller_filter_countRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_seller_filter_count", ReplyAction="*")]
        System.Threading.Tasks.Task<get_seller_filter_countResponse> get_seller_filter_countAsync(get_seller_filter_countRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_buyer_filter_count", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        get_buyer_filter_countResponse get_buyer_filter_count(get_buyer_filter_countRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_buyer_filter_count", ReplyAction="*")]
        System.Threading.Tasks.Task<get_buyer_filter_countResponse> get_buyer_filter_countAsync(get_buyer_filter_countRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_changes", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_invoice_changes(int user_id, System.DateTime st_date, System.DateTime end_date, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_changes", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_changesAsync(int user_id, System.DateTime st_date, System.DateTime end_date, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_id", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        long get_invoice_id(string f_series, string f_number, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_id", ReplyAction="*")]
        System.Threading.Tasks.Task<long> get_invoice_idAsync(string f_series, string f_number, string su, string sp);
    }
}

#pragma warning restore 1591
