using System;

namespace VELVETRO
{
    /// <summary>
    /// Raised by OUQuickSearch when a row holds the searched text; RowIndex -1 means no match.
    /// </summary>
    public class QuickSearchSucceededArgs : EventArgs
    {
        private int _RowIndex;
        private int _ColumnIndex;
        private string _FinedWhat;
        private bool _QuickSuearchIsContext;

        public QuickSearchSucceededArgs(int RowIndex, int ColumnIndex, string FinedWhat, bool QuickSuearchIsContext)
        {
            _RowIndex = RowIndex;
            _ColumnIndex = ColumnIndex;
            _FinedWhat = FinedWhat;
            _QuickSuearchIsContext = QuickSuearchIsContext;
        }
        public int RowIndex { get { return _RowIndex; } }
        public int ColumnIndex { get { return _ColumnIndex; } }
        public string FinedWhat { get { return _FinedWhat; } }
        public bool QuickSuearchIsContext { get { return _QuickSuearchIsContext; } }
    }

    /// <summary>
    /// Raised by FormOptions after its options are saved.
    /// </summary>
    public class GetOptionsUpdateEventArgs : EventArgs
    {
        private bool _OKClicked;

        public GetOptionsUpdateEventArgs(bool OKClicked)
        {
            _OKClicked = OKClicked;
        }
        public bool OKClicked { get { return _OKClicked; } }
    }

    /// <summary>
    /// Raised by the Period popup of OUCPeriodPicker with the chosen dates.
    /// </summary>
    public class PeriodCloseArgs : EventArgs
    {
        private DateTime _dateTimePicker1Value;
        private DateTime _dateTimePicker2Value;

        public PeriodCloseArgs(DateTime dateTimePicker1Value, DateTime dateTimePicker2Value)
        {
            _dateTimePicker1Value = dateTimePicker1Value;
            _dateTimePicker2Value = dateTimePicker2Value;
        }
        public DateTime dateTimePicker1Value { get { return _dateTimePicker1Value; } }
        public DateTime dateTimePicker2Value { get { return _dateTimePicker2Value; } }
    }

    /// <summary>
    /// Raised by the PeriodSplit popup of OUCPeriodPicker with the chosen split criteria.
    /// </summary>
    public class PeriodSplitCloseArgs : EventArgs
    {
        private string _ResultSplitCriteria;

        public PeriodSplitCloseArgs(string ResultSplitCriteria)
        {
            _ResultSplitCriteria = ResultSplitCriteria;
        }
        public string ResultSplitCriteria { get { return _ResultSplitCriteria; } }
    }
}
