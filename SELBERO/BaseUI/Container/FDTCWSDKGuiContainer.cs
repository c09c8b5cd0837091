/*
 * Hosts a WinForms GUI as an SDK module. The host calls Initialize with a manager, and the
 * container then builds a UIData that owns the variable subscriptions. Items added before that are
 * queued in m_InitUIDataList under a lock and replayed into UIData once it exists. Two global
 * variables, the dataset lock state and the user level, are subscribed internally. Their callback,
 * moved onto the UI thread, combines them with the GUI lock flag to raise OnLock or OnUnlock.
 * Subclasses react through the virtual On* hooks, and QueryDisconnect/Disconnect drop the SDK
 * references again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using SDKTYPELIBLib;
using SELBERO.BaseUI.Classes;

namespace SELBERO.BaseUI.Container
{
    public class FDTCWSDKGuiContainer : FDTGuiContainerControl, ISDKModule
    {
        #region Private
        /// <summary>
        /// Names of the two global variables subscribed in Initialize; UIDatatItem_Update tells
        /// them apart by comparing item.VariableName with these constants.
        /// </summary>
        private const string CVAR_USERLEVEL = "__DDC__FDTUserLevel";
        private const string CVAR_DATASETLOCK = "__DDC__DATASETLOCKSTATE";

        private System.ComponentModel.IContainer components;

        private ISDKManager m_SDKManager;
        private ISDKDDProcessing m_SDKProcessing;
        private UIData m_UIData;

        /// <summary>
        /// Stays "en" until OnLanguageIDChange; the value current at Initialize is handed to the
        /// new UIData.
        /// </summary>
        private string m_CurrentLanguageID = "en";
        /// <summary>
        /// In OnConnectionStatusChange only this value counts as disconnected; every other state is
        /// reported as connected.
        /// </summary>
        private enumSDKConnectionState m_CurrentConnectionState = enumSDKConnectionState.enSDKConnectionUni;

        /// <summary>
        /// Set only after Initialize has finished adding items; gates OnRelease,
        /// OnConnectionStateChange and OnLangIDChange.
        /// </summary>
        private bool m_ControlInitialized;

        /// <summary>
        /// Three unlock conditions: OnUnlock fires only when the GUI flag is false, m_DataSetLock
        /// is zero and the user level is not enUserUnknown.
        /// </summary>
        private bool m_bLockGUI;
        private int m_DataSetLock;
        private enumFdtUserLevel m_FdtUserLevel;

        private string m_ModuleID;
        private int m_FunctionID;
        #endregion

        #region Constructor
        public FDTCWSDKGuiContainer()
        {
            InitializeComponent();
        }
        #endregion

        #region Destructor
        /// <summary>
        /// m_UIData is disposed only on the disposing path, but the reference is cleared on both
        /// paths.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_UIData != null) { m_UIData.Dispose(); }
            }
            m_UIData = null;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FDTCWSDKGuiContainer
            // 
            this.Name = "FDTCWSDKGuiContainer";
            this.ResumeLayout(false);
        }

        private SELBERO.Language.DianavLoc m_DianavLoc;

        /// <summary>
        /// Clears m_UIData, so AddUIDataItem starts queueing again and a later Initialize call
        /// would build a new UIData.
        /// </summary>
        private void ReleaseComponents()
        {
            if (m_UIData != null)
            {
                m_UIData.Dispose();
                m_UIData = null;
            }

            m_SDKManager = null;
            m_SDKProcessing = null;
            m_DianavLoc = null;
        }
        #endregion
        #region Method - ISDKModule
        /// <summary>
        /// Does nothing once m_UIData exists, so repeated calls are ignored. Any exception is
        /// swallowed, which leaves m_ControlInitialized false and skips OnInitialized.
        /// </summary>
        public void Initialize(string moduleID,
                               int lFunctionId,
                               string bstrInitialization,
                               SDKTYPELIBLib.ISDKManager pSDKManager)
        {
            if (this.m_UIData == null)
            {
                try
                {
                    m_SDKManager = pSDKManager;
                    m_SDKProcessing = pSDKManager.DDProcessing;
                    m_ModuleID = moduleID;
                    m_FunctionID = lFunctionId;

                    m_DianavLoc = new SELBERO.Language.DianavLoc(m_SDKManager.DDInformation.DataPath);

                    List<UIDataItem> itemCache = null;
                    // The copy, the clear and the creation of m_UIData share the lock that
                    // AddUIDataItem uses. A concurrent add either lands in the queue before the
                    // copy or sees m_UIData set and goes straight to it, so no item is lost.
                    lock (m_InitUIDataList)
                    {
                        itemCache = new List<UIDataItem>(m_InitUIDataList);
                        m_InitUIDataList.Clear();

                        m_UIData = new UIData(m_SDKManager,
                                              m_DianavLoc,
                                              m_CurrentLanguageID);
                    }
                    // Replayed outside the lock, so callbacks raised by AddItem cannot block other
                    // threads' AddUIDataItem calls.
                    foreach (UIDataItem item in itemCache)
                    {
                        m_UIData.AddItem(item);
                    }

                    // Subscribes the two global offline variables with UIDatatItem_Update as
                    // callback, so the lock state follows their values from now on.
                    m_UIData.AddItem(enumDataset.Offline, CVAR_DATASETLOCK, "GLOBAL", UIDatatItem_Update, new enumVarAttribute[1]);
                    m_UIData.AddItem(enumDataset.Offline, CVAR_USERLEVEL, "GLOBAL", UIDatatItem_Update, new enumVarAttribute[1]);

                    // Set before the hook runs, so code in OnInitialized already sees the
                    // container as initialized.
                    m_ControlInitialized = true;
                    OnInitialized();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Clears the flag before OnRelease, so the hook runs at most once per initialization. It
        /// then releases references and always reports Ok.
        /// </summary>
        public enumSDKQueryDisconnectResult QueryDisconnect()
        {
            if (m_ControlInitialized)
            {
                m_ControlInitialized = false;
                OnRelease();
            }
            ReleaseComponents();
            return enumSDKQueryDisconnectResult.enSDKQueryDisconnectOk;
        }

        /// <summary>
        /// Releases references without calling OnRelease.
        /// </summary>
        public void Disconnect()
        {
            ReleaseComponents();
        }

        /// <summary>
        /// The state is stored even before initialization, so CurrentConnectionState is correct
        /// when the subclass first reads it.
        /// </summary>
        public void OnConnectionStatusChange(string BusID, enumSDKConnectionState iStatus)
        {
            if (m_ControlInitialized)
            {
                OnConnectionStateChange(iStatus != enumSDKConnectionState.enSDKConnectionUni);
            }
            m_CurrentConnectionState = iStatus;
        }

        public void OnLanguageIDChange(string langid)
        {
            // Stored first so that a UIData created later by Initialize starts with this language.
            m_CurrentLanguageID = langid;

            if (m_UIData != null)
            {
                m_UIData.OnLanguageChange(langid);
            }

            if (m_ControlInitialized)
            {
                OnLangIDChange(langid);
            }
        }

        /// <summary>
        /// Always allows destruction; no state changes.
        /// </summary>
        public enumSDKQueryDisconnectResult QueryDestroyModule(string moduleID)
        {
            return enumSDKQueryDisconnectResult.enSDKQueryDisconnectOk;
        }

        public void LockGUI()
        {
            // Raises OnLock unconditionally, even if the dataset or user-level state already
            // caused a lock.
            m_bLockGUI = true;
            OnLockGUI();
            OnLock();
        }

        public void UnlockGUI()
        {
            m_bLockGUI = false;
            // OnUnlockGUI always fires, but OnUnlock waits for the other two conditions. For
            // example, with m_DataSetLock = 1 the GUI stays locked until the dataset variable
            // updates to 0.
            OnUnlockGUI();

            if (m_DataSetLock == 0 && m_FdtUserLevel != enumFdtUserLevel.enUserUnknown)
            {
                OnUnlock();
            }
        }

        #region VB.net support

        //
        // Methods for referencing from VB.net progs
        //

        public object GetPersistentData()
        {
            // These remaining ISDKModule members are fixed replies: no persistent data, no module
            // key, and the idle and print calls report false.
            return null;
        }

        public void SetPersistentData(object varData)
        {
        }

        public bool OnIdle(int lCount)
        {
            return false;
        }

        public bool OnPrint(ref object PrintData, int lType)
        {
            return false;
        }

        public object GetModuleKey()
        {
            return null;
        }

        public bool OnFdtPrint(ref string xmlDocument)
        {
            return false;
        }

        #endregion
        #endregion

        #region Methods to override
        /// <summary>
        /// Called once after Initialize succeeds; UIData, DianavLoc and the SDK properties are set
        /// by then.
        /// </summary>
        protected virtual void OnInitialized()
        {
        }

        /// <summary>
        /// Called from QueryDisconnect before ReleaseComponents, so SDKManager and SDKProcessing
        /// are still available.
        /// </summary>
        protected virtual void OnRelease()
        {
        }

        protected virtual void OnLangIDChange(string strNewLangId)
        {

        }

        protected virtual void OnConnectionStateChange(bool connected)
        {
        }

        protected virtual void OnLockGUI()
        {
        }

        protected virtual void OnUnlockGUI()
        {
        }

        /// <summary>
        /// Raised on every user-level update, before the lock decision is made.
        /// </summary>
        protected virtual void OnUserLevel(enumFdtUserLevel value)
        {
        }

        protected virtual void OnDataSet(int value)
        {
        }

        /// <summary>
        /// Can be raised several times without an OnUnlock in between, e.g. LockGUI followed by a
        /// non-zero dataset lock gives two calls.
        /// </summary>
        protected virtual void OnLock()
        {
        }

        protected virtual void OnUnlock()
        {
        }
        #endregion

        #region Override CanDlgControl
        /// <summary>
        /// Registers this control with GuiConnector under InvokeId and reports success.
        /// </summary>
        protected override bool OnActiveXControlInit()
        {
            GuiConnector.OnInnerControlCreated(InvokeId, this);
            return true;
        }

        #endregion
        #region Interface FSModule
        public string CurrentLanguageId
        {
            get { return this.m_CurrentLanguageID; }
        }

        public SELBERO.Language.DianavLoc DianavLoc
        {
            get { return this.m_DianavLoc; }
        }

        public int FunctionID
        {
            get { return this.m_FunctionID; }
        }

        public string ModuleID
        {
            get { return this.m_ModuleID; }
        }
        #endregion

        #region SELBERO.BaseUI.Classes.UIDataItem
        #region Method - AddUIDataItem
        /// <summary>
        /// Holds items requested before Initialize and also serves as the lock guarding the switch
        /// to m_UIData.
        /// </summary>
        private List<UIDataItem> m_InitUIDataList = new List<UIDataItem>();
        
        /// <summary>
        /// Before Initialize the item is created here, queued and returned uninitialized. After
        /// Initialize the request goes to UIData.AddItem with scope "GLOBAL", and its result is
        /// returned.
        /// </summary>
        public UIDataItem AddUIDataItem(enumDataset dataset,
                                        string variable,
                                        SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute> updatecallback,
                                        params enumVarAttribute[] attributelist)
        {
            UIDataItem item = null;
            lock (m_InitUIDataList)
            {
                if (m_UIData == null)
                {
                    item = new UIDataItem(dataset,
                                          variable,
                                          updatecallback,
                                          attributelist);
                    m_InitUIDataList.Add(item);
                }
            }
            if (item == null)
            {
                item = m_UIData.AddItem(dataset,
                                        variable,
                                        "GLOBAL",
                                        updatecallback,
                                        attributelist);
            }
            return item;
        }

        /// <summary>
        /// Same queue-or-forward logic as above, with a caller-chosen scope instead of "GLOBAL".
        /// </summary>
        public UIDataItem AddUIDataItem(enumDataset dataset,
                                        string variable,
                                        string scope,
                                        SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute> updatecallback,
                                        params enumVarAttribute[] attributelist)
        {
            UIDataItem item = null;
            lock (m_InitUIDataList)
            {
                if (m_UIData == null)
                {
                    item = new UIDataItem(dataset,
                                          variable,
                                          scope,
                                          updatecallback,
                                          attributelist);
                    m_InitUIDataList.Add(item);
                }
            }
            if (item == null)
            {
                item = m_UIData.AddItem(dataset,
                                        variable,
                                        scope,
                                        updatecallback,
                                        attributelist);
            }
            return item;
        }

        /// <summary>
        /// Items already initialized are ignored. Otherwise the item is queued before Initialize or
        /// added to UIData after it, and setting item to null marks the queued case.
        /// </summary>
        public void AddUIDataItem(UIDataItem item)
        {
            if (!item.IsInitialized)
            {
                lock (m_InitUIDataList)
                {
                    if (m_UIData == null)
                    {
                        m_InitUIDataList.Add(item);
                        item = null;
                    }
                }
                if (item != null)
                {
                    m_UIData.AddItem(item);
                }
            }
        }
        #endregion
        #region Method - RemoveUIDataItem
        /// <summary>
        /// Before Initialize, only a queued item is removed. Afterwards removal goes to UIData, and
        /// an unknown item before Initialize is ignored.
        /// </summary>
        public void RemoveUIDataItem(UIDataItem item)
        {
            lock (m_InitUIDataList)
            {
                if (m_UIData == null && m_InitUIDataList.Contains(item))
                {
                    m_InitUIDataList.Remove(item);
                    item = null;
                }
            }
            if (item != null && m_UIData != null)
            {
                m_UIData.RemoveItem(item);
            }
        }
        #endregion
        #endregion

        #region SDK Access
        /// <summary>
        /// Returns true only if both names resolve and the whole menu sequence runs without
        /// throwing. The nested finally blocks exit the object and the menu in reverse order even
        /// if execution throws. Any exception, including use before Initialize when m_SDKManager is
        /// null, yields false.
        /// </summary>
        public bool WriteValue(SDKTYPELIBLib.enumSDKAccessType enAccessType, 
                                string strMenu, 
                                string strVariable, 
                                object oValue)
        {
            bool result = false;
            try
            {
                ISDKDDObjectID menu = m_SDKManager.GetObjectID(enAccessType, strMenu);
                ISDKDDObjectID variable = m_SDKManager.GetObjectID(enAccessType, strVariable);

                if (menu != null && variable != null && m_SDKProcessing != null)
                {
                    m_SDKProcessing.StartMenu(menu, null);
                    try
                    {
                        m_SDKProcessing.EnterMenuObject(menu, variable, null);
                        try
                        {
                            m_SDKProcessing.ExecuteMenuObject(menu, variable, oValue, null);
                        }
                        finally
                        {
                            m_SDKProcessing.ExitMenuObject(menu, variable, null);
                        }
                    }
                    finally
                    {
                        m_SDKProcessing.ExitMenu(menu, null);
                    }
                    result = true;
                }
            }
            catch (Exception)
            {
            }
            return result;
        }
        #endregion

        #region Access SDK things
        /// <summary>
        /// Null before Initialize and again after QueryDisconnect or Disconnect.
        /// </summary>
        protected ISDKDDProcessing SDKProcessing { get { return m_SDKProcessing; } }
        protected ISDKManager SDKManager { get { return this.m_SDKManager; } }
        protected enumSDKConnectionState CurrentConnectionState { get { return m_CurrentConnectionState; } }
        #endregion

        #region Update Callback
        /// <summary>
        /// Ignored once disposed; calls from other threads re-post themselves through BeginInvoke
        /// so hooks run on the UI thread. For example, a known user level arriving while
        /// m_DataSetLock is 0 and the GUI is not locked raises OnUnlock.
        /// </summary>
        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            if (!this.IsDisposed)
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new General.Action<UIDataItem,enumVarAttribute>(UIDatatItem_Update), new Object[] {item, attribute});
                }
                else
                {
                    if (item.VariableName == CVAR_USERLEVEL)
                    {
                        m_FdtUserLevel = (enumFdtUserLevel)item.Value;
                        OnUserLevel(m_FdtUserLevel);

                        if (m_FdtUserLevel == enumFdtUserLevel.enUserUnknown)
                        {
                            OnLock();
                        }
                        else
                        {
                            if (m_DataSetLock == 0 && !m_bLockGUI)
                            {
                                OnUnlock();
                            }
                        }
                    }
                    else if (item.VariableName == CVAR_DATASETLOCK)
                    {
                        // Any non-zero value counts as locked, and only 0 allows unlocking.
                        m_DataSetLock = Convert.ToInt32(item.Value);
                        OnDataSet(m_DataSetLock);

                        if (m_DataSetLock != 0)
                        {
                            OnLock();
                        }
                        else
                        {
                            if (m_FdtUserLevel != enumFdtUserLevel.enUserUnknown && !m_bLockGUI)
                            {
                                OnUnlock();
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
