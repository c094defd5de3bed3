namespace PRILEVIA.ntosservice
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "get_invoiceResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class get_invoiceResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public bool get_invoiceResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public string f_series;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public int f_number;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public System.DateTime operation_dt;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 4)]
        public System.DateTime reg_dt;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 5)]
        public int seller_un_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 6)]
        public int buyer_un_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 7)]
        public string overhead_no;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 8)]
        public System.DateTime overhead_dt;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 9)]
        public int status;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 10)]
        public string seq_num_s;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 11)]
        public string seq_num_b;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 12)]
        public long k_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 13)]
        public int r_un_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 14)]
        public int k_type;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 15)]
        public int b_s_user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 16)]
        public int dec_status;
        
        public get_invoiceResponse()
        {
        }
        
        public get_invoiceResponse(
                    bool get_invoiceResult, 
                    string f_series, 
                    int f_number, 
                    System.DateTime operation_dt, 
                    System.DateTime reg_dt, 
                    int seller_un_id, 
                    int buyer_un_id, 
                    string overhead_no, 
                    System.DateTime overhead_dt, 
                    int status, 
                    string seq_num_s, 
                    string seq_num_b, 
                    long k_id, 
                    int r_un_id, 
                    int k_type, 
                    int b_s_user_id, 
                    int dec_status)
        {
            this.get_invoiceResult = get_invoiceResult;
            this.f_series = f_series;
            this.f_number = f_number;
            this.operation_dt = operation_dt;
            this.reg_dt = reg_dt;
            this.seller_un_id = seller_un_id;
            this.buyer_un_id = buyer_un_id;
            this.overhead_no = overhead_no;
            this.overhead_dt = overhead_dt;
            this.status = status;
            this.seq_num_s = seq_num_s;
            this.seq_num_b = seq_num_b;
            this.k_id = k_id;
            this.r_un_id = r_un_id;
            this.k_type = k_type;
            this.b_s_user_id = b_s_user_id;
            this.dec_status = dec_status;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "save_invoice_desc", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class save_invoice_descRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public long id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public string sp;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 4)]
        public long invois_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 5)]
        public string goods;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 6)]
        public string g_unit;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 7)]
        public decimal g_number;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 8)]
        public decimal full_amount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 9)]
        public decimal drg_amount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 10)]
        public decimal aqcizi_amount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 11)]
        public int akciz_id;
        
        public save_invoice_descRequest()
        {
        }
        
        public save_invoice_descRequest(
                    int user_id, 
                    long id, 
                    string su, 
                    string sp, 
                    long invois_id, 
                    string goods, 
                    string g_unit, 
                    decimal g_number, 
                    decimal full_amount, 
                    decimal drg_amount, 
                    decimal aqcizi_amount, 
                    int akciz_id)
        {
            this.user_id = user_id;
            this.id = id;
            this.su = su;
            this.sp = sp;
            this.invois_id = invois_id;
            this.goods = goods;
            this.g_unit = g_unit;
            this.g_number = g_number;
            this.full_amount = full_amount;
            this.drg_amount = drg_amount;
            this.aqcizi_amount = aqcizi_amount;
            this.akciz_id = akciz_id;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName = "save_invoice_descResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class save_invoice_descResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public bool save_invoice_descResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public long id;
        
        public save_invoice_descResponse()
        {
        }
        
        public save_invoice_descResponse(bool save_invoice_descResult, long id)
        {
            this.save_invoice_descResult = save_invoice_descResult;
            this.id = id;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "get_un_id_from_tin", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class get_un_id_from_tinRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public string tin;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public string sp;
        
        public get_un_id_from_tinRequest()
        {
        }
        
        public get_un_id_from_tinRequest(int user_id, string tin, string su, string sp)
        {
            this.user_id = user_id;
            this.tin = tin;
            this.su = su;
            this.sp = sp;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "get_un_id_from_tinResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class get_un_id_from_tinResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public int get_un_id_from_tinResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public string name;
        
        public get_un_id_from_tinResponse()
        {
        }
        
        public get_un_id_from_tinResponse(int get_un_id_from_tinResult, string name)
        {
            this.get_un_id_from_tinResult = get_un_id_from_tinResult;
            this.name = name;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "get_tin_from_un_id", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class get_tin_from_un_idRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public int un_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public string sp;
        
        public get_tin_from_un_idRequest()
        {
        }
        
        public get_tin_from_un_idRequest(int user_id, int un_id, string su, string sp)
        {
            this.user_id = user_id;
            this.un_id = un_id;
            this.su = su;
            this.sp = sp;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "get_tin_from_un_idResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class get_tin_from_un_idResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public string get_tin_from_un_idResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public string name;
        
        public get_tin_from_un_idResponse()
        {
        }
        
        public get_tin_from_un_idResponse(string get_tin_from_un_idResult, string name)
        {
            this.get_tin_from_un_idResult = get_tin_from_un_idResult;
            this.name = name;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "k_invoice", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class k_invoiceRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public long inv_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public int k_type;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 4)]
        public string sp;
        
        public k_invoiceRequest()
        {
        }
        
        public k_invoiceRequest(int user_id, long inv_id, int k_type, string su, string sp)
        {
            this.user_id = user_id;
            this.inv_id = inv_id;
            this.k_type = k_type;
            this.su = su;
            this.sp = sp;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName = "k_invoiceResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class k_invoiceResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public bool k_invoiceResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public long k_id;
        
        public k_invoiceResponse()
        {
        }
        
        public k_invoiceResponse(bool k_invoiceResult, long k_id)
        {
            this.k_invoiceResult = k_invoiceResult;
            this.k_id = k_id;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "g_invoice", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class g_invoiceRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public long inv_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public string sp;
        
        public g_invoiceRequest()
        {
        }
        
        public g_invoiceRequest(int user_id, long inv_id, string su, string sp)
        {
            this.user_id = user_id;
            this.inv_id = inv_id;
            this.su = su;
            this.sp = sp;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName = "g_invoiceResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class g_invoiceResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public bool g_invoiceResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public long k_id;
        
        public g_invoiceResponse()
        {
        }
        
        public g_invoiceResponse(bool g_invoiceResult, long k_id)
        {
            this.g_invoiceResult = g_invoiceResult;
            this.k_id = k_id;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "get_makoreqtirebeli", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class get_makoreqtirebeliRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public long inv_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public string sp;
        
        public get_makoreqtirebeliRequest()
        {
        }
        
        public get_makoreqtirebeliRequest(int user_id, long inv_id, string su, string sp)
        {
            this.user_id = user_id;
            this.inv_id = inv_id;
            this.su = su;
            this.sp = sp;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "get_makoreqtirebeliResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class get_makoreqtirebeliResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public bool get_makoreqtirebeliResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public long k_id;
        
        public get_makoreqtirebeliResponse()
        {
        }
        
        public get_makoreqtirebeliResponse(bool get_makoreqtirebeliResult, long k_id)
        {
            this.get_makoreqtirebeliResult = get_makoreqtirebeliResult;
            this.k_id = k_id;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName = "get_invoice_request", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class get_invoice_requestRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public long inv_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public string sp;
        
        public get_invoice_requestRequest()
        {
        }
        
        public get_invoice_requestRequest(long inv_id, int user_id, string su, string sp)
        {
            this.inv_id = inv_id;
            this.user_id = user_id;
            this.su = su;
            this.sp = sp;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName = "get_invoice_requestResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class get_invoice_requestResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public bool get_invoice_requestResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public int bayer_un_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public int seller_un_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public string overhead_no;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 4)]
        public System.DateTime dt;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 5)]
        public string notes;
        
        public get_invoice_requestResponse()
        {
        }
        
        public get_invoice_requestResponse(bool get_invoice_requestResult, int bayer_un_id, int seller_un_id, string overhead_no, System.DateTime dt, string notes)
        {
            this.get_invoice_requestResult = get_invoice_requestResult;
            this.bayer_un_id = bayer_un_id;
            this.seller_un_id = seller_un_id;
            this.overhead_no = overhead_no;
            this.dt = dt;
            this.notes = notes;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "get_seller_filter_count", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class get_seller_filter_countRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public int un_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public string sp;
        
        public get_seller_filter_countRequest()
        {
        }
        
        public get_seller_filter_countRequest(int un_id, int user_id, string su, string sp)
        {
            this.un_id = un_id;
            this.user_id = user_id;
            this.su = su;
            this.sp = sp;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName = "get_seller_filter_countResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class get_seller_filter_countResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public bool get_seller_filter_countResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public int st_0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public int st_1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public int st_4;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 4)]
        public int st_5;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 5)]
        public int st_6;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 6)]
        public int st_2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 7)]
        public int st_3;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 8)]
        public int st_7;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 9)]
        public int st_8;
        
        public get_seller_filter_countResponse()
        {
        }
        
        public get_seller_filter_countResponse(bool get_seller_filter_countResult, int st_0, int st_1, int st_4, int st_5, int st_6, int st_2, int st_3, int st_7, int st_8)
        {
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
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "get_buyer_filter_count", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class get_buyer_filter_countRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public int un_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public string sp;
        
        public get_buyer_filter_countRequest()
        {
        }
        
        public get_buyer_filter_countRequest(int un_id, int user_id, string su, string sp)
        {
            this.un_id = un_id;
            this.user_id = user_id;
            this.su = su;
            this.sp = sp;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "get_buyer_filter_countResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class get_buyer_filter_countResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public bool get_buyer_filter_countResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public int st_1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public int st_5;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public int st_6;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 4)]
        public int st_2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 5)]
        public int st_3;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 6)]
        public int st_7;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 7)]
        public int st_8;
        
        public get_buyer_filter_countResponse()
        {
        }
        
        public get_buyer_filter_countResponse(bool get_buyer_filter_countResult, int st_1, int st_5, int st_6, int st_2, int st_3, int st_7, int st_8)
        {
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
}
