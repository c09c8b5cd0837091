using System;

namespace SELBERO.DTM.BusinessObject
{
    /// <summary>
    /// The enum is to determine the actual DataValidator mode. A mode restrict the allowed actions in the GUI and Business Object. A mode is set in device activation.
    /// </summary>
    public enum enumValidationMode
    {
        /// <summary>
        /// No DataValidation mode.
        /// </summary>
        None = 0,
        /// <summary>
        /// Classic DataConnect-Mode. On download first to check if something has to be written.
        /// </summary>
        BeforeVariableWrite = 1,
        /// <summary>
        /// High-performance DataConnect-Mode. On download all download-commands are executed independent of status.
        /// </summary>
        BeforeDownload = 2,
    }
}
