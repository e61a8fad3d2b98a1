/*
 * String types backed by ushort: VB is 0 and C is 1.
 */
namespace Apollo
{
    public enum StringType:ushort
    {
        VB = 0,
        C = 1
    }
}
