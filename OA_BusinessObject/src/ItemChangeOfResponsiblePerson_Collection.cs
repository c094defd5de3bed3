/*
 * Exposes the record's fields as properties. Setting a key or code looks the related row up in the
 * database and fills the matching read-only display fields from it. Each item or
 * responsible-person setter first resets its key to 0 and its codes to empty. It then queries by
 * numeric ID, or by a text value with single quotes doubled. On a miss it leaves those reset
 * values and logs an error through ActiveDatabase, unless the input was 0 or blank. The cost
 * centre pair works alike. Every setter needs ActiveDatabase, so Get, GetByID, AddNew or
 * ListFillData must run first.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;

namespace OA_BusinessObject
{
	public partial class ItemChangeOfResponsiblePerson : IDisposable
	{

		private int _ID;
		/// <summary>
		/// Read-only here; it is assigned by Get, GetByID and Delete, and after a save by Update
		/// from the saved row.
		/// </summary>
		public int ID {
			get { return this._ID; }
        }

        /// <summary>
        /// Not looked up; SetProperties copies it as-is into the Comment column.
        /// </summary>
        public string Comment;

		private int _OA_ItemsID;
		public int OA_ItemsID {
			get { return this._OA_ItemsID; }
			// Example: setting 42 when OA_Items has no row 42 leaves the ID at 0, with empty code
			// and inventory number, and logs an error; setting 0 clears the same fields without an
			// error.
			set {

				this._OA_ItemsID = 0;
				this._ItemCode = "";
				this._ItemType = 0;
				this._InventoryNumber = "";

				var TempData = new DataTable();
				MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_ItemsID],[Name],[Code],[InventoryNumber],[ItemType] FROM [OA_Items] WHERE [OA_ItemsID]=" + value, TempData, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				if ((TempData.Rows.Count > 0)) {
					this._OA_ItemsID = value;
					this._ItemCode = MyDORVOTRO_Tools.GetStringValue(TempData.Rows[0]["Code"].ToString());
					this._ItemType = MyDORVOTRO_Tools.GetIntValue(TempData.Rows[0]["ItemType"].ToString());
					this._InventoryNumber = MyDORVOTRO_Tools.GetStringValue(TempData.Rows[0]["InventoryNumber"].ToString());
					// Only the first returned row is used; the name comes from the same row as the
					// other item fields.
					this._ItemName = MyDORVOTRO_Tools.GetStringValue(TempData.Rows[0]["Name"].ToString());
				} else {
					if (value != 0) {
						ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_ItemsID]=" + value.ToString(), (MyDORVOTRO_Tools.ErrorCommand), ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
					}
				}
				TempData = null;

			}

		}

		private string _InventoryNumber;
		public string InventoryNumber {
			get { return this._InventoryNumber; }
			set {

				this._OA_ItemsID = 0;
				this._ItemCode = "";
				this._ItemType = 0;
				this._InventoryNumber = "";

				var TempData = new DataTable();
				// The value must not be null, since Replace is called on it after the reset lines
				// have already run; doubling quotes keeps the value inside one N'' literal.
				MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_ItemsID],[Name],[Code],[InventoryNumber],[ItemType] FROM [OA_Items] WHERE [InventoryNumber]=N'" + value.Replace("'", "''") + "'", TempData, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				if ((TempData.Rows.Count > 0)) {
					// Matching by inventory number also sets OA_ItemsID, so either setter selects
					// the same item; if several items share the number, the first returned row
					// wins.
					this._OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(TempData.Rows[0]["OA_ItemsID"].ToString());
					this._ItemCode = MyDORVOTRO_Tools.GetStringValue(TempData.Rows[0]["Code"].ToString());
					this._ItemType = MyDORVOTRO_Tools.GetIntValue(TempData.Rows[0]["ItemType"].ToString());
					this._InventoryNumber = value;
					this._ItemName = MyDORVOTRO_Tools.GetStringValue(TempData.Rows[0]["Name"].ToString());

				} else {
					// A blank or whitespace value counts as clearing the item, so no error is
					// logged for it.
					if (!string.IsNullOrWhiteSpace(value)) {
						ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "<T>Inventory number</T>=" + value.ToString(), (MyDORVOTRO_Tools.ErrorCommand), ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
					}
				}
				TempData = null;

			}

		}

		private string _ItemCode;
		/// <summary>
		/// Filled only by the OA_ItemsID and InventoryNumber setters or by GetProperties reading
		/// the view.
		/// </summary>
		public string ItemCode {
			get { return this._ItemCode; }
		}

		private int _ItemType;
		public int ItemType {
			get { return this._ItemType; }

		}

		private string _ItemName;
		public string ItemName {
			get { return this._ItemName; }
		}

		private int _OA_DebitorCreditorIDPrevious;
		public int OA_DebitorCreditorIDPrevious {
			get { return this._OA_DebitorCreditorIDPrevious; }
			set {
				this._OA_DebitorCreditorIDPrevious = 0;
				this._PreviousResponsiblePersonIdentityNumber = "";
				this._PreviousResponsiblePerson = "";

				var TempData = new DataTable();
				// The Code column of OA_DebitorCreditor is what this class exposes as the identity
				// number, and Name as the person.
				MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Name],[Code] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + value, TempData, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				if (TempData.Rows.Count > 0) {
					this._OA_DebitorCreditorIDPrevious = value;
					this._PreviousResponsiblePersonIdentityNumber = MyDORVOTRO_Tools.GetStringValue(TempData.Rows[0]["Code"].ToString());
					this._PreviousResponsiblePerson = MyDORVOTRO_Tools.GetStringValue(TempData.Rows[0]["Name"].ToString());
				} else {
					if (value != 0) {
						ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_ItemsID]=" + value.ToString(), (MyDORVOTRO_Tools.ErrorCommand), ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
					}
				}
				TempData = null;
			}
		}

		private string _PreviousResponsiblePersonIdentityNumber;
		public string PreviousResponsiblePersonIdentityNumber {
			get { return this._PreviousResponsiblePersonIdentityNumber; }

			set {
				this._OA_DebitorCreditorIDPrevious = 0;
				this._PreviousResponsiblePersonIdentityNumber = "";
				this._PreviousResponsiblePerson = "";

				var TempData = new DataTable();
				// Looking up by code also sets the numeric key, so OA_DebitorCreditorIDPrevious
				// and this property always describe the same row after a successful set.
				MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Name],[Code] FROM [OA_DebitorCreditor] WHERE [Code]=N'" + value.Replace("'", "''") + "'", TempData, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				if (TempData.Rows.Count > 0) {
					this._OA_DebitorCreditorIDPrevious = MyDORVOTRO_Tools.GetIntValue(TempData.Rows[0]["OA_DebitorCreditorID"].ToString());
					this._PreviousResponsiblePersonIdentityNumber = value;
					this._PreviousResponsiblePerson = MyDORVOTRO_Tools.GetStringValue(TempData.Rows[0]["Name"].ToString());

				} else {
					if (!string.IsNullOrWhiteSpace(value)) {
						ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "<T>Previous responsible person identity number</T>=" + value.ToString(), (MyDORVOTRO_Tools.ErrorCommand), ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
					}
				}
				TempData = null;
			}

		}

		private string _PreviousResponsiblePerson;
		public string PreviousResponsiblePerson {
			get { return this._PreviousResponsiblePerson; }

		}

		private int _OA_DebitorCreditorIDNext;
		/// <summary>
		/// Mirrors the previous-person pair; CheckProperties later rejects a record whose previous
		/// and next keys are equal.
		/// </summary>
		public int OA_DebitorCreditorIDNext {
			get { return this._OA_DebitorCreditorIDNext; }
			set {
				this._OA_DebitorCreditorIDNext = 0;
				this._NextResponsiblePersonIdentityNumber = "";
				this._NextResponsiblePerson = "";

				var TempData = new DataTable();
				MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Name],[Code] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + value, TempData, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				if ((TempData.Rows.Count > 0)) {
					this._OA_DebitorCreditorIDNext = value;
					this._NextResponsiblePersonIdentityNumber = MyDORVOTRO_Tools.GetStringValue(TempData.Rows[0]["Code"].ToString());
					this._NextResponsiblePerson = MyDORVOTRO_Tools.GetStringValue(TempData.Rows[0]["Name"].ToString());
				} else {
					if (value != 0) {
						ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_ItemsID]=" + value.ToString(), (MyDORVOTRO_Tools.ErrorCommand), ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
					}
				}
				TempData = null;
			}
		}

		private string _NextResponsiblePersonIdentityNumber;
		public string NextResponsiblePersonIdentityNumber {
			get { return this._NextResponsiblePersonIdentityNumber; }

			set {
				this._OA_DebitorCreditorIDNext = 0;
				this._NextResponsiblePersonIdentityNumber = "";
				this._NextResponsiblePerson = "";


				var TempData = new DataTable();
				MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Name],[Code] FROM [OA_DebitorCreditor] WHERE [Code]=N'" + value.Replace("'", "''") + "'", TempData, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				if ((TempData.Rows.Count > 0)) {
					this._OA_DebitorCreditorIDNext = MyDORVOTRO_Tools.GetIntValue(TempData.Rows[0]["OA_DebitorCreditorID"].ToString());
					this._NextResponsiblePersonIdentityNumber = value;
					this._NextResponsiblePerson = MyDORVOTRO_Tools.GetStringValue(TempData.Rows[0]["Name"].ToString());

				} else {
					if (!string.IsNullOrWhiteSpace(value)) {
						ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "<T>Next responsible person identity number</T>=" + value.ToString(), (MyDORVOTRO_Tools.ErrorCommand), ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
					}
				}
				TempData = null;
			}

		}

		private string _NextResponsiblePerson;
		public string NextResponsiblePerson {
			get { return this._NextResponsiblePerson; }

		}

		private int _OA_CostCentreID;
		public int OA_CostCentreID {
			get { return this._OA_CostCentreID; }
			set {
				// IDs below 1, including negatives, clear the pair without a query and without
				// logging an error.
				if ((value < 1)) {
					this._OA_CostCentreID = 0;
					this._CostCentreName = "";
				} else {
					var TempData = new DataTable();
					MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + value.ToString(), TempData, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
					if ((TempData.Rows.Count > 0)) {
						this._OA_CostCentreID = value;
						// The name is copied straight from the row, without GetStringValue.
						this._CostCentreName = TempData.Rows[0]["Name"].ToString();
					} else {
						this._OA_CostCentreID = 0;
						this._CostCentreName = "";
						// Inside this branch the value is at least 1, so a miss here always logs
						// an error.
						if (value != 0) {
							ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostCentreID]=" + value.ToString(), (MyDORVOTRO_Tools.ErrorCommand), ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
						}
					}
					TempData = null;
				}
			}
		}

		private string _CostCentreName;
		public string CostCentreName {
			get { return this._CostCentreName; }
			set {

				var TempData = new DataTable();
				MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID] FROM [OA_CostCentre] WHERE [Name]=N'" + value.Replace("'", "''") + "'", TempData, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				if ((TempData.Rows.Count > 0)) {
					this._OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(TempData.Rows[0]["OA_CostCentreID"].ToString());
					this._CostCentreName = value;
				} else {
					// Goes through the OA_CostCentreID property with 0, which takes its
					// value-below-1 branch and clears both fields without a query.
					OA_CostCentreID = 0;
					this._CostCentreName = "";
					if (!string.IsNullOrWhiteSpace(value)) {
						ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Cost centre</T>=[" + value + "]", (MyDORVOTRO_Tools.ErrorCommand), ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
					}
				}
				TempData = null;
			}
		}

		/// <summary>
		/// Defaults in ClearPublicVariables to the server's time, or the local clock on Compact
		/// Edition; it is the ordering key the responsible-person checks compare against.
		/// </summary>
		public DateTime Transmetted;
	}
}
