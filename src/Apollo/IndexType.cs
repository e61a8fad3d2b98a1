/*
 * Four index kinds, standard or conditional, each with a unique variant, numbered from 1.
 */
namespace Apollo
{
    public enum IndexType:short
    {
        Standard = 1,
        StandardUnique = 2,
        Conditional = 3,
        ConditionalUnique = 4
    }
}
