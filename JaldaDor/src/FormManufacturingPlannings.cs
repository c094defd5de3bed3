using System.Data;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace JaldaDor
{
    /// <summary>
    /// Manufacturing plannings: the list that the macros' Interface opens as a chooser, shown as
    /// FormManufacturingDesigns shows the designs, over ManufacturingMyManufacturingPlanning.
    /// </summary>
    public class FormManufacturingPlannings : FormManufacturingDesigns
    {
        // set before the base constructor fills the list
        private OA_BusinessObject.ManufacturingPlanning MyManufacturingPlanning = new OA_BusinessObject.ManufacturingPlanning();

        public FormManufacturingPlannings(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true, int pOA_ManufacturingPlanningBOMID = 0)
            : base(pOAFormShowMode, pActiveDatabase, pDORVOTRO_Interface, pSelectedIDs, pFilter_String, pSORT_String, pShowChooseButton, pOA_ManufacturingPlanningBOMID)
        {
        }

        protected override bool ListFillData(ref DataTable List) { return MyManufacturingPlanning.ListFillData(ActiveDatabase, ref List, 0, Filter, SORT_String); }
        protected override string ListViewName { get { return MyManufacturingPlanning.ViewName; } }
        protected override string ListIDFieldName { get { return MyManufacturingPlanning.IDFieldName; } }
        protected override void ListDispose() { MyManufacturingPlanning.Dispose(); base.ListDispose(); }
        protected override string ListTitle { get { return "Manufacturing plannings"; } }
    }
}
