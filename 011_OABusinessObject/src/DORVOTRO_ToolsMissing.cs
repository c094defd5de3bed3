using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GalmeBex;

namespace OA_BusinessObject
{
    // Forms of GalmeBex.DORVOTRO_Tools members that the business objects call and GalmeBex does not
    // have yet (the SQL Server form of GetProgenyParents, SQLDateTime of a nullable date),
    // written after their SQL Server Compact twins; an instance member of the same form in GalmeBex
    // takes precedence over these.
    public static class DORVOTRO_ToolsMissing
    {
        public static void GetProgenyParents(this DORVOTRO_Tools Tools, ref string CombineParenIDs, string TableName, string ID_FieldName, string ID_Value, SqlConnection DBConnection, SqlTransaction oTrans, int CommandTimeout)
        {
            using (DataTable ReTable6ReadSelect = new DataTable())
            {
                CombineParenIDs = CombineParenIDs + (CombineParenIDs == "" ? "" : ",") + ID_Value;
                Tools.FillDataTableFromDatabase("SELECT " + ID_FieldName + " FROM " + TableName + " WHERE [ParentID]=" + ID_Value + " AND [Leaf]=0 ", ReTable6ReadSelect, DBConnection, CommandTimeout, oTrans);
                for (int i = 0; i < ReTable6ReadSelect.Rows.Count; i++)
                {
                    Tools.GetProgenyParents(ref CombineParenIDs, TableName, ID_FieldName, ReTable6ReadSelect.Rows[i][ID_FieldName].ToString(), DBConnection, oTrans, CommandTimeout);
                }
            }
        }

        public static string SQLDateTime(this DORVOTRO_Tools Tools, DateTime? Value, bool isDBCompactEdition = false)
        {
            return Value.HasValue ? Tools.SQLDateTime(Value.Value, isDBCompactEdition) : "NULL";
        }
    }
}
