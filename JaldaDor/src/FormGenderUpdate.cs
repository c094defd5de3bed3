using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;

namespace JaldaDor
{
    /// <summary>
    /// Class - Building UI for state of function Update: Add or Edit;
    /// </summary>
    public partial class FormGenderUpdate : Form
    {
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private OA_BusinessObject.Gender MyGender = new OA_BusinessObject.Gender();

        public int ID;                  // ID
        public int UpdateAction;        // Action: Add, Edit

        private System.Resources.ResourceManager LocRM;
        private DataBase ActiveDatabase;
        private ClassFormDirtyTracker _dirtyTracker;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;

        public FormGenderUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            ShowInTaskbar = Owner == null;

            // Errors from Init are recorded in ActiveDatabase; Load shows them.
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
        /// Function - Forms initializations
        /// </summary>
        private Boolean Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1, false);

            switch (UpdateAction)
            {
                case ((int)GalmeBex.ActionTypeENUM.ActionType_Insert):
                    if (!MyGender.AddNew(ActiveDatabase)) { return false; }
                    break;
                case ((int)GalmeBex.ActionTypeENUM.ActionType_Update):
                    if (!MyGender.Get(ID, ActiveDatabase, true)) { return false; }
                    break;
            }

            if (UpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                Text = "New gender";
            }

            textBoxName.Text = MyGender.Name;
            textBoxCode.Text = MyGender.Code.ToString();

            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Event - Save, Update user`s values in DB
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            MyGender.Name = textBoxName.Text;
            MyGender.Code = MyDORVOTRO_Tools.GetIntValue(textBoxCode.Text);

            // Add always saves, while Edit calls Update only when the dirty tracker has recorded a change.
            if (MyGender.UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Update || _dirtyTracker.IsDirty)
            {
                if (!MyGender.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            // The caller reads ID after DialogResult.OK, which matters after an Add.
            ID = MyGender.ID;

            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;
            Close();

            Cursor.Current = Cursors.Default;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormGenderUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Created after Init has filled the controls, so the loaded values do not count as changes.
            _dirtyTracker = new ClassFormDirtyTracker(this, "");
        }

        private void FormGenderUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            /* Check If User Wants To Quit */
            if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, Text, false))
            {
                e.Cancel = true;
                return;
            }

            /* Save form position */
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);

            _dirtyTracker.IsDirty = false;
        }

        private void FormGenderUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            /* Escape-Close form */
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                Close();
            }

            if (e.KeyCode == Keys.Return && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                buttonOK_Click(null, null);
            }
        }

        private void FormGenderUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            /* Global Dispose */
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyGender.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                /* Collect garbage */
                GC.Collect();
            }
        }
    }
}
