/*
 * Runs a dialog that creates or edits one budget record. A caller passes an action code and an ID,
 * shows the form, and after OK reads back the ID of the saved record. The constructor stores the
 * database and runs Init, which creates or loads the Budget object and copies its fields into the
 * controls. Load then fills the split-criteria list and starts the dirty tracker over those filled
 * values. Two combo-button handlers query lookup lists and open picker dialogs for the source of
 * financing and the comment. Saving copies the controls back into the Budget and writes it,
 * closing asks for confirmation only when the tracker reports changes, and FormClosed disposes the
 * helper and business objects.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using OA_InterfaceTools;
using VELVETRO;


namespace JaldaDor
{
   public class FormBudgetUpdate:Form
   {
      #region Variables

      /// <summary>
      /// Helper for translation, settings, messages and form options. It is disposed in FormClosed
      /// along with the other helper and business objects.
      /// </summary>
      private VELVETRO_Tools MyVELVETRO_Tools=new VELVETRO_Tools();
      /// <summary>
      /// Set only in Load, so FormClosing and buttonOK_Click depend on Load having run before they
      /// read IsDirty.
      /// </summary>
      private VELVETRO.ClassFormDirtyTracker _dirtyTracker;

      private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
      /// <summary>
      /// The record being edited. Init fills it through AddNew or Get, and buttonOK_Click writes
      /// the control values back into it before Update.
      /// </summary>
      private Budget MyBudget = new Budget();
      private Currency MyCurrencies = new Currency();
      /// <summary>
      /// Used both for the source-of-financing lookup list and for resolving a typed name to a
      /// record.
      /// </summary>
      private SourceOfFinancing MySourceOfFinancing = new SourceOfFinancing();
      private DataBase ActiveDatabase;
      /// <summary>
      /// Only one of the two connection fields below is set, chosen by this flag in the
      /// constructor. The other stays null.
      /// </summary>
      private Boolean isDBCompactEdition;
      private SqlConnection DBConnection;
      private SqlCeConnection DBCeConnection;

      private DORVOTRO_Interface MyDORVOTRO_Interface;

      /// <summary>
      /// Input ID of the record to load when UpdateAction is 1, and output ID of the saved record
      /// after OK.
      /// </summary>
      public Int32 ID;
      public Int32 UpdateAction;
      private System.Resources.ResourceManager LocRM;
      /// <summary>
      /// Shared result buffer for both lookup handlers. It is passed by reference to ListFillData,
      /// and each handler reads it right after its own call.
      /// </summary>
      DataTable ListForBrows = new DataTable();

      Int32 OA_CurrenciesID;
      /// <summary>
      /// Starts at 0 and is set only by the source-of-financing handler, from a picker choice or a
      /// typed name.
      /// </summary>
      Int32 OA_SourceOfFinancingID;

      private IContainer components;
      private Label label3;
      private Button buttonClose;
      private Button buttonOK;
      private ToolTip toolTip1;
      private OUCComboButton oucComboButtonSourceOfFinancing;
      private Label labelParent;
      private Label label2;
      private DateTimePicker dateTimePickerPeriodStartDate;
      private Label label1;
      private DateTimePicker dateTimePickerPeriodEndDate;
      private CheckBox checkBoxClose;
      private Label label4;
      private Label label5;
      private TextBox textBoxName;
      private Button button1;
      private Label label6;
      private ComboBox comboBoxSplitCriteria;
      private OUCComboButton oucComboButtonComment;
      private OUCComboBox oucComboBox1;
      #endregion

      #region InitUpdate

      /// <summary>
      /// Stores the database and the action before InitializeComponent and Init run, because Init
      /// reads them. ActiveDatabase comes from the caller, and nothing here disposes it.
      /// </summary>
      public FormBudgetUpdate(Int32 pUpdateAction,Int32 pID, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
      {
         isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
         ActiveDatabase = pActiveDatabase;
         UpdateAction = pUpdateAction;
         ID = pID;
         if(isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection; else DBConnection = pActiveDatabase.DBConnection;
         MyDORVOTRO_Interface = pDORVOTRO_Interface;

         InitializeComponent();
         ShowInTaskbar = false;
         if (Owner == null) ShowInTaskbar = true; else ShowInTaskbar = false;

         try
         {
            Init();
         }
         catch (Exception ex)
         {
            // Init failures are logged to ActiveDatabase rather than thrown, so the form still
            // opens. Load then shows the logged errors once ErrorsCount is above zero.
            ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
         }
      }

      /// <summary>
      /// Returns false when the budget cannot be created or loaded. In that case the controls after
      /// the switch keep their designer values.
      /// </summary>
      private Boolean Init()
      {
         Cursor.Current = Cursors.WaitCursor;

         if (UpdateAction == 0) this.Text = "New budget";

         LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1, false);

         switch (UpdateAction)
         {
            // UpdateAction 0 creates a new budget and 1 loads the budget with this ID. Any other
            // value loads nothing.
            case 0: { if (MyBudget.AddNew(ActiveDatabase) == false) return false; break; }
            case 1: { if (MyBudget.Get(ID, ActiveDatabase, true) == false) return false; break; }
         }
         // Both date pickers below display with this one format string.
         String UserDateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyDORVOTRO_Interface, true);

         textBoxName.Text = MyBudget.Name;
         // The source is shown as stored text only. It is not looked up here, so
         // OA_SourceOfFinancingID stays 0 until the source handler sets it.
         oucComboButtonSourceOfFinancing.textBox1.Text = MyBudget.SourceOfFinancing;

         dateTimePickerPeriodStartDate.Value = MyBudget.PeriodStartDate;
         dateTimePickerPeriodStartDate.Format = DateTimePickerFormat.Custom;
         dateTimePickerPeriodStartDate.CustomFormat = UserDateFormat;

         dateTimePickerPeriodEndDate.Value = MyBudget.PeriodEndDate;
         dateTimePickerPeriodEndDate.Format = DateTimePickerFormat.Custom;
         dateTimePickerPeriodEndDate.CustomFormat = UserDateFormat;

         // Item 0 is the first register currency and item 1 the second. The index selection below
         // relies on this order.
         oucComboBox1.comboBox1.Items.Add(new ComboItem(ActiveDatabase.RegisterCurrency + " " + ActiveDatabase.RegisterCurrencyName, ActiveDatabase.RegisterCurrency));
         oucComboBox1.comboBox1.Items.Add(new ComboItem(ActiveDatabase.RegisterCurrency2 + " " + ActiveDatabase.RegisterCurrencyName2, ActiveDatabase.RegisterCurrency2));
         oucComboBox1.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
         // If the budget currency matches neither register currency, nothing is selected and Tag
         // stays null. Saving then leaves MyBudget.Currency as loaded. If both register IDs are
         // equal, the second check wins.
         if (MyBudget.OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
         {
            oucComboBox1.comboBox1.SelectedIndex = 0;
            oucComboBox1.comboBox1.Tag = ActiveDatabase.RegisterCurrency;
         }
         if (MyBudget.OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID2)
         {
            oucComboBox1.comboBox1.SelectedIndex = 1;
            oucComboBox1.comboBox1.Tag = ActiveDatabase.RegisterCurrency2;
         }
         // The designer already creates this control disabled. This keeps it disabled for these
         // two license types, so the currency is the one matched from the loaded budget.
         if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency || ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
         {
            oucComboBox1.Enabled = false;
         }

         checkBoxClose.Checked = MyBudget.Close;
         oucComboButtonComment.textBox1.Text = MyBudget.Comment;


         Cursor.Current = Cursors.Default;
         return true;
      }
      #endregion

      #region Form Event Handler

      /// <summary>
      /// Checks the required field, copies every control into MyBudget, saves, and then closes with
      /// DialogResult.OK. If the save fails, the form stays open with its edits intact.
      /// </summary>
      private void buttonOK_Click(object sender, EventArgs e)
      {
         // Source of financing is required. An empty or blank value marks the field and nothing is
         // saved.
         if (oucComboButtonSourceOfFinancing.textBox1.Text.Trim() == "")
         {
            oucComboButtonSourceOfFinancing.AlarmIsReaqired(true);
            return;
         }

         Cursor.Current = Cursors.WaitCursor;
         MyBudget.Name=textBoxName.Text;
         MyBudget.SourceOfFinancing = oucComboButtonSourceOfFinancing.textBox1.Text;
         MyBudget.PeriodStartDate = dateTimePickerPeriodStartDate.Value;
         MyBudget.PeriodEndDate = dateTimePickerPeriodEndDate.Value;
         // SelectedIndex maps straight to the enum because Load adds the eight entries in enum
         // order. For example, index 3 becomes enum value 3.
         MyBudget.SplitCriteria = (SplitPeiodTypeENUM)comboBoxSplitCriteria.SelectedIndex;
         MyBudget.Close = checkBoxClose.Checked;
         if(oucComboBox1.comboBox1.Tag!=null)
         MyBudget.Currency =MyDORVOTRO_Tools.GetStringValue(oucComboBox1.comboBox1.Tag.ToString());
         MyBudget.Comment = oucComboButtonComment.textBox1.Text;
         
         // An unchanged existing budget is not written again. The dialog still closes with OK and
         // returns the same ID, so callers cannot tell a real save from a no-op edit.
         if (MyBudget.UpdateAction!=ActionTypeENUM.ActionType_Update||(MyBudget.UpdateAction==ActionTypeENUM.ActionType_Update&&_dirtyTracker.IsDirty==true))
            
            if (MyBudget.Update() == false)
            {
               MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
               Cursor.Current = Cursors.Default;
               return;
            }

         // Exposes the saved record's ID to the caller. For a new budget, this is the ID assigned
         // by the save.
         ID = MyBudget.ID;
         // The flag is cleared before Close so FormClosing does not ask the "are you sure"
         // question about changes that were just saved.
         _dirtyTracker.IsDirty = false;

         // DialogResult is set before Close, so a caller using ShowDialog sees OK and can then
         // read ID.
         DialogResult = DialogResult.OK;
         this.Close();

         Cursor.Current = Cursors.Default;
      }

      /// <summary>
      /// Closing this way goes through FormClosing, so unsaved changes still prompt.
      /// </summary>
      private void buttonClose_Click(object sender, EventArgs e)
      {
         this.Close();
      }

      private void FormBudgetUpdate_Load(object sender, EventArgs e)
      {
         // Pairs with SaveFormOptionsInToUI in FormClosing. Both are keyed by this.Name.
         MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

         //Check unshowed errors
         if (ActiveDatabase.ErrorsCount() > 0)
         {
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
         }

         comboBoxSplitCriteria.Items.Clear();
         // Adds eight entries, one for each enum value from 0 to 7. The enum name of each is
         // translated through resources found by the VELVETRO assembly.
         for (int i = 0;i < 8; i++)
         {
            comboBoxSplitCriteria.Items.Add(MyVELVETRO_Tools.TranslateString(((SplitPeiodTypeENUM)i).ToString(), typeof(DataTreeGridView).Assembly, "VELVETRO", MyDORVOTRO_Interface));
         }

         // Must come after the loop. A stored value outside 0 to 7 would make this assignment
         // throw ArgumentOutOfRangeException.
         comboBoxSplitCriteria.SelectedIndex = (Int32)MyBudget.SplitCriteria;

         // The tracker is created only after Init and the split list have filled every control.
         // The loaded values become the baseline, and programmatic filling does not count as a
         // user change.
         _dirtyTracker = new ClassFormDirtyTracker(this, "");
      }

      private void FormBudgetUpdate_FormClosing(object sender, FormClosingEventArgs e)
      {
         // Asks only when something changed. Declining cancels the close and keeps the form open,
         // and the options below are then not saved.
         if (_dirtyTracker.IsDirty == true)
            if (!MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, this.Text, false))
            {
               e.Cancel = true;
               return;
            }
         // Options are saved only when the close goes ahead, not when the user declines.
         MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
         _dirtyTracker.IsDirty = false;
      }

      private void FormBudgetUpdate_KeyDown(object sender, KeyEventArgs e)
      {
         // KeyPreview is set in the designer, so these keys reach the form before the focused
         // control. Enter runs the same path as the Save button.
         if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) this.Close();
         if (e.KeyCode == Keys.Enter && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) buttonOK_Click(null, null);
      }

      /// <summary>
      /// Releases the helper and business objects once the form is gone. ActiveDatabase and its
      /// connections are left untouched.
      /// </summary>
      private void FormBudgetUpdate_FormClosed(object sender, FormClosedEventArgs e)
      {
         ListForBrows = null;

         MyVELVETRO_Tools.Dispose();
         MyDORVOTRO_Tools.Dispose();

         MyBudget.Dispose();
         MyCurrencies.Dispose();
         MySourceOfFinancing.Dispose();
         // A forced collection runs only when the database setting EnableLaunchGCC is "1".
         if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
      }





      #endregion

      #region OucHandlers

      /// <summary>
      /// Handles three kinds of event from the combo button, checked in this order: a request to
      /// fill the drop-down, a click on the button, and Enter or Tab in the text box. Other keys
      /// fall through and do nothing.
      /// </summary>
      private void oucComboButtonSourceOfFinancing_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
      {
         if (e.FillComboListValueNeeded)
         {
            e.ComboList.Clear();
            // Case-insensitive prefix match: both sides are upper-cased and % is appended only
            // after the typed text. Each row holds the display text, the value and the
            // OA_SourceOfFinancingID.
            if (MySourceOfFinancing.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonSourceOfFinancing.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Name]", 0) == false)
            {
               MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
               return;
            }
            // Each row is built as display text, value and ID. For example, a record named Grant
            // with ID 12 becomes "Grant", "Grant", "12".
            for (Int32 i = 0; i < ListForBrows.Rows.Count; i++)
            {
               e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_SourceOfFinancingID"].ToString() });
            }
         }
         else if (e.ButtonClicked)
         {
            // The current ID is passed as a string. It is "0" until a choice has been made.
            FormSourceOfFinancing _Form = new FormSourceOfFinancing(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, OA_SourceOfFinancingID.ToString(), "", "", true);
            if (_Form.ShowDialog() == DialogResult.OK)
            {
               String[] _SelectedIds = _Form.SelectedIDs.Split(',');
               if (_SelectedIds.Length >= 0)
               {
                  // Only the first selected ID is used. The text box then shows that record's Name
                  // read back from OA_SourceOfFinancing.
                  OA_SourceOfFinancingID = Convert.ToInt32(_SelectedIds[0]);
                  // The record's Name is fetched through the shared helper, which is given both
                  // connection types from ActiveDatabase.
                  oucComboButtonSourceOfFinancing.textBox1.Text= MyDORVOTRO_Tools.GetValue("Name", "OA_SourceOfFinancing", "OA_SourceOfFinancingID=" + OA_SourceOfFinancingID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
               }
            }
         }
         else if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
         {
            // Enter or Tab resolves the typed name to an ID. A lookup error resets the ID to 0 and
            // shows a warning.
            MySourceOfFinancing.Get(oucComboButtonSourceOfFinancing.textBox1.Text, ActiveDatabase, false);
            if (ActiveDatabase.IsError())
            {
               MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", MyVELVETRO_Tools.TranslateString("Wrong source of financing is specified!", LocRM, "", ""), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
               OA_SourceOfFinancingID = 0;
               return;
            }
            // buttonOK_Click saves the text box value, not this ID.
            OA_SourceOfFinancingID = MySourceOfFinancing.ID;
            return;
         }
      }

      #endregion

      private void button1_Click(object sender, EventArgs e)
      {
         // Builds the name from the start year, the translated split text, the currency tag and
         // the source. For example, 2024, "Monthly", "EUR" and "Grant" give "2024 [Monthly] EUR
         // Grant". A null tag leaves two spaces in its place.
         textBoxName.Text = dateTimePickerPeriodStartDate.Value.Year + " [" + comboBoxSplitCriteria.Text + "] "+(oucComboBox1.comboBox1.Tag != null ? oucComboBox1.comboBox1.Tag.ToString() :"") +" "+ oucComboButtonSourceOfFinancing.textBox1.Text;
      }

      /// <summary>
      /// Follows the same pattern as the source handler, but has no Enter or Tab branch, so typed
      /// text is never checked against the table.
      /// </summary>
      private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
      {
         if (e.FillComboListValueNeeded)
         {
            e.ComboList.Clear();
            // Substring match on Comment, with % on both sides and no upper-casing. Each row holds
            // only the display text and the value.
            if (MyBudget.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "[Comment] LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonComment.textBox1.Text) + "%' ESCAPE '╚'", "[Comment]", 0) == false)
            {
               MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
               return;
            }
            for (Int32 i = 0; i < ListForBrows.Rows.Count; i++)
            {
               // Rows hold two columns, display text and value. Both are the comment text.
               e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString() });
            }
         }
         else if (e.ButtonClicked)
         {
            // Unlike the source picker, this one is given no current ID.
            FormComments _Form = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, "", "", "", true);
            if (_Form.ShowDialog() == DialogResult.OK)
            {
               String[] _SelectedIds = _Form.SelectedIDs.Split(',');
               // Each selected comment is appended, separated by a space. The first one replaces
               // the text only when the box is empty.
               for (Int32 ind = 0; ind < _SelectedIds.Length; ind++)
               if (oucComboButtonComment.textBox1.Text == "")
               {
                  oucComboButtonComment.textBox1.Text = MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + _SelectedIds[ind], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
               }
               else
               {
                  oucComboButtonComment.textBox1.Text = oucComboButtonComment.textBox1.Text + " " + MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + _SelectedIds[ind], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
               }

               // Moves the caret to the end so typing continues after the appended text.
               oucComboButtonComment.textBox1.SelectionStart = oucComboButtonComment.textBox1.Text.Length;
            }
         }
      }

      #region Designer

      /// <summary>
      /// Disposes the designer components, such as the tooltip. The business objects are released
      /// in FormClosed instead.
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
      /// Builds the layout. It wires Click, OUCComboButtonChanged, Load, KeyDown, FormClosing and
      /// FormClosed to the handlers above, turns on KeyPreview, and creates oucComboBox1 disabled.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new Container();
         ComponentResourceManager resources = new ComponentResourceManager(typeof(FormBudgetUpdate));
         this.label3 = new Label();
         this.buttonClose = new Button();
         this.buttonOK = new Button();
         this.toolTip1 = new ToolTip(this.components);
         this.labelParent = new Label();
         this.label2 = new Label();
         this.dateTimePickerPeriodStartDate = new DateTimePicker();
         this.label1 = new Label();
         this.dateTimePickerPeriodEndDate = new DateTimePicker();
         this.checkBoxClose = new CheckBox();
         this.label4 = new Label();
         this.label5 = new Label();
         this.textBoxName = new TextBox();
         this.button1 = new Button();
         this.label6 = new Label();
         this.comboBoxSplitCriteria = new ComboBox();
         this.oucComboBox1 = new OUCComboBox();
         this.oucComboButtonComment = new OUCComboButton();
         this.oucComboButtonSourceOfFinancing = new OUCComboButton();
         this.SuspendLayout();
         // 
         // label3
         // 
         this.label3.Location = new Point(10, 217);
         this.label3.Name = "label3";
         this.label3.Size = new Size(111, 33);
         this.label3.TabIndex = 33;
         this.label3.Text = "Comment";
         this.label3.TextAlign = ContentAlignment.TopRight;
         // 
         // buttonClose
         // 
         this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.buttonClose.Location = new Point(344, 278);
         this.buttonClose.Name = "buttonClose";
         this.buttonClose.Size = new Size(83, 27);
         this.buttonClose.TabIndex = 10;
         this.buttonClose.Text = "Cancel";
         this.buttonClose.UseVisualStyleBackColor = true;
         this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
         // 
         // buttonOK
         // 
         this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.buttonOK.Location = new Point(237, 278);
         this.buttonOK.Name = "buttonOK";
         this.buttonOK.Size = new Size(108, 27);
         this.buttonOK.TabIndex = 9;
         this.buttonOK.Text = "Save";
         this.buttonOK.UseVisualStyleBackColor = true;
         this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
         // 
         // labelParent
         // 
         this.labelParent.Location = new Point(2, 36);
         this.labelParent.Name = "labelParent";
         this.labelParent.Size = new Size(179, 31);
         this.labelParent.TabIndex = 57;
         this.labelParent.Text = "Source of financing";
         this.labelParent.TextAlign = ContentAlignment.TopRight;
         // 
         // label2
         // 
         this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         this.label2.Location = new Point(5, 64);
         this.label2.Name = "label2";
         this.label2.Size = new Size(279, 31);
         this.label2.TabIndex = 59;
         this.label2.Text = "Period start date";
         this.label2.TextAlign = ContentAlignment.TopRight;
         // 
         // dateTimePickerPeriodStartDate
         // 
         this.dateTimePickerPeriodStartDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.dateTimePickerPeriodStartDate.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         this.dateTimePickerPeriodStartDate.Format = DateTimePickerFormat.Custom;
         this.dateTimePickerPeriodStartDate.Location = new Point(290, 64);
         this.dateTimePickerPeriodStartDate.Name = "dateTimePickerPeriodStartDate";
         this.dateTimePickerPeriodStartDate.Size = new Size(139, 23);
         this.dateTimePickerPeriodStartDate.TabIndex = 2;
         // 
         // label1
         // 
         this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         this.label1.Location = new Point(5, 93);
         this.label1.Name = "label1";
         this.label1.Size = new Size(279, 31);
         this.label1.TabIndex = 61;
         this.label1.Text = "Period end date";
         this.label1.TextAlign = ContentAlignment.TopRight;
         // 
         // dateTimePickerPeriodEndDate
         // 
         this.dateTimePickerPeriodEndDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.dateTimePickerPeriodEndDate.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         this.dateTimePickerPeriodEndDate.Format = DateTimePickerFormat.Custom;
         this.dateTimePickerPeriodEndDate.Location = new Point(290, 93);
         this.dateTimePickerPeriodEndDate.Name = "dateTimePickerPeriodEndDate";
         this.dateTimePickerPeriodEndDate.Size = new Size(139, 23);
         this.dateTimePickerPeriodEndDate.TabIndex = 3;
         // 
         // checkBoxClose
         // 
         this.checkBoxClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.checkBoxClose.Location = new Point(213, 188);
         this.checkBoxClose.Name = "checkBoxClose";
         this.checkBoxClose.Size = new Size(216, 23);
         this.checkBoxClose.TabIndex = 6;
         this.checkBoxClose.Text = "Close";
         this.checkBoxClose.UseVisualStyleBackColor = true;
         // 
         // label4
         // 
         this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         this.label4.Location = new Point(5, 157);
         this.label4.Name = "label4";
         this.label4.Size = new Size(202, 23);
         this.label4.TabIndex = 64;
         this.label4.Text = "Currency";
         this.label4.TextAlign = ContentAlignment.TopRight;
         // 
         // label5
         // 
         this.label5.Location = new Point(10, 9);
         this.label5.Name = "label5";
         this.label5.Size = new Size(111, 23);
         this.label5.TabIndex = 65;
         this.label5.Text = "Name";
         this.label5.TextAlign = ContentAlignment.TopRight;
         // 
         // textBoxName
         // 
         this.textBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         this.textBoxName.Location = new Point(127, 6);
         this.textBoxName.Name = "textBoxName";
         this.textBoxName.Size = new Size(302, 20);
         this.textBoxName.TabIndex = 0;
         // 
         // button1
         // 
         this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
         this.button1.Location = new Point(3, 278);
         this.button1.Name = "button1";
         this.button1.Size = new Size(235, 27);
         this.button1.TabIndex = 8;
         this.button1.Text = "Construct a name";
         this.button1.UseVisualStyleBackColor = true;
         this.button1.Click += new EventHandler(this.button1_Click);
         // 
         // label6
         // 
         this.label6.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         this.label6.Location = new Point(5, 124);
         this.label6.Name = "label6";
         this.label6.Size = new Size(202, 23);
         this.label6.TabIndex = 66;
         this.label6.Text = "Split criteria";
         this.label6.TextAlign = ContentAlignment.TopRight;
         // 
         // comboBoxSplitCriteria
         // 
         this.comboBoxSplitCriteria.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.comboBoxSplitCriteria.DropDownStyle = ComboBoxStyle.DropDownList;
         this.comboBoxSplitCriteria.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         this.comboBoxSplitCriteria.FormattingEnabled = true;
         this.comboBoxSplitCriteria.Location = new Point(213, 122);
         this.comboBoxSplitCriteria.Name = "comboBoxSplitCriteria";
         this.comboBoxSplitCriteria.Size = new Size(216, 24);
         this.comboBoxSplitCriteria.TabIndex = 4;
         // 
         // oucComboBox1
         // 
         this.oucComboBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.oucComboBox1.BackColor = Color.Transparent;
         this.oucComboBox1.BorderStyle = BorderStyle.FixedSingle;
         this.oucComboBox1.Enabled = false;
         this.oucComboBox1.Location = new Point(213, 157);
         this.oucComboBox1.Name = "oucComboBox1";
         this.oucComboBox1.Size = new Size(216, 24);
         this.oucComboBox1.TabIndex = 5;
         // 
         // oucComboButtonComment
         // 
         this.oucComboButtonComment.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
         this.oucComboButtonComment.BackColor = Color.White;
         this.oucComboButtonComment.BorderStyle = BorderStyle.FixedSingle;
         this.oucComboButtonComment.Location = new Point(124, 217);
         this.oucComboButtonComment.Margin = new Padding(0);
         this.oucComboButtonComment.Multiline = true;
         this.oucComboButtonComment.Name = "oucComboButtonComment";
         this.oucComboButtonComment.Size = new Size(302, 58);
         this.oucComboButtonComment.TabIndex = 7;
         this.oucComboButtonComment.Tag = "";
         this.oucComboButtonComment.OUCComboButtonChanged += new OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
         // 
         // oucComboButtonSourceOfFinancing
         // 
         this.oucComboButtonSourceOfFinancing.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         this.oucComboButtonSourceOfFinancing.BackColor = Color.White;
         this.oucComboButtonSourceOfFinancing.BorderStyle = BorderStyle.FixedSingle;
         this.oucComboButtonSourceOfFinancing.Location = new Point(187, 36);
         this.oucComboButtonSourceOfFinancing.Margin = new Padding(0);
         this.oucComboButtonSourceOfFinancing.Multiline = false;
         this.oucComboButtonSourceOfFinancing.Name = "oucComboButtonSourceOfFinancing";
         this.oucComboButtonSourceOfFinancing.Size = new Size(242, 23);
         this.oucComboButtonSourceOfFinancing.TabIndex = 1;
         this.oucComboButtonSourceOfFinancing.Tag = "";
         this.oucComboButtonSourceOfFinancing.OUCComboButtonChanged += new OUCComboButtonEventHandler(this.oucComboButtonSourceOfFinancing_OUCComboButtonChanged);
         // 
         // FormBudgetUpdate
         // 
         this.AutoScaleDimensions = new SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.ClientSize = new Size(438, 311);
         this.Controls.Add(this.oucComboBox1);
         this.Controls.Add(this.oucComboButtonComment);
         this.Controls.Add(this.comboBoxSplitCriteria);
         this.Controls.Add(this.label6);
         this.Controls.Add(this.button1);
         this.Controls.Add(this.textBoxName);
         this.Controls.Add(this.label5);
         this.Controls.Add(this.label4);
         this.Controls.Add(this.checkBoxClose);
         this.Controls.Add(this.label1);
         this.Controls.Add(this.dateTimePickerPeriodEndDate);
         this.Controls.Add(this.label2);
         this.Controls.Add(this.dateTimePickerPeriodStartDate);
         this.Controls.Add(this.oucComboButtonSourceOfFinancing);
         this.Controls.Add(this.labelParent);
         this.Controls.Add(this.label3);
         this.Controls.Add(this.buttonClose);
         this.Controls.Add(this.buttonOK);
         this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
         this.KeyPreview = true;
         this.MinimumSize = new Size(454, 349);
         this.Name = "FormBudgetUpdate";
         this.Text = "Budget update";
         this.FormClosing += new FormClosingEventHandler(this.FormBudgetUpdate_FormClosing);
         this.FormClosed += new FormClosedEventHandler(this.FormBudgetUpdate_FormClosed);
         this.Load += new EventHandler(this.FormBudgetUpdate_Load);
         this.KeyDown += new KeyEventHandler(this.FormBudgetUpdate_KeyDown);
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion
   }
}
