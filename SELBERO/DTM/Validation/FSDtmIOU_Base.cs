/*
 * Provides four groups of helpers. The first are validation rules built from XML elements: one
 * checks a number against one or more intervals and pulls it back into range, the other checks a
 * value against a fixed list of strings. The second writes FDT data-item metadata and values as
 * XML. The third is a tree of print nodes that builds an FDT documentation document by joining the
 * XML fragments of its children. The last are general helpers: a base class that holds a tracer, a
 * job with a data payload, generic event args, and storing or restoring form size and position in
 * the current user's registry.
 */
#pragma warning disable 108
#pragma warning disable 114
namespace SELBERO.DTM.Validation
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using System.Xml;
	using BusinessObject = SELBERO.DTM.BusinessObject;
	using DataItems = SELBERO.DTM.DataItems;
	using General = SELBERO.DTM.General;

        /// <summary>
        /// Numeric range rule. The constructor reads RANGEENTRY children into entries. Validate
        /// turns them into parallel lists of interval bounds, accepts the value if it lies in any
        /// interval, and otherwise replaces it with the overall maximum or minimum. GetMessage
        /// reports the first interval.
        /// </summary>
        [ComVisible(false)]
        internal class ValidationRuleRange : global::SELBERO.DTM.Validation.ValidationRule
        {
            /// <summary>
            /// Used as the starting value of the running minimum, and as the lower bound when an
            /// entry supplies fewer minima than maxima.
            /// </summary>
            private const int CMAXVALUE = 10000000;
            /// <summary>
            /// Holds the entries parsed from XML. Validate sets it to null once no entry needs a
            /// variable lookup, and later calls then reuse the bound lists from that run.
            /// </summary>
            private List<ValidationRuleRangeValue> m_RangeValueList;
            /// <summary>
            /// Lowest and highest bound over all intervals of the last rebuild. Validate clamps to
            /// these when a value fits no interval.
            /// </summary>
            private double m_MinValue = 10000000;
            private double m_MaxValue = 0;
            /// <summary>
            /// Parallel lists: index i of each list gives the lower and upper bound of one closed
            /// interval.
            /// </summary>
            private ArrayList m_MinList = new ArrayList();
            private ArrayList m_MaxList = new ArrayList();
            /// <summary>
            /// m_Format formats the bounds in messages. m_ResultFormat is only set when the XML has
            /// a Format attribute, and only then are bounds and accepted values rounded through it.
            /// </summary>
            private string m_Format = "0.0##";
            private string m_ResultFormat = "";
            private double m_Factor = 1.0;
            /// <summary>
            /// Optional gate: the rule applies only while this item's value, as a string, equals
            /// m_RangeValidVariableValue.
            /// </summary>
            private DataItems.DataItem m_RangeValidItem = null;
            private string m_RangeValidVariableValue = "";
            private BusinessObject.BaseBo m_Bo = null;
            private string m_ParameterName = "";

            public ValidationRuleRange(global::CWGenericBase.CWBaseDTM dtm, global::SELBERO.DTM.Validation.ValidationParameter parameter, global::System.Xml.XmlElement baseelement):
                        base(baseelement)
            {
               // The business object is kept because Validate needs it to resolve MinVariable and
               // MaxVariable names at validation time.
               m_Bo = (BusinessObject.BaseBo)dtm.BOModule;
               m_ParameterName = parameter.Name;
               if (baseelement.HasAttribute("Format"))
                  {
                     m_Format = baseelement.GetAttribute("Format");
                     m_ResultFormat = m_Format;
                  }
               if (baseelement.HasAttribute("ScaleFactor"))
                  {
                     m_Factor = General.ToolFunctions.ToUltraFloat(baseelement.GetAttribute("ScaleFactor"));
                  }
               // Both attributes must be present, otherwise the gate stays null and the rule
               // always applies.
               if (baseelement.HasAttribute("RangeValidVariable")&&
                        baseelement.HasAttribute("RangeValidVariableValue"))
                  {
                     m_RangeValidItem = ((BusinessObject.BaseBo)dtm.BOModule).GetDataItem(baseelement.GetAttribute("RangeValidVariable"));
                     m_RangeValidVariableValue = baseelement.GetAttribute("RangeValidVariableValue");
                  }
               m_RangeValueList = new List<ValidationRuleRangeValue>();
               // Only RANGEENTRY children count. An entry is kept if it has a Min or Max number or
               // a non-empty MinVariable or MaxVariable name; all others are dropped.
               foreach (XmlElement entry in baseelement.SelectNodes("*"))
                  {
                     if ((entry.Name == "RANGEENTRY"))
                        {
                           double? min = default(double?);
                           double? max = default(double?);
                           string varMin = "";
                           string varMax = "";
                           if (entry.HasAttribute("Min"))
                              min = General.ToolFunctions.ToUltraDouble(entry.GetAttribute("Min"));
                           if (entry.HasAttribute("Max"))
                              max = General.ToolFunctions.ToUltraDouble(entry.GetAttribute("Max"));
                           if (entry.HasAttribute("MinVariable"))
                              varMin = entry.GetAttribute("MinVariable");
                           if (entry.HasAttribute("MaxVariable"))
                              varMax = entry.GetAttribute("MaxVariable");
                           if ((min.HasValue||max.HasValue)||((varMin!=null&&varMin!="")||
                                    (varMax!=null&&varMax!="")))
                              m_RangeValueList.Add(new ValidationRuleRangeValue(min, varMin, max, varMax));
                        }
                  }
            }

            /// <summary>
            /// Clears both bound lists when disposing, then always drops them and returns true.
            /// </summary>
            protected override bool Dispose(bool disposing)
            {
               if (disposing)
                  {
                     m_MinList.Clear();
                     m_MaxList.Clear();
                  }
               m_MinList = null;
               m_MaxList = null;
               return true;
            }

            /// <summary>
            /// Returns true if datavalue is accepted, or if the gate item says the rule does not
            /// apply. When the value is rejected, datavalue is replaced by a clamped bound. When it
            /// is accepted and a result format exists, datavalue becomes a formatted string.
            /// </summary>
            public override bool Validate(ref object datavalue, Hashtable addvars)
            {
                bool result = false;
                // A non-matching gate value accepts the input without touching datavalue or the
                // bound lists.
                if (((m_RangeValidItem!=null)&&(m_RangeValidItem.ValueObject.ToString()!=m_RangeValidVariableValue)))
                    result = true;
                else
                {
                    // The bound lists are rebuilt only while entries remain. After a static-only
                    // rebuild the list is null, so this block is skipped and the previous bounds
                    // stay in use.
                    if (((m_RangeValueList!=null)&&(m_RangeValueList.Count>0)))
                    {
                        bool somedynamic = false;
                        // Resets the aggregates so that bounds from an earlier call cannot widen
                        // the new range.
                        m_MinValue = CMAXVALUE;
                        m_MaxValue = 0;
                        m_MinList.Clear();
                        m_MaxList.Clear();
                        foreach (ValidationRuleRangeValue rangeentry in m_RangeValueList)
                        {
                            List<object> vmin = null;
                            List<object> vmax = null;
                            // A variable name takes priority over a literal Min.
                            // GetValidationValue returns a list, so one entry can yield several
                            // intervals.
                            if (((rangeentry.VarMin!=null)&&(rangeentry.VarMin!="")))
                            {
                                vmin = m_Bo.GetValidationValue(m_ParameterName, rangeentry.VarMin);
                                somedynamic = true;
                            }
                            else if (rangeentry.Min.HasValue)
                            {
                                vmin = new List<object>();
                                vmin.Add(rangeentry.Min);
                            }
                            else
                                vmin = new List<object>();
                            if (((rangeentry.VarMax!=null)&&(rangeentry.VarMax!="")))
                            {
                                vmax = m_Bo.GetValidationValue(m_ParameterName, rangeentry.VarMax);
                                somedynamic = true;
                            }
                            else if (rangeentry.Max.HasValue)
                            {
                                vmax = new List<object>();
                                vmax.Add(rangeentry.Max);
                            }
                            else
                                vmax = new List<object>();
                            // Pairs minima and maxima by index, using the longer list's length.
                            // For example, vmin=[1,2] and vmax=[10] give [1,10] at i=0. At i=1 the
                            // max defaults to 0, so min 2 becomes 0 and the interval is [0,0].
                            for (int i = 0; (i < Math.Max(vmin.Count, vmax.Count)); i = (i + 1))
                            {
                                double min = CMAXVALUE;
                                double max = 0;
                                if ((i<vmin.Count))
                                    min = Convert.ToDouble(vmin[i]);
                                if ((i<vmax.Count))
                                    max = Convert.ToDouble(vmax[i]);
                                // Forces min <= max by lowering min. With only Max=50, min starts
                                // at 10000000 and becomes 50, giving [50,50]. With only Min=5, max
                                // is 0, so the interval is [0,0].
                                if ((min>max))
                                    min = max;
                                // Scaling happens after ordering: with ScaleFactor 0.1, [10,200]
                                // becomes [1,20].
                                min = (min * m_Factor);
                                max = (max * m_Factor);
                                // Rounds each bound by formatting and parsing it back. With
                                // "0.0##", 1.23456 becomes "1.235" and then 1.235. Both directions
                                // use the current culture, so the separator matches.
                                if (((m_ResultFormat!=null)&&(m_ResultFormat!="")))
                                {
                                    min = Convert.ToDouble(min.ToString(m_ResultFormat));
                                    max = Convert.ToDouble(max.ToString(m_ResultFormat));
                                }
                                if ((m_MinValue>min))
                                    m_MinValue = min;
                                if ((m_MaxValue<max))
                                    m_MaxValue = max;
                                m_MinList.Add(min);
                                m_MaxList.Add(max);
                            }
                        }
                        // With only literal bounds, the result cannot change between calls, so the
                        // entries are dropped and the lists built here are reused from now on.
                        if ((somedynamic==false))
                            m_RangeValueList = null;
                    }
                    // If the converted value is zero, datavalue is replaced by the integer 0,
                    // whatever its original form was.
                    double d = General.ToolFunctions.ToDouble(datavalue);
                    if ((d==0))
                        datavalue = 0;
                    // Bounds are inclusive and the first matching interval ends the search. If the
                    // lists are empty, nothing matches and the value is clamped.
                    for (int i = 0; (i < m_MaxList.Count); i = (i + 1))
                    {
                        double compmin = ((double)(m_MinList[i]));
                        double compmax = ((double)(m_MaxList[i]));
                        if (((d>=compmin)&&(d<=compmax)))
                        {
                            result = true;
                            break;
                        }
                    }
                    // A value above the overall maximum gets that maximum. Any other miss gets the
                    // overall minimum, including values in a gap between intervals. For example,
                    // with [1,5] and [10,20], 7 becomes 1.
                    if ((result==false))
                    {
                        if ((d>m_MaxValue))
                            datavalue = m_MaxValue;
                        else
                            datavalue = m_MinValue;
                    }
                    else if (((m_ResultFormat!=null)&&(m_ResultFormat!="")))
                        datavalue = d.ToString(m_ResultFormat);
                }
                return result;
            }

            /// <summary>
            /// Builds text only when MessageId is set. The label arguments are joined with '|' in
            /// this order: old value, variable label, first interval's min, first interval's max.
            /// Before any interval exists, both bounds print as 0.
            /// </summary>
            public override string GetMessage(global::CWGenericBase.CWBaseDTM dtm, SELBERO.DTM.Validation.ValidationParameter parameter, object oldvalue, object newvalue)
            {
                string retValue = "";
                if ((MessageId!=""))
                {
                    double m = 0;
                    double n = 0;
                    if ((m_MaxList.Count>0))
                    {
                        m = ((double)(m_MinList[0]));
                        n = ((double)(m_MaxList[0]));
                    }
                    retValue = General.ToolFunctions.GetLabel(dtm.Resource, "GLOBAL", MessageId, MessageId, oldvalue.ToString()+"|"+GetVariableLabel(dtm, parameter)+"|"+m.ToString(m_Format)+"|"+n.ToString(m_Format), false);
                }
                return retValue;
            }

            /// <summary>
            /// Overall minimum from the last rebuild. It reads 10000000 until Validate has built at
            /// least one interval.
            /// </summary>
            public double MinValue
            {
                get
                {
                    return m_MinValue;
                }
            }
        }

	    /// <summary>
	    /// Accepts a value only if its string form exactly equals one of the ITEMENTRY Item values.
	    /// An ITEMENTRY without an Item attribute adds an empty string, which makes an empty value
	    /// acceptable.
	    /// </summary>
	    [ComVisible(false)]
	    internal class ValidationRuleStringList : global::SELBERO.DTM.Validation.ValidationRule
            {
	        private ArrayList m_List = new ArrayList();

	        public ValidationRuleStringList(global::System.Xml.XmlElement baseelement):
                            base(baseelement)
	        {
			string item = "";
			foreach (XmlElement entry in baseelement.SelectNodes("*"))
			{
				if ((entry.Name == "ITEMENTRY"))
				{					
					// Reset for each entry so that a missing Item attribute gives "" and does not
					// repeat the previous item.
					item = "";
					if (entry.HasAttribute("Item"))
						item = entry.GetAttribute("Item");
					m_List.Add(item);
				}
			}
	        }

	        protected override bool Dispose(bool disposing)
	        {
	            if (disposing)
	            {
	                m_List.Clear();
	            }
	           
	            m_List = null;
	            return true;
	        }
	            
	        /// <summary>
	        /// The comparison is exact string equality. An empty list accepts nothing.
	        /// </summary>
	        public override bool Validate(ref object datavalue, Hashtable addvars)
	        {
	            bool retValue = false;
	            for (int i = 0; (i < m_List.Count); i = (i + 1))
	            {
	                if ((datavalue.ToString()==((string)(m_List[i]))))
	                {
	                    retValue = true;
	                    break;
	                }
	            }
	            return retValue;
	        }
	    }
}
namespace SELBERO.DTM.SingleDataAccess
{
	using System;
	using System.Xml;
	using CwDefinitions = CWBaseDefinitions;
	using SELBERO.DTM.BusinessObject;

		/// <summary>
		/// Describes one data item by dataset and variable id. It writes the item's metadata
		/// (AddXmlInfo) or its current value (AddXmlItem) as FDT XML elements.
		/// </summary>
		public class DtmItemInfo
			
		{
			private int m_VarId;
			
			private string m_Id;
			
			private string m_Name;
			
			private CwDefinitions.DATASET m_Dataset;
			
			private Data.enumFDTDataType m_DataType;
			
			private Data.enumFDTItemType m_ItemType;
			
			private string m_Label;
			
			/// <summary>
			/// Items are readable and not writable unless a caller changes these. AddXmlItem writes
			/// an error instead of a value when ReadAccess is false.
			/// </summary>
			private bool m_ReadAccess = true;
			
			private bool m_WriteAccess;
			
			private Data.enumFDTItemKind m_ItemKind = Data.enumFDTItemKind.Type_others;
			
			private string m_ApplicationDomain;
			
			private string m_SemanticId;
			
			/// <summary>
			/// The XML id is the decimal text of varid, so 42 is written as "42".
			/// </summary>
			public DtmItemInfo(int varid, CwDefinitions.DATASET dataset, string name, Data.enumFDTDataType datatype, Data.enumFDTItemType itemtype, string label = null, string semanticid = null, string applicationdomain = null)
				
			{
				m_VarId = varid;
				Dataset = dataset;
				m_Id = varid.ToString();
				m_Name = name;
				DataType = datatype;
				m_ItemType = itemtype;
				m_Label = label;
				m_SemanticId = semanticid;
				m_ApplicationDomain = applicationdomain;
			}
			
			public CwDefinitions.DATASET Dataset
			{
				get { return m_Dataset; }
			
				private set { m_Dataset = value; }
			}
			
			public Data.enumFDTDataType DataType
			{
				get { return m_DataType; }
			
				private set { m_DataType = value; }
			}
			
			public Data.enumFDTItemKind ItemKind
			{
				get { return m_ItemKind; }
				set { m_ItemKind = value; }
			}
			
			public int VarId
			{
				get { return m_VarId; }
			}
			
			public bool ReadAccess
			{
				get { return m_ReadAccess; }
				set { m_ReadAccess = value; }
			}
			
			public bool WriteAccess
			{
				get { return m_WriteAccess; }
				set { m_WriteAccess = value; }
			}
			
			/// <summary>
			/// Writes one DtmItem: a local time stamp without zone, the quality name with the
			/// "Type_" prefix removed (Type_good becomes "good"), and then the payload's own
			/// fragment nested inside.
			/// </summary>
			public static void AddXmlFragment(XmlWriter xw, string id, Data.enumFDTQualityBits quality, Data.FDTDataTypeBase dataitem)
			{
				xw.WriteStartElement("DtmItem");
				// This overload puts the attribute in the FDT data types namespace, and the writer
				// chooses the prefix. qualityBits, written below, has no namespace.
				xw.WriteAttributeString("id", "x-schema:FDTDataTypesSchema.xml", id);
				xw.WriteStartElement("TimeStamp");
				xw.WriteAttributeString("time", "x-schema:FDTDataTypesSchema.xml", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"));
				xw.WriteEndElement();
				xw.WriteStartElement("Quality");
				xw.WriteAttributeString("qualityBits", quality.ToString().Substring(Data.FDTDataTypeBase.CTYPE_PREFIX.Length));
				xw.WriteEndElement();
				dataitem.AddXmlFragment(xw);
				xw.WriteEndElement();
			}
			
			/// <summary>
			/// Produces a bad-quality DtmItem whose payload is ItemError wrapping an
			/// ItemErrorDescription with the given code and optional text.
			/// </summary>
			public static void AddXmlError(XmlWriter xw, string id, Data.enumFDTItemErrorDescription errordesc, string description = null)
			{
				DtmItemInfo.AddXmlFragment(xw, id, Data.enumFDTQualityBits.Type_bad, new Data.FDTDataTypeItemError(new Data.FDTDataTypeItemErrorDescription(errordesc, description)));
			}
			
			/// <summary>
			/// Writes the metadata element. The label is written only when non-empty, and
			/// SemanticInformation only when both the domain and the semantic id are non-empty.
			/// ItemKind is always written.
			/// </summary>
			public void AddXmlInfo(XmlWriter xw)
			{
				xw.WriteStartElement("DtmItemInfo");
				xw.WriteAttributeString("id", "x-schema:FDTDataTypesSchema.xml", m_Id);
				xw.WriteAttributeString("name", "x-schema:FDTDataTypesSchema.xml", m_Name);
				xw.WriteAttributeString("dataType", "x-schema:FDTDataTypesSchema.xml", DataType.ToString().Substring(Data.FDTDataTypeBase.CTYPE_PREFIX.Length));
				xw.WriteAttributeString("itemType", m_ItemType.ToString().Substring(Data.FDTDataTypeBase.CTYPE_PREFIX.Length));
				xw.WriteAttributeString("readAccess", "x-schema:FDTDataTypesSchema.xml", m_ReadAccess ? "1" : "0");
				xw.WriteAttributeString("writeAccess", "x-schema:FDTDataTypesSchema.xml", m_WriteAccess ? "1" : "0");
				if (!String.IsNullOrEmpty(m_Label))
				{
					xw.WriteAttributeString("label", m_Label);
				}
				if ((!String.IsNullOrEmpty(m_ApplicationDomain) && !String.IsNullOrEmpty(m_SemanticId)))
				{
					xw.WriteStartElement("SemanticInformation", "x-schema:FDTDataTypesSchema.xml");
					xw.WriteAttributeString("applicationDomain", m_ApplicationDomain);
					xw.WriteAttributeString("semanticId", m_SemanticId);
					xw.WriteEndElement();
				}
				xw.WriteStartElement("ItemKind");
				xw.WriteAttributeString("itemKind", m_ItemKind.ToString().Substring(Data.FDTDataTypeBase.CTYPE_PREFIX.Length));
				xw.WriteEndElement();
				xw.WriteEndElement();
			}
			
			/// <summary>
			/// Reads the live object from the business object by Dataset and VarId and writes it as
			/// a good-quality Variant. Without read access, it writes a dtmSpecific error instead.
			/// </summary>
			public void AddXmlItem(XmlWriter xw, BaseBo bo)
			{
				if (ReadAccess)
				{
					CWGenericBase.CWGenericDataType dataobj = ((CWGenericBase.CWBaseBusinessObject)bo).GetObject(Dataset, m_VarId);
					AddXmlFragment(xw, m_Id, Data.enumFDTQualityBits.Type_good, new Data.FDTDataTypeVariant(this, dataobj));
				}
				else
				{
					AddXmlError(xw, m_Id, Data.enumFDTItemErrorDescription.Type_dtmSpecific, "No read access");
				}
			}
		}
}
namespace SELBERO.DTM.SingleDataAccess.Data
{
	using System;
	using System.Globalization;
	using System.Xml;
	using CwDefinitions = CWBaseDefinitions;

		/// <summary>
		/// Error detail element. The descriptor attribute is skipped only for null, so an empty
		/// string is still written.
		/// </summary>
		public class FDTDataTypeItemErrorDescription : FDTDataTypeBase
			
		{		
			public FDTDataTypeItemErrorDescription(enumFDTItemErrorDescription itemerrordescription, string descriptor = null)
				
			{
				ItemErrorDescription = itemerrordescription;
		
				Descriptor = descriptor;
			}
			
			public enumFDTItemErrorDescription ItemErrorDescription { get; private set; }
			
			public string Descriptor { get; private set; }
			
			public override void AddXmlFragment(XmlWriter xw)
			{
				xw.WriteStartElement("ItemErrorDescription");
				xw.WriteAttributeString("itemErrorDescription", ItemErrorDescription.ToString().Substring(CTYPE_PREFIX.Length));
				if ((Descriptor != null))
				{
					xw.WriteAttributeString("descriptor", CNS_DATATYPES, Descriptor);
				}
				xw.WriteEndElement();
			}
		}
		
		/// <summary>
		/// Wraps exactly one child fragment in an ItemError element.
		/// </summary>
		public class FDTDataTypeItemError : FDTDataTypeBase
			
		{
			public FDTDataTypeItemError(FDTDataTypeBase childitem)
				
			{
				ChildItem = childitem;
			}
			
			public FDTDataTypeBase ChildItem { get; private set; }

            public override void AddXmlFragment(XmlWriter xw)
			{
				xw.WriteStartElement("ItemError");
				ChildItem.AddXmlFragment(xw);
				xw.WriteEndElement();
			}
		}
		
		/// <summary>
		/// Base for XML payload fragments. Enum names carry CTYPE_PREFIX, which every writer strips
		/// before output. CNS_DATATYPES is the namespace used for qualified attributes and
		/// elements.
		/// </summary>
		public abstract class FDTDataTypeBase
			
		{
			public const string CTYPE_PREFIX = "Type_";
			
			public const string CNS_DATATYPES = "x-schema:FDTDataTypesSchema.xml";
			
			public abstract void AddXmlFragment(XmlWriter xw);
			
			protected FDTDataTypeBase()
				
			{
			}
		}
		
		/// <summary>
		/// Writes a value as a Variant. The dataType attribute comes from the item's declared type,
		/// but the child element depends on the live object's DataType: integer kinds use
		/// NumberData from Int, double uses NumberData from Float, and anything else uses
		/// StringData from Value.
		/// </summary>
		public class FDTDataTypeVariant : FDTDataTypeBase
			
		{
			public FDTDataTypeVariant(DtmItemInfo iteminfo, CWGenericBase.CWGenericDataType dataobject)
				
			{
				ItemInfo = iteminfo;
				DataObject = dataobject;
			}
			
			public DtmItemInfo ItemInfo { get; private set; }
			
			public CWGenericBase.CWGenericDataType DataObject { get; private set; }

            public override void AddXmlFragment(XmlWriter xw)
			{
				xw.WriteStartElement("Variant", CNS_DATATYPES);
				xw.WriteAttributeString("dataType", ItemInfo.DataType.ToString().Substring(CTYPE_PREFIX.Length));
				switch (DataObject.DataType)
				{
					case CwDefinitions.DATATYPES.CONST_C_married_coded:
					case CwDefinitions.DATATYPES.CONST_C_unsigned_int:
					case CwDefinitions.DATATYPES.CONST_C_integer:
					case CwDefinitions.DATATYPES.CONST_C_signed_int:
						xw.WriteStartElement("NumberData", CNS_DATATYPES);
						xw.WriteAttributeString("number", DataObject.Int.ToString());
						xw.WriteEndElement();
						break;
					case CwDefinitions.DATATYPES.CONST_C_double:
						xw.WriteStartElement("NumberData", CNS_DATATYPES);
						// Invariant culture keeps a dot as the decimal separator whatever the
						// system locale is.
						xw.WriteAttributeString("number", DataObject.Float.ToString(CultureInfo.InvariantCulture));
						xw.WriteEndElement();
						break;
					default:
						xw.WriteStartElement("StringData", CNS_DATATYPES);
						xw.WriteAttributeString("string", DataObject.Value.ToString());
						xw.WriteEndElement();
						break;
				}
				xw.WriteEndElement();
			}
		}
}
namespace SELBERO.DTM.Printing
{
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
    using CwDefinitions = CWBaseDefinitions;
	using GenericBase = CWGenericBase;

		/// <summary>
		/// Node of the print tree. The label id defaults to the variable id, and the dataset
		/// defaults to DATASET_1 unless the dataset constructor is used.
		/// </summary>
		[ComVisible(false)]
		public abstract class PrintBase : global::SELBERO.DTM.General.BaseClass
		{
            private CwDefinitions.DATASET m_Dataset = CwDefinitions.DATASET.DATASET_1;
            private enumPrintNodeType m_PrintNodeType;
			private string m_VariableId = "";
			private string m_LabelVariableId = "";
			private bool m_UseHandlingForValidity = false;
            
            internal PrintBase(GenericBase.CWTracer tracer, enumPrintNodeType printnodetype, string variableid, string labelvariableid = "", bool usehandlingforvalitiy = false): base(tracer)
			{
				m_VariableId = variableid;
				// A null or empty label id falls back to the variable id, so labels are looked up
				// under the variable's own name.
				if (String.IsNullOrEmpty(labelvariableid))
					m_LabelVariableId = variableid;
                else
				    m_LabelVariableId = labelvariableid;
				m_PrintNodeType = printnodetype;
				m_UseHandlingForValidity = usehandlingforvalitiy;
			}

            /// <summary>
            /// Chains to the other constructor for the shared fields, then replaces the default
            /// dataset.
            /// </summary>
            internal PrintBase(GenericBase.CWTracer tracer, enumPrintNodeType printnodetype, string variableid, CwDefinitions.DATASET dataset, string labelvariableid = "", bool usehandlingforvalitiy = false): this(tracer, printnodetype, variableid, labelvariableid, usehandlingforvalitiy)
            {
                m_Dataset = dataset;
            }

            protected override bool Dispose(bool disposing)
			{
				return true;
			}
			
			public string VariableId
			{
				get { return m_VariableId; }
			}
			
			public string LabelVariableId
			{
				get { return m_LabelVariableId; }
			}
			
			public enumPrintNodeType PrintNodeType
			{
				get { return m_PrintNodeType; }
			}

            public CwDefinitions.DATASET Dataset
            {
                get { return m_Dataset; }
            }
			
            public bool UseHandlingForValidity
			{
			   get {return m_UseHandlingForValidity;}
			}
			
			public abstract string GetPrintXml(GenericBase.CWBaseDTM dtm);
		}

		/// <summary>
		/// Group node. It owns its child nodes, disposes them when disposing, and prints them in
		/// insertion order inside one DocumentVariables element.
		/// </summary>
		[ComVisible(false)]
		public class PrintMenu : global::SELBERO.DTM.Printing.PrintBase
		{
			private ArrayList m_SubNodes = new ArrayList();
			
			public PrintMenu(GenericBase.CWTracer tracer, string variableid): base(tracer, enumPrintNodeType.Menu, variableid)
			{
			}
			
            protected PrintMenu(GenericBase.CWTracer tracer, enumPrintNodeType printnodetype, string variableid): base(tracer, printnodetype, variableid)
            {
            }

            protected override bool Dispose(bool disposing)
			{
				if (((disposing) && (m_SubNodes != null)))
				{
					for (int i = 0; (i < m_SubNodes.Count); i = (i + 1))
					{
						(m_SubNodes[i] as PrintBase).Dispose();
					}
				}
				m_SubNodes = null;
				return true;
			}
			
			public void AddSubNode(PrintBase node)
			{
				m_SubNodes.Add(node);
			}
			
			protected ArrayList SubNodes
			{
				get { return m_SubNodes; }
			}
			
			/// <summary>
			/// The validity check applies only when the variable id resolves to a non-zero id with
			/// a non-null object. Otherwise validity stays true and the group prints. An invalid
			/// group returns "" and none of its children are printed.
			/// </summary>
			public override string GetPrintXml(GenericBase.CWBaseDTM dtm)
			{
				string retValue = "";
				PrintBase node = null;
				bool validity = true;
				int id = dtm.BOModule.GetIdByName(Dataset, this.VariableId);
				if (id != 0)
				{
					GenericBase.CWGenericDataType varobj = dtm.BOModule.GetObject(Dataset, id);
					if (varobj != null)
						validity = varobj.Validity;
				}
				if (validity)
				{
                    // The group name is the resource label of the variable id, escaped for use
                    // inside an attribute.
                    retValue = "<DocumentVariables fdt:name=\"" + CwDefinitions.BaseFunctions.XmlEscapeString(dtm.Resource.GetResourceLabel(this.VariableId)) + "\">";
					for (int i = 0; (i < SubNodes.Count); i = (i + 1))
					{
						node = SubNodes[i] as PrintBase;
						retValue = (retValue + node.GetPrintXml(dtm));
					}
					retValue = (retValue + "</DocumentVariables>");
				}
				return retValue;
			}
		}

		/// <summary>
		/// Top node of the tree. It produces the complete document: XML declaration, FDT root with
		/// namespaces, version information, and then the children. Unlike PrintMenu, it prints
		/// without a validity check.
		/// </summary>
		[ComVisible(false)]
		public class PrintRootMenu : global::SELBERO.DTM.Printing.PrintMenu
		{
			public PrintRootMenu(GenericBase.CWTracer tracer, string variableid): base(tracer, enumPrintNodeType.RootMenu, variableid)
			{
			}

            /// <summary>
            /// Returns true without disposing the children, unlike the PrintMenu implementation.
            /// </summary>
            protected override bool Dispose(bool disposing)
			{
				return true;
			}
			
			public override string GetPrintXml(GenericBase.CWBaseDTM dtm)
			{
				string retValue = "";
				PrintBase node = null;
                retValue = "<?xml version=\"1.0\"?><FDT xmlns=\"x-schema:DTMDocumentationSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\" xmlns:dtmi=\"x-schema:DTMInformationSchema.xml\" title=\"" + CwDefinitions.BaseFunctions.XmlEscapeString(dtm.DtmDeviceName) + "\">";
                retValue += "<fdt:VersionInformation name=\"" + CwDefinitions.BaseFunctions.XmlEscapeString(dtm.DtmDeviceName) + "\" ";
				// Vendor, version, date and descriptor attributes are written only when the DTM
				// has parameter data. The name attribute is always written.
				if ((dtm.Parameter != null))
				{
                    retValue += "vendor=\"" + CwDefinitions.BaseFunctions.XmlEscapeString(dtm.Parameter.Vendor) + "\" ";
                    retValue += "version=\"" + CwDefinitions.BaseFunctions.XmlEscapeString(dtm.Parameter.Version) + "\" ";
                    // The date is formatted as yyyy-MM-dd, for example 2020-03-05.
                    retValue += "date=\"" + CwDefinitions.BaseFunctions.XmlEscapeString(dtm.Parameter.Date.ToString("yyyy-MM-dd")) + "\" ";
                    retValue += "descriptor=\"" + CwDefinitions.BaseFunctions.XmlEscapeString(dtm.Parameter.Description) + "\" ";
				}
				retValue += "/>";
                retValue += "<DocumentVariables fdt:name=\"" + CwDefinitions.BaseFunctions.XmlEscapeString(dtm.Resource.GetResourceLabel(this.VariableId)) + "\">";
				for (int i = 0; (i < SubNodes.Count); i = (i + 1))
				{
					node = SubNodes[i] as PrintBase;
					retValue = (retValue + node.GetPrintXml(dtm));
				}
				retValue = (retValue + "</DocumentVariables>");
				retValue = (retValue + "</FDT>");
				return retValue;
			}
		}

		[ComVisible(false)]
		public class PrintVariable : global::SELBERO.DTM.Printing.PrintBase
		{
			/// <summary>
			/// Optional hook that GetPrintXml calls with the looked-up object before deciding
			/// whether to print it.
			/// </summary>
			private GenericBase.ObjectChanged m_UpdateCallback;
			

			public PrintVariable(GenericBase.CWTracer tracer, string variableid, string labelvariableid = "", bool usehandlingforvalitiy = false, GenericBase.ObjectChanged updatecallback = null): base(tracer, enumPrintNodeType.Variable, variableid, labelvariableid, usehandlingforvalitiy)
			{
			    m_UpdateCallback = updatecallback;
			}

            public PrintVariable(GenericBase.CWTracer tracer, string variableid, CwDefinitions.DATASET dataset, string labelvariableid = "", bool usehandlingforvalitiy = false, GenericBase.ObjectChanged updatecallback = null): base(tracer, enumPrintNodeType.Variable, variableid, dataset, labelvariableid, usehandlingforvalitiy)
            {
                m_UpdateCallback = updatecallback;
            }

            protected override bool Dispose(bool disposing)
			{
				return true;
			}
			
			/// <summary>
			/// Returns "" for unknown variable ids (id 0) and for invalid objects. An invalid
			/// object still prints if UseHandlingForValidity is set and its handling is
			/// CONST_TECHNOLOGY.
			/// </summary>
			public override string GetPrintXml(GenericBase.CWBaseDTM dtm)
			{
				string retValue = "";
				int id = dtm.BOModule.GetIdByName(Dataset, this.VariableId);
				if (id != 0)
				{
					GenericBase.CWGenericDataType varobj = dtm.BOModule.GetObject(Dataset, id);
				    if (m_UpdateCallback != null)
				        m_UpdateCallback(varobj);
					if ((varobj.Validity || (UseHandlingForValidity && (varobj.Handling == CwDefinitions.HANDLING.CONST_TECHNOLOGY))))
					{
						string dispstr = null;
						// For signed and unsigned integers, the resource's enum text for the
						// integer is preferred. If there is no such text, or for any other type,
						// Value.ToString() is used.
						if ((varobj.DataType == CwDefinitions.DATATYPES.CONST_C_signed_int) || (varobj.DataType == CwDefinitions.DATATYPES.CONST_C_unsigned_int))
							dispstr = dtm.Resource.GetResourceEnumItem(this.VariableId, varobj.Int);
						if (dispstr == null)
							dispstr = varobj.Value.ToString();
                        retValue += "<DocumentVariable fdt:name=\"" + CwDefinitions.BaseFunctions.XmlEscapeString(dtm.Resource.GetResourceLabel(LabelVariableId)) + "\"  fdt:display=\"" + CwDefinitions.BaseFunctions.XmlEscapeString(dispstr) + "\"  fdt:descriptor=\"" + CwDefinitions.BaseFunctions.XmlEscapeString(dtm.Resource.GetResourceDescription(this.VariableId)) + "\" >";
						// The unit block is added only for a non-null, non-empty unit and holds
						// that unit as a single enumerator entry with index 1.
						if (((varobj.Unit != null) && (varobj.Unit.Length > 0)))
                            retValue += "<fdt:Unit> <fdt:EnumeratorVariable> <fdt:Variable> <fdt:EnumeratorEntry index=\"1\" name=\"" + CwDefinitions.BaseFunctions.XmlEscapeString(varobj.Unit) + "\"/></fdt:Variable> </fdt:EnumeratorVariable> </fdt:Unit>";
						retValue += "</DocumentVariable>";
					}
				}
				return retValue;
			}
		}
}
namespace SELBERO.DTM.General
{
	using System;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using Microsoft.Win32;
    using CodeWrights.JobManager;
	using GenericBase = CWGenericBase;

		/// <summary>
		/// Stores the tracer passed in at construction so that derived classes can reach it through
		/// Tracer.
		/// </summary>
		[ComVisible(false)]
		public abstract class BaseClass : DisposableBaseClass
		{
			private GenericBase.CWTracer m_Tracer;
			
			public BaseClass(GenericBase.CWTracer tracer)
			{
				m_Tracer = tracer;
			}
			
			protected GenericBase.CWTracer Tracer
			{
				get { return m_Tracer; }
			}
		}

		/// <summary>
		/// Job that carries an extra payload, set once in the constructor and read through JobData.
		/// </summary>
		internal class AsyncJob : clsAsyncJob
		{
			public object JobData { get; private set; }
			public AsyncJob(int newJobTypeID, string newJobTypeDescription, delAsyncJobExecute Executor, object jobdata) : base(newJobTypeID, newJobTypeDescription, Executor)
			{
				JobData = jobdata;
			}
		}

        // Class for a base event args with a value
        public class BaseEventArgs<TValue> : EventArgs
        {
            /// <summary>
            /// The payload, fixed at construction.
            /// </summary>
            public readonly TValue Value;

            public BaseEventArgs(TValue value)
            {
                this.Value = value;
            }

        }

		/// <summary>
		/// Stores form geometry under the current user's registry at regpath, section "Windows",
		/// with the form name as the value name. A normal window is written as "WxH+L+T". A
		/// maximized window is written as "MAXIMIZEDx", optionally followed by its geometry in the
		/// same form. A minimized window is written as "".
		/// </summary>
		public static class FormUtils
		{
			public static void SavePosition(string regpath, Form f, string name = "")
			{
				// Same as the full overload, but without the geometry of a maximized window.
				SavePosition(regpath, f, false, name);
			}

			public static void SavePosition(string regpath, Form f, bool includemaximizedposition, string name = "")
			{
				string p;
				if ((f.WindowState == FormWindowState.Maximized))
				{
					p = "MAXIMIZEDx";
					if (includemaximizedposition)
						p = (p + ((f.Width.ToString() + ("x" + (f.Height.ToString() + ("+" + (f.Left.ToString() + ("+" + f.Top.ToString()))))))));
				}
				else if ((f.WindowState == FormWindowState.Minimized))
				{
					// An empty string makes RestorePosition fall back to its default setting on
					// the next start.
					p = "";
				}
				else
				{
					int width = f.Width;
					int height = f.Height;
					int left = f.Left;
					int top = f.Top;
					// Example: 800x600 at left 10, top 20 is written as "800x600+10+20".
					p = ((width.ToString() + ("x" + (height.ToString() + ("+" + (left.ToString() + ("+" + top.ToString())))))) + "");
				}
				// An empty name means the form's own Name is used as the value name.
				if (name == "")
				    name = f.Name;
				RegistryHelper.SetRegValue(Registry.CurrentUser, regpath, "Windows", name, p);				
			}
			
			/// <summary>
			/// Reads the saved string, falling back to defsetting if it is empty, and applies it.
			/// Every failure is caught, so a bad or missing entry leaves the form as it is.
			/// </summary>
			public static void RestorePosition(string regpath, Form f, bool sizeflag = true, string name = "", string defsetting = "", bool positionflag = true)
			{
				if (name == "")
				    name = f.Name;
                string pos = RegistryHelper.GetRegValue(Registry.CurrentUser, regpath, "Windows", name, "").ToString();
				if (pos == "")
				    pos  = defsetting;
				if (pos != "")
					try
					{
						// The text before the first 'x' decides the format: "MAXIMIZED" or the
						// width.
						string tempstr = ToolFunctions.NextString(ref pos, "x");
						int left = 0;
						int top = 0;
						if ((tempstr == "MAXIMIZED"))
						{
							tempstr = ToolFunctions.NextString(ref pos, ";");
							if ((tempstr != ""))
							{
								// The first '+' part (the size) is skipped. Only left and top are
								// used for a maximized window, and they default to 0.
								ToolFunctions.NextString(ref tempstr, "+");
								left = ToolFunctions.ToInt(ToolFunctions.NextString(ref tempstr, "+"), 0);
								top = ToolFunctions.ToInt(ToolFunctions.NextString(ref tempstr, "+"), 0);
							}
							// The location is set before maximizing. Each step is guarded
							// separately, so one failing step does not stop the other.
							try
							{
								f.Location = new Point(left, top);
							}
							catch
							{
							}
							try
							{
								f.WindowState = FormWindowState.Maximized;
							}
							catch
							{
							}
						}
						else
						{
							bool normalflag = true;
							int width = 0;
							int height = 0;
							// If any part fails to parse, normalflag is cleared and nothing is
							// applied.
							try
							{
								width = ToolFunctions.ToInt(tempstr);
								tempstr = ToolFunctions.NextString(ref pos, "+");
								height = ToolFunctions.ToInt(tempstr);
								tempstr = ToolFunctions.NextString(ref pos, "+");
								left = ToolFunctions.ToInt(tempstr);
								tempstr = ToolFunctions.NextString(ref pos, ";");
								top = ToolFunctions.ToInt(tempstr);
							}
							catch
							{
								normalflag = false;
							}
							try
							{
								if (normalflag)
								{
									// Clamping happens only for a positive size. The size is
									// limited to the virtual screen, then the position is moved so
									// that the right and bottom edges stay inside it. For example,
									// with X=0 and width 1920, width 800 at left 1500 gives 2300 >
									// 1920, so left becomes 1120.
									if (((width > 0) && (height > 0)))
									{
										if ((width > SystemInformation.VirtualScreen.Width))
										    width = SystemInformation.VirtualScreen.Width;
										if ((height > SystemInformation.VirtualScreen.Height))
										    height = SystemInformation.VirtualScreen.Height;
										if (((left + width) > (SystemInformation.VirtualScreen.Width + SystemInformation.VirtualScreen.X)))
										    left = (SystemInformation.VirtualScreen.Width + SystemInformation.VirtualScreen.X - width);
										else if ((left < SystemInformation.VirtualScreen.X))
										    left = SystemInformation.VirtualScreen.X;
										if (((top + height) > (SystemInformation.VirtualScreen.Height + SystemInformation.VirtualScreen.Y)))
										    top = (SystemInformation.VirtualScreen.Height + SystemInformation.VirtualScreen.Y - height);
										else if ((top < SystemInformation.VirtualScreen.Y))
										    top = SystemInformation.VirtualScreen.Y;
									}
									// Size and position are applied independently, so a caller can
									// restore one without the other.
									if (sizeflag)
									{
										f.Width = width;
										f.Height = height;
									}
									if (positionflag)
									{
										f.Left = left;
										f.Top = top;
									}
								}
							}
							catch
							{
							}
						}
					}
					catch
					{
					}
			}
		}
}
