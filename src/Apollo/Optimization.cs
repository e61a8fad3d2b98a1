/*
 * Optimization levels None, Part and Full valued 0 to 2, with None as the default.
 */
namespace Apollo
{
    public enum Optimization:int
    {
        None = 0,
        Part = 1,
        Full = 2
    }
}
