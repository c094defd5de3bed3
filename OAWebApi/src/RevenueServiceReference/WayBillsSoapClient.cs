namespace RevenueServiceReference;

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
public class WayBillsSoapClient : System.ServiceModel.ClientBase<WayBillsSoap>, WayBillsSoap
{
    public WayBillsSoapClient(EndpointConfiguration endpointConfiguration) : 
            base(WayBillsSoapClient.GetBindingForEndpoint(endpointConfiguration), WayBillsSoapClient.GetEndpointAddress(endpointConfiguration))
    {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }
    
    public WayBillsSoapClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
            base(WayBillsSoapClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress))
    {
        this.Endpoint.Name = endpointConfiguration.ToString();
        // an http address (the service's replacement on this machine) is reached without transport security
        if (remoteAddress.StartsWith("http:")) ((System.ServiceModel.BasicHttpBinding)this.Endpoint.Binding).Security.Mode = System.ServiceModel.BasicHttpSecurityMode.None;
    }
    
    public WayBillsSoapClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(WayBillsSoapClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress)
    {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }
    
    public WayBillsSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress)
    {
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.what_is_my_ipResponse> RevenueServiceReference.WayBillsSoap.what_is_my_ipAsync(RevenueServiceReference.what_is_my_ipRequest request)
    {
        return base.Channel.what_is_my_ipAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.what_is_my_ipResponse> what_is_my_ipAsync()
    {
        RevenueServiceReference.what_is_my_ipRequest inValue = new RevenueServiceReference.what_is_my_ipRequest();
        inValue.Body = new RevenueServiceReference.what_is_my_ipRequestBody();
        return ((RevenueServiceReference.WayBillsSoap)(this)).what_is_my_ipAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_server_timeResponse> RevenueServiceReference.WayBillsSoap.get_server_timeAsync(RevenueServiceReference.get_server_timeRequest request)
    {
        return base.Channel.get_server_timeAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_server_timeResponse> get_server_timeAsync()
    {
        RevenueServiceReference.get_server_timeRequest inValue = new RevenueServiceReference.get_server_timeRequest();
        inValue.Body = new RevenueServiceReference.get_server_timeRequestBody();
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_server_timeAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.create_service_userResponse> RevenueServiceReference.WayBillsSoap.create_service_userAsync(RevenueServiceReference.create_service_userRequest request)
    {
        return base.Channel.create_service_userAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.create_service_userResponse> create_service_userAsync(string user_name, string user_password, string ip, string name, string su, string sp)
    {
        RevenueServiceReference.create_service_userRequest inValue = new RevenueServiceReference.create_service_userRequest();
        inValue.Body = new RevenueServiceReference.create_service_userRequestBody();
        inValue.Body.user_name = user_name;
        inValue.Body.user_password = user_password;
        inValue.Body.ip = ip;
        inValue.Body.name = name;
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        return ((RevenueServiceReference.WayBillsSoap)(this)).create_service_userAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.update_service_userResponse> RevenueServiceReference.WayBillsSoap.update_service_userAsync(RevenueServiceReference.update_service_userRequest request)
    {
        return base.Channel.update_service_userAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.update_service_userResponse> update_service_userAsync(string user_name, string user_password, string ip, string name, string su, string sp)
    {
        RevenueServiceReference.update_service_userRequest inValue = new RevenueServiceReference.update_service_userRequest();
        inValue.Body = new RevenueServiceReference.update_service_userRequestBody();
        inValue.Body.user_name = user_name;
        inValue.Body.user_password = user_password;
        inValue.Body.ip = ip;
        inValue.Body.name = name;
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        return ((RevenueServiceReference.WayBillsSoap)(this)).update_service_userAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_service_usersResponse> RevenueServiceReference.WayBillsSoap.get_service_usersAsync(RevenueServiceReference.get_service_usersRequest request)
    {
        return base.Channel.get_service_usersAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_service_usersResponse> get_service_usersAsync(string user_name, string user_password)
    {
        RevenueServiceReference.get_service_usersRequest inValue = new RevenueServiceReference.get_service_usersRequest();
        inValue.Body = new RevenueServiceReference.get_service_usersRequestBody();
        inValue.Body.user_name = user_name;
        inValue.Body.user_password = user_password;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_service_usersAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.chek_service_userResponse> RevenueServiceReference.WayBillsSoap.chek_service_userAsync(RevenueServiceReference.chek_service_userRequest request)
    {
        return base.Channel.chek_service_userAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.chek_service_userResponse> chek_service_userAsync(string su, string sp)
    {
        RevenueServiceReference.chek_service_userRequest inValue = new RevenueServiceReference.chek_service_userRequest();
        inValue.Body = new RevenueServiceReference.chek_service_userRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        return ((RevenueServiceReference.WayBillsSoap)(this)).chek_service_userAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_akciz_codesResponse> RevenueServiceReference.WayBillsSoap.get_akciz_codesAsync(RevenueServiceReference.get_akciz_codesRequest request)
    {
        return base.Channel.get_akciz_codesAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_akciz_codesResponse> get_akciz_codesAsync(string su, string sp, string s_text)
    {
        RevenueServiceReference.get_akciz_codesRequest inValue = new RevenueServiceReference.get_akciz_codesRequest();
        inValue.Body = new RevenueServiceReference.get_akciz_codesRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.s_text = s_text;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_akciz_codesAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_waybill_typesResponse> RevenueServiceReference.WayBillsSoap.get_waybill_typesAsync(RevenueServiceReference.get_waybill_typesRequest request)
    {
        return base.Channel.get_waybill_typesAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_waybill_typesResponse> get_waybill_typesAsync(string su, string sp)
    {
        RevenueServiceReference.get_waybill_typesRequest inValue = new RevenueServiceReference.get_waybill_typesRequest();
        inValue.Body = new RevenueServiceReference.get_waybill_typesRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_waybill_typesAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_waybill_unitsResponse> RevenueServiceReference.WayBillsSoap.get_waybill_unitsAsync(RevenueServiceReference.get_waybill_unitsRequest request)
    {
        return base.Channel.get_waybill_unitsAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_waybill_unitsResponse> get_waybill_unitsAsync(string su, string sp)
    {
        RevenueServiceReference.get_waybill_unitsRequest inValue = new RevenueServiceReference.get_waybill_unitsRequest();
        inValue.Body = new RevenueServiceReference.get_waybill_unitsRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_waybill_unitsAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_trans_typesResponse> RevenueServiceReference.WayBillsSoap.get_trans_typesAsync(RevenueServiceReference.get_trans_typesRequest request)
    {
        return base.Channel.get_trans_typesAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_trans_typesResponse> get_trans_typesAsync(string su, string sp)
    {
        RevenueServiceReference.get_trans_typesRequest inValue = new RevenueServiceReference.get_trans_typesRequest();
        inValue.Body = new RevenueServiceReference.get_trans_typesRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_trans_typesAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_wood_typesResponse> RevenueServiceReference.WayBillsSoap.get_wood_typesAsync(RevenueServiceReference.get_wood_typesRequest request)
    {
        return base.Channel.get_wood_typesAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_wood_typesResponse> get_wood_typesAsync(string su, string sp)
    {
        RevenueServiceReference.get_wood_typesRequest inValue = new RevenueServiceReference.get_wood_typesRequest();
        inValue.Body = new RevenueServiceReference.get_wood_typesRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_wood_typesAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.save_waybillResponse> RevenueServiceReference.WayBillsSoap.save_waybillAsync(RevenueServiceReference.save_waybillRequest request)
    {
        return base.Channel.save_waybillAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.save_waybillResponse> save_waybillAsync(string su, string sp, System.Xml.XmlElement waybill)
    {
        RevenueServiceReference.save_waybillRequest inValue = new RevenueServiceReference.save_waybillRequest();
        inValue.Body = new RevenueServiceReference.save_waybillRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.waybill = waybill;
        return ((RevenueServiceReference.WayBillsSoap)(this)).save_waybillAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_waybillResponse> RevenueServiceReference.WayBillsSoap.get_waybillAsync(RevenueServiceReference.get_waybillRequest request)
    {
        return base.Channel.get_waybillAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_waybillResponse> get_waybillAsync(string su, string sp, int waybill_id)
    {
        RevenueServiceReference.get_waybillRequest inValue = new RevenueServiceReference.get_waybillRequest();
        inValue.Body = new RevenueServiceReference.get_waybillRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.waybill_id = waybill_id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_waybillAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_waybill_by_numberResponse> RevenueServiceReference.WayBillsSoap.get_waybill_by_numberAsync(RevenueServiceReference.get_waybill_by_numberRequest request)
    {
        return base.Channel.get_waybill_by_numberAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_waybill_by_numberResponse> get_waybill_by_numberAsync(string su, string sp, string waybill_number)
    {
        RevenueServiceReference.get_waybill_by_numberRequest inValue = new RevenueServiceReference.get_waybill_by_numberRequest();
        inValue.Body = new RevenueServiceReference.get_waybill_by_numberRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.waybill_number = waybill_number;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_waybill_by_numberAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_waybillsResponse> RevenueServiceReference.WayBillsSoap.get_waybillsAsync(RevenueServiceReference.get_waybillsRequest request)
    {
        return base.Channel.get_waybillsAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_waybillsResponse> get_waybillsAsync(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment)
    {
        RevenueServiceReference.get_waybillsRequest inValue = new RevenueServiceReference.get_waybillsRequest();
        inValue.Body = new RevenueServiceReference.get_waybillsRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.itypes = itypes;
        inValue.Body.buyer_tin = buyer_tin;
        inValue.Body.statuses = statuses;
        inValue.Body.car_number = car_number;
        inValue.Body.begin_date_s = begin_date_s;
        inValue.Body.begin_date_e = begin_date_e;
        inValue.Body.create_date_s = create_date_s;
        inValue.Body.create_date_e = create_date_e;
        inValue.Body.driver_tin = driver_tin;
        inValue.Body.delivery_date_s = delivery_date_s;
        inValue.Body.delivery_date_e = delivery_date_e;
        inValue.Body.full_amount = full_amount;
        inValue.Body.waybill_number = waybill_number;
        inValue.Body.close_date_s = close_date_s;
        inValue.Body.close_date_e = close_date_e;
        inValue.Body.s_user_ids = s_user_ids;
        inValue.Body.comment = comment;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_waybillsAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_waybills_v1Response> RevenueServiceReference.WayBillsSoap.get_waybills_v1Async(RevenueServiceReference.get_waybills_v1Request request)
    {
        return base.Channel.get_waybills_v1Async(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_waybills_v1Response> get_waybills_v1Async(string su, string sp, string buyer_tin, System.DateTime last_update_date_s, System.DateTime last_update_date_e)
    {
        RevenueServiceReference.get_waybills_v1Request inValue = new RevenueServiceReference.get_waybills_v1Request();
        inValue.Body = new RevenueServiceReference.get_waybills_v1RequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.buyer_tin = buyer_tin;
        inValue.Body.last_update_date_s = last_update_date_s;
        inValue.Body.last_update_date_e = last_update_date_e;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_waybills_v1Async(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_waybills_medicaments_mohResponse> RevenueServiceReference.WayBillsSoap.get_waybills_medicaments_mohAsync(RevenueServiceReference.get_waybills_medicaments_mohRequest request)
    {
        return base.Channel.get_waybills_medicaments_mohAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_waybills_medicaments_mohResponse> get_waybills_medicaments_mohAsync(System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, System.Nullable<System.DateTime> last_update_date)
    {
        RevenueServiceReference.get_waybills_medicaments_mohRequest inValue = new RevenueServiceReference.get_waybills_medicaments_mohRequest();
        inValue.Body = new RevenueServiceReference.get_waybills_medicaments_mohRequestBody();
        inValue.Body.create_date_s = create_date_s;
        inValue.Body.create_date_e = create_date_e;
        inValue.Body.last_update_date = last_update_date;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_waybills_medicaments_mohAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_buyer_waybillsResponse> RevenueServiceReference.WayBillsSoap.get_buyer_waybillsAsync(RevenueServiceReference.get_buyer_waybillsRequest request)
    {
        return base.Channel.get_buyer_waybillsAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_buyer_waybillsResponse> get_buyer_waybillsAsync(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment)
    {
        RevenueServiceReference.get_buyer_waybillsRequest inValue = new RevenueServiceReference.get_buyer_waybillsRequest();
        inValue.Body = new RevenueServiceReference.get_buyer_waybillsRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.itypes = itypes;
        inValue.Body.seller_tin = seller_tin;
        inValue.Body.statuses = statuses;
        inValue.Body.car_number = car_number;
        inValue.Body.begin_date_s = begin_date_s;
        inValue.Body.begin_date_e = begin_date_e;
        inValue.Body.create_date_s = create_date_s;
        inValue.Body.create_date_e = create_date_e;
        inValue.Body.driver_tin = driver_tin;
        inValue.Body.delivery_date_s = delivery_date_s;
        inValue.Body.delivery_date_e = delivery_date_e;
        inValue.Body.full_amount = full_amount;
        inValue.Body.waybill_number = waybill_number;
        inValue.Body.close_date_s = close_date_s;
        inValue.Body.close_date_e = close_date_e;
        inValue.Body.s_user_ids = s_user_ids;
        inValue.Body.comment = comment;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_buyer_waybillsAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_waybills_exResponse> RevenueServiceReference.WayBillsSoap.get_waybills_exAsync(RevenueServiceReference.get_waybills_exRequest request)
    {
        return base.Channel.get_waybills_exAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_waybills_exResponse> get_waybills_exAsync(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed)
    {
        RevenueServiceReference.get_waybills_exRequest inValue = new RevenueServiceReference.get_waybills_exRequest();
        inValue.Body = new RevenueServiceReference.get_waybills_exRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.itypes = itypes;
        inValue.Body.buyer_tin = buyer_tin;
        inValue.Body.statuses = statuses;
        inValue.Body.car_number = car_number;
        inValue.Body.begin_date_s = begin_date_s;
        inValue.Body.begin_date_e = begin_date_e;
        inValue.Body.create_date_s = create_date_s;
        inValue.Body.create_date_e = create_date_e;
        inValue.Body.driver_tin = driver_tin;
        inValue.Body.delivery_date_s = delivery_date_s;
        inValue.Body.delivery_date_e = delivery_date_e;
        inValue.Body.full_amount = full_amount;
        inValue.Body.waybill_number = waybill_number;
        inValue.Body.close_date_s = close_date_s;
        inValue.Body.close_date_e = close_date_e;
        inValue.Body.s_user_ids = s_user_ids;
        inValue.Body.comment = comment;
        inValue.Body.is_confirmed = is_confirmed;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_waybills_exAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_buyer_waybills_exResponse> RevenueServiceReference.WayBillsSoap.get_buyer_waybills_exAsync(RevenueServiceReference.get_buyer_waybills_exRequest request)
    {
        return base.Channel.get_buyer_waybills_exAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_buyer_waybills_exResponse> get_buyer_waybills_exAsync(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed)
    {
        RevenueServiceReference.get_buyer_waybills_exRequest inValue = new RevenueServiceReference.get_buyer_waybills_exRequest();
        inValue.Body = new RevenueServiceReference.get_buyer_waybills_exRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.itypes = itypes;
        inValue.Body.seller_tin = seller_tin;
        inValue.Body.statuses = statuses;
        inValue.Body.car_number = car_number;
        inValue.Body.begin_date_s = begin_date_s;
        inValue.Body.begin_date_e = begin_date_e;
        inValue.Body.create_date_s = create_date_s;
        inValue.Body.create_date_e = create_date_e;
        inValue.Body.driver_tin = driver_tin;
        inValue.Body.delivery_date_s = delivery_date_s;
        inValue.Body.delivery_date_e = delivery_date_e;
        inValue.Body.full_amount = full_amount;
        inValue.Body.waybill_number = waybill_number;
        inValue.Body.close_date_s = close_date_s;
        inValue.Body.close_date_e = close_date_e;
        inValue.Body.s_user_ids = s_user_ids;
        inValue.Body.comment = comment;
        inValue.Body.is_confirmed = is_confirmed;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_buyer_waybills_exAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_transporter_waybillsResponse> RevenueServiceReference.WayBillsSoap.get_transporter_waybillsAsync(RevenueServiceReference.get_transporter_waybillsRequest request)
    {
        return base.Channel.get_transporter_waybillsAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_transporter_waybillsResponse> get_transporter_waybillsAsync(string su, string sp, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed)
    {
        RevenueServiceReference.get_transporter_waybillsRequest inValue = new RevenueServiceReference.get_transporter_waybillsRequest();
        inValue.Body = new RevenueServiceReference.get_transporter_waybillsRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.buyer_tin = buyer_tin;
        inValue.Body.statuses = statuses;
        inValue.Body.car_number = car_number;
        inValue.Body.begin_date_s = begin_date_s;
        inValue.Body.begin_date_e = begin_date_e;
        inValue.Body.create_date_s = create_date_s;
        inValue.Body.create_date_e = create_date_e;
        inValue.Body.driver_tin = driver_tin;
        inValue.Body.delivery_date_s = delivery_date_s;
        inValue.Body.delivery_date_e = delivery_date_e;
        inValue.Body.full_amount = full_amount;
        inValue.Body.waybill_number = waybill_number;
        inValue.Body.close_date_s = close_date_s;
        inValue.Body.close_date_e = close_date_e;
        inValue.Body.s_user_ids = s_user_ids;
        inValue.Body.comment = comment;
        inValue.Body.is_confirmed = is_confirmed;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_transporter_waybillsAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.send_waybillResponse> RevenueServiceReference.WayBillsSoap.send_waybillAsync(RevenueServiceReference.send_waybillRequest request)
    {
        return base.Channel.send_waybillAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.send_waybillResponse> send_waybillAsync(string su, string sp, int waybill_id)
    {
        RevenueServiceReference.send_waybillRequest inValue = new RevenueServiceReference.send_waybillRequest();
        inValue.Body = new RevenueServiceReference.send_waybillRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.waybill_id = waybill_id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).send_waybillAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.send_waybil_vdResponse> RevenueServiceReference.WayBillsSoap.send_waybil_vdAsync(RevenueServiceReference.send_waybil_vdRequest request)
    {
        return base.Channel.send_waybil_vdAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.send_waybil_vdResponse> send_waybil_vdAsync(string su, string sp, System.DateTime begin_date, int waybill_id)
    {
        RevenueServiceReference.send_waybil_vdRequest inValue = new RevenueServiceReference.send_waybil_vdRequest();
        inValue.Body = new RevenueServiceReference.send_waybil_vdRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.begin_date = begin_date;
        inValue.Body.waybill_id = waybill_id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).send_waybil_vdAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.close_waybillResponse> RevenueServiceReference.WayBillsSoap.close_waybillAsync(RevenueServiceReference.close_waybillRequest request)
    {
        return base.Channel.close_waybillAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.close_waybillResponse> close_waybillAsync(string su, string sp, int waybill_id)
    {
        RevenueServiceReference.close_waybillRequest inValue = new RevenueServiceReference.close_waybillRequest();
        inValue.Body = new RevenueServiceReference.close_waybillRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.waybill_id = waybill_id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).close_waybillAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.close_waybill_vdResponse> RevenueServiceReference.WayBillsSoap.close_waybill_vdAsync(RevenueServiceReference.close_waybill_vdRequest request)
    {
        return base.Channel.close_waybill_vdAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.close_waybill_vdResponse> close_waybill_vdAsync(string su, string sp, System.DateTime delivery_date, int waybill_id)
    {
        RevenueServiceReference.close_waybill_vdRequest inValue = new RevenueServiceReference.close_waybill_vdRequest();
        inValue.Body = new RevenueServiceReference.close_waybill_vdRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.delivery_date = delivery_date;
        inValue.Body.waybill_id = waybill_id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).close_waybill_vdAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.ref_waybillResponse> RevenueServiceReference.WayBillsSoap.ref_waybillAsync(RevenueServiceReference.ref_waybillRequest request)
    {
        return base.Channel.ref_waybillAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.ref_waybillResponse> ref_waybillAsync(string su, string sp, int waybill_id)
    {
        RevenueServiceReference.ref_waybillRequest inValue = new RevenueServiceReference.ref_waybillRequest();
        inValue.Body = new RevenueServiceReference.ref_waybillRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.waybill_id = waybill_id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).ref_waybillAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.ref_waybill_vdResponse> RevenueServiceReference.WayBillsSoap.ref_waybill_vdAsync(RevenueServiceReference.ref_waybill_vdRequest request)
    {
        return base.Channel.ref_waybill_vdAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.ref_waybill_vdResponse> ref_waybill_vdAsync(string su, string sp, int waybill_id, string comment)
    {
        RevenueServiceReference.ref_waybill_vdRequest inValue = new RevenueServiceReference.ref_waybill_vdRequest();
        inValue.Body = new RevenueServiceReference.ref_waybill_vdRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.waybill_id = waybill_id;
        inValue.Body.comment = comment;
        return ((RevenueServiceReference.WayBillsSoap)(this)).ref_waybill_vdAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.del_waybillResponse> RevenueServiceReference.WayBillsSoap.del_waybillAsync(RevenueServiceReference.del_waybillRequest request)
    {
        return base.Channel.del_waybillAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.del_waybillResponse> del_waybillAsync(string su, string sp, int waybill_id)
    {
        RevenueServiceReference.del_waybillRequest inValue = new RevenueServiceReference.del_waybillRequest();
        inValue.Body = new RevenueServiceReference.del_waybillRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.waybill_id = waybill_id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).del_waybillAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.confirm_waybillResponse> RevenueServiceReference.WayBillsSoap.confirm_waybillAsync(RevenueServiceReference.confirm_waybillRequest request)
    {
        return base.Channel.confirm_waybillAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.confirm_waybillResponse> confirm_waybillAsync(string su, string sp, int waybill_id)
    {
        RevenueServiceReference.confirm_waybillRequest inValue = new RevenueServiceReference.confirm_waybillRequest();
        inValue.Body = new RevenueServiceReference.confirm_waybillRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.waybill_id = waybill_id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).confirm_waybillAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.reject_waybillResponse> RevenueServiceReference.WayBillsSoap.reject_waybillAsync(RevenueServiceReference.reject_waybillRequest request)
    {
        return base.Channel.reject_waybillAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.reject_waybillResponse> reject_waybillAsync(string su, string sp, int waybill_id)
    {
        RevenueServiceReference.reject_waybillRequest inValue = new RevenueServiceReference.reject_waybillRequest();
        inValue.Body = new RevenueServiceReference.reject_waybillRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.waybill_id = waybill_id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).reject_waybillAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.save_waybill_transporterResponse> RevenueServiceReference.WayBillsSoap.save_waybill_transporterAsync(RevenueServiceReference.save_waybill_transporterRequest request)
    {
        return base.Channel.save_waybill_transporterAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.save_waybill_transporterResponse> save_waybill_transporterAsync(string su, string sp, int waybill_id, string car_number, string driver_tin, int chek_driver_tin, string driver_name, int trans_id, string trans_txt, string transporter_tin, string reception_info, string receiver_info)
    {
        RevenueServiceReference.save_waybill_transporterRequest inValue = new RevenueServiceReference.save_waybill_transporterRequest();
        inValue.Body = new RevenueServiceReference.save_waybill_transporterRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.waybill_id = waybill_id;
        inValue.Body.car_number = car_number;
        inValue.Body.driver_tin = driver_tin;
        inValue.Body.chek_driver_tin = chek_driver_tin;
        inValue.Body.driver_name = driver_name;
        inValue.Body.trans_id = trans_id;
        inValue.Body.trans_txt = trans_txt;
        inValue.Body.transporter_tin = transporter_tin;
        inValue.Body.reception_info = reception_info;
        inValue.Body.receiver_info = receiver_info;
        return ((RevenueServiceReference.WayBillsSoap)(this)).save_waybill_transporterAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.send_waybill_transporterResponse> RevenueServiceReference.WayBillsSoap.send_waybill_transporterAsync(RevenueServiceReference.send_waybill_transporterRequest request)
    {
        return base.Channel.send_waybill_transporterAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.send_waybill_transporterResponse> send_waybill_transporterAsync(string su, string sp, int waybill_id, System.DateTime begin_date)
    {
        RevenueServiceReference.send_waybill_transporterRequest inValue = new RevenueServiceReference.send_waybill_transporterRequest();
        inValue.Body = new RevenueServiceReference.send_waybill_transporterRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.waybill_id = waybill_id;
        inValue.Body.begin_date = begin_date;
        return ((RevenueServiceReference.WayBillsSoap)(this)).send_waybill_transporterAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.close_waybill_transporterResponse> RevenueServiceReference.WayBillsSoap.close_waybill_transporterAsync(RevenueServiceReference.close_waybill_transporterRequest request)
    {
        return base.Channel.close_waybill_transporterAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.close_waybill_transporterResponse> close_waybill_transporterAsync(string su, string sp, int waybill_id, string reception_info, string receiver_info, System.DateTime delivery_date)
    {
        RevenueServiceReference.close_waybill_transporterRequest inValue = new RevenueServiceReference.close_waybill_transporterRequest();
        inValue.Body = new RevenueServiceReference.close_waybill_transporterRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.waybill_id = waybill_id;
        inValue.Body.reception_info = reception_info;
        inValue.Body.receiver_info = receiver_info;
        inValue.Body.delivery_date = delivery_date;
        return ((RevenueServiceReference.WayBillsSoap)(this)).close_waybill_transporterAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.save_invoiceResponse> RevenueServiceReference.WayBillsSoap.save_invoiceAsync(RevenueServiceReference.save_invoiceRequest request)
    {
        return base.Channel.save_invoiceAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.save_invoiceResponse> save_invoiceAsync(string su, string sp, int waybill_id, int in_inv_id)
    {
        RevenueServiceReference.save_invoiceRequest inValue = new RevenueServiceReference.save_invoiceRequest();
        inValue.Body = new RevenueServiceReference.save_invoiceRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.waybill_id = waybill_id;
        inValue.Body.in_inv_id = in_inv_id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).save_invoiceAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.save_waybill_tamplateResponse> RevenueServiceReference.WayBillsSoap.save_waybill_tamplateAsync(RevenueServiceReference.save_waybill_tamplateRequest request)
    {
        return base.Channel.save_waybill_tamplateAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.save_waybill_tamplateResponse> save_waybill_tamplateAsync(string su, string sp, string v_name, System.Xml.XmlElement waybill)
    {
        RevenueServiceReference.save_waybill_tamplateRequest inValue = new RevenueServiceReference.save_waybill_tamplateRequest();
        inValue.Body = new RevenueServiceReference.save_waybill_tamplateRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.v_name = v_name;
        inValue.Body.waybill = waybill;
        return ((RevenueServiceReference.WayBillsSoap)(this)).save_waybill_tamplateAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_waybill_tamplatesResponse> RevenueServiceReference.WayBillsSoap.get_waybill_tamplatesAsync(RevenueServiceReference.get_waybill_tamplatesRequest request)
    {
        return base.Channel.get_waybill_tamplatesAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_waybill_tamplatesResponse> get_waybill_tamplatesAsync(string su, string sp)
    {
        RevenueServiceReference.get_waybill_tamplatesRequest inValue = new RevenueServiceReference.get_waybill_tamplatesRequest();
        inValue.Body = new RevenueServiceReference.get_waybill_tamplatesRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_waybill_tamplatesAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_c_waybillResponse> RevenueServiceReference.WayBillsSoap.get_c_waybillAsync(RevenueServiceReference.get_c_waybillRequest request)
    {
        return base.Channel.get_c_waybillAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_c_waybillResponse> get_c_waybillAsync(string su, string sp, System.DateTime s_dt, System.DateTime e_dt)
    {
        RevenueServiceReference.get_c_waybillRequest inValue = new RevenueServiceReference.get_c_waybillRequest();
        inValue.Body = new RevenueServiceReference.get_c_waybillRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.s_dt = s_dt;
        inValue.Body.e_dt = e_dt;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_c_waybillAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_waybill_tamplateResponse> RevenueServiceReference.WayBillsSoap.get_waybill_tamplateAsync(RevenueServiceReference.get_waybill_tamplateRequest request)
    {
        return base.Channel.get_waybill_tamplateAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_waybill_tamplateResponse> get_waybill_tamplateAsync(string su, string sp, int id)
    {
        RevenueServiceReference.get_waybill_tamplateRequest inValue = new RevenueServiceReference.get_waybill_tamplateRequest();
        inValue.Body = new RevenueServiceReference.get_waybill_tamplateRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.id = id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_waybill_tamplateAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.delete_waybill_tamplateResponse> RevenueServiceReference.WayBillsSoap.delete_waybill_tamplateAsync(RevenueServiceReference.delete_waybill_tamplateRequest request)
    {
        return base.Channel.delete_waybill_tamplateAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.delete_waybill_tamplateResponse> delete_waybill_tamplateAsync(string su, string sp, int id)
    {
        RevenueServiceReference.delete_waybill_tamplateRequest inValue = new RevenueServiceReference.delete_waybill_tamplateRequest();
        inValue.Body = new RevenueServiceReference.delete_waybill_tamplateRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.id = id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).delete_waybill_tamplateAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.save_bar_codeResponse> RevenueServiceReference.WayBillsSoap.save_bar_codeAsync(RevenueServiceReference.save_bar_codeRequest request)
    {
        return base.Channel.save_bar_codeAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.save_bar_codeResponse> save_bar_codeAsync(string su, string sp, string bar_code, string goods_name, int unit_id, string unit_txt, int a_id)
    {
        RevenueServiceReference.save_bar_codeRequest inValue = new RevenueServiceReference.save_bar_codeRequest();
        inValue.Body = new RevenueServiceReference.save_bar_codeRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.bar_code = bar_code;
        inValue.Body.goods_name = goods_name;
        inValue.Body.unit_id = unit_id;
        inValue.Body.unit_txt = unit_txt;
        inValue.Body.a_id = a_id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).save_bar_codeAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.delete_bar_codeResponse> RevenueServiceReference.WayBillsSoap.delete_bar_codeAsync(RevenueServiceReference.delete_bar_codeRequest request)
    {
        return base.Channel.delete_bar_codeAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.delete_bar_codeResponse> delete_bar_codeAsync(string su, string sp, string bar_code)
    {
        RevenueServiceReference.delete_bar_codeRequest inValue = new RevenueServiceReference.delete_bar_codeRequest();
        inValue.Body = new RevenueServiceReference.delete_bar_codeRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.bar_code = bar_code;
        return ((RevenueServiceReference.WayBillsSoap)(this)).delete_bar_codeAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_bar_codesResponse> RevenueServiceReference.WayBillsSoap.get_bar_codesAsync(RevenueServiceReference.get_bar_codesRequest request)
    {
        return base.Channel.get_bar_codesAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_bar_codesResponse> get_bar_codesAsync(string su, string sp, string bar_code)
    {
        RevenueServiceReference.get_bar_codesRequest inValue = new RevenueServiceReference.get_bar_codesRequest();
        inValue.Body = new RevenueServiceReference.get_bar_codesRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.bar_code = bar_code;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_bar_codesAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.save_car_numbersResponse> RevenueServiceReference.WayBillsSoap.save_car_numbersAsync(RevenueServiceReference.save_car_numbersRequest request)
    {
        return base.Channel.save_car_numbersAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.save_car_numbersResponse> save_car_numbersAsync(string su, string sp, string car_number)
    {
        RevenueServiceReference.save_car_numbersRequest inValue = new RevenueServiceReference.save_car_numbersRequest();
        inValue.Body = new RevenueServiceReference.save_car_numbersRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.car_number = car_number;
        return ((RevenueServiceReference.WayBillsSoap)(this)).save_car_numbersAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.delete_car_numbersResponse> RevenueServiceReference.WayBillsSoap.delete_car_numbersAsync(RevenueServiceReference.delete_car_numbersRequest request)
    {
        return base.Channel.delete_car_numbersAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.delete_car_numbersResponse> delete_car_numbersAsync(string su, string sp, string car_number)
    {
        RevenueServiceReference.delete_car_numbersRequest inValue = new RevenueServiceReference.delete_car_numbersRequest();
        inValue.Body = new RevenueServiceReference.delete_car_numbersRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.car_number = car_number;
        return ((RevenueServiceReference.WayBillsSoap)(this)).delete_car_numbersAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_car_numbersResponse> RevenueServiceReference.WayBillsSoap.get_car_numbersAsync(RevenueServiceReference.get_car_numbersRequest request)
    {
        return base.Channel.get_car_numbersAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_car_numbersResponse> get_car_numbersAsync(string su, string sp)
    {
        RevenueServiceReference.get_car_numbersRequest inValue = new RevenueServiceReference.get_car_numbersRequest();
        inValue.Body = new RevenueServiceReference.get_car_numbersRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_car_numbersAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_name_from_tinResponse> RevenueServiceReference.WayBillsSoap.get_name_from_tinAsync(RevenueServiceReference.get_name_from_tinRequest request)
    {
        return base.Channel.get_name_from_tinAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_name_from_tinResponse> get_name_from_tinAsync(string su, string sp, string tin)
    {
        RevenueServiceReference.get_name_from_tinRequest inValue = new RevenueServiceReference.get_name_from_tinRequest();
        inValue.Body = new RevenueServiceReference.get_name_from_tinRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.tin = tin;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_name_from_tinAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_error_codesResponse> RevenueServiceReference.WayBillsSoap.get_error_codesAsync(RevenueServiceReference.get_error_codesRequest request)
    {
        return base.Channel.get_error_codesAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_error_codesResponse> get_error_codesAsync(string su, string sp)
    {
        RevenueServiceReference.get_error_codesRequest inValue = new RevenueServiceReference.get_error_codesRequest();
        inValue.Body = new RevenueServiceReference.get_error_codesRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_error_codesAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_tin_from_un_idResponse> RevenueServiceReference.WayBillsSoap.get_tin_from_un_idAsync(RevenueServiceReference.get_tin_from_un_idRequest request)
    {
        return base.Channel.get_tin_from_un_idAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_tin_from_un_idResponse> get_tin_from_un_idAsync(string su, string sp, int un_id)
    {
        RevenueServiceReference.get_tin_from_un_idRequest inValue = new RevenueServiceReference.get_tin_from_un_idRequest();
        inValue.Body = new RevenueServiceReference.get_tin_from_un_idRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.un_id = un_id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_tin_from_un_idAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_payer_type_from_un_idResponse> RevenueServiceReference.WayBillsSoap.get_payer_type_from_un_idAsync(RevenueServiceReference.get_payer_type_from_un_idRequest request)
    {
        return base.Channel.get_payer_type_from_un_idAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_payer_type_from_un_idResponse> get_payer_type_from_un_idAsync(string su, string sp, int un_id)
    {
        RevenueServiceReference.get_payer_type_from_un_idRequest inValue = new RevenueServiceReference.get_payer_type_from_un_idRequest();
        inValue.Body = new RevenueServiceReference.get_payer_type_from_un_idRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.un_id = un_id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_payer_type_from_un_idAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.is_vat_payerResponse> RevenueServiceReference.WayBillsSoap.is_vat_payerAsync(RevenueServiceReference.is_vat_payerRequest request)
    {
        return base.Channel.is_vat_payerAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.is_vat_payerResponse> is_vat_payerAsync(string su, string sp, int un_id)
    {
        RevenueServiceReference.is_vat_payerRequest inValue = new RevenueServiceReference.is_vat_payerRequest();
        inValue.Body = new RevenueServiceReference.is_vat_payerRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.un_id = un_id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).is_vat_payerAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.is_vat_payer_tinResponse> RevenueServiceReference.WayBillsSoap.is_vat_payer_tinAsync(RevenueServiceReference.is_vat_payer_tinRequest request)
    {
        return base.Channel.is_vat_payer_tinAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.is_vat_payer_tinResponse> is_vat_payer_tinAsync(string su, string sp, string tin)
    {
        RevenueServiceReference.is_vat_payer_tinRequest inValue = new RevenueServiceReference.is_vat_payer_tinRequest();
        inValue.Body = new RevenueServiceReference.is_vat_payer_tinRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.tin = tin;
        return ((RevenueServiceReference.WayBillsSoap)(this)).is_vat_payer_tinAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_adjusted_waybillsResponse> RevenueServiceReference.WayBillsSoap.get_adjusted_waybillsAsync(RevenueServiceReference.get_adjusted_waybillsRequest request)
    {
        return base.Channel.get_adjusted_waybillsAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_adjusted_waybillsResponse> get_adjusted_waybillsAsync(string su, string sp, int waybill_id)
    {
        RevenueServiceReference.get_adjusted_waybillsRequest inValue = new RevenueServiceReference.get_adjusted_waybillsRequest();
        inValue.Body = new RevenueServiceReference.get_adjusted_waybillsRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.waybill_id = waybill_id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_adjusted_waybillsAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_adjusted_waybillResponse> RevenueServiceReference.WayBillsSoap.get_adjusted_waybillAsync(RevenueServiceReference.get_adjusted_waybillRequest request)
    {
        return base.Channel.get_adjusted_waybillAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_adjusted_waybillResponse> get_adjusted_waybillAsync(string su, string sp, int id)
    {
        RevenueServiceReference.get_adjusted_waybillRequest inValue = new RevenueServiceReference.get_adjusted_waybillRequest();
        inValue.Body = new RevenueServiceReference.get_adjusted_waybillRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.id = id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_adjusted_waybillAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_print_pdfResponse> RevenueServiceReference.WayBillsSoap.get_print_pdfAsync(RevenueServiceReference.get_print_pdfRequest request)
    {
        return base.Channel.get_print_pdfAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_print_pdfResponse> get_print_pdfAsync(string su, string sp, int waybill_id)
    {
        RevenueServiceReference.get_print_pdfRequest inValue = new RevenueServiceReference.get_print_pdfRequest();
        inValue.Body = new RevenueServiceReference.get_print_pdfRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.waybill_id = waybill_id;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_print_pdfAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_waybill_goods_listResponse> RevenueServiceReference.WayBillsSoap.get_waybill_goods_listAsync(RevenueServiceReference.get_waybill_goods_listRequest request)
    {
        return base.Channel.get_waybill_goods_listAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_waybill_goods_listResponse> get_waybill_goods_listAsync(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment)
    {
        RevenueServiceReference.get_waybill_goods_listRequest inValue = new RevenueServiceReference.get_waybill_goods_listRequest();
        inValue.Body = new RevenueServiceReference.get_waybill_goods_listRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.itypes = itypes;
        inValue.Body.buyer_tin = buyer_tin;
        inValue.Body.statuses = statuses;
        inValue.Body.car_number = car_number;
        inValue.Body.begin_date_s = begin_date_s;
        inValue.Body.begin_date_e = begin_date_e;
        inValue.Body.create_date_s = create_date_s;
        inValue.Body.create_date_e = create_date_e;
        inValue.Body.driver_tin = driver_tin;
        inValue.Body.delivery_date_s = delivery_date_s;
        inValue.Body.delivery_date_e = delivery_date_e;
        inValue.Body.full_amount = full_amount;
        inValue.Body.waybill_number = waybill_number;
        inValue.Body.close_date_s = close_date_s;
        inValue.Body.close_date_e = close_date_e;
        inValue.Body.s_user_ids = s_user_ids;
        inValue.Body.comment = comment;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_waybill_goods_listAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RevenueServiceReference.get_buyer_waybilll_goods_listResponse> RevenueServiceReference.WayBillsSoap.get_buyer_waybilll_goods_listAsync(RevenueServiceReference.get_buyer_waybilll_goods_listRequest request)
    {
        return base.Channel.get_buyer_waybilll_goods_listAsync(request);
    }
    
    public System.Threading.Tasks.Task<RevenueServiceReference.get_buyer_waybilll_goods_listResponse> get_buyer_waybilll_goods_listAsync(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment)
    {
        RevenueServiceReference.get_buyer_waybilll_goods_listRequest inValue = new RevenueServiceReference.get_buyer_waybilll_goods_listRequest();
        inValue.Body = new RevenueServiceReference.get_buyer_waybilll_goods_listRequestBody();
        inValue.Body.su = su;
        inValue.Body.sp = sp;
        inValue.Body.itypes = itypes;
        inValue.Body.seller_tin = seller_tin;
        inValue.Body.statuses = statuses;
        inValue.Body.car_number = car_number;
        inValue.Body.begin_date_s = begin_date_s;
        inValue.Body.begin_date_e = begin_date_e;
        inValue.Body.create_date_s = create_date_s;
        inValue.Body.create_date_e = create_date_e;
        inValue.Body.driver_tin = driver_tin;
        inValue.Body.delivery_date_s = delivery_date_s;
        inValue.Body.delivery_date_e = delivery_date_e;
        inValue.Body.full_amount = full_amount;
        inValue.Body.waybill_number = waybill_number;
        inValue.Body.close_date_s = close_date_s;
        inValue.Body.close_date_e = close_date_e;
        inValue.Body.s_user_ids = s_user_ids;
        inValue.Body.comment = comment;
        return ((RevenueServiceReference.WayBillsSoap)(this)).get_buyer_waybilll_goods_listAsync(inValue);
    }
    
    public virtual System.Threading.Tasks.Task OpenAsync()
    {
        return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
    }
    
    private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration)
    {
        if ((endpointConfiguration == EndpointConfiguration.WayBillsSoap))
        {
            System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
            result.MaxBufferSize = int.MaxValue;
            result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
            result.MaxReceivedMessageSize = 2147483647;
            result.AllowCookies = true;
            result.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
            return result;
        }
        if ((endpointConfiguration == EndpointConfiguration.WayBillsSoap12))
        {
            System.ServiceModel.Channels.CustomBinding result = new System.ServiceModel.Channels.CustomBinding();
            System.ServiceModel.Channels.TextMessageEncodingBindingElement textBindingElement = new System.ServiceModel.Channels.TextMessageEncodingBindingElement();
            textBindingElement.MessageVersion = System.ServiceModel.Channels.MessageVersion.CreateVersion(System.ServiceModel.EnvelopeVersion.Soap12, System.ServiceModel.Channels.AddressingVersion.None);
            result.Elements.Add(textBindingElement);
            System.ServiceModel.Channels.HttpsTransportBindingElement httpsBindingElement = new System.ServiceModel.Channels.HttpsTransportBindingElement();
            httpsBindingElement.AllowCookies = true;
            httpsBindingElement.MaxBufferSize = int.MaxValue;
            httpsBindingElement.MaxReceivedMessageSize = 2147483647;
            result.Elements.Add(httpsBindingElement);
            return result;
        }
        throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
    }
    
    private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration)
    {
        if ((endpointConfiguration == EndpointConfiguration.WayBillsSoap))
        {
            return new System.ServiceModel.EndpointAddress("https://services.rs.ge/WayBillService/WayBillService.asmx");
        }
        if ((endpointConfiguration == EndpointConfiguration.WayBillsSoap12))
        {
            return new System.ServiceModel.EndpointAddress("https://services.rs.ge/WayBillService/WayBillService.asmx");
        }
        throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
    }
    
    public enum EndpointConfiguration
    {
        
        WayBillsSoap,
        
        WayBillsSoap12,
    }
}
