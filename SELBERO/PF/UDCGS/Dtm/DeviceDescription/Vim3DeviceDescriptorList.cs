/*
 * Hooks into the IO-Link base list through its NewDeviceDescriptor override, so every descriptor
 * the base list creates from an XML element is a Vim3DeviceDescriptor that reads the VIM3
 * attributes.
 */
using System.Xml;

using SELBERO.DTM.DeviceDescription;

using SELBERO.PROTOCOL.IOLINK.DeviceDescription;

namespace SELBERO.PF.UDCGS.Dtm.DeviceDescription
{

	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Vim3DeviceDescriptorList : IoLinkDeviceDescriptorList
	{
		public Vim3DeviceDescriptorList(string devicelistdir, string alternatepath)
			: base(devicelistdir, alternatepath, true)
		{
		}

		protected override DeviceDescriptor NewDeviceDescriptor(XmlElement element, string devicelistdir, string id)
		{
			return new Vim3DeviceDescriptor(element, devicelistdir, id);
		}
	}

}
