/*
 * Adapts the framework's device communication to this device. The constructor marks the connection
 * as direct. GetCommunicationHelpers builds the XML converter and the connect validator from the
 * business object's device descriptor, then subscribes to the validator's completion event. After
 * a successful validation, the validator's parameter list is stored in a type-dataset object. A
 * download first notifies the business object and then lets the base class fill the transaction
 * queue.
 */
using System.Runtime.InteropServices;
using CWGenericBase;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.Communication;
using SELBERO.PROTOCOL.VDM2000IP.Cmds;
using SELBERO.PROTOCOL.VDM2000IP.Communication;
using SELBERO.PF.VDM2000.DeviceDescription;

namespace SELBERO.PF.VDM2000.Dtm
{
	[ComVisible(false)]
	public class DtmComm : SELBERO.DTM.Communication.DeviceComm
	{
		public DtmComm()
		{
			// This is a device which communates only to the device and not via datalayer
			Configuration.DirectConnect = true;
		}

    protected override void GetCommunicationHelpers( out CWBaseXMLConverter xmlconverter, out SELBERO.DTM.Communication.ConnectValidator connectvalidator)
    {
      // Both casts throw InvalidCastException if the business object or its descriptor is of
      // another type.
      VDM2000DeviceDescriptor devdesc = (VDM2000DeviceDescriptor) ((DtmBo) BOModule).DeviceDescriptor;
      xmlconverter = new VDM2000IPXmlConverter( devdesc.CommMode, devdesc.CommPasswordMode);
      connectvalidator = new VDM2000IPConnectValidator( DTMModule, devdesc.DeviceId, devdesc.DeviceFamily, devdesc.ProtocolName);
      
      // The handler is attached to each new validator built here, so the result of every connect
      // validation reaches ConnectValidator_ValidateFinished.
      connectvalidator.ValidateFinished += new DelegateValidateFinished( ConnectValidator_ValidateFinished);
    }

    void ConnectValidator_ValidateFinished( object source, bool success)
    {
      if ( success)
      {
        // Save all known and supported commands in parameter list
        VDM2000IPConnectValidator validator = source as VDM2000IPConnectValidator;
        if ( validator != null)
        {
          // Reached only when validation succeeded and the source is a VDM2000IPConnectValidator;
          // a failed validation or another source leaves the stored value unchanged.
          CWGenericDataType typeobj = BOModule.GetObject( CWBaseDefinitions.DATASET.TYPE, 12);
          typeobj.Value = validator.ParameterList;
        }
      }
    }

    protected override void GetDownloadTransactions( ref TransactionQueue TDownload, ref ITransactionCallback TCallback)
    {
      ((DtmBo) BOModule).StartDownload();
      // StartDownload runs before the base class builds the download queue, so the business object
      // is prepared first.
      base.GetDownloadTransactions( ref TDownload, ref TCallback);
    }
	}
}
