/*
 * An attribute holding one format string, set by its constructor and read-only afterwards.
 */
using System;

namespace SELBERO.DTM.General.CsvSerialize
{
    public class CsvFormat : Attribute
    {
        public CsvFormat(string format)
        {
            this.Format = format;
        }

        public string Format
        {
            get;
            private set;
        }
    }
}
