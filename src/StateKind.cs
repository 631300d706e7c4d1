/// <summary>
/// Lists five states numbered 1 to 5, with None as zero.
/// </summary>
internal enum StateKind
{
    None = 0,
    State1 = 1,
    State2 = State1 + 1,
    State3 = State2 + 1,
    State4 = State3 + 1,
    State5 = State4 + 1,
}
