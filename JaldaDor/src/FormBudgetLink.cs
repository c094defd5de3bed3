/*
 * Shows and edits one budget link: a commitment, budget, cost centre, approved-budget cost unit,
 * cost unit and agreement, each entered through an OUCComboButton. Each control's changed event
 * does one of three things: it fills its drop-down list from the database, opens a picker dialog
 * when the button is clicked, or resolves the chosen entry when Return or Tab is pressed. Every
 * chosen ID goes through a Combine method. That method loads the record, clears the fields that
 * depend on it through the chain of Clear methods, and stores the ID and text in public fields.
 * FillComboText then copies those fields back into the controls. Picking a commitment loads all
 * the other values at once with a single joined query. Callers can preload the fields through the
 * constructor and read them back after the dialog closes with OK.
 */
using System;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using
    OA_InterfaceOptions
    ;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    /// <summary>
    /// The public ID and text fields are the form's result. A caller reads them after ShowDialog
    /// returns OK. Cancel returns through the button's designer DialogResult of Cancel and leaves
    /// the fields as they last stood.
    /// </summary>
    public class FormBudgetLink : Form
    {
        #region ПОЛЯ И КОНСТРУКТОРЫ ФОРМЫ

        /// <summary>
        /// Replaced in the constructor by the interface the caller passes in. Translation, form
        /// options and error messages all go through that instance.
        /// </summary>
        private readonly DORVOTRO_Interface MyORIS_Interface = new DORVOTRO_Interface();
        private readonly VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private readonly ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private readonly Agreement MyAgreement = new Agreement();
        private readonly Budget MyBudget = new Budget();
        private readonly BudgetEntries MyBudgetEntries = new BudgetEntries();
        private readonly OA_BusinessObject.Tools MyJaldaDorTools = 
            new OA_BusinessObject.Tools();
        private readonly CostCentre MyCostCentre = new CostCentre();
        private readonly CostUnit MyCostUnit = new CostUnit();
        /// <summary>
        /// Shared connection and error state for every query in the form. After each Get call the
        /// handlers check ActiveDatabase.IsError() to decide whether to show an error.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Scratch table that the budget, cost centre and cost unit list fills refill by ref. Each
        /// handler reads its rows straight after the fill. It is set to null when the form closes.
        /// </summary>
        private DataTable ListForBrows = new DataTable();
        /// <summary>
        /// Resource manager returned when the constructor translates the form.
        /// </summary>
        private ResourceManager LocRM;
        /// <summary>
        /// Selected record IDs, where 0 means nothing is chosen. Each Combine and Filter method
        /// tests for 0 before it queries or filters.
        /// </summary>
        public int OA_AgreementsID;
        public int OA_BudgetID;
        public int OA_CostCentreID;
        public int OA_CostUnitID;
        /// <summary>
        /// Cost unit taken from the approved budget. When a budget is set, GetCostUnitFilter also
        /// uses it to narrow the list of ordinary cost units.
        /// </summary>
        public int OA_CostUnitIDApprovedBudget;
        /// <summary>
        /// While this is nonzero, choosing a different budget, cost centre, cost unit or agreement
        /// drops the commitment through ClearCommitmenFields.
        /// </summary>
        public int OA_ManagerialEntriesIDCommitment;

        /// <summary>
        /// Display texts that FillComboText copies into the controls. An empty string leaves the
        /// control blank.
        /// </summary>
        public string AgreementNumber = "";
        public string ApprovedBudgetCostUnit = "";
        public string ApprovedBudgetCostUnitCode = "";

        public string BudgetName = "";

        public string CommitmentNumber = "";
        public string CostCentre = "";
        public string CostUnit = "";
        public string CostUnitCode = "";

        /// <summary>
        /// Every parameter after the interface is optional, so a caller can open the form empty or
        /// preload an existing link. For example, passing pOA_BudgetID 5 and pBudgetName "Main"
        /// shows that budget from the start.
        /// </summary>
        public FormBudgetLink(DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, 
            int pOA_ManagerialEntriesIDCommitment = 0, string pCommitmentNumber = "",
            int pOA_BudgetID = 0, string pBudgetName = "",
            int pOA_CostCentreID = 0, string pCostCentre = "",
            int pOA_CostUnitIDApprovedBudget = 0, string pApprovedBudgetCostUnitCode = "", 
            string pApprovedBudgetCostUnit = "",
            int pOA_CostUnitID = 0, string pCostUnitCode = "", string pCostUnit = "",
            int pOA_AgreementsID = 0, string pAgreementNumber = "")
        {
            ActiveDatabase = pActiveDatabase;
            OA_ManagerialEntriesIDCommitment = pOA_ManagerialEntriesIDCommitment; 
            CommitmentNumber = pCommitmentNumber;
            OA_BudgetID = pOA_BudgetID;
            BudgetName = pBudgetName;
            OA_CostCentreID = pOA_CostCentreID;
            CostCentre = pCostCentre;
            OA_CostUnitIDApprovedBudget = pOA_CostUnitIDApprovedBudget;
            ApprovedBudgetCostUnitCode = pApprovedBudgetCostUnitCode;
            ApprovedBudgetCostUnit = pApprovedBudgetCostUnit;
            OA_CostUnitID = pOA_CostUnitID;
            CostUnitCode = pCostUnitCode;
            CostUnit = pCostUnit;
            OA_AgreementsID = pOA_AgreementsID;
            AgreementNumber = pAgreementNumber;

            // Set before TranslateForm and the Load handler, both of which use this interface.
            MyORIS_Interface = pORIS_Interface;

            // The controls are created here, so this call must come before FillComboText writes
            // into them.
            InitializeComponent();

            // Shows the values passed to the constructor.
            FillComboText();

            // Translates the form's texts through the interface and keeps the resource manager it
            // returns.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, 
                MyORIS_Interface, null);
        }
        #endregion

        #region МЕТОДЫ ФОРМЫ

        /// <summary>
        /// A one-way copy from the fields into the controls, so the fields are the source of truth.
        /// Every Combine method calls it after updating fields. Both cost unit boxes get the code,
        /// and the labels beside them get the name.
        /// </summary>
        private void FillComboText()
        {
            oucComboButtonCommitment.textBox1.Text = CommitmentNumber;
            oucComboButtonBudget.textBox1.Text = BudgetName;
            oucComboButtonCostCentre.textBox1.Text = CostCentre;
            oucComboButtonApprovedBudgetCostUnit.textBox1.Text = ApprovedBudgetCostUnitCode;
            labelApprovedBudgetCostUnit.Text = ApprovedBudgetCostUnit;
            oucComboButtonCostUnit.textBox1.Text = CostUnitCode;
            LabelCostUnit.Text = CostUnit;
            oucComboButtonAgreement.textBox1.Text = AgreementNumber;
        }
        #endregion

        #region ОБРАБОТЧИКИ СОБЫТИЙ ФОРМЫ

        /// <summary>
        /// Sets OK before closing so that the caller knows it can read the public fields.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
            return;
        }

        /// <summary>
        /// buttonCancel has DialogResult Cancel in the designer, so closing here reports Cancel.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
            return;
        }

        /// <summary>
        /// Restores the stored form options under the form's Name. FormClosing saves them under the
        /// same key.
        /// </summary>
        private void FormBudgetLink_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
        }

        private void FormBudgetLink_FormClosing(object sender, FormClosingEventArgs e)
        {
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
        }

        /// <summary>
        /// The designer sets KeyPreview, so the form sees these keys before its controls do. Escape
        /// closes and Enter acts as OK, but only when DetectFocusOnFormControll returns true for
        /// this form.
        /// </summary>
        private void FormBudgetLink_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape) && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }

            if ((e.KeyCode == Keys.Enter) && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    buttonOK_Click(null, null);
                }
        }

        /// <summary>
        /// Runs after closing and disposes the business objects created with the form.
        /// </summary>
        private void FormBudgetLink_FormClosed(object sender, FormClosedEventArgs e)
        {
            ListForBrows = null;
            MyAgreement.Dispose();
            MyBudget.Dispose();
            MyBudgetEntries.Dispose();
            MyJaldaDorTools.Dispose();
            MyORIS_Tools.Dispose();
            MyVELVETRO_Tools.Dispose();
            MyCostCentre.Dispose();
            MyCostUnit.Dispose();

            MyVELVETRO_Tools.Dispose();
        }
        #endregion

        /// <summary>
        /// The commitment box has no searchable list. A commitment can be chosen only through the
        /// dialog, and Return or Tab does nothing here.
        /// </summary>
        private void oucComboButtonCommitment_OUCComboButtonChanged(object sender,
            OUCComboButtonEventArgs e)
        {
            DPCCstruct DP;
            DP = new DPCCstruct(); 
            // The list holds only a translated hint row that tells the user to open the dialog.
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                e.ComboList.Rows.Add( MyVELVETRO_Tools.TranslateString("Press the three-dot button or press Alt+B", 
                    MyORIS_Interface, "VELVETRO"));
            }
            else if (e.ButtonClicked)
            {
                // Fills the dialog's date range in DP with the full period for the active
                // database.
                MyJaldaDorTools.GetFullPeriod(ref DP.DiapazonStartDate, ref DP.DiapazonEndDate,
                    ActiveDatabase);
                // Offers budget entries with Delay 0 and budget transaction type 2 whose Close is
                // null or 0. The current commitment ID is passed as the dialog's current ID.
                FormBudgetEntries Dlg = new FormBudgetEntries(OAFormShowModeENUM.ShowDialog, ActiveDatabase, 
                    MyORIS_Interface, DP, 
                    OA_ManagerialEntriesIDCommitment.ToString(),
                    "[ViewOA_BudgetEntries].[Delay]=0 AND " +
                    "[ViewOA_BudgetEntries].[Budget transaction type]=2 AND" +
                    " ([ViewOA_BudgetEntries].[Close] Is null" +
                    "  OR [ViewOA_BudgetEntries].[Close]=0)", "",
                    "", true);
                if (Dlg.ShowDialog() == DialogResult.OK)
                    {
                        // Loads the chosen entry and, with it, every other field of the link.
                        CombineCommitmentInfo(Dlg.SelectedID);
                    }
            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
            }
        }

        /// <summary>
        /// Budget box. It lists open budgets by name, opens FormBudget from the button, and
        /// resolves the control's Tag on Return or Tab.
        /// </summary>
        private void oucComboButtonBudget_OUCComboButtonChanged(object sender,
            OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Fetches at most ComboButtonListItemsCount budgets with [Close]=0. The typed text
                // is upper-cased, passed through CorrectForTSQLLike and wrapped in %, so it
                // matches anywhere in the name, with the LIKE escape set to '╚'.
                if (
                    !MyBudget.ListFillData(ActiveDatabase, ref ListForBrows,
                        ActiveDatabase.ComboButtonListItemsCount,
                        " [Close]=0 AND UPPER([Name]) LIKE N'%" +
                        MyORIS_Tools.CorrectForTSQLLike(oucComboButtonBudget.textBox1.Text.ToUpper()) +
                        @"%' ESCAPE '╚'"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                        "JaldaDor");
                }
                // Each row carries the name twice and the budget ID as its third value. The
                // Return/Tab branch reads the ID back from the control's Tag.
                foreach (DataRow DR in ListForBrows.Rows)
                {
                    e.ComboList.Rows.Add(DR["Name"].ToString(),
                        "" + DR["Name"], "" + DR["OA_BudgetID"]);
                }
            }
            else if (e.ButtonClicked)
            {
                // The dialog is filtered to budgets whose Close is null or an empty string, and
                // starts on the current budget ID.
                FormBudget Dlg = new FormBudget(OAFormShowModeENUM.ShowDialog, ActiveDatabase,
                    MyORIS_Interface, OA_BudgetID.ToString(), " ([Close] IS NULL" +
                    " OR [Close]=N'') ", "", true);
                if (Dlg.ShowDialog() == DialogResult.OK)
                {
                    CombineBudgetInfo(Dlg.SelectedID);
                }
            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // The Tag is turned into an int and loaded. If the load fails, the budget ID is
                // set to 0; if it succeeds, CombineBudgetInfo applies it, which clears the
                // dependent fields.
                MyBudget.Get(MyORIS_Tools.GetIntValue(oucComboButtonBudget.Tag.ToString()),
                    ActiveDatabase);
                if (ActiveDatabase.IsError())
                {
                    OA_BudgetID = 0;  
                }
                else
                {
                    CombineBudgetInfo(MyBudget.ID); 
                }
                // Shows any error that has been collected, whichever branch was taken.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
            }
        }

        /// <summary>
        /// Cost centre box. Its list matches names containing the typed text, sorted by [Name].
        /// </summary>
        private void oucComboButtonCostCentre_OUCComboButtonChanged(object sender,
            OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (
                    !MyCostCentre.ListFillData(ActiveDatabase,
                        ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                        "UPPER([Name]) LIKE N'%" +
                            MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCostCentre.textBox1.Text.ToUpper
                                ()) + "%' ESCAPE '╚'", "[Name]")
                    )
                    {
                        // On a failed fill the error is shown and the handler returns, leaving the
                        // list empty.
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                            System.Reflection.Assembly.GetExecutingAssembly().FullName);
                        return;
                    }

                foreach (DataRow DR in ListForBrows.Rows)
                {
                    e.ComboList.Rows.Add(DR["Name"].ToString(),
                        DR["Name"].ToString(), DR["OA_CostCentreID"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                // Opens the cost centre picker positioned on the current cost centre ID.
                FormCostCentre Dlg = new FormCostCentre(OAFormShowModeENUM.ShowDialog,
                    ActiveDatabase, MyORIS_Interface, OA_CostCentreID.ToString(), "", "",
                    true, true);
                if (Dlg.ShowDialog() == DialogResult.OK)
                {
                    CombineCostCentreInfo(Dlg.SelectedID);
                }
            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // Resolves the ID held in the control's Tag.
                CombineCostCentreInfo(MyORIS_Tools.GetIntValue(oucComboButtonCostCentre.Tag));
            }
        }

        /// <summary>
        /// Approved-budget cost unit box. Once a budget is chosen, both its list and its dialog are
        /// limited to cost units booked against that budget.
        /// </summary>
        private void oucComboButtonApprovedBudgetCostUnit_OUCComboButtonChanged(object sender,
            OUCComboButtonEventArgs e)
        {

            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                var BudgetID = OA_BudgetID;

                var FilterCostUnits = "";

                // For budget 5, the filter keeps cost units found in managerial entries whose
                // transactions have [OA_BudgetID]=5 and BudgetTransactionType 0 or 1.
                if (BudgetID != 0)
                {
                    FilterCostUnits = " ([OA_CostUnitID] IN (SELECT [OA_CostUnitID] FROM [OA_ManagerialEntries]" +
                    " WHERE" +
                    " [OA_TransactionsID] IN" +
                    " (SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [OA_BudgetID]=" + 
                    BudgetID + 
                    " AND ([BudgetTransactionType]=0 OR [BudgetTransactionType]=1))))";
                }

                // The code match depends on ComboButtonListEnableItemCodeContecstSearch. With the
                // flag off, "AB" matches only codes starting with AB; with it on, codes containing
                // AB. The name always matches anywhere. The OR pair is parenthesised so that the
                // budget filter, when present, applies to both. Results are sorted by [Code].
                if (
                    !MyCostUnit.ListFillData(ActiveDatabase,
                        ref ListForBrows,
                        ActiveDatabase.ComboButtonListItemsCount,
                        "(UPPER([Code]) LIKE N'" + (ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch?"%":"")
                                                + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonApprovedBudgetCostUnit.textBox1.Text.ToUpper()) +
                            "%' ESCAPE '╚'" +
                            " OR UPPER([Name]) LIKE N'%" +
                            MyORIS_Tools.CorrectForTSQLLike(oucComboButtonApprovedBudgetCostUnit.textBox1.Text.ToUpper()) +
                            "%' ESCAPE '╚') " + (FilterCostUnits == "" ? "" : " AND " + FilterCostUnits),
                        "[Code]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface,
                        ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly()
                            .FullName);
                    return;
                }

                foreach (DataRow DR in ListForBrows.Rows)
                {
                    // Shows "Code - Name", keeps the code as the value and puts the cost unit ID
                    // third.
                    e.ComboList.Rows.Add(DR["Code"] + " - " + DR["Name"],
                        DR["Code"].ToString(), DR["OA_CostUnitID"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                // The dialog opens on the current approved cost unit and gets the same budget
                // filter, built here without a leading space.
                var CostUnitID = OA_CostUnitIDApprovedBudget;

                var BudgetID = OA_BudgetID;

                var FilterCostUnits = "";

                if (BudgetID != 0)
                {
                    FilterCostUnits = "([OA_CostUnitID] IN (SELECT [OA_CostUnitID] FROM [OA_ManagerialEntries]" +
                    " WHERE" +
                    " [OA_TransactionsID] IN" +
                    " (SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [OA_BudgetID]=" + 
                    BudgetID + 
                    " AND ([BudgetTransactionType]=0 OR [BudgetTransactionType]=1))))";
                }


                var Dlg = new FormCostUnit(OAFormShowModeENUM.ShowDialog, ActiveDatabase,
                    MyORIS_Interface, CostUnitID.ToString(), FilterCostUnits,
                    "", true);

                if (Dlg.ShowDialog() == DialogResult.OK)
                {
                    // Sets both the approved and the ordinary cost unit to the chosen unit.
                    CombineApprovedCostUnitInfo(Dlg.SelectedID);
                }
            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // Resolves the Tag entry the same way the dialog result is resolved.
                CombineApprovedCostUnitInfo(MyORIS_Tools.GetIntValue(oucComboButtonApprovedBudgetCostUnit.Tag));
            }
        }

        /// <summary>
        /// Ordinary cost unit box. When a budget is set, GetCostUnitFilter limits it to the
        /// approved unit and its related units.
        /// </summary>
        private void oucComboButtonCostUnit_OUCComboButtonChanged(object sender,
            OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                
                // The result is empty when no budget is chosen. Otherwise it is a restriction that
                // already ends in " AND".
                var AdditionalFilter = GetCostUnitFilter(" AND");
                
                // The typed text is matched anywhere in the code, name or comment.
                var _SQLWHERESring = " UPPER([Code]) LIKE N'%" +
                                     MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCostUnit.textBox1.Text.ToUpper()) +
                                     "%' ESCAPE '╚'" +
                                     " OR UPPER([Name]) LIKE N'%" +
                                     MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCostUnit.textBox1.Text.ToUpper()) +
                                     "%' ESCAPE '╚'" +
                                     " OR UPPER([Comment]) LIKE N'%" +
                                     MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCostUnit.textBox1.Text.ToUpper()) +
                                     "%' ESCAPE '╚'";

                // With a restriction present, the OR chain is wrapped in parentheses, giving
                // "restriction AND (code OR name OR comment)". Without one, the bare OR chain is
                // used.
                if (
                    !MyCostUnit.ListFillData(ActiveDatabase,
                        ref ListForBrows,
                        ActiveDatabase.ComboButtonListItemsCount,

                        AdditionalFilter == "" ? _SQLWHERESring : AdditionalFilter +
                                                  "(" +
                                                  _SQLWHERESring + ")"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface,
                        ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly()
                            .FullName);
                    return;
                }

                foreach (DataRow DR in ListForBrows.Rows)
                {
                    // Shows "Code - Name - Comment", keeps the code as the value and puts the ID
                    // third.
                    e.ComboList.Rows.Add(DR["Code"] + " - " + DR["Name"] + " - " + DR["Comment"],
                        DR["Code"].ToString(), DR["OA_CostUnitID"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                var CostUnitID = OA_CostUnitID;

                // The dialog gets the same restriction, built without the trailing AND.
                var Dlg = new FormCostUnit(OAFormShowModeENUM.ShowDialog, ActiveDatabase,
                    MyORIS_Interface, CostUnitID.ToString(), GetCostUnitFilter(""),
                    "", true);

                if (Dlg.ShowDialog() == DialogResult.OK)
                {
                    CombineCostUnitInfo(Dlg.SelectedID);
                }
            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // Resolves the control's Tag through CombineCostUnitInfo.
                CombineCostUnitInfo(MyORIS_Tools.GetIntValue(oucComboButtonCostUnit.Tag));
            }
        }
        /// <summary>
        /// Agreement box. When a commitment is set, both the list and the dialog are limited to the
        /// agreement on that commitment's transaction.
        /// </summary>
        private void  oucComboButtonAgreement_OUCComboButtonChanged(object sender, 
        VELVETRO.OUCComboButtonEventArgs e)
        {
            var AgreementID = OA_AgreementsID;

            var _OA_ManagerialEntriesIDCommitment = OA_ManagerialEntriesIDCommitment;
            var FilterPartOAAgreementID = "";

            if (e.FillComboListValueNeeded)
            {
                // Looks up the agreement ID of the transaction behind the current commitment. The
                // returned text goes into FilterPartOAAgreementID, and an empty result means no
                // restriction.
                if (_OA_ManagerialEntriesIDCommitment != 0)
                {
                    FilterPartOAAgreementID = MyORIS_Tools.GetValue(
                        "SELECT" +
                        " [OA_Transactions].[OA_AgreementsID] FROM [OA_Transactions]" + 
                        " RIGHT JOIN" +
                        " [OA_ManagerialEntries] ON" +
                        " [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries]." +
                        "[OA_TransactionsID]" + 
                        " WHERE [OA_ManagerialEntries].[OA_ManagerialEntriesID]=" + 
                        _OA_ManagerialEntriesIDCommitment,
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout,
                        ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }

                // Fills e.ComboList directly, without going through ListForBrows. With a looked-up
                // agreement 17, the extra condition " AND
                // [ViewOA_Agreements].[OA_AgreementsID]=17" is passed.
                if (!MyAgreement.FillDataForComboList(ActiveDatabase, e.ComboList,
                    oucComboButtonAgreement.textBox1.Text, FilterPartOAAgreementID == "" ? "" :
                    " AND [ViewOA_Agreements].[OA_AgreementsID]=" +
                    FilterPartOAAgreementID))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                        "JaldaDor");
                }
            }
            else if (e.ButtonClicked)
            {
                if (_OA_ManagerialEntriesIDCommitment != 0)
                {
                    // Repeats the lookup for the dialog, because the value is not kept between
                    // events.
                    FilterPartOAAgreementID = MyORIS_Tools.GetValue(
                        "SELECT" +
                        " [OA_Transactions].[OA_AgreementsID] FROM [OA_Transactions]" + 
                        " RIGHT JOIN" +
                        " [OA_ManagerialEntries] ON" +
                        " [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries]." +
                        "[OA_TransactionsID]" + 
                        " WHERE [OA_ManagerialEntries].[OA_ManagerialEntriesID]=" + 
                        _OA_ManagerialEntriesIDCommitment,
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout,
                        ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }

                // The window filter is passed as XML, so "<" is written as "&lt;" inside the
                // attribute. Without a commitment it offers agreements whose status is null or
                // below 3. With agreement 17 it would carry
                // "[ViewOA_Agreements].[OA_AgreementsID]=17".
                var Dlg = new FormAgreements(OAFormShowModeENUM.ShowDialog,
                    ActiveDatabase, MyORIS_Interface, AgreementID.ToString(), 
                    FilterPartOAAgreementID == "" ?
                        "<MainInfo SQL_WHERESring=\"([ViewOA_Agreements].[OA_StatusID] Is null "+
                        " OR " +
                        "[ViewOA_Agreements].[OA_StatusID]" + "&lt;"+"3)\" SQL_WHEREManual=\"False\" AdditionalFilter=\"\"" +
                        ">" +
                        "  <Fields>" +
                        "    <Field FieldName=\"OA_StatusID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"OR\" />"+
                        "      <CriteriaPart Criteria=\"&lt;\" FieldValue=\"3\" FieldTag=\"3\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "  </Fields>" +
                        "</MainInfo>":
                        "<MainInfo SQL_WHERESring=\"" + 
                        "[ViewOA_Agreements].[OA_AgreementsID]=" + 
                        FilterPartOAAgreementID +
                        "\" SQL_WHEREManual=\"False\" AdditionalFilter=\"\"" +
                        ">" +
                        "  <Fields>" +
                        "    <Field FieldName=\"OA_AgreementsID\">" +
                        "      <CriteriaPart Criteria=\"=\" FieldValue=\""+FilterPartOAAgreementID +
                        "\" FieldTag=\""+FilterPartOAAgreementID +"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "  </Fields>" +
                        "</MainInfo>", "", true);
                if (Dlg.ShowDialog() == DialogResult.OK)
                {
                    // Applies the agreement picked in the dialog.
                    CombineAgreementInfo(Dlg.SelectedID);
                }

            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // Resolves the Tag entry through CombineAgreementInfo.
                CombineAgreementInfo(MyORIS_Tools.GetIntValue(oucComboButtonAgreement.Tag.ToString()));
            }
        }

        /// <summary>
        /// Loads a commitment and every field it carries. It starts with ClearAllBudgetFields,
        /// which clears the budget, both cost units and the commitment but not the cost centre or
        /// agreement. An ID of 0 leaves those fields cleared.
        /// </summary>
        private void CombineCommitmentInfo(int CommitmentID)
        {
            ClearAllBudgetFields();

            if (CommitmentID == 0) return;

            DataTable DT = new DataTable();

            // A single query from the managerial entry to its transaction, budget, cost centre,
            // agreement and two cost units: the entry's own and its commitment cost unit. RIGHT
            // JOINs keep the entry row even when a linked record is missing.
            if (
                !
                    MyORIS_Tools.FillDataTableFromDatabase(
                        "SELECT [OA_Transactions1].[OA_BudgetID] AS [OA_BudgetID],[OA_Transactions1].[O" +
                        "A_AgreementsID] AS [OA_AgreementsID],[OA_Budget1].[Name" +
                        "] AS " +
                        "[Budget],[OA_Agreements1].[Number] AS [AgreementDocumentNumber],[OA_Transa" +
                        "ctions1].[TransactionDate" +
                        "] AS [Transaction date],[OA_ManagerialEntries].[OA_CostUnitID] AS [OA_Cost" +
                        "UnitID],[OA_CostUnit1].[Code" +
                        "] AS [Code],[OA_CostUnit1].[Name] AS [Cost unit],[OA_Transactions1].[Do" +
                        "cumentNumber] AS [Document number],[OA_ManagerialEntri" +
                        "es].[OA_CostUnitIDCommitment] AS [OA_CostUnitIDCommitment],[OA_CostUnit2].[" +
                        "Code] AS [Commitment cost unit code],[OA_CostUnit2].[Name] AS [Commitment cost" +
                        " unit],[OA_Transactions1].[OA_CostCentreID] AS [OA_CostCentreID],[OA_CostCentre1]" +
                        ".[Name] AS [Cost centre]FROM [OA_Agreements] AS [OA_Agreements1] RIGHT JOIN ([OA" +
                        "_CostUnit] AS [OA_CostUnit2] RIGHT JOIN ([OA_CostCentre] AS [OA_CostCentre1] RIGHT JOIN " +
                        "([OA_Budget] AS [OA_Budget1] RIGHT JOIN ([OA_CostUnit] AS [OA_CostUnit1] RIGHT JOIN ([OA" +
                        "_Transactions] AS [OA_Transactions1] RIGHT JOIN [OA_ManagerialEntries]ON [OA_Transactio" +
                        "ns1].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID]) ON [OA_CostUnit1].[" +
                        "OA_CostUnitID]=[OA_ManagerialEntries].[OA_CostUnitID]) ON [OA_Budget1].[OA_BudgetID]=[OA_Tra" +
                        "nsactions1].[OA_BudgetID]) ON [OA_CostCentre1].[OA_CostCentreID]=[OA_Transactions1].[OA_CostCe" +
                        "ntreID]) ON [OA_CostUnit2].[OA_CostUnitID]=[OA_ManagerialEntries].[OA_CostUnitIDCommitment]" +
                        ") ON [OA_Agreements1].[OA_AgreementsID]=[OA_Transactions1].[OA_AgreementsID]  WHERE [OA_Man" +
                        "agerialEntries].[OA_ManagerialEntriesID] = " + CommitmentID, DT,
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans,
                        ActiveDatabase.oTrans))
            {
                // Records the failure under the name SetOA_ManagerialEntriesIDCommitment and
                // returns, leaving the cleared fields as they are.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!",
                    MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "SetOA_ManagerialEntriesIDCommitment", "JaldaDor", 0);
                DT = null;
                return;
            }

            OA_ManagerialEntriesIDCommitment = CommitmentID;

            // The WHERE on the entry's key selects the row that is used here.
            SetCommitmentValues(DT.Rows[0], CommitmentID);

            DT = null;
        }

        /// <summary>
        /// Maps the joined row to the fields. The approved-budget cost unit comes from the entry's
        /// OA_CostUnitID, and the ordinary cost unit comes from its OA_CostUnitIDCommitment.
        /// </summary>
        private void SetCommitmentValues(DataRow DR, int IDValue)
        {
            OA_ManagerialEntriesIDCommitment = IDValue;
            CommitmentNumber = MyORIS_Tools.GetStringValue(DR["Document number"].ToString());
            OA_BudgetID =
                MyORIS_Tools.GetIntValue(DR["OA_BudgetID"].ToString());
            BudgetName = MyORIS_Tools.GetStringValue(DR["Budget"].ToString());

            OA_CostUnitIDApprovedBudget =
                MyORIS_Tools.GetIntValue(DR["OA_CostUnitID"].ToString());
            ApprovedBudgetCostUnitCode = MyORIS_Tools.GetStringValue(DR["Code"].ToString());
            ApprovedBudgetCostUnit = MyORIS_Tools.GetStringValue(DR["Cost unit"].ToString());

            OA_CostCentreID =
                MyORIS_Tools.GetIntValue(DR["OA_CostCentreID"].ToString());
            CostCentre = MyORIS_Tools.GetStringValue(DR["Cost centre"].ToString());

            OA_CostUnitID =
                MyORIS_Tools.GetIntValue(DR["OA_CostUnitIDCommitment"].ToString());
            CostUnitCode = MyORIS_Tools.GetStringValue(DR["Commitment cost unit code"].ToString());
            CostUnit = MyORIS_Tools.GetStringValue(DR["Commitment cost unit"].ToString());
            OA_AgreementsID =
                MyORIS_Tools.GetIntValue(DR["OA_AgreementsID"].ToString());
            AgreementNumber = MyORIS_Tools.GetStringValue(DR["AgreementDocumentNumber"].ToString());

            // Refreshes all the controls, including the cost centre and agreement, which this row
            // also sets.
            FillComboText();
        }

        #region Блок вызовов действий при нажатии кнопок и при выходе курсора из поля курса
        /// <summary>
        /// Applies a budget. Because selections hang below the budget, the clearing cascade drops
        /// the approved cost unit, the cost unit and the commitment first. The cost centre and
        /// agreement stay as they are.
        /// </summary>
        private void CombineBudgetInfo(int BudgetID)
        {
            ClearAllBudgetFields();

            if (BudgetID == 0) return;

            // If the load fails, the error is shown but the fields are still taken from MyBudget.
            MyBudget.Get(BudgetID, ActiveDatabase);
            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                    "JaldaDor");
            }

            if (OA_ManagerialEntriesIDCommitment != 0 && OA_BudgetID != MyBudget.ID)
            {
                ClearCommitmenFields();
            }

            OA_BudgetID = MyBudget.ID;
                    BudgetName = MyBudget.Name;

                  
            FillComboText();
        }

        /// <summary>
        /// Applies a cost centre without clearing other fields first. If commitment 8 has cost
        /// centre 4 and the user picks 9, the commitment is dropped while the budget and cost units
        /// stay.
        /// </summary>
        private void CombineCostCentreInfo(int pCostCentreID)
        {

            MyCostCentre.Get(pCostCentreID, ActiveDatabase);
            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                    "JaldaDor");
            }

            if (OA_ManagerialEntriesIDCommitment != 0 && OA_CostCentreID != MyCostCentre.ID)
            {
                ClearCommitmenFields();
            }

            OA_CostCentreID = MyCostCentre.ID;
                    CostCentre = MyCostCentre.CostCentreName;


            FillComboText();
        }

        /// <summary>
        /// Clears the approved unit, the cost unit and the commitment, then sets both cost units to
        /// the chosen one. Picking unit 12 leaves OA_CostUnitIDApprovedBudget and OA_CostUnitID
        /// both at 12, with the same code in both boxes.
        /// </summary>
        private void CombineApprovedCostUnitInfo(int pCostUnitID)
        {
            ClearCostUnitApprovedBudget();

            if (pCostUnitID == 0) return;

            MyCostUnit.Get(pCostUnitID, ActiveDatabase);
            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                    "JaldaDor");
            }

            if (OA_ManagerialEntriesIDCommitment != 0 && OA_CostUnitIDApprovedBudget != MyCostUnit.ID)
            {
                ClearCommitmenFields();
            }

            OA_CostUnitIDApprovedBudget = MyCostUnit.ID;
            ApprovedBudgetCostUnitCode = MyCostUnit.CostUnitCode;
            ApprovedBudgetCostUnit = MyCostUnit.CostUnitName;

            OA_CostUnitID = MyCostUnit.ID;
            CostUnitCode = MyCostUnit.CostUnitCode;
            CostUnit = MyCostUnit.CostUnitName;

            FillComboText();
        }
        
        /// <summary>
        /// Clears only the cost unit and the commitment. The approved-budget cost unit is kept, so
        /// it can stay different from the cost unit.
        /// </summary>
        private void CombineCostUnitInfo(int pCostUnitID)
        {
            ClearCostUnitFields();

            if (pCostUnitID == 0) return;

            MyCostUnit.Get(pCostUnitID, ActiveDatabase);
            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                    "JaldaDor");
            }

            if (OA_ManagerialEntriesIDCommitment != 0 && OA_CostUnitID != MyCostUnit.ID)
            {
                ClearCommitmenFields();
            }

            OA_CostUnitID = MyCostUnit.ID;
            CostUnitCode = MyCostUnit.CostUnitCode;
            CostUnit = MyCostUnit.CostUnitName;

            FillComboText();
        }

        /// <summary>
        /// An ID of 0 clears only the agreement and refreshes the controls. Otherwise the
        /// commitment is kept when the agreement is unchanged and dropped when it differs. For
        /// example, choosing 17 keeps a commitment on agreement 17, while choosing 20 clears it.
        /// </summary>
        private void CombineAgreementInfo(int pAgreementID)
        {
            if (pAgreementID == 0)
            {
                ClearAgreementFields();
                FillComboText();
                return;
            }

            MyAgreement.Get(pAgreementID, ActiveDatabase);
            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                    "JaldaDor");
            }


            if (OA_ManagerialEntriesIDCommitment != 0 && OA_AgreementsID != MyAgreement.ID)
            {
                ClearCommitmenFields();
            }

            OA_AgreementsID = MyAgreement.ID;
            AgreementNumber = MyAgreement.Number;
            
            FillComboText();
        }
        #endregion

        #region Блок очистки полей
        /// <summary>
        /// Resets only the commitment's ID and number. The values it brought in stay in their
        /// fields.
        /// </summary>
        private void ClearCommitmenFields()
        {
            OA_ManagerialEntriesIDCommitment = 0;
            CommitmentNumber = "";

        }

        /// <summary>
        /// The chain runs budget → approved cost unit → cost unit → commitment, so clearing any
        /// level also clears every level below it. The cost centre and agreement are outside this
        /// chain.
        /// </summary>
        private void ClearAllBudgetFields()
        {
            OA_BudgetID = 0;
            BudgetName = "";

            ClearCostUnitApprovedBudget();
        }

        private void ClearCostUnitApprovedBudget()
        {
            OA_CostUnitIDApprovedBudget = 0;
            ApprovedBudgetCostUnitCode = "";
            ApprovedBudgetCostUnit = "";

            ClearCostUnitFields();
        }


        private void ClearCostUnitFields()
        {
            OA_CostUnitID = 0;
            CostUnitCode = "";
            CostUnit = "";

            ClearCommitmenFields();
        }

        /// <summary>
        /// Leaves the commitment alone, unlike the other Clear methods.
        /// </summary>
        private void ClearAgreementFields()
        {
            OA_AgreementsID = 0;
            AgreementNumber = "";
        }

        #endregion

        #region Блок формирования списка ID Статей затрат анализа

        /// <summary>
        /// Collects the distinct cost unit IDs booked on type 0 or 1 transactions for the given
        /// cost centre. The budget and approved-unit conditions are added only when their IDs are
        /// nonzero. Each ID is then expanded through GetCostUnitProgeny, and the results are joined
        /// with commas.
        /// </summary>
        private string GetCostUnitProgenyForBudget(int pOA_BudgetID, int pOA_CostUnitIDApprovedBudget,
            int pOA_CostCentreID)
        {
            var CostUnitagency = "";

            var ListCostUnitIDClauses = new DataTable();

            MyORIS_Tools.FillDataTableFromDatabase(
                "SELECT DISTINCT [E].[OA_CostUnitID] AS [OA_CostUnitID] FROM [OA_Transactions] AS [T]" +
                " RIGHT JOIN [OA_ManagerialEntries] AS " +
                "[E] ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID] " +
                "WHERE ([T].[BudgetTransactionType]=0 OR [T].[BudgetTransactionType]=1) AND " +
                "[T].[OA_CostCentreID]=" 
                + pOA_CostCentreID +
                (pOA_BudgetID == 0 ? "" : " AND [T].[OA_BudgetID]=" + pOA_BudgetID) + 
                (pOA_CostUnitIDApprovedBudget == 0 ? "" : 
                " AND [E].[OA_CostUnitID]=" + pOA_CostUnitIDApprovedBudget),
                ListCostUnitIDClauses, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            foreach (DataRow DRCost in ListCostUnitIDClauses.Rows)
            {
                // Adds a comma only between parts, so the first part is not preceded by one.
                CostUnitagency = CostUnitagency + (CostUnitagency == "" ? "" : ",") +
                                 
                                 GetCostUnitProgeny(MyORIS_Tools.GetIntValue(
                                     DRCost["OA_CostUnitID"].ToString()));
            }
               
            return CostUnitagency;
        }

        /// <summary>
        /// Builds the cost unit restriction. With approved unit 12, related list "30,31" and
        /// PostAND " AND", the result is "([OA_CostUnitID]=12 OR [ParentID] IN (30,31)) AND". With
        /// an empty list it is "[OA_CostUnitID]=12 AND". With no budget it is an empty string.
        /// </summary>
        private string GetCostUnitFilter(string PostAND)
        {
            var result = "";
            var BudgetID = OA_BudgetID;

            if (BudgetID == 0) return result;

            var CostUnitIDApprovedBudget = OA_CostUnitIDApprovedBudget;
            var pOA_CostCentreID = OA_CostCentreID;

            result = GetCostUnitProgenyForBudget(BudgetID,
                CostUnitIDApprovedBudget, pOA_CostCentreID);

            result = result != "" ? "([OA_CostUnitID]=" + CostUnitIDApprovedBudget + 
                                      " OR [ParentID] IN (" + result + "))" + PostAND : 
                "[OA_CostUnitID]=" + CostUnitIDApprovedBudget + PostAND;

            return result;
        }

        /// <summary>
        /// Asks GetProgenyParents to fill the string for the OA_CostUnit table, keyed by
        /// OA_CostUnitID, starting from the given ID. The parameter shadows the field of the same
        /// name.
        /// </summary>
        private string GetCostUnitProgeny(int OA_CostUnitIDApprovedBudget)
        {
            var listOaCostUnitIdProgeny = "";

            MyORIS_Tools.GetProgenyParents(ref listOaCostUnitIdProgeny,
                "OA_CostUnit", "OA_CostUnitID",
                OA_CostUnitIDApprovedBudget.ToString(), ActiveDatabase.DBCeConnection,
                ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                ActiveDatabase.CommandTimeout);
            
            return listOaCostUnitIdProgeny;
        }
        #endregion

        #region Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label LabelCostUnit;
        private VELVETRO.OUCComboButton oucComboButtonBudget;
        private System.Windows.Forms.Label label4;
        private VELVETRO.OUCComboButton oucComboButtonCommitment;
        private VELVETRO.OUCComboButton oucComboButtonAgreement;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private VELVETRO.OUCComboButton oucComboButtonCostUnit;
        private System.Windows.Forms.Label labelApprovedBudgetCostUnit;
        private System.Windows.Forms.Label label6;
        private VELVETRO.OUCComboButton oucComboButtonApprovedBudgetCostUnit;
        private System.Windows.Forms.Label label7;
        private VELVETRO.OUCComboButton oucComboButtonCostCentre;

        /// <summary>
        /// Disposes the designer's component container only when called with disposing true, then
        /// hands over to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBudgetLink));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.LabelCostUnit = new System.Windows.Forms.Label();
            this.oucComboButtonCostUnit = new VELVETRO.OUCComboButton();
            this.label4 = new System.Windows.Forms.Label();
            this.oucComboButtonAgreement = new VELVETRO.OUCComboButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.oucComboButtonBudget = new VELVETRO.OUCComboButton();
            this.oucComboButtonCommitment = new VELVETRO.OUCComboButton();
            this.labelApprovedBudgetCostUnit = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.oucComboButtonApprovedBudgetCostUnit = new VELVETRO.OUCComboButton();
            this.label7 = new System.Windows.Forms.Label();
            this.oucComboButtonCostCentre = new VELVETRO.OUCComboButton();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(411, 198);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(95, 25);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(304, 198);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(101, 25);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "&OK";
            this.buttonOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // LabelCostUnit
            // 
            this.LabelCostUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelCostUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LabelCostUnit.Location = new System.Drawing.Point(402, 131);
            this.LabelCostUnit.Name = "LabelCostUnit";
            this.LabelCostUnit.Size = new System.Drawing.Size(104, 23);
            this.LabelCostUnit.TabIndex = 54;
            this.LabelCostUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // oucComboButtonCostUnit
            // 
            this.oucComboButtonCostUnit.BackColor = System.Drawing.Color.Transparent;
            this.oucComboButtonCostUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCostUnit.Location = new System.Drawing.Point(251, 131);
            this.oucComboButtonCostUnit.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCostUnit.Multiline = false;
            this.oucComboButtonCostUnit.Name = "oucComboButtonCostUnit";
            this.oucComboButtonCostUnit.Size = new System.Drawing.Size(148, 23);
            this.oucComboButtonCostUnit.TabIndex = 4;
            this.oucComboButtonCostUnit.Tag = "";
            this.oucComboButtonCostUnit.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCostUnit_OUCComboButtonChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(1, 169);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(247, 23);
            this.label4.TabIndex = 53;
            this.label4.Text = "Agreement";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // oucComboButtonAgreement
            // 
            this.oucComboButtonAgreement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonAgreement.BackColor = System.Drawing.Color.Transparent;
            this.oucComboButtonAgreement.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonAgreement.Location = new System.Drawing.Point(251, 169);
            this.oucComboButtonAgreement.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonAgreement.Multiline = false;
            this.oucComboButtonAgreement.Name = "oucComboButtonAgreement";
            this.oucComboButtonAgreement.Size = new System.Drawing.Size(255, 23);
            this.oucComboButtonAgreement.TabIndex = 5;
            this.oucComboButtonAgreement.Tag = "";
            this.oucComboButtonAgreement.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonAgreement_OUCComboButtonChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(1, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(247, 23);
            this.label1.TabIndex = 47;
            this.label1.Text = "Commitment";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(1, 131);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(247, 23);
            this.label3.TabIndex = 51;
            this.label3.Text = "Cost unit";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(1, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(247, 23);
            this.label2.TabIndex = 49;
            this.label2.Text = "Budget";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // oucComboButtonBudget
            // 
            this.oucComboButtonBudget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonBudget.BackColor = System.Drawing.Color.Transparent;
            this.oucComboButtonBudget.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonBudget.Location = new System.Drawing.Point(251, 48);
            this.oucComboButtonBudget.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonBudget.Multiline = false;
            this.oucComboButtonBudget.Name = "oucComboButtonBudget";
            this.oucComboButtonBudget.Size = new System.Drawing.Size(255, 23);
            this.oucComboButtonBudget.TabIndex = 1;
            this.oucComboButtonBudget.Tag = "";
            this.oucComboButtonBudget.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonBudget_OUCComboButtonChanged);
            // 
            // oucComboButtonCommitment
            // 
            this.oucComboButtonCommitment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonCommitment.BackColor = System.Drawing.Color.Transparent;
            this.oucComboButtonCommitment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCommitment.Location = new System.Drawing.Point(251, 9);
            this.oucComboButtonCommitment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCommitment.Multiline = false;
            this.oucComboButtonCommitment.Name = "oucComboButtonCommitment";
            this.oucComboButtonCommitment.Size = new System.Drawing.Size(255, 23);
            this.oucComboButtonCommitment.TabIndex = 0;
            this.oucComboButtonCommitment.Tag = "";
            this.oucComboButtonCommitment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCommitment_OUCComboButtonChanged);
            // 
            // labelApprovedBudgetCostUnit
            // 
            this.labelApprovedBudgetCostUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelApprovedBudgetCostUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelApprovedBudgetCostUnit.Location = new System.Drawing.Point(402, 103);
            this.labelApprovedBudgetCostUnit.Name = "labelApprovedBudgetCostUnit";
            this.labelApprovedBudgetCostUnit.Size = new System.Drawing.Size(104, 23);
            this.labelApprovedBudgetCostUnit.TabIndex = 57;
            this.labelApprovedBudgetCostUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(1, 94);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(247, 40);
            this.label6.TabIndex = 56;
            this.label6.Text = "Approved budget cost unit";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // oucComboButtonApprovedBudgetCostUnit
            // 
            this.oucComboButtonApprovedBudgetCostUnit.BackColor = System.Drawing.Color.Transparent;
            this.oucComboButtonApprovedBudgetCostUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonApprovedBudgetCostUnit.Location = new System.Drawing.Point(251, 103);
            this.oucComboButtonApprovedBudgetCostUnit.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonApprovedBudgetCostUnit.Multiline = false;
            this.oucComboButtonApprovedBudgetCostUnit.Name = "oucComboButtonApprovedBudgetCostUnit";
            this.oucComboButtonApprovedBudgetCostUnit.Size = new System.Drawing.Size(148, 23);
            this.oucComboButtonApprovedBudgetCostUnit.TabIndex = 3;
            this.oucComboButtonApprovedBudgetCostUnit.Tag = "";
            this.oucComboButtonApprovedBudgetCostUnit.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonApprovedBudgetCostUnit_OUCComboButtonChanged);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(1, 75);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(247, 23);
            this.label7.TabIndex = 59;
            this.label7.Text = "Cost centre";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // oucComboButtonCostCentre
            // 
            this.oucComboButtonCostCentre.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonCostCentre.BackColor = System.Drawing.Color.Transparent;
            this.oucComboButtonCostCentre.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCostCentre.Location = new System.Drawing.Point(251, 75);
            this.oucComboButtonCostCentre.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCostCentre.MaximumSize = new System.Drawing.Size(999, 23);
            this.oucComboButtonCostCentre.MinimumSize = new System.Drawing.Size(255, 23);
            this.oucComboButtonCostCentre.Multiline = false;
            this.oucComboButtonCostCentre.Name = "oucComboButtonCostCentre";
            this.oucComboButtonCostCentre.Size = new System.Drawing.Size(255, 23);
            this.oucComboButtonCostCentre.TabIndex = 2;
            this.oucComboButtonCostCentre.Tag = "";
            this.oucComboButtonCostCentre.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCostCentre_OUCComboButtonChanged);
            // 
            // FormBudgetLink
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(515, 227);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.oucComboButtonCostCentre);
            this.Controls.Add(this.labelApprovedBudgetCostUnit);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.oucComboButtonApprovedBudgetCostUnit);
            this.Controls.Add(this.LabelCostUnit);
            this.Controls.Add(this.oucComboButtonBudget);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.oucComboButtonCommitment);
            this.Controls.Add(this.oucComboButtonAgreement);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.oucComboButtonCostUnit);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(9999, 265);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(531, 265);
            this.Name = "FormBudgetLink";
            this.Text = "Budget link";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBudgetLink_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormBudgetLink_FormClosed);
            this.Load += new System.EventHandler(this.FormBudgetLink_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormBudgetLink_KeyDown);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
