/*
 * Base for classes that run a queue of transactions and then report the result through
 * ValidateFinished. Subclasses build the queue in GetValidationTransactions. They receive block
 * state changes and responses through the ITransactionCallback members, which stay abstract here.
 */
using System;

using SELBERO.DTM.General;
using CWGenericBase;
using CWBaseDefinitions;


namespace SELBERO.DTM.Communication
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class ConnectValidator : BaseClass, ITransactionCallback
    {
        public event DelegateValidateFinished ValidateFinished;

        private CWBaseDTM m_Dtm = null;

        /// <summary>
        /// dtm must not be null, since its Tracer is read before the constructor body runs.
        /// </summary>
        public ConnectValidator(CWBaseDTM dtm)
            : base(dtm.Tracer)
        {
            m_Dtm = dtm;
        }

        /// <summary>
        /// Both branches end with ret true, so the DTM reference is released on every call.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            bool ret = false;

            if (disposing)
            {
                try
                {
                    ret = true;
                }
                catch
                {
                    // dispose error, but what to do ???
                }
            }
            else
            {
                ret = true;
            }

            if (ret == true)
            {
                m_Dtm = null;
            }

            return ret;
        }

        /// <summary>
        /// Raises ValidateFinished with this validator as sender; nothing happens if no handler is
        /// attached.
        /// </summary>
        protected virtual void OnValidateFinished(Boolean success)
        {
            if (ValidateFinished != null)
            {
                ValidateFinished(this, success);
            }
        }

        protected CWBaseDTM Dtm
        {
            get
            {
                return m_Dtm;
            }
        }
        public abstract TransactionQueue GetValidationTransactions();
        public abstract void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState);
        public abstract void OnTransactionResponse(BaseTransactionInfo TInfo);
    }
}
