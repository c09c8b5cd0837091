// Stand-in for the GUI side of the CodeWrights DTM base library (CWGenericBase): the DTM provides
// the GUI connector (CWBASEINTERFACESLib.ICWGUIConnProvider) through which its WinForms UIs
// (SDKTYPELIBLib.ISDKModule) get the SDK manager, the connection state and the language, and it
// reports each UI opened and closed to the delegates registered on its ActiveX list.
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using CWBaseDefinitions;
using CWBASEINTERFACESLib;
using SDKTYPELIBLib;
using XPComponent.CustomSDK1Manager;

namespace CWGenericBase
{
    public delegate void DelegateActiveXChange(bool bOpened, int functionId, string instanceId, int nInstances);

    public abstract partial class CWBaseDTM : ICWGUIConnProvider
    {
        private readonly PacActiveX m_ActiveX = new PacActiveX();
        private CWGuiConnector m_GuiConnector;

        /// <summary>
        /// The SDK manager component of this DTM (set when the component list hands it the DTM).
        /// </summary>
        internal XPCustomManager SDKManager { get; set; }

        public PacActiveX ActiveX { get { return m_ActiveX; } }

        public ICWGUIConnector GetGuiConnector()
        {
            lock (m_ActiveX)
            {
                if (m_GuiConnector == null)
                {
                    m_GuiConnector = new CWGuiConnector(this);
                }
                return m_GuiConnector;
            }
        }

        internal void DestroyModule(string moduleId)
        {
            if (m_GuiConnector != null)
            {
                m_GuiConnector.DestroyModule(moduleId);
            }
        }
    }

    /// <summary>
    /// The delegates told about each UI of the DTM that opens or closes.
    /// </summary>
    public class PacActiveX
    {
        private DelegateActiveXChange m_Delegates;
        private readonly Dictionary<string, int> m_Opened = new Dictionary<string, int>();

        public void AddDelegate(DelegateActiveXChange d)
        {
            lock (m_Opened)
            {
                m_Delegates += d;
            }
        }

        public void RemoveDelegate(DelegateActiveXChange d)
        {
            lock (m_Opened)
            {
                m_Delegates -= d;
            }
        }

        internal void OnActiveXChange(bool bOpened, int functionId, string instanceId)
        {
            DelegateActiveXChange delegates;
            int nInstances = 0;
            lock (m_Opened)
            {
                if (bOpened)
                {
                    m_Opened[instanceId] = functionId;
                }
                else
                {
                    m_Opened.Remove(instanceId);
                }
                foreach (int id in m_Opened.Values)
                {
                    if (id == functionId)
                    {
                        nInstances++;
                    }
                }
                delegates = m_Delegates;
            }
            if (delegates != null)
            {
                delegates(bOpened, functionId, instanceId, nInstances);
            }
        }
    }

    /// <summary>
    /// Connects the DTM's UIs: one module per invoke id (the module id), initialized with the SDK manager
    /// and kept informed of connection state and language.
    /// </summary>
    internal class CWGuiConnector : ICWGUIConnector, ICWGUIConnector2
    {
        private class Module
        {
            internal int FunctionId;
            internal ISDKModule Control;
            internal ICWGUIInformer Informer;
            internal bool Connected;
        }

        // enumSDKConnectionState: enSDKConnectionUni = not connected, any other value = connected
        private const enumSDKConnectionState SdkConnected = (enumSDKConnectionState)1;

        private readonly CWBaseDTM m_Dtm;
        private readonly Dictionary<string, Module> m_Modules = new Dictionary<string, Module>();

        internal CWGuiConnector(CWBaseDTM dtm)
        {
            m_Dtm = dtm;
            dtm.Delegates.DelegateStateChanged += OnStateChanged;
            dtm.Delegates.DelegateLanguageChanged += OnLanguageChanged;
        }

        /// <summary>
        /// Accepts the call of a UI function of this DTM.
        /// </summary>
        public bool OnInit(string invokeId, string functionCall)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(functionCall);
            XmlNode node = doc.SelectSingleNode("//@*[local-name()='functionId']");
            int functionId = 0;
            bool result = node != null && int.TryParse(node.Value, out functionId)
                && !string.IsNullOrEmpty(((Jigfdt.Fdt100.IDtmActiveXInformation)m_Dtm).GetActiveXProgId(functionCall));
            if (result)
            {
                lock (m_Modules)
                {
                    m_Modules[invokeId] = new Module { FunctionId = functionId };
                }
            }
            return result;
        }

        public void SetGuiInformer(string invokeId, ICWGUIInformer informer)
        {
            Module module = Find(invokeId);
            if (module != null)
            {
                module.Informer = informer;
            }
        }

        public void OnInnerControlCreated(string invokeId, object control)
        {
            Module module = Find(invokeId);
            ISDKModule sdkModule = control as ISDKModule;
            if (module != null && sdkModule != null)
            {
                module.Control = sdkModule;
                module.Connected = IsConnected(m_Dtm.CurrentState);
                sdkModule.Initialize(invokeId, module.FunctionId, "", m_Dtm.SDKManager);
                sdkModule.OnConnectionStatusChange("", module.Connected ? SdkConnected : enumSDKConnectionState.enSDKConnectionUni);
                sdkModule.OnLanguageIDChange(m_Dtm.GetLangStringFromLangId(m_Dtm.LanguageId));
                m_Dtm.ActiveX.OnActiveXChange(true, module.FunctionId, invokeId);
            }
        }

        public bool OnPrepareToRelease(string invokeId)
        {
            Module module = Find(invokeId);
            if (module == null)
            {
                return false;
            }
            if (module.Control != null && module.Control.QueryDisconnect() != enumSDKQueryDisconnectResult.enSDKQueryDisconnectOk)
            {
                return false;
            }
            lock (m_Modules)
            {
                m_Modules.Remove(invokeId);
            }
            if (module.Control != null)
            {
                m_Dtm.ActiveX.OnActiveXChange(false, module.FunctionId, invokeId);
            }
            return true;
        }

        /// <summary>
        /// Closes the UI of a module: when the module agrees, the window that hosts it is closed, upon
        /// which its frame releases it (IDtmActiveXControl.PrepareToRelease).
        /// </summary>
        internal void DestroyModule(string moduleId)
        {
            Module module = Find(moduleId);
            if (module != null && module.Control != null
                && module.Control.QueryDestroyModule(moduleId) == enumSDKQueryDisconnectResult.enSDKQueryDisconnectOk)
            {
                Post(module.Control, delegate
                {
                    Form form = ((Control)module.Control).FindForm();
                    if (form != null)
                    {
                        form.Close();
                    }
                });
            }
        }

        private Module Find(string invokeId)
        {
            Module module;
            lock (m_Modules)
            {
                m_Modules.TryGetValue(invokeId, out module);
            }
            return module;
        }

        private List<Module> OpenModules()
        {
            List<Module> list = new List<Module>();
            lock (m_Modules)
            {
                foreach (Module module in m_Modules.Values)
                {
                    if (module.Control != null)
                    {
                        list.Add(module);
                    }
                }
            }
            return list;
        }

        private static bool IsConnected(FDT_STATE state)
        {
            return state == FDT_STATE.ONLINE;
        }

        private void OnStateChanged(FDT_STATE oldState, FDT_STATE newState)
        {
            bool connected = IsConnected(newState);
            foreach (Module module in OpenModules())
            {
                if (module.Connected != connected)
                {
                    module.Connected = connected;
                    Post(module.Control, delegate
                    {
                        module.Control.OnConnectionStatusChange("", connected ? SdkConnected : enumSDKConnectionState.enSDKConnectionUni);
                    });
                }
            }
        }

        private void OnLanguageChanged(int languageId)
        {
            string langId = m_Dtm.GetLangStringFromLangId(languageId);
            foreach (Module module in OpenModules())
            {
                Post(module.Control, delegate
                {
                    module.Control.OnLanguageIDChange(langId);
                });
            }
        }

        /// <summary>
        /// Runs a call into a module on the thread of its control, as calls into a UI control arrive there.
        /// </summary>
        private static void Post(ISDKModule module, MethodInvoker call)
        {
            Control control = module as Control;
            if (control != null && control.IsDisposed)
            {
                return;
            }
            if (control != null && control.InvokeRequired)
            {
                control.BeginInvoke(call);
            }
            else
            {
                call();
            }
        }
    }
}
