/*
 * Carries the data of one evaluator event: a cancel flag, the kind of evaluation, the script code
 * and tables, the error message and line, the return value, the transaction IDs and the macro
 * command. The constructor sets every value. Only Cancel and EvaluateType have setters, so these
 * two are the only values that can change after construction; everything else is read-only.
 */
using System;
namespace IxsaLor
{
	public class VBSEvaluateArgs : EventArgs
	{
        private bool _cancel;
        private EvaluateTypeENUM _EvaluateType;
        private string _VBSCode;
        private Tables _VBSTables;
        private string _ErrorMessage;
        private int _ErrorLine;
        private string _ReturnValue;
        private string _ReturnTransactionIDs;
        private string _MacroCodeCommand;
        /// <summary>
        /// Arguments are positional and map one to one onto the fields in the same order. Break,
        /// for example, passes false, EvaluateType_Break, "", null, "", 0, "", "", "".
        /// </summary>
        public VBSEvaluateArgs(bool Cancel, EvaluateTypeENUM EvaluateType, string VBSCode,Tables VBSTables,string ErrorMessage,int ErrorLine,string ReturnValue, string ReturnTransactionIDs, string MacroCodeCommand)
		{
            this._cancel = Cancel;
            this._EvaluateType = EvaluateType;
            this._VBSCode = VBSCode;
            this._VBSTables = VBSTables;
            this._ErrorMessage = ErrorMessage;
            this._ErrorLine = ErrorLine;
            this._ReturnValue = ReturnValue;
            this._ReturnTransactionIDs = ReturnTransactionIDs;
            this._MacroCodeCommand = MacroCodeCommand;
		}

        /// <summary>
        /// Writable, so code that receives these args can change the flag after the event is built.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return this._cancel;
            }
            set {
                this._cancel = value;
            }
        }
        /// <summary>
        /// Also writable after construction, unlike the remaining properties.
        /// </summary>
        public EvaluateTypeENUM EvaluateType
        {
            get
            {
                return this._EvaluateType;
            }
            set
            {
                this._EvaluateType = value;
            }
        }
        public string VBSCode
        {
            get
            {
                return this._VBSCode;
            }
        }
        /// <summary>
        /// Returns the table reference passed to the constructor, which may be null, as it is for a
        /// Break event.
        /// </summary>
        public Tables VBSTables
        {
            get
            {
                return this._VBSTables;
            }
        }
        public string ErrorMessage
        {
            get
            {
                return this._ErrorMessage;
            }
        }
        public int ErrorLine
        {
            get
            {
                return this._ErrorLine;
            }
        }
        public string ReturnValue
        {
            get
            {
                return this._ReturnValue;
            }
        }
        public string ReturnTransactionIDs
        {
            get
            {
                return this._ReturnTransactionIDs;
            }
        }
        public string MacroCodeCommand
        {
            get
            {
                return this._MacroCodeCommand;
            }
        }
	}
}
