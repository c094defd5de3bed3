/*
 * Replaces missing values with a caller-supplied default: null, DBNull and empty strings come back
 * as the default text, and every other value is returned unchanged. Numeric, date, time, boolean
 * and byte-array values are recognised by their exact runtime type, and each of those branches
 * converts the default text with that type's own parser. The result is dynamic, so its runtime
 * type depends on the branch taken: a missing value yields a string even where a number is
 * expected.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Security.Cryptography;
using GalmeBex;

namespace OA_BusinessObject
{
    public partial class Tools :IDisposable
    {
        #region "Function"

        #region "Default Value"
        /// <summary>
        /// Example: IsNullOrEmptyFunction(DBNull.Value, "0") returns the string "0", and
        /// IsNullOrEmptyFunction("abc", "x") returns "abc".
        /// </summary>
        public dynamic IsNullOrEmptyFunction(dynamic Value, string ReturnValueIfValueIsNullOrEmpty = "")
        {
            try
            {
                // The cast to object makes the null test a plain reference comparison instead of a
                // dynamically bound operator, and DBNull is tested alongside it because database
                // reads return it for SQL NULL.
                if ((object)Value == null || Value is DBNull)
                {
                    return ReturnValueIfValueIsNullOrEmpty;
                }
                // Only an exact string type reaches this branch, and an empty string is replaced
                // by the default text.
                if (Value.GetType() == typeof(string))
                {
                    if (string.IsNullOrEmpty(Value.ToString()) == true)
                    {
                        return ReturnValueIfValueIsNullOrEmpty.ToString();
                    }
                    else
                    {
                        return Value;
                    }
                }
                else if ((Value.GetType() == typeof(short)) || (Value.GetType() == typeof(int)) || (Value.GetType() == typeof(long)) || (Value.GetType() == typeof(ushort)) || (Value.GetType() == typeof(uint)) || (Value.GetType() == typeof(ulong)) || (Value.GetType() == typeof(sbyte)) || (Value.GetType() == typeof(byte)) || (Value.GetType() == typeof(sbyte)) || (Value.GetType() == typeof(float)))
                {
                    // For the integer types and float, the default text goes through int.Parse,
                    // and a non-numeric default throws into the empty catch below.
                    if (string.IsNullOrEmpty(Value.ToString()) == true)
                    {
                        return int.Parse(ReturnValueIfValueIsNullOrEmpty);
                    }
                    else
                    {
                        return Value;
                    }
                }
                else if ((Value.GetType() == typeof(decimal)) || (Value.GetType() == typeof(double)))
                {
                    if (string.IsNullOrEmpty(Value.ToString()) == true)
                    {
                        return double.Parse(ReturnValueIfValueIsNullOrEmpty);
                    }
                    else
                    {
                        return Value;
                    }
                }
                else if (Value.GetType() == typeof(DateTime))
                {
                    if (string.IsNullOrEmpty(Value.ToString()) == true)
                    {
                        return DateTime.Parse(ReturnValueIfValueIsNullOrEmpty);
                    }
                    else
                    {
                        return Value;
                    }
                }
                else if (Value.GetType() == typeof(TimeSpan))
                {
                    if (string.IsNullOrEmpty(Value.ToString()) == true)
                    {
                        return TimeSpan.Parse(ReturnValueIfValueIsNullOrEmpty);
                    }
                    else
                    {
                        return Value;
                    }
                }
                else if (Value.GetType() == typeof(bool))
                {
                    if (string.IsNullOrEmpty(Value.ToString()) == true)
                    {
                        return bool.Parse(ReturnValueIfValueIsNullOrEmpty);
                    }
                    else
                    {
                        return Value;
                    }
                }
                else if(Value.GetType() == typeof(byte[]))
                {
                    if (string.IsNullOrEmpty(Value.ToString()) == true)
                    {
                        // A byte array falls back to an empty string rather than to the supplied
                        // default.
                        return "";
                    }
                    else
                    {
                        return Value;
                    }
                }
            }
            catch
            {
            }
            // Reached for unlisted types such as char or Guid, and whenever parsing the default
            // throws, so the original Value comes back in both cases.
            return Value;
        }
        #endregion

        #endregion
    }
}
