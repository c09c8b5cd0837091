/*
 * Pairs an ISDKObserver with an integer handle; both are set only by the constructor.
 */
using SDKTYPELIBLib;

namespace SELBERO.BaseUI.Classes
{
    internal class ObserverItem
    {
        public ObserverItem(ISDKObserver observer, int hdl)
        {
            Observer = observer;
            Hdl = hdl;
        }

        public ISDKObserver Observer { get; private set; }
        public int Hdl { get; private set; }
    }
}
