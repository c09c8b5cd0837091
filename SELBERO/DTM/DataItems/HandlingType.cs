using CWGenericBase;

namespace SELBERO.DTM.DataItems
{
    /// <summary>
    /// Access type single data.
    /// </summary>
    public enum enumSingleDataAccess
    {
        /// <summary>
        /// 
        /// </summary>
        None = 0,
        /// <summary>
        /// 
        /// </summary>
        OnlineData,
        /// <summary>
        /// 
        /// </summary>
        OfflineData,
        NoAccess = None
    }

    /// <summary>
    /// Enums for actio for validation.
    /// </summary>
    public enum enumOnlineValidationAction
    {
        /// <summary>
        /// 
        /// </summary>
        None= 0,
        /// <summary>
        /// 
        /// </summary>
        Upload,
        /// <summary>
        /// 
        /// </summary>
        Download
    }
}
