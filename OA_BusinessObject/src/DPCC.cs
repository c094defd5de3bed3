/*
 * Keeps one set of parameter settings in a single DPCCstruct: display flags for tabs and check
 * boxes, a date range with a split period, a point-in-time date, and ID and display-name strings
 * for currencies, cost centres, cost units, budgets and purchase plans. Almost every public
 * property reads or writes one field of that structure directly. ClearStruc resets it and can
 * switch on the default tabs. GetXML_FromDPCCstruct turns a structure into an XML string whose
 * values sit as attributes on a single DPCC root element, and SetXML_ToDPCCstruct reads such a
 * string back into a fresh structure, which the caller installs through Structure. A free-form
 * AdditionalParameters string is kept alongside and queried by tag with GetAdditionalParameter,
 * and Dispose releases the owned ORIS_Tools helper.
 */
using System;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Xml;
using System.Data.OleDb;
using GalmeBex;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
    #region class DPCC

    /// <summary>
    /// ComVisible(true) exposes this public class and its public members to COM clients, and COM
    /// activation relies on the public parameterless constructor below.
    /// </summary>
    [ComVisible(true)]
    public class DPCC:IDisposable
    {
        /// <summary>
        /// Helper owned by this instance: GetXmlElement_FromDPCCstruct passes every boolean and
        /// string field through its GetBooleanValue or GetStringValue call before writing, and
        /// Dispose releases it.
        /// </summary>
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// The single store behind nearly all public properties, so replacing it through Structure,
        /// ClearStruc or a parsed result changes what every property returns at once.
        /// </summary>
        private DPCCstruct _DPCC = new DPCCstruct();
        /// <summary>
        /// Lives outside _DPCC, so ClearStruc, Structure and both XML conversions neither reset it
        /// nor carry it.
        /// </summary>
        public byte[] CurrencyImage = null;

        /// <summary>
        /// The constructor leaves _DPCC exactly as new DPCCstruct() makes it; the default tabs and
        /// current-time dates appear only after ClearStruc is called.
        /// </summary>
        public DPCC()
        {

        }
        #region IDisposable Members

        /// <summary>
        /// See the dispose pattern:  http://msdn.microsoft.com/en-us/library/b1yfkh5e.aspx
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) releases the helper and resets the structure; SuppressFinalize then
            // keeps the runtime from queuing a finalizer for an object that is already cleaned up.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// See the dispose pattern:  http://msdn.microsoft.com/en-us/library/b1yfkh5e.aspx
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            // With disposing false nothing runs; this class declares no finalizer, so that path is
            // reached only through a derived class. On the true path, ClearStruc(false) swaps in a
            // fresh structure without the tab defaults but with current dates.
            if (disposing)
            {
                if (this.MyORIS_Tools != null)
                {
                    // dispose managed resources
                    MyORIS_Tools.Dispose();
                }                
                // free unmanaged resources
                this.ClearStruc(false);
            }
        }
        #endregion

        /// <summary>
        /// Вернуть вид параметров в формате МДПиА
        /// </summary>
        public DPCCstruct Structure
        {
            // Hands out the whole structure, for example to pass to GetXML_FromDPCCstruct when
            // serializing the current state.
            get { return this._DPCC; }
            // Assigning replaces every stored value at once, typically with the result of
            // SetXML_ToDPCCstruct; fields set this way skip the "0" to "" step that the
            // CostCentreIDs and CostUnitIDs setters apply.
            set { this._DPCC = value; }
        }

        /// <summary>
        /// With the default SetDefaults = true it switches on ShowDiapazon and the date-range,
        /// currency, cost-centre and cost-unit tabs; every other flag keeps the fresh structure's
        /// default. The dates are reset in both modes.
        /// </summary>
        public void ClearStruc(bool SetDefaults = true)
        {
            // A new structure clears every ID list, name string, flag and AdditionalParameters in
            // one step instead of field by field.
            _DPCC = new DPCCstruct();
            if (SetDefaults)
            {
                _DPCC.ShowDiapazon = true;
                _DPCC.ShowDiapazonTab = true;
                _DPCC.ShowCurrencyTab = true;
                _DPCC.ShowCostCentreTab = true;
                _DPCC.ShowCostUnitTab = true;
            }
            // The point-in-time date and the range start both take the current local time when
            // this runs.
            _DPCC.Date = System.DateTime.Now;
            _DPCC.DiapazonStartDate = System.DateTime.Now;
            // The range end is exactly one day after the start, so a reset made at 09:30 gives a
            // one-day range ending at 09:30 the next day.
            _DPCC.DiapazonEndDate = System.DateTime.Now.AddDays(1);
            _DPCC.Date = System.DateTime.Now;

        }
        /// <summary>
        /// 
        /// 
        /// Дополнительные Параметры
        /// 
        /// данные в виде XML , Для каждого отчета свои
        /// 
        /// </summary>
        public string GetAdditionalParameter(string TagName)
        {
            // The empty string is returned whenever the tag is absent, the text between the tags
            // is empty, or any step throws.
            string result = "";
            // The catch turns a null TagName or a null AdditionalParameters, which would raise
            // NullReferenceException, into the empty result.
            try
            {
                // Angle brackets are removed so callers may pass either "Rep" or "<Rep>" and get
                // the same lookup.
                string ElementTagName = TagName.Replace("<", "").Replace(">", "");

                // Start is the index just past the opening tag: the tag's position plus the name
                // length plus 2 for "<" and ">". With AdditionalParameters "<Rep>12</Rep>" and
                // TagName "Rep", IndexOf gives 0 and Start = 0 + 3 + 2 = 5.
                int Start = _DPCC.AdditionalParameters.IndexOf("<" + ElementTagName + ">") + ElementTagName.Length + 2;
                // Finish is the position of the first closing tag; in the same example it is 7.
                int Finish = _DPCC.AdditionalParameters.IndexOf("</" + ElementTagName + ">");
                // When neither tag is present, Start becomes the name length + 1 and Finish is -1,
                // so nothing is cut. The search is for exact text, so an opening tag carrying
                // attributes such as <Rep a="1"> is not matched, and only the first pair counts.
                if (Start < Finish)
                {
                    // Continuing the example, Substring(5, 7 - 5) returns "12". The inner text
                    // comes back raw: no XML unescaping, and any nested elements are returned as
                    // markup.
                    result = _DPCC.AdditionalParameters.Substring(Start, Finish - Start);
                }
            }
            catch { }
            return result;
        }
        /// <summary>
        /// The raw string behind GetAdditionalParameter; neither GetXmlElement_FromDPCCstruct nor
        /// SetXmlNodeList_ToDPCCstruct touches it, so it does not survive an XML round trip.
        /// </summary>
        public string AdditionalParameters
        {
            get { return _DPCC.AdditionalParameters; }
            set { _DPCC.AdditionalParameters = value; }
        }





        /// <summary>
        /// А есть ли закладка интервалов дат
        /// </summary>
        public bool ShowDiapazonTab
        {
            // Plain pass-through, like most properties in this class: no validation, and the value
            // goes straight into _DPCC.
            get { return _DPCC.ShowDiapazonTab; }
            set { _DPCC.ShowDiapazonTab = value; }

        }
        /// <summary>
        /// Подпись начала интервала
        /// </summary>
        public string PeriodDatePrompt
        {
            get { return _DPCC.PeriodDatePrompt; }
            set { _DPCC.PeriodDatePrompt = value; }
        }
        /// <summary>
        /// Отобразить интервал
        /// </summary>
        public bool ShowDiapazon
        {
            get { return _DPCC.ShowDiapazon; }
            set { _DPCC.ShowDiapazon = value; }

        }
        /// <summary>
        /// Отобразить Разделение периода
        /// </summary>
        public bool ShowDiapazonSplit
        {
            get { return _DPCC.ShowDiapazonSplit; }
            set { _DPCC.ShowDiapazonSplit = value; }

        }
        /// <summary>
        /// Имя Длп библиотеки(защитник) в которой брать перевод
        /// </summary>
        public string PeriodDatePromptDLL_NameForTranslate
        {
            get { return _DPCC.PeriodDatePromptDLL_NameForTranslate; }
            set { _DPCC.PeriodDatePromptDLL_NameForTranslate = value; }

        }
        /// <summary>
        /// Дата начала интервала дат
        /// </summary>
        public DateTime DiapazonStartDate
        {
            get { return _DPCC.DiapazonStartDate; }
            set { _DPCC.DiapazonStartDate = value; }

        }
        /// <summary>
        /// Дата окончания интервала дат
        /// </summary>
        public DateTime DiapazonEndDate
        {
            get { return _DPCC.DiapazonEndDate; }
            set { _DPCC.DiapazonEndDate = value; }

        }
        /// <summary>
        /// Сплитовать период
        /// </summary>
        public SplitPeiodTypeENUM DiapazonSplitPeriod
        {
            get { return _DPCC.DiapazonSplitPeriod; }
            set
            {
                // The range check uses GetHashCode, which for an enum with an int underlying type
                // equals its numeric value, so values from 0 to 7 inclusive are kept. An
                // out-of-range cast such as (SplitPeiodTypeENUM)9 fails the check.
                if (value.GetHashCode() < 0 || value.GetHashCode() > 7)
                {
                    // Rejected values become None instead of raising an exception, so callers
                    // never see an error from this setter.
                    _DPCC.DiapazonSplitPeriod = SplitPeiodTypeENUM.None;
                }
                else
                {
                    _DPCC.DiapazonSplitPeriod = value;
                }
            }

        }
        public string DiapazonSplitPeriodName
        {
            get
            {
                // Gives the enum name as text, the same form that GetXmlElement_FromDPCCstruct
                // writes to the DiapazonSplitPeriod attribute; a value with no defined name comes
                // out as its number.
                return _DPCC.DiapazonSplitPeriod.ToString();
            }
        }


        /// <summary>
        /// Отобразить момент времени
        /// </summary>
        public bool ShowDate
        {
            get { return _DPCC.ShowDate; }
            set { _DPCC.ShowDate = value; }
        }
        /// <summary>
        /// Момента времени в котором необходимо произвести расчет
        /// </summary>
        public DateTime Date
        {
            get { return _DPCC.Date; }
            set { _DPCC.Date = value; }

        }
        /// <summary>
        /// А есть ли закладка валют
        /// </summary>
        public bool ShowCurrencyTab
        {
            get { return _DPCC.ShowCurrencyTab; }
            set { _DPCC.ShowCurrencyTab = value; }
        }

        /// <summary>
        /// Выбрать одну валюту , "выбрать только одну запись",обеспечить выбор ровно одной записи в качестве параметра
        /// </summary>
        public bool ChooseOneCurrency
        {
            get { return _DPCC.ChooseOneCurrency; }
            set { _DPCC.ChooseOneCurrency = value; }
        }

        /// <summary>
        /// Набор Ид валют.Через запятую
        /// </summary>
        public string CurrenciesIDs
        {
            get { return _DPCC.CurrenciesIDs; }
            set { _DPCC.CurrenciesIDs = value; }
        }
        /// <summary>
        /// Набор наименовний валют через запятую
        /// </summary>
        public string CurrenciesForShow
        {
            get { return _DPCC.CurrenciesForShow; }
            set { _DPCC.CurrenciesForShow = value; }
        }
        /// <summary>
        /// Поставить галочку перевод через кросс-курс
        /// </summary>
        public bool ShowCrossRateCheckBox
        {
            get { return _DPCC.ShowCrossRateCheckBox; }
            set { _DPCC.ShowCrossRateCheckBox = value; }
        }
        /// <summary>
        /// Галочка "в эквиваленте"
        /// </summary>
        public bool ShowEquivalentCheckBox
        {
            get { return _DPCC.ShowEquivalentCheckBox; }
            set { _DPCC.ShowEquivalentCheckBox = value; }
        }


        /// <summary>
        /// Галочка "с обеспечением" || "в эквиваленте"
        /// </summary>
        public bool ShowEquivalentCheckBox2
        {
            get { return _DPCC.ShowEquivalentCheckBox2; }
            set { _DPCC.ShowEquivalentCheckBox2 = value; }
        }
        /// <summary>
        /// Видим ли мы галочку с обеспечением
        /// </summary>
        public bool ShowEquivalent
        {
            get { return _DPCC.ShowEquivalent; }
            set { _DPCC.ShowEquivalent = value; }
            
        }
        /// <summary>
        /// Видим ли мы галочку без обеспечения
        /// </summary>
        public bool ShowEquivalent2
        {
            get { return _DPCC.ShowEquivalent2; }
            set { _DPCC.ShowEquivalent2 = value; }

        }
        /// <summary>
        /// Галочка "Учитывать все взаиморасчеты/консолидируемые валюты"
        /// </summary>
        public bool ShowConsolidateCurrencies
        {
            get { return _DPCC.ShowConsolidateCurrencies; }
            set { _DPCC.ShowConsolidateCurrencies = value; }
        }
        /// <summary>
        /// Видим ли мы галочку перевод через Кросс-курс
        /// </summary>
        public bool ShowCrossRate
        {
            get { return _DPCC.ShowCrossRate; }
            set { _DPCC.ShowCrossRate = value; }

        }
        /// <summary>
        /// Перевод через Кросс Курс "Евро"
        /// </summary>
        public string CrossRateCurrency
        {
            get { return _DPCC.CrossRateCurrency; }
            set { _DPCC.CrossRateCurrency = value; }

        }
        /// <summary>
        /// А есть ли закладка центров ответственности
        /// </summary>
        public bool ShowCostCentreTab
        {
            get { return _DPCC.ShowCostCentreTab; }
            set { _DPCC.ShowCostCentreTab = value; }

        }
        /// <summary>
        /// Выбрать только одну связку/бюджет . выбрать только одну запись",обеспечить выбор ровно одной записи в качестве параметра
        /// </summary>

        public bool ChooseOneCostCentre
        {
            get { return _DPCC.ChooseOneCostCentre; }
            set { _DPCC.ChooseOneCostCentre = value; }
        }
        /// <summary>
        /// Набор Ид центров ответственности через запятую.при равном нулю все связки
        /// </summary>
        public string CostCentreIDs
        {
            get { return _DPCC.CostCentreIDs; }
            set 
            { 
                _DPCC.CostCentreIDs = value;
                // The check reads back through the getter after storing, so a value of " 0 "
                // triggers the reassignment below. A null value is stored first and then Trim
                // raises NullReferenceException to the caller.
                if (CostCentreIDs.Trim() == "0")
                {
                    // Assigning through the property re-enters this setter once; it stores "" and
                    // stops there, because "" does not trim to "0".
                    CostCentreIDs = "";
                }
            }
        }
        /// <summary>
        /// Набор нименований центров ответственности через запятую
        /// </summary>
        public string CostCentreForShow
        {
            get { return _DPCC.CostCentreForShow; }
            set { _DPCC.CostCentreForShow = value; }
        }
        /// <summary>
        /// А есть ли закладка Нормативных Калькуляций
        /// </summary>
        public bool ShowCostUnitTab
        {
            get { return _DPCC.ShowCostUnitTab; }
            set { _DPCC.ShowCostUnitTab = value; }

        }

        /// <summary>
        /// Выбрать только одну калькуляцию. выбрать только одну запись",обеспечить выбор ровно одной записи в качестве параметра
        /// </summary>

        public bool ChooseOneCostUnit
        {
            get { return _DPCC.ChooseOneCostUnit; }
            set { _DPCC.ChooseOneCostUnit = value; }
        }

        /// <summary>
        /// Набор Ид Нормативных Калькуляций через запятую.при равном нулю все связки
        /// </summary>
        public string CostUnitIDs
        {
            get { return _DPCC.CostUnitIDs; }
            set 
            { 
                _DPCC.CostUnitIDs = value;
                // Same rule as CostCentreIDs: "0" or " 0 " becomes "", while "0,7" is kept,
                // because only the whole trimmed value is compared.
                if (CostUnitIDs.Trim() == "0")
                {
                    CostUnitIDs = "";
                }
            }
        }
        /// <summary>
        /// Набор нименований Нормативных Калькуляций через запятую
        /// </summary>
        public string CostUnitForShow
        {
            get { return _DPCC.CostUnitForShow; }
            set { _DPCC.CostUnitForShow = value; }
        }
       /// <summary>
       /// 
       /// 
       /// Показывать эти чекбоксы или нет
       /// 
       /// 
       /// </summary>


        /// <summary>
        /// Чек бокс "Показывать строки только с ненулевыми остатками или оборотами на текущую дату"
        /// </summary>
        public bool ShowZeroResultsCheckBox
        {
            get { return _DPCC.ShowZeroResultsCheckBox; }
            set { _DPCC.ShowZeroResultsCheckBox = value; }
        }
        /// <summary>
        /// Чек бокс "Расчет стоимости остатков (инвентаризация)"
        /// </summary>
        public bool ShowStockValuesCheckBox
        {
            get { return _DPCC.ShowStockValuesCheckBox; ; }
            set { _DPCC.ShowStockValuesCheckBox = value; }
        }
        /// <summary>
        /// Чек бокс "Вывод денежных средств (консолидация)"
        /// </summary>
        public bool ShowFinanceValuesCheckBox
        {
            get { return _DPCC.ShowFinanceValuesCheckBox; }
            set { _DPCC.ShowFinanceValuesCheckBox = value; }
        }

        /// <summary>
        /// Чек бокс "Учитывать внутренние обороты/используемые балансовые единицы"
        /// </summary>
        public bool ShowIncludeInternalTurnsCheckBox
        {
            get { return _DPCC.ShowIncludeInternalTurnsCheckBox; }
            set { _DPCC.ShowIncludeInternalTurnsCheckBox = value; }
        }
        /// <summary>
        /// Чек бокс Показывать только ненулевые балансовые единицы
        /// </summary>
        public bool ShowShowableUnitsCheckBox
        {
            get { return _DPCC.ShowShowableUnitsCheckBox; }
            set { _DPCC.ShowShowableUnitsCheckBox = value; }
        }
        /// <summary>
        /// Чек бокс Учет остатков в проводках
        /// </summary>
        public bool ShowStockAccountBalanceAveragingCheckBox
        {
            get { return _DPCC.ShowStockAccountBalanceAveragingCheckBox; }
            set { _DPCC.ShowStockAccountBalanceAveragingCheckBox = value; }
        }
        /// <summary>
        /// Значения нужные для построения отчета
        /// </summary>
        public bool ShowZeroResults
        {
            // A separate field from ShowZeroResultsCheckBox; each is stored and serialized on its
            // own, and setting one never changes the other.
            get { return _DPCC.ShowZeroResults; }
            set { _DPCC.ShowZeroResults = value; }
        }
        /// <summary>
        /// Чек бокс "Расчет стоимости остатков (инвентаризация)"
        /// </summary>
        public bool ShowStockValues
        {
            get { return _DPCC.ShowStockValues; }
            set { _DPCC.ShowStockValues = value; }
        }
        /// <summary>
        /// Чек бокс "Вывод денежных средств (консолидация)"
        /// </summary>
        public bool ShowFinanceValues
        {
            get { return _DPCC.ShowFinanceValues; }
            set { _DPCC.ShowFinanceValues = value; }
        }

        /// <summary>
        /// Чек бокс "Учитывать внутренние обороты/используемые балансовые единицы"
        /// </summary>
        public bool IncludeInternalTurns
        {
            get { return _DPCC.IncludeInternalTurns; }
            set { _DPCC.IncludeInternalTurns = value; }
        }
        /// <summary>
        /// Чек бокс Показывать только ненулевые балансовые единицы
        /// </summary>
        public bool ShowableUnits
        {
            get { return _DPCC.ShowableUnits; }
            set { _DPCC.ShowableUnits = value; }
        }
        /// <summary>
        /// Чек бокс Учет остатков в проводках
        /// </summary>
        public bool StockAccountBalanceAveraging
        {
            get { return _DPCC.StockAccountBalanceAveraging; }
            set { _DPCC.StockAccountBalanceAveraging = value; }
        }

        /// <summary>
        /// А есть ли закладка бюджетов
        /// </summary>
        public bool ShowBudgetTab
        {
            get { return _DPCC.ShowBudgetTab; }
            set { _DPCC.ShowBudgetTab = value; }

        }

        /// <summary>
        /// Выбрать только один бюджет . выбрать только одну запись",обеспечить выбор ровно одной записи в качестве параметра
        /// </summary>

        public bool ChooseOneBudget
        {
            get { return _DPCC.ChooseOneBudget; }
            set { _DPCC.ChooseOneBudget = value; }
        }

        /// <summary>
        /// Набор Ид Бюджетов через запятую.при нулевой строке,то всех
        /// </summary>
        public string BudgetIDs
        {
            get { return _DPCC.BudgetIDs; }
            // Stores the value as given. Unlike CostCentreIDs and CostUnitIDs there is no "0" to
            // "" step, which also holds for PurchasePlanIDs.
            set { _DPCC.BudgetIDs = value; }
        }
        /// <summary>
        /// Набор нименований Бюджетов через запятую
        /// </summary>
        public string BudgetForShow
        {
            get { return _DPCC.BudgetForShow; }
            set { _DPCC.BudgetForShow = value; }
        }
        /// <summary>
        /// А есть ли закладка Планов закупок
        /// </summary>
        public bool ShowPurchasePlanTab
        {
            get { return _DPCC.ShowPurchasePlanTab; }
            set { _DPCC.ShowPurchasePlanTab = value; }

        }

        /// <summary>
        /// Выбрать только один план закупок . выбрать только одну запись",обеспечить выбор ровно одной записи в качестве параметра
        /// </summary>

        public bool ChooseOnePurchasePlan
        {
            get { return _DPCC.ChooseOnePurchasePlan; }
            set { _DPCC.ChooseOnePurchasePlan = value; }
        }

        /// <summary>
        /// Набор Ид Планов закупок через запятую.при нулевой строке,то всех
        /// </summary>
        public string PurchasePlanIDs
        {
            get { return _DPCC.PurchasePlanIDs; }
            set { _DPCC.PurchasePlanIDs = value; }
        }
        /// <summary>
        /// Набор нименований Планов закупок через запятую
        /// </summary>
        public string PurchasePlanForShow
        {
            get { return _DPCC.PurchasePlanForShow; }
            set { _DPCC.PurchasePlanForShow = value; }
        }







        #region Преобразование формата в XML



        /// <summary>
        /// Преобразовать в XML 
        /// </summary>
        public string GetXML_FromDPCCstruct(DPCCstruct pDPCCstruct)
        {
            // Builds a new document on each call from the structure passed in, not from _DPCC, so
            // the current state is serialized by passing Structure.
            XmlDocument tXmlDoc = new XmlDocument();
            // Version 1.0 with no encoding and no standalone value, so the output starts with
            // <?xml version="1.0"?>. It is appended before the root because XmlDocument accepts a
            // declaration only as its first child.
            XmlDeclaration xmldecl = tXmlDoc.CreateXmlDeclaration("1.0", null, null);
            tXmlDoc.AppendChild(xmldecl);

            // Главный корневой элемент
            XmlElement MainRoot = tXmlDoc.CreateElement("DPCC");

            // MainRoot already belongs to tXmlDoc through CreateElement, so it can be filled with
            // attributes before it is attached as the root.
            GetXmlElement_FromDPCCstruct(pDPCCstruct, ref MainRoot);

            tXmlDoc.AppendChild(MainRoot);
            // OuterXml returns the whole document as one unindented string, which is the form
            // SetXML_ToDPCCstruct expects as input.
            return tXmlDoc.OuterXml.ToString();
        }

        /// <summary>
        /// Every value becomes an attribute of MainRoot named after its field, with no child
        /// elements. SetXmlNodeList_ToDPCCstruct looks up the same names, and because the reader
        /// ignores missing attributes, renaming a name on only one side silently drops that field.
        /// Adding a field needs one SetAttribute line here and a matching block in the reader.
        /// </summary>
        public void GetXmlElement_FromDPCCstruct(DPCCstruct pDPCCstruct, ref XmlElement MainRoot)
        {
            // Each boolean is first turned into "True" or "False" by bool.ToString, then passed to
            // GetBooleanValue. The text of that result is what lands in the attribute and is later
            // read back with bool.Parse.
            MainRoot.SetAttribute("ShowDiapazonTab", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowDiapazonTab.ToString()).ToString());
            MainRoot.SetAttribute("ShowCurrencyTab", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowCurrencyTab.ToString()).ToString());
            MainRoot.SetAttribute("ShowCostCentreTab", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowCostCentreTab.ToString()).ToString());
            MainRoot.SetAttribute("ShowCostUnitTab", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowCostUnitTab.ToString()).ToString());
            MainRoot.SetAttribute("ShowBudgetTab", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowBudgetTab.ToString()).ToString());
            MainRoot.SetAttribute("ShowPurchasePlanTab", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowPurchasePlanTab.ToString()).ToString());
            
            MainRoot.SetAttribute("ShowDiapazon", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowDiapazon.ToString()).ToString());
            // String fields go through GetStringValue. XmlDocument escapes quotes, ampersands and
            // angle brackets in attribute values when writing and LoadXml unescapes them, so names
            // containing those characters come back as the same text.
            MainRoot.SetAttribute("PeriodDatePrompt", MyORIS_Tools.GetStringValue(pDPCCstruct.PeriodDatePrompt).ToString());
            MainRoot.SetAttribute("PeriodDatePromptDLL_NameForTranslate", MyORIS_Tools.GetStringValue(pDPCCstruct.PeriodDatePromptDLL_NameForTranslate).ToString());
            
            MainRoot.SetAttribute("ShowDate", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowDate.ToString()).ToString());
            

            MainRoot.SetAttribute("ShowDiapazonSplit", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowDiapazonSplit.ToString()).ToString());

            MainRoot.SetAttribute("ShowZeroResultsCheckBox", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowZeroResultsCheckBox.ToString()).ToString());
            MainRoot.SetAttribute("ShowStockValuesCheckBox", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowStockValuesCheckBox.ToString()).ToString());
            MainRoot.SetAttribute("ShowFinanceValuesCheckBox", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowFinanceValuesCheckBox.ToString()).ToString());
            MainRoot.SetAttribute("ShowIncludeInternalTurnsCheckBox", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowIncludeInternalTurnsCheckBox.ToString()).ToString());
            MainRoot.SetAttribute("ShowShowableUnitsCheckBox", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowShowableUnitsCheckBox.ToString()).ToString());
            MainRoot.SetAttribute("ShowStockAccountBalanceAveragingCheckBox", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowStockAccountBalanceAveragingCheckBox.ToString()).ToString());
            MainRoot.SetAttribute("ShowCrossRateCheckBox", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowCrossRateCheckBox.ToString()).ToString());
            MainRoot.SetAttribute("ShowEquivalentCheckBox", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowEquivalentCheckBox.ToString()).ToString());
            MainRoot.SetAttribute("ShowEquivalentCheckBox2", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowEquivalentCheckBox2.ToString()).ToString());

            MainRoot.SetAttribute("ShowZeroResults", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowZeroResults.ToString()).ToString());
            MainRoot.SetAttribute("ShowStockValues", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowStockValues.ToString()).ToString());
            MainRoot.SetAttribute("ShowFinanceValues", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowFinanceValues.ToString()).ToString());
            MainRoot.SetAttribute("IncludeInternalTurns", MyORIS_Tools.GetBooleanValue(pDPCCstruct.IncludeInternalTurns.ToString()).ToString());
            MainRoot.SetAttribute("ShowableUnits", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowableUnits.ToString()).ToString());
            MainRoot.SetAttribute("StockAccountBalanceAveraging", MyORIS_Tools.GetBooleanValue(pDPCCstruct.StockAccountBalanceAveraging.ToString()).ToString());

            MainRoot.SetAttribute("ShowEquivalent", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowEquivalent.ToString()).ToString());
            MainRoot.SetAttribute("ShowEquivalent2", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowEquivalent2.ToString()).ToString());

            // The "O" round-trip format keeps fractional seconds and the DateTime kind: an offset
            // for Local values, "Z" for Utc, and nothing for Unspecified.
            MainRoot.SetAttribute("DiapazonStartDate", pDPCCstruct.DiapazonStartDate.ToString("O"));
            MainRoot.SetAttribute("DiapazonEndDate", pDPCCstruct.DiapazonEndDate.ToString("O"));

            // Written as the enum name, for example None; the reader accepts only defined names.
            MainRoot.SetAttribute("DiapazonSplitPeriod", pDPCCstruct.DiapazonSplitPeriod.ToString());
            

            MainRoot.SetAttribute("Date", pDPCCstruct.Date.ToString("O"));

            MainRoot.SetAttribute("ShowConsolidateCurrencies", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowConsolidateCurrencies.ToString()).ToString());
            MainRoot.SetAttribute("ShowCrossRate", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ShowCrossRate.ToString()).ToString());
            MainRoot.SetAttribute("CrossRateCurrency", MyORIS_Tools.GetStringValue(pDPCCstruct.CrossRateCurrency).ToString());

            MainRoot.SetAttribute("ChooseOneCurrency", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ChooseOneCurrency.ToString()).ToString());
            MainRoot.SetAttribute("ChooseOneCostCentre", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ChooseOneCostCentre.ToString()).ToString());
            MainRoot.SetAttribute("ChooseOneCostUnit", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ChooseOneCostUnit.ToString()).ToString());
            MainRoot.SetAttribute("ChooseOneBudget", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ChooseOneBudget.ToString()).ToString());
            MainRoot.SetAttribute("ChooseOnePurchasePlan", MyORIS_Tools.GetBooleanValue(pDPCCstruct.ChooseOnePurchasePlan.ToString()).ToString());

            // ID lists are written exactly as stored in the structure passed in; no "0"
            // normalization happens on this path.
            MainRoot.SetAttribute("CurrenciesIDs", MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs).ToString());
            MainRoot.SetAttribute("CostCentreIDs", MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs).ToString());
            MainRoot.SetAttribute("CostUnitIDs", MyORIS_Tools.GetStringValue(pDPCCstruct.CostUnitIDs).ToString());
            MainRoot.SetAttribute("BudgetIDs", MyORIS_Tools.GetStringValue(pDPCCstruct.BudgetIDs).ToString());
            MainRoot.SetAttribute("PurchasePlanIDs", MyORIS_Tools.GetStringValue(pDPCCstruct.PurchasePlanIDs).ToString());
            

            MainRoot.SetAttribute("CurrenciesForShow", MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesForShow).ToString());
            MainRoot.SetAttribute("CostCentreForShow", MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreForShow).ToString());
            MainRoot.SetAttribute("CostUnitForShow", MyORIS_Tools.GetStringValue(pDPCCstruct.CostUnitForShow).ToString());
            MainRoot.SetAttribute("BudgetForShow", MyORIS_Tools.GetStringValue(pDPCCstruct.BudgetForShow).ToString());
            MainRoot.SetAttribute("PurchasePlanForShow", MyORIS_Tools.GetStringValue(pDPCCstruct.PurchasePlanForShow).ToString());


        }

        /// <summary>
        /// Turns a string made by GetXML_FromDPCCstruct back into a new structure. It leaves _DPCC
        /// untouched, so the caller installs the result through Structure.
        /// </summary>
        public DPCCstruct SetXML_ToDPCCstruct(string DPCCstructXML)
        {
            DPCCstruct tDPCCstruct = new DPCCstruct();

            // Only the exact empty string takes this path. Here the string fields become "" so
            // later reads never meet null, while flags, dates and the split period keep the new
            // structure's defaults; null or whitespace input goes on to LoadXml instead.
            if (DPCCstructXML == "")
            {
                tDPCCstruct.CurrenciesIDs = "";
                tDPCCstruct.CostCentreIDs = "";
                tDPCCstruct.CostUnitIDs = "";
                tDPCCstruct.BudgetIDs = "";
                tDPCCstruct.PurchasePlanIDs = "";

                tDPCCstruct.CurrenciesForShow = "";
                tDPCCstruct.CostCentreForShow = "";  
                tDPCCstruct.CostUnitForShow = "";
                tDPCCstruct.BudgetForShow = "";
                tDPCCstruct.PurchasePlanForShow = "";

                tDPCCstruct.CrossRateCurrency = ""; 

                tDPCCstruct.PeriodDatePrompt = "";
                tDPCCstruct.PeriodDatePromptDLL_NameForTranslate = "";
                return tDPCCstruct;
            }

            XmlDocument tXmlDoc = new XmlDocument();
            // Malformed XML makes LoadXml throw XmlException. It is not caught here and reaches
            // the caller, unlike the per-attribute errors handled in SetXmlNodeList_ToDPCCstruct.
            tXmlDoc.LoadXml(DPCCstructXML);
            // Перебираем элементы DPCC
            XmlNodeList xnList = tXmlDoc.GetElementsByTagName("DPCC");
            // GetElementsByTagName finds DPCC elements at any depth, but only the first one is
            // read. If there is none, Item(0) is null, every attribute read fails inside its own
            // try, and the structure comes back with all defaults.
            SetXmlNodeList_ToDPCCstruct(xnList, ref tDPCCstruct);
            return tDPCCstruct;
        }

        /// <summary>
        /// Each field is read in its own try/catch. A missing attribute, where the indexer yields
        /// null, or an unparsable value leaves only that field as it was, and reading goes on.
        /// Because the structure is passed by ref, a caller can pre-fill values that survive
        /// wherever attributes are absent; SetXML_ToDPCCstruct passes a fresh one.
        /// </summary>
        public void SetXmlNodeList_ToDPCCstruct(XmlNodeList MainRoot, ref DPCCstruct MyDPCCstruct)
        {
            try
            {
                // bool.Parse accepts "True" or "false" in any letter case, with surrounding
                // whitespace. Text such as "1" or "yes" throws, and the field keeps its previous
                // value.
                MyDPCCstruct.ShowDiapazonTab = bool.Parse(MainRoot.Item(0).Attributes["ShowDiapazonTab"].Value.ToString());
            }
            catch { }

            try
            {
                MyDPCCstruct.ShowCurrencyTab = bool.Parse(MainRoot.Item(0).Attributes["ShowCurrencyTab"].Value.ToString());
            }
            catch { }
            try
            {
                MyDPCCstruct.ShowCostCentreTab = bool.Parse(MainRoot.Item(0).Attributes["ShowCostCentreTab"].Value.ToString());
            }
            catch { }
            try
            {
                MyDPCCstruct.ShowCostUnitTab = bool.Parse(MainRoot.Item(0).Attributes["ShowCostUnitTab"].Value.ToString());
            }
            catch { }
            try
            {
                MyDPCCstruct.ShowBudgetTab = bool.Parse(MainRoot.Item(0).Attributes["ShowBudgetTab"].Value.ToString());
            }
            catch { }

            try
            {
                MyDPCCstruct.ShowPurchasePlanTab = bool.Parse(MainRoot.Item(0).Attributes["ShowPurchasePlanTab"].Value.ToString());
            }
            catch { }
            
            
            try
            {
                MyDPCCstruct.ShowDiapazon = bool.Parse(MainRoot.Item(0).Attributes["ShowDiapazon"].Value.ToString());
            }
            catch { }

            try
            {
                // Strings are taken as written, so an empty attribute gives "". An absent
                // attribute leaves the field unchanged, which in a fresh structure is its default
                // rather than the "" set on the empty-input path.
                MyDPCCstruct.PeriodDatePrompt = MainRoot.Item(0).Attributes["PeriodDatePrompt"].Value.ToString();
            }
            catch { }

            try
            {
                MyDPCCstruct.PeriodDatePromptDLL_NameForTranslate = MainRoot.Item(0).Attributes["PeriodDatePromptDLL_NameForTranslate"].Value.ToString();
            }
            catch { }
            

            try
            {
                MyDPCCstruct.ShowDate = bool.Parse(MainRoot.Item(0).Attributes["ShowDate"].Value.ToString());
            }
            catch { }


            try
            {
                MyDPCCstruct.ShowDiapazonSplit = bool.Parse(MainRoot.Item(0).Attributes["ShowDiapazonSplit"].Value.ToString());
            }
            catch { }

            
            try
            {
                MyDPCCstruct.ShowZeroResultsCheckBox = bool.Parse(MainRoot.Item(0).Attributes["ShowZeroResultsCheckBox"].Value.ToString());
            }
            catch { }

            try
            {
                MyDPCCstruct.ShowStockValuesCheckBox = bool.Parse(MainRoot.Item(0).Attributes["ShowStockValuesCheckBox"].Value.ToString());
            }
            catch { }

            try
            {
                MyDPCCstruct.ShowFinanceValuesCheckBox = bool.Parse(MainRoot.Item(0).Attributes["ShowFinanceValuesCheckBox"].Value.ToString());
            }
            catch { }

            try
            {
                MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = bool.Parse(MainRoot.Item(0).Attributes["ShowIncludeInternalTurnsCheckBox"].Value.ToString());
            }
            catch { }

            try
            {
                MyDPCCstruct.ShowShowableUnitsCheckBox = bool.Parse(MainRoot.Item(0).Attributes["ShowShowableUnitsCheckBox"].Value.ToString());
            }
            catch { }

            try
            {
                MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = bool.Parse(MainRoot.Item(0).Attributes["ShowStockAccountBalanceAveragingCheckBox"].Value.ToString());
            }
            catch { }

            try
            {
                MyDPCCstruct.ShowCrossRateCheckBox = bool.Parse(MainRoot.Item(0).Attributes["ShowCrossRateCheckBox"].Value.ToString());
            }
            catch { }

            try
            {
                MyDPCCstruct.ShowEquivalentCheckBox = bool.Parse(MainRoot.Item(0).Attributes["ShowEquivalentCheckBox"].Value.ToString());
            }
            catch { }

            try
            {
                MyDPCCstruct.ShowEquivalentCheckBox2 = bool.Parse(MainRoot.Item(0).Attributes["ShowEquivalentCheckBox2"].Value.ToString());
            }
            catch { }

            try
            {
                MyDPCCstruct.ShowZeroResults = bool.Parse(MainRoot.Item(0).Attributes["ShowZeroResults"].Value.ToString());
            }
            catch { }

            try
            {
                MyDPCCstruct.ShowStockValues = bool.Parse(MainRoot.Item(0).Attributes["ShowStockValues"].Value.ToString());
            }
            catch { }

            try
            {
                MyDPCCstruct.ShowFinanceValues = bool.Parse(MainRoot.Item(0).Attributes["ShowFinanceValues"].Value.ToString());
            }
            catch { }
            try
            {
                MyDPCCstruct.IncludeInternalTurns = bool.Parse(MainRoot.Item(0).Attributes["IncludeInternalTurns"].Value.ToString());
            }
            catch { }
            try
            {
                MyDPCCstruct.ShowableUnits = bool.Parse(MainRoot.Item(0).Attributes["ShowableUnits"].Value.ToString());
            }
            catch { }

            try
            {
                MyDPCCstruct.StockAccountBalanceAveraging = bool.Parse(MainRoot.Item(0).Attributes["StockAccountBalanceAveraging"].Value.ToString());
            }
            catch { }

            try
            {
                MyDPCCstruct.ShowEquivalent = bool.Parse(MainRoot.Item(0).Attributes["ShowEquivalent"].Value.ToString());
            }
            catch { }
            try
            {
                MyDPCCstruct.ShowEquivalent2 = bool.Parse(MainRoot.Item(0).Attributes["ShowEquivalent2"].Value.ToString());
            }
            catch { }

            // Convert.ToDateTime parses using the current culture and accepts the "O" text written
            // by GetXmlElement_FromDPCCstruct. A value written with an offset is converted to the
            // local time of the machine that reads it, while an Unspecified value, written without
            // an offset, is read as is.
            try { MyDPCCstruct.DiapazonStartDate = Convert.ToDateTime(MainRoot.Item(0).Attributes["DiapazonStartDate"].Value.ToString()); }catch { }
            try { MyDPCCstruct.DiapazonEndDate = Convert.ToDateTime(MainRoot.Item(0).Attributes["DiapazonEndDate"].Value.ToString()); }catch { }
            try
            {
                // The attribute holds the enum name written by GetXmlElement_FromDPCCstruct.
                string DiapazonSplitPeriodName = MainRoot.Item(0).Attributes["DiapazonSplitPeriod"].Value.ToString();
                // IsDefined with a string checks names only, with case counting, so numeric text
                // such as "3", a comma-joined flag combination, or a misspelled name is skipped
                // and the field keeps its previous value. Enum.Parse runs only after this check
                // passes.
                if (Enum.IsDefined(typeof(SplitPeiodTypeENUM), DiapazonSplitPeriodName))
                {
                    MyDPCCstruct.DiapazonSplitPeriod = (SplitPeiodTypeENUM)Enum.Parse(typeof(SplitPeiodTypeENUM), DiapazonSplitPeriodName);
                }
            }
            catch { }
            // Read with the same parsing and time-zone rules as the range dates above.
            try { MyDPCCstruct.Date = Convert.ToDateTime(MainRoot.Item(0).Attributes["Date"].Value.ToString()); }catch { }

            try
            {
                MyDPCCstruct.ShowConsolidateCurrencies = bool.Parse(MainRoot.Item(0).Attributes["ShowConsolidateCurrencies"].Value.ToString());
            }
            catch { }
            try
            {
                MyDPCCstruct.ShowCrossRate = bool.Parse(MainRoot.Item(0).Attributes["ShowCrossRate"].Value.ToString());
            }
            catch { }

            try
            {
                MyDPCCstruct.CrossRateCurrency = MainRoot.Item(0).Attributes["CrossRateCurrency"].Value.ToString();
            }
            catch { }


            try
            {
                MyDPCCstruct.ChooseOneCurrency = bool.Parse(MainRoot.Item(0).Attributes["ChooseOneCurrency"].Value.ToString());
            }
            catch { }
            try
            {
                MyDPCCstruct.ChooseOneCostCentre = bool.Parse(MainRoot.Item(0).Attributes["ChooseOneCostCentre"].Value.ToString());
            }
            catch { }
            try
            {
                MyDPCCstruct.ChooseOneCostUnit = bool.Parse(MainRoot.Item(0).Attributes["ChooseOneCostUnit"].Value.ToString());
            }
            catch { }
            try
            {
                MyDPCCstruct.ChooseOneBudget = bool.Parse(MainRoot.Item(0).Attributes["ChooseOneBudget"].Value.ToString());
            }
            catch { }
            try
            {
                MyDPCCstruct.ChooseOnePurchasePlan = bool.Parse(MainRoot.Item(0).Attributes["ChooseOnePurchasePlan"].Value.ToString());
            }
            catch { }

            // ID lists are read raw into the field, bypassing the property setters, so a stored
            // "0" stays "0" here.
            try
            {
                MyDPCCstruct.CurrenciesIDs = MainRoot.Item(0).Attributes["CurrenciesIDs"].Value.ToString();
            }
            catch { }
            try
            {
                MyDPCCstruct.CostCentreIDs = MainRoot.Item(0).Attributes["CostCentreIDs"].Value.ToString();
            }
            catch { }
            try
            {
                MyDPCCstruct.CostUnitIDs = MainRoot.Item(0).Attributes["CostUnitIDs"].Value.ToString();
            }
            catch { }
            try
            {
                MyDPCCstruct.BudgetIDs = MainRoot.Item(0).Attributes["BudgetIDs"].Value.ToString();
            }
            catch { }
            try
            {
                MyDPCCstruct.PurchasePlanIDs = MainRoot.Item(0).Attributes["PurchasePlanIDs"].Value.ToString();
            }
            catch { }



            try
            {
                MyDPCCstruct.CurrenciesForShow = MainRoot.Item(0).Attributes["CurrenciesForShow"].Value.ToString();
            }
            catch { }
            try
            {
                MyDPCCstruct.CostCentreForShow = MainRoot.Item(0).Attributes["CostCentreForShow"].Value.ToString();
            }
            catch { }
            try
            {
                MyDPCCstruct.CostUnitForShow = MainRoot.Item(0).Attributes["CostUnitForShow"].Value.ToString();
            }
            catch { }
            try
            {
                MyDPCCstruct.BudgetForShow = MainRoot.Item(0).Attributes["BudgetForShow"].Value.ToString();
            }
            catch { }
            try
            {
                // The attribute names in this list mirror those written by
                // GetXmlElement_FromDPCCstruct one for one; AdditionalParameters and CurrencyImage
                // have no counterpart on either side.
                MyDPCCstruct.PurchasePlanForShow = MainRoot.Item(0).Attributes["PurchasePlanForShow"].Value.ToString();
            }
            catch { }
        }
        #endregion
    }
    #endregion



}
