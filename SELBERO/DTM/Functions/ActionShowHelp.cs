/*
 * An action function that opens a help file when invoked. The file path is read at call time from
 * the business object's string data item for HelpfileVariable and shown through Windows Forms Help
 * with no parent control.
 */
using System;
using System.Windows.Forms;
using SELBERO.DTM.BusinessObject;

namespace SELBERO.DTM.Functions
{
    public class ActionShowHelp : ActionFunction
    {
        public ActionShowHelp(int functionid, BaseBo bo, Enum variable, Enum helpfilevariable)
            : base(functionid, variable, null)
        {
            this.Bo = bo;
            this.HelpfileVariable = helpfilevariable;
            // The callback is assigned here because an instance method cannot be referenced in the
            // base constructor call.
            this.Callback = Action_Callback;
        }

        void Action_Callback(string invokeid, int functionid, string functioncall)
        {
            var helpfile = this.Bo.GetDataItem<string>(this.HelpfileVariable).Value;
            Help.ShowHelp(null, helpfile);
        }

        public BaseBo Bo { get; private set; }
        public Enum HelpfileVariable { get; private set; }

    }
}
