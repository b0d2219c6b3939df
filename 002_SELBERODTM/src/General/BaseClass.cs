using System;
using System.Xml.XPath;
using System.Runtime.InteropServices;
namespace SELBERO.DTM.General
{
	/// <summary>
	/// Base class for additional object oriented functionality like the Dispose interface.
	/// </summary>
	[ComVisible(false)]
	public abstract class BaseClass
		: IDisposable
	{
		#region public methods		

		/// <summary>
		/// Returns true when cleanup finished; only then is finalization suppressed. Called with
		/// false from the finalizer, where other managed objects must not be touched.
		/// </summary>
		abstract protected bool Dispose(bool disposing);
		public BaseClass(CWGenericBase.CWTracer tracer)
		{
			m_Tracer=tracer;
		}
		#endregion //public methods
		#region IDisposable Interface

		/// <summary>
		/// Finalizer path: runs only if Dispose() was never called or an override returned false.
		/// </summary>
		~BaseClass()
		{
			Dispose(false);
		}

		/// <summary>
		/// Frees unmanaged, dependent managed and independent managed Ressources. 
		/// </summary>
		/// <remarks>Normally this method is not called by the user. When it is not called
		/// by the user it is called from the garbage collector through its finialize mechanism.
		/// When the dispose method is not called through the user it will be called with disposing=false
		/// and so will free only unmanaged ressources.
		/// When the user calls the dispose method, it will be called with disposing=true and so
		/// will free all unmanaged, dependent und independent managed ressources.</remarks>
		public void Dispose()
		{
			// Repeated calls are ignored once disposed, so overrides run at most once through this
			// path.
			if (!m_Disposed)
			{
				// Set before the override runs so it can check IsDisposing; it is never reset,
				// even if cleanup fails.
				m_Disposing=true;
				if (Dispose(true))
				{
					GC.SuppressFinalize(this);
				}
				// Marked disposed even when the override returned false, so a later Dispose() will
				// not retry.
				m_Disposed=true;
			}		
		}
		public bool IsDisposed{get{return m_Disposed;}}

		public bool IsDisposing{get{return m_Disposing;}}

		#endregion //IDisposable
		#region private
		private bool m_Disposed; //stores the disposed state.
		private bool m_Disposing; //stores the disposing state.
		// transient trace service for collecting runtime information of this class
		private CWGenericBase.CWTracer m_Tracer;
		protected CWGenericBase.CWTracer Tracer{get{return m_Tracer;}}
		#endregion private//private

	}
}
