/*
 * Holds the shared lookup lists and display colors of this partial class; the constructor is
 * empty, so every value here comes from field initializers that run when an instance is created.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace VELVETRO
{
    public partial class VELVETRO_Tools
    {
        /// <summary>
        /// Sixteen entries, one for each slot of GroupTypeItemsLoc, so an index into one array fits
        /// the other.
        /// </summary>
        public string[] GroupTypeItems = { "", "Grouping", "Minute", "Hour", "Day", "Week", "Month", "Quarter", "Year", "Year - Minute", "Year - Hour", "Year - Day", "Year - Week", "Year - Month", "Year - Quarter", "Year - Month - Day" };
        /// <summary>
        /// Sized to match GroupTypeItems; each slot stays null until something assigns it.
        /// </summary>
        public string[] GroupTypeItemsLoc = new string[16];

        public string[] GroupFunction = { "", "Sum", "Average", "Min", "Max", "Record count" };
        /// <summary>
        /// Six slots, one for each GroupFunction entry.
        /// </summary>
        public string[] GroupFunctionLoc = new string[6];

        public VELVETRO_Tools()
        {
        }

        /// <summary>
        /// Each kind gets a pair of colors, a normal fore color and a lighter selection fore color.
        /// </summary>
        public Color OrganzationForeColor = Color.Green;
        public Color OrganzationSelectionForeColor = Color.LightGreen;

        public Color PersonForeColor = Color.Brown;
        public Color PersonSelectionForeColor = Color.Moccasin;

        public Color CommodityForeColor = Color.Blue;
        public Color CommoditySelectionForeColor = Color.LightBlue;

        public Color FixedAssetsForeColor = Color.DarkGoldenrod;
        public Color FixedAssetsSelectionForeColor = Color.Khaki;

        public Color ServiceForeColor = Color.DarkMagenta;
        public Color ServiceSelectionForeColor = Color.Pink;


        /// <summary>
        /// FromArgb with three arguments gives fully opaque colors.
        /// </summary>
        public Color BackColorNominal = Color.FromArgb(255, 255, 192);
        public Color BackColorEquivalent = Color.FromArgb(224, 224, 224);
        public Color BackColorEquivalent2 = Color.FromArgb(232, 255, 255);
        public Color BackColorStock = Color.FromArgb(216, 216, 216);
        public Color BackColorAlreadyUsed = Color.FromArgb(217, 255, 217);
        public Color ScrapColor = Color.FromArgb(255, 228, 202);


        public Color BackColorCommitment = Color.FromArgb(235, 250, 250);
        public Color BackColorBudgetModification = Color.FromArgb(240, 240, 240);

        /// <summary>
        /// Starts with no columns or rows.
        /// </summary>
        DataTable TableForSelecterCells = new DataTable();

        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
    }
}
