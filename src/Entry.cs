/// <summary>
/// Holds an EntryKind tag beside an untyped object value, copied by value.
/// </summary>
internal struct Entry
{
    public EntryKind Kind;
    public object Value;
}
