/*
 * Displays one SDK variable as label text (its value, unit or wording) and keeps it current
 * through observers registered with a component manager. InitializeControl chooses the observers
 * from LabelType and OnlyLabelObserver, and stores each observer id so that Dispose can remove it
 * again. Observer callbacks come in through the ObserverCallbackHelper and are moved to the UI
 * thread with BeginInvoke when needed. They end in DoOnUpdate or DoOnUpdateLabelModule, which set
 * the text, the visibility or the fore colour. Text is the mapped value followed by Supplement.
 * For ValueEnum, a conversion table maps raw values to labels, and the last raw value is kept so a
 * newly arrived table can map it again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SDKTYPELIBLib;
using CWGenericBase;
using CWGenericSDKModule;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.General;

namespace SELBERO.BaseUI.GenericControl
{
	[ComVisible(false)]
	public class BaseLabel : System.Windows.Forms.Label, IBaseVariableManager, IBaseVariable
	{
		/// <summary>
		/// Variable name to observe; while it is empty, InitializeControl registers no observers at
		/// all.
		/// </summary>
		private string m_SDKVariable = "";
		private System.ComponentModel.Container components;
		private CWGenericSDKModule.IXPComponentManager m_ComponentManager = null;
		private IBaseDisplayManager m_DisplayManager = null;
		/// <summary>
		/// Configured access type as set through AccessType.
		/// </summary>
		private SDKTYPELIBLib.enumSDKAccessType m_SDKAccessType = SDKTYPELIBLib.enumSDKAccessType.SDKAccess_Read;
		/// <summary>
		/// Access type the observers are created with; if it holds (-1) when InitializeControl
		/// runs, it is replaced by the parent container's access type.
		/// </summary>
		private SDKTYPELIBLib.enumSDKAccessType m_UsedSDKAccessType = SDKTYPELIBLib.enumSDKAccessType.SDKAccess_Read;
		private EnumBaseLabelType m_SDKLabelType = EnumBaseLabelType.Label;
		private string m_Scope = "GLOBAL";
		private bool m_UseValidity = true;
		private string m_Supplement = "";
		/// <summary>
		/// Parallel arrays filled from the conversion table: m_ItemDataList[i] is a raw value and
		/// m_ItemLabelList[i] its display text. Both stay null until a table arrives.
		/// </summary>
		private string[] m_ItemDataList = null;
		private string[] m_ItemLabelList = null;
		/// <summary>
		/// Text actually shown (after mapping); m_OrgValue keeps the raw value before mapping so it
		/// can be mapped again when the table changes.
		/// </summary>
		private string m_Value = "";
		private string m_OrgValue = "";
		/// <summary>
		/// String ids of every component added to the manager, kept so Dispose can remove each one.
		/// </summary>
		private System.Collections.ArrayList m_SdkIdList;
		/// <summary>
		/// When true, the CWSingleObserver registrations are skipped, leaving only the label-module
		/// observers (wording, conversion table).
		/// </summary>
		private bool m_OnlyLabelObserver = false;

		private SELBERO.BaseUI.Classes.ObserverCallbackHelper  m_ObserverCallbackHelper = null;
		private bool m_ShowToBeWrittenState = false;
		/// <summary>
		/// Colour restored when the to-be-written state clears.
		/// </summary>
		private Color  m_DefForeColor;

		[DefaultValue(EnumBaseLabelType.Label)]
		public EnumBaseLabelType LabelType
		{ 
			get 
			{ 
				return this.m_SDKLabelType;
			} 
			set 
			{ 
				this.m_SDKLabelType = value;
			}
		}
		[DefaultValue("")]
		public string Supplement
		{ 
			get 
			{ 
				return this.m_Supplement;
			} 
			set 
			{ 
				this.m_Supplement = value;
				// Text is rebuilt at once, so a new supplement shows without waiting for an
				// observer update.
				this.SetText();
			}
		}
		[DefaultValue("GLOBAL")]
		public string Scope
		{
			get
			{
				return this.m_Scope;
			}
			set
			{
				this.m_Scope = value;
			}
		}

		[DefaultValue(false)]
		public bool OnlyLabelObserver
		{
			get
			{
				return this.m_OnlyLabelObserver;
			}
			set
			{
				this.m_OnlyLabelObserver = value;
			}
		}


		public BaseLabel()
		{
			InitializeComponent();
			// Taken after InitializeComponent, so it is the label's starting fore colour.
			m_DefForeColor = this.ForeColor;
			this.m_SdkIdList = new System.Collections.ArrayList();
			// The helper receives two callbacks: one for standard attribute updates and one for
			// label-module updates.
			this.m_ObserverCallbackHelper = new SELBERO.BaseUI.Classes.ObserverCallbackHelper(new OnObserverUpdateDelegate(this.OnObserverUpdate),
				new OnLabelObserverUpdateDelegate(this.OnLabelObserverUpdate));
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Unregisters every observer this label added. This happens only when disposing is
				// true and InitializeControl has set a manager.
				if(this.m_ComponentManager != null && this.m_SdkIdList != null)
				{
					for (int i = 0; i < m_SdkIdList.Count; i++)
					{
						this.m_ComponentManager.RemoveComponent((string)m_SdkIdList[i]);
					}
				}
				if(m_ObserverCallbackHelper != null)
				{
					m_ObserverCallbackHelper.Dispose();
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			// These references are cleared whether or not disposing is true.
			this.m_SdkIdList = null;
			this.m_ItemDataList = null;
			this.m_ItemLabelList = null;
			this.m_ComponentManager = null;
			this.m_DisplayManager = null;
			this.m_ObserverCallbackHelper = null;
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region private methods
		void IBaseVariableManager.OnConnectionStatusChange(enumSDKConnectionState iStatus)
		{
		}

		/// <summary>
		/// Must run before any update can arrive: it stores the manager that AddObserver needs,
		/// then registers the observers for the variable.
		/// </summary>
		void IBaseVariableManager.InitializeControl(CWGenericSDKModule.IXPComponentManager componentmanager, IBaseDisplayManager displaymanager)
		{
			int iObsId = 0;
			this.m_ComponentManager = componentmanager;
			this.m_DisplayManager = displaymanager;
			if (this.m_UsedSDKAccessType == (SDKTYPELIBLib.enumSDKAccessType) (-1))
			{
				this.m_UsedSDKAccessType = CToolFunctions.GetContainerAccessType(this.Parent);
			}
			if(this.m_SDKVariable != "")
			{
				// Unit watches the module unit and Value/ValueEnum watch the value; both also
				// watch validity and to-be-written status. Any other type (such as Label) always
				// gets a wording observer, plus a validity and status observer unless
				// OnlyLabelObserver is set.
				switch (this.m_SDKLabelType)
				{
					case EnumBaseLabelType.Unit:
						if (!this.m_OnlyLabelObserver)
						{
						SDKTYPELIBLib.enumSDKStdAttributeObserver[] obs = new enumSDKStdAttributeObserver[]{SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_ModuleUnit,
																												SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_Validity,
																												SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_StatusToBeWritten};
						// C# evaluates arguments left to right, so iObsId is assigned the new id
						// before the observer constructor receives it. The stored id string and
						// the observer's id therefore match.
						AddObserver(iObsId = SDKComponentObserverDesc.GetNextId(), new CWGenericSDKModule.CWSingleObserver(this.m_UsedSDKAccessType,
																												this.m_SDKVariable,
																												this.m_ObserverCallbackHelper,
																												iObsId,
																												obs));
						}
						break;
					case EnumBaseLabelType.Value:
					case EnumBaseLabelType.ValueEnum:
						if (!this.m_OnlyLabelObserver)
						{
						SDKTYPELIBLib.enumSDKStdAttributeObserver[] obs = new enumSDKStdAttributeObserver[]{SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_Value,
																												SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_Validity,
																												SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_StatusToBeWritten};
						AddObserver(iObsId = SDKComponentObserverDesc.GetNextId(), new CWGenericSDKModule.CWSingleObserver(this.m_UsedSDKAccessType,
																												this.m_SDKVariable,
																												this.m_ObserverCallbackHelper,
																												iObsId,
																												obs));
						}
						break;
					default:
						AddObserver(iObsId = SDKComponentObserverDesc.GetNextId(), new CWGenericSDKModule.CWLabelModuleObserver(this.m_UsedSDKAccessType,
																													this.m_Scope,
																													this.m_SDKVariable,
																													this.m_ObserverCallbackHelper,
																													iObsId,
																													new CWGenericSDKModule.enumLabelModuleObserverType[]{CWGenericSDKModule.enumLabelModuleObserverType.Observer_Wording}));
						if (!this.m_OnlyLabelObserver)
						{
						SDKTYPELIBLib.enumSDKStdAttributeObserver[] obs = new enumSDKStdAttributeObserver[]{SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_Validity,
																												SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_StatusToBeWritten};
						AddObserver(iObsId = SDKComponentObserverDesc.GetNextId(), new CWGenericSDKModule.CWSingleObserver(this.m_UsedSDKAccessType,
																												this.m_SDKVariable,
																												this.m_ObserverCallbackHelper,
																												iObsId,
																												obs));
						}
						break;
				}
				// ValueEnum also needs the conversion table, which is registered even when
				// OnlyLabelObserver is true.
				if (this.m_SDKLabelType == EnumBaseLabelType.ValueEnum)
				{
					AddObserver(iObsId = SDKComponentObserverDesc.GetNextId(), new CWGenericSDKModule.CWLabelModuleObserver(this.m_UsedSDKAccessType,
																												this.m_Scope,
																												this.m_SDKVariable,
																												this.m_ObserverCallbackHelper,
																												iObsId,
																												new CWGenericSDKModule.enumLabelModuleObserverType[]{CWGenericSDKModule.enumLabelModuleObserverType.Observer_ConversionTable}));
				}
			}
		}

		/// <summary>
		/// Locking has no effect on a display-only label.
		/// </summary>
		void IBaseVariableManager.Lock(){}
		void IBaseVariableManager.Unlock(){}

		private delegate void DoOnUpdateDelegate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue);
		private void DoOnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
		{
			switch(enObserver)
			{
				// Unit, value and wording updates all replace the displayed text through the same
				// mapping path.
				case SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_ModuleUnit:
				case SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_Value:
				case SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_Wording:
					this.SetLabelValue(newValue.ToString());
					break;
				case SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_Validity:
					// Visibility follows the validity attribute only when UseValidity is on;
					// otherwise validity updates are ignored.
					if (this.m_UseValidity)
					{
						this.Visible = Convert.ToBoolean(newValue);
					}
					break;
				case SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_StatusToBeWritten:
					if(m_ShowToBeWrittenState)
					{
						// newValue is cast to the status enum, so the colour switches only for the
						// colored to-be-written status; any other status restores the default
						// colour.
						if((SDKTYPELIBLib.enumSDKObserverStatusType)newValue == SDKTYPELIBLib.enumSDKObserverStatusType.SDKObserver_StatusToBeWritten_Colored)
						{
							this.ForeColor = CConsts.CCOLOR_TOBEWRITTEN;
						}
						else
						{
							this.ForeColor = m_DefForeColor;
						}
					}
					break;
			}
		}

		/// <summary>
		/// Observer callbacks may come from another thread. In that case the update is queued on
		/// the UI thread with BeginInvoke and this call returns before it runs; updates after
		/// disposal are dropped.
		/// </summary>
		private void OnObserverUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
		{
			if (!this.IsDisposed)
			{
				if (this.InvokeRequired)
				{
					object[] objArray = { iVariable, enObserver, newValue };
					this.BeginInvoke(new DoOnUpdateDelegate(this.DoOnUpdate), objArray);
				}
				else
				{
					this.DoOnUpdate(iVariable, enObserver, newValue);
				}
			}
		}

		private delegate void DoOnUpdateLabelModuleDelegate(int iVariable, CWGenericSDKModule.enumLabelModuleObserverType enObserver, object newValue);
		private void DoOnUpdateLabelModule(int iVariable, CWGenericSDKModule.enumLabelModuleObserverType enObserver, object newValue)
		{
			switch (enObserver)
			{
				case CWGenericSDKModule.enumLabelModuleObserverType.Observer_Wording:
					DoOnUpdate(iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_Wording, newValue);
					break;
				// The table is a '|'-separated list of entries, each split at '=' into raw data
				// (before) and label (what remains in s1). The first pass only counts entries to
				// size both arrays, and the second fills them. Both loops end once NextString has
				// consumed s2.
				case CWGenericSDKModule.enumLabelModuleObserverType.Observer_ConversionTable:
					{
						int i, j;
						string s1, s2;

						i = 0;
						s2 = (string)newValue;
						while (s2 != "")
						{
							i++;
							CToolFunctions.NextString(ref s2, "|");
						}
						this.m_ItemLabelList = new string[i];
						this.m_ItemDataList = new string[i];
						i = 0;
						s2 = (string)newValue;
						while (s2 != "")
						{
							s1 = CToolFunctions.NextString(ref s2, "|");
							this.m_ItemDataList[i] = CToolFunctions.NextString(ref s1, "=");
							this.m_ItemLabelList[i] = s1;
							i++;
						}
						// Maps the last raw value again, so the text already shown switches to its
						// label from the new table.
						SetLabelValue(this.m_OrgValue);
					}
					break;
			}
		}

		/// <summary>
		/// Same thread marshalling as OnObserverUpdate, for wording and conversion-table updates.
		/// </summary>
		private void OnLabelObserverUpdate(int iVariable, CWGenericSDKModule.enumLabelModuleObserverType enObserver, object newValue)
		{
			if (!this.IsDisposed)
			{
				if (this.InvokeRequired)
				{
					object[] objArray = { iVariable, enObserver, newValue };
					this.BeginInvoke(new DoOnUpdateLabelModuleDelegate(this.DoOnUpdateLabelModule), objArray);
				}
				else
				{
					this.DoOnUpdateLabelModule(iVariable, enObserver, newValue);
				}
			}

		}

		private void SetText()
		{
			this.Text = this.m_Value + this.m_Supplement;
		}

		/// <summary>
		/// Stores the raw value, then for ValueEnum replaces it with the label of the first
		/// matching entry; a value with no match is shown raw. Example: data "1" with data list
		/// ["0","1"] and labels ["Off","On"] shows "On".
		/// </summary>
		private void SetLabelValue(string data)
		{
			int i;

			this.m_OrgValue = data;
			if (this.m_SDKLabelType == EnumBaseLabelType.ValueEnum && this.m_ItemDataList != null)
			{
				for (i = 0; i < this.m_ItemDataList.Length; i++)
				{
					if (this.m_ItemDataList[i] == data)
					{
						data = this.m_ItemLabelList[i];
						break;
					}
				}
			}
			m_Value = data;
			this.SetText();
		}

		/// <summary>
		/// The id is recorded before the component is added, so Dispose also tries to remove it if
		/// AddComponent fails.
		/// </summary>
		private void AddObserver(int iObsId, CWGenericSDKModule.IXPComponent comp)
		{
			string iObsIdStr = iObsId.ToString();
			this.m_SdkIdList.Add(iObsIdStr);
			this.m_ComponentManager.AddComponent(iObsIdStr,comp);
		}
		#endregion

		#region IBaseVariable Members

		/// <summary>
		/// Always reports true; assignments are ignored.
		/// </summary>
		[DefaultValue(true)]
		bool IBaseVariable.UseHandling
		{
			get
			{
				return true;
			}
			set
			{
				return ;
			}
		}

		[DefaultValue(enumHandling.ReadWrite)]
		enumHandling IBaseVariable.Handling
		{
			get
			{
				return enumHandling.ReadWrite;
			}
			set
			{
				return ;
			}
		}

		/// <summary>
		/// No validation is done; the result is always false.
		/// </summary>
		public bool ValidateVariable()
		{
			return false;
		}

		[DefaultValue("")]
		public string VariableName
		{
			get
			{
				return this.m_SDKVariable;
			}
			set
			{
				this.m_SDKVariable = value;
			}
		}

		[DefaultValue(SDKTYPELIBLib.enumSDKAccessType.SDKAccess_Read)]
		public SDKTYPELIBLib.enumSDKAccessType AccessType
		{
			get
			{
				return this.m_SDKAccessType;
			}
			// Both fields are overwritten, so setting (-1) makes InitializeControl take the access
			// type from the parent container.
			set
			{
				this.m_SDKAccessType = value;
				this.m_UsedSDKAccessType = value;
			}
		}

		[DefaultValue(false)]
		public bool ShowToBeWrittenState
		{
			get
			{
				return this.m_ShowToBeWrittenState;
			}
			set
			{
				m_ShowToBeWrittenState = value;
			}
		}

		/// <summary>
		/// Always Text; assignments are ignored.
		/// </summary>
		[DefaultValue(enumSDKLabelUsage.Text)]
		public enumSDKLabelUsage LabelUsage
		{
			get
			{
				return enumSDKLabelUsage.Text;
			}
			set
			{
				// nothing to do
			}
		}

		[DefaultValue(enumWriteValueMode.UseContainerSetting)]
		public enumWriteValueMode WriteValueMode
		{
			// Always reports AutoWrite; assignments are ignored.
			get
			{
				return enumWriteValueMode.AutoWrite;
			}
			set
			{
				// nothing to do
			}
		}

		/// <summary>
		/// Nothing is written; success is reported.
		/// </summary>
		public bool WriteValue()
		{
			return true;
		}

		[DefaultValue(true)]
		public bool UseValidity
		{
			get
			{
				return m_UseValidity;
			}
			set
			{
				m_UseValidity = value;
			}
		}

		public bool DiscardUnsavedChanges()
		{
			return false;
		}

		/// <summary>
		/// Returns the mapped display text, not the raw value in m_OrgValue.
		/// </summary>
		public bool GetValue(ref object value)
		{
			value = m_Value;
			return true;
		}

		public bool SetValue(object value)
		{
			// Goes through the same mapping as observer updates; a null value throws
			// NullReferenceException.
			SetLabelValue(value.ToString());
			return true;
		}

		/// <summary>
		/// Handlers are discarded and the event is never raised.
		/// </summary>
		event DelegateOnChanged IBaseVariable.OnChanged
		{
			add
			{
				// nothing to implement
			}
			remove
			{
				// nothing to implement
			}
		}
		#endregion
	}
}
