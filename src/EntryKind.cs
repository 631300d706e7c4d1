/// <summary>
/// Lists entry kinds; None is zero, so a default Entry carries None.
/// </summary>
internal enum EntryKind
{
    None = 0,
    Kind1 = 1,
    Kind2 = Kind1 + 1,
    Kind3 = Kind2 + 1,
}
