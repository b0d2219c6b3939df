// Stand-in for the third-party DTM SDK (compile surface taken from the project's call sites;
// bodies are filled in with real behaviour as the jobs need it).

namespace CodeWrights.JobManager {
  public class clsAsyncJob { public clsAsyncJob(int id, string name, delAsyncJobExecute executor) {} public bool IsFinished() { return true; } }
  public delegate bool delAsyncJobExecute(clsAsyncJob Job, bool bSynchronous);
}
