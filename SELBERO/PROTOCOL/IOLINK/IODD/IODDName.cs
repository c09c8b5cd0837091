/*
 * Holds only the textId of a Name element, not the text itself.
 */
using System.Xml.Serialization;

namespace SELBERO.PROTOCOL.IOLINK.IODD
{
    [XmlRoot("Name")]
    public class IODDName
    {
        [XmlAttribute("textId")]
        public string TextId { get; set; }
    }
}
