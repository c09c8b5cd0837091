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

    /// <summary>A job: its type id, description and the executor that runs it.</summary>
    public class clsAsyncJob
    {
        internal readonly int JobTypeID;
        internal readonly string JobTypeDescription;
        internal readonly delAsyncJobExecute Executor;

        public clsAsyncJob(int newJobTypeID, string newJobTypeDescription, delAsyncJobExecute Executor)
        {
            JobTypeID = newJobTypeID;
            JobTypeDescription = newJobTypeDescription;
            this.Executor = Executor;
        }
    }

    /// <summary>Runs queued jobs on its worker thread: executor(job, false), strictly one after another.</summary>
    public class clsJobManager
    {
        private readonly Queue<clsAsyncJob> m_Queue = new Queue<clsAsyncJob>();
        private readonly bool m_Synchronous;
        private readonly int m_MaxJobs;
        private readonly string m_Name;
        private Thread m_Worker;

        /// <param name="bSynchronous">true: QueueJob runs the job at once on the caller's thread</param>
        /// <param name="maxJobs">most jobs waiting at one time; 0 or less: no limit</param>
        /// <param name="ownerType">type of the owner (names the worker thread)</param>
        /// <param name="assemblyName">assembly of the owner (names the worker thread)</param>
        public clsJobManager(bool bSynchronous, int maxJobs, Type ownerType, string assemblyName)
        {
            m_Synchronous = bSynchronous;
            m_MaxJobs = maxJobs;
            m_Name = "JobManager " + (assemblyName ?? "") + " " + (ownerType != null ? ownerType.Name : "");
        }

        /// <summary>Accepts the job (true) and runs it later on the worker thread; false when it is not queued.</summary>
        public bool QueueJob(clsAsyncJob job)
        {
            if (job == null || job.Executor == null)
            {
                return false;
            }
            if (m_Synchronous)
            {
                Run(job, true);
                return true;
            }
            lock (m_Queue)
            {
                if (m_MaxJobs > 0 && m_Queue.Count >= m_MaxJobs)
                {
                    return false;
                }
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
                Run(job, false);
            }
        }

        private static void Run(clsAsyncJob job, bool bSynchronous)
        {
            try
            {
                job.Executor(job, bSynchronous);
            }
            catch (Exception ex)
            {
                // a failing job must not stop the jobs after it
                System.Diagnostics.Trace.WriteLine("JobManager: job '" + job.JobTypeDescription + "' failed: " + ex);
            }
        }
    }
}
