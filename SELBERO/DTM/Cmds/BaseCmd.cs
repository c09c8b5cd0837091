/*
 * Abstract base for device commands: each command keeps a list of variable ids and resolves them
 * through the business object into data items. Subclasses build read and write transactions from
 * those items and parse read responses in SetCmdData. OnReadTransactionResponse runs SetCmdData
 * under LockObject, temporarily switching the command's dataset when the response targets another
 * one. On a successful read into DATASET_CUR, or any successful write, it clears HasToBeWritten on
 * every variable the command touched. Named enum translators map between numeric ids and strings
 * for subclasses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CWGenericBase;
using CWBaseDefinitions;
using SELBERO.DTM.General;
using SELBERO.DTM.Communication;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;

namespace SELBERO.DTM.Cmds
{
    /// <summary>
    /// Base communication command class
    /// </summary>
    [ComVisible(false)]
    public abstract partial class BaseCmd : BaseClass
    {
        #region instance variables
        /// <summary>
        /// The bo module.
        /// This variable provides access to the PA, the device description, ...
        /// </summary>
        BaseBo m_Bo;

        /// <summary>
        /// The varList holds the variables, this command uses to
        /// read and write its values.
        /// </summary>
        List<int> m_VarList;
        /// <summary>
        /// Variable ids that GetObject resolved while m_VarList was empty; each id is recorded at
        /// most once and its HasToBeWritten flag is cleared together with m_VarList's after a
        /// successful response.
        /// </summary>
        List<int> m_DynamicVarList;

        /// <summary>
        /// Dataset used by GetObject(int), SetDataItemValue and the two-argument
        /// GetWriteTransaction; OnReadTransactionResponse swaps it temporarily.
        /// </summary>
        DATASET m_Dataset = DATASET.DATASET_CUR;

        /// <summary>
        /// Translators keyed by name; Hashtable.Add throws if the same name is registered twice.
        /// </summary>
        Hashtable m_EnumTranslatorHash;

        /// <summary>
        /// Serialises the dataset swap and the SetCmdData call in OnReadTransactionResponse.
        /// </summary>
        protected readonly object LockObject = new object();

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public BaseCmd(BaseBo bo,string hashkey,int? var,params int[] vars) : base (bo.Tracer)
        {
            m_Bo = bo;
            Hashkey = hashkey;

            m_DynamicVarList = new List<int>();

            m_VarList = new List<int>();
            // A null var adds no leading id: BaseCmd(bo, "k", 5, 6, 7) gives [5, 6, 7], while
            // BaseCmd(bo, "k", null) gives an empty list, which puts GetObject into its dynamic
            // mode.
            if(var!= null )
            {
                m_VarList.Add(var.Value);
            }
            if (vars != null)
            {
                for(int ii=0;ii < vars.Length;ii++)
                {
                    m_VarList.Add(vars[ii]);
                }
            }

            m_EnumTranslatorHash = new Hashtable();
        }

        /// <summary>
        /// Drops the references; VarList returns null afterwards.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            m_Bo = null;
            m_VarList = null;
            m_EnumTranslatorHash = null;
            return true;
        }

        public virtual bool DownloadSupported { get { return true; } }

        public string Hashkey { get; protected set; }

        public string Hashkey2 { get; protected set; }

        public string ProtocolId { get; protected set; }

        public event DelegateOnCmdReadResponse OnCmdReadResponse;

        public List<int> VarList { get { return m_VarList; } }

        protected BaseBo Bo { get { return m_Bo; } }

        protected DATASET Dataset { get { return m_Dataset; } set { m_Dataset = value; } }

        public virtual bool IsValidForDeviceWrite { get { return true; } }

        public abstract TransactionInfo GetReadTransaction(string commref);

        public abstract TransactionInfo GetWriteTransaction(string commref);

        public virtual TransactionInfo GetWriteTransaction(string commref,int? varid)
        {
            // Uses whatever dataset the command currently holds, DATASET_CUR unless a subclass
            // changed it.
            return GetWriteTransaction(commref, m_Dataset, varid);
        }

        public abstract TransactionInfo GetWriteTransaction(string commref, DATASET dataset, int? varid);

        public virtual bool IsCmdSupported(string protocolid)
        {
            // A command with a null or empty ProtocolId matches any protocol; one with ProtocolId
            // "X" matches only "X".
            return string.IsNullOrEmpty(ProtocolId) || ProtocolId == protocolid;
        }

        protected CmdEnumTranslator  AddEnumTranslator(string name,int defaultenum,string defaultvalue)
        {
            CmdEnumTranslator enumtranslator = new CmdEnumTranslator(Tracer, name, defaultenum, defaultvalue);
            // The returned translator starts empty; the caller fills it with AddItem.
            m_EnumTranslatorHash.Add(name, enumtranslator);
            return enumtranslator;
        }

        /// <summary>
        /// Returns an empty string for an unknown translator name; a known name with an unknown id
        /// yields that translator's default value.
        /// </summary>
        protected string GetEnumValue(string name,int enumid)
        {
            string value = "";
            if (m_EnumTranslatorHash.ContainsKey(name))
            {
                value = ((CmdEnumTranslator)m_EnumTranslatorHash[name]).GetEnumValue(enumid);
            }
            return value;
        }

        /// <summary>
        /// Returns 0 for an unknown translator name, otherwise the translator's id or its default.
        /// </summary>
        protected int GetEnumId(string name, string value)
        {
            int enumid = 0;
            if (m_EnumTranslatorHash.ContainsKey(name))
            {
                enumid = ((CmdEnumTranslator)m_EnumTranslatorHash[name]).GetEnumId(value);
            }
            return enumid;
        }

        /// <summary>
        /// With a non-empty VarList, varindex is a position in it: for [10, 0, 12], index 0
        /// resolves id 10, while index 1 (id 0) and index 5 (out of range) return null. With an
        /// empty VarList, varindex is itself a variable id, and every id that resolves is
        /// remembered in m_DynamicVarList.
        /// </summary>
        protected CWGenericDataType GetObject(DATASET dataset,int  varindex)
        {
            CWGenericDataType cwgenericdatatype = null;
            if(m_VarList.Count > 0)
            {
                if (varindex >= 0 && varindex < m_VarList.Count && m_VarList[varindex] > 0)
                {
                    cwgenericdatatype = m_Bo.GetObject(dataset, m_VarList[varindex]);
                }
            }
            else
            {
                cwgenericdatatype = m_Bo.GetObject(dataset, varindex);
                if (cwgenericdatatype != null && !m_DynamicVarList.Contains(varindex))
                {
                    m_DynamicVarList.Add(varindex);
                }
            }

            return cwgenericdatatype;
        }


        protected CWGenericDataType GetObject(int varindex)
        {
            return GetObject(m_Dataset, varindex);
        }

        protected DataItem<T> GetDataItem<T>(Enum var)
        {
             return m_Bo.GetDataItem<T>(var);
        }

        protected void SetDataItemValue<T>(Enum var,T value)
        {
            DataItem<T> variable = m_Bo.GetDataItem<T>(var);
            // The online dataset stores into ValueOnline; every other dataset stores into Value.
            if (m_Dataset == DATASET.DATASET_ONLINE)
            {
                variable.ValueOnline = value;
            }
            else
            {
                variable.Value = value;
            }
        }

        protected DataItem<T> GetDataItem<T>(int varid)
        {
            return m_Bo.GetDataItem<T>(varid);
        }

        protected DataItem GetDataItem(int varid)
        {
            return m_Bo.GetDataItem(varid);
        }

        protected DataItem GetDataItem(Enum varid)
        {
            return m_Bo.GetDataItem(varid);
        }

        /// <summary>
        /// Default returns null; subclasses that build write payloads override it.
        /// </summary>
        protected virtual byte[] GetCmdData()
        {
            return null;
        }

        /// <summary>
        /// Default reports failure, so a read response on a command that does not override this
        /// never counts as successful.
        /// </summary>
        protected virtual bool SetCmdData(BaseTransactionInfo info)
        {
            return false;
        }

        /// <summary>
        /// On a non-success CommError, SetCmdData is skipped and the result is false, but
        /// OnCmdReadResponse is still raised.
        /// </summary>
        public bool OnReadTransactionResponse(DATASET dataset,BaseTransactionInfo info)
        {
            bool bRetVal = false;

            if (info.CommError == COMM_ERROR.CE_SUCCESS)
            {
                bool success = true;

                lock (LockObject)
                {
                    // Switching m_Dataset lets SetCmdData's helpers (GetObject(int),
                    // SetDataItemValue) target the response's dataset; the finally restores the
                    // previous value even if SetCmdData throws, and the exception still reaches
                    // the caller.
                    if (dataset != m_Dataset)
                    {
                        DATASET originaldataset = m_Dataset;
                        m_Dataset = dataset;

                        try
                        {
                            success = SetCmdData(info);
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                        finally
                        {
                            m_Dataset = originaldataset;
                        }
                    }
                    else
                    {
                        success = SetCmdData(info);
                    }
                }

                bRetVal = success;

                // Only a successful read into DATASET_CUR clears the pending-write flags; ids
                // below zero in VarList are skipped, dynamic ids are not filtered.
                if (dataset == DATASET.DATASET_CUR & success)
                {
                    foreach (int varid in m_VarList)
                    {
                        if (varid >= 0)
                        {
                            m_Bo.GetDataItem(varid).HasToBeWritten = false;
                        }
                    }
                    foreach (int varid in m_DynamicVarList)
                    {
                        m_Bo.GetDataItem(varid).HasToBeWritten = false;
                    }
                }
            }
            // Raised once per response, after any flags are cleared, with the same result the
            // method returns.
            if (OnCmdReadResponse != null)
            {
                OnCmdReadResponse(this, info, bRetVal);
            }

            return bRetVal;
        }

        public bool OnReadTransactionResponse(BaseTransactionInfo info)
        {
            return OnReadTransactionResponse(m_Dataset, info);
        }

        /// <summary>
        /// Unlike the read path, this clears the flags on any successful write whatever the
        /// dataset, and does not consult SetCmdData.
        /// </summary>
        public virtual bool OnWriteTransactionResponse(BaseTransactionInfo info)
        {
            bool bRetVal = false;
            if (info.CommError == COMM_ERROR.CE_SUCCESS)
            {
                bRetVal = true;

                foreach (int varid in m_VarList)
                {
                    if (varid >= 0)
                    {
                        m_Bo.GetDataItem(varid).HasToBeWritten = false;
                    }
                }
                foreach (int varid in m_DynamicVarList)
                {
                    m_Bo.GetDataItem(varid).HasToBeWritten = false;
                }
            }
            return bRetVal;
        }
    }
}
