/*
 * Splits a retail sale's amount due between cash and card, optionally across several POS terminals
 * listed in a grid, and then saves the sale. ByCash, ByCard and LTotalSum, together with the
 * Amount column of TableTerminals, are shared by every handler: the radio buttons, numeric-keypad
 * popups and grid clicks rewrite them and then call SetOnScreenMessage, which shows warnings and
 * enables or disables the finish button. Finishing runs ExecuteManufacturingSupplyCashOperations
 * inside one database transaction. That runs manufacturing, rewrites the sale's entries, charges
 * terminals, saves the operation and posts linked cash and card transactions. A failure rolls the
 * transaction back and voids terminal charges already made. FinishFlag and CancelFlag are public
 * and are set just before the form closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using GalmeBex;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using SolteLix;
using System.Data.SqlClient;
using System.Reflection;
namespace JaldaDor
{
    public partial class FormCashDeskOperationPayment : Form
    {
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        /// <summary>
        /// Caller-supplied terminal list, one row per terminal. The constructor moves Check, Bank
        /// code, Bank, Amount and Comment to the first five columns. Amount holds the card sum for
        /// that terminal, or DBNull when none. Other code also reads Account and writes
        /// PosTerminalResult and PosTerminalOperationID, so the table must carry those columns as
        /// well.
        /// </summary>
        DataTable TableTerminals;
        /// <summary>
        /// Index of the terminal row that receives the whole card amount when the total is moved to
        /// card. It is 0 when terminals exist and stays -1 when the table is empty, which makes the
        /// single-row writes below skip.
        /// </summary>
        int SelectedTerminalRowIndex = -1;

        DebitorCreditor MyDebitorCreditor = new DebitorCreditor();
        Comments MyComments = new Comments();
        DataTable ListForBrows = new DataTable();
        Tools BO_Tools = new Tools();
        /// <summary>
        /// Amount due, fixed at construction. ByCash and ByCard are the current split. Change is
        /// only recalculated when the received cash exceeds ByCash.
        /// </summary>
        double LTotalSum;
        double ByCash;
        double ByCard;
        double Change;
        private string VariableDebitorCreditor = "";
        private string VariableComment = "";
        string VariableChange;

        /// <summary>
        /// True only after ExecuteManufacturingSupplyCashOperations succeeded and ShowErrorMessage
        /// returned false. A failed save closes the form with this flag false.
        /// </summary>
        public Boolean FinishFlag;  // ჩამოკეტეს ფორმა საბოლოოდ
        /// <summary>
        /// Set only by the cancel button. The backward button closes without touching either flag.
        /// </summary>
        public Boolean CancelFlag;  // ჩამოკეტეს ფორმა დათხოვნილ უარი თქვეს ოპერაციაზე

        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;

        private DataBase ActiveDatabase;
        private string PreviousValue;
        private SupplyOperation BO_SupplyOperation;
        private RetailSaleParameters Parameters;
        private DataTable SupplyOperationTable;
        private ResourceManager LocRM;
        /// <summary>
        /// Comma-joined IDs of the manufacturing executions created during the current save.
        /// RunManufacturing resets it, RunItemManufacturing appends to it, and
        /// CreateManufacturingLinks reads it after the sale has been saved.
        /// </summary>
        private string ManufacturingOA_TransactionsIDs = "";
        private DataTable TableProductForRetailSale;
        private ManufacturingExecutionOrder BO_ManufacturingExecutionOrder = new ManufacturingExecutionOrder();
        private ManufacturingExecution BO_ManufacturingExecution = new ManufacturingExecution();
        private object VariableManufacturedOA_ItermsID;
        private object VariableManufacturedOA_StockUnitsID;
        private object VariableManufacturedQuantity;
        private object Variable20;
        private string VariableOA_ManufacturingDesignID;
        /// <summary>
        /// Order ID created for the item currently being manufactured. It is 0 when order creation
        /// fails, and GetSupplyOperPars resets it to 0 after each save.
        /// </summary>
        private int VariableExecutionOrderID;
        private SolteLix.POSTerminal MyPosTerminal = new SolteLix.POSTerminal();
        /// <summary>
        /// Caller-supplied request table whose first row is overwritten for every terminal payment
        /// or cancellation. Before each call it is put into a DataSet and afterwards taken out
        /// again, because a DataTable can belong to only one DataSet at a time and the next call
        /// adds it to a DataSet again.
        /// </summary>
        private DataTable PosTerminalDatasetTable;
        /// <summary>
        /// ID of the saved supply operation. Manufacturing links, payment links and the check and
        /// waybill macros all refer to it, so it must be read after BO_SupplyOperation.Update.
        /// </summary>
        private int VariableSupplyOperationOA_TransactionID;
        private Transaction BO_Transaction = new Transaction();
        /// <summary>
        /// Entries table of the transaction last started by PrepareNew_Transaction. Rows written
        /// here are saved by the following BO_Transaction.Update.
        /// </summary>
        private DataTable Table1;
        private TransactionLinks BO_TransactionLinks = new TransactionLinks();
        private DataTable TableTableRelatedTransactions;
        private Errors BO_Errors = new Errors();
        private string VarShowCashRegError;
        private string Variable38;
        private object InstanceRunMacro;
        private System.Reflection.Assembly AssemblyRunMacro;
        private int WizardPage;
        private DPCC BO_DPCC = new DPCC();
        private string Variable3;
        private string MacroEventReturnValue;
        private bool ShowNumericKeyBoard;
        private ToolTip toolTip1;
        /// <summary>
        /// Set around code that checks the card radio button itself, so
        /// radioButtonByCard_CheckedChanged returns early instead of resetting every terminal
        /// amount to the full total.
        /// </summary>
        private bool IgnoreCheckedChange = false;
        /// <summary>
        /// Takes the terminal list, the amount due, the sale's business object, its item rows, the
        /// set of products to manufacture and the terminal request table. The Parameters flags are
        /// compared against the exact string "True". When terminals exist, each named column must
        /// be present; a missing one makes Columns[...] return null, and the SetOrdinal call then
        /// throws.
        /// </summary>
        public FormCashDeskOperationPayment(DataTable pTableTerminals, double TotalSum, OA_InterfaceOptions.DORVOTRO_Interface pOrisInterface, DataBase pActiveDatabase, SupplyOperation pSupplyOperation, RetailSaleParameters pParameters, DataTable pSupplyOperationTable, DataTable pTableProductForRetailSale, DataTable pPosTerminalDatasetTable, bool pShowNumericKeyBoard = false)
        {
            InitializeComponent();
            MyORIS_Interface = pOrisInterface;
            ActiveDatabase = pActiveDatabase;
            BO_SupplyOperation = pSupplyOperation;
            TableTerminals = pTableTerminals;
            Parameters = pParameters;
            SupplyOperationTable = pSupplyOperationTable;
            TableProductForRetailSale = pTableProductForRetailSale;
            PosTerminalDatasetTable = pPosTerminalDatasetTable;
            ShowNumericKeyBoard = pShowNumericKeyBoard;
            if (ShowNumericKeyBoard)
            {
                textBoxByCash.ReadOnly = true;
                textBoxByCard.ReadOnly = true;
            }
            if (Parameters.ShowComment == "True")
            {
                labelComment.Visible = true;
                oucComboButtonComment.Visible = true;
            }
            else
            {
                // With the comment row hidden, the grid panel grows by the label's height into the
                // freed space.
                tableLayoutPanel1.Height += labelComment.Height;
            }
            if (Parameters.ShowBuyer == "True")
            {
                labelBuyer.Visible = true;
                oucComboButtonBuyerCode.Visible = true;
                labelBuyerName.Visible = true;
            }
            LTotalSum = TotalSum;

            // The first terminal starts checked and selected. Every Amount starts empty, so card
            // amounts appear only after the user chooses card payment.
            if (TableTerminals.Rows.Count > 0)
            {
                TableTerminals.Columns["Check"].SetOrdinal(0);
                TableTerminals.Columns["Bank code"].SetOrdinal(1);
                TableTerminals.Columns["Bank"].SetOrdinal(2);
                TableTerminals.Columns["Amount"].SetOrdinal(3);
                TableTerminals.Columns["Comment"].SetOrdinal(4);
                TableTerminals.Rows[0]["Check"] = true;
                TableTerminals.Rows[0]["Amount"] = DBNull.Value;
                SelectedTerminalRowIndex = 0;
                for (int i = 1; i < TableTerminals.Rows.Count; i++)
                {
                    TableTerminals.Rows[i]["Check"] = false;
                    TableTerminals.Rows[i]["Amount"] = DBNull.Value;
                }

                dataTreeGridView1.EnableStyle = true;
                dataTreeGridView1.EnableQuickSearch = true;
                dataTreeGridView1.EnableSort = false;
                dataTreeGridView1.SetDataSourse(TableTerminals, ActiveDatabase, null, "", this.Name, MyORIS_Interface, "", "", null, null, null, "");
                dataTreeGridView1.Refresh();
            }


            // The whole amount starts as cash. With a total of 25.5, both labelAmount and the cash
            // box show "25.5" and ByCard stays 0.
            ByCash = LTotalSum;
            labelAmount.Text = LTotalSum.ToString();
            textBoxByCash.Text = LTotalSum.ToString();
            labelMessage2.Text = LTotalSum.ToString();
            // With no terminals, the card amount is posted to the single card account in
            // AddCashEntries, so the grid and its caption are hidden.
            if (TableTerminals.Rows.Count == 0)
            {
                labelTerminals.Visible = false;
                dataTreeGridView1.Visible = false;
            }
            int ButtonHeight = Convert.ToInt32(MyVELVETRO_Tools.GetSetting("ImagesList", "ButtonHeight", "44", MyORIS_Interface));
        }

        private void buttonBackward_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// On success the form closes with FinishFlag set, but only when ShowErrorMessage returns
        /// false; otherwise the form stays open. On a failed save, the same per-sale fields are
        /// reset, terminal amounts are cleared and the form closes with FinishFlag false. In both
        /// cases ClearTableTerminals leaves the terminal rows ready for the next sale.
        /// </summary>
        private void buttonFinish_Click(object sender, EventArgs e)
        {
            if (CachCashCardAndTotal())
            {
                if (ExecuteManufacturingSupplyCashOperations())
                {
                    if (!MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true))
                    {
                        WizardPage = 1; // მოვაშოროთ რომ არ გამოიყენოს
                        VariableDebitorCreditor = "";
                        VariableComment = "";
                        VariableChange = "";
                        Variable3 = "1";
                        SetDPCC_Parameters();
                        ClearTableTerminals();

                        FinishFlag = true;
                        this.Close();
                    }
                }
                else
                {
                    FinishFlag = false;
                    WizardPage = 1; // მოვაშოროთ რომ არ გამოიყენოს
                    VariableDebitorCreditor = "";
                    VariableComment = "";
                    VariableChange = "";
                    Variable3 = "1";
                    SetDPCC_Parameters();
                    ClearTableTerminals();
                    this.Close();
                }
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            CancelFlag = true;
            this.Close();
        }

        /// <summary>
        /// CheckedChanged fires on both the button being checked and the one being unchecked, so
        /// the unchecked call returns at once. Selecting cash puts the whole total on cash, zeroes
        /// card and change, and clears every terminal amount.
        /// </summary>
        private void radioButtonByCash_CheckedChanged(object sender, EventArgs e)
        {
            if (!radioButtonByCash.Checked)
            {
                return;
            }
            ByCash = LTotalSum;
            ByCard = 0;
            Change = 0;
            textBoxByCash.Text = ByCash.ToString();
            textBoxByCard.Text = "0";
            if (TableTerminals.Rows.Count > 0)
            {
                for (int i = 0; i < TableTerminals.Rows.Count; i++)
                {
                    TableTerminals.Rows[i]["Amount"] = DBNull.Value;
                }
                dataTreeGridView1.Refresh();
            }
            SetOnScreenMessage();
        }

        /// <summary>
        /// Moves the whole total to card on the selected terminal. With a total of 40 and
        /// SelectedTerminalRowIndex 1, row 1 gets Amount 40 and every other row gets DBNull.
        /// IgnoreCheckedChange is tested first so grid code can check this button without this
        /// reset running.
        /// </summary>
        private void radioButtonByCard_CheckedChanged(object sender, EventArgs e)
        {
            if (IgnoreCheckedChange)
            {
                return;
            }
            if (!radioButtonByCard.Checked)
            {
                return;
            }
            ByCash = 0;
            ByCard = LTotalSum;
            Change = 0;
            textBoxByCash.Text = "0";
            textBoxByCard.Text = ByCard.ToString();
            ClearTerminalAmounts();
            if (TableTerminals.Rows.Count > 0)
            {
                if (SelectedTerminalRowIndex > -1)
                {
                    if (ByCard == 0)
                    {
                        TableTerminals.Rows[SelectedTerminalRowIndex]["Amount"] = DBNull.Value;
                    }
                    else
                    {
                        TableTerminals.Rows[SelectedTerminalRowIndex]["Amount"] = ByCard;
                    }
                }
                dataTreeGridView1.Refresh();
            }
            SetOnScreenMessage();
        }

        /// <summary>
        /// Sets every terminal Amount to DBNull. Unlike ClearTableTerminals, it does not write 0
        /// and leaves the Check column as it is.
        /// </summary>
        private void ClearTerminalAmounts()
        {
            if (TableTerminals.Rows.Count > 0)
            {
                for (int i = 0; i < TableTerminals.Rows.Count; i++)
                {
                    TableTerminals.Rows[i]["Amount"] = DBNull.Value;
                }
            }
        }

        /// <summary>
        /// Stores the text as PreviousValue so TextBoxBycashChanged can restore it after invalid
        /// input, then selects the whole text so typing replaces it.
        /// </summary>
        private void textBoxByCash_Enter(object sender, EventArgs e)
        {
            PreviousValue = textBoxByCash.Text;
            if (!string.IsNullOrEmpty(textBoxByCash.Text))
            {
                textBoxByCash.SelectionStart = 0;
                textBoxByCash.SelectionLength = textBoxByCash.Text.Length;
            }
        }

        /// <summary>
        /// Uses double.TryParse with the current culture, so the decimal separator accepted depends
        /// on the machine's settings.
        /// </summary>
        private bool IsNumeric(string text)
        {
            double i;
            return double.TryParse(text, out i);
        }

        private void SetLabelsVisible(bool visible)
        {
            labelMessage1.Visible = visible;
            labelMessage2.Visible = visible;
            labelMessage3.Visible = visible;
            labelMessage4.Visible = visible;
            labelMessage5.Visible = visible;
            labelMessage6.Visible = visible;
        }


        private void CleanPayedByCash()
        {
            textBoxPayedCash.Text = "";
            labelMessage21.Visible = false;
            labelMessage22.Visible = false;
            labelMessage23.Visible = false;
            labelMessage24.Visible = false;
        }

        /// <summary>
        /// Recomputes the warning area from ByCash, ByCard and LTotalSum. An overpaid split (cash
        /// plus card above the total) shows the first label row and disables finishing. Received
        /// cash below ByCash shows an underpay warning and also disables finishing. Received cash
        /// above ByCash shows the change. In every other case finishing is enabled again. All
        /// labels are hidden first so stale text from a previous case does not stay on screen.
        /// </summary>
        private void SetOnScreenMessage()
        {
            int leftMargin = 5;
            int offset;
            labelMessage1.Visible = false;
            labelMessage2.Visible = false;
            labelMessage3.Visible = false;
            labelMessage4.Visible = false;
            labelMessage5.Visible = false;
            labelMessage6.Visible = false;

            labelMessage21.Visible = false;
            labelMessage22.Visible = false;
            labelMessage23.Visible = false;
            labelMessage24.Visible = false;

            // For example, a total of 50 with cash 30 and card 30 gives 60 > 50. The sum 60 is
            // shown in red next to the total 50, and the method returns before the received-cash
            // check.
            if (ByCash + ByCard > LTotalSum)
            {

                labelMessage1.Text = "ანგარიშსწორების ჯამური თანხა:";
                labelMessage2.Text = (ByCash + ByCard).ToString();
                labelMessage3.Text = "აჭარბებს გადასახდელ თანხას:";
                labelMessage4.Text = LTotalSum.ToString();
                labelMessage5.Text = "!";

                // The labels are AutoSize, so each Width already reflects its new text. Each label
                // is placed 5 pixels to the right of the previous one, which chains the row of
                // labels left to right.
                offset = labelMessage1.Left + labelMessage1.Width + leftMargin;
                labelMessage2.Left = offset;
                offset = labelMessage2.Left + labelMessage2.Width + leftMargin;
                labelMessage3.Left = offset;
                offset = labelMessage3.Left + labelMessage3.Width + leftMargin;
                labelMessage4.Left = offset;
                offset = labelMessage4.Left + labelMessage4.Width + leftMargin;
                labelMessage5.Left = offset;

                labelMessage2.ForeColor = Color.Red;
                labelMessage1.Visible = true;
                labelMessage2.Visible = true;
                labelMessage3.Visible = true;
                labelMessage4.Visible = true;
                labelMessage5.Visible = true;
                labelMessage6.Visible = false;

                this.buttonFinish.Enabled = false;
                return;
            }
            if (textBoxPayedCash.Text != "")
            {
                double PayedByCash = Convert.ToDouble(textBoxPayedCash.Text);
                if (PayedByCash < ByCash)
                {
                    labelMessage21.Text = "მიღებული ნაღდი:";
                    labelMessage22.Text = PayedByCash.ToString();
                    labelMessage22.ForeColor = Color.Red;
                    labelMessage23.Text = "ნაკლებია ნაღდით ანგარიშსწორების თანხაზე:";
                    labelMessage24.Text = ByCash.ToString();
                    labelMessage24.ForeColor = Color.Blue;

                    offset = labelMessage21.Left + labelMessage21.Width + leftMargin;
                    labelMessage22.Left = offset;
                    offset = labelMessage22.Left + labelMessage22.Width + leftMargin;
                    labelMessage23.Left = offset;
                    offset = labelMessage23.Left + labelMessage23.Width + leftMargin;
                    labelMessage24.Left = offset;

                    labelMessage21.Visible = true;
                    labelMessage22.Visible = true;
                    labelMessage23.Visible = true;
                    labelMessage24.Visible = true;

                    this.buttonFinish.Enabled = false;
                    return;
                }
                else if (PayedByCash > ByCash)
                {
                    // For example, 100 received against cash of 30 shows change of 70, rounded to
                    // two decimals.
                    Change = Math.Round(PayedByCash - ByCash, 2);
                    labelMessage21.Text = "ხურდა:";
                    labelMessage22.Text = Change.ToString();
                    labelMessage22.ForeColor = Color.Blue;

                    offset = labelMessage21.Left + labelMessage21.Width + leftMargin;
                    labelMessage22.Left = offset;

                    labelMessage21.Visible = true;
                    labelMessage22.Visible = true;
                    labelMessage23.Visible = false;
                    labelMessage24.Visible = false;

                }
                else
                {
                    labelMessage21.Visible = false;
                    labelMessage22.Visible = false;
                    labelMessage23.Visible = false;
                    labelMessage24.Visible = false;
                }
            }
                this.buttonFinish.Enabled = true;
            return;
        }

        private void textBoxByCard_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Applies a new card amount. Input that is unchanged, non-numeric or negative is reverted
        /// to PreviousValue. Otherwise the amount goes onto the selected terminal row. If cash plus
        /// card then fits within the total, cash becomes the remainder. For example, with a total
        /// of 100, cash 60 and card typed as 30, cash becomes 70. Starting instead from cash 100,
        /// the sum 130 only shows the overpay warning and cash stays 100.
        /// </summary>
        private void TextBoxByCardChanged()
        {
            if (textBoxByCard.Text == PreviousValue)
            {
                return;
            }
            if (!this.IsNumeric(textBoxByCard.Text))
            {
                textBoxByCard.Text = PreviousValue;
                return;
            }
            if (MyORIS_Tools.GetDoubleValue(textBoxByCard.Text, 8) < 0)
            {
                textBoxByCard.Text = PreviousValue;
                return;
            }
            ByCard = MyORIS_Tools.GetDoubleValue(textBoxByCard.Text, 8);
            SetTerminalRecordAmount();
            if (ByCash + ByCard > LTotalSum)
            {
                SetOnScreenMessage();
                return;
            }
            ByCash = LTotalSum - ByCard;
            textBoxByCash.Text = ByCash.ToString();
            SetOnScreenMessage();
        }

        /// <summary>
        /// Clears every terminal amount and then puts the whole card sum on the selected row. Any
        /// split across several terminals is lost, and a zero card sum leaves every row empty.
        /// </summary>
        private void SetTerminalRecordAmount()
        {
            if (TableTerminals.Rows.Count == 0)
            {
                return;
            }
            for (int i = 0; i < TableTerminals.Rows.Count; i++)
            {
                TableTerminals.Rows[i]["Amount"] = DBNull.Value;
            }
            if (ByCard > 0 && SelectedTerminalRowIndex > -1)
            {
                TableTerminals.Rows[SelectedTerminalRowIndex]["Amount"] = ByCard;
            }
            dataTreeGridView1.Refresh();
        }

        /// <summary>
        /// Runs after every grid click. It rereads the card sum from the card box; when the card
        /// sum fits the total but cash plus card does not, cash drops to the remainder. For
        /// example, a total of 100 with card 40 and cash 100 gives cash 60. PreviousValue is reset
        /// to "0" so a later change check compares against the new cash text.
        /// </summary>
        private void GridAmountChanged()
        {
            ByCard = MyORIS_Tools.GetDoubleValue(textBoxByCard.Text, 8);
            if (ByCard <= LTotalSum)
            {
                if (ByCash + ByCard > LTotalSum)
                {
                    ByCash = LTotalSum - ByCard;
                    PreviousValue = "0";
                    textBoxByCash.Text = ByCash.ToString();
                    SetOnScreenMessage();
                }
            }
            else
            {
                SetOnScreenMessage();
            }
        }

        /// <summary>
        /// In keypad mode the keypad handler already calls TextBoxBycashChanged, so this handler
        /// returns to avoid running it twice.
        /// </summary>
        private void textBoxByCash_Leave(object sender, EventArgs e)
        {
            if (ShowNumericKeyBoard == true)
            {
                return;
            }
            TextBoxBycashChanged();
        }


        /// <summary>
        /// Mirror of TextBoxByCardChanged. A valid cash amount that fits the total turns the
        /// remainder into card, which is placed on the selected terminal. For example, with a total
        /// of 100, card 0 and cash typed as 70, card becomes 30 on the selected row. From card 100,
        /// typing cash 70 gives 170, and only the overpay warning is shown.
        /// </summary>
        private void TextBoxBycashChanged()
        {
            if (textBoxByCash.Text == PreviousValue)
            {
                return;
            }
            if (!this.IsNumeric(textBoxByCash.Text))
            {
                textBoxByCash.Text = PreviousValue;
                return;
            }
            if (MyORIS_Tools.GetDoubleValue(textBoxByCash.Text, 8) < 0)
            {
                textBoxByCash.Text = PreviousValue;
                return;
            }
            ByCash = MyORIS_Tools.GetDoubleValue(textBoxByCash.Text, 8);
            if (ByCash + ByCard > LTotalSum)
            {
                SetOnScreenMessage();
                return;
            }
            ByCard = LTotalSum - ByCash;
            textBoxByCard.Text = ByCard.ToString();
            SetTerminalRecordAmount();
            SetOnScreenMessage();
        }

        private void textBoxByCash_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textBoxByCash.Text))
            {
                textBoxByCash.SelectionStart = 0;
                textBoxByCash.SelectionLength = textBoxByCash.Text.Length;
            }
        }

        private double TotalSum;

        /// <summary>
        /// Sums the Amount of the rows that are not null into ByCard. For example, amounts of 20,
        /// empty and 15 give 35. The card box is updated only when the sum does not exceed the
        /// total, but the warning area is refreshed in both cases.
        /// </summary>
        private void CalcTotalSum()
        {
            TotalSum = 0;
            for (int i = 0; i < TableTerminals.Rows.Count; i++)
            {
                if (!(TableTerminals.Rows[i].IsNull("Amount")))
                {
                    TotalSum += MyORIS_Tools.GetDoubleValue(TableTerminals.Rows[i]["Amount"].ToString(), 8);
                }
            }
            ByCard = TotalSum;
            if (ByCard <= LTotalSum)
            {
                textBoxByCard.Text = ByCard.ToString();
                SetOnScreenMessage();
            }
            else
            {
                SetOnScreenMessage();
            }
        }

        /// <summary>
        /// The buyer picker control raises one event for several actions. A list-fill request
        /// searches debtors and creditors by code prefix or by name substring. The button opens the
        /// full picker dialog. Return or Tab commits the ID held in Tag. Escape restores the
        /// current buyer. When the buyer's VAT type changes and the sale already has items, the
        /// user is asked whether to recalculate; a result of Ignore is treated like Yes.
        /// </summary>
        private void oucComboButtonBuyerCode_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // The typed text is upper-cased and passed through CorrectForTSQLLike. '╚' is
                // declared as the LIKE escape character, so wildcard characters in the typed text
                // are matched literally.
                if (!MyDebitorCreditor.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([ViewOA_DebitorCreditors].[Code]) Like N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonBuyerCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([ViewOA_DebitorCreditors].[Name]) Like N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonBuyerCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Code]", false, 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each list row holds the display text "Code - Name", the code, and the debtor
                    // or creditor ID.
                    e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString() });
                }
            }
            else if (e.ButtonClicked)
            {
                // The picker opens with the current buyer's ID, and only the first of the returned
                // comma-separated IDs is used.
                FormDebitorCreditors MyFormDebitorCreditors = new FormDebitorCreditors(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, BO_SupplyOperation.BuyerID.ToString(),"", "", true);
                if (MyFormDebitorCreditors.ShowDialog() == DialogResult.OK)
                {
                    var Ss = MyFormDebitorCreditors.SelectedIDs.Split(',');
                    if (Ss.Length >= 0)
                    {
                        var VariableOldBuyerVATType = BO_SupplyOperation.DebitorCreditorVATType;
                        var VariableOldBuyerID = BO_SupplyOperation.BuyerID;
                        BO_SupplyOperation.BuyerID = MyORIS_Tools.GetIntValue(Ss[0]);
                        ShowBuyerInfo();
                        if (VariableOldBuyerVATType != BO_SupplyOperation.DebitorCreditorVATType && BO_SupplyOperation.ItemsView.Rows.Count > 0)
                        {
                            var DialogResult = MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface,
                                    "Attention!",
                                    "Buyer VAT type has been changed. Change the price to the items in the operation?",
                                    "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName,
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            if (DialogResult == DialogResult.Yes || DialogResult == DialogResult.Ignore)
                            {
                                BO_SupplyOperation.RecalculateVATRate();
                            }
                        }
                    }
                }
            }
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                var VariableOldBuyerVATType = BO_SupplyOperation.DebitorCreditorVATType;
                var VariableOldBuyerID = BO_SupplyOperation.BuyerID;
                // Tag holds the ID chosen from the drop-down list. An empty Tag sets the buyer ID
                // to 0.
                if (oucComboButtonBuyerCode.Tag != "")
                {
                    BO_SupplyOperation.BuyerID = MyORIS_Tools.GetIntValue(oucComboButtonBuyerCode.Tag);
                }
                else
                {
                    BO_SupplyOperation.BuyerID = 0;
                }

                ShowBuyerInfo();

                if (VariableOldBuyerVATType != BO_SupplyOperation.DebitorCreditorVATType && BO_SupplyOperation.ItemsView.Rows.Count > 0)
                {
                    var DialogResult = MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface,
                            "Attention!",
                            "Seller VAT type has been changed. Change the price to the items in the operation?",
                            "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    if (DialogResult == DialogResult.Yes || DialogResult == DialogResult.Ignore)
                    {
                        BO_SupplyOperation.RecalculateVATRate();
                    }
                }
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // The current buyer ID is written back to Tag and the buyer shown again, so text
                // typed before Escape is discarded.
                oucComboButtonBuyerCode.Tag = BO_SupplyOperation.BuyerID.ToString();
                ShowBuyerInfo();
                return;
            }
        }

        /// <summary>
        /// Copies the code and name held by the sale's business object onto the screen, and keeps
        /// its buyer ID in BuyerID.
        /// </summary>
        private void ShowBuyerInfo()
        {
            oucComboButtonBuyerCode.textBox1.Text = BO_SupplyOperation.BuyerCode;
            labelBuyerName.Text = BO_SupplyOperation.BuyerName;
            BuyerID = BO_SupplyOperation.BuyerID;
        }

        int BuyerID;

        private bool CachCashCardAndTotal()
        {
            return true;

        }
        /// <summary>
        /// Removes item rows that have no item or item ID 0. The loop runs backwards because
        /// DataRow.Delete removes a newly added row from the collection at once, and that would
        /// shift later indexes. It must run before RunManufacturing, whose Select filter would fail
        /// on an empty ID.
        /// </summary>
        private void RemoveEmptyRecords()
        {
            for (int i = SupplyOperationTable.Rows.Count - 1; i >= 0; i--)
            {
                if (SupplyOperationTable.Rows[i]["OA_ItemsID"] == DBNull.Value)
                {
                    SupplyOperationTable.Rows[i].Delete();
                }
                else if (MyORIS_Tools.GetIntValue(SupplyOperationTable.Rows[i]["OA_ItemsID"].ToString()) == 0)
                {
                    SupplyOperationTable.Rows[i].Delete();
                }
            }
        }

        /// <summary>
        /// Performs the whole save inside one database transaction, and the order of steps matters.
        /// Manufacturing runs before the sale's entries are rebuilt, and terminal charging runs
        /// before the sale is saved, so a declined card stops the save. Card charges are not undone
        /// by a rollback, so every failure after charging also calls CancelPosTerminalTransaction.
        /// The check and waybill macros run only after commit, and their return values are not
        /// checked here.
        /// </summary>
        private bool ExecuteManufacturingSupplyCashOperations()
        {
            RemoveEmptyRecords();
            BO_Tools.DBBeginTransaction(ActiveDatabase);
            if (BO_Tools.GetBool(Parameters.ShowBuyer))
            {
                // The typed buyer code replaces ReceiverCode only when it is not blank. The
                // comment below always replaces DocumentComment, even when empty.
                VariableDebitorCreditor = this.oucComboButtonBuyerCode.textBox1.Text;
                if (VariableDebitorCreditor.Trim() != "")
                {
                    BO_SupplyOperation.ReceiverCode = VariableDebitorCreditor;
                }
            }
            if (BO_Tools.GetBool(Parameters.ShowComment))
            {
                VariableComment = this.oucComboButtonComment.textBox1.Text;
                BO_SupplyOperation.DocumentComment = VariableComment;
            }
            if (!RunManufacturing())
            {
                BO_Tools.DBRollbackTransaction(ActiveDatabase);
                return false;
            }
            if (!BO_SupplyOperation.ClearTransactionEntries())
            {
                BO_Tools.DBRollbackTransaction(ActiveDatabase);
                return false;
            }
            if (!BO_SupplyOperation.CreateTransactionEntries())
            {
                BO_Tools.DBRollbackTransaction(ActiveDatabase);
                return false;
            }

            //POS_აქ
            if ((BO_Tools.GetBool(Parameters.EnableBOGPosterminal) || BO_Tools.GetBool(Parameters.EnableTBCPosterminal)) == true)
            {
                if (!RunPosTerminal())
                {
                    BO_Tools.DBRollbackTransaction(ActiveDatabase);
                    return false;
                }
            }

            // The ID is read straight after Update, because CreateManufacturingLinks and
            // AddCashEntries link their transactions to it.
            var Updated = BO_SupplyOperation.Update();
            VariableSupplyOperationOA_TransactionID = BO_SupplyOperation.ID;

            if (!Updated)
            {
                BO_Tools.DBRollbackTransaction(ActiveDatabase);
                CancelPosTerminalTransaction();
                return false;
            }
            if (AddCashEntries())
            {
                // After the cash and card entries succeed, BO_SupplyOperation is reset to a new
                // record, and its date and account parameters are set up again.
                BO_SupplyOperation.AddNew(ActiveDatabase);
                if (BO_Tools.GetBool(Parameters.ShowTransactionDate))
                {
                    BO_SupplyOperation.DocumentDate = Parameters.VarTransactionDate;
                }

                GetSupplyOperPars();
            }
            else
            {
                BO_Tools.DBRollbackTransaction(ActiveDatabase);
                CancelPosTerminalTransaction();
                return false;
            }

            // Any error recorded in the database error list during the earlier steps aborts the
            // save, even when each step returned true.
            if (BO_Errors.ErrorsCount(ActiveDatabase) != 0)
            {
                BO_Tools.DBRollbackTransaction(ActiveDatabase);
                CancelPosTerminalTransaction();
                return false;
            }
            BO_Tools.DBCommitTransaction(ActiveDatabase);
            if (BO_Tools.GetBool(Parameters.ShowCheck) || BO_Tools.GetBool(Parameters.PrintCheck))
            {
                // The macro receives the sale ID, ShowCheck and PrintCheck as one comma-joined
                // string.
                callingMacro("FormSupplyOperations_Check", "Main", VariableSupplyOperationOA_TransactionID.ToString() + "," + Parameters.ShowCheck.ToString() + "," + Parameters.PrintCheck.ToString());
            }
            // VariableDebitorCreditor is filled only when the buyer row is shown, so the waybill
            // macro runs only for a sale with an entered buyer and with upload enabled.
            if (VariableDebitorCreditor.Trim() != "" && BO_Tools.GetBool(Parameters.EnableUploadWaybill))
            {
                callingMacro("FormSupplyOperations_UploadWeybill", "Main", VariableSupplyOperationOA_TransactionID.ToString());
            }
            return true;
        }

        /// <summary>
        /// For each item row of the sale, manufactures the item only when it appears in
        /// TableProductForRetailSale; all other rows are skipped. The first failure stops the loop
        /// and returns false, which makes the caller roll back.
        /// </summary>
        private bool RunManufacturing()
        {
            ManufacturingOA_TransactionsIDs = "";
            for (int i = 0; i < SupplyOperationTable.Rows.Count; i++)
            {
                VariableManufacturedOA_ItermsID = SupplyOperationTable.Rows[i]["OA_ItemsID"];
                VariableManufacturedOA_StockUnitsID = SupplyOperationTable.Rows[i]["OA_StockUnitsID"];
                VariableManufacturedQuantity = SupplyOperationTable.Rows[i]["Quantity"];
                Variable20 = 0;

                // The filter is built by concatenating the item ID as text, so an ID must be
                // present; RemoveEmptyRecords has already removed rows without one.
                DataRow[] Rows = TableProductForRetailSale.Select("OA_ItemsID = " + VariableManufacturedOA_ItermsID.ToString() + "");
                if (Rows.Length == 0)
                {
                    continue;
                }
                else
                {
                    if (!RunItemManufacturing())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Looks up the manufacturing design of the current item. An item without a design (ID 0)
        /// counts as success and produces nothing. Otherwise it creates an order and an execution
        /// that produces the sold quantity in the sold stock unit, dated and commented like the
        /// sale, then creates its transaction. The execution ID is recorded before
        /// CreateTransaction, so a later failure still leaves it in the list, but the caller then
        /// rolls back.
        /// </summary>
        private bool RunItemManufacturing()
        {
            VariableOA_ManufacturingDesignID = BO_Tools.GetValue("OA_ManufacturingDesignID", "OA_ManufacturingDesign", "OA_ItemsID=" + VariableManufacturedOA_ItermsID + "", ActiveDatabase);
            if (BO_Tools.GetInt(VariableOA_ManufacturingDesignID) == 0)
            {
                return true;
            }
            if (!CreateManufacturingExecutionOrder())
            {
                return false;
            }
            BO_ManufacturingExecution.AddNew(ActiveDatabase, VariableExecutionOrderID, BO_SupplyOperation.OA_CostCentreID, MyORIS_Tools.GetIntValue(VariableOA_ManufacturingDesignID), 0);
            BO_ManufacturingExecution.Date = BO_SupplyOperation.DocumentDate;
            BO_ManufacturingExecution.Comment = BO_SupplyOperation.DocumentComment;
            BO_ManufacturingExecution.OA_StockUnitsID = MyORIS_Tools.GetIntValue(VariableManufacturedOA_StockUnitsID.ToString());
            BO_ManufacturingExecution.ProducedQuantity = MyORIS_Tools.GetDoubleValue(VariableManufacturedQuantity.ToString(), 8);
            if (!BO_ManufacturingExecution.Update(false))
            {
                return false;
            }
            if (ManufacturingOA_TransactionsIDs == "")
            {
                ManufacturingOA_TransactionsIDs = BO_ManufacturingExecution.ID.ToString();
            }
            else
            {
                ManufacturingOA_TransactionsIDs = ManufacturingOA_TransactionsIDs + "," + BO_ManufacturingExecution.ID;
            }
            if (!BO_ManufacturingExecution.CreateTransaction(VariableExecutionOrderID,ActiveDatabase))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates a fresh order dated like the sale. Its ID is stored only after a successful
        /// Update and stays 0 on failure.
        /// </summary>
        private bool CreateManufacturingExecutionOrder()
        {
            VariableExecutionOrderID = 0;
            BO_ManufacturingExecutionOrder.AddNew(ActiveDatabase);
            BO_ManufacturingExecutionOrder.Date = BO_SupplyOperation.DocumentDate;

            var Updated = BO_ManufacturingExecutionOrder.Update(true);
            if (!Updated)
            {
                return false;
            }
            else
            {
                VariableExecutionOrderID = BO_ManufacturingExecutionOrder.ID;
            }
            return true;
        }

        /// <summary>
        /// Charges each terminal row that has a positive amount. Both result columns are reset
        /// first, so that afterwards only terminals actually charged in this call carry an
        /// operation ID. A failed or empty result shows a message, voids the terminals already
        /// charged and returns false.
        /// </summary>
        private bool RunPosTerminal()
        {
            if (TableTerminals.Rows.Count == 0)
            {
                return true;
            }

            for (int i = 0; i < TableTerminals.Rows.Count; i++)
            {
                TableTerminals.Rows[i]["PosTerminalResult"] = 0;
                TableTerminals.Rows[i]["PosTerminalOperationID"] = "";
            }

            DataSet PosTerminalDataset = new DataSet();
            DataSet Result = new DataSet();
            for (int i = 0; i < TableTerminals.Rows.Count; i++)
            {
                var PosTerminalBankCode = TableTerminals.Rows[i]["Bank code"].ToString();
                var PosTerminalAmount = TableTerminals.Rows[i]["Amount"].ToString();

                if (BO_Tools.GetDbl(PosTerminalAmount) > 0)
                {
                    // Each of the two bank codes is charged only when its own enable flag is the
                    // string "True". Rows with any other code are skipped here, but AddCashEntries
                    // still posts their amounts.
                    if ((PosTerminalBankCode == "BAGAGE22" && Parameters.EnableBOGPosterminal == "True") || (PosTerminalBankCode == "TBCBGE22" && Parameters.EnableTBCPosterminal == "True"))
                    {
                        PosTerminalDatasetTable.Rows[0]["Amount"] = PosTerminalAmount;
                        PosTerminalDatasetTable.Rows[0]["BankName"] = PosTerminalBankCode;
                        // Whether the terminal prints its own slip is read from the registry value
                        // named after the bank code followed by "_PosTerminalHasPrinter", and
                        // defaults to "False".
                        bool PosTerminalHasPrinter = MyORIS_Tools.GetBooleanValue(MyORIS_Tools.GetRegistry(PosTerminalBankCode + "_PosTerminalHasPrinter", "False", false, ""));
                        PosTerminalDatasetTable.Rows[0]["PrintOnPOSTerminalPrinter"] = PosTerminalHasPrinter;
                        PosTerminalDataset.Tables.Add(PosTerminalDatasetTable);
                        Result = MyPosTerminal.MakePayment(ActiveDatabase, MyORIS_Interface, PosTerminalDataset);
                        PosTerminalDataset.Tables.Remove(PosTerminalDatasetTable);
                        // An empty result table is treated as a failure to call the payment
                        // library.
                        if (Result.Tables["ResultTable"].Rows.Count > 0)
                        {
                            var IsPosTerminalExecutedYet = Result.Tables["ResultTable"].Rows[0]["Status"];
                            var PosTerminalOperationID = Result.Tables["ResultTable"].Rows[0]["OperationID"];
                            if (MyORIS_Tools.GetBooleanValue(IsPosTerminalExecutedYet.ToString()))
                            {
                                TableTerminals.Rows[i]["PosTerminalResult"] = 1;
                                // A successful payment stores result 1 and the operation ID.
                                // CancelPosTerminalTransaction later uses that ID to void the
                                // charge.
                                TableTerminals.Rows[i]["PosTerminalOperationID"] = MyORIS_Tools.GetIntValue(PosTerminalOperationID.ToString());
                            }
                            else
                            {
                                IsPosTerminalExecutedYet = Result.Tables["ResultTable"].Rows[0]["Result"];
                                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "შეცდომა", "[" + PosTerminalBankCode + "] - " + IsPosTerminalExecutedYet.ToString(), "", "", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                CancelPosTerminalTransaction();
                                return false;
                            }
                        }
                        else
                        {
                            MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "შეცდომა", "Can not call SolteLix.dll", "", "", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            CancelPosTerminalTransaction();
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Voids every terminal charge that has an operation ID and clears that row's result
        /// columns. Rows never charged hold "" or DBNull, and both convert to "", so they are
        /// skipped. Calling it twice is harmless, because the first call clears the IDs.
        /// </summary>
        private void CancelPosTerminalTransaction()
        {
            if (TableTerminals.Rows.Count == 0)
            {
                return;
            }

            DataSet Datasets = new DataSet();
            DataSet Result = new DataSet();
            for (int i = 0; i < TableTerminals.Rows.Count; i++)
            {
                var IsPosTerminalExecutedYet = TableTerminals.Rows[i]["PosTerminalOperationID"];
                var BankCode = TableTerminals.Rows[i]["Bank code"];
                if (IsPosTerminalExecutedYet.ToString() !="")
                {
                    PosTerminalDatasetTable.Rows[0]["BankName"] = BankCode;
                    PosTerminalDatasetTable.Rows[0]["OperationID"] = IsPosTerminalExecutedYet;
                    Datasets.Tables.Add(PosTerminalDatasetTable);
                    MyPosTerminal.CancelTransaction(ActiveDatabase, MyORIS_Interface, Datasets);
                    Datasets.Tables.Remove(PosTerminalDatasetTable);
                    TableTerminals.Rows[i]["PosTerminalResult"] = 0;
                    TableTerminals.Rows[i]["PosTerminalOperationID"] = "";
                }
            }
        }

        /// <summary>
        /// Posts one cash transaction and one or more card transactions. Each transaction debits a
        /// payment account, and its second row carries only the account of the sale's first entry,
        /// with no amount set here. All resulting transaction IDs are linked to the saved sale,
        /// after the manufacturing links have been written. When cash register use is enabled, a
        /// register check is printed for the cash amount, and any result other than "0" fails the
        /// step.
        /// </summary>
        private bool AddCashEntries()
        {
            var VarByCash = ByCash; // cash
            var VarByCard = ByCard;  // non cash
            int TransactionCash = 0;
            String TransactionCard = "";
            var pTotal = LTotalSum;

            // An overpaid split is trimmed on the cash side. For example, a total of 100 with cash
            // 70 and card 50 gives cash 50.
            if (VarByCash + VarByCard > pTotal)
            {
                VarByCash = pTotal - VarByCard;
            }

            var TransactionEntriesTable = BO_SupplyOperation.GetDataTableTransactionEntries();

            // The counter account is taken from the first entry row of the sale, so that table
            // must have at least one row, or Rows[0] throws.
            String ComolacentAccount = TransactionEntriesTable.Rows[0]["Account"].ToString();
            if (VarByCash > 0)
            {
                // The cash debit is the total minus card, not ByCash. For example, a total of 100
                // with card 30 debits 70 to the cash account, and a zero or negative remainder
                // posts no cash transaction.
                double CorrectSalary = pTotal - VarByCard;
                if (CorrectSalary > 0)
                {
                    PrepareNew_Transaction();
                    Table1.Rows[Table1.Rows.Count - 1]["Account"] = Parameters.VariableCashAccount;
                    Table1.Rows[Table1.Rows.Count - 1]["Debit amount"] = CorrectSalary;
                    Table1.Rows[Table1.Rows.Count - 1]["OA_CostCentreID"] = Parameters.VariableOA_CostCentreID;

                    DataRow Row2 = Table1.NewRow();
                    Row2["Account"] = ComolacentAccount;
                    Table1.Rows.Add(Row2);
                    BO_Transaction.Update(true, true);
                    TransactionCash = BO_Transaction.ID;
                }
            }

            if (VarByCard > 0)
            {
                // Without terminals, the whole card sum goes to the single card account from
                // Parameters. Otherwise each terminal row with a positive amount gets its own
                // transaction on the account in that row.
                if (TableTerminals.Rows.Count == 0)
                {
                    PrepareNew_Transaction();
                    Table1.Rows[Table1.Rows.Count - 1]["Account"] = Parameters.VariableCardAccount;
                    Table1.Rows[Table1.Rows.Count - 1]["Debit amount"] = VarByCard;
                    DataRow Row2 = Table1.NewRow();
                    Row2["Account"] = ComolacentAccount;
                    Table1.Rows.Add(Row2);
                    BO_Transaction.Update(true, true);
                    TransactionCard = BO_Transaction.ID.ToString();
                }
                else
                {
                    for (int i = 0; i < TableTerminals.Rows.Count; i++)
                    {
                        if (MyORIS_Tools.GetDoubleValue(TableTerminals.Rows[i]["Amount"].ToString(), 8) > 0)
                        {
                            PrepareNew_Transaction();
                            Table1.Rows[Table1.Rows.Count - 1]["Account"] = TableTerminals.Rows[i]["Account"];
                            Table1.Rows[Table1.Rows.Count - 1]["Debit amount"] = TableTerminals.Rows[i]["Amount"];
                            DataRow Row2 = Table1.NewRow();
                            Row2["Account"] = ComolacentAccount;
                            Table1.Rows.Add(Row2);
                            BO_Transaction.Update(true, true);
                            // The IDs are collected with a trailing comma, for example "12,13,".
                            // The split below skips the resulting empty piece.
                            TransactionCard = TransactionCard + BO_Transaction.ID.ToString() + ",";
                        }
                    }
                }
            }

            if (!CreateManufacturingLinks())
            {
                return false;
            }

            if (TransactionCash > 0 || TransactionCard != "")
            {
                BO_TransactionLinks.GetByID(VariableSupplyOperationOA_TransactionID, ActiveDatabase, true);
                TableTableRelatedTransactions = BO_TransactionLinks.GetDataTableRelatedTransactions();
                if (TransactionCash > 0)
                {
                    DataRow NewRow = TableTableRelatedTransactions.NewRow();
                    NewRow["OA_TransactionsID"] = TransactionCash;
                    TableTableRelatedTransactions.Rows.Add(NewRow);
                }
                if (TransactionCard != "")
                {
                    foreach (string item in TransactionCard.Split(','))
                    {
                        if (item != "")
                        {
                            DataRow NewRow = TableTableRelatedTransactions.NewRow();
                            NewRow["OA_TransactionsID"] = item;
                            TableTableRelatedTransactions.Rows.Add(NewRow);
                        }
                    }
                }

                if (!BO_TransactionLinks.Update())
                {
                    return false;
                }
            }

            if (BO_Errors.ErrorsCount(ActiveDatabase) != 0)
            {
                return false;
            }

            //CashRegister
            if (BO_Tools.GetBool(Parameters.UseCashRegister) == true)
            {
                VarShowCashRegError = "False";
                // The cash amount and the flag are joined into one comma-separated parameter
                // string. The amount's text form depends on the current culture.
                Variable38 = callingMacro("PrintCashRegisterCheck", "PrintCashRegisterCheck", VarByCash + "," + VarShowCashRegError);
                if (Variable38 != "0")
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Error", Variable38, "", "", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Starts a new transaction with the sale's date, comment and document number, then points
        /// Table1 at its entries. Callers write into the last row of Table1, so that table must
        /// already hold a row after AddNew.
        /// </summary>
        private void PrepareNew_Transaction()
        {
            BO_Transaction.AddNew(ActiveDatabase, true);
            BO_Transaction.TransactionDate = BO_SupplyOperation.DocumentDate;
            BO_Transaction.TransactionComment = BO_SupplyOperation.DocumentComment;
            BO_Transaction.TransactionTypeGUID = "C1C67BCA-7022-497D-82EF-903A0EAF71BA";//Cash operation
            BO_Transaction.TransactionDocumentNumber = BO_SupplyOperation.DocumentNumber.ToString();
            Table1 = BO_Transaction.GetDataTableEntries();
        }

        /// <summary>
        /// Links each manufacturing execution recorded in ManufacturingOA_TransactionsIDs to the
        /// saved sale. VariableSupplyOperationOA_TransactionID must already be set, so this runs
        /// after BO_SupplyOperation.Update. An empty ID list succeeds at once.
        /// </summary>
        private bool CreateManufacturingLinks()
        {
            if (ManufacturingOA_TransactionsIDs == "")
            {
                return true;
            }
            var SplittedArray = ManufacturingOA_TransactionsIDs.Split(',');
            for (int i = 0; i < SplittedArray.Length; i++)
            {
                var ManufacturedTransactionID = MyORIS_Tools.GetIntValue(SplittedArray[i]);
                BO_TransactionLinks.GetByID(ManufacturedTransactionID, ActiveDatabase, true);
                TableTableRelatedTransactions = BO_TransactionLinks.GetDataTableRelatedTransactions();
                DataRow NewRow = TableTableRelatedTransactions.NewRow();
                NewRow["OA_TransactionsID"] = VariableSupplyOperationOA_TransactionID;
                TableTableRelatedTransactions.Rows.Add(NewRow);
                if (!BO_TransactionLinks.Update())
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Copies the account and cost-centre settings onto the freshly reset supply operation for
        /// the next sale.
        /// </summary>
        private void GetSupplyOperPars()
        {
            BO_SupplyOperation.ParentForBuyerAccount = Parameters.ParentForBuyerAccount;
            BO_SupplyOperation.IncomesAccountForSupply = Parameters.IncomesAccountForSupply;
            BO_SupplyOperation.ExpenseForWriteOffAccount = Parameters.ExpenseForWriteOffAccount;
            BO_SupplyOperation.PayableVATAccount = Parameters.PayableVATAccount;
            BO_SupplyOperation.PayableExciseAccount = Parameters.PayableExciseAccount;
            BO_SupplyOperation.ExpenseAccountForFixedAssetWriteOff = Parameters.ExpenseAccountForFixedAssetWriteOff;
            BO_SupplyOperation.OA_CostCentreID = BO_Tools.GetInt(Parameters.VariableOA_CostCentreID);
            BO_SupplyOperation.BuyerCode = Parameters.VariableDebitorCreditorCode;
            VariableExecutionOrderID = 0;
        }


        /// <summary>
        /// Loads IxsaLor.dll from the startup folder on each call and invokes
        /// CallMacro.RunMacroFunction by reflection. Parameters is passed as one comma-joined
        /// string. Any exception is turned into a returned message, so callers must treat any
        /// result other than their success value as failure.
        /// </summary>
        private string callingMacro(string MacroName, string FunctionName, string Parameters)
        {
            try
            {
                string ApplicationPath = Application.StartupPath;
                AssemblyRunMacro = Assembly.LoadFile(ApplicationPath + "\\IxsaLor.dll");
                Type MyClassRunMacro = AssemblyRunMacro.GetType("IxsaLor.CallMacro");
                MethodInfo MyMethodRunMacro = MyClassRunMacro.GetMethod("RunMacroFunction");
                InstanceRunMacro = Activator.CreateInstance(MyClassRunMacro);
                DataTable Datas = new DataTable();
                DataTable ConnectionTable = new DataTable();
                DataTable Numerators = new DataTable();
                DPCC BO_DPCC = new DPCC();
                // The argument order must match the parameters of RunMacroFunction. A mismatch
                // makes Invoke throw, and that exception is turned into the returned message
                // below.
                object[] Args = {
                    ActiveDatabase,
                    MyORIS_Interface,
                    MacroName,
                    FunctionName,
                    Parameters
                   };
                this.Cursor = Cursors.Default;
                return (string)MyMethodRunMacro.Invoke(InstanceRunMacro, Args);
            }
            catch (Exception Ex)
            {
                this.Cursor = Cursors.Default;
                return "Can't call IxsaLor.RunMacro." + Environment.NewLine + Ex.Message;
            }
        }

        /// <summary>
        /// Scans the types of the macro assembly for the first property named ReturnValue and reads
        /// it from InstanceRunMacro. It stops at that first match even when the read fails, and it
        /// needs callingMacro to have loaded the assembly first.
        /// </summary>
        private void MyCDOPEventHandlerMethod(object sender, EventArgs e)
        {
            foreach (var Type in this.AssemblyRunMacro.GetTypes())
            {
                foreach (var Prop in Type.GetProperties())
                {
                    if (Prop.Name == "ReturnValue")
                    {
                        try
                        {
                            MacroEventReturnValue = Prop.GetValue(InstanceRunMacro, null).ToString();
                        }
                        catch { }
                        return;
                    }
                }
            }
        }

        #region DPCC

        /// <summary>
        /// Sets the report date from the database server's clock rather than the local clock, and
        /// restricts the report to the configured cost centre.
        /// </summary>
        private void SetDPCC_Parameters()
        {
            BO_DPCC.Date = BO_Tools.GetServerDateTime(ActiveDatabase);
            BO_DPCC.ShowStockValues = true;
            BO_DPCC.CostCentreIDs = Parameters.VariableOA_CostCentreID;
            BO_DPCC.ShowZeroResults = false;
        }
        #endregion           

        /// <summary>
        /// Sets every terminal Amount to 0, not DBNull, and checks the first row if no row is
        /// checked, so at least one terminal stays selected for the next sale.
        /// </summary>
        private void ClearTableTerminals()
        {
            if (TableTerminals.Rows.Count == 0)
            {
                return;
            }
            Boolean TerminalIsChecked = false;
            for (int i = 0; i < TableTerminals.Rows.Count; i++)
            {
                TableTerminals.Rows[i]["Amount"] = 0;
                if (MyORIS_Tools.GetBooleanValue(TableTerminals.Rows[i]["Check"].ToString()))
                {
                    TerminalIsChecked = true;
                }
            }
            if (!TerminalIsChecked && TableTerminals.Rows.Count > 0)
            {
                TableTerminals.Rows[0]["Check"] = true;
            }
        }

        /// <summary>
        /// Only in keypad mode. The current text is saved as PreviousValue before the keypad opens,
        /// so an invalid number typed there is reverted by TextBoxBycashChanged.
        /// </summary>
        private void textBoxByCash_MouseClick(object sender, MouseEventArgs e)
        {
            if (!ShowNumericKeyBoard)
            {
                return;
            }
            try
            {
                PreviousValue = textBoxByCash.Text;
                FormNumericKeyBoard FormNumericKeyBoard1 = new FormNumericKeyBoard(textBoxByCash.Text, "ნაღდი", false);
                FormNumericKeyBoard1.ShowDialog();
                if (FormNumericKeyBoard1.OKClick == true)
                {
                    textBoxByCash.Text = FormNumericKeyBoard1.Number;
                    TextBoxBycashChanged();
                }
            }
            catch (Exception)
            {
                // if something wrong, do nothing none
            }
        }

        /// <summary>
        /// Keypad counterpart for the card box; it feeds TextBoxByCardChanged and is reverted in
        /// the same way.
        /// </summary>
        private void textBoxByCard_MouseClick(object sender, MouseEventArgs e)
        {
            if (!ShowNumericKeyBoard)
            {
                return;
            }
            try
            {
                PreviousValue = textBoxByCard.Text;
                FormNumericKeyBoard FormNumericKeyBoard1 = new FormNumericKeyBoard(textBoxByCard.Text, "უნაღდო", false);
                FormNumericKeyBoard1.ShowDialog();
                if (FormNumericKeyBoard1.OKClick == true)
                {
                    textBoxByCard.Text = FormNumericKeyBoard1.Number;
                    TextBoxByCardChanged();
                }
            }
            catch (Exception)
            {
                // if something wrong, do nothing none
            }
        }

        /// <summary>
        /// Restores the saved form layout, reports errors already pending in the database, and
        /// translates the form's texts.
        /// </summary>
        private void FormCashDeskOperationPayment_Load(object sender, EventArgs e)
        {
            this.MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            if (this.ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1);


        }

        /// <summary>
        /// Saves the grid style and form options while the controls still exist, before FormClosed
        /// disposes the helpers.
        /// </summary>
        private void FormCashDeskOperationPayment_FormClosing(object sender, FormClosingEventArgs e)
        {
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a style newly created for this grid is saved at once; otherwise it is saved
            // when the form closes.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        private object initialcellvalue;
        private int initialrowindex;
        private int initialcolumnindex;

        /// <summary>
        /// Records the value and position of the cell before an edit.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            initialcellvalue = dataTreeGridView1.treeGridView1.CurrentCell.Value;
            initialrowindex = e.RowIndex;
            initialcolumnindex = e.ColumnIndex;
        }


        /// <summary>
        /// Handles clicks on the terminal grid. A click in Check moves the whole total to card on
        /// the clicked terminal. A click in Amount, in keypad mode only, lets the user enter that
        /// terminal's amount. Either way, GridAmountChanged runs afterwards to keep cash and card
        /// consistent.
        /// </summary>
        private void dataTreeGridView1_CellMouseClick(object sender, MouseEventArgs e)
        {
            if(this.dataTreeGridView1.treeGridView1.Rows.Count == 0)
            {
                return;
            }
            // The column is resolved through CurrentColumnIndex of the wrapper grid, so the click
            // is handled by the column's name.
            string FieldName = this.dataTreeGridView1.treeGridView1.Columns[this.dataTreeGridView1.CurrentColumnIndex].Name;
            if (FieldName == "Check")
            {
                if(this.LTotalSum <= 0)
                {
                    return;
                }
                this.ByCash = 0;
                this.ByCard = this.LTotalSum;
                // Checking the card radio here can run its handler, which fills the previously
                // selected row. The loop below then rewrites every row. For example, with a total
                // of 80 and a click on row 2, row 2 gets Check true and Amount 80, the other rows
                // get false and DBNull, and SelectedTerminalRowIndex becomes 2.
                this.radioButtonByCard.Checked = true;
                this.textBoxByCash.Text = "0";
                this.textBoxByCard.Text = ByCard.ToString();
                int ClickedCell = this.dataTreeGridView1.treeGridView1.CurrentCell.RowIndex;
                for (int i = 0; i < this.TableTerminals.Rows.Count; i++)
                {
                    if (i == ClickedCell)
                    {
                        this.TableTerminals.Rows[i]["Check"] = true;
                        this.SelectedTerminalRowIndex = i;
                        if (ByCard > 0)
                        {
                            if (ByCard == 0)
                            {
                                this.TableTerminals.Rows[i]["Amount"] = DBNull.Value;
                            }
                            else
                            {
                                this.TableTerminals.Rows[i]["Amount"] = ByCard;
                            }
                        }
                        else
                        {
                            this.TableTerminals.Rows[i]["Amount"] = DBNull.Value;
                        }

                    }
                    else
                    {
                        this.TableTerminals.Rows[i]["Check"] = false;
                        this.TableTerminals.Rows[i]["Amount"] = DBNull.Value;
                    }
                }
                this.SetOnScreenMessage();
            }
            else if (FieldName == "Amount")
            {
                if (ShowNumericKeyBoard)
                {
                    try
                    {
                        FormNumericKeyBoard FormNumericKeyBoard1 = new FormNumericKeyBoard(TableTerminals.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index]["Amount"].ToString(), "თანხა", false);
                        FormNumericKeyBoard1.ShowDialog();
                        if (FormNumericKeyBoard1.OKClick == true)
                        {
                            this.TableTerminals.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index]["Amount"] = FormNumericKeyBoard1.Number;
                            // The card sum becomes the sum of every grid amount, and cash the
                            // remainder, clamped at 0. For example, with a total of 100 and
                            // amounts 60 and 50, card is 110 and cash 0, and the overpay warning
                            // follows. The card radio is checked with IgnoreCheckedChange set so
                            // its handler does not overwrite the amounts just entered.
                            ByCard = this.GridAmountsSum();
                            textBoxByCard.Text = ByCard.ToString();
                            ByCash = LTotalSum - ByCard;
                            if (ByCash < 0)
                            {
                                ByCash = 0;
                                this.IgnoreCheckedChange = true;
                                this.radioButtonByCard.Checked = true;
                                this.IgnoreCheckedChange = false;
                            }
                            this.textBoxByCash.Text = ByCash.ToString();
                            this.CalcTotalSum();
                        }
                    }
                    catch (Exception)
                    {
                        // if something wrong, do nothing none
                    }
                }
            }
            dataTreeGridView1.Refresh();
            GridAmountChanged();
        }


        /// <summary>
        /// Adds the parsed Amount of every row, empty ones included, whereas CalcTotalSum skips
        /// empty rows. An empty table gives 0.
        /// </summary>
        private double GridAmountsSum()
        {
            double AmmountsSum = 0;
            if (TableTerminals.Rows.Count == 0)
            {
                return AmmountsSum;
            }            
            for (int i = 0; i < TableTerminals.Rows.Count; i++)
            {
                AmmountsSum = AmmountsSum + MyORIS_Tools.GetDoubleValue(TableTerminals.Rows[i]["Amount"].ToString(),8);
            }
            return AmmountsSum;
        }

        /// <summary>
        /// Comment picker. A list-fill request searches stored comments by substring. The button
        /// opens the comment dialog and appends each selected comment's text, separated by a space,
        /// to whatever is already typed. Return, Tab and Escape change nothing.
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!this.MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(this.oucComboButtonComment.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString() });
                }
            }
            else if (e.ButtonClicked)
            {
                // გამოიძახებს "ტიპიური კომენტარების" ფორმას   
                FormComments MyFormComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, "", "", "", true);
                if (MyFormComments.ShowDialog() == DialogResult.OK)
                {
                    string[] Ss = MyFormComments.SelectedIDs.Split(',');
                    for (int i = 0; i < Ss.Length; i++)
                    {
                        if (this.oucComboButtonComment.textBox1.Text == "")
                        {
                            // Each selected ID is placed into the lookup filter as text and its
                            // comment text read directly from the comments table.
                            this.oucComboButtonComment.textBox1.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + Ss[i] + "", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                        else
                        {
                            this.oucComboButtonComment.textBox1.Text = this.oucComboButtonComment.textBox1.Text + " " + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + Ss[i] + "", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }
                    // Moves the caret to the end so further typing continues after the appended
                    // comments.
                    this.oucComboButtonComment.textBox1.SelectionStart = this.oucComboButtonComment.textBox1.Text.Length;
                }
            }
            else if (e.PressedKey == Keys.Return)
            {
            }
            else if (e.PressedKey == Keys.Tab)
            {
                return;
            }
            else if (e.PressedKey == Keys.Escape)
            {
                return;
            }
        }

        /// <summary>
        /// Runs after FormClosing, so the grid style and options are already saved. It disposes the
        /// helper objects and drops references to tables and loaded macro objects.
        /// </summary>
        private void FormCashDeskOperationPayment_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyDebitorCreditor.Dispose();
            MyComments.Dispose();
            ListForBrows = null;
            BO_Tools.Dispose();
            LocRM = null;
            VariableManufacturedOA_ItermsID = null;
            VariableManufacturedOA_StockUnitsID = null;
            VariableManufacturedQuantity = null;
            Variable20 = null;
            BO_ManufacturingExecutionOrder.Dispose();
            BO_ManufacturingExecution.Dispose();
            MyPosTerminal = null;
            BO_Transaction.Dispose();
            Table1 = null;
            BO_TransactionLinks.Dispose();
            TableTableRelatedTransactions = null;
            BO_Errors.Dispose();
            InstanceRunMacro = null;
            AssemblyRunMacro = null;
            BO_DPCC.Dispose();
        }

        /// <summary>
        /// Always opens the keypad, whether or not keypad mode is on, starting at "0" when the box
        /// is empty. Entering 0 empties the box, which makes SetOnScreenMessage skip the
        /// received-cash check. For example, 50 received against cash of 45 shows change of 5.
        /// </summary>
        private void textBoxPayedCash_MouseClick(object sender, MouseEventArgs e)
        {
            string CashAmount = "0";
            string TextForDisplay = "მიღებული ნაღდი";
            if (textBoxPayedCash.Text != "")
            {
                CashAmount = textBoxPayedCash.Text;
            }
            FormNumericKeyBoard FormNumericKeyBoard1 = new FormNumericKeyBoard(CashAmount, TextForDisplay, false);
            FormNumericKeyBoard1.ShowDialog();
            if (FormNumericKeyBoard1.OKClick == true)
            {
                if (FormNumericKeyBoard1.Number == "0")
                {
                    textBoxPayedCash.Text = "";
                }
                else
                {
                    textBoxPayedCash.Text = FormNumericKeyBoard1.Number;
                }
                SetOnScreenMessage();
            }
        }

    }
}
