using SELBERO.DTM.DataItems;
using SELBERO.DTM.General;
using SELBERO.DTM.Dtm;
using CWGenericBase;
using CWBaseDefinitions;

namespace SELBERO.DTM.BusinessObject
{
    /// <summary>
    /// Description of the extension variables. 1.3 version.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum enumExtensionVariable
    {
        /// <summary>
        /// Variable for DTM User Addressing. Can't use XMLValue                                                           
        /// </summary>
        UserAddress,

        /// <summary>
        /// Variable used for Master Slave Addressing. Can't use XMLValue.
        /// </summary>
        MasterSlaveAddress,

        /// <summary>
        /// Variable used for Slave Adress. Can't use XMLValue.
        /// </summary>
        SlaveAddress,

        /// <summary>
        /// Variable used for FDT tag. Can't use XMLValue.
        /// </summary>
        FdtTagName,

        /// <summary>
        /// Not an extension variable
        /// </summary>
        None,

        FunctionTag = FdtTagName,
    }

    /// <summary>
    /// Description of the read-only - parameter handling for DataConnect(beside of ReadOnly attribute in IP-XML).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum enumReadOnlyHandling
    {
        /// <summary>
        /// In context menu selectable and not read as default.
        /// </summary>
        ReadOnly = 0,

        /// <summary>
        /// In context menu selectable and read as default.
        /// </summary>
        ReadWrite,

        /// <summary>
        /// Offline only readable but not online.
        /// </summary>
        ReadOnlyOffline,

        /// <summary>
        /// Online only readable but not offline.
        /// </summary>
        ReadOnlyOnline,

        Invisible,
        ClearReadOnly = ReadWrite,
        ReadOnlyInOfflienMode = ReadOnlyOffline,
    }

    /// <summary>
    /// Class for export and import of variables to determine in model VariableDataLinkList in DataValidation.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VariableDataItem : BaseClass
    {
        /// <summary>
        /// Variable ID.
        /// </summary>
        private int m_VariableId;
        /// <summary>
        /// Value for default behavior.
        /// </summary>
        private object m_ReleaseCommunicationValue;
        /// <summary>
        /// Read only variabe handling.
        /// </summary>
        private enumReadOnlyHandling m_ReadonlyHandling = enumReadOnlyHandling.ReadWrite;
        /// <summary>
        /// Hardwire hande for the variable.
        /// </summary>
        private HANDLING m_InitialOnlineHandling;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="variableid">Variable ID.</param>
        /// <param name="releasecommunicationvalue">Value for default behavior.</param>
        /// <param name="readonlyhandling">Read only variabe handling.</param>
        /// <param name="initialonlinehandling">Hardwire hande for the variable.</param>
        internal VariableDataItem(int variableid, object releasecommunicationvalue, enumReadOnlyHandling readonlyhandling, HANDLING initialonlinehandling) : base(null)
        {
            m_VariableId = variableid;
            m_ReleaseCommunicationValue = releasecommunicationvalue;
            m_ReadonlyHandling = readonlyhandling;
            m_InitialOnlineHandling = initialonlinehandling;
        }

        /// <summary>
        /// Dispose method.
        /// </summary>
        /// <param name="disposing">timing.</param>
        /// <returns>Result.</returns>
        protected override bool Dispose(bool disposing)
        {
            return true;
        }

        /// <summary>
        /// Variable ID.
        /// </summary>
        public int VariableId
        {
            get
            {
                return m_VariableId;
            }
        }
        /// <summary>
        /// Value for default behavior.
        /// </summary>
        public object ReleaseCommunicationValue
        {
            get
            {
                return m_ReleaseCommunicationValue;
            }
        }
        /// <summary>
        /// Read only variabe handling.
        /// </summary>
        public enumReadOnlyHandling ReadonlyHandling
        {
            get
            {
                return m_ReadonlyHandling;
            }
        }
        /// <summary>
        /// Hardwire hande for the variable.
        /// </summary>
        public HANDLING InitialOnlineHandling
        {
            get
            {
                return m_InitialOnlineHandling;
            }
        }
    }

}
