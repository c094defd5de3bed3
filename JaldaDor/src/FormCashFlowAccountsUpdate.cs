/*
 * Edits one cash-flow account record, meaning the ledger account it links to and whether it is
 * flagged as a non-money account. The constructor keeps the database and mode, then Init either
 * creates a new record or loads an existing one and shows the linked account's number and name.
 * The combo-button handler lets the user pick the linked account in three ways: a filtered
 * drop-down, a search dialog, or an Enter/Tab lookup of the typed number. Each way updates
 * OA_AccountsID, which Save writes back to the business object. A dirty tracker created on Load
 * decides whether Save writes an edited record and whether closing asks for confirmation.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Resources;
using System.Reflection;
using VELVETRO;
using OA_InterfaceTools;
using OA_InterfaceOptions;
using GalmeBex;
using OA_BusinessObject;


namespace JaldaDor
{
    #region EventArgs

    public delegate void GetCashFlowAccountsIDEventHandler(object sender, GetCashFlowAccountsIDEventArgs e);
    /// <summary>
    /// Event payload pairing a record ID, held as a string, with a flag for whether the dialog was
    /// confirmed; both values are fixed at construction and exposed read-only.
    /// </summary>
    public class GetCashFlowAccountsIDEventArgs : System.EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetCashFlowAccountsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        public string IDValue
        {
            get
            {
                return _ID;
            }
        }

        public bool OKClicked
        {
            get
            {
                return _OKClicked;
            }
        }
    }

    #endregion





    public class FormCashFlowAccountsUpdate : System.Windows.Forms.Form
    {
        #region Public definitions

        /// <summary>
        /// Key of the cash-flow record; read by Init in edit mode, and after a successful Save it
        /// holds the saved record's ID for the caller to read.
        /// </summary>
        public int ID;
        /// <summary>
        /// 0 creates a new record and 1 loads record ID for editing; any other value skips both
        /// branches in Init.
        /// </summary>
        public int UpdateAction;

        #endregion


        #region Private definitions

        /// <summary>
        /// Reused result table for the drop-down lookup; ListFillData refills it by reference on
        /// every list request.
        /// </summary>
        private System.Data.DataTable ListForBrows = new System.Data.DataTable();
        /// <summary>
        /// Key of the currently linked account; 0 means none is chosen, and Save refuses to
        /// continue while it is 0.
        /// </summary>
        private int OA_AccountsID;
        private ResourceManager LocRM;
        private DataBase ActiveDatabase;
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

        private OA_BusinessObject.CashflowAccounts MyCashFlowAccounts = new OA_BusinessObject.CashflowAccounts();
        private OA_BusinessObject.Account MyAccount = new Account();
        /// <summary>
        /// Created in the Load handler rather than the constructor, so Save, FormClosing and the
        /// KeyDown Enter path rely on Load having run first.
        /// </summary>
        private ClassFormDirtyTracker _dirtyTracker;

        private bool isDBCompactEdition;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;

        #endregion


        #region Controll form and functions definitions
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label LabelAccountName;
        private VELVETRO.OUCComboButton oucComboButton1;
        private System.Windows.Forms.CheckBox checkBoxNotMoneyAccount;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;






        #endregion


        #region Contructors and dectructors

        /// <summary>
        /// Keeps only the connection that matches the database edition. Exceptions from Init are
        /// logged through ErrorAdd instead of thrown, so the form still opens; Load later shows any
        /// logged errors. A false return from Init is not checked here.
        /// </summary>
        public FormCashFlowAccountsUpdate(int pUpdateAction, int pID, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            #region  Some global variables

            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;
            #endregion


            InitializeComponent();
            this.ShowInTaskbar = false;
            // No owner has been assigned at this point in construction, so this test takes the
            // first branch and the form is shown in the taskbar.
            if (this.Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }

            try
            {
                Init();
            }
            catch (Exception R)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", R.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }


        /// <summary>
        /// Returns false when the record cannot be created or loaded; the linked-account fields are
        /// then left unfilled.
        /// </summary>
        private bool Init()
        {

            Cursor.Current = Cursors.WaitCursor;


            // Only a new record gets this title; edit mode keeps the designer's title.
            if (UpdateAction == 0)
            {
                this.Text = "New CashFlow account";
            }


            //Fill language depended texts
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1, false);


            #region Prepare
            switch (UpdateAction)
            {
                case 0:
                    if (!MyCashFlowAccounts.AddNew(ActiveDatabase))
                    {
                        return false;
                    }
                    break;
                case 1:
                    if (!MyCashFlowAccounts.GetByID(ID, ActiveDatabase, true))
                    {
                        return false;
                    }
                    break;
            }
            // From either branch, the business object supplies the linked account and the flag;
            // for a new record these are whatever AddNew set.
            OA_AccountsID = MyCashFlowAccounts.OA_AccountsID;
            checkBoxNotMoneyAccount.Checked = MyCashFlowAccounts.NotMoneyAccount;

            // A positive key means an account is linked: its number goes in the text box and its
            // name in the label. Otherwise both are cleared.
            if (OA_AccountsID > 0)
            {
                this.MyAccount.GetByID(OA_AccountsID, ActiveDatabase, true);
                this.LabelAccountName.Text = this.MyAccount.AccountName;
                this.oucComboButton1.textBox1.Text = this.MyAccount.AccountNumber;

            }
            else
            {
                this.LabelAccountName.Text = "";
                this.oucComboButton1.textBox1.Text = "";
            }



            #endregion

            Cursor.Current = Cursors.Default;
            return true;
        }



        /// <summary>
        /// The three cases are tested in order: list refill request, search button click, then
        /// Enter or Tab.
        /// </summary>
        private void oucComboButton1_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {

            if (e.FillComboListValueNeeded == true)
            {

                e.ComboList.Clear();
                // Matches account numbers that start with the typed text or names that contain it,
                // case-insensitively through UPPER, with ╚ as the LIKE escape character. Results
                // are ordered by [Account] and limited to ComboButtonListItemsCount rows. Typing
                // 10 gives Account LIKE N'10%' OR Name LIKE N'%10%'.
                if (this.MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " " + this.MyAccount.IDFieldName + "<>" + this.MyAccount.ID + " AND UPPER([Account]) LIKE N'" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(this.oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(this.oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0) == false)
                {
                    this.MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }


                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // The display text is number and name, and the value is the number. Account
                    // 1010 named Cash appears as "1010 - Cash" with value 1010.
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString());
                }

            }
            else if (e.ButtonClicked == true)
            {
                #region Search button clicked

                // Non-empty text becomes an XML filter preset, so the accounts dialog opens
                // showing numbers that start with it; empty text opens it unfiltered. The current
                // account ID is passed as the starting selection.
                string st = e.ComboBoxValue.Trim();

                FormAccounts MyFormAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, MyDORVOTRO_Interface, this.MyAccount.ID.ToString(), (st == "" ? "" : "<?xml version=\"1.0\"?><MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] Like N'" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(st) + "%' ESCAPE '╚'\" SQL_WHEREManual=\"False\"><Fields><Field FieldName=\"Account\"><CriteriaPart Criteria=\"Start with\" FieldValue=\"" + st + "\" FieldTag=\"\" OrAnd=\"\" /></Field></Fields></MainInfo>"), "", true, true);

                if (MyFormAccounts.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.OA_AccountsID = MyFormAccounts.SelectedID;

                    // A selected ID of 0 from the dialog clears both the number and the name.
                    if (this.OA_AccountsID == 0)
                    {
                        this.oucComboButton1.textBox1.Text = "";
                        this.LabelAccountName.Text = "";
                    }
                    else
                    {
                        this.MyAccount.GetByID(this.OA_AccountsID, this.ActiveDatabase, true);
                        if (this.ActiveDatabase.IsError() == true)
                        {
                            this.MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, this.ActiveDatabase, LocRM.BaseName, true);
                            return;
                        }
                        this.oucComboButton1.textBox1.Text = this.MyAccount.AccountNumber;
                        this.LabelAccountName.Text = this.MyAccount.AccountName;
                    }

                }
                #endregion
            }
            //Pressed Enter
            else if (e.PressedKey == System.Windows.Forms.Keys.Enter || e.PressedKey == System.Windows.Forms.Keys.Tab)
            {

                {
                    // Looks up the account by the exact typed text. On a database error
                    // OA_AccountsID keeps its old value; a lookup that finds nothing yields ID 0
                    // and clears the fields. Focus moves to the checkbox in every case.
                    MyAccount.Get(this.oucComboButton1.textBox1.Text, ActiveDatabase, true);

                    if (ActiveDatabase.IsError() == true)
                    {
                        this.MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, this.ActiveDatabase, LocRM.BaseName, true);
                    }
                    else
                    {
                        OA_AccountsID = this.MyAccount.ID;

                        if (this.OA_AccountsID == 0)
                        {
                            this.LabelAccountName.Text = "";
                            this.oucComboButton1.textBox1.Text = "";
                        }
                        else
                        {
                            this.LabelAccountName.Text = this.MyAccount.AccountName;
                            this.oucComboButton1.textBox1.Text = this.MyAccount.AccountNumber;
                        }
                    }

                    checkBoxNotMoneyAccount.Focus();
                }

            }
        }

        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Resolves the typed number to a key with single quotes doubled. Both connections are
            // passed, and an empty result opens nothing. Otherwise the account editor opens
            // modeless with this form as owner.
            string AccountID = MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account] = '" + this.oucComboButton1.textBox1.Text.Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null);

            if (AccountID != "")
            {
                FormAccountsUpdate MyFormAccountsInput = new FormAccountsUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Update, Int32.Parse(AccountID), 0, ActiveDatabase, this.MyDORVOTRO_Interface, null);
                MyFormAccountsInput.Owner = this;
                MyFormAccountsInput.Show();
            }

        }

        /// <summary>
        /// Requires a linked account, then copies the selection and the flag into the business
        /// object. On failure, the error is shown and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {

            if (OA_AccountsID == 0)
            {
                this.MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", "Account should be specified !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                oucComboButton1.textBox1.Focus();
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            MyCashFlowAccounts.OA_AccountsID = this.OA_AccountsID;
            MyCashFlowAccounts.NotMoneyAccount = checkBoxNotMoneyAccount.Checked;

            // A new record is always written, but an edited one only when the tracker reports
            // changes; a clean edit still closes with DialogResult.OK.
            if ((MyCashFlowAccounts.UpdateAction != ActionTypeENUM.ActionType_Update) || (MyCashFlowAccounts.UpdateAction == ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty == true))
            {
                if (!MyCashFlowAccounts.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            this.ID = MyCashFlowAccounts.ID;
            // Clearing the flag before Close keeps FormClosing from asking for confirmation after
            // a save.
            _dirtyTracker.IsDirty = false;
            this.DialogResult = DialogResult.OK;
            this.Close();
            Cursor.Current = Cursors.Default;
        }


        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }



        #endregion


        #region Control form event functions

        /// <summary>
        /// Restores the saved form options, shows errors accumulated during construction, and
        /// creates the dirty tracker last, after Init has filled the controls.
        /// </summary>
        private void FormCashFlowAccountsUpdate_Load(object sender, System.EventArgs e)
        {
            this.MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, this.MyDORVOTRO_Interface);
            if(this.ActiveDatabase.ErrorsCount() > 0)
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            _dirtyTracker = new ClassFormDirtyTracker(this, "");
        }

        private void FormCashFlowAccountsUpdate_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Unsaved changes trigger a confirmation, and declining cancels the close; otherwise
            // the form options are saved.
            if (_dirtyTracker.IsDirty == true && this.MyVELVETRO_Tools.MessageAreYouSure(this.MyDORVOTRO_Interface, this.Text, false) == false)
            {
                e.Cancel = true;
                return;
            }

            this.MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyDORVOTRO_Interface);
            _dirtyTracker.IsDirty = false;
        }


        /// <summary>
        /// KeyPreview lets the form see keys first. Escape closes and Enter saves, each only when
        /// DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormCashFlowAccountsUpdate_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (this.MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
                {
                    this.Close();
                }
            }

            if (e.KeyCode == Keys.Enter)
            {
                // Enter is excluded while the combo button is active because the combo handler
                // uses Enter for its account lookup.
                if (this.ActiveControl.Name != "oucComboButton1" && this.MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
                {
                    // Null sender and arguments are fine because buttonOK_Click reads neither.
                    this.buttonOK_Click(null, null);
                }
            }
        }



        /// <summary>
        /// Releases the helper and business objects after the form closes; a forced collection runs
        /// only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormCashFlowAccountsUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            ListForBrows = null;

            this.MyVELVETRO_Tools.Dispose();

            this.MyDORVOTRO_Tools.Dispose();

            this.MyCashFlowAccounts.Dispose();

            this.MyAccount.Dispose();


            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }



        #endregion


        #region ControlForm Codes

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which holds the tooltip, before the base form
            // cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring; setting KeyPreview here is what lets the KeyDown
        /// handler see Escape and Enter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCashFlowAccountsUpdate));
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.LabelAccountName = new System.Windows.Forms.Label();
            this.oucComboButton1 = new VELVETRO.OUCComboButton();
            this.checkBoxNotMoneyAccount = new System.Windows.Forms.CheckBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // linkLabel1
            // 
            this.linkLabel1.Location = new System.Drawing.Point(2, 9);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(80, 24);
            this.linkLabel1.TabIndex = 4;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Account";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // LabelAccountName
            // 
            this.LabelAccountName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelAccountName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LabelAccountName.Location = new System.Drawing.Point(228, 9);
            this.LabelAccountName.Name = "LabelAccountName";
            this.LabelAccountName.Size = new System.Drawing.Size(254, 23);
            this.LabelAccountName.TabIndex = 33;
            this.LabelAccountName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // oucComboButton1
            // 
            this.oucComboButton1.BackColor = System.Drawing.Color.White;
            this.oucComboButton1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButton1.Location = new System.Drawing.Point(86, 9);
            this.oucComboButton1.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButton1.Multiline = false;
            this.oucComboButton1.Name = "oucComboButton1";
            this.oucComboButton1.Size = new System.Drawing.Size(136, 23);
            this.oucComboButton1.TabIndex = 0;
            this.oucComboButton1.Tag = "";
            this.oucComboButton1.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButton1_OUCComboButtonChanged);
            // 
            // checkBoxNotMoneyAccount
            // 
            this.checkBoxNotMoneyAccount.AutoSize = true;
            this.checkBoxNotMoneyAccount.Location = new System.Drawing.Point(37, 49);
            this.checkBoxNotMoneyAccount.Name = "checkBoxNotMoneyAccount";
            this.checkBoxNotMoneyAccount.Size = new System.Drawing.Size(119, 17);
            this.checkBoxNotMoneyAccount.TabIndex = 1;
            this.checkBoxNotMoneyAccount.Text = "Not money account";
            this.checkBoxNotMoneyAccount.UseVisualStyleBackColor = true;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.CausesValidation = false;
            this.buttonClose.Location = new System.Drawing.Point(398, 86);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(309, 86);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // FormCashFlowAccountsUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 114);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxNotMoneyAccount);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.LabelAccountName);
            this.Controls.Add(this.oucComboButton1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(500, 152);
            this.Name = "FormCashFlowAccountsUpdate";
            this.Text = "CasFlow account update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCashFlowAccountsUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCashFlowAccountsUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormCashFlowAccountsUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCashFlowAccountsUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        #endregion








    }
}
