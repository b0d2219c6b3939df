/*
 * A BaseControl subclass that keeps a display name and acts on its direct child controls that
 * implement IBaseVariable: it writes all values, discards unsaved edits, and reads a single value
 * by variable name. It turns on double-buffered user painting and gives derived controls hooks for
 * a name change and for closing.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// Base control for all userdefined controls.
	/// </summary>
	[ComVisible(false)]
	public class BaseDisplayControl : BaseControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Empty display name and no frame.
		/// </summary>
		public BaseDisplayControl():this("",false)
    {
    }

		public BaseDisplayControl(string displayname):this(displayname,false)
    {
		}

		// Display Name
		private string m_DisplayName = "";
		public BaseDisplayControl(string displayname,bool showborder)
			:base(showborder)
    {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

      // ResizeRedraw repaints on every resize, while AllPaintingInWmPaint with DoubleBuffer paints
      // off-screen within WM_PAINT to reduce flicker.
      this.SetStyle(ControlStyles.ResizeRedraw, true);
      this.SetStyle(ControlStyles.UserPaint, true);
      this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      this.SetStyle(ControlStyles.DoubleBuffer, true);      
      this.m_DisplayName = displayname;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.Name="BaseDisplayControl";
		}
		#endregion

    /// <summary>
    /// Stores the name first, then calls the OnSetDisplayName hook so derived controls can react.
    /// </summary>
    public void SetDisplayName(string displayname)
    {
      this.m_DisplayName = displayname;
      this.OnSetDisplayName(displayname);
    }

		/// <summary>
		/// Asks every child even after a failure and returns true only if none fail; with no
		/// IBaseVariable children it returns true.
		/// </summary>
		public virtual bool WriteValues()
		{
			bool ret = true;
    
			foreach (System.Windows.Forms.Control ctrl in this.Controls)
			{
				if (ctrl is IBaseVariable)
				{
					if (!((IBaseVariable) ctrl).WriteValue()) ret = false;
				}
			}

			return ret;
		}

		/// <summary>
		/// Every child is asked; the result is true if at least one reported discarding changes.
		/// </summary>
		public bool DiscardUsavedChanges()
		{
			bool ret = false;
			foreach (System.Windows.Forms.Control ctrl in this.Controls)
			{
				if (ctrl is IBaseVariable)
				{
					if (((IBaseVariable) ctrl).DiscardUnsavedChanges()) ret = true;
				}
			}
			return ret;
		}


		/// <summary>
		/// The first direct child with a matching name whose GetValue succeeds ends the search; a
		/// matching child whose GetValue fails does not stop it.
		/// </summary>
		public bool GetCurrentValue(string variablename,ref object value)
		{
			bool ret = false;
			foreach (System.Windows.Forms.Control ctrl in this.Controls)
			{
				if (ctrl is IBaseVariable && ((IBaseVariable)ctrl).VariableName == variablename &&  ((IBaseVariable)ctrl).GetValue(ref value))
				{
					ret = true;
					break;
				}
			}
			return ret;
		}

    protected virtual void OnSetDisplayName(string displayname){}
    
    public virtual void PrepareCloseControl(){}

    public string DisplayName
		{
			get{return this.m_DisplayName;}
		}
  }
}
