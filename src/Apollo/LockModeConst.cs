/*
 * Two lock mode switches backed by short: 6 turns locks on and 7 turns them off.
 */
namespace Apollo
{
    public enum LockModeConst:short
    {
        Axs_LocksOn = 6,
        Axs_LocksOff = 7
    }
}
