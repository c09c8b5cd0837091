/*
 * Named allowed values for unsigned and signed integer datatypes. Both map the same SingleValue
 * element and differ only in the numeric type of value.
 */
using System.Xml.Serialization;

namespace SELBERO.PROTOCOL.IOLINK.IODD
{
    [XmlRoot("SingleValue")]
    public class IODDSingleValueUInt
    {
        [XmlAttribute("value")]
        public uint Value { get; set; }

        [XmlElement("Name")]
        public IODDName Name { get; set; }
    }

    [XmlRoot("SingleValue")]
    public class IODDSingleValueInt
    {
        [XmlAttribute("value")]
        public int Value { get; set; }

        [XmlElement("Name")]
        public IODDName Name { get; set; }
    }
}
