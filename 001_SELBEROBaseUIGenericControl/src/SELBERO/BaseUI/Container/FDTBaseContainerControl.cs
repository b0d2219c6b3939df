using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using CWGenericBase;
using CWGenericSDKModule;
using Jigfdt.Fdt100;
using SELBERO.BaseUI.GenericControl;
using SELBERO.BaseUI.General;
using XPComponent.CustomSDK1Manager;

namespace SELBERO.BaseUI.Container
{
	/// <summary>
	/// The user interface control of a DTM function that the frame opens. Init takes the DTM's
	/// "SDKManager" component, which is the component manager of all bound controls, initializes the
	/// controls it holds and calls OnInitialized. It shows one display (page) at a time, gives tooltips,
	/// writes the values the users enter to the DTM's business object, and validates, writes or
	/// discards the entered values of its displays.
	/// </summary>
	[ComVisible(true)]
	public class FDTBaseContainerControl : UserControl, IBaseDisplayManager, IBaseVariableWriter, IDtmActiveXControl
	{
		private System.ComponentModel.Container components = null;
		private bool m_HandleDisplays;
		private CWBaseDTM m_Dtm = null;
		private XPCustomManager m_SDKManager = null;
		private int m_FunctionId = 0;
		private enumWriteValueMode m_DefaultWriteValueMode = enumWriteValueMode.WriteValueAccept;
		private string m_WriteMenu = "";
		private string m_ActiveDisplay = "";
		private ToolTip m_ToolTip;

		protected FDTBaseContainerControl()
			: this(true)
		{
		}

		/// <summary>
		/// With handledisplays ShowDisplay shows the display of that name and hides the others; without,
		/// the derived container does that itself.
		/// </summary>
		public FDTBaseContainerControl(bool handledisplays)
		{
			m_HandleDisplays = handledisplays;
			m_ToolTip = new ToolTip();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				PrepareToRelease();
				m_ToolTip.Dispose();
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Properties
		public IXPComponentManager ComponentManager
		{
			get { return m_SDKManager; }
		}

		public XPCustomManager SDKManager
		{
			get { return m_SDKManager; }
		}

		/// <summary>
		/// The write mode of the controls that use the container's setting.
		/// </summary>
		public enumWriteValueMode DefaultWriteValueMode
		{
			get { return m_DefaultWriteValueMode; }
			set { m_DefaultWriteValueMode = value; }
		}

		public string ActiveDisplay
		{
			get { return m_ActiveDisplay; }
		}

		/// <summary>
		/// Set the display that shows the values written by the user; WriteValues shows it after writing.
		/// </summary>
		public void SetWriteMenu(string menu)
		{
			m_WriteMenu = menu;
		}
		#endregion

		#region IDtmActiveXControl Members
		/// <summary>
		/// Takes the DTM's "SDKManager", tells the DTM that its user interface is open, initializes the
		/// bound controls and calls OnInitialized. False for a DTM without a component manager.
		/// </summary>
		public bool Init(IDtm dtm, string functionCall)
		{
			m_Dtm = dtm as CWBaseDTM;
			m_SDKManager = (m_Dtm == null) ? null : m_Dtm.Components.GetComponent("SDKManager") as XPCustomManager;
			if (m_SDKManager == null)
				return false;

			XmlDocument doc = new XmlDocument();
			doc.LoadXml(functionCall);
			XmlElement call = doc.SelectSingleNode("//*[local-name()='FunctionCall']") as XmlElement;
			if (call != null)
				int.TryParse(call.GetAttribute("functionId"), out m_FunctionId);
			m_Dtm.ActiveX.OnActiveXChanged(true, m_FunctionId, GetHashCode().ToString());

			InitControls(this);
			OnInitialized();
			return true;
		}

		/// <summary>
		/// Tells the DTM that its user interface is closed; only the first call counts.
		/// </summary>
		public bool PrepareToRelease()
		{
			if (m_Dtm != null)
				m_Dtm.ActiveX.OnActiveXChanged(false, m_FunctionId, GetHashCode().ToString());
			m_Dtm = null;
			return true;
		}
		#endregion

		#region IBaseDisplayManager Members
		/// <summary>
		/// Makes displayname the active display. With handledisplays true only if a display of that name
		/// is in the container, which is then shown while the others are hidden.
		/// </summary>
		public virtual bool ShowDisplay(string displayname)
		{
			bool found = !m_HandleDisplays;
			if (m_HandleDisplays)
			{
				foreach (BaseDisplayControl display in GetDisplays(this))
				{
					bool visible = (display.Name == displayname || display.DisplayName == displayname);
					display.Visible = visible;
					if (visible) found = true;
				}
			}
			if (found)
				m_ActiveDisplay = displayname;
			return found;
		}

		public void SetTooltip(Control control, string text)
		{
			m_ToolTip.SetToolTip(control, text);
		}
		#endregion

		#region IBaseVariableWriter Members
		public bool WriteVariable(SDKTYPELIBLib.enumSDKAccessType accesstype, string displayname, string variablename, object newvalue)
		{
			return m_SDKManager != null && m_SDKManager.WriteGUIValue(variablename, newvalue);
		}
		#endregion

		#region Default ApplyChanges / CancelChanges
		/// <summary>
		/// The frame applies the values entered in the open user interface: they are validated
		/// (ValidateValues) and then written (WriteValues); false when the check or a write failed.
		/// </summary>
		public bool ApplyChanges()
		{
			return ValidateValues() && WriteValues();
		}

		/// <summary>
		/// The frame cancels the values entered in the open user interface: they are discarded.
		/// </summary>
		public void CancelChanges()
		{
			DiscardUnsavedChanges();
		}
		#endregion

		#region Protected
		/// <summary>
		/// The check ApplyChanges makes before writing; a container with a validation variable checks
		/// there, without one every check passes.
		/// </summary>
		protected virtual bool ValidateValues()
		{
			return true;
		}

		protected virtual void OnInitialized()
		{
		}

		protected virtual void OnDiscardUnsavedChanges(bool success)
		{
		}

		/// <summary>
		/// Has the controls of the displays send their entered values for checking, then reads the
		/// business object's result from lastvalidatefailvariable ("variable:+" or "variable:-").
		/// </summary>
		protected bool ValidateValues(string lastvalidatefailvariable)
		{
			string result = "";
			foreach (IBaseVariable variable in GetVariables(this, false))
				variable.ValidateVariable();
			// The observer reports the current value at once and is removed again.
			int id = SDKComponentObserverDesc.GetNextId();
			SELBERO.BaseUI.Classes.ObserverCallbackHelper callback = new SELBERO.BaseUI.Classes.ObserverCallbackHelper(
				delegate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue) { result = Convert.ToString(newValue); });
			m_SDKManager.AddComponent(id.ToString(), new CWSingleObserver(SDKTYPELIBLib.enumSDKAccessType.SDKAccess_Read, lastvalidatefailvariable, callback, id,
				SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_Value));
			m_SDKManager.RemoveComponent(id.ToString());
			return !result.EndsWith(":-");
		}

		/// <summary>
		/// Writes the entered values of all displays; true when all succeeded. The display set with
		/// SetWriteMenu is shown then.
		/// </summary>
		protected bool WriteValues()
		{
			bool ret = true;
			foreach (IBaseVariable variable in GetVariables(this, false))
			{
				if (!variable.WriteValue()) ret = false;
			}
			if (ret && m_WriteMenu != "")
				ShowDisplay(m_WriteMenu);
			return ret;
		}

		/// <summary>
		/// Discards the entered values of all displays, then calls OnDiscardUnsavedChanges with true when
		/// there were any.
		/// </summary>
		protected bool DiscardUnsavedChanges()
		{
			bool ret = false;
			foreach (IBaseVariable variable in GetVariables(this, false))
			{
				if (variable.DiscardUnsavedChanges()) ret = true;
			}
			OnDiscardUnsavedChanges(ret);
			return ret;
		}

		/// <summary>
		/// Closes the user interface: the DTM is told and the control leaves its window.
		/// </summary>
		protected void CloseUI()
		{
			PrepareToRelease();
			if (Parent != null)
				Parent.Controls.Remove(this);
		}
		#endregion

		#region Private
		/// <summary>
		/// Initializes the bound controls. A BaseControl initializes its own children, so the walk does not
		/// go into it.
		/// </summary>
		private void InitControls(Control ctrlcontainer)
		{
			foreach (Control ctrl in ctrlcontainer.Controls)
			{
				if (ctrl is IBaseVariableManager)
					((IBaseVariableManager)ctrl).InitializeControl(m_SDKManager, this);
				if (!(ctrl is BaseControl))
					InitControls(ctrl);
			}
		}

		/// <summary>
		/// The displays in the container; displays inside a display are that display's business.
		/// </summary>
		private static System.Collections.Generic.List<BaseDisplayControl> GetDisplays(Control ctrlcontainer)
		{
			System.Collections.Generic.List<BaseDisplayControl> displays = new System.Collections.Generic.List<BaseDisplayControl>();
			foreach (Control ctrl in ctrlcontainer.Controls)
			{
				if (ctrl is BaseDisplayControl)
					displays.Add((BaseDisplayControl)ctrl);
				else
					displays.AddRange(GetDisplays(ctrl));
			}
			return displays;
		}

		/// <summary>
		/// The bound controls on the displays at any depth: also on displays inside a display, in the
		/// user controls of a display and in a BaseGroupBox, which only passes the calls on to its direct
		/// children and is therefore not taken itself.
		/// </summary>
		private static System.Collections.Generic.List<IBaseVariable> GetVariables(Control ctrlcontainer, bool ondisplay)
		{
			System.Collections.Generic.List<IBaseVariable> variables = new System.Collections.Generic.List<IBaseVariable>();
			foreach (Control ctrl in ctrlcontainer.Controls)
			{
				if (ondisplay && ctrl is IBaseVariable && !(ctrl is BaseGroupBox))
					variables.Add((IBaseVariable)ctrl);
				else
					variables.AddRange(GetVariables(ctrl, ondisplay || ctrl is BaseDisplayControl));
			}
			return variables;
		}
		#endregion
	}
}
