/*
 * Loads a file into a DataTable or a DataSet according to an ExportTypeENUM value: Excel goes
 * through ImportFromExcell, XML through a DataSet reader with DTD processing prohibited, and CSV
 * and plain text are parsed line by line. Both public methods first check that the file exists and
 * store the passed interface, which is used to report progress while CSV or text lines are read.
 * On failure they put a message in ErrorDescription and return false. CSV header cells may carry a
 * type tag in [*...*] form, which GetColumnName and GetColumnType split into a column name and a
 * System type. Unhandled enum values fall through and return true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;

namespace VELVETRO
{
	public class ImportData
	{
		private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
		public string ErrorDescription = "";

		public ImportData()
		{
		}
		public void Dispose()
		{
		}

		/// <summary>
		/// Existing rows and columns are removed first. The CSV and text branches add columns to
		/// the passed table, so a null table ends in their catch and returns false.
		/// </summary>
		public bool ImportDataTable(OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, ref DataTable DataTableForImport, ExportTypeENUM exportType, string FilePathAndName, string ExcellSheetName = "", bool UseFirstRowAsTableHeader = true)
		{
			if (!File.Exists(FilePathAndName))
			{
				ErrorDescription = "<T>File not found!</T>" + "\n" + FilePathAndName;
				return false;
			}

			MyORIS_Interface = pORIS_Interface;

			if (DataTableForImport != null)
			{
				DataTableForImport.Clear();
				DataTableForImport.Columns.Clear();
			}

			switch (exportType)
			{
				case ExportTypeENUM.ExportTypeToExcell:
					ImportFromExcell _ImportFromExcell = new ImportFromExcell();
					if (!_ImportFromExcell.ReadFromExcelFile(ref DataTableForImport, FilePathAndName, ExcellSheetName, UseFirstRowAsTableHeader))
					{
						ErrorDescription = _ImportFromExcell.ErrorDescription;
						return false;
					}
					break;
				case ExportTypeENUM.ExportTypeToXML:
					try
					{
						DataSet _DataSet = new DataSet();
						using (XmlReader _XmlReader = XmlReader.Create(FilePathAndName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
							_DataSet.ReadXml(_XmlReader);
						// Only the first table of the XML is kept, and it replaces the caller's
						// table through the ref parameter. An XML file that yields no table makes
						// Tables[0] throw, which returns false.
						DataTableForImport = _DataSet.Tables[0].Copy();
					}
					catch (Exception e)
					{
						ErrorDescription = e.Message;
						return false;
					}
					break;
				case ExportTypeENUM.ExportTypeToCSV:
					try
					{
						string path = FilePathAndName;
						string[] lines = System.IO.File.ReadAllLines(path);
						// The header is split on every comma, not with SplitCsvLine, so header
						// cells cannot contain quoted commas. For example, "Name,Age[*Int32*]"
						// gives a string column Name and an Int32 column Age.
						string[] field = lines[0].Split(',');
						int FieldNumber = field.GetLength(0);
						for (int i = 0; i < FieldNumber; i++)
							DataTableForImport.Columns.Add(GetColumnName(field[i].ToString()), GetColumnType(field[i].ToString()));

						// The progress range is the full line count, header included, while
						// Progress is called with 1 to count - 1.
						MyORIS_Interface.ProgressStart(lines.GetLength(0), "");
						for (int j = 1; j < lines.GetLength(0); j++)
						{
							MyORIS_Interface.Progress(j);
							field = SplitCsvLine(lines[j]);
							DataRow dr = DataTableForImport.NewRow();
							for (int i = 0; i < FieldNumber; i++)
							{
								try {
									// Each value loses its first and last character, which removes
									// the surrounding quotes: "abc" becomes abc. A value shorter
									// than two characters, a missing field or a value that does
									// not convert to the column type throws here, and the cell
									// keeps its default.
									dr[i] = field[i].ToString().Substring(1, field[i].ToString().Length - 2);
								} catch {
								}
							}
							DataTableForImport.Rows.Add(dr);
						}
						MyORIS_Interface.ProgressFinish();
					}
					catch (Exception e)
					{
						ErrorDescription = e.Message;
						return false;
					}
					break;
				case ExportTypeENUM.ExportTypeToTxt:
					try
					{
						string path = FilePathAndName;
						string[] lines = System.IO.File.ReadAllLines(path);
						// Text import has one string column, and every line becomes a row, with no
						// header skipped.
						DataTableForImport.Columns.Add("Line", typeof(System.String));

						MyORIS_Interface.ProgressStart(lines.GetLength(0), "");
						for (int j = 0; j < lines.GetLength(0); j++)
						{
							MyORIS_Interface.Progress(j);
							DataRow dr = DataTableForImport.NewRow();
							dr[0] = lines[j];
							DataTableForImport.Rows.Add(dr);
						}
						MyORIS_Interface.ProgressFinish();
					}
					catch (Exception e)
					{
						ErrorDescription = e.Message;
						return false;
					}
					break;
				default:
					break;
			}
			return true;
		}

		public bool ImportDataSet(OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, ref DataSet DataSetForImport, ExportTypeENUM exportType, string FilePathAndName, bool UseFirstRowAsTableHeader = true, bool SetSheetNamesToTables = false)
		{
			if (!File.Exists(FilePathAndName))
			{
				ErrorDescription = "<T>File not found!</T>" + "\n" + FilePathAndName;
				return false;
			}

			MyORIS_Interface = pORIS_Interface;

			switch (exportType)
			{
				case ExportTypeENUM.ExportTypeToExcell:
					ImportFromExcell _ImportFromExcell = new ImportFromExcell();
					if (!_ImportFromExcell.ReadFromExcelFile(ref DataSetForImport, FilePathAndName, UseFirstRowAsTableHeader, SetSheetNamesToTables))
					{
						ErrorDescription = _ImportFromExcell.ErrorDescription;
						return false;
					}
					break;
				case ExportTypeENUM.ExportTypeToXML:
					try
					{
						using (XmlReader _XmlReader = XmlReader.Create(FilePathAndName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
							DataSetForImport.ReadXml(_XmlReader);
					}
					catch (Exception e)
					{
						ErrorDescription = e.Message;
						return false;
					}
					break;
				case ExportTypeENUM.ExportTypeToCSV:
					try
					{
						DataTable Dtemp = new DataTable();

						string path = FilePathAndName;
						string[] lines = System.IO.File.ReadAllLines(path);
						int FieldNumber = 0;
						FieldNumber = GetFieldDescription(lines[0], Dtemp);
						MyORIS_Interface.ProgressStart(lines.GetLength(0), "");
						for (int j = 1; j < lines.GetLength(0); j++)
						{
							MyORIS_Interface.Progress(j);

							// A line ending in *] is taken as the header of a new table, because
							// its last cell carries a type tag. The table built so far goes into
							// the DataSet, and a fresh one gets the new columns. For example,
							// "Id[*Int32*],Name[*String*]" starts a table. A line shorter than two
							// characters makes Substring throw, which ends the whole import with
							// false.
							if (lines[j].Substring(lines[j].Length - 2, 2) == "*]")
							{
								//меняем таблицу
								DataSetForImport.Tables.Add(Dtemp);
								Dtemp = new DataTable();
								FieldNumber = GetFieldDescription(lines[j], Dtemp);
							}
							else
							{
								string[] field = SplitCsvLine(lines[j]);

								DataRow dr = Dtemp.NewRow();
								for (int i = 0; i < FieldNumber; i++)
								{
									try
									{
										dr[i] = field[i].ToString().Substring(1, field[i].ToString().Length - 2);
									}
									catch
									{
									}
								}
								Dtemp.Rows.Add(dr);
							}
						}
						// The last table is added after the loop, even if it has no rows. Tables
						// are appended to whatever the DataSet already holds.
						DataSetForImport.Tables.Add(Dtemp);
						MyORIS_Interface.ProgressFinish();
					}
					catch (Exception e)
					{
						ErrorDescription = e.Message;
						return false;
					}
					break;
				default:
					break;
			}
			return true;
		}

		/// <summary>
		/// Splits on commas outside double quotes and keeps the quote characters in each part, so
		/// the callers strip them. For example, "a,b","c" gives "a,b" and "c".
		/// </summary>
		private static string[] SplitCsvLine(string line)
		{
			List<string> _parts = new List<string>();
			bool _inQuotes = false;
			int _start = 0;
			for (int i = 0; i < line.Length; i++)
			{
				if (line[i] == '"')
					_inQuotes = !_inQuotes;
				else if (line[i] == ',' && !_inQuotes)
				{
					_parts.Add(line.Substring(_start, i - _start));
					_start = i + 1;
				}
			}
			_parts.Add(line.Substring(_start));
			return _parts.ToArray();
		}

		/// <summary>
		/// The returned column count bounds the per-row field loop in ImportDataSet.
		/// </summary>
		private int GetFieldDescription(string LineInfo, DataTable MyDataTable)
		{
			string[] field = LineInfo.Split(',');
			int FieldNumber = field.GetLength(0);

			for (int i = 0; i < FieldNumber; i++)
				MyDataTable.Columns.Add(GetColumnName(field[i].ToString()), GetColumnType(field[i].ToString()));

			return FieldNumber;
		}

		/// <summary>
		/// Returns the text before "[*", or the whole cell if there is no tag: "Age[*Int32*]" gives
		/// "Age".
		/// </summary>
		private string GetColumnName(string ColumnName)
		{
			string _res = ColumnName;
			try
			{
				int s = ColumnName.IndexOf("[*");
				if (s == -1)
				{
					return _res;
				}
				else
				{
					_res = ColumnName.Substring(0, s);
				}
			}
			catch
			{
			}
			return _res;
		}
		/// <summary>
		/// Resolves the text between "[*" and "*]" as "System." plus that name, and defaults to
		/// string when there is no tag. If "*]" is missing, Substring throws and string is kept. An
		/// unknown name makes Type.GetType return null, and that null is returned.
		/// </summary>
		private Type GetColumnType(string ColumnName)
		{
			Type _type = typeof(string);
			try
			{
				int s = ColumnName.IndexOf("[*");
				if (s == -1)
				{
					return typeof(string);
				}
				else
				{
					int f = ColumnName.IndexOf("*]");
					string _type_str = ColumnName.Substring(s + 2, f - s - 2);
					_type = Type.GetType("System." + _type_str);
				}
			}
			catch
			{
			}
			return _type;
		}
	}
}
