/*
 * Describes a read of one index and subindex for one communication reference. Instances are built
 * through the MakeReadTransaction overloads, because the constructor is private. Once the response
 * is stored through SetDataresponse, it can be read as raw bytes, as UTF-8 text or as its first
 * byte, along with two error codes.
 */
namespace SELBERO.PROTOCOL.IOLINK.Communication
{
    using SELBERO.DTM.Communication;
    using System.Runtime.InteropServices;
    using System.Text;

    [ComVisible(false)]
    public class IOLinkReadTransactionInfo : TransactionInfo
    {
        private ushort m_ReadIndex;
        private byte m_ReadSubIndex;
        private byte[] m_DataResponse;
        private int m_IoLinkErrorCode;
        private int m_IoLinkAdditionalCode;
        /// <summary>
        /// The initializer of true is always overwritten by the constructor. The short
        /// MakeReadTransaction overload passes true.
        /// </summary>
        private bool m_UploadFlag = true;

        private IOLinkReadTransactionInfo(string commref, ushort readindex, byte readsubindex, bool uploadflag)
        {
            base.CommRef = commref;
            this.m_ReadIndex = readindex;
            this.m_ReadSubIndex = readsubindex;
            this.m_UploadFlag = uploadflag;
        }
        public ushort ReadIndex
        {
            get { return this.m_ReadIndex; }
        }
        public byte ReadSubIndex
        {
            get { return this.m_ReadSubIndex; }
        }
        public byte[] DataResponse
        {
            get { return this.m_DataResponse; }
        }
        /// <summary>
        /// Decodes the whole response as UTF-8. A null or empty response gives "" rather than null.
        /// </summary>
        public string DataResponseString
        {
            get
            {
                string str = "";
                if ((this.m_DataResponse != null) && (this.m_DataResponse.Length != 0))
                {
                    UTF8Encoding encoding = new UTF8Encoding();
                    str = encoding.GetString(this.m_DataResponse);
                }
                return str;
            }
        }
        /// <summary>
        /// Returns the first response byte, or 0 when there is no data. A stored 0 byte and a
        /// missing response therefore look the same.
        /// </summary>
        public byte DataResponseByte
        {
            get
            {
                byte num = 0;
                if ((this.m_DataResponse != null) && (this.m_DataResponse.Length != 0))
                {
                    num = this.m_DataResponse[0];
                }
                return num;
            }
        }
        public bool UploadFlag
        {
            get { return this.m_UploadFlag; }
        }
        public int IoLinkErrorCode
        {
            get { return this.m_IoLinkErrorCode; }
        }
        public int IoLinkAdditionalCode
        {
            get { return this.m_IoLinkAdditionalCode; }
        }
        /// <summary>
        /// Same as the four-argument overload, with the upload flag set to true.
        /// </summary>
        public static IOLinkReadTransactionInfo MakeReadTransaction(string commref , ushort readindex, byte readsubindex)
        {
            return new IOLinkReadTransactionInfo(commref, readindex , readsubindex , true);
        }
        public static IOLinkReadTransactionInfo MakeReadTransaction(string commref , ushort readindex, byte readsubindex, bool uploadflag)
        {
            return new IOLinkReadTransactionInfo(commref, readindex, readsubindex, uploadflag);
        }
        /// <summary>
        /// Stores the array reference given, together with both codes. The getters above read from
        /// it.
        /// </summary>
        internal void SetDataresponse(byte[] dataresponse, int errorcode, int additionalcode)
        {
            this.m_DataResponse = dataresponse;
            this.m_IoLinkErrorCode = errorcode;
            this.m_IoLinkAdditionalCode = additionalcode;
        }
    }
}
