/*
 * COM-visible entry point of the DTM. It provides the registration functions and a constructor
 * that wires the communication module and business object into the IO-Link DTM base, and it
 * overrides the handlers for FDT frame requests. Information requests list one device type per
 * known description through DtmConsts.GetDTMInfo. Identification requests build IO-Link
 * identification XML for a named device type. SetParameters copies the frame's tag into the
 * location tag before the base processes the document. The explicit interface members at the end
 * hand each FDT call to the base.
 */
using System;
using CWGenericBase;
using Jigfdt.Fdt100;
using SELBERO.DTM.General;
using System.Xml;
using SELBERO.PROTOCOL.IOLINK.DeviceDescription;
using XPComponent;
using XPComponent.CustomSDK1Manager;

namespace SELBERO.PF.VIM3.Dtm
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("A89AD883-2883-4ECC-9F54-D78FE61AC2AA")]
    [System.Runtime.InteropServices.ProgId("PFVim3Dtm.DtmMain")]
    public class DtmMain : SELBERO.PROTOCOL.IOLINK.Dtm.IoLinkDeviceDTM, Jigfdt.Fdt100.IDtmInformation2, Jigfdt.Fdt100.IDtm2, Jigfdt.Fdt100.IDtmSingleInstanceDataAccess, Jigfdt.Fdt100.IDtmSingleDeviceDataAccess
    {
        /// <summary>
        /// Stored by HandleIDtm2_Environment2 and exposed through FdtContainer; null until that
        /// handler runs.
        /// </summary>
        IFdtContainer m_FdtContainer = null;

        /// <summary>
        /// Registrates the class
        /// </summary>
        /// <param name="key"></param>
        [System.Runtime.InteropServices.ComRegisterFunction]
        public static void RegisterClass(string key)
        {
            // Registers the COM class under the same class ID the Guid attribute carries.
            CWBaseDTM.RegisterAll(key, DtmConsts.CCLASSID);
        }

        /// <summary>
        /// Unregistrates the class
        /// </summary>
        /// <param name="key"></param>
        [System.Runtime.InteropServices.ComUnregisterFunction]
        private static void UnregisterClass(string key)
        {
            CWBaseDTM.UnregisterAll(key, DtmConsts.CCLASSID);
        }

        public DtmMain()
            : base()
        {
            base.Tracer.TraceIn();

            // A failure only shows a message box; construction continues and the SDK manager
            // component is still added.
            if (!InitializeComponents(new DtmComm(), new DtmBo(base.DtmDataPath)))
            {
                System.Windows.Forms.MessageBox.Show("Environment could not be initialized!");
            }

            Components.AddComponent("SDKManager", new XPCustomManager());
            base.Tracer.TraceOut();
        }

        /// <summary>
        /// Get Functions
        /// </summary>
        /// <param name="operationState"></param>
        /// <param name="FktInfo"></param>
        /// <returns></returns>
        protected override bool HandleIDtm_GetFunctions(string operationState, ref string FktInfo)
        {
            bool result = false;

            base.Tracer.TraceIn();
            // Functions are recalculated first. If that fails, the base is not asked and false
            // returns to the frame with FktInfo unchanged.
            result = base.RecalculateFunctions();
            if (result)
            {
                result = base.HandleIDtm_GetFunctions(operationState, ref FktInfo);
             }
            base.Tracer.TraceOut();
            return (result);
        }

        protected override void HandleIDtm2_Environment2(string systemTag, IFdtContainer container, string frameinfo)
        {
            // Base handling runs first; the container is kept afterwards for the FdtContainer
            // property.
            base.HandleIDtm2_Environment2(systemTag, container, frameinfo);
            m_FdtContainer = container;
        }

        /// <summary>
        /// IDtmInformation.GetInformation
        /// </summary>
        /// <param name="DtmInfo"></param>
        protected override void HandleIDtmInformation_GetInformation(ref InformationInfo DtmInfo)
        {
            base.Tracer.TraceIn();

            string[] devbst;

            // The DTM itself is declared with offline access and the module name, version and date
            // constants before any device types are added.
            DtmInfo.Initialize(DtmConsts.CDEV_MODULE, DtmConsts.CDEV_COMPANY, CWBaseDefinitions.DTMACCESS.Offline, DtmConsts.CDEV_VERSION, DtmConsts.CDEV_DATE);
            // A null list means the information lists no device types.
            devbst = BOModule.DeviceDescriptorList.GetDeviceNameList();
            if (devbst != null)
            {
                for (int i = 0; i < devbst.Length; i++)
                {
                    // Each name is looked up again to get its description, which GetDTMInfo needs
                    // for the IDs and icon.
                    DtmInfo.AddDeviceType(DtmConsts.GetDTMInfo(devbst[i], BOModule.DeviceDescriptorList.GetDescriptionByName(devbst[i]), this.DtmDataPath));
                }
            }
            base.Tracer.TraceOut();
        }

        /// <summary>
        /// overridden IDtmParameter
        /// </summary>
        /// <param name="parameterPath"></param>
        /// <param name="FdtXmlDocument"></param>
        /// <returns></returns>
        protected override bool HandleIDtmParameter_SetParameters(string parameterPath, string FdtXmlDocument)
        {
            base.Tracer.TraceIn();

            XmlSeeker seeker = new XmlSeeker(FdtXmlDocument);
            XmlNode node;

            node = (seeker.SelectSingleNode("//x:FDT/x:DtmDevice/@fdt:tag"));

            // Without a tag attribute the location tag keeps its value. With one, the location tag
            // is written into the real data set before the base handles the same document.
            if (node != null)
            {
                (BOModule as DtmBo).GetObject(CWBaseDefinitions.DATASET.REAL, (int)VAR.VarLocationTag).Value = node.InnerText;

            }

            bool result = base.HandleIDtmParameter_SetParameters(parameterPath, FdtXmlDocument);

            base.Tracer.TraceOut();

            return (result);
        }

        protected override string HandleIDtmInformation2_GetDeviceIdentificationInformation(string request, string protocolId)
        {
            // The opening FDT and DeviceIdentifications elements, with the IO-Link bus category,
            // are always emitted and closed at the end, whether or not a device matched.
            string retVal = "<?xml version=\"1.0\" ?>\n<FDT xmlns=\"x-schema:FDTIOLinkDeviceTypeIdentSchema.xml\" xmlns:iolinkident=\"x-schema:FDTIOLinkIdentSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">\n <DeviceIdentifications fdt:busCategory=\"" + SELBERO.PROTOCOL.IOLINK.GlobalData.CIOLINKBUSCATEGORY + "\" >\n";
            XmlSeeker seeker = new XmlSeeker(request);
            XmlNode node = null;

            // The device type is chosen by the name in the request's VersionInformation. An
            // unknown name or a non-IO-Link description leaves DeviceIdentifications empty.
            node = seeker.SelectSingleNode("//x:FDT/fdt:DtmDeviceType/fdt:VersionInformation/@name");
            if (node != null)
            {
                //cast to iolink deviceDescriptor
                IoLinkDeviceDescriptor devdesc = BOModule.DeviceDescriptorList.GetDescriptionByName(node.Value) as IoLinkDeviceDescriptor;
                if (devdesc != null)
                {
                    // Only the manufacturer and device type IDs are fixed, built as in
                    // DtmConsts.GetDTMInfo. The protocol revision, function, hardware, firmware
                    // and product fields carry empty attributes and a ".*" pattern that matches
                    // any value.
                    retVal +=
                    "   <DeviceIdentification iolinkident:idDTMSupportLevel=\"specificSupport\" >\n" +
                    "     <IdManufacturer fdt:manufacturerId=\"" + ToolFunctions.MakeWord(devdesc.IoLinkVendorId1, devdesc.IoLinkVendorId2).ToString() + "\" />\n" +
                    "     <IdTypeID fdt:deviceTypeId=\"" + ToolFunctions.MakeDWord(ToolFunctions.MakeWord(0x00, devdesc.IoLinkDeviceId1), ToolFunctions.MakeWord(devdesc.IoLinkDeviceId2, devdesc.IoLinkDeviceId3)).ToString() + "\"/>\n" +
                    "     <IdBusProtocolVersion iolinkident:iolinkRevision=\"\">\n        <iolinkident:RegExpr match=\".*\"/>\n     </IdBusProtocolVersion>\n" +
                    "     <FunctionId iolinkident:functionId=\"\">\n        <iolinkident:RegExpr match=\".*\"/>\n     </FunctionId>\n" +
                    "     <IdHardwareRevision iolinkident:hardwareRevision=\"\">\n        <iolinkident:RegExpr match=\".*\"/>\n     </IdHardwareRevision>\n" +
                    "     <IdSoftwareRevision iolinkident:firmwareRevision=\"\">\n        <iolinkident:RegExpr match=\".*\"/>\n     </IdSoftwareRevision>\n" +
                    "     <ProductId iolinkident:productId=\"\">\n        <iolinkident:RegExpr match=\".*\"/>\n     </ProductId>\n" +
                    "   </DeviceIdentification>\n";
                }
            }

            retVal += "  </DeviceIdentifications>\n" + "</FDT>";
            return retVal;
        }

        /// <summary>
        /// gets the fdt container
        /// </summary>
        public IFdtContainer FdtContainer
        {
            get { return m_FdtContainer; }
        }

        #region IDtmInformation2

        string IDtmInformation2.GetDeviceIdentificationInformation(string request, string protocolId)
        {
            // Each explicit interface member in these regions passes its call unchanged to the
            // base member of the same name and returns that result.
            return base.GetDeviceIdentificationInformation(request, protocolId);
        }

        #endregion IDtmInformation2

        #region IDtm2

        bool IDtm2.Environment2(string systemTag, IFdtContainer container, string frameInfo)
        {
            return base.Environment2(systemTag, container, frameInfo);
        }

        bool IDtm2.SetSystemGuiLabel(string systemGuiLabel)
        {
            return base.SetSystemGuiLabel(systemGuiLabel);
        }

        #endregion

        #region IDtmSingleInstanceDataAccess

        string IDtmSingleInstanceDataAccess.GetItemList()
        {
            return base.GetItemList();
        }

        string IDtmSingleInstanceDataAccess.Read(string itemSelectionList)
        {
            return base.Read(itemSelectionList);
        }

        string IDtmSingleInstanceDataAccess.Write(string itemList)
        {
            return base.Write(itemList);
        }

        #endregion

        #region IDtmSingleDeviceDataAccess Members

        bool IDtmSingleDeviceDataAccess.CancelRequest(string invokeId)
        {
            return base.CancelRequest(invokeId);
        }

        void IDtmSingleDeviceDataAccess.ItemListRequest(string invokeId)
        {
            base.ItemListRequest(invokeId);
        }

        void IDtmSingleDeviceDataAccess.WriteRequest(string invokeId, string itemList)
        {
            base.WriteRequest(invokeId, itemList);
        }

        #endregion
    }
}
