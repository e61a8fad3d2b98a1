/*
 * Index option values backed by short, with Idx_None as the zero default.
 */
namespace Apollo
{
    public enum IndexOption:short
    {
        Idx_None = 0,
        Idx_Unique = 1,
        Idx_Empty = 2
    }
}
