using System;
using System.Runtime.InteropServices;
using CWGenericBase;
using CWBaseDefinitions;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DeviceDescription;
using SELBERO.DTM.Printing;
using SELBERO.PF.VDM2000IP.Communication;
using SELBERO.PF.VDM2000IP.General;

namespace SELBERO.PF.VDM2000IP.Dtm
{
    /// <summary>
    /// Business object of the communication DTM: the tag and the choice of the scanner's address
    /// (manual octets or a device found by the UPnP search), numbered as in VAR.
    /// </summary>
    [ComVisible(false)]
    public class DtmBo : BaseBo
    {
        private UPnpFinder m_UpnpFinder;
        /// <summary>
        /// Address that was told to show its locator indication; "" when none.
        /// </summary>
        private string m_LocatorAddress = "";

        public DtmBo(string datapath)
            : base(datapath)
        {
        }

        protected override string GetVariableName(int var)
        {
            return ((VAR)var).ToString();
        }

        protected override void OnInitializeDataset(DeviceDescriptor devdesc)
        {
            SetValidationVariables((int)VAR.VarValidateVariable, (int)VAR.VarLastValidationFailVariable);
            AddObjectInt((int)VAR.VarValidateVariable, "", "", PERSISTENT.NOT_PERSISTENT, true, null, false);
            AddObjectInt((int)VAR.VarLastValidationFailVariable, "", "", PERSISTENT.NOT_PERSISTENT, true, null, false);
            AddObjectInt((int)VAR.VarDeviceName, devdesc.DeviceName, "", PERSISTENT.NOT_PERSISTENT, true, null, enumReadOnlyHandling.ReadOnly, false);
            AddObjectInt((int)VAR.VarDevicePicture, devdesc.DevicePicture, "", PERSISTENT.NOT_PERSISTENT, true, null, enumReadOnlyHandling.ReadOnly, false);
            AddObjectInt((int)VAR.VarDtmVersion, DtmConsts.CDEV_VERSION, "", PERSISTENT.NOT_PERSISTENT, true, null, enumReadOnlyHandling.ReadOnly, false);
            AddObjectInt((int)VAR.VarDtmBuildDate, DtmConsts.CDEV_DATE.ToShortDateString(), "", PERSISTENT.NOT_PERSISTENT, true, null, enumReadOnlyHandling.ReadOnly, false);
            AddObjectInt((int)VAR.ButtonDefault, 0, "", PERSISTENT.NOT_PERSISTENT, true, null, false);

            AddObjectInt((int)VAR.VarTag, "", "", PERSISTENT.PERSISTENT, true, null, enumReadOnlyHandling.ReadWrite, true, false, null, enumExtensionVariable.FdtTagName);

            // The address the channel connects to comes from these; a change also moves the locator indication.
            AddObjectInt((int)VAR.VarAddressMode, 0, "", PERSISTENT.PERSISTENT, true, OnAddressChanged, true);
            AddObjectInt((int)VAR.VarIPAddress1, 0, "", PERSISTENT.PERSISTENT, true, OnAddressChanged, true);
            AddObjectInt((int)VAR.VarIPAddress2, 0, "", PERSISTENT.PERSISTENT, true, OnAddressChanged, true);
            AddObjectInt((int)VAR.VarIPAddress3, 0, "", PERSISTENT.PERSISTENT, true, OnAddressChanged, true);
            AddObjectInt((int)VAR.VarIPAddress4, 0, "", PERSISTENT.PERSISTENT, true, OnAddressChanged, true);
            AddObjectInt((int)VAR.VarDetectedAddress, "", "", PERSISTENT.PERSISTENT, true, OnAddressChanged, true);
            AddObjectInt((int)VAR.VarDetectedAddressList, "", "", PERSISTENT.PERSISTENT, true, null, true);
            AddObjectInt((int)VAR.VarDetectedAddressListSelected, "", "", PERSISTENT.NOT_PERSISTENT, true, null, false);
            AddObjectInt((int)VAR.ButtonIPAddressSearch, 0, "", PERSISTENT.NOT_PERSISTENT, true, null, false);
            // 0 while a search runs, 10 when it found devices, 1 when it found none; no search yet: invalid.
            AddObjectInt((int)VAR.VarUPnpState, 1, "", PERSISTENT.NOT_PERSISTENT, false, null, false);
            AddObjectInt((int)VAR.VarLocatorIndication, 0, "", PERSISTENT.NOT_PERSISTENT, true, OnAddressChanged, false);

            PrintRootMenu menu = new PrintRootMenu(Tracer, VAR.MenuConfiguration.ToString());
            menu.AddSubNode(new PrintVariable(Tracer, VAR.VarTag.ToString(), "", false, null));
            menu.AddSubNode(new PrintVariable(Tracer, VAR.VarAddressMode.ToString(), "", false, null));
            menu.AddSubNode(new PrintVariable(Tracer, VAR.VarIPAddress1.ToString(), "", false, null));
            menu.AddSubNode(new PrintVariable(Tracer, VAR.VarIPAddress2.ToString(), "", false, null));
            menu.AddSubNode(new PrintVariable(Tracer, VAR.VarIPAddress3.ToString(), "", false, null));
            menu.AddSubNode(new PrintVariable(Tracer, VAR.VarIPAddress4.ToString(), "", false, null));
            menu.AddSubNode(new PrintVariable(Tracer, VAR.VarDetectedAddress.ToString(), "", false, null));
            AddPrintMenu(menu);

            m_UpnpFinder = new UPnpFinder(this);
        }

        protected override void OnRelease()
        {
            if (m_UpnpFinder != null)
            {
                m_UpnpFinder.Dispose();
                m_UpnpFinder = null;
            }
            base.OnRelease();
        }

        /// <summary>
        /// The search button starts the UPnP search; the default button resets the DTM after asking.
        /// </summary>
        public override bool WriteGUIValue(DATASET enDataSet, int ObjectId, object Value)
        {
            bool ret = base.WriteGUIValue(enDataSet, ObjectId, Value);
            switch ((VAR)ObjectId)
            {
                case VAR.ButtonIPAddressSearch:
                    m_UpnpFinder.TriggerSearch();
                    break;
                case VAR.ButtonDefault:
                    ResetAllValuesToDefault(GeneralConsts.CMSG_RESETDTMTODEFAULTS);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// The scanner's address as the GUI chose it: the four octets in manual mode (0), the
        /// detected address in automatic mode (1).
        /// </summary>
        internal string SelectedAddress
        {
            get
            {
                if (GetObject(DATASET.APPLI, (int)VAR.VarAddressMode).Int == 0)
                {
                    return GetObject(DATASET.APPLI, (int)VAR.VarIPAddress1).Int + "." + GetObject(DATASET.APPLI, (int)VAR.VarIPAddress2).Int + "."
                         + GetObject(DATASET.APPLI, (int)VAR.VarIPAddress3).Int + "." + GetObject(DATASET.APPLI, (int)VAR.VarIPAddress4).Int;
                }
                return GetObject(DATASET.APPLI, (int)VAR.VarDetectedAddress).String;
            }
        }

        private void OnAddressChanged(CWGenericDataType Changed)
        {
            UpdateLocatorIndication();
        }

        /// <summary>
        /// While "show locator indication" is checked, the selected scanner shows it; a scanner no
        /// longer selected (or the check box cleared) is told to stop.
        /// </summary>
        public void UpdateLocatorIndication()
        {
            string address = GetObject(DATASET.APPLI, (int)VAR.VarLocatorIndication).Int != 0 ? SelectedAddress : "";
            if (address == m_LocatorAddress)
                return;
            if (m_LocatorAddress != "")
                HTTPCommunication.HttpRead(m_LocatorAddress, "cmd/set_parameter?locator_indication=off", null, "", Tracer, null, "", "");
            if (address != "")
                HTTPCommunication.HttpRead(address, "cmd/set_parameter?locator_indication=on", null, "", Tracer, null, "", "");
            m_LocatorAddress = address;
        }
    }
}
