/*
 * Describes a write of output process data for one communication reference. It holds a validity
 * flag and the data bytes, both of which can still be changed after creation. SetDataresponse
 * later records the two result codes from inside the assembly.
 */
namespace SELBERO.PROTOCOL.IOLINK.Communication
{
    using SELBERO.DTM.Communication;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class IOLinkWriteOutputProcessDataInfo : TransactionInfo
    {
        private bool m_PDValid;
        private byte[] m_DataRequest;
        private int m_IoLinkErrorCode;
        private int m_IoLinkAdditionalCode;

        /// <summary>
        /// Stores the datarequest array reference as given. A null value is kept as null, not
        /// replaced by an empty array.
        /// </summary>
        private IOLinkWriteOutputProcessDataInfo(string commref, bool pvalid, byte[] datarequest)
        {
            base.CommRef = commref;
            this.m_PDValid = pvalid;
            this.m_DataRequest = datarequest;
        }
        public bool PDValid
        {
            get { return this.m_PDValid; }
            set { this.m_PDValid = value; }
        }
        public byte[] DataRequest
        {
            get { return this.m_DataRequest; }
            set { this.m_DataRequest = value; }
        }
        public int IoLinkErrorCode
        {
            get { return this.m_IoLinkErrorCode; }
        }
        public int IoLinkAdditionalCode
        {
            get { return this.m_IoLinkAdditionalCode; }
        }
        public static IOLinkWriteOutputProcessDataInfo MakeWriteTransaction(string commref, bool pvalid, byte[] datarequest)
        {
            return new IOLinkWriteOutputProcessDataInfo(commref, pvalid, datarequest);
        }
        /// <summary>
        /// Only the result codes are stored, because a write returns no data.
        /// </summary>
        internal void SetDataresponse(int errorcode, int additionalcode)
        {
            this.m_IoLinkErrorCode = errorcode;
            this.m_IoLinkAdditionalCode = additionalcode;
        }
    }
}
