/*
 * Process-wide static settings that other code sets and reads: an array of resource managers for
 * translated texts, a token time-out in minutes, the revenue service address, and a HASP location
 * given either as local or as an IP address. Nothing here reads configuration, so each value keeps
 * its default until something assigns it.
 */
using System;
using System.Resources;

public static class GlobalData
{
    private static Int32 _MyReadWebAPIconfig = 0;

    // resources
    private static ResourceManager[] _GlobalRM;
    public static ResourceManager[] GlobalRM
    {
        get
        {
            return _GlobalRM;
        }
        set
        {
            _GlobalRM = value;
        }
    }

    /// <summary>
    /// Reads and writes _MyReadWebAPIconfig, which starts at 0.
    /// </summary>
    public static int TokenTimOutLimitInMinutes
    {
        get
        {
            return _MyReadWebAPIconfig;
        }
        set
        {
            _MyReadWebAPIconfig = value;
        }
    }
    /// <summary>
    /// True when HASP_IsLocal is set or HASP_IPAddress holds non-whitespace text; an address set to
    /// null makes this getter throw, because Trim is called on it.
    /// </summary>
    public static bool HASP_Info
    {
        get
        {
            if (_HASP_IsLocal || _HASP_IPAddress.Trim() != "") return true;
            else return false;
        }
    }
    private static bool _HASP_IsLocal = false;
    public static bool HASP_IsLocal
    {
        get
        {
            return _HASP_IsLocal;
        }
        set
        {
            _HASP_IsLocal = value;
        }
    }
    // the address of the tax service's waybill endpoint (RevenueServiceURL in OAWebAPI.config)
    public static string RevenueServiceURL { get; set; } = "";
    private static string _HASP_IPAddress = "";
    public static string HASP_IPAddress
    {
        get
        {
            return _HASP_IPAddress;
        }
        set
        {
            _HASP_IPAddress = value;
        }
    }
}
