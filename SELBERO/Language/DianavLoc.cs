/*
 * Reads DIANAVLOC.XML from a given folder once, in the constructor, and keeps the parsed document,
 * a namespace manager and the list of declared languages. Later label and enum lookups run XPath
 * queries against that stored document. Callers pass either a language string or a numeric id, and
 * GetLangStringFromLangId maps the id through the language list. Each lookup tries the requested
 * language first and retries with "en" when nothing matches. When the file is absent or fails to
 * load, GetLabel returns its default value and GetEnumItems returns an empty list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SELBERO.Language.Data;
using SELBERO.Language.General;
using System.Runtime.InteropServices;
using System.Xml;

namespace SELBERO.Language
{
    [ComVisible(false)]
    public class DianavLoc
    {
        #region Constructor
        /// <summary>
        /// The list is created before the existence check, so GetLangStringFromLangId and
        /// GetSupportedLanguages can iterate it even when no file is found.
        /// </summary>
        public DianavLoc(string datapath)
        {
            m_SupportedLanguages = new ArrayList();
            string fileName = Path.Combine(datapath, "DIANAVLOC.XML");
            if (File.Exists(fileName))
            {
                try
                {
                    m_XmlDoc = new XmlDocument();
                    m_XmlDoc.Load(fileName);
                    m_NamespaceMgr = new XmlNamespaceManager(m_XmlDoc.NameTable);
                    // The attribute whose value equals the expected URI binds the "dn" prefix that
                    // every query here uses. If no attribute has that value, "dn" stays undefined,
                    // the query on the next lines throws, and the outer catch drops the document.
                    foreach (XmlAttribute attr in m_XmlDoc.DocumentElement.Attributes)
                    {
                        if (attr.Value == "http://www.vendor.example/2003/dianavloc")
                        {
                            m_NamespaceMgr.AddNamespace("dn", attr.Value);
                        }
                        else if (attr.LocalName == "xmlns")
                        {
                            m_NamespaceMgr.AddNamespace("x", attr.Value);
                        }
                    }
                    XmlNodeList xlist = m_XmlDoc.SelectNodes("//dn:DIANAVLOC/LANGUAGE_SUPPORT/LANGUAGE", m_NamespaceMgr);
                    foreach (XmlElement item in xlist)
                    {
                        // An entry whose LANGUAGEID is missing or non-numeric keeps
                        // CLCID_ENGLISH_US and stays invalid. For example, LANGUAGEID="abc" makes
                        // Convert throw, so lcid stays at the default and valid stays false.
                        int lcid = CLCID_ENGLISH_US;
                        string langstr = "en";
                        bool valid = false;
                        if (item.HasAttribute("LANGUAGEID"))
                        {
                            try
                            {
                                lcid = Convert.ToInt32(item.Attributes["LANGUAGEID"].Value);
                                valid = true;
                            }
                            catch (Exception)
                            {
                            }
                        }
                        try
                        {
                            // A missing RFC1766ACR attribute makes the indexer yield null, so
                            // .Value throws and langstr keeps "en".
                            langstr = item.Attributes["RFC1766ACR"].Value;
                        }
                        catch (Exception)
                        {
                        }
                        m_SupportedLanguages.Add(new LangItem(lcid, langstr, valid));
                    }
                }
                catch (Exception )
                {
                    // Languages already added stay in the list, but every lookup now falls back to
                    // defaults.
                    m_XmlDoc = null;
                }
            }
        }
        #endregion
        #region APIs
        /// <summary>
        /// Gets supported language list of the loaded localization file.
        /// </summary>
        public List<int> GetSupportedLanguages()
        {
            // With no entries read, the result is just CLCID_ENGLISH_US. Invalid entries still
            // contribute their default id, so ids can repeat.
            List<int> l = new List<int>();
            if (m_SupportedLanguages == null || m_SupportedLanguages.Count == 0)
                l.Add(CLCID_ENGLISH_US);
            else
            {
                for (int i=0; i<m_SupportedLanguages.Count; i++)
                {
                    LangItem item = m_SupportedLanguages[i] as LangItem;
                    l.Add(item.LanguageId);
                }
            }
            return l;
        }
        public List<DianavLocEnumItem> GetEnumItems(string varname, int languagelcid, string scope = "GLOBAL")
        {
            // An id with no valid matching entry maps to "", which the string overload turns into
            // "en".
            return GetEnumItems(varname, GetLangStringFromLangId(languagelcid), scope);
        }
        public List<DianavLocEnumItem> GetEnumItems(string varname, string languageid, string scope = "GLOBAL")
        {
            List<DianavLocEnumItem> items = new List<DianavLocEnumItem>();
            if (languageid == "")
                languageid = "en";
            if (m_XmlDoc != null)
            {
                // Selects the ENUM children of the ID element whose NAME equals varname, under the
                // given language and scope.
                string xpath = "//dn:DIANAVLOC/LANG[@ID=\"" + languageid + "\"]/SCOPE[@ID=\"" + scope + "\"]/ID[@NAME=\"" + varname + "\"]/ENUM";
                XmlNodeList nlist = m_XmlDoc.SelectNodes(xpath, m_NamespaceMgr);
                //not a valid language id....use english
                if (nlist == null || nlist.Count == 0)
                {
                    // The retry happens only when the first attempt was not already "en".
                    if (languageid != "en")
                    {
                        xpath = "//dn:DIANAVLOC/LANG[@ID=\"en\"]/SCOPE[@ID=\"" + scope + "\"]/ID[@NAME=\"" + varname + "\"]/ENUM";
                        nlist = m_XmlDoc.SelectNodes(xpath, m_NamespaceMgr);
                    }
                }
                if (nlist != null)
                {
                    foreach (XmlElement enumelement in nlist)
                    {
                        // Items follow document order, one per ENUM element.
                        DianavLocEnumItem item = new DianavLocEnumItem(enumelement);
                        items.Add(item);
                    }
                }
            }
            return items;
        }

        public string GetLabel(string varname, int languagelcid, string defvalue = "", string scope = "GLOBAL")
        {
            return GetLabel(varname, GetLangStringFromLangId(languagelcid), defvalue, scope);
        }

        public string GetLabel(string varname, string languageid, string defvalue = "", string scope = "GLOBAL")
        {
            // defvalue survives when there is no document or when no LABEL is found in either
            // language.
            string label = defvalue;
            if (languageid == "")
                languageid = "en";
            if (m_XmlDoc != null)
            {
                string xpath = "//dn:DIANAVLOC/LANG[@ID=\"" + languageid + "\"]/SCOPE[@ID=\"" + scope + "\"]/ID[@NAME=\"" + varname + "\"]/LABEL";
                // Only the first matching LABEL is used.
                XmlNode labelelement = m_XmlDoc.SelectSingleNode(xpath, m_NamespaceMgr);
                //not a valid language id....use english
                if (labelelement == null && languageid != "en")
                {
                    xpath = "//dn:DIANAVLOC/LANG[@ID=\"en\"]/SCOPE[@ID=\"" + scope + "\"]/ID[@NAME=\"" + varname + "\"]/LABEL";
                    labelelement = m_XmlDoc.SelectSingleNode(xpath, m_NamespaceMgr);
                }
                if (labelelement != null)
                {
                    label = labelelement.InnerText;
                }
            }
            return label;
        }
        /// <summary>
        /// Returns the string of the first valid entry with this id. An id absent from the file,
        /// such as 1031, yields "".
        /// </summary>
        public string GetLangStringFromLangId(int langId)
        {
            string langstr = "";
            foreach (LangItem item in m_SupportedLanguages)
            {
                if (item.LanguageId == langId && item.Valid)
                {
                    langstr = item.LanguageString;
                    break;
                }
            }
            return langstr;
        }
        #endregion
        public int CLCID_ENGLISH_US = 1033;
        //members
        private XmlDocument m_XmlDoc = null;
        private XmlNamespaceManager m_NamespaceMgr = null;
        /// <summary>
        /// Holds LangItem objects in file order. Reads cast back from object.
        /// </summary>
        private ArrayList m_SupportedLanguages = null;
        //properties
        internal XmlDocument XmlDoc
        {
            // Null when the file is missing or loading failed.
            get { return m_XmlDoc; }
        }
        internal XmlNamespaceManager NamespaceManager
        {
            get { return m_NamespaceMgr; }
        }
    }

    public class DianavLocEnumItem
    {
        public readonly int Id;
        public readonly string Text;

        internal DianavLocEnumItem(XmlElement element)
        {
            // The ID attribute is fetched with "0" as the default passed to GetXmlAttribute, then
            // converted by ToolFunctions.ToInt.
            Id = ToolFunctions.ToInt(ToolFunctions.GetXmlAttribute(element, "ID", "0"));
            // InnerText joins all text inside the ENUM element, nested elements included.
            Text = element.InnerText;
        }
    }
}
