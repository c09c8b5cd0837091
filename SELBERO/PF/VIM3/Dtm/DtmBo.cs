/*
 * Builds the DTM business object for the VIM3 device on top of IoLinkBaseBo. It reports fixed
 * identity and version strings, supplies the descriptor list, and in OnInitializeDataset builds
 * the whole dataset in one pass: UI functions, data items, IO-Link commands, a cyclic process-data
 * reader and the print tree. The vendor and device id bytes copied from the chosen descriptor
 * during that pass are what ManufacturerId and DeviceTypeId combine, so those two properties only
 * carry device values after it has run. Two subsets of the registered commands are kept in
 * MaintenanceCmdList and MonitorCmdList for other code in the assembly. When initialization
 * finishes, OnInitializeFinished rewrites the units of the set-point and off-delay items collected
 * during dataset setup so that each shows its default value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

using SELBERO.DTM;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.Communication;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.DeviceDescription;
using SELBERO.DTM.General;
using SELBERO.DTM.Functions;
using SELBERO.DTM.Printing;

using SELBERO.PROTOCOL.IOLINK.BusinessObject;
using SELBERO.PROTOCOL.IOLINK.Cmds;
using SELBERO.PROTOCOL.IOLINK.Communication;

using SELBERO.PF.UDCGS.Dtm.DeviceDescription;
using SELBERO.PF.VIM3.Dtm.Cmds;
using SELBERO.PF.VIM3.Dtm.DataItems;

namespace SELBERO.PF.VIM3.Dtm
{
    /// <summary>
    /// ComVisible(false) keeps this class out of COM type exposure. It derives from IoLinkBaseBo
    /// and overrides its identity properties, descriptor source and dataset hooks.
    /// </summary>
    [ComVisible(false)]
    public class DtmBo : IoLinkBaseBo
    {
        /// <summary>
        /// Holds the single bus category created in the constructor. DtmBusCategoryList returns
        /// this same list instance, so any change made to it is visible through that property.
        /// </summary>
        private List<DeviceBusCategory> m_DtmBusCategoryList;

        private object m_LockObject = new object();

        /// <summary>
        /// Both vendor id bytes stay 0 until OnInitializeDataset copies them from the descriptor,
        /// so ManufacturerId is built from zeros before that point.
        /// </summary>
        private byte m_IOLinkVendorId1; 
        private byte m_IOLinkVendorId2;

        /// <summary>
        /// The three device id bytes are also copied from the descriptor in OnInitializeDataset;
        /// DeviceTypeId joins them with a leading zero byte.
        /// </summary>
        private byte m_IOLinkDeviceId1;
        private byte m_IOLinkDeviceId2;
        private byte m_IOLinkDeviceId3;

        private Dictionary<string, IoLinkEventData> m_EventActiveList;

        /// <summary>
        /// Created in OnInitializeDataset and null before it runs. Every command in it is also
        /// registered through AddCmd, so the list is a second reference to commands the base
        /// already holds, not a separate set of copies.
        /// </summary>
        private List<IoLinkBaseCmd> m_MaintenanceCmdList;
        /// <summary>
        /// Holds only the temperature and power monitor commands, which are stored in
        /// m_MaintenanceCmdList as well.
        /// </summary>
        private List<IoLinkBaseCmd> m_MonitorCmdList;

        //contains the variables whose unit gets their default value appended
        //after the initialization has finished
        private List<VAR> m_DefUnitsList;

        /// <summary>
        /// Hands the data path and two true flags to IoLinkBaseBo, then prepares the collections
        /// that the overridden properties return.
        /// </summary>
        public DtmBo(string datapath)
            : base(datapath, true, true)
        {
            m_EventActiveList = new Dictionary<string, IoLinkEventData>();

            this.m_DtmBusCategoryList = new List<DeviceBusCategory>();
            // Registers exactly one bus category. The fixed GUID string, the label and the
            // serial-interface communication type are passed through unchanged.
            this.m_DtmBusCategoryList.Add(new DeviceBusCategory("2C4CD8B8-D509-4ECB-94A7-019F12569C8B", "IO-LINK", enumCommunicationType.SerialInterface));
        }

        /// <summary>
        /// Reads the three device id bytes, so it gives a device-specific value only after
        /// OnInitializeDataset. Before that, all three bytes are zero and the result is "0".
        /// </summary>
        protected override string DeviceTypeId
        {
            get
            {
                // Packs a zero byte with the first device id byte into one word, and the second
                // and third bytes into another. It then joins the two words into a double word and
                // returns its decimal string. The order of the bytes within each word follows
                // ToolFunctions.MakeWord.
                return ToolFunctions.MakeDWord(ToolFunctions.MakeWord(0x00, m_IOLinkDeviceId1), ToolFunctions.MakeWord(m_IOLinkDeviceId2, m_IOLinkDeviceId3)).ToString();
            }
        }

        protected override string DtmDescription
        {
            // Looks up the language string for the LabelDeviceDescription variable by its enum
            // name, so the description follows the loaded language texts and is not a fixed
            // literal.
            get { return GetLangString(VAR.LabelDeviceDescription.ToString()); }
        }

        protected override string DtmName
        {
            // Fixed name reported to the base class; it does not depend on the selected
            // descriptor.
            get { return "VIM3"; }
        }

        protected override string DtmVendorName
        {
            // Fixed vendor string reported to the base class.
            get { return "Dordevel+Quadalio"; }
        }

        protected override string DtmMainVersion
        {
            // Main version string reported to the base class, separate from the full four-part
            // DtmVersion.
            get { return "1.0.0"; }
        }

        protected override string DtmVersion
        {
            // The same literal is repeated as the default of the VarDtmVersion data item, so both
            // must be changed together to show one version.
            get { return "1.0.0.6"; }
        }

        protected override DateTime DtmVersionDate
        {
            // The same constant also seeds VarDtmBuildDate, so the reported date and the displayed
            // build date come from one source.
            get { return DtmConsts.CDEV_DATE; }
        }

        protected override IList<DeviceBusCategory> DtmBusCategoryList
        {
            // Returns the stored list itself and not a copy.
            get { return this.m_DtmBusCategoryList; }
        }

        internal List<IoLinkBaseCmd> MaintenanceCmdList
        {
            // Null until OnInitializeDataset has built the list; callers must not read it earlier.
            get { return this.m_MaintenanceCmdList; }
        }

        internal List<IoLinkBaseCmd> MonitorCmdList
        {
            // Null until OnInitializeDataset has built it, and holds only two commands after that.
            get { return this.m_MonitorCmdList; }
        }

        protected override string ManufacturerId
        {
            // Combines the two vendor id bytes through ToolFunctions.MakeWord and returns the word
            // as a decimal string; with both bytes still zero it yields "0".
            get { return SELBERO.DTM.General.ToolFunctions.MakeWord(m_IOLinkVendorId1, m_IOLinkVendorId2).ToString(); }
        }

        protected override DeviceDescriptorList GetDeviceDescriptorList()
        {
            // Joins the machine-wide common application data folder with a fixed relative path.
            // The relative part is written with backslashes, so it follows Windows path syntax.
            string commonTemplatePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Dordevel+Quadalio\\DTM\\PFVim3Dtm");
            // The descriptor list gets both the DTM's own data path and that shared folder.
            // OnInitializeDataset later expects to receive one of its descriptors typed as
            // Vim3DeviceDescriptor.
            return new Vim3DeviceDescriptorList(this.DataPath, commonTemplatePath);
        }

        /// <summary>
        /// Builds the complete dataset in a fixed order: functions, data items grouped by tab,
        /// IO-Link commands, the cyclic process-data reader and the print tree. devdesc must be a
        /// Vim3DeviceDescriptor. Otherwise the as-cast yields null, and reading its first id byte
        /// throws a NullReferenceException after the functions are added but before any data item.
        /// Print nodes refer to data items by their VAR names, so those items are all registered
        /// before the print tree is built.
        /// </summary>
        protected override void OnInitializeDataset(DeviceDescriptor devdesc)
        {
            // Paired with TraceOut on the last line. No try/finally surrounds the body, so an
            // exception part-way through leaves the entry trace without its exit.
            this.Tracer.TraceIn();

            #region Functions

            //ConfigurationControl
            var tmpFunc = new UIStandardFunction(DtmConsts.CFUNCID_CONFIGURATION, DtmConsts.CGUI_PROGID_CONFIGURATION, enumUIStandardType.DTMControl);
            // Points the configuration function at ControlParameter for printing; the print root
            // menu at the end of this method is keyed by the same variable.
            tmpFunc.PrintVariable = VAR.ControlParameter;
            // The help action added next takes only the ids MenuHelp and VarHelpFile. The
            // VarHelpFile item itself is registered further down, among the data items.
            this.AddFunction(tmpFunc);

            //HelpAction
            this.AddFunction(new ActionShowHelp(DtmConsts.CFUNCID_HELP, this, VAR.MenuHelp, VAR.VarHelpFile));

            //Download/Upload
            UIUserFunction tmpFunc2 = new UIUserFunction(DtmConsts.CFUNCID_CONNECTUPDOWNLOAD, DtmConsts.CGUI_PROGID_CONNECTUPDOWNLOAD, VAR.DisplayConnectUpDownload);
            // The connect/up/download function is registered but hidden, so it adds no visible
            // entry while still carrying the ConnectDownload function type.
            tmpFunc2.IsVisible = false;
            // The function type is set before AddFunction, so the object is fully configured when
            // handed over.
            tmpFunc2.FunctionType = enumFunctionType.ConnectDownload;
            // Last of the three functions; every later step in this method adds data items,
            // commands or print nodes.
            this.AddFunction(tmpFunc2);

            #endregion Functions

            //create data items
            Vim3DeviceDescriptor desc = devdesc as Vim3DeviceDescriptor;

            // Created anew on each call, before any set-point item is added, because the
            // switch-point blocks below append to it and OnInitializeFinished walks it later.
            this.m_DefUnitsList = new List<VAR>();

            // The id bytes are copied before any data item is built, so ManufacturerId and
            // DeviceTypeId reflect the selected descriptor from here on.
            this.m_IOLinkVendorId1 = desc.IoLinkVendorId1;
            this.m_IOLinkVendorId2 = desc.IoLinkVendorId2;

            // The three device id bytes feed DeviceTypeId in the order they are stored here.
            this.m_IOLinkDeviceId1 = desc.IoLinkDeviceId1;
            this.m_IOLinkDeviceId2 = desc.IoLinkDeviceId2;
            this.m_IOLinkDeviceId3 = desc.IoLinkDeviceId3;

            // Plain string item keyed by ControlParameter, the variable the configuration function
            // prints and the print root is named after.
            this.AddDataItem(new DataItem<string>(VAR.ControlParameter, "", false));
            
            // Unlike the control item above, the tag passes true as its third constructor
            // argument.
            var tmp = new DataItem<string>(VAR.VarTag, "", true);
            // Ties this item to the function-tag extension variable of the base framework.
            tmp.ExtensionVariable = enumExtensionVariable.FunctionTag;
            // Excluded from reset-to-default, so a dataset reset leaves the tag as it is.
            tmp.SupportResetToDefault = false;
            this.AddDataItem(tmp);

            // Starts as the placeholder "-/-" and is reset to it on disconnect. Read-only handling
            // is set for both online and offline, so the UI never offers it for editing.
            var tmpDataItem = new DataItem<string>(VAR.VarDistanceText, "-/-", false);
            tmpDataItem.ResetOnlineValueOnDisconnect = true;
            tmpDataItem.ReadOnlyOnline = enumReadOnlyHandling.ReadOnly;
            tmpDataItem.ReadOnlyOffline = enumReadOnlyHandling.ReadOnly;
            this.AddDataItem(tmpDataItem);

            // The validation item and the last-failure item are both added before
            // SetValidationVariables, so both exist when their ids are handed over.
            this.AddDataItem(new DataItem<string>(VAR.VarValidateVariable, "", false));
            this.AddDataItem(new DataItem<string>(VAR.VarLastValidationFailVariable, "", false));
            // Receives the two VAR ids cast to int, not the data item objects.
            this.SetValidationVariables((int)VAR.VarValidateVariable, (int)VAR.VarLastValidationFailVariable);

            // Help file name item. The help action above and ButtonHelp below both refer to
            // VarHelpFile by id.
            this.AddDataItem(new DataItemHelpFileName(VAR.VarHelpFile, this));

            // Seeded with the descriptor's device name. Only the online read-only handling is set
            // here; the offline handling keeps the item's default.
            this.AddDataItem(new DataItem<string>(VAR.VarDeviceName, desc.DeviceName, false) { ReadOnlyOnline = enumReadOnlyHandling.ReadOnly });

            // Dedicated item types such as these receive the business object itself, unlike the
            // plain DataItem<T> entries.
            this.AddDataItem(new DataItemWriteValue(VAR.VarWriteValue, this));
            this.AddDataItem(new DataItemOnlineValidation(VAR.VarConnectUpdownload, this));

            //Set the picture data item
            this.AddDataItem(new DataItem<string>(VAR.PictureDeviceLogo, desc.DevicePicture, false));

            // Save, load, print and help buttons each get this object. The print button
            // additionally takes the value 100.
            this.AddDataItem(new DataItemSaveData(VAR.ButtonSaveData, this));
            this.AddDataItem(new DataItemLoadData(VAR.ButtonLoadData, this));
            this.AddDataItem(new DataItemPrint(VAR.ButtonPrint, this, 100));
            this.AddDataItem(new DataItemHelp(VAR.ButtonHelp, this, VAR.VarHelpFile));
            // Upload and download are set to Invisible while offline, so they are only shown when
            // a device connection is possible.
            this.AddDataItem(new DataItemUpload(VAR.ButtonUpload, this) { ReadOnlyOffline = enumReadOnlyHandling.Invisible });
            this.AddDataItem(new DataItemDownload(VAR.ButtonDownload, this) { ReadOnlyOffline = enumReadOnlyHandling.Invisible });

            #region Read-only device information

            // VarDeviceManufacturer
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<string>(VAR.VarDeviceManufacturer, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
            });

            // VarDeviceVendorText
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<string>(VAR.VarDeviceVendorText, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
            });

            // VarDeviceFamily
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<string>(VAR.VarDeviceFamily, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
            });

            // VarDevicePartNumber
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<string>(VAR.VarDevicePartNumber, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
            });

            // VarDeviceSerial
            // - Access-Rights: RO
            // - Default value: -/-
            this.AddDataItem(new DataItem<string>(VAR.VarDeviceSerial, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
            });

            // VarDeviceWebAddress
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<string>(VAR.VarDeviceWebAddress, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
            });

            // VarHardwareRevision
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<string>(VAR.VarHardwareRevision, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
            });

            // VarFirmwareRevision
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<string>(VAR.VarFirmwareRevision, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
            });

            // VarFunctionTag
            // - Type: String
            // - Access-Rights: RW
            // - Default value: 'empty'
            // - IsWritingAllowed: Device
            this.AddDataItem(new DataItem<string>(VAR.VarFunctionTag, "", true)
            {
                IsDeviceVariable = true,
            });

            // VarLocationTag
            // - Type: String
            // - Access-Rights: RW
            // - Default value: 'empty'
            // - IsWritingAllowed: Device
            this.AddDataItem(new DataItem<string>(VAR.VarLocationTag, "", true)
            {
                IsDeviceVariable = true,
            });

            // VarApplicationTag
            // - Type: String
            // - Access-Rights: RW
            // - Default value: 'empty'
            // - IsWritingAllowed: Device
            this.AddDataItem(new DataItem<string>(VAR.VarApplicationTag, "", true)
            {
                IsDeviceVariable = true,
            });

            #endregion Read-only device information

            #region Device settings

            // VarMDC1Zoom
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 130
            this.AddDataItem(new DataItem<int>(VAR.VarMDC1Zoom, 130, true));

            // VarMDC2Zoom
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 14
            this.AddDataItem(new DataItem<int>(VAR.VarMDC2Zoom, 14, true));

            // VarMDC3Zoom
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 25
            this.AddDataItem(new DataItem<int>(VAR.VarMDC3Zoom, 25, true));

            // VarTrendData
            // - Type: String
            // - Access-Rights: RO
            // - Default value: 'empty'
            this.AddDataItem(new DataItem<string>(VAR.VarTrendData, "", false) { ResetOnlineValueOnDisconnect = true });

            #endregion Device settings

            #region Measuring values

            // VarMDC1OnlineValue
            // - Type: String
            // - Access-Rights: RO
            // - Default value: '-/-'
            this.AddDataItem(new DataItem<string>(VAR.VarMDC1OnlineValue, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true
            });

            // VarSwitchState11
            // - Type: IntegerT
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchState11, -1, false) { ResetOnlineValueOnDisconnect = true });

            // VarSwitchState12
            // - Type: IntegerT
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchState12, -1, false) { ResetOnlineValueOnDisconnect = true });

            // VarSwitchPoint11Mode
            this.AddDataItem(new DataItemSwitchPointMode(VAR.VarSwitchPoint11Mode, this, VAR.VarSwitchPoint11SP1, VAR.VarSwitchPoint11SP2, VAR.VarSwitchPoint11OffDelay));

            // VarSwitchPoint11Logic
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 0
            // - IsWritingAllowed: Device
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchPoint11Logic, 0, true)
            {
                IsDeviceVariable = true
            });

            // VarSwitchPoint11SP1
            // - Type: Float
            // - Access-Rights: RW
            // - Default value: 0.00
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint11SP1);
            // The Unit set here is only the bare unit text. Because this id was just put into
            // m_DefUnitsList, OnInitializeFinished later turns it into "mm/s (def. 0)" for this
            // 0.00f default.
            this.AddDataItem(new DataItem<float>(VAR.VarSwitchPoint11SP1, 0.00f, true)
            {
                IsDeviceVariable = true,
                Unit = "mm/s",
            });

            // VarSwitchPoint11SP2
            // - Type: Float
            // - Access-Rights: RW
            // - Default value: 0.00
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint11SP2);
            // Same pattern as SP1: listed for the default suffix first, then added with unit
            // "mm/s".
            this.AddDataItem(new DataItem<float>(VAR.VarSwitchPoint11SP2, 0.00f, true)
            {
                IsDeviceVariable = true,
                Unit = "mm/s",
            });

            // VarSwitchPoint11OffDelay
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 0
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint11OffDelay);
            // No Unit is set, so OnInitializeFinished takes its empty-unit branch and writes just
            // "(def. 0)".
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchPoint11OffDelay, 0, true)
            {
                IsDeviceVariable = true,
            });

            // VarSwitchPoint12Mode
            this.AddDataItem(new DataItemSwitchPointMode(VAR.VarSwitchPoint12Mode, this, VAR.VarSwitchPoint12SP1, VAR.VarSwitchPoint12SP2, VAR.VarSwitchPoint12OffDelay));

            // VarSwitchPoint12Logic
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 0
            // - IsWritingAllowed: Device
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchPoint12Logic, 0, true)
            {
                IsDeviceVariable = true
            });

            // VarSwitchPoint12SP1
            // - Type: Float
            // - Access-Rights: RW
            // - Default value: 0.00
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint12SP1);
            // Second switch point of the first group; it repeats the SP1/SP2/off-delay layout and
            // the "mm/s" unit of the first.
            this.AddDataItem(new DataItem<float>(VAR.VarSwitchPoint12SP1, 0.00f, true)
            {
                IsDeviceVariable = true,
                Unit = "mm/s",
            });

            // VarSwitchPoint12SP2
            // - Type: Float
            // - Access-Rights: RW
            // - Default value: 0.00
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint12SP2);
            // Listed and added exactly like the other SP2 items, so its unit also gets the default
            // suffix.
            this.AddDataItem(new DataItem<float>(VAR.VarSwitchPoint12SP2, 0.00f, true)
            {
                IsDeviceVariable = true,
                Unit = "mm/s",
            });

            // VarSwitchPoint12OffDelay
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 0
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint12OffDelay);
            // Off-delay without a unit, ending as "(def. 0)" after initialization.
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchPoint12OffDelay, 0, true)
            {
                IsDeviceVariable = true,
            });

            // VarMDC2OnlineValue
            // - Type: String
            // - Access-Rights: RO
            // - Default value: '-/-'
            this.AddDataItem(new DataItem<string>(VAR.VarMDC2OnlineValue, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true
            });


            // VarSwitchState21
            // - Type: IntegerT
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchState21, -1, false) { ResetOnlineValueOnDisconnect = true });

            // VarSwitchState22
            // - Type: IntegerT
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchState22, -1, false) { ResetOnlineValueOnDisconnect = true });

            // VarSwitchPoint21Mode
            this.AddDataItem(new DataItemSwitchPointMode(VAR.VarSwitchPoint21Mode, this, VAR.VarSwitchPoint21SP1, VAR.VarSwitchPoint21SP2, VAR.VarSwitchPoint21OffDelay));

            // VarSwitchPoint21Logic
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 0
            // - IsWritingAllowed: Device
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchPoint21Logic, 0, true)
            {
                IsDeviceVariable = true
            });

            // VarSwitchPoint21SP1
            // - Type: Float
            // - Access-Rights: RW
            // - Default value: 0.00
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint21SP1);
            // This group uses the unit "g" instead of "mm/s"; after initialization it reads "g
            // (def. 0)".
            this.AddDataItem(new DataItem<float>(VAR.VarSwitchPoint21SP1, 0.00f, true)
            {
                IsDeviceVariable = true,
                Unit = "g",
            });

            // VarSwitchPoint21SP2
            // - Type: Float
            // - Access-Rights: RW
            // - Default value: 0.00
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint21SP2);
            // Same unit and suffix handling as SP1 of this switch point.
            this.AddDataItem(new DataItem<float>(VAR.VarSwitchPoint21SP2, 0.00f, true)
            {
                IsDeviceVariable = true,
                Unit = "g",
            });

            // VarSwitchPoint21OffDelay
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 0
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint21OffDelay);
            // Unitless off-delay; its id is still listed, so it receives the bare "(def. 0)" unit.
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchPoint21OffDelay, 0, true)
            {
                IsDeviceVariable = true,
            });

            // VarSwitchPoint22Mode
            this.AddDataItem(new DataItemSwitchPointMode(VAR.VarSwitchPoint22Mode, this, VAR.VarSwitchPoint22SP1, VAR.VarSwitchPoint22SP2, VAR.VarSwitchPoint22OffDelay));

            // VarSwitchPoint22Logic
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 0
            // - IsWritingAllowed: Device
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchPoint22Logic, 0, true)
            {
                IsDeviceVariable = true
            });

            // VarSwitchPoint22SP1
            // - Type: Float
            // - Access-Rights: RW
            // - Default value: 0.00
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint22SP1);
            // Second switch point of the "g" group, with the same set-point layout.
            this.AddDataItem(new DataItem<float>(VAR.VarSwitchPoint22SP1, 0.00f, true)
            {
                IsDeviceVariable = true,
                Unit = "g",
            });

            // VarSwitchPoint22SP2
            // - Type: Float
            // - Access-Rights: RW
            // - Default value: 0.00
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint22SP2);
            // Listed before it is added, like every other set-point item, so the later unit
            // rewrite finds it.
            this.AddDataItem(new DataItem<float>(VAR.VarSwitchPoint22SP2, 0.00f, true)
            {
                IsDeviceVariable = true,
                Unit = "g",
            });

            // VarSwitchPoint22OffDelay
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 0
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint22OffDelay);
            // Sixth off-delay id put into m_DefUnitsList.
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchPoint22OffDelay, 0, true)
            {
                IsDeviceVariable = true,
            });


            // VarMDC3OnlineValue
            // - Type: String
            // - Access-Rights: RO
            // - Default value: '-/-'
            this.AddDataItem(new DataItem<string>(VAR.VarMDC3OnlineValue, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true
            });


            // VarSwitchState31
            // - Type: IntegerT
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchState31, -1, false) { ResetOnlineValueOnDisconnect = true });

            // VarSwitchState32
            // - Type: IntegerT
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchState32, -1, false) { ResetOnlineValueOnDisconnect = true });

            // VarSwitchPoint31Mode
            this.AddDataItem(new DataItemSwitchPointMode(VAR.VarSwitchPoint31Mode, this, VAR.VarSwitchPoint31SP1, VAR.VarSwitchPoint31SP2, VAR.VarSwitchPoint31OffDelay));

            // VarSwitchPoint31Logic
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 0
            // - IsWritingAllowed: Device
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchPoint31Logic, 0, true)
            {
                IsDeviceVariable = true
            });

            // VarSwitchPoint31SP1
            // - Type: Float
            // - Access-Rights: RW
            // - Default value: 0.00
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint31SP1);
            // Third group, also in "g"; each id is still added to m_DefUnitsList just before its
            // item.
            this.AddDataItem(new DataItem<float>(VAR.VarSwitchPoint31SP1, 0.00f, true)
            {
                IsDeviceVariable = true,
                Unit = "g",
            });

            // VarSwitchPoint31SP2
            // - Type: Float
            // - Access-Rights: RW
            // - Default value: 0.00
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint31SP2);
            // Same default-suffix handling as the set-points above.
            this.AddDataItem(new DataItem<float>(VAR.VarSwitchPoint31SP2, 0.00f, true)
            {
                IsDeviceVariable = true,
                Unit = "g",
            });

            // VarSwitchPoint31OffDelay
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 0
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint31OffDelay);
            // Unitless off-delay of the third group.
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchPoint31OffDelay, 0, true)
            {
                IsDeviceVariable = true,
            });

            // VarSwitchPoint32Mode
            this.AddDataItem(new DataItemSwitchPointMode(VAR.VarSwitchPoint32Mode, this, VAR.VarSwitchPoint32SP1, VAR.VarSwitchPoint32SP2, VAR.VarSwitchPoint32OffDelay));

            // VarSwitchPoint32Logic
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 0
            // - IsWritingAllowed: Device
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchPoint32Logic, 0, true)
            {
                IsDeviceVariable = true
            });

            // VarSwitchPoint32SP1
            // - Type: Float
            // - Access-Rights: RW
            // - Default value: 0.00
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint32SP1);
            // Second switch point of the third group.
            this.AddDataItem(new DataItem<float>(VAR.VarSwitchPoint32SP1, 0.00f, true)
            {
                IsDeviceVariable = true,
                Unit = "g",
            });

            // VarSwitchPoint32SP2
            // - Type: Float
            // - Access-Rights: RW
            // - Default value: 0.00
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint32SP2);
            // Its unit ends up as "g (def. 0)", like the other "g" set-points.
            this.AddDataItem(new DataItem<float>(VAR.VarSwitchPoint32SP2, 0.00f, true)
            {
                IsDeviceVariable = true,
                Unit = "g",
            });

            // VarSwitchPoint32OffDelay
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 0
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint32OffDelay);
            // Off-delay of the third group's second switch point.
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchPoint32OffDelay, 0, true)
            {
                IsDeviceVariable = true,
            });


            // VarMDC4OnlineValue
            // - Type: String
            // - Access-Rights: RO
            // - Default value: '-/-'
            this.AddDataItem(new DataItem<string>(VAR.VarMDC4OnlineValue, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true
            });


            // VarSwitchState41
            // - Type: IntegerT
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchState41, -1, false) { ResetOnlineValueOnDisconnect = true });

            // VarSwitchState42
            // - Type: IntegerT
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchState42, -1, false) { ResetOnlineValueOnDisconnect = true });

            // VarSwitchPoint41Mode
            this.AddDataItem(new DataItemSwitchPointMode(VAR.VarSwitchPoint41Mode, this, VAR.VarSwitchPoint41SP1, VAR.VarSwitchPoint41SP2, VAR.VarSwitchPoint41OffDelay));

            // VarSwitchPoint41Logic
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 0
            // - IsWritingAllowed: Device
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchPoint41Logic, 0, true)
            {
                IsDeviceVariable = true
            });

            // VarSwitchPoint41SP1
            // - Type: Float
            // - Access-Rights: RW
            // - Default value: 0.00
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint41SP1);
            // The fourth group uses "°C". The degree sign is kept as it is in the unit text, so
            // the rewritten unit reads "°C (def. 0)".
            this.AddDataItem(new DataItem<float>(VAR.VarSwitchPoint41SP1, 0.00f, true)
            {
                IsDeviceVariable = true,
                Unit = "°C"
            });

            // VarSwitchPoint41SP2
            // - Type: Float
            // - Access-Rights: RW
            // - Default value: 0.00
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint41SP2);
            // Same "°C" handling as SP1 of this switch point.
            this.AddDataItem(new DataItem<float>(VAR.VarSwitchPoint41SP2, 0.00f, true)
            {
                IsDeviceVariable = true,
                Unit = "°C"
            });

            // VarSwitchPoint41OffDelay
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 0
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint41OffDelay);
            // Unitless off-delay of the fourth group, rewritten to "(def. 0)".
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchPoint41OffDelay, 0, true)
            {
                IsDeviceVariable = true,
            });

            // VarSwitchPoint42Mode
            this.AddDataItem(new DataItemSwitchPointMode(VAR.VarSwitchPoint42Mode, this, VAR.VarSwitchPoint42SP1, VAR.VarSwitchPoint42SP2, VAR.VarSwitchPoint42OffDelay));

            // VarSwitchPoint42Logic
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 0
            // - IsWritingAllowed: Device
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchPoint42Logic, 0, true)
            {
                IsDeviceVariable = true
            });

            // VarSwitchPoint42SP1
            // - Type: Float
            // - Access-Rights: RW
            // - Default value: 0.00
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint42SP1);
            // Second switch point of the "°C" group.
            this.AddDataItem(new DataItem<float>(VAR.VarSwitchPoint42SP1, 0.00f, true)
            {
                IsDeviceVariable = true,
                Unit = "°C"
            });

            // VarSwitchPoint42SP2
            // - Type: Float
            // - Access-Rights: RW
            // - Default value: 0.00
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint42SP2);
            // Penultimate id added to the default-unit list.
            this.AddDataItem(new DataItem<float>(VAR.VarSwitchPoint42SP2, 0.00f, true)
            {
                IsDeviceVariable = true,
                Unit = "°C"
            });

            // VarSwitchPoint42OffDelay
            // - Type: Unsigned8
            // - Access-Rights: RW
            // - Default value: 0
            // - IsWritingAllowed: Device
            this.m_DefUnitsList.Add(VAR.VarSwitchPoint42OffDelay);
            // Last id added to m_DefUnitsList. The list now holds 24 ids: set-point 1, set-point 2
            // and off-delay for each of eight switch points.
            this.AddDataItem(new DataItem<int>(VAR.VarSwitchPoint42OffDelay, 0, true)
            {
                IsDeviceVariable = true,
            });

            #endregion Measuring values

            #region Device status

            // VarMaintenanceWarning
            // - Type: IntegerT
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<int>(VAR.VarMaintenanceWarning, -1, false) { ResetOnlineValueOnDisconnect = true });

            // VarLogActive
            this.AddDataItem(new DataItemLogActive(VAR.VarLogActive, this));

            // VarLogFilename
            // - Type: String
            // - Default value: 'empty'
            this.AddDataItem(new DataItem<string>(VAR.VarLogFilename, "", false)
            {
            });

            // VarLogState
            // - Type: String
            this.AddDataItem(new DataItem<string>(VAR.VarLogState, "", false)
            {
            });

            // ButtonLogStart
            this.AddDataItem(new DataItemLogStart(VAR.ButtonLogStart, this));

            // ButtonLogStop
            this.AddDataItem(new DataItemLogStop(VAR.ButtonLogStop, this) { IsVisible = false });

            // VarTimeSinceMaintenanceReset
            this.AddDataItem(new DataItem<string>(VAR.VarTimeSinceMaintenanceReset, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // ButtonMaintenanceReset
            this.AddDataItem(new DataItemCmdMaintenanceReset(VAR.ButtonMaintenanceReset, this));

            // ButtonMaintenanceRefresh
            this.AddDataItem(new DataItemCmdMaintenanceRefresh(VAR.ButtonMaintenanceRefresh, this));

            // VarMDC1OverrunThreshold
            this.AddDataItem(new DataItem<float>(VAR.VarMDC1OverrunThreshold, 0.0f, true) 
            {
                IsDeviceVariable = true,
                Unit = "mm/s",
            });

            // VarMDC2OverrunThreshold
            this.AddDataItem(new DataItem<float>(VAR.VarMDC2OverrunThreshold, 0.0f, true)
            {
                IsDeviceVariable = true,
                Unit = "g",
            });

            // VarMDC3OverrunThreshold
            this.AddDataItem(new DataItem<float>(VAR.VarMDC3OverrunThreshold, 0, true)
            {
                IsDeviceVariable = true,
                Unit = "g",
            });

            // VarMDC4OverrunThreshold
            this.AddDataItem(new DataItem<float>(VAR.VarMDC4OverrunThreshold, 0.0f, true)
            {
                IsDeviceVariable = true,
                Unit = "°C",
            });

            // VarMDC1OverrunCount
            this.AddDataItem(new DataItem<string>(VAR.VarMDC1OverrunCount, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true
            });

            // VarMDC2OverrunCount
            this.AddDataItem(new DataItem<string>(VAR.VarMDC2OverrunCount, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true
            });

            // VarMDC3OverrunCount
            this.AddDataItem(new DataItem<string>(VAR.VarMDC3OverrunCount, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true
            });

            // VarMDC4OverrunCount
            this.AddDataItem(new DataItem<string>(VAR.VarMDC4OverrunCount, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true
            });

            // VarMDC1OverrunTime
            this.AddDataItem(new DataItem<string>(VAR.VarMDC1OverrunTime, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true
            });

            // VarMDC2OverrunTime
            this.AddDataItem(new DataItem<string>(VAR.VarMDC2OverrunTime, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true
            });

            // VarMDC3OverrunTime
            this.AddDataItem(new DataItem<string>(VAR.VarMDC3OverrunTime, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true
            });

            // VarMDC4OverrunTime
            this.AddDataItem(new DataItem<string>(VAR.VarMDC4OverrunTime, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true
            });

            // VarMDC1OperatingLimit
            this.AddDataItem(new DataItem<string>(VAR.VarMDC1OperatingLimit, "0", true)
            {
                IsDeviceVariable = true,
                Unit = "h"
            });

            // VarMDC2OperatingLimit
            this.AddDataItem(new DataItem<string>(VAR.VarMDC2OperatingLimit, "0", true)
            {
                IsDeviceVariable = true,
                Unit = "h"
            });

            // VarMDC3OperatingLimit
            this.AddDataItem(new DataItem<string>(VAR.VarMDC3OperatingLimit, "0", true)
            {
                IsDeviceVariable = true,
                Unit = "h"
            });

            // VarMDC4OperatingLimit
            this.AddDataItem(new DataItem<string>(VAR.VarMDC4OperatingLimit, "0", true)
            {
                IsDeviceVariable = true,
                Unit = "h"
            });

            // VarMDC1CountLimit
            this.AddDataItem(new DataItem<string>(VAR.VarMDC1CountLimit, "0", true)
            {
                IsDeviceVariable = true,
            });

            // VarMDC2CountLimit
            this.AddDataItem(new DataItem<string>(VAR.VarMDC2CountLimit, "0", true)
            {
                IsDeviceVariable = true,
            });

            // VarMDC3CountLimit
            this.AddDataItem(new DataItem<string>(VAR.VarMDC3CountLimit, "0", true)
            {
                IsDeviceVariable = true,
            });

            // VarMDC4CountLimit
            this.AddDataItem(new DataItem<string>(VAR.VarMDC4CountLimit, "0", true)
            {
                IsDeviceVariable = true,
            });

            // VarMDC1CountAlarm
            this.AddDataItem(new DataItem<int>(VAR.VarMDC1CountAlarm, -1, false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarMDC1TimeAlarm
            this.AddDataItem(new DataItem<int>(VAR.VarMDC1TimeAlarm, -1, false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarMDC2CountAlarm
            this.AddDataItem(new DataItem<int>(VAR.VarMDC2CountAlarm, -1, false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarMDC2TimeAlarm
            this.AddDataItem(new DataItem<int>(VAR.VarMDC2TimeAlarm, -1, false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarMDC3CountAlarm
            this.AddDataItem(new DataItem<int>(VAR.VarMDC3CountAlarm, -1, false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarMDC3TimeAlarm
            this.AddDataItem(new DataItem<int>(VAR.VarMDC3TimeAlarm, -1, false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarMDC4CountAlarm
            this.AddDataItem(new DataItem<int>(VAR.VarMDC4CountAlarm, -1, false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarMDC4TimeAlarm
            this.AddDataItem(new DataItem<int>(VAR.VarMDC4TimeAlarm, -1, false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarDetailedDeviceStatus1
            this.AddDataItem(new DataItem<string>(VAR.VarDetailedDeviceStatus1, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarDetailedDeviceStatus2
            this.AddDataItem(new DataItem<string>(VAR.VarDetailedDeviceStatus2, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarDetailedDeviceStatus3
            this.AddDataItem(new DataItem<string>(VAR.VarDetailedDeviceStatus3, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarDetailedDeviceStatus4
            this.AddDataItem(new DataItem<string>(VAR.VarDetailedDeviceStatus4, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarOperatingTemperature
            this.AddDataItem(new DataItem<string>(VAR.VarOperatingTemperature, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarMaxTemperature
            this.AddDataItem(new DataItem<string>(VAR.VarMaxTemperature, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarMinTemperature
            this.AddDataItem(new DataItem<string>(VAR.VarMinTemperature, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarExceededOperatingHours
            this.AddDataItem(new DataItem<string>(VAR.VarExceededOperatingHours, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarExceededCounter
            this.AddDataItem(new DataItem<string>(VAR.VarExceededCounter, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarUptime
            this.AddDataItem(new DataItem<string>(VAR.VarUptime, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarPowerCycles
            this.AddDataItem(new DataItem<string>(VAR.VarPowerCycles, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarMaxUptime
            this.AddDataItem(new DataItem<string>(VAR.VarMaxUptime, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarAverageUptime
            this.AddDataItem(new DataItem<string>(VAR.VarAverageUptime, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarOperatingHours
            this.AddDataItem(new DataItem<string>(VAR.VarOperatingHours, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
            });

            // VarTemperatureIndicator
            this.AddDataItem(new DataItem<int>(VAR.VarTemperatureIndicator, -1, false) { ResetOnlineValueOnDisconnect = true });

            // VarEventWarningMaintenanceRequest
            this.AddDataItem(new DataItem<int>(VAR.VarEventWarningMaintenanceRequest, 0, true)
            {
                IsDeviceVariable = true
            });

            #endregion Device status

            #region Device tag & signal filter

            // LabelSignalFilterDescription
            this.AddDataItem(new DataItem<int>(VAR.LabelSignalFilterDescription, 0, false));

            // VarSignalFilter
            this.AddDataItem(new DataItemSignalFilter(VAR.VarSignalFilter, VAR.LabelSignalFilterDescription, this));

            // VarCQFunction
            this.AddDataItem(new DataItem<int>(VAR.VarCQFunction, 0, true)
            {
                IsDeviceVariable = true
            });

            // VarIQFunction
            this.AddDataItem(new DataItemIQFunction(VAR.VarIQFunction, this));

            // VarIQFunctionVRMS
            this.AddDataItem(new DataItem<float>(VAR.VarIQFunctionVRMS, 1.28f, true)
            {
                DefaultScaleFactor = 0.01f,
                IsVisible = false,
                IsDeviceVariable = true,
                Unit = "mm/s",
            });

            // VarIQFunctionARMS
            this.AddDataItem(new DataItem<float>(VAR.VarIQFunctionARMS, 0.14f, true)
            {
                DefaultScaleFactor = 0.01f,
                IsVisible = false,
                IsDeviceVariable = true,
                Unit = "g",
            });

            // VarIQFunctionAPeak
            this.AddDataItem(new DataItem<float>(VAR.VarIQFunctionAPeak, 0.14f, true)
            {
                DefaultScaleFactor = 0.01f,
                IsVisible = false,
                IsDeviceVariable = true,
                Unit = "g"
            });


            // VarIQFunctionTemperatureSP1
            this.AddDataItem(new DataItem<float>(VAR.VarIQFunctionTemperatureSP1, -40, true)
            {
                IsVisible = false,
                IsDeviceVariable = true,
                Unit = "°C"
            });

            // VarIQFunctionTemperatureSP2
            this.AddDataItem(new DataItem<float>(VAR.VarIQFunctionTemperatureSP2, 80, true)
            {
                IsVisible = false,
                IsDeviceVariable = true,
                Unit = "°C"
            });

            #endregion Device tag & signal filter

            #region Diagnosis

            // ButtonRefreshDiagnosis
            this.AddDataItem(new DataItemCmdRefreshDiagnosis(VAR.ButtonRefreshDiagnosis, this));

            // ButtonRestoreFactorySettings
            this.AddDataItem(new DataItemCmdRestoreFactorySettings(VAR.ButtonRestoreFactorySettings, this));

            // ButtonApplicationReset
            this.AddDataItem(new DataItemCmdApplicationReset(VAR.ButtonApplicationReset, this));

            // VarDeviceStatus
            this.AddDataItem(new DataItem<int>(VAR.VarDeviceStatus, -1, false) { ResetOnlineValueOnDisconnect = true });

            // VarIOLinkVendorId
            this.AddDataItem(new DataItem<string>(VAR.VarIOLinkVendorId, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
                Unit = "dec",
            });

            // VarIOLinkVendorIdHex
            // - Access-Rights: RO
            // - Custom unit: 'hex'
            this.AddDataItem(new DataItem<string>(VAR.VarIOLinkVendorIdHex, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
                Unit = "hex",
            });

            // VarIOLinkDeviceId
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<string>(VAR.VarIOLinkDeviceId, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
                Unit = "dec",
            });

            // VarIOLinkDeviceIdHex
            // - Access-Rights: RO
            // - Custom unit: 'hex'
            this.AddDataItem(new DataItem<string>(VAR.VarIOLinkDeviceIdHex, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
                Unit = "hex",
            });

            // VarIOLinkProtocolVersion
            this.AddDataItem(new DataItem<string>(VAR.VarIOLinkProtocolVersion, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
            });

            // VarIOLinkSIOSupport
            this.AddDataItem(new DataItem<string>(VAR.VarIOLinkSIOSupport, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
            });

            // VarIOLinkMinCylceTime
            // - Access-Rights: RO
            // - Custom unit: 'ms'
            this.AddDataItem(new DataItem<string>(VAR.VarIOLinkMinCylceTime, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
                Unit = "ms",
            });

            // VarIOLinkMasterCylceTime
            // - Custom unit: 'ms'
            this.AddDataItem(new DataItem<string>(VAR.VarIOLinkMasterCylceTime, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
                Unit = "ms",
            });

            // VarIOLinkDataInput
            // - Access-Rights: RO
            // - Custom unit: 'bit'
            this.AddDataItem(new DataItem<string>(VAR.VarIOLinkDataInput, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
                Unit = "bit",
            });

            // VarIOLinkDataOutput
            // - Access-Rights: RO
            // - Custom unit: 'bit'
            this.AddDataItem(new DataItem<string>(VAR.VarIOLinkDataOutput, "-/-", false)
            {
                ResetOnlineValueOnDisconnect = true,
                ReadOnlyOnline = enumReadOnlyHandling.ReadOnly,
                ReadOnlyOffline = enumReadOnlyHandling.ReadOnly,
                Unit = "bit",
            });

            #endregion Diagnosis

            #region DTM informations

            // VarDtmInformation
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<string>(VAR.VarDtmInformation, "UDC-series", false));

            // VarDtmVersion
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<string>(VAR.VarDtmVersion, "1.0.0.6", false));

            // VarDtmBuildDate
            // - Access-Rights: RO
            this.AddDataItem(new DataItem<string>(VAR.VarDtmBuildDate, DtmConsts.CDEV_DATE.ToShortDateString(), false));

            #endregion DTM informations

            #region Cmds

            //read-only device identification
            this.AddCmd(new IoLinkCmdString(this, 16, 29), false, false, true, false, null);
            // Like the command on the line above, these identification strings are registered with
            // the first two AddCmd flags false, whereas the settings commands further down pass
            // true for both.
            this.AddCmd(new IoLinkCmdString(this, 17, 30), false, false, true, false, null);
            this.AddCmd(new IoLinkCmdString(this, 18, 7), false, false, true, false, null);
            this.AddCmd(new IoLinkCmdString(this, 20, 28), false, false, true, false, null);
            this.AddCmd(new IoLinkCmdString(this, 19, 31), false, false, true, false, null);
            this.AddCmd(new IoLinkCmdString(this, 21, 32), false, false, true, false, null);
            this.AddCmd(new IoLinkCmdString(this, 27, 33), false, false, true, false, null);
            // This call and the next use the three-number IoLinkCmdString form, both with 7 as the
            // first number.
            this.AddCmd(new IoLinkCmdString(this, 7, 22, 34), false, false, true, false, null);
            this.AddCmd(new IoLinkCmdString(this, 7, 23, 35), false, false, true, false, null);

            // switch points
            this.AddCmd(new IoLinkCmdSwitchPoints(this, 64, 100, 58, 59), true, true, true, false, null);
            // Set-point and configuration commands alternate in pairs. Their first numbers run
            // consecutively from 64 to 79, and each passes true for the first two flags like the
            // other writable settings.
            this.AddCmd(new IoLinkCmdSwitchConfig(this, 65, 57, 56), true, true, true, false, null);
            // Each set-point command is immediately followed by its matching configuration
            // command; the pattern continues for all eight switch points.
            this.AddCmd(new IoLinkCmdSwitchPoints(this, 66, 100, 65, 66), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdSwitchConfig(this, 67, 64, 63), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdSwitchPoints(this, 68, 100, 75, 76), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdSwitchConfig(this, 69, 74, 73), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdSwitchPoints(this, 70, 100, 82, 83), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdSwitchConfig(this, 71, 81, 80), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdSwitchPoints(this, 72, 100, 92, 93), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdSwitchConfig(this, 73, 91, 90), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdSwitchPoints(this, 74, 100, 99, 100), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdSwitchConfig(this, 75, 98, 97), true, true, true, false, null);
            // The last two set-point commands pass 1 as their second number, where the six before
            // them pass 100. The maintenance-configuration and IQ-function commands further down
            // follow the same split, with 1 on their last entry.
            this.AddCmd(new IoLinkCmdSwitchPoints(this, 76, 1, 109, 110), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdSwitchConfig(this, 77, 108, 107), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdSwitchPoints(this, 78, 1, 116, 117), true, true, true, false, null);
            // Last of the sixteen switch-point commands: eight set-point and eight configuration.
            this.AddCmd(new IoLinkCmdSwitchConfig(this, 79, 115, 114), true, true, true, false, null);

            // After 120, only the first of the sixteen value slots carries a number (176); the
            // other fifteen are -1, and the closing false is passed as the final constructor
            // option.
            this.AddCmd(new IoLinkCmdBitEnumerated2Byte(this, 120,
                176,
                -1,
                -1,
                -1,
                -1,
                -1,
                -1,
                -1,
                -1,
                -1,
                -1,
                -1,
                -1,
                -1,
                -1,
                -1,
                false
                ), true, true, true, false, null);

            #region Maintenance settings
            // Eight integer commands with first numbers 84 to 91 in ascending order, all
            // registered as writable.
            this.AddCmd(new IoLinkCmdInt(this, 84, 60), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdInt(this, 85, 67), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdInt(this, 86, 77), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdInt(this, 87, 84), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdInt(this, 88, 94), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdInt(this, 89, 101), true, true, true, false, null);
            this.AddCmd(new IoLinkCmdInt(this, 90, 111), true, true, true, false, null);
            // Last integer command of this block; the second numbers do not follow a fixed step.
            this.AddCmd(new IoLinkCmdInt(this, 91, 118), true, true, true, false, null);


            // One maintenance-configuration command per group, first numbers 208 to 211. The first
            // three pass 100 and the last passes 1.
            this.AddCmd(new IoLinkCmdMaintenanceConfig(this, 208, 100, 132, 148, 144), true, true, true, false, null);

            this.AddCmd(new IoLinkCmdMaintenanceConfig(this, 209, 100, 133, 149, 145), true, true, true, false, null);

            this.AddCmd(new IoLinkCmdMaintenanceConfig(this, 210, 100, 134, 150, 146), true, true, true, false, null);

            // The fourth group's command passes 1, matching the fourth-group switch points above.
            this.AddCmd(new IoLinkCmdMaintenanceConfig(this, 211, 1, 135, 151, 147), true, true, true, false, null);
            #endregion Maintenance settings

            #region Maintenance monitoring
            // Created only here, so MaintenanceCmdList stays null if the method stops before this
            // point.
            this.m_MaintenanceCmdList = new List<IoLinkBaseCmd>();

            // One variable is reused so that the list entry and the registered command are the
            // same object; creating a fresh instance for each would register a different command
            // than the one in the list.
            IoLinkBaseCmd cmd;

            // Four maintenance monitors, first numbers 216 to 219. Each one goes into the
            // maintenance list and is registered with the first two flags false.
            cmd = new IoLinkCmdMaintenanceMonitor(this, 216, 140, 136);
            m_MaintenanceCmdList.Add(cmd);
            this.AddCmd(cmd, false, false, true, false, null);
            
            cmd = new IoLinkCmdMaintenanceMonitor(this, 217, 141, 137);
            m_MaintenanceCmdList.Add(cmd);
            this.AddCmd(cmd, false, false, true, false, null);

            cmd = new IoLinkCmdMaintenanceMonitor(this, 218, 142, 138);
            m_MaintenanceCmdList.Add(cmd);
            this.AddCmd(cmd, false, false, true, false, null);

            cmd = new IoLinkCmdMaintenanceMonitor(this, 219, 143, 139);
            m_MaintenanceCmdList.Add(cmd);
            this.AddCmd(cmd, false, false, true, false, null);

            // Takes only one number, unlike the monitor commands; it is collected and registered
            // the same way.
            cmd = new IoLinkCmdOperatingTimeSinceMaintenance(this, 221);
            m_MaintenanceCmdList.Add(cmd);
            this.AddCmd(cmd, false, false, true, false, null);

            // Operating-hours command, also part of the maintenance set.
            cmd = new IoLinkCmdOperatingHours(this, 224);
            m_MaintenanceCmdList.Add(cmd);
            this.AddCmd(cmd, false, false, true, false, null);

            // Byte command that joins the maintenance list; byte commands added after 1434 are not
            // tracked in any list.
            cmd = new IoLinkCmdByte(this, 225, 175);
            m_MaintenanceCmdList.Add(cmd);
            this.AddCmd(cmd, false, false, true, false, null);
            #endregion Maintenance monitoring

            #region Diagnosis monitoring

            // Created after the maintenance list is already filled, because its only two members
            // are the next two commands.
            m_MonitorCmdList = new List<IoLinkBaseCmd>();

            cmd = new IoLinkCmdTemperatureMonitor(this, 226);
            // Temperature and power monitors go into both lists, so any code that processes
            // MaintenanceCmdList also reaches them.
            m_MaintenanceCmdList.Add(cmd);
            m_MonitorCmdList.Add(cmd);
            this.AddCmd(cmd, false, false, true, false, null);

            cmd = new IoLinkCmdPowerMonitor(this, 227);
            // Like the temperature monitor, added to both lists before being registered.
            m_MaintenanceCmdList.Add(cmd);
            m_MonitorCmdList.Add(cmd);
            this.AddCmd(cmd, false, false, true, false, null);

            // The diagnosis command joins only the maintenance list, not the monitor list.
            cmd = new IoLinkCmdMaintenanceDiagnosis(this, 223);
            m_MaintenanceCmdList.Add(cmd);
            this.AddCmd(cmd, false, false, true, false, null);


            //IndexDec = 36, IndexHex = 24
            cmd = new IoLinkCmdByte(this, 36, 190);
            // Added to the maintenance list like the other read-only commands in this block.
            m_MaintenanceCmdList.Add(cmd);
            this.AddCmd(cmd, false, false, true, false, null);


            // Device status command; it is the last command added to MaintenanceCmdList, which
            // then holds twelve commands.
            cmd = new IoLinkCmdDeviceStatus(this, 37);
            m_MaintenanceCmdList.Add(cmd);
            this.AddCmd(cmd, false, false, true, false, null);


            // The remaining diagnosis settings are registered as writable (true, true) and are
            // kept in neither list.
            this.AddCmd(new IoLinkCmdByte(this, 96, 178), true, true, true, false, null);

            // Registered in the order 113 then 112, which is not ascending.
            this.AddCmd(new IoLinkCmdByte(this, 113, 182), true, true, true, false, null);

            this.AddCmd(new IoLinkCmdByte(this, 112, 181), true, true, true, false, null);

            // Three IQ-function value commands, each passing 100 as its second number.
            this.AddCmd(new IoLinkCmdIQFunctionValue(this, 114, 100, 183), true, true, true, false, null);

            this.AddCmd(new IoLinkCmdIQFunctionValue(this, 115, 100, 184), true, true, true, false, null);

            this.AddCmd(new IoLinkCmdIQFunctionValue(this, 116, 100, 185), true, true, true, false, null);

            // The temperature variant passes 1 instead of 100 and takes two trailing numbers
            // instead of one.
            this.AddCmd(new IoLinkCmdIQFunctionValueTemp(this, 117, 1, 186, 187), true, true, true, false, null);

            #endregion Diagnosis monitoring


            //Processdata
            IoLinkCmdProcessData cmdProcessData = new IoLinkCmdProcessData(this, enumIOLinkDirection.input);
            // Process data is read cyclically through a CyclicCmdReader bound to the DTM module
            // and given the value 200.
            this.AddCyclicDataReader(new CyclicCmdReader(this.DTMModule, cmdProcessData, 200, false));
            // The process-data command is the only one registered with the third flag false; every
            // other AddCmd call here passes true in that position.
            this.AddCmd(cmdProcessData, false, false, false, false, null);

            // Three writable string commands, added in the order 25, 26, 24.
            this.AddCmd(new IoLinkCmdString(this, 25, 38), true, true, true, false, null); //IndexDec = 25, IndexHex = 19
            this.AddCmd(new IoLinkCmdString(this, 26, 37), true, true, true, false, null); //IndexDec = 26, IndexHex = 1A
            // Any new command must go above the identification-parameter command that follows, so
            // that it stays the last one added.
            this.AddCmd(new IoLinkCmdString(this, 24, 36), true, true, true, false, null); //IndexDec = 24, IndexHex = 18


            //Perform this as the very last command
            this.AddCmd(new IoLinkCmdIdParameter(this, 0x0000,
                202,
                203,
                204,
                205,
                206,
                208,
                209,
                211,
                212,
                207), false, false, true, false, null);

            #endregion Cmds

            #region Print

            // The tracer is fetched again before each print node is created; every node receives
            // the current Tracer.
            CWGenericBase.CWTracer tracer = this.Tracer;
            // The root print menu is keyed by ControlParameter, the same variable the
            // configuration function prints.
            PrintRootMenu printMenu = new PrintRootMenu(tracer, VAR.ControlParameter.ToString());
            PrintMenu nextMenu = null;
            PrintMenu nextSubMenu = null;
            // The root is registered before its children are attached; nodes added later reach the
            // registered tree through this same object.
            this.AddPrintMenu(printMenu);

            //Tab_Sensor Information
            tracer = this.Tracer;
            // First tab: six identification variables and three tag variables.
            nextMenu = new PrintMenu(tracer, VAR.DisplaySensorInformation.ToString());
            // Each tab menu is attached to the root before its own variables are added beneath it.
            printMenu.AddSubNode(nextMenu);

            tracer = this.Tracer;
            // Identification values are printed from the ACTUAL dataset.
            nextMenu.AddSubNode(new PrintVariable(tracer, VAR.VarDeviceManufacturer.ToString(), CWBaseDefinitions.DATASET.ACTUAL, "", false, null));

            tracer = this.Tracer;
            nextMenu.AddSubNode(new PrintVariable(tracer, VAR.VarDeviceVendorText.ToString(), CWBaseDefinitions.DATASET.ACTUAL, "", false, null));

            tracer = this.Tracer;
            // The device name is printed between vendor text and part number, not in the order the
            // items were registered.
            nextMenu.AddSubNode(new PrintVariable(tracer, VAR.VarDeviceName.ToString(), CWBaseDefinitions.DATASET.ACTUAL, "", false, null));

            tracer = this.Tracer;
            nextMenu.AddSubNode(new PrintVariable(tracer, VAR.VarDevicePartNumber.ToString(), CWBaseDefinitions.DATASET.ACTUAL, "", false, null));

            tracer = this.Tracer;
            // Serial number, also from the ACTUAL dataset.
            nextMenu.AddSubNode(new PrintVariable(tracer, VAR.VarDeviceSerial.ToString(), CWBaseDefinitions.DATASET.ACTUAL, "", false, null));

            tracer = this.Tracer;
            nextMenu.AddSubNode(new PrintVariable(tracer, VAR.VarDeviceWebAddress.ToString(), CWBaseDefinitions.DATASET.ACTUAL, "", false, null));

            tracer = this.Tracer;
            // The three tag variables use the PrintVariable overload without a dataset argument.
            nextMenu.AddSubNode(new PrintVariable(tracer, VAR.VarApplicationTag.ToString(), "", false, null));

            tracer = this.Tracer;
            nextMenu.AddSubNode(new PrintVariable(tracer, VAR.VarFunctionTag.ToString(), "", false, null));

            tracer = this.Tracer;
            // Last node of the sensor-information tab.
            nextMenu.AddSubNode(new PrintVariable(tracer, VAR.VarLocationTag.ToString(), "", false, null));

            //Config output
            tracer = this.Tracer;
            // The configuration-outputs menu gets no child nodes; it is attached to the root with
            // no variables beneath it.
            nextMenu = new PrintMenu(tracer, VAR.LabelConfigurationOutputs.ToString());
            printMenu.AddSubNode(nextMenu);

            //Tab_DTM_Information
            tracer = this.Tracer;
            // Third and last tab, holding the DTM version and build date.
            nextMenu = new PrintMenu(tracer, VAR.DisplayInformationDTM.ToString());
            printMenu.AddSubNode(nextMenu);

            tracer = this.Tracer;
            // Prints VarDtmVersion, whose default repeats the DtmVersion literal.
            nextMenu.AddSubNode(new PrintVariable(tracer, VAR.VarDtmVersion.ToString(), "", false, null));

            tracer = this.Tracer;
            // The build date text was formatted with ToShortDateString when the item was created,
            // so it follows the culture active during initialization.
            nextMenu.AddSubNode(new PrintVariable(tracer, VAR.VarDtmBuildDate.ToString(), "", false, null));

            #endregion Print

            // Closes the trace opened at the start of the method; it is reached only if no step
            // above has thrown.
            this.Tracer.TraceOut();
        }

        /// <summary>
        /// Lets the base class complete initialization, then rewrites the unit of every id in
        /// m_DefUnitsList so it includes that item's default value. It relies on
        /// OnInitializeDataset having created and filled the list; if that method never ran, the
        /// loop hits a null list.
        /// </summary>
        protected override void OnInitializeFinished()
        {
            // Called first, so the suffix is added on top of the dataset exactly as the base left
            // it.
            base.OnInitializeFinished();

            //appends the default value to the unit of these variables
            //e.g. unit = mm, default value = 0.5 -> unit = mm (def. 0.5)
            foreach (var varid in m_DefUnitsList)
            {
                // Every id in the list was added next to its data item in OnInitializeDataset, so
                // each lookup has a matching item.
                var tmpDataItem = GetDataItem(varid);
                // Splits the two formats: set-point items carry a unit such as "mm/s", "g" or
                // "°C", while the off-delay items have none.
                if (!string.IsNullOrEmpty(tmpDataItem.Unit))
                {
                    // Replaces %s1 first and %s2 second, e.g. unit "g" with default 0 becomes "g
                    // (def. 0)". Because %s2 is replaced after the unit text is inserted, a unit
                    // that itself contained "%s2" would be replaced too. The default is turned
                    // into text with the current culture, so a default of 0.5 may appear as "0,5".
                    tmpDataItem.Unit = "%s1 (def. %s2)".Replace("%s1", tmpDataItem.Unit).Replace("%s2", tmpDataItem.DefaultValueObject.ToString()); 
                }
                else
                {
                    // Taken by the eight off-delay items, which have no unit: a default of 0 gives
                    // "(def. 0)".
                    tmpDataItem.Unit = "(def. %s2)".Replace("%s2", tmpDataItem.DefaultValueObject.ToString());
                }
            }
        }
    }
}
