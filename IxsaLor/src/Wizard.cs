/*
 * Collects a description of a multi-page input form as rows in in-memory DataTables, shows that
 * form on a separate STA thread, and exposes its results and runtime controls through a
 * COM-visible class. Callers first register controls and grid settings with methods such as
 * Account, TextBox, Table or TableProperties. Each of these builds the table schemas on demand and
 * adds one row keyed by name and zero-based page. ShowWizard then starts the wizard thread, which
 * builds a FormWizard from all those tables, while the calling thread waits in a modal starter
 * dialog until UpdateStatus records a return code. Afterwards GetVariableResult converts each
 * stored Value according to the control type. The grid, chart and display methods marshal their
 * requests onto the form's thread with Invoke, and most of them ignore any exception.
 */
namespace IxsaLor
{
    using OA_BusinessObject;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Exposed to COM so that late-bound clients can create it and call its members. The Optional
    /// and DefaultParameterValue attributes on the parameters let such clients omit trailing
    /// arguments. One instance holds one wizard: its definition tables, the form thread and the
    /// last return code.
    /// </summary>
    [ComVisible(true)]
    public class Wizard
    {
        /// <summary>
        /// Modal dialog that ShowWizard shows on the calling thread, keeping that thread waiting
        /// while the wizard form runs on WizardThread. UpdateStatus invokes its myDelegate when a
        /// return code arrives.
        /// </summary>
        private FormWizardStarter MyFormWizardStarter = new FormWizardStarter();
        /// <summary>
        /// This field and the public fields below are handed to the FormWizard constructor. That
        /// constructor runs only during the first ShowWizard, so values changed after that call do
        /// not reach the form through this path.
        /// </summary>
        public string InputLangName = "en-US";
        public string MacroName = "";
        /// <summary>
        /// Central definition table with one row per registered control, table, chart, message or
        /// required-value check. CheckTemporaryTables gives it 21 columns in a fixed order, and
        /// each registration method fills them by position, reusing some columns for type-specific
        /// data. The form and GetVariableResult later read the Value and ValueDateTime columns from
        /// the same rows.
        /// </summary>
        public DataTable WizardVariablesAndTablesForShow = new DataTable();
        /// <summary>
        /// Created on WizardThread by MyFormWizarding and null until then. Every runtime method
        /// reaches it through Invoke, so that the work runs on the thread that owns the form.
        /// </summary>
        private FormWizard MyFormWizard;
        /// <summary>
        /// GetVariableResult copies each result into the row of DS.Tables[0] whose Name matches, so
        /// that table needs Name and Value columns. DS is also passed to the form.
        /// </summary>
        public DataSet DS;
        public DataSets WizardDataSets;
        public DataBase ActiveDatabase;
        public OA_InterfaceOptions.ORIS_Interface DORVOTRO_Interface;
        /// <summary>
        /// Created on demand by the DPCC method when it is still null, and disposed and cleared by
        /// Dispose.
        /// </summary>
        public DPCC BO_DPCC;
        /// <summary>
        /// These display settings are stored by ShowWizard. They reach the form through its
        /// constructor on the first call, or through InvoikeWizardFor on later calls.
        /// </summary>
        private bool CloseWizardAfterPressFinish = true;
        private string CurrentWizardPage;
        /// <summary>
        /// Holds rows of Objectype, VariableName and zero-based PageNumber for the controls
        /// registered with RaiseEnterEvent true. IsObjectAndFieldExistsInEventFields keeps a
        /// control from being listed twice.
        /// </summary>
        private DataTable EventFields = new DataTable();
        /// <summary>
        /// Holds the clipboard text that UpdateStatus captures when the wizard ends with Cancel or
        /// Finish. MyFormWizarding writes it back to the clipboard after the message loop ends. It
        /// stays empty if neither code arrives.
        /// </summary>
        private string ForSaveClipboartTest = "";
        private int MinimumSizeHeight;
        private int MinimumSizeWidth;
        private bool ShowCloseAlert = true;
        private bool ShowOKFinishButton = true;
        /// <summary>
        /// Per-grid and per-object settings tables, each keyed by table or variable name plus
        /// zero-based page. All of them are handed to the FormWizard constructor.
        /// </summary>
        private DataTable WizardObjectLocationSizeAnchor = new DataTable();
        private DataTable WizardTableCellColorProperties = new DataTable();
        private DataTable WizardTableColumnProperties = new DataTable();
        private DataTable WizardTableComboValues = new DataTable();
        private DataTable WizardTableProperties = new DataTable();
        private DataTable WizardTableReportProperties = new DataTable();
        private DataTable WizardTableRowColorProperties = new DataTable();
        private DataTable WizardTableStyles = new DataTable();
        /// <summary>
        /// Return code of the latest ShowWizard call. It is reset to empty when the call starts,
        /// set by UpdateStatus from the form's event, or set to Cancel when a running form cannot
        /// be reached.
        /// </summary>
        private string WizardStop = "";
        /// <summary>
        /// Assigned once by the first ShowWizard and never cleared in this class. Every later
        /// ShowWizard therefore takes the path that reuses the existing form.
        /// </summary>
        private Thread WizardThread;

        /// <summary>
        /// Ends the wizard from the caller's side by setting the form's ReturnCode to Finish and
        /// calling CloseForm on the form's own thread. If no form has been created, the null access
        /// throws inside the try and is ignored, as is any exception raised by the form.
        /// </summary>
        public void CloseWizard()
        {
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {
                    MyFormWizard.ReturnCode = "Finish";
                    MyFormWizard.CloseForm();
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the schema of every definition table the first time any registration method runs.
        /// Each block is guarded by a zero column count, so repeated calls add nothing. Rows are
        /// added with object arrays that map to these columns by position, so inserting or
        /// reordering a column would shift the meaning of every Rows.Add below. Shorter arrays
        /// leave the trailing columns DBNull.
        /// </summary>
        private void CheckTemporaryTables()
        {
            // Besides their named purposes, several columns carry other data for some types.
            // Filter holds the password character for TextBox, the item texts for ComboBox and
            // RadioButton, and the DPCC XML. Required holds ReturnComboText for ComboBox. For
            // Chart, Value holds the series field, LastUpdateRowIndex the chart type, Height the
            // ShowYValues flag and ViewName the X format.
            if (this.WizardVariablesAndTablesForShow.Columns.Count == 0)
            {
                this.WizardVariablesAndTablesForShow.Columns.Add("Objectype", typeof(string));
                this.WizardVariablesAndTablesForShow.Columns.Add("VariableName", typeof(string));
                this.WizardVariablesAndTablesForShow.Columns.Add("Propmpt", typeof(string));
                this.WizardVariablesAndTablesForShow.Columns.Add("IsTableName", typeof(bool));
                this.WizardVariablesAndTablesForShow.Columns.Add("PageNumber", typeof(int));
                this.WizardVariablesAndTablesForShow.Columns.Add("DefaultValue", typeof(string));
                this.WizardVariablesAndTablesForShow.Columns.Add("Filter", typeof(string));
                this.WizardVariablesAndTablesForShow.Columns.Add("Required", typeof(bool));
                this.WizardVariablesAndTablesForShow.Columns.Add("Value", typeof(string));
                this.WizardVariablesAndTablesForShow.Columns.Add("LastUpdateRowIndex", typeof(int));
                this.WizardVariablesAndTablesForShow.Columns.Add("LastUpdateColIndex", typeof(int));
                this.WizardVariablesAndTablesForShow.Columns.Add("LastUpdateGridRowIndex", typeof(int));
                this.WizardVariablesAndTablesForShow.Columns.Add("ValueDateTime", typeof(DateTime));
                this.WizardVariablesAndTablesForShow.Columns.Add("Height", typeof(int));
                this.WizardVariablesAndTablesForShow.Columns.Add("ViewName", typeof(string));
                this.WizardVariablesAndTablesForShow.Columns.Add("IDFieldName", typeof(string));
                this.WizardVariablesAndTablesForShow.Columns.Add("TextBoxFieldNames", typeof(string));
                this.WizardVariablesAndTablesForShow.Columns.Add("LableFieldNames", typeof(string));
                this.WizardVariablesAndTablesForShow.Columns.Add("QuickSearchFieldNames", typeof(string));
                this.WizardVariablesAndTablesForShow.Columns.Add("MacroForUpdate", typeof(string));
                this.WizardVariablesAndTablesForShow.Columns.Add("FieldsForORDER_BY", typeof(string));
            }
            // EventFields stores only the key columns, so for each control a row either exists or
            // does not.
            if (this.EventFields.Columns.Count == 0)
            {
                this.EventFields.Columns.Add("Objectype", typeof(string));
                this.EventFields.Columns.Add("VariableName", typeof(string));
                this.EventFields.Columns.Add("PageNumber", typeof(int));
            }
            // One row per table and page with the grid's toolbar and editing switches, written
            // once by TableProperties.
            if (this.WizardTableProperties.Columns.Count == 0)
            {
                this.WizardTableProperties.Columns.Add("TableName", typeof(string));
                this.WizardTableProperties.Columns.Add("PageNumber", typeof(int));
                this.WizardTableProperties.Columns.Add("EnableInsert", typeof(bool));
                this.WizardTableProperties.Columns.Add("EnableInsertChild", typeof(bool));
                this.WizardTableProperties.Columns.Add("EnableUndate", typeof(bool));
                this.WizardTableProperties.Columns.Add("EnableDelete", typeof(bool));
                this.WizardTableProperties.Columns.Add("EnableQuickSearch", typeof(bool));
                this.WizardTableProperties.Columns.Add("EnablePrint", typeof(bool));
                this.WizardTableProperties.Columns.Add("EnableFined", typeof(bool));
                this.WizardTableProperties.Columns.Add("EnableSort", typeof(bool));
                this.WizardTableProperties.Columns.Add("EnableStyle", typeof(bool));
                this.WizardTableProperties.Columns.Add("EnableExport", typeof(bool));
                this.WizardTableProperties.Columns.Add("CheckBoxFieldName", typeof(string));
                this.WizardTableProperties.Columns.Add("CheckOneRecord", typeof(bool));
                this.WizardTableProperties.Columns.Add("EnableImport", typeof(bool));
                this.WizardTableProperties.Columns.Add("ShowToolBar", typeof(bool));
                this.WizardTableProperties.Columns.Add("EnableFilter", typeof(bool));
            }
            // Per-column grid settings keyed by table, page and column. TableColumnProperties
            // overwrites an existing row.
            if (this.WizardTableColumnProperties.Columns.Count == 0)
            {
                this.WizardTableColumnProperties.Columns.Add("TableName", typeof(string));
                this.WizardTableColumnProperties.Columns.Add("PageNumber", typeof(int));
                this.WizardTableColumnProperties.Columns.Add("ColumnName", typeof(string));
                this.WizardTableColumnProperties.Columns.Add("IsAutoIncrement", typeof(bool));
                this.WizardTableColumnProperties.Columns.Add("RaiseEnterEvent", typeof(bool));
                this.WizardTableColumnProperties.Columns.Add("FieldUpdateType", typeof(int));
                this.WizardTableColumnProperties.Columns.Add("ColumnHeaderText", typeof(string));
                this.WizardTableColumnProperties.Columns.Add("ColumnValueIsRepeatable", typeof(bool));
                this.WizardTableColumnProperties.Columns.Add("HoldSelectedCellsUfterUpdate", typeof(bool));
                this.WizardTableColumnProperties.Columns.Add("HideColumn", typeof(bool));
                this.WizardTableColumnProperties.Columns.Add("ShowColumn", typeof(bool));
            }
            // Named grid styles per table and page. TableGridDefaultStyle adds a style only if
            // that name is not yet registered for the table and page.
            if (this.WizardTableStyles.Columns.Count == 0)
            {
                this.WizardTableStyles.Columns.Add("TableName", typeof(string));
                this.WizardTableStyles.Columns.Add("PageNumber", typeof(int));
                this.WizardTableStyles.Columns.Add("StyleName", typeof(string));
                this.WizardTableStyles.Columns.Add("Style", typeof(string));
            }
            // Shared by two methods that use the same table, page and column key.
            // TableColumnComboBoxValues fills the first four columns, and
            // TableColumnComboButtonValues fills all fourteen.
            if (this.WizardTableComboValues.Columns.Count == 0)
            {
                this.WizardTableComboValues.Columns.Add("TableName", typeof(string));
                this.WizardTableComboValues.Columns.Add("PageNumber", typeof(int));
                this.WizardTableComboValues.Columns.Add("ColumnName", typeof(string));
                this.WizardTableComboValues.Columns.Add("ComboValues", typeof(string));
                this.WizardTableComboValues.Columns.Add("WizardObjectName", typeof(string));
                this.WizardTableComboValues.Columns.Add("FilterForWizardObject", typeof(string));
                this.WizardTableComboValues.Columns.Add("ColumnNameForSaveIDValue", typeof(string));
                this.WizardTableComboValues.Columns.Add("MultySelectionAddsNewRows", typeof(bool));
                this.WizardTableComboValues.Columns.Add("RaiseButtonClickEvent", typeof(bool));
                this.WizardTableComboValues.Columns.Add("ViewName", typeof(string));
                this.WizardTableComboValues.Columns.Add("IDFieldName", typeof(string));
                this.WizardTableComboValues.Columns.Add("TextBoxFieldNames", typeof(string));
                this.WizardTableComboValues.Columns.Add("QuickSearchFieldNames", typeof(string));
                this.WizardTableComboValues.Columns.Add("MacroForUpdate", typeof(string));
            }
            // Colour settings per grid column, stored as strings and upserted by
            // TableColumnColorProperties.
            if (this.WizardTableCellColorProperties.Columns.Count == 0)
            {
                this.WizardTableCellColorProperties.Columns.Add("TableName", typeof(string));
                this.WizardTableCellColorProperties.Columns.Add("PageNumber", typeof(int));
                this.WizardTableCellColorProperties.Columns.Add("ColumnName", typeof(string));
                this.WizardTableCellColorProperties.Columns.Add("ColumnNameForForeColor", typeof(string));
                this.WizardTableCellColorProperties.Columns.Add("ColumnNameForBackColor", typeof(string));
                this.WizardTableCellColorProperties.Columns.Add("ColumnNameForSelectionForeColor", typeof(string));
                this.WizardTableCellColorProperties.Columns.Add("ColumnNameForSelectionBackColor", typeof(string));
            }
            // The same four colour settings, but for a whole table rather than one column, keyed
            // only by table and page.
            if (this.WizardTableRowColorProperties.Columns.Count == 0)
            {
                this.WizardTableRowColorProperties.Columns.Add("TableName", typeof(string));
                this.WizardTableRowColorProperties.Columns.Add("PageNumber", typeof(int));
                this.WizardTableRowColorProperties.Columns.Add("ColumnNameForForeColor", typeof(string));
                this.WizardTableRowColorProperties.Columns.Add("ColumnNameForBackColor", typeof(string));
                this.WizardTableRowColorProperties.Columns.Add("ColumnNameForSelectionForeColor", typeof(string));
                this.WizardTableRowColorProperties.Columns.Add("ColumnNameForSelectionBackColor", typeof(string));
            }
            // Header text, header comment and footer text per table and page, upserted by
            // TableReportProperties.
            if (this.WizardTableReportProperties.Columns.Count == 0)
            {
                this.WizardTableReportProperties.Columns.Add("TableName", typeof(string));
                this.WizardTableReportProperties.Columns.Add("PageNumber", typeof(int));
                this.WizardTableReportProperties.Columns.Add("HeaderText", typeof(string));
                this.WizardTableReportProperties.Columns.Add("HeaderComment", typeof(string));
                this.WizardTableReportProperties.Columns.Add("FooterText", typeof(string));
            }
            // Position, size and anchor flags per variable and page. ObjectLocationSizeAnchor
            // writes -1 for any size value left at its default.
            if (this.WizardObjectLocationSizeAnchor.Columns.Count == 0)
            {
                this.WizardObjectLocationSizeAnchor.Columns.Add("VariableName", typeof(string));
                this.WizardObjectLocationSizeAnchor.Columns.Add("PageNumber", typeof(int));
                this.WizardObjectLocationSizeAnchor.Columns.Add("x", typeof(int));
                this.WizardObjectLocationSizeAnchor.Columns.Add("y", typeof(int));
                this.WizardObjectLocationSizeAnchor.Columns.Add("Width", typeof(int));
                this.WizardObjectLocationSizeAnchor.Columns.Add("Height", typeof(int));
                this.WizardObjectLocationSizeAnchor.Columns.Add("Top", typeof(bool));
                this.WizardObjectLocationSizeAnchor.Columns.Add("Left", typeof(bool));
                this.WizardObjectLocationSizeAnchor.Columns.Add("Right", typeof(bool));
                this.WizardObjectLocationSizeAnchor.Columns.Add("Bottom", typeof(bool));
                this.WizardObjectLocationSizeAnchor.Columns.Add("None", typeof(bool));
            }
        }

        /// <summary>
        /// Each lookup helper builds a DataTable.Select expression by placing the keys between
        /// single quotes as they are, so a key containing a single quote makes the expression
        /// invalid and Select throws. PageNumber is already zero-based here and is compared as a
        /// quoted string, which DataTable converts to the int column type. Only Object is trimmed;
        /// VariableName must match exactly.
        /// </summary>
        private bool IsObjectAndFieldExistsInEventFields(string Object, string VariableName, int PageNumber)
        {
            DataRow[] rowArray = this.EventFields.Select("[Objectype]='" + Object.Trim() + "' AND [VariableName]='" + VariableName + "' AND [PageNumber]='" + PageNumber.ToString() + "'");
            return (rowArray.Length != 0);
        }

        /// <summary>
        /// Same test against the definition table. Registration methods use it so that the first
        /// registration of a type, name and page wins, and later calls with different arguments are
        /// ignored.
        /// </summary>
        private bool IsObjectAndFieldExistsInWizardVariables(string Object, string VariableName, int PageNumber)
        {
            DataRow[] rowArray = this.WizardVariablesAndTablesForShow.Select("[Objectype]='" + Object.Trim() + "' AND [VariableName]='" + VariableName + "' AND [PageNumber]='" + PageNumber.ToString() + "'");
            return (rowArray.Length != 0);
        }

        /// <summary>
        /// True if a TableProperties row exists for the trimmed table name and page.
        /// </summary>
        private bool IsObjectAndFieldExistsInWizardTableProperties(string TableName, int PageNumber)
        {
            DataRow[] rowArray = this.WizardTableProperties.Select("[TableName]='" + TableName.Trim() + "' AND [PageNumber]='" + PageNumber.ToString() + "'");
            return (rowArray.Length != 0);
        }

        /// <summary>
        /// Returns the matching rows rather than a bool, as do the next three helpers, so callers
        /// can either insert a new row or overwrite row [0].
        /// </summary>
        private DataRow[] IsObjectAndFieldExistsInWizardTableColumnProperties(string TableName, int PageNumber, string ColumnName)
        {
            return this.WizardTableColumnProperties.Select("[TableName]='" + TableName.Trim() + "' AND [PageNumber]='" + PageNumber.ToString() + "' AND [ColumnName]='" + ColumnName.Trim() + "'");
        }

        private DataRow[] IsObjectAndFieldExistsInWizardTableColumnColorProperties(string TableName, int PageNumber, string ColumnName)
        {
            return this.WizardTableCellColorProperties.Select("[TableName]='" + TableName.Trim() + "' AND [PageNumber]='" + PageNumber.ToString() + "' AND [ColumnName]='" + ColumnName.Trim() + "'");
        }

        private DataRow[] IsObjectAndFieldExistsInWizardTableRowColorProperties(string TableName, int PageNumber)
        {
            return this.WizardTableRowColorProperties.Select("[TableName]='" + TableName.Trim() + "' AND [PageNumber]='" + PageNumber.ToString() + "'");
        }

        private DataRow[] IsObjectAndFieldExistsIWizardTableReportProperties(string TableName, int PageNumber)
        {
            return this.WizardTableReportProperties.Select("[TableName]='" + TableName.Trim() + "' AND [PageNumber]='" + PageNumber.ToString() + "'");
        }

        /// <summary>
        /// The table name is trimmed, but the style name is compared exactly as given.
        /// </summary>
        private bool IsObjectAndFieldExistsInWizardTableStyles(string TableName, int PageNumber, string GridStyleName)
        {
            DataRow[] rowArray = this.WizardTableStyles.Select("[TableName]='" + TableName.Trim() + "' AND [PageNumber]='" + PageNumber.ToString() + "' AND [StyleName]='" + GridStyleName + "'");
            return (rowArray.Length != 0);
        }

        /// <summary>
        /// Keyed only by the trimmed variable name and the page, so there is one position row per
        /// variable and page whatever the control type.
        /// </summary>
        private bool IsObjectAndFieldExistsInWizardObjectLocation(string VariableName, int PageNumber)
        {
            DataRow[] rowArray = this.WizardObjectLocationSizeAnchor.Select("[VariableName]='" + VariableName.Trim() + "' AND [PageNumber]='" + PageNumber.ToString() + "'");
            return (rowArray.Length != 0);
        }

        /// <summary>
        /// Registers a lookup control of type Account; the lookup methods that follow, down to
        /// Vehicles, repeat these steps with their own type name. PageNumber is one-based for the
        /// caller and is stored minus one, so the default 1 becomes page 0. The returned
        /// DefaultValue is only the input echoed back; the user's choice appears later in the row's
        /// Value column and is read through GetVariableResult.
        /// </summary>
        public string Account(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "Account";
            // A second call with the same type, name and page adds nothing, so a changed prompt,
            // default or filter is not applied.
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                // Positional row: type, name, prompt, IsTableName false, zero-based page, default,
                // filter and Required. The columns after Required stay DBNull until the form
                // writes Value.
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            // Only controls registered with RaiseEnterEvent get an EventFields row. Registering
            // again with false does not remove an existing row.
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string Balances(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "Balances";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string Banks(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "Banks";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string CashFlowAccounts(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "CashFlowAccounts";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string CashflowCategories(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "CashflowCategories";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string Comments(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "Comments";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string City(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "City";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string CostCentre(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "CostCentre";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string CostCentreGroup(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "CostCentreGroup";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string CostUnit(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "CostUnit";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string Country(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "Country";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string Currency(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "Currency";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string DebitorCreditor(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "DebitorCreditor";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        /// <summary>
        /// Variant of the lookup pattern that takes and returns an integer ID. The ID is stored in
        /// the string DefaultValue column through ToString, so 0 is stored as "0" and returned as
        /// 0. Item, ItemsBalances, ItemGroup, Manufacturers and ManufacturingExecutionOrder work
        /// the same way.
        /// </summary>
        public int DebitorCreditorGroup(string VariableName, string Prompt, int PageNumber = 1, int DefaultOA_DebitorCreditorGroupIDValue = 0, string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "DebitorCreditorGroup";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultOA_DebitorCreditorGroupIDValue.ToString(), Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultOA_DebitorCreditorGroupIDValue;
        }

        public string Departments(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "Departments";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string Employee(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "Employee";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string EmployeeDepartment(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "EmployeeDepartment";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string Gender(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "Gender";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public int Item(string VariableName, string Prompt, int PageNumber = 1, int DefaultOA_ItemsIDValue = 0, string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "Item";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultOA_ItemsIDValue.ToString(), Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultOA_ItemsIDValue;
        }

        public int ItemsBalances(string VariableName, string Prompt, int PageNumber = 1, int DefaultOA_ItemsIDValue = 0, string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "ItemsBalances";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultOA_ItemsIDValue.ToString(), Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultOA_ItemsIDValue;
        }

        public int ItemGroup(string VariableName, string Prompt, int PageNumber = 1, int DefaultOA_ItemsIDValue = 0, string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "ItemGroup";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultOA_ItemsIDValue.ToString(), Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultOA_ItemsIDValue;
        }

        public int Manufacturers(string VariableName, string Prompt, int PageNumber = 1, int DefaultOA_ManufacturersIDValue = 0, string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "Manufacturers";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultOA_ManufacturersIDValue.ToString(), Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultOA_ManufacturersIDValue;
        }

        public int ManufacturingExecutionOrder(string VariableName, string Prompt, int PageNumber = 1, int DefaultOA_ManufacturingExecutionOrderIDValue = 0, string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "ManufacturingExecutionOrder";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultOA_ManufacturingExecutionOrderIDValue.ToString(), Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultOA_ManufacturingExecutionOrderIDValue;
        }

        public string Organization(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "Organization";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string Person(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "Person";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string StockUnits(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "StockUnits";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string TransactionTypes(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "TransactionTypes";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string Users(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "Users";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        public string Vehicles(string VariableName, string Prompt, int PageNumber = 1, string DefaultValue = "", string Filter = "", bool Required = false, bool RaiseEnterEvent = false)
        {
            CheckTemporaryTables();
            string objectype = "Vehicles";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, Filter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        /// <summary>
        /// Empty method; calling it changes no state.
        /// </summary>
        public void Separator0()
        {
        }

        /// <summary>
        /// Registers a data grid keyed by the type Table, the table name and the zero-based page.
        /// The row sets IsTableName to true and leaves DefaultValue and Filter null. Unlike the
        /// control methods, it has no enter-event option and returns nothing.
        /// </summary>
        public void Table(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string Prompt, [Optional, DefaultParameterValue(false)] bool Required)
        {
            CheckTemporaryTables();
            if (!this.IsObjectAndFieldExistsInWizardVariables("Table", TableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { "Table", TableName, Prompt, true, PageNumber - 1, null, null, Required });
            }
        }

        /// <summary>
        /// Stores the switches for a grid once per table and page, and a later call for the same
        /// key is ignored, so the first call's flags remain. Omitted flags take the defaults in the
        /// attributes: for example, EnableQuickSearch and ShowToolBar default to true, while
        /// EnableInsert and EnableFilter default to false.
        /// </summary>
        public void TableProperties(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue(false)] bool EnableInsert, [Optional, DefaultParameterValue(false)] bool EnableInsertChild, [Optional, DefaultParameterValue(false)] bool EnableUndate, [Optional, DefaultParameterValue(false)] bool EnableDelete, [Optional, DefaultParameterValue(true)] bool EnableQuickSearch, [Optional, DefaultParameterValue(true)] bool EnablePrint, [Optional, DefaultParameterValue(true)] bool EnableFined, [Optional, DefaultParameterValue(true)] bool EnableSort, [Optional, DefaultParameterValue(true)] bool EnableStyle, [Optional, DefaultParameterValue(true)] bool EnableExport, [Optional, DefaultParameterValue("")] string CheckBoxFieldName, [Optional, DefaultParameterValue(false)] bool CheckOneRecord, [Optional, DefaultParameterValue(false)] bool EnableImport, [Optional, DefaultParameterValue(true)] bool ShowToolBar, [Optional, DefaultParameterValue(false)] bool EnableFilter)
        {
            CheckTemporaryTables();
            if (!this.IsObjectAndFieldExistsInWizardTableProperties(TableName, PageNumber - 1))
            {
                this.WizardTableProperties.Rows.Add(new object[] { 
                    TableName, PageNumber - 1, EnableInsert, EnableInsertChild, EnableUndate, EnableDelete, EnableQuickSearch, EnablePrint, EnableFined, EnableSort, 
                    EnableStyle, EnableExport, CheckBoxFieldName, CheckOneRecord, EnableImport, ShowToolBar, EnableFilter
                 });
            }
        }

        /// <summary>
        /// Inserts or overwrites the settings of one grid column. On a repeat call every setting is
        /// replaced, including those left at their defaults, so a later call that sets only
        /// HideColumn to true also resets ColumnHeaderText to empty.
        /// </summary>
        public void TableColumnProperties(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string ColumnName, [Optional, DefaultParameterValue(false)] bool IsAutoIncrement, [Optional, DefaultParameterValue(false)] bool RaiseEnterEvent, [Optional, DefaultParameterValue(0)] int FieldUpdateType, [Optional, DefaultParameterValue("")] string ColumnHeaderText, [Optional, DefaultParameterValue(false)] bool ColumnValueIsRepeatable, [Optional, DefaultParameterValue(false)] bool HoldSelectedCellsUfterUpdate, [Optional, DefaultParameterValue(false)] bool HideColumn, [Optional, DefaultParameterValue(false)] bool ShowColumn)
        {
            CheckTemporaryTables();
            DataRow[] rowArray = this.IsObjectAndFieldExistsInWizardTableColumnProperties(TableName, PageNumber - 1, ColumnName);
            if (rowArray.Length == 0)
            {
                this.WizardTableColumnProperties.Rows.Add(new object[] { TableName, PageNumber - 1, ColumnName, IsAutoIncrement, RaiseEnterEvent, FieldUpdateType, ColumnHeaderText, ColumnValueIsRepeatable, HoldSelectedCellsUfterUpdate, HideColumn, ShowColumn });
            }
            else
            {
                rowArray[0]["IsAutoIncrement"] = IsAutoIncrement;
                rowArray[0]["RaiseEnterEvent"] = RaiseEnterEvent;
                rowArray[0]["FieldUpdateType"] = FieldUpdateType;
                rowArray[0]["ColumnHeaderText"] = ColumnHeaderText;
                rowArray[0]["ColumnValueIsRepeatable"] = ColumnValueIsRepeatable;
                rowArray[0]["HoldSelectedCellsUfterUpdate"] = HoldSelectedCellsUfterUpdate;
                rowArray[0]["HideColumn"] = HideColumn;
                rowArray[0]["ShowColumn"] = ShowColumn;
                // AcceptChanges marks every row of this table as unchanged, not just the edited
                // one.
                this.WizardTableColumnProperties.AcceptChanges();
            }
        }

        /// <summary>
        /// Upserts the four colour settings for one grid column. A repeat call replaces all four,
        /// so any that are omitted become empty strings.
        /// </summary>
        public void TableColumnColorProperties(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string ColumnName, [Optional, DefaultParameterValue("")] string ColumnNameForForeColor, [Optional, DefaultParameterValue("")] string ColumnNameForBackColor, [Optional, DefaultParameterValue("")] string ColumnNameForSelectionForeColor, [Optional, DefaultParameterValue("")] string ColumnNameForSelectionBackColor)
        {
            CheckTemporaryTables();
            DataRow[] rowArray = this.IsObjectAndFieldExistsInWizardTableColumnColorProperties(TableName, PageNumber - 1, ColumnName);
            if (rowArray.Length == 0)
            {
                this.WizardTableCellColorProperties.Rows.Add(new object[] { TableName, PageNumber - 1, ColumnName, ColumnNameForForeColor, ColumnNameForBackColor, ColumnNameForSelectionForeColor, ColumnNameForSelectionBackColor });
            }
            else
            {
                rowArray[0]["ColumnNameForForeColor"] = ColumnNameForForeColor;
                rowArray[0]["ColumnNameForBackColor"] = ColumnNameForBackColor;
                rowArray[0]["ColumnNameForSelectionForeColor"] = ColumnNameForSelectionForeColor;
                rowArray[0]["ColumnNameForSelectionBackColor"] = ColumnNameForSelectionBackColor;
                this.WizardTableCellColorProperties.AcceptChanges();
            }
        }

        /// <summary>
        /// Table-wide counterpart of TableColumnColorProperties, keyed only by table and page, and
        /// with the same replace-all behaviour on repeat calls.
        /// </summary>
        public void TableRowColorProperties(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string ColumnNameForForeColor, [Optional, DefaultParameterValue("")] string ColumnNameForBackColor, [Optional, DefaultParameterValue("")] string ColumnNameForSelectionForeColor, [Optional, DefaultParameterValue("")] string ColumnNameForSelectionBackColor)
        {
            CheckTemporaryTables();
            DataRow[] rowArray = this.IsObjectAndFieldExistsInWizardTableRowColorProperties(TableName, PageNumber - 1);
            if (rowArray.Length == 0)
            {
                this.WizardTableRowColorProperties.Rows.Add(new object[] { TableName, PageNumber - 1, ColumnNameForForeColor, ColumnNameForBackColor, ColumnNameForSelectionForeColor, ColumnNameForSelectionBackColor });
            }
            else
            {
                rowArray[0]["ColumnNameForForeColor"] = ColumnNameForForeColor;
                rowArray[0]["ColumnNameForBackColor"] = ColumnNameForBackColor;
                rowArray[0]["ColumnNameForSelectionForeColor"] = ColumnNameForSelectionForeColor;
                rowArray[0]["ColumnNameForSelectionBackColor"] = ColumnNameForSelectionBackColor;
                this.WizardTableRowColorProperties.AcceptChanges();
            }
        }

        /// <summary>
        /// Upserts the header text, header comment and footer text for a table and page. All three
        /// are replaced on a repeat call.
        /// </summary>
        public void TableReportProperties(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string HeaderText, [Optional, DefaultParameterValue("")] string HeaderComment, [Optional, DefaultParameterValue("")] string FooterText)
        {
            CheckTemporaryTables();
            DataRow[] rowArray = this.IsObjectAndFieldExistsIWizardTableReportProperties(TableName, PageNumber - 1);
            if (rowArray.Length == 0)
            {
                this.WizardTableReportProperties.Rows.Add(new object[] { TableName, PageNumber - 1, HeaderText, HeaderComment, FooterText });
            }
            else
            {
                rowArray[0]["HeaderText"] = HeaderText;
                rowArray[0]["HeaderComment"] = HeaderComment;
                rowArray[0]["FooterText"] = FooterText;
                this.WizardTableReportProperties.AcceptChanges();
            }
        }

        /// <summary>
        /// Upserts only ComboValues for a grid column. A new row leaves the ten button-related
        /// columns DBNull. On an existing row, for example one made by
        /// TableColumnComboButtonValues, only ComboValues changes and the other settings stay as
        /// they were.
        /// </summary>
        public void TableColumnComboBoxValues(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string ColumnName, [Optional, DefaultParameterValue("")] string ComboBoxValues)
        {
            CheckTemporaryTables();
            // Builds its own Select expression with the same quoting as the helpers, shifting
            // PageNumber to zero-based inline.
            DataRow[] rowArray = this.WizardTableComboValues.Select("[TableName]='" + TableName.Trim() + "' AND [PageNumber]='" + (PageNumber - 1).ToString() + "' AND [ColumnName]='" + ColumnName.Trim() + "'");
            if (rowArray.Length == 0)
            {
                this.WizardTableComboValues.Rows.Add(new object[] { TableName, PageNumber - 1, ColumnName, ComboBoxValues });
            }
            else
            {
                rowArray[0]["ComboValues"] = ComboBoxValues;
                this.WizardTableComboValues.AcceptChanges();
            }
        }

        /// <summary>
        /// Full version of the combo settings for a grid column. It inserts all fourteen columns,
        /// or on a repeat call overwrites every setting except the key.
        /// </summary>
        public void TableColumnComboButtonValues(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string ColumnName, [Optional, DefaultParameterValue("")] string ComboBoxValues, [Optional, DefaultParameterValue("")] string WizardObjectName, [Optional, DefaultParameterValue("")] string FilterForWizardObject, [Optional, DefaultParameterValue("")] string ColumnNameForSaveIDValue, [Optional, DefaultParameterValue(false)] bool MultySelectionAddsNewRows, [Optional, DefaultParameterValue(false)] bool RaiseButtonClickEvent, [Optional, DefaultParameterValue("")] string ViewName, [Optional, DefaultParameterValue("")] string IDFieldName, [Optional, DefaultParameterValue("")] string TextBoxFieldNames, [Optional, DefaultParameterValue("")] string QuickSearchFieldNames, [Optional, DefaultParameterValue("")] string MacroForUpdate)
        {
            CheckTemporaryTables();
            DataRow[] rowArray = this.WizardTableComboValues.Select("[TableName]='" + TableName.Trim() + "' AND [PageNumber]='" + (PageNumber - 1).ToString() + "' AND [ColumnName]='" + ColumnName.Trim() + "'");
            if (rowArray.Length == 0)
            {
                this.WizardTableComboValues.Rows.Add(new object[] { TableName, PageNumber - 1, ColumnName, ComboBoxValues, WizardObjectName, FilterForWizardObject, ColumnNameForSaveIDValue, MultySelectionAddsNewRows, RaiseButtonClickEvent, ViewName, IDFieldName, TextBoxFieldNames, QuickSearchFieldNames, MacroForUpdate });
            }
            else
            {
                rowArray[0]["ComboValues"] = ComboBoxValues;
                rowArray[0]["WizardObjectName"] = WizardObjectName;
                rowArray[0]["FilterForWizardObject"] = FilterForWizardObject;
                rowArray[0]["ColumnNameForSaveIDValue"] = ColumnNameForSaveIDValue;
                rowArray[0]["MultySelectionAddsNewRows"] = MultySelectionAddsNewRows;
                rowArray[0]["RaiseButtonClickEvent"] = RaiseButtonClickEvent;
                rowArray[0]["ViewName"] = ViewName;
                rowArray[0]["IDFieldName"] = IDFieldName;
                rowArray[0]["TextBoxFieldNames"] = TextBoxFieldNames;
                rowArray[0]["QuickSearchFieldNames"] = QuickSearchFieldNames;
                rowArray[0]["MacroForUpdate"] = MacroForUpdate;
                this.WizardTableComboValues.AcceptChanges();
            }
        }

        /// <summary>
        /// Registers a named style string for a grid, keyed by table, page and style name; the
        /// first registration of a name wins. When no name is given, the default name in the
        /// attribute is used.
        /// </summary>
        public void TableGridDefaultStyle(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("StyleDorvotro")] string GridDefaultStyleName, [Optional, DefaultParameterValue("")] string GridStyle)
        {
            CheckTemporaryTables();
            if (!this.IsObjectAndFieldExistsInWizardTableStyles(TableName, PageNumber - 1, GridDefaultStyleName))
            {
                this.WizardTableStyles.Rows.Add(new object[] { TableName, PageNumber - 1, GridDefaultStyleName, GridStyle });
            }
        }

        /// <summary>
        /// Runtime call that touches no definition table and passes PageNumber to the form
        /// unchanged, one-based as received. The work runs on the form's thread through Invoke,
        /// which blocks until it completes, and then brings the form to the front. If the form does
        /// not exist yet or the call throws, nothing happens and no error reaches the caller. The
        /// grid methods that follow use the same pattern.
        /// </summary>
        public void TableGridSetStyle(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("StyleDorvotro")] string GridStyleName)
        {
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {
                    MyFormWizard.TableGridSetStyle(PageNumber, TableName, GridStyleName);
                    MyFormWizard.Activate();
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Asks the form to clear the filter of the named grid on the given page.
        /// </summary>
        public void TableFilterErase(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber)
        {
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {
                    MyFormWizard.TableFilterErase(PageNumber, TableName);
                    MyFormWizard.Activate();
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Asks the form to refresh the named table and place it at the given grid row and column,
        /// recalculating statistics unless RecalculateStatistic is false.
        /// </summary>
        public void TableRefesh(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue(0)] int GridRowIndex, [Optional, DefaultParameterValue(0)] int ColumnIndex, [Optional, DefaultParameterValue(true)] bool RecalculateStatistic)
        {
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {
                    MyFormWizard.RefreshTable(PageNumber, TableName, GridRowIndex, ColumnIndex, RecalculateStatistic);
                    MyFormWizard.Activate();
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Asks the form to clear the contents of the named grid through ClearGridTable.
        /// </summary>
        public void GridClear(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber)
        {
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {
                    MyFormWizard.ClearGridTable(PageNumber, TableName);
                    MyFormWizard.Activate();
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Works like TableRefesh but calls the form's RefreshGrid and takes no statistics flag.
        /// </summary>
        public void GridRefresh(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue(0)] int GridRowIndex, [Optional, DefaultParameterValue(0)] int ColumnIndex)
        {
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {
                    MyFormWizard.RefreshGrid(PageNumber, TableName, GridRowIndex, ColumnIndex);
                    MyFormWizard.Activate();
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads a value from the form on the form's thread. The lambda writes the captured local,
        /// and because Invoke waits for the lambda to finish, the value is set before the method
        /// returns. If Invoke throws, the method returns 0, which a caller cannot tell apart from a
        /// real row index of 0.
        /// </summary>
        public int GridCurrentRowIndex(string VariableName, string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue(true)] bool GetLastUpdateRowIndex)
        {
            int GridRowCurrentIndex = 0;
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {                    
                    GridRowCurrentIndex = MyFormWizard.GridCurrentRowIndex(PageNumber, TableName, GetLastUpdateRowIndex);
                }));
            }
            catch
            {
            }
            return GridRowCurrentIndex;
        }

        /// <summary>
        /// Same as GridCurrentRowIndex, but it asks the form's TableCurrentRowIndex and also
        /// returns 0 on failure.
        /// </summary>
        public int TableCurrentRowIndex(string VariableName, string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue(true)] bool GetLastUpdateRowIndex)
        {
            int GridRowCurrentIndex = 0;
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {
                    GridRowCurrentIndex = MyFormWizard.TableCurrentRowIndex(PageNumber, TableName, GetLastUpdateRowIndex);
                }));
            }
            catch
            {
            }
            return GridRowCurrentIndex;
        }

        /// <summary>
        /// Column counterpart of the row queries; it returns 0 when the form cannot be reached.
        /// </summary>
        public int TableCurrentColumnIndex(string VariableName, string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue(true)] bool GetLastUpdateColumnIndex)
        {
            int GridColumnCurrentIndex = 0;
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {
                    GridColumnCurrentIndex = MyFormWizard.TableCurrentColumnIndex(PageNumber, TableName, GetLastUpdateColumnIndex);
                }));
            }
            catch
            {
            }
            return GridColumnCurrentIndex;
        }

        /// <summary>
        /// Returns a table with a single int column, SelectedRowIndex, which the form fills through
        /// a ref parameter. Because the lambda captures the local, whatever the form leaves in it,
        /// including a replacement table, is what the method returns. On failure, the empty
        /// one-column table is returned.
        /// </summary>
        public DataTable GetDataTableSelectedRows(string WizardTableName, [Optional, DefaultParameterValue(1)] int PageNumber)
        {
            DataTable GridSelectedRows = new DataTable();
            GridSelectedRows.Columns.Add("SelectedRowIndex", typeof(int));
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {
                    MyFormWizard.GetSelectedCells(PageNumber, WizardTableName, ref GridSelectedRows);
                }));
            }
            catch
            {
            }
            return GridSelectedRows;
        }

        /// <summary>
        /// Collects the IDs of the selected rows into a string that the form fills by ref. The
        /// string stays empty when the form cannot be reached, and its format is decided by the
        /// form.
        /// </summary>
        public string GetIDsBySelectedRows(string VariableName, string WizardTableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string pIDFieldName)
        {
            string IDs = "";
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {
                    MyFormWizard.GetIDsBySelectedRows(PageNumber, WizardTableName, ref IDs, pIDFieldName);
                }));
            }
            catch
            {
            }
            return IDs;
        }

        /// <summary>
        /// Moves the grid's current cell. The form receives both a column index and a column name,
        /// which default to 0 and to an empty string.
        /// </summary>
        public void SetGridCurrentCell(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue(0)] int GridRowIndex, [Optional, DefaultParameterValue(0)] int GridColumnIndex, [Optional, DefaultParameterValue("")] string GridColumnName)
        {
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {
                    MyFormWizard.SetCurrentCell(PageNumber, TableName, GridRowIndex, GridColumnIndex, GridColumnName);
                    MyFormWizard.Activate();
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Asks the form to select the grid rows whose IDFieldName values appear in the IDs string.
        /// </summary>
        public void SetGridCurrentCellsByID(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string IDs, [Optional, DefaultParameterValue(0)] int GridColumnIndex, [Optional, DefaultParameterValue("")] string IDFieldName)
        {
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {
                    MyFormWizard.SetGridCurrentCellsByID(PageNumber, TableName, IDs, GridColumnIndex, IDFieldName);
                    MyFormWizard.Activate();
                }));
            }
            catch
            {
            }
        }

        public void Separator1()
        {
        }

        /// <summary>
        /// Adds a text-only row with no duplicate check, so each call adds another message even for
        /// the same name and page. MessageHeight and FontSize are joined into DefaultValue; for
        /// example, the defaults 2 and 9 give "2,9". Filter, Required and the later columns stay
        /// DBNull, and the method always returns an empty string.
        /// </summary>
        public string Message(string Prompt, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue(2)] int MessageHeight, [Optional, DefaultParameterValue(9)] int FontSize, [Optional, DefaultParameterValue("")] string VariableName)
        {
            CheckTemporaryTables();
            string objectype = "Message";
            this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, MessageHeight.ToString() + "," + FontSize.ToString() });
            return "";
        }

        /// <summary>
        /// Registers a numeric input. The double default is stored in the string DefaultValue
        /// column through DataTable conversion, and Filter holds either the marker ShowCalculator
        /// or an empty string. The returned number is the default, not the user's entry.
        /// </summary>
        public double Amount(string VariableName, string Prompt, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue(0)] double DefaultValue, [Optional, DefaultParameterValue(false)] bool Required, [Optional, DefaultParameterValue(false)] bool RaiseEnterEvent, [Optional, DefaultParameterValue(true)] bool ShowCalculator)
        {
            CheckTemporaryTables();
            string objectype = "Amount";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, ShowCalculator ? "ShowCalculator" : "", Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        /// <summary>
        /// Registers a text input. Filter carries PasswordChar, and TextBoxHeight is stored in the
        /// Height column after five DBNull placeholders for Value through ValueDateTime; the
        /// default height of 0 is stored as 0.
        /// </summary>
        public string TextBox(string VariableName, string Prompt, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string DefaultValue, [Optional, DefaultParameterValue(false)] bool Required, [Optional, DefaultParameterValue(false)] bool RaiseEnterEvent, [Optional, DefaultParameterValue("")] string PasswordChar, [Optional, DefaultParameterValue(0)] int TextBoxHeight)
        {
            CheckTemporaryTables();
            string objectype = "TextBox";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, PasswordChar, Required, null, null, null, null, null, TextBoxHeight.ToString() });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        /// <summary>
        /// Registers a date input. A blank DefaultValue means the current moment. Otherwise the
        /// text is parsed by Convert.ToDateTime using the current culture, and text that cannot be
        /// parsed throws before anything is registered.
        /// </summary>
        public DateTime DateTimePicker(string VariableName, string Prompt, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue(false)] bool ShowTime, [Optional, DefaultParameterValue("")] string DefaultValue, [Optional, DefaultParameterValue(false)] bool RaiseEnterEvent)
        {
            CheckTemporaryTables();
            string objectype = "DateTimePicker";
            DateTime MinValue = DateTime.Now;
            if (DefaultValue.Trim() != "")
            {
                MinValue = Convert.ToDateTime(DefaultValue);
            }
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                // The date is stored three ways: as text in DefaultValue and in Value, and as a
                // DateTime in ValueDateTime, which GetVariableResult reads for this type. Filter
                // holds ShowTime as True or False, and Required is always true for this control.
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, MinValue.ToString(), ShowTime.ToString(), true, MinValue.ToString(), null, null, null, MinValue });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            try
            {
                return MinValue;
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Registers a button. Its RaiseEnterEvent defaults to true, unlike every other control, so
        /// a button gets an EventFields row unless the caller passes false. The method always
        /// returns true.
        /// </summary>
        public bool Button(string VariableName, string ButtonText, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue(true)] bool RaiseEnterEvent)
        {
            CheckTemporaryTables();
            string objectype = "Button";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, ButtonText, false, PageNumber - 1, "", "" });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return true;
        }

        /// <summary>
        /// Registers a check box. The bool default is stored in the string DefaultValue column as
        /// True or False, and GetVariableResult later parses Value with bool.Parse.
        /// </summary>
        public bool CheckBox(string VariableName, string Prompt, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue(false)] bool DefaultValue, [Optional, DefaultParameterValue(false)] bool RaiseEnterEvent)
        {
            CheckTemporaryTables();
            string objectype = "CheckBox";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, "" });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        /// <summary>
        /// Registers a radio group. DefaultValue is the selected option number, stored as text, and
        /// Filter holds the option texts as given, such as the default "First/Second". Required
        /// comes after the texts in the positional row.
        /// </summary>
        public int RadioButton(string VariableName, string Prompt, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("First/Second")] string RadioButtonsTexts, [Optional, DefaultParameterValue(1)] int DefaultValue, [Optional, DefaultParameterValue(false)] bool RaiseEnterEvent, [Optional, DefaultParameterValue(false)] bool Required)
        {
            CheckTemporaryTables();
            string objectype = "RadioButton";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, RadioButtonsTexts, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        /// <summary>
        /// Registers or updates a combo box. Unlike the other controls, a repeat call for the same
        /// name and page updates the existing row's default and item list instead of ignoring them,
        /// without calling AcceptChanges. The Required column receives ReturnComboText.
        /// </summary>
        public int ComboBox(string VariableName, string Prompt, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("First/Second")] string ComboBoxItems, [Optional, DefaultParameterValue(1)] int DefaultValue, [Optional, DefaultParameterValue(false)] bool RaiseEnterEvent, [Optional, DefaultParameterValue(false)] bool ReturnComboText)
        {
            CheckTemporaryTables();
            string objectype = "ComboBox";
            DataRow[] rowArray = this.WizardVariablesAndTablesForShow.Select("[Objectype]='" + objectype.Trim() + "' AND [VariableName]='" + VariableName + "' AND [PageNumber]='" + (PageNumber - 1).ToString() + "'");
            if (rowArray.Length == 0)
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue, ComboBoxItems, ReturnComboText });
            }
            else
            {
                rowArray[0]["DefaultValue"] = DefaultValue;
                rowArray[0]["Filter"] = ComboBoxItems;
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultValue;
        }

        /// <summary>
        /// Registers a lookup button bound to a view. The default ID goes to DefaultValue as text,
        /// followed by Filter, Required and six DBNull placeholders up to Height. The view name, ID
        /// field, text-box fields, label fields, quick-search fields, update macro and ORDER BY
        /// fields then fill the last seven columns in schema order.
        /// </summary>
        public int ComboButton(string VariableName, string Prompt, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string ViewName, [Optional, DefaultParameterValue("")] string IDFieldName, [Optional, DefaultParameterValue("")] string TextBoxFieldNames, [Optional, DefaultParameterValue("")] string LableFieldNames, [Optional, DefaultParameterValue("")] string QuickSearchFieldNames, [Optional, DefaultParameterValue(0)] int DefaultIDValue, [Optional, DefaultParameterValue("")] string Filter, [Optional, DefaultParameterValue("")] string MacroForUpdate, [Optional, DefaultParameterValue(false)] bool Required, [Optional, DefaultParameterValue(false)] bool RaiseEnterEvent, [Optional, DefaultParameterValue("")] string FieldsForORDER_BY)
        {
            CheckTemporaryTables();
            string objectype = "ComboButton";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultIDValue.ToString(), Filter, Required, null, null, null, null, null, null, ViewName, IDFieldName, TextBoxFieldNames, LableFieldNames, QuickSearchFieldNames, MacroForUpdate, FieldsForORDER_BY });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return DefaultIDValue;
        }

        /// <summary>
        /// Registers a progress bar, with no update on repeat calls and no event option.
        /// MaximumValue and Step are joined by a comma into DefaultValue, with ",0" appended when
        /// the progress text box is hidden, so the defaults give "100,1" and a hidden box gives
        /// "100,1,0". The method returns MaximumValue.
        /// </summary>
        public int ProgressBar(string VariableName, string Prompt, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue(100)] int MaximumValue, [Optional, DefaultParameterValue(1)] int Step, [Optional, DefaultParameterValue(true)] bool ShowProgressTextbox)
        {
            CheckTemporaryTables();
            string objectype = "ProgressBar";
            string DefaultValue = MaximumValue.ToString() + "," + Step.ToString() + (ShowProgressTextbox ? "" : ",0");
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, DefaultValue });
            }
            return MaximumValue;
        }

        /// <summary>
        /// Registers a DPCC control. BO_DPCC is created on first need and then reused. When a DPCC
        /// is passed, GetXML_FromDPCCstruct turns its Structure into XML that is stored in Filter;
        /// otherwise Filter is an empty string. The conversion happens only for a new row, and the
        /// method always returns an empty string.
        /// </summary>
        public string DPCC(string VariableName, string Prompt, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue(null)] DPCC pDPCC, [Optional, DefaultParameterValue(false)] bool RaiseEnterEvent)
        {
            CheckTemporaryTables();
            string objectype = "DPCC";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                string strDPCC = "";
                if (this.BO_DPCC == null)
                {
                    this.BO_DPCC = new DPCC();
                }
                if (pDPCC != null)
                {
                    strDPCC = this.BO_DPCC.GetXML_FromDPCCstruct(pDPCC.Structure);
                }
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, "", strDPCC });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return "";
        }

        /// <summary>
        /// Registers a chart over a table or, if one already exists for the name and page, updates
        /// it and asks the form to redraw it. The settings go into reused columns: the X field in
        /// DefaultValue, the Y field in Filter, the series field in Value, ChartType in
        /// LastUpdateRowIndex, ShowYValues as 1 or 0 in Height, and the X format in ViewName.
        /// </summary>
        public void Chart(string TableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string Prompt, [Optional, DefaultParameterValue(0)] int ChartType, [Optional, DefaultParameterValue("")] string TableFieldNameForChartSeries, [Optional, DefaultParameterValue("")] string TableFieldNameForXValueDataPoint, [Optional, DefaultParameterValue("")] string TableFieldNameForYValueDataPoint, [Optional, DefaultParameterValue("")] string XValueDataFormat, [Optional, DefaultParameterValue(false)] bool ShowYValues)
        {
            CheckTemporaryTables();
            int RealPageNumber = PageNumber - 1;
            DataRow[] rowArray = this.WizardVariablesAndTablesForShow.Select("[Objectype]='Chart' AND [VariableName]='" + TableName + "' AND [PageNumber]='" + RealPageNumber.ToString() + "'");
            if (rowArray.Length == 0)
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { "Chart", TableName, Prompt, true, RealPageNumber, TableFieldNameForXValueDataPoint, TableFieldNameForYValueDataPoint, false, TableFieldNameForChartSeries, ChartType, null, null, null, ShowYValues ? 1 : 0, XValueDataFormat });
            }
            else
            {
                // On update, an empty string or a ChartType of 0 keeps the stored value, so a call
                // can change just one setting.
                if (Prompt != "")
                {
                    rowArray[0]["Propmpt"] = Prompt;
                }
                if (TableFieldNameForXValueDataPoint != "")
                {
                    rowArray[0]["DefaultValue"] = TableFieldNameForXValueDataPoint;
                }
                if (TableFieldNameForYValueDataPoint != "")
                {
                    rowArray[0]["Filter"] = TableFieldNameForYValueDataPoint;
                }
                if (TableFieldNameForChartSeries != "")
                {
                    rowArray[0]["Value"] = TableFieldNameForChartSeries;
                }
                if (ChartType != 0)
                {
                    rowArray[0]["LastUpdateRowIndex"] = ChartType;
                }
                // ShowYValues has no keep option: Height is reset to 0 and set to 1 only when the
                // flag is true, so an update without ShowYValues turns it off.
                rowArray[0]["Height"] = 0;
                if (ShowYValues)
                {
                    rowArray[0]["Height"] = 1;
                }
                if (XValueDataFormat != "")
                {
                    rowArray[0]["ViewName"] = XValueDataFormat;
                }
                // Only the update branch redraws. The form receives the zero-based page, and any
                // error, including a missing form, is ignored.
                try
                {
                    this.MyFormWizard.Invoke(new MethodInvoker(() =>
                    {
                        MyFormWizard.RefreshChart(RealPageNumber, TableName);
                        MyFormWizard.Activate();
                    }));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Passes Interval, 5000 by default, to the form's SetTimer on the form's thread. Nothing
        /// happens if the form cannot be reached.
        /// </summary>
        public void Timer([Optional, DefaultParameterValue(5000)] int Interval)
        {
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {
                    MyFormWizard.SetTimer(Interval);
                    MyFormWizard.Activate();
                }));
            }
            catch
            {
            }
        }
        
        public void Separator2()
        {
        }

        /// <summary>
        /// Registers a file-open control: the initial path fills DefaultValue and the filter string
        /// fills Filter. It returns the initial path, and SaveFileDialog below does the same for
        /// saving.
        /// </summary>
        public string OpenFileDialog(string VariableName, string Prompt, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string InitialPathAndFileName, [Optional, DefaultParameterValue("")] string FileFilter, [Optional, DefaultParameterValue(false)] bool Required, [Optional, DefaultParameterValue(false)] bool RaiseEnterEvent)
        {
            CheckTemporaryTables();
            string objectype = "OpenFileDialog";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, InitialPathAndFileName, FileFilter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return InitialPathAndFileName;
        }

        public string SaveFileDialog(string VariableName, string Prompt, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string InitialPathAndFileName, [Optional, DefaultParameterValue("")] string FileFilter, [Optional, DefaultParameterValue(false)] bool Required, [Optional, DefaultParameterValue(false)] bool RaiseEnterEvent)
        {
            CheckTemporaryTables();
            string objectype = "SaveFileDialog";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, InitialPathAndFileName, FileFilter, Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return InitialPathAndFileName;
        }

        /// <summary>
        /// Folder counterpart of the file dialogs. InitialPath goes to DefaultValue with an empty
        /// Filter, and unlike the two file dialogs this method returns an empty string rather than
        /// the initial path.
        /// </summary>
        public string FolderBrowserDialog(string VariableName, string Prompt, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string InitialPath, [Optional, DefaultParameterValue(false)] bool Required, [Optional, DefaultParameterValue(false)] bool RaiseEnterEvent)
        {
            CheckTemporaryTables();
            string objectype = "FolderBrowserDialog";
            if (!this.IsObjectAndFieldExistsInWizardVariables(objectype, VariableName, PageNumber - 1))
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { objectype, VariableName, Prompt, false, PageNumber - 1, InitialPath, "", Required });
            }
            if (RaiseEnterEvent && !this.IsObjectAndFieldExistsInEventFields(objectype, VariableName, PageNumber - 1))
            {
                this.EventFields.Rows.Add(new object[] { objectype, VariableName, PageNumber - 1 });
            }
            return "";
        }

        public void Separator3()
        {
        }

        /// <summary>
        /// Returns the part of EventName from its last colon onward, with the colon included, or
        /// the whole name when there is no colon. For example, "Page1:Save" gives ":Save" and
        /// "Save" gives "Save". EventName must not be null.
        /// </summary>
        public string GetCPN(string EventName)
        {
            string CPN = EventName;
            int PointPosition = EventName.LastIndexOf(':');
            if (PointPosition != -1)
            {
                CPN = EventName.Substring(PointPosition);
            }
            return CPN;
        }

        /// <summary>
        /// Shows the wizard and blocks until the starter dialog closes. The first call stores the
        /// settings, starts WizardThread, which builds and runs the form, and shows the starter
        /// modally on the caller's thread. Later calls reuse the running form through
        /// InvoikeWizardFor. The result is WizardStop as set by UpdateStatus, or empty if no code
        /// arrived.
        /// </summary>
        public string ShowWizard(string pCurrentWizardPage, [Optional, DefaultParameterValue(true)] bool pCloseWizardAfterPressFinish, [Optional, DefaultParameterValue(500)] int pMinimumSizeWidth, [Optional, DefaultParameterValue(290)] int pMinimumSizeHeight, [Optional, DefaultParameterValue(true)] bool pShowWizardCloseAlert, [Optional, DefaultParameterValue(true)] bool pShowOKFinishButton)
        {
            this.CurrentWizardPage = pCurrentWizardPage;
            this.CloseWizardAfterPressFinish = pCloseWizardAfterPressFinish;
            this.MinimumSizeWidth = pMinimumSizeWidth;
            this.MinimumSizeHeight = pMinimumSizeHeight;
            this.ShowCloseAlert = pShowWizardCloseAlert;
            this.ShowOKFinishButton = pShowOKFinishButton;
            // Cleared so that a code left over from an earlier call cannot be returned by this
            // one.
            this.WizardStop = "";
            if (this.WizardThread == null)
            {
                this.WizardThread = new Thread(MyFormWizarding);
                // The form thread must use a single-threaded apartment, because Windows Forms and
                // the clipboard calls in MyFormWizarding require STA.
                this.WizardThread.SetApartmentState(ApartmentState.STA);
                this.WizardThread.Start();
                // The caller stays inside ShowDialog until the starter closes, while the form
                // thread builds and runs the wizard in parallel.
                this.MyFormWizardStarter.ShowDialog();
                return this.WizardStop;
            }
            bool WizardIsInvoked = false;
            // The form already exists, so the new settings and page are pushed into it. If the
            // form cannot be invoked, for example after it has been closed, the call ends at once
            // with Cancel and the starter is not shown.
            WizardIsInvoked = this.InvoikeWizardFor();
            if (!WizardIsInvoked)
            {
                this.WizardStop = "Cancel";
                return this.WizardStop;
            }
            this.MyFormWizardStarter.ShowDialog();
            return this.WizardStop;
        }

        /// <summary>
        /// Body of WizardThread. It builds the form once from the current settings and definition
        /// tables, passing the same DataTable instances, subscribes UpdateStatus, and runs the
        /// form's message loop.
        /// </summary>
        private void MyFormWizarding()
        {
            if (MyFormWizard == null)
            {
                MyFormWizard = new FormWizard(MacroName, ActiveDatabase, DORVOTRO_Interface, WizardVariablesAndTablesForShow, CurrentWizardPage, InputLangName, DS, EventFields, WizardTableProperties, WizardTableColumnProperties, BO_DPCC, MinimumSizeWidth, MinimumSizeHeight, WizardTableStyles, WizardTableComboValues, WizardTableCellColorProperties, WizardTableRowColorProperties, ShowCloseAlert, WizardTableReportProperties, WizardObjectLocationSizeAnchor, WizardDataSets, this.ShowOKFinishButton);
                MyFormWizard.CloseWizardAfterPressFinish = CloseWizardAfterPressFinish;
                MyFormWizard.OnUpdateStatus += UpdateStatus;
                // Application.Run returns only after the form closes, and the lines below then run
                // on this thread.
                Application.Run(MyFormWizard);
                MyFormWizard.Activate();
                // Writes back the clipboard text saved at Cancel or Finish. When that text is
                // empty, Clipboard.SetText throws and the catch absorbs it, so the clipboard is
                // left as it is.
                try
                {
                    Clipboard.SetText(ForSaveClipboartTest);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Closes the form whether or not it can be invoked. The first attempt runs on the form's
        /// thread, the second repeats the same steps directly on the calling thread, and exceptions
        /// from both are ignored. IsDirty is cleared before each Close, so Close runs with the
        /// tracker reporting no pending changes.
        /// </summary>
        public void KillThread()
        {
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {
                    MyFormWizard._dirtyTracker.IsDirty = false;
                    MyFormWizard.Close();
                }));
            }
            catch
            {
            }
            try
            {
                MyFormWizard._dirtyTracker.IsDirty = false;
                MyFormWizard.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the stored size, page and finish settings into the existing form on its thread,
        /// sets CurrentWizardPageFromVBS, switches to the page and activates the form. It returns
        /// false if Invoke throws, which covers a null or closed form as well as exceptions raised
        /// inside the lambda, since Invoke passes those on to the caller.
        /// </summary>
        private bool InvoikeWizardFor()
        {
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {
                    MyFormWizard.CloseWizardAfterPressFinish = this.CloseWizardAfterPressFinish;
                    MyFormWizard.MinimumSizeWidth = this.MinimumSizeWidth;
                    MyFormWizard.MinimumSizeHeight = this.MinimumSizeHeight;
                    MyFormWizard.CurrentWizardPage = this.CurrentWizardPage;
                    MyFormWizard.CurrentWizardPageFromVBS = true;
                    MyFormWizard.SetTabPage();
                    MyFormWizard.Activate();
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Handler for the form's OnUpdateStatus event. On Cancel or Finish it saves the clipboard
        /// text for MyFormWizarding to restore. For any code, including null, it stores the code in
        /// WizardStop and then, if the starter dialog is visible, invokes the starter's myDelegate
        /// on the starter's thread.
        /// </summary>
        private void UpdateStatus(object sender, ProgressEventArgs e)
        {
            string returnCode = e.ReturnCode;
            if (returnCode != null)
            {
                if (returnCode == "Cancel" || returnCode == "Finish")
                {
                    this.ForSaveClipboartTest = Clipboard.GetText();
                }
            }            
            // WizardStop is set before the starter is invoked, so the code is already in place for
            // ShowWizard to return once its ShowDialog ends.
            this.WizardStop = e.ReturnCode;
            if ((this.MyFormWizardStarter != null) && this.MyFormWizardStarter.Visible)
            {                
                try
                {                    
                    this.MyFormWizardStarter.Invoke(this.MyFormWizardStarter.myDelegate);
                }
                catch (Exception exc)
                {
                    // A failure to reach the starter is shown to the user in a message box, with
                    // the inner exception appended, and is not rethrown.
                    MessageBox.Show("Can not Invoke Wizard form! May be form is already closed." + exc.InnerException);
                }
            }           
        }

        public void Separator4()
        {
        }

        /// <summary>
        /// Returns the result for the first row whose VariableName matches, whatever its type,
        /// converted according to that row's Objectype; it returns null when no row matches. On the
        /// way it copies the row's Value into the matching Name row of DS.Tables[0], so DS must be
        /// set and must hold at least one table.
        /// </summary>
        public object GetVariableResult([Optional, DefaultParameterValue("")] string VariableName)
        {
            for (int i = 0; i < this.WizardVariablesAndTablesForShow.Rows.Count; i++)
            {
                if (WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString() == VariableName)
                {

                    // Only the first DS row with this Name is updated. If none matches, DS is left
                    // unchanged and the result is still returned.
                    foreach (DataRow drData in DS.Tables[0].Rows)
                    {
                        if (drData["Name"].ToString() == VariableName)
                        {
                            drData["Value"] = WizardVariablesAndTablesForShow.Rows[i]["Value"];
                            break;
                        }
                    }

                    switch (WizardVariablesAndTablesForShow.Rows[i]["Objectype"].ToString())
                    {
                        case "Amount":
                            // For Amount, DBNull or an empty string gives 0.0; otherwise the text
                            // is parsed by double.Parse under the current culture, so "12.5" gives
                            // 12.5 where the decimal separator is a point. Text that cannot be
                            // parsed throws.
                            if (DBNull.Value.Equals(WizardVariablesAndTablesForShow.Rows[i]["Value"]) || WizardVariablesAndTablesForShow.Rows[i]["Value"].ToString() == "")
                                return double.Parse("0");
                            else
                                return double.Parse(WizardVariablesAndTablesForShow.Rows[i]["Value"].ToString());

                        case "CheckBox":
                            // For CheckBox, DBNull or an empty string gives false. Otherwise
                            // bool.Parse accepts only true or false, ignoring case and surrounding
                            // white space, and throws for anything else.
                            if (DBNull.Value.Equals(WizardVariablesAndTablesForShow.Rows[i]["Value"]) || WizardVariablesAndTablesForShow.Rows[i]["Value"].ToString() == "")
                                return bool.Parse("false");
                            else
                                return bool.Parse(WizardVariablesAndTablesForShow.Rows[i]["Value"].ToString());

                        case "RadioButton":
                            // For RadioButton, DBNull or an empty string gives 0; otherwise the
                            // stored option number is parsed as an int.
                            if (DBNull.Value.Equals(WizardVariablesAndTablesForShow.Rows[i]["Value"]) || WizardVariablesAndTablesForShow.Rows[i]["Value"].ToString() == "")
                                return int.Parse("0");
                            else
                                return int.Parse(WizardVariablesAndTablesForShow.Rows[i]["Value"].ToString());

                        // DateTimePicker reads ValueDateTime instead of Value and converts its
                        // text back with Convert.ToDateTime. A DBNull there becomes an empty
                        // string, which Convert.ToDateTime cannot parse.
                        case "DateTimePicker":
                            return Convert.ToDateTime(WizardVariablesAndTablesForShow.Rows[i]["ValueDateTime"].ToString());
                        // Every other type returns Value as a string. DBNull becomes an empty
                        // string through ToString, so a control the user never touched returns "".
                        default:
                            return WizardVariablesAndTablesForShow.Rows[i]["Value"].ToString();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Stores Result in Value for every row with the given name, not only the first. For each
        /// such row it asks the form to show the value through SetValueToVarible, passing the row
        /// index and Items. A null Result is stored as an empty string but returned as null. Form
        /// errors are ignored, so the table is still updated when no form exists.
        /// </summary>
        public string SetVariableResult([Optional, DefaultParameterValue("")] string VariableName, [Optional, DefaultParameterValue("")] string Result, [Optional, DefaultParameterValue("")] string Items)
        {
            var lResult = "";
            if (Result != null)
            {
                lResult = Result;
            }
            for (int i = 0; i < this.WizardVariablesAndTablesForShow.Rows.Count; i++)
                if (WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString() == VariableName)
                {
                    WizardVariablesAndTablesForShow.Rows[i]["Value"] = lResult;
                    try
                    {
                        // The lambda captures the loop variable i. Because Invoke waits for the
                        // lambda to finish, it sees the index of the row that was just updated.
                        this.MyFormWizard.Invoke(new MethodInvoker(() => 
                        {
                            MyFormWizard.SetValueToVarible(i, lResult, Items);
                        }));
                    }
                    catch { }
                }
            return Result;
        }

        /// <summary>
        /// Shows or hides a control on the form, optionally moving the following controls up. It
        /// does nothing before the form exists, but unlike most runtime calls it has no try, so an
        /// Invoke failure reaches the caller.
        /// </summary>
        public void ShowObject([Optional, DefaultParameterValue("")] string VariableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue(true)] bool ShowObject, [Optional, DefaultParameterValue(false)] bool MoveNextObjectsUp)
        {
            if (MyFormWizard != null)
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() =>
                {
                    MyFormWizard.ShowObject(VariableName, PageNumber, ShowObject, MoveNextObjectsUp);
                }));
            }
        }

        /// <summary>
        /// Stores the position, size and anchor flags for a control once per variable and page; the
        /// first call wins. Sizes default to -1, and the anchors default to Top and Left.
        /// </summary>
        public void ObjectLocationSizeAnchor([Optional, DefaultParameterValue("")] string VariableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue(-1)] int x, [Optional, DefaultParameterValue(-1)] int y, [Optional, DefaultParameterValue(-1)] int Width, [Optional, DefaultParameterValue(-1)] int Height, [Optional, DefaultParameterValue(true)] bool Top, [Optional, DefaultParameterValue(true)] bool Left, [Optional, DefaultParameterValue(false)] bool Right, [Optional, DefaultParameterValue(false)] bool Bottom, [Optional, DefaultParameterValue(false)] bool None)
        {
            CheckTemporaryTables();
            if (!this.IsObjectAndFieldExistsInWizardObjectLocation(VariableName, PageNumber - 1))
            {
                this.WizardObjectLocationSizeAnchor.Rows.Add(new object[] { VariableName, PageNumber - 1, x, y, Width, Height, Top, Left, Right, Bottom, None });
            }
        }

        /// <summary>
        /// Adds or updates a RequiredValue row that holds ValueForCheck in Value, with Required set
        /// to true. It does not call CheckTemporaryTables, so the definition table must already
        /// have its columns from an earlier registration.
        /// </summary>
        public void RequiredValue([Optional, DefaultParameterValue("")] string VariableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string ValueForCheck)
        {
            int RealPageNumber = PageNumber - 1;
            // Here PageNumber is compared as an unquoted number. A row is updated only when
            // exactly one matches; with none or several matches, a new row is added.
            DataRow[] rowArray = this.WizardVariablesAndTablesForShow.Select("[Objectype]='RequiredValue' AND [VariableName]='" + VariableName + "' AND [PageNumber]=" + RealPageNumber.ToString());
            if (rowArray.Length == 1)
            {
                rowArray[0]["Value"] = ValueForCheck;
                this.WizardVariablesAndTablesForShow.AcceptChanges();
            }
            else
            {
                this.WizardVariablesAndTablesForShow.Rows.Add(new object[] { "RequiredValue", VariableName, "", false, RealPageNumber, "", "", true, ValueForCheck });
            }
        }

        /// <summary>
        /// Replaces Filter on the row with this name and page, whatever its type, but only when
        /// exactly one row matches; otherwise nothing changes. Like RequiredValue, it relies on the
        /// columns already existing.
        /// </summary>
        public void ChangeObjectFilter([Optional, DefaultParameterValue("")] string VariableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string Filter)
        {
            int RealPageNumber = PageNumber - 1;
            DataRow[] rowArray = this.WizardVariablesAndTablesForShow.Select("[VariableName]='" + VariableName + "' AND [PageNumber]=" + RealPageNumber.ToString());
            if (rowArray.Length == 1)
            {
                rowArray[0]["Filter"] = Filter;
                this.WizardVariablesAndTablesForShow.AcceptChanges();
            }
        }

        /// <summary>
        /// Changes a control's prompt first on the form, using the one-based page as received, and
        /// then in the definition table, using the zero-based page.
        /// </summary>
        public void ChangeObjectPrompt([Optional, DefaultParameterValue("")] string VariableName, [Optional, DefaultParameterValue(1)] int PageNumber, [Optional, DefaultParameterValue("")] string Prompt)
        {
            // This Invoke is not wrapped in a try, so if the form is null or the call throws, the
            // exception reaches the caller and the table below is not updated.
            MyFormWizard.Invoke(new MethodInvoker(() =>
            {
                MyFormWizard.ChangeObjectPrompt(VariableName, PageNumber, Prompt);
            }));
            int RealPageNumber = PageNumber - 1;
            DataRow[] rowArray = this.WizardVariablesAndTablesForShow.Select("[VariableName]='" + VariableName + "' AND [PageNumber]=" + RealPageNumber.ToString());
            if (rowArray.Length == 1)
            {
                rowArray[0]["Propmpt"] = Prompt;
                this.WizardVariablesAndTablesForShow.AcceptChanges();
            }
        }

        /// <summary>
        /// Asks the form to show or hide its wait display with the given message; any error is
        /// ignored.
        /// </summary>
        public void WaitForm([Optional, DefaultParameterValue(true)] bool Show, [Optional, DefaultParameterValue("")] string WaitMessage)
        {
            try
            {
                this.MyFormWizard.Invoke(new MethodInvoker(() => 
                { MyFormWizard.WaitForm(Show, WaitMessage); }));
            }
            catch { }
        }

        /// <summary>
        /// Runs the virtual overload with disposing set to true, then tells the runtime not to
        /// finalize this object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing, it clears and drops the listed tables, disposes the starter dialog and
        /// BO_DPCC, and leaves those fields null. The form and its thread are not touched, and
        /// because the tables are null afterwards, the instance cannot be used for registration
        /// again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (EventFields != null)
                {
                    EventFields.Clear();
                    EventFields = null;
                }
                if (WizardTableProperties != null)
                {
                    WizardTableProperties.Clear();
                    WizardTableProperties = null;
                }
                if (WizardTableColumnProperties != null)
                {
                    WizardTableColumnProperties.Clear();
                    WizardTableColumnProperties = null;
                }
                if (WizardTableStyles != null)
                {
                    WizardTableStyles.Clear();
                    WizardTableStyles = null;
                }
                if (WizardTableComboValues != null)
                {
                    WizardTableComboValues.Clear();
                    WizardTableComboValues = null;
                }
                if (WizardTableCellColorProperties != null)
                {
                    WizardTableCellColorProperties.Clear();
                    WizardTableCellColorProperties = null;
                }
                if (WizardTableRowColorProperties != null)
                {
                    WizardTableRowColorProperties.Clear();
                    WizardTableRowColorProperties = null;
                }
                if (WizardVariablesAndTablesForShow != null)
                {
                    WizardVariablesAndTablesForShow.Clear();
                    WizardVariablesAndTablesForShow = null;
                }
                if (MyFormWizardStarter != null)
                {
                    MyFormWizardStarter.Dispose();
                    MyFormWizardStarter = null;
                }
                if (BO_DPCC != null)
                {
                    BO_DPCC.Dispose();
                    BO_DPCC = null;
                }
            }
        }
    }
}
