/*
 * A Windows Forms user control that ties child controls to named SDK variables and can draw a
 * one-pixel black frame in its non-client area. Before initialization, AddSDKComponent and
 * AddSDKLabelObserver only record variable names with their controls or callbacks. When
 * IBaseVariableManager.InitializeControl supplies the component and display managers, each record
 * is registered as an observer, nested variable managers receive the same managers, and
 * OnInitialised runs. Label updates arrive through an ObserverCallbackHelper, move to the UI
 * thread when needed, and go to the callbacks whose Id matches. The frame is made by shrinking the
 * client rectangle on WM_NCCALCSIZE and painting the freed band on WM_NCPAINT.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using CWGenericSDKModule;
using SDKTYPELIBLib;

using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.General;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// Summary description for BaseControl.
	/// </summary>
	[ComVisible(false)]
	public class BaseControl : System.Windows.Forms.UserControl, IBaseVariableManager
	{
		/// <summary>
		/// Pen width of the frame; WndProc separately insets the client area by exactly one pixel
		/// per side, so the two must agree.
		/// </summary>
		private const int CBORDERWIDTH = 1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Callback type for label observers: it receives the variable name and the new label text,
		/// and DoOnUpdateLabelModule invokes it asynchronously.
		/// </summary>
		public delegate void OnLabelUpdateDelegate(string variablename,string label); // Delegate has to be public in order to create an event with the delegate!!!!!

		/// <summary>
		/// Lets OnLabelObserverUpdate queue DoOnUpdateLabelModule onto the UI thread through
		/// Control.BeginInvoke.
		/// </summary>
		private delegate void DoOnUpdateLabelModuleDelegate(int iVariable,enumLabelModuleObserverType enObserver,object newValue);

		#region Private Member Variables...
    /// <summary>
    /// Records of a variable name with its value and label controls, kept until InitializeControl
    /// replays them into the component manager.
    /// </summary>
    private ArrayList m_SDKComponentList = new ArrayList();
    /// <summary>
    /// Label observer records; each record's Id is passed to its CWLabelModuleObserver and matched
    /// again in DoOnUpdateLabelModule to route updates.
    /// </summary>
    private ArrayList m_SDKComponentObserverList = new ArrayList();

    /// <summary>
    /// Stays null until InitializeControl runs; AddSDKLabelObserver registers immediately only once
    /// it is set.
    /// </summary>
    private IXPComponentManager m_ComponentManager = null;
    private IBaseDisplayManager m_DisplayManager = null;
    private bool m_ShowBorder;
    
    /// <summary>
    /// Built in the constructor with only a label callback and disposed in Dispose.
    /// </summary>
    private ObserverCallbackHelper m_ObserverCallbackHelper = null;

	#endregion

		#region API...
		[DllImport("User32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Winapi)]
		static extern IntPtr GetWindowDC(IntPtr hWnd);

		[DllImport("User32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Winapi)]
		static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Winapi)]
		static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
		/// <summary>
		/// Field order must match the Win32 RECT, because Marshal copies this struct field by field
		/// from unmanaged memory.
		/// </summary>
		private struct WinAPI_RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}
		/// <summary>
		/// Mirrors NCCALCSIZE_PARAMS; only rgrc0 is changed, as it carries the proposed window
		/// rectangle in and the client rectangle out.
		/// </summary>
		private struct WinAPI_NCCALCSIZE_PARAMS
		{
			public WinAPI_RECT rgrc0;
			public WinAPI_RECT rgrc1;
			public WinAPI_RECT rgrc2;
			public IntPtr lppos;
		}
		private struct WinAPI_SWP
		{
			public const int SWP_NOSIZE = 0x1;
			public const int SWP_NOMOVE = 0x2;
			public const int SWP_NOZORDER = 0x4;
			public const int SWP_NOREDRAW = 0x8;
			public const int SWP_NOACTIVATE = 0x10;
			public const int SWP_FRAMECHANGED = 0x20;
			public const int SWP_DRAWFRAME = 0x20;
			public const int SWP_SHOWWINDOW = 0x40;
			public const int SWP_HIDEWINDOW = 0x80;
			public const int SWP_NOCOPYBITS = 0x100;
			public const int SWP_NOOWNERZORDER = 0x200;
			public const int SWP_NOREPOSITION = 0x200;
			public const int SWP_NOSENDCHANGING = 0x400;
		}
		#endregion

    #region Public Interface...
    public virtual bool IsSizeable(){return true;}
		#endregion

    #region Protected overridables...
    protected virtual void OnInitialised(){}
		protected virtual void OnConnectionStatusChange(SDKTYPELIBLib.enumSDKConnectionState iStatus){}  
		#endregion

    #region CWFormula2Views interfaces...

    /// <summary>
    /// Finds a writer from the parent through CToolFunctions.GetVariableWriter and forwards the
    /// call; returns false when no writer is found, otherwise the writer's result.
    /// </summary>
    public bool WriteVariable(enumSDKAccessType accesstype,string displayname,string variablename,object newvalue)
		{
			bool ret = false;
			IBaseVariableWriter writer = CToolFunctions.GetVariableWriter(this.Parent);
			if (writer != null)
				ret = writer.WriteVariable(accesstype,displayname,variablename,newvalue);

			return ret;
		}

		#endregion
    #region GenericControl public interface methods...

    /// <summary>
    /// Unlike the ShowBorder setter, this does not call Invalidate.
    /// </summary>
    public void SetBorderVisible(bool flag)
    {
      this.m_ShowBorder = flag;
    }

    /// <summary>
    /// Always records the callback; if managers are already set it also registers at once,
    /// otherwise InitializeControl registers it later. Adding the same name twice gives two
    /// records, each with its own Id.
    /// </summary>
    public void AddSDKLabelObserver(string varname,OnLabelUpdateDelegate dlgtfunc)
    {
      SDKComponentObserverDesc observedesc = new SDKComponentObserverDesc(varname,dlgtfunc);
      
      this.m_SDKComponentObserverList.Add(observedesc);

      if (this.m_ComponentManager != null)
        this.m_ComponentManager.AddComponent(observedesc.VariableName,new CWLabelModuleObserver(enumSDKAccessType.sdkAccess_REQUEST,"GLOBAL",observedesc.VariableName,this.m_ObserverCallbackHelper,observedesc.Id,new enumLabelModuleObserverType[1]));
    }

		/// <summary>
		/// When only one of the two controls is given, it fills the empty slot of the first record
		/// with the same name. For example, AddSDKValueComponent("x", v) followed by
		/// AddSDKLabelComponent("x", l) yields one record holding both. Otherwise a new record is
		/// added; records added after InitializeControl are not passed to the component manager
		/// here.
		/// </summary>
		public void AddSDKComponent(string varname,Control valuectrl,Control labelctrl)
    {
      bool messageuptodate = false;

			if (valuectrl==null || labelctrl == null)
			{
				foreach (SDKComponentDesc sdkcompdesc in m_SDKComponentList)
				{
					if (sdkcompdesc.VariableName == varname)
					{
						// The value slot is tried first; once a slot is filled, the label branch
						// is skipped and the loop stops.
						if (valuectrl != null && sdkcompdesc.ValueControl == null)
						{
							sdkcompdesc.ValueControl = valuectrl;
							messageuptodate = true;
						}

						if (!messageuptodate && labelctrl != null && sdkcompdesc.LabelControl == null)
						{
							sdkcompdesc.LabelControl = labelctrl;
							messageuptodate = true;
						}
						if (messageuptodate) break;
					}
				}
			}
      if (!messageuptodate)
      {
        this.m_SDKComponentList.Add(new SDKComponentDesc(varname,valuectrl,labelctrl));
      }
    }

    public void AddSDKValueComponent(string varname,Control ctrl)
    {
			this.AddSDKComponent(varname,ctrl,null);
    }

    public void AddSDKLabelComponent(string varname,Control ctrl)
    {
			this.AddSDKComponent(varname,null,ctrl);
    }

    public IBaseDisplayManager DisplayManager
    {
      get{return this.m_DisplayManager;}
    }
        
    [System.ComponentModel.DefaultValue(false)]
    public bool ShowBorder
    {
      get{return this.m_ShowBorder;}
      set
      {
        this.m_ShowBorder = value;
        this.Invalidate();
      }
    }

    public IXPComponentManager ComponentManager
    {
      get{return this.m_ComponentManager;}
    }

    #endregion
    #region Private methodss...
    #region Component management...

    /// <summary>
    /// Needs m_ComponentManager to be set; one CWControlObserver covers both controls of the
    /// record, with null passed for an unfilled slot.
    /// </summary>
    private void AddToComponentManager(SDKComponentDesc sdkcompdesc)
    {
      this.m_ComponentManager.AddComponent(sdkcompdesc.VariableName
                                          ,new CWControlObserver(SDKTYPELIBLib.enumSDKAccessType.sdkAccess_REQUEST
                                                                ,sdkcompdesc.VariableName
																				                        ,sdkcompdesc.LabelControl,true,true
                                                                ,sdkcompdesc.ValueControl,true,true));
    }

    /// <summary>
    /// Walks the child tree recursively so nested variable managers get the same managers, not
    /// only direct children. A BaseControl initializes its own children, so the walk does not go
    /// into it.
    /// </summary>
    private void InitControls(Control ctrlcontainer)
    {
      foreach (Control ctrl in ctrlcontainer.Controls)
      {
        if (ctrl is IBaseVariableManager)
          ((IBaseVariableManager) ctrl).InitializeControl(this.m_ComponentManager, this.m_DisplayManager);
        if (!(ctrl is BaseControl))
          InitControls(ctrl);
      }
    }
    #endregion

    #region Contructor and destructor

    public BaseControl()
    {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
      // Only the label-observer callback is supplied; the general observer delegate is null.
      this.m_ObserverCallbackHelper = new ObserverCallbackHelper((OnObserverUpdateDelegate) null,new OnLabelObserverUpdateDelegate(OnLabelObserverUpdate));
    }

    public BaseControl(bool showborder)
      :this()
    {
      this.m_ShowBorder = showborder;
    }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
      {
        if (this.m_ObserverCallbackHelper != null)
        {
          m_ObserverCallbackHelper.Dispose();
        }

				if (components != null)
				{
					components.Dispose();
				}
			}
      // These references are dropped whether or not disposing is true; OnLabelObserverUpdate
      // checks IsDisposed before it walks the observer list.
      this.m_ObserverCallbackHelper = null;
      this.m_SDKComponentList = null;
      this.m_SDKComponentObserverList = null;
      this.m_ComponentManager = null;
      this.m_DisplayManager = null;
            
      base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Name="BaseControl";
		}
		#endregion

    #region Windows overridables...
    protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case 0x0114:// WM_HSCROLL
				case 0x0115:// WM_VSCROLL
					// Invalidates this control only, not its children, so the content redraws
					// after scrolling.
					this.Invalidate(false);
					break;
				case 0x83:// WM_NCCALCSIZE
					WinAPI_NCCALCSIZE_PARAMS calcSize;
					// Both wParam cases shrink rgrc0 by one pixel per side when ShowBorder is set;
					// for example, a 100x50 window gets a 98x48 client area.
					if (m.WParam == (IntPtr)0)
					{
						calcSize = (WinAPI_NCCALCSIZE_PARAMS)Marshal.PtrToStructure(
							m.LParam,
							typeof(WinAPI_NCCALCSIZE_PARAMS));

						if (this.m_ShowBorder)
						{
							calcSize.rgrc0.Top++;
							calcSize.rgrc0.Bottom--;
							calcSize.rgrc0.Left++;
							calcSize.rgrc0.Right--;
						}
						Marshal.StructureToPtr(calcSize, m.LParam, false);
					}
					else if (m.WParam == (IntPtr)1)
					{
						calcSize = (WinAPI_NCCALCSIZE_PARAMS)Marshal.PtrToStructure(
							m.LParam,
							typeof(WinAPI_NCCALCSIZE_PARAMS));

						if (this.m_ShowBorder)
						{
							calcSize.rgrc0.Top++;
							calcSize.rgrc0.Bottom--;
							calcSize.rgrc0.Left++;
							calcSize.rgrc0.Right--;
						}

						Marshal.StructureToPtr(calcSize, m.LParam, false);
					}
					break;
				case 0x85:// WM_NCPAINT
					try
					{
						// The window DC covers the whole window, including the non-client band; it
						// is released in finally, and any exception is swallowed so painting
						// errors do not escape the message handler.
						IntPtr hdc = GetWindowDC(m.HWnd);
						try
						{
							using (Graphics g = Graphics.FromHdc(hdc))
							{
								this.PaintNonClientArea(g);
							}
						}
						finally
						{
							ReleaseDC(m.HWnd, hdc);
						}
					}
					catch
					{
					}
					break;
			}
			// Every message, including those handled above, still goes to the default processing.
			base.WndProc(ref m);
		}

    protected override void OnResize(EventArgs e)
		{
			// SWP_FRAMECHANGED makes Windows send WM_NCCALCSIZE again, so the border inset and its
			// painting follow the new size. The other flags keep position, size, z-order and focus
			// as they are. Only a control that has its window is asked: reading Handle earlier would
			// create the window before the control has a parent.
			if (this.IsHandleCreated)
				SetWindowPos(this.Handle,System.IntPtr.Zero,0,0,0,0,WinAPI_SWP.SWP_FRAMECHANGED | WinAPI_SWP.SWP_NOACTIVATE | WinAPI_SWP.SWP_NOSIZE | WinAPI_SWP.SWP_NOMOVE | WinAPI_SWP.SWP_NOZORDER);
			base.OnResize (e);
		}
		#endregion
    #region Painting the border of the dialog...
    /// <summary>
    /// Draws from 0 to Width-1 and Height-1 in window coordinates, so the outline falls in the
    /// one-pixel band removed from the client area; it is skipped when either dimension is 1 or
    /// less.
    /// </summary>
    private void PaintNonClientArea(Graphics graphic)
		{
			if (this.m_ShowBorder && this.Width > 1 && this.Height > 1)
			{
				Pen pen = new Pen(Color.Black,CBORDERWIDTH);
				graphic.DrawRectangle(pen,0,0,this.Width-1,this.Height-1);
				pen.Dispose();
			}
		}
		#endregion
    #region Menu observer notification helpers...
    /// <summary>
    /// Every observer record whose Id matches gets its callback queued through delegate
    /// BeginInvoke, so the callback does not run on the calling thread.
    /// </summary>
    private void DoOnUpdateLabelModule(int iVariable,enumLabelModuleObserverType enObserver,object newValue)
		{
			foreach (SDKComponentObserverDesc sdkcompdesc in this.m_SDKComponentObserverList)
			{
				if (iVariable == sdkcompdesc.Id && sdkcompdesc.LabelObserverDlgt != null)
					sdkcompdesc.LabelObserverDlgt.BeginInvoke(sdkcompdesc.VariableName,(string) newValue,null,null);
			}
		}

		/// <summary>
		/// Entry point used by ObserverCallbackHelper; when called off the UI thread it reposts
		/// itself through Control.BeginInvoke, and it ignores updates after disposal.
		/// </summary>
		private void OnLabelObserverUpdate(int iVariable,enumLabelModuleObserverType enObserver,object newValue)
		{
			if (!this.IsDisposed)
			{
				if (this.InvokeRequired == true)
				{
					DoOnUpdateLabelModuleDelegate dlgt = new DoOnUpdateLabelModuleDelegate(DoOnUpdateLabelModule);
					this.BeginInvoke(dlgt,iVariable,enObserver,newValue);
				}
				else
					DoOnUpdateLabelModule(iVariable,enObserver,newValue);
			}
		}
    #endregion
		#endregion
    #region IBaseVariableManager member...
		void IBaseVariableManager.OnConnectionStatusChange(SDKTYPELIBLib.enumSDKConnectionState iStatus)
    {
			this.OnConnectionStatusChange(iStatus);
    }
        
    void IBaseVariableManager.InitializeControl(IXPComponentManager componentmanager,IBaseDisplayManager displaymanager)
    {
      // Managers are stored first because AddToComponentManager, the observer registrations and
      // InitControls all read them; OnInitialised runs last, so derived classes see everything
      // registered.
      this.m_ComponentManager = componentmanager;
      this.m_DisplayManager = displaymanager;

      foreach (SDKComponentDesc sdkcompdesc in this.m_SDKComponentList)
      {
        AddToComponentManager(sdkcompdesc);
      }

      foreach (SDKComponentObserverDesc observedesc in this.m_SDKComponentObserverList)
      {
        this.m_ComponentManager.AddComponent(observedesc.VariableName,new CWLabelModuleObserver(enumSDKAccessType.sdkAccess_REQUEST,"GLOBAL",observedesc.VariableName,this.m_ObserverCallbackHelper,observedesc.Id,new enumLabelModuleObserverType[1]));
      }

      this.InitControls(this);

      this.OnInitialised();
    }

		void IBaseVariableManager.Lock()
		{
			// Lock and Unlock reach only direct children, whereas InitControls recurses into
			// nested containers.
			foreach (System.Windows.Forms.Control ctrl in this.Controls)
			{
				if (ctrl is IBaseVariableManager)
					((IBaseVariableManager) ctrl).Lock();
			}
		}
    
		void IBaseVariableManager.Unlock()
		{
			foreach (System.Windows.Forms.Control ctrl in this.Controls)
			{
				if (ctrl is IBaseVariableManager)
					((IBaseVariableManager) ctrl).Unlock();
			}
		}
		#endregion
	}
}
