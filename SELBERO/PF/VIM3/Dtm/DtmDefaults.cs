/*
 * Supplies UI colors, each defaulting to the value in its enum description and overridable from a
 * settings file in the data path. Initialize points at that file and clears the cache. Without
 * Initialize, only the defaults are used.
 */
using System.Collections.Generic;
using SELBERO.DTM.General;
using SELBERO.DTM.General.ExtensionMethods;

namespace SELBERO.PF.VIM3.Dtm
{
    static class DtmDefaults
    {
        private static IniFile m_IniFile = null;
        private static Dictionary<string, object> m_DtmValueList = new Dictionary<string, object>();

        public static void Initialize(string datapath)
        {
            m_IniFile = new IniFile(System.IO.Path.Combine(datapath, "VIM3.cfg"));
            m_DtmValueList.Clear();
        }

        public static System.Drawing.Color GetValue(enumDtmColorValue dtmvalue)
        {
            System.Drawing.Color retVal;

            if (m_DtmValueList.ContainsKey(dtmvalue.ToString()))
            {
                retVal = (System.Drawing.Color)m_DtmValueList[dtmvalue.ToString()];
            }
            else
            {

                // Overrides come from the file's "Values" section, keyed by enum name and written
                // as hex without "#", so "FF0000" is read as "#FF0000". A value that fails to
                // parse is ignored and the default is kept.
                retVal = System.Drawing.ColorTranslator.FromHtml(dtmvalue.GetDescription());

                if (m_IniFile != null)
                {
                    string val = m_IniFile.IniReadValue("Values", dtmvalue.ToString(), "");
                    if (val != "")
                    {
                        try
                        {
                            retVal = System.Drawing.ColorTranslator.FromHtml("#" + val);
                        }
                        catch
                        { }
                    }
                }
                // Caches the default as well as any override, so the file is read once per color
                // until the next Initialize.
                m_DtmValueList[dtmvalue.ToString()] = retVal;
            }
            return retVal;
        }
    }
}
