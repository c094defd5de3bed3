namespace PRILEVIA.ntosservice {
    using System.Data;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class NtosServiceSoapClient : System.ServiceModel.ClientBase<NtosServiceSoap>, NtosServiceSoap {

        public NtosServiceSoapClient() {
        }

        public NtosServiceSoapClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public NtosServiceSoapClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public NtosServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public NtosServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        public string what_is_my_ip() {
            return base.Channel.what_is_my_ip();
        }

        public System.Threading.Tasks.Task<string> what_is_my_ipAsync() {
            return base.Channel.what_is_my_ipAsync();
        }

        public bool create_ser_user(string user_name, string user_password, string ip, string notes, string su, string sp) {
            return base.Channel.create_ser_user(user_name, user_password, ip, notes, su, sp);
        }

        public System.Threading.Tasks.Task<bool> create_ser_userAsync(string user_name, string user_password, string ip, string notes, string su, string sp) {
            return base.Channel.create_ser_userAsync(user_name, user_password, ip, notes, su, sp);
        }

        public bool update_ser_user(string user_name, string user_password, string ip, string notes, string su, string sp) {
            return base.Channel.update_ser_user(user_name, user_password, ip, notes, su, sp);
        }

        public System.Threading.Tasks.Task<bool> update_ser_userAsync(string user_name, string user_password, string ip, string notes, string su, string sp) {
            return base.Channel.update_ser_userAsync(user_name, user_password, ip, notes, su, sp);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_ser_usersResponse NtosServiceSoap.get_ser_users(get_ser_usersRequest request) {
            return base.Channel.get_ser_users(request);
        }

        public System.Data.DataTable get_ser_users(string user_name, string user_password, out int user_id) {
            get_ser_usersRequest inValue = new get_ser_usersRequest();
            inValue.user_name = user_name;
            inValue.user_password = user_password;
            get_ser_usersResponse retVal = ((NtosServiceSoap)(this)).get_ser_users(inValue);
            user_id = retVal.user_id;
            return retVal.get_ser_usersResult;
        }

        public System.Threading.Tasks.Task<get_ser_usersResponse> get_ser_usersAsync(get_ser_usersRequest request) {
            return base.Channel.get_ser_usersAsync(request);
        }

        public System.Data.DataTable get_ser_users_notes(string tin) {
            return base.Channel.get_ser_users_notes(tin);
        }

        public System.Threading.Tasks.Task<System.Data.DataTable> get_ser_users_notesAsync(string tin) {
            return base.Channel.get_ser_users_notesAsync(tin);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        chekResponse NtosServiceSoap.chek(chekRequest request) {
            return base.Channel.chek(request);
        }

        public bool chek(string su, string sp, ref int user_id, out int sua) {
            chekRequest inValue = new chekRequest();
            inValue.su = su;
            inValue.sp = sp;
            inValue.user_id = user_id;
            chekResponse retVal = ((NtosServiceSoap)(this)).chek(inValue);
            user_id = retVal.user_id;
            sua = retVal.sua;
            return retVal.chekResult;
        }

        public System.Threading.Tasks.Task<chekResponse> chekAsync(chekRequest request) {
            return base.Channel.chekAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        save_invoiceResponse NtosServiceSoap.save_invoice(save_invoiceRequest request) {
            return base.Channel.save_invoice(request);
        }

        public bool save_invoice(int user_id, ref long invois_id, System.DateTime operation_date, int seller_un_id, int buyer_un_id, string overhead_no, System.DateTime overhead_dt, int b_s_user_id, string su, string sp) {
            save_invoiceRequest inValue = new save_invoiceRequest();
            inValue.user_id = user_id;
            inValue.invois_id = invois_id;
            inValue.operation_date = operation_date;
            inValue.seller_un_id = seller_un_id;
            inValue.buyer_un_id = buyer_un_id;
            inValue.overhead_no = overhead_no;
            inValue.overhead_dt = overhead_dt;
            inValue.b_s_user_id = b_s_user_id;
            inValue.su = su;
            inValue.sp = sp;
            save_invoiceResponse retVal = ((NtosServiceSoap)(this)).save_invoice(inValue);
            invois_id = retVal.invois_id;
            return retVal.save_invoiceResult;
        }

        public System.Threading.Tasks.Task<save_invoiceResponse> save_invoiceAsync(save_invoiceRequest request) {
            return base.Channel.save_invoiceAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        save_invoice_aResponse NtosServiceSoap.save_invoice_a(save_invoice_aRequest request) {
            return base.Channel.save_invoice_a(request);
        }

        public bool save_invoice_a(int user_id, ref long invois_id, System.DateTime operation_date, int seller_un_id, int buyer_un_id, string overhead_no, System.DateTime overhead_dt, int b_s_user_id, string su, string sp) {
            save_invoice_aRequest inValue = new save_invoice_aRequest();
            inValue.user_id = user_id;
            inValue.invois_id = invois_id;
            inValue.operation_date = operation_date;
            inValue.seller_un_id = seller_un_id;
            inValue.buyer_un_id = buyer_un_id;
            inValue.overhead_no = overhead_no;
            inValue.overhead_dt = overhead_dt;
            inValue.b_s_user_id = b_s_user_id;
            inValue.su = su;
            inValue.sp = sp;
            save_invoice_aResponse retVal = ((NtosServiceSoap)(this)).save_invoice_a(inValue);
            invois_id = retVal.invois_id;
            return retVal.save_invoice_aResult;
        }

        public System.Threading.Tasks.Task<save_invoice_aResponse> save_invoice_aAsync(save_invoice_aRequest request) {
            return base.Channel.save_invoice_aAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_invoiceResponse NtosServiceSoap.get_invoice(get_invoiceRequest request) {
            return base.Channel.get_invoice(request);
        }

        public bool get_invoice(int user_id, long invois_id, string su, string sp, out string f_series, out int f_number, out System.DateTime operation_dt, out System.DateTime reg_dt, out int seller_un_id, out int buyer_un_id, out string overhead_no, out System.DateTime overhead_dt, out int status, out string seq_num_s, out string seq_num_b, out long k_id, out int r_un_id, out int k_type, out int b_s_user_id, out int dec_status) {
            get_invoiceRequest inValue = new get_invoiceRequest();
            inValue.user_id = user_id;
            inValue.invois_id = invois_id;
            inValue.su = su;
            inValue.sp = sp;
            get_invoiceResponse retVal = ((NtosServiceSoap)(this)).get_invoice(inValue);
            f_series = retVal.f_series;
            f_number = retVal.f_number;
            operation_dt = retVal.operation_dt;
            reg_dt = retVal.reg_dt;
            seller_un_id = retVal.seller_un_id;
            buyer_un_id = retVal.buyer_un_id;
            overhead_no = retVal.overhead_no;
            overhead_dt = retVal.overhead_dt;
            status = retVal.status;
            seq_num_s = retVal.seq_num_s;
            seq_num_b = retVal.seq_num_b;
            k_id = retVal.k_id;
            r_un_id = retVal.r_un_id;
            k_type = retVal.k_type;
            b_s_user_id = retVal.b_s_user_id;
            dec_status = retVal.dec_status;
            return retVal.get_invoiceResult;
        }

        public System.Threading.Tasks.Task<get_invoiceResponse> get_invoiceAsync(get_invoiceRequest request) {
            return base.Channel.get_invoiceAsync(request);
        }

        public System.Data.DataTable get_invoice_desc(int user_id, long invois_id, string su, string sp) {
            return base.Channel.get_invoice_desc(user_id, invois_id, su, sp);
        }

        public System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_descAsync(int user_id, long invois_id, string su, string sp) {
            return base.Channel.get_invoice_descAsync(user_id, invois_id, su, sp);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        save_invoice_descResponse NtosServiceSoap.save_invoice_desc(save_invoice_descRequest request) {
            return base.Channel.save_invoice_desc(request);
        }

        public bool save_invoice_desc(int user_id, ref long id, string su, string sp, long invois_id, string goods, string g_unit, decimal g_number, decimal full_amount, decimal drg_amount, decimal aqcizi_amount, int akciz_id) {
            save_invoice_descRequest inValue = new save_invoice_descRequest();
            inValue.user_id = user_id;
            inValue.id = id;
            inValue.su = su;
            inValue.sp = sp;
            inValue.invois_id = invois_id;
            inValue.goods = goods;
            inValue.g_unit = g_unit;
            inValue.g_number = g_number;
            inValue.full_amount = full_amount;
            inValue.drg_amount = drg_amount;
            inValue.aqcizi_amount = aqcizi_amount;
            inValue.akciz_id = akciz_id;
            save_invoice_descResponse retVal = ((NtosServiceSoap)(this)).save_invoice_desc(inValue);
            id = retVal.id;
            return retVal.save_invoice_descResult;
        }

        public System.Threading.Tasks.Task<save_invoice_descResponse> save_invoice_descAsync(save_invoice_descRequest request) {
            return base.Channel.save_invoice_descAsync(request);
        }

        public bool delete_invoice_desc(int user_id, long id, long inv_id, string su, string sp) {
            return base.Channel.delete_invoice_desc(user_id, id, inv_id, su, sp);
        }

        public System.Threading.Tasks.Task<bool> delete_invoice_descAsync(int user_id, long id, long inv_id, string su, string sp) {
            return base.Channel.delete_invoice_descAsync(user_id, id, inv_id, su, sp);
        }

        public System.Data.DataTable get_ntos_invoices_inv_nos(int user_id, long invois_id, string su, string sp) {
            return base.Channel.get_ntos_invoices_inv_nos(user_id, invois_id, su, sp);
        }

        public System.Threading.Tasks.Task<System.Data.DataTable> get_ntos_invoices_inv_nosAsync(int user_id, long invois_id, string su, string sp) {
            return base.Channel.get_ntos_invoices_inv_nosAsync(user_id, invois_id, su, sp);
        }

        public bool save_ntos_invoices_inv_nos(long invois_id, int user_id, string overhead_no, System.DateTime overhead_dt, string su, string sp) {
            return base.Channel.save_ntos_invoices_inv_nos(invois_id, user_id, overhead_no, overhead_dt, su, sp);
        }

        public System.Threading.Tasks.Task<bool> save_ntos_invoices_inv_nosAsync(long invois_id, int user_id, string overhead_no, System.DateTime overhead_dt, string su, string sp) {
            return base.Channel.save_ntos_invoices_inv_nosAsync(invois_id, user_id, overhead_no, overhead_dt, su, sp);
        }

        public bool delete_ntos_invoices_inv_nos(int user_id, long id, long inv_id, string su, string sp) {
            return base.Channel.delete_ntos_invoices_inv_nos(user_id, id, inv_id, su, sp);
        }

        public System.Threading.Tasks.Task<bool> delete_ntos_invoices_inv_nosAsync(int user_id, long id, long inv_id, string su, string sp) {
            return base.Channel.delete_ntos_invoices_inv_nosAsync(user_id, id, inv_id, su, sp);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_un_id_from_tinResponse NtosServiceSoap.get_un_id_from_tin(get_un_id_from_tinRequest request) {
            return base.Channel.get_un_id_from_tin(request);
        }

        public int get_un_id_from_tin(int user_id, string tin, string su, string sp, out string name) {
            get_un_id_from_tinRequest inValue = new get_un_id_from_tinRequest();
            inValue.user_id = user_id;
            inValue.tin = tin;
            inValue.su = su;
            inValue.sp = sp;
            get_un_id_from_tinResponse retVal = ((NtosServiceSoap)(this)).get_un_id_from_tin(inValue);
            name = retVal.name;
            return retVal.get_un_id_from_tinResult;
        }

        public System.Threading.Tasks.Task<get_un_id_from_tinResponse> get_un_id_from_tinAsync(get_un_id_from_tinRequest request) {
            return base.Channel.get_un_id_from_tinAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_tin_from_un_idResponse NtosServiceSoap.get_tin_from_un_id(get_tin_from_un_idRequest request) {
            return base.Channel.get_tin_from_un_id(request);
        }

        public string get_tin_from_un_id(int user_id, int un_id, string su, string sp, out string name) {
            get_tin_from_un_idRequest inValue = new get_tin_from_un_idRequest();
            inValue.user_id = user_id;
            inValue.un_id = un_id;
            inValue.su = su;
            inValue.sp = sp;
            get_tin_from_un_idResponse retVal = ((NtosServiceSoap)(this)).get_tin_from_un_id(inValue);
            name = retVal.name;
            return retVal.get_tin_from_un_idResult;
        }

        public System.Threading.Tasks.Task<get_tin_from_un_idResponse> get_tin_from_un_idAsync(get_tin_from_un_idRequest request) {
            return base.Channel.get_tin_from_un_idAsync(request);
        }

        public string get_org_name_from_un_id(int user_id, int un_id, string su, string sp) {
            return base.Channel.get_org_name_from_un_id(user_id, un_id, su, sp);
        }

        public System.Threading.Tasks.Task<string> get_org_name_from_un_idAsync(int user_id, int un_id, string su, string sp) {
            return base.Channel.get_org_name_from_un_idAsync(user_id, un_id, su, sp);
        }

        public int get_un_id_from_user_id(int user_id, string su, string sp) {
            return base.Channel.get_un_id_from_user_id(user_id, su, sp);
        }

        public System.Threading.Tasks.Task<int> get_un_id_from_user_idAsync(int user_id, string su, string sp) {
            return base.Channel.get_un_id_from_user_idAsync(user_id, su, sp);
        }

        public bool change_invoice_status(int user_id, long inv_id, int status, string su, string sp) {
            return base.Channel.change_invoice_status(user_id, inv_id, status, su, sp);
        }

        public System.Threading.Tasks.Task<bool> change_invoice_statusAsync(int user_id, long inv_id, int status, string su, string sp) {
            return base.Channel.change_invoice_statusAsync(user_id, inv_id, status, su, sp);
        }

        public bool acsept_invoice_status(int user_id, long inv_id, int status, string su, string sp) {
            return base.Channel.acsept_invoice_status(user_id, inv_id, status, su, sp);
        }

        public System.Threading.Tasks.Task<bool> acsept_invoice_statusAsync(int user_id, long inv_id, int status, string su, string sp) {
            return base.Channel.acsept_invoice_statusAsync(user_id, inv_id, status, su, sp);
        }

        public bool ref_invoice_status(int user_id, long inv_id, string ref_text, string su, string sp) {
            return base.Channel.ref_invoice_status(user_id, inv_id, ref_text, su, sp);
        }

        public System.Threading.Tasks.Task<bool> ref_invoice_statusAsync(int user_id, long inv_id, string ref_text, string su, string sp) {
            return base.Channel.ref_invoice_statusAsync(user_id, inv_id, ref_text, su, sp);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        k_invoiceResponse NtosServiceSoap.k_invoice(k_invoiceRequest request) {
            return base.Channel.k_invoice(request);
        }

        public bool k_invoice(int user_id, long inv_id, int k_type, string su, string sp, out long k_id) {
            k_invoiceRequest inValue = new k_invoiceRequest();
            inValue.user_id = user_id;
            inValue.inv_id = inv_id;
            inValue.k_type = k_type;
            inValue.su = su;
            inValue.sp = sp;
            k_invoiceResponse retVal = ((NtosServiceSoap)(this)).k_invoice(inValue);
            k_id = retVal.k_id;
            return retVal.k_invoiceResult;
        }

        public System.Threading.Tasks.Task<k_invoiceResponse> k_invoiceAsync(k_invoiceRequest request) {
            return base.Channel.k_invoiceAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        g_invoiceResponse NtosServiceSoap.g_invoice(g_invoiceRequest request) {
            return base.Channel.g_invoice(request);
        }

        public bool g_invoice(int user_id, long inv_id, string su, string sp, out long k_id) {
            g_invoiceRequest inValue = new g_invoiceRequest();
            inValue.user_id = user_id;
            inValue.inv_id = inv_id;
            inValue.su = su;
            inValue.sp = sp;
            g_invoiceResponse retVal = ((NtosServiceSoap)(this)).g_invoice(inValue);
            k_id = retVal.k_id;
            return retVal.g_invoiceResult;
        }

        public System.Threading.Tasks.Task<g_invoiceResponse> g_invoiceAsync(g_invoiceRequest request) {
            return base.Channel.g_invoiceAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_makoreqtirebeliResponse NtosServiceSoap.get_makoreqtirebeli(get_makoreqtirebeliRequest request) {
            return base.Channel.get_makoreqtirebeli(request);
        }

        public bool get_makoreqtirebeli(int user_id, long inv_id, string su, string sp, out long k_id) {
            get_makoreqtirebeliRequest inValue = new get_makoreqtirebeliRequest();
            inValue.user_id = user_id;
            inValue.inv_id = inv_id;
            inValue.su = su;
            inValue.sp = sp;
            get_makoreqtirebeliResponse retVal = ((NtosServiceSoap)(this)).get_makoreqtirebeli(inValue);
            k_id = retVal.k_id;
            return retVal.get_makoreqtirebeliResult;
        }

        public System.Threading.Tasks.Task<get_makoreqtirebeliResponse> get_makoreqtirebeliAsync(get_makoreqtirebeliRequest request) {
            return base.Channel.get_makoreqtirebeliAsync(request);
        }

        public System.Data.DataTable get_seller_invoices(int user_id, int un_id, System.DateTime s_dt, System.DateTime e_dt, System.DateTime op_s_dt, System.DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, string su, string sp) {
            return base.Channel.get_seller_invoices(user_id, un_id, s_dt, e_dt, op_s_dt, op_e_dt, invoice_no, sa_ident_no, desc, doc_mos_nom, su, sp);
        }

        public System.Threading.Tasks.Task<System.Data.DataTable> get_seller_invoicesAsync(int user_id, int un_id, System.DateTime s_dt, System.DateTime e_dt, System.DateTime op_s_dt, System.DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, string su, string sp) {
            return base.Channel.get_seller_invoicesAsync(user_id, un_id, s_dt, e_dt, op_s_dt, op_e_dt, invoice_no, sa_ident_no, desc, doc_mos_nom, su, sp);
        }

        public System.Data.DataTable get_buyer_invoices(int user_id, int un_id, System.DateTime s_dt, System.DateTime e_dt, System.DateTime op_s_dt, System.DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, string su, string sp) {
            return base.Channel.get_buyer_invoices(user_id, un_id, s_dt, e_dt, op_s_dt, op_e_dt, invoice_no, sa_ident_no, desc, doc_mos_nom, su, sp);
        }

        public System.Threading.Tasks.Task<System.Data.DataTable> get_buyer_invoicesAsync(int user_id, int un_id, System.DateTime s_dt, System.DateTime e_dt, System.DateTime op_s_dt, System.DateTime op_e_dt, string invoice_no, string sa_ident_no, string desc, string doc_mos_nom, string su, string sp) {
            return base.Channel.get_buyer_invoicesAsync(user_id, un_id, s_dt, e_dt, op_s_dt, op_e_dt, invoice_no, sa_ident_no, desc, doc_mos_nom, su, sp);
        }

        public System.Data.DataTable get_invoice_numbers(int user_id, int un_id, string v_invoice_n, int v_count, string su, string sp) {
            return base.Channel.get_invoice_numbers(user_id, un_id, v_invoice_n, v_count, su, sp);
        }

        public System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_numbersAsync(int user_id, int un_id, string v_invoice_n, int v_count, string su, string sp) {
            return base.Channel.get_invoice_numbersAsync(user_id, un_id, v_invoice_n, v_count, su, sp);
        }

        public System.Data.DataTable get_invoice_tins(int user_id, int un_id, string v_invoice_t, int v_count, string su, string sp) {
            return base.Channel.get_invoice_tins(user_id, un_id, v_invoice_t, v_count, su, sp);
        }

        public System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_tinsAsync(int user_id, int un_id, string v_invoice_t, int v_count, string su, string sp) {
            return base.Channel.get_invoice_tinsAsync(user_id, un_id, v_invoice_t, v_count, su, sp);
        }

        public System.Data.DataTable get_invoice_d(int user_id, int un_id, string v_invoice_d, int v_count, string su, string sp) {
            return base.Channel.get_invoice_d(user_id, un_id, v_invoice_d, v_count, su, sp);
        }

        public System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_dAsync(int user_id, int un_id, string v_invoice_d, int v_count, string su, string sp) {
            return base.Channel.get_invoice_dAsync(user_id, un_id, v_invoice_d, v_count, su, sp);
        }

        public System.Data.DataTable get_seller_invoices_r(int user_id, int un_id, int status, string su, string sp) {
            return base.Channel.get_seller_invoices_r(user_id, un_id, status, su, sp);
        }

        public System.Threading.Tasks.Task<System.Data.DataTable> get_seller_invoices_rAsync(int user_id, int un_id, int status, string su, string sp) {
            return base.Channel.get_seller_invoices_rAsync(user_id, un_id, status, su, sp);
        }

        public System.Data.DataTable get_buyer_invoices_r(int user_id, int un_id, int status, string su, string sp) {
            return base.Channel.get_buyer_invoices_r(user_id, un_id, status, su, sp);
        }

        public System.Threading.Tasks.Task<System.Data.DataTable> get_buyer_invoices_rAsync(int user_id, int un_id, int status, string su, string sp) {
            return base.Channel.get_buyer_invoices_rAsync(user_id, un_id, status, su, sp);
        }

        public System.Data.DataTable print_invoices(int user_id, int inv_id, string su, string sp) {
            return base.Channel.print_invoices(user_id, inv_id, su, sp);
        }

        public System.Threading.Tasks.Task<System.Data.DataTable> print_invoicesAsync(int user_id, int inv_id, string su, string sp) {
            return base.Channel.print_invoicesAsync(user_id, inv_id, su, sp);
        }

        public System.Data.DataTable get_akciz(string s_text, int user_id, string su, string sp) {
            return base.Channel.get_akciz(s_text, user_id, su, sp);
        }

        public System.Threading.Tasks.Task<System.Data.DataTable> get_akcizAsync(string s_text, int user_id, string su, string sp) {
            return base.Channel.get_akcizAsync(s_text, user_id, su, sp);
        }

        public System.Data.DataTable get_seq_nums(string sag_periodi, int user_id, string su, string sp) {
            return base.Channel.get_seq_nums(sag_periodi, user_id, su, sp);
        }

        public System.Threading.Tasks.Task<System.Data.DataTable> get_seq_numsAsync(string sag_periodi, int user_id, string su, string sp) {
            return base.Channel.get_seq_numsAsync(sag_periodi, user_id, su, sp);
        }

        public bool add_inv_to_decl(int user_id, int seq_num, long inv_id, string su, string sp) {
            return base.Channel.add_inv_to_decl(user_id, seq_num, inv_id, su, sp);
        }

        public System.Threading.Tasks.Task<bool> add_inv_to_declAsync(int user_id, int seq_num, long inv_id, string su, string sp) {
            return base.Channel.add_inv_to_declAsync(user_id, seq_num, inv_id, su, sp);
        }

        public bool save_invoice_request(long inv_id, int user_id, int bayer_un_id, int seller_un_id, string overhead_no, System.DateTime dt, string notes, string su, string sp) {
            return base.Channel.save_invoice_request(inv_id, user_id, bayer_un_id, seller_un_id, overhead_no, dt, notes, su, sp);
        }

        public System.Threading.Tasks.Task<bool> save_invoice_requestAsync(long inv_id, int user_id, int bayer_un_id, int seller_un_id, string overhead_no, System.DateTime dt, string notes, string su, string sp) {
            return base.Channel.save_invoice_requestAsync(inv_id, user_id, bayer_un_id, seller_un_id, overhead_no, dt, notes, su, sp);
        }

        public bool del_invoice_request(long inv_id, int user_id, int bayer_un_id, string su, string sp) {
            return base.Channel.del_invoice_request(inv_id, user_id, bayer_un_id, su, sp);
        }

        public System.Threading.Tasks.Task<bool> del_invoice_requestAsync(long inv_id, int user_id, int bayer_un_id, string su, string sp) {
            return base.Channel.del_invoice_requestAsync(inv_id, user_id, bayer_un_id, su, sp);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_invoice_requestResponse NtosServiceSoap.get_invoice_request(get_invoice_requestRequest request) {
            return base.Channel.get_invoice_request(request);
        }

        public bool get_invoice_request(long inv_id, int user_id, string su, string sp, out int bayer_un_id, out int seller_un_id, out string overhead_no, out System.DateTime dt, out string notes) {
            get_invoice_requestRequest inValue = new get_invoice_requestRequest();
            inValue.inv_id = inv_id;
            inValue.user_id = user_id;
            inValue.su = su;
            inValue.sp = sp;
            get_invoice_requestResponse retVal = ((NtosServiceSoap)(this)).get_invoice_request(inValue);
            bayer_un_id = retVal.bayer_un_id;
            seller_un_id = retVal.seller_un_id;
            overhead_no = retVal.overhead_no;
            dt = retVal.dt;
            notes = retVal.notes;
            return retVal.get_invoice_requestResult;
        }

        public System.Threading.Tasks.Task<get_invoice_requestResponse> get_invoice_requestAsync(get_invoice_requestRequest request) {
            return base.Channel.get_invoice_requestAsync(request);
        }

        public bool acsept_invoice_request_status(long id, int user_id, int seller_un_id, string su, string sp) {
            return base.Channel.acsept_invoice_request_status(id, user_id, seller_un_id, su, sp);
        }

        public System.Threading.Tasks.Task<bool> acsept_invoice_request_statusAsync(long id, int user_id, int seller_un_id, string su, string sp) {
            return base.Channel.acsept_invoice_request_statusAsync(id, user_id, seller_un_id, su, sp);
        }

        public System.Data.DataTable get_requested_invoices(int user_id, int seller_un_id, string su, string sp) {
            return base.Channel.get_requested_invoices(user_id, seller_un_id, su, sp);
        }

        public System.Threading.Tasks.Task<System.Data.DataTable> get_requested_invoicesAsync(int user_id, int seller_un_id, string su, string sp) {
            return base.Channel.get_requested_invoicesAsync(user_id, seller_un_id, su, sp);
        }

        public System.Data.DataTable get_invoice_requests(int bayer_un_id, int user_id, string su, string sp) {
            return base.Channel.get_invoice_requests(bayer_un_id, user_id, su, sp);
        }

        public System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_requestsAsync(int bayer_un_id, int user_id, string su, string sp) {
            return base.Channel.get_invoice_requestsAsync(bayer_un_id, user_id, su, sp);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_seller_filter_countResponse NtosServiceSoap.get_seller_filter_count(get_seller_filter_countRequest request) {
            return base.Channel.get_seller_filter_count(request);
        }

        public bool get_seller_filter_count(int un_id, int user_id, string su, string sp, out int st_0, out int st_1, out int st_4, out int st_5, out int st_6, out int st_2, out int st_3, out int st_7, out int st_8) {
            get_seller_filter_countRequest inValue = new get_seller_filter_countRequest();
            inValue.un_id = un_id;
            inValue.user_id = user_id;
            inValue.su = su;
            inValue.sp = sp;
            get_seller_filter_countResponse retVal = ((NtosServiceSoap)(this)).get_seller_filter_count(inValue);
            st_0 = retVal.st_0;
            st_1 = retVal.st_1;
            st_4 = retVal.st_4;
            st_5 = retVal.st_5;
            st_6 = retVal.st_6;
            st_2 = retVal.st_2;
            st_3 = retVal.st_3;
            st_7 = retVal.st_7;
            st_8 = retVal.st_8;
            return retVal.get_seller_filter_countResult;
        }

        public System.Threading.Tasks.Task<get_seller_filter_countResponse> get_seller_filter_countAsync(get_seller_filter_countRequest request) {
            return base.Channel.get_seller_filter_countAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_buyer_filter_countResponse NtosServiceSoap.get_buyer_filter_count(get_buyer_filter_countRequest request) {
            return base.Channel.get_buyer_filter_count(request);
        }

        public bool get_buyer_filter_count(int un_id, int user_id, string su, string sp, out int st_1, out int st_5, out int st_6, out int st_2, out int st_3, out int st_7, out int st_8) {
            get_buyer_filter_countRequest inValue = new get_buyer_filter_countRequest();
            inValue.un_id = un_id;
            inValue.user_id = user_id;
            inValue.su = su;
            inValue.sp = sp;
            get_buyer_filter_countResponse retVal = ((NtosServiceSoap)(this)).get_buyer_filter_count(inValue);
            st_1 = retVal.st_1;
            st_5 = retVal.st_5;
            st_6 = retVal.st_6;
            st_2 = retVal.st_2;
            st_3 = retVal.st_3;
            st_7 = retVal.st_7;
            st_8 = retVal.st_8;
            return retVal.get_buyer_filter_countResult;
        }

        public System.Threading.Tasks.Task<get_buyer_filter_countResponse> get_buyer_filter_countAsync(get_buyer_filter_countRequest request) {
            return base.Channel.get_buyer_filter_countAsync(request);
        }

        public System.Data.DataTable get_invoice_changes(int user_id, System.DateTime st_date, System.DateTime end_date, string su, string sp) {
            return base.Channel.get_invoice_changes(user_id, st_date, end_date, su, sp);
        }

        public System.Threading.Tasks.Task<System.Data.DataTable> get_invoice_changesAsync(int user_id, System.DateTime st_date, System.DateTime end_date, string su, string sp) {
            return base.Channel.get_invoice_changesAsync(user_id, st_date, end_date, su, sp);
        }

        public long get_invoice_id(string f_series, string f_number, string su, string sp) {
            return base.Channel.get_invoice_id(f_series, f_number, su, sp);
        }

        public System.Threading.Tasks.Task<long> get_invoice_idAsync(string f_series, string f_number, string su, string sp) {
            return base.Channel.get_invoice_idAsync(f_series, f_number, su, sp);
        }
    }
}
