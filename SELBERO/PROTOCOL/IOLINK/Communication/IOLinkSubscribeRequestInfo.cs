/*
 * Represents a subscribe request that carries only a communication reference. Its instances are
 * made through MakeTransaction, because the constructor is private.
 */
namespace SELBERO.PROTOCOL.IOLINK.Communication
{
    using SELBERO.DTM.Communication;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class IOLinkSubscribeRequestInfo : TransactionInfo
    {
        private IOLinkSubscribeRequestInfo(string commref)
        {
            base.CommRef = commref;
        }

        public static IOLinkSubscribeRequestInfo MakeTransaction(string commref)
        {
            return new IOLinkSubscribeRequestInfo(commref);
        }
    }
}
