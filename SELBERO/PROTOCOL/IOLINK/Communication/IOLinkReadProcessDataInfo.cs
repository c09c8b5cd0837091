/*
 * Describes a process-data read for one communication reference and direction. The constructor is
 * private, so instances come only from MakeReadTransaction. The response bytes and the two error
 * codes stay empty until SetDataresponse fills them in from inside the assembly.
 */
namespace SELBERO.PROTOCOL.IOLINK.Communication
{
    using SELBERO.DTM.Communication;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class IOLinkReadProcessDataInfo : TransactionInfo
    {
        private byte[] m_DataResponse;
        private int m_IoLinkErrorCode;
        private int m_IoLinkAdditionalCode;
        private enumIOLinkDirection m_IoLinkDirection;

        private IOLinkReadProcessDataInfo(string commref, enumIOLinkDirection direction)
        {
            base.CommRef = commref;
            this.m_IoLinkDirection = direction;
        }
        /// <summary>
        /// Null until SetDataresponse has been called.
        /// </summary>
        public byte[] DataResponse
        {
            get { return this.m_DataResponse; }
        }
        public int IoLinkErrorCode
        {
            get { return this.m_IoLinkErrorCode; }
        }
        public int IoLinkAdditionalCode
        {
            get { return this.m_IoLinkAdditionalCode; }
        }
        public enumIOLinkDirection IoLinkDirection
        {
            get { return this.m_IoLinkDirection; }
        }
        public static IOLinkReadProcessDataInfo MakeReadTransaction(string commref, enumIOLinkDirection direction)
        {
            return new IOLinkReadProcessDataInfo(commref, direction);
        }
        /// <summary>
        /// Internal, so only code in this assembly can store a result. It keeps the array reference
        /// it is given.
        /// </summary>
        internal void SetDataresponse(byte[] dataresponse, int errorcode, int additionalcode)
        {
            this.m_DataResponse = dataresponse;
            this.m_IoLinkErrorCode = errorcode;
            this.m_IoLinkAdditionalCode = additionalcode;
        }
    }
}
