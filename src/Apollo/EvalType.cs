/*
 * Evaluation result kinds; CannotEvaluate is 0 and the real types run from 1 to 4.
 */
namespace Apollo
{
    public enum EvalType:short
    {
        CannotEvaluate = 0,
        Character = 1,
        Numeric = 2,
        Logical = 3,
        DateString = 4
    }
}
