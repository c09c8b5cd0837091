/*
 * Describes one deserialization problem as a line number, a column name, the value text and the
 * exception raised. The constructor is internal, so only code in this assembly creates instances,
 * and all properties are read-only outside.
 */
using System;

namespace SELBERO.DTM.General.CsvSerialize
{
    public class CsvDeserializeError
    {
        internal CsvDeserializeError(int line, string column, string value, Exception exception)
        {
            this.Line = line;
            this.Column = column;
            this.Value = value;
            this.Exception = exception;
        }

        public int Line
        {
            get;
            private set;
        }

        public string Column
        {
            get;
            private set;
        }

        public string Value
        {
            get;
            private set;
        }

        public Exception Exception
        {
            get;
            private set;
        }
    }
}
