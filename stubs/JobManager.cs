// Stand-in for the job manager library (namespace CodeWrights.JobManager): a queue whose jobs run one after
// another, in the order queued, on one worker thread; each job is handed back to its own executor.
using System;
using System.Collections.Generic;
using System.Threading;

namespace CodeWrights.JobManager
{
    public delegate bool delAsyncJobExecute(clsAsyncJob Job, bool bSynchronous);

    public static class JobPriorities
    {
        public const int JOBPRIO_DEFAULT = 0;
    }

    /// <summary>A job: its description and the executor that runs it.</summary>
    public class clsAsyncJob
    {
        internal readonly string JobTypeDescription;
        internal readonly delAsyncJobExecute Executor;

        public clsAsyncJob(int newJobTypeID, string newJobTypeDescription, delAsyncJobExecute Executor)
        {
            JobTypeDescription = newJobTypeDescription;
            this.Executor = Executor;
        }
    }

    /// <summary>Runs queued jobs on its worker thread: executor(job, false), strictly one after another.</summary>
    public class clsJobManager
    {
        private readonly Queue<clsAsyncJob> m_Queue = new Queue<clsAsyncJob>();
        private readonly string m_Name;
        private Thread m_Worker;

        /// <param name="ownerType">type of the owner (names the worker thread)</param>
        /// <param name="assemblyName">assembly of the owner (names the worker thread)</param>
        public clsJobManager(bool bSynchronous, int maxJobs, Type ownerType, string assemblyName)
        {
            m_Name = "JobManager " + (assemblyName ?? "") + " " + (ownerType != null ? ownerType.Name : "");
        }

        /// <summary>Accepts the job (true) and runs it later on the worker thread; false when it is not queued.</summary>
        public bool QueueJob(clsAsyncJob job)
        {
            if (job == null || job.Executor == null)
            {
                return false;
            }
            lock (m_Queue)
            {
                m_Queue.Enqueue(job);
                if (m_Worker == null)
                {
                    m_Worker = new Thread(WorkerLoop) { IsBackground = true, Name = m_Name };
                    m_Worker.Start();
                }
                Monitor.PulseAll(m_Queue);
            }
            return true;
        }

        private void WorkerLoop()
        {
            while (true)
            {
                clsAsyncJob job;
                lock (m_Queue)
                {
                    while (m_Queue.Count == 0)
                    {
                        Monitor.Wait(m_Queue);
                    }
                    job = m_Queue.Dequeue();
                }
                try
                {
                    job.Executor(job, false);
                }
                catch (Exception ex)
                {
                    // a failing job must not stop the jobs after it
                    System.Diagnostics.Trace.WriteLine("JobManager: job '" + job.JobTypeDescription + "' failed: " + ex);
                }
            }
        }
    }
}
