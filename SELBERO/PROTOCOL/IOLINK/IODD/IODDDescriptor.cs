/*
 * Parses an IODD file once, in the constructor, into variables, standard variable references and
 * datatypes. It also loads standard variable definitions from a fixed-name file in the same folder
 * when that file exists. GetValueRange resolves the datatype behind an index and subindex,
 * descending into a record item when needed. It turns value ranges and single values into decimal
 * ranges cached per index and subindex. SetDefaultValue finds the variable and passes its default
 * text to a data item, falling back to the standard definitions. Load errors are caught and kept
 * in LoadException rather than thrown.
 */
namespace SELBERO.PROTOCOL.IOLINK.IODD
{
    using System;
    using System.Collections.Generic;
    using SELBERO.DTM;
    using SELBERO.DTM.General;
    using SELBERO.DTM.DataItems;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    public class IODDDescriptor
    {
        /// <summary>
        /// Construction does not throw for a bad or missing file; callers check LoadException
        /// instead.
        /// </summary>
        public IODDDescriptor(string filename)
        {
            Filename = filename;
            LoadIODD();
        }

        public string Filename {get; set;}
        public Exception LoadException { get; set; }

        public List<IODDDatatype> DatatypeList { get; set; }
        public List<IODDVariable> VariableList { get; set; }
        public List<IODDVariable> StandardVariableList { get; set; }
        public List<IODDStdVariableRef> StdVariableRefList { get; set; }

        /// <summary>
        /// VariableList is set to an empty list first, so it can be iterated even if a later step
        /// fails. Lists assigned after the failing step stay null on a fresh instance.
        /// </summary>
        private Exception LoadIODD()
        {
            Exception loadexception = null;

            try
            {
                VariableList = new List<IODDVariable>();
                XmlFdtDocument xmldoc = new XmlFdtDocument();
                xmldoc.LoadXml(File.ReadAllText(Filename));
                // DeserializeList builds or reuses a serializer from the first node's name and
                // namespace, and returns an empty list when no node matches.
                VariableList = xmldoc.SelectNodes("//x:IODevice/x:ProfileBody/x:DeviceFunction/x:VariableCollection/x:Variable").DeserializeList<IODDVariable>();
                StdVariableRefList = xmldoc.SelectNodes("//x:IODevice/x:ProfileBody/x:DeviceFunction/x:VariableCollection/x:StdVariableRef").DeserializeList<IODDStdVariableRef>();
                XmlNodeList datatypenodes = xmldoc.SelectNodes("//x:IODevice/x:ProfileBody/x:DeviceFunction/x:DatatypeCollection/x:Datatype");
                // Each node is deserialized as the abstract base, and its xsi:type decides the
                // concrete subtype. The XmlSerializer throws for a type it does not know, and that
                // error ends up in LoadException.
                DatatypeList = datatypenodes.DeserializeList<IODDDatatype>();

                // If this file is missing, StandardVariableList stays null and SetDefaultValue
                // skips the fallback search.
                string stdvariablefilename = Path.Combine(Path.GetDirectoryName(Filename), "IODD-StandardDefinitions1.1.xml");
                if (File.Exists(stdvariablefilename))
                {
                    // The same document object is reused, so the IODD content is replaced by the
                    // standard definitions.
                    xmldoc.LoadXml(File.ReadAllText(stdvariablefilename));
                    StandardVariableList = xmldoc.SelectNodes("//x:IODDStandardDefinitions/x:VariableCollection/x:Variable").DeserializeList<IODDVariable>();

                }
            }
            catch (Exception e)
            {
                loadexception = e;
            }

            LoadException = loadexception;

            return loadexception;
        }

        /// <summary>
        /// Linear search returning the first datatype with the id, or null when none matches;
        /// DatatypeList must already be set.
        /// </summary>
        private IODDDatatype GetDataTypeItem(string id)
        {
            IODDDatatype dataitem = null;

            foreach (IODDDatatype item in DatatypeList)
            {
                if (item.Id == id)
                {
                    dataitem = item;
                    break;
                }
            }

            return dataitem;
        }


        /// <summary>
        /// Looks up the datatype named by the first variable with this index. Returns null when no
        /// variable has the index, the variable has no reference, or the id is not in DatatypeList.
        /// </summary>
        private IODDDatatype GetDataTypeItem(int index, int subindex)
        {
            IODDDatatype dataitem = null;
            
            foreach (IODDVariable variable in VariableList)
            {
                if (variable.Index == index)
                {
                    IODDDatatypeRef dataitemref = variable.DatatypeRef;
                    if (variable.RecordItemInfoList != null && variable.RecordItemInfoList.Count > 0)
                    {
                        foreach (IODDRecordItemInfo recorditem in variable.RecordItemInfoList)
                        {
                            if (recorditem.SubIndex == subindex)
                            {
                                dataitemref = variable.DatatypeRef;
                                break;
                            }
                        }
                    }
                    else
                        dataitemref = variable.DatatypeRef;

                    if (dataitemref != null)
                    {
                        foreach (IODDDatatype item in DatatypeList)
                        {
                            if (item.Id == dataitemref.Id)
                            {
                                dataitem = item;
                                break;
                            }
                        }
                    }

                    // Stops at the first variable with this index whether or not a datatype was
                    // found.
                    break;
                }
            }

            return dataitem;
        }

        /// <summary>
        /// Ranges computed so far, keyed by "index_subindex" and never cleared. The dictionary is
        /// also the lock object for GetValueRange.
        /// </summary>
        Dictionary<string, List<IODDValueRange>> m_ValueRangeList = new Dictionary<string, List<IODDValueRange>>();
        public List<IODDValueRange> GetValueRange(int index, int subindex)
        {
            List<IODDValueRange> valuerange = null;
            // Subindex 0 is treated as 1, so a whole-variable request shares a cache entry with
            // subindex 1; for example, (40, 0) uses key "40_1".
            if (subindex == 0)
                subindex = 1;

            lock (m_ValueRangeList)
            {
                string id = index.ToString() + "_" + subindex.ToString();
                if (m_ValueRangeList.ContainsKey(id))
                    valuerange = m_ValueRangeList[id];

                // A lookup that finds nothing still stores an empty list, so repeated calls for an
                // unknown index do not search again.
                if (valuerange == null)
                {
                    IODDDatatype dataitem = GetDataTypeItem(index, subindex);
                    valuerange = new List<IODDValueRange>();
                    if (dataitem != null)
                    {
                        // For a record, the item with the requested subindex replaces the record
                        // with that item's own datatype. If no item matches, or the item has no
                        // reference, dataitem stays the record and no ranges are added. If the
                        // referenced id is unknown, dataitem becomes null and again no ranges are
                        // added.
                        if (dataitem is IODDDatatypeRecordT)
                        {
                            List<IODDRecordItem> recorditemlist = ((IODDDatatypeRecordT)dataitem).RecordItemList;
                            if (recorditemlist != null)
                            {
                                foreach (IODDRecordItem recorditem in recorditemlist)
                                {
                                    if (recorditem.SubIndex == subindex)
                                    {
                                        if (recorditem.DatatypeRef != null)
                                            dataitem = GetDataTypeItem(recorditem.DatatypeRef.Id);
                                        break;
                                    }
                                }
                            }
                        }

                        // A ValueRange becomes the first entry, then each SingleValue adds an
                        // entry with equal bounds. For example, range -10..10 with single values
                        // 99 and 100 gives [-10..10], [99..99], [100..100].
                        if (dataitem is IODDDatatypeIntegerT)
                        {
                            IODDDatatypeIntegerT dataitemint = (IODDDatatypeIntegerT)dataitem;
                            IODDValueRangeInteger valuerangeitem = dataitemint.ValueRange;
                            if (valuerangeitem != null)
                            {
                                IODDValueRange valueitem = new IODDValueRange(valuerangeitem.LowerValue, valuerangeitem.UpperValue);
                                valuerange.Add(valueitem);
                            }
                            List<IODDSingleValueInt> valuelist = dataitemint.SingleValueList;
                            if (valuelist != null && valuelist.Count > 0)
                            {
                                foreach (IODDSingleValueInt i in valuelist)
                                {
                                    IODDValueRange valueitem = new IODDValueRange(i.Value, i.Value);
                                    valuerange.Add(valueitem);
                                }
                            }
                        }
                        else if (dataitem is IODDDatatypeUIntegerT)
                        {
                            // Same construction for unsigned values; decimal holds every uint
                            // exactly.
                            IODDDatatypeUIntegerT dataitemint = (IODDDatatypeUIntegerT)dataitem;
                            IODDValueRangeUInteger valuerangeitem = dataitemint.ValueRange;
                            if (valuerangeitem != null)
                            {
                                IODDValueRange valueitem = new IODDValueRange(valuerangeitem.LowerValue, valuerangeitem.UpperValue);
                                valuerange.Add(valueitem);
                            }
                            List<IODDSingleValueUInt> valuelist = dataitemint.SingleValueList;
                            if (valuelist != null && valuelist.Count > 0)
                            {
                                foreach (IODDSingleValueUInt i in valuelist)
                                {
                                    IODDValueRange valueitem = new IODDValueRange(i.Value, i.Value);
                                    valuerange.Add(valueitem);
                                }
                            }
                        }
                    }

                    m_ValueRangeList[id] = valuerange;
                }
            }

            return valuerange;
        }

        /// <summary>
        /// Searches the IODD's own variables first and stops at the first that sets a default. Only
        /// if none does are the standard definitions searched, where the IODD's StdVariableRef
        /// entries can supply the default. Returns whether the data item received a value.
        /// </summary>
        public bool SetDefaultValue(int index, int subindex, DataItem dataitem)
        {
            bool ret = false;

            foreach (IODDVariable variable in VariableList)
            {
                if (SetDefaultValue(index, subindex, dataitem, variable))
                {
                    ret = true;
                    break;
                }
            }

            if (!ret && StandardVariableList != null)
            {
                foreach (IODDVariable variable in StandardVariableList)
                {
                    if (SetDefaultValue(index, subindex, dataitem, variable, StdVariableRefList))
                    {
                        ret = true;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Acts only when the variable's index matches. A StdVariableRef with the same id and a
        /// non-empty default takes precedence. Otherwise a variable with RecordItemInfo entries
        /// uses the entry for the requested subindex, and a variable without them uses its own
        /// defaultValue. An empty default leaves the data item untouched and returns false.
        /// </summary>
        private bool SetDefaultValue(int index, int subindex, DataItem dataitem, IODDVariable variable, List<IODDStdVariableRef> stdvarreflist = null)
        {
            bool ret = false;

            if (variable.Index == index)
            {
                if (stdvarreflist != null)
                {
                    // The loop continues after a match, so if several references share the id,
                    // each non-empty default is applied in turn and the last one remains.
                    foreach (IODDStdVariableRef variableref in stdvarreflist)
                    {
                        if (variableref.Id == variable.Id && !string.IsNullOrEmpty(variableref.DefaultValue))
                        {
                            dataitem.SetDefaultValue(variableref.DefaultValue);
                            ret = true;
                        }
                    }
                }

                if (!ret)
                {
                    // Subindex 0 finds an entry only if one is declared with subindex 0; otherwise
                    // a record variable gets no default.
                    if (variable.RecordItemInfoList != null && variable.RecordItemInfoList.Count > 0)
                    {
                        foreach (IODDRecordItemInfo recorditem in variable.RecordItemInfoList)
                        {
                            if (recorditem.SubIndex == subindex)
                            {
                                if (!string.IsNullOrEmpty(recorditem.DefaultValue))
                                {
                                    dataitem.SetDefaultValue(recorditem.DefaultValue);
                                    ret = true;
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(variable.DefaultValue))
                        {
                            dataitem.SetDefaultValue(variable.DefaultValue);
                            ret = true;
                        }
                    }
                }
            }

            return ret;
        }

        
    }
}
