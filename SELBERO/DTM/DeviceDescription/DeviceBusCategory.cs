namespace SELBERO.DTM.DeviceDescription
{
    /// <summary>
    /// Class holding additional protocol information
    /// </summary>
    public class DeviceBusCategory
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="protocolid">Id as string (Guid)</param>
        /// <param name="protocolname">Name of the protocol</param>
        /// <param name="communicationtype">Type of the protocol</param>
        public DeviceBusCategory(string protocolid, string protocolname, enumCommunicationType communicationtype)
        {
            ProtocolId = protocolid;
            ProtocolName = protocolname;
            CommunicationType = communicationtype;
        }

        /// <summary>
        /// Guid.ToString() of the ProtocolObjectGuid used for creating the protocol instance by name
        /// </summary>
        public string ProtocolId { get; private set; }

        /// <summary>
        /// readable name of the protocol
        /// </summary>
        public string ProtocolName { get; private set; }

        /// <summary>
        /// Type of the protocol (see enumCommunicationType)
        /// </summary>
        public enumCommunicationType CommunicationType { get; private set; }
    }
}
