/*
 * Names kinds of typed value, each stored in a single byte.
 */
using System;
using System.Xml.Serialization;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    /// <summary>
    /// Implicit numbering runs from None = 0 to UnsignedShort = 16; inserting a member renumbers
    /// every member after it.
    /// </summary>
    internal enum ValueKind : byte
    {
        None,

        Any,

        AnyType,

        Boolean,

        Byte,

        DateTime,

        Double,

        Float,

        Int,

        Long,

        SByte,

        Short,

        String,

        UnsignedByte,

        UnsignedInt,

        UnsignedLong,

        UnsignedShort,
    }
}
