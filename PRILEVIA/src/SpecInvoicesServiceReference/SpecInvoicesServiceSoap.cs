namespace PRILEVIA.SpecInvoicesServiceReference {
    using System.Data;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SpecInvoicesServiceReference.SpecInvoicesServiceSoap")]
    public interface SpecInvoicesServiceSoap {
        
        // CODEGEN: Generating message contract since the operation chek_in is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/chek_in", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        chek_inResponse chek_in(chek_inRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/chek_in", ReplyAction="*")]
        System.Threading.Tasks.Task<chek_inResponse> chek_inAsync(chek_inRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/save_invoice_b_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        save_invoice_b_nResponse save_invoice_b_n(save_invoice_b_nRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/save_invoice_b_n", ReplyAction="*")]
        System.Threading.Tasks.Task<save_invoice_b_nResponse> save_invoice_b_nAsync(save_invoice_b_nRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_invoice_n(int user_id, int invois_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_n", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_nAsync(int user_id, int invois_id, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_desc_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_invoice_desc_n(int user_id, int invois_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_invoice_desc_n", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_desc_nAsync(int user_id, int invois_id, string su, string sp);

        // CODEGEN: Generating message contract since the operation save_invoice_desc_n is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/save_invoice_desc_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        save_invoice_desc_nResponse save_invoice_desc_n(save_invoice_desc_nRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/save_invoice_desc_n", ReplyAction="*")]
        System.Threading.Tasks.Task<save_invoice_desc_nResponse> save_invoice_desc_nAsync(save_invoice_desc_nRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/delete_invoice_desc", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool delete_invoice_desc(int user_id, int id, int inv_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/delete_invoice_desc", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> delete_invoice_descAsync(int user_id, int id, int inv_id, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/change_invoice_status_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool change_invoice_status_n(int user_id, int inv_id, int status, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/change_invoice_status_n", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> change_invoice_status_nAsync(int user_id, int inv_id, int status, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/acsept_invoice_status_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool acsept_invoice_status_n(int user_id, int inv_id, int status, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/acsept_invoice_status_n", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> acsept_invoice_status_nAsync(int user_id, int inv_id, int status, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ref_invoice_status_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool ref_invoice_status_n(int user_id, int inv_id, string ref_text, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ref_invoice_status_n", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> ref_invoice_status_nAsync(int user_id, int inv_id, string ref_text, string su, string sp);

        // CODEGEN: Generating message contract since the operation k_invoice_n is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/k_invoice_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        k_invoice_nResponse k_invoice_n(k_invoice_nRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/k_invoice_n", ReplyAction="*")]
        System.Threading.Tasks.Task<k_invoice_nResponse> k_invoice_nAsync(k_invoice_nRequest request);

        // CODEGEN: Generating message contract since the operation get_makoreqtirebeli is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_makoreqtirebeli", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        get_makoreqtirebeliResponse get_makoreqtirebeli(get_makoreqtirebeliRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_makoreqtirebeli", ReplyAction="*")]
        System.Threading.Tasks.Task<get_makoreqtirebeliResponse> get_makoreqtirebeliAsync(get_makoreqtirebeliRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_seller_invoices_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_seller_invoices_n(int user_id, int un_id, System.DateTime s_dt, System.DateTime e_dt, System.DateTime op_s_dt, System.DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_seller_invoices_n", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_seller_invoices_nAsync(int user_id, int un_id, System.DateTime s_dt, System.DateTime e_dt, System.DateTime op_s_dt, System.DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_buyer_invoices_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_buyer_invoices_n(int user_id, int un_id, System.DateTime s_dt, System.DateTime e_dt, System.DateTime op_s_dt, System.DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_buyer_invoices_n", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_buyer_invoices_nAsync(int user_id, int un_id, System.DateTime s_dt, System.DateTime e_dt, System.DateTime op_s_dt, System.DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, string su, string sp);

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

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_seller_invoices_r_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_seller_invoices_r_n(int user_id, int un_id, int status, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_seller_invoices_r_n", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_seller_invoices_r_nAsync(int user_id, int un_id, int status, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_buyer_invoices_r_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_buyer_invoices_r_n(int user_id, int un_id, int status, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_buyer_invoices_r_n", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_buyer_invoices_r_nAsync(int user_id, int un_id, int status, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/print_invoices", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable print_invoices(int user_id, int inv_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/print_invoices", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> print_invoicesAsync(int user_id, int inv_id, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/add_inv_to_decl_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool add_inv_to_decl_n(int user_id, int seq_num, int inv_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/add_inv_to_decl_n", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> add_inv_to_decl_nAsync(int user_id, int seq_num, int inv_id, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/save_invoice_request", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool save_invoice_request(int inv_id, int user_id, int bayer_un_id, int seller_un_id, string overhead_no, System.DateTime dt, string notes, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/save_invoice_request", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> save_invoice_requestAsync(int inv_id, int user_id, int bayer_un_id, int seller_un_id, string overhead_no, System.DateTime dt, string notes, string su, string sp);

        // CODEGEN: Generating message contract since the operation get_seller_filter_count is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_seller_filter_count", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        get_seller_filter_countResponse get_seller_filter_count(get_seller_filter_countRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_seller_filter_count", ReplyAction="*")]
        System.Threading.Tasks.Task<get_seller_filter_countResponse> get_seller_filter_countAsync(get_seller_filter_countRequest request);

        // CODEGEN: Generating message contract since the operation get_buyer_filter_count is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_buyer_filter_count", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        get_buyer_filter_countResponse get_buyer_filter_count(get_buyer_filter_countRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_buyer_filter_count", ReplyAction="*")]
        System.Threading.Tasks.Task<get_buyer_filter_countResponse> get_buyer_filter_countAsync(get_buyer_filter_countRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_v_org_objects_by_un_id_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_v_org_objects_by_un_id_n(int p_un_id, int user_id, int invoiceType, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_v_org_objects_by_un_id_n", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_v_org_objects_by_un_id_nAsync(int p_un_id, int user_id, int invoiceType, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_rs_org_objects", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_rs_org_objects(int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_rs_org_objects", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_rs_org_objectsAsync(int user_id, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_v_org_object_address", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string get_v_org_object_address(string p_ob_ident_no, int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_v_org_object_address", ReplyAction="*")]
        System.Threading.Tasks.Task<string> get_v_org_object_addressAsync(string p_ob_ident_no, int user_id, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_spec_products_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_spec_products_n(string p_like, int p_un_id, string p_series, int user_id, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_spec_products_n", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_spec_products_nAsync(string p_like, int p_un_id, string p_series, int user_id, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_spec_product_by_id", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_spec_product_by_id(int p_id, int p_un_id, string p_series, int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_spec_product_by_id", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_spec_product_by_idAsync(int p_id, int p_un_id, string p_series, int user_id, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/check_spec_users", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool check_spec_users(int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/check_spec_users", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> check_spec_usersAsync(int user_id, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_piradi_nomeri", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string get_piradi_nomeri(string p_pirnom, int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_piradi_nomeri", ReplyAction="*")]
        System.Threading.Tasks.Task<string> get_piradi_nomeriAsync(string p_pirnom, int user_id, string su, string sp);

        // CODEGEN: Generating message contract since the operation start_transport_new_n is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/start_transport_new_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        start_transport_new_nResponse start_transport_new_n(start_transport_new_nRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/start_transport_new_n", ReplyAction="*")]
        System.Threading.Tasks.Task<start_transport_new_nResponse> start_transport_new_nAsync(start_transport_new_nRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/gauqmebis_mizezi_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void gauqmebis_mizezi_n(int p_id, string p_reason, int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/gauqmebis_mizezi_n", ReplyAction="*")]
        System.Threading.Tasks.Task gauqmebis_mizezi_nAsync(int p_id, string p_reason, int user_id, string su, string sp);

        // CODEGEN: Generating message contract since the operation add_spec_invoices_ssd_n is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/add_spec_invoices_ssd_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        add_spec_invoices_ssd_nResponse add_spec_invoices_ssd_n(add_spec_invoices_ssd_nRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/add_spec_invoices_ssd_n", ReplyAction="*")]
        System.Threading.Tasks.Task<add_spec_invoices_ssd_nResponse> add_spec_invoices_ssd_nAsync(add_spec_invoices_ssd_nRequest request);

        // CODEGEN: Generating message contract since the operation add_spec_invoices_ssaf_n is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/add_spec_invoices_ssaf_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        add_spec_invoices_ssaf_nResponse add_spec_invoices_ssaf_n(add_spec_invoices_ssaf_nRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/add_spec_invoices_ssaf_n", ReplyAction="*")]
        System.Threading.Tasks.Task<add_spec_invoices_ssaf_nResponse> add_spec_invoices_ssaf_nAsync(add_spec_invoices_ssaf_nRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/del_spec_invoices_ssd", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int del_spec_invoices_ssd(int p_seller_un_id, int p_inv_id, int p_id, int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/del_spec_invoices_ssd", ReplyAction="*")]
        System.Threading.Tasks.Task<int> del_spec_invoices_ssdAsync(int p_seller_un_id, int p_inv_id, int p_id, int user_id, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/del_spec_invoices_ssaf", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int del_spec_invoices_ssaf(int p_seller_un_id, int p_inv_id, int p_id, int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/del_spec_invoices_ssaf", ReplyAction="*")]
        System.Threading.Tasks.Task<int> del_spec_invoices_ssafAsync(int p_seller_un_id, int p_inv_id, int p_id, int user_id, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_spec_ssds_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_spec_ssds_n(int p_un_id, int p_inv_id, int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_spec_ssds_n", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_spec_ssds_nAsync(int p_un_id, int p_inv_id, int user_id, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_spec_ssafs_n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable get_spec_ssafs_n(int p_un_id, int p_inv_id, int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/get_spec_ssafs_n", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataTable> get_spec_ssafs_nAsync(int p_un_id, int p_inv_id, int user_id, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/correct_transport_mark", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int correct_transport_mark(int p_id, int p_seller_un_id, string p_transport_mark, int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/correct_transport_mark", ReplyAction="*")]
        System.Threading.Tasks.Task<int> correct_transport_markAsync(int p_id, int p_seller_un_id, string p_transport_mark, int user_id, string su, string sp);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/correct_driver_info", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int correct_driver_info(int p_id, int p_seller_un_id, string p_driver_info, string p_driver_no, int p_driver_is_geo, int user_id, string su, string sp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/correct_driver_info", ReplyAction="*")]
        System.Threading.Tasks.Task<int> correct_driver_infoAsync(int p_id, int p_seller_un_id, string p_driver_info, string p_driver_no, int p_driver_is_geo, int user_id, string su, string sp);
    }
}
