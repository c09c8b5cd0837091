/*
 * Kinds of IO-Link command; Device shares ReadWrite's value.
 */
using SELBERO.DTM.Cmds;
using SELBERO.DTM.BusinessObject;

namespace SELBERO.PROTOCOL.IOLINK.Cmds
{
    public enum enumIOLinkCmdType
    {
        ReadWrite = 0,    
        ProcessData = 1,
        Device = ReadWrite
    }  
}
