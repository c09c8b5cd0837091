/*
 * A UI function that also fixes an enumUIStandardType value at construction, alongside its ProgId.
 */
namespace SELBERO.DTM.Functions
{
    public class UIStandardFunction : UIFunction
    {
        public UIStandardFunction(int functionid, string progid, enumUIStandardType uitype)
            : base(functionid, progid)
        {
            this.UiType = uitype;
        }

        public enumUIStandardType UiType { get; private set; }

    }
}
