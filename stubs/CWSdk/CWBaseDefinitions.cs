// Stands in for the enums of namespace CWBaseDefinitions of the third-party DTM SDK (the project's
// call sites name the members). The files spell one meaning under several names; names of one
// meaning share one value (an enum member set equal to another), and every switch in the project
// keeps distinct labels. Other CWBaseDefinitions classes (FunctionInfo, DeviceTypeInfo, ...) are in
// CWBaseDTM.cs.
using System;

namespace CWBaseDefinitions {
  public enum APPLIDS { DEVICE, ID_NEW_PARAMETER }
  public enum COMMTYPE { ETHERNET, NONE, NonCyclic }
  public enum COMMUNICATION_ERROR {
    COMMUNICATION_ERROR_UNDEFINED = 0,            // no error (BaseTransactionInfo.TRANSACTION_RESULT.TR_OK)
    COMMUNICATION_ERROR_ABORT = 1,
    COMMUNICATION_ERROR_BUSY = 2,
    COMMUNICATION_ERROR_DTMSP = 3,
    COMMUNICATION_ERROR_INVALIDCOMMREF = 4,
    COMMUNICATION_ERROR_NOCONNECTION = 5, CE_NoLink = 5,
    COMMUNICATION_ERROR_NOPARALLELSERVICES = 6,
    COMMUNICATION_ERROR_NOPENDINGREQUEST = 7,
    COMMUNICATION_ERROR_TIMEOUT = 8, CE_CommunicationTimeout = 8, COMM_ERR_TIMEOUT = 8, CONN_TIMEOUT = 8,
    COMMUNICATION_ERROR_UNKNOWNERROR = 9,
    CE_RequiredSystemResourcesNotAvailable = 10
  }
  // One data set for all names but DATASET_ONLINE (the online data set exists only when the
  // business object asks for it in SetDataSet).
  public enum DATASET {
    DATASET_OFFLINE = 0, ds_Variables = 0, DATASET_CURRENT = 0, DATASET_READ = 0, APPLI = 0, COMPACTDATASET = 0,
    CONTAINER_DATASET = 0, DEVICE = 0, INPUT_OBJ = 0, PARAMETER = 0, SSU = 0, TYPE = 0, VARIABLE_DATASET = 0, XML = 0,
    DATASET_ONLINE = 1
  }
  public enum DATATYPES { CW_PARAM_INT = 1 }     // an item whose value is not an integer has DataType 0
  public enum DTMACCESS { Both, CONTEXT, MULTIPLE }
  public enum EXPORT { Compact, XML_ONLY }
  public enum FDT_STATE {
    FDT_STATE_OFFLINE = 0,
    CREATED = 1,
    DT_INITIALIZED = 2,
    DT_ACTIVATED = 3,
    DT_DEACTIVATED = 4,
    DT_UI_OPENED = 5,
    OPENED_IDLE = 6,
    OPENED_USABLE = 7,
    OPENED_USED = 8,
    // communication set, not connected (also the state after a disconnect)
    FDT_STATE_COMMUNICATION = 9, FS_COMMUNICATIONSET = 9, DT_GATEWAY_OFFLINE = 9, CLOSED = 9,
    // connected
    FDT_STATE_COMMUNICATION_RUNNING = 10, FS_RUNNING = 10, DT_CONNECTED = 10, CONNECTED = 10,
    DT_CONNECTION_FAILED = 11
  }
  public enum FEATURE { Disable, Enable, INTERACTIVE, Invisible, VIEW }
  // 1 = read-only is what the observers receive as handling
  public enum HANDLING {
    HANDLING_READWRITE = 0, NORMAL = 0, ENABLED = 0,
    HANDLING_READ = 1, HANDLING_READONLY = 1, READONLY = 1, RO = 1,
    HANDLING_INVISIBLE = 2,
    HANDLING_UNDEF = 3
  }
  public enum LANGUAGE_ID { English = 1033 }
  public enum MSGBOXBTN { MSGBOXBTN_OK = 1, MSGBOXBTN_CANCEL = 2, MSGBOXYES = 6, MSGBOXNO = 7 }
  public enum MSGBOXBTNGROUP { MSGBOXBTNGROUP_OK_CANCEL = 1, MSGBOXYESNO = 4 }
  public enum MSGBOXTYPE { MSGBOXTYPE_QUESTION = 0x20, MSGBOXWARN = 0x30 }
  public enum OBJECT_STATUS {
    OBJECT_STATUS_VALUE_CHANGED_IN_DTM = 0, SET_BY_DTM = 0,
    OBJECT_STATUS_VALUE_CHANGED_BY_USER = 1, Modified = 1
  }
  public enum PERSISTENT { PERSISTENT = 0, NOT_PERSISTENT = 1, NON_PERSISTENT = 1, VOLATILE = 1 }
  public enum STATUS { ALL, Ready }
  public enum TBLOCK_ATTRIBUTES { TBA_NONE }
  public enum TBLOCK_STATE {
    TBLOCK_INITIALIZED = 0, TBLOCK_STATE_BEGIN = 0,
    TBLOCK_ACTIVE = 1,
    TBLOCK_RUNNING = 2,
    TBLOCK_PAUSE = 3,
    TBLOCK_TIMEOUT = 4,
    TBS_FINISHED = 5, TBLOCK_FINISHED = 5, TBLOCK_STATE_DONE = 5, TBLOCK_STATE_FINALIZED = 5, TBLOCK_RESPOND_COMPLETE = 5,
    TBS_ABORTED = 6, TBLOCK_CANCELED = 6, TBLOCK_STATE_ABORTED = 6, TBLOCK_ABORT = 6,
    TBS_ERROR = 7, TBLOCK_COMMUNICATION_ERR = 7, TBLOCK_STATE_ERROR = 7
  }
  public enum TRANSACTION_PRIORITY { TP_NORMAL }
  public enum TRANSACTION_TYPE {
    TT_STANDARD = 0, TRANSACTION_SINGLE_READ = 0, TRANS_READ = 0,
    TT_UPLOAD = 1, TRANSACTION_UPLOAD = 1, TRANS_BLOCK_READ = 1,
    TT_DOWNLOAD = 2, TRANSACTION_DOWNLOAD = 2, TRANS_BLOCK_WRITE = 2,
    TTYPE_SRV = 3
  }
}
