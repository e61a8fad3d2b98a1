/*
 * Interop struct with sequential layout whose inline strings are fixed-size, with character width
 * set by CharSet.Auto.
 */
using System;

using System.Runtime.InteropServices;

namespace Ras
{
    [StructLayout(LayoutKind.Sequential , CharSet = CharSet.Auto )]
    struct RASCONN
    {
        public int dwSize;
        public IntPtr hrasconn;
        /// <summary>
        /// ByValTStr embeds exactly SizeConst characters in the struct, including the terminator,
        /// so longer names are cut when marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string szEntryName;
        [MarshalAs(UnmanagedType.ByValTStr , SizeConst = 17)] 
        public string szDeviceType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)] 
        public string szDeviceName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szPhonebook;
        public int dwSubEntry;
        public GUID guidEntry;
    }
}
