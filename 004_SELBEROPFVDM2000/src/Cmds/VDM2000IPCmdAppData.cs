using System.Collections;
using System.Collections.Generic;
using System.Text;
using SELBERO.DTM.BusinessObject;
using CWGenericBase;
using SELBERO.DTM.General;
using SELBERO.PF.VDM2000.Dtm;
using SELBERO.PROTOCOL.VDM2000IP;
using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.Cmds
{
	/// <summary>
	/// Reads and writes the application data of the detection fields and the IO logic. The device
	/// keeps them as named text values; the names are the VAR member names of the variables.
	/// </summary>
	[ComVisible(false)]
	public class VDM2000IPCmdAppData:
           SELBERO.PROTOCOL.VDM2000IP.Cmds.VDM2000IPBaseCmd
	{
		public const string CHASHKEY = "CmdAppData";

		#region Constructors

		public VDM2000IPCmdAppData(BaseBo bo): base(bo,
			"",
			CHASHKEY,
			(int)VAR.VarFieldName1, GetAppDataVariables())
		{
		}
		#endregion

		/// <summary>
		/// The persistent field and channel variables after VarFieldName1, which the constructor
		/// passes first. The point counts go along with the outline, because DtmBo counts the
		/// points only when the GUI writes it. Field and gap sizes are left out, because DtmBo
		/// derives them from the object size, and the IO modes, because VDM2000IPCmdIq reads them.
		/// </summary>
		private static int[] GetAppDataVariables()
		{
			List<int> vars = new List<int>();
			for (int i = 0; i < 4; i++)
			{
				if (i > 0)
				{
					vars.Add((int)VAR.VarFieldName1 + i);
				}
				vars.Add((int)VAR.VarFieldData1 + i);
				vars.Add((int)VAR.VarFieldDataNumPoints1 + i);
				vars.Add((int)VAR.VarFieldDataNumPointsDisplay1 + i);
				vars.Add((int)VAR.VarFieldAlgorithm1 + i);
				vars.Add((int)VAR.VarFieldEnabled1 + i);
				vars.Add((int)VAR.VarFieldObjectSize1 + i);
				vars.Add((int)VAR.VarFieldEvaluateEnable1 + i);
				vars.Add((int)VAR.VarFieldEvaluation1 + i);
				vars.Add((int)VAR.VarFieldShadowThresholdEnable1 + i);
				vars.Add((int)VAR.VarFieldShadowThreshold1 + i);
				vars.Add((int)VAR.VarChannelUserTag1 + i);
				vars.Add((int)VAR.VarChannelNumOfSignals1 + i);
				vars.Add((int)VAR.VarChannelOutputPolarity1 + i);
				vars.Add((int)VAR.VarChannelPulseExtension1 + i);
				vars.Add((int)VAR.VarChannelOutputFunctionality1 + i);
			}
			// Inputs, invert flags and operators of all four channels lie in one run each.
			for (int id = (int)VAR.VarInputSignal1_1; id <= (int)VAR.VarInputInvert4_4; id++)
			{
				vars.Add(id);
			}
			for (int id = (int)VAR.VarInputLogOp12_1; id <= (int)VAR.VarInputLogOp1234_4; id++)
			{
				vars.Add(id);
			}
			return vars.ToArray();
		}

		/// <summary>
		/// An item the device holds no value for ("" or missing) leaves its variable as it is, so
		/// a device that was never written keeps the DTM's values.
		/// </summary>
		protected override bool SetHTTPCmdData(string response)
		{
			bool bOk = false;
			Hashtable responseparams = GetRepsonseHashList(response);

			if (responseparams != null)
			{
				CWGenericDataType gobject;
				for (int i = 0; i < VarList.Count; i++)
				{
					gobject = GetObject(i);
					if (gobject != null)
					{
						string value = DecodeString(GetCmdItem(responseparams, gobject.Name, ""));
						if (value != "")
						{
							if (gobject.Value is string)
							{
								gobject.Value = value;
							}
							else
							{
								gobject.Value = ToolFunctions.ToInt(value);
							}
						}
					}
				}
				bOk = true;
			}

			return bOk;
		}

		protected override string GetHTTPCmdData()
		{
			StringBuilder sb = new StringBuilder(VDM2000IPConsts.CCMD_GETAPPDATA + "?list=");
			CWGenericDataType gobject;
			for (int i = 0; i < VarList.Count; i++)
			{
				gobject = GetObject(i);
				if (gobject != null)
				{
					sb.Append(gobject.Name);
					sb.Append(";");
				}
			}
			return sb.ToString();
		}

		protected override string GetHTTPWriteCmdData()
		{
			StringBuilder sb = new StringBuilder();
			CWGenericDataType gobject;
			for (int i = 0; i < VarList.Count; i++)
			{
				gobject = GetObject(i);
				if (gobject != null)
				{
					if (sb.Length != 0)
					{
						sb.Append("&");
					}
					sb.Append(gobject.Name);
					sb.Append("=");
					sb.Append(EncodeString(gobject.Value.ToString()));
				}
			}
			sb.Insert(0, VDM2000IPConsts.CCMD_SETAPPDATA + "?");
			return sb.ToString();
		}
	}
}
