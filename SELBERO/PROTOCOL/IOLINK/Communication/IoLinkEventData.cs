/*
 * Holds one IO-Link event: instance, type, mode, error code and a timestamp. It can be built from
 * an XML element's attributes or from the semicolon-separated text that Serialize produces. Both
 * constructors let unreadable fields fall back to defaults instead of throwing. Hashkey gives a
 * key built from instance, type and error code.
 */
namespace SELBERO.PROTOCOL.IOLINK.Communication
{
    using System;
    using System.Text;
    using System.Xml;
    using SELBERO.DTM.General;

    public class IoLinkEventData
    {
        public enumIoLinkInstance Instance;
        public enumIoLinkType Type;
        public enumIoLinkMode Mode;
        public string EventErrorCode = "";
        /// <summary>
        /// Set when the object is created. The string constructor replaces it with the stored
        /// ticks, while the XML constructor keeps the creation time.
        /// </summary>
        public DateTime TimeStamp = DateTime.Now;

        /// <summary>
        /// Each attribute is parsed on its own. A missing attribute yields "", which makes
        /// Enum.Parse throw, so the field becomes notset. The parse is case-sensitive and also
        /// accepts numeric text.
        /// </summary>
        public IoLinkEventData(XmlElement nod)
        {
            try
            {
                Instance = (enumIoLinkInstance)(Enum.Parse(typeof(enumIoLinkInstance), ToolFunctions.GetXmlAttribute(nod, "instance", "")));
            }
            catch
            {
                Instance = enumIoLinkInstance.notset;
            }
            try
            {
                Type = (enumIoLinkType)(Enum.Parse(typeof(enumIoLinkType), ToolFunctions.GetXmlAttribute(nod, "type", "")));
            }
            catch
            {
                Type = enumIoLinkType.notset;
            }
            try
            {
                Mode = (enumIoLinkMode)(Enum.Parse(typeof(enumIoLinkMode), ToolFunctions.GetXmlAttribute(nod, "mode", "")));
            }
            catch
            {
                Mode = enumIoLinkMode.notset;
            }
            EventErrorCode = ToolFunctions.GetXmlAttribute(nod, "eventErrorCode", "");
        }
        /// <summary>
        /// Fields are matched by position: 0 is the ticks, 1 to 3 are the enums and 4 is the error
        /// code. A bad field keeps its default, and fields beyond the fifth are ignored. An error
        /// code that contains ";" is split apart, so only the text before its first semicolon is
        /// restored.
        /// </summary>
        public IoLinkEventData(string serializeddata)
        {
            string[] dat = serializeddata.Split(';');
            int cnt = 0;
            foreach (string xx in dat)
            {
                try
                {
                    switch (cnt)
                    {
                        case 0:
                            TimeStamp = new DateTime(Convert.ToInt64(xx));
                            break;
                        case 1:
                            Instance = (enumIoLinkInstance)(Enum.Parse(typeof(enumIoLinkInstance), xx));
                            break;
                        case 2:
                            Type = (enumIoLinkType)(Enum.Parse(typeof(enumIoLinkType), xx));
                            break;
                        case 3:
                            Mode = (enumIoLinkMode)(Enum.Parse(typeof(enumIoLinkMode), xx));
                            break;
                        case 4:
                            EventErrorCode = xx;
                            break;
                    }
                }
                catch
                {
                }
                cnt += 1;
            }
        }
        /// <summary>
        /// Writes the fields in the same order that the string constructor reads them. For example,
        /// a default event gives "&lt;ticks&gt;;notset;notset;notset;", and the empty error code
        /// leaves nothing after the last semicolon.
        /// </summary>
        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(TimeStamp.Ticks.ToString());
            sb.Append(";");
            sb.Append(Instance.ToString());
            sb.Append(";");
            sb.Append(Type.ToString());
            sb.Append(";");
            sb.Append(Mode.ToString());
            sb.Append(";");
            sb.Append(EventErrorCode);
            return sb.ToString();
        }

        /// <summary>
        /// Uses the numeric enum values and leaves out Mode and TimeStamp. For example, instance 1,
        /// type 2 and code "E1" give "1_2_E1", so events that differ only in mode or time share a
        /// key.
        /// </summary>
        public string Hashkey
        {
            get
            {
                return ((int)Instance).ToString() + "_" + ((int)Type).ToString() + "_" + EventErrorCode;
            }
        }
    }
}
