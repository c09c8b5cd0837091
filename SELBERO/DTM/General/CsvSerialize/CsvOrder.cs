/*
 * An attribute holding one integer sort id, set by its constructor and read-only afterwards.
 */
using System;

namespace SELBERO.DTM.General.CsvSerialize
{
    public class CsvOrder : Attribute
    {
        public CsvOrder(int sortid)
        {
            this.Sortid = sortid;
        }

        public int Sortid
        {
            get;
            private set;
        }
    }
}
