/*
 * Declares an empty class with no members, alongside these namespace aliases.
 */
using OI=OA_InterfaceOptions;
using TS=GalmeBex;
using OT = OA_BusinessObject;
using DevExpress.XtraReports.UI;

namespace IxsaLor
{
    class DevExpress_FAQ
    {
    }
}
