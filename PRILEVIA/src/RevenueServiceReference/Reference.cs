#if NETFRAMEWORK
namespace PRILEVIA.RevenueServiceReference {
#else
namespace RevenueServiceReference {
#endif
    
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class delete_waybill_tamplateRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string su;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string sp;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int id;
        
        public delete_waybill_tamplateRequestBody() {
        }
        
        public delete_waybill_tamplateRequestBody(string su, string sp, int id) {
            this.su = su;
            this.sp = sp;
            this.id = id;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class delete_waybill_tamplateResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int delete_waybill_tamplateResult;
        
        public delete_waybill_tamplateResponseBody() {
        }
        
        public delete_waybill_tamplateResponseBody(int delete_waybill_tamplateResult) {
            this.delete_waybill_tamplateResult = delete_waybill_tamplateResult;
        }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class save_bar_codeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="save_bar_code", Namespace="http://tempuri.org/", Order=0)]
        public save_bar_codeRequestBody Body;
        
        public save_bar_codeRequest() {
        }
        
        public save_bar_codeRequest(save_bar_codeRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class save_bar_codeRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string su;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string sp;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string bar_code;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string goods_name;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int unit_id;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string unit_txt;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public int a_id;
        
        public save_bar_codeRequestBody() {
        }
        
        public save_bar_codeRequestBody(string su, string sp, string bar_code, string goods_name, int unit_id, string unit_txt, int a_id) {
            this.su = su;
            this.sp = sp;
            this.bar_code = bar_code;
            this.goods_name = goods_name;
            this.unit_id = unit_id;
            this.unit_txt = unit_txt;
            this.a_id = a_id;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class save_bar_codeResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int save_bar_codeResult;
        
        public save_bar_codeResponseBody() {
        }
        
        public save_bar_codeResponseBody(int save_bar_codeResult) {
            this.save_bar_codeResult = save_bar_codeResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class delete_bar_codeRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string su;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string sp;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string bar_code;
        
        public delete_bar_codeRequestBody() {
        }
        
        public delete_bar_codeRequestBody(string su, string sp, string bar_code) {
            this.su = su;
            this.sp = sp;
            this.bar_code = bar_code;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class delete_bar_codeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="delete_bar_codeResponse", Namespace="http://tempuri.org/", Order=0)]
        public delete_bar_codeResponseBody Body;
        
        public delete_bar_codeResponse() {
        }
        
        public delete_bar_codeResponse(delete_bar_codeResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class get_bar_codesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="get_bar_codes", Namespace="http://tempuri.org/", Order=0)]
        public get_bar_codesRequestBody Body;
        
        public get_bar_codesRequest() {
        }
        
        public get_bar_codesRequest(get_bar_codesRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class get_bar_codesRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string su;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string sp;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string bar_code;
        
        public get_bar_codesRequestBody() {
        }
        
        public get_bar_codesRequestBody(string su, string sp, string bar_code) {
            this.su = su;
            this.sp = sp;
            this.bar_code = bar_code;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class get_bar_codesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="get_bar_codesResponse", Namespace="http://tempuri.org/", Order=0)]
        public get_bar_codesResponseBody Body;
        
        public get_bar_codesResponse() {
        }
        
        public get_bar_codesResponse(get_bar_codesResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class get_bar_codesResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int get_bar_codesResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public System.Xml.Linq.XElement bar_codes;
        
        public get_bar_codesResponseBody() {
        }
        
        public get_bar_codesResponseBody(int get_bar_codesResult, System.Xml.Linq.XElement bar_codes) {
            this.get_bar_codesResult = get_bar_codesResult;
            this.bar_codes = bar_codes;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class save_car_numbersRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string su;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string sp;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string car_number;
        
        public save_car_numbersRequestBody() {
        }
        
        public save_car_numbersRequestBody(string su, string sp, string car_number) {
            this.su = su;
            this.sp = sp;
            this.car_number = car_number;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class save_car_numbersResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int save_car_numbersResult;
        
        public save_car_numbersResponseBody() {
        }
        
        public save_car_numbersResponseBody(int save_car_numbersResult) {
            this.save_car_numbersResult = save_car_numbersResult;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class delete_car_numbersRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="delete_car_numbers", Namespace="http://tempuri.org/", Order=0)]
        public delete_car_numbersRequestBody Body;
        
        public delete_car_numbersRequest() {
        }
        
        public delete_car_numbersRequest(delete_car_numbersRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class delete_car_numbersRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string su;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string sp;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string car_number;
        
        public delete_car_numbersRequestBody() {
        }
        
        public delete_car_numbersRequestBody(string su, string sp, string car_number) {
            this.su = su;
            this.sp = sp;
            this.car_number = car_number;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class delete_car_numbersResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="delete_car_numbersResponse", Namespace="http://tempuri.org/", Order=0)]
        public delete_car_numbersResponseBody Body;
        
        public delete_car_numbersResponse() {
        }
        
        public delete_car_numbersResponse(delete_car_numbersResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class delete_car_numbersResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int delete_car_numbersResult;
        
        public delete_car_numbersResponseBody() {
        }
        
        public delete_car_numbersResponseBody(int delete_car_numbersResult) {
            this.delete_car_numbersResult = delete_car_numbersResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class get_car_numbersRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string su;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string sp;
        
        public get_car_numbersRequestBody() {
        }
        
        public get_car_numbersRequestBody(string su, string sp) {
            this.su = su;
            this.sp = sp;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class get_car_numbersResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="get_car_numbersResponse", Namespace="http://tempuri.org/", Order=0)]
        public get_car_numbersResponseBody Body;
        
        public get_car_numbersResponse() {
        }
        
        public get_car_numbersResponse(get_car_numbersResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class get_car_numbersResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int get_car_numbersResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public System.Xml.Linq.XElement car_numbers;
        
        public get_car_numbersResponseBody() {
        }
        
        public get_car_numbersResponseBody(int get_car_numbersResult, System.Xml.Linq.XElement car_numbers) {
            this.get_car_numbersResult = get_car_numbersResult;
            this.car_numbers = car_numbers;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class get_name_from_tinRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string su;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string sp;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string tin;
        
        public get_name_from_tinRequestBody() {
        }
        
        public get_name_from_tinRequestBody(string su, string sp, string tin) {
            this.su = su;
            this.sp = sp;
            this.tin = tin;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class get_name_from_tinResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="get_name_from_tinResponse", Namespace="http://tempuri.org/", Order=0)]
        public get_name_from_tinResponseBody Body;
        
        public get_name_from_tinResponse() {
        }
        
        public get_name_from_tinResponse(get_name_from_tinResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class get_error_codesRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string su;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string sp;
        
        public get_error_codesRequestBody() {
        }
        
        public get_error_codesRequestBody(string su, string sp) {
            this.su = su;
            this.sp = sp;
        }
    }
}
