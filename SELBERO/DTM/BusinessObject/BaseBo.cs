/*
 * Base business object for a device DTM: derived classes register data items, commands, command
 * sequences, functions, print menus and cyclic readers through the Add methods, and this class
 * keeps them in lookup tables and reports them to the FDT frame as functions, device types and
 * parameters. The constructor loads the device description list and creates the data sets.
 * InitializeDataSet then picks a descriptor, loads default values and the range validator, and
 * notifies every item. Frame state changes, GUI writes, imports and transaction callbacks then
 * flow through the same tables. They set bus address and tag parameters, start direct device
 * writes, pause and restart cyclic readers around write blocks, and report initial upload
 * progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using CWGenericBase;
using Jigfdt.Fdt100;
using System.Xml;
using SELBERO.DTM.General;
using SELBERO.DTM.Communication;
using SELBERO.DTM.Validation;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.Printing;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.DeviceDescription;
using SELBERO.DTM.Functions;
using SELBERO.Language;
using System.Windows.Forms;
using SELBERO.DTM.Dtm;
using CWBaseDefinitions;

namespace SELBERO.DTM.BusinessObject
{
	[ComVisible(false)]
	public abstract class BaseBo : CWCustomBusinessObject, ITransactionCallback
    {
        #region Member

        /// <summary>
        /// true if all online variables should be part of the businessobject data set
        /// e.g. to support Divice Data Scripts for functions
        /// </summary>
        private bool m_SupportOnlineVariables = false;

        /// <summary>
        /// the list of all supported device descriptions
        /// </summary>
        private DeviceDescriptorList m_DeviceDescriptorList = null;

        /// <summary>
        /// device communication OK?
        /// </summary>
        private bool m_IsCommunicationSet = false;

        /// <summary>
        /// Every item added by AddDataItem goes into this list and, under its Id and Name, into the
        /// two dictionaries below, so all three always hold the same items; the list keeps the
        /// order in which items were added.
        /// </summary>
        private List<DataItem> m_DataItemList = new List<DataItem>();

        /// <summary>
        /// Lookup by numeric item id; GetDataItem(int) and WriteGUIValue resolve ids here, and a
        /// duplicate id makes AddDataItem throw.
        /// </summary>
        private Dictionary<int, DataItem> m_DataItemIdList = new Dictionary<int, DataItem>();

        /// <summary>
        /// Lookup by variable name; used by GetDataItem(string) and by SetInitialDefaultValues to
        /// match names read from the default file.
        /// </summary>
        private Dictionary<string, DataItem> m_DataItemNameList = new Dictionary<string, DataItem>();

        /// <summary>
        /// Descriptor chosen by InitializeDataSet; it stays null until that method runs.
        /// </summary>
        private DeviceDescriptor m_DeviceDescriptor = null;

        /// <summary>
        /// Range validator, created in InitializeDataSet only when the descriptor has a
        /// RangeFilename, and disposed in OnRelease; every validation path checks it for null
        /// first.
        /// </summary>
        private ValidationParameterList m_Validator = null;

        /// <summary>
        /// Id of the GUI variable that carries validation requests, and of the variable that
        /// receives the "name:+" or "name:-" result; -1 means not set, so WriteGUIValue never
        /// matches it until SetValidationVariables is called.
        /// </summary>
        private int m_ValidationVariable = -1;
        private int m_LastValidationFailVariable = -1;

        /// <summary>
        /// Functions keyed by FunctionId; AddFunction throws on a duplicate id, and
        /// GetDtmFunctions, InvokeFunction and GetDocumentation all look functions up here.
        /// </summary>
        private Dictionary<int, BaseFunction> m_FunctionList = new Dictionary<int, BaseFunction>();

        /// <summary>
        /// Holds at most one item per extension kind (the first one added); the state machine,
        /// ImportVariables and the change handlers use these items to keep bus address and tag in
        /// step with the frame.
        /// </summary>
        private Dictionary<enumExtensionVariable, DataItem> m_ExtensionVarList = new Dictionary<enumExtensionVariable, DataItem>();

        /// <summary>
        /// Print menus keyed by their VariableId; AddPrintMenu keeps the first menu for a key and
        /// GetPrintMenu looks it up by string.
        /// </summary>
        private Hashtable m_PrintMenus = null;

        /// <summary>
        /// Commands keyed by Hashkey and, when set, also by Hashkey2, so one command can appear
        /// under two keys; the four lists below hold the same command objects chosen by the flags
        /// passed to AddCmd.
        /// </summary>
        private Dictionary<string, BaseCmd> m_CmdList = null;
        private ArrayList m_UploadCmdList = null;
        private ArrayList m_DownloadCmdList = null;
        private ArrayList m_ConnectCmdList = null;
        private List<BaseCmd> m_PriorityCmdList = null;

        /// <summary>
        /// BeforeVariableWrite validates single GUI writes in TriggerGUIWrite and WriteGUIValue;
        /// BeforeDownload validates all device variables in ValidateDeviceVariables.
        /// </summary>
        private enumValidationMode m_ValidationMode = enumValidationMode.BeforeVariableWrite;

        /// <summary>
        /// CyclicCmdReader objects; Add and Remove lock on this list, Stop and Start walk it to
        /// pause or resume each reader.
        /// </summary>
        private ArrayList m_CyclicDataReaderList = null;

        private string m_DataPath = "";

        /// <summary>
        /// Named command groups; a variable found in a sequence is written with every command of
        /// that sequence instead of only its own command.
        /// </summary>
        private List<CmdSequence> m_SequenceList = new List<CmdSequence>();
        /// <summary>
        /// True while cyclic readers run; Stop and Start only act when this flag changes, so
        /// repeated calls do nothing.
        /// </summary>
        private bool m_CyclicDataReaderActive = true;

        /// <summary>
        /// Localisation object, created on first use of the DianavLoc property under m_LockObject.
        /// </summary>
        private DianavLoc m_DianavLoc = null;

        /// <summary>
        /// Guards only the lazy creation of m_DianavLoc.
        /// </summary>
        private object m_LockObject = new object();

        /// <summary>
        /// list to bring SingleDataAccess.DtmItemInfo to data access functions
        /// </summary>
        private Dictionary<string, SELBERO.DTM.SingleDataAccess.DtmItemInfo> m_InstanceDataInfoList = new Dictionary<string, SELBERO.DTM.SingleDataAccess.DtmItemInfo>();

        /// <summary>
        /// list to bring SingleDataAccess.DtmItemInfo to data access functions
        /// </summary>
        private Dictionary<string, SELBERO.DTM.SingleDataAccess.DtmItemInfo> m_DeviceDataInfoList = new Dictionary<string, SELBERO.DTM.SingleDataAccess.DtmItemInfo>();

        /// <summary>
        /// device data validation function
        /// </summary>
        private int? m_DeviceDataValidationFunctionId = null;


        /// <summary>
        /// Variables are directly written if control values are changed, no 
        /// download function is required. Works only if device is online
        /// </summary>
        private bool m_OnlineDirectWrite = false;

        /// <summary>
        /// current dtm state
        /// </summary>
        private FDT_STATE m_DtmState;

        #endregion

        #region Abstract Properties

        /// <summary>
        /// name of the DTM
        /// e.g. Sensor_1648_05.DtmName
        /// </summary>
        protected abstract string DtmName
        {
            get;
        }

        /// <summary>
        /// Vendor name for business logic
        /// e.g. Sensor_1648_05.VendorName
        /// </summary>
        protected abstract string DtmVendorName
        {
            get;
        }

        /// <summary>
        /// version information: Main Version
        /// </summary>
        protected abstract string DtmMainVersion
        {
            get;
        }

        /// <summary>
        /// version information: includes  patch version
        /// </summary>
        protected abstract string DtmVersion
        {
            get;
        }

        /// <summary>
        /// date when this version was created
        /// </summary>
        protected abstract DateTime DtmVersionDate
        {
            get;
        }

        /// <summary>
        /// Bus protocols the DTM supports or needs; GetDtmInformation and GetDtmParameters turn
        /// each entry into a bus category of the frame.
        /// </summary>
        protected abstract IList<DeviceBusCategory> DtmBusCategoryList
        {
            get;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Same as the full constructor with online variables off, direct write off and
        /// BeforeVariableWrite validation.
        /// </summary>
        public BaseBo(string datapath)
            : this(datapath, false, false, enumValidationMode.BeforeVariableWrite)
        { 
        }

        /// <summary>
        /// Same as the full constructor with BeforeVariableWrite validation.
        /// </summary>
        public BaseBo(string datapath, bool supportonlinevariables, bool onlinedirectwrite = false) :
            this(datapath, supportonlinevariables, onlinedirectwrite, enumValidationMode.BeforeVariableWrite)
        { 
        }

        //FDT: New Validation Mode: enumValidationMode.BeforeVariableWrite)
        public BaseBo(string datapath, bool supportonlinevariables, bool onlinedirectwrite, enumValidationMode validationmode)
        {
            // All command lists are created here before anything else, because derived classes add
            // commands to them right after construction.
            m_OnlineDirectWrite = onlinedirectwrite;
            m_ValidationMode = validationmode;
            m_CyclicDataReaderList = new ArrayList();
            m_CmdList = new Dictionary<string, BaseCmd>();

            m_UploadCmdList = new ArrayList();
            m_DownloadCmdList = new ArrayList();
            m_ConnectCmdList = new ArrayList();
            m_PriorityCmdList = new List<BaseCmd>();

            m_SupportOnlineVariables = supportonlinevariables;
            m_DataPath = datapath;

            // A derived class returns its own descriptor list from the virtual
            // GetDeviceDescriptorList; null selects the fallback list built from datapath in the
            // else branch.
            m_DeviceDescriptorList = GetDeviceDescriptorList();
            if (m_DeviceDescriptorList != null)
            {      // GSD or FDCL device).
                // A non-null but empty list only shows a message box; the object is still built
                // and InitializeDataSet later falls back to a dummy descriptor.
                if (m_DeviceDescriptorList.Count == 0)
                {
                    MessageBox.Show("No device description for path <" + datapath+"> defined!");
                }
            }
            else
            {               // HART device
                // The fallback list is read from datapath, and the message below names
                // Devicelist.xml in that folder when no device could be loaded.
                m_DeviceDescriptorList = new DeviceDescriptorList(datapath, null, true);
                if (m_DeviceDescriptorList.Count <= 0)
                {
                    MessageBox.Show("The device list using file <" + datapath + "\\Devicelist.xml> could not be initialized!");
                }
            }

            // The first data set argument is the online set; it exists only when online variables
            // are supported, otherwise only the offline set is created.
            if (m_SupportOnlineVariables)
            {
                SetDataSet(new CWBaseDataSet(), new CWBaseDataSet());
            }
            else
            {
                SetDataSet(null, new CWBaseDataSet());
            }

            m_PrintMenus = new Hashtable();
        }

        #endregion

        private void InitializeDianavLoc()
        {
            // Only the first caller creates the object; later callers find it set and return it,
            // so concurrent first access from several threads creates one instance.
            object monitor = m_LockObject;
            Monitor.Enter(monitor);
            try
            {
                if (m_DianavLoc == null)
                {
                    // Uses the base class DtmDataPath, not the constructor's datapath, to locate
                    // the localisation data.
                    m_DianavLoc = new DianavLoc(base.DtmDataPath);
                }
            }
            finally
            {
                Monitor.Exit(monitor);
            }
        }

        #region Events
        /// <summary>
        /// Raised by OnDtmStateChange with the new state after every frame state change handled in
        /// DTM_StateChange.
        /// </summary>
        public event EventHandler<SELBERO.DTM.General.BaseEventArgs<FDT_STATE>> DtmStateChanged;

        #endregion

        #region Initialization
        /// <summary>
        /// Subscribes to frame state changes once the base initialization is done; any exception is
        /// traced, not passed on, so a failed subscription leaves the state machine without
        /// callbacks.
        /// </summary>
        protected override void OnInitialized()
        {
            try
            {
                Tracer.TraceIn();
                
                base.OnInitialized();

                var delegatelist = DTMModule.Delegates;
                // From here on every frame state change reaches DTM_StateChange, which drives
                // communication flags, bus address and tag.
                delegatelist.DelegateStateChanged += DTM_StateChange;

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_BO, ex);
            }
        }

        #endregion
 
        #region StateMachine


        /// <summary>
        /// we need this callback to control communication line
        /// according to our DTM states
        /// </summary>
        /// <param name="oldState">old dtm state</param>
        /// <param name="newState">new dtm state</param>
        private void DTM_StateChange(FDT_STATE oldState, FDT_STATE newState)
        {
            try
            {
                Tracer.TraceIn();

                // Only three target states have extra work; for all others just the stored state
                // and the event below are updated.
                switch (newState)
                {
                    case FDT_STATE.FDT_ST_DISCONNECTDEVICE:

                        // Communication is released only when leaving SETCOMMPARAMETER for
                        // DISCONNECTDEVICE; other ways into DISCONNECTDEVICE keep the flag as it
                        // was.
                        if (oldState == FDT_STATE.FDT_ST_SETCOMMPARAMETER)
                        {
                            m_IsCommunicationSet = false;
                            OnCommunicationReleased();
                        }

                        break;
                    case FDT_STATE.FDT_ST_SETCOMMPARAMETER:

                        // The reverse transition sets the flag and lets every data item react
                        // through OnCommunicationSet.
                        if (oldState == FDT_STATE.FDT_ST_DISCONNECTDEVICE)
                        {
                            m_IsCommunicationSet = true;
                            OnCommunicationSet();
                        }
                        break;
                    // Before the frame switches to offline address setting, the current values of
                    // the extension variables are copied into the communication module and the DTM
                    // parameters; if several address kinds exist, each one overwrites BusAddress
                    // in turn, so UserAddress, handled last, wins.
                    case FDT_STATE.FDT_ST_SETADDRESSOFFLINE:

                        if (m_ExtensionVarList.ContainsKey(enumExtensionVariable.SlaveAddress))
                        {
                            DataItem item = m_ExtensionVarList[enumExtensionVariable.SlaveAddress];

                            base.CommModule.BusAddress = item.ValueObject;
                            base.DTMModule.Parameter.SetAddress(item.ValueObject.ToString().PadLeft(1, '0'));
                        }

                        if (m_ExtensionVarList.ContainsKey(enumExtensionVariable.MasterSlaveAddress))
                        {
                            DataItem item = m_ExtensionVarList[enumExtensionVariable.MasterSlaveAddress];

                            base.CommModule.BusAddress = item.ValueObject;
                            base.DTMModule.Parameter.SetPBInfo(item.ValueObject.ToString(), "");
                        }

                        if (m_ExtensionVarList.ContainsKey(enumExtensionVariable.UserAddress))
                        {
                            DataItem item = m_ExtensionVarList[enumExtensionVariable.UserAddress];

                            base.CommModule.BusAddress = item.ValueObject;
                            // The cast assumes DTMModule is a DeviceDTM; any other type throws
                            // here, the exception is traced, and m_DtmState is not updated for
                            // this change.
                            base.DTMModule.Parameter.UserDefinedBus = ((DeviceDTM)base.DTMModule).GetUserDefinedBusAddressInfo();
                        }

                        if (m_ExtensionVarList.ContainsKey(enumExtensionVariable.FdtTagName))
                        {
                            DataItem item = m_ExtensionVarList[enumExtensionVariable.FdtTagName];
                            base.DTMModule.Parameter.Tag = item.ValueObject.ToString();
                        }

                        break;
                }

                // The state is stored before subscribers are notified, so a DtmStateChanged
                // handler reading DtmState sees the new value.
                m_DtmState = newState;
                this.OnDtmStateChange(oldState, newState);

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_BO, ex);
            }
        }

        /// <summary>
        /// Last state received through DTM_StateChange; it keeps its default value until the first
        /// change arrives.
        /// </summary>
        public FDT_STATE DtmState
        {
            get { return m_DtmState; }
        }

        #endregion
 
        #region Interface Information
        /// <summary>
        /// DTM general description
        /// </summary>
        protected virtual string DtmDescription
        {
            get { return ""; }
        }

        /// <summary>
        /// Manufacturer Id (only needed MANUEL DTM)
        /// e.g. "54"
        /// </summary>
        protected virtual string ManufacturerId
        {
            get { return null; }
        }

        /// <summary>
        /// Device type Id (only needed MANUEL DTM)
        /// e.g. "53" for DS05
        /// </summary>
        protected virtual string DeviceTypeId
        {
            get { return null; }
        }

        /// <summary>
        /// The same dictionary AddCmd fills, handed out directly so derived classes can look up
        /// commands by hash key.
        /// </summary>
        protected Dictionary<string, BaseCmd> CmdList
        {
            get { return m_CmdList; }
        }

        protected Dictionary<int, BaseFunction> FunctionList
        {
            get { return m_FunctionList; }
        }

        #endregion

        /// <summary>
        /// the FDT Tag
        /// </summary>
        public DataItem<string> DataItemFdtTag
        {
            get;
            private set;
        }

        public ValidationParameterList Validator
        {
            get { return m_Validator; }
        }

        /// <summary>
        /// Creates the localisation object on first read through InitializeDianavLoc, so it is
        /// never null for callers.
        /// </summary>
        public DianavLoc DianavLoc
        {
            get
            {
                InitializeDianavLoc();

                return m_DianavLoc;
            }
        }

        public DeviceDescriptorList DeviceDescriptorList
        {
            get { return m_DeviceDescriptorList; }
        }

        internal ArrayList ConnectCmdList
        {
            get { return m_ConnectCmdList; }
        }

        public List<BaseCmd> PriorityCmdList 
        {
            get { return m_PriorityCmdList; }
        }

        public ArrayList UploadCmdList
        {
            get { return m_UploadCmdList; }
        }

        public ArrayList DownloadCmdList
        {
            get { return m_DownloadCmdList; }
        }

        protected string DataPath
        {
            get { return m_DataPath; }
        }

        public DeviceDescriptor DeviceDescriptor
        {
            get { return m_DeviceDescriptor; }
        }

        /// <summary>
        /// is device communication currently ok?
        /// </summary>
        public bool IsCommunicationSet
        {
            get { return m_IsCommunicationSet; }
        }

        /// <summary>
        /// return true if FDT is in Online State
        /// at Commissioning
        /// </summary>
        public bool IsOnline
        {
            // Reads the frame state directly; any exception while reading it, for example before
            // DTMModule is ready, is swallowed and reported as offline.
            get
            {
                bool bStatus = false;
                try
                {
                    bStatus = (DTMModule.CurrentState == FDT_STATE.FDT_ST_ONLINE);
                }
                catch { }
                return bStatus;
            }
        }

        /// <summary>
        /// Data Item that triggers Validation
        /// </summary>
        internal int ValidationVariable
        {
            get { return m_ValidationVariable; }
        }

        /// <summary>
        /// DataItem to save variable id that validation has failed
        /// </summary>
        internal int LastValidationFailVariable
        {
            get { return m_LastValidationFailVariable; }
        }

        /// <summary>
        /// - true if all online variables should be part of the businessobject data set
        /// e.g. to support Divice Data Scripts for functions
        /// - no effect for FdtRFC
        /// </summary>
        public bool SupportOnlineVariables
        {
            get { return m_SupportOnlineVariables; }
        }

        /// <summary>
        /// List of DtmItemInfo-Variables to be used by single data access 
        /// </summary>
        internal Dictionary<string, SingleDataAccess.DtmItemInfo> InstanceDataInfoList
        {
            get { return m_InstanceDataInfoList; }
        }

        /// <summary>
        /// List of DtmItemInfo-Variables to be used by single data access 
        /// </summary>
        internal Dictionary<string, SingleDataAccess.DtmItemInfo> DeviceDataInfoList
        {
            get { return m_DeviceDataInfoList; }
        }

        public List<DataItem> DataItemList
        {
            get { return m_DataItemList; }
        }

        public virtual List<DataItem> ExportDataItemList
        {
            // Returns a new list holding the same items, so callers can add or remove entries
            // without changing the business object's own list.
            get { return new List<DataItem>(m_DataItemList); }
        }

        /// <summary>
        /// can be overloaded to set the active state of a variable at
        /// commissioning/ offline state
        /// </summary>
        /// <param name="variablename">the variable name</param>
        /// <returns>is variable active, per default active</returns>
        public virtual bool IsDeviceVariableActive(string variablename)
        {
            return true;
        }

        /// <summary>
        /// call this method for critical functions especially at downlaod:
        /// to avoid overloading of device communication
        /// </summary>
        public void CyclicDataReaderStop()
        {
            // Each reader is told Download(true) to pause; the flag makes a second Stop do nothing
            // until Start is called.
            if (m_CyclicDataReaderActive)
            {
                m_CyclicDataReaderActive = false;
                foreach (CyclicCmdReader reader in m_CyclicDataReaderList)
                {
                    reader.Download(true);
                }
            }
        }

        /// <summary>
        /// call this method at end of critical functions: so cyclic data readers are restarted
        /// </summary>
        public void CyclicDataReaderStart()
        {
            // Counterpart of CyclicDataReaderStop; OnTransactionBlockStateChange calls it when a
            // write block ends, so readers resume after every download.
            if (!m_CyclicDataReaderActive)
            {
                m_CyclicDataReaderActive = true;
                foreach (CyclicCmdReader reader in m_CyclicDataReaderList)
                {
                    reader.Download(false);
                }
            }
        }

        #region Overloads from DtmObject.DtmBase
        /// <summary>
        /// called when dtm state is changing
        /// </summary>
        /// <param name="oldState"></param>
        /// <param name="newState"></param>
        protected virtual void OnDtmStateChange(FDT_STATE oldState, FDT_STATE newState)
        {
            // Only the new state is passed in the event arguments; the old state is not forwarded.
            if (DtmStateChanged != null)
            {
                DtmStateChanged(this, new SELBERO.DTM.General.BaseEventArgs<FDT_STATE>(newState));
            }
        }

        /// <summary>
        /// get the functions to call user-UIs and perform standard function
        /// overloaded for FDT32 and FDTDotNet
        /// </summary>
        /// <param name="funcinfo"></param>
        public virtual void GetDtmFunctions(FunctionInfo funcinfo)
        {
            // Each function is reported with availability: invisible gives STATUS_POWER, visible
            // but disabled gives STATUS_NONE, otherwise STATUS_CONNECTED. Functions that are none
            // of the three kinds checked below are not reported.
            foreach (KeyValuePair<int, BaseFunction> funcPair in m_FunctionList)
            {
                var function = funcPair.Value;

                STATUS availabilityFlags = STATUS.STATUS_CONNECTED;

                if (!function.IsVisible)
                {
                    availabilityFlags = STATUS.STATUS_POWER;
                }
                else if (!function.IsEnabled)
                {
                    availabilityFlags = STATUS.STATUS_NONE;
                }

                if (function is UIStandardFunction)
                {
                    var uiStandard = function as UIStandardFunction;

                    // -1 is kept for non-modal standard functions; only Modal ones are bound to
                    // the FDT container application id.
                    APPLIDS type = (APPLIDS)(-1);

                    FEATURE feature = FEATURE.FUNCFEATURE_NEEDSDATAEXCHANGE;

                    if (uiStandard.UiType == enumUIStandardType.Modal)
                    {
                        type = APPLIDS.APPLID_FDTCONTAINER;
                    }

                    if (uiStandard.IsPrintable)
                    {
                        feature |= FEATURE.FUNCFEATURE_HASPRINTOUTPUT;
                    }

                    funcinfo.AddStandardFunction(type, "", "", function.FunctionId, availabilityFlags, feature,
                        "", "", DATASET.DATASET_OFFLINE, uiStandard.ProgId);

                }
                else if (function is UIUserFunction)
                {
                    var uiUser = function as UIUserFunction;

                    FEATURE feature = FEATURE.FUNCFEATURE_NEEDSDATAEXCHANGE;

                    if (uiUser.IsPrintable)
                    {
                        feature |= FEATURE.FUNCFEATURE_HASPRINTOUTPUT;
                    }

                    // The label is looked up by the function variable's name; when no label exists
                    // GetLangString wraps the default again, so a variable named FuncSetup shows
                    // as ##FuncSetup##.
                    funcinfo.AddUserFunction(GetLangString(uiUser.Variable.ToString(),
                        "#" + uiUser.Variable.ToString() + "#"),
                        "", "", function.FunctionId, availabilityFlags, feature,
                        "", "", DATASET.DATASET_OFFLINE, uiUser.ProgId);
                }
                else if (function is ActionFunction)
                {
                    var uiAction = function as ActionFunction;

                    // Action functions report no features and no ProgId, since they run through
                    // InvokeFunction rather than a user interface.
                    FEATURE feature = 0;

                    funcinfo.AddUserFunction(GetLangString(uiAction.Variable.ToString(),
                        "#" + uiAction.Variable.ToString() + "#"),
                        "", "", function.FunctionId, availabilityFlags, feature,
                        "", "", DATASET.DATASET_OFFLINE, "");

                }

            }
        }
        
        /// <summary>
        /// overload for FDT32 and FDT.Net
        /// </summary>
        /// <param name="dtminfo"></param>
        public virtual void GetDtmInformation(InformationInfo dtminfo)
        {
            // Read once and added to every device type below; reading it creates the localisation
            // object if needed.
            var languages = DianavLoc.GetSupportedLanguages();

            dtminfo.Initialize(DtmName, DtmVendorName, DTMACCESS.DTMACC_UNRESTRICTED, DtmMainVersion, DtmVersionDate);

            // One device type entry per device description, all sharing the DTM's vendor name,
            // version and date.
            foreach (var desc in this.DeviceDescriptorList.GetDeviceDescriptionList())
            {
                DeviceTypeInfo devinfo = new DeviceTypeInfo(desc.DeviceName, DtmVendorName,
                    desc.ManufacturerId, desc.DeviceTypeId, desc.SubDeviceTypeId,
                    DTMACCESS.DTMACC_UNRESTRICTED, DtmVersion, DtmVersionDate);

                foreach (var busdesc in this.DtmBusCategoryList)
                {
                    COMMTYPE type;
                    if (busdesc.CommunicationType == enumCommunicationType.Supported)
                    {
                        type = COMMTYPE.COMMTYPE_SUPPORTED;
                    }
                    else if (busdesc.CommunicationType == enumCommunicationType.Required)
                    {
                        type = COMMTYPE.COMMTYPE_NEEDED;
                    }
                    else
                    {
                        type = COMMTYPE.COMMTYPE_UNSPECIFIED;
                    }
                    devinfo.AddBusCategory(busdesc.ProtocolId, busdesc.ProtocolName, type);

                }

                foreach (int langId in languages)
                {
                    devinfo.AddLanguage(langId.ToString());
                }

                // An empty icon string means no icon is set.
                if (desc.DeviceIcon != "")
                {
                    devinfo.SetIcon(desc.DeviceIcon);
                }
 
                if (!string.IsNullOrEmpty(desc.Description))
                {
                    // The description is written into a private field of DeviceTypeInfo by name
                    // through ToolFunctions.SetPrivateProperty.
                    ToolFunctions.SetPrivateProperty(devinfo, "_strGSDInfo", desc.Description);
                }

                dtminfo.AddDeviceType(devinfo);
            }
        }

        /// <summary>
        /// Parameterinformation (FDTDotNet)
        /// </summary>
        /// <param name="parameterinfo"></param>
        public virtual void GetDtmParameters(ParameterInfo parameterinfo)
        {
            // Parameter information uses the device name of the running DTM module and the full
            // DtmVersion, while GetDtmInformation uses DtmMainVersion for the DTM itself.
            var languages = DianavLoc.GetSupportedLanguages();

            parameterinfo.Initialize(DTMModule.DtmDeviceName, DtmVendorName, DTMACCESS.DTMACC_UNRESTRICTED, DtmVersion, DtmVersionDate);

            parameterinfo.Description = this.DtmDescription;

            foreach (int langId in languages)
            {
                parameterinfo.AddLanguage((LANGUAGE_ID)langId);
            }

            // Same mapping of communication types as in GetDtmInformation.
            foreach (var busdesc in this.DtmBusCategoryList)
            {
                COMMTYPE type;
                if (busdesc.CommunicationType == enumCommunicationType.Supported)
                {
                    type = COMMTYPE.COMMTYPE_SUPPORTED;
                }
                else if (busdesc.CommunicationType == enumCommunicationType.Required)
                {
                    type = COMMTYPE.COMMTYPE_NEEDED;
                }
                else
                {
                    type = COMMTYPE.COMMTYPE_UNSPECIFIED;
                }
                parameterinfo.AddBusCategory(busdesc.ProtocolId, busdesc.ProtocolName, type);
            }

            // The tag is reported only when an FdtTagName extension item was added through
            // AddDataItem.
            if (this.DataItemFdtTag != null)
            {
                parameterinfo.Tag = this.DataItemFdtTag.Value;
            }
        }

        #endregion

        #region Documentation

        /// <summary>
        /// Follows function id to its PrintVariable, to the print menu registered under that
        /// variable's string form, to the XML built by the menu; returns true only when that XML is
        /// non-empty, and leaves xmlstr empty otherwise.
        /// </summary>
        internal bool GetDocumentation(int functionid, out string xmlstr)
        {
            bool bStatus = false;
            xmlstr = "";

            if (m_FunctionList.ContainsKey(functionid))
            {
                BaseFunction function = m_FunctionList[functionid];

                if (function.PrintVariable != null)
                {
                    PrintRootMenu rootmenu = GetPrintMenu(function.PrintVariable.ToString());

                    if (rootmenu != null)
                    {
                        xmlstr = rootmenu.GetPrintXml(DTMModule);
                        bStatus = !string.IsNullOrEmpty(xmlstr);
                    }
                }
            }
            return bStatus;
        }

        #endregion
        
        #region FunctionCalls

        /// <summary>
        /// Only ActionFunction entries can be invoked; for unknown ids or other function kinds it
        /// returns false and sends no finished event.
        /// </summary>
        internal bool InvokeFunction(string invokeid, int functionid, string functioncall)
        {
            bool bStatus = false;
            
            try
            {
                Tracer.TraceIn();

                if (m_FunctionList.ContainsKey(functionid))
                {
                    ActionFunction act = m_FunctionList[functionid] as ActionFunction;
                    if (act != null)
                    {
                        // If the callback throws, the catch below traces it, the result stays
                        // false and OnInvokedFunctionFinished is not raised.
                        act.Callback(invokeid, functionid, functioncall);
                        bStatus = true;

                        this.DTMModule.Events.OnInvokedFunctionFinished(invokeid, true);
                    }
                }

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_BO, ex);
            }
            return bStatus;
        }

        #endregion

        #region Communication

        /// <summary>
        /// Called from DTM_StateChange when communication parameters are set; each data item gets
        /// the notice in list order.
        /// </summary>
        protected virtual void OnCommunicationSet()
        {
            foreach (var item in m_DataItemList)
            {
                item.OnCommunicationSet();
            }
        }

        /// <summary>
        /// Exceptions from any item are traced and stop the loop, so later items are not notified
        /// in that case.
        /// </summary>
        protected virtual void OnCommunicationReleased()
        {
            try
            {
                Tracer.TraceIn();

                foreach (var item in m_DataItemList)
                {
                    item.OnCommunicationReleased();
                }

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_BO, ex);
            }
        }

        // release is possible only if all required data have been uploaded
        internal bool PrepareToReleaseCommunication()
        {
            // Result starts false so an exception before the loop finishes reports that release is
            // not possible.
            bool bStatus = false;
            try
            {
                Tracer.TraceIn();

                // With items, the first item that is not ready ends the loop and decides the
                // result; with no items release is always allowed.
                if (m_DataItemList.Count > 0)
                {

                    foreach (DataItem dataitem in m_DataItemList)
                    {
                        bStatus = dataitem.PrepareToReleaseCommunication();
                        if (bStatus == false)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    bStatus = true;
                }

                Tracer.TraceOut();

            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_BO, ex);
            }
            return bStatus;
        }

        #endregion Communication
        #region Initialize DataSet for DTMs
        /// <summary>
        /// Hook called from InitializeDataSet after the descriptor is chosen and before default
        /// values and validator are loaded.
        /// </summary>
        protected virtual void OnInitializeDataset(DeviceDescriptor devdesc)
        {
        }

        /// <summary>
        /// Hook called at the end of InitializeDataSet, after every item has received
        /// OnItemChanged(false).
        /// </summary>
        protected virtual void OnInitializeFinished()
        {
        }

        #endregion Initialize DataSet for DTM's

        #region Overloaded methods

        /// <summary>
        /// prepare for start of external data download
        /// - activates a flag to check within Initialize User Events if values should be written
        /// </summary>
        /// <returns>true: download is required, false: no download</returns>
        public virtual bool PrepareDownload()
        {
            // Default allows the download; derived classes can return false to skip it.
            bool bStatus = true;

            return bStatus;
        }

        /// <summary>
        /// try to perform a variable download
        /// </summary>
        /// <returns>true: download successfull</returns>
        public bool PerformDownload()
        {
            bool bStatus = false;

            // Download and upload are only possible when the communication module is a DeviceComm;
            // otherwise both report false.
            var commodule = base.CommModule as DeviceComm;

            if (commodule != null)
            {
                bStatus = commodule.PerformDownload();
            }
            return bStatus;
        }

        /// <summary>
        /// perform an external data upload
        /// </summary>
        /// <returns>true: if upload is successfull</returns>
        public bool PerformUpload()
        {
            bool bStatus = false;

            var commodule = base.CommModule as DeviceComm;

            if (commodule != null)
            {
                bStatus = commodule.PerformUpload();
            }
            return bStatus;
        }

        /// <summary>
        /// returns null for commGSD - need to be overloaded to access the right
        /// path for sensor and actor.
        /// mostly the devicelist of a DTM family is stored under 
        /// .. RenraFen\[DtmFamily]..\Devicelist.xml.
        /// 
        /// FDCL:         return new DeviceDescriptorList(DataPath, "Devicelist.xml");
        /// </summary>
        protected virtual DeviceDescriptorList GetDeviceDescriptorList()
        {
            // Null makes the constructor build the fallback list from the data path.
            return null;
        }


        /// <summary>
        /// Overloadable routine, is called during reset all variables to default with no question
        /// </summary>
        public virtual void OnResetAllVariablesToDefault()
        {
        }

        /// <summary>
        /// get the value of the validation variable
        /// </summary>
        /// <returns>list with all variable</returns>
        public virtual List<object> GetValidationValue(string varname, string validationvarname)
        {
            // Returns an empty list when the validation variable name is unknown (id not above 0),
            // otherwise one element with its offline value.
            var returnlist = new List<object>();

            int id = GetIdByName(DATASET.DATASET_OFFLINE, validationvarname);
            if (id > 0)
            {
                returnlist.Add(GetObject(DATASET.DATASET_OFFLINE, id).Value);
            }

            return returnlist;
        }

        #endregion

        #region Validation Device Data

        /// <summary>
        /// run validation on device related variables only
        /// </summary>
        /// <returns></returns>
        internal bool ValidateDeviceVariables()
        {
            bool bStatus = true;

            // Runs only in BeforeDownload mode and with a validator; in any other case the result
            // is true.
            if (m_Validator != null && m_ValidationMode == enumValidationMode.BeforeDownload)
            {
                // Only device variables are checked, and the first failing one ends the loop with
                // false.
                foreach (DataItem item in this.m_DataItemList)
                {
                    if (item.IsDeviceVariable)
                    {
                        object value = item.ValueObject;
                        bool validatorerror = false;
                        // The value is passed by reference, but the possibly changed value is not
                        // written back to the item here.
                        if (!m_Validator.ValidateValue(item.Id, ref value, ref validatorerror, true, null))
                        {
                            bStatus = false;
                            break;
                        }
                    }
                }
            }
            return bStatus;
        }

        #endregion Validation Device Data

        #region Externally accessible methods 

        /// <summary>
        /// get a dataitem object per enum id from business object dataset
        /// </summary>
        /// <param name="enumitem">enum item id</param>
        /// <returns>the found data item or null</returns>
        public DataItem GetDataItem(Enum enumitem)
        {
            // The enum is converted to its integer value, so enum members must equal the data item
            // ids.
            return GetDataItem(Convert.ToInt32(enumitem));
        }

        public DataItem<T> GetDataItem<T>(Enum enumitem)
        {
            // The cast throws InvalidCastException when the item is not a DataItem<T>; a missing
            // item gives null.
            return (DataItem<T>)GetDataItem(Convert.ToInt32(enumitem));
        }

        /// <summary>
        /// get the datatitem object per id from businessobject dataset
        /// </summary>
        /// <param name="id">item id</param>
        /// <returns>the found data item or null</returns>
        public DataItem GetDataItem(Int32 id)
        {
            // Returns null for unknown ids instead of throwing.
            if (m_DataItemIdList.ContainsKey(id))
            {
                return (DataItem)m_DataItemIdList[id];
            }
            return null;
        }

        public DataItem<T> GetDataItem<T>(Int32 id)
        {
            return (DataItem<T>)GetDataItem(id);
        }

        /// <summary>
        /// get the datitem object per variable name from businessobject dataset
        /// </summary>
        /// <param name="name">variable name</param>
        /// <returns>the found data item or null</returns>
        public DataItem GetDataItem(String name)
        {
            if (m_DataItemNameList.ContainsKey(name))
            {
                return (DataItem)m_DataItemNameList[name];
            }
            return null;
        }

        public DataItem<T> GetDataItem<T>(String name)
        {
            // Same as the non-generic lookup by name, with the cast to DataItem<T> that throws on
            // a type mismatch.
            if (m_DataItemNameList.ContainsKey(name))
            {
                return (DataItem<T>)m_DataItemNameList[name];
            }
            return null;
        }

        /// <summary>
        /// open a modal dialog to display the given user interface
        /// </summary>
        /// <param name="functionid">functionid Variable Id WindowControlId</param>
        /// <returns>true if dialog could be opened</returns>
        public bool OpenModalDialog(int functionid)
        {
            bool bStatus = false;

            // Both the DTM and its container must support the needed interfaces; otherwise no
            // request is sent and the result is false.
            var dtm = DTMModule as IBaseDtmAccess;

            if (dtm != null)
            {
                IFdtActiveX2 fdtActivex = dtm.FDTContainer as IFdtActiveX2;

                if (fdtActivex != null)
                {
                    // FDT function call request naming only the function id; the container opens
                    // that function's control as a modal dialog.
                    string request = "<?xml version=\"1.0\"?>\n"
                        + "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:func=\"x-schema:DTMFunctionsSchema.xml\" xmlns:appId=\"x-schema:FDTApplicationIdSchema.xml\" xmlns:ops=\"x-schema:FDTOperationPhaseSchema.xml\" >\n"
                        + " <FDTFunctionCall func:functionId=\"" + functionid.ToString() + "\"/>\n"
                        + "</FDT>";

                    bStatus = fdtActivex.OpenDialogActiveXControlRequest(DTMModule.SystemTag, request);
                }
            }

            return bStatus;
        }

        /// <summary>
        /// open a window to display the given user interface
        /// - small window without ok cancel buttons
        /// </summary>
        /// <param name="functionid">functionid Variable Id WindowControlId</param>
        /// <returns>true if window could be opened</returns>
        public bool OpenWindow(int functionid)
        {
            bool bStatus = false;

            var dtm = DTMModule as IBaseDtmAccess;

            if (dtm != null)
            {
                // Uses the non-modal IFdtActiveX request with the same function call XML as
                // OpenModalDialog.
                IFdtActiveX fdtActivex = dtm.FDTContainer as IFdtActiveX;
                
                if (fdtActivex != null)
                {
                    string request = "<?xml version=\"1.0\"?>\n"
                        + "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:func=\"x-schema:DTMFunctionsSchema.xml\" xmlns:appId=\"x-schema:FDTApplicationIdSchema.xml\" xmlns:ops=\"x-schema:FDTOperationPhaseSchema.xml\" >\n"
                        + " <FDTFunctionCall func:functionId=\"" + functionid.ToString() + "\"/>\n"
                        + "</FDT>";

                    bStatus = fdtActivex.OpenActiveXControlRequest(DTMModule.SystemTag, request);
                }

            }

            return bStatus;
        }
        
        public SELBERO.DTM.DataItems.DataItem GetExtensionVar(enumExtensionVariable extensionvar)
        {
            // Null when no item of that extension kind was added.
            if (m_ExtensionVarList.ContainsKey(extensionvar))
            {
                return m_ExtensionVarList[extensionvar];
            }
            return null;
        }

        /// <summary>
        /// Finds a command by either of its hash keys; null when not registered.
        /// </summary>
        public BaseCmd GetCmd(String hashkey)
        {
            BaseCmd cmd = null;
            if (m_CmdList.ContainsKey(hashkey))
            {
                cmd = (BaseCmd)m_CmdList[hashkey];
            }
            return cmd;
        }

        /// <summary>
        /// Search the associated command object to a specific variable id.
        /// Variable may be part of a command that handles several variables
        /// </summary>
        /// <param name="varid">variable to search</param>
        /// <returns>found command</returns>
        public virtual BaseCmd GetCmd(int varid)
        {
            BaseCmd cmd = null;

            // Linear search in dictionary order; a command stored under two keys may be seen
            // twice, but the first match is returned either way.
            foreach (var pair in this.m_CmdList)
            {
                if (pair.Value.VarList.Contains(varid))
                {
                    cmd = pair.Value;
                    break;
                }
            }
            return cmd;
        }

        /// <summary>
        /// Returns the first registered sequence whose commands contain the variable, or null when
        /// the variable belongs to no sequence.
        /// </summary>
        public virtual CmdSequence GetSequence(int varid)
        {
            CmdSequence sequencefound = null;

            foreach (CmdSequence sequence in m_SequenceList)
            {
                if (sequence.ContainsVar(varid))
                {
                    sequencefound = sequence;
                    break;
                }
            }

            return sequencefound;
        }

        /// <summary>
        /// is parameter changed in GUI
        /// </summary>
        /// <returns></returns>
        public bool DeviceParameterChanged()
        {
            // True as soon as one device variable is flagged for writing; items that are not
            // device variables never count.
            bool bStatus = false;
            foreach (DataItem item in DataItemList)
            {
                if (item.IsDeviceVariable && item.HasToBeWritten)
                {
                    bStatus = true;
                    break;
                }
            }
            return bStatus;
        }

        /// <summary>
        /// get the print structures for a variable id
        /// </summary>
        /// <param name="variableid">the variabelid</param>
        /// <returns>structure or nil</returns>
        public PrintRootMenu GetPrintMenu(string variableid)
        {
            // Null when no menu was registered for that key.
            PrintRootMenu foundMenu = null;

            if (m_PrintMenus.ContainsKey(variableid))
            {
                foundMenu = m_PrintMenus[variableid] as PrintRootMenu;
            }
            return foundMenu;
        }

        /// <summary>
        /// set the ids of the image and text variable used to set backgorund image and
        /// texts on GUI
        /// </summary>
        /// <param name="validationvar">id of the validation result text (normal)</param>
        /// <param name="lastvaidationfailvar">id of the validation result text (red)</param>
        public void SetValidationVariables(int validationvar, int lastvaidationfailvar)
        {
            // Both ids are used by WriteGUIValue: a GUI write to validationvar starts a validation
            // whose result text goes to lastvaidationfailvar.
            m_ValidationVariable = validationvar;
            m_LastValidationFailVariable = lastvaidationfailvar;
        }

        /// <summary>
        /// Copies the tag attribute of the FDT XML into the tag item, when one exists, and flags it
        /// for writing so it reaches the device.
        /// </summary>
        internal void SetParameters(String parameterPath, String FdtXmlDocument)
        {
            XmlSeeker xmlSeeker = new XmlSeeker(FdtXmlDocument);
            XmlNode xmNode = null;

            if (this.DataItemFdtTag != null)
            {
                xmNode = xmlSeeker.SelectSingleNode("//x:FDT/x:DtmDevice/@fdt:tag");
                if (xmNode != null)
                {
                    DataItemFdtTag.Value = xmNode.InnerText;
                    DataItemFdtTag.HasToBeWritten = true;
                }
            }
        }

        /// <summary>
        /// GUI function: reset all variables to offline default
        /// </summary>
        /// <param name="msgid">id of message for warning</param>
        /// <returns></returns>
        public bool ResetAllValuesToDefault(string msgid)
        {
            bool bStatus = false;

            // A non-empty message id asks a Yes/No question with No as default, and only Yes
            // resets; an empty id resets without asking.
            if (msgid != "")
            {
                string text = GetLangStringMsg(msgid, "");
                bStatus = (DTMModule.Dialog.FdtMessageBox(text, MSGBOXTYPE.MSGBOXTYPE_QUESTION,
                    MSGBOXBTNGROUP.MSGBOXBTNGROUP_YESNO, MSGBOXBTN.MSGBOXBTN_NO) == MSGBOXBTN.MSGBOXBTN_YES);
            }
            else
            {
                bStatus = true;
            }

            if (bStatus)
            {
                // set all variables to their default value
                foreach (DataItem item in DataItemList)
                {
                    // Items that do not support reset keep their values; reset device variables
                    // are flagged so the next download writes them.
                    if (item.SupportResetToDefault)
                    {
                        item.ValueObject = item.DefaultValueObject;
                        if (item.IsDeviceVariable)
                        {
                            item.HasToBeWritten = true;
                        }
                    }
                }
                // Called only after the reset has happened, not when the user answered No.
                OnResetAllVariablesToDefault();
            }

            return bStatus;
        }

        #endregion Externally accessible methods 

        #region Public methods for business objects

        /// <summary>
        /// Add a function to the function list to implement the business logic functionality
        /// in Gui.cs functions
        /// </summary>
        /// <param name="function"></param>
        public void AddFunction(BaseFunction function)
        {
            // Dictionary.Add throws on a duplicate FunctionId.
            m_FunctionList.Add(function.FunctionId, function);

            // Remembers the device data validation function that ValidateOnlineOfflineData opens;
            // with several such functions the last one added wins.
            if (function.FunctionType == enumFunctionType.ConnectDataValidation)
            {
                m_DeviceDataValidationFunctionId = function.FunctionId;
            }
        }

        /// <summary>
        /// Add a dataitem to the dataitem-list to implement the business logic functionality
        /// in generic business object when writing/reading values from logic
        /// </summary>
        /// <param name="item"></param>
        public void AddDataItem(DataItem item)
        {
            // The generic data object must exist before the item is stored, because the delegate
            // and data type code below use item.GenericDataObject.
            item.CreateGenericDataObject(this);
            m_DataItemList.Add(item);
            // Ids and names must be unique; Dictionary.Add throws on a duplicate after the item is
            // already in m_DataItemList.
            m_DataItemIdList.Add(item.Id, item);
            m_DataItemNameList.Add(item.Name, item);

            // Only the first item of each extension kind is registered and wired to a change
            // handler; later items of the same kind stay ordinary items.
            if (item.ExtensionVariable != enumExtensionVariable.None
             && !m_ExtensionVarList.ContainsKey(item.ExtensionVariable))
            {
                m_ExtensionVarList.Add(item.ExtensionVariable, item);

                switch (item.ExtensionVariable)
                {
                    case enumExtensionVariable.SlaveAddress:
                        item.GenericDataObject.AddDelegate(OnSlaveAddressChanged);
                        break;
                    case enumExtensionVariable.MasterSlaveAddress:
                        item.GenericDataObject.AddDelegate(OnMasterSlaveAddressChanged);
                        break;
                    case enumExtensionVariable.UserAddress:
                        item.GenericDataObject.AddDelegate(OnUserAddressChanged);
                        break;
                    case enumExtensionVariable.FdtTagName:
                        item.GenericDataObject.AddDelegate(OnFdtTagChanged);
                        // The tag item must be a DataItem<string>, or this cast throws.
                        this.DataItemFdtTag = (DataItem<string>)item;
                        break;
                }
            }

            // Items offered for single data access are described only when both SemanticId and
            // ApplicationDomain are set; others are silently left out.
            if (item.SingleDataAccess != enumSingleDataAccess.NoAccess || item.SingleDeviceDataAccess != enumSingleDataAccess.NoAccess)
            {
                if (!string.IsNullOrEmpty(item.SemanticId) && !string.IsNullOrEmpty(item.ApplicationDomain))
                {
                    SingleDataAccess.Data.enumFDTDataType datatype = SingleDataAccess.Data.enumFDTDataType.Type_dtmSpecific;

                    // Maps generic data types to FDT data types: byte, float, int, unsigned and
                    // ascii; BOOL is reported as int, and any unlisted type stays
                    // Type_dtmSpecific.
                    switch (item.GenericDataObject.DataType)
                    {
                        case DATATYPES.DATATYP_BYTE:
                            datatype = SingleDataAccess.Data.enumFDTDataType.Type_byte;
                            break;

                        case DATATYPES.DATATYP_FLOAT:
                            datatype = SingleDataAccess.Data.enumFDTDataType.Type_float;
                            break;

                        case DATATYPES.DATATYP_INTEGER:
                            datatype = SingleDataAccess.Data.enumFDTDataType.Type_int;
                            break;

                        case DATATYPES.DATATYP_BOOL:
                            datatype = SingleDataAccess.Data.enumFDTDataType.Type_int;
                            break;

                        case DATATYPES.DATATYP_STRING:
                            datatype = SingleDataAccess.Data.enumFDTDataType.Type_ascii;
                            break;

                        case DATATYPES.DATATYP_UI:
                            datatype = SingleDataAccess.Data.enumFDTDataType.Type_unsigned;
                            break;
                    }

                    string datasemanticname = null;

                    //only apply the semantic name if it is a constant device data name without underscore 
                    if (item.Name.StartsWith("Var"))
                    {
                        datasemanticname = item.Name.Substring(3);
                    }

                    if (item.SingleDataAccess != enumSingleDataAccess.NoAccess)
                    {
                        // Offline access reads the offline data set and uses ReadOnlyOffline; any
                        // other access value uses the online set and ReadOnlyOnline.
                        DATASET dataset = item.SingleDataAccess == enumSingleDataAccess.OfflineData ? DATASET.DATASET_OFFLINE : DATASET.DATASET_ONLINE;
                        var readonlyhandle = item.SingleDataAccess == enumSingleDataAccess.OfflineData ? item.ReadOnlyOffline : item.ReadOnlyOnline;

                        var newinfo = new SingleDataAccess.DtmItemInfo(item.Id, dataset, item.Name, datatype, SingleDataAccess.Data.enumFDTItemType.Type_specific, 
                            datasemanticname, item.SemanticId, item.ApplicationDomain);

                        // Write access is granted only for ReadWrite handling; all other handling
                        // leaves the entry read-only.
                        if (readonlyhandle == enumReadOnlyHandling.ReadWrite)
                        {
                            newinfo.WriteAccess = true;
                        }
                        // Keyed by item name, so a second item with the same name would throw,
                        // though AddDataItem already fails earlier for duplicate names.
                        m_InstanceDataInfoList.Add(item.Name, newinfo);
                    }

                    // Device data info is built the same way but from SingleDeviceDataAccess, so
                    // one item can appear in both lists with different data sets.
                    if (item.SingleDeviceDataAccess != enumSingleDataAccess.NoAccess)
                    {
                        DATASET dataset = item.SingleDeviceDataAccess == enumSingleDataAccess.OfflineData ? DATASET.DATASET_OFFLINE : DATASET.DATASET_ONLINE;
                        var readonlyhandle = item.SingleDeviceDataAccess == enumSingleDataAccess.OfflineData ? item.ReadOnlyOffline : item.ReadOnlyOnline;

                        var newinfo = new SingleDataAccess.DtmItemInfo(item.Id, dataset, item.Name, datatype, SingleDataAccess.Data.enumFDTItemType.Type_specific, datasemanticname,
                            item.SemanticId, item.ApplicationDomain);

                        if (readonlyhandle == enumReadOnlyHandling.ReadWrite)
                        {
                            newinfo.WriteAccess = true;
                        }
                        m_DeviceDataInfoList.Add(item.Name, newinfo);
                    }
                }
            }
        }

        /// <summary>
        /// Display a error message
        /// </summary>
        /// <param name="text">plain text</param>
        public void ErrorMessage(String text)
        {
            // Passes plain text to the frame error message event without localisation.
            DTMModule.Events.OnErrorMessage(text);
        }

        /// <summary>
        /// Display a error message from dianav localisation file
        /// </summary>
        /// <param name="resname">id in dianav-file</param>
        /// <param name="filltext">optional replacement-text-parts, sepatated by |</param>
        public void ErrorMessage(string resname, string filltext)
        {
            String text = GetLangStringMsg(resname, filltext);
            DTMModule.Events.OnErrorMessage(text);
        }

        /// <summary>
        /// get a message from dianav localistaion file and format replaces with text parts
        /// </summary>
        /// <param name="resname">the dianav id string</param>
        /// <param name="filltext">optional text parts with only specif differences filled values
        /// separated by |
        /// e.g. ANALOG:selected parameters|100:not selected parameters </param>
        /// <returns></returns>
        public String GetLangStringMsg(String resname, string filltext = "")
        {
            String rqtext = "";
            String sr;
            int i = 0;
            
            // internal language number
            rqtext = DTMModule.Resource.GetResourceLabel(resname);
            if (rqtext == "")
            {
                rqtext = "Unknown message: " + resname;
                rqtext = "#" + rqtext + "#";
            }
            // Turns the two characters backslash and n stored in the resource into a real line
            // break.
            rqtext = rqtext.Replace("\\n", "\n");
            
            // Each part split off at | replaces the placeholder %s followed by its 1-based
            // position: with filltext "ANALOG|100", %s1 becomes ANALOG and %s2 becomes 100; the
            // loop ends when filltext has been used up.
            while (filltext != "")
            {
                i++;
                sr = ToolFunctions.NextString(ref filltext, "|");
                rqtext = rqtext.Replace("%s" + i.ToString().Trim(), sr);
            }
            return rqtext;
        }

        /// <summary>
        /// Unlike GetLangStringMsg, no placeholders are filled and a missing label returns the
        /// default wrapped in #, or ## for an empty default.
        /// </summary>
        public String GetLangString(String resname, String deftext = "")
        {
            String rqtext = "";
            
            rqtext = DTMModule.Resource.GetResourceLabel(resname);
            
            if (rqtext == "")
            {
                rqtext = "#" + deftext + "#";
            }
            
            return rqtext;
        }

        /// <summary>
        /// possibly ask use when values differ after connect
        /// </summary>
        public void ValidateOnlineOfflineData()
        {
            // Compares only when a validation function was registered and the device is online;
            // the first device variable whose offline value differs from its online value is
            // enough.
            if (m_DeviceDataValidationFunctionId != null && IsOnline)
            {
                bool bDataDifferent = false;
                foreach (var item in DataItemList)
                {
                    if (item.IsDeviceVariable && !item.ValueObject.Equals(item.ValueObjectOnline))
                    {
                        bDataDifferent = true;
                        break;
                    }
                }

                // The dialog is opened on a thread pool thread, so this method returns before the
                // dialog appears.
                if (bDataDifferent && DTMModule.IsPrivateDialogEnabled)
                {
                    ThreadPool.QueueUserWorkItem(this.ThreadExecutor_OpenModalDialogDeviceDataValidation);
                }
            }
        }

        private void ThreadExecutor_OpenModalDialogDeviceDataValidation(object state)
        {
            // Waits 200 ms before asking the container for the modal dialog of the registered
            // validation function.
            Thread.Sleep(200);
            OpenModalDialog(m_DeviceDataValidationFunctionId.Value);
        }

        /// <summary>
        /// Add a print menu structure
        /// </summary>
        /// <param name="menu">print menu structure</param>
        protected bool AddPrintMenu(PrintRootMenu menu)
        {
            bool success = false;
            // A second menu for the same VariableId is ignored and reported as false.
            if (!m_PrintMenus.ContainsKey(menu.VariableId))
            {
                m_PrintMenus.Add(menu.VariableId, menu);
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Short form without connect and priority flags.
        /// </summary>
        public void AddCmd(BaseCmd cmd, bool uploadflag, bool downloadflag, string sequenceid = null)
        {
            AddCmd(cmd, uploadflag, downloadflag, false, false, sequenceid);
        }

        /// <summary>
        /// Add a command for values free from list
        /// </summary>
        /// <param name="cmd">HART-Command</param>
        /// <param name="uploadflag">use at upload all</param>
        /// <param name="downloadflag">use for download</param>
        /// <param name="connectflag">use also at connect</param>
        /// <param name="priorityflag">add to the priority command list</param>
        /// <param name="sequenceid">optional id of the command sequence</param>
        public void AddCmd(BaseCmd cmd, bool uploadflag, bool downloadflag, bool connectflag, bool priorityflag = false, string sequenceid = null)
        {
            // A sequence is looked up by id and created on first use; the command joins it before
            // being stored under its hash keys.
            if (!string.IsNullOrEmpty(sequenceid))
            {
                CmdSequence sequence = null;

                foreach (CmdSequence s in m_SequenceList)
                {
                    if (s.SequenceId == sequenceid)
                    {
                        sequence = s;
                        break;
                    }
                }

                if (sequence == null)
                {
                    sequence = new CmdSequence(sequenceid);
                    m_SequenceList.Add(sequence);
                }

                sequence.AddCmd(cmd);
            }

            // Both hash keys must be new; Dictionary.Add throws on a duplicate key.
            m_CmdList.Add(cmd.Hashkey, cmd);
            if (!string.IsNullOrEmpty(cmd.Hashkey2))
            {
                m_CmdList.Add(cmd.Hashkey2, cmd);
            }

            // The flags only choose list membership; a command can be in any mix of upload,
            // download, connect and priority lists.
            if (uploadflag)
            {
                m_UploadCmdList.Add(cmd);
            }

            if (downloadflag)
            {
                m_DownloadCmdList.Add(cmd);
            }

            if (connectflag)
            {
                m_ConnectCmdList.Add(cmd);
            }

            if (priorityflag)
            {
                m_PriorityCmdList.Add(cmd);
            }
        }

        protected bool AddCyclicDataReader(CyclicCmdReader reader)
        {
            bool bStatus = false;
            // Locked because readers may be added or removed while other threads are running; a
            // reader already in the list is not added again and false is returned.
            lock (m_CyclicDataReaderList)
            {

                if (!m_CyclicDataReaderList.Contains(reader))
                {
                    m_CyclicDataReaderList.Add(reader);
                    bStatus = true;
                }
            }
            return bStatus;
        }

        /// <summary>
        /// Default has no custom rule; derived classes return one for rule names they handle.
        /// </summary>
        public virtual ValidationRule GetValidationRule(string name, XmlElement element)
        {
            return null;
        }

        protected bool RemoveCyclicDataReader(CyclicCmdReader reader)
        {
            bool bStatus = false;
            // Returns false when the reader was not in the list.
            lock (m_CyclicDataReaderList)
            {

                if (m_CyclicDataReaderList.Contains(reader))
                {
                    m_CyclicDataReaderList.Remove(reader);
                    bStatus = true;
                }
            }
            return bStatus;
        }

        #endregion Public methods for business objects 

        #region Methods overloaded from CWBaseBusinessObject

        /// <summary>
        /// Export variables to a DTM file.
        /// - supports Manufacturer and Device id through 
        ///   overloaded methods ManufacturerId and DeviceTypeId
        /// </summary>
        /// <param name="xmldoc"></param>
        /// <param name="rootNode"></param>
        /// <param name="exportMode"></param>
        /// <returns></returns>
        public override bool ExportVariables(XmlDocument xmldoc, XmlNode rootNode, EXPORT exportMode)
        {
            string manufacturerid = this.ManufacturerId;
            string devTypeId = this.DeviceTypeId;

            // Only runs when at least one of the two override properties returns a non-empty
            // value; empty values keep the attributes written by the frame.
            if (!string.IsNullOrEmpty(manufacturerid) || !string.IsNullOrEmpty(this.DeviceTypeId))
            {
                // Only the first DtmDeviceType child element of the document root is changed; the
                // loop stops after it.
                foreach (XmlNode child in xmldoc.DocumentElement.ChildNodes)
                {
                    if (child.LocalName == "DtmDeviceType")
                    {
                        XmlElement devicetype = child as XmlElement;

                        if (devicetype != null)
                        {
                            if (!string.IsNullOrEmpty(manufacturerid))
                            {
                                if (devicetype.HasAttribute("manufacturerId"))
                                {
                                    devicetype.Attributes["manufacturerId"].Value = manufacturerid;
                                }
                                else
                                {
                                    devicetype.SetAttribute("manufacturerId", manufacturerid);
                                }
                            }

                            if (!string.IsNullOrEmpty(devTypeId))
                            {
                                if (devicetype.HasAttribute("deviceTypeId"))
                                {
                                    devicetype.Attributes["deviceTypeId"].Value = devTypeId;
                                }
                                else
                                {
                                    devicetype.SetAttribute("deviceTypeId", devTypeId);
                                }
                            }
                            break;
                        }
                    }
                }
            }

            // Attributes are changed before the base export, which then writes the variables into
            // the same document.
            return base.ExportVariables(xmldoc, rootNode, exportMode);
        }

        /// <summary>
        /// Initialize Dataset
        /// </summary>
        /// <param name="DeviceName"></param>
        public override void InitializeDataSet(string DeviceName)
        {
            try
            {
                Tracer.TraceIn();

                DeviceDescriptor descriptor = null;

                // The base data set must be ready before descriptors, defaults and items use it.
                base.InitializeDataSet(DeviceName);

                descriptor = m_DeviceDescriptorList.GetDescriptionByName(DeviceName);

                // Unknown device name falls back to the first described device, and with an empty
                // list to a new descriptor built from the name, so a descriptor is always
                // available below.
                if (descriptor == null && m_DeviceDescriptorList.Count > 0)
                {
                    // try to take first one for initial dataset
                    string[] devicenames = m_DeviceDescriptorList.GetDeviceNameList();
                    descriptor = m_DeviceDescriptorList.GetDescriptionByName(devicenames[0]);
                }

                if (descriptor == null)
                {
                    // take a dummy
                    descriptor = new DeviceDescriptor(DeviceName);
                }

                // remember descriptor for device data validation
                m_DeviceDescriptor = descriptor;

                OnInitializeDataset(descriptor);

                if (descriptor != null)
                {
                    // set business default values
                    SetInitialDefaultValues(descriptor);

                    // An empty RangeFilename leaves m_Validator null, which turns off all range
                    // validation.
                    if (descriptor.RangeFilename != "")
                    {
                        m_Validator = new ValidationParameterList(Tracer, DTMModule, descriptor.RangeFilename);
                    }
                }

                // Every item is told to refresh from the newly loaded data, with false here and
                // true after LoadPersistentData.
                foreach (DataItem item in m_DataItemList)
                {
                    item.OnItemChanged(false);
                }

                this.OnInitializeFinished(); 

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                // An exception is traced and ends initialization, so later steps such as
                // OnInitializeFinished are skipped.
                Tracer.Exception(TRACE_MODULE.TRACE_BO, ex);
            }
        }

        /// <summary>
        /// set initial default values from def file
        /// overload for special initializations
        /// </summary>
        /// <param name="devdesc"></param>
        protected virtual void SetInitialDefaultValues(DeviceDescriptor devdesc)
        {
            // set initial values as default values
            // changes may be done in Initialize DTM User Event (when online)
            if (devdesc.DefFilename != "")
            {
                // The default file is read into a name to value map; names without a matching data
                // item are ignored.
                Dictionary<string, string> valuelist = new Dictionary<string, string>();
                ExportImportDeviceData loadmgr = new ExportImportDeviceData(this);
                loadmgr.ImportFromFile(devdesc.DefFilename, valuelist);

                foreach (var valuepair in valuelist)
                {
                    if (m_DataItemNameList.ContainsKey(valuepair.Key))
                    {
                        m_DataItemNameList[valuepair.Key].SetDefaultValue(valuepair.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Clean up module
        /// 
        /// Object is always released from the FDT so that there is no need to try to do a unregister
        /// </summary>
        protected override void OnRelease()
        {
            // Base release first, then the descriptor list and validator are disposed and the
            // command and print tables dropped.
            base.OnRelease();

            if (m_DeviceDescriptorList != null)
            {
                m_DeviceDescriptorList.Dispose();
                m_DeviceDescriptorList = null;
            }

            if (m_Validator != null)
            {
                m_Validator.Dispose();
                m_Validator = null;
            }

            m_PrintMenus = null;
            m_CmdList = null;
            m_UploadCmdList = null;
            m_DownloadCmdList = null;
            m_ConnectCmdList = null;
        }

        /// <summary>
        /// load variables from dtmdata.xml file
        /// </summary>
        /// <param name="dict"></param>
        public override void LoadPersistentData(Hashtable dict)
        {
            // After the base class has loaded the stored values, each item is notified with true
            // so it can refresh from them.
            base.LoadPersistentData(dict);

            foreach (var item in DataItemList)
            {
                item.OnItemChanged(true);
            }
        }


        /// <summary>
        /// immediately trigger a write transaction for a specific variable
        /// </summary>
        /// <param name="item"></param>
        public void TriggerVariableDownload(DataItem item)
        {
            // Runs only when direct writing is on and the frame is online; it also needs a device
            // variable with a command that covers it.
            if (m_OnlineDirectWrite && IsOnline)
            {
                if (item != null && item.IsDeviceVariable)
                {
                    BaseCmd cmd = GetCmd(item.Id);

                    if (cmd != null)
                    {
                        CmdSequence sequence = GetSequence(item.Id);

                        if (sequence != null)
                        {
                            // A variable in a sequence is written with every command of that
                            // sequence, each as its own transaction request.
                            foreach (BaseCmd currentcmd in sequence.CmdList)
                            {
                                CommModule.TransactionRequest(currentcmd.GetWriteTransaction(CommModule.CommunicationReference, item.Id), this);
                            }
                        }
                        else
                        {
                            CommModule.TransactionRequest(cmd.GetWriteTransaction(CommModule.CommunicationReference, item.Id), this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// trigger a found command object for a specific variable id to validate the downloaded
        /// value in an immediate download all transaction
        /// </summary>
        /// <param name="item">the variable to trigger</param>
        public void TriggerGUIWrite(DataItem item, bool triggeruiwrite = true, DATASET dataset = DATASET.DATASET_OFFLINE, object value = null)
        {
            // Device writes happen only for offline data set changes while online with direct
            // writing on; otherwise only the UI notification at the end runs.
            if (m_OnlineDirectWrite && dataset == DATASET.DATASET_OFFLINE && IsOnline)
            {
                if (item.IsDeviceVariable)
                {
                    bool bInValidationFail = false;
                    // Validation runs only when a new value was given; a failing value stops the
                    // device write, but the UI notification below still happens.
                    if (m_Validator != null && value != null && m_ValidationMode == enumValidationMode.BeforeVariableWrite)
                    {
                        bool bErrorIsInValidationList = false;

                        if (!m_Validator.ValidateValue(item.Id, ref value, ref bErrorIsInValidationList, false, null))
                        {
                            bInValidationFail = true;
                        }
                    }

                    if (!bInValidationFail)
                    {
                        BaseCmd cmd = GetCmd(item.Id);

                        if (cmd != null)
                        {
                            // The value is stored on the item before the write transactions are
                            // built.
                            if (value != null)
                            {
                                item.ValueObject = value;
                            }

                            TransactionQueue queue = new TransactionQueue();

                            CmdSequence sequence = GetSequence(item.Id);

                            if (sequence != null)
                            {
                                // In a sequence, each command that accepts device writes gets a
                                // transaction built without a variable id; outside a sequence only
                                // the variable's own command is used, with its id.
                                foreach (BaseCmd currentcmd in sequence.CmdList)
                                {
                                    if (currentcmd.IsValidForDeviceWrite)
                                    {
                                        queue.Enqueue(currentcmd.GetWriteTransaction(CommModule.CommunicationReference));
                                    }
                                }
                            }
                            else if (cmd.IsValidForDeviceWrite)
                            {
                                queue.Enqueue(cmd.GetWriteTransaction(CommModule.CommunicationReference, item.Id));
                            }

                            // All transactions go in one block with a new Guid invoke id; nothing
                            // is sent when no command was valid for writing.
                            if (queue.Count > 0)
                            {
                                CommModule.TransactionRequest(new BaseTransactionBlock(enumBaseBlockType.WriteValue,
                                    queue, this, TRANSACTION_TYPE.TRANSTYPE_DEVICELIFETELEGRAM,
                                    TRANSACTION_PRIORITY.TRANSPRIO_NORMAL,
                                    TBLOCK_ATTRIBUTES.TBLOCK_NORMAL_ATTRIBS,
                                    Guid.NewGuid().ToString(), "Write value"));
                            }
                        }
                    }
                }
            }

            // WriteGUIValue passes false here because it has already raised OnUIItemChanged for
            // the item.
            if (triggeruiwrite)
            {
                item.OnUIItemChanged();
            }
        }

        /// <summary>
        /// business logic callback
        /// </summary>
        /// <param name="enDataSet"></param>
        /// <param name="ObjectId"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public override bool WriteGUIValue(DATASET enDataSet, int ObjectId, object Value)
        {
            bool bStatus = false;

            try
            {
                Tracer.TraceIn();

                DataItem item = GetDataItem(ObjectId);

                // A write to the validation variable is a validation request text, not a normal
                // value: for "X:Speed=50|Min=0|Max=100", the part before : is dropped, itemString
                // becomes Speed, hstr becomes 50, and Min=0 and Max=100 go into a table passed to
                // the validator.
                if (ObjectId == m_ValidationVariable)
                {
                    CWGenericDataType genericValidationFail = this.GetObject(DATASET.DATASET_OFFLINE, m_LastValidationFailVariable);
                    
                    if (genericValidationFail != null)
                    {
                        string itemString = "";
                        string stmp = Value.ToString();
                        string hstr = "";

                        // extract value
                        ToolFunctions.NextString(ref stmp, ":");
                        hstr = ToolFunctions.NextString(ref stmp, "|");
                        itemString = ToolFunctions.NextString(ref hstr, "=");
                        
                        if (m_Validator != null && m_ValidationMode == enumValidationMode.BeforeVariableWrite)
                        {
                            int iCheckVarID = 0;
                            object changed;

                            string hstr1 = "";
                            Hashtable hashtp = new Hashtable();
                            bool duringoffline = false;
                            
                            // extracrt value pairs
                            while (stmp != "")
                            {
                                hstr1 = ToolFunctions.NextString(ref stmp, "=");
                                // A key that occurs twice makes Hashtable.Add throw; the catch
                                // below then returns false for the whole write.
                                hashtp.Add(hstr1, ToolFunctions.NextString(ref stmp, "|"));
                            }
                            iCheckVarID = GetIdByName(DATASET.DATASET_OFFLINE, itemString);
                            // An unknown item name fails the validation with "name:-".
                            if (iCheckVarID > 0)
                            {
                                CWGenericDataType genericdatatypeX = this.GetObject(DATASET.DATASET_OFFLINE, GetIdByName(DATASET.DATASET_OFFLINE, itemString));
                                changed = hstr;
                                // The validator may change the value and sets duringoffline; on
                                // failure with that flag, the corrected value is sent back through
                                // the validation variable as UPDATE:name=value.
                                if (!m_Validator.ValidateValue(iCheckVarID, ref changed, ref duringoffline, true, hashtp))
                                {
                                    if (duringoffline)
                                    {
                                        if (genericdatatypeX.DataType == DATATYPES.DATATYP_INTEGER)
                                        {
                                            changed = Convert.ToInt32(changed);
                                        }
                                        GetObject(DATASET.DATASET_OFFLINE, ObjectId).Value = "UPDATE:" + itemString + "=" + changed.ToString();
                                    }
                                    genericValidationFail.Value = itemString + ":-";
                                }
                                else
                                {
                                    genericValidationFail.Value = itemString + ":+";
                                    if (duringoffline && genericdatatypeX.DataType == DATATYPES.DATATYP_INTEGER)
                                    {
                                        changed = Convert.ToInt32(changed);
                                    }
                                    // For integer items an empty value is sent back as 0;
                                    // otherwise the validated value is sent back as
                                    // UPDATE:name=value.
                                    if (genericdatatypeX.DataType == DATATYPES.DATATYP_INTEGER && hstr == "")
                                    {
                                        GetObject(DATASET.DATASET_OFFLINE, ObjectId).Value = "UPDATE:" + itemString + "=0";
                                    }
                                    else
                                    {
                                        GetObject(DATASET.DATASET_OFFLINE, ObjectId).Value = "UPDATE:" + itemString + "=" + changed.ToString();
                                    }
                                }
                            }
                            else
                            {
                                genericValidationFail.Value = itemString + ":-";
                            }
                        }
                        else
                        {
                            // Without a validator or outside BeforeVariableWrite mode every
                            // request is reported as passed.
                            genericValidationFail.Value = itemString + ":+";
                        }
                    }
                }

                if (m_DataItemIdList.ContainsKey(ObjectId))
                {
                    var changeItem = m_DataItemIdList[ObjectId];

                    // Device variables are flagged before the base write, so a pending download
                    // includes them.
                    if (changeItem.IsDeviceVariable)
                    {
                        changeItem.HasToBeWritten = true;
                    }
                }

                bStatus = base.WriteGUIValue(enDataSet, ObjectId, Value);

                if(item != null)
                {
                    item.OnUIItemChanged();
                    // After the GUI value is stored, the same write may go straight to the device
                    // when direct writing applies.
                    TriggerGUIWrite(item, false, enDataSet, Value);
                }

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_BO, ex);
                bStatus = false;
            }
            return bStatus;
        }

        /// <summary>
        /// called after import of variables from dtm file
        /// </summary>
        /// <param name="xmlSeeker"></param>
        /// <param name="exportMode"></param>
        /// <returns></returns>
        public override bool ImportVariables(XmlSeeker xmlSeeker, EXPORT exportMode)
        {
            XmlNode node = null;

            // Extension values are read from the imported FDT XML before the base import runs.
            if (m_ExtensionVarList.ContainsKey(enumExtensionVariable.FdtTagName))
            {
                node = xmlSeeker.SelectSingleNode("//x:FDT/x:DtmDevice/@fdt:tag");
                if (node != null)
                {
                    WriteValue(DATASET.DATASET_OFFLINE, m_ExtensionVarList[enumExtensionVariable.FdtTagName].Id, node.InnerText);
                }
            }

            if (m_ExtensionVarList.ContainsKey(enumExtensionVariable.MasterSlaveAddress))
            {
                node = xmlSeeker.SelectSingleNode("//x:FDT/x:DtmDevice/x:BusInformation/x:MasterSlaveBus/@busAddress");
                if (node != null)
                {
                    // The master slave address is parsed as a decimal integer and set directly on
                    // the offline generic object, without the WriteValue call used for tag and
                    // slave address.
                    GetObject(DATASET.DATASET_OFFLINE, m_ExtensionVarList[enumExtensionVariable.MasterSlaveAddress].Id).Value = Convert.ToInt32(node.InnerXml.Trim(), 10);
                }
            }

            if (m_ExtensionVarList.ContainsKey(enumExtensionVariable.SlaveAddress))
            {
                node = xmlSeeker.SelectSingleNode("//x:FDT/x:DtmDevice/x:BusInformation/x:SlaveAddress/@slaveAddress");
                if (node != null)
                {
                    // The slave address is parsed as a decimal Int16 and cast to byte before it is
                    // written.
                    byte value = (byte)Convert.ToInt16(node.InnerXml.Trim(), 10);
                    WriteValue(DATASET.DATASET_OFFLINE, m_ExtensionVarList[enumExtensionVariable.SlaveAddress].Id, value);
                }
            }


            return base.ImportVariables(xmlSeeker, exportMode);
        }
        #endregion Methods overloaded from CWBaseBusinessObject

        #region ITransactionCallback Members

        /// <summary>
        /// called when a transaction block changes its state
        /// </summary>
        /// <param name="TBlock">the blok</param>
        /// <param name="blockState">new state</param>
        public virtual void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState)
        {
            TRANSACTION_TYPE type = TBlock.Type;

            // Write blocks control the cyclic readers: a waiting block with transactions pauses
            // them, and the end of the block, whether finished, failed or cancelled, resets the
            // download request id and restarts them.
            switch (type)
            {
                case TRANSACTION_TYPE.TRANSTYPE_WRITE:

                    switch (blockState)
                    {
                        case TBLOCK_STATE.TBLOCK_FINISHED:
                        case TBLOCK_STATE.TBLOCK_ERROR:
                        case TBLOCK_STATE.TBLOCK_CANCELED:
                            {
                                DeviceComm comm = CommModule as DeviceComm;
                                if (comm != null) { comm.ResetDownloadRequestId(); }
                                CyclicDataReaderStart();
                            }
                            break;
                        case TBLOCK_STATE.TBLOCK_PROCESSING:
                            break;
                        case TBLOCK_STATE.TBLOCK_STARTED:
                            break;
                        case TBLOCK_STATE.TBLOCK_WAITING:
                            if (TBlock.NumberOfTransactions > 0)
                            {
                                CyclicDataReaderStop();
                            }
                            break;
                    }
                    break;
                case TRANSACTION_TYPE.TRANSTYPE_READ:

                    // Read blocks only reset the upload request id when they end.
                    switch (blockState)
                    {
                        case TBLOCK_STATE.TBLOCK_FINISHED:
                        case TBLOCK_STATE.TBLOCK_CANCELED:
                        case TBLOCK_STATE.TBLOCK_ERROR:
                            {
                                DeviceComm comm = CommModule as DeviceComm;
                                if (comm != null) { comm.ResetUploadRequestId(); }
                            }
                            break;
                    }
                    break;
            }


            DeviceComm commodule = this.CommModule as DeviceComm;
            if (commodule != null)
            {
                // Progress is reported only for the block whose invoke id matches the initial
                // upload block of the DeviceComm.
                if (TBlock.InvokeId == commodule.InitalUploadBlockGuid)
                {
                    switch (blockState)
                    {
                        case TBLOCK_STATE.TBLOCK_FINISHED:
                            this.DTMModule.Events.OnProgress("Initial upload", 
                                100, false);

                            // After a successful initial upload the offline and online values can
                            // be compared, which may open the validation dialog.
                            if (this.DTMModule.IsPrivateDialogEnabled)
                            {
                                ValidateOnlineOfflineData();
                            }
                            break;
                        case TBLOCK_STATE.TBLOCK_CANCELED:
                        case TBLOCK_STATE.TBLOCK_ERROR:
                            this.DTMModule.Events.OnProgress("Initial upload", 100, false);
                            break;
                        case TBLOCK_STATE.TBLOCK_STARTED:
                        case TBLOCK_STATE.TBLOCK_WAITING:
                            // Started or waiting shows 0 with the busy flag set; finished,
                            // cancelled or failed shows 100 with it cleared.
                            this.DTMModule.Events.OnProgress("Initial upload", 0, true);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// called when a response is received
        /// </summary>
        /// <param name="TInfo"></param>
        public virtual void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
            var commodule = this.CommModule as DeviceComm;
            var block = TInfo.TBlock;

            if (commodule != null && block != null)
            {
                if (block.InvokeId == commodule.InitalUploadBlockGuid)
                {
                    // Share of finished transactions, e.g. 3 of 12 gives 0.25 and a progress of
                    // 25.
                    var state = (float)block.FinishedTransactions / (float)block.NumberOfTransactions;

                    this.DTMModule.Events.OnProgress("Initial upload", (short)(state * 100), true);
                }
            }
        }

        #endregion

        #region Extension Variables

        private void OnSlaveAddressChanged(CWGenericDataType Changed)
        {
            try
            {
                Tracer.TraceIn();

                // A new slave address goes to the communication module as a byte and to the DTM
                // parameters as text, then the frame is told the parameters changed.
                CommModule.BusAddress = Changed.Byte;
                DTMModule.Parameter.SetAddress(Convert.ToString(Changed.Byte).PadLeft(1, '0'));
                DTMModule.OnParameterChanged(true);

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_BO, ex);
            }
        }

        private void OnMasterSlaveAddressChanged(CWGenericDataType Changed)
        {
            try
            {
                Tracer.TraceIn();

                // Master slave address is passed as its generic value and stored as PROFIBUS info
                // in the DTM parameters.
                CommModule.BusAddress = Changed.Value;
                DTMModule.Parameter.SetPBInfo(Changed.Value.ToString(), "");
                DTMModule.OnParameterChanged(true);

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_BO, ex);
            }
        }

        private void OnUserAddressChanged(CWGenericDataType Changed)
        {
            try
            {
                Tracer.TraceIn();

                CommModule.BusAddress = Changed.Value;
                // The cast assumes a DeviceDTM; otherwise the exception is traced and the frame is
                // not told about the change.
                DTMModule.Parameter.UserDefinedBus = ((DeviceDTM)DTMModule).GetUserDefinedBusAddressInfo();
                DTMModule.OnParameterChanged(true);

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_BO, ex);
            }
        }

        private void OnFdtTagChanged(CWGenericDataType Changed)
        {
            try
            {
                Tracer.TraceIn();

                // Keeps the frame's tag equal to the tag item's string value after each change.
                DTMModule.Parameter.Tag = Changed.String;

                DTMModule.OnParameterChanged(true);

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_BO, ex);
            }
        }

        #endregion
    }

}
