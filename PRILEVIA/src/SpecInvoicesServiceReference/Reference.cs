namespace PRILEVIA.SpecInvoicesServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="add_spec_invoices_ssd_n", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class add_spec_invoices_ssd_nRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int p_seller_un_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int p_inv_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string p_ssd_n;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> p_ssd_date;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public string sp;
        
        public add_spec_invoices_ssd_nRequest() {
        }
        
        public add_spec_invoices_ssd_nRequest(int p_seller_un_id, int p_inv_id, string p_ssd_n, System.Nullable<System.DateTime> p_ssd_date, int user_id, string su, string sp) {
            this.p_seller_un_id = p_seller_un_id;
            this.p_inv_id = p_inv_id;
            this.p_ssd_n = p_ssd_n;
            this.p_ssd_date = p_ssd_date;
            this.user_id = user_id;
            this.su = su;
            this.sp = sp;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="add_spec_invoices_ssd_nResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class add_spec_invoices_ssd_nResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int add_spec_invoices_ssd_nResult;
        
        public add_spec_invoices_ssd_nResponse() {
        }
        
        public add_spec_invoices_ssd_nResponse(int add_spec_invoices_ssd_nResult) {
            this.add_spec_invoices_ssd_nResult = add_spec_invoices_ssd_nResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="add_spec_invoices_ssaf_n", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class add_spec_invoices_ssaf_nRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int p_seller_un_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int p_inv_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string p_ssd_n;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> p_ssd_date;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int user_id;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string su;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public string sp;
        
        public add_spec_invoices_ssaf_nRequest() {
        }
        
        public add_spec_invoices_ssaf_nRequest(int p_seller_un_id, int p_inv_id, string p_ssd_n, System.Nullable<System.DateTime> p_ssd_date, int user_id, string su, string sp) {
            this.p_seller_un_id = p_seller_un_id;
            this.p_inv_id = p_inv_id;
            this.p_ssd_n = p_ssd_n;
            this.p_ssd_date = p_ssd_date;
            this.user_id = user_id;
            this.su = su;
            this.sp = sp;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="add_spec_invoices_ssaf_nResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class add_spec_invoices_ssaf_nResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int add_spec_invoices_ssaf_nResult;
        
        public add_spec_invoices_ssaf_nResponse() {
        }
        
        public add_spec_invoices_ssaf_nResponse(int add_spec_invoices_ssaf_nResult) {
            this.add_spec_invoices_ssaf_nResult = add_spec_invoices_ssaf_nResult;
        }
    }
}
