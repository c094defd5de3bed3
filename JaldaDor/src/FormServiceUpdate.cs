/*
 * Edits one service record in a dialog. The constructor copies the database handle, action and ID.
 * Init then loads, duplicates or creates the service business object, or adopts one passed in,
 * fills the controls from it and translates the form. Each lookup control (unit, expense account,
 * group, currency, comment, cost unit) raises one changed event, which its handler splits into
 * three cases: filling the drop-down from a filtered query, opening a modal picker form, or
 * checking typed text on Return or Tab. Save copies the control values back into MyService, writes
 * them through its Update and hands the ID back in the public ID field with DialogResult OK. The
 * dirty tracker created in Load guards closing, and FormClosed disposes the helper objects.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using System.Data.SqlServerCe;
using System.Data.SqlClient;

namespace JaldaDor
{
    /// <summary>
    /// Forma za unos i izmenu usluga.
    /// </summary>
    public partial class FormServiceUpdate : Form
    {
        /// <summary>
        /// Klasa sa tools za VELVETRO.
        /// </summary>
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

        /// <summary>
        /// Klasa sa tools za ORIS.
        /// </summary>
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();

        /// <summary>
        /// Klasa BO.Service
        /// </summary>
        private OA_BusinessObject.Service MyService = new OA_BusinessObject.Service();

        /// <summary>
        /// BO.StockUnits
        /// </summary>
        private OA_BusinessObject.StockUnits MyStockUnits = new OA_BusinessObject.StockUnits();

        /// <summary>
        /// BO.Account
        /// </summary>
        private OA_BusinessObject.Account MyAccount = new OA_BusinessObject.Account();

        /// <summary>
        /// BO.Tools
        /// </summary>
        private OA_BusinessObject.Tools MyTools = new OA_BusinessObject.Tools();

        /// <summary>
        /// BO.Comments
        /// </summary>
        private OA_BusinessObject.Comments MyComments = new OA_BusinessObject.Comments();

        /// <summary>
        /// Scratch table passed by ref to every ListFillData call and then read row by row to build
        /// a combo list. All lookup handlers share it, so its rows only mean something right after
        /// the fill inside the same handler call.
        /// </summary>
        System.Data.DataTable ListForBrows = new System.Data.DataTable();

        /// <summary>
        /// ID usluge za vracanje u calling formu - set je u konstruktoru, get moze bilo kada.
        /// </summary>
        public int ID;

        /// <summary>
        /// Akcija - Update ili Insert - prosledjuje se u konstruktor.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        /// <summary>
        /// BO.DataBase
        /// </summary>
        private OA_BusinessObject.DataBase ActiveDatabase = null;

        /// <summary>
        /// Direktorijum gde je smestena *.dll-a u kojoj su smesteni svi resurs fajlovi za tekucu formu.
        /// </summary>
        private System.Resources.ResourceManager LocRM;

        /// <summary>
        /// Da bi se brinulo da li je doslo do promene u podacima na formi.
        /// </summary>
        private VELVETRO.ClassFormDirtyTracker _dirtyTracker;

        public string Unit;

        /// <summary>
        /// Da li je baza podataka compact.
        /// Koristi se za SqlCeCommand i SqlCommand pri update u bazu.
        /// </summary>
        private bool isDBCompactEdition;

        /// <summary>
        /// Konekcija na server
        /// </summary>
        private SqlConnection DBConnection;

        /// <summary>
        /// Konekcija na compact bazu.
        /// </summary>
        private SqlCeConnection DBCeConnection;

        /// <summary>
        /// Klasa sa poljima potrebnim za interface.
        /// </summary>
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;

        /// <summary>
        /// Da li je MyService dosu iz druge forme sa njenim formiranjem i popunjavanjem.
        /// </summary>
        bool BOServiceIsExternal = false;

        /// <summary>
        /// Format datuma po kuturi.
        /// </summary>
        private string DateFormat;

        /// <summary>
        /// Id grupe iz koje je uzeta usluga. Potrebno je da bi se omogucilo ovaj parametar naknadno.
        /// </summary>
        int ItemGroupID;

        /// <summary>
        /// Da li ukloniti oznaku za novi red iz kontrole tekst.
        /// </summary>
        bool RemoveEmterFromText = false;

        /// <summary>
        /// Kontruktor
        /// Popunjava klasne promenljive prosledjenim parametrima.
        /// </summary>
        /// <param name="pUpdateAction">Akcija, a sve u svrhu izmene ili upisa nove usluge</param>
        /// <param name="pID">ID usluge</param>
        /// <param name="pActiveDatabase">Prosledjen ActiveDatabase iz osnovne instance - aplikacije</param>
        /// <param name="pORIS_Interface">Klasa sa poljima za interface</param>
        /// <param name="pService">Service iz druge forme.</param>
        public FormServiceUpdate(ActionTypeENUM pUpdateAction, int pID, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, OA_BusinessObject.Service pService = null)
        {
            #region Popunjavanje klasnih promenljivih
                                   
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.ActiveDatabase = pActiveDatabase;
            this.UpdateAction = pUpdateAction;
            this.ID = pID;
            // Only one of the two connections is copied, chosen by the edition flag; the other
            // field stays null, so anything that uses DBConnection or DBCeConnection has to check
            // isDBCompactEdition first.
            if (isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyORIS_Interface = pORIS_Interface;
            #endregion

            #region Popunjavanje BO.Service
            // When a caller passes its own Service, the form edits that object instead of its
            // fresh one. BOServiceIsExternal then makes Init skip loading from the database, makes
            // Load mark the form dirty so Save writes it, and keeps FormClosed from disposing it.
            if (pService != null)
            {
                BOServiceIsExternal = true;
                this.MyService = pService;
            }
            #endregion

            // Must run before Init, because Init writes straight into the controls created here.
            InitializeComponent();

            #region Da bi se odvojila od glavne forme
            if (this.Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }
            #endregion

            #region Obrada i prevodjenje
                        
            // Any exception from Init is recorded in ActiveDatabase's error list instead of
            // escaping, so construction still finishes and Load shows the recorded errors
            // afterwards.
            try
            {
                // Init translates the form only on its success path. When it returns false (the
                // service could not be loaded, duplicated or added), the translation and the
                // cursor reset are done here instead, leaving the fields with their designer
                // defaults.
                if (!Init())
                {
                    LocRM = MyVELVETRO_Tools.TranslateForm(this.GetType().Assembly.FullName, this, MyORIS_Interface, toolTip1);
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (System.Exception excpt)
            {
                // The error is filed under this form's Name, so the error display shown in Load
                // can name where it came from.
                ActiveDatabase.ErrorAdd(-1, "Error!", excpt.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "");                
            }
            #endregion

        }
              
        /// <summary>
        /// Odredjivanje pocetnih vrednosti za polja, u objektima forme, zavisno od action-a.
        /// </summary>
        private bool Init()
        {
            #region Vreme inicijalizacije

            // The wait cursor stays until the end of Init; an early false return leaves it for the
            // constructor to reset.
            Cursor.Current = Cursors.WaitCursor;
            #endregion

            #region Postavljanje vrednosti u polja zavisno od action-a i dostupnosti za unos.
                        
            // With a single-currency license the currency lookup is disabled, but its text is
            // still filled from the service below and still copied back on Save.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                oucComboButtonCurrency.Enabled = false;
            }

            // The cost unit lookup stays enabled when either the managerial or the budget
            // accounting license value is nonzero.
            if (ActiveDatabase.LicenseManagerialAccounting == 0 && ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                oucComboButtonCostUnitCode.Enabled = false;
            }

            #region Postavljanje formata datuma
            //Procita se format datuma iz konfiguracije.
            DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", this.MyORIS_Interface, true);
            //Po njemu se formatira DTP
            dateTimePickerCloseDate.Format = DateTimePickerFormat.Custom;
            // DateFormat is kept in a field because the insert branch, the update branch and the
            // ValueChanged handler all reapply it whenever the picker is checked.
            dateTimePickerCloseDate.CustomFormat = DateFormat;

            // A new service starts with the picker at today but unchecked. A CustomFormat of a
            // single space makes the unchecked picker show blank instead of a date, so an
            // unchecked picker means no close date, and Save reads Checked to set IsCloseDateNULL.
            if (UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                dateTimePickerCloseDate.Value = System.DateTime.Now;
                dateTimePickerCloseDate.Checked = false;
                dateTimePickerCloseDate.CustomFormat = " ";
                oucComboButtonCommnet.textBox1.Text = "";
            }
            #endregion

            #region Ukoliko je forma iniciralizovana iz druge forme
            // Loading is done only for a service the form owns; an external one already holds its
            // data and action.
            if (!BOServiceIsExternal)
            {
                switch (UpdateAction)
                {
                    case ActionTypeENUM.ActionType_Insert:
                        // Insert with a positive ID duplicates that existing service, for example
                        // ID 42 gives a copy of service 42, while ID 0 or less adds a blank one. A
                        // failure of either returns false, so the constructor translates the form
                        // without filling the fields.
                        if (ID > 0)
                        {
                            //SystemItemsID je popunjen i radi se o duplikatu usluge.

                            if (!MyService.Duplicate(this.ActiveDatabase, ID)) { return false; }
                        }
                        else
                        {
                            if (!MyService.AddNew(this.ActiveDatabase)) { return false; }
                        }

                        //Nema setovane grupe u novoj usluzi.
                        ItemGroupID = 0;

                        // The last unit used for a service is stored per database under a key like
                        // "ServiceLastOA_StockUnitsID/" plus DatabaseName, and FormClosing writes
                        // it back. When the setting is absent, the new service's own
                        // OA_StockUnitsID is the default, so nothing changes.
                        int tempOA_StockUnitsID = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "ServiceLastOA_StockUnitsID/" + ActiveDatabase.DatabaseName, MyService.OA_StockUnitsID.ToString(), this.MyORIS_Interface, true));
                        // Zero means no remembered unit. A nonzero ID is applied only if the stock
                        // unit can still be read, so a deleted unit leaves the service's own unit
                        // in place.
                        if (tempOA_StockUnitsID != 0)
                        {
                            if (MyStockUnits.Get(tempOA_StockUnitsID, this.ActiveDatabase, true))
                            {
                                MyService.OA_StockUnitsID = MyStockUnits.ID;
                                MyService.Unit = MyStockUnits.Unit;
                            }
                        }
                        break;

                    case ActionTypeENUM.ActionType_Update:
                        // ItemGroupID remembers the loaded group, and the group picker opens
                        // positioned on it.
                        if (!MyService.Get(ID, this.ActiveDatabase, true)) { return false; }
                        ItemGroupID = MyService.OA_ItemGroupID;
                        // The picker mirrors the stored close date: a null date gives the
                        // unchecked, blank picker, and a real date gives a checked picker showing
                        // it in DateFormat.
                        if (MyService.IsCloseDateNULL)
                        {
                            dateTimePickerCloseDate.Checked = false;
                            dateTimePickerCloseDate.CustomFormat = " ";
                        }
                        else
                        {
                            dateTimePickerCloseDate.Value = MyService.CloseDate;
                            dateTimePickerCloseDate.Checked = true; ;
                            dateTimePickerCloseDate.CustomFormat = DateFormat;
                        }
                        break;
                }
            }
            else
            {
                // For an external service, the action comes from the object and overrides the
                // constructor argument, so the title and Save's insert-or-update decision follow
                // the object.
                UpdateAction = MyService.UpdateAction;
                // Value is assigned only when a date exists, so a null close date leaves the
                // picker value as it was and only unchecks and blanks it.
                if (!MyService.IsCloseDateNULL) { dateTimePickerCloseDate.Value = MyService.CloseDate; }
                dateTimePickerCloseDate.Checked = !MyService.IsCloseDateNULL;
                dateTimePickerCloseDate.CustomFormat = MyService.IsCloseDateNULL ? " " : DateFormat;
            }
            #endregion

            #region Popunjavanje polja
            // The title is changed before TranslateForm runs below.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                this.Text = "New Service";
            }

            // From here every visible field is a copy of MyService. The lookup handlers later set
            // the ID properties on MyService directly, while Save copies back only the plain text
            // and value fields.
            textBoxCode.Text = MyService.Code;
            textBoxID.Text = MyService.ID.ToString();
            textBoxName.Text = MyService.Name;
            oucComboButtonExpenseAccountForServicePurchase.textBox1.Text = MyService.ExpenseAccountForServicePurchase;
            oucNumericTextBoxSalePrice.numericTextBox1.Text = MyService.SalePrice.ToString();
            oucComboButtonCurrency.textBox1.Text = MyService.Currencies.ToString();
            oucComboButtonUnit.textBox1.Text = MyService.Unit;
            oucComboButtonGroupCode.textBox1.Text = MyService.ItemGroupCode;
            textBoxGroup.Text = MyService.ItemGroup;
            oucComboButtonCostUnitCode.textBox1.Text = MyService.CostUnitCode;
            textBoxCostUnit.Text = MyService.CostUnit;
            oucComboButtonCommnet.textBox1.Text = MyService.Comment;
            #endregion

            #region Prevodjenje
            // LocRM is set here, or in the constructor when Init returns early. Save and the
            // lookup handlers read LocRM.BaseName.
            LocRM = MyVELVETRO_Tools.TranslateForm(this.GetType().Assembly.FullName, this, MyORIS_Interface, toolTip1);

            #region Definisanje vrednosti enumeratora za VAT TYPE kao podrska za Combo
            // Items are added for enum values 0, 1 and 2 in order, each translated through LocRM,
            // so a combo index equals the VATTypeItemENUM value. Clearing first keeps a second
            // Init from doubling the list.
            comboBoxVATType.Items.Clear();
            for (int i = 0; i < 3; i++)
            {
                comboBoxVATType.Items.Add(MyVELVETRO_Tools.TranslateString(((VATTypeItemENUM)i).ToString(), this.LocRM));
            }
            #endregion

            // Selection by the enum's integer works because of the index order above. A VATType
            // outside 0..2 throws, and the constructor's catch logs it.
            comboBoxVATType.SelectedIndex = (int)MyService.VATType;
            #endregion

            #endregion

            #region Indikator zavrsetka obrade
            // Reached only on success; failure paths return before this and rely on the
            // constructor to reset the cursor.
            Cursor.Current = Cursors.Default;
            #endregion

            // Returning true tells the constructor that translation has already happened here.
            return true;
        }

        /// <summary>
        /// Dugme za unos izmena u sql server.
        /// </summary>
        /// <param name="sender">The _ System.Object.</param>
        /// <param name="e">The EventArgs.</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            #region Provera obaveznog unosa
            //Ukoliko je prazno polje Code - izlaz
            if (textBoxCode.Text == "")
            {
                // Code is required. The helper marks the text box, and the method returns before
                // anything is written to MyService.
                MyVELVETRO_Tools.AlarmIsReaqired(textBoxCode);
                return;
            }

            // A unit is required too. The unit handler clears this text when a typed unit is not
            // found, so an unknown unit also stops here.
            if (oucComboButtonUnit.textBox1.Text == "")
            {
                oucComboButtonUnit.AlarmIsReaqired();
                return;
            }
            #endregion

            #region Ulazak u obradu
            // From here on, every path resets the cursor or closes the form.
            Cursor.Current = Cursors.WaitCursor;

            #region Popunjavanje BO.Service
            // Only text-like fields are copied. Unit, expense account, group and cost unit IDs
            // were already set on MyService by the lookup handlers.
            MyService.Code = textBoxCode.Text;
            MyService.Name = textBoxName.Text;
            MyService.ExpenseAccountForServicePurchase = oucComboButtonExpenseAccountForServicePurchase.textBox1.Text;
            // The sale price text is parsed through GetDoubleValue before it is stored.
            MyService.SalePrice = MyORIS_Tools.GetDoubleValue(oucNumericTextBoxSalePrice.numericTextBox1.Text, 8);
            MyService.Currencies = oucComboButtonCurrency.textBox1.Text;
            // The index is cast back to the enum, which relies on Init adding the VAT items in
            // enum order 0, 1, 2.
            MyService.VATType = (VATTypeItemENUM)comboBoxVATType.SelectedIndex;
            MyService.Comment = oucComboButtonCommnet.textBox1.Text;
            #endregion

            #region Obrada oko datuma zatvaranja
            // The checkbox, not the value, decides the outcome. An unchecked picker stores a null
            // close date, and whatever date it still holds is ignored.
            if (dateTimePickerCloseDate.Checked)
            {
                MyService.IsCloseDateNULL = false;
                MyService.CloseDate = dateTimePickerCloseDate.Value;
            }
            else
            {
                MyService.IsCloseDateNULL = true;
            }
            #endregion

            // Inserts are always written. An existing service is written only when the dirty
            // tracker saw a change, so saving an untouched record skips the database but still
            // closes with OK and returns the ID.
            if (MyService.UpdateAction != ActionTypeENUM.ActionType_Update || (MyService.UpdateAction == ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty))
            {
                // On failure the recorded errors are shown using the resource base name from Init,
                // the cursor is restored and the form stays open so the user can correct and
                // retry.
                if (!MyService.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            // Read after Update, so for an insert this is whatever ID MyService holds once it has
            // been written, and the caller reads it from the public field.
            this.ID = MyService.ID; //ID se return-uje u calling proceduru.
            // Clearing the flag before Close keeps FormClosing from asking about unsaved changes
            // that were just saved.
            _dirtyTracker.IsDirty = false;
            //Gasi se defaultno modalna forma i vraca u calling proceduru.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            // Close runs FormClosing and FormClosed, which disposes the business objects, so
            // nothing after this may use them.
            this.Close();
            #endregion

            #region Obrada zavrsena
            // Runs after the form has already closed; it only restores the cursor.
            Cursor.Current = Cursors.Default;
            #endregion

        }

        /// <summary>
        /// Provera da li postoji vec code u bazi, kao pomoc pri unosu
        /// </summary>
        /// <returns>Da li nastaviti</returns>
        private bool CheckCodeExistance()
        {
            // Returns true only when an OA_Items row with this code exists and the user answers
            // No; false means no match, or the user chose to add anyway.
            System.Data.DataTable dt2 = new System.Data.DataTable();
            // Single quotes in the code are doubled so that a value such as A'B stays inside the
            // N'...' literal of the query.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Items] WHERE [Code]=N'" + textBoxCode.Text.Replace("'", "''") + "'", dt2, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
            if (dt2.Rows.Count == 0) { return false; }

            // The prompt shows the typed code and the Name of the first matching row, and No is
            // the default button, so pressing Enter keeps the true result.
            if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Item with mentioned code already exists!</T>" + "\n[" + textBoxCode.Text + "]\n[" + dt2.Rows[0][0].ToString() + "]" + "\n\n<T>Add item anyway?</T>", MyORIS_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Attention!", MyORIS_Interface, "JaldaDor"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes) { return false; }

            return true;
        }

        /// <summary>
        /// Izlaz iz forme.
        /// </summary>
        /// <param name="sender">The _ System.Object.</param>
        /// <param name="e">The EventArgs.</param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Close goes through FormClosing, so unsaved changes still get the confirmation
            // prompt.
            this.Close();
        }

        /// <summary>
        /// Ucitavanje forme.
        /// </summary>
        /// <param name="sender">The _ System.Object.</param>
        /// <param name="e">The EventArgs.</param>
        private void FormServiceUpdate_Load(object sender, EventArgs e)
        {
            // Applies the options stored for this form's name; FormClosing saves them back through
            // SaveFormOptionsInToUI.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, this.MyORIS_Interface);

            // Shows any errors recorded while the constructor and Init ran, for example a failed
            // Get or an exception caught there.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, this.GetType().Assembly.FullName);
            }

            // Focus starts on Code with the caret at position 0 and nothing selected.
            this.ActiveControl = textBoxCode;
            textBoxCode.Select(0, 0);

            // The tracker is created after Init has filled the controls, so the loaded values
            // count as clean. An external service is marked dirty from the start, so Save writes
            // it even if nothing is edited and closing asks first.
            _dirtyTracker = new ClassFormDirtyTracker(this, "");
            if (BOServiceIsExternal)
            {
                _dirtyTracker.IsDirty = true;
            }
        }

        /// <summary>
        /// Nemoguce izaci ukoliko postoje promene bez prvog upozorenja.
        /// </summary>
        /// <param name="sender">The _ System.Object.</param>
        /// <param name="e">The FormClosingEventArgs.</param>
        private void FormServiceUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If there are changes and the user does not confirm, closing is cancelled and nothing
            // below runs, so no options are saved.
            if (_dirtyTracker.IsDirty)
            {
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text))
                {
                    e.Cancel = true;
                    return;
                }
            }
                

            // Saves form options and the service's current unit ID under the per-database key; the
            // next new service in Init picks that unit up.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("CurrentSettings", "ServiceLastOA_StockUnitsID/" + ActiveDatabase.DatabaseName, MyService.OA_StockUnitsID.ToString(), this.MyORIS_Interface);
            // Cleared so a repeated close of the same form does not ask a second time.
            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// Escape zatvara formu, Enter snima podatke.
        /// </summary>
        /// <param name="sender">The _ System.Object.</param>
        /// <param name="e">The KeyEventArgs.</param>
        private void FormServiceUpdate_KeyDown(object sender, KeyEventArgs e)
        {           
            // KeyPreview is set in the designer, so the form sees keys before the focused control.
            // Escape closes the form and Return saves, each only when DetectFocusOnFormControll
            // returns true.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
                return;
            }

            if (e.KeyCode == Keys.Return && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // Called with null arguments, which is safe because buttonOK_Click never reads
                // sender or e.
                buttonOK_Click(null, null);
            }

        }

        /// <summary>
        /// Postavljanje podrske za kontrolu OUCComboButtonUnit
        /// </summary>
        /// <param name="sender">The _ System.Object.</param>
        /// <param name="e">The OUCComboButtonEventArgs.</param>
        private void oucComboButtonUnit_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            #region Fill List
            // Each combo-button event is one of three cases checked in order: list fill (returns
            // early), button click, or a key press in the else branch.
            if (e.FillComboListValueNeeded == true)
            {
                // The list is cleared first so each fill shows only the rows of this query.
                e.ComboList.Clear();

                // Uppercased text matches units that start with it or comments that contain it.
                // The LIKE clauses declare their escape character, results are ordered by Unit and
                // capped at ComboButtonListItemsCount rows, and on failure the errors are shown
                // and the list stays empty.
                if (!MyStockUnits.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Unit]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonUnit.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'" + " OR " + " UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonUnit.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Unit]", 0)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, this.GetType().Assembly.FullName); return; }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each row holds the display text, the unit and its ID. For unit "h" with
                    // comment "hour" the display is "h - hour"; with an empty comment it is just
                    // "h".
                    e.ComboList.Rows.Add(new object[] {ListForBrows.Rows[i]["Unit"] + (ListForBrows.Rows[i]["Comment"].ToString()=="" ? "" : " - " + ListForBrows.Rows[i]["Comment"]), ListForBrows.Rows[i]["Unit"].ToString(), ListForBrows.Rows[i]["OA_StockUnitsID"].ToString() });
                }
                return;
            }
            #endregion

            #region Button clicked
            if (e.ButtonClicked == true)
            {
                // The picker opens positioned on the service's current unit ID.
                FormStockUnits frmStockUnits = new FormStockUnits(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyService.OA_StockUnitsID.ToString());
                if (frmStockUnits.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // SelectedIDs is comma-separated and only the first entry is used, so "12,15"
                    // picks unit 12.
                    string[] StringTempArray = frmStockUnits.SelectedIDs.Split(',');
                    if (StringTempArray.Length >= 0)
                    {
                        MyService.OA_StockUnitsID = MyORIS_Tools.GetIntValue(StringTempArray[0]);
                        // Only the ID and the text change here. MyService.Unit keeps its loaded
                        // value, which Escape restores.
                        oucComboButtonUnit.textBox1.Text = MyORIS_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID=" + StringTempArray[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                    }
                }
            }
            #endregion

            #region Key pressed
            else
            {
                // Return or Tab checks the typed text by looking up a unit with exactly that text.
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    // When not found, the recorded error is cleared instead of shown, and the text
                    // and ID are emptied, so Save's required-unit check blocks saving.
                    if (!MyStockUnits.Get(oucComboButtonUnit.textBox1.Text, ActiveDatabase, true))
                    {
                        ActiveDatabase.ErrorClear();
                        oucComboButtonUnit.textBox1.Text = "";
                        MyService.OA_StockUnitsID = 0;
                        return;
                    }
                    else
                    {
                        MyService.OA_StockUnitsID = MyStockUnits.ID;
                    }
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    // Escape reverts the text to MyService.Unit, the value set when the service
                    // was loaded, without touching OA_StockUnitsID.
                    oucComboButtonUnit.textBox1.Text = MyService.Unit;
                }
            }
            #endregion

        }

        /// <summary>
        /// Postavljanje podrske za kontrolu OUCComboButtonExpenseAccountForServicePurchase
        /// </summary>
        /// <param name="sender">The _ System.Object.</param>
        /// <param name="e">The OUCComboButtonEventArgs.</param>
        private void oucComboButtonExpenseAccountForServicePurchase_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            #region Fill List
            // Same three-case structure as the unit lookup, over accounts.
            if (e.FillComboListValueNeeded == true)
            {
                e.ComboList.Clear();

                OA_BusinessObject.Account BOAccount = new OA_BusinessObject.Account();

                // Matches accounts starting with the typed text or names containing it, ordered by
                // Account and capped at ComboButtonListItemsCount.
                if (!BOAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonExpenseAccountForServicePurchase.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'" + " OR " + " UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonExpenseAccountForServicePurchase.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, this.GetType().Assembly.FullName); return; }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Rows have only two columns, the display "Account - Name" and the account
                    // itself; unlike the unit list there is no ID column.
                    e.ComboList.Rows.Add(new object[] {ListForBrows.Rows[i]["Account"] + " - " + ListForBrows.Rows[i]["Name"], ListForBrows.Rows[i]["Account"].ToString() });
                }
                return;
            }
            #endregion

            #region Button clicked
            if (e.ButtonClicked == true)
            {
                // The picker opens positioned on the service's current account ID.
                FormAccounts frmAccount = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyService.OA_AccountsID.ToString());
                if (frmAccount.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string[] StringTempArray = frmAccount.SelectedIDs.Split(',');
                    if (StringTempArray.Length >= 0)
                    {
                        // The first selected ID is stored, and the account number is read from
                        // OA_Accounts for display; Save copies that text into
                        // ExpenseAccountForServicePurchase.
                        MyService.OA_AccountsID = MyORIS_Tools.GetIntValue(StringTempArray[0]);
                        oucComboButtonExpenseAccountForServicePurchase.textBox1.Text = MyORIS_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + StringTempArray[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                    }
                }
            }
            #endregion

            #region Key pressed
            else if (e.PressedKey == System.Windows.Forms.Keys.Return || e.PressedKey == System.Windows.Forms.Keys.Tab)
            {
                // An empty text leaves OA_AccountsID unchanged. Otherwise the account is looked up
                // by its text and, on success, its ID is stored.
                if (oucComboButtonExpenseAccountForServicePurchase.textBox1.Text != "")
                {
                    MyAccount.Get(oucComboButtonExpenseAccountForServicePurchase.textBox1.Text, ActiveDatabase, true);
                    // Success is judged by ActiveDatabase.IsError rather than by the return value
                    // of Get; on error the messages are shown and the ID stays as it was.
                    if (ActiveDatabase.IsError())
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
                        return;
                    }
                    else
                    {
                        MyService.OA_AccountsID = MyAccount.ID;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Postavljanje podrske za kontrolu OUCComboButtonGroup
        /// </summary>
        /// <param name="sender">The _ System.Object.</param>
        /// <param name="e">The OUCComboButtonEventArgs.</param>
        private void oucComboButtonGroup_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            #region Fill List
            // Its body matches oucComboButtonGroupCode_OUCComboButtonChanged further down.
            if (e.FillComboListValueNeeded == true)
            {
                e.ComboList.Clear();

                OA_BusinessObject.ItemGroup BOItemGroup = new OA_BusinessObject.ItemGroup();

                // Matches groups whose Name or CPV code contains the uppercased text, ordered by
                // CPV code then Name.
                if (!BOItemGroup.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonGroupCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'" + " OR " + "UPPER([CPV code]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonGroupCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[CPV code],[Name]", 0)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, this.GetType().Assembly.FullName); return; }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // The third column carries the group ID after the display text and the CPV
                    // code.
                    e.ComboList.Rows.Add(new object[] {ListForBrows.Rows[i]["CPV code"] + " - " + ListForBrows.Rows[i]["Name"], ListForBrows.Rows[i]["CPV code"].ToString(), ListForBrows.Rows[i]["OA_ItemGroupID"].ToString() });
                }
                return;
            }
            #endregion

            #region Button clicked
            if (e.ButtonClicked == true)
            {
                // The picker opens on ItemGroupID, the group loaded in Init, which selections made
                // here do not change.
                FormItemGroup frmItemGroup = new FormItemGroup(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, this.ItemGroupID.ToString());
                if (frmItemGroup.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string[] StringTempArray = frmItemGroup.SelectedIDs.Split(',');
                    if (StringTempArray.Length >= 0)
                    {

                        // After the ID is set, the shown code and group name are read back from
                        // MyService rather than from the picker.
                        MyService.OA_ItemGroupID = MyORIS_Tools.GetIntValue(StringTempArray[0]);
                        // Tag keeps the chosen ID as text for the Return/Tab branch to read.
                        oucComboButtonGroupCode.Tag = MyService.OA_ItemGroupID.ToString();
                        oucComboButtonGroupCode.textBox1.Text = MyService.ItemGroupCode;
                        textBoxGroup.Text = MyService.ItemGroup;
                    }
                }
            }
            #endregion
            #region Key pressed
            else if (e.PressedKey == System.Windows.Forms.Keys.Return || e.PressedKey == System.Windows.Forms.Keys.Tab)
            {
                // A nonempty Tag is checked with Get, and the ID is stored only if no error is
                // recorded; an empty Tag clears the group to 0. Either way the text boxes are then
                // refilled from MyService, replacing whatever was typed.
                if (oucComboButtonGroupCode.Tag != "")
                {
                    OA_BusinessObject.ItemGroup BOItemGroup = new OA_BusinessObject.ItemGroup();
                    BOItemGroup.Get(MyORIS_Tools.GetIntValue(oucComboButtonGroupCode.Tag), ActiveDatabase, true);
                    if (ActiveDatabase.IsError())
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
                    }
                    else
                    {
                        MyService.OA_ItemGroupID = MyORIS_Tools.GetIntValue(oucComboButtonGroupCode.Tag);
                    }
                }
                else
                {
                    MyService.OA_ItemGroupID = 0;
                }
                oucComboButtonGroupCode.textBox1.Text = MyService.ItemGroupCode;
                textBoxGroup.Text = MyService.ItemGroup;
            }
            #endregion
        }

        #region TextBoxName
        /// <summary>
        /// Works with the PreviewKeyDown handler below: a Return flagged there has its character
        /// swallowed here, so the multiline name gets no line break while the form's KeyDown still
        /// treats Return as Save.
        /// </summary>
        private void textBoxName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (RemoveEmterFromText)
            {
                e.Handled = true;
                // The flag is reset so only the one keystroke that set it is swallowed.
                RemoveEmterFromText = false;
            }
        }

        /// <summary>
        /// PreviewKeyDown is raised before KeyPress, which is why the flag is set here and read
        /// there.
        /// </summary>
        private void textBoxName_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                RemoveEmterFromText = true;
            }
        }
        #endregion

        #region DtpCloseDate
        /// <summary>
        /// Keeps the display in step with the checkbox each time the picker raises ValueChanged.
        /// </summary>
        private void dateTimePickerCloseDate_ValueChanged(object sender, EventArgs e)
        {
            SetDateTimePickerFormat(sender);
        }

        private void SetDateTimePickerFormat(object sender)
        {
            // Checked shows the date in DateFormat, and unchecked shows a single space, so an
            // unset close date looks empty.
            if (((DateTimePicker)sender).Checked)
            {
                ((DateTimePicker)sender).CustomFormat = DateFormat;
            }
            else
            {
                ((DateTimePicker)sender).CustomFormat = " ";
            }
        }
        #endregion

        #region OUCComboButtonCurrency
        /// <summary>
        /// Handles only list fill and button click; there is no key branch, so typed currency text
        /// is neither checked nor changed here, and Save copies it as it is.
        /// </summary>
        private void oucComboButtonCurrency_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            #region Fill List
            // List fill returns early, like the other lookups.
            if (e.FillComboListValueNeeded == true)
            {
                e.ComboList.Clear();

                OA_BusinessObject.Currency BOCurrency = new OA_BusinessObject.Currency();

                // Matches currencies starting with the typed text or names containing it, ordered
                // by Currency.
                if (!BOCurrency.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Currency]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCurrency.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'" + " OR " + "UPPER([Name]) Like N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCurrency.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Currency]", 0)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, this.GetType().Assembly.FullName); return; }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Rows hold the display "Currency - Name" and the currency code.
                    e.ComboList.Rows.Add(new object[] {ListForBrows.Rows[i]["Currency"] + " - " + ListForBrows.Rows[i]["Name"], ListForBrows.Rows[i]["Currency"].ToString() });
                }
                return;
            }
            #endregion

            #region Button clicked
            // The currency picker receives the server date, and an ID found from the typed text,
            // so it opens positioned on that currency.
            if (e.ButtonClicked == true)
            {
                //Prosledjuje se trenutni datum kako bi se forma pozicionirala na valutu.
                DPCCstruct tempDPCC = new DPCCstruct();
                // Server time is used instead of the local clock, so the date follows the database
                // server.
                tempDPCC.Date = MyTools.GetServerDateTime(ActiveDatabase);
                //Prosledjuje se trenutno selektovana valuta na formi.
                int ValutaForDPCC = 0;

                // Stays 0 when the text is blank or no currency matches it, and the picker then
                // gets "0".
                if (oucComboButtonCurrency.textBox1.Text.Trim() != "")
                {
                    OA_BusinessObject.Currency BOCurency = new OA_BusinessObject.Currency();
                    if (BOCurency.Get(oucComboButtonCurrency.textBox1.Text, this.ActiveDatabase, true))
                    {
                        ValutaForDPCC = BOCurency.ID;
                    }
                }

                // Shown modally; its SelectedIDs are read only when it returns OK.
                FormCurrencies frmCurrencies = new FormCurrencies(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, tempDPCC, ValutaForDPCC.ToString());
                if (frmCurrencies.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {

                    // Only the first selected ID is used, and its currency code is written through
                    // the sender, which is this same control.
                    string[] StringTempArray = frmCurrencies.SelectedIDs.Split(',');
                    if (StringTempArray.Length >= 0)
                    {
                        ((OUCComboButton)sender).textBox1.Text = MyORIS_Tools.GetValue("Currency", "OA_Currencies", "OA_CurrenciesID=" + StringTempArray[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                    }
                }
            }
            #endregion
        }
        #endregion

        #region OUCComboButtonCommnet
        /// <summary>
        /// Comments can be picked from a list or a picker; the picker path appends text rather than
        /// replacing it.
        /// </summary>
        private void oucComboButtonCommnet_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            #region Fill List
            // List fill returns early, as in the other lookups.
            if (e.FillComboListValueNeeded == true)
            {
                e.ComboList.Clear();

                // Matches comments containing the uppercased text anywhere, ordered by Comment.
                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCommnet.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, this.GetType().Assembly.FullName); return; }


                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Display and value are both the comment text, so picking a row puts the text
                    // itself in the box.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString() });
                }
                return;
            }
            #endregion

            #region Button clicked
            if (e.ButtonClicked == true)
            {
                // The picker gets no starting ID, unlike the other lookups.
                FormComments frmComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface);
                if (frmComments.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Every selected ID is used, each comment appended with a single space.
                    // Starting empty with IDs "3,7", the box ends up as the text of comment 3, a
                    // space, then the text of comment 7.
                    string[] StringTempArray = frmComments.SelectedIDs.Split(',');
                    for (int i = 0; i < StringTempArray.Length; i++)
                    {
                        if (oucComboButtonCommnet.textBox1.Text == "")
                        {
                            oucComboButtonCommnet.textBox1.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + StringTempArray[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                        }
                        else
                        {
                            oucComboButtonCommnet.textBox1.Text = oucComboButtonCommnet.textBox1.Text + " " + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + StringTempArray[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);

                        }
                    }

                    // The caret is moved to the end of the combined text.
                    oucComboButtonCommnet.textBox1.SelectionStart = oucComboButtonCommnet.textBox1.Text.Length;
                }
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Oslobadjanje resursa pri zatvaranju forme.
        /// </summary>
        /// <param name="sender">The _ System.Object.</param>
        /// <param name="e">The FormClosedEventArgs.</param>
        private void FormServiceUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Disposes the helper and business objects once the form has closed; nothing may use
            // them afterwards.
            ListForBrows = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            // An external service is left undisposed, since the caller passed it in and may still
            // read it.
            if (!BOServiceIsExternal)
            {
                MyService.Dispose();
            }
            MyStockUnits.Dispose();
            MyAccount.Dispose();
            MyTools.Dispose();
            MyComments.Dispose();

            // A forced collection runs only when EnableLaunchGCC is the text "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect(); //Garbage collector.
            }
        }


        /// <summary>
        /// Postavljanje podrske za kontrolu OUCComboButtonCostUnitCode
        /// </summary>
        /// <param name="sender">The _ System.Object.</param>
        /// <param name="e">The OUCComboButtonEventArgs.</param>
        private void oucComboButtonCostUnit_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            #region Fill List
            // Same three-case structure as the group lookup, over cost units.
            if (e.FillComboListValueNeeded == true)
            {
                e.ComboList.Clear();

                OA_BusinessObject.CostUnit BOCostUnit = new OA_BusinessObject.CostUnit();

                // Matches cost units whose Name or Code contains the uppercased text, ordered by
                // Code then Name.
                if (!BOCostUnit.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCostUnitCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'" + " OR " + "UPPER([Code]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCostUnitCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Code],[Name]", 0)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, this.GetType().Assembly.FullName); return; }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // The third column carries the cost unit ID after the display and the code.
                    e.ComboList.Rows.Add(new object[] {ListForBrows.Rows[i]["Code"] + " - " + ListForBrows.Rows[i]["Name"], ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_CostUnitID"].ToString() });
                }
                return;
            }
            #endregion

            #region Button clicked
            if (e.ButtonClicked == true)
            {
                // Unlike the group picker, this one opens on the service's current cost unit ID,
                // so it follows earlier selections.
                FormCostUnit frmCostUnit = new FormCostUnit(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyService.OA_CostUnitID.ToString());
                if (frmCostUnit.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string[] StringTempArray = frmCostUnit.SelectedIDs.Split(',');
                    if (StringTempArray.Length >= 0)
                    {

                        // The ID is stored, Tag keeps it for Return/Tab, and the shown code and
                        // name are read back from MyService.
                        MyService.OA_CostUnitID = MyORIS_Tools.GetIntValue(StringTempArray[0]);
                        oucComboButtonCostUnitCode.Tag = MyService.OA_CostUnitID.ToString();
                        oucComboButtonCostUnitCode.textBox1.Text = MyService.CostUnitCode;
                        textBoxCostUnit.Text = MyService.CostUnit;
                    }
                }
            }
            #endregion
            #region Key pressed
            else if (e.PressedKey == System.Windows.Forms.Keys.Return || e.PressedKey == System.Windows.Forms.Keys.Tab)
            {
                // A nonempty Tag is checked with Get, and the ID is stored only when no error is
                // recorded; an empty Tag clears it to 0. The text boxes are then refilled from
                // MyService, replacing typed text.
                if (oucComboButtonCostUnitCode.Tag != "")
                {
                    OA_BusinessObject.CostUnit BOCostUnit = new OA_BusinessObject.CostUnit();
                    BOCostUnit.Get(MyORIS_Tools.GetIntValue(oucComboButtonCostUnitCode.Tag), ActiveDatabase, true);
                    if (ActiveDatabase.IsError())
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
                    }
                    else
                    {
                        MyService.OA_CostUnitID = MyORIS_Tools.GetIntValue(oucComboButtonCostUnitCode.Tag);
                    }
                }
                else
                {
                    MyService.OA_CostUnitID = 0;
                }
                oucComboButtonCostUnitCode.textBox1.Text = MyService.CostUnitCode;
                textBoxCostUnit.Text = MyService.CostUnit;
            }
            #endregion
        }

        /// <summary>
        /// Postavljanje podrske za kontrolu OUCComboButtonGroupCode
        /// </summary>
        /// <param name="sender">The _ System.Object.</param>
        /// <param name="e">The OUCComboButtonEventArgs.</param>
        private void oucComboButtonGroupCode_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            #region Fill List
            // The handler the designer attaches to the group lookup; list fill returns early.
            if (e.FillComboListValueNeeded == true)
            {
                e.ComboList.Clear();

                OA_BusinessObject.ItemGroup BOItemGroup = new OA_BusinessObject.ItemGroup();

                // Matches groups whose Name or CPV code contains the uppercased text, ordered by
                // CPV code then Name, capped at ComboButtonListItemsCount.
                if (!BOItemGroup.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonGroupCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'" + " OR " + "UPPER([CPV code]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonGroupCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[CPV code],[Name]", 0)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, this.GetType().Assembly.FullName); return; }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Rows hold the display "CPV code - Name", the CPV code and the group ID.
                    e.ComboList.Rows.Add(new object[] {ListForBrows.Rows[i]["CPV code"] + " - " + ListForBrows.Rows[i]["Name"], ListForBrows.Rows[i]["CPV code"].ToString(), ListForBrows.Rows[i]["OA_ItemGroupID"].ToString() });
                }
                return;
            }
            #endregion

            #region Button clicked
            if (e.ButtonClicked == true)
            {
                // The picker opens on ItemGroupID from Init, not on a group chosen later in this
                // dialog.
                FormItemGroup frmItemGroup = new FormItemGroup(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, this.ItemGroupID.ToString());
                if (frmItemGroup.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string[] StringTempArray = frmItemGroup.SelectedIDs.Split(',');
                    if (StringTempArray.Length >= 0)
                    {

                        // The first selected ID is stored and Tag keeps it, and the shown code and
                        // name are then read back from MyService.
                        MyService.OA_ItemGroupID = MyORIS_Tools.GetIntValue(StringTempArray[0]);
                        oucComboButtonGroupCode.Tag = MyService.OA_ItemGroupID.ToString();
                        oucComboButtonGroupCode.textBox1.Text = MyService.ItemGroupCode;
                        textBoxGroup.Text = MyService.ItemGroup;
                    }
                }
            }
            #endregion
            #region Key pressed
            else if (e.PressedKey == System.Windows.Forms.Keys.Return || e.PressedKey == System.Windows.Forms.Keys.Tab)
            {
                // Return or Tab checks the group in Tag rather than the typed text. A failed Get
                // leaves the ID as it was and shows the errors, and an empty Tag clears the group
                // to 0.
                if (oucComboButtonGroupCode.Tag != "")
                {
                    OA_BusinessObject.ItemGroup BOItemGroup = new OA_BusinessObject.ItemGroup();
                    BOItemGroup.Get(MyORIS_Tools.GetIntValue(oucComboButtonGroupCode.Tag), ActiveDatabase, true);
                    if (ActiveDatabase.IsError())
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
                    }
                    else
                    {
                        MyService.OA_ItemGroupID = MyORIS_Tools.GetIntValue(oucComboButtonGroupCode.Tag);
                    }
                }
                else
                {
                    MyService.OA_ItemGroupID = 0;
                }
                // Both boxes are refilled from MyService on every Return or Tab, so typed text
                // that was not picked from the list is replaced by the current group.
                oucComboButtonGroupCode.textBox1.Text = MyService.ItemGroupCode;
                textBoxGroup.Text = MyService.ItemGroup;
            }
            #endregion
        }


    }
}
