/*
 * Reads an Excel workbook into a DataTable or a DataSet through ConvertXLStoDT's interop
 * conversion, after checking that the Excel.Application ProgID is registered. Both overloads
 * report failure through ErrorDescription and false, either when the ProgID is missing or when the
 * converter leaves text in ErrorMessages. The DataSet overload defaults UseFirstRowAsTableHeader
 * to false, unlike the DataTable overload.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace VELVETRO
{
	public class ImportFromExcell
	{
		private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
		public string ErrorDescription = "";

		public bool ReadFromExcelFile(ref DataTable dt, string filename, string ExcellSheetName = "", bool UseFirstRowAsTableHeader = true)
		{
			// GetTypeFromProgID returns null rather than throwing when the ProgID is not
			// registered, so a missing Excel is detected without starting it.
			Type officeType = Type.GetTypeFromProgID("Excel.Application");
			//if officeType is not null then we can assume it is there
			if (officeType == null)
			{
				ErrorDescription = "<T>Excel does not installed on this computer!</T>";
				return false;
			}

			ConvertXLStoDT convertXLStoDT = new ConvertXLStoDT();
			convertXLStoDT.XLStoDTusingInterOp(filename, ref dt, ExcellSheetName, UseFirstRowAsTableHeader);
			// Any text in ErrorMessages counts as failure, even though the conversion call itself
			// returned.
			if (convertXLStoDT.ErrorMessages.Length != 0)
			{
				ErrorDescription = convertXLStoDT.ErrorMessages.ToString();
				return false;
			}
			return true;
		}
		public bool ReadFromExcelFile(ref DataSet ds, string filename, bool UseFirstRowAsTableHeader = false, bool SetSheetNamesToTables = false)
		{
			Type officeType = Type.GetTypeFromProgID("Excel.Application");
			//if officeType is not null then we can assume it is there
			if (officeType == null)
			{
				ErrorDescription = "<T>Excel does not installed on this computer!</T>";
				return false;
			}

			ConvertXLStoDT convertXLStoDT = new ConvertXLStoDT();
			convertXLStoDT.XLStoDTusingInterOp(filename, ref ds, UseFirstRowAsTableHeader, SetSheetNamesToTables);
			if (convertXLStoDT.ErrorMessages.Length != 0)
			{
				ErrorDescription = convertXLStoDT.ErrorMessages.ToString();
				return false;
			}
			return true;
		}
	}
}
