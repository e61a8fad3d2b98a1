namespace Apollo
{
    /// <summary>
    /// Filter combine modes: New is 1, then And, Or, Xor and their Not forms.
    /// </summary>
    public enum RyoFilter:short
    {
        New = 1,
        And = 2,
        Or = 3,
        Xor = 4,
        AndNot = 5,
        OrNot = 6,
        XorNot = 7
    }
}
