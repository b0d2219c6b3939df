using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CWGenericSDKModule;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.General;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// Combo box bound to one SDK variable: its items are the variable's enumeration from the label module,
	/// or the "value=text|value=text" list held by ItemVariable; it selects the item of the variable's
	/// value and writes the value of the item the user selects. ValueChanged follows the selection.
	/// </summary>
	[ComVisible(false)]
	public class BaseComboBox : System.Windows.Forms.ComboBox, IBaseVariableManager, IBaseVariable, IBaseBoundControl
	{
		private System.ComponentModel.Container components = null;
		internal BaseVariableBinding m_Binding;
		private string m_ItemVariable = "";
		private Color m_ReadOnlyBackColor = Color.Empty;
		private enumSDKShowEnumItems m_ShowEnumItems = enumSDKShowEnumItems.Normal;

		public event EventHandler ValueChanged;

		public BaseComboBox()
		{
			m_Binding = new BaseVariableBinding(this, this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_Binding.Dispose();
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The variable whose value is the list of items; "" takes the enumeration of VariableName.
		/// </summary>
		[DefaultValue("")]
		public string ItemVariable
		{
			get { return m_ItemVariable; }
			set { m_ItemVariable = value; }
		}

		/// <summary>
		/// Back colour while the variable is read-only; Color.Empty keeps the colour.
		/// </summary>
		public Color ReadOnlyBackColor
		{
			get { return m_ReadOnlyBackColor; }
			set { m_ReadOnlyBackColor = value; }
		}

		[DefaultValue(enumSDKShowEnumItems.Normal)]
		public enumSDKShowEnumItems ShowEnumItems
		{
			get { return m_ShowEnumItems; }
			set { m_ShowEnumItems = value; }
		}

		/// <summary>
		/// Replaces the items and selects the one of the current value.
		/// </summary>
		protected void SetComboItems(ComboItem[] items)
		{
			BeginUpdate();
			Items.Clear();
			Items.AddRange(items);
			EndUpdate();
			SelectValue(Convert.ToString(m_Binding.CurrentValue));
		}

		/// <summary>
		/// Called after the items came from the variable's enumeration or from ItemVariable.
		/// </summary>
		protected virtual void OnComboItemsSet()
		{
		}

		private void SetItems(string table)
		{
			ArrayList items = new ArrayList();
			while (table != "")
			{
				string text = CToolFunctions.NextString(ref table, "|");
				items.Add(new ComboItem(CToolFunctions.NextString(ref text, "="), text));
			}
			SetComboItems((ComboItem[])items.ToArray(typeof(ComboItem)));
			OnComboItemsSet();
		}

		private ComboItem FindItem(string itemvalue)
		{
			foreach (ComboItem item in Items)
			{
				if (item.ItemValue == itemvalue)
					return item;
			}
			return null;
		}

		private void SelectValue(string itemvalue)
		{
			SelectedItem = FindItem(itemvalue);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (ValueChanged != null)
				ValueChanged(this, e);
		}

		protected override void OnSelectionChangeCommitted(EventArgs e)
		{
			base.OnSelectionChangeCommitted(e);
			if (SelectedItem is ComboItem)
				m_Binding.UserInput(((ComboItem)SelectedItem).ItemValue, true);
		}

		#region IBaseBoundControl Members
		void IBaseBoundControl.ShowValue(string variablename, object value)
		{
			if (variablename == VariableName)
				SelectValue(Convert.ToString(value));
			else
				SetItems(Convert.ToString(value));
		}

		void IBaseBoundControl.ShowLabel(enumLabelModuleObserverType type, string text)
		{
			SetItems(text);
		}

		void IBaseBoundControl.ShowReadOnly(bool readOnly)
		{
			Enabled = !readOnly;
			if (!m_ReadOnlyBackColor.IsEmpty)
				BackColor = readOnly ? m_ReadOnlyBackColor : SystemColors.Window;
		}
		#endregion

		#region IBaseVariableManager Members
		void IBaseVariableManager.OnConnectionStatusChange(SDKTYPELIBLib.enumSDKConnectionState iStatus)
		{
		}

		void IBaseVariableManager.InitializeControl(IXPComponentManager componentmanager, IBaseDisplayManager displaymanager)
		{
			if (m_Binding.Initialize(componentmanager, displaymanager))
			{
				m_Binding.ObserveValue(VariableName);
				if (m_ItemVariable != "")
					m_Binding.ObserveValue(m_ItemVariable);
				else
					m_Binding.ObserveLabel(enumLabelModuleObserverType.Observer_ConversionTable);
			}
		}

		void IBaseVariableManager.Lock() { m_Binding.Lock(); }
		void IBaseVariableManager.Unlock() { m_Binding.Unlock(); }
		#endregion

		#region IBaseVariable Members
		[DefaultValue(true)]
		public bool UseHandling { get { return m_Binding.UseHandling; } set { m_Binding.UseHandling = value; } }

		[DefaultValue(enumHandling.ReadWrite)]
		public enumHandling Handling { get { return m_Binding.Handling; } set { m_Binding.Handling = value; } }

		public event DelegateOnChanged OnChanged { add { m_Binding.OnChanged += value; } remove { m_Binding.OnChanged -= value; } }

		public bool ValidateVariable() { return false; }

		[DefaultValue("")]
		public string VariableName { get { return m_Binding.VariableName; } set { m_Binding.VariableName = value; } }

		public SDKTYPELIBLib.enumSDKAccessType AccessType { get { return m_Binding.AccessType; } set { m_Binding.AccessType = value; } }

		[DefaultValue(false)]
		public bool ShowToBeWrittenState { get { return m_Binding.ShowToBeWrittenState; } set { m_Binding.ShowToBeWrittenState = value; } }

		[DefaultValue(enumSDKLabelUsage.Text)]
		public enumSDKLabelUsage LabelUsage { get { return m_Binding.LabelUsage; } set { m_Binding.LabelUsage = value; } }

		[DefaultValue(enumWriteValueMode.UseContainerSetting)]
		public enumWriteValueMode WriteValueMode { get { return m_Binding.WriteValueMode; } set { m_Binding.WriteValueMode = value; } }

		public bool WriteValue() { return m_Binding.WriteValue(); }

		[DefaultValue(true)]
		public bool UseValidity { get { return m_Binding.UseValidity; } set { m_Binding.UseValidity = value; } }

		public bool DiscardUnsavedChanges() { return m_Binding.DiscardUnsavedChanges(); }

		/// <summary>
		/// The value of the selected item, as a long when it is a number; false without a selection.
		/// </summary>
		public bool GetValue(ref object value)
		{
			ComboItem item = SelectedItem as ComboItem;
			long number;
			if (item == null)
				return false;
			if (long.TryParse(item.ItemValue, out number))
				value = number;
			else
				value = item.ItemValue;
			return true;
		}

		/// <summary>
		/// Selects the item of value as if the user had; false when there is none.
		/// </summary>
		public bool SetValue(object value)
		{
			ComboItem item = FindItem(Convert.ToString(value));
			if (item != null)
			{
				SelectedItem = item;
				m_Binding.UserInput(item.ItemValue, true);
			}
			return item != null;
		}
		#endregion
	}
}
