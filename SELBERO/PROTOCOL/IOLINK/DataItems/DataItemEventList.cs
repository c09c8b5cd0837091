/*
 * Keeps two strings for IO-Link events: an ever-growing history log and a list of the events
 * currently active. At construction it subscribes to the IoLinkEventListChanged event of the
 * business object's communication module. Each batch appends every event to the history as a
 * DtmEventListItem line, then updates a dictionary keyed by event hash key, where an appearing
 * event is added or replaced and any other mode removes it. The item's own Value is then set to
 * the serialized active set. Communication set and release add marker lines to the history, and
 * release also empties the active set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Communication;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.General;
using SELBERO.PROTOCOL.IOLINK.Communication;
using SELBERO.PROTOCOL.IOLINK.Cmds;
using SELBERO.PROTOCOL.IOLINK.Events;

namespace SELBERO.PROTOCOL.IOLINK.DataItems
{
    public class DataItemEventList : DataItem<string>
    {
        public object DtmVersionConsts { get; private set; }

        BaseBo m_Bo;
        DataItem<string> m_EventListItem;
        DataItem<string> m_EventListHistoryItem;

        /// <summary>
        /// The communication module must be an IoLinkDeviceComm, because it is cast to that type to
        /// attach the handler.
        /// </summary>
        public DataItemEventList(Enum enumitem, Enum historyitem, BaseBo bo)
            : base(enumitem,"",false)
        {
            m_Bo = bo;
            m_EventListItem = bo.GetDataItem<string>(enumitem);
            m_EventListHistoryItem = bo.GetDataItem<string>(historyitem);
            // Add event
            IoLinkDeviceComm dev = (IoLinkDeviceComm)m_Bo.DTMModule.CommModule;
            
            dev.IoLinkEventListChanged += Bo_IoLinkEventListChanged;
        }
        
        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
        }

        public override void OnCommunicationSet()
        {
            // The set marker is logged before the base handling, while the release marker below is
            // logged after it.
            AddEventHistoryListItem(enumDtmEventListItemType.CommunicationSet, null);
            base.OnCommunicationSet();
        }
        public override void OnCommunicationReleased()
        {
            base.OnCommunicationReleased();
            AddEventHistoryListItem(enumDtmEventListItemType.CommunicationReleased, null);
            lock (m_LockObject)
            {
                // Empties the active set, but Value keeps its last text until the next event
                // batch.
                m_EventActiveList = new Dictionary<string, IoLinkEventData>();
            }
        }
        /// <summary>
        /// The entry is serialized outside the lock, and the append is done under it so concurrent
        /// appends do not overwrite each other.
        /// </summary>
        void AddEventHistoryListItem(enumDtmEventListItemType type,IoLinkEventData eventdata)
        {
            DtmEventListItem item=new DtmEventListItem(type,eventdata);
            string entry = item.Serialize();
            lock (m_LockObject)
            {
                m_EventListHistoryItem.Value += entry;
            }
               
        }
        public void ClearEventHistory()
        {
            lock (m_LockObject)
            {
                m_EventListHistoryItem.Value = "";
            }
        }
        /// <summary>
        /// Holds at most one entry per event hash key, and the latest appearing event wins.
        /// </summary>
        Dictionary<string, IoLinkEventData> m_EventActiveList = new Dictionary<string, IoLinkEventData>();

        object m_LockObject = new Object();
        void Bo_IoLinkEventListChanged(object sender, EventArgsIoLinkEventData e)
        {
            StringBuilder str=new StringBuilder();
            // Every event is logged to the history before the active set is updated, including
            // those that only remove an entry.
            foreach (IoLinkEventData d in e.EventList)
            {
                AddEventHistoryListItem(enumDtmEventListItemType.IoLinkEvent, d);
            }
           
            lock (m_LockObject)
            {
                foreach (IoLinkEventData d in e.EventList)
                {
                    // Any existing entry is removed first so an appear can replace it. For
                    // example, A appearing gives {A}, A in another mode removes it, and A
                    // appearing again adds it back.
                    if (m_EventActiveList.ContainsKey(d.Hashkey))
                    {
                        m_EventActiveList.Remove(d.Hashkey);
                    }
                    if (d.Mode ==enumIoLinkMode.appears)
                    {
                        m_EventActiveList.Add(d.Hashkey, d);
                    }
                }
                foreach (KeyValuePair<string, IoLinkEventData> kv in m_EventActiveList)
                {
                    str.Append(kv.Value.Serialize() + "\n");
                }
               
            }

            // Value is assigned outside the lock, with entries in the dictionary's enumeration
            // order.
            Value = str.ToString();
        }
    }
       
    }
