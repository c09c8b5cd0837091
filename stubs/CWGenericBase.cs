// Stand-in for the DTM side of the CodeWrights DTM base library (CWGenericBase): the DTM object that
// answers the frame's FDT calls (IDtm, IDtm2, IDtmInformation/2, IDtmParameter, IDtmDocumentation,
// IDtmActiveXInformation, persistence) by calling the project's Handle…/Calculate… hooks and turning
// what they fill (InformationInfo, FunctionInfo, ParameterInfo) into FDT XML; its state machine and
// delegates, the frame events, message box, parameters, resource labels (read from the DTM's
// DIANAVLOC.XML), configuration, component list, tracer, COM registration helpers and XmlSeeker.
// The business object is in CWGenericBase.BusinessObject.cs, the communication side in
// CWGenericBase.Comm.cs, the GUI side in CWGenericBase.Gui.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using CodeWrights.JobManager;
using CWBaseDefinitions;
using Jigfdt.Fdt100;
using Microsoft.Win32;
using XPComponent.CustomSDK1Manager;

namespace CWGenericBase
{
    public delegate void DelegateStateChanged(FDT_STATE oldState, FDT_STATE newState);

    public delegate void DelegateLanguageChanged(int languageId);

    public enum TRACE_MODULE
    {
        APPTASK,
        CHANNEL,
        MOD_GENERIC,
        TM_INTERFACE,
        TM_TRACE_FDTRANGE,
        TRACE_BO,
        TRACE_MODULE_DTMLIB,
        TRACE_MODULE_PARTNER,
    }

    /// <summary>
    /// The DTM object the frame creates and calls.
    /// </summary>
    [ComVisible(true)]
    public abstract partial class CWBaseDTM : IDtm, IDtm2, IDtmInformation, IDtmInformation2, IDtmParameter, IDtmDocumentation,
        IDtmPersistence, IDtmActiveXInformation
    {
        private const string NsParameter = "x-schema:DTMParameterSchema.xml";

        // FDT component categories of a device DTM (as the project's DTMStaticHelpers names them)
        private static readonly string[] s_Categories = { "{036D1490-387B-11D4-86E1-00E0987270B9}", "{036D1491-387B-11D4-86E1-00E0987270B9}" };

        private readonly object m_StateLock = new object();
        private readonly object m_FunctionLock = new object();
        private readonly CWTracer m_Tracer = new CWTracer();
        private readonly PacDelegates m_Delegates = new PacDelegates();
        private readonly PacConfiguration m_Configuration = new PacConfiguration();
        private readonly PacEvents m_Events;
        private readonly PacDialog m_Dialog;
        private readonly PacParameter m_Parameter = new PacParameter();
        private readonly PacResource m_Resource;
        private readonly PacComponents m_Components;
        private readonly clsJobManager m_JobManager;
        private readonly string m_DtmDataPath;

        private CWBaseComm m_Comm;
        private CWBaseBusinessObject m_Bo;
        private FDT_STATE m_State = FDT_STATE.UNINITIALIZE;
        private bool m_EnvironmentSet;
        private bool m_DataSetInitialized;
        private bool m_PrivateDialogEnabled = true;
        private int m_LanguageId = (int)LANGUAGE_ID.English;
        private string m_SystemTag = "";
        private string m_DtmDeviceName = "";
        private XmlElement m_DeviceType;
        private IFdtContainer m_Container;
        private FunctionInfo m_FunctionInfo;

        protected CWBaseDTM()
        {
            m_Events = new PacEvents(this);
            m_Dialog = new PacDialog(this);
            m_Resource = new PacResource(this);
            m_Components = new PacComponents(this);
            m_JobManager = new clsJobManager(false, 0, GetType(), GetType().Assembly.GetName().Name);
            m_DtmDataPath = DataPathOf(GetType().Assembly);
        }

        /// <summary>The folder DtmData beside the DTM's assembly, with a trailing separator.</summary>
        internal static string DataPathOf(System.Reflection.Assembly assembly)
        {
            return Path.Combine(Path.GetDirectoryName(assembly.Location), "DtmData") + Path.DirectorySeparatorChar;
        }

        #region modules and services

        public CWTracer Tracer { get { return m_Tracer; } }

        public CWBaseBusinessObject BOModule { get { return m_Bo; } }

        public CWBaseComm CommModule { get { return m_Comm; } }

        public PacDelegates Delegates { get { return m_Delegates; } }

        public PacEvents Events { get { return m_Events; } }

        public PacDialog Dialog { get { return m_Dialog; } }

        public PacParameter Parameter { get { return m_Parameter; } }

        public PacResource Resource { get { return m_Resource; } }

        public PacConfiguration Configuration { get { return m_Configuration; } }

        public PacComponents Components { get { return m_Components; } }

        public clsJobManager JobManager { get { return m_JobManager; } }

        public string DtmDeviceName { get { return m_DtmDeviceName; } }

        public string DtmDataPath { get { return m_DtmDataPath; } }

        public string SystemTag { get { return m_SystemTag; } }

        public bool IsPrivateDialogEnabled { get { return m_PrivateDialogEnabled; } }

        public int LanguageId { get { return m_LanguageId; } }

        /// <summary>The frame's event sink (the container given in Environment2).</summary>
        internal IDtmEvents FrameEvents { get { return m_Container as IDtmEvents; } }


        /// <summary>
        /// Joins DTM, communication module and business object, then lets both modules initialize.
        /// </summary>
        protected bool InitializeComponents(CWBaseComm comm, CWBaseBusinessObject bo)
        {
            if (comm == null || bo == null)
            {
                return false;
            }
            m_Comm = comm;
            m_Bo = bo;
            bo.Attach(this, comm);
            comm.Attach(this, bo);
            bo.CallOnInitialized();
            comm.CallOnInitialized();
            return true;
        }

        #endregion

        #region state machine

        public FDT_STATE CurrentState
        {
            get
            {
                lock (m_StateLock)
                {
                    return m_State;
                }
            }
        }

        /// <summary>Changes the state and tells DelegateStateChanged (old, new); nothing when the state stays.</summary>
        internal void SetState(FDT_STATE newState)
        {
            FDT_STATE oldState;
            lock (m_StateLock)
            {
                oldState = m_State;
                if (oldState == newState)
                {
                    return;
                }
                m_State = newState;
            }
            DelegateStateChanged handlers = m_Delegates.DelegateStateChanged;
            if (handlers != null)
            {
                foreach (DelegateStateChanged handler in handlers.GetInvocationList())
                {
                    try
                    {
                        handler(oldState, newState);
                    }
                    catch (Exception ex)
                    {
                        m_Tracer.Exception(TRACE_MODULE.TRACE_MODULE_DTMLIB, ex);
                    }
                }
            }
        }

        /// <summary>Running once the frame gave its environment and the instance has its data (InitNew or Load).</summary>
        private void EnterRunning()
        {
            if (m_EnvironmentSet && m_DataSetInitialized && CurrentState == FDT_STATE.UNINITIALIZE)
            {
                SetState(FDT_STATE.FDT_STATE_RUNNING);
            }
        }

        #endregion

        #region hooks (overridden by the project)

        protected virtual bool CheckLicense(string DtmDeviceName)
        {
            return true;
        }

        protected virtual void UncheckLicense()
        {
        }

        protected virtual void HandleIDtm2_Environment2(string systemTag, IFdtContainer container, string frameinfo)
        {
            m_SystemTag = systemTag ?? "";
            m_Container = container;
        }

        protected virtual bool CalculateFunctions(ref FunctionInfo FuncInfo)
        {
            return true;
        }

        protected virtual bool CalculateParameters(ref ParameterInfo ParameterInfo)
        {
            return true;
        }

        protected virtual void HandleIDtmInformation_GetInformation(ref InformationInfo DtmInfo)
        {
        }

        protected virtual string HandleIDtmInformation2_GetDeviceIdentificationInformation(string request, string protocolId)
        {
            return "";
        }

        /// <summary>Rebuilds the function list through CalculateFunctions.</summary>
        protected bool RecalculateFunctions(bool b = false)
        {
            FunctionInfo info = new FunctionInfo();
            bool result = CalculateFunctions(ref info);
            if (result)
            {
                lock (m_FunctionLock)
                {
                    m_FunctionInfo = info;
                }
            }
            return result;
        }

        /// <summary>Serialises the last calculated functions into the FDT functions document.</summary>
        protected virtual bool HandleIDtm_GetFunctions(string operationState, ref string FktInfo)
        {
            FunctionInfo info = Functions();
            FktInfo = info.ToFdtXml();
            return true;
        }

        /// <summary>
        /// A function with a user interface is opened by the frame (IFdtActiveX2 for a modal one,
        /// IFdtActiveX otherwise); other functions are not known here.
        /// </summary>
        protected virtual bool HandleIDtm_InvokeFunctionRequest(string invokeId, long functionId, string functionCall)
        {
            FunctionInfo.Entry entry = FindFunction((int)functionId);
            if (entry == null || string.IsNullOrEmpty(entry.ProgId))
            {
                return false;
            }
            bool result = false;
            if (entry.ApplicationId == APPLIDS.APPLID_FDTCONTAINER && m_Container is IFdtActiveX2)
            {
                result = ((IFdtActiveX2)m_Container).OpenDialogActiveXControlRequest(m_SystemTag, functionCall);
            }
            else if (m_Container is IFdtActiveX)
            {
                result = ((IFdtActiveX)m_Container).OpenActiveXControlRequest(m_SystemTag, functionCall);
            }
            m_Events.OnInvokedFunctionFinished(invokeId, result);
            return result;
        }

        protected virtual bool HandleIDtmDocumentation_GetDocumentation(string strXMLFDTFunctionCall, int functionId, ref string strXMLFDTDocumentation)
        {
            return false;
        }

        /// <summary>Takes the tag and the variables of the parameter document.</summary>
        protected virtual bool HandleIDtmParameter_SetParameters(string parameterPath, string FdtXmlDocument)
        {
            XmlSeeker seeker = new XmlSeeker(FdtXmlDocument);
            XmlNode tag = seeker.SelectSingleNode("//x:FDT/x:DtmDevice/@fdt:tag");
            if (tag != null)
            {
                m_Parameter.Tag = tag.Value;
            }
            return m_Bo == null || m_Bo.ImportVariables(seeker, m_Configuration.ExportMode);
        }

        /// <summary>
        /// Releases the instance (licence, business object, communication module) and tells the frame.
        /// </summary>
        protected virtual bool HandleIDtm_PrepareToRelease()
        {
            UncheckLicense();
            if (m_Bo != null)
            {
                m_Bo.CallOnRelease();
            }
            if (m_Comm != null)
            {
                m_Comm.CallOnRelease();
            }
            FrameEvents?.OnPreparedToRelease(m_SystemTag);
            return true;
        }

        /// <summary>The language string (e.g. "en") of an LCID.</summary>
        public virtual string GetLangStringFromLangId(int langId)
        {
            try
            {
                return CultureInfo.GetCultureInfo(langId).TwoLetterISOLanguageName;
            }
            catch (ArgumentException)
            {
                return "";
            }
        }

        #endregion

        #region IDtm

        /// <summary>
        /// A new instance of the device type given (its fdt:DtmDeviceType as GetInformation reports it).
        /// </summary>
        public bool InitNew(string deviceType)
        {
            if (m_DataSetInitialized || m_Bo == null)
            {
                return false;
            }
            return InitializeInstance(string.IsNullOrEmpty(deviceType) ? null
                : LoadXml(deviceType).SelectSingleNode("//*[local-name()='DtmDeviceType']") as XmlElement, null);
        }

        /// <summary>The instance's device type, its licence, data set and loadData; false when the licence is refused.</summary>
        private bool InitializeInstance(XmlElement type, Action loadData)
        {
            XmlNode node = type != null ? type.SelectSingleNode("*[local-name()='VersionInformation']/@name") : null;
            string name = node != null ? node.Value : "";
            if (!CheckLicense(name))
            {
                return false;
            }
            m_DtmDeviceName = name;
            m_DeviceType = type;
            m_Bo.InitializeDataSet(name);
            loadData?.Invoke();
            m_DataSetInitialized = true;
            RefreshParameter();
            EnterRunning();
            return true;
        }

        public string GetFunctions(string operationState)
        {
            string xml = "";
            return HandleIDtm_GetFunctions(operationState, ref xml) ? xml : "";
        }

        public bool InvokeFunctionRequest(string invokeId, string functionCall)
        {
            int functionId = FunctionIdOf(functionCall);
            return functionId >= 0 && HandleIDtm_InvokeFunctionRequest(invokeId, functionId, functionCall);
        }

        public bool SetLanguage(int languageId)
        {
            m_LanguageId = languageId;
            DelegateLanguageChanged handlers = m_Delegates.DelegateLanguageChanged;
            if (handlers != null)
            {
                foreach (DelegateLanguageChanged handler in handlers.GetInvocationList())
                {
                    try
                    {
                        handler(languageId);
                    }
                    catch (Exception ex)
                    {
                        m_Tracer.Exception(TRACE_MODULE.TRACE_MODULE_DTMLIB, ex);
                    }
                }
            }
            return true;
        }

        public bool PrivateDialogEnabled(bool enabled)
        {
            m_PrivateDialogEnabled = enabled;
            return true;
        }

        public bool PrepareToRelease()
        {
            return HandleIDtm_PrepareToRelease();
        }

        #endregion

        #region IDtm2

        public bool Environment2(string systemTag, IFdtContainer container, string frameInfo)
        {
            HandleIDtm2_Environment2(systemTag, container, frameInfo);
            m_EnvironmentSet = true;
            EnterRunning();
            return true;
        }

        public bool SetSystemGuiLabel(string systemGuiLabel)
        {
            return true;
        }

        #endregion

        #region IDtmInformation, IDtmInformation2

        public string GetInformation(string requestedInformation)
        {
            InformationInfo info = new InformationInfo();
            HandleIDtmInformation_GetInformation(ref info);
            return info.ToFdtXml();
        }

        public string GetDeviceIdentificationInformation(string request, string protocolId)
        {
            return HandleIDtmInformation2_GetDeviceIdentificationInformation(request, protocolId);
        }

        #endregion

        #region IDtmParameter

        /// <summary>The instance's parameter document: device type, tag, version, languages, buses and variables.</summary>
        public string GetParameters(string parameterPath)
        {
            XmlDocument doc = ParameterDocument();
            return doc != null ? doc.OuterXml : "";
        }

        public bool SetParameters(string parameterPath, string xmlDocument)
        {
            return HandleIDtmParameter_SetParameters(parameterPath, xmlDocument);
        }

        /// <summary>Tells the frame the instance's parameters changed.</summary>
        public void OnParameterChanged(bool changed)
        {
            IDtmEvents events = FrameEvents;
            if (changed && events != null)
            {
                events.OnParameterChanged(m_SystemTag, GetParameters(""));
            }
        }

        #endregion

        #region IDtmDocumentation

        public string GetDocumentation(string functionCall)
        {
            string xml = "";
            return HandleIDtmDocumentation_GetDocumentation(functionCall, FunctionIdOf(functionCall), ref xml) ? xml : "";
        }

        #endregion

        #region IDtmActiveXInformation

        public string GetActiveXProgId(string functionCall)
        {
            FunctionInfo.Entry entry = FindFunction(FunctionIdOf(functionCall));
            return entry != null ? entry.ProgId : "";
        }

        #endregion

        #region persistence

        /// <summary>The instance's data: the parameter document with all persistent variables.</summary>
        public string Save()
        {
            return GetParameters("");
        }

        /// <summary>
        /// Loads an instance saved by Save: its device type, its variables (LoadPersistentData, then
        /// ImportVariables for tag and addresses) and its tag.
        /// </summary>
        public bool Load(string xml)
        {
            if (m_DataSetInitialized || m_Bo == null)
            {
                return false;
            }
            XmlSeeker seeker = new XmlSeeker(xml);
            return InitializeInstance(seeker.SelectSingleNode("//x:FDT/fdt:DtmDeviceType") as XmlElement, delegate
            {
                Hashtable dict = new Hashtable();
                XmlNodeList variables = seeker.SelectNodes("//x:FDT/x:DtmDevice/x:DtmVariables/x:DtmVariable");
                foreach (XmlElement variable in variables)
                {
                    dict[variable.GetAttribute("name")] = variable.InnerText;
                }
                m_Bo.LoadPersistentData(dict);
                m_Bo.ImportVariables(seeker, m_Configuration.ExportMode);
                XmlNode tag = seeker.SelectSingleNode("//x:FDT/x:DtmDevice/@fdt:tag");
                if (tag != null)
                {
                    m_Parameter.Tag = tag.Value;
                }
            });
        }

        #endregion

        #region COM registration

        /// <summary>Writes the FDT component categories of a device DTM under the class's registry key.</summary>
        public static void RegisterAll(string key, string classId)
        {
            using (RegistryKey classKey = OpenRegistryKey(key, true))
            using (RegistryKey categories = classKey.CreateSubKey("Implemented Categories"))
            {
                foreach (string category in s_Categories)
                {
                    categories.CreateSubKey(category).Close();
                }
            }
        }

        /// <summary>Deletes what RegisterAll wrote.</summary>
        public static void UnregisterAll(string key, string classId)
        {
            using (RegistryKey classKey = OpenRegistryKey(key, false))
            {
                if (classKey == null)
                {
                    return;
                }
                using (RegistryKey categories = classKey.OpenSubKey("Implemented Categories", true))
                {
                    if (categories == null)
                    {
                        return;
                    }
                    foreach (string category in s_Categories)
                    {
                        categories.DeleteSubKey(category, false);
                    }
                    if (categories.SubKeyCount > 0 || categories.ValueCount > 0)
                    {
                        return;
                    }
                }
                classKey.DeleteSubKey("Implemented Categories", false);
            }
        }

        /// <summary>Opens (create: creates) a key given with its hive, e.g. HKEY_CLASSES_ROOT\CLSID\{…}.</summary>
        private static RegistryKey OpenRegistryKey(string key, bool create)
        {
            int i = key.IndexOf('\\');
            string hive = i < 0 ? key : key.Substring(0, i);
            string path = i < 0 ? "" : key.Substring(i + 1);
            RegistryKey root;
            switch (hive.ToUpperInvariant())
            {
                case "HKEY_CLASSES_ROOT": case "HKCR": root = Registry.ClassesRoot; break;
                case "HKEY_CURRENT_USER": case "HKCU": root = Registry.CurrentUser; break;
                case "HKEY_LOCAL_MACHINE": case "HKLM": root = Registry.LocalMachine; break;
                case "HKEY_USERS": case "HKU": root = Registry.Users; break;
                default: root = Registry.ClassesRoot; path = key; break;
            }
            return create ? root.CreateSubKey(path) : root.OpenSubKey(path, true);
        }

        #endregion

        #region helpers

        private static XmlDocument LoadXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            return doc;
        }

        /// <summary>The functionId of an FDT function call; -1 when it has none.</summary>
        private static int FunctionIdOf(string functionCall)
        {
            int id;
            try
            {
                XmlNode node = LoadXml(functionCall).SelectSingleNode("//@*[local-name()='functionId']");
                if (node != null && int.TryParse(node.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                {
                    return id;
                }
            }
            catch (XmlException)
            {
            }
            return -1;
        }

        /// <summary>The last calculated functions (calculated now if there are none yet).</summary>
        private FunctionInfo Functions()
        {
            lock (m_FunctionLock)
            {
                if (m_FunctionInfo != null)
                {
                    return m_FunctionInfo;
                }
            }
            RecalculateFunctions();
            lock (m_FunctionLock)
            {
                return m_FunctionInfo ?? new FunctionInfo();
            }
        }

        private FunctionInfo.Entry FindFunction(int functionId)
        {
            foreach (FunctionInfo.Entry entry in Functions().Entries)
            {
                if (entry.FunctionId == functionId)
                {
                    return entry;
                }
            }
            return null;
        }

        /// <summary>Vendor, version, date and description of the instance from CalculateParameters.</summary>
        private void RefreshParameter()
        {
            ParameterInfo info = new ParameterInfo();
            if (CalculateParameters(ref info))
            {
                m_Parameter.Vendor = info.Vendor;
                m_Parameter.Version = info.Version;
                m_Parameter.Date = info.Date;
                m_Parameter.Description = info.Description;
                if (info.Tag != null)
                {
                    m_Parameter.Tag = info.Tag;
                }
            }
        }

        /// <summary>
        /// &lt;FDT xmlns="x-schema:DTMParameterSchema.xml"&gt; with the instance's fdt:DtmDeviceType and its
        /// DtmDevice (fdt:tag, fdt:VersionInformation, languages, bus categories, bus address and the
        /// variables the business object exports).
        /// </summary>
        private XmlDocument ParameterDocument()
        {
            ParameterInfo info = new ParameterInfo();
            if (!CalculateParameters(ref info))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlElement fdt = doc.CreateElement("FDT", NsParameter);
            fdt.SetAttribute("xmlns:fdt", FdtXml.NsFdt);
            doc.AppendChild(fdt);

            XmlElement type;
            if (m_DeviceType != null)
            {
                type = (XmlElement)doc.ImportNode(m_DeviceType, true);
            }
            else
            {
                type = FdtXml.Fdt(doc, "DtmDeviceType");
                XmlElement version = FdtXml.Fdt(doc, "VersionInformation");
                version.SetAttribute("name", m_DtmDeviceName);
                type.AppendChild(version);
            }
            fdt.AppendChild(type);

            XmlElement device = doc.CreateElement("DtmDevice", NsParameter);
            device.SetAttribute("tag", FdtXml.NsFdt, info.Tag ?? m_Parameter.Tag ?? "");
            info.AppendTo(device);
            m_Parameter.AppendTo(device);
            fdt.AppendChild(device);

            if (m_Bo != null)
            {
                m_Bo.ExportVariables(doc, device, m_Configuration.ExportMode);
            }
            return doc;
        }

        #endregion
    }

    /// <summary>A device DTM.</summary>
    [ComVisible(true)]
    public abstract class CWDeviceDTM : CWBaseDTM
    {
        protected CWDeviceDTM()
        {
        }
    }

    /// <summary>A communication DTM.</summary>
    [ComVisible(true)]
    public abstract class CWCommDTM : CWBaseDTM
    {
        protected CWCommDTM()
        {
        }
    }

    /// <summary>The DTM's delegates: state changes and language changes.</summary>
    public class PacDelegates
    {
        internal PacDelegates()
        {
        }

        public DelegateStateChanged DelegateStateChanged;

        public DelegateLanguageChanged DelegateLanguageChanged;
    }

    /// <summary>Reports to the frame (its IDtmEvents), with the DTM's system tag.</summary>
    public class PacEvents
    {
        private readonly CWBaseDTM m_Dtm;

        internal PacEvents(CWBaseDTM dtm)
        {
            m_Dtm = dtm;
        }

        public void OnErrorMessage(string message)
        {
            m_Dtm.FrameEvents?.OnErrorMessage(m_Dtm.SystemTag, message);
        }

        public void OnProgress(string title, short percent, bool show)
        {
            m_Dtm.FrameEvents?.OnProgress(m_Dtm.SystemTag, title, percent, show);
        }

        public void OnInvokedFunctionFinished(string invokeId, bool success)
        {
            m_Dtm.FrameEvents?.OnInvokedFunctionFinished(m_Dtm.SystemTag, invokeId, success);
        }
    }

    /// <summary>
    /// The DTM's message box: modal; while the frame does not allow private dialogs
    /// (PrivateDialogEnabled(false)) it answers the default button without showing.
    /// </summary>
    public class PacDialog
    {
        private readonly CWBaseDTM m_Dtm;

        internal PacDialog(CWBaseDTM dtm)
        {
            m_Dtm = dtm;
        }

        public MSGBOXBTN FdtMessageBox(string text, MSGBOXTYPE type, MSGBOXBTNGROUP buttons, MSGBOXBTN defaultButton = MSGBOXBTN.MSGBOXBTN_YES)
        {
            if (!m_Dtm.IsPrivateDialogEnabled)
            {
                return defaultButton;
            }
            // MSGBOXTYPE, MSGBOXBTNGROUP and MSGBOXBTN have the values of MessageBoxIcon, MessageBoxButtons and DialogResult
            MessageBoxDefaultButton button = buttons == MSGBOXBTNGROUP.YESNO && defaultButton == MSGBOXBTN.NO
                ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button1;
            DialogResult result = MessageBox.Show(text, m_Dtm.DtmDeviceName, (MessageBoxButtons)(int)buttons, (MessageBoxIcon)(int)type, button);
            return (MSGBOXBTN)(int)result;
        }
    }

    /// <summary>The instance's parameters: tag, bus address, vendor, version, date and description.</summary>
    public class PacParameter
    {
        private readonly object m_Lock = new object();
        private string m_Address;
        private string m_PBAddress;

        internal PacParameter()
        {
        }

        public string Tag { get; set; }

        public string UserDefinedBus { get; set; }

        public string Vendor { get; set; }

        public string Version { get; set; }

        public DateTime Date { get; set; }

        public string Description { get; set; }

        public void SetAddress(string address)
        {
            lock (m_Lock)
            {
                m_Address = address;
            }
        }

        public void SetPBInfo(string address, string s)
        {
            lock (m_Lock)
            {
                m_PBAddress = address;
            }
        }

        /// <summary>BusInformation (SlaveAddress@slaveAddress, MasterSlaveBus@busAddress) when an address is set.</summary>
        internal void AppendTo(XmlElement device)
        {
            string address, pbAddress;
            lock (m_Lock)
            {
                address = m_Address;
                pbAddress = m_PBAddress;
            }
            if (address == null && pbAddress == null)
            {
                return;
            }
            XmlDocument doc = device.OwnerDocument;
            XmlElement bus = doc.CreateElement("BusInformation", device.NamespaceURI);
            if (address != null)
            {
                XmlElement e = doc.CreateElement("SlaveAddress", device.NamespaceURI);
                e.SetAttribute("slaveAddress", address);
                bus.AppendChild(e);
            }
            if (pbAddress != null)
            {
                XmlElement e = doc.CreateElement("MasterSlaveBus", device.NamespaceURI);
                e.SetAttribute("busAddress", pbAddress);
                bus.AppendChild(e);
            }
            device.AppendChild(bus);
        }
    }

    /// <summary>
    /// The DTM's texts from DIANAVLOC.XML in its data path, in the DTM's current language
    /// (LANG ID = GetLangStringFromLangId(LanguageId)), else English: an ID's LABEL, ENUM and
    /// DESCRIPTION in a SCOPE (default GLOBAL). "" when there is none.
    /// </summary>
    public class PacResource
    {
        private readonly CWBaseDTM m_Dtm;
        private readonly object m_Lock = new object();
        // language → scope + "\n" + name → ID element
        private Dictionary<string, Dictionary<string, XmlElement>> m_Texts;

        internal PacResource(CWBaseDTM dtm)
        {
            m_Dtm = dtm;
        }

        public string GetResourceLabel(string scope, string entry)
        {
            XmlElement id = Find(scope, entry);
            return ChildText(id, "LABEL");
        }

        public string GetResourceLabel(string entry)
        {
            return GetResourceLabel("GLOBAL", entry);
        }

        public string GetResourceEnumItem(string variableId, int value)
        {
            XmlElement id = Find("GLOBAL", variableId);
            if (id != null)
            {
                string text = value.ToString(CultureInfo.InvariantCulture);
                foreach (XmlNode child in id.ChildNodes)
                {
                    XmlElement e = child as XmlElement;
                    if (e != null && e.LocalName == "ENUM" && e.GetAttribute("ID") == text)
                    {
                        return e.InnerText;
                    }
                }
            }
            return "";
        }

        public string GetResourceDescription(string variableId)
        {
            return ChildText(Find("GLOBAL", variableId), "DESCRIPTION");
        }

        private static string ChildText(XmlElement id, string name)
        {
            if (id != null)
            {
                foreach (XmlNode child in id.ChildNodes)
                {
                    if (child is XmlElement && child.LocalName == name)
                    {
                        return child.InnerText;
                    }
                }
            }
            return "";
        }

        private XmlElement Find(string scope, string entry)
        {
            if (string.IsNullOrEmpty(scope))
            {
                scope = "GLOBAL";
            }
            string language = m_Dtm.GetLangStringFromLangId(m_Dtm.LanguageId);
            string key = scope + "\n" + entry;
            lock (m_Lock)
            {
                Dictionary<string, Dictionary<string, XmlElement>> texts = Texts();
                Dictionary<string, XmlElement> ids;
                XmlElement id;
                if (!string.IsNullOrEmpty(language) && texts.TryGetValue(language, out ids) && ids.TryGetValue(key, out id))
                {
                    return id;
                }
                if (texts.TryGetValue("en", out ids) && ids.TryGetValue(key, out id))
                {
                    return id;
                }
            }
            return null;
        }

        private Dictionary<string, Dictionary<string, XmlElement>> Texts()
        {
            if (m_Texts != null)
            {
                return m_Texts;
            }
            m_Texts = new Dictionary<string, Dictionary<string, XmlElement>>();
            string file = Path.Combine(m_Dtm.DtmDataPath, "DIANAVLOC.XML");
            if (!File.Exists(file))
            {
                return m_Texts;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(file);
                foreach (XmlNode lang in doc.DocumentElement.ChildNodes)
                {
                    if (!(lang is XmlElement) || lang.LocalName != "LANG")
                    {
                        continue;
                    }
                    string language = ((XmlElement)lang).GetAttribute("ID");
                    Dictionary<string, XmlElement> ids;
                    if (!m_Texts.TryGetValue(language, out ids))
                    {
                        ids = new Dictionary<string, XmlElement>();
                        m_Texts[language] = ids;
                    }
                    foreach (XmlNode scope in lang.ChildNodes)
                    {
                        if (!(scope is XmlElement) || scope.LocalName != "SCOPE")
                        {
                            continue;
                        }
                        string scopeId = ((XmlElement)scope).GetAttribute("ID");
                        foreach (XmlNode id in scope.ChildNodes)
                        {
                            if (id is XmlElement && id.LocalName == "ID")
                            {
                                ids[scopeId + "\n" + ((XmlElement)id).GetAttribute("NAME")] = (XmlElement)id;
                            }
                        }
                    }
                }
            }
            catch (XmlException ex)
            {
                m_Dtm.Tracer.Exception(TRACE_MODULE.MOD_GENERIC, ex);
            }
            return m_Texts;
        }
    }

    /// <summary>Configuration of the DTM and of its communication module.</summary>
    public class PacConfiguration
    {
        internal PacConfiguration()
        {
        }

        public EXPORT ExportMode { get; set; }

        public bool DirectConnect { get; set; }

        public bool PerformTransactionsOnDisconnect { get; set; }
    }

    /// <summary>The DTM's components by name; the SDK manager gets its DTM here.</summary>
    public class PacComponents
    {
        private readonly CWBaseDTM m_Dtm;
        private readonly Dictionary<string, object> m_Components = new Dictionary<string, object>();

        internal PacComponents(CWBaseDTM dtm)
        {
            m_Dtm = dtm;
        }

        public void AddComponent(string name, object component)
        {
            lock (m_Components)
            {
                m_Components[name] = component;
            }
            XPCustomManager manager = component as XPCustomManager;
            if (manager != null)
            {
                manager.SetDTM(m_Dtm);
            }
        }
    }

    /// <summary>Tracer: exceptions go to System.Diagnostics.Trace; entry and exit are not traced.</summary>
    public class CWTracer
    {
        internal CWTracer()
        {
        }

        public void TraceIn()
        {
        }

        public void TraceOut()
        {
        }

        public void Exception(TRACE_MODULE module, Exception ex)
        {
            System.Diagnostics.Trace.WriteLine(module + ": " + ex);
        }
    }

    /// <summary>The DTM's information: name, vendor, version, date and its device types.</summary>
    public class InformationInfo
    {
        private string m_Name = "", m_Vendor = "", m_Version = "";
        private DTMACCESS m_Access;
        private DateTime m_Date;
        private readonly List<DeviceTypeInfo> m_DeviceTypes = new List<DeviceTypeInfo>();

        internal InformationInfo()
        {
        }

        public void Initialize(string name, string vendor, DTMACCESS access, string version, DateTime date)
        {
            m_Name = name ?? "";
            m_Vendor = vendor ?? "";
            m_Access = access;
            m_Version = version ?? "";
            m_Date = date;
        }

        public void AddDeviceType(DeviceTypeInfo info)
        {
            if (info != null)
            {
                m_DeviceTypes.Add(info);
            }
        }

        /// <summary>
        /// &lt;FDT xmlns="x-schema:DTMInformationSchema.xml"&gt;&lt;DtmInfo access&gt;&lt;fdt:VersionInformation
        /// name vendor version date/&gt;&lt;DtmDeviceTypes&gt;fdt:DtmDeviceType…&lt;/DtmDeviceTypes&gt;&lt;/DtmInfo&gt;&lt;/FDT&gt;
        /// </summary>
        internal string ToFdtXml()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlElement fdt = doc.CreateElement("FDT", FdtXml.NsInformation);
            fdt.SetAttribute("xmlns:fdt", FdtXml.NsFdt);
            doc.AppendChild(fdt);
            XmlElement info = doc.CreateElement("DtmInfo", FdtXml.NsInformation);
            info.SetAttribute("access", FdtXml.Access(m_Access));
            info.AppendChild(FdtXml.VersionInformation(doc, m_Name, m_Vendor, m_Version, m_Date, null));
            XmlElement types = doc.CreateElement("DtmDeviceTypes", FdtXml.NsInformation);
            foreach (DeviceTypeInfo type in m_DeviceTypes)
            {
                types.AppendChild(type.ToXml(doc));
            }
            info.AppendChild(types);
            fdt.AppendChild(info);
            return doc.OuterXml;
        }
    }

    /// <summary>The instance's parameter information (IDtmParameter.GetParameters).</summary>
    public class ParameterInfo
    {
        private string m_Name = "";
        private DTMACCESS m_Access;
        private readonly List<string> m_Languages = new List<string>();
        private readonly List<string[]> m_BusCategories = new List<string[]>();

        internal ParameterInfo()
        {
        }

        internal string Vendor { get; private set; }

        internal string Version { get; private set; }

        internal DateTime Date { get; private set; }

        public string Description { get; set; }

        public string Tag { get; set; }

        public void Initialize(string name, string vendor, DTMACCESS access, string version, DateTime date)
        {
            m_Name = name ?? "";
            Vendor = vendor ?? "";
            m_Access = access;
            Version = version ?? "";
            Date = date;
        }

        public void AddLanguage(LANGUAGE_ID id)
        {
            string lcid = ((int)id).ToString(CultureInfo.InvariantCulture);
            if (!m_Languages.Contains(lcid))
            {
                m_Languages.Add(lcid);
            }
        }

        public void AddBusCategory(string protocolId, string protocolName, COMMTYPE type)
        {
            m_BusCategories.Add(new[] { protocolId ?? "", protocolName ?? "", FdtXml.CommType(type) });
        }

        /// <summary>fdt:VersionInformation, fdt:Languages and fdt:BusCategories of the DtmDevice element.</summary>
        internal void AppendTo(XmlElement device)
        {
            XmlDocument doc = device.OwnerDocument;
            XmlElement version = FdtXml.VersionInformation(doc, m_Name, Vendor ?? "", Version ?? "", Date, Description ?? "");
            version.SetAttribute("access", FdtXml.Access(m_Access));
            device.AppendChild(version);

            device.AppendChild(FdtXml.Languages(doc, m_Languages));
            device.AppendChild(FdtXml.BusCategories(doc, m_BusCategories));
        }
    }

    /// <summary>
    /// XPath over an XML document: prefix x is the document's default namespace, fdt (and every other
    /// prefix) the namespace the document declares for it. Throws on invalid XML.
    /// </summary>
    public class XmlSeeker
    {
        private readonly XmlDocument m_Doc;
        private readonly XmlNamespaceManager m_Namespaces;

        public XmlSeeker(string xml)
        {
            m_Doc = new XmlDocument();
            m_Doc.XmlResolver = null;
            m_Doc.LoadXml(xml);
            m_Namespaces = new XmlNamespaceManager(m_Doc.NameTable);
            foreach (XmlElement e in m_Doc.GetElementsByTagName("*"))
            {
                foreach (XmlAttribute a in e.Attributes)
                {
                    string prefix = a.Name == "xmlns" ? "x" : a.Prefix == "xmlns" ? a.LocalName : null;
                    if (prefix != null && a.Value != "" && !m_Namespaces.HasNamespace(prefix))
                    {
                        m_Namespaces.AddNamespace(prefix, a.Value);
                    }
                }
            }
        }

        public XmlNodeList SelectNodes(string xpath)
        {
            return m_Doc.SelectNodes(xpath, m_Namespaces);
        }

        public XmlNode SelectSingleNode(string xpath)
        {
            return m_Doc.SelectSingleNode(xpath, m_Namespaces);
        }
    }
}
