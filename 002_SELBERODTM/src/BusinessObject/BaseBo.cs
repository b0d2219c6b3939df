/*
 * Business-object base class for a device DTM. It holds the device description, an offline dataset
 * and, optionally, a second online dataset. Subclasses register variables through AddObjectInt,
 * which records default values, parameter names, device-variable ids and per-variable handling
 * rules. Those records are replayed on FDT state changes: the move into and out of
 * COMMUNICATION_RUNNING switches read/write handling and restores release values. Commands and
 * cyclic readers are kept in lookup lists, and GUI writes to a designated validation variable are
 * checked against a range file. The constructor runs first, OnInitialized subscribes to state
 * changes, InitializeDataSet chooses the descriptor and loads file defaults, and OnRelease
 * disposes resources and nulls the collections.
 */
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Cmds;
using CWBaseDefinitions;
using CWGenericBase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using SELBERO.DTM.Printing;
using SELBERO.DTM.Communication;
using SELBERO.DTM.DeviceDescription;
using SELBERO.DTM.General;
using SELBERO.DTM.Language;
using SELBERO.DTM.Validation;
using SELBERO.DTM;


namespace SELBERO.DTM.BusinessObject
{
    /// <summary>
    /// Basisobjekt des zu ueberschreibenden Objektes
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class BaseBo : CWCustomBusinessObject,CWGenericBase.ITransactionCallback
    {
        /// <summary>
        /// Set once in the constructor. When true, a second online dataset exists, and every
        /// AddObjectInt call also configures the online copy of the variable.
        /// </summary>
        private bool m_SupportOnlineVariables;
        /// <summary>
        /// Comes either from the GetDeviceDescriptorList override or is built from the data path.
        /// It is disposed and set to null in OnRelease.
        /// </summary>
        private DeviceDescriptorList m_DeviceDescriptorList;
        /// <summary>
        /// Becomes true on the COMMUNICATION to COMMUNICATION_RUNNING transition and false on the
        /// reverse transition. Other state changes leave it alone.
        /// </summary>
        private bool m_IsCommunicationSet = false;
        private string m_DataPath = "";
        /// <summary>
        /// Maps an enumExtensionVariable to the variable id registered for it. Only the first
        /// registration for each key is stored, and the offline dataset is read through that id.
        /// </summary>
        private Hashtable m_ExtensionVarHash = new Hashtable();
        /// <summary>
        /// Names of the variables registered with savedefvalue, in registration order. Reset,
        /// change detection and default-file import all walk this list.
        /// </summary>
        private ArrayList m_ParameterList;
        /// <summary>
        /// Keyed by variable id with the name as value. It holds only persistent variables flagged
        /// as device variables, and writes or resets to these ids mark the object as changed by the
        /// user.
        /// </summary>
        private Hashtable m_DeviceVariableList;
        /// <summary>
        /// Default values keyed by variable name. Entries come from AddObjectInt and may be
        /// replaced by values from the descriptor's default file in InitializeDataSet.
        /// </summary>
        private Hashtable m_DefValueList;
        /// <summary>
        /// VariableDataItem entries that OnCommunicationSet and OnCommunicationReleased walk to
        /// switch handling and restore release values.
        /// </summary>
        private ArrayList m_ResetReleaseCommunicationList;
        /// <summary>
        /// Null until InitializeDataSet picks a descriptor.
        /// </summary>
        private DeviceDescriptor m_DeviceDescriptor = null;
        /// <summary>
        /// Created only when the descriptor names a range file. While it is null, WriteGUIValue
        /// reports every validation request as passed.
        /// </summary>
        private ValidationParameterList m_Validator;

        /// <summary>
        /// Id of the variable whose GUI writes carry validation requests. It stays 0 until
        /// SetValidationVariables is called.
        /// </summary>
        private int m_ValidationVariable;
        private int m_LastValidationFailVariable;

        /// <summary>
        /// PrintRootMenu objects keyed by VariableId. AddPrintMenu refuses a second menu for the
        /// same id.
        /// </summary>
        private Hashtable m_PrintMenus;
        /// <summary>
        /// Commands keyed by Hashkey. Hashtable.Add throws on a duplicate key, so each Hashkey can
        /// be registered once.
        /// </summary>
        private Hashtable m_CmdList = new Hashtable();
        /// <summary>
        /// The upload, download, connect and priority lists keep insertion order, and one command
        /// may sit in several of them. The public properties hand out these live lists.
        /// </summary>
        private ArrayList m_UploadCmdList = new ArrayList();
        private ArrayList m_DownloadCmdList = new ArrayList();
        private ArrayList m_ConnectCmdList = new ArrayList();
        private List<BaseCmd> m_PriorityCmdList = new List<BaseCmd>();
        /// <summary>
        /// Readers switched by OnTransactionBlockStateChange. Adding and removing lock on the list
        /// itself.
        /// </summary>
        private ArrayList m_CyclicDataReaderList = new ArrayList();
        private DianavLoc m_DianavLoc;
        /// <summary>
        /// Guards the lazy creation of m_DianavLoc and the teardown in OnRelease, so the instance
        /// is created or disposed by one thread at a time.
        /// </summary>
        private object m_LockObject = new object();

        private Form m_InvokeForm;

        /// <summary>
        /// Online variables are off in this form.
        /// </summary>
        public BaseBo(string datapath) : this(datapath, false)
        {
        }

        /// <summary>
        /// Second parameter supports online variables by adding a second ExtentedDataSet for this kind of data 
        /// (ATTENTION: CWDataSet ONLINE ONLY changes really and work)
        /// </summary>
        public BaseBo(string datapath, bool supportonlinevariables)
        {
            m_SupportOnlineVariables = supportonlinevariables;
            m_DataPath = datapath;
            // Virtual call from the base constructor: a derived override runs before the derived
            // constructor body, and before m_ParameterList and the other collections below exist.
            // The base version returns null.
            m_DeviceDescriptorList = this.GetDeviceDescriptorList();
            // If device descriptor list was implemented outside base code
            if (m_DeviceDescriptorList != null)
            {
                // An empty list from an override only shows a message; construction continues
                // without a usable descriptor.
                if (m_DeviceDescriptorList.Count == 0)
                {
                    MessageBox.Show("No device description for path <" + datapath + "> defined!");
                }
            }
            else
            {
                // The base builds the list from the data path. The error message places
                // Devicelist.xml directly after datapath, so datapath is expected to end with its
                // separator.
                m_DeviceDescriptorList = new DeviceDescriptorList(Tracer, datapath);
                if (m_DeviceDescriptorList.Count <= 0)
                {
                    MessageBox.Show("The device list using file <" + datapath + "Devicelist.xml> could not be initialized!");
                }
            }
            // The first argument is the online slot, which is left null when online variables are
            // off. The second is always a fresh offline dataset.
            if (m_SupportOnlineVariables)
            {
                this.SetDataSet(new CWBaseDataSet(), new CWBaseDataSet());
            }
            else
            {
                this.SetDataSet(null, new CWBaseDataSet());
            }
            // These collections are created only here. AddObjectInt, which fills them, cannot run
            // until the constructor has finished.
            m_ParameterList = new ArrayList();
            m_DefValueList = new Hashtable();
            m_DeviceVariableList = new Hashtable();
            m_ResetReleaseCommunicationList = new ArrayList();
            m_PrintMenus = new Hashtable();
        }

        /// <summary>
        /// Creates the DianavLoc at most once. The lock makes concurrent first reads share one
        /// instance.
        /// </summary>
        private void InitializeDianavLoc()
        {
            lock (m_LockObject)
            {
                if (m_DianavLoc == null)
                {
                    m_DianavLoc = new DianavLoc(this);
                }
            }
        }

        #region /** Initializing functions */

        /// <summary>
        /// Until this subscription, state changes are not seen, so IsCommunicationSet stays false
        /// and the handling switches do not run. Exceptions are traced and not rethrown.
        /// </summary>
        protected override void OnInitialized()
        {
            try
            {
                this.Tracer.TraceIn();
                base.OnInitialized();

                this.DTMModule.Delegates.DelegateStateChanged += new DelegateStateChanged(OnStateChange);
                this.Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.BO, ex);
            }
        }

        /// <summary>
        /// Reacts only to specific transitions. Reaching COMMUNICATION from any state other than
        /// COMMUNICATION_RUNNING, or the reverse, changes nothing.
        /// </summary>
        private void OnStateChange(CWBaseDefinitions.FDT_STATE oldState,CWBaseDefinitions.FDT_STATE newState)
        {
            try
            {
                this.Tracer.TraceIn();
                CWGenericDataType szValue;
                switch (newState)
                {
                    // Leaving COMMUNICATION_RUNNING for COMMUNICATION counts as releasing
                    // communication. It restores release values and offline handling through
                    // OnCommunicationReleased.
                    case CWBaseDefinitions.FDT_STATE.FDT_STATE_COMMUNICATION:
                        if (oldState == CWBaseDefinitions.FDT_STATE.FDT_STATE_COMMUNICATION_RUNNING)
                        {
                            m_IsCommunicationSet = false;
                            OnCommunicationReleased();
                        }
                        break;
                    // Entering COMMUNICATION_RUNNING from COMMUNICATION counts as communication
                    // being set.
                    case CWBaseDefinitions.FDT_STATE.FDT_STATE_COMMUNICATION_RUNNING:
                        if (oldState == CWBaseDefinitions.FDT_STATE.FDT_STATE_COMMUNICATION)
                        {
                            m_IsCommunicationSet = true;
                            OnCommunicationSet();
                        }
                        break;
                    // On going offline, the stored slave address and tag are pushed from the
                    // offline dataset into the communication module and the DTM parameters. This
                    // happens only for extension variables that were registered.
                    case CWBaseDefinitions.FDT_STATE.FDT_STATE_OFFLINE:
                        {
                            // Set slave address
                            if (this.m_ExtensionVarHash.ContainsKey(enumExtensionVariable.SlaveAddress))
                            {
                                szValue = this.GetObject(CWBaseDefinitions.DATASET.DATASET_OFFLINE, (int)m_ExtensionVarHash[enumExtensionVariable.SlaveAddress]);
                                if (szValue != null)
                                {
                                    // The variable is read as a byte, so the bus address is the
                                    // stored value's Byte view.
                                    this.CommModule.BusAddress = szValue.Byte;
                                    this.DTMModule.Parameter.SetAddress(Convert.ToString(szValue.Byte).PadLeft(1, '0'));
                                }
                            }
                            // Set tag
                            if (this.m_ExtensionVarHash.ContainsKey(enumExtensionVariable.FdtTagName))
                            {
                                szValue = this.GetObject(CWBaseDefinitions.DATASET.DATASET_OFFLINE, (int)m_ExtensionVarHash[enumExtensionVariable.FdtTagName]);

                                if (szValue != null)
                                {
                                    this.DTMModule.Parameter.Tag = szValue.String;
                                }
                            }
                            break;
                        }
                    default:
                        break;
                }
                this.Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.BO, ex);
            }
        }
        #endregion /** Initializing functions */


        #region /** general public properties */

        /// <summary>
        /// The first read creates the instance. A read after OnRelease has disposed it creates a
        /// new one.
        /// </summary>
        public DianavLoc DianavLoc
        {
            get
            {
                InitializeDianavLoc();
                return m_DianavLoc;
            }
        }

        public DeviceDescriptorList DeviceDescriptorList
        {
            get { return m_DeviceDescriptorList; }
        }

        /// <summary>
        /// Returns the live list, so callers that add to it change what gets iterated for connect
        /// commands.
        /// </summary>
        public ArrayList ConnectCmdList
        {
            get { return m_ConnectCmdList; }
        }


        public List<BaseCmd> PriorityCmdList
        {
            get { return m_PriorityCmdList; }
        }


        public ArrayList UploadCmdList
        {
            get { return m_UploadCmdList; }
        }


        public ArrayList DownloadCmdList
        {
            get { return m_DownloadCmdList; }
        }

        /// <summary>
        /// The path given to the constructor, used to find the device list.
        /// </summary>
        protected internal string DataPath
        {
            get { return m_DataPath; }
        }

        public DeviceDescriptor DeviceDescriptor
        {
            get
            {
                return m_DeviceDescriptor;
            }
        }

        /// <summary>
        /// Reflects only the last COMMUNICATION/COMMUNICATION_RUNNING transition seen by
        /// OnStateChange.
        /// </summary>
        public bool IsCommunicationSet
        {
            get { return m_IsCommunicationSet; }
        }

        internal ArrayList ParameterList
        {
            get { return m_ParameterList; }
        }

        /// <summary>
        /// Both ids are set together by SetValidationVariables and read by WriteGUIValue.
        /// </summary>
        internal int ValidationVariable
        {
            get { return m_ValidationVariable; }
        }
        internal int LastValidationFailVariable
        {
            get { return m_LastValidationFailVariable; }
        }

        protected bool SupportOnlineVariables
        {
            get { return m_SupportOnlineVariables; }
        }
        #endregion /** general public properties */


        #region /** Callback functions**/

        /// <summary>
        /// Public callback with the same effect as OnFdtTagChanged. It copies the new string into
        /// the DTM tag and reports a parameter change.
        /// </summary>
        public void OnTagChanged(CWGenericDataType Changed)
        {
            try
            {
                this.Tracer.TraceIn();

                this.DTMModule.Parameter.Tag = Changed.String;
                this.DTMModule.OnParameterChanged(true);

                this.Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.BO, ex);
            }
        }


        /// <summary>
        /// For each recorded item, a ReadOnlyOnline variable becomes read-only offline and a
        /// ReadOnlyOffline variable becomes writable. Online copies become writable unless the item
        /// is ReadOnly or was registered with initial online handling READ. Example: ReadOnlyOnline
        /// with online support and HANDLING_UNDEF gives offline READ and online READWRITE.
        /// </summary>
        protected virtual void OnCommunicationSet()
        {
            VariableDataItem dataitem = null;

            for (int i = 0; i < m_ResetReleaseCommunicationList.Count; i++)
            {
                dataitem = (VariableDataItem)m_ResetReleaseCommunicationList[i];
                // The following both conditions were corrected for offline data
                if (dataitem.ReadonlyHandling == enumReadOnlyHandling.ReadOnlyOnline)
                {
                    GetObject(CWBaseDefinitions.DATASET.DATASET_OFFLINE, dataitem.VariableId).Handling = CWBaseDefinitions.HANDLING.HANDLING_READ;
                }
                else if (dataitem.ReadonlyHandling == enumReadOnlyHandling.ReadOnlyOffline)
                {
                    GetObject(CWBaseDefinitions.DATASET.DATASET_OFFLINE, dataitem.VariableId).Handling = CWBaseDefinitions.HANDLING.HANDLING_READWRITE;
                }
                if (m_SupportOnlineVariables && dataitem.ReadonlyHandling != enumReadOnlyHandling.ReadOnly)
                {
                    if (dataitem.InitialOnlineHandling != CWBaseDefinitions.HANDLING.HANDLING_READ)
                    {
                        GetObject(CWBaseDefinitions.DATASET.DATASET_ONLINE, dataitem.VariableId).Handling = CWBaseDefinitions.HANDLING.HANDLING_READWRITE;
                    }
                }
            }
        }


        /// <summary>
        /// Mirrors OnCommunicationSet for release. Recorded release values are written back and
        /// offline handling returns to its offline rule. Exceptions are traced and swallowed, so
        /// items after a failing one are not processed.
        /// </summary>
        protected virtual void OnCommunicationReleased()
        {
            try
            {

                Tracer.TraceIn();
                VariableDataItem dataitem = null;

                for (int i = 0; i < m_ResetReleaseCommunicationList.Count; i++)
                {
                    dataitem = (VariableDataItem)m_ResetReleaseCommunicationList[i];
                    // A null release value leaves the variable's value untouched.
                    if (dataitem.ReleaseCommunicationValue != null)
                    {
                        CWGenericDataType pObj = GetObject(CWBaseDefinitions.DATASET.DATASET_OFFLINE, dataitem.VariableId);
                        // Kein Reset wenn im MMU-Modus
                        if (pObj.MakePersistent == CWBaseDefinitions.PERSISTENT.NOT_PERSISTENT)
                        {
                            pObj.Value = dataitem.ReleaseCommunicationValue;
                        }
                        if (m_SupportOnlineVariables)
                        {
                            GetObject(CWBaseDefinitions.DATASET.DATASET_ONLINE, dataitem.VariableId).Value = dataitem.ReleaseCommunicationValue;
                        }
                    }

                    // ReadOnlyOffline goes back to read-only and ReadOnlyOnline goes back to
                    // writable while communication is released.
                    if (dataitem.ReadonlyHandling == enumReadOnlyHandling.ReadOnlyOffline)
                    {
                        GetObject(CWBaseDefinitions.DATASET.DATASET_OFFLINE, dataitem.VariableId).Handling = CWBaseDefinitions.HANDLING.HANDLING_READ;
                    }
                    else if (dataitem.ReadonlyHandling == enumReadOnlyHandling.ReadOnlyOnline)
                    {
                        GetObject(CWBaseDefinitions.DATASET.DATASET_OFFLINE, dataitem.VariableId).Handling = CWBaseDefinitions.HANDLING.HANDLING_READWRITE;
                    }
                    // Online copies are set back to read-only after release.
                    if (m_SupportOnlineVariables)
                    {
                        if (dataitem.ReadonlyHandling != enumReadOnlyHandling.ReadOnly || dataitem.ReadonlyHandling != enumReadOnlyHandling.ReadOnlyOffline)
                        {
                            GetObject(CWBaseDefinitions.DATASET.DATASET_ONLINE, dataitem.VariableId).Handling = CWBaseDefinitions.HANDLING.HANDLING_READ;
                        }
                    }
                }
                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.BO, ex);
            }

        }

        /// <summary>
        /// Hook called by InitializeDataSet after the descriptor is chosen and before default-file
        /// values are applied. Parameters registered here therefore receive those file defaults.
        /// </summary>
        protected virtual void OnInitializeDataset(DeviceDescriptor devdesc) { }

        /// <summary>
        /// This function is called after the current device definition is fully initialized
        /// </summary>
        protected virtual void OnInitializeFinished() { }

        /// <summary>
        /// Supplies the name under which AddObjectInt stores a variable. The base returns "", so
        /// names are only unique when a subclass overrides this; m_DefValueList.Add throws on a
        /// repeated name.
        /// </summary>
        protected virtual string GetVariableName(int var)
        {
            return "";
        }

        /// <summary>
        /// Base accepts every download.
        /// </summary>
        public virtual bool PrepareDownload()
        {
            return true;
        }

        /// <summary>
        /// Override to supply the descriptor list. It runs during base construction, so it must not
        /// rely on derived fields being initialised.
        /// </summary>
        protected virtual DeviceDescriptorList GetDeviceDescriptorList()
        {
            return null;
        }

        /// <summary>
        /// Hook run after ResetAllValuesToDefault has written every default.
        /// </summary>
        public virtual void OnResetAllVariablesToDefault() { }

        /// <summary>
        /// Returns null when no variable was registered for this extension key.
        /// </summary>
        public CWGenericDataType GetExtensionVar(enumExtensionVariable extensionvar)
        {
            CWGenericDataType szValue = null;
            if (m_ExtensionVarHash.ContainsKey(extensionvar))
            {
                szValue = this.GetObject(CWBaseDefinitions.DATASET.DATASET_OFFLINE, (int)m_ExtensionVarHash[extensionvar]);
            }
            return szValue;
        }

        /// <summary>
        /// Returns null for an unknown key instead of throwing.
        /// </summary>
        public BaseCmd GetCmd(string hashkey)
        {
            BaseCmd retValue = null;

            if (m_CmdList.ContainsKey(hashkey))
            {
                retValue = m_CmdList[hashkey] as BaseCmd;
            }

            return retValue;
        }

        /// <summary>
        /// Resolves each parameter name to its offline id and stops at the first one whose status
        /// shows a user change. It returns false for an empty parameter list.
        /// </summary>
        public bool DeviceParameterChanged()
        {
            bool retValue = false;
            CWGenericDataType pDataObj = null;
            for (int i = 0; i < m_ParameterList.Count; i++)
            {
                pDataObj = this.GetObject(CWBaseDefinitions.DATASET.DATASET_OFFLINE, this.GetIdByName(DATASET.DATASET_OFFLINE, (string)m_ParameterList[i]));
                if (pDataObj.Status == CWBaseDefinitions.OBJECT_STATUS.OBJECT_STATUS_VALUE_CHANGED_BY_USER)
                {
                    retValue = true;
                    break;
                }
            }
            return retValue;
        }

        /// <summary>
        /// Returns null when no menu was added for the id.
        /// </summary>
        public PrintRootMenu GetPrintMenu(string variableid)
        {
            PrintRootMenu retValue = null;
            if (m_PrintMenus.ContainsKey(variableid))
            {
                retValue = m_PrintMenus[variableid] as PrintRootMenu;
            }
            return retValue;
        }

        /// <summary>
        /// Both ids refer to offline variables. WriteGUIValue treats writes to the first as
        /// validation requests and reports results in the second.
        /// </summary>
        public void SetValidationVariables(int validationvar, int lastvaidationfailvar)
        {
            m_ValidationVariable = validationvar;
            m_LastValidationFailVariable = lastvaidationfailvar;
        }

        /// <summary>
        /// An empty msgid resets without asking. Otherwise the localized question must be answered
        /// OK, and Cancel returns false without touching any value.
        /// </summary>
        public bool ResetAllValuesToDefault(string msgid)
        {
            bool submitreset = false;
            if (msgid != "")
            {
                string msg = GetLangStringMsg(msgid, "");
                submitreset = DTMModule.Dialog.FdtMessageBox(msg,
                              MSGBOXTYPE.MSGBOXTYPE_QUESTION,
                              MSGBOXBTNGROUP.MSGBOXBTNGROUP_OK_CANCEL,
                              MSGBOXBTN.MSGBOXBTN_CANCEL) == MSGBOXBTN.MSGBOXBTN_OK;
            }
            else
            {
                submitreset = true;
            }
            if (submitreset)
            {
                CWGenericDataType pDataObj = null;
                for (int i = 0; i < m_ParameterList.Count; i++)
                {
                    pDataObj = this.GetObject(CWBaseDefinitions.DATASET.DATASET_OFFLINE, this.GetIdByName(DATASET.DATASET_OFFLINE, (string)m_ParameterList[i]));
                    // Uses the current default, which may come from the descriptor's default file
                    // rather than the value given to AddObjectInt.
                    pDataObj.Value = m_DefValueList[(string)m_ParameterList[i]];
                    // Only device variables are marked as user-changed, so the reset shows up as
                    // pending device data.
                    if (m_DeviceVariableList.ContainsKey(pDataObj.ID))
                    {
                        pDataObj.Status = OBJECT_STATUS.OBJECT_STATUS_VALUE_CHANGED_BY_USER;
                    }
                }
                // Runs only when the reset actually happened.
                OnResetAllVariablesToDefault();
            }
            return submitreset;
        }

        /// <summary>
        /// Looks the default up by the object's Name. A name without an entry yields null through
        /// the Hashtable indexer.
        /// </summary>
        public void SetVariableToDefault(CWGenericDataType obj)
        {
            obj.Value = m_DefValueList[obj.Name];
            if (m_DeviceVariableList.ContainsKey(obj.ID))
            {
                obj.Status = OBJECT_STATUS.OBJECT_STATUS_VALUE_CHANGED_BY_USER;
            }
        }

        /// <summary>
        /// Returns null for an unknown name, because the Hashtable indexer does not throw.
        /// </summary>
        public object GetVariableDefaultValue(string variablename)
        {
            return m_DefValueList[variablename];
        }

        /// <summary>
        /// initialdataflag selects InitValue or Value. Either way the status becomes
        /// changed-in-DTM, marking the value as set by the DTM and not by the user.
        /// </summary>
        internal void FillBoValue(CWGenericDataType gobj, bool initialdataflag, object datavalue)
        {
            if (initialdataflag)
            {
                gobj.InitValue = datavalue;
            }
            else
            {
                gobj.Value = datavalue;
            }
            gobj.Status = CWBaseDefinitions.OBJECT_STATUS.OBJECT_STATUS_VALUE_CHANGED_IN_DTM;
        }

        /// <summary>
        /// Always targets the offline dataset.
        /// </summary>
        public void FillBoValue(int variable, bool initialdataflag, object datavalue)
        {
            CWGenericDataType gobj = GetObject(DATASET.DATASET_OFFLINE, variable);
            FillBoValue(gobj, initialdataflag, datavalue);
        }

        /// <summary>
        /// Manuell statussend
        /// </summary>
        /// <param name="variable"></param>
        public void ResetBoValueToBeWrittenState(int variable)
        {
            // Only the status changes; the stored value is left as it is.
            CWGenericDataType gobj = GetObject(DATASET.DATASET_OFFLINE, variable);
            ResetBoValueToBeWrittenState(gobj);
        }
        /// <summary>
        /// Manuell statussend (CWGenericDataType interface)
        /// </summary>
        /// <param name="obj"></param>
        public void ResetBoValueToBeWrittenState(CWGenericDataType obj)
        {
            obj.Status = CWBaseDefinitions.OBJECT_STATUS.OBJECT_STATUS_VALUE_CHANGED_IN_DTM;
        }


        #region /* Wrapping functions for CWGenericDataType - No ExtensionVariable*/
        //-------------------------------------------------------------------------------------------
        public CWGenericDataType AddObjectInt(int var, object defvalue, string unit, PERSISTENT persistent, bool validity,
                                                ObjectChanged changedcallback, bool savedefvalue)
        {
            // Shortest form: read/write handling, flagged as a device variable exactly when
            // persistent, no release value and undefined initial online handling.
            return AddObjectInt(var, defvalue, unit, persistent, validity, changedcallback,
                 enumReadOnlyHandling.ReadWrite, savedefvalue, (persistent != PERSISTENT.NOT_PERSISTENT), null, HANDLING.HANDLING_UNDEF);
        }

        //-------------------------------------------------------------------------------------------
        /**
        * Creates an CWGenericDataType objekt add this to the BaseDataSets- Stores in a hashtable to
        * create a Reference by a string
        */
        public CWGenericDataType AddObjectInt(int var, object defvalue, string unit, PERSISTENT persistent, bool validity,
                                                ObjectChanged changedcallback, enumReadOnlyHandling readonlyhandling, bool savedefvalue)
        {
            // Like the form above, but the caller chooses the read-only handling.
            return AddObjectInt(var, defvalue, unit, persistent, validity, changedcallback,
                                 readonlyhandling, savedefvalue, (persistent != PERSISTENT.NOT_PERSISTENT), null, HANDLING.HANDLING_UNDEF);
        }

        //-------------------------------------------------------------------------------------------
        public CWGenericDataType AddObjectInt(int var, object defvalue, string unit, PERSISTENT persistent, bool validity,
                                                ObjectChanged changedcallback, enumReadOnlyHandling readonlyhandling, bool savedefvalue, bool devicevariableflag, object releasecommunicationvalue)
        {
            // Lets the caller set the device-variable flag and release value; initial online
            // handling stays undefined.
            return AddObjectInt(var, defvalue, unit, persistent, validity, changedcallback,
                                 readonlyhandling, savedefvalue, devicevariableflag, releasecommunicationvalue, HANDLING.HANDLING_UNDEF);
        }

        //-------------------------------------------------------------------------------------------
        public CWGenericDataType AddObjectInt(int var, object defvalue, string unit, PERSISTENT persistent, bool validity,
                                                ObjectChanged changedcallback, enumReadOnlyHandling readonlyhandling, bool savedefvalue, bool devicevariableflag,
                                                object releasecommunicationvalue, HANDLING initialonlinehandlng)
        {
            // Check for default handling
            string variablename = GetVariableName(var);
            // Full registration. It creates the object under GetVariableName, adds it to the
            // dataset, then records defaults, online handling, device-variable membership and
            // communication-switch data, in that order.
            CWGenericDataType pObj = new CWGenericDataType(variablename, defvalue, unit, persistent);
            pObj.Validity = validity;
            // ReadOnlyOnline is not made read-only here because the variable starts offline;
            // OnCommunicationSet switches it later.
            if (readonlyhandling == enumReadOnlyHandling.ReadOnly || readonlyhandling == enumReadOnlyHandling.ReadOnlyOffline)
            {
                pObj.Handling = HANDLING.HANDLING_READ;
            }
            // The object is added before the default is saved. A duplicate name that makes
            // m_DefValueList.Add throw leaves the object already registered.
            AddObject(var, pObj, changedcallback);

            // Save default value
            if (savedefvalue)
            {
                // The name goes into both the default table and the parameter list, which makes it
                // part of reset, change detection and default-file import.
                m_DefValueList.Add(variablename, defvalue);
                m_ParameterList.Add(variablename);
            }

            // prepare online variables (ATTENTION: Because of applications beshavior the following situation is tolerated:
                //     no online setting to read only. The standard for online values is therefore read only 
            if (m_SupportOnlineVariables)
            {
                // HANDLING_UNDEF becomes READ, so online copies start read-only unless the caller
                // asks otherwise.
                HANDLING initonlinehandling = initialonlinehandlng;
                if (initonlinehandling == HANDLING.HANDLING_UNDEF)
                {
                    initonlinehandling = HANDLING.HANDLING_READ;
                }
                // Uses the same id in the online dataset.
                CWGenericDataType pOnlineObj = GetObject(DATASET.DATASET_ONLINE, var);
                pOnlineObj.Handling = initonlinehandling;
                if (releasecommunicationvalue != null)
                {
                    // A release value also seeds the online copy at registration.
                    pOnlineObj.Value = releasecommunicationvalue;
                }
            }

            // Device variables can only be stored if they are persistent
            if (persistent != PERSISTENT.NOT_PERSISTENT)
            {
                // The flag has effect only for persistent variables; a NOT_PERSISTENT variable is
                // never recorded as a device variable.
                if (devicevariableflag)
                {
                    m_DeviceVariableList.Add(var, variablename);
                }
            }

            // Add only if it will be of use.
            if (releasecommunicationvalue != null
                || readonlyhandling == enumReadOnlyHandling.ReadOnlyOffline
                    || readonlyhandling == enumReadOnlyHandling.ReadOnlyOnline
                || (m_SupportOnlineVariables && readonlyhandling != enumReadOnlyHandling.ReadOnly))
            {
                // The item stores the caller's initial online handling, not the adjusted one.
                // UNDEF therefore stays UNDEF, and OnCommunicationSet treats it as not READ,
                // making the online copy writable. Example: ReadWrite with online support and
                // UNDEF is recorded and becomes READWRITE online when communication starts.
                m_ResetReleaseCommunicationList.Add(new VariableDataItem(var, releasecommunicationvalue, readonlyhandling, initialonlinehandlng));
            }
            return pObj;
        }

        //-------------------------------------------------------------------------------------------
        public CWGenericDataType AddObjectInt(int var, object defvalue, string unit, PERSISTENT persistent, bool validity,
                                                ObjectChanged changedcallback, enumReadOnlyHandling readonlyhandling, bool savedefvalue,
                                                bool devicevariableflag, object releasecommunicationvalue, enumExtensionVariable extensionvar)
        {
            // Registers the variable normally, with undefined initial online handling, then binds
            // it to the extension key.
            CWGenericDataType pObj = AddObjectInt(var, defvalue, unit, persistent, validity, changedcallback,
                                 readonlyhandling, savedefvalue, devicevariableflag, releasecommunicationvalue, HANDLING.HANDLING_UNDEF);
            // A second variable for the same extension key is still created, but it is neither
            // mapped nor given the change delegate.
            if (!m_ExtensionVarHash.ContainsKey(extensionvar))
            {
                m_ExtensionVarHash.Add(extensionvar, var);
                switch (extensionvar)
                {
                    case enumExtensionVariable.SlaveAddress:
                        {
                            // Changes to the slave address variable propagate to the bus address
                            // and the DTM parameters.
                            pObj.AddDelegate(new ObjectChanged(OnSlaveAddressChanged));
                            break;
                        }
                    case enumExtensionVariable.FdtTagName:
                        {
                            pObj.AddDelegate(new ObjectChanged(OnFdtTagChanged));
                            break;
                        }
                }
            }

            return pObj;
        }
        //-------------------------------------------------------------------------------------------
        #endregion /** Wrapping functions for CWGenericDataType - No ExtensionVariable*/

        public void ErrorMessage(string resname, string filltext, string defmsg)
        {
            // Resolves and fills the localized text, then raises it as an error event on the DTM
            // module.
            string newerrormessage = GetLangStringMsg(resname, filltext, defmsg);
            DTMModule.Events.OnErrorMessage(newerrormessage);
        }

        public void ErrorMessage(string resname, string filltext)
        {
            ErrorMessage(resname, filltext, null);
        }

        /// <summary>
        /// Looks up a resource label and falls back to defmsg, or to a marked unknown-message text.
        /// It then replaces each literal backslash-n with a newline and fills numbered placeholders
        /// from the pipe-separated filltext. Example: label "Value %s1 out of %s2" with filltext
        /// "7|range" gives "Value 7 out of range".
        /// </summary>
        public string GetLangStringMsg(string resname, string filltext, string defmsg)
        {
            string retmsg = "";
            string filldata;
            int fillcounter = 0;

            retmsg = DTMModule.Resource.GetResourceLabel(resname);
            // An empty label counts as missing.
            if (retmsg == "")
            {
                if (String.IsNullOrEmpty(defmsg))
                {
                    retmsg = "#Unknown message: " + resname + "#";
                }
                else
                {
                    retmsg = defmsg;
                }
            }
            retmsg = retmsg.Replace("\\n", "\n");
            // Each pipe-separated piece fills %s1, %s2, and so on, in order. Placeholders without
            // a matching piece stay in the text.
            while (filltext != "")
            {
                fillcounter++;
                filldata = ToolFunctions.NextString(ref filltext, "|");
                retmsg = retmsg.Replace("%s" + fillcounter.ToString().Trim(), filldata);
            }
            return retmsg;
        }

        public string GetLangStringMsg(string resname, string filltext)
        {
            return GetLangStringMsg(resname, filltext, null);
        }

        /// <summary>
        /// Returns the deftext wrapped in # marks when the label is missing, which makes
        /// untranslated text visible.
        /// </summary>
        public string GetLangString(string resname, string deftext)
        {
            string retmsg = "";
            retmsg = DTMModule.Resource.GetResourceLabel(resname);
            if (retmsg == "")
            {
                retmsg = "#" + deftext + "#";
            }
            return retmsg;
        }

        /// <summary>
        /// Returns false and keeps the existing menu when one is already registered for the same
        /// VariableId.
        /// </summary>
        protected bool AddPrintMenu(PrintRootMenu menu)
        {
            bool retValue = false;
            if(!m_PrintMenus.ContainsKey(menu.VariableId))
            {
                m_PrintMenus.Add(menu.VariableId, menu);
                retValue = true;
            }
            return retValue;
        }

        public void AddCmd(BaseCmd cmd, bool uploadflag, bool downloadflag)
        {
            AddCmd(cmd, uploadflag, downloadflag, false, false);
        }

        /// <summary>
        /// The command is first added to the keyed table, and that Add throws on a duplicate
        /// Hashkey before any list is touched. The flags then choose which ordered lists also get
        /// it.
        /// </summary>
        public void AddCmd(BaseCmd cmd, bool uploadflag, bool downloadflag, bool connectflag, bool priorityflag = false)
        {
            m_CmdList.Add(cmd.Hashkey, cmd);

            if (uploadflag)
            {
                m_UploadCmdList.Add(cmd);
            }

            if (downloadflag)
            {
                m_DownloadCmdList.Add(cmd);
            }

            if (connectflag)
            {
                m_ConnectCmdList.Add(cmd);
            }

            if (priorityflag)
                m_PriorityCmdList.Add(cmd);
        }

        /// <summary>
        /// Returns false when the reader is already present, so a reader is held at most once.
        /// </summary>
        protected bool AddCyclicDataReader(CyclicCmdReader reader)
        {
            bool retValue = false;
            lock (m_CyclicDataReaderList)
            {
                if (!m_CyclicDataReaderList.Contains(reader))
                {
                    m_CyclicDataReaderList.Add(reader);
                    retValue = true;
                }
            }
            return retValue;
        }

        /// <summary>
        /// Returns false when the reader was not registered.
        /// </summary>
        protected bool RemoveCyclicDataReader(CyclicCmdReader reader)
        {
            bool retValue = false;

            lock (m_CyclicDataReaderList)
            {
                if (m_CyclicDataReaderList.Contains(reader))
                {
                    m_CyclicDataReaderList.Remove(reader);
                    retValue = true;
                }
            }

            return retValue;
        }

        #endregion
        #region /** Standard interface implementation of correlated interfaces*/
        /**
         * Initializing the Dataset from the devicelist.xml (no variables added here) ********************
         */
        public override void InitializeDataSet(string DeviceName)
        {
            // Chooses the descriptor for DeviceName, lets the subclass set up variables, then
            // loads default values and the range validator from the descriptor's files. Exceptions
            // are traced and swallowed, which can skip OnInitializeFinished.
            try
            {
                this.Tracer.TraceIn();
                DeviceDescriptor pDeviceDescriptor = null;

                base.InitializeDataSet(DeviceName);

                // Try to setup device descriptor
                pDeviceDescriptor = m_DeviceDescriptorList.GetDescriptionByName(DeviceName);
                // If first time or an error occurred, reset to default one
                if (pDeviceDescriptor == null && m_DeviceDescriptorList.Count > 0)
                {
                    string[] devicenames = m_DeviceDescriptorList.GetDeviceNameList();
                    // Falls back to the first device in the list.
                    pDeviceDescriptor = m_DeviceDescriptorList.GetDescriptionByName(devicenames[0]);
                }

                // Still error, setup an empty device description
                if (pDeviceDescriptor == null)
                {
                    // With an empty list, an empty descriptor under the requested name keeps later
                    // code working with no files.
                    pDeviceDescriptor = new DeviceDescriptor(this.Tracer, DeviceName);
                }
                m_DeviceDescriptor = pDeviceDescriptor;

                // The subclass hook runs before the default file is read, so parameters it
                // registers take part in the import below.
                OnInitializeDataset(pDeviceDescriptor);

                if (pDeviceDescriptor != null)
                {
                    if (pDeviceDescriptor.DefFilename != "")
                    {
                        Hashtable deftable = new Hashtable();
                        ExportImportDeviceData exp = new ExportImportDeviceData(this.Tracer, this);
                        CWGenericDataType szValue = null;
                        // Loads the default file into a table keyed by variable name.
                        exp.ImportFromFile(pDeviceDescriptor.DefFilename, deftable);
                        for (int i = 0; i < m_ParameterList.Count; i++)
                        {
                            szValue = this.GetObject(CWBaseDefinitions.DATASET.DATASET_OFFLINE, this.GetIdByName(DATASET.DATASET_OFFLINE, (string)m_ParameterList[i]));
                            if (deftable.ContainsKey((string)m_ParameterList[i]))
                            {
                                // Remove then Add replaces the existing default without
                                // Hashtable.Add throwing on the existing key.
                                if (m_DefValueList.ContainsKey((string)m_ParameterList[i]))
                                {
                                    m_DefValueList.Remove((string)m_ParameterList[i]);
                                }
                                m_DefValueList.Add((string)m_ParameterList[i], deftable[(string)m_ParameterList[i]]);
                                // The file value becomes the object's initial value as well as its
                                // stored default.
                                szValue.InitValue = m_DefValueList[(string)m_ParameterList[i]];
                            }
                        }
                    }
                    // Without a range file, m_Validator stays as it was and WriteGUIValue skips
                    // range checks.
                    if (pDeviceDescriptor.RangeFilename != "")
                    {
                        m_Validator = new ValidationParameterList(Tracer, DTMModule, pDeviceDescriptor.RangeFilename);
                    }
                }

                OnInitializeFinished();
                this.Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.BO, ex);
            }
        }


        /// <summary>
        /// Disposes the DianavLoc, closes any invoke form, disposes the descriptor list and
        /// validator, then nulls the collections. Calls that use those collections after release
        /// throw NullReferenceException.
        /// </summary>
        protected override void OnRelease()
        {
            base.OnRelease();

            lock (m_LockObject)
            {
                if (m_DianavLoc != null)
                {
                    m_DianavLoc.Dispose();
                    m_DianavLoc=null;
                }

                if (m_InvokeForm != null)
                {
                    // When called off the form's thread, closing is posted to that thread with
                    // BeginInvoke. The field is cleared at once and does not wait for the close.
                    if (m_InvokeForm.InvokeRequired)
                    {
                        Action<Form> closeForm = (frm) =>
                        {
                            try
                            {
                                frm.Close();
                                frm.Dispose();
                            }
                            catch { }
                        };
                        m_InvokeForm.BeginInvoke(closeForm, new object[] { m_InvokeForm });
                    }
                    else
                    {
                        try
                        {
                            m_InvokeForm.Close();
                            m_InvokeForm.Dispose();
                        }
                        catch { }
                    }
                    m_InvokeForm = null;
                }
            }

            // Description Object ... CWBaseDataSet at least created earlier
            if (m_DeviceDescriptorList != null)
            {
                m_DeviceDescriptorList.Dispose();
                m_DeviceDescriptorList = null;
            }

            // Range Object ... CWBaseDataSet at least created earlier
            if (m_Validator != null)
            {
                m_Validator.Dispose();
                m_Validator = null;
            }

            // Nulled without clearing; any object still holding these lists keeps its reference.
            m_ParameterList = null;
            m_DefValueList = null;
            m_DeviceVariableList = null;

            m_ResetReleaseCommunicationList = null;

            m_PrintMenus = null;
            m_CmdList = null;
            m_UploadCmdList = null;
            m_DownloadCmdList = null;
            m_ConnectCmdList = null;

            m_ExtensionVarHash = null;
        }

        /**
         * Standard write from GUI - so this is the only place for checking ranges (but here only validation)
         */
        public override bool WriteGUIValue(CWBaseDefinitions.DATASET enDataSet, int ObjectId, Object Value)
        {
            // Checks writes to the validation variable against the range file and records the
            // outcome in the last-fail variable as name followed by :+ or :-. Writes to device
            // variables are also marked as user changes. Every write is then passed to the base.
            // Any exception makes the method return false.
            bool retvalue = false;

            try
            {
                this.Tracer.TraceIn();

                if (ObjectId == m_ValidationVariable)
                {
                    CWGenericDataType pMessageData = GetObject(DATASET.DATASET_OFFLINE, m_LastValidationFailVariable);
                    if (pMessageData != null)
                    {
                        string variablename = "";
                        // The written value is split with ToolFunctions.NextString: text up to the
                        // colon is skipped, then name=value up to the first pipe, then name=value
                        // pairs for the checks. Example: "X:Speed=5|Min=0|Max=9" checks Speed with
                        // value 5 and checks Min=0, Max=9.
                        string vardata = Value.ToString();
                        string fieldvalue = "";
                        ToolFunctions.NextString(ref vardata, ":");
                        fieldvalue = ToolFunctions.NextString(ref vardata, "|");
                        variablename = ToolFunctions.NextString(ref fieldvalue, "=");
                        // Check range
                        if (m_Validator != null)
                        {
                            int variableid = 0;
                            Object valueobj;
                            string checkname = "";
                            Hashtable checkvalues = new Hashtable();
                            bool setvalue = false;

                            // Collects the remaining name=value pairs. A repeated check name makes
                            // Hashtable.Add throw, and the whole write then returns false.
                            while (vardata != "")
                            {
                                checkname = ToolFunctions.NextString(ref vardata, "=");
                                checkvalues.Add(checkname, ToolFunctions.NextString(ref vardata, "|"));
                            }

                            variableid = this.GetIdByName(DATASET.DATASET_OFFLINE, variablename);
                            // An id of 0 or below is treated as unknown, and the request fails
                            // with :-.
                            if (variableid > 0)
                            {
                                CWGenericDataType pDataObj = this.GetObject(DATASET.DATASET_OFFLINE, this.GetIdByName(DATASET.DATASET_OFFLINE, variablename));
                                valueobj = fieldvalue;
                                // Validating value
                                if (!m_Validator.ValidateValue(variableid, ref valueobj, ref setvalue, true, checkvalues))
                                {
                                    // Only reset correction variable
                                    if (setvalue)
                                    {
                                        // for validation of strings with 0-lengths
                                        if (pDataObj.DataType == CWBaseDefinitions.DATATYPES.CW_PARAM_INT)  // changed 150112
                                        {
                                            // A corrected value for an integer variable is
                                            // converted to int before it is sent back.
                                            valueobj = System.Convert.ToInt32(valueobj);
                                        }

                                        // Writes an UPDATE text carrying the corrected value back
                                        // into the validation variable for the GUI to apply.
                                        GetObject(DATASET.DATASET_OFFLINE, ObjectId).Value = "UPDATE:" + variablename + "=" + valueobj.ToString();
                                    }
                                    pMessageData.Value = variablename + ":-";
                                }
                                // Value is correct and no correction is made
                                else
                                {
                                    // A valid but empty integer field is reported back as UPDATE
                                    // with 0.
                                    pMessageData.Value = variablename + ":+";
                                    if (pDataObj.DataType == CWBaseDefinitions.DATATYPES.CW_PARAM_INT &&
                                        fieldvalue == "")
                                    {
                                        GetObject(DATASET.DATASET_OFFLINE, ObjectId).Value = "UPDATE:" + variablename + "=0";
                                    }
                                }
                            }
                            else
                            {
                                pMessageData.Value = variablename + ":-";
                            }
                        }
                        else
                        {
                            // Without a range validator, every request passes.
                            pMessageData.Value = variablename + ":+";
                        }
                    }
                }
                // Runs for any variable, not only the validation one, and before the base write.
                if (m_DeviceVariableList.ContainsKey(ObjectId))
                {
                    GetObject(enDataSet, ObjectId).Status = CWBaseDefinitions.OBJECT_STATUS.OBJECT_STATUS_VALUE_CHANGED_BY_USER;
                }

                retvalue = base.WriteGUIValue(enDataSet, ObjectId, Value);

                this.Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.BO, ex);
                retvalue = false;
            }
            return retvalue;
        }

        /// <summary>
        /// Before the base import, the FDT tag and slave address are read from the import XML into
        /// their extension variables. Missing nodes leave those variables unchanged.
        /// </summary>
        public override bool ImportVariables(XmlSeeker xmlSeeker, EXPORT exportMode)
        {
            XmlNode node = null;

            // Set FDT Tag
            if (m_ExtensionVarHash.ContainsKey(enumExtensionVariable.FdtTagName))
            {
                node = xmlSeeker.SelectSingleNode("//x:FDT/x:DtmDevice/@fdt:tag");
                if (node != null)
                {
                    this.WriteValue(DATASET.DATASET_OFFLINE, (int)m_ExtensionVarHash[enumExtensionVariable.FdtTagName], node.InnerText);
                }
            }
            // Set slave Address
            if (m_ExtensionVarHash.ContainsKey(enumExtensionVariable.SlaveAddress))
            {
                node = xmlSeeker.SelectSingleNode("//x:FDT/x:DtmDevice/x:BusInformation/x:SlaveAddress/@slaveAddress");
                if (node != null)
                {
                    // Parsed as decimal. A non-numeric text throws FormatException. In the default
                    // unchecked context, a value above 255 keeps only its low byte, for example
                    // 300 becomes 44.
                    byte bc = (byte)Convert.ToInt16(node.InnerXml.Trim(), 10);
                    this.WriteValue(DATASET.DATASET_OFFLINE, (int)m_ExtensionVarHash[enumExtensionVariable.SlaveAddress], bc);
                }
            }
            return base.ImportVariables(xmlSeeker, exportMode);
        }

        /// <summary>
        /// This function is invoked if the blocked status changes
        /// </summary>
        public virtual void OnTransactionBlockStateChange(CWGenericBase.TransactionBlock TBlock, TBLOCK_STATE blockState)
        {
            // Only service transactions affect the cyclic readers.
            if (TBlock.Type == CWBaseDefinitions.TRANSACTION_TYPE.TTYPE_SRV)
            {
                switch (blockState)
                {
                    // Completion, timeout and abort call Download(false) on every cyclic reader.
                    case CWBaseDefinitions.TBLOCK_STATE.TBLOCK_RESPOND_COMPLETE:
                    case CWBaseDefinitions.TBLOCK_STATE.TBLOCK_TIMEOUT:
                    case CWBaseDefinitions.TBLOCK_STATE.TBLOCK_ABORT:
                        {
                            // The list is walked without taking the lock used by
                            // AddCyclicDataReader and RemoveCyclicDataReader.
                            foreach (CyclicCmdReader reader in m_CyclicDataReaderList)
                            {
                                reader.Download(false);
                            }
                            break;
                        }
                    case CWBaseDefinitions.TBLOCK_STATE.TBLOCK_ACTIVE:
                        {
                            break;
                        }
                    case CWBaseDefinitions.TBLOCK_STATE.TBLOCK_PAUSE:
                        {
                            break;
                        }
                    // A running block calls Download(true) on every cyclic reader.
                    case CWBaseDefinitions.TBLOCK_STATE.TBLOCK_RUNNING:
                        {
                            foreach (CyclicCmdReader reader in m_CyclicDataReaderList)
                            {
                                reader.Download(true);
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Empty hook for subclasses to handle transaction responses.
        /// </summary>
        public virtual void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
        }

        /// <summary>
        /// Attached only to the variable registered as SlaveAddress. It pushes the new byte to the
        /// communication module and the DTM address, then reports a parameter change.
        /// </summary>
        private void OnSlaveAddressChanged(CWGenericDataType Changed)
        {
            try
            {
                this.Tracer.TraceIn();

                this.CommModule.BusAddress = Changed.Byte;
                this.DTMModule.Parameter.SetAddress(Convert.ToString(Changed.Byte).PadLeft(1, '0'));
                this.DTMModule.OnParameterChanged(true);

                this.Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.BO, ex);
            }
        }

        /// <summary>
        /// Attached only to the variable registered as FdtTagName. It copies the string into the
        /// DTM tag and reports a parameter change.
        /// </summary>
        private void OnFdtTagChanged(CWGenericDataType Changed)
        {
            try
            {
                this.Tracer.TraceIn();

                this.DTMModule.Parameter.Tag = Changed.String;
                this.DTMModule.OnParameterChanged(true);

                this.Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.BO, ex);
            }
        }
        #endregion /** Standard interface implementation of correlated interfaces */
    }
}
