/*
 * Maps business-object variables onto IO-Link commands that address either an IO-Link index,
 * optionally with a subindex, or the process data of one direction, and passes a string key built
 * from that address to the base command. Read requests are built straight from the stored address.
 * Write requests collect bytes from the subclass's GetCmdData overload, temporarily switching the
 * dataset when another one is requested, and a device without subindex access gets a whole-index
 * write that carries the wanted subindex separately. Read responses come back through SetCmdData,
 * which unpacks the returned bytes and hands them with their subindex to the subclass overload.
 * After a successful primary write, actual values are copied into the nominal dataset for the
 * affected variables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.Communication;
using SELBERO.DTM.General;
using SELBERO.PROTOCOL.IOLINK.Communication;

namespace SELBERO.PROTOCOL.IOLINK.Cmds
{
    [ComVisible(false)]
    public class IoLinkBaseCmd : BaseCmd
    {
        /// <summary>
        /// Stays Device unless the process-data constructor is used, and this choice decides which
        /// transaction kind the read and write methods build.
        /// </summary>
        enumIOLinkCmdType m_CmdType=enumIOLinkCmdType.Device;

        ushort m_IoLinkIndex;

        /// <summary>
        /// Subindex 0 addresses the whole index, and GetHashKey leaves it out of the key.
        /// </summary>
        byte m_IoLinkSubIndex=0;

        /// <summary>
        /// When false, a write aimed at one subindex goes out as a subindex-0 write, with the
        /// wanted subindex passed along as requestsubindex.
        /// </summary>
        bool m_SupportsSubIndex = true;

        enumIOLinkDirection m_IoLinkDirection;

        /// <summary>
        /// Whole-index command; for example, index 64 gives the key "INDEX_64".
        /// </summary>
        public IoLinkBaseCmd(BaseBo bo, ushort iolinkindex, int var, params int[] vars)
            : base(bo, GetHashKey(iolinkindex,0), var, vars)
        {
            m_IoLinkIndex = iolinkindex;
        }

        /// <summary>
        /// Whole-index command whose caller states whether the device accepts subindex writes.
        /// </summary>
        public IoLinkBaseCmd(BaseBo bo, ushort iolinkindex,bool supportssubindex, int var, params int[] vars)
            : base(bo, GetHashKey(iolinkindex, 0), var, vars)
        {
            m_IoLinkIndex = iolinkindex;
            m_SupportsSubIndex = supportssubindex;
        }

        /// <summary>
        /// Subindex command; for example, index 64 with subindex 3 gives "INDEX_64_SUBINDEX_3",
        /// while subindex 0 gives the same key as the whole-index form.
        /// </summary>
        public IoLinkBaseCmd(BaseBo bo, ushort iolinkindex, byte iolinksubindex, int var, params int[] vars)
            : base(bo, GetHashKey(iolinkindex, iolinksubindex), var, vars)
        {
            m_IoLinkIndex = iolinkindex;
            m_IoLinkSubIndex = iolinksubindex;
        }
        /// <summary>
        /// Process-data command: index and subindex stay 0, and the key is "PROCESSDATA_" followed
        /// by the direction's enum name.
        /// </summary>
        public IoLinkBaseCmd(BaseBo bo, enumIOLinkDirection direction, int var, params int[] vars)
            : base(bo, GetHashKey(direction), var, vars)
        {
            this.m_IoLinkDirection = direction;
            this.m_CmdType = enumIOLinkCmdType.ProcessData;
        }

        public static string GetHashKey(ushort iolinkindex, ushort iolinksubindex)
        {
            string hashkey = "INDEX_" + iolinkindex.ToString();
            if (iolinksubindex > 0)
                hashkey += "_SUBINDEX_" + iolinksubindex.ToString();
            return hashkey;

        }

        public static string GetHashKey(enumIOLinkDirection direction)
        {
            return "PROCESSDATA_" + direction.ToString();
        }

        /// <summary>
        /// Rebuilds from a transaction the same key a command was created with, so a response can
        /// be matched to its command. With usesubindex false the subindex is forced to 0, so the
        /// key names the whole index. Output-process-data writes always map to the output
        /// direction, and any other transaction type yields an empty string.
        /// </summary>
        public static string GetHashKey(BaseTransactionInfo info, bool usesubindex)
        {
            string hashkey = "";
            if (info is IOLinkReadProcessDataInfo)
            {
                hashkey = GetHashKey(( (IOLinkReadProcessDataInfo)info ).IoLinkDirection);
            }
            else if (info is IOLinkWriteOutputProcessDataInfo)
            {
                hashkey = GetHashKey( enumIOLinkDirection.output);
            }
            else if (info is IOLinkReadTransactionInfo)
            {
                IOLinkReadTransactionInfo i=(IOLinkReadTransactionInfo)info;
                hashkey = IoLinkBaseCmd.GetHashKey(i.ReadIndex, (ushort)(usesubindex == false ? 0 : i.ReadSubIndex));
            }
            else if (info is IOLinkWriteTransactionInfo)
            {
                IOLinkWriteTransactionInfo i = (IOLinkWriteTransactionInfo)info;
                hashkey = IoLinkBaseCmd.GetHashKey(i.WriteIndex, (ushort)(usesubindex == false ? 0 : i.WriteSubIndex) );
            }
            return hashkey;
        }


        #region Get Request TI
        /// <summary>
        /// Read Transaction
        /// </summary>
        /// <param name="commref"></param>
        /// <returns></returns>
        public override TransactionInfo GetReadTransaction( string commref)
        {
            TransactionInfo info = null;
            // Device commands read by index and subindex; process-data commands read by direction.
            if (this.m_CmdType == enumIOLinkCmdType.Device)
                info= IOLinkReadTransactionInfo.MakeReadTransaction(commref, m_IoLinkIndex, m_IoLinkSubIndex);
            else
                info = IOLinkReadProcessDataInfo.MakeReadTransaction(commref, this.m_IoLinkDirection);
            return info;
        }
        /// <summary>
        /// Read Transaction
        /// </summary>
        /// <param name="commref"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public TransactionInfo GetReadTransaction(string commref,TRANSACTION_TYPE type)
        {
            // Same choice as the override above, with the caller's transaction type stamped on the
            // result.
            TransactionInfo info = null;
            if (this.m_CmdType == enumIOLinkCmdType.Device)
            {
                info = IOLinkReadTransactionInfo.MakeReadTransaction(commref,m_IoLinkIndex,m_IoLinkSubIndex);
                info.Type = type;
            }
            else
            {
                info = IOLinkReadProcessDataInfo.MakeReadTransaction(commref,this.m_IoLinkDirection);
                info.Type = type;
            }
            return info;
        }

        public override TransactionInfo GetWriteTransaction(string commref)
        {
            // Writes the dataset the command currently holds.
            return GetWriteTransaction(commref, Dataset);
        }
        
        
        public TransactionInfo GetWriteTransaction(string commref, DATASET dataset)
        {
            return GetWriteTransaction(commref, dataset, null);
        }
        /// <summary>
        /// Write Transaction
        /// </summary>
        /// <param name="commref"></param>
        /// <param name="dataset"></param>
        /// <param name="varid"></param>
        /// <returns></returns>
        public override TransactionInfo GetWriteTransaction(string commref, DATASET dataset, int? varid)
        {
            // Stays null for process-data commands, because only Device commands build a write
            // here.
            TransactionInfo info = null;
            // Supported cmds are SetDeviceConfiguration & MemoryWrite
            if (this.m_CmdType == enumIOLinkCmdType.Device)
            {
                byte subindex = m_IoLinkSubIndex;
                byte? requestsubindex = null;
                byte[] data = null;
                if (varid != null)
                {
                    // With a variable id, the subindex is that variable's position from
                    // GetIoLinkSubIndex; for example, the second of eight variables gives 2.
                    subindex = GetIoLinkSubIndex((int)varid);
                }

                // The lock covers the temporary Dataset swap, so the subclass reads values from
                // the requested dataset, and finally restores the previous dataset even when
                // GetCmdData throws.
                lock (this.LockObject)
                {
                    if (dataset != this.Dataset)
                    {
                        DATASET prevds = this.Dataset;
                        this.Dataset = dataset;
                        try
                        {
                            data = GetCmdData(subindex);
                            // If the subindex overload has nothing for this subindex, it falls
                            // back to whole-index data, which GetCmdData() fetches as subindex 0.
                            if (data == null)
                                data = GetCmdData();
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                        finally
                        {
                            this.Dataset = prevds;
                        }
                    }
                    else
                    {
                        data = GetCmdData(subindex);
                        if (data == null)
                            data = GetCmdData();
                    }
                }
                // For a device without subindex access, the write targets subindex 0 while
                // requestsubindex remembers the variable; for example, subindex 3 becomes subindex
                // 0 with requestsubindex 3.
                if (subindex > 0 && m_SupportsSubIndex == false)
                {
                    requestsubindex = subindex;
                    subindex = 0;
                }

                info = this.MakeWriteTransaction(commref, subindex, data,requestsubindex);
            }

            return info;
        }

        /// <summary>
        /// Subclasses may override this to build a different write transaction from the same
        /// pieces.
        /// </summary>
        protected virtual TransactionInfo MakeWriteTransaction(string commref, byte subindex,byte[] data, byte? requestsubindex)
        {
            return  IOLinkWriteTransactionInfo.MakeWriteTransaction(commref,m_IoLinkIndex,subindex,data,requestsubindex);
        }


        /// <summary>
        /// Runs only after the base accepts the response and only for writes of the PRIMARY
        /// dataset, copying actual values into NOMINAL. A request subindex of 0 copies every
        /// variable. Otherwise GetIoLinkSubIndexVarList picks the variables, and a null result
        /// copies nothing.
        /// </summary>
        public override bool OnWriteTransactionResponse(BaseTransactionInfo info)
        {
            bool val=base.OnWriteTransactionResponse(info);
            if (val)
            {
                if (info is IOLinkWriteTransactionInfo && Dataset == DATASET.PRIMARY)
                {
                    IOLinkWriteTransactionInfo i = (IOLinkWriteTransactionInfo)info;
                    if (i.RequestSubIndex == 0)
                    {
                        foreach (int varID in VarList)
                        {
                            CWGenericDataType varNom = Bo.GetObject(DATASET.NOMINAL, varID);
                            CWGenericDataType varAct = Bo.GetObject(DATASET.PRIMARY, varID);
                            if (varNom != null && varAct != null)
                            {
                                varNom.Value = varAct.Value;
                            }

                        }
                    }
                    else
                    {
                        List<int> varlist = GetIoLinkSubIndexVarList(i.RequestSubIndex);

                        if (varlist != null)
                        {
                            foreach (int varID in varlist)
                            {
                                CWGenericDataType varNom = Bo.GetObject(DATASET.NOMINAL, varID);
                                CWGenericDataType varAct = Bo.GetObject(DATASET.PRIMARY, varID);
                                if (varNom != null && varAct != null)
                                {
                                    varNom.Value = varAct.Value;
                                }

                            }
                        }

                    }
                }
            }
            return val;
        }
        #endregion

        #region IOLINK SUBINDEX stuff ---> Support multiple variables with a single CMD 

        /// <summary>
        /// Override in Child commands, if subindex is used to more than one variable of variablelist
        /// </summary>
        /// <param name="varid"></param>
        /// <returns></returns>
        public virtual byte GetIoLinkSubIndex(int varid)
        {
            // With a single variable the result is always 0, which is the whole index. With
            // several variables it is the 1-based position, and an id not in the list also gives
            // 0.
            byte subindex = 0;
            if (VarList.Count > 1)
            {
                for (int cnt = 0; cnt < VarList.Count; cnt++)
                {
                    if (VarList[cnt] == varid)
                    {
                        subindex = (byte)(cnt + 1);
                        break;
                    }
                }
            }

            return subindex;
        }

        /// <summary>
        /// Override in Child commands, if subindex is used to more than one variable of variablelist
        /// </summary>
        /// <param name="subindex"></param>
        /// <returns></returns>
        public virtual List<int> GetIoLinkSubIndexVarList(byte? subindex)
        {
            // Inverse of GetIoLinkSubIndex: null gives the whole list, 1 to Count gives a
            // one-element list, and 0 or a value past Count gives null.
            List<int> varlist = null;
            if (subindex == null)
            {
                varlist = VarList;
            }
            else if (subindex > 0 && subindex <= VarList.Count)
            {
                varlist = new List<int>();
                varlist.Add(VarList[subindex.Value - 1]);
            }

            return varlist;
        }
        #endregion

        /// <summary>
        /// Default hooks that decode nothing and supply no data; the typed subclasses override
        /// both.
        /// </summary>
        protected virtual bool SetCmdData(byte iosubindex, byte[] response)
        {
            return false;
        }


        protected virtual byte[] GetCmdData(byte iolinksubindex)
        {
            return null;
        }

        /// <summary>
        /// Sealed, so every whole-index request goes through the subindex overload with 0.
        /// </summary>
        protected sealed override byte[] GetCmdData()
        {
            return GetCmdData(0);
        }

        /// <summary>
        /// Only error-free responses are applied. A device read carries its own subindex; any other
        /// response is read as process data with subindex 0.
        /// </summary>
        protected override bool SetCmdData(BaseTransactionInfo info)
        {
            bool res = false;
            if (info.CommError == CWBaseDefinitions.TransactionError.NoError)
            {
                byte[] data = null;
                byte subindex = 0;
                if (info is IOLinkReadTransactionInfo)
                {
                    IOLinkReadTransactionInfo i = (IOLinkReadTransactionInfo)info;
                    subindex = i.ReadSubIndex;
                    data = i.DataResponse;
                }
                else
                {
                    data = ((IOLinkReadProcessDataInfo)info).DataResponse;
                }

                // A missing payload leaves the variables untouched and returns false.
                if (data != null)
                    res = SetCmdData(subindex, data);
            }
            return res;
        }

        /// <summary>
        /// Index this command addresses; it is 0 for process-data commands.
        /// </summary>
        public ushort IoLinkIndex { get { return m_IoLinkIndex; } }
    
        /// <summary>
        /// False means subindex writes are sent as whole-index writes.
        /// </summary>
        public bool SupportsSubIndex { get { return m_SupportsSubIndex; } }
    }
}
