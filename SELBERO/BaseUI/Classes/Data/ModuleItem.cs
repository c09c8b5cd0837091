/*
 * Pairs an ISDKLabelModuleCB callback with an integer handle; both are set only by the
 * constructor.
 */
using SDKTYPELIBLib;

namespace SELBERO.BaseUI.Classes.Data
{
    internal class ModuleItem
    {
        public ModuleItem(ISDKLabelModuleCB callback, int hdl)
        {
            Callback = callback;
            Hdl = hdl;
        }

        public ISDKLabelModuleCB Callback { get; private set; }
        public int Hdl { get; private set; }
    }
}
