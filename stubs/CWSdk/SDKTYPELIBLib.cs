// Stand-in for the third-party DTM SDK (compile surface taken from the project's call sites;
// bodies are filled in with real behaviour as the jobs need it).

namespace SDKTYPELIBLib {
  public enum enumSDKAccessType { MONITOR, READ, ReadWrite, SDKACCESS_READ, SDKATRead, SDKAccess_Read, SDKLocalAccess, SDK_READ, SKAT_READ_ONLY, SKAT_READ_WRITE, Write, enSDKSystemValueAccess, enSDKValueAccess, enumSDKAccessTypeNone, enumSDKAccessTypeRead, enumSDKAccessTypeSingleObserver, enumSDKWrite, enumSDKWriteRequest, sdkAccess_REQUEST, sdkCommandSet }
  public enum enumSDKStdAttributeObserver { SAO_VALUE, SDKOBSERVE_VALUE, SDKOnChange, SDKValue, VALUE, enSDKStdAttrObserverValue, enumSDKObserver_Value_Modified, enumSDKStdAttributeObserverActual, enumSDKStdAttributeObserverValue, enumSDKStdAttributeObserverValueValid, sdkHandlingData, sdkValueData, standard_ModuleUnit, standard_StatusToBeWritten, standard_Validity, standard_Value, standard_Wording }
  public enum enumSDKConnectionState { SKC_CONNECTED }
  public enum enumSDKObserverStatusType { SDKObserver_StatusToBeWritten_Colored }
  public enum enumSDKAsyncStatus { ACTIVE }
  public interface ISDKAsyncStatus {
    object WorkerData { get; set; } object Result { get; set; } object OwnerData { get; set; }
    string ErrorInformation { get; set; } enumSDKAsyncStatus Status { get; set; }
  }
}
