using System;
using System.Drawing;
using SELBERO.PF.BaseUi.UI.Display;
using System.Windows.Forms;
using SELBERO.PF.VDM2000.Dtm;
using SELBERO.BaseUI;
using System.ComponentModel;
using SELBERO.DTM.General;
using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.UI.Display
{
    /// <summary>
    ///   <para>The Class <c>ctrlDisplayDetectionFieldSetup</c> is a user control class which 
    /// represent the display 'Detection Field Setup' according to the specification. It 
    /// contains different page to display different setup screen for detection field configuration. </para>
    ///   <para>This control provides the core workflow of UI operation and data processing 
    /// for the detection field configuration.  Based on the 'details design' document, it is defined as 
    /// following.</para>
    ///   <para>'Overview' page displays the list of all the detection field, and provide the functionality to add, 
    /// edit, remove, REMOVE ALL etc. The full list can be found in PDTM-PFVDM2000-CW000174_Specification. </para>
    ///   <para>'Outline Editor' helps operator to define and edit the overview area and detection area in dockyard. 
    /// The function includes, capturing, teaching, save to dockyard etc. </para>
    ///   <para>'Evaluation Configuration' defines the detection start criterion of lowering stage and rising stage, 
    /// the end criterion of lowering stage and finish stage. The behavior of detection field selection and heading 
    /// heighlight depending on this configuration. In this page, different settings can be entered, and 'Set Offset' is used 
    /// to initialise rising acc and dec detect stop height in current value. </para>
    /// </summary>
    [ComVisible(false)]
    public class ctrlDisplayDetectionFieldSetup : ctrlBaseDisplayControl
    {
        private System.ComponentModel.Container components;
        private SELBERO.BaseUI.GenericControl.BaseTabControl tabData;
        private System.Windows.Forms.TabPage tabDataPage0;
        private System.Windows.Forms.TabPage tabDataPage1;
        private System.Windows.Forms.TabPage tabDataPage2;
        private IniFile m_IniFile;

        /// <summary>
        /// Constructor for the class <c>ctrlDisplayDetectionFieldSetup</c>
        /// </summary>
        public ctrlDisplayDetectionFieldSetup(): base(VAR.MenuDetectionFieldSetup.ToString(), false)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Each page's Tag holds its VAR id. LoadDisplay, ShowDisplay and SelectedTabDisplay
            // find pages only through these tags.
            tabData.VariableName = VAR.LabelDetectionFieldSetup.ToString();
            tabDataPage0.Tag = VAR.MenuDetectionFieldOverview;
            tabDataPage1.Tag = VAR.MenuDetectionFieldOutlineEditor;
            tabDataPage2.Tag = VAR.MenuDetectionFieldEvaluationConfig;

            // The designer size (542 x 287) becomes the scroll minimum, so scroll bars appear when
            // the host is made smaller than that.
            AutoScrollMinSize = this.Size;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components  != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///   <para>Required method for Designer support - do not modify the contents of this method with the code editor.</para>
        /// </summary>
        private void InitializeComponent()
        {
            this.tabData = new SELBERO.BaseUI.GenericControl.BaseTabControl();
            this.tabDataPage0 = new System.Windows.Forms.TabPage();
            this.tabDataPage1 = new System.Windows.Forms.TabPage();
            this.tabDataPage2 = new System.Windows.Forms.TabPage();
            this.tabData.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Size = new System.Drawing.Size(542, 36);
            // 
            // tabData
            // 
            this.tabData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabData.Controls.Add(this.tabDataPage0);
            this.tabData.Controls.Add(this.tabDataPage1);
            this.tabData.Controls.Add(this.tabDataPage2);
            this.tabData.Location = new System.Drawing.Point(16, 42);
            this.tabData.Name = "tabData";
            this.tabData.SelectedIndex = 0;
            this.tabData.Size = new System.Drawing.Size(516, 232);
            this.tabData.TabIndex = 0;
            this.tabData.SelectedIndexChanged += new System.EventHandler(this.tabData_SelectedIndexChanged);
            // 
            // tabDataPage0
            // 
            this.tabDataPage0.Location = new System.Drawing.Point(4, 22);
            this.tabDataPage0.Name = "tabDataPage0";
            this.tabDataPage0.Size = new System.Drawing.Size(508, 206);
            this.tabDataPage0.TabIndex = 0;
            this.tabDataPage0.Text = "#Overview#";
            // 
            // tabDataPage1
            // 
            this.tabDataPage1.Location = new System.Drawing.Point(4, 22);
            this.tabDataPage1.Name = "tabDataPage1";
            this.tabDataPage1.Size = new System.Drawing.Size(510, 208);
            this.tabDataPage1.TabIndex = 1;
            this.tabDataPage1.Text = "#Outline Editor#";
            // 
            // tabDataPage2
            // 
            this.tabDataPage2.Location = new System.Drawing.Point(4, 22);
            this.tabDataPage2.Name = "tabDataPage2";
            this.tabDataPage2.Size = new System.Drawing.Size(510, 208);
            this.tabDataPage2.TabIndex = 2;
            this.tabDataPage2.Text = "#Evaluation Configuration#";
            // 
            // ctrlDisplayDetectionFieldSetup
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.tabData);
            this.Name = "ctrlDisplayDetectionFieldSetup";
            this.Size = new System.Drawing.Size(542, 287);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.tabData, 0);
            this.tabData.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Override the windows system level initialisation event
        /// </summary>
        protected override void OnInitialised()
        {
            // The first tab is built here because it is already selected, so SelectedIndexChanged
            // does not fire for it.
            base.OnInitialised();

            // initialise the first tab
            LoadDisplay(tabDataPage0);
        }

        /// <summary>
        /// Override the background color changed event to perform color changes of all available pages
        /// </summary>
        /// <param name="e">event argument</param>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);

            // tabData is null until InitializeComponent has run.
            if (tabData != null)
            {
                foreach (TabPage tem in tabData.TabPages)
                {
                    tem.BackColor = BackColor;
                }
            }
        }

        /// <summary>
        /// Load this display to the argumented tab page
        /// </summary>
        /// <param name="page">Target tab page</param>
        private void LoadDisplay(TabPage page)
        {
            VAR display = VAR.Invalid;
            // A page without a VAR tag stays Invalid. No case matches it, so it gets no control,
            // but the change event is still raised.
            if (page.Tag is VAR)
            {
                display = (VAR)page.Tag;
            }

            // only adds an dislay control if it is empty
            if (page.Controls.Count == 0)
            {
                // create the required display control depending on Id in a well know range
                ctrlBaseDisplayControl tempdisplay = null;
                switch (display)
                {
                    // 'Detection Field Overview' display
                    case VAR.MenuDetectionFieldOverview:
                        tempdisplay = new ctrlDisplayDetectionFieldSetupOverview();
                        (tempdisplay as ctrlDisplayDetectionFieldSetupOverview).SetTabDisplay += new EventHandler<BaseEventArgs<VAR>>(ctrlDisplayDetectionFieldSetup_SetTabDisplay);
                        break;
                    // 'Outline Editor' display
                    case VAR.MenuDetectionFieldOutlineEditor:
                        // The editor gets m_IniFile only when it is created. LoadDefaultValues
                        // must therefore be called before this tab is first opened, and later
                        // calls do not reach an existing editor.
                        tempdisplay = new ctrlDisplayDetectionFieldOutlineEditor();
                        (tempdisplay as ctrlDisplayDetectionFieldOutlineEditor).LoadDefaultValues(m_IniFile);
                        (tempdisplay as ctrlDisplayDetectionFieldOutlineEditor).SetTabDisplay += new EventHandler<BaseEventArgs<VAR>>(ctrlDisplayDetectionFieldSetup_SetTabDisplay);
                        break;
                    // Evaluation Config display
                    case VAR.MenuDetectionFieldEvaluationConfig:
                        tempdisplay = new ctrlDisplayDetectionFieldEvaluationConfig();
                        (tempdisplay as ctrlDisplayDetectionFieldEvaluationConfig).SetTabDisplay += new EventHandler<BaseEventArgs<VAR>>(ctrlDisplayDetectionFieldSetup_SetTabDisplay);
                        break;
                }

                // initialise the control
                if (tempdisplay != null)
                {
                    IBaseVariableManager variablecontrol = tempdisplay;
                    tempdisplay.AutoScroll = true;
                    tempdisplay.AutoScrollMinSize = tempdisplay.Size;
                    tempdisplay.Dock = DockStyle.Fill;
                    tempdisplay.Location = new System.Drawing.Point(0, 0);
                    tempdisplay.Name = display.ToString();
                    tempdisplay.Size = new System.Drawing.Size(664, 332);
                    tempdisplay.TabIndex = 0;
                    // Each page is filled only once. Later selections reuse the same control, so
                    // its state survives tab switches.
                    page.Controls.Add(tempdisplay);
                    if(variablecontrol != null)
                    {
                        variablecontrol.InitializeControl(ComponentManager, DisplayManager);
                    }
                }
            }
            // send the update event
            if (SelectedTabDisplayChanged != null)
            {
                // Raised on every call, including revisits of tabs that already have a control.
                SelectedTabDisplayChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Event handler for SelectedIndexChanged event
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event argument</param>
        private void tabData_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadDisplay(tabData.TabPages[tabData.SelectedIndex]);
        }

        /// <summary>
        /// Event handler for 'SetTabDisplay' event
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event argument</param>
        private void ctrlDisplayDetectionFieldSetup_SetTabDisplay(object sender, BaseEventArgs<VAR> e)
        {
            // Lets a child display switch tabs. Selecting a new tab fires SelectedIndexChanged,
            // which then builds that tab's control if needed.
            ShowDisplay(e.Value);
        }

        /// <summary>
        /// Return the selected tab Display
        /// </summary>
        internal VAR SelectedTabDisplay
        {
            get
            {
                VAR result = VAR.Invalid;
                // A selected page without a VAR tag reports Invalid.
                if (tabData.SelectedTab.Tag is VAR)
                {
                    result = (VAR)tabData.SelectedTab.Tag;
                }
                return result;
            }
        }

        /// <summary>
        /// Load default values from ini file
        /// </summary>
        /// <param name="ini">Reference to system INI Files</param>
        public void LoadDefaultValues(IniFile ini)
        {
            // The value is only stored here. It is read when the Outline Editor is first created.
            m_IniFile = ini;
        }

        /// <summary>
        /// Shows a specific display
        /// </summary>
        /// <param name="display">Display which shall be selected</param>
        internal bool ShowDisplay(VAR display)
        {
            bool result = false;
            foreach (TabPage page in tabData.TabPages)
            {
                // The first page whose tag matches wins. If that page is already selected, true is
                // returned, but no SelectedIndexChanged occurs.
                if (page.Tag is VAR && (VAR)page.Tag == display)
                {
                    tabData.SelectedTab = page;
                    result = true;
                    break;
                }
            }
            // False means no page carries that id, and the selection is left unchanged.
            return result;

        }

        /// <summary>
        /// Event will be created when tab display changed
        /// </summary>
        public event EventHandler SelectedTabDisplayChanged;
    }
}
