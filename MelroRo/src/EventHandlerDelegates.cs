/*
 * Declares event handler delegate types in the usual sender-plus-arguments shape, each tied to its
 * own argument class, so that raisers and subscribers agree on one method signature per event.
 */
using System.Windows.Forms;

namespace MelroRo
{
    /// <summary>
    /// A subscribing method must take an object and exactly this argument type.
    /// </summary>
    public delegate void GetFormTableUpdateEventHandler(object sender, GetFormTableUpdateEventArgs e);
    public delegate void GetFormViewUpdateEventHandler(object sender, GetFormViewUpdateEventArgs e);
    public delegate void GetFormCeTableUpdateEventHandler(object sender, GetFormCeTableUpdateEventArgs e);
    public delegate void GetFormCeViewUpdateEventHandler(object sender, GetFormCeViewUpdateEventArgs e);
    public delegate void GetLogIDEventHandler(object sender, GetLogIDEventArgs e);
    public delegate void GetTaskMenuIDEventHandler(object sender, GetTaskMenuIDEventArgs e);
    public delegate void GetUsersIDEventHandler(object sender, GetUsersIDEventArgs e);
    public delegate void GetDepartmentIDEventHandler(object sender, GetDepartmentIDEventArgs e);
    public delegate void GetOperPeriodIDEventHandler(object sender, GetOperPeriodIDEventArgs e);
    /// <summary>
    /// Each delegate returns void, so invoking several subscribers yields no result.
    /// </summary>
    public delegate void GetPermissionsEventHandler(object sender, GetPermissionsEventArgs e);
}
