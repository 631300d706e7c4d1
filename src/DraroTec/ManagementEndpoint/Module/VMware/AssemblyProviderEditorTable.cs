using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.IO;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    /// <summary>
    /// Class for the strings to be consumed by the class.
    /// </summary>
    internal sealed class AssemblyProviderEditorTable
    {
        /// <summary>
        /// Bytes read from the embedded resource.
        /// </summary>
        internal static readonly byte[] data;


        /// <summary>
        /// Static Constructor for the class.
        /// </summary>
        static AssemblyProviderEditorTable()
        {
            if (data == null)
            {
                // This resource name differs from the one in ConditionEditorTable, so strings are
                // loaded separately from the numeric data.
                string _ILInjection = "Um95YWxTZXJ2ZXIuTWFuYWdlbWVudEVuZHBvaW50Lk1vZHVsZS5WTXdhcmUk";
                byte[] assemblyBytes = Convert.FromBase64String(_ILInjection);
                _ILInjection = System.Text.Encoding.UTF8.GetString(assemblyBytes, 0, assemblyBytes.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(_ILInjection);
                data = DatabaseOptionsEditorTable.IncreaseReference(97L, stream);
            }
        }


        /// <summary>
        /// Returns a string literal at a certain offset.
        /// </summary>
        /// <param name="iOffset">The offset.</param>
        /// <returns>The string.</returns>
        internal static string GetString(int iOffset)
        {
            int Length = 0;
            // This uses the same 1/2/4-byte length prefix as ConditionEditorTable.CopyArray. Top
            // bit clear means 1 byte; pattern 10 means 14 bits; pattern 11 means 30 bits.
            if ((AssemblyProviderEditorTable.data[iOffset] & 0x80) == 0)
            {
                Length = AssemblyProviderEditorTable.data[iOffset];
                iOffset++;
            }
            else if ((AssemblyProviderEditorTable.data[iOffset] & 0x40) == 0)
            {
                Length = (AssemblyProviderEditorTable.data[iOffset] & ~0x80) << 8;
                Length |= AssemblyProviderEditorTable.data[iOffset + 1];
                iOffset += 2;
            }
            else
            {
                Length = (AssemblyProviderEditorTable.data[iOffset] & ~0xC0) << 24;
                Length |= AssemblyProviderEditorTable.data[iOffset + 1] << 16;
                Length |= AssemblyProviderEditorTable.data[iOffset + 2] << 8;
                Length |= AssemblyProviderEditorTable.data[iOffset + 3];
                iOffset += 4;
            }

            // The length is in bytes of UTF-16 text, so a length of 10 gives 5 characters. A zero
            // length returns String.Empty without decoding.
            if (Length <= 0) return String.Empty;
            string sLit = System.Text.Encoding.Unicode.GetString(AssemblyProviderEditorTable.data, iOffset, Length);
            // Interning makes repeated reads of the same text return one shared instance.
            return String.Intern(sLit);
        }
    }
}
