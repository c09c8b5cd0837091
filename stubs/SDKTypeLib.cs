// Stand-in for the COM type library SDKTYPELIBLib: the data-access API through which the DTM's WinForms user
// interface reads and writes the DTM's variables (object ids, attribute observers with callbacks, menu
// processing, module lifetime). Interfaces and enums only; XPComponent.XPCustomManager implements them.
using System.Runtime.InteropServices;

namespace SDKTYPELIBLib
{
    public enum enumSDKAccessType
    {
        sdkOffAccess = 0, OfflineDevice = sdkOffAccess,     // the DTM's (offline) dataset
        sdkOnlAccess = 1, OnlineDevice = sdkOnlAccess,      // the device's (online) dataset
    }

    public enum enumSDKAsyncStatus
    {
        enSDKAsyncCreated = 0,
    }

    public enum enumSDKConnectionState
    {
        // not connected; a connected state is any other value
        enSDKConnectionUni = 0, Offline = enSDKConnectionUni, NonConnected = enSDKConnectionUni,
    }

    public enum enumSDKObserverStatusType
    {
        // modified (has to be written); not modified is any other value
        statusC = 1,
    }

    public enum enumSDKQueryDisconnectResult
    {
        enSDKQueryDisconnectOk = 0,
    }

    public enum enumSDKStdAttributeObserver
    {
        attSDKValueObserver = 1,
        attSDKHandlingObserver = 2,
        attSDKVisibilityObserver = 3,
        attSDKUnitObserver = 4,
        attSDKStatusObserver = 5,
        attSDKValidValueObserver = 6,
    }

    /// <summary>Status of an asynchronous menu operation (implemented by the caller).</summary>
    [ComVisible(true)]
    public interface ISDKAsyncStatus
    {
        object WorkerData { get; set; }
        object Result { get; set; }
        object OwnerData { get; set; }
        string ErrorInformation { get; set; }
        enumSDKAsyncStatus Status { get; set; }
    }

    [ComVisible(true)]
    public interface ISDKDDInformation
    {
        string DataPath { get; }
    }

    /// <summary>Opaque handle of a variable or menu.</summary>
    [ComVisible(true)]
    public interface ISDKDDObjectID
    {
    }

    [ComVisible(true)]
    public interface ISDKDDProcessing
    {
        void StartMenu(ISDKDDObjectID menu, ISDKAsyncStatus status);
        void EnterMenuObject(ISDKDDObjectID menu, ISDKDDObjectID obj, ISDKAsyncStatus status);
        void ExecuteMenuObject(ISDKDDObjectID menu, ISDKDDObjectID obj, object value, ISDKAsyncStatus status);
        void ExitMenuObject(ISDKDDObjectID menu, ISDKDDObjectID obj, ISDKAsyncStatus status);
        void ExitMenu(ISDKDDObjectID menu, ISDKAsyncStatus status);
    }

    [ComVisible(true)]
    public interface ISDKLabelModuleCB
    {
    }

    [ComVisible(true)]
    public interface ISDKManager
    {
        ISDKDDProcessing DDProcessing { get; }
        ISDKDDInformation DDInformation { get; }
        ISDKDDObjectID GetObjectID(enumSDKAccessType accessType, string name);
        ISDKObjectObserver GetObjectObserver(ISDKDDObjectID objectId);
        void DestroyModule(string moduleId);
    }

    /// <summary>Implemented by a user interface module.</summary>
    [ComVisible(true)]
    public interface ISDKModule
    {
        void Initialize(string moduleID, int lFunctionId, string bstrInitialization, ISDKManager pSDKManager);
        enumSDKQueryDisconnectResult QueryDisconnect();
        void Disconnect();
        void OnConnectionStatusChange(string BusID, enumSDKConnectionState iStatus);
        void OnLanguageIDChange(string langid);
        enumSDKQueryDisconnectResult QueryDestroyModule(string moduleID);
        void LockGUI();
        void UnlockGUI();
    }

    [ComVisible(true)]
    public interface ISDKObjectObserver
    {
        ISDKObserver GetStdAttributeObserver(enumSDKStdAttributeObserver attribute);
    }

    [ComVisible(true)]
    public interface ISDKObserver
    {
        int Attach(int cookie, ISDKObserverCallback callback);
        void Detach(int hdl);
        void Enable(int hdl);
        void Disable(int hdl);
    }

    /// <summary>Implemented by the caller: Update(cookie given in Attach, current value).</summary>
    [ComVisible(true)]
    public interface ISDKObserverCallback
    {
        void Update(int hObserver, object value);
    }

    [ComVisible(true)]
    public interface ISDKUserInteraction
    {
        void ErrorMessage(string moduleId, string text);
    }
}
