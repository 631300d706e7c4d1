/// <summary>
/// Lists modes valued 0, 1, 2 and 4; Third is Second + 2, skipping 3.
/// </summary>
internal enum ModeKind
{
    None = 0,
    First = 1,
    Second = First + 1,
    Third = Second + 2,
}
