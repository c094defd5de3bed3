using GalmeBex;

namespace Tests
{
    static class KeyState
    {
        // The state a successful key login leaves. A DataBase finalized later would log the key
        // out under the next test, so the pending finalizers run first.
        public static void LoggedIn()
        {
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            typeof(HASP_Tools).GetProperty("HaspExists").SetValue(null, true);
        }
    }
}
