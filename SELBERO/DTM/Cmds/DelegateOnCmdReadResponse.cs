using System;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.Dtm;
using CWGenericBase;
using CWBaseDefinitions;
using SELBERO.DTM.Printing;

namespace SELBERO.DTM.Cmds
{
    /// <summary>
    /// Delegate for finish commands of cmd execution.
    /// </summary>
    public delegate void DelegateOnCmdReadResponse(object source, BaseTransactionInfo info, bool success);
}
