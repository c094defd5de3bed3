/*
 * Dialog for creating or editing one currency record: its code, name and image, a rate date, a
 * quantity and rate against one or two register currencies, and buy and sale rates. The
 * constructor stores the database and interface context and calls Init, which creates, loads or
 * adopts the currency business object, fills the controls and hides rows that do not apply. Load
 * restores the recalculate setting and creates the dirty tracker. The OK, closing and image-change
 * handlers all read or set that tracker, so they depend on Load having run. Saving copies the
 * controls back into the business object and writes it; closing asks for confirmation while
 * unsaved changes remain, then stores the UI settings.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

namespace JaldaDor
{
    public partial class FormCurrenciesUpdate : Form
    {
       /// <summary>
       /// Helper objects owned by this form; both are disposed in FormCurrenciesUpdate_FormClosed.
       /// </summary>
       VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
       GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        //Local resourse manager
        System.Resources.ResourceManager LocRM;

        /// <summary>
        /// Input for an update; after a successful save it holds the saved currency's ID, so a
        /// caller can read the ID of a newly inserted record.
        /// </summary>
        public int ID;
        /// <summary>
        /// Holds a GalmeBex.ActionTypeENUM value as an int. When a currency object is passed in,
        /// Init replaces it with that object's own UpdateAction.
        /// </summary>
        public int UpdateAction;
        private OA_BusinessObject.Currency MyCurrency = new OA_BusinessObject.Currency();
        private OA_BusinessObject.Parameters MyParameters = new OA_BusinessObject.Parameters();
        private DateTime DateForCurrerncyRate;

        //11.02.2016
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Created in FormCurrenciesUpdate_Load, not in the constructor, so every handler that
        /// touches it must run after Load.
        /// </summary>
        private VELVETRO.ClassFormDirtyTracker _dirtyTracker;//11.02.2016
        /// <summary>
        /// Selects which of the two connection fields below is assigned; the other stays null.
        /// </summary>
        private bool isDBCompactEdition; //31.05.2016
        private SqlConnection DBConnection = null;//31.05.2016
        private SqlCeConnection DBCeConnection = null;//31.05.2016
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;//17.02.2016
        /// <summary>
        /// True when the caller supplied the Currency object. In that case Init does not load it,
        /// Load marks the form dirty so Save writes it, and FormClosed leaves its disposal to the
        /// caller.
        /// </summary>
        private bool BOCurrencyIsExternal;//07.10.2017


        /// <summary>
        /// pCurrency is optional; pDateForCurrerncyRate may be DateTime.MinValue, which Init
        /// replaces with the server time.
        /// </summary>
        public FormCurrenciesUpdate(int pUpdateAction, int pID, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, DateTime pDateForCurrerncyRate, OA_BusinessObject.Currency pCurrency = null)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;//06.06.2016
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
           DateForCurrerncyRate = pDateForCurrerncyRate;


            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;//06.06.2016
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;//06.06.2016
            }

            MyORIS_Interface = pORIS_Interface;//17.02.2016

            // Replaces the freshly constructed Currency field with the caller's object.
            if (pCurrency != null)
            {
                BOCurrencyIsExternal = true;
                MyCurrency = pCurrency;
            }

            // Runs after the fields above are set, and before Init, because Init writes into the
            // controls it creates.
            InitializeComponent();

            this.ShowInTaskbar = false;
            // Shows the dialog in the taskbar only when it has no owner form.
            if (this.Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }

            // Exceptions from Init are not rethrown; they are recorded in ActiveDatabase's error
            // list, and FormCurrenciesUpdate_Load displays them when ErrorsCount is above zero.
            try
            {               
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }            
        } //Конструктор                     

        //Methods
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            if (!BOCurrencyIsExternal)
            {
                switch (UpdateAction)
                {
                    // For a new currency, the rate date is replaced by the start date read from
                    // the database before the new record is prepared.
                    case ((int)GalmeBex.ActionTypeENUM.ActionType_Insert):
                        OA_BusinessObject.Tools MyBOTools = new OA_BusinessObject.Tools();//20.10.2017
                        DateForCurrerncyRate = MyBOTools.GetStartDate(ActiveDatabase);//20.10.2017

                        // A false result returns before any control is filled.
                        if (!MyCurrency.AddNew(ActiveDatabase))
                        {
                            return false;
                        }
                        break;
                    case ((int)GalmeBex.ActionTypeENUM.ActionType_Update):
                        // Loads the currency with its rates as of DateForCurrerncyRate.
                        if (!MyCurrency.GetByID(ID, DateForCurrerncyRate, ActiveDatabase, true))
                        {
                            return false;
                        }
                        break;
                }
            }
            else
            {
                // A supplied object carries its own action, which then decides the window title
                // and the save condition.
                UpdateAction = ((int)MyCurrency.UpdateAction);               
            }

            if (UpdateAction == ((int)GalmeBex.ActionTypeENUM.ActionType_Insert))
            {
                this.Text = "New currency";
            }

            //17.02.2016
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1, false);

            this.textBoxCode.Text = MyCurrency.Currency_;
            this.textBoxName.Text = MyCurrency.Name;
            this.oucImagePicker1.BackgroundImage = MyORIS_Tools.byteArrayToImage(MyCurrency.Image);
            this.oucImagePicker1.ChoosedFileType = MyORIS_Tools.byteArrayImageFormat(MyCurrency.Image);

            //08.06.2016
            if (DateForCurrerncyRate == DateTime.MinValue)
            {
                OA_BusinessObject.Tools MyBOTools = new OA_BusinessObject.Tools();
                DateForCurrerncyRate = MyBOTools.GetServerDateTime(ActiveDatabase);
            }
            dateTimePickerRateDate.Value = DateForCurrerncyRate;

            //19.03.2016
            dateTimePickerRateDate.CustomFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyORIS_Interface, true);

            // "N4" formats the number with four decimals and culture group separators, for example
            // 1234.5 becomes "1,234.5000" in an English culture. buttonOK_Click parses these
            // values back with GetDoubleValue(..., 8).
            this.oucNumericTextBoxRate.numericTextBox1.Text = MyCurrency.Rate.ToString("N4");
            this.oucNumericTextBoxRate2.numericTextBox1.Text = MyCurrency.Rate2.ToString("N4");
            this.oucNumericTextBoxQuantity.numericTextBox1.Text = MyCurrency.NumberOfUnits.ToString();

            //11.02.2016
            oucNumericTextBoxQuantity.numericTextBox1.ForeColor = Color.Black;
            oucNumericTextBoxQuantity.numericTextBox1.Visible = true;
            oucNumericTextBoxQuantity.Visible = true;
            oucNumericTextBoxQuantity.Enabled = true;

            this.oucNumericTextBoxQuantity2.numericTextBox1.Text = MyCurrency.NumberOfUnits2.ToString();
            this.oucNumericTextBoxBuyRate.numericTextBox1.Text = MyCurrency.RateBuy.ToString("N4");
            this.oucNumericTextBSaleRate.numericTextBox1.Text = MyCurrency.RateSale.ToString("N4");

            //10.02.2016
            MyParameters.Get(ActiveDatabase, true);

            this.pictureBoxCurrency.Image = MyORIS_Tools.byteArrayToImage(MyCurrency.Image);
            this.pictureBoxCurrency2.Image = MyORIS_Tools.byteArrayToImage(MyCurrency.Image);
            this.pictureBoxRegistercurrency.Image = MyORIS_Tools.byteArrayToImage(MyParameters.RegisterCurrencyImage);
            this.pictureBoxRegistercurrency2.Image = MyORIS_Tools.byteArrayToImage(MyParameters.RegisterCurrencyImage2);

            this.labelCurrency.Text = MyCurrency.Currency_;
            this.labelCurrency2.Text = MyCurrency.Currency_;
            this.labelRegisterCurrency.Text = MyParameters.RegisterCurrency;
            this.labelRegisterCurrency2.Text = MyParameters.RegisterCurrency2;

            // When this currency is the first register currency, its rate against itself is not
            // edited, so the first rate row and the buy and sale fields are hidden.
            if (MyParameters.RegisterCurrenciesID == MyCurrency.ID)
            {
                oucNumericTextBoxQuantity.Visible = false;
                labelCurrency.Visible = false;
                pictureBoxCurrency.Visible = false;
                label4.Visible = false;
                oucNumericTextBoxRate.Visible = false;
                labelRegisterCurrency.Visible = false;
                pictureBoxRegistercurrency.Visible = false;

                label8.Visible = false;
                label9.Visible = false;
                oucNumericTextBoxBuyRate.Visible = false;
                oucNumericTextBSaleRate.Visible = false;
            }

            // The same applies to the second rate row when this currency is the second register
            // currency.
            if (MyParameters.RegisterCurrenciesID2 == MyCurrency.ID)
            {
                oucNumericTextBoxQuantity2.Visible = false;
                labelCurrency2.Visible = false;
                pictureBoxCurrency2.Visible = false;
                label5.Visible = false;
                oucNumericTextBoxRate2.Visible = false;
                labelRegisterCurrency2.Visible = false;
                pictureBoxRegistercurrency2.Visible = false;
            }

            // Without the dual-register licence, the second row and the auto-recalculate box are
            // always hidden. If the first row is also hidden, the Quantity and Rate headers have
            // no row left under them, so they are hidden too.
            if (MyORIS_Tools.LicenseType != GalmeBex.LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
            {
                oucNumericTextBoxQuantity2.Visible = false;
                labelCurrency2.Visible = false;
                pictureBoxCurrency2.Visible = false;
                label5.Visible = false;
                oucNumericTextBoxRate2.Visible = false;
                labelRegisterCurrency2.Visible = false;
                pictureBoxRegistercurrency2.Visible = false;
                checkBox1.Visible = false;

                if (MyParameters.RegisterCurrenciesID == MyCurrency.ID)
                {
                    label6.Visible = false;
                    label7.Visible = false;
                }
            }

            Cursor.Current = Cursors.Default;

            return true;           

        } //Init

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Hidden controls are still read back, so their loaded values are written unchanged.
            MyCurrency.Currency_ = textBoxCode.Text;
            MyCurrency.Name = textBoxName.Text;
            MyCurrency.Image = MyORIS_Tools.imageToByteArray(this.oucImagePicker1.BackgroundImage, oucImagePicker1.ChoosedFileType);
            MyCurrency.RateDate = dateTimePickerRateDate.Value;
            MyCurrency.Rate = MyORIS_Tools.GetDoubleValue(oucNumericTextBoxRate.numericTextBox1.Text, 8);//27.06.2016
            MyCurrency.NumberOfUnits = MyORIS_Tools.GetIntValue(oucNumericTextBoxQuantity.numericTextBox1.Text);//27.06.2016  
            MyCurrency.RateBuy = MyORIS_Tools.GetDoubleValue(oucNumericTextBoxBuyRate.numericTextBox1.Text, 8);//27.06.2016
            MyCurrency.RateSale = MyORIS_Tools.GetDoubleValue(oucNumericTextBSaleRate.numericTextBox1.Text, 8);//27.06.2016
            MyCurrency.NumberOfUnits2 = MyORIS_Tools.GetIntValue(oucNumericTextBoxQuantity2.numericTextBox1.Text);//27.06.2016
            MyCurrency.Rate2 = MyORIS_Tools.GetDoubleValue(oucNumericTextBoxRate2.numericTextBox1.Text, 8);//27.06.2016

            // Anything other than an Update is always written. An Update is written only when the
            // tracker reports changes; for example, an unchanged existing currency skips the
            // write, but the code still goes on to the recalculation and closes with OK.
            if (MyCurrency.UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Update
                || (MyCurrency.UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty))
            {
                //29.05.2016
                if (!MyCurrency.Update(true))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);

                    Cursor.Current = Cursors.Default;

                    return;
                }
            }

            // Read after the write, so an inserted record's new ID is handed back.
            ID = MyCurrency.ID;

            // Runs only after a successful write or a skipped one. On failure the dialog stays
            // open with the error shown.
            if (checkBox1.Checked)
            {
                if (!MyCurrency.RecalculateSecondRate(dateTimePickerRateDate.Value, ActiveDatabase, 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);

                    Cursor.Current = Cursors.Default;

                    return;
                }

            }

            // Cleared before Close so FormClosing does not ask the confirmation question after a
            // save.
            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;
            this.Close(); //11.02.2016

            Cursor.Current = Cursors.Default;
        } //buttonOK_Click

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();//11.02.2016
        } //buttonClose_Click

        private void FormCurrenciesUpdate_Load(object sender, EventArgs e)
        {
            //18.02.2016
            checkBox1.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/" + ActiveDatabase.DatabaseName
               + "/RecalculateSecondRate", Convert.ToString(true), MyORIS_Interface, true));

            //17.02.2016
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // Shows errors recorded during construction, including exceptions caught around Init.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Created after Init has already filled the controls.
            _dirtyTracker = new VELVETRO.ClassFormDirtyTracker(this, "");

            // A supplied currency counts as changed from the start, so OK writes it even for an
            // Update and closing asks for confirmation.
            if (BOCurrencyIsExternal) { _dirtyTracker.IsDirty = true; }

        }//FormCurrenciesUpdate_Load

        private void FormCurrenciesUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If the user declines the prompt, closing is cancelled and none of the settings below
            // are stored.
            if (_dirtyTracker.IsDirty)
            {
                if (MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text, false) == false)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Stored under the same per-form, per-database key that Load reads.
            MyVELVETRO_Tools.SetSetting("CurrentSettings", this.Name + "/" + ActiveDatabase.DatabaseName
                + "/RecalculateSecondRate", Convert.ToString(checkBox1.Checked), MyORIS_Interface);

            //17.02.2016
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            // Cleared after the settings are stored.
            _dirtyTracker.IsDirty = false;
        }//FormCurrenciesUpdate_FormClosing

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
        } //checkBox1_CheckedChanged

        private void FormCurrenciesUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so it sees Escape and Return before the focused
            // control. Both keys act only when DetectFocusOnFormControll returns true.
            if ((e.KeyCode == Keys.Escape) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true))
            {
                this.Close();
            }

            if ((e.KeyCode == Keys.Return) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true))
            {
                // Passes null sender and event arguments, which buttonOK_Click never reads.
                buttonOK_Click(null, null);
            }
        }//FormCurrenciesUpdate_KeyDown

        private void oucImagePicker1_OUCImagePickerChanged(object sender, VELVETRO.OUCImagePickerEventArgs e)
        {
            // Image changes are flagged here directly.
            _dirtyTracker.IsDirty = true;
        }//oucImagePicker1_OUCImagePickerChanged    

        private void FormCurrenciesUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            //17.02.2016
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();

            // Only a currency that this form created itself is disposed here.
            if (!BOCurrencyIsExternal)
            {
                MyCurrency.Dispose();
            }                
            MyParameters.Dispose();

            // A forced collection runs only when the database's EnableLaunchGCC setting is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

     
    }//FormCurrenciesUpdate
}///namespace
