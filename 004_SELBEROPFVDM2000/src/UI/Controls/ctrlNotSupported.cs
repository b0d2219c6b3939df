using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Resources;

using SELBERO.BaseUI;
using SELBERO.DTM.General;

namespace SELBERO.PF.VDM2000.UI.Controls
{
	/// <summary>
	/// user control to show a "Not Supported" text
	/// </summary>
	[ComVisible(false)]    
    public class ctrlNotSupported : System.Windows.Forms.UserControl, IBaseVariableManager, CWGenericSDKModule.IXPObserverCallback, IBaseVariable
	{
		#region MemberVariables

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// SDK Variable to observe.
        /// </summary>
        private string m_SDKVariable = "";

        /// <summary>
        /// AccessType for the SDK variable (Default: Monitor).
        /// </summary>
        private SDKTYPELIBLib.enumSDKAccessType m_SDKAccessType = SDKTYPELIBLib.enumSDKAccessType.MONITOR;

        /// <summary>
        /// Defines the value of a Variable to observe. Standard: GLOBAL.
        /// </summary>
        private string m_Scope = "GLOBAL";
        
        /// <summary>
        /// True, if Validity should be used (according to the range defined in GUI).
        /// </summary>
        private bool m_UseValidity = true;

        /// <summary>
        ///  PictureBox0
        /// </summary>
        private System.Windows.Forms.PictureBox picData0;

        /// <summary>
        ///  PictureBox1
        /// </summary>
        private System.Windows.Forms.PictureBox picData1;

        /// <summary>
        ///  Value: 0 or 1.
        /// </summary>
        private int m_Value = 0;

        /// <summary>
        /// Manager Interface of OPCServer.
        /// </summary>
        private CWGenericSDKModule.IXPComponentManager m_ComponentManager = null;

        /// <summary>
        /// Manager Interface of ContainerControl.
        /// </summary>
        private IBaseDisplayManager m_DisplayManager = null;

        /// <summary>
        /// Transactions Id.
        /// </summary>
        private int m_SDKVariableId;

		#endregion     // MemberVariables


		#region Constructor / Destructor / Dispose

        /// <summary>
        /// The constructor.
        /// </summary>
        public ctrlNotSupported()
		{
			// This call is required by the Windows.Forms Designer.
            this.InitializeComponent();

		}

        /// <summary>
        /// Dispose routine.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}

            // Manager references are released on both the disposing and the finalizer path.
            m_ComponentManager = null;
            m_DisplayManager = null;
            
			base.Dispose(disposing);
		}

		#endregion // Constructor / Destructor / Dispose


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlNotSupported));
            picData1 = new System.Windows.Forms.PictureBox();
            picData0 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(picData1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(picData0)).BeginInit();
            SuspendLayout();
            // 
            // picData1
            // 
            picData1.Image = ((System.Drawing.Image)(resources.GetObject("picData1.Image")));
            picData1.Location = new System.Drawing.Point(0, 0);
            picData1.Name = "picData1";
            picData1.Size = new System.Drawing.Size(21, 20);
            picData1.TabIndex = 4;
            picData1.TabStop = false;
            // 
            // picData0
            // 
            picData0.Location = new System.Drawing.Point(0, 0);
            picData0.Name = "picData0";
            picData0.Size = new System.Drawing.Size(21, 20);
            picData0.TabIndex = 5;
            picData0.TabStop = false;
            // 
            // ctrlNotSupported
            // 
            Controls.Add(picData0);
            Controls.Add(picData1);
            Name = "ctrlNotSupported";
            Size = new System.Drawing.Size(21, 20);
            ((System.ComponentModel.ISupportInitialize)(picData1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(picData0)).EndInit();
            ResumeLayout(false);

		}
		#endregion //Component Designer generated code


        #region IBaseVariableManager Members

        /// <summary>
        /// Connection state does not affect this control.
        /// </summary>
        void IBaseVariableManager.OnConnectionStatusChange(SDKTYPELIBLib.enumSDKConnectionState iStatus)
        {
            //Doing nothing
        }

        /// <summary>
        /// To initialize the control. 
        /// </summary>
        /// <param name="componentmanager"></param>
        /// <param name="displaymanager"></param>
        void IBaseVariableManager.InitializeControl(CWGenericSDKModule.IXPComponentManager componentmanager, IBaseDisplayManager displaymanager)
        {
            // Additional initialisation if Control is used for Configuration ...
            if (m_ComponentManager == null)
            {
                // Only the first InitializeControl call stores the managers and registers the
                // observer. Later calls are ignored, so at most one observer exists per control.
                m_ComponentManager = componentmanager;
                m_DisplayManager = displaymanager;

                // VariableName must be set before InitializeControl; a change made afterwards has
                // no effect. With an empty name nothing is observed and Value stays 0, keeping
                // picData0 in front.
                if (m_SDKVariable != "")
                {
                    // Observe SDK Variable ...

                    m_SDKVariableId = SELBERO.BaseUI.GenericControl.SDKComponentObserverDesc.GetNextId();
                    // The registration key is the id as a string, and only the VALUE attribute is
                    // observed. The id is kept in m_SDKVariableId so DoOnUpdate can match incoming
                    // callbacks.
                    componentmanager.AddComponent(m_SDKVariableId.ToString(),
                                                  new CWGenericSDKModule.CWSingleObserver(m_SDKAccessType, m_SDKVariable, 
                                                                                          this, m_SDKVariableId,
                                                                                          new SDKTYPELIBLib.enumSDKStdAttributeObserver[] { SDKTYPELIBLib.enumSDKStdAttributeObserver.VALUE }));
                }
            }
        }


        /// <summary>
        /// Delegate for 'OnUpdate'.
        /// </summary>
        /// <param name="iVariable"></param>
        /// <param name="enObserver"></param>
        /// <param name="newValue"></param>
        private delegate void DoOnUpdateDelegate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue);

        /// <summary>
        /// Method is called by the sdkVariable when mesuerement data are ready.
        /// </summary>
        /// <param name="iVariable">Variable Identifier</param>
        /// <param name="enObserver">Type of Observer</param>
        /// <param name="newValue">new Value</param>
        void CWGenericSDKModule.IXPObserverCallback.OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
        {
            // Callbacks that arrive after disposal are dropped.
            if (!this.IsDisposed)
            {
                if (this.InvokeRequired)
                {
                    // Callbacks from other threads are queued to the UI thread without waiting, so
                    // the SDK caller is not blocked.
                    this.BeginInvoke(new DoOnUpdateDelegate(DoOnUpdate), new object[] { iVariable, enObserver, newValue });
                }
                else
                {
                    DoOnUpdate(iVariable, enObserver, newValue);
                }
            }
        }


        /// <summary>
        ///  Notifies when the variable value has changed.
        /// </summary>
        /// <param name="iVariable"></param>
        /// <param name="enObserver"></param>
        /// <param name="newValue"></param>
        private void DoOnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
        {
            switch (enObserver)
            {
                case SDKTYPELIBLib.enumSDKStdAttributeObserver.VALUE:
                    {
                        // Updates carrying any other variable id are ignored.
                        if (iVariable == m_SDKVariableId)
                        {
                            // The converted number goes through the Value setter, which also
                            // switches the image.
                            this.Value = SELBERO.DTM.General.ToolFunctions.ToInt(newValue);
                        }
                    }
                    break;
            }
        }


        //--------------------------------------------------------------------------------------------  
        //--------------------------------------------------------------------------------------------  

        /// <summary>
        /// Defines the WriteValueMode of this Control. Not used.
        /// </summary>
        [DefaultValue(enumWriteValueMode.Disabled)]
        public enumWriteValueMode WriteValueMode
        {
            get
            {
                // These interface properties are fixed. Their setters discard the assigned value,
                // so designer or container settings never change behaviour.
                return enumWriteValueMode.Disabled;
            }

            set
            {
                // Do not change anything.
            }
        }


        /// <summary>
        /// Defines if the to-be-written-state of Control has to be shown. Not used.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowToBeWrittenState
        {
            get
            {
                return false;
            }

            set
            {
                // Do not change anything.
            }
        }


        /// <summary>
        /// Event handler; notify if a variable value is changed. Not used.
        /// </summary>
        event DelegateOnChanged SELBERO.BaseUI.IBaseVariable.OnChanged
        {
            // Handlers are discarded on add, so OnChanged subscribers are never called.
            add
            {
                //Doing nothing
            }

            remove
            {
                //Doing nothing
            }
        }


        /// <summary>
        /// Defines if Handling should be used. Not used.
        /// </summary>
        [DefaultValue(true)]
        public bool UseHandling
        {
            get
            {
                return true;
            }

            set
            {
                // Doing nothing
            }
        }


        /// <summary>
        /// Defines the current Handling stay in the control. Not used.
        /// </summary>
        [DefaultValue(enumHandling.None)]
        public enumHandling Handling
        {
            get
            {
                return enumHandling.None;
            }

            set
            {
                // Doing nothing.
            }
        }


        /// <summary>
        /// Validates the values stored in the control. Not used.
        /// </summary>
        /// <returns></returns>
        public bool ValidateVariable()
        {
            // Validation is never reported as successful.
            return false;
        }


        /// <summary>
        /// SDK Variable to observe. Standard: Disabled.
        /// </summary>
        [DefaultValue("")]
        public string VariableName
        {
            get
            {
                return m_SDKVariable;
            }

            set
            {
                m_SDKVariable = value;
            }
        }


        /// <summary>
        /// Defines the AccessType for variable. Standard: Monitor.
        /// </summary>
        [DefaultValue(SDKTYPELIBLib.enumSDKAccessType.MONITOR)]
        public SDKTYPELIBLib.enumSDKAccessType AccessType
        {
            get
            {
                return m_SDKAccessType;
            }

            set
            {
                m_SDKAccessType = value;
            }
        }


        /// <summary>
        /// Not used.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowStatus
        {
            get
            {
                return false;
            }

            set
            {
                // Do not change anything.
            }
        }


        /// <summary>
        /// Definition of using the SDKLabel instead of SDKVariable Label. Not used.
        /// </summary>
        [DefaultValue(enumSDKLabelUsage.KeepVarLabel)]
        public enumSDKLabelUsage LabelUsage
        {
            get
            {
                return enumSDKLabelUsage.KeepVarLabel;
            }

            set
            {
                // Do not change anything.
            }
        }


        /// <summary>
        /// If True, it is possible to write with FDT Container.
        /// </summary>
        [DefaultValue(true)]
        public bool AutoWrite
        {
            get
            {
                return true;
            }

            set
            {
                // Do not change anything.
            }
        }


        /// <summary>
        /// Writes the value stored in the control to the SDK Variable. Not used.
        /// </summary>
        /// <returns></returns>
        public bool WriteValue()
        {
            // Reports success although nothing is written.
            return true;
        }


        /// <summary>
        /// Lock a Varaible inside the SDK. Not used.
        /// </summary>
        void IBaseVariableManager.Lock()
        {
            // Doing nothing.
        }


        /// <summary>
        /// Unlock a Varaible inside the SDK. Not used.
        /// </summary>
        void IBaseVariableManager.Unlock()
        {
            // Doing nothing.
        }


        /// <summary>
        /// True, if Validity should be used (according to the range defined in GUI).
        /// </summary>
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

        /// <summary>
        /// If there have been changes in data, this method asks user what to do. User can discard or write data back into SDK.
        /// </summary>
        /// <returns>True, if exiting the function is allowed. False if exit has to be blocked.</returns>
        public bool DiscardUnsavedChanges()
        {
            return false;
        }

        /// <summary>
        /// Returns the value of the variable which is connected to the control. Not used.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool GetValue(ref object value)
        {
            // Always fails and leaves value unchanged.
            return false;
        }

        /// <summary>
        /// Sets the value for variable which is connected to the control. Not used.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetValue(object value)
        {
            // Always fails; the passed value is not stored.
            return false;
        }

        /// <summary>
        /// Defines the value of a Variable to observe. Standard: GLOBAL.
        /// </summary>
        [DefaultValue("GLOBAL")]
        public string Scope
        {
            get
            {
                return m_Scope;
            }

            set
            {
                m_Scope = value;
            }
        }

		#endregion // IBaseVariableManager Members

       
        #region Class Properties

        /// <summary>
        /// Value: 0 or 1.
        /// </summary>
        [DefaultValue(0)]
        public int Value
        {
            get
            {
                return m_Value;
            }

            set
            {
                // Any value other than 1, including 0, negatives and 2, shows picData0.
                m_Value = value;

                switch (m_Value)
                {
                    case 1:
                        {
                            // Both picture boxes sit at (0,0) with the same size, so the one
                            // brought to front is the only one seen. picData0 has no image
                            // assigned in InitializeComponent.
                            picData1.BringToFront();
                        }
                        break;

                    default:
                        {
                            picData0.BringToFront();
                        }
                        break;
                }
            }
        }

        #endregion
    }
}
