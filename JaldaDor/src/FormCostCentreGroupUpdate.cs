/*
 * Shows a modal dialog that creates or edits one cost centre group: its name and a free-text
 * comment. The constructor picks the connection for the database edition and takes either a group
 * supplied by the caller or one that Init creates or loads. Init then fills the two fields. Load
 * creates the dirty tracker. buttonOK_Click copies the fields back, writes them through Update
 * when needed, and closes with OK. FormClosing asks for confirmation while data is unsaved, and
 * FormClosed releases the helpers. The comment box offers matches from the comments table and a
 * picker dialog whose choices are appended.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

using VELVETRO;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace JaldaDor
{
    public class FormCostCentreGroupUpdate : System.Windows.Forms.Form
    {
        /// <summary>
        /// Public so the caller can read it after ShowDialog. On input it names the group that Init
        /// loads for ActionType_Update.
        /// </summary>
        public int ID;
        /// <summary>
        /// Compared with ActionTypeENUM values cast to int. For a group passed in by the caller,
        /// Init overwrites it with that group's own action.
        /// </summary>
        public int UpdateAction;

        /// <summary>
        /// Set by TranslateForm in Init. buttonOK_Click passes its BaseName when it reports a
        /// failed save.
        /// </summary>
        private System.Resources.ResourceManager LocRM;

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();

        /// <summary>
        /// Supplies the connections, the error log, list limits and the EnableLaunchGCC switch used
        /// throughout the form.
        /// </summary>
        private DataBase ActiveDatabase;
        private CostCentreGroup MyCostCentreGroup = new CostCentreGroup();
        private VELVETRO.ClassFormDirtyTracker _dirtyTracker;

        private bool isDBCompactEdition;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;

        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private Comments MyComments = new Comments();

        private System.Data.DataTable FildsDescriptionForBrows = new System.Data.DataTable();
        /// <summary>
        /// Reused buffer that Comments.ListFillData fills by ref on each request for suggestions.
        /// </summary>
        private System.Data.DataTable ListForBrows = new System.Data.DataTable();

        /// <summary>
        /// Chooses three paths: Init skips creating or loading, Load marks the form dirty, and
        /// FormClosed leaves the object undisposed.
        /// </summary>
        private bool BOCostCentreGroupIsExternal;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxCostCentreGroup;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private VELVETRO.OUCComboButton oucComboButtonComment;

        // UpdateAction
        // 0 - add new
        // 1 - edit

        //--------------------
        // Метод создания формы.
        //--------------------
        public FormCostCentreGroupUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, CostCentreGroup pCostCentreGroup = null)
        {
            // Read first because it decides which of the two connection fields below gets filled.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.ActiveDatabase = pActiveDatabase;

            this.UpdateAction = pUpdateAction;
            //----
            this.ID = pID;

            // Only the connection matching the database edition is kept. The other stays null.
            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }

            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;

            if (pCostCentreGroup != null)
            {
                this.BOCostCentreGroupIsExternal = true;
                this.MyCostCentreGroup = pCostCentreGroup;
            }

            // Must run before Init, which writes into textBoxCostCentreGroup and the comment box
            // created here.
            InitializeComponent();

            this.ShowInTaskbar = false;

            // Shows the dialog in the taskbar only when it has no owner.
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
                //--------------------
                // Код дополнительной инициализации
                //--------------------
                this.Init();
            }
            catch (Exception ex)
            {
                // Errors from Init are only logged in ActiveDatabase. The Load handler shows them
                // when ErrorsCount is above zero.
                this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        //--------------------
        // Метод инициации формы.
        //--------------------
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            if (!this.BOCostCentreGroupIsExternal)
            {
                // Any action other than insert or update leaves the default-constructed group
                // untouched.
                switch (this.UpdateAction)
                {
                    //--------------------
                    case (int)ActionTypeENUM.ActionType_Insert:
                        {
                            // The constructor discards Init's result, so a false return here only
                            // stops the title, translation and field filling below.
                            if (!this.MyCostCentreGroup.AddNew(this.ActiveDatabase))
                            {
                                return false;
                            }
                            break;
                        }
                    //--------------------
                    case (int)ActionTypeENUM.ActionType_Update:
                        {
                            // Loads the group whose key is ID. With ID zero or unknown, the result
                            // depends on Get and is reported through the false return.
                            if (!this.MyCostCentreGroup.Get(this.ID, this.ActiveDatabase, true))
                            {
                                return false;
                            }
                            break;
                        }
                }
            }
            else
            {
                // A group passed in by the caller brings its own UpdateAction, which replaces
                // pUpdateAction. It is neither loaded nor created here.
                this.UpdateAction = (int)this.MyCostCentreGroup.UpdateAction;
            }

            if (this.UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
            {
                this.Text = "New cost centre group";
            }

            // Translates captions and tooltips, then returns the resource manager kept in LocRM.
            this.LocRM = this.MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, this.MyDORVOTRO_Interface, this.toolTip1, false);

            // Filled before Load creates the tracker, so these loaded values are the baseline that
            // later edits are measured against.
            this.textBoxCostCentreGroup.Text = this.MyCostCentreGroup.Name;
            this.oucComboButtonComment.textBox1.Text = this.MyCostCentreGroup.Comment;

            Cursor.Current = Cursors.Default;
            return true;
        }

        //--------------------
        // Метод обработки события "Нажатие на кнопку 'Сохранить'".
        //--------------------
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Copied before the save check, so the object always holds the current text even when
            // Update is skipped.
            this.MyCostCentreGroup.Name = this.textBoxCostCentreGroup.Text;
            this.MyCostCentreGroup.Comment = this.oucComboButtonComment.textBox1.Text;
            //--------------------
            if ((this.MyCostCentreGroup.UpdateAction != ActionTypeENUM.ActionType_Update) || ((this.MyCostCentreGroup.UpdateAction == ActionTypeENUM.ActionType_Update) && this._dirtyTracker.IsDirty))
            {
                if (!this.MyCostCentreGroup.Update())
                {
                    // On failure the dialog stays open and keeps what the user entered.
                    this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, this.LocRM.BaseName, true);

                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            // Read back from the object after saving so the caller sees the group's ID once the
            // dialog returns OK.
            this.ID = this.MyCostCentreGroup.ID;
            // Cleared before Close so that FormClosing does not ask "Are you sure" after a
            // successful save.
            this._dirtyTracker.IsDirty = false;

            // Set before Close, so ShowDialog returns OK to the caller once FormClosing lets the
            // form close.
            this.DialogResult = DialogResult.OK;

            this.Close();

            Cursor.Current = Cursors.Default;
        }

        //--------------------
        // Метод обработки события "Нажатие на кнопку'Отмена'".
        //--------------------
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Leaves DialogResult unset. FormClosing decides whether unsaved edits block the
            // close.
            this.Close();
        }

        //--------------------
        // Метод обработки события "Загрузка формы".
        //--------------------
        private void FormCostCentreGroupUpdate_Load(object sender, EventArgs e)
        {
            // Applies the options stored under this form's Name. FormClosing stores them again.
            this.MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, this.MyDORVOTRO_Interface);

            // Errors logged during construction, for example by Init, are only shown here, once
            // the form is visible.
            if (this.ActiveDatabase.ErrorsCount() > 0)
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            // The tracker is created only on Load, after Init in the constructor has filled both
            // fields. buttonOK_Click and FormClosing read it, so they must not run before Load.
            this._dirtyTracker = new VELVETRO.ClassFormDirtyTracker(this, "");

            if (this.BOCostCentreGroupIsExternal)
            {
                // A group passed in by the caller is marked dirty from the start, so Save always
                // writes it and closing without saving asks for confirmation.
                this._dirtyTracker.IsDirty = true;
            }
        }

        private void FormCostCentreGroupUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While the form is dirty, closing waits for the user to confirm. A refusal cancels
            // the close and keeps the dialog and its data as they are.
            if (this._dirtyTracker.IsDirty && !this.MyVELVETRO_Tools.MessageAreYouSure(this.MyDORVOTRO_Interface, this.Text, false))
            {
                e.Cancel = true;
                return;
            }

            // Form options are saved only once closing is confirmed, never when the user cancels.
            this.MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyDORVOTRO_Interface);

            // Cleared so that a later close of this form does not ask again.
            this._dirtyTracker.IsDirty = false;
        }

        private void FormCostCentreGroupUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees keys before its controls. Escape and Enter act
            // only when DetectFocusOnFormControll returns true.
            if ((e.KeyCode == Keys.Escape) && this.MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                //Cancel
                this.Close();

                return;
            }

            //--------------------
            if ((e.KeyCode == Keys.Enter) && this.MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // Enter runs the same path as the Save button, including the dirty check.
                this.buttonOK_Click(null, null);

                return;
            }
        }

        /// <summary>
        /// Handles two kinds of request from the combo control: filling the suggestion list and
        /// pressing its button. Any other notification is ignored.
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            //--------------------
            // Запрошен список значений для комбобокса.
            if (e.FillComboListValueNeeded)
            {
                //--------------------
                e.ComboList.Clear();

                // Case-insensitive "contains" search. Both sides are upper-cased, and the typed
                // text goes through CorrectForTSQLLike before being placed between the % wildcards
                // with the named ESCAPE character. At most ComboButtonListItemsCount rows are
                // returned, ordered by comment.
                if (!this.MyComments.ListFillData(this.ActiveDatabase, ref this.ListForBrows, this.ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(this.oucComboButtonComment.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
                {
                    // Shows the logged error and leaves the list empty.
                    this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                // Adds one entry for each returned row. An empty result leaves no suggestions.
                for (int i = 0; i < this.ListForBrows.Rows.Count; i++)
                {
                    // The comment text serves as both the value and the display text of each item.
                    e.ComboList.Rows.Add(this.ListForBrows.Rows[i]["Comment"].ToString(),
                                         this.ListForBrows.Rows[i]["Comment"].ToString());
                }

                return;
            }

            //--------------------
            // Нажата кнопка.
            if (e.ButtonClicked)
            {
                //--------------------
                FormComments FormSelect = new FormComments(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, "", "", "", true);
                if (FormSelect.ShowDialog() == DialogResult.OK)
                {
                    // SelectedIDs is a comma-separated list. Each comment is looked up in turn and
                    // joined with a single space, for example text "A" plus comments "B" and "C"
                    // gives "A B C".
                    string[] tmpIDs = FormSelect.SelectedIDs.Split(',');
                    for (int i = 0; i < tmpIDs.Length; i++)
                    {
                        // The first value that goes into an empty box is written without a leading
                        // space.
                        if (this.oucComboButtonComment.textBox1.Text == "")
                        {
                            // Each ID from the split is placed into the condition text as it
                            // stands, and the Comment column of the matching OA_Comments row is
                            // read.
                            this.oucComboButtonComment.textBox1.Text = this.MyDORVOTRO_Tools.GetValue("Comment",
                                                                                                  "OA_Comments",
                                                                                                  "OA_CommentsID=" + tmpIDs[i],
                                                                                                  this.ActiveDatabase.DBCeConnection,
                                                                                                  this.ActiveDatabase.DBConnection,
                                                                                                  this.ActiveDatabase.CommandTimeout);
                        }
                        else
                        {
                            this.oucComboButtonComment.textBox1.Text = this.oucComboButtonComment.textBox1.Text + " " + this.MyDORVOTRO_Tools.GetValue("Comment",
                                                                                                  "OA_Comments",
                                                                                                  "OA_CommentsID=" + tmpIDs[i],
                                                                                                  this.ActiveDatabase.DBCeConnection,
                                                                                                  this.ActiveDatabase.DBConnection,
                                                                                                  this.ActiveDatabase.CommandTimeout);
                        }
                    }

                    // Moves the caret to the end so typing continues after the appended comments.
                    this.oucComboButtonComment.textBox1.SelectionStart = this.oucComboButtonComment.textBox1.Text.Length;
                }

                return;
            }
        }

        /// <summary>
        /// Runs only after FormClosing has allowed the close, so helpers are released once the
        /// dialog is finished with.
        /// </summary>
        private void FormCostCentreGroupUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.FildsDescriptionForBrows = null;
            this.ListForBrows = null;

            // Disposed here, after SaveFormOptionsInToUI in FormClosing has finished using
            // MyVELVETRO_Tools.
            this.MyVELVETRO_Tools.Dispose();
            this.MyDORVOTRO_Tools.Dispose();

            // A group passed in by the caller stays the caller's to dispose.
            if (!this.BOCostCentreGroupIsExternal)
            {
                this.MyCostCentreGroup.Dispose();
            }

            // Always disposed, unlike the group, because the form creates it itself.
            this.MyComments.Dispose();

            // A full collection is forced only when EnableLaunchGCC is "1".
            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// components owns toolTip1, which is released here along with the base form resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the handlers. KeyPreview is set to true here, which the
        /// KeyDown handler relies on, and FormClosing, FormClosed and Load are attached to the
        /// methods above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCostCentreGroupUpdate));
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxCostCentreGroup = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            this.SuspendLayout();
            //
            // label3
            //
            this.label3.Location = new System.Drawing.Point(7, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(221, 23);
            this.label3.TabIndex = 39;
            this.label3.Text = "Comment";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // textBoxCostCentreGroup
            //
            this.textBoxCostCentreGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCostCentreGroup.Location = new System.Drawing.Point(234, 9);
            this.textBoxCostCentreGroup.Name = "textBoxCostCentreGroup";
            this.textBoxCostCentreGroup.Size = new System.Drawing.Size(254, 20);
            this.textBoxCostCentreGroup.TabIndex = 0;
            //
            // label1
            //
            this.label1.Location = new System.Drawing.Point(7, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(221, 23);
            this.label1.TabIndex = 38;
            this.label1.Text = "Cost centre group";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // buttonClose
            //
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(404, 78);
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
            this.buttonOK.Location = new System.Drawing.Point(314, 78);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            //
            // oucComboButtonComment
            //
            this.oucComboButtonComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Location = new System.Drawing.Point(234, 35);
            this.oucComboButtonComment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.Multiline = true;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new System.Drawing.Size(254, 40);
            this.oucComboButtonComment.TabIndex = 1;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            //
            // FormCostCentreGroupUpdate
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 109);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxCostCentreGroup);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(516, 147);
            this.Name = "FormCostCentreGroupUpdate";
            this.Text = "Cost centre group update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCostCentreGroupUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCostCentreGroupUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormCostCentreGroupUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCostCentreGroupUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
