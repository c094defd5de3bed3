namespace PRILEVIA.RevenueServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class what_is_my_ipRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="what_is_my_ip", Namespace="http://tempuri.org/", Order=0)]
        public what_is_my_ipRequestBody Body;
        
        public what_is_my_ipRequest() {
        }
        
        public what_is_my_ipRequest(what_is_my_ipRequestBody Body) {
            this.Body = Body;
        }
    }
}
