/*
 * Holds a public array of ResourceManager objects and adds no behavior around it.
 */
using System.Resources;

namespace VELVETRO
{
    public class ClassRM
    {
        public ResourceManager[] GlobalRM;
    }
}
