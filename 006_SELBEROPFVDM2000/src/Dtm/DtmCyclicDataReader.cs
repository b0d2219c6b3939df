/*
 * Polls a scan-data read command on a timer while the DTM is online and at least one GUI is open.
 * Whenever the running timer is torn down while still online, a separate stop command is sent to
 * the device. The polling period comes from the refresh-rate parameter; it is read when the timer
 * is created and rechecked on every tick. Besides the FDT state, GUI count and download flag,
 * polling can be paused, and a single read can be triggered during a pause. That single read ends
 * once a response leaves non-empty raw scan data. All flags change under lock(this), and
 * UpdateCyclicTimer applies them.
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
  internal class DtmCyclicDataReader : BaseClass
  {
    private CWBaseDTM m_Dtm = null;
    private VDM2000IPBaseCmd m_Cmd = null;
    /// <summary>
    /// Sent as a read transaction when polling stops while online.
    /// </summary>
    private VDM2000IPBaseCmd m_StopCmd = null;
    private System.Threading.Timer m_Timer = null;
    private bool m_Online = false;
    private bool m_CmdActive = false;
    private int m_GuiCount = 0;
    /// <summary>
    /// While paused, the timer runs only if m_SingleTriggerFlag is also set.
    /// </summary>
    private bool m_Paused = false;
    private bool m_SingleTriggerFlag = false;
    private bool m_DownloadActive = false;
    /// <summary>
    /// Parameter objects fetched once in the constructor; the class reads .Int and .String from
    /// these same objects each time a value is needed.
    /// </summary>
    private CWGenericDataType m_VarRefreshTime = null;
    private CWGenericDataType m_VarScanData = null;
    /// <summary>
    /// Interval currently applied to the timer, compared against the parameter on each tick.
    /// </summary>
    private int m_TimerIntervall = 0;

    // ========================================================================

    public DtmCyclicDataReader( CWBaseDTM dtm, VDM2000IPBaseCmd cmd, VDM2000IPBaseCmd stopcmd)
      : base( dtm.Tracer)
    {
      try
      {
        Tracer.TraceIn();

        m_Dtm = dtm;
        m_Cmd = cmd;
        m_StopCmd = stopcmd;


        // Register Event
        m_Cmd.OnCmdReadResponse += new DelegateOnCmdReadResponse( OnCmdReadResponse);

        m_VarRefreshTime = m_Dtm.BOModule.GetObject( CWBaseDefinitions.DATASET.PARAMETER, (int)VAR.VarRefreshRate);
        m_VarScanData = m_Dtm.BOModule.GetObject( CWBaseDefinitions.DATASET.PARAMETER, (int)VAR.VarRawScanData);

        m_Dtm.Delegates.DelegateStateChanged += new DelegateStateChanged( OnStateChange);

        Tracer.TraceOut();
      }
      catch ( Exception e)
      {
        Tracer.Exception( TRACE_MODULE.USER_APPLICATION, e);
      }
    }

    // ========================================================================

    protected override bool Dispose( bool disposing)
    {
      bool dispose = false;
      try
      {
        Tracer.TraceIn();

        if ( disposing)
        {
          // Dispose = true
          if ( m_Timer != null)
          {
            m_Timer.Dispose();
          }

          // Register Event
          if ( m_Cmd != null)
          {
            m_Cmd.OnCmdReadResponse -= new DelegateOnCmdReadResponse( OnCmdReadResponse);
          }

          if ( m_Dtm != null)
          {
            m_Dtm.Delegates.DelegateStateChanged -= new DelegateStateChanged( OnStateChange);
            m_Dtm.ActiveX.RemoveDelegate( new DelegateActiveXChange( OnActiveXChange));
          }
        }

        m_VarRefreshTime = null;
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
      bool stoptimer = false;
      // lock CANNOT BE EXTENDED due to deadlock with other locks elsewhere
      lock ( this)
      {
        if ( !m_Online)
        {
          // download is only valid while online, so the activation after offline needs to trigger the restart of cyclic communication
          m_DownloadActive = false;
        }

        if ( m_Timer != null)
        {
          // Timer active
          if ( m_Online)
          {
            // A device stop is requested only while online; offline, the timer is just disposed.
            // Example: online with one GUI, paused and no single trigger gives both stoptimer and
            // disposetimer true.
            if ( m_GuiCount <= 0 || (m_Paused && !m_SingleTriggerFlag) || m_DownloadActive)
            {
              // Stop device
              stoptimer = true;
            }
          }

          // Same conditions as the stop-device test plus being offline, so every stop-device case
          // also disposes the timer.
          if ( !m_Online || m_GuiCount <= 0 || (m_Paused && !m_SingleTriggerFlag) || m_DownloadActive)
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
            if ( m_GuiCount > 0)
            {
              // A pending single trigger overrides the pause, so the timer starts even while
              // paused.
              if ( !m_Paused || m_SingleTriggerFlag)
              {
                // Start timer
                createtimer = true;
              }
            }
          }
        }
      }
      if ( createtimer && m_Timer == null)
      {
        // get timer value from parameter
        m_TimerIntervall = m_VarRefreshTime.Int;
        m_Timer = new System.Threading.Timer( TimerEventProcessor, null, m_TimerIntervall, m_TimerIntervall);
      }
      if ( disposetimer && m_Timer != null)
      {
        m_Timer.Dispose();
        m_Timer = null;
      }
      if ( stoptimer)
      {
        // execute this outside of the this lock, because in the meantime, an interconnect is possible, which also acquires
        // the lock for this object => deadlock.
        CWBaseComm comm = m_Dtm.CommModule;
        if ( comm != null)
        {
          DtmBo bo = m_Dtm.BOModule as DtmBo;
          if ( bo != null)
          {
            // The stop command goes out after the timer is gone; nothing is sent if the comm
            // module or the DtmBo is missing.
            comm.TransactionRequest( m_StopCmd.GetReadTransaction( comm.CommunicationReference), bo);
          }
        }
      }
    }

    /// <summary>
    /// Trigger the request 
    /// </summary>
    /// <param name="myObject"></param>
    private void TimerEventProcessor( Object myObject)
    {
      try
      {
        bool transactionstarted = false;
        lock ( this)
        {
          if ( !IsDisposed)
          {
            if ( m_Online)
            {
              if ( m_GuiCount > 0)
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
          CWBaseDTM dtm = m_Dtm;
          if ( dtm != null)
          {
            CWBaseComm comm = dtm.CommModule;
            if ( comm != null)
            {
              DtmBo bo = dtm.BOModule as DtmBo;

              // check, if refreshtime has changed
              int newinterval = m_VarRefreshTime.Int;
              if (newinterval != m_TimerIntervall)
              {
                m_TimerIntervall = newinterval;
                m_Timer.Change(newinterval,newinterval);
              }
              if ( bo != null)
              {
                // A false return, or a missing DTM, comm module or DtmBo, releases the in-flight
                // slot below so a later tick retries.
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
            lock (this)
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
    private void OnCmdReadResponse( object source, bool success)
    {
      // A response that arrives while a single read is pending decides whether the trigger is used
      // up.
      bool resetcmd = false;
      lock ( this)
      {
        m_CmdActive = false;
        if (m_SingleTriggerFlag)
        {
          resetcmd = true;
        }
      }
      if ( resetcmd)
      {
        // With empty scan data the flag stays set, so the timer keeps running and the next tick
        // reads again. Example: paused, trigger set, and the response leaves non-empty data. The
        // flag is cleared, UpdateCyclicTimer sees paused with no trigger, sends the stop command
        // and disposes the timer.
        if ( m_VarScanData.String != "")
        {
          // Such einzeln auf dem Device löschen
          lock ( this)
          {
            m_SingleTriggerFlag = false;
          }
        }
        UpdateCyclicTimer();
      }
    }

    // ========================================================================

    /// <summary>
    /// Event OnStateChange
    /// </summary>
    /// <param name="oldState"></param>
    /// <param name="newState"></param>
    private void OnStateChange( FDT_STATE oldState, FDT_STATE newState)
    {
      try
      {
        Tracer.TraceIn();

        switch ( newState)
        {
          case FDT_STATE.CREATED:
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
              // Clearing the in-flight flag here keeps a read lost with the connection from
              // blocking polling after a reconnect.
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
    public void OnActiveXChange( bool bOpened, int functionId, string instanceId, int nInstances)
    {
      try
      {
        Tracer.TraceIn();

        if ( !bOpened)
        {
          // Close gui
          m_GuiCount--;
          // Only the transitions to zero and to one reach UpdateCyclicTimer; the count is clamped
          // at 0.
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

    /// <summary>
    /// Scanning can be paused, e.g. while showing the measured areas
    /// </summary>
    /// <param name="pauseflag"></param>
    public void PauseScan( bool pauseflag)
    {
      lock ( this)
      {
        // Pausing a timer that runs online disposes it and sends the stop command. Unpausing
        // restarts polling when online with a GUI open and no download.
        m_Paused = pauseflag;
      }

      // needs to be done non-locked, because functions in UpdateCyclicTimer ALSO acquire the lock
      UpdateCyclicTimer();
    }

    /// <summary>
    /// while paused, a single scan can be triggered
    /// </summary>
    public void TriggerSingleRead()
    {
      lock ( this)
      {
        // Ignored unless paused, and a trigger that is already pending is left as it is; the timer
        // then starts even though paused.
        if (m_Paused && !m_SingleTriggerFlag)
        {
          m_SingleTriggerFlag = true;
        }
      }
      // needs to be done non-locked, because functions in UpdateCyclicTimer ALSO acquire the lock
      UpdateCyclicTimer();
    }

    // ========================================================================

    public void Download(bool downloadflag)
    {
      lock ( this)
      {
        // A download that begins while the timer runs online disposes the timer and also sends the
        // stop command; false allows a restart, and going offline resets the flag.
        m_DownloadActive = downloadflag;
      }

      UpdateCyclicTimer();

    }
  }
}
