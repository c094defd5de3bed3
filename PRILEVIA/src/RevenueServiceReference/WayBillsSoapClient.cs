/*
 * Gives the program a client for a SOAP waybill service contract, WayBillsSoap, and sends every
 * call through the channel that ClientBase keeps. Each operation has four members: an explicit
 * interface method and its Async twin, which pass a finished request message straight to
 * base.Channel, and a public sync and a public Async method, which take plain arguments. The
 * public methods build a new request with a new Body, copy each argument into the Body field of
 * the same name, and cast this to the interface so the request reaches the explicit member. Public
 * sync methods unwrap the response Body to its result field and copy any extra response fields
 * into out parameters. Public Async methods return the whole response task instead, so those extra
 * fields have to be read from the awaited response Body. The only state kept between calls is the
 * channel chosen at construction; most operations take su and sp on every call.
 */
namespace PRILEVIA.RevenueServiceReference {
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members rather than into them, so
    /// breakpoints belong in the caller. GeneratedCode records the tool name and version string
    /// shown. The class both derives from ClientBase of the contract and implements that contract.
    /// That lets each explicit interface member forward to base.Channel while the public overloads
    /// offer flat parameter lists.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class WayBillsSoapClient : System.ServiceModel.ClientBase<PRILEVIA.RevenueServiceReference.WayBillsSoap>, PRILEVIA.RevenueServiceReference.WayBillsSoap {
        
        /// <summary>
        /// Uses the endpoint that ClientBase finds for the WayBillsSoap contract in the application
        /// configuration. The empty body adds no checks of its own, so a missing or ambiguous
        /// endpoint is reported by ClientBase rather than here.
        /// </summary>
        public WayBillsSoapClient() {
        }
        
        /// <summary>
        /// Picks a named endpoint element from configuration; binding and address both come from
        /// that element. This matters when more than one endpoint is configured for the contract.
        /// </summary>
        public WayBillsSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Takes the binding from the named configuration element but replaces its address with
        /// remoteAddress, given as a string that ClientBase turns into an EndpointAddress. A string
        /// that is not a valid URI fails when the client is built, not at the first call.
        /// </summary>
        public WayBillsSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Same as the string overload but takes a ready EndpointAddress. Identity and headers
        /// carried by that object are kept, while binding settings still come from the named
        /// configuration element.
        /// </summary>
        public WayBillsSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Builds the client entirely in code from the given Binding and EndpointAddress, without
        /// reading configuration for this endpoint. Use this overload when the program has no
        /// matching configuration element.
        /// </summary>
        public WayBillsSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Explicit contract member that hands the finished request message to base.Channel
        /// unchanged and returns the response message. The EditorBrowsable attribute hides it from
        /// editor completion. It can be reached only through a WayBillsSoap reference, which is why
        /// the public overload below casts this.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.what_is_my_ipResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.what_is_my_ip(PRILEVIA.RevenueServiceReference.what_is_my_ipRequest request) {
            return base.Channel.what_is_my_ip(request);
        }
        
        /// <summary>
        /// Takes no arguments and sends an empty request Body. It returns the string in the
        /// response Body's what_is_my_ipResult field without parsing it.
        /// </summary>
        public string what_is_my_ip() {
            PRILEVIA.RevenueServiceReference.what_is_my_ipRequest inValue = new PRILEVIA.RevenueServiceReference.what_is_my_ipRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.what_is_my_ipRequestBody();
            // Explicit interface members cannot be called through the class type. This cast is
            // what routes the request to the forwarding member above and from there to the
            // channel.
            PRILEVIA.RevenueServiceReference.what_is_my_ipResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).what_is_my_ip(inValue);
            // Only the result field is read. If the channel call faulted, the exception has
            // already left the method before this line, since nothing here catches it.
            return retVal.Body.what_is_my_ipResult;
        }
        
        /// <summary>
        /// Async twin of the explicit member. It returns the channel's task for the response
        /// message as is, without awaiting it or adding a continuation.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.what_is_my_ipResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.what_is_my_ipAsync(PRILEVIA.RevenueServiceReference.what_is_my_ipRequest request) {
            return base.Channel.what_is_my_ipAsync(request);
        }
        
        /// <summary>
        /// Builds the same empty request as the sync overload but returns the task for the whole
        /// response message rather than the string. After awaiting, the caller reads
        /// Body.what_is_my_ipResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.what_is_my_ipResponse> what_is_my_ipAsync() {
            PRILEVIA.RevenueServiceReference.what_is_my_ipRequest inValue = new PRILEVIA.RevenueServiceReference.what_is_my_ipRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.what_is_my_ipRequestBody();
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).what_is_my_ipAsync(inValue);
        }
        
        /// <summary>
        /// Passes the get_server_time request message to the channel. Sync callers normally reach
        /// it through the public overload, which supplies the empty Body.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_server_timeResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_server_time(PRILEVIA.RevenueServiceReference.get_server_timeRequest request) {
            return base.Channel.get_server_time(request);
        }
        
        /// <summary>
        /// Sends an empty Body and returns the get_server_timeResult string as received. No
        /// DateTime conversion happens here, so any parsing or comparison with the local clock is
        /// left to the caller.
        /// </summary>
        public string get_server_time() {
            PRILEVIA.RevenueServiceReference.get_server_timeRequest inValue = new PRILEVIA.RevenueServiceReference.get_server_timeRequest();
            // The Body is created even though there is nothing to fill. This gives the request the
            // same shape that every wrapper here builds before sending.
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_server_timeRequestBody();
            PRILEVIA.RevenueServiceReference.get_server_timeResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_server_time(inValue);
            return retVal.Body.get_server_timeResult;
        }
        
        /// <summary>
        /// Task-returning forward of the same request. The response message it yields has the same
        /// shape that the sync path unwraps.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_server_timeResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_server_timeAsync(PRILEVIA.RevenueServiceReference.get_server_timeRequest request) {
            return base.Channel.get_server_timeAsync(request);
        }
        
        /// <summary>
        /// Async counterpart that leaves the string inside the response. Await the task and read
        /// Body.get_server_timeResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_server_timeResponse> get_server_timeAsync() {
            PRILEVIA.RevenueServiceReference.get_server_timeRequest inValue = new PRILEVIA.RevenueServiceReference.get_server_timeRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_server_timeRequestBody();
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_server_timeAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a create_service_user request as built. A caller using this member directly has
        /// to fill all six Body fields itself, as the public overload does.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.create_service_userResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.create_service_user(PRILEVIA.RevenueServiceReference.create_service_userRequest request) {
            return base.Channel.create_service_user(request);
        }
        
        /// <summary>
        /// Copies six string arguments into the request Body and returns the bool in
        /// create_service_userResult. No argument is checked here, so null or empty strings reach
        /// the service as given.
        /// </summary>
        public bool create_service_user(string user_name, string user_password, string ip, string name, string su, string sp) {
            PRILEVIA.RevenueServiceReference.create_service_userRequest inValue = new PRILEVIA.RevenueServiceReference.create_service_userRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.create_service_userRequestBody();
            // Each parameter goes to the Body field of the same name. Keep this mapping in step
            // with the async overload, which repeats the same six assignments.
            inValue.Body.user_name = user_name;
            inValue.Body.user_password = user_password;
            inValue.Body.ip = ip;
            inValue.Body.name = name;
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            // The call blocks until the channel returns a response or throws. Nothing is caught,
            // so communication errors and SOAP faults reach the caller.
            PRILEVIA.RevenueServiceReference.create_service_userResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).create_service_user(inValue);
            return retVal.Body.create_service_userResult;
        }
        
        /// <summary>
        /// Async forward for create_service_user. The task it returns completes with the response
        /// message whose Body holds the bool result.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.create_service_userResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.create_service_userAsync(PRILEVIA.RevenueServiceReference.create_service_userRequest request) {
            return base.Channel.create_service_userAsync(request);
        }
        
        /// <summary>
        /// Fills the same six Body fields as the sync overload. The returned task yields the
        /// response message, and its Body.create_service_userResult holds the bool.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.create_service_userResponse> create_service_userAsync(string user_name, string user_password, string ip, string name, string su, string sp) {
            PRILEVIA.RevenueServiceReference.create_service_userRequest inValue = new PRILEVIA.RevenueServiceReference.create_service_userRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.create_service_userRequestBody();
            inValue.Body.user_name = user_name;
            inValue.Body.user_password = user_password;
            inValue.Body.ip = ip;
            inValue.Body.name = name;
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).create_service_userAsync(inValue);
        }
        
        /// <summary>
        /// Forwards an update_service_user request message to the channel unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.update_service_userResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.update_service_user(PRILEVIA.RevenueServiceReference.update_service_userRequest request) {
            return base.Channel.update_service_user(request);
        }
        
        /// <summary>
        /// Takes the same parameter list and Body mapping as create_service_user, so the two are
        /// called the same way. The bool returned comes from update_service_userResult.
        /// </summary>
        public bool update_service_user(string user_name, string user_password, string ip, string name, string su, string sp) {
            PRILEVIA.RevenueServiceReference.update_service_userRequest inValue = new PRILEVIA.RevenueServiceReference.update_service_userRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.update_service_userRequestBody();
            inValue.Body.user_name = user_name;
            inValue.Body.user_password = user_password;
            inValue.Body.ip = ip;
            inValue.Body.name = name;
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            // As with the create call, the request goes through the interface cast to the explicit
            // member. Any fault raised by the channel leaves the method here.
            PRILEVIA.RevenueServiceReference.update_service_userResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).update_service_user(inValue);
            return retVal.Body.update_service_userResult;
        }
        
        /// <summary>
        /// Async forward for update_service_user, returning the channel's task untouched.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.update_service_userResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.update_service_userAsync(PRILEVIA.RevenueServiceReference.update_service_userRequest request) {
            return base.Channel.update_service_userAsync(request);
        }
        
        /// <summary>
        /// Repeats the six-field mapping of the sync overload. The caller reads
        /// update_service_userResult from the awaited response Body.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.update_service_userResponse> update_service_userAsync(string user_name, string user_password, string ip, string name, string su, string sp) {
            PRILEVIA.RevenueServiceReference.update_service_userRequest inValue = new PRILEVIA.RevenueServiceReference.update_service_userRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.update_service_userRequestBody();
            inValue.Body.user_name = user_name;
            inValue.Body.user_password = user_password;
            inValue.Body.ip = ip;
            inValue.Body.name = name;
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).update_service_userAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_service_users request whose Body carries user_name and user_password.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_service_usersResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_service_users(PRILEVIA.RevenueServiceReference.get_service_usersRequest request) {
            return base.Channel.get_service_users(request);
        }
        
        /// <summary>
        /// Sends only user_name and user_password, unlike most operations here, which take su and
        /// sp. It returns the XElement from get_service_usersResult without reading it, so the
        /// caller walks its children.
        /// </summary>
        public System.Xml.Linq.XElement get_service_users(string user_name, string user_password) {
            PRILEVIA.RevenueServiceReference.get_service_usersRequest inValue = new PRILEVIA.RevenueServiceReference.get_service_usersRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_service_usersRequestBody();
            inValue.Body.user_name = user_name;
            inValue.Body.user_password = user_password;
            PRILEVIA.RevenueServiceReference.get_service_usersResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_service_users(inValue);
            return retVal.Body.get_service_usersResult;
        }
        
        /// <summary>
        /// Async forward for get_service_users.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_service_usersResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_service_usersAsync(PRILEVIA.RevenueServiceReference.get_service_usersRequest request) {
            return base.Channel.get_service_usersAsync(request);
        }
        
        /// <summary>
        /// Async form with the same two Body fields. The element sits in
        /// Body.get_service_usersResult of the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_service_usersResponse> get_service_usersAsync(string user_name, string user_password) {
            PRILEVIA.RevenueServiceReference.get_service_usersRequest inValue = new PRILEVIA.RevenueServiceReference.get_service_usersRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_service_usersRequestBody();
            inValue.Body.user_name = user_name;
            inValue.Body.user_password = user_password;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_service_usersAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a chek_service_user request. The response it returns carries the bool result
        /// plus the un_id and s_user_id fields.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.chek_service_userResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.chek_service_user(PRILEVIA.RevenueServiceReference.chek_service_userRequest request) {
            return base.Channel.chek_service_user(request);
        }
        
        /// <summary>
        /// Sends su and sp, returns the bool chek_service_userResult, and hands back two ints from
        /// the same response through the out parameters un_id and s_user_id. If the response Body
        /// holds un_id 7, s_user_id 3 and result true, the caller gets true with un_id 7 and
        /// s_user_id 3.
        /// </summary>
        public bool chek_service_user(string su, string sp, out int un_id, out int s_user_id) {
            PRILEVIA.RevenueServiceReference.chek_service_userRequest inValue = new PRILEVIA.RevenueServiceReference.chek_service_userRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.chek_service_userRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            PRILEVIA.RevenueServiceReference.chek_service_userResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).chek_service_user(inValue);
            // The out parameters are filled from the response Body before the bool is returned, so
            // they are set even when the result is false. If the channel call throws, this method
            // assigns neither.
            un_id = retVal.Body.un_id;
            s_user_id = retVal.Body.s_user_id;
            return retVal.Body.chek_service_userResult;
        }
        
        /// <summary>
        /// Async forward for chek_service_user. The response message it yields still carries un_id
        /// and s_user_id.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.chek_service_userResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.chek_service_userAsync(PRILEVIA.RevenueServiceReference.chek_service_userRequest request) {
            return base.Channel.chek_service_userAsync(request);
        }
        
        /// <summary>
        /// Has no out parameters because those values are not known when the task is returned.
        /// After awaiting, read un_id and s_user_id from the response Body alongside
        /// chek_service_userResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.chek_service_userResponse> chek_service_userAsync(string su, string sp) {
            PRILEVIA.RevenueServiceReference.chek_service_userRequest inValue = new PRILEVIA.RevenueServiceReference.chek_service_userRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.chek_service_userRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).chek_service_userAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_akciz_codes request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_akciz_codesResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_akciz_codes(PRILEVIA.RevenueServiceReference.get_akciz_codesRequest request) {
            return base.Channel.get_akciz_codes(request);
        }
        
        /// <summary>
        /// Adds the string s_text to su and sp and returns the XElement in get_akciz_codesResult.
        /// s_text is forwarded as is, so trimming or a null value is whatever the caller passes.
        /// </summary>
        public System.Xml.Linq.XElement get_akciz_codes(string su, string sp, string s_text) {
            PRILEVIA.RevenueServiceReference.get_akciz_codesRequest inValue = new PRILEVIA.RevenueServiceReference.get_akciz_codesRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_akciz_codesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.s_text = s_text;
            PRILEVIA.RevenueServiceReference.get_akciz_codesResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_akciz_codes(inValue);
            return retVal.Body.get_akciz_codesResult;
        }
        
        /// <summary>
        /// Async forward for get_akciz_codes, returning the channel's task untouched.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_akciz_codesResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_akciz_codesAsync(PRILEVIA.RevenueServiceReference.get_akciz_codesRequest request) {
            return base.Channel.get_akciz_codesAsync(request);
        }
        
        /// <summary>
        /// Async form with su, sp and s_text set in the Body. The element is read from the awaited
        /// response as Body.get_akciz_codesResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_akciz_codesResponse> get_akciz_codesAsync(string su, string sp, string s_text) {
            PRILEVIA.RevenueServiceReference.get_akciz_codesRequest inValue = new PRILEVIA.RevenueServiceReference.get_akciz_codesRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_akciz_codesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.s_text = s_text;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_akciz_codesAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_waybill_types request carrying only su and sp.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_waybill_typesResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybill_types(PRILEVIA.RevenueServiceReference.get_waybill_typesRequest request) {
            return base.Channel.get_waybill_types(request);
        }
        
        /// <summary>
        /// Takes only su and sp and returns the get_waybill_typesResult element. get_waybill_units,
        /// get_trans_types and get_error_codes have this same two-argument, XElement-returning
        /// shape, each with its own request and response types.
        /// </summary>
        public System.Xml.Linq.XElement get_waybill_types(string su, string sp) {
            PRILEVIA.RevenueServiceReference.get_waybill_typesRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybill_typesRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybill_typesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            PRILEVIA.RevenueServiceReference.get_waybill_typesResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybill_types(inValue);
            return retVal.Body.get_waybill_typesResult;
        }
        
        /// <summary>
        /// Async forward for get_waybill_types.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybill_typesResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybill_typesAsync(PRILEVIA.RevenueServiceReference.get_waybill_typesRequest request) {
            return base.Channel.get_waybill_typesAsync(request);
        }
        
        /// <summary>
        /// Async form of the same two-field request. The result element is in
        /// Body.get_waybill_typesResult of the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybill_typesResponse> get_waybill_typesAsync(string su, string sp) {
            PRILEVIA.RevenueServiceReference.get_waybill_typesRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybill_typesRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybill_typesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybill_typesAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_waybill_units request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_waybill_unitsResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybill_units(PRILEVIA.RevenueServiceReference.get_waybill_unitsRequest request) {
            return base.Channel.get_waybill_units(request);
        }
        
        /// <summary>
        /// Same shape as get_waybill_types. It returns the element in get_waybill_unitsResult
        /// without looking at its content.
        /// </summary>
        public System.Xml.Linq.XElement get_waybill_units(string su, string sp) {
            PRILEVIA.RevenueServiceReference.get_waybill_unitsRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybill_unitsRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybill_unitsRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            PRILEVIA.RevenueServiceReference.get_waybill_unitsResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybill_units(inValue);
            return retVal.Body.get_waybill_unitsResult;
        }
        
        /// <summary>
        /// Async forward for get_waybill_units.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybill_unitsResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybill_unitsAsync(PRILEVIA.RevenueServiceReference.get_waybill_unitsRequest request) {
            return base.Channel.get_waybill_unitsAsync(request);
        }
        
        /// <summary>
        /// Async form. Await the task and read Body.get_waybill_unitsResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybill_unitsResponse> get_waybill_unitsAsync(string su, string sp) {
            PRILEVIA.RevenueServiceReference.get_waybill_unitsRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybill_unitsRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybill_unitsRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybill_unitsAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_trans_types request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_trans_typesResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_trans_types(PRILEVIA.RevenueServiceReference.get_trans_typesRequest request) {
            return base.Channel.get_trans_types(request);
        }
        
        /// <summary>
        /// Sends su and sp and returns the get_trans_typesResult element as received from the
        /// response Body.
        /// </summary>
        public System.Xml.Linq.XElement get_trans_types(string su, string sp) {
            PRILEVIA.RevenueServiceReference.get_trans_typesRequest inValue = new PRILEVIA.RevenueServiceReference.get_trans_typesRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_trans_typesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            PRILEVIA.RevenueServiceReference.get_trans_typesResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_trans_types(inValue);
            return retVal.Body.get_trans_typesResult;
        }
        
        /// <summary>
        /// Async forward for get_trans_types.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_trans_typesResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_trans_typesAsync(PRILEVIA.RevenueServiceReference.get_trans_typesRequest request) {
            return base.Channel.get_trans_typesAsync(request);
        }
        
        /// <summary>
        /// Async form of get_trans_types. The element stays inside the response message until the
        /// caller reads Body.get_trans_typesResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_trans_typesResponse> get_trans_typesAsync(string su, string sp) {
            PRILEVIA.RevenueServiceReference.get_trans_typesRequest inValue = new PRILEVIA.RevenueServiceReference.get_trans_typesRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_trans_typesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_trans_typesAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a save_waybill request whose Body holds an XElement waybill along with su and
        /// sp.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.save_waybillResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.save_waybill(PRILEVIA.RevenueServiceReference.save_waybillRequest request) {
            return base.Channel.save_waybill(request);
        }
        
        /// <summary>
        /// Sends a caller-built XElement as waybill together with su and sp, and returns another
        /// XElement from save_waybillResult. The wrapper does not inspect the input element or the
        /// returned one; any status in the reply has to be read by the caller.
        /// </summary>
        public System.Xml.Linq.XElement save_waybill(string su, string sp, System.Xml.Linq.XElement waybill) {
            PRILEVIA.RevenueServiceReference.save_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.save_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.save_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            // A null waybill is not rejected here. Whether the service accepts it is decided
            // remotely.
            inValue.Body.waybill = waybill;
            PRILEVIA.RevenueServiceReference.save_waybillResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).save_waybill(inValue);
            return retVal.Body.save_waybillResult;
        }
        
        /// <summary>
        /// Async forward for save_waybill.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.save_waybillResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.save_waybillAsync(PRILEVIA.RevenueServiceReference.save_waybillRequest request) {
            return base.Channel.save_waybillAsync(request);
        }
        
        /// <summary>
        /// Async form that sets the same three Body fields. The returned task yields the response
        /// message, with the saved result in Body.save_waybillResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.save_waybillResponse> save_waybillAsync(string su, string sp, System.Xml.Linq.XElement waybill) {
            PRILEVIA.RevenueServiceReference.save_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.save_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.save_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill = waybill;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).save_waybillAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_waybill request keyed by an int waybill_id.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_waybillResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybill(PRILEVIA.RevenueServiceReference.get_waybillRequest request) {
            return base.Channel.get_waybill(request);
        }
        
        /// <summary>
        /// Sends the int waybill_id with su and sp and returns the get_waybillResult element.
        /// get_waybill_by_number has the same shape but is keyed by a string waybill_number.
        /// </summary>
        public System.Xml.Linq.XElement get_waybill(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.get_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            PRILEVIA.RevenueServiceReference.get_waybillResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybill(inValue);
            return retVal.Body.get_waybillResult;
        }
        
        /// <summary>
        /// Async forward for get_waybill.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybillResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybillAsync(PRILEVIA.RevenueServiceReference.get_waybillRequest request) {
            return base.Channel.get_waybillAsync(request);
        }
        
        /// <summary>
        /// Async form keyed by waybill_id. The element is in Body.get_waybillResult of the awaited
        /// response.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybillResponse> get_waybillAsync(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.get_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybillAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_waybill_by_number request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_waybill_by_numberResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybill_by_number(PRILEVIA.RevenueServiceReference.get_waybill_by_numberRequest request) {
            return base.Channel.get_waybill_by_number(request);
        }
        
        /// <summary>
        /// Keyed by the string waybill_number rather than an int id. The string is passed as given,
        /// with no trimming or format check, and the method returns get_waybill_by_numberResult.
        /// </summary>
        public System.Xml.Linq.XElement get_waybill_by_number(string su, string sp, string waybill_number) {
            PRILEVIA.RevenueServiceReference.get_waybill_by_numberRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybill_by_numberRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybill_by_numberRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_number = waybill_number;
            PRILEVIA.RevenueServiceReference.get_waybill_by_numberResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybill_by_number(inValue);
            return retVal.Body.get_waybill_by_numberResult;
        }
        
        /// <summary>
        /// Async forward for get_waybill_by_number.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybill_by_numberResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybill_by_numberAsync(PRILEVIA.RevenueServiceReference.get_waybill_by_numberRequest request) {
            return base.Channel.get_waybill_by_numberAsync(request);
        }
        
        /// <summary>
        /// Async form with su, sp and waybill_number in the Body. The result is in
        /// Body.get_waybill_by_numberResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybill_by_numberResponse> get_waybill_by_numberAsync(string su, string sp, string waybill_number) {
            PRILEVIA.RevenueServiceReference.get_waybill_by_numberRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybill_by_numberRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybill_by_numberRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_number = waybill_number;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybill_by_numberAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_waybills request whose Body holds su, sp and seventeen filter fields.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_waybillsResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybills(PRILEVIA.RevenueServiceReference.get_waybillsRequest request) {
            return base.Channel.get_waybills(request);
        }
        
        /// <summary>
        /// Takes su, sp and seventeen filter values and returns get_waybillsResult. String filters
        /// go as strings, dates as nullable DateTime pairs ending in _s and _e, and full_amount as
        /// a nullable decimal. All of them are copied into the Body with no defaults or checks
        /// applied here.
        /// </summary>
        public System.Xml.Linq.XElement get_waybills(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            PRILEVIA.RevenueServiceReference.get_waybillsRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybillsRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybillsRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            // itypes, statuses and s_user_ids are single strings, so any list has to be put into
            // one string by the caller. This wrapper does no joining or formatting.
            inValue.Body.itypes = itypes;
            inValue.Body.buyer_tin = buyer_tin;
            inValue.Body.statuses = statuses;
            inValue.Body.car_number = car_number;
            // Date ranges go as pairs, and the code does not compare start with end. With
            // begin_date_s set and begin_date_e null, the Body gets the lower bound and a null
            // upper bound, and an end before its start is sent unchanged.
            inValue.Body.begin_date_s = begin_date_s;
            inValue.Body.begin_date_e = begin_date_e;
            inValue.Body.create_date_s = create_date_s;
            inValue.Body.create_date_e = create_date_e;
            inValue.Body.driver_tin = driver_tin;
            inValue.Body.delivery_date_s = delivery_date_s;
            inValue.Body.delivery_date_e = delivery_date_e;
            // full_amount is one nullable decimal, not a range. Passing null leaves that Body
            // field null.
            inValue.Body.full_amount = full_amount;
            inValue.Body.waybill_number = waybill_number;
            inValue.Body.close_date_s = close_date_s;
            inValue.Body.close_date_e = close_date_e;
            inValue.Body.s_user_ids = s_user_ids;
            inValue.Body.comment = comment;
            // The whole filter set travels in one request. The service's reply comes back as a
            // single element in get_waybillsResult.
            PRILEVIA.RevenueServiceReference.get_waybillsResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybills(inValue);
            return retVal.Body.get_waybillsResult;
        }
        
        /// <summary>
        /// Async forward for get_waybills.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybillsResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybillsAsync(PRILEVIA.RevenueServiceReference.get_waybillsRequest request) {
            return base.Channel.get_waybillsAsync(request);
        }
        
        /// <summary>
        /// Async form with the same nineteen parameters in the same order as the sync overload. The
        /// result element is in Body.get_waybillsResult of the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybillsResponse> get_waybillsAsync(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            PRILEVIA.RevenueServiceReference.get_waybillsRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybillsRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybillsRequestBody();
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
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybillsAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_buyer_waybills request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_buyer_waybillsResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_buyer_waybills(PRILEVIA.RevenueServiceReference.get_buyer_waybillsRequest request) {
            return base.Channel.get_buyer_waybills(request);
        }
        
        /// <summary>
        /// Takes the same nineteen parameters as get_waybills in the same order, except that the
        /// fourth is seller_tin instead of buyer_tin. Arguments bind by position, so a value meant
        /// for buyer_tin in get_waybills lands in seller_tin here.
        /// </summary>
        public System.Xml.Linq.XElement get_buyer_waybills(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            PRILEVIA.RevenueServiceReference.get_buyer_waybillsRequest inValue = new PRILEVIA.RevenueServiceReference.get_buyer_waybillsRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_buyer_waybillsRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.itypes = itypes;
            // seller_tin fills the slot that buyer_tin fills in get_waybills. The remaining
            // assignments match that method field for field.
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
            // The reply comes back through the same cast-and-forward path as get_waybills. Only
            // the response type and the result field differ.
            PRILEVIA.RevenueServiceReference.get_buyer_waybillsResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_buyer_waybills(inValue);
            return retVal.Body.get_buyer_waybillsResult;
        }
        
        /// <summary>
        /// Async forward for get_buyer_waybills.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_buyer_waybillsResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_buyer_waybillsAsync(PRILEVIA.RevenueServiceReference.get_buyer_waybillsRequest request) {
            return base.Channel.get_buyer_waybillsAsync(request);
        }
        
        /// <summary>
        /// Async form that keeps seller_tin in fourth place. The element sits in
        /// Body.get_buyer_waybillsResult of the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_buyer_waybillsResponse> get_buyer_waybillsAsync(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            PRILEVIA.RevenueServiceReference.get_buyer_waybillsRequest inValue = new PRILEVIA.RevenueServiceReference.get_buyer_waybillsRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_buyer_waybillsRequestBody();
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
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_buyer_waybillsAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_waybills_ex request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_waybills_exResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybills_ex(PRILEVIA.RevenueServiceReference.get_waybills_exRequest request) {
            return base.Channel.get_waybills_ex(request);
        }
        
        /// <summary>
        /// Adds a twentieth argument to get_waybills: is_confirmed, a nullable int. The other
        /// nineteen arguments map to the Body exactly as in get_waybills, and the result comes from
        /// get_waybills_exResult.
        /// </summary>
        public System.Xml.Linq.XElement get_waybills_ex(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed) {
            PRILEVIA.RevenueServiceReference.get_waybills_exRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybills_exRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybills_exRequestBody();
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
            // is_confirmed is copied as a nullable int. The wrapper gives no meaning to its
            // values, so which numbers the service accepts is not decided here.
            inValue.Body.is_confirmed = is_confirmed;
            PRILEVIA.RevenueServiceReference.get_waybills_exResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybills_ex(inValue);
            return retVal.Body.get_waybills_exResult;
        }
        
        /// <summary>
        /// Async forward for get_waybills_ex.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybills_exResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybills_exAsync(PRILEVIA.RevenueServiceReference.get_waybills_exRequest request) {
            return base.Channel.get_waybills_exAsync(request);
        }
        
        /// <summary>
        /// Async form with twenty parameters. is_confirmed is last in both overloads, so argument
        /// order is the same for sync and async calls.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybills_exResponse> get_waybills_exAsync(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed) {
            PRILEVIA.RevenueServiceReference.get_waybills_exRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybills_exRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybills_exRequestBody();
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
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybills_exAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_buyer_waybills_ex request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_buyer_waybills_exResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_buyer_waybills_ex(PRILEVIA.RevenueServiceReference.get_buyer_waybills_exRequest request) {
            return base.Channel.get_buyer_waybills_ex(request);
        }
        
        /// <summary>
        /// Combines get_buyer_waybills, with seller_tin in fourth place, and the trailing
        /// is_confirmed of get_waybills_ex. That makes twenty parameters, returning the element in
        /// get_buyer_waybills_exResult.
        /// </summary>
        public System.Xml.Linq.XElement get_buyer_waybills_ex(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed) {
            PRILEVIA.RevenueServiceReference.get_buyer_waybills_exRequest inValue = new PRILEVIA.RevenueServiceReference.get_buyer_waybills_exRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_buyer_waybills_exRequestBody();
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
            // As in get_waybills_ex, is_confirmed is the last field set before the request is
            // sent.
            inValue.Body.is_confirmed = is_confirmed;
            PRILEVIA.RevenueServiceReference.get_buyer_waybills_exResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_buyer_waybills_ex(inValue);
            return retVal.Body.get_buyer_waybills_exResult;
        }
        
        /// <summary>
        /// Async forward for get_buyer_waybills_ex.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_buyer_waybills_exResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_buyer_waybills_exAsync(PRILEVIA.RevenueServiceReference.get_buyer_waybills_exRequest request) {
            return base.Channel.get_buyer_waybills_exAsync(request);
        }
        
        /// <summary>
        /// Async form. Read Body.get_buyer_waybills_exResult from the awaited response message.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_buyer_waybills_exResponse> get_buyer_waybills_exAsync(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed) {
            PRILEVIA.RevenueServiceReference.get_buyer_waybills_exRequest inValue = new PRILEVIA.RevenueServiceReference.get_buyer_waybills_exRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_buyer_waybills_exRequestBody();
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
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_buyer_waybills_exAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_transporter_waybills request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_transporter_waybillsResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_transporter_waybills(PRILEVIA.RevenueServiceReference.get_transporter_waybillsRequest request) {
            return base.Channel.get_transporter_waybills(request);
        }
        
        /// <summary>
        /// Has no itypes parameter, so its list runs su, sp, buyer_tin, statuses. Arguments laid
        /// out for get_waybills_ex would be off by one here, and the compiler rejects such a shift
        /// once a string lands on a nullable date. It ends with is_confirmed and returns
        /// get_transporter_waybillsResult.
        /// </summary>
        public System.Xml.Linq.XElement get_transporter_waybills(string su, string sp, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed) {
            PRILEVIA.RevenueServiceReference.get_transporter_waybillsRequest inValue = new PRILEVIA.RevenueServiceReference.get_transporter_waybillsRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_transporter_waybillsRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            // No itypes field is set on this Body. buyer_tin comes straight after the su and sp
            // pair.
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
            PRILEVIA.RevenueServiceReference.get_transporter_waybillsResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_transporter_waybills(inValue);
            return retVal.Body.get_transporter_waybillsResult;
        }
        
        /// <summary>
        /// Async forward for get_transporter_waybills.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_transporter_waybillsResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_transporter_waybillsAsync(PRILEVIA.RevenueServiceReference.get_transporter_waybillsRequest request) {
            return base.Channel.get_transporter_waybillsAsync(request);
        }
        
        /// <summary>
        /// Async form with the same nineteen parameters in the same order. The element is in
        /// Body.get_transporter_waybillsResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_transporter_waybillsResponse> get_transporter_waybillsAsync(string su, string sp, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment, System.Nullable<int> is_confirmed) {
            PRILEVIA.RevenueServiceReference.get_transporter_waybillsRequest inValue = new PRILEVIA.RevenueServiceReference.get_transporter_waybillsRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_transporter_waybillsRequestBody();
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
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_transporter_waybillsAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a send_waybill request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.send_waybillResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.send_waybill(PRILEVIA.RevenueServiceReference.send_waybillRequest request) {
            return base.Channel.send_waybill(request);
        }
        
        /// <summary>
        /// Sends su, sp and waybill_id and returns the string in send_waybillResult as received.
        /// The wrapper does not interpret the string, so turning it into a number or status is up
        /// to the caller.
        /// </summary>
        public string send_waybill(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.send_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.send_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.send_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            PRILEVIA.RevenueServiceReference.send_waybillResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).send_waybill(inValue);
            return retVal.Body.send_waybillResult;
        }
        
        /// <summary>
        /// Async forward for send_waybill.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.send_waybillResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.send_waybillAsync(PRILEVIA.RevenueServiceReference.send_waybillRequest request) {
            return base.Channel.send_waybillAsync(request);
        }
        
        /// <summary>
        /// Async form. The string stays in Body.send_waybillResult of the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.send_waybillResponse> send_waybillAsync(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.send_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.send_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.send_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).send_waybillAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a send_waybil_vd request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.send_waybil_vdResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.send_waybil_vd(PRILEVIA.RevenueServiceReference.send_waybil_vdRequest request) {
            return base.Channel.send_waybil_vd(request);
        }
        
        /// <summary>
        /// Like send_waybill, but with a non-nullable begin_date placed before waybill_id. DateTime
        /// is a value type, so the date cannot be left out; a caller passing default(DateTime)
        /// sends that value.
        /// </summary>
        public string send_waybil_vd(string su, string sp, System.DateTime begin_date, int waybill_id) {
            PRILEVIA.RevenueServiceReference.send_waybil_vdRequest inValue = new PRILEVIA.RevenueServiceReference.send_waybil_vdRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.send_waybil_vdRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.begin_date = begin_date;
            inValue.Body.waybill_id = waybill_id;
            PRILEVIA.RevenueServiceReference.send_waybil_vdResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).send_waybil_vd(inValue);
            return retVal.Body.send_waybil_vdResult;
        }
        
        /// <summary>
        /// Async forward for send_waybil_vd.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.send_waybil_vdResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.send_waybil_vdAsync(PRILEVIA.RevenueServiceReference.send_waybil_vdRequest request) {
            return base.Channel.send_waybil_vdAsync(request);
        }
        
        /// <summary>
        /// Async form. Its order puts begin_date before waybill_id, unlike
        /// send_waybill_transporter, which puts waybill_id first.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.send_waybil_vdResponse> send_waybil_vdAsync(string su, string sp, System.DateTime begin_date, int waybill_id) {
            PRILEVIA.RevenueServiceReference.send_waybil_vdRequest inValue = new PRILEVIA.RevenueServiceReference.send_waybil_vdRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.send_waybil_vdRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.begin_date = begin_date;
            inValue.Body.waybill_id = waybill_id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).send_waybil_vdAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a close_waybill request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.close_waybillResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.close_waybill(PRILEVIA.RevenueServiceReference.close_waybillRequest request) {
            return base.Channel.close_waybill(request);
        }
        
        /// <summary>
        /// Sends su, sp and waybill_id and returns the int close_waybillResult unchanged. Calling
        /// close_waybill(su, sp, 42) builds a Body with waybill_id 42 and returns whatever int the
        /// response carries.
        /// </summary>
        public int close_waybill(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.close_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.close_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.close_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            PRILEVIA.RevenueServiceReference.close_waybillResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).close_waybill(inValue);
            return retVal.Body.close_waybillResult;
        }
        
        /// <summary>
        /// Async forward for close_waybill.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.close_waybillResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.close_waybillAsync(PRILEVIA.RevenueServiceReference.close_waybillRequest request) {
            return base.Channel.close_waybillAsync(request);
        }
        
        /// <summary>
        /// Async form. The int is in Body.close_waybillResult of the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.close_waybillResponse> close_waybillAsync(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.close_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.close_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.close_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).close_waybillAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a close_waybill_vd request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.close_waybill_vdResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.close_waybill_vd(PRILEVIA.RevenueServiceReference.close_waybill_vdRequest request) {
            return base.Channel.close_waybill_vd(request);
        }
        
        /// <summary>
        /// Like close_waybill plus a non-nullable delivery_date placed before waybill_id, returning
        /// close_waybill_vdResult. close_waybill_transporter instead puts delivery_date last.
        /// </summary>
        public int close_waybill_vd(string su, string sp, System.DateTime delivery_date, int waybill_id) {
            PRILEVIA.RevenueServiceReference.close_waybill_vdRequest inValue = new PRILEVIA.RevenueServiceReference.close_waybill_vdRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.close_waybill_vdRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.delivery_date = delivery_date;
            inValue.Body.waybill_id = waybill_id;
            PRILEVIA.RevenueServiceReference.close_waybill_vdResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).close_waybill_vd(inValue);
            return retVal.Body.close_waybill_vdResult;
        }
        
        /// <summary>
        /// Async forward for close_waybill_vd.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.close_waybill_vdResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.close_waybill_vdAsync(PRILEVIA.RevenueServiceReference.close_waybill_vdRequest request) {
            return base.Channel.close_waybill_vdAsync(request);
        }
        
        /// <summary>
        /// Async form with the same four Body fields. Read Body.close_waybill_vdResult after
        /// awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.close_waybill_vdResponse> close_waybill_vdAsync(string su, string sp, System.DateTime delivery_date, int waybill_id) {
            PRILEVIA.RevenueServiceReference.close_waybill_vdRequest inValue = new PRILEVIA.RevenueServiceReference.close_waybill_vdRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.close_waybill_vdRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.delivery_date = delivery_date;
            inValue.Body.waybill_id = waybill_id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).close_waybill_vdAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a ref_waybill request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.ref_waybillResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.ref_waybill(PRILEVIA.RevenueServiceReference.ref_waybillRequest request) {
            return base.Channel.ref_waybill(request);
        }
        
        /// <summary>
        /// Sends su, sp and waybill_id and returns the int ref_waybillResult. It has the same shape
        /// as close_waybill and del_waybill, so the method name alone decides which operation runs.
        /// </summary>
        public int ref_waybill(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.ref_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.ref_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.ref_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            PRILEVIA.RevenueServiceReference.ref_waybillResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).ref_waybill(inValue);
            return retVal.Body.ref_waybillResult;
        }
        
        /// <summary>
        /// Async forward for ref_waybill.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.ref_waybillResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.ref_waybillAsync(PRILEVIA.RevenueServiceReference.ref_waybillRequest request) {
            return base.Channel.ref_waybillAsync(request);
        }
        
        /// <summary>
        /// Async form. The int is in Body.ref_waybillResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.ref_waybillResponse> ref_waybillAsync(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.ref_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.ref_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.ref_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).ref_waybillAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a ref_waybill_vd request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.ref_waybill_vdResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.ref_waybill_vd(PRILEVIA.RevenueServiceReference.ref_waybill_vdRequest request) {
            return base.Channel.ref_waybill_vd(request);
        }
        
        /// <summary>
        /// Like ref_waybill plus a comment string after waybill_id, returning ref_waybill_vdResult.
        /// The comment is passed as given, with no length or null check.
        /// </summary>
        public int ref_waybill_vd(string su, string sp, int waybill_id, string comment) {
            PRILEVIA.RevenueServiceReference.ref_waybill_vdRequest inValue = new PRILEVIA.RevenueServiceReference.ref_waybill_vdRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.ref_waybill_vdRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            inValue.Body.comment = comment;
            PRILEVIA.RevenueServiceReference.ref_waybill_vdResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).ref_waybill_vd(inValue);
            return retVal.Body.ref_waybill_vdResult;
        }
        
        /// <summary>
        /// Async forward for ref_waybill_vd.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.ref_waybill_vdResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.ref_waybill_vdAsync(PRILEVIA.RevenueServiceReference.ref_waybill_vdRequest request) {
            return base.Channel.ref_waybill_vdAsync(request);
        }
        
        /// <summary>
        /// Async form with comment as the last argument, as in the sync overload.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.ref_waybill_vdResponse> ref_waybill_vdAsync(string su, string sp, int waybill_id, string comment) {
            PRILEVIA.RevenueServiceReference.ref_waybill_vdRequest inValue = new PRILEVIA.RevenueServiceReference.ref_waybill_vdRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.ref_waybill_vdRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            inValue.Body.comment = comment;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).ref_waybill_vdAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a del_waybill request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.del_waybillResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.del_waybill(PRILEVIA.RevenueServiceReference.del_waybillRequest request) {
            return base.Channel.del_waybill(request);
        }
        
        /// <summary>
        /// Sends su, sp and waybill_id and returns the int del_waybillResult without checking it. A
        /// caller that needs to know the outcome reads this int.
        /// </summary>
        public int del_waybill(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.del_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.del_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.del_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            PRILEVIA.RevenueServiceReference.del_waybillResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).del_waybill(inValue);
            return retVal.Body.del_waybillResult;
        }
        
        /// <summary>
        /// Async forward for del_waybill.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.del_waybillResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.del_waybillAsync(PRILEVIA.RevenueServiceReference.del_waybillRequest request) {
            return base.Channel.del_waybillAsync(request);
        }
        
        /// <summary>
        /// Async form. Read Body.del_waybillResult from the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.del_waybillResponse> del_waybillAsync(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.del_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.del_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.del_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).del_waybillAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a confirm_waybill request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.confirm_waybillResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.confirm_waybill(PRILEVIA.RevenueServiceReference.confirm_waybillRequest request) {
            return base.Channel.confirm_waybill(request);
        }
        
        /// <summary>
        /// Sends su, sp and waybill_id and returns a bool from confirm_waybillResult rather than
        /// the int used by close and delete. Any detail beyond true or false is not exposed here.
        /// </summary>
        public bool confirm_waybill(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.confirm_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.confirm_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.confirm_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            PRILEVIA.RevenueServiceReference.confirm_waybillResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).confirm_waybill(inValue);
            return retVal.Body.confirm_waybillResult;
        }
        
        /// <summary>
        /// Async forward for confirm_waybill.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.confirm_waybillResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.confirm_waybillAsync(PRILEVIA.RevenueServiceReference.confirm_waybillRequest request) {
            return base.Channel.confirm_waybillAsync(request);
        }
        
        /// <summary>
        /// Async form. The bool is in Body.confirm_waybillResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.confirm_waybillResponse> confirm_waybillAsync(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.confirm_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.confirm_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.confirm_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).confirm_waybillAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a reject_waybill request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.reject_waybillResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.reject_waybill(PRILEVIA.RevenueServiceReference.reject_waybillRequest request) {
            return base.Channel.reject_waybill(request);
        }
        
        /// <summary>
        /// Same three inputs and bool result as confirm_waybill. Only the request type differs, so
        /// choosing the wrong one of the two is not caught by the compiler.
        /// </summary>
        public bool reject_waybill(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.reject_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.reject_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.reject_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            PRILEVIA.RevenueServiceReference.reject_waybillResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).reject_waybill(inValue);
            return retVal.Body.reject_waybillResult;
        }
        
        /// <summary>
        /// Async forward for reject_waybill.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.reject_waybillResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.reject_waybillAsync(PRILEVIA.RevenueServiceReference.reject_waybillRequest request) {
            return base.Channel.reject_waybillAsync(request);
        }
        
        /// <summary>
        /// Async form. Read Body.reject_waybillResult after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.reject_waybillResponse> reject_waybillAsync(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.reject_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.reject_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.reject_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).reject_waybillAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a save_waybill_transporter request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.save_waybill_transporterResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.save_waybill_transporter(PRILEVIA.RevenueServiceReference.save_waybill_transporterRequest request) {
            return base.Channel.save_waybill_transporter(request);
        }
        
        /// <summary>
        /// Sends eleven values, including the ints chek_driver_tin and trans_id among the strings,
        /// and returns save_waybill_transporterResult as an int. reception_info and receiver_info
        /// are neighbouring strings, so swapping them still compiles; the same pair appears in
        /// close_waybill_transporter.
        /// </summary>
        public int save_waybill_transporter(string su, string sp, int waybill_id, string car_number, string driver_tin, int chek_driver_tin, string driver_name, int trans_id, string trans_txt, string reception_info, string receiver_info) {
            PRILEVIA.RevenueServiceReference.save_waybill_transporterRequest inValue = new PRILEVIA.RevenueServiceReference.save_waybill_transporterRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.save_waybill_transporterRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            inValue.Body.car_number = car_number;
            inValue.Body.driver_tin = driver_tin;
            // chek_driver_tin is an int here, not a bool. The wrapper passes its value through
            // without limiting it to any range.
            inValue.Body.chek_driver_tin = chek_driver_tin;
            inValue.Body.driver_name = driver_name;
            // trans_id and trans_txt are set side by side. Nothing here checks that they agree
            // with each other.
            inValue.Body.trans_id = trans_id;
            inValue.Body.trans_txt = trans_txt;
            inValue.Body.reception_info = reception_info;
            inValue.Body.receiver_info = receiver_info;
            PRILEVIA.RevenueServiceReference.save_waybill_transporterResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).save_waybill_transporter(inValue);
            return retVal.Body.save_waybill_transporterResult;
        }
        
        /// <summary>
        /// Async forward for save_waybill_transporter.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.save_waybill_transporterResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.save_waybill_transporterAsync(PRILEVIA.RevenueServiceReference.save_waybill_transporterRequest request) {
            return base.Channel.save_waybill_transporterAsync(request);
        }
        
        /// <summary>
        /// Async form with the same eleven parameters in the same order. The int is in
        /// Body.save_waybill_transporterResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.save_waybill_transporterResponse> save_waybill_transporterAsync(string su, string sp, int waybill_id, string car_number, string driver_tin, int chek_driver_tin, string driver_name, int trans_id, string trans_txt, string reception_info, string receiver_info) {
            PRILEVIA.RevenueServiceReference.save_waybill_transporterRequest inValue = new PRILEVIA.RevenueServiceReference.save_waybill_transporterRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.save_waybill_transporterRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            inValue.Body.car_number = car_number;
            inValue.Body.driver_tin = driver_tin;
            inValue.Body.chek_driver_tin = chek_driver_tin;
            inValue.Body.driver_name = driver_name;
            inValue.Body.trans_id = trans_id;
            inValue.Body.trans_txt = trans_txt;
            inValue.Body.reception_info = reception_info;
            inValue.Body.receiver_info = receiver_info;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).save_waybill_transporterAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a send_waybill_transporter request. Its response carries both an int result and
        /// a waybill_number string.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.send_waybill_transporterResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.send_waybill_transporter(PRILEVIA.RevenueServiceReference.send_waybill_transporterRequest request) {
            return base.Channel.send_waybill_transporter(request);
        }
        
        /// <summary>
        /// Sends su, sp, waybill_id and begin_date, in that order, which is the reverse of
        /// send_waybil_vd's date and id order. It returns the int send_waybill_transporterResult
        /// and passes the response's waybill_number string back through an out parameter.
        /// </summary>
        public int send_waybill_transporter(string su, string sp, int waybill_id, System.DateTime begin_date, out string waybill_number) {
            PRILEVIA.RevenueServiceReference.send_waybill_transporterRequest inValue = new PRILEVIA.RevenueServiceReference.send_waybill_transporterRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.send_waybill_transporterRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            inValue.Body.begin_date = begin_date;
            PRILEVIA.RevenueServiceReference.send_waybill_transporterResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).send_waybill_transporter(inValue);
            // waybill_number is assigned from the response Body before the int is returned, so it
            // is set whatever that int is. If the call throws, it is never assigned here.
            waybill_number = retVal.Body.waybill_number;
            return retVal.Body.send_waybill_transporterResult;
        }
        
        /// <summary>
        /// Async forward for send_waybill_transporter.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.send_waybill_transporterResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.send_waybill_transporterAsync(PRILEVIA.RevenueServiceReference.send_waybill_transporterRequest request) {
            return base.Channel.send_waybill_transporterAsync(request);
        }
        
        /// <summary>
        /// Has no out parameter. After awaiting, read both Body.waybill_number and
        /// Body.send_waybill_transporterResult from the response.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.send_waybill_transporterResponse> send_waybill_transporterAsync(string su, string sp, int waybill_id, System.DateTime begin_date) {
            PRILEVIA.RevenueServiceReference.send_waybill_transporterRequest inValue = new PRILEVIA.RevenueServiceReference.send_waybill_transporterRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.send_waybill_transporterRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            inValue.Body.begin_date = begin_date;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).send_waybill_transporterAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a close_waybill_transporter request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.close_waybill_transporterResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.close_waybill_transporter(PRILEVIA.RevenueServiceReference.close_waybill_transporterRequest request) {
            return base.Channel.close_waybill_transporter(request);
        }
        
        /// <summary>
        /// Sends waybill_id, reception_info, receiver_info and then delivery_date, with the date
        /// last, unlike close_waybill_vd. It returns close_waybill_transporterResult as an int.
        /// </summary>
        public int close_waybill_transporter(string su, string sp, int waybill_id, string reception_info, string receiver_info, System.DateTime delivery_date) {
            PRILEVIA.RevenueServiceReference.close_waybill_transporterRequest inValue = new PRILEVIA.RevenueServiceReference.close_waybill_transporterRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.close_waybill_transporterRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            inValue.Body.reception_info = reception_info;
            inValue.Body.receiver_info = receiver_info;
            inValue.Body.delivery_date = delivery_date;
            PRILEVIA.RevenueServiceReference.close_waybill_transporterResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).close_waybill_transporter(inValue);
            return retVal.Body.close_waybill_transporterResult;
        }
        
        /// <summary>
        /// Async forward for close_waybill_transporter.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.close_waybill_transporterResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.close_waybill_transporterAsync(PRILEVIA.RevenueServiceReference.close_waybill_transporterRequest request) {
            return base.Channel.close_waybill_transporterAsync(request);
        }
        
        /// <summary>
        /// Async form with delivery_date last. Read Body.close_waybill_transporterResult after
        /// awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.close_waybill_transporterResponse> close_waybill_transporterAsync(string su, string sp, int waybill_id, string reception_info, string receiver_info, System.DateTime delivery_date) {
            PRILEVIA.RevenueServiceReference.close_waybill_transporterRequest inValue = new PRILEVIA.RevenueServiceReference.close_waybill_transporterRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.close_waybill_transporterRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            inValue.Body.reception_info = reception_info;
            inValue.Body.receiver_info = receiver_info;
            inValue.Body.delivery_date = delivery_date;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).close_waybill_transporterAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a save_invoice request. Its response carries out_inv_id next to the int result.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.save_invoiceResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.save_invoice(PRILEVIA.RevenueServiceReference.save_invoiceRequest request) {
            return base.Channel.save_invoice(request);
        }
        
        /// <summary>
        /// Sends waybill_id and in_inv_id, returns the int save_invoiceResult and reports
        /// out_inv_id through an out parameter. For example, save_invoice(su, sp, 15, 0, out id)
        /// sends waybill_id 15 and in_inv_id 0, and if the response Body holds out_inv_id 88, id
        /// becomes 88.
        /// </summary>
        public int save_invoice(string su, string sp, int waybill_id, int in_inv_id, out int out_inv_id) {
            PRILEVIA.RevenueServiceReference.save_invoiceRequest inValue = new PRILEVIA.RevenueServiceReference.save_invoiceRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.save_invoiceRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            inValue.Body.in_inv_id = in_inv_id;
            PRILEVIA.RevenueServiceReference.save_invoiceResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).save_invoice(inValue);
            // out_inv_id is copied from the response before the result is returned. in_inv_id and
            // out_inv_id are separate fields, so the value sent in is not carried over into the
            // out value.
            out_inv_id = retVal.Body.out_inv_id;
            return retVal.Body.save_invoiceResult;
        }
        
        /// <summary>
        /// Async forward for save_invoice.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.save_invoiceResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.save_invoiceAsync(PRILEVIA.RevenueServiceReference.save_invoiceRequest request) {
            return base.Channel.save_invoiceAsync(request);
        }
        
        /// <summary>
        /// Has no out parameter. After awaiting, out_inv_id is found in the response Body beside
        /// save_invoiceResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.save_invoiceResponse> save_invoiceAsync(string su, string sp, int waybill_id, int in_inv_id) {
            PRILEVIA.RevenueServiceReference.save_invoiceRequest inValue = new PRILEVIA.RevenueServiceReference.save_invoiceRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.save_invoiceRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            inValue.Body.in_inv_id = in_inv_id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).save_invoiceAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a save_waybill_tamplate request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.save_waybill_tamplateResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.save_waybill_tamplate(PRILEVIA.RevenueServiceReference.save_waybill_tamplateRequest request) {
            return base.Channel.save_waybill_tamplate(request);
        }
        
        /// <summary>
        /// Sends a name string v_name and an XElement waybill with su and sp, and returns an int
        /// from save_waybill_tamplateResult. Unlike save_waybill, which returns an XElement, this
        /// result is a plain int.
        /// </summary>
        public int save_waybill_tamplate(string su, string sp, string v_name, System.Xml.Linq.XElement waybill) {
            PRILEVIA.RevenueServiceReference.save_waybill_tamplateRequest inValue = new PRILEVIA.RevenueServiceReference.save_waybill_tamplateRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.save_waybill_tamplateRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.v_name = v_name;
            inValue.Body.waybill = waybill;
            PRILEVIA.RevenueServiceReference.save_waybill_tamplateResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).save_waybill_tamplate(inValue);
            return retVal.Body.save_waybill_tamplateResult;
        }
        
        /// <summary>
        /// Async forward for save_waybill_tamplate.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.save_waybill_tamplateResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.save_waybill_tamplateAsync(PRILEVIA.RevenueServiceReference.save_waybill_tamplateRequest request) {
            return base.Channel.save_waybill_tamplateAsync(request);
        }
        
        /// <summary>
        /// Async form with the same four Body fields. Read Body.save_waybill_tamplateResult after
        /// awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.save_waybill_tamplateResponse> save_waybill_tamplateAsync(string su, string sp, string v_name, System.Xml.Linq.XElement waybill) {
            PRILEVIA.RevenueServiceReference.save_waybill_tamplateRequest inValue = new PRILEVIA.RevenueServiceReference.save_waybill_tamplateRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.save_waybill_tamplateRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.v_name = v_name;
            inValue.Body.waybill = waybill;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).save_waybill_tamplateAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_waybill_tamplates request. Its response carries both an int result and an
        /// XElement list.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_waybill_tamplatesResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybill_tamplates(PRILEVIA.RevenueServiceReference.get_waybill_tamplatesRequest request) {
            return base.Channel.get_waybill_tamplates(request);
        }
        
        /// <summary>
        /// Sends su and sp, returns the int get_waybill_tamplatesResult and passes the element from
        /// the response's waybill_tamplates field through an out parameter. The caller has to look
        /// at both, since the int and the element arrive separately.
        /// </summary>
        public int get_waybill_tamplates(string su, string sp, out System.Xml.Linq.XElement waybill_tamplates) {
            PRILEVIA.RevenueServiceReference.get_waybill_tamplatesRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybill_tamplatesRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybill_tamplatesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            PRILEVIA.RevenueServiceReference.get_waybill_tamplatesResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybill_tamplates(inValue);
            // The element is copied to the out parameter before the int is returned, so it is set
            // even when the int signals no data. It may be null if the response holds none.
            waybill_tamplates = retVal.Body.waybill_tamplates;
            return retVal.Body.get_waybill_tamplatesResult;
        }
        
        /// <summary>
        /// Async forward for get_waybill_tamplates.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybill_tamplatesResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybill_tamplatesAsync(PRILEVIA.RevenueServiceReference.get_waybill_tamplatesRequest request) {
            return base.Channel.get_waybill_tamplatesAsync(request);
        }
        
        /// <summary>
        /// Async form without the out parameter. Read Body.waybill_tamplates and
        /// Body.get_waybill_tamplatesResult from the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybill_tamplatesResponse> get_waybill_tamplatesAsync(string su, string sp) {
            PRILEVIA.RevenueServiceReference.get_waybill_tamplatesRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybill_tamplatesRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybill_tamplatesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybill_tamplatesAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_c_waybill request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_c_waybillResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_c_waybill(PRILEVIA.RevenueServiceReference.get_c_waybillRequest request) {
            return base.Channel.get_c_waybill(request);
        }
        
        /// <summary>
        /// Sends a required date pair s_dt and e_dt and returns the int get_c_waybillResult. The
        /// out element comes from a Body field also named waybill_tamplates, and the two dates are
        /// not compared here.
        /// </summary>
        public int get_c_waybill(string su, string sp, System.DateTime s_dt, System.DateTime e_dt, out System.Xml.Linq.XElement waybill_tamplates) {
            PRILEVIA.RevenueServiceReference.get_c_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.get_c_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_c_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.s_dt = s_dt;
            inValue.Body.e_dt = e_dt;
            PRILEVIA.RevenueServiceReference.get_c_waybillResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_c_waybill(inValue);
            // This out value comes from this operation's own response type, even though the field
            // name matches the templates list.
            waybill_tamplates = retVal.Body.waybill_tamplates;
            return retVal.Body.get_c_waybillResult;
        }
        
        /// <summary>
        /// Async forward for get_c_waybill.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_c_waybillResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_c_waybillAsync(PRILEVIA.RevenueServiceReference.get_c_waybillRequest request) {
            return base.Channel.get_c_waybillAsync(request);
        }
        
        /// <summary>
        /// Async form. After awaiting, read Body.waybill_tamplates for the element and
        /// Body.get_c_waybillResult for the int.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_c_waybillResponse> get_c_waybillAsync(string su, string sp, System.DateTime s_dt, System.DateTime e_dt) {
            PRILEVIA.RevenueServiceReference.get_c_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.get_c_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_c_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.s_dt = s_dt;
            inValue.Body.e_dt = e_dt;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_c_waybillAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_waybill_tamplate request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_waybill_tamplateResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybill_tamplate(PRILEVIA.RevenueServiceReference.get_waybill_tamplateRequest request) {
            return base.Channel.get_waybill_tamplate(request);
        }
        
        /// <summary>
        /// Sends an int id and returns the int get_waybill_tamplateResult, with the single template
        /// element coming back through the out parameter waybill_tamplate.
        /// </summary>
        public int get_waybill_tamplate(string su, string sp, int id, out System.Xml.Linq.XElement waybill_tamplate) {
            PRILEVIA.RevenueServiceReference.get_waybill_tamplateRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybill_tamplateRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybill_tamplateRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.id = id;
            PRILEVIA.RevenueServiceReference.get_waybill_tamplateResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybill_tamplate(inValue);
            // The singular waybill_tamplate field is read here, not the plural one used by
            // get_waybill_tamplates.
            waybill_tamplate = retVal.Body.waybill_tamplate;
            return retVal.Body.get_waybill_tamplateResult;
        }
        
        /// <summary>
        /// Async forward for get_waybill_tamplate.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybill_tamplateResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybill_tamplateAsync(PRILEVIA.RevenueServiceReference.get_waybill_tamplateRequest request) {
            return base.Channel.get_waybill_tamplateAsync(request);
        }
        
        /// <summary>
        /// Async form. The element is in Body.waybill_tamplate of the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybill_tamplateResponse> get_waybill_tamplateAsync(string su, string sp, int id) {
            PRILEVIA.RevenueServiceReference.get_waybill_tamplateRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybill_tamplateRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybill_tamplateRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.id = id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybill_tamplateAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a delete_waybill_tamplate request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.delete_waybill_tamplateResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.delete_waybill_tamplate(PRILEVIA.RevenueServiceReference.delete_waybill_tamplateRequest request) {
            return base.Channel.delete_waybill_tamplate(request);
        }
        
        /// <summary>
        /// Sends the int id and returns delete_waybill_tamplateResult. The id is the same kind of
        /// key that get_waybill_tamplate takes.
        /// </summary>
        public int delete_waybill_tamplate(string su, string sp, int id) {
            PRILEVIA.RevenueServiceReference.delete_waybill_tamplateRequest inValue = new PRILEVIA.RevenueServiceReference.delete_waybill_tamplateRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.delete_waybill_tamplateRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.id = id;
            PRILEVIA.RevenueServiceReference.delete_waybill_tamplateResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).delete_waybill_tamplate(inValue);
            return retVal.Body.delete_waybill_tamplateResult;
        }
        
        /// <summary>
        /// Async forward for delete_waybill_tamplate.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.delete_waybill_tamplateResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.delete_waybill_tamplateAsync(PRILEVIA.RevenueServiceReference.delete_waybill_tamplateRequest request) {
            return base.Channel.delete_waybill_tamplateAsync(request);
        }
        
        /// <summary>
        /// Async form. Read Body.delete_waybill_tamplateResult after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.delete_waybill_tamplateResponse> delete_waybill_tamplateAsync(string su, string sp, int id) {
            PRILEVIA.RevenueServiceReference.delete_waybill_tamplateRequest inValue = new PRILEVIA.RevenueServiceReference.delete_waybill_tamplateRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.delete_waybill_tamplateRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.id = id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).delete_waybill_tamplateAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a save_bar_code request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.save_bar_codeResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.save_bar_code(PRILEVIA.RevenueServiceReference.save_bar_codeRequest request) {
            return base.Channel.save_bar_code(request);
        }
        
        /// <summary>
        /// Sends bar_code, goods_name, the int unit_id, the string unit_txt and the int a_id, and
        /// returns save_bar_codeResult. unit_id and unit_txt are set independently, so keeping them
        /// consistent is up to the caller.
        /// </summary>
        public int save_bar_code(string su, string sp, string bar_code, string goods_name, int unit_id, string unit_txt, int a_id) {
            PRILEVIA.RevenueServiceReference.save_bar_codeRequest inValue = new PRILEVIA.RevenueServiceReference.save_bar_codeRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.save_bar_codeRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.bar_code = bar_code;
            inValue.Body.goods_name = goods_name;
            inValue.Body.unit_id = unit_id;
            inValue.Body.unit_txt = unit_txt;
            inValue.Body.a_id = a_id;
            PRILEVIA.RevenueServiceReference.save_bar_codeResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).save_bar_code(inValue);
            return retVal.Body.save_bar_codeResult;
        }
        
        /// <summary>
        /// Async forward for save_bar_code.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.save_bar_codeResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.save_bar_codeAsync(PRILEVIA.RevenueServiceReference.save_bar_codeRequest request) {
            return base.Channel.save_bar_codeAsync(request);
        }
        
        /// <summary>
        /// Async form with the same seven parameters. Read Body.save_bar_codeResult after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.save_bar_codeResponse> save_bar_codeAsync(string su, string sp, string bar_code, string goods_name, int unit_id, string unit_txt, int a_id) {
            PRILEVIA.RevenueServiceReference.save_bar_codeRequest inValue = new PRILEVIA.RevenueServiceReference.save_bar_codeRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.save_bar_codeRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.bar_code = bar_code;
            inValue.Body.goods_name = goods_name;
            inValue.Body.unit_id = unit_id;
            inValue.Body.unit_txt = unit_txt;
            inValue.Body.a_id = a_id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).save_bar_codeAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a delete_bar_code request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.delete_bar_codeResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.delete_bar_code(PRILEVIA.RevenueServiceReference.delete_bar_codeRequest request) {
            return base.Channel.delete_bar_code(request);
        }
        
        /// <summary>
        /// Keyed by the bar_code string alone, with no other item fields. It returns
        /// delete_bar_codeResult as an int.
        /// </summary>
        public int delete_bar_code(string su, string sp, string bar_code) {
            PRILEVIA.RevenueServiceReference.delete_bar_codeRequest inValue = new PRILEVIA.RevenueServiceReference.delete_bar_codeRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.delete_bar_codeRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.bar_code = bar_code;
            PRILEVIA.RevenueServiceReference.delete_bar_codeResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).delete_bar_code(inValue);
            return retVal.Body.delete_bar_codeResult;
        }
        
        /// <summary>
        /// Async forward for delete_bar_code.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.delete_bar_codeResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.delete_bar_codeAsync(PRILEVIA.RevenueServiceReference.delete_bar_codeRequest request) {
            return base.Channel.delete_bar_codeAsync(request);
        }
        
        /// <summary>
        /// Async form. The int is in Body.delete_bar_codeResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.delete_bar_codeResponse> delete_bar_codeAsync(string su, string sp, string bar_code) {
            PRILEVIA.RevenueServiceReference.delete_bar_codeRequest inValue = new PRILEVIA.RevenueServiceReference.delete_bar_codeRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.delete_bar_codeRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.bar_code = bar_code;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).delete_bar_codeAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_bar_codes request. Its response carries an int result and a bar_codes
        /// element.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_bar_codesResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_bar_codes(PRILEVIA.RevenueServiceReference.get_bar_codesRequest request) {
            return base.Channel.get_bar_codes(request);
        }
        
        /// <summary>
        /// Sends a bar_code string, returns the int get_bar_codesResult and hands back the
        /// bar_codes element through an out parameter. The string is passed as given, so an empty
        /// or null value reaches the service as is.
        /// </summary>
        public int get_bar_codes(string su, string sp, string bar_code, out System.Xml.Linq.XElement bar_codes) {
            PRILEVIA.RevenueServiceReference.get_bar_codesRequest inValue = new PRILEVIA.RevenueServiceReference.get_bar_codesRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_bar_codesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.bar_code = bar_code;
            PRILEVIA.RevenueServiceReference.get_bar_codesResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_bar_codes(inValue);
            // The out element is taken from the response before the int is returned. Both are set
            // on a normal return.
            bar_codes = retVal.Body.bar_codes;
            return retVal.Body.get_bar_codesResult;
        }
        
        /// <summary>
        /// Async forward for get_bar_codes.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_bar_codesResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_bar_codesAsync(PRILEVIA.RevenueServiceReference.get_bar_codesRequest request) {
            return base.Channel.get_bar_codesAsync(request);
        }
        
        /// <summary>
        /// Async form. After awaiting, read Body.bar_codes as well as Body.get_bar_codesResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_bar_codesResponse> get_bar_codesAsync(string su, string sp, string bar_code) {
            PRILEVIA.RevenueServiceReference.get_bar_codesRequest inValue = new PRILEVIA.RevenueServiceReference.get_bar_codesRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_bar_codesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.bar_code = bar_code;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_bar_codesAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a save_car_numbers request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.save_car_numbersResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.save_car_numbers(PRILEVIA.RevenueServiceReference.save_car_numbersRequest request) {
            return base.Channel.save_car_numbers(request);
        }
        
        /// <summary>
        /// Sends one car_number string and returns save_car_numbersResult. The plural in the method
        /// name does not change the signature, which takes a single string.
        /// </summary>
        public int save_car_numbers(string su, string sp, string car_number) {
            PRILEVIA.RevenueServiceReference.save_car_numbersRequest inValue = new PRILEVIA.RevenueServiceReference.save_car_numbersRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.save_car_numbersRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.car_number = car_number;
            PRILEVIA.RevenueServiceReference.save_car_numbersResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).save_car_numbers(inValue);
            return retVal.Body.save_car_numbersResult;
        }
        
        /// <summary>
        /// Async forward for save_car_numbers.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.save_car_numbersResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.save_car_numbersAsync(PRILEVIA.RevenueServiceReference.save_car_numbersRequest request) {
            return base.Channel.save_car_numbersAsync(request);
        }
        
        /// <summary>
        /// Async form. Read Body.save_car_numbersResult after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.save_car_numbersResponse> save_car_numbersAsync(string su, string sp, string car_number) {
            PRILEVIA.RevenueServiceReference.save_car_numbersRequest inValue = new PRILEVIA.RevenueServiceReference.save_car_numbersRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.save_car_numbersRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.car_number = car_number;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).save_car_numbersAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a delete_car_numbers request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.delete_car_numbersResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.delete_car_numbers(PRILEVIA.RevenueServiceReference.delete_car_numbersRequest request) {
            return base.Channel.delete_car_numbers(request);
        }
        
        /// <summary>
        /// Takes the same single car_number string as save_car_numbers and returns
        /// delete_car_numbersResult as an int.
        /// </summary>
        public int delete_car_numbers(string su, string sp, string car_number) {
            PRILEVIA.RevenueServiceReference.delete_car_numbersRequest inValue = new PRILEVIA.RevenueServiceReference.delete_car_numbersRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.delete_car_numbersRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.car_number = car_number;
            PRILEVIA.RevenueServiceReference.delete_car_numbersResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).delete_car_numbers(inValue);
            return retVal.Body.delete_car_numbersResult;
        }
        
        /// <summary>
        /// Async forward for delete_car_numbers.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.delete_car_numbersResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.delete_car_numbersAsync(PRILEVIA.RevenueServiceReference.delete_car_numbersRequest request) {
            return base.Channel.delete_car_numbersAsync(request);
        }
        
        /// <summary>
        /// Async form. The int is in Body.delete_car_numbersResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.delete_car_numbersResponse> delete_car_numbersAsync(string su, string sp, string car_number) {
            PRILEVIA.RevenueServiceReference.delete_car_numbersRequest inValue = new PRILEVIA.RevenueServiceReference.delete_car_numbersRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.delete_car_numbersRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.car_number = car_number;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).delete_car_numbersAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_car_numbers request. Its response has an int result and a car_numbers
        /// element.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_car_numbersResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_car_numbers(PRILEVIA.RevenueServiceReference.get_car_numbersRequest request) {
            return base.Channel.get_car_numbers(request);
        }
        
        /// <summary>
        /// Sends only su and sp, returns the int get_car_numbersResult and passes the car_numbers
        /// element through an out parameter. This follows the same int-plus-out pattern as
        /// get_bar_codes.
        /// </summary>
        public int get_car_numbers(string su, string sp, out System.Xml.Linq.XElement car_numbers) {
            PRILEVIA.RevenueServiceReference.get_car_numbersRequest inValue = new PRILEVIA.RevenueServiceReference.get_car_numbersRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_car_numbersRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            PRILEVIA.RevenueServiceReference.get_car_numbersResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_car_numbers(inValue);
            // The element is assigned before the int is returned, so callers can use it right
            // after the call.
            car_numbers = retVal.Body.car_numbers;
            return retVal.Body.get_car_numbersResult;
        }
        
        /// <summary>
        /// Async forward for get_car_numbers.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_car_numbersResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_car_numbersAsync(PRILEVIA.RevenueServiceReference.get_car_numbersRequest request) {
            return base.Channel.get_car_numbersAsync(request);
        }
        
        /// <summary>
        /// Async form. After awaiting, read Body.car_numbers and Body.get_car_numbersResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_car_numbersResponse> get_car_numbersAsync(string su, string sp) {
            PRILEVIA.RevenueServiceReference.get_car_numbersRequest inValue = new PRILEVIA.RevenueServiceReference.get_car_numbersRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_car_numbersRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_car_numbersAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_name_from_tin request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_name_from_tinResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_name_from_tin(PRILEVIA.RevenueServiceReference.get_name_from_tinRequest request) {
            return base.Channel.get_name_from_tin(request);
        }
        
        /// <summary>
        /// Sends a tin string and returns the string in get_name_from_tinResult as received.
        /// Whether an unknown tin gives null or some other value depends on the reply, not on this
        /// code.
        /// </summary>
        public string get_name_from_tin(string su, string sp, string tin) {
            PRILEVIA.RevenueServiceReference.get_name_from_tinRequest inValue = new PRILEVIA.RevenueServiceReference.get_name_from_tinRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_name_from_tinRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.tin = tin;
            PRILEVIA.RevenueServiceReference.get_name_from_tinResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_name_from_tin(inValue);
            return retVal.Body.get_name_from_tinResult;
        }
        
        /// <summary>
        /// Async forward for get_name_from_tin.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_name_from_tinResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_name_from_tinAsync(PRILEVIA.RevenueServiceReference.get_name_from_tinRequest request) {
            return base.Channel.get_name_from_tinAsync(request);
        }
        
        /// <summary>
        /// Async form. The string is in Body.get_name_from_tinResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_name_from_tinResponse> get_name_from_tinAsync(string su, string sp, string tin) {
            PRILEVIA.RevenueServiceReference.get_name_from_tinRequest inValue = new PRILEVIA.RevenueServiceReference.get_name_from_tinRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_name_from_tinRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.tin = tin;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_name_from_tinAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_error_codes request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_error_codesResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_error_codes(PRILEVIA.RevenueServiceReference.get_error_codesRequest request) {
            return base.Channel.get_error_codes(request);
        }
        
        /// <summary>
        /// Sends su and sp and returns the get_error_codesResult element. Ints returned by other
        /// operations here are passed on raw, and this element is what the program gets back from
        /// the service for them.
        /// </summary>
        public System.Xml.Linq.XElement get_error_codes(string su, string sp) {
            PRILEVIA.RevenueServiceReference.get_error_codesRequest inValue = new PRILEVIA.RevenueServiceReference.get_error_codesRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_error_codesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            PRILEVIA.RevenueServiceReference.get_error_codesResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_error_codes(inValue);
            return retVal.Body.get_error_codesResult;
        }
        
        /// <summary>
        /// Async forward for get_error_codes.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_error_codesResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_error_codesAsync(PRILEVIA.RevenueServiceReference.get_error_codesRequest request) {
            return base.Channel.get_error_codesAsync(request);
        }
        
        /// <summary>
        /// Async form. Read Body.get_error_codesResult after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_error_codesResponse> get_error_codesAsync(string su, string sp) {
            PRILEVIA.RevenueServiceReference.get_error_codesRequest inValue = new PRILEVIA.RevenueServiceReference.get_error_codesRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_error_codesRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_error_codesAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_tin_from_un_id request. Its response carries a name field beside the
        /// string result.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_tin_from_un_idResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_tin_from_un_id(PRILEVIA.RevenueServiceReference.get_tin_from_un_idRequest request) {
            return base.Channel.get_tin_from_un_id(request);
        }
        
        /// <summary>
        /// Sends the int un_id and returns the string get_tin_from_un_idResult, with the response's
        /// name field coming back through an out parameter. It pairs with chek_service_user, whose
        /// out un_id has the same int type.
        /// </summary>
        public string get_tin_from_un_id(string su, string sp, int un_id, out string name) {
            PRILEVIA.RevenueServiceReference.get_tin_from_un_idRequest inValue = new PRILEVIA.RevenueServiceReference.get_tin_from_un_idRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_tin_from_un_idRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.un_id = un_id;
            PRILEVIA.RevenueServiceReference.get_tin_from_un_idResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_tin_from_un_id(inValue);
            // name is copied before the string result is returned, so both come from one response.
            name = retVal.Body.name;
            return retVal.Body.get_tin_from_un_idResult;
        }
        
        /// <summary>
        /// Async forward for get_tin_from_un_id.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_tin_from_un_idResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_tin_from_un_idAsync(PRILEVIA.RevenueServiceReference.get_tin_from_un_idRequest request) {
            return base.Channel.get_tin_from_un_idAsync(request);
        }
        
        /// <summary>
        /// Async form without the out parameter. Read Body.name and Body.get_tin_from_un_idResult
        /// after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_tin_from_un_idResponse> get_tin_from_un_idAsync(string su, string sp, int un_id) {
            PRILEVIA.RevenueServiceReference.get_tin_from_un_idRequest inValue = new PRILEVIA.RevenueServiceReference.get_tin_from_un_idRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_tin_from_un_idRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.un_id = un_id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_tin_from_un_idAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_payer_type_from_un_id request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_payer_type_from_un_idResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_payer_type_from_un_id(PRILEVIA.RevenueServiceReference.get_payer_type_from_un_idRequest request) {
            return base.Channel.get_payer_type_from_un_id(request);
        }
        
        /// <summary>
        /// Sends the int un_id and returns get_payer_type_from_un_idResult as an int. This code
        /// gives no meaning to the int's values.
        /// </summary>
        public int get_payer_type_from_un_id(string su, string sp, int un_id) {
            PRILEVIA.RevenueServiceReference.get_payer_type_from_un_idRequest inValue = new PRILEVIA.RevenueServiceReference.get_payer_type_from_un_idRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_payer_type_from_un_idRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.un_id = un_id;
            PRILEVIA.RevenueServiceReference.get_payer_type_from_un_idResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_payer_type_from_un_id(inValue);
            return retVal.Body.get_payer_type_from_un_idResult;
        }
        
        /// <summary>
        /// Async forward for get_payer_type_from_un_id.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_payer_type_from_un_idResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_payer_type_from_un_idAsync(PRILEVIA.RevenueServiceReference.get_payer_type_from_un_idRequest request) {
            return base.Channel.get_payer_type_from_un_idAsync(request);
        }
        
        /// <summary>
        /// Async form. The int is in Body.get_payer_type_from_un_idResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_payer_type_from_un_idResponse> get_payer_type_from_un_idAsync(string su, string sp, int un_id) {
            PRILEVIA.RevenueServiceReference.get_payer_type_from_un_idRequest inValue = new PRILEVIA.RevenueServiceReference.get_payer_type_from_un_idRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_payer_type_from_un_idRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.un_id = un_id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_payer_type_from_un_idAsync(inValue);
        }
        
        /// <summary>
        /// Forwards an is_vat_payer request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.is_vat_payerResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.is_vat_payer(PRILEVIA.RevenueServiceReference.is_vat_payerRequest request) {
            return base.Channel.is_vat_payer(request);
        }
        
        /// <summary>
        /// Keyed by the int un_id and returns the bool is_vat_payerResult. is_vat_payer_tin asks
        /// the same kind of question keyed by a tin string.
        /// </summary>
        public bool is_vat_payer(string su, string sp, int un_id) {
            PRILEVIA.RevenueServiceReference.is_vat_payerRequest inValue = new PRILEVIA.RevenueServiceReference.is_vat_payerRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.is_vat_payerRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.un_id = un_id;
            PRILEVIA.RevenueServiceReference.is_vat_payerResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).is_vat_payer(inValue);
            return retVal.Body.is_vat_payerResult;
        }
        
        /// <summary>
        /// Async forward for is_vat_payer.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.is_vat_payerResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.is_vat_payerAsync(PRILEVIA.RevenueServiceReference.is_vat_payerRequest request) {
            return base.Channel.is_vat_payerAsync(request);
        }
        
        /// <summary>
        /// Async form. Read Body.is_vat_payerResult after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.is_vat_payerResponse> is_vat_payerAsync(string su, string sp, int un_id) {
            PRILEVIA.RevenueServiceReference.is_vat_payerRequest inValue = new PRILEVIA.RevenueServiceReference.is_vat_payerRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.is_vat_payerRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.un_id = un_id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).is_vat_payerAsync(inValue);
        }
        
        /// <summary>
        /// Forwards an is_vat_payer_tin request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.is_vat_payer_tinResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.is_vat_payer_tin(PRILEVIA.RevenueServiceReference.is_vat_payer_tinRequest request) {
            return base.Channel.is_vat_payer_tin(request);
        }
        
        /// <summary>
        /// Keyed by the string tin rather than un_id, and returns the bool is_vat_payer_tinResult.
        /// The string is sent without a format check.
        /// </summary>
        public bool is_vat_payer_tin(string su, string sp, string tin) {
            PRILEVIA.RevenueServiceReference.is_vat_payer_tinRequest inValue = new PRILEVIA.RevenueServiceReference.is_vat_payer_tinRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.is_vat_payer_tinRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.tin = tin;
            PRILEVIA.RevenueServiceReference.is_vat_payer_tinResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).is_vat_payer_tin(inValue);
            return retVal.Body.is_vat_payer_tinResult;
        }
        
        /// <summary>
        /// Async forward for is_vat_payer_tin.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.is_vat_payer_tinResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.is_vat_payer_tinAsync(PRILEVIA.RevenueServiceReference.is_vat_payer_tinRequest request) {
            return base.Channel.is_vat_payer_tinAsync(request);
        }
        
        /// <summary>
        /// Async form. The bool is in Body.is_vat_payer_tinResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.is_vat_payer_tinResponse> is_vat_payer_tinAsync(string su, string sp, string tin) {
            PRILEVIA.RevenueServiceReference.is_vat_payer_tinRequest inValue = new PRILEVIA.RevenueServiceReference.is_vat_payer_tinRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.is_vat_payer_tinRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.tin = tin;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).is_vat_payer_tinAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_adjusted_waybills request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_adjusted_waybillsResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_adjusted_waybills(PRILEVIA.RevenueServiceReference.get_adjusted_waybillsRequest request) {
            return base.Channel.get_adjusted_waybills(request);
        }
        
        /// <summary>
        /// Sends a waybill_id and returns the get_adjusted_waybillsResult element. The single-item
        /// get_adjusted_waybill instead takes a field named id.
        /// </summary>
        public System.Xml.Linq.XElement get_adjusted_waybills(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.get_adjusted_waybillsRequest inValue = new PRILEVIA.RevenueServiceReference.get_adjusted_waybillsRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_adjusted_waybillsRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            PRILEVIA.RevenueServiceReference.get_adjusted_waybillsResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_adjusted_waybills(inValue);
            return retVal.Body.get_adjusted_waybillsResult;
        }
        
        /// <summary>
        /// Async forward for get_adjusted_waybills.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_adjusted_waybillsResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_adjusted_waybillsAsync(PRILEVIA.RevenueServiceReference.get_adjusted_waybillsRequest request) {
            return base.Channel.get_adjusted_waybillsAsync(request);
        }
        
        /// <summary>
        /// Async form. Read Body.get_adjusted_waybillsResult after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_adjusted_waybillsResponse> get_adjusted_waybillsAsync(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.get_adjusted_waybillsRequest inValue = new PRILEVIA.RevenueServiceReference.get_adjusted_waybillsRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_adjusted_waybillsRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_adjusted_waybillsAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_adjusted_waybill request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_adjusted_waybillResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_adjusted_waybill(PRILEVIA.RevenueServiceReference.get_adjusted_waybillRequest request) {
            return base.Channel.get_adjusted_waybill(request);
        }
        
        /// <summary>
        /// Sends an int named id, not waybill_id, and returns the get_adjusted_waybillResult
        /// element. An id taken from the plural call's element has to be passed here by the caller.
        /// </summary>
        public System.Xml.Linq.XElement get_adjusted_waybill(string su, string sp, int id) {
            PRILEVIA.RevenueServiceReference.get_adjusted_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.get_adjusted_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_adjusted_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.id = id;
            PRILEVIA.RevenueServiceReference.get_adjusted_waybillResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_adjusted_waybill(inValue);
            return retVal.Body.get_adjusted_waybillResult;
        }
        
        /// <summary>
        /// Async forward for get_adjusted_waybill.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_adjusted_waybillResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_adjusted_waybillAsync(PRILEVIA.RevenueServiceReference.get_adjusted_waybillRequest request) {
            return base.Channel.get_adjusted_waybillAsync(request);
        }
        
        /// <summary>
        /// Async form. The element is in Body.get_adjusted_waybillResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_adjusted_waybillResponse> get_adjusted_waybillAsync(string su, string sp, int id) {
            PRILEVIA.RevenueServiceReference.get_adjusted_waybillRequest inValue = new PRILEVIA.RevenueServiceReference.get_adjusted_waybillRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_adjusted_waybillRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.id = id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_adjusted_waybillAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_print_pdf request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_print_pdfResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_print_pdf(PRILEVIA.RevenueServiceReference.get_print_pdfRequest request) {
            return base.Channel.get_print_pdf(request);
        }
        
        /// <summary>
        /// Sends su, sp and waybill_id and returns the byte array in get_print_pdfResult without
        /// reading it. Saving or showing the bytes is left to the caller.
        /// </summary>
        public byte[] get_print_pdf(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.get_print_pdfRequest inValue = new PRILEVIA.RevenueServiceReference.get_print_pdfRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_print_pdfRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            PRILEVIA.RevenueServiceReference.get_print_pdfResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_print_pdf(inValue);
            return retVal.Body.get_print_pdfResult;
        }
        
        /// <summary>
        /// Async forward for get_print_pdf.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_print_pdfResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_print_pdfAsync(PRILEVIA.RevenueServiceReference.get_print_pdfRequest request) {
            return base.Channel.get_print_pdfAsync(request);
        }
        
        /// <summary>
        /// Async form. After awaiting, the bytes are in Body.get_print_pdfResult.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_print_pdfResponse> get_print_pdfAsync(string su, string sp, int waybill_id) {
            PRILEVIA.RevenueServiceReference.get_print_pdfRequest inValue = new PRILEVIA.RevenueServiceReference.get_print_pdfRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_print_pdfRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.waybill_id = waybill_id;
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_print_pdfAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_waybill_goods_list request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_waybill_goods_listResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybill_goods_list(PRILEVIA.RevenueServiceReference.get_waybill_goods_listRequest request) {
            return base.Channel.get_waybill_goods_list(request);
        }
        
        /// <summary>
        /// Takes exactly the nineteen parameters of get_waybills, with buyer_tin in fourth place,
        /// and returns the get_waybill_goods_listResult element. A filter set built for
        /// get_waybills can be passed here unchanged.
        /// </summary>
        public System.Xml.Linq.XElement get_waybill_goods_list(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            PRILEVIA.RevenueServiceReference.get_waybill_goods_listRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybill_goods_listRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybill_goods_listRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.itypes = itypes;
            inValue.Body.buyer_tin = buyer_tin;
            inValue.Body.statuses = statuses;
            inValue.Body.car_number = car_number;
            // The date pairs are copied as nullable values with no ordering check, as in
            // get_waybills.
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
            PRILEVIA.RevenueServiceReference.get_waybill_goods_listResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybill_goods_list(inValue);
            return retVal.Body.get_waybill_goods_listResult;
        }
        
        /// <summary>
        /// Async forward for get_waybill_goods_list.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybill_goods_listResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_waybill_goods_listAsync(PRILEVIA.RevenueServiceReference.get_waybill_goods_listRequest request) {
            return base.Channel.get_waybill_goods_listAsync(request);
        }
        
        /// <summary>
        /// Async form with the same nineteen parameters. Read Body.get_waybill_goods_listResult
        /// after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_waybill_goods_listResponse> get_waybill_goods_listAsync(string su, string sp, string itypes, string buyer_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            PRILEVIA.RevenueServiceReference.get_waybill_goods_listRequest inValue = new PRILEVIA.RevenueServiceReference.get_waybill_goods_listRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_waybill_goods_listRequestBody();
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
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_waybill_goods_listAsync(inValue);
        }
        
        /// <summary>
        /// Forwards a get_buyer_waybilll_goods_list request message to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PRILEVIA.RevenueServiceReference.get_buyer_waybilll_goods_listResponse PRILEVIA.RevenueServiceReference.WayBillsSoap.get_buyer_waybilll_goods_list(PRILEVIA.RevenueServiceReference.get_buyer_waybilll_goods_listRequest request) {
            return base.Channel.get_buyer_waybilll_goods_list(request);
        }
        
        /// <summary>
        /// Mirrors get_buyer_waybills parameter for parameter, with seller_tin in fourth place, and
        /// returns the get_buyer_waybilll_goods_listResult element. The method name carries three l
        /// letters, and calls must spell it that way.
        /// </summary>
        public System.Xml.Linq.XElement get_buyer_waybilll_goods_list(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            PRILEVIA.RevenueServiceReference.get_buyer_waybilll_goods_listRequest inValue = new PRILEVIA.RevenueServiceReference.get_buyer_waybilll_goods_listRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_buyer_waybilll_goods_listRequestBody();
            inValue.Body.su = su;
            inValue.Body.sp = sp;
            inValue.Body.itypes = itypes;
            // seller_tin takes the slot that buyer_tin holds in get_waybill_goods_list. Swapping
            // between the two lists keeps positions but changes which field is set.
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
            PRILEVIA.RevenueServiceReference.get_buyer_waybilll_goods_listResponse retVal = ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_buyer_waybilll_goods_list(inValue);
            return retVal.Body.get_buyer_waybilll_goods_listResult;
        }
        
        /// <summary>
        /// Async forward for get_buyer_waybilll_goods_list.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_buyer_waybilll_goods_listResponse> PRILEVIA.RevenueServiceReference.WayBillsSoap.get_buyer_waybilll_goods_listAsync(PRILEVIA.RevenueServiceReference.get_buyer_waybilll_goods_listRequest request) {
            return base.Channel.get_buyer_waybilll_goods_listAsync(request);
        }
        
        /// <summary>
        /// Async form with the same nineteen parameters. Read
        /// Body.get_buyer_waybilll_goods_listResult from the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<PRILEVIA.RevenueServiceReference.get_buyer_waybilll_goods_listResponse> get_buyer_waybilll_goods_listAsync(string su, string sp, string itypes, string seller_tin, string statuses, string car_number, System.Nullable<System.DateTime> begin_date_s, System.Nullable<System.DateTime> begin_date_e, System.Nullable<System.DateTime> create_date_s, System.Nullable<System.DateTime> create_date_e, string driver_tin, System.Nullable<System.DateTime> delivery_date_s, System.Nullable<System.DateTime> delivery_date_e, System.Nullable<decimal> full_amount, string waybill_number, System.Nullable<System.DateTime> close_date_s, System.Nullable<System.DateTime> close_date_e, string s_user_ids, string comment) {
            PRILEVIA.RevenueServiceReference.get_buyer_waybilll_goods_listRequest inValue = new PRILEVIA.RevenueServiceReference.get_buyer_waybilll_goods_listRequest();
            inValue.Body = new PRILEVIA.RevenueServiceReference.get_buyer_waybilll_goods_listRequestBody();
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
            return ((PRILEVIA.RevenueServiceReference.WayBillsSoap)(this)).get_buyer_waybilll_goods_listAsync(inValue);
        }
    }
}
