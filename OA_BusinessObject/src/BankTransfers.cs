/*
 * Holds one bank transfer document, stored as a row of OA_Transactions with its accounting
 * transaction in BOTransaction, and can also return a list of bank transfers read from the
 * ViewOA_BankTransfers view. Get, GetByID, Delete and Duplicate load a row through GetProperties,
 * and AddNew prepares defaults through PrepareNewProperties; one of these list or load calls must
 * set ActiveDatabase before any setter runs, because most setters look up related codes, names or
 * IDs in the database. CreateTransactionEntries builds a balanced pair of entries: a credit to the
 * payer's bank account and a debit to the receiver. Update copies the fields into the loaded row,
 * checks permissions and limits, and saves the accounting transaction and then the row inside one
 * database transaction. The list methods keep their own description and buffer, separate from the
 * single-document slots.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.IO;
using GalmeBex;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
    /// <summary>
    /// Класс описывает объект bank transfer
    /// </summary>
    [ComVisible(true)]
    public class BankTransfers:IDisposable
    {
        /// <summary>
        /// GUID класа
        /// </summary>
        private string GUID = "1C4345B5-D0C3-448C-BF64-CA76E5E124EE";
        /// <summary>
        /// Экземпляр класа DORVOTRO_Tools
        /// </summary>
        private DORVOTRO_Tools MyDORVOTRO_Tools=new DORVOTRO_Tools();
        /// <summary>
        /// Таблица данных, буфер для заполнения данных объекта
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Таблица данных, буфер для проверки props
        /// </summary>
        private DataTable DataTableForCheckProps = new DataTable();        
        /// <summary>
        /// Экземпляр класа Transaction
        /// </summary>        
        public Transaction BOTransaction=new Transaction();
        /// <summary>
        /// Экземпляр класа Account
        /// </summary>
        private Account MyAccount = new Account();
        /// <summary>
        /// Контекст базы данных
        /// </summary>
        private DataBase ActiveDatabase;   
        /// <summary>
        /// Имя вьюхи
        /// </summary>
        public string ViewName = "ViewOA_BankTransfers";
        /// <summary>
        /// Имя таблицы 
        /// </summary>
        public string TableName = "OA_Transactions";
        /// <summary>
        /// Имя идентификатора таблицы
        /// </summary>
        public string IDFieldName = "OA_TransactionsID";
        /// <summary>
        /// Select по которому определяются связанные таблицы
        /// </summary>
        private string SQLSelectForUpdate="SELECT OA_TransactionsID,PayerID,Payer,PayerCode,PayerBankID,PayerBankCode,PayerBankName,PayerBankAccount,TaxPayerCode,TaxPayerName,ReceiverID,Receiver,ReceiverCode,ReceiverBankID,ReceiverBankCode,ReceiverBankName,ReceiverBankAccount,TreasuryCode,Amount,DocumentComment,AdditionalInfo,OA_TransactionTypesID,NumericDocumentNumber,DocumentNumber,BankAccountsID,ReceiverParentAccountsID,OA_CostCentreID,DocumentDate,TransactionDate,OA_StatusID,OA_ManagerialEntriesIDCommitment,OA_CostUnitIDApprovedBudget,OA_CostUnitID,OA_BudgetID,OA_AgreementsID,OA_OwnerBankAccountsIDReceiver FROM OA_Transactions";
        /// <summary>
        /// Код действия, который будет совершен с объектом
        /// </summary>
        public ActionTypeENUM UpdateAction;
        /// <summary>
        /// Экземпляр класа Owner
        /// </summary>
        private Owner MyOwner=new Owner();
        /// <summary>
        /// Экземпляр класа Tools
        /// </summary>
        private Tools MyTools = new Tools();
        /// <summary>
        /// Структура хранит описание информации необходимой для сохранения в базе данныз блоков информации таблицы для обновления)
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
        /// <summary>
        /// Таблицы данных, буфер для хранения считанных данных 
        /// </summary>
        private DataTable[] WorkingDataTable = new DataTable[3];
        /// <summary>
        /// Структура хранит описание информации в базе данныз для обновления, в том числе описание связанных блоков информации и таблицы)
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Таблицы данных, буфер для хранения считанных данных 
        /// </summary>
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Структура хранит описание информации необходимой для сохранения в базе данныз блоков информации таблицы для обновления)
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForParent = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
        /// <summary>
        /// Таблицы данных, буфер для хранения считанных данных 
        /// </summary>
        private DataTable[] WorkingDataTableForParent = new DataTable[2];
        /// <summary>
        /// SQL адаптер для таблиц базы данных 
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter = null;
        /// <summary>
        /// SQL ресурс для базы данных типа Compact DB
        /// </summary>
        private SqlCeDataAdapter DBCeSqlCeDataAdapter = null;
        /// <summary>
        /// Переменная принимает значение истина если выполняется транзакция в контексте внешнего соединения 
        /// Внешняя транзакция выполняется по таким причинам как нет необходимости закрывать транзакцию или невозможно закрыть транзакцию 
        /// по причине её создания вне контекста приложения.
        /// </summary>
        private bool IsExternalDBTransaction = false;
        #region Деструкторы класа        
        public void Dispose()
        {
            // Runs the protected overload to dispose the owned helper objects, then tells the
            // garbage collector that no finalizer run is needed for this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only the disposing branch does any work. Everything held here is managed, so a call with
        /// false releases nothing. Derived classes can extend the cleanup by overriding this
        /// method.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {                
                // освободить управляемые ресурсы       
                WorkingDataTableForList = null;
                // Dropping the buffer references lets their rows be collected. After this call,
                // the list, load and save methods on this instance have no tables left to work
                // with.
                WorkingDataTable = null;
                WorkingDataTableForParent = null;
                DataTable_ = null;
                DataTableForCheckProps = null;
                // Each helper disposed here was created by this instance's own field initialisers,
                // so the helpers belong to this object alone and must not be handed to other
                // owners that outlive it.
                MyDORVOTRO_Tools.Dispose();
                BOTransaction.Dispose();
                MyAccount.Dispose();
                MyOwner.Dispose();
                MyTools.Dispose();
            }
        }
        #endregion
        #region Переменные класа
        /// <summary>
        /// Дата документа.
        /// </summary>
        private System.DateTime _DocumentDate;
        /// <summary>
        /// Дата документа на момент выгрузки из базы данных
        /// </summary>
        private System.DateTime InitDocumentDate;
        /// <summary>
        /// Нумерический внутренний номер документа на момент выгрузки из базы данных
        /// </summary>
        private int InitDocumentNumber;
        /// <summary>
        /// Нумерический внутренний номер документа
        /// </summary>
        private int _DocumentNumber;
        /// <summary>
        /// Внутренний номер документа
        /// </summary>
        private string _TransactionDocumentNumber;
        /// <summary>
        /// Выполнен ли конроль документа 
        /// </summary>
        private bool _DocumentalConfirm;
        /// <summary>
        /// Идентификатор текущего объекта
        /// </summary>
        private int _ID;
        /// <summary>
        /// Индентификатор плательщика 
        /// </summary>
        public int PayerID;
        /// <summary>
        /// Плательщик
        /// </summary>
        public string Payer;
        /// <summary>
        /// Код плательщика
        /// </summary>
        private string _PayerCode;
        /// <summary>
        /// Идентификатор банка плательщика
        /// </summary>
        public int PayerBankID;
        /// <summary>
        /// Код банка плательщика        
        /// </summary>
        private string _PayerBankCode;
        /// <summary>
        /// Название банка плательщика
        /// </summary>
        public string PayerBankName;
        /// <summary>
        /// Отчетный счет плательщика
        /// </summary>
        public string PayerBankAccount;
        /// <summary>
        /// Код плательщика налога
        /// </summary>
        private string _TaxPayerCode;
        /// <summary>
        /// Плательщик налога
        /// </summary>
        public string TaxPayerName;
        /// <summary>
        /// Код получателя
        /// </summary>
        private string _ReceiverCode;
        /// <summary>
        /// Получатель
        /// </summary>
        public string Receiver;
        /// <summary>
        /// Код банка получателя
        /// </summary>
        private string _ReceiverBankCode;
        /// <summary>
        /// Банк получателя
        /// </summary>
        public string ReceiverBankName;
        /// <summary>
        /// Идентификатор банка получателя
        /// </summary>
        private int _ReceiverBankID;
        /// <summary>
        /// Отчетный счет получателя
        /// </summary>
        private string _ReceiverBankAccount;
        /// <summary>
        /// Код кассового плана
        /// </summary>
        public string TreasuryCode;
        /// <summary>
        /// Сумма документа
        /// </summary>
        public double Amount;
        /// <summary>
        /// Комментарий
        /// </summary>
        public string Comment;
        /// <summary>
        /// Дополнительная информация
        /// </summary>
        public string AdditionalInfo;
        /// <summary>
        /// Идентификатор типа транзакции
        /// </summary>
        public int OA_TransactionTypesID;
        /// <summary>
        /// Код центра затрат
        /// </summary>
        private int _OA_CostCentreID;
        /// <summary>
        /// Название центра затрат
        /// </summary>
        private string _CostCentreName;
        /// <summary>
        /// Код статуса 
        /// </summary>
        private int _OA_StatusID;
        /// <summary>
        /// Статус 
        /// </summary>
        private string _Status;     
        /// <summary>
        /// Счет
        /// </summary>
        private string _BankAccount;
        /// <summary>
        /// Родителский счет дебитора/кредитора
        /// </summary>
        private string _ReceiverParentAccount;
        /// <summary>
        /// Сохраненый родительский счет дебитора/кредитора
        /// </summary>
        private string _ReceiverParentAccountSaved;
        /// <summary>
        /// Индентификатор банковского счета
        /// </summary>
        private int _BankAccountsID;
        /// <summary>
        /// Индентификатор счета дебитора/кредитора
        /// </summary>
        private int _ReceiverParentAccountsID;
        /// <summary>
        /// Сохраненый индентификатор счета дебитора/кредитора
        /// </summary>
        private int _ReceiverParentAccountsIDSaved;
        /// <summary>
        /// Описание параметры необходимой для проведения банковского перевода
        /// </summary>
        public bool ReflectInformationInEntries;
        #region Managerial
        /// <summary>
        /// Идентификатор резервации(Managerial)
        /// </summary>
        private int _OA_ManagerialEntriesIDCommitment;
        /// <summary>
        /// Код резервации
        /// </summary>
        private string _Commitment="";
        /// <summary>
        /// Идентификатор мера по одобренному бюджету 
        /// </summary>
        private int _OA_CostUnitIDApprovedBudget;
        /// <summary>
        /// Код мера по одобренному бюджету
        /// </summary>
        private string _ApprovedBudgetCostUnitCode="";
        /// <summary>
        /// Мера по одобренному бюджету
        /// </summary>
        private string _ApprovedBudgetCostUnit="";
        /// <summary>
        /// Идентификатор мера по по фактически выполненной работе ( control item cost unit)
        /// </summary>
        private int _OA_CostUnitID;
        /// <summary>
        /// Код мера по фактически выполненной работе
        /// </summary>
        private string _CostUnitCode="";
        /// <summary>
        /// Мера по по фактически выполненной работе
        /// </summary>
        private string _CostUnit="";
        /// <summary>
        /// Идентификатор бюджета
        /// </summary>
        private int _OA_BudgetID;
        /// <summary>
        /// Бюджет
        /// </summary>
        private string _Budget="";
        /// <summary>
        /// Идентификатор договора
        /// </summary>
        private int _OA_AgreementsID;
        /// <summary>
        /// Договор
        /// </summary>
        private string _Agreement="";
        #endregion
        #endregion
        /// <summary>
        /// Экранирует текстовое значение для вставки в строковый литерал SQL
        /// </summary>
        /// <param name="value">Значение</param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Each single quote is doubled so that the value stays one literal inside '...'. For
            // example, Bank's becomes Bank''s. A null value becomes an empty string, so callers
            // can pass unset fields without checking them first.
            return value == null ? "" : value.Replace("'", "''");
        }
        #region Обработка документа класса
        /// <summary>
        /// Дата документа
        /// </summary>
        public DateTime DocumentDate
        {
            get
            {
                return _DocumentDate;
            }
            set
            {                
                // Document numbers are counted per calendar year. In insert mode a new number is
                // drawn only when the new date falls in a different year from the date currently
                // held.
                if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                {
                    if (_DocumentDate.Year != value.Year)
                    {
                        // Example: a new document dated in year Y with number 5 is moved to year
                        // Y+1 and receives the next free number of Y+1. Moving it within Y keeps
                        // number 5.
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }                    
                }
                else
                {
                    // For a stored document, the comparison is made against the year read from the
                    // database and not against the last date set. Moving the date away and back
                    // therefore restores the stored number instead of using up a fresh one.
                    if (InitDocumentDate.Year != value.Year)
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                    else
                    {
                        // Example: stored number 12 in year Y. Setting a date in Y+1 draws a new
                        // number, and setting a date back in Y gives 12 again.
                        DocumentNumber = InitDocumentNumber;
                    }
                }
                // The field is written last because the insert branch above compares the incoming
                // year with the old _DocumentDate.
                _DocumentDate = value;                
            }
        }
        /// <summary>
        /// Нумерический внутренний номер документа
        /// </summary>
        public int DocumentNumber
        {
            get
            {
                return _DocumentNumber;
            }
            set
            {
                // The text number follows the numeric one only while the two agree. Example: text
                // "17" with number 17, and a new value of 18, gives the text "18". A text the user
                // has changed to something whose integer value differs from _DocumentNumber is
                // left untouched.
                if (MyDORVOTRO_Tools.GetIntValue(_TransactionDocumentNumber) == _DocumentNumber)
                {
                    _TransactionDocumentNumber = value.ToString();
                }
                // Assigned after the comparison above, because that comparison needs the old
                // numeric value.
                _DocumentNumber = value;
            }
        }
        /// <summary>
        /// Внутренний номер документа
        /// </summary>
        public string TransactionDocumentNumber
        {
            get
            {
                return _TransactionDocumentNumber;
            }
            set
            {
                // Line breaks are removed so the number stays on one line in lists and error
                // texts. Passing null throws here, because Replace is called on the value.
                _TransactionDocumentNumber= value.Replace(Environment.NewLine, "");
            }
        }
        #endregion        
        #region Получатель
        /// <summary>
        /// Заполняет информацию об объекте Дебитор Кредитор
        /// </summary>
        /// <param name="ParentID">Идентификатор дебитора/кредитора</param>
        /// <param name="ParentAcc">Номер дебитора/кредитора</param>
        /// <returns></returns>
        private bool fillDebCredAndParentAccInfo(int ParentID = 0, string ParentAcc = "")
        {          
            // The three option-derived fields are reset first, so a failed read leaves them empty
            // instead of holding values from an earlier receiver.
            ParentAccountFromParametes = "";
            ParentAccountNameFromParametes = "";
            OA_ParentAccounIDtFromParametes = 0;
            // Slot 0 reads the debitor/creditor together with its linked account. The RIGHT JOIN
            // keeps the debitor/creditor row even when it has no account; in that case the account
            // columns come back empty.
            MySaveDataToDatabaseForParent[0].SQL_SELECT_String = @"SELECT 
                                        [OA_DebitorCreditor].[OA_DebitorCreditorID],
                                        [OA_DebitorCreditor].[Code],
                                        [OA_DebitorCreditor].[Name],
                                        [OA_DebitorCreditor].[Address],
                                        [OA_DebitorCreditor].[OA_AccountsID],
                                        [OA_Accounts].[Account],
                                        [OA_Accounts].[Name] AS [Account name]
                                        FROM [OA_Accounts] RIGHT JOIN [OA_DebitorCreditor] ON [OA_Accounts].[OA_AccountsID]=[OA_DebitorCreditor].[OA_AccountsID] ";
            // A non-zero ID selects by ID. With the default of 0, the lookup uses the code text,
            // written as a Unicode literal with quotes doubled.
            if (ParentID != 0)
            {
                MySaveDataToDatabaseForParent[0].SQL_SELECT_String =MySaveDataToDatabaseForParent[0].SQL_SELECT_String +"WHERE [OA_DebitorCreditor].[OA_DebitorCreditorID]=" + ParentID.ToString();
            }
            else
            {
                MySaveDataToDatabaseForParent[0].SQL_SELECT_String = MySaveDataToDatabaseForParent[0].SQL_SELECT_String + "WHERE [OA_DebitorCreditor].[Code]=N'" + ParentAcc.Replace("'", "''") + "'";                
            }
            // Slot 1 reads the 'Receiver parent account' option. In the options tree, B is the
            // 'Bank transfers' section row and A is one of its child key rows.
            MySaveDataToDatabaseForParent[1].SQL_SELECT_String = "SELECT [A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Bank transfers' AND [A].[KeyName] ='Receiver parent account'";
            // If the read fails, the method returns false and the only fields changed are the
            // three resets above.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabaseForParent, WorkingDataTableForParent, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                return false;
            }
            // When the option row exists, its account text is resolved to an account ID and name.
            // Without the option row, the three fields stay empty and 0.
            if (WorkingDataTableForParent[1].Rows.Count != 0)
            {
                ParentAccountFromParametes = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[1].Rows[0][0].ToString());
                DataTable Table = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Name] FROM [OA_Accounts] WHERE [Account]='" + SqlText(ParentAccountFromParametes.Trim()) + "' ", Table, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // If the option names an account that is not in OA_Accounts, the ID stays 0 and
                // the name stays empty, while ParentAccountFromParametes still holds the text.
                if (Table.Rows.Count!=0)
                {
                    OA_ParentAccounIDtFromParametes = MyDORVOTRO_Tools.GetIntValue(Table.Rows[0]["OA_AccountsID"].ToString());
                    ParentAccountNameFromParametes = MyDORVOTRO_Tools.GetStringValue(Table.Rows[0]["Name"].ToString());
                }
                Table = null;
            }
            // True only means that both reads ran. It says nothing about whether slot 0 found a
            // debitor/creditor row.
            return true;
        }
        /// <summary>
        /// Переменная хранит информацию из параметров о счете из параметров
        /// </summary>
        private string ParentAccountFromParametes;
        /// <summary>
        /// Переменная хранит информацию из параметров о названии счета из параметров
        /// </summary>
        private string ParentAccountNameFromParametes;
        /// <summary>
        /// Переменная хранит информацию из параметров о ID счета из параметров
        /// </summary>
        private int OA_ParentAccounIDtFromParametes;   
        /// <summary>
        /// Идентификатор получателя 
        /// </summary>
        private int _ReceiverID;
        /// <summary>
        /// Setting the receiver by ID reloads its name and parent account from the debitor/creditor
        /// table, not only the ID.
        /// </summary>
        public int ReceiverID
        {
            get
            {
                return _ReceiverID;
            }
            set
            {
                // If the lookup fails, the receiver fields keep their previous values; only the
                // option-derived fields reset by fillDebCredAndParentAccInfo change.
                if (fillDebCredAndParentAccInfo(value))
                {
                    // The ID is taken from the row that was read back, so it is the stored value
                    // of that row.
                    _ReceiverID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorID"].ToString());
                    Receiver = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Name"].ToString());
                    // A debitor/creditor with its own linked account sets the receiver parent
                    // account. One without an account falls back to the saved parent account,
                    // which comes from the bank-transfer options or from an explicit
                    // parent-account set.
                    if (MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                    {
                        _ReceiverParentAccountsID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                        _ReceiverParentAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                        ReceiverParentAccountName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account name"].ToString());
                    }
                    else
                    {
                        // Example: the options name parent account P and the receiver has no
                        // account. The document then gets P's saved ID and text, with an empty
                        // account name.
                        _ReceiverParentAccountsID = _ReceiverParentAccountsIDSaved;
                        _ReceiverParentAccount = _ReceiverParentAccountSaved;
                        ReceiverParentAccountName = "";
                    }
                }
            }
        }        
        /// <summary>
        /// Код получателя
        /// </summary>
        public string ReceiverCode
        {
            get
            {
                return _ReceiverCode;
            }
            set
            {
                // While the receiver is one of the company's own bank accounts, the code and name
                // come from the owner parameters (see ReceiverBankAccount). A code assigned here
                // is then ignored completely.
                if (OA_OwnerBankAccountsIDReceiver != 0)
                {
                    return;
                }
                _ReceiverCode = value;
                // ID and name are fetched by two separate queries on the same code. Unlike the
                // ReceiverID setter, this path does not touch the receiver parent account.
                _ReceiverID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_DebitorCreditorID", "OA_DebitorCreditor", "[Code]=N'" + SqlText(value) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                Receiver = Convert.ToString(MyDORVOTRO_Tools.GetValue("Name", "OA_DebitorCreditor", "[Code]=N'" + SqlText(value) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            }
        }
        /// <summary>
        /// Код банка получателя
        /// </summary>
        public string ReceiverBankCode
        {
            get
            {
                return _ReceiverBankCode;
            }
            set
            {
                // Setting the code is enough to fill all three receiver bank fields, because the
                // ID and the name are derived from it.
                _ReceiverBankCode = value;
                // The backing field is written directly, so this path does not clear
                // _OA_OwnerBankAccountsIDReceiver the way the ReceiverBankID setter does.
                _ReceiverBankID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_BanksID", "OA_Banks", "[Code]=N'" + SqlText(value) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                ReceiverBankName = Convert.ToString(MyDORVOTRO_Tools.GetValue("Name", "OA_Banks", "[Code]=N'" + SqlText(value) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            }
        }        
        /// <summary>
        /// Идентификатор банка получателя
        /// </summary>
        public int ReceiverBankID
        {
            get
            {
                return _ReceiverBankID;
            }
            set
            {
                _ReceiverBankID = value;
                // An external receiver bank and an own company account exclude each other, so a
                // non-zero bank ID clears the own-account ID. Writing the backing field avoids
                // calling back into the other setter.
                if (value != 0)
                {
                    _OA_OwnerBankAccountsIDReceiver = 0;
                }
            }
        }        
        /// <summary>
        /// Переменная хранит значение идентификатора отчетного счета компании -получателя
        /// </summary>
        private int _OA_OwnerBankAccountsIDReceiver;
        /// <summary>
        /// Переменная хранит значение идентификатора отчетного счета компании -получателя
        /// </summary>
        public int OA_OwnerBankAccountsIDReceiver
        {
            get
            {
                return _OA_OwnerBankAccountsIDReceiver;
            }
            set
            {
                _OA_OwnerBankAccountsIDReceiver = value;
                // This is the mirror rule: a non-zero own account clears the receiver bank through
                // the ReceiverBankID setter. With 0, that setter changes nothing on this side, so
                // the two setters never call each other in a loop.
                if (value != 0)
                {
                    ReceiverBankID=0;
                }
            }
        }
        /// <summary>
        /// Отчетный счет получателя
        /// </summary>
        public string ReceiverBankAccount
        {
            get
            {
                return _ReceiverBankAccount;
            }
            set
            {
                // The text is matched against the company's own bank accounts that are in the
                // register currency or have no currency. ORDER BY ... DESC sorts NULL last in SQL
                // Server, so a currency-specific row is taken before a currency-less one with the
                // same account text.
                _OA_OwnerBankAccountsIDReceiver = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT [OA_OwnerBankAccountsID] FROM [OA_OwnerBankAccounts]WHERE ([OA_CurrenciesID] IS NULL OR [OA_CurrenciesID]=" + ActiveDatabase.RegisterCurrenciesID + ") AND[Account]=N'" + SqlText(value) + "' ORDER BY [OA_CurrenciesID] DESC", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                // For an own account the receiver is the company itself, so code and name are
                // copied from OA_Parameters. Because the backing field was assigned and not the
                // setter, the receiver bank ID is left as it is.
                if (_OA_OwnerBankAccountsIDReceiver != 0)
                {
                    _ReceiverCode = MyDORVOTRO_Tools.GetValue("OwnerCode", "OA_Parameters", "", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString();
                    Receiver = MyDORVOTRO_Tools.GetValue("OwnerName", "OA_Parameters", "", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString();
                }
                // The text is stored whether or not it matched an own account. For an external
                // receiver it is kept only as the account text.
                _ReceiverBankAccount = value;
            }
        }
        /// <summary>
        /// Название счета
        /// </summary>
        public string BankAccountName;
        /// <summary>
        /// Название счета дебитора/кредитора
        /// </summary>
        public string ReceiverParentAccountName;
        #endregion
        #region Menegerial
        /// <summary>
        /// Идентификатор резервации(Managerial)
        /// </summary>
        public int OA_ManagerialEntriesIDCommitment
        {
            get
            {
                return _OA_ManagerialEntriesIDCommitment;
            }
            set
            {
                // An ID of 0 clears the link and its display code together, without a database
                // query.
                if (value == 0)
                {
                    _Commitment = "";
                    _OA_ManagerialEntriesIDCommitment = value;
                }
                else
                {
                    // A non-zero ID is accepted only if the managerial entry exists. The code
                    // shown in Commitment is the DocumentNumber of the transaction that owns that
                    // entry.
                    DataTable Table = new DataTable();
                    MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_Transactions].[DocumentNumber] FROM [OA_Transactions] RIGHT JOIN [OA_ManagerialEntries] ON [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID] WHERE [OA_ManagerialEntries].[OA_ManagerialEntriesID]=" + value.ToString(), Table, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (Table.Rows.Count > 0)
                    {
                        _Commitment = Table.Rows[0]["DocumentNumber"].ToString();
                        _OA_ManagerialEntriesIDCommitment = value;
                    }
                    else 
                    {
                        // An unknown ID is logged as error 51190, and the previous ID and code
                        // stay as they were. This setter therefore never stores an ID it could not
                        // resolve, and CheckProperties later blocks the save because an error is
                        // queued.
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_ManagerialEntriesID]=" + value.ToString(),
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                    Table = null;
                }
            }
        }
        /// <summary>
        /// Код резервации
        /// </summary>
        public string  Commitment
        {
            get
            {
                return _Commitment;
            }
        }        
        /// <summary>
        /// Идентификатор мера по одобренному бюджету 
        /// </summary>
        public int OA_CostUnitIDApprovedBudget
        {
            get
            {
                return _OA_CostUnitIDApprovedBudget;
            }
            set
            {
                // An ID of 0 clears the approved-budget cost unit along with its code and name.
                if (value==0)
                {
                    _ApprovedBudgetCostUnitCode = "";
                    _ApprovedBudgetCostUnit = "";
                    _OA_CostUnitIDApprovedBudget = value;
                }    
                else
                {
                    // Code and name both come from OA_CostUnit. The same table backs
                    // OA_CostUnitID, so the approved-budget unit and the actual unit are two
                    // references into one list.
                    DataTable Table = new DataTable(); 
                    MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + value.ToString(), Table, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (Table.Rows.Count > 0)
                    {
                        _ApprovedBudgetCostUnitCode = Table.Rows[0]["Code"].ToString();
                        _ApprovedBudgetCostUnit = Table.Rows[0]["Name"].ToString();
                        _OA_CostUnitIDApprovedBudget = value;
                    }
                    else
                    {
                        // An unknown ID is logged with the column it was searched by, and the
                        // previous ID, code and name are kept.
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(),
                       MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                       Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property [OA_CostUnitIDApprovedBudget]", "JaldaDor", 0);
                    }                    
                    Table = null;
                }                    
            }
        }
        /// <summary>
        /// Код мера по одобренному бюджету
        /// </summary>
        public string ApprovedBudgetCostUnitCode
        {
            get
            {
                return _ApprovedBudgetCostUnitCode;
            }
        }
        /// <summary>
        /// Мера по одобренному бюджету
        /// </summary>
        public string ApprovedBudgetCostUnit
        {
            get
            {
                return _ApprovedBudgetCostUnit;
            }
        }
        /// <summary>
        /// Идентификатор по фактически выполненной работе
        /// </summary>
        public int OA_CostUnitID
        {
            get
            {
                return _OA_CostUnitID;
            }
            set
            {
                // An ID of 0 clears the actual cost unit and its texts without a query.
                if (value == 0)
                {
                    _CostUnitCode="";
                    _CostUnit="";
                    _OA_CostUnitID = value;
                }
                else
                {
                    DataTable Table = new DataTable();
                    // A non-zero ID is resolved in OA_CostUnit. Code and name are stored only
                    // together with the ID, so the three fields always describe the same row.
                    MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + value.ToString(), Table, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (Table.Rows.Count > 0)
                    {
                        
                        _CostUnitCode = Table.Rows[0]["Code"].ToString();
                        _CostUnit = Table.Rows[0]["Name"].ToString();
                        _OA_CostUnitID = value;
                    }
                    else
                    {
                        // An unknown ID leaves the previous values in place and queues error
                        // 51190, which stops the next Update in CheckProperties.
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(),
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }                    
                    Table = null;
                }                                                  
            }
        }                
        /// <summary>
        /// Код по фактически выполненной работе
        /// </summary>
        public string CostUnitCode
        {
            get
            {
                return _CostUnitCode;
            }
        }
        /// <summary>
        /// По фактически выполненной работе
        /// </summary>
        public string CostUnit
        {
            get
            {
                return _CostUnit;
            }
        }
        /// <summary>
        /// Идентификатор бюджета
        /// </summary>
        public int OA_BudgetID
        {
            get
            {
                return _OA_BudgetID;
            }
            set
            {
                // An ID of 0 removes the budget link and its name.
                if (value == 0)
                {
                    _Budget = "";
                    _OA_BudgetID = value;
                }
                else
                {
                    DataTable Table = new DataTable();
                    // The budget is only displayed by name. A found row sets both the name and the
                    // ID.
                    MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Budget] WHERE [OA_BudgetID]=" + value.ToString(), Table, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (Table.Rows.Count > 0)
                    {
                        _Budget = Table.Rows[0]["Name"].ToString();
                        _OA_BudgetID = value;
                    }
                    else
                    {
                        // An unknown budget ID is logged and not stored. The previous budget stays
                        // linked.
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_BudgetID]=" + value.ToString(),
                       MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                       Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }                    
                    Table = null;
                }                               
            }
        }
        /// <summary>
        /// Бюджет
        /// </summary>
        public string Budget
        {
            get
            {
                return _Budget;
            }
        }        
        /// <summary>
        /// Идентификатор договора
        /// </summary>
        public int OA_AgreementsID
        {
            get
            {
                return _OA_AgreementsID;
            }
            set
            {
                // An ID of 0 removes the agreement link and its number.
                if (value == 0)
                {
                    _Agreement = "";
                    _OA_AgreementsID = value;
                }
                else
                {
                    DataTable Table = new DataTable();
                    // The agreement's Number column is shown as its text.
                    MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Number] FROM [OA_Agreements] WHERE [OA_AgreementsID]=" + value.ToString(), Table, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (Table.Rows.Count > 0)
                    {
                        _Agreement = Table.Rows[0]["Number"].ToString();
                        _OA_AgreementsID = value;
                    }
                    else
                    {
                        // An unknown agreement ID is logged and not stored, so the previous
                        // agreement remains.
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_AgreementsID]=" + value.ToString(),
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                    Table = null;
                }                                                    
            }
        }
        /// <summary>
        /// Договор
        /// </summary>
        public string Agreement
        {
            get
            {
                return _Agreement;
            }
        }
        #endregion
        #region Список обьектов
        /// <summary>
        /// Количество страниц
        /// </summary>
        public int PageCount
        {
            get
            {
                // MySaveDataToDatabaseForList is created by ListFillData. Until that has run this
                // getter has no array to read, so ListFillData must be called first. The count is
                // the one recorded by the last list read.
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                return 0;
            }
        }
        /// <summary>
        /// Количество строк в документе
        /// </summary>
        public int RowCount
        {
            get
            {
                // Like PageCount, this reports what the last list read recorded, and it needs
                // ListFillData to have run.
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].RowCount;
                }
                return 0;
            }
        }
        /// <summary>
        /// Возвращает ссылку на таблицу с данными запрашиваемой вьюхи
        /// </summary>
        /// <param name="pActiveDataBase">Кнотест для доступа к БД</param>
        /// <param name="SELECT_TOP_RecordsCount">Количество генерируемых записей</param>
        /// <param name="Filter_String">Текст фильтра</param>
        /// <param name="SORT_String">Текст сортировки</param>
        /// <param name="PageNumber"></param>
        /// <returns></returns>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            
            // A new table is passed in by reference, but ListRefresh replaces that reference with
            // the working buffer. The table returned is therefore the object this instance keeps
            // for the list.
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase,ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String , SORT_String , PageNumber );
            return ListDataTable;
        }        
        /// <summary>
        /// Создает массив описаний объектов находящихся в таблице по запросу
        /// </summary>
        /// <param name="pActiveDataBase">Кнотест базы данных</param>
        /// <param name="ListDataTable">Таблица данных в которую надо поместить данные запроса</param>
        /// <param name="SELECT_TOP_RecordsCount">Количество запрашиваемых записей</param>
        /// <param name="Filter_String">Условие фильтра</param>
        /// <param name="SORT_String">Сортировка SQL</param>
        /// <param name="PageNumber">Номер страници которую надо вытаскивать</param>
        /// <returns></returns>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable,int SELECT_TOP_RecordsCount = 0,string Filter_String = "",string SORT_String = "",int PageNumber = 0)
        {            
            // The context is stored for later ListRefresh calls, which reuse this list description
            // and change only the filter and the sort.
            ActiveDatabase = pActiveDataBase;
            // Each call replaces the one-slot description and its buffer, so page and row settings
            // from an earlier list are dropped.
            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            // The list reads the view, not the table, so the rows include the columns that
            // ViewOA_BankTransfers provides.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            // This filter is overwritten in ListRefresh by the permission-based filter built from
            // the same text.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;            
            return ListRefresh(ref ListDataTable,Filter_String,SORT_String);
        }
        /// <summary>
        /// Производит запрос информацию из базы в таблицу согласно фильтру
        /// </summary>
        /// <param name="ListDataTable">Таблица (по ссылке)</param>
        /// <param name="Filter_String">фильтр</param>
        /// <param name="SORT_String">Сортировка SQL</param>
        /// <returns></returns>
        public bool ListRefresh(ref DataTable ListDataTable,string Filter_String,string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // Without read rights on the table or view, the filter becomes 1=2. That returns the
            // column layout with no rows instead of failing.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The filter returned by GetViewPermission for the caller's filter replaces the
                // stored one before the read.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }                                            
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {   
                // On failure, the error is logged and the read is repeated with 1=2 and no sort.
                // The caller still gets a table with the view's columns, but the method returns
                // false.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {}
                return false;
            }            
            // On success, the caller's reference points at the working buffer itself, so a later
            // refresh changes the table the caller holds.
            ListDataTable = WorkingDataTableForList[0];
            return true;
        }
       /// <summary>
        /// Обеспечивает синхронизацию записи собъектами
       /// </summary>
       /// <param name="ActiveDatabase">Кнотест данных</param>
       /// <param name="ListDataTable">Таблица данных</param>
       /// <param name="ViewName">Имя вьюхи</param>
       /// <param name="ID_FieldName">Имя ключевого поля</param>
       /// <param name="ID_Values">Значение ключевого поля</param>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // Only the row with the given key is refreshed in a list that is already filled, which
            // keeps the shown list current without rereading the whole view.
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }        
       #endregion 
        #region Открыть объект/Создать новый объект/Закрыть объект
        /// <summary>
        /// Создает экземпляр объекта и заполняет его характеристики найденные по идентификатору
        /// </summary>
        /// <param name="pID">Идентификатор объекта</param>
        /// <param name="pActiveDataBase">Кнотекст базы данных</param>
        /// <param name="pIgnoreError">Игнорировать ошибку если идентификатор объекта неправильный, иначе логиковать ошибку</param>
        /// <returns></returns>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {            
            // The ID is stored before loading because GetProperties builds its WHERE clauses from
            // _ID.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            // Loads the accounting transaction first and then the bank-transfer row, in update
            // mode, so later date and number changes treat the document as stored.
            return GetProperties(ActionTypeENUM.ActionType_Update,true,pIgnoreError);
        }
        /// <summary>
        /// Создает экземпляр объекта и заполняет его характеристики найденные по идентификатору
        /// </summary>
        /// <param name="pID">идентификатор документа</param>
        /// <param name="pActiveDataBase">Кнотекст базы</param>
        /// <param name="pIgnoreError">Признак игнорировать ошибку из за которой не был вытянут документ</param>
        /// <returns></returns>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Takes the same steps as Get: it stores the ID and the context and calls
            // GetProperties with identical arguments.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update,true,pIgnoreError);
        }
        #region Полевые операции
        /// <summary>
        /// Resolves the transaction type row whose GUID equals this class's GUID and stores its ID
        /// in OA_TransactionTypesID. Numbering, the duplicate-number check and every save depend on
        /// this ID, and each of them calls this method again.
        /// </summary>
        private bool GetTransactionTypeForBanktransfer()
        {
            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_TransactionTypesID", "OA_TransactionTypes", "[GUID]=N'" + GUID + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            // A result of 0 means no type row carries this GUID. That is logged and reported as
            // false, so callers stop before building queries with a type of 0.
            if (OA_TransactionTypesID == 0)
            {
                ActiveDatabase.ErrorAdd(0, "Can not get data!", "Unable to define transaction type for bank transfers ([GUID]='" + GUID + "') !", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }
        #endregion
        #region Методы класа
        /// <summary>
        /// Заполняет характеристики документа данными из БД (получение объекта).
        /// </summary>
        /// <param name="pUpdateAction"></param>
        /// <param name="pIgnoreError">IТолько если пользователь может видеть запись</param>
        /// <returns></returns>
        private bool GetProperties (ActionTypeENUM pUpdateAction, bool GetBOTransaction=true,bool pIgnoreError=true)
        {
            // Duplicate and Delete pass false here. Duplicate resets BOTransaction afterwards, and
            // Delete removes the accounting transaction by ID.
            if (GetBOTransaction)
            {
                if (!BOTransaction.Get(_ID, ActiveDatabase, pIgnoreError))
                {
                    return false;
                }
            }
            // UpdateAction must be set before ClearPublicVariables, which zeroes _ID only in
            // insert mode. In update and delete mode the requested ID survives the reset.
            UpdateAction = pUpdateAction;
            ClearPublicVariables();
             // A missing read right makes the load return false without an error being logged
             // here.
             if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }
            // Three read slots are filled: slot 0 is the editable document row, slot 1 is the
            // DocumentalConfirm flag read on its own, and slot 2 holds the bank-transfer options.
            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // SQLSelectForUpdate lists the columns that SetProperties writes back. A column added
            // to one of them must be added to the other as well.
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].SQL_SELECT_String = "SELECT DocumentalConfirm FROM OA_Transactions";
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            // TableIsNotForUpdate keeps this read out of the save, so this class never writes
            // DocumentalConfirm back.
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Bank transfers'";
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }            
            // DataTable_ is the same object as WorkingDataTable[0]. SetProperties edits it and
            // Update saves WorkingDataTable, which is how the edits reach the database.
            DataTable_ = WorkingDataTable[0];
            // A missing row is an error only for documents that should already exist. With
            // pIgnoreError true, the default, nothing is logged, but the load still returns false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert)
            {
                if (DataTable_.Rows.Count == 0)
                {
                    if (!pIgnoreError)
                    {
                        ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                    }
                    return false;
                }
            }
            if (WorkingDataTable[1].Rows.Count > 0)
            {
                _DocumentalConfirm = MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable[1].Rows[0]["DocumentalConfirm"].ToString().Trim());
            }
            // Most values go straight into backing fields. The properties assigned near the end
            // (accounts, cost centre, status and managerial links) also reload their names or
            // codes through their setters.
            if (DataTable_.Rows.Count > 0)
            {
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                if (!Convert.IsDBNull(DataTable_.Rows[0]["DocumentDate"]))
                {
                    _DocumentDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["DocumentDate"],true);
                    // InitDocumentDate and InitDocumentNumber are the reference values the
                    // DocumentDate setter uses to restore the stored number when the year is
                    // changed back.
                    InitDocumentDate = _DocumentDate;
                }
                PayerID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["PayerID"].ToString().Trim());
                Payer = DataTable_.Rows[0]["Payer"].ToString().Trim();
                _PayerCode = DataTable_.Rows[0]["PayerCode"].ToString().Trim();
                PayerBankID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["PayerBankID"].ToString().Trim());
                _PayerBankCode = DataTable_.Rows[0]["PayerBankCode"].ToString().Trim();
                PayerBankName = DataTable_.Rows[0]["PayerBankName"].ToString().Trim();
                PayerBankAccount = DataTable_.Rows[0]["PayerBankAccount"].ToString().Trim();
                _TaxPayerCode = DataTable_.Rows[0]["TaxPayerCode"].ToString().Trim();
                TaxPayerName = DataTable_.Rows[0]["TaxPayerName"].ToString().Trim();
                _ReceiverID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ReceiverID"].ToString().Trim());
                _OA_OwnerBankAccountsIDReceiver = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_OwnerBankAccountsIDReceiver"].ToString().Trim());
                Receiver = DataTable_.Rows[0]["Receiver"].ToString().Trim();
                _ReceiverCode = DataTable_.Rows[0]["ReceiverCode"].ToString().Trim();
                _ReceiverBankID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ReceiverBankID"].ToString().Trim());
                _ReceiverBankCode = DataTable_.Rows[0]["ReceiverBankCode"].ToString().Trim();
                ReceiverBankName = DataTable_.Rows[0]["ReceiverBankName"].ToString().Trim();
                _ReceiverBankAccount = DataTable_.Rows[0]["ReceiverBankAccount"].ToString().Trim();
                TreasuryCode = DataTable_.Rows[0]["TreasuryCode"].ToString().Trim();
                Amount = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Amount"].ToString().Trim(), 8);
                Comment = DataTable_.Rows[0]["DocumentComment"].ToString().Trim();
                AdditionalInfo = DataTable_.Rows[0]["AdditionalInfo"].ToString().Trim();
                OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_TransactionTypesID"].ToString().Trim());
                _DocumentNumber = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["NumericDocumentNumber"].ToString().Trim());
                _TransactionDocumentNumber = DataTable_.Rows[0]["DocumentNumber"].ToString().Trim();                
                // Taken after _DocumentNumber has been loaded; the getter returns that field.
                InitDocumentNumber = DocumentNumber;
                // The BankAccountsID setter reloads the account text and name for the stored ID.
                BankAccountsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["BankAccountsID"].ToString().Trim());
                // The ReceiverParentAccountsID setter refreshes the saved fallback as well. A
                // stored row without a parent account sets both to empty without logging anything.
                ReceiverParentAccountsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ReceiverParentAccountsID"].ToString().Trim());
                OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString().Trim());
                OA_StatusID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_StatusID"].ToString());
                // These setters query the database for each non-zero ID. A referenced row that no
                // longer exists is logged as 51190, while the load itself still returns true.
                OA_ManagerialEntriesIDCommitment = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ManagerialEntriesIDCommitment"].ToString());
                OA_CostUnitIDApprovedBudget = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostUnitIDApprovedBudget"].ToString());
                OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostUnitID"].ToString());
                OA_BudgetID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_BudgetID"].ToString());
                OA_AgreementsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_AgreementsID"].ToString());
            }
            // Called with OmmitAccount true, so the stored receiver parent account is kept. Only
            // the saved fallback and ReflectInformationInEntries are taken from the options.
            if (!FillAccountsProps(WorkingDataTable[2], true))
            {                
                return false;
            }
            return true;
        }
        /// <summary>
        /// Создает нового получателя, устанавливает собственные реквизиты компании
        /// </summary>
        /// <param name="pActiveDataBase">Кнотекст</param>
        /// <returns></returns>
        public bool AddNew(DataBase pActiveDataBase, string pBankAccount="")
        {  
            ActiveDatabase = pActiveDataBase;
            // pBankAccount chooses which of the company's own bank accounts becomes the payer
            // account. An empty value keeps the first account in the owner's list.
            return PrepareNewProperties(true, pBankAccount);
        }
        /// <summary>
        /// Дублирует транзакцию 
        /// </summary>
        /// <param name="pActiveDataBase">Кнотекст</param>
        /// <param name="pID">идентификатор объекта для дублирования</param>
        /// <param name="SetCurrentDate">
        /// установить текущую дату в новом документе или скопировать ту что в дублируемом документе
        /// </param>
        /// <returns></returns>
        public bool Duplicate(DataBase pActiveDataBase,int pID,bool SetCurrentDate=true)
        {            
            ActiveDatabase = pActiveDataBase;
            _ID = pID;
            // The source document is loaded in update mode without its accounting transaction and
            // then turned into a new document.
            if (!GetProperties(ActionTypeENUM.ActionType_Update, false))
            {                
                return false;
            }
            // BOTransaction is reset through its AddNew because the source's accounting
            // transaction was not loaded. Entries for the copy are built again with
            // CreateTransactionEntries.
            BOTransaction.AddNew(ActiveDatabase, false);
            // The copy has no ID until Update assigns the ID of its new accounting transaction.
            _ID = 0;
            if (SetCurrentDate)
            {
                // Assigning the backing field skips the DocumentDate setter, so the number for the
                // new date's year is drawn explicitly below.
                _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            }
            // Only amount, date, number and confirmation are reset here. Payer, receiver, account
            // and managerial fields all stay as copied from the source.
            Amount = 0;
            // The text number follows the new value only if it still equals the source's numeric
            // number (see the DocumentNumber setter).
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            _DocumentalConfirm = false;
            // Set last, so that permission checks in Update treat the copy as an insert.
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            return true;
        }
        /// <summary>
        /// Сбрасывает характеристики объекта в начальные значения
        /// При добавлении нового объекта обнуляет идентификатор
        /// </summary>
        private void ClearPublicVariables()
        {
            // Only a new document loses its ID. A load in update or delete mode keeps the ID it
            // was asked for.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                _ID = 0;
            }
            // The default date is taken from the server clock and becomes the reference year for
            // numbering.
            _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            InitDocumentDate = _DocumentDate;
            Payer = "";
            PayerID = 0;
            _PayerCode = "";
            PayerBankID = 0;
            _PayerBankCode = "";
            PayerBankName = "";
            PayerBankAccount = "";
            PayerBankID = 0;
            // This goes through the PayerBankCode setter, which queries OA_Banks for the empty
            // code. ActiveDatabase must therefore be set before this method runs.
            PayerBankCode = "";
            PayerBankName = "";
            PayerBankAccount = "";
            _TaxPayerCode = "";
            _ReceiverID = 0;
            Receiver = "";
            _ReceiverCode = "";
            _ReceiverBankID = 0;
            _OA_OwnerBankAccountsIDReceiver = 0;
            _ReceiverBankCode = "";
            ReceiverBankName = "";
            _ReceiverBankAccount = "";
            TreasuryCode = "";
            Amount = 0;
            Comment = "";
            AdditionalInfo = "";
            OA_TransactionTypesID = 0;
            _DocumentNumber = 0;
            _TransactionDocumentNumber = "";
            // BankAccountsID, ReceiverParentAccountsID and OA_CostCentreID are reset through their
            // setters, so each of them runs its own lookup for ID 0.
            BankAccountsID = 0;
            // Resetting through this setter with 0 also clears the saved parent-account fallback
            // until FillAccountsProps reloads it from the options.
            ReceiverParentAccountsID = 0;
            OA_CostCentreID = 0;
            _DocumentalConfirm = false;
            _OA_StatusID = 0;
            _Status = "";
            _OA_ManagerialEntriesIDCommitment = 0;
            _Commitment = "";
            _OA_CostUnitIDApprovedBudget = 0;
            _ApprovedBudgetCostUnitCode = "";
            _ApprovedBudgetCostUnit = "";
            _OA_CostUnitID = 0;
            _CostUnitCode = "";
            _CostUnit = "";
            _OA_BudgetID = 0;
            _Budget = "";
            _OA_AgreementsID = 0;
            _Agreement = "";
        }
        /// <summary>
        /// Подготавливает характеристики нового документа
        /// Устанавливает реквизиты плательщика и вычисляет внутренний номер документа
        /// </summary>
        /// <param name="GetByID"></param>
        /// <param name="pBankAccount">Счет владельца относительно которого необходимо производить перевод</param>
        /// <returns></returns>
        private bool PrepareNewProperties(bool GetByID, string pBankAccount)
        {
            BOTransaction.AddNew(ActiveDatabase,false);
            // Insert mode is set before the reset so that ClearPublicVariables zeroes _ID.
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();
            // Owner data supplies the payer side: the owner code and, through
            // OwnerBankAccountsView, a company bank account.
            MyOwner.Get(ActiveDatabase, true);
            // The PayerCode setter also fills Payer from OA_Parameters.
            PayerCode = MyOwner.Code;
            // A requested account narrows the owner's account list to the matching rows. If
            // nothing matches, CopyToDataTable throws on the empty selection, the catch keeps the
            // full list, and the first account is used.
            if ((pBankAccount != "")&&(MyOwner.OwnerBankAccountsView.Rows.Count!=0))
            {
                try
                {
                    MyOwner.OwnerBankAccountsView = MyOwner.OwnerBankAccountsView.Select("Account='" + SqlText(pBankAccount) + "'").CopyToDataTable();
                }
                catch { }
            }
            if (MyOwner.OwnerBankAccountsView.Rows.Count > 0)
            {
                // PayerBankID receives the OA_OwnerBankAccountsID of the chosen row. Bank code,
                // name and account text come from the same row.
                PayerBankID = MyDORVOTRO_Tools.GetIntValue(MyOwner.OwnerBankAccountsView.Rows[0]["OA_OwnerBankAccountsID"].ToString());
                PayerBankCode = MyDORVOTRO_Tools.GetStringValue(MyOwner.OwnerBankAccountsView.Rows[0]["Bank code"].ToString());
                PayerBankName = MyDORVOTRO_Tools.GetStringValue(MyOwner.OwnerBankAccountsView.Rows[0]["Bank name"].ToString());
                PayerBankAccount = MyDORVOTRO_Tools.GetStringValue(MyOwner.OwnerBankAccountsView.Rows[0]["Account"].ToString());
                // _BankAccountsID is set from the related ledger account. The BankAccount setter
                // on the next line then looks the ID up again from the account text and overwrites
                // it.
                _BankAccountsID = MyDORVOTRO_Tools.GetIntValue(MyOwner.OwnerBankAccountsView.Rows[0]["OA_AccountsID"].ToString());
                BankAccount = MyDORVOTRO_Tools.GetStringValue(MyOwner.OwnerBankAccountsView.Rows[0]["Related accounting account"].ToString());
                BankAccountName = MyDORVOTRO_Tools.GetStringValue(MyOwner.OwnerBankAccountsView.Rows[0]["Related accounting name"].ToString());
            }
            // Takes the first free number in the year of the server date; see
            // GetNewNumericDocumentNumber.
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            // ID 0 selects no stored document, so slot 0 starts without another document's data.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;            
            // Slot 1 has no query for a new document, because there is no confirmation flag to
            // read yet.
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Bank transfers'";
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;
            // A failed read is logged but does not end the method; preparation continues to the
            // options check, which decides the result.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
            }            
            DataTable_ = WorkingDataTable[0];
            // With OmmitAccount false, the option's parent account becomes the receiver parent
            // account of the new document.
            if (!FillAccountsProps(WorkingDataTable[2], false))
            {                
                return false;
            }            
            return true;
        }
        /// <summary>
        /// Доступ к основным параметрам документа
        /// </summary>
        /// <param name="ParDT"></param>
        /// <returns></returns>
        private bool FillAccountsProps(DataTable ParDT, bool OmmitAccount = false)
        {            
            // Without any bank-transfer option rows the document gets no defaults, so error 51208
            // is logged with the options query and false is returned.
            if (ParDT.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51208, "", "", MySaveDataToDatabase[2].SQL_SELECT_String, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }            
            // Every option row is scanned. If the same key appears twice, the later row wins.
            foreach (DataRow Row in ParDT.Rows)
            {
                if (!OmmitAccount)
                {                    
                    // Only a new document takes the configured receiver parent account as its own
                    // value.
                    if (Row["KeyName"].ToString() == "Receiver parent account")
                    {
                        _ReceiverParentAccount = Row["ValueString"].ToString().Trim();                        
                    }                    
                }
                // ReflectInformationInEntries is read from the options in both modes.
                if (Row["KeyName"].ToString() == "Always reflect information in accounting entries after performing a managerial operation")
                {
                    ReflectInformationInEntries = MyDORVOTRO_Tools.GetBooleanValue(Row["ValueString"].ToString());
                }
                // The saved copy is refreshed from the options in both modes. It is the fallback
                // the ReceiverID setter uses for receivers without their own account.
                if (Row["KeyName"].ToString() == "Receiver parent account")
                {
                    _ReceiverParentAccountSaved = Row["ValueString"].ToString().Trim();
                }
            }

            // For a loaded document only the fallback ID is resolved, and the document's own
            // parent account stays as stored.
            if (OmmitAccount)
            {
                _ReceiverParentAccountsIDSaved = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + SqlText(_ReceiverParentAccountSaved.Trim()) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            }
            else
            {                              
                DataTable Table = new DataTable();                
                // A failed query is logged and ends the preparation with false.
                if (!MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Account] FROM [OA_Accounts] WHERE [Account] IN (N'" + SqlText(_ReceiverParentAccount.Trim()) + "')", Table, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
                {
                    ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                    Table = null;
                    return false;
                }                
                foreach (DataRow Row in Table.Rows)
                {                    
                    // The match is an exact string comparison with the trimmed option text.
                    // Without a match, both IDs keep their previous values.
                    if (Row["Account"].ToString() == _ReceiverParentAccount)
                    {
                        _ReceiverParentAccountsID = MyDORVOTRO_Tools.GetIntValue(Row["OA_AccountsID"].ToString());
                        _ReceiverParentAccountsIDSaved = _ReceiverParentAccountsID;
                    }
                }
                Table = null;
            }            
            return true;
        }
        /// <summary>
        /// Возвращает новый внутренний порядковый номер документа в базе данных
        /// </summary>
        /// <returns></returns>
        public int GetNewNumericDocumentNumber(DateTime DocumentDate)
        {
            int Year = DocumentDate.Year;
            // Returns 0 when the type cannot be resolved; that error has already been logged.
            if (!GetTransactionTypeForBanktransfer())
            {
                return 0;
            }
            // The date range runs from the first day of the year up to, but not including, the
            // first day of the next year, so every time of day in that year counts. Only bank
            // transfers are included, so each type and year has its own sequence.
            string SQLStr = "SELECT MAX(NumericDocumentNumber)" +                            
                                " FROM [OA_Transactions]" +
                                " WHERE [OA_TransactionTypesID]="+ OA_TransactionTypesID.ToString() + " AND" +
                                " [DocumentDate]>='" + Year.ToString() + "-1-1' AND [DocumentDate]<'" + (Year+1).ToString() + "-1-1'";        
            // The result is one more than the largest number found. Example: if bank transfers of
            // year Y already carry numbers 1 to 41, the result is 42, and documents of other types
            // or years do not affect it.
            return MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLStr, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString()) + 1;
        }
        /// <summary>
        /// Проверяет уникальный номер транзакции документа
        /// </summary>
        /// <param name="ExcludeOA_TransactionsID">Исключить транзакцию из рассмотрения</param>
        /// <param name="NumericDocumentNumber">Проверяемый номер</param>
        /// <returns></returns>
        public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID, DateTime DocumentDate, int NumericDocumentNumber)
        {
            int Year = DocumentDate.Year;
            // If the type cannot be resolved, the method reports that no duplicate exists.
            if (!GetTransactionTypeForBanktransfer())
            {
                return false;
            }
            // Counts rows with the object's text DocumentNumber of the same type in the calendar
            // year of DocumentDate. A non-zero ExcludeOA_TransactionsID leaves that row out of the
            // count; 0 excludes nothing.
            string SQLStr = "SELECT COUNT(*) AS CNT" +
                                    " FROM [OA_Transactions]" +
                                    " WHERE [DocumentNumber]='"+ SqlText(TransactionDocumentNumber)+"' AND [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND" +
                                    " [DocumentDate]>='" + Year.ToString() + "-1-1' AND [DocumentDate]<'" + (Year + 1).ToString() + "-1-1'" +
                                    (ExcludeOA_TransactionsID != 0 ? "  AND [OA_TransactionsID]<>" + ExcludeOA_TransactionsID.ToString() : "");
            int Cnt = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLStr, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            // Example: editing stored document 90 with text "17" while document 75 of the same
            // year also has "17" gives a count of 1, so the result is true.
            if (Cnt > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Устанавливает значения ключевых полей таблицы документа
        /// </summary>
        /// <returns></returns>
        private bool SetProperties()
        {
            // The row read into slot 0 is required. Without it, error 51146 is logged and nothing
            // is written.
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            // The type is resolved again from the GUID on every save, and OA_TransactionTypesID is
            // written with the value found.
            if (!GetTransactionTypeForBanktransfer())
            {
                return false;
            }
            DataTable_.Rows[0]["DocumentDate"] = _DocumentDate;
            // Without accounting entries, the transaction date follows the document date and
            // BOTransaction's date is aligned below. With entries, the date already on
            // BOTransaction is kept.
            if (BOTransaction.EntriesListView.Rows.Count == 0)
            {
                DataTable_.Rows[0]["TransactionDate"] = _DocumentDate;
            }
            else
            {
                DataTable_.Rows[0]["TransactionDate"] = BOTransaction.TransactionDate;
            }
            if (BOTransaction.EntriesListView.Rows.Count == 0)
            {
                BOTransaction.TransactionDate = _DocumentDate;
            }
            // Every ID below follows the same rule: 0 is stored as DBNull, and any other value is
            // stored as it is.
            if (PayerID == 0)
            {
                DataTable_.Rows[0]["PayerID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["PayerID"] = PayerID;
            }
            DataTable_.Rows[0]["Payer"] = Payer;
            DataTable_.Rows[0]["PayerCode"] = _PayerCode;
            if (PayerBankID == 0)
            {
                DataTable_.Rows[0]["PayerBankID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["PayerBankID"] = PayerBankID;
            }
            DataTable_.Rows[0]["PayerBankCode"] = _PayerBankCode;
            DataTable_.Rows[0]["PayerBankName"] = PayerBankName;
            DataTable_.Rows[0]["PayerBankAccount"] = PayerBankAccount;
            DataTable_.Rows[0]["TaxPayerCode"] = _TaxPayerCode;
            DataTable_.Rows[0]["TaxPayerName"] = TaxPayerName;
            if (ReceiverID == 0)
            {
                DataTable_.Rows[0]["ReceiverID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["ReceiverID"] = _ReceiverID;
            }
            DataTable_.Rows[0]["Receiver"] = Receiver;
            DataTable_.Rows[0]["ReceiverCode"] = _ReceiverCode;
            if (_ReceiverBankID == 0)
            {
                DataTable_.Rows[0]["ReceiverBankID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["ReceiverBankID"] = _ReceiverBankID;
            }
            // The setters of ReceiverBankID and OA_OwnerBankAccountsIDReceiver clear each other.
            // Values loaded from the row, or set through ReceiverBankCode or ReceiverBankAccount,
            // bypass that rule, so both columns are written as they stand.
            if (_OA_OwnerBankAccountsIDReceiver == 0)
            {
                DataTable_.Rows[0]["OA_OwnerBankAccountsIDReceiver"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_OwnerBankAccountsIDReceiver"] = _OA_OwnerBankAccountsIDReceiver;
            }
            DataTable_.Rows[0]["ReceiverBankCode"] = _ReceiverBankCode;
            DataTable_.Rows[0]["ReceiverBankName"] = ReceiverBankName;
            DataTable_.Rows[0]["ReceiverBankAccount"] = _ReceiverBankAccount;
            DataTable_.Rows[0]["TreasuryCode"] = TreasuryCode;
            DataTable_.Rows[0]["Amount"] = Amount;
            DataTable_.Rows[0]["DocumentComment"] = Comment;
            DataTable_.Rows[0]["AdditionalInfo"] = AdditionalInfo;
            DataTable_.Rows[0]["OA_TransactionTypesID"] = OA_TransactionTypesID;
            // Both numbers are stored. The numeric one drives the per-year sequence, and the text
            // one is what AlreadyExistsNumericDocumentNumber compares.
            DataTable_.Rows[0]["NumericDocumentNumber"] = _DocumentNumber;
            DataTable_.Rows[0]["DocumentNumber"] = _TransactionDocumentNumber;
            if (_BankAccountsID == 0)
            {
                DataTable_.Rows[0]["BankAccountsID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["BankAccountsID"] = _BankAccountsID;
            }
            if (_ReceiverParentAccountsID == 0)
            {
                DataTable_.Rows[0]["ReceiverParentAccountsID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["ReceiverParentAccountsID"] = _ReceiverParentAccountsID;
            }
            if (_OA_CostCentreID == 0)
            {
                DataTable_.Rows[0]["OA_CostCentreID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;
            }
            if (OA_StatusID == 0)
            {
                DataTable_.Rows[0]["OA_StatusID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_StatusID"] = OA_StatusID;
            }
            if (_OA_ManagerialEntriesIDCommitment == 0)
            {
                DataTable_.Rows[0]["OA_ManagerialEntriesIDCommitment"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_ManagerialEntriesIDCommitment"] = _OA_ManagerialEntriesIDCommitment;
            }
            if (_OA_CostUnitIDApprovedBudget == 0)
            {
                DataTable_.Rows[0]["OA_CostUnitIDApprovedBudget"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CostUnitIDApprovedBudget"] = _OA_CostUnitIDApprovedBudget;
            }
            if (_OA_CostUnitID == 0)
            {
                DataTable_.Rows[0]["OA_CostUnitID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CostUnitID"] = _OA_CostUnitID;
            }
            if (_OA_BudgetID == 0)
            {
                DataTable_.Rows[0]["OA_BudgetID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_BudgetID"] = _OA_BudgetID;
            }
            if (_OA_AgreementsID == 0)
            {
                DataTable_.Rows[0]["OA_AgreementsID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_AgreementsID"] = _OA_AgreementsID;
            }            
            return true;
        }        
        /// <summary>
        /// Записывает данные в базу
        /// Если ActiveDatabase.EvaluationCopy = истина тогда не дает записать больше 200 транзакций
        /// гарантирует внутренний номер
        /// </summary>
        /// <returns></returns>
        public bool Update()
        {
            // Values are copied into the row first, so the permission check below sees the row as
            // it will be saved.
            if (!SetProperties())
            {                
                return false;
            }
           // The permission filter for this row is returned into slot 0's PermissionWHERE_String,
           // which is part of the description handed to the save helper.
           if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }
            // This refuses to save while errors are queued on ActiveDatabase and applies the
            // evaluation-copy limit.
            if (!CheckProperties(ActionTypeENUM.ActionType_Update))
            {
                return false;
            }
            // IsExternalDBTransaction is set by the helper and passed to every rollback and commit
            // below, so they act on the same transaction that was begun here.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // ActionSource tags the accounting transaction with this class's name.
            BOTransaction.ActionSource = GetType().Name;
            // The accounting transaction is saved first because its ID becomes this document's ID.
            // If that save fails, everything is rolled back.
            if (!BOTransaction.Update(true, true))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            _ID = BOTransaction.ID;
            // The new ID is written into the row so that the bank-transfer part is stored under
            // the same key.
            WorkingDataTable[0].Rows[0][IDFieldName] = _ID;
            // The three slots filled at load time are handed to the save helper together with the
            // ID, which is passed by reference.
            Boolean ResultOk = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(1, ref _ID, -1, "Comment", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!ResultOk)
            {
                // A failed row save rolls back the accounting transaction saved just before it, so
                // neither part is left stored alone.
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,"Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription,
               MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
               Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "DBUpdateAction", "MelroRo", 0);
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }
        /// <summary>
        /// Удаляет транзакцию, проверяет возможность удалить, проверяет разрешения и закрывает транзакцию
        /// </summary>
        /// <param name="pID"></param>
        /// <param name="pActiveDataBase"></param>
        /// <param name="pIgnoreError"></param>
        /// <returns></returns>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            // The document is loaded in delete mode without the accounting transaction, which
            // RealDelete removes by ID.
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, false, pIgnoreError))
            {                
                return false;
            }
            return RealDelete();
        }
        /// <summary>
        /// Удаляет объект из базы данныз проверяя на возможность по транзакции
        /// </summary>
        /// <returns></returns>
        private bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            // The delete permission is checked against the loaded row before any transaction is
            // opened.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {                
                return false;
            }
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            MySaveDataToDatabase[0].OnlyCheckPermissions = true;
            Boolean ResultOk;
            // The row helper runs first. If it fails, everything is rolled back before the
            // accounting transaction is touched.
            ResultOk = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(2, ref _ID, -1, "", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!ResultOk)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,"Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription,
               MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
               Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }
            BOTransaction.ActionSource = GetType().Name;
            // BOTransaction.Delete receives the document ID, which equals the accounting
            // transaction's ID (see Update).
            if (!BOTransaction.Delete(_ID, ActiveDatabase, true))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            // Rows in OA_TransactionLinks that point to this document from either side are deleted
            // in the same transaction, before the commit.
            MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_TransactionLinks] WHERE [OA_TransactionsIDLink]=" + _ID + " OR [OA_TransactionsID]=" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);            
            return true;
        }
        /// <summary>
        /// Возвращает указатель на запись в базе данных в виде строки
        /// </summary>
        /// <returns></returns>
        private string RecordVisualizer()
        {
            // Produces a prefix such as OA_TransactionsID=42 [17] followed by a newline, which is
            // placed in front of error details.
            return IDFieldName + "=" + _ID.ToString() + " [" + TransactionDocumentNumber + "]\n";
        }
        /// <summary>
        /// Проверяет доступность добавленной или обновленной информации и выдает ошибки если она не в формате заданном настройками базы данных
        /// </summary>
        /// <param name="UpdateAction"></param>
        /// <returns></returns>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Any error already queued on ActiveDatabase blocks the save. One example is a setter
            // that could not resolve an ID.
            if (ActiveDatabase.IsError())
            {
                return false;
            }
            // The limit counts only transactions that are not start balances.
            if (ActiveDatabase.EvaluationCopy)
            {
                if (UpdateAction != ActionTypeENUM.ActionType_Delete)
                {
                    string Cnt = MyDORVOTRO_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // An insert is refused once 200 such transactions exist. An update is refused
                    // only when there are more than 200. Example: with a count of 200 a new
                    // document is rejected, while an existing one can still be saved.
                    if ((UpdateAction == ActionTypeENUM.ActionType_Insert) && (MyDORVOTRO_Tools.GetIntValue(Cnt) >= 200))
                    {
                        ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of transactions allowed.</T> (200)", "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                        return false;
                    }
                    if (((UpdateAction == ActionTypeENUM.ActionType_Update)) && (MyDORVOTRO_Tools.GetIntValue(Cnt) > 200))
                    {
                        ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of transactions allowed.</T> (200)", "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion
        #region Методы расчетов транзакций
        /// <summary>
        /// Удаляет бухгалтерские проводки транзакции
        /// </summary>
        public bool ClearTransactionEntries()
        {
            // Rows are deleted from the end so that the indexes of rows not yet visited stay valid
            // while newly added rows drop out of the collection.
            for (int i = BOTransaction.EntriesListView.Rows.Count - 1; i >= 0; i--)
            {
                BOTransaction.EntriesListView.Rows[i].Delete();
            }
            // AcceptChanges removes rows still marked as deleted, which leaves the entry list
            // empty.
            BOTransaction.EntriesListView.AcceptChanges();
            BOTransaction.TransactionComment = "";            
            return true;
        }
        /// <summary>
        /// Создает бухгалтерские проводки согласно алгоритма отражения в учете bank transfers        
        /// </summary>
        /// <returns></returns>
        public bool CreateTransactionEntries()
        {
            if (!CheckInputsForTransaction())
            {
                return false;
            }         
            // Any existing entries are discarded. Once the input check has passed, the method
            // builds exactly two entries.
            if (BOTransaction.EntriesListView.Rows.Count > 0)
            {
                BOTransaction.EntriesListView.Clear();
            }
            // The header values of the accounting transaction are copied from the document so the
            // two stay consistent.
            BOTransaction.TransactionDate = _DocumentDate;
            BOTransaction.TransactionComment = Comment.Trim() + " " + AdditionalInfo.Trim();
            BOTransaction.TransactionDocumentNumber = TransactionDocumentNumber;            
            BOTransaction.TransactionTypeGUID = GUID;
            BOTransaction.TransactionDelay = false;
            DataRow NewMyRow = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(NewMyRow);
            // Entry 0 credits the payer's ledger bank account with the full amount.
            BOTransaction.EntriesListView.Rows[0]["OA_AccountsID"] = _BankAccountsID;
            BOTransaction.EntriesListView.Rows[0]["Credit amount"] = Amount;
            BOTransaction.EntriesListView.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;
            // When a commitment is linked, only its ID goes on the entry. Budget, cost unit and
            // agreement IDs are written only when there is no commitment. The cost centre is set
            // in both cases.
            if (_OA_ManagerialEntriesIDCommitment != 0)
            {
                BOTransaction.EntriesListView.Rows[0]["OA_ManagerialEntriesIDCommitment"] = _OA_ManagerialEntriesIDCommitment;                
            }
            else
            {
                if (_OA_BudgetID != 0)
                {
                    BOTransaction.EntriesListView.Rows[0]["OA_BudgetID"] = _OA_BudgetID;
                }
                if (_OA_CostCentreID != 0)
                {
                    BOTransaction.EntriesListView.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;
                }
                if (_OA_CostUnitIDApprovedBudget != 0)
                {
                    BOTransaction.EntriesListView.Rows[0]["OA_CostUnitIDApprovedBudget"] = _OA_CostUnitIDApprovedBudget;
                }
                if (_OA_CostUnitID != 0)
                {
                    BOTransaction.EntriesListView.Rows[0]["OA_CostUnitID"] = _OA_CostUnitID;
                }
                if (_OA_AgreementsID != 0)
                {
                    BOTransaction.EntriesListView.Rows[0]["OA_AgreementsID"] = _OA_AgreementsID;
                }
            }
            NewMyRow = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(NewMyRow);
            // Entry 1 debits the receiver with the same amount. For an own company account this is
            // that bank account's ledger account; otherwise Account.GetAccountByParent gives the
            // debitor/creditor's account under the receiver parent account.
            if (_OA_OwnerBankAccountsIDReceiver != 0)
            {
                string value = MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_OwnerBankAccounts", "OA_OwnerBankAccountsID=" + _OA_OwnerBankAccountsIDReceiver, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                BOTransaction.EntriesListView.Rows[1]["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(value);
            }
            else
            {
                BOTransaction.EntriesListView.Rows[1]["OA_AccountsID"] = MyAccount.GetAccountByParent(_ReceiverParentAccountsID, AccountCategoryENUM.DebitorCreditor, _ReceiverID, ActiveDatabase, true, false);
            }                        
            // Example: an amount of 150 gives a credit of 150 on the bank account and a debit of
            // 150 on the receiver, so the pair balances.
            BOTransaction.EntriesListView.Rows[1]["Debit amount"] =Amount;            
            return true;
        }
        /// <summary>
        /// Проверяет правильность заполнения данных для расчета транзакции
        /// </summary>
        /// <returns></returns>
        private bool CheckInputsForTransaction()
        {
            // The credit entry needs the payer's ledger account. Without it, error 51262 is
            // logged.
            if (_BankAccountsID == 0)
            {
                ActiveDatabase.ErrorAdd(51262, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                return false;
            }
            // The debit entry needs either an external receiver or an own company account. With
            // both missing, error 51263 is logged.
            if ((_ReceiverID==0)&&(_OA_OwnerBankAccountsIDReceiver == 0))
            {
                ActiveDatabase.ErrorAdd(51263, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Возвращает выборку проводок по транзакции
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataTableTransactionEntries()
        {
            // Returns BOTransaction's own entry table, so changes the caller makes to it are the
            // entries BOTransaction holds.
            return BOTransaction.EntriesListView;
        }        
        #endregion
        #endregion
        #region Ссылки на транзакции
        // **************** Общие ссылки *********************
        /// <summary>
        /// Идентификатор текущего объекта.
        /// </summary>
        public Int32 ID
        {
            get
            {
                return _ID;
            }
        }                        
        /// <summary>
        /// Выполнен ли конроль документа 
        /// </summary>
        public Boolean DocumentalConfirm
        {
            get
            {
                return _DocumentalConfirm;
            }
        }
        /// <summary>
        /// Код плательщика налога
        /// </summary>
        public string TaxPayerCode
        {
            get
            {
                return _TaxPayerCode;
            }
            set
            {
                _TaxPayerCode = value;
                // The tax payer name is resolved from the debitor/creditor table, the same source
                // that the receiver code uses.
                TaxPayerName = Convert.ToString(MyDORVOTRO_Tools.GetValue("Name", "OA_DebitorCreditor", "[Code]=N'" + SqlText(value) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));                
            }
        }
        /// <summary>
        /// Код плательщика 
        /// </summary>
        public string PayerCode
        {
            get
            {
                return _PayerCode;
            }
            set
            {
                _PayerCode = value;
                // The payer name comes from the OA_Parameters row whose OwnerCode matches, so only
                // the company's own code yields a name.
                Payer = Convert.ToString(MyDORVOTRO_Tools.GetValue("OwnerName", "OA_Parameters", "[OwnerCode]=N'" + SqlText(value) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            }
        }
        /// <summary>
        /// Код банка плательщика
        /// </summary>
        public string PayerBankCode
        {
            get
            {
                return _PayerBankCode;
            }
            set
            {
                _PayerBankCode = value;
                // Only the bank name is derived. PayerBankID is not changed by setting the code.
                PayerBankName = Convert.ToString(MyDORVOTRO_Tools.GetValue("Name", "OA_Banks", "[Code]=N'" + SqlText(value) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            }
        }
        /// <summary>
        /// Код статуса документа
        /// </summary>
        public int OA_StatusID
        {
            get
            {
                return _OA_StatusID;
            }
            set
            {
                // A found status sets the ID and the name together.
                DataTable Table = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Status] WHERE [OA_StatusID]=" + value.ToString(), Table, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Table.Rows.Count>0)
                {
                    _OA_StatusID = value;
                    _Status = Table.Rows[0]["Name"].ToString();
                }
                else
                {
                    // An unknown status resets both ID and name. Only a non-zero value is logged,
                    // so 0 clears the status quietly.
                    _OA_StatusID = 0;
                    _Status = "";
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_StatusID]=" + value.ToString(),
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }                    
                }                                    
                Table = null;
            }
        }
        /// <summary>
        /// Статус документа
        /// </summary>
        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                DataTable Table = new DataTable();
                // The status can also be set by name, with quotes doubled in the literal.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_StatusID] FROM [OA_Status] WHERE [Name]=N'" + value.Replace("'","''")+"'", Table, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Table.Rows.Count > 0)
                {
                    _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(Table.Rows[0]["OA_StatusID"].ToString());
                    _Status = value;
                }
                else
                {
                    // This uses the OA_StatusID setter with 0, which runs one more lookup and
                    // clears both fields without logging.
                    OA_StatusID = 0;
                    _Status = "";
                    // Only a non-empty unknown name is logged; an empty name simply clears the
                    // status.
                    if (value != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Status</T>=[" + value + "]",
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }                    
                }                
                Table = null;
            }
        }        
        /// <summary>
        /// Код центра затрат
        /// </summary>
        public int OA_CostCentreID
        {
            get
            {
                return _OA_CostCentreID;
            }
            set
            {
                _OA_CostCentreID = value;
                // The name is fetched for the ID. No error is logged here, whatever the lookup
                // finds.
                _CostCentreName = Convert.ToString(MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "[OA_CostCentreID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            }
        }        
        /// <summary>
        /// Название центра затрат
        /// </summary>
        public string CostCentreName
        {
            get
            {
                return _CostCentreName;
            }
            set
            {
                _CostCentreName = value;
                // Setting the name resolves the ID in the other direction, from OA_CostCentre by
                // name.
                _OA_CostCentreID=MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "[Name]=N'"+SqlText(value)+"'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            }
        }               
        /// <summary>
        /// Счет
        /// </summary>
        public string BankAccount
        {
            get
            {
                return _BankAccount;
            }
            set
            {
                // Text, ID and name are kept together: the ID comes from OA_Accounts and the name
                // from the ViewOA_Accounts view.
                _BankAccount = value;
                _BankAccountsID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + SqlText(value) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                BankAccountName = Convert.ToString(MyDORVOTRO_Tools.GetValue("Name", "ViewOA_Accounts", "[Account]=N'" + SqlText(value) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            }
        }
        /// <summary>
        /// Родительский счет дебитора/кредитора
        /// </summary>
        public string ReceiverParentAccount
        {
            get
            {
                return _ReceiverParentAccount;
            }
            set
            {
                // The text is accepted only if it names an existing account. In that case it also
                // becomes the saved fallback.
                _ReceiverParentAccountsID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + SqlText(value) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                if (_ReceiverParentAccountsID != 0)
                {
                    _ReceiverParentAccount = value;
                    _ReceiverParentAccountsIDSaved = _ReceiverParentAccountsID;
                    _ReceiverParentAccountSaved = _ReceiverParentAccount;
                }
                else
                {
                    // Blank text clears the account together with its saved fallback.
                    if (value.Trim()=="")
                    {                        
                        _ReceiverParentAccountsID = 0;
                        _ReceiverParentAccount = "";
                        _ReceiverParentAccountsIDSaved = _ReceiverParentAccountsID;
                        _ReceiverParentAccountSaved = _ReceiverParentAccount;
                    }                    
                }
            }
        }        
        /// <summary>
        /// Идентификатор банковского счета
        /// </summary>
        public int BankAccountsID
        {
            get
            {
                return _BankAccountsID;
            }
            set
            {
                _BankAccountsID = value;
                // This is the reverse direction of the BankAccount setter: text and name are
                // derived from the ID.
                _BankAccount = Convert.ToString(MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                BankAccountName = Convert.ToString(MyDORVOTRO_Tools.GetValue("Name", "ViewOA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            }
        }
        /// <summary>
        /// Идентификатор счета дебитора/кредитора
        /// </summary>
        public int ReceiverParentAccountsID
        {
            get
            {
                return _ReceiverParentAccountsID;
            }
            set
            {
                // The ID is checked by looking up its account text. A blank result means no such
                // account exists.
                _ReceiverParentAccount = Convert.ToString(MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_ReceiverParentAccount.Trim() != "")
                {
                    _ReceiverParentAccountsID = value;
                    _ReceiverParentAccountsIDSaved = _ReceiverParentAccountsID;
                    _ReceiverParentAccountSaved = _ReceiverParentAccount;                                      
                }
                else 
                {
                    // An unknown non-zero ID is logged as 51190, and the previous saved account is
                    // restored in place of the value given.
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_ParentAccountForSellerID]=" + value.ToString(),
                       MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                       Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                        _ReceiverParentAccountsID = _ReceiverParentAccountsIDSaved;
                        _ReceiverParentAccount = _ReceiverParentAccountSaved; 
                        return;
                    }
                    // ID 0 clears both the account and the saved fallback. After that, the
                    // ReceiverID setter leaves receivers without an account with no parent account
                    // until FillAccountsProps reloads the fallback from the options.
                    if (value == 0)
                    {
                        _ReceiverParentAccountsID = 0;
                        _ReceiverParentAccount = "";
                        _ReceiverParentAccountsIDSaved = _ReceiverParentAccountsID;
                        _ReceiverParentAccountSaved = _ReceiverParentAccount;
                    }                                        
                }
            }
        }                
        #endregion
    }
}
