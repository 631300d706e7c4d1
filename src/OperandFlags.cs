/*
 * Packs an operand kind into the low bits and independent option flags into higher bits.
 */
using System;

[Flags]
internal enum OperandFlags
{
    /// <summary>
    /// AND with 7 extracts the kind, 1 to 6.
    /// </summary>
    KindMask = 7,
    None = 0,
    Kind1 = None + 1,
    Kind2 = Kind1 + 1,
    Kind3 = Kind2 + 1,
    Kind4 = Kind3 + 1,
    Kind5 = Kind4 + 1,
    Kind6 = Kind5 + 1,
    /// <summary>
    /// Options begin at 16, so bit value 8 stays unused.
    /// </summary>
    Option1 = 16,
    Option2 = 2 * Option1,
    Option3 = 4 * Option1,
    Option4 = 8 * Option1,
    Option5 = 16 * Option1,
    Option6 = 32 * Option1,
}
