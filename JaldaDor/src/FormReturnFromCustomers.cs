/*
 * Holds the form's shared state and the event it raises on close; FormClosing passes SelectedIDs
 * and OKClicked through the raiser, so a listener learns which IDs were chosen.
 */
namespace JaldaDor
{
    public partial class FormReturnFromCustomers : VELVETRO.TranslateMDI
    {
        /// <summary>
        /// True only while the import dialog is open, so row filling reads the RS_ columns on
        /// import but skips them on paste.
        /// </summary>
        private bool IsExportImport;
        private string DBName;
        private OA_BusinessObject.DataBase ActiveDatabase;
        private System.Resources.ResourceManager LocRM;
        private bool isDBCompactEdition;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        private bool ShowChooseButton;
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        public int SelectedID;
        private bool OKClicked;
        /// <summary>
        /// Set true at the start of each paste and cleared after the first row, so the entries
        /// question is asked once per paste.
        /// </summary>
        private bool FistrQuesTionInPaste;
        private bool CreateEntriesInCasePaste;

        //Events
        public event GetReturnFromCustomerOperationsIDEventHandler GetReturnFromCustomerOperationsID = null;
        protected virtual void OnGetReturnFromCustomerOperationsID(GetReturnFromCustomerOperationsIDEventArgs e)
        {
            if (GetReturnFromCustomerOperationsID != null)
            {
                GetReturnFromCustomerOperationsID(this, e);
            }
        }
    }
}
