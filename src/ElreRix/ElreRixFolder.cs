/*
 * Wraps folder objects returned by the property collector as ElreRixFolder entities. A sequence of
 * ObjectContent results becomes an array with one wrapper per item, in input order.
 */
using System.Collections.Generic;

namespace ElreRix
{
    public class ElreRixFolder : ElreRixManagedEntity
    {
        #region Static Methods

        public static class PropertyPaths
		{
		    /// <summary>
		    /// The "Folder" property path
		    /// </summary>
		    public const string folder = "folder";

		    /// <summary>
		    /// Empty, so no folder-specific property paths are listed alongside the single folder
		    /// constant.
		    /// </summary>
		    public static readonly string[] All = new string[] { };// nothing!
        }

        public static ElreRixFolder[] FoldersFromObjectContents(IEnumerable<ObjectContent> objectContents)
        {
            var foldersInTheSystem = new List<ElreRixFolder>();
            // A null sequence yields an empty array rather than null.
            if (objectContents != null)
            {
                foreach (var objectContent in objectContents)
                {
                    var virtualFolder = new ElreRixFolder(objectContent);
                    foldersInTheSystem.Add(virtualFolder);
                }
            }
            return foldersInTheSystem.ToArray();
        }

        #endregion

        /// <summary>
        /// Initialize a new instance of the ElreRixFolder class.
        /// </summary>
        public ElreRixFolder(ObjectContent folderObject) : base(folderObject)
        {            
        }
    }
}
