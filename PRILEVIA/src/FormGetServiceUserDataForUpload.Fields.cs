/*
 * Declares the state shared by this form's partial parts: the active database, public ids and a
 * send flag that outside code can read or set, and settings key names.
 */
using System.Windows.Forms;

namespace PRILEVIA
{
    public partial class FormGetServiceUserDataForUpload : Form
    {
        private OA_BusinessObject.DataBase ActiveDatabase;
        public int user_id = 0;
        public int sua = 0;
        public int un_id = 0;
        public bool SendVATInvoice = false;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        private string KeyName = "";
        private string ServiceKeyName = "";
        /// <summary>
        /// Unlike the other key and suffix fields, which start empty, this name has a fixed
        /// default.
        /// </summary>
        private string SectionName = "RevenueService";
        private byte[] barray;
        private string SettingsSuffix = "";

    }
}
