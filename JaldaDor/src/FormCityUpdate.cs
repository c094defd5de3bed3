/*
 * Lets the user create or edit one City record. The constructor stores the database handle and
 * mode, then Init either starts a new record or loads an existing one and copies its name and
 * country into the controls. The country picker fills its suggestion list from a prefix query,
 * opens a country dialog from its button, or resolves typed text on Return or Tab, keeping
 * CountryID in step. Save writes back only a new or changed record, leaves the saved key in ID and
 * closes with DialogResult.OK. The dirty tracker created in Load makes closing ask for
 * confirmation, and FormClosed disposes the helper objects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;


namespace JaldaDor
{
    /// <summary>
    /// Class - Building UI for state of function Update: Add or Edit;
    /// </summary>
    public partial class FormCityUpdate : Form
    {
        #region Global variables
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Filled by Init and written back by Save; its UpdateAction decides whether Save must
        /// consult the dirty tracker.
        /// </summary>
        private OA_BusinessObject.City MyCity = new OA_BusinessObject.City();
        /// <summary>
        /// Reused both for the prefix list query and for single lookups in getCountryInfo.
        /// </summary>
        private OA_BusinessObject.Country MyCountry = new OA_BusinessObject.Country();

        /// <summary>
        /// Key of the record to edit; after a successful save it holds MyCity.ID, so the caller can
        /// read the new or kept key.
        /// </summary>
        public int ID;                  // ID
        /// <summary>
        /// Compared with the ActionTypeENUM insert and update values; any other value leaves MyCity
        /// unloaded in Init.
        /// </summary>
        public int UpdateAction;        // Action: Add, Edit

        /// <summary>
        /// Country key that Save copies into MyCity; set by Init, by the country dialog and by
        /// Return/Tab resolution.
        /// </summary>
        public int CountryID;

        private System.Resources.ResourceManager LocRM;

        private DataBase ActiveDatabase;
        /// <summary>
        /// Created only in Load, so Save and FormClosing rely on Load having run.
        /// </summary>
        private ClassFormDirtyTracker _dirtyTracker;

        private Boolean isDBCompactEdition;

        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;

        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        #endregion

        public FormCityUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition; 
            
            ActiveDatabase = pActiveDatabase;   
            UpdateAction = pUpdateAction;
            ID = pID;
            
            // Only the connection that matches the database edition is stored; the other field
            // stays null.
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
            // A new form has no owner while its constructor runs, so this leaves the dialog shown
            // in the taskbar.
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }            
            else
            {
                ShowInTaskbar = false;
            }

            try
            {
                // Exceptions from Init are logged to ActiveDatabase instead of thrown, and Load
                // shows any logged errors.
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
        /// <returns></returns>
        private Boolean Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            if (UpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                Text = "New City";
            }

            // LocRM's BaseName is passed to the error message shown when Save fails.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1, false);


            switch (UpdateAction)
            {
                case ((int)GalmeBex.ActionTypeENUM.ActionType_Insert):
                    // A failed AddNew or Get returns before the controls are filled, so the form
                    // opens with blank fields.
                    if (!MyCity.AddNew(ActiveDatabase)) { return false; }
                    break;
                case ((int)GalmeBex.ActionTypeENUM.ActionType_Update):
                    if (!MyCity.Get(ID, ActiveDatabase, true)) { return false; }
                    break;
            }
            
            textBoxName.Text = MyCity.Name;

            oucComboButtonCountry.textBox1.Text = MyCity.CountryName;
            // Seeds the key that Save uses, so saving without touching the picker keeps the loaded
            // country.
            CountryID = MyCity.OA_CountryID;

            Cursor.Current = Cursors.Default;
            return true;
        }
        /// <summary>
        /// Event - Save, Update user`s values in DB
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            
            MyCity.Name = textBoxName.Text;
            MyCity.OA_CountryID = CountryID;

            // An insert always writes; an edit writes only if the tracker saw a change, yet still
            // closes with OK when nothing changed.
            if (MyCity.UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Update || (MyCity.UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty == true))
            {
                if (MyCity.Update() == false)
                {
                    // On failure the form stays open with the user's input intact.
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            ID = MyCity.ID;

            // Clearing the flag before Close stops FormClosing from asking for confirmation after
            // a save.
            _dirtyTracker.IsDirty = false;
           
            DialogResult = DialogResult.OK;
            Close();
            
            Cursor.Current = Cursors.Default;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormCityUpdate_Load(object sender, EventArgs e)
        {
            // Pairs with SaveFormOptionsInToUI in FormClosing.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            // Shows errors logged during construction and Init, now that the form is loading.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Built after Init has filled the controls, so the loaded values are the baseline for
            // IsDirty.
            _dirtyTracker = new ClassFormDirtyTracker(this, "");
        }

        private void FormCityUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            /* Check If User Wants To Quit */
            if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, Text, false))
            {
                // Cancelling keeps the form open and also skips saving its position.
                e.Cancel = true;
                return;
            }

            /* Save form position */
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);

            _dirtyTracker.IsDirty = false;
        }

        private void FormCityUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            /* Escape-Close form */
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                Close();
            }

            if (e.KeyCode == Keys.Return && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                // Return runs the Save path directly; the handler does not read its arguments.
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Serves three kinds of picker events in turn: a request to fill the suggestion list, a
        /// button click, and a key press in the text box.
        /// </summary>
        private void oucComboButtonCountry_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            DataTable MyPagePartitions = new DataTable();

            if (e.FillComboListValueNeeded == true)
            {
                e.ComboList.Clear();

                // Matches names whose upper-cased value starts with the typed text; typing "fr"
                // gives UPPER([Name]) LIKE N'FR%' with the ESCAPE clause naming the LIKE escape
                // character.
                if (MyCountry.ListFillData(ActiveDatabase, ref MyPagePartitions,
                                         ActiveDatabase.ComboButtonListItemsCount,
                                             " UPPER([Name]) LIKE N'" +
                                             MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCountry.textBox1.Text.ToUpper()) + "%' " +
                                             "ESCAPE '╚'"
                                             , "", 0) == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < MyPagePartitions.Rows.Count; i++)
                {
                    // Each row carries the name in the first two columns and the country key, as
                    // text, in the third.
                    e.ComboList.Rows.Add(new object[] {
                        MyPagePartitions.Rows[i]["Name"].ToString(),
                        MyPagePartitions.Rows[i]["Name"].ToString(),
                        MyPagePartitions.Rows[i]["OA_CountryID"].ToString()
                    });
                }

                // Returning here keeps a fill request from falling through to the click and key
                // handling.
                return;
            }

            if (e.ButtonClicked == true)
            {
                // The current CountryID is passed as text to the country dialog.
                FormCountry frmMyPagePartitions = new FormCountry(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, CountryID.ToString(), "", "", true);

                if (frmMyPagePartitions.ShowDialog() == DialogResult.OK)
                {
                    // SelectedIDs is split on commas and only the first entry is used.
                    string[] MyID = frmMyPagePartitions.SelectedIDs.Split(new Char[] { ',' });

                    if (MyID.Length >= 0)
                    {
                        CountryID = MyDORVOTRO_Tools.GetIntValue(MyID[0]);

                        // The displayed name is read back from OA_Country by the chosen key.
                        oucComboButtonCountry.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name",
                            "OA_Country",
                            "OA_CountryID=" + CountryID,
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    }
                }
            }
            else
            {
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    // The picker's Tag holds the key of the chosen list entry as text.
                    Int32 PItemID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonCountry.Tag.ToString());

                    getCountryInfo(PItemID, oucComboButtonCountry.textBox1.Text);

                    CountryID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonCountry.Tag.ToString());
                }
                else
                {
                    if (e.PressedKey == Keys.Escape)
                    {
                        // Escape restores the name of the country stored on MyCity, not any
                        // CountryID picked since loading.
                        oucComboButtonCountry.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name",
                            "OA_Country",
                            "OA_CountryID=" + MyCity.OA_CountryID,
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves a country by key when the key is positive, otherwise by name; an empty name
        /// clears the text box and sets its Tag to 0 without querying.
        /// </summary>
        private void getCountryInfo(Int32 IDvalue, String CountryName)
        {
            if (IDvalue > 0)
            {
                MyCountry.Get(IDvalue, ActiveDatabase, true);
            }
            else
            {
                if (CountryName == "")
                {
                    oucComboButtonCountry.textBox1.Text = "";
                    oucComboButtonCountry.textBox1.Tag = 0;
                    return;
                }
                else
                {
                    MyCountry.Get(CountryName, ActiveDatabase, true);
                }
            }

            // On a lookup error the text box and its Tag are reloaded from OA_Country by IDvalue;
            // otherwise they take the found country's name and key.
            if(ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

                oucComboButtonCountry.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name",
                    "OA_Country",
                    "OA_CountryID=" + IDvalue,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

                oucComboButtonCountry.textBox1.Tag = MyDORVOTRO_Tools.GetValue("OA_CountryID",
                    "OA_Country",
                    "OA_CountryID=" + IDvalue,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            }
            else 
            { 
                oucComboButtonCountry.textBox1.Text = MyCountry.Name; 
                oucComboButtonCountry.textBox1.Tag = MyCountry.ID; 
            }
        }

        /// <summary>
        /// Runs after closing has been confirmed, so the helpers and business objects are no longer
        /// used by this form.
        /// </summary>
        private void FormCityUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            /* Global Dispose */
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();

            MyCity.Dispose();
            MyCountry.Dispose();
            
            // Forced collection happens only when the database option is the string "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                /* Collect garbage */
                GC.Collect();
            }
        }
    }
}
