using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace OAWebAPI.Models
{
    /// <summary>
    /// A waybill for the revenue service, in the elements of the service's WAYBILL document; the
    /// token, the service user and the action travel beside it and stay out of the document.
    /// </summary>
    public class WAYBILL
    {
        [XmlIgnore] public string Token { get; set; } = "";
        [XmlIgnore] public string? RSUserName { get; set; }
        [XmlIgnore] public string? RSPassword { get; set; }
        /// <summary>
        /// 0 - Save, 1 - Activate, 2 - Close
        /// </summary>
        [XmlIgnore] public int? Action { get; set; }

        [XmlArrayItem("GOODS")] public List<GOODS> GOODS_LIST { get; set; } = new List<GOODS>();
        public int ID { get; set; }
        public int TYPE { get; set; }
        public string BUYER_TIN { get; set; } = "";
        public int CHEK_BUYER_TIN { get; set; }
        public string BUYER_NAME { get; set; } = "";
        public string START_ADDRESS { get; set; } = "";
        public string END_ADDRESS { get; set; } = "";
        public string DRIVER_TIN { get; set; } = "";
        public int CHEK_DRIVER_TIN { get; set; }
        public string DRIVER_NAME { get; set; } = "";
        public double TRANSPORT_COAST { get; set; }
        public string RECEPTION_INFO { get; set; } = "";
        public string RECEIVER_INFO { get; set; } = "";
        public int SELER_UN_ID { get; set; }
        public int PAR_ID { get; set; }
        public double FULL_AMOUNT { get; set; }
        public string CAR_NUMBER { get; set; } = "";
        public int S_USER_ID { get; set; }
        public DateTime? BEGIN_DATE { get; set; }
        public bool ShouldSerializeBEGIN_DATE() { return BEGIN_DATE.HasValue; }
        public int TRAN_COST_PAYER { get; set; }
        public int TRANS_ID { get; set; }
        public string TRANS_TXT { get; set; } = "";
        public string COMMENT { get; set; } = "";
    }

    public class GOODS
    {
        public int ID { get; set; }
        public string W_NAME { get; set; } = "";
        public int UNIT_ID { get; set; }
        public string UNIT_TXT { get; set; } = "";
        public double QUANTITY { get; set; }
        public double PRICE { get; set; }
        public int STATUS { get; set; } = 1;
        public double AMOUNT { get; set; }
        public string BAR_CODE { get; set; } = "";
        public int A_ID { get; set; }
        public int VAT_TYPE { get; set; }
    }

    /// <summary>
    /// The waybill as the revenue service keeps it: its ID, number and status (0 saved, 1 active,
    /// 2 closed).
    /// </summary>
    public class UploadWaybillResult
    {
        public int ID { get; set; }
        public string Number { get; set; }
        public int Status { get; set; }
    }
}
