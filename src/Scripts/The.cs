/*
 * Exceptions thrown by the library; E_NotSupported derives from E, so a handler for E also catches
 * it.
 */
using System;

namespace ni
{
    public static class The
    {
        public class E : Exception
        {
            public E(string message)
                : base(message)
            {
            }
        }

        public class E_NotSupported : E
        {
            public E_NotSupported(string message)
                : base(message)
            {
            }
        }
    }
}
