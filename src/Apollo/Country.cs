/*
 * Country settings as int values 0 through 6, plus WinDefault at 99.
 */
namespace Apollo
{
    public enum Country:int
    {
        American = 0,
        Ansi = 1,
        British = 2,
        French = 3,
        German = 4,
        Italian = 5,
        Spanish = 6,
        WinDefault = 99
    }
}
