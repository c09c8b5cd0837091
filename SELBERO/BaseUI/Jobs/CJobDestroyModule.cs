/*
 * Async job carrying an SDK manager and a module ID. The static DestroyModuleJobExecuter asks that
 * manager to destroy the module when it is handed a job of this type.
 */
using CodeWrights.JobManager;
using SDKTYPELIBLib;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SELBERO.BaseUI.Jobs
{
    [ComVisible(false)]
    public class CJobDestroyModule : clsAsyncJob
    {
        private ISDKManager _SDKManager;

        /// <summary>
        /// Returns false without acting for any other job type, so it can be tried against mixed
        /// jobs; bSynchronous is not read.
        /// </summary>
        public static bool DestroyModuleJobExecuter(clsAsyncJob job, bool bSynchronous)
        {
            bool bExecute = false;
            if (job is CJobDestroyModule)
            {
                bExecute = true;
                CJobDestroyModule executeJob = (CJobDestroyModule)job;
                executeJob.SDKManager.DestroyModule(executeJob.ModuleId);     
            }
            return bExecute;
        }
        private string _strModuleId = string.Empty;

        /// <summary>
        /// Passes 0 and a fixed job name to the base job; the caller chooses the executor delegate.
        /// </summary>
        public CJobDestroyModule(ISDKManager SDKManager, string strModuleId, delAsyncJobExecute delExecutor)
            : base(0, "CJobDestroyModule", delExecutor)
        {
            _SDKManager = SDKManager;
            _strModuleId = strModuleId;
        }

        internal ISDKManager SDKManager { get { return _SDKManager; } }
        internal string ModuleId { get { return _strModuleId; } }
    }
}
