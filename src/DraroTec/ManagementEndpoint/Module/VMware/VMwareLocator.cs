/*
 * Looks for a library file, named by dllName, through two registry lookups under
 * HKEY_LOCAL_MACHINE and a fixed folder string, returning the first candidate accepted or an empty
 * string. LocateVMwareDll drives the search. LocateAppExePath and LocateInstallPath each open one
 * registry key, read one named value and return it, or an empty string when the key is absent.
 * Each method catches any exception, passes it with its local variables to a handler, and rethrows
 * it.
 */
using System;


#pragma warning disable

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    public class VMwareLocator
    {
        public VMwareLocator()
        {

        }

        /// <summary>
        /// This field is public, static and not readonly, so any caller can replace the file name
        /// used by every later search.
        /// </summary>
        public static string dllName = AssemblyProviderEditorTable.IncreaseReference(7481);

        #region private method
        /// <summary>
        /// The search returns at the first accepted step, so later steps run only when earlier ones
        /// fail. The value from LocateAppExePath is returned as read, not combined with dllName.
        /// </summary>
        public static string LocateVMwareDll()
        {
            /*
             * find vmware app dll to datum provider
             * 
             * 
             * 1.check registry for exe/app location
             * 2.check exe/app location for dll
             * 3.check app data roaming for dll
             * 4.else, return an empty string
             * 
             */

            string appPath = default(string);

            // All locals are declared before the try, so the catch can hand their last values to
            // the handler.
            string fallbackKey = default(string);

            string installPath = default(string);

            string roamingDll = default(string);

            string installDll = default(string);

            string response = default(string);

            try
            { 
                appPath = LocateAppExePath();

                // When the test on appPath fails, appPath itself is returned and none of the
                // install path or roaming steps run.
                if (!MemoryLayoutEditorTable.IncreaseReference(appPath)) { return appPath; }
                  
                fallbackKey = AssemblyProviderEditorTable.IncreaseReference(6881);

                // The first registry key is read, and only if the test holds on its result is the
                // fallback key read instead.
                installPath = LocateInstallPath(AssemblyProviderEditorTable.IncreaseReference(6998));
                 
                if (MemoryLayoutEditorTable.IncreaseReference(installPath))
                {
                    installPath = LocateInstallPath(fallbackKey);
                }
                 
                // Two candidates are built from the install path: one from installPath and
                // dllName, then one with a further looked-up segment between them. The first that
                // passes the check is returned.
                if (!MemoryLayoutEditorTable.IncreaseReference(installPath))
                { 
                    installDll = PluginOptionsEditorTable.IncreaseReference(installPath, dllName);
 
                    if (AssistantTableEditorTable.IncreaseReference(installDll))
                    {
                        return installDll;
                    }

                    response = MenuInfoEditorTable.IncreaseReference(installPath, AssemblyProviderEditorTable.IncreaseReference(7091), dllName);

                    if (AssistantTableEditorTable.IncreaseReference(response))
                    {
                        return response;
                    }
                }

                 
                // parse roaming for dll
                string roaming = AssemblyProviderEditorTable.IncreaseReference(7160);

                // The roaming candidate starts from a fixed looked-up string rather than a
                // registry value. It is tried even when no install path was found.
                roamingDll = PluginOptionsEditorTable.IncreaseReference(roaming, dllName);
                 
                if (AssistantTableEditorTable.IncreaseReference(roamingDll))
                {
                    return roamingDll;
                }

                // Reached only when every candidate fails its check, so an empty string means
                // nothing was located.
                return string.Empty;
            }
            catch (Exception ex) { DatabaseCollectionEditorTable.InsertPage(ex, appPath, fallbackKey, installPath, roamingDll, installDll, response); throw; }
        }

        /// <summary>
        /// Reads one named value from a fixed subkey of HKEY_LOCAL_MACHINE, and returns an empty
        /// string when that subkey cannot be opened.
        /// </summary>
        private static string LocateAppExePath()
        {
            string subKey = default(string);

            Microsoft.Win32.RegistryKey localmachine = default(Microsoft.Win32.RegistryKey);

            string response = default(string);

            try
            { 
                subKey = AssemblyProviderEditorTable.IncreaseReference(7338);

                // OpenSubKey returns null when the subkey does not exist, and the branch below
                // turns that into an empty result instead of an exception.
                localmachine = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKey, (Microsoft.Win32.RegistryKeyPermissionCheck)ConditionEditorTable.IncreaseReference(7016));

                try
                { 
                    if (localmachine != null)
                    {
                        string clsid = IconSerializerEditorTable.IncreaseReference(ControlContextEditorTable.IncreaseReference(localmachine, AssemblyProviderEditorTable.IncreaseReference(7437)));
                         
                        ReferenceConverterEditorTable.IncreaseReference(localmachine);

                        ViewHelperEditorTable.IncreaseReference(localmachine);

                        response = clsid;
                    }
                    else
                    { 
                        response = ""; 
                    }
                }
                finally
                {
                    // The finally runs on every path, including when reading the value throws, so
                    // the last call on the key is made even on failure.
                    if (localmachine != null)
                    {
                        EditorScopeEditorTable.IncreaseReference(localmachine);
                    }
                }

                return response;
            }
            catch (Exception ex) { DatabaseCollectionEditorTable.ListSymbol(ex, subKey, localmachine, response); throw; }
        }

        /// <summary>
        /// Does the same steps as LocateAppExePath, but takes the subkey from the caller and reads
        /// a different value name. LocateVMwareDll calls it with a primary key and then with a
        /// fallback key.
        /// </summary>
        private static string LocateInstallPath(string subKey)
        {
            Microsoft.Win32.RegistryKey localmachine = default(Microsoft.Win32.RegistryKey);

            string response = default(string);

            try
            { 
                // The permission check mode is read from a different lookup than the one
                // LocateAppExePath uses, so the two methods can open keys in different modes.
                localmachine = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKey, (Microsoft.Win32.RegistryKeyPermissionCheck)ConditionEditorTable.IncreaseReference(7020));

                try
                { 
                    if (localmachine != null)
                    {
                        string clsid = IconSerializerEditorTable.IncreaseReference(ControlContextEditorTable.IncreaseReference(localmachine, AssemblyProviderEditorTable.IncreaseReference(7458)));
                         
                        ReferenceConverterEditorTable.IncreaseReference(localmachine);

                        ViewHelperEditorTable.IncreaseReference(localmachine);

                        response = clsid;
                    }
                    else
                    { 
                        response = ""; 
                    }
                }
                finally
                {
                    if (localmachine != null)
                    {
                        EditorScopeEditorTable.IncreaseReference(localmachine);
                    }
                }

                return response;
            }
            catch (Exception ex) { DatabaseCollectionEditorTable.ListSymbol(ex, subKey, localmachine, response); throw; }
        }
        #endregion

    }
}
