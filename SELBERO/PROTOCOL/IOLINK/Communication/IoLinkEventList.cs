/*
 * Handles IO-Link events on the communication side. DtmEventListItem is one history entry, built
 * from a device event or as a marker for communication being set or released, and it round-trips
 * through a semicolon-separated text line. After connection validation succeeds, and only if an
 * event variable has been set, IoLinkDeviceComm subscribes to device events and keeps that
 * request's invoke id. Responses with that id that carry appeared events are parsed and appended
 * to its list, the whole list is written serialized into the event variable, and
 * IoLinkEventListChanged is raised with the new batch only. PrepareToReleaseCommunication sends an
 * unsubscribe, and the response to it tells the owning DTM to continue the release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SELBERO.DTM.Communication;
using System.Xml;
using CWBaseDefinitions;
using CWGenericBase;
using System.Runtime.InteropServices;
using SELBERO.PROTOCOL.IOLINK.Events;

namespace SELBERO.PROTOCOL.IOLINK.Communication
{
    public class DtmEventListItem
    {
        public readonly enumDtmInstance Instance;
        public enumIoLinkType Type;
        public enumIoLinkMode Mode;
        public readonly enumDtmEventListItemType ListType;
        public readonly DateTime TimeStamp;

        /// <summary>
        /// Event entries copy their fields from eventdata, while set and released markers ignore
        /// eventdata, use placeholder values and stamp the current local time. Any other list type
        /// leaves the fields at their defaults.
        /// </summary>
        public DtmEventListItem(enumDtmEventListItemType type, IoLinkEventData eventdata)
        {
            this.EventErrorCode = "";
            this.ListType = type;
            switch (type)
            { 
                case enumDtmEventListItemType.IoLinkEvent:
                    this.Type = eventdata.Type;
                    this.Instance = (enumDtmInstance)eventdata.Instance;
                    this.Mode = eventdata.Mode;
                    this.TimeStamp = eventdata.TimeStamp;
                    this.EventErrorCode = eventdata.EventErrorCode;
                    break;
                case enumDtmEventListItemType.CommunicationSet:
                case enumDtmEventListItemType.CommunicationReleased:
                    this.Type = enumIoLinkType.notset;
                    this.Instance = enumDtmInstance.communication;
                    this.Mode = enumIoLinkMode.notset;
                    this.EventErrorCode="";
                    this.TimeStamp=DateTime.Now;
                    break;
            }
        }
        /// <summary>
        /// The initializer runs before either constructor body, so the code stays empty when a
        /// serialized line has fewer than six fields.
        /// </summary>
        public string EventErrorCode="";

        /// <summary>
        /// Fields are read by position in the order Serialize writes them: list type, ticks,
        /// instance, IO-Link type, mode and error code. Each field has its own try, so a bad field
        /// keeps its default and parsing continues. Segments after the sixth, such as the trailing
        /// newline, are ignored.
        /// </summary>
        public DtmEventListItem(string serializeddata)
        {
            string[] splitarr =serializeddata.Split( ';');
            int cnt = 0;
            foreach (string s in splitarr)
            {
                try
                {
                    switch (cnt)
                    {
                        case 0:
                            this.ListType = (enumDtmEventListItemType)Enum.Parse(typeof(enumDtmEventListItemType), s);
                            break;
                        case 1:
                            TimeStamp = new DateTime(Convert.ToInt64(s));
                            break;
                        case 2:
                            Instance = (enumDtmInstance)Enum.Parse(typeof(enumDtmInstance), s);
                            break;
                        case 3:
                            this.Type = (enumIoLinkType)Enum.Parse(typeof(enumIoLinkType), s);
                            break;
                        case 4:
                            this.Mode = (enumIoLinkMode)Enum.Parse(typeof(enumIoLinkMode), s);
                            break;
                        case 5:
                            this.EventErrorCode = s;
                            break;
                    }
                }
                catch
                { 
                    
                }
                cnt++;
            }


        }
    
        /// <summary>
        /// Every field is followed by ';' and the line ends in a newline, so entries can be
        /// appended one after another into a single history string. Storing ticks keeps the full
        /// timestamp precision.
        /// </summary>
        public string Serialize()
        {
            StringBuilder str = new StringBuilder();
            str.Append(ListType.ToString());
            str.Append(";");
            str.Append(TimeStamp.Ticks.ToString());
            str.Append(";");
            str.Append(Instance.ToString());
            str.Append(";");
            str.Append(Type.ToString());
            str.Append(";");
            str.Append(Mode.ToString());
            str.Append(";");
            str.Append(this.EventErrorCode);
            str.Append(";");
            str.Append("\n");
            return str.ToString();
        }
    }

    

  
    [ComVisible(false)]
    public abstract class IoLinkDeviceComm : DeviceComm
    {
        /// <summary>
        /// Stays null until a successful connect with an event variable set, and is renewed on each
        /// such connect and by ClearEventList.
        /// </summary>
        List<IoLinkEventData> m_EventList;
        CWGenericDataType m_EventVariable;

        public event EventHandler<EventArgsIoLinkEventData> IoLinkEventListChanged;

        protected void OnIoLinkEventListChanged(EventArgsIoLinkEventData e)
        {
            if (IoLinkEventListChanged != null)
                IoLinkEventListChanged(this, e);
        }


        /// <summary>
        /// Invoke id of the current subscribe request; responses with this id are treated as event
        /// notifications.
        /// </summary>
        string m_EventInvokeId = "";


       /// <summary>
       /// Guards the event list, the event variable assignment and the invoke id.
       /// </summary>
       object m_LockObject = new object();
 

        public IoLinkDeviceComm()
            : base()
        {
            this.Configuration.PerformTransactionsOnDisconnect = true;
        }
        public IoLinkDeviceComm(params string[] supportedprotocolids)
            : base(supportedprotocolids)
        {
            this.Configuration.PerformTransactionsOnDisconnect = true;
        }

       

        /// <summary>
        /// Under the lock, the new events are appended and the whole accumulated list is
        /// serialized, with an extra newline after each entry. Raising the event and writing the
        /// variable happen after the lock is released, and handlers get a read-only view of the new
        /// batch only.
        /// </summary>
        void SaveEvents(System.Collections.ArrayList list)
        {
            StringBuilder str = new StringBuilder();

            List<IoLinkEventData> eventlist = new List<IoLinkEventData>();
            lock (m_LockObject)
            {
                // Event update
                IoLinkEventData ev = null;
                for (int cnt = 0; cnt < list.Count; cnt++)
                {
                    ev = list[cnt] as IoLinkEventData;
                    m_EventList.Add(ev);
                    eventlist.Add(ev);
                }
                for (int cnt = 0; cnt < m_EventList.Count; cnt++)
                {
                    ev = m_EventList[cnt];
                    str.Append(ev.Serialize());
                    str.Append("\n");
                }



            }
            OnIoLinkEventListChanged(new EventArgsIoLinkEventData(eventlist.AsReadOnly()));
            if(m_EventVariable!=null)
            m_EventVariable.Value = str.ToString();

            
        }
        /// <summary>
        /// The base runs first. A subscription is made only on success with an event variable set,
        /// and the event list is reset on each such connect. The request is sent outside the lock.
        /// </summary>
        protected override void OnConnectValidateFinished(bool success)
        {
            base.OnConnectValidateFinished(success);
            IOLinkSubscribeRequestInfo info=null;
            lock (m_LockObject)
            {
                if (success&&m_EventVariable!=null)
                {
                    m_EventList = new List<IoLinkEventData>();
                    // prepare request transaction
                    info = IOLinkSubscribeRequestInfo.MakeTransaction(this.CommunicationReference);
                    m_EventInvokeId = info.InvokeID;
                    
                }

            }
            if (info != null)
                this.TransactionRequest(info, this);
        }
        /// <summary>
        /// Returns false without sending anything when no event variable is set; otherwise it
        /// returns the result of the unsubscribe request.
        /// </summary>
        internal bool PrepareToReleaseCommunication()
        {
            bool res = false;
            if (m_EventVariable != null)
            {
                IOLinkUnsubscribeRequestInfo info = IOLinkUnsubscribeRequestInfo.MakeTransaction(this.CommunicationReference);
                res =  this.TransactionRequest(info, this);
            }
            return res;
            
        }
          


        /// <summary>
        /// The event variable can be set only once; null or any later call returns false.
        /// </summary>
        public bool SetEventListVariable(CWGenericDataType eventvar)
        {
            bool res = false;
            lock (m_LockObject)
            {
                if (eventvar != null && m_EventVariable == null)
                {
                    m_EventVariable = eventvar;
                    res=true;
                }
            }
            return res;
        }
        /// <summary>
        /// Resets the list under the lock and then empties the variable outside it.
        /// </summary>
        public void ClearEventList()
        { 
            lock (m_LockObject)
            {
                m_EventList = new List<IoLinkEventData>();
            }
            if (m_EventVariable != null)
                m_EventVariable.Value="";
        }




        /// <summary>
        /// Only responses with the subscription's invoke id that contain "AppearedEventsResponse"
        /// are handled here, and all other responses go to the base. External entity resolution is
        /// switched off. If the XML fails to load, nothing is saved, but the response still counts
        /// as processed and is not passed on.
        /// </summary>
        public override void OnTransactionResponse(string invokeId, string response)
        {
            bool transactionprocessed = false;

            // Check IO Link event response
            if (invokeId == m_EventInvokeId && response.IndexOf("AppearedEventsResponse") >= 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                XmlNamespaceManager nsmgr = null;
                try
                {
                    doc.LoadXml(response);

                    nsmgr = new XmlNamespaceManager(doc.NameTable);
                    // Sets up the prefix x that the XPath query below uses.
                    BaseFunctions.InitializeXMLNSManager(ref nsmgr, doc.DocumentElement, "x");
                }
                catch (Exception)
                {
                    doc = null;
                }
                if (doc != null)
                {
                    System.Collections.ArrayList eventList = new System.Collections.ArrayList();
                    // Each EventData element becomes one event. With no matches, SaveEvents still
                    // runs with an empty batch, rewriting the variable and raising the event.
                    foreach (XmlElement eventItem in doc.SelectNodes("//x:FDT/x:AppearedEventsResponse/x:EventData", nsmgr))
                    {
                        IoLinkEventData evd = new IoLinkEventData(eventItem);
                        eventList.Add(evd);
                    }
                    SaveEvents(eventList);
                }

                transactionprocessed = true;
            }

            // send over regular DTM transaction handling
            if (!transactionprocessed)
            {
                base.OnTransactionResponse(invokeId, response);
            }

        }
        /// <summary>
        /// Only unsubscribe responses are acted on here: they hand control back to the owning
        /// IO-Link DTM so it can continue releasing communication.
        /// </summary>
        public override void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
            if (TInfo is IOLinkUnsubscribeRequestInfo)
                ((SELBERO.PROTOCOL.IOLINK.Dtm.IoLinkDeviceDTM)(object)this.DTMModule).DoPrepareToReleaseCommunication();
        }
    }
    }
