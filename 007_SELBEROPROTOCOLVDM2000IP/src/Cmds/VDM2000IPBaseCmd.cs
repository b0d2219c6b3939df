/*
 * Provides the shared base for VDM2000IP device commands that run as text requests, plus static
 * helpers that turn a device's line-oriented, JSON-like reply into a Hashtable and read typed
 * values from it. A read goes from GetReadTransaction to GetTransaction, which packs the command
 * text from GetHTTPCmdData into a transaction. When the reply arrives, SetCmdData hands the
 * response string to the subclass's SetHTTPCmdData and then releases the transaction. Writes go
 * through GetWriteTransaction, which asks the subclass for a command path and a POST body.
 * Warnings collected by AddCmdWarning are cleared at the start of each read or write.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Security.Cryptography;

using Jigfdt.Fdt100;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.BusinessObject;
using CWGenericBase;
using SELBERO.DTM.General;

namespace SELBERO.PROTOCOL.VDM2000IP.Cmds
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class VDM2000IPBaseCmd : BaseCmd
    {
        private string m_Cmd = "";
        /// <summary>
        /// Stays null until AddCmdWarning adds the first entry, and GetReadTransaction and
        /// GetWriteTransaction reset it to null, so callers must treat null as no warnings.
        /// </summary>
        private List<string>  m_CmdWarningList = null;

        public static string DecodeString(string text)
        {
            StringBuilder builder = new StringBuilder(text.Length);
            char[] chArray = text.ToCharArray();
            for (int i = 0; i < chArray.Length; i++)
            {
                char ch = chArray[i];
                if ((ch == '\\') || ((int)ch == 65533))
                {
                    if (chArray[i + 1] == 'u')
                    {
                        builder.Append(char.ConvertFromUtf32(Int32.Parse(text.Substring(i + 2, 4), NumberStyles.HexNumber)));
                        i += 5;
                    }
                }
                else
                {
                    builder.Append(chArray[i]);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Percent-encodes the text with Uri.EscapeDataString, so reserved characters such as
        /// '&amp;' or '=' become %XX and the value can sit inside a query string.
        /// </summary>
        public static string EncodeString(string text)
        {
            string textcoded = Uri.EscapeDataString(text);
            return textcoded;
        }

        /// <summary>
        /// Turns standard Base64 into the URL-safe alphabet: it drops everything from the first '='
        /// on, then maps '+' to '-' and '/' to '_'. Example: "ab+/==" becomes "ab-_".
        /// </summary>
        public static string EncodeBase64url(string base64text)
        {
            string result = base64text;
            result = result.Split('=')[0];
            result = result.Replace('+', '-');
            result = result.Replace('/', '_');
            return result;
        }

        /// <summary>
        /// Reads a numeric reply value with invariant culture, so "1.5" parses the same under any
        /// locale; a missing key or an unparsable value yields defvalue. A null table means no
        /// reply was parsed, and in that case only "error_code" is reported, as -1.
        /// </summary>
        public static double GetCmdItem(Hashtable resphash, String item, double defvalue)
        {
            double result = defvalue;
            if (resphash == null)
            {
                switch (item)
                {
                    case "error_code":
                        result = -1;
                        break;
                }
            }
            else if (resphash.ContainsKey(item))
            {
                try
                {
                    result = Convert.ToDouble(resphash[item].ToString(), CultureInfo.InvariantCulture);
                }
                catch
                {
                }
            }
            return result;
        }

        /// <summary>
        /// Same lookup as the double overload but as Int32, so a value such as "1.5" fails
        /// conversion and defvalue is returned.
        /// </summary>
        public static int GetCmdItem(Hashtable resphash, String item, int defvalue)
        {
            int result = defvalue;
            if (resphash == null)
            {
                switch (item)
                {
                    case "error_code":
                        result = -1;
                        break;
                }
            }
            else if (resphash.ContainsKey(item))
            {
                try
                {
                    result = Convert.ToInt32(resphash[item].ToString());
                }
                catch
                {
                }
            }
            return result;
        }

        /// <summary>
        /// With a null table it reports "-1" and "no connection" for the two error fields, so
        /// callers see a connection failure without a null check; other keys get defvalue.
        /// </summary>
        public static string GetCmdItem(Hashtable resphash, String item, string defvalue)
        {
            string result = defvalue;
            if (resphash == null)
            {
                switch (item)
                {
                    case "error_code":
                        result = "-1";
                        break;
                    case "error_text":
                        result = "no connection";
                        break;
                }
            }
            else if (resphash.ContainsKey(item))
            {
                result = resphash[item].ToString();
            }
            return result;
        }

        /// <summary>
        /// Splits a list value built by GetRepsonseHashList on ",\r\n" and strips one leading
        /// quote, plus a matching trailing one, from each entry. Example: the stored value
        /// "\"a\",\r\n\"b\"" yields ["a", "b"]. Returns null when the key is absent or its value is
        /// empty.
        /// </summary>
        public static string[] GetCmdItemList(Hashtable resphash, String item)
        {
            String[] result = null;
            String resultString = GetCmdItem(resphash, item, "");
            if (resultString != "")
            {
                result = Regex.Split(resultString, ",\r\n");
                for (int i = 0; i < result.Length; i++)
                {
                    if (result[i].StartsWith("\""))
                    {
                        result[i] = result[i].Substring(1);
                        if (result[i].EndsWith("\""))
                        {
                            result[i] = result[i].Substring(0, result[i].Length - 1);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Parses a reply that has one "key": value pair per CRLF-separated line, skipping blank
        /// lines and lone braces. Returns null for an empty reply, so GetCmdItem falls back to its
        /// no-connection values.
        /// </summary>
        public static Hashtable GetRepsonseHashList(String response)
        {
            Hashtable result = null;
            if (response != "")
            {
                string[] itemstrings = Regex.Split(response, "\r\n");
                string keytring = "";
                string valuestring = "";
                result = new Hashtable();
                for (int i = 0; i < itemstrings.Length; )
                {
                    string itemline = itemstrings[i++];
                    if ((itemline != "") && (itemline != "{") && (itemline != "}"))
                    {
                        valuestring = itemline;
                        // NextString splits off the text before the ':' as the key and leaves the
                        // remainder in valuestring; the quotes around the key are then removed.
                        keytring = ToolFunctions.NextString(ref valuestring, ":").Replace("\"", "");
                        // Only the first occurrence of a key is stored; later lines with the same
                        // key are skipped one line at a time.
                        if (!result.ContainsKey(keytring))
                        {
                            // A value opening with '[' starts an array: the following lines, up to
                            // one that begins with ']', are joined with CRLF. Each element keeps
                            // its quotes and trailing comma for GetCmdItemList to split. Example:
                            // the lines "\"a\",", "\"b\"", "]" give "\"a\",\r\n\"b\"". If no ']'
                            // line comes, the array runs to the end of the reply.
                            if (valuestring.StartsWith("["))
                            {
                                StringBuilder valuestringbuilder = new StringBuilder();
                                while (i < itemstrings.Length)
                                {
                                    itemline = itemstrings[i++];
                                    if (itemline.StartsWith("]"))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        if (valuestringbuilder.Length > 0)
                                        {
                                            valuestringbuilder.Append("\r\n");
                                        }
                                        valuestringbuilder.Append(itemline);
                                    }
                                }
                                valuestring = valuestringbuilder.ToString();
                            }
                            else
                            {
                                // A scalar loses its trailing comma; then, if it starts with a
                                // quote, its first and last characters are cut off, so "\"x\","
                                // becomes "x".
                                if (valuestring.EndsWith(","))
                                {
                                    valuestring = valuestring.Substring(0, valuestring.Length - 1);
                                }
                                if (valuestring.StartsWith("\""))
                                {
                                    valuestring = valuestring.Substring(1, valuestring.Length - 2);
                                }
                            }
                            result.Add(keytring, valuestring);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// cmd is the request text that GetHTTPCmdData returns unless a subclass overrides it; the
        /// remaining arguments go to BaseCmd.
        /// </summary>
        public VDM2000IPBaseCmd(BaseBo bo, String cmd, String hashkey, int var, params Int32[] vars)
            : base(bo, hashkey, var, vars)
        {
            m_Cmd = cmd;
        }

        public string Cmd
        {
            get { return m_Cmd; }
        }

        public List<String> CmdWarningList
        {
            get { return m_CmdWarningList; }
        }

        /// <summary>
        /// Sets the dataset before creating the transaction. The transaction carries no post data
        /// and has its write flag off, which makes SetCmdData parse its reply.
        /// </summary>
        public BaseTransactionInfo GetTransaction(String commref, CWBaseDefinitions.DATASET dataset)
        {
            SELBERO.PROTOCOL.VDM2000IP.Communication.VDM2000IPTransactionInfo TInfo = null;
            base.Dataset = dataset;
            TInfo = new SELBERO.PROTOCOL.VDM2000IP.Communication.VDM2000IPTransactionInfo(null, "", commref, GetHTTPCmdData(), null, "", base.Hashkey, false);
            return TInfo;
        }

        /// <summary>
        /// Sealed to return null because requests for this protocol are text commands built by
        /// GetHTTPCmdData and GetHTTPWriteCmdData, not byte frames.
        /// </summary>
        protected sealed override byte[] GetCmdData()
        {
            return null;
        }

        /// <summary>
        /// Returns false for any transaction that is not a VDM2000IPTransactionInfo. A write
        /// transaction counts as success without its reply being examined. For a read, the response
        /// is passed to SetHTTPCmdData before Release, since Release sets Response to null.
        /// </summary>
        protected sealed override bool SetCmdData(BaseTransactionInfo info)
        {
            bool result = false;
            SELBERO.PROTOCOL.VDM2000IP.Communication.VDM2000IPTransactionInfo TInfo = info as SELBERO.PROTOCOL.VDM2000IP.Communication.VDM2000IPTransactionInfo;
            if (TInfo != null)
            {
                if (TInfo.WriteCmdFlag)
                {
                    result = true;
                }
                else
                {
                    result = SetHTTPCmdData(TInfo.Response);
                    TInfo.Release();
                }
            }
            return result;
        }

        public override BaseTransactionInfo GetReadTransaction(String commref)
        {
            m_CmdWarningList = null;
            return GetTransaction(commref, CWBaseDefinitions.DATASET.DATASET_READ);
        }

        /// <summary>
        /// GetHTTPWritePostData is called first because it fills contenttype through its out
        /// parameter. The transaction is created with the write flag set, so SetCmdData does not
        /// parse its reply.
        /// </summary>
        public override BaseTransactionInfo GetWriteTransaction(String commref)
        {
            SELBERO.PROTOCOL.VDM2000IP.Communication.VDM2000IPTransactionInfo TInfo = null;
            byte[] postdata = null;
            string contenttype = "";
            m_CmdWarningList = null;
            postdata = GetHTTPWritePostData(out contenttype);
            base.Dataset = CWBaseDefinitions.DATASET.DATASET_READ;
            TInfo = new SELBERO.PROTOCOL.VDM2000IP.Communication.VDM2000IPTransactionInfo(null, "", commref, GetHTTPWriteCmdData(), postdata, contenttype, base.Hashkey, true);
            return TInfo;
        }

        protected virtual String GetHTTPCmdData()
        {
            return m_Cmd;
        }

        /// <summary>
        /// The default reports failure; a subclass that reads data overrides it to parse the
        /// response string and return true on success.
        /// </summary>
        protected virtual bool SetHTTPCmdData(string response)
        {
            return false;
        }

        /// <summary>
        /// A subclass that supports writing must override this and GetHTTPWritePostData, since the
        /// defaults give an empty command and no body.
        /// </summary>
        protected virtual String GetHTTPWriteCmdData()
        {
            return "";
        }

        protected virtual byte[] GetHTTPWritePostData(out string contenttype)
        {
            contenttype = "";
            return null;
        }

        /// <summary>
        /// Looks up the reply value for name, falling back to an empty string when it is missing,
        /// and maps it to an id through BaseCmd.GetEnumId.
        /// </summary>
        protected int GetEnumId(Hashtable resphash, string name)
        {
            return base.GetEnumId(name, GetCmdItem(resphash, name, ""));
        }

        protected void AddCmdWarning(string text)
        {
            if (m_CmdWarningList == null)
            {
                m_CmdWarningList = new List<String>();
            }
            m_CmdWarningList.Add(text);
        }
    }
}
