/*
 * A WinForms dialog that creates or edits the name of one DifferentChartOfAccountsType record. The
 * constructor copies the database and the connection that fits its edition, builds the controls,
 * then runs Init, which either starts a new record (UpdateAction 0) or loads one by ID
 * (UpdateAction 1) and fills the name box. The Load handler applies saved UI options, shows any
 * errors logged so far and then creates the dirty tracker, so the OK and FormClosing handlers rely
 * on Load having run. On Save the name is written back and persisted, and the record's ID is left
 * in the public ID field for the caller.
 */
using System;
using System.Data.SqlClient;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Data.SqlServerCe;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;

namespace JaldaDor
{
    public delegate void GetDifferentChartOfAccountsTypeIDEventHandler(object sender, GetDifferentChartOfAccountsTypeIDEventArgs e);
    /// <summary>
    /// Carries a string ID and an OK flag, both fixed at construction and exposed read-only.
    /// </summary>
    public class GetDifferentChartOfAccountsTypeIDEventArgs : EventArgs
    {
        string _ID;
        bool _OKClicked;

        public GetDifferentChartOfAccountsTypeIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        public string IDValue
        {
            get { return _ID; }
        }

        public bool OKClicked
        {
            get { return _OKClicked; }
        }
    }

    public class FormDifferentChartOfAccountsTypesUpdate : Form
    {
        /// <summary>
        /// Holds the record to edit on entry; after a successful Save it holds the saved record's
        /// ID, so callers read it once DialogResult is OK.
        /// </summary>
        public int ID;
        /// <summary>
        /// 0 starts a new record and 1 loads record ID; any other value skips both AddNew and Get
        /// and edits the object as constructed.
        /// </summary>
        public int UpdateAction;

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        ResourceManager LocRM;
        DifferentChartOfAccountsType MyDifferentChartOfAccountsType = new DifferentChartOfAccountsType();

        DataBase ActiveDatabase;

        /// <summary>
        /// Created in the Load handler, so it is null until the form has loaded.
        /// </summary>
        ClassFormDirtyTracker _dirtyTracker;

        bool isDBCompactEdition = false;
        SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;
        DORVOTRO_Interface MyDORVOTRO_Interface;

        private IContainer components;
        private TextBox textBoxName;
        private Label label3;
        private Button buttonClose;
        private Button buttonOK;
        private ToolTip toolTip1;

        public FormDifferentChartOfAccountsTypesUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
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

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            ShowInTaskbar = false;

            // The constructor assigns no owner before this check, so here the dialog is given a
            // taskbar entry.
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }

            // Failures are logged to ActiveDatabase instead of thrown, and the Load handler shows
            // them through ErrorsCount.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name, "", "", 0);
            }
        }

        /// <summary>
        /// On a false return from AddNew or Get, the early exit leaves the name box unfilled and
        /// the wait cursor set; the constructor ignores the result.
        /// </summary>
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            if (UpdateAction == 0)
            {
                Text = "New different chart of accounts type";
            }

            // LocRM is kept because its BaseName is passed to the error display when saving fails.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1, false);

            switch (UpdateAction)
            {
                case 0:
                    if (MyDifferentChartOfAccountsType.AddNew(ActiveDatabase) == false)
                    {
                        return false;
                    }
                    break;
                case 1:
                    if (MyDifferentChartOfAccountsType.Get(ID, ActiveDatabase, true) == false)
                    {
                        return false;
                    }
                    break;
            }

            textBoxName.Text = MyDifferentChartOfAccountsType.Name;

            Cursor.Current = Cursors.Default;
            return true;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            MyDifferentChartOfAccountsType.Name = textBoxName.Text;

            // New records are saved every time; updates are saved only when the tracker reports
            // edits. For example, opening record 5 and pressing Save unchanged skips Update() but
            // still returns OK with ID 5.
            if ((MyDifferentChartOfAccountsType.UpdateAction != ActionTypeENUM.ActionType_Update) ||
                ((MyDifferentChartOfAccountsType.UpdateAction == ActionTypeENUM.ActionType_Update) && (_dirtyTracker.IsDirty == true)))
            {
                if (MyDifferentChartOfAccountsType.Update() == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            // For a new record this picks up the ID the record object holds after Update().
            ID = MyDifferentChartOfAccountsType.ID;
            // Cleared so the FormClosing handler run by Close() does not ask for confirmation.
            _dirtyTracker.IsDirty = false;

            DialogResult = DialogResult.OK;
            Close();

            Cursor.Current = Cursors.Default;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormDifferentChartOfAccountsTypesUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            // Shows errors logged during construction, such as a failed Init.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Created last, after the saved options are applied.
            _dirtyTracker = new ClassFormDirtyTracker(this, "");
        }

        private void FormDifferentChartOfAccountsTypesUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Refusing the prompt cancels the close and also skips saving the form options.
            if (_dirtyTracker.IsDirty == true)
            {
                if (MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, Text, false) == false)
                {
                    e.Cancel = true;
                    return;
                }
            }

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);
            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// KeyPreview is set, so the form sees these keys before the focused control.
        /// </summary>
        private void FormDifferentChartOfAccountsTypesUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
                {
                    Close();
                }
            }

            if (e.KeyCode == Keys.Return)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
                {
                    // The OK handler does not read its sender or event arguments, so passing null
                    // is accepted.
                    buttonOK_Click(null, null);
                }

            }

        }

        private void FormDifferentChartOfAccountsTypesUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyDifferentChartOfAccountsType.Dispose();

            // A forced collection runs only when the database setting is the string "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormDifferentChartOfAccountsTypesUpdate));
            textBoxName = new TextBox();
            label3 = new Label();
            buttonClose = new Button();
            buttonOK = new Button();
            toolTip1 = new ToolTip(components);
            SuspendLayout();
            // 
            // textBoxName
            // 
            textBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBoxName.Location = new Point(109, 12);
            textBoxName.Multiline = true;
            textBoxName.Name = "textBoxName";
            textBoxName.Size = new Size(382, 27);
            textBoxName.TabIndex = 0;
            // 
            // label3
            // 
            label3.Location = new Point(9, 15);
            label3.Name = "label3";
            label3.Size = new Size(94, 26);
            label3.TabIndex = 33;
            label3.Text = "Name";
            label3.TextAlign = ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonClose.Location = new Point(407, 49);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(83, 27);
            buttonClose.TabIndex = 2;
            buttonClose.Text = "Cancel";
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += new EventHandler(buttonClose_Click);
            // 
            // buttonOK
            // 
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.Location = new Point(318, 49);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(90, 27);
            buttonOK.TabIndex = 1;
            buttonOK.Text = "Save";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new EventHandler(buttonOK_Click);
            // 
            // FormDifferentChartOfAccountsTypesUpdate
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(501, 82);
            Controls.Add(textBoxName);
            Controls.Add(label3);
            Controls.Add(buttonClose);
            Controls.Add(buttonOK);
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            MinimumSize = new Size(517, 120);
            Name = "FormDifferentChartOfAccountsTypesUpdate";
            Text = "Different chart of accounts type update";
            FormClosing += new FormClosingEventHandler(FormDifferentChartOfAccountsTypesUpdate_FormClosing);
            FormClosed += new FormClosedEventHandler(FormDifferentChartOfAccountsTypesUpdate_FormClosed);
            Load += new EventHandler(FormDifferentChartOfAccountsTypesUpdate_Load);
            KeyDown += new KeyEventHandler(FormDifferentChartOfAccountsTypesUpdate_KeyDown);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
