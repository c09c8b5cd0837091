/*
 * Range shapes as read from IODD XML for signed and unsigned integers, plus IODDValueRange, a pair
 * of decimal bounds returned by GetValueRange for either kind.
 */
using System;
using System.Xml.Serialization;

namespace SELBERO.PROTOCOL.IOLINK.IODD
{
    [XmlRoot("ValueRange")]
    public class IODDValueRangeInteger
    {
        [XmlAttribute("lowerValue")]
        public int LowerValue { get; set; }

        [XmlAttribute("upperValue")]
        public int UpperValue { get; set; }
    }

    [XmlRoot("ValueRange")]
    public class IODDValueRangeUInteger
    {
        [XmlAttribute("lowerValue")]
        public uint LowerValue { get; set; }

        [XmlAttribute("upperValue")]
        public uint UpperValue { get; set; }
    }

    public class IODDValueRange
    {
        /// <summary>
        /// Takes any value Convert.ToDecimal accepts; int and uint both convert exactly. Only code
        /// in this assembly can create ranges.
        /// </summary>
        internal IODDValueRange(object lowervalue, object uppervalue)
        {
            LowerValue = Convert.ToDecimal(lowervalue);
            UpperValue = Convert.ToDecimal(uppervalue);
        }

        public decimal LowerValue { get; private set; }
        public decimal UpperValue { get; private set; }
    }
}
