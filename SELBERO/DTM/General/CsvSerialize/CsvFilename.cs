/*
 * An attribute holding one file name string, set by its constructor and read-only afterwards.
 */
using System;

namespace SELBERO.DTM.General.CsvSerialize
{
    public class CsvFilename : Attribute
    {
        public CsvFilename(string filename)
        {
            Filename = filename;
        }

        public string Filename
        {
            get;
            private set;
        }
    }
}
