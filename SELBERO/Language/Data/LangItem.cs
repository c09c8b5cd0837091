/*
 * Immutable record of one language entry: numeric id, language string, and whether the id parsed
 * successfully.
 */
namespace SELBERO.Language.Data
{
    public class LangItem
    {
        internal LangItem(int langid, string langstring, bool valid)
        {
            LanguageId = langid;
            LanguageString = langstring;
            Valid = valid;
        }
        public readonly int LanguageId;
        public readonly string LanguageString;
        public readonly bool Valid;
    }
}
