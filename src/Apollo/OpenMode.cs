/*
 * Open modes as int; ReadWrite is 0, so an unset OpenMode means read-write.
 */
namespace Apollo
{
    public enum OpenMode:int
    {
        ReadWrite = 0,
        ReadOnly = 1,
        Exclusive = 2
    }
}
