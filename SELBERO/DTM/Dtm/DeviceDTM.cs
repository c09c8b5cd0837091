/*
 * Connects an FDT frame application to a device business module. Host calls for parameters,
 * functions, documentation, language strings and parameter changes go to the business module
 * first, and the generic base class then acts as fallback or follow-up step. Device data items are
 * served as FDT item-list XML in two ways: synchronously from the instance data list (GetItemList,
 * Read, Write), or asynchronously from the device data list through jobs queued on the JobManager.
 * The asynchronous results reach the host through the events interface of the container captured
 * during environment setup, so no asynchronous result can be reported before that container
 * exists. All asynchronous paths share m_JobList: a request inserts its invoke id, CancelRequest
 * raises the id's flag, and the job removes the id and reports only while the flag is still clear.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using Jigfdt.Fdt100;

using SELBERO.DTM.Communication;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.SingleDataAccess;
using SELBERO.DTM.SingleDataAccess.Data;
using SELBERO.DTM.General;

using CodeWrights.JobManager;

using CWBaseDefinitions;
using CWGenericBase;

namespace SELBERO.DTM.Dtm
{
/// <summary>
/// Makes the class members visible to COM clients, which is how an FDT host calls the derived
/// device DTMs through the FDT interfaces listed on the class.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]

/// <summary>
/// The class holds the common device DTM functionality
/// </summary>
public abstract class DeviceDTM : CWGenericBase.CWDeviceDTM, IBaseDtmAccess, Jigfdt.Fdt100.IDtm
{
    // private objects
    private Jigfdt.Fdt100.IFdtContainer m_FdtContainer;
    /// <summary>
    /// Maps each pending asynchronous invoke id to its cancel flag: false while active, true once
    /// CancelRequest has marked it. Every access is inside lock(m_JobList) because host calls and
    /// queued job handlers can touch it at the same time. A job that finds no entry treats itself
    /// as cancelled. Re-using an invoke id before the first job ends resets the flag to false, so
    /// whichever job finishes first removes the entry and the other one stays silent.
    /// </summary>
    private Dictionary<string, bool> m_JobList = new Dictionary<string, bool>();
    
    public DeviceDTM()
        : base()
    {
        // Switches the generic base's export mode off for every derived DTM; derived constructors
        // run after this and can still change it.
        base.Configuration.ExportMode = EXPORT.NONE;
    }

    /// <summary>
    /// Typed view of the base class's business module, used by nearly every method below; the cast
    /// throws InvalidCastException if a module of another type was installed, and yields null while
    /// none is set.
    /// </summary>
    public SELBERO.DTM.BusinessObject.BaseBo BOModule
    {
        get
        {
            return (SELBERO.DTM.BusinessObject.BaseBo)base.BOModule;
        }
    }

    /// <summary>
    /// Typed view of the base communication module; like BOModule, the cast fails if a module of a
    /// different type was installed.
    /// </summary>
    public DeviceComm CommModule
    {
        get
        {
            return (DeviceComm)base.CommModule;
        }
    }
    
#region"IDtm Implementation"
    /// <summary>
    /// Lets the business module fill the parameter info supplied by the base. The result is true
    /// only when GetDtmParameters returns without an exception; an exception is traced under
    /// APPTASK and turned into false, and TraceOut is then skipped.
    /// </summary>
    protected override bool CalculateParameters(ref CWGenericBase.ParameterInfo ParameterInfo)
    {
        bool ret = false;
        try
        {
            Tracer.TraceIn();
            BOModule.GetDtmParameters(ParameterInfo);
            ret = true;
            Tracer.TraceOut();
        }
        catch (System.Exception ex)
        {
            Tracer.Exception(TRACE_MODULE.APPTASK, ex);
        }
        return ret;
    }

    /// <summary>
    /// Same pattern as CalculateParameters: the business module fills FuncInfo, and an exception
    /// becomes false after being traced.
    /// </summary>
    protected override bool CalculateFunctions(ref CWBaseDefinitions.FunctionInfo FuncInfo)
    {
        bool ret = false;
        try
        {

            Tracer.TraceIn();
            BOModule.GetDtmFunctions(FuncInfo);
            ret = true;
            Tracer.TraceOut();
        }
        catch (System.Exception ex)
        {
            Tracer.Exception(TRACE_MODULE.APPTASK, ex);
        }
        return ret;
    }
    
    /// <summary>
    /// Reports every device name as licensed without any check, and UncheckLicense has nothing to
    /// release.
    /// </summary>
    protected override Boolean CheckLicense(string DtmDeviceName)
    {
        return true;
    }

    protected override void UncheckLicense()
    {
    }

    protected override void HandleIDtm2_Environment2(string systemTag, Jigfdt.Fdt100.IFdtContainer container, string frameinfo)
    {                
        base.HandleIDtm2_Environment2(systemTag, container, frameinfo);
        // The container is stored only after the base handler returns, so FDTContainer stays null
        // until then. During that time the job handlers below fail their 'is' test and return
        // false without sending any callback.
        m_FdtContainer = container;
    }
#endregion

#region"IDtmInformation Implementation"
    /// <summary>
    /// special handling of prepare to release because of the long JobQueue Command
    /// </summary>
	private bool JobManager_PrepareToRelease( CodeWrights.JobManager.clsAsyncJob Job, bool bSynchronous) 
	{
		// Body of the queued job created by HandleIDtm_PrepareToRelease. The job reports the base
		// release result, and any exception is swallowed so that the job reports false.
		bool ret = false;
		try
		{
            ret = base.HandleIDtm_PrepareToRelease();		    
		}
		catch(System.Exception)
		{
		}
		return ret;
	}    


    /// <summary>
    /// Looks up the text for langId in the business module's localisation first. It falls back to
    /// the base class when that lookup yields an empty string, for example for an id the module
    /// does not know. A null BOModule skips straight to the base.
    /// </summary>
    public override string GetLangStringFromLangId( int langId )
    {
        string dtmSpecificLang = "";
        
        if (BOModule != null)
        {
                BaseBo boModule = BOModule;
                if (boModule != null)
                {
                    dtmSpecificLang = boModule.DianavLoc.GetLangStringFromLangId(langId);
                }
        }
        
        if (dtmSpecificLang == "")
        {        
            dtmSpecificLang = base.GetLangStringFromLangId(langId);        
        }

        return dtmSpecificLang;
    }
    
    
    /// <summary>
    /// Virtual hook with an empty-string default; a derived DTM can override it to supply its own
    /// text.
    /// </summary>
    public virtual string GetUserDefinedBusAddressInfo()
    {
        return "";
    }

#endregion

#region"IDtmFunctions Implementation"
    /// <summary>
    /// Recalculates the function set before the base serialises it into FktInfo, so the base always
    /// works from a freshly calculated set. If the recalculation fails, the method returns false
    /// without calling the base, and FktInfo is left untouched.
    /// </summary>
    protected override Boolean HandleIDtm_GetFunctions(string operationState, ref string FktInfo)
    {
        bool ret = false;
        try
        {
            Tracer.TraceIn();
            ret = base.RecalculateFunctions(false);
            if(ret)
            {
                ret = base.HandleIDtm_GetFunctions(operationState, ref FktInfo);
            }
            Tracer.TraceOut();	
        }
        catch(System.Exception ex)
        {
            Tracer.Exception(TRACE_MODULE.APPTASK, ex);
        }
        return ret;
    }

	//inverted call to JobManager because to have ability to wait until the device is queried
	protected override bool HandleIDtm_PrepareToRelease()
	{
		// The return value only says whether the job was queued. The actual release runs later,
		// when the JobManager executes JobManager_PrepareToRelease, and its own result is not
		// passed back to this caller.
		clsAsyncJob ToDoJob = new clsAsyncJob(0, "PrepareToReleaseJob", new delAsyncJobExecute(JobManager_PrepareToRelease));
		return(JobManager.QueueJob(ToDoJob));
	}
#endregion    

#region"IDtm2 implementation"
    
    protected override bool HandleIDtm_InvokeFunctionRequest(string invokeId, long functionId, string functionCall)
    {
        bool ret=false;
        // The business module gets the first chance at the function id, narrowed from long to int.
        // The base handler tries it only when the module returns false, so a module function wins
        // over a base function with the same id.
        ret = BOModule.InvokeFunction(invokeId, (int)functionId, functionCall);            
        if (!ret)
        {
            ret = base.HandleIDtm_InvokeFunctionRequest(invokeId, functionId, functionCall);
        }
        return ret;
    }

    public virtual bool PrepareToReleaseCommunication()
    {       
        // Both layers must agree: the base release runs only when the business module returned
        // true. A false from the module is returned without asking the base.
        bool ret=BOModule.PrepareToReleaseCommunication();
        if (ret)
        {
            ret = base.PrepareToReleaseCommunication();
        }
            return ret;        
    }

    protected override Boolean HandleIDtmDocumentation_GetDocumentation(string strXMLFDTFunctionCall, Int32 functionId, ref string strXMLFDTDocumentation)
    {
        bool ret = false;
        try
        {
            Tracer.TraceIn();
            // The functionCall XML is not passed on; the business module builds the documentation
            // from functionId alone. If the module throws, false is returned and
            // strXMLFDTDocumentation is not guaranteed to hold a result.
            ret = BOModule.GetDocumentation( functionId, out strXMLFDTDocumentation);
            Tracer.TraceOut();	
        }
        catch(System.Exception ex)
        {
            Tracer.Exception(TRACE_MODULE.APPTASK, ex);
        }
        return ret;
    }

#endregion

#region"IDtmSingleDeviceDataAccess implementation"

    public Jigfdt.Fdt100.IFdtContainer FDTContainer
    {
        get
        {
            // Returns the container captured in HandleIDtm2_Environment2, or null before that.
            // Callers cast it to the single-device-data-access events interface to deliver
            // asynchronous results.
            return this.m_FdtContainer as Jigfdt.Fdt100.IFdtContainer;
        }
    }

    protected override void HandleIDtmInformation_GetInformation(ref InformationInfo DtmInfo)
    {
        try
        {
            
            Tracer.TraceIn();
            // Fills DtmInfo through the business module. Exceptions are only traced, so the host
            // receives whatever was filled in before the failure.
            BOModule.GetDtmInformation(DtmInfo);
            Tracer.TraceOut();
        }
        catch (System.Exception ex)
        {
            Tracer.Exception(TRACE_MODULE.APPTASK, ex);
        }
    }

    /// <summary>
    /// Synchronous counterpart of ItemListRequest, but built from InstanceDataInfoList rather than
    /// DeviceDataInfoList. Each entry writes its own info element inside DtmItemInfoList, in
    /// dictionary enumeration order; an empty dictionary still yields a valid document with an
    /// empty list.
    /// </summary>
    public string GetItemList()
    {
        string retval = "";
        XmlWriterSettings wsettings = new XmlWriterSettings();
        wsettings.Indent = true;
        wsettings.ConformanceLevel = ConformanceLevel.Document;

        using (System.IO.StringWriter strIO = new System.IO.StringWriter())
        {
            using (XmlWriter xmlwriter = XmlWriter.Create(strIO, wsettings))
            {
                // The root FDT element takes the item-list schema as its default namespace. The
                // next call declares the fdt prefix for the data types schema: an attribute in the
                // xmlns namespace is written as the declaration xmlns:fdt="...".
                xmlwriter.WriteStartElement("FDT", "x-schema:DTMItemListSchema.xml");
                xmlwriter.WriteAttributeString("fdt", "http://www.w3.org/2000/xmlns/", "x-schema:FDTDataTypesSchema.xml");
                xmlwriter.WriteStartElement("DtmItemInfoList");

                foreach (KeyValuePair<string, DtmItemInfo> anItem in BOModule.InstanceDataInfoList)
                {
                    anItem.Value.AddXmlInfo(xmlwriter);
                }

                xmlwriter.WriteEndElement();
                xmlwriter.WriteEndElement();
            }
        
            // Read only after the XmlWriter has been disposed, because disposal flushes everything
            // buffered into the StringWriter.
            retval = strIO.ToString();
        }

        return retval;
    }

    /// <summary>
    /// Parses the ids to read from the selection XML and answers synchronously from
    /// InstanceDataInfoList. Items are output in request order, so an id selected twice appears
    /// twice. If the selection cannot be parsed, or carries no fdt:id attributes, the method
    /// returns an empty string rather than an empty DtmItemList.
    /// </summary>
    public string Read(string itemSelectionList)
    {
        string retval = "";
        List<string> itemSelection = new List<string>();
        Dictionary<string, DtmItemInfo> instanceDataInfoList = BOModule.InstanceDataInfoList;

        try
        {
            CWGenericBase.XmlSeeker domselect = new CWGenericBase.XmlSeeker(itemSelectionList);
            // DtmItemSelection elements without fdt:id are skipped. An exception while loading or
            // querying ends the collection, and the ids gathered up to that point are kept.
            foreach (XmlElement aNode in domselect.SelectNodes("//x:FDT/x:DtmItemSelectionList/x:DtmItemSelection"))
            {
                if (aNode.HasAttribute("fdt:id"))
                {
                    itemSelection.Add(aNode.Attributes["fdt:id"].Value);
                }
            }
        }
        catch (System.Exception)
        {
        }

        // No document at all is produced when no id was collected, which is why an empty string is
        // the "nothing selected" result.
        if (itemSelection.Count > 0)
        {
            XmlWriterSettings wsettings = new XmlWriterSettings();
            wsettings.Indent = true;
            wsettings.ConformanceLevel = ConformanceLevel.Document;

            using (System.IO.StringWriter strIO = new System.IO.StringWriter())
            {
                using (XmlWriter xmlwriter = XmlWriter.Create(strIO, wsettings))
                {
                    xmlwriter.WriteStartElement("FDT", "x-schema:DTMItemListSchema.xml");
                    xmlwriter.WriteAttributeString("fdt", "http://www.w3.org/2000/xmlns/", "x-schema:FDTDataTypesSchema.xml");
                    xmlwriter.WriteStartElement("DtmItemList");

                    foreach (string anItem in itemSelection)
                    {
                        // Known ids are serialised with their current value through the business
                        // module. Unknown ids get a dtm-specific item error, so every requested id
                        // still has an entry. For example, selecting A and Z where only A exists
                        // gives an A item followed by a Z error.
                        if (instanceDataInfoList.ContainsKey(anItem))
                        {
                            instanceDataInfoList[anItem].AddXmlItem(xmlwriter, BOModule); 
                        }
                        else
                        {
                            // var not found return error Description = dtmspecific
                            DtmItemInfo.AddXmlError(xmlwriter, anItem, enumFDTItemErrorDescription.Type_dtmSpecific, "Variable id not found");
                        }
                    }

                    xmlwriter.WriteEndElement();
                    xmlwriter.WriteEndElement();
                }

                retval = strIO.ToString();
            }
        }

        return retval;
    }

    /// <summary>
    /// Applies values to writable items of InstanceDataInfoList at once and answers with one entry
    /// per DtmItem that had an fdt:id. Each entry is either the value read back after the write or
    /// a bad-quality entry carrying an item error. During parsing, itemWriteList collects (id,
    /// error) pairs, where a null error means the write path was taken.
    /// </summary>
    public string Write(string itemList)
    {
        string retval = "";

        List<System.Tuple<string, FDTDataTypeBase>> itemWriteList = new List<System.Tuple<string, FDTDataTypeBase>>();
        Dictionary<string, DtmItemInfo> instanceDataInfoList = BOModule.InstanceDataInfoList;

        try
        {
            CWGenericBase.XmlSeeker domselect = new CWGenericBase.XmlSeeker(itemList);
            // check variants
            foreach (XmlElement aNode in domselect.SelectNodes("//x:FDT/x:DtmItemList/x:DtmItem"))
            {
                if (aNode.HasAttribute("fdt:id"))
                {
                    string aId = aNode.Attributes["fdt:id"].Value;
                    FDTDataTypeBase errorType = null;
                    // A missing or read-only id does not stop the loop. Its error is recorded and
                    // processing moves on to the next DtmItem.
                    if (instanceDataInfoList.ContainsKey(aId))
                    {
                        DtmItemInfo aItem = instanceDataInfoList[aNode.Attributes["fdt:id"].Value];
                        // Only items flagged WriteAccess are written. The device object is fetched
                        // so that its data type can decide how NumberData is converted.
                        if (aItem.WriteAccess)
                        {
                            // try to convert element
                            CWGenericDataType aDevItem = BOModule.GetObject(aItem.Dataset, aItem.VarId);

                        // Variant
                            foreach (XmlElement aChild in aNode.ChildNodes)
                            {
                                // Only the first Variant child is used, and within it only the
                                // first element child decides. StringData and NumberData produce a
                                // value. Any other element sets ok without a value, so nothing is
                                // written and the item is later reported by reading back its
                                // unchanged value.
                                if (aChild.LocalName == "Variant")
                                {
                                    foreach (XmlElement aDataNode in aChild.ChildNodes)
                                    {
                                        bool ok = false;
                                        object aValue = null;
                                        switch (aDataNode.LocalName)
                                        {
                                            case "StringData":
                                                ok = true;
                                                aValue = aDataNode.Attributes["string"].Value;
                                                break;
                                            case "NumberData":
                                                ok = true;
                                                // Float items parse with the invariant culture, so
                                                // "3.5" becomes 3.5f under any system locale. All
                                                // other types are parsed as Int32, where "3.5"
                                                // fails; that item is then reported with an item
                                                // error and nothing is written for it.
                                                if (aDevItem.DataType == DATATYPES.FLOAT)
	                                            {
                                                    aValue = Convert.ToSingle(aDataNode.Attributes["number"].Value, System.Globalization.CultureInfo.InvariantCulture);
	                                            }
                                                else
	                                            {
                                                    int aNumber;
                                                    if (Int32.TryParse(aDataNode.Attributes["number"].Value, out aNumber))
                                                    {
                                                        aValue = aNumber;
                                                    }
                                                    else
                                                    {
                                                        errorType = new FDTDataTypeItemError(new FDTDataTypeItemErrorDescription(enumFDTItemErrorDescription.Type_dtmSpecific, "Invalid number"));
                                                    }
	                                            }
                                                break;
                                            default:
                                                ok = true;
                                                break;
                                        }
                                        if (ok)
                                        {
                                            // WriteGUIValue receives either the attribute string
                                            // or the converted number; the response later reads
                                            // the value back for this id.
                                            if (aValue != null)
                                            {
                                                BOModule.WriteGUIValue(aItem.Dataset, aItem.VarId, aValue);
                                            }
                                            // Leaves the data-node loop after the first element
                                            // child, whatever its kind.
                                            break;
                                        }
                                    }
                                    // Leaves the child loop after the first Variant element, so
                                    // any further Variant elements are ignored.
                                    break;
                                }
                            }

                        }
                        else
                        {
                            // variable readonly return error Description = dtmspecific
                            errorType = new FDTDataTypeItemError(new FDTDataTypeItemErrorDescription(enumFDTItemErrorDescription.Type_dtmSpecific, "Variable is readonly"));
                        }
                    }
                    else
                    {
                        // var not found return error Description = dtmspecific
                        errorType = new FDTDataTypeItemError(new FDTDataTypeItemErrorDescription(enumFDTItemErrorDescription.Type_dtmSpecific, "Variable id not found"));
                    }

                    // Recorded whether the item failed or not, so the response has exactly one
                    // entry per accepted DtmItem, in request order.
                    itemWriteList.Add(new System.Tuple<string, FDTDataTypeBase>(aId, errorType));
                }
            }
        }
        catch (System.Exception)
        {
        }

        // An empty write list, caused by unparsable XML or by no DtmItem carrying fdt:id, returns
        // an empty string.
        if (itemWriteList.Count > 0)
        {
            XmlWriterSettings wsettings = new XmlWriterSettings();
            wsettings.Indent = true;
            wsettings.ConformanceLevel = ConformanceLevel.Document;

            using (System.IO.StringWriter strIO = new System.IO.StringWriter())
            {
                using (XmlWriter xmlwriter = XmlWriter.Create(strIO, wsettings))
                {
                    xmlwriter.WriteStartElement("FDT", "x-schema:DTMItemListSchema.xml");
                    xmlwriter.WriteAttributeString("fdt", "http://www.w3.org/2000/xmlns/", "x-schema:FDTDataTypesSchema.xml");
                    xmlwriter.WriteStartElement("DtmItemList");

                    foreach (System.Tuple<string, FDTDataTypeBase> anItem in itemWriteList)
                    {
                        // A null error means the id was found and writable, so the indexer on the
                        // next line cannot miss. The host then sees the value as held after
                        // WriteGUIValue, not an echo of the text it sent.
                        if (anItem.Item2 == null)
                        {
                            // structure is empty read data back from device
                            instanceDataInfoList[anItem.Item1].AddXmlItem(xmlwriter, BOModule);
                        }
                        else
                        {
                            // structure contains item error use datatype for output
                            DtmItemInfo.AddXmlFragment(xmlwriter, anItem.Item1,
                                                  enumFDTQualityBits.Type_bad,
                                                  anItem.Item2);
                        }
                    }

                    xmlwriter.WriteEndElement();
                    xmlwriter.WriteEndElement();
                }

                retval = strIO.ToString();
            }

        }

        return retval;
    }

    /// <summary>
    /// Marks a pending asynchronous request as cancelled. Returns true only while the id is still
    /// in m_JobList, and false when the id was never queued or its job has already finished. The
    /// job still runs to completion, including any device writes; cancelling only suppresses its
    /// response callback.
    /// </summary>
    public bool CancelRequest(string invokeId)
    {
        // get monitor lock on JobList
        bool retval = false;

        lock (m_JobList)
        {
            if (m_JobList.ContainsKey(invokeId))
            {
                // update value to mark canceled job
                m_JobList[invokeId] = true;
                retval = true;
            }
        }

        return retval;
    }

    /// <summary>
    /// Registers the id before queuing, so a CancelRequest that arrives before the job starts
    /// already finds it. The job itself builds the list from DeviceDataInfoList.
    /// </summary>
    public void ItemListRequest(string invokeId)
    {
        // get monitor lock on JobList
        lock (m_JobList)
        {
            // Insert item to handle the new job
            m_JobList[invokeId] = false;
        }

        // The invoke id travels as the job data and is recovered with ToString in
        // JobManager_ItemListRequest.
        clsAsyncJob inJob = new AsyncJob(0, "IDtmSingleDeviceDataAccess_ItemListRequest", new delAsyncJobExecute(JobManager_ItemListRequest), invokeId);

        // If the queue refuses the job, the registration is undone and the host gets an immediate
        // empty item-list response, so it is not left waiting on this id.
        if (!(JobManager.QueueJob(inJob)))
        {
            // job could not be queued remove entry
            lock (m_JobList)
            {
                if (m_JobList.ContainsKey(invokeId))
                {
                    m_JobList.Remove(invokeId);
                }
            }

            // call event
            Jigfdt.Fdt100.IDtmSingleDeviceDataAccessEvents dtmIDMCallBackHandler = this.FDTContainer as Jigfdt.Fdt100.IDtmSingleDeviceDataAccessEvents;
            // Skipped when no container has been set yet or when the container lacks the events
            // interface.
            if (dtmIDMCallBackHandler != null)
            {
                dtmIDMCallBackHandler.OnItemListResponse(invokeId, "");
            }
        }

    }

    /// <summary>
    /// Job body for ItemListRequest. It builds the full DtmItemInfoList from DeviceDataInfoList,
    /// then consults m_JobList under the lock and reports only if the flag is still false. It
    /// returns false without any callback when the job carries no data, when the container lacks
    /// the events interface, or when an exception occurs.
    /// </summary>
    private bool JobManager_ItemListRequest(clsAsyncJob Job, bool bSynchronous)
    {
        bool retval = false;
        try
        {
            AsyncJob filterJob = Job as AsyncJob;

            if ( (filterJob != null) && (filterJob.JobData != null) )
            {
                if (this.FDTContainer is Jigfdt.Fdt100.IDtmSingleDeviceDataAccessEvents)
                {
                    string InvokeId = filterJob.JobData.ToString();
                    Jigfdt.Fdt100.IDtmSingleDeviceDataAccessEvents dtmIDMCallBackHandler = this.FDTContainer as Jigfdt.Fdt100.IDtmSingleDeviceDataAccessEvents;

                    // create XML start fragment
                    XmlWriterSettings wsettings = new XmlWriterSettings();
                    wsettings.Indent = true;
                    wsettings.ConformanceLevel = ConformanceLevel.Document;

                    using (System.IO.StringWriter strIO = new System.IO.StringWriter())
                    {
                        using (XmlWriter xmlwriter = XmlWriter.Create(strIO, wsettings))
                        {
                            xmlwriter.WriteStartElement("FDT", "x-schema:DTMItemListSchema.xml");
                            xmlwriter.WriteAttributeString("fdt", "http://www.w3.org/2000/xmlns/", "x-schema:FDTDataTypesSchema.xml");
                            xmlwriter.WriteStartElement("DtmItemInfoList");

                            foreach (KeyValuePair<string, DtmItemInfo> anItem in BOModule.DeviceDataInfoList)
                            {
                                anItem.Value.AddXmlInfo(xmlwriter);
                            }

                            xmlwriter.WriteEndElement();
                            xmlwriter.WriteEndElement();
                        }

                        // The list is built before the cancel flag is checked, so cancelling never
                        // shortens the work, only hides its result. The entry is removed inside
                        // the same lock, so any later CancelRequest for this id returns false.
                        bool bCancel = false;
                        // get monitor lock on JobList and cancel flag state
                        lock (m_JobList)
                        {
                            if (m_JobList.ContainsKey(InvokeId))
                            {
                                bCancel = m_JobList[InvokeId];
                                m_JobList.Remove(InvokeId);
                            }
                            else
                            {
                                // no entry in job list - assume canceled
                                bCancel = true;
                            }
                        }

                        // only report result if job was not canceled
                        if (!bCancel)
                        {
                            dtmIDMCallBackHandler.OnItemListResponse(InvokeId, strIO.ToString());
                        }
                    }
                    retval = true;
                }
            }
        }
        catch (System.Exception)
        {
        }
        return retval;
    }


    /// <summary>
    /// Virtual, so a derived DTM can replace the asynchronous read. This version packs the invoke
    /// id and the selection XML into a Tuple that JobManager_ReadRequest unpacks.
    /// </summary>
    public virtual void ReadRequest(string invokeId, string itemSelectionList)
    {
        // get monitor lock on JobList
        lock (m_JobList)
        {
            // Insert item to handle the new job
            m_JobList[invokeId] = false;
        }

        clsAsyncJob inJob = new AsyncJob(0, "IDtmSingleDeviceDataAccess_ReadRequest", new delAsyncJobExecute(JobManager_ReadRequest), new System.Tuple<string, string>(invokeId, itemSelectionList));

        // On refusal, the id is unregistered and the host receives an empty read response straight
        // away.
        if (!(JobManager.QueueJob(inJob)))
        {
            // job could not be queued remove entry
            lock (m_JobList)
            {
                if (m_JobList.ContainsKey(invokeId))
                {
                    m_JobList.Remove(invokeId);
                }
            }

            // call event
            Jigfdt.Fdt100.IDtmSingleDeviceDataAccessEvents dtmIDMCallBackHandler = this.FDTContainer as Jigfdt.Fdt100.IDtmSingleDeviceDataAccessEvents;
            if (dtmIDMCallBackHandler != null)
            {
                dtmIDMCallBackHandler.OnReadResponse(invokeId, "");
            }
        }
    }


    /// <summary>
    /// Job body for ReadRequest. It applies the same selection parsing and id-or-error output as
    /// Read, but against DeviceDataInfoList, and delivers the result through OnReadResponse. An
    /// empty or unparsable selection is reported as an empty string instead of an empty list.
    /// </summary>
    private bool JobManager_ReadRequest(clsAsyncJob Job, bool bSynchronous)
    {
        bool retval = false;
        try
        {
            AsyncJob filterJob = Job as AsyncJob;

            if ((filterJob != null) && (filterJob.JobData != null))
            {
                // JobData must be the Tuple created in ReadRequest; any other payload makes the
                // job return false without a callback.
                if (filterJob.JobData is System.Tuple<string, string>)
                {
                    if (this.FDTContainer is Jigfdt.Fdt100.IDtmSingleDeviceDataAccessEvents)
                    {
                        System.Tuple<string, string> params_ = filterJob.JobData as System.Tuple<string, string>;
                        string invokeId = params_.Item1;
                        string itemSelectionList = params_.Item2;
                        Jigfdt.Fdt100.IDtmSingleDeviceDataAccessEvents dtmIDMCallBackHandler = this.FDTContainer as Jigfdt.Fdt100.IDtmSingleDeviceDataAccessEvents;
                        List<string> itemSelection = new List<string>();
                        Dictionary<string, DtmItemInfo> instanceDataInfoList = BOModule.DeviceDataInfoList;

                        try
                        {
                            CWGenericBase.XmlSeeker domselect = new CWGenericBase.XmlSeeker(itemSelectionList);
                            foreach (XmlElement aNode in domselect.SelectNodes("//x:FDT/x:DtmItemSelectionList/x:DtmItemSelection"))
                            {
                                if (aNode.HasAttribute("fdt:id"))
                                {
                                    itemSelection.Add(aNode.Attributes["fdt:id"].Value);
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                        }

                        // Stays empty when no id was selected, and that empty string is what the
                        // callback then sends.
                        string strIO = "";
                        if (itemSelection.Count > 0)
                        {
                            XmlWriterSettings wsettings = new XmlWriterSettings();
                            wsettings.Indent = true;
                            wsettings.ConformanceLevel = ConformanceLevel.Document;

                            using (System.IO.StringWriter strout = new System.IO.StringWriter())
                            {
                                using (XmlWriter xmlwriter = XmlWriter.Create(strout, wsettings))
                                {
                                    xmlwriter.WriteStartElement("FDT", "x-schema:DTMItemListSchema.xml");
                                    xmlwriter.WriteAttributeString("fdt", "http://www.w3.org/2000/xmlns/", "x-schema:FDTDataTypesSchema.xml");
                                    xmlwriter.WriteStartElement("DtmItemList");

                                    foreach (string anItem in itemSelection)
                                    {
                                        if (instanceDataInfoList.ContainsKey(anItem))
                                        {
                                            instanceDataInfoList[anItem].AddXmlItem(xmlwriter, BOModule);
                                        }
                                        else
                                        {
                                            // var not found return error Description = dtmspecific
                                            DtmItemInfo.AddXmlError(xmlwriter, anItem, enumFDTItemErrorDescription.Type_dtmSpecific,
                                                                      "Variable id not found");
                                        }
                                    }

                                    xmlwriter.WriteEndElement();
                                    xmlwriter.WriteEndElement();
                                }

                                strIO = strout.ToString();
                            }
                        }
                        // The flag is checked only after the response is built, so a cancel issued
                        // while the job runs still suppresses the callback. A missing entry counts
                        // as cancelled, for example when a job for a duplicate invoke id has
                        // already removed it.
                        bool bCancel = false;

                        // get monitor lock on JobList and cancel flag state
                        lock (m_JobList)
                        {
                            if (m_JobList.ContainsKey(invokeId))
                            {
                                bCancel = m_JobList[invokeId];
                                m_JobList.Remove(invokeId);
                            }
                            else
                            {
                                // no entry in job list - assume canceled
                                bCancel = true;
                            }
                        }

                        // only report result if job was not canceled
                        if (!bCancel)
                        {
                            dtmIDMCallBackHandler.OnReadResponse(invokeId, strIO);
                        }

                        retval = true;
                    }
                }
            }
        }
        catch (System.Exception)
        {
        }
        return retval;
    }

    /// <summary>
    /// Queues the write for JobManager_WriteRequest. Unlike ItemListRequest and ReadRequest, a
    /// refused job only unregisters the id, and no callback reaches the host for it.
    /// </summary>
    public void WriteRequest(string invokeId, string itemList)
    {
        // get monitor lock on JobList
        lock (m_JobList)
        {
            // Insert item to handle the new job
            m_JobList[invokeId] = false;
        }

        clsAsyncJob inJob = new AsyncJob(0, "IDtmSingleDeviceDataAccess_WriteRequest", new delAsyncJobExecute(JobManager_WriteRequest), new System.Tuple<string, string>(invokeId, itemList));

        if (!(JobManager.QueueJob(inJob)))
        {
            // job could not be queued remove entry
            lock (m_JobList)
            {
                if (m_JobList.ContainsKey(invokeId))
                {
                    m_JobList.Remove(invokeId);
                }
            }

            // call event - not used -> "GUI" has to send Read to get current data
        }
    }

    /// <summary>
    /// Job body for WriteRequest. It parses, writes and reports like Write, but against
    /// DeviceDataInfoList and through OnWriteResponse. Values reach the business module while the
    /// XML is still being parsed, so by the time the cancel flag is read the writes have already
    /// taken effect.
    /// </summary>
    private bool JobManager_WriteRequest(clsAsyncJob Job, bool bSynchronous)
    {
        bool retval = false;
        try
        {
            AsyncJob filterJob = Job as AsyncJob;

            if ((filterJob != null) && (filterJob.JobData != null))
            {
                if (filterJob.JobData is System.Tuple<string, string>)
                {
                    if (this.FDTContainer is Jigfdt.Fdt100.IDtmSingleDeviceDataAccessEvents)
                    {
                        System.Tuple<string, string> params_ = filterJob.JobData as System.Tuple<string, string>;
                        string invokeId = params_.Item1;
                        string itemList = params_.Item2;
                        Jigfdt.Fdt100.IDtmSingleDeviceDataAccessEvents dtmIDMCallBackHandler = this.FDTContainer as Jigfdt.Fdt100.IDtmSingleDeviceDataAccessEvents;
                        List<System.Tuple<string, FDTDataTypeBase>> itemWriteList = new List<System.Tuple<string, FDTDataTypeBase>>();
                        Dictionary<string, DtmItemInfo> instanceDataInfoList = BOModule.DeviceDataInfoList;

                        try
                        {
                            CWGenericBase.XmlSeeker domselect = new CWGenericBase.XmlSeeker(itemList);
                            // check variants
                            foreach (XmlElement aNode in domselect.SelectNodes("//x:FDT/x:DtmItemList/x:DtmItem"))
                            {
                                if (aNode.HasAttribute("fdt:id"))
                                {
                                    string aId = aNode.Attributes["fdt:id"].Value;
                                    FDTDataTypeBase errorType = null;
                                    if (instanceDataInfoList.ContainsKey(aId))
                                    {
                                        DtmItemInfo aItem = instanceDataInfoList[aNode.Attributes["fdt:id"].Value];
                                        // Same conversion rules as in Write: only the first
                                        // Variant and its first element child count, and
                                        // NumberData is parsed as a float with the invariant
                                        // culture for FLOAT items and as Int32 otherwise.
                                        if (aItem.WriteAccess)
                                        {
                                            // try to convert element
                                            CWGenericDataType aDevItem = BOModule.GetObject(aItem.Dataset, aItem.VarId);

                                            // Variant
                                            foreach (XmlElement aChild in aNode.ChildNodes)
                                            {
                                                if (aChild.LocalName == "Variant")
                                                {
                                                    foreach (XmlElement aDataNode in aChild.ChildNodes)
                                                    {
                                                        bool ok = false;
                                                        object aWriteProp = null;
                                                        switch (aDataNode.LocalName)
                                                        {
                                                            case "StringData":
                                                                ok = true;
                                                                aWriteProp = aDataNode.Attributes["string"].Value;
                                                                break;
                                                            case "NumberData":
                                                                ok = true;
                                                                if (aDevItem.DataType == DATATYPES.FLOAT)
                                                                {
                                                                    aWriteProp = Convert.ToSingle(aDataNode.Attributes["number"].Value, System.Globalization.CultureInfo.InvariantCulture);
                                                                }
                                                                else
                                                                {
                                                                    int aNumber;
                                                                    if (Int32.TryParse(aDataNode.Attributes["number"].Value, out aNumber))
                                                                    {
                                                                        aWriteProp = aNumber;
                                                                    }
                                                                    else
                                                                    {
                                                                        errorType = new FDTDataTypeItemError(new FDTDataTypeItemErrorDescription(enumFDTItemErrorDescription.Type_dtmSpecific, "Invalid number"));
                                                                    }
                                                                }
                                                                break;
                                                            default:
                                                                ok = true;
                                                                break;
                                                        }
                                                        if (ok)
                                                        {
                                                            if (aWriteProp != null)
                                                            {
                                                                BOModule.WriteGUIValue(aItem.Dataset, aItem.VarId, aWriteProp);
                                                            }
                                                            break;
                                                        }
                                                    }
                                                    break;
                                                }
                                            }

                                        }
                                        else
                                        {
                                            // variable readonly return error Description = dtmspecific
                                            errorType = new FDTDataTypeItemError(new FDTDataTypeItemErrorDescription(enumFDTItemErrorDescription.Type_dtmSpecific, "Variable is readonly"));
                                        }
                                    }
                                    else
                                    {
                                        // var not found return error Description = dtmspecific
                                        errorType = new FDTDataTypeItemError(new FDTDataTypeItemErrorDescription(enumFDTItemErrorDescription.Type_dtmSpecific, "Variable id not found"));
                                    }
                                    // One entry per DtmItem with an fdt:id, in request order. A
                                    // float conversion exception ends the loop in the catch below and
                                    // leaves all later items out.
                                    itemWriteList.Add(new System.Tuple<string, FDTDataTypeBase>(aId, errorType));
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                        }

                        string strIO = "";
                        if (itemWriteList.Count > 0)
                        {
                            XmlWriterSettings wsettings = new XmlWriterSettings();
                            wsettings.Indent = true;
                            wsettings.ConformanceLevel = ConformanceLevel.Document;

                            using (System.IO.StringWriter strout = new System.IO.StringWriter())
                            {
                                using (XmlWriter xmlwriter = XmlWriter.Create(strout, wsettings))
                                {
                                    xmlwriter.WriteStartElement("FDT", "x-schema:DTMItemListSchema.xml");
                                    xmlwriter.WriteAttributeString("fdt", "http://www.w3.org/2000/xmlns/", "x-schema:FDTDataTypesSchema.xml");
                                    xmlwriter.WriteStartElement("DtmItemList");

                                    foreach (System.Tuple<string, FDTDataTypeBase> anItem in itemWriteList)
                                    {
                                        // A null error guarantees the id is in the dictionary, so
                                        // the current value is read back rather than echoing the
                                        // input.
                                        if (anItem.Item2 == null)
                                        {
                                            // structure is empty read current data from device
                                            instanceDataInfoList[anItem.Item1].AddXmlItem(xmlwriter, BOModule);
                                        }
                                        else
                                        {
                                            // structure contains item error use datatype for output
                                            DtmItemInfo.AddXmlFragment(xmlwriter, anItem.Item1, enumFDTQualityBits.Type_bad,
                                                                        anItem.Item2);                                        
                                        }
                                    }

                                    xmlwriter.WriteEndElement();
                                    xmlwriter.WriteEndElement();
                                }

                                strIO = strout.ToString();
                            }
                        }


                        // Cancellation here only decides whether OnWriteResponse is sent; the
                        // values written above stay written either way.
                        bool bCancel = false;

                        // get monitor lock on JobList and cancel flag state
                        lock (m_JobList)
                        {
                            if (m_JobList.ContainsKey(invokeId))
                            {
                                bCancel = m_JobList[invokeId];
                                m_JobList.Remove(invokeId);
                            }
                            else
                            {
                                // no entry in job list - assume canceled
                                bCancel = true;
                            }
                        }

                        // only report result if job was not canceled
                        if (!bCancel)
                        {
                            dtmIDMCallBackHandler.OnWriteResponse(invokeId, strIO);
                        }

                        retval = true;
                    }
                }
            }
        }
        catch (System.Exception)
        {
        }
        return retval;
    }

#endregion

#region"IDtmParameter implementation"
    /// <summary>
    /// Passes the parameter document to the business module first and then to the base. If the
    /// module throws, the base is not called and false is returned; otherwise the base result is
    /// what the caller gets.
    /// </summary>
    protected override Boolean HandleIDtmParameter_SetParameters(String parameterPath, String FdtXmlDocument)
    {
        bool ret = false;
        try
        {
            Tracer.TraceIn();
            BOModule.SetParameters(parameterPath, FdtXmlDocument);
            ret = base.HandleIDtmParameter_SetParameters(parameterPath, FdtXmlDocument);
            Tracer.TraceOut();
        }
        catch(System.Exception ex)
        {
            Tracer.Exception(TRACE_MODULE.APPTASK, ex);
        }
        return ret;
    }
#endregion

}// End of DeviceDTM
}
