/*
 * Two-way lookup between integer ids and string values for one named setting, with a default id
 * and a default string returned on lookup misses. AddItem fills both tables together, so each pair
 * can be looked up in either direction.
 */
using System.Collections;
using System.Runtime.InteropServices;
using CWGenericBase;

namespace SELBERO.DTM.Cmds
{
    [ComVisible(false)]
    public class CmdEnumTranslator : SELBERO.DTM.General.BaseClass
    {
        /// <summary>
        /// Keyed by id, giving the value string; m_ToEnumHash holds the reverse mapping.
        /// </summary>
        Hashtable m_ToValueHash;     
        Hashtable m_ToEnumHash;

        int m_DefaultEnum;

        string m_Name = "";
        string m_DefaultValue = "";

        internal CmdEnumTranslator(CWTracer tracer,string name,int defaultenum, string defaultvalue) : base(tracer) 
        {
            m_Name = name;

            m_DefaultEnum = defaultenum;
            m_DefaultValue = defaultvalue;

            m_ToEnumHash = new Hashtable();
            m_ToValueHash = new Hashtable();
        }

        protected override bool Dispose(bool disposing)
        {
            m_ToEnumHash = null;
            m_ToValueHash = null;
            return true;
        }

        public void AddItem(int enumid,string value)
        {
            // Hashtable.Add throws on a duplicate key; because the value-to-id entry is added
            // first, a repeated id with a new value leaves that value-to-id entry in place while
            // the id-to-value entry is rejected.
            m_ToEnumHash.Add(value, enumid);
            m_ToValueHash.Add(enumid, value);
        }

        public int GetEnumId(string value)
        {
            // An unknown value yields the default id passed to the constructor.
            int retval = m_DefaultEnum;

            if (m_ToEnumHash.ContainsKey(value))
            {
                retval = (int)m_ToEnumHash[value];
            }
            return retval;
        }

        public string GetEnumValue(int enumid)
        {
            // An unknown id yields the default string passed to the constructor.
            string retval = m_DefaultValue;

            if (m_ToValueHash.ContainsKey(enumid))
            {
                retval = (string)m_ToValueHash[enumid];
            }

            return retval;
        }

        public string Name { get { return m_Name; } }
    }
}
