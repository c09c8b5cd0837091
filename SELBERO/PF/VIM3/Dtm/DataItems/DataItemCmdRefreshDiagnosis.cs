/*
 * Refreshes the diagnosis values on user request while the business object is online. It reads
 * every entry of MonitorCmdList, queued in list order, as one acyclic, normal-priority transaction
 * block with a new GUID and the label "Upload". Unlike the maintenance items, it leaves
 * ReadOnlyOffline at its base setting.
 */
using System;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.BusinessObject;
using SELBERO.PROTOCOL.IOLINK.Cmds;
using CWGenericBase;

namespace SELBERO.PF.VIM3.Dtm.DataItems
{
    class DataItemCmdRefreshDiagnosis : DataItem<int>
    {
        DtmBo m_Bo = null;

        public DataItemCmdRefreshDiagnosis(Enum enumitem, DtmBo bo) : base(enumitem, 0)
        {
            m_Bo = bo;
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();

            if (m_Bo.IsOnline)
            {
                TransactionQueue tq = new TransactionQueue();
                string commref = m_Bo.DTMModule.CommModule.CommunicationReference;
                
                foreach (var cmd in (m_Bo as DtmBo).MonitorCmdList)
                {
                    tq.Enqueue(cmd.GetReadTransaction(commref));
                }
                m_Bo.DTMModule.CommModule.TransactionRequest(new TransactionBlock(tq, m_Bo, CWBaseDefinitions.TRANSACTION_TYPE.ACYCLIC, CWBaseDefinitions.TRANSACTION_PRIORITY.NORMAL, CWBaseDefinitions.TBLOCK_ATTRIBUTES.NORMAL, System.Guid.NewGuid().ToString(), "Upload"));
            }
        }
    }
}
