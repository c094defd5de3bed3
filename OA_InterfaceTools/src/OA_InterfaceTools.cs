namespace OA_InterfaceTools
{
    /// <summary>
    /// The parts import this namespace (using OA_InterfaceTools;) but call nothing in it; this class
    /// only makes the namespace exist.
    /// </summary>
    internal static class InterfaceTools
    {
    }
}
