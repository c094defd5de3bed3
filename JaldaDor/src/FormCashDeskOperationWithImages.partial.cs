/*
 * Holds the state shared by the sale form's methods: database handles set by the constructor, the
 * loaded group, item, sale-line and terminal tables, the close and change flags, and public tile
 * and button sizes that other code may set before calling the matching SetNew* method.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Windows.Forms.DataVisualization;
using System.Windows.Forms.DataVisualization.Charting;
using OA_BusinessObject;

namespace JaldaDor
{
    public partial class FormCashDeskOperationWithImages
    {
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        private bool isDBCompactEdition;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        private OA_BusinessObject.DataBase ActiveDatabase;
        private string DBName;
        private OA_BusinessObject.ItemGroup BO_ItemGroup;
        private OA_BusinessObject.Item BO_Item;
        private OA_BusinessObject.SupplyOperation BO_SupplyOperation;
        private System.Data.DataTable ItemGroups;
        private System.Data.DataTable Items;
        private System.Data.DataTable SupplyOperationTable;
        private System.Data.DataTable TableTerminals;
        private System.Data.DataTable PosTerminalDatasetTable;
        private System.Resources.ResourceManager LocRM;
        private System.Data.DataTable TableProductForRetailSale;
        /// <summary>
        /// Set by StartForm when user parameters are missing. The Load handler skips its work and
        /// the Shown handler closes the form.
        /// </summary>
        private bool CloseFormFlag;
        private double TotalSum;
        private bool ValueChangedFlag;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// These public fields hide the form's own BackColor property, so this.BackColor inside
        /// this class means the tile colour.
        /// </summary>
        public int TileWidth;
        public int PictureHeight;
        public int LabelHeight;
        public Color BackColor;
        public Color LabelForeColor;

        public int TileWidth2;
        public int PictureHeight2;
        public int LabelHeight2;

        /// <summary>
        /// Limits kept for callers. Nothing in this class clamps values to them.
        /// </summary>
        public int TileWidthMax = 200;
        public int PictureHeightMax = 200;
        public int LabelHeightMax = 200;
        public int ButtonHeightMax = 44;

        public int TileWidthMin = 60;
        public int PictureHeightMin = 50;
        public int LabelHeightMin = 55;
        public int ButtonHeightMin = 24;

        public int ButtonHeight;

        private string TransactionDateFormat;
        private string DateFormat;
    }
}
