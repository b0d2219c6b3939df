using System;
using System.Collections;
using System.Xml;
using System.Runtime.InteropServices;

namespace SELBERO.DTM.Validation
{
	using CWGenericBase;
	using CWBaseDefinitions;
	using SELBERO.DTM.General;

	/// <summary>
	/// The validation rules of one device, read from its range file. Each child of the root element
	/// names its variable in the attribute Variable: RANGE holds RANGEENTRY elements
	/// (ValidationRuleRange), STRINGLIST holds ITEMENTRY elements (ValidationRuleStringList), e.g.
	/// &lt;RANGES&gt;&lt;RANGE Variable="VarPort" Message="MsgRange"&gt;&lt;RANGEENTRY Min="1" Max="65535"/&gt;&lt;/RANGE&gt;&lt;/RANGES&gt;.
	/// </summary>
	[ComVisible(false)]
	internal class ValidationParameterList : BaseClass
	{
		private CWBaseDTM				m_Dtm;
		/// <summary>
		/// Rules by variable name; for a name given twice the first rule counts.
		/// </summary>
		private Hashtable				m_Rules = new Hashtable();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="tracer">tracer</param>
		/// <param name="dtm">CWBaseDTM object</param>
		/// <param name="filename">The range file; a missing or unreadable file gives no rules</param>
		public ValidationParameterList(CWTracer tracer, CWBaseDTM dtm, string filename) : base (tracer)
		{
			m_Dtm = dtm;
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(filename);
			}
			catch (Exception e)
			{
				doc = null;
				Tracer.Exception(TRACE_MODULE.BO, e);
			}

			if (doc != null)
			{
				foreach (XmlNode node in doc.DocumentElement.ChildNodes)
				{
					XmlElement element = node as XmlElement;
					if (element != null && element.HasAttribute("Variable"))
					{
						string varname = element.GetAttribute("Variable");
						ValidationRule rule = null;
						if (element.Name == "RANGE")
						{
							rule = new ValidationRuleRange(tracer, dtm, element);
						}
						else if (element.Name == "STRINGLIST")
						{
							rule = new ValidationRuleStringList(tracer, element);
						}
						if (rule != null && !m_Rules.ContainsKey(varname))
						{
							m_Rules.Add(varname, rule);
						}
					}
				}
			}
		}

		/// <summary>
		/// Releases the rules.
		/// </summary>
		/// <param name="disposing">disposing scope</param>
		/// <returns>true if successfull</returns>
		override protected bool Dispose (bool disposing)
		{
			if (disposing)
			{
				foreach (ValidationRule rule in m_Rules.Values)
				{
					rule.Dispose();
				}
				m_Rules.Clear();
			}
			m_Rules = null;
			m_Dtm = null;
			return true;
		}

		/// <summary>
		/// Validates a value of the (offline) variable; a variable without a rule is valid.
		/// </summary>
		/// <param name="variableid">The variable</param>
		/// <param name="value">The value; comes back corrected when the rule corrects it</param>
		/// <param name="setvalue">Set to true when value was replaced by the rule</param>
		/// <param name="showmessage">Show the rule's message when the value is invalid</param>
		/// <param name="checkvalues">Further values handed to the rule</param>
		/// <returns>True is ok, false if validation failed</returns>
		internal bool ValidateValue(int variableid, ref object value, ref bool setvalue, bool showmessage, Hashtable checkvalues)
		{
			bool				ret = true;
			ValidationRule		rule = null;
			CWGenericDataType	pDataObj = m_Dtm.BOModule.GetObject(DATASET.DATASET_OFFLINE, variableid);

			if (pDataObj != null)
			{
				rule = m_Rules[pDataObj.Name] as ValidationRule;
			}
			if (rule != null)
			{
				object entered = value;
				ret = rule.Validate(ref value, checkvalues);
				setvalue = !Object.ReferenceEquals(entered, value);
				if (!ret && showmessage)
				{
					// The message shows the value as entered; value holds the correction.
					string msg = rule.GetMessage(m_Dtm, pDataObj.Name, entered, value);
					if (msg != "")
					{
						m_Dtm.Events.OnErrorMessage(msg);
					}
				}
			}
			return ret;
		}
	}
}
