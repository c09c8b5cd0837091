/*
 * Lists the symbols a tree node can show; the names starting with ts are aliases that reuse the
 * values of the first eight members.
 */
using System.Runtime.InteropServices;

namespace SELBERO.PF.BaseUi.UI.Container
{
    /// <summary>
    /// Symbols for the PF tree view control
    /// </summary>
    [ComVisible(false)]
    public enum enumTreeSymbol
    {
        SensorInformation,
        SensorConfiguration,
        OutputConfiguration,
        Analysis,
        Observe,
        Information,
        Maintanance,
        None,
        /// <summary>
        /// tsUndefined and tsMenu both equal None, which is 7.
        /// </summary>
        tsUndefined = None,
        tsMenu = None,
        tsInformation = Information,
        tsDiagnosis = Analysis,
        tsView = Observe,
        tsProcessdata = OutputConfiguration,
        tsGroup = SensorConfiguration
    }
}
