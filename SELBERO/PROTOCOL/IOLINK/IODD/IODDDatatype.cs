/*
 * Abstract XML-serialization base for IODD Datatype elements in the 2010/10 IODD namespace.
 * XmlInclude registers the five concrete kinds, so the serializer picks one from the element's
 * xsi:type. An element without bitLength reads as 0.
 */
using System.Xml.Serialization;
using System.Xml;

namespace SELBERO.PROTOCOL.IOLINK.IODD
{
    [XmlInclude(typeof(IODDDatatypeRecordT))]
    [XmlInclude(typeof(IODDDatatypeUIntegerT))]
    [XmlInclude(typeof(IODDDatatypeIntegerT))]
    [XmlInclude(typeof(IODDDatatypeBooleanT))]
    [XmlInclude(typeof(IODDDatatypeStringT))]
    [XmlRoot("Datatype", Namespace = "http://www.io-link.com/IODD/2010/10")]
    public abstract class IODDDatatype
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("bitLength")]
        public int BitLength { get; set; }
    }
}
