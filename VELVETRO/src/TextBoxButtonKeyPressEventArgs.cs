/*
 * Describes a key press in a text box: the key as a string, the whole text, a cursor position,
 * caret X and Y coordinates, an int array named TermPositionX, and Shift, Alt and Ctrl flags.
 * Every member has a setter, so a handler can rewrite any of them, including the key and the text,
 * on the single instance it receives.
 */
using System;

namespace VELVETRO
{
    public class TextBoxButtonKeyPressEventArgs : EventArgs
    {
        private string _Char;
        private string _Text;
        private int _CursorPosition;
        private int _CaretPositionX;
        private int _CaretPositionY;
        /// <summary>
        /// Holds the caller's array by reference, so element changes made through TermPositionX are
        /// seen by every holder. A null or empty array is stored as given.
        /// </summary>
        private int[] _TermPositionX;
        private bool _PressShift;
        private bool _PressAlt;
        private bool _PressCtrl;

        /// <summary>
        /// Char is passed after the position values, although it is assigned first. The three
        /// modifier flags follow in Shift, Alt, Ctrl order, and being all bool they swap silently
        /// if a caller misorders them.
        /// </summary>
        public TextBoxButtonKeyPressEventArgs(

           string Text,
           int CursorPosition,
           int CaretPositionX,
           int CaretPositionY,
           int[] TermPositionX,
                      
            string Char,
            bool PressShift,
            bool PressAlt,
            bool PressCtrl
            )
        {
            _Char = Char;
            _Text = Text;
            _CursorPosition = CursorPosition;
            _CaretPositionX = CaretPositionX;
            _CaretPositionY = CaretPositionY;
          
            _TermPositionX = TermPositionX;
            _PressAlt = PressAlt;
            _PressShift = PressShift;
            _PressCtrl = PressCtrl;
        }

        public string Char
        {
            get
            {
                return _Char;
            }
            set
            {
                _Char = value;
            }
        }

        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
            }
        }

        public int CursorPosition
        {
            get
            {
                return _CursorPosition;
            }
            set
            {
                _CursorPosition = value;
            }
        }

        public int CaretPositionX
        {
            get
            {
                return _CaretPositionX;
            }
            set
            {
                _CaretPositionX = value;
            }
        }

        public int CaretPositionY
        {
            get
            {
                return _CaretPositionY;
            }
            set
            {
                _CaretPositionY = value;
            }
        }

        public int[] TermPositionX
        {
            get
            {
                return _TermPositionX;
            }
            set
            {
                _TermPositionX = value;
            }
        }

        public bool PressShift
        { 
            get
            {
                return _PressShift;
            }
            set
            {
                _PressShift = value;
            }
        }

        /// <summary>
        /// Reads and writes the Alt flag that the constructor sets from its PressAlt argument.
        /// </summary>
        public bool PressPressAlt
        {
            get
            {
                return _PressAlt;
            }
            set
            {
                _PressAlt = value;
            }
        }

        public bool PressCtrl
        {
            get
            {
                return _PressCtrl;
            }
            set
            {
                _PressCtrl = value;
            }
        }
    }
}
