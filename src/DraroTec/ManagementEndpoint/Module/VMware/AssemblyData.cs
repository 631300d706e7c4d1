namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed class AssemblyData
    {
        /// <summary>
        /// This holds the caller's array reference, not a copy, so later changes by the caller show
        /// through here.
        /// </summary>
        internal byte[] data;

        internal AssemblyData(byte[] assembly)
        {
            this.data = assembly;
        }

    }
}
