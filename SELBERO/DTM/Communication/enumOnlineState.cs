using System;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.General;
using SELBERO.DTM.Dtm;
using CWGenericBase;
using CWBaseDefinitions;
using SELBERO.DTM.DataItems;

namespace SELBERO.DTM.Communication
{
    /// <summary>
    /// Enum flags to determine online-statement.
    /// </summary>
    public enum enumOnlineState
    {
        /// <summary>
        /// Communication set but not yet online.
        /// </summary>
        CommunicationSet = 1,

        /// <summary>
        /// Device activation is going offline (UI-Connect!).
        /// </summary>
        GoingOffline = 2,

        /// <summary>
        /// Device activation is going online.
        /// </summary>
        GoingOnline = 3,

        /// <summary>
        /// Device activation is doing online data validation.
        /// </summary>
        OnlineValidating = 4,

        /// <summary>
        /// Device activation is online except of online data validation.
        /// </summary>
        Online = 5,
    }
}
