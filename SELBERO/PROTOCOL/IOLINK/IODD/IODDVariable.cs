/*
 * Serialization shapes for IODD variable entries. StdVariableRef selects a standard variable by id
 * and may supply its default. Variable gives an index, a default, a datatype reference and
 * per-subindex record defaults.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;

namespace SELBERO.PROTOCOL.IOLINK.IODD
{
    [XmlRoot("StdVariableRef")]
    public class IODDStdVariableRef
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("defaultValue")]
        public string DefaultValue { get; set; }
    }

    [XmlRoot("Variable")]
    public class IODDVariable
    {
        [XmlAttribute("id")]
        public string Id { get; set; }
        
        /// <summary>
        /// The lookup key used by IODDDescriptor; a missing attribute reads as 0.
        /// </summary>
        [XmlAttribute("index")]
        public int Index { get; set; }

        [XmlAttribute("defaultValue")]
        public string DefaultValue { get; set; }

        [XmlElement("DatatypeRef")]
        public IODDDatatypeRef DatatypeRef { get; set; }

        [XmlElement("RecordItemInfo")]
        public List<IODDRecordItemInfo> RecordItemInfoList { get; set; }
    }
}
