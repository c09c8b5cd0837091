/*
 * An attribute holding one caption string, set by its constructor and read-only afterwards.
 */
using System;

namespace SELBERO.DTM.General.CsvSerialize
{
    public class CsvCaption : Attribute
    {
        public CsvCaption(string caption)
        {
            this.Caption = caption;
        }

        public string Caption
        {
            get;
            private set;
        }
    }
}
