/*
 * Result codes for appending a record: success is -1, and each failure has a positive code from 1
 * to 6.
 */
namespace Apollo
{
    public enum AppendErrorCode:short
    {
        RecordSuccessfullyAppended = -1,
        TableLockFailure = 1,
        FileSeekError = 2,
        FileWriteError = 3,
        KeyInsertionFailure = 4,
        TableIsReadOnly = 5,
        CurrentWorkAreaInvalid = 6
    }
}
