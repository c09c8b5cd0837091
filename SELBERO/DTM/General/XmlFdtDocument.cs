/*
 * Wraps an XmlDocument with an XmlNamespaceManager so XPath queries can use namespace prefixes. On
 * each LoadXml the prefix-to-URI pairs given to a constructor are registered first, then
 * namespaces declared on the root element are added, with the default namespace under the prefix
 * x. The query methods return null until a load succeeds, and a failed load clears the document
 * again. Static helpers step to the next sibling element and read attributes with defaults.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace SELBERO.DTM.General
{
    public class XmlFdtDocument
    {
        XmlDocument m_XmlDoc;
        XmlNamespaceManager m_Namespace;
        /// <summary>
        /// Caller-supplied prefix-to-URI pairs; the dictionary constructor keeps the caller's own
        /// instance, so later changes to it show up at the next LoadXml.
        /// </summary>
        Dictionary<string, string> m_NamespaceList;

        public XmlFdtDocument()
        {
            m_NamespaceList = new Dictionary<string, string>();
        }

        public XmlFdtDocument(Dictionary<string, string> namespacelist)
        {
            m_NamespaceList = namespacelist;
        }

        public XmlFdtDocument(string prefix, string namespaceurl)
        {
            m_NamespaceList = new Dictionary<string, string>();
            m_NamespaceList.Add(prefix, namespaceurl);
        }

        public XmlNamespaceManager NamespaceManager
        {
            get { return m_Namespace; }
        }

        public string OuterXml
        {
            get 
            {
                if (m_XmlDoc != null)
                    return m_XmlDoc.OuterXml;

                return "";

            }
        }

        public void LoadXml(string xmlstr)
        {
            try
            {
                m_XmlDoc = new XmlDocument();
                // With no resolver, external resources such as DTDs are not fetched while parsing.
                m_XmlDoc.XmlResolver = null;
                m_XmlDoc.LoadXml(xmlstr);
                m_Namespace = new XmlNamespaceManager(m_XmlDoc.NameTable);
                foreach (KeyValuePair<string, string> v in m_NamespaceList)
                {
                    m_Namespace.AddNamespace(v.Key, v.Value);
                }

                foreach (XmlAttribute attr in m_XmlDoc.DocumentElement.Attributes)
                {
                    string nsp = attr.Name;
                    if (nsp.StartsWith("xmlns"))
                    {
                        // XPath cannot match default-namespace elements without a prefix, so
                        // xmlns="urn:a" is mapped to x and queried as //x:item.
                        if (nsp == "xmlns")
                            nsp = "x";
                        else
                        {
                            string prevnsp = nsp;
                            nsp = nsp.Replace("xmlns:", "");
                            // A name such as xmlnsfoo starts with xmlns but has no colon, so it is
                            // not a declaration and is skipped.
                            if (nsp == prevnsp)
                                nsp = "";
                        }
                        if (nsp != "")
                        {
                            // Caller pairs take precedence: a prefix already listed, or a URI
                            // already mapped, is not added, e.g. with a=urn:one, a root
                            // xmlns:b="urn:one" is skipped and queries must use a:.
                            if (m_NamespaceList.ContainsKey(nsp))
                                nsp = "";
                            else
                            {
                                foreach (KeyValuePair<string, string> v in m_NamespaceList)
                                {
                                    if (v.Value == attr.Value)
                                    {
                                        nsp = "";
                                        break;
                                    }
                                }
                            }
                        }
                        if (nsp != "")
                            m_Namespace.AddNamespace(nsp, attr.Value);
                    }
                }
            }
            catch (Exception e)
            {
                // Clearing the document makes the query methods return null instead of reading a
                // half-loaded document, and the error is then rethrown to the caller.
                m_XmlDoc = null;
                throw e;
            }
        }

        public XmlNode SelectSingleNode(string xpath)
        {
            XmlNode xn = null;
            if (m_XmlDoc != null)
            {
                xn = m_XmlDoc.SelectSingleNode(xpath, m_Namespace);
            }
            return xn;
        }

        public XmlNode SelectSingleNode(string xpath, XmlNode rootnode)
        {
            XmlNode xn = null;
            if (m_XmlDoc != null)
            {
                // A null rootnode searches the whole document; otherwise a relative path is
                // evaluated from rootnode.
                if (rootnode == null)
                    xn = SelectSingleNode(xpath);
                else
                    xn = rootnode.SelectSingleNode(xpath, m_Namespace);
            }
            return xn;
        }

        public XmlNodeList SelectNodes(string xpath)
        {
            // The result is null, not an empty list, when no document is loaded.
            XmlNodeList xnl = null;
            if (m_XmlDoc != null)
            {
                xnl = m_XmlDoc.SelectNodes(xpath, m_Namespace);
            }
            return xnl;
        }

        public static XmlElement GetNextElement(XmlElement element)
        {
            XmlNode n;

            // Text, whitespace and comment siblings are skipped; the result is null if no element
            // follows.
            n = element.NextSibling;
            while (n != null)
            {
                if (n.NodeType == XmlNodeType.Element)
                    break;
                n = n.NextSibling;
            }

            return n as XmlElement;
        }

        public static string GetAttributeValue(XmlElement element, string name, string defvalue = "")
        {
            string retval = defvalue;
            // A missing attribute or a null element gives defvalue, but an attribute that is
            // present and empty returns empty text.
            if ((element != null) && (element.HasAttribute(name)))
            {
                retval = element.GetAttribute(name);
            }
            return retval;
        }

        public static int GetAttributeValue(XmlElement element, string name, int defvalue)
        {
            int retval = defvalue;
            string astr = "";
            // Reading with an empty default means a missing or empty attribute keeps defvalue;
            // text that Convert.ToInt32 rejects, like "12a" or "99999999999", also keeps defvalue
            // because the exception is swallowed.
            astr = GetAttributeValue(element, name);
            if (astr != "")
            {
                try
                {
                    retval = Convert.ToInt32(astr);
                }
                catch { }
            }
            return retval;
        }
    }
}
