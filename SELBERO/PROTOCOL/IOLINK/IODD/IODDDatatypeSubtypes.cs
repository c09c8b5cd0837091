/*
 * Concrete IODD datatype kinds whose XmlType names are the xsi:type values resolved through the
 * base class's XmlInclude list. Integer kinds carry an optional value range and any number of
 * named single values. Records carry their items. Boolean and string kinds add nothing beyond id
 * and bit length.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SELBERO.PROTOCOL.IOLINK.IODD
{
    [XmlRoot("BooleanT", Namespace = "http://www.io-link.com/IODD/2010/10")]
    [XmlType("BooleanT", Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class IODDDatatypeBooleanT : IODDDatatype
    { }

    [XmlRoot("StringT", Namespace = "http://www.io-link.com/IODD/2010/10")]
    [XmlType("StringT", Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class IODDDatatypeStringT : IODDDatatype
    { }

    [XmlRoot("IntegerT", Namespace = "http://www.io-link.com/IODD/2010/10")]
    [XmlType("IntegerT", Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class IODDDatatypeIntegerT : IODDDatatype
    {
        /// <summary>
        /// Null when no ValueRange element is present; GetValueRange then reports only the single
        /// values.
        /// </summary>
        [XmlElement("ValueRange")]
        public IODDValueRangeInteger ValueRange { get; set; }

        /// <summary>
        /// Each SingleValue child becomes one entry, which IODDDescriptor turns into a one-point
        /// range.
        /// </summary>
        [XmlElement("SingleValue")]
        public List<IODDSingleValueInt> SingleValueList { get; set; }
    }

    [XmlRoot("UIntegerT", Namespace = "http://www.io-link.com/IODD/2010/10")]
    [XmlType("UIntegerT", Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class IODDDatatypeUIntegerT : IODDDatatype
    {
        [XmlElement("ValueRange")]
        public IODDValueRangeUInteger ValueRange { get; set; }

        [XmlElement("SingleValue")]
        public List<IODDSingleValueUInt> SingleValueList { get; set; }
    }

    [XmlRoot("RecordT", Namespace = "http://www.io-link.com/IODD/2010/10")]
    [XmlType("RecordT", Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class IODDDatatypeRecordT : IODDDatatype
    {
        /// <summary>
        /// Each item names a subindex and its own datatype reference. GetValueRange uses this to
        /// resolve a record subindex to a concrete datatype.
        /// </summary>
        [XmlElement("RecordItem")]
        public List<IODDRecordItem> RecordItemList { get; set; }
    }
}
