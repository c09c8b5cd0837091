using System;
using System.Xml.Serialization;

namespace SELBERO.DTM.Printing
{
    /// <summary>
    /// Type of node in printable structure.
    /// </summary>
    public enum enumPrintNodeType
    {
        /// <summary>
        /// Rehe of menus.
        /// </summary>
        RootMenu = 0,
        /// <summary>
        /// Menu or ordinary element
        /// </summary>
        Menu,
        /// <summary>
        /// Elemen is variable.
        /// </summary>
        Variable
    }
}
