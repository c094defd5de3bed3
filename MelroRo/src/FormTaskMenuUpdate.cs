/*
 * Edits a single task-menu record in a dialog. The constructor stores the database and the
 * requested action, and Init creates or loads the TaskMenu record, loads the grouping styles and
 * copies the record into the controls. Which tab is selected decides the target the menu item is
 * saved with: a form in a DLL, a macro, a view or a grouping style. Save copies the controls back
 * through SetProperties and calls Update. Closing uses the dirty tracker built in the Load
 * handler. The parent is picked through the combo button and loaded into a second TaskMenu
 * instance. A view update macro can be created and opened in an editor loaded by reflection.
 */
using System;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Drawing;

namespace MelroRo
{   
    public partial class FormTaskMenuUpdate : Form
    {
        /// <summary>
        /// Record ID passed in by the caller; after a successful save it is replaced by the saved
        /// record's ID, so the caller can read it once the dialog returns OK.
        /// </summary>
        public int ID;
        /// <summary>
        /// Starts as the parent passed in; GetRecordByParent replaces it when another parent is
        /// chosen, and SetProperties writes it to the record only when the record is editable.
        /// </summary>
        public int ParentID = -1;
        /// <summary>
        /// 0 creates a new record under ParentID and changes the title; 1 and 2 both load the
        /// existing record by ID.
        /// </summary>
        public int UpdateAction;
        
        /// <summary>
        /// Set by TranslateForm in Init; its BaseName is passed to error messages in buttonOK_Click
        /// and GetRecordByParent.
        /// </summary>
        ResourceManager LocRM;
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();

        /// <summary>
        /// The record being edited; MyParentTaskMenu below is a separate instance used only to look
        /// up parents, so loading a parent never overwrites the edited record.
        /// </summary>
        TaskMenu MyTaskMenu = new TaskMenu();
        /// <summary>
        /// Used both to list macros in comboBoxMacro_DropDown and to add the view update macro in
        /// CreateMacro.
        /// </summary>
        Macros MyMacros = new Macros();
        Tools MyTools = new Tools();
        TaskMenu MyParentTaskMenu = new TaskMenu();

        DataBase ActiveDatabase;
        ClassFormDirtyTracker _dirtyTracker;

        /// <summary>
        /// Decides which of the two connection fields the constructor fills; the other stays null.
        /// </summary>
        bool isDBCompactEdition;
        SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;
        ORIS_Interface MyORIS_Interface;

        /// <summary>
        /// Reused buffer that ListFillData fills with parent suggestions for the combo button.
        /// </summary>
        DataTable ListForBrows = new DataTable();
        /// <summary>
        /// Grouping style chosen for the record; set from the record in GetProperties and from the
        /// grouping combo, and written back only by SetProperties.
        /// </summary>
        int OA_StylesID = 0;
        /// <summary>
        /// Rows of OA_Styles with StyleType 6 sorted by TableName; the grouping combo items are
        /// added in this row order, so its SelectedIndex is used directly as a row index here.
        /// </summary>
        DataTable StylesDT = new DataTable();

        /// <summary>
        /// Stays false until the Load handler ends, so that checking checkBoxCreateMacro while
        /// GetProperties fills the controls does not create a macro.
        /// </summary>
        bool ForAlreadyActiveted = false;

        public FormTaskMenuUpdate(int pUpdateAction, int pID, int pParentID, DataBase pActiveDatabase, ORIS_Interface pORIS_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            ParentID = pParentID;
            UpdateAction = pUpdateAction;
            ID = pID;
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyORIS_Interface = pORIS_Interface;

            // Controls must exist before Init, because Init and GetProperties write to them.
            InitializeComponent();
            this.ShowInTaskbar = false;

            // If Init reports failure, the form closes itself and the constructor stops.
            if (Init() == false)
            {
                this.Close();
                return;
            }
        }

        bool Init()
        {
            // The wait cursor is reset to the default at the end of Init.
            Cursor.Current = Cursors.WaitCursor;
            if (UpdateAction == 0)
            {
                this.Text = "New task menu";
            }

            // Translation runs before the record is loaded, so the texts written later by
            // GetProperties are not touched by it.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, (Form)this, MyORIS_Interface, toolTip1, false);

            switch (UpdateAction)
            {
                case 0:
                    MyTaskMenu.AddNew(ParentID, ActiveDatabase);
                    break;
                case 1:
                    MyTaskMenu.Get(ID, ActiveDatabase);
                    break;
                case 2:
                    MyTaskMenu.Get(ID, ActiveDatabase);
                    break;
            }

            // FillStylesDT must run before GetProperties, which looks up the record's style ID in
            // StylesDT to fill the grouping combo text.
            FillStylesDT();
            GetProperties();

            // When programming is off and the record is a default one, the identity fields are
            // locked and every tab except the one GetProperties selected is removed; SetProperties
            // has a matching branch that writes only the target fields.
            if (!MyORIS_Tools.EnableProgramming && MyTaskMenu.IsDefault)
            {
                oucComboButton1.Enabled = false;
                textBoxName.Enabled = false;
                checkBoxIsSeparator.Enabled = false;
                comboBoxDLL.Enabled = false;
                comboBoxMacroDLL.Enabled = false;
                comboBoxViewDLL.Enabled = false;
                comboBoxGroupDLL.Enabled = false;
                textBoxGUID.Enabled = false;
                oucImagePicker1.Enabled = false;
                numericUpDownSequenceNUmber.Enabled = false;
                // SelectedIndex here is the tab chosen by GetProperties; for example, a record
                // with a macro and OA_StylesID 0 selects index 1, so the DLL, View and Grouping
                // pages are removed and only the Macro page stays.
                switch (tabControl1.SelectedIndex)
                {
                    case 0:
                        {
                            tabControl1.TabPages.Remove(tabPage2);
                            tabControl1.TabPages.Remove(tabPage3);
                            tabControl1.TabPages.Remove(tabPage4);
                            break;
                        }
                    case 1:
                        {
                            tabControl1.TabPages.Remove(tabPage1);
                            tabControl1.TabPages.Remove(tabPage3);
                            tabControl1.TabPages.Remove(tabPage4);
                            break;
                        }
                    case 2:
                        {
                            tabControl1.TabPages.Remove(tabPage1);
                            tabControl1.TabPages.Remove(tabPage2);
                            tabControl1.TabPages.Remove(tabPage4);
                            break;
                        }
                    case 3:
                        {
                            tabControl1.TabPages.Remove(tabPage1);
                            tabControl1.TabPages.Remove(tabPage2);
                            tabControl1.TabPages.Remove(tabPage3);
                            break;
                        }
                }
            }


            textBoxName.Focus();

            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Loads the grouping styles into StylesDT; the grouping combo and its selection handler
        /// both rely on the row order given by ORDER BY.
        /// </summary>
        private void FillStylesDT()
        {
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [TableName],[Description],[OA_StylesID] FROM [OA_Styles] WHERE [StyleType]=6 ORDER BY [TableName]", StylesDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        }


        /// <summary>
        /// Copies the record into the controls; the same DLL goes into all four DLL combos, so
        /// whichever tab is saved carries the stored DLL.
        /// </summary>
        void GetProperties()
        {
            this.oucComboButton1.textBox1.Text = MyTaskMenu.Parent;
            this.oucComboButton1.textBox1.Tag = MyTaskMenu.ParentID;
            this.textBoxName.Text = MyTaskMenu.MenuText;
            // MenuText "-" marks a separator; checking the box fires CheckedChanged, which
            // disables textBoxName.
            if(MyTaskMenu.MenuText=="-")
                this.checkBoxIsSeparator.Checked = true;
            this.comboBoxDLL.Text = MyTaskMenu.DLL;
            this.comboBoxMacroDLL.Text = MyTaskMenu.DLL;
            this.comboBoxViewDLL.Text = MyTaskMenu.DLL;
            this.comboBoxGroupDLL.Text = MyTaskMenu.DLL;
            this.comboBoxFormName.Text = MyTaskMenu.FormName;
            this.comboBoxMacro.Text = MyTaskMenu.Macro;
            // The macro ID is kept in the combo's Tag; SetProperties reads it back through
            // Tag.ToString.
            this.comboBoxMacro.Tag = MyTaskMenu.OA_MacrosID;
            this.comboBoxView.Text = MyTaskMenu.View;

            // Style wins over macro, and macro wins over view; for example, a record with both a
            // Macro and a View opens on the Macro tab, and a record with none of them stays on tab
            // 0 (DLL).
            if (MyTaskMenu.OA_StylesID != 0)
                this.tabControl1.SelectedIndex = 3;
            else if (MyTaskMenu.Macro != "")
                this.tabControl1.SelectedIndex = 1;
            else if (MyTaskMenu.View != "")
                this.tabControl1.SelectedIndex = 2;

            // The checkbox is checked before ForAlreadyActiveted is set, so its handler returns at
            // once and the name and button state are set here directly.
            if (MyTaskMenu.ViewUpdateMacro != "")
            {
                checkBoxCreateMacro.Checked = true;
                textBoxViewUpdateMacro.Text = MyTaskMenu.ViewUpdateMacro;
                buttonOpenMacro.Enabled = true;
            }

            this.textBoxGUID.Text = MyTaskMenu.GUID;
            this.oucImagePicker1.BackgroundImage = MyORIS_Tools.byteArrayToImage(MyTaskMenu.Image);
            this.numericUpDownSequenceNUmber.Value = MyTaskMenu.SequenceNumber;

            OA_StylesID = 0;
            OA_StylesID = MyTaskMenu.OA_StylesID;
            // FindInDataTable returns -1 when no row has this style ID; the grouping combo text is
            // then left unchanged.
            int iRec = MyORIS_Tools.FindInDataTable(StylesDT, "OA_StylesID", OA_StylesID.ToString(), 0);
            if (iRec != -1)
            {
                // Same "TableName / Description" format as the items built in
                // comboBoxGroup_DropDown.
                comboBoxGroup.Text = StylesDT.Rows[iRec]["TableName"].ToString()+" / "+StylesDT.Rows[iRec]["Description"].ToString();
            }
        }



       
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            SetProperties();

            // On failure the error is shown and the dialog stays open with the user's edits.
            if (MyTaskMenu.Update() == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
                Cursor.Current = Cursors.Default;
                return;
            }

            // Refreshed from the record after the update, so the caller reads the saved record's
            // ID.
            ID = MyTaskMenu.ID;

            _dirtyTracker.IsDirty = false; //nothing to save at now -> set IsDirty to false
            // Because IsDirty is already false, FormClosing does not ask for confirmation during
            // this Close.
            this.DialogResult = DialogResult.OK;
            this.Close();

            Cursor.Current = Cursors.Default;
        }

        void SetProperties()
        {
            // In the locked case, menu text and parent are not written (their controls are
            // disabled); only the DLL, form, macro ID, view and style are copied, whatever tab is
            // shown.
            if (!MyORIS_Tools.EnableProgramming && MyTaskMenu.IsDefault)
            {
                MyTaskMenu.DLL = comboBoxDLL.Text;
                MyTaskMenu.FormName = comboBoxFormName.Text;
                MyTaskMenu.OA_MacrosID = MyORIS_Tools.GetIntValue(comboBoxMacro.Tag.ToString());
                MyTaskMenu.View = comboBoxView.Text;
                MyTaskMenu.OA_StylesID = OA_StylesID;
            }
            else
            {

                if (checkBoxIsSeparator.Checked)
                    MyTaskMenu.MenuText = "-";
                else
                    MyTaskMenu.MenuText = textBoxName.Text;
                MyTaskMenu.ParentID = ParentID;

                // All target fields are cleared first so only the selected tab's target survives;
                // for example, moving an item from the Macro tab to the View tab stores
                // OA_MacrosID 0.
                MyTaskMenu.FormName = "";
                MyTaskMenu.View = "";
                MyTaskMenu.Macro = "";
                MyTaskMenu.OA_MacrosID = 0;
                MyTaskMenu.OA_StylesID = 0;

                if (tabControl1.SelectedIndex == 0)
                {
                    MyTaskMenu.DLL = comboBoxDLL.Text;
                    MyTaskMenu.FormName = comboBoxFormName.Text;
                }
                else if (tabControl1.SelectedIndex == 1)
                {
                    MyTaskMenu.DLL = comboBoxMacroDLL.Text;
                    // The Tag holds the ID set by GetProperties or by
                    // comboBoxMacro_SelectedIndexChanged; the Macro name itself stays empty here.
                    MyTaskMenu.OA_MacrosID = MyORIS_Tools.GetIntValue(comboBoxMacro.Tag.ToString());
                }
                else if (tabControl1.SelectedIndex == 2)
                {
                    MyTaskMenu.DLL = comboBoxViewDLL.Text;
                    MyTaskMenu.View = comboBoxView.Text;
                    // ViewUpdateMacro is written only when the View tab is selected.
                    MyTaskMenu.ViewUpdateMacro = textBoxViewUpdateMacro.Text;
                }
                else if (tabControl1.SelectedIndex == 3)
                {
                    MyTaskMenu.DLL = comboBoxGroupDLL.Text;
                    MyTaskMenu.OA_StylesID = OA_StylesID;
                }
            }

            // GUID, image and sequence number are saved in both branches.
            MyTaskMenu.GUID = textBoxGUID.Text;
            MyTaskMenu.Image = MyORIS_Tools.imageToByteArray(this.oucImagePicker1.BackgroundImage, this.oucImagePicker1.ChoosedFileType);
            // The control's range is 0 to 1000000 with no decimals, so the text form such as "42"
            // parses into an int.
            MyTaskMenu.SequenceNumber = int.Parse(numericUpDownSequenceNUmber.Value.ToString());


        }

        /// <summary>
        /// Close goes through FormClosing, which asks for confirmation when the tracker reports
        /// changes.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FormTaskMenuUpdate_Load(object sender, EventArgs e)
        {
            // Restores the saved form options and shows any errors the database collected while
            // the constructor ran.
            MyVELVETRO_Tools.SetFormOptionsFromUI((Form)this, this.Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);

            // Created here, after the constructor has filled the controls; FormClosing and
            // buttonOK_Click both use it, so they depend on Load having run.
            _dirtyTracker = new ClassFormDirtyTracker(this); //initilaze of FormDirtyTracker

            // From now on, checking the view update macro box creates a macro.
            ForAlreadyActiveted = true;
            //Set focus to first control on form 
            this.ActiveControl = this.textBoxName;
        }

        private void FormTaskMenuUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If there are changes and the user does not confirm, closing is cancelled and the
            // form options are not saved.
            if (_dirtyTracker.IsDirty && MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text, false) == false)
            {
                e.Cancel = true;
                return;
            }
            MyVELVETRO_Tools.SaveFormOptionsInToUI((Form)this, this.Name, MyORIS_Interface);

            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// Handles four cases from the combo button: a request to fill its list, a click on its
        /// button, Return or Tab, and Escape.
        /// </summary>
        private void oucComboButton1_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // The filter excludes the record being edited and matches names that start with
                // the typed text; single quotes are doubled, so typing O'Br gives [Name] LIKE
                // 'O''Br%'. The number of rows is limited to ComboButtonListItemsCount.
                if (!MyParentTaskMenu.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " "+MyTaskMenu.IDFieldName+" <>" + MyTaskMenu.ID+ " AND [Name] LIKE '" + oucComboButton1.textBox1.Text.Replace("'", "''") + "%'", "[Name]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each row carries the name twice and then the record's ID.
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i][MyTaskMenu.IDFieldName]);
                }
            }
            else if (e.ButtonClicked)
            {
                // Opens the task-menu list as a selection dialog; only the first ID of the
                // comma-separated SelectedIDs is used, for example 12 from "12,15".
                FormTaskMenu frmSelecTaskMenu = new FormTaskMenu(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, ParentID.ToString(), "", "", true);
                if (frmSelecTaskMenu.ShowDialog() == DialogResult.OK)
                {
                    string[] IDs = frmSelecTaskMenu.SelectedIDs.Split(',');
                    if (IDs.Length >= 0)
                        if (GetRecordByParent("", int.Parse(IDs[0])))
                            textBoxName.Focus();
                }
            }
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // Return or Tab loads the parent by the ID kept in the text box Tag.
                int iValue = MyORIS_Tools.GetIntValue(oucComboButton1.textBox1.Tag.ToString());
                if (GetRecordByParent(oucComboButton1.textBox1.Text, iValue))
                    textBoxName.Focus();
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Escape puts back the text from the last loaded parent record.
                oucComboButton1.textBox1.Text = MyParentTaskMenu.Parent;
            }
        }
        /// <summary>
        /// Loads the parent by ID into MyParentTaskMenu; on a database error it shows the message
        /// and returns false with ParentID unchanged, otherwise it updates ParentID and the combo
        /// button's text and Tag.
        /// </summary>
        bool GetRecordByParent(string ByString, int ByID)

        {
            MyParentTaskMenu.Get(ByID, ActiveDatabase);
            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
                return false;
            }

            ParentID = MyParentTaskMenu.ID;
            oucComboButton1.textBox1.Tag = MyParentTaskMenu.ID;
            oucComboButton1.textBox1.Text = MyParentTaskMenu.MenuText;
            textBoxName.Focus();

            return true;
        }

        private void FormTaskMenuUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees keys before its controls; Escape closes and
            // Return saves only when DetectFocusOnFormControll returns true.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                this.Close();
            if (e.KeyCode == Keys.Return && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // The handler ignores its arguments, so nulls are passed.
                this.buttonOK_Click(null, null);
            }
        }

        private void checkBoxIsSeparator_CheckedChanged(object sender, EventArgs e)
        {
            EnableObjectsWhenMenuIsSeparator();
        }

        /// <summary>
        /// A separator needs no text of its own; SetProperties stores "-" for it.
        /// </summary>
        private void EnableObjectsWhenMenuIsSeparator()
        {
            if (checkBoxIsSeparator.Checked)
            {
                textBoxName.Enabled = false;
            }
            else
            {
                textBoxName.Enabled = true;
            }
        }

        /// <summary>
        /// Lists DLL names from the startup folder without the extension; this list is sorted,
        /// while the other DLL combos keep the order GetFiles returns.
        /// </summary>
        private void comboBoxDLL_DropDown(object sender, EventArgs e)
        {
            comboBoxDLL.Items.Clear();
            string sPath = Application.StartupPath;
            string[] dllFiles = System.IO.Directory.GetFiles(sPath + "\\", "*.dll");// Create a string array of the files matching the File and Path name.
            Array.Sort(dllFiles);
            for (int i = 0; i < dllFiles.Length; i++)
            {
                try
                {
                    string sItemName = System.IO.Path.GetFileNameWithoutExtension(dllFiles[i]);
                    comboBoxDLL.Items.Add(sItemName);
                }
                catch
                { }
            }
        }
        private void comboBoxMacroDLL_DropDown(object sender, EventArgs e)
        {
            comboBoxMacroDLL.Items.Clear();
            string sPath = Application.StartupPath;
            string[] dllFiles = System.IO.Directory.GetFiles(sPath + "\\", "*.dll");// Create a string array of the files matching the File and Path name.
            for (int i = 0; i < dllFiles.Length; i++)
            {
                try{
                string sItemName = System.IO.Path.GetFileNameWithoutExtension(dllFiles[i]);
                comboBoxMacroDLL.Items.Add(sItemName);
                }
                catch
                { }
            }
        }

        private void comboBoxFormName_DropDown(object sender, EventArgs e)
        {
            fillcomboBoxFormName();
        }
        /// <summary>
        /// Loads the assembly named in comboBoxDLL and lists types whose direct base type is named
        /// Form, removing the DLL name and the period that follows it; for DLL "Sales" and type
        /// "Sales.Orders.FormOrder", iPosOfPeriod is 6, giving "Orders.FormOrder". Any load failure
        /// is caught and leaves the list empty.
        /// </summary>
        private void fillcomboBoxFormName()

        {
            string[] FormName = new string[0];

            comboBoxFormName.Items.Clear();

            int iPosOfPeriod = comboBoxDLL.Text.Trim().Length+1;
            try
            {
                Assembly myAssembly = Assembly.LoadFrom(Application.StartupPath + "\\" + comboBoxDLL.Text.Trim() + ".DLL");
                Type[] types = myAssembly.GetTypes();
                // Sized for all types; slots for non-form types stay null and are skipped when the
                // list is filled.
                FormName = new string[types.Length];
                for (int i = 0; i < types.Length; i++)
                {
                    // Only the direct base type is compared, so a form derived from another form
                    // class is not listed.
                    if (types[i].BaseType != null && types[i].BaseType.Name == "Form")
                    FormName[i] = types[i].FullName.ToString().Substring(iPosOfPeriod, types[i].FullName.ToString().Length - iPosOfPeriod);
                }
            }
            catch
            { }

            Array.Sort(FormName);
            for (int i = 0; i < FormName.Length; i++)
            {
                if (FormName[i] != null)
                comboBoxFormName.Items.Add(FormName[i]);
            }
        }
        private void comboBoxMacro_DropDown(object sender, EventArgs e)
        {
            comboBoxMacro.Items.Clear();

            // All macros, sorted by Name through DataTable.Select.
            DataTable dt = MyMacros.GetDataTable(ActiveDatabase, 0, "", "", 0);
            DataRow[] MacroRows = dt.Select("", "Name");
            foreach (DataRow row in MacroRows)
            {
                comboBoxMacro.Items.Add(row["Name"].ToString());
            }
        }

        /// <summary>
        /// Loads the chosen macro by name, keeps its ID in the Tag for SetProperties and copies its
        /// name to the menu text; the macro icon is used only when no image is set yet.
        /// </summary>
        private void comboBoxMacro_SelectedIndexChanged(object sender, EventArgs e)
        {
            Macro MyMacro = new Macro();
            MyMacro.Visualisation = ActiveDatabase.OwnerApp;
            if (!MyMacro.Get(comboBoxMacro.Text, ActiveDatabase, ""))
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
                return;
            }
            comboBoxMacro.Tag = MyMacro.ID;
            textBoxName.Text = MyMacro.Name;
            if (oucImagePicker1.BackgroundImage == null)
                oucImagePicker1.BackgroundImage = MelroRo.Properties.Resources.OA_MacroCode;

        }

        private void comboBoxView_DropDown(object sender, EventArgs e)
        {
            comboBoxView.Items.Clear();

            DataTable dt = new DataTable();
            // Lists all view names in alphabetical order from OA_Views.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [ViewName] FROM [OA_Views] ORDER BY [ViewName]", dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            foreach (DataRow row in dt.Rows)
            {
                comboBoxView.Items.Add(row["ViewName"].ToString());
            }
        }

        private void comboBoxViewDLL_DropDown(object sender, EventArgs e)
        {
            comboBoxViewDLL.Items.Clear();
            string sPath = Application.StartupPath;
            string[] dllFiles = System.IO.Directory.GetFiles(sPath + "\\", "*.dll");// Create a string array of the files matching the File and Path name.
            for (int i = 0; i < dllFiles.Length; i++)
            {
                try
                {
                    string sItemName = System.IO.Path.GetFileNameWithoutExtension(dllFiles[i]);
                    comboBoxViewDLL.Items.Add(sItemName);
                }
                catch
                { }
            }
        }

        private void comboBoxGroupDLL_DropDown(object sender, EventArgs e)
        {
            comboBoxGroupDLL.Items.Clear();
            string sPath = Application.StartupPath;
            string[] dllFiles = System.IO.Directory.GetFiles(sPath + "\\", "*.dll");// Create a string array of the files matching the File and Path name.
            for (int i = 0; i < dllFiles.Length; i++)
            {
                try
                {
                    string sItemName = System.IO.Path.GetFileNameWithoutExtension(dllFiles[i]);
                    comboBoxGroupDLL.Items.Add(sItemName);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// The list is built only once; its items follow StylesDT's row order, which the selection
        /// handler relies on.
        /// </summary>
        private void comboBoxGroup_DropDown(object sender, EventArgs e)
        {
            if (comboBoxGroup.Items.Count != 0)
                return;

            comboBoxGroup.Items.Clear();


            foreach (DataRow row in StylesDT.Rows)
            {
                comboBoxGroup.Items.Add(row["TableName"].ToString()+" / "+row["Description"].ToString());
            }

        }
        private void comboBoxGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is used as the StylesDT row; for example, the third item reads row 2.
            // The style's Description also becomes the menu text.
            OA_StylesID = MyORIS_Tools.GetIntValue(StylesDT.Rows[this.comboBoxGroup.SelectedIndex]["OA_StylesID"].ToString());
            textBoxName.Text = StylesDT.Rows[this.comboBoxGroup.SelectedIndex]["Description"].ToString();
        }
        private void checkBoxCreateMacro_CheckedChanged(object sender, EventArgs e)
        {
            // Returns early while the controls are being filled before Load has finished.
            if (!ForAlreadyActiveted)
                return;

            if (checkBoxCreateMacro.Checked)
            {
                buttonOpenMacro.Enabled = true;
                // The macro name is the view name plus "Update"; for example, view "Orders" gives
                // "OrdersUpdate".
                textBoxViewUpdateMacro.Text = comboBoxView.Text + "Update";
                CreateMacro(textBoxViewUpdateMacro.Text);
            }
            else
            {
                // Unchecking clears the macro link on the record only; the macro itself is not
                // deleted.
                MyTaskMenu.ViewUpdateOA_MacrosID = 0;
                MyTaskMenu.ViewUpdateMacro = "";
                textBoxViewUpdateMacro.Text = MyTaskMenu.ViewUpdateMacro;
                buttonOpenMacro.Enabled = false;
            }
        }
        /// <summary>
        /// An empty name does nothing. Otherwise the name is stored on the record, and a new macro
        /// of type 5 is added and saved only while the record has no view update macro ID yet.
        /// </summary>
        private void CreateMacro(string MacroName)
        {
            if (MacroName != "")
            {
                MyTaskMenu.ViewUpdateMacro = MacroName;
                textBoxViewUpdateMacro.Text = MyTaskMenu.ViewUpdateMacro;
                if (MyTaskMenu.ViewUpdateOA_MacrosID == 0)
                {
                    if (!MyMacros.AddNew(0, ActiveDatabase))
                    {
                        // When AddNew fails, the error is cleared without a message and no ID is
                        // stored.
                        ActiveDatabase.ErrorClear();
                        return;
                    }
                    MyMacros.Name = MacroName;
                    MyMacros.Type = 5;//OA macro as View Update Macro
                    MyMacros.Update(false);
                    // The ID is stored only when ShowErrorMessage returns false, which this code
                    // treats as no error having occurred.
                    if (!MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, ""))
                    {
                        MyTaskMenu.ViewUpdateOA_MacrosID = MyMacros.ID;
                        textBoxViewUpdateMacro.Text = MyTaskMenu.ViewUpdateMacro;
                    }
                }
            }
        }

        /// <summary>
        /// After the first macro has been created its ID is set, so later edits only change the
        /// stored name and do not add another macro.
        /// </summary>
        private void textBoxViewUpdateMacro_Leave(object sender, EventArgs e)
        {
            CreateMacro(textBoxViewUpdateMacro.Text);
        }

        private void buttonOpenMacro_Click(object sender, EventArgs e)
        {
            dataTreeGridViewShowMacro(textBoxViewUpdateMacro.Text);
        }
        /// <summary>
        /// If the macro has no code, it is checked to exist and loaded; if it has no code rows, a
        /// template is built and saved. The editor form from IxsaLor.dll is then opened modeless.
        /// </summary>
        void dataTreeGridViewShowMacro(string MacroName, bool IsMisceleniousMacro = false, bool IsReportMacro = false, bool IsDrilldownMacro = false)
        {
            string MacroCode = MyORIS_Tools.GetValue("MacroCode", "OA_Macros", "[Name]='" + MacroName.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (MacroCode == "")
            {
                Macros mcs = new Macros();
                if (!mcs.Get(MacroName, ActiveDatabase))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
                    return;
                }
                Macro MyMacro = new Macro();
                MyMacro.Visualisation = ActiveDatabase.OwnerApp;
                MyMacro.Get(MacroName, ActiveDatabase, "");
                if (MyMacro.MacroCode.Rows.Count == 0)
                {
                    // The fifth argument is the ID of the parent row, and AddMacroCode gives each
                    // row ID equal to its position starting at 1; for example, "Select Case" is
                    // row 6, so the Case rows pass 6.
                    AddMacroCode(MyMacro.MacroCode, "", "Main(0,0)", "v 1. Uncomment this command in case debugging this macro only!", 0, 1);
                    AddMacroCode(MyMacro.MacroCode, "", "Function Main( pUpdateAction, pIDValue)", "Do not change function name.",0);
                    AddMacroCode(MyMacro.MacroCode, "Main", "\"\"", "Fill this variable with ID values or set \"-1\" (full refresh grid), so they are reflected in caller grid.", 2);
                    AddMacroCode(MyMacro.MacroCode, "UpdateAction", "pUpdateAction", "Save update action: 0-Add new, 1-Update, 2-Delete", 2);
                    AddMacroCode(MyMacro.MacroCode, "IDValue", "pIDValue", "Save record ID value for update, delete, or if UpdateAction=0 than for duplicate.", 2);
                    AddMacroCode(MyMacro.MacroCode, "", "Select Case UpdateAction", "", 2);
                    AddMacroCode(MyMacro.MacroCode, "", "Case 0", "", 6);
                    AddMacroCode(MyMacro.MacroCode, "", "If IDValue > 0 Then", "", 7);
                    AddMacroCode(MyMacro.MacroCode, "Variable1", "0", "Write here duplicate action",8);
                    AddMacroCode(MyMacro.MacroCode, "", "Else", "", 8);
                    AddMacroCode(MyMacro.MacroCode, "Variable2", "0", "Write here add new action", 10);
                    AddMacroCode(MyMacro.MacroCode, "", "End If", "", 8);
                    AddMacroCode(MyMacro.MacroCode, "Main", "IDValue", "Force caller grid to appearance new row by ID.", 7);
                    AddMacroCode(MyMacro.MacroCode, "", "Case 1", "", 6);
                    AddMacroCode(MyMacro.MacroCode, "Variable3", "0", "Write here update action", 14);
                    AddMacroCode(MyMacro.MacroCode, "Main", "IDValue", "Force caller grid to refresh updated row.", 14);
                    AddMacroCode(MyMacro.MacroCode, "", "Case 2", "", 6);
                    AddMacroCode(MyMacro.MacroCode, "Variable4", "0", "Write here delete action", 17);
                    AddMacroCode(MyMacro.MacroCode, "Main", "-1", "Force caller grid to full refresh.", 17);
                    AddMacroCode(MyMacro.MacroCode, "", "End Select", "", 6);
                    AddMacroCode(MyMacro.MacroCode, "", "End Function", "", 2);
                    MyMacro.MacroCode.AcceptChanges();
                    MyMacro.Update("", false);
                }
            }

            string StartPath = Application.StartupPath;

            Assembly myMacroEnginerAssembly = Assembly.LoadFile(StartPath + "\\IxsaLor.dll");
            // The type is found by name, and Activator.CreateInstance picks the constructor that
            // matches these arguments in this order.
            Type typeMacroEditor = myMacroEnginerAssembly.GetType("IxsaLor.FormMacro");
            try
            {
                DataTable fParDT = new DataTable();
                DataTable fcDT = new DataTable();
                DataTable fsDT = new DataTable();
                DPCC MyDPPC = new DPCC();

                // The as cast gives null if the created object is not a Form; nothing is shown
                // then.
                Form MacroEditor = Activator.CreateInstance(typeMacroEditor, ActiveDatabase, MyORIS_Interface, MacroName, fParDT, fcDT, MyDPPC, fsDT) as Form;
                if (MacroEditor != null)
                {
                    MacroEditor.Show();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("ERROR: Can't call IxsaLor.FormMacro\n" + exc.Message.ToString());
            }
        }
        /// <summary>
        /// Appends a row whose ID is the new row count (1-based) and whose SequenceNumber is its
        /// index (0-based). Level is the parent's Level plus 1, or 0 if no row has that ID: row 1
        /// with parent 0 gets 0, row 3 with parent 2 gets 1, and row 7 with parent 6 gets 2.
        /// </summary>
        void AddMacroCode(DataTable MacroCode, string Variable, string Commandline, string Comment, int ParentID,int MacroCodeType=0)
        {
            MacroCode.Rows.Add();
            int i = MacroCode.Rows.Count - 1;
            MacroCode.Rows[i]["Variable"] = Variable;
            MacroCode.Rows[i]["Command line"] = Commandline;
            MacroCode.Rows[i]["Comment"] = Comment;
            MacroCode.Rows[i]["ID"] = MacroCode.Rows.Count;
            MacroCode.Rows[i]["ParentID"] = ParentID;
            int iRec = MyORIS_Tools.FindInDataTable(MacroCode, "ID", ParentID.ToString(), 0);
            if (iRec != -1)
            {
                MacroCode.Rows[i]["Level"] = MyORIS_Tools.GetIntValue(MacroCode.Rows[iRec]["Level"].ToString()) + 1;
            }
            else
            {
                MacroCode.Rows[i]["Level"] = 0;
            }
            MacroCode.Rows[i]["SequenceNumber"] = i;
            MacroCode.Rows[i]["MacroCodeType"] = MacroCodeType;
        }

        /// <summary>
        /// Releases the tables and disposes the helper and business objects; a garbage collection
        /// is forced only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormTaskMenuUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            ListForBrows = null;
            StylesDT = null;

            //Dispose used ORIS control
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();

            //dispose used BO objects
            MyTaskMenu.Dispose();
            MyParentTaskMenu.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
