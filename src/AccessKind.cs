/// <summary>
/// Defines two access values, 1 and 2, each a single distinct bit.
/// </summary>
internal enum AccessKind
{
    First = 1,
    Second = First << 1,
}
