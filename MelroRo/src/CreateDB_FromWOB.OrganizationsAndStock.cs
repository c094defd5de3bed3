/*
 * Converts rows from source tables into the new database's organisation, item group, item and item
 * stock unit tables by building one SQL INSERT or UPDATE per row. Each fill method walks its
 * DataTable, updates the status bar with progress, and returns false as soon as ErrorAnalizer
 * reports a failure after a command. Fill_ORGANIZATION and Fill_STOCK record "sourcekey,newid"
 * strings in OrganizationList and FixedAssetsList. Fill_FixedAssetsAccounts looks items up in
 * FixedAssetsList, so it must run after Fill_STOCK. GetCityID shares the PrevousCity/PrevousCityID
 * cache and CityDT with Fill_ORGANIZATION. Both of those fill methods append "label,source
 * count,target count" lines to Stats.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace MelroRo
{
	public partial class CreateDB_FromWOB : IDisposable
	{
		/// <summary>
		/// Makes duplicate INDCODE values unique, then inserts every source row as an organisation
		/// with IsPerson 0. It records the POINT and position of each inserted row, and returns
		/// false on the first command error.
		/// </summary>
		private bool Fill_ORGANIZATION(DataTable SourceTD)
		{
			// Reloads CityDT from the new database and clears the city cache, so GetCityID cannot
			// match a name to an id from an earlier run.
			this.MyCity.ListFillData(this.NewDataBase, ref this.CityDT, 0, "", "", 0);
			this.PrevousCity = "";
			this.PrevousCityID = 0;
			int RowNumber = 1;
			long PercentStep = (long)SourceTD.Rows.Count / 100L;
			int InsertAttempts = 0;
			bool FirstInGroup = true;
			// Groups rows by INDCODE and keeps only groups with more than one row, which are the
			// duplicated codes.
			var source = from gr in SourceTD.AsEnumerable()
			group gr by gr["INDCODE"] into w
			where w.Count<DataRow>() > 1
			select w;
			
			// ToList builds all groups before the loop rewrites INDCODE, which is the grouping key
			// itself.
			foreach (var CodeGroup in source.ToList<IGrouping<object, DataRow>>())
			{
				FirstInGroup = true;
				foreach (DataRow GroupRow in CodeGroup)
				{
					// The first row of a group keeps its code. Each later row gets "_" and its
					// first column appended. For example, two rows with INDCODE "123" whose first
					// columns are 7 and 8 become "123" and "123_8". Several blank codes become
					// "_8" and similar, so those rows no longer fall back to POINT below.
					if (FirstInGroup)
					{
						FirstInGroup = false;
					}
					else
					{
						GroupRow["INDCODE"] = GroupRow["INDCODE"] + "_" + GroupRow[0];
					}
				}
			}
			int count = SourceTD.Rows.Count;
			foreach (DataRow dataRow in SourceTD.Rows)
			{
				// PercentStep is one percent of the row count, so the status bar updates about every 1%.
				// With fewer than 100 rows PercentStep is 0, and no progress is shown.
				if (PercentStep != 0L && (long)RowNumber % PercentStep == 0L)
				{
					this.MyDORVOTRO_Interface.SetStatusBarLabel(string.Concat(new object[]
					{
						"TOO -> OA_DebitorCreditor. ",
						this.MyDORVOTRO_Interface.TextualProgress(count, RowNumber, 20, ".", "|"),
						" ",
						count,
						"/",
						RowNumber.ToString()
					}));
				}
				RowNumber++;
				// A blank town gives city id 0, which is written as NULL in the insert.
				int cityID = this.GetCityID(dataRow["TO_TOWN"].ToString());
				// Inserted keeps the command's result. Code is INDCODE, or POINT wrapped in square
				// brackets when INDCODE is empty. Single quotes are doubled so each value stays
				// inside its SQL literal.
				bool Inserted = this.MyORIS_Tools.RunSQLCommand(string.Concat(new string[]
				{
					"INSERT INTO [OA_DebitorCreditor] (Code,Name,IsPerson,Address,Zip,OA_CityID)  VALUES (N'",
					(dataRow["INDCODE"].ToString() == "" ? "[" + dataRow["POINT"].ToString().Replace("'", "''") + "]" : dataRow["INDCODE"].ToString().Replace("'", "''")),
					"',N'",
					dataRow["TO_NAME"].ToString().Replace("'", "''"),
					"',0,N'",
					dataRow["TO_STRIT"].ToString().Replace("'", "''"),
					"','",
					dataRow["TO_INDEX"].ToString().Replace("'", "''"),
					"',",
					(cityID == 0) ? "NULL" : cityID.ToString(),
					")"
				}), this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);
				// ErrorAnalizer is checked after each insert, and a false result ends the whole
				// method.
				if (!this.ErrorAnalizer())
				{
					return false;
				}
				// InsertAttempts counts every insert attempt, whether or not it succeeded, and is recorded
				// as the organisation's position next to its POINT. This pairing stays in step
				// only while rows are inserted in this order into an empty table.
				InsertAttempts++;
				if (Inserted)
				{
					// The entry has the form "POINT,position" with POINT trimmed, for example
					// "A17,3".
					this.OrganizationList.Add(dataRow["POINT"].ToString().Trim() + "," + InsertAttempts.ToString());
				}
			}
			// Counts organisations now in the target so Stats can show source and target totals
			// side by side, for example "Organizations,120,118".
			int OrganizationsCount = this.MyORIS_Tools.GetIntValue(this.MyORIS_Tools.GetValue("SELECT COUNT (*) FROM [OA_DebitorCreditor] WHERE IsPerson = 0", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null));
			this.Stats.Add(string.Concat(new object[]
			{
				"Organizations,",
				SourceTD.Rows.Count,
				",",
				OrganizationsCount
			}));
			return true;
		}

		/// <summary>
		/// Returns 0 for a blank name. It returns the cached id when the name equals the previous
		/// call's name exactly. Otherwise it searches CityDT by Name, and if that fails it creates
		/// the city. The cache is updated on each non-blank path.
		/// </summary>
		private int GetCityID(string CityName)
		{
			if (CityName.Trim() == "")
			{
				return 0;
			}
			if (this.PrevousCity == CityName)
			{
				return this.PrevousCityID;
			}
			// Loads the city list on first use, when CityDT is null or has no columns.
			if (this.CityDT == null || this.CityDT.Columns.Count == 0)
			{
				this.MyCity.ListFillData(this.NewDataBase, ref this.CityDT, 0, "", "", 0);
			}
			// An empty city table skips the search and goes straight to creating the city.
			if (this.CityDT.Rows.Count != 0)
			{
				int CityRowIndex = this.MyORIS_Tools.FindInDataTable(this.CityDT, "Name", CityName, 0, false);
				if (CityRowIndex != -1)
				{
					this.PrevousCity = CityName;
					this.PrevousCityID = this.MyORIS_Tools.GetIntValue(this.CityDT.Rows[CityRowIndex]["OA_CityID"].ToString());
					return this.PrevousCityID;
				}
			}
			// Saves a new city through MyCity, then refetches CityDT so later calls find it. The
			// id returned is MyCity.ID as read after Update.
			this.MyCity.AddNew(this.NewDataBase);
			this.MyCity.Name = CityName;
			this.MyCity.Update();
			this.MyCity.ListFillData(this.NewDataBase, ref this.CityDT, 0, "", "", 0);
			this.PrevousCity = CityName;
			this.PrevousCityID = this.MyCity.ID;
			return this.MyCity.ID;
		}

		/// <summary>
		/// For each stock row, taken in POINTER order, resolves the ids of the item group, account,
		/// department, total-wear account and employee. It then updates the item that
		/// FixedAssetsList maps to this POINTER. Rows without a FixedAssetsList entry are skipped
		/// without any message.
		/// </summary>
		private bool Fill_FixedAssetsAccounts(DataTable SourceTD)
		{
			int RowNumber = 1;
			long PercentStep = (long)SourceTD.Rows.Count / 100L;
			int count = SourceTD.Rows.Count;
			DataRow[] SortedRows = SourceTD.Select("", "[POINTER]");
			for (int i = 0; i < SortedRows.Length; i++)
			{
				DataRow WOBFAA = SortedRows[i];
				if (PercentStep != 0L && (long)RowNumber % PercentStep == 0L)
				{
					this.MyDORVOTRO_Interface.SetStatusBarLabel(string.Concat(new object[]
					{
						"STOCK -> OA_Items. ",
						this.MyDORVOTRO_Interface.TextualProgress(count, RowNumber, 20, ".", "|"),
						" ",
						count,
						"/",
						RowNumber.ToString()
					}));
				}
				RowNumber++;
				// Each lookup matches a trimmed source value by name or account. An empty result
				// is written as NULL in the update below.
				string ItemGroupID = this.MyORIS_Tools.GetValue("SELECT OA_ItemGroupID FROM [OA_ItemGroup] WHERE Name = N'" + WOBFAA["STOCKTYPE"].ToString().Trim().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null);
				string AccountID = this.MyORIS_Tools.GetValue("SELECT OA_AccountsID FROM [OA_Accounts] WHERE Account = N'" + WOBFAA["ACCOUNT"].ToString().Trim().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null);
				string DebitorCreditorID = "";
				string DepartmentID = this.MyORIS_Tools.GetValue("SELECT OA_EmployeeDepartmentID FROM [OA_EmployeeDepartment] WHERE Name = N'" + WOBFAA["DEPARTMENT"].ToString().Trim().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null);
				string TotalWearAccountID = this.MyORIS_Tools.GetValue("SELECT OA_AccountsID FROM [OA_Accounts] WHERE Account = N'" + WOBFAA["ACCSumTsv"].ToString().Trim().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null);
				string ItemID = "";
				// EmployeeList entries are "key,id" strings. The part before the first comma is
				// compared with the trimmed USER, and the part after it becomes the
				// debitor/creditor id. FindIndex takes the first match.
				int EmployeeIndex = this.EmployeeList.FindIndex((string str) => str.Split(new char[]
				{
					','
				})[0] == WOBFAA["USER"].ToString().Trim());
				if (EmployeeIndex != -1)
				{
					DebitorCreditorID = this.EmployeeList[EmployeeIndex].Split(new char[]
					{
						','
					})[1];
				}
				// Finds the item id that Fill_STOCK stored for this POINTER. Without a match,
				// nothing is updated for the row.
				int FixedAssetIndex = this.FixedAssetsList.FindIndex((string str) => str.Split(new char[]
				{
					','
				})[0] == WOBFAA["POINTER"].ToString().Trim());
				if (FixedAssetIndex != -1)
				{
					ItemID = this.FixedAssetsList[FixedAssetIndex].Split(new char[]
					{
						','
					})[1];
					// Each id is written as a quoted literal or as NULL. ItemID goes unquoted into
					// the WHERE clause.
					this.MyORIS_Tools.RunSQLCommand(string.Concat(new string[]
					{
						"UPDATE [OA_Items] SET [OA_ItemGroupID] = ",
						(ItemGroupID == "") ? "NULL" : ("'" + ItemGroupID + "'"),
						",[OA_AccountsID] = ",
						(AccountID == "") ? "NULL" : ("'" + AccountID + "'"),
						",[OA_DebitorCreditorID] = ",
						(DebitorCreditorID == "") ? "NULL" : ("'" + DebitorCreditorID + "'"),
						",[OA_EmployeeDepartmentID] = ",
						(DepartmentID == "") ? "NULL" : ("'" + DepartmentID + "'"),
						",[TotalWearOA_AccountsID] = ",
						(TotalWearAccountID == "") ? "NULL" : ("'" + TotalWearAccountID + "'"),
						" WHERE OA_ItemsID = ",
						ItemID
					}), this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);
					if (!this.ErrorAnalizer())
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Inserts each STOCKTYPE value as a top-level leaf item group with ParentID 0 and Level 0.
		/// The status bar is updated on every row, not once per percent. Repeated STOCKTYPE values
		/// are not filtered here.
		/// </summary>
		private bool Fill_ITEMGROUP(DataTable SourceTD)
		{
			int RowNumber = 1;
			int count = SourceTD.Rows.Count;
			foreach (DataRow dataRow in SourceTD.Rows)
			{
				this.MyDORVOTRO_Interface.SetStatusBarLabel(string.Concat(new object[]
				{
					"STOCK_TP -> OA_ItemsGroup. ",
					this.MyDORVOTRO_Interface.TextualProgress(count, RowNumber, 20, ".", "|"),
					" ",
					count,
					"/",
					RowNumber.ToString()
				}));
				RowNumber++;
				this.MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_ItemGroup] (Name,ParentID,Level,Leaf)  VALUES (N'" + dataRow["STOCKTYPE"].ToString().Trim().Replace("'", "''") + "',0,0,'TRUE')", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);
				if (!this.ErrorAnalizer())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Inserts stock rows in POINTER order as ordinary items (AMORT_IND "0") or fixed assets
		/// (AMORT_IND "1"), keeping each OA_ItemsID equal to its POINTER. It creates missing item
		/// groups, adds related stock units, and records "POINTER,id" pairs in FixedAssetsList.
		/// </summary>
		private bool Fill_STOCK(DataTable SourceTD)
		{
			OA_BusinessObject.StockUnits treeStockUnits = new OA_BusinessObject.StockUnits();
			// ItemUnits is loaded once. It maps unit names to OA_StockUnitsID here and in
			// Fill_ItemRelatedUnits.
			this.ItemUnits = treeStockUnits.GetDataTable(this.NewDataBase, 0, "", "", 0);
			var dataRows = SourceTD.Select("", "[POINTER]");
			var ExpectedPointer = 0;
			var recordsPerIteration = SourceTD.Rows.Count / 100L;
			var totalCount = dataRows.Length;
			for (int i = 0; i < dataRows.Length; i++)
			{
				if (recordsPerIteration != 0L && (long)ExpectedPointer % recordsPerIteration == 0L)
				{
					this.MyDORVOTRO_Interface.SetStatusBarLabel(string.Concat(new object[]
					{
						"STOCK -> OA_Items. ",
						this.MyDORVOTRO_Interface.TextualProgress(totalCount, i + 1, 20, ".", "|"),
						" ",
						totalCount,
						"/",
						(i + 1).ToString()
					}));
				}
				ExpectedPointer++;
				var pointerNumber = this.MyORIS_Tools.GetIntValue(dataRows[i]["POINTER"].ToString());
				this.MyORIS_Tools.GetDoubleValue(this.MyORIS_Tools.GetValue("SELECT MAX(OA_ItemsID) FROM [OA_Items]", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null), 8);
				// This keeps OA_ItemsID equal to the source POINTER when pointers skip values. ExpectedPointer
				// holds the previous pointer plus one. If the next pointer is higher, the identity
				// seed is moved so the next insert receives that pointer. For example, after
				// pointer 5, ExpectedPointer is 6; a next pointer of 9 means the seed becomes 9 on Compact, or
				// is reseeded to 8 on SQL Server so the next value is 9. The rows must be sorted
				// by POINTER for this to work.
				if (ExpectedPointer < pointerNumber)
				{
					if (this.NewDataBase.isDBCompactEdition)
					{
						this.MyORIS_Tools.RunSQLCommand("ALTER TABLE OA_Items ALTER COLUMN OA_ItemsID IDENTITY (" + pointerNumber + ",1)", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);
						if (!this.ErrorAnalizer())
						{
							return false;
						}
					}
					else
					{
						this.MyORIS_Tools.RunSQLCommand("DBCC CHECKIDENT ('OA_Items', RESEED, " + (pointerNumber - 1) + ")", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);
						if (!this.ErrorAnalizer())
						{
							return false;
						}
					}
				}
				// ExpectedPointer tracks the pointer rather than the row position, so the progress check above
				// also counts in pointer values.
				ExpectedPointer = pointerNumber;
				// The base unit comes from VALUE. A unit name that is not in ItemUnits is written
				// as NULL.
				var index = this.MyORIS_Tools.FindInDataTable(this.ItemUnits, "Unit", dataRows[i]["VALUE"].ToString().Trim(), 0, false);
				var itemUnitId = (index == -1) ? "NULL" : this.ItemUnits.Rows[index]["OA_StockUnitsID"].ToString();
				// The cost centre from OA_Parameters is read on every row. Only the fixed asset
				// insert uses it.
				var currentCostCentreID = this.MyORIS_Tools.GetValue("SELECT OA_CostCentreID FROM [OA_Parameters]", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null);
				var ItemGroupID = this.MyORIS_Tools.GetValue("SELECT OA_ItemGroupID FROM [OA_ItemGroup] WHERE Name = N'" + dataRows[i]["STOCKTYPE"].ToString().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null);
				// A blank STOCKTYPE gives a NULL group. A name with no group creates one, and its
				// id is taken as MAX(OA_ItemGroupID), which assumes the new group received the
				// highest id.
				if (dataRows[i]["STOCKTYPE"].ToString() == "")
				{
					ItemGroupID = "NULL";
				}
				else if (ItemGroupID == "")
				{
					this.MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_ItemGroup] (Name,ParentID,Level,Leaf)  VALUES (N'" + dataRows[i]["STOCKTYPE"].ToString().Replace("'", "''") + "',0,0,'TRUE')", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);
					if (!this.ErrorAnalizer())
					{
						return false;
					}
					ItemGroupID = this.MyORIS_Tools.GetValue("SELECT MAX(OA_ItemGroupID) FROM [OA_ItemGroup]", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null);
				}
				string itemType = "0";
				// "0" inserts an ordinary item (ItemType 0) with few columns. "1" inserts a fixed
				// asset (ItemType 1) with the full column set.
				switch (dataRows[i]["AMORT_IND"].ToString())
				{
				case "0":
					itemType = "0";
					this.MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Items] (Code,Name,SalePrice,OA_StockUnitsID,OA_ItemGroupID,ItemType,WrittenOff,ClosedByDesintegration,ClosedByIntegration,FieldBoolean)  VALUES ('" + dataRows[i]["POINT"].ToString().Trim().Replace("'", "''") + "',N'" + dataRows[i]["NAME"].ToString().Trim().Replace("'", "''") + "','" + dataRows[i]["PRISE"].ToString().Trim().Replace("'", "''") + "'," + itemUnitId + "," + ItemGroupID + "," + itemType + ",'FALSE','FALSE','FALSE','FALSE')", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);
					if (!this.ErrorAnalizer())
					{
						return false;
					}
					break;
				case "1":
					itemType = "1";
					string ClosedByDesintegrationValue = "'FALSE'";
					string ClosedByIntegrationValue = "'FALSE'";
					// The closed flags are considered only when BREAKDATE holds a real date and
					// WriteOff is "0". MEMOFIELD is checked for the first marker phrase, then the
					// second, so at most one flag becomes TRUE.
					if (dataRows[i]["BREAKDATE"].ToString() != "" && dataRows[i]["BREAKDATE"].ToString() != "0-00-00 00:00:00" && dataRows[i]["WriteOff"].ToString() == "0")
					{
						if (dataRows[i]["MEMOFIELD"].ToString().IndexOf("დაიხურა დაშლის შედეგად") != -1)
						{
							ClosedByDesintegrationValue = "'TRUE'";
						}
						else if (dataRows[i]["MEMOFIELD"].ToString().IndexOf("დაიხურა გაერთიანების შედეგად") != -1)
						{
							ClosedByIntegrationValue = "'TRUE'";
						}
					}
					// An empty date or "0-00-00 00:00:00" becomes NULL; any other date is passed
					// as quoted text. WrittenOff is TRUE unless WriteOff is "0". The four ids
					// after TecDatas are NULL here and are set later by Fill_FixedAssetsAccounts.
					// DepreciationAccrueMethod is Method plus one, so Method 0 is stored as 1.
					this.MyORIS_Tools.RunSQLCommand(string.Concat(new string[]
					{
						"INSERT INTO [OA_Items] (Code,Name,SalePrice,OA_StockUnitsID,Quantity,Comment,InventoryNumber,ProductionDate,DateFunctioningBegan,CloseDate,BalanceCost,YearDepreciationCoefficient,ChargingMonthsQuantity,DepreciationCost,DepreciationAccrueAmount,TotalWear,BalanceCostRevaluationAmount,Transmetted,IncomeDate,LiquidationValue,ServiceLife,ProductionQuantityServiceLife,ProductionQuantityChargingPeriod,RemainedMonthsQuantityServiceLife,WrittenOff,VAT,ManufacturerNumber,TotalWearByPurchaseDocument,TechnicalDatas,OA_AccountsID,OA_DebitorCreditorID,OA_EmployeeDepartmentID,TotalWearOA_AccountsID,DepreciationAccrueMethod,OA_CostCentreID,OA_ItemGroupID,ItemType,ClosedByDesintegration,ClosedByIntegration,FieldBoolean)  VALUES ('",
						dataRows[i]["POINT"].ToString().Trim().Replace("'", "''"),
						"',N'",
						dataRows[i]["NAME"].ToString().Trim().Replace("'", "''"),
						"','",
						dataRows[i]["PRISE"].ToString().Trim().Replace("'", "''"),
						"',",
						itemUnitId,
						",'",
						dataRows[i]["QTY"].ToString().Trim().Replace("'", "''"),
						"',N'",
						dataRows[i]["MEMOFIELD"].ToString().Trim().Replace("'", "''"),
						"',N'",
						dataRows[i]["NUMBER"].ToString().Trim().Replace("'", "''"),
						"',",
						(dataRows[i]["MAKEDATE"].ToString() == "" || dataRows[i]["MAKEDATE"].ToString() == "0-00-00 00:00:00") ? "NULL," : ("'" + dataRows[i]["MAKEDATE"].ToString().Replace("'", "''") + "',"),
						(dataRows[i]["USEDATE"].ToString() == "" || dataRows[i]["USEDATE"].ToString() == "0-00-00 00:00:00") ? "NULL," : ("'" + dataRows[i]["USEDATE"].ToString().Replace("'", "''") + "',"),
						(dataRows[i]["BREAKDATE"].ToString() == "" || dataRows[i]["BREAKDATE"].ToString() == "0-00-00 00:00:00") ? "NULL," : ("'" + dataRows[i]["BREAKDATE"].ToString().Replace("'", "''") + "',"),
						"'",
						dataRows[i]["BALCOST"].ToString().Trim().Replace("'", "''"),
						"','",
						dataRows[i]["AMORTPROC"].ToString().Trim().Replace("'", "''"),
						"','",
						dataRows[i]["AMORTMONTH"].ToString().Trim().Replace("'", "''"),
						"','",
						dataRows[i]["CURRCOST"].ToString().Trim().Replace("'", "''"),
						"','",
						dataRows[i]["AMORTPRICE"].ToString().Trim().Replace("'", "''"),
						"','",
						dataRows[i]["SUMAMORT"].ToString().Trim().Replace("'", "''"),
						"','",
						dataRows[i]["OVERPRICE"].ToString().Trim().Replace("'", "''"),
						"',",
						(dataRows[i]["UserDate"].ToString() == "" || dataRows[i]["UserDate"].ToString() == "0-00-00 00:00:00") ? "NULL," : ("'" + dataRows[i]["UserDate"].ToString().Replace("'", "''") + "',"),
						(dataRows[i]["ComeDate"].ToString() == "" || dataRows[i]["ComeDate"].ToString() == "0-00-00 00:00:00") ? "NULL," : ("'" + dataRows[i]["ComeDate"].ToString().Replace("'", "''") + "',"),
						"'",
						dataRows[i]["LikvidCost"].ToString().Trim().Replace("'", "''"),
						"','",
						dataRows[i]["Servise"].ToString().Trim().Replace("'", "''"),
						"','",
						dataRows[i]["QtyProductPossible"].ToString().Trim().Replace("'", "''"),
						"','",
						dataRows[i]["QtyProductInPeriod"].ToString().Trim().Replace("'", "''"),
						"','",
						dataRows[i]["RestYearQty"].ToString().Trim().Replace("'", "''"),
						"',",
						(dataRows[i]["WriteOff"].ToString() == "0") ? "'FALSE'," : "'TRUE',",
						"'",
						dataRows[i]["VAT"].ToString().Trim().Replace("'", "''"),
						"',N'",
						dataRows[i]["ManufNumber"].ToString().Trim().Replace("'", "''"),
						"','",
						dataRows[i]["AmoByPurchaseDoc"].ToString().Trim().Replace("'", "''"),
						"',N'",
						dataRows[i]["TecDatas"].ToString().Trim().Replace("'", "''"),
						"',NULL,NULL,NULL,NULL,'",
						((this.MyORIS_Tools.GetIntValue(dataRows[i]["Method"].ToString().Trim()) + 1)).ToString(),
						"','",
						currentCostCentreID.Replace("'", "''"),
						"',",
						ItemGroupID,
						",",
						itemType,
						",",
						ClosedByDesintegrationValue,
						",",
						ClosedByIntegrationValue,
						",'FALSE')"
					}), this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);
					if (!this.ErrorAnalizer())
					{
						return false;
					}
					break;
				default:
					// Any other AMORT_IND (blank, for example) is neither kind: the row is skipped with
					// its pointer and units, and the next item still gets its own pointer as id.
					ExpectedPointer = pointerNumber - 1;
					continue;
				}
				// The new item's id is read as MAX(OA_ItemsID). This is correct only while each
				// insert gets the highest id, which the reseeding above preserves.
				int NewItemID = this.MyORIS_Tools.GetIntValue(this.MyORIS_Tools.GetValue("SELECT MAX(OA_ItemsID) FROM [OA_Items]", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null));
				this.FixedAssetsList.Add(dataRows[i]["POINTER"].ToString().Trim() + "," + NewItemID.ToString());
				// A duplicated related unit or a failed unit insert aborts the whole stock
				// conversion.
				if (!this.InsertRelatedStockUnits(NewItemID, dataRows[i]))
				{
					return false;
				}
			}
			// These lines compare the number of source rows with each AMORT_IND against the target
			// items with the matching ItemType.
			int ItemsCount = this.MyORIS_Tools.GetIntValue(this.MyORIS_Tools.GetValue("SELECT COUNT (*) FROM [OA_Items] WHERE ItemType = 0", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null));
			int FixedAssetsCount = this.MyORIS_Tools.GetIntValue(this.MyORIS_Tools.GetValue("SELECT COUNT (*) FROM [OA_Items] WHERE ItemType = 1", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null));
			this.Stats.Add(string.Concat(new object[]
			{
				"Items,",
				SourceTD.Select("AMORT_IND = '0'").Length,
				",",
				ItemsCount
			}));
			this.Stats.Add(string.Concat(new object[]
			{
				"Fixed assets,",
				SourceTD.Select("AMORT_IND = '1'").Length,
				",",
				FixedAssetsCount
			}));
			return true;
		}

		/// <summary>
		/// Rejects the row if its NEXT_VALUE slots repeat a unit, then inserts slots 1 to 10 in
		/// order. The &amp;&amp; chain stops at the first failing slot, and units already inserted
		/// for earlier slots remain.
		/// </summary>
		private bool InsertRelatedStockUnits(int OA_ItemsID, DataRow DRS)
		{
			if (this.CheckNext_ValueDuplication(DRS))
			{
				return false;
			}
			return this.Fill_ItemRelatedUnits("NEXT_VALUE1", "NEXT_QTY1", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE2", "NEXT_QTY2", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE3", "NEXT_QTY3", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE4", "NEXT_QTY4", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE5", "NEXT_QTY5", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE6", "NEXT_QTY6", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE7", "NEXT_QTY7", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE8", "NEXT_QTY8", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE9", "NEXT_QTY9", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE10", "NEXT_QTY10", OA_ItemsID, DRS);
		}

		/// <summary>
		/// Returns true when any unit repeats among the row's NEXT_VALUE slots, after logging a
		/// translated error that names the repeated units, the code and the name. The code is
		/// formatted for that message only: five digits when the first WOB_INI row has
		/// StockCode5Digit "1", otherwise four. For example, POINT "42" becomes "00042" or "0042".
		/// </summary>
		private bool CheckNext_ValueDuplication(DataRow DRS)
		{
			var datarow = this.WOB_DataSet.Tables["WOB_INI"].Rows[0];
			string PointCode = DRS["POINT"].ToString();
			if (datarow["StockCode5Digit"].ToString() == "1")
			{
				int PointNumber = this.MyORIS_Tools.GetIntValue(PointCode);
				PointCode = PointNumber.ToString("00000");
			}
			else
			{
				PointCode = this.MyORIS_Tools.GetIntValue(PointCode).ToString("0000");
			}
			var list = new List<string>();
			for (int i = 1; i < 11; i++)
			{
				// Slots that are blank or exactly "0" are left out; the "0" test uses the
				// untrimmed value.
				if (DRS["NEXT_VALUE" + i].ToString().Trim() != "" && DRS["NEXT_VALUE" + i].ToString() != "0")
				{
					list.Add(DRS["NEXT_VALUE" + i].ToString().Trim());
				}
			}
			// Lists each repeated unit once. For example, slots kg, box, kg give "kg".
			var source = from x in list
			group x by x into unitGroup
			where unitGroup.Count<string>() > 1
			select unitGroup.Key;
			string arg = string.Join(", ", source.ToArray<string>());
			// A list longer than its distinct values means at least one unit repeats.
			if (list.Count<string>() != list.Distinct<string>().Count<string>())
			{
				this.NewDataBase.ErrorAdd(-1, this.MyVELVETRO_Tools.TranslateString(string.Concat(new string[]
				{
					"<T>Duplicate stock unit(s) detected!</T> <T>Unit</T> [",
					arg,
					"] <T>Code</T> [",
					PointCode,
					"] <T>Name</T> [",
					DRS["Name"].ToString(),
					"]"
				}), this.MyDORVOTRO_Interface, "MelroRo"), "Please correct this type of error in OA 5 and launch convertor again.", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, "MelroRo", "CreateDB_FromWOB", "CheckNext_ValueDuplication", "MelroRo", 0);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Inserts one related unit for the item when the slot's value is not blank and its
		/// quantity is not "0". An unknown unit name is stored as NULL. The quantity fills both
		/// Measure and StockRegisterRate, and RelatedUnitQuantity is always 1.
		/// </summary>
		private bool Fill_ItemRelatedUnits(string NEXT_VALUE, string NEXT_QTY, int OA_ItemsID, DataRow DRS)
		{
			if (DRS[NEXT_VALUE].ToString().Trim() != "" && DRS[NEXT_QTY].ToString() != "0")
			{
				int index = this.MyORIS_Tools.FindInDataTable(this.ItemUnits, "Unit", DRS[NEXT_VALUE].ToString().Trim(), 0, false);
				string StockUnitID = (index == -1) ? "NULL" : this.ItemUnits.Rows[index]["OA_StockUnitsID"].ToString();
				this.MyORIS_Tools.RunSQLCommand(string.Concat(new string[]
				{
					"INSERT INTO [OA_ItemStockUnits] (OA_ItemsID,RelatedOA_StockUnitsID,Measure,StockRegisterRate,RelatedUnitQuantity)  VALUES (",
					OA_ItemsID.ToString(),
					",",
					StockUnitID,
					",'",
					DRS[NEXT_QTY].ToString().Replace("'", "''"),
					"','",
					DRS[NEXT_QTY].ToString().Replace("'", "''"),
					"',1)"
				}), this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);
				if (!this.ErrorAnalizer())
				{
					return false;
				}
			}
			return true;
		}
	}
}
