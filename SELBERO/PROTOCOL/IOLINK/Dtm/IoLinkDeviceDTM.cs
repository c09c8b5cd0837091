/*
 * COM-visible base for IO-Link device DTMs. It routes communication release through an attached
 * IoLinkDeviceComm module and answers the FDT device identification query. The reply is built as
 * an XML string. The device type name in the request selects a descriptor from the device list,
 * whose vendor and device ID bytes become the manufacturer and type IDs, while every other
 * identification field matches any value.
 */
using System.Runtime.InteropServices;
using SELBERO.DTM.Dtm;
using SELBERO.DTM.General;

namespace SELBERO.PROTOCOL.IOLINK.Dtm
{
    [ComVisible(true)]
    public abstract class IoLinkDeviceDTM : DeviceDTM, Jigfdt.Fdt100.IDtm
    {
        public IoLinkDeviceDTM() { }

        /// <summary>
        /// Gives other code in this assembly the base release behaviour directly, bypassing the
        /// IoLinkDeviceComm step in the override below.
        /// </summary>
        internal void DoPrepareToReleaseCommunication()
        {
            base.PrepareToReleaseCommunication();
        }

        public override bool PrepareToReleaseCommunication()
        {
            bool ret = false;

            // A true result from the module is returned as is. If the module is not an
            // IoLinkDeviceComm, or it returns false, the base release runs as a fallback.
            if (CommModule is Communication.IoLinkDeviceComm)
                ret = ((Communication.IoLinkDeviceComm)CommModule).PrepareToReleaseCommunication();

            if (!ret)
                ret = base.PrepareToReleaseCommunication();

            return ret;
        }

        #region IDtm

        protected override string HandleIDtmInformation2_GetDeviceIdentificationInformation(string request, string protocolId)
        {
            string reply = "<?xml version=\"1.0\" ?>\n" +
                           "<FDT xmlns=\"x-schema:FDTIOLinkDeviceTypeIdentSchema.xml\" xmlns:iolinkident=\"x-schema:FDTIOLinkIdentSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">\n" +
                           " <DeviceIdentifications fdt:busCategory=\"2C4CD8B8-D509-4ECB-94A7-019F12569C8B\" >\n";

            CWGenericBase.XmlSeeker seeker = new CWGenericBase.XmlSeeker(request);
            System.Xml.XmlNode datap = null;

            // Only the VersionInformation name of the requested device type is used. If it is
            // absent, or no IO-Link descriptor has that name, the reply holds an empty
            // DeviceIdentifications element.
            datap = seeker.SelectSingleNode("//x:FDT/fdt:DtmDeviceType/fdt:VersionInformation/@name");
            if (datap != null)
            {
                DeviceDescription.IoLinkDeviceDescriptor descriptor = BOModule.DeviceDescriptorList.GetDescriptionByName(datap.Value) as DeviceDescription.IoLinkDeviceDescriptor;
                if (descriptor != null)
                {
                    // The manufacturer ID joins the two vendor bytes into a word. The type ID
                    // joins a zero byte and the three device ID bytes into a double word. Both are
                    // written with ToString, and their byte order is set by MakeWord and
                    // MakeDWord. Revision, function and product fields carry empty attributes with
                    // a match-all expression, so any value is accepted.
                    reply += "   <DeviceIdentification iolinkident:idDTMSupportLevel=\"specificSupport\" >\n" +
                             "     <IdManufacturer fdt:manufacturerId=\"" + ToolFunctions.MakeWord(descriptor.IoLinkVendorId1, descriptor.IoLinkVendorId2).ToString() + "\" />" + "\n" +
                             "     <IdTypeID fdt:deviceTypeId=\"" + ToolFunctions.MakeDWord(ToolFunctions.MakeWord(0, descriptor.IoLinkDeviceId1), ToolFunctions.MakeWord(descriptor.IoLinkDeviceId2, descriptor.IoLinkDeviceId3)).ToString() + "\"/>" + "\n" +
                             "     <IdBusProtocolVersion iolinkident:iolinkRevision=\"\">\n" +
                             "        <iolinkident:RegExpr match=\".*\"/>\n" +
                             "     </IdBusProtocolVersion>\n" +
                             "     <FunctionId iolinkident:functionId=\"\">\n" +
                             "        <iolinkident:RegExpr match=\".*\"/>\n" +
                             "     </FunctionId>\n" +
                             "     <IdHardwareRevision iolinkident:hardwareRevision=\"\">\n" +
                             "        <iolinkident:RegExpr match=\".*\"/>\n" +
                             "     </IdHardwareRevision>\n" +
                             "     <IdSoftwareRevision iolinkident:firmwareRevision=\"\">\n" +
                             "        <iolinkident:RegExpr match=\".*\"/>\n" +
                             "     </IdSoftwareRevision>\n" +
                             "     <ProductId iolinkident:productId=\"\">\n" +
                             "        <iolinkident:RegExpr match=\".*\"/>\n" +
                             "     </ProductId>\n" +
                             "   </DeviceIdentification>\n";
                }
            }

            // Closes the elements opened in the header whether or not an identification was added,
            // so the reply is always well-formed.
            reply += "  </DeviceIdentifications>\n";
            reply += "</FDT>";

            return reply;
        }
        #endregion
    }
}
