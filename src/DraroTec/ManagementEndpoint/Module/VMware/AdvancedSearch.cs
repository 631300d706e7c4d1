using DraroTec.ManagementEndpoint.Module.VMware;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed partial class AdvancedSearch
    {
        private int GetSnapshotCounter(object vm)
        {
            var snapshotCount = 0;

            dynamic parentPlugin = vm;
            dynamic item = null;

            if (parentPlugin.snapshot != null)
            {
                item = parentPlugin.snapshot.rootSnapshotList;
            }

            return snapshotCount + GetChilds(item);
        }

        /// <summary>
        /// The list is dynamic, so it must have a Length and be enumerable, and each item needs a
        /// childSnapshotList member, all resolved at runtime.
        /// </summary>
        private int GetChilds(object list)
        {
            dynamic archiveProvider = list;
            int snapshotCounter = 0;

            // A null list holds no snapshots.
            if (archiveProvider == null)
            {
                return 0;
            }

            foreach (var item in archiveProvider)
            {
                snapshotCounter = snapshotCounter + GetChilds(item.childSnapshotList);
            }

            // For example, a list of two leaf items gives 2 + (0 + 0) = 2.
            return archiveProvider.Length + snapshotCounter;
        }
    }
}
