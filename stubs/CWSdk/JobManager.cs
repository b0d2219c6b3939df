// Stand-in for the third-party DTM SDK: the job manager of a DTM. Jobs are queued and run one after the
// other on the DTM's own worker thread; a job is finished once its executor has returned.
using System.Collections.Generic;
using System.Threading;
using CodeWrights.JobManager;

namespace CodeWrights.JobManager {
  public class clsAsyncJob {
    private readonly int m_Id;
    private readonly string m_Name;
    private readonly delAsyncJobExecute m_Executor;
    private volatile bool m_Finished;
    public clsAsyncJob(int id, string name, delAsyncJobExecute executor) { m_Id = id; m_Name = name; m_Executor = executor; }
    public bool IsFinished() { return m_Finished; }
    /// <summary>Runs the executor; an exception of the job ends it like a false result.</summary>
    internal bool Execute(bool bSynchronous) {
      bool result = false;
      try { result = m_Executor(this, bSynchronous); }
      catch (System.Exception e) { System.Diagnostics.Trace.WriteLine("Job " + m_Name + ": " + e); }
      finally { m_Finished = true; }
      return result;
    }
  }
  public delegate bool delAsyncJobExecute(clsAsyncJob Job, bool bSynchronous);
}

namespace CWGenericBase {
  public class clsJobManager {
    private readonly Queue<clsAsyncJob> m_Jobs = new Queue<clsAsyncJob>();
    private Thread m_Worker;

    /// <summary>Queues a job for the worker thread; true when queued.</summary>
    public bool QueueJob(clsAsyncJob job) {
      if (job == null) return false;
      lock (m_Jobs) {
        m_Jobs.Enqueue(job);
        if (m_Worker == null) {
          m_Worker = new Thread(Run) { IsBackground = true, Name = "DTM job manager" };
          m_Worker.Start();
        }
        Monitor.Pulse(m_Jobs);
      }
      return true;
    }

    private void Run() {
      while (true) {
        clsAsyncJob job;
        lock (m_Jobs) {
          while (m_Jobs.Count == 0) Monitor.Wait(m_Jobs);
          job = m_Jobs.Dequeue();
        }
        job.Execute(false);
      }
    }
  }
}
