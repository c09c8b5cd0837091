/*
 * Builds the device configuration window as a COM-visible container with a selection tree. Each
 * tree item links a label to a display name from the VAR enum. The constructor sets the base
 * container up with VAR variable names. OnInitialized then installs the online view and fills the
 * tree once. GetControl builds display controls lazily from those names and caches them in
 * m_ControlList, and Dispose releases every cached control. OnActivateDisplay writes a refresh
 * value whenever the maintenance display is activated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.PF.BaseUi.Classes;
using SELBERO.PF.BaseUi.UI.Container;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.VIM3.Dtm;
using SELBERO.PF.VIM3.UI.Display;
using SDKTYPELIBLib;
using SELBERO.BaseUI.Container;
using System.Drawing;
using SELBERO.PF.VIM3.UI.Container;
using FSIoLinkCommunication;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Designer;

namespace SELBERO.PF.VIM3.UI.Container
{
    /// <summary>
    /// Device Tool Configuration Control
    /// </summary>
    [ComVisible(true), GuidAttribute("6DE56BEF-DBC0-4C3F-BF2E-00C1869BFA92"), ProgId("PFVim3Dtm.ConfigurationControl")]
    public class ctrlConfiguration : ctrlBaseContainerWithTree
    {
        #region Private variables to instance individual active control

        private IContainer components;

        /// <summary>
        /// Set by the first FillSelectionTree call. Later calls return early, so the tree items are
        /// added only once.
        /// </summary>
        private bool m_TreeFilled;
        /// <summary>
        /// Cache of created display controls keyed by display name. Only GetControl adds to it, and
        /// Dispose disposes its entries and then sets it to null. GetControl dereferences it, so it
        /// must not be called after disposal.
        /// </summary>
        private Dictionary<string, ctrlBaseDisplayControl> m_ControlList;

        #endregion

        #region Constructor
        /// <summary>
        /// The base constructor receives the name of VAR.VarLastValidationFailVariable as a string,
        /// as every other variable here is passed by name.
        /// </summary>
        public ctrlConfiguration()
            : base(VAR.VarLastValidationFailVariable.ToString())
        {
            InitializeComponent();

            // Single main-help-context
            this.MainHelpContextId = "html\\Contents.html";

            // Own initialize
            // --------------
            base.BackColor = DtmConsts.CCOLOR_DEFBACKCOLOR;
            // The write mode is set before the write menu and the tree are defined, so it is
            // already in place when displays are created.
            base.DefaultWriteValueMode = enumWriteValueMode.wmAfterSelectedSubitem;
            // Define base-Setup
            base.VariableHelpfile = VAR.VarHelpFile.ToString();
            // Registers VAR.ControlParameter as the write menu. OnActivateDisplay later writes
            // through base.WriteMenuName.
            base.SetWriteMenu(VAR.ControlParameter.ToString());
            // Created in the constructor, so the cache exists before OnInitialized or GetControl
            // can run.
            m_ControlList = new Dictionary<string, ctrlBaseDisplayControl>();
            // --------------
            // Set Variables for Header and Button
            SetHeaderVariables(VAR.VarDeviceName.ToString(), VAR.LabelDeviceFamily.ToString());
            // Names the variables behind the extended-functions menu and the upload and download
            // buttons of the tree.
            SetTreeButttonVariables(VAR.MenuExtendedFunctions.ToString(), VAR.ButtonUpload.ToString(), VAR.ButtonDownload.ToString());
        }
        #endregion

        #region Registration for using a Control-Library via COM under .NET 2.0 or higher
        /// <summary>
        /// Registration for using a Control-Library via COM under .NET 2.0 or higher
        /// </summary>
        /// <param name="t">Guid of the control</param>
        [ComRegisterFunction]
        static void ComRegister(Type t)
        {
            // The ComRegisterFunction attribute makes COM registration tools call this method. All
            // the work is delegated to FDTGuiContainerControl.
            FDTGuiContainerControl.ComRegisterGui(t);
        }

        /// <summary>
        /// Unregistration for using a Control-Library via COM under .NET 2.0 or higher
        /// </summary>
        /// <param name="t">Guid of the control</param>
        [ComUnregisterFunction]
        static void ComUnregister(Type t)
        {
            FDTGuiContainerControl.ComUnregisterGui(t);
        }
        #endregion

        /// <summary>
        /// When disposing is true, every cached display control is disposed before the cache is
        /// cleared. The field is set to null on both paths.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_ControlList != null)
                {
                    foreach (KeyValuePair<string, ctrlBaseDisplayControl> oCtrlEntry in m_ControlList)
                    {
                        oCtrlEntry.Value.Dispose();
                    }
                    m_ControlList.Clear();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            m_ControlList = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the online view and initializes it with this container as its display manager.
        /// If it supports IBaseVariableManager2, it is also told the connection state: any state
        /// other than NonConnected counts as connected. The tree is filled before
        /// base.OnInitialized runs.
        /// </summary>
        protected override void OnInitialized()
        {
            ctrlDisplayOnlineView ctrlDisplayOnlineView = new ctrlDisplayOnlineView();
            if (ctrlDisplayOnlineView is IBaseVariableManager)
            {
                ((IBaseVariableManager)ctrlDisplayOnlineView).InitializeControl((IBaseDisplayManager)this);
                if (ctrlDisplayOnlineView is IBaseVariableManager2)
                {
                    ((IBaseVariableManager2)ctrlDisplayOnlineView).OnConnectionStatusChange(this.CurrentConnectionState == enumSDKConnectionState.NonConnected ? false : true);
                }
            }
            // The view is installed even when it implements neither variable-manager interface.
            SetOnlineViewDisplay(ctrlDisplayOnlineView, false);

            FillSelectionTree();
            base.OnInitialized();
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // ctrlConfiguration
            //
            this.Name = "ctrlConfiguration";
            this.Size = new System.Drawing.Size(832, 488);
            this.ResumeLayout(false);

        }
        #endregion

        #region Populate UI.Container treeselection

        /// <summary>
        /// The order of the AddTreeItem calls is the order of the tree. The second argument is the
        /// nesting level: 0 is a top-level item, and 1 and 2 are deeper levels. The third argument
        /// is the display name that GetControl resolves.
        /// </summary>
        private void FillSelectionTree()
        {
            // -----------------------------------------------
            // Must fill only once
            // do not fill in OnCurrentConfigurationChanged(), 
            // to hold the fill-order in the tree
            // -----------------------------------------------

            if (m_TreeFilled)
                return;
            // The flag is set before any item is added.
            m_TreeFilled = true;

            // Online view - Sensor Information
            base.AddTreeItem(VAR.DisplaySensorInformation.ToString(), 0, VAR.DisplaySensorInformation.ToString(), enumTreeSymbol.tsUndefined);
            // Configuration
            // ---------------------------------------

            // Configuration Menu
            AddTreeItem(VAR.LabelConfigurationOutputs.ToString(), 0, VAR.DisplaySensorConfigurationOutput.ToString(), enumTreeSymbol.tsProcessdata);

            // Outputs
            AddTreeItem(VAR.LabelConfigurationOutputs.ToString(), 1, VAR.DisplaySensorConfigurationOutput.ToString(), enumTreeSymbol.tsMenu);
            AddTreeItem(VAR.LabelConfigurationOutputs.ToString(), 2, VAR.DisplaySensorConfigurationOutput.ToString(), enumTreeSymbol.tsMenu);
            // Output MDC1
            AddTreeItem(VAR.LabelMDC1.ToString(), 2, VAR.DisplaySensorConfigurationOutput1.ToString(), enumTreeSymbol.tsMenu);
            // Output MDC2
            AddTreeItem(VAR.LabelMDC2.ToString(), 2, VAR.DisplaySensorConfigurationOutput2.ToString(), enumTreeSymbol.tsMenu);
            // Output MDC3
            AddTreeItem(VAR.LabelMDC3.ToString(), 2, VAR.DisplaySensorConfigurationOutput3.ToString(), enumTreeSymbol.tsMenu);
            // Output MDC4
            AddTreeItem(VAR.LabelMDC4.ToString(), 2, VAR.DisplaySensorConfigurationOutput4.ToString(), enumTreeSymbol.tsMenu);
            // Sensor configuration
            AddTreeItem(VAR.MenuSensorConfiguration.ToString(), 0, VAR.MenuSensorConfiguration.ToString(), enumTreeSymbol.tsGroup);
            // Sensor configuration - maintenance
            AddTreeItem(VAR.DisplaySensorConfigurationMaintenance.ToString(), 1, VAR.DisplaySensorConfigurationMaintenance.ToString(), enumTreeSymbol.tsMenu, "", new clsTileDescriptionItem[] {
                        new clsTileDescriptionItem(enumDataset.dsOnline,  VAR.VarMDC1OnlineValue.ToString()               , enumTileItemValueType.tivtValue                       , true    , 100),
                        new clsTileDescriptionItem(enumDataset.dsOnline,  VAR.VarMDC2OnlineValue.ToString()               , enumTileItemValueType.tivtValue                       , true    , 100),
                        new clsTileDescriptionItem(enumDataset.dsOnline,  VAR.VarMDC3OnlineValue.ToString()               , enumTileItemValueType.tivtValue                       , true    , 100),
                        new clsTileDescriptionItem(enumDataset.dsOnline,  VAR.VarMDC4OnlineValue.ToString()               , enumTileItemValueType.tivtValue                       , true    , 100)});

            // Sensor configuration - evaluation
            AddTreeItem(VAR.DisplaySensorConfigurationEvaluation.ToString(), 1, VAR.DisplaySensorConfigurationEvaluation.ToString(), enumTreeSymbol.tsMenu, "", new clsTileDescriptionItem[] {
                        new clsTileDescriptionItem(enumDataset.dsLocal,  VAR.VarSignalFilter.ToString()                      , enumTileItemValueType.tivtPictureValuemapping         , true    , 100)});

            // Sensor configuration - inputs and outputs
            AddTreeItem(VAR.DisplaySensorConfigurationInputsAndOutputs.ToString(), 1, VAR.DisplaySensorConfigurationInputsAndOutputs.ToString(), enumTreeSymbol.tsMenu, "", new clsTileDescriptionItem[] {
                        new clsTileDescriptionItem(enumDataset.dsLocal,  VAR.VarIQFunction.ToString()                     , enumTileItemValueType.tivtPictureValuemapping         , true    , 100),
                        new clsTileDescriptionItem(enumDataset.dsLocal,  VAR.VarCQFunction.ToString()                      , enumTileItemValueType.tivtPictureValuemapping         , true    , 100)});

            // Diagnostic
            AddTreeItem(VAR.DisplaySensorDiagnosis.ToString(), 0, VAR.DisplaySensorDiagnosis.ToString(), enumTreeSymbol.tsDiagnosis);

            // Service
            AddTreeItem(VAR.DisplaySensorService.ToString(), 0, VAR.DisplaySensorService.ToString(), enumTreeSymbol.tsView);

            // Information
            AddTreeItem(VAR.LabelInformation.ToString(), 0, VAR.DisplayInformationIoLink.ToString(), enumTreeSymbol.tsInformation);
            // In the Information branch, IO-Link identifiers come from the online dataset, while
            // the DTM version is read from the local dataset.
            AddTreeItem(VAR.DisplayInformationIoLink.ToString(), 1, VAR.DisplayInformationIoLink.ToString(), enumTreeSymbol.tsMenu, "", new clsTileDescriptionItem[] {
                        new clsTileDescriptionItem(enumDataset.dsOnline,  VAR.VarIOLinkVendorId.ToString()               , enumTileItemValueType.tivtValue                       , true    , 100),
                        new clsTileDescriptionItem(enumDataset.dsOnline,  VAR.VarIOLinkDeviceId.ToString()               , enumTileItemValueType.tivtValue                       , true    , 100)});
            AddTreeItem(VAR.DisplayInformationDTM.ToString(), 1, VAR.DisplayInformationDTM.ToString(), enumTreeSymbol.tsMenu, "", new clsTileDescriptionItem[] {
                        new clsTileDescriptionItem(enumDataset.dsLocal,  VAR.VarDtmVersion.ToString()                     , enumTileItemValueType.tivtValue                       , true    , 100)});

            // Selects the sensor information display once the tree exists. That display name is
            // the first top-level item.
            ShowDisplay(VAR.DisplaySensorInformation.ToString());
        }

        #endregion

        #region Implement abstract methods from BaseContainer.ctrlBaseContainerWithTree

        /// <summary>
        /// Returns a new ctrlDisplayExtendedFunctions on each call. Nothing here caches it.
        /// </summary>
        protected override ctrlBaseDisplayExtendedFunctions GetExtendedFunctionsControl()
        {
            return new ctrlDisplayExtendedFunctions();
        }

        /// <summary>
        /// Finally creates the UI-Display
        /// </summary>
        /// <param name="displayname">Refers by Enum <see cref="VAR"/></param>
        /// <returns>an instance of <see cref="ctrlBaseDisplayControl"/></returns>
        public override ctrlBaseDisplayControl GetControl(string displayname)
        {
            // Stays null when the name is unknown. The caller then gets null.
            ctrlBaseDisplayControl result = null;
            // A display that was already built is returned from the cache unchanged.
            if (m_ControlList.ContainsKey(displayname))
            {
                result = m_ControlList[displayname];
            }
            else
            {
                // Collects the controls built in this call. One request can build several
                // controls.
                Dictionary<string, ctrlBaseDisplayControl> ctrlList = new Dictionary<string, ctrlBaseDisplayControl>();
                VAR enumDescription = VAR.Invalid;
                try
                {
                    // Enum.Parse throws for a name that is not a VAR member. The exception is
                    // swallowed, enumDescription stays VAR.Invalid, no case matches, and null is
                    // returned. For example, "Foo" leads to Invalid, an empty ctrlList, and a null
                    // result.
                    enumDescription = (VAR)Enum.Parse(typeof(VAR), displayname);
                }
                catch { }
                switch (enumDescription)
                {
                    //Online-View
                    case VAR.DisplaySensorInformation:
                        ctrlList.Add(displayname, new ctrlDisplaySensorInformation());
                        break;

                    //Configuration - Outputs
                    case VAR.DisplaySensorConfigurationOutput:
                    // Any of the five output names builds all five output displays at once, each
                    // keyed by its own name. For example, a first request for
                    // DisplaySensorConfigurationOutput3 creates the overview and outputs 1 to 4. A
                    // later request for Output1 is then served from the cache.
                    case VAR.DisplaySensorConfigurationOutput1:
                    case VAR.DisplaySensorConfigurationOutput2:
                    case VAR.DisplaySensorConfigurationOutput3:
                    case VAR.DisplaySensorConfigurationOutput4:
                        ctrlList.Add(VAR.DisplaySensorConfigurationOutput.ToString(), new ctrlDisplaySensorConfigurationOutput());
                        ctrlList.Add(VAR.DisplaySensorConfigurationOutput1.ToString(), new ctrlDisplaySensorConfigurationSingleOutput(VAR.DisplaySensorConfigurationOutput1));
                        ctrlList.Add(VAR.DisplaySensorConfigurationOutput2.ToString(), new ctrlDisplaySensorConfigurationSingleOutput(VAR.DisplaySensorConfigurationOutput2));
                        ctrlList.Add(VAR.DisplaySensorConfigurationOutput3.ToString(), new ctrlDisplaySensorConfigurationSingleOutput(VAR.DisplaySensorConfigurationOutput3));
                        ctrlList.Add(VAR.DisplaySensorConfigurationOutput4.ToString(), new ctrlDisplaySensorConfigurationSingleOutput(VAR.DisplaySensorConfigurationOutput4));
                        break;

                    //Configuration - Sensor configuration - Maintenance
                    case VAR.DisplaySensorConfigurationMaintenance:
                        ctrlList.Add(displayname, new ctrlDisplaySensorConfigurationMaintenance());
                        break;

                    //Configuration - Sensor configuration - Evaluation
                    case VAR.DisplaySensorConfigurationEvaluation:
                        ctrlList.Add(displayname, new ctrlDisplaySensorConfigurationEvaluation());
                        break;

                    //Configuration - Sensor configuration - Inputs and Outputs
                    case VAR.DisplaySensorConfigurationInputsAndOutputs:
                        ctrlList.Add(displayname, new ctrlDisplaySensorConfigurationInputsAndOutputs());
                        break;

                    //Service
                    case VAR.DisplaySensorService:
                        ctrlList.Add(displayname, new ctrlDisplaySensorService());
                        break;

                    //Diagnostic
                    case VAR.DisplaySensorDiagnosis:
                        ctrlList.Add(displayname, new ctrlDisplaySensorDiagnosis());
                        break;

                    // Information
                    case VAR.DisplayInformationIoLink:
                        ctrlList.Add(displayname, new ctrlDisplayInformationIOLink());
                        break;
                    case VAR.DisplayInformationDTM:
                        ctrlList.Add(displayname, new ctrlDisplayInformationDTM());
                        break;
                    //No else-case
                }
                // Each newly built control is cached and set up identically before the requested
                // one is returned.
                if (ctrlList.Count > 0)
                {
                    foreach (KeyValuePair<string, ctrlBaseDisplayControl> oCtrlEntry in ctrlList)
                    {
                        ctrlBaseDisplayControl oCtrl = oCtrlEntry.Value;
                        // Dictionary.Add throws on a duplicate key. Only GetControl fills the
                        // cache, and the output group is built only when its requested member is
                        // missing, so none of the group's keys is present yet.
                        m_ControlList.Add(oCtrlEntry.Key, oCtrl);
                        oCtrl.AutoScroll = true;
                        // Taken before Size is overwritten below. The minimum scroll area is
                        // therefore the control's size at construction.
                        oCtrl.AutoScrollMinSize = oCtrl.Size;
                        oCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
                        oCtrl.Location = new System.Drawing.Point(0, 0);
                        // Every control built in this call gets the requested name, including the
                        // output siblings, which are stored under their own keys.
                        oCtrl.Name = displayname;
                        oCtrl.Size = new System.Drawing.Size(664, 332);
                        oCtrl.TabIndex = 2;
                        // Routes each display's change notifications to OnDisplayChanged.
                        oCtrl.OnChanged += new DelegateOnChanged(OnDisplayChanged);

                        if (oCtrl is IBaseVariableManager)
                        {
                            // InitializeControl runs before the connection and language
                            // notifications, so the display already has its manager when those
                            // arrive.
                            IBaseVariableManager2 oVar2 = oCtrl as IBaseVariableManager2;
                            ((IBaseVariableManager)oCtrl).InitializeControl((IBaseDisplayManager)this);
                            if (oVar2 != null)
                            {
                                // Uses this.Connected, whereas OnInitialized derives the flag from
                                // CurrentConnectionState.
                                oVar2.OnConnectionStatusChange(this.Connected);
                                oVar2.OnLanguageIdChange(this.CurrentLanguageId);
                            }
                        }
                    }
                    // Every case adds an entry under the requested name, including the output
                    // group, which contains all five names, so this lookup finds it.
                    result = ctrlList[displayname];

                }
            }

            return result;
        }

        /// <summary>
        /// The base activation runs first, and the maintenance-specific write follows.
        /// </summary>
        protected override void OnActivateDisplay(string displayname)
        {
            base.OnActivateDisplay(displayname);

            // Only the maintenance display triggers a write. All other displays are activated by
            // the base method alone.
            if (displayname == VAR.DisplaySensorConfigurationMaintenance.ToString())
            {
                // For visualisation of the current Measurement Values - Refresh
                WriteVariable(enumDataset.dsLocal, base.WriteMenuName, VAR.ButtonMaintenanceRefresh.ToString(), 1);
            }
        }
        #endregion


        private delegate void DoOnUpdateDelegate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue);
    }
}
