/*
 * Represents an unsubscribe request that carries only a communication reference. Its instances are
 * made through MakeTransaction, because the constructor is private.
 */
namespace SELBERO.PROTOCOL.IOLINK.Communication
{
    using SELBERO.DTM.Communication;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class IOLinkUnsubscribeRequestInfo : TransactionInfo
    {
        private IOLinkUnsubscribeRequestInfo(string commref)
        {
            base.CommRef = commref;
        }

        public static IOLinkUnsubscribeRequestInfo MakeTransaction(string commref)
        {
            return new IOLinkUnsubscribeRequestInfo(commref);
        }
    }
}
