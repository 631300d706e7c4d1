namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed class FunctionQueueEditorTable
    {
        /// <summary>
        /// This holds the caller's array reference, not a copy, so later changes by the caller show
        /// through here.
        /// </summary>
        internal byte[] data;

        internal FunctionQueueEditorTable(byte[] Assembly)
        {
            this.data = Assembly;
        }

    }
}
