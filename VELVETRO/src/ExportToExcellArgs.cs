/*
 * Event data holding a progress snapshot: start and finish flags, a current value against a
 * maximum, and label text. All are fixed by the constructor except Cancel and the label text,
 * which a handler can overwrite so that whoever holds the same instance sees the change.
 */
using System;

namespace VELVETRO
{
    public class ExportToExcellArgs : EventArgs
    {
        private bool _cancel;
        private bool _Start;
        private bool _Finish;
        private int _Value;
        private int _MaxVelue;
        private string _ProgressLabelText;

        /// <summary>
        /// MaxVelue comes before Value in the parameter list, so swapping the two int arguments
        /// still compiles.
        /// </summary>
        public ExportToExcellArgs(bool Cancel, bool Start, int MaxVelue, int Value, bool Finish, string ProgressLabelText)
        {
            _cancel = Cancel;
            _Start = Start;
            _Finish = Finish;
            _MaxVelue = MaxVelue;
            _Value = Value;
            _ProgressLabelText = ProgressLabelText;
        }

        /// <summary>
        /// This is the only flag with a setter.
        /// </summary>
        public bool Cancel
        {
            set
            {
                _cancel = value;
            }
            get
            {
                return _cancel;
            }
        }

        public bool Start
        {
            get
            {
                return _Start;
            }
        }

        public bool Finish
        {
            get
            {
                return _Finish;
            }
        }

        public int MaxVelue
        {
            get
            {
                return _MaxVelue;
            }
        }
        public int Value
        {
            get
            {
                return _Value;
            }
        }

        /// <summary>
        /// Reads and writes the constructor's ProgressLabelText value under a different name.
        /// </summary>
        public string MyFormProgressLabelText
        {
            set
            {
                _ProgressLabelText = value;
            }
            get
            {
                return _ProgressLabelText;
            }
        }
    }
}
