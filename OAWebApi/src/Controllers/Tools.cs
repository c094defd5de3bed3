/*
 * Turns the error list kept on a DataBase object into API error models, and holds small parsing
 * and lookup helpers. AddError records an entry on the DataBase; CombineErrors later copies every
 * entry out, translating Description and Comment through TranslateComplexString, GetTagSubString
 * and TranslateString, then clears the list. The translation depends on the current thread's UI
 * culture, which CombineErrors sets and leaves set for the rest of that thread's work. The static
 * helpers share no state and turn bad input into a fixed default instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using OA_BusinessObject;
using OAWebAPI.Models;
using System.Resources;
using System.Runtime.Serialization;
using Microsoft.AspNetCore.Mvc;
using System.Threading;
using System.Globalization;
using OAWebAPI;
using System.Data;
using static System.IO.DriveInfo;
using System.Web;
using Microsoft.OpenApi.Models;

namespace OAWebAPI.Controllers
{
    public class Tools
    {
        /// <summary>
        /// Holds the number of the last error CombineErrors copied; it keeps its previous value
        /// when the list is empty.
        /// </summary>
        public int Error;
        Interfaces MyInterfaces = new Interfaces();

        /// <summary>
        /// Language is used as a culture name; the result has one model per stored error, in stored
        /// order.
        /// </summary>
        public List<OAWebAPI.Models.Error> CombineErrors(OA_BusinessObject.DataBase ActiveDataBase, string Language = "ka-GE")
        {
            //load pre predeterminated interfaces
            MyInterfaces.Init();

            try
            {
                // An unknown culture name throws here and the catch falls back to the invariant
                // culture; "en-EN" in any case, with surrounding spaces, also ends on the
                // invariant culture.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Language);

                if (Language.ToUpper().Trim() == "EN-EN")
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("");
                }
            }
            catch (Exception)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("");
            }

            List<OAWebAPI.Models.Error> result = new List<OAWebAPI.Models.Error>();
            for (int i = 0; i < ActiveDataBase.ErrorsCount(); i++)
            {
                Error = ActiveDataBase.ErrorNumber(i);
                result.Add(
                new OAWebAPI.Models.Error()
                {
                    ErrorNumber = ActiveDataBase.ErrorNumber(i),
                    Description = TranslateComplexString(ActiveDataBase.ErrorDescription(i), ActiveDataBase.ResourceDLL_ForTranslation(i)),
                    Comment = TranslateComplexString(ActiveDataBase.ErrorComment(i), ActiveDataBase.ResourceDLL_ForTranslation(i)),
                    Command = ActiveDataBase.ErrorCommand(i),
                    ErrorType = Enum.GetName(typeof(ErrorTypeENUM), ActiveDataBase.ErrorType(i)),
                    ResourceDLL_ForTranslation = ActiveDataBase.ResourceDLL_ForTranslation(i),

                    Source = ActiveDataBase.ErrorSource(i),
                    Class = ActiveDataBase.ErrorClass(i),
                    EntryPoint = ActiveDataBase.ErrorEntryPoint(i)
                });
            }

            // The list on the DataBase is emptied, so a second call returns an empty list and the
            // errors must be read before the database is closed.
            ActiveDataBase.ErrorClear();

            return result;
        }
        /// <summary>
        /// Returns SourceString unchanged when no resource manager matches, when the tag pass gives
        /// null, or when anything throws, such as a null DLL_Name.
        /// </summary>
        string TranslateComplexString(string SourceString, string DLL_Name)
        {
            string Wrote;
            Wrote = SourceString;
            try
            {
                for (int i = 0; i < GlobalData.GlobalRM.Length; i++)
                {
                    // The first manager whose base name is DLL_Name plus ".Dictionary" is used;
                    // "JaldaDor" matches "JaldaDor.Dictionary".
                    if (GlobalData.GlobalRM[i].BaseName.ToString().Trim() == DLL_Name.Trim() + ".Dictionary")
                    {
                        Wrote = GetTagSubString(SourceString, GlobalData.GlobalRM[i], "dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy");
                        if (Wrote == null) return SourceString;
                        else return Wrote;
                    }
                }
            }
            catch (Exception)
            {
            }
            return SourceString;
        }

        public void AddError(OA_BusinessObject.DataBase ActiveDataBase, int pErrorNumber, string pDescription, string pComment, string pCommand, string pClass = "", string pEntryPoint = "", string pSource = "JaldaDorWebService", string pResourceDLL_ForTranslation = "JaldaDor", OA_BusinessObject.ErrorTypeENUM pErrorType = ErrorTypeENUM.ErrorType_Information)
        {
            ActiveDataBase.ErrorAdd(pErrorNumber, pDescription, pComment, pCommand, pErrorType, pSource, pClass, pEntryPoint, pResourceDLL_ForTranslation, 0);
            return;
        }

        /// <summary>
        /// Replaces one tagged span per pass until none remain: &lt;T&gt; text is translated,
        /// &lt;D&gt; and &lt;d&gt; dates are reformatted, and &lt;F&gt; becomes the working
        /// directory.
        /// </summary>
        string GetTagSubString(string SourceString, ResourceManager LocRM, string DateTimeFormat = "", string DateFormat = "")
        {
            if (SourceString == null) return "";
            string InputString = SourceString;
            string[] STag = { "<T>", "<D>", "<d>", "<F>" };

            bool FristTime = true; ;
            object LocalStr;
            while (true)
            {
                int TagType = -1;
                int StartPos = -1;
                int EndPos = -1;

                for (int i = 0; i < STag.Length; i++)
                {
                    StartPos = InputString.IndexOf(STag[i]);
                    EndPos = InputString.IndexOf(STag[i].Replace("<", "</"));
                    // Tags are tried in array order, so a <T> pair is handled before a <D> pair
                    // that appears earlier in the string; a tag is picked when its first opening
                    // index is below its first closing index.
                    if (StartPos < EndPos)
                    {

                        TagType = i;
                        break;
                    }
                }


                if (TagType == -1)
                {
                    // A string that has no tags at all falls through to whole-string translation
                    // below; once any tag has been replaced, the string is returned as is.
                    if (FristTime) break; else return InputString;
                }


                FristTime = false;

                LocalStr = "";
                try
                {
                    switch (STag[TagType])
                    {
                        case "<T>":
                            // For "<T>Name</T> is empty", StartPos is 0 and EndPos is 7, so the
                            // inner text is Substring(3, 4), which is "Name".
                            LocalStr = TranslateString(InputString.Substring(StartPos + 3, EndPos - StartPos - 3), LocRM);
                            if (LocalStr == null) LocalStr = InputString.Substring(StartPos + 3, EndPos - StartPos - 3);
                            break;

                        case "<D>":
                            // The date is parsed with the current culture; a parse failure is
                            // handled by the catch below, which keeps the raw inner text.
                            DateTime TempDateTime = DateTime.Parse(InputString.Substring(StartPos + 3, EndPos - StartPos - 3));
                            LocalStr = TempDateTime.ToString(DateTimeFormat);
                            break;
                        case "<d>":
                            TempDateTime = DateTime.Parse(InputString.Substring(StartPos + 3, EndPos - StartPos - 3));
                            LocalStr = TempDateTime.ToString(DateFormat);
                            break;
                        case "<F>":
                            // The text between the <F> tags is ignored and replaced by the
                            // process's current directory.
                            LocalStr = System.IO.Directory.GetCurrentDirectory();
                            break;
                    }
                }
                catch
                {
                    LocalStr = InputString.Substring(StartPos + 3, EndPos - StartPos - 3);
                }

                try
                {
                    // EndPos + 4 skips the four-character closing tag; in the example above the
                    // result is the translation followed by " is empty".
                    InputString = InputString.Substring(0, StartPos) + LocalStr + InputString.Substring(EndPos + 4);
                }
                catch
                {
                    return InputString;
                }
            }

            // Only reached for tag-free strings, where the whole string is looked up as one
            // resource key.
            LocalStr = TranslateString(InputString, LocRM);
            if (LocalStr == null) LocalStr = InputString;
            InputString = LocalStr.ToString();
            return InputString;

        }
        /// <summary>
        /// GetString uses the thread's current UI culture; a missing key, an empty value or an
        /// exception all give back the input text.
        /// </summary>
        string TranslateString(string TextForTranslate, ResourceManager LocRM)
        {
            if (LocRM == null) return TextForTranslate;
            string ret = "";
            try
            {
                ret = LocRM.GetString(TextForTranslate);
            }
            catch
            {
            }
            if (ret == null || ret == "")
            { ret = TextForTranslate; }

            return ret;
        }

        /// <summary>
        /// Parsing uses the current culture, so the decimal separator it accepts depends on the
        /// thread's culture.
        /// </summary>
        public static bool IsNumeric(string str)
        {
            if (string.IsNullOrEmpty(str))
                return false;
            try
            {
                double.Parse(str.ToString());
                return true;
            }
            catch { }
            return false;
        }

        public static bool IsDate(object obj)
        {
            // ToString runs before the try, so a null obj is not caught here; a value that parses
            // to exactly MinValue or MaxValue counts as not a date.
            string strDate = obj.ToString();
            try
            {
                DateTime dt = DateTime.MinValue;
                DateTime.TryParse(strDate, out dt);
                if (dt != DateTime.MinValue && dt != DateTime.MaxValue)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Only DBNull is replaced; a plain null is not DBNull and reaches ToString.
        /// </summary>
        public static string NullValue(object src, string ValueIfNull)
        {
            string res;
            if (Convert.IsDBNull(src)) res = ValueIfNull; else res = src.ToString();
            return res;
        }

        /// <summary>
        /// Find value in DataTable 
        /// </summary>
        /// <param name="pDataTable">DataTable where find</param>
        public static int FindInDataTable(DataTable pDataTable, string FieldNameForFind, string FindWhat, int StartRow = 0, bool UpDirection = false)
        {
            // Matching trims both sides and skips deleted rows; for column values "A", "B", "A"
            // and FindWhat "A", searching from row 1 returns 2 going down and 0 going up.
            if (pDataTable == null) return -1;

            if (UpDirection == false)
            {
                for (int i = StartRow; i < pDataTable.Rows.Count; i++)
                {
                    try
                    {
                        if (pDataTable.Rows[i].RowState != DataRowState.Deleted && pDataTable.Rows[i][FieldNameForFind].ToString().Trim() == FindWhat.Trim())
                        {
                            return i;
                        }
                    }
                    catch
                    {
                        // Any failure, such as an unknown column name or a negative StartRow, ends
                        // the search at once with -1 instead of trying later rows.
                        return -1;
                    }
                }
            }
            else
            {
                // Going up, a StartRow past the last row is rejected rather than clamped to the
                // last row.
                if (StartRow >= pDataTable.Rows.Count) return -1;
                for (int i = StartRow; i >= 0; i--)
                {
                    try
                    {
                        if (pDataTable.Rows[i].RowState != DataRowState.Deleted && pDataTable.Rows[i][FieldNameForFind].ToString().Trim() == FindWhat.Trim())
                        {
                            return i;
                        }
                    }
                    catch
                    {
                        return -1;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Null, empty, non-numeric or out-of-range text all give 0, so "12a" and "2147483648" both
        /// return 0.
        /// </summary>
        public static int GetIntValue(string SourceValue)
        {
            if (string.IsNullOrEmpty(SourceValue))
            {
                return 0;
            }

            int res = 0;
            try
            {
                res = int.Parse(SourceValue);
                return res;
            }
            catch (Exception)
            {

            }

            return res;
        }

        /// <summary>
        /// bool.Parse accepts "true" or "false" in any case with surrounding whitespace; anything
        /// else gives false.
        /// </summary>
        public static bool GetBooleanValue(string SourceValue)
        {
            if (string.IsNullOrEmpty(SourceValue))
            {
                return false;
            }
            bool res = false;
            try
            {
                res = bool.Parse(SourceValue);
                return res;
            }
            catch (Exception)
            {
            }

            return res;
        }

    }
}
