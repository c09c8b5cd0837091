/*
 * Async job that runs one menu element through the SDK. The constructor stores manager, menu and
 * element. StartMethodJobExecuter passes the job itself as the ISDKAsyncStatus, so the SDK reports
 * status, result and error text back into this object's fields.
 */
using CodeWrights.JobManager;
using SDKTYPELIBLib;
using System.Runtime.InteropServices;

namespace SELBERO.BaseUI.Jobs
{
    [ComVisible(false)]
    public class CJobStartMethod : clsAsyncJob, ISDKAsyncStatus
    {
        /// <summary>
        /// asynchronously handling menu execution
        /// </summary>
        public static bool StartMethodJobExecuter(clsAsyncJob job, bool bSynchronous)
        {
            // Returns false without acting for other job types; bSynchronous is not read.
            bool bExecute = false;
            if (job is CJobStartMethod)
            {
                bExecute = true;
                CJobStartMethod executeJob = job as CJobStartMethod;

                // No value is written (null), and the job is passed as the status object, so
                // progress lands in the explicit ISDKAsyncStatus members below.
                executeJob.SDKManager.DDProcessing.ExecuteMenuObject(executeJob.Menu,
                                                                     executeJob.Element,
                                                                     null,
                                                                     executeJob);
            }
            return bExecute;
        }

        /// <summary>
        /// Stores the three references without checking them; they reach ExecuteMenuObject
        /// unchanged.
        /// </summary>
        public CJobStartMethod(ISDKManager SDKManager,
                                ISDKDDObjectID menu,
                                ISDKDDObjectID element,
                                delAsyncJobExecute delExecutor) : base(0, "CJobDestroyModule", delExecutor)
        {
            m_SDKManager = SDKManager;
            m_Menu = menu;
            m_Element = element;
        }

        internal ISDKManager SDKManager { get { return m_SDKManager; } }
        internal ISDKDDObjectID Menu { get { return m_Menu; } }
        internal ISDKDDObjectID Element { get { return m_Element; } }

        #region ISDKAsyncStatus Members

        /// <summary>
        /// Backing fields for the internal accessors; fixed after construction.
        /// </summary>
        private ISDKManager m_SDKManager;
        private ISDKDDObjectID m_Menu;
        private ISDKDDObjectID m_Element;

        /// <summary>
        /// Stored and returned as given; the job itself never reads it.
        /// </summary>
        private object m_WorkerData;
        object SDKTYPELIBLib.ISDKAsyncStatus.WorkerData
        {
            get
            {
                return m_WorkerData;
            }
            set
            {
                m_WorkerData = value;
            }
        }

        /// <summary>
        /// Written through the interface; nothing in this class sets it.
        /// </summary>
        private object m_Result;
        object SDKTYPELIBLib.ISDKAsyncStatus.Result
        {
            get
            {
                return m_Result;
            }
            set
            {
                m_Result = value;
            }
        }

        private object m_OwnerData;
        object SDKTYPELIBLib.ISDKAsyncStatus.OwnerData
        {
            get
            {
                return m_OwnerData;
            }
            set
            {
                m_OwnerData = value;
            }
        }

        /// <summary>
        /// Starts empty, not null.
        /// </summary>
        private string m_ErrorInformation = "";
        string SDKTYPELIBLib.ISDKAsyncStatus.ErrorInformation
        {
            get
            {
                return m_ErrorInformation;
            }
            set
            {
                m_ErrorInformation = value;
            }
        }

        /// <summary>
        /// Starts at enSDKAsyncCreated and changes only through the explicitly implemented setter,
        /// which is reachable only through an ISDKAsyncStatus reference.
        /// </summary>
        private enumSDKAsyncStatus m_Status = enumSDKAsyncStatus.enSDKAsyncCreated;
        enumSDKAsyncStatus SDKTYPELIBLib.ISDKAsyncStatus.Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                m_Status = value;
            }
        }

        #endregion
    }
}
