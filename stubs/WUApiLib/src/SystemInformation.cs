// Stand-in for WUApiLib's SystemInformation (a COM object of Windows Update): the types only; no object is made here.
namespace WUApiLib
{
    public interface ISystemInformation
    {
        bool RebootRequired { get; }
    }

    public interface SystemInformation : ISystemInformation
    {
    }
}
