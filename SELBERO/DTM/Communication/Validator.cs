using SELBERO.DTM.Cmds;
using SELBERO.DTM.DataItems;
using Jigfdt.Fdt100;
using SELBERO.DTM.Dtm;
using SELBERO.DTM.General;
using CWGenericBase;

namespace SELBERO.DTM.Communication
{
    /// <summary>
    /// Workflow action for connect to operate validation.
    /// </summary>
    public delegate void DelegateValidateFinished(object source, bool success);
}
