// Message classes of the NtosServiceSoap operations that take or return several values, written
// from NtosServiceSoapClient, in the wrapped style of the others (otsklient_q7.cs).
namespace PRILEVIA.ntosservice
{
    /// <summary>
    /// Wrapped contract: user_name and user_password travel as child elements of a get_ser_users
    /// element in the tempuri.org namespace. WrapperName, the namespaces and Order must match the
    /// service's contract for the request to be read.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName = "get_ser_users", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class get_ser_usersRequest
    {
        /// <summary>
        /// Order sets the element sequence inside the wrapper: user_name first, then user_password.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public string user_name;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public string user_password;
    }

    /// <summary>
    /// The reply carries two values: the DataTable result at Order 0 and a user_id at Order 1, both
    /// read from inside the get_ser_usersResponse element.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName = "get_ser_usersResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class get_ser_usersResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public System.Data.DataTable get_ser_usersResult;
        /// <summary>
        /// As an int, user_id always holds a value; no null can mark it as missing.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public int user_id;
    }

    /// <summary>
    /// chek sends su, sp and user_id in that order; an unset user_id goes out as 0.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName = "chek", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class chekRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public string su;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public string sp;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public int user_id;
    }

    /// <summary>
    /// Besides the bool chekResult, the reply returns user_id and sua, so a caller reads three
    /// values from one call.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName = "chekResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class chekResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public bool chekResult;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public int user_id;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public int sua;
    }

    /// <summary>
    /// The ten members are serialized in Order 0 to 9; a member added later needs an Order of its
    /// own so the sequence stays as the service's contract has it.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName = "save_invoice", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class save_invoiceRequest
    {
        /// <summary>
        /// user_id leads this body, while in chek it comes last at Order 2; each message keeps its
        /// own sequence.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public int user_id;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public long invois_id;
        /// <summary>
        /// operation_date and overhead_dt are DateTime values, so they are always serialized; an
        /// unset one goes out as DateTime.MinValue.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public System.DateTime operation_date;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public int seller_un_id;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 4)]
        public int buyer_un_id;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 5)]
        public string overhead_no;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 6)]
        public System.DateTime overhead_dt;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 7)]
        public int b_s_user_id;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 8)]
        public string su;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 9)]
        public string sp;
    }

    /// <summary>
    /// save_invoice returns a bool result and, at Order 1, an invois_id of the same long type as
    /// the one sent, so the caller reads the id back from the reply.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName = "save_invoiceResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class save_invoiceResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public bool save_invoiceResult;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public long invois_id;
    }

    /// <summary>
    /// Same ten members, types and Order as save_invoiceRequest; only the wrapper element name
    /// differs.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName = "save_invoice_a", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class save_invoice_aRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public int user_id;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public long invois_id;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public System.DateTime operation_date;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public int seller_un_id;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 4)]
        public int buyer_un_id;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 5)]
        public string overhead_no;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 6)]
        public System.DateTime overhead_dt;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 7)]
        public int b_s_user_id;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 8)]
        public string su;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 9)]
        public string sp;
    }

    /// <summary>
    /// Shaped like save_invoiceResponse, with the bool result named save_invoice_aResult.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName = "save_invoice_aResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class save_invoice_aResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public bool save_invoice_aResult;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public long invois_id;
    }

    /// <summary>
    /// get_invoice sends user_id, invois_id, su and sp, in that order, inside a get_invoice
    /// element.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName = "get_invoice", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class get_invoiceRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public int user_id;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public long invois_id;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public string su;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public string sp;
    }
}
