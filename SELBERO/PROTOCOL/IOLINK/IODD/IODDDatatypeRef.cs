/*
 * Refers to a datatype by id, matched against IODDDatatype.Id.
 */
using System.Xml.Serialization;

namespace SELBERO.PROTOCOL.IOLINK.IODD
{
    [XmlRoot("DatatypeRef")]
    public class IODDDatatypeRef
    {
        [XmlAttribute("datatypeId")]
        public string Id { get; set; }
    }
}
