namespace RevenueServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class what_is_my_ipRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="what_is_my_ip", Namespace="http://tempuri.org/", Order=0)]
        public RevenueServiceReference.what_is_my_ipRequestBody Body;
        
        public what_is_my_ipRequest() {
        }
        
        public what_is_my_ipRequest(RevenueServiceReference.what_is_my_ipRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class what_is_my_ipRequestBody {
        
        public what_is_my_ipRequestBody() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class what_is_my_ipResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="what_is_my_ipResponse", Namespace="http://tempuri.org/", Order=0)]
        public RevenueServiceReference.what_is_my_ipResponseBody Body;
        
        public what_is_my_ipResponse() {
        }
        
        public what_is_my_ipResponse(RevenueServiceReference.what_is_my_ipResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class what_is_my_ipResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string what_is_my_ipResult;
        
        public what_is_my_ipResponseBody() {
        }
        
        public what_is_my_ipResponseBody(string what_is_my_ipResult) {
            this.what_is_my_ipResult = what_is_my_ipResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class get_server_timeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="get_server_time", Namespace="http://tempuri.org/", Order=0)]
        public RevenueServiceReference.get_server_timeRequestBody Body;
        
        public get_server_timeRequest() {
        }
        
        public get_server_timeRequest(RevenueServiceReference.get_server_timeRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class get_server_timeRequestBody {
        
        public get_server_timeRequestBody() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class get_server_timeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="get_server_timeResponse", Namespace="http://tempuri.org/", Order=0)]
        public RevenueServiceReference.get_server_timeResponseBody Body;
        
        public get_server_timeResponse() {
        }
        
        public get_server_timeResponse(RevenueServiceReference.get_server_timeResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class get_server_timeResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string get_server_timeResult;
        
        public get_server_timeResponseBody() {
        }
        
        public get_server_timeResponseBody(string get_server_timeResult) {
            this.get_server_timeResult = get_server_timeResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class create_service_userRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="create_service_user", Namespace="http://tempuri.org/", Order=0)]
        public RevenueServiceReference.create_service_userRequestBody Body;
        
        public create_service_userRequest() {
        }
        
        public create_service_userRequest(RevenueServiceReference.create_service_userRequestBody Body) {
            this.Body = Body;
        }
    }
}
