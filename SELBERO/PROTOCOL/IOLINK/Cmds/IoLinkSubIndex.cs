namespace SELBERO.PROTOCOL.IOLINK.CommonTypes
{
    /// <summary>
    /// IO-Link subindex of a record command: T1 = the whole record, S0..S2 = the variables of the command in order (IoLinkBaseCmd.GetIoLinkSubIndex).
    /// </summary>
    public enum IoLinkSubIndex
    {
        T1 = 0,
        S0 = 1,
        S1 = 2,
        S2 = 3
    }
}

namespace SELBERO.PROTOCOL.IOLINK.IOLinkDevices
{
}
