/*
 * Abstract base for device commands. Each command binds variable ids, builds read and write
 * transactions in subclasses, and parses responses through SetCmdData. Variables come either from
 * a fixed list given to the constructor or, when that list is empty, from ids passed to GetObject,
 * which are recorded in a dynamic list. After a successful response, both lists are used to reset
 * the variables' to-be-written state. Named enum translators map enum ids to strings, and
 * OnCmdReadResponse reports each read response.
 */
using System;
using System.Collections;
using CWGenericBase;
using CWBaseDefinitions;
using SELBERO.DTM.General;
using SELBERO.DTM.BusinessObject;
using System.Runtime.InteropServices;
using cwt=CWGenericBase.TRACE_MODULE;

namespace SELBERO.DTM.Cmds
{
	/// <summary>
	/// Summary description for BaseCmd.
	/// </summary>
	[ComVisible(false)]
	public abstract class BaseCmd: BaseClass
	{
		#region New/Delete

		/// <summary>
		/// var is added only when greater than zero, while vars are added unfiltered. For example,
		/// (bo, key, 0, 5, 7) gives the list [5, 7]. bo.Tracer is read before the body runs, so a
		/// null bo throws.
		/// </summary>
		public BaseCmd(BaseBo bo, string hashkey, int var,params int [] vars):base(bo.Tracer)
		{
			m_Bo=bo;
			m_Hashkey=hashkey;
			m_DynamicVarList=new System.Collections.Generic.List<int>();

			m_VarList=new ArrayList();
			if(var>0)
			{	
				m_VarList.Add(var);
			}
			if(vars!=null)
			{
				for(int i=0;i<vars.Length;i++)
				{
					m_VarList.Add(vars[i]);
				}
			}

			m_EnumTranslatorHash=new Hashtable();
		}
		protected override bool Dispose(bool disposing)
		{
			bool ret=false;
			m_Bo=null;
			m_VarList=null;
			m_EnumTranslatorHash=null;
			ret=true;
			return ret;
		}
		#endregion New/Delete
		#region Operations
		/// <summary>
		/// Hashtable.Add throws if a translator with the same name already exists.
		/// </summary>
		protected CmdEnumTranslator AddEnumTranslator(string name, int defaultenum,string defaultvalue)
		{
			CmdEnumTranslator ret=new CmdEnumTranslator(Tracer,name,defaultenum,defaultvalue);
			m_EnumTranslatorHash.Add(name,ret);
			return ret;
		}
		/// <summary>
		/// An unknown translator name gives "". A known name with an unknown id gives that
		/// translator's default value.
		/// </summary>
		protected string GetEnumValue(string name,int enumid)
		{
			string ret="";
			if(m_EnumTranslatorHash.ContainsKey(name))
			{
				CmdEnumTranslator et=(CmdEnumTranslator)m_EnumTranslatorHash[name];
				ret=et.GetEnumValue(enumid);
			}
			return ret;
		}
		/// <summary>
		/// An unknown translator name gives 0; a known name falls back to that translator's default
		/// id.
		/// </summary>
		protected int GetEnumId(string name,string value)
		{
			int ret=0;
			if(m_EnumTranslatorHash.ContainsKey(name))
			{
				CmdEnumTranslator et=(CmdEnumTranslator)m_EnumTranslatorHash[name];
				ret=et.GetEnumId(value);
			}
			return ret;
		}
		#endregion Operations
		#region Properties
		public virtual bool CmdSupported
		{
			get{return true;}
		}
		public virtual bool DownloadSupported
		{
			get{return true;}
		}
		public string Hashkey
		{
			get{return m_Hashkey;}
		}
		public ArrayList VarList
		{
			get{return m_VarList;}
		}
		#endregion Properties
		#region protected
		protected BaseBo Bo
		{
			get{return m_Bo;}
		}
		protected DATASET Dataset
		{
			get{return m_Dataset;}
			set{m_Dataset=value;}
		}

		/// <summary>
		/// With a fixed list, varindex is a position. Out of range or an id of zero or less gives
		/// null, e.g. with [5, 7], index 1 gives id 7 and index 2 gives null. With an empty list,
		/// varindex is used as the id itself and is remembered once found, so that responses also
		/// reset it.
		/// </summary>
		protected CWGenericDataType GetObject(int varindex)
		{
			CWGenericDataType ret=null;
			if(m_VarList.Count>0)
			{
				if(varindex>=0 && varindex<m_VarList.Count && ( ((int)m_VarList[varindex])>0) )
				{
					ret=m_Bo.GetObject(m_Dataset,((int)m_VarList[varindex]));
				}
			}
			else
			{
				ret=m_Bo.GetObject(m_Dataset,varindex);
				if(ret!=null && !m_DynamicVarList.Contains(varindex))
				{
					m_DynamicVarList.Add(varindex);
				}
			}
			return ret;
		}
		/// <summary>
		/// Subclasses override these; the default SetCmdData returning false makes every read
		/// response count as failed.
		/// </summary>
		protected virtual byte[] GetCmdData()
		{
			return null;
		}
		protected virtual bool SetCmdData(BaseTransactionInfo info)
		{
			return false;
		}

		#endregion protected
		#region Eventhandling
		public event DelegateOnCmdReadResponse OnCmdReadResponse;
		#endregion Eventhandling

		#region public
		/// <summary>
		/// SetCmdData runs only when the transaction result is TR_OK. Otherwise ret stays false,
		/// but the event is still raised. The lock keeps a temporary dataset swap from mixing with
		/// concurrent responses.
		/// </summary>
		public bool OnReadTransactionResponse(DATASET dataset, BaseTransactionInfo info)
		{
			bool ret=false;

			if(info.CommError==BaseTransactionInfo.TRANSACTION_RESULT.TR_OK)
			{
				bool setdatasuccess=true;

				lock(this)
				{
					//Explizit setting the remanent dataset due to interleaving here
					if(dataset!=m_Dataset)
					{
						// The requested dataset is set only while SetCmdData runs, and finally
						// restores the previous one even if parsing throws.
						DATASET ds=m_Dataset;
						m_Dataset=dataset;
						try
						{
							setdatasuccess=SetCmdData(info);
						}
						catch(Exception e)
						{
							throw e;
						}
						finally
						{
							m_Dataset=ds;
						}
					}
					else
					{
						setdatasuccess=SetCmdData(info);
					}
				}
				ret=setdatasuccess;

				// The to-be-written state is reset only for the variables dataset and only when
				// parsing succeeded.
				if(dataset==DATASET.ds_Variables)
				{
					if(setdatasuccess)
					{
						// reset reading is active bit in all variables of the command
						for(int i=0;i<m_VarList.Count;i++)
						{
							m_Bo.ResetBoValueToBeWrittenState((int)m_VarList[i]);
						}
						foreach (int dyn in this.m_DynamicVarList)
						{
							m_Bo.ResetBoValueToBeWrittenState(dyn);
						}
					}
				}

			}
			// Raised after the lock is released, with ret false for communication errors or failed
			// parsing as well.
			if(OnCmdReadResponse!=null)
			{
				OnCmdReadResponse(this,ret);
			}
			return ret;
		}
		/// <summary>
		/// Uses the current dataset, so no temporary swap takes place.
		/// </summary>
		public bool OnReadTransactionResponse(BaseTransactionInfo info)
		{
			return OnReadTransactionResponse(m_Dataset,info);
		}

		/// <summary>
		/// Write responses reset the to-be-written state of both variable lists on TR_OK, without
		/// parsing data or checking the dataset.
		/// </summary>
		public bool OnWriteTransactionResponse(BaseTransactionInfo info)
		{
			bool ret=false;
			if(info.CommError==BaseTransactionInfo.TRANSACTION_RESULT.TR_OK)
			{
				ret=true;
				// reset reading is active bit in all variables of the command
				for(int i=0;i<m_VarList.Count;i++)
				{
					m_Bo.ResetBoValueToBeWrittenState((int)m_VarList[i]);
				}
				foreach(int dyn in m_DynamicVarList)
				{
					m_Bo.ResetBoValueToBeWrittenState(dyn);
				}
			}
			return ret;
		}
		public abstract BaseTransactionInfo GetReadTransaction(string commref);
		public abstract BaseTransactionInfo GetWriteTransaction(string commref);


		#endregion public
		#region private
		private BaseBo m_Bo;
		private ArrayList m_VarList;
		private System.Collections.Generic.List<int> m_DynamicVarList;
		private Hashtable m_EnumTranslatorHash;
		private string m_Hashkey="";
		/// <summary>
		/// Default dataset; OnReadTransactionResponse changes it only temporarily.
		/// </summary>
		private DATASET m_Dataset=DATASET.ds_Variables;
		#endregion //private
	}
}
