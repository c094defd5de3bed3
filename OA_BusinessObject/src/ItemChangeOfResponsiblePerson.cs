/*
 * Holds the state shared by the partial class for one record of an item's change of responsible
 * person. This includes the database handle, the DORVOTRO_Tools helper, the working tables, and
 * the flags that the responsible-person check fills before a save and reads after it. Dispose
 * drops the tables and disposes the helper.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GalmeBex;

namespace OA_BusinessObject
{
	[System.Runtime.InteropServices.ComVisibleAttribute(true)]
	public partial class ItemChangeOfResponsiblePerson : IDisposable
	{

		private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

		private DataBase ActiveDatabase;

		/// <summary>
		/// Written by RealCheckLastChangeOfResponsiblePerson before a save and read by
		/// RealChangeOfResponsiblePerso after it, so both must run within the same Update or
		/// Delete.
		/// </summary>
		private bool ForceChangeOfResponsiblePerson;
		private int OA_ItemResponsiblePersonID;
		private bool CheckLastChangeOfResponsiblePerson;
		private int LastResponsiblePersonID;
		private DateTime? LastTransmetted;

		private DataTable DataTable_ = new DataTable();
		private DataTable DataTableForCheckProps = new DataTable();



		public ActionTypeENUM UpdateAction;
		public string ViewName = "ViewOA_ItemChangeOfResponsiblePerson";
		public string TableName = "OA_ItemChangeOfResponsiblePerson";
		public string IDFieldName = "OA_ItemChangeOfResponsiblePersonID";

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing) {
				this.WorkingDataTableForList = null;
				this.WorkingDataTable = null;
				this.DataTableForCheckProps = null;
				this.DataTable_ = null;
				this.MyDORVOTRO_Tools.Dispose();
			}
		}
	}
}
