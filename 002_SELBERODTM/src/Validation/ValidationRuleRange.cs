using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using System.Runtime.InteropServices;

namespace SELBERO.DTM.Validation
{
	using CWGenericBase;
	using SELBERO.DTM.General;
	
	#region "Range"
	/// <summary>
	/// This class implements the validation which uses ranges for validating double types.
	/// </summary>
	[ComVisible(false)]
	internal class ValidationRuleRange : ValidationRule
	{
		/// <summary>
		/// Parallel lists: index i of both lists forms one entry, so they must be added and removed
		/// together.
		/// </summary>
		ArrayList							m_MinList = new ArrayList();
		ArrayList							m_MaxList = new ArrayList();
		double								m_MaxValue = 0;
		/// <summary>
		/// Starts high so the first entry always lowers it; with no RANGEENTRY the limits stay at
		/// 10000000 and 0.
		/// </summary>
		double								m_MinValue = 10000000;
		string								m_MessageId = "";

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="tracer">tracer</param>
		/// <param name="dtm">CWBaseDTM object</param>
		/// <param name="baseelement">The node containing the validation information</param>
		public ValidationRuleRange(CWTracer tracer, CWBaseDTM dtm, XmlElement baseelement) : base (tracer)
		{
			double		min = 0;
			double		max = 0;
			int			id = 0;
			string		varname = "";

			if (baseelement.HasAttribute("Message"))
			{
				m_MessageId = baseelement.GetAttribute("Message");
			}

			//Code for parsing dom tree
			foreach(XmlNode childnode in baseelement.ChildNodes)
			{
				XmlElement node = childnode as XmlElement;
				if (node == null)
					continue;

				if (node.Name == "RANGEENTRY")
				{

					min = 10000000;
					max = 0;

					if (node.HasAttribute("Min"))
					{
						min = ToolFunctions.ToUltraDouble(node.GetAttribute("Min"));
					}

					if (node.HasAttribute("MinVariable"))
					{
						varname = node.GetAttribute("MinVariable");
						// Only a positive id counts as found; otherwise the literal Min, or the
						// 10000000 default, stays in force.
						id = dtm.BOModule.GetIdByName(CWBaseDefinitions.DATASET.SSU, varname);

						if (id > 0)
						{
							// The referenced value is read once, when the rule is built, so later
							// changes to that variable do not move the range. Passing through
							// float can drop precision on large or fine values.
							min = Convert.ToSingle(dtm.BOModule.GetObject(CWBaseDefinitions.DATASET.SSU, id).Value);
						}

					}


					if (node.HasAttribute("Max"))
					{
						max = ToolFunctions.ToUltraDouble(node.GetAttribute("Max"));
					}

					if (node.HasAttribute("MaxVariable"))
					{
						varname = node.GetAttribute("MaxVariable");
						id = dtm.BOModule.GetIdByName(CWBaseDefinitions.DATASET.SSU, varname);

						if (id > 0)
						{
							max = Convert.ToSingle(dtm.BOModule.GetObject(CWBaseDefinitions.DATASET.SSU, id).Value);
						}
					}

					// A reversed entry collapses to the single point max, so an entry with only
					// Min set (max still 0) accepts nothing but 0 unless min is also 0 or below.
					if (min > max)
					{
						min = max;
					}

					// The overall limits are the union of all entries and are used only for
					// clamping; a value between two disjoint entries clamps to the overall
					// minimum.
					if (m_MinValue > min)
					{
						m_MinValue = min;
					}

					if (m_MaxValue < max)
					{
						m_MaxValue = max;
					}

					m_MinList.Add(min);
					m_MaxList.Add(max);

				}
			}
		}

		/// <summary>
		/// Releases the range lists.
		/// </summary>
		/// <param name="disposing">disposing scope</param>
		/// <returns>true if successfull</returns>
		override protected bool Dispose (bool disposing)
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
		/// Performs the validation
		/// </summary>
		/// <param name="datavalue">The new Value in the dataset (instance) to be validated</param>
		/// <returns>True is ok, false if validation failed</returns>
		internal override bool Validate(ref object datavalue, Hashtable addvars)
		{
			bool				eval = false;
			double				testvalue = ToolFunctions.ToDouble(datavalue);
			double				min = 0;
			double				max = 0;

			
			// Rewrites a zero input as a boxed int 0, so the caller gets a consistent zero object
			// even when the value is accepted.
			if (testvalue == 0)
			{
				datavalue = 0;
			}

			// Entries are checked in file order and the first one holding the value wins; bounds
			// are inclusive.
			for (int i = 0; i < m_MaxList.Count; i++)
			{
				min = (double)m_MinList[i];
				max = (double)m_MaxList[i];

				if (testvalue >= min && testvalue <= max)
				{
					eval = true;
					break;
				}
			}

			//overwrite with nearest fitting range
			if (eval == false)
			{
				if (testvalue > m_MaxValue)
					datavalue = m_MaxValue;
				else
					datavalue = m_MinValue;
			}


			return eval;
		}

		/// <summary>
		/// Returns the message id which will be shown in a popup if the value is invalid
		/// </summary>
		internal override string MessageId
		{
			get
			{
				return m_MessageId;
			}
		}

		/// <summary>
		/// Returns the message shown if the value is invalid.
		/// </summary>
		/// <returns>The message text, empty if no message id is defined</returns>
		internal override string GetMessage(CWBaseDTM dtm, string variablename, object oldvalue, object newvalue)
		{
			string returnvalue = "";

			if (m_MessageId != "")
			{
				double		min = 0;
				double		max = 0;

				// Only the first entry's bounds reach the message; with no entries both show as 0.
				if (m_MaxList.Count > 0)
				{
					min = (double)m_MinList[0];
					max = (double)m_MaxList[0];
				}

				// Message arguments are pipe-separated: old value, parameter label, min, max.
				returnvalue = ToolFunctions.GetLabel(dtm.Resource, "GLOBAL", m_MessageId, m_MessageId, oldvalue.ToString() + "|" + ToolFunctions.GetLabel(dtm.Resource, variablename) + "|" + min.ToString() + "|" + max.ToString(), false);
			}

			return returnvalue;
		}
		
	}
	#endregion

	#region "StringList"
	/// <summary>
	/// This class implements the validation which uses String list for validating string types.
	/// </summary>
	[ComVisible(false)]
	internal class ValidationRuleStringList : ValidationRule
	{
		ArrayList							m_List = new ArrayList();
		string								m_MessageId = "";

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="tracer">tracer</param>
		/// <param name="baseelement">The node containing the validation information</param>
		public ValidationRuleStringList(CWTracer tracer, XmlElement baseelement) : base (tracer)
		{
			string		itemvalue = "";

			if (baseelement.HasAttribute("Message"))
			{
				m_MessageId = baseelement.GetAttribute("Message");
			}

			//Code for parsing dom tree
			foreach(XmlNode childnode in baseelement.ChildNodes)
			{
				XmlElement node = childnode as XmlElement;
				if (node == null)
					continue;

				if (node.Name == "ITEMENTRY")
				{

					itemvalue = "";

					if (node.HasAttribute("Item"))
					{
						itemvalue = node.GetAttribute("Item");
					}


					m_List.Add(itemvalue);
				}
			}
		}

		/// <summary>
		/// Releases the item list.
		/// </summary>
		/// <param name="disposing">disposing scope</param>
		/// <returns>true if successfull</returns>
		override protected bool Dispose (bool disposing)
		{
			if (disposing)
			{
				m_List.Clear();
			}
			m_List = null;
			return true;

		}

		/// <summary>
		/// Performs the validation
		/// </summary>
		/// <param name="datavalue">The new Value in the dataset (instance) to be validated</param>
		/// <returns>True is ok, false if validation failed</returns>
		internal override bool Validate(ref object datavalue, Hashtable addvars)
		{
			bool				eval = false;

			for (int i = 0; i < m_List.Count; i++)
			{
				// Comparison is exact and case-sensitive on the value's text; an ITEMENTRY without
				// Item adds an empty string, which then matches an empty value.
				if (datavalue.ToString() == (string)m_List[i])
				{
					eval = true;
					break;
				}
			}

			return eval;
		}

		/// <summary>
		/// Returns the message id which will be shown in a popup if the value is invalid
		/// </summary>
		internal override string MessageId
		{
			get
			{
				return m_MessageId;
			}
		}

		/// <summary>
		/// Returns the message shown if the value is invalid.
		/// </summary>
		/// <returns>The message text, empty if no message id is defined</returns>
		internal override string GetMessage(CWBaseDTM dtm, string variablename, object oldvalue, object newvalue)
		{
			string returnvalue = "";

			if (m_MessageId != "")
			{
				// Arguments are old value and parameter label, pipe-separated.
				returnvalue = ToolFunctions.GetLabel(dtm.Resource, "GLOBAL", m_MessageId, m_MessageId, oldvalue.ToString() + "|"  + ToolFunctions.GetLabel(dtm.Resource, variablename), false);
			}
			return returnvalue;
		}
		
	}
	#endregion

}
