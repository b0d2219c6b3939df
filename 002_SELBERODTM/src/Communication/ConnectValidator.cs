using CWGenericBase;
using CWBaseDefinitions;
using SELBERO.DTM.General;
using cwt=CWGenericBase.TRACE_MODULE;
using System.Runtime.InteropServices;
namespace SELBERO.DTM.Communication
{
	/// <summary>
	/// Base class for Device validators
	/// </summary>
	[ComVisible(false)]
	public abstract class ConnectValidator
		:BaseClass, ITransactionCallback
	{
		#region Eventhandling
		public event DelegateValidateFinished ValidateFinished;
		#endregion Eventhandling

		#region New/Delete
		/// <summary>
		/// dtm must not be null, since its tracer is read before the field is set.
		/// </summary>
		public ConnectValidator(CWBaseDTM dtm)
			:base(dtm.Tracer)
		{
			m_Dtm=dtm;
		}
		/// <summary>
		/// Only drops the DTM reference; nothing else is owned here.
		/// </summary>
		protected override bool Dispose(bool disposing)
		{
			bool ret=false;
			if(disposing)
			{
				try
				{
					// kill independent managed objects
					ret=true;
				}
				catch
				{
				}
			}
			else
			{
				ret=true;
			}
			if(ret)
			{
				// kill dependent managed objects
				this.m_Dtm=null;
			}
			return ret;
		}
		#endregion New/Delete
		/// <summary>
		/// Raises ValidateFinished if anyone subscribed; derived classes may override to add steps.
		/// </summary>
		protected virtual void OnValidateFinished(bool success)
		{
			if(ValidateFinished!=null)
			{
				ValidateFinished(this,success);
			}
		}
		#region Abstract methods
		public abstract TransactionQueue GetValidationTransactions();
		#endregion
		#region Propeties

		protected CWBaseDTM Dtm { get { return this.m_Dtm; }}
		#endregion Properties
		#region ITransactionCallback Interface
		/// <summary>
		/// For TransactionHandling.
		/// </summary>
		/// <param name="TBlock"> TransactionBlock.</param>
		/// <param name="blockState"> Tansactionblock state.</param>
		public abstract void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState);
		/// <summary>
		/// For TransactionHandling.
		/// </summary>
		/// <param name="TInfo"> Tansaction.</param>
		public abstract void OnTransactionResponse(BaseTransactionInfo TInfo);
		#endregion //ITransactionCallback Interface

		#region private
		private CWBaseDTM m_Dtm;//Reference to the used DTM object
		#endregion//private		
		
	}
}
