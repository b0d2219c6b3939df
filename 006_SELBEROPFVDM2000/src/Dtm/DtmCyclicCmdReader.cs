/*
 * Repeatedly sends one read command to the device on a System.Threading.Timer. Polling runs while
 * the DTM is online and either a GUI is open or the owner asked for polling regardless of GUIs.
 * FDT state changes set the online flag, GUI open and close events adjust a GUI counter, and
 * Download suspends polling. Each of these updates shared flags under lock(this) and then calls
 * UpdateCyclicTimer, which decides whether the timer should exist. Each tick starts at most one
 * read transaction, and the command's read response clears the in-flight flag so a later tick may
 * send again.
 */
using System;
using System.Runtime.InteropServices;
using CWGenericBase;
using CWBaseDefinitions;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.General;
using SELBERO.PROTOCOL.VDM2000IP.Cmds;

namespace SELBERO.PF.VDM2000.Dtm
{
	/// <summary>
  /// Periodic reading of given cmd 
	/// </summary>
  [ComVisible(false)]
	internal class DtmCyclicCmdReader : BaseClass
	{
		private CWBaseDTM m_Dtm = null;
    private VDM2000IPBaseCmd m_Cmd = null;
		private System.Threading.Timer m_Timer = null;
		private bool m_Online = false;
    /// <summary>
    /// Set when a read transaction is started; cleared by the response, by a failed start or by
    /// going offline, so ticks never stack overlapping reads.
    /// </summary>
    private bool m_CmdActive = false;
		/// <summary>
		/// Number of open GUI instances, counted by OnActiveXChange and clamped at zero.
		/// </summary>
		private int m_GuiCount = 0;
    private bool m_DownloadActive = false;
    /// <summary>
    /// Timer due time and period in milliseconds; the constructor always overwrites this default.
    /// </summary>
    private int m_TimerIntervall = 100;
    /// <summary>
    /// When true, the timer runs while online even with no GUI open.
    /// </summary>
    private bool m_AbortConnectionOnTimeout = false;

    // ========================================================================

    public DtmCyclicCmdReader( CWBaseDTM dtm, VDM2000IPBaseCmd cmd, int timerintervall, bool abortconnectionontimeout) : base( dtm.Tracer)
    {
      // Exceptions during setup are traced and not rethrown.
      try
      {
        Tracer.TraceIn();

        m_Dtm = dtm;
        m_Cmd = cmd;

        // Register Event
        m_Cmd.OnCmdReadResponse += new DelegateOnCmdReadResponse( OnCmdReadResponse);

        // State changes drive m_Online; the ActiveX GUI handler is added later, from
        // OnStateChange.
        m_Dtm.Delegates.DelegateStateChanged += new DelegateStateChanged( OnStateChange);

        m_TimerIntervall = timerintervall;
        m_AbortConnectionOnTimeout = abortconnectionontimeout;

        Tracer.TraceOut();
      }
      catch ( Exception e)
      {
        Tracer.Exception( TRACE_MODULE.USER_APPLICATION, e);
      }
    }

    // ========================================================================

    protected override bool Dispose(bool disposing)
    {
      // Returns true once the fields are cleared; if an exception is thrown, it is traced and
      // false is returned.
      bool dispose = false;
      try
      {
        Tracer.TraceIn();

        if (disposing)
        {
          // Dispose = true
          if ( m_Timer != null)
          {
            m_Timer.Dispose();
          }

          // Register Event
          if ( m_Cmd != null)
          {
            // A new delegate for the same target and method compares equal, so -= removes the
            // subscription made in the constructor.
            m_Cmd.OnCmdReadResponse -= new DelegateOnCmdReadResponse( OnCmdReadResponse);
          }
        
          if ( m_Dtm != null)
          {
            m_Dtm.Delegates.DelegateStateChanged -= new DelegateStateChanged( OnStateChange);
            m_Dtm.ActiveX.RemoveDelegate( new DelegateActiveXChange( OnActiveXChange));
          }
        }

        m_Timer = null;
        m_Dtm = null;
        m_Cmd = null;

        dispose = true;

        Tracer.TraceOut();

      }
      catch ( Exception e)
      {
        Tracer.Exception( TRACE_MODULE.USER_APPLICATION, e);
      }
      return dispose;
    }

    // ========================================================================

    private void UpdateCyclicTimer()
    {
      bool createtimer = false;
      bool disposetimer = false;
      // danger of deadlocks => no other lock within lock allowed
      lock ( this)
      {
        if ( !m_Online)
        {
          // download is only valid while online, so the activation after offline needs to trigger the restart of cyclic communication
          m_DownloadActive = false;
        }

        // Example: online with two GUIs and no abort flag. When the last GUI closes, m_GuiCount
        // becomes 0, the stop condition holds and the timer is disposed. Reopening one GUI makes
        // the count 1, and the start branch recreates the timer.
        if ( m_Timer != null)
        {
          // Timer active
          if ( !m_Online || (m_GuiCount <= 0 && !m_AbortConnectionOnTimeout) || m_DownloadActive)
          {
            // Stop timer
            disposetimer = true;
          }
        }
        else
        {
          // Timer not active
          if ( m_Online && !m_DownloadActive)
          {
            if ( m_GuiCount > 0 || m_AbortConnectionOnTimeout)
            {
              // Start timer
              createtimer = true;
            }
          }
        }
      }
      // Timer creation and disposal happen after the lock is released, and each is guarded again
      // by m_Timer's current value.
      if ( createtimer && m_Timer == null)
      {
        // The first tick comes after m_TimerIntervall ms, then one every m_TimerIntervall ms; for
        // example, 100 gives ticks at 100, 200 and 300 ms.
        m_Timer = new System.Threading.Timer( TimerEventProcessor, null, m_TimerIntervall, m_TimerIntervall);
      }
      if ( disposetimer && m_Timer != null)
      {
        m_Timer.Dispose();
        m_Timer = null;
      }
    }

    /// <summary>
    /// Trigger the request 
    /// </summary>
    /// <param name="myObject"></param>
    private void TimerEventProcessor( Object myObject)
    {
      // Runs on a thread-pool thread. The lock only claims the in-flight slot; the transaction
      // request is made outside it.
      try
      {
        bool transactionstarted = false;
        lock ( this)
        {
          if ( !IsDisposed)
          {
            if ( m_Online)
            {
              if ( m_GuiCount > 0 || m_AbortConnectionOnTimeout)
              {
                if ( !m_CmdActive)
                {
                  transactionstarted = true;
                  m_CmdActive = true;
                }
              }
            }
          }
        }
        if ( transactionstarted)
        {
          // Local copy, so Dispose setting m_Dtm to null cannot change the reference between the
          // checks below.
          CWBaseDTM dtm = m_Dtm;
          if ( dtm != null)
          {
            CWBaseComm comm = dtm.CommModule;
            if ( comm != null)
            {
              DtmBo bo = dtm.BOModule as DtmBo;
              if ( bo != null)
              {
                // If TransactionRequest returns false, or the DTM, comm module or DtmBo is
                // missing, the slot is released below so the next tick can retry.
                if ( !comm.TransactionRequest( m_Cmd.GetReadTransaction( comm.CommunicationReference), bo))
                {
                  transactionstarted = false;
                }
              }
              else
              {
                transactionstarted = false;
              }
            }
            else
            {
              transactionstarted = false;
            }
          }
          else
          {
            transactionstarted = false;
          }
          if (!transactionstarted)
          {
            // No Comm defined !
            lock( this)
            {
              m_CmdActive = false;
            }
          }
        }
      }
      catch ( Exception e)
      {
        Tracer.Exception( TRACE_MODULE.USER_APPLICATION, e);
      }
    }

    // ========================================================================

    /// <summary>
    /// Handler for CmdReadResponse
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="success"></param>
    private void OnCmdReadResponse(object source, bool success)
    {
      lock ( this)
      {
        // Cleared for success and failure alike, so a failed read does not stop polling.
        m_CmdActive = false;
      }
    }

    // ========================================================================

    /// <summary>
    /// Event OnStateChange
    /// </summary>
    /// <param name="oldState"></param>
    /// <param name="newState"></param>
    private void OnStateChange(FDT_STATE oldState, FDT_STATE newState)
    {
      try
      {
        Tracer.TraceIn();

        // States not listed below are ignored.
        switch ( newState)
        {
          case FDT_STATE.CREATED:
            // The ActiveX handler is registered only on a transition into CREATED from one of the
            // opened states, and GUI counting starts from that point.
            if ( oldState == FDT_STATE.OPENED_IDLE || 
              oldState == FDT_STATE.OPENED_USABLE ||
              oldState == FDT_STATE.OPENED_USED)
            {
              // Add Handler for GUI message
              m_Dtm.ActiveX.AddDelegate( new DelegateActiveXChange( OnActiveXChange));
            }
            break;
          case FDT_STATE.CONNECTED:
            lock ( this)
            {
              m_Online = true;
            }
            UpdateCyclicTimer();
            break;
          case FDT_STATE.OPENED_IDLE:
          case FDT_STATE.CLOSED:
            // device will stop transmitting when disconnected
            lock ( this)
            {
              // Clearing m_CmdActive here means a response lost with the connection cannot block
              // polling after a reconnect.
              m_CmdActive = false;
              m_Online = false;
            }
            UpdateCyclicTimer();
            break;
        }
        
        Tracer.TraceOut();

      }
      catch ( Exception e)
      {
        Tracer.Exception( TRACE_MODULE.USER_APPLICATION, e);
      }
    }

    // ========================================================================

    /// <summary>
    /// Event Handler for GUI Control
    /// Handle here gui close events   
    /// </summary>
    /// <param name="bOpened"></param>
    /// <param name="functionId"></param>
    /// <param name="instanceId"></param>
    /// <param name="nInstances"></param>
    public void OnActiveXChange(bool bOpened, int functionId, string instanceId, int nInstances)
    {
      try
      {
        Tracer.TraceIn();

        // Only the transitions to zero and to one call UpdateCyclicTimer, because the timer
        // decision depends only on whether the count is positive. A close when the count is
        // already zero is clamped back to 0.
        if (!bOpened)
        {
          // Close gui
          m_GuiCount--;
          if ( m_GuiCount <= 0)
          {
            m_GuiCount = 0;
            UpdateCyclicTimer();
          }
        }
        else
        {
          // Open gui
          m_GuiCount++;
          if ( m_GuiCount == 1)
          {
            UpdateCyclicTimer();
          }
        }

        Tracer.TraceOut();

      }
      catch ( Exception e)
      {
        Tracer.Exception( TRACE_MODULE.USER_APPLICATION, e);
      }
    }

    // ========================================================================

    public void Download(bool downloadflag)
    {
      // True stops the timer while online. False lets UpdateCyclicTimer restart it if a GUI is
      // open or the abort flag is set. Going offline also resets the flag.
      lock ( this)
      {
        m_DownloadActive = downloadflag;
      }

      // needs to be done non-locked, because functions in UpdateCyclicTimer ALSO acquire the lock
      UpdateCyclicTimer();

    }
  }
}
