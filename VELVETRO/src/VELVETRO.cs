/*
 * Declares the shared types of the VELVETRO namespace: three enumerations for style categories,
 * export targets and column edit kinds, a long set of event delegates, and three interfaces that
 * each require one parameterless method. None of these types holds state or calls another. They
 * are contracts to implement, raise or switch on, so changing an enum's number changes the meaning
 * of every value already stored or compared.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

namespace VELVETRO
{
    /// <summary>
    /// None is 0, so a field of this type that is never assigned reads as None. The other six
    /// categories run from 1 to 6 without gaps, and the member name ProgaramableOperationPeriod
    /// must be matched exactly as spelled.
    /// </summary>
    public enum StyleTypeENUM
    {
        None = 0,
        GridStyle = 1,
        Filter = 2,
        Sort = 3,
        MenuAndTools = 4,
        ProgaramableOperationPeriod = 5,
        Group = 6
    }

    /// <summary>
    /// Each value is a distinct single bit, so values can be OR-ed together and tested bit by bit;
    /// for example, ExportTypeToExcell | ExportTypeToCSV is 2 + 8 = 10. No member is 0, so
    /// default(ExportTypeENUM) matches none of them. Because the enum has no Flags attribute,
    /// ToString on a combined value prints 10 rather than member names.
    /// </summary>
    public enum ExportTypeENUM
    {
        ExportTypeToExcell = 2,
        ExportTypeToXML = 4,
        ExportTypeToCSV = 8,
        ExportTypeToClipboard = 16,
        ExportTypeToTxt = 32
    }

    /// <summary>
    /// Editors are numbered in groups of ten, so related kinds share a tens digit: text box
    /// variants run from 10 to 12, combo variants from 20 to 22, numeric editors are 30 and 31, and
    /// one value each sits at 40 through 80. Auto (0) is the default value, and Disable is 1, below
    /// every editor group.
    /// </summary>
    public enum ColumnEditTypeENUM
    {
        Auto = 0,
        Disable = 1,
        TextBox = 10,
        TextBoxButton = 11,
        TextBoxButtonWithUpdate = 12,
        ComboBox = 20,
        ComboBoxWithTextBox = 21,
        ComboButton = 22,
        NumericBox = 30,
        NumericBoxWithoutCalculator = 31,
        DateTimePicker = 40,
        PeriodPicker = 50,
        CheckBox = 60,
        ImagePicker = 70,
        DocumentPicker = 80
    }
    /// <summary>
    /// Every delegate in this block has the standard event shape, an object sender plus one
    /// argument object, and returns nothing; only the argument type differs from one to the next.
    /// </summary>
    public delegate void AdditionalButtonReturnsValueEventHandler(object sender, AdditionalButtonReturnsValueArgs e);
    public delegate void AfterConstructFilterEventHandler(object sender, AfterConstructFilterArgs e);
    public delegate void AfterConstructSortEventHandler(object sender, AfterConstructSortArgs e);
    public delegate void AfterDeleteEventHandler(object sender, AfterDeleteArgs e);
    public delegate void AfterDragDropEventHandler(object sender, AfterDragDropArgs e);
    public delegate void AfterEscapeUpdateEventHandler(object sender, AfterEscapeUpdateArgs e);
    public delegate void AfterExpandCollapseEventHandler(object sender, AfterExpandCollapseArgs e);
    public delegate void AfterExportEventHandler(object sender, AfterExportArgs e);
    public delegate void AfterInsertEventHandler(object sender, AfterInsertArgs e);
    public delegate void AfterLoadStyleEventHandler(object sender, AfterLoadStyleArgs e);
    public delegate void AfterMoveRowEventHandler(object sender, AfterMoveRowArgs e);
    public delegate void AfterRefreshGridEventHandler(object sender, AfterRefreshGridArgs e);
    public delegate void AfterSetStyleEventHandler(object sender, AfterSetStyleArgs e);
    public delegate void AfterSortEventHandler(object sender, AfterSortArgs e);
    public delegate void AfterTreeCollapsAllEventHandler(object sender, AfterTreeCollapsAllArgs e);
    public delegate void AfterTreeExpandAllEventHandler(object sender, AfterTreeExpandAllArgs e);
    public delegate void AfterUpdateEventHandler(object sender, AfterUpdateArgs e);
    public delegate void BeforeCopyEventHandler(object sender, BeforeCopyArgs e);
    public delegate void BeforeDeleteEventHandler(object sender, BeforeDeleteArgs e);
    public delegate void BeforeDragDropEventHandler(object sender, BeforeDragDropArgs e);
    public delegate void BeforeExpandCollapseEventHandler(object sender, BeforeExpandCollapseArgs e);
    public delegate void BeforeExportEventHandler(object sender, BeforeExportArgs e);
    public delegate void BeforeFillStatisticsEventHandler(object sender, BeforeFillStatisticsArgs e);
    public delegate void BeforeFilterShowEventHandler(object sender, BeforeFilterShowArgs e);
    public delegate void BeforeFormRestoreLogEventHandler(object sender, BeforeFormRestoreLogArgs e);
    public delegate void BeforeImportEventHandler(object sender, BeforeImportArgs e);
    public delegate void BeforeInsertEventHandler(object sender, BeforeInsertArgs e);
    public delegate void BeforeLoadStyleEventHandler(object sender, BeforeLoadStyleArgs e);
    public delegate void BeforeMoveRowEventHandler(object sender, BeforeMoveRowArgs e);
    public delegate void BeforePasteEventHandler(object sender, BeforePasteArgs e);
    public delegate void BeforePrintEventHandler(object sender, BeforePrintArgs e);
    public delegate void BeforeRefreshGridEventHandler(object sender, BeforeRefreshGridArgs e);
    public delegate void BeforeRestoreLogEventHandler(object sender, BeforeRestoreLogArgs e);
    public delegate void BeforeShowAttachEventHandler(object sender, BeforeShowAttachArgs e);
    public delegate void BeforeShowLogEventHandler(object sender, BeforeShowLogArgs e);
    public delegate void BeforeStartDeleteEventHandler(object sender, BeforeStartDeleteArgs e);
    public delegate void BeforeStartExportEventHandler(object sender, BeforeStartExportArgs e);
    public delegate void BeforeStartUpdateEventHandler(object sender, BeforeStartUpdateArgs e);
    public delegate void BeforeUpdateEventHandler(object sender, BeforeUpdateArgs e);
    public delegate void CalculatorCloseEventHandler(object sender, CalculatorCloseArgs e);
    /// <summary>
    /// Argument type names end either in Args or, as here, in EventArgs, so search for both
    /// suffixes when locating the type a handler receives.
    /// </summary>
    public delegate void ComboBoxButtonEventHandler(object sender, ComboBoxButtonEventArgs e);
    public delegate void ComboButtonButtonEventHandler(object sender, ComboButtonButtonEventArgs e);
    public delegate void ComboButtonListChooseEventHandler(object sender, ComboButtonListChooseEventArgs e);
    public delegate void ComboButtonListNeededEventHandler(object sender, ComboButtonListNeededEventArgs e);
    public delegate void DrillDownButtonClickEventHandler(object sender, DrillDownButtonClickArgs e);

    public delegate void ExportToExcellEventHandler(object sender, ExportToExcellArgs e);
    public delegate void GetOptionsUpdateEventHandler(object sender, GetOptionsUpdateEventArgs e);
    public delegate void GetViewBrowsIDEventHandler(object sender, GetViewBrowsIDEventArgs e);
    public delegate void ImporFormOKClickEventHandler(object sender, ImporFormOKClickArgs e);
    public delegate void ImportOkClickedEventHandler(object sender, ImportOkClickedEventArgs e);
    public delegate void MisceleniousButtonClickEventHandler(object sender, MisceleniousButtonClickArgs e);
    public delegate void OUCButtonEventHandler(object sender, OUCButtonEventArgs e);
    public delegate void OUCCheckBoxEventHandler(object sender, OUCCheckBoxEventArgs e);
    public delegate void OUCCheckBoxPromptEventHandler(object sender, OUCCheckBoxPromptEventArgs e);
    public delegate void OUCComboBoxEventHandler(object sender, OUCComboBoxEventArgs e);
    public delegate void OUCComboBoxPromptEventHandler(object sender, OUCComboBoxPromptEventArgs e);
    public delegate void OUCComboButtonEventHandler(object sender, OUCComboButtonEventArgs e);
    public delegate void OUCDateTimePickerEventHandler(object sender, OUCDateTimePickerEventArgs e);
    public delegate void OUCDocumentPickerEventHandler(object sender, OUCDocumentPickerEventArgs e);

    public delegate void OUCNumericTextBoxEventHandler(object sender, OUCNumericTextBoxEventArgs e);
    public delegate void OUCRadioButtonPromptEventHandler(object sender, OUCRadioButtonPromptEventArgs e);
    public delegate void OUCSetChartXMLEventHandler(object sender, OUCSetChartXMLEventArgs e);
    public delegate void OUCTablePromptMarkUnmarkKeysEventHandler(object sender, OUCTablePromptMarkUnmarkKeysEventArgs e);
    public delegate void OUCTextBoxCaretEventHandler(object sender, OUCTextBoxCaretEventArgs e);
    public delegate void OUCTextBoxEventHandler(object sender, OUCTextBoxEventArgs e);
    public delegate void PeriodCloseEventHandler(object sender, PeriodCloseArgs e);
    public delegate void PeriodPickerEventHandler(object sender, PeriodPickerEventArgs e);
    public delegate void PeriodSplitCloseEventHandler(object sender, PeriodSplitCloseArgs e);
    /// <summary>
    /// The delegate name says Succeed while its argument type is QuickSearchSucceededArgs, so the
    /// two names differ by more than their suffix.
    /// </summary>
    public delegate void QuickSearchSucceedEventHandler(object sender, QuickSearchSucceededArgs e);
    public delegate void RecordMarkKeyDownEventHandler(object sender, RecordMarkKeyDownArgs e);
    public delegate void TextBoxButtonEventHandler(object sender, TextBoxButtonEventArgs e);
    public delegate void TextBoxButtonKeyPressEventHandler(object sender, TextBoxButtonKeyPressEventArgs e);
    /// <summary>
    /// An implementing class must supply a method named RefreshGridMDIForm; a caller can test any
    /// object for this interface and invoke the method without knowing its concrete type.
    /// </summary>
    public interface RefreshGridMDIForm
    {
        void RefreshGridMDIForm();
    }

    /// <summary>
    /// Requires one parameterless TranslateMDIForm method; unlike RefreshGridMDIForm, the interface
    /// name and the method name differ.
    /// </summary>
    public interface TranslateMDI
    {
        void TranslateMDIForm();
    }

    /// <summary>
    /// Requires DataTreeGridView, which takes no arguments and returns nothing, so any data it
    /// needs must come from the implementing object's own state.
    /// </summary>
    public interface TreeGridView
    {
        void DataTreeGridView();
    }
}
