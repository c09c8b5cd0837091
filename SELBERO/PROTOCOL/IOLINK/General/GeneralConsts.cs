/*
 * Message keys for upload and download errors, kept as assembly-internal constants.
 */
using System.Runtime.InteropServices;
namespace SELBERO.PROTOCOL.IOLINK.General
{
    [ComVisible(false)]
    class GeneralConsts
    {
       public const string CMSG_UPLOADERROR = "MsgUploadError";
        public const string CMSG_DOWNLOADERROR = "MsgDownloadError";
    }
}
