using System;

namespace Ras
{
    /// <summary>
    /// Holds a size and a data field, with pbEapInfo stored as a 32-bit integer.
    /// </summary>
    struct RASEAPINFO
    {
        public UInt32 dwSizeofEapInfo;
        public Int32 pbEapInfo;
    }
}
