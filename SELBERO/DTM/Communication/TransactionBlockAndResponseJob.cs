/*
 * Two small carriers for the transaction and job machinery: BaseTransactionBlock adds a fixed
 * block type to a transaction block, and AsyncResponseJob ties a transaction item to a job that
 * runs at default priority.
 */
using CodeWrights.JobManager;
using CWBaseDefinitions;
using CWGenericBase;

namespace SELBERO.DTM.Communication
{
    public class BaseTransactionBlock : TransactionBlock
    {
        public BaseTransactionBlock(enumBaseBlockType blocktype, TransactionQueue transactions, ITransactionCallback TCallback, TRANSACTION_TYPE type, TRANSACTION_PRIORITY nPriority, TBLOCK_ATTRIBUTES attributes, string invokeId, string strProgressLabel) : base(transactions, TCallback, type, nPriority, attributes, invokeId, strProgressLabel)
        {
            BlockType = blocktype;
        }

        /// <summary>
        /// Set only in the constructor and read-only afterwards.
        /// </summary>
        public enumBaseBlockType BlockType { get; private set; }
    }

    public class AsyncResponseJob : clsAsyncJob
    {
        /// <summary>
        /// Readonly field, so the item belongs to the job for its whole life.
        /// </summary>
        public readonly TransactionItem TransactionItem;
        public AsyncResponseJob(delAsyncJobExecute jobexecutor, TransactionItem transactionitem ) : base(JobPriorities.JOBPRIO_DEFAULT, "Execute response", jobexecutor)
        {
            TransactionItem = transactionitem;
        }
    }
}
