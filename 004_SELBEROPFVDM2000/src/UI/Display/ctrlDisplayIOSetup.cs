/*
 * Tabbed container with three pages: overview, electrical function and logical function. Each page
 * builds its child display lazily the first time it is loaded. A page's Tag holds a VAR value
 * naming its display. LoadDisplay reads that value, creates the matching control, docks it into
 * the page, hands it the parent's component and display managers, and routes its SetTabDisplay
 * requests to ShowDisplay, which selects the page whose Tag matches. OnInitialised loads the first
 * page, tab selection changes load the others, and every load raises SelectedTabDisplayChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.VDM2000.Dtm;
using SELBERO.PF.VDM2000.UI.Controls;
using SELBERO.DTM.General;

namespace SELBERO.PF.VDM2000.UI.Display
{
    /// <summary>
    /// Summary description for ctrlDisplayIOSetup.
    /// </summary>
    [ComVisible(false)]
    public class ctrlDisplayIOSetup : ctrlBaseDisplayControl
    {
        private System.ComponentModel.Container components = null;
        private SELBERO.BaseUI.GenericControl.BaseTabControl tabData;
        private System.Windows.Forms.TabPage tabDataPage0;
        private System.Windows.Forms.TabPage tabDataPage1;
        private System.Windows.Forms.TabPage tabDataPage2;

        #region events
        /// <summary>the selected tab page changed</summary>
        public event EventHandler SelectedTabDisplayChanged;
        #endregion

        #region constructor / Dispose
        /// <summary>
        /// constructor
        /// </summary>
        public ctrlDisplayIOSetup()
            : base(VAR.MenuIOSetup.ToString(), false)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            this.tabData.VariableName = VAR.LabelIOSetup.ToString();
            // These tags are the key used by LoadDisplay, SelectedTabDisplay and ShowDisplay;
            // changing a tag changes which display that page builds and answers to.
            this.tabDataPage0.Tag = VAR.MenuIOSetupOverview;
            this.tabDataPage1.Tag = VAR.MenuIOSetupElectricalFunction;
            this.tabDataPage2.Tag = VAR.MenuIOSetupLogicalFunction;

            // Uses the designed size as the minimum scroll area, so scrollbars appear when the
            // control is made smaller than that.
            this.AutoScrollMinSize = this.Size;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }

            base.Dispose( disposing );
        }
        #endregion

        #region Designer generated code
        /// <summary>Required method for Designer support - do not modify
        /// the contents of this method with the code editor.</summary>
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
            this.panelTop.Size = new System.Drawing.Size(548, 36);
            // 
            // tabData
            // 
            this.tabData.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.tabData.Controls.Add(this.tabDataPage0);
            this.tabData.Controls.Add(this.tabDataPage1);
            this.tabData.Controls.Add(this.tabDataPage2);
            this.tabData.Location = new System.Drawing.Point(16, 42);
            this.tabData.Name = "tabData";
            this.tabData.SelectedIndex = 0;
            this.tabData.Size = new System.Drawing.Size(522, 238);
            this.tabData.TabIndex = 87;
            this.tabData.SelectedIndexChanged += new System.EventHandler(tabData_SelectedIndexChanged);
            // 
            // tabDataPage0
            // 
            this.tabDataPage0.Location = new System.Drawing.Point(4, 22);
            this.tabDataPage0.Name = "tabDataPage0";
            this.tabDataPage0.Size = new System.Drawing.Size(514, 212);
            this.tabDataPage0.TabIndex = 0;
            this.tabDataPage0.Text = "#Overview#";
            // 
            // tabDataPage1
            // 
            this.tabDataPage1.Location = new System.Drawing.Point(4, 22);
            this.tabDataPage1.Name = "tabDataPage1";
            this.tabDataPage1.Size = new System.Drawing.Size(514, 212);
            this.tabDataPage1.TabIndex = 1;
            this.tabDataPage1.Text = "#Outline Editor#";
            // 
            // tabDataPage2
            // 
            this.tabDataPage2.Location = new System.Drawing.Point(4, 22);
            this.tabDataPage2.Name = "tabDataPage2";
            this.tabDataPage2.Size = new System.Drawing.Size(514, 212);
            this.tabDataPage2.TabIndex = 2;
            this.tabDataPage2.Text = "#Evaluation Configuration#";
            // 
            // ctrlDisplayIOSetup
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.tabData);
            this.Name = "ctrlDisplayIOSetup";
            this.Size = new System.Drawing.Size(548, 293);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.tabData, 0);
            this.tabData.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region protected Methods
        /// <seealso cref="ctrlBaseDisplayControl.OnInitialised()" />
        protected override void OnInitialised()
        {
            // Page 0 is selected from the start, so it is loaded here explicitly instead of
            // waiting for a selection change.
            base.OnInitialised ();

            this.LoadDisplay(tabDataPage0);
        }

        /// <summary>set the back color</summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged (e);

            // Guard against a call made before InitializeComponent has created tabData, for
            // example when a base constructor sets BackColor.
            if (this.tabData != null)
            {
                // Copies the new color onto every page so the pages match this control.
                foreach (TabPage page in this.tabData.TabPages)
                {
                    page.BackColor = this.BackColor;
                }
            }
        }
        #endregion

        #region private Methods
        /// <summary>load the selected display</summary>
        /// <param name="page">the page to load content</param>
        private void LoadDisplay (System.Windows.Forms.TabPage page)
        {
            // A page with no tag, or a tag that is not a VAR, yields Invalid. Invalid matches no
            // case, so no control is built, although the change event still fires.
            VAR displayType = VAR.Invalid;
            if (page.Tag is VAR)
            {
                displayType = (VAR)page.Tag;
            }

            // An empty page means it has not been built yet. A page that already holds its control
            // is reused, so switching back keeps that control's state.
            if (page.Controls.Count == 0)
            {
                ctrlBaseDisplayControl ctrl = null;
                switch (displayType)
                {
                    case VAR.MenuIOSetupOverview:
                        ctrl = new ctrlDisplayIOSetupOverview();
                        ((ctrlDisplayIOSetupOverview)ctrl).SetTabDisplay += new EventHandler<BaseEventArgs<VAR>>(ctrlDisplayIOSetup_SetTabDisplay);
                        break;

                    case VAR.MenuIOSetupElectricalFunction:
                        ctrl = new ctrlDisplayIOSetupElectricalFunction();
                        ((ctrlDisplayIOSetupElectricalFunction)ctrl).SetTabDisplay += new EventHandler<BaseEventArgs<VAR>>(ctrlDisplayIOSetup_SetTabDisplay);
                        break;

                    case VAR.MenuIOSetupLogicalFunction:
                        ctrl = new ctrlDisplayIOSetupLogicalFunction();
                        ((ctrlDisplayIOSetupLogicalFunction)ctrl).SetTabDisplay += new EventHandler<BaseEventArgs<VAR>>(ctrlDisplayIOSetup_SetTabDisplay);
                        break;
                }

                if (null != ctrl)
                {
                    // save IFManager control to helper variable
                    IBaseVariableManager ifCtrl = ctrl as IBaseVariableManager;

                    // The minimum scroll size is taken from the control's designed size before
                    // Size is overwritten to 664x332; Dock Fill then stretches it to the page.
                    ctrl.AutoScroll = true;
                    ctrl.AutoScrollMinSize = ctrl.Size;

                    ctrl.Dock = System.Windows.Forms.DockStyle.Fill;
                    ctrl.Location = new System.Drawing.Point(0, 0);
                    ctrl.Name = displayType.ToString();
                    ctrl.Size = new System.Drawing.Size(664, 332);
                    ctrl.TabIndex = 0;
               
                    page.Controls.Add(ctrl);

                    // A control that does not implement IBaseVariableManager is still added to the
                    // page but is not initialized with the managers.
                    if (null != ifCtrl)
                    {
                        ifCtrl.InitializeControl(base.ComponentManager, base.DisplayManager);
                    }
                }
            }

            // fire the event
            if (this.SelectedTabDisplayChanged != null)
            {
                // Raised on every load, including a return to a page that was already built.
                SelectedTabDisplayChanged(this, new EventArgs());
            }
        }

        /// <summary>select another tab page</summary>
        private void tabData_SelectedIndexChanged(object sender, System.EventArgs e)
        {
 		    // Loads the newly selected page; the child control is built only on the first visit.
 		    this.LoadDisplay(this.tabData.TabPages[this.tabData.SelectedIndex]);
        }

        /// <summary>display requested display</summary>
        private void ctrlDisplayIOSetup_SetTabDisplay(object sender, BaseEventArgs<VAR> ev)
        {
            // The return value is ignored, so a request for a display no page carries does
            // nothing.
            this.ShowDisplay(ev.Value);
        }
        #endregion

        #region internal methods
        /// <summary>the currently selected tab display</summary>
        internal VAR SelectedTabDisplay
        {
            get
            {
                VAR result = VAR.Invalid;
                // Returns Invalid when the selected page carries no VAR tag.
                if (this.tabData.SelectedTab.Tag is VAR)
                {
                    result = (VAR)this.tabData.SelectedTab.Tag;
                }

                return result;
            }
        }

        /// <summary>display the requested tab display</summary>
        internal bool ShowDisplay (VAR display)
        {
            bool result = false;

            foreach (TabPage page in this.tabData.TabPages)
            {
                // The first page whose tag equals the request is selected. Changing the selection
                // raises SelectedIndexChanged, which loads that page.
                if (page.Tag is VAR && (VAR)page.Tag == display)
                {
                    this.tabData.SelectedTab = page;
                    result = true;
                    break;
                }
            }

            // False when no page carries the requested display.
            return result;
        }

        #endregion
    }
}
