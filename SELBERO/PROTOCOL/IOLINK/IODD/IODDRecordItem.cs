/*
 * Serialization shapes for record entries. RecordItemInfo, under a variable, gives a subindex its
 * default value. RecordItem, inside a RecordT datatype, gives a subindex its bit offset, datatype
 * reference and name.
 */
using System.Xml.Serialization;

namespace SELBERO.PROTOCOL.IOLINK.IODD
{
    [XmlRoot("RecordItemInfo")]
    public class IODDRecordItemInfo
    {
        [XmlAttribute("subindex")]
        public int SubIndex { get; set; }

        [XmlAttribute("defaultValue")]
        public string DefaultValue { get; set; }
    }

    [XmlRoot("RecordItem")]
    public class IODDRecordItem
    {
         [XmlAttribute("subindex")]
         public int SubIndex { get; set; }

         [XmlAttribute("bitOffset")]
         public int BitOffset { get; set; }

         [XmlElement("DatatypeRef")]
         public IODDDatatypeRef DatatypeRef { get; set; }

         [XmlElement("Name")]
         public IODDName Name { get; set; }
    }
}
