/*
 * Scope bounds backed by short: Low is 0 and High is 1.
 */
namespace Apollo
{
    public enum Scope:short
    {
        Low = 0,
        High = 1
    }
}
