/*
 * Checks that a connected device carries the expected vendor and device ID bytes.
 * GetValidationTransactions queues one read of the standard index, plus optional reads of extra
 * indexes. OnTransactionResponse takes five ID bytes from the standard read's response and passes
 * every other read response to the supplied callback. When the transaction block reports DONE,
 * OnTransactionBlockStateChange compares the expected bytes with the read ones. On a mismatch it
 * disconnects and raises an error message, and in every case it ends with OnValidateFinished. The
 * read ID fields start at zero, so a missing or short response is compared as all zeros.
 */
namespace SELBERO.PROTOCOL.IOLINK.Communication
{
    using CWBaseDefinitions;
    using CWGenericBase;
    using SELBERO.DTM.Communication;
    using SELBERO.DTM.General;
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class IOLinkConnectValidator : ConnectValidator
    {
        /// <summary>
        /// Expected ID bytes, fixed by the constructor.
        /// </summary>
        private byte m_VendorId1;
        private byte m_VendorId2;
        private byte m_DeviceId1;
        private byte m_DeviceId2;
        private byte m_DeviceId3;
        /// <summary>
        /// Bytes taken from the device's standard-index response. They stay 0 until a response of
        /// at least 16 bytes arrives.
        /// </summary>
        private byte m_ReadVendorId1;
        private byte m_ReadVendorId2;
        private byte m_ReadDeviceId1;
        private byte m_ReadDeviceId2;
        private byte m_ReadDeviceId3;
        private CWBaseDTM m_Dtm;
        /// <summary>
        /// Extra indexes to read after the standard one. They are queued only when a callback is
        /// also given, because their responses are handed only to that callback.
        /// </summary>
        private ushort[] m_AdditionalReads;
        private ITransactionCallback m_AdditionalReadsCallback;

        /// <summary>
        /// Both additionalreads and the callback may be null. In that case only the ID read is
        /// performed.
        /// </summary>
        public IOLinkConnectValidator(CWBaseDTM dtm, byte vendorid1, byte vendorid2, byte deviceid1, byte deviceid2, byte deviceid3, ushort[] additionalreads, ITransactionCallback additionalreadscallback = null)
            : base(dtm)
        {
            m_Dtm = dtm;
            this.m_AdditionalReads = additionalreads;
            this.m_AdditionalReadsCallback = additionalreadscallback;
            m_VendorId1 = vendorid1;
            m_VendorId2 = vendorid2;
            m_DeviceId1 = deviceid1;
            m_DeviceId2 = deviceid2;
            m_DeviceId3 = deviceid3;
        }

        /// <summary>
        /// Both branches set release to true, so the references are always dropped and the base
        /// class always suppresses finalization.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            bool release = false;
            if (disposing)
            {
                try
                {
                    release = true;
                }
                catch
                {
                }
            }
            else
            {
                release = true;
            }
            if (release)
            {
                m_Dtm = null;
                m_AdditionalReads = null;
                m_AdditionalReadsCallback = null;
            }
            return release;
        }
        public override CWGenericBase.TransactionQueue GetValidationTransactions()
        {
            TransactionQueue queue = null;
            // Once disposed, this returns null instead of a queue.
            if (!IsDisposed)
            {
                string commref = m_Dtm.CommModule.CommunicationReference;
                queue = new TransactionQueue();
                
                // Reads the standard index with subindex 0. Its response is then indexed by the
                // CSUBINDEX offsets in OnTransactionResponse.
                queue.Enqueue(IOLinkReadTransactionInfo.MakeReadTransaction(commref, IOLinkConsts.CINDEX_STANDARD, 0));
                if ((m_AdditionalReadsCallback != null) && (this.m_AdditionalReads != null) && (this.m_AdditionalReads.Length != 0))
                {
                    for (int i = 0; i < this.m_AdditionalReads.Length; i++)
                    {
                        queue.Enqueue(IOLinkReadTransactionInfo.MakeReadTransaction(commref, this.m_AdditionalReads[i], 0));
                    }
                }
            }
            return queue;
        }
        public override void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState)
        {
            // Block states other than DONE are ignored, so the comparison runs only after all
            // queued reads have completed.
            if (!IsDisposed && (blockState == TBLOCK_STATE.DONE))
            {
                string error = "";
                // Checks the IDs in order and reports only the first mismatch. For example, if
                // vendor ID1 matches but vendor ID2 is expected as 18 and read as 19, the error is
                // "Vendor ID2(19) invalid", because the byte is printed in decimal.
                if (m_VendorId1 != m_ReadVendorId1)
                {
                    error = "Vendor ID1(" + Convert.ToString(m_ReadVendorId1) + ") invalid";
                }
                else if (m_VendorId2 != m_ReadVendorId2)
                {
                    error = "Vendor ID2(" + Convert.ToString(m_ReadVendorId2) + ") invalid";
                }
                else if (m_DeviceId1 != m_ReadDeviceId1)
                {
                    error = "Device ID1(" + Convert.ToString(m_ReadDeviceId1) + ") invalid";
                }
                else if (m_DeviceId2 != m_ReadDeviceId2)
                {
                    error = "Device ID2(" + Convert.ToString(m_ReadDeviceId2) + ") invalid";
                }
                else if (m_DeviceId3 != m_ReadDeviceId3)
                {
                    error = "Device ID3(" + Convert.ToString(m_ReadDeviceId3) + ") invalid";
                }
                if (error != "")
                {
                    // The device name and the error text are joined with "|" into a single
                    // argument for the localized label.
                    string message = ToolFunctions.GetLabel(m_Dtm.Resource, "GLOBAL", "MsgDeviceNotCompatible", "", m_Dtm.DtmDeviceName + "|" + error, false);
                    // The link is dropped before the error event is raised.
                    m_Dtm.CommModule.DisconnectRequest();
                    m_Dtm.Events.OnErrorMessage(message);
                }
                // Runs for both outcomes. It passes true only when every ID byte matched.
                OnValidateFinished(error == "");
            }
        }
        public override void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
            if (!IsDisposed && (TInfo is IOLinkReadTransactionInfo))
            {
                IOLinkReadTransactionInfo readinfo = TInfo as IOLinkReadTransactionInfo;
                if (readinfo.DataResponse != null)
                {
                    if (readinfo.ReadIndex == IOLinkConsts.CINDEX_STANDARD)
                    {
                        // Responses shorter than 16 bytes are skipped, which leaves the earlier
                        // read values (initially zeros) in place for the comparison.
                        if (readinfo.DataResponse.Length >= 16)
                        {
                            m_ReadVendorId1 = readinfo.DataResponse[IOLinkConsts.CSUBINDEX_VENDOR_ID1];
                            m_ReadVendorId2 = readinfo.DataResponse[IOLinkConsts.CSUBINDEX_VENDOR_ID2];
                            m_ReadDeviceId1 = readinfo.DataResponse[IOLinkConsts.CSUBINDEX_DEVICE_ID1];
                            m_ReadDeviceId2 = readinfo.DataResponse[IOLinkConsts.CSUBINDEX_DEVICE_ID2];
                            m_ReadDeviceId3 = readinfo.DataResponse[IOLinkConsts.CSUBINDEX_DEVICE_ID3];
                        }
                    }
                    else if (m_AdditionalReadsCallback != null)
                    {
                        m_AdditionalReadsCallback.OnTransactionResponse(TInfo);
                    }
                }
            }
        }

        private enum CONNECTSTATE
        {
            IDLE = 0,
            START = 1,
            ACTIVE = 2,
            FINISHED = 3,
        }
    }
}
