/*
 * An empty EventArgs subtype that carries no data beyond its type.
 */
using System;

namespace VELVETRO
{
    public class BeforeShowAttachArgs : EventArgs
    {
        public BeforeShowAttachArgs()
        {          
        }

      
    }
}
