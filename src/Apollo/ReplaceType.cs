/*
 * Replace value types as short codes; DateStr 1056 equals Char 1024 plus Julian 32, and Memo 3072
 * is 2048 plus 1024.
 */
namespace Apollo
{
    public enum ReplaceType:short
    {
        Integer = 1,
        Long = 2,
        Double = 8,
        Julian = 32,
        Logical = 128,
        Char = 1024,
        DateStr = 1056,
        Memo = 3072,
        Bitmap = 4096,
        BlobFile = 8192
    }
}
