/*
 * Loads a second assembly that is stored as a gzip-compressed manifest resource of this assembly,
 * and registers AppDomain handlers that serve it when the runtime asks for it. The static
 * constructor registers both handlers and then loads the embedded assembly once into a shared
 * static field. ResolveEmbeddedAssembly reads and decompresses the resource on normal loads.
 * ResolveLoadedAssembly answers reflection-only requests from that stored assembly. Callers use
 * the empty Initialize method only to make sure the static constructor has run.
 */
using System;
using System.IO;
using System.Reflection;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed class EmbeddedAssemblyResolver
    {
        #region Static Constructors

        /// <summary>
        /// Stays null if the load in the static constructor returns nothing. ResolveLoadedAssembly
        /// checks it before use.
        /// </summary>
        private static readonly Assembly embeddedAssembly;

        /// <summary>
        /// The handlers are registered before Assembly.Load, so ResolveEmbeddedAssembly is already
        /// attached when this constructor loads the resource-derived name.
        /// </summary>
        static EmbeddedAssemblyResolver()
        {
            AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += new ResolveEventHandler(ResolveLoadedAssembly);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveEmbeddedAssembly);

            var executingAssembly = Assembly.GetExecutingAssembly();
            var resourceName = GetResourceName(executingAssembly);

            EmbeddedAssemblyResolver.embeddedAssembly = Assembly.Load(resourceName);
        }

        #endregion Static Constructors

        #region Constructors

        public EmbeddedAssemblyResolver()
        {
        }

        /// <summary>
        /// Accessing any static member runs the static constructor first, so this empty call is
        /// enough to register the handlers and load the assembly.
        /// </summary>
        internal static void Initialize()
        {
        }

        #endregion Constructors

        #region Methods
        private static Assembly ResolveEmbeddedAssembly(object sender, ResolveEventArgs args)
        {
            Assembly executingAssembly;
            string resourceName;
            Stream stream;
            byte[] rawAssembly;

            executingAssembly = Assembly.GetExecutingAssembly();
            resourceName = GetResourceName(executingAssembly);
            // This is a substring match, so any requested name that contains the resource name,
            // such as a full name with version fields, gets the embedded assembly.
            if (args.Name.IndexOf(resourceName) != -1)
            {
                stream = executingAssembly.GetManifestResourceStream(resourceName);
                rawAssembly = ResourceHelper.DecompressGzip(97, stream);
                return Assembly.Load(rawAssembly);
            }
            return null;
        }

        private static string GetResourceName(Assembly assembly)
        {
            string name;
            int index;

            name = assembly.FullName;
            index = name.IndexOf(',');
            if (index >= 0)
            {
                name = name.Substring(0, index);
            }

            return name + '&';
        }

        private static Assembly ResolveLoadedAssembly(object sender, ResolveEventArgs args)
        {
            string name = null;

            string[] names = null;
            int index = 0;

            // When the embedded assembly is null, the final return yields null, which leaves
            // resolution to the runtime.
            if (EmbeddedAssemblyResolver.embeddedAssembly != null)
            {
                names = EmbeddedAssemblyResolver.embeddedAssembly.GetManifestResourceNames();

                for (index = 0; index < names.Length; index++)
                {

                    name = names[index];
                    // Unlike ResolveEmbeddedAssembly, this needs an exact match against one of the
                    // embedded assembly's resource names.
                    if (name == args.Name)
                    {
                        return EmbeddedAssemblyResolver.embeddedAssembly;
                    }
                }

                return null;
            }

            return EmbeddedAssemblyResolver.embeddedAssembly;
        }

        #endregion Methods

    }
}
