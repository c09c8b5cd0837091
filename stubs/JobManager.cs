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
        private Thread m_Worker;

        public clsJobManager(bool bSynchronous, int maxJobs, Type ownerType, string assemblyName)
        {
        }

        /// <summary>Accepts the job (true) and runs it later on the worker thread.</summary>
        public bool QueueJob(clsAsyncJob job)
        {
            lock (m_Queue)
            {
                m_Queue.Enqueue(job);
                if (m_Worker == null)
                {
                    m_Worker = new Thread(WorkerLoop) { IsBackground = true };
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
