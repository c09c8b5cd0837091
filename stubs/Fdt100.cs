// Stand-in for the FDT 1.2 interop interfaces (namespace Jigfdt.Fdt100): the interfaces between an FDT frame
// and a DTM that the project implements or calls, plus the members the frame calls to drive the DTM.
// Interfaces only; FDT 1.2 style (XML documents as strings, invoke ids as strings, bool results).
// Referenced by the project with Aliases="global,IDTMFDT100".
using System.Runtime.InteropServices;

namespace Jigfdt.Fdt100
{
    /// <summary>The frame's container object given to the DTM (the DTM casts it to the event interfaces below).</summary>
    [ComVisible(true)]
    public interface IFdtContainer
    {
    }

    /// <summary>The DTM's main interface, called by the frame.</summary>
    [ComVisible(true)]
    public interface IDtm
    {
        bool InitNew(string deviceType);
        string GetFunctions(string operationState);
        bool InvokeFunctionRequest(string invokeId, string functionCall);
        bool SetLanguage(int languageId);
        bool PrivateDialogEnabled(bool enabled);
        bool SetCommunication(IFdtCommunication communication);
        bool PrepareToReleaseCommunication();
        bool ReleaseCommunication();
        bool PrepareToRelease();
    }

    [ComVisible(true)]
    public interface IDtm2
    {
        bool Environment2(string systemTag, IFdtContainer container, string frameInfo);
        bool SetSystemGuiLabel(string systemGuiLabel);
    }

    [ComVisible(true)]
    public interface IDtmInformation
    {
        string GetInformation(string requestedInformation);
    }

    [ComVisible(true)]
    public interface IDtmInformation2
    {
        string GetDeviceIdentificationInformation(string request, string protocolId);
    }

    [ComVisible(true)]
    public interface IDtmParameter
    {
        string GetParameters(string parameterPath);
        bool SetParameters(string parameterPath, string xmlDocument);
    }

    [ComVisible(true)]
    public interface IDtmDocumentation
    {
        string GetDocumentation(string functionCall);
    }

    [ComVisible(true)]
    public interface IDtmOnlineParameter
    {
        bool UploadRequest(string invokeId, string parameterPath);
        bool DownloadRequest(string invokeId, string parameterPath);
    }

    /// <summary>Stand-in for the COM persistence the frame uses to save and load a DTM instance.</summary>
    [ComVisible(true)]
    public interface IDtmPersistence
    {
        string Save();
        bool Load(string xml);
    }

    /// <summary>Going online: connects the device through the channel set by SetCommunication (IDtm.PrepareToReleaseCommunication disconnects).</summary>
    [ComVisible(true)]
    public interface IDtmOnline
    {
        bool GoOnline();
    }

    [ComVisible(true)]
    public interface IDtmActiveXInformation
    {
        string GetActiveXProgId(string functionCall);
    }

    /// <summary>Implemented by a DTM user interface control hosted by the frame.</summary>
    [ComVisible(true)]
    public interface IDtmActiveXControl
    {
        bool Init(string invokeId, string functionCall, IDtm dtm);
        bool PrepareToRelease();
    }

    [ComVisible(true)]
    public interface IDtmSingleInstanceDataAccess
    {
        string GetItemList();
        string Read(string itemSelectionList);
        string Write(string itemList);
    }

    [ComVisible(true)]
    public interface IDtmSingleDeviceDataAccess
    {
        bool CancelRequest(string invokeId);
        void ItemListRequest(string invokeId);
        void ReadRequest(string invokeId, string itemSelectionList);
        void WriteRequest(string invokeId, string itemList);
    }

    /// <summary>Frame side: answers of IDtmSingleDeviceDataAccess.</summary>
    [ComVisible(true)]
    public interface IDtmSingleDeviceDataAccessEvents
    {
        void OnItemListResponse(string invokeId, string itemList);
        void OnReadResponse(string invokeId, string itemList);
        void OnWriteResponse(string invokeId, string itemList);
    }

    /// <summary>Frame side: what the DTM reports to the frame.</summary>
    [ComVisible(true)]
    public interface IDtmEvents
    {
        void OnErrorMessage(string systemTag, string errorMessage);
        void OnProgress(string systemTag, string title, short percent, bool show);
        void OnPrint(string systemTag, string functionCall);
        void OnInvokedFunctionFinished(string systemTag, string invokeId, bool success);
        void OnPreparedToRelease(string systemTag);
        void OnPreparedToReleaseCommunication(string systemTag);
        void OnOnlineStateChanged(string systemTag, bool online);
        void OnUploadFinished(string systemTag, bool success);
        void OnDownloadFinished(string systemTag, bool success);
        void OnParameterChanged(string systemTag, string parameterXml);
    }

    /// <summary>Frame side: opens a DTM user interface (function call) in a frame window.</summary>
    [ComVisible(true)]
    public interface IFdtActiveX
    {
        bool OpenActiveXControlRequest(string systemTag, string functionCall);
    }

    /// <summary>Frame side: opens a DTM user interface (function call) as a modal dialog.</summary>
    [ComVisible(true)]
    public interface IFdtActiveX2
    {
        bool OpenDialogActiveXControlRequest(string systemTag, string functionCall);
    }

    /// <summary>
    /// A communication channel. Each request is answered exactly once, asynchronously, on the
    /// IFdtCommunicationEvents given at connect (keyed by the communicationReference of the connect answer).
    /// </summary>
    [ComVisible(true)]
    public interface IFdtCommunication
    {
        bool ConnectRequest(IFdtCommunicationEvents callback, string invokeId, string protocolId, string fdtXml);
        bool DisconnectRequest(string invokeId, string fdtXml);
        bool TransactionRequest(string invokeId, string fdtXml);
        string GetSupportedProtocols();
    }

    [ComVisible(true)]
    public interface IFdtCommunicationEvents
    {
        void OnConnectResponse(string invokeId, string response);
        void OnDisconnectResponse(string invokeId, string response);
        void OnTransactionResponse(string invokeId, string response);
        void OnAbort(string communicationReference);
    }
}
