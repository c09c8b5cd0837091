/*
 * Two communication exceptions with fixed message prefixes: one for a missing connection, one
 * naming the kind of timeout.
 */
using System;

namespace SELBERO.DTM.Exceptions
{
    public class ExceptionCommNoConnection : Exception
    {
        public ExceptionCommNoConnection() : base("Communication error: No connection") { }
    }
    public class ExceptionCommTimeout : Exception
    {
        public ExceptionCommTimeout(string timeouttype) : base("Communication timeout: " + timeouttype) { }
    }
}
