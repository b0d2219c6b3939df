/*
 * Two-way map between integer enum ids and string values for one named enum. Lookups of unknown
 * keys fall back to the defaults set in the constructor. Items are added with AddItem, and BaseCmd
 * finds the translator by its name.
 */
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.General;
using System.Collections;
using System.Runtime.InteropServices;
using System.Xml.XPath;

namespace SELBERO.DTM.Cmds
{
	/// <summary>
	/// Summary description for CmdEnumTranslator.
	/// </summary>
	[ComVisible(false)]
	public class CmdEnumTranslator: BaseClass
	{
		#region New/Delete
		internal CmdEnumTranslator(CWTracer tracer, string name,int defaultenum, string defaultvalue)
			:base(tracer)
		{
			m_Name=name;
			m_DefaultEnum=defaultenum;
			m_DefaultValue=defaultvalue;
			m_ToEnumHash=new Hashtable();
			m_ToValueHash=new Hashtable();
		}
		protected override bool Dispose(bool disposing)
		{
			m_ToEnumHash=null;
			m_ToValueHash=null;
			return true;
		}
		#endregion // New/Delete
		#region Operations
		/// <summary>
		/// Both maps use Hashtable.Add, so each value and each id may be added once; a repeated one
		/// throws.
		/// </summary>
		public void AddItem(int enumid,string value)
		{
			m_ToEnumHash.Add(value,enumid);
			m_ToValueHash.Add(enumid,value);
		}
		/// <summary>
		/// Unmatched values return the default id, e.g. if "on" was never added, GetEnumId("on")
		/// returns the default.
		/// </summary>
		public int GetEnumId(string value)
		{
			int ret=m_DefaultEnum;
			if(m_ToEnumHash.ContainsKey(value))
			{
				ret=(int)m_ToEnumHash[value];
			}
			return ret;

		}
		public string GetEnumValue(int enumid)
		{
			string ret=m_DefaultValue;
			if(m_ToValueHash.ContainsKey(enumid))
			{
				ret=(string)m_ToValueHash[enumid];
			}
			return ret;
		}
		#endregion Operations
		#region Properties
		public string Name
		{
			get{return m_Name;}
		}
		#endregion Properties
		#region private
		private Hashtable m_ToValueHash;
		private Hashtable m_ToEnumHash;
		private int m_DefaultEnum;
		private string m_Name="";
		private string m_DefaultValue="";
		#endregion //private

	}
}
