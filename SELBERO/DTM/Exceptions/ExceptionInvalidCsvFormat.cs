/*
 * An exception for unreadable CSV input. The second constructor keeps the underlying failure as
 * the inner exception.
 */
using System;

namespace SELBERO.DTM.Exceptions
{
    /// <summary>
    ///  ExceptionInvalidCsvFormat
    /// </summary>
    public class ExceptionInvalidCsvFormat : Exception
    {
        public ExceptionInvalidCsvFormat(string message) : base(message) { }

        public ExceptionInvalidCsvFormat(string message, Exception ex): base(message, ex) { }
    }
}
