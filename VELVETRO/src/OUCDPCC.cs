/*
 * Shows a compact, read-only summary of report selection settings (a period or date, option icons,
 * currencies, cost centres, cost units, budgets and purchase plans) inside a rich text box, and
 * opens FormDPCC to edit them when the user clicks or types in it. InitOUCDPCC must run first: it
 * stores the database and interface, takes the caller's settings struct and loads the lookup
 * tables that later turn stored IDs into names and images. After the dialog closes with OK, the
 * tables are refreshed, OUCCDPCCBeforeChanged can veto the new settings, the summary is redrawn,
 * and OUCCDPCCChanged lets handlers replace the settings before a second redraw. Icons reach the
 * text box by putting each image on the system clipboard and pasting it, so SetStructToRichText
 * saves the clipboard's text or DataSet first and restores it at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace VELVETRO
{
    /// <summary>
    /// Handler type for the event raised before new settings are applied; its args carry a Cancel
    /// flag and the edited struct.
    /// </summary>
    public delegate void OUCCDPCCBeforeEventHandler(object sender, OUCCDPCCBeforeEventArgs e);    
    /// <summary>
    /// Handler type for the event raised after new settings are applied; a handler can hand back a
    /// different struct in pDPCCstruct.
    /// </summary>
    public delegate void OUCCDPCCEventHandler(object sender, OUCCDPCCEventArgs e);
    public partial class OUCDPCC : UserControl
    {
        /// <summary>
        /// Raised by CallDPCC only after the dialog returns OK; setting Cancel in the args keeps
        /// the previous settings and skips the redraw.
        /// </summary>
        public event OUCCDPCCBeforeEventHandler OUCCDPCCBeforeChanged;
        protected virtual void OnOUCCDPCCBeforeChanged(OUCCDPCCBeforeEventArgs e)
        {
            // With no subscribers nothing happens, and Cancel keeps the false value CallDPCC gave
            // it.
            if (OUCCDPCCBeforeChanged != null)    OUCCDPCCBeforeChanged(this, e);
        }

        /// <summary>
        /// Raised after the new settings are stored and drawn; CallDPCC then reads pDPCCstruct back
        /// from the args and draws again.
        /// </summary>
        public event OUCCDPCCEventHandler OUCCDPCCChanged;
        protected virtual void OnOUCCDPCCChanged(OUCCDPCCEventArgs e)
        {
            // With no subscribers, CallDPCC reads back the same struct it passed in.
            if (OUCCDPCCChanged != null) OUCCDPCCChanged(this, e);
        }
        
        /// <summary>
        /// Helper for ID lookups in the tables, turning byte arrays into images and reading
        /// possibly empty string values.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools myDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Helper for reading settings, translating labels and finding the parent form that owns
        /// the dialog.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();

        /// <summary>
        /// Backing fields of WizardDTID and WizardObjectID; they are only handed on through
        /// OUCCDPCCEventArgs.
        /// </summary>
        private int _WizardDTID;
        private int _WizardObjectID;

        /// <summary>
        /// Current settings shown by the control; public, so code outside can read or replace it,
        /// but the text is only rebuilt when SetStructToRichText runs.
        /// </summary>
        public GalmeBex.DPCCstruct MyDPCCstruct = new GalmeBex.DPCCstruct();
        /// <summary>
        /// Copy of a DataSet found on the clipboard, put back after the icons have been pasted
        /// through the clipboard.
        /// </summary>
        private System.Data.DataSet ClipboardDataSet = new System.Data.DataSet();

        /// <summary>
        /// Null until InitOUCDPCC runs; CallDPCC and SetStructToRichText read license flags and
        /// default IDs from it.
        /// </summary>
        private OA_BusinessObject.DataBase ActiveDatabase;
        private OA_BusinessObject.Parameters MyParameters = new OA_BusinessObject.Parameters();
        private OA_BusinessObject.Currency MyCurrency = new OA_BusinessObject.Currency();
        private OA_BusinessObject.CostCentre MyCostCentre = new OA_BusinessObject.CostCentre();
        private OA_BusinessObject.CostUnit MyCostUnit = new OA_BusinessObject.CostUnit();
        private OA_BusinessObject.Budget MyBudget = new OA_BusinessObject.Budget();
        private OA_BusinessObject.PurchasePlan MyPurchasePlan = new OA_BusinessObject.PurchasePlan();
        private OA_BusinessObject.DPCC MyDPCC = new OA_BusinessObject.DPCC();
        private OA_BusinessObject.OperationPeriod MyOperationPeriod = new OA_BusinessObject.OperationPeriod();

        /// <summary>
        /// Lookup tables filled in InitOUCDPCC, refreshed after the dialog returns OK and passed to
        /// FormDPCC; SetStructToRichText finds rows by ID in them to get names and images.
        /// </summary>
        private System.Data.DataTable CurrencyList = new System.Data.DataTable();
        private System.Data.DataTable CostCentreList = new System.Data.DataTable();
        private System.Data.DataTable CostUnitList = new System.Data.DataTable();
        private System.Data.DataTable BudgetList = new System.Data.DataTable();
        private System.Data.DataTable PurchasePlanList = new System.Data.DataTable();

        /// <summary>
        /// Format string for every date in the summary, read in InitOUCDPCC with "dd.MM.yyyy" as
        /// fallback, so a date is shown as two-digit day, two-digit month and four-digit year,
        /// joined by dots.
        /// </summary>
        private string DateTimeFormat;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;


        /// <summary>
        /// Resource manager for translating the fixed labels of the summary.
        /// </summary>
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Sets defaults so the control can be shown before InitOUCDPCC: options off, every tab
        /// shown, a period from now to one day later.
        /// </summary>
        public OUCDPCC()
        {
            InitializeComponent();

            MyDPCCstruct.ShowZeroResults = false;
            MyDPCCstruct.ShowStockValues = false;
            MyDPCCstruct.ShowFinanceValues = false;
            MyDPCCstruct.IncludeInternalTurns = false;
            MyDPCCstruct.ShowableUnits = false;
            MyDPCCstruct.StockAccountBalanceAveraging = false;
            MyDPCCstruct.ShowCrossRate = false;
            MyDPCCstruct.CrossRateCurrency = "";
            MyDPCCstruct.ShowEquivalent = false;
            MyDPCCstruct.ShowEquivalent2 = false;
            MyDPCCstruct.ShowDiapazon = true;
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = true;
            MyDPCCstruct.ShowCostCentreTab = true;
            MyDPCCstruct.ShowCostUnitTab = true;
            MyDPCCstruct.ShowBudgetTab = true;
            MyDPCCstruct.ShowPurchasePlanTab = true;
            MyDPCCstruct.DiapazonStartDate = DateTime.Now;
            MyDPCCstruct.DiapazonEndDate = DateTime.Now.AddDays(1);
            MyDPCCstruct.Date =  DateTime.Now;// if missed in interface

            // Resources are looked up in the assembly of this control's type, under a base name
            // built from the executing assembly's name.
            System.Reflection.Assembly assm = this.GetType().Assembly;            
            String AssemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
            // Keeps the part of the full name before the first comma, dropping version and
            // culture; a name starting "VELVETRO, Version=" gives "VELVETRO", so the base name
            // becomes "VELVETRO.Dictionary". With no comma the whole name is kept.
            String RealAssemblyName = AssemblyName.Substring(0, (AssemblyName.IndexOf(",") > -1 ? AssemblyName.IndexOf(",") : AssemblyName.Length));
            LocRM = new System.Resources.ResourceManager(RealAssemblyName.Trim() + ".Dictionary", assm);
        }

        /// <summary>
        /// Must be called before the control is clicked or drawn, since the other methods need the
        /// database, the interface, the lookup tables and the date format set here.
        /// </summary>
        public void InitOUCDPCC(OA_BusinessObject.DataBase pActiveDataBase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, ref GalmeBex.DPCCstruct pDPCCstruct)
        {
            MyDPCCstruct.ShowDiapazon = true;
            MyDPCCstruct.ShowDiapazonSplit = false;
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.DiapazonStartDate = DateTime.Now;
            MyDPCCstruct.DiapazonEndDate = DateTime.Now.AddDays(1);
            MyDPCCstruct.Date = DateTime.Now; // if missed in interface
            MyDPCCstruct.ShowCurrencyTab = true;


            // From here on the control works with the caller's struct; the values written just
            // above are replaced by it.
            MyDPCCstruct = pDPCCstruct;
            
            ActiveDatabase = pActiveDataBase;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Parameters are loaded once here; their register currency names are used for the
            // consolidated label and the object is handed to FormDPCC.
            MyParameters.Get(ActiveDatabase, true);

            MyCurrency.ListFillData(ActiveDatabase, ref CurrencyList, 0, "", "", 0);
            MyCostCentre.ListFillData(ActiveDatabase, ref CostCentreList, 0, "", "[Level]", 0);
            // Cost units are loaded only when their tab is shown and managerial or budget
            // accounting is licensed; SetStructToRichText checks the same license flags before
            // using this table.
            if (MyDPCCstruct.ShowCostUnitTab)
            {
                if (ActiveDatabase.LicenseManagerialAccounting == 1 || ActiveDatabase.LicenseBudgetAccounting == 1)
                {
                    MyCostUnit.ListFillData(ActiveDatabase, ref CostUnitList, 0, "", "[Level]", 0);
                }
            }

            // Budgets and purchase plans need the budget accounting license as well as their tab;
            // otherwise their tables stay empty.
            if (ActiveDatabase.LicenseBudgetAccounting == 1 && MyDPCCstruct.ShowBudgetTab)
            {
                MyBudget.ListFillData(ActiveDatabase, ref BudgetList, 0, "", "", 0);
            }
            if (ActiveDatabase.LicenseBudgetAccounting == 1 && MyDPCCstruct.ShowPurchasePlanTab)
            {
                MyPurchasePlan.ListFillData(ActiveDatabase, ref PurchasePlanList, 0, "", "", 0);
            }
            DateTimeFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyDORVOTRO_Interface, true);

            // Without the budget license, budget and purchase plan choices are cleared on the
            // caller's struct through the ref parameter.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                pDPCCstruct.BudgetIDs = "";
                pDPCCstruct.BudgetForShow = "";
            }
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                pDPCCstruct.PurchasePlanIDs = "";
                pDPCCstruct.PurchasePlanForShow = "";
            }
        }

        /// <summary>
        /// Only letters, digits and space open the dialog; other keys, such as arrows or Tab, do
        /// not.
        /// </summary>
        private void DPCCRichText_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsDigit(e.KeyChar) || char.IsLetter(e.KeyChar) || e.KeyChar == ' ')
            {
                CallDPCC();
            }
        }
        
        /// <summary>
        /// Any mouse button pressed on the text opens the dialog.
        /// </summary>
        private void DPCC_MouseDown(object sender, MouseEventArgs e)
        {
            CallDPCC(); 
        }

        /// <summary>
        /// Opens the editing dialog modally; on OK it refreshes the lookup tables, asks listeners
        /// whether to accept the edited struct, applies and draws it, then lets listeners adjust it
        /// and draws again.
        /// </summary>
        private void CallDPCC()
        {
            FormDPCC frmDPCC = new FormDPCC(ActiveDatabase, MyDORVOTRO_Interface, MyDPCCstruct, MyParameters, CurrencyList, CostCentreList, CostUnitList, DateTimeFormat, BudgetList, PurchasePlanList);
            // The dialog is owned by the form that contains this control, found through the parent
            // chain.
            frmDPCC.Owner = MyVELVETRO_Tools.GetParentForm(this.Parent);
            
            if (frmDPCC.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Tables are refreshed before the summary is redrawn, so records added or renamed
                // while the dialog was open can be found by ID; cost units, budgets and purchase
                // plans keep the same license and tab conditions as in InitOUCDPCC.
                MyCurrency.ListRefresh(ref CurrencyList, "", "");
                MyCostCentre.ListRefresh(ref CostCentreList, "", "[Level]");
                if (MyDPCCstruct.ShowCostUnitTab)
                {
                    if (ActiveDatabase.LicenseManagerialAccounting == 1 || ActiveDatabase.LicenseBudgetAccounting == 1)
                    {
                        MyCostUnit.ListRefresh(ref CostUnitList, "", "[Level]");
                    }
                }

                if (ActiveDatabase.LicenseBudgetAccounting == 1 && MyDPCCstruct.ShowBudgetTab)
                {
                    MyBudget.ListRefresh(ref BudgetList, "", "");
                }
                if (ActiveDatabase.LicenseBudgetAccounting == 1 && MyDPCCstruct.ShowPurchasePlanTab)
                {
                    MyPurchasePlan.ListRefresh(ref PurchasePlanList, "", "");
                }

                OUCCDPCCBeforeEventArgs someOUCCDPCCBeforeEventArgs = new OUCCDPCCBeforeEventArgs(false, frmDPCC.MyDPCCstruct);
                OnOUCCDPCCBeforeChanged(someOUCCDPCCBeforeEventArgs);

                // A veto leaves MyDPCCstruct and the text unchanged, but the tables refreshed
                // above stay refreshed and the caret lines after the OK block are skipped.
                if (someOUCCDPCCBeforeEventArgs.Cancel)
                {
                    return;
                }

                // The edited struct is stored and drawn before OUCCDPCCChanged, so handlers see
                // the control already showing it.
                MyDPCCstruct = frmDPCC.MyDPCCstruct;
                SetStructToRichText();


                OUCCDPCCEventArgs OUCCDPCCEventArgs = new OUCCDPCCEventArgs(MyDPCCstruct, _WizardDTID, _WizardObjectID);
                OnOUCCDPCCChanged(OUCCDPCCEventArgs);

                // A handler may have replaced the struct in the args; drawing again shows whatever
                // it returned.
                MyDPCCstruct = OUCCDPCCEventArgs.pDPCCstruct;
                SetStructToRichText();
            }
            // Runs also after Cancel; caret goes to the start with no selection and the box is
            // made read-only again, since SetStructToRichText leaves it writable.
            DPCCRichText.SelectionStart = 0;
            DPCCRichText.SelectionLength = 0;
            DPCCRichText.ReadOnly = true;
        }

        /// <summary>
        /// Rebuilds the whole summary from MyDPCCstruct in a fixed order: period or date with
        /// option icons, currencies, then cost centres, cost units, budgets and purchase plans,
        /// each of the last four on its own line. It also writes derived display fields and
        /// defaults back into MyDPCCstruct. Public so callers can redraw after changing the struct
        /// or loading XML.
        /// </summary>
        public void SetStructToRichText()
        {
            string ClipboardTxt = "";
            bool CurrencyForShowSet = false;
            string labelText;

            // The box must be writable for Paste to insert the icon images; CallDPCC makes it
            // read-only again afterwards.
            DPCCRichText.ReadOnly = false;
            DPCCRichText.Clear();

            // Cleared first so a DataSet saved on an earlier call is not restored when the
            // clipboard no longer holds one.
            ClipboardDataSet = null;
            // The clipboard is saved before any icon is placed on it; any failure while reading is
            // ignored and leaves nothing to restore.
            try
            {
                string ClipboardTxtRead = Clipboard.GetText(TextDataFormat.UnicodeText);

                IDataObject iData = Clipboard.GetDataObject() ?? new DataObject();
                if (iData.GetDataPresent("System.Data.DataSet"))
                {
                    ClipboardDataSet = (System.Data.DataSet)iData.GetData("System.Data.DataSet");
                }

                if (ClipboardTxtRead.GetType() == typeof(System.String))
                {
                    ClipboardTxt = ClipboardTxtRead;
                }
            }
            catch
            {
            }
            // Period or date section, with the option icons that follow it.
            if (MyDPCCstruct.ShowDiapazonTab)
            {
                DPCCRichText.SelectionStart = DPCCRichText.TextLength;

                // An empty prompt becomes "Period" in range mode or "Date" in single-date mode;
                // the chosen word is stored in the struct and then translated.
                if (myDORVOTRO_Tools.GetStringValue(MyDPCCstruct.PeriodDatePrompt) == "")
                {
                    if (MyDPCCstruct.ShowDiapazon)
                    {
                        MyDPCCstruct.PeriodDatePrompt = "Period";
                    }
                    else
                    {
                        MyDPCCstruct.PeriodDatePrompt = "Date";
                    }
                }



                labelText = "";
                // A named library for translation means the prompt is translated through the
                // interface; otherwise the control's own resources are used.
                if (myDORVOTRO_Tools.GetStringValue(MyDPCCstruct.PeriodDatePromptDLL_NameForTranslate) != "")
                {
                    labelText = " " + MyVELVETRO_Tools.TranslateString(MyDPCCstruct.PeriodDatePrompt, MyDORVOTRO_Interface, MyDPCCstruct.PeriodDatePromptDLL_NameForTranslate);
                }
                else
                {
                    labelText = " " + MyVELVETRO_Tools.TranslateString(MyDPCCstruct.PeriodDatePrompt, LocRM, "", "");
                }

                if (MyDPCCstruct.ShowDiapazon)
                {
                    // An unset start or end (DateTime.MinValue) is filled from the operation
                    // period, and the filled value is kept in the struct; a date already set is
                    // left alone.
                    if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue || MyDPCCstruct.DiapazonEndDate == DateTime.MinValue)
                    {
                        MyOperationPeriod.Get(ActiveDatabase);
                        if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue) MyDPCCstruct.DiapazonStartDate = MyOperationPeriod.DateFrom;
                        if (MyDPCCstruct.DiapazonEndDate == DateTime.MinValue) MyDPCCstruct.DiapazonEndDate = MyOperationPeriod.DateTo;
                    }
                    

                    // With format "dd.MM.yyyy" this adds " [ 01.02.2023 - 28.02.2023 ] " style
                    // text after the prompt, spaces included.
                    labelText = labelText + " [ " + MyDPCCstruct.DiapazonStartDate.ToString(DateTimeFormat) + " - " + MyDPCCstruct.DiapazonEndDate.ToString(DateTimeFormat) + " ] ";

                    if (MyDPCCstruct.ShowDiapazonSplit)
                    {
                        // Split value "None" is shown as the translated "Do not split"; any other
                        // enum name is translated as it stands.
                        labelText = labelText + (MyDPCCstruct.DiapazonSplitPeriod.ToString() == "None" ? MyVELVETRO_Tools.TranslateString("Do not split", LocRM, "", "") : MyVELVETRO_Tools.TranslateString(MyDPCCstruct.DiapazonSplitPeriod.ToString(), LocRM, "", "")) + "  ";
                    }

                }
                else
                {
                    // Without a range, a split choice takes the place of the date; only when no
                    // split is shown is a single date written.
                    if (MyDPCCstruct.ShowDiapazonSplit)
                    {
                        labelText = labelText + " " + MyVELVETRO_Tools.TranslateString("Split by", LocRM, "", "") + " [" + (MyDPCCstruct.DiapazonSplitPeriod.ToString() == "None" ? MyVELVETRO_Tools.TranslateString("Do not split", LocRM, "", "") : MyVELVETRO_Tools.TranslateString(MyDPCCstruct.DiapazonSplitPeriod.ToString(), LocRM, "", "")) + "]  ";
                    }

                    else
                    {
                        // An unset date is taken from the end of the operation period and stored
                        // in the struct.
                        MyOperationPeriod.Get(ActiveDatabase);
                        if (MyDPCCstruct.Date == DateTime.MinValue)
                            MyDPCCstruct.Date = MyOperationPeriod.DateTo;
                        labelText = labelText + " [ " + MyDPCCstruct.Date.ToString(DateTimeFormat) + " ] ";
                    }
                }

                DPCCRichText.SelectionLength = labelText.Length;
                DPCCRichText.AppendText(labelText);



                // Zero results and stock values show an icon only when both their check box is
                // enabled and the option is on; the other four options below need only the option.
                if (MyDPCCstruct.ShowZeroResultsCheckBox)
                {
                    if (MyDPCCstruct.ShowZeroResults)
                    {
                        try
                        {
                            // Each icon is put on the clipboard and pasted at the caret; a
                            // clipboard failure drops that icon and drawing goes on.
                            Clipboard.SetImage(this.pictureBoxZeroResults.Image);
                            if (Clipboard.ContainsImage())
                            {
                                DPCCRichText.Paste();
                            }
                        }
                        catch
                        {
                        }
                    }
                }


                if (MyDPCCstruct.ShowStockValuesCheckBox)
                {
                    if (MyDPCCstruct.ShowStockValues)
                    {
                        try
                        {
                            Clipboard.SetImage(this.pictureBoxShowStockValues.Image);
                            if (Clipboard.ContainsImage())
                            {
                                DPCCRichText.Paste();
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                if (MyDPCCstruct.ShowFinanceValues)
                {
                    if (MyDPCCstruct.ShowFinanceValues)
                    {
                        try
                        {
                            Clipboard.SetImage(this.pictureBoxShowFinancekValues.Image);
                            if (Clipboard.ContainsImage())
                            {
                                DPCCRichText.Paste();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                if (MyDPCCstruct.IncludeInternalTurns)
                {
                    if (MyDPCCstruct.IncludeInternalTurns)
                    {
                        try
                        {
                            Clipboard.SetImage(this.pictureBoxIncludeInternalTurns.Image);
                            if (Clipboard.ContainsImage())
                            {
                                DPCCRichText.Paste();
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                if (MyDPCCstruct.ShowableUnits)
                {
                    if (MyDPCCstruct.ShowableUnits)
                    {
                        try
                        {
                            Clipboard.SetImage(this.pictureBoxShowableUnits.Image);
                            if (Clipboard.ContainsImage())
                            {
                                DPCCRichText.Paste();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                if (MyDPCCstruct.StockAccountBalanceAveraging)
                {
                    if (MyDPCCstruct.StockAccountBalanceAveraging)
                    {
                        try
                        {
                            Clipboard.SetImage(this.pictureBoxStockAccountBalanceAveraging.Image);
                            if (Clipboard.ContainsImage())
                            {
                                DPCCRichText.Paste();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }


            // Currency section, skipped when CurrenciesIDs is null. CurrenciesIDs is "0" or "-1"
            // for a consolidated view, one ID, or a comma-separated list of IDs.
            if (MyDPCCstruct.ShowCurrencyTab && MyDPCCstruct.CurrenciesIDs != null)
            {
                DPCCRichText.AppendText("  ");

                // Only dual or multi-currency licenses let the user pick currencies; other
                // licenses fall through to the register currency at the else branch.
                if (ActiveDatabase.LicenseType == GalmeBex.LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency || ActiveDatabase.LicenseType == GalmeBex.LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
                {
                    // An empty choice becomes the register currency when exactly one currency must
                    // be chosen.
                    if (MyDPCCstruct.CurrenciesIDs == "")
                    {
                        if (MyDPCCstruct.ChooseOneCurrency)
                        {
                            MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                        }
                    }

                    // "0" consolidates in the first register currency and "-1" in the second; the
                    // label becomes the translated "Consolidate" plus that currency name, and
                    // CurrencyForShowSet turns on the cross-rate part below.
                    if (MyDPCCstruct.CurrenciesIDs == "0" || MyDPCCstruct.CurrenciesIDs == "-1")
                    {
                        try
                        {
                            Clipboard.SetImage(this.pictureBoxConsolidate.Image);
                            if (Clipboard.ContainsImage())
                            {
                                DPCCRichText.Paste();
                            }
                        }
                        catch
                        {
                        }
                        MyDPCCstruct.CurrenciesForShow = MyVELVETRO_Tools.TranslateString("Consolidate", LocRM, "", "");
                        if (MyDPCCstruct.CurrenciesIDs == "0")
                        {
                            MyDPCCstruct.CurrenciesForShow = MyDPCCstruct.CurrenciesForShow + "  " + MyParameters.RegisterCurrency;
                        }
                        if (MyDPCCstruct.CurrenciesIDs == "-1")
                        {
                            MyDPCCstruct.CurrenciesForShow = MyDPCCstruct.CurrenciesForShow + "  " + MyParameters.RegisterCurrency2;
                        }
                        CurrencyForShowSet = true;

                        DPCCRichText.SelectionLength = MyDPCCstruct.CurrenciesForShow.Length;
                        DPCCRichText.AppendText(" " + MyDPCCstruct.CurrenciesForShow);
                    }
                    else if (MyDPCCstruct.CurrenciesIDs.Trim() != "" && MyDPCCstruct.CurrenciesIDs.IndexOf(",") == -1)
                    {
                        int i = myDORVOTRO_Tools.FindInDataTable(CurrencyList, "OA_CurrenciesID", MyDPCCstruct.CurrenciesIDs, 0, false);
                        if (i >= 0)
                        {
                            try
                            {
                                Clipboard.SetImage(myDORVOTRO_Tools.byteArrayToImage((byte[])CurrencyList.Rows[i]["Image"]));
                                if (Clipboard.ContainsImage())
                                {
                                    DPCCRichText.Paste();
                                }
                            }
                            catch
                            {
                            }

                            MyDPCCstruct.CurrenciesForShow = CurrencyList.Rows[i]["Currency"].ToString();

                            DPCCRichText.SelectionLength = MyDPCCstruct.CurrenciesForShow.Length;
                            DPCCRichText.AppendText(" " + MyDPCCstruct.CurrenciesForShow);
                        }
                    }

                    else if (MyDPCCstruct.CurrenciesIDs.Trim() != "" && MyDPCCstruct.CurrenciesIDs.IndexOf(",") >= 0)
                    {
                        MyDPCCstruct.CurrenciesForShow = "";
                        string[] id = MyDPCCstruct.CurrenciesIDs.Split(',');
                        for (int df = 0; df < id.Length; df++)
                        {
                            // For an ID not in the table the index is -1, the row access throws
                            // inside the try so no image is pasted, and the checks below skip the
                            // name.
                            int i = myDORVOTRO_Tools.FindInDataTable(CurrencyList, "OA_CurrenciesID", id[df], 0, false);
                            try
                            {
                                Clipboard.SetImage(myDORVOTRO_Tools.byteArrayToImage((byte[])CurrencyList.Rows[i]["Image"]));
                                if (Clipboard.ContainsImage())
                                {
                                    DPCCRichText.Paste();
                                }
                            }
                            catch
                            {
                            }

                            DPCCRichText.SelectionLength = MyDPCCstruct.CurrenciesForShow.Length;
                            if (i >= 0)
                                DPCCRichText.AppendText(CurrencyList.Rows[i]["Currency"].ToString());

                            if (i >= 0)
                            {
                                MyDPCCstruct.CurrenciesForShow = MyDPCCstruct.CurrenciesForShow + CurrencyList.Rows[i]["Currency"].ToString() + ",";
                            }
                        }
                        if (MyDPCCstruct.CurrenciesForShow != "")
                        {
                            MyDPCCstruct.CurrenciesForShow = MyDPCCstruct.CurrenciesForShow.Substring(0, MyDPCCstruct.CurrenciesForShow.Length - 1);
                        }
                        
                    }
                    
                    // Cross rate is only drawn for the consolidated case; the chosen cross
                    // currency is appended as " / name" and its image looked up by currency name,
                    // not ID.
                    if (CurrencyForShowSet)
                    {
                        if (MyDPCCstruct.ShowCrossRateCheckBox)
                        {
                            if (MyDPCCstruct.ShowCrossRate && MyDPCCstruct.CrossRateCurrency != "")
                            {
                                DPCCRichText.SelectionLength = MyDPCCstruct.CurrenciesForShow.Length;
                                DPCCRichText.AppendText(" / " + MyDPCCstruct.CrossRateCurrency);


                                int i = myDORVOTRO_Tools.FindInDataTable(CurrencyList, "Currency", MyDPCCstruct.CrossRateCurrency, 0, false);

                                if (i >= 0)
                                {
                                    try
                                    {
                                        Clipboard.SetImage(myDORVOTRO_Tools.byteArrayToImage((byte[])CurrencyList.Rows[i]["Image"]));
                                        if (Clipboard.ContainsImage())
                                        {
                                            DPCCRichText.Paste();
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Equivalent labels are drawn only for chosen currencies, not for the
                        // consolidated "0" or "-1".
                        if (!(MyDPCCstruct.CurrenciesIDs == "-1" || MyDPCCstruct.CurrenciesIDs == "0"))
                        {

                            if (MyDPCCstruct.ShowEquivalentCheckBox)
                            {
                                if (MyDPCCstruct.ShowEquivalent)
                                {
                                    if (MyDPCCstruct.CurrenciesIDs != "-1")
                                    {

                                        // The label is the translated "Equ" followed by the first
                                        // register currency; the second equivalent below uses the
                                        // second register currency and a lighter cyan.
                                        labelText = MyVELVETRO_Tools.TranslateString("Equ", LocRM, "", "").ToString() + ActiveDatabase.RegisterCurrency;

                                        DPCCRichText.SelectionLength = labelText.Length;
                                        // The color is set at the end of the text before the label
                                        // is appended and set back to black afterwards, so
                                        // following text keeps the default color.
                                        DPCCRichText.SelectionStart = DPCCRichText.TextLength;
                                        DPCCRichText.SelectionLength = 5;

                                        DPCCRichText.SelectionColor = System.Drawing.Color.FromArgb(0, 200, 200);
                                        DPCCRichText.AppendText(" " + labelText);
                                        DPCCRichText.SelectionStart = DPCCRichText.TextLength;
                                        DPCCRichText.SelectionColor = System.Drawing.Color.FromArgb(0, 0, 0);
                                    }
                                }
                            }

                            if (MyDPCCstruct.ShowEquivalentCheckBox2)
                            {
                                if (MyDPCCstruct.ShowEquivalent2)
                                {
                                            labelText = MyVELVETRO_Tools.TranslateString("Equ", LocRM, "", "").ToString() + ActiveDatabase.RegisterCurrency2;

                                        DPCCRichText.SelectionLength = labelText.Length;
                                        DPCCRichText.SelectionStart = DPCCRichText.TextLength;
                                        DPCCRichText.SelectionLength = 5;
                                        DPCCRichText.SelectionColor = System.Drawing.Color.FromArgb(0, 230, 230);
                                        DPCCRichText.AppendText(" " + labelText);
                                        DPCCRichText.SelectionStart = DPCCRichText.TextLength;
                                        DPCCRichText.SelectionColor = System.Drawing.Color.FromArgb(0, 0, 0);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without currency choice the selection becomes the register currency when
                    // exactly one is required, or empty otherwise, and the display text is reset.
                    if (MyDPCCstruct.ChooseOneCurrency)
                    {
                        MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    }
                    else
                    {
                        MyDPCCstruct.CurrenciesIDs = "";

                    }
                    MyDPCCstruct.CurrenciesForShow = "";

                    string[] id = MyDPCCstruct.CurrenciesIDs.Split(',');

                    // Searches for the table row of the register currency; at the first match
                    // CurrenciesIDs is set to that ID and the loop stops. If no row matches, the
                    // value set just above stays.
                    for (int df = 0; df < CurrencyList.Rows.Count; df++)
                    {

                        if (int.Parse(CurrencyList.Rows[df]["OA_CurrenciesID"].ToString()) == ActiveDatabase.RegisterCurrenciesID)
                        {
                            MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();

                            if (ActiveDatabase.LicenseType == GalmeBex.LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency || ActiveDatabase.LicenseType == GalmeBex.LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
                            {
                                try
                                {
                                    Clipboard.SetImage(myDORVOTRO_Tools.byteArrayToImage((byte[])CurrencyList.Rows[df]["Image"]));
                                    if (Clipboard.ContainsImage())
                                    {
                                        DPCCRichText.Paste();
                                    }
                                }
                                catch
                                {
                                }

                                DPCCRichText.SelectionLength = MyDPCCstruct.CurrenciesForShow.Length;
                                DPCCRichText.AppendText(CurrencyList.Rows[df]["Currency"].ToString());

                                MyDPCCstruct.CurrenciesForShow = MyDPCCstruct.CurrenciesForShow + CurrencyList.Rows[df]["Currency"].ToString();
                                
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }


            // Cost centre section, skipped when CostCentreIDs is null; "" or "0" becomes the
            // database's default cost centre when one must be chosen.
            if (MyDPCCstruct.ShowCostCentreTab && MyDPCCstruct.CostCentreIDs != null)
            {
                if (MyDPCCstruct.CostCentreIDs == "" || MyDPCCstruct.CostCentreIDs == "0")
                {
                    if (MyDPCCstruct.ChooseOneCostCentre)
                    {
                        MyDPCCstruct.CostCentreIDs = ActiveDatabase.OA_CostCentreID.ToString();
                    }

                }
                // IDs "3,7" with names "Main" and "Shop" give " Main, Shop,", cut to " Main,
                // Shop". IDs not in the table are skipped; if none is found the name text is
                // empty, but the new line and icon are still added.
                if (MyDPCCstruct.CostCentreIDs != "")
                {
                    MyDPCCstruct.CostCentreForShow = "";

                    string[] id = MyDPCCstruct.CostCentreIDs.Split(',');
                    for (int df = 0; df < id.Length; df++)
                    {
                        int i = myDORVOTRO_Tools.FindInDataTable(CostCentreList, "OA_CostCentreID", id[df], 0, false);
                        if (i >= 0)
                        {
                            MyDPCCstruct.CostCentreForShow = MyDPCCstruct.CostCentreForShow + " " + CostCentreList.Rows[i]["Name"].ToString().Trim() + ",";
                        }
                    }
                    if (MyDPCCstruct.CostCentreForShow != "")
                    {
                        MyDPCCstruct.CostCentreForShow = MyDPCCstruct.CostCentreForShow.Substring(0, MyDPCCstruct.CostCentreForShow.Length - 1);
                    }

                    DPCCRichText.AppendText(Environment.NewLine); 

                    try
                    {
                        Clipboard.SetImage(this.pictureBoxCostCentre.Image);
                        if (Clipboard.ContainsImage())
                        {
                            DPCCRichText.Paste();
                        }
                    }
                    catch
                    {
                    }

                    // Names are written in brown from the end of the text onward; cost units,
                    // budgets and purchase plans below use the same color.
                    Color myColor1 = Color.Brown;
                    DPCCRichText.SelectionStart = DPCCRichText.TextLength;
                    DPCCRichText.SelectionLength = MyDPCCstruct.CostCentreForShow.Length;
                    DPCCRichText.SelectionColor = myColor1;
                    DPCCRichText.AppendText(MyDPCCstruct.CostCentreForShow);

                }
            }

            // Cost units follow the same steps as cost centres, but only with managerial or budget
            // accounting licensed, matching the condition that filled CostUnitList.
            if (MyDPCCstruct.ShowCostUnitTab && MyDPCCstruct.CostUnitIDs != null)
            {
                if (ActiveDatabase.LicenseManagerialAccounting == 1 || ActiveDatabase.LicenseBudgetAccounting == 1)
                {
                    if (MyDPCCstruct.CostUnitIDs == "" || MyDPCCstruct.CostUnitIDs == "0")
                    {
                        if (MyDPCCstruct.ChooseOneCostUnit)
                        {
                            MyDPCCstruct.CostUnitIDs = ActiveDatabase.OA_CostUnitID.ToString();
                        }
                    }
                    if (MyDPCCstruct.CostUnitIDs != "")
                    {
                        MyDPCCstruct.CostUnitForShow = "";
                        string[] id = MyDPCCstruct.CostUnitIDs.Split(',');
                        for (int df = 0; df < id.Length; df++)
                        {
                            int i = myDORVOTRO_Tools.FindInDataTable(CostUnitList, "OA_CostUnitID", id[df], 0, false);
                            if (i >= 0)
                            {
                              MyDPCCstruct.CostUnitForShow = MyDPCCstruct.CostUnitForShow + " " + CostUnitList.Rows[i]["Name"].ToString().Trim() + ",";
                            }
                        }
                        if (MyDPCCstruct.CostUnitForShow != "")
                        {
                          MyDPCCstruct.CostUnitForShow = MyDPCCstruct.CostUnitForShow.Substring(0, MyDPCCstruct.CostUnitForShow.Length - 1);
                        }
                        DPCCRichText.AppendText(Environment.NewLine); 
                        try
                        {
                            Clipboard.SetImage(this.pictureBoxCostUnit.Image);
                            if (Clipboard.ContainsImage())
                            {
                                DPCCRichText.Paste();
                            }
                        }
                        catch
                        {
                        }
                        Color myColor2 = Color.Brown;
                        DPCCRichText.SelectionStart = DPCCRichText.TextLength;
                        DPCCRichText.SelectionLength = MyDPCCstruct.CostUnitForShow.Length;
                        DPCCRichText.SelectionColor = myColor2;
                        DPCCRichText.AppendText(MyDPCCstruct.CostUnitForShow);
                    }
                }
            }

            // Budgets need the budget license and have no default: an empty ID list draws nothing.
            // Names are joined the same way as cost centres.
            if (MyDPCCstruct.ShowBudgetTab && MyDPCCstruct.BudgetIDs != null)
            {
                if (ActiveDatabase.LicenseBudgetAccounting != 0)
                {
                    if (MyDPCCstruct.BudgetIDs != "")
                    {
                        MyDPCCstruct.BudgetForShow = "";
                        string[] id = MyDPCCstruct.BudgetIDs.Split(',');
                        for (int df = 0; df < id.Length; df++)
                        {
                            int i = myDORVOTRO_Tools.FindInDataTable(BudgetList, "OA_BudgetID", id[df], 0, false);
                            if (i >= 0)
                            {
                                MyDPCCstruct.BudgetForShow = MyDPCCstruct.BudgetForShow + " " + BudgetList.Rows[i]["Name"].ToString().Trim() + ",";
                            }
                        }
                        if (MyDPCCstruct.BudgetForShow != "")
                        {
                            MyDPCCstruct.BudgetForShow = MyDPCCstruct.BudgetForShow.Substring(0, MyDPCCstruct.BudgetForShow.Length - 1);
                        }

                        DPCCRichText.AppendText(Environment.NewLine);

                        try
                        {
                            Clipboard.SetImage(this.pictureBoxBudget.Image);
                            if (Clipboard.ContainsImage())
                            {
                                DPCCRichText.Paste();
                            }
                        }
                        catch
                        {
                        }
                        Color myColor3 = Color.Brown;
                        DPCCRichText.SelectionStart = DPCCRichText.TextLength;
                        DPCCRichText.SelectionLength = MyDPCCstruct.BudgetForShow.Length;
                        DPCCRichText.SelectionColor = myColor3;
                        DPCCRichText.AppendText(MyDPCCstruct.BudgetForShow);
                    }
                }
            }
            // Purchase plans are handled exactly like budgets, from PurchasePlanList.
            if (MyDPCCstruct.ShowPurchasePlanTab && MyDPCCstruct.PurchasePlanIDs != null)
            {
                if (ActiveDatabase.LicenseBudgetAccounting != 0)
                {
                    if (MyDPCCstruct.PurchasePlanIDs != "")
                    {
                        MyDPCCstruct.PurchasePlanForShow = "";
                        string[] id = MyDPCCstruct.PurchasePlanIDs.Split(',');
                        for (int df = 0; df < id.Length; df++)
                        {
                            int i = myDORVOTRO_Tools.FindInDataTable(PurchasePlanList, "OA_PurchasePlanID", id[df], 0, false);
                            if (i >= 0)
                            {
                                MyDPCCstruct.PurchasePlanForShow = MyDPCCstruct.PurchasePlanForShow + " " + PurchasePlanList.Rows[i]["Name"].ToString().Trim() + ",";
                            }
                        }
                        if (MyDPCCstruct.PurchasePlanForShow != "")
                        {
                            MyDPCCstruct.PurchasePlanForShow = MyDPCCstruct.PurchasePlanForShow.Substring(0, MyDPCCstruct.PurchasePlanForShow.Length - 1);
                        }

                        DPCCRichText.AppendText(Environment.NewLine);

                        try
                        {
                            Clipboard.SetImage(this.pictureBoxPurchasePlan.Image);
                            if (Clipboard.ContainsImage())
                            {
                                DPCCRichText.Paste();
                            }
                        }
                        catch
                        {
                        }
                        Color myColor4 = Color.Brown;
                        DPCCRichText.SelectionStart = DPCCRichText.TextLength;
                        DPCCRichText.SelectionLength = MyDPCCstruct.PurchasePlanForShow.Length;
                        DPCCRichText.SelectionColor = myColor4;
                        DPCCRichText.AppendText(MyDPCCstruct.PurchasePlanForShow);
                    }
                }
            }
            // Puts back what the clipboard held before the icons were pasted: saved text wins,
            // otherwise a saved DataSet; with neither, the last pasted icon stays on the
            // clipboard. Errors are ignored.
            try
            {
                if (ClipboardTxt != null && ClipboardTxt != "")
                {
                    Clipboard.SetText(ClipboardTxt, TextDataFormat.UnicodeText);
                }
                else
                {
                    if (ClipboardDataSet != null)
                    {
                        System.Windows.Forms.Clipboard.SetDataObject(new System.Windows.Forms.DataObject("System.Data.DataSet", ClipboardDataSet));
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Serializes the current settings to XML through the business object; the text box is not
        /// read.
        /// </summary>
        public string GetXML_FromDPCCstruct()
        {
            return MyDPCC.GetXML_FromDPCCstruct(MyDPCCstruct);


        }
        /// <summary>
        /// Replaces the settings from XML but does not redraw; call SetStructToRichText afterwards
        /// to show them.
        /// </summary>
        public void SetXML_ToDPCCstruct(string DPCCstructXML)
        {
            MyDPCCstruct = MyDPCC.SetXML_ToDPCCstruct(DPCCstructXML);
        }
        /// <summary>
        /// Only passed to OUCCDPCCEventArgs when settings change; the control itself does not
        /// otherwise use it.
        /// </summary>
        public int WizardDTID
        {
            get { return this._WizardDTID; }
            set { this._WizardDTID = value; }
        }
        /// <summary>
        /// Like WizardDTID, this is only handed to listeners of OUCCDPCCChanged.
        /// </summary>
        public int WizardObjectID
        {
            get { return this._WizardObjectID; }
            set { this._WizardObjectID = value; }
        }
    }
}
