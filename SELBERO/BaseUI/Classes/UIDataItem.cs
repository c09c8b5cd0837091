/*
 * Tracks one named variable of a dataset and keeps a cached copy of its attributes current.
 * InitializeVariableHandling runs once. It splits the requested attributes into text built from
 * the localization lookup and SDK attribute observers, then attaches this object to each observer
 * and enables it. Changes then arrive in Update, which stores the new value and calls Callback
 * only when it differs. Text attributes are rebuilt on initialization, on OnLanguageChange and
 * when valid ids arrive. Dispose disables and detaches the attached observers, and WriteValue
 * writes through a control while keeping the cached Value in step.
 */
using System;
using System.Collections.Generic;
using SELBERO.BaseUI.General;
using SELBERO.BaseUI.GenericControl;
using SDKTYPELIBLib;

namespace SELBERO.BaseUI.Classes
{
    public class UIDataItem : DisposableBaseClass, ISDKObserverCallback
    {
        #region Member Variables

        /// <summary>
        /// Shared by all instances. GetNextId pre-increments it, so the first id handed out is 1
        /// and 0 stays free to mean "no observers set up".
        /// </summary>
        private static int m_IdCount = 0;
        /// <summary>
        /// Stays 0 until an object observer is found; Dispose releases observers only when it is
        /// non-zero.
        /// </summary>
        private int m_VarId = 0;
        private UIData m_UIData;
        private enumSDKAccessType m_AccessType;
        /// <summary>
        /// Holds each attached observer with the handle Attach returned, keyed by attribute kind,
        /// so Dispose can disable and detach exactly those. A kind may appear only once: aliases
        /// such as VALUE and Value are the same value, and repeating one in the attribute list
        /// makes Dictionary.Add throw.
        /// </summary>
        private Dictionary<enumSDKStdAttributeObserver, ObserverItem> m_VarObserverList = new Dictionary<enumSDKStdAttributeObserver, ObserverItem>();
        private ISDKObjectObserver m_ObjectObserver;

        /// <summary>
        /// Null until the first visibility notification; the IsVisible getter reports true until
        /// then.
        /// </summary>
        private bool? m_IsVisible = null;
        /// <summary>
        /// Null until the first handling notification; the Handling getter reports ReadWrite until
        /// then.
        /// </summary>
        private enumHandling? m_Handling = null;
        /// <summary>
        /// Attributes served from the localization lookup rather than from an SDK observer; they
        /// are rebuilt on every language change.
        /// </summary>
        private List<enumVarAttribute> m_LblList = new List<enumVarAttribute>();
        /// <summary>
        /// Ids reported by the valid-value observer. Null means no filter, so every localized enum
        /// item counts as valid.
        /// </summary>
        private int[] m_ValidEnumIds = null;
        /// <summary>
        /// Parsed form of m_EnumItems, built lazily by EnumItemList and reset to null whenever
        /// EnumItems changes.
        /// </summary>
        private List<EnumItem> m_EnumItemList = null;
        private string m_EnumItems = "";

        #endregion

        /// <summary>
        /// The attribute array is copied into a new list, so later changes to the caller's array
        /// have no effect, and a null array makes the List constructor throw. Nothing is observed
        /// until InitializeVariableHandling is called.
        /// </summary>
        internal UIDataItem(enumDataset dataset, string variable, string scope, General.Action<UIDataItem, enumVarAttribute> updatecallback, enumVarAttribute[] attributelist)
        {
            Dataset = dataset;
            VariableName = variable;
            Scope = scope;
            Callback = updatecallback;
            AttributeList = new List<enumVarAttribute>(attributelist);
        }
        /// <summary>
        /// Uses the "GLOBAL" scope for localization lookups.
        /// </summary>
        internal UIDataItem(enumDataset dataset, string variable, General.Action<UIDataItem, enumVarAttribute> updatecallback, enumVarAttribute[] attributelist)
            : this(dataset, variable, "GLOBAL", updatecallback, attributelist)
        {
        }

        /// <summary>
        /// Observers are released only on an explicit dispose of an item that found its object
        /// observer. Each is disabled before it is detached, the reverse of setup. References are
        /// dropped in every case, so IsInitialized turns false.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            if (disposing)
                if (m_UIData != null && m_VarId != 0)
                {
                    foreach (KeyValuePair<enumSDKStdAttributeObserver, ObserverItem> kp in m_VarObserverList)
                    {
                        kp.Value.Observer.Disable(kp.Value.Hdl);
                        kp.Value.Observer.Detach(kp.Value.Hdl);
                    }
                    m_VarObserverList.Clear();
                    m_VarId = 0;
                }

            m_UIData = null;
            m_ObjectObserver = null;
            return true;
        }

        /// <summary>
        /// Static, so ids keep increasing across all items rather than per instance.
        /// </summary>
        internal static int GetNextId()
        {
            return ++m_IdCount;
        }

        internal void InitializeVariableHandling(UIData uidata)
        {
            // A second call on an initialized item does nothing, so observers are never attached
            // twice.
            if (m_UIData == null)
            {
                List<enumSDKStdAttributeObserver> attributs = new List<enumSDKStdAttributeObserver>();

                // Online and its aliases equal to 1, such as Monitor or Device, use online access.
                // Offline and separate values such as Observer (6) or Input (12) use offline
                // access.
                m_AccessType = Dataset == enumDataset.Online ? enumSDKAccessType.sdkOnlAccess : enumSDKAccessType.sdkOffAccess;
                m_UIData = uidata;

                foreach (enumVarAttribute va in AttributeList)
                {
                    switch (va)
                    {
                        case enumVarAttribute.Value:
                            attributs.Add(enumSDKStdAttributeObserver.attSDKValueObserver);
                            break;
                        case enumVarAttribute.Handling:
                            attributs.Add(enumSDKStdAttributeObserver.attSDKHandlingObserver);
                            break;
                        case enumVarAttribute.IsVisible:
                            attributs.Add(enumSDKStdAttributeObserver.attSDKVisibilityObserver);
                            break;
                        // Label and EnumItemList come only from localization text and need no SDK
                        // observer.
                        case enumVarAttribute.Label:
                            m_LblList.Add(enumVarAttribute.Label);
                            break;
                        case enumVarAttribute.Unit:
                            attributs.Add(enumSDKStdAttributeObserver.attSDKUnitObserver);
                            break;
                        case enumVarAttribute.HasToBeWritten:
                            attributs.Add(enumSDKStdAttributeObserver.attSDKStatusObserver);
                            break;
                        case enumVarAttribute.EnumItemList:
                            m_LblList.Add(enumVarAttribute.EnumItemList);
                            break;
                        // ValidEnumItemList needs both the localized texts and the observer that
                        // reports which ids are currently valid.
                        case enumVarAttribute.ValidEnumItemList:
                            m_LblList.Add(enumVarAttribute.ValidEnumItemList);
                            attributs.Add(enumSDKStdAttributeObserver.attSDKValidValueObserver);
                            break;
                    }
                }
                // Without a localization object the text attributes stay empty here. Each trigger
                // also calls Callback, so the callback can run before any observer is attached.
                if (m_LblList.Count > 0 && m_UIData.DianavLoc != null)
                {
                    foreach (enumVarAttribute lbltype in m_LblList)
                    {
                        TriggerLabelObserver(lbltype);
                    }
                }
                if (attributs.Count > 0)
                {
                    // The variable is looked up by name in the chosen access. If it is not found,
                    // no observer is attached and m_VarId stays 0.
                    ISDKDDObjectID objid = m_UIData.Manager.GetObjectID(m_AccessType, VariableName);

                    if (objid != null)
                    {
                        m_ObjectObserver = m_UIData.Manager.GetObjectObserver(objid);
                    }
                    if (m_ObjectObserver != null)
                    {
                        // The id is taken as soon as the object observer exists, even if none of
                        // the attribute observers below can be obtained.
                        m_VarId = UIDataItem.GetNextId();
                        foreach (enumSDKStdAttributeObserver attribute in attributs)
                        {
                            ISDKObserver observer = m_ObjectObserver.GetStdAttributeObserver(attribute);
                            if (observer != null)
                            {
                                // The attribute value is passed as the observer id. Update casts
                                // hObserver back to enumSDKStdAttributeObserver, so it relies on
                                // receiving this value to tell the attributes apart.
                                int hdl = observer.Attach((int)attribute, this);
                                observer.Enable(hdl);
                                m_VarObserverList.Add(attribute, new ObserverItem(observer, hdl));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds every text attribute in the current language and reports each one through
        /// Callback; it does nothing before initialization.
        /// </summary>
        internal void OnLanguageChange()
        {
            if (m_UIData != null)
                foreach (enumVarAttribute lbltype in m_LblList)
                {
                    TriggerLabelObserver(lbltype);
                }
        }

        /// <summary>
        /// Builds the text for one localization-based attribute and then calls Callback with it,
        /// even if the text did not change. Enum items are joined as "id=text" pairs separated by
        /// "|", so items (1, "On") and (2, "Off") give "1=On|2=Off".
        /// </summary>
        private void TriggerLabelObserver(enumVarAttribute lbltype)
        {
            enumVarAttribute? att = null;
            switch (lbltype)
            {
                case enumVarAttribute.Label:
                    Label = m_UIData.DianavLoc.GetLabel(VariableName, m_UIData.LangId, "#" + VariableName + "#", Scope);
                    att = enumVarAttribute.Label;
                    break;
                case enumVarAttribute.EnumItemList:
                    List<SELBERO.Language.DianavLocEnumItem> l1 = m_UIData.DianavLoc.GetEnumItems(VariableName, m_UIData.LangId, Scope);
                    string s = "";

                    foreach (SELBERO.Language.DianavLocEnumItem ei in l1)
                    {
                        if (s.Length > 0)
                            s += "|";
                        s += ei.Id + "=" + ei.Text;
                    }
                    // Assigning through the property resets the parsed EnumItemList cache only if
                    // the string differs.
                    EnumItems = s;
                    att = enumVarAttribute.EnumItemList;
                    break;
                case enumVarAttribute.ValidEnumItemList:
                    List<SELBERO.Language.DianavLocEnumItem> l2 = m_UIData.DianavLoc.GetEnumItems(VariableName, m_UIData.LangId, Scope);
                    string s2 = "";

                    // Without reported ids the valid list equals the full list.
                    if (m_ValidEnumIds == null)
                    {
                        foreach (SELBERO.Language.DianavLocEnumItem ei in l2)
                        {
                            if (s2.Length > 0)
                                s2 += "|";
                            s2 += ei.Id + "=" + ei.Text;
                        }
                    }
                    else
                    {
                        // The result follows the order of the localized items, not of
                        // m_ValidEnumIds, and ids with no localized text are dropped. Ids {3, 1}
                        // with items 1=On and 2=Off give "1=On".
                        foreach (SELBERO.Language.DianavLocEnumItem ei in l2)
                        {
                            foreach (int vei in m_ValidEnumIds)
                            {
                                if (ei.Id == vei)
                                {
                                    if (s2.Length > 0)
                                        s2 += "|";
                                    s2 += ei.Id + "=" + ei.Text;

                                    // Stops at the first match, so an id listed twice in
                                    // m_ValidEnumIds adds its item only once.
                                    break;
                                }
                            }
                        }
                    }
                    ValidEnumItems = s2;
                    att = enumVarAttribute.ValidEnumItemList;
                    break;
            }

            if (att != null && Callback != null)
            {
                Callback(this, att.Value);
            }
        }

        /// <summary>
        /// Returns true at once, without writing, when value equals the cached Value. Otherwise the
        /// cache is updated before the write through ctrl and restored if the write fails, so a
        /// failed write leaves Value as it was. Equality uses Equals on the boxed objects, so an
        /// int 5 and a long 5 count as different and cause a write. Callback is not called here.
        /// </summary>
        public bool WriteValue(BaseControl ctrl, object value)
        {
            bool retvalue = false;
            if (Value == null || !Value.Equals(value))
            {
                object oldvalue = Value;
                Value = value;
                retvalue = ctrl.WriteVariable(Dataset, VariableName, value);
                if (!retvalue)
                    Value = oldvalue;
            }
            else
            {
                retvalue = true;
            }
            return retvalue;
        }

        #region Properties

        public List<enumVarAttribute> AttributeList { get; private set; }
        public General.Action<UIDataItem, enumVarAttribute> Callback { get; private set; }
        public enumDataset Dataset { get; private set; }
        /// <summary>
        /// Reports ReadWrite until the handling observer has sent a value.
        /// </summary>
        public enumHandling Handling
        {
            get
            {
                if (m_Handling == null)
                    return enumHandling.ReadWrite;
                else
                    return m_Handling.Value;
            }
            private set
            {
                m_Handling = value;
            }
        }
        public bool HasToBeWritten { get; private set; }
        /// <summary>
        /// True after InitializeVariableHandling even when no observer could be attached, and false
        /// again after Dispose.
        /// </summary>
        public bool IsInitialized { get { return m_UIData != null; } }
        public bool IsVisible
        {
            get
            {
                if (m_IsVisible == null)
                    return true;
                else
                    return m_IsVisible.Value;
            }
            private set
            {
                m_IsVisible = value;
            }
        }
        /// <summary>
        /// Parses EnumItems on first access and caches the list. "1=On|2=Off" gives items (1, "On")
        /// and (2, "Off"), and an empty string gives an empty list. Each id before "=" must be
        /// numeric, since Convert.ToInt32 throws otherwise.
        /// </summary>
        public List<EnumItem> EnumItemList
        {
            get
            {
                if (m_EnumItemList == null)
                {
                    m_EnumItemList = new List<EnumItem>();
                    

                    string s = EnumItems;
                    while (s != "")
                    {
                        string p = CToolFunctions.NextString(ref s, "|");
                        int id = Convert.ToInt32(CToolFunctions.NextString(ref p, "="));
                        m_EnumItemList.Add(new EnumItem(id, p));
                    }
                }
                return m_EnumItemList;
            }
        }
        public string EnumItems
        {
            get
            {
                return m_EnumItems;
            }
            private set
            {
                // Only a real change drops the cached list, so repeated identical updates keep it.
                if (m_EnumItems != value)
                {
                    m_EnumItems = value;
                    m_EnumItemList = null;
                }

            }
        }
        /// <summary>
        /// Uses the same "id=text|..." format as EnumItems.
        /// </summary>
        public string ValidEnumItems { get; private set; } = "";
        public object Value { get; private set; }
        public string VariableName { get; private set; } = "";
        public string Scope { get; private set; } = "GLOBAL";
        public string Label { get; private set; } = "";
        public string Unit { get; private set; } = "";
        #endregion

        #region ISDKObserverCallback methods

        /// <summary>
        /// Called by the attached observers. Each branch stores the new value and marks the
        /// attribute only when it differs from the cache, and Callback runs once after the switch.
        /// The valid-value branch reports through TriggerLabelObserver instead.
        /// </summary>
        void SDKTYPELIBLib.ISDKObserverCallback.Update(int hObserver, object value)
        {
            enumVarAttribute? att = null;

            enumSDKStdAttributeObserver type = (enumSDKStdAttributeObserver)hObserver;
            switch (type)
            {
                case enumSDKStdAttributeObserver.attSDKValueObserver:
                    if (Value == null || !Value.Equals(value))
                    {
                        Value = value;
                        att = enumVarAttribute.Value;
                    }
                    break;
                case enumSDKStdAttributeObserver.attSDKHandlingObserver:
                    // Only 1 maps to ReadOnly. Every other value, such as 2, maps to ReadWrite, so
                    // None, Undefined and the rest never come from the observer.
                    enumHandling h = (enumHandling)((int)value == 1 ? 1 : 0);
                    // Compared with the nullable field rather than the property, so the first
                    // notification counts as a change even when it equals the default ReadWrite.
                    if (!(m_Handling == h))
                    {
                        Handling = h;
                        att = enumVarAttribute.Handling;
                    }
                    break;
                case enumSDKStdAttributeObserver.attSDKVisibilityObserver:
                    bool v = Convert.ToBoolean(value);
                    // As with handling, the first notification always reports a change, even when
                    // it is true.
                    if (!(m_IsVisible == v))
                    {
                        IsVisible = v;
                        att = enumVarAttribute.IsVisible;
                    }
                    break;
                case enumSDKStdAttributeObserver.attSDKUnitObserver:
                    string u = value.ToString();
                    if (Unit != u)
                    {
                        Unit = u;
                        att = enumVarAttribute.Unit;
                    }
                    break;
                case enumSDKStdAttributeObserver.attSDKStatusObserver:
                    // HasToBeWritten is true only for status statusC; any other status clears it.
                    bool s = (enumSDKObserverStatusType)value == enumSDKObserverStatusType.statusC;
                    if (HasToBeWritten != s)
                    {
                        HasToBeWritten = s;
                        att = enumVarAttribute.HasToBeWritten;
                    }
                    break;
                case enumSDKStdAttributeObserver.attSDKValidValueObserver:
                    // Stored even when no localization is available, so a later language change
                    // filters by these ids.
                    m_ValidEnumIds = (int[])value;
                    if (m_UIData != null && m_UIData.DianavLoc != null)
                        TriggerLabelObserver(enumVarAttribute.ValidEnumItemList);
                    break;
            }
            if (att != null && Callback != null)
            {
                Callback(this, att.Value);
            }
        }

        #endregion
    }
}
