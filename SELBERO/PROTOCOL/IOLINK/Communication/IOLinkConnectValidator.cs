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
        private byte m_VendorId1;
        private byte m_VendorId2;
        private byte m_DeviceId1;
        private byte m_DeviceId2;
        private byte m_DeviceId3;
        private byte m_ReadVendorId1;
        private byte m_ReadVendorId2;
        private byte m_ReadDeviceId1;
        private byte m_ReadDeviceId2;
        private byte m_ReadDeviceId3;
        private CWBaseDTM m_Dtm;
        private ushort[] m_AdditionalReads;
        private ITransactionCallback m_AdditionalReadsCallback;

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

        protected override bool Dispose(bool disposing)
        {
            bool b = false;
            if (disposing)
            {
                try
                {
                    b = true;
                }
                catch
                {
                }
            }
            else
            {
                b = true;
            }
            if (b)
            {
                m_Dtm = null;
                m_AdditionalReads = null;
                m_AdditionalReadsCallback = null;
            }
            return b;
        }
        public override CWGenericBase.TransactionQueue GetValidationTransactions()
        {
            TransactionQueue b = null;
            if (!IsDisposed)
            {
                string c = m_Dtm.CommModule.CommunicationReference;
                b = new TransactionQueue();
                
                b.Enqueue(IOLinkReadTransactionInfo.MakeReadTransaction(c, Convert.ToUInt16(IOLinkConsts.CINDEX_STANDARD), Convert.ToByte(0)));
                if ((m_AdditionalReadsCallback != null) && (this.m_AdditionalReads != null) && (this.m_AdditionalReads.Length != 0))
                {
                    for (int d = 0; d < this.m_AdditionalReads.Length; d++)
                    {
                        b.Enqueue(IOLinkReadTransactionInfo.MakeReadTransaction(c, this.m_AdditionalReads[d], Convert.ToByte(0)));
                    }
                }
            }
            return b;
        }
        public override void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState)
        {
            if (!IsDisposed && (blockState == TBLOCK_STATE.DONE))
            {
                string b = "";
                if (m_VendorId1 != m_ReadVendorId1)
                {
                    b = "Vendor ID1(" + Convert.ToString(m_ReadVendorId1) + ") invalid";
                }
                else if (m_VendorId2 != m_ReadVendorId2)
                {
                    b = "Vendor ID2(" + Convert.ToString(m_ReadVendorId2) + ") invalid";
                }
                else if (m_DeviceId1 != m_ReadDeviceId1)
                {
                    b = "Device ID1(" + Convert.ToString(m_ReadDeviceId1) + ") invalid";
                }
                else if (m_DeviceId2 != m_ReadDeviceId2)
                {
                    b = "Device ID2(" + Convert.ToString(m_ReadDeviceId2) + ") invalid";
                }
                else if (m_DeviceId3 != m_ReadDeviceId3)
                {
                    b = "Device ID3(" + Convert.ToString(m_ReadDeviceId3) + ") invalid";
                }
                if (b != "")
                {
                    string c = "";
                    c = ToolFunctions.GetLabel(m_Dtm.Resource, "GLOBAL", "MsgDeviceNotCompatible", "", m_Dtm.DtmDeviceName + "|" + b, false);
                    m_Dtm.CommModule.DisconnectRequest();
                    m_Dtm.Events.OnErrorMessage(c);
                }
                OnValidateFinished(b == "");
            }
        }
        public override void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
            if (!IsDisposed && (TInfo is IOLinkReadTransactionInfo))
            {
                IOLinkReadTransactionInfo b = TInfo as IOLinkReadTransactionInfo;
                if (b.DataResponse != null)
                {
                    if (b.ReadIndex == Convert.ToUInt16(IOLinkConsts.CINDEX_STANDARD))
                    {
                        if (b.DataResponse.Length >= 16)
                        {
                            m_ReadVendorId1 = b.DataResponse[Convert.ToInt32(IOLinkConsts.CSUBINDEX_VENDOR_ID1)];
                            m_ReadVendorId2 = b.DataResponse[Convert.ToInt32(IOLinkConsts.CSUBINDEX_VENDOR_ID2)];
                            m_ReadDeviceId1 = b.DataResponse[Convert.ToInt32(IOLinkConsts.CSUBINDEX_DEVICE_ID1)];
                            m_ReadDeviceId2 = b.DataResponse[Convert.ToInt32(IOLinkConsts.CSUBINDEX_DEVICE_ID2)];
                            m_ReadDeviceId3 = b.DataResponse[Convert.ToInt32(IOLinkConsts.CSUBINDEX_DEVICE_ID3)];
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
