/*
 * Declares two enumerations used as type tags; members without an explicit value count up from the
 * previous one.
 */
using System.ComponentModel.Design.Serialization;
using SELBERO.PROTOCOL.IOLINK.Communication;
using SELBERO.DTM.BusinessObject;
using CWGenericBase;
using SELBERO.DTM.General;

namespace SELBERO.PROTOCOL.IOLINK.Communication
{
    public enum enumDtmEventListItemType
    {
        IoLinkEvent = 0,
        CommunicationSet,
        CommunicationReleased,
    }

     public enum enumDtmInstance
    {
        notset = 0,
        unknown,
        physicalLayer,
        dataLinkLayer,
        applicationLayer,
        application,
        /// <summary>
        /// Set explicitly to -1, apart from the 0-to-5 sequence above.
        /// </summary>
        communication = -1
    }
   
   
}
