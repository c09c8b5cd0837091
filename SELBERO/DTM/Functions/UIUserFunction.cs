/*
 * A UI function that also records an enum variable at construction, alongside its ProgId.
 */
using System;

namespace SELBERO.DTM.Functions
{
    public class UIUserFunction : UIFunction
    {
        public UIUserFunction(int functionid, string progid, Enum variable)
            : base(functionid, progid)
        {
            this.Variable = variable;
        }

        public Enum Variable { get; private set; }

    }
}
