using System;
using System.Globalization;
using OA_BusinessObject;
using GalmeBex;

/// <summary>
/// Helpers that tag rows in OA_Log as made through the Web API, matching them by action, record and
/// a one-second time window.
/// </summary>
public static class Utils
{
    public static bool MarkLogRecordWitWebAPI(DataBase MyDB, string Action, int RecordID, DateTime Date, string ActionSource)
    {
        var InitialResult = false;
        DORVOTRO_Tools MyTool = new DORVOTRO_Tools();

        // MES KOME GERU E ME KATIO ORIAKO GIATI NA MEIOSEI TIS PIT8ANOTIT OPWS TO XREISIMOPOIO TORA
        var EndDate = Date.AddSeconds(1);
        // Matches rows dated from Date to Date plus one second, so a row written a fraction of a
        // second after Date is still found; every matching row in that window is tagged.
        string MyQuery =
            "UPDATE [OA_Log] " +
            "SET [ActionSource] =[ActionSource] + ' (Web API)'" +
            " WHERE [Action] = N'" + Action?.Replace("'", "''") + "'" +
            " AND [RecordID] = " + RecordID.ToString() +
            " AND [Date] >= '" + Utils.DateToSQLString(Date) + "'" +
            " AND [Date] <= '" + Utils.DateToSQLString(EndDate) + "'" +
            " AND [ActionSource]=N'" + ActionSource?.Replace("'", "''") + "'";

        // AFOU DIMIOURGI8IKE N EGINE RUN PREPEI NA FTIAXTEI TO LOG FT N E GINEI TO PRINT PROVLIMA
        MyTool.RunSQLCommand(MyQuery, MyDB.DBCeConnection, MyDB.DBConnection, MyDB.ConnectionTimeout, false, MyDB.oCeTrans, MyDB.oTrans);

        // Success depends only on ErrorNumber being zero; zero matched rows still count as
        // success.
        if (MyTool.ErrorNumber == 0)
        {
            InitialResult = true;
        }

        MyTool.Dispose();
        return InitialResult;
    }

    /// <summary>
    /// Replaces ActionSource outright with '(Web API)' on every LogIn row in the one-second window,
    /// whoever logged in.
    /// </summary>
    public static bool MarkLoginLogRecordWitWebAPI(DataBase MyDB, DateTime Date)
    {
        var InitialResult = false;
        DORVOTRO_Tools MyTool = new DORVOTRO_Tools();

        // MES KOME GERU E ME KATIO ORIAKO GIATI NA MEIOSEI TIS PIT8ANOTIT OPWS TO XREISIMOPOIO TORA
        var EndDate = Date.AddSeconds(1);
        string MyQuery =
            "UPDATE [OA_Log] " +
            "SET [ActionSource] ='(Web API)'" +
            " WHERE [Action] = N'LogIn' " +
            " AND [Date] >= '" + Utils.DateToSQLString(Date) + "'" +
            " AND [Date] <= '" + Utils.DateToSQLString(EndDate) + "'";

        // AFOU DIMIOURGI8IKE N EGINE RUN PREPEI NA FTIAXTEI TO LOG FT N E GINEI TO PRINT PROVLIMA
        MyTool.RunSQLCommand(MyQuery, MyDB.DBCeConnection, MyDB.DBConnection, MyDB.ConnectionTimeout, false, MyDB.oCeTrans, MyDB.oTrans);

        if (MyTool.ErrorNumber == 0)
        {
            InitialResult = true;
        }

        MyTool.Dispose();
        return InitialResult;
    }

    /// <summary>
    /// Builds an ISO 8601 date such as 2024-03-05T09:07:02; fractions of a second are dropped, so the
    /// window starts at the whole second.
    /// </summary>
    private static string DateToSQLString(DateTime p)
    {
        var InitialResult = p.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
        return InitialResult;
    }
}
