using GalmeBex;
using System;
using System.Data;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace OA_BusinessObject
{
    /// <summary>
    /// Error elemit osztaly
    /// Error collection class
    /// <!-- group="Singleton" -->
    /// </summary>
    [ComVisible(true)]
    public class Errors : IDisposable
    {
        /// <summary>
        /// Call to release all objects
        /// Hívja az Elementmanager objektumok felszabaditására
        /// </summary>
        public void Dispose()
        {
            // This follows the standard dispose pattern. There is no finalizer, so
            // SuppressFinalize only matters for derived classes that add one.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This tools instance is owned by this object, used by IsError, and released in
        /// Dispose(true).
        /// </summary>
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

        /// <summary>
        /// Call to release all objects
        /// Hívja az Elementmanager objektumok felszabaditására
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Managed resources are released only on an explicit Dispose. Calling Dispose a second
            // time calls MyDORVOTRO_Tools.Dispose again.
            if (disposing)
            {
                // Egyéb felszabadítások
                //  cleanup of other objects
                MyDORVOTRO_Tools.Dispose();

            }
        }
        #region Publikus függvények - Public functions

        /// <summary>
        /// Error hozzáadása
        /// Add Error to errors
        /// <!-- group="Methods" -->
        /// </summary>
        /// <param name="ErrorNumber"></param>
        /// <param name="Description"></param>
        /// <param name="Comment"></param>
        /// <param name="Command"></param>
        /// <param name="ErrorType"></param>
        /// <param name="Source"></param>
        /// <param name="Class"></param>
        /// <param name="EntryPoint"></param>
        /// <param name="ResourceDLL_ForTranslation"></param>
        public void ErrorAdd(
            DataBase ActiveDatabase,
            Int32 ErrorNumber,
            String Description,
            String Comment,
            String Command,
            ErrorTypeENUM ErrorType,
            String Source,
            String Class,
            String EntryPoint,
            String ResourceDLL_ForTranslation = "")
        {
            // The error table must exist before IgnoreError is checked, because the getters and
            // the count read ErrorDataTable even when adding is suppressed.
            ActiveDatabase.CreateErrorDataset();

            // While IgnoreError is set, errors are silently dropped and no row is added.
            if (ActiveDatabase.IgnoreError)
                return;

            // Numbers below 51000 are always stored with the text given, even when it is empty.
            // From 51000 up, an empty Description means the stored text is looked up by number, so
            // a caller passing only the number still gets a description. A non-empty Description
            // is kept as given and no lookup is made.
            if (ErrorNumber < 51000 || Description != "")
            {
                // Korábban nem volt fordítás, vagy ha volt, akkor van leiras is, amit historikussan elmentetunk.
                ActiveDatabase.ErrorDataTable.Rows.Add(
                    new object[]
                    {
                        ErrorNumber,
                        Description,
                        Comment,
                        Command,
                        ErrorType,
                        Source,
                        Class,
                        EntryPoint,
                        ResourceDLL_ForTranslation
                    });
            }
            else
            {
                //Ha van fordítás, akkor most ezt használjuk. Így gondoskodunk arról, hogy akár csak az error valuta
                // megadásával visszafele kompatibilisek maradjunk.
                ErrorDescriptions ED = new ErrorDescriptions();
                // The columns are filled by position, so this order must match the column order of
                // ErrorDataTable. The same applies to the branch above.
                ActiveDatabase.ErrorDataTable.Rows.Add(
                    new object[]
                    {
                        ErrorNumber,
                        ED.GetErrorDescription(ErrorNumber),
                        Comment,
                        Command,
                        ErrorType,
                        Source,
                        Class,
                        EntryPoint,
                        ResourceDLL_ForTranslation
                    });
                // The lookup object is disposed right after use. If GetErrorDescription or
                // Rows.Add throws, this line is skipped and the object is not disposed.
                ED.Dispose();
                ED = null;
            }

        }

        /// <summary>
        /// A hibákat tartalmazó DataTable bekérése
        /// Return DataTable of errors
        /// <!-- group="Functions" -->
        /// </summary>
        /// <returns></returns>
        public DataTable GetDatatableErrors(DataBase ActiveDatabase, bool GetCopyedErrors = true)
        {
            // When the flag is false, the live table itself is returned, so changes the caller
            // makes affect the error list. When it is true, a detached copy with a null table
            // name is returned.
            if (GetCopyedErrors == false)
            {
                return (ActiveDatabase.ErrorDataTable);
            }
            else
            {
                DataTable dt = ActiveDatabase.ErrorDataTable.Copy();
                dt.TableName = null;
                return dt;
            }
        }

        /// <summary>
        /// Errorok száma
        /// <!-- group="Functions" -->
        /// </summary>
        /// <returns></returns>
        public Int32 ErrorsCount(DataBase ActiveDatabase)
        {
            // This counts every row, including rows that are not of error type 1, and rows already
            // marked deleted by ErrorClear.
            return ActiveDatabase.ErrorDataTable.Rows.Count;
        }

        /// <summary>
        /// Error bekövetkezett vagy sem?
        /// Error occurred? Yes/or No
        /// <!-- group="Functions" -->
        /// </summary>
        /// <returns></returns>
        public Boolean IsError(DataBase ActiveDatabase)
        {
            // A row counts as an error only when its ErrorType compares equal to "1". Rows of any
            // other type are recorded but do not make this return true.
            if (MyDORVOTRO_Tools.FindInDataTable(ActiveDatabase.ErrorDataTable, "ErrorType", "1", 0, false) > -1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Errorok törlése
        /// Clear Errors
        /// <!-- group="Functions" -->
        /// </summary>
        public void ErrorClear(
            DataBase ActiveDatabase,
            int ErrorNumber = 0
            )
        {
            // ErrorNumber 0 means clear all rows, so errors recorded with number 0 cannot be
            // cleared on their own.
            if (ErrorNumber != 0)
            {
                DataRow[] rows = ActiveDatabase.ErrorDataTable.Select("[ErrorNumber]=" + Convert.ToString(ErrorNumber));
                // The rows are deleted in reverse order of the Select result. Delete marks rows
                // that were already committed and removes rows that are still Added, and with rows
                // that are removed outright, going backwards keeps the remaining entries valid.
                // The Select filter is built from an integer, so no quoting is needed.
                for (int i = rows.Length - 1; i >= 0; i--)
                {
                    rows[i].Delete();
                }
            }
            else
                ActiveDatabase.ErrorDataTable.Clear();
        }

        /// <summary>
        /// Error szám bekérése
        /// <!-- group="Functions" -->
        /// </summary>
        /// <remarks>
        /// Error szám
        /// Error number
        /// </remarks>
        public Int32 ErrorNumber(
            DataBase ActiveDatabase,
            Int32 RowIndex = 0
            )
        {
            // RowIndex is 1-based, and 0 means the most recent row. With 3 rows, 1, 2 and 3 read
            // rows one to three, 0 reads row three, and 4 is rejected and returns -1. An empty
            // table also returns -1.
            if (RowIndex >= 0 && RowIndex <= ActiveDatabase.ErrorDataTable.Rows.Count && ActiveDatabase.ErrorDataTable.Rows.Count > 0)
            {
                if (RowIndex == 0)
                {
                    //Hibaszám - error number
                    return Convert.ToInt32(ActiveDatabase.ErrorDataTable.Rows[ActiveDatabase.ErrorDataTable.Rows.Count - 1]["ErrorNumber"].ToString());
                }
                else
                {
                    //Hibaszám - error number
                    return Convert.ToInt32(ActiveDatabase.ErrorDataTable.Rows[RowIndex - 1]["ErrorNumber"].ToString());
                }
            }
            else return -1;
        }

        /// <summary>
        /// Error leírás bekérése
        /// <!-- group="Functions" -->
        /// </summary>
        /// <remarks>
        /// Error leírás
        /// Error description
        /// </remarks>
        public String ErrorDescription(
            DataBase ActiveDatabase,
            Int32 RowIndex = 0
            )
        {
            // The same 1-based indexing applies, with 0 meaning the last row. An index out of
            // range returns an empty string, so an empty result does not tell a blank description
            // apart from a missing row.
            if (RowIndex >= 0 && RowIndex <= ActiveDatabase.ErrorDataTable.Rows.Count && ActiveDatabase.ErrorDataTable.Rows.Count > 0)
            {
                if (RowIndex == 0)
                {
                    //Hiba leírása - error description
                    return ActiveDatabase.ErrorDataTable.Rows[ActiveDatabase.ErrorDataTable.Rows.Count - 1]["Description"].ToString();
                }
                else
                {
                    //Hiba leírása - error description
                    return ActiveDatabase.ErrorDataTable.Rows[RowIndex - 1]["Description"].ToString();
                }
            }
            else
                return "";
        }
        /// <summary>
        /// Error megjegyzés bekérése
        /// <!-- group="Functions" -->
        /// </summary>
        /// <remarks>
        /// Error megjegyzés
        /// Error comment
        /// </remarks>
        public String ErrorComment(
            DataBase ActiveDatabase,
            Int32 RowIndex = 0
            )
        {
            if (RowIndex >= 0 && RowIndex <= ActiveDatabase.ErrorDataTable.Rows.Count && ActiveDatabase.ErrorDataTable.Rows.Count > 0)
            {
                if (RowIndex == 0)
                {
                    //Hiba megjegyzése - error comment
                    return ActiveDatabase.ErrorDataTable.Rows[ActiveDatabase.ErrorDataTable.Rows.Count - 1]["Comment"].ToString();
                }
                else
                {
                    //Hiba megjegyzése - error comment
                    return ActiveDatabase.ErrorDataTable.Rows[RowIndex - 1]["Comment"].ToString();
                }
            }
            else
                return "";
        }
        /// <summary>
        /// Error típus bekérése
        /// <!-- group="Functions" -->
        /// </summary>
        /// <remarks>
        /// Error típus
        /// Error type
        /// </remarks>
        public ErrorTypeENUM ErrorType(
            DataBase ActiveDatabase,
            Int32 RowIndex = 0
            )
        {
            // The stored value is parsed back by its text. This works for either the enum name or
            // its numeric form, but a value that is neither throws instead of falling back. Out of
            // range returns ErrorType_Notdetermined.
            if (RowIndex >= 0 && RowIndex <= ActiveDatabase.ErrorDataTable.Rows.Count && ActiveDatabase.ErrorDataTable.Rows.Count > 0)
            {
                if (RowIndex == 0)
                {
                    //Hiba típusa - error type
                    return (ErrorTypeENUM)Enum.Parse(typeof(ErrorTypeENUM), ActiveDatabase.ErrorDataTable.Rows[ActiveDatabase.ErrorDataTable.Rows.Count - 1]["ErrorType"].ToString());
                }
                else
                {
                    //Hiba típusa - error type
                    return (ErrorTypeENUM)Enum.Parse(typeof(ErrorTypeENUM), ActiveDatabase.ErrorDataTable.Rows[RowIndex - 1]["ErrorType"].ToString());
                }
            }
            else
                return ErrorTypeENUM.ErrorType_Notdetermined;
        }

        /// <summary>
        /// Error forrás bekérése
        /// <!-- group="Functions" -->
        /// </summary>
        /// <remarks>
        /// Error forrás
        /// Error source
        /// </remarks>
        public String ErrorSource(
            DataBase ActiveDatabase,
            Int32 RowIndex = 0
            )
        {
            if (RowIndex >= 0 && RowIndex <= ActiveDatabase.ErrorDataTable.Rows.Count && ActiveDatabase.ErrorDataTable.Rows.Count > 0)
            {
                if (RowIndex == 0)
                {
                    //Hiba keletkezésének oka - error source
                    return ActiveDatabase.ErrorDataTable.Rows[ActiveDatabase.ErrorDataTable.Rows.Count - 1]["Source"].ToString();
                }
                else
                {
                    //Hiba keletkezésének oka - error source
                    return ActiveDatabase.ErrorDataTable.Rows[RowIndex - 1]["Source"].ToString();
                }
            }
            else
                return "";
        }

        /// <summary>
        /// Error osztály bekérése
        /// <!-- group="Functions" -->
        /// </summary>
        /// <remarks>
        /// Error osztály
        /// Error class
        /// </remarks>
        public String ErrorClass(
            DataBase ActiveDatabase,
            Int32 RowIndex = 0
            )
        {
            if (RowIndex >= 0 && RowIndex <= ActiveDatabase.ErrorDataTable.Rows.Count && ActiveDatabase.ErrorDataTable.Rows.Count > 0)
            {
                if (RowIndex == 0)
                {
                    //Hiba keletkezésének osztálya - error class
                    return ActiveDatabase.ErrorDataTable.Rows[ActiveDatabase.ErrorDataTable.Rows.Count - 1]["Class"].ToString();
                }
                else
                {
                    //Hiba keletkezésének osztálya - error class
                    return ActiveDatabase.ErrorDataTable.Rows[RowIndex - 1]["Class"].ToString();
                }
            }
            else
                return "";
        }

        /// <summary>
        /// Error belépési pont bekérése
        /// Query EntryPoint of Error
        /// <!-- group="Functions" -->
        /// </summary>
        /// <remarks>
        /// Error EntryPoint
        /// Error EntryPoint
        /// </remarks>
        public String ErrorEntryPoint(
            DataBase ActiveDatabase,
            Int32 RowIndex = 0
            )
        {
            if (RowIndex >= 0 && RowIndex <= ActiveDatabase.ErrorDataTable.Rows.Count && ActiveDatabase.ErrorDataTable.Rows.Count > 0)
            {
                if (RowIndex == 0)
                {
                    //Hiba keletkezésének EntryPointja - error Entrypoint
                    return ActiveDatabase.ErrorDataTable.Rows[ActiveDatabase.ErrorDataTable.Rows.Count - 1]["EntryPoint"].ToString();
                }
                else
                {
                    //Hiba keletkezésének EntryPointja - error Entrypoint
                    return ActiveDatabase.ErrorDataTable.Rows[RowIndex - 1]["EntryPoint"].ToString();
                }
            }
            else
                return "";
        }

        /// <summary>
        /// Error fordításhoz szükéges DLL bekérése
        /// <!-- group="Functions" -->
        /// </summary>
        /// <remarks>
        /// Error fordításhoz szükséges DLL
        /// Resource DLL for translation of the error
        /// </remarks>
        public String ResourceDLL_ForTranslation(
            DataBase ActiveDatabase,
            Int32 RowIndex = 0
            )
        {
            if (RowIndex >= 0 && RowIndex <= ActiveDatabase.ErrorDataTable.Rows.Count && ActiveDatabase.ErrorDataTable.Rows.Count > 0)
            {
                if (RowIndex == 0)
                {
                    //Fordításhoz szükséges DLL - resource DLL for translation
                    return ActiveDatabase.ErrorDataTable.Rows[ActiveDatabase.ErrorDataTable.Rows.Count - 1]["ResourceDLL_ForTranslation"].ToString();
                }
                else
                {
                    //Fordításhoz szükséges DLL - resource DLL for translation
                    return ActiveDatabase.ErrorDataTable.Rows[RowIndex - 1]["ResourceDLL_ForTranslation"].ToString();
                }
            }
            else
                return "";
        }

        /// <summary>
        /// Beépített Errornézet ellenőrzés szerinti értékelése.
        /// Ez visszaadja, hogy volt-e már ilyen típusú hiba a megadott hibaszámmal, vagy nem.
        /// </summary>
        /// <param name="ErrorNumber"></param>
        /// <returns></returns>
        public Int32 Error_IsErrorNumberExists(
            DataBase ActiveDatabase,
            Int32 ErrorNumber)
        {
            // The search compares the numbers as strings in row order and stops at the first
            // match. The result is 1-based: a match in the first row returns 1, and 0 means the
            // number is not present. The same value can be passed as RowIndex to the row getters
            // to read that row.
            for (Int32 i = 0; i < ActiveDatabase.ErrorDataTable.Rows.Count; i++)
            {
                if (ActiveDatabase.ErrorDataTable.Rows[i]["ErrorNumber"].ToString() == ErrorNumber.ToString())
                    return i + 1;
            }

            // 0 is never a valid position here, because positions start at 1.
            return 0;
        }

        #endregion
    }
}
