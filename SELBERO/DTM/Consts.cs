/*
 * Shared string constants; the scope value is passed to label lookups when building validation
 * messages.
 */
namespace SELBERO.DTM
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class Consts
    {
        public const string CLANG_SCOPE = "GLOBAL";
        public const string CMSG_WRITEERROR = "MsgWriteError";
        public const string CMSG_READERROR = "MsgReadError";
    }
}
