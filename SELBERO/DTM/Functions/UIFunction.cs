/*
 * A function entry that carries a ProgId string fixed at construction.
 */
namespace SELBERO.DTM.Functions
{
    public class UIFunction : BaseFunction
    {
        public UIFunction(int functionid, string progid)
            : base(functionid)
        {
            this.ProgId = progid;
        }

        public string ProgId { get; private set; }

    }
}
