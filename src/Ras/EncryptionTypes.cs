/*
 * Encryption settings as int, from ET_None at 0 to ET_Optional at 3.
 */
namespace Ras
{
    public enum EncryptionTypes:int
    {
        ET_None = 0x0,
        ET_Require = 0x1,
        ET_RequireMax = 0x2,
        ET_Optional = 0x3
    }
}
