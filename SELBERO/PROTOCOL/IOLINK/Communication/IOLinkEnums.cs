/*
 * Value sets for IO-Link device communication: direction, instance, type and mode, with no logic
 * of their own.
 */
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM;
using SELBERO.DTM.Communication;
using SELBERO.DTM.General;
using SELBERO.PROTOCOL;
using SELBERO.PROTOCOL.IOLINK;

namespace SELBERO.PROTOCOL.IOLINK.Communication
{
    #region IOLinkDevicecommunicationEnums
    public enum enumIOLinkDirection
    {
        /// <summary>
        /// Explicit zero makes input the value of any unassigned field of this type.
        /// </summary>
        input = 0,
        output = 1
    }

    public enum enumIoLinkInstance
    {
        /// <summary>
        /// Zero makes notset the default for unassigned fields; later members count up implicitly,
        /// so application is 5.
        /// </summary>
        notset =0,
        unknown,
        physicalLayer,
        dataLinkLayer,
        applicationLayer,
        application
    }

    public enum enumIoLinkType
    {
        notset =0,
        error,
        warning,
        message
    }

    public enum enumIoLinkMode
    {
        notset =0,
        /// <summary>
        /// Numbering continues from zero: singleshot 1, appears 2, disappears 3.
        /// </summary>
        singleshot,
        appears,
        disappears
    }
    #endregion
}
