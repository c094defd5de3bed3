/*
 * Creates or edits one line of the capital-and-liability trial balance layout, and the line is
 * either tied to an account or is a labelled grouping. The constructor stores the database and the
 * connection for its edition, builds the controls, and runs Init, which prepares or loads the
 * record and fills the three combo boxes. Load then applies saved window options, shows any errors
 * Init registered, and only afterwards creates the dirty tracker. The combo handlers fill their
 * drop-down lists through the shared ListForBrows table or open picker dialogs, and they keep
 * OA_AccountsID in step with the account box. Save validates the line, copies the fields into the
 * record, writes it when it is new or changed, and exposes ID to the caller; FormClosing asks
 * before discarding changes and FormClosed disposes the helpers.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Reflection;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;

namespace JaldaDor
    {
    /// <summary>
    /// Dialog for one capital-and-liability line of the trial balance layout. The line is either an
    /// account (OA_AccountsID &gt; 0) or a grouping label (OA_AccountsID == 0, text in Comment1).
    /// </summary>
    public class FormTrialBalancePassiveAccountsUpdate : Form
        {
        /// <summary>
        /// Set by TranslateForm in Init; its BaseName is what Save and the account handlers pass to
        /// ShowErrorMessage.
        /// </summary>
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// On edit, this is the record to load; after a save, it holds the saved record's id.
        /// </summary>
        public int ID;
        /// <summary>
        /// 0 creates a new line and 1 edits the line with ID. Any other value loads no record.
        /// </summary>
        public int UpdateAction;
        /// <summary>
        /// 0 means no account is resolved. Init, the picker and the Enter/Tab lookup set it, and
        /// Save's account check reads it.
        /// </summary>
        private int OA_AccountsID;
        /// <summary>
        /// Position of the line in the layout. For a new line it comes from the caller.
        /// </summary>
        private int SequenceNumber;
        // Active Data Base
        private DataBase ActiveDatabase;
        /// <summary>
        /// Shared by all three combo lists and refilled on each request.
        /// </summary>
        private DataTable ListForBrows = new DataTable();
        /// <summary>
        /// These helper objects live as long as the form and are disposed in FormClosed, not in
        /// Dispose.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// The record being created or edited. Save copies the field values into it just before
        /// Update.
        /// </summary>
        private TrialBalancePassiveAccounts MyPassiveTrialBalanceAccounts = new TrialBalancePassiveAccounts();
        /// <summary>
        /// Holds the account currently shown in oucComboButton1; its ID and names feed the list
        /// filter, the picker and Comment1.
        /// </summary>
        private Account MyAccount = new Account();
        private Comments MyComments = new Comments();
        /// <summary>
        /// Created in Load, not in the constructor. Save and FormClosing read it, so they rely on
        /// Load having run first.
        /// </summary>
        private ClassFormDirtyTracker _dirtyTracker;
        /// <summary>
        /// Decides which of the two connection fields below the constructor fills.
        /// </summary>
        private Boolean isDBCompactEdition;
        private SqlConnection  DBConnection;
        private SqlCeConnection DBCeConnection;
        private DORVOTRO_Interface MyORIS_Interface;  
       //--------------------------------------------------------------------------
       public FormTrialBalancePassiveAccountsUpdate(int pUpdateAction ,int pID, DataBase pActiveDatabase,  DORVOTRO_Interface pORIS_Interface, int pSequenceNumber)
          {
          // Only the connection matching the database edition is taken; the other stays null.
          isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

          // The fields are stored before InitializeComponent and Init run, because Init reads
          // UpdateAction, ID and ActiveDatabase.
          ActiveDatabase = pActiveDatabase;
          UpdateAction = pUpdateAction;
          ID = pID;
          SequenceNumber = pSequenceNumber;
          if (isDBCompactEdition)
              DBCeConnection = pActiveDatabase.DBCeConnection;
          else
               DBConnection = pActiveDatabase.DBConnection;

          // Passed to translation, message boxes, option saving and every child dialog opened from
          // here.
          MyORIS_Interface = pORIS_Interface;

          // Must run before Init, which writes into the radio buttons and combo text boxes it
          // creates.
          InitializeComponent();
          // Nothing has set Owner yet inside the constructor, so this check takes the first branch
          // and the form shows in the taskbar.
          if (this.Owner == null)
             ShowInTaskbar = true;
          else
             ShowInTaskbar = false;

          // Because the exception is caught here, construction always completes, even when Init
          // fails partway through.
          try
            {
            // Exceptions are registered on ActiveDatabase instead of being thrown. The Load
            // handler shows them through ErrorsCount.
            Init();
            }
          catch (System.Exception e)
              {
              // Register Error
              ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
              }
          }

       //--------------------------------------------------------------------------
       private Boolean Init()
          {
          // Init restores the default cursor only on its successful path at the end.
          Cursor.Current = Cursors.WaitCursor;
          
          // Set new
          if (UpdateAction == 0)
              {
              // Only new lines get this title; edits keep the designer title set in
              // InitializeComponent.
              this.Text = "New capital and leability";
              }
   
          // Translate
          LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1, false);

          // 0 and 1 are the only values with a case; any other value goes to default and loads
          // nothing.
          switch (UpdateAction)
            {
            // Insert
            case 0:
                // On failure Init returns at once, and the dialog opens with the designer
                // defaults: Account checked and all boxes empty.
                if (!MyPassiveTrialBalanceAccounts.AddNew(ActiveDatabase))
                    return false;
                break;
            case 1:
                // The true argument is passed through unchanged; the record's fields, including
                // SequenceNumber and OA_AccountsID, come from this load.
                if (!MyPassiveTrialBalanceAccounts.GetByID(ID, ActiveDatabase, true))
                    return false;
                // An edited record keeps its stored position; the sequence number passed to the
                // constructor is used only for new lines.
                SequenceNumber = MyPassiveTrialBalanceAccounts.SequenceNumber;
                // An account id of 0 marks a grouping line. On edit the line's kind is locked by
                // disabling the other radio button.
                if (MyPassiveTrialBalanceAccounts.OA_AccountsID == 0)
                {
                    // Setting Checked raises radioButtonGrouping_CheckedChanged, which hides the
                    // account row for grouping lines.
                    radioButtonGrouping.Checked = true;
                    radioButtonAccount.Enabled = false;
                }
                else
                    radioButtonGrouping.Enabled = false;
                // For an account line radioButtonAccount stays checked from the designer, so the
                // account row stays visible.
                break;
            // No record is loaded here, so the field copies below read whatever the unloaded
            // record object holds.
            default:
                break;
            }


          // Working copy of the account id. The combo handlers change it, and Save writes it back
          // to the record.
          OA_AccountsID = MyPassiveTrialBalanceAccounts.OA_AccountsID;
          // These assignments run before Load creates the dirty tracker.
          oucComboButtonComment1.textBox1.Text = MyPassiveTrialBalanceAccounts.Comment1;
          oucComboButtonComment2.textBox1.Text = MyPassiveTrialBalanceAccounts.Comment2;
          
          // Get account
          if (OA_AccountsID > 0)
              {
              // MyAccount also feeds the list filter, which excludes its id, and the picker's
              // starting selection.
              MyAccount.GetByID(OA_AccountsID, ActiveDatabase, true);
              // The box shows the account number, not the id; the Enter/Tab handler resolves a
              // typed number back to an id.
              oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
              }
          else
              oucComboButton1.textBox1.Text = "";

        Cursor.Current = Cursors.Default;         
        return true;
        }
      //---------------------------------------------
       private void buttonOK_Click(object sender, EventArgs e)
           {
            // An account line needs a resolved account id; typed text alone is not enough. A
            // grouping line needs a non-blank Comment1.
            if (radioButtonAccount.Checked && OA_AccountsID == 0)
            {
              // The typed text is not looked up here. A number typed without Enter, Tab or a pick
              // leaves OA_AccountsID unchanged, and it stays 0 if no account was resolved.
              MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", "Account should be specified !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                oucComboButton1.textBox1.Focus();
               return;
            }

            // Trim makes a Comment1 of only spaces count as blank.
            if (radioButtonGrouping.Checked && oucComboButtonComment1.textBox1.Text.Trim() == "")
            {
                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", "Comment1 should be specified !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                oucComboButtonComment1.textBox1.Focus();
                return;
            }
          // The validation returns above run before the wait cursor is set, so they need no cursor
          // reset.
          Cursor.Current = Cursors.WaitCursor;

          // OA_AccountsID is copied whichever radio button is checked.
          MyPassiveTrialBalanceAccounts.OA_AccountsID = OA_AccountsID;
          MyPassiveTrialBalanceAccounts.Comment1 = oucComboButtonComment1.textBox1.Text;
          MyPassiveTrialBalanceAccounts.Comment2 = oucComboButtonComment2.textBox1.Text;
          // For a new line this is the position given to the constructor; for an edit it is the
          // stored position that Init read back.
          MyPassiveTrialBalanceAccounts.SequenceNumber = SequenceNumber;

         // New records are always written. An existing record is written only when the dirty
         // tracker saw a change, so pressing Save on an untouched record closes the dialog without
         // an update.
         if (MyPassiveTrialBalanceAccounts.UpdateAction != ActionTypeENUM.ActionType_Update || (MyPassiveTrialBalanceAccounts.UpdateAction == ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty))
          if (!MyPassiveTrialBalanceAccounts.Update())
            {
              // On a failed write the dialog stays open with its DialogResult unset and the
              // tracker still dirty, so the user can retry or cancel.
              MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
              Cursor.Current = Cursors.Default;
              return;
            }

          // Callers read ID after DialogResult.OK; for a new line this is the id assigned by
          // Update.
          ID = MyPassiveTrialBalanceAccounts.ID;

          // Cleared before Close so that FormClosing does not ask for confirmation after a
          // successful save.
          _dirtyTracker.IsDirty = false;
          // Setting DialogResult before Close lets a ShowDialog caller see OK.
          this.DialogResult = DialogResult.OK;
          this.Close();
          Cursor.Current = Cursors.Default;
          }
      //---------------------------------------------
      private void buttonClose_Click(object sender, EventArgs e)
        {
        // Goes through FormClosing, so unsaved changes still prompt for confirmation.
        this.Close();
        }

     //--------------------------------------------------------------------

      private void oucComboButton1_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
      {
      // Used only in the button branch below.
      string CorrectedFileterValue;
       //--------------------------------------------------------------------------
      if (e.FillComboListValueNeeded)
       {
       // Clear list data
       e.ComboList.Clear();

       // Case-insensitive match on account number prefix or name substring, with ╚ as the LIKE
       // escape character. For example, typing "10" lists accounts whose number starts with "10"
       // or whose name contains "10". Each row shows "Account - Name" and keeps the account number
       // as its value.
       if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " " + MyAccount.IDFieldName + "<>" + MyAccount.ID + " AND UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'" + " OR UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0))
            {
                            // On failure the handler returns after the list was cleared above, so
                            // the drop-down shows no rows.
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
              return;
            }

        // Each row's first column is the display text, for example "101 - Cash", and the second
        // holds the bare account number.
        for (int i = 0; i < ListForBrows.Rows.Count; i++)
           e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString() });
        }
      // button is clicked
      else if (e.ButtonClicked)
        {
        // Trimmed so that a box holding only spaces opens the picker without a filter.
        CorrectedFileterValue = e.ComboBoxValue.Trim();
        // An empty box opens the picker unfiltered. Otherwise it opens with a "Start with"
        // criterion on Account; for example, "101" becomes [Account] Like N'101%'.
        string FilterXML = CorrectedFileterValue == "" ? "" : "<?xml version=\"1.0\"?><MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] Like N'" + MyORIS_Tools.CorrectForTSQLLike(CorrectedFileterValue) + "%' ESCAPE '╚'\" SQL_WHEREManual=\"False\">" +
                                "<Fields><Field FieldName=\"Account\"><CriteriaPart Criteria=\"Start with\" FieldValue=\"" + CorrectedFileterValue + "\" FieldTag=\"\" OrAnd=\"\" /></Field></Fields></MainInfo>";

        // The current account id is passed so the picker can start on it.
        FormAccounts MyFormAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyAccount.ID.ToString(), FilterXML, "", true, true);

        // A cancelled picker leaves OA_AccountsID and both boxes unchanged.
        if (MyFormAccounts.ShowDialog() == DialogResult.OK)
        {
                    // The picker's selection replaces the working id before any lookup runs.
                    OA_AccountsID = MyFormAccounts.SelectedID;

            // A selected id of 0 clears both the account and Comment1.
            if (OA_AccountsID == 0)
               {
                oucComboButton1.textBox1.Text = "";
                oucComboButtonComment1.textBox1.Text = "";
                }
            else
                {
                // Loads the chosen account so that its number and name can be shown; MyAccount
                // then also drives the next list filter.
                MyAccount.GetByID(OA_AccountsID, ActiveDatabase, true);
                if (ActiveDatabase.IsError())
                  {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                    return;
                  }

                oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
                // Picking an account overwrites Comment1 with the account name, so Comment1
                // defaults to the name of the chosen account.
                oucComboButtonComment1.textBox1.Text = MyAccount.AccountName;
                }
           }
        }
      // enter or tab
       else
       if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
          {
            // Enter or Tab resolves the typed text to an account. An unknown number yields id 0,
            // which clears both boxes and so fails the account check on Save.
            MyAccount.Get(oucComboButton1.textBox1.Text, ActiveDatabase, true);
            // On a lookup error OA_AccountsID keeps its previous value and the boxes keep their
            // text.
            if (ActiveDatabase.IsError())
            {
              MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            else
            {
              // Whatever Get left in MyAccount.ID becomes the working id, and the existing comment
              // above describes the 0 case.
              OA_AccountsID = MyAccount.ID;

              if (OA_AccountsID == 0)
              {
                oucComboButtonComment1.textBox1.Text = "";
                oucComboButton1.textBox1.Text = "";
                }
              else
              {
                oucComboButtonComment1.textBox1.Text = MyAccount.AccountName;
                oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
              }
             
            }

             // Focus moves on to Comment1 whether or not the lookup succeeded.
             oucComboButtonComment1.textBox1.Focus();
            }
      }
   
      
     //------------------------------
      private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
              // This local string hides the public ID field inside the handler, so opening an
              // account here never changes the id the dialog reports.
              string  ID;
        
              // An empty result means no account has that number, and nothing is opened. A match
              // opens the account editor in edit mode without blocking this dialog.
              ID = MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account] = '" + this.oucComboButton1.textBox1.Text.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
               // A non-empty result is parsed as an integer id.
               if (ID != "")
                  {
                      // The first argument 1 is the same edit value this dialog uses for
                      // UpdateAction.
                      FormAccountsUpdate MyFormAccountsUpdate = new FormAccountsUpdate(1, Int32.Parse(ID), 0, ActiveDatabase, MyORIS_Interface, null);
                      MyFormAccountsUpdate.Show();
                    }
      }
      
  //---------------------------------------------
  private void FormPassiveTrialBalanceAccountsUpdate_Load(object sender, EventArgs e)
      {
          // Init has already filled the fields when this runs. The tracker created at the end of
          // this handler is the one buttonOK and FormClosing read.
          MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
        // Show if errors present
        if (ActiveDatabase.ErrorsCount() > 0)
          {
              // Any error that Init registered from the constructor's catch is shown here, once
              // the form is about to appear.
              MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
          }

          // Tracker
          _dirtyTracker = new ClassFormDirtyTracker(this, "");

          }


  //-----------------------------------------------
  private void FormPassiveTrialBalanceAccountsUpdate_FormClosing(object sender, FormClosingEventArgs e)
      {
          // The user is asked only when there are unsaved changes. Declining keeps the form open,
          // and window options are then not saved.
          if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text))
          {
              // Cancelling keeps the dialog open with its fields as they are.
              e.Cancel = true;
              return;
          }

          // Reached on every confirmed close, including after a successful save.
          MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
          // Cleared so that a second FormClosing, if one occurs, does not ask again.
          _dirtyTracker.IsDirty = false;
       }
       //--------------------------------------------------------------------------
      private void FormPassiveTrialBalanceAccountsUpdate_KeyDown(object sender, KeyEventArgs e)
      {
       // Esc
          if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
          this.Close();

       // The account box is excluded because Enter there runs its own account lookup. KeyPreview
       // lets the form see the key first, so without this check Enter would save before the
       // account is resolved.
       if (e.KeyCode == Keys.Enter)
       if (this.ActiveControl.Name != "oucComboButton1" && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
        buttonOK_Click(null, null);
 
      }

      /// <summary>
      /// Designer order makes radioButtonAccount the checked default, so the account row starts
      /// visible.
      /// </summary>
      private void radioButtonAccount_CheckedChanged(object sender, EventArgs e)
      {
          // Both radio handlers read radioButtonAccount, so the account row is visible exactly
          // when the line is an account, whichever button raised the event.
          tableLayoutPanelAccount.Visible = radioButtonAccount.Checked;
      }

      /// <summary>
      /// Radio buttons in one group raise CheckedChanged on both the button being unchecked and the
      /// one being checked.
      /// </summary>
      private void radioButtonGrouping_CheckedChanged(object sender, EventArgs e)
      {
          tableLayoutPanelAccount.Visible = radioButtonAccount.Checked;
      }

      /// <summary>
      /// Same structure as the account handler, but it lists comments, not accounts, and the picker
      /// appends text instead of replacing it.
      /// </summary>
      private void oucComboButtonComment1_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
      {
          int i;
          //--------------------------------------------------------------------------
          if (e.FillComboListValueNeeded)
          {
              // Clear list data
              e.ComboList.Clear();

              // Matches the typed text anywhere in the comment, ignoring case. For example, typing
              // "tax" lists comments containing "TAX" in upper case.
              if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonComment1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
              {
                  MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                  return;
              }

              for (i = 0; i < ListForBrows.Rows.Count; i++)
                  e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString() });
          }
          // button is clicked
          else if (e.ButtonClicked)
          {
              // Opened as a dialog; the combo's text changes only when it returns OK.
              FormComments MyFormSelectComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface);

              if (MyFormSelectComments.ShowDialog() == DialogResult.OK)
              {
                  // SelectedIDs is read as a comma-separated list, and each piece is put into the
                  // OA_CommentsID filter as it stands.
                  string[] SelectedIDs = MyFormSelectComments.SelectedIDs.Split(',');

                  for (i = 0; i < SelectedIDs.Length; i++)
                  {
                      // Each selected comment is appended with a space separator, also after any
                      // text already typed. For example, selecting ids "3,7" on an empty box gives
                      // "<comment 3> <comment 7>".
                      if (oucComboButtonComment1.textBox1.Text == "")
                          oucComboButtonComment1.textBox1.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SelectedIDs[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                      else
                          oucComboButtonComment1.textBox1.Text = oucComboButtonComment1.textBox1.Text + " " + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SelectedIDs[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                  }

                  // Places the caret after the appended text.
                  oucComboButtonComment1.textBox1.SelectionStart = oucComboButtonComment1.textBox1.Text.Length;

              }
          }
      }

      /// <summary>
      /// Mirrors the Comment1 handler step for step, but reads and writes oucComboButtonComment2.
      /// </summary>
      private void oucComboButtonComment2_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
      {
          int i;
          //--------------------------------------------------------------------------
          if (e.FillComboListValueNeeded)
          {
              // Clear list data
              e.ComboList.Clear();

              // Case-insensitive substring match, as in the Comment1 list.
              if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonComment2.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
              {
                  MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                  return;
              }

              for (i = 0; i < ListForBrows.Rows.Count; i++)
                  e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString() });
          }
          // button is clicked
          else if (e.ButtonClicked)
          {
              FormComments MyFormSelectComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface);

              if (MyFormSelectComments.ShowDialog() == DialogResult.OK)
              {
                  string[] SelectedIDs = MyFormSelectComments.SelectedIDs.Split(',');

                  for (i = 0; i < SelectedIDs.Length; i++)
                  {
                      // Each selected comment is appended after a space unless the box is empty,
                      // as for Comment1.
                      if (oucComboButtonComment2.textBox1.Text == "")
                          oucComboButtonComment2.textBox1.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SelectedIDs[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                      else
                          oucComboButtonComment2.textBox1.Text = oucComboButtonComment2.textBox1.Text + " " + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SelectedIDs[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                  }

                  // Places the caret after the appended text.
                  oucComboButtonComment2.textBox1.SelectionStart = oucComboButtonComment2.textBox1.Text.Length;
              }
          }
      }

      /// <summary>
      /// Runs after FormClosing has allowed the close, whether it was triggered by Save, Cancel or
      /// Escape.
      /// </summary>
      private void FormTrialBalancePassiveAccountsUpdate_FormClosed(object sender, FormClosedEventArgs e)
      {
          // Releases the helper objects once the form is gone. A forced collection runs only when
          // the EnableLaunchGCC setting is "1".
          ListForBrows = null;
          // The helpers are disposed here rather than in Dispose, so they are released as soon as
          // the window closes.
          MyVELVETRO_Tools.Dispose();
          MyORIS_Tools.Dispose();
          MyPassiveTrialBalanceAccounts.Dispose();
          MyAccount.Dispose();
          MyComments.Dispose();

          // The setting is compared as a string; any value other than "1" skips the collection.
          if (ActiveDatabase.EnableLaunchGCC == "1")
             System.GC.Collect();

      }

      //--------------------------------------------------------------------------
      private System.ComponentModel.IContainer components = null;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.Button buttonClose;
      private System.Windows.Forms.Button buttonOK;
      private System.Windows.Forms.LinkLabel linkLabel1;
      /// <summary>
      /// Holds the account number; the linked id lives in OA_AccountsID.
      /// </summary>
      private VELVETRO.OUCComboButton oucComboButton1;
      private System.Windows.Forms.ToolTip toolTip1;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      /// <summary>
      /// The account row that the radio handlers show and hide.
      /// </summary>
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanelAccount;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.RadioButton radioButtonGrouping;
      private System.Windows.Forms.RadioButton radioButtonAccount;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
      /// <summary>
      /// Multiline box whose text is saved as Comment1; it is required for grouping lines.
      /// </summary>
      private VELVETRO.OUCComboButton oucComboButtonComment1;
      private VELVETRO.OUCComboButton oucComboButtonComment2;

      /// <summary>
      /// Releases only the designer container; the business helpers are disposed in FormClosed.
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
      /// Builds the layout. The account row, Comment1 and Comment2 panels are stacked in
      /// tableLayoutPanel1, radioButtonAccount starts checked so a new line defaults to an account,
      /// and KeyPreview is on so the form's KeyDown sees Enter and Escape first.
      /// </summary>
      private void InitializeComponent()
      {
          this.components = new System.ComponentModel.Container();
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTrialBalancePassiveAccountsUpdate));
          this.label1 = new System.Windows.Forms.Label();
          this.label3 = new System.Windows.Forms.Label();
          this.buttonClose = new System.Windows.Forms.Button();
          this.buttonOK = new System.Windows.Forms.Button();
          this.linkLabel1 = new System.Windows.Forms.LinkLabel();
          this.oucComboButton1 = new VELVETRO.OUCComboButton();
          this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
          this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
          this.groupBox1 = new System.Windows.Forms.GroupBox();
          this.radioButtonGrouping = new System.Windows.Forms.RadioButton();
          this.radioButtonAccount = new System.Windows.Forms.RadioButton();
          this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
          this.oucComboButtonComment1 = new VELVETRO.OUCComboButton();
          this.tableLayoutPanelAccount = new System.Windows.Forms.TableLayoutPanel();
          this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
          this.oucComboButtonComment2 = new VELVETRO.OUCComboButton();
          this.tableLayoutPanel1.SuspendLayout();
          this.groupBox1.SuspendLayout();
          this.tableLayoutPanel2.SuspendLayout();
          this.tableLayoutPanelAccount.SuspendLayout();
          this.tableLayoutPanel3.SuspendLayout();
          this.SuspendLayout();
          // 
          // label1
          // 
          this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
          this.label1.Location = new System.Drawing.Point(3, 16);
          this.label1.Name = "label1";
          this.label1.Size = new System.Drawing.Size(100, 23);
          this.label1.TabIndex = 51;
          this.label1.Text = "Comment2";
          this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
          // 
          // label3
          // 
          this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
          this.label3.Location = new System.Drawing.Point(3, 15);
          this.label3.Name = "label3";
          this.label3.Size = new System.Drawing.Size(100, 23);
          this.label3.TabIndex = 50;
          this.label3.Text = "Comment1";
          this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
          // 
          // buttonClose
          // 
          this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
          this.buttonClose.CausesValidation = false;
          this.buttonClose.Location = new System.Drawing.Point(399, 231);
          this.buttonClose.Name = "buttonClose";
          this.buttonClose.Size = new System.Drawing.Size(83, 27);
          this.buttonClose.TabIndex = 2;
          this.buttonClose.Text = "Cancel";
          this.buttonClose.UseVisualStyleBackColor = true;
          this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
          // 
          // buttonOK
          // 
          this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
          this.buttonOK.Location = new System.Drawing.Point(310, 231);
          this.buttonOK.Name = "buttonOK";
          this.buttonOK.Size = new System.Drawing.Size(90, 27);
          this.buttonOK.TabIndex = 1;
          this.buttonOK.Text = "Save";
          this.buttonOK.UseVisualStyleBackColor = true;
          this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
          // 
          // linkLabel1
          // 
          this.linkLabel1.Anchor = System.Windows.Forms.AnchorStyles.Left;
          this.linkLabel1.Location = new System.Drawing.Point(3, 6);
          this.linkLabel1.Name = "linkLabel1";
          this.linkLabel1.Size = new System.Drawing.Size(80, 24);
          this.linkLabel1.TabIndex = 1;
          this.linkLabel1.TabStop = true;
          this.linkLabel1.Text = "Account";
          this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
          this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
          // 
          // oucComboButton1
          // 
          this.oucComboButton1.Anchor = System.Windows.Forms.AnchorStyles.Left;
          this.oucComboButton1.BackColor = System.Drawing.Color.White;
          this.oucComboButton1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
          this.oucComboButton1.Location = new System.Drawing.Point(86, 6);
          this.oucComboButton1.Margin = new System.Windows.Forms.Padding(0);
          this.oucComboButton1.Multiline = false;
          this.oucComboButton1.Name = "oucComboButton1";
          this.oucComboButton1.Size = new System.Drawing.Size(136, 23);
          this.oucComboButton1.TabIndex = 0;
          this.oucComboButton1.Tag = "";
          this.oucComboButton1.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButton1_OUCComboButtonChanged);
          // 
          // tableLayoutPanel1
          // 
          this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
          this.tableLayoutPanel1.ColumnCount = 1;
          this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
          this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
          this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
          this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanelAccount, 0, 1);
          this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 3);
          this.tableLayoutPanel1.Location = new System.Drawing.Point(7, 12);
          this.tableLayoutPanel1.Name = "tableLayoutPanel1";
          this.tableLayoutPanel1.RowCount = 4;
          this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 82F));
          this.tableLayoutPanel1.Size = new System.Drawing.Size(476, 218);
          this.tableLayoutPanel1.TabIndex = 0;
          this.tableLayoutPanel1.TabStop = true;
          // 
          // groupBox1
          // 
          this.groupBox1.Controls.Add(this.radioButtonGrouping);
          this.groupBox1.Controls.Add(this.radioButtonAccount);
          this.groupBox1.Location = new System.Drawing.Point(3, 3);
          this.groupBox1.Name = "groupBox1";
          this.groupBox1.Size = new System.Drawing.Size(318, 48);
          this.groupBox1.TabIndex = 0;
          this.groupBox1.TabStop = false;
          this.groupBox1.Text = "Type";
          // 
          // radioButtonGrouping
          // 
          this.radioButtonGrouping.AutoSize = true;
          this.radioButtonGrouping.Location = new System.Drawing.Point(180, 19);
          this.radioButtonGrouping.Name = "radioButtonGrouping";
          this.radioButtonGrouping.Size = new System.Drawing.Size(68, 17);
          this.radioButtonGrouping.TabIndex = 1;
          this.radioButtonGrouping.Text = "Grouping";
          this.radioButtonGrouping.UseVisualStyleBackColor = true;
          this.radioButtonGrouping.CheckedChanged += new System.EventHandler(this.radioButtonGrouping_CheckedChanged);
          // 
          // radioButtonAccount
          // 
          this.radioButtonAccount.AutoSize = true;
          this.radioButtonAccount.Checked = true;
          this.radioButtonAccount.Location = new System.Drawing.Point(6, 19);
          this.radioButtonAccount.Name = "radioButtonAccount";
          this.radioButtonAccount.Size = new System.Drawing.Size(65, 17);
          this.radioButtonAccount.TabIndex = 0;
          this.radioButtonAccount.TabStop = true;
          this.radioButtonAccount.Text = "Account";
          this.radioButtonAccount.UseVisualStyleBackColor = true;
          this.radioButtonAccount.CheckedChanged += new System.EventHandler(this.radioButtonAccount_CheckedChanged);
          // 
          // tableLayoutPanel2
          // 
          this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
          this.tableLayoutPanel2.ColumnCount = 2;
          this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
          this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
          this.tableLayoutPanel2.Controls.Add(this.oucComboButtonComment1, 0, 0);
          this.tableLayoutPanel2.Controls.Add(this.label3, 0, 0);
          this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 99);
          this.tableLayoutPanel2.Name = "tableLayoutPanel2";
          this.tableLayoutPanel2.RowCount = 1;
          this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
          this.tableLayoutPanel2.Size = new System.Drawing.Size(470, 54);
          this.tableLayoutPanel2.TabIndex = 2;
          // 
          // oucComboButtonComment1
          // 
          this.oucComboButtonComment1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
          this.oucComboButtonComment1.BackColor = System.Drawing.Color.White;
          this.oucComboButtonComment1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
          this.oucComboButtonComment1.Location = new System.Drawing.Point(106, 0);
          this.oucComboButtonComment1.Margin = new System.Windows.Forms.Padding(0);
          this.oucComboButtonComment1.Multiline = true;
          this.oucComboButtonComment1.Name = "oucComboButtonComment1";
          this.oucComboButtonComment1.Size = new System.Drawing.Size(364, 37);
          this.oucComboButtonComment1.TabIndex = 51;
          this.oucComboButtonComment1.Tag = "";
          this.oucComboButtonComment1.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment1_OUCComboButtonChanged);
          // 
          // tableLayoutPanelAccount
          // 
          this.tableLayoutPanelAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
          this.tableLayoutPanelAccount.ColumnCount = 3;
          this.tableLayoutPanelAccount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
          this.tableLayoutPanelAccount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
          this.tableLayoutPanelAccount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
          this.tableLayoutPanelAccount.Controls.Add(this.linkLabel1, 0, 0);
          this.tableLayoutPanelAccount.Controls.Add(this.oucComboButton1, 1, 0);
          this.tableLayoutPanelAccount.Location = new System.Drawing.Point(3, 57);
          this.tableLayoutPanelAccount.Name = "tableLayoutPanelAccount";
          this.tableLayoutPanelAccount.RowCount = 1;
          this.tableLayoutPanelAccount.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
          this.tableLayoutPanelAccount.Size = new System.Drawing.Size(470, 36);
          this.tableLayoutPanelAccount.TabIndex = 1;
          // 
          // tableLayoutPanel3
          // 
          this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
          this.tableLayoutPanel3.ColumnCount = 2;
          this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
          this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
          this.tableLayoutPanel3.Controls.Add(this.oucComboButtonComment2, 0, 0);
          this.tableLayoutPanel3.Controls.Add(this.label1, 0, 0);
          this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 159);
          this.tableLayoutPanel3.Name = "tableLayoutPanel3";
          this.tableLayoutPanel3.RowCount = 1;
          this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
          this.tableLayoutPanel3.Size = new System.Drawing.Size(470, 55);
          this.tableLayoutPanel3.TabIndex = 3;
          // 
          // oucComboButtonComment2
          // 
          this.oucComboButtonComment2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
          this.oucComboButtonComment2.BackColor = System.Drawing.Color.White;
          this.oucComboButtonComment2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
          this.oucComboButtonComment2.Location = new System.Drawing.Point(106, 0);
          this.oucComboButtonComment2.Margin = new System.Windows.Forms.Padding(0);
          this.oucComboButtonComment2.Multiline = true;
          this.oucComboButtonComment2.Name = "oucComboButtonComment2";
          this.oucComboButtonComment2.Size = new System.Drawing.Size(364, 37);
          this.oucComboButtonComment2.TabIndex = 52;
          this.oucComboButtonComment2.Tag = "";
          this.oucComboButtonComment2.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment2_OUCComboButtonChanged);
          // 
          // FormTrialBalancePassiveAccountsUpdate
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.ClientSize = new System.Drawing.Size(486, 258);
          this.Controls.Add(this.tableLayoutPanel1);
          this.Controls.Add(this.buttonClose);
          this.Controls.Add(this.buttonOK);
          this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
          this.KeyPreview = true;
          this.MinimumSize = new System.Drawing.Size(502, 296);
          this.Name = "FormTrialBalancePassiveAccountsUpdate";
          this.Text = "Capital and liability update";
          this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPassiveTrialBalanceAccountsUpdate_FormClosing);
          this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormTrialBalancePassiveAccountsUpdate_FormClosed);
          this.Load += new System.EventHandler(this.FormPassiveTrialBalanceAccountsUpdate_Load);
          this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPassiveTrialBalanceAccountsUpdate_KeyDown);
          this.tableLayoutPanel1.ResumeLayout(false);
          this.groupBox1.ResumeLayout(false);
          this.groupBox1.PerformLayout();
          this.tableLayoutPanel2.ResumeLayout(false);
          this.tableLayoutPanelAccount.ResumeLayout(false);
          this.tableLayoutPanel3.ResumeLayout(false);
          this.ResumeLayout(false);
      }

      }
  }
