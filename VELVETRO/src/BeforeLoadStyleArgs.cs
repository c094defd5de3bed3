/*
 * Groups several small payloads. BeforeLoadStyleArgs holds only a Cancel flag. AfterSetStyleArgs
 * holds a read-only IsStyleNew flag. AfterTreeCollapsAllArgs and AfterTreeExpandAllArgs are empty.
 * BeforePrintArgs holds a writable Cancel flag and writable header text, header comment and footer
 * text, plus read-only WizardID and WizardTableID.
 */
using System;

namespace VELVETRO
{
    public class BeforeLoadStyleArgs : EventArgs
    {
        private bool _cancel;
      

        public BeforeLoadStyleArgs(
            bool Cancel
           )
        {
            _cancel = Cancel;
        }

        public bool Cancel
        {
            get
            {
                return _cancel;
            }
            set
            {
                _cancel = value;
            }
        }

      
    }

    public class AfterSetStyleArgs : EventArgs
    {
        private bool _IsStyleNew;
        
        /// <summary>
        /// IsStyleNew defaults to true, so new AfterSetStyleArgs() yields IsStyleNew == true. An
        /// optional parameter's default is compiled into each call site, so changing it here
        /// reaches existing callers only when they are recompiled.
        /// </summary>
        public AfterSetStyleArgs(
            bool IsStyleNew = true
            )
        {
            _IsStyleNew = IsStyleNew;
        }  

        public bool IsStyleNew
        {
            get
            {
                return _IsStyleNew;
            }
        }
    }

    /// <summary>
    /// Adds no members to EventArgs. The type itself is the only information it carries, and the
    /// same holds for AfterTreeExpandAllArgs.
    /// </summary>
    public class AfterTreeCollapsAllArgs : EventArgs
    {
        public AfterTreeCollapsAllArgs(
            )
        {

        }  
    }

    public class AfterTreeExpandAllArgs : EventArgs
    {
        public AfterTreeExpandAllArgs(
            )
        {

        }
    }

    public class BeforePrintArgs : EventArgs
    {
        private bool _cancel;
        private string _PrintHeaderText;
        private string _PrintHeaderComment;
        private string _PrintFooterText;
        private int _WizardID;
        private int _WizardTableID;


        /// <summary>
        /// The three text values are stored unchecked, so null or empty strings pass through. Each
        /// can be replaced through its setter, while the two table identifiers cannot.
        /// </summary>
        public BeforePrintArgs(bool Cancel,
            string PrintHeaderText,
            string PrintHeaderComment,
            string PrintFooterText,          
            int WizardID,
            int WizardTableID
            )
      
        {
            _cancel = Cancel;
            _PrintHeaderText = PrintHeaderText;
            _PrintHeaderComment = PrintHeaderComment;
            _PrintFooterText = PrintFooterText;
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;

        }

        public bool Cancel
        {
            get
            {
                return _cancel;
            }
            set
            {
                _cancel = value;
            }
        }

        public string PrintHeaderText
        {
            get
            {
                return _PrintHeaderText;
            }
            set
            {
                _PrintHeaderText = value;
            }
        }

        public string PrintHeaderComment
        {
            get
            {
                return _PrintHeaderComment;
            }
            set
            {
                _PrintHeaderComment = value;
            }
        }

        public string PrintFooterText
        {
            get
            {
                return _PrintFooterText;
            }
            set
            {
                _PrintFooterText = value;
            }
        }    
       

        public int WizardID
        {
            get
            {
                return _WizardID;
            }
        }

        public int WizardTableID
        {
            get
            {
                return _WizardTableID;
            }
        }
        
    }
}
