/*
 * Copies reference data from the source DataTables of WOB_DataSet into a new database. Each
 * statement is built as SQL text and run through MyORIS_Tools against NewDataBase's compact or
 * server connection. Each Fill_ method walks its source rows, reports progress on the status bar
 * and checks ErrorAnalizer after each write, returning false at the first failure so the caller
 * can stop. Shared state is kept on the class: ItemUnits caches units already written, and
 * MultiCurrency, OwnerAddress and UserName are filled for later use. Order matters: Fill_CRT
 * writes the OA_Parameters row that Fill_RATE and CalculateSecondRates read, and Fill_Department
 * creates department 1, which Fill_Users assigns.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Globalization;
using GalmeBex;
using VELVETRO;
using TreeGridViewLib;
using OA_BusinessObject;

namespace MelroRo
{
	public partial class CreateDB_FromWOB : IDisposable
	{
		/// <summary>
		/// Each source row carries up to eleven unit names, in VALUE and NEXT_VALUE1 to
		/// NEXT_VALUE10, and each one goes to AddNewUnit, which skips blanks and repeats. The Unit
		/// column is added to ItemUnits first so the lookup works on the first call. The method
		/// stops at the first failed insert, and units written before it stay in the database.
		/// </summary>
		private bool Fill_UNITS(DataTable SourceTD)
		{
			int CycleProgress = 1;
			if (!MyVELVETRO_Tools.IsColumnExists(ItemUnits, "Unit")) ItemUnits.Columns.Add("Unit", typeof(string));
			int RowsCount = SourceTD.Rows.Count;
			foreach (DataRow TD in SourceTD.Rows)
			{
				// The label shows the total before the current count, e.g. "50/3" while the third
				// of fifty rows is handled.
				MyDORVOTRO_Interface.SetStatusBarLabel("STOCK -> OA_StockUnits. " + MyDORVOTRO_Interface.TextualProgress(RowsCount, CycleProgress, 20, ".", "|") + " " + RowsCount + "/" + CycleProgress.ToString());
				CycleProgress++;
				if (!AddNewUnit(TD["VALUE"].ToString().Trim())) return false;
				if (!AddNewUnit(TD["NEXT_VALUE1"].ToString().Trim())) return false;
				if (!AddNewUnit(TD["NEXT_VALUE2"].ToString().Trim())) return false;
				if (!AddNewUnit(TD["NEXT_VALUE3"].ToString().Trim())) return false;
				if (!AddNewUnit(TD["NEXT_VALUE4"].ToString().Trim())) return false;
				if (!AddNewUnit(TD["NEXT_VALUE5"].ToString().Trim())) return false;
				if (!AddNewUnit(TD["NEXT_VALUE6"].ToString().Trim())) return false;
				if (!AddNewUnit(TD["NEXT_VALUE7"].ToString().Trim())) return false;
				if (!AddNewUnit(TD["NEXT_VALUE8"].ToString().Trim())) return false;
				if (!AddNewUnit(TD["NEXT_VALUE9"].ToString().Trim())) return false;
				if (!AddNewUnit(TD["NEXT_VALUE10"].ToString().Trim())) return false;
			}
			return true;
		}

		/// <summary>
		/// Looks the unit up in the in-memory ItemUnits table instead of the database, so a unit is
		/// inserted only the first time it is seen in this run. An empty name returns true without
		/// writing anything.
		/// </summary>
		private bool AddNewUnit(string SounrceUnit)
		{
			if (SounrceUnit == "") return true;
			int I = MyORIS_Tools.FindInDataTable(ItemUnits, "Unit", SounrceUnit);
			if (I == -1)
			{
				DataRow NewRow = ItemUnits.NewRow();
				NewRow["Unit"] = SounrceUnit;

				ItemUnits.Rows.Add(NewRow);
				// Single quotes are doubled so the name stays inside one N'' literal.
				MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_StockUnits] (Unit)  VALUES (N'" + SounrceUnit.Trim().Replace("'", "''") + "')", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
				if (!ErrorAnalizer()) return false;
			}
			return true;
		}

		/// <summary>
		/// Writes the single OA_Parameters row from the first rows of SourceTD (owner details) and
		/// SourceDTD (currency), then the owner's phones. RegCurrID2 is pasted into the SQL as is,
		/// so it must already be a numeric literal.
		/// </summary>
		private bool Fill_CRT(DataTable SourceTD, DataTable SourceDTD, string RegCurrID2)
		{
			MyDORVOTRO_Interface.SetStatusBarLabel("CRT -> OA_Parameters. #1");

			string[] DBVersion = NewDataBase.SystemVersion.Split('.');
			string ApplicationCurrency = "GEL";
			// If SourceDTD is empty or MON_TYPE can't be read, the currency stays "GEL".
			if (SourceDTD.Rows.Count > 0) try
			{
					ApplicationCurrency = SourceDTD.Rows[0]["MON_TYPE"].ToString();
				} catch {}
			// Downloader becomes RegisterCurrenciesID. It stays "1" unless a currency other than
			// the default is found in OA_Currencies.
			string Downloader = "1";
			if (ApplicationCurrency != "GEL")
			{
				string Downloader_Val = MyORIS_Tools.GetValue("[OA_CurrenciesID]"
					, "[OA_Currencies]"
					, "[Currency]=N'" + ApplicationCurrency.Replace("'", "''") + "'"
					, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
				if (Downloader_Val != "") Downloader = Downloader_Val;

				// For a register currency other than the default, this clears the startup flag on
				// the rate download macro.
				MyORIS_Tools.RunSQLCommand("UPDATE [OA_Macros] SET [RunAtSystemStartup]=NULL"
					+ " WHERE [Name]=N'DowmloadCurrencyRatesFromTBC'", 
					NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
			}

			if (SourceTD.Rows.Count > 0)
			{
				// Any VER other than "0" turns MultiCurrency on.
				this.MultiCurrency = ((SourceTD.Rows[0]["VER"].ToString() == "0")? false : true);
				OwnerAddress = SourceTD.Rows[0]["FR_TOWN"] + " " + SourceTD.Rows[0]["FR_INDEX"] + " " + SourceTD.Rows[0]["FR_STRIT"];
				// A CityID of 0 is written as NULL instead of a foreign key.
				int CityID = GetCityID(SourceTD.Rows[0]["FR_TOWN"].ToString());

				MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Parameters] (OwnerCode,OwnerName,OwnerAddress,OA_CityID,OwnerZip,OwnerFirstPerson,OwnerSecondPerson,MakeActionLog,SetTransactionCreateAndLastUpdateDateTime,RegisterCurrenciesID,RegisterCurrenciesID2,OA_CostCentreID,OA_CostUnitID,DatabaseType,DatabaseLanguage,Major,Minor,Revision,BuildNumber)"
					+ "  VALUES (N'" + SourceTD.Rows[0]["INDCODE"].ToString().Replace("'", "''") + "',N'" + SourceTD.Rows[0]["FR_NAME"].ToString().Replace("'", "''") + "',N'" + SourceTD.Rows[0]["FR_STRIT"].ToString().Replace("'", "''") + "'," + (CityID == 0 ? "NULL" : CityID.ToString()) + ",N'" + SourceTD.Rows[0]["FR_INDEX"].ToString().Replace("'", "''") + "',N'" + SourceTD.Rows[0]["MANAG1"].ToString().Replace("'", "''") + "',N'" + SourceTD.Rows[0]["MANAG2"].ToString().Replace("'", "''") + "',1,1," + Downloader + "," + RegCurrID2 + ",1,1,0,0," + DBVersion[0] + "," + DBVersion[1] + "," + DBVersion[2] + "," + DBVersion[3] + ")",
					NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
				if (!ErrorAnalizer()) return false;
			}
			else
			{
				// With no owner row, only an empty code and name are written, with the same flags,
				// currencies and version parts.
				MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Parameters] (OwnerCode,OwnerName,MakeActionLog,SetTransactionCreateAndLastUpdateDateTime,RegisterCurrenciesID,RegisterCurrenciesID2,OA_CostCentreID,OA_CostUnitID,DatabaseType,DatabaseLanguage,Major,Minor,Revision,BuildNumber)"
					+ "  VALUES ('','',1,1," + Downloader + "," + RegCurrID2 + ",1,1,0,0," + DBVersion[0] + "," + DBVersion[1] + "," + DBVersion[2] + "," + DBVersion[3] + ")",
					NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
				if (!ErrorAnalizer()) return false;
			}

			if (SourceTD.Rows.Count > 0)
			{
				// Reads the ID without a filter, relying on OA_Parameters holding the one row
				// inserted above.
				string OwnerID = MyORIS_Tools.GetValue("SELECT OA_ParametersID FROM [OA_Parameters]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
				string[] Phones = null; string[] Names = null;
				// Fills Phones and Names as parallel arrays of equal length, so Names[I] labels
				// Phones[I].
				RetrivePhonesAndNames(SourceTD.Rows[0]["FR_PHONE"].ToString(), ref Phones, ref Names);
				for (int I = 0; I < Phones.Length; I++)
				{
					// A blank phone writes nothing, but ErrorAnalizer is still checked for that
					// pair.
					if (Phones[I] != "") MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_OwnerPhones] (Phone,Comment,OA_ParametersID)"
						+ "  VALUES ('" + Phones[I].Replace("'", "''") + "',N'" + Names[I].Replace("'", "''") + "','" + OwnerID + "')",
						NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
					if (!ErrorAnalizer()) return false;
				}
			}
			return true;
		}

		/// <summary>
		/// FR_PHONE is a comma list of name,phone pairs, with ",,," removed first.
		/// "Office,555,Fax,777,,," gives names Office and Fax and phones 555 and 777. With an odd
		/// item count the last item is dropped, e.g. "A,1,B" gives one pair.
		/// </summary>
		private void RetrivePhonesAndNames(string WOBphones, ref string[] phones, ref string[] names)
		{
			string[] PhonesWithNames = WOBphones.Replace(",,,", "").Split(',');
			phones = new string[PhonesWithNames.Length / 2];
			names = new string[PhonesWithNames.Length / 2];
			for (int I = 0; I < PhonesWithNames.Length / 2; I++)
			{
				names[I] = PhonesWithNames[2 * I];
				phones[I] = PhonesWithNames[2 * I + 1];
			}
		}

		/// <summary>
		/// With no source rates, writes one row per currency dated with YEAR_DATE from the first
		/// row of SourceTD1, which then must have a row. Otherwise it copies each currency's source
		/// rates, deletes rows with no usable rate, and recomputes Rate2 through
		/// CalculateSecondRates.
		/// </summary>
		private bool Fill_RATE(DataTable SourceTD, DataTable SourceTD1)
		{
			int CycleProgress = 1;
			// One status update per hundredth of the source rows, e.g. 2500 rows give a step of
			// 25. Under 100 rows the step is 0 and the label is never updated.
			long MaxReportCount = SourceTD.Rows.Count / 100;
			DataTable CurrenciesTable = MyCurrency.GetDataTable(NewDataBase);
			int RowsCount = CurrenciesTable.Rows.Count;
			string month;
			if (SourceTD.Rows.Count == 0)
			{
				DataTable TD = new DataTable();
				month = SourceTD1.Rows[0]["YEAR_DATE"].ToString();
				DataTable currencies = new DataTable();
				MyORIS_Tools.FillDataTableFromDatabase("SELECT OA_CurrenciesID FROM [OA_Currencies]", currencies, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
				if (!ErrorAnalizer()) return false;
				string RegisterCurrenciesID = MyORIS_Tools.GetValue("RegisterCurrenciesID", "OA_Parameters", "", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
				foreach (DataRow Currency in currencies.Rows)
				{
					string tempRate = "0"; string tempRate2 = "0";
					// The register currency gets Rate 1 and Rate2 0; every other currency gets
					// Rate 0 and Rate2 1.
					if (Currency["OA_CurrenciesID"].ToString() == RegisterCurrenciesID) tempRate = "1"; else tempRate2 = "1";
					MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Rates] (OA_CurrenciesID,Date,Rate,Rate2,NumberOfUnits,NumberOfUnits2) VALUES ("
															+ Currency["OA_CurrenciesID"].ToString() + ",'" + month.Replace("'", "''") + "'," + MyORIS_Tools.SQLNumber(tempRate) + "," + MyORIS_Tools.SQLNumber(tempRate2) + ",1,1)",
															NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
					if (!ErrorAnalizer()) return false;
				}
			}
			else
			{
				foreach (DataRow TD in CurrenciesTable.Rows)
				{
					if (MaxReportCount != 0 && CycleProgress % MaxReportCount == 0) MyDORVOTRO_Interface.SetStatusBarLabel("RATE -> OA_Rates. " + MyDORVOTRO_Interface.TextualProgress(RowsCount, CycleProgress, 20, ".", "|") + " " + RowsCount + "/" + CycleProgress.ToString());
					CycleProgress++;
					// Matches source rows to a currency by its trimmed Currency code in MON_TYPE.
					DataRow[] SourceRateTD = SourceTD.Select("[MON_TYPE]='" + TD["Currency"].ToString().Trim() + "'");
					for (int I = 0; I < SourceRateTD.Length; I++)
					{
						// Rows with the zero date are skipped.
						if (SourceRateTD[I]["DATE"].ToString() == "0-00-00 00:00:00") continue;
						double Rate;
						if (SourceRateTD[I]["QTY"].ToString() != "") Rate = MyORIS_Tools.GetDoubleValue(SourceRateTD[I]["CURS"].ToString(), 8) / MyORIS_Tools.GetDoubleValue(SourceRateTD[I]["QTY"].ToString(), 8); else Rate = MyORIS_Tools.GetDoubleValue(SourceRateTD[I]["CURS"].ToString(), 8);

						// Overwrites MON_TYPE in the source table itself with the currency ID, so
						// SourceTD is changed after this runs.
						SourceRateTD[I]["MON_TYPE"] = TD["OA_CurrenciesID"].ToString();
						// CURS and QTY pass through NumericLiteral, so a non-numeric value is
						// written as NULL. QTY fills both unit columns, and Rate2 is left for
						// CalculateSecondRates.
						MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Rates] (OA_CurrenciesID,Date,Rate,NumberOfUnits,NumberOfUnits2) VALUES ("
														 + SourceRateTD[I]["MON_TYPE"].ToString() + ",'" + SourceRateTD[I]["DATE"].ToString().Replace("'", "''") + "'," + NumericLiteral(SourceRateTD[I]["CURS"].ToString()) + "," + NumericLiteral(SourceRateTD[I]["QTY"].ToString()) + "," + NumericLiteral(SourceRateTD[I]["QTY"].ToString()) + ")",
														 NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
						if (!ErrorAnalizer()) return false;
					}
				}
				// Removes rows whose CURS was empty, non-numeric or zero.
				MyORIS_Tools.RunSQLCommand("DELETE [OA_Rates] WHERE [Rate] IS NULL OR [Rate] = 0", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
				if (!ErrorAnalizer()) return false;
				if (!CalculateSecondRates()) return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the trimmed text if it parses as a finite invariant-culture number, else "NULL".
		/// " 2.5 " gives "2.5" and "2,5" gives "NULL", because NumberStyles.Float allows no group
		/// separator.
		/// </summary>
		private static string NumericLiteral(string Value)
		{
			double Number;
			string Text = Value.Trim();
			if (double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out Number) && !double.IsNaN(Number) && !double.IsInfinity(Number)) return Text;
			return "NULL";
		}

		/// <summary>
		/// Loads every OA_Rates row, ordered by date then currency, and sets Rate2 = (Rate /
		/// NumberOfUnits) / base multiplier. The base comes from the second register currency's row
		/// on the same date. Example: Rate 3 with 1 unit gives 3, and a base of 2.5 with 1 unit
		/// gives Rate2 1.2. Missing register-currency rows for a date are inserted, and Update
		/// writes every change back at the end.
		/// </summary>
		private bool CalculateSecondRates()
		{
			SqlCeDataAdapter ceAdapter = new SqlCeDataAdapter();
			SqlDataAdapter sqlAdapter = new SqlDataAdapter();
			DataTable Rates = new DataTable();

			if (NewDataBase.isDBCompactEdition)
			{
				ceAdapter.SelectCommand = new SqlCeCommand("SELECT * FROM [OA_Rates] ORDER BY Date ASC, OA_CurrenciesID ASC", NewDataBase.DBCeConnection);
				ceAdapter.Fill(Rates);
				// Building the command builder ties it to the adapter, so Update can generate the
				// INSERT and UPDATE statements.
				SqlCeCommandBuilder cb = new SqlCeCommandBuilder(ceAdapter);
			}
			else
			{
				sqlAdapter.SelectCommand = new SqlCommand("SELECT * FROM [OA_Rates] ORDER BY Date ASC, OA_CurrenciesID ASC", NewDataBase.DBConnection);
				sqlAdapter.Fill(Rates);
				SqlCommandBuilder cb2 = new SqlCommandBuilder(sqlAdapter);
			}

			DataTable Parameters = new DataTable();
			MyORIS_Tools.FillDataTableFromDatabase("SELECT [RegisterCurrenciesID], [RegisterCurrenciesID2] FROM [OA_Parameters]", 
				Parameters, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
			if (!ErrorAnalizer()) return false;
			// Setting Date plus currency ID as the primary key enables Rows.Find. It throws if two
			// rows share a pair.
			Rates.CaseSensitive = true;
			Rates.PrimaryKey = new DataColumn[] { Rates.Columns["Date"], Rates.Columns["OA_CurrenciesID"] };
			// Needs the OA_Parameters row written by Fill_CRT.
			string CurrenciesID1 = Parameters.Rows[0]["RegisterCurrenciesID"].ToString();
			string CurrenciesID2 = Parameters.Rows[0]["RegisterCurrenciesID2"].ToString();
			double BaseRate = 1;
			double BaseNumberOfUnits = 1;
			double BaseMultiplier = 1;

			double Rate = 1;
			double NumberOfUnits = 1;
			double Multiplier = 1;

			string PrevDate = "";
			int CycleProgress = 1;
			// The count is read on every pass, so rows inserted during the loop are visited too.
			for (int I = 0; I < Rates.Rows.Count; I++)
			{
				int RowsCount = Rates.Rows.Count;
				MyDORVOTRO_Interface.SetStatusBarLabel("Recalculate second rate. " + MyDORVOTRO_Interface.TextualProgress(RowsCount, CycleProgress, 20, ".", "|") + " " + RowsCount + "/" + CycleProgress.ToString());
				CycleProgress++;

				// These checks run once per date, which relies on the ORDER BY keeping each date's
				// rows together.
				if (PrevDate != Rates.Rows[I]["Date"].ToString())
				{
					PrevDate = Rates.Rows[I]["Date"].ToString();
					if (Rates.Rows.Find(new object[] { PrevDate, CurrenciesID1 }) == null)
					{
						DataRow aaa = Rates.NewRow();
						aaa["Date"] = PrevDate;
						aaa["OA_CurrenciesID"] = CurrenciesID1;
						aaa["Rate"] = 1;
						aaa["NumberOfUnits"] = 1;
						aaa["NumberOfUnits2"] = 1;
						// Inserted right after the current row so it is processed within the same
						// date group.
						Rates.Rows.InsertAt(aaa, I + 1);
					}
					DataRow TDR = Rates.Rows.Find(new object[] { PrevDate, CurrenciesID2 });
					if (TDR != null)
					{
						// The base multiplier is refreshed for each date from the second register
						// currency's row.
						double.TryParse(TDR["Rate"].ToString(), out BaseRate);
						double.TryParse(TDR["NumberOfUnits"].ToString(), out BaseNumberOfUnits);
						BaseMultiplier = BaseRate / BaseNumberOfUnits;
					}
					else
					{
						// With no row for that date, the base from the previous date is carried
						// forward (1 on the first date) and written with Rate2 1.
						DataRow aaa = Rates.NewRow();
						aaa["Date"] = PrevDate;
						aaa["OA_CurrenciesID"] = CurrenciesID2;
						aaa["Rate"] = BaseRate;
						aaa["Rate2"] = 1;
						aaa["NumberOfUnits"] = BaseNumberOfUnits;
						aaa["NumberOfUnits2"] = BaseNumberOfUnits;
						Rates.Rows.InsertAt(aaa, I + 1);
					}
				}
				Rate = MyORIS_Tools.GetDoubleValue(Rates.Rows[I]["Rate"].ToString(), 8);
				NumberOfUnits = MyORIS_Tools.GetDoubleValue(Rates.Rows[I]["NumberOfUnits"].ToString(), 8);
				// A units value of 0 is treated as 1, so the division below stays finite.
				NumberOfUnits = (NumberOfUnits == 0 ? 1 : NumberOfUnits);
				Multiplier = Rate / NumberOfUnits;

				Rates.Rows[I]["Rate2"] = Multiplier / BaseMultiplier;
			}
			// One Update call sends all inserted and changed rows through the matching adapter.
			if (NewDataBase.isDBCompactEdition)
			{
				ceAdapter.Update(Rates);
			}
			else
			{
				sqlAdapter.Update(Rates);
			}
			return true;
		}

		/// <summary>
		/// Rows in file order form a tree by their 1-based LEVEL. ParentIDs[k] holds the 1-based
		/// position of the latest row at depth k, and that row becomes the parent of deeper rows.
		/// Levels 1,2,2,1 give parents 0,1,1,0 and Leaf false,true,true,true. Level is stored
		/// 0-based, and a LEVEL below 1 indexes -1 and throws.
		/// </summary>
		private bool Fill_CostCentre(DataTable SourceTD)
		{
			int MaxLevel = DetectMaxLevel(SourceTD, "LEVEL");
			// The columns are added to the source table itself, so a second call on the same table
			// throws on duplicate names.
			SourceTD.Columns.Add("ParentID", typeof(int));
			SourceTD.Columns.Add("Leaf", typeof(bool));
			int[] ParentIDs = new int[MaxLevel];
			int RowsCount = SourceTD.Rows.Count;
			for (int I = 0; I < SourceTD.Rows.Count; I++)
			{
				MyDORVOTRO_Interface.SetStatusBarLabel("PRJ_NAME -> OA_CostCentre. " + MyDORVOTRO_Interface.TextualProgress(RowsCount, I + 1, 20, ".", "|") + " " + RowsCount + "/" + (I + 1).ToString());

				DataRow TD = SourceTD.Rows[I];
				int NowLevel = MyORIS_Tools.GetIntValue(TD["LEVEL"].ToString()) - 1;
				ParentIDs[NowLevel] = I + 1;
				TD["ParentID"] = 0;
				if (NowLevel > 0) TD["ParentID"] = ParentIDs[NowLevel - 1].ToString();
				TD["LEVEL"] = NowLevel.ToString();
				bool Leaf = true;
				// A row is a leaf unless the next row is deeper, so the last row is always a leaf.
				if (I < SourceTD.Rows.Count - 1)
				{
					int NextLevel = MyORIS_Tools.GetIntValue(SourceTD.Rows[I + 1]["LEVEL"].ToString()) - 1;
					if (NextLevel > NowLevel) Leaf = false;
				}
				TD["Leaf"] = Leaf;
				// LoopByRows pairs the source and target column lists by position.
				if (!LoopByRows(TD, "OA_CostCentre", "NAME,DESCRIPT,ParentID,LEVEL,Leaf", "Name,Comment,ParentID,Level,Leaf")) return false;
			}
			return true;
		}

		/// <summary>
		/// Copies every TASK row once for each user, so 3 users and 4 tasks give 12 rows. An empty
		/// source returns before users are read.
		/// </summary>
		private bool Fill_Comment(DataTable SourceTD)
		{
			int CycleProgress = 1;
			if (SourceTD.Rows.Count == 0) return true;
			DataTable Users = MyUsers.GetDataTable(NewDataBase);
			int RowsCount = Users.Rows.Count;
			foreach (DataRow User in Users.Rows)
			{
				foreach (DataRow TD in SourceTD.Rows)
				{
					MyDORVOTRO_Interface.SetStatusBarLabel("TASKS -> OA_Comments. " + MyDORVOTRO_Interface.TextualProgress(RowsCount, CycleProgress, 20, ".", "|") + " " + RowsCount + "/" + CycleProgress.ToString());
					CycleProgress++;
					bool Result = MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Comments] (OA_UsersID,Comment) VALUES (" + User["OA_UsersID"].ToString() + ",N'" + TD["TASK"].ToString().Trim().Replace("'", "''") + "')",
																NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
					if (!ErrorAnalizer()) return false;
					// A false result that ErrorAnalizer let through is logged as a warning, and
					// the loop goes on.
					if (!Result) NewDataBase.ErrorAdd(-1, "Error in filling data.", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Warning, "MelroRo", "CreateDB_FromWOB", "ReadDatasetFromXML");
				}
			}
			return true;
		}

		/// <summary>
		/// Inserts three fixed departments as a chain: ParentID 0, 1, 2 and Level 0, 1, 2, with
		/// only the last marked as a leaf.
		/// </summary>
		private bool Fill_Department()
		{
			bool Result = true;
			Result = MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Departments] (Name,ParentID,Comment,SequenceNumber,Level,Leaf) VALUES (N'ადმინისტრატორი',0,'',0,0,0)", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
			if (!ErrorAnalizer()) return false;
			Result = MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Departments] (Name,ParentID,Comment,SequenceNumber,Level,Leaf) VALUES (N'განყოფილების უფროსი',1,'',1,1,0)", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
			if (!ErrorAnalizer()) return false;
			Result = MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Departments] (Name,ParentID,Comment,SequenceNumber,Level,Leaf) VALUES (N'თანამშრომელი',2,'',2,2,1)", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
			if (!ErrorAnalizer()) return false;
			if (!Result) NewDataBase.ErrorAdd(-1, "Error in filling data.", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Warning, "MelroRo", "CreateDB_FromWOB", "ReadDatasetFromXML");
			return true;
		}

		/// <summary>
		/// Users are taken in SORT order. With no source rows, one administrator with an empty
		/// password is created in department 1. A name already in OA_Users gets its 0-based index
		/// as a prefix, e.g. "3. Admin". LEVEL becomes the department ID.
		/// </summary>
		private bool Fill_Users(DataTable SourceTD)
		{
			DataRow[] SortedTD = SourceTD.Select("", "SORT");
			int RowsCount = SortedTD.Length;
			if (RowsCount == 0)
			{
				MyUsers.AddNew(NewDataBase);
				MyUsers.UserName = "სისტემის ადმინისტრატორი";
				MyUsers.Password = "";
				MyUsers.ConfirmPassword = "";
				MyUsers.OA_DepartmentsID = 1;
				MyUsers.Update(false);
				UserName = MyUsers.UserName;
				return true;
			}

			for (int I = 0; I < SortedTD.Length; I++)
			{
				MyDORVOTRO_Interface.SetStatusBarLabel("USERS -> BO_Users. " + MyDORVOTRO_Interface.TextualProgress(RowsCount, I + 1, 20, ".", "|") + " " + RowsCount + "/" + (I + 1).ToString());
				string UserCheckDuplicate = MyORIS_Tools.GetValue("OA_UsersID"
					, "OA_Users"
					, "UserName=N'" + SortedTD[I]["Name"].ToString().Trim().Replace("'", "''") + "'"
					, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);

				MyUsers.AddNew(NewDataBase);
				if (UserCheckDuplicate == "")
				{
					MyUsers.UserName = SortedTD[I]["Name"].ToString().Trim();
				}
				else
				{
					MyUsers.UserName = I.ToString() + ". " + SortedTD[I]["Name"].ToString().Trim();
				}
				MyUsers.Password = SortedTD[I]["PASW"].ToString().Trim();
				MyUsers.ConfirmPassword = SortedTD[I]["PASW"].ToString().Trim();
				MyUsers.OA_DepartmentsID = MyORIS_Tools.GetIntValue(SortedTD[I]["LEVEL"].ToString());
				// The first user placed in department 1 becomes UserName, which is set only while
				// it is still empty.
				if ((MyUsers.OA_DepartmentsID == 1) & (this.UserName == "")) this.UserName = MyUsers.UserName;
				MyUsers.Comment = SortedTD[I]["JOB"].ToString();
				MyUsers.Update(false);
			}
			return true;
		}

		/// <summary>
		/// Returns the name chosen by Fill_Users, or whatever UserName held if none was chosen.
		/// </summary>
		public string GetUserName()
		{
			return UserName;
		}

		/// <summary>
		/// Builds the same level tree as Fill_CostCentre, but over rows sorted by SORT, with parent
		/// positions counted in that order. A blank Name is replaced by its index, so Abridgment is
		/// never empty.
		/// </summary>
		private bool Fill_CashFlowCategories(DataTable SourceTD)
		{
			int CycleProgress = 1;
			int MaxLevel = DetectMaxLevel(SourceTD, "LEVEL");
			SourceTD.Columns.Add("ParentID", typeof(int));
			SourceTD.Columns.Add("Leaf", typeof(bool));
			int[] ParentIDs = new int[MaxLevel];
			DataRow[] SortedTD = SourceTD.Select("", "SORT");
			int RowsCount = SortedTD.Length;
			for (int I = 0; I < SortedTD.Length; I++)
			{
				MyDORVOTRO_Interface.SetStatusBarLabel("Category -> OA_CashflowCategories. " + MyDORVOTRO_Interface.TextualProgress(RowsCount, CycleProgress, 20, ".", "|") + " " + RowsCount + "/" + CycleProgress);
				CycleProgress++;
				int NowLevel = MyORIS_Tools.GetIntValue(SortedTD[I]["LEVEL"].ToString()) - 1;
				ParentIDs[NowLevel] = I + 1;
				if (SortedTD[I]["Name"].ToString() == "") SortedTD[I]["Name"] = I.ToString();
				SortedTD[I]["ParentID"] = 0;
				if (NowLevel > 0) SortedTD[I]["ParentID"] = ParentIDs[NowLevel - 1].ToString();
				SortedTD[I]["LEVEL"] = NowLevel.ToString();
				bool Leaf = true;
				if (I < SortedTD.Length - 1)
				{
					int NextLevel = MyORIS_Tools.GetIntValue(SortedTD[I + 1]["LEVEL"].ToString()) - 1;
					if (NextLevel > NowLevel) Leaf = false;
				}
				SortedTD[I]["Leaf"] = Leaf;
				if (!LoopByRows(SortedTD[I], "OA_CashflowCategories", "Name,Descr,ParentID,LEVEL,Leaf", "Abridgment,Comment,ParentID,Level,Leaf")) return false;
			}
			return true;
		}

		/// <summary>
		/// The code is TO_CODE, or POINT when TO_CODE is blank. A bank is inserted only if no
		/// OA_Banks row already has that code, so among repeats the first row wins. OA_TableName
		/// appears only in the status label; rows always go to OA_Banks.
		/// </summary>
		private bool Fill_BANK(string WOB_TableName, string OA_TableName)
		{
			int CycleProgress = 1;
			DataTable SourceTD = WOB_DataSet.Tables[WOB_TableName];
			int RowsCount = SourceTD.Rows.Count;
			foreach (DataRow TD in SourceTD.Rows)
			{
				MyDORVOTRO_Interface.SetStatusBarLabel(WOB_TableName + " -> " + OA_TableName + ". " + MyDORVOTRO_Interface.TextualProgress(RowsCount, CycleProgress, 20, ".", "|")
				+ " " + RowsCount + "/" + CycleProgress.ToString());
				CycleProgress++;
				string CodesSQL = "";
				string CodeValue = (TD["TO_CODE"].ToString().Trim() == ""? TD["POINT"].ToString().Trim() : TD["TO_CODE"].ToString().Trim());
				CodesSQL = "'" + CodeValue.Replace("'", "''") + "',N'" + TD["BANK"].ToString().Trim().Replace("'", "''") + "'";

				string isCode = MyORIS_Tools.GetValue("SELECT OA_BanksID FROM [OA_Banks] WHERE Code = '" + CodeValue.Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
				if (isCode == "") // no such code in data base
				{
					MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Banks] (Code,Name) VALUES (" + CodesSQL + ")", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
					if (!ErrorAnalizer()) return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Copies every row of the named WOB table into OA_TableName through LoopByRows, using the
		/// field lists paired by position. The table must exist in WOB_DataSet.
		/// </summary>
		private bool Fill_TABLE(string WOB_TableName, string OA_TableName, string WOB_Fields, string OA_Fields)
		{
			int CycleProgress = 1;
			DataTable SourceTD = WOB_DataSet.Tables[WOB_TableName];
			int RowsCount = SourceTD.Rows.Count;
			foreach (DataRow TD in SourceTD.Rows)
			{
				MyDORVOTRO_Interface.SetStatusBarLabel(WOB_TableName + " -> " + OA_TableName + ". " + MyDORVOTRO_Interface.TextualProgress(RowsCount, CycleProgress, 20, ".", "|")
				+ " " + RowsCount + "/" + CycleProgress.ToString());
				CycleProgress++;
				if (!LoopByRows(TD, OA_TableName, WOB_Fields, OA_Fields)) return false;
			}
			return true;
		}
	}
}
