// Stand-in for the business object of the CodeWrights DTM base library (CWGenericBase): the DTM's
// variable store with an offline (instance) dataset and an optional online (device) dataset, its
// variables (CWGenericDataType: a value kept in the type of its default value, with status,
// validity, handling, unit and valid enumerators, and callbacks on change) and the export/import
// of the persistent variables into the FDT parameter document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using CWBaseDefinitions;

namespace CWGenericBase
{
    public delegate void ObjectChanged(CWGenericDataType Changed);

    /// <summary>The variables of one dataset, by id and by name.</summary>
    public class CWBaseDataSet
    {
        private readonly Dictionary<int, CWGenericDataType> m_Objects = new Dictionary<int, CWGenericDataType>();
        private readonly Dictionary<string, int> m_Ids = new Dictionary<string, int>();

        public CWBaseDataSet()
        {
        }

        internal void Add(int id, CWGenericDataType obj)
        {
            lock (m_Objects)
            {
                m_Objects[id] = obj;
                m_Ids[obj.Name] = id;
            }
        }

        internal CWGenericDataType Get(int id)
        {
            CWGenericDataType obj;
            lock (m_Objects)
            {
                m_Objects.TryGetValue(id, out obj);
            }
            return obj;
        }

        internal int IdOf(string name)
        {
            int id;
            lock (m_Objects)
            {
                return name != null && m_Ids.TryGetValue(name, out id) ? id : 0;
            }
        }

        /// <summary>The variables ordered by id.</summary>
        internal List<KeyValuePair<int, CWGenericDataType>> Objects()
        {
            List<KeyValuePair<int, CWGenericDataType>> list;
            lock (m_Objects)
            {
                list = new List<KeyValuePair<int, CWGenericDataType>>(m_Objects);
            }
            list.Sort((a, b) => a.Key.CompareTo(b.Key));
            return list;
        }
    }

    /// <summary>
    /// One DTM variable. Its value keeps the CLR type of the default value (assigned values are
    /// converted, strings with the invariant culture); every change of the value calls the
    /// ObjectChanged delegates, every change of any attribute (value, status, validity, handling,
    /// unit, valid enumerators) raises AttributeChanged.
    /// </summary>
    public class CWGenericDataType
    {
        private readonly object m_Lock = new object();
        private readonly Type m_Type;
        private object m_Value;
        private object m_InitValue;
        private string m_Unit;
        private bool m_Validity = true;
        private HANDLING m_Handling = HANDLING.HANDLING;
        private OBJECT_STATUS m_Status = OBJECT_STATUS.IS_VALID;
        private int[] m_ValidEnums;
        private ObjectChanged m_Delegates;

        public CWGenericDataType(string name, object defaultValue, string unit, PERSISTENT persistent)
        {
            Name = name;
            m_Type = defaultValue != null ? defaultValue.GetType() : typeof(string);
            m_Value = defaultValue ?? "";
            m_InitValue = m_Value;
            m_Unit = unit;
            IsPersistent = persistent == PERSISTENT.PERSISTENT;
            DataSet = DATASET.OFFLINE;
        }

        /// <summary>The same variable in the online dataset (its start value is the default value).</summary>
        internal CWGenericDataType OnlineCopy()
        {
            CWGenericDataType copy = new CWGenericDataType(Name, m_InitValue, m_Unit, PERSISTENT.NONPERSISTENT);
            copy.DataSet = DATASET.ONLINE;
            return copy;
        }

        public string Name { get; private set; }

        public DATASET DataSet { get; internal set; }

        internal bool IsPersistent { get; private set; }

        /// <summary>Raised on every change of an attribute (the UI observers listen here).</summary>
        internal event ObjectChanged AttributeChanged;

        public DATATYPES DataType
        {
            get
            {
                switch (Type.GetTypeCode(m_Type))
                {
                    case TypeCode.Single:
                    case TypeCode.Double:
                    case TypeCode.Decimal:
                        return DATATYPES.FLOATVAR;
                    case TypeCode.Int32:
                    case TypeCode.Int64:
                    case TypeCode.UInt32:
                    case TypeCode.UInt64:
                    case TypeCode.SByte:
                        return DATATYPES.INTVAR;
                    case TypeCode.Byte:
                        return DATATYPES.BYTEVAR;
                    case TypeCode.Int16:
                        return DATATYPES.SHORTVAR;
                    case TypeCode.UInt16:
                        return DATATYPES.SHORTVARU;
                    case TypeCode.Boolean:
                        return DATATYPES.DATATYP_BOOL;
                    default:
                        return DATATYPES.DATATYP_STRING;
                }
            }
        }

        public object Value
        {
            get
            {
                lock (m_Lock)
                {
                    return m_Value;
                }
            }
            set
            {
                object converted = Convert(value);
                lock (m_Lock)
                {
                    if (Equals(m_Value, converted))
                    {
                        return;
                    }
                    m_Value = converted;
                }
                OnValueChanged();
            }
        }

        /// <summary>The initial (default) value; setting it also sets the value.</summary>
        public object InitValue
        {
            get
            {
                lock (m_Lock)
                {
                    return m_InitValue;
                }
            }
            set
            {
                object converted = Convert(value);
                lock (m_Lock)
                {
                    m_InitValue = converted;
                }
                Value = converted;
            }
        }

        public int Int
        {
            get { return (int)ToNumber(Value); }
            set { Value = value; }
        }

        public float Float
        {
            get { return (float)ToNumber(Value); }
            set { Value = value; }
        }

        public byte Byte
        {
            get { return unchecked((byte)(long)ToNumber(Value)); }
            set { Value = value; }
        }

        public string String
        {
            get { return System.Convert.ToString(Value, CultureInfo.InvariantCulture) ?? ""; }
            set { Value = value; }
        }

        public string Unit
        {
            get { lock (m_Lock) { return m_Unit; } }
            set { SetAttribute(ref m_Unit, value); }
        }

        /// <summary>Visibility of the variable.</summary>
        public bool Validity
        {
            get { lock (m_Lock) { return m_Validity; } }
            set { SetAttribute(ref m_Validity, value); }
        }

        public HANDLING Handling
        {
            get { lock (m_Lock) { return m_Handling; } }
            set { SetAttribute(ref m_Handling, value); }
        }

        /// <summary>MODIFIED: the value has to be written to the device.</summary>
        public OBJECT_STATUS Status
        {
            get { lock (m_Lock) { return m_Status; } }
            set { SetAttribute(ref m_Status, value); }
        }

        /// <summary>The enumerator values the variable may take (null: all).</summary>
        internal int[] ValidEnums
        {
            get { lock (m_Lock) { return m_ValidEnums; } }
        }

        public void SetValidEnums(int[] enums)
        {
            lock (m_Lock)
            {
                m_ValidEnums = enums != null ? (int[])enums.Clone() : null;
            }
            RaiseAttributeChanged();
        }

        /// <summary>Calls d on every change of the value.</summary>
        public void AddDelegate(ObjectChanged d)
        {
            lock (m_Lock)
            {
                m_Delegates += d;
            }
        }

        private void SetAttribute<T>(ref T field, T value)
        {
            lock (m_Lock)
            {
                if (EqualityComparer<T>.Default.Equals(field, value))
                {
                    return;
                }
                field = value;
            }
            RaiseAttributeChanged();
        }

        private void OnValueChanged()
        {
            ObjectChanged delegates;
            lock (m_Lock)
            {
                delegates = m_Delegates;
            }
            if (delegates != null)
            {
                delegates(this);
            }
            RaiseAttributeChanged();
        }

        private void RaiseAttributeChanged()
        {
            ObjectChanged handler = AttributeChanged;
            if (handler != null)
            {
                handler(this);
            }
        }

        /// <summary>value in the variable's type.</summary>
        private object Convert(object value)
        {
            if (value == null)
            {
                return m_Type == typeof(string) ? "" : Value;
            }
            if (value.GetType() == m_Type)
            {
                return value;
            }
            if (m_Type == typeof(string))
            {
                return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            string s = value as string;
            if (s != null)
            {
                s = s.Trim();
                if (m_Type == typeof(bool))
                {
                    return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
                }
                value = double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
                if (m_Type != typeof(float) && m_Type != typeof(double) && m_Type != typeof(decimal))
                {
                    value = Math.Round((double)value);
                }
            }
            return System.Convert.ChangeType(value, m_Type, CultureInfo.InvariantCulture);
        }

        /// <summary>The value as a number; 0 when it is not one.</summary>
        private static double ToNumber(object value)
        {
            double d;
            string s = value as string;
            if (s != null)
            {
                return double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
            }
            try
            {
                return System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            catch (InvalidCastException)
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// The DTM's variable store. The offline dataset holds the instance's variables; the online
    /// dataset (if the business object has one) the same variables as read from the device.
    /// </summary>
    public abstract class CWBaseBusinessObject
    {
        private CWBaseDTM m_Dtm;
        private CWBaseComm m_Comm;
        private CWTracer m_Tracer = new CWTracer();
        private CWBaseDataSet m_Online;
        private CWBaseDataSet m_Offline = new CWBaseDataSet();

        internal void Attach(CWBaseDTM dtm, CWBaseComm comm)
        {
            m_Dtm = dtm;
            m_Comm = comm;
            m_Tracer = dtm.Tracer;
        }

        internal void CallOnInitialized()
        {
            OnInitialized();
        }

        internal void CallOnRelease()
        {
            OnRelease();
        }

        public CWBaseDTM DTMModule { get { return m_Dtm; } }

        public CWBaseComm CommModule { get { return m_Comm; } }

        public CWTracer Tracer { get { return m_Tracer; } }

        public string DtmDataPath
        {
            get { return m_Dtm != null ? m_Dtm.DtmDataPath : CWBaseDTM.DataPathOf(GetType().Assembly); }
        }

        /// <summary>The datasets: online may be null (no online variables).</summary>
        protected void SetDataSet(CWBaseDataSet online, CWBaseDataSet offline)
        {
            m_Online = online;
            m_Offline = offline ?? new CWBaseDataSet();
        }

        private CWBaseDataSet Set(DATASET dataset)
        {
            return dataset == DATASET.ONLINE ? m_Online : m_Offline;
        }

        /// <summary>
        /// Registers a variable in the offline dataset (and its copy in the online dataset);
        /// onChanged is called on each change of either value.
        /// </summary>
        public void AddObject(int id, CWGenericDataType obj, ObjectChanged onChanged)
        {
            obj.DataSet = DATASET.OFFLINE;
            m_Offline.Add(id, obj);
            if (onChanged != null)
            {
                obj.AddDelegate(onChanged);
            }
            if (m_Online != null)
            {
                CWGenericDataType online = obj.OnlineCopy();
                m_Online.Add(id, online);
                if (onChanged != null)
                {
                    online.AddDelegate(onChanged);
                }
            }
        }

        public CWGenericDataType GetObject(DATASET dataset, int id)
        {
            CWBaseDataSet set = Set(dataset);
            return set != null ? set.Get(id) : null;
        }

        /// <summary>The id of a variable; 0 when there is none of that name.</summary>
        public int GetIdByName(DATASET dataset, string name)
        {
            CWBaseDataSet set = Set(dataset);
            return set != null ? set.IdOf(name) : 0;
        }

        public bool WriteValue(DATASET dataset, int id, object value)
        {
            CWGenericDataType obj = GetObject(dataset, id);
            if (obj == null)
            {
                return false;
            }
            obj.Value = value;
            return true;
        }

        /// <summary>The end of every write from the user interface: stores the value (null: none).</summary>
        public virtual bool WriteGUIValue(DATASET enDataSet, int ObjectId, object Value)
        {
            CWGenericDataType obj = GetObject(enDataSet, ObjectId);
            if (obj == null)
            {
                return false;
            }
            if (Value != null)
            {
                obj.Value = Value;
            }
            return true;
        }

        protected virtual void OnInitialized()
        {
        }

        protected virtual void OnRelease()
        {
        }

        /// <summary>A new instance of the device type DeviceName (IDtm.InitNew, before Load's data).</summary>
        public virtual void InitializeDataSet(string DeviceName)
        {
        }

        /// <summary>Sets the persistent offline variables from dict (name → value as saved).</summary>
        public virtual void LoadPersistentData(Hashtable dict)
        {
            foreach (DictionaryEntry entry in dict)
            {
                int id = m_Offline.IdOf(entry.Key as string);
                CWGenericDataType obj = id != 0 ? m_Offline.Get(id) : null;
                if (obj != null && obj.IsPersistent)
                {
                    try
                    {
                        obj.Value = entry.Value;
                    }
                    catch (Exception ex)
                    {
                        // a value that no longer fits its variable keeps the variable's value
                        m_Tracer.Exception(TRACE_MODULE.TRACE_BO, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Appends &lt;DtmVariables&gt;&lt;DtmVariable name dataType&gt;value&lt;/DtmVariable&gt;…
        /// with the persistent offline variables to rootNode.
        /// </summary>
        public virtual bool ExportVariables(XmlDocument xmldoc, XmlNode rootNode, EXPORT exportMode)
        {
            string ns = rootNode.NamespaceURI;
            XmlElement variables = xmldoc.CreateElement("DtmVariables", ns);
            foreach (KeyValuePair<int, CWGenericDataType> pair in m_Offline.Objects())
            {
                CWGenericDataType obj = pair.Value;
                if (obj.IsPersistent)
                {
                    XmlElement variable = xmldoc.CreateElement("DtmVariable", ns);
                    variable.SetAttribute("name", obj.Name);
                    variable.SetAttribute("dataType", obj.Value.GetType().Name);
                    variable.InnerText = obj.String;
                    variables.AppendChild(variable);
                }
            }
            rootNode.AppendChild(variables);
            return true;
        }

        /// <summary>Sets the offline variables found in the document's DtmDevice/DtmVariables.</summary>
        public virtual bool ImportVariables(XmlSeeker xmlSeeker, EXPORT exportMode)
        {
            Hashtable dict = new Hashtable();
            XmlNodeList nodes = xmlSeeker.SelectNodes("//x:FDT/x:DtmDevice/x:DtmVariables/x:DtmVariable");
            foreach (XmlElement variable in nodes)
            {
                dict[variable.GetAttribute("name")] = variable.InnerText;
            }
            foreach (DictionaryEntry entry in dict)
            {
                int id = m_Offline.IdOf((string)entry.Key);
                if (id != 0)
                {
                    WriteValue(DATASET.OFFLINE, id, entry.Value);
                }
            }
            return true;
        }
    }

    /// <summary>Base of the project's business objects.</summary>
    public abstract class CWCustomBusinessObject : CWBaseBusinessObject
    {
        protected CWCustomBusinessObject()
        {
        }
    }
}
