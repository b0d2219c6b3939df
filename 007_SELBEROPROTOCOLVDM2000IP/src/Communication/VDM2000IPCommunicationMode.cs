/*
 * Holds the communication mode and password mode strings that a connect request carried, fixed at
 * construction.
 */
using System;

namespace SELBERO.PROTOCOL.VDM2000IP.Communication
{
    public class VDM2000IPCommunicationMode
    {
        public readonly String CommMode = "";
        public readonly String CommPasswordMode = "";

        public VDM2000IPCommunicationMode(String commmode, String commpasswordmode)
        {
            CommMode = commmode;
            CommPasswordMode = commpasswordmode;
        }
    }
}
