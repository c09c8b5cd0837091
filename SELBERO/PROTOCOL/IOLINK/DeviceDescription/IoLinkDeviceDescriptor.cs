/*
 * Device descriptor built from a device-list XML element. It adds an IODD file name and five
 * single-byte IO-Link identification values, read from optional attributes in the constructor and
 * written back by SaveAttributes. The IODD file is parsed on first access to IODDDescriptor. The
 * result is shared through a static cache, so descriptors naming the same file reuse one parsed
 * IODDDescriptor.
 */
using System.Collections.Generic;
using System.Xml;
using System.Runtime.InteropServices;
using SELBERO.DTM;
using SELBERO.DTM.General;
using SELBERO.DTM.DeviceDescription;

namespace SELBERO.PROTOCOL.IOLINK.DeviceDescription
{
    [ComVisible(false)]
    public class IoLinkDeviceDescriptor : DeviceDescriptor
    {
        const string CIOLINKVENDORID1 = "IOLinkVendorId1";
        const string CIOLINKVENDORID2 = "IOLinkVendorId2";
        const string CIOLINKDEVICEID1 = "IOLinkDeviceId1";
        const string CIOLINKDEVICEID2 = "IOLinkDeviceId2";
        const string CIOLINKDEVICEID3 = "IOLinkDeviceId3";
        const string CIODD = "IODD";

        private string m_Datapath;

        public IoLinkDeviceDescriptor(XmlElement deviceelement, string datapath, string id)
            : base(deviceelement, datapath, id)
        {
            // Kept so IODDDescriptor can later combine it with IODDName into the file path.
            m_Datapath = datapath;

            // Each attribute is optional. A missing one leaves IODDName null or the byte at its
            // initial value 0.
            if (deviceelement.HasAttribute(CIODD))
                IODDName = deviceelement.GetAttribute(CIODD);

            if (deviceelement.HasAttribute(CIOLINKVENDORID1))
                m_IoLinkVendorId1 = ToolFunctions.ToByte(deviceelement.GetAttribute(CIOLINKVENDORID1));
            if (deviceelement.HasAttribute(CIOLINKVENDORID2))
                m_IoLinkVendorId2 = ToolFunctions.ToByte(deviceelement.GetAttribute(CIOLINKVENDORID2));
            if (deviceelement.HasAttribute(CIOLINKDEVICEID1))
                m_IoLinkDeviceId1 = ToolFunctions.ToByte(deviceelement.GetAttribute(CIOLINKDEVICEID1));
            if (deviceelement.HasAttribute(CIOLINKDEVICEID2))
                m_IoLinkDeviceId2 = ToolFunctions.ToByte(deviceelement.GetAttribute(CIOLINKDEVICEID2));
            if (deviceelement.HasAttribute(CIOLINKDEVICEID3))
                m_IoLinkDeviceId3 = ToolFunctions.ToByte(deviceelement.GetAttribute(CIOLINKDEVICEID3));

        }

        /// <summary>
        /// Holds nothing to release and reports true without calling the base.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            return true;
        }

        private byte m_IoLinkVendorId1 = 0;
        public byte IoLinkVendorId1 { get { return m_IoLinkVendorId1; } }
        private byte m_IoLinkVendorId2 = 0;
        public byte IoLinkVendorId2 { get { return m_IoLinkVendorId2; } }
        private byte m_IoLinkDeviceId1 = 0;
        public byte IoLinkDeviceId1 { get { return m_IoLinkDeviceId1; } }
        private byte m_IoLinkDeviceId2 = 0;
        public byte IoLinkDeviceId2 { get { return m_IoLinkDeviceId2; } }
        private byte m_IoLinkDeviceId3 = 0;
        public byte IoLinkDeviceId3 { get { return m_IoLinkDeviceId3; } }
        public string IODDName { get; private set; }

        /// <summary>
        /// Shared by every instance and guarded by locking on itself. Entries are never removed, so
        /// a parsed IODD stays in memory for the life of the process.
        /// </summary>
        private static Dictionary<string, IODD.IODDDescriptor> m_IODDDescriptorList = new Dictionary<string, IODD.IODDDescriptor>();

        private IODD.IODDDescriptor m_IODDDescriptor = null;

        public IODD.IODDDescriptor IODDDescriptor
        {
            get
            {
                // An empty or missing name yields null. Once the instance field is set, later
                // reads skip the cache entirely. A file that fails to parse is cached too, because
                // the IODDDescriptor constructor catches the error and keeps it in LoadException.
                if (!string.IsNullOrEmpty(IODDName) && m_IODDDescriptor == null)
                {
                    lock (m_IODDDescriptorList)
                    {
                        if (m_IODDDescriptorList.ContainsKey(IODDName))
                            m_IODDDescriptor = m_IODDDescriptorList[IODDName];
                        else
                        {
                            // The cache key is the bare name. Whichever descriptor loads a name
                            // first decides, through its own data path, which file is read for
                            // everyone.
                            m_IODDDescriptor = new IODD.IODDDescriptor(System.IO.Path.Combine(m_Datapath, IODDName));
                            m_IODDDescriptorList[IODDName] = m_IODDDescriptor;
                        }
                    }
                }

                return m_IODDDescriptor;
            }
        }

        protected override void SaveAttributes(XmlTextWriter wrt)
        {
            base.SaveAttributes(wrt);

            if (!string.IsNullOrEmpty(IODDName))
                wrt.WriteAttributeString(CIODD, IODDName);

            // Zero counts as not set, so a zero ID writes no attribute and reads back as 0 anyway.
            // Values are written with byte.ToString, that is in decimal.
            if (m_IoLinkVendorId1 > 0)
                wrt.WriteAttributeString(CIOLINKVENDORID1, m_IoLinkVendorId1.ToString());
            if (m_IoLinkVendorId2 > 0)
                wrt.WriteAttributeString(CIOLINKVENDORID2, m_IoLinkVendorId2.ToString());
            if (m_IoLinkDeviceId1 > 0)
                wrt.WriteAttributeString(CIOLINKDEVICEID1, m_IoLinkDeviceId1.ToString());
            if (m_IoLinkDeviceId2 > 0)
                wrt.WriteAttributeString(CIOLINKDEVICEID2, m_IoLinkDeviceId2.ToString());
            if (m_IoLinkDeviceId3 > 0)
                wrt.WriteAttributeString(CIOLINKDEVICEID3, m_IoLinkDeviceId3.ToString());
        }

    }
}
