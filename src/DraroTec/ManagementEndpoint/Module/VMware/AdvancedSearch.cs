using DraroTec.ManagementEndpoint.Module.VMware;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed partial class AdvancedSearch
    {
        private int GetSnapshotCounter(object vm)
        {
            var snapshotCount = 1;

            dynamic parentPlugin = vm;
            dynamic item = null;

            if (parentPlugin.snapshot != null)
            {
                item = parentPlugin.snapshot.currentSnapshot;
            }

            return snapshotCount + GetChilds(item);
        }

        /// <summary>
        /// The list is dynamic, so it must have a Length and be enumerable, and each item needs a
        /// childSnapshot member, all resolved at runtime.
        /// </summary>
        private int GetChilds(object list)
        {
            dynamic archiveProvider = list;
            int snapshotCounter = 1;

            // A null list still counts as 1, so every leaf item adds 1 to its parent's total.
            if (archiveProvider == null)
            {
                return 1;
            }

            foreach (var item in archiveProvider)
            {
                snapshotCounter = snapshotCounter + GetChilds(item.childSnapshot);
            }

            // For example, a list of two leaf items gives 2 + (1 + 1 + 1) = 5.
            return archiveProvider.Length + snapshotCounter;
        }
    }
}
