/*
 * Defines CIOLINKBUSCATEGORY as an alias of Communication.IOLinkConsts.CPROTID_IOLINK, hidden from
 * COM.
 */
using System.Runtime.InteropServices;
namespace SELBERO.PROTOCOL.IOLINK
{
    [ComVisible(false)]
    public static class GlobalData
    {
        public const string CIOLINKBUSCATEGORY = SELBERO.PROTOCOL.IOLINK.Communication.IOLinkConsts.CPROTID_IOLINK;
    }
}
