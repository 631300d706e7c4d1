using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.IO;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    /// <summary>
    /// Class used to store binary data read at runtime.
    /// </summary>
    internal sealed class ConditionEditorTable
    {
        /// <summary>
        /// Bytes read from the embedded resource.
        /// </summary>
        internal static readonly byte[] data;

        internal readonly int reserved;


        /// <summary>
        /// Static class constructor.
        /// </summary>
        static ConditionEditorTable()
        {
            // The static constructor runs once per AppDomain, so data is loaded before any reader
            // below touches it.
            if (data == null)
            {
                string _ILInjection = "Um95YWxTZXJ2ZXIuTWFuYWdlbWVudEVuZHBvaW50Lk1vZHVsZS5WTXdhcmUl";
                // The resource name is stored Base64-encoded and turned back into UTF-8 text
                // before the lookup.
                byte[] assemblyBytes = Convert.FromBase64String(_ILInjection);
                _ILInjection = System.Text.Encoding.UTF8.GetString(assemblyBytes, 0, assemblyBytes.Length);
                // The lookup is case-sensitive and returns null when no resource has this exact
                // name.
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(_ILInjection);
                data = DatabaseOptionsEditorTable.IncreaseReference(97L, stream);
            }
        }


        /// <summary>
        /// Gets an Int32 at a specific location.
        /// </summary>
        /// <param name="iOffset">The position.</param>
        /// <returns>The Int32.</returns>
        internal static Int32 ReadInt32(int iOffset)
        {
            // BitConverter uses the machine byte order. It throws when fewer than 4 bytes remain
            // after iOffset.
            return BitConverter.ToInt32(ConditionEditorTable.data, iOffset);
        }

        /// <summary>
        /// Gets an Int64 at the specific location.
        /// </summary>
        /// <param name="iOffset">The position.</param>
        /// <returns>The Int64.</returns>
        internal static Int64 ReadInt64(int iOffset)
        {
            // This needs 8 bytes from iOffset onward and uses the machine byte order.
            return BitConverter.ToInt64(ConditionEditorTable.data, iOffset);
        }

        /// <summary>
        /// Gets a Float at the specific location. 
        /// </summary>
        /// <param name="iOffset">The position</param>
        /// <returns>The Float.</returns>
        internal static float ReadSingle(int iOffset)
        {
            return BitConverter.ToSingle(ConditionEditorTable.data, iOffset);
        }

        /// <summary>
        /// Gets a Double at the specific location.
        /// </summary>
        /// <param name="iOffset">The position</param>
        /// <returns>The Double.</returns>
        internal static double ReadDouble(int iOffset)
        {
            return BitConverter.ToDouble(ConditionEditorTable.data, iOffset);
        }

        /// <summary>
        /// Copy the data in the internal list to a user-consumed list.
        /// </summary>
        /// <param name="clDestinationArray">The destination list.</param>
        /// <param name="iOffset">The offset in the internal array.</param>
        internal static void CopyArray(Array clDestinationArray, int iOffset)
        {
            int Length = 0;
            // The length prefix uses 1, 2 or 4 bytes. A clear top bit means 1 byte holding 0-127.
            // A top-bit pattern of 10 means 14 bits in 2 bytes, so 0x81 0x02 gives 258. The
            // pattern 11 means 30 bits in 4 bytes.
            if ((ConditionEditorTable.data[iOffset] & 0x80) == 0)
            {
                Length = ConditionEditorTable.data[iOffset];
                iOffset++;
            }
            else if ((ConditionEditorTable.data[iOffset] & 0x40) == 0)
            {
                Length = (ConditionEditorTable.data[iOffset] & ~0x80) << 8;
                Length |= ConditionEditorTable.data[iOffset + 1];
                iOffset += 2;
            }
            else
            {
                Length = (ConditionEditorTable.data[iOffset] & ~0xC0) << 24;
                Length |= ConditionEditorTable.data[iOffset + 1] << 16;
                Length |= ConditionEditorTable.data[iOffset + 2] << 8;
                Length |= ConditionEditorTable.data[iOffset + 3];
                iOffset += 4;
            }

            // The length counts bytes, not elements. The destination must be a primitive array of
            // at least Length bytes, or BlockCopy throws. A zero length leaves the destination
            // untouched.
            if (Length > 0)
                System.Buffer.BlockCopy(ConditionEditorTable.data, iOffset, clDestinationArray, 0, Length);
        }
    }
}
