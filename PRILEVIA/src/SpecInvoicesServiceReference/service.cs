namespace PRILEVIA.SpecInvoicesServiceReference {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="chek_in", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class chek_inRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string sp;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string log_text;
        
        public chek_inRequest() {
        }
        
        public chek_inRequest(string su, string sp, int user_id, string log_text) {
            this.su = su;
            this.sp = sp;
            this.user_id = user_id;
            this.log_text = log_text;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="chek_inResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class chek_inResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool chek_inResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int sui;
        
        public chek_inResponse() {
        }
        
        public chek_inResponse(bool chek_inResult, int sui) {
            this.chek_inResult = chek_inResult;
            this.sui = sui;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="save_invoice_b_n", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class save_invoice_b_nRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int invois_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.DateTime p_OPERATION_DT;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public int p_SELLER_UN_ID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int p_BUYER_UN_ID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string p_SSD_N;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string p_SSAF_N;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> p_CALC_DATE;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public string p_K_SSAF_N;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> p_TR_ST_DATE;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=9)]
        public string p_OIL_ST_ADDRESS;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=10)]
        public string p_OIL_ST_N;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=11)]
        public string p_OIL_FN_ADDRESS;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=12)]
        public string p_OIL_FN_N;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=13)]
        public string p_TRANSPORT_TYPE;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=14)]
        public string p_TRANSPORT_MARK;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=15)]
        public string p_DRIVER_INFO;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=16)]
        public string p_CARRIER_INFO;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=17)]
        public string p_CARRIE_S_NO;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=18)]
        public int p_USER_ID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=19)]
        public int p_S_USER_ID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=20)]
        public int p_B_S_USER_ID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=21)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> p_SSD_DATE;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=22)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> p_SSAF_DATE;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=23)]
        public int p_PAY_TYPE;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=24)]
        public string p_SELLER_PHONE;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=25)]
        public string p_BUYER_PHONE;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=26)]
        public string p_driver_no;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=27)]
        public string p_SSAF_ALT_NUMBER;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=28)]
        public string p_SSAF_ALT_TYPE;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=29)]
        public string p_SSD_ALT_NUMBER;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=30)]
        public string p_SSD_ALT_TYPE;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=31)]
        public int p_SSAF_ALT_STATUS;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=32)]
        public int p_SSD_ALT_STATUS;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=33)]
        public int p_driver_is_geo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=34)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=35)]
        public int invoiceType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=36)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=37)]
        public string sp;
        
        public save_invoice_b_nRequest() {
        }
        
        public save_invoice_b_nRequest(
                    int invois_id, 
                    System.DateTime p_OPERATION_DT, 
                    int p_SELLER_UN_ID, 
                    int p_BUYER_UN_ID, 
                    string p_SSD_N, 
                    string p_SSAF_N, 
                    System.Nullable<System.DateTime> p_CALC_DATE, 
                    string p_K_SSAF_N, 
                    System.Nullable<System.DateTime> p_TR_ST_DATE, 
                    string p_OIL_ST_ADDRESS, 
                    string p_OIL_ST_N, 
                    string p_OIL_FN_ADDRESS, 
                    string p_OIL_FN_N, 
                    string p_TRANSPORT_TYPE, 
                    string p_TRANSPORT_MARK, 
                    string p_DRIVER_INFO, 
                    string p_CARRIER_INFO, 
                    string p_CARRIE_S_NO, 
                    int p_USER_ID, 
                    int p_S_USER_ID, 
                    int p_B_S_USER_ID, 
                    System.Nullable<System.DateTime> p_SSD_DATE, 
                    System.Nullable<System.DateTime> p_SSAF_DATE, 
                    int p_PAY_TYPE, 
                    string p_SELLER_PHONE, 
                    string p_BUYER_PHONE, 
                    string p_driver_no, 
                    string p_SSAF_ALT_NUMBER, 
                    string p_SSAF_ALT_TYPE, 
                    string p_SSD_ALT_NUMBER, 
                    string p_SSD_ALT_TYPE, 
                    int p_SSAF_ALT_STATUS, 
                    int p_SSD_ALT_STATUS, 
                    int p_driver_is_geo, 
                    int user_id, 
                    int invoiceType, 
                    string su, 
                    string sp) {
            this.invois_id = invois_id;
            this.p_OPERATION_DT = p_OPERATION_DT;
            this.p_SELLER_UN_ID = p_SELLER_UN_ID;
            this.p_BUYER_UN_ID = p_BUYER_UN_ID;
            this.p_SSD_N = p_SSD_N;
            this.p_SSAF_N = p_SSAF_N;
            this.p_CALC_DATE = p_CALC_DATE;
            this.p_K_SSAF_N = p_K_SSAF_N;
            this.p_TR_ST_DATE = p_TR_ST_DATE;
            this.p_OIL_ST_ADDRESS = p_OIL_ST_ADDRESS;
            this.p_OIL_ST_N = p_OIL_ST_N;
            this.p_OIL_FN_ADDRESS = p_OIL_FN_ADDRESS;
            this.p_OIL_FN_N = p_OIL_FN_N;
            this.p_TRANSPORT_TYPE = p_TRANSPORT_TYPE;
            this.p_TRANSPORT_MARK = p_TRANSPORT_MARK;
            this.p_DRIVER_INFO = p_DRIVER_INFO;
            this.p_CARRIER_INFO = p_CARRIER_INFO;
            this.p_CARRIE_S_NO = p_CARRIE_S_NO;
            this.p_USER_ID = p_USER_ID;
            this.p_S_USER_ID = p_S_USER_ID;
            this.p_B_S_USER_ID = p_B_S_USER_ID;
            this.p_SSD_DATE = p_SSD_DATE;
            this.p_SSAF_DATE = p_SSAF_DATE;
            this.p_PAY_TYPE = p_PAY_TYPE;
            this.p_SELLER_PHONE = p_SELLER_PHONE;
            this.p_BUYER_PHONE = p_BUYER_PHONE;
            this.p_driver_no = p_driver_no;
            this.p_SSAF_ALT_NUMBER = p_SSAF_ALT_NUMBER;
            this.p_SSAF_ALT_TYPE = p_SSAF_ALT_TYPE;
            this.p_SSD_ALT_NUMBER = p_SSD_ALT_NUMBER;
            this.p_SSD_ALT_TYPE = p_SSD_ALT_TYPE;
            this.p_SSAF_ALT_STATUS = p_SSAF_ALT_STATUS;
            this.p_SSD_ALT_STATUS = p_SSD_ALT_STATUS;
            this.p_driver_is_geo = p_driver_is_geo;
            this.user_id = user_id;
            this.invoiceType = invoiceType;
            this.su = su;
            this.sp = sp;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="save_invoice_b_nResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class save_invoice_b_nResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool save_invoice_b_nResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int invois_id;
        
        public save_invoice_b_nResponse() {
        }
        
        public save_invoice_b_nResponse(bool save_invoice_b_nResult, int invois_id) {
            this.save_invoice_b_nResult = save_invoice_b_nResult;
            this.invois_id = invois_id;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="save_invoice_desc_n", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class save_invoice_desc_nRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string sp;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int p_inv_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string p_goods;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public string p_g_unit;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public decimal p_g_number;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public decimal p_un_price;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=9)]
        public decimal p_drg_amount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=10)]
        public decimal p_aqcizi_amount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=11)]
        public int p_user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=12)]
        public string p_aqcizi_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=13)]
        public decimal p_aqcizi_rate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=14)]
        public decimal p_dgg_rate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=15)]
        public decimal p_g_number_alt;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=16)]
        public int p_good_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=17)]
        public int p_drg_type;
        
        public save_invoice_desc_nRequest() {
        }
        
        public save_invoice_desc_nRequest(
                    int user_id, 
                    int id, 
                    string su, 
                    string sp, 
                    int p_inv_id, 
                    string p_goods, 
                    string p_g_unit, 
                    decimal p_g_number, 
                    decimal p_un_price, 
                    decimal p_drg_amount, 
                    decimal p_aqcizi_amount, 
                    int p_user_id, 
                    string p_aqcizi_id, 
                    decimal p_aqcizi_rate, 
                    decimal p_dgg_rate, 
                    decimal p_g_number_alt, 
                    int p_good_id, 
                    int p_drg_type) {
            this.user_id = user_id;
            this.id = id;
            this.su = su;
            this.sp = sp;
            this.p_inv_id = p_inv_id;
            this.p_goods = p_goods;
            this.p_g_unit = p_g_unit;
            this.p_g_number = p_g_number;
            this.p_un_price = p_un_price;
            this.p_drg_amount = p_drg_amount;
            this.p_aqcizi_amount = p_aqcizi_amount;
            this.p_user_id = p_user_id;
            this.p_aqcizi_id = p_aqcizi_id;
            this.p_aqcizi_rate = p_aqcizi_rate;
            this.p_dgg_rate = p_dgg_rate;
            this.p_g_number_alt = p_g_number_alt;
            this.p_good_id = p_good_id;
            this.p_drg_type = p_drg_type;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="save_invoice_desc_nResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class save_invoice_desc_nResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool save_invoice_desc_nResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int id;
        
        public save_invoice_desc_nResponse() {
        }
        
        public save_invoice_desc_nResponse(bool save_invoice_desc_nResult, int id) {
            this.save_invoice_desc_nResult = save_invoice_desc_nResult;
            this.id = id;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="k_invoice_n", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class k_invoice_nRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int inv_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public int k_type;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string sp;
        
        public k_invoice_nRequest() {
        }
        
        public k_invoice_nRequest(int user_id, int inv_id, int k_type, string su, string sp) {
            this.user_id = user_id;
            this.inv_id = inv_id;
            this.k_type = k_type;
            this.su = su;
            this.sp = sp;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="k_invoice_nResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class k_invoice_nResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool k_invoice_nResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int k_id;
        
        public k_invoice_nResponse() {
        }
        
        public k_invoice_nResponse(bool k_invoice_nResult, int k_id) {
            this.k_invoice_nResult = k_invoice_nResult;
            this.k_id = k_id;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="get_makoreqtirebeli", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class get_makoreqtirebeliRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int inv_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string sp;
        
        public get_makoreqtirebeliRequest() {
        }
        
        public get_makoreqtirebeliRequest(int user_id, int inv_id, string su, string sp) {
            this.user_id = user_id;
            this.inv_id = inv_id;
            this.su = su;
            this.sp = sp;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="get_makoreqtirebeliResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class get_makoreqtirebeliResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool get_makoreqtirebeliResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int k_id;
        
        public get_makoreqtirebeliResponse() {
        }
        
        public get_makoreqtirebeliResponse(bool get_makoreqtirebeliResult, int k_id) {
            this.get_makoreqtirebeliResult = get_makoreqtirebeliResult;
            this.k_id = k_id;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="get_seller_filter_count", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class get_seller_filter_countRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int un_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string sp;
        
        public get_seller_filter_countRequest() {
        }
        
        public get_seller_filter_countRequest(int un_id, int user_id, string su, string sp) {
            this.un_id = un_id;
            this.user_id = user_id;
            this.su = su;
            this.sp = sp;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="get_seller_filter_countResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class get_seller_filter_countResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool get_seller_filter_countResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int st_0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public int st_1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int st_4;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int st_5;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public int st_6;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public int st_2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public int st_3;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public int st_7;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=9)]
        public int st_8;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=10)]
        public int st_t;
        
        public get_seller_filter_countResponse() {
        }
        
        public get_seller_filter_countResponse(bool get_seller_filter_countResult, int st_0, int st_1, int st_4, int st_5, int st_6, int st_2, int st_3, int st_7, int st_8, int st_t) {
            this.get_seller_filter_countResult = get_seller_filter_countResult;
            this.st_0 = st_0;
            this.st_1 = st_1;
            this.st_4 = st_4;
            this.st_5 = st_5;
            this.st_6 = st_6;
            this.st_2 = st_2;
            this.st_3 = st_3;
            this.st_7 = st_7;
            this.st_8 = st_8;
            this.st_t = st_t;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="get_buyer_filter_count", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class get_buyer_filter_countRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int un_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string sp;
        
        public get_buyer_filter_countRequest() {
        }
        
        public get_buyer_filter_countRequest(int un_id, int user_id, string su, string sp) {
            this.un_id = un_id;
            this.user_id = user_id;
            this.su = su;
            this.sp = sp;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="get_buyer_filter_countResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class get_buyer_filter_countResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool get_buyer_filter_countResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int st_1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public int st_5;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int st_6;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int st_2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public int st_3;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public int st_7;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public int st_8;
        
        public get_buyer_filter_countResponse() {
        }
        
        public get_buyer_filter_countResponse(bool get_buyer_filter_countResult, int st_1, int st_5, int st_6, int st_2, int st_3, int st_7, int st_8) {
            this.get_buyer_filter_countResult = get_buyer_filter_countResult;
            this.st_1 = st_1;
            this.st_5 = st_5;
            this.st_6 = st_6;
            this.st_2 = st_2;
            this.st_3 = st_3;
            this.st_7 = st_7;
            this.st_8 = st_8;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="start_transport_new_n", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class start_transport_new_nRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int p_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.DateTime p_tr_date;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string sp;
        
        public start_transport_new_nRequest() {
        }
        
        public start_transport_new_nRequest(int p_id, System.DateTime p_tr_date, int user_id, string su, string sp) {
            this.p_id = p_id;
            this.p_tr_date = p_tr_date;
            this.user_id = user_id;
            this.su = su;
            this.sp = sp;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="start_transport_new_nResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class start_transport_new_nResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> start_transport_new_nResult;
        
        public start_transport_new_nResponse() {
        }
        
        public start_transport_new_nResponse(System.Nullable<System.DateTime> start_transport_new_nResult) {
            this.start_transport_new_nResult = start_transport_new_nResult;
        }
    }
}
