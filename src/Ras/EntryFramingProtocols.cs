/*
 * Framing protocol bits 1, 2 and 4, so values can be combined bitwise.
 */
namespace Ras
{
    public enum EntryFramingProtocols:int
    {
        RASFP_Ppp = 0x1,
        RASFP_Slip = 0x2,
        RASFP_Ras = 0x4
    }
}
