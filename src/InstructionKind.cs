/// <summary>
/// Numbers sixteen instruction kinds 1 to 16 after None at 0; the byte base type stores each value
/// in one byte.
/// </summary>
internal enum InstructionKind : byte
{
    None = 0,
    Kind1 = 1,
    Kind2 = Kind1 + 1,
    Kind3 = Kind2 + 1,
    Kind4 = Kind3 + 1,
    Kind5 = Kind4 + 1,
    Kind6 = Kind5 + 1,
    Kind7 = Kind6 + 1,
    Kind8 = Kind7 + 1,
    Kind9 = Kind8 + 1,
    Kind10 = Kind9 + 1,
    Kind11 = Kind10 + 1,
    Kind12 = Kind11 + 1,
    Kind13 = Kind12 + 1,
    Kind14 = Kind13 + 1,
    Kind15 = Kind14 + 1,
    Kind16 = Kind15 + 1,
}
