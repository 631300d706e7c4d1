/*
 * Loads the module DLL, builds a client factory from it through reflection, and produces a client
 * object; it later releases that client. Connect resolves the DLL path, falling back to
 * FormAttributeLineSite's search, and then checks the assembly, the factory type and a required
 * method. It then calls two factory methods through reflection and creates the final client
 * through dynamic call sites, which are built once and cached in static fields. Disconnect
 * releases the client at once, except for one console type, where it releases it on a new thread
 * after a delay derived from startDelay.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using CytaTro.Server.DraroTec;
using System.Reflection;
using System.Runtime.CompilerServices;
using CytaTro.Server.DraroTec.Desktop;
using Microsoft.CSharp.RuntimeBinder;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    public sealed class PcitureSerializerLineSite
    {
        /// <summary>
        /// Base delay value, read once from the table; DisconnectDelayed multiplies it by a second
        /// table factor.
        /// </summary>
        static int startDelay = ImageEventArgsLineSite.DisposeTreeNode(7224);
        /// <summary>
        /// Holds the two call sites used by the dynamic calls in Connect. Both start null, are
        /// built on the first Connect call and are reused by every later call.
        /// </summary>
        private static class VectorProviderLineSite
        {
            /// <summary>
            /// Reads a member from its single object argument; the result becomes the last argument
            /// passed to invokeSite.
            /// </summary>
            public static CallSite<System.Func<CallSite, object, object>> memberSite;

            /// <summary>
            /// Invokes a member using two Type arguments and two object arguments.
            /// </summary>
            public static CallSite<System.Func<CallSite, Type, Type, object, object, object>> invokeSite;
        }

        /// <summary>
        /// The three outputs are set to null first and assigned only after every step succeeds, so
        /// on an exception the caller sees all three as null. Each failed check throws an exception
        /// whose message joins the module prefix with a specific table message.
        /// </summary>
        public static void Connect(String host, int port, String dllPath, DraroTecRequest request, out object clientFactory, out object client, out Assembly assembly)
        {
            string module = null;
            Assembly vMwareDll = null;
            Type factory = null;
            object vmSoapClientFactory = null;
            string url = null;
            object credential = null;
            clientFactory = null;
            client = null;
            assembly = null;
            try
            {
                module = AddinTokenLineSite.DisposeTreeNode(7604);

                // An empty dllPath triggers the registry and directory search; a supplied path is
                // used as given, with no search.
                String dll = OptionsTableLineSite.DisposeTreeNode(dllPath) ? FormAttributeLineSite.GetVMwareNetModuleDllPath() : dllPath;
                if (OptionsTableLineSite.DisposeTreeNode(dll))
                    throw MenuLineSite.DisposeTreeNode(ContextStackLineSite.DisposeTreeNode(module, AddinTokenLineSite.DisposeTreeNode(7786)));

                vMwareDll = AssistantTableLineSite.DisposeTreeNode(dll);
                // Rejects the loaded assembly when the WindowScopeLineSite comparison against the
                // sentinel field holds; this happens before any type lookup.
                if (WindowScopeLineSite.DisposeTreeNode(vMwareDll, AddinEventArgsLineSite.nextKeywords))
                {

                    throw MenuLineSite.DisposeTreeNode(ContextStackLineSite.DisposeTreeNode(module, AddinTokenLineSite.DisposeTreeNode(7803)));
                }
                // Two type names are tried in turn, and Connect throws only when neither one
                // resolves.
                factory = PathTableLineSite.DisposeTreeNode(vMwareDll, AddinTokenLineSite.DisposeTreeNode(7820));
                if (ProjectStreamLineSite.DisposeTreeNode(factory, AddinStackLineSite.nextKeywords))
                {
                    factory = PathTableLineSite.DisposeTreeNode(vMwareDll, AddinTokenLineSite.DisposeTreeNode(7869));
                    if (ProjectStreamLineSite.DisposeTreeNode(factory, AddinStackLineSite.nextKeywords))
                    {
                        throw MenuLineSite.DisposeTreeNode(ContextStackLineSite.DisposeTreeNode(module, AddinTokenLineSite.DisposeTreeNode(7910)));
                    }
                }

                // Checks that the factory type exposes a required method before an instance is
                // created. A DLL that lacks it fails here with its own message rather than later
                // during a reflective call.
                if (PackageOptionsLineSite.DisposeTreeNode(AddinLoaderLineSite.DisposeTreeNode(factory, AddinTokenLineSite.DisposeTreeNode(172)), ReferenceTokenLineSite.nextKeywords))
                {
                    throw MenuLineSite.DisposeTreeNode(ContextStackLineSite.DisposeTreeNode(module, AddinTokenLineSite.DisposeTreeNode(7927)));
                }


                vmSoapClientFactory = MemoryTokenLineSite.DisposeTreeNode(factory, ActionLayoutLineSite.nextKeywords);
                // The URL is formatted from the host, a value taken from the request and the port,
                // which is boxed so it can be passed as a format argument.
                url = QueueSetLineSite.DisposeTreeNode(AddinTokenLineSite.DisposeTreeNode(7944), host,
                    ActivatorQueueLineSite.DisposeTreeNode(request), (object)port);

                // The parameter-type array is sized from the table and one slot is filled, so the
                // lookup matches the method by signature and not just by name. The argument array
                // is built the same way, with the URL placed in its slot.
                Type[] credentialTypes = ResourceSetLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(7064));
                credentialTypes[ImageEventArgsLineSite.DisposeTreeNode(7068)] = ClientTreeLineSite.DisposeTreeNode(ResourceHelperLineSite.DisposeTreeNode());
                MethodInfo credentialMethod = IconTreeLineSite.DisposeTreeNode(ConnectionLayoutLineSite.DisposeTreeNode(vmSoapClientFactory), AddinTokenLineSite.DisposeTreeNode(7979), credentialTypes);
                object[] credentialArgs = ComponentManagerLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(7072));
                credentialArgs[ImageEventArgsLineSite.DisposeTreeNode(7076)] = url;
                credential = MethodHelperLineSite.DisposeTreeNode(credentialMethod, vmSoapClientFactory, credentialArgs);


                // The session call follows the same pattern, but with two string-typed parameters
                // and two values read from the request.
                Type[] sessionTypes = ResourceSetLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(7080));
                sessionTypes[ImageEventArgsLineSite.DisposeTreeNode(7084)] = ClientTreeLineSite.DisposeTreeNode(ResourceHelperLineSite.DisposeTreeNode());
                sessionTypes[ImageEventArgsLineSite.DisposeTreeNode(7088)] = ClientTreeLineSite.DisposeTreeNode(ResourceHelperLineSite.DisposeTreeNode());
                MethodInfo sessionMethod = IconTreeLineSite.DisposeTreeNode(ConnectionLayoutLineSite.DisposeTreeNode(vmSoapClientFactory), AddinTokenLineSite.DisposeTreeNode(7994), sessionTypes);
                object[] sessionArgs = ComponentManagerLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(7092));
                sessionArgs[ImageEventArgsLineSite.DisposeTreeNode(7096)] = TreeNodeTableLineSite.DisposeTreeNode(request);
                sessionArgs[ImageEventArgsLineSite.DisposeTreeNode(7100)] = ConfigStreamLineSite.DisposeTreeNode(request);
                object sessionReference = MethodHelperLineSite.DisposeTreeNode(sessionMethod, vmSoapClientFactory, sessionArgs);


                // Each call site is built only while its field is still null. The four argument
                // infos match the two Type and two object parameters of invokeSite's delegate.
                if (VectorProviderLineSite.invokeSite == null)
                {
                    int invokeFlags = ImageEventArgsLineSite.DisposeTreeNode(7104);
                    CSharpArgumentInfo[] invokeArguments = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(7108));
                    invokeArguments[ImageEventArgsLineSite.DisposeTreeNode(7112)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(7116), LineStackLineSite.nextKeywords);
                    invokeArguments[ImageEventArgsLineSite.DisposeTreeNode(7120)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(7124), LineStackLineSite.nextKeywords);
                    invokeArguments[ImageEventArgsLineSite.DisposeTreeNode(7128)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(7132), LineStackLineSite.nextKeywords);
                    invokeArguments[ImageEventArgsLineSite.DisposeTreeNode(7136)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(7140), LineStackLineSite.nextKeywords);
                    VectorProviderLineSite.invokeSite =
                       ActionHelperLineSite.DisposeTreeNode(ActivityConverterLineSite.DisposeTreeNode((CSharpBinderFlags)invokeFlags,
                       AddinTokenLineSite.DisposeTreeNode(8005), null, ClientTreeLineSite.DisposeTreeNode(ProjectLayoutLineSite.DisposeTreeNode()),
                       invokeArguments));
                    
                }
                // The member site needs a single argument info, matching the one object parameter
                // of memberSite's delegate.
                if (VectorProviderLineSite.memberSite == null)
                {
                    int memberFlags = ImageEventArgsLineSite.DisposeTreeNode(7144);
                    CSharpArgumentInfo[] memberArguments = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(7148));
                    memberArguments[ImageEventArgsLineSite.DisposeTreeNode(7152)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(7156), LineStackLineSite.nextKeywords);
                    VectorProviderLineSite.memberSite =
                        RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)memberFlags,
                            AddinTokenLineSite.DisposeTreeNode(8085), ClientTreeLineSite.DisposeTreeNode(ProjectLayoutLineSite.DisposeTreeNode()),
                            memberArguments));
                    
                }



                // A call site's Target delegate must receive the site itself as its first
                // argument. The member read from credential is passed along with the factory
                // instance and a type looked up in the loaded assembly.
                client =
                    TreeNodeTreeLineSite.DisposeTreeNode(VectorProviderLineSite.invokeSite.Target, VectorProviderLineSite.invokeSite, ClientTreeLineSite.DisposeTreeNode(GroupCollectionLineSite.DisposeTreeNode()),
                    PathTableLineSite.DisposeTreeNode(vMwareDll, AddinTokenLineSite.DisposeTreeNode(8034)),
                    vmSoapClientFactory, PageEventArgsLineSite.DisposeTreeNode(VectorProviderLineSite.memberSite.Target, VectorProviderLineSite.memberSite, credential));

                clientFactory = vmSoapClientFactory;
                assembly = vMwareDll;
            }
            catch (Exception e)
            {
                MethodManagerLineSite.DisposeTreeNode(e, new object[] { host, (object)port, dllPath, request, clientFactory, client, assembly, module, vMwareDll, factory, vmSoapClientFactory, url, credential });
                throw;
            }
        }
        /// <summary>
        /// Any consoleType other than the one matched below disconnects synchronously on the
        /// caller's thread. For the matched type this method returns before the client has been
        /// released.
        /// </summary>
        public static void Disconnect(object client, string consoleType = "webmks")
        {
            try
            {
                // OPS-46881: Give it more time to start. Prevent from multiple start process
                if (PageEditorLineSite.DisposeTreeNode(consoleType, AddinTokenLineSite.DisposeTreeNode(231)))
                {

                    // The client is passed as the thread-start argument, so DisconnectDelayed
                    // receives it typed as object.
                    DockingPaneEventArgsLineSite.DisposeTreeNode(ToolboxConverterLineSite.DisposeTreeNode(new System.Threading.ParameterizedThreadStart(DisconnectDelayed)), client);
                }
                else
                {
                    DisconnectNow(client);
                }
            }
            catch (Exception e)
            {
                MethodManagerLineSite.AllocateComponent(e, client, (object)consoleType);
                throw;
            }
        }
        /// <summary>
        /// Runs on its own thread: it passes startDelay multiplied by a second table factor to
        /// DeviceDictionaryLineSite before releasing the client. An exception here is logged and
        /// rethrown on that thread, not on Disconnect's caller.
        /// </summary>
        static void DisconnectDelayed(object client)
        {
            try
            {
                DeviceDictionaryLineSite.DisposeTreeNode(PcitureSerializerLineSite.startDelay * ImageEventArgsLineSite.DisposeTreeNode(7216));
                DisconnectNow(client);
            }
            catch (Exception e)
            {
                MethodManagerLineSite.DisposeTreeNode(e, client);
                throw;
            }
        }
        /// <summary>
        /// Looks up a method by name on the client's runtime type and invokes it with an argument
        /// array sized from the table.
        /// </summary>
        static void DisconnectNow(object client)
        {

            try
            {
                // The empty catch swallows any failure of the lookup or the call, so a failed
                // release never reaches Disconnect or DisconnectDelayed.
                try
                {
                    object result = MethodHelperLineSite.DisposeTreeNode(AddinLoaderLineSite.DisposeTreeNode(ConnectionLayoutLineSite.DisposeTreeNode(client),
                        AddinTokenLineSite.DisposeTreeNode(8114)), client, ComponentManagerLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(7220)));
                }
                catch
                {
                }
            }
            catch (Exception e)
            {
                MethodManagerLineSite.DisposeTreeNode(e, client);
                throw;
            }
        }
    }
}
