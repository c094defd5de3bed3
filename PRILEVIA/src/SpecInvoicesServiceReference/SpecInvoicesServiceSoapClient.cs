namespace PRILEVIA.SpecInvoicesServiceReference {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SpecInvoicesServiceSoapClient : System.ServiceModel.ClientBase<PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap>, PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap {
        
        public SpecInvoicesServiceSoapClient() {
        }
        
        public SpecInvoicesServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SpecInvoicesServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SpecInvoicesServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SpecInvoicesServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.SpecInvoicesServiceReference.chek_inResponse PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap.chek_in(PRILEVIA.SpecInvoicesServiceReference.chek_inRequest request) {
            return base.Channel.chek_in(request);
        }
        
        public bool chek_in(string su, string sp, int user_id, string log_text, out int sui) {
            PRILEVIA.SpecInvoicesServiceReference.chek_inRequest inValue = new PRILEVIA.SpecInvoicesServiceReference.chek_inRequest();
            inValue.su = su;
            inValue.sp = sp;
            inValue.user_id = user_id;
            inValue.log_text = log_text;
            PRILEVIA.SpecInvoicesServiceReference.chek_inResponse retVal = ((PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap)(this)).chek_in(inValue);
            sui = retVal.sui;
            return retVal.chek_inResult;
        }
        
        public System.Threading.Tasks.Task<PRILEVIA.SpecInvoicesServiceReference.chek_inResponse> chek_inAsync(PRILEVIA.SpecInvoicesServiceReference.chek_inRequest request) {
            return base.Channel.chek_inAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.SpecInvoicesServiceReference.save_invoice_b_nResponse PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap.save_invoice_b_n(PRILEVIA.SpecInvoicesServiceReference.save_invoice_b_nRequest request) {
            return base.Channel.save_invoice_b_n(request);
        }
        
        public bool save_invoice_b_n(ref int invois_id, System.DateTime p_OPERATION_DT, int p_SELLER_UN_ID, int p_BUYER_UN_ID, string p_SSD_N, string p_SSAF_N, System.Nullable<System.DateTime> p_CALC_DATE, string p_K_SSAF_N, System.Nullable<System.DateTime> p_TR_ST_DATE, string p_OIL_ST_ADDRESS, string p_OIL_ST_N, string p_OIL_FN_ADDRESS, string p_OIL_FN_N, string p_TRANSPORT_TYPE, string p_TRANSPORT_MARK, string p_DRIVER_INFO, string p_CARRIER_INFO, string p_CARRIE_S_NO, int p_USER_ID, int p_S_USER_ID, int p_B_S_USER_ID, System.Nullable<System.DateTime> p_SSD_DATE, System.Nullable<System.DateTime> p_SSAF_DATE, int p_PAY_TYPE, string p_SELLER_PHONE, string p_BUYER_PHONE, string p_driver_no, string p_SSAF_ALT_NUMBER, string p_SSAF_ALT_TYPE, string p_SSD_ALT_NUMBER, string p_SSD_ALT_TYPE, int p_SSAF_ALT_STATUS, int p_SSD_ALT_STATUS, int p_driver_is_geo, int user_id, int invoiceType, string su, string sp) {
            PRILEVIA.SpecInvoicesServiceReference.save_invoice_b_nRequest inValue = new PRILEVIA.SpecInvoicesServiceReference.save_invoice_b_nRequest();
            inValue.invois_id = invois_id;
            inValue.p_OPERATION_DT = p_OPERATION_DT;
            inValue.p_SELLER_UN_ID = p_SELLER_UN_ID;
            inValue.p_BUYER_UN_ID = p_BUYER_UN_ID;
            inValue.p_SSD_N = p_SSD_N;
            inValue.p_SSAF_N = p_SSAF_N;
            inValue.p_CALC_DATE = p_CALC_DATE;
            inValue.p_K_SSAF_N = p_K_SSAF_N;
            inValue.p_TR_ST_DATE = p_TR_ST_DATE;
            inValue.p_OIL_ST_ADDRESS = p_OIL_ST_ADDRESS;
            inValue.p_OIL_ST_N = p_OIL_ST_N;
            inValue.p_OIL_FN_ADDRESS = p_OIL_FN_ADDRESS;
            inValue.p_OIL_FN_N = p_OIL_FN_N;
            inValue.p_TRANSPORT_TYPE = p_TRANSPORT_TYPE;
            inValue.p_TRANSPORT_MARK = p_TRANSPORT_MARK;
            inValue.p_DRIVER_INFO = p_DRIVER_INFO;
            inValue.p_CARRIER_INFO = p_CARRIER_INFO;
            inValue.p_CARRIE_S_NO = p_CARRIE_S_NO;
            inValue.p_USER_ID = p_USER_ID;
            inValue.p_S_USER_ID = p_S_USER_ID;
            inValue.p_B_S_USER_ID = p_B_S_USER_ID;
            inValue.p_SSD_DATE = p_SSD_DATE;
            inValue.p_SSAF_DATE = p_SSAF_DATE;
            inValue.p_PAY_TYPE = p_PAY_TYPE;
            inValue.p_SELLER_PHONE = p_SELLER_PHONE;
            inValue.p_BUYER_PHONE = p_BUYER_PHONE;
            inValue.p_driver_no = p_driver_no;
            inValue.p_SSAF_ALT_NUMBER = p_SSAF_ALT_NUMBER;
            inValue.p_SSAF_ALT_TYPE = p_SSAF_ALT_TYPE;
            inValue.p_SSD_ALT_NUMBER = p_SSD_ALT_NUMBER;
            inValue.p_SSD_ALT_TYPE = p_SSD_ALT_TYPE;
            inValue.p_SSAF_ALT_STATUS = p_SSAF_ALT_STATUS;
            inValue.p_SSD_ALT_STATUS = p_SSD_ALT_STATUS;
            inValue.p_driver_is_geo = p_driver_is_geo;
            inValue.user_id = user_id;
            inValue.invoiceType = invoiceType;
            inValue.su = su;
            inValue.sp = sp;
            PRILEVIA.SpecInvoicesServiceReference.save_invoice_b_nResponse retVal = ((PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap)(this)).save_invoice_b_n(inValue);
            invois_id = retVal.invois_id;
            return retVal.save_invoice_b_nResult;
        }
        
        public System.Threading.Tasks.Task<PRILEVIA.SpecInvoicesServiceReference.save_invoice_b_nResponse> save_invoice_b_nAsync(PRILEVIA.SpecInvoicesServiceReference.save_invoice_b_nRequest request) {
            return base.Channel.save_invoice_b_nAsync(request);
        }
        
        public System.Data.DataTable get_invoice_n(int user_id, int invois_id, string su, string sp) {
            return base.Channel.get_invoice_n(user_id, invois_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_nAsync(int user_id, int invois_id, string su, string sp) {
            return base.Channel.get_invoice_nAsync(user_id, invois_id, su, sp);
        }
        
        public System.Data.DataTable get_invoice_desc_n(int user_id, int invois_id, string su, string sp) {
            return base.Channel.get_invoice_desc_n(user_id, invois_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_desc_nAsync(int user_id, int invois_id, string su, string sp) {
            return base.Channel.get_invoice_desc_nAsync(user_id, invois_id, su, sp);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.SpecInvoicesServiceReference.save_invoice_desc_nResponse PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap.save_invoice_desc_n(PRILEVIA.SpecInvoicesServiceReference.save_invoice_desc_nRequest request) {
            return base.Channel.save_invoice_desc_n(request);
        }
        
        public bool save_invoice_desc_n(int user_id, ref int id, string su, string sp, int p_inv_id, string p_goods, string p_g_unit, decimal p_g_number, decimal p_un_price, decimal p_drg_amount, decimal p_aqcizi_amount, int p_user_id, string p_aqcizi_id, decimal p_aqcizi_rate, decimal p_dgg_rate, decimal p_g_number_alt, int p_good_id, int p_drg_type) {
            PRILEVIA.SpecInvoicesServiceReference.save_invoice_desc_nRequest inValue = new PRILEVIA.SpecInvoicesServiceReference.save_invoice_desc_nRequest();
            inValue.user_id = user_id;
            inValue.id = id;
            inValue.su = su;
            inValue.sp = sp;
            inValue.p_inv_id = p_inv_id;
            inValue.p_goods = p_goods;
            inValue.p_g_unit = p_g_unit;
            inValue.p_g_number = p_g_number;
            inValue.p_un_price = p_un_price;
            inValue.p_drg_amount = p_drg_amount;
            inValue.p_aqcizi_amount = p_aqcizi_amount;
            inValue.p_user_id = p_user_id;
            inValue.p_aqcizi_id = p_aqcizi_id;
            inValue.p_aqcizi_rate = p_aqcizi_rate;
            inValue.p_dgg_rate = p_dgg_rate;
            inValue.p_g_number_alt = p_g_number_alt;
            inValue.p_good_id = p_good_id;
            inValue.p_drg_type = p_drg_type;
            PRILEVIA.SpecInvoicesServiceReference.save_invoice_desc_nResponse retVal = ((PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap)(this)).save_invoice_desc_n(inValue);
            id = retVal.id;
            return retVal.save_invoice_desc_nResult;
        }
        
        public System.Threading.Tasks.Task<PRILEVIA.SpecInvoicesServiceReference.save_invoice_desc_nResponse> save_invoice_desc_nAsync(PRILEVIA.SpecInvoicesServiceReference.save_invoice_desc_nRequest request) {
            return base.Channel.save_invoice_desc_nAsync(request);
        }
        
        public bool delete_invoice_desc(int user_id, int id, int inv_id, string su, string sp) {
            return base.Channel.delete_invoice_desc(user_id, id, inv_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<bool> delete_invoice_descAsync(int user_id, int id, int inv_id, string su, string sp) {
            return base.Channel.delete_invoice_descAsync(user_id, id, inv_id, su, sp);
        }
        
        public bool change_invoice_status_n(int user_id, int inv_id, int status, string su, string sp) {
            return base.Channel.change_invoice_status_n(user_id, inv_id, status, su, sp);
        }
        
        public System.Threading.Tasks.Task<bool> change_invoice_status_nAsync(int user_id, int inv_id, int status, string su, string sp) {
            return base.Channel.change_invoice_status_nAsync(user_id, inv_id, status, su, sp);
        }
        
        public bool acsept_invoice_status_n(int user_id, int inv_id, int status, string su, string sp) {
            return base.Channel.acsept_invoice_status_n(user_id, inv_id, status, su, sp);
        }
        
        public System.Threading.Tasks.Task<bool> acsept_invoice_status_nAsync(int user_id, int inv_id, int status, string su, string sp) {
            return base.Channel.acsept_invoice_status_nAsync(user_id, inv_id, status, su, sp);
        }
        
        public bool ref_invoice_status_n(int user_id, int inv_id, string ref_text, string su, string sp) {
            return base.Channel.ref_invoice_status_n(user_id, inv_id, ref_text, su, sp);
        }
        
        public System.Threading.Tasks.Task<bool> ref_invoice_status_nAsync(int user_id, int inv_id, string ref_text, string su, string sp) {
            return base.Channel.ref_invoice_status_nAsync(user_id, inv_id, ref_text, su, sp);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.SpecInvoicesServiceReference.k_invoice_nResponse PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap.k_invoice_n(PRILEVIA.SpecInvoicesServiceReference.k_invoice_nRequest request) {
            return base.Channel.k_invoice_n(request);
        }
        
        public bool k_invoice_n(int user_id, int inv_id, int k_type, string su, string sp, out int k_id) {
            PRILEVIA.SpecInvoicesServiceReference.k_invoice_nRequest inValue = new PRILEVIA.SpecInvoicesServiceReference.k_invoice_nRequest();
            inValue.user_id = user_id;
            inValue.inv_id = inv_id;
            inValue.k_type = k_type;
            inValue.su = su;
            inValue.sp = sp;
            PRILEVIA.SpecInvoicesServiceReference.k_invoice_nResponse retVal = ((PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap)(this)).k_invoice_n(inValue);
            k_id = retVal.k_id;
            return retVal.k_invoice_nResult;
        }
        
        public System.Threading.Tasks.Task<PRILEVIA.SpecInvoicesServiceReference.k_invoice_nResponse> k_invoice_nAsync(PRILEVIA.SpecInvoicesServiceReference.k_invoice_nRequest request) {
            return base.Channel.k_invoice_nAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.SpecInvoicesServiceReference.get_makoreqtirebeliResponse PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap.get_makoreqtirebeli(PRILEVIA.SpecInvoicesServiceReference.get_makoreqtirebeliRequest request) {
            return base.Channel.get_makoreqtirebeli(request);
        }
        
        public bool get_makoreqtirebeli(int user_id, int inv_id, string su, string sp, out int k_id) {
            PRILEVIA.SpecInvoicesServiceReference.get_makoreqtirebeliRequest inValue = new PRILEVIA.SpecInvoicesServiceReference.get_makoreqtirebeliRequest();
            inValue.user_id = user_id;
            inValue.inv_id = inv_id;
            inValue.su = su;
            inValue.sp = sp;
            PRILEVIA.SpecInvoicesServiceReference.get_makoreqtirebeliResponse retVal = ((PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap)(this)).get_makoreqtirebeli(inValue);
            k_id = retVal.k_id;
            return retVal.get_makoreqtirebeliResult;
        }
        
        public System.Threading.Tasks.Task<PRILEVIA.SpecInvoicesServiceReference.get_makoreqtirebeliResponse> get_makoreqtirebeliAsync(PRILEVIA.SpecInvoicesServiceReference.get_makoreqtirebeliRequest request) {
            return base.Channel.get_makoreqtirebeliAsync(request);
        }
        
        public System.Data.DataTable get_seller_invoices_n(int user_id, int un_id, System.DateTime s_dt, System.DateTime e_dt, System.DateTime op_s_dt, System.DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, string su, string sp) {
            return base.Channel.get_seller_invoices_n(user_id, un_id, s_dt, e_dt, op_s_dt, op_e_dt, invoice_no, sa_ident_no, desc, doc_mos_nom, su, sp);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> get_seller_invoices_nAsync(int user_id, int un_id, System.DateTime s_dt, System.DateTime e_dt, System.DateTime op_s_dt, System.DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, string su, string sp) {
            return base.Channel.get_seller_invoices_nAsync(user_id, un_id, s_dt, e_dt, op_s_dt, op_e_dt, invoice_no, sa_ident_no, desc, doc_mos_nom, su, sp);
        }
        
        public System.Data.DataTable get_buyer_invoices_n(int user_id, int un_id, System.DateTime s_dt, System.DateTime e_dt, System.DateTime op_s_dt, System.DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, string su, string sp) {
            return base.Channel.get_buyer_invoices_n(user_id, un_id, s_dt, e_dt, op_s_dt, op_e_dt, invoice_no, sa_ident_no, desc, doc_mos_nom, su, sp);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> get_buyer_invoices_nAsync(int user_id, int un_id, System.DateTime s_dt, System.DateTime e_dt, System.DateTime op_s_dt, System.DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, string su, string sp) {
            return base.Channel.get_buyer_invoices_nAsync(user_id, un_id, s_dt, e_dt, op_s_dt, op_e_dt, invoice_no, sa_ident_no, desc, doc_mos_nom, su, sp);
        }
        
        public System.Data.DataTable get_invoice_numbers(int user_id, int un_id, string v_invoice_n, int v_count, string su, string sp) {
            return base.Channel.get_invoice_numbers(user_id, un_id, v_invoice_n, v_count, su, sp);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_numbersAsync(int user_id, int un_id, string v_invoice_n, int v_count, string su, string sp) {
            return base.Channel.get_invoice_numbersAsync(user_id, un_id, v_invoice_n, v_count, su, sp);
        }
        
        public System.Data.DataTable get_invoice_tins(int user_id, int un_id, string v_invoice_t, int v_count, string su, string sp) {
            return base.Channel.get_invoice_tins(user_id, un_id, v_invoice_t, v_count, su, sp);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_tinsAsync(int user_id, int un_id, string v_invoice_t, int v_count, string su, string sp) {
            return base.Channel.get_invoice_tinsAsync(user_id, un_id, v_invoice_t, v_count, su, sp);
        }
        
        public System.Data.DataTable get_invoice_d(int user_id, int un_id, string v_invoice_d, int v_count, string su, string sp) {
            return base.Channel.get_invoice_d(user_id, un_id, v_invoice_d, v_count, su, sp);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_dAsync(int user_id, int un_id, string v_invoice_d, int v_count, string su, string sp) {
            return base.Channel.get_invoice_dAsync(user_id, un_id, v_invoice_d, v_count, su, sp);
        }
        
        public System.Data.DataTable get_seller_invoices_r_n(int user_id, int un_id, int status, string su, string sp) {
            return base.Channel.get_seller_invoices_r_n(user_id, un_id, status, su, sp);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> get_seller_invoices_r_nAsync(int user_id, int un_id, int status, string su, string sp) {
            return base.Channel.get_seller_invoices_r_nAsync(user_id, un_id, status, su, sp);
        }
        
        public System.Data.DataTable get_buyer_invoices_r_n(int user_id, int un_id, int status, string su, string sp) {
            return base.Channel.get_buyer_invoices_r_n(user_id, un_id, status, su, sp);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> get_buyer_invoices_r_nAsync(int user_id, int un_id, int status, string su, string sp) {
            return base.Channel.get_buyer_invoices_r_nAsync(user_id, un_id, status, su, sp);
        }
        
        public System.Data.DataTable print_invoices(int user_id, int inv_id, string su, string sp) {
            return base.Channel.print_invoices(user_id, inv_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> print_invoicesAsync(int user_id, int inv_id, string su, string sp) {
            return base.Channel.print_invoicesAsync(user_id, inv_id, su, sp);
        }
        
        public bool add_inv_to_decl_n(int user_id, int seq_num, int inv_id, string su, string sp) {
            return base.Channel.add_inv_to_decl_n(user_id, seq_num, inv_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<bool> add_inv_to_decl_nAsync(int user_id, int seq_num, int inv_id, string su, string sp) {
            return base.Channel.add_inv_to_decl_nAsync(user_id, seq_num, inv_id, su, sp);
        }
        
        public bool save_invoice_request(int inv_id, int user_id, int bayer_un_id, int seller_un_id, string overhead_no, System.DateTime dt, string notes, string su, string sp) {
            return base.Channel.save_invoice_request(inv_id, user_id, bayer_un_id, seller_un_id, overhead_no, dt, notes, su, sp);
        }
        
        public System.Threading.Tasks.Task<bool> save_invoice_requestAsync(int inv_id, int user_id, int bayer_un_id, int seller_un_id, string overhead_no, System.DateTime dt, string notes, string su, string sp) {
            return base.Channel.save_invoice_requestAsync(inv_id, user_id, bayer_un_id, seller_un_id, overhead_no, dt, notes, su, sp);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.SpecInvoicesServiceReference.get_seller_filter_countResponse PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap.get_seller_filter_count(PRILEVIA.SpecInvoicesServiceReference.get_seller_filter_countRequest request) {
            return base.Channel.get_seller_filter_count(request);
        }
        
        public bool get_seller_filter_count(int un_id, int user_id, string su, string sp, out int st_0, out int st_1, out int st_4, out int st_5, out int st_6, out int st_2, out int st_3, out int st_7, out int st_8, out int st_t) {
            PRILEVIA.SpecInvoicesServiceReference.get_seller_filter_countRequest inValue = new PRILEVIA.SpecInvoicesServiceReference.get_seller_filter_countRequest();
            inValue.un_id = un_id;
            inValue.user_id = user_id;
            inValue.su = su;
            inValue.sp = sp;
            PRILEVIA.SpecInvoicesServiceReference.get_seller_filter_countResponse retVal = ((PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap)(this)).get_seller_filter_count(inValue);
            st_0 = retVal.st_0;
            st_1 = retVal.st_1;
            st_4 = retVal.st_4;
            st_5 = retVal.st_5;
            st_6 = retVal.st_6;
            st_2 = retVal.st_2;
            st_3 = retVal.st_3;
            st_7 = retVal.st_7;
            st_8 = retVal.st_8;
            st_t = retVal.st_t;
            return retVal.get_seller_filter_countResult;
        }
        
        public System.Threading.Tasks.Task<PRILEVIA.SpecInvoicesServiceReference.get_seller_filter_countResponse> get_seller_filter_countAsync(PRILEVIA.SpecInvoicesServiceReference.get_seller_filter_countRequest request) {
            return base.Channel.get_seller_filter_countAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.SpecInvoicesServiceReference.get_buyer_filter_countResponse PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap.get_buyer_filter_count(PRILEVIA.SpecInvoicesServiceReference.get_buyer_filter_countRequest request) {
            return base.Channel.get_buyer_filter_count(request);
        }
        
        public bool get_buyer_filter_count(int un_id, int user_id, string su, string sp, out int st_1, out int st_5, out int st_6, out int st_2, out int st_3, out int st_7, out int st_8) {
            PRILEVIA.SpecInvoicesServiceReference.get_buyer_filter_countRequest inValue = new PRILEVIA.SpecInvoicesServiceReference.get_buyer_filter_countRequest();
            inValue.un_id = un_id;
            inValue.user_id = user_id;
            inValue.su = su;
            inValue.sp = sp;
            PRILEVIA.SpecInvoicesServiceReference.get_buyer_filter_countResponse retVal = ((PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap)(this)).get_buyer_filter_count(inValue);
            st_1 = retVal.st_1;
            st_5 = retVal.st_5;
            st_6 = retVal.st_6;
            st_2 = retVal.st_2;
            st_3 = retVal.st_3;
            st_7 = retVal.st_7;
            st_8 = retVal.st_8;
            return retVal.get_buyer_filter_countResult;
        }
        
        public System.Threading.Tasks.Task<PRILEVIA.SpecInvoicesServiceReference.get_buyer_filter_countResponse> get_buyer_filter_countAsync(PRILEVIA.SpecInvoicesServiceReference.get_buyer_filter_countRequest request) {
            return base.Channel.get_buyer_filter_countAsync(request);
        }
        
        public System.Data.DataTable get_v_org_objects_by_un_id_n(int p_un_id, int user_id, int invoiceType, string su, string sp) {
            return base.Channel.get_v_org_objects_by_un_id_n(p_un_id, user_id, invoiceType, su, sp);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> get_v_org_objects_by_un_id_nAsync(int p_un_id, int user_id, int invoiceType, string su, string sp) {
            return base.Channel.get_v_org_objects_by_un_id_nAsync(p_un_id, user_id, invoiceType, su, sp);
        }
        
        public System.Data.DataTable get_rs_org_objects(int user_id, string su, string sp) {
            return base.Channel.get_rs_org_objects(user_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> get_rs_org_objectsAsync(int user_id, string su, string sp) {
            return base.Channel.get_rs_org_objectsAsync(user_id, su, sp);
        }
        
        public string get_v_org_object_address(string p_ob_ident_no, int user_id, string su, string sp) {
            return base.Channel.get_v_org_object_address(p_ob_ident_no, user_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<string> get_v_org_object_addressAsync(string p_ob_ident_no, int user_id, string su, string sp) {
            return base.Channel.get_v_org_object_addressAsync(p_ob_ident_no, user_id, su, sp);
        }
        
        public System.Data.DataTable get_spec_products_n(string p_like, int p_un_id, string p_series, int user_id, string su, string sp) {
            return base.Channel.get_spec_products_n(p_like, p_un_id, p_series, user_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> get_spec_products_nAsync(string p_like, int p_un_id, string p_series, int user_id, string su, string sp) {
            return base.Channel.get_spec_products_nAsync(p_like, p_un_id, p_series, user_id, su, sp);
        }
        
        public System.Data.DataTable get_spec_product_by_id(int p_id, int p_un_id, string p_series, int user_id, string su, string sp) {
            return base.Channel.get_spec_product_by_id(p_id, p_un_id, p_series, user_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> get_spec_product_by_idAsync(int p_id, int p_un_id, string p_series, int user_id, string su, string sp) {
            return base.Channel.get_spec_product_by_idAsync(p_id, p_un_id, p_series, user_id, su, sp);
        }
        
        public bool check_spec_users(int user_id, string su, string sp) {
            return base.Channel.check_spec_users(user_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<bool> check_spec_usersAsync(int user_id, string su, string sp) {
            return base.Channel.check_spec_usersAsync(user_id, su, sp);
        }
        
        public string get_piradi_nomeri(string p_pirnom, int user_id, string su, string sp) {
            return base.Channel.get_piradi_nomeri(p_pirnom, user_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<string> get_piradi_nomeriAsync(string p_pirnom, int user_id, string su, string sp) {
            return base.Channel.get_piradi_nomeriAsync(p_pirnom, user_id, su, sp);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.SpecInvoicesServiceReference.start_transport_new_nResponse PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap.start_transport_new_n(PRILEVIA.SpecInvoicesServiceReference.start_transport_new_nRequest request) {
            return base.Channel.start_transport_new_n(request);
        }
        
        public System.Nullable<System.DateTime> start_transport_new_n(int p_id, System.DateTime p_tr_date, int user_id, string su, string sp) {
            PRILEVIA.SpecInvoicesServiceReference.start_transport_new_nRequest inValue = new PRILEVIA.SpecInvoicesServiceReference.start_transport_new_nRequest();
            inValue.p_id = p_id;
            inValue.p_tr_date = p_tr_date;
            inValue.user_id = user_id;
            inValue.su = su;
            inValue.sp = sp;
            PRILEVIA.SpecInvoicesServiceReference.start_transport_new_nResponse retVal = ((PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap)(this)).start_transport_new_n(inValue);
            return retVal.start_transport_new_nResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.SpecInvoicesServiceReference.start_transport_new_nResponse> PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap.start_transport_new_nAsync(PRILEVIA.SpecInvoicesServiceReference.start_transport_new_nRequest request) {
            return base.Channel.start_transport_new_nAsync(request);
        }
        
        public System.Threading.Tasks.Task<PRILEVIA.SpecInvoicesServiceReference.start_transport_new_nResponse> start_transport_new_nAsync(int p_id, System.DateTime p_tr_date, int user_id, string su, string sp) {
            PRILEVIA.SpecInvoicesServiceReference.start_transport_new_nRequest inValue = new PRILEVIA.SpecInvoicesServiceReference.start_transport_new_nRequest();
            inValue.p_id = p_id;
            inValue.p_tr_date = p_tr_date;
            inValue.user_id = user_id;
            inValue.su = su;
            inValue.sp = sp;
            return ((PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap)(this)).start_transport_new_nAsync(inValue);
        }
        
        public void gauqmebis_mizezi_n(int p_id, string p_reason, int user_id, string su, string sp) {
            base.Channel.gauqmebis_mizezi_n(p_id, p_reason, user_id, su, sp);
        }
        
        public System.Threading.Tasks.Task gauqmebis_mizezi_nAsync(int p_id, string p_reason, int user_id, string su, string sp) {
            return base.Channel.gauqmebis_mizezi_nAsync(p_id, p_reason, user_id, su, sp);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssd_nResponse PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap.add_spec_invoices_ssd_n(PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssd_nRequest request) {
            return base.Channel.add_spec_invoices_ssd_n(request);
        }
        
        public int add_spec_invoices_ssd_n(int p_seller_un_id, int p_inv_id, string p_ssd_n, System.Nullable<System.DateTime> p_ssd_date, int user_id, string su, string sp) {
            PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssd_nRequest inValue = new PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssd_nRequest();
            inValue.p_seller_un_id = p_seller_un_id;
            inValue.p_inv_id = p_inv_id;
            inValue.p_ssd_n = p_ssd_n;
            inValue.p_ssd_date = p_ssd_date;
            inValue.user_id = user_id;
            inValue.su = su;
            inValue.sp = sp;
            PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssd_nResponse retVal = ((PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap)(this)).add_spec_invoices_ssd_n(inValue);
            return retVal.add_spec_invoices_ssd_nResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssd_nResponse> PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap.add_spec_invoices_ssd_nAsync(PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssd_nRequest request) {
            return base.Channel.add_spec_invoices_ssd_nAsync(request);
        }
        
        public System.Threading.Tasks.Task<PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssd_nResponse> add_spec_invoices_ssd_nAsync(int p_seller_un_id, int p_inv_id, string p_ssd_n, System.Nullable<System.DateTime> p_ssd_date, int user_id, string su, string sp) {
            PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssd_nRequest inValue = new PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssd_nRequest();
            inValue.p_seller_un_id = p_seller_un_id;
            inValue.p_inv_id = p_inv_id;
            inValue.p_ssd_n = p_ssd_n;
            inValue.p_ssd_date = p_ssd_date;
            inValue.user_id = user_id;
            inValue.su = su;
            inValue.sp = sp;
            return ((PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap)(this)).add_spec_invoices_ssd_nAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssaf_nResponse PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap.add_spec_invoices_ssaf_n(PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssaf_nRequest request) {
            return base.Channel.add_spec_invoices_ssaf_n(request);
        }
        
        public int add_spec_invoices_ssaf_n(int p_seller_un_id, int p_inv_id, string p_ssd_n, System.Nullable<System.DateTime> p_ssd_date, int user_id, string su, string sp) {
            PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssaf_nRequest inValue = new PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssaf_nRequest();
            inValue.p_seller_un_id = p_seller_un_id;
            inValue.p_inv_id = p_inv_id;
            inValue.p_ssd_n = p_ssd_n;
            inValue.p_ssd_date = p_ssd_date;
            inValue.user_id = user_id;
            inValue.su = su;
            inValue.sp = sp;
            PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssaf_nResponse retVal = ((PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap)(this)).add_spec_invoices_ssaf_n(inValue);
            return retVal.add_spec_invoices_ssaf_nResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssaf_nResponse> PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap.add_spec_invoices_ssaf_nAsync(PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssaf_nRequest request) {
            return base.Channel.add_spec_invoices_ssaf_nAsync(request);
        }
        
        public System.Threading.Tasks.Task<PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssaf_nResponse> add_spec_invoices_ssaf_nAsync(int p_seller_un_id, int p_inv_id, string p_ssd_n, System.Nullable<System.DateTime> p_ssd_date, int user_id, string su, string sp) {
            PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssaf_nRequest inValue = new PRILEVIA.SpecInvoicesServiceReference.add_spec_invoices_ssaf_nRequest();
            inValue.p_seller_un_id = p_seller_un_id;
            inValue.p_inv_id = p_inv_id;
            inValue.p_ssd_n = p_ssd_n;
            inValue.p_ssd_date = p_ssd_date;
            inValue.user_id = user_id;
            inValue.su = su;
            inValue.sp = sp;
            return ((PRILEVIA.SpecInvoicesServiceReference.SpecInvoicesServiceSoap)(this)).add_spec_invoices_ssaf_nAsync(inValue);
        }
        
        public int del_spec_invoices_ssd(int p_seller_un_id, int p_inv_id, int p_id, int user_id, string su, string sp) {
            return base.Channel.del_spec_invoices_ssd(p_seller_un_id, p_inv_id, p_id, user_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<int> del_spec_invoices_ssdAsync(int p_seller_un_id, int p_inv_id, int p_id, int user_id, string su, string sp) {
            return base.Channel.del_spec_invoices_ssdAsync(p_seller_un_id, p_inv_id, p_id, user_id, su, sp);
        }
        
        public int del_spec_invoices_ssaf(int p_seller_un_id, int p_inv_id, int p_id, int user_id, string su, string sp) {
            return base.Channel.del_spec_invoices_ssaf(p_seller_un_id, p_inv_id, p_id, user_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<int> del_spec_invoices_ssafAsync(int p_seller_un_id, int p_inv_id, int p_id, int user_id, string su, string sp) {
            return base.Channel.del_spec_invoices_ssafAsync(p_seller_un_id, p_inv_id, p_id, user_id, su, sp);
        }
        
        public System.Data.DataTable get_spec_ssds_n(int p_un_id, int p_inv_id, int user_id, string su, string sp) {
            return base.Channel.get_spec_ssds_n(p_un_id, p_inv_id, user_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> get_spec_ssds_nAsync(int p_un_id, int p_inv_id, int user_id, string su, string sp) {
            return base.Channel.get_spec_ssds_nAsync(p_un_id, p_inv_id, user_id, su, sp);
        }
        
        public System.Data.DataTable get_spec_ssafs_n(int p_un_id, int p_inv_id, int user_id, string su, string sp) {
            return base.Channel.get_spec_ssafs_n(p_un_id, p_inv_id, user_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> get_spec_ssafs_nAsync(int p_un_id, int p_inv_id, int user_id, string su, string sp) {
            return base.Channel.get_spec_ssafs_nAsync(p_un_id, p_inv_id, user_id, su, sp);
        }
        
        public int correct_transport_mark(int p_id, int p_seller_un_id, string p_transport_mark, int user_id, string su, string sp) {
            return base.Channel.correct_transport_mark(p_id, p_seller_un_id, p_transport_mark, user_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<int> correct_transport_markAsync(int p_id, int p_seller_un_id, string p_transport_mark, int user_id, string su, string sp) {
            return base.Channel.correct_transport_markAsync(p_id, p_seller_un_id, p_transport_mark, user_id, su, sp);
        }
        
        public int correct_driver_info(int p_id, int p_seller_un_id, string p_driver_info, string p_driver_no, int p_driver_is_geo, int user_id, string su, string sp) {
            return base.Channel.correct_driver_info(p_id, p_seller_un_id, p_driver_info, p_driver_no, p_driver_is_geo, user_id, su, sp);
        }
        
        public System.Threading.Tasks.Task<int> correct_driver_infoAsync(int p_id, int p_seller_un_id, string p_driver_info, string p_driver_no, int p_driver_is_geo, int user_id, string su, string sp) {
            return base.Channel.correct_driver_infoAsync(p_id, p_seller_un_id, p_driver_info, p_driver_no, p_driver_is_geo, user_id, su, sp);
        }
    }
}
