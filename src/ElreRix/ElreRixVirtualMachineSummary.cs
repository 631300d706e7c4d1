/*
 * Exposes the summary properties of a virtual machine ObjectContent as typed values.
 * PropertyPaths.All lists the dotted summary sub-paths to request. Each getter looks up its
 * matching path in the stored ObjectContent on every access, returning the type's default when
 * that path was not collected or its value cannot be cast.
 */
namespace ElreRix
{
    // VMware Virtual Machine Summary
    // https://www.vmware.com/support/developer/converter-sdk/conv60_apireference/vim.VirtualMachine.html#summary
    // https://www.vmware.com/support/developer/converter-sdk/conv60_apireference/vim.vm.Summary.html
    public class ElreRixVirtualMachineSummary
    {
        #region Static methods

        public static class PropertyPaths
        {
            /// <summary>
            /// The whole summary path, kept apart from All, which requests the individual
            /// sub-properties instead.
            /// </summary>
            public const string summary = "summary";

            public static readonly string config = "summary.config";
            public static readonly string customValue = "summary.customValue";
            public static readonly string guest = "summary.guest";
            public static readonly string overallStatus = "summary.overallStatus";
            public static readonly string quickStats = "summary.quickStats";
            public static readonly string runtime = "summary.runtime";          
            public static readonly string vm = "summary.vm";

            /// <summary>
            /// The getters match these exact dotted names, so the property collector must be asked
            /// for the sub-paths rather than summary alone for them to return values.
            /// </summary>
            public static readonly string[] All = new string[]
            {
                config,
                customValue,
                guest,
                overallStatus,
                quickStats,
                runtime,  
                vm,
            };
        }
            
        #endregion

        public ElreRixVirtualMachineSummary(ObjectContent virtualMachineObject)
        {
            this.VirtualMachineObject = virtualMachineObject;
        }

        /// <summary>
        /// Not null-checked; a null object makes every getter return its default.
        /// </summary>
        public ObjectContent VirtualMachineObject { get; private set; }
        public VirtualMachineConfigSummary Config { get { return VirtualMachineObject.GetPropertyValueOrDefault<VirtualMachineConfigSummary>(ElreRixVirtualMachineSummary.PropertyPaths.config); } }
        public CustomFieldValue[] CustomValue { get { return VirtualMachineObject.GetPropertyValueOrDefault<CustomFieldValue[]>(ElreRixVirtualMachineSummary.PropertyPaths.customValue); } }
        public VirtualMachineGuestSummary Guest { get { return VirtualMachineObject.GetPropertyValueOrDefault<VirtualMachineGuestSummary>(ElreRixVirtualMachineSummary.PropertyPaths.guest); } }
        /// <summary>
        /// OverallStatus is an enum, so a missing value reads as the enum's zero value rather than
        /// null.
        /// </summary>
        public ManagedEntityStatus OverallStatus { get { return VirtualMachineObject.GetPropertyValueOrDefault<ManagedEntityStatus>(ElreRixVirtualMachineSummary.PropertyPaths.overallStatus); } }
        public VirtualMachineQuickStats QuickStats { get { return VirtualMachineObject.GetPropertyValueOrDefault<VirtualMachineQuickStats>(ElreRixVirtualMachineSummary.PropertyPaths.quickStats); } }
        public VirtualMachineRuntimeInfo Runtime { get { return VirtualMachineObject.GetPropertyValueOrDefault<VirtualMachineRuntimeInfo>(ElreRixVirtualMachineSummary.PropertyPaths.runtime); } }
        public ManagedObjectReference VM { get { return VirtualMachineObject.GetPropertyValueOrDefault<ManagedObjectReference>(ElreRixVirtualMachineSummary.PropertyPaths.vm); } }
    }
}
