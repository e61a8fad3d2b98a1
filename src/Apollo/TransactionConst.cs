/*
 * Transaction operation codes 1 to 4: begin, commit, rollback and an active check.
 */
namespace Apollo
{
    public enum TransactionConst:short
    {
        Begin_Transaction = 1,
        Commit_Transaction = 2,
        Rollback_Transaction = 3,
        Isactive_Transaction = 4
    }
}
