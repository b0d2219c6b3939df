/*
 * Holds four values for a single variable, fixed at construction and read through getters: its id,
 * a release communication value, its read-only handling and its initial online handling.
 */
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.General;
using System.Runtime.InteropServices;
using System.Xml.XPath;

namespace SELBERO.DTM.BusinessObject
{
	/// <summary>
	/// Class to store a variable object with readonly attributes and release communication value
	/// </summary>
	[ComVisible(false)]
	public class VariableDataItem: BaseClass
	{
		#region New/Delete

		/// <summary>
		/// No tracer is passed to the base class, so this object has no trace service.
		/// </summary>
		internal VariableDataItem(int variableid,object releasecommunicationvalue,enumReadOnlyHandling readonlyhandling,CWBaseDefinitions.HANDLING initialonlinehandling):base(null)
		{
			m_VariableId=variableid;
			m_ReleaseCommunicationValue=releasecommunicationvalue;
			m_ReadonlyHandling=readonlyhandling;
			m_InitialOnlineHandling=initialonlinehandling;
		}
		/// <summary>
		/// Holds no resources of its own, so disposal only reports success.
		/// </summary>
		protected override bool Dispose(bool disposing)
		{
			return true;
		}
		#endregion // New/Delete
		#region Properties

		public int VariableId
		{
			get
			{
				return m_VariableId;
			}
		}
		public object ReleaseCommunicationValue
		{
			get
			{
				return m_ReleaseCommunicationValue;
			}
		}
		public enumReadOnlyHandling ReadonlyHandling
		{
			get
			{
				return m_ReadonlyHandling;
			}
		}
		public CWBaseDefinitions.HANDLING InitialOnlineHandling
		{
			get
			{
				return m_InitialOnlineHandling;
			}
		}
		#endregion properties
		#region private
		private int m_VariableId;
		private object m_ReleaseCommunicationValue;
		private CWBaseDefinitions.HANDLING m_InitialOnlineHandling;
		/// <summary>
		/// The ReadWrite initializer is overwritten by the constructor in every case.
		/// </summary>
		private enumReadOnlyHandling m_ReadonlyHandling=enumReadOnlyHandling.ReadWrite;
		#endregion //private
	
	}//class VariableDataItem



}//namespace SELBERO.DTM.BusinessObject
