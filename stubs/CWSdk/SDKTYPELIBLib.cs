// Stands in for the type library SDKTYPELIBLib of the third-party DTM SDK: the enums and the status
// interface the project and the SDK's component manager use. Names the callers spell differently for
// one meaning share one value.

namespace SDKTYPELIBLib {
  // -1 (cast) means "take the access type of the container"; see SELBERO.BaseUI.General.CToolFunctions.
  public enum enumSDKAccessType {
    enumSDKAccessTypeNone = 0,
    READ = 1, SDKACCESS_READ = 1, SDKATRead = 1, SDKAccess_Read = 1, SDK_READ = 1, SKAT_READ_ONLY = 1, enumSDKAccessTypeRead = 1, MONITOR = 1,
    ReadWrite = 2, SKAT_READ_WRITE = 2, Write = 2, enumSDKWrite = 2, enumSDKWriteRequest = 2, sdkAccess_REQUEST = 2, enSDKValueAccess = 2,
    enSDKSystemValueAccess = 3, SDKLocalAccess = 4, enumSDKAccessTypeSingleObserver = 5, sdkCommandSet = 6
  }
  // What an observer asks for and what OnUpdate reports: the value, its validity (bool), its handling
  // (boxed int, 1 = read-only, 2 = invisible), its unit (string), whether it waits to be written
  // (enumSDKObserverStatusType) and its wording (string).
  public enum enumSDKStdAttributeObserver {
    standard_Value = 0, SAO_VALUE = 0, SDKOBSERVE_VALUE = 0, SDKOnChange = 0, SDKValue = 0, VALUE = 0, enSDKStdAttrObserverValue = 0,
    enumSDKObserver_Value_Modified = 0, enumSDKStdAttributeObserverActual = 0, enumSDKStdAttributeObserverValue = 0, sdkValueData = 0,
    standard_Validity = 1, enumSDKStdAttributeObserverValueValid = 1,
    sdkHandlingData = 2,
    standard_ModuleUnit = 3,
    standard_StatusToBeWritten = 4,
    standard_Wording = 5
  }
  public enum enumSDKConnectionState { SKC_CONNECTED }
  public enum enumSDKObserverStatusType { SDKObserver_StatusNone = 0, SDKObserver_StatusToBeWritten_Colored = 1 }
  public enum enumSDKAsyncStatus { ACTIVE }
  public interface ISDKAsyncStatus {
    object WorkerData { get; set; } object Result { get; set; } object OwnerData { get; set; }
    string ErrorInformation { get; set; } enumSDKAsyncStatus Status { get; set; }
  }
}
