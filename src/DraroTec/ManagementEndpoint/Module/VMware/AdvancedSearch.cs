namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed partial class AdvancedSearch
    {
        private int GetSnapshotCounter(object vm)
        {
            dynamic machine = vm;
            dynamic rootSnapshots = null;

            if (machine.snapshot != null)
            {
                rootSnapshots = machine.snapshot.rootSnapshotList;
            }

            return GetChilds(rootSnapshots);
        }

        /// <summary>
        /// The list is dynamic, so it must have a Length and be enumerable, and each item needs a
        /// childSnapshotList member, all resolved at runtime.
        /// </summary>
        private int GetChilds(object list)
        {
            dynamic snapshots = list;
            int snapshotCounter = 0;

            // A null list holds no snapshots.
            if (snapshots == null)
            {
                return 0;
            }

            foreach (var item in snapshots)
            {
                snapshotCounter = snapshotCounter + GetChilds(item.childSnapshotList);
            }

            // For example, a list of two leaf items gives 2 + (0 + 0) = 2.
            return snapshots.Length + snapshotCounter;
        }
    }
}
