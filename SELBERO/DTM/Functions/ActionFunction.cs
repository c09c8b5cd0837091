/*
 * A function entry that pairs its function id with an enum variable and a callback receiving the
 * invoke id, function id and call string.
 */
using System;

namespace SELBERO.DTM.Functions
{
    public class ActionFunction : BaseFunction
    {
        public ActionFunction(int functionid, Enum variable, Action<string,int,string> callback)
            : base(functionid)
        {
            this.Variable = variable;
            this.Callback = callback;
        }

        public Action<string, int, string> Callback { get; protected set; }
        public Enum Variable { get; private set; }

    }
}
