using System;
using PRILEVIA.RevenueServiceReference;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using OA_BusinessObject;
using System.Xml;
using System.Xml.Linq;
using OA_InterfaceOptions;
using Newtonsoft.Json.Linq;
using GalmeBex;
using VELVETRO;
using System.Data.SqlTypes;
using System.Data.SqlServerCe;
using System.Data.SqlClient;

namespace PRILEVIA
{
	public class FormDownloadWaybill : Form
	{
	private System.ComponentModel.IContainer components;
	private Label label5;
	private CheckBox CheckSavePassword;
	private TextBox textBoxPassword;
	private GroupBox Frame1;
	private TextBox TextTransportationEndPlace;
	private CheckBox CheckTransportationEndPlace;
	private CheckBox CheckWBTypeSubWB;
	private CheckBox CheckWBTypeWithoutTransport;
	private CheckBox CheckWBTypeDistribution;
	private CheckBox CheckWBTypeReturn;
	private CheckBox CheckWBTypeWithTransport;
	private CheckBox CheckWBTypeInternal;
	private CheckBox CheckWBType;
	private CheckBox CheckFilter;
	private TextBox TextByer_tin;
	private CheckBox CheckByer_tin;
	private CheckBox CheckStatDeleted;
	private CheckBox CheckStatClosed;
	private CheckBox CheckStatActive;
	private CheckBox CheckStatSaved;
	private CheckBox CheckStat;
	private CheckBox CheckCreate;
	private TextBox TextCarNumb;
	private CheckBox CheckCarNumb;
	private Label label1;
	private TextBox textBoxOrganization;
    public System.Windows.Forms.DateTimePicker DTPickerCreateDateFrom;
	private Label LabelCreateFrom;
    public System.Windows.Forms.DateTimePicker DTPickerCreateDateTo;
	private Label LabelCloseFrom;
    public System.Windows.Forms.DateTimePicker DTPickerCloseDateTo;
    public System.Windows.Forms.DateTimePicker DTPickerCloseDateFrom;
	private CheckBox CheckClose;
	private Label LabelDeliveryFrom;
    public System.Windows.Forms.DateTimePicker DTPickerDelivDateTo;
    public System.Windows.Forms.DateTimePicker DTPickerDelivDateFrom;
	private CheckBox CheckDelivery;
    public System.Windows.Forms.DateTimePicker DTPickerStartDateTo;
    public System.Windows.Forms.DateTimePicker DTPickerStartDateFrom;
	private CheckBox CheckStart;
	private CheckBox CheckConfirmed;
	private TextBox TextComment;
	private CheckBox CheckComment;
	private TextBox TextWayBillNumber;
	private CheckBox CheckWayBillNumber;
	private TextBox TextAmount;
	private CheckBox CheckAmount;
	private TextBox TextDriverTIN;
	private CheckBox CheckDriver;
	private Button buttonDownloadWaybills;
	private Button buttonClose;
	private DataTreeGridView dataTreeGridView1;
	private Button buttonReceive;
	private ProgressBar progressBar1;
	private Label labelCloseDateTo;
	private Label labelDelivDateTo;
	private Label labelStartDateTo;
	private Label labelCreateDateTo;
	private CheckBox CheckNotConfirmed;
	private Button buttonOnlyDownload;
	private Label LabelStartFrom;
	private Button buttonCheckServiceUsers;
	private ComboBox textBoxServiceUserName;
	private Button buttonInDetails;
		private OA_BusinessObject.DataBase ActiveDatabase;
		private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
		private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
		private RevenueServiceReference.WayBillsSoapClient Client = new RevenueServiceReference.WayBillsSoapClient();
		public DataTable WaybillDataTable;
		public DataTable FilteredWaybillDataTable;
		private OA_InterfaceOptions.ORIS_Interface MyORIS_Interface;
		public string SelectedIDs = "";
		public int SelectedID;
		public DataTable UserData;
		public string ServiceUserName = "";
		public string Password = "";
		public bool SavePassword = false;
		private int GridInitialHeight;
		private string ServiceKeyName;
		byte[] barray;
		private string su = "";
		private string sp = "";
		string SettingsSuffix;
		int User_S_Id = 0;
		int User_Un_Id = 0;
		int user_id;
		int ServiceUserID = 0;
		bool FormAlreadyActivated = false;
		string KeyName = "";
		string SectionName = "RevenueService";
		XElement LocalXML;
		DataTable ExistsingWaybill = new DataTable();
		DataTable FieldDescriptions;

		private string PCheckWBType = "";
		private string PTextByer_tin = "";
		private string PCheckStat = "";
		private string PCheckCarNumb = "";
		private DateTime PDTPickerStartDateFrom;
		private DateTime PDTPickerStartDateTo;
		private DateTime PDTPickerDelivDateFrom;
		private DateTime PDTPickerDelivDateTo;
		private DateTime PDTPickerCreateDateFrom;
		private DateTime PDTPickerCreateDateTo;
		private DateTime PDTPickerCloseDateFrom;
		private DateTime PDTPickerCloseDateTo;
		private string PTextDriverTIN = "";
		private decimal PTextAmount;
		private string PTextWayBillNumber = "";
		private string PTextComment = "";
		private string PTextTransportationEndPlace = "";
		private string PUsersID = "";

		private bool CheckWBType_Checked;
		private bool CheckWBTypeInternal_Checked;
		private bool CheckWBTypeWithTransport_Checked;
		private bool CheckWBTypeWithoutTransport_Checked;
		private bool CheckWBTypeDistribution_Checked;
		private bool CheckWBTypeReturn_Checked;
		private bool CheckWBTypeSubWB_Checked;
		private bool CheckByer_tin_Checked;
		private string TextByer_tin_Text;
		private bool CheckStat_Checked;
		private bool CheckStatSaved_Checked;
		private bool CheckStatActive_Checked;
		private bool CheckStatClosed_Checked;
		private bool CheckStatDeleted_Checked;
		private bool CheckCarNumb_Checked;
		private string TextCarNumb_Text;
		private bool CheckStart_Checked;
		private DateTime DTPickerStartDateFrom_Value;
		private DateTime DTPickerStartDateTo_Value;
		private bool CheckDelivery_Checked;
		private DateTime DTPickerDelivDateFrom_Value;
		private DateTime DTPickerDelivDateTo_Value;
		private bool CheckCreate_Checked;
		private DateTime DTPickerCreateDateFrom_Value;
		private DateTime DTPickerCreateDateTo_Value;
		private bool CheckClose_Checked;
		private DateTime DTPickerCloseDateFrom_Value;
		private DateTime DTPickerCloseDateTo_Value;
		private bool CheckDriver_Checked;
		private string TextDriverTIN_Text;
		private bool CheckAmount_Checked;
		private string TextAmount_Text;
		private bool CheckWayBillNumber_Checked;
		private string TextWayBillNumber_Text;
		private bool CheckComment_Checked;
		private string TextComment_Text;
		private bool CheckTransportationEndPlace_Checked;
		private string TextTransportationEndPlace_Text;
		private bool CheckConfirmed_Checked;
		private bool CheckNotConfirmed_Checked;
		private bool CheckFilter_Checked;

		private void SaveFilterValues()
            {

            MyVELVETRO_Tools.SetSetting(SectionName ,"UserName" + SettingsSuffix ,textBoxServiceUserName.Text ,MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName ,"SavePasswordChecked" + SettingsSuffix ,CheckSavePassword.Checked.ToString() ,MyORIS_Interface);

            if (CheckSavePassword.Checked)
                {
                barray = System.Text.Encoding.UTF8.GetBytes(textBoxPassword.Text);
                }
            else
                {
                barray = new byte[0];
                }
            MyVELVETRO_Tools.SetSettingBinary(SectionName ,"Password" + SettingsSuffix ,barray ,MyORIS_Interface);

            if (CheckWBType_Checked != CheckWBType.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckWBType.Checked" + SettingsSuffix ,CheckWBType.Checked.ToString() ,MyORIS_Interface);
                }

            if (CheckWBTypeInternal_Checked != CheckWBTypeInternal.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckWBTypeInternal.Checked" + SettingsSuffix ,CheckWBTypeInternal.Checked.ToString() ,MyORIS_Interface);
                }

            if (CheckWBTypeWithTransport_Checked != CheckWBTypeWithTransport.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckWBTypeWithTransport.Checked" + SettingsSuffix ,CheckWBTypeWithTransport.Checked.ToString() ,MyORIS_Interface);
                }

            if (CheckWBTypeWithoutTransport_Checked != CheckWBTypeWithoutTransport.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckWBTypeWithoutTransport.Checked" + SettingsSuffix ,CheckWBTypeWithoutTransport.Checked.ToString() ,MyORIS_Interface);
                }

            if (CheckWBTypeDistribution_Checked != CheckWBTypeDistribution.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckWBTypeDistribution.Checked" + SettingsSuffix ,CheckWBTypeDistribution.Checked.ToString() ,MyORIS_Interface);
                }

            if (CheckWBTypeReturn_Checked != CheckWBTypeReturn.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckWBTypeReturn.Checked" + SettingsSuffix ,CheckWBTypeReturn.Checked.ToString() ,MyORIS_Interface);
                }

            if (CheckWBTypeSubWB_Checked != CheckWBTypeSubWB.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckWBTypeSubWB.Checked" + SettingsSuffix ,CheckWBTypeSubWB.Checked.ToString() ,MyORIS_Interface);
                }

            if (CheckByer_tin_Checked != CheckByer_tin.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckByer_tin.Checked" + SettingsSuffix ,CheckByer_tin.Checked.ToString() ,MyORIS_Interface);
                }

            if (TextByer_tin_Text != TextByer_tin.Text)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/TextByer_tin.Text" + SettingsSuffix ,TextByer_tin.Text ,MyORIS_Interface);
                }

            if (CheckStat_Checked != CheckStat.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckStat.Checked" + SettingsSuffix ,CheckStat.Checked.ToString() ,MyORIS_Interface);
                }

            if (CheckStatSaved_Checked != CheckStatSaved.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckStatSaved.Checked" + SettingsSuffix ,CheckStatSaved.Checked.ToString() ,MyORIS_Interface);
                }

            if (CheckStatActive_Checked != CheckStatActive.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckStatActive.Checked" + SettingsSuffix ,CheckStatActive.Checked.ToString() ,MyORIS_Interface);
                }

            if (CheckStatClosed_Checked != CheckStatClosed.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckStatClosed.Checked" + SettingsSuffix ,CheckStatClosed.Checked.ToString() ,MyORIS_Interface);
                }

            if (CheckStatDeleted_Checked != CheckStatDeleted.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckStatDeleted.Checked" + SettingsSuffix ,CheckStatDeleted.Checked.ToString() ,MyORIS_Interface);
                }

            if (CheckCarNumb_Checked != CheckCarNumb.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckCarNumb.Checked" + SettingsSuffix ,CheckCarNumb.Checked.ToString() ,MyORIS_Interface);
                }

            if (TextCarNumb_Text != TextCarNumb.Text)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/TextCarNumb.Text" + SettingsSuffix ,TextCarNumb.Text ,MyORIS_Interface);
                }

            if (CheckStart_Checked != CheckStart.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckStart.Checked" + SettingsSuffix ,CheckStart.Checked.ToString() ,MyORIS_Interface);
                }

            if (DTPickerStartDateFrom_Value != DTPickerStartDateFrom.Value)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/DTPickerStartDateFrom.Value" + SettingsSuffix ,FormatedDate(DTPickerStartDateFrom.Value) ,MyORIS_Interface);
                }

            if (DTPickerStartDateTo_Value != DTPickerStartDateTo.Value)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/DTPickerStartDateTo.Value" + SettingsSuffix ,FormatedDate(DTPickerStartDateTo.Value) ,MyORIS_Interface);
                }

            if (CheckDelivery_Checked != CheckDelivery.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckDelivery.Checked" + SettingsSuffix ,CheckDelivery.Checked.ToString() ,MyORIS_Interface);
                }

            if (DTPickerDelivDateFrom_Value != DTPickerDelivDateFrom.Value)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/DTPickerDelivDateFrom.Value" + SettingsSuffix ,FormatedDate(DTPickerDelivDateFrom.Value) ,MyORIS_Interface);
                }

            if (DTPickerDelivDateTo_Value != DTPickerDelivDateTo.Value)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/DTPickerDelivDateTo.Value" + SettingsSuffix ,FormatedDate(DTPickerDelivDateTo.Value) ,MyORIS_Interface);
                }

            if (CheckCreate_Checked != CheckCreate.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckCreate.Checked" + SettingsSuffix ,CheckCreate.Checked.ToString() ,MyORIS_Interface);
                }

            if (DTPickerCreateDateFrom_Value != DTPickerCreateDateFrom.Value)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/DTPickerCreateDateFrom.Value" + SettingsSuffix ,FormatedDate(DTPickerCreateDateFrom.Value) ,MyORIS_Interface);
                }

            if (DTPickerCreateDateTo_Value != DTPickerCreateDateTo.Value)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/DTPickerCreateDateTo.Value" + SettingsSuffix ,FormatedDate(DTPickerCreateDateTo.Value) ,MyORIS_Interface);
                }

            if (CheckClose_Checked != CheckClose.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckClose.Checked" + SettingsSuffix ,CheckClose.Checked.ToString() ,MyORIS_Interface);
                }

            if (DTPickerCloseDateFrom_Value != DTPickerCloseDateFrom.Value)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/DTPickerCloseDateFrom.Value" + SettingsSuffix ,FormatedDate(DTPickerCloseDateFrom.Value) ,MyORIS_Interface);
                }

            if (DTPickerCloseDateTo_Value != DTPickerCloseDateTo.Value)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/DTPickerCloseDateTo.Value" + SettingsSuffix ,FormatedDate(DTPickerCloseDateTo.Value) ,MyORIS_Interface);
                }

            if (CheckDriver_Checked != CheckDriver.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckDriver.Checked" + SettingsSuffix ,CheckDriver.Checked.ToString() ,MyORIS_Interface);
                }

            if (TextDriverTIN_Text != TextDriverTIN.Text)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/TextDriverTIN.Text" + SettingsSuffix ,TextDriverTIN.Text ,MyORIS_Interface);
                }

            if (CheckAmount_Checked != CheckAmount.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckAmount.Checked" + SettingsSuffix ,CheckAmount.Checked.ToString() ,MyORIS_Interface);
                }

            if (TextAmount_Text != TextAmount.Text)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/TextAmount.Text" + SettingsSuffix ,TextAmount.Text ,MyORIS_Interface);
                }

            if (CheckWayBillNumber_Checked != CheckWayBillNumber.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckWayBillNumber.Checked" + SettingsSuffix ,CheckWayBillNumber.Checked.ToString() ,MyORIS_Interface);
                }

            if (TextWayBillNumber_Text != TextWayBillNumber.Text)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/TextWayBillNumber.Text" + SettingsSuffix ,TextWayBillNumber.Text ,MyORIS_Interface);
                }

            if (CheckComment_Checked != CheckComment.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckComment.Checked" + SettingsSuffix ,CheckComment.Checked.ToString() ,MyORIS_Interface);
                }

            if (TextComment_Text != TextComment.Text)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/TextComment.Text" + SettingsSuffix ,TextComment.Text ,MyORIS_Interface);
                }

            if (CheckTransportationEndPlace_Checked != CheckTransportationEndPlace.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckTransportationEndPlace.Checked" + SettingsSuffix ,CheckTransportationEndPlace.Checked.ToString() ,MyORIS_Interface);
                }

            if (TextTransportationEndPlace_Text != TextTransportationEndPlace.Text)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/TextTransportationEndPlace.Text" + SettingsSuffix ,TextTransportationEndPlace.Text ,MyORIS_Interface);
                }

            if (CheckConfirmed_Checked != CheckConfirmed.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckConfirmed.Checked" + SettingsSuffix ,CheckConfirmed.Checked.ToString() ,MyORIS_Interface);
                }

            if (CheckNotConfirmed_Checked != CheckNotConfirmed.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckNotConfirmed.Checked" + SettingsSuffix ,CheckNotConfirmed.Checked.ToString() ,MyORIS_Interface);
                }

            if (CheckFilter_Checked != CheckFilter.Checked)
                {
                MyVELVETRO_Tools.SetSetting(SectionName ,KeyName + "/CheckFilter.Checked" + SettingsSuffix ,CheckFilter.Checked.ToString() ,MyORIS_Interface);
                }
            }
		private string FormatedDate(DateTime Ddate ,bool SaveTime = false)
            {
            return Ddate.Year.ToString() + "-" + String.Format(Ddate.Month.ToString() ,"00") + "-" + String.Format(Ddate.Day.ToString() ,"00") + (SaveTime ? " " + String.Format(Ddate.Hour.ToString() ,"00") + ":" + String.Format(Ddate.Minute.ToString() ,"00") + ":" + String.Format(Ddate.Second.ToString() ,"00") : "");
            }
		public FormDownloadWaybill(OA_BusinessObject.DataBase ActiveDatabase ,OA_InterfaceOptions.ORIS_Interface pORIS_Interface)
            {
            InitializeComponent();

            GridInitialHeight = this.dataTreeGridView1.Height;
            this.ActiveDatabase = ActiveDatabase;
            MyORIS_Interface = pORIS_Interface;

            KeyName = this.Name + "/" + ActiveDatabase.DatabaseName;
            ServiceKeyName = "RevenueService/" + ActiveDatabase.DatabaseName;
            UserData = new DataTable();
            UserData.Columns.Add(new DataColumn("UserName" ,typeof(string)));
            UserData.Columns.Add(new DataColumn("UserPassword" ,typeof(string)));
            UserData.Columns.Add(new DataColumn("SavePassword" ,typeof(bool)));
            SettingsSuffix = "/" + ActiveDatabase.OA_UsersID.ToString() + "/DB_" + ActiveDatabase.DatabaseName;

            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            }

		#region Form "Show" methods

		private void ShowFilter()
            {
            Frame1.Visible = CheckFilter.Checked;
            SetControls();
            }
		#endregion

		#region Form "Get" methods

		private void GetFilterValues()
            {
            CheckWBType.Checked = false;
            CheckWBTypeInternal.Checked = false;
            CheckWBTypeWithTransport.Checked = false;
            CheckWBTypeWithoutTransport.Checked = false;
            CheckWBTypeDistribution.Checked = false;
            CheckWBTypeReturn.Checked = false;
            CheckWBTypeSubWB.Checked = false;
            CheckByer_tin.Checked = false;
            TextByer_tin.Text = "";
            CheckStat.Checked = false;
            CheckStatSaved.Checked = false;
            CheckStatActive.Checked = false;
            CheckStatClosed.Checked = false;
            CheckStatDeleted.Checked = false;
            CheckCarNumb.Checked = false;
            TextCarNumb.Text = "";
            CheckDelivery.Checked = false;
            CheckCreate.Checked = false;
            CheckClose.Checked = false;
            CheckDriver.Checked = false;
            CheckAmount.Checked = false;
            CheckWayBillNumber.Checked = false;
            CheckComment.Checked = false;
            CheckTransportationEndPlace.Checked = false;
            CheckConfirmed.Checked = false;
            CheckNotConfirmed.Checked = false;

            DateTime CurrentDate = DateTime.Now.Date;
            DTPickerStartDateFrom.Value = CurrentDate.AddDays(-3);
            DTPickerStartDateTo.Value = CurrentDate;
            DTPickerDelivDateFrom.Value = CurrentDate;
            DTPickerDelivDateTo.Value = CurrentDate;
            DTPickerCreateDateFrom.Value = CurrentDate.AddDays(-3);
            DTPickerCreateDateTo.Value = CurrentDate;
            DTPickerCloseDateFrom.Value = CurrentDate;
            DTPickerCloseDateTo.Value = CurrentDate;

            TextDriverTIN.Text = "";
            TextAmount.Text = "";
            TextWayBillNumber.Text = "";
            TextComment.Text = "";
            TextTransportationEndPlace.Text = "";

            CheckFilter.Checked = true;

            textBoxServiceUserName.Text = MyVELVETRO_Tools.GetSetting(SectionName ,"UserName" + SettingsSuffix ,"" ,MyORIS_Interface);
            CheckSavePassword.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,"SavePasswordChecked" + SettingsSuffix ,"false" ,MyORIS_Interface));

            if (CheckSavePassword.Checked)
                {
                barray = MyVELVETRO_Tools.GetSettingBinary(SectionName ,"Password" + SettingsSuffix ,MyORIS_Interface);
                if (barray != null)
                    {
                    textBoxPassword.Text = System.Text.Encoding.UTF8.GetString(barray);
                    }
                else
                    {
                    textBoxPassword.Text = "";
                    }
                }
            else
                {
                textBoxPassword.Text = "";
                }

            CheckWBType.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckWBType.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckWBType_Checked = CheckWBType.Checked;

            CheckWBTypeInternal.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckWBTypeInternal.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckWBTypeInternal_Checked = CheckWBTypeInternal.Checked;

            CheckWBTypeWithTransport.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckWBTypeWithTransport.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckWBTypeWithTransport_Checked = CheckWBTypeWithTransport.Checked;

            CheckWBTypeWithoutTransport.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckWBTypeWithoutTransport.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckWBTypeWithoutTransport_Checked = CheckWBTypeWithoutTransport.Checked;

            CheckWBTypeDistribution.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckWBTypeDistribution.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckWBTypeDistribution_Checked = CheckWBTypeDistribution.Checked;

            CheckWBTypeReturn.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckWBTypeReturn.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckWBTypeReturn_Checked = CheckWBTypeReturn.Checked;

            CheckWBTypeSubWB.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckWBTypeSubWB.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckWBTypeSubWB_Checked = CheckWBTypeSubWB.Checked;


            CheckByer_tin.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckByer_tin.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckByer_tin_Checked = CheckByer_tin.Checked;

            TextByer_tin.Text = MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/TextByer_tin.Text" + SettingsSuffix ,"" ,MyORIS_Interface);
            TextByer_tin_Text = TextByer_tin.Text;


            CheckStat.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckStat.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckStat_Checked = CheckStat.Checked;

            CheckStatSaved.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckStatSaved.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckStatSaved_Checked = CheckStatSaved.Checked;

            CheckStatActive.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckStatActive.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckStatActive_Checked = CheckStatActive.Checked;

            CheckStatClosed.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckStatClosed.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckStatClosed_Checked = CheckStatClosed.Checked;

            CheckStatDeleted.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckStatDeleted.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckStatDeleted_Checked = CheckStatDeleted.Checked;


            CheckCarNumb.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckCarNumb.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckCarNumb_Checked = CheckCarNumb.Checked;

            TextCarNumb.Text = MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/TextCarNumb.Text" + SettingsSuffix ,"" ,MyORIS_Interface);
            TextCarNumb_Text = TextCarNumb.Text;


            CheckStart.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckStart.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckStart_Checked = CheckStart.Checked;

            DTPickerStartDateFrom.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/DTPickerStartDateFrom.Value" + SettingsSuffix ,FormatedDate(DTPickerStartDateFrom.Value) ,MyORIS_Interface));
            DTPickerStartDateFrom_Value = DTPickerStartDateFrom.Value;


            DTPickerStartDateTo.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/DTPickerStartDateTo.Value" + SettingsSuffix ,FormatedDate(DTPickerStartDateTo.Value) ,MyORIS_Interface));
            DTPickerStartDateTo_Value = DTPickerStartDateTo.Value;


            CheckDelivery.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckDelivery.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckDelivery_Checked = CheckDelivery.Checked;

            DTPickerDelivDateFrom.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/DTPickerDelivDateFrom.Value" + SettingsSuffix ,FormatedDate(DTPickerDelivDateFrom.Value) ,MyORIS_Interface));
            DTPickerDelivDateFrom_Value = DTPickerDelivDateFrom.Value;

            DTPickerDelivDateTo.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/DTPickerDelivDateTo.Value" + SettingsSuffix ,FormatedDate(DTPickerDelivDateTo.Value) ,MyORIS_Interface));
            DTPickerDelivDateTo_Value = DTPickerDelivDateTo.Value;


            CheckCreate.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckCreate.Checked" + SettingsSuffix ,"true" ,MyORIS_Interface));
            CheckCreate_Checked = CheckCreate.Checked;

            DTPickerCreateDateFrom.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/DTPickerCreateDateFrom.Value" + SettingsSuffix ,FormatedDate(DTPickerCreateDateFrom.Value) ,MyORIS_Interface));
            DTPickerCreateDateFrom_Value = DTPickerCreateDateFrom.Value;

            DTPickerCreateDateTo.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/DTPickerCreateDateTo.Value" + SettingsSuffix ,FormatedDate(DTPickerCreateDateTo.Value) ,MyORIS_Interface));
            DTPickerCreateDateTo_Value = DTPickerCreateDateTo.Value;


            CheckClose.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckClose.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckClose_Checked = CheckClose.Checked;

            DTPickerCloseDateFrom.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/DTPickerCloseDateFrom.Value" + SettingsSuffix ,FormatedDate(DTPickerCloseDateFrom.Value) ,MyORIS_Interface));
            DTPickerCloseDateFrom_Value = DTPickerCloseDateFrom.Value;

            DTPickerCloseDateTo.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/DTPickerCloseDateTo.Value" + SettingsSuffix ,FormatedDate(DTPickerCloseDateTo.Value) ,MyORIS_Interface));
            DTPickerCloseDateTo_Value = DTPickerCloseDateTo.Value;


            CheckDriver.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckDriver.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckDriver_Checked = CheckDriver.Checked;

            TextDriverTIN.Text = MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/TextDriverTIN.Text" + SettingsSuffix ,"" ,MyORIS_Interface);
            TextDriverTIN_Text = TextDriverTIN.Text;

            CheckAmount.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckAmount.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckAmount_Checked = CheckAmount.Checked;

            TextAmount.Text = MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/TextAmount.Text" + SettingsSuffix ,"" ,MyORIS_Interface);
            TextAmount_Text = TextAmount.Text;


            CheckWayBillNumber.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckWayBillNumber.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckWayBillNumber_Checked = CheckWayBillNumber.Checked;

            TextWayBillNumber.Text = MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/TextWayBillNumber.Text" + SettingsSuffix ,"" ,MyORIS_Interface);
            TextWayBillNumber_Text = TextWayBillNumber.Text;

            CheckComment.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckComment.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckComment_Checked = CheckComment.Checked;

            TextComment.Text = MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/TextComment.Text" + SettingsSuffix ,"" ,MyORIS_Interface);
            TextComment_Text = TextComment.Text;

            CheckTransportationEndPlace.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckTransportationEndPlace.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckTransportationEndPlace_Checked = CheckTransportationEndPlace.Checked;

            TextTransportationEndPlace.Text = MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/TextTransportationEndPlace.Text" + SettingsSuffix ,"" ,MyORIS_Interface);
            TextTransportationEndPlace_Text = TextTransportationEndPlace.Text;


            CheckConfirmed.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckConfirmed.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckConfirmed_Checked = CheckConfirmed.Checked;

            CheckNotConfirmed.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckNotConfirmed.Checked" + SettingsSuffix ,"false" ,MyORIS_Interface));
            CheckNotConfirmed_Checked = CheckNotConfirmed.Checked;


            CheckFilter.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName ,KeyName + "/CheckFilter.Checked" + SettingsSuffix ,"true" ,MyORIS_Interface));
            CheckFilter_Checked = CheckFilter.Checked;


            }
		#endregion


		public void HideUnhideFilteFields()
            {
            if (!FormAlreadyActivated)
                {
                return;
                }

            CheckWBTypeInternal.Visible = CheckWBType.Checked;
            CheckWBTypeWithTransport.Visible = CheckWBType.Checked;
            CheckWBTypeWithoutTransport.Visible = CheckWBType.Checked;
            CheckWBTypeDistribution.Visible = CheckWBType.Checked;
            CheckWBTypeReturn.Visible = CheckWBType.Checked;
            CheckWBTypeSubWB.Visible = CheckWBType.Checked;

            TextByer_tin.Visible = CheckByer_tin.Checked;

            CheckStatSaved.Visible = CheckStat.Checked;
            CheckStatActive.Visible = CheckStat.Checked;
            CheckStatClosed.Visible = CheckStat.Checked;
            CheckStatDeleted.Visible = CheckStat.Checked;

            TextCarNumb.Visible = CheckCarNumb.Checked;

            DTPickerStartDateFrom.Visible = CheckStart.Checked;
            DTPickerStartDateTo.Visible = CheckStart.Checked;
            LabelStartFrom.Visible = CheckStart.Checked;
            labelStartDateTo.Visible = CheckStart.Checked;

            DTPickerDelivDateFrom.Visible = CheckDelivery.Checked;
            DTPickerDelivDateTo.Visible = CheckDelivery.Checked;
            LabelDeliveryFrom.Visible = CheckDelivery.Checked;
            labelDelivDateTo.Visible = CheckDelivery.Checked;

            DTPickerCreateDateFrom.Visible = CheckCreate.Checked;
            DTPickerCreateDateTo.Visible = CheckCreate.Checked;
            LabelCreateFrom.Visible = CheckCreate.Checked;
            labelCreateDateTo.Visible = CheckCreate.Checked;

            DTPickerCloseDateFrom.Visible = CheckClose.Checked;
            DTPickerCloseDateTo.Visible = CheckClose.Checked;
            LabelCloseFrom.Visible = CheckClose.Checked;
            labelCloseDateTo.Visible = CheckClose.Checked;

            TextDriverTIN.Visible = CheckDriver.Checked;

            TextAmount.Visible = CheckAmount.Checked;

            TextWayBillNumber.Visible = CheckWayBillNumber.Checked;

            TextComment.Visible = CheckComment.Checked;

            TextTransportationEndPlace.Visible = CheckTransportationEndPlace.Checked;
            }

		private void CheckWBType_CheckedChanged(object sender ,EventArgs e)
            {
            HideUnhideFilteFields();
            }

		private void CheckByer_tin_CheckedChanged(object sender ,EventArgs e)
            {
            HideUnhideFilteFields();
            }

		private void CheckStat_CheckedChanged(object sender ,EventArgs e)
            {
            HideUnhideFilteFields();
            }

		private void CheckCarNumb_CheckedChanged(object sender ,EventArgs e)
            {
            HideUnhideFilteFields();
            }

		private void CheckCreate_CheckedChanged(object sender ,EventArgs e)
            {
            HideUnhideFilteFields();
            }

		private void CheckStart_CheckedChanged(object sender ,EventArgs e)
            {
            HideUnhideFilteFields();
            }

		private void CheckDelivery_CheckedChanged(object sender ,EventArgs e)
            {
            HideUnhideFilteFields();
            }

		private void CheckClose_CheckedChanged(object sender ,EventArgs e)
            {
            HideUnhideFilteFields();
            }

		private void CheckDriver_CheckedChanged(object sender ,EventArgs e)
            {
            HideUnhideFilteFields();
            }

		private void CheckAmount_CheckedChanged(object sender ,EventArgs e)
            {
            HideUnhideFilteFields();
            }

		private void CheckWayBillNumber_CheckedChanged(object sender ,EventArgs e)
            {
            HideUnhideFilteFields();
            }

		private void CheckComment_CheckedChanged(object sender ,EventArgs e)
            {
            HideUnhideFilteFields();
            }

		private void CheckConfirmed_CheckedChanged(object sender ,EventArgs e)
            {
            HideUnhideFilteFields();
            }

		private void buttonClose_Click(object sender ,EventArgs e)
            {
            Close();
            }

		public void SetCorrectPeriod(ref DateTime FromDate ,ref DateTime ToDate)
            {
            ToDate = new DateTime(ToDate.Year ,ToDate.Month ,ToDate.Day ,0 ,0 ,0);
            ToDate = new DateTime(ToDate.Year ,ToDate.Month ,ToDate.Day ,23 ,59 ,59);
            }

		public bool ConvertToDecimal(string Number_ ,out Decimal DecimalValue)
            {
            string SeparatorID = "";
            bool OK = false;

            DecimalValue = 0;
            SeparatorID = (1.2).ToString("0.0").Substring(1 ,1);
            try
                {
                if (SeparatorID == ".")
                    {
                    DecimalValue = Convert.ToDecimal(Number_);
                    }
                else
                    {
                    DecimalValue = Convert.ToDecimal(Number_.Replace("." ,SeparatorID));
                    }
                OK = true;
                }
            catch (Exception)
                {
                DecimalValue = 0;
                }
            return (OK);
            }

		private void FormDownloadWaybill_Activated(object sender ,EventArgs e)
            {
            FormAlreadyActivated = true;
            HideUnhideFilteFields();
            }

		private void ShowAttention(string Message)
            {
            MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface ,"ყურადღება !" ,Message ,"JaldaDor" ,"" ,MessageBoxButtons.OK ,MessageBoxIcon.Asterisk ,MessageBoxDefaultButton.Button1);
            }

		private void ShowDownloadError(Exception ex)
            {
            Cursor.Current = Cursors.Default;
            if (ex.Message.Contains("message size quota"))
                {
                ShowAttention("გადაჭარბებულია შეტყობინების ზომის ზღვარი ! მიუთითეთ მოკლე თარიღის დიაპაზონი ან უფრო მეტი ფილტრის ველი გამოიყენეთ !");
                }
            else
                {
                ShowAttention("შემოსავლების სამსახურიდან ინფორმაციის ჩამოტვირთვის დროს მოხდა შეცდომა:\n" + ex.Message);
                }
            }

		private void FinishDownload()
            {
            Cursor.Current = Cursors.Default;
            progressBar1.Value = 0;
            progressBar1.Visible = false;
            SetControls();
            }

		private XElement GetBuyerWaybills(DateTime StartFrom ,DateTime StartTo ,DateTime CreateFrom ,DateTime CreateTo ,double TimeOffset)
            {
            return Client.get_buyer_waybills(su ,sp ,PCheckWBType ,PTextByer_tin ,PCheckStat ,PCheckCarNumb ,StartFrom.AddHours(TimeOffset) ,StartTo.AddHours(TimeOffset) ,CreateFrom.AddHours(TimeOffset) ,CreateTo.AddHours(TimeOffset) ,PTextDriverTIN ,PDTPickerDelivDateFrom.AddHours(TimeOffset) ,PDTPickerDelivDateTo.AddHours(TimeOffset) ,PTextAmount ,PTextWayBillNumber ,PDTPickerCloseDateFrom.AddHours(TimeOffset) ,PDTPickerCloseDateTo.AddHours(TimeOffset) ,PUsersID ,PTextComment);
            }

		private void buttonDownloadWaybills_Click(object sender ,EventArgs e)
            {
            decimal AmountValue;
            DateTime CreateFrom, CreateTo, StartFrom, StartTo;
            double TimeOffset = GetTimeOffsetInHours();

            if (textBoxServiceUserName.Text.Trim() == "")
                {
                ShowAttention("მიუთითეთ სერვისის მომხმარებლის სახელი !");
                textBoxServiceUserName.Focus();
                return;
                }
            if (textBoxPassword.Text.Trim() == "")
                {
                ShowAttention("მიუთითეთ პაროლი !");
                textBoxPassword.Focus();
                return;
                }
            if (!CheckCreate.Checked && !CheckStart.Checked && !CheckWayBillNumber.Checked)
                {
                ShowAttention("უნდა იყოს მითითებული ან შექმნის თარიღი ან ტრანსპორტირების დაწყების თარიღი ან ზედნადების ნომერი !");
                return;
                }

            Cursor.Current = Cursors.WaitCursor;
            user_id = 0;
            ServiceUserID = 0;
            su = textBoxServiceUserName.Text;
            sp = textBoxPassword.Text;
            User_Un_Id = 0;
            User_S_Id = 0;

            try
                {
                if (!Client.chek_service_user(su ,sp ,out User_Un_Id ,out User_S_Id))
                    {
                    Cursor.Current = Cursors.Default;
                    ShowAttention("არასწორი მომხმარებლის სახელი და/ან პაროლი !");
                    return;
                    }
                }
            catch (Exception ex)
                {
                Cursor.Current = Cursors.Default;
                if (ex.Message.Contains("timed out"))
                    {
                    ShowAttention("დაკავშირების ტაიმაუტის შეცდომა !");
                    return;
                    }
                if (ex.Message.Contains("message size quota"))
                    {
                    ShowAttention("გადაჭარბებულია შეტყობინების ზომის ზღვარი ! მიუთითეთ მოკლე თარიღის დიაპაზონი ან უფრო მეტი ფილტრის ველი გამოიყენეთ !");
                    }
                else
                    {
                    ShowAttention("დაკავშირების შეცდომა:\n" + ex.Message);
                    return;
                    }
                }

            string IdentCode = "";
            string OrgName = "";
            IdentCode = Client.get_tin_from_un_id(su ,sp ,User_Un_Id ,out OrgName);
            DialogResult IdentResult = CheckIdentCode(IdentCode ,OrgName);
            if (IdentResult == DialogResult.Cancel)
                {
                return;
                }
            if (IdentResult == DialogResult.No)
                {
                Close();
                return;
                }

            textBoxOrganization.Text = OrgName;
            PCheckWBType = "";
            PTextByer_tin = "";
            PCheckStat = "";
            PCheckCarNumb = "";
            DateTime MinDate = new DateTime(1900 ,1 ,1 ,0 ,0 ,0);
            DateTime MaxDate = new DateTime(2099 ,1 ,1 ,23 ,59 ,59);
            PDTPickerStartDateFrom = MinDate;
            PDTPickerStartDateTo = MaxDate;
            PDTPickerDelivDateFrom = MinDate;
            PDTPickerDelivDateTo = MaxDate;
            PDTPickerCreateDateFrom = MinDate;
            PDTPickerCreateDateTo = MaxDate;
            PDTPickerCloseDateFrom = MinDate;
            PDTPickerCloseDateTo = MaxDate;
            PTextDriverTIN = "";
            PTextAmount = -1;
            PTextWayBillNumber = "";
            PTextComment = "";
            PTextTransportationEndPlace = "";

            if (CheckWBType.Checked && (CheckWBTypeInternal.Checked || CheckWBTypeWithTransport.Checked || CheckWBTypeWithoutTransport.Checked || CheckWBTypeDistribution.Checked || CheckWBTypeReturn.Checked || CheckWBTypeSubWB.Checked))
                {
                PCheckWBType = ",";
                if (CheckWBTypeInternal.Checked)
                    {
                    PCheckWBType += "1,";
                    }
                if (CheckWBTypeWithTransport.Checked)
                    {
                    PCheckWBType += "2,";
                    }
                if (CheckWBTypeWithoutTransport.Checked)
                    {
                    PCheckWBType += "3,";
                    }
                if (CheckWBTypeDistribution.Checked)
                    {
                    PCheckWBType += "4,";
                    }
                if (CheckWBTypeReturn.Checked)
                    {
                    PCheckWBType += "5,";
                    }
                if (CheckWBTypeSubWB.Checked)
                    {
                    PCheckWBType += "6,";
                    }
                }
            else
                {
                PCheckWBType = ",1,2,3,4,5,6,";
                }

            if (CheckByer_tin.Checked)
                {
                PTextByer_tin = TextByer_tin.Text;
                }

            if (CheckStat.Checked && (CheckStatDeleted.Checked || CheckStatSaved.Checked || CheckStatActive.Checked || CheckStatClosed.Checked))
                {
                PCheckStat = ",";
                if (CheckStatDeleted.Checked)
                    {
                    PCheckStat += "-2,";
                    }
                if (CheckStatSaved.Checked)
                    {
                    PCheckStat += "0,";
                    }
                if (CheckStatActive.Checked)
                    {
                    PCheckStat += "1,";
                    }
                if (CheckStatClosed.Checked)
                    {
                    PCheckStat += "2,";
                    }
                }
            else
                {
                PCheckStat = ",0,1,2,-1,-2,";
                }

            if (CheckCarNumb.Checked)
                {
                PCheckCarNumb = TextCarNumb.Text;
                }
            if (CheckStart.Checked)
                {
                PDTPickerStartDateFrom = DTPickerStartDateFrom.Value;
                PDTPickerStartDateTo = DTPickerStartDateTo.Value;
                SetCorrectPeriod(ref PDTPickerStartDateFrom ,ref PDTPickerStartDateTo);
                }
            if (CheckDelivery.Checked)
                {
                PDTPickerDelivDateFrom = DTPickerDelivDateFrom.Value;
                PDTPickerDelivDateTo = DTPickerDelivDateTo.Value;
                SetCorrectPeriod(ref PDTPickerDelivDateFrom ,ref PDTPickerDelivDateTo);
                }
            if (CheckCreate.Checked)
                {
                PDTPickerCreateDateFrom = DTPickerCreateDateFrom.Value;
                PDTPickerCreateDateTo = DTPickerCreateDateTo.Value;
                SetCorrectPeriod(ref PDTPickerCreateDateFrom ,ref PDTPickerCreateDateTo);
                }
            if (CheckClose.Checked)
                {
                PDTPickerCloseDateFrom = DTPickerCloseDateFrom.Value;
                PDTPickerCloseDateTo = DTPickerCloseDateTo.Value;
                SetCorrectPeriod(ref PDTPickerCloseDateFrom ,ref PDTPickerCloseDateTo);
                }
            if (CheckDriver.Checked)
                {
                PTextDriverTIN = TextDriverTIN.Text;
                }
            if (CheckAmount.Checked && ConvertToDecimal(TextAmount.Text ,out AmountValue))
                {
                PTextAmount = AmountValue;
                }
            if (CheckWayBillNumber.Checked)
                {
                PTextWayBillNumber = TextWayBillNumber.Text.Trim();
                }
            if (CheckComment.Checked)
                {
                PTextComment = TextComment.Text;
                }
            if (CheckTransportationEndPlace.Checked)
                {
                PTextTransportationEndPlace = TextTransportationEndPlace.Text;
                }

            if (dataTreeGridView1.Visible)
                {
                dataTreeGridView1.Visible = false;
                buttonInDetails.Visible = false;
                buttonReceive.Visible = false;
                buttonOnlyDownload.Visible = false;
                SetControls();
                }

            WaybillDataTable = null;

            if (CheckWayBillNumber.Checked && PTextWayBillNumber != "")
                {
                try
                    {
                    LocalXML = GetBuyerWaybills(MinDate ,MaxDate ,MinDate ,MaxDate ,TimeOffset);
                    if (LocalXML.Descendants("WAYBILL").Count() == 0)
                        {
                        Cursor.Current = Cursors.Default;
                        ShowAttention("ინფორმაცია არ მოიძებნა შემოსავლების სამსახურის მონაცემთა ბაზაში !");
                        return;
                        }
                    XElementToDataTable(LocalXML ,ref WaybillDataTable ,ref FieldDescriptions);
                    }
                catch (Exception ex)
                    {
                    Cursor.Current = Cursors.Default;
                    if (ex.Message.Contains("timed out"))
                        {
                        ShowAttention("დაკავშირების ტაიმაუტის შეცდომა !");
                        }
                    else if (ex.Message.Contains("message size quota"))
                        {
                        ShowAttention("გადაჭარბებულია შეტყობინების ზომის ზღვარი ! მიუთითეთ მოკლე თარიღის დიაპაზონი ან უფრო მეტი ფილტრის ველი გამოიყენეთ !");
                        }
                    else
                        {
                        ShowAttention("დაკავშირების შეცდომა:\n" + ex.Message);
                        }
                    return;
                    }
                }
            else if (CheckCreate.Checked && !CheckStart.Checked)
                {
                CreateFrom = PDTPickerCreateDateFrom;
                progressBar1.Visible = true;
                SetControls();
                progressBar1.Maximum = Convert.ToInt32((PDTPickerCreateDateTo - PDTPickerCreateDateFrom).TotalDays) + 1;
                if (PDTPickerCreateDateTo > DateTime.Now)
                    {
                    PDTPickerCreateDateTo = DateTime.Now;
                    }
                while (true)
                    {
                    CreateTo = CreateFrom.AddHours(72);
                    if (CreateTo > PDTPickerCreateDateTo)
                        {
                        CreateTo = PDTPickerCreateDateTo;
                        }
                    progressBar1.Value = Convert.ToInt32((CreateTo - PDTPickerCreateDateFrom).TotalDays);
                    try
                        {
                        LocalXML = GetBuyerWaybills(MinDate ,MaxDate ,CreateFrom ,CreateTo ,TimeOffset);
                        }
                    catch (Exception ex)
                        {
                        ShowDownloadError(ex);
                        FinishDownload();
                        return;
                        }
                    XElementToDataTable(LocalXML ,ref WaybillDataTable ,ref FieldDescriptions);
                    if (CreateTo >= PDTPickerCreateDateTo)
                        {
                        break;
                        }
                    CreateFrom = CreateTo;
                    }
                }
            else if (!CheckCreate.Checked && CheckStart.Checked)
                {
                StartFrom = PDTPickerStartDateFrom;
                progressBar1.Visible = true;
                SetControls();
                progressBar1.Maximum = Convert.ToInt32((PDTPickerStartDateTo - PDTPickerStartDateFrom).TotalDays) + 1;
                while (true)
                    {
                    StartTo = StartFrom.AddHours(72);
                    if (StartTo > PDTPickerStartDateTo)
                        {
                        StartTo = PDTPickerStartDateTo;
                        }
                    progressBar1.Value = Convert.ToInt32((StartTo - PDTPickerStartDateFrom).TotalDays);
                    try
                        {
                        LocalXML = GetBuyerWaybills(StartFrom ,StartTo ,MinDate ,MaxDate ,TimeOffset);
                        }
                    catch (Exception ex)
                        {
                        ShowDownloadError(ex);
                        FinishDownload();
                        return;
                        }
                    XElementToDataTable(LocalXML ,ref WaybillDataTable ,ref FieldDescriptions);
                    if (StartTo >= PDTPickerStartDateTo)
                        {
                        break;
                        }
                    StartFrom = StartTo;
                    }
                }
            else if (CheckCreate.Checked && CheckStart.Checked)
                {
                CreateFrom = PDTPickerCreateDateFrom;
                progressBar1.Visible = true;
                SetControls();
                progressBar1.Maximum = Convert.ToInt32((PDTPickerCreateDateTo - PDTPickerCreateDateFrom).TotalDays) + 1;
                while (true)
                    {
                    CreateTo = CreateFrom.AddHours(72);
                    if (CreateTo > PDTPickerCreateDateTo)
                        {
                        CreateTo = PDTPickerCreateDateTo;
                        }
                    progressBar1.Value = Convert.ToInt32((CreateTo - PDTPickerCreateDateFrom).TotalDays);
                    StartFrom = PDTPickerStartDateFrom;
                    while (true)
                        {
                        StartTo = StartFrom.AddHours(72);
                        if (StartTo > PDTPickerStartDateTo)
                            {
                            StartTo = PDTPickerStartDateTo;
                            }
                        try
                            {
                            LocalXML = GetBuyerWaybills(StartFrom ,StartTo ,CreateFrom ,CreateTo ,TimeOffset);
                            }
                        catch (Exception ex)
                            {
                            ShowDownloadError(ex);
                            FinishDownload();
                            return;
                            }
                        XElementToDataTable(LocalXML ,ref WaybillDataTable ,ref FieldDescriptions);
                        if (StartTo >= PDTPickerStartDateTo)
                            {
                            break;
                            }
                        StartFrom = StartTo;
                        }
                    if (CreateTo >= PDTPickerCreateDateTo)
                        {
                        break;
                        }
                    CreateFrom = CreateTo;
                    }
                }

            if (WaybillDataTable != null)
                {
                if (WaybillDataTable.Rows.Count > 0)
                    {
                    dataTreeGridView1.EnableStyle = true;
                    dataTreeGridView1.EnableQuickSearch = true;
                    dataTreeGridView1.EnableSort = true;
                    dataTreeGridView1.EnableExport = true;
                    SetColorsForExistingWaybills();
                    if (PTextTransportationEndPlace.Trim() != "")
                        {
                        try
                            {
                            string FilterExpression = "END_ADDRESS Like '%" + EscapeLikeValue(PTextTransportationEndPlace.Trim()) + "%'";
                            FilteredWaybillDataTable = WaybillDataTable.Select(FilterExpression).CopyToDataTable();
                            }
                        catch (Exception)
                            {
                            ShowAttention("ინფორმაცია ვერ მოიძებნა შემოსავლების სამსახურის მონაცემთა ბაზაში !");
                            FinishDownload();
                            return;
                            }
                        }
                    else
                        {
                        FilteredWaybillDataTable = WaybillDataTable.Copy();
                        }
                    dataTreeGridView1.SetDataSourse(FilteredWaybillDataTable ,ActiveDatabase ,FieldDescriptions ,"" ,this.Name ,MyORIS_Interface ,"" ,"" ,(ToolStrip)null ,(ToolStrip)null ,(ToolStripMenuItem)null ,"");
                    dataTreeGridView1.Visible = true;
                    buttonInDetails.Visible = true;
                    buttonReceive.Visible = true;
                    buttonOnlyDownload.Visible = true;
                    SetControls();
                    }
                else
                    {
                    ShowAttention("ინფორმაცია ვერ მოიძებნა შემოსავლების სამსახურის მონაცემთა ბაზაში !");
                    }
                }

            FinishDownload();
            }

		private DialogResult CheckIdentCode(string RSUserIdentityCode ,string RSUserOrgName)
            {
            string OwnerCode = MyORIS_Tools.GetValue("SELECT [OwnerCode] FROM [OA_Parameters]" ,ActiveDatabase.DBCeConnection ,ActiveDatabase.DBConnection ,ActiveDatabase.CommandTimeout ,(SqlCeTransaction)null ,(SqlTransaction)null);
            if (RSUserIdentityCode.Trim() != OwnerCode)
                {
                string OwnerName = MyORIS_Tools.GetValue("SELECT [OwnerName] FROM [OA_Parameters]" ,ActiveDatabase.DBCeConnection ,ActiveDatabase.DBConnection ,ActiveDatabase.CommandTimeout ,(SqlCeTransaction)null ,(SqlTransaction)null);
                string Message = "სერვისის მომხმარებლი [" + textBoxServiceUserName.Text
                    + "]\nეკუთვნის ორგანიზაციას [" + RSUserIdentityCode + " - " + RSUserOrgName
                    + " ]\n\nსისტემის მფლობელი ორგანიზაციის მონაცემებია [" + OwnerCode + " - " + OwnerName
                    + "]\n\nგავაგრძელოთ პროცესი?";
                return MessageBox.Show(Message ,"ყურადღება!" ,MessageBoxButtons.YesNoCancel ,MessageBoxIcon.Exclamation);
                }
            return DialogResult.OK;
            }

		private void SetColorsForExistingWaybills()
            {
            if (ActiveDatabase == null)
                {
                return;
                }

            string IDList = "";
            foreach (DataRow WaybillRow in WaybillDataTable.Rows)
                {
                IDList = IDList + (IDList == "" ? "" : ",") + "'" + WaybillRow["ID"].ToString().Replace("'" ,"''") + "'";
                }

            MyORIS_Tools.FillDataTableFromDatabase("SELECT [RS_Waybill_ID] FROM [OA_Transactions] WHERE [RS_Waybill_ID] IN (" + IDList + ")" ,ExistsingWaybill ,ActiveDatabase.DBCeConnection ,ActiveDatabase.DBConnection ,ActiveDatabase.CommandTimeout ,(SqlCeTransaction)null ,(SqlTransaction)null);

            if (ExistsingWaybill != null && ExistsingWaybill.Rows.Count != 0)
                {
                WaybillDataTable.Columns.Add("Waybill exists in JaldaDor data base" ,typeof(bool));
                for (int i = 0 ;i < WaybillDataTable.Rows.Count ;i++)
                    {
                    string WaybillID = WaybillDataTable.Rows[i]["ID"].ToString();
                    int FoundIndex = MyORIS_Tools.FindInDataTable(ExistsingWaybill ,"RS_Waybill_ID" ,WaybillID ,0 ,false);
                    if (FoundIndex != -1)
                        {
                        WaybillDataTable.Rows[i]["Waybill exists in JaldaDor data base"] = true;
                        }
                    }
                }
            }

		private void AddFieldDescription(DataTable Descriptions ,string FieldName ,string Caption ,ColumnEditTypeENUM EditType)
            {
            Descriptions.Rows.Add(FieldName ,FieldName ,Caption ,"" ,"" ,"" ,false ,false ,false ,false ,false ,EditType);
            }

		public void XElementToDataTable(XElement x ,ref DataTable dt ,ref DataTable FieldDescriptions)
            {
            if (dt == null)
                {
                dt = new DataTable();
                }
            if (FieldDescriptions == null)
                {
                FieldDescriptions = new DataTable();
                MyVELVETRO_Tools.CreateFieldDescriptionTable(ref FieldDescriptions);
                }

            if (FieldDescriptions.Rows.Count == 0)
                {
                AddFieldDescription(FieldDescriptions ,"IS_CONFIRMED" ,"მდგომარეობა" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"TYPE" ,"ტიპი" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"CREATE_DATE" ,"შექმნის თარიღი" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"BUYER_TIN" ,"მყიდველის კოდი" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"BUYER_NAME" ,"მყიდველის დასახელება" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"SELLER_TIN" ,"გამყიდველის კოდი" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"SELLER_NAME" ,"გამყიდველის დასახელება" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"START_ADDRESS" ,"ტრანსპორტირების დაწყების ადგილი" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"END_ADDRESS" ,"ტრანსპორტირების დასრულების ადგილი" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"DRIVER_TIN" ,"მძღოლის პირადი ნომერი" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"DRIVER_NAME" ,"მძღოლი" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"TRANSPORT_COAST" ,"ტრანსპორტირების ღირებულება" ,ColumnEditTypeENUM.NumericBox);
                AddFieldDescription(FieldDescriptions ,"RECEPTION_INFO" ,"მომწოდებლის ინფორმაცია" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"RECEIVER_INFO" ,"მიმღების ინფორმაცია" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"RECEIVER_INFO" ,"მიმღების ინფორმაცია" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"DELIVERY_DATE" ,"ჩაბარების თარიღი" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"STATUS" ,"სტატუსი" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"ACTIVATE_DATE" ,"გააქტიურების თარიღი" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"PAR_ID" ,"ძირითადი ID" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"FULL_AMOUNT" ,"მთლიანი თანხა" ,ColumnEditTypeENUM.NumericBox);
                AddFieldDescription(FieldDescriptions ,"CAR_NUMBER" ,"მანქანის ნომერი" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"WAYBILL_NUMBER" ,"ზედნადების ნომერი" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"CLOSE_DATE" ,"დასრულების თარიღი" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"S_USER_ID" ,"სერვისის მომხმარებლის ID" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"BEGIN_DATE" ,"ტრანსპორტირების დაწყების თარიღი" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"WAYBILL_COMMENT" ,"კომენტარი" ,ColumnEditTypeENUM.TextBox);
                AddFieldDescription(FieldDescriptions ,"Waybill exists in JaldaDor data base" ,"ზედნადები არსებობს ორის ბუღატერიის ბაზაში" ,ColumnEditTypeENUM.TextBox);
                }

            if (dt.Columns.Count == 0)
                {
                foreach (XElement WaybillElement in x.Descendants("WAYBILL"))
                    {
                    foreach (XElement Field in WaybillElement.Descendants())
                        {
                        string FieldName = Field.Name.ToString();
                        if (FieldName == "TRANSPORT_COAST" || FieldName == "FULL_AMOUNT")
                            {
                            dt.Columns.Add(new DataColumn(FieldName ,typeof(double)));
                            }
                        else
                            {
                            dt.Columns.Add(new DataColumn(FieldName ,typeof(string)));
                            }
                        }
                    break;
                    }
                }

            dt.CaseSensitive = true;
            dt.PrimaryKey = new DataColumn[] { dt.Columns["ID"] };

            foreach (XElement WaybillElement in x.Descendants("WAYBILL"))
                {
                foreach (XElement Field in WaybillElement.Descendants())
                    {
                    bool ColumnExists = false;
                    for (int Index = 0 ;Index < dt.Columns.Count ;Index++)
                        {
                        if (Field.Name.ToString() == dt.Columns[Index].ColumnName)
                            {
                            ColumnExists = true;
                            break;
                            }
                        }
                    if (!ColumnExists)
                        {
                        dt.Columns.Add(new DataColumn(Field.Name.ToString() ,typeof(string)));
                        }
                    }
                }

            foreach (XElement WaybillElement in x.Descendants("WAYBILL"))
                {
                bool ConfirmedMatch = false;
                bool NotConfirmedMatch = false;
                if (CheckConfirmed.Checked && WaybillElement.Descendants("IS_CONFIRMED").First().Value == "1")
                    {
                    ConfirmedMatch = true;
                    }
                if (CheckNotConfirmed.Checked && WaybillElement.Descendants("IS_CONFIRMED").First().Value == "0")
                    {
                    NotConfirmedMatch = true;
                    }
                if (!(ConfirmedMatch || NotConfirmedMatch || (!CheckConfirmed.Checked && !CheckNotConfirmed.Checked)))
                    {
                    continue;
                    }

                DataRow NewRow = dt.NewRow();
                foreach (XElement Field in WaybillElement.Descendants())
                    {
                    string FieldName = Field.Name.ToString();
                    if (FieldName == "TYPE")
                        {
                        switch (Field.Value)
                            {
                            case "1":
                                NewRow[FieldName] = "შიდა გადაზიდვა";
                                break;
                            case "2":
                                NewRow[FieldName] = "მიწოდება ტრანსპორტირებით";
                                break;
                            case "3":
                                NewRow[FieldName] = "მიწოდება ტრანსპ. გარეშე";
                                break;
                            case "4":
                                NewRow[FieldName] = "დისტრიბუცია";
                                break;
                            case "5":
                                NewRow[FieldName] = "უკან დაბრუნება";
                                break;
                            case "6":
                                NewRow[FieldName] = "ქვე-ზედნადები";
                                break;
                            default:
                                NewRow[FieldName] = Field.Value;
                                break;
                            }
                        continue;
                        }
                    if (FieldName == "STATUS")
                        {
                        switch (Field.Value)
                            {
                            case "0":
                                NewRow[FieldName] = "შენახული";
                                break;
                            case "1":
                                NewRow[FieldName] = "აქტიური";
                                break;
                            case "2":
                                NewRow[FieldName] = "დასრულებული";
                                break;
                            case "-2":
                                NewRow[FieldName] = "გაუქმებული";
                                break;
                            case "8":
                                NewRow[FieldName] = "გადამზიდავი";
                                break;
                            }
                        continue;
                        }
                    if (FieldName == "IS_CONFIRMED")
                        {
                        switch (Field.Value)
                            {
                            case "0":
                                NewRow[FieldName] = "მისაღები";
                                break;
                            case "1":
                                NewRow[FieldName] = "მიღებული";
                                break;
                            case "-1":
                                NewRow[FieldName] = "უარყოფილი";
                                break;
                            }
                        continue;
                        }
                    try
                        {
                        if (dt.Columns[FieldName].DataType.Name == "Double")
                            {
                            NewRow[FieldName] = MyORIS_Tools.GetDoubleValue(Field.Value ,8);
                            }
                        else
                            {
                            NewRow[FieldName] = Field.Value;
                            }
                        }
                    catch (Exception ex)
                        {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("XML შეცდომა:\r\n" + ex.Message);
                        }
                    }

                if (dt.Rows.Find(NewRow["ID"].ToString()) == null)
                    {
                    dt.Rows.Add(NewRow);
                    }
                }
            }

		private void FormDownloadWaybill_FormClosing(object sender ,FormClosingEventArgs e)
            {
            dataTreeGridView1.SaveGridStyle();
            SaveFilterValues();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this ,this.Name ,MyORIS_Interface);
            }

		private void FormDownloadWaybill_Load(object sender ,EventArgs e)
            {
            FillCUserCombo();

            GetFilterValues();
            MyVELVETRO_Tools.SetFormOptionsFromUI(this ,this.Name ,MyORIS_Interface);


            }

		private void FillCUserCombo()
            {
            string XMLUsersInformation = MyVELVETRO_Tools.GetSetting("RevenueService" ,"ServiceUsers/" + ActiveDatabase.DatabaseName ,"" ,MyORIS_Interface ,false);

            if (XMLUsersInformation == "")
                {
                return;
                }

            DataSet Dset = new DataSet();
            System.IO.StringReader SR = null;
            SR = new System.IO.StringReader(XMLUsersInformation);
            XmlTextReader readerD = null;
            readerD = new XmlTextReader(SR);
            readerD.XmlResolver = null;
            try
                {

                textBoxServiceUserName.Items.Clear();
                Dset.ReadXml(readerD);
                for (int i = 0 ,loopTo = Dset.Tables[0].Rows.Count - 1 ;i <= loopTo ;i++)
                    {
                    textBoxServiceUserName.Items.Add(Dset.Tables[0].Rows[i][1].ToString());
                    }
                }
            catch
                {
                // ignored
                }

            }

		private void CheckFilter_CheckedChanged(object sender ,EventArgs e)
            {
            Frame1.Visible = CheckFilter.Checked;
            SetControls();
            }

		private void buttonReceive_Click(object sender ,EventArgs e)
            {
            ReceiveWaybill(true);
            }

		private void FormDownloadWaybill_Resize(object sender ,EventArgs e)
            {
            }

		private double GetTimeOffsetInHours()
            {
            return (0);
            }

		private void SetControls()
            {
            int CY = Frame1.Top;
            if (Frame1.Visible)
                {
                CY = CY + Frame1.Height + 5;
                }
            buttonDownloadWaybills.Top = CY;
            CY = CY + buttonDownloadWaybills.Height + 5;

            if (progressBar1.Visible)
                {
                progressBar1.Top = CY;
                CY = CY + progressBar1.Height + 5;
                }

            if (dataTreeGridView1.Visible)
                {
                dataTreeGridView1.Top = CY;
                dataTreeGridView1.Height = buttonReceive.Top - CY - 5;
                }


            }

		private void DTPickerCreateDateFrom_ValueChanged(object sender ,EventArgs e)
            {
            if (DTPickerCreateDateFrom.Value >= DTPickerCreateDateTo.Value)
                {
                DTPickerCreateDateTo.Value = DTPickerCreateDateFrom.Value;
                }
            }

		private void DTPickerCreateDateTo_ValueChanged(object sender ,EventArgs e)
            {
            if (DTPickerCreateDateTo.Value <= DTPickerCreateDateFrom.Value)
                {
                DTPickerCreateDateFrom.Value = DTPickerCreateDateTo.Value;
                }
            }

		private void DTPickerStartDateFrom_ValueChanged(object sender ,EventArgs e)
            {
            if (DTPickerStartDateFrom.Value >= DTPickerStartDateTo.Value)
                {
                DTPickerStartDateTo.Value = DTPickerStartDateFrom.Value;
                }
            }

		private void DTPickerStartDateTo_ValueChanged(object sender ,EventArgs e)
            {
            if (DTPickerStartDateTo.Value <= DTPickerStartDateFrom.Value)
                {
                DTPickerStartDateFrom.Value = DTPickerStartDateTo.Value;
                }
            }

		private void DTPickerDelivDateFrom_ValueChanged(object sender ,EventArgs e)
            {
            if (DTPickerDelivDateFrom.Value >= DTPickerDelivDateTo.Value)
                {
                DTPickerDelivDateTo.Value = DTPickerDelivDateFrom.Value;
                }
            }

		private void DTPickerDelivDateTo_ValueChanged(object sender ,EventArgs e)
            {
            if (DTPickerDelivDateTo.Value <= DTPickerDelivDateFrom.Value)
                {
                DTPickerDelivDateFrom.Value = DTPickerDelivDateTo.Value;
                }
            }

		private void DTPickerCloseDateFrom_ValueChanged(object sender ,EventArgs e)
            {
            if (DTPickerCloseDateFrom.Value >= DTPickerCloseDateTo.Value)
                {
                DTPickerCloseDateTo.Value = DTPickerCloseDateFrom.Value;
                }
            }

		private void DTPickerCloseDateTo_ValueChanged(object sender ,EventArgs e)
            {
            if (DTPickerCloseDateTo.Value <= DTPickerCloseDateFrom.Value)
                {
                DTPickerCloseDateFrom.Value = DTPickerCloseDateTo.Value;
                }
            }

		private void buttonOnlyDownload_Click(object sender ,EventArgs e)
            {
            ReceiveWaybill(false);
            }

		private void ReceiveWaybill(bool Confirm)
            {
            SelectedIDs = "";
            int[] CheckedIndexs = null;



            CheckedIndexs = dataTreeGridView1.GetSelectedRowIndexes();
            if (CheckedIndexs != null)
                {
                if (CheckedIndexs.Length > 0)
                    {
                    for (Int32 i = 0 ,loopTo = (CheckedIndexs.Length - 1);i <= loopTo;i++)
                        {
                        if (SelectedIDs != "")
                            {
                            SelectedIDs = SelectedIDs + ",";
                            }
                        SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[CheckedIndexs[i]]["ID"];
                        SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[CheckedIndexs[i]]["ID"].ToString());
                        if (Confirm)
                            {
                            Client.confirm_waybill(su ,sp ,SelectedID);
                            }

                        }


                    ServiceUserName = textBoxServiceUserName.Text;
                    Password = textBoxPassword.Text;
                    SavePassword = CheckSavePassword.Checked;

                    DialogResult = DialogResult.OK;
                    Close();
                    }
                else
                    {
                    MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface ,"ყურადღება !" ,"არ არის არჩეული სტრიქონ(ებ)ი !" ,"JaldaDor" ,"" ,MessageBoxButtons.OK ,MessageBoxIcon.Asterisk ,MessageBoxDefaultButton.Button1);
                    }
                }
            }

		private void buttonCheckServiceUsers_Click(object sender ,EventArgs e)
            {
            FormCheckServiceUsers ChForm = new FormCheckServiceUsers(ActiveDatabase ,MyORIS_Interface);
            ChForm.ShowDialog();
            FillCUserCombo();
            }

        private void buttonInDetails_Click(object sender, EventArgs e)
            {
            int ActiveID = 0;
            try
                {
                ActiveID = MyORIS_Tools.GetIntValue(dataTreeGridView1.treeGridView1.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index].Cells["ID"].Value.ToString());
                }
            catch
                {
                }

            if (ActiveID == 0)
                {
                return;
                }
            Waybill Wb = new Waybill();
            DataSet DSWaybill = Wb.DownloadWaybillByID(ActiveDatabase, MyORIS_Interface, ActiveID, textBoxServiceUserName.Text, textBoxPassword.Text);
            Wb = null;

            if (DSWaybill == null)
                {
                return;
                }
            if (DSWaybill.Tables["ErrorMessages"].Rows.Count > 0)
                {
                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", DSWaybill.Tables["ErrorMessages"].Rows[0]["ErrorDescription"].ToString(), "PRILEVIA", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;

                }
            string WaybillDate = "", WaybillNumber = "", SellerOrgName = "";
            try
                {
                WaybillDate = Convert.ToDateTime(dataTreeGridView1.treeGridView1.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index].Cells["CREATE_DATE"].Value.ToString()).ToString();
                WaybillNumber = dataTreeGridView1.treeGridView1.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index].Cells["WAYBILL_NUMBER"].Value.ToString();
                SellerOrgName = dataTreeGridView1.treeGridView1.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index].Cells["SELLER_NAME"].Value.ToString();

                FormWaybillDetails WD = new FormWaybillDetails(ActiveDatabase, MyORIS_Interface, DSWaybill.Tables["WaybillGoodsDataTable"], WaybillDate, WaybillNumber, SellerOrgName);
                WD.ShowDialog();
                }
            catch
                {
                }
            }

		private void dataTreeGridView1_CellFormatting(object sender ,DataGridViewCellFormattingEventArgs e)
            {
            try
                {
                DataRow rou = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                if (rou["Waybill exists in JaldaDor data base"].ToString() == "True")
                    {
                    e.CellStyle.BackColor = Color.FromArgb(215 ,255 ,215);
                    }
                }
            catch
                {
                }
            }


		private void CheckTransportationEndPlace_CheckedChanged(object sender ,EventArgs e)
            {
            HideUnhideFilteFields();
            }

		private string EscapeLikeValue(string value)
            {
            StringBuilder sb = new StringBuilder(value.Length);
            for (int i = 0 ;i < value.Length ;i++)
                {
                char c = value[i];
                switch (c)
                    {
                    case ']':
                    case '[':
                    case '%':
                    case '*':
                        sb.Append("[").Append(c).Append("]");
                        break;
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                    }
                }
            return sb.ToString();
            }

		protected override void Dispose(bool disposing)
            {
            if (disposing && components != null)
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

		private void InitializeComponent()
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDownloadWaybill));
                this.label5 = new System.Windows.Forms.Label();
                this.CheckSavePassword = new System.Windows.Forms.CheckBox();
                this.textBoxPassword = new System.Windows.Forms.TextBox();
                this.Frame1 = new System.Windows.Forms.GroupBox();
                this.TextTransportationEndPlace = new System.Windows.Forms.TextBox();
                this.CheckTransportationEndPlace = new System.Windows.Forms.CheckBox();
                this.LabelStartFrom = new System.Windows.Forms.Label();
                this.CheckNotConfirmed = new System.Windows.Forms.CheckBox();
                this.labelCloseDateTo = new System.Windows.Forms.Label();
                this.labelDelivDateTo = new System.Windows.Forms.Label();
                this.labelStartDateTo = new System.Windows.Forms.Label();
                this.labelCreateDateTo = new System.Windows.Forms.Label();
                this.CheckConfirmed = new System.Windows.Forms.CheckBox();
                this.TextComment = new System.Windows.Forms.TextBox();
                this.CheckComment = new System.Windows.Forms.CheckBox();
                this.TextWayBillNumber = new System.Windows.Forms.TextBox();
                this.CheckWayBillNumber = new System.Windows.Forms.CheckBox();
                this.TextAmount = new System.Windows.Forms.TextBox();
                this.CheckAmount = new System.Windows.Forms.CheckBox();
                this.TextDriverTIN = new System.Windows.Forms.TextBox();
                this.CheckDriver = new System.Windows.Forms.CheckBox();
                this.LabelCloseFrom = new System.Windows.Forms.Label();
                this.DTPickerCloseDateTo = new System.Windows.Forms.DateTimePicker();
                this.DTPickerCloseDateFrom = new System.Windows.Forms.DateTimePicker();
                this.CheckClose = new System.Windows.Forms.CheckBox();
                this.LabelDeliveryFrom = new System.Windows.Forms.Label();
                this.DTPickerDelivDateTo = new System.Windows.Forms.DateTimePicker();
                this.DTPickerDelivDateFrom = new System.Windows.Forms.DateTimePicker();
                this.CheckDelivery = new System.Windows.Forms.CheckBox();
                this.DTPickerStartDateTo = new System.Windows.Forms.DateTimePicker();
                this.DTPickerStartDateFrom = new System.Windows.Forms.DateTimePicker();
                this.CheckStart = new System.Windows.Forms.CheckBox();
                this.LabelCreateFrom = new System.Windows.Forms.Label();
                this.DTPickerCreateDateTo = new System.Windows.Forms.DateTimePicker();
                this.DTPickerCreateDateFrom = new System.Windows.Forms.DateTimePicker();
                this.CheckCreate = new System.Windows.Forms.CheckBox();
                this.TextCarNumb = new System.Windows.Forms.TextBox();
                this.CheckCarNumb = new System.Windows.Forms.CheckBox();
                this.CheckStatDeleted = new System.Windows.Forms.CheckBox();
                this.CheckStatClosed = new System.Windows.Forms.CheckBox();
                this.CheckStatActive = new System.Windows.Forms.CheckBox();
                this.CheckStatSaved = new System.Windows.Forms.CheckBox();
                this.CheckStat = new System.Windows.Forms.CheckBox();
                this.TextByer_tin = new System.Windows.Forms.TextBox();
                this.CheckByer_tin = new System.Windows.Forms.CheckBox();
                this.CheckWBTypeSubWB = new System.Windows.Forms.CheckBox();
                this.CheckWBTypeWithoutTransport = new System.Windows.Forms.CheckBox();
                this.CheckWBTypeDistribution = new System.Windows.Forms.CheckBox();
                this.CheckWBTypeReturn = new System.Windows.Forms.CheckBox();
                this.CheckWBTypeWithTransport = new System.Windows.Forms.CheckBox();
                this.CheckWBTypeInternal = new System.Windows.Forms.CheckBox();
                this.CheckWBType = new System.Windows.Forms.CheckBox();
                this.CheckFilter = new System.Windows.Forms.CheckBox();
                this.label1 = new System.Windows.Forms.Label();
                this.textBoxOrganization = new System.Windows.Forms.TextBox();
                this.buttonDownloadWaybills = new System.Windows.Forms.Button();
                this.buttonClose = new System.Windows.Forms.Button();
                this.buttonReceive = new System.Windows.Forms.Button();
                this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
                this.progressBar1 = new System.Windows.Forms.ProgressBar();
                this.buttonOnlyDownload = new System.Windows.Forms.Button();
                this.buttonCheckServiceUsers = new System.Windows.Forms.Button();
                this.textBoxServiceUserName = new System.Windows.Forms.ComboBox();
                this.buttonInDetails = new System.Windows.Forms.Button();
                this.Frame1.SuspendLayout();
                this.SuspendLayout();
                // 
                // label5
                // 
                resources.ApplyResources(this.label5, "label5");
                this.label5.Name = "label5";
                // 
                // CheckSavePassword
                // 
                resources.ApplyResources(this.CheckSavePassword, "CheckSavePassword");
                this.CheckSavePassword.Name = "CheckSavePassword";
                this.CheckSavePassword.UseVisualStyleBackColor = true;
                // 
                // textBoxPassword
                // 
                resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
                this.textBoxPassword.Name = "textBoxPassword";
                this.textBoxPassword.UseSystemPasswordChar = true;
                // 
                // Frame1
                // 
                resources.ApplyResources(this.Frame1, "Frame1");
                this.Frame1.Controls.Add(this.TextTransportationEndPlace);
                this.Frame1.Controls.Add(this.CheckTransportationEndPlace);
                this.Frame1.Controls.Add(this.LabelStartFrom);
                this.Frame1.Controls.Add(this.CheckNotConfirmed);
                this.Frame1.Controls.Add(this.labelCloseDateTo);
                this.Frame1.Controls.Add(this.labelDelivDateTo);
                this.Frame1.Controls.Add(this.labelStartDateTo);
                this.Frame1.Controls.Add(this.labelCreateDateTo);
                this.Frame1.Controls.Add(this.CheckConfirmed);
                this.Frame1.Controls.Add(this.TextComment);
                this.Frame1.Controls.Add(this.CheckComment);
                this.Frame1.Controls.Add(this.TextWayBillNumber);
                this.Frame1.Controls.Add(this.CheckWayBillNumber);
                this.Frame1.Controls.Add(this.TextAmount);
                this.Frame1.Controls.Add(this.CheckAmount);
                this.Frame1.Controls.Add(this.TextDriverTIN);
                this.Frame1.Controls.Add(this.CheckDriver);
                this.Frame1.Controls.Add(this.LabelCloseFrom);
                this.Frame1.Controls.Add(this.DTPickerCloseDateTo);
                this.Frame1.Controls.Add(this.DTPickerCloseDateFrom);
                this.Frame1.Controls.Add(this.CheckClose);
                this.Frame1.Controls.Add(this.LabelDeliveryFrom);
                this.Frame1.Controls.Add(this.DTPickerDelivDateTo);
                this.Frame1.Controls.Add(this.DTPickerDelivDateFrom);
                this.Frame1.Controls.Add(this.CheckDelivery);
                this.Frame1.Controls.Add(this.DTPickerStartDateTo);
                this.Frame1.Controls.Add(this.DTPickerStartDateFrom);
                this.Frame1.Controls.Add(this.CheckStart);
                this.Frame1.Controls.Add(this.LabelCreateFrom);
                this.Frame1.Controls.Add(this.DTPickerCreateDateTo);
                this.Frame1.Controls.Add(this.DTPickerCreateDateFrom);
                this.Frame1.Controls.Add(this.CheckCreate);
                this.Frame1.Controls.Add(this.TextCarNumb);
                this.Frame1.Controls.Add(this.CheckCarNumb);
                this.Frame1.Controls.Add(this.CheckStatDeleted);
                this.Frame1.Controls.Add(this.CheckStatClosed);
                this.Frame1.Controls.Add(this.CheckStatActive);
                this.Frame1.Controls.Add(this.CheckStatSaved);
                this.Frame1.Controls.Add(this.CheckStat);
                this.Frame1.Controls.Add(this.TextByer_tin);
                this.Frame1.Controls.Add(this.CheckByer_tin);
                this.Frame1.Controls.Add(this.CheckWBTypeSubWB);
                this.Frame1.Controls.Add(this.CheckWBTypeWithoutTransport);
                this.Frame1.Controls.Add(this.CheckWBTypeDistribution);
                this.Frame1.Controls.Add(this.CheckWBTypeReturn);
                this.Frame1.Controls.Add(this.CheckWBTypeWithTransport);
                this.Frame1.Controls.Add(this.CheckWBTypeInternal);
                this.Frame1.Controls.Add(this.CheckWBType);
                this.Frame1.Name = "Frame1";
                this.Frame1.TabStop = false;
                // 
                // TextTransportationEndPlace
                // 
                resources.ApplyResources(this.TextTransportationEndPlace, "TextTransportationEndPlace");
                this.TextTransportationEndPlace.Name = "TextTransportationEndPlace";
                // 
                // CheckTransportationEndPlace
                // 
                resources.ApplyResources(this.CheckTransportationEndPlace, "CheckTransportationEndPlace");
                this.CheckTransportationEndPlace.Name = "CheckTransportationEndPlace";
                this.CheckTransportationEndPlace.UseVisualStyleBackColor = true;
                this.CheckTransportationEndPlace.CheckedChanged += new System.EventHandler(this.CheckTransportationEndPlace_CheckedChanged);
                // 
                // LabelStartFrom
                // 
                resources.ApplyResources(this.LabelStartFrom, "LabelStartFrom");
                this.LabelStartFrom.Name = "LabelStartFrom";
                // 
                // CheckNotConfirmed
                // 
                resources.ApplyResources(this.CheckNotConfirmed, "CheckNotConfirmed");
                this.CheckNotConfirmed.Name = "CheckNotConfirmed";
                this.CheckNotConfirmed.UseVisualStyleBackColor = true;
                // 
                // labelCloseDateTo
                // 
                resources.ApplyResources(this.labelCloseDateTo, "labelCloseDateTo");
                this.labelCloseDateTo.Name = "labelCloseDateTo";
                // 
                // labelDelivDateTo
                // 
                resources.ApplyResources(this.labelDelivDateTo, "labelDelivDateTo");
                this.labelDelivDateTo.Name = "labelDelivDateTo";
                // 
                // labelStartDateTo
                // 
                resources.ApplyResources(this.labelStartDateTo, "labelStartDateTo");
                this.labelStartDateTo.Name = "labelStartDateTo";
                // 
                // labelCreateDateTo
                // 
                resources.ApplyResources(this.labelCreateDateTo, "labelCreateDateTo");
                this.labelCreateDateTo.Name = "labelCreateDateTo";
                // 
                // CheckConfirmed
                // 
                resources.ApplyResources(this.CheckConfirmed, "CheckConfirmed");
                this.CheckConfirmed.Name = "CheckConfirmed";
                this.CheckConfirmed.UseVisualStyleBackColor = true;
                this.CheckConfirmed.CheckedChanged += new System.EventHandler(this.CheckConfirmed_CheckedChanged);
                // 
                // TextComment
                // 
                resources.ApplyResources(this.TextComment, "TextComment");
                this.TextComment.Name = "TextComment";
                // 
                // CheckComment
                // 
                resources.ApplyResources(this.CheckComment, "CheckComment");
                this.CheckComment.Name = "CheckComment";
                this.CheckComment.UseVisualStyleBackColor = true;
                this.CheckComment.CheckedChanged += new System.EventHandler(this.CheckComment_CheckedChanged);
                // 
                // TextWayBillNumber
                // 
                resources.ApplyResources(this.TextWayBillNumber, "TextWayBillNumber");
                this.TextWayBillNumber.Name = "TextWayBillNumber";
                // 
                // CheckWayBillNumber
                // 
                resources.ApplyResources(this.CheckWayBillNumber, "CheckWayBillNumber");
                this.CheckWayBillNumber.Name = "CheckWayBillNumber";
                this.CheckWayBillNumber.UseVisualStyleBackColor = true;
                this.CheckWayBillNumber.CheckedChanged += new System.EventHandler(this.CheckWayBillNumber_CheckedChanged);
                // 
                // TextAmount
                // 
                resources.ApplyResources(this.TextAmount, "TextAmount");
                this.TextAmount.Name = "TextAmount";
                // 
                // CheckAmount
                // 
                resources.ApplyResources(this.CheckAmount, "CheckAmount");
                this.CheckAmount.Name = "CheckAmount";
                this.CheckAmount.UseVisualStyleBackColor = true;
                this.CheckAmount.CheckedChanged += new System.EventHandler(this.CheckAmount_CheckedChanged);
                // 
                // TextDriverTIN
                // 
                resources.ApplyResources(this.TextDriverTIN, "TextDriverTIN");
                this.TextDriverTIN.Name = "TextDriverTIN";
                // 
                // CheckDriver
                // 
                resources.ApplyResources(this.CheckDriver, "CheckDriver");
                this.CheckDriver.Name = "CheckDriver";
                this.CheckDriver.UseVisualStyleBackColor = true;
                this.CheckDriver.CheckedChanged += new System.EventHandler(this.CheckDriver_CheckedChanged);
                // 
                // LabelCloseFrom
                // 
                resources.ApplyResources(this.LabelCloseFrom, "LabelCloseFrom");
                this.LabelCloseFrom.Name = "LabelCloseFrom";
                // 
                // DTPickerCloseDateTo
                // 
                resources.ApplyResources(this.DTPickerCloseDateTo, "DTPickerCloseDateTo");
                this.DTPickerCloseDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                this.DTPickerCloseDateTo.Name = "DTPickerCloseDateTo";
                this.DTPickerCloseDateTo.ValueChanged += new System.EventHandler(this.DTPickerCloseDateTo_ValueChanged);
                // 
                // DTPickerCloseDateFrom
                // 
                resources.ApplyResources(this.DTPickerCloseDateFrom, "DTPickerCloseDateFrom");
                this.DTPickerCloseDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                this.DTPickerCloseDateFrom.Name = "DTPickerCloseDateFrom";
                this.DTPickerCloseDateFrom.ValueChanged += new System.EventHandler(this.DTPickerCloseDateFrom_ValueChanged);
                // 
                // CheckClose
                // 
                resources.ApplyResources(this.CheckClose, "CheckClose");
                this.CheckClose.Name = "CheckClose";
                this.CheckClose.UseVisualStyleBackColor = true;
                this.CheckClose.CheckedChanged += new System.EventHandler(this.CheckClose_CheckedChanged);
                // 
                // LabelDeliveryFrom
                // 
                resources.ApplyResources(this.LabelDeliveryFrom, "LabelDeliveryFrom");
                this.LabelDeliveryFrom.Name = "LabelDeliveryFrom";
                // 
                // DTPickerDelivDateTo
                // 
                resources.ApplyResources(this.DTPickerDelivDateTo, "DTPickerDelivDateTo");
                this.DTPickerDelivDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                this.DTPickerDelivDateTo.Name = "DTPickerDelivDateTo";
                this.DTPickerDelivDateTo.ValueChanged += new System.EventHandler(this.DTPickerDelivDateTo_ValueChanged);
                // 
                // DTPickerDelivDateFrom
                // 
                resources.ApplyResources(this.DTPickerDelivDateFrom, "DTPickerDelivDateFrom");
                this.DTPickerDelivDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                this.DTPickerDelivDateFrom.Name = "DTPickerDelivDateFrom";
                this.DTPickerDelivDateFrom.ValueChanged += new System.EventHandler(this.DTPickerDelivDateFrom_ValueChanged);
                // 
                // CheckDelivery
                // 
                resources.ApplyResources(this.CheckDelivery, "CheckDelivery");
                this.CheckDelivery.Name = "CheckDelivery";
                this.CheckDelivery.UseVisualStyleBackColor = true;
                this.CheckDelivery.CheckedChanged += new System.EventHandler(this.CheckDelivery_CheckedChanged);
                // 
                // DTPickerStartDateTo
                // 
                resources.ApplyResources(this.DTPickerStartDateTo, "DTPickerStartDateTo");
                this.DTPickerStartDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                this.DTPickerStartDateTo.Name = "DTPickerStartDateTo";
                this.DTPickerStartDateTo.ValueChanged += new System.EventHandler(this.DTPickerStartDateTo_ValueChanged);
                // 
                // DTPickerStartDateFrom
                // 
                resources.ApplyResources(this.DTPickerStartDateFrom, "DTPickerStartDateFrom");
                this.DTPickerStartDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                this.DTPickerStartDateFrom.Name = "DTPickerStartDateFrom";
                this.DTPickerStartDateFrom.ValueChanged += new System.EventHandler(this.DTPickerStartDateFrom_ValueChanged);
                // 
                // CheckStart
                // 
                resources.ApplyResources(this.CheckStart, "CheckStart");
                this.CheckStart.Name = "CheckStart";
                this.CheckStart.UseVisualStyleBackColor = true;
                this.CheckStart.CheckedChanged += new System.EventHandler(this.CheckStart_CheckedChanged);
                // 
                // LabelCreateFrom
                // 
                resources.ApplyResources(this.LabelCreateFrom, "LabelCreateFrom");
                this.LabelCreateFrom.Name = "LabelCreateFrom";
                // 
                // DTPickerCreateDateTo
                // 
                resources.ApplyResources(this.DTPickerCreateDateTo, "DTPickerCreateDateTo");
                this.DTPickerCreateDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                this.DTPickerCreateDateTo.Name = "DTPickerCreateDateTo";
                this.DTPickerCreateDateTo.ValueChanged += new System.EventHandler(this.DTPickerCreateDateTo_ValueChanged);
                // 
                // DTPickerCreateDateFrom
                // 
                resources.ApplyResources(this.DTPickerCreateDateFrom, "DTPickerCreateDateFrom");
                this.DTPickerCreateDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                this.DTPickerCreateDateFrom.Name = "DTPickerCreateDateFrom";
                this.DTPickerCreateDateFrom.ValueChanged += new System.EventHandler(this.DTPickerCreateDateFrom_ValueChanged);
                // 
                // CheckCreate
                // 
                resources.ApplyResources(this.CheckCreate, "CheckCreate");
                this.CheckCreate.Name = "CheckCreate";
                this.CheckCreate.UseVisualStyleBackColor = true;
                this.CheckCreate.CheckedChanged += new System.EventHandler(this.CheckCreate_CheckedChanged);
                // 
                // TextCarNumb
                // 
                resources.ApplyResources(this.TextCarNumb, "TextCarNumb");
                this.TextCarNumb.Name = "TextCarNumb";
                // 
                // CheckCarNumb
                // 
                resources.ApplyResources(this.CheckCarNumb, "CheckCarNumb");
                this.CheckCarNumb.Name = "CheckCarNumb";
                this.CheckCarNumb.UseVisualStyleBackColor = true;
                this.CheckCarNumb.CheckedChanged += new System.EventHandler(this.CheckCarNumb_CheckedChanged);
                // 
                // CheckStatDeleted
                // 
                resources.ApplyResources(this.CheckStatDeleted, "CheckStatDeleted");
                this.CheckStatDeleted.Name = "CheckStatDeleted";
                this.CheckStatDeleted.UseVisualStyleBackColor = true;
                // 
                // CheckStatClosed
                // 
                resources.ApplyResources(this.CheckStatClosed, "CheckStatClosed");
                this.CheckStatClosed.Name = "CheckStatClosed";
                this.CheckStatClosed.UseVisualStyleBackColor = true;
                // 
                // CheckStatActive
                // 
                resources.ApplyResources(this.CheckStatActive, "CheckStatActive");
                this.CheckStatActive.Name = "CheckStatActive";
                this.CheckStatActive.UseVisualStyleBackColor = true;
                // 
                // CheckStatSaved
                // 
                resources.ApplyResources(this.CheckStatSaved, "CheckStatSaved");
                this.CheckStatSaved.Name = "CheckStatSaved";
                this.CheckStatSaved.UseVisualStyleBackColor = true;
                // 
                // CheckStat
                // 
                resources.ApplyResources(this.CheckStat, "CheckStat");
                this.CheckStat.Name = "CheckStat";
                this.CheckStat.UseVisualStyleBackColor = true;
                this.CheckStat.CheckedChanged += new System.EventHandler(this.CheckStat_CheckedChanged);
                // 
                // TextByer_tin
                // 
                resources.ApplyResources(this.TextByer_tin, "TextByer_tin");
                this.TextByer_tin.Name = "TextByer_tin";
                // 
                // CheckByer_tin
                // 
                resources.ApplyResources(this.CheckByer_tin, "CheckByer_tin");
                this.CheckByer_tin.Name = "CheckByer_tin";
                this.CheckByer_tin.UseVisualStyleBackColor = true;
                this.CheckByer_tin.CheckedChanged += new System.EventHandler(this.CheckByer_tin_CheckedChanged);
                // 
                // CheckWBTypeSubWB
                // 
                resources.ApplyResources(this.CheckWBTypeSubWB, "CheckWBTypeSubWB");
                this.CheckWBTypeSubWB.Name = "CheckWBTypeSubWB";
                this.CheckWBTypeSubWB.UseVisualStyleBackColor = true;
                // 
                // CheckWBTypeWithoutTransport
                // 
                resources.ApplyResources(this.CheckWBTypeWithoutTransport, "CheckWBTypeWithoutTransport");
                this.CheckWBTypeWithoutTransport.Name = "CheckWBTypeWithoutTransport";
                this.CheckWBTypeWithoutTransport.UseVisualStyleBackColor = true;
                // 
                // CheckWBTypeDistribution
                // 
                resources.ApplyResources(this.CheckWBTypeDistribution, "CheckWBTypeDistribution");
                this.CheckWBTypeDistribution.Name = "CheckWBTypeDistribution";
                this.CheckWBTypeDistribution.UseVisualStyleBackColor = true;
                // 
                // CheckWBTypeReturn
                // 
                resources.ApplyResources(this.CheckWBTypeReturn, "CheckWBTypeReturn");
                this.CheckWBTypeReturn.Name = "CheckWBTypeReturn";
                this.CheckWBTypeReturn.UseVisualStyleBackColor = true;
                // 
                // CheckWBTypeWithTransport
                // 
                resources.ApplyResources(this.CheckWBTypeWithTransport, "CheckWBTypeWithTransport");
                this.CheckWBTypeWithTransport.Name = "CheckWBTypeWithTransport";
                this.CheckWBTypeWithTransport.UseVisualStyleBackColor = true;
                // 
                // CheckWBTypeInternal
                // 
                resources.ApplyResources(this.CheckWBTypeInternal, "CheckWBTypeInternal");
                this.CheckWBTypeInternal.Name = "CheckWBTypeInternal";
                this.CheckWBTypeInternal.UseVisualStyleBackColor = true;
                // 
                // CheckWBType
                // 
                resources.ApplyResources(this.CheckWBType, "CheckWBType");
                this.CheckWBType.Name = "CheckWBType";
                this.CheckWBType.UseVisualStyleBackColor = true;
                this.CheckWBType.CheckedChanged += new System.EventHandler(this.CheckWBType_CheckedChanged);
                // 
                // CheckFilter
                // 
                resources.ApplyResources(this.CheckFilter, "CheckFilter");
                this.CheckFilter.Name = "CheckFilter";
                this.CheckFilter.UseVisualStyleBackColor = true;
                this.CheckFilter.CheckedChanged += new System.EventHandler(this.CheckFilter_CheckedChanged);
                // 
                // label1
                // 
                resources.ApplyResources(this.label1, "label1");
                this.label1.Name = "label1";
                // 
                // textBoxOrganization
                // 
                resources.ApplyResources(this.textBoxOrganization, "textBoxOrganization");
                this.textBoxOrganization.Name = "textBoxOrganization";
                this.textBoxOrganization.ReadOnly = true;
                this.textBoxOrganization.TabStop = false;
                // 
                // buttonDownloadWaybills
                // 
                resources.ApplyResources(this.buttonDownloadWaybills, "buttonDownloadWaybills");
                this.buttonDownloadWaybills.Name = "buttonDownloadWaybills";
                this.buttonDownloadWaybills.UseVisualStyleBackColor = true;
                this.buttonDownloadWaybills.Click += new System.EventHandler(this.buttonDownloadWaybills_Click);
                // 
                // buttonClose
                // 
                resources.ApplyResources(this.buttonClose, "buttonClose");
                this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.buttonClose.Name = "buttonClose";
                this.buttonClose.UseVisualStyleBackColor = true;
                this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
                // 
                // buttonReceive
                // 
                resources.ApplyResources(this.buttonReceive, "buttonReceive");
                this.buttonReceive.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.buttonReceive.Name = "buttonReceive";
                this.buttonReceive.UseVisualStyleBackColor = true;
                this.buttonReceive.Click += new System.EventHandler(this.buttonReceive_Click);
                // 
                // dataTreeGridView1
                // 
                resources.ApplyResources(this.dataTreeGridView1, "dataTreeGridView1");
                this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
                this.dataTreeGridView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.dataTreeGridView1.CurrentColumnIndex = -1;
                this.dataTreeGridView1.CurrentRowIndex = -1;
                this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
                this.dataTreeGridView1.Name = "dataTreeGridView1";
                this.dataTreeGridView1.OUCSetChartXML = null;
                this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
                // 
                // progressBar1
                // 
                resources.ApplyResources(this.progressBar1, "progressBar1");
                this.progressBar1.Name = "progressBar1";
                // 
                // buttonOnlyDownload
                // 
                resources.ApplyResources(this.buttonOnlyDownload, "buttonOnlyDownload");
                this.buttonOnlyDownload.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.buttonOnlyDownload.Name = "buttonOnlyDownload";
                this.buttonOnlyDownload.UseVisualStyleBackColor = true;
                this.buttonOnlyDownload.Click += new System.EventHandler(this.buttonOnlyDownload_Click);
                // 
                // buttonCheckServiceUsers
                // 
                resources.ApplyResources(this.buttonCheckServiceUsers, "buttonCheckServiceUsers");
                this.buttonCheckServiceUsers.Name = "buttonCheckServiceUsers";
                this.buttonCheckServiceUsers.TabStop = false;
                this.buttonCheckServiceUsers.UseVisualStyleBackColor = true;
                this.buttonCheckServiceUsers.Click += new System.EventHandler(this.buttonCheckServiceUsers_Click);
                // 
                // textBoxServiceUserName
                // 
                this.textBoxServiceUserName.AllowDrop = true;
                resources.ApplyResources(this.textBoxServiceUserName, "textBoxServiceUserName");
                this.textBoxServiceUserName.FormattingEnabled = true;
                this.textBoxServiceUserName.Name = "textBoxServiceUserName";
                // 
                // buttonInDetails
                // 
                resources.ApplyResources(this.buttonInDetails, "buttonInDetails");
                this.buttonInDetails.Name = "buttonInDetails";
                this.buttonInDetails.TabStop = false;
                this.buttonInDetails.UseVisualStyleBackColor = true;
                this.buttonInDetails.Click += new System.EventHandler(this.buttonInDetails_Click);
                // 
                // FormDownloadWaybill
                // 
                resources.ApplyResources(this, "$this");
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.CancelButton = this.buttonClose;
                this.Controls.Add(this.buttonInDetails);
                this.Controls.Add(this.textBoxServiceUserName);
                this.Controls.Add(this.CheckFilter);
                this.Controls.Add(this.textBoxOrganization);
                this.Controls.Add(this.buttonCheckServiceUsers);
                this.Controls.Add(this.buttonOnlyDownload);
                this.Controls.Add(this.Frame1);
                this.Controls.Add(this.progressBar1);
                this.Controls.Add(this.buttonClose);
                this.Controls.Add(this.buttonDownloadWaybills);
                this.Controls.Add(this.buttonReceive);
                this.Controls.Add(this.dataTreeGridView1);
                this.Controls.Add(this.label1);
                this.Controls.Add(this.CheckSavePassword);
                this.Controls.Add(this.textBoxPassword);
                this.Controls.Add(this.label5);
                this.KeyPreview = true;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "FormDownloadWaybill";
                this.Activated += new System.EventHandler(this.FormDownloadWaybill_Activated);
                this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDownloadWaybill_FormClosing);
                this.Load += new System.EventHandler(this.FormDownloadWaybill_Load);
                this.Frame1.ResumeLayout(false);
                this.Frame1.PerformLayout();
                this.ResumeLayout(false);
                this.PerformLayout();

            }
        }
	}
