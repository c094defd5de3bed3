using GalmeBex;

namespace Tests
{
    static class KeyState
    {
        // The state a successful key login leaves. A DataBase finalized later would log the key
        // out under the next test, so the pending finalizers run first (twice: one held by a finalized form goes in the second).
        public static void LoggedIn()
        {
            for (int i = 0; i < 2; i++)
            {
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
            typeof(HASP_Tools).GetProperty("HaspExists").SetValue(null, true);
        }
    }
}
