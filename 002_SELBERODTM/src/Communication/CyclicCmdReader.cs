/*
 * Sends a read transaction for one command on a timer while the DTM is connected, as long as at
 * least one UI is open or abort-on-timeout is set, and pauses while a download is active. DTM
 * state changes set the online flag, UI open and close events adjust a count, and Download sets a
 * flag; each of these calls UpdateCyclicTimer, which creates or disposes the timer. A tick sends a
 * read only when none is outstanding, and the command's response event clears that mark. Flags
 * shared with timer threads are guarded by lock(this).
 */
using System;
using System.Threading;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.General;
using CWGenericBase;
using CWBaseDefinitions;
using System.Runtime.InteropServices;
using SELBERO.DTM.BusinessObject;
using cwt=CWGenericBase.TRACE_MODULE;

namespace SELBERO.DTM.Communication
{
	/// <summary>
	/// Reads a Command cyclical, when the commstate is online and the device is opened in a GUI.
	/// </summary>
	[ComVisible(false)]
	public class CyclicCmdReader: BaseClass
	{
		#region New/Delete
		/// <summary>
		/// Subscribes to read responses and DTM state changes; the UI delegate is registered later,
		/// when a UI opens. A failure here is traced, not thrown.
		/// </summary>
		public CyclicCmdReader(CWBaseDTM dtm,BaseCmd cmd,int timerintervall, bool abortconnectionontimeout)
			:base(dtm.Tracer)
		{
			try
			{
				Tracer.TraceIn();
				m_Dtm=dtm;
				m_Cmd=cmd;
				m_Cmd.OnCmdReadResponse+=new DelegateOnCmdReadResponse(this.OnCmdReadResponse);
				m_Dtm.Delegates.DelegateStateChanged += new DelegateStateChanged(this.OnStateChange);
				m_TimerIntervall=timerintervall;
				m_AbortConnectionOnTimeout=abortconnectionontimeout;
				Tracer.TraceOut();
			}
			catch(Exception e)
			{
				Tracer.Exception( cwt.TM_GENERAL , e );
			}
		}
		/// <summary>
		/// Unsubscribes from all three sources; the UI delegate is removed even if it was never
		/// added.
		/// </summary>
		protected override bool Dispose(bool disposing)
		{
			bool ret=false;
			try
			{
				Tracer.TraceIn();
				if(disposing)
				{
					if(m_Timer!=null)
					{
						m_Timer.Dispose();
					}
					if(m_Cmd!=null)
					{
						m_Cmd.OnCmdReadResponse-=new DelegateOnCmdReadResponse(this.OnCmdReadResponse);
					}
					if(m_Dtm!=null)
					{
						m_Dtm.Delegates.DelegateStateChanged -= new DelegateStateChanged(this.OnStateChange);
						m_Dtm.ActiveX.RemoveDelegate(new DelegateActiveXChange(this.OnActiveXChange));
					}
				}
				m_Timer=null;
				m_Dtm=null;
				m_Cmd=null;
				ret=true;
				Tracer.TraceOut();
			}
			catch(Exception e)
			{
				Tracer.Exception( cwt.TM_GENERAL , e );
			}
			return ret;
		}
		#endregion New/Delete
		#region Operations
		/// <summary>
		/// The decision is made under the lock and the timer is changed outside it. An existing
		/// timer is disposed when offline, when there is no UI and no abort flag, or while
		/// downloading. A timer is created when online, not downloading, and with a UI open or the
		/// abort flag set. For example, online with no UI and no abort flag gives no timer; opening
		/// a UI raises the count to 1 and creates it.
		/// </summary>
		private void UpdateCyclicTimer()
		{
			bool killtimer=false;
			bool maketimer=false;
			lock(this)
			{
				// Going offline clears the download flag, so a later reconnect can start the timer
				// again.
				if(!m_Online){m_DownloadActive=false;}
				if(m_Timer!=null)
				{
					if(!m_Online || ((m_GuiCount<=0 && !m_AbortConnectionOnTimeout) || m_DownloadActive))
					{
						killtimer=true;
					}
				}
				else
				{
					if(m_Online && !m_DownloadActive)
					{
						if(m_GuiCount>0 || m_AbortConnectionOnTimeout)
						{
							maketimer=true;
						}
					}
				}
			}
			if(maketimer && (m_Timer==null))
			{
				// Due time and period are both the interval in milliseconds, 100 by default.
				m_Timer=new Timer(new TimerCallback(this.TimerEventProcessor),null,m_TimerIntervall,m_TimerIntervall);
			}
			if(killtimer && (m_Timer!=null))
			{
				m_Timer.Dispose();
				m_Timer=null;
			}
		}
		#endregion Operations
		#region Eventhandling
		#region Timer Event
		/// <summary>
		/// Runs on a thread-pool thread and rechecks the conditions, since a tick can still arrive
		/// after a state change or Dispose. m_CmdActive is set under the lock so overlapping ticks
		/// skip while a read is outstanding.
		/// </summary>
		private void TimerEventProcessor(Object myObject)
		{
			try
			{
				bool success=false;
				lock(this)
				{
					if(!IsDisposed && m_Online)
					{
						if(m_GuiCount>0 || m_AbortConnectionOnTimeout)
						{
							if(!m_CmdActive)
							{
								success=m_Cmd.CmdSupported;
								if(success){m_CmdActive=true;}
							}
						}
					}
				}
				if(success)
				{
					// A local copy guards against Dispose clearing the field between the null
					// check and its use.
					CWBaseDTM dtm=m_Dtm;
					success=false;
					if(dtm!=null)
					{
						CWBaseComm comm=dtm.CommModule;
						if(comm!=null)
						{
							BaseBo bo=dtm.BOModule as BaseBo;
							if(bo!=null)
							{
								success=comm.TransactionRequest(m_Cmd.GetReadTransaction(comm.CommunicationReference),bo);
							}
						}
					}
					lock(this)
					{
						// If the request was not accepted, the mark is released so the next tick
						// tries again.
						if(!success){m_CmdActive=false;}
					}
				}
			}
			catch(Exception e)
			{
				Tracer.Exception( cwt.TM_GENERAL , e );
			}
		}
		#endregion //Timer Event
		#region CmdReadResponse
		/// <summary>
		/// Any response, successful or not, allows the next tick to send a read.
		/// </summary>
		private void OnCmdReadResponse(object source, bool success)
		{
			lock(this)
			{
				// reset lock bit
				m_CmdActive=false;
			}
		}
		#endregion //CmdReadResponse
		#region StateChanged
		//to start or stop the cyclic timer
		private void OnStateChange(FDT_STATE oldState, FDT_STATE newState)
		{
			try
			{
				Tracer.TraceIn();
				switch(newState)
				{
				// The UI open and close delegate is registered only when the UI opens from the
				// initialized, deactivated or activated state.
				case FDT_STATE.DT_UI_OPENED:
					switch(oldState)
					{
						case FDT_STATE.DT_INITIALIZED:
						case FDT_STATE.DT_DEACTIVATED:
						case FDT_STATE.DT_ACTIVATED:
            
							m_Dtm.ActiveX.AddDelegate(new DelegateActiveXChange(this.OnActiveXChange));
							break;
					}	
					break;
				case FDT_STATE.DT_CONNECTED:
					lock(this)
					{
						m_Online=true;
					}
					UpdateCyclicTimer();
					break;
				// No response will arrive after the connection is lost, so the outstanding-read
				// mark is cleared here.
				case FDT_STATE.DT_CONNECTION_FAILED:
				case FDT_STATE.DT_GATEWAY_OFFLINE:
					lock(this)
					{
						m_CmdActive=false;
						m_Online=false;
					}
					UpdateCyclicTimer();
					break;
				}
				Tracer.TraceOut();
			}
			catch(Exception e)
			{
				Tracer.Exception( cwt.TM_GENERAL , e );
			}
		}
		#endregion // StateChanged
		#region UIActivation
		/// <summary>
		/// The timer is updated only when the count rises to 1 or drops to zero or below; clamping
		/// to 0 absorbs extra close events.
		/// </summary>
		public void OnActiveXChange(bool bOpened, Int32 functionId, String instanceId, Int32 nInstances)
		{
			try
			{
				Tracer.TraceIn();
				if(!bOpened)
				{
					m_GuiCount--;
					if(m_GuiCount<=0)
					{		
						m_GuiCount=0;
						UpdateCyclicTimer();                   
					}
				}
				else
				{
					m_GuiCount++;
					if(m_GuiCount==1)
					{
						UpdateCyclicTimer();
					}
				}
				Tracer.TraceOut();
			}
			catch(Exception e)
			{
				Tracer.Exception( cwt.TM_GENERAL , e );
			}
		}
		#endregion //UIActivation
		#endregion //Eventhandling
		#region internal
		/// <summary>
		/// true pauses reading and false resumes it if the other conditions still allow.
		/// </summary>
		internal void Download(bool downloadflag)
		{
			lock(this)
			{
				m_DownloadActive=downloadflag;
			}
			UpdateCyclicTimer();
		}
		#endregion //internal
		#region private
		private CWBaseDTM m_Dtm;
		private BaseCmd m_Cmd;
		private System.Threading.Timer m_Timer;
		private int m_TimerIntervall = 100;
		private bool m_Online=false;
		private bool m_CmdActive=false;
		private int m_GuiCount=0;
		private bool m_DownloadActive=false;
		/// <summary>
		/// When set, reading continues even with no UI open.
		/// </summary>
		private bool m_AbortConnectionOnTimeout=false;
		#endregion //private
	}
}
