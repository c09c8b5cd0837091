/*
 * Communication module for this DTM, built on the IO-Link device communication base with direct
 * connect enabled. When the base asks for its helpers, it supplies an IO-Link XML converter tied
 * to the system tag. It also supplies a connect validator built from the vendor and device ID
 * bytes of the current device description. A failed connect request is shown to the user as the
 * localized connect-failed message.
 */
using CWGenericBase;

namespace SELBERO.PF.VIM3.Dtm
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DtmComm : SELBERO.PROTOCOL.IOLINK.Communication.IoLinkDeviceComm
    {
        public DtmComm()
            : base()
        {
            Configuration.DirectConnect = true;
        }

        protected override void GetCommunicationHelpers(out CWGenericBase.CWBaseXMLConverter xmlconverter, out SELBERO.DTM.Communication.ConnectValidator connectvalidator)
        {
            // The direct cast throws if the business object's description is not an IO-Link
            // descriptor.
            SELBERO.PROTOCOL.IOLINK.DeviceDescription.IoLinkDeviceDescriptor devdesc = (SELBERO.PROTOCOL.IOLINK.DeviceDescription.IoLinkDeviceDescriptor)(BOModule as DtmBo).DeviceDescriptor;
            SELBERO.PROTOCOL.IOLINK.Communication.IOLinkXMLConverter converter;

            converter = new SELBERO.PROTOCOL.IOLINK.Communication.IOLinkXMLConverter(base.DTMModule.SystemTag);
            converter.OnConnectRequestFailed += new SELBERO.DTM.Communication.BaseXMLConverter.DelegateOnConnectRequestFailed(IOLinkXMLConverter_OnConnectRequestFailed);
            xmlconverter = converter;
            connectvalidator = new SELBERO.PROTOCOL.IOLINK.Communication.IOLinkConnectValidator(BOModule.DTMModule, devdesc.IoLinkVendorId1, devdesc.IoLinkVendorId2, devdesc.IoLinkDeviceId1, devdesc.IoLinkDeviceId2, devdesc.IoLinkDeviceId3, null);
        }

        private void IOLinkXMLConverter_OnConnectRequestFailed(string reason)
        {
            (BOModule as DtmBo).ErrorMessage(VAR.MsgConnectFailed.ToString(), "");
        }
    }
}
