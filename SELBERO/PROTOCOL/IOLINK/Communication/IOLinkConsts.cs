/*
 * Holds shared IO-Link values: the protocol identifier and name, the standard read index, the byte
 * offsets of the ID bytes in that read's response, and a message label key.
 */
namespace SELBERO.PROTOCOL.IOLINK.Communication
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class IOLinkConsts
    {
        public const string CPROTID_IOLINK = "2C4CD8B8-D509-4ECB-94A7-019F12569C8B";
        public const string CPROTNAME_IOLINK = "IO-LINK";
        public const ushort CINDEX_STANDARD = 0;
        /// <summary>
        /// Offsets 7 to 11 into the standard-index response. The validator reads them only when the
        /// response has at least 16 bytes.
        /// </summary>
        public const byte CSUBINDEX_VENDOR_ID1 = 7;
        public const byte CSUBINDEX_VENDOR_ID2 = 8;
        public const byte CSUBINDEX_DEVICE_ID1 = 9;
        public const byte CSUBINDEX_DEVICE_ID2 = 10;
        public const byte CSUBINDEX_DEVICE_ID3 = 11;
        public const string CMSG_DEVICENOTCOMPATIBLE = "MsgDeviceNotCompatible";
    }
}
