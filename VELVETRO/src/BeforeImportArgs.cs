/*
 * Defines two import-related payloads. BeforeImportArgs carries Cancel, InsertImportedRecords,
 * ReplaceImportedRecords, ShowStandardImportPage and ShowMacroImportPage as writable flags beside
 * read-only WizardID and WizardTableID, so a handler can change any flag on the instance it
 * receives. ImporFormOKClickArgs is fully read-only and keeps the ExportTypeENUM value, file path,
 * table identifiers and insert flag exactly as given to its constructor.
 */
using System;

namespace VELVETRO
{
    public class BeforeImportArgs : EventArgs
    {
        private bool _cancel;
        /// <summary>
        /// InsertImportedRecords and ReplaceImportedRecords are separate fields, and nothing in
        /// this class keeps them exclusive. Both, or neither, may be true.
        /// </summary>
        private bool _InsertImportedRecords;
        private bool _ReplaceImportedRecords;
        private int _WizardID;
        private int _WizardTableID;
        private bool _ShowStandardImportPage;
        private bool _ShowMacroImportPage;

       
        /// <summary>
        /// WizardID and WizardTableID sit between the replace flag and the two page flags.
        /// Positional callers must keep this order, since adjacent bools swap without a compile
        /// error.
        /// </summary>
        public BeforeImportArgs(
            bool Cancel,
            bool InsertImportedRecords,
            bool ReplaceImportedRecords,
            int WizardID,
            int WizardTableID,
            bool ShowStandardImportPage,
            bool ShowMacroImportPage
            
            )
        {
            _cancel = Cancel;
            _InsertImportedRecords = InsertImportedRecords;
            _ReplaceImportedRecords = ReplaceImportedRecords;
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;
            _ShowStandardImportPage = ShowStandardImportPage;
            _ShowMacroImportPage = ShowMacroImportPage;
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

        public bool InsertImportedRecords
        {
            get
            {
                return _InsertImportedRecords;
            }
            set
            {
                _InsertImportedRecords = value;
            }
        }

        public bool ReplaceImportedRecords
        {
            get
            {
                return _ReplaceImportedRecords;
            }
            set
            {
                _ReplaceImportedRecords = value;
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

        public bool ShowStandardImportPage
        {
            get
            {
                return _ShowStandardImportPage;
            }
            set
            {
                _ShowStandardImportPage = value;
            }
        }

        public bool ShowMacroImportPage
        {
            get
            {
                return _ShowMacroImportPage;
            }
            set
            {
                _ShowMacroImportPage = value;
            }
        }

        
    }

    public class ImporFormOKClickArgs : EventArgs
    {
        /// <summary>
        /// The import type reuses ExportTypeENUM. The value is stored as passed, including an int
        /// cast to the enum that matches no named member.
        /// </summary>
        private ExportTypeENUM _ImportType;
        private string _ImportFilePathAndName;
        private int _WizardID;
        private int _WizardTableID;
        /// <summary>
        /// The true initializer runs before the constructor body, which then assigns the parameter.
        /// As a result, every constructed instance holds the caller's value.
        /// </summary>
        private bool _InsertImportedRecords = true;



        public ImporFormOKClickArgs(

            bool InsertImportedRecords,
            ExportTypeENUM ImportType,
            string ImportFilePathAndName,
            int WizardID,
            int WizardTableID

            )
        {
            _InsertImportedRecords = InsertImportedRecords;
            _ImportType = ImportType;
            _ImportFilePathAndName = ImportFilePathAndName;
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;
        }



        /// <summary>
        /// No property in this class has a setter, so once built the instance cannot change any of
        /// its values.
        /// </summary>
        public bool InsertImportedRecords
        {
            get
            {
                return _InsertImportedRecords;
            }
        }

        public ExportTypeENUM ImportType
        {
            get
            {
                return _ImportType;
            }
        }

        public string ImportFilePathAndName
        {
            get
            {
                return _ImportFilePathAndName;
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
