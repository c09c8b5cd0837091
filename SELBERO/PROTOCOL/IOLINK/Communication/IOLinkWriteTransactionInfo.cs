/*
 * Describes a write of one index and subindex for one communication reference, with the data
 * either as bytes or as UTF-8 text. A separate request subindex can be given, and when it is
 * omitted it falls back to the write subindex. A null byte array becomes an empty one. The result
 * codes are recorded later through SetDataresponse.
 */
namespace SELBERO.PROTOCOL.IOLINK.Communication
{
    using SELBERO.DTM.Communication;
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    [ComVisible(false)]
    public class IOLinkWriteTransactionInfo : TransactionInfo
    {
        private ushort m_WriteIndex;
        private byte m_WriteSubIndex;
        private byte m_RequestSubIndex;
        private byte[] m_DataRequest;
        private int m_IoLinkErrorCode;
        private int m_IoLinkAdditionalCode;

        /// <summary>
        /// Without requestsubindex, both subindexes are equal. For example, a write subindex of 3
        /// and no request subindex give a RequestSubIndex of 3.
        /// </summary>
        private IOLinkWriteTransactionInfo(string commref, ushort writeindex, byte writesubindex, byte[] writerequest, Nullable<byte> requestsubindex = null)
        {
            base.CommRef = commref;
            this.m_WriteIndex = writeindex;
            this.m_WriteSubIndex = writesubindex;

            if (!requestsubindex.HasValue)
            {
                this.m_RequestSubIndex = this.m_WriteSubIndex;
            }
            else
            {
                this.m_RequestSubIndex = requestsubindex.Value;
            }
            // Replacing null with an empty array means DataRequest is non-null after construction.
            // The public setter can still assign null later.
            if (writerequest == null)
            {
                this.m_DataRequest = new byte[0];
            }
            else
            {
                this.m_DataRequest = writerequest;
            }
        }

        public ushort WriteIndex
        {
            get { return this.m_WriteIndex; }
        }
        public byte WriteSubIndex
        {
            get { return this.m_WriteSubIndex; }
        }
        public byte RequestSubIndex
        {
            get { return this.m_RequestSubIndex; }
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
        public static IOLinkWriteTransactionInfo MakeWriteTransaction(string commref, ushort writeindex, byte writesubindex, byte[] datarequest, Nullable<byte> requestsubindex = null)
        {
            return new IOLinkWriteTransactionInfo(commref, writeindex , writesubindex , datarequest, requestsubindex);
        }
        /// <summary>
        /// Encodes the text as UTF-8, so "ab" gives two bytes and non-ASCII characters take more
        /// than one byte each. This overload has no request subindex, so it always equals the write
        /// subindex.
        /// </summary>
        public static IOLinkWriteTransactionInfo MakeWriteTransaction(string commref, ushort writeindex, byte writesubindex, string datarequest)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return new IOLinkWriteTransactionInfo(commref, writeindex, writesubindex, encoding.GetBytes(datarequest));
        }
        internal void SetDataresponse(int errorcode, int additionalcode)
        {
            this.m_IoLinkErrorCode = errorcode;
            this.m_IoLinkAdditionalCode = additionalcode;
        }
    }
}
