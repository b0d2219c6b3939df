// Stand-in for the FDT 1.2 interop assembly (namespace Jigfdt.Fdt100): interfaces only,
// with the members that the DTMs and the frame stand-in call. Answers and requests are FDT XML strings.
namespace Jigfdt.Fdt100
{
    /// <summary>The frame's container object, handed to a DTM with IDtm.Environment / IDtm2.Environment2.
    /// The frame's container also implements IDtmEvents, through which the DTM reports back.</summary>
    public interface IFdtContainer
    {
    }

    /// <summary>Events a DTM raises towards its frame (the container given in Environment).</summary>
    public interface IDtmEvents
    {
        bool OnErrorMessage(string systemTag, string errorMessage);
        bool OnInvokedFunctionFinished(string systemTag, string invokeId, bool result);
        bool OnParameterChanged(string systemTag, string parameter);
        bool OnUploadFinished(string systemTag, string invokeId, bool result);
        bool OnDownloadFinished(string systemTag, string invokeId, bool result);
        /// <summary>The DTM is connected to its device (validated) or no longer.</summary>
        bool OnOnlineStateChanged(string systemTag, bool onlineState);
    }

    /// <summary>Answers of a channel to the DTM that connected through it.</summary>
    public interface IFdtCommunicationEvents
    {
        void OnConnectResponse(string invokeId, string response);
        void OnDisconnectResponse(string invokeId, string response);
        void OnTransactionResponse(string invokeId, string response);
        void OnAbort(string communicationReference);
    }

    /// <summary>A communication channel: requests of a device DTM; answers come through IFdtCommunicationEvents.</summary>
    public interface IFdtCommunication
    {
        bool ConnectRequest(IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame);
        bool DisconnectRequest(string communicationReference, string invokeId);
        bool TransactionRequest(string communicationReference, string invokeId, string xmlDocument);
    }

    /// <summary>A channel of a communication DTM.</summary>
    public interface IFdtChannel
    {
        string GetChannelPath();
    }

    public interface IDtmChannel
    {
        IFdtChannel[] GetChannels();
    }

    public interface IDtm
    {
        bool Environment(string systemTag, IFdtContainer container);
        bool InitNew(string deviceType);
        bool SetLanguage(int languageId);
        string GetFunctions(string operationState);
        bool InvokeFunctionRequest(string invokeId, string functionCall);
        bool SetCommunication(IFdtCommunication communication);
        bool PrepareToRelease();
    }

    public interface IDtm2
    {
        bool Environment2(string systemTag, IFdtContainer container, string frameInfo);
        bool SetSystemGuiLabel(string systemGuiLabel);
    }

    /// <summary>Online parameters of a device DTM: upload from / download to the device; the end comes as
    /// IDtmEvents.OnUploadFinished / OnDownloadFinished.</summary>
    public interface IDtmOnlineParameter
    {
        bool UploadRequest(string invokeId, string parameterPath);
        bool DownloadRequest(string invokeId, string parameterPath);
    }

    /// <summary>The frame's connect and disconnect commands for a device DTM joined to a channel; the DTM
    /// reports the result as IDtmEvents.OnOnlineStateChanged.</summary>
    public interface IDtmOnlineConnection
    {
        bool ConnectRequest(string invokeId);
        bool DisconnectRequest(string invokeId);
    }

    public interface IDtmInformation
    {
        string GetInformation(string request);
    }

    public interface IDtmInformation2
    {
        string GetDeviceIdentificationInformation(string request, string protocolId);
    }

    public interface IDtmParameter
    {
        string GetParameters(string parameterPath);
        bool SetParameters(string parameterPath, string xmlDocument);
    }

    public interface IDtmDocumentation
    {
        string GetDocumentation(string functionCall);
    }

    /// <summary>Persistent data of a DTM instance (a project's saved state).</summary>
    public interface IPersistXML
    {
        bool Load(string xmlDocument);
        string Save();
    }

    /// <summary>Which control a function with a user interface opens.</summary>
    public interface IDtmActiveXInformation
    {
        string GetActiveXProgId(string functionCall);
    }

    /// <summary>A DTM's user interface control; the frame creates it by ProgId and initialises it with its DTM.
    /// The frame's Apply and Cancel take or drop the values entered in it.</summary>
    public interface IDtmActiveXControl
    {
        bool Init(IDtm dtm, string functionCall);
        bool PrepareToRelease();
        bool ApplyChanges();
        void CancelChanges();
    }
}
