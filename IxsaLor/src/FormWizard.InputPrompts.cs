/*
 * Builds the input controls of a wizard tab page, one per row of WizardVariablesAndTablesForShow.
 * Each Add*Prompt method creates a prompt control in its own array at slot Index and sizes it to
 * the page width. It places the control at yPos, copies the row's prompt text and default value
 * onto it, seeds the row's Value column from DefaultValue and subscribes a change handler.
 * SetLocationSizeAnchor then looks up a saved layout row for the same variable and page in
 * WizardObjectLocationSizeAnchor. When one exists it overrides position, anchor and size, and yPos
 * is left unchanged. Index and yPos are passed by ref, so repeated calls stack controls down the
 * page one pixel apart and fill the arrays in order.
 */
using System;
using System.Windows.Forms;
using VELVETRO;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceTools;
using System.Drawing;
using System.Data;
using OA_InterfaceOptions;
using System.Data.SqlServerCe;

namespace IxsaLor
{
    public partial class FormWizard : Form
    {
         #region Functions
        /// <summary>
        /// Adds a combo-button prompt for row DTIndex, with ObjectName selecting which lookup feeds
        /// it. A first switch picks the constructor flag, the middle steps size and label the
        /// control, and a second switch loads its lookup data through the matching Receive method.
        /// The shared tail then seeds Value, wires the change handler and places the control.
        /// </summary>
        private void AddComboButtonPrompt(int DTIndex, int PageNumber, ref int Index, ref int yPos, string ObjectName)
        {
            // For the twelve names listed below, the fourth constructor argument is false. Every
            // other name, including "ComboButton", "Account" and unknown names, gets true.
            switch (ObjectName)
            {
                case "CostCentre":
                case "Departments":
                case "EmployeeDepartment":
                case "Gender":
                case "StockUnits":
                case "TransactionTypes":
                case "Users":
                case "Manufacturers":
                case "DebitorCreditorGroup":
                case "Comments":
                case "City":
                case "Country":
                    // The Required column is converted with GetBooleanValue, so a text value in
                    // the table decides whether the prompt is marked required.
                    oucComboButtonPrompt[Index] = new OUCComboButtonPrompt(DTIndex, Index, MyORIS_Tools.GetBooleanValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["Required"].ToString()),false,WizardFormAutoScaleMode);
                    break;
                default:
                    oucComboButtonPrompt[Index] = new OUCComboButtonPrompt(DTIndex, Index, MyORIS_Tools.GetBooleanValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["Required"].ToString()), true, WizardFormAutoScaleMode);
                    break;
            }
            // The prompt label uses a bold copy of the form's shared MyFont, so prompts follow the
            // form font but stand out from the input.
            oucComboButtonPrompt[Index].labelPrompt.Font = new Font(MyFont.Name, MyFont.Size, FontStyle.Bold);
            // Width comes from the target tab page, so the page must already have its final width
            // when this runs.
            int       OucWidth = tabControl1.TabPages[PageNumber].Width ; 
            int       OucHeight = oucComboButtonPrompt[Index].Height;
            oucComboButtonPrompt[Index].Size = new System.Drawing.Size(OucWidth, OucHeight);
            oucComboButtonPrompt[Index].Location = new System.Drawing.Point(0,yPos);
            // The control is named after VariableName, which is also the key SetLocationSizeAnchor
            // uses to find a saved layout.
            oucComboButtonPrompt[Index].Name = WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();
            // Applies only when ObjectName is exactly "Comment". The button is widened to the page
            // width less 10 pixels and the label is hidden, so the input takes the full row.
            if (ObjectName == "Comment")
            {
                int       Width  = tabControl1.TabPages[PageNumber].Width - 10;
                int       Height = oucComboButtonPrompt[Index].oucComboButton1.Height;
                oucComboButtonPrompt[Index].oucComboButton1.Size = new System.Drawing.Size(Width, Height);
                oucComboButtonPrompt[Index].labelPrompt.Visible  = false;
            }
            // A generic ComboButton row with no LableFieldNames has no name label to show beside
            // the button. The button is widened to the page width less 10 and anchored left and
            // right, so it stretches with the page.
            if (ObjectName == "ComboButton" && WizardVariablesAndTablesForShow.Rows[DTIndex]["LableFieldNames"].ToString().Trim() == "")
            {
                int Width  = tabControl1.TabPages[PageNumber].Width - 10;
                int Height = oucComboButtonPrompt[Index].oucComboButton1.Height;
                oucComboButtonPrompt[Index].oucComboButton1.Size = new System.Drawing.Size(Width, Height);
                oucComboButtonPrompt[Index].oucComboButton1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            }
            // "Propmpt" is the column name as it exists in the table; renaming it here alone would
            // make the lookup fail.
            oucComboButtonPrompt[Index].labelPrompt.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString();
            // Loads the lookup contents and preselects the default. Most cases pass 0 plus the
            // default as a string. Employee, CostUnit, Item, ItemGroup, ItemsBalances and
            // ComboButton pass the default as the key and an empty string instead. Names with no
            // case, such as "Comment", load nothing.
            switch (ObjectName)
            {
                case "CashflowCategories":
                    ReceiveCashflowCategories(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "CashFlowAccounts":
                    ReceiveCashFlowAccounts(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "Account":
                case "Balances":
                    // Account and Balances share one loader and pass the numeric slot as the
                    // string "0".
                    ReceiveAccount(DTIndex, Index, "0", WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "Banks":
                    ReceiveBank(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "CostCentre":
                    ReceiveCostCentre(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "CostUnit":
                    if (ObjectName == "CostUnit")
                    {
                        // The cost unit prompt is disabled unless either the managerial or the
                        // budget accounting license equals 1. Its data is still loaded below, so a
                        // saved default still shows.
                        if (ActiveDatabase.LicenseManagerialAccounting != 1 && ActiveDatabase.LicenseBudgetAccounting != 1)
                        {
                            oucComboButtonPrompt[Index].Enabled = false;
                        }
                    }
                    // GetIntValue turns the text default into the numeric key, for example "15"
                    // becomes 15.
                    ReceiveCostUnit(DTIndex, Index, MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString()), "", true);
                    break;
                case "Currency":
                        ReceiveCurrency(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "Departments":
                    ReceiveDepartments(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "Employee":
                    ReceiveEmployee(DTIndex, Index, MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString()), "", true);
                    break;
                case "EmployeeDepartment":
                    ReceiveEmployeeDepartment(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "Gender":
                    ReceiveGender(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "DebitorCreditor":
                    ReceiveDebitorCreditor(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "Organization":
                    ReceiveOrganization(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "Person":
                        ReceivePerson(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "StockUnits":
                    ReceiveStockUnits(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "TransactionTypes":
                    ReceiveTransactionTypes(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "Users":
                    ReceiveUsers(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "Vehicles":
                    ReceiveVehicles(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "Comments":
                    ReceiveComments(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "City":
                        ReceiveCity(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "Country":
                    ReceiveCountry(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "CostCentreGroup":
                    ReceiveCostCentreGroup(DTIndex, Index, 0, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), true);
                    break;
                case "Item":
                    ReceiveItem(DTIndex, Index, MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString()), "", true);
                    break;
                case "ItemGroup":
                    ReceiveItemGroup(DTIndex, Index, MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString()), "", true);
                    break;
                case "ItemsBalances":
                    ReceiveItemsBalances(DTIndex, Index, MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString()), "", true);
                    break;
                case "ComboButton":
                    // A generic ComboButton is configured entirely from the row.
                    // TextBoxFieldNames, LableFieldNames, ViewName and IDFieldName name the view
                    // and columns the button reads.
                    ReceivComboButton(DTIndex, Index, WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString(), "", true,
                        WizardVariablesAndTablesForShow.Rows[DTIndex]["TextBoxFieldNames"].ToString(),
                        WizardVariablesAndTablesForShow.Rows[DTIndex]["LableFieldNames"].ToString(),
                        WizardVariablesAndTablesForShow.Rows[DTIndex]["ViewName"].ToString(),
                        WizardVariablesAndTablesForShow.Rows[DTIndex]["IDFieldName"].ToString());
                    break;
            }
            // Default anchoring keeps the prompt at the top and stretches it with the page width.
            // A saved layout may replace this below.
            oucComboButtonPrompt[Index].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // Value is always reset to the DefaultValue text, whatever the Receive call chose, so
            // the row starts matching the default until the handler reports a change.
            WizardVariablesAndTablesForShow.Rows[DTIndex]["Value"] = WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString();
            oucComboButtonPrompt[Index].oucComboButton1.OUCComboButtonChanged += new OUCComboButtonEventHandler(OUCComboButtonEventHandler1);
            // With no prompt text, the label is hidden and the button and name label move to the
            // top. The control shrinks to the button's height, so an unlabeled prompt takes a
            // single row.
            if (oucComboButtonPrompt[Index].labelPrompt.Text == "")
            {
                oucComboButtonPrompt[Index].labelPrompt.Visible = false;
                oucComboButtonPrompt[Index].oucComboButton1.Top = 0;
                oucComboButtonPrompt[Index].labelName.Top      = 0;
                oucComboButtonPrompt[Index].Height              = oucComboButtonPrompt[Index].oucComboButton1.Height;
            }
            // With no saved layout, the next control goes one pixel below this one. A control with
            // a saved layout is flagged instead and does not push later controls down.
            if (!SetLocationSizeAnchor(oucComboButtonPrompt[Index], WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(), PageNumber))
            {
                yPos = yPos + (oucComboButtonPrompt[Index].Height) + 1;
            }
            else
            {
                oucComboButtonPrompt[Index].HasLocationSizeAnchor = true;
            }
            // The control is added to the page only after all sizing, so its final geometry is set
            // before it is shown.
            tabControl1.TabPages[PageNumber].Controls.Add(oucComboButtonPrompt[Index]);
            // Advancing the caller's Index keeps the next prompt from overwriting this array slot.
            Index = Index + 1;
        }
        /// <summary>
        /// Looks up a saved layout for the variable on this page and applies location, anchor and
        /// size in that order, using only the first matching row. It returns false when there is no
        /// row, and the caller then places the control in the normal flow.
        /// </summary>
        private bool SetLocationSizeAnchor(System.Windows.Forms.Control Ctrl, string VariableName, int PageNumber)
        {
            // Single quotes in the name are doubled for the DataTable filter syntax, so
            // "Cust'Name" becomes 'Cust''Name'. The page number is compared as a quoted string.
            DataRow[] MyDataRows = WizardObjectLocationSizeAnchor.Select("[VariableName]='" + VariableName.Trim().Replace("'", "''") + "' AND [PageNumber]='" + PageNumber.ToString() + "'");
            if (MyDataRows.Length == 0)
            {
                return false;
            }
            SetObjectLocaton(Ctrl, MyDataRows);
            SetObjectAnchor(Ctrl, MyDataRows);
            SetObjectSize(Ctrl, MyDataRows);
            return true;
        }
        /// <summary>
        /// Moves the control to the saved x and y, where -1 in either column means the current
        /// coordinate is kept. Example: a control at (0,40) with x=-1 and y=120 moves to (0,120).
        /// </summary>
        private void SetObjectLocaton(System.Windows.Forms.Control Ctrl, DataRow[] DR)
        {
            int LocX = Ctrl.Location.X;
            int LocY = Ctrl.Location.Y;
            // The saved value is parsed again in the assignment below; both parses read the same
            // cell and give the same number.
            if (MyORIS_Tools.GetIntValue(DR[0]["x"].ToString()) != -1)
            {
                LocX = MyORIS_Tools.GetIntValue(DR[0]["x"].ToString());
            }
            if (MyORIS_Tools.GetIntValue(DR[0]["y"].ToString()) != -1)
            {
                LocY = MyORIS_Tools.GetIntValue(DR[0]["y"].ToString());
            }
            // Both can be -1 only if the saved row and the control's current position both hold
            // -1. The control is then left where it is.
            if (LocX == -1 && LocY == -1)
            {
                return;
            }
            Ctrl.Location = new Point(LocX, LocY);
        }
        /// <summary>
        /// Builds the anchor from the Bottom, Left, Right and Top columns of the first row. When
        /// None is true, the result stays AnchorStyles.None and the control does not follow any
        /// edge. Example: Left and Top true, others false, gives Left | Top.
        /// </summary>
        private void SetObjectAnchor(System.Windows.Forms.Control Ctrl, DataRow[] DR)
        {
            // A default-constructed AnchorStyles is None, which is zero, so an all-false row also
            // yields no anchoring.
            AnchorStyles MyAnchor = new AnchorStyles();
            if (!MyORIS_Tools.GetBooleanValue(DR[0]["None"].ToString()))
            {
                if (MyORIS_Tools.GetBooleanValue(DR[0]["Bottom"].ToString()))
                {
                    MyAnchor = AnchorStyles.Bottom;
                }
                if (MyORIS_Tools.GetBooleanValue(DR[0]["Left"].ToString()))
                {
                    // OR-ing into None gives the same flag alone, so both branches just add Left
                    // to whatever was collected so far.
                    MyAnchor = (MyAnchor == AnchorStyles.None ? AnchorStyles.Left : MyAnchor | AnchorStyles.Left);
                }
                if (MyORIS_Tools.GetBooleanValue(DR[0]["Right"].ToString()))
                {
                    MyAnchor = (MyAnchor == AnchorStyles.None ? AnchorStyles.Right : MyAnchor | AnchorStyles.Right);
                }
                if (MyORIS_Tools.GetBooleanValue(DR[0]["Top"].ToString()))
                {
                    MyAnchor = (MyAnchor == AnchorStyles.None ? AnchorStyles.Top : MyAnchor | AnchorStyles.Top);
                }
            }
            // The anchor is assigned even when it is None, replacing the Top, Left, Right default
            // set by the Add methods.
            Ctrl.Anchor = MyAnchor;
        }
        /// <summary>
        /// Applies the saved width and height, with -1 meaning the current dimension is kept. It
        /// returns false only when both end up -1. SetLocationSizeAnchor ignores the result and
        /// reports success once a row was found.
        /// </summary>
        private bool SetObjectSize(System.Windows.Forms.Control Ctrl, DataRow[] DR)
        {
            int Width = Ctrl.Size.Width;
            int Height = Ctrl.Size.Height;
            if (MyORIS_Tools.GetIntValue(DR[0]["Width"].ToString()) != -1)
            {
                Width = MyORIS_Tools.GetIntValue(DR[0]["Width"].ToString());
            }
            if (MyORIS_Tools.GetIntValue(DR[0]["Height"].ToString()) != -1)
            {
                Height = MyORIS_Tools.GetIntValue(DR[0]["Height"].ToString());
            }
            // Example: the control is 300 by 24, Width=-1 and Height=60. It becomes 300 by 60; the
            // early return needs both values to be -1.
            if (Width == -1 && Height == -1)
            {
                return false;
            }
            Ctrl.Size = new Size(Width, Height);
            return true;
        }
        /// <summary>
        /// Adds a numeric text box prompt for row DTIndex and follows the same placement and
        /// Value-seeding steps as the other prompts.
        /// </summary>
        private void AddNumericTextboxPrompt(int DTIndex, int PageNumber, ref int Index, ref int yPos)
        {
            oucNumericTextBoxPrompt[Index] = new OUCNumericTextBoxPrompt(DTIndex, Index, MyORIS_Tools.GetBooleanValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["Required"].ToString()), WizardFormAutoScaleMode);
            int OucWidth = tabControl1.TabPages[PageNumber].Width ; 
            int OucHeight = oucNumericTextBoxPrompt[Index].Height;
            // The calculator button is shown only when the Filter column contains "ShowCalculator"
            // anywhere in its text. Otherwise it is hidden and the numeric box is widened to fill
            // the space, less 5 pixels.
            if (WizardVariablesAndTablesForShow.Rows[DTIndex]["Filter"].ToString().IndexOf("ShowCalculator") == -1)
            {
                oucNumericTextBoxPrompt[Index].oucNumericTextBox1.button1.Visible = false;
                oucNumericTextBoxPrompt[Index].oucNumericTextBox1.numericTextBox1.Width = oucNumericTextBoxPrompt[Index].oucNumericTextBox1.Width - 5;
            }
            oucNumericTextBoxPrompt[Index].labelPrompt.Font = new Font(MyFont.Name, MyFont.Size, FontStyle.Bold);
            oucNumericTextBoxPrompt[Index].Size = new System.Drawing.Size(OucWidth, OucHeight);
            oucNumericTextBoxPrompt[Index].Location = new System.Drawing.Point(0, yPos);
            oucNumericTextBoxPrompt[Index].Name = WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();
            oucNumericTextBoxPrompt[Index].labelPrompt.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString();
            // The default is shown as raw text in the numeric box, and Value gets the same text.
            oucNumericTextBoxPrompt[Index].oucNumericTextBox1.numericTextBox1.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString();
            oucNumericTextBoxPrompt[Index].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            WizardVariablesAndTablesForShow.Rows[DTIndex]["Value"] = WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString();
            oucNumericTextBoxPrompt[Index].oucNumericTextBox1.OUCNumericTextBoxChanged += new OUCNumericTextBoxEventHandler(OUCNumericTextBoxEventHandler1);
            // With an empty prompt, the label is hidden and the control is cut to the numeric
            // box's height.
            if (oucNumericTextBoxPrompt[Index].labelPrompt.Text =="")
            {
                oucNumericTextBoxPrompt[Index].labelPrompt.Visible = false;
                oucNumericTextBoxPrompt[Index].oucNumericTextBox1.Top = 0;
                oucNumericTextBoxPrompt[Index].Height              = oucNumericTextBoxPrompt[Index].oucNumericTextBox1.Height;
            }
            if (!SetLocationSizeAnchor(oucNumericTextBoxPrompt[Index], WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(), PageNumber))
            {
                yPos = yPos + (oucNumericTextBoxPrompt[Index].Height) + 1;
            }
            else
            {
                oucNumericTextBoxPrompt[Index].HasLocationSizeAnchor = true;
            }
            tabControl1.TabPages[PageNumber].Controls.Add(oucNumericTextBoxPrompt[Index]);
            Index = Index + 1;
        }
        /// <summary>
        /// Adds a text box prompt. Sizes gives a line count that enlarges the control, and the last
        /// prompt on a page can stretch to the page bottom.
        /// </summary>
        private void AddTextboxPrompt(int DTIndex, int PageNumber, ref int Index, ref int yPos,string Sizes)
        {
            // Whether this row is the last control on the page is passed into the constructor and
            // checked again further down.
            bool IsLastPage = IsObjectLastOnPage( DTIndex,PageNumber);
            oucTextBoxPrompt[Index] = new OUCTextBoxPrompt(DTIndex, Index, MyORIS_Tools.GetBooleanValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["Required"].ToString()), false, WizardFormAutoScaleMode,IsLastPage);
            int OucWidth = tabControl1.TabPages[PageNumber].Width;
            int OucHeight = oucTextBoxPrompt[Index].Height;
            // A Sizes of 0 or non-numeric text keeps the default height. Otherwise each line
            // beyond the first adds one text box height. Example: a control 40 high with a 20-high
            // box and Sizes "3" becomes 40 + 20 × 2 = 80; Sizes "1" stays 40.
            if (MyORIS_Tools.GetIntValue(Sizes) != 0)
            {
                OucHeight = oucTextBoxPrompt[Index].Height + (oucTextBoxPrompt[Index].oucTextBoxButton1.Height * (MyORIS_Tools.GetIntValue(Sizes) - 1));
                oucTextBoxPrompt[Index].Size = new System.Drawing.Size(OucWidth, OucHeight);
            }
            oucTextBoxPrompt[Index].labelPrompt.Font = new Font(MyFont.Name, MyFont.Size, FontStyle.Bold);
            oucTextBoxPrompt[Index].Size = new System.Drawing.Size(OucWidth, OucHeight);
            oucTextBoxPrompt[Index].Location = new System.Drawing.Point(0, yPos);
            oucTextBoxPrompt[Index].Name = WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();
            oucTextBoxPrompt[Index].labelPrompt.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString();
            oucTextBoxPrompt[Index].oucTextBoxButton1.textBox1.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString();
            // A non-empty Filter turns the field into a masked input. Only its first character is
            // used as the password character, so "*" shows stars.
            if (WizardVariablesAndTablesForShow.Rows[DTIndex]["Filter"].ToString() != "")
            {
                char[] CharArray = WizardVariablesAndTablesForShow.Rows[DTIndex]["Filter"].ToString().ToCharArray();
                oucTextBoxPrompt[Index].oucTextBoxButton1.textBox1.PasswordChar = CharArray[0];
            }
            oucTextBoxPrompt[Index].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            WizardVariablesAndTablesForShow.Rows[DTIndex]["Value"] = WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString();
            oucTextBoxPrompt[Index].oucTextBoxButton1.OUCTextBoxChanged += new OUCTextBoxEventHandler(OUCTextBoxEventHandler1);
            // With no prompt text, the label is hidden and given zero height, and the text box
            // moves to the top. The two heights are then swapped: the box takes the control's
            // height and the control takes the box's old height.
            if (oucTextBoxPrompt[Index].labelPrompt.Text == "")
            {
                oucTextBoxPrompt[Index].labelPrompt.Visible = false;
                oucTextBoxPrompt[Index].labelPrompt.Height  = 0;
                oucTextBoxPrompt[Index].oucTextBoxButton1.Location = new Point(0,0);
                int x = oucTextBoxPrompt[Index].oucTextBoxButton1.Height;
                oucTextBoxPrompt[Index].oucTextBoxButton1.Height = oucTextBoxPrompt[Index].Height;
                oucTextBoxPrompt[Index].Height = x;
            }
            // The last prompt on a page is anchored to all four sides so it grows with the page.
            // Without auto-scaling it is first stretched from its top to the page bottom.
            if (IsObjectLastOnPage(DTIndex, PageNumber))
            {
                if (!WizardFormAutoScaleMode )
                {
                    oucTextBoxPrompt[Index].Size = new System.Drawing.Size(OucWidth,(tabControl1.TabPages[PageNumber].Height - oucTextBoxPrompt[Index].Top));
                }
                oucTextBoxPrompt[Index].Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            }
            // A saved layout applied here replaces the last-on-page stretch and anchoring set just
            // above.
            if (!SetLocationSizeAnchor(oucTextBoxPrompt[Index], WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(), PageNumber))
            {
                yPos = yPos + (oucTextBoxPrompt[Index].Height) + 1;
            }
            else
            {
                oucTextBoxPrompt[Index].HasLocationSizeAnchor = true;
            }
            tabControl1.TabPages[PageNumber].Controls.Add(oucTextBoxPrompt[Index]);
            Index = Index + 1;
        }
        /// <summary>
        /// Adds a date picker prompt. The Filter column chooses between a date-time and a date-only
        /// format, and an empty default seeds Value with the current moment or today's date.
        /// </summary>
        private void AddDateTimePickerPrompt(int DTIndex, int PageNumber, ref int Index, ref int yPos)
        {
            oucDateTimePickerPrompt[Index] = new OUCDateTimePickerPrompt(DTIndex, Index, WizardFormAutoScaleMode);
            int OucWidth = tabControl1.TabPages[PageNumber].Width ; 
            int OucHeight = oucDateTimePickerPrompt[Index].Height;
            oucDateTimePickerPrompt[Index].labelPrompt.Font = new Font(MyFont.Name, MyFont.Size, FontStyle.Bold);
            oucDateTimePickerPrompt[Index].Size = new System.Drawing.Size(OucWidth, OucHeight);
            oucDateTimePickerPrompt[Index].Location = new System.Drawing.Point(0,yPos);
            oucDateTimePickerPrompt[Index].Name = WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();
            oucDateTimePickerPrompt[Index].labelPrompt.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString();
            // The picker starts checked, so a picker that offers a checkbox begins with a value
            // selected.
            oucDateTimePickerPrompt[Index].oucDateTimePicker1.dateTimePicker1.Checked = true;
            WizardVariablesAndTablesForShow.Rows[DTIndex]["Value"]      = WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString();
            string DateFormat;
            // Filter equal to "true" in any letter case selects the date-time format from
            // settings. The given pattern is the fallback when no setting exists.
            if (WizardVariablesAndTablesForShow.Rows[DTIndex]["Filter"].ToString().ToUpper() == "TRUE")
            {
                DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateTimeFormat", "dd.MM.yyyy HH:mm:ss", MyORIS_Interface, true);
                if (WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString().Trim() == "")
                {
                    // An empty default stores the current date and time, in the current culture's
                    // string form, as the row's Value.
                    WizardVariablesAndTablesForShow.Rows[DTIndex]["Value"] = DateTime.Now.ToString();
                }
            }
            else
            {
                // Any other Filter value uses the date-only setting and falls back to the given
                // pattern.
                DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyORIS_Interface, true);
                if (WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString().Trim() == "")
                {
                    WizardVariablesAndTablesForShow.Rows[DTIndex]["Value"] = DateTime.Today.ToString();
                }
            }
            // The picker value is set only when DefaultValue is non-empty, and it is read from the
            // ValueDateTime column. A parse failure is ignored and the picker keeps its initial
            // value.
            try
            {
                if (WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString() != "")
                {
                    oucDateTimePickerPrompt[Index].oucDateTimePicker1.dateTimePicker1.Value = MyORIS_Tools.GetDateTimeValue(DateTime.Parse(WizardVariablesAndTablesForShow.Rows[DTIndex]["ValueDateTime"].ToString()), true);
                }
            }
            catch
            {
            }
            
            // The custom format is set after the value, so it changes only how the date is shown,
            // not which date is selected.
            oucDateTimePickerPrompt[Index].oucDateTimePicker1.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            oucDateTimePickerPrompt[Index].oucDateTimePicker1.dateTimePicker1.CustomFormat = DateFormat;
            oucDateTimePickerPrompt[Index].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            oucDateTimePickerPrompt[Index].oucDateTimePicker1.OUCDateTimePickerChanged += new OUCDateTimePickerEventHandler(OUCDateTimePicker1);
            // An empty prompt hides the label and shrinks the control to the picker's height, as
            // in the other prompt types.
            if (oucDateTimePickerPrompt[Index].labelPrompt.Text == "")
            {
                oucDateTimePickerPrompt[Index].labelPrompt.Visible = false;
                oucDateTimePickerPrompt[Index].oucDateTimePicker1.Top = 0;
                oucDateTimePickerPrompt[Index].Height              = oucDateTimePickerPrompt[Index].oucDateTimePicker1.Height;
            }
            if (!SetLocationSizeAnchor(oucDateTimePickerPrompt[Index], WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(), PageNumber))
            {
                yPos = yPos + (oucDateTimePickerPrompt[Index].Height) + 1;
            }
            else
            {
                oucDateTimePickerPrompt[Index].HasLocationSizeAnchor = true;
            }
            tabControl1.TabPages[PageNumber].Controls.Add(oucDateTimePickerPrompt[Index]);
            Index = Index + 1;
        }
        /// <summary>
        /// Adds a check box prompt. The prompt text is the check box caption, so there is no
        /// separate label to collapse when it is empty.
        /// </summary>
        private void AddCheckBoxPrompt(int DTIndex, int PageNumber, ref int Index, ref int yPos)
        {
            oucCheckBoxPrompt[Index] = new OUCCheckBoxPrompt(DTIndex, Index, WizardFormAutoScaleMode);
            int OucWidth = tabControl1.TabPages[PageNumber].Width ; 
            int OucHeight = oucCheckBoxPrompt[Index].Height;
            // The check box uses MyFont without bold, unlike the separate labels of the other
            // prompt types.
            oucCheckBoxPrompt[Index].checkBox1.Font = MyFont;
            oucCheckBoxPrompt[Index].Size = new System.Drawing.Size(OucWidth, OucHeight);
            oucCheckBoxPrompt[Index].Location = new System.Drawing.Point(0,yPos);
            oucCheckBoxPrompt[Index].Name = WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();
            oucCheckBoxPrompt[Index].checkBox1.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString();
            oucCheckBoxPrompt[Index].checkBox1.Checked = MyORIS_Tools.GetBooleanValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString());
            // Value is stored as a boolean here, not as the default text, so a default such as "1"
            // or "true" gives a Value of true only if GetBooleanValue accepts it.
            WizardVariablesAndTablesForShow.Rows[DTIndex]["Value"] = MyORIS_Tools.GetBooleanValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString());
            oucCheckBoxPrompt[Index].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            oucCheckBoxPrompt[Index].OUCCheckBoxPromptChanged += new OUCCheckBoxPromptEventHandler(OUCCheckBoxPromptEventHandler1);
            // Placement follows the same rule as the other prompts: a saved layout overrides
            // position and keeps yPos unchanged, otherwise the next control goes one pixel below.
            if (!SetLocationSizeAnchor(oucCheckBoxPrompt[Index], WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(), PageNumber))
            {
                yPos = yPos + (oucCheckBoxPrompt[Index].Height) + 1;
            }
            else
            {
                oucCheckBoxPrompt[Index].HasLocationSizeAnchor = true;
            }
            tabControl1.TabPages[PageNumber].Controls.Add(oucCheckBoxPrompt[Index]);
            Index = Index + 1;
        }
        #endregion Functions
    }
}
