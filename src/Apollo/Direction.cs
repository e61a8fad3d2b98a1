/*
 * Two directions backed by short: Forward is 0, so it is the default value, and Backward is 1.
 */
namespace Apollo
{
    public enum Direction:short
    {
        Forward = 0,
        Backward = 1
    }
}
