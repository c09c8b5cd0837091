// Stand-in for an IO-Link master as the frame's communication channel (FDT 1.2 IFdtCommunication, IO-Link
// transaction XML) with a VIM3 vibration sensor behind it. The device keeps its parameters as bytes per ISDU
// index, stores what is written, answers system commands at index 2 and computes its process data from its own
// state (simulated vibration and temperature, switch bits from its switch points). Every request is answered
// exactly once on the master's own thread. A plain simulation: no hardware, no real IO-Link timing.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Xml;
using CWBaseDefinitions;
using Jigfdt.Fdt100;

namespace Stubs
{
    public class IoLinkMaster : IFdtCommunication
    {
        public const string ProtocolId = "2C4CD8B8-D509-4ECB-94A7-019F12569C8B";
        const string CXML_START = "<FDT xmlns=\"x-schema:FDTIOLinkCommunicationSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">";
        const string CXML_END = "</FDT>";

        // IO-Link ISDU error codes (ErrorCode 0x80, AdditionalCode)
        const int CERR = 0x80, CIDX_NOTAVAIL = 0x11, CSUBIDX_NOTAVAIL = 0x12, CACCESS_DENIED = 0x23,
            CVAL_OUTOFRANGE = 0x30, CLEN_OVERRUN = 0x33, CLEN_UNDERRUN = 0x34, CFUNC_NOTAVAIL = 0x35;

        // fields of the records that can be written one field at a time (subindex 1..n), byte lengths in order
        static readonly Dictionary<int, int[]> s_Fields = new Dictionary<int, int[]>();
        static readonly HashSet<int> s_Writable = new HashSet<int> { 24, 25, 26, 96, 112, 113, 114, 115, 116, 117, 120 };
        static readonly HashSet<int> s_Strings = new HashSet<int> { 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27 };

        static IoLinkMaster()
        {
            for (int i = 64; i <= 78; i += 2)
            {
                s_Fields[i] = new[] { 4, 4 };        // switch points: u32 SP1, u32 SP2
                s_Fields[i + 1] = new[] { 1, 1 };    // switch config: logic, mode (+4 reserved bytes)
                s_Writable.Add(i); s_Writable.Add(i + 1);
            }
            for (int i = 84; i <= 91; i++) s_Writable.Add(i);    // off-delays
            for (int i = 208; i <= 211; i++) { s_Fields[i] = new[] { 4, 2, 2 }; s_Writable.Add(i); }  // maintenance config
            s_Fields[117] = new[] { 4, 4 };          // IQ temperature limits
        }

        readonly object m_Sync = new object();
        readonly Dictionary<int, byte[]> m_Start = new Dictionary<int, byte[]>();
        readonly Dictionary<int, byte[]> m_Params = new Dictionary<int, byte[]>();
        readonly Dictionary<string, IFdtCommunicationEvents> m_Connections = new Dictionary<string, IFdtCommunicationEvents>();
        readonly BlockingCollection<Action> m_Answers = new BlockingCollection<Action>();
        readonly DateTime m_PowerOn = DateTime.Now;
        readonly bool[] m_SwitchActive = new bool[8];
        int m_NextCommRef;

        /// <summary>The identity the device reports at index 0 (bytes 7..8 vendor ID, 9..11 device ID).</summary>
        public IoLinkMaster(ushort vendorId = 0x0001, uint deviceId = 0x100705)
        {
            VendorId = vendorId;
            DeviceId = deviceId;
            byte[] id = Hex("00321700118F00000000000000000000");
            id[7] = (byte)(vendorId >> 8); id[8] = (byte)vendorId;
            id[9] = (byte)(deviceId >> 16); id[10] = (byte)(deviceId >> 8); id[11] = (byte)deviceId;
            m_Start[0] = id;
            Str(16, "Dordevel+Quadalio"); Str(17, "Vibration measurement"); Str(18, "VIM3"); Str(19, "VIM3-IOL-0001");
            Str(20, "Vibration sensor"); Str(21, "12345678"); Str(22, "HW01"); Str(23, "FW1.0.6");
            Str(24, ""); Str(25, ""); Str(26, ""); Str(27, "www.dordevel-quadalio.example");
            m_Start[36] = Hex("00");
            m_Start[37] = Hex("000000000000000000000000");
            for (int i = 64; i <= 79; i++) m_Start[i] = Hex(i % 2 == 0 ? "0000000000000000" : "000000000000");
            for (int i = 84; i <= 91; i++) m_Start[i] = Hex("0000");
            m_Start[96] = Hex("00"); m_Start[112] = Hex("00"); m_Start[113] = Hex("00");
            m_Start[114] = Hex("00000080"); m_Start[115] = Hex("0000000E"); m_Start[116] = Hex("0000000E");
            m_Start[117] = Hex("FFFFFFD800000050");
            m_Start[120] = Hex("0000");
            for (int i = 208; i <= 211; i++) m_Start[i] = Hex("0000000000000000");
            for (int i = 216; i <= 219; i++) m_Start[i] = Hex("0000000C0003");
            m_Start[221] = Hex("000010E1");
            m_Start[223] = Hex("0000");
            m_Start[224] = Hex("000010E1");
            m_Start[225] = Hex("00");
            m_Start[226] = Hex("00000002000155EC23");
            m_Start[227] = Hex("00000039000D2F000000A8C000000E10");
            foreach (KeyValuePair<int, byte[]> p in m_Start) m_Params[p.Key] = (byte[])p.Value.Clone();

            Thread worker = new Thread(delegate ()
            {
                foreach (Action answer in m_Answers.GetConsumingEnumerable())
                {
                    try { answer(); } catch (Exception) { }
                }
            });
            worker.IsBackground = true;
            worker.Name = "IoLinkMaster";
            worker.Start();
        }

        public ushort VendorId { get; private set; }
        public uint DeviceId { get; private set; }

        /// <summary>The device's record at an ISDU index (a copy; null when it has none); set replaces it, null removes it.</summary>
        public byte[] this[int index]
        {
            get { lock (m_Sync) { byte[] b; return m_Params.TryGetValue(index, out b) ? (byte[])b.Clone() : null; } }
            set { lock (m_Sync) { if (value == null) m_Params.Remove(index); else m_Params[index] = (byte[])value.Clone(); } }
        }

        #region IFdtCommunication

        public string GetSupportedProtocols()
        {
            return CXML_START + "<fdt:BusCategories><fdt:BusCategory busCategory=\"" + ProtocolId + "\"/></fdt:BusCategories>" + CXML_END;
        }

        public bool ConnectRequest(IFdtCommunicationEvents callback, string invokeId, string protocolId, string fdtXml)
        {
            if (callback == null || Request(fdtXml, "ConnectRequest") == null)
                return false;
            string commRef;
            lock (m_Sync)
            {
                commRef = "CR" + (++m_NextCommRef);
                m_Connections[commRef] = callback;
            }
            string answer = !string.IsNullOrEmpty(protocolId) && !string.Equals(protocolId.Trim('{', '}'), ProtocolId, StringComparison.OrdinalIgnoreCase)
                ? CXML_START + "<fdt:CommunicationError communicationError=\"noConnection\" descriptor=\"protocol not supported\"/>" + CXML_END
                : CXML_START + "<ConnectResponse communicationReference=\"" + commRef + "\"/>" + CXML_END;
            m_Answers.Add(() => callback.OnConnectResponse(invokeId, answer));
            return true;
        }

        public bool DisconnectRequest(string invokeId, string fdtXml)
        {
            XmlElement req = Request(fdtXml, "DisconnectRequest");
            IFdtCommunicationEvents callback = Callback(req);
            if (callback == null)
                return false;
            string commRef = req.GetAttribute("communicationReference");
            lock (m_Sync) m_Connections.Remove(commRef);
            string answer = CXML_START + "<DisconnectResponse communicationReference=\"" + commRef + "\"/>" + CXML_END;
            m_Answers.Add(() => callback.OnDisconnectResponse(invokeId, answer));
            return true;
        }

        public bool TransactionRequest(string invokeId, string fdtXml)
        {
            XmlElement req = Request(fdtXml, null);
            IFdtCommunicationEvents callback = Callback(req);
            if (callback == null)
                return false;
            m_Answers.Add(() => callback.OnTransactionResponse(invokeId, CXML_START + Answer(req) + CXML_END));
            return true;
        }

        #endregion

        static XmlElement Request(string fdtXml, string name)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(fdtXml);
                foreach (XmlNode n in doc.DocumentElement.ChildNodes)
                    if (n is XmlElement && (name == null || n.LocalName == name))
                        return (XmlElement)n;
            }
            catch (Exception) { }
            return null;
        }

        IFdtCommunicationEvents Callback(XmlElement req)
        {
            IFdtCommunicationEvents callback = null;
            if (req != null)
                lock (m_Sync) m_Connections.TryGetValue(req.GetAttribute("communicationReference"), out callback);
            return callback;
        }

        /// <summary>The response element for one transaction request (runs on the master's thread).</summary>
        string Answer(XmlElement req)
        {
            string commRef = " communicationReference=\"" + req.GetAttribute("communicationReference") + "\"";
            int index, sub, add = 0;
            byte[] data = new byte[0];
            switch (req.LocalName)
            {
                case "ReadRequest":
                    int.TryParse(req.GetAttribute("index"), out index);
                    int.TryParse(req.GetAttribute("subIndex"), out sub);
                    lock (m_Sync) add = Read(index, sub, out data);
                    return "<ReadResponse" + commRef + " index=\"" + index + "\" subIndex=\"" + sub + "\"" + Codes(add)
                        + "><fdt:CommunicationData byteArray=\"" + BaseFunctions.ConvertByteArrayToString(data) + "\"/></ReadResponse>";
                case "WriteRequest":
                    int.TryParse(req.GetAttribute("index"), out index);
                    int.TryParse(req.GetAttribute("subIndex"), out sub);
                    foreach (XmlNode n in req.ChildNodes)
                        if (n.LocalName == "CommunicationData")
                            data = BaseFunctions.ConvertStringToByteArray(((XmlElement)n).GetAttribute("byteArray"));
                    lock (m_Sync) add = Write(index, sub, data);
                    return "<WriteResponse" + commRef + " index=\"" + index + "\" subIndex=\"" + sub + "\"" + Codes(add) + "/>";
                case "ReadProcessDataRequest":
                    if (string.Equals(req.GetAttribute("direction"), "input", StringComparison.OrdinalIgnoreCase))
                        lock (m_Sync) data = ProcessDataIn();
                    return "<ReadProcessDataResponse" + commRef + Codes(0)
                        + "><fdt:CommunicationData byteArray=\"" + BaseFunctions.ConvertByteArrayToString(data) + "\"/></ReadProcessDataResponse>";
                case "SubscribeRequest":
                case "UnsubscribeRequest":   // the VIM3 raises no events: nothing to send after subscribing
                    return "<" + req.LocalName.Replace("Request", "Response") + commRef + "/>";
                default:
                    return "<fdt:CommunicationError communicationError=\"dtmSpecific\" descriptor=\"" + req.LocalName + " not supported\"/>";
            }
        }

        static string Codes(int additionalCode)
        {
            return " errorCode=\"" + (additionalCode == 0 ? 0 : CERR) + "\" additionalCode=\"" + additionalCode + "\"";
        }

        /// <summary>ISDU read: the whole record at subindex 0, one field at 1..n; returns the additional code (0 = ok).</summary>
        int Read(int index, int sub, out byte[] data)
        {
            data = new byte[0];
            byte[] record;
            if (!m_Params.TryGetValue(index, out record))
                return index == 2 ? CACCESS_DENIED : CIDX_NOTAVAIL;
            int offset, length;
            if (!Field(index, sub, record.Length, out offset, out length))
                return CSUBIDX_NOTAVAIL;
            data = new byte[length];
            Array.Copy(record, offset, data, 0, length);
            return 0;
        }

        int Write(int index, int sub, byte[] data)
        {
            if (index == 2)
                return sub == 0 && data.Length == 1 ? SystemCommand(data[0]) : CVAL_OUTOFRANGE;
            byte[] record;
            if (!m_Params.TryGetValue(index, out record))
                return CIDX_NOTAVAIL;
            if (!s_Writable.Contains(index))
                return CACCESS_DENIED;
            if (s_Strings.Contains(index))
            {
                if (sub != 0) return CSUBIDX_NOTAVAIL;
                if (data.Length > 32) return CLEN_OVERRUN;
                m_Params[index] = data.Length == 1 && data[0] == 0 ? new byte[0] : data;   // "" is sent as one 00 byte
                return 0;
            }
            int offset, length;
            if (!Field(index, sub, record.Length, out offset, out length))
                return CSUBIDX_NOTAVAIL;
            if (data.Length != length)
                return data.Length > length ? CLEN_OVERRUN : CLEN_UNDERRUN;
            Array.Copy(data, 0, record, offset, length);
            return 0;
        }

        bool Field(int index, int sub, int recordLength, out int offset, out int length)
        {
            offset = 0; length = recordLength;
            if (sub == 0) return true;
            int[] fields;
            if (!s_Fields.TryGetValue(index, out fields) || sub > fields.Length) return false;
            for (int i = 0; i < sub - 1; i++) offset += fields[i];
            length = fields[sub - 1];
            return offset + length <= recordLength;
        }

        int SystemCommand(byte cmd)
        {
            switch (cmd)
            {
                case 0x81:  // application reset: the application's parameters back to their start values, the tags stay
                    foreach (int i in s_Writable)
                        if (i < 24 || i > 26) m_Params[i] = (byte[])m_Start[i].Clone();
                    Array.Clear(m_SwitchActive, 0, m_SwitchActive.Length);
                    return 0;
                case 0x83:  // restore factory settings: everything back to its start values
                    foreach (KeyValuePair<int, byte[]> p in m_Start) m_Params[p.Key] = (byte[])p.Value.Clone();
                    Array.Clear(m_SwitchActive, 0, m_SwitchActive.Length);
                    return 0;
                case 0xB0:  // maintenance reset: overrun counters and times, time since maintenance, maintenance alarms
                    for (int i = 216; i <= 219; i++) m_Params[i] = new byte[6];
                    m_Params[221] = new byte[4];
                    m_Params[223] = new byte[2];
                    return 0;
                default:
                    return CFUNC_NOTAVAIL;
            }
        }

        /// <summary>
        /// PD in, 16 bytes: per channel (v-RMS, a-RMS ×0.01 mm/s|g; a-peak ×0.01 g; temperature °C) a u16 value,
        /// a detail byte and a byte with the states of its two switches (bit0, bit1); bit4 of the last byte is the
        /// maintenance warning (any maintenance alarm set).
        /// </summary>
        byte[] ProcessDataIn()
        {
            double t = (DateTime.Now - m_PowerOn).TotalSeconds;
            int[] values =
            {
                (int)(150 + 100 * Math.Sin(t * 2 * Math.PI / 20)),        // v-RMS 0.50 .. 2.50 mm/s
                (int)(30 + 20 * Math.Sin(t * 2 * Math.PI / 15 + 1)),      // a-RMS 0.10 .. 0.50 g
                (int)(90 + 60 * Math.Sin(t * 2 * Math.PI / 10 + 2)),      // a-peak 0.30 .. 1.50 g
                (int)Math.Round(35 + 3 * Math.Sin(t * 2 * Math.PI / 60)) // temperature 32 .. 38 °C
            };
            byte[] pd = new byte[16];
            for (int ch = 0; ch < 4; ch++)
            {
                pd[ch * 4] = (byte)(values[ch] >> 8);
                pd[ch * 4 + 1] = (byte)values[ch];
                for (int sw = 0; sw < 2; sw++)
                    if (Switch(ch * 2 + sw, values[ch]))
                        pd[ch * 4 + 3] |= (byte)(1 << sw);
            }
            if (m_Params[223][0] != 0 || m_Params[223][1] != 0)
                pd[15] |= 0x10;
            return pd;
        }

        /// <summary>
        /// One switching signal (switch points at 64+2n, config at 65+2n, in the units of the PD value). Mode:
        /// 0 off, 1 single point (on above SP1), 2 window (on between SP1 and SP2), 3 two-point (on above the higher,
        /// off below the lower point); logic 0 high-active, 1 low-active.
        /// </summary>
        bool Switch(int n, int value)
        {
            byte[] sp = m_Params[64 + 2 * n], cfg = m_Params[65 + 2 * n];
            long sp1 = (uint)(sp[0] << 24 | sp[1] << 16 | sp[2] << 8 | sp[3]);
            long sp2 = (uint)(sp[4] << 24 | sp[5] << 16 | sp[6] << 8 | sp[7]);
            bool active;
            switch (cfg[1])
            {
                case 1: active = value > sp1; break;
                case 2: active = value >= Math.Min(sp1, sp2) && value <= Math.Max(sp1, sp2); break;
                case 3: active = value > Math.Max(sp1, sp2) || (m_SwitchActive[n] && value >= Math.Min(sp1, sp2)); break;
                default: m_SwitchActive[n] = false; return false;
            }
            m_SwitchActive[n] = active;
            return cfg[0] == 1 ? !active : active;
        }

        void Str(int index, string s) { m_Start[index] = Encoding.UTF8.GetBytes(s); }

        static byte[] Hex(string s) { return BaseFunctions.ConvertStringToByteArray(s); }
    }
}
