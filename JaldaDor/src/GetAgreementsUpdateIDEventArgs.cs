using System;
namespace JaldaDor
{
/// <summary>
/// The event arguments passed back to the parent form when an agreement has been chosen for an update
/// </summary>

	public class GetAgreementsUpdateIDEventArgs : EventArgs 
	{

		/// <summary>
		/// The fields are set only in the constructor and exposed through get-only properties, so a
		/// handler cannot change the result the dialog reported.
		/// </summary>
		string _ID;
		bool _OKClicked;
		/// <summary>
		/// The shown code places no range check on the action code, so the parent form must handle
		/// any int it gets.
		/// </summary>
		int _UpdateAction;

		/// <summary>
		/// The constructor of the GetAgreementsUpdateIDEventArgs class, that passes the result of the update form
        /// </summary>
        /// <param name="UpdateAction">The Action to the Parent Form what shall be done on the Table</param>
		/// <param name="ID">The ID value of the row from the table that has been chosen for an update</param>
		/// <param name="OKClicked">The bool states if the user clicked the OK Button or not</param>
		public GetAgreementsUpdateIDEventArgs ( int	UpdateAction, string ID, bool OKClicked)
		{
			// The ID is stored as given, with no null or empty check, so check OKClicked before
			// relying on it.
			_ID = ID;			
			_OKClicked = OKClicked;
            _UpdateAction = UpdateAction;

		}
        /// <summary>
        /// Get the ID value of the chosen row
        /// </summary>
		public string IDValue
		{
			get {return _ID;}
		}	
		
		/// <summary>
		/// Indicates that the OK button was clicked
		/// </summary>
		public bool OKClicked
		{
			get {return _OKClicked; }
		}

        /// <summary>
        /// Indicates that Action that the Parent Form should take while returning from the UpdateDataForm
        /// </summary>
        public int UpdateAction
        {
            get { return _UpdateAction; }
        }
	}
}
