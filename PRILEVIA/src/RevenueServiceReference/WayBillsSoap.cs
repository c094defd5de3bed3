// Service contract and message classes of the revenue service (WayBillsSoap), written from the
// clients that use them: PRILEVIA (net48, synchronous and Task operations) and the Web API (net10.0,
// Task operations only; it links this file together with Reference.cs).
using System.Runtime.Serialization;
using System.ServiceModel;
#if NETFRAMEWORK
using XmlAny = System.Xml.Linq.XElement;
#else
using XmlAny = System.Xml.XmlElement;
#endif

#if NETFRAMEWORK
namespace PRILEVIA.RevenueServiceReference {
#else
namespace RevenueServiceReference {
#endif

    [ServiceContract(Namespace="http://tempuri.org/", ConfigurationName="RevenueServiceReference.WayBillsSoap")]
    public interface WayBillsSoap {
#if NETFRAMEWORK
        [OperationContract(Action="http://tempuri.org/what_is_my_ip", ReplyAction="*")]
        what_is_my_ipResponse what_is_my_ip(what_is_my_ipRequest request);
        [OperationContract(Action="http://tempuri.org/get_server_time", ReplyAction="*")]
        get_server_timeResponse get_server_time(get_server_timeRequest request);
        [OperationContract(Action="http://tempuri.org/create_service_user", ReplyAction="*")]
        create_service_userResponse create_service_user(create_service_userRequest request);
        [OperationContract(Action="http://tempuri.org/update_service_user", ReplyAction="*")]
        update_service_userResponse update_service_user(update_service_userRequest request);
        [OperationContract(Action="http://tempuri.org/get_service_users", ReplyAction="*")]
        get_service_usersResponse get_service_users(get_service_usersRequest request);
        [OperationContract(Action="http://tempuri.org/chek_service_user", ReplyAction="*")]
        chek_service_userResponse chek_service_user(chek_service_userRequest request);
        [OperationContract(Action="http://tempuri.org/get_akciz_codes", ReplyAction="*")]
        get_akciz_codesResponse get_akciz_codes(get_akciz_codesRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybill_types", ReplyAction="*")]
        get_waybill_typesResponse get_waybill_types(get_waybill_typesRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybill_units", ReplyAction="*")]
        get_waybill_unitsResponse get_waybill_units(get_waybill_unitsRequest request);
        [OperationContract(Action="http://tempuri.org/get_trans_types", ReplyAction="*")]
        get_trans_typesResponse get_trans_types(get_trans_typesRequest request);
        [OperationContract(Action="http://tempuri.org/save_waybill", ReplyAction="*")]
        save_waybillResponse save_waybill(save_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybill", ReplyAction="*")]
        get_waybillResponse get_waybill(get_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybill_by_number", ReplyAction="*")]
        get_waybill_by_numberResponse get_waybill_by_number(get_waybill_by_numberRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybills", ReplyAction="*")]
        get_waybillsResponse get_waybills(get_waybillsRequest request);
        [OperationContract(Action="http://tempuri.org/get_buyer_waybills", ReplyAction="*")]
        get_buyer_waybillsResponse get_buyer_waybills(get_buyer_waybillsRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybills_ex", ReplyAction="*")]
        get_waybills_exResponse get_waybills_ex(get_waybills_exRequest request);
        [OperationContract(Action="http://tempuri.org/get_buyer_waybills_ex", ReplyAction="*")]
        get_buyer_waybills_exResponse get_buyer_waybills_ex(get_buyer_waybills_exRequest request);
        [OperationContract(Action="http://tempuri.org/get_transporter_waybills", ReplyAction="*")]
        get_transporter_waybillsResponse get_transporter_waybills(get_transporter_waybillsRequest request);
        [OperationContract(Action="http://tempuri.org/send_waybill", ReplyAction="*")]
        send_waybillResponse send_waybill(send_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/send_waybil_vd", ReplyAction="*")]
        send_waybil_vdResponse send_waybil_vd(send_waybil_vdRequest request);
        [OperationContract(Action="http://tempuri.org/close_waybill", ReplyAction="*")]
        close_waybillResponse close_waybill(close_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/close_waybill_vd", ReplyAction="*")]
        close_waybill_vdResponse close_waybill_vd(close_waybill_vdRequest request);
        [OperationContract(Action="http://tempuri.org/ref_waybill", ReplyAction="*")]
        ref_waybillResponse ref_waybill(ref_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/ref_waybill_vd", ReplyAction="*")]
        ref_waybill_vdResponse ref_waybill_vd(ref_waybill_vdRequest request);
        [OperationContract(Action="http://tempuri.org/del_waybill", ReplyAction="*")]
        del_waybillResponse del_waybill(del_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/confirm_waybill", ReplyAction="*")]
        confirm_waybillResponse confirm_waybill(confirm_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/reject_waybill", ReplyAction="*")]
        reject_waybillResponse reject_waybill(reject_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/save_waybill_transporter", ReplyAction="*")]
        save_waybill_transporterResponse save_waybill_transporter(save_waybill_transporterRequest request);
        [OperationContract(Action="http://tempuri.org/send_waybill_transporter", ReplyAction="*")]
        send_waybill_transporterResponse send_waybill_transporter(send_waybill_transporterRequest request);
        [OperationContract(Action="http://tempuri.org/close_waybill_transporter", ReplyAction="*")]
        close_waybill_transporterResponse close_waybill_transporter(close_waybill_transporterRequest request);
        [OperationContract(Action="http://tempuri.org/save_invoice", ReplyAction="*")]
        save_invoiceResponse save_invoice(save_invoiceRequest request);
        [OperationContract(Action="http://tempuri.org/save_waybill_tamplate", ReplyAction="*")]
        save_waybill_tamplateResponse save_waybill_tamplate(save_waybill_tamplateRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybill_tamplates", ReplyAction="*")]
        get_waybill_tamplatesResponse get_waybill_tamplates(get_waybill_tamplatesRequest request);
        [OperationContract(Action="http://tempuri.org/get_c_waybill", ReplyAction="*")]
        get_c_waybillResponse get_c_waybill(get_c_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybill_tamplate", ReplyAction="*")]
        get_waybill_tamplateResponse get_waybill_tamplate(get_waybill_tamplateRequest request);
        [OperationContract(Action="http://tempuri.org/delete_waybill_tamplate", ReplyAction="*")]
        delete_waybill_tamplateResponse delete_waybill_tamplate(delete_waybill_tamplateRequest request);
        [OperationContract(Action="http://tempuri.org/save_bar_code", ReplyAction="*")]
        save_bar_codeResponse save_bar_code(save_bar_codeRequest request);
        [OperationContract(Action="http://tempuri.org/delete_bar_code", ReplyAction="*")]
        delete_bar_codeResponse delete_bar_code(delete_bar_codeRequest request);
        [OperationContract(Action="http://tempuri.org/get_bar_codes", ReplyAction="*")]
        get_bar_codesResponse get_bar_codes(get_bar_codesRequest request);
        [OperationContract(Action="http://tempuri.org/save_car_numbers", ReplyAction="*")]
        save_car_numbersResponse save_car_numbers(save_car_numbersRequest request);
        [OperationContract(Action="http://tempuri.org/delete_car_numbers", ReplyAction="*")]
        delete_car_numbersResponse delete_car_numbers(delete_car_numbersRequest request);
        [OperationContract(Action="http://tempuri.org/get_car_numbers", ReplyAction="*")]
        get_car_numbersResponse get_car_numbers(get_car_numbersRequest request);
        [OperationContract(Action="http://tempuri.org/get_name_from_tin", ReplyAction="*")]
        get_name_from_tinResponse get_name_from_tin(get_name_from_tinRequest request);
        [OperationContract(Action="http://tempuri.org/get_error_codes", ReplyAction="*")]
        get_error_codesResponse get_error_codes(get_error_codesRequest request);
        [OperationContract(Action="http://tempuri.org/get_tin_from_un_id", ReplyAction="*")]
        get_tin_from_un_idResponse get_tin_from_un_id(get_tin_from_un_idRequest request);
        [OperationContract(Action="http://tempuri.org/get_payer_type_from_un_id", ReplyAction="*")]
        get_payer_type_from_un_idResponse get_payer_type_from_un_id(get_payer_type_from_un_idRequest request);
        [OperationContract(Action="http://tempuri.org/is_vat_payer", ReplyAction="*")]
        is_vat_payerResponse is_vat_payer(is_vat_payerRequest request);
        [OperationContract(Action="http://tempuri.org/is_vat_payer_tin", ReplyAction="*")]
        is_vat_payer_tinResponse is_vat_payer_tin(is_vat_payer_tinRequest request);
        [OperationContract(Action="http://tempuri.org/get_adjusted_waybills", ReplyAction="*")]
        get_adjusted_waybillsResponse get_adjusted_waybills(get_adjusted_waybillsRequest request);
        [OperationContract(Action="http://tempuri.org/get_adjusted_waybill", ReplyAction="*")]
        get_adjusted_waybillResponse get_adjusted_waybill(get_adjusted_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/get_print_pdf", ReplyAction="*")]
        get_print_pdfResponse get_print_pdf(get_print_pdfRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybill_goods_list", ReplyAction="*")]
        get_waybill_goods_listResponse get_waybill_goods_list(get_waybill_goods_listRequest request);
        [OperationContract(Action="http://tempuri.org/get_buyer_waybilll_goods_list", ReplyAction="*")]
        get_buyer_waybilll_goods_listResponse get_buyer_waybilll_goods_list(get_buyer_waybilll_goods_listRequest request);
#endif
        [OperationContract(Action="http://tempuri.org/what_is_my_ip", ReplyAction="*")]
        System.Threading.Tasks.Task<what_is_my_ipResponse> what_is_my_ipAsync(what_is_my_ipRequest request);
        [OperationContract(Action="http://tempuri.org/get_server_time", ReplyAction="*")]
        System.Threading.Tasks.Task<get_server_timeResponse> get_server_timeAsync(get_server_timeRequest request);
        [OperationContract(Action="http://tempuri.org/create_service_user", ReplyAction="*")]
        System.Threading.Tasks.Task<create_service_userResponse> create_service_userAsync(create_service_userRequest request);
        [OperationContract(Action="http://tempuri.org/update_service_user", ReplyAction="*")]
        System.Threading.Tasks.Task<update_service_userResponse> update_service_userAsync(update_service_userRequest request);
        [OperationContract(Action="http://tempuri.org/get_service_users", ReplyAction="*")]
        System.Threading.Tasks.Task<get_service_usersResponse> get_service_usersAsync(get_service_usersRequest request);
        [OperationContract(Action="http://tempuri.org/chek_service_user", ReplyAction="*")]
        System.Threading.Tasks.Task<chek_service_userResponse> chek_service_userAsync(chek_service_userRequest request);
        [OperationContract(Action="http://tempuri.org/get_akciz_codes", ReplyAction="*")]
        System.Threading.Tasks.Task<get_akciz_codesResponse> get_akciz_codesAsync(get_akciz_codesRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybill_types", ReplyAction="*")]
        System.Threading.Tasks.Task<get_waybill_typesResponse> get_waybill_typesAsync(get_waybill_typesRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybill_units", ReplyAction="*")]
        System.Threading.Tasks.Task<get_waybill_unitsResponse> get_waybill_unitsAsync(get_waybill_unitsRequest request);
        [OperationContract(Action="http://tempuri.org/get_trans_types", ReplyAction="*")]
        System.Threading.Tasks.Task<get_trans_typesResponse> get_trans_typesAsync(get_trans_typesRequest request);
        [OperationContract(Action="http://tempuri.org/save_waybill", ReplyAction="*")]
        System.Threading.Tasks.Task<save_waybillResponse> save_waybillAsync(save_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybill", ReplyAction="*")]
        System.Threading.Tasks.Task<get_waybillResponse> get_waybillAsync(get_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybill_by_number", ReplyAction="*")]
        System.Threading.Tasks.Task<get_waybill_by_numberResponse> get_waybill_by_numberAsync(get_waybill_by_numberRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybills", ReplyAction="*")]
        System.Threading.Tasks.Task<get_waybillsResponse> get_waybillsAsync(get_waybillsRequest request);
        [OperationContract(Action="http://tempuri.org/get_buyer_waybills", ReplyAction="*")]
        System.Threading.Tasks.Task<get_buyer_waybillsResponse> get_buyer_waybillsAsync(get_buyer_waybillsRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybills_ex", ReplyAction="*")]
        System.Threading.Tasks.Task<get_waybills_exResponse> get_waybills_exAsync(get_waybills_exRequest request);
        [OperationContract(Action="http://tempuri.org/get_buyer_waybills_ex", ReplyAction="*")]
        System.Threading.Tasks.Task<get_buyer_waybills_exResponse> get_buyer_waybills_exAsync(get_buyer_waybills_exRequest request);
        [OperationContract(Action="http://tempuri.org/get_transporter_waybills", ReplyAction="*")]
        System.Threading.Tasks.Task<get_transporter_waybillsResponse> get_transporter_waybillsAsync(get_transporter_waybillsRequest request);
        [OperationContract(Action="http://tempuri.org/send_waybill", ReplyAction="*")]
        System.Threading.Tasks.Task<send_waybillResponse> send_waybillAsync(send_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/send_waybil_vd", ReplyAction="*")]
        System.Threading.Tasks.Task<send_waybil_vdResponse> send_waybil_vdAsync(send_waybil_vdRequest request);
        [OperationContract(Action="http://tempuri.org/close_waybill", ReplyAction="*")]
        System.Threading.Tasks.Task<close_waybillResponse> close_waybillAsync(close_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/close_waybill_vd", ReplyAction="*")]
        System.Threading.Tasks.Task<close_waybill_vdResponse> close_waybill_vdAsync(close_waybill_vdRequest request);
        [OperationContract(Action="http://tempuri.org/ref_waybill", ReplyAction="*")]
        System.Threading.Tasks.Task<ref_waybillResponse> ref_waybillAsync(ref_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/ref_waybill_vd", ReplyAction="*")]
        System.Threading.Tasks.Task<ref_waybill_vdResponse> ref_waybill_vdAsync(ref_waybill_vdRequest request);
        [OperationContract(Action="http://tempuri.org/del_waybill", ReplyAction="*")]
        System.Threading.Tasks.Task<del_waybillResponse> del_waybillAsync(del_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/confirm_waybill", ReplyAction="*")]
        System.Threading.Tasks.Task<confirm_waybillResponse> confirm_waybillAsync(confirm_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/reject_waybill", ReplyAction="*")]
        System.Threading.Tasks.Task<reject_waybillResponse> reject_waybillAsync(reject_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/save_waybill_transporter", ReplyAction="*")]
        System.Threading.Tasks.Task<save_waybill_transporterResponse> save_waybill_transporterAsync(save_waybill_transporterRequest request);
        [OperationContract(Action="http://tempuri.org/send_waybill_transporter", ReplyAction="*")]
        System.Threading.Tasks.Task<send_waybill_transporterResponse> send_waybill_transporterAsync(send_waybill_transporterRequest request);
        [OperationContract(Action="http://tempuri.org/close_waybill_transporter", ReplyAction="*")]
        System.Threading.Tasks.Task<close_waybill_transporterResponse> close_waybill_transporterAsync(close_waybill_transporterRequest request);
        [OperationContract(Action="http://tempuri.org/save_invoice", ReplyAction="*")]
        System.Threading.Tasks.Task<save_invoiceResponse> save_invoiceAsync(save_invoiceRequest request);
        [OperationContract(Action="http://tempuri.org/save_waybill_tamplate", ReplyAction="*")]
        System.Threading.Tasks.Task<save_waybill_tamplateResponse> save_waybill_tamplateAsync(save_waybill_tamplateRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybill_tamplates", ReplyAction="*")]
        System.Threading.Tasks.Task<get_waybill_tamplatesResponse> get_waybill_tamplatesAsync(get_waybill_tamplatesRequest request);
        [OperationContract(Action="http://tempuri.org/get_c_waybill", ReplyAction="*")]
        System.Threading.Tasks.Task<get_c_waybillResponse> get_c_waybillAsync(get_c_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybill_tamplate", ReplyAction="*")]
        System.Threading.Tasks.Task<get_waybill_tamplateResponse> get_waybill_tamplateAsync(get_waybill_tamplateRequest request);
        [OperationContract(Action="http://tempuri.org/delete_waybill_tamplate", ReplyAction="*")]
        System.Threading.Tasks.Task<delete_waybill_tamplateResponse> delete_waybill_tamplateAsync(delete_waybill_tamplateRequest request);
        [OperationContract(Action="http://tempuri.org/save_bar_code", ReplyAction="*")]
        System.Threading.Tasks.Task<save_bar_codeResponse> save_bar_codeAsync(save_bar_codeRequest request);
        [OperationContract(Action="http://tempuri.org/delete_bar_code", ReplyAction="*")]
        System.Threading.Tasks.Task<delete_bar_codeResponse> delete_bar_codeAsync(delete_bar_codeRequest request);
        [OperationContract(Action="http://tempuri.org/get_bar_codes", ReplyAction="*")]
        System.Threading.Tasks.Task<get_bar_codesResponse> get_bar_codesAsync(get_bar_codesRequest request);
        [OperationContract(Action="http://tempuri.org/save_car_numbers", ReplyAction="*")]
        System.Threading.Tasks.Task<save_car_numbersResponse> save_car_numbersAsync(save_car_numbersRequest request);
        [OperationContract(Action="http://tempuri.org/delete_car_numbers", ReplyAction="*")]
        System.Threading.Tasks.Task<delete_car_numbersResponse> delete_car_numbersAsync(delete_car_numbersRequest request);
        [OperationContract(Action="http://tempuri.org/get_car_numbers", ReplyAction="*")]
        System.Threading.Tasks.Task<get_car_numbersResponse> get_car_numbersAsync(get_car_numbersRequest request);
        [OperationContract(Action="http://tempuri.org/get_name_from_tin", ReplyAction="*")]
        System.Threading.Tasks.Task<get_name_from_tinResponse> get_name_from_tinAsync(get_name_from_tinRequest request);
        [OperationContract(Action="http://tempuri.org/get_error_codes", ReplyAction="*")]
        System.Threading.Tasks.Task<get_error_codesResponse> get_error_codesAsync(get_error_codesRequest request);
        [OperationContract(Action="http://tempuri.org/get_tin_from_un_id", ReplyAction="*")]
        System.Threading.Tasks.Task<get_tin_from_un_idResponse> get_tin_from_un_idAsync(get_tin_from_un_idRequest request);
        [OperationContract(Action="http://tempuri.org/get_payer_type_from_un_id", ReplyAction="*")]
        System.Threading.Tasks.Task<get_payer_type_from_un_idResponse> get_payer_type_from_un_idAsync(get_payer_type_from_un_idRequest request);
        [OperationContract(Action="http://tempuri.org/is_vat_payer", ReplyAction="*")]
        System.Threading.Tasks.Task<is_vat_payerResponse> is_vat_payerAsync(is_vat_payerRequest request);
        [OperationContract(Action="http://tempuri.org/is_vat_payer_tin", ReplyAction="*")]
        System.Threading.Tasks.Task<is_vat_payer_tinResponse> is_vat_payer_tinAsync(is_vat_payer_tinRequest request);
        [OperationContract(Action="http://tempuri.org/get_adjusted_waybills", ReplyAction="*")]
        System.Threading.Tasks.Task<get_adjusted_waybillsResponse> get_adjusted_waybillsAsync(get_adjusted_waybillsRequest request);
        [OperationContract(Action="http://tempuri.org/get_adjusted_waybill", ReplyAction="*")]
        System.Threading.Tasks.Task<get_adjusted_waybillResponse> get_adjusted_waybillAsync(get_adjusted_waybillRequest request);
        [OperationContract(Action="http://tempuri.org/get_print_pdf", ReplyAction="*")]
        System.Threading.Tasks.Task<get_print_pdfResponse> get_print_pdfAsync(get_print_pdfRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybill_goods_list", ReplyAction="*")]
        System.Threading.Tasks.Task<get_waybill_goods_listResponse> get_waybill_goods_listAsync(get_waybill_goods_listRequest request);
        [OperationContract(Action="http://tempuri.org/get_buyer_waybilll_goods_list", ReplyAction="*")]
        System.Threading.Tasks.Task<get_buyer_waybilll_goods_listResponse> get_buyer_waybilll_goods_listAsync(get_buyer_waybilll_goods_listRequest request);
#if !NETFRAMEWORK
        [OperationContract(Action="http://tempuri.org/get_wood_types", ReplyAction="*")]
        System.Threading.Tasks.Task<get_wood_typesResponse> get_wood_typesAsync(get_wood_typesRequest request);
        [OperationContract(Action="http://tempuri.org/get_waybills_v1", ReplyAction="*")]
        System.Threading.Tasks.Task<get_waybills_v1Response> get_waybills_v1Async(get_waybills_v1Request request);
        [OperationContract(Action="http://tempuri.org/get_waybills_medicaments_moh", ReplyAction="*")]
        System.Threading.Tasks.Task<get_waybills_medicaments_mohResponse> get_waybills_medicaments_mohAsync(get_waybills_medicaments_mohRequest request);
#endif
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class create_service_userRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string user_name;
        [DataMember(EmitDefaultValue=false, Order=1)] public string user_password;
        [DataMember(EmitDefaultValue=false, Order=2)] public string ip;
        [DataMember(EmitDefaultValue=false, Order=3)] public string name;
        [DataMember(EmitDefaultValue=false, Order=4)] public string su;
        [DataMember(EmitDefaultValue=false, Order=5)] public string sp;
    }

    [MessageContract(IsWrapped=false)]
    public partial class create_service_userResponse {
        [MessageBodyMember(Name="create_service_userResponse", Namespace="http://tempuri.org/", Order=0)] public create_service_userResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class create_service_userResponseBody {
        [DataMember(Order=0)] public bool create_service_userResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class update_service_userRequest {
        [MessageBodyMember(Name="update_service_user", Namespace="http://tempuri.org/", Order=0)] public update_service_userRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class update_service_userRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string user_name;
        [DataMember(EmitDefaultValue=false, Order=1)] public string user_password;
        [DataMember(EmitDefaultValue=false, Order=2)] public string ip;
        [DataMember(EmitDefaultValue=false, Order=3)] public string name;
        [DataMember(EmitDefaultValue=false, Order=4)] public string su;
        [DataMember(EmitDefaultValue=false, Order=5)] public string sp;
    }

    [MessageContract(IsWrapped=false)]
    public partial class update_service_userResponse {
        [MessageBodyMember(Name="update_service_userResponse", Namespace="http://tempuri.org/", Order=0)] public update_service_userResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class update_service_userResponseBody {
        [DataMember(Order=0)] public bool update_service_userResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_service_usersRequest {
        [MessageBodyMember(Name="get_service_users", Namespace="http://tempuri.org/", Order=0)] public get_service_usersRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_service_usersRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string user_name;
        [DataMember(EmitDefaultValue=false, Order=1)] public string user_password;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_service_usersResponse {
        [MessageBodyMember(Name="get_service_usersResponse", Namespace="http://tempuri.org/", Order=0)] public get_service_usersResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_service_usersResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_service_usersResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class chek_service_userRequest {
        [MessageBodyMember(Name="chek_service_user", Namespace="http://tempuri.org/", Order=0)] public chek_service_userRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class chek_service_userRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
    }

    [MessageContract(IsWrapped=false)]
    public partial class chek_service_userResponse {
        [MessageBodyMember(Name="chek_service_userResponse", Namespace="http://tempuri.org/", Order=0)] public chek_service_userResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class chek_service_userResponseBody {
        [DataMember(Order=0)] public bool chek_service_userResult;
        [DataMember(Order=1)] public int un_id;
        [DataMember(Order=2)] public int s_user_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_akciz_codesRequest {
        [MessageBodyMember(Name="get_akciz_codes", Namespace="http://tempuri.org/", Order=0)] public get_akciz_codesRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_akciz_codesRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(EmitDefaultValue=false, Order=2)] public string s_text;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_akciz_codesResponse {
        [MessageBodyMember(Name="get_akciz_codesResponse", Namespace="http://tempuri.org/", Order=0)] public get_akciz_codesResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_akciz_codesResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_akciz_codesResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybill_typesRequest {
        [MessageBodyMember(Name="get_waybill_types", Namespace="http://tempuri.org/", Order=0)] public get_waybill_typesRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybill_typesRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybill_typesResponse {
        [MessageBodyMember(Name="get_waybill_typesResponse", Namespace="http://tempuri.org/", Order=0)] public get_waybill_typesResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybill_typesResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_waybill_typesResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybill_unitsRequest {
        [MessageBodyMember(Name="get_waybill_units", Namespace="http://tempuri.org/", Order=0)] public get_waybill_unitsRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybill_unitsRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybill_unitsResponse {
        [MessageBodyMember(Name="get_waybill_unitsResponse", Namespace="http://tempuri.org/", Order=0)] public get_waybill_unitsResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybill_unitsResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_waybill_unitsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_trans_typesRequest {
        [MessageBodyMember(Name="get_trans_types", Namespace="http://tempuri.org/", Order=0)] public get_trans_typesRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_trans_typesRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_trans_typesResponse {
        [MessageBodyMember(Name="get_trans_typesResponse", Namespace="http://tempuri.org/", Order=0)] public get_trans_typesResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_trans_typesResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_trans_typesResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class save_waybillRequest {
        [MessageBodyMember(Name="save_waybill", Namespace="http://tempuri.org/", Order=0)] public save_waybillRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class save_waybillRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(EmitDefaultValue=false, Order=2)] public XmlAny waybill;
    }

    [MessageContract(IsWrapped=false)]
    public partial class save_waybillResponse {
        [MessageBodyMember(Name="save_waybillResponse", Namespace="http://tempuri.org/", Order=0)] public save_waybillResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class save_waybillResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny save_waybillResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybillRequest {
        [MessageBodyMember(Name="get_waybill", Namespace="http://tempuri.org/", Order=0)] public get_waybillRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybillRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int waybill_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybillResponse {
        [MessageBodyMember(Name="get_waybillResponse", Namespace="http://tempuri.org/", Order=0)] public get_waybillResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybillResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_waybillResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybill_by_numberRequest {
        [MessageBodyMember(Name="get_waybill_by_number", Namespace="http://tempuri.org/", Order=0)] public get_waybill_by_numberRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybill_by_numberRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(EmitDefaultValue=false, Order=2)] public string waybill_number;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybill_by_numberResponse {
        [MessageBodyMember(Name="get_waybill_by_numberResponse", Namespace="http://tempuri.org/", Order=0)] public get_waybill_by_numberResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybill_by_numberResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_waybill_by_numberResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybillsRequest {
        [MessageBodyMember(Name="get_waybills", Namespace="http://tempuri.org/", Order=0)] public get_waybillsRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybillsRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(EmitDefaultValue=false, Order=2)] public string itypes;
        [DataMember(EmitDefaultValue=false, Order=3)] public string buyer_tin;
        [DataMember(EmitDefaultValue=false, Order=4)] public string statuses;
        [DataMember(EmitDefaultValue=false, Order=5)] public string car_number;
        [DataMember(Order=6)] public System.Nullable<System.DateTime> begin_date_s;
        [DataMember(Order=7)] public System.Nullable<System.DateTime> begin_date_e;
        [DataMember(Order=8)] public System.Nullable<System.DateTime> create_date_s;
        [DataMember(Order=9)] public System.Nullable<System.DateTime> create_date_e;
        [DataMember(EmitDefaultValue=false, Order=10)] public string driver_tin;
        [DataMember(Order=11)] public System.Nullable<System.DateTime> delivery_date_s;
        [DataMember(Order=12)] public System.Nullable<System.DateTime> delivery_date_e;
        [DataMember(Order=13)] public System.Nullable<decimal> full_amount;
        [DataMember(EmitDefaultValue=false, Order=14)] public string waybill_number;
        [DataMember(Order=15)] public System.Nullable<System.DateTime> close_date_s;
        [DataMember(Order=16)] public System.Nullable<System.DateTime> close_date_e;
        [DataMember(EmitDefaultValue=false, Order=17)] public string s_user_ids;
        [DataMember(EmitDefaultValue=false, Order=18)] public string comment;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybillsResponse {
        [MessageBodyMember(Name="get_waybillsResponse", Namespace="http://tempuri.org/", Order=0)] public get_waybillsResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybillsResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_waybillsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_buyer_waybillsRequest {
        [MessageBodyMember(Name="get_buyer_waybills", Namespace="http://tempuri.org/", Order=0)] public get_buyer_waybillsRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_buyer_waybillsRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(EmitDefaultValue=false, Order=2)] public string itypes;
        [DataMember(EmitDefaultValue=false, Order=3)] public string seller_tin;
        [DataMember(EmitDefaultValue=false, Order=4)] public string statuses;
        [DataMember(EmitDefaultValue=false, Order=5)] public string car_number;
        [DataMember(Order=6)] public System.Nullable<System.DateTime> begin_date_s;
        [DataMember(Order=7)] public System.Nullable<System.DateTime> begin_date_e;
        [DataMember(Order=8)] public System.Nullable<System.DateTime> create_date_s;
        [DataMember(Order=9)] public System.Nullable<System.DateTime> create_date_e;
        [DataMember(EmitDefaultValue=false, Order=10)] public string driver_tin;
        [DataMember(Order=11)] public System.Nullable<System.DateTime> delivery_date_s;
        [DataMember(Order=12)] public System.Nullable<System.DateTime> delivery_date_e;
        [DataMember(Order=13)] public System.Nullable<decimal> full_amount;
        [DataMember(EmitDefaultValue=false, Order=14)] public string waybill_number;
        [DataMember(Order=15)] public System.Nullable<System.DateTime> close_date_s;
        [DataMember(Order=16)] public System.Nullable<System.DateTime> close_date_e;
        [DataMember(EmitDefaultValue=false, Order=17)] public string s_user_ids;
        [DataMember(EmitDefaultValue=false, Order=18)] public string comment;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_buyer_waybillsResponse {
        [MessageBodyMember(Name="get_buyer_waybillsResponse", Namespace="http://tempuri.org/", Order=0)] public get_buyer_waybillsResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_buyer_waybillsResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_buyer_waybillsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybills_exRequest {
        [MessageBodyMember(Name="get_waybills_ex", Namespace="http://tempuri.org/", Order=0)] public get_waybills_exRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybills_exRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(EmitDefaultValue=false, Order=2)] public string itypes;
        [DataMember(EmitDefaultValue=false, Order=3)] public string buyer_tin;
        [DataMember(EmitDefaultValue=false, Order=4)] public string statuses;
        [DataMember(EmitDefaultValue=false, Order=5)] public string car_number;
        [DataMember(Order=6)] public System.Nullable<System.DateTime> begin_date_s;
        [DataMember(Order=7)] public System.Nullable<System.DateTime> begin_date_e;
        [DataMember(Order=8)] public System.Nullable<System.DateTime> create_date_s;
        [DataMember(Order=9)] public System.Nullable<System.DateTime> create_date_e;
        [DataMember(EmitDefaultValue=false, Order=10)] public string driver_tin;
        [DataMember(Order=11)] public System.Nullable<System.DateTime> delivery_date_s;
        [DataMember(Order=12)] public System.Nullable<System.DateTime> delivery_date_e;
        [DataMember(Order=13)] public System.Nullable<decimal> full_amount;
        [DataMember(EmitDefaultValue=false, Order=14)] public string waybill_number;
        [DataMember(Order=15)] public System.Nullable<System.DateTime> close_date_s;
        [DataMember(Order=16)] public System.Nullable<System.DateTime> close_date_e;
        [DataMember(EmitDefaultValue=false, Order=17)] public string s_user_ids;
        [DataMember(EmitDefaultValue=false, Order=18)] public string comment;
        [DataMember(Order=19)] public System.Nullable<int> is_confirmed;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybills_exResponse {
        [MessageBodyMember(Name="get_waybills_exResponse", Namespace="http://tempuri.org/", Order=0)] public get_waybills_exResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybills_exResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_waybills_exResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_buyer_waybills_exRequest {
        [MessageBodyMember(Name="get_buyer_waybills_ex", Namespace="http://tempuri.org/", Order=0)] public get_buyer_waybills_exRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_buyer_waybills_exRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(EmitDefaultValue=false, Order=2)] public string itypes;
        [DataMember(EmitDefaultValue=false, Order=3)] public string seller_tin;
        [DataMember(EmitDefaultValue=false, Order=4)] public string statuses;
        [DataMember(EmitDefaultValue=false, Order=5)] public string car_number;
        [DataMember(Order=6)] public System.Nullable<System.DateTime> begin_date_s;
        [DataMember(Order=7)] public System.Nullable<System.DateTime> begin_date_e;
        [DataMember(Order=8)] public System.Nullable<System.DateTime> create_date_s;
        [DataMember(Order=9)] public System.Nullable<System.DateTime> create_date_e;
        [DataMember(EmitDefaultValue=false, Order=10)] public string driver_tin;
        [DataMember(Order=11)] public System.Nullable<System.DateTime> delivery_date_s;
        [DataMember(Order=12)] public System.Nullable<System.DateTime> delivery_date_e;
        [DataMember(Order=13)] public System.Nullable<decimal> full_amount;
        [DataMember(EmitDefaultValue=false, Order=14)] public string waybill_number;
        [DataMember(Order=15)] public System.Nullable<System.DateTime> close_date_s;
        [DataMember(Order=16)] public System.Nullable<System.DateTime> close_date_e;
        [DataMember(EmitDefaultValue=false, Order=17)] public string s_user_ids;
        [DataMember(EmitDefaultValue=false, Order=18)] public string comment;
        [DataMember(Order=19)] public System.Nullable<int> is_confirmed;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_buyer_waybills_exResponse {
        [MessageBodyMember(Name="get_buyer_waybills_exResponse", Namespace="http://tempuri.org/", Order=0)] public get_buyer_waybills_exResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_buyer_waybills_exResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_buyer_waybills_exResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_transporter_waybillsRequest {
        [MessageBodyMember(Name="get_transporter_waybills", Namespace="http://tempuri.org/", Order=0)] public get_transporter_waybillsRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_transporter_waybillsRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(EmitDefaultValue=false, Order=2)] public string buyer_tin;
        [DataMember(EmitDefaultValue=false, Order=3)] public string statuses;
        [DataMember(EmitDefaultValue=false, Order=4)] public string car_number;
        [DataMember(Order=5)] public System.Nullable<System.DateTime> begin_date_s;
        [DataMember(Order=6)] public System.Nullable<System.DateTime> begin_date_e;
        [DataMember(Order=7)] public System.Nullable<System.DateTime> create_date_s;
        [DataMember(Order=8)] public System.Nullable<System.DateTime> create_date_e;
        [DataMember(EmitDefaultValue=false, Order=9)] public string driver_tin;
        [DataMember(Order=10)] public System.Nullable<System.DateTime> delivery_date_s;
        [DataMember(Order=11)] public System.Nullable<System.DateTime> delivery_date_e;
        [DataMember(Order=12)] public System.Nullable<decimal> full_amount;
        [DataMember(EmitDefaultValue=false, Order=13)] public string waybill_number;
        [DataMember(Order=14)] public System.Nullable<System.DateTime> close_date_s;
        [DataMember(Order=15)] public System.Nullable<System.DateTime> close_date_e;
        [DataMember(EmitDefaultValue=false, Order=16)] public string s_user_ids;
        [DataMember(EmitDefaultValue=false, Order=17)] public string comment;
        [DataMember(Order=18)] public System.Nullable<int> is_confirmed;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_transporter_waybillsResponse {
        [MessageBodyMember(Name="get_transporter_waybillsResponse", Namespace="http://tempuri.org/", Order=0)] public get_transporter_waybillsResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_transporter_waybillsResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_transporter_waybillsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class send_waybillRequest {
        [MessageBodyMember(Name="send_waybill", Namespace="http://tempuri.org/", Order=0)] public send_waybillRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class send_waybillRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int waybill_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class send_waybillResponse {
        [MessageBodyMember(Name="send_waybillResponse", Namespace="http://tempuri.org/", Order=0)] public send_waybillResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class send_waybillResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string send_waybillResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class send_waybil_vdRequest {
        [MessageBodyMember(Name="send_waybil_vd", Namespace="http://tempuri.org/", Order=0)] public send_waybil_vdRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class send_waybil_vdRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public System.DateTime begin_date;
        [DataMember(Order=3)] public int waybill_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class send_waybil_vdResponse {
        [MessageBodyMember(Name="send_waybil_vdResponse", Namespace="http://tempuri.org/", Order=0)] public send_waybil_vdResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class send_waybil_vdResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string send_waybil_vdResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class close_waybillRequest {
        [MessageBodyMember(Name="close_waybill", Namespace="http://tempuri.org/", Order=0)] public close_waybillRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class close_waybillRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int waybill_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class close_waybillResponse {
        [MessageBodyMember(Name="close_waybillResponse", Namespace="http://tempuri.org/", Order=0)] public close_waybillResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class close_waybillResponseBody {
        [DataMember(Order=0)] public int close_waybillResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class close_waybill_vdRequest {
        [MessageBodyMember(Name="close_waybill_vd", Namespace="http://tempuri.org/", Order=0)] public close_waybill_vdRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class close_waybill_vdRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public System.DateTime delivery_date;
        [DataMember(Order=3)] public int waybill_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class close_waybill_vdResponse {
        [MessageBodyMember(Name="close_waybill_vdResponse", Namespace="http://tempuri.org/", Order=0)] public close_waybill_vdResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class close_waybill_vdResponseBody {
        [DataMember(Order=0)] public int close_waybill_vdResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class ref_waybillRequest {
        [MessageBodyMember(Name="ref_waybill", Namespace="http://tempuri.org/", Order=0)] public ref_waybillRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ref_waybillRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int waybill_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class ref_waybillResponse {
        [MessageBodyMember(Name="ref_waybillResponse", Namespace="http://tempuri.org/", Order=0)] public ref_waybillResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ref_waybillResponseBody {
        [DataMember(Order=0)] public int ref_waybillResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class ref_waybill_vdRequest {
        [MessageBodyMember(Name="ref_waybill_vd", Namespace="http://tempuri.org/", Order=0)] public ref_waybill_vdRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ref_waybill_vdRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int waybill_id;
        [DataMember(EmitDefaultValue=false, Order=3)] public string comment;
    }

    [MessageContract(IsWrapped=false)]
    public partial class ref_waybill_vdResponse {
        [MessageBodyMember(Name="ref_waybill_vdResponse", Namespace="http://tempuri.org/", Order=0)] public ref_waybill_vdResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ref_waybill_vdResponseBody {
        [DataMember(Order=0)] public int ref_waybill_vdResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class del_waybillRequest {
        [MessageBodyMember(Name="del_waybill", Namespace="http://tempuri.org/", Order=0)] public del_waybillRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class del_waybillRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int waybill_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class del_waybillResponse {
        [MessageBodyMember(Name="del_waybillResponse", Namespace="http://tempuri.org/", Order=0)] public del_waybillResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class del_waybillResponseBody {
        [DataMember(Order=0)] public int del_waybillResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class confirm_waybillRequest {
        [MessageBodyMember(Name="confirm_waybill", Namespace="http://tempuri.org/", Order=0)] public confirm_waybillRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class confirm_waybillRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int waybill_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class confirm_waybillResponse {
        [MessageBodyMember(Name="confirm_waybillResponse", Namespace="http://tempuri.org/", Order=0)] public confirm_waybillResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class confirm_waybillResponseBody {
        [DataMember(Order=0)] public bool confirm_waybillResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class reject_waybillRequest {
        [MessageBodyMember(Name="reject_waybill", Namespace="http://tempuri.org/", Order=0)] public reject_waybillRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class reject_waybillRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int waybill_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class reject_waybillResponse {
        [MessageBodyMember(Name="reject_waybillResponse", Namespace="http://tempuri.org/", Order=0)] public reject_waybillResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class reject_waybillResponseBody {
        [DataMember(Order=0)] public bool reject_waybillResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class save_waybill_transporterRequest {
        [MessageBodyMember(Name="save_waybill_transporter", Namespace="http://tempuri.org/", Order=0)] public save_waybill_transporterRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class save_waybill_transporterRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int waybill_id;
        [DataMember(EmitDefaultValue=false, Order=3)] public string car_number;
        [DataMember(EmitDefaultValue=false, Order=4)] public string driver_tin;
        [DataMember(Order=5)] public int chek_driver_tin;
        [DataMember(EmitDefaultValue=false, Order=6)] public string driver_name;
        [DataMember(Order=7)] public int trans_id;
        [DataMember(EmitDefaultValue=false, Order=8)] public string trans_txt;
        [DataMember(EmitDefaultValue=false, Order=9)] public string transporter_tin;
        [DataMember(EmitDefaultValue=false, Order=10)] public string reception_info;
        [DataMember(EmitDefaultValue=false, Order=11)] public string receiver_info;
    }

    [MessageContract(IsWrapped=false)]
    public partial class save_waybill_transporterResponse {
        [MessageBodyMember(Name="save_waybill_transporterResponse", Namespace="http://tempuri.org/", Order=0)] public save_waybill_transporterResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class save_waybill_transporterResponseBody {
        [DataMember(Order=0)] public int save_waybill_transporterResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class send_waybill_transporterRequest {
        [MessageBodyMember(Name="send_waybill_transporter", Namespace="http://tempuri.org/", Order=0)] public send_waybill_transporterRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class send_waybill_transporterRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int waybill_id;
        [DataMember(Order=3)] public System.DateTime begin_date;
    }

    [MessageContract(IsWrapped=false)]
    public partial class send_waybill_transporterResponse {
        [MessageBodyMember(Name="send_waybill_transporterResponse", Namespace="http://tempuri.org/", Order=0)] public send_waybill_transporterResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class send_waybill_transporterResponseBody {
        [DataMember(Order=0)] public int send_waybill_transporterResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public string waybill_number;
    }

    [MessageContract(IsWrapped=false)]
    public partial class close_waybill_transporterRequest {
        [MessageBodyMember(Name="close_waybill_transporter", Namespace="http://tempuri.org/", Order=0)] public close_waybill_transporterRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class close_waybill_transporterRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int waybill_id;
        [DataMember(EmitDefaultValue=false, Order=3)] public string reception_info;
        [DataMember(EmitDefaultValue=false, Order=4)] public string receiver_info;
        [DataMember(Order=5)] public System.DateTime delivery_date;
    }

    [MessageContract(IsWrapped=false)]
    public partial class close_waybill_transporterResponse {
        [MessageBodyMember(Name="close_waybill_transporterResponse", Namespace="http://tempuri.org/", Order=0)] public close_waybill_transporterResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class close_waybill_transporterResponseBody {
        [DataMember(Order=0)] public int close_waybill_transporterResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class save_invoiceRequest {
        [MessageBodyMember(Name="save_invoice", Namespace="http://tempuri.org/", Order=0)] public save_invoiceRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class save_invoiceRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int waybill_id;
        [DataMember(Order=3)] public int in_inv_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class save_invoiceResponse {
        [MessageBodyMember(Name="save_invoiceResponse", Namespace="http://tempuri.org/", Order=0)] public save_invoiceResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class save_invoiceResponseBody {
        [DataMember(Order=0)] public int save_invoiceResult;
        [DataMember(Order=1)] public int out_inv_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class save_waybill_tamplateRequest {
        [MessageBodyMember(Name="save_waybill_tamplate", Namespace="http://tempuri.org/", Order=0)] public save_waybill_tamplateRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class save_waybill_tamplateRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(EmitDefaultValue=false, Order=2)] public string v_name;
        [DataMember(EmitDefaultValue=false, Order=3)] public XmlAny waybill;
    }

    [MessageContract(IsWrapped=false)]
    public partial class save_waybill_tamplateResponse {
        [MessageBodyMember(Name="save_waybill_tamplateResponse", Namespace="http://tempuri.org/", Order=0)] public save_waybill_tamplateResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class save_waybill_tamplateResponseBody {
        [DataMember(Order=0)] public int save_waybill_tamplateResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybill_tamplatesRequest {
        [MessageBodyMember(Name="get_waybill_tamplates", Namespace="http://tempuri.org/", Order=0)] public get_waybill_tamplatesRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybill_tamplatesRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybill_tamplatesResponse {
        [MessageBodyMember(Name="get_waybill_tamplatesResponse", Namespace="http://tempuri.org/", Order=0)] public get_waybill_tamplatesResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybill_tamplatesResponseBody {
        [DataMember(Order=0)] public int get_waybill_tamplatesResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public XmlAny waybill_tamplates;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_c_waybillRequest {
        [MessageBodyMember(Name="get_c_waybill", Namespace="http://tempuri.org/", Order=0)] public get_c_waybillRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_c_waybillRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public System.DateTime s_dt;
        [DataMember(Order=3)] public System.DateTime e_dt;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_c_waybillResponse {
        [MessageBodyMember(Name="get_c_waybillResponse", Namespace="http://tempuri.org/", Order=0)] public get_c_waybillResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_c_waybillResponseBody {
        [DataMember(Order=0)] public int get_c_waybillResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public XmlAny waybill_tamplates;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybill_tamplateRequest {
        [MessageBodyMember(Name="get_waybill_tamplate", Namespace="http://tempuri.org/", Order=0)] public get_waybill_tamplateRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybill_tamplateRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybill_tamplateResponse {
        [MessageBodyMember(Name="get_waybill_tamplateResponse", Namespace="http://tempuri.org/", Order=0)] public get_waybill_tamplateResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybill_tamplateResponseBody {
        [DataMember(Order=0)] public int get_waybill_tamplateResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public XmlAny waybill_tamplate;
    }

    [MessageContract(IsWrapped=false)]
    public partial class delete_waybill_tamplateRequest {
        [MessageBodyMember(Name="delete_waybill_tamplate", Namespace="http://tempuri.org/", Order=0)] public delete_waybill_tamplateRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class delete_waybill_tamplateResponse {
        [MessageBodyMember(Name="delete_waybill_tamplateResponse", Namespace="http://tempuri.org/", Order=0)] public delete_waybill_tamplateResponseBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class save_bar_codeResponse {
        [MessageBodyMember(Name="save_bar_codeResponse", Namespace="http://tempuri.org/", Order=0)] public save_bar_codeResponseBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class delete_bar_codeRequest {
        [MessageBodyMember(Name="delete_bar_code", Namespace="http://tempuri.org/", Order=0)] public delete_bar_codeRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class delete_bar_codeResponseBody {
        [DataMember(Order=0)] public int delete_bar_codeResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class save_car_numbersRequest {
        [MessageBodyMember(Name="save_car_numbers", Namespace="http://tempuri.org/", Order=0)] public save_car_numbersRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class save_car_numbersResponse {
        [MessageBodyMember(Name="save_car_numbersResponse", Namespace="http://tempuri.org/", Order=0)] public save_car_numbersResponseBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_car_numbersRequest {
        [MessageBodyMember(Name="get_car_numbers", Namespace="http://tempuri.org/", Order=0)] public get_car_numbersRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_name_from_tinRequest {
        [MessageBodyMember(Name="get_name_from_tin", Namespace="http://tempuri.org/", Order=0)] public get_name_from_tinRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_name_from_tinResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string get_name_from_tinResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_error_codesRequest {
        [MessageBodyMember(Name="get_error_codes", Namespace="http://tempuri.org/", Order=0)] public get_error_codesRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_error_codesResponse {
        [MessageBodyMember(Name="get_error_codesResponse", Namespace="http://tempuri.org/", Order=0)] public get_error_codesResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_error_codesResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_error_codesResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_tin_from_un_idRequest {
        [MessageBodyMember(Name="get_tin_from_un_id", Namespace="http://tempuri.org/", Order=0)] public get_tin_from_un_idRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_tin_from_un_idRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int un_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_tin_from_un_idResponse {
        [MessageBodyMember(Name="get_tin_from_un_idResponse", Namespace="http://tempuri.org/", Order=0)] public get_tin_from_un_idResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_tin_from_un_idResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string get_tin_from_un_idResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public string name;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_payer_type_from_un_idRequest {
        [MessageBodyMember(Name="get_payer_type_from_un_id", Namespace="http://tempuri.org/", Order=0)] public get_payer_type_from_un_idRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_payer_type_from_un_idRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int un_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_payer_type_from_un_idResponse {
        [MessageBodyMember(Name="get_payer_type_from_un_idResponse", Namespace="http://tempuri.org/", Order=0)] public get_payer_type_from_un_idResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_payer_type_from_un_idResponseBody {
        [DataMember(Order=0)] public int get_payer_type_from_un_idResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class is_vat_payerRequest {
        [MessageBodyMember(Name="is_vat_payer", Namespace="http://tempuri.org/", Order=0)] public is_vat_payerRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class is_vat_payerRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int un_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class is_vat_payerResponse {
        [MessageBodyMember(Name="is_vat_payerResponse", Namespace="http://tempuri.org/", Order=0)] public is_vat_payerResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class is_vat_payerResponseBody {
        [DataMember(Order=0)] public bool is_vat_payerResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class is_vat_payer_tinRequest {
        [MessageBodyMember(Name="is_vat_payer_tin", Namespace="http://tempuri.org/", Order=0)] public is_vat_payer_tinRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class is_vat_payer_tinRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(EmitDefaultValue=false, Order=2)] public string tin;
    }

    [MessageContract(IsWrapped=false)]
    public partial class is_vat_payer_tinResponse {
        [MessageBodyMember(Name="is_vat_payer_tinResponse", Namespace="http://tempuri.org/", Order=0)] public is_vat_payer_tinResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class is_vat_payer_tinResponseBody {
        [DataMember(Order=0)] public bool is_vat_payer_tinResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_adjusted_waybillsRequest {
        [MessageBodyMember(Name="get_adjusted_waybills", Namespace="http://tempuri.org/", Order=0)] public get_adjusted_waybillsRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_adjusted_waybillsRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int waybill_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_adjusted_waybillsResponse {
        [MessageBodyMember(Name="get_adjusted_waybillsResponse", Namespace="http://tempuri.org/", Order=0)] public get_adjusted_waybillsResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_adjusted_waybillsResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_adjusted_waybillsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_adjusted_waybillRequest {
        [MessageBodyMember(Name="get_adjusted_waybill", Namespace="http://tempuri.org/", Order=0)] public get_adjusted_waybillRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_adjusted_waybillRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_adjusted_waybillResponse {
        [MessageBodyMember(Name="get_adjusted_waybillResponse", Namespace="http://tempuri.org/", Order=0)] public get_adjusted_waybillResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_adjusted_waybillResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_adjusted_waybillResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_print_pdfRequest {
        [MessageBodyMember(Name="get_print_pdf", Namespace="http://tempuri.org/", Order=0)] public get_print_pdfRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_print_pdfRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(Order=2)] public int waybill_id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_print_pdfResponse {
        [MessageBodyMember(Name="get_print_pdfResponse", Namespace="http://tempuri.org/", Order=0)] public get_print_pdfResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_print_pdfResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public byte[] get_print_pdfResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybill_goods_listRequest {
        [MessageBodyMember(Name="get_waybill_goods_list", Namespace="http://tempuri.org/", Order=0)] public get_waybill_goods_listRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybill_goods_listRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(EmitDefaultValue=false, Order=2)] public string itypes;
        [DataMember(EmitDefaultValue=false, Order=3)] public string buyer_tin;
        [DataMember(EmitDefaultValue=false, Order=4)] public string statuses;
        [DataMember(EmitDefaultValue=false, Order=5)] public string car_number;
        [DataMember(Order=6)] public System.Nullable<System.DateTime> begin_date_s;
        [DataMember(Order=7)] public System.Nullable<System.DateTime> begin_date_e;
        [DataMember(Order=8)] public System.Nullable<System.DateTime> create_date_s;
        [DataMember(Order=9)] public System.Nullable<System.DateTime> create_date_e;
        [DataMember(EmitDefaultValue=false, Order=10)] public string driver_tin;
        [DataMember(Order=11)] public System.Nullable<System.DateTime> delivery_date_s;
        [DataMember(Order=12)] public System.Nullable<System.DateTime> delivery_date_e;
        [DataMember(Order=13)] public System.Nullable<decimal> full_amount;
        [DataMember(EmitDefaultValue=false, Order=14)] public string waybill_number;
        [DataMember(Order=15)] public System.Nullable<System.DateTime> close_date_s;
        [DataMember(Order=16)] public System.Nullable<System.DateTime> close_date_e;
        [DataMember(EmitDefaultValue=false, Order=17)] public string s_user_ids;
        [DataMember(EmitDefaultValue=false, Order=18)] public string comment;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybill_goods_listResponse {
        [MessageBodyMember(Name="get_waybill_goods_listResponse", Namespace="http://tempuri.org/", Order=0)] public get_waybill_goods_listResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybill_goods_listResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_waybill_goods_listResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_buyer_waybilll_goods_listRequest {
        [MessageBodyMember(Name="get_buyer_waybilll_goods_list", Namespace="http://tempuri.org/", Order=0)] public get_buyer_waybilll_goods_listRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_buyer_waybilll_goods_listRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(EmitDefaultValue=false, Order=2)] public string itypes;
        [DataMember(EmitDefaultValue=false, Order=3)] public string seller_tin;
        [DataMember(EmitDefaultValue=false, Order=4)] public string statuses;
        [DataMember(EmitDefaultValue=false, Order=5)] public string car_number;
        [DataMember(Order=6)] public System.Nullable<System.DateTime> begin_date_s;
        [DataMember(Order=7)] public System.Nullable<System.DateTime> begin_date_e;
        [DataMember(Order=8)] public System.Nullable<System.DateTime> create_date_s;
        [DataMember(Order=9)] public System.Nullable<System.DateTime> create_date_e;
        [DataMember(EmitDefaultValue=false, Order=10)] public string driver_tin;
        [DataMember(Order=11)] public System.Nullable<System.DateTime> delivery_date_s;
        [DataMember(Order=12)] public System.Nullable<System.DateTime> delivery_date_e;
        [DataMember(Order=13)] public System.Nullable<decimal> full_amount;
        [DataMember(EmitDefaultValue=false, Order=14)] public string waybill_number;
        [DataMember(Order=15)] public System.Nullable<System.DateTime> close_date_s;
        [DataMember(Order=16)] public System.Nullable<System.DateTime> close_date_e;
        [DataMember(EmitDefaultValue=false, Order=17)] public string s_user_ids;
        [DataMember(EmitDefaultValue=false, Order=18)] public string comment;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_buyer_waybilll_goods_listResponse {
        [MessageBodyMember(Name="get_buyer_waybilll_goods_listResponse", Namespace="http://tempuri.org/", Order=0)] public get_buyer_waybilll_goods_listResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_buyer_waybilll_goods_listResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_buyer_waybilll_goods_listResult;
    }

#if NETFRAMEWORK
    [DataContract()]
    public partial class what_is_my_ipRequestBody {
    }

    [MessageContract(IsWrapped=false)]
    public partial class what_is_my_ipResponse {
        [MessageBodyMember(Name="what_is_my_ipResponse", Namespace="http://tempuri.org/", Order=0)] public what_is_my_ipResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class what_is_my_ipResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string what_is_my_ipResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_server_timeRequest {
        [MessageBodyMember(Name="get_server_time", Namespace="http://tempuri.org/", Order=0)] public get_server_timeRequestBody Body;
    }

    [DataContract()]
    public partial class get_server_timeRequestBody {
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_server_timeResponse {
        [MessageBodyMember(Name="get_server_timeResponse", Namespace="http://tempuri.org/", Order=0)] public get_server_timeResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_server_timeResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string get_server_timeResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class create_service_userRequest {
        [MessageBodyMember(Name="create_service_user", Namespace="http://tempuri.org/", Order=0)] public create_service_userRequestBody Body;
    }
#endif

#if !NETFRAMEWORK
    [MessageContract(IsWrapped=false)]
    public partial class get_wood_typesRequest {
        [MessageBodyMember(Name="get_wood_types", Namespace="http://tempuri.org/", Order=0)] public get_wood_typesRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_wood_typesRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_wood_typesResponse {
        [MessageBodyMember(Name="get_wood_typesResponse", Namespace="http://tempuri.org/", Order=0)] public get_wood_typesResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_wood_typesResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_wood_typesResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybills_v1Request {
        [MessageBodyMember(Name="get_waybills_v1", Namespace="http://tempuri.org/", Order=0)] public get_waybills_v1RequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybills_v1RequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string su;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sp;
        [DataMember(EmitDefaultValue=false, Order=2)] public string buyer_tin;
        [DataMember(Order=3)] public System.DateTime last_update_date_s;
        [DataMember(Order=4)] public System.DateTime last_update_date_e;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybills_v1Response {
        [MessageBodyMember(Name="get_waybills_v1Response", Namespace="http://tempuri.org/", Order=0)] public get_waybills_v1ResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybills_v1ResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_waybills_v1Result;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybills_medicaments_mohRequest {
        [MessageBodyMember(Name="get_waybills_medicaments_moh", Namespace="http://tempuri.org/", Order=0)] public get_waybills_medicaments_mohRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybills_medicaments_mohRequestBody {
        [DataMember(Order=0)] public System.Nullable<System.DateTime> create_date_s;
        [DataMember(Order=1)] public System.Nullable<System.DateTime> create_date_e;
        [DataMember(Order=2)] public System.Nullable<System.DateTime> last_update_date;
    }

    [MessageContract(IsWrapped=false)]
    public partial class get_waybills_medicaments_mohResponse {
        [MessageBodyMember(Name="get_waybills_medicaments_mohResponse", Namespace="http://tempuri.org/", Order=0)] public get_waybills_medicaments_mohResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class get_waybills_medicaments_mohResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public XmlAny get_waybills_medicaments_mohResult;
    }
#endif
}
