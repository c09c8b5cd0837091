/*
 * An attribute holding one name string, set by its constructor and read-only afterwards.
 */
using System;

namespace SELBERO.DTM.General.CsvSerialize
{
    public class CsvName : Attribute
    {
        public CsvName(string name)
        {
            Name = name;
        }

        public string Name
        {
            get;
            private set;
        }
    }
}
