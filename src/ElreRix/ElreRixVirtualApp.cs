/*
 * Wraps vApp objects from the property collector and resolves which datacenter a vApp lives in.
 * PropertyPaths picks the paths to request by API version, the static factory wraps each
 * ObjectContent, and ParentFolder and ParentVApp read those paths back. GetDataCenter follows
 * parent references upward through caller-supplied folder, vApp and datacenter lists, so those
 * lists must already hold the entities on the path.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreRix
{
    public class ElreRixVirtualApp : ElreRixManagedEntity
    {
        #region Static Methods

        public static class PropertyPaths
        {
            // http://www.vmware.com/support/developer/vc-sdk/visdk41pubs/ApiReference/vim.ManagedEntity.html
            public static readonly string parentFolder = "parentFolder";

            // http://www.vmware.com/support/developer/vc-sdk/visdk41pubs/ApiReference/vim.ResourcePool.html
            public static readonly string parentVApp = "parentVApp";

            public static string[] AllPropertiesValidForAPIVersion(Version apiVersion)
            {
                // Version 4.1 and later also request parentVApp; earlier versions get only
                // parentFolder, so ParentVApp reads as null there.
                if (apiVersion >= new Version(4, 1))
                {
                    return PropertyPaths.All;
                }
                else
                {
                    return PropertyPaths.AllPriorToV4_1;
                }
            }

            public static readonly string[] All = new string[]
			{
                parentFolder,
                parentVApp,
			};

            public static readonly string[] AllPriorToV4_1 = new string[]
			{ 
                parentFolder
			};
        }

        public static ElreRixVirtualApp[] VirtualAppsFromObjectContents(IEnumerable<ObjectContent> objectContents)
        {
            var virtualAppsInTheSystem = new List<ElreRixVirtualApp>();
            // A null sequence yields an empty array.
            if (objectContents != null)
            {
                foreach (var objectContent in objectContents)
                {
                    var virtualApp = new ElreRixVirtualApp(objectContent);
                    virtualAppsInTheSystem.Add(virtualApp);
                }
            }
            return virtualAppsInTheSystem.ToArray();
        }        

        #endregion

        /// <summary>
        /// Initialize a new instance of the ElreRixVirtualApp class.
        /// </summary>
        public ElreRixVirtualApp(ObjectContent virtualAppObject) : base(virtualAppObject)
        {            
        }

        public ManagedObjectReference ParentFolder { get { return ManagedEntityObject.GetPropertyValueOrDefault<ManagedObjectReference>(ElreRixVirtualApp.PropertyPaths.parentFolder); } }
        public ManagedObjectReference ParentVApp { get { return ManagedEntityObject.GetPropertyValueOrDefault<ManagedObjectReference>(ElreRixVirtualApp.PropertyPaths.parentVApp); } }

        /// <summary>
        /// Linear upward search to datacenter entity
        /// </summary>
        public ElreRixDatacenter GetDataCenter(IEnumerable<ElreRixFolder> folders, IEnumerable<ElreRixDatacenter> datacenters,IEnumerable<ElreRixVirtualApp> virtualApps)
        {            
            ManagedObjectReference parent = this.ParentFolder;
            // A vApp nested in another vApp has no parentFolder, so the search starts from the
            // parent vApp's folder instead; only one level of vApp nesting is resolved here.
            if (parent == null && this.ParentVApp != null)
            {
                parent = virtualApps?.FirstOrDefault(vApp => vApp.ManagedObjectReference.value == this.ParentVApp.value)?.ParentFolder;
            }
            
            // manual recursive search upwards to datacenter
            var datacenterMoRef = string.Empty;
            while (parent != null)
            {
                // A reference of type Datacenter, compared case-insensitively, ends the walk; for
                // vApp to folder F1 to folder F2 to datacenter D, F1 and F2 are found in the list
                // and D's value is kept.
                if (parent._type.Equals("datacenter", StringComparison.InvariantCultureIgnoreCase))
                {
                    datacenterMoRef = parent.value;
                    break;
                }

                var folder = folders.FirstOrDefault(f => f.ManagedObjectReference.value == parent.value);
                // A parent that is neither a datacenter nor a listed folder stops the search with
                // no datacenter.
                if (folder == null)
                    break;

                parent = folder.ParentFolder;
            }
           

            ElreRixDatacenter datacenterToUse = null;
            // An empty datacenterMoRef means no datacenter was reached, so null is returned; a
            // datacenter absent from the list also yields null.
            if (!String.IsNullOrEmpty(datacenterMoRef))
            {
                datacenterToUse = datacenters.FirstOrDefault(d => d.ManagedObjectReference.value == datacenterMoRef);
            }
            return datacenterToUse;
        }
    }
}
