/*
 * Exposes a record's size and alias, fills the record from a string, and reads fields by name.
 */
namespace Apollo
{
    public interface IDbfFile
    {
        int SizeOf { get; }
        string Alias { get; }
        void InitializeRecord(string sRecord);
        object this[string fieldName] { get; }
    }
}
