/*
 * Writes the business object's parameters to a text file as "name=value" lines and reads such
 * files back. One import writes the values straight into the business object and the other
 * collects them into a caller-supplied table. Export asks the user for a path with a save dialog.
 * It writes a device-name line and a timestamp line, then one line for each entry of the parameter
 * list, with the value looked up in the variables dataset. Both imports skip those two header
 * tags, match every other tag against the parameter list and ignore tags that are not in it.
 * Export and both imports trace any exception and return false.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.General;
using cwt=CWGenericBase.TRACE_MODULE;

namespace SELBERO.DTM.BusinessObject
{
	/// <summary>
	/// Summary description for ExportImportDeviceData.
	/// </summary>
	[ComVisible(false)]
	public class ExportImportDeviceData
		:BaseClass
	{
        #region New/delete
        /// <summary>
        /// The business object supplies the parameter list, the values and the label resources for
        /// export and both imports; Dispose clears the reference.
        /// </summary>
        public ExportImportDeviceData(CWTracer tracer,BaseBo bo)
			:base(tracer)
		{
			m_Bo=bo;
		}
		#endregion New/delete

		#region public
		public bool ExportToFile()
		{
			bool ret=false;
			try
			{
				Tracer.TraceIn();
				using (SaveFileDialog saveFile=new SaveFileDialog())
				{
					// Two filter entries with CSV first, so FilterIndex 1 (one-based) preselects
					// CSV; DefaultExt adds ".csv" when the user types a name without an extension.
					saveFile.Filter=
						ToolFunctions.GetLabel( m_Bo.DTMModule.Resource  ,  CLNG_SCOPE  ,  CLNG_FILTERCSV  , "CSV Files" , "" , false )+
						"(*.csv)|*.csv|"+
						ToolFunctions.GetLabel( m_Bo.DTMModule.Resource  ,  CLNG_SCOPE  ,  CLNG_FILTERTXT  , "Text Files" , "" , false )+
						"(*.txt)|*.txt";
					saveFile.FilterIndex=1;
					saveFile.DefaultExt="csv";
					saveFile.OverwritePrompt=true;
					saveFile.ValidateNames=true;
					saveFile.RestoreDirectory=true;

					// ret takes the dialog result, so Cancel returns false without opening a file.
					if( ret=(saveFile.ShowDialog()==DialogResult.OK) )
					{
						Stream stream=saveFile.OpenFile();
						// If the stream cannot be written, nothing is written and the method
						// reports false, but the stream is still closed below.
						if( stream.CanWrite )
						{
							int i;
							StreamWriter output=new StreamWriter(stream);
							ArrayList pl=null;
							CWGenericDataType dt=null;
							// The two header lines use the reserved tags, e.g. "#TIME#=yyyy/MM/dd
							// HH:mm:ss" in local 24-hour time; both imports skip these tags.
							output.WriteLine(CDEVICE+"="+m_Bo.DTMModule.DtmDeviceName);				//write Devicename
							output.WriteLine(CTIME+"="+DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));	//write Export timestamp
							pl=m_Bo.ParameterList;
							for(i=0;i<pl.Count;i++)
							{
								// Each parameter name is mapped to its id in the variables
								// dataset, and the object's String value is written after the name
								// and "=".
								dt=m_Bo.GetObject(DATASET.ds_Variables,m_Bo.GetIdByName(DATASET.ds_Variables,(string)pl[i]));
								output.WriteLine((string)pl[i]+"="+dt.String);
							}
							// Closing the writer flushes its buffered text to the stream before
							// the stream itself is closed.
							output.Close();
						}
						else
						{
							ret=false;
						}
						stream.Close();
					}
				}
				Tracer.TraceOut();
			}
			catch(Exception e)
			{
				ret=false;
				Tracer.Exception( cwt.TM_GENERAL , e );
			}
			return ret;
		}
		#endregion //public
		#region internal
		/// <summary>
		/// Returns false if the file does not exist or an exception occurs. Returns true once the
		/// whole file has been read, even if no tag matched a parameter.
		/// </summary>
		internal bool ImportFromFile(string filename)
		{
			bool ret=false;
			try
			{
				Tracer.TraceIn();
				ret=File.Exists(filename);
				if(ret)
				{
					string line,tag,dummy;
					int i;
                    ArrayList pl=null;
					CWGenericDataType dt=null;
					string pname="";
					ret=false;
					pl=m_Bo.ParameterList;

					using(StreamReader file=new StreamReader(filename))
					{
						while((line=file.ReadLine())!=null)
						{
							dummy=line;
							// NextString takes the tag before "=", and through the ref argument
							// leaves the remainder in dummy, which is then used as the value.
							tag=ToolFunctions.NextString(ref dummy,"=");
							if(tag!=CTIME && tag!=CDEVICE) //dont check device tag and timestamp
							{
								// Linear search over the parameter list; lines are applied in file
								// order, so a repeated tag overwrites the earlier value.
								for(i=0;i<pl.Count;i++)
								{
									pname=(string)pl[i];
									if(pname==tag)
									{
										dt=m_Bo.GetObject(DATASET.ds_Variables,m_Bo.GetIdByName(DATASET.ds_Variables,pname));
										m_Bo.FillBoValue(dt,true,dummy);
										break;
									}
								}
							}
						}
					}
					ret=true;
				}
				Tracer.TraceOut();
			}
			catch(Exception e)
			{
				Tracer.Exception( cwt.TM_GENERAL , e );
			}
			return ret;
		}
		/// <summary>
		/// Same parsing as the other overload, but matched values go into defvaluelist keyed by
		/// parameter name, not into the business object. A null table makes the first match throw,
		/// which is traced and returns false.
		/// </summary>
		internal bool ImportFromFile(string filename,Hashtable defvaluelist)
		{
			bool ret=false;
			try
			{
				Tracer.TraceIn();
				ret=File.Exists(filename);
				if(ret)
				{
					string line,tag,dummy;
					int i;
					ArrayList pl=null;
					string pname="";
					ret=false;
					pl=m_Bo.ParameterList;

					using(StreamReader file=new StreamReader(filename))
					{
						while((line=file.ReadLine())!=null)
						{
							dummy=line;
							tag=ToolFunctions.NextString(ref dummy,"=");
							if(tag!=CTIME && tag!=CDEVICE) //dont check device tag and timestamp
							{
								for(i=0;i<pl.Count;i++)
								{
									pname=(string)pl[i];
									if(pname==tag)
									{
										// Hashtable.Add throws on an existing key, so the old
										// entry is removed first; the last occurrence in the file
										// wins.
										if(defvaluelist.ContainsKey(pname))
										{
											defvaluelist.Remove(pname);
										}
										defvaluelist.Add(pname,dummy);
										break;
									}
								}
							}
						}
					}
					ret=true;
				}
				Tracer.TraceOut();
			}
			catch(Exception e)
			{
				Tracer.Exception( cwt.TM_GENERAL , e );
			}
			return ret;
		}
		#endregion //internal
		#region private
		const string CLNG_SCOPE="frmExport";
		const string CLNG_FILTERCSV="FilterCsv";
		const string CLNG_FILTERTXT="FilterTxt";
		/// <summary>
		/// Reserved tags for the header lines; they must not equal any parameter name, or that
		/// parameter would be skipped on import.
		/// </summary>
		const string CDEVICE="#DEVICE#";
		const string CTIME="#TIME#";
		/// <summary>
		/// Both branches end with ret true, so the business object reference is cleared on every
		/// call.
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
				m_Bo=null;
			}
			return ret;
		}
		private BaseBo m_Bo;
		#endregion //private
	}//class ExportImportDeviceData
}//namespace SELBERO.DTM.BusinessObject
