/*
 * Declares the communication component that sends transactions, each with a callback meant to
 * receive the resulting TransactionInfo. SetOnlineState lets a subclass move the FDT state machine
 * between the communication and online states, but only while the DTM is already in one of them.
 */
using System;

using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.BusinessObject;

using SELBERO.DTM.General;

namespace SELBERO.DTM.Communication
{
    /// <summary>
    /// Holds one transaction together with the callback meant for its response.
    /// </summary>
    public class TransactionItem
    {
        public TransactionItem(TransactionInfo info, Action<TransactionInfo> responsedelegate)
        {
            Info = info;
            ResponsDelegate = responsedelegate;
        }

        public TransactionInfo Info { get; private set; }
        public Action<TransactionInfo> ResponsDelegate { get; private set; }
    }

    public abstract class CommunicationComm : CWBaseCommunicationComm
    {
        /// <summary>
        /// Abstract send of one transaction; responsedelegate is the callback paired with it, as in
        /// TransactionItem.
        /// </summary>
        public abstract bool TransactionRequest(TransactionInfo transinfo, Action<TransactionInfo> responsedelegate);

        public CommunicationComm()
            : base(false)
        {
        }

        /// <summary>
        /// Hides the base property with a typed view; the cast throws InvalidCastException if the
        /// base module is not a BaseBo.
        /// </summary>
        public new BaseBo BOModule
        {
            get
            {
                return (BaseBo)base.BOModule;
            }
        }

        protected void SetOnlineState(enumOnlineState onlinestate)
        {
            // Verarbeitung von Login und Online via CommunicationSet;
            FDT_STATE state = DTMModule.CurrentState;

            // Requests are ignored unless the DTM is already communicating or online, so a DTM in
            // any other state, such as initialized, is left unchanged.
            if ((state == FDT_STATE.COMMUNICATION_SET_VALUES)
            ||  (state == FDT_STATE.WAITING_ON_GOING_OFFLINE_COMPLETED)
            ||  (state == FDT_STATE.WAITING_ON_GOING_ONLINE_COMPLETED)
            ||  (state == FDT_STATE.ONLINE)
            ||  (state == FDT_STATE.VALIDATING_ON_ONLINE))
            {
                FDT_STATE? state2 = null;

                switch (onlinestate)
                {
                    case enumOnlineState.CommunicationSet:
                        state2 = FDT_STATE.COMMUNICATION_SET_VALUES;
                        break;

                    case enumOnlineState.GoingOffline:
                        state2 = FDT_STATE.WAITING_ON_GOING_OFFLINE_COMPLETED;
                        break;

                    case enumOnlineState.GoingOnline:
                        state2 = FDT_STATE.WAITING_ON_GOING_ONLINE_COMPLETED;
                        break;

                    case enumOnlineState.OnlineValidating:
                        state2 = FDT_STATE.VALIDATING_ON_ONLINE;
                        break;

                    case enumOnlineState.Online:
                        state2 = FDT_STATE.ONLINE;
                        break;
                }

                // An enumOnlineState value without a case leaves state2 null, and no change is
                // requested.
                if (state2.HasValue)
                {
                    FDTStateChangeRequest(state2.Value);
                }
            }
        }
    }
}
