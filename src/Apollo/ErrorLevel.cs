/*
 * Error levels with implicit values: None is 0, Fatal is 1 and Standard is 2.
 */
namespace Apollo
{
    public enum ErrorLevel:short
    {
        None,
        Fatal,
        Standard
    }
}
