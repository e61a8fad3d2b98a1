/*
 * Network protocol bits 1, 2 and 4 that can be combined bitwise.
 */
namespace Ras
{
    public enum EntryProtocols:int
    {
        RASNP_NetBEUI = 0x1,
        RASNP_Ipx = 0x2,
        RASNP_Ip = 0x4
    }
}
