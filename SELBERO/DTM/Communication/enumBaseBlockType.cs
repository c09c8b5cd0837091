using System;
using CWGenericBase;


namespace SELBERO.DTM.Communication
{
    /// <summary>
    /// Enum for block type. The enum type is only intern inside DTMcore!
    /// </summary>
    public enum enumBaseBlockType : int
    {
        /// <summary>
        /// Don't know block type.
        /// </summary>
        None = 0,
        /// <summary>
        /// By write value to communication generated communication block.
        /// </summary>
        WriteValue = 1,
    }
}
