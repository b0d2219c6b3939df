/*
 * Lets the user pick 1, 2 or 4 input signals for one channel, shows that many input-signal
 * controls, and combines their outputs through a tree of logic-operation controls whose result
 * lights an LED. Data flows from an input control's OutputChanged into UpdateLogicFirstStage,
 * which feeds the 1/2 and 3/4 operations; their OutputChanged handler either feeds the 1234
 * operation or drives the LED directly. The checked radio button sets m_InputSignalCount, which
 * decides both what is visible and which path the data takes. SetFieldIndex picks the channel's
 * variables, including the IO mode variable that OnInitialised subscribes to, so it needs to run
 * before initialisation.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SELBERO.BaseUI.GenericControl;
using CWGenericSDKModule;
using SDKTYPELIBLib;
using SELBERO.PF.VDM2000.Dtm;
using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.UI.Controls
{
    [ComVisible(false)]
    public partial class ctrlChannelLogicalFunction : BaseControl, IXPObserverCallback
    {
        /// <summary>
        /// Set from the checked radio button's CheckValue (1, 2 or 4). It stays 0 until a button is
        /// checked, and any value of 1 or less takes the single-input path.
        /// </summary>
        int m_InputSignalCount = 0;
        /// <summary>
        /// The IO mode variable chosen by SetFieldIndex. OnInitialised observes it by name.
        /// </summary>
        VAR m_SDKIOModeVar;
        /// <summary>
        /// Id issued in OnInitialised. DoOnUpdate reacts only to updates carrying this id.
        /// </summary>
        int m_SDKIOModeVarId;
        /// <summary>
        /// Where panelOutput sits for 1, 2 and 4 inputs. The three values are captured once, in the
        /// constructor, from the designer layout.
        /// </summary>
        Point m_Stage1OutputLocation = Point.Empty;
        Point m_Stage2OutputLocation = Point.Empty;
        Point m_Stage3OutputLocation = Point.Empty;
        /// <summary>
        /// Written by DoOnUpdate from the IO mode value.
        /// </summary>
        bool m_Enabled = true;

        public ctrlChannelLogicalFunction()
        {
            /// 必需的设计器支持

            InitializeComponent();
            // Binds these captions to their variable names. The radio buttons and operation
            // controls get theirs per channel in SetFieldIndex.
            this.frameNumOfInputChannels.VariableName = VAR.LabelDefineNumOfInputChannels.ToString();
            this.frameLogicalOperation.VariableName = VAR.LabelDefineLogicalOperation.ToString();
            this.lblCInputSignal.VariableName = VAR.VarInputSignal1_1.ToString();
            // All four inputs share one handler, so any input change recomputes from the first
            // stage.
            this.ctrlLogicInputSignal0.OutputChanged += new EventHandler(ctrlLogicInputSignal_OutputChanged);
            this.ctrlLogicInputSignal1.OutputChanged += new EventHandler(ctrlLogicInputSignal_OutputChanged);
            this.ctrlLogicInputSignal2.OutputChanged += new EventHandler(ctrlLogicInputSignal_OutputChanged);
            this.ctrlLogicInputSignal3.OutputChanged += new EventHandler(ctrlLogicInputSignal_OutputChanged);
            this.ctrlLogicOperation12.OutputChanged += new EventHandler(ctrlLogicOperation12_OutputChanged);
            // The 3/4 operation shares the 1/2 handler because either first-stage result changing
            // means the final stage must be refed from both.
            this.ctrlLogicOperation34.OutputChanged += new EventHandler(ctrlLogicOperation12_OutputChanged);
            this.ctrlLogicOperation1234.OutputChanged += new EventHandler(ctrlLogicOperation1234_OutputChanged);
            this.lblCOutputSignal.VariableName = VAR.LabelOutputSignal.ToString();
            // With designer values this is the right edge of input 0 at its top: (2 + 332, 55) =
            // (334, 55). Stage 2 works out to (303 + 141, 75) = (444, 75). Stage 3 is the panel's
            // own designer location, (547, 115).
            this.m_Stage1OutputLocation = new Point(this.ctrlLogicInputSignal0.Left + this.ctrlLogicInputSignal0.Width, this.ctrlLogicInputSignal0.Location.Y);
            this.m_Stage2OutputLocation = new Point(this.ctrlLogicOperation12.Left + this.ctrlLogicOperation12.Width, this.ctrlLogicOperation12.Location.Y);
            this.m_Stage3OutputLocation = panelOutput.Location;
        }

        /// <summary>
        /// Pushes the input outputs into the first-stage operations. Further propagation happens in
        /// their OutputChanged handlers. With one input there is no operation, so input 0 goes
        /// straight to the LED.
        /// </summary>
        private void UpdateLogicFirstStage()
        {
            // Only 1, 2 and 4 come from the radio buttons, so this branch means four inputs.
            if (m_InputSignalCount > 2)
            {
                this.ctrlLogicOperation12.SetInput(this.ctrlLogicInputSignal0.Output, this.ctrlLogicInputSignal1.Output);
                this.ctrlLogicOperation34.SetInput(this.ctrlLogicInputSignal2.Output, this.ctrlLogicInputSignal3.Output);
            }
            else if (m_InputSignalCount > 1)
            {
                this.ctrlLogicOperation12.SetInput(this.ctrlLogicInputSignal0.Output, this.ctrlLogicInputSignal1.Output);
            }
            else
            {
                UpdateOutputSignal(this.ctrlLogicInputSignal0.Output);
            }
        }

        private void UpdateOutputSignal(bool output)
        {
            // The LED shows value 2 for true and 0 for false.
            this.ctrlLEDOutput.Value = output ? 2 : 0;
        }

        protected override void OnInitialised()
        {
            base.OnInitialised();
            // Takes a fresh observer id and registers a read-only observer for change events on
            // the IO mode variable, keyed by that id's string. Updates then arrive through
            // IXPObserverCallback.OnUpdate.
            this.m_SDKIOModeVarId = SDKComponentObserverDesc.GetNextId();
            ComponentManager.AddComponent(this.m_SDKIOModeVarId.ToString(), new CWSingleObserver(enumSDKAccessType.SDKATRead, this.m_SDKIOModeVar.ToString(), this, this.m_SDKIOModeVarId, new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.SDKOnChange }));
        }

        /// <summary>
        /// Index 0 to 3 selects the channel. Each input control gets (channel, position 0 to 3),
        /// and every variable name switches to that channel's set. Any other index changes nothing.
        /// </summary>
        public void SetFieldIndex(int index)
        {
            switch (index)
            {
                case 0:
                    this.ctrlLogicInputSignal0.SetFieldIndex(0, 0);
                    this.ctrlLogicInputSignal1.SetFieldIndex(0, 1);
                    this.ctrlLogicInputSignal2.SetFieldIndex(0, 2);
                    this.ctrlLogicInputSignal3.SetFieldIndex(0, 3);
                    this.m_SDKIOModeVar = VAR.VarChannelIOMode1;
                    // All three radio buttons share one number-of-signals variable. Only their
                    // CheckValue of 1, 2 or 4 tells them apart.
                    this.rdInputSignal1.VariableName = VAR.VarChannelNumOfSignals1.ToString();
                    this.rdInputSignal2.VariableName = VAR.VarChannelNumOfSignals1.ToString();
                    this.rdInputSignal4.VariableName = VAR.VarChannelNumOfSignals1.ToString();
                    this.ctrlLogicOperation12.VariableName = VAR.VarInputLogOp12_1.ToString();
                    this.ctrlLogicOperation34.VariableName = VAR.VarInputLogOp34_1.ToString();
                    this.ctrlLogicOperation1234.VariableName = VAR.VarInputLogOp1234_1.ToString();
                    break;
                case 1:
                    this.ctrlLogicInputSignal0.SetFieldIndex(1, 0);
                    this.ctrlLogicInputSignal1.SetFieldIndex(1, 1);
                    this.ctrlLogicInputSignal2.SetFieldIndex(1, 2);
                    this.ctrlLogicInputSignal3.SetFieldIndex(1, 3);
                    this.m_SDKIOModeVar = VAR.VarChannelIOMode2;
                    this.rdInputSignal1.VariableName = VAR.VarChannelNumOfSignals2.ToString();
                    this.rdInputSignal2.VariableName = VAR.VarChannelNumOfSignals2.ToString();
                    this.rdInputSignal4.VariableName = VAR.VarChannelNumOfSignals2.ToString();
                    this.ctrlLogicOperation12.VariableName = VAR.VarInputLogOp12_2.ToString();
                    this.ctrlLogicOperation34.VariableName = VAR.VarInputLogOp34_2.ToString();
                    this.ctrlLogicOperation1234.VariableName = VAR.VarInputLogOp1234_2.ToString();
                    break;
                case 2:
                    this.ctrlLogicInputSignal0.SetFieldIndex(2, 0);
                    this.ctrlLogicInputSignal1.SetFieldIndex(2, 1);
                    this.ctrlLogicInputSignal2.SetFieldIndex(2, 2);
                    this.ctrlLogicInputSignal3.SetFieldIndex(2, 3);
                    this.m_SDKIOModeVar = VAR.VarChannelIOMode3;
                    this.rdInputSignal1.VariableName = VAR.VarChannelNumOfSignals3.ToString();
                    this.rdInputSignal2.VariableName = VAR.VarChannelNumOfSignals3.ToString();
                    this.rdInputSignal4.VariableName = VAR.VarChannelNumOfSignals3.ToString();
                    this.ctrlLogicOperation12.VariableName = VAR.VarInputLogOp12_3.ToString();
                    this.ctrlLogicOperation34.VariableName = VAR.VarInputLogOp34_3.ToString();
                    this.ctrlLogicOperation1234.VariableName = VAR.VarInputLogOp1234_3.ToString();
                    break;
                case 3:
                    this.ctrlLogicInputSignal0.SetFieldIndex(3, 0);
                    this.ctrlLogicInputSignal1.SetFieldIndex(3, 1);
                    this.ctrlLogicInputSignal2.SetFieldIndex(3, 2);
                    this.ctrlLogicInputSignal3.SetFieldIndex(3, 3);
                    this.m_SDKIOModeVar = VAR.VarChannelIOMode4;
                    this.rdInputSignal1.VariableName = VAR.VarChannelNumOfSignals4.ToString();
                    this.rdInputSignal2.VariableName = VAR.VarChannelNumOfSignals4.ToString();
                    this.rdInputSignal4.VariableName = VAR.VarChannelNumOfSignals4.ToString();
                    this.ctrlLogicOperation12.VariableName = VAR.VarInputLogOp12_4.ToString();
                    this.ctrlLogicOperation34.VariableName = VAR.VarInputLogOp34_4.ToString();
                    this.ctrlLogicOperation1234.VariableName = VAR.VarInputLogOp1234_4.ToString();
                    break;
            }
        }

        /// <summary>
        /// Unchecking a button also raises CheckedChanged. The Checked test keeps only the newly
        /// checked button, so the count is set once per choice.
        /// </summary>
        private void rdInputSignal_CheckedChanged(object sender, EventArgs e)
        {
            BaseRadioButton rdb = sender as BaseRadioButton;

            if (rdb.Checked)
            {
                this.m_InputSignalCount = rdb.CheckValue;

                // Inputs 3 and 4 appear only for four signals. Input 2 appears for two or four.
                this.ctrlLogicInputSignal3.Visible = this.m_InputSignalCount > 2;
                this.ctrlLogicInputSignal2.Visible = this.m_InputSignalCount > 2;
                this.ctrlLogicInputSignal1.Visible = this.m_InputSignalCount > 1;
                // Input 0 switches to single mode when it is the only signal.
                this.ctrlLogicInputSignal0.SetSingleMode(this.m_InputSignalCount == 1);

                if (this.m_InputSignalCount > 2)
                {
                    this.ctrlLogicOperation12.Visible = true;
                    // The 1/2 operation draws its connector down toward the final stage only when
                    // that stage is shown. It is turned off again in the two-input case.
                    this.ctrlLogicOperation12.DrawRightBottomVerticalCenterLine = true;
                    this.ctrlLogicOperation34.Visible = true;
                    this.ctrlLogicOperation1234.Visible = true;
                    // Moves the output LED and label to the end of the deepest visible stage.
                    this.panelOutput.Location = this.m_Stage3OutputLocation;
                }
                else if (this.m_InputSignalCount > 1)
                {
                    this.ctrlLogicOperation12.Visible = true;
                    this.ctrlLogicOperation12.DrawRightBottomVerticalCenterLine = false;
                    this.ctrlLogicOperation34.Visible = false;
                    this.ctrlLogicOperation1234.Visible = false;
                    this.panelOutput.Location = this.m_Stage2OutputLocation;
                }
                else
                {
                    this.ctrlLogicOperation12.Visible = false;
                    this.ctrlLogicOperation34.Visible = false;
                    this.ctrlLogicOperation1234.Visible = false;
                    this.panelOutput.Location = this.m_Stage1OutputLocation;
                }
                //至此：实现了个数按钮功能的开启或者关闭显示
                UpdateLogicFirstStage();
            }
        }

        private void ctrlLogicInputSignal_OutputChanged(object sender, EventArgs e)
        {
            // Any input change re-runs the whole first stage, for whichever count is active.
            UpdateLogicFirstStage();
        }

        /// <summary>
        /// Raised by both first-stage operations. With one input (or none chosen) it does nothing,
        /// since input 0 drives the LED directly.
        /// </summary>
        private void ctrlLogicOperation12_OutputChanged(object sender, EventArgs e)
        {
            // With four inputs both first-stage results feed the final stage together. With two
            // inputs the 1/2 result is the output.
            if (m_InputSignalCount > 2)
                this.ctrlLogicOperation1234.SetInput(this.ctrlLogicOperation12.Output, this.ctrlLogicOperation34.Output);
            else if (m_InputSignalCount > 1)
                UpdateOutputSignal(this.ctrlLogicOperation12.Output);
        }

        private void ctrlLogicOperation1234_OutputChanged(object sender, EventArgs e)
        {
            // The final stage drives the LED. It is only visible with four inputs.
            UpdateOutputSignal(this.ctrlLogicOperation1234.Output);
        }

        #region CWSDKModule Callback

        /// <summary>
        /// Lets BeginInvoke marshal DoOnUpdate onto the UI thread.
        /// </summary>
        private delegate void DoOnUpdateDelegate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue);

        /// <summary>
        /// Runs on the UI thread. An IO mode value of 2 enables the logic controls and output
        /// label; any other value disables them. The input-count radio buttons and lblCInputSignal
        /// stay as they are.
        /// </summary>
        private void DoOnUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue)
        {
            switch (enObserver)
            {
                case enumSDKStdAttributeObserver.SDKOnChange:
                    if (iVariable == this.m_SDKIOModeVarId)
                    {
                        // Convert.ToInt32 throws if the value cannot be converted to an integer.
                        this.m_Enabled = Convert.ToInt32(newValue) == 2;
                        this.lblCOutputSignal.Enabled = this.m_Enabled;
                        this.ctrlLogicOperation12.Enabled = this.m_Enabled;
                        this.ctrlLogicOperation34.Enabled = this.m_Enabled;
                        this.ctrlLogicOperation1234.Enabled = this.m_Enabled;
                        this.ctrlLogicInputSignal0.Enabled = this.m_Enabled;
                        this.ctrlLogicInputSignal1.Enabled = this.m_Enabled;
                        this.ctrlLogicInputSignal2.Enabled = this.m_Enabled;
                        this.ctrlLogicInputSignal3.Enabled = this.m_Enabled;
                    }
                    break;
            }
        }

        /// <summary>
        /// Observer updates may arrive off the UI thread. In that case the work is posted
        /// asynchronously with BeginInvoke; otherwise it runs inline. Updates arriving after
        /// disposal are dropped.
        /// </summary>
        void IXPObserverCallback.OnUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue)
        {
            if (!IsDisposed)
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new DoOnUpdateDelegate(DoOnUpdate), iVariable, enObserver, newValue);
                }
                else
                {
                    DoOnUpdate(iVariable, enObserver, newValue);
                }
            }
        }
        #endregion CWSDKModule Callback
    }
}
