/*
 * Carries an on/off flag and a caller number string as EventArgs; the constructor sets both once
 * and the properties only read them back.
 */
using System;

namespace VELVETRO
{
    public class CalculatorCloseArgs:EventArgs
    {
        private bool _FormClose;
        private string _CallerNumber;
        /// <summary>
        /// Both values are stored as given, with no checks, so a null CallerNumber stays null.
        /// </summary>
        public CalculatorCloseArgs(bool FormClose, string CallerNumber):base()
        {
            _FormClose = FormClose;
            _CallerNumber = CallerNumber;
        }
        public bool FormClose
        {
            get
            {
                return _FormClose;
            }
        }
        public string CallerNumber
        {
            get
            {
                return _CallerNumber;
            }
        }
    }
}
