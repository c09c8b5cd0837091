/*
 * Marks a communication type as required, supported or both, since the [Flags] values combine:
 * Required | Supported is 3. SerialInterface equals Required (1) and cannot be told apart from it.
 */
using System;
using System.Xml.Serialization;
using SELBERO.DTM.General;
using System.Xml.Xsl;
using SELBERO.DTM.Communication;
using SELBERO.DTM.DataItems;
using System.Xml.Schema;
using CWGenericBase;
using CWBaseDefinitions;

namespace SELBERO.DTM.DeviceDescription
{
    /// <summary>
    /// Enums for communication types.
    /// </summary>
    [Flags]
    public enum enumCommunicationType
    {
        /// <summary>
        /// 
        /// </summary>
        Required = 1,
        /// <summary>
        /// 
        /// </summary>
        Supported = 2,
        SerialInterface = Required
    }
}
