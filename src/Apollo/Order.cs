/*
 * Sort orders as int; Ascending is 0, so it is the default value.
 */
namespace Apollo
{
    public enum Order:int
    {
        Ascending = 0,
        Descending = 1
    }
}
