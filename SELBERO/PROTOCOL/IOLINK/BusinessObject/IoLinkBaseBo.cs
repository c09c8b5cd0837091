/*
 * Extends the shared business object with IO-Link behaviour. It resolves each variable to its
 * command's IO-Link index and subindex, which it uses to pull value ranges and defaults from the
 * IODD descriptor. It routes transaction responses back to the command whose hash key matches, and
 * it sends single values to the device. During upload and download transfer blocks it gathers
 * per-transaction error texts in one builder. That builder is created when such a block starts and
 * is reported once when the block errors, is cancelled or finishes. UpdownloadActive and
 * AddUpDownloadError both key off that builder, so errors are only collected while it exists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SELBERO.DTM.BusinessObject;
using CWGenericBase;
using SELBERO.DTM.DataItems;
using CWDtmBase;
using SELBERO.DTM.DeviceDescription;
using SELBERO.PROTOCOL.IOLINK.Cmds;
using SELBERO.PROTOCOL.IOLINK.DeviceDescription;
using SELBERO.DTM.General;
using SELBERO.DTM.Cmds;
using SELBERO.PROTOCOL.IOLINK.Communication;
using System.Runtime.InteropServices;

namespace SELBERO.PROTOCOL.IOLINK.BusinessObject
{
    /// <summary>
    /// Base business object for the iolink protocol implementation
    /// </summary>
    [ComVisible(false)]
    public abstract class IoLinkBaseBo : BaseBo
    {

        #region " Variables "

        /// <summary>
        /// Collects error lines for the open upload or download block; null means no block is
        /// collecting, which is exactly what UpdownloadActive tests.
        /// </summary>
        private StringBuilder m_UpDownloadErrorList;
        #endregion

        #region " Constructors "

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datapath">path to the device description in the IOLinkDM</param>
        /// <param name="supportonlinevariables">support online variables for online parameter server</param>
        /// <param name="onlinedirectwrite">support direct write for online parameter server</param>
        public IoLinkBaseBo(string datapath, bool supportonlinevariables, bool onlinedirectwrite = false)
            : base(datapath, supportonlinevariables, onlinedirectwrite)
        {
        }

        #endregion

        #region " BaseBo Overrides "

        /// <summary>
        /// Override the devicedescriptorlist parser.
        /// </summary>
        /// <returns>new instance of the devicedescriptorlist parser.</returns>
        protected override DeviceDescriptorList GetDeviceDescriptorList()
        {
            // Builds the IO-Link descriptor list from DataPath; the casts to
            // IoLinkDeviceDescriptor further down only succeed for descriptors of that type.
            return new IoLinkDeviceDescriptorList(DataPath, null, true);
        }
        /// <summary>
        /// Implementation of defaultvalue retrieving from the iodd.
        /// </summary>
        /// <param name="varname">The variablename</param>
        /// <param name="validationvarname">The name of the other variable within the context of validation</param>
        /// <returns>all defaultvalues (from datastorage and language definitions)</returns>
        public override List<Object> GetValidationValue(string varname, string validationvarname)
        {
            // Starts empty and stays empty if any lookup below fails, so callers get an empty list
            // rather than null for the two IODD placeholders.
            List<Object> allvalues = new List<Object>();

            // Only these two placeholder names are answered from the IODD; every other validation
            // name is passed to the base implementation.
            if (validationvarname == "$IODD_LOWERVALUE$" || validationvarname == "$IODD_UPPERVALUE$")
            {
                IoLinkDeviceDescriptor iolinkdevdesc = DeviceDescriptor as IoLinkDeviceDescriptor;
                if (iolinkdevdesc != null && iolinkdevdesc.IODDDescriptor != null)
                {
                    // IDs are looked up in the DEVICE dataset; an ID of zero or less is treated as
                    // not found and leaves the list empty.
                    int objectid = GetIdByName(CWBaseDefinitions.DATASET.DEVICE, varname);
                    if (objectid > 0)
                    {
                        IoLinkBaseCmd cmd = GetCmd(objectid) as IoLinkBaseCmd;
                        if (cmd != null)
                        {
                            ushort iolinkindex = cmd.IoLinkIndex;
                            // The subindex is asked per object ID because one command can carry
                            // several variables, each at its own subindex.
                            byte iolinksubindex = cmd.GetIoLinkSubIndex(objectid);

                            // Index and subindex together select the IODD entry; a variable can
                            // have several ranges and each range adds one value, so two ranges
                            // yield two lower or two upper bounds.
                            List<IODD.IODDValueRange> ranges = iolinkdevdesc.IODDDescriptor.GetValueRange(iolinkindex, iolinksubindex);
                            if (ranges != null && ranges.Count > 0)
                            {
                                foreach (IODD.IODDValueRange iodvr in ranges)
                                {
                                    switch (validationvarname)
                                    {
                                        case "$IODD_LOWERVALUE$":
                                            allvalues.Add(iodvr.LowerValue);
                                            break;
                                        case "$IODD_UPPERVALUE$":
                                            allvalues.Add(iodvr.UpperValue);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                allvalues = base.GetValidationValue(varname, validationvarname);
            }
            return allvalues;
        }
        /// <summary>
        /// Neue Methode damit man beim Lesen die Gerätedeskriptorinformationen an Variablen zuordnen kann. Dadurch werden dann die Rahmenbedingungen
        /// für eine spätere Validierung erstellt.
        /// </summary>
        /// <param name="devdesc"></param>
        protected override void SetInitialDefaultValues(DeviceDescriptor devdesc)
        {
            // Base defaults are applied first; the IODD defaults below are set afterwards for
            // every device variable whose command is an IO-Link command.
            base.SetInitialDefaultValues(devdesc);

            IoLinkDeviceDescriptor iolnkDevdesc = devdesc as IoLinkDeviceDescriptor;
            if (iolnkDevdesc != null && iolnkDevdesc.IODDDescriptor != null)
            {
                foreach (DataItem dataitem in DataItemList)
                {
                    if (dataitem.IsDeviceVariable)
                    {
                        IoLinkBaseCmd cmd = GetCmd(dataitem.Id) as IoLinkBaseCmd;
                        if (cmd != null)
                        {
                            ushort index = cmd.IoLinkIndex;
                            byte subindex = cmd.GetIoLinkSubIndex(dataitem.Id);

                            // Hands the data item to the IODD descriptor, which sets its default
                            // from the entry at this index and subindex.
                            iolnkDevdesc.IODDDescriptor.SetDefaultValue(index, subindex, dataitem);
                        }
                    }
                }
            }
        }
        #endregion
        #region " Event handler Overrides "

        public override void OnTransactionBlockStateChange(TransactionBlock TBlock, CWBaseDefinitions.TBLOCK_STATE blockState)
        {
            base.OnTransactionBlockStateChange(TBlock, blockState);
            // Only upload and download transfer blocks drive error collection; every other block
            // type gets only the base handling.
            if (TBlock.Type == CWBaseDefinitions.TRANSACTION_TYPE.UPLOAD_TRANSFER || TBlock.Type == CWBaseDefinitions.TRANSACTION_TYPE.DOWNLOAD_TRANSFER)
            {
                switch (blockState)
                {
                    case CWBaseDefinitions.TBLOCK_STATE.START:
                        // A fresh builder per block discards anything left from an earlier block
                        // and switches UpdownloadActive on.
                        m_UpDownloadErrorList = new StringBuilder();
                        break;
                    case CWBaseDefinitions.TBLOCK_STATE.ERROR:
                    case CWBaseDefinitions.TBLOCK_STATE.CANCEL:
                    case CWBaseDefinitions.TBLOCK_STATE.FINISH:
                        // Collected errors are joined into one localised message, using the
                        // download or upload text by block type. When nothing was collected the
                        // builder is kept, so UpdownloadActive stays true until the next START
                        // replaces it.
                        if (m_UpDownloadErrorList != null && m_UpDownloadErrorList.Length > 0)
                        {
                            string errormessage = GetLangStringMsg(TBlock.Type == CWBaseDefinitions.TRANSACTION_TYPE.DOWNLOAD_TRANSFER ? "MsgDownloadError" : "MsgUploadError",
                                                                    m_UpDownloadErrorList.ToString());
                            DTMModule.Events.OnErrorMessage(errormessage);
                            // Clearing the builder ends collection, so responses arriving after
                            // this point add no more errors.
                            m_UpDownloadErrorList = null;
                        }
                        break;
                    case CWBaseDefinitions.TBLOCK_STATE.NOTSTARTED:
                    default:
                        break;
                }
            }
        }
        public override void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
            base.OnTransactionResponse(TInfo);

            // An empty key means the response cannot be matched to a command, and nothing beyond
            // the base handling happens.
            string hashkey = IoLinkBaseCmd.GetHashKey(TInfo, false);
            if (hashkey != "")
            {
                BaseCmd basecmd = null;
                basecmd = GetCmd(hashkey);
                if (basecmd == null)
                {
                    // If the key built with false finds no command, the key built with true is
                    // tried before giving up.
                    hashkey = IoLinkBaseCmd.GetHashKey(TInfo, true);
                    basecmd = GetCmd(hashkey);
                }
                if (basecmd != null)
                {
                    if (TInfo is IOLinkReadTransactionInfo || TInfo is IOLinkReadProcessDataInfo)
                    {
                        // With online variables, a single read updates only the GLOBAL_DTM copy,
                        // and an upload transfer updates the default dataset and then GLOBAL_DTM
                        // too. Any other read updates only the default dataset.
                        if (SupportOnlineVariables && TInfo.Type == CWBaseDefinitions.TRANSACTION_TYPE.SINGLE_READ)
                        {
                            basecmd.OnReadTransactionResponse(CWBaseDefinitions.DATASET.GLOBAL_DTM, TInfo);
                        }
                        else
                        {
                            basecmd.OnReadTransactionResponse(TInfo);
                            if (SupportOnlineVariables && TInfo.Type == CWBaseDefinitions.TRANSACTION_TYPE.UPLOAD_TRANSFER)
                            {
                                basecmd.OnReadTransactionResponse(CWBaseDefinitions.DATASET.GLOBAL_DTM, TInfo);
                            }
                        }
                        if (UpdownloadActive)
                        {
                            // Error text is taken from the response itself and appended as one
                            // line per response.
                            string errormsg = IOLinkXMLConverter.GetErrorText(TInfo);
                            if (!string.IsNullOrEmpty(errormsg))
                            {
                                AddUpDownloadError(errormsg);
                            }
                        }
                    }
                    else if (TInfo is IOLinkWriteTransactionInfo)
                    {
                        IOLinkWriteTransactionInfo writeinfo = TInfo as IOLinkWriteTransactionInfo;
                        if (basecmd != null)
                        {
                            basecmd.OnWriteTransactionResponse(writeinfo);
                        }
                        if (UpdownloadActive)
                        {
                            string errormsg = IOLinkXMLConverter.GetErrorText(TInfo);
                            if (!string.IsNullOrEmpty(errormsg))
                            {
                                AddUpDownloadError(errormsg);
                            }
                        }
                    }
                    else if (TInfo is IOLinkWriteOutputProcessDataInfo)
                    {
                        // Output process data writes get no command callback here; only their
                        // error text is collected.
                        if (UpdownloadActive)
                        {
                            string errormsg = IOLinkXMLConverter.GetErrorText(TInfo);
                            if (!string.IsNullOrEmpty(errormsg))
                            {
                                AddUpDownloadError(errormsg);
                            }
                        }
                    }
                }
            }

        }
        #endregion

        #region " Functions "

        /// <summary>
        /// True from a block's START until its collected errors are reported at the end of the
        /// block.
        /// </summary>
        protected bool UpdownloadActive { get { return m_UpDownloadErrorList != null; } }
        /// <summary>
        /// Appends the text plus a newline, e.g. errors "A" then "B" build "A\nB\n"; the call is
        /// ignored when no block is collecting.
        /// </summary>
        protected void AddUpDownloadError(string text)
        {
            if (m_UpDownloadErrorList != null)
            {
                m_UpDownloadErrorList.Append(text);
                m_UpDownloadErrorList.Append("\n");
            }
        }
        #region " Download/Upload Functions "
        public bool DownloadValue(Enum variable, CWBaseDefinitions.DATASET dataset = CWBaseDefinitions.DATASET.DEVICE)
        {
            // Convert.ToInt32 takes the enum's numeric value, so the enum member must equal the
            // object ID of the variable.
            return DownloadValue(Convert.ToInt32(variable), dataset);
        }
        public bool DownloadValue(int objectid, CWBaseDefinitions.DATASET dataset = CWBaseDefinitions.DATASET.DEVICE)
        {
            bool ret = false;
            // Sends only when the DTM is ONLINE and the variable exists in the given dataset;
            // otherwise false is returned without any request.
            if (DTMModule.CurrentState == CWBaseDefinitions.FDT_STATE.ONLINE && GetObject(dataset, objectid) != null)
            {
                IoLinkBaseCmd cmd = GetCmd(objectid) as IoLinkBaseCmd;
                if (cmd != null)
                {
                    // The write transaction is built by the variable's command for this dataset
                    // and object. CommModule must be an IoLinkDeviceComm or the cast throws
                    // InvalidCastException. The return value is the result of TransactionRequest.
                    ret = ((IoLinkDeviceComm)CommModule).TransactionRequest(cmd.GetWriteTransaction(CommModule.CommunicationReference, dataset, objectid), this);
                }
            }
            return ret;
        }

        #endregion

        #endregion

    }
}
