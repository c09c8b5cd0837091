/*
 * Validates and corrects device variable values against rules read from an XML range file.
 * ValidationParameterList loads that file once and keys one ValidationParameter per known variable
 * id. Each parameter holds an ordered list of ValidationRule objects, taken first from the
 * business object's GetValidationRule and otherwise built from the element name. ValidateValue
 * looks up the parameter and runs its rules in turn; each rule returns whether the value passed
 * and may replace it through the ref argument. The comparison rules read a reference variable's
 * current value unless the caller's addvars table supplies one under that variable's name, so
 * pending edits can be checked together. A failing rule with a message id yields one localized
 * error text, raised through the DTM's event object.
 */
using System;
using System.Collections;
using System.Xml;
using CWGenericBase;
using SELBERO.DTM.General;

namespace SELBERO.DTM.Validation
{
	/// <summary>
	/// Holds two optional numeric bounds, each paired with a name string; the setters are private,
	/// so the constructor fixes all four values.
	/// </summary>
	class ValidationRuleRangeValue
    {
        public ValidationRuleRangeValue(double? min, string varmin, double? max, string varmax)
        {
            Min = min;
            Max = max;
            VarMin = varmin;
            VarMax = varmax;
        }

        public double? Min { get; private set; }
        public double? Max { get; private set; }
        public string VarMin { get; private set; }
        public string VarMax { get; private set; }
    }

    /// <summary>
    /// All validation rules configured for one variable, in the order of the child elements under
    /// its VARIABLE element, plus an optional name prefix used when labelling the variable in
    /// messages.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ValidationParameter : BaseClass
	{
        private CWBaseDTM m_Dtm;
        /// <summary>
        /// This is the DTM's business object module when it is a BaseBo, otherwise null; it
        /// supplies custom rules and the active check used by Validate.
        /// </summary>
        private SELBERO.DTM.BusinessObject.BaseBo m_Bo;
		private string m_Name = "";
		private string m_NamePrefix = "";
		/// <summary>
		/// Holds ValidationRule instances; order matters because each rule sees the value left by
		/// the rule before it.
		/// </summary>
		private ArrayList m_RuleList = new ArrayList();
		/// <summary>
		/// name is the variable name that the list resolved to an id; baseelement is that
		/// variable's VARIABLE element.
		/// </summary>
		internal ValidationParameter(CWTracer tracer, CWBaseDTM dtm, string name, XmlElement baseelement)
            : base(tracer)
		{
            m_Dtm = dtm;
			m_Name = name;
            m_Bo = dtm.BOModule as SELBERO.DTM.BusinessObject.BaseBo;
			// An empty string when the attribute is absent, which GetVariableLabel treats as no
			// prefix.
			m_NamePrefix = ToolFunctions.GetXmlAttribute(baseelement, "VariableNamePrefix", "");
			// The * pattern selects element children only, and each one becomes at most one rule.
			foreach (XmlElement e in baseelement.SelectNodes("*"))
			{
                ValidationRule r = null;
                if (m_Bo != null)
                {
                    // The business object gets the first chance to supply a rule for this element,
                    // so it can replace a built-in kind or add new ones.
                    r = m_Bo.GetValidationRule(name, e);
                }

				if (r == null)
				{
					// Built-in kinds; an element name not listed here, with no custom rule, adds
					// nothing.
					switch (e.Name)
					{
						case "RANGE":
                            r = new ValidationRuleRange(dtm, this, e);
							break;
						case "LESSER":
                            r = new ValidationRuleLesser(dtm, e);
							break;
						case "GREATERSWITCH":
                            r = new ValidationRuleGreaterSwitch(dtm, e);
							break;
						case "LESSERSWITCH":
                            r = new ValidationRuleLesserSwitch(dtm, e);
							break;
						case "GREATER":
                            r = new ValidationRuleGreater(dtm, e);
							break;
						case "STRINGLIST":
							r = new ValidationRuleStringList(e);
							break;
					}
				}
				if (r != null)
				{
					m_RuleList.Add(r);
				}
			}
		}

        /// <summary>
        /// Drops the DTM and business object references and reports success; the rule list is left
        /// as it is.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            m_Dtm = null;
            m_Bo = null;
            return true;
        }

		/// <summary>
		/// Runs the rules in list order on a working copy. The result is false if any rule fails,
		/// but the loop keeps going, so later rules see earlier corrections.
		/// </summary>
		internal bool Validate(ref object datavalue, bool verbose, ref bool valuechanged, Hashtable addvars)
		{
            bool r = true;

            // For an inactive variable no rule runs: the result is true and valuechanged keeps
            // whatever the caller passed in.
            if (m_Bo.IsDeviceVariableActive(m_Name))
            {
                ValidationRule rule;
			    object newdata = datavalue;
			    string message = "";
			    valuechanged = false;
                for (int i = 0; i < m_RuleList.Count; i++)
                {
                    rule = (ValidationRule)m_RuleList[i];
                    // A rule may both fail and replace newdata, as the comparison rules do when
                    // they clamp a value.
                    if (!rule.Validate(ref newdata, addvars))
                    {
                        r = false;
                        // message is overwritten, so only the last failing rule with a message id
                        // supplies the text; datavalue at this point is still the value before
                        // this rule's replacement.
                        if (verbose && rule.MessageId != "")
                        {
                            message = rule.GetMessage(m_Dtm, this, datavalue, r);
                        }
                    }
                    // This is a reference comparison on object. A rule that assigns a new boxed
                    // number always counts as a change, even when the number is equal.
                    if (newdata != datavalue)
                    {
                        datavalue = newdata;
                        valuechanged = true;
                    }
                }
			    // A single error event is raised after all rules have run, not once per failing
			    // rule.
			    if (message != "")
                {
				    m_Dtm.Events.OnErrorMessage(message);
			    }
            }
            return r;
		}

        /// <summary>
        /// Smallest MinValue over all range rules of this parameter, or 0 when there is none. The
        /// first flag lets the first range seed the result, so a single range with minimum 5 yields
        /// 5 rather than 0, and minimums 5 and -2 yield -2.
        /// </summary>
        public double GetRangeMinValue()
        {
            double r = 0;
            bool first = false;

            ValidationRuleRange buffer = null;
            for (int i = 0; i < m_RuleList.Count; i++)
            {
                buffer = m_RuleList[i] as ValidationRuleRange;
                if (buffer != null)
                {
                    if (!first)
                    {
                        r = buffer.MinValue;
                        first = true;
                    }
                    else
                    {
                        if (buffer.MinValue < r)
                        {
                            r = buffer.MinValue;
                        }
                    }
                }
            }

            return r;
        }

        internal string Name
        {
            get { return m_Name; }
        }

        internal string NamePrefix
        {
            get { return m_NamePrefix; }
        }
	}

    /// <summary>
    /// Maps variable ids to their ValidationParameter; the constructor loads the map once from the
    /// range file.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ValidationParameterList : BaseClass
	{
		/// <summary>
		/// Keys are boxed int variable ids greater than zero.
		/// </summary>
		private Hashtable m_RangeList;
        /// <summary>
        /// These two fields remember the call now in progress, so a nested ValidateValue for the
        /// same id and the same object returns true without running the rules again.
        /// </summary>
        private object m_ValidateVarValue = null;
        private int m_ValidateVarId = -1;
        #region VariableDefine
        private const string CDEVICELISTFILE = "DEVICELIST.XML";
        #endregion

        public ValidationParameterList(CWTracer tracer, CWBaseDTM dtm, string rangefile)
            : base(tracer)
		{
            LoadRangeList(rangefile, dtm);
		}

        /// <summary>
        /// When disposing, the table is cleared; if clearing throws, the result is false and the
        /// reference is kept. With disposing false, only the reference is dropped.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            bool r = false;
            if (disposing)
            {
                try
                {
                    m_RangeList.Clear();
                    r = true;
                }
                catch { };
            }
            else
            {
                r = true;
            }

            if (r)
            {
                m_RangeList = null;
            }

            return r;
        }

        /// <summary>
        /// Convenience form that returns the value, corrected or not; the pass/fail result and the
        /// change flag are discarded.
        /// </summary>
        public object ValidateValue(int varid, object datavalue, bool verbose, Hashtable addvars)
        {
            bool dummy = false;
            ValidateValue(varid, ref datavalue, ref dummy, verbose, addvars);
            return datavalue;
        }

        /// <summary>
        /// Returns true when the id has no rules, or when the call repeats the one in progress.
        /// </summary>
        public bool ValidateValue(int varid, ref object datavalue, ref bool datavaluechanged, bool verbose, Hashtable addvars)
		{
			bool r = true;

            // The object is compared by reference. Only the id is reset to -1 afterwards, so the
            // guard suppresses only nested calls made while this one runs; m_ValidateVarValue
            // stays set.
            if (m_ValidateVarId != varid || m_ValidateVarValue != datavalue)
            {
                m_ValidateVarId = varid;
                m_ValidateVarValue = datavalue;

                if (m_RangeList.Contains(varid))
                {
                    // datavalue and datavaluechanged are passed on by reference, so corrections
                    // reach the caller.
                    r = ((ValidationParameter)m_RangeList[varid]).Validate(ref datavalue, verbose, ref datavaluechanged, addvars);
                }

                m_ValidateVarId = -1;
            }

			return r;
		}

        /// <summary>
        /// Returns 0 both for unknown ids and for parameters without range rules, so a caller
        /// cannot tell these cases apart.
        /// </summary>
        public double GetRangeMinValue(int varid)
        {
            double r = 0;

            if (m_RangeList.Contains(varid))
            {
                r = ((ValidationParameter)m_RangeList[varid]).GetRangeMinValue();
            }

            return r;
        }

		/// <summary>
		/// If the file does not exist or cannot be loaded, the table stays empty and every later
		/// ValidateValue returns true; load errors are only traced.
		/// </summary>
		private void LoadRangeList(string rangefile, CWBaseDTM dtm)
		{
			// Created before the file check, so Dispose and ValidateValue always find a table.
			m_RangeList = new Hashtable();
			// Load data file
			if (System.IO.File.Exists(rangefile))
			{
                #region vars
                XmlDocument xmldoc = new XmlDocument();
                XmlElement baseelement = null;

				string varname = "";

				int varid = 0;
				#endregion

				#region load document
				try
				{
					xmldoc.Load(rangefile);
				}
				catch (Exception superr)
				{
					// A null document makes the steps below skip all parsing.
					xmldoc = null;
					Tracer.Exception(TRACE_MODULE.TM_TRACE_FDTRANGE, superr);
				}
				#endregion
				#region get base element
				if (xmldoc != null)
				{
					// The // search finds the first VARIABLES element anywhere in the document,
					// not only directly below the root.
					baseelement = (XmlElement)xmldoc.DocumentElement.SelectSingleNode("//VARIABLES");
				}
				#endregion
				#region analyse sections
				if (baseelement != null)
				{
					// Children other than VARIABLE elements with a non-empty Name are skipped.
					foreach (XmlElement e in baseelement.SelectNodes("*"))
					{
						if ((e.Name == "VARIABLE") && e.HasAttribute("Name"))
						{
							varname = e.GetAttribute("Name");
							if (varname != "")
							{
                                // The business object resolves names to ids; an id of zero or less
                                // means it does not know the name, and the entry is dropped.
                                varid = dtm.BOModule.GetIdByName(CWBaseDefinitions.DATASET.DS_Variable, varname);
								if (varid > 0)
								{
                                    // For duplicate ids, the first entry wins.
                                    if (!m_RangeList.Contains(varid))
                                    {
                                        m_RangeList.Add(varid, new ValidationParameter(Tracer, dtm, varname, e));
                                    }
								}
							}
						}
					}
				}
				#endregion
			}
		}
	}

    /// <summary>
    /// Base of a single check. Subclasses implement Validate, which returns whether the value
    /// passes and may overwrite datavalue with a corrected value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class ValidationRule : BaseClass
	{
        private string m_MessageId = "";
        /// <summary>
        /// The optional Message attribute gives the resource id of the error text; without it the
        /// rule produces no message. The base is built without a tracer.
        /// </summary>
        public ValidationRule(XmlElement baseelement)
            :base(null)
        {
            if (baseelement.HasAttribute("Message"))
            {
                m_MessageId = baseelement.GetAttribute("Message");
            }
        }
		public abstract bool Validate(ref object datavalue, Hashtable addvars);

		internal string MessageId
		{
			get { return m_MessageId; }
		}

		/// <summary>
		/// Label of the checked variable; when NamePrefix is set, the label of the prefix and a
		/// space come before it.
		/// </summary>
		protected string GetVariableLabel(CWBaseDTM dtm, ValidationParameter parameter)
		{
            string r = ToolFunctions.GetLabel(dtm.Resource, parameter.Name);
			if (!string.IsNullOrEmpty(parameter.NamePrefix))
			{
                r = ToolFunctions.GetLabel(dtm.Resource, parameter.NamePrefix) + " " + r;
			}
			return r;
		}

        /// <summary>
        /// The message id is passed as both key arguments in the global scope, followed by a
        /// '|'-joined argument string of the old value and the variable label.
        /// </summary>
        public virtual string GetMessage(CWBaseDTM dtm, ValidationParameter parameter, object oldvalue, object newvalue)
        {
            string message = "";

            if (m_MessageId != "")
            {
                message = ToolFunctions.GetLabel(dtm.Resource, Consts.CLANG_SCOPE, m_MessageId, m_MessageId, oldvalue.ToString() + "|" + GetVariableLabel(dtm, parameter), false);
            }
            return message;
        }
	}

    /// <summary>
    /// Requires the value to be at least a reference variable plus an offset, or, in double mode,
    /// greater than twice that variable. On failure the value is replaced by the limit.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class ValidationRuleGreater : ValidationRule
	{
        /// <summary>
        /// The reference variable named by the Name attribute; it is null if the name is absent or
        /// unknown, and then every value passes.
        /// </summary>
        private CWGenericDataType m_ValidationObject;
		private int	m_Offset;
		private	bool m_DoubleFlag;
		/// <summary>
		/// A checked value equal to m_DisableValue always passes.
		/// </summary>
		private	bool m_DisableValueFlag;
		private	float m_DisableValue;
		/// <summary>
		/// A reference value equal to m_DisableGreaterValue switches the comparison off.
		/// </summary>
		private	bool m_DisableGreaterValueFlag;
		private	float m_DisableGreaterValue;

        public ValidationRuleGreater(CWBaseDTM dtm, XmlElement baseelement)
            : base(baseelement)
		{
			string s = "";

			// Both disable values are parsed as integers, stored as floats and compared with ==
			// against float values.
			if (baseelement.HasAttribute("Disable"))
			{
                m_DisableValue = ToolFunctions.ToInt(baseelement.GetAttribute("Disable"));
				m_DisableValueFlag = true;
			}
			if (baseelement.HasAttribute("DisableGreater"))
			{
                m_DisableGreaterValue = ToolFunctions.ToInt(baseelement.GetAttribute("DisableGreater"));
				m_DisableGreaterValueFlag = true;
			}
			if (baseelement.HasAttribute("Offset"))
			{
				// The text is upper-cased first, so DOUBLE and DOUBLEINT match in any letter case;
				// any other text is taken as an integer offset. DOUBLEINT means double mode with
				// an offset of 1.
				s = baseelement.GetAttribute("Offset").ToUpper();
				if (s == "DOUBLE")
				{
					m_DoubleFlag = true;
				}
				else if (s == "DOUBLEINT")
				{
					m_DoubleFlag = true;
					m_Offset = 1;
				}
				else
				{
                    m_Offset = ToolFunctions.ToInt(s);
				}
			}
			if (baseelement.HasAttribute("Name"))
			{
				string varname = baseelement.GetAttribute("Name");
				int varid = dtm.BOModule.GetIdByName(CWBaseDefinitions.DATASET.DS_Variable, varname);
				if (varid > 0)
				{
					m_ValidationObject = dtm.BOModule.GetObject(CWBaseDefinitions.DATASET.DS_Variable, varid);
				}
			}
		}

        protected override bool Dispose(bool disposing)
        {
            m_ValidationObject = null;
            return true;
        }

		public override bool Validate(ref object datavalue, Hashtable addvars)
		{
			bool r = false;

            float pv = ToolFunctions.ToFloat(datavalue);
			if (m_DisableValueFlag && (pv == m_DisableValue))
			{
				r = true;
			}
			if (!r)
			{
				if (m_ValidationObject != null)
				{
					float gv = 0;
                    // A value in addvars under the reference variable's name takes precedence over
                    // the variable's current value.
                    if (addvars != null && addvars.ContainsKey(m_ValidationObject.Name))
                    {
                        gv = ToolFunctions.ToFloat(addvars[m_ValidationObject.Name]);
                    }
                    else
                    {
                        gv = ToolFunctions.ToFloat(m_ValidationObject.Value);
                    }
 					if (m_DisableGreaterValueFlag && (m_DisableGreaterValue == gv))
					{
						r = true;
					}
					if (!r)
					{
						// Double mode example: with gv 3 and pv 5, the check fails since 5 is not
						// above 6, and the value becomes 6, or 7 with DOUBLEINT.
						if (m_DoubleFlag)
						{
							if (pv > (gv * 2))
							{
								r = true;
							}
							else
							{
								// The replacements in this rule are boxed floats, whatever type
								// came in.
								datavalue = (gv * 2) + m_Offset;
							}
						}
						else
						{
							// Normal mode example: with gv 10 and offset 2, pv 11 fails and
							// becomes 12, while pv 12 passes.
							if (pv >= (gv + m_Offset))
							{
								r = true;
							}
							else
							{
								datavalue = gv + m_Offset;
							}
						}
					}
				}
				else
				{
					r = true;
				}
			}
			return r;
		}

        /// <summary>
        /// The arguments are the old value, the variable label, the reference variable's label and
        /// the offset, joined with '|'.
        /// </summary>
        public override string GetMessage(CWBaseDTM dtm, ValidationParameter parameter, object oldvalue, object newvalue)
        {
            string message = "";

            if (MessageId != "")
            {
                message = ToolFunctions.GetLabel(dtm.Resource, Consts.CLANG_SCOPE, MessageId, MessageId, oldvalue.ToString() + "|" + GetVariableLabel(dtm, parameter) + "|" + ToolFunctions.GetLabel(dtm.Resource, m_ValidationObject.Name) + "|" + m_Offset.ToString(), false);
            }
            return message;
        }
	}
    /// <summary>
    /// Requires the value to be at least a reference variable plus an optional added variable, but
    /// only while a switch variable equals SwitchValue. It reports failure without changing the
    /// value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class ValidationRuleGreaterSwitch : ValidationRule
    {
        private CWGenericDataType m_ValidationObject;
        private CWGenericDataType m_ValidationAddObject;
        private CWGenericDataType m_SwitchObject;
        private int m_SwitchValue;

        public ValidationRuleGreaterSwitch(CWBaseDTM dtm, XmlElement baseelement)
            : base(baseelement)
        {
            // SwitchValue stays 0 when the attribute is absent.
            if (baseelement.HasAttribute("SwitchValue"))
            {
                m_SwitchValue = ToolFunctions.ToInt(baseelement.GetAttribute("SwitchValue"));
            }
            if (baseelement.HasAttribute("SwitchName"))
            {
                string varname = baseelement.GetAttribute("SwitchName");
                int varid = dtm.BOModule.GetIdByName(CWBaseDefinitions.DATASET.DS_Variable, varname);
                if (varid > 0)
                {
                    m_SwitchObject = dtm.BOModule.GetObject(CWBaseDefinitions.DATASET.DS_Variable, varid);
                }
            }
            if (baseelement.HasAttribute("ValidationName"))
            {
                string varname = baseelement.GetAttribute("ValidationName");
                int varid = dtm.BOModule.GetIdByName(CWBaseDefinitions.DATASET.DS_Variable, varname);
                if (varid > 0)
                {
                    m_ValidationObject = dtm.BOModule.GetObject(CWBaseDefinitions.DATASET.DS_Variable, varid);
                }
            }
            if (baseelement.HasAttribute("ValidationNameAdd"))
            {
                string varname = baseelement.GetAttribute("ValidationNameAdd");
                int varid = dtm.BOModule.GetIdByName(CWBaseDefinitions.DATASET.DS_Variable, varname);
                if (varid > 0)
                {
                    m_ValidationAddObject = dtm.BOModule.GetObject(CWBaseDefinitions.DATASET.DS_Variable, varid);
                }
            }
        }

        protected override bool Dispose(bool disposing)
        {
            m_ValidationObject = null;
            m_ValidationAddObject = null;
            m_SwitchObject = null;
            return true;
        }

        public override bool Validate(ref object datavalue, Hashtable addvars)
        {
            bool r = false;

            int switchvalue = 0;
            // With no switch variable, the switch never skips the comparison; otherwise a switch
            // value other than SwitchValue passes at once.
            if (m_SwitchObject != null)
            {
                if (addvars != null && addvars.ContainsKey(m_SwitchObject.Name))
                {
                    switchvalue = ToolFunctions.ToInt(addvars[m_SwitchObject.Name]);
                }
                else
                {
                    // The switch is read as an integer from the variable itself, unless addvars
                    // holds an entry under its name.
                    switchvalue = m_SwitchObject.Int;
                }
                if (switchvalue != m_SwitchValue)
                {
                    r = true;
                }
            }

            if (!r && m_ValidationObject != null)
            {
                float pv = ToolFunctions.ToFloat(datavalue);

                float gv = 0;
                if (addvars != null && addvars.ContainsKey(m_ValidationObject.Name))
                {
                    gv = ToolFunctions.ToFloat(addvars[m_ValidationObject.Name]);
                }
                else
                {
                    gv = m_ValidationObject.Float;
                }

                // Example: gv 4 plus an added 1.5 gives a limit of 5.5, so pv 5 fails and pv 5.5
                // passes.
                if (m_ValidationAddObject != null)
                {
                    float ga = 0;
                    if (addvars != null && addvars.ContainsKey(m_ValidationAddObject.Name))
                    {
                        ga = ToolFunctions.ToFloat(addvars[m_ValidationAddObject.Name]);
                    }
                    else
                    {
                        ga = m_ValidationAddObject.Float;
                    }
                    gv += ga;
                }

                if (pv >= gv)
                {
                    r = true;
                }
            }
            return r;
        }

        /// <summary>
        /// A message is built only when a reference variable exists; the arguments are the old
        /// value, the variable label and the reference label.
        /// </summary>
        public override string GetMessage(CWBaseDTM dtm, ValidationParameter parameter, object oldvalue, object newvalue)
        {
            string message = "";

            if (MessageId != "" && m_ValidationObject != null)
            {
                message = ToolFunctions.GetLabel(dtm.Resource, Consts.CLANG_SCOPE, MessageId, MessageId, oldvalue.ToString() + "|" + GetVariableLabel(dtm, parameter) + "|" + ToolFunctions.GetLabel(dtm.Resource, m_ValidationObject.Name), false);
            }
            return message;
        }
    }
    /// <summary>
    /// Requires the value to be at most a reference variable minus an offset, or below half of that
    /// variable. On failure the value is replaced by the limit.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class ValidationRuleLesser : ValidationRule
	{
        private CWGenericDataType m_ValidationObject;
		private int	m_Offset;
		private	bool m_HalfFlag;
		private	bool m_DisableValueFlag;
		private	float m_DisableValue;
		private	bool m_DisableLesserValueFlag;
		private	float m_DisableLesserValue;
        /// <summary>
        /// Set only together with m_HalfFlag, by HALFINT; it selects integer halving.
        /// </summary>
        private bool m_IntFlag;

        public ValidationRuleLesser(CWBaseDTM dtm, XmlElement baseelement)
            : base(baseelement)
		{
			string s;

			if (baseelement.HasAttribute("Disable"))
			{
                m_DisableValue = ToolFunctions.ToInt(baseelement.GetAttribute("Disable"));
				m_DisableValueFlag = true;
			}
			if (baseelement.HasAttribute("DisableLesser"))
			{
                m_DisableLesserValue = ToolFunctions.ToInt(baseelement.GetAttribute("DisableLesser"));
				m_DisableLesserValueFlag = true;
			}
			if (baseelement.HasAttribute("Offset"))
			{
				// Compared case-sensitively here: HALF, HALFINT, or else an integer offset. In
				// both half modes m_Offset stays 0.
				s = baseelement.GetAttribute("Offset");
				if (s == "HALF")
				{
					m_HalfFlag = true;
				}
                else if (s == "HALFINT")
                {
                    m_HalfFlag = true;
                    m_IntFlag = true;
                }
				else
				{
                    m_Offset = ToolFunctions.ToInt(s);
				}
			}
			if (baseelement.HasAttribute("Name"))
			{
				string varname = baseelement.GetAttribute("Name");
				int varid = dtm.BOModule.GetIdByName(CWBaseDefinitions.DATASET.DS_Variable, varname);
				if (varid > 0)
				{
					m_ValidationObject = dtm.BOModule.GetObject(CWBaseDefinitions.DATASET.DS_Variable, varid);
				}
			}
		}

        protected override bool Dispose(bool disposing)
        {
            m_ValidationObject = null;
            return true;
        }

		public override bool Validate(ref object datavalue, Hashtable addvars)
		{
			bool r = false;

            float pv = ToolFunctions.ToFloat(datavalue);
			if (m_DisableValueFlag && (pv == m_DisableValue))
			{
				r = true;
			}
			if (!r)
			{
                if (m_ValidationObject != null)
                {
                    float gv = 0;
                    if (addvars != null && addvars.ContainsKey(m_ValidationObject.Name))
                    {
                        gv = ToolFunctions.ToFloat(addvars[m_ValidationObject.Name]);
                    }
                    else
                    {
                        gv = ToolFunctions.ToFloat(m_ValidationObject.Value);
                    }
					// A reference value equal to DisableLesser switches the comparison off.
					if (m_DisableLesserValueFlag && (m_DisableLesserValue == gv))
					{
						r = true;
					}
					if (!r)
					{
						if (m_HalfFlag)
						{
                            if (!m_IntFlag)
                            {
                                // Half mode example: with gv 9, pv 5 fails and becomes 4.5, while
                                // pv 4 passes.
                                if (pv < (gv / 2))
                                {

                                    r = true;
                                }
                                else
                                {
                                    datavalue = (gv / 2);
                                }
                            }
                            else
                            {
                                // In integer half mode the limit is the largest integer strictly
                                // below gv/2, and the replacement is a boxed int. For gv 10 and gv
                                // 9 alike, values up to 4 pass and larger ones become 4.
                                int agv = ToolFunctions.ToInt(gv);
                                int apv = ToolFunctions.ToInt(pv);
                                if ((agv % 2) == 0)
                                {
                                    if (apv < (agv / 2))
                                    {
                                        r = true;
                                    }
                                    else
                                    {
                                        datavalue = ((agv / 2) - 1);
                                    }
                                }
                                else
                                {
                                    if (apv <= (agv / 2))
                                    {
                                        r = true;
                                    }
                                    else
                                    {
                                        datavalue = ((agv / 2));
                                    }
                                }
                            }
						}
						else
						{
							// Offset mode example: with gv 20 and offset 3, pv 18 fails and
							// becomes 17, while pv 17 passes.
							if (pv <= (gv - m_Offset))
							{
								r = true;
							}
							else
							{
								datavalue = gv - m_Offset;
							}
						}
					}
				}
				else
				{
					r = true;
				}
			}
			return r;
		}

        /// <summary>
        /// Same arguments as the greater rule: old value, variable label, reference label and
        /// offset, which is 0 in the half modes.
        /// </summary>
        public override string GetMessage(CWBaseDTM dtm, ValidationParameter parameter, object oldvalue, object newvalue)
        {
            string message = "";

            if (MessageId != "")
            {
                message = ToolFunctions.GetLabel(dtm.Resource, Consts.CLANG_SCOPE, MessageId, MessageId, oldvalue.ToString() + "|" + GetVariableLabel(dtm, parameter) + "|" + ToolFunctions.GetLabel(dtm.Resource, m_ValidationObject.Name) + "|" + m_Offset.ToString(), false);
            }
            return message;
        }
	}
    /// <summary>
    /// Mirror of the greater switch rule: while the switch matches, the value must not exceed a
    /// reference variable minus an optional difference variable. The value is never changed.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class ValidationRuleLesserSwitch : ValidationRule
    {
        private CWGenericDataType m_ValidationObject;
        private CWGenericDataType m_ValidationDiffObject;
        private CWGenericDataType m_SwitchObject;
        private int m_SwitchValue;
        public ValidationRuleLesserSwitch(CWBaseDTM dtm, XmlElement baseelement)
            : base(baseelement)
        {
            if (baseelement.HasAttribute("SwitchValue"))
            {
                m_SwitchValue = ToolFunctions.ToInt(baseelement.GetAttribute("SwitchValue"));
            }
            if (baseelement.HasAttribute("SwitchName"))
            {
                string varname = baseelement.GetAttribute("SwitchName");
                int varid = dtm.BOModule.GetIdByName(CWBaseDefinitions.DATASET.DS_Variable, varname);
                if (varid > 0)
                {
                    m_SwitchObject = dtm.BOModule.GetObject(CWBaseDefinitions.DATASET.DS_Variable, varid);
                }
            }
            if (baseelement.HasAttribute("ValidationName"))
            {
                string varname = baseelement.GetAttribute("ValidationName");
                int varid = dtm.BOModule.GetIdByName(CWBaseDefinitions.DATASET.DS_Variable, varname);
                if (varid > 0)
                {
                    m_ValidationObject = dtm.BOModule.GetObject(CWBaseDefinitions.DATASET.DS_Variable, varid);
                }
            }
            if (baseelement.HasAttribute("ValidationNameDiff"))
            {
                string varname = baseelement.GetAttribute("ValidationNameDiff");
                int varid = dtm.BOModule.GetIdByName(CWBaseDefinitions.DATASET.DS_Variable, varname);
                if (varid > 0)
                {
                    m_ValidationDiffObject = dtm.BOModule.GetObject(CWBaseDefinitions.DATASET.DS_Variable, varid);
                }
            }
        }

        protected override bool Dispose(bool disposing)
        {
            m_ValidationObject = null;
            m_ValidationDiffObject = null;
            m_SwitchObject = null;
            return true;
        }

        public override bool Validate(ref object datavalue, Hashtable addvars)
        {
            bool r = false;

            int switchvalue = 0;
            if (m_SwitchObject != null)
            {
                if (addvars != null && addvars.ContainsKey(m_SwitchObject.Name))
                {
                    switchvalue = ToolFunctions.ToInt(addvars[m_SwitchObject.Name]);
                }
                else
                {
                    switchvalue = m_SwitchObject.Int;
                }
                if (switchvalue != m_SwitchValue)
                {
                    r = true;
                }
            }

            if (!r && m_ValidationObject != null)
            {
                float pv = ToolFunctions.ToFloat(datavalue);

                float gv = 0;
                if (addvars != null && addvars.ContainsKey(m_ValidationObject.Name))
                {
                    gv = ToolFunctions.ToFloat(addvars[m_ValidationObject.Name]);
                }
                else
                {
                    gv = m_ValidationObject.Float;
                }
                // Example: gv 10 minus a difference of 2.5 gives a limit of 7.5, so pv 8 fails and
                // pv 7.5 passes.
                if (m_ValidationDiffObject != null)
                {
                    float gd = 0;
                    if (addvars != null && addvars.ContainsKey(m_ValidationDiffObject.Name))
                    {
                        gd = ToolFunctions.ToFloat(addvars[m_ValidationDiffObject.Name]);
                    }
                    else
                    {
                        gd = m_ValidationDiffObject.Float;
                    }
                    gv -= gd;
                }

                if (pv <= gv)
                {
                    r = true;
                }
            }
            return r;
        }

        /// <summary>
        /// A message is built only when a reference variable exists, with the same three arguments
        /// as the greater switch rule.
        /// </summary>
        public override string GetMessage(CWBaseDTM dtm, ValidationParameter parameter, object oldvalue, object newvalue)
        {
            string message = "";

            if (MessageId != "" && m_ValidationObject != null)
            {
                message = ToolFunctions.GetLabel(dtm.Resource, Consts.CLANG_SCOPE, MessageId, MessageId, oldvalue.ToString() + "|" + GetVariableLabel(dtm, parameter) + "|" + ToolFunctions.GetLabel(dtm.Resource, m_ValidationObject.Name), false);
            }
            return message;
        }
    }
}
