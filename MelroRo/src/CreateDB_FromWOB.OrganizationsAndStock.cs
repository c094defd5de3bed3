using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace MelroRo
{
	public partial class CreateDB_FromWOB : IDisposable
	{
		private bool Fill_ORGANIZATION(DataTable SourceTD)
		{
			// The city table is loaded once before the loop so that GetCityID can search it
			// without reloading for each row.
			this.MyCity.ListFillData(this.NewDataBase, ref this.CityDT, 0, "", "", 0);
			this.PrevousCity = "";
			this.PrevousCityID = 0;
			int num = 1;
			long num2 = (long)SourceTD.Rows.Count / 100L;
			int num3 = 0;
			bool flag = true;
			// Source rows that share an INDCODE are made unique before insertion. The first row of
			// each group keeps its code, and each later row gets "_" plus its first column
			// appended. For example, two rows coded "A12" whose first columns hold 3 and 7 become
			// "A12" and "A12_7".
			var source = from gr in SourceTD.AsEnumerable()
			group gr by gr["INDCODE"] into w
			where w.Count<DataRow>() > 1
			select w;
			
			foreach (var current in source.ToList<IGrouping<object, DataRow>>())
			{
				flag = true;
				foreach (DataRow current2 in current)
				{
					if (flag)
					{
						flag = false;
					}
					else
					{
						current2["INDCODE"] = current2["INDCODE"] + "_" + current2[0];
					}
				}
			}
			int count = SourceTD.Rows.Count;
			foreach (DataRow dataRow in SourceTD.Rows)
			{
				// num2 is one percent of the row count, so the status bar updates about every 1%.
				// With fewer than 100 rows num2 is 0, and no progress is shown.
				if (num2 != 0L && (long)num % num2 == 0L)
				{
					this.MyDORVOTRO_Interface.SetStatusBarLabel(string.Concat(new object[]
					{
						"TOO -> OA_DebitorCreditor. ",
						this.MyDORVOTRO_Interface.TextualProgress(count, num, 20, ".", "|"),
						" ",
						count,
						"/",
						num.ToString()
					}));
				}
				num++;
				int cityID = this.GetCityID(dataRow["TO_TOWN"].ToString());
				bool flag2 = this.MyORIS_Tools.RunSQLCommand(string.Concat(new string[]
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
				if (!this.ErrorAnalizer())
				{
					return false;
				}
				// num3 counts every insert attempt, whether or not it succeeded, and is recorded
				// as the organisation's position next to its POINT. This pairing stays in step
				// only while rows are inserted in this order into an empty table.
				num3++;
				if (flag2)
				{
					// Entries are stored as "point,position" for later comma-split lookups.
					this.OrganizationList.Add(dataRow["POINT"].ToString().Trim() + "," + num3.ToString());
				}
			}
			int intValue = this.MyORIS_Tools.GetIntValue(this.MyORIS_Tools.GetValue("SELECT COUNT (*) FROM [OA_DebitorCreditor] WHERE IsPerson = 0", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null));
			// Stats entries take the form "name,source rows,rows in the new database" so the two
			// counts can be compared.
			this.Stats.Add(string.Concat(new object[]
			{
				"Organizations,",
				SourceTD.Rows.Count,
				",",
				intValue
			}));
			return true;
		}

		/// <summary>
		/// This returns the OA_CityID for a town name and creates the city if it is missing. It
		/// returns 0 for a blank name.
		/// </summary>
		private int GetCityID(string CityName)
		{
			if (CityName.Trim() == "")
			{
				return 0;
			}
			// The last name looked up is cached, which saves a table search when consecutive rows
			// share a town. The comparison is exact, so names differing in spaces or case are
			// looked up again.
			if (this.PrevousCity == CityName)
			{
				return this.PrevousCityID;
			}
			// The city table is reloaded if it has not been filled yet.
			if (this.CityDT == null || this.CityDT.Columns.Count == 0)
			{
				this.MyCity.ListFillData(this.NewDataBase, ref this.CityDT, 0, "", "", 0);
			}
			if (this.CityDT.Rows.Count != 0)
			{
				int num = this.MyORIS_Tools.FindInDataTable(this.CityDT, "Name", CityName, 0, false);
				if (num != -1)
				{
					this.PrevousCity = CityName;
					this.PrevousCityID = this.MyORIS_Tools.GetIntValue(this.CityDT.Rows[num]["OA_CityID"].ToString());
					return this.PrevousCityID;
				}
			}
			// When the town is not found, a new city is added. The list is then reloaded so later
			// lookups find it.
			this.MyCity.AddNew(this.NewDataBase);
			this.MyCity.Name = CityName;
			this.MyCity.Update();
			this.MyCity.ListFillData(this.NewDataBase, ref this.CityDT, 0, "", "", 0);
			this.PrevousCity = CityName;
			this.PrevousCityID = this.MyCity.ID;
			return this.MyCity.ID;
		}

		private bool Fill_FixedAssetsAccounts(DataTable SourceTD)
		{
			int num = 1;
			long num2 = (long)SourceTD.Rows.Count / 100L;
			int count = SourceTD.Rows.Count;
			// Rows are sorted by POINTER so they are processed in the same order Fill_STOCK
			// inserted them.
			DataRow[] array = SourceTD.Select("", "[POINTER]");
			for (int i = 0; i < array.Length; i++)
			{
				DataRow WOBFAA = array[i];
				if (num2 != 0L && (long)num % num2 == 0L)
				{
					this.MyDORVOTRO_Interface.SetStatusBarLabel(string.Concat(new object[]
					{
						"STOCK -> OA_Items. ",
						this.MyDORVOTRO_Interface.TextualProgress(count, num, 20, ".", "|"),
						" ",
						count,
						"/",
						num.ToString()
					}));
				}
				num++;
				// Each lookup returns an empty string when nothing matches, and that becomes NULL
				// in the UPDATE below.
				string value = this.MyORIS_Tools.GetValue("SELECT OA_ItemGroupID FROM [OA_ItemGroup] WHERE Name = N'" + WOBFAA["STOCKTYPE"].ToString().Trim().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null);
				string value2 = this.MyORIS_Tools.GetValue("SELECT OA_AccountsID FROM [OA_Accounts] WHERE Account = N'" + WOBFAA["ACCOUNT"].ToString().Trim().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null);
				string text = "";
				string value3 = this.MyORIS_Tools.GetValue("SELECT OA_EmployeeDepartmentID FROM [OA_EmployeeDepartment] WHERE Name = N'" + WOBFAA["DEPARTMENT"].ToString().Trim().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null);
				string value4 = this.MyORIS_Tools.GetValue("SELECT OA_AccountsID FROM [OA_Accounts] WHERE Account = N'" + WOBFAA["ACCSumTsv"].ToString().Trim().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null);
				string text2 = "";
				// EmployeeList entries are "code,id". The row's USER is matched against the code
				// part.
				int num3 = this.EmployeeList.FindIndex((string str) => str.Split(new char[]
				{
					','
				})[0] == WOBFAA["USER"].ToString().Trim());
				if (num3 != -1)
				{
					text = this.EmployeeList[num3].Split(new char[]
					{
						','
					})[1];
				}
				int num4 = this.FixedAssetsList.FindIndex((string str) => str.Split(new char[]
				{
					','
				})[0] == WOBFAA["POINTER"].ToString().Trim());
				// Only assets that were imported by Fill_STOCK are updated. Pointers without an
				// entry are skipped silently.
				if (num4 != -1)
				{
					text2 = this.FixedAssetsList[num4].Split(new char[]
					{
						','
					})[1];
					this.MyORIS_Tools.RunSQLCommand(string.Concat(new string[]
					{
						"UPDATE [OA_Items] SET [OA_ItemGroupID] = ",
						(value == "") ? "NULL" : ("'" + value + "'"),
						",[OA_AccountsID] = ",
						(value2 == "") ? "NULL" : ("'" + value2 + "'"),
						",[OA_DebitorCreditorID] = ",
						(text == "") ? "NULL" : ("'" + text + "'"),
						",[OA_EmployeeDepartmentID] = ",
						(value3 == "") ? "NULL" : ("'" + value3 + "'"),
						",[TotalWearOA_AccountsID] = ",
						(value4 == "") ? "NULL" : ("'" + value4 + "'"),
						" WHERE OA_ItemsID = ",
						text2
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
		/// Progress is shown for every row here, not every 1%.
		/// </summary>
		private bool Fill_ITEMGROUP(DataTable SourceTD)
		{
			int num = 1;
			int count = SourceTD.Rows.Count;
			foreach (DataRow dataRow in SourceTD.Rows)
			{
				this.MyDORVOTRO_Interface.SetStatusBarLabel(string.Concat(new object[]
				{
					"STOCK_TP -> OA_ItemsGroup. ",
					this.MyDORVOTRO_Interface.TextualProgress(count, num, 20, ".", "|"),
					" ",
					count,
					"/",
					num.ToString()
				}));
				num++;
				this.MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_ItemsGroup] (Name)  VALUES (N'" + dataRow["STOCKTYPE"].ToString().Trim().Replace("'", "''") + "')", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);
				if (!this.ErrorAnalizer())
				{
					return false;
				}
			}
			return true;
		}

		private bool Fill_STOCK(DataTable SourceTD)
		{
			// The unit table is loaded once, and all unit name lookups in this method and in
			// Fill_ItemRelatedUnits search it.
			OA_BusinessObject.StockUnits treeStockUnits = new OA_BusinessObject.StockUnits();
			this.ItemUnits = treeStockUnits.GetDataTable(this.NewDataBase, 0, "", "", 0);
			var dataRows = SourceTD.Select("", "[POINTER]");
			var num = 0;
			var recordsPerIteration = SourceTD.Rows.Count / 100L;
			var totalCount = dataRows.Length;
			for (int i = 0; i < dataRows.Length; i++)
			{
				if (recordsPerIteration != 0L && (long)num % recordsPerIteration == 0L)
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
				num++;
				var pointerNumber = this.MyORIS_Tools.GetIntValue(dataRows[i]["POINTER"].ToString());
				this.MyORIS_Tools.GetDoubleValue(this.MyORIS_Tools.GetValue("SELECT MAX(OA_ItemsID) FROM [OA_Items]", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null), 8);
				// This keeps OA_ItemsID equal to the source POINTER when pointers skip values. num
				// holds the previous pointer plus one. If the next pointer is higher, the identity
				// seed is moved so the next insert receives that pointer. For example, after
				// pointer 5, num is 6; a next pointer of 9 means the seed becomes 9 on Compact, or
				// is reseeded to 8 on SQL Server so the next value is 9. The rows must be sorted
				// by POINTER for this to work.
				if (num < pointerNumber)
				{
					if (this.NewDataBase.isDBCompactEdition)
					{
						// On SQL Server Compact the new identity seed is set directly to the
						// wanted pointer.
						this.MyORIS_Tools.RunSQLCommand("ALTER TABLE OA_Items ALTER COLUMN OA_ItemsID IDENTITY (" + pointerNumber + ",1)", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);
						if (!this.ErrorAnalizer())
						{
							return false;
						}
					}
					else
					{
						// CHECKIDENT RESEED stores the last used value, so the next generated id
						// is pointerNumber.
						this.MyORIS_Tools.RunSQLCommand("DBCC CHECKIDENT ('OA_Items', RESEED, " + (pointerNumber - 1) + ")", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);
						if (!this.ErrorAnalizer())
						{
							return false;
						}
					}
				}
				// num tracks the pointer rather than the row position, so the progress check above
				// also counts in pointer values.
				num = pointerNumber;
				var index = this.MyORIS_Tools.FindInDataTable(this.ItemUnits, "Unit", dataRows[i]["VALUE"].ToString().Trim(), 0, false);
				// An unknown unit name leaves the item's unit NULL instead of failing.
				var itemUnitId = (index == -1) ? "NULL" : this.ItemUnits.Rows[index]["OA_StockUnitsID"].ToString();
				var currentCostCentreID = this.MyORIS_Tools.GetValue("SELECT OA_CostCentreID FROM [OA_Parameters]", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null);
				var num2 = this.MyORIS_Tools.GetValue("SELECT OA_ItemGroupID FROM [OA_ItemGroup] WHERE Name = N'" + dataRows[i]["STOCKTYPE"].ToString().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null);
				// An empty STOCKTYPE gives no group. A non-empty type that does not exist yet is
				// created as a top-level leaf, and its id is read back as MAX(OA_ItemGroupID).
				if (dataRows[i]["STOCKTYPE"].ToString() == "")
				{
					num2 = "NULL";
				}
				else if (num2 == "")
				{
					this.MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_ItemGroup] (Name,ParentID,Level,Leaf)  VALUES (N'" + dataRows[i]["STOCKTYPE"].ToString().Replace("'", "''") + "',0,0,'TRUE')", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);
					if (!this.ErrorAnalizer())
					{
						return false;
					}
					num2 = this.MyORIS_Tools.GetValue("SELECT MAX(OA_ItemGroupID) FROM [OA_ItemGroup]", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null);
				}
				string itemType = "0";
				// AMORT_IND 0 is inserted as a plain item (ItemType 0) and 1 as a fixed asset
				// (ItemType 1) with depreciation data.
				switch (dataRows[i]["AMORT_IND"].ToString())
				{
				case "0":
					itemType = "0";
					this.MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Items] (Code,Name,SalePrice,OA_StockUnitsID,OA_ItemGroupID,ItemType,WrittenOff,ClosedByDesintegration,ClosedByIntegration,FieldBoolean)  VALUES ('" + dataRows[i]["POINT"].ToString().Trim().Replace("'", "''") + "',N'" + dataRows[i]["NAME"].ToString().Trim().Replace("'", "''") + "','" + dataRows[i]["PRISE"].ToString().Trim().Replace("'", "''") + "'," + itemUnitId + "," + num2 + "," + itemType + ",'FALSE','FALSE','FALSE','FALSE')", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);
					if (!this.ErrorAnalizer())
					{
						return false;
					}
					break;
				case "1":
					itemType = "1";
					string value2 = "'FALSE'";
					string value3 = "'FALSE'";
					// The closure flags are set only for assets that have a real BREAKDATE and are
					// not written off. The memo text decides which of the two flags is set, and
					// only one of them can be set.
					if (dataRows[i]["BREAKDATE"].ToString() != "" && dataRows[i]["BREAKDATE"].ToString() != "0-00-00 00:00:00" && dataRows[i]["WriteOff"].ToString() == "0")
					{
						if (dataRows[i]["MEMOFIELD"].ToString().IndexOf("დაიხურა დაშლის შედეგად") != -1)
						{
							value2 = "'TRUE'";
						}
						else if (dataRows[i]["MEMOFIELD"].ToString().IndexOf("დაიხურა გაერთიანების შედეგად") != -1)
						{
							value3 = "'TRUE'";
						}
					}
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
						num2,
						",",
						itemType,
						",",
						value2,
						",",
						value3,
						",'FALSE')"
					}), this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);
					if (!this.ErrorAnalizer())
					{
						return false;
					}
					break;
				}
				// The newest item's id is read back as MAX(OA_ItemsID). This relies on each item
				// being inserted one at a time with ascending ids.
				int intValue = this.MyORIS_Tools.GetIntValue(this.MyORIS_Tools.GetValue("SELECT MAX(OA_ItemsID) FROM [OA_Items]", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null));
				// Entries are stored as "pointer,itemId". Fill_FixedAssetsAccounts splits them on
				// the comma, so this method must run before it.
				this.FixedAssetsList.Add(dataRows[i]["POINTER"].ToString().Trim() + "," + intValue.ToString());
				// Alternative units are attached to the item just inserted. A duplicate unit or a
				// failed insert stops the whole stock import.
				if (!this.InsertRelatedStockUnits(intValue, dataRows[i]))
				{
					return false;
				}
			}
			int intValue2 = this.MyORIS_Tools.GetIntValue(this.MyORIS_Tools.GetValue("SELECT COUNT (*) FROM [OA_Items] WHERE ItemType = 0", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null));
			int intValue3 = this.MyORIS_Tools.GetIntValue(this.MyORIS_Tools.GetValue("SELECT COUNT (*) FROM [OA_Items] WHERE ItemType = 1", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout, null, null));
			this.Stats.Add(string.Concat(new object[]
			{
				"Items,",
				SourceTD.Select("AMORT_IND = '0'").Length,
				",",
				intValue2
			}));
			this.Stats.Add(string.Concat(new object[]
			{
				"Fixed assets,",
				SourceTD.Select("AMORT_IND = '1'").Length,
				",",
				intValue3
			}));
			return true;
		}

		private bool InsertRelatedStockUnits(int OA_ItemsID, DataRow DRS)
		{
			// A row that lists the same alternative unit twice stops the import before any units
			// are inserted for that item.
			if (this.CheckNext_ValueDuplication(DRS))
			{
				return false;
			}
			return this.Fill_ItemRelatedUnits("NEXT_VALUE1", "NEXT_QTY1", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE2", "NEXT_QTY2", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE3", "NEXT_QTY3", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE4", "NEXT_QTY4", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE5", "NEXT_QTY5", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE6", "NEXT_QTY6", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE7", "NEXT_QTY7", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE8", "NEXT_QTY8", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE9", "NEXT_QTY9", OA_ItemsID, DRS) && this.Fill_ItemRelatedUnits("NEXT_VALUE10", "NEXT_QTY10", OA_ItemsID, DRS);
		}

		private bool CheckNext_ValueDuplication(DataRow DRS)
		{
			var datarow = this.WOB_DataSet.Tables["WOB_INI"].Rows[0];
			string text = DRS["POINT"].ToString();
			// The code is reformatted only for the error message: 5 digits when the INI flag is
			// "1", otherwise 4. For example, POINT "42" becomes "00042" or "0042".
			if (datarow["StockCode5Digit"].ToString() == "1")
			{
				int intValue = this.MyORIS_Tools.GetIntValue(text);
				text = intValue.ToString("00000");
			}
			else
			{
				text = this.MyORIS_Tools.GetIntValue(text).ToString("0000");
			}
			var list = new List<string>();
			// The ten NEXT_VALUE columns are checked. Blank and "0" entries are ignored, so they
			// never count as duplicates.
			for (int i = 1; i < 11; i++)
			{
				if (DRS["NEXT_VALUE" + i].ToString().Trim() != "" && DRS["NEXT_VALUE" + i].ToString() != "0")
				{
					list.Add(DRS["NEXT_VALUE" + i].ToString().Trim());
				}
			}
			var source = from x in list
			group x by x into unitGroup
			where unitGroup.Count<string>() > 1
			select unitGroup.Key;
			// arg lists each duplicated unit once. For example, "kg", "box", "kg" gives "kg".
			string arg = string.Join(", ", source.ToArray<string>());
			if (list.Count<string>() != list.Distinct<string>().Count<string>())
			{
				this.NewDataBase.ErrorAdd(-1, this.MyVELVETRO_Tools.TranslateString(string.Concat(new string[]
				{
					"<T>Duplicate stock unit(s) detected!</T> <T>Unit</T> [",
					arg,
					"] <T>Code</T> [",
					text,
					"] <T>Name</T> [",
					DRS["Name"].ToString(),
					"]"
				}), this.MyDORVOTRO_Interface, "MelroRo"), "Please correct this type of error in OA 5 and launch convertor again.", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, "MelroRo", "CreateDB_FromWOB", "CheckNext_ValueDuplication", "MelroRo", 0);
				// Returning true means duplicates were found, and the error has already been
				// logged.
				return true;
			}
			return false;
		}

		private bool Fill_ItemRelatedUnits(string NEXT_VALUE, string NEXT_QTY, int OA_ItemsID, DataRow DRS)
		{
			// A unit slot is skipped when its name is blank or its quantity is "0". The quantity
			// is written to both Measure and StockRegisterRate.
			if (DRS[NEXT_VALUE].ToString().Trim() != "" && DRS[NEXT_QTY].ToString() != "0")
			{
				int index = this.MyORIS_Tools.FindInDataTable(this.ItemUnits, "Unit", DRS[NEXT_VALUE].ToString().Trim(), 0, false);
				// An unknown unit name inserts a row with a NULL related unit.
				string value = (index == -1) ? "NULL" : this.ItemUnits.Rows[index]["OA_StockUnitsID"].ToString();
				this.MyORIS_Tools.RunSQLCommand(string.Concat(new string[]
				{
					"INSERT INTO [OA_ItemStockUnits] (OA_ItemsID,RelatedOA_StockUnitsID,Measure,StockRegisterRate,RelatedUnitQuantity)  VALUES (",
					OA_ItemsID.ToString(),
					",",
					value,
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
