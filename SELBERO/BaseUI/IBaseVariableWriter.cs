/*
 * Contract for writing a new value to a named variable of a dataset on a display, and for
 * receiving change notifications.
 */
using SDKTYPELIBLib;


namespace SELBERO.BaseUI
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IBaseVariableWriter
	{
        bool WriteVariable(enumDataset dataset, string displayname, string variablename, object newvalue);
        /// <summary>
        /// Overload that also takes an SDK asynchronous status object.
        /// </summary>
        bool WriteVariable(enumDataset dataset, string displayname, string variablename, object newvalue, ISDKAsyncStatus status);
        void OnChanged(object sender, bool changed);
        string WriteMenuName { get; }
	}
}
