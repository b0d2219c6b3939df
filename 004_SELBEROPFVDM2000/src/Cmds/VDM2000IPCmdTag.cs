/*
 * Reads and writes two free-text fields, the user tag and user notes, with get_parameter and
 * set_parameter. Values pass through DecodeString when read and EncodeString when written, so the
 * stored objects hold plain text.
 */
using SELBERO.DTM.Cmds;
using SELBERO.DTM.BusinessObject;
using CWBaseDefinitions;
using CWGenericBase;
using CWIPSDKHTTP;
using System.Collections;
using SELBERO.DTM.General;
using System.Text;
using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.Cmds
{
	[ComVisible(false)]
	public class VDM2000IPCmdTag: 
           SELBERO.PROTOCOL.VDM2000IP.Cmds.VDM2000IPBaseCmd
	{
		public const string CHASHKEY = "CmdTag";

		private const int CVARTAG = 0;
		private const int CVARUSERNOTES = 1;

		#region Constructors

		public VDM2000IPCmdTag(BaseBo bo,
			                                           int vartag, int varusernotes
                                       ): base(bo, 
			"", 
			"CmdTag",
			vartag, new int[]{varusernotes})
		{
		}
		#endregion
				
		protected override bool SetHTTPCmdData(string response)
		{
			bool bOk = false;
			Hashtable responseparams = GetRepsonseHashList(response);

			if (responseparams != null)
			{
				CWGenericDataType gobject;


				gobject = GetObject(CVARTAG);
				if (gobject != null)
				{
					// A missing "user_tag" gives an empty string before decoding.
					gobject.Value = DecodeString(GetCmdItem(responseparams, "user_tag", ""));
					// Success is set by each object that exists, so one present object is enough.
					bOk = true;
				}


				gobject = GetObject(CVARUSERNOTES);
				if (gobject != null)
				{
					gobject.Value = DecodeString(GetCmdItem(responseparams, "user_notes", ""));
					bOk = true;
				}

			}

			return bOk;			
		}

		protected override string GetHTTPCmdData()
		{
			string data = "cmd/get_parameter";
				
			data += "?list=" + "user_tag" + ";user_notes";
		
			return data;
		}

		protected override string GetHTTPWriteCmdData()
		{
			StringBuilder sb = new StringBuilder();
			CWGenericDataType gobject;

			gobject = GetObject(CVARTAG);
			if (gobject != null)
			{
				if (sb.Length != 0)
				{
					sb.Append("&");
				}
				sb.Append("user_tag" + "=");
				// The object's value is formatted as text and encoded before it is added, so the
				// stored text is never sent raw.
				sb.Append(EncodeString(gobject.Value.ToString()));
			}

			gobject = GetObject(CVARUSERNOTES);
			if (gobject != null)
			{
				if (sb.Length != 0)
				{
					sb.Append("&");
				}
				sb.Append("user_notes" + "=");
				sb.Append(EncodeString(gobject.Value.ToString()));
			}

			// This gives text such as "cmd/set_parameter?user_tag=...&user_notes=...", with the
			// command in front because it is inserted last.
			sb.Insert(0, "?");
			sb.Insert(0, "cmd/set_parameter");
			return sb.ToString();
		}
	}
}
