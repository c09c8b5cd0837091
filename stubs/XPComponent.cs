// Stand-in for XPComponent (XPCustomManager, the "SDKManager" component of the CodeWrights DTM runtime):
// the SDKTYPELIBLib data access that the WinForms UI gets as ISDKManager, built on the DTM's business
// object. Object ids are BO variables found by name in the offline or online dataset; attribute
// observers call ISDKObserverCallback.Update with the current value when enabled and on every change, on the
// thread that attached them (the UI's);
// menu processing writes through CWBaseBusinessObject.WriteGUIValue; DestroyModule closes the UI.
using System.Collections.Generic;
using System.Linq;
using CWBaseDefinitions;
using CWGenericBase;
using SDKTYPELIBLib;

namespace XPComponent.CustomSDK1Manager
{
    public class XPCustomManager : ISDKManager, ISDKDDProcessing, ISDKDDInformation
    {
        private CWBaseDTM m_Dtm;

        public XPCustomManager()
        {
        }

        /// <summary>
        /// Called by the DTM's component list (Components.AddComponent) to hand the component its DTM.
        /// </summary>
        internal void SetDTM(CWBaseDTM dtm)
        {
            m_Dtm = dtm;
            dtm.SDKManager = this;
        }

        public ISDKDDProcessing DDProcessing { get { return this; } }

        public ISDKDDInformation DDInformation { get { return this; } }

        public string DataPath { get { return m_Dtm.DtmDataPath; } }

        public ISDKDDObjectID GetObjectID(enumSDKAccessType accessType, string name)
        {
            DATASET dataset = accessType == enumSDKAccessType.OnlineDevice ? DATASET.ONLINE : DATASET.OFFLINE;
            CWBaseBusinessObject bo = m_Dtm.BOModule;
            int id = bo.GetIdByName(dataset, name);
            return id > 0 && bo.GetObject(dataset, id) != null ? new SDKObjectID(dataset, id) : null;
        }

        public ISDKObjectObserver GetObjectObserver(ISDKDDObjectID objectId)
        {
            SDKObjectID id = (SDKObjectID)objectId;
            CWGenericDataType obj = m_Dtm.BOModule.GetObject(id.DataSet, id.Id);
            return obj != null ? new SDKObjectObserver(obj) : null;
        }

        public void DestroyModule(string moduleId)
        {
            m_Dtm.DestroyModule(moduleId);
        }

        // A menu only groups the writes of a display here: entering and leaving it does nothing.
        public void StartMenu(ISDKDDObjectID menu, ISDKAsyncStatus status)
        {
        }

        public void EnterMenuObject(ISDKDDObjectID menu, ISDKDDObjectID obj, ISDKAsyncStatus status)
        {
        }

        /// <summary>
        /// Writes value into the variable (a null value starts the button's method) through the business object.
        /// </summary>
        public void ExecuteMenuObject(ISDKDDObjectID menu, ISDKDDObjectID obj, object value, ISDKAsyncStatus status)
        {
            SDKObjectID id = (SDKObjectID)obj;
            bool result = m_Dtm.BOModule.WriteGUIValue(id.DataSet, id.Id, value);
            if (status != null)
            {
                status.Result = result;
            }
        }

        public void ExitMenuObject(ISDKDDObjectID menu, ISDKDDObjectID obj, ISDKAsyncStatus status)
        {
        }

        public void ExitMenu(ISDKDDObjectID menu, ISDKAsyncStatus status)
        {
        }
    }

    internal class SDKObjectID : ISDKDDObjectID
    {
        internal SDKObjectID(DATASET dataset, int id)
        {
            DataSet = dataset;
            Id = id;
        }

        internal DATASET DataSet { get; private set; }
        internal int Id { get; private set; }
    }

    internal class SDKObjectObserver : ISDKObjectObserver
    {
        private readonly CWGenericDataType m_Object;

        internal SDKObjectObserver(CWGenericDataType obj)
        {
            m_Object = obj;
        }

        public ISDKObserver GetStdAttributeObserver(enumSDKStdAttributeObserver attribute)
        {
            return new SDKAttributeObserver(m_Object, attribute);
        }
    }

    /// <summary>
    /// Observes one attribute of one variable. Update runs on the thread that attached the callback (the UI's thread),
    /// whichever thread changed the variable.
    /// </summary>
    internal class SDKAttributeObserver : ISDKObserver
    {
        private class Subscription
        {
            internal int Cookie;
            internal ISDKObserverCallback Callback;
            internal bool Enabled;
            internal bool Sent;
            internal object Last;
            internal System.Windows.Forms.Control UiThread;
        }

        // enumSDKObserverStatusType: statusC = modified, any other value = not modified
        private const enumSDKObserverStatusType NotModified = (enumSDKObserverStatusType)0;

        private static int s_NextHandle = 0;
        // a window of each thread that attaches observers (a UI's thread), through which their updates reach it
        [System.ThreadStatic] private static System.Windows.Forms.Control t_UiThread;
        private readonly CWGenericDataType m_Object;
        private readonly enumSDKStdAttributeObserver m_Attribute;
        private readonly Dictionary<int, Subscription> m_Subscriptions = new Dictionary<int, Subscription>();

        internal SDKAttributeObserver(CWGenericDataType obj, enumSDKStdAttributeObserver attribute)
        {
            m_Object = obj;
            m_Attribute = attribute;
        }

        public int Attach(int cookie, ISDKObserverCallback callback)
        {
            lock (m_Subscriptions)
            {
                if (m_Subscriptions.Count == 0)
                {
                    m_Object.AttributeChanged += OnObjectChanged;
                }
                if (t_UiThread == null)
                {
                    t_UiThread = new System.Windows.Forms.Control();
                    t_UiThread.CreateControl();
                }
                int hdl = System.Threading.Interlocked.Increment(ref s_NextHandle);
                m_Subscriptions.Add(hdl, new Subscription { Cookie = cookie, Callback = callback, UiThread = t_UiThread });
                return hdl;
            }
        }

        public void Enable(int hdl)
        {
            Subscription s = Find(hdl);
            if (s != null)
            {
                lock (s)
                {
                    s.Enabled = true;
                    s.Sent = false;
                }
                Notify(s);
            }
        }

        public void Disable(int hdl)
        {
            Subscription s = Find(hdl);
            if (s != null)
            {
                lock (s)
                {
                    s.Enabled = false;
                }
            }
        }

        public void Detach(int hdl)
        {
            lock (m_Subscriptions)
            {
                if (m_Subscriptions.Remove(hdl) && m_Subscriptions.Count == 0)
                {
                    m_Object.AttributeChanged -= OnObjectChanged;
                }
            }
        }

        private Subscription Find(int hdl)
        {
            Subscription s;
            lock (m_Subscriptions)
            {
                m_Subscriptions.TryGetValue(hdl, out s);
            }
            return s;
        }

        private void OnObjectChanged(CWGenericDataType obj)
        {
            List<Subscription> list;
            lock (m_Subscriptions)
            {
                list = new List<Subscription>(m_Subscriptions.Values);
            }
            foreach (Subscription s in list)
            {
                Notify(s);
            }
        }

        /// <summary>
        /// Calls Update when the subscription is enabled and the attribute differs from what it last got.
        /// </summary>
        private void Notify(Subscription s)
        {
            object value = CurrentValue();
            lock (s)
            {
                if (!s.Enabled || (s.Sent && SameValue(s.Last, value)))
                {
                    return;
                }
                s.Sent = true;
                s.Last = value;
            }
            System.Windows.Forms.MethodInvoker update = delegate
            {
                try
                {
                    s.Callback.Update(s.Cookie, CurrentValue());
                }
                catch (System.Exception)
                {
                    // a failing UI sink must not break the business object that changed the variable
                }
            };
            // on the UI's thread the value current when it takes the update, so an older one never comes last
            if (s.UiThread.InvokeRequired)
                s.UiThread.BeginInvoke(update);
            else
                update();
        }

        private object CurrentValue()
        {
            switch (m_Attribute)
            {
                case enumSDKStdAttributeObserver.attSDKHandlingObserver:
                    return m_Object.Handling == HANDLING.HANDLING ? 0 : 1;
                case enumSDKStdAttributeObserver.attSDKVisibilityObserver:
                    return m_Object.Validity;
                case enumSDKStdAttributeObserver.attSDKUnitObserver:
                    return m_Object.Unit ?? "";
                case enumSDKStdAttributeObserver.attSDKStatusObserver:
                    return m_Object.Status == OBJECT_STATUS.MODIFIED ? enumSDKObserverStatusType.statusC : NotModified;
                case enumSDKStdAttributeObserver.attSDKValidValueObserver:
                    return m_Object.ValidEnums;
                default:
                    return m_Object.Value;
            }
        }

        private static bool SameValue(object a, object b)
        {
            if (a is int[] && b is int[])
            {
                return ((int[])a).SequenceEqual((int[])b);
            }
            return Equals(a, b);
        }
    }
}
