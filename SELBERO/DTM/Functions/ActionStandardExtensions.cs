using System;

namespace SELBERO.DTM.Functions
{
    /// <summary>
    /// Standardtype of UI and functions.
    /// </summary>
    public enum enumUIStandardType
    {
        /// <summary>
        /// Parameters and Configuration
        /// </summary>
        Configuration = 0,
        DTMControl,
        Modal
    }

    /// <summary>
    /// ype of functions
    /// </summary>
    public enum enumFunctionType
    {
        /// <summary>
        /// Function Type is none
        /// </summary>
        None = 0,
        /// <summary>
        /// Function connect to device to test data vaildation.
        /// </summary>
        ConnectDataValidation,
        ConnectDownload = ConnectDataValidation
    }
}
