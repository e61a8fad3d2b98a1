/*
 * Type codes in ranges: 1 to 3, 11 to 12, 21 to 24 and 31 to 33.
 */
namespace Apollo
{
    public enum RDEType:short
    {
        SdeNtx = 1,
        SdeFox = 2,
        SdeNsx = 3,
        AXSNTX = 11,
        AXSCDX = 12,
        CommaDelimited = 21,
        SdfFile = 22,
        TabDelimited = 23,
        SpaceDelimited = 24,
        OemNtx = 31,
        OemFox = 32,
        OemNsx = 33,
        /// <summary>
        /// The DBF and SIX names reuse values 1 to 3, so they are aliases of SdeNtx, SdeFox and
        /// SdeNsx.
        /// </summary>
        DBFNTX = 1,
        DBFIDX = 2,
        DBFNSX = 3,
        SIXNTX = 1,
        SIXFOX = 2,
        SIXNSX = 3
    }
}
