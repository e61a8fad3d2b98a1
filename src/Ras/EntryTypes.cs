/*
 * Entry kinds numbered 1 to 4; the zero default matches no member.
 */
namespace Ras
{
    public enum EntryTypes:int
    {
        RASET_Phone = 1,
        RASET_Vpn = 2,
        RASET_Direct = 3,
        RASET_Internet = 4
    }
}
