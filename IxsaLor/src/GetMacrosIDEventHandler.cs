/*
 * Defines the handler signature that receives a sender plus a GetMacrosIDEventArgs payload.
 */
namespace IxsaLor
{  
    public delegate void GetMacrosIDEventHandler(object sender, GetMacrosIDEventArgs e);
}
