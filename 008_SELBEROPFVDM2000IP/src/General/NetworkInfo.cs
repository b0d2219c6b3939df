/*
 * Lists the local machine's IPv4 addresses through the Windows IP Helper function GetIpAddrTable.
 * GetLocalIpList calls it once with no buffer to learn the needed size, then allocates unmanaged
 * memory of that size and calls it again to fill the table. It reads the leading entry count,
 * copies each row into MIB_IPADDRROW, and formats the address as dotted text with IPToString. The
 * buffer is freed in a finally block whether or not the second call succeeds.
 */
using System;
using System.Runtime.InteropServices;
using System.Net;

namespace SELBERO.PF.VDM2000IP.General
{
    public class NetworkInfo
    {
        [DllImport("iphlpapi.dll", SetLastError = true)]
        static extern int GetIpAddrTable(IntPtr pIpAddrTable, ref int pdwSize, bool bOrder);

        /// <summary>
        /// Expects the address in host order and prints the highest byte first; masking with 0xFF
        /// discards the sign bits that shifting a negative int brings in, as happens for any first
        /// octet of 128 or more.
        /// </summary>
        static String IPToString(int ipaddr)
        {
            return String.Format("{0}.{1}.{2}.{3}",
                (ipaddr >> 24) & 0xFF,
                (ipaddr >> 16) & 0xFF,
                (ipaddr >> 8) & 0xFF,
                (ipaddr & 0xFF));
        }

        public static string[] GetLocalIpList()
        {
            // Stays null when the second call fails or the table is empty, so callers must handle
            // a null result as well as an array.
            string[] ipList = null;
            IntPtr buffer = IntPtr.Zero;
            // get needed size
            int size = 0;
            GetIpAddrTable(IntPtr.Zero, ref size, false);
            // allocate memory
            buffer = Marshal.AllocHGlobal(size);
            try
            {
                // Zero means success; on any other code nothing is read and null is returned.
                if (GetIpAddrTable(buffer, ref size, false) == 0)
                {
                    // retrieve size of structure
                    int structSize = Marshal.SizeOf(typeof(MIB_IPADDRROW));
                    // retrieve number of IP entries
                    int dwNumEntries = Marshal.ReadInt32(buffer);

                    // is there any data entry?
                    if (dwNumEntries > 0)
                    {
                        // get location of first element
                        long firstElement = buffer.ToInt64() + Marshal.SizeOf(structSize);

                        ipList = new string[dwNumEntries];

                        for (int i = 0; i < dwNumEntries; i++)
                        {
                            // create local copy
                            MIB_IPADDRROW row = (MIB_IPADDRROW)Marshal.PtrToStructure(new IntPtr(firstElement + (i * structSize)), typeof(MIB_IPADDRROW));

                            ipList[i] = IPToString(IPAddress.NetworkToHostOrder(row._address));
                        }
                    }
                }
            }
            finally
            {
                // free allocated memory
                if (buffer != IntPtr.Zero) Marshal.FreeHGlobal(buffer);
            }

            return ipList;
        }

        /// <summary>
        /// Field order and sizes must match the native row layout, because PtrToStructure copies it
        /// byte for byte.
        /// </summary>
        struct MIB_IPADDRROW
        {
            public int _address;
            public int _index;
            public int _mask;
            public int _broadcastAddress;
            public int _reassemblySize;
            public ushort _unused1;
            public ushort _type;
        }
    }
}
