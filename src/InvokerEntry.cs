/// <summary>
/// Holds two public integer fields, Index and Kind, as a mutable value type.
/// </summary>
internal struct InvokerEntry
{
    public int Index;

    public int Kind;
}
