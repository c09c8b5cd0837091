/*
 * Device descriptor list whose only addition to the base is the factory override, so every entry
 * it creates is an IoLinkDeviceDescriptor.
 */
using System.Runtime.InteropServices;
using SELBERO.DTM;
using System.Xml;
using SELBERO.DTM.DeviceDescription;

namespace SELBERO.PROTOCOL.IOLINK.DeviceDescription
{
    [ComVisible(false)]
    public class IoLinkDeviceDescriptorList : DeviceDescriptorList
    {
        public IoLinkDeviceDescriptorList(string devicelistdir, string alternatepath, bool onlyactive = true)
            : base(devicelistdir, alternatepath, onlyactive)
        { }

        /// <summary>
        /// The list directory passed here becomes the descriptor's data path for locating IODD
        /// files.
        /// </summary>
        protected override DeviceDescriptor NewDeviceDescriptor(XmlElement element, string devicelistdir, string id)
        {
            return new IoLinkDeviceDescriptor(element, devicelistdir, id);
        }
    }
}
