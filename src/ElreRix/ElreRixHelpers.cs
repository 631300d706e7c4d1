/*
 * Turns vSphere method faults into error text and builds PropertyFilterSpec objects for the
 * property collector. EnrichErrorMessage appends each fault message to a base message with
 * sentence separators, and ErrorMessageForException feeds it a LocalizedMethodFault's localized
 * text and inner fault. GetSpecificTaskFilterSpec targets one task's info property.
 * GetSearchFilterSpec describes a walk of the inventory graph from a starting entity through named
 * traversal specs that refer to one another.
 */
using System;
using System.Linq;
using System.Text;

namespace ElreRix
{
    #region VIM API Helpers

    /// <summary>
    /// General helpers
    /// </summary>
    public static class ElreRixHelpers
    {
        /// <summary>
        /// Concatenates the text of each FaultMessage after the base message; for example
        /// "Operation failed" with one fault message "Disk full." gives "Operation failed. Disk
        /// full.".
        /// </summary>
        public static string EnrichErrorMessage(string message, MethodFault methodFault)
        {
            // With no fault or no FaultMessage array the message passes through untouched, so the
            // result may still be null on this path.
            if (methodFault == null || methodFault.FaultMessage == null)
            {
                return message;
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                // Trailing whitespace is trimmed so the separator check below sees the real last
                // character; a null message starts the builder empty.
                sb.Append((message ?? string.Empty).TrimEnd());

                foreach (var faultMessage in methodFault.FaultMessage)
                {
                    // A separator is written before every entry, including one whose text is
                    // empty: ". " unless the text so far ends in a period, in which case, as with
                    // an empty builder, only a space is added.
                    sb.Append(sb.Length > 0 && sb[sb.Length - 1] != '.' ? ". " : " ");

                    if (!String.IsNullOrEmpty(faultMessage.Message))
                    {
                        // Each appended fault text is also trimmed at the end, keeping the period
                        // test on the next pass accurate.
                        sb.Append(faultMessage.Message.TrimEnd());
                    }
                }
                message = sb.ToString();
            }
            return message;
        }

        /// <summary>
        /// Get the Error message for Exception
        /// This method was Based on the Message attribtue of LocalizedMethodFault
        /// After vSphere 5.0, this attribute was Deprecated and the recommended way is to get error message from Fault attribute.
        /// The method covers both
        /// </summary>
        /// <param name="methodFault">The LocalizedMethodFault.</param>
        /// <returns>A string Error message.</returns>
        public static string ErrorMessageForException(this LocalizedMethodFault methodFault)
        {
            // methodFault is dereferenced directly, so it must not be null; its LocalizedMessage
            // becomes the base text and Fault supplies the extra messages.
            string LocMessage = methodFault.LocalizedMessage;
            MethodFault Fault = methodFault.Fault;
            string RetVal = ElreRixHelpers.EnrichErrorMessage(LocMessage, Fault);
            return RetVal;
        }

        /// <summary>
        /// Gets the filter spec for Specific Task.
        /// </summary>
        /// <returns>PropertyFilterSpec.</returns>
        public static PropertyFilterSpec GetSpecificTaskFilterSpec(ManagedObjectReference taskMoRef)
        {
            // The spec selects exactly one object, the given task, with no selectSet, so the
            // property collector reports only that task's info property.
            return new PropertyFilterSpec()
            {
                objectSet = new ObjectSpec[] {
                    new ObjectSpec
                    {
                        obj = taskMoRef
                    }
                },
                propSet = new PropertySpec[] {
                    new PropertySpec
                    {
                        // The property spec's type must match the referenced object's managed type
                        // for the info path to be collected.
                        type = "Task",
                        pathSet = new string[] {
                            "info"
                        }
                    }
                }
            };
        }

        #region VMware "VirtualPlatform" ref code

        /// <summary>
        /// Builds a property filter spec that traverses the inventory starting at
        /// the specified entity and collects the properties given by the property spec.
        /// </summary>
        /// <param name="beginEntity">The entity the traversal starts at.</param>
        /// <param name="propSpec">The properties to collect.</param>
        /// <returns>PropertyFilterSpec for use in calls to
        /// CreateFilter()</returns>
        public static PropertyFilterSpec GetSearchFilterSpec(ManagedObjectReference beginEntity, PropertySpec propSpec)
        {
            // The caller's property spec decides which object types and paths are returned; the
            // traversal specs below only decide which objects are reached.
            return new PropertyFilterSpec
            {
                propSet = new PropertySpec[] { 
                    propSpec
            },

                objectSet = new ObjectSpec[] {
                new ObjectSpec
                {
                    // With skip set to false the starting entity itself is a candidate for the
                    // property spec, not just the objects reached from it.
                    obj = beginEntity,

                    skip = false,

                    selectSet = new SelectionSpec[] {
                        new TraversalSpec() {
                                    // Traversal specs refer to each other by name through
                                    // SelectionSpec entries, so every name must match its
                                    // definition exactly. This spec lists itself to recurse into
                                    // nested folders and fans out to the datacenter, compute
                                    // resource, host, vApp and resource pool specs. Those that
                                    // list folderTraversalSpec in turn let the walk continue into
                                    // folders found further down, while hToVmTraversalSpec and
                                    // crToRpTraversalSpec have no selectSet and end their branch.
                                    name = "folderTraversalSpec",
                                    type = "Folder",
                                    path = "childEntity",
                                    skip = false,
                                    selectSet = new SelectionSpec[]
                                    {
                                         new SelectionSpec { name = "folderTraversalSpec" }                                        
                                        ,new SelectionSpec { name = "datacenterVmTraversalSpec" }
                                        ,new SelectionSpec { name = "datacenterHostTraversalSpec" }
                                        ,new SelectionSpec { name = "datacenterCompResTraversalSpec" }
                                        ,new SelectionSpec { name = "crToRpTraversalSpec" }
                                        ,new SelectionSpec { name = "crToHostTraversalSpec" }
                                        ,new SelectionSpec { name = "hToVmTraversalSpec" }
                                        ,new SelectionSpec { name = "vAppTraversalSpec" }
                                        ,new SelectionSpec { name = "rpTraversalSpec" }                                  
                                    }
                                },
                        new TraversalSpec() {
                                    name = "datacenterHostTraversalSpec",
                                    type = "Datacenter",
                                    path = "hostFolder",
                                    skip = false,
                                    selectSet = new SelectionSpec[] { new SelectionSpec { name = "folderTraversalSpec" } }
                                },
                        new TraversalSpec() {
                                    name = "datacenterVmTraversalSpec",
                                    type = "Datacenter",
                                    path = "vmFolder",
                                    skip = false,
                                    selectSet = new SelectionSpec[] { new SelectionSpec { name = "folderTraversalSpec" } }
                                },
                        new TraversalSpec() {
                                    name = "crToRpTraversalSpec",
                                    type = "ComputeResource",
                                    path = "resourcePool",
                                    skip = false
                                },
                        new TraversalSpec() {
                                    name = "datacenterCompResTraversalSpec",
                                    type = "ComputeResource",
                                    path = "host",
                                    skip = false,
                                    selectSet = new SelectionSpec[] { new SelectionSpec { name = "crChildTraversalSpec" }
                                        ,new SelectionSpec { name = "hToVmTraversalSpec" }}
                                },
                        new TraversalSpec() {
                                    name = "crChildTraversalSpec",
                                    type = "HostSystem",
                                    path = "computeResource",
                                    skip = false,
                                    selectSet = new SelectionSpec[] { new SelectionSpec { name = "crChildTraversalSpec" }
                                        ,new SelectionSpec { name = "hToVmTraversalSpec" }}
                                },
                        new TraversalSpec() {
                                    name = "crToHostTraversalSpec",
                                    type = "ComputeResource",
                                    path = "host",
                                    skip = false,
                                    selectSet = new SelectionSpec[] { new SelectionSpec { name = "folderTraversalSpec" } }
                                },
                        new TraversalSpec() {
                                    name = "hToVmTraversalSpec",
                                    type = "HostSystem",
                                    path = "vm",
                                    skip = false
                                },
                        new TraversalSpec() {
                                    name = "vAppTraversalSpec",
                                    type = "VirtualApp",
                                    path = "vm",
                                    skip = false,
                                    selectSet = new SelectionSpec[] { new SelectionSpec { name = "folderTraversalSpec" } }
                                },
                        new TraversalSpec() {
                                    name = "rpTraversalSpec",
                                    type = "ResourcePool",
                                    path = "resourcePool",
                                    skip = false,
                                    selectSet = new SelectionSpec[] { new SelectionSpec { name = "folderTraversalSpec" } }
                                }
                    }
                }
            }
            };
        }

        #endregion
    }

    #endregion
}
