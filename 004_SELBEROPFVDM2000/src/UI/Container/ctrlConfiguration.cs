/*
 * Hosts a tree-navigated, COM-registered configuration GUI that creates each page's display
 * control the first time that page is shown. Created controls are kept in a dictionary keyed by
 * page name, and only the active one is left visible. The detection-field and IO setup branches
 * each share one tabbed control across their subpages. Tab changes inside those controls call back
 * into ShowDisplay, and ShowDisplay in turn selects the matching tab. The INI file is opened
 * before the tree is filled, so it already exists when the Ethernet, scan data view and
 * detection-field pages load defaults from it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

using SELBERO.PF.BaseUi.UI.Container;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.VDM2000.UI.Display;
using SELBERO.PF.VDM2000.Dtm;
using SELBERO.BaseUI;
using SELBERO.DTM.General;

namespace SELBERO.PF.VDM2000.UI.Container
{
    
    [ComVisible(true)]
    [ProgId("PFVDM2000IPDtm.ConfigurationControl")]
    [Guid("51F7B3B5-24A7-4C73-8560-01600857F6ED")]
    public class ctrlConfiguration : ctrlBaseContainerWithTree
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Guards FillSelectionTree so the tree items are added only once, even if OnInitialized
        /// runs again.
        /// </summary>
        private bool m_TreeFilled;
        /// <summary>
        /// Keys are the names controls were created under. For the shared detection-field and IO
        /// controls this is the group's parent name, not the subpage name that was requested.
        /// </summary>
        private Dictionary<string, ctrlBaseDisplayControl> m_ControlList;
        /// <summary>
        /// Kept so OnDiscardUnsavedChanges can forward to this page once it has been created.
        /// </summary>
        private ctrlDisplayMeasurementSetup m_DisplayMeasurementSetup;
        /// <summary>
        /// Kept so BeforeValidateValues can forward to this page once it has been created.
        /// </summary>
        private ctrlDisplayEthernetSetup m_DisplayEthernetSetup;
        /// <summary>
        /// Single instance shared by the detection-field parent and its three subpages; null until
        /// one of them is first shown.
        /// </summary>
        private ctrlDisplayDetectionFieldSetup m_DisplayDetectionFieldSetup;
        /// <summary>
        /// Single instance shared by the IO setup parent and its three subpages; null until one of
        /// them is first shown.
        /// </summary>
        private ctrlDisplayIOSetup m_DisplayIOSetup;
        
        /// <summary>
        /// Opened in OnInitialized and handed to pages that load default values when they are
        /// created.
        /// </summary>
        private IniFile m_IniFile;
        
        #region COM Registration
        /// <summary>
        /// Called during COM registration of the assembly; the work is delegated to the base
        /// container's GUI registration helper.
        /// </summary>
        [ComRegisterFunction]
        private static void ComRegister(Type t)
        {
            SELBERO.BaseUI.Container.FDTGuiContainerControl.ComRegisterGui(t);
        }

        /// <summary>
        /// Counterpart of ComRegister, run when the assembly is unregistered.
        /// </summary>
        [ComUnregisterFunction]
        private static void ComUnregister(Type t)
        {
            SELBERO.BaseUI.Container.FDTGuiContainerControl.ComUnregisterGui(t);
        }
        #endregion

        #region Constructor / Dispose / Initialize
        /// <summary>
        /// Passes the validation-fail variable name to the base container. Fields and header
        /// variables are set here so that everything exists before OnInitialized fills the tree.
        /// </summary>
        public ctrlConfiguration()
            : base(VAR.VarLastValidationFailVariable.ToString(), false) // Use default 'ApplyChanges' / 'CancelChanges'
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            BackColor = DtmConsts.CCOLOR_DEFBACKCOLOR;

            DefaultWriteValueMode = enumWriteValueMode.Manual;

            // Define OverviewMenu for Write-Button
            SetWriteMenu(VAR.MenuOverview.ToString());

            // Must exist before FillSelectionTree calls ShowDisplay, which indexes into it.
            m_ControlList = new Dictionary<string, ctrlBaseDisplayControl>();

            // These variables must be available at latest when SetTree() or SetTreeState() is called.
            SetHeaderVariables(VAR.VarDeviceName.ToString(), VAR.LabelDeviceDescription.ToString(),
                               VAR.VarDevicePicture.ToString());
            SetTreeButttonVariables(VAR.ButtonShowHeader.ToString(), VAR.ButtonUpload.ToString(), VAR.ButtonDownload.ToString(), VAR.ButtonDefault.ToString());
        }
        

        // Called when the device is deactivated
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing only drops the dictionary's references; the controls themselves remain
                // children of pnlMain.
                if (m_ControlList != null)
                {
                    m_ControlList.Clear();
                }

                if (components != null)
                {
                    components.Dispose();
                }

                // Detaches the handler that ShowDisplay attached, so the detection-field control
                // no longer calls back into this container.
                if (m_DisplayDetectionFieldSetup != null)
                {
                    m_DisplayDetectionFieldSetup.SelectedTabDisplayChanged -= DisplayDetectionFieldSetup_SelectedTabDisplayChanged;
                }
            }

            // These fields are nulled whether or not disposing is true.
            m_ControlList = null;
            m_DisplayMeasurementSetup = null;
            m_DisplayEthernetSetup = null;
            m_DisplayDetectionFieldSetup = null;
            
            base.Dispose(disposing);
        }

        #endregion

        protected override void OnInitialized()
        {
            // The INI file lives in the device's data path; it must be set before
            // FillSelectionTree, because showing some pages reads from it.
            String GenFile = Path.Combine(SDKManager.DDInformation.DataPath, "R2000.CFG");
            m_IniFile = new IniFile(GenFile);
            
            FillSelectionTree();

            // Tree and first page are prepared before the base initialization runs.
            base.OnInitialized();
        }

        #region Windows Form Designer Variables
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ctrlConfiguration
            // 
            this.Name = "ctrlConfiguration";
            this.Size = new System.Drawing.Size(837, 488);
            this.ResumeLayout(false);

        }
        #endregion


        private void FillSelectionTree()
        {
            if (m_TreeFilled)
            {
                return;
            }
            m_TreeFilled = true;

            // Level 0 entries are top-level pages; each group's level 1 entries follow their
            // parent directly. The third argument on a parent names its overview subpage.
            AddTreeItem(VAR.MenuOverview.ToString(), 0);
            AddTreeItem(VAR.MenuEthernetSetup.ToString(), 0);
            AddTreeItem(VAR.MenuMeasurementSetup.ToString(), 0);
            AddTreeItem(VAR.MenuDisplayHMI.ToString(), 0);
            AddTreeItem(VAR.MenuDetectionFieldSetup.ToString(), 0, VAR.MenuDetectionFieldOverview.ToString());
            AddTreeItem(VAR.MenuDetectionFieldOverview.ToString(), 1);
            AddTreeItem(VAR.MenuDetectionFieldOutlineEditor.ToString(), 1);
            AddTreeItem(VAR.MenuDetectionFieldEvaluationConfig.ToString(), 1);
            AddTreeItem(VAR.MenuIOSetup.ToString(), 0, VAR.MenuIOSetupOverview.ToString());
            AddTreeItem(VAR.MenuIOSetupOverview.ToString(), 1);
            AddTreeItem(VAR.MenuIOSetupElectricalFunction.ToString(), 1);
            AddTreeItem(VAR.MenuIOSetupLogicalFunction.ToString(), 1);
            AddTreeItem(VAR.MenuScanDataView.ToString(), 0);
            AddTreeItem(VAR.MenuServiceDiagnosis.ToString(), 0);
            AddTreeItem(VAR.MenuAbout.ToString(), 0);

            //Default value: Start at Overview
            this.ShowDisplay(VAR.MenuOverview.ToString());
        }

        #region Display Handling

        /// <summary>
        /// Creates the requested page's control on first use, lets the base switch to it, then
        /// redirects subpage names to their shared tabbed control. Trace for a first call with
        /// MenuDetectionFieldOutlineEditor: the key is missing and the shared control is null, so
        /// one control is created and stored under MenuDetectionFieldSetup. The base shows the
        /// subpage name, the control switches to the outline editor tab, and displayname becomes
        /// MenuDetectionFieldSetup so the visibility loop keeps that control shown.
        /// </summary>
        public override bool ShowDisplay(string displayname)
        {
            bool suceeded = false;

            VAR enm = VAR.Invalid;

            try
            {
                // Enum.Parse throws for a name that is not a VAR member; the exception is
                // swallowed, enm stays Invalid, no control is created, and the name still goes to
                // the base.
                enm = (VAR)Enum.Parse(typeof(VAR), displayname);
            }
            catch
            {
            }

            // A later request for another subpage of an existing group also misses here, because
            // the group is stored under its parent name. Since the shared field is already set,
            // ctrl stays null and nothing is added.
            if (!m_ControlList.ContainsKey(displayname))
            {
                ctrlBaseDisplayControl ctrl = null;
                // Dictionary key; overwritten with the parent name for the shared group controls.
                string name = displayname;

                if (enm != VAR.Invalid)
                {
                    switch (enm)
                    {
                        case VAR.MenuOverview:
                            ctrl = new ctrlDisplayDeviceInfo();
                            break;

                        case VAR.MenuEthernetSetup:
                            ctrl = new ctrlDisplayEthernetSetup();
                            m_DisplayEthernetSetup = (ctrlDisplayEthernetSetup)ctrl;
                            m_DisplayEthernetSetup.LoadDefaultValues(m_IniFile);
                            break;

                        case VAR.MenuAbout:
                            ctrl = new ctrlDisplayAbout();
                            // Unlike the other pages, About gets its display name set explicitly.
                            ctrl.SetDisplayName(VAR.MenuAbout.ToString());
                            ((ctrlDisplayAbout)ctrl).VariableDevice = VAR.VarDeviceName.ToString();
                            ((ctrlDisplayAbout)ctrl).VariableVersion = VAR.VarDtmVersion.ToString();
                            ((ctrlDisplayAbout)ctrl).VariableBuildDate = VAR.VarDtmBuildDate.ToString();
                            ((ctrlDisplayAbout)ctrl).VariableLabelDevice = VAR.LabelDtmInfoName.ToString();
                            break;

                        case VAR.MenuMeasurementSetup:
                            ctrl = new ctrlDisplayMeasurementSetup();
                            m_DisplayMeasurementSetup = (ctrlDisplayMeasurementSetup)ctrl;
                            break;

                        case VAR.MenuScanDataView:
                            ctrl = new ctrlDisplayScanDataView();
                            ((ctrlDisplayScanDataView)ctrl).LoadDefaultValues(m_IniFile);
                            break;

                        case VAR.MenuDetectionFieldSetup:
                        case VAR.MenuDetectionFieldOverview:
                        case VAR.MenuDetectionFieldOutlineEditor:
                        case VAR.MenuDetectionFieldEvaluationConfig:
                            if (m_DisplayDetectionFieldSetup == null)
                            {
                                m_DisplayDetectionFieldSetup = new ctrlDisplayDetectionFieldSetup();
                                m_DisplayDetectionFieldSetup.SelectedTabDisplayChanged += DisplayDetectionFieldSetup_SelectedTabDisplayChanged;

                                ctrl = m_DisplayDetectionFieldSetup;
                                // The group is stored under its parent name no matter which
                                // subpage was requested first, so a later parent request finds it.
                                name = VAR.MenuDetectionFieldSetup.ToString();
                                m_DisplayDetectionFieldSetup.LoadDefaultValues(m_IniFile);
                            }
                            break;

                        case VAR.MenuIOSetup:
                        case VAR.MenuIOSetupOverview:
                        case VAR.MenuIOSetupElectricalFunction:
                        case VAR.MenuIOSetupLogicalFunction:
                            if (m_DisplayIOSetup == null)
                            {
                                m_DisplayIOSetup = new ctrlDisplayIOSetup();
                                m_DisplayIOSetup.SelectedTabDisplayChanged += DisplayIOSetup_SelectedTabDisplayChanged;

                                ctrl = m_DisplayIOSetup;
                                name = VAR.MenuIOSetup.ToString();
                            }
                            break;

                        case VAR.MenuDisplayHMI:
                            ctrl = new ctrlDisplayDisplayHMI();
                            break;

                        case VAR.MenuServiceDiagnosis:
                            ctrl = new ctrlDisplayServiceDiagnosis();
                            break;
                    }
                }

                if (ctrl != null)
                {
                    IBaseVariableManager varmanager = ctrl;

                    // Add would throw on a duplicate key, which the ContainsKey check above rules
                    // out.
                    m_ControlList.Add(name, ctrl);

                    ctrl.AutoScroll = true;
                    // Captures the designed size before Size is overwritten and Dock is set to
                    // fill. A panel smaller than the design then scrolls instead of clipping.
                    ctrl.AutoScrollMinSize = ctrl.Size;
                    ctrl.Dock = DockStyle.Fill;
                    ctrl.Location = new System.Drawing.Point(0, 0);
                    ctrl.Name = displayname;
                    ctrl.Size = new System.Drawing.Size(664, 332);
                    ctrl.TabIndex = 2;
                    // Page changes are routed to the container's OnDisplayChanged.
                    ctrl.OnChanged += OnDisplayChanged;

                    pnlMain.Controls.Add(ctrl);

                    if (varmanager != null)
                    {
                        // Runs after the control is in pnlMain, passing the component manager and
                        // this container as display manager.
                        varmanager.InitializeControl(ComponentManager, this);
                    }
                }
            }

            // The base receives the original, possibly subpage, name; the redirection below
            // happens only if it succeeds.
            suceeded = base.ShowDisplay(displayname);

            if (suceeded)
            {
                switch (enm)
                {
                    case VAR.MenuDetectionFieldSetup:
                        {
                            // Showing the group parent opens its overview tab.
                            enm = VAR.MenuDetectionFieldOverview;
                            m_DisplayDetectionFieldSetup.ShowDisplay(enm);
                        }
                        break;

                    case VAR.MenuDetectionFieldOverview:
                    case VAR.MenuDetectionFieldOutlineEditor:
                    case VAR.MenuDetectionFieldEvaluationConfig:
                        {
                            m_DisplayDetectionFieldSetup.ShowDisplay(enm);
                            // The shared control's display name is the parent's, so visibility is
                            // matched against that.
                            displayname = VAR.MenuDetectionFieldSetup.ToString();
                        }
                        break;

                    case VAR.MenuIOSetup:
                        {
                            enm = VAR.MenuIOSetupOverview;
                            // Same as the detection-field parent: the IO parent opens its overview
                            // tab.
                            m_DisplayIOSetup.ShowDisplay(enm);
                        }
                        break;

                    case VAR.MenuIOSetupOverview:
                    case VAR.MenuIOSetupElectricalFunction:
                    case VAR.MenuIOSetupLogicalFunction:
                        {
                            m_DisplayIOSetup.ShowDisplay(enm);
                            // The shared IO control's display name is the parent's, so visibility
                            // is matched against that.
                            displayname = VAR.MenuIOSetup.ToString();
                        }
                        break;
                }

                // Private handling of visible and invisible for subpages
                foreach (ctrlBaseDisplayControl ctrl in m_ControlList.Values)
                {
                    bool visible = false;

                    // Exactly one control stays visible when its DisplayName equals the (possibly
                    // redirected) name; all others are hidden.
                    if (ctrl.DisplayName == displayname)
                    {
                        visible = true;
                    }

                    ctrl.Visible = visible;
                }
            }

            return suceeded;
        }

        /// <summary>
        /// The base discard runs first, then the measurement page discards its own pending values
        /// if that page was ever created.
        /// </summary>
        protected override void OnDiscardUnsavedChanges(bool success)
        {
            base.OnDiscardUnsavedChanges(success);

            if (m_DisplayMeasurementSetup != null)
            {
                m_DisplayMeasurementSetup.DiscardUnsavedChanges();
            }
        }

        /// <summary>
        /// The Ethernet page is prepared before the base validation runs.
        /// </summary>
        protected override void BeforeValidateValues()
        {
            if (m_DisplayEthernetSetup != null)
            {
                m_DisplayEthernetSetup.BeforeValidateValues();
            }

            base.BeforeValidateValues();
        }

        private void DisplayDetectionFieldSetup_SelectedTabDisplayChanged(object sender, EventArgs e)
        {
            // ShowDisplay is called only when the selected tab names a page other than
            // ActiveDisplay. A tab switch that ShowDisplay itself caused therefore does not
            // trigger another ShowDisplay once ActiveDisplay names that page.
            if (m_DisplayDetectionFieldSetup.SelectedTabDisplay.ToString() != this.ActiveDisplay)
            {
                this.ShowDisplay(m_DisplayDetectionFieldSetup.SelectedTabDisplay.ToString());
            }
        }

        private void DisplayIOSetup_SelectedTabDisplayChanged(object sender, EventArgs e)
        {
            // Same guard as for the detection-field control, applied to the IO setup tabs.
            if (m_DisplayIOSetup.SelectedTabDisplay.ToString() != this.ActiveDisplay)
            {
         	    this.ShowDisplay(m_DisplayIOSetup.SelectedTabDisplay.ToString());
            }
        }


        #endregion //Display Handling

        #region SDK Observing

        private delegate void DoOnUpdateDelegate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue);

        #endregion


    }
}
