/*
 * Lets the user create or edit one stock unit record through a StockUnits business object and
 * build its comment from stored comments. The constructor keeps the passed DataBase and the
 * connection that matches its edition, builds the controls, and then Init either starts a new
 * record (UpdateAction 0) or loads record ID (1) and copies Unit and Comment into the fields. Load
 * creates the dirty tracker that Save and FormClosing rely on. Save writes the fields back, stores
 * the record's ID in the public field and closes with DialogResult.OK; FormClosed disposes the
 * helper objects.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using OA_InterfaceOptions;
using OA_InterfaceTools;
using OA_BusinessObject;

namespace JaldaDor
{
    public delegate void GetStockUnitsIDEventHandler(object sender, GetStockUnitsIDEventArgs e);
    /// <summary>
    /// Event data that pairs an ID, held as a string, with whether OK was clicked; both are set
    /// only by the constructor and are read-only afterwards.
    /// </summary>
    public class GetStockUnitsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetStockUnitsIDEventArgs(string ID, bool OKClicked)
        {
            this._ID = ID;
            this._OKClicked = OKClicked;
        }

        public string IDValue
        {
            get
            {
                return this._ID;
            }
        }

        public bool OKClicked
        {
            get
            {
                return this._OKClicked;
            }
        }

    }


    public class FormStockUnitsUpdate : Form
    {
        /// <summary>
        /// Set by the constructor; after a successful Save it holds MyStockUnits.ID, so a caller
        /// gets the new record's key when the action was an add.
        /// </summary>
        public int ID;
        /// <summary>
        /// 0 calls AddNew and 1 loads record ID in Init; any other value makes neither call before
        /// the fields are filled.
        /// </summary>
        public int UpdateAction;

        private System.Resources.ResourceManager LocRM;
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private OA_BusinessObject.StockUnits MyStockUnits = new OA_BusinessObject.StockUnits();
        private OA_BusinessObject.Comments MyComments = new OA_BusinessObject.Comments();
        private DataBase ActiveDatabase;
        /// <summary>
        /// Reused buffer that MyComments.ListFillData fills for the comment drop-down; it is set to
        /// null in FormClosed.
        /// </summary>
        private System.Data.DataTable ListForBrows = new System.Data.DataTable();
        /// <summary>
        /// Created only in the Load handler, so buttonOK_Click and FormClosing need Load to have
        /// run before they read it.
        /// </summary>
        private VELVETRO.ClassFormDirtyTracker _dirtyTracker;
        private bool isDBCompactEdition;
        private SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        private DORVOTRO_Interface MyORIS_Interface;
        private System.ComponentModel.IContainer components;

        private Label label3;
        private TextBox textBoxUnit;
        private Label label1;
        private Button buttonClose;
        private Button buttonOK;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private ToolTip toolTip1;

        public FormStockUnitsUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {

            // Read first because it decides which of the two connection fields is assigned; the
            // other stays null.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.ActiveDatabase = pActiveDatabase;

            this.UpdateAction = pUpdateAction;
            this.ID = pID;

            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }

            this.MyORIS_Interface = pORIS_Interface;

            // Must run before Init, which writes into textBoxUnit and the comment control.
            InitializeComponent();

            this.ShowInTaskbar = false;
            // The form appears in the taskbar only when no Owner is set at this point.
            if (this.Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }

            // An exception from Init is recorded through ErrorAdd instead of being thrown, so the
            // form still opens and the Load handler reports it because ErrorsCount is above zero.
            try
            {
                Init();
            }
            catch (Exception t_E)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", t_E.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }

        }

        /// <summary>
        /// Returns false as soon as AddNew or Get fails; in that case the fields keep their empty
        /// designer values.
        /// </summary>
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            if (this.UpdateAction == 0)
            {
                this.Text = "New stock unit";
                
            }

            // LocRM is assigned for every action because buttonOK_Click passes its BaseName when
            // showing a save error.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, this.MyORIS_Interface, this.toolTip1, false);

            switch (this.UpdateAction)
            {
                case 0:

                    if (!MyStockUnits.AddNew(ActiveDatabase))
                    {
                        return false;
                    }
                    break;

                case 1:
                    if (!MyStockUnits.Get(this.ID, ActiveDatabase, true))
                    {
                        return false;
                    }
                    break;

            }

            this.textBoxUnit.Text = MyStockUnits.Unit;
            this.oucComboButtonComment.textBox1.Text = MyStockUnits.Comment;
        
            Cursor.Current = Cursors.Default;
            return true;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            MyStockUnits.Unit = this.textBoxUnit.Text;
            MyStockUnits.Comment = this.oucComboButtonComment.textBox1.Text;


            // Update runs when the object is not in update mode, as after AddNew, or when it is
            // and the tracker reports edits. For example, opening an existing unit and pressing
            // Save without changes skips Update but still closes with OK and the same ID.
            if ((MyStockUnits.UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Update) || ((MyStockUnits.UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update) && this._dirtyTracker.IsDirty))
            {

                if (!MyStockUnits.Update())
                {
                    // On failure the form stays open with the user's input, so the save can be
                    // retried.
                    MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }
            
            ID = MyStockUnits.ID;
            // Clearing the flag before Close stops FormClosing from asking for confirmation.
            this._dirtyTracker.IsDirty = false;
            this.DialogResult = DialogResult.OK;
            this.Close();
            Cursor.Current = Cursors.Default;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        private void FormStockUnitsUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, this.MyORIS_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                // Shows errors collected during construction, including any caught around Init.
                MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            // Created only after Init has already filled the fields.
            _dirtyTracker = new VELVETRO.ClassFormDirtyTracker(this, "");
        }

        /// <summary>
        /// Runs for Save, Cancel, Escape and the window's close box; declining the prompt cancels
        /// the close and also skips saving the form options.
        /// </summary>
        private void FormStockUnitsUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty)
            {
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text, false))
                {
                    e.Cancel = true;
                    return;
                }
            }

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyORIS_Interface);

            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// KeyPreview is on, so the form sees these keys before the focused control; both keys act
        /// only when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormStockUnitsUpdate_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Escape)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    this.Close();
                }
            }

            if (e.KeyCode == Keys.Enter)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    // The null arguments are harmless because buttonOK_Click does not read them.
                    buttonOK_Click(null, null);
                }
            }
        }


        private void oucComboButtonComment_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {

            // The control raises this event either to ask for drop-down items or to report a click
            // on its button.
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                // Matches comments that contain the typed text regardless of case: typing "box"
                // gives UPPER([Comment]) LIKE N'%BOX%' after CorrectForTSQLLike, with the ESCAPE
                // clause naming the escape character for LIKE.
                if (!MyComments.ListFillData(this.ActiveDatabase, ref ListForBrows, this.ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonComment.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // The same Comment text fills both columns of each combo row.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString() });
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    FormComments frm = new FormComments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyORIS_Interface, "", "", "", true);

                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // SelectedIDs is a comma-separated list; each ID's comment is looked up
                        // and joined with single spaces, so IDs "4,9" on an empty box give "text4
                        // text9", and a non-empty box gets both appended.
                        string[] t_IDs = frm.SelectedIDs.Split(',');
                        for (int i = 0; i < t_IDs.Length; i++)
                        {
                            if (oucComboButtonComment.textBox1.Text == "")
                            {
                                oucComboButtonComment.textBox1.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + t_IDs[i], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, (System.Data.SqlServerCe.SqlCeTransaction)null, (SqlTransaction)null);
                            }
                            else
                            {
                                oucComboButtonComment.textBox1.Text = oucComboButtonComment.textBox1.Text + " " + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + t_IDs[i], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, (System.Data.SqlServerCe.SqlCeTransaction)null, (SqlTransaction)null);
                            }
                        }
                        // Places the caret after the appended text.
                        this.oucComboButtonComment.textBox1.SelectionStart = this.oucComboButtonComment.textBox1.Text.Length;
                    }
                }
            }
        }

        /// <summary>
        /// Runs after closing has completed; it disposes the helper business objects, and it calls
        /// GC.Collect only when EnableLaunchGCC is the string "1".
        /// </summary>
        private void FormStockUnitsUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.ListForBrows = null;

            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyStockUnits.Dispose();
            MyComments.Dispose();

            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns toolTip1.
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
        /// Designer layout: Save and Cancel are wired to their handlers, KeyPreview routes keys to
        /// the form, and the Load, closing and key handlers are attached.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStockUnitsUpdate));
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxUnit = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 23);
            this.label3.TabIndex = 33;
            this.label3.Text = "Comment";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxUnit
            // 
            this.textBoxUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxUnit.Location = new System.Drawing.Point(116, 13);
            this.textBoxUnit.Name = "textBoxUnit";
            this.textBoxUnit.Size = new System.Drawing.Size(188, 20);
            this.textBoxUnit.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 31;
            this.label1.Text = "Unit";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(222, 88);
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
            this.buttonOK.Location = new System.Drawing.Point(116, 88);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(107, 27);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // oucComboButtonComment
            // 
            this.oucComboButtonComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Location = new System.Drawing.Point(116, 42);
            this.oucComboButtonComment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.Multiline = true;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new System.Drawing.Size(188, 40);
            this.oucComboButtonComment.TabIndex = 1;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            // 
            // FormStockUnitsUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(316, 125);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxUnit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(332, 163);
            this.Name = "FormStockUnitsUpdate";
            this.Text = "Stock unit update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormStockUnitsUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormStockUnitsUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormStockUnitsUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormStockUnitsUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
